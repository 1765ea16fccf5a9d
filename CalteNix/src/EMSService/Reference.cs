//------------------------------------------------------------------------------
// Web reference proxy of the EMS print-data service (getPrintDatas), written in the form wsdl.exe generates.
// The service's WSDL is not in the repo: namespace, parameter and return element names below are the ones
// this proxy and the stand-in (stubs/Couriers, EmsServer) agree on. Url: appSettings key
// CalteNix_EMSService_getPrintDatas, else Settings.CalteNix_EMSService_getPrintDatas.
//------------------------------------------------------------------------------

namespace CalteNix.EMSService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="getPrintDatasSoap11Binding", Namespace="http://service.zkweb")]
    public partial class getPrintDatas : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public getPrintDatas() {
            // The program's configuration file is opened itself: under Mono, System.Web may have replaced the
            // configuration system behind ConfigurationManager.AppSettings by the time this is created.
            global::System.Configuration.KeyValueConfigurationElement url = global::System.Configuration.ConfigurationManager.OpenExeConfiguration(global::System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["CalteNix_EMSService_getPrintDatas"];
            this.Url = url == null || string.IsNullOrEmpty(url.Value) ? global::CalteNix.Properties.Settings.Default.CalteNix_EMSService_getPrintDatas : url.Value;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getBillNoBySys", RequestNamespace="http://service.zkweb", ResponseNamespace="http://service.zkweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string getBillNoBySys([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string args0) {
            object[] results = this.Invoke("getBillNoBySys", new object[] {
                        args0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:updatePrintEMSDatas", RequestNamespace="http://service.zkweb", ResponseNamespace="http://service.zkweb", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", IsNullable=true)]
        public string updatePrintEMSDatas([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string args0) {
            object[] results = this.Invoke("updatePrintEMSDatas", new object[] {
                        args0});
            return ((string)(results[0]));
        }
    }
}
