/*
 * Forwards worksheet queries, file transfers and account calls from the client to a remote data
 * service, over either a web service or a remoting transport. setServerUrl must run first: it
 * stores the address and builds the IPubDataSource that the remote calls go through, and most
 * methods return null or false with an empty err while the address is empty. Worksheet calls flow
 * from the string-parameter wrappers, which parse a "[##]"-separated string into a ParaList, to
 * WFP_SYS_ExeWTSQL. That method stamps client identity through setsysParm, packs an ExeSQLSEArgs
 * into bytes, sends it and decodes the reply into a DataSet. File and stream calls instead send a
 * parameter string from WFPWS_DataSource.getsysParm plus an MD5 key over their arguments and the
 * session key, and most methods report failure through the out err string rather than by throwing.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Management;

using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using WFPDataSource;
using WFPPublic;
using WFPPublic.BytesQuery;

namespace wfp.Server
{
    /// <summary>
    /// Holds the state for one connection: the transport in myPubdata, the stored URL, the DBSwitch
    /// and Login_Usr defaults used by the short overloads, and cached client-identity lookups.
    /// WFP_SYS_BytesSQL_Object reads myPubdata from a separate thread.
    /// </summary>
    public class WFPWS_DataObject
    {
        //对当前连接进行编密,TCP连接时(双方预置密钥)有效,主要用于客户端和服务端连接之间传送的数据的加密
        public string encryptcode1="";

        public string encryptcode2 = "";

        /// <summary>
        /// Parameter text added to worksheet calls in three ways. getsysParm prefixes it, the
        /// WT*DataSet wrappers append it after "[##]", and setsysParm uses its second comma field
        /// as the AGT_TRAD. value when it contains "','".
        /// </summary>
        public string DBSwitch = "";

        /// <summary>
        /// The UserName that the short overloads (WTSelectDataSet, WTInsertDataTable and the like)
        /// pass along with TaskID 0.
        /// </summary>
        public string Login_Usr = "";

        public  string EncKey1="";
        public  string EncKey2="";
        public  string EncKey3 = "";

        /// <summary>
        /// Text put into err by WFP_SYS_BytesSQL when the call throws a WebException, in place of
        /// the exception message.
        /// </summary>
        public   string netError = "\r\n网络连接超时，请尝试如下操作：\r\n  1、重试此操作或重新登录后再试。\r\n  2、若反复重试还无法解决请联系您的网络管理人员检查内网情况。\r\n  3、也可联系技术人员协助您解决网络问题。";

        /// <summary>
        /// Built by setServerUrl and null until that method gets a non-empty URL with linktype 0 or
        /// 1. TotalMemory, internal_clientIP, WFP_SYS_WFInport and the background BytesSQL_Object
        /// worker use it without checking the URL, so they must only be called once a transport
        /// exists.
        /// </summary>
        private IPubDataSource myPubdata;

        private int _linktype;
        private string _serverurl;

        /// <summary>
        /// Url地址
        /// </summary>
        /// <param name="value">web服务地址</param>
        /// <param name="linktype">url类型,0表示webservice,1表示WFPRemoting</param>
        public string setServerUrl(string value, int linktype)
        {
            // Both fields are stored before the check. An empty value therefore clears _serverurl,
            // which makes the guarded methods return early, but any myPubdata from an earlier call
            // stays in place.
            _linktype = linktype;
            _serverurl = value;
            if (!string.IsNullOrEmpty(_serverurl))
            {
                // Linktype 0 builds a WFPWebservice and 1 builds a WFPDataRemoting. Any other
                // value leaves myPubdata as it was, possibly null.
                if (_linktype == 0)
                {
                    WFPWebservice pubService = new WFPWebservice();
                    pubService.ServerUrl = _serverurl;
                    myPubdata = pubService;
                }
                else if (_linktype == 1)
                {
                    WFPDataRemoting pubService = new WFPDataRemoting();
                    pubService.ServerUrl = _serverurl;
                    myPubdata = pubService;
                }
            }
            // Returns the value as stored, not the transport's own ServerUrl.
            return _serverurl;
        }

        /// <summary>
        /// url类型,0表示webservice,1表示WFPRemoting
        /// </summary>
        public int getLinktype()
        {
            return _linktype;
        }

        /// <summary>
        /// 获取WebURL
        /// </summary>
        public string getServerUrl()
        {
            return _serverurl;
        }

        /// <summary>
        /// web服务器端地址
        /// </summary>
        public string ServerUrl
        {
            // Once a transport exists, its ServerUrl is reported. Before that, the raw stored
            // string is returned, which is null if setServerUrl was never called.
            get 
            {
                if (myPubdata == null)
                {
                    return _serverurl;
                }

                return myPubdata.ServerUrl;
            }
        }

        private string _macaddress;
        /// <summary>
        /// 获取本机 MAC地址
        /// </summary>
        public string getMacAddress()
        {
            try
            {
                // The value is cached after the first success. Only the first adapter whose
                // IPEnabled is true is used, in the order WMI returns the adapters.
                if (string.IsNullOrEmpty(_macaddress))
                {
                    using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                    {
                        ManagementObjectCollection moc = mc.GetInstances();
                        foreach (ManagementObject mo in moc)
                        {
                            if ((bool)mo["IPEnabled"])
                            {
                                _macaddress = mo.Properties["MACAddress"].Value.ToString();

                                return _macaddress; 
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the WMI query returns an empty string and leaves the cache
                // unset, so the next call queries again.
                return string.Empty;
            }
            // Reached when the cache was already filled, or when no adapter reports IPEnabled. In
            // the second case _macaddress is still null.
            return _macaddress;
        }

        private string _APPWebIP;
        /// <summary>
        /// 客户端WebIP,尽量不要调用getAppWebIP,屏蔽WFPPublic,用APPWebIP 代替
        /// </summary>
        public string APPWebIP 
        {
            get 
            {
                // Fetched lazily through OSctrl.GetWebIPaddress. A null or empty result is not
                // cached, so every read repeats the lookup until a value comes back.
                if (string.IsNullOrEmpty(_APPWebIP))
                {
                    _APPWebIP = WFPPublic.OSctrl.GetWebIPaddress();
                }

                return _APPWebIP; 
            }
        }

        private string _addresslist;
        /// <summary>
        /// 获取客户端IP ,尽量不要调用GetAddressList,屏蔽WFPPublic,用APPWebIP 代替
        /// </summary>
        public string GetAddressList()
        {
            // Resolves the local host name once and caches the chosen address for later calls.
            if (string.IsNullOrEmpty(_addresslist))
            {
                try
                {
                    IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                    for (int i = 0; i != IpEntry.AddressList.Length; ++i)
                    {
                        if (!IpEntry.AddressList[i].IsIPv6LinkLocal)
                        {
                            _addresslist = IpEntry.AddressList[i].ToString();
                        }
                    }
                }
                catch
                {
                    // A resolution failure returns null without caching. When this value is
                    // formatted into WFPIP, a null shows up as empty text.
                    return null;
                }
            }
            return _addresslist;
        }


        /// <summary>
        /// Prepends client-identity entries to a "[##]"-separated parameter string: WFPIP (web IP,
        /// local IP, MAC), MachineName, WFPSID and last DBSwitch, each added only if the caller's
        /// Param does not already contain it. Each entry is inserted at position 0, so the final
        /// order is DBSwitch, WFPSID, MachineName, WFPIP, then the caller's text. Param must not be
        /// null. Only WFP_Get_LinkAlert calls this.
        /// </summary>
        private string getsysParm(string Param)
        {
            StringBuilder sbParam = new StringBuilder();
            sbParam.Append(Param);
            if (!Param.Contains("'WFPIP'"))
            {
                // If Param starts with "[##]", the entry is inserted without a trailing separator,
                // so exactly one separator sits between it and the rest. For example,
                // "[##]'A','1'" and "'A','1'" both become "'WFPIP','…'[##]'A','1'". The Length > 5
                // test sends a bare "[##]" to the else branch.
                if (Param.Length > 5 && String.Compare(Param.Substring(0, 4), "[##]") == 0)
                {
                    // getIPAddress is tried first, and GetAddressList only runs when it returns
                    // null. Null parts format as empty text, which leaves extra spaces between the
                    // three values.
                    sbParam.Insert(0, string.Format("'WFPIP','{0} {1} {2}'", APPWebIP, WFPWS_DataSource.getIPAddress() ?? GetAddressList(), getMacAddress()));
                }
                else
                {
                    sbParam.Insert(0, string.Format("'WFPIP','{0} {1} {2}'[##]", APPWebIP, WFPWS_DataSource.getIPAddress() ?? GetAddressList(), getMacAddress()));
                }
            }
            ///加上客户端信息
            if (!Param.Contains("'MachineName'"))
            {
                string hostName = string.Empty;
                try
                {
                    hostName = Dns.GetHostName();
                }
                catch
                {
                    ///防止这个过程中未知错误
                }
                // From here on, the prefix test checks the growing builder, not Param. After the
                // first insertion the builder starts with a quote, so later entries take the else
                // branch and carry their own separator. The presence checks still look only at the
                // caller's original Param.
                if (sbParam.ToString().Length > 5 && String.Compare(sbParam.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sbParam.Insert(0, string.Format("'MachineName','{0}'", hostName));
                }
                else
                {
                    sbParam.Insert(0, string.Format("'MachineName','{0}'[##]", hostName));
                }
            }

            if (!Param.Contains("'WFPSID'"))
            {
                string machinecode = string.Empty;
                try
                {
                    ///获取IP+硬盘信息码
                    string hardDisk =WFPPublic.OSctrl.GetHardDiskID();
                    // WFPSID is the GETMD5 of the hard-disk ID with a fixed second argument. If
                    // reading the ID or hashing throws, an empty WFPSID is sent.
                    machinecode = WFPPublic.encryptMeg.GETMD5(hardDisk, "wfpnet");
                }
                catch
                {
                    ///防止这个过程中未知错误
                }
                if (sbParam.ToString().Length > 5 && String.Compare(sbParam.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sbParam.Insert(0, string.Format("'WFPSID','{0}'", machinecode));
                }
                else
                {
                    sbParam.Insert(0, string.Format("'WFPSID','{0}'[##]", machinecode));
                }
            }

            // Skipped when DBSwitch is empty, or when Param already contains DBSwitch immediately
            // followed by "[##]". A copy at the very end of Param, with no separator after it,
            // does not match, so DBSwitch is prefixed again.
            if (!string.IsNullOrEmpty(DBSwitch) &&
                            !Param.Contains(string.Format("{0}[##]", DBSwitch)))
            {
                if (sbParam.ToString().Length > 5 && String.Compare(sbParam.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sbParam.Insert(0, string.Format("{0}", DBSwitch));
                }
                else
                {
                    sbParam.Insert(0, string.Format("{0}[##]", DBSwitch));
                }
            }

            // Collapses a doubled separator. For example, Param "[##]" becomes
            // "'DB…'[##]…'WFPIP','…'[##][##]" and ends as "…'WFPIP','…'[##]".
            return sbParam.ToString().Replace("[##][##]", "[##]");
        }

        /// <summary>
        /// The ParaList counterpart of getsysParm, used by every WFP_SYS_ExeWTSQL and
        /// WFP_SYS_BytesSQL call. It adds entries to the caller's list object itself. A null list
        /// is ignored, and the request then goes out without identity entries.
        /// </summary>
        private void setsysParm(ParaList list)
        {
            if (list == null)
            {
                return;
            }

            // WFPIP is inserted on every call with no presence check, unlike MachineName and
            // WFPSID below.
            list.InsertParameter(0, "WFPIP", string.Format("{0} {1} {2}", APPWebIP, GetAddressList() ?? GetAddressList(), getMacAddress()));
            // For example, DBSwitch "'AGT_TRAD.','X'" splits on commas to "'X'" and becomes X.
            // Because it is inserted at 0 after WFPIP, it ends up first in the list. A value that
            // itself contains a comma is cut at that comma.
            if (DBSwitch.Contains("','"))
            {
                list.InsertParameter(0, "AGT_TRAD.", DBSwitch.Split(',')[1].Replace("'", ""));
            }

            // MachineName and WFPSID are appended at the end, and only when absent, so a caller
            // can supply its own values.
            if (!list.Contains("MachineName"))
            {
                string hostName = string.Empty;
                try
                {
                    hostName = Dns.GetHostName();
                }
                catch
                {
                    ///防止这个过程中未知错误
                }
                list.AddParameter("MachineName", hostName);
            }

            if (!list.Contains("WFPSID"))
            {
                string machinecode = string.Empty;
                try
                {
                    ///获取IP+硬盘信息码
                    string hardDisk = WFPPublic.OSctrl.GetHardDiskID();
                    machinecode = WFPPublic.encryptMeg.GETMD5(hardDisk, "wfpnet");
                }
                catch
                {
                    ///防止这个过程中未知错误
                }
                list.AddParameter("WFPSID", machinecode);
            }
        }

        /// <summary>
        /// 用于简单插入服务器端
        /// </summary>
        /// <param name="argsByte"></param>
        public void WFP_SYS_BytesSQL_Object(byte[] argsByte)
        {
            try
            {
                // Sends the bytes on a new thread and returns at once, giving the caller no result
                // or error. Failures to create or start the thread are swallowed. The thread is a
                // foreground thread, so the process does not exit until the send finishes.
                ParameterizedThreadStart callback = new ParameterizedThreadStart(BytesSQL_Object);
                Thread th = new Thread(callback);
                th.Start(argsByte);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Thread body: casts the argument back to byte[] and forwards it. Any exception goes to
        /// RunLog, using the inner exception's message when there is one.
        /// </summary>
        private void BytesSQL_Object(object args)
        {
            try
            {
                myPubdata.WFP_SYS_BytesSQL((byte[])args);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    RunLog.WriteLog(string.Format("WFPWS_DdataObjects.cs BytesSQL_Object {0}",ex.InnerException.Message));
                }
                else
                {
                    RunLog.WriteLog(string.Format("WFPWS_DdataObjects.cs BytesSQL_Object {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// 获取总内存集用于断线点
        /// </summary> 
        public float TotalMemory(bool isCollect, out string err)
        {
            // Plain pass-through with no URL check.
            return myPubdata.TotalMemory(isCollect, out err);
        }

        public string WFP_Get_LinkAlert(string LinkName, string userName, string Param,
            out string err)
        {
            // Runs the server routine "LinkAlertExp" through WFP_SYS_ExeWTRunCA and returns the
            // first cell of the first table. A null return means a missing URL or LinkName, or an
            // exception. An empty string means a server-reported error or an empty result.
            err = "";

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            if (string.IsNullOrEmpty(LinkName))
            {
                return null;
            }

            ///加上客户端信息
            Param = getsysParm(Param);

            try
            {
                DataSet ds = myPubdata.WFP_SYS_ExeWTRunCA("LinkAlertExp",
                        Param, LinkName, "", "", userName, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    return "";
                }
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0][0].ToString();
                }

                return "";
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
            finally
            {
                // The finally block runs after the return value is chosen but still rewrites the
                // out err. Every non-empty error, whether from the server or an exception,
                // therefore reaches the caller wrapped by Utility.SetError with LinkName and the
                // module name.
                if (!string.IsNullOrEmpty(err))
                {
                    err = WFPPublic.Utility.SetError(LinkName, err, MethodBase.GetCurrentMethod().Module.Name);
                }
            }
        }

        public byte[] WFP_SYS_BytesSQL(RunSqlType type, string Objname, byte[] updt, int TaskID,
            ParaList list, string UserName, out string err)
        {
            // Raw-byte variant: updt is sent as-is and the reply's ResultArray comes back
            // undecoded. Unlike WFP_SYS_ExeWTSQL, it does not test result.Sucess, and it sets err
            // to InfoMessage even on success, so callers must check both the return value and err.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            // Adds identity entries to the caller's list before it is packed into the request.
            setsysParm(list);
            ExeSQLSEArgs args = new ExeSQLSEArgs(type, WorkType.NoSystem, Objname, TaskID, UserName,
                        updt, list, encryptcode1, WFPWS_DataSource.Sessionkey);
            ExeSQLSEResult result = null;
            try
            {
                byte[] rdata = myPubdata.WFP_SYS_BytesSQL(args.ToBytes());
                result = new ExeSQLSEResult();
                // When the reply bytes do not decode, a server InfoMessage, if present, replaces
                // the decoder's own error text.
                if (!result.LoadFromBytes(rdata, out err))
                {
                    if (!string.IsNullOrEmpty(result.InfoMessage))
                    {
                        err = result.InfoMessage;
                    }
                    return null;
                }

                err = result.InfoMessage;

                return result.ResultArray;
            }
            catch (WebException)
            {
                // Network failures become the fixed netError text. Other exceptions are reported
                // with the worksheet name, the message (the inner exception's when there is one)
                // and the parameter list from WFPString.
                err = netError;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    err = string.Format("工作表:{0}\r\n错误信息:{1}\r\n参数列表:{2}", Objname, ex.InnerException.Message, list.WFPString());
                }
                else
                {
                    err = string.Format("工作表:{0}\r\n错误信息:{1}\r\n参数列表:{2}", Objname, ex.Message, list.WFPString());
                }
            }

            return null;
        }
        /// <summary>
        /// 运行工作表(提供接口)
        /// </summary>
        /// <param name="type">0-表示查询;1-表示插入;2-表示修改;3-表示删除</param>
        /// <param name="Objname">工作表名</param>
        /// <param name="UpData">工作表上传数据集,工作表查询条件参数</param>
        /// <param name="TaskID">工作表任务号</param>
        /// <param name="list">参数实体</param>
        /// <param name="UserName">当前用户账户</param>
        /// <param name="err">错误描述</param>
        /// <returns>返回数据集</returns>
        public DataSet WFP_SYS_ExeWTSQL(RunSqlType type, string Objname, DataSet UpData, int TaskID,
            ParaList list, string UserName, out string err)
        {
            // Core path for worksheet calls that carry an upload DataSet. A missing Objname or URL
            // returns null with an empty err, so an empty err alone does not mean success.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            setsysParm(list);
            // UpData is serialized with BytesQuery.QueryDataSet as QueryType.NODataSet, and a null
            // UpData sends no payload. WorkType is fixed to NoSystem here; the other overload
            // takes it from the caller.
            ExeSQLSEArgs args = new ExeSQLSEArgs(type, WorkType.NoSystem, Objname, TaskID, UserName,
                UpData != null ? WFPPublic.BytesQuery.BytesQuery.QueryDataSet((byte)QueryType.NODataSet, UpData) : null, list,
                encryptcode1, WFPWS_DataSource.Sessionkey);
            ExeSQLSEResult result = null;
            try
            {
                byte[] rdata = myPubdata.WFP_SYS_BytesSQL(args.ToBytes());
                result = new ExeSQLSEResult();
                // Three failure stages each return null. Either the reply does not decode (err
                // from LoadFromBytes), the server reports Sucess false (err from InfoMessage), or
                // ResultArray does not parse as a DataSet (err from DataSetParse).
                if (!result.LoadFromBytes(rdata, out err))
                {
                    return null;
                }

                if (!result.Sucess)
                {
                    err = result.InfoMessage;
                    return null;
                }

                using (DataSetParse parse = new DataSetParse())
                {
                    if (!parse.Parse(result.ResultArray, true, ref err))
                    {
                         return null;
                    }

                    // The parsed DataSet is returned from inside the using block, and the parser
                    // is disposed as the method leaves.
                    return parse.DataSet;
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// 运行工作表(提供接口)
        /// </summary>
        public DataSet WFP_SYS_ExeWTSQL(RunSqlType type, string Objname, int TaskID,
             ParaList list, string UserName,  out string err)
        {
            // The same call without upload data. The Select, Insert, Update and Delete string
            // wrappers all end up here.
            return WFP_SYS_ExeWTSQL(type, Objname, null, TaskID, list, UserName, out err);
        }

        public DataSet WFP_SYS_ExeWTSQL(RunSqlType type, WorkType workType, string Objname, int TaskID,
             ParaList list, string UserName, out string err)
        {
            // Differs from the DataSet overload in three ways: WorkType comes from the caller, no
            // upload data is sent, and encryptcode1 comes from WFPWS_DataSource instead of this
            // instance.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            setsysParm(list);
            ExeSQLSEArgs args = new ExeSQLSEArgs(type, workType, Objname, TaskID, UserName,
                null, list, WFPWS_DataSource.encryptcode1, WFPWS_DataSource.Sessionkey);
            ExeSQLSEResult result = null;
            try
            {
                byte[] rdata = myPubdata.WFP_SYS_BytesSQL(args.ToBytes());
                result = new ExeSQLSEResult();
                if (!result.LoadFromBytes(rdata, out err))
                {
                    return null;
                }

                if (!result.Sucess)
                {
                    err = result.InfoMessage;
                    return null;
                }

                using (DataSetParse parse = new DataSetParse())
                {
                    if (!parse.Parse(result.ResultArray, true, ref err))
                    {
                        return null;
                    }

                    return parse.DataSet;
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            return null;
        }

        public DataSet WFP_SYS_ExeWTSelectSQL(string Objname, int TaskID,
                                        string Param, string UserName,  out string err)
        {
            // Parses Param into a new ParaList and runs it as RunSqlType.Select. Any exception
            // from parsing or the call is returned through err. DBSwitch is not added here;
            // WTSelectDataSet does that.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                ParaList list = new ParaList();

                list.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Select, Objname, TaskID, list, UserName,
                   out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            return null;
        }

        /// <summary>
        /// Select 查询(提供接口)
        /// </summary>
        public DataSet WTSelectDataSet(string Objname, int TaskID,
                                        string Param, string UserName,  out string err)
        {
            // Appends "[##]" plus DBSwitch unless Param already holds an entry beginning
            // "[##]'AGT_TRAD.'". Such an entry at the very start of Param, with no separator
            // before it, does not match. For example, "'A','1'" with DBSwitch "'AGT_TRAD.','X'"
            // becomes "'A','1'[##]'AGT_TRAD.','X'". Param must not be null, because this check
            // runs outside any try.
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = string.Format("{0}[##]{1}", Param, DBSwitch);
            }
            return WFP_SYS_ExeWTSelectSQL(Objname, TaskID, Param, UserName, out err);
        }

        public DataSet WTSelectDataSet(string Objname, string Param, out string err)
        {
            // Short form: TaskID 0 and the stored Login_Usr.
            return WTSelectDataSet(Objname, 0, Param, Login_Usr, out err);
        }

        /// <summary>
        /// Select 查询(提供接口)
        /// </summary>
        public DataTable WTSelectDataTable(string Objname, int TaskID,
                        string Param, string UserName, out string err)
        {
            // Calls WFP_SYS_ExeWTSelectSQL directly, so unlike WTSelectDataSet it does not add
            // DBSwitch. It returns the second table, and null when the result has fewer than two
            // tables. The Insert, Update and Delete table forms return the first table instead.
            DataSet ds = WFP_SYS_ExeWTSelectSQL(Objname, TaskID, Param, UserName, out err);
            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }

            return null;
        }

        public DataTable WTSelectDataTable(string Objname, string Param, out string err)
        {
            return WTSelectDataTable(Objname, 0, Param, Login_Usr, out err);
        }


        /// <summary>
        /// Insert 插入(提供接口)
        /// </summary>
        public DataSet WTInsertDataSet(string Objname, int TaskID,
                                        string Param, string UserName,  out string err)
        {
            // Same DBSwitch rule as WTSelectDataSet, applied before an insert. Param must not be
            // null.
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = string.Format("{0}[##]{1}", Param, DBSwitch);
            }
            return WFP_SYS_ExeWTInsertSQL(Objname, TaskID, Param, UserName, out err);
        }


        /// <summary>
        /// Insert 插入(提供接口)
        /// </summary>
        public DataTable WTInsertDataTable(string Objname, int TaskID,
                        string Param, string UserName, out string err)
        {
            // Goes through WTInsertDataSet, so DBSwitch is applied. Returns the first table, or
            // null when there is none.
            DataSet ds = WTInsertDataSet(Objname, TaskID, Param, UserName, out err);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        public DataTable WTInsertDataTable(string Objname, string Param, out string err)
        {
            return WTInsertDataTable(Objname, 0, Param, Login_Usr, out err);
        }

        public DataSet WFP_SYS_ExeWTInsertSQL(string Objname, int TaskID,
                                 string Param, string UserName, out string err)
        {
            // Insert counterpart of WFP_SYS_ExeWTSelectSQL: parses Param and runs it as
            // RunSqlType.Insert, with no DBSwitch handling.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                ParaList list = new ParaList();

                list.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Insert, Objname, TaskID, list, UserName,
                   out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            return null;
        }

        public DataSet WFP_SYS_ExeWTUpdateSQL(string Objname, int TaskID,
                                        string Param, string UserName,  out string err)
        {
            // Update counterpart: parses Param and runs it as RunSqlType.Update, with no DBSwitch
            // handling.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                ParaList list = new ParaList();

                list.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Update, Objname, TaskID, list, UserName,
                   out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            return null;
        }

        public DataSet WTUpdateDataSet(string Objname, int TaskID,
                                        string Param, string UserName,  out string err)
        {
            // Same DBSwitch rule as WTSelectDataSet, applied before an update.
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = string.Format("{0}[##]{1}", Param, DBSwitch);
            }
            return WFP_SYS_ExeWTUpdateSQL(Objname, TaskID, Param, UserName, out err);
        }


        /// <summary>
        /// Update 修改(提供接口)
        /// </summary>
        public DataTable WTUpdateDataTable(string Objname, int TaskID,
                        string Param, string UserName, out string err)
        {
            // Goes through WTUpdateDataSet, so DBSwitch is applied. Returns the first table, or
            // null.
            DataSet ds = WTUpdateDataSet(Objname, TaskID, Param, UserName, out err);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        public DataTable WTUpdateDataTable(string Objname,string Param, out string err)
        {
            return WTUpdateDataTable(Objname, 0, Param, Login_Usr, out err);
        }


        public DataSet WFP_SYS_ExeWTDeleteSQL(string Objname, int TaskID,
                                        string Param, string UserName,  out string err)
        {
            // Delete counterpart: parses Param and runs it as RunSqlType.Delete, with no DBSwitch
            // handling.
            err = "";

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                ParaList list = new ParaList();

                list.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Delete, Objname, TaskID, list, UserName,
                   out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            return null;
        }

        public DataSet WTDeleteDataSet(string Objname, int TaskID,
                                        string Param, string UserName, out string err)
        {
            // Same DBSwitch rule as WTSelectDataSet, applied before a delete.
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = string.Format("{0}[##]{1}", Param, DBSwitch);
            }
            return WFP_SYS_ExeWTDeleteSQL(Objname, TaskID, Param, UserName, out err);
        }

        public DataTable WTDeleteDataTable(string Objname, string Param, out string err)
        {
            return WTDeleteDataTable(Objname, 0, Param, Login_Usr, out err);
        }

        /// <summary>
        /// Delete 删除(提供接口)
        /// </summary>
        public DataTable WTDeleteDataTable(string Objname, int TaskID,
                        string Param, string UserName, out string err)
        {
            // Goes through WTDeleteDataSet, so DBSwitch is applied. Returns the first table, or
            // null.
            DataSet ds = WTDeleteDataSet(Objname, TaskID, Param, UserName, out err);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }
        #region 公共函数
        /// <summary>
        /// web服务端建立Excel
        /// </summary>
        /// <param name="WorkAppID">工作任务ID</param>
        /// <param name="FilePath">Excel文件存储目录</param>
        /// <param name="FileName">Excel文件名</param>
        /// <param name="DS">数据集</param>
        /// <param name="UserName">用户名</param>
        /// <param name="err">错误信息</param>
        /// <returns>返回是否成功</returns>
        public bool WFP_SYS_BuildExcel(int WorkAppID, string FilePath, string FileName, DataSet DS,
            string UserName, out string err)
        {
            // Returns false with an empty err when FileName or the URL is empty.
            err = "";
            if (string.IsNullOrEmpty(FileName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return false;
            }

            try
            {
                // The file and stream methods take strParm and Sessionkey from the static
                // WFPWS_DataSource, not from this instance's getsysParm or DBSwitch.
                string strParm = WFPWS_DataSource.getsysParm("",true);
                string sesskey = string.Format("{0}{1}{2}{3}{4}{5}",
                                                   WorkAppID, FilePath, FileName,
                                                   UserName, strParm, WFPWS_DataSource.Sessionkey);
                // rkey is the MD5 of the arguments, strParm and Sessionkey, joined with no
                // separators in the exact order of the format string above. Reordering or adding a
                // value changes the key sent with the request. The DataSet itself is not part of
                // the key.
                string rkey = Utility.GetMD5Value(sesskey);
                return myPubdata.WFP_SYS_BuildExcelCA(WorkAppID, FilePath, FileName, DS, UserName, strParm, rkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// web服务端数据流保存
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="TaskID">任务号</param>
        /// <param name="Worktable">工作表名</param>  
        /// <param name="MydsByte">数据流</param>
        public void WFP_SYS_SaveRecordStream(string UserName, int TaskID, string Worktable,
            byte[] MydsByte,  out string err)
        {
            // Returns nothing: success shows as an empty err. An empty Worktable or URL also
            // leaves err empty, and nothing is sent.
            err = "";
            if (string.IsNullOrEmpty(Worktable))
            {
                return;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);

                // The key covers UserName, TaskID, Worktable, strParm and Sessionkey in that
                // order. MydsByte is not hashed.
                string meg = string.Format("{0}{1}{2}{3}{4}",UserName, TaskID,
                                                   Worktable, strParm, WFPWS_DataSource.Sessionkey);
                string rkey = Utility.GetMD5Value(meg);
                myPubdata.WFP_SYS_SaveRecordStreamCA(UserName, TaskID, Worktable, strParm, rkey, MydsByte, out err);
            }
            catch (Exception ex)
            {
                err=ex.Message;
            }
        }
        /// <summary>
        /// Web端读取数据流
        /// </summary>
        /// <param name="TaskID">任务号</param>
        /// <param name="WorkTable">工作表名</param>
        public DataSet WFP_SYS_GetRecordStream(int TaskID, string WorkTable, out string err)
        {
            // Returns null with an empty err when WorkTable or the URL is empty. The key covers
            // TaskID, WorkTable, strParm and Sessionkey.
            err = "";
            if (string.IsNullOrEmpty(WorkTable))
            {
                return null;
            }

            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);

                string meg = string.Format("{0}{1}{2}{3}",TaskID,
                                                   WorkTable, strParm,
                                                   WFPWS_DataSource.Sessionkey);
                string rkey = Utility.GetMD5Value(meg);
                return myPubdata.WFP_SYS_GetRecordStreamCA(TaskID, WorkTable, strParm, rkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// web服务端上传zip压缩文件
        /// </summary>
        public string WFP_SYS_UploadNZ(byte[] FileStream, string FileName, string FileExt, out string err)
        {
            // No FileName check is made, so an empty name is still sent. The key covers FileName
            // and FileExt but not the file bytes.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);

                string srkey = WFPPublic.Utility.GetMD5Value(string.Format("{0}{1}{2}{3}",FileName, FileExt, strParm, WFPWS_DataSource.Sessionkey));
                return myPubdata.WFP_SYS_UploadNZCA(FileStream, FileName, FileExt, strParm, srkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// web服务端上传文件
        /// </summary>
        public string WFP_SYS_UploadTable(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            // Builds the same key as WFP_SYS_UploadNZ and differs only in the remote method it
            // calls.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                string srkey = WFPPublic.Utility.GetMD5Value(string.Format("{0}{1}{2}{3}",
                    FileName, FileExt, strParm, WFPWS_DataSource.Sessionkey));
                return myPubdata.WFP_SYS_UploadTableCA(ZipFileStream, FileName, FileExt, strParm, srkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// web服务端上传文件
        /// </summary>
        public string WFP_SYS_Upload(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            // Same key and flow as WFP_SYS_UploadTable, but goes to the remote WFP_SYS_UploadCA.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                string srkey = WFPPublic.Utility.GetMD5Value(string.Format("{0}{1}{2}{3}",
                    FileName, FileExt, strParm, WFPWS_DataSource.Sessionkey));
                return myPubdata.WFP_SYS_UploadCA(ZipFileStream, FileName, FileExt, strParm, srkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// web服务端上传图片
        /// </summary>
        public string WFP_SYS_UploadImage(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            // Same key and flow as the other upload methods, but goes to the remote
            // WFP_SYS_UploadImageCA.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                string srkey = WFPPublic.Utility.GetMD5Value(string.Format("{0}{1}{2}{3}",
                    FileName, FileExt, strParm, WFPWS_DataSource.Sessionkey));
                return myPubdata.WFP_SYS_UploadImageCA(ZipFileStream, FileName, FileExt, strParm, srkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// web服务端下载文件
        /// </summary>
        public byte[] WFP_SYS_Download(string FileName, out string err)
        {
            // The key covers only FileName, strParm and Sessionkey. A null return means either a
            // missing URL or a failure, so check err to tell them apart.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                string sesskey = Utility.GetMD5Value(string.Format("{0}{1}{2}", FileName,
                                                strParm, WFPWS_DataSource.Sessionkey));
                return myPubdata.WFP_SYS_DownloadCA(FileName, strParm, sesskey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// web服务端下载文件
        /// </summary>
        public byte[] WFP_SYS_DownloadNZ(string FileName, out string err)
        {
            // Same key as WFP_SYS_Download, but calls the remote WFP_SYS_DownloadNZCA.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                string sesskey = Utility.GetMD5Value(string.Format("{0}{1}{2}", FileName,
                                                strParm, WFPWS_DataSource.Sessionkey));
                return myPubdata.WFP_SYS_DownloadNZCA(FileName, strParm, sesskey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }



        public void WFP_SYS_FileToDBStream(string FileName, string TableName, string FieldName, int Objid,
            string UserName, out string err)
        {
            // Returns nothing: success shows as an empty err. The key order is FileName,
            // TableName, FieldName, Objid, UserName, then strParm and Sessionkey.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                string regcode = string.Format("{0}{1}{2}{3}{4}{5}{6}", FileName, TableName,
                    FieldName, Objid, UserName, strParm, WFPWS_DataSource.Sessionkey);
                string rkey = Utility.GetMD5Value(regcode);
                myPubdata.WFP_SYS_FileToDBStreamCA(FileName, TableName, FieldName, Objid, UserName, strParm, rkey, out err);
            }
            catch (Exception ex)
            {
                err=ex.Message;
            }
        }

        public string WFP_SYS_DBStreamToFile(string TableName, string FieldName, string FileName,
                int Objid, string UserName, byte[] MydsByte, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                // The key puts FileName before FieldName, while the remote call receives
                // TableName, FieldName, FileName. The key follows the format string, not the
                // argument order, and MydsByte is not hashed.
                string regcode = string.Format("{0}{1}{2}{3}{4}{5}{6}",
                                                TableName, FileName, FieldName, Objid,
                                                UserName, strParm, WFPWS_DataSource.Sessionkey);
                string rkey = Utility.GetMD5Value(regcode);
                return myPubdata.WFP_SYS_DBStreamToFileCA(TableName, FieldName, FileName, Objid,
                             UserName, MydsByte, strParm, rkey, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        public DataSet WFP_SYS_ExeWTSelectSQLOut(string Objname, int TaskID, string Param, string UserName,
            DataSet updata, out string err)
        {
            // The URL is checked before Objname. Both cases return null with an empty err.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }

            // updata is passed to DataCtrl.ZipDataset, whose return value is not used. The same
            // DataSet instance is then handed to WFP_SYS_ExeWTSQL, which serializes it as upload
            // data.
            if (updata != null)
            {
                WFPPublic.DataCtrl.ZipDataset(updata);
            }

            try
            {
                ParaList list = new ParaList();

                list.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Select, Objname, updata, TaskID,
                            list, UserName, out err);
            }
            catch (Exception ex)
            {

                err = ex.Message;
                return null;
            }
        }

        public string WFP_SYS_ModelToFile(string ModelFileName, string TableName, string FieldName,
                                    string FileName, int Objid, string UserName, byte[] MydsByte, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                string strParm = WFPWS_DataSource.getsysParm("", true);
                // The key order is ModelFileName, TableName, FileName, FieldName, Objid, UserName,
                // strParm, Sessionkey. MydsByte is sent after rkey in the remote call but is not
                // hashed.
                string regcode = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                                                ModelFileName,
                                                TableName, FileName, FieldName, Objid,
                                                UserName, strParm, WFPWS_DataSource.Sessionkey);
                string rkey = Utility.GetMD5Value(regcode);
                return myPubdata.WFP_SYS_ModelToFileCA(ModelFileName, TableName, FieldName,
                                                FileName, Objid, UserName,
                                                strParm, rkey, MydsByte, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        public DataSet WFP_SYS_CheckUser(string name,
                string key1, string key2, string key3,
               string param, out string err)
        {
            // Forwards the three keys and param unchanged, adding no identity entries or MD5 key.
            // Returns null with an empty err when the URL is empty.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }

            try
            {
                return myPubdata.WFP_SYS_CheckUser(name, key1, key2, key3, param, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        public DataSet WFP_SYS_WFInport(byte[] dsdata, string username, out string err)
        {
            err = "";
            // A null dsdata returns null with an empty err. The URL is not checked, so a transport
            // must already exist.
            if (dsdata == null)
            {
                return null;
            }

            try
            {
                return myPubdata.WFP_SYS_WFInport(dsdata, username, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        public string internal_clientIP(string key1, out string err)
        {
             // Forwards directly, with no URL or transport check.
             err = "";
             return myPubdata.internal_clientIP(key1, out err);
        }

        

        #endregion
        public void Abort()
        {
            // Does nothing before setServerUrl has built a transport.
            if (myPubdata != null)
            {
                myPubdata.Abort();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // The class declares no interface, so this is an ordinary method. A using statement
            // will not call it, and callers must call it themselves.
            if (myPubdata != null)
            {
                myPubdata.Dispose();
            }
        }
    }
}
