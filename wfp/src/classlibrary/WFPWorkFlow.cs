/*
 * Reads a workflow's settings and starts it, and offers static calls used around login and the
 * main frame: the menu, the default workflow, the client version, the user's database switch, the
 * server to connect to and pending messages. Each call sends a named query through
 * WFPWSDataSource.WFP_SYS_ExeWTSQL and reads table 1 of the reply, and all but GetMessage repeat
 * the query while the error text reports a network problem. GetInfo, ShowMenu and GetDefaultWF
 * keep good replies in the cache under user, service address and query name. GetServadd also
 * switches the service address, trying fallback addresses from WFPConfig.ReServerAdds in turn, and
 * can change WFPConfig.Login_UserName.
 */
using System;

using System.Data;
using WFPPublic;
using wfp.classlibrary.Common;
using System.Windows.Forms;

namespace wfp.classlibrary
{
    //wfp.classlibrary.WFPWorkFlow    工作流基类
    public class WFPWorkFlow
    {
        private static string[] m_ReServadds = null;
        /// <summary>
        /// Read-only view of the static m_ReServadds; GetServadd works from WFPConfig.ReServerAdds
        /// instead.
        /// </summary>
        public static string[] ReServadds
        {
            get
            {
                return m_ReServadds;
            }
        }
        /// <summary>
        /// 工作流名
        /// </summary>
        public string Objname;
        /// <summary>
        /// Objjc, Objexplain and Memo are copied as text from row 0 by GetInfo and stay null until
        /// then.
        /// </summary>
        public string Objjc;
        public string Objexplain;
        public string Memo;

        /// <summary>
        /// Set true by GetInfo only when the ISWF column reads "1"; nothing here sets it back to
        /// false.
        /// </summary>
        public bool ISWF;
        public bool RightSelect;
        public bool RightEdit;
        public bool RightExe;
        /// <summary>
        /// BS and the three rights are read through GetBoolValue with false as the default.
        /// </summary>
        public bool BS;
        /// <summary>
        /// Sent as the user of every query and used as the first part of the GetInfo cache key.
        /// </summary>
        public string UserName;
        /// <summary>
        /// 自定义控件的附加数据（FormWork 建自定义控件时传入）
        /// </summary>
        public object UserData;
        /// <summary>
        /// Only stores the names; GetInfo or Start must be called for any query to run.
        /// </summary>
        public WFPWorkFlow(string WorkFlowName, string User_Name)
        {
            Objname = WorkFlowName;
            UserName = User_Name;
        }

