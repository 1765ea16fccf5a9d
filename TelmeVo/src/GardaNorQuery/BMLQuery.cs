namespace TelmeVo.GardaNorQuery
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// 标杆物流 BMLQuery 服务的客户端（SOAP 1.1，document/literal）：商品、订单、入库单的下发，订单取消，
    /// 以及订单状态、库存、出库汇总、入库/出库明细的查询。每个方法以登录名和密码开头，返回服务给出的 XML 字符串。
    /// 地址取 appSettings 的 WMS_GardaNorQuery_BMLQuery，未配置时为 Settings 中的默认地址。
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "BMLQueryHttpBinding", Namespace = "http://bmlservices.order.gardanor.com")]
    public partial class BMLQuery : SoapHttpClientProtocol
    {
        public BMLQuery()
        {
            string url = System.Configuration.ConfigurationManager.AppSettings["WMS_GardaNorQuery_BMLQuery"];
            this.Url = string.IsNullOrEmpty(url) ? global::TelmeVo.Properties.Settings.Default.WMS_GardaNorQuery_BMLQuery : url;
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string singleSkuToWms(string logName, string pwd, string xml)
        {
            object[] results = this.Invoke("singleSkuToWms", new object[] { logName, pwd, xml });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string soToWms(string logName, string pwd, string xml)
        {
            object[] results = this.Invoke("soToWms", new object[] { logName, pwd, xml });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string ansToWms(string logName, string pwd, string xml)
        {
            object[] results = this.Invoke("ansToWms", new object[] { logName, pwd, xml });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string cancelOrderRX(string logName, string pwd, string orderNo)
        {
            object[] results = this.Invoke("cancelOrderRX", new object[] { logName, pwd, orderNo });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string searchOrderStatus(string logName, string pwd, string orderNo)
        {
            object[] results = this.Invoke("searchOrderStatus", new object[] { logName, pwd, orderNo });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string StockQuery(string logName, string pwd)
        {
            object[] results = this.Invoke("StockQuery", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string StockQueryBySku(string logName, string skuId, string pwd)
        {
            object[] results = this.Invoke("StockQueryBySku", new object[] { logName, skuId, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string OrderCollectionToday(string logName, string pwd)
        {
            object[] results = this.Invoke("OrderCollectionToday", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string OrderCollectionYesterday(string logName, string pwd)
        {
            object[] results = this.Invoke("OrderCollectionYesterday", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string NoticeOfArrivalQueryToday(string logName, string pwd)
        {
            object[] results = this.Invoke("NoticeOfArrivalQueryToday", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string NoticeOfArrivalQueryYesterday(string logName, string pwd)
        {
            object[] results = this.Invoke("NoticeOfArrivalQueryYesterday", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string NoticeOfArrivalQueryById(string logName, string pwd, string orderId)
        {
            object[] results = this.Invoke("NoticeOfArrivalQueryById", new object[] { logName, pwd, orderId });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string OrderDetailQueryToday(string logName, string pwd)
        {
            object[] results = this.Invoke("OrderDetailQueryToday", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string OrderDetailQueryYesterday(string logName, string pwd)
        {
            object[] results = this.Invoke("OrderDetailQueryYesterday", new object[] { logName, pwd });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace = "http://bmlservices.order.gardanor.com", ResponseNamespace = "http://bmlservices.order.gardanor.com", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("out", IsNullable = true)]
        public string OrderDetailQueryById(string logName, string pwd, string orderId)
        {
            object[] results = this.Invoke("OrderDetailQueryById", new object[] { logName, pwd, orderId });
            return ((string)(results[0]));
        }
    }
}
