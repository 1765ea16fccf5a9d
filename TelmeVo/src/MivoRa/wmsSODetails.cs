namespace TelmeVo.MivoRa {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    public partial class wmsSODetails {
        
        private string aLLOCATIONRULEField;
        
        private string aLTERNATIVESKUField;
        
        private string cUBICField;
        
        private string cUSTOMERIDField;
        
        private string d_EDI_01Field;
        
        private string d_EDI_02Field;
        
        private string d_EDI_03Field;
        
        private string d_EDI_04Field;
        
        private string d_EDI_05Field;
        
        private string d_EDI_06Field;
        
        private string d_EDI_07Field;
        
        private string d_EDI_08Field;
        
        private string d_EDI_09Field;
        
        private string d_EDI_10Field;
        
        private string d_EDI_11Field;
        
        private string d_EDI_12Field;
        
        private string d_EDI_13Field;
        
        private string d_EDI_14Field;
        
        private string d_EDI_15Field;
        
        private string d_EDI_16Field;
        
        private string d_EDI_17Field;
        
        private string d_EDI_18Field;
        
        private string d_EDI_19Field;
        
        private string d_EDI_20Field;
        
        private string eRPCANCELFLAGField;
        
        private string gROSSWEIGHTField;
        
        private string kITREFERENCENOField;
        
        private string kITSKUField;
        
        private string lINESTATUSField;
        
        private string lOCATIONField;
        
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
        
        private string nOTESField;
        
        private string oRDERLINENOField;
        
        private string oRDERLINEREFERENCENOField;
        
        private string oRDERNOField;
        
        private string pACKIDField;
        
        private string pICKZONEField;
        
        private string pRICEField;
        
        private string qTYALLOCATEDField;
        
        private string qTYALLOCATED_EACHField;
        
        private string qTYORDEREDField;
        
        private string qTYORDERED_EACHField;
        
        private string qTYPICKEDField;
        
        private string qTYPICKED_EACHField;
        
        private string qTYSHIPPEDField;
        
        private string qTYSHIPPED_EACHField;
        
        private string qTYSOFTALLOCATEDField;
        
        private string qTYSOFTALLOCATED_EACHField;
        
        private string rOTATIONIDField;
        
        private string sKUField;
        
        private string sOFTALLOCATIONRULEField;
        
        private string tRACEIDField;
        
        private string uOMField;
        
        private string uSERDEFINE1Field;
        
        private string uSERDEFINE2Field;
        
        private string uSERDEFINE3Field;
        
        private string uSERDEFINE4Field;
        
        private string uSERDEFINE5Field;
        
        private string uSERDEFINE6Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALLOCATIONRULE {
            get {
                return this.aLLOCATIONRULEField;
            }
            set {
                this.aLLOCATIONRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATIVESKU {
            get {
                return this.aLTERNATIVESKUField;
            }
            set {
                this.aLTERNATIVESKUField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUBIC {
            get {
                return this.cUBICField;
            }
            set {
                this.cUBICField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERID {
            get {
                return this.cUSTOMERIDField;
            }
            set {
                this.cUSTOMERIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_01 {
            get {
                return this.d_EDI_01Field;
            }
            set {
                this.d_EDI_01Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_02 {
            get {
                return this.d_EDI_02Field;
            }
            set {
                this.d_EDI_02Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_03 {
            get {
                return this.d_EDI_03Field;
            }
            set {
                this.d_EDI_03Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_04 {
            get {
                return this.d_EDI_04Field;
            }
            set {
                this.d_EDI_04Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_05 {
            get {
                return this.d_EDI_05Field;
            }
            set {
                this.d_EDI_05Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_06 {
            get {
                return this.d_EDI_06Field;
            }
            set {
                this.d_EDI_06Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_07 {
            get {
                return this.d_EDI_07Field;
            }
            set {
                this.d_EDI_07Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_08 {
            get {
                return this.d_EDI_08Field;
            }
            set {
                this.d_EDI_08Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_09 {
            get {
                return this.d_EDI_09Field;
            }
            set {
                this.d_EDI_09Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_10 {
            get {
                return this.d_EDI_10Field;
            }
            set {
                this.d_EDI_10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_11 {
            get {
                return this.d_EDI_11Field;
            }
            set {
                this.d_EDI_11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_12 {
            get {
                return this.d_EDI_12Field;
            }
            set {
                this.d_EDI_12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_13 {
            get {
                return this.d_EDI_13Field;
            }
            set {
                this.d_EDI_13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_14 {
            get {
                return this.d_EDI_14Field;
            }
            set {
                this.d_EDI_14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_15 {
            get {
                return this.d_EDI_15Field;
            }
            set {
                this.d_EDI_15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_16 {
            get {
                return this.d_EDI_16Field;
            }
            set {
                this.d_EDI_16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_17 {
            get {
                return this.d_EDI_17Field;
            }
            set {
                this.d_EDI_17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_18 {
            get {
                return this.d_EDI_18Field;
            }
            set {
                this.d_EDI_18Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_19 {
            get {
                return this.d_EDI_19Field;
            }
            set {
                this.d_EDI_19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string d_EDI_20 {
            get {
                return this.d_EDI_20Field;
            }
            set {
                this.d_EDI_20Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ERPCANCELFLAG {
            get {
                return this.eRPCANCELFLAGField;
            }
            set {
                this.eRPCANCELFLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GROSSWEIGHT {
            get {
                return this.gROSSWEIGHTField;
            }
            set {
                this.gROSSWEIGHTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string KITREFERENCENO {
            get {
                return this.kITREFERENCENOField;
            }
            set {
                this.kITREFERENCENOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string KITSKU {
            get {
                return this.kITSKUField;
            }
            set {
                this.kITSKUField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LINESTATUS {
            get {
                return this.lINESTATUSField;
            }
            set {
                this.lINESTATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOCATION {
            get {
                return this.lOCATIONField;
            }
            set {
                this.lOCATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT01 {
            get {
                return this.lOTATT01Field;
            }
            set {
                this.lOTATT01Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT02 {
            get {
                return this.lOTATT02Field;
            }
            set {
                this.lOTATT02Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT03 {
            get {
                return this.lOTATT03Field;
            }
            set {
                this.lOTATT03Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT04 {
            get {
                return this.lOTATT04Field;
            }
            set {
                this.lOTATT04Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT05 {
            get {
                return this.lOTATT05Field;
            }
            set {
                this.lOTATT05Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT06 {
            get {
                return this.lOTATT06Field;
            }
            set {
                this.lOTATT06Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT07 {
            get {
                return this.lOTATT07Field;
            }
            set {
                this.lOTATT07Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT08 {
            get {
                return this.lOTATT08Field;
            }
            set {
                this.lOTATT08Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT09 {
            get {
                return this.lOTATT09Field;
            }
            set {
                this.lOTATT09Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT10 {
            get {
                return this.lOTATT10Field;
            }
            set {
                this.lOTATT10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT11 {
            get {
                return this.lOTATT11Field;
            }
            set {
                this.lOTATT11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTATT12 {
            get {
                return this.lOTATT12Field;
            }
            set {
                this.lOTATT12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTNUM {
            get {
                return this.lOTNUMField;
            }
            set {
                this.lOTNUMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NETWEIGHT {
            get {
                return this.nETWEIGHTField;
            }
            set {
                this.nETWEIGHTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NOTES {
            get {
                return this.nOTESField;
            }
            set {
                this.nOTESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ORDERLINENO {
            get {
                return this.oRDERLINENOField;
            }
            set {
                this.oRDERLINENOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ORDERLINEREFERENCENO {
            get {
                return this.oRDERLINEREFERENCENOField;
            }
            set {
                this.oRDERLINEREFERENCENOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ORDERNO {
            get {
                return this.oRDERNOField;
            }
            set {
                this.oRDERNOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PACKID {
            get {
                return this.pACKIDField;
            }
            set {
                this.pACKIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PICKZONE {
            get {
                return this.pICKZONEField;
            }
            set {
                this.pICKZONEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRICE {
            get {
                return this.pRICEField;
            }
            set {
                this.pRICEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYALLOCATED {
            get {
                return this.qTYALLOCATEDField;
            }
            set {
                this.qTYALLOCATEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYALLOCATED_EACH {
            get {
                return this.qTYALLOCATED_EACHField;
            }
            set {
                this.qTYALLOCATED_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYORDERED {
            get {
                return this.qTYORDEREDField;
            }
            set {
                this.qTYORDEREDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYORDERED_EACH {
            get {
                return this.qTYORDERED_EACHField;
            }
            set {
                this.qTYORDERED_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYPICKED {
            get {
                return this.qTYPICKEDField;
            }
            set {
                this.qTYPICKEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYPICKED_EACH {
            get {
                return this.qTYPICKED_EACHField;
            }
            set {
                this.qTYPICKED_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYSHIPPED {
            get {
                return this.qTYSHIPPEDField;
            }
            set {
                this.qTYSHIPPEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYSHIPPED_EACH {
            get {
                return this.qTYSHIPPED_EACHField;
            }
            set {
                this.qTYSHIPPED_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYSOFTALLOCATED {
            get {
                return this.qTYSOFTALLOCATEDField;
            }
            set {
                this.qTYSOFTALLOCATEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYSOFTALLOCATED_EACH {
            get {
                return this.qTYSOFTALLOCATED_EACHField;
            }
            set {
                this.qTYSOFTALLOCATED_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ROTATIONID {
            get {
                return this.rOTATIONIDField;
            }
            set {
                this.rOTATIONIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU {
            get {
                return this.sKUField;
            }
            set {
                this.sKUField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOFTALLOCATIONRULE {
            get {
                return this.sOFTALLOCATIONRULEField;
            }
            set {
                this.sOFTALLOCATIONRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRACEID {
            get {
                return this.tRACEIDField;
            }
            set {
                this.tRACEIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UOM {
            get {
                return this.uOMField;
            }
            set {
                this.uOMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USERDEFINE1 {
            get {
                return this.uSERDEFINE1Field;
            }
            set {
                this.uSERDEFINE1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USERDEFINE2 {
            get {
                return this.uSERDEFINE2Field;
            }
            set {
                this.uSERDEFINE2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USERDEFINE3 {
            get {
                return this.uSERDEFINE3Field;
            }
            set {
                this.uSERDEFINE3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USERDEFINE4 {
            get {
                return this.uSERDEFINE4Field;
            }
            set {
                this.uSERDEFINE4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USERDEFINE5 {
            get {
                return this.uSERDEFINE5Field;
            }
            set {
                this.uSERDEFINE5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string USERDEFINE6 {
            get {
                return this.uSERDEFINE6Field;
            }
            set {
                this.uSERDEFINE6Field = value;
            }
        }
    }
}
