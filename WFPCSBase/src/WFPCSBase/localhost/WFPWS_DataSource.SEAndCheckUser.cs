/*
 * Lets a client call a set of remote SOAP operations over HTTP, each offered in three forms. A
 * blocking method calls Invoke and casts the first reply value to its declared type. Async
 * overloads start InvokeAsync and return at once. A private handler turns the framework's
 * completion object into a typed Completed event, raised on the synchronization context captured
 * when the call began. The async forms pass the operation name as a string, so the framework takes
 * the SOAP action, namespaces and parameter list from the blocking method of that name. Argument
 * arrays are positional and must match that method's parameter order.
 */
namespace WFPCSBase.localhost {
    using System.Web.Services;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Data;
    using WFPPublic;
    
    
    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public void WFP_SYS_WTExecSQLSEAsync(int EType, string EObjname, int TaskID, string EParam, string EUserName, string encryptKey1, string encryptKey2, object userState) {
            // The callback delegate is built once per proxy instance, on the first async call of
            // this operation, and reused by every later call. It points at
            // OnWFP_SYS_WTExecSQLSEOperationCompleted, which raises WFP_SYS_WTExecSQLSECompleted.
            if ((this.WFP_SYS_WTExecSQLSEOperationCompleted == null)) {
                this.WFP_SYS_WTExecSQLSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_WTExecSQLSEOperationCompleted);
            }
            // The framework looks up the method named WFP_SYS_WTExecSQLSE on this class and
            // serializes the seven values against its parameters by position. A typo in the name,
            // or a reordered array, breaks the request. userState comes back unchanged in the
            // completion arguments, so a caller can use it to tell overlapping calls apart.
            this.InvokeAsync("WFP_SYS_WTExecSQLSE", new object[] {
                        EType,
                        EObjname,
                        TaskID,
                        EParam,
                        EUserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_WTExecSQLSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished call, posted through the context captured by InvokeAsync. arg is
        /// the InvokeCompletedEventArgs that InvokeAsync produced, which is why the cast below
        /// holds.
        /// </summary>
        private void OnWFP_SYS_WTExecSQLSEOperationCompleted(object arg) {
            // If nobody has subscribed, the outcome is dropped, including any error. Subscribing
            // after the call has finished does not replay it.
            if ((this.WFP_SYS_WTExecSQLSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A server fault or transport failure arrives in Error rather than as a thrown
                // exception. Handlers should check Error and Cancelled before they use the result.
                this.WFP_SYS_WTExecSQLSECompleted(this, new WFP_SYS_WTExecSQLSECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_BuildExcelSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool WFP_SYS_BuildExcelSE(int WorkAppID, string EFilePath, string EFileName, System.Data.DataSet DS, string EUserName, string encryptKey1, string encryptKey2) {
            // Blocks the calling thread until the reply arrives or the request fails. A server
            // fault surfaces here as a thrown exception, not as a false return. The DataSet is
            // written into the request as XML, so its size drives the message size.
            object[] results = this.Invoke("WFP_SYS_BuildExcelSE", new object[] {
                        WorkAppID,
                        EFilePath,
                        EFileName,
                        DS,
                        EUserName,
                        encryptKey1,
                        encryptKey2});
            // results holds the reply values in order, with the return value first. Unboxing to
            // bool throws if results[0] is null, so an empty reply does not quietly become false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_BuildExcelSEAsync(int WorkAppID, string EFilePath, string EFileName, System.Data.DataSet DS, string EUserName, string encryptKey1, string encryptKey2) {
            // Passes a null userState. Calls started through this overload all report UserState as
            // null, so only one of them should be in flight if the handler must match replies to
            // requests.
            this.WFP_SYS_BuildExcelSEAsync(WorkAppID, EFilePath, EFileName, DS, EUserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_BuildExcelSEAsync(int WorkAppID, string EFilePath, string EFileName, System.Data.DataSet DS, string EUserName, string encryptKey1, string encryptKey2, object userState) {
            // The null check keeps a single delegate per proxy for this operation instead of
            // allocating a new one on every call.
            if ((this.WFP_SYS_BuildExcelSEOperationCompleted == null)) {
                this.WFP_SYS_BuildExcelSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_BuildExcelSEOperationCompleted);
            }
            // Returns as soon as the request is started. The bool answer reaches the caller only
            // through WFP_SYS_BuildExcelSECompleted, so code that needs it must subscribe before
            // calling.
            this.InvokeAsync("WFP_SYS_BuildExcelSE", new object[] {
                        WorkAppID,
                        EFilePath,
                        EFileName,
                        DS,
                        EUserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_BuildExcelSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Shares the dispatch pattern of the other handlers in this class. The event-args object
        /// is built only when a subscriber exists.
        /// </summary>
        private void OnWFP_SYS_BuildExcelSEOperationCompleted(object arg) {
            if ((this.WFP_SYS_BuildExcelSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The event is raised on the context captured when InvokeAsync began. In a UI
                // application, a handler subscribed from the UI thread can therefore update
                // controls directly.
                this.WFP_SYS_BuildExcelSECompleted(this, new WFP_SYS_BuildExcelSECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_SaveRecordStreamSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WFP_SYS_SaveRecordStreamSE(string EUserName, int TaskID, string EWorktable, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string encryptKey1, string encryptKey2) {
            // The operation declares no return value, so the reply array is ignored; a failure is
            // still thrown from Invoke. MydsByte is sent as base64 text, four characters for every
            // three bytes, so a 3,000-byte array becomes 4,000 characters in the request.
            this.Invoke("WFP_SYS_SaveRecordStreamSE", new object[] {
                        EUserName,
                        TaskID,
                        EWorktable,
                        MydsByte,
                        encryptKey1,
                        encryptKey2});
        }
        
        /// <remarks/>
        public void WFP_SYS_SaveRecordStreamSEAsync(string EUserName, int TaskID, string EWorktable, byte[] MydsByte, string encryptKey1, string encryptKey2) {
            // Forwards with a null userState, so completion arguments for calls made here carry no
            // caller token.
            this.WFP_SYS_SaveRecordStreamSEAsync(EUserName, TaskID, EWorktable, MydsByte, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_SaveRecordStreamSEAsync(string EUserName, int TaskID, string EWorktable, byte[] MydsByte, string encryptKey1, string encryptKey2, object userState) {
            // Created lazily and kept in a field, so repeated saves through this proxy reuse the
            // same callback.
            if ((this.WFP_SYS_SaveRecordStreamSEOperationCompleted == null)) {
                this.WFP_SYS_SaveRecordStreamSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_SaveRecordStreamSEOperationCompleted);
            }
            // The byte array is passed by reference in the argument array and is encoded when the
            // request is written. The caller hears of success or failure only through
            // WFP_SYS_SaveRecordStreamSECompleted.
            this.InvokeAsync("WFP_SYS_SaveRecordStreamSE", new object[] {
                        EUserName,
                        TaskID,
                        EWorktable,
                        MydsByte,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_SaveRecordStreamSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the save operation, which has no result to deliver.
        /// </summary>
        private void OnWFP_SYS_SaveRecordStreamSEOperationCompleted(object arg) {
            if ((this.WFP_SYS_SaveRecordStreamSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Because the operation returns nothing, plain AsyncCompletedEventArgs is used. It
                // carries only Error, Cancelled and UserState; the Results array from invokeArgs
                // is not passed on.
                this.WFP_SYS_SaveRecordStreamSECompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_GetRecordStreamSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_GetRecordStreamSE(int TaskID, string EWorkTable, string encryptKey1, string encryptKey2) {
            // The reply element is declared base64Binary, so the framework decodes it back into
            // bytes before results[0] is read.
            object[] results = this.Invoke("WFP_SYS_GetRecordStreamSE", new object[] {
                        TaskID,
                        EWorkTable,
                        encryptKey1,
                        encryptKey2});
            // A null results[0] casts to a null array without throwing, so callers must allow for
            // a null return as well as an empty one.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_GetRecordStreamSEAsync(int TaskID, string EWorkTable, string encryptKey1, string encryptKey2) {
            // Forwards with a null userState. The reply bytes still arrive through
            // WFP_SYS_GetRecordStreamSECompleted.
            this.WFP_SYS_GetRecordStreamSEAsync(TaskID, EWorkTable, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_GetRecordStreamSEAsync(int TaskID, string EWorkTable, string encryptKey1, string encryptKey2, object userState) {
            // One delegate per proxy for this operation, built on first use.
            if ((this.WFP_SYS_GetRecordStreamSEOperationCompleted == null)) {
                this.WFP_SYS_GetRecordStreamSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_GetRecordStreamSEOperationCompleted);
            }
            // The four values must stay in the order TaskID, EWorkTable, encryptKey1, encryptKey2,
            // matching the blocking method's parameters.
            this.InvokeAsync("WFP_SYS_GetRecordStreamSE", new object[] {
                        TaskID,
                        EWorkTable,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_GetRecordStreamSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the framework's completion object into the typed arguments for this operation.
        /// </summary>
        private void OnWFP_SYS_GetRecordStreamSEOperationCompleted(object arg) {
            if ((this.WFP_SYS_GetRecordStreamSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed along whole; the decoded byte array is its first element, just
                // as in the blocking call.
                this.WFP_SYS_GetRecordStreamSECompleted(this, new WFP_SYS_GetRecordStreamSECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLOutSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTSelectSQLOutSE(string EObjname, int TaskID, string EParam, string EUserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] updata, string encryptKey1, string encryptKey2) {
            // Sends one byte array (updata) and receives another. The framework encodes both
            // directions as base64, so callers deal only in raw bytes. The seven values follow the
            // signature order, EObjname through encryptKey2.
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLOutSE", new object[] {
                        EObjname,
                        TaskID,
                        EParam,
                        EUserName,
                        updata,
                        encryptKey1,
                        encryptKey2});
            // The reply bytes are returned as the framework decoded them. A missing reply casts to
            // null rather than failing.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLOutSEAsync(string EObjname, int TaskID, string EParam, string EUserName, byte[] updata, string encryptKey1, string encryptKey2) {
            // Null userState overload. Results come only through
            // WFP_SYS_ExeWTSelectSQLOutSECompleted.
            this.WFP_SYS_ExeWTSelectSQLOutSEAsync(EObjname, TaskID, EParam, EUserName, updata, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLOutSEAsync(string EObjname, int TaskID, string EParam, string EUserName, byte[] updata, string encryptKey1, string encryptKey2, object userState) {
            // Lazily created callback, shared by all async calls of this operation on this proxy.
            if ((this.WFP_SYS_ExeWTSelectSQLOutSEOperationCompleted == null)) {
                this.WFP_SYS_ExeWTSelectSQLOutSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLOutSEOperationCompleted);
            }
            // The argument array mirrors the blocking call exactly, so both forms produce the same
            // request body.
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLOutSE", new object[] {
                        EObjname,
                        TaskID,
                        EParam,
                        EUserName,
                        updata,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTSelectSQLOutSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed completion event only when a handler is attached.
        /// </summary>
        private void OnWFP_SYS_ExeWTSelectSQLOutSEOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTSelectSQLOutSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The user-state object given to the async call comes back here as
                // invokeArgs.UserState.
                this.WFP_SYS_ExeWTSelectSQLOutSECompleted(this, new WFP_SYS_ExeWTSelectSQLOutSECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLOutDSSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTSelectSQLOutDSSE(string EObjname, int TaskID, string EParam, string EUserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2) {
            // Takes the same inputs as WFP_SYS_ExeWTSelectSQLOutSE, except that updata and the
            // return value are DataSets serialized as XML instead of base64 byte arrays.
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLOutDSSE", new object[] {
                        EObjname,
                        TaskID,
                        EParam,
                        EUserName,
                        updata,
                        encryptKey1,
                        encryptKey2});
            // The cast succeeds for a DataSet or for null. A null reply reaches the caller as
            // null, not as an empty DataSet.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLOutDSSEAsync(string EObjname, int TaskID, string EParam, string EUserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2) {
            // Forwards with a null userState.
            this.WFP_SYS_ExeWTSelectSQLOutDSSEAsync(EObjname, TaskID, EParam, EUserName, updata, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLOutDSSEAsync(string EObjname, int TaskID, string EParam, string EUserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, object userState) {
            // The callback field is reused across calls, so it must keep pointing at this
            // operation's own handler.
            if ((this.WFP_SYS_ExeWTSelectSQLOutDSSEOperationCompleted == null)) {
                this.WFP_SYS_ExeWTSelectSQLOutDSSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLOutDSSEOperationCompleted);
            }
            // The DataSet goes into the array as a reference and is serialized when the request is
            // written.
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLOutDSSE", new object[] {
                        EObjname,
                        TaskID,
                        EParam,
                        EUserName,
                        updata,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTSelectSQLOutDSSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the DataSet outcome, or the error, to WFP_SYS_ExeWTSelectSQLOutDSSECompleted
        /// subscribers.
        /// </summary>
        private void OnWFP_SYS_ExeWTSelectSQLOutDSSEOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTSelectSQLOutDSSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Cancelled and Error are forwarded as received. A cancelled call still raises the
                // event.
                this.WFP_SYS_ExeWTSelectSQLOutDSSECompleted(this, new WFP_SYS_ExeWTSelectSQLOutDSSECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTRunCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTRunCA(string SqlType, string Param, string EWordKey1, string EWordKey2, string EWordKey3, string EUserName, string encryptKey1, string encryptKey2) {
            // Sends eight values in order. EWordKey1 to EWordKey3 become three separate string
            // elements, and their order must match the signature.
            object[] results = this.Invoke("WFP_SYS_ExeWTRunCA", new object[] {
                        SqlType,
                        Param,
                        EWordKey1,
                        EWordKey2,
                        EWordKey3,
                        EUserName,
                        encryptKey1,
                        encryptKey2});
            // Decoded bytes from the base64 reply; null passes through the cast unchanged.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTRunCAAsync(string SqlType, string Param, string EWordKey1, string EWordKey2, string EWordKey3, string EUserName, string encryptKey1, string encryptKey2) {
            // Forwards with a null userState.
            this.WFP_SYS_ExeWTRunCAAsync(SqlType, Param, EWordKey1, EWordKey2, EWordKey3, EUserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTRunCAAsync(string SqlType, string Param, string EWordKey1, string EWordKey2, string EWordKey3, string EUserName, string encryptKey1, string encryptKey2, object userState) {
            // Built on first use and kept for later calls of this operation.
            if ((this.WFP_SYS_ExeWTRunCAOperationCompleted == null)) {
                this.WFP_SYS_ExeWTRunCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTRunCAOperationCompleted);
            }
            // Same eight values, in the same order, as the blocking call.
            this.InvokeAsync("WFP_SYS_ExeWTRunCA", new object[] {
                        SqlType,
                        Param,
                        EWordKey1,
                        EWordKey2,
                        EWordKey3,
                        EUserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTRunCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for WFP_SYS_ExeWTRunCA.
        /// </summary>
        private void OnWFP_SYS_ExeWTRunCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTRunCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the same Results array the blocking call reads.
                this.WFP_SYS_ExeWTRunCACompleted(this, new WFP_SYS_ExeWTRunCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTDPSSQLSE", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTDPSSQLSE(string EObjname, string EParam, string EUserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, int nettype) {
            // nettype comes last here, after the two key strings, whereas the other operations end
            // with the key strings. The array follows this signature, so moving nettype in one
            // place but not the other misaligns the request.
            object[] results = this.Invoke("WFP_SYS_ExeWTDPSSQLSE", new object[] {
                        EObjname,
                        EParam,
                        EUserName,
                        updata,
                        encryptKey1,
                        encryptKey2,
                        nettype});
            // A null reply DataSet is returned as null.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDPSSQLSEAsync(string EObjname, string EParam, string EUserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, int nettype) {
            // Forwards with a null userState, keeping nettype in the position just before it.
            this.WFP_SYS_ExeWTDPSSQLSEAsync(EObjname, EParam, EUserName, updata, encryptKey1, encryptKey2, nettype, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDPSSQLSEAsync(string EObjname, string EParam, string EUserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, int nettype, object userState) {
            // One callback per proxy for this operation.
            if ((this.WFP_SYS_ExeWTDPSSQLSEOperationCompleted == null)) {
                this.WFP_SYS_ExeWTDPSSQLSEOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTDPSSQLSEOperationCompleted);
            }
            // The seven values must match the blocking method's order, including nettype after
            // encryptKey2.
            this.InvokeAsync("WFP_SYS_ExeWTDPSSQLSE", new object[] {
                        EObjname,
                        EParam,
                        EUserName,
                        updata,
                        encryptKey1,
                        encryptKey2,
                        nettype}, this.WFP_SYS_ExeWTDPSSQLSEOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handler for the finished async call of WFP_SYS_ExeWTDPSSQLSE.
        /// </summary>
        private void OnWFP_SYS_ExeWTDPSSQLSEOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTDPSSQLSECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the result, error, cancel flag and user state to
                // WFP_SYS_ExeWTDPSSQLSECompleted.
                this.WFP_SYS_ExeWTDPSSQLSECompleted(this, new WFP_SYS_ExeWTDPSSQLSECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_CheckUser", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_CheckUser(string Nname, string Nkey1, string Nkey2, string Nkey3, string Nparam, string sign) {
            // Unlike most operations here, this one takes no encryptKey pair. It sends Nname,
            // three key strings, Nparam and sign, in that order.
            object[] results = this.Invoke("WFP_SYS_CheckUser", new object[] {
                        Nname,
                        Nkey1,
                        Nkey2,
                        Nkey3,
                        Nparam,
                        sign});
            // The base64 reply is returned as bytes. What those bytes contain is up to the
            // service, not this proxy.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_CheckUserAsync(string Nname, string Nkey1, string Nkey2, string Nkey3, string Nparam, string sign) {
            // Forwards with a null userState.
            this.WFP_SYS_CheckUserAsync(Nname, Nkey1, Nkey2, Nkey3, Nparam, sign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_CheckUserAsync(string Nname, string Nkey1, string Nkey2, string Nkey3, string Nparam, string sign, object userState) {
            // Lazily built callback shared by later WFP_SYS_CheckUser async calls.
            if ((this.WFP_SYS_CheckUserOperationCompleted == null)) {
                this.WFP_SYS_CheckUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_CheckUserOperationCompleted);
            }
            // The six values follow the blocking method's parameter order.
            this.InvokeAsync("WFP_SYS_CheckUser", new object[] {
                        Nname,
                        Nkey1,
                        Nkey2,
                        Nkey3,
                        Nparam,
                        sign}, this.WFP_SYS_CheckUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes the completion of WFP_SYS_CheckUser on to its subscribers.
        /// </summary>
        private void OnWFP_SYS_CheckUserOperationCompleted(object arg) {
            if ((this.WFP_SYS_CheckUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // When Error is set, the Results array should not be relied on.
                this.WFP_SYS_CheckUserCompleted(this, new WFP_SYS_CheckUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_CheckAC", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign) {
            // Four string values go out: Nname, Npwd, Nparam and sign. The reply is a single int
            // whose meaning the service defines.
            object[] results = this.Invoke("WFP_SYS_CheckAC", new object[] {
                        Nname,
                        Npwd,
                        Nparam,
                        sign});
            // Unboxing to int throws if results[0] is null, unlike the byte[], string and DataSet
            // casts elsewhere in this class, which pass null through.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_CheckACAsync(string Nname, string Npwd, string Nparam, string sign) {
            // Forwards with a null userState.
            this.WFP_SYS_CheckACAsync(Nname, Npwd, Nparam, sign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_CheckACAsync(string Nname, string Npwd, string Nparam, string sign, object userState) {
            // The callback is created once and reused.
            if ((this.WFP_SYS_CheckACOperationCompleted == null)) {
                this.WFP_SYS_CheckACOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_CheckACOperationCompleted);
            }
            // The four values must match the blocking method's order.
            this.InvokeAsync("WFP_SYS_CheckAC", new object[] {
                        Nname,
                        Npwd,
                        Nparam,
                        sign}, this.WFP_SYS_CheckACOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handler that converts the completion of WFP_SYS_CheckAC into its typed event.
        /// </summary>
        private void OnWFP_SYS_CheckACOperationCompleted(object arg) {
            if ((this.WFP_SYS_CheckACCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The int result travels inside Results for the typed args to expose.
                this.WFP_SYS_CheckACCompleted(this, new WFP_SYS_CheckACCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/internal_carry", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] internal_carry(string key1, string key2, string key3, string key4) {
            // The four key strings are sent positionally, as elements named key1 to key4, in this
            // order.
            object[] results = this.Invoke("internal_carry", new object[] {
                        key1,
                        key2,
                        key3,
                        key4});
            // The decoded reply bytes; a null reply casts to null.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void internal_carryAsync(string key1, string key2, string key3, string key4) {
            // Forwards with a null userState.
            this.internal_carryAsync(key1, key2, key3, key4, null);
        }
        
        /// <remarks/>
        public void internal_carryAsync(string key1, string key2, string key3, string key4, object userState) {
            // Created on the first async call and kept for later ones.
            if ((this.internal_carryOperationCompleted == null)) {
                this.internal_carryOperationCompleted = new System.Threading.SendOrPostCallback(this.Oninternal_carryOperationCompleted);
            }
            // Matches the blocking call's argument order.
            this.InvokeAsync("internal_carry", new object[] {
                        key1,
                        key2,
                        key3,
                        key4}, this.internal_carryOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises internal_carryCompleted only when a handler is attached.
        /// </summary>
        private void Oninternal_carryOperationCompleted(object arg) {
            if ((this.internal_carryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data in internal_carryCompletedEventArgs.
                this.internal_carryCompleted(this, new internal_carryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/internal_ip", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string internal_ip(int key1) {
            // The single int travels as a one-element array. The reply string is cast directly,
            // and a null reply stays null.
            object[] results = this.Invoke("internal_ip", new object[] {
                        key1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void internal_ipAsync(int key1) {
            // Forwards with a null userState.
            this.internal_ipAsync(key1, null);
        }
        
        /// <remarks/>
        public void internal_ipAsync(int key1, object userState) {
            // Lazily created callback for internal_ip.
            if ((this.internal_ipOperationCompleted == null)) {
                this.internal_ipOperationCompleted = new System.Threading.SendOrPostCallback(this.Oninternal_ipOperationCompleted);
            }
            // One positional value, the same as in the blocking call.
            this.InvokeAsync("internal_ip", new object[] {
                        key1}, this.internal_ipOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for internal_ip.
        /// </summary>
        private void Oninternal_ipOperationCompleted(object arg) {
            if ((this.internal_ipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The string result stays inside the Results array passed to the typed args.
                this.internal_ipCompleted(this, new internal_ipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://centaur.cn/demostring", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal)]
        public string demostring(string key1) {
            // Described by SoapRpcMethodAttribute rather than the document-style attribute the
            // other operations use, so its request follows the RPC message layout with literal
            // use. The async form uses the same layout because it invokes by the same name.
            object[] results = this.Invoke("demostring", new object[] {
                        key1});
            // A null reply string is returned as null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void demostringAsync(string key1) {
            // Forwards with a null userState.
            this.demostringAsync(key1, null);
        }
        
        /// <remarks/>
        public void demostringAsync(string key1, object userState) {
            // Built once per proxy and reused.
            if ((this.demostringOperationCompleted == null)) {
                this.demostringOperationCompleted = new System.Threading.SendOrPostCallback(this.OndemostringOperationCompleted);
            }
            // The single argument in a one-element array, as in the blocking call.
            this.InvokeAsync("demostring", new object[] {
                        key1}, this.demostringOperationCompleted, userState);
        }
        
        /// <summary>
        /// Dispatches the completion of demostring to its subscribers.
        /// </summary>
        private void OndemostringOperationCompleted(object arg) {
            if ((this.demostringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The string result travels inside Results.
                this.demostringCompleted(this, new demostringCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTSelectSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            // These parameters are named Objname, Param and UserName, without the E used by the
            // other operations. Request element names come from parameter names, so renaming them
            // changes what is sent.
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            // Decoded reply bytes, or null if the reply was null.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            // Forwards with a null userState.
            this.WFP_SYS_ExeWTSelectSQLCHKAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            // Lazily created callback for this operation.
            if ((this.WFP_SYS_ExeWTSelectSQLCHKOperationCompleted == null)) {
                this.WFP_SYS_ExeWTSelectSQLCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLCHKOperationCompleted);
            }
            // The six values must keep the blocking method's order.
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTSelectSQLCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// Final completion handler in this class, following the same pattern as the others.
        /// </summary>
        private void OnWFP_SYS_ExeWTSelectSQLCHKOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTSelectSQLCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards the outcome to WFP_SYS_ExeWTSelectSQLCHKCompleted with its user state.
                this.WFP_SYS_ExeWTSelectSQLCHKCompleted(this, new WFP_SYS_ExeWTSelectSQLCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
