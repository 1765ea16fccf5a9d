/*
 * A SOAP client proxy that sends calls to a remote web service and returns the service's replies
 * to the caller. Each operation has a blocking form, which calls Invoke and casts the first
 * result, and an Async form, which calls InvokeAsync. The Async form hands over a lazily created
 * callback that turns the raw completion data into a typed event for subscribers. The events
 * declared here are the completion signals that callers subscribe to before starting the matching
 * Async calls.
 */
namespace WFPCSBase.localhost {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each completion event fires only if at least one handler is attached when its call
        /// finishes, so handlers must be subscribed before the Async call starts.
        /// </summary>
        public event WFP_SYS_ExeWTSelectSQLOutCHKDSCompletedEventHandler WFP_SYS_ExeWTSelectSQLOutCHKDSCompleted;
        
        public event WFP_SYS_ExeWTRunSQLCompletedEventHandler WFP_SYS_ExeWTRunSQLCompleted;
        
        public event WFP_SYS_ExeWTSelectSQLOutCompletedEventHandler WFP_SYS_ExeWTSelectSQLOutCompleted;
        
        public event WFP_SYS_ExeWTSelectSQLOutCHKCompletedEventHandler WFP_SYS_ExeWTSelectSQLOutCHKCompleted;
        
        public event WFP_SYS_WFInportCompletedEventHandler WFP_SYS_WFInportCompleted;
        
        public event WFP_SYS_ExeWTDPSSQLCompletedEventHandler WFP_SYS_ExeWTDPSSQLCompleted;
        
        public event WFP_SYS_JBytesSQLCompletedEventHandler WFP_SYS_JBytesSQLCompleted;
        
        public event WFP_SYS_BytesCACompletedEventHandler WFP_SYS_BytesCACompleted;
        
        public event WFP_SYS_ExeWTableCACompletedEventHandler WFP_SYS_ExeWTableCACompleted;
        
        public event WFP_SYS_SaveRecordStreamCACompletedEventHandler WFP_SYS_SaveRecordStreamCACompleted;
        
        public event WFP_SYS_GetRecordStreamCACompletedEventHandler WFP_SYS_GetRecordStreamCACompleted;
        
        public event WFP_SYS_BuildExcelCACompletedEventHandler WFP_SYS_BuildExcelCACompleted;
        
        public event WFP_SYS_UploadNZCACompletedEventHandler WFP_SYS_UploadNZCACompleted;
        
        public event WFP_SYS_UploadCACompletedEventHandler WFP_SYS_UploadCACompleted;
        
        public event WFP_SYS_UploadImageCACompletedEventHandler WFP_SYS_UploadImageCACompleted;
        
        public event WFP_SYS_UploadTableCACompletedEventHandler WFP_SYS_UploadTableCACompleted;
        
        public event WFP_SYS_DownloadNZCACompletedEventHandler WFP_SYS_DownloadNZCACompleted;
        
        public event WFP_SYS_DownloadCACompletedEventHandler WFP_SYS_DownloadCACompleted;
        
        public event WFP_SYS_FileToDBStreamCACompletedEventHandler WFP_SYS_FileToDBStreamCACompleted;
        
        public event WFP_SYS_DBStreamToFileCACompletedEventHandler WFP_SYS_DBStreamToFileCACompleted;
        
        public event WFP_SYS_ModelToFileCACompletedEventHandler WFP_SYS_ModelToFileCACompleted;
        
        /// <summary>
        /// The base64Binary data type makes the byte arrays travel as base64 text in both the
        /// request and the response elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_BytesSQL", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_BytesSQL([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] argsBts) {
            // Invoke maps the array to the web method's parameters by position and throws on a
            // SOAP fault or a transport failure, so callers of the blocking form must catch
            // exceptions.
            object[] results = this.Invoke("WFP_SYS_BytesSQL", new object[] {
                        argsBts});
            // The response holds a single return value at index zero; a null reply casts to a null
            // array rather than throwing.
            return ((byte[])(results[0]));
        }

        /// <summary>
        /// This overload passes a null user state, so completion handlers cannot tell its calls
        /// apart from other calls made without a state.
        /// </summary>
        public void WFP_SYS_BytesSQLAsync(byte[] argsBts) {
            this.WFP_SYS_BytesSQLAsync(argsBts, null);
        }
        
        public void WFP_SYS_BytesSQLAsync(byte[] argsBts, object userState) {
            // The callback delegate is created on first use and then reused for every later call
            // of this operation.
            if ((this.WFP_SYS_BytesSQLOperationCompleted == null)) {
                this.WFP_SYS_BytesSQLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_BytesSQLOperationCompleted);
            }
            // InvokeAsync returns at once, and its result comes back later through the callback
            // stored above.
            this.InvokeAsync("WFP_SYS_BytesSQL", new object[] {
                        argsBts}, this.WFP_SYS_BytesSQLOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_BytesSQLOperationCompleted(object arg) {
            // If nobody is subscribed, the reply and any error are dropped without notice.
            if ((this.WFP_SYS_BytesSQLCompleted != null)) {
                // Results, Error, Cancelled and UserState are copied into the typed arguments
                // unchanged, so handlers check Error and Cancelled before reading results.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFP_SYS_BytesSQLCompleted(this, new WFP_SYS_BytesSQLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_WTExecSQLSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_WTExecSQLSE(int EType, string EObjname, int TaskID, string EParam, string EUserName, 
                string encryptKey1, string encryptKey2) {
            // The seven values must stay in this exact order, which matches the method signature,
            // because Invoke binds them by position and does not use their names.
            object[] results = this.Invoke("WFP_SYS_WTExecSQLSE", new object[] {
                        EType,
                        EObjname,
                        TaskID,
                        EParam,
                        EUserName,
                        encryptKey1,
                        encryptKey2});
            // Like the bytes method above, the reply is the single byte array at index zero.
            return ((byte[])(results[0]));
        }
        
        public void WFP_SYS_WTExecSQLSEAsync(int EType, string EObjname, int TaskID, string EParam, string EUserName, 
                string encryptKey1, string encryptKey2) {
            // Forwards to the overload that takes a user state, passing null as that state.
            this.WFP_SYS_WTExecSQLSEAsync(EType, EObjname, TaskID, EParam, EUserName, encryptKey1, encryptKey2, null);
        }
    }
}
