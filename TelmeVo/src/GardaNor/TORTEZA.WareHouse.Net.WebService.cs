namespace TelmeVo.GardaNor {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://orderstatusclient.warehouse.webservices.beldetia.gardanor.com")]
    public partial class WmsSPRecord {
        
        private string fIELD1Field;
        
        private string fIELD10Field;
        
        private string fIELD11Field;
        
        private string fIELD12Field;
        
        private string fIELD13Field;
        
        private string fIELD14Field;
        
        private string fIELD15Field;
        
        private string fIELD16Field;
        
        private string fIELD17Field;
        
        private string fIELD18Field;
        
        private string fIELD19Field;
        
        private string fIELD2Field;
        
        private string fIELD20Field;
        
        private string fIELD21Field;
        
        private string fIELD22Field;
        
        private string fIELD23Field;
        
        private string fIELD24Field;
        
        private string fIELD25Field;
        
        private string fIELD26Field;
        
        private string fIELD27Field;
        
        private string fIELD28Field;
        
        private string fIELD29Field;
        
        private string fIELD3Field;
        
        private string fIELD30Field;
        
        private string fIELD4Field;
        
        private string fIELD5Field;
        
        private string fIELD6Field;
        
        private string fIELD7Field;
        
        private string fIELD8Field;
        
        private string fIELD9Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD1 {
            get {
                return this.fIELD1Field;
            }
            set {
                this.fIELD1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD10 {
            get {
                return this.fIELD10Field;
            }
            set {
                this.fIELD10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD11 {
            get {
                return this.fIELD11Field;
            }
            set {
                this.fIELD11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD12 {
            get {
                return this.fIELD12Field;
            }
            set {
                this.fIELD12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD13 {
            get {
                return this.fIELD13Field;
            }
            set {
                this.fIELD13Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD14 {
            get {
                return this.fIELD14Field;
            }
            set {
                this.fIELD14Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD15 {
            get {
                return this.fIELD15Field;
            }
            set {
                this.fIELD15Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD16 {
            get {
                return this.fIELD16Field;
            }
            set {
                this.fIELD16Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD17 {
            get {
                return this.fIELD17Field;
            }
            set {
                this.fIELD17Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD18 {
            get {
                return this.fIELD18Field;
            }
            set {
                this.fIELD18Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD19 {
            get {
                return this.fIELD19Field;
            }
            set {
                this.fIELD19Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD2 {
            get {
                return this.fIELD2Field;
            }
            set {
                this.fIELD2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD20 {
            get {
                return this.fIELD20Field;
            }
            set {
                this.fIELD20Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD21 {
            get {
                return this.fIELD21Field;
            }
            set {
                this.fIELD21Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD22 {
            get {
                return this.fIELD22Field;
            }
            set {
                this.fIELD22Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD23 {
            get {
                return this.fIELD23Field;
            }
            set {
                this.fIELD23Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD24 {
            get {
                return this.fIELD24Field;
            }
            set {
                this.fIELD24Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD25 {
            get {
                return this.fIELD25Field;
            }
            set {
                this.fIELD25Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD26 {
            get {
                return this.fIELD26Field;
            }
            set {
                this.fIELD26Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD27 {
            get {
                return this.fIELD27Field;
            }
            set {
                this.fIELD27Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD28 {
            get {
                return this.fIELD28Field;
            }
            set {
                this.fIELD28Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD29 {
            get {
                return this.fIELD29Field;
            }
            set {
                this.fIELD29Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD3 {
            get {
                return this.fIELD3Field;
            }
            set {
                this.fIELD3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD30 {
            get {
                return this.fIELD30Field;
            }
            set {
                this.fIELD30Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD4 {
            get {
                return this.fIELD4Field;
            }
            set {
                this.fIELD4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD5 {
            get {
                return this.fIELD5Field;
            }
            set {
                this.fIELD5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD6 {
            get {
                return this.fIELD6Field;
            }
            set {
                this.fIELD6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD7 {
            get {
                return this.fIELD7Field;
            }
            set {
                this.fIELD7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD8 {
            get {
                return this.fIELD8Field;
            }
            set {
                this.fIELD8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FIELD9 {
            get {
                return this.fIELD9Field;
            }
            set {
                this.fIELD9Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bean.server.webservices.beldetia.gardanor.com")]
    public partial class InventoryAdjustment {
        
        private string adjNoField;
        
        private string customerIdField;
        
        private string cycleCountNoField;
        
        private string fmqtyField;
        
        private string lotatt01Field;
        
        private string lotatt02Field;
        
        private string lotatt03Field;
        
        private string lotatt04Field;
        
        private string lotatt05Field;
        
        private string lotatt06Field;
        
        private string lotatt07Field;
        
        private string lotatt08Field;
        
        private string lotatt09Field;
        
        private string lotatt10Field;
        
        private string lotatt11Field;
        
        private string lotatt12Field;
        
        private string noteField;
        
        private string qtyField;
        
        private string reasonField;
        
        private string reasonCodeField;
        
        private string skuField;
        
        private string timeField;
        
        private string toqtyField;
        
        private string typeField;
        
        private string wareHouseIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string adjNo {
            get {
                return this.adjNoField;
            }
            set {
                this.adjNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string customerId {
            get {
                return this.customerIdField;
            }
            set {
                this.customerIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cycleCountNo {
            get {
                return this.cycleCountNoField;
            }
            set {
                this.cycleCountNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fmqty {
            get {
                return this.fmqtyField;
            }
            set {
                this.fmqtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt01 {
            get {
                return this.lotatt01Field;
            }
            set {
                this.lotatt01Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt02 {
            get {
                return this.lotatt02Field;
            }
            set {
                this.lotatt02Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt03 {
            get {
                return this.lotatt03Field;
            }
            set {
                this.lotatt03Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt04 {
            get {
                return this.lotatt04Field;
            }
            set {
                this.lotatt04Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt05 {
            get {
                return this.lotatt05Field;
            }
            set {
                this.lotatt05Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt06 {
            get {
                return this.lotatt06Field;
            }
            set {
                this.lotatt06Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt07 {
            get {
                return this.lotatt07Field;
            }
            set {
                this.lotatt07Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt08 {
            get {
                return this.lotatt08Field;
            }
            set {
                this.lotatt08Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt09 {
            get {
                return this.lotatt09Field;
            }
            set {
                this.lotatt09Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt10 {
            get {
                return this.lotatt10Field;
            }
            set {
                this.lotatt10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt11 {
            get {
                return this.lotatt11Field;
            }
            set {
                this.lotatt11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt12 {
            get {
                return this.lotatt12Field;
            }
            set {
                this.lotatt12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string qty {
            get {
                return this.qtyField;
            }
            set {
                this.qtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string reasonCode {
            get {
                return this.reasonCodeField;
            }
            set {
                this.reasonCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sku {
            get {
                return this.skuField;
            }
            set {
                this.skuField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string toqty {
            get {
                return this.toqtyField;
            }
            set {
                this.toqtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string wareHouseId {
            get {
                return this.wareHouseIdField;
            }
            set {
                this.wareHouseIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bean.server.webservices.beldetia.gardanor.com")]
    public partial class IdxSoTransaction {
        
        private string bgNoField;
        
        private string carrierIDField;
        
        private string carrierNameField;
        
        private string customerIdField;
        
        private string flagField;
        
        private string numField;
        
        private string orderNoField;
        
        private string shipNoField;
        
        private string skuField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string bgNo {
            get {
                return this.bgNoField;
            }
            set {
                this.bgNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string carrierID {
            get {
                return this.carrierIDField;
            }
            set {
                this.carrierIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string carrierName {
            get {
                return this.carrierNameField;
            }
            set {
                this.carrierNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string customerId {
            get {
                return this.customerIdField;
            }
            set {
                this.customerIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string num {
            get {
                return this.numField;
            }
            set {
                this.numField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string orderNo {
            get {
                return this.orderNoField;
            }
            set {
                this.orderNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string shipNo {
            get {
                return this.shipNoField;
            }
            set {
                this.shipNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sku {
            get {
                return this.skuField;
            }
            set {
                this.skuField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bean.server.webservices.beldetia.gardanor.com")]
    public partial class WmsResultInfoToERP {
        
        private string[] resultInfoField;
        
        private string returnCodeField;
        
        private string returnDescField;
        
        private string returnFlagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://server.webservices.beldetia.gardanor.com")]
        public string[] resultInfo {
            get {
                return this.resultInfoField;
            }
            set {
                this.resultInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string returnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string returnDesc {
            get {
                return this.returnDescField;
            }
            set {
                this.returnDescField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string returnFlag {
            get {
                return this.returnFlagField;
            }
            set {
                this.returnFlagField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bean.server.webservices.beldetia.gardanor.com")]
    public partial class CmerpInputFromBg {
        
        private string asnlinenoField;
        
        private string asnnoField;
        
        private string asnreferenceField;
        
        private string asnreference2Field;
        
        private string asnreference3Field;
        
        private string asnreference4Field;
        
        private string asnreference5Field;
        
        private string asntypeField;
        
        private string customeridField;
        
        private string expectedQtyField;
        
        private string isIntactField;
        
        private string lotatt01Field;
        
        private string lotatt02Field;
        
        private string lotatt03Field;
        
        private string lotatt04Field;
        
        private string lotatt05Field;
        
        private string lotatt06Field;
        
        private string lotatt07Field;
        
        private string lotatt08Field;
        
        private string lotatt09Field;
        
        private string lotatt10Field;
        
        private string lotatt11Field;
        
        private string lotatt12Field;
        
        private string notesField;
        
        private string receivedQtyField;
        
        private string receivedtimeField;
        
        private string skuField;
        
        private string statusField;
        
        private string tidField;
        
        private string warehouseidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnlineno {
            get {
                return this.asnlinenoField;
            }
            set {
                this.asnlinenoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnno {
            get {
                return this.asnnoField;
            }
            set {
                this.asnnoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnreference {
            get {
                return this.asnreferenceField;
            }
            set {
                this.asnreferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnreference2 {
            get {
                return this.asnreference2Field;
            }
            set {
                this.asnreference2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnreference3 {
            get {
                return this.asnreference3Field;
            }
            set {
                this.asnreference3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnreference4 {
            get {
                return this.asnreference4Field;
            }
            set {
                this.asnreference4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asnreference5 {
            get {
                return this.asnreference5Field;
            }
            set {
                this.asnreference5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string asntype {
            get {
                return this.asntypeField;
            }
            set {
                this.asntypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string customerid {
            get {
                return this.customeridField;
            }
            set {
                this.customeridField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string expectedQty {
            get {
                return this.expectedQtyField;
            }
            set {
                this.expectedQtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string isIntact {
            get {
                return this.isIntactField;
            }
            set {
                this.isIntactField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt01 {
            get {
                return this.lotatt01Field;
            }
            set {
                this.lotatt01Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt02 {
            get {
                return this.lotatt02Field;
            }
            set {
                this.lotatt02Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt03 {
            get {
                return this.lotatt03Field;
            }
            set {
                this.lotatt03Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt04 {
            get {
                return this.lotatt04Field;
            }
            set {
                this.lotatt04Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt05 {
            get {
                return this.lotatt05Field;
            }
            set {
                this.lotatt05Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt06 {
            get {
                return this.lotatt06Field;
            }
            set {
                this.lotatt06Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt07 {
            get {
                return this.lotatt07Field;
            }
            set {
                this.lotatt07Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt08 {
            get {
                return this.lotatt08Field;
            }
            set {
                this.lotatt08Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt09 {
            get {
                return this.lotatt09Field;
            }
            set {
                this.lotatt09Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt10 {
            get {
                return this.lotatt10Field;
            }
            set {
                this.lotatt10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt11 {
            get {
                return this.lotatt11Field;
            }
            set {
                this.lotatt11Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lotatt12 {
            get {
                return this.lotatt12Field;
            }
            set {
                this.lotatt12Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string receivedQty {
            get {
                return this.receivedQtyField;
            }
            set {
                this.receivedQtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string receivedtime {
            get {
                return this.receivedtimeField;
            }
            set {
                this.receivedtimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sku {
            get {
                return this.skuField;
            }
            set {
                this.skuField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tid {
            get {
                return this.tidField;
            }
            set {
                this.tidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string warehouseid {
            get {
                return this.warehouseidField;
            }
            set {
                this.warehouseidField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class searchWarehouseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal searchWarehouseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public WmsSPRecord[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WmsSPRecord[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class searchWarehouseBySkuIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal searchWarehouseBySkuIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public WmsSPRecord[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WmsSPRecord[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class putANSFormWmsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal putANSFormWmsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public WmsResultInfoToERP Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WmsResultInfoToERP)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PutSOFromWMSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PutSOFromWMSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public WmsResultInfoToERP Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WmsResultInfoToERP)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class searchOrderStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal searchOrderStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public WmsResultInfoToERP Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WmsResultInfoToERP)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class putInventoryAdjustmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal putInventoryAdjustmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public WmsResultInfoToERP Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WmsResultInfoToERP)(this.results[0]));
            }
        }
    }
}
