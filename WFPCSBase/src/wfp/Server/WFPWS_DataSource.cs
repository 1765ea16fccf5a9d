/*
 * Client-side gateway that sends worksheet requests and file operations to a remote data service
 * and returns their results as byte arrays, DataSets, tables or strings. setServerUrl must run
 * first: it stores the address and creates the shared IPubDataSource, and every wrapper returns
 * early while that address is empty. Each request is enriched with client environment values:
 * setsysParm adds them to a ParaList, and getsysParm prefixes them to a "[##]"-separated string.
 * The ParaList path serializes an ExeSQLSEArgs, sends it through WFP_SYS_BytesSQL, and parses the
 * reply. The file and stream calls send an MD5 code built over their arguments, the environment
 * string and the session key. WFP_SYS_UserLogin stores the Sessionkey and DBSwitch values that
 * later calls reuse.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Data;
using System.Windows.Forms;
using System.Management;
using System.Net.Sockets;
using System.IO;
using WFPPublic;
using WFPPublic.BytesQuery;
using WFPDataSource;


namespace wfp.Server
{
    /// <summary>
    /// Holds all connection state in static fields, so every caller in the process shares one
    /// server address, one session key and one data source.
    /// </summary>
    public class WFPWS_DataSource
    {
        /// <summary>
        /// Passed into every ExeSQLSEArgs built by the ParaList request path.
        /// </summary>
        public static string encryptcode1 = ""; //本地端方加密方法
        public static string encryptcode2 = ""; //服务端加密方法
        /// <summary>
        /// Empty until a successful login reads a sessionkey column. It is then included in each
        /// ExeSQLSEArgs and in every MD5 code built for the file and stream calls.
        /// </summary>
        private static string sessionkey = ""; //服务端授权密钥
        /// <summary>
        /// Set by WFP_SYS_UserLogin. getsysParm prefixes it to parameter strings, the WT*DataSet
        /// wrappers append it, and setsysParm splits it into an AGT_TRAD. parameter when it
        /// contains "','".
        /// </summary>
        public static string DBSwitch = "";      //数据库转换符
        /// <summary>
        /// Used as the wfpuser value in getsysParm and as the default user for the short WT*
        /// overloads.
        /// </summary>
        public static string Login_Usr = "";    //用户名
        public static string EncKey1 = "";
        public static string EncKey2 = "";
        public static string EncKey3 = "";
        /// <summary>
        /// Returned as err by WFP_SYS_BytesSQL when the transport throws a WebException.
        /// </summary>
        public static string netError = "\r\n网络连接超时，请尝试如下操作：\r\n  1、重试此操作或重新登录后再试。\r\n  2、若反复重试还无法解决请联系您的网络管理人员检查内网情况。\r\n  3、也可联系技术人员协助您解决网络问题。";
        /// <summary>
        /// Null until setServerUrl receives a non-empty address with link type 0 or 1. Most
        /// wrappers call it after checking only _serverurl.
        /// </summary>
        private static IPubDataSource myPubdata=null;
        /// <summary>
        /// Only the values 0 and 1 create a data source in setServerUrl.
        /// </summary>
        private static int _linktype;  //0:WS  1:Remoting 
        private static string _serverurl;
        private static string _macaddress;
        //异步通信标记
        private static int _isAsyServer=0;
        private static string _servname;
        /// <summary>
        /// Secondary target that receives a copy of every request buffer once OpenAsyServer has
        /// run.
        /// </summary>
        private static WFPWS_DataObject myDataObject;

        ///<summary>
        ///返回授权码
        ///<summary>
        public static string Sessionkey
        {
            // Returns the stored key. Callers use it to check whether a login has produced one
            // yet.
            get
            {
                return WFPWS_DataSource.sessionkey;
            }
            set
            {
                // When the same value is assigned again, the setter returns early and leaves the
                // field unchanged.
                if (WFPWS_DataSource.sessionkey == value)
                {
                    return;
                }
                
                WFPWS_DataSource.sessionkey = value;
            }
        }
        ///<summary>
        ///初始化连接
        ///<summary>
        public static string setServerUrl(string value,int linktype)
        {
            // The address and link type are stored even when no data source is created, so
            // getServerUrl and getLinktype reflect the last call.
            _linktype = linktype;
            _serverurl = value;
            // An empty address creates nothing and leaves any earlier myPubdata in place. Because
            // _serverurl is now empty, the later guards return null before that source is used.
            if (!string.IsNullOrEmpty(_serverurl))
            {
                // A linktype other than 0 or 1 also leaves the previous myPubdata untouched, while
                // _serverurl already holds the new address.
                if (_linktype == 0)
                {
                    WFPDataSource.WFPWebservice ws = new WFPDataSource.WFPWebservice();
                    ws.ServerUrl = _serverurl;
                    myPubdata = ws;
                }
                else if (_linktype == 1)
                {
                    WFPDataSource.WFPDataRemoting remoting = new WFPDataSource.WFPDataRemoting();
                    remoting.ServerUrl = _serverurl;
                    myPubdata = remoting;
                }
            }
            return _serverurl;
        }
        /// <summary>
        /// Returns the linktype last passed to setServerUrl, whether or not a data source was built
        /// for it.
        /// </summary>
        public static int getLinktype()
        {
            return _linktype;
        }
        public static string getServerUrl()
        {
            return _serverurl;
        }

        ///<summary>
        ///返回当前连接服务器地址
        ///<summary>
        public static string ServerUrl
        {
            get
            {
                // Before any data source exists, this property falls back to the raw address
                // stored by setServerUrl.
                if (myPubdata == null)
                {
                    return _serverurl;
                }
                return myPubdata.ServerUrl;
            }
        }

        ///<summary>
        ///打开异步通信服务器端
        ///<summary>
        public static void OpenAsyServer(string servname)
        {
            // An empty servname makes the call do nothing, so no mirroring is enabled.
            if (!string.IsNullOrEmpty(servname))
            {
                // A new object replaces any earlier one, so only the last server opened receives
                // mirrored buffers.
                myDataObject = new WFPWS_DataObject();
                // Both codes are produced by encryptMeg.Encrypt with the same key argument.
                myDataObject.encryptcode1 = encryptMeg.Encrypt("<CLIENT_CODE_1>", "<CODE_KEY>");
                myDataObject.encryptcode2 = encryptMeg.Encrypt("<CLIENT_CODE_2>", "<CODE_KEY>");
                myDataObject.EncKey1 = "<ENC_KEY_1>";
                myDataObject.EncKey2 = "<ENC_KEY_2>";
                myDataObject.EncKey3 = "<ENC_KEY_3>";
                // The mirror always uses link type 0, whatever type the main connection uses.
                myDataObject.setServerUrl(servname, 0);
                // DBSwitch and Login_Usr are assigned at this moment. Calling this after login
                // gives the mirror the values that login set.
                myDataObject.DBSwitch = DBSwitch;
                myDataObject.Login_Usr = Login_Usr;
                // _isAsyServer and _servname are written here, and nothing else in this class
                // reads them.
                _isAsyServer = 1;
                _servname = servname;
            }
        }
        /// <summary>
        /// Returns the MAC of the first IP-enabled adapter reported by WMI and caches it for later
        /// calls.
        /// </summary>
        public static string getMacAddress()
        {
            try
            {
                // A cached value skips the WMI query entirely. Until a value is found, every call
                // queries again.
                if (string.IsNullOrEmpty(_macaddress))
                {
                    using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                    {
                        //获取计算机On的网络设备
                        foreach (ManagementObject mo in mc.GetInstances())
                        {
                            //判断网络设备是否启用
                            if ((bool)mo["IPEnabled"] == true)
                            {
                                // The first enabled adapter wins, and the loop returns immediately
                                // after caching its MAC.
                                _macaddress = mo.Properties["MACAddress"].Value.ToString();
                                return _macaddress;
                            }
                        }
                    }
                }

            }
            catch
            {
                // Any failure, including a missing IPEnabled value that breaks the bool cast,
                // yields an empty string without caching it.
                return string.Empty;
            }
            // Reached when the cache was already set, or when no adapter is IP-enabled; in that
            // case nothing was cached and the field's current value is returned.
            return _macaddress;
        }

        static string _APPWebIP;
        /// <summary>
        /// Lazily filled from OSctrl.GetWebIPaddress. While the result is empty, every access asks
        /// again.
        /// </summary>
        public static string APPWebIP
        {
            get
            {
                // An empty result is not treated as cached, so a failed lookup is retried on the
                // next read.
                if (string.IsNullOrEmpty(_APPWebIP))
                {
                    _APPWebIP = OSctrl.GetWebIPaddress();
                }
                return _APPWebIP;
            }
        }

        private static string _addresslist;
        /// <summary>
        /// Returns a cached local address chosen from the DNS host entry. It returns null on
        /// failure and is used as the fallback when getIPAddress finds nothing.
        /// </summary>
        public static string GetAddressList()
        {
            if (string.IsNullOrEmpty(_addresslist))
            {
                try
                {
                    IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                    // The loop keeps overwriting _addresslist, so the last qualifying entry wins.
                    // For a list holding one link-local IPv6 entry followed by two IPv4 entries,
                    // the second IPv4 entry is kept.
                    for (int i = 0; i != IpEntry.AddressList.Length; i++)
                    {
                        // IPv4 entries also pass this test, because IsIPv6LinkLocal is false for
                        // them.
                        if (IpEntry.AddressList[i].IsIPv6LinkLocal == false)
                        {
                            _addresslist = IpEntry.AddressList[i].ToString();
                        }
                    }
                }
                catch
                {
                    // The failure is not cached, so the next call repeats the DNS lookup.
                    return null;
                }
            }
            return _addresslist;
        }

        /// <summary>
        /// Queries WMI on every call, with no cache, and returns the first address of the first
        /// enabled adapter that reports any.
        /// </summary>
        internal static string getIPAddress()
        {
            try
            {
                // The WHERE clause leaves out disabled adapters, so the loop sees only IP-enabled
                // ones.
                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE");

                using (ManagementObjectCollection queryCollection = query.Get())
                {
                    foreach (ManagementObject mo in queryCollection)
                    {
                        // IPAddress is read as a string array. An adapter without addresses gives
                        // null here and is skipped.
                        string[] ipAddress = mo["IPAddress"] as string[];
                        if (ipAddress != null && ipAddress.Length > 0)
                        {
                            // Index 0 is whatever WMI lists first for that adapter, which can be
                            // IPv4 or IPv6.
                            return ipAddress[0];
                        }
                    }
                } 
            }
            catch (Exception)
            {
                // Returning null lets callers fall back with ?? GetAddressList().
                return null;
            }

            return null;
        }

        //组合服务器端环境变量
        internal static string getsysParm(string Param, bool isuser)
        {
            // Builds the result by inserting each environment segment at position 0. The segment
            // added last ends up first, giving the order ClientName, ClientVar, DBSwitch, WFPSID,
            // MachineName, WFPIP, wfpuser, then Param.
            StringBuilder sysparmStr = new StringBuilder();
            sysparmStr.Append(Param);
            // Only the isuser overload adds wfpuser. The single-argument overload passes false.
            if (isuser)
            {
                // A caller-supplied 'wfpuser' pair is kept and not duplicated. The WFPIP check
                // below also tests the original Param, not the growing builder.
                if (!Param.Contains("'wfpuser'"))
                {
                    // When the text already starts with "[##]", the new segment is inserted
                    // without its own trailing separator, so no empty field appears. The separator
                    // is still added when Param is exactly "[##]" because of the length test.
                    if (Param.Length > 5 && string.Compare(Param.Substring(0, 4), "[##]") == 0)
                    {
                        sysparmStr.Insert(0, string.Format("'wfpuser','{0}'", Login_Usr));
                    }
                    else
                    {
                        sysparmStr.Insert(0, string.Format("'wfpuser','{0}'[##]", Login_Usr));
                    }
                }
            }
            //WFPIP
            if (!Param.Contains("'WFPIP'"))
            {
                // Tested against the original Param. For Param "'a','1'" with isuser true, the
                // wfpuser segment has already been inserted, yet this test still sees no leading
                // "[##]" and appends one after WFPIP.
                if (Param.Length > 5 && string.Compare(Param.Substring(0, 4), "[##]") == 0)
                {
                    // The WFPIP value joins the web IP, the local IP (WMI first, then the DNS
                    // fallback) and the MAC, separated by single spaces.
                    sysparmStr.Insert(0, string.Format("'WFPIP','{0} {1} {2}'", APPWebIP, (getIPAddress() ?? GetAddressList()), getMacAddress()));
                }
                else
                {
                    sysparmStr.Insert(0, string.Format("'WFPIP','{0} {1} {2}'[##]", APPWebIP, (getIPAddress() ?? GetAddressList()), getMacAddress()));
                }
            }

            //MachineName
            if (!Param.Contains("'MachineName'"))
            {
                // A failed host-name lookup leaves the machine name empty instead of aborting the
                // request.
                string MachineName = string.Empty;
                try
                {
                    MachineName = Dns.GetHostName();
                }
                catch
                {
                }
                // From here on, the leading-separator test reads the builder's current text
                // instead of Param, because earlier inserts have changed the start.
                if (sysparmStr.ToString().Length > 5 && string.Compare(sysparmStr.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sysparmStr.Insert(0, string.Format("'MachineName','{0}'", MachineName));
                }
                else
                {
                    sysparmStr.Insert(0, string.Format("'MachineName','{0}'[##]", MachineName));
                }
            }
            //WFPSID
            if (!Param.Contains("'WFPSID'"))
            {
                // Stays empty if reading the disk ID or hashing it throws.
                string wfpsid = string.Empty;
                try
                {
                    string hardkey = OSctrl.GetHardDiskID();
                    // Derives a stable machine identifier by hashing the hard disk ID with
                    // encryptMeg.GETMD5.
                    wfpsid = encryptMeg.GETMD5(hardkey, "wfpnet");
                }
                catch
                {
                }
                if (sysparmStr.ToString().Length > 5 && string.Compare(sysparmStr.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sysparmStr.Insert(0, string.Format("'WFPSID','{0}'", wfpsid));
                }
                else
                {
                    sysparmStr.Insert(0, string.Format("'WFPSID','{0}'[##]", wfpsid));
                }
            }
            // Without a DBSwitch from login, this segment is skipped.
            if (!string.IsNullOrEmpty(DBSwitch))
            {
                // Skips the prefix when Param already contains DBSwitch followed by a separator. A
                // DBSwitch placed at the very end without "[##]" does not match.
                if (!Param.Contains(string.Format("{0}[##]", DBSwitch)))
                {
                    if (sysparmStr.ToString().Length > 5 && string.Compare(sysparmStr.ToString().Substring(0, 4), "[##]") == 0)
                    {
                        // DBSwitch is inserted as raw text, so it must already be in the quoted
                        // name,value form used by the other segments.
                        sysparmStr.Insert(0, string.Format("{0}", DBSwitch));
                    }
                    else
                    {
                        sysparmStr.Insert(0, string.Format("{0}[##]", DBSwitch));
                    }
                }
            }

            // The condition tests a non-empty literal, so this segment is inserted on every call.
            if (!string.IsNullOrEmpty("ClientVar"))
            {
                if (sysparmStr.ToString().Length > 5 && string.Compare(sysparmStr.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sysparmStr.Insert(0, string.Format("'ClientVar','{0}'", Application.ProductVersion));
                }
                else
                {
                    sysparmStr.Insert(0, string.Format("'ClientVar','{0}'[##]", Application.ProductVersion));
                }
            }

            // Like the ClientVar block, this runs on every call, whatever Param holds.
            if (!string.IsNullOrEmpty("ClientName"))
            {
                if (sysparmStr.ToString().Length > 5 && string.Compare(sysparmStr.ToString().Substring(0, 4), "[##]") == 0)
                {
                    sysparmStr.Insert(0, string.Format("'ClientName','{0}'", Application.ProductName));
                }
                else
                {
                    sysparmStr.Insert(0, string.Format("'ClientName','{0}'[##]", Application.ProductName));
                }
            }

            // Collapses doubled separators left by the inserts. An empty Param therefore ends with
            // a single trailing "[##]".
            return sysparmStr.ToString().Replace("[##][##]", "[##]");
        }
        /// <summary>
        /// Adds environment values without the wfpuser pair.
        /// </summary>
        internal static string getsysParm(string Param)
        {
            return getsysParm(Param, false);
        }
        /// <summary>
        /// Adds the client environment to a ParaList. WFPIP and AGT_TRAD. are inserted at the
        /// front; ClientVar, ClientName, MachineName and WFPSID are appended only when missing.
        /// </summary>
        private static void setsysParm(ParaList list)
        {
            // A list created here is local only. The request methods pass a non-null list, so
            // their own list is the one that gets filled.
            if ((list == null))
            {
                list = new ParaList();
            }

            //WFP+
            list.InsertParameter(0, "WFPIP", string.Format("{0} {1} {2}", APPWebIP, (getIPAddress() ?? GetAddressList()), getMacAddress()));

            // Uses the quoted-pair form of DBSwitch. A value with no "','" adds no AGT_TRAD.
            // parameter.
            if (DBSwitch.Contains("','"))
            {
                // Splits on commas and takes the second piece with its quotes removed. A DBSwitch
                // of 'x','y' gives y.
                list.InsertParameter(0, "AGT_TRAD.", DBSwitch.Split(',')[1].Replace("'", ""));
            }

            // Values the caller already placed in the list take precedence over these defaults.
            if (!list.Contains("ClientVar"))
            {
                list.AddParameter("ClientVar", Application.ProductVersion);
            }

            if (!list.Contains("ClientName"))
            {
                list.AddParameter("ClientName", Application.ProductName);
            }
            // The same empty-on-failure host-name lookup as in getsysParm.
            if (!list.Contains("MachineName"))
            {
                string MachineName = string.Empty;
                try
                {
                    MachineName = Dns.GetHostName();
                }
                catch
                {
                }
                list.AddParameter("MachineName", MachineName);
            }
            // WFPSID is computed the same way as in getsysParm, so both request forms send the
            // same identifier for a machine.
            if (!list.Contains("WFPSID"))
            {
                string wfpsid = string.Empty;
                try
                {
                    string hardkey = OSctrl.GetHardDiskID();
                    wfpsid = encryptMeg.GETMD5(hardkey, "wfpnet");
                }
                catch
                {
                }
                list.AddParameter("WFPSID", wfpsid);
            }
        }

        /// <summary>
        /// Same as the full overload with WorkType.NULL.
        /// </summary>
        public static byte[] WFP_SYS_BytesSQL(RunSqlType type, string Objname, byte[] updt, int TaskID, ParaList list, string UserName, out string err)
        {
            return WFP_SYS_BytesSQL(type,WorkType.NULL,Objname, updt, TaskID, list, UserName, out err);
        }
        /// <summary>
        /// 支持指定WorkType
        /// </summary>
        public static byte[] WFP_SYS_BytesSQL(RunSqlType type, WorkType workType, string Objname, byte[] updt, int TaskID, ParaList list, string UserName, out string err)
        {
            // err is cleared first. The two guards below return null with an empty err, so callers
            // cannot tell a missing object name or server from an empty result by err alone.
            err = "";
            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            if ((list == null))
            {
                list = new ParaList();
            }
            //组合服务器环境参数
            setsysParm(list);

            // The request carries encryptcode1 and the current session key. Before login, the key
            // is empty.
            ExeSQLSEArgs args= new ExeSQLSEArgs(type, workType, Objname, TaskID, UserName, updt, list, encryptcode1, sessionkey);
            ExeSQLSEResult result = null;

            // Serialized outside the try so the finally block can forward the same bytes to the
            // mirror even when sending fails.
            byte[] buffer=args.ToBytes();
            try
            {
                // Throws if no data source was ever created, and the generic catch below turns
                // that into err.
                byte[] bytes = myPubdata.WFP_SYS_BytesSQL(buffer);


                result = new ExeSQLSEResult();

                // The parse error from LoadFromBytes is kept unless the server also supplied an
                // InfoMessage, which then replaces it.
                if (!result.LoadFromBytes(bytes, out err))
                {
                    // Unlike WFP_SYS_ExeWTSQL, this path does not check result.Sucess. A reply
                    // that parses is returned as ResultArray with InfoMessage in err.
                    if (!string.IsNullOrEmpty(result.InfoMessage))
                    {
                        err = result.InfoMessage;
                    }

                    return null;
                }
                
                // On success err carries the server's InfoMessage, which may be informational
                // rather than an error.
                err = result.InfoMessage;
                return result.ResultArray;
            }
            catch (System.Net.WebException)
            {
                // Only WebException maps to the fixed network-timeout text. Every other failure
                // gets the detailed format below.
                err = WFPWS_DataSource.netError;
            }
            catch (Exception e)
            {
                // Prefers the inner exception's message, because wrappers such as
                // TargetInvocationException carry the real cause there. The text includes the
                // worksheet name and the serialized parameter list.
                if (e.InnerException != null)
                {
                    err = string.Format("工作表:{0}\r\n错误信息:{1}\r\n参数列表:{2}", Objname, e.InnerException.Message, list.WFPString());
                }
                else
                {
                    err = string.Format("工作表:{0}\r\n错误信息:{1}\r\n参数列表:{2}", Objname, e.Message, list.WFPString());
                }
            }
            finally
            {
                // Runs on success, failure and early return alike, so the mirror receives every
                // request that was serialized.
                if (myDataObject != null)
                {
                    myDataObject.WFP_SYS_BytesSQL_Object(buffer);
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the full overload, with no uploaded DataSet.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSQL(RunSqlType type, WorkType workType, string Objname, int TaskID, ParaList list, string UserName, out string err)
        {
            return WFP_SYS_ExeWTSQL(type, workType, Objname, null, TaskID, list, UserName, out err);
        }

        /// <summary>
        /// Uses WorkType.NULL and no uploaded DataSet on the shared connection.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSQL(RunSqlType type, string Objname, int TaskID, ParaList list, string UserName, out string err)
        {
            return WFP_SYS_ExeWTSQL(type, WorkType.NULL, Objname, null, TaskID, list, UserName, out err);
        }

        /// <summary>
        /// Sends through a one-off connection to serverurl instead of the shared data source.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSQL(RunSqlType type, string Objname, int TaskID, ParaList list, string UserName, string serverurl, int linktype, out string err)
        {
            return WFP_SYS_ExeWTSQL(type, WorkType.NULL, Objname, null, TaskID, list, UserName, serverurl, linktype, out err);
        }

        
        /// <summary>
        /// Main request path. It validates the inputs, adds the environment, optionally encodes an
        /// uploaded DataSet, sends the request, checks success and parses the reply into a DataSet.
        /// On every return path err is non-null, and it is empty when nothing failed.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSQL(RunSqlType type, WorkType workType, string Objname,DataSet UpData, int TaskID, ParaList list, string UserName, out string err)
        {
            // The guards below return null with an empty err.
            err = "";
            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            if ((list == null))
            {
                list = new ParaList();
            }

            //组合服务器环境参数
            setsysParm(list);
            //将数据集编码 上传
            byte[] dsarr = null;
            // With no upload the payload stays null, and ExeSQLSEArgs receives null for it.
            if (UpData != null)
            {
                // The DataSet is encoded with BytesQuery using the NODataSet query type before it
                // goes into the request.
                dsarr = BytesQuery.QueryDataSet((byte)QueryType.NODataSet, UpData);
            }

            // Sessionkey returns the same field that the byte-array path reads directly.
            ExeSQLSEArgs args = new ExeSQLSEArgs(type, workType, Objname, TaskID, UserName, dsarr, list, encryptcode1, Sessionkey);
            ExeSQLSEResult result = null;

            // Serialized before the try so the finally block can mirror it whatever happens.
            byte[] buffer = args.ToBytes();

            try
            {
                // The reply is handled in three steps: envelope parse, then the success flag, then
                // DataSet decode. Each failing step returns null with its own message.
                byte[] bytes = myPubdata.WFP_SYS_BytesSQL(buffer);
                result = new ExeSQLSEResult();
                // A reply that cannot be parsed returns null with LoadFromBytes' message, or "" if
                // it gave none.
                if (!result.LoadFromBytes(bytes, out err))
                {
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "";
                    }
                    return null;
                }
                // A parsed reply can still report failure, and its InfoMessage becomes err.
                if (!result.Sucess)//执行失败
                {
                    err = result.InfoMessage;
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "";
                    }
                    return null;
                }
                // DataSetParse is disposed in the inner finally once the DataSet has been taken
                // from it.
                DataSetParse query = new DataSetParse();
                try
                {
                    // Parse may leave a message in err even on success. That message is returned
                    // alongside the DataSet.
                    if (!query.Parse(result.ResultArray,true, ref err))
                    {
                        if (string.IsNullOrEmpty(err))
                        {
                            err = "";
                        }
                        return null;
                    }
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "";
                    }
                    // The retry loops in the login methods look for "网络问题" in err, which can come
                    // from these messages or from an exception message.
                    return query.DataSet;
                }
                finally
                {
                    // Runs after the return value has been read, so query.DataSet is captured
                    // before disposal.
                    if (query != null)
                    {
                        query.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // All exceptions, including a null myPubdata and transport errors, become err. The
                // retry loops match on this text.
                err = e.Message;
                if (string.IsNullOrEmpty(err))
                {
                    err = "";
                }
            }
            finally
            {
                // The mirror receives the buffer even after an early return from inside the try.
                if (myDataObject != null)
                {
                    myDataObject.WFP_SYS_BytesSQL_Object(buffer);
                }
            }
            // Normalizes a null from the out and ref calls, so callers can use err without a null
            // check.
            if (string.IsNullOrEmpty(err))
            {
                err = "";
            }
            return null;
        }

        /// <summary>
        /// Same flow as the shared-connection overload, but it builds and disposes its own data
        /// source. It does not touch _serverurl or myPubdata.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSQL(RunSqlType type, WorkType workType, string Objname, DataSet UpData, int TaskID, ParaList list, string UserName,string serverurl,int linktype, out string err)
        {
            // Only the serverurl argument is checked. The global _serverurl may be empty here.
            err = "";
            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }
            // An empty target address returns null with an empty err, as the other guards do.
            if (string.IsNullOrEmpty(serverurl))
            {
                return null;
            }
            if ((list == null))
            {
                list = new ParaList();
            }

            //组合服务器环境参数
            setsysParm(list);
            //将数据集编码 上传
            byte[] dsarr = null;
            if (UpData != null)
            {
                dsarr = BytesQuery.QueryDataSet((byte)QueryType.NODataSet, UpData);
            }

            ExeSQLSEArgs args = new ExeSQLSEArgs(type, workType, Objname, TaskID, UserName, dsarr, list, encryptcode1, Sessionkey);
            ExeSQLSEResult result = null;

            byte[] buffer = args.ToBytes();

            try
            {
                // A fresh connection per call, separate from the shared myPubdata.
                IPubDataSource NMyPubdata;
                // Only 1 selects Remoting. Every other value falls to the web service, whereas
                // setServerUrl creates nothing for values other than 0 and 1.
                if (linktype == 1)
                {
                    NMyPubdata = new WFPDataSource.WFPDataRemoting();
                    NMyPubdata.ServerUrl = serverurl;
                }
                else
                {
                    NMyPubdata = new WFPDataSource.WFPWebservice();
                    NMyPubdata.ServerUrl = serverurl;
                }
                // The reply is read before disposing. If the call throws, the catch below handles
                // it and this Dispose line is skipped.
                byte[] bytes = NMyPubdata.WFP_SYS_BytesSQL(buffer);
                // Disposed right after the single call, so no connection outlives the request.
                NMyPubdata.Dispose();
                
                result = new ExeSQLSEResult();
                if (!result.LoadFromBytes(bytes, out err))
                {
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "";
                    }
                    return null;
                }
                if (!result.Sucess)//执行失败
                {
                    err = result.InfoMessage;
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "";
                    }
                    return null;
                }
                DataSetParse query = new DataSetParse();
                try
                {
                    if (!query.Parse(result.ResultArray,true, ref err))
                    {
                        if (string.IsNullOrEmpty(err))
                        {
                            err = "";
                        }
                        return null;
                    }
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "";
                    }
                    return query.DataSet;
                }
                finally
                {
                    if (query != null)
                    {
                        query.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                err = e.Message;
                if (string.IsNullOrEmpty(err))
                {
                    err = "";
                }
            }
            finally
            {
                // The global mirror still receives the buffer even though the request went to
                // another server.
                if (myDataObject != null)
                {
                    myDataObject.WFP_SYS_BytesSQL_Object(buffer);
                }
            }
            if (string.IsNullOrEmpty(err))
            {
                err = "";
            }
            return null;
        }

        /// <summary>
        /// Parses a "[##]"-separated parameter string into a ParaList and runs it as a Select.
        /// Exceptions from parsing are turned into err.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSelectSQL(string Objname, int TaskID, string Param, string UserName, out string err)
        {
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
                ParaList parareStr = new ParaList();
                // Param is used as given. Environment values are added later by setsysParm inside
                // WFP_SYS_ExeWTSQL.
                parareStr.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.NULL, Objname, TaskID, parareStr, UserName, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Adds the DBSwitch segment unless Param already carries an AGT_TRAD. pair after a
        /// separator, then runs the select.
        /// </summary>
        public static DataSet WTSelectDataSet(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            // The check requires the pair to follow a "[##]". An AGT_TRAD. pair at the very start
            // of Param is not detected, so DBSwitch is appended as well.
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                // With DBSwitch empty, this only appends a bare "[##]".
                Param = Param + "[##]" + DBSwitch;
            }
            return WFP_SYS_ExeWTSelectSQL(Objname, TaskID, Param, UserName, out err);
        }
        public static DataSet WTSelectDataSet(string Objname, string Param, out string err)
        {
            return WTSelectDataSet(Objname, 0, Param, Login_Usr, out err);
        }

        /// <summary>
        /// Returns the second table of the select result and null when there are fewer than two.
        /// This overload calls the select directly, so DBSwitch is not appended.
        /// </summary>
        public static DataTable WTSelectDataTable(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            using (DataSet pubDS = WFP_SYS_ExeWTSelectSQL(Objname, TaskID, Param, UserName, out err))
            {
                // Index 1 is used here, while the Insert, Update and Delete table helpers return
                // Tables[0].
                if (pubDS != null && pubDS.Tables.Count > 1)
                {
                    return pubDS.Tables[1];
                }
            }
            return null;
        }
        public static DataTable WTSelectDataTable(string Objname, string Param, out string err)
        {
            return WTSelectDataTable(Objname, 0, Param, Login_Usr, out err);
        }

        /// <summary>
        /// Runs the LinkAlertExp call for the named link and returns the first cell of the first
        /// table. It returns "" on a server error or an empty result, and null when the server is
        /// missing or the call throws.
        /// </summary>
        public static string WFP_Get_LinkAlert(string LinkName, string userName, string Param, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            if (string.IsNullOrEmpty(LinkName))
            {
                return null;
            }
            // Environment values are prefixed without wfpuser, because this uses the
            // single-argument getsysParm.
            Param = getsysParm(Param);
            try
            {
                DataSet PDS = null;
                // Calls the data source directly instead of the ExeSQLSEArgs path, so the session
                // key is not sent and no buffer is mirrored.
                PDS = myPubdata.WFP_SYS_ExeWTRunCA("LinkAlertExp", Param, LinkName, "", "", userName, out err);
                // A non-empty err returns "" instead of null; the finally block below still wraps
                // the message.
                if (!string.IsNullOrEmpty(err))
                {//执行错误
                    return "";
                }
                // A missing table or row gives "", not null.
                if (PDS != null && PDS.Tables.Count > 0 && PDS.Tables[0].Rows.Count > 0)
                {
                    return PDS.Tables[0].Rows[0][0].ToString();
                }
                return "";
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
            finally
            {
                // Runs after either return path, so every error message leaving this method has
                // been wrapped by Utility.SetError.
                if (!string.IsNullOrEmpty(err))
                {
                    // The wrap adds the link name and the module name of the current method.
                    err = Utility.SetError(LinkName, err, System.Reflection.MethodBase.GetCurrentMethod().Module.Name);
                }
            }
        }

        /// <summary>
        /// Same string-to-ParaList flow as the select variant, but with RunSqlType.Insert.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTInsertSQL(string Objname, int TaskID, string Param, string UserName, out string err)
        {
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
                ParaList parareStr = new ParaList();
                parareStr.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Insert,WorkType.NULL, Objname, TaskID, parareStr, UserName, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Appends DBSwitch under the same rule as WTSelectDataSet.
        /// </summary>
        public static DataSet WTInsertDataSet(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = Param + "[##]" + DBSwitch;
            }
            return WFP_SYS_ExeWTInsertSQL(Objname, TaskID, Param, UserName, out err);
        }
        /// <summary>
        /// Goes through WTInsertDataSet, so DBSwitch is appended here, and the first table is
        /// returned.
        /// </summary>
        public static DataTable WTInsertDataTable(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            using (DataSet pubDS = WTInsertDataSet(Objname, TaskID, Param, UserName, out err))
            {
                // A result with no tables gives null, and err shows whether a failure occurred.
                if (pubDS != null && pubDS.Tables.Count > 0)
                {
                    return pubDS.Tables[0];
                }
            }
            return null;
        }
        public static DataTable WTInsertDataTable(string Objname, string Param, out string err)
        {
            return WTInsertDataTable(Objname, 0, Param, Login_Usr, out err);
        }

        /// <summary>
        /// Same flow with RunSqlType.Update.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTUpdateSQL(string Objname, int TaskID, string Param, string UserName, out string err)
        {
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
                ParaList parareStr = new ParaList();
                parareStr.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Update,WorkType.NULL, Objname, TaskID, parareStr, UserName, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Appends DBSwitch under the same rule as WTSelectDataSet before updating.
        /// </summary>
        public static DataSet WTUpdateDataSet(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = Param + "[##]" + DBSwitch;
            }
            return WFP_SYS_ExeWTUpdateSQL(Objname, TaskID, Param, UserName, out err);
        }
        /// <summary>
        /// Returns the first table of the update result, or null.
        /// </summary>
        public static DataTable WTUpdateDataTable(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            using (DataSet pubDS = WTUpdateDataSet(Objname, TaskID, Param, UserName, out err))
            {
                if (pubDS != null && pubDS.Tables.Count > 0)
                {
                    return pubDS.Tables[0];
                }
            }
            return null;
        }
        public static DataTable WTUpdateDataTable(string Objname, string Param, out string err)
        {
            return WTUpdateDataTable(Objname, 0, Param, Login_Usr, out err);
        }

        /// <summary>
        /// Same flow with RunSqlType.Delete.
        /// </summary>
        public static DataSet WFP_SYS_ExeWTDeleteSQL(string Objname, int TaskID, string Param, string UserName, out string err)
        {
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
                ParaList parareStr = new ParaList();
                parareStr.Parse(Param);
                return WFP_SYS_ExeWTSQL(RunSqlType.Delete,WorkType.NULL, Objname, TaskID, parareStr, UserName, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Appends DBSwitch under the same rule as WTSelectDataSet before deleting.
        /// </summary>
        public static DataSet WTDeleteDataSet(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            if (!Param.Contains("[##]'AGT_TRAD.'"))
            {
                Param = Param + "[##]" + DBSwitch;
            }
            return WFP_SYS_ExeWTDeleteSQL(Objname, TaskID, Param, UserName, out err);
        }
        /// <summary>
        /// Uses task 0 and the logged-in user.
        /// </summary>
        public static DataTable WTDeleteDataTable(string Objname, string Param, out string err)
        {
            return WTDeleteDataTable(Objname, 0, Param, Login_Usr, out err);
        }
        /// <summary>
        /// Returns the first table of the delete result, or null.
        /// </summary>
        public static DataTable WTDeleteDataTable(string Objname, int TaskID, string Param, string UserName, out string err)
        {
            using (DataSet pubDS = WTDeleteDataSet(Objname, TaskID, Param, UserName, out err))
            {
                if (pubDS != null && pubDS.Tables.Count > 0)
                {
                    return pubDS.Tables[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the server to build an Excel file from DS. It returns false on missing input, on a
        /// missing server or on an exception, and otherwise returns the data source's result.
        /// </summary>
        public static bool WFP_SYS_BuildExcel(int WorkAppID, string FilePath, string FileName, DataSet DS, string UserName, out string err)
        {
            err = "";
            // Only FileName is required. An empty FilePath is sent as is.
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
                // Environment string with wfpuser, built from an empty Param, so it ends with a
                // trailing "[##]".
                string Param = getsysParm("", true);
                // The MD5 input is the arguments concatenated in this order with no separators,
                // followed by the environment string and the session key. Changing the order or
                // the arguments changes the code.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}", WorkAppID, FilePath, FileName, UserName, Param, sessionkey));
                // The DataSet is passed directly to the data source, not encoded through
                // BytesQuery.
                return myPubdata.WFP_SYS_BuildExcelCA(WorkAppID, FilePath, FileName, DS, UserName, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
            }
            return false;
        }


        /// <summary>
        /// Sends a record stream for a worksheet. It has no return value, so err is the only sign
        /// of failure.
        /// </summary>
        public static void WFP_SYS_SaveRecordStream(string UserName, int TaskID, string Worktable, byte[] MydsByte, out string err)
        {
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
                string Param = getsysParm("", true);
                // The hash covers the user, task, worksheet, environment and session key, but not
                // the byte content.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}", UserName, TaskID, Worktable, Param, sessionkey));
                myPubdata.WFP_SYS_SaveRecordStreamCA(UserName, TaskID, Worktable, Param, code, MydsByte, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
            }
        }
        /// <summary>
        /// Fetches a stored record stream as a DataSet. It returns null on a missing worksheet
        /// name, a missing server or an exception.
        /// </summary>
        public static DataSet WFP_SYS_GetRecordStream(int TaskID, string WorkTable, out string err)
        {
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
                string Param = getsysParm("", true);
                // The hash order is task, worksheet, environment string, then session key.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", TaskID, WorkTable, Param, sessionkey));
                DataSet PubDS = myPubdata.WFP_SYS_GetRecordStreamCA(TaskID, WorkTable, Param, code, out err);
                
                return PubDS;
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Uploads a file stream and returns the server's string result. FileName is not checked
        /// before sending.
        /// </summary>
        public static string WFP_SYS_UploadNZ(byte[] FileStream, string FileName, string FileExt, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                // The content bytes are not part of the hash, only the name, extension,
                // environment and key.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", FileName, FileExt, Param, sessionkey));
                return myPubdata.WFP_SYS_UploadNZCA(FileStream, FileName, FileExt, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Same request shape as WFP_SYS_UploadNZ, sent through the UploadTable call.
        /// </summary>
        public static string WFP_SYS_UploadTable(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", FileName, FileExt, Param, sessionkey));
                return myPubdata.WFP_SYS_UploadTableCA(ZipFileStream, FileName, FileExt, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                
                return null;
            }
        }
        /// <summary>
        /// Same request shape and hash as the other upload methods, sent through the plain Upload
        /// call.
        /// </summary>
        public static string WFP_SYS_Upload(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", FileName, FileExt, Param, sessionkey));
                return myPubdata.WFP_SYS_UploadCA(ZipFileStream, FileName, FileExt, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Same request shape and hash, sent through the image upload call.
        /// </summary>
        public static string WFP_SYS_UploadImage(byte[] ZipFileStream, string FileName, string FileExt, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}", FileName, FileExt, Param, sessionkey));
                return myPubdata.WFP_SYS_UploadImageCA(ZipFileStream, FileName, FileExt, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Downloads a file by name. It returns null on a missing server or an exception.
        /// </summary>
        public static byte[] WFP_SYS_Download(string FileName, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                // The hash covers the file name, environment and session key in that order.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}", FileName, Param, sessionkey));
                return myPubdata.WFP_SYS_DownloadCA(FileName, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Same request shape and hash as WFP_SYS_Download, through the NZ download call.
        /// </summary>
        public static byte[] WFP_SYS_DownloadNZ(string FileName, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}", FileName, Param, sessionkey));
                return myPubdata.WFP_SYS_DownloadNZCA(FileName, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Asks the server to store a file into a table field for record Objid. Failures appear
        /// only in err.
        /// </summary>
        public static void WFP_SYS_FileToDBStream(string FileName, string TableName, string FieldName, int Objid, string UserName, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return;
            }
            try
            {
                string Param = getsysParm("", true);
                // The hash follows the argument order: file, table, field, id, user, environment,
                // key.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}", FileName, TableName, FieldName, Objid, UserName, Param, sessionkey));
                myPubdata.WFP_SYS_FileToDBStreamCA(FileName, TableName, FieldName, Objid, UserName, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
            }
        }
        /// <summary>
        /// Asks the server to write a table field to a file and returns the server's string result.
        /// </summary>
        public static string WFP_SYS_DBStreamToFile(string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, out string err)
        {
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                // The hash puts FileName before FieldName, while the call below passes FieldName
                // first. Both orders must stay as they are for the code to keep the same value.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}", TableName, FileName, FieldName, Objid, UserName, Param, sessionkey));
                return myPubdata.WFP_SYS_DBStreamToFileCA(TableName, FieldName, FileName, Objid, UserName, MydsByte, Param, code, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        //执行含有客户端数据表的查询
        public static DataSet WFP_SYS_ExeWTSelectSQLOut(string Objname, int TaskID, string Param, string UserName, DataSet updata, out string err)
        {
            // Checks the server before the object name, the reverse of the order used by the
            // ParaList overloads.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }
            // The environment is added here as a string and again by setsysParm on the parsed list
            // inside WFP_SYS_ExeWTSQL. The ParaList checks keep ClientVar, ClientName, MachineName
            // and WFPSID from being appended twice.
            Param = getsysParm(Param);
            try
            {
                ParaList parareStr = new ParaList();
                parareStr.Parse(Param);
                // The caller's DataSet is encoded and uploaded along with the select.
                return WFP_SYS_ExeWTSQL(RunSqlType.Select,WorkType.NULL, Objname, updata, TaskID, parareStr, UserName, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        //执行含有客户端数据表的查询
        public static DataSet WFP_SYS_ExeWTSelectSQLOut(string Objname, int TaskID, string Param, string UserName, DataSet updata, string serverurl, int linktype, out string err)
        {
            // Guards on the explicit serverurl, so this works even when setServerUrl was never
            // called.
            err = "";
            if (string.IsNullOrEmpty(serverurl))
            {
                return null;
            }
            if (string.IsNullOrEmpty(Objname))
            {
                return null;
            }
            // Environment values are prefixed the same way as in the shared-connection overload.
            Param = getsysParm(Param);
            try
            {
                ParaList parareStr = new ParaList();
                parareStr.Parse(Param);
                // Routes to the one-off connection overload, which builds and disposes its own
                // data source.
                return WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.NULL, Objname,updata, TaskID, parareStr, UserName, serverurl, linktype, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }


        /// <summary>
        /// 系统文件流转文件 1.5
        /// </summary>
        /// <param name="ModelFileName">模版文件</param>
        /// <param name="TableName">工作表</param>
        /// <param name="FieldName">字段名称</param>
        /// <param name="FileName">文件名称</param>
        /// <param name="Objid">ID</param>
        /// <param name="UserName">用户名</param>
        /// <param name="MydsByte">文件流</param>
        /// <param name="err">输出异常</param>
        /// <returns>文件路径</returns>
        public static string WFP_SYS_ModelToFile(string ModelFileName, string TableName, string FieldName, string FileName, int Objid, string UserName, byte[] MydsByte, out string err)
        {
            // Returns null when no server is set, and null with the exception message when the
            // call throws.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                string Param = getsysParm("", true);
                // The hash puts FileName before FieldName, while the call passes FieldName first.
                string code = Utility.GetMD5Value(string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", ModelFileName, TableName, FileName, FieldName, Objid, UserName, Param, sessionkey));
                return myPubdata.WFP_SYS_ModelToFileCA(ModelFileName, TableName, FieldName, FileName, Objid, UserName, Param, code, MydsByte, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }

        //单据客户端审核方法
        public static int WFP_SYS_CheckAC(string Nname, string Npwd, string Nparam, string sign, out string err)
        {
            // Failures are reported as negative codes: -101 when no server is set and -100 when
            // the call throws.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                // Returned before any call, so err stays empty for this case.
                return -101;
            }
            try
            {
                return myPubdata.WFP_SYS_CheckAC(Nname, Npwd, Nparam, sign, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                // Distinguishes a thrown exception from whatever codes the data source itself
                // returns.
                return -100;
            }
        }

        //流程定制客户端获取授权验证信息
        public static DataSet WFP_SYS_CheckUser(string name, string key1, string key2, string key3, string param, out string err)
        {
            // Passes the three keys and param through unchanged, with no environment values and no
            // session code.
            err = "";
            if (string.IsNullOrEmpty(_serverurl))
            {
                return null;
            }
            try
            {
                return myPubdata.WFP_SYS_CheckUser(name, key1, key2, key3, param, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        //流程定制客户端发布方法
        public static DataSet WFP_SYS_WFInport(byte[] dsdata, string username, out string err)
        {
            // This wrapper checks the payload but not _serverurl, so a missing data source
            // surfaces through the catch as err.
            err = "";
            // A null payload returns null with an empty err.
            if (dsdata == null)
            {
                return null;
            }
            try
            {
                return myPubdata.WFP_SYS_WFInport(dsdata, username, out err);
            }
            catch (Exception e)
            {
                err = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Has no guard and no catch, so a missing data source or a failed call throws straight to
        /// the caller.
        /// </summary>
        public static string internal_clientIP(string key1, out string err)
        {
            err = "";
            return myPubdata.internal_clientIP(key1, out err);
        }
        /// <summary>
        /// Delegates to the current data source. Without one, it does nothing.
        /// </summary>
        public static void Abort()
        {
            if (myPubdata != null)
            {
             myPubdata.Abort();
            }
        }
        /// <summary>
        /// The disposed source stays in myPubdata. Until setServerUrl builds a new one, later calls
        /// use the disposed object.
        /// </summary>
        public static void Dispose()
        {
            if (myPubdata != null)
            {
                myPubdata.Dispose();
            }
        }

        ///<summary>
        ///登录用户身份验证。
        ///<summary>
        //OBJECT WT_SYS_UserLogin=@WFPUSER,@WFPPASS,@ClinetName,@ClientVar
        public static DataSet WFP_SYS_UserLogin(string username, string WFPPASS, string Clinettype, string ClientVar, out string errmsg)
        {
            // Each required field is checked in turn, and the first empty one sets its own message
            // and returns null.
            if (string.IsNullOrEmpty(username))
            {
                errmsg = "请输入登录账号";
                return null;
            }
            if (string.IsNullOrEmpty(WFPPASS))
            {
                errmsg = "请输入登录账号密码";
                return null;
            }
            if (string.IsNullOrEmpty(Clinettype))
            {
                errmsg = "请输入登录客户端类型";
                return null;
            }
            if (string.IsNullOrEmpty(ClientVar))
            {
                errmsg = "请输入登录客户端版本号";
                return null;
            }
            // The parameter names, including ClinetName, are passed as written. A ClientVar set
            // here keeps setsysParm from appending the product version.
            ParaList list = new ParaList();
            list.AddParameter("WFPUSER", username);
            list.AddParameter("WFPPASS", WFPPASS);
            list.AddParameter("ClinetName", Clinettype);
            list.AddParameter("ClientVar", ClientVar);
            return WFP_SYS_UserLogin(username, list, out errmsg);
        }
        /// <summary>
        /// Completes the login parameter list with defaults, sends WT_SYS_UserLogin with retries,
        /// and on success stores the returned session key and DBSwitch for later requests.
        /// </summary>
        public static DataSet WFP_SYS_UserLogin(string username, ParaList list, out string errmsg)
        {
               // Defaults are added only when missing, so values the caller placed in the list are
               // sent unchanged.
               if (!list.Contains("usbkey"))
                {
                    list.AddParameter("usbkey", "");
                }

            // Adds MachineName and IPv4 before the request. setsysParm later finds MachineName
            // present and leaves it alone.
            ParaListAddIP(list);
            if (!list.Contains("nick"))
            {
                list.AddParameter("nick", "");
            }
            if (!list.Contains("PlatfromSessionkey"))
            {
                list.AddParameter("PlatfromSessionkey", "");
            }
            if (!list.Contains("PlatformType"))
            {
                list.AddParameter("PlatformType", "");
            }
            // AccountMatch is the only default with a non-empty value, "no".
            if (!list.Contains("AccountMatch"))
            {
                list.AddParameter("AccountMatch", "no");
            }
            if (!list.Contains("PlatformAC"))
            {
                list.AddParameter("PlatformAC", "");
            }
            DataSet pubDS=null;
            // Counts attempts for the retry loop below.
            int i=0;
            // The loop runs while err contains "网络问题". i reaches 1, 2, 3, 4 after each pass, and
            // the i <= 3 test stops it after the fourth attempt.
            do
            {
                // Single quotes are removed from the user name passed to the server. The list's
                // WFPUSER value is left as given.
                pubDS = WFP_SYS_ExeWTSQL(RunSqlType.Select,WorkType.NULL, "WT_SYS_UserLogin", null, 0, list, username.Replace("'", ""), out errmsg);
                i++;
            }
            while ((i <= 3) && (!string.IsNullOrEmpty(errmsg)) && (errmsg.Contains("网络问题")));
            // When err is set, whatever the last attempt returned is passed back without reading
            // the session values.
            if (!string.IsNullOrEmpty(errmsg))//错误
            {
                return pubDS;
            }
            if (pubDS == null)
            {
                return null;
            }
            // A reply with only one table counts as no login data, and null is returned with an
            // empty errmsg.
            if (pubDS.Tables.Count <= 1)
            {
                return null;
            }
            // Session values are read from the first row of the second table.
            if (pubDS.Tables[1].Columns.Contains("sessionkey"))
            {
                // Assigning through the property updates the key used by every later request and
                // MD5 code.
                Sessionkey = pubDS.Tables[1].Rows[0]["sessionkey"].ToString();
            }
            if (pubDS.Tables[1].Columns.Contains("dbswitch"))
            {
                // Keeps the 10 characters that start at index 13. A value shorter than 23
                // characters makes Substring throw, and this method does not catch that.
                DBSwitch = pubDS.Tables[1].Rows[0]["dbswitch"].ToString().Substring(13, 10);
            }
            return pubDS;
            
        }
        //检查用户登录
        public static DataSet WFP_SYS_UserRefOnline(string username,string ClientVar, string clienttype, out string errmsg)
        {
            // Returns null with a message when ClientVar is empty. clienttype is sent even when
            // empty.
            errmsg = "";
            if (string.IsNullOrEmpty(ClientVar))
            {
                errmsg = "请输入登录客户端版本";
                return null;
            }
            ParaList list = new ParaList();
            list.AddParameter("ClientVar", ClientVar);
            list.AddParameter("clienttype", clienttype);
            return WFP_SYS_UserRefOnline(username, list, out errmsg);
        }
        //检查用户登录
        public static DataSet WFP_SYS_UserRefOnline(string username, ParaList list, out string errmsg)
        {
            // The list overload only requires ClientVar to be present, whatever its value.
            errmsg = "";
            if (!list.Contains("ClientVar"))
            {
                errmsg = "请输入登录客户端版本";
                return null;
            }
            // Adds MachineName and IPv4 here. The logout list overload does not; only its string
            // overload does.
            ParaListAddIP(list);
            DataSet pubDS;
            int i = 0;
            do
            {
                // Sent as an Update on WT_SYS_Message, with the same up-to-four-attempt retry used
                // by login.
                pubDS = WFP_SYS_ExeWTSQL(RunSqlType.Update,WorkType.NULL, "WT_SYS_Message", null, 0, list, username, out errmsg);
                i++;
            }
            while ((i <= 3) && (!string.IsNullOrEmpty(errmsg)) && (errmsg.Contains("网络问题")));
            return pubDS;
        }

        /// <summary>
        /// Adds MachineName and the first IPv4 address of this host to the list, each only when
        /// missing. Lookup failures become empty strings.
        /// </summary>
        private static void ParaListAddIP(ParaList list)
        {
            string MachineName = "";
            string IPv4 = "";
            try
            {
                // The host name is read even when the list already has MachineName, because the
                // IPv4 lookup below uses it.
                MachineName = System.Net.Dns.GetHostName();
            }
            catch
            {
                MachineName = "";
            }
            if (!list.Contains("MachineName"))
            {
                list.AddParameter("MachineName", MachineName);
            }
            // A caller-supplied IPv4 is kept and skips the DNS lookup.
            if (!list.Contains("IPv4"))
            {
                try
                {
                    // Resolves the host name just read. If that name is empty, the lookup uses the
                    // empty string.
                    IPHostEntry Instance = System.Net.Dns.GetHostEntry(MachineName);
                    for (int i = 0; i < Instance.AddressList.Length; i++)
                    {
                        // Only InterNetwork (IPv4) addresses qualify, and the loop stops at the
                        // first one. This differs from GetAddressList, which keeps the last
                        // non-link-local entry.
                        if (Instance.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                        {
                            IPv4 = Instance.AddressList[i].ToString();
                            break;
                        }
                    }
                }
                catch
                {
                    IPv4 = "";
                }
                list.AddParameter("IPv4", IPv4);
            }
        }

        /// <summary>
        /// 退出时的客户端环境检测
        /// </summary>
        public static void WFP_SYS_UserLogout(string username, string ClientVar, string clienttype, out string errmsg)
        {
            // The string overload adds MachineName and IPv4 itself before delegating.
            ParaList list = new ParaList();
            list.AddParameter("ClientVar", ClientVar);
            list.AddParameter("clienttype", clienttype);
            // The list overload below does not add these values, so callers of it must provide
            // them if the server expects them.
            ParaListAddIP(list);
            WFP_SYS_UserLogout(username, list, out errmsg);
        }
        /// <summary>
        /// 退出时的客户端环境检测
        /// </summary>
        public static void WFP_SYS_UserLogout(string username, ParaList list, out string errmsg)
        {
            // Returns with a message when ClientVar is missing from the list.
            errmsg = "";
            if (!list.Contains("ClientVar"))
            {
                errmsg = "请输入登录客户端版本";
                return;
            }

            // The retry rule is the same as in login: up to four attempts while err contains
            // "网络问题".
            int i = 0;
            do
            {
                // The reply DataSet is discarded. Only errmsg from the last attempt reaches the
                // caller.
                WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.NULL, "WT_SYS_UserLogout", null, 0, list, username, out errmsg);
                i++;
            }
            while ((i <= 3) && (!string.IsNullOrEmpty(errmsg)) && (errmsg.Contains("网络问题")));
        }
    }
}
