using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Web;
using System.Text.RegularExpressions;
using System.IO;

using WFPPublic;
using WFPDataSource;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using WFPWS_DataSource = wfp.Server.WFPWS_DataSource;


namespace WFPDataSource
{
    /// <summary>
    /// Holds one normalized address and one lazily created proxy per instance; every request method
    /// goes through the same proxy field.
    /// </summary>
    public class WFPDataRemoting:IPubDataSource, IDisposable
    {
        /// <summary>
        /// The normalized remoting address; an empty value means opencn creates no proxy, so
        /// requests return their failure values.
        /// </summary>
        private string _ServerUrl = "";
        /// <summary>
        /// Cached transparent proxy; null until checkisOpen creates it, and reset to null whenever
        /// ServerUrl is assigned.
        /// </summary>
        private WFPRemoting.WFPWS_DataSource myWFPDb;
        public string ServerUrl
        {
            get { return _ServerUrl; }
            set
            {
                // Dropping the proxy here makes the next request reconnect to the new address
                // instead of the old one.
                myWFPDb = null;
                // A null or empty value is stored as given and skips all the rewriting below.
                _ServerUrl = value;
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    if (value.Length >= 7 && string.Compare(value.Substring(0, 7), "http://", true) == 0)
                    {
                        value = value.Remove(0, 7);
                    }
                    if (value.Length >= 6 && string.Compare(value.Substring(0, 6), "tcp://", true) == 0)
                    {
                        _ServerUrl = value;
                    }
                    else
                    {
                        _ServerUrl = "tcp://" + value;
                    }
                    if (_ServerUrl.IndexOf(":", 6) > 0)
                    {
                        _ServerUrl = _ServerUrl.Substring(0, _ServerUrl.IndexOf(":", 6));
                    }
                    if (_ServerUrl.IndexOf("/", 6) > 0)
                    {
                        _ServerUrl = _ServerUrl.Substring(0, _ServerUrl.IndexOf("/", 6));
                    }
                    if (!_ServerUrl.Remove(0, 6).Contains(":"))
                    {
                        if (_ServerUrl.Substring(_ServerUrl.Length - 1, 1) == "/")
                        {
                            _ServerUrl = _ServerUrl.Remove(_ServerUrl.Length - 1, 1) + getRemotingPort();
                        }
                        else
                        {
                            _ServerUrl = _ServerUrl + getRemotingPort();
                        }

                    }
                    // Returns early without appending the service name when the 21-character name
                    // is found at this position, compared case-insensitively.
                    if (_ServerUrl.Length > 21 && string.Compare(_ServerUrl.Substring(_ServerUrl.Length - 22, 21), "WFPWS_DataSource.asmx", true) == 0)
                    {
                        return;
                    }
                    if (_ServerUrl.Substring(_ServerUrl.Length - 1, 1) == "/")
                    {
                        _ServerUrl = _ServerUrl + "WFPWS_DataSource.asmx";
                    }
                    else
                    {
                        _ServerUrl = _ServerUrl + "/WFPWS_DataSource.asmx";
                    }
                }
            }
        }
        private string getRemotingPort()
        {
            string port = System.Configuration.ConfigurationManager.AppSettings["remotingport"];
            if (string.IsNullOrEmpty(port))
            {
                if (Regex.IsMatch(_ServerUrl, @"tcp://vm\d*") || Regex.IsMatch(_ServerUrl, @"tcp://VM\d*"))
                {
                    port = "30001";
                }
                else
                {
                    port = "8080";
                }
            }
            return string.Format(":{0}", port);
            
        }
        /// <summary>
        /// Serializes the channel check-and-register among threads that use this instance.
        /// </summary>
        private object m_LockObject = new object();
        /// <summary>
        /// Creates the proxy for _ServerUrl, or clears it when no address is set; called only from
        /// checkisOpen.
        /// </summary>
        private void opencn()
        {
            if (!string.IsNullOrEmpty(_ServerUrl))
            {
                lock (m_LockObject)
                {
                    // ChannelServices is process-wide, so a TCP client channel is added only when
                    // no channel of any kind is registered yet.
                    if (ChannelServices.RegisteredChannels.Length == 0)
                    {
                        TcpClientChannel tcpClientChannel = new TcpClientChannel();
                        ChannelServices.RegisterChannel(tcpClientChannel, false);
                    }
                }

                // Activator.GetObject only builds a proxy and does not contact the server, so an
                // unreachable server shows up at the first remote call inside each method's try
                // block.
                myWFPDb = (WFPRemoting.WFPWS_DataSource)Activator.GetObject(typeof(WFPRemoting.WFPWS_DataSource), _ServerUrl);
            }
            else
            {
                myWFPDb = null;
            }
        }

