/*
 * Loads and saves, for one named work and one user, what a work window is built from: its
 * settings, its first work table, attachments, panel layout, table links, and stored splitter and
 * control positions. Each lookup sends a named query with a parameter list through
 * WFPWSDataSource.WFP_SYS_ExeWTSQL, repeats it while the returned error text reports a network
 * problem, and reads its answer from table 1, the second table of the returned DataSet. GetInfo,
 * GetFirstTable, GetWorkApp and WorkPanels first look in a cache keyed by user, service address,
 * query name and work name, and store a reply there only when it has at least two tables.
 * WorkPanels and GetWorkApp also keep their table in a field, which the SetPanels overloads
 * overwrite for panels. GetInfo and both SetPanels overloads set ISMainForm.
 */
using System;
using System.Data;
using wfp.classlibrary.Common;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace wfp.classlibrary
{
    //wfp.classlibrary.WFPWork    工作基类
    public class WFPWork
    {
        //工作名
        public string Objname;//工作名称
        /// <summary>
        /// Each string field from here to WinPosition is copied as text from the column of the same
        /// name in row 0 by GetInfo, and stays null until GetInfo succeeds.
        /// </summary>
        public string Objjc;//工作简称
        public string Objexplain;//工作说明
        public string Memo;//备注
        public string WorkFlow;
        public string WorkStart;//启动
        public string StartConExp;//启动条件
        public string MoveStyle;//瞬时 持续
        public string WorkMsg;//工作提示
        public string FormIco;//图标
        public string FormImage;
        public string FormType;//窗口类型 微窗口200 多文档600 单文档400
        public string AutoClose;//自动关闭1否
        public string AutoRefresh;//自动刷新
        public string StartForm;//启动窗体 工作表，流程表，类表，数据表
        public string Resizable;//窗口长宽可变 0可用 1不可用
        public string Scrollbar;//滚动条
        public string Toolbar;//工具列
        public string Menubar;//菜单单
        public string Status;//状态栏
        public string WinType;//窗口类型
        public string WinState;//窗口类型
        public string WinWidth;//长度
        public string WinHeight;//宽度
        public string BGColor;//背景色
        public string WinPosition;//窗口打开位置
        /// <summary>
        /// The three rights are read through WFPPublic.Utility.GetBoolValue with false passed as
        /// its default.
        /// </summary>
        public bool RightEdit;//具有编辑功能
        public bool RightSelect;//具有查询功能
        public bool RightExe;//具有执行功能
        /// <summary>
        /// 判断此对象，所对应的窗体，是否是主屏体
        /// </summary>
        public bool ISMainForm = false;

        /// <summary>
        /// Reached only through the WorkTables property; no method in this class fills it.
        /// </summary>
        private WFPWorkTables m_WorkTables;

        /// <summary>
        /// Panel layout kept by WorkPanels on its first successful read and replaced by either
        /// SetPanels overload, so WorkPanels returns whichever layout was loaded last.
        /// </summary>
        private System.Data.DataTable m_Work_Panels;
        /// <summary>
        /// Attachment table kept by GetWorkApp; once set it is returned as is and never reloaded
        /// for this object.
        /// </summary>
        private System.Data.DataTable m_Work_App;
        /// <summary>
        /// Sent as the user of every query here and used as the first part of every cache key built
        /// here.
        /// </summary>
        public string UserName;

        /// <summary>
        /// Only stores the two names; no query runs until GetInfo or another member is called.
        /// </summary>
        public WFPWork(string WorkName, string User_Name)
        {
            Objname = WorkName;
            UserName = User_Name;
        }

        /// <summary>
        /// Fills the settings fields from row 0 of table 1 of the WT_SYS_Work reply, taking the
        /// cached DataSet when there is one.
        /// </summary>
        public void GetInfo()
        {
            DataSet dsData = null;
            // With UserName "u1" and Objname "W1" the key is "u1_" plus DelFileNameStr of the
            // service address plus "_WT_SYS_Work_W1".
            string cacheKey = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_Work_" + Objname;
            dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);

            if (dsData == null)
            {
                string err;
                int timesTemp = 0;
                // The query runs once and repeats only while err contains the network-problem
                // marker; with WFPConfig.trytimes at 2 it runs at most 3 times (timesTemp 1 and 2
                // pass the test, 3 fails), and any other error ends the loop at once.
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("WorkName", Objname);
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_Work", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                // Only replies with at least two tables are cached, so a failed lookup is sent to
                // the service again on the next call.
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                }
                else if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow(err, "WFPWork.GetInfo", 2);
                }
            }
            // Without a second table nothing is changed; when the reply is missing and err is
            // empty the method returns without a message.
            if (dsData == null || dsData.Tables.Count < 2)
                return;
            // An empty table 1 shows a message and leaves every field at its previous value.
            if (dsData.Tables[1].Rows.Count == 0)
            {
                WFPPublic.IOctrl.MsgShow("没有获取到对应的工作信息!参考工作：" + Objname, "WFPWork.GetInfo", 2);
                return;
            }

            // Only row 0 is read; any further rows are ignored.
            Objjc = dsData.Tables[1].Rows[0]["Objjc"].ToString();
            Objexplain = dsData.Tables[1].Rows[0]["Objexplain"].ToString();
            Memo = dsData.Tables[1].Rows[0]["Memo"].ToString();
            WorkFlow = dsData.Tables[1].Rows[0]["WorkFlow"].ToString();
            WorkStart = dsData.Tables[1].Rows[0]["WorkStart"].ToString();
            StartConExp = dsData.Tables[1].Rows[0]["StartConExp"].ToString();
            MoveStyle = dsData.Tables[1].Rows[0]["MoveStyle"].ToString();
            WorkMsg = dsData.Tables[1].Rows[0]["WorkMsg"].ToString();
            FormIco = dsData.Tables[1].Rows[0]["FormIco"].ToString();
            FormImage = dsData.Tables[1].Rows[0]["FormImage"].ToString();
            FormType = dsData.Tables[1].Rows[0]["FormType"].ToString();
            AutoClose = dsData.Tables[1].Rows[0]["AutoClose"].ToString();
            AutoRefresh = dsData.Tables[1].Rows[0]["AutoRefresh"].ToString();
            StartForm = dsData.Tables[1].Rows[0]["StartForm"].ToString();
            Resizable = dsData.Tables[1].Rows[0]["Resizable"].ToString();
            Scrollbar = dsData.Tables[1].Rows[0]["Scrollbar"].ToString();
            Toolbar = dsData.Tables[1].Rows[0]["Toolbar"].ToString();
            Menubar = dsData.Tables[1].Rows[0]["Menubar"].ToString();
            Status = dsData.Tables[1].Rows[0]["Status"].ToString();
            WinType = dsData.Tables[1].Rows[0]["WinType"].ToString();
            WinState = dsData.Tables[1].Rows[0]["WinState"].ToString();
            WinWidth = dsData.Tables[1].Rows[0]["WinWidth"].ToString();
            WinHeight = dsData.Tables[1].Rows[0]["WinHeight"].ToString();
            BGColor = dsData.Tables[1].Rows[0]["BGColor"].ToString();
            WinPosition = dsData.Tables[1].Rows[0]["WinPosition"].ToString();
            // GetBoolValue gets false as the default for the three rights.
            RightEdit = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["RightEdit"], false);
            RightSelect = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["RightSelect"], false);
            RightExe = WFPPublic.Utility.GetBoolValue(dsData.Tables[1].Rows[0]["RightExe"], false);
            // Set only after every column has been copied, so a missing column, which makes
            // DataRow indexing throw out of this method, leaves ISMainForm unchanged.
            ISMainForm = true;
        }
        /// <summary>
        /// Plain accessor for m_WorkTables.
        /// </summary>
        public WFPWorkTables WorkTables
        {
            get { return m_WorkTables; }
            set { m_WorkTables = value; }
        }


        /// <summary>
        /// Asks the service through WT_SYS_WorkStart to start this work within the task flow
        /// TaskFlowID and wraps the returned TaskID in a new WFPTask; no cache is used, so every
        /// call sends a new start request.
        /// </summary>
        public WFPTask Start(int TaskFlowID)
        {
            DataSet dsTemp;
            string err;//返回错误消息
            try
            {
                int timesTemp = 0;//执行次数
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("TaskFlowID", TaskFlowID);
                    ParaList1.AddParameter("WorkName", Objname);
                    dsTemp = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_WorkStart", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                // Any error still present after the retries, network or not, stops the start,
                // shows a message and returns null.
                if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("工作启动失败：" + err, "Start");
                    return null;
                }

            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow("工作启动失败：" + ex.Message, "Start");
                return null;
            }
            // The service reports a refusal as an ErrMsg column in table 1; its row 0 text is
            // shown in a plain message box and no task is made.
            if (dsTemp.Tables[1].Columns.Contains("ErrMsg"))
            {
                MessageBox.Show(dsTemp.Tables[1].Rows[0]["ErrMsg"].ToString());
                return null;
            }
            // TaskID is read with GetIntValue and a default of 0, and the task gets this work's
            // name and user.
            return new WFPTask(Objname, WFPPublic.Utility.GetIntValue(dsTemp.Tables[1].Rows[0]["TaskID"], 0), UserName);
        }

        /// <summary>
        /// Cached under its own key. Once the service returns at least two tables the result is
        /// cached; otherwise a level-3 message is shown and null returned.
        /// </summary>
        public System.Data.DataTable GetFirstTable()
        {
            DataSet dsData = null;
            try
            {
                // Same key scheme as GetInfo with "_WT_SYS_WorkFirstTb_" as the query part, so the
                // two replies are cached apart.
                string cacheKey = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkFirstTb_" + Objname;
                dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                if (dsData == null)
                {
                    string err;
                    int timesTemp = 0;
                    do
                    {
                        WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                        ParaList1.AddParameter("WorkName", Objname);
                        dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_WorkFirstTb", 0, ParaList1, UserName, out err);
                        timesTemp++;
                    } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                    if (dsData != null && dsData.Tables.Count > 1)
                    {
                        Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                    }
                    else
                    {
                        // Unlike GetInfo, this message is shown even when err is empty.
                        WFPPublic.IOctrl.MsgShow("获得第一个工作表失败：" + err, "获得第一个工作表", 3);
                        return null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from the lookup or cache are shown and turned into a null result.
                WFPPublic.IOctrl.MsgShow("获得第一个工作表失败：" + ex.Message, "err");
                return null;

            }
            // Table 1 of either the cached or the new reply.
            return dsData.Tables[1];

        }


        /// <summary>
        /// Returns the attachment table of this work from WT_SYS_GetWorkApp; after the first
        /// success later reads come from m_Work_App without touching the cache or the service.
        /// </summary>
        public System.Data.DataTable GetWorkApp
        {
            get
            {
                if (m_Work_App != null)
                    return m_Work_App;
                DataSet dsData = null;
                try
                {
                    // Key part "_WT_SYS_GetWorkApp_" keeps this reply apart from the other cached
                    // queries of the same work.
                    string cacheKey = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_GetWorkApp_" + Objname;
                    dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                    if (dsData == null)
                    {

                        string err;
                        int timesTemp = 0;
                        do
                        {
                            WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                            ParaList1.AddParameter("WorkName", Objname);
                            dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_GetWorkApp", 0, ParaList1, UserName, out err);
                            timesTemp++;
                        } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                        if (dsData != null && dsData.Tables.Count > 1)
                        {
                            Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                        }
                        else if (!string.IsNullOrEmpty(err))
                        {
                            // A service error shows a level 3 message and returns null, leaving
                            // m_Work_App unset so the next read tries again.
                            WFPPublic.IOctrl.MsgShow("获取工作附件失败：" + err, "获取工作附件", 3);
                            return null;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    WFPPublic.IOctrl.MsgShow("获取工作附件失败：" + ex.Message, "err");
                    return null;

                }
                // Stored before returning so that later reads skip the lookup entirely.
                m_Work_App = dsData.Tables[1];
                return dsData.Tables[1];



            }

        }

        /// <summary>
        /// Fetches one attachment of this work, chosen by FileName and FileVersion, through
        /// WT_SYS_OpenWorkApp; results are neither cached nor kept, so each call goes to the
        /// service.
        /// </summary>
        public System.Data.DataTable OpenApp(string FileName, string FileVersion)
        {
            DataSet dsData;
            try
            {

                string err;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("WorkName", Objname);
                    ParaList1.AddParameter("FileName", FileName);
                    ParaList1.AddParameter("FileVersion", FileVersion);
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_OpenWorkApp", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                // Any error left after the retries shows a message and returns null.
                if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("打开工作附件失败：" + err, "打开工作");
                    return null;
                }

            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow("打开工作附件失败：" + ex.Message, "err");
                return null;
            }

            // A reply without a second table returns null with no message.
            if (dsData != null && dsData.Tables.Count > 1)
            {
                return dsData.Tables[1];
            }
            return null;

        }


        /// <summary>
        /// Returns the panel layout of this work from WT_SYS_ShowPanel, sending the work name as
        /// the Objname parameter; the first table obtained is kept in m_Work_Panels.
        /// </summary>
        public System.Data.DataTable WorkPanels
        {
            get
            {
                if (m_Work_Panels != null)
                    return m_Work_Panels;
                try
                {
                    DataSet dsData = null;
                    // SaveSplDistance clears this same key for split types other than "Table", so
                    // a new splitter position is fetched again on the next cache lookup.
                    string cacheKey = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_ShowPanel_" + Objname;
                    dsData = Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                    if (dsData == null)
                    {
                        string err;
                        int timesTemp = 0;
                        do
                        {
                            WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                            ParaList1.AddParameter("Objname", Objname);
                            dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_ShowPanel", 0, ParaList1, UserName, out err);
                            timesTemp++;
                        } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                        if (dsData != null && dsData.Tables.Count > 1)
                        {
                            Common.WFPPublic.SetCacheDataset(dsData, cacheKey);
                        }
                        else if (!string.IsNullOrEmpty(err))
                        {
                            // The message is shown but the method goes on to read table 1; the
                            // catch below reports any exception from there and returns null.
                            WFPPublic.IOctrl.MsgShow("获得工作布局失败：" + err, "获得工作", 2);
                        }
                    }
                    m_Work_Panels = dsData.Tables[1];
                    return m_Work_Panels;

                }
                catch (System.Exception ex)
                {
                    WFPPublic.IOctrl.MsgShow("获得工作布局失败：" + ex.Message, "err");
                    return null;
                }
            }
        }
        /// <summary>
        /// Loads the layout of another work table, WorkTableName, straight from the service without
        /// reading or writing the cache, and puts it in m_Work_Panels so later reads of WorkPanels
        /// return it.
        /// </summary>
        public void SetPanels(string WorkTableName)
        {
            try
            {
                string err;
                DataSet dsData;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("Objname", WorkTableName);
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_ShowPanel", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    m_Work_Panels = dsData.Tables[1];
                    // Cleared only on success, marking the held layout as belonging to a subtable
                    // rather than to this work.
                    ISMainForm = false;
                }
                else if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("保存子工作表布局失败：" + err, "SetPanels", 2);
                }


            }
            catch (System.Exception ex)
            {

                WFPPublic.IOctrl.MsgShow("保存子工作表布局失败：" + ex.Message, "err", 2);
            }

        }

        /// <summary>
        /// Reloads this work's own layout from the service, skipping the cache, and marks it as the
        /// main form again, which undoes the effect of SetPanels(string) on WorkPanels and
        /// ISMainForm.
        /// </summary>
        public void SetPanels()
        {
            try
            {
                string err;
                DataSet dsData;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("Objname", Objname);
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_ShowPanel", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    m_Work_Panels = dsData.Tables[1];
                    ISMainForm = true;
                }
                else if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("保存工作表布局失败：" + err, "err", 2);
                }

            }
            catch (System.Exception ex)
            {

                WFPPublic.IOctrl.MsgShow("保存工作表布局失败：" + ex.Message, "err", 2);
            }

        }
        /// <summary>
        /// Looks up the link named LinkName through WT_SYS_WorkTableLink and returns table 1, or
        /// null when the reply has fewer than two tables or an exception occurs; nothing is cached.
        /// </summary>
        public System.Data.DataTable WorTablekLink(string LinkName)
        {
            try
            {
                string err;
                DataSet dsData;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("LinkName", LinkName);
                    dsData = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_WorkTableLink", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                if (dsData != null && dsData.Tables.Count > 1)
                {
                    return dsData.Tables[1];
                }
                else
                {
                    // A short reply with an empty err returns null without a message.
                    if (!string.IsNullOrEmpty(err))
                    {
                        WFPPublic.IOctrl.MsgShow("获取工作表连接失败：" + err, "WorTablekLink", 2);
                    }
                }
                return null;

            }
            catch (System.Exception ex)
            {
                WFPPublic.IOctrl.MsgShow("获取工作表连接失败：" + ex.Message, "err");
                return null;
            }

        }

        /// <summary>
        /// 保存分割位置
        /// </summary>
        /// <param name="SplName">分割器名</param>
        /// <param name="Distance">分割器dock列表状态</param>
        public void SaveSplDistance(string SplName, string Distance, string SplType)
        {
            // Sends the splitter name, its state string and SplType to WT_SYS_SaveDistance; the
            // returned DataSet is discarded and only err decides success.
            try
            {
                string err;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    ParaList1.AddParameter("Objname", SplName);
                    ParaList1.AddParameter("Distance", Distance);
                    ParaList1.AddParameter("SplType", SplType);
                    ParaList1.AddParameter("Objname", SplName);
                    WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_SaveDistance", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                // A stored position is read again when the work is opened next in this run: the cached work table
                // (Table) or panels of the work (Link) are dropped.
                if (string.IsNullOrEmpty(err))
                    Common.WFPPublic.SetCacheDataset(null, UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + (SplType == "Table" ? "_WT_SYS_WorkTable_" + SplName : "_WT_SYS_ShowPanel_" + Objname));
                // Runs after the cache step, which was skipped because err is set.
                if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("保存分割位置失败：" + err, "SaveSplDistance");
                }

            }
            catch (System.Exception ex)
            {

                WFPPublic.IOctrl.MsgShow("保存分割位置失败：" + ex.Message, "err");
            }

        }



        /// <summary>
        /// 保存工作表布局
        /// </summary>
        /// <param name="FieldName">控件名</param>
        /// <param name="CtrlLeft">工作表Left</param>
        /// <param name="CtrlTop">工作表Top</param>
        /// <param name="CtrlHeight">工作表Height</param>
        /// <param name="CtrlWidth">工作表Width</param>
        public void SaveCtrlDistance(string WorkTableName, string FieldName, int CtrlLeft, int CtrlTop, int CtrlHeight, int CtrlWidth)
        {
            // Stores the bounds of control FieldName on work table WorkTableName through
            // WT_SYS_SaveCtrlDist; unlike SaveSplDistance, no cache entry is cleared afterwards.
            try
            {
                string err;
                int timesTemp = 0;
                do
                {
                    WFPPublic.BytesQuery.ParaList ParaList1 = new WFPPublic.BytesQuery.ParaList();
                    // Parameters are added as Left, Top, Width, Height, while the method signature
                    // takes Height before Width.
                    ParaList1.AddParameter("MyCtrlLeft", CtrlLeft);
                    ParaList1.AddParameter("MyCtrlTop", CtrlTop);
                    ParaList1.AddParameter("MyCtrlWidth", CtrlWidth);
                    ParaList1.AddParameter("MyCtrlHeight", CtrlHeight);
                    ParaList1.AddParameter("MyWorkFieldName", FieldName);
                    ParaList1.AddParameter("MyWorkTableName", WorkTableName);
                    WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_SaveCtrlDist", 0, ParaList1, UserName, out err);
                    timesTemp++;
                } while (timesTemp <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                // Only err is checked; the returned DataSet is not kept.
                if (!string.IsNullOrEmpty(err))
                {
                    WFPPublic.IOctrl.MsgShow("保存控件形状失败：" + err, "SaveCtrlDistance");
                }

            }
            catch (System.Exception ex)
            {

                WFPPublic.IOctrl.MsgShow("保存控件形状失败：" + ex.Message, "err");
            }

        }

        /// <summary>
        /// Objname "W1" with Objjc "Orders" gives "W1 Orders"; before GetInfo fills Objjc the
        /// result is "W1 " because a null argument formats as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", Objname, Objjc);
        }



    }
}
