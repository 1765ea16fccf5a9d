#pragma warning disable 1591
namespace WFPCSBase.localhost {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Data;

    /// <remarks/>
    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLOutCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTSelectSQLOutCHK(string Objname, int TaskID, string Param, string UserName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] updata, string encryptKey1, string encryptKey2) {
            // Invoke finds the operation by this string, so the string must equal the C# method
            // name exactly. It serializes the array by the order of that method's parameters, so
            // changing the signature or this list without the other puts values under the wrong
            // elements. The call blocks until the reply arrives, and a SOAP fault comes back as a
            // thrown SoapException rather than as a return value.
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLOutCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptKey2});
            // The return value sits at index 0, with any out or ref values after it; this
            // operation has none, so index 0 is the whole answer. The base64Binary element has
            // already been decoded to raw bytes, so a reply carrying 1336 base64 characters
            // arrives as a 1000-byte array (4 × ceil(1000 / 3) = 1336).
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLOutCHKAsync(string Objname, int TaskID, string Param, string UserName, byte[] updata, string encryptKey1, string encryptKey2) {
            // With a null userState, handlers of the Completed event cannot tell this call apart
            // from others started the same way. Callers who run several calls at once should use
            // the overload below and pass a distinct state object.
            this.WFP_SYS_ExeWTSelectSQLOutCHKAsync(Objname, TaskID, Param, UserName, updata, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLOutCHKAsync(string Objname, int TaskID, string Param, string UserName, byte[] updata, string encryptKey1, string encryptKey2, object userState) {
            // The callback is built only on the first asynchronous call of this operation and kept
            // in the field, so later calls reuse the same delegate instead of allocating a new
            // one.
            if ((this.WFP_SYS_ExeWTSelectSQLOutCHKOperationCompleted == null)) {
                // The delegate points at this instance's handler below, which is the step that
                // converts the generic completion into the typed event.
                this.WFP_SYS_ExeWTSelectSQLOutCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLOutCHKOperationCompleted);
            }
            // InvokeAsync returns at once. When the reply or an error arrives, the base class
            // posts the stored callback through the synchronization context captured when this
            // call started, so on a UI thread the handler runs back on that same thread.
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLOutCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTSelectSQLOutCHKOperationCompleted, userState);
        }
        
        /// <summary>
        /// The base class passes an InvokeCompletedEventArgs typed as object, which is why the cast
        /// below is needed before its fields can be read.
        /// </summary>
        private void OnWFP_SYS_ExeWTSelectSQLOutCHKOperationCompleted(object arg) {
            // If nothing is subscribed, the completion is dropped along with any Error, so callers
            // must attach a handler before starting the call if they need the outcome.
            if ((this.WFP_SYS_ExeWTSelectSQLOutCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed on unchanged. The returned
                // byte array is still at index 0 of the same results array.
                this.WFP_SYS_ExeWTSelectSQLOutCHKCompleted(this, new WFP_SYS_ExeWTSelectSQLOutCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_WFInport", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_WFInport([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] Bakdata, string UserName, string encrypt, string strkey) {
            // Bakdata is sent as a base64Binary element and the three strings as plain text
            // elements. For example, a 30-byte Bakdata adds 40 base64 characters to the request
            // body.
            object[] results = this.Invoke("WFP_SYS_WFInport", new object[] {
                        Bakdata,
                        UserName,
                        encrypt,
                        strkey});
            // If index 0 is null, the cast yields null without an exception, so callers must
            // handle a null array themselves.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_WFInportAsync(byte[] Bakdata, string UserName, string encrypt, string strkey) {
            // Same forwarding as the other short overloads: userState is null, and completion is
            // reported only through the event.
            this.WFP_SYS_WFInportAsync(Bakdata, UserName, encrypt, strkey, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_WFInportAsync(byte[] Bakdata, string UserName, string encrypt, string strkey, object userState) {
            // This operation has its own callback field, so completions of this call reach only
            // its own Completed event and never another operation's.
            if ((this.WFP_SYS_WFInportOperationCompleted == null)) {
                this.WFP_SYS_WFInportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_WFInportOperationCompleted);
            }
            // The name string must match the synchronous method. The base class takes the SOAP
            // action and parameter layout from that method's attributes, even though this path
            // never calls it.
            this.InvokeAsync("WFP_SYS_WFInport", new object[] {
                        Bakdata,
                        UserName,
                        encrypt,
                        strkey}, this.WFP_SYS_WFInportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called on the captured context once the request finishes, whether it succeeded, failed
        /// or was cancelled.
        /// </summary>
        private void OnWFP_SYS_WFInportOperationCompleted(object arg) {
            if ((this.WFP_SYS_WFInportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A failed call still raises the event, with Error set. Handlers should check
                // Error and Cancelled before relying on the result.
                this.WFP_SYS_WFInportCompleted(this, new WFP_SYS_WFInportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTDPSSQL", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTDPSSQL(string Objname, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, System.Int32 nettype) {
            // The DataSet argument is written into the request as XML. nettype is declared here as
            // System.Int32, the same type as the int used by the Async overloads, so both paths
            // send an identical integer element.
            object[] results = this.Invoke("WFP_SYS_ExeWTDPSSQL", new object[] {
                        Objname,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptKey2,
                        nettype});
            // The returned DataSet is rebuilt from the response XML. It is a new object, separate
            // from the updata instance passed in, and later edits to one do not reach the other.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDPSSQLAsync(string Objname, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, int nettype) {
            // Forwards with a null userState. The int nettype matches the System.Int32 of the
            // blocking method, so no conversion occurs.
            this.WFP_SYS_ExeWTDPSSQLAsync(Objname, Param, UserName, updata, encryptKey1, encryptKey2, nettype, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDPSSQLAsync(string Objname, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptKey2, int nettype, object userState) {
            // Created on first use, then reused for every later asynchronous call of this
            // operation on this proxy instance.
            if ((this.WFP_SYS_ExeWTDPSSQLOperationCompleted == null)) {
                this.WFP_SYS_ExeWTDPSSQLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTDPSSQLOperationCompleted);
            }
            // Seven arguments in the same order as the blocking signature. The proxy checks none
            // of them for null before it sends.
            this.InvokeAsync("WFP_SYS_ExeWTDPSSQL", new object[] {
                        Objname,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptKey2,
                        nettype}, this.WFP_SYS_ExeWTDPSSQLOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the base class completion to the DataSet-returning event, on the same context
        /// the call was started from.
        /// </summary>
        private void OnWFP_SYS_ExeWTDPSSQLOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTDPSSQLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The results array is handed over unchanged, so the reply DataSet stays at index
                // 0 inside the typed args.
                this.WFP_SYS_ExeWTDPSSQLCompleted(this, new WFP_SYS_ExeWTDPSSQLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_JBytesSQL", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_JBytesSQL([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] argsBts) {
            // The request is one byte array. Any structure inside argsBts is settled between
            // caller and server and is not inspected here. An empty array is sent as an empty
            // base64 element.
            object[] results = this.Invoke("WFP_SYS_JBytesSQL", new object[] {
                        argsBts});
            // Index 0 holds the decoded reply bytes. If it is null, the cast returns null.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_JBytesSQLAsync(byte[] argsBts) {
            // The single-argument short form. It passes null as userState, as the other short
            // overloads do.
            this.WFP_SYS_JBytesSQLAsync(argsBts, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_JBytesSQLAsync(byte[] argsBts, object userState) {
            // Same lazy caching as the other operations, keyed to this operation's own field.
            if ((this.WFP_SYS_JBytesSQLOperationCompleted == null)) {
                this.WFP_SYS_JBytesSQLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_JBytesSQLOperationCompleted);
            }
            // Only argsBts travels in the request. The callback and userState stay on the client
            // and are used to deliver the completion.
            this.InvokeAsync("WFP_SYS_JBytesSQL", new object[] {
                        argsBts}, this.WFP_SYS_JBytesSQLOperationCompleted, userState);
        }
        
        /// <summary>
        /// Drops the completion silently when no handler is subscribed to the Completed event.
        /// </summary>
        private void OnWFP_SYS_JBytesSQLOperationCompleted(object arg) {
            if ((this.WFP_SYS_JBytesSQLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args carry the same four values that the base class supplied.
                this.WFP_SYS_JBytesSQLCompleted(this, new WFP_SYS_JBytesSQLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_BytesCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_BytesCA([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] argsBts) {
            // Same shape as the single-byte-array operation above. Only the operation name
            // differs, and that name chooses the SOAP action sent to the server.
            object[] results = this.Invoke("WFP_SYS_BytesCA", new object[] {
                        argsBts});
            // A null at index 0 becomes a null array without error.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_BytesCAAsync(byte[] argsBts) {
            // Forwards with a null userState, so completions cannot be told apart by state.
            this.WFP_SYS_BytesCAAsync(argsBts, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_BytesCAAsync(byte[] argsBts, object userState) {
            // The delegate is built once per proxy instance for this operation and reused
            // afterwards.
            if ((this.WFP_SYS_BytesCAOperationCompleted == null)) {
                this.WFP_SYS_BytesCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_BytesCAOperationCompleted);
            }
            // Starts the call without blocking. The result is delivered only through the event.
            this.InvokeAsync("WFP_SYS_BytesCA", new object[] {
                        argsBts}, this.WFP_SYS_BytesCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the base class completion and raises the typed event if anyone is subscribed.
        /// </summary>
        private void OnWFP_SYS_BytesCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_BytesCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WFP_SYS_BytesCACompleted(this, new WFP_SYS_BytesCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTableCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTableCA(string CmdType, string Objname, int TaskID, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptSign) {
            // Eight arguments, with CmdType first, and their order must match the signature.
            // updata goes out as XML and TaskID as an integer element.
            object[] results = this.Invoke("WFP_SYS_ExeWTableCA", new object[] {
                        CmdType,
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptSign});
            // Returns a DataSet deserialized from the reply, separate from the updata argument.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTableCAAsync(string CmdType, string Objname, int TaskID, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptSign) {
            // Passes all eight arguments through unchanged and adds a null userState.
            this.WFP_SYS_ExeWTableCAAsync(CmdType, Objname, TaskID, Param, UserName, updata, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTableCAAsync(string CmdType, string Objname, int TaskID, string Param, string UserName, System.Data.DataSet updata, string encryptKey1, string encryptSign, object userState) {
            // Cached after the first asynchronous call, as for every operation that has an
            // On...OperationCompleted handler here.
            if ((this.WFP_SYS_ExeWTableCAOperationCompleted == null)) {
                this.WFP_SYS_ExeWTableCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTableCAOperationCompleted);
            }
            // Argument order must match the blocking method, because the base class serializes
            // against that method's parameter list.
            this.InvokeAsync("WFP_SYS_ExeWTableCA", new object[] {
                        CmdType,
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        updata,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_ExeWTableCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the context captured when the call was started.
        /// </summary>
        private void OnWFP_SYS_ExeWTableCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_ExeWTableCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The DataSet result is at index 0 of the forwarded results array.
                this.WFP_SYS_ExeWTableCACompleted(this, new WFP_SYS_ExeWTableCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_SaveRecordStreamCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WFP_SYS_SaveRecordStreamCA(string UserName, int TaskID, string Worktable, string Param, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string encryptKey1, string encryptSign) {
            // The array returned by Invoke is ignored because the operation returns nothing.
            // Success shows only as the absence of an exception, and a SOAP fault is thrown to the
            // caller.
            this.Invoke("WFP_SYS_SaveRecordStreamCA", new object[] {
                        UserName,
                        TaskID,
                        Worktable,
                        Param,
                        MydsByte,
                        encryptKey1,
                        encryptSign});
        }
        
        /// <remarks/>
        public void WFP_SYS_SaveRecordStreamCAAsync(string UserName, int TaskID, string Worktable, string Param, byte[] MydsByte, string encryptKey1, string encryptSign) {
            // Forwards with a null userState. The byte array MydsByte is passed on without being
            // copied.
            this.WFP_SYS_SaveRecordStreamCAAsync(UserName, TaskID, Worktable, Param, MydsByte, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_SaveRecordStreamCAAsync(string UserName, int TaskID, string Worktable, string Param, byte[] MydsByte, string encryptKey1, string encryptSign, object userState) {
            // This operation's callback field, created once and reused like the others.
            if ((this.WFP_SYS_SaveRecordStreamCAOperationCompleted == null)) {
                this.WFP_SYS_SaveRecordStreamCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_SaveRecordStreamCAOperationCompleted);
            }
            // Seven arguments in signature order. MydsByte is sent as base64, so a 3-byte array
            // becomes 4 characters.
            this.InvokeAsync("WFP_SYS_SaveRecordStreamCA", new object[] {
                        UserName,
                        TaskID,
                        Worktable,
                        Param,
                        MydsByte,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_SaveRecordStreamCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handles the completion of an operation that has no return value.
        /// </summary>
        private void OnWFP_SYS_SaveRecordStreamCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_SaveRecordStreamCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // With no result to carry, plain AsyncCompletedEventArgs is used. It keeps Error,
                // Cancelled and UserState, and the Results array from invokeArgs is not passed on.
                this.WFP_SYS_SaveRecordStreamCACompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_GetRecordStreamCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_GetRecordStreamCA(int TaskID, string Worktable, string Param, string encryptKey1, string encryptSign) {
            // Unlike the save call, no user name is sent: the request has five arguments in
            // signature order.
            object[] results = this.Invoke("WFP_SYS_GetRecordStreamCA", new object[] {
                        TaskID,
                        Worktable,
                        Param,
                        encryptKey1,
                        encryptSign});
            // The bytes at index 0 are already base64-decoded. A missing value gives null.
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_GetRecordStreamCAAsync(int TaskID, string Worktable, string Param, string encryptKey1, string encryptSign) {
            // Short overload: same arguments, with null state.
            this.WFP_SYS_GetRecordStreamCAAsync(TaskID, Worktable, Param, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_GetRecordStreamCAAsync(int TaskID, string Worktable, string Param, string encryptKey1, string encryptSign, object userState) {
            // Created on first use and kept for later calls of this operation.
            if ((this.WFP_SYS_GetRecordStreamCAOperationCompleted == null)) {
                this.WFP_SYS_GetRecordStreamCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_GetRecordStreamCAOperationCompleted);
            }
            // Argument order matches the blocking method's five parameters.
            this.InvokeAsync("WFP_SYS_GetRecordStreamCA", new object[] {
                        TaskID,
                        Worktable,
                        Param,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_GetRecordStreamCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the generic completion into this operation's typed event.
        /// </summary>
        private void OnWFP_SYS_GetRecordStreamCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_GetRecordStreamCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The byte array result stays at index 0 of the forwarded results.
                this.WFP_SYS_GetRecordStreamCACompleted(this, new WFP_SYS_GetRecordStreamCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_BuildExcelCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool WFP_SYS_BuildExcelCA(int WorkAppID, string FilePath, string FileName, string Param, System.Data.DataSet DS, string UserName, string encryptKey1, string encryptSign) {
            // DS is sent as XML alongside the other arguments. The server's answer is a single
            // boolean.
            object[] results = this.Invoke("WFP_SYS_BuildExcelCA", new object[] {
                        WorkAppID,
                        FilePath,
                        FileName,
                        Param,
                        DS,
                        UserName,
                        encryptKey1,
                        encryptSign});
            // results[0] is unboxed to bool. If it were null, the unboxing would throw
            // NullReferenceException rather than yield false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_BuildExcelCAAsync(int WorkAppID, string FilePath, string FileName, string Param, System.Data.DataSet DS, string UserName, string encryptKey1, string encryptSign) {
            // Forwards with a null userState.
            this.WFP_SYS_BuildExcelCAAsync(WorkAppID, FilePath, FileName, Param, DS, UserName, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_BuildExcelCAAsync(int WorkAppID, string FilePath, string FileName, string Param, System.Data.DataSet DS, string UserName, string encryptKey1, string encryptSign, object userState) {
            // Cached callback for this operation, built on the first asynchronous call.
            if ((this.WFP_SYS_BuildExcelCAOperationCompleted == null)) {
                this.WFP_SYS_BuildExcelCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_BuildExcelCAOperationCompleted);
            }
            // Eight arguments, sent in the order of the blocking signature.
            this.InvokeAsync("WFP_SYS_BuildExcelCA", new object[] {
                        WorkAppID,
                        FilePath,
                        FileName,
                        Param,
                        DS,
                        UserName,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_BuildExcelCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the typed event only when a handler is attached.
        /// </summary>
        private void OnWFP_SYS_BuildExcelCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_BuildExcelCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The boolean result travels at index 0 of the forwarded array.
                this.WFP_SYS_BuildExcelCACompleted(this, new WFP_SYS_BuildExcelCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadNZCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadNZCA([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] FileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // FileStream is sent as base64, so a 300-byte file adds 400 characters to the request.
            // The reply is a single string.
            object[] results = this.Invoke("WFP_SYS_UploadNZCA", new object[] {
                        FileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign});
            // A null string at index 0 is returned as null, with no conversion.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadNZCAAsync(byte[] FileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Forwards with a null userState.
            this.WFP_SYS_UploadNZCAAsync(FileStream, FileName, FileExt, Param, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadNZCAAsync(byte[] FileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign, object userState) {
            // Created once, then reused for this operation.
            if ((this.WFP_SYS_UploadNZCAOperationCompleted == null)) {
                this.WFP_SYS_UploadNZCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadNZCAOperationCompleted);
            }
            // Six arguments in signature order, with the file bytes first.
            this.InvokeAsync("WFP_SYS_UploadNZCA", new object[] {
                        FileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_UploadNZCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the upload call.
        /// </summary>
        private void OnWFP_SYS_UploadNZCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_UploadNZCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The string result is passed at index 0 of the results array.
                this.WFP_SYS_UploadNZCACompleted(this, new WFP_SYS_UploadNZCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadCA([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Same argument layout as the preceding upload. Only the operation name, and therefore
            // the server action, differs.
            object[] results = this.Invoke("WFP_SYS_UploadCA", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign});
            // Returns the reply string as received, or null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadCAAsync(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Short overload with null state.
            this.WFP_SYS_UploadCAAsync(ZipFileStream, FileName, FileExt, Param, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadCAAsync(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign, object userState) {
            // Lazily built callback for this operation.
            if ((this.WFP_SYS_UploadCAOperationCompleted == null)) {
                this.WFP_SYS_UploadCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadCAOperationCompleted);
            }
            // The arguments keep the blocking method's order.
            this.InvokeAsync("WFP_SYS_UploadCA", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_UploadCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges completion to the typed event.
        /// </summary>
        private void OnWFP_SYS_UploadCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_UploadCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results, Error, Cancelled and UserState unchanged.
                this.WFP_SYS_UploadCACompleted(this, new WFP_SYS_UploadCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadImageCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadImageCA([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Same six-argument layout as the other upload operations, sent under its own SOAP
            // action.
            object[] results = this.Invoke("WFP_SYS_UploadImageCA", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign});
            // The string reply is cast from index 0, and null passes through.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadImageCAAsync(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Forwards with a null userState.
            this.WFP_SYS_UploadImageCAAsync(ZipFileStream, FileName, FileExt, Param, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadImageCAAsync(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign, object userState) {
            // Cached after first use, like the other operations.
            if ((this.WFP_SYS_UploadImageCAOperationCompleted == null)) {
                this.WFP_SYS_UploadImageCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadImageCAOperationCompleted);
            }
            // Six arguments in signature order.
            this.InvokeAsync("WFP_SYS_UploadImageCA", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_UploadImageCAOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the completion into the typed event when subscribed.
        /// </summary>
        private void OnWFP_SYS_UploadImageCAOperationCompleted(object arg) {
            if ((this.WFP_SYS_UploadImageCACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The string result sits at index 0 of the passed-on array.
                this.WFP_SYS_UploadImageCACompleted(this, new WFP_SYS_UploadImageCACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadTableCA", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadTableCA([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Same upload layout, under this operation's own SOAP action. ZipFileStream is sent as
            // base64.
            object[] results = this.Invoke("WFP_SYS_UploadTableCA", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign});
            // Returns the string at index 0, or null if the reply held none.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadTableCAAsync(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign) {
            // Short overload: passes null as userState.
            this.WFP_SYS_UploadTableCAAsync(ZipFileStream, FileName, FileExt, Param, encryptKey1, encryptSign, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadTableCAAsync(byte[] ZipFileStream, string FileName, string FileExt, string Param, string encryptKey1, string encryptSign, object userState) {
            // Builds this operation's callback once and reuses it.
            if ((this.WFP_SYS_UploadTableCAOperationCompleted == null)) {
                this.WFP_SYS_UploadTableCAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadTableCAOperationCompleted);
            }
            // Starts the call without blocking. Completion arrives through the cached callback on
            // the context captured here.
            this.InvokeAsync("WFP_SYS_UploadTableCA", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt,
                        Param,
                        encryptKey1,
                        encryptSign}, this.WFP_SYS_UploadTableCAOperationCompleted, userState);
        }
    }
}
#pragma warning restore 1591
