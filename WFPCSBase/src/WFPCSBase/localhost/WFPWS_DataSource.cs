namespace WFPCSBase.localhost {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WFPWS_DataSourceSoap", Namespace="http://centaur.cn/")]
    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback WFP_SYS_BytesSQLOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_WTExecSQLSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_BuildExcelSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_SaveRecordStreamSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_GetRecordStreamSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLOutSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLOutDSSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTRunCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTDPSSQLSEOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_CheckUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_CheckACOperationCompleted;
        
        private System.Threading.SendOrPostCallback internal_carryOperationCompleted;
        
        private System.Threading.SendOrPostCallback internal_ipOperationCompleted;
        
        private System.Threading.SendOrPostCallback demostringOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTInsertSQLDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTInsertSQLCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTUpdateSQLDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTUpdateSQLCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTDeleteSQLDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTDeleteSQLCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_BuildExcelCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_SaveRecordStreamCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_GetRecordStreamCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadImageOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadNZCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadImageCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadTableCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DownloadOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DownloadNZCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DownloadCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_FileToDBStreamCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DBStreamToFileCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ModelToFileCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLOutCHKDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTRunSQLOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLOutOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTSelectSQLOutCHKOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_WFInportOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTDPSSQLOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_JBytesSQLOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_BytesCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ExeWTableCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_SaveRecordStreamCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_GetRecordStreamCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_BuildExcelCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadNZCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadImageCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_UploadTableCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DownloadNZCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DownloadCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_FileToDBStreamCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_DBStreamToFileCAOperationCompleted;
        
        private System.Threading.SendOrPostCallback WFP_SYS_ModelToFileCAOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public WFPWS_DataSource() {
            this.Url = global::WFPCSBase.Properties.Settings.Default.WFPCSBase_localhost_WFPWS_DataSource;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event WFP_SYS_BytesSQLCompletedEventHandler WFP_SYS_BytesSQLCompleted;
        
        public event WFP_SYS_WTExecSQLSECompletedEventHandler WFP_SYS_WTExecSQLSECompleted;
        
        public event WFP_SYS_BuildExcelSECompletedEventHandler WFP_SYS_BuildExcelSECompleted;
        
        public event WFP_SYS_SaveRecordStreamSECompletedEventHandler WFP_SYS_SaveRecordStreamSECompleted;
        
        public event WFP_SYS_GetRecordStreamSECompletedEventHandler WFP_SYS_GetRecordStreamSECompleted;
        
        public event WFP_SYS_ExeWTSelectSQLOutSECompletedEventHandler WFP_SYS_ExeWTSelectSQLOutSECompleted;
        
        public event WFP_SYS_ExeWTSelectSQLOutDSSECompletedEventHandler WFP_SYS_ExeWTSelectSQLOutDSSECompleted;
        
        public event WFP_SYS_ExeWTRunCACompletedEventHandler WFP_SYS_ExeWTRunCACompleted;
        
        public event WFP_SYS_ExeWTDPSSQLSECompletedEventHandler WFP_SYS_ExeWTDPSSQLSECompleted;
        
        public event WFP_SYS_CheckUserCompletedEventHandler WFP_SYS_CheckUserCompleted;
        
        public event WFP_SYS_CheckACCompletedEventHandler WFP_SYS_CheckACCompleted;
        
        public event internal_carryCompletedEventHandler internal_carryCompleted;
        
        public event internal_ipCompletedEventHandler internal_ipCompleted;
        
        public event demostringCompletedEventHandler demostringCompleted;
        
        public event WFP_SYS_ExeWTSelectSQLCHKCompletedEventHandler WFP_SYS_ExeWTSelectSQLCHKCompleted;
    }
}
