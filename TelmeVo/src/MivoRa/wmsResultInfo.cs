namespace TelmeVo.MivoRa {
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// 富勒 datahub 的处理结果（putSKUData/putSOData/putASNData/processSP 的返回值，也是各 *Info 里的 wmsResultInfo）：
    /// returnFlag "1" 为成功，其余为失败，returnCode/returnDesc 说明原因。返回的文档以不带命名空间的 wmsResultInfo 为根。
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    [System.Xml.Serialization.XmlRootAttribute("wmsResultInfo", Namespace="")]
    public partial class wmsResultInfo {

        private string returnCodeField;

        private string returnDescField;

        private string returnFlagField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returnDesc {
            get {
                return this.returnDescField;
            }
            set {
                this.returnDescField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returnFlag {
            get {
                return this.returnFlagField;
            }
            set {
                this.returnFlagField = value;
            }
        }
    }
}
