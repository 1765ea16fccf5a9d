/*
 * Handles and reports application errors. Errhandle only shows a message box for network errors.
 * For any other error it records the error through WFPConfig.AddError, passes a report to
 * SubmitErr and shows the user the error's ID. SubmitErr runs submiterrweb asynchronously through
 * a delegate. submiterrweb builds a '[##]'-separated field list with user, database, server and
 * machine details, encrypts it and sends it to a web service, and writes to a local apperr.log if
 * anything throws. WriteErrLog separately appends a line to a monthly log file under a UserData
 * folder, with a shared lock so writers take turns.
 */
using System;
using System.Text;

namespace wfp
{
    public class error
    {
        /// <summary>
        /// Shared by every WriteErrLog call, so threads never write to the log file at the same
        /// time.
        /// </summary>
        private static System.Object m_LockObject = new System.Object();
        //容错信息上传需独立线程执行
        private static System.Threading.Thread sthread;

        /// <summary>
        /// 主程序全局容错处理
        /// </summary>
        /// <param name="errmsg"></param>
        /// <param name="objname"></param>
        /// <param name="modlename"></param>
        /// <param name="img"></param>
        /// <param name="title"></param>
        public static void Errhandle(string errmsg, string objname, string modlename, int img = 2, string title = "提示")
        {
            // Network failures are only shown to the user; they are neither recorded nor uploaded.
            if (errmsg.Contains("网络问题"))
            {
                WFPPublic.IOctrl.MsgShow(errmsg, title, img);
                return;
            }
            if (errmsg.Contains("OLE DB 提供程序 'MSDASQL' 报错"))
            {
                //将自修复异常提示为错误
                errmsg = string.Format("{0}\r\n{1}", wfp.Properties.Resources.oledberr, errmsg);
            }
            // AddError returns an entry whose ID is shown to the user and also put in front of the
            // uploaded message, so the message box can be matched to the server record.
            wfp.classlibrary.WFPConfig.WFPError liserr = wfp.classlibrary.WFPConfig.AddError(errmsg);
            // The executing assembly's own name is sent as the application name.
            SubmitErr(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, modlename, liserr.ID.ToString("B") + errmsg, objname);
            WFPPublic.IOctrl.MsgShow("请检查您是否有权限和操作是否有误、网络是否正常。\n参考信息ID为：" + liserr.ID.ToString("B"), title, 3, true);
        }

