namespace WFPCSBase.localhost {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {

        // Backing fields of the events declared with add/remove accessors.
        private WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler exeWTSelectSQLDSCompleted;

        private WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler exeWTInsertSQLDSCompleted;

        private WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler exeWTInsertSQLCHKCompleted;

        private WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler exeWTUpdateSQLDSCompleted;

        private WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler exeWTUpdateSQLCHKCompleted;

        private WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler exeWTDeleteSQLDSCompleted;

        private WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler exeWTDeleteSQLCHKCompleted;

        private WFP_SYS_BuildExcelCHKCompletedEventHandler buildExcelCHKCompleted;

        private WFP_SYS_SaveRecordStreamCHKCompletedEventHandler saveRecordStreamCHKCompleted;

        private WFP_SYS_GetRecordStreamCHKCompletedEventHandler getRecordStreamCHKCompleted;

        private WFP_SYS_UploadCompletedEventHandler uploadCompleted;

        private WFP_SYS_UploadImageCompletedEventHandler uploadImageCompleted;

        private WFP_SYS_UploadNZCHKCompletedEventHandler uploadNZCHKCompleted;

        private WFP_SYS_UploadCHKCompletedEventHandler uploadCHKCompleted;

        private WFP_SYS_UploadImageCHKCompletedEventHandler uploadImageCHKCompleted;

        private WFP_SYS_UploadTableCHKCompletedEventHandler uploadTableCHKCompleted;

        private WFP_SYS_DownloadCompletedEventHandler downloadCompleted;

        private WFP_SYS_DownloadNZCHKCompletedEventHandler downloadNZCHKCompleted;

        private WFP_SYS_DownloadCHKCompletedEventHandler downloadCHKCompleted;

        private WFP_SYS_FileToDBStreamCHKCompletedEventHandler fileToDBStreamCHKCompleted;

        private WFP_SYS_DBStreamToFileCHKCompletedEventHandler dbStreamToFileCHKCompleted;

        private WFP_SYS_ModelToFileCHKCompletedEventHandler modelToFileCHKCompleted;

        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null)
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024)
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }

        private void OnWFP_SYS_UploadTableCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_UploadTableCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFP_SYS_UploadTableCACompleted(this, new WFP_SYS_UploadTableCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_DownloadCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_DownloadCA(string FileName, string Param, string encryptKey1, string encryptSign) {
            object[] results = this.Invoke("WFP_SYS_DownloadCA", new object[] {
                        FileName,
                        Param,
                        encryptKey1,
                        encryptSign});
            return ((byte[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_DownloadNZCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_DownloadNZCA(string FileName, string Param, string encryptKey1, string encryptSign) {
            object[] results = this.Invoke("WFP_SYS_DownloadNZCA", new object[] {
                        FileName,
                        Param,
                        encryptKey1,
                        encryptSign});
            return ((byte[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_FileToDBStreamCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WFP_SYS_FileToDBStreamCA(string FileName, string TableName, string FieldName, int Objid, string UserName, string Param, string encryptKey1, string encryptSign) {
            this.Invoke("WFP_SYS_FileToDBStreamCA", new object[] {
                        FileName,
                        TableName,
                        FieldName,
                        Objid,
                        UserName,
                        Param,
                        encryptKey1,
                        encryptSign});
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_DBStreamToFileCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_DBStreamToFileCA(string TableName, string FieldName, string FileName, int Objid, string UserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string Param, string encryptKey1, string encryptSign) {
            object[] results = this.Invoke("WFP_SYS_DBStreamToFileCA", new object[] {
                        TableName,
                        FieldName,
                        FileName,
                        Objid,
                        UserName,
                        MydsByte,
                        Param,
                        encryptKey1,
                        encryptSign});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ModelToFileCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_ModelToFileCA(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string Param, string encryptKey1, string encryptSign) {
            object[] results = this.Invoke("WFP_SYS_ModelToFileCA", new object[] {
                        ModelFileName,
                        TableName,
                        FieldName,
                        FileName,
                        Objid,
                        UserName,
                        MydsByte,
                        Param,
                        encryptKey1,
                        encryptSign});
            return ((string)(results[0]));
        }
    }
}
