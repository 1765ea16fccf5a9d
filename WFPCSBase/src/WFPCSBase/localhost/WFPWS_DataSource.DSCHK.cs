#pragma warning disable 1591

namespace WFPCSBase.localhost {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    public partial class WFPWS_DataSource : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTSelectSQLDS", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTSelectSQLDS(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTSelectSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTSelectSQLDSAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTSelectSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTSelectSQLDSOperationCompleted == null)) {
                this.WFP_SYS_ExeWTSelectSQLDSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTSelectSQLDSOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTSelectSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTSelectSQLDSOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTSelectSQLDSOperationCompleted(object arg) {
            if ((this.exeWTSelectSQLDSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTSelectSQLDSCompleted(this, new WFP_SYS_ExeWTSelectSQLDSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTInsertSQLDS", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTInsertSQLDS(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTInsertSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTInsertSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTInsertSQLDSAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTInsertSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTInsertSQLDSOperationCompleted == null)) {
                this.WFP_SYS_ExeWTInsertSQLDSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTInsertSQLDSOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTInsertSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTInsertSQLDSOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTInsertSQLDSOperationCompleted(object arg) {
            if ((this.exeWTInsertSQLDSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTInsertSQLDSCompleted(this, new WFP_SYS_ExeWTInsertSQLDSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTInsertSQLCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTInsertSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTInsertSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTInsertSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTInsertSQLCHKAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTInsertSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTInsertSQLCHKOperationCompleted == null)) {
                this.WFP_SYS_ExeWTInsertSQLCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTInsertSQLCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTInsertSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTInsertSQLCHKOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTInsertSQLCHKOperationCompleted(object arg) {
            if ((this.exeWTInsertSQLCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTInsertSQLCHKCompleted(this, new WFP_SYS_ExeWTInsertSQLCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTUpdateSQLDS", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTUpdateSQLDS(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTUpdateSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTUpdateSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTUpdateSQLDSAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTUpdateSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTUpdateSQLDSOperationCompleted == null)) {
                this.WFP_SYS_ExeWTUpdateSQLDSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTUpdateSQLDSOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTUpdateSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTUpdateSQLDSOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTUpdateSQLDSOperationCompleted(object arg) {
            if ((this.exeWTUpdateSQLDSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTUpdateSQLDSCompleted(this, new WFP_SYS_ExeWTUpdateSQLDSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTUpdateSQLCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTUpdateSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTUpdateSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTUpdateSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTUpdateSQLCHKAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTUpdateSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTUpdateSQLCHKOperationCompleted == null)) {
                this.WFP_SYS_ExeWTUpdateSQLCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTUpdateSQLCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTUpdateSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTUpdateSQLCHKOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTUpdateSQLCHKOperationCompleted(object arg) {
            if ((this.exeWTUpdateSQLCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTUpdateSQLCHKCompleted(this, new WFP_SYS_ExeWTUpdateSQLCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTDeleteSQLDS", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet WFP_SYS_ExeWTDeleteSQLDS(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTDeleteSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDeleteSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTDeleteSQLDSAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDeleteSQLDSAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTDeleteSQLDSOperationCompleted == null)) {
                this.WFP_SYS_ExeWTDeleteSQLDSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTDeleteSQLDSOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTDeleteSQLDS", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTDeleteSQLDSOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTDeleteSQLDSOperationCompleted(object arg) {
            if ((this.exeWTDeleteSQLDSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTDeleteSQLDSCompleted(this, new WFP_SYS_ExeWTDeleteSQLDSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_ExeWTDeleteSQLCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_ExeWTDeleteSQLCHK(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_ExeWTDeleteSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDeleteSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_ExeWTDeleteSQLCHKAsync(Objname, TaskID, Param, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_ExeWTDeleteSQLCHKAsync(string Objname, int TaskID, string Param, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_ExeWTDeleteSQLCHKOperationCompleted == null)) {
                this.WFP_SYS_ExeWTDeleteSQLCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_ExeWTDeleteSQLCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_ExeWTDeleteSQLCHK", new object[] {
                        Objname,
                        TaskID,
                        Param,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_ExeWTDeleteSQLCHKOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_ExeWTDeleteSQLCHKOperationCompleted(object arg) {
            if ((this.exeWTDeleteSQLCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.exeWTDeleteSQLCHKCompleted(this, new WFP_SYS_ExeWTDeleteSQLCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_BuildExcelCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool WFP_SYS_BuildExcelCHK(int WorkAppID, string FilePath, string FileName, System.Data.DataSet DS, string UserName, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_BuildExcelCHK", new object[] {
                        WorkAppID,
                        FilePath,
                        FileName,
                        DS,
                        UserName,
                        encryptKey1,
                        encryptKey2});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_BuildExcelCHKAsync(int WorkAppID, string FilePath, string FileName, System.Data.DataSet DS, string UserName, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_BuildExcelCHKAsync(WorkAppID, FilePath, FileName, DS, UserName, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_BuildExcelCHKAsync(int WorkAppID, string FilePath, string FileName, System.Data.DataSet DS, string UserName, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_BuildExcelCHKOperationCompleted == null)) {
                this.WFP_SYS_BuildExcelCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_BuildExcelCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_BuildExcelCHK", new object[] {
                        WorkAppID,
                        FilePath,
                        FileName,
                        DS,
                        UserName,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_BuildExcelCHKOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_BuildExcelCHKOperationCompleted(object arg) {
            if ((this.buildExcelCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.buildExcelCHKCompleted(this, new WFP_SYS_BuildExcelCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_SaveRecordStreamCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WFP_SYS_SaveRecordStreamCHK(string UserName, int TaskID, string Worktable, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] MydsByte, string encryptKey1, string encryptKey2) {
            this.Invoke("WFP_SYS_SaveRecordStreamCHK", new object[] {
                        UserName,
                        TaskID,
                        Worktable,
                        MydsByte,
                        encryptKey1,
                        encryptKey2});
        }
        
        /// <remarks/>
        public void WFP_SYS_SaveRecordStreamCHKAsync(string UserName, int TaskID, string Worktable, byte[] MydsByte, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_SaveRecordStreamCHKAsync(UserName, TaskID, Worktable, MydsByte, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_SaveRecordStreamCHKAsync(string UserName, int TaskID, string Worktable, byte[] MydsByte, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_SaveRecordStreamCHKOperationCompleted == null)) {
                this.WFP_SYS_SaveRecordStreamCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_SaveRecordStreamCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_SaveRecordStreamCHK", new object[] {
                        UserName,
                        TaskID,
                        Worktable,
                        MydsByte,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_SaveRecordStreamCHKOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_SaveRecordStreamCHKOperationCompleted(object arg) {
            if ((this.saveRecordStreamCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveRecordStreamCHKCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_GetRecordStreamCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] WFP_SYS_GetRecordStreamCHK(int TaskID, string WorkTable, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_GetRecordStreamCHK", new object[] {
                        TaskID,
                        WorkTable,
                        encryptKey1,
                        encryptKey2});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_GetRecordStreamCHKAsync(int TaskID, string WorkTable, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_GetRecordStreamCHKAsync(TaskID, WorkTable, encryptKey1, encryptKey2, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_GetRecordStreamCHKAsync(int TaskID, string WorkTable, string encryptKey1, string encryptKey2, object userState) {
            if ((this.WFP_SYS_GetRecordStreamCHKOperationCompleted == null)) {
                this.WFP_SYS_GetRecordStreamCHKOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_GetRecordStreamCHKOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_GetRecordStreamCHK", new object[] {
                        TaskID,
                        WorkTable,
                        encryptKey1,
                        encryptKey2}, this.WFP_SYS_GetRecordStreamCHKOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_GetRecordStreamCHKOperationCompleted(object arg) {
            if ((this.getRecordStreamCHKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRecordStreamCHKCompleted(this, new WFP_SYS_GetRecordStreamCHKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_Upload", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_Upload([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt) {
            object[] results = this.Invoke("WFP_SYS_Upload", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadAsync(byte[] ZipFileStream, string FileName, string FileExt) {
            this.WFP_SYS_UploadAsync(ZipFileStream, FileName, FileExt, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadAsync(byte[] ZipFileStream, string FileName, string FileExt, object userState) {
            if ((this.WFP_SYS_UploadOperationCompleted == null)) {
                this.WFP_SYS_UploadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_Upload", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt}, this.WFP_SYS_UploadOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_UploadOperationCompleted(object arg) {
            if ((this.uploadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadCompleted(this, new WFP_SYS_UploadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <param name="ZipFileStream">因UploadImage在Ps调用时著体积过大会报错,在此接口加上XmlElement(DataType = "base64Binary"),以免错误</param>
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadImage", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadImage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ZipFileStream, string FileName, string FileExt) {
            object[] results = this.Invoke("WFP_SYS_UploadImage", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadImageAsync(byte[] ZipFileStream, string FileName, string FileExt) {
            this.WFP_SYS_UploadImageAsync(ZipFileStream, FileName, FileExt, null);
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadImageAsync(byte[] ZipFileStream, string FileName, string FileExt, object userState) {
            if ((this.WFP_SYS_UploadImageOperationCompleted == null)) {
                this.WFP_SYS_UploadImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWFP_SYS_UploadImageOperationCompleted);
            }
            this.InvokeAsync("WFP_SYS_UploadImage", new object[] {
                        ZipFileStream,
                        FileName,
                        FileExt}, this.WFP_SYS_UploadImageOperationCompleted, userState);
        }
        
        private void OnWFP_SYS_UploadImageOperationCompleted(object arg) {
            if ((this.uploadImageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.uploadImageCompleted(this, new WFP_SYS_UploadImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://centaur.cn/WFP_SYS_UploadNZCHK", RequestNamespace="http://centaur.cn/", ResponseNamespace="http://centaur.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WFP_SYS_UploadNZCHK([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] FileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            object[] results = this.Invoke("WFP_SYS_UploadNZCHK", new object[] {
                        FileStream,
                        FileName,
                        FileExt,
                        encryptKey1,
                        encryptKey2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WFP_SYS_UploadNZCHKAsync(byte[] FileStream, string FileName, string FileExt, string encryptKey1, string encryptKey2) {
            this.WFP_SYS_UploadNZCHKAsync(FileStream, FileName, FileExt, encryptKey1, encryptKey2, null);
        }
    }


}

#pragma warning restore 1591
