using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WFPPublic;

namespace wfp.classlibrary
{
    /// <summary>
    /// 客户端设置:登录信息、连接参数,以及保存在程序目录的 wfpconfig.xml(xmlConfig_Read/Save)
    /// 和当前用户目录的 wfpuistyle.xml(界面样式:分割位置、排序列、模板选择)。
    /// </summary>
    public static class WFPConfig
    {
        private static readonly object m_LockObj = new object();
        private static string m_Login_Usr = "";
        private static DataSet m_UIStyle;
        private static string m_UIStyleFile;

        /// <summary>
        /// 服务器地址
        /// </summary>
        public static string WebServiceUrl { get; set; } = "";
        /// <summary>
        /// 连接类型:0 WebService, 1 Remoting
        /// </summary>
        public static int Login_LinkType { get; set; }
        /// <summary>
        /// 登录账号
        /// </summary>
        public static string Login_Usr
        {
            get { return m_Login_Usr; }
            set { m_Login_Usr = value ?? ""; }
        }
        /// <summary>
        /// 登录账号(同 Login_Usr)
        /// </summary>
        public static string LoginUsr
        {
            get { return Login_Usr; }
            set { Login_Usr = value; }
        }
        /// <summary>
        /// 登录用户的名称(服务器返回)
        /// </summary>
        public static string Login_UserName { get; set; } = "";
        /// <summary>
        /// 登录用户的简称
        /// </summary>
        public static string UserJc { get; set; } = "";
        /// <summary>
        /// 数据库转换符,格式 'AGT_TRAD.','&lt;库名&gt;'(登录返回的 dbswitch;多组以 [##] 分隔)
        /// </summary>
        public static string DBSwitch { get; set; } = "";
        /// <summary>
        /// 网络问题时的重试次数
        /// </summary>
        public static int trytimes { get; set; } = 2;
        /// <summary>
        /// 软件版本
        /// </summary>
        public static string Vipsoftver { get; set; } = "";
        /// <summary>
        /// 平台账号(店铺昵称)
        /// </summary>
        public static string Nick { get; set; } = "";
        /// <summary>
        /// 平台授权的 sessionkey
        /// </summary>
        public static string PlatfromSessionkey { get; set; } = "";
        /// <summary>
        /// 备用服务器地址
        /// </summary>
        public static string[] ReServerAdds { get; set; } = new string[0];
        /// <summary>
        /// 1 为调试模式(记录运行耗时到 ..\UserData\wfpruntimelog.txt)
        /// </summary>
        public static int DebugMode { get; set; }
        /// <summary>
        /// 是否记录工作表加载耗时
        /// </summary>
        public static bool IsWriteRunLog { get; set; }
        /// <summary>
        /// 耗时达到此毫秒数才记录
        /// </summary>
        public static int BetweenTime { get; set; } = 1000;

        /// <summary>
        /// 取得 DBSwitch 中第一组的库名(如 'AGT_TRAD.','demo000001' 得到 demo000001)
        /// </summary>
        public static string getDBname()
        {
            if (string.IsNullOrEmpty(DBSwitch))
            {
                return "";
            }
            string first = DBSwitch.Split(new string[] { "[##]" }, StringSplitOptions.RemoveEmptyEntries)[0];
            int index = first.IndexOf("','");
            if (index < 0)
            {
                return first.Trim('\'');
            }
            return first.Substring(index + 3).TrimEnd('\'');
        }

        #region 错误记录
        /// <summary>
        /// 一条错误记录
        /// </summary>
        public class WFPError
        {
            public WFPError(string message)
            {
                ID = Guid.NewGuid();
                Time = DateTime.Now;
                Message = message;
            }
            /// <summary>
            /// 参考信息ID
            /// </summary>
            public Guid ID { get; private set; }
            public DateTime Time { get; private set; }
            public string Message { get; private set; }
        }

        private static readonly List<WFPError> m_Errors = new List<WFPError>();

        /// <summary>
        /// 本次运行记录的错误
        /// </summary>
        public static WFPError[] Errors
        {
            get
            {
                lock (m_Errors)
                {
                    return m_Errors.ToArray();
                }
            }
        }

        /// <summary>
        /// 记录错误(同时写运行日志)
        /// </summary>
        public static WFPError AddError(string message)
        {
            WFPError err = new WFPError(message);
            lock (m_Errors)
            {
                m_Errors.Add(err);
            }
            RunLog.WriteLog(err.ID.ToString("B") + " " + message);
            return err;
        }
        #endregion

        #region 忙提示、帮助、学校地址
        /// <summary>
        /// 显示忙提示
        /// </summary>
        public static void showBusyState(string name, string msg)
        {
            // The busy window runs on a second UI thread; under Mono it would draw while the main window draws, which
            // libgdiplus (pango) does not survive (an occasional SIGSEGV). There no busy window is shown.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            IOctrl.busy_Start(msg);
        }

        /// <summary>
        /// 关闭忙提示
        /// </summary>
        public static void closeBusyState()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            IOctrl.Busy_Stop();
        }

        /// <summary>
        /// 打开帮助:程序目录下 help\&lt;名称&gt;.htm
        /// </summary>
        public static void help_Start(string name)
        {
            string helpFile = Path.Combine(Path.Combine(Application.StartupPath, "help"), name + ".htm");
            if (File.Exists(helpFile))
            {
                IOctrl.OpenIELink(helpFile);
            }
            else
            {
                IOctrl.MsgShow("没有找到帮助：" + name, "帮助");
            }
        }

