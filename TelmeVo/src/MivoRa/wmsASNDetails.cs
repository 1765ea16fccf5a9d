namespace TelmeVo.MivoRa {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    public partial class wmsASNDetails {
        
        private string aLTERNATIVEDESCR_CField;
        
        private string aLTERNATIVESKUField;
        
        private string aSNLINENOField;
        
        private string aSNNOField;
        
        private string cONTAINERIDField;
        
        private string cREATESOURCEField;
        
        private string cUSTOMERIDField;
        
        private string dAMAGEDQTY_EACHField;
        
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
        
        private string eXPECTEDQTYField;
        
        private string eXPECTEDQTY_EACHField;
        
        private string hOLDREJECTCODEField;
        
        private string hOLDREJECTREASONField;
        
        private string lINESTATUSField;
        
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
        
        private string nOTESField;
        
        private string pACKIDField;
        
        private string pALLETIZEMETHODField;
        
        private string pALLETIZEQTY_EACHField;
        
        private string pLANTOLOCField;
        
        private string pOLINENOField;
        
        private string pONOField;
        
        private string pRINTLABELField;
        
        private string pRODUCTSTATUSField;
        
        private string pRODUCTSTATUS_DESCRField;
        
        private string qCSTATUSField;
        
        private string rECEIVEDQTYField;
        
        private string rECEIVEDQTY_EACHField;
        
        private string rECEIVEDTIMEField;
        
        private string rECEIVINGLOCATIONField;
        
        private string rEJECTEDQTYField;
        
        private string rEJECTEDQTY_EACHField;
        
        private string rESERVE_FLAGField;
        
        private string sKUField;
        
        private string sKUDESCRCField;
        
        private string sKUDESCREField;
        
        private string tOTALCUBICField;
        
        private string tOTALGROSSWEIGHTField;
        
        private string tOTALNETWEIGHTField;
        
        private string tOTALPRICEField;
        
        private string uOMField;
        
        private string uSERDEFINE1Field;
        
        private string uSERDEFINE2Field;
        
        private string uSERDEFINE3Field;
        
        private string uSERDEFINE4Field;
        
        private string uSERDEFINE5Field;
        
        private string uSERDEFINE6Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATIVEDESCR_C {
            get {
                return this.aLTERNATIVEDESCR_CField;
            }
            set {
                this.aLTERNATIVEDESCR_CField = value;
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
        public string ASNLINENO {
            get {
                return this.aSNLINENOField;
            }
            set {
                this.aSNLINENOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNNO {
            get {
                return this.aSNNOField;
            }
            set {
                this.aSNNOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTAINERID {
            get {
                return this.cONTAINERIDField;
            }
            set {
                this.cONTAINERIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CREATESOURCE {
            get {
                return this.cREATESOURCEField;
            }
            set {
                this.cREATESOURCEField = value;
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
        public string DAMAGEDQTY_EACH {
            get {
                return this.dAMAGEDQTY_EACHField;
            }
            set {
                this.dAMAGEDQTY_EACHField = value;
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
        public string EXPECTEDQTY {
            get {
                return this.eXPECTEDQTYField;
            }
            set {
                this.eXPECTEDQTYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXPECTEDQTY_EACH {
            get {
                return this.eXPECTEDQTY_EACHField;
            }
            set {
                this.eXPECTEDQTY_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HOLDREJECTCODE {
            get {
                return this.hOLDREJECTCODEField;
            }
            set {
                this.hOLDREJECTCODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HOLDREJECTREASON {
            get {
                return this.hOLDREJECTREASONField;
            }
            set {
                this.hOLDREJECTREASONField = value;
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
        public string NOTES {
            get {
                return this.nOTESField;
            }
            set {
                this.nOTESField = value;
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
        public string PALLETIZEMETHOD {
            get {
                return this.pALLETIZEMETHODField;
            }
            set {
                this.pALLETIZEMETHODField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PALLETIZEQTY_EACH {
            get {
                return this.pALLETIZEQTY_EACHField;
            }
            set {
                this.pALLETIZEQTY_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLANTOLOC {
            get {
                return this.pLANTOLOCField;
            }
            set {
                this.pLANTOLOCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string POLINENO {
            get {
                return this.pOLINENOField;
            }
            set {
                this.pOLINENOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PONO {
            get {
                return this.pONOField;
            }
            set {
                this.pONOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRINTLABEL {
            get {
                return this.pRINTLABELField;
            }
            set {
                this.pRINTLABELField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRODUCTSTATUS {
            get {
                return this.pRODUCTSTATUSField;
            }
            set {
                this.pRODUCTSTATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRODUCTSTATUS_DESCR {
            get {
                return this.pRODUCTSTATUS_DESCRField;
            }
            set {
                this.pRODUCTSTATUS_DESCRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QCSTATUS {
            get {
                return this.qCSTATUSField;
            }
            set {
                this.qCSTATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RECEIVEDQTY {
            get {
                return this.rECEIVEDQTYField;
            }
            set {
                this.rECEIVEDQTYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RECEIVEDQTY_EACH {
            get {
                return this.rECEIVEDQTY_EACHField;
            }
            set {
                this.rECEIVEDQTY_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RECEIVEDTIME {
            get {
                return this.rECEIVEDTIMEField;
            }
            set {
                this.rECEIVEDTIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RECEIVINGLOCATION {
            get {
                return this.rECEIVINGLOCATIONField;
            }
            set {
                this.rECEIVINGLOCATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REJECTEDQTY {
            get {
                return this.rEJECTEDQTYField;
            }
            set {
                this.rEJECTEDQTYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REJECTEDQTY_EACH {
            get {
                return this.rEJECTEDQTY_EACHField;
            }
            set {
                this.rEJECTEDQTY_EACHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVE_FLAG {
            get {
                return this.rESERVE_FLAGField;
            }
            set {
                this.rESERVE_FLAGField = value;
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
        public string SKUDESCRC {
            get {
                return this.sKUDESCRCField;
            }
            set {
                this.sKUDESCRCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKUDESCRE {
            get {
                return this.sKUDESCREField;
            }
            set {
                this.sKUDESCREField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTALCUBIC {
            get {
                return this.tOTALCUBICField;
            }
            set {
                this.tOTALCUBICField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTALGROSSWEIGHT {
            get {
                return this.tOTALGROSSWEIGHTField;
            }
            set {
                this.tOTALGROSSWEIGHTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTALNETWEIGHT {
            get {
                return this.tOTALNETWEIGHTField;
            }
            set {
                this.tOTALNETWEIGHTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTALPRICE {
            get {
                return this.tOTALPRICEField;
            }
            set {
                this.tOTALPRICEField = value;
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
