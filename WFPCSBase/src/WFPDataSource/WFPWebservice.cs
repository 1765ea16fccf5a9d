/*
 * Implements IPubDataSource by forwarding each operation to a single WFPWS_DataSource web service
 * proxy held in myWFPDb. Setting ServerUrl normalizes the address and drops any existing proxy,
 * and the first later call rebuilds the proxy through checkisOpen and opencn. Each public wrapper
 * follows the same path: make sure the proxy exists, encrypt some arguments with keys from
 * wfp.Server.WFPWS_DataSource, add encryptcode1 and a signature, then call the service. Zipped
 * byte replies are unpacked through DataCtrl. Failures never throw from most wrappers; they come
 * back as a null, false or negative result plus a message in err.
 */
using System;
using System.IO; 
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;

using WFPCSBase.localhost;

using WFPPublic;


namespace WFPDataSource
{
    /// <summary>
    /// Every call shares one lazily created proxy, so the URL must be set before any data method is
    /// used, or checkisOpen reports failure and the method returns its failure value.
    /// </summary>
    public class WFPWebservice : IPubDataSource
    {
        /// <summary>
        /// The setter always ends with _ServerUrl either null/empty or an absolute http(s) address
        /// that ends in the WFPWS_DataSource.asmx endpoint file.
        /// </summary>
        public string ServerUrl
        {
            get { return _ServerUrl; }
            set 
            {
                // Dropping the proxy forces the next call to build a new one against the new
                // address instead of reusing the old Url.
                myWFPDb = null;
                // The raw value is stored first, so a null or empty input leaves _ServerUrl empty
                // and opencn will then decline to create a proxy.
                _ServerUrl = value;
                if (!System.String.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    if (((value.Length >= 7) && (String.Compare(value.Substring(0, 7), "http://",true) == 0)) || ((value.Length >= 8) && (String.Compare(value.Substring(0, 8), "https://",true) == 0)))
                    {
                        _ServerUrl = value;
                    }
                    else
                    {
                        // Any other input is treated as a bare host or path and gets the http
                        // scheme; https is never added automatically.
                        _ServerUrl = "http://" + value;
                    }

                    // 21 is the length of "WFPWS_DataSource.asmx"; an address that already ends
                    // with it, in any case, is kept as is.
                    if ((value.Length > 21) && (String.Compare(_ServerUrl.Substring(_ServerUrl.Length - 21, 21), "WFPWS_DataSource.asmx",true) == 0))
                    {
                        return;
                    }
                    // Appending with or without a slash avoids a doubled or missing separator,
                    // e.g. a trailing-slash host gets only the file name, a bare host gets "/"
                    // plus the file name.
                    if (_ServerUrl.Substring(_ServerUrl.Length - 1, 1) == "/")
                    {
                        _ServerUrl = _ServerUrl + "WFPWS_DataSource.asmx";
                        return;
                    }
                    else
                    {
                        _ServerUrl = _ServerUrl + "/WFPWS_DataSource.asmx";
                        return;
                    }
                }
            }
        }
        
        private string _ServerUrl;
 
        /// <summary>
        /// Created by opencn, reset to null by the ServerUrl setter and by failures in checkisOpen;
        /// all service methods call through it.
        /// </summary>
        WFPWS_DataSource myWFPDb;

        /// <summary>
        /// Builds the proxy only when an address is known, otherwise leaves the field null so
        /// checkisOpen returns false with an empty err.
        /// </summary>
        private void opencn()
        {
            if (!System.String.IsNullOrEmpty(this._ServerUrl))
            {
                myWFPDb = new WFPWS_DataSource();
                // For a web service client proxy this timeout is in milliseconds, so 7,200,000
                // allows a single call to run for two hours.
                myWFPDb.Timeout = 7200000;
                myWFPDb.Url = this.ServerUrl;
                // Discover contacts the service, so an unreachable address throws here and is
                // caught by checkisOpen.
                myWFPDb.Discover();
            }
            else
            {
                myWFPDb = null;
            }
        }