        /// <summary>
        /// 学校(培训)地址加上登录用户和版本参数,其他地址不变
        /// </summary>
        public static string getSchoolUrl(string url, string loginUsr, string softver)
        {
            Uri uri;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri)
                || !uri.Host.StartsWith("school.", StringComparison.OrdinalIgnoreCase))
            {
                return url;
            }
            return url + (url.Contains("?") ? "&" : "?") + "user=" + Uri.EscapeDataString(loginUsr ?? "")
                + "&ver=" + Uri.EscapeDataString(softver ?? "");
        }
        #endregion

        #region 程序设置 wfpconfig.xml
        /// <summary>
        /// 程序设置文件
        /// </summary>
        public static string ConfigFile
        {
            get { return Path.Combine(Application.StartupPath, "wfpconfig.xml"); }
        }

        /// <summary>
        /// 读设置 &lt;config&gt;&lt;node&gt;&lt;key attr="..."/&gt;&lt;/node&gt;&lt;/config&gt;,没有则返回空串
        /// </summary>
        public static string xmlConfig_Read(string node, string key, string attr)
        {
            lock (m_LockObj)
            {
                if (!File.Exists(ConfigFile))
                {
                    return "";
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(ConfigFile);
                    XmlElement el = doc.DocumentElement[node] == null ? null : doc.DocumentElement[node][key];
                    return el == null ? "" : el.GetAttribute(attr);
                }
                catch (Exception ex)
                {
                    RunLog.WriteLog("读取设置出错：" + ex.Message);
                    return "";
                }
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        public static void xmlConfig_Save(string node, string key, string attr, string value)
        {
            lock (m_LockObj)
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(ConfigFile))
                {
                    doc.Load(ConfigFile);
                }
                else
                {
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                    doc.AppendChild(doc.CreateElement("config"));
                }
                XmlElement nodeEl = doc.DocumentElement[node];
                if (nodeEl == null)
                {
                    nodeEl = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(node));
                }
                XmlElement keyEl = nodeEl[key];
                if (keyEl == null)
                {
                    keyEl = (XmlElement)nodeEl.AppendChild(doc.CreateElement(key));
                }
                keyEl.SetAttribute(attr, value);
                doc.Save(ConfigFile);
            }
        }
        #endregion

        #region 界面样式 wfpuistyle.xml
        /// <summary>
        /// 当前用户的界面样式文件
        /// </summary>
        public static string UIStyleFile
        {
            get { return Path.Combine(Utility.GetLoginUserConfigPath, "wfpuistyle.xml"); }
        }

        /// <summary>
        /// 界面样式:表 UIStyle(pname, pvalue, pjc),表 DGStyle(dgname, colname, colindex, colwidth)
        /// </summary>
        private static DataSet uiStyle()
        {
            string file = UIStyleFile;
            if (m_UIStyle != null && m_UIStyleFile == file)
            {
                return m_UIStyle;
            }
            DataSet ds = new DataSet("WFPUIStyle");
            DataTable ui = ds.Tables.Add("UIStyle");
            ui.Columns.Add("pname", typeof(string));
            ui.Columns.Add("pvalue", typeof(string));
            ui.Columns.Add("pjc", typeof(string));
            DataTable dg = ds.Tables.Add("DGStyle");
            dg.Columns.Add("dgname", typeof(string));
            dg.Columns.Add("colname", typeof(string));
            dg.Columns.Add("colindex", typeof(int));
            dg.Columns.Add("colwidth", typeof(int));
            if (File.Exists(file))
            {
                try
                {
                    ds.ReadXml(file, XmlReadMode.IgnoreSchema);
                }
                catch (Exception ex)
                {
                    RunLog.WriteLog("读取界面样式出错：" + ex.Message);
                }
            }
            m_UIStyle = ds;
            m_UIStyleFile = file;
            return ds;
        }

        private static string filterValue(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 取得界面样式记录(列 pname, pvalue, pjc),没有返回空数组
        /// </summary>
        public static DataRow[] GetXmlUIStyle(string pname)
        {
            lock (m_LockObj)
            {
                return uiStyle().Tables["UIStyle"].Select("pname='" + filterValue(pname) + "'");
            }
        }

        /// <summary>
        /// 取得界面样式的值,没有返回 null
        /// </summary>
        public static string GetXmlUIStyleValue(string pname)
        {
            DataRow[] rows = GetXmlUIStyle(pname);
            return rows.Length > 0 ? rows[0]["pvalue"].ToString() : null;
        }

        /// <summary>
        /// 保存界面样式(同名的记录被替换)并写入文件
        /// </summary>
        public static void SetReloadXmlUIStyle(string pname, string pvalue, string pjc)
        {
            lock (m_LockObj)
            {
                DataSet ds = uiStyle();
                DataTable ui = ds.Tables["UIStyle"];
                foreach (DataRow row in ui.Select("pname='" + filterValue(pname) + "'"))
                {
                    ui.Rows.Remove(row);
                }
                ui.Rows.Add(pname, pvalue, pjc);
                Directory.CreateDirectory(Path.GetDirectoryName(UIStyleFile));
                ds.WriteXml(UIStyleFile);
            }
        }

        /// <summary>
        /// 取得表格的列样式(列 colname, colindex, colwidth),没有返回 null
        /// </summary>
        public static DataRow[] GetXmlDGStyle(string dgname)
        {
            lock (m_LockObj)
            {
                DataRow[] rows = uiStyle().Tables["DGStyle"].Select("dgname='" + filterValue(dgname) + "'");
                return rows.Length > 0 ? rows : null;
            }
        }
        #endregion
    }
}