        /// <summary>
        /// 主动提交容错提示信息
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="modename"></param>
        /// <param name="errmsg"></param>
        public static void SubmitErr(string appName, string modename, string errmsg, string tabname)
        {
            // The work is started with BeginInvoke and no callback, so this method returns at once
            // and the caller never sees the upload's result or exceptions; submiterrweb deals with
            // its own failures.
            submiterrwebInvoker dstuploadtm = submiterrweb;
            dstuploadtm.BeginInvoke(appName, modename, errmsg, tabname, null, null);
        }
        /// <summary>
        /// Has the same signature as submiterrweb, so that method can be run asynchronously through
        /// BeginInvoke.
        /// </summary>
        private delegate void submiterrwebInvoker(string appname, string modename, string errmsg, string tabname);
        private static void submiterrweb(string appname, string modename, string errmsg, string tabname)
        {
            // Each field is appended as [##]'name','value', and the whole string is the payload
            // sent to the service.
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("[##]'appname','" + appname + "'");
                sb.Append("[##]'modename','" + modename + "'");
                sb.Append("[##]'tabname','" + tabname + "'");
                // Apostrophes in the message become the full-width ＇ so they cannot close the
                // quoted value early.
                sb.Append("[##]'errmsg','" + errmsg.Replace("'", "＇") + "'");
                sb.Append("[##]'wfpuser','" + wfp.classlibrary.WFPConfig.Login_Usr + "'");
                string curdbname = null;
                if (!string.IsNullOrEmpty(wfp.classlibrary.WFPConfig.DBSwitch))
                {
                    // Removes the 'AGT_TRAD.', entry so only the remaining database names are
                    // reported.
                    curdbname = wfp.classlibrary.WFPConfig.DBSwitch.Replace("'AGT_TRAD.',", "");
                }
                else
                {
                    curdbname = "'unkown'";
                }
                // Each apostrophe becomes four; for example, a remaining value of 'X' becomes
                // ''''X''''.
                curdbname = curdbname.Replace("'", "''''");
                sb.Append("[##]'dbname','" + curdbname + "'");
                if (!string.IsNullOrEmpty(wfp.classlibrary.WFPConfig.WebServiceUrl))
                {
                    // Only the server base is reported; the service file name is stripped from the
                    // configured URL.
                    sb.Append("[##]'servadd','" + wfp.classlibrary.WFPConfig.WebServiceUrl.Replace("/WFPWS_DataSource.asmx", "") + "'");
                }
                else
                {
                    sb.Append("[##]'servadd','unkown'");
                }
                // The first local DNS address is reported alongside the address from
                // GetWebIPaddress; if there are no local addresses, only the latter is sent.
                System.Net.IPAddress[] IpArray = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
                if (IpArray.Length > 0)
                {
                    sb.Append("[##]'ipadd','" + WFPPublic.OSctrl.GetWebIPaddress() + " " + IpArray[0].ToString() + "'");
                }
                else
                {
                    sb.Append("[##]'ipadd','" + (WFPPublic.OSctrl.GetWebIPaddress()) + "'");
                }
                sb.Append("[##]'osver','" + System.Environment.OSVersion.VersionString + "'");
                sb.Append("[##]'cpu','" + WFPPublic.OSctrl.GetCpuName() + "'");
                sb.Append("[##]'ram','" + WFPPublic.OSctrl.GetMemorySize() + "'");
                sb.Append("[##]'pcname','" + System.Net.Dns.GetHostName() + "'");
                var cliendobj = new WFPCSBase.localhost.WFPWS_DataSource();
                // The proxy is cleared and a two-hour timeout is set; because this runs in the
                // background, the wait does not block the UI.
                cliendobj.Proxy = null;
                //超时时间2小时
                cliendobj.Timeout = 7200000;
                cliendobj.Url = "http://errors.example/WFPWS_DataSource.asmx";
                cliendobj.Discover();
                // The table name, the payload and the login user are each encrypted with a
                // separate key from WFPWS_DataSource before sending.
                string enctm = WFPPublic.encryptMeg.Encrypt("WT_SYS_PubErr", wfp.Server.WFPWS_DataSource.EncKey1);
                string encsql = WFPPublic.encryptMeg.Encrypt(sb.ToString(), wfp.Server.WFPWS_DataSource.EncKey2);
                string encsqlusr = WFPPublic.encryptMeg.Encrypt(wfp.classlibrary.WFPConfig.Login_Usr, wfp.Server.WFPWS_DataSource.EncKey3);
                cliendobj.WFP_SYS_WTExecSQLSE(1, enctm, 0, encsql, encsqlusr, wfp.Server.WFPWS_DataSource.encryptcode1, wfp.Server.WFPWS_DataSource.encryptcode2);
                // Dispose is reached only when every earlier step succeeds.
                cliendobj.Dispose();
            }
            catch (Exception ex)
            {
                //记录web服务不可用情况
                try
                {
                    // Any failure while gathering details or calling the service ends up here; the
                    // exception message and the original error are appended to apperr.log in the
                    // configuration folder.
                    string logPath = System.IO.Path.Combine(wfp.classlibrary.Common.WFPPublic.GetConFigFilePath(), "apperr.log");
                    System.IO.StreamWriter sw = System.IO.File.AppendText(logPath);
                    sw.WriteLine(DateTime.Now.ToString() + ex.Message);
                    sw.WriteLine(DateTime.Now.ToString() + errmsg);
                    sw.Flush();
                    sw.Close();
                }
                catch
                {
                    // A failure while writing the log is swallowed, so nothing escapes the
                    // background call.
                    return;
                }
            }
        }
        /// <summary>
        /// 通过文件记录程序运行过程中出现错误
        /// </summary>
        /// <param name="strerr">描述错误发生的时间和具体的功能模块</param>
        public static void WriteErrLog(string strerr, string modename)
        {
            // Logs go to a UserData folder in the parent of the application's startup directory.
            string WFPLogPath = System.IO.Path.Combine(System.IO.Directory.GetParent(System.Windows.Forms.Application.StartupPath).FullName, "UserData");
            string logPath = null;
            System.IO.StreamWriter sw;
            string strwt = null;
            try
            {
                lock (m_LockObject)
                {
                    // The yyyyMM suffix gives one file per month, and AppendText creates the file
                    // if it does not exist.
                    logPath = System.IO.Path.GetFullPath(WFPLogPath) + "\\wfpexerunerr" + DateTime.Today.ToString("yyyyMM") + ".log";
                    sw = System.IO.File.AppendText(logPath);
                    strwt = DateTime.Now.ToString() + "(" + modename + "):";
                    sw.Write(strwt);
                    strwt = strerr;
                    sw.WriteLine(strwt);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception exio)
            {
                lock (m_LockObject)
                {
                    // If the main log cannot be written, the entry and the I/O exception's message
                    // go to a separate _io file; a failure here is not caught and reaches the
                    // caller.
                    logPath = System.IO.Path.GetFullPath(WFPLogPath) + "\\wfpexerunerr_io" + DateTime.Today.ToString("yyyyMM") + ".log";
                    sw = System.IO.File.AppendText(logPath);
                    strwt = DateTime.Now.ToString() + "(" + modename + "):";
                    sw.Write(strwt);
                    strwt = strerr + "\r\n" + exio.Message;
                    sw.WriteLine(strwt);
                    sw.Flush();
                    sw.Close();
                }
            }
        }
    }
}
