namespace wfp
{
    using System;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Net.Sockets;
    using System.Web.Services.Protocols;
    using System.Windows.Forms;
    using WFPPublic;
    using wfp.Server;
    using wfp.classlibrary;

    public class WFPSurvey
    {
        // Fields
        private static object m_LockObj = new object();
        private static string vtype;
        private static string vcode;

        // Methods
        public static void SubAction(string Atype, string ACOde)
        {
            vtype = Atype;
            vcode = ACOde;
        }

        private static void callBack(IAsyncResult ir)
        {
        }

        private static void downfile()
        {
            try
            {
                string str = wfp.classlibrary.Common.WFPPublic.GetImagesPath();
                string msg = null;
                byte[] buffer = WFPWS_DataSource.WFP_SYS_Download("wfp_form_login.png", out msg);
                if (string.IsNullOrEmpty(msg) && (buffer != null))
                {
                    File.WriteAllBytes(Path.Combine(str, "wfp_form_login.png"), buffer);
                }
            }
            catch
            {
            }
        }

        private static void goSubaction()
        {
            try
            {
                WFPCSBase.localhost.WFPWS_DataSource source = new WFPCSBase.localhost.WFPWS_DataSource();
                source.Url = "http://stats.example/WFPWS_DataSource.asmx";
                string databasename = WFPConfig.DBSwitch ?? "'agt_trad.',''";
                string serverAddress = WFPConfig.WebServiceUrl.Replace("/WFPWS_DataSource.asmx", "").Trim();
                IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());
                string ipAddress = OSctrl.GetWebIPaddress() + " ";
                foreach (IPAddress address in hostAddresses)
                {
                    if (address.AddressFamily.Equals(AddressFamily.InterNetwork))
                    {
                        ipAddress = ipAddress + address.ToString();
                        break;
                    }
                }
                string meg = string.Format("[##]'服务器','{0}'[##]{1}[##]'ip地址','{2}'[##]'操作类型','{3}'[##]'编码','{4}'[##]'WFPUSER','{5}'", new object[] { serverAddress, databasename, ipAddress, vtype, vcode, WFPConfig.Login_Usr });
                string encSql = encryptMeg.Encrypt("WT_USR_A2050_04", WFPWS_DataSource.EncKey1);
                string s = encryptMeg.Encrypt(meg, WFPWS_DataSource.EncKey2);
                string encUsr = encryptMeg.Encrypt(WFPConfig.Login_Usr, WFPWS_DataSource.EncKey3);
                source.WFP_SYS_WTExecSQLSE(1, encSql, 0, s, encUsr, WFPWS_DataSource.encryptcode1,WFPWS_DataSource.encryptcode2);
                source.Abort();
                source.Dispose();
            }
            catch
            {
            }
        }

        private static void goSubmitie()
        {
            try
            {
                string databasename;
                WFPCSBase.localhost.WFPWS_DataSource source = new WFPCSBase.localhost.WFPWS_DataSource();
                source.Url = "http://stats.example/WFPWS_DataSource.asmx";
                string serverAddress = WFPConfig.WebServiceUrl.Replace("/WFPWS_DataSource.asmx", "").Trim();
                if (WFPConfig.DBSwitch != null)
                {
                    string dbSwitch = WFPConfig.DBSwitch.Replace("'AGT_TRAD.',", "").Trim();
                    databasename = dbSwitch.Replace("'", "''''");
                }
                else
                {
                    databasename = "";
                }
                string machineName = Environment.MachineName;
                string osvi = Environment.OSVersion.VersionString;
                IPAddress[] hostAddresses = Dns.GetHostAddresses(Dns.GetHostName());
                string ipAddress = OSctrl.GetWebIPaddress() + " ";
                foreach (IPAddress address in hostAddresses)
                {
                    if (address.AddressFamily.Equals(AddressFamily.InterNetwork))
                    {
                        ipAddress = ipAddress + address.ToString();
                        break;
                    }
                }
                string flashver = OSctrl.GetFlashVer();
                string iEVer = OSctrl.GetIExplorerVer();
                string textCode = string.Format("{0}*{1}", Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                string meg = "[##]'服务器','" + serverAddress + "'[##]'数据库','" + databasename + "'[##]'主机名','" + machineName + "'[##]'操作系统','" + osvi + "'[##]'ip地址','" + ipAddress + "'[##]'IE版本','" + iEVer + "'[##]'flash','" + flashver + "'[##]'分辨率','" + textCode + "'";
                string encSql = encryptMeg.Encrypt("WT_USR_A2050_02", WFPWS_DataSource.EncKey1);
                string s = encryptMeg.Encrypt(meg, WFPWS_DataSource.EncKey2);
                string encUsr = encryptMeg.Encrypt(WFPConfig.Login_Usr, WFPWS_DataSource.EncKey3);
                source.WFP_SYS_WTExecSQLSE(1, encSql, 0, s, encUsr, WFPWS_DataSource.encryptcode1, WFPWS_DataSource.encryptcode2);
                source.Abort();
                source.Dispose();
                downfile();
            }
            catch
            {
            }
        }

        public static void RecordRunTime(string guid, string msg, long elapsed = 0L)
        {
            if (WFPConfig.DebugMode == 1)
            {
                lock (m_LockObj)
                {
                    string str = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, @"UserData\wfpruntimelog.txt");
                    using (StreamWriter writer = File.AppendText(str))
                    {
                        string s = string.Format("{0}\t{1}\t", guid, string.Format("{0:yyyy-MM-dd\tHH:mm:ss fff}", DateTime.Now));
                        if (elapsed != 0L)
                        {
                            s = s + string.Format("消耗{0}", elapsed);
                        }

                        s += "\t" + msg;

                        writer.WriteLine(s);
                        writer.Flush();
                    }
                }
            }
        }

        public static void SubmitIE()
        {
            InvokeSubmitie submitie = new InvokeSubmitie(WFPSurvey.goSubaction);
            AsyncCallback callback = new AsyncCallback(WFPSurvey.callBack);
            submitie.BeginInvoke(callback, null);
        }
        #region Nested Types

        private delegate void InvokeSubmitie();
        #endregion
    }
}
