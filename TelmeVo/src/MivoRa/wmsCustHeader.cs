using System;

namespace TelmeVo.MivoRa {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class wmsCustHeader {
        
        private string aCTIVE_FLAGField;
        
        private string aDDRESS1Field;
        
        private string aDDRESS2Field;
        
        private string aDDRESS3Field;
        
        private string aDDRESS4Field;
        
        private string aLLINAREAField;
        
        private string aLLINFLAGField;
        
        private string aLLINRATEField;
        
        private string aLLINRATETYPEField;
        
        private string aSNREF1TOLOT4Field;
        
        private string aSNREF2TOLOT5Field;
        
        private string aSNREF3TOLOT6Field;
        
        private string aSNREF4TOLOT7Field;
        
        private string aSNREF5TOLOT8Field;
        
        private string aSN_SND_EMLField;
        
        private string bANKACCOUNTField;
        
        private string bILLCLASSField;
        
        private string bILLCLASSINVField;
        
        private string bILLINGDATEField;
        
        private string bILLTOField;
        
        private string bILLWITHASNTYPEField;
        
        private string bILLWITHSOTYPEField;
        
        private string cALCULATECODEField;
        
        private string cARRIERField;
        
        private string cARTONGROUPField;
        
        private string cITYField;
        
        private string cONTACT1Field;
        
        private string cONTACT1_EMAILField;
        
        private string cONTACT1_FAXField;
        
        private string cONTACT1_TEL1Field;
        
        private string cONTACT1_TEL2Field;
        
        private string cONTACT1_TITLEField;
        
        private string cONTACT2Field;
        
        private string cONTACT2_EMAILField;
        
        private string cONTACT2_FAXField;
        
        private string cONTACT2_TEL1Field;
        
        private string cONTACT2_TEL2Field;
        
        private string cONTACT2_TITLEField;
        
        private string cONTACT3Field;
        
        private string cONTACT3_EMAILField;
        
        private string cONTACT3_FAXField;
        
        private string cONTACT3_TEL1Field;
        
        private string cONTACT3_TEL2Field;
        
        private string cONTACT3_TITLEField;
        
        private string cOUNTRYField;
        
        private string cUBICUOMField;
        
        private string cURRENCYField;
        
        private string cUSTOMERIDField;
        
        private string cUSTOMER_TYPEField;
        
        private string dEFAULTALLOCATIONRULEField;
        
        private string dEFAULTPACKIDField;
        
        private string dEFAULTPUTAWAYRULEField;
        
        private string dEFAULTRECEIVINGUOMField;
        
        private string dEFAULTREPLENISHRULEField;
        
        private string dEFAULTREPORTUOMField;
        
        private string dEFAULTSHIPMENTUOMField;
        
        private string dEFAULTSKULOTIDField;
        
        private string dEFAULTSOFTALLOCATIONRULEField;
        
        private string dESCR_CField;
        
        private string dESCR_EField;
        
        private string dOC_PREFIXField;
        
        private string d_EDI_01Field;
        
        private string d_EDI_02Field;
        
        private string eASYCODEField;
        
        private string eDI_CODEField;
        
        private string fOLLOWUPField;
        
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
        
        private string h_EDI_11Field;
        
        private string h_EDI_12Field;
        
        private string h_EDI_13Field;
        
        private string h_EDI_14Field;
        
        private string h_EDI_15Field;
        
        private string h_EDI_16Field;
        
        private string h_EDI_17Field;
        
        private string h_EDI_18Field;
        
        private string h_EDI_19Field;
        
        private string h_EDI_20Field;
        
        private string iDX_LOAD_CONSIGNEEField;
        
        private string iDX_LOAD_SKUField;
        
        private string iDX_LOAD_SUPPLIERField;
        
        private string iNBOUND_LABELField;
        
        private string iNVCHGWITHSHIPMENTField;
        
        private string nOTESField;
        
        private string oRDERBYSQLField;
        
