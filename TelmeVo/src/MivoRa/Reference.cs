namespace TelmeVo.MivoRa {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    #pragma warning disable 1591

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
        public partial class wmsINVHeader {
            
            private string aDDTIMEField;
            
            private string aDDWHOField;
            
            private string aSTOCKQTYField;
            
            private string cUBICField;
            
            private string cUSTOMERIDField;
            
            private string dESCR_EField;
            
            private string eDITTIMEField;
            
            private string eDITWHOField;
            
            private string gROSSWEIGHTField;
            
            private string h_EDI_01Field;
            
            private string h_EDI_02Field;
            
            private string h_EDI_03Field;
            
            private string h_EDI_04Field;
            
            private string h_EDI_05Field;
            
            private string h_EDI_06Field;
            
            private string h_EDI_07Field;
            
            private string h_EDI_08Field;
            
            private string h_EDI_09Field;
            
            private string h_EDI_10Field;
            
            private string lOCATIONIDField;
            
            private string lOTATT01Field;
            
            private string lOTATT02Field;
            
            private string lOTATT03Field;
            
            private string lOTATT04Field;
            
            private string lOTATT05Field;
            
            private string lOTATT06Field;
            
            private string lOTATT07Field;
            
            private string lOTATT08Field;
            
            private string lOTATT09Field;
            
            private string lOTATT10Field;
            
            private string lOTATT11Field;
            
            private string lOTATT12Field;
            
            private string lOTNUMField;
            
            private string nETWEIGHTField;
            
            private string pRICEField;
            
            private string qTYField;
            
            private string qTYALLOCATEDField;
            
            private string qTYMVINField;
            
            private string qTYMVOUTField;
            
            private string qTYOKField;
            
            private string qTYONHOLDField;
            
            private string qTYRPINField;
            
            private string qTYRPOUTField;
            
            private string sKUField;
            
            private string sQTYField;
            
            private string sTOCKQTYField;
            
            private string tRACEIDField;
            
            private string wAREHOUSEIDField;
            
            private string zONEGROUPField;
            
            private string zQTYField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string ADDTIME {
                get {
                    return this.aDDTIMEField;
                }
                set {
                    this.aDDTIMEField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string ADDWHO {
                get {
                    return this.aDDWHOField;
                }
                set {
                    this.aDDWHOField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string ASTOCKQTY {
                get {
                    return this.aSTOCKQTYField;
                }
                set {
                    this.aSTOCKQTYField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string CUBIC {
                get {
                    return this.cUBICField;
                }
                set {
                    this.cUBICField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string CUSTOMERID {
                get {
                    return this.cUSTOMERIDField;
                }
                set {
                    this.cUSTOMERIDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string DESCR_E {
                get {
                    return this.dESCR_EField;
                }
                set {
                    this.dESCR_EField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string EDITTIME {
                get {
                    return this.eDITTIMEField;
                }
                set {
                    this.eDITTIMEField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string EDITWHO {
                get {
                    return this.eDITWHOField;
                }
                set {
                    this.eDITWHOField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string GROSSWEIGHT {
                get {
                    return this.gROSSWEIGHTField;
                }
                set {
                    this.gROSSWEIGHTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_01 {
                get {
                    return this.h_EDI_01Field;
                }
                set {
                    this.h_EDI_01Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_02 {
                get {
                    return this.h_EDI_02Field;
                }
                set {
                    this.h_EDI_02Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_03 {
                get {
                    return this.h_EDI_03Field;
                }
                set {
                    this.h_EDI_03Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_04 {
                get {
                    return this.h_EDI_04Field;
                }
                set {
                    this.h_EDI_04Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_05 {
                get {
                    return this.h_EDI_05Field;
                }
                set {
                    this.h_EDI_05Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_06 {
                get {
                    return this.h_EDI_06Field;
                }
                set {
                    this.h_EDI_06Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_07 {
                get {
                    return this.h_EDI_07Field;
                }
                set {
                    this.h_EDI_07Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_08 {
                get {
                    return this.h_EDI_08Field;
                }
                set {
                    this.h_EDI_08Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_09 {
                get {
                    return this.h_EDI_09Field;
                }
                set {
                    this.h_EDI_09Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string h_EDI_10 {
                get {
                    return this.h_EDI_10Field;
                }
                set {
                    this.h_EDI_10Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOCATIONID {
                get {
                    return this.lOCATIONIDField;
                }
                set {
                    this.lOCATIONIDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT01 {
                get {
                    return this.lOTATT01Field;
                }
                set {
                    this.lOTATT01Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT02 {
                get {
                    return this.lOTATT02Field;
                }
                set {
                    this.lOTATT02Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT03 {
                get {
                    return this.lOTATT03Field;
                }
                set {
                    this.lOTATT03Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT04 {
                get {
                    return this.lOTATT04Field;
                }
                set {
                    this.lOTATT04Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT05 {
                get {
                    return this.lOTATT05Field;
                }
                set {
                    this.lOTATT05Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT06 {
                get {
                    return this.lOTATT06Field;
                }
                set {
                    this.lOTATT06Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT07 {
                get {
                    return this.lOTATT07Field;
                }
                set {
                    this.lOTATT07Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT08 {
                get {
                    return this.lOTATT08Field;
                }
                set {
                    this.lOTATT08Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT09 {
                get {
                    return this.lOTATT09Field;
                }
                set {
                    this.lOTATT09Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT10 {
                get {
                    return this.lOTATT10Field;
                }
                set {
                    this.lOTATT10Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT11 {
                get {
                    return this.lOTATT11Field;
                }
                set {
                    this.lOTATT11Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTATT12 {
                get {
                    return this.lOTATT12Field;
                }
                set {
                    this.lOTATT12Field = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string LOTNUM {
                get {
                    return this.lOTNUMField;
                }
                set {
                    this.lOTNUMField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string NETWEIGHT {
                get {
                    return this.nETWEIGHTField;
                }
                set {
                    this.nETWEIGHTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string PRICE {
                get {
                    return this.pRICEField;
                }
                set {
                    this.pRICEField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTY {
                get {
                    return this.qTYField;
                }
                set {
                    this.qTYField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYALLOCATED {
                get {
                    return this.qTYALLOCATEDField;
                }
                set {
                    this.qTYALLOCATEDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYMVIN {
                get {
                    return this.qTYMVINField;
                }
                set {
                    this.qTYMVINField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYMVOUT {
                get {
                    return this.qTYMVOUTField;
                }
                set {
                    this.qTYMVOUTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYOK {
                get {
                    return this.qTYOKField;
                }
                set {
                    this.qTYOKField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYONHOLD {
                get {
                    return this.qTYONHOLDField;
                }
                set {
                    this.qTYONHOLDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYRPIN {
                get {
                    return this.qTYRPINField;
                }
                set {
                    this.qTYRPINField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string QTYRPOUT {
                get {
                    return this.qTYRPOUTField;
                }
                set {
                    this.qTYRPOUTField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string SKU {
                get {
                    return this.sKUField;
                }
                set {
                    this.sKUField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string SQTY {
                get {
                    return this.sQTYField;
                }
                set {
                    this.sQTYField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string STOCKQTY {
                get {
                    return this.sTOCKQTYField;
                }
                set {
                    this.sTOCKQTYField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string TRACEID {
                get {
                    return this.tRACEIDField;
                }
                set {
                    this.tRACEIDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string WAREHOUSEID {
                get {
                    return this.wAREHOUSEIDField;
                }
                set {
                    this.wAREHOUSEIDField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string ZONEGROUP {
                get {
                    return this.zONEGROUPField;
                }
                set {
                    this.zONEGROUPField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string ZQTY {
                get {
                    return this.zQTYField;
                }
                set {
                    this.zQTYField = value;
                }
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
        public partial class wmsINVInfo {
            
            private wmsINVHeader[] wmsINVHeadersField;
            
            private wmsResultInfo wmsResultInfoField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("wmsINVHeaders", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
            public wmsINVHeader[] wmsINVHeaders {
                get {
                    return this.wmsINVHeadersField;
                }
                set {
                    this.wmsINVHeadersField = value;
                }
            }
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public wmsResultInfo wmsResultInfo {
                get {
                    return this.wmsResultInfoField;
                }
                set {
                    this.wmsResultInfoField = value;
                }
            }
        }
    #pragma warning restore 1591
}
