/*
 * Client-side calls to remote SOAP operations that move files and binary data to and from a
 * server, store files into named table fields, and run named queries there. Each operation comes
 * as up to three pieces: a blocking method that calls Invoke and casts the first returned element;
 * an Async pair where the shorter overload passes a null user state to the longer one; and a
 * private handler the protocol calls on completion, which repackages InvokeCompletedEventArgs and
 * raises that operation's event. The Async overloads create a SendOrPostCallback for each
 * operation on first use and keep it in a field, so later calls reuse it. Most operations carry
 * two encryptKey strings, which this class only passes along.
 */
namespace WFPCSBase.localhost {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Data;
    
    
    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts the upload and returns without waiting. The argument array is matched by position
        /// to the parameters of the method whose name is given, so reordering it would send values
        /// under the wrong parameter names. userState comes back unchanged in the completion event,
        /// which lets a caller tell overlapping uploads apart.
        /// </summary>
        public void WFP_SYS_UploadNZCHKAsync(byte[] FileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2, object userState) {
            // The completion delegate is built only when this field is still null and is then
            // kept, so every later call to this operation reuses the same delegate.
            if ((this.WFP_SYS_UploadNZCHKOperationCompleted == null)) {
                this.WFP_SYS_UploadNZCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadNZCHKOperationCompleted);
            }
            // The protocol looks up a method of this class by this name to learn how to build the
            // request, so the string must name the operation exactly as declared on the SOAP
            // method.
            this.InvokeAsync("WFP_SYS_UploadNZCHK", new object[] {
                        FileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_UploadNZCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// The protocol calls this when the request ends, posting it through the synchronization
        /// context captured when InvokeAsync was called. A call started on a UI thread is therefore
        /// reported back on that thread.
        /// </summary>
        private void OnWFP_SYS_UploadNZCHKOperationCompleted(object arg) {
            // With no subscriber, the outcome, including any error, is dropped here and nothing is
            // thrown.
            if ((this.uploadNZCHKCompleted != null)) {
                // The cast relies on the protocol handing the InvokeAsync callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results holds the decoded response values, with the return value first. Error
                // holds the fault or transport failure that the blocking form would have thrown,
                // so subscribers must check it before reading the result.
                this.uploadNZCHKCompleted(this, new WFP_SYS_UploadNZCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The request is sent document/literal, with the parameters wrapped in one element named
        /// after the operation in the given namespace. The action string is what the server matches
        /// the call against, so it must agree with the service description.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadCHK([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            // Blocks the calling thread until the response arrives or the call fails; a server
            // fault surfaces here as a SoapException. The zip bytes travel as base64 text, so the
            // request grows by about a third: a 3,000,000-byte archive becomes 4,000,000
            // characters.
            object[] results = this.Invoke("WFP_SYS_UploadCHK", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2});
            // Element zero is the operation's return value. A missing value deserializes to null,
            // which this cast passes through unchanged.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null user state, so a handler cannot tell this call apart from other calls
        /// started through this overload.
        /// </summary>
        public void WFP_SYS_UploadCHKAsync(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_UploadCHKAsync(ZipFileStream, FileName, FileExt, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is started. The string result arrives later only through the
        /// completion handler below, never as a return value.
        /// </summary>
        public void WFP_SYS_UploadCHKAsync(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2, object userState) {
            // The callback field is per operation. Calls to this operation share it, while the
            // other operations each keep their own field.
            if ((this.WFP_SYS_UploadCHKOperationCompleted == null)) {
                this.WFP_SYS_UploadCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadCHKOperationCompleted);
            }
            // Same five arguments in the same order as the blocking WFP_SYS_UploadCHK, so both
            // forms produce the same request body.
            this.InvokeAsync("WFP_SYS_UploadCHK", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_UploadCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises uploadCHKCompleted with a typed argument built from the raw results. The event
        /// fires only if something subscribed before the call finished.
        /// </summary>
        private void OnWFP_SYS_UploadCHKOperationCompleted(object arg) {
            if ((this.uploadCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are copied across unchanged, so a caller's state
                // object reaches its handler as it was given.
                this.uploadCHKCompleted(this, new WFP_SYS_UploadCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same five-parameter shape as WFP_SYS_UploadCHK; only the operation name and action
        /// differ. Which server-side handling the upload gets is chosen entirely by which of these
        /// methods is called.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadImageCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadImageCHK([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            // The operation name here must match both this method's own name and the action above,
            // or the request will not reach the intended operation.
            object[] results = this.Invoke("WFP_SYS_UploadImageCHK", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2});
            // Returns the server's string reply or null, and throws on a fault instead of
            // returning an error text.
            return ((string)(results[0]));
        }
        
        public void WFP_SYS_UploadImageCHKAsync(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            // Forwards with a null user state.
            this.WFP_SYS_UploadImageCHKAsync(ZipFileStream, FileName, FileExt, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous counterpart of WFP_SYS_UploadImageCHK. Its result arrives through
        /// uploadImageCHKCompleted.
        /// </summary>
        public void WFP_SYS_UploadImageCHKAsync(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_UploadImageCHKOperationCompleted == null)) {
                this.WFP_SYS_UploadImageCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadImageCHKOperationCompleted);
            }
            // Arguments in the same order as the blocking form.
            this.InvokeAsync("WFP_SYS_UploadImageCHK", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_UploadImageCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Repackages the completion into WFP_SYS_UploadImageCHKCompletedEventArgs for
        /// uploadImageCHKCompleted subscribers.
        /// </summary>
        private void OnWFP_SYS_UploadImageCHKOperationCompleted(object arg) {
            if ((this.uploadImageCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadImageCHKCompleted(this, new WFP_SYS_UploadImageCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Third upload variant with the identical signature. Only the operation name and action
        /// separate it from the file and image uploads, so a wrong method choice still serializes
        /// correctly but reaches a different operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadTableCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadTableCHK([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            // Blocking call; the zip bytes are base64-encoded into the request body.
            object[] results = this.Invoke("WFP_SYS_UploadTableCHK", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2});
            // String reply from the server, or null when none was returned.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_UploadTableCHKAsync(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_UploadTableCHKAsync(ZipFileStream, FileName, FileExt, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form. The reply is delivered through uploadTableCHKCompleted.
        /// </summary>
        public void WFP_SYS_UploadTableCHKAsync(byte[] ZipFileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_UploadTableCHKOperationCompleted == null)) {
                this.WFP_SYS_UploadTableCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadTableCHKOperationCompleted);
            }
            // Same argument order as WFP_SYS_UploadTableCHK above.
            this.InvokeAsync("WFP_SYS_UploadTableCHK", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_UploadTableCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises uploadTableCHKCompleted only when there is a subscriber.
        /// </summary>
        private void OnWFP_SYS_UploadTableCHKOperationCompleted(object arg) {
            if ((this.uploadTableCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadTableCHKCompleted(this, new WFP_SYS_UploadTableCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The return attribute below tells the serializer to read the response element as base64
        /// text and decode it into the returned byte array.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_Download", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_Download(string FileName) {
            // Only the file name is sent; unlike the CHK download variants, this operation takes
            // no key strings.
            object[] results = this.Invoke("WFP_SYS_Download", new object[] {
                        FileName});
            // The decoded bytes of the response, or null if the response carried no value. Callers
            // should check for null before reading a length.
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_DownloadAsync(string FileName) {
            this.WFP_SYS_DownloadAsync(FileName, null);
        }
        
        /// <summary>
        /// Asynchronous download. The decoded bytes reach the caller through downloadCompleted.
        /// </summary>
        public void WFP_SYS_DownloadAsync(string FileName, object userState) {
            if ((this.WFP_SYS_DownloadOperationCompleted == null)) {
                this.WFP_SYS_DownloadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_DownloadOperationCompleted);
            }
            // A single-element argument array, matching the one parameter of WFP_SYS_Download.
            this.InvokeAsync("WFP_SYS_Download", new object[] {
                        FileName}, this.WFP_SYS_DownloadOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the raw completion into WFP_SYS_DownloadCompletedEventArgs for downloadCompleted.
        /// </summary>
        private void OnWFP_SYS_DownloadOperationCompleted(object arg) {
            if ((this.downloadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadCompleted(this, new WFP_SYS_DownloadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Download variant that also sends the two key strings along with the file name; the
        /// response is decoded from base64 as for WFP_SYS_Download.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_DownloadNZCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_DownloadNZCHK(string FileName, string encryptKey1, string encryptKey2) {
            // Argument order must stay file name, then encryptKey1, then encryptKey2.
            object[] results = this.Invoke("WFP_SYS_DownloadNZCHK", new object[] {
                        FileName,
                        encryptKey1,
                        encryptKey2});
            // Decoded bytes or null.
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_DownloadNZCHKAsync(string FileName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_DownloadNZCHKAsync(FileName, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form; the result is reported through downloadNZCHKCompleted.
        /// </summary>
        public void WFP_SYS_DownloadNZCHKAsync(string FileName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_DownloadNZCHKOperationCompleted == null)) {
                this.WFP_SYS_DownloadNZCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_DownloadNZCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_DownloadNZCHK", new object[] {
                        FileName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_DownloadNZCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises downloadNZCHKCompleted when a handler is attached.
        /// </summary>
        private void OnWFP_SYS_DownloadNZCHKOperationCompleted(object arg) {
            if ((this.downloadNZCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadNZCHKCompleted(this, new WFP_SYS_DownloadNZCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same three-parameter request as WFP_SYS_DownloadNZCHK under a different operation name
        /// and action.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_DownloadCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_DownloadCHK(string FileName, string encryptKey1, string encryptKey2) {
            // Blocking call; faults surface as exceptions here.
            object[] results = this.Invoke("WFP_SYS_DownloadCHK", new object[] {
                        FileName,
                        encryptKey1,
                        encryptKey2});
            // Decoded bytes or null.
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_DownloadCHKAsync(string FileName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_DownloadCHKAsync(FileName, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form; the result is reported through downloadCHKCompleted.
        /// </summary>
        public void WFP_SYS_DownloadCHKAsync(string FileName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_DownloadCHKOperationCompleted == null)) {
                this.WFP_SYS_DownloadCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_DownloadCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_DownloadCHK", new object[] {
                        FileName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_DownloadCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises downloadCHKCompleted with the typed argument built from the results.
        /// </summary>
        private void OnWFP_SYS_DownloadCHKOperationCompleted(object arg) {
            if ((this.downloadCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadCHKCompleted(this, new WFP_SYS_DownloadCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// A void operation: the response carries no value, so the blocking call either returns
        /// normally or throws, and there is nothing to read afterwards.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_FileToDBStreamCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WFP_SYS_FileToDBStreamCHK(string FileName, string TableName, string FieldName, int Objid, string UserName, string encryptKey1, string encryptKey2) {
            // The returned results array is ignored because the operation defines no return
            // element. Objid is written as an XML integer.
            this.Invoke("WFP_SYS_FileToDBStreamCHK", new object[] {
                        FileName,
                        TableName,
                        FieldName,
                        Objid,
                        UserName,
                        encryptKey1,
                        encryptKey2});
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_FileToDBStreamCHKAsync(string FileName, string TableName, string FieldName, int Objid, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_FileToDBStreamCHKAsync(FileName, TableName, FieldName, Objid, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form. Completion means only that the server finished or failed; no data
        /// comes back.
        /// </summary>
        public void WFP_SYS_FileToDBStreamCHKAsync(string FileName, string TableName, string FieldName, int Objid, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_FileToDBStreamCHKOperationCompleted == null)) {
                this.WFP_SYS_FileToDBStreamCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_FileToDBStreamCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_FileToDBStreamCHK", new object[] {
                        FileName,
                        TableName,
                        FieldName,
                        Objid,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_FileToDBStreamCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs because there is no result to expose, so Results is
        /// not passed on.
        /// </summary>
        private void OnWFP_SYS_FileToDBStreamCHKOperationCompleted(object arg) {
            if ((this.fileToDBStreamCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers learn of success only from Error being null and Cancelled being
                // false.
                this.fileToDBStreamCHKCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends table, field, file name, Objid and user name plus a byte payload written as
        /// base64. The parameter order here differs from WFP_SYS_FileToDBStreamCHK, which puts
        /// FileName first.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_DBStreamToFileCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_DBStreamToFileCHK(string TableName, string FieldName, string FileName, int Objid, string UserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string encryptKey1, string encryptKey2) {
            // Array order mirrors the signature: TableName, FieldName, FileName, Objid, UserName,
            // MydsByte, then the two keys.
            object[] results = this.Invoke("WFP_SYS_DBStreamToFileCHK", new object[] {
                        TableName,
                        FieldName,
                        FileName,
                        Objid,
                        UserName,
                        MydsByte,
                        encryptKey1,
                        encryptKey2});
            // String reply or null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_DBStreamToFileCHKAsync(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_DBStreamToFileCHKAsync(TableName, FieldName, FileName, Objid, UserName, MydsByte, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form; the reply arrives through dbStreamToFileCHKCompleted.
        /// </summary>
        public void WFP_SYS_DBStreamToFileCHKAsync(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_DBStreamToFileCHKOperationCompleted == null)) {
                this.WFP_SYS_DBStreamToFileCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_DBStreamToFileCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_DBStreamToFileCHK", new object[] {
                        TableName,
                        FieldName,
                        FileName,
                        Objid,
                        UserName,
                        MydsByte,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_DBStreamToFileCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises dbStreamToFileCHKCompleted when subscribed.
        /// </summary>
        private void OnWFP_SYS_DBStreamToFileCHKOperationCompleted(object arg) {
            if ((this.dbStreamToFileCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.dbStreamToFileCHKCompleted(this, new WFP_SYS_DBStreamToFileCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Like WFP_SYS_DBStreamToFileCHK, but with ModelFileName added as the first of nine
        /// parameters. Inserting it elsewhere in the array would shift every following value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ModelToFileCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_ModelToFileCHK(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string encryptKey1, string encryptKey2) {
            // Blocking call with the payload base64-encoded.
            object[] results = this.Invoke("WFP_SYS_ModelToFileCHK", new object[] {
                        ModelFileName,
                        TableName,
                        FieldName,
                        FileName,
                        Objid,
                        UserName,
                        MydsByte,
                        encryptKey1,
                        encryptKey2});
            // String reply or null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_ModelToFileCHKAsync(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ModelToFileCHKAsync(ModelFileName, TableName, FieldName, FileName, Objid, UserName, MydsByte, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form; the reply arrives through modelToFileCHKCompleted.
        /// </summary>
        public void WFP_SYS_ModelToFileCHKAsync(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ModelToFileCHKOperationCompleted == null)) {
                this.WFP_SYS_ModelToFileCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ModelToFileCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ModelToFileCHK", new object[] {
                        ModelFileName,
                        TableName,
                        FieldName,
                        FileName,
                        Objid,
                        UserName,
                        MydsByte,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ModelToFileCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises modelToFileCHKCompleted when subscribed.
        /// </summary>
        private void OnWFP_SYS_ModelToFileCHKOperationCompleted(object arg) {
            if ((this.modelToFileCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.modelToFileCHKCompleted(this, new WFP_SYS_ModelToFileCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Both the updata argument and the return value are DataSets. The serializer writes each
        /// as XML, schema and rows included, so request size grows with the number of rows sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLOutCHKDS", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTSelectSQLOutCHKDS(string Objname, int TaskID, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2) {
            // TaskID is sent as an XML integer, and a null updata goes out as an empty or absent
            // element rather than failing on the client.
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLOutCHKDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptKey2});
            // The DataSet rebuilt from the response XML, or null if none was returned.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_ExeWTSelectSQLOutCHKDSAsync(string Objname, int TaskID, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTSelectSQLOutCHKDSAsync(Objname, TaskID, Param, UserName, updata, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form; the DataSet comes back through
        /// WFP_SYS_ExeWTSelectSQLOutCHKDSCompleted.
        /// </summary>
        public void WFP_SYS_ExeWTSelectSQLOutCHKDSAsync(string Objname, int TaskID, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTSelectSQLOutCHKDSOperationCompleted == null)) {
                this.WFP_SYS_ExeWTSelectSQLOutCHKDSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLOutCHKDSOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLOutCHKDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTSelectSQLOutCHKDSOperationCompleted, userState);
        }
        
        /// <summary>
        /// The event for this operation is named after the operation itself, unlike the lower-case
        /// event names used earlier.
        /// </summary>
        private void OnWFP_SYS_ExeWTSelectSQLOutCHKDSOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTSelectSQLOutCHKDSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFP_SYS_ExeWTSelectSQLOutCHKDSCompleted(this, new WFP_SYS_ExeWTSelectSQLOutCHKDSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a query type, a parameter string, three WordKey strings, a user name and the two
        /// keys, and returns the response decoded from base64 into bytes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTRunSQL", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTRunSQL(string SqlType, string Param, string WordKey1, string WordKey2, string WordKey3, string UserName, string encryptKey1, string encryptKey2) {
            // All eight arguments are strings, so a misordered array still serializes but puts
            // values under the wrong element names.
            object[] results = this.Invoke("WFP_SYS_ExeWTRunSQL", new object[] {
                        SqlType,
                        Param,
                        WordKey1,
                        WordKey2,
                        WordKey3,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            // Decoded bytes or null.
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_ExeWTRunSQLAsync(string SqlType, string Param, string WordKey1, string WordKey2, string WordKey3, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTRunSQLAsync(SqlType, Param, WordKey1, WordKey2, WordKey3, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <summary>
        /// Asynchronous form; the bytes arrive through WFP_SYS_ExeWTRunSQLCompleted.
        /// </summary>
        public void WFP_SYS_ExeWTRunSQLAsync(string SqlType, string Param, string WordKey1, string WordKey2, string WordKey3, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTRunSQLOperationCompleted == null)) {
                this.WFP_SYS_ExeWTRunSQLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTRunSQLOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTRunSQL", new object[] {
                        SqlType,
                        Param,
                        WordKey1,
                        WordKey2,
                        WordKey3,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTRunSQLOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises WFP_SYS_ExeWTRunSQLCompleted when subscribed.
        /// </summary>
        private void OnWFP_SYS_ExeWTRunSQLOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTRunSQLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFP_SYS_ExeWTRunSQLCompleted(this, new WFP_SYS_ExeWTRunSQLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Byte-array form of the DataSet query above: updata goes out as base64 instead of DataSet
        /// XML, the reply comes back as bytes, and no key strings are sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLOut", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTSelectSQLOut(string Objname, int TaskID, string Param, string UserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] updata) {
            // Five arguments only, matching this signature rather than the seven of
            // WFP_SYS_ExeWTSelectSQLOutCHKDS.
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLOut", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata});
            // Decoded reply bytes or null.
            return ((byte[])(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void WFP_SYS_ExeWTSelectSQLOutAsync(string Objname, int TaskID, string Param, string UserName, byte[] updata) {
            this.WFP_SYS_ExeWTSelectSQLOutAsync(Objname, TaskID, Param, UserName, updata, null);
        }
        
        /// <summary>
        /// Asynchronous form; the bytes arrive through WFP_SYS_ExeWTSelectSQLOutCompleted.
        /// </summary>
        public void WFP_SYS_ExeWTSelectSQLOutAsync(string Objname, int TaskID, string Param, string UserName, byte[] updata, object userState) {
            if ((this.WFP_SYS_ExeWTSelectSQLOutOperationCompleted == null)) {
                this.WFP_SYS_ExeWTSelectSQLOutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLOutOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLOut", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata}, this.WFP_SYS_ExeWTSelectSQLOutOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises WFP_SYS_ExeWTSelectSQLOutCompleted with the typed argument. As with the other
        /// handlers, the completion is discarded when no handler is attached.
        /// </summary>
        private void OnWFP_SYS_ExeWTSelectSQLOutOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTSelectSQLOutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFP_SYS_ExeWTSelectSQLOutCompleted(this, new WFP_SYS_ExeWTSelectSQLOutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
