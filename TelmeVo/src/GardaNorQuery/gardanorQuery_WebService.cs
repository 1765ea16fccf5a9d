namespace TelmeVo.GardaNorQuery
{
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void AcceptEDIResultCompletedEventHandler(object sender, AcceptEDIResultCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void CancelAsnRXCompletedEventHandler(object sender, CancelAsnRXCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void CancelOrderBySkuCompletedEventHandler(object sender, CancelOrderBySkuCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void CancelOrderBySoNoCompletedEventHandler(object sender, CancelOrderBySoNoCompletedEventArgs e);
}
