namespace TelmeVo.MivoRa {
    using System.Xml.Serialization;
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.webservices.services.adapter.datahub/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class wmsASNHeader {
        
        private string aSNCREATIONTIMEField;
        
        private string aSNNOField;
        
        private string aSNREFERENCE1Field;
        
        private string aSNREFERENCE2Field;
        
        private string aSNREFERENCE3Field;
        
        private string aSNREFERENCE4Field;
        
        private string aSNREFERENCE5Field;
        
        private string aSNSTATUSField;
        
        private string aSNTYPEField;
        
        private string aSN_PRINT_FLAGField;
        
        private string bILLINGCLASS_GROUPField;
        
        private string bILLINGIDField;
        
        private string bILLINGNAMEField;
        
        private string bYTRACE_FLAGField;
        
        private string b_ADDRESS1Field;
        
        private string b_ADDRESS2Field;
        
        private string b_ADDRESS3Field;
        
        private string b_ADDRESS4Field;
        
        private string b_CITYField;
        
        private string b_CONTACTField;
        
        private string b_COUNTRYField;
        
        private string b_FAXField;
        
        private string b_MAILField;
        
        private string b_PROVINCEField;
        
        private string b_TEL1Field;
        
        private string b_TEL2Field;
        
        private string b_ZIPField;
        
        private string cARRIERADDRESS1Field;
        
        private string cARRIERADDRESS2Field;
        
        private string cARRIERADDRESS3Field;
        
        private string cARRIERADDRESS4Field;
        
        private string cARRIERCITYField;
        
        private string cARRIERCONTACTField;
        
        private string cARRIERCOUNTRYField;
        
        private string cARRIERFAXField;
        
        private string cARRIERIDField;
        
        private string cARRIERMAILField;
        
        private string cARRIERNAMEField;
        
        private string cARRIERPROVINCEField;
        
        private string cARRIERTEL1Field;
        
        private string cARRIERTEL2Field;
        
        private string cARRIERZIPField;
        
        private string cOUNTRYOFDESTINATIONField;
        
        private string cOUNTRYOFORIGINField;
        
        private string cREATESOURCEField;
        
        private string cUSTOMERIDField;
        
        private string c_COUNTRYField;
        
        private string dELIVERYTERMSField;
        
        private string dELIVERYTERMSDESCRField;
        
        private string dELIVERYVEHICLENOField;
        
        private string dELIVERYVEHICLETYPEField;
        
        private string dOORField;
        
        private string dRIVERField;
        
        private wmsASNDetails[] detailsItemField;
        
        private string eDISENDFLAGField;
        
        private string eDISENDTIMEField;
        
        private string eDISENDTIME2Field;
        
        private string eDISENDTIME3Field;
        
        private string eDISENDTIME4Field;
        
        private string eDISENDTIME5Field;
        
        private string eXPECTEDARRIVETIME1Field;
        
        private string eXPECTEDARRIVETIME2Field;
        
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
        
        private string iSSUEPARTYIDField;
        
        private string iSSUEPARTYNAMEField;
        
        private string i_ADDRESS1Field;
        
        private string i_ADDRESS2Field;
        
        private string i_ADDRESS3Field;
        
        private string i_ADDRESS4Field;
        
        private string i_CITYField;
        
        private string i_CONTACTField;
        
        private string i_COUNTRYField;
        
        private string i_FAXField;
        
        private string i_MAILField;
        
        private string i_PROVINCEField;
        
        private string i_TEL1Field;
        
        private string i_TEL2Field;
        
        private string i_ZIPField;
        
        private string lASTRECEIVINGTIMEField;
        
        private string mODIFLAGField;
        
        private string nOTESField;
        
        private string pACKMATERIALCONSUMEField;
        
        private string pAYMENTTERMSField;
        
        private string pAYMENTTERMSDESCRField;
        
        private string pLACEOFDELIVERYField;
        
        private string pLACEOFDISCHARGEField;
        
        private string pLACEOFLOADINGField;
        
        private string pONOField;
        
        private string pRIORITYField;
        
        private string qCSTATUSField;
        
        private string rECEIVEIDField;
        
        private string rELEASESTATUSField;
        
        private string rESERVE_FLAGField;
        
        private string rETURN_PRINT_FLAGField;
        
        private string sUPPLIERIDField;
        
        private string sUPPLIER_ADDRESS1Field;
        
        private string sUPPLIER_ADDRESS2Field;
        
        private string sUPPLIER_ADDRESS3Field;
        
        private string sUPPLIER_ADDRESS4Field;
        
        private string sUPPLIER_CITYField;
        
        private string sUPPLIER_CONTACTField;
        
        private string sUPPLIER_COUNTRYField;
        
        private string sUPPLIER_FAXField;
        
        private string sUPPLIER_MAILField;
        
        private string sUPPLIER_NAMEField;
        
        private string sUPPLIER_PROVINCEField;
        
        private string sUPPLIER_TEL1Field;
        
        private string sUPPLIER_TEL2Field;
        
        private string sUPPLIER_ZIPField;
        
        private string uSERDEFINE1Field;
        
        private string uSERDEFINE2Field;
        
        private string uSERDEFINE3Field;
        
        private string uSERDEFINE4Field;
        
        private string uSERDEFINE5Field;
        
        private string uSERDEFINE6Field;
        
        private string wAREHOUSECODEField;
        
        private string wAREHOUSEIDField;
        
        private string zONEGROUPField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNCREATIONTIME {
            get {
                return this.aSNCREATIONTIMEField;
            }
            set {
                this.aSNCREATIONTIMEField = value;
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
        public string ASNREFERENCE1 {
            get {
                return this.aSNREFERENCE1Field;
            }
            set {
                this.aSNREFERENCE1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREFERENCE2 {
            get {
                return this.aSNREFERENCE2Field;
            }
            set {
                this.aSNREFERENCE2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREFERENCE3 {
            get {
                return this.aSNREFERENCE3Field;
            }
            set {
                this.aSNREFERENCE3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREFERENCE4 {
            get {
                return this.aSNREFERENCE4Field;
            }
            set {
                this.aSNREFERENCE4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNREFERENCE5 {
            get {
                return this.aSNREFERENCE5Field;
            }
            set {
                this.aSNREFERENCE5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNSTATUS {
            get {
                return this.aSNSTATUSField;
            }
            set {
                this.aSNSTATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASNTYPE {
            get {
                return this.aSNTYPEField;
            }
            set {
                this.aSNTYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ASN_PRINT_FLAG {
            get {
                return this.aSN_PRINT_FLAGField;
            }
            set {
                this.aSN_PRINT_FLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLINGCLASS_GROUP {
            get {
                return this.bILLINGCLASS_GROUPField;
            }
            set {
                this.bILLINGCLASS_GROUPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLINGID {
            get {
                return this.bILLINGIDField;
            }
            set {
                this.bILLINGIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BILLINGNAME {
            get {
                return this.bILLINGNAMEField;
            }
            set {
                this.bILLINGNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string BYTRACE_FLAG {
            get {
                return this.bYTRACE_FLAGField;
            }
            set {
                this.bYTRACE_FLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_ADDRESS1 {
            get {
                return this.b_ADDRESS1Field;
            }
            set {
                this.b_ADDRESS1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_ADDRESS2 {
            get {
                return this.b_ADDRESS2Field;
            }
            set {
                this.b_ADDRESS2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_ADDRESS3 {
            get {
                return this.b_ADDRESS3Field;
            }
            set {
                this.b_ADDRESS3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_ADDRESS4 {
            get {
                return this.b_ADDRESS4Field;
            }
            set {
                this.b_ADDRESS4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_CITY {
            get {
                return this.b_CITYField;
            }
            set {
                this.b_CITYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_CONTACT {
            get {
                return this.b_CONTACTField;
            }
            set {
                this.b_CONTACTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_COUNTRY {
            get {
                return this.b_COUNTRYField;
            }
            set {
                this.b_COUNTRYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_FAX {
            get {
                return this.b_FAXField;
            }
            set {
                this.b_FAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_MAIL {
            get {
                return this.b_MAILField;
            }
            set {
                this.b_MAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_PROVINCE {
            get {
                return this.b_PROVINCEField;
            }
            set {
                this.b_PROVINCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_TEL1 {
            get {
                return this.b_TEL1Field;
            }
            set {
                this.b_TEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_TEL2 {
            get {
                return this.b_TEL2Field;
            }
            set {
                this.b_TEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string b_ZIP {
            get {
                return this.b_ZIPField;
            }
            set {
                this.b_ZIPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERADDRESS1 {
            get {
                return this.cARRIERADDRESS1Field;
            }
            set {
                this.cARRIERADDRESS1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERADDRESS2 {
            get {
                return this.cARRIERADDRESS2Field;
            }
            set {
                this.cARRIERADDRESS2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERADDRESS3 {
            get {
                return this.cARRIERADDRESS3Field;
            }
            set {
                this.cARRIERADDRESS3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERADDRESS4 {
            get {
                return this.cARRIERADDRESS4Field;
            }
            set {
                this.cARRIERADDRESS4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERCITY {
            get {
                return this.cARRIERCITYField;
            }
            set {
                this.cARRIERCITYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERCONTACT {
            get {
                return this.cARRIERCONTACTField;
            }
            set {
                this.cARRIERCONTACTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERCOUNTRY {
            get {
                return this.cARRIERCOUNTRYField;
            }
            set {
                this.cARRIERCOUNTRYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERFAX {
            get {
                return this.cARRIERFAXField;
            }
            set {
                this.cARRIERFAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERID {
            get {
                return this.cARRIERIDField;
            }
            set {
                this.cARRIERIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERMAIL {
            get {
                return this.cARRIERMAILField;
            }
            set {
                this.cARRIERMAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERNAME {
            get {
                return this.cARRIERNAMEField;
            }
            set {
                this.cARRIERNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERPROVINCE {
            get {
                return this.cARRIERPROVINCEField;
            }
            set {
                this.cARRIERPROVINCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERTEL1 {
            get {
                return this.cARRIERTEL1Field;
            }
            set {
                this.cARRIERTEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERTEL2 {
            get {
                return this.cARRIERTEL2Field;
            }
            set {
                this.cARRIERTEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERZIP {
            get {
                return this.cARRIERZIPField;
            }
            set {
                this.cARRIERZIPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COUNTRYOFDESTINATION {
            get {
                return this.cOUNTRYOFDESTINATIONField;
            }
            set {
                this.cOUNTRYOFDESTINATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COUNTRYOFORIGIN {
            get {
                return this.cOUNTRYOFORIGINField;
            }
            set {
                this.cOUNTRYOFORIGINField = value;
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
        public string c_COUNTRY {
            get {
                return this.c_COUNTRYField;
            }
            set {
                this.c_COUNTRYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DELIVERYTERMS {
            get {
                return this.dELIVERYTERMSField;
            }
            set {
                this.dELIVERYTERMSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DELIVERYTERMSDESCR {
            get {
                return this.dELIVERYTERMSDESCRField;
            }
            set {
                this.dELIVERYTERMSDESCRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DELIVERYVEHICLENO {
            get {
                return this.dELIVERYVEHICLENOField;
            }
            set {
                this.dELIVERYVEHICLENOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DELIVERYVEHICLETYPE {
            get {
                return this.dELIVERYVEHICLETYPEField;
            }
            set {
                this.dELIVERYVEHICLETYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOOR {
            get {
                return this.dOORField;
            }
            set {
                this.dOORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DRIVER {
            get {
                return this.dRIVERField;
            }
            set {
                this.dRIVERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("detailsItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public wmsASNDetails[] detailsItem {
            get {
                return this.detailsItemField;
            }
            set {
                this.detailsItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDISENDFLAG {
            get {
                return this.eDISENDFLAGField;
            }
            set {
                this.eDISENDFLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDISENDTIME {
            get {
                return this.eDISENDTIMEField;
            }
            set {
                this.eDISENDTIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDISENDTIME2 {
            get {
                return this.eDISENDTIME2Field;
            }
            set {
                this.eDISENDTIME2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDISENDTIME3 {
            get {
                return this.eDISENDTIME3Field;
            }
            set {
                this.eDISENDTIME3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDISENDTIME4 {
            get {
                return this.eDISENDTIME4Field;
            }
            set {
                this.eDISENDTIME4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EDISENDTIME5 {
            get {
                return this.eDISENDTIME5Field;
            }
            set {
                this.eDISENDTIME5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXPECTEDARRIVETIME1 {
            get {
                return this.eXPECTEDARRIVETIME1Field;
            }
            set {
                this.eXPECTEDARRIVETIME1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXPECTEDARRIVETIME2 {
            get {
                return this.eXPECTEDARRIVETIME2Field;
            }
            set {
                this.eXPECTEDARRIVETIME2Field = value;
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
        public string ISSUEPARTYID {
            get {
                return this.iSSUEPARTYIDField;
            }
            set {
                this.iSSUEPARTYIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ISSUEPARTYNAME {
            get {
                return this.iSSUEPARTYNAMEField;
            }
            set {
                this.iSSUEPARTYNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_ADDRESS1 {
            get {
                return this.i_ADDRESS1Field;
            }
            set {
                this.i_ADDRESS1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_ADDRESS2 {
            get {
                return this.i_ADDRESS2Field;
            }
            set {
                this.i_ADDRESS2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_ADDRESS3 {
            get {
                return this.i_ADDRESS3Field;
            }
            set {
                this.i_ADDRESS3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_ADDRESS4 {
            get {
                return this.i_ADDRESS4Field;
            }
            set {
                this.i_ADDRESS4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_CITY {
            get {
                return this.i_CITYField;
            }
            set {
                this.i_CITYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_CONTACT {
            get {
                return this.i_CONTACTField;
            }
            set {
                this.i_CONTACTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_COUNTRY {
            get {
                return this.i_COUNTRYField;
            }
            set {
                this.i_COUNTRYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_FAX {
            get {
                return this.i_FAXField;
            }
            set {
                this.i_FAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_MAIL {
            get {
                return this.i_MAILField;
            }
            set {
                this.i_MAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_PROVINCE {
            get {
                return this.i_PROVINCEField;
            }
            set {
                this.i_PROVINCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_TEL1 {
            get {
                return this.i_TEL1Field;
            }
            set {
                this.i_TEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_TEL2 {
            get {
                return this.i_TEL2Field;
            }
            set {
                this.i_TEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string i_ZIP {
            get {
                return this.i_ZIPField;
            }
            set {
                this.i_ZIPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LASTRECEIVINGTIME {
            get {
                return this.lASTRECEIVINGTIMEField;
            }
            set {
                this.lASTRECEIVINGTIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MODIFLAG {
            get {
                return this.mODIFLAGField;
            }
            set {
                this.mODIFLAGField = value;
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
        public string PACKMATERIALCONSUME {
            get {
                return this.pACKMATERIALCONSUMEField;
            }
            set {
                this.pACKMATERIALCONSUMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PAYMENTTERMS {
            get {
                return this.pAYMENTTERMSField;
            }
            set {
                this.pAYMENTTERMSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PAYMENTTERMSDESCR {
            get {
                return this.pAYMENTTERMSDESCRField;
            }
            set {
                this.pAYMENTTERMSDESCRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLACEOFDELIVERY {
            get {
                return this.pLACEOFDELIVERYField;
            }
            set {
                this.pLACEOFDELIVERYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLACEOFDISCHARGE {
            get {
                return this.pLACEOFDISCHARGEField;
            }
            set {
                this.pLACEOFDISCHARGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLACEOFLOADING {
            get {
                return this.pLACEOFLOADINGField;
            }
            set {
                this.pLACEOFLOADINGField = value;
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
        public string PRIORITY {
            get {
                return this.pRIORITYField;
            }
            set {
                this.pRIORITYField = value;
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
        public string RECEIVEID {
            get {
                return this.rECEIVEIDField;
            }
            set {
                this.rECEIVEIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RELEASESTATUS {
            get {
                return this.rELEASESTATUSField;
            }
            set {
                this.rELEASESTATUSField = value;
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
        public string RETURN_PRINT_FLAG {
            get {
                return this.rETURN_PRINT_FLAGField;
            }
            set {
                this.rETURN_PRINT_FLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIERID {
            get {
                return this.sUPPLIERIDField;
            }
            set {
                this.sUPPLIERIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_ADDRESS1 {
            get {
                return this.sUPPLIER_ADDRESS1Field;
            }
            set {
                this.sUPPLIER_ADDRESS1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_ADDRESS2 {
            get {
                return this.sUPPLIER_ADDRESS2Field;
            }
            set {
                this.sUPPLIER_ADDRESS2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_ADDRESS3 {
            get {
                return this.sUPPLIER_ADDRESS3Field;
            }
            set {
                this.sUPPLIER_ADDRESS3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_ADDRESS4 {
            get {
                return this.sUPPLIER_ADDRESS4Field;
            }
            set {
                this.sUPPLIER_ADDRESS4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_CITY {
            get {
                return this.sUPPLIER_CITYField;
            }
            set {
                this.sUPPLIER_CITYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_CONTACT {
            get {
                return this.sUPPLIER_CONTACTField;
            }
            set {
                this.sUPPLIER_CONTACTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_COUNTRY {
            get {
                return this.sUPPLIER_COUNTRYField;
            }
            set {
                this.sUPPLIER_COUNTRYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_FAX {
            get {
                return this.sUPPLIER_FAXField;
            }
            set {
                this.sUPPLIER_FAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_MAIL {
            get {
                return this.sUPPLIER_MAILField;
            }
            set {
                this.sUPPLIER_MAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_NAME {
            get {
                return this.sUPPLIER_NAMEField;
            }
            set {
                this.sUPPLIER_NAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_PROVINCE {
            get {
                return this.sUPPLIER_PROVINCEField;
            }
            set {
                this.sUPPLIER_PROVINCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_TEL1 {
            get {
                return this.sUPPLIER_TEL1Field;
            }
            set {
                this.sUPPLIER_TEL1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_TEL2 {
            get {
                return this.sUPPLIER_TEL2Field;
            }
            set {
                this.sUPPLIER_TEL2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUPPLIER_ZIP {
            get {
                return this.sUPPLIER_ZIPField;
            }
            set {
                this.sUPPLIER_ZIPField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string WAREHOUSECODE {
            get {
                return this.wAREHOUSECODEField;
            }
            set {
                this.wAREHOUSECODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string WAREHOUSEID {
            get {
                return this.wAREHOUSEIDField;
            }
            set {
                this.wAREHOUSEIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ZONEGROUP {
            get {
                return this.zONEGROUPField;
            }
            set {
                this.zONEGROUPField = value;
            }
        }
    }
}
