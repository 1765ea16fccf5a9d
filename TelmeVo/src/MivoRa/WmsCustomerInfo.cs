using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

namespace TelmeVo.MivoRa {
    using System;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class wmsCustomerInfo {
        
        private wmsCustHeader[] wmsCustHeaderField;
        
        private wmsResultInfo wmsResultInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("wmsCustHeader", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public wmsCustHeader[] wmsCustHeader {
            get {
                return this.wmsCustHeaderField;
            }
            set {
                this.wmsCustHeaderField = value;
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
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class wmsSkuHeader {
        
        private string aCTIVE_FLAGField;
        
        private string aLLOCATIONRULEField;
        
        private string aLTERNATE_SKU1Field;
        
        private string aLTERNATE_SKU2Field;
        
        private string aLTERNATE_SKU3Field;
        
        private string aLTERNATE_SKU4Field;
        
        private string aLTERNATE_SKU5Field;
        
        private string aPPROVALNOField;
        
        private string cARTONGROUPField;
        
        private string cOPYPACKIDTOLOTATT12Field;
        
        private string cUBEField;
        
        private string cUSTOMERIDField;
        
        private string cYCLECLASSField;
        
        private string dEFAULTHOLDField;
        
        private string dEFAULTRECEIVINGUOMField;
        
        private string dEFAULTSHIPMENTUOMField;
        
        private string dESCR_CField;
        
        private string dESCR_EField;
        
        private string fIRSTINBOUNDDATEField;
        
        private string fIRSTOPField;
        
        private string fREIGHTCLASSField;
        
        private string gROSSWEIGHTField;
        
        private string hAZARD_FLAGField;
        
        private string hSCODEField;
        
        private string iNBOUNDLIFEDAYSField;
        
        private string iNVCHGWITHSHIPMENTField;
        
        private string kITFLAGField;
        
        private string lASTCYCLECOUNTField;
        
        private string lASTMAINTENANCEDATEField;
        
        private string lOTIDField;
        
        private string mEDICALTYPEField;
        
        private string mEDICINESPECICALCONTROLField;
        
        private string nETWEIGHTField;
        
        private string nOTESField;
        
        private string oUTBOUNDLIFEDAYSField;
        
        private string oVERRCVPERCENTAGEField;
        
        private string pACKIDField;
        
        private string pRICEField;
        
        private string pUTAWAYLOCATIONField;
        
        private string pUTAWAYRULEField;
        
        private string pUTAWAYZONEField;
        
        private string qCRULEField;
        
        private string qCTIMEField;
        
        private string qTYMAXField;
        
        private string qTYMINField;
        
        private string rEORDERQTYField;
        
        private string rEPLENISHRULEField;
        
        private string rEPORTUOMField;
        
        private string rESERVECODEField;
        
        private string rESERVEDFIELD01Field;
        
        private string rESERVEDFIELD02Field;
        
        private string rESERVEDFIELD03Field;
        
        private string rESERVEDFIELD04Field;
        
        private string rESERVEDFIELD05Field;
        
        private string rESERVEDFIELD06Field;
        
        private string rESERVEDFIELD07Field;
        
        private string rESERVEDFIELD08Field;
        
        private string rESERVEDFIELD09Field;
        
        private string rESERVEDFIELD10Field;
        
        private string rESERVEDFIELD11Field;
        
        private string rESERVEDFIELD12Field;
        
        private string rESERVEDFIELD13Field;
        
        private string rESERVEDFIELD14Field;
        
        private string rESERVEDFIELD15Field;
        
        private string rOTATIONIDField;
        
        private string sHELFLIFEField;
        
        private string sHELFLIFEFLAGField;
        
        private string sHELFLIFETYPEField;
        
        private string sKUField;
        
        private string sKUHIGHField;
        
        private string sKULENGTHField;
        
        private string sKUWIDTHField;
        
        private string sKU_GROUP1Field;
        
        private string sKU_GROUP2Field;
        
        private string sKU_GROUP3Field;
        
        private string sKU_GROUP4Field;
        
        private string sKU_GROUP5Field;
        
        private string sKU_GROUP6Field;
        
        private string sKU_GROUP7Field;
        
        private string sKU_GROUP8Field;
        
        private string sKU_GROUP9Field;
        
        private string sN_ASN_QTYField;
        
        private string sN_SO_QTYField;
        
        private string sOFTALLOCATIONRULEField;
        
        private string sPECIALMAINTENANCEField;
        
        private string tAREField;
        
        private string tARIFFIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACTIVE_FLAG {
            get {
                return this.aCTIVE_FLAGField;
            }
            set {
                this.aCTIVE_FLAGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALLOCATIONRULE {
            get {
                return this.aLLOCATIONRULEField;
            }
            set {
                this.aLLOCATIONRULEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATE_SKU1 {
            get {
                return this.aLTERNATE_SKU1Field;
            }
            set {
                this.aLTERNATE_SKU1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATE_SKU2 {
            get {
                return this.aLTERNATE_SKU2Field;
            }
            set {
                this.aLTERNATE_SKU2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATE_SKU3 {
            get {
                return this.aLTERNATE_SKU3Field;
            }
            set {
                this.aLTERNATE_SKU3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATE_SKU4 {
            get {
                return this.aLTERNATE_SKU4Field;
            }
            set {
                this.aLTERNATE_SKU4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALTERNATE_SKU5 {
            get {
                return this.aLTERNATE_SKU5Field;
            }
            set {
                this.aLTERNATE_SKU5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string APPROVALNO {
            get {
                return this.aPPROVALNOField;
            }
            set {
                this.aPPROVALNOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARTONGROUP {
            get {
                return this.cARTONGROUPField;
            }
            set {
                this.cARTONGROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COPYPACKIDTOLOTATT12 {
            get {
                return this.cOPYPACKIDTOLOTATT12Field;
            }
            set {
                this.cOPYPACKIDTOLOTATT12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUBE {
            get {
                return this.cUBEField;
            }
            set {
                this.cUBEField = value;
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
        public string CYCLECLASS {
            get {
                return this.cYCLECLASSField;
            }
            set {
                this.cYCLECLASSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTHOLD {
            get {
                return this.dEFAULTHOLDField;
            }
            set {
                this.dEFAULTHOLDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTRECEIVINGUOM {
            get {
                return this.dEFAULTRECEIVINGUOMField;
            }
            set {
                this.dEFAULTRECEIVINGUOMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTSHIPMENTUOM {
            get {
                return this.dEFAULTSHIPMENTUOMField;
            }
            set {
                this.dEFAULTSHIPMENTUOMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DESCR_C {
            get {
                return this.dESCR_CField;
            }
            set {
                this.dESCR_CField = value;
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
        public string FIRSTINBOUNDDATE {
            get {
                return this.fIRSTINBOUNDDATEField;
            }
            set {
                this.fIRSTINBOUNDDATEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FIRSTOP {
            get {
                return this.fIRSTOPField;
            }
            set {
                this.fIRSTOPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FREIGHTCLASS {
            get {
                return this.fREIGHTCLASSField;
            }
            set {
                this.fREIGHTCLASSField = value;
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
        public string HAZARD_FLAG {
            get {
                return this.hAZARD_FLAGField;
            }
            set {
                this.hAZARD_FLAGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HSCODE {
            get {
                return this.hSCODEField;
            }
            set {
                this.hSCODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INBOUNDLIFEDAYS {
            get {
                return this.iNBOUNDLIFEDAYSField;
            }
            set {
                this.iNBOUNDLIFEDAYSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INVCHGWITHSHIPMENT {
            get {
                return this.iNVCHGWITHSHIPMENTField;
            }
            set {
                this.iNVCHGWITHSHIPMENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string KITFLAG {
            get {
                return this.kITFLAGField;
            }
            set {
                this.kITFLAGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LASTCYCLECOUNT {
            get {
                return this.lASTCYCLECOUNTField;
            }
            set {
                this.lASTCYCLECOUNTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LASTMAINTENANCEDATE {
            get {
                return this.lASTMAINTENANCEDATEField;
            }
            set {
                this.lASTMAINTENANCEDATEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOTID {
            get {
                return this.lOTIDField;
            }
            set {
                this.lOTIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MEDICALTYPE {
            get {
                return this.mEDICALTYPEField;
            }
            set {
                this.mEDICALTYPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MEDICINESPECICALCONTROL {
            get {
                return this.mEDICINESPECICALCONTROLField;
            }
            set {
                this.mEDICINESPECICALCONTROLField = value;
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
        public string NOTES {
            get {
                return this.nOTESField;
            }
            set {
                this.nOTESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OUTBOUNDLIFEDAYS {
            get {
                return this.oUTBOUNDLIFEDAYSField;
            }
            set {
                this.oUTBOUNDLIFEDAYSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OVERRCVPERCENTAGE {
            get {
                return this.oVERRCVPERCENTAGEField;
            }
            set {
                this.oVERRCVPERCENTAGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PACKID {
            get {
                return this.pACKIDField;
            }
            set {
                this.pACKIDField = value;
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
        public string PUTAWAYLOCATION {
            get {
                return this.pUTAWAYLOCATIONField;
            }
            set {
                this.pUTAWAYLOCATIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PUTAWAYRULE {
            get {
                return this.pUTAWAYRULEField;
            }
            set {
                this.pUTAWAYRULEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PUTAWAYZONE {
            get {
                return this.pUTAWAYZONEField;
            }
            set {
                this.pUTAWAYZONEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QCRULE {
            get {
                return this.qCRULEField;
            }
            set {
                this.qCRULEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QCTIME {
            get {
                return this.qCTIMEField;
            }
            set {
                this.qCTIMEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYMAX {
            get {
                return this.qTYMAXField;
            }
            set {
                this.qTYMAXField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QTYMIN {
            get {
                return this.qTYMINField;
            }
            set {
                this.qTYMINField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REORDERQTY {
            get {
                return this.rEORDERQTYField;
            }
            set {
                this.rEORDERQTYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REPLENISHRULE {
            get {
                return this.rEPLENISHRULEField;
            }
            set {
                this.rEPLENISHRULEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REPORTUOM {
            get {
                return this.rEPORTUOMField;
            }
            set {
                this.rEPORTUOMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVECODE {
            get {
                return this.rESERVECODEField;
            }
            set {
                this.rESERVECODEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD01 {
            get {
                return this.rESERVEDFIELD01Field;
            }
            set {
                this.rESERVEDFIELD01Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD02 {
            get {
                return this.rESERVEDFIELD02Field;
            }
            set {
                this.rESERVEDFIELD02Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD03 {
            get {
                return this.rESERVEDFIELD03Field;
            }
            set {
                this.rESERVEDFIELD03Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD04 {
            get {
                return this.rESERVEDFIELD04Field;
            }
            set {
                this.rESERVEDFIELD04Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD05 {
            get {
                return this.rESERVEDFIELD05Field;
            }
            set {
                this.rESERVEDFIELD05Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD06 {
            get {
                return this.rESERVEDFIELD06Field;
            }
            set {
                this.rESERVEDFIELD06Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD07 {
            get {
                return this.rESERVEDFIELD07Field;
            }
            set {
                this.rESERVEDFIELD07Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD08 {
            get {
                return this.rESERVEDFIELD08Field;
            }
            set {
                this.rESERVEDFIELD08Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD09 {
            get {
                return this.rESERVEDFIELD09Field;
            }
            set {
                this.rESERVEDFIELD09Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD10 {
            get {
                return this.rESERVEDFIELD10Field;
            }
            set {
                this.rESERVEDFIELD10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD11 {
            get {
                return this.rESERVEDFIELD11Field;
            }
            set {
                this.rESERVEDFIELD11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD12 {
            get {
                return this.rESERVEDFIELD12Field;
            }
            set {
                this.rESERVEDFIELD12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD13 {
            get {
                return this.rESERVEDFIELD13Field;
            }
            set {
                this.rESERVEDFIELD13Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD14 {
            get {
                return this.rESERVEDFIELD14Field;
            }
            set {
                this.rESERVEDFIELD14Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVEDFIELD15 {
            get {
                return this.rESERVEDFIELD15Field;
            }
            set {
                this.rESERVEDFIELD15Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ROTATIONID {
            get {
                return this.rOTATIONIDField;
            }
            set {
                this.rOTATIONIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SHELFLIFE {
            get {
                return this.sHELFLIFEField;
            }
            set {
                this.sHELFLIFEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SHELFLIFEFLAG {
            get {
                return this.sHELFLIFEFLAGField;
            }
            set {
                this.sHELFLIFEFLAGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SHELFLIFETYPE {
            get {
                return this.sHELFLIFETYPEField;
            }
            set {
                this.sHELFLIFETYPEField = value;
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
        public string SKUHIGH {
            get {
                return this.sKUHIGHField;
            }
            set {
                this.sKUHIGHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKULENGTH {
            get {
                return this.sKULENGTHField;
            }
            set {
                this.sKULENGTHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKUWIDTH {
            get {
                return this.sKUWIDTHField;
            }
            set {
                this.sKUWIDTHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP1 {
            get {
                return this.sKU_GROUP1Field;
            }
            set {
                this.sKU_GROUP1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP2 {
            get {
                return this.sKU_GROUP2Field;
            }
            set {
                this.sKU_GROUP2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP3 {
            get {
                return this.sKU_GROUP3Field;
            }
            set {
                this.sKU_GROUP3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP4 {
            get {
                return this.sKU_GROUP4Field;
            }
            set {
                this.sKU_GROUP4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP5 {
            get {
                return this.sKU_GROUP5Field;
            }
            set {
                this.sKU_GROUP5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP6 {
            get {
                return this.sKU_GROUP6Field;
            }
            set {
                this.sKU_GROUP6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP7 {
            get {
                return this.sKU_GROUP7Field;
            }
            set {
                this.sKU_GROUP7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP8 {
            get {
                return this.sKU_GROUP8Field;
            }
            set {
                this.sKU_GROUP8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SKU_GROUP9 {
            get {
                return this.sKU_GROUP9Field;
            }
            set {
                this.sKU_GROUP9Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SN_ASN_QTY {
            get {
                return this.sN_ASN_QTYField;
            }
            set {
                this.sN_ASN_QTYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SN_SO_QTY {
            get {
                return this.sN_SO_QTYField;
            }
            set {
                this.sN_SO_QTYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOFTALLOCATIONRULE {
            get {
                return this.sOFTALLOCATIONRULEField;
            }
            set {
                this.sOFTALLOCATIONRULEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SPECIALMAINTENANCE {
            get {
                return this.sPECIALMAINTENANCEField;
            }
            set {
                this.sPECIALMAINTENANCEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TARE {
            get {
                return this.tAREField;
            }
            set {
                this.tAREField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TARIFFID {
            get {
                return this.tARIFFIDField;
            }
            set {
                this.tARIFFIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class wmsSkuInfo {
        
        private wmsResultInfo wmsResultInfoField;
        
        private wmsSkuHeader[] wmsSkuHeadersField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("wmsSkuHeaders", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public wmsSkuHeader[] wmsSkuHeaders {
            get {
                return this.wmsSkuHeadersField;
            }
            set {
                this.wmsSkuHeadersField = value;
            }
        }
    }
}
