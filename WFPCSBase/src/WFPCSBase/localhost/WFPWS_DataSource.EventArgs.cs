namespace WFPCSBase.localhost {

    /// <summary>
    /// Result of an asynchronous call: Result rethrows the call's error, if any, and otherwise
    /// returns the reply's single return element.
    /// </summary>
    public abstract class WFPWS_DataSourceCompletedEventArgs<T> : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        protected WFPWS_DataSourceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public T Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((T)(this.results[0]));
            }
        }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLDSCompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLDSCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLDSCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTSelectSQLDSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTInsertSQLDSCompletedEventHandler(object sender, WFP_SYS_ExeWTInsertSQLDSCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTInsertSQLDSCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTInsertSQLDSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTInsertSQLCHKCompletedEventHandler(object sender, WFP_SYS_ExeWTInsertSQLCHKCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTInsertSQLCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTInsertSQLCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTUpdateSQLDSCompletedEventHandler(object sender, WFP_SYS_ExeWTUpdateSQLDSCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTUpdateSQLDSCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTUpdateSQLDSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTUpdateSQLCHKCompletedEventHandler(object sender, WFP_SYS_ExeWTUpdateSQLCHKCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTUpdateSQLCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTUpdateSQLCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTDeleteSQLDSCompletedEventHandler(object sender, WFP_SYS_ExeWTDeleteSQLDSCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTDeleteSQLDSCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTDeleteSQLDSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTDeleteSQLCHKCompletedEventHandler(object sender, WFP_SYS_ExeWTDeleteSQLCHKCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTDeleteSQLCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTDeleteSQLCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_BuildExcelCHKCompletedEventHandler(object sender, WFP_SYS_BuildExcelCHKCompletedEventArgs e);
    public partial class WFP_SYS_BuildExcelCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<bool> {
        internal WFP_SYS_BuildExcelCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_SaveRecordStreamCHKCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    public delegate void WFP_SYS_GetRecordStreamCHKCompletedEventHandler(object sender, WFP_SYS_GetRecordStreamCHKCompletedEventArgs e);
    public partial class WFP_SYS_GetRecordStreamCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_GetRecordStreamCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadCompletedEventHandler(object sender, WFP_SYS_UploadCompletedEventArgs e);
    public partial class WFP_SYS_UploadCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadImageCompletedEventHandler(object sender, WFP_SYS_UploadImageCompletedEventArgs e);
    public partial class WFP_SYS_UploadImageCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadImageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadNZCHKCompletedEventHandler(object sender, WFP_SYS_UploadNZCHKCompletedEventArgs e);
    public partial class WFP_SYS_UploadNZCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadNZCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadCHKCompletedEventHandler(object sender, WFP_SYS_UploadCHKCompletedEventArgs e);
    public partial class WFP_SYS_UploadCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadImageCHKCompletedEventHandler(object sender, WFP_SYS_UploadImageCHKCompletedEventArgs e);
    public partial class WFP_SYS_UploadImageCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadImageCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadTableCHKCompletedEventHandler(object sender, WFP_SYS_UploadTableCHKCompletedEventArgs e);
    public partial class WFP_SYS_UploadTableCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadTableCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_DownloadCompletedEventHandler(object sender, WFP_SYS_DownloadCompletedEventArgs e);
    public partial class WFP_SYS_DownloadCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_DownloadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_DownloadNZCHKCompletedEventHandler(object sender, WFP_SYS_DownloadNZCHKCompletedEventArgs e);
    public partial class WFP_SYS_DownloadNZCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_DownloadNZCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_DownloadCHKCompletedEventHandler(object sender, WFP_SYS_DownloadCHKCompletedEventArgs e);
    public partial class WFP_SYS_DownloadCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_DownloadCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_FileToDBStreamCHKCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    public delegate void WFP_SYS_DBStreamToFileCHKCompletedEventHandler(object sender, WFP_SYS_DBStreamToFileCHKCompletedEventArgs e);
    public partial class WFP_SYS_DBStreamToFileCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_DBStreamToFileCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ModelToFileCHKCompletedEventHandler(object sender, WFP_SYS_ModelToFileCHKCompletedEventArgs e);
    public partial class WFP_SYS_ModelToFileCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_ModelToFileCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLOutCHKDSCompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLOutCHKDSCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLOutCHKDSCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTSelectSQLOutCHKDSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTRunSQLCompletedEventHandler(object sender, WFP_SYS_ExeWTRunSQLCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTRunSQLCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTRunSQLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLOutCompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLOutCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLOutCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTSelectSQLOutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLOutCHKCompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLOutCHKCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLOutCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTSelectSQLOutCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_WFInportCompletedEventHandler(object sender, WFP_SYS_WFInportCompletedEventArgs e);
    public partial class WFP_SYS_WFInportCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_WFInportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTDPSSQLCompletedEventHandler(object sender, WFP_SYS_ExeWTDPSSQLCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTDPSSQLCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTDPSSQLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_JBytesSQLCompletedEventHandler(object sender, WFP_SYS_JBytesSQLCompletedEventArgs e);
    public partial class WFP_SYS_JBytesSQLCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_JBytesSQLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_BytesCACompletedEventHandler(object sender, WFP_SYS_BytesCACompletedEventArgs e);
    public partial class WFP_SYS_BytesCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_BytesCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTableCACompletedEventHandler(object sender, WFP_SYS_ExeWTableCACompletedEventArgs e);
    public partial class WFP_SYS_ExeWTableCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTableCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_SaveRecordStreamCACompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    public delegate void WFP_SYS_GetRecordStreamCACompletedEventHandler(object sender, WFP_SYS_GetRecordStreamCACompletedEventArgs e);
    public partial class WFP_SYS_GetRecordStreamCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_GetRecordStreamCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_BuildExcelCACompletedEventHandler(object sender, WFP_SYS_BuildExcelCACompletedEventArgs e);
    public partial class WFP_SYS_BuildExcelCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<bool> {
        internal WFP_SYS_BuildExcelCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadNZCACompletedEventHandler(object sender, WFP_SYS_UploadNZCACompletedEventArgs e);
    public partial class WFP_SYS_UploadNZCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadNZCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadCACompletedEventHandler(object sender, WFP_SYS_UploadCACompletedEventArgs e);
    public partial class WFP_SYS_UploadCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadImageCACompletedEventHandler(object sender, WFP_SYS_UploadImageCACompletedEventArgs e);
    public partial class WFP_SYS_UploadImageCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadImageCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_UploadTableCACompletedEventHandler(object sender, WFP_SYS_UploadTableCACompletedEventArgs e);
    public partial class WFP_SYS_UploadTableCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_UploadTableCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_DownloadNZCACompletedEventHandler(object sender, WFP_SYS_DownloadNZCACompletedEventArgs e);
    public partial class WFP_SYS_DownloadNZCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_DownloadNZCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_DownloadCACompletedEventHandler(object sender, WFP_SYS_DownloadCACompletedEventArgs e);
    public partial class WFP_SYS_DownloadCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_DownloadCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_FileToDBStreamCACompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    public delegate void WFP_SYS_DBStreamToFileCACompletedEventHandler(object sender, WFP_SYS_DBStreamToFileCACompletedEventArgs e);
    public partial class WFP_SYS_DBStreamToFileCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_DBStreamToFileCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ModelToFileCACompletedEventHandler(object sender, WFP_SYS_ModelToFileCACompletedEventArgs e);
    public partial class WFP_SYS_ModelToFileCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal WFP_SYS_ModelToFileCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_BytesSQLCompletedEventHandler(object sender, WFP_SYS_BytesSQLCompletedEventArgs e);
    public partial class WFP_SYS_BytesSQLCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_BytesSQLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_WTExecSQLSECompletedEventHandler(object sender, WFP_SYS_WTExecSQLSECompletedEventArgs e);
    public partial class WFP_SYS_WTExecSQLSECompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_WTExecSQLSECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_BuildExcelSECompletedEventHandler(object sender, WFP_SYS_BuildExcelSECompletedEventArgs e);
    public partial class WFP_SYS_BuildExcelSECompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<bool> {
        internal WFP_SYS_BuildExcelSECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_SaveRecordStreamSECompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    public delegate void WFP_SYS_GetRecordStreamSECompletedEventHandler(object sender, WFP_SYS_GetRecordStreamSECompletedEventArgs e);
    public partial class WFP_SYS_GetRecordStreamSECompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_GetRecordStreamSECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLOutSECompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLOutSECompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLOutSECompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTSelectSQLOutSECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLOutDSSECompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLOutDSSECompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLOutDSSECompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTSelectSQLOutDSSECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTRunCACompletedEventHandler(object sender, WFP_SYS_ExeWTRunCACompletedEventArgs e);
    public partial class WFP_SYS_ExeWTRunCACompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTRunCACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTDPSSQLSECompletedEventHandler(object sender, WFP_SYS_ExeWTDPSSQLSECompletedEventArgs e);
    public partial class WFP_SYS_ExeWTDPSSQLSECompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<System.Data.DataSet> {
        internal WFP_SYS_ExeWTDPSSQLSECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_CheckUserCompletedEventHandler(object sender, WFP_SYS_CheckUserCompletedEventArgs e);
    public partial class WFP_SYS_CheckUserCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_CheckUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_CheckACCompletedEventHandler(object sender, WFP_SYS_CheckACCompletedEventArgs e);
    public partial class WFP_SYS_CheckACCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<int> {
        internal WFP_SYS_CheckACCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void internal_carryCompletedEventHandler(object sender, internal_carryCompletedEventArgs e);
    public partial class internal_carryCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal internal_carryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void internal_ipCompletedEventHandler(object sender, internal_ipCompletedEventArgs e);
    public partial class internal_ipCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal internal_ipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void demostringCompletedEventHandler(object sender, demostringCompletedEventArgs e);
    public partial class demostringCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<string> {
        internal demostringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public delegate void WFP_SYS_ExeWTSelectSQLCHKCompletedEventHandler(object sender, WFP_SYS_ExeWTSelectSQLCHKCompletedEventArgs e);
    public partial class WFP_SYS_ExeWTSelectSQLCHKCompletedEventArgs : WFPWS_DataSourceCompletedEventArgs<byte[]> {
        internal WFP_SYS_ExeWTSelectSQLCHKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

}