        /// <summary>
        /// 检查是否已经连接数据库
        /// </summary>
        /// <returns>是否已经创建远程对象</returns>
        private bool checkisOpen(out String err)
        {
            // Returns whether a proxy exists after at most one attempt to create it; true does not
            // prove the server is reachable, and err carries the text of any creation failure.
            try
            {
                err = "";
                if (myWFPDb == null)
                {
                    this.opencn();
                }
            }
            catch (ThreadAbortException e)
            {
                // The runtime raises a ThreadAbortException again when this catch block ends, so
                // its message is recorded but the method does not return normally.
                err = e.Message;
            }
            catch (Exception e)
            {
                err = e.Message + e.Source + e.GetBaseException().ToString();
            }
            if (myWFPDb == null)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Does not catch remote exceptions, so they reach the caller; the err text from
        /// checkisOpen is discarded and null means no proxy.
        /// </summary>
        public byte[] WFP_SYS_BytesSQL(byte[] argsBts)
        {
			string err = "";
            if (!checkisOpen(out err))
            {
                return null;
            }
            return myWFPDb.WFP_SYS_BytesCA(argsBts);
        }

        /// <summary>
        /// Returns the server's zipped DataSet unpacked, or null both when the server returns null
        /// (err stays empty) and on failure (err set).
        /// </summary>
        public DataSet WFP_SYS_WFInport(byte[] dsdata, string username, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                byte[] WFInportdata = myWFPDb.WFP_SYS_WFInport(dsdata, username, WFPWS_DataSource.encryptcode1, WFPWS_DataSource.encryptcode2);
                if (WFInportdata != null)
                {
                    return DataCtrl.UnzipDataset(WFInportdata);
                }
                else
                {
                    return null;
                }
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    err = e.InnerException.Message;

                }
                else
                {
                    err = e.Message;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -300 when no proxy exists, -1 when the remote call throws, and otherwise the
        /// server's own result code.
        /// </summary>
        public int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign, out string err)
        {
            if (!checkisOpen(out err))
            {
                return -300;
            }
            err = "";
            try
            {
                return myWFPDb.WFP_SYS_CheckAC(Nname, Npwd, Nparam, sign);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return -1;
        }

        /// <summary>
        /// Builds a quoted parameter string from the keys and runs it as a "select" through
        /// WFP_SYS_ExeWTableCA with a locally computed signature.
        /// </summary>
        public DataSet WFP_SYS_CheckUser(string name, string key1, string key2, string key3, string param, out string err)
        {
            err = "";
            try
            {
                // Single quotes are doubled and a null key2 becomes empty. Example: key1 "ab'c",
                // key2 null, param "X" gives "'WFPPASS','ab''c'[##]'usbkey',''[##]X".
                param = string.Format("'WFPPASS','{0}'[##]'usbkey','{1}'[##]{2}", key1.Replace("'", "''"), (key2 ?? "").Replace("'", "''"), param);
                
                // The signature is the MD5 of the object name, the built param, the user name and
                // the session key, joined with no separators in that order.
                string sign = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", "WFP_SYS_ExeWTSelectSQL"
                                                        , param, name, WFPWS_DataSource.Sessionkey));
                return this.WFP_SYS_ExeWTableCA("select", "WFP_SYS_ExeWTSelectSQL", 0, param, name, null, sign, out err);
            }

            catch (System.Net.WebException ex)
            {
                err = WFPWS_DataSource.netError;
                return null;
            }
            catch (Exception e)
            {
                // This catch also covers a null key1, whose Replace call throws before any remote
                // call is made.
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
                return null;
            }

        }

