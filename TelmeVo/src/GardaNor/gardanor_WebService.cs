namespace TelmeVo.GardaNor
{
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void PutSOFromWMSCompletedEventHandler(object sender, PutSOFromWMSCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void ansToWmsCompletedEventHandler(object sender, ansToWmsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void cancelOrderCompletedEventHandler(object sender, cancelOrderCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void moreSkuToWmsCompletedEventHandler(object sender, moreSkuToWmsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void putANSFormWmsCompletedEventHandler(object sender, putANSFormWmsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void putInventoryAdjustmentCompletedEventHandler(object sender, putInventoryAdjustmentCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void searchOrderStatusCompletedEventHandler(object sender, searchOrderStatusCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void searchWarehouseBySkuIdCompletedEventHandler(object sender, searchWarehouseBySkuIdCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void searchWarehouseCompletedEventHandler(object sender, searchWarehouseCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void singleSkuToWmsCompletedEventHandler(object sender, singleSkuToWmsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void soToWmsCompletedEventHandler(object sender, soToWmsCompletedEventArgs e);
}
