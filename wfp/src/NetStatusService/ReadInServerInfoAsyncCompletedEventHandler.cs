namespace wfp.NetStatusService
{
    using System.CodeDom.Compiler;
    using System.Web.Services;

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public delegate void ReadInServerInfoCompletedEventHandler(object sender, ReadInServerInfoCompletedEventArgs e);
}