        /// <summary>
        /// Forwards key1 and returns the server's string, or null with err set on failure.
        /// </summary>
        public string internal_clientIP(string key1, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                err = "";
                return myWFPDb.internal_clientIP(key1);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        #region IDisposable 成员

        public void Abort()
        {
           
        }
        /// <summary>
        /// Only forces a garbage collection; the proxy field and the registered channel are left as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
        }

        #endregion




        /// <summary>
        /// Returns false either when no proxy exists or when the call fails. Note that Param is
        /// passed to the remote method before DS, an order that differs from this method's own
        /// parameters.
        /// </summary>
        public bool WFP_SYS_BuildExcelCA(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return false;
            }
            try
            {
                return myWFPDb.WFP_SYS_BuildExcelCA(WorkAppID, FilePath, FileName, Param, DS, UserName
                   , WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns the server's string result, or null with err set.
        /// </summary>
        public string WFP_SYS_DBStreamToFileCA(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_DBStreamToFileCA(TableName, FieldName, FileName, Objid, UserName, MydsByte, Param
                    , WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// The downloaded bytes arrive zipped and are unpacked with DataCtrl.UnzipByte; a null
        /// reply is returned as null with err empty.
        /// </summary>
        public byte[] WFP_SYS_DownloadCA(string FileName, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                byte[] Downdata = myWFPDb.WFP_SYS_DownloadCA(FileName, Param, WFPWS_DataSource.encryptcode1, signkey);

                if (Downdata != null)
                {
                    return DataCtrl.UnzipByte(Downdata);
                }
                else
                {
                    return null;
                }
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Same request as WFP_SYS_DownloadCA, but the bytes are returned as received, without
        /// unzipping.
        /// </summary>
        public byte[] WFP_SYS_DownloadNZCA(string FileName, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_DownloadNZCA(FileName, Param, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Sends and receives DataSets directly, with no zip step, unlike
        /// WFP_SYS_GetRecordStreamCA; WFP_SYS_CheckUser also goes through here.
        /// </summary>
        public DataSet WFP_SYS_ExeWTableCA(string CmdType, string Objname, int TaskID, string Param, string UserName, DataSet updata
                        , string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_ExeWTableCA(CmdType, Objname, TaskID, Param, UserName, updata, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Returns nothing, so an empty err after the call is the only sign the remote call
        /// completed.
        /// </summary>
        public void WFP_SYS_FileToDBStreamCA(string FileName, string TableName, string FieldName, int Objid, string UserName, string Param
                , string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return;
            }
            try
            {
                myWFPDb.WFP_SYS_FileToDBStreamCA(FileName, TableName, FieldName, Objid, UserName, Param, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
        }

        /// <summary>
        /// The work table name is encrypted with EncKey1 before sending, and the reply is a zipped
        /// DataSet unpacked locally.
        /// </summary>
        public DataSet WFP_SYS_GetRecordStreamCA(int TaskID, string WorkTable, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                string wt = encryptMeg.Encrypt(WorkTable, WFPWS_DataSource.EncKey1);
                byte[] dsdata = myWFPDb.WFP_SYS_GetRecordStreamCA(TaskID, wt, Param, WFPWS_DataSource.encryptcode1, signkey);
                if (dsdata != null)
                {
                    return DataCtrl.UnzipDataset(dsdata);
                }
                else
                {
                    return null;
                }
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// MydsByte is moved ahead of Param in the remote call, unlike this method's own parameter
        /// order.
        /// </summary>
        public string WFP_SYS_ModelToFileCA(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, string Param, string signkey, byte[] MydsByte, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_ModelToFileCA(ModelFileName, TableName, FieldName, FileName, Objid, UserName
                    , MydsByte, Param, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Encrypts the work table with EncKey1 and the user name with EncKey3 before sending;
        /// failures are reported only through err.
        /// </summary>
        public void WFP_SYS_SaveRecordStreamCA(string UserName, int TaskID, string Worktable, string Param, string signkey, byte[] MydsByte, out string err)
        {
            if (!checkisOpen(out err))
            {
                return;
            }
            try
            {
                string wt = encryptMeg.Encrypt(Worktable, WFPWS_DataSource.EncKey1);
                string un = encryptMeg.Encrypt(UserName, WFPWS_DataSource.EncKey3);

                myWFPDb.WFP_SYS_SaveRecordStreamCA(un, TaskID, wt, Param, MydsByte, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
        }

        /// <summary>
        /// Sends the bytes as given and returns the server's string, or null with err set.
        /// </summary>
        public string WFP_SYS_UploadCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_UploadCA(ZipFileStream, FileName, FileExt, Param, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as WFP_SYS_UploadCA, calling the image upload method on the server.
        /// </summary>
        public string WFP_SYS_UploadImageCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_UploadImageCA(ZipFileStream, FileName, FileExt, Param, WFPWS_DataSource.encryptcode1, signkey);
             }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as WFP_SYS_UploadCA, calling the table upload method on the server.
        /// </summary>
        public string WFP_SYS_UploadTableCA(byte[] ZipFileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_UploadTableCA(ZipFileStream, FileName, FileExt, Param, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as WFP_SYS_UploadCA, calling the server method for uploads that are not
        /// zipped.
        /// </summary>
        public string WFP_SYS_UploadNZCA(byte[] FileStream, string FileName, string FileExt, string Param, string signkey, out string err)
        {
            if (!checkisOpen(out err))
            {
                return null;
            }
            try
            {
                return myWFPDb.WFP_SYS_UploadNZCA(FileStream, FileName, FileExt, Param, WFPWS_DataSource.encryptcode1, signkey);
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    err = e.InnerException.Message;
                else
                    err = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Unlike most methods, the proxy check sits inside the try block, so exceptions thrown
        /// while encrypting or calling are also turned into err.
        /// </summary>
        public DataSet WFP_SYS_ExeWTRunCA(string SqlType, string Param, string WordKey1, string WordKey2, string WordKey3, string UserName, out string err)
        {
            err = "";
            try
            {
                if (!checkisOpen(out err))
                {
                    return null;
                }
                // The three word keys use EncKey1, EncKey2 and EncKey3, and the user name shares
                // EncKey3 with the third key.
                string wk1 = encryptMeg.Encrypt(WordKey1, WFPWS_DataSource.EncKey1);
                string wk2 = encryptMeg.Encrypt(WordKey2, WFPWS_DataSource.EncKey2);
                string wk3 = encryptMeg.Encrypt(WordKey3, WFPWS_DataSource.EncKey3);
                string un = encryptMeg.Encrypt(UserName, WFPWS_DataSource.EncKey3);
                // The signature is computed over the plain-text values before encryption, followed
                // by the session key, all joined without separators.
                string sign = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}", SqlType
                                    , Param, WordKey1, WordKey2, WordKey3, UserName, WFPWS_DataSource.Sessionkey));
                byte[] dsdata = myWFPDb.WFP_SYS_ExeWTRunCA(SqlType, Param, wk1, wk2, wk3, un
                    , WFPWS_DataSource.encryptcode1, sign);
                if (dsdata != null)
                {
                    return DataCtrl.UnzipDataset(dsdata);
                }
                else
                {
                    return null;
                }
            }
            catch (SocketException ex)
            {
                err = WFPWS_DataSource.netError;
            }
            catch (System.ArgumentNullException AEx)
            {
                // Handled the same way as the general catch below: the inner exception's message
                // if there is one, otherwise the exception's own message.
                if (AEx.InnerException != null)
                {
                    err = AEx.InnerException.Message;

                }
                else
                {
                    err = AEx.Message;
                }
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    err = e.InnerException.Message;

                }
                else
                {
                    err = e.Message;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 both when no proxy exists and when the call fails. No SocketException case
        /// exists here, so network failures report the raw exception message instead of netError.
        /// </summary>
        public float TotalMemory(bool isCollect, out string err)
        {
            if (!checkisOpen(out err))
            {
                return -1;
            }
            err = "";
            try
            {
                float temp=myWFPDb.TotalMemory(isCollect);
                return temp;
            }
            catch (Exception e)
            {
                err = e.Message;
            }
            return -1;
        }


    }
}