        /// <summary>
        /// 功能：获取工作流基本信息
        /// </summary>
        public void GetInfo()
        {
            // Fills the fields from row 0 of table 1 of the WT_SYS_WorkFlow reply, using the
            // cached DataSet when present.
            DataSet dsData = null;
            try
            {
                string cacheKey = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkFlow_" + Objname;
                dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                if (dsData == null)
                {
                    string err;
                    int timesTemp = 0;
                    do
                    {
                        WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                        ParaList1.AddParameter("WorkFlowName", Objname);
                        dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_WorkFlow", 0, ParaList1, UserName, out err);
                        timesTemp++;
                    } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                    if (dsData != null && dsData.Tables.Count > 1)
                    {
                        Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(err))
                        {
                            WFPPublic.IOctrl.MsgShow("获取工作流基本信息失败：" + err, "WFPWorkFlow_GetInfo");
                        }
                        // Without two tables it returns with every field untouched; the message
                        // appears only when err has text.
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow("获取工作流基本信息失败：" + ex.Message, "err");
                return;
            }
            // An empty table 1 returns silently and leaves the fields as they were.
            if (dsData.Tables[1].Rows.Count == 0)
            {
                return;
            }
            Objjc = dsData.Tables[1].Rows[0]["Objjc"].ToString();
            Objexplain = dsData.Tables[1].Rows[0]["Objexplain"].ToString();
            Memo = dsData.Tables[1].Rows[0]["Memo"].ToString();

            // Only the exact text "1" sets ISWF, while the other flags go through GetBoolValue.
            if (dsData.Tables[1].Rows[0]["ISWF"].ToString() == "1")
            {
                ISWF = true;
            }
            RightEdit = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["RightEdit"], false);
            RightSelect = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["RightSelect"], false);
            RightExe = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["RightExe"], false);
            BS = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["BS"], false);
        }



        /// <summary>
        /// 功能：根据工作流名和操作人启动流程
        /// </summary>
        public WFPTaskFlow Start()
        {
            // Not cached; every call sends WT_SYS_WorkFlowStart for this workflow name.
            DataSet dsData;
            try
            {
                string err;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("WorkFlowName", Objname);
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_WorkFlowStart", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                // Any error after the retries, network or not, shows a message and returns null.
                if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("工作流启动失败：" + err, "err");
                    return null;
                }

            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow("工作流启动失败：" + ex.Message, "err");
                return null;
            }
            // A refusal comes back as an ErrMsg column in table 1, whose row 0 text is shown
            // before returning null.
            if (dsData.Tables[1].Columns.Contains("ErrMsg"))
            {
                WFPPublic.IOctrl.MsgShow(dsData.Tables[1].Rows[0]["ErrMsg"].ToString());
                return null;
            }
            // Columns are read by position: column 1 is the task flow id, read with GetIntValue
            // and default 0, and column 0 becomes StartWorkName.
            WFPTaskFlow wf = new WFPTaskFlow(Objname, WFPPublic.Utility.GetIntValue(dsData.Tables[1].Rows[0][1], 0), UserName);
            wf.StartWorkName = dsData.Tables[1].Rows[0][0].ToString();
            return wf;
        }




        /// <summary>
        /// 功能：显示系统菜单
        /// </summary>
        public static System.Data.DataTable ShowMenu(string User_Name, string BS)
        {

            // Static, so the user name and BS value come in as arguments; BS is sent to the
            // service but is not part of the cache key.
            DataSet dsData = null;

            try
            {
                string err;
                string cacheKey = User_Name + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_ShowMenu";
                // A failing cache read is swallowed and treated as a miss, so the menu is then
                // fetched from the service.
                try
                {
                    dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                }
                catch
                {
                }
                if (dsData == null)
                {
                    int timesTemp = 0;
                    do
                    {
                        WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                        ParaList1.AddParameter("BS", BS);
                        dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_ShowMenu", 0, ParaList1, User_Name, out err);
                        timesTemp++;
                    } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                    if (dsData != null && dsData.Tables.Count > 1)
                    {
                        Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                    }
                }
                // Every failure, including an exception, ends in null with no message.
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    return dsData.Tables[1];
                }
                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 获得缺省启动时的工作流，窗口交互
        /// </summary>
        public static System.Data.DataTable GetDefaultWF(string User_Name)
        {
            // No parameter list is sent; only the user name passed to the call goes with the
            // query.
            try
            {
                DataSet dsData = null;
                string cacheKey = User_Name + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_GetDefaultWF";
                dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                if (dsData == null)
                {
                    string err;
                    int timesTemp = 0;
                    do
                    {
                        dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_GetDefaultWF", 0, null, User_Name, out err);
                        timesTemp++;
                    } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                    if (dsData != null && dsData.Tables.Count > 1)
                    {
                        Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                    }
                    else if (!string.IsNullOrEmpty(err))
                    {
                        // The message is shown, and the check below still runs on whatever reply
                        // came back.
                        WFPPublic.IOctrl.MsgShow("启动缺省流程失败：" + err, "err");
                    }
                }

                if (dsData.Tables.Count > 1)
                {
                    return dsData.Tables[1];
                }
                return null;

            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow("启动缺省流程失败：" + ex.Message, "err");
                return null;

            }

        }
        /// <summary>
        /// 获得系统客户端版本所需服务器端的版本
        /// </summary>
        public static string GetWebClientVer(string User_Name)
        {
            // Reads the first cell of table 1 on every call without caching; exceptions are
            // rethrown to the caller instead of being shown.
            try
            {
                DataSet dsData = null;
                string err;
                int timesTemp = 0;
                do
                {
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_GetClientVer", 0, null, User_Name, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    return dsData.Tables[1].Rows[0][0].ToString();
                }
                return null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获得用户的数据库切换设置
        /// </summary>
        public static string GetDBSwitch(string User_Name)
        {
            // An empty first cell and any exception both give null, so a caller cannot tell a
            // missing setting from a failed call.
            try
            {
                DataSet dsData = null;
                string err;
                int timesTemp = 0;
                do
                {
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_UserDBSwitch", 0, null, User_Name, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                if (dsData != null)
                {
                    if (string.IsNullOrEmpty(dsData.Tables[1].Rows[0][0].ToString()))
                        return null;
                    else
                        return dsData.Tables[1].Rows[0][0].ToString();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 获得系统启动后，所需连接的服务器
        /// </summary>
        //以限制用户所必须连的服务器
        public static string GetServadd(string startUrl, int conType, string User_Name,string PlatformType, out string msg)
        {
            // Fallback addresses are read once, before the search starts.
            string[] sa = WFPConfig.ReServerAdds;
            msg = string.Empty;
            try
            {
                DataSet dsData = null;
                string err;
                int adri = 0;
                string temUrl = startUrl;
                // Outer loop: point the service at temUrl, run the query with retries, and move to
                // the next fallback address while the reply is null.
                do
                {
                    // Each try switches the service address used by later queries; the last
                    // address tried stays set after this method returns, even when all of them
                    // fail.
                    wfp.Server.WFPWS_DataSource.setServerUrl(temUrl, conType);
                    int timesTemp = 0;
                    do
                    {
                        WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                        ParaList1.AddParameter("PlatformType", PlatformType);
                        ParaList1.AddParameter("Nick", WFPConfig.Nick);
                        dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_UserServadd", 0, ParaList1, User_Name, out err);
                        timesTemp++;
                    } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                    // A non-null DataSet ends the search at once; a null one moves on to the next
                    // address.
                    if (dsData != null)
                    {
                        break;
                    }
                    temUrl = null;
                    if (sa != null && sa.Length > adri)
                    {
                        // Takes the next fallback address, skipping any equal to startUrl ignoring
                        // case; with startUrl "A" and sa {"a","B"}, "a" is skipped and "B" is
                        // tried, and if "B" also fails temUrl stays null and the search ends.
                        do
                        {
                            temUrl = sa[adri++];
                            if (string.Compare(startUrl, temUrl, true) == 0)//跳过已连的
                            {
                                temUrl = null;
                            }
                        } while (sa.Length > adri && string.IsNullOrEmpty(temUrl));

                    }
                } while (!string.IsNullOrEmpty(temUrl));
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    // An empty first cell returns null and leaves msg empty.
                    if (string.IsNullOrEmpty(dsData.Tables[1].Rows[0][0].ToString()))
                        return null;
                    else
                    {
                        // The optional msg column fills the out parameter, and the optional
                        // username column replaces WFPConfig.Login_UserName.
                        if (dsData.Tables[1].Columns.Contains("msg"))
                        {
                            msg = dsData.Tables[1].Rows[0]["msg"].ToString();
                        }
                        if (dsData.Tables[1].Columns.Contains("username"))
                        {
                            WFPConfig.Login_UserName = dsData.Tables[1].Rows[0]["username"].ToString();
                        }
                        // The first cell of row 0 is the address returned to the caller.
                        return dsData.Tables[1].Rows[0][0].ToString();
                    }
                }
                return null;
            }
            catch
            {
                // Exceptions are swallowed; msg keeps whatever it held when the exception was
                // thrown.
                return null;
            }
        }

        /// <summary>
        /// 获得是否有公文通知消息   立即返回表示主框架软件下次登录定时检查时间到时才会被检查
        /// </summary>
        public static DataSet GetMessage(string User_Name, Version ieVersion, bool immediately, out string infoMessage)
        {
            // Sent once with no retry and no cache; the whole reply DataSet is returned, and the
            // service's error text goes straight to infoMessage.
            try
            {
                infoMessage = null;
                DataSet dsData = null;
                WFPPublic.BytesQuery.ParaList Para = new WFPPublic.BytesQuery.ParaList();
                Para.AddParameter("wfpver", User_Name);
                Para.AddParameter("servadd", WFPConfig.WebServiceUrl);
                // Size.ToString of the primary screen working area, in the form "{Width=1920,
                // Height=1040}".
                Para.AddParameter("rp", System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size.ToString());
                Para.AddParameter("iever", ieVersion.ToString());
                Para.AddParameter("wfpver", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Para.AddParameter("osver", System.Environment.OSVersion.VersionString);
                // Passes the caller's immediately flag to the service unchanged.
                Para.AddParameter("immediately", immediately);
                dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_Message", 0, Para, User_Name, out infoMessage);
                return dsData;
            }
            catch (System.Exception ex)
            {
                // On an exception the message text is handed back through infoMessage and null is
                // returned.
                infoMessage = ex.Message;
                return null;
            }
        }
    }
}