        /// <summary>
        /// 检查服务是否发布,如果没有发布打开数据库服务
        /// </summary>
        /// <returns></returns>
        private bool checkisOpen(out string err)
        {
            //如果没有发布打开数据库服务
            try
            {
                // err is set to empty up front so that callers which return early still get a
                // defined, empty message when the URL was simply missing.
                err = "";
                // The proxy is created once and then reused; only a null field triggers a new
                // connection attempt.
                if (myWFPDb == null)
                {
                    opencn();
                }
                if (myWFPDb != null)
                {
                    return true;
                }
            }
            catch (System.Threading.ThreadAbortException eAb)
            {
                // Resetting the field after any failure makes the next call try opencn again
                // rather than reuse a half-built proxy.
                myWFPDb = null;
                err = eAb.Message;
            }
            catch (Exception ee)
            {
                myWFPDb = null;
                // The message concatenates the exception text, its source and the full base
                // exception, so it can be long.
                err = ee.Message + ee.Source + ee.GetBaseException().ToString();
            }
            return false;
        }

        /// <summary>
        /// Does nothing when no proxy exists yet; otherwise aborts the request currently running on
        /// the shared proxy.
        /// </summary>
        public void Abort()
        {
            if (myWFPDb != null)
            {
                myWFPDb.Abort();
            }
        }
        /// <summary>
        /// 释放服务
        /// </summary>
        public void Dispose()
        {
            // Only disposes the proxy; the field keeps its reference.
            if (myWFPDb != null)
            {
                myWFPDb.Dispose();
            }
        }
////**文件管理*////////////////////////
        /// <summary>
        /// 用户上传文件
        /// </summary>
        public string WFP_SYS_UploadNZCA(byte[] FileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            // Every wrapper starts this way: if no proxy can be made, err already holds
            // checkisOpen's message and the method returns its failure value without calling the
            // service.
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //上传成功返回存储路径
                // encryptcode1 is passed as an extra argument on every CA call alongside the
                // caller's signkey; the return value is the stored path on success.
                return myWFPDb.WFP_SYS_UploadNZCA(FileStream, FileName, FileExt, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
            
        }
        /// <summary>
        /// 用户上传加密数据
        /// </summary>
        public string WFP_SYS_UploadCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //上传成功返回存储路径
                // Same flow as WFP_SYS_UploadNZCA, only the service method differs; a null return
                // with an empty err means the service itself returned null.
                return myWFPDb.WFP_SYS_UploadCA(ZipFileStream, FileName, FileExt, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;

        }

        public string WFP_SYS_UploadImageCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //上传成功返回存储路径
                // Same flow for image data.
                return myWFPDb.WFP_SYS_UploadImageCA(ZipFileStream, FileName, FileExt, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;

        }

        public string WFP_SYS_UploadTableCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //上传成功返回存储路径
                // Same flow for table data.
                return myWFPDb.WFP_SYS_UploadTableCA(ZipFileStream, FileName, FileExt, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }

        /// <summary>
        /// 下载压缩文件 
        /// </summary>
        public byte[] WFP_SYS_DownloadCA(string FileName, string Param, string signkey, out string err )
        {   
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //解压原始数据
                // The service returns a zipped payload that DataCtrl.UnzipByte expands before it
                // reaches the caller.
                byte[] Mybyte = myWFPDb.WFP_SYS_DownloadCA(FileName, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
                if (Mybyte != null)
                {
                    return DataCtrl.UnzipByte(Mybyte);
                }
                // A null reply is passed through as null with err still empty, which lets callers
                // tell "nothing returned" from a failure.
                return null;
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }
        /// <summary>
        /// 下载指定文件(加密不压缩)
        /// </summary>
        public byte[] WFP_SYS_DownloadNZCA(string FileName, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //下载文件
                // Unlike WFP_SYS_DownloadCA, the bytes are returned exactly as received, with no
                // unzip step.
                return myWFPDb.WFP_SYS_DownloadNZCA(FileName, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }

        /// <summary>
        /// Returns nothing, so callers can judge success only by err being empty after the call.
        /// </summary>
        public void WFP_SYS_FileToDBStreamCA(string FileName, string TableName, string FieldName, int Objid, string UserName, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return;
            }
            try
            {   //将文件以数据流的方式写入数据库  //更新成功返回空
                myWFPDb.WFP_SYS_FileToDBStreamCA(FileName, TableName, FieldName, Objid, UserName, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
        }
        
        public string WFP_SYS_DBStreamToFileCA(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string signkey,out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //将数据库数据流写入文件
                // The bytes in MydsByte are forwarded unchanged; the service's string reply is
                // returned as is.
                return myWFPDb.WFP_SYS_DBStreamToFileCA(TableName, FieldName, FileName, Objid, UserName, MydsByte, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }

        /// <summary>
        /// 把数据填充到模板并按照文件名格式生成报表(只有WebService模式有效)
        /// 返回查询信息
        /// </summary>
        public string WFP_SYS_ModelToFileCA(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, string Param, string signkey, byte[] MydsByte, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //数据量转为文件生成报表后返回文件名
                // Argument order differs from this method's signature: MydsByte goes before Param
                // in the service call.
                return myWFPDb.WFP_SYS_ModelToFileCA(ModelFileName, TableName, FieldName, FileName, Objid, UserName, MydsByte, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = "WFP_SYS_ModelToFile:" + e.InnerException.Message; } else { err = "WFP_SYS_ModelToFile:" + e.Message; } }
            return null;
        }


        /// <summary>
        /// 从excell导入数据
        /// ds为Excells数据，Param传入工作台ID
        /// </summary>
        public DataSet WFP_SYS_WFInport(byte[] dsdata, string username, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {   //上传导入的数据/获取返回的数据信息／
                // The last two arguments are sent as empty strings rather than encryptcode1 and a
                // signature; the reply is a zipped DataSet.
                Byte[] newds = myWFPDb.WFP_SYS_WFInport(dsdata, username, "", "");//解压数据
                if (newds != null)
                {
                    return DataCtrl.UnzipDataset(newds);
                }
                return null;
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = "WFP_SYS_WFInport:" + e.InnerException.Message; } else { err = "WFP_SYS_WFInport:" + e.Message; } }
            return null;
        }

        /// <summary>
        /// 新版数据查询，支持多行语句
        /// </summary>
        public byte[] WFP_SYS_BytesSQL(byte[] argsBts)
        {
            string err;
            if (!checkisOpen(out err))
            {
                return null;
            }
            // Unlike the other wrappers there is no try/catch, so exceptions from the service
            // reach the caller, and a failed open returns null with its message dropped.
            Byte[] db = myWFPDb.WFP_SYS_BytesCA(argsBts);
            //收到返回信息
            return db;
        }

        /// <summary>
        /// 通用数据操作函数
        /// </summary>
        public DataSet WFP_SYS_ExeWTableCA(string CmdType, string Objname, int TaskID, string Param, string UserName, DataSet updata, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                // The DataSet is sent and received directly, with no zipping on either side.
                return myWFPDb.WFP_SYS_ExeWTableCA(CmdType, Objname, TaskID, Param, UserName, updata, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = "WFP_SYS_ExeWTableCA:" + e.InnerException.Message; } else { err = "WFP_SYS_ExeWTableCA:" + e.Message; } }
            return null;
        }


        /// <summary>
        /// 导出excell
        /// </summary>
        public bool WFP_SYS_BuildExcelCA(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return false;
            }
            try
            { 
                //编码
                string filePath = encryptMeg.Encrypt(FilePath, wfp.Server.WFPWS_DataSource.EncKey1);
                // The file path, file name and user name are each encrypted with a different key;
                // the service receives only the encrypted forms.
                string fileName = encryptMeg.Encrypt(FileName, wfp.Server.WFPWS_DataSource.EncKey2);
                string userany = encryptMeg.Encrypt(UserName, wfp.Server.WFPWS_DataSource.EncKey3);

                // Param and DS are swapped relative to this method's signature; a false result
                // with empty err means the service returned false.
                return myWFPDb.WFP_SYS_BuildExcelCA(WorkAppID, filePath, fileName, Param, DS, userany, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return false;
        }
        public void WFP_SYS_SaveRecordStreamCA(string UserName, int TaskID, string Worktable, string Param, string signkey, byte[] MydsByte, out string err)
        {
            if (!checkisOpen(out err))
            {
                return;
            }
            try
            {

                // Uses EncKey1 for the table name and EncKey3 for the user, the same keys
                // WFP_SYS_BuildExcelCA uses for path and user.
                string WorkTable = encryptMeg.Encrypt(Worktable, wfp.Server.WFPWS_DataSource.EncKey1);
                string userany = encryptMeg.Encrypt(UserName, wfp.Server.WFPWS_DataSource.EncKey3);
                
                myWFPDb.WFP_SYS_SaveRecordStreamCA(userany, TaskID, WorkTable, Param, MydsByte, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);

            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
        }
       /// <summary>
       /// 直接使用WebService接口获取数据关联记录
       /// </summary>
        public DataSet WFP_SYS_GetRecordStreamCA(int TaskID, string WorkTable, string Param, string signkey,out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                // The table name is encrypted with EncKey1 before sending; the reply is a zipped
                // DataSet.
                string Worktable = encryptMeg.Encrypt(WorkTable, wfp.Server.WFPWS_DataSource.EncKey1);
                //解压原始数据
                byte[] newds = myWFPDb.WFP_SYS_GetRecordStreamCA(TaskID, Worktable, Param, wfp.Server.WFPWS_DataSource.encryptcode1, signkey);
                if (newds != null)
                {
                    return DataCtrl.UnzipDataset(newds);
                }
                return null;
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }
////**系统函数*////////////////////////
        /// <summary>
        /// 20130221 客户端验证系统函数
        /// 检查系统是否合乎标准(web端暂无需要验证)
        /// </summary>
        public int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign, out string err)
        {
            // Two distinct failure codes: -300 when no proxy could be made and -1 when the service
            // call throws, so callers can tell setup failures from call failures.
            if (!checkisOpen(out err))
            {
                return -300;
            }
            err = "";
            try
            {
                // No encryptcode1 is added here; the credentials and sign go to the service as
                // given.
                return myWFPDb.WFP_SYS_CheckAC(Nname, Npwd, Nparam, sign);
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return -1;
        }

////**数据管理*////////////////////////
        /// <summary>
        /// 20130129 通用登录算法(WebService默认不验证登录)
        /// </summary>
        public DataSet WFP_SYS_CheckUser(string name, string key1, string key2, string key3, string param, out string err)
        {
                err = "";
                // checkisOpen overwrites the empty err set just above.
                if (!checkisOpen(out err))
                {
                    return null;
                }
                // Each credential is encrypted before sending, and the name uses a different key
                // from the other fields.
                string username = encryptMeg.Encrypt(name, "ENC_KEY_SERVER_PLACEHOLDER");
                string userpwd = encryptMeg.Encrypt(key1, "ENC_KEY_PARAM_PLACEHOLDER");
                string userIP = encryptMeg.Encrypt(key2, "ENC_KEY_NAME_PLACEHOLDER");
                string userMac = encryptMeg.Encrypt(key3, "ENC_KEY_NAME_PLACEHOLDER");
                string Myparam = encryptMeg.Encrypt(param, "ENC_KEY_NAME_PLACEHOLDER");

                //登录验证密钥
                string strKEY1 = string.Format("{0}w{1}f{2}p{3}system", name, key1, key2, key3);
                // The signature is built from the plain, unencrypted values, e.g. name "a", key1
                // "b", key2 "c", key3 "d" give "awbfcpdsystem", which is then encrypted with its
                // own key.
                string sigkey = encryptMeg.Encrypt(strKEY1, "ENC_KEY_SIGN_PLACEHOLDER");

                // The encryption above runs outside the try block, so an exception thrown by
                // encryptMeg.Encrypt reaches the caller instead of landing in err.
                try
                {
                    Byte[] newds = myWFPDb.WFP_SYS_CheckUser(username, userpwd, userIP, userMac, Myparam, sigkey);
                    if (newds != null)
                    {
                        return DataCtrl.UnzipDataset(newds);
                    }
                }
                //出错则返回空
                catch (System.Net.WebException e)
                { err = wfp.Server.WFPWS_DataSource.netError; }
                catch (Exception e)
                { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }

        /// <summary>
        /// 20130129 直接执行sql语句
        /// </summary>
        public DataSet WFP_SYS_ExeWTRunCA(string SqlType, string Param, string WordKey1, string WordKey2, string WordKey3, string UserName, out string err)
        {
            // Here the whole body, encryption included, sits inside the try, so any exception
            // becomes an err message.
            try
            {
                err = "";
                if (!checkisOpen(out err))
                {
                    return null;
                }
                //数据加密
                string WordK1 = encryptMeg.Encrypt(WordKey1, wfp.Server.WFPWS_DataSource.EncKey1);
                string WordK2 = encryptMeg.Encrypt(WordKey2, wfp.Server.WFPWS_DataSource.EncKey2);
                string WordK3 = encryptMeg.Encrypt(WordKey3, wfp.Server.WFPWS_DataSource.EncKey3);
                // The user name and WordKey3 are encrypted with the same key, EncKey3.
                string userany = encryptMeg.Encrypt(UserName, wfp.Server.WFPWS_DataSource.EncKey3);
                //校验密钥
                string strKEY = string.Format("{0}{1}{2}{3}{4}{5}{6}", SqlType, Param, WordKey1, WordKey2, WordKey3, UserName, wfp.Server.WFPWS_DataSource.Sessionkey);
                // The MD5 is taken over the plain arguments joined with no separator and followed
                // by Sessionkey, e.g. "Q","p","a","b","c","u" give "Qpabcu" plus the session key.
                string sigkey = Utility.GetMD5Value(strKEY);
                //执行sql语句
                Byte[] newds = myWFPDb.WFP_SYS_ExeWTRunCA(SqlType, Param, WordK1, WordK2, WordK3, userany, wfp.Server.WFPWS_DataSource.encryptcode1, sigkey);
                //解压数据
                if (newds != null)
                {
                    return DataCtrl.UnzipDataset(newds);
                }
                return null;
            }
            //出错则返回空
            catch (System.Net.WebException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }  
  

////****公共函数区*****/////////////////
        /// <summary>
        /// 20130131获取服务端IP
        /// </summary>
        /// <param name="key1"></param>
        /// <returns></returns>
        public string internal_clientIP(string key1, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try { 
            err = "";
            // key1 is parsed as an integer with 0 as the fallback value passed to
            // Utility.GetIntValue, and that number is sent to the service.
            int the_Spidid = Utility.GetIntValue(key1, 0);
            return myWFPDb.internal_ip(the_Spidid);
            }
            //出错则返回空
            catch (System.Net.Sockets.SocketException e)
            { err = wfp.Server.WFPWS_DataSource.netError; }
            catch (Exception e)
            { if (e.InnerException != null) { err = e.InnerException.Message; } else { err = e.Message; } }
            return null;
        }

        #region IPubDataSource 成员

        /// <summary>
        /// 获取总共内存
        /// </summary>
        public float TotalMemory(bool isCollect, out string err)
        {
            // Always throws, so err is never assigned and callers must catch NotSupportedException
            // when using this data source.
            throw new NotSupportedException();
        }

        #endregion
    }
}
