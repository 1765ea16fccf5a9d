namespace TelmeVo.MivoRa {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    public partial class wmsASNInfo {
        
        private wmsASNHeader[] wmsASNHeadersField;
        
        private TelmeVo.MivoRa.wmsResultInfo wmsResultInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute("wmsASNHeaders", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public wmsASNHeader[] wmsASNHeaders {
            get {
                return this.wmsASNHeadersField;
            }
            set {
                this.wmsASNHeadersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TelmeVo.MivoRa.wmsResultInfo wmsResultInfo {
            get {
                return this.wmsResultInfoField;
            }
            set {
                this.wmsResultInfoField = value;
            }
        }
    }
}