        private string oUTBOUND_LABELField;
        
        private string oVERRCVPERCENTAGEField;
        
        private string oVERRECEIVINGField;
        
        private string pROVINCEField;
        
        private string qCRULEField;
        
        private string rESERVECODEField;
        
        private string rOTATIONIDField;
        
        private string rOUTECODEField;
        
        private string r_OWNERField;
        
        private string sN_ASN_CLSField;
        
        private string sN_ASN_SOField;
        
        private string sN_SO_CLSField;
        
        private string sOREF1TOLOT4Field;
        
        private string sOREF2TOLOT5Field;
        
        private string sOREF3TOLOT6Field;
        
        private string sOREF4TOLOT7Field;
        
        private string sOREF5TOLOT8Field;
        
        private string sO_SND_EMLField;
        
        private string sTOPField;
        
        private string tARIFFIDField;
        
        private string uDF1Field;
        
        private string uDF2Field;
        
        private string uDF3Field;
        
        private string uDF4Field;
        
        private string uDF5Field;
        
        private string vATField;
        
        private string wEIGHTUOMField;
        
        private string zIPField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACTIVE_FLAG {
            get {
                return this.aCTIVE_FLAGField;
            }
            set {
                this.aCTIVE_FLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ADDRESS1 {
            get {
                return this.aDDRESS1Field;
            }
            set {
                this.aDDRESS1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ADDRESS2 {
            get {
                return this.aDDRESS2Field;
            }
            set {
                this.aDDRESS2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ADDRESS3 {
            get {
                return this.aDDRESS3Field;
            }
            set {
                this.aDDRESS3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ADDRESS4 {
            get {
                return this.aDDRESS4Field;
            }
            set {
                this.aDDRESS4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALLINAREA {
            get {
                return this.aLLINAREAField;
            }
            set {
                this.aLLINAREAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALLINFLAG {
            get {
                return this.aLLINFLAGField;
            }
            set {
                this.aLLINFLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALLINRATE {
            get {
                return this.aLLINRATEField;
            }
            set {
                this.aLLINRATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ALLINRATETYPE {
            get {
                return this.aLLINRATETYPEField;
            }
            set {
                this.aLLINRATETYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREF1TOLOT4 {
            get {
                return this.aSNREF1TOLOT4Field;
            }
            set {
                this.aSNREF1TOLOT4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREF2TOLOT5 {
            get {
                return this.aSNREF2TOLOT5Field;
            }
            set {
                this.aSNREF2TOLOT5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREF3TOLOT6 {
            get {
                return this.aSNREF3TOLOT6Field;
            }
            set {
                this.aSNREF3TOLOT6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREF4TOLOT7 {
            get {
                return this.aSNREF4TOLOT7Field;
            }
            set {
                this.aSNREF4TOLOT7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREF5TOLOT8 {
            get {
                return this.aSNREF5TOLOT8Field;
            }
            set {
                this.aSNREF5TOLOT8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASN_SND_EML {
            get {
                return this.aSN_SND_EMLField;
            }
            set {
                this.aSN_SND_EMLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BANKACCOUNT {
            get {
                return this.bANKACCOUNTField;
            }
            set {
                this.bANKACCOUNTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLCLASS {
            get {
                return this.bILLCLASSField;
            }
            set {
                this.bILLCLASSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLCLASSINV {
            get {
                return this.bILLCLASSINVField;
            }
            set {
                this.bILLCLASSINVField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLINGDATE {
            get {
                return this.bILLINGDATEField;
            }
            set {
                this.bILLINGDATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLTO {
            get {
                return this.bILLTOField;
            }
            set {
                this.bILLTOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLWITHASNTYPE {
            get {
                return this.bILLWITHASNTYPEField;
            }
            set {
                this.bILLWITHASNTYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLWITHSOTYPE {
            get {
                return this.bILLWITHSOTYPEField;
            }
            set {
                this.bILLWITHSOTYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CALCULATECODE {
            get {
                return this.cALCULATECODEField;
            }
            set {
                this.cALCULATECODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIER {
            get {
                return this.cARRIERField;
            }
            set {
                this.cARRIERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARTONGROUP {
            get {
                return this.cARTONGROUPField;
            }
            set {
                this.cARTONGROUPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CITY {
            get {
                return this.cITYField;
            }
            set {
                this.cITYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT1 {
            get {
                return this.cONTACT1Field;
            }
            set {
                this.cONTACT1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT1_EMAIL {
            get {
                return this.cONTACT1_EMAILField;
            }
            set {
                this.cONTACT1_EMAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT1_FAX {
            get {
                return this.cONTACT1_FAXField;
            }
            set {
                this.cONTACT1_FAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT1_TEL1 {
            get {
                return this.cONTACT1_TEL1Field;
            }
            set {
                this.cONTACT1_TEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT1_TEL2 {
            get {
                return this.cONTACT1_TEL2Field;
            }
            set {
                this.cONTACT1_TEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT1_TITLE {
            get {
                return this.cONTACT1_TITLEField;
            }
            set {
                this.cONTACT1_TITLEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT2 {
            get {
                return this.cONTACT2Field;
            }
            set {
                this.cONTACT2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT2_EMAIL {
            get {
                return this.cONTACT2_EMAILField;
            }
            set {
                this.cONTACT2_EMAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT2_FAX {
            get {
                return this.cONTACT2_FAXField;
            }
            set {
                this.cONTACT2_FAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT2_TEL1 {
            get {
                return this.cONTACT2_TEL1Field;
            }
            set {
                this.cONTACT2_TEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT2_TEL2 {
            get {
                return this.cONTACT2_TEL2Field;
            }
            set {
                this.cONTACT2_TEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT2_TITLE {
            get {
                return this.cONTACT2_TITLEField;
            }
            set {
                this.cONTACT2_TITLEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT3 {
            get {
                return this.cONTACT3Field;
            }
            set {
                this.cONTACT3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT3_EMAIL {
            get {
                return this.cONTACT3_EMAILField;
            }
            set {
                this.cONTACT3_EMAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT3_FAX {
            get {
                return this.cONTACT3_FAXField;
            }
            set {
                this.cONTACT3_FAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT3_TEL1 {
            get {
                return this.cONTACT3_TEL1Field;
            }
            set {
                this.cONTACT3_TEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT3_TEL2 {
            get {
                return this.cONTACT3_TEL2Field;
            }
            set {
                this.cONTACT3_TEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONTACT3_TITLE {
            get {
                return this.cONTACT3_TITLEField;
            }
            set {
                this.cONTACT3_TITLEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COUNTRY {
            get {
                return this.cOUNTRYField;
            }
            set {
                this.cOUNTRYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUBICUOM {
            get {
                return this.cUBICUOMField;
            }
            set {
                this.cUBICUOMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CURRENCY {
            get {
                return this.cURRENCYField;
            }
            set {
                this.cURRENCYField = value;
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
        public string CUSTOMER_TYPE {
            get {
                return this.cUSTOMER_TYPEField;
            }
            set {
                this.cUSTOMER_TYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTALLOCATIONRULE {
            get {
                return this.dEFAULTALLOCATIONRULEField;
            }
            set {
                this.dEFAULTALLOCATIONRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTPACKID {
            get {
                return this.dEFAULTPACKIDField;
            }
            set {
                this.dEFAULTPACKIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTPUTAWAYRULE {
            get {
                return this.dEFAULTPUTAWAYRULEField;
            }
            set {
                this.dEFAULTPUTAWAYRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTRECEIVINGUOM {
            get {
                return this.dEFAULTRECEIVINGUOMField;
            }
            set {
                this.dEFAULTRECEIVINGUOMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTREPLENISHRULE {
            get {
                return this.dEFAULTREPLENISHRULEField;
            }
            set {
                this.dEFAULTREPLENISHRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTREPORTUOM {
            get {
                return this.dEFAULTREPORTUOMField;
            }
            set {
                this.dEFAULTREPORTUOMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTSHIPMENTUOM {
            get {
                return this.dEFAULTSHIPMENTUOMField;
            }
            set {
                this.dEFAULTSHIPMENTUOMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTSKULOTID {
            get {
                return this.dEFAULTSKULOTIDField;
            }
            set {
                this.dEFAULTSKULOTIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEFAULTSOFTALLOCATIONRULE {
            get {
                return this.dEFAULTSOFTALLOCATIONRULEField;
            }
            set {
                this.dEFAULTSOFTALLOCATIONRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DESCR_C {
            get {
                return this.dESCR_CField;
            }
            set {
                this.dESCR_CField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DESCR_E {
            get {
                return this.dESCR_EField;
            }
            set {
                this.dESCR_EField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOC_PREFIX {
            get {
                return this.dOC_PREFIXField;
            }
            set {
                this.dOC_PREFIXField = value;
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
        public string EASYCODE {
            get {
                return this.eASYCODEField;
            }
            set {
                this.eASYCODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDI_CODE {
            get {
                return this.eDI_CODEField;
            }
            set {
                this.eDI_CODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FOLLOWUP {
            get {
                return this.fOLLOWUPField;
            }
            set {
                this.fOLLOWUPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_01 {
            get {
                return this.h_EDI_01Field;
            }
            set {
                this.h_EDI_01Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_02 {
            get {
                return this.h_EDI_02Field;
            }
            set {
                this.h_EDI_02Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_03 {
            get {
                return this.h_EDI_03Field;
            }
            set {
                this.h_EDI_03Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_04 {
            get {
                return this.h_EDI_04Field;
            }
            set {
                this.h_EDI_04Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_05 {
            get {
                return this.h_EDI_05Field;
            }
            set {
                this.h_EDI_05Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_06 {
            get {
                return this.h_EDI_06Field;
            }
            set {
                this.h_EDI_06Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_07 {
            get {
                return this.h_EDI_07Field;
            }
            set {
                this.h_EDI_07Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_08 {
            get {
                return this.h_EDI_08Field;
            }
            set {
                this.h_EDI_08Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_09 {
            get {
                return this.h_EDI_09Field;
            }
            set {
                this.h_EDI_09Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_10 {
            get {
                return this.h_EDI_10Field;
            }
            set {
                this.h_EDI_10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_11 {
            get {
                return this.h_EDI_11Field;
            }
            set {
                this.h_EDI_11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_12 {
            get {
                return this.h_EDI_12Field;
            }
            set {
                this.h_EDI_12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_13 {
            get {
                return this.h_EDI_13Field;
            }
            set {
                this.h_EDI_13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_14 {
            get {
                return this.h_EDI_14Field;
            }
            set {
                this.h_EDI_14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_15 {
            get {
                return this.h_EDI_15Field;
            }
            set {
                this.h_EDI_15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_16 {
            get {
                return this.h_EDI_16Field;
            }
            set {
                this.h_EDI_16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_17 {
            get {
                return this.h_EDI_17Field;
            }
            set {
                this.h_EDI_17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_18 {
            get {
                return this.h_EDI_18Field;
            }
            set {
                this.h_EDI_18Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_19 {
            get {
                return this.h_EDI_19Field;
            }
            set {
                this.h_EDI_19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h_EDI_20 {
            get {
                return this.h_EDI_20Field;
            }
            set {
                this.h_EDI_20Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDX_LOAD_CONSIGNEE {
            get {
                return this.iDX_LOAD_CONSIGNEEField;
            }
            set {
                this.iDX_LOAD_CONSIGNEEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDX_LOAD_SKU {
            get {
                return this.iDX_LOAD_SKUField;
            }
            set {
                this.iDX_LOAD_SKUField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IDX_LOAD_SUPPLIER {
            get {
                return this.iDX_LOAD_SUPPLIERField;
            }
            set {
                this.iDX_LOAD_SUPPLIERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INBOUND_LABEL {
            get {
                return this.iNBOUND_LABELField;
            }
            set {
                this.iNBOUND_LABELField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INVCHGWITHSHIPMENT {
            get {
                return this.iNVCHGWITHSHIPMENTField;
            }
            set {
                this.iNVCHGWITHSHIPMENTField = value;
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
        public string ORDERBYSQL {
            get {
                return this.oRDERBYSQLField;
            }
            set {
                this.oRDERBYSQLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OUTBOUND_LABEL {
            get {
                return this.oUTBOUND_LABELField;
            }
            set {
                this.oUTBOUND_LABELField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OVERRCVPERCENTAGE {
            get {
                return this.oVERRCVPERCENTAGEField;
            }
            set {
                this.oVERRCVPERCENTAGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OVERRECEIVING {
            get {
                return this.oVERRECEIVINGField;
            }
            set {
                this.oVERRECEIVINGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PROVINCE {
            get {
                return this.pROVINCEField;
            }
            set {
                this.pROVINCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QCRULE {
            get {
                return this.qCRULEField;
            }
            set {
                this.qCRULEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RESERVECODE {
            get {
                return this.rESERVECODEField;
            }
            set {
                this.rESERVECODEField = value;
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
        public string ROUTECODE {
            get {
                return this.rOUTECODEField;
            }
            set {
                this.rOUTECODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string r_OWNER {
            get {
                return this.r_OWNERField;
            }
            set {
                this.r_OWNERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SN_ASN_CLS {
            get {
                return this.sN_ASN_CLSField;
            }
            set {
                this.sN_ASN_CLSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SN_ASN_SO {
            get {
                return this.sN_ASN_SOField;
            }
            set {
                this.sN_ASN_SOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SN_SO_CLS {
            get {
                return this.sN_SO_CLSField;
            }
            set {
                this.sN_SO_CLSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOREF1TOLOT4 {
            get {
                return this.sOREF1TOLOT4Field;
            }
            set {
                this.sOREF1TOLOT4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOREF2TOLOT5 {
            get {
                return this.sOREF2TOLOT5Field;
            }
            set {
                this.sOREF2TOLOT5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOREF3TOLOT6 {
            get {
                return this.sOREF3TOLOT6Field;
            }
            set {
                this.sOREF3TOLOT6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOREF4TOLOT7 {
            get {
                return this.sOREF4TOLOT7Field;
            }
            set {
                this.sOREF4TOLOT7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SOREF5TOLOT8 {
            get {
                return this.sOREF5TOLOT8Field;
            }
            set {
                this.sOREF5TOLOT8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SO_SND_EML {
            get {
                return this.sO_SND_EMLField;
            }
            set {
                this.sO_SND_EMLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string STOP {
            get {
                return this.sTOPField;
            }
            set {
                this.sTOPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TARIFFID {
            get {
                return this.tARIFFIDField;
            }
            set {
                this.tARIFFIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UDF1 {
            get {
                return this.uDF1Field;
            }
            set {
                this.uDF1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UDF2 {
            get {
                return this.uDF2Field;
            }
            set {
                this.uDF2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UDF3 {
            get {
                return this.uDF3Field;
            }
            set {
                this.uDF3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UDF4 {
            get {
                return this.uDF4Field;
            }
            set {
                this.uDF4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UDF5 {
            get {
                return this.uDF5Field;
            }
            set {
                this.uDF5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VAT {
            get {
                return this.vATField;
            }
            set {
                this.vATField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string WEIGHTUOM {
            get {
                return this.wEIGHTUOMField;
            }
            set {
                this.wEIGHTUOMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ZIP {
            get {
                return this.zIPField;
            }
            set {
                this.zIPField = value;
            }
        }
    }
}
