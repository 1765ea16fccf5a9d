namespace QualeNo.cn.com.ems.os
{
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void updatePrintEMSDatasCompletedEventHandler(object sender, updatePrintEMSDatasCompletedEventArgs e);
}
