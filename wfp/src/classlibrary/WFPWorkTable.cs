/*
 * Keeps one work table's settings and runs its whole lifecycle against the remote WFP service.
 * GetInfo loads the header flags and rights, and caches the result per user and service URL. Start
 * checks the execute right, asks the server to open the table, and fetches its data, using the
 * cache on first load when caching is on. startByDataSet then turns that data into a WFPTaskRecord
 * with primary key, defaults and code tables. CreateOrRefreshForm has FormWork build the controls,
 * and DBInsert, DBUpdate and DBDelete send writes gated by the rights. GetInfo must run before
 * Start or the DB methods, since every right stays false until it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WFPPublic.BytesQuery;
using WFPPublic;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using DevExpress.Utils;
using wfp.classlibrary.Common;
using Microsoft.VisualBasic;
using NPOI.HSSF.UserModel;
using System.Diagnostics;

namespace wfp.classlibrary
{
    /// <summary>
    /// 工作表相关信息
    /// </summary>
    public class WFPWorkTable
    {
        /// <summary>
        /// 英文名
        /// </summary>
        public string Objname;
        /// <summary>
        /// 简称
        /// </summary>
        public string Objjc;
        /// <summary>
        /// 描述
        /// </summary>
        public string Objexplain;
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo;
        /// <summary>
        /// 工作表构成模式
        /// </summary>
        public string WorkTableCtrl;
        /// <summary>
        /// Header flags, all false until GetInfo copies them from the header row.
        /// </summary>
        public bool Visible;
        public bool Enable;
        public bool ISWF;
        public bool UserCloseform;
        /// <summary>
        /// Filled from the header column "RunOnTime", not a column of the same name.
        /// </summary>
        public bool RunOnLoad;
        private int isedit;
        /// <summary>
        /// Backing field for WFPGuid, created on first read.
        /// </summary>
        private string wfpguid;
        public string FormStyle;
        private struct BuildFlag
        {
            bool Builded;
            FormWork Work;
        }
        /// <summary>
        /// The first read makes a new GUID and keeps it, so the value is stable for this instance
        /// and differs between instances.
        /// </summary>
        public string WFPGuid
        {
            get
            {
                if (string.IsNullOrEmpty(wfpguid))
                {
                    wfpguid = Guid.NewGuid().ToString();
                }
                return wfpguid;
            }
        }
        /// <summary>
        /// Exposed as ListPar; doWithCodes sends it as the parameter list when a code field names
        /// another work table ("#WT_...").
        /// </summary>
        WFPPublic.BytesQuery.ParaList m_ListPar = new WFPPublic.BytesQuery.ParaList();
        WFPPublic.BytesQuery.ParaList m_ListArg = new WFPPublic.BytesQuery.ParaList();
        /// <summary>
        /// Splitter distance from the header, 0 when the value cannot be read as an int.
        /// </summary>
        public int SplDistance;
        /// <summary>
        /// The Right* flags gate the operations: RightExe for Start, RightSelect for returning the
        /// started record, and RightInsert, RightEdit and RightDelete for the three DB methods.
        /// </summary>
        public bool RightDelete;
        public bool RightInsert;
        public bool RightEdit;
        public bool RightSelect;
        public bool RightExe;
        public bool SqlInsert;
        public bool SqlEdit;
        public bool SqlDelete;
        public string UserName;
        /// <summary>
        /// Backing field for StrFilter, which hides a null as "".
        /// </summary>
        private string Str_Filter;
        public bool Toolbar;
        public bool IsSeveQuery;
        /// <summary>
        /// Starts true and is read and written only through CanInsert.
        /// </summary>
        bool Can_Insert = true;
        private bool m_SumRow;
        public bool NavType;
        /// <summary>
        /// Raw RefreshWTS string from the header; IsRefreshWTS starts true and is not touched by
        /// GetInfo.
        /// </summary>
        public string RefreshWTS;
        public bool IsRefreshWTS = true;
        /// <summary>
        /// The grid attached by the caller; refreshCodes pushes code tables into its columns when
        /// it is set.
        /// </summary>
        WFPPublic.IGrid m_Grid;
        /// <summary>
        /// Read-only mode is derived from the rights alone: 0 when insert, edit and delete are all
        /// denied, otherwise 1. For example, RightEdit true with the other two false gives 1.
        /// CreateOrRefreshForm uses 0 to choose the plain grid layout.
        /// </summary>
        public int isEdit
        {
            get { return (!RightInsert && !RightEdit && !RightDelete) ? 0 : 1; }
            set { isedit = value; }
        }

        public bool SumRow
        {
            get { return m_SumRow; }
            set { m_SumRow = value; }
        }
        /// <summary>
        /// Workflow-saved flag, toggled by GetIFWFState and exposed as IfSaveWf.
        /// </summary>
        bool ifSave_Wf = false;
        /// <summary>
        /// Set by Start; refreshCodes reads its WorkFieldSet to find code fields.
        /// </summary>
        WFPTaskRecord m_TaskRecord;
        public WFPTaskRecord TaskRecord
        {
            get { return m_TaskRecord; }
            set { m_TaskRecord = value; }
        }
        public bool WorkCreated
        {
            get { return m_WorkCreated; }
            set { m_WorkCreated = value; }
        }
        public WFPPublic.IGrid Grid
        {
            get { return m_Grid; }
            set { m_Grid = value; }
        }
        public FormWork FormWork
        {
            get { return m_FormWork; }
        }
        /// <summary>
        /// Changed by GetInfo only when the header has a WinCompare column.
        /// </summary>
        public bool WinCompare = false;
        /// <summary>
        /// Filled by startByDataSet from DataCtrl.getColumnCode applied to the result table.
        /// </summary>
        public DataSet ColDataCode = null;
        /// <summary>
        /// Set from the optional "IsPaging" header column through StrToInt, and left as is when the
        /// column is missing.
        /// </summary>
        private int ispaging;
        /// <summary>
        /// Code tables keyed by TableName (the field name), compared case-insensitively. addCodes
        /// fills it and GetCodes reads it.
        /// </summary>
        private List<DataTable> m_Codes;
        public WFPWorkTable(FormWork formWork, string WorkTableName, string User_Name)
        {
            // The FormWork may be null; CreateOrRefreshForm then builds nothing and reports
            // success.
            m_FormWork = formWork;
            this.Objname = WorkTableName;
            UserName = User_Name;
            m_Codes = new List<DataTable>();   //此列表用来存放所有的代码表
        }

        #region  #方法GetInfo(bool需要记录, out string title, out string infoMessage)
        ///<summary>
        ///<para>读表头记录</para>
        ///</summary>
        public bool GetInfo(out string title, out string infoMessage)
        {
            // Both out values stay null on success and on a plain "no data" false. They are set
            // only when the server reports an error or an exception is thrown.
            title = null;
            infoMessage = null;
            DataSet ds = null;
            try
            {
                // The cache key joins user, cleaned service URL and table name. For user "u1" and
                // table "T1" it is "u1_<cleaned url>_WT_SYS_WorkTable_T1", so different users or
                // servers never share header data.
                string cachename = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkTable_" + this.Objname;
                ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(cachename, 1);
                if (ds == null)
                {
                    #region  #WFPDLCall WFP_SYS_ExeWTSQL(0, null, "WT_SYS_WorkTable", 0, new ParaList().AddParameter("WorkTableName", this.Objname), UserName, new ParaList(),out ds, out errMsg)

                    string errMsg;
                    ParaList infoPar = new ParaList();
                    infoPar.AddParameter("WorkTableName", this.Objname);
                    ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.WorkTable, null,
                                                                       "WT_SYS_WorkTable", 0,
                                                                        infoPar,
                                                                       UserName, out errMsg);
                    // Only a reply with at least two tables is cached, because table 1 holds the
                    // header row. A null reply with no error text falls through to the final false
                    // with no message.
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(ds, cachename);
                    }
                    else if (!string.IsNullOrEmpty(errMsg))
                    {
                        title = "错误";
                        infoMessage = "获取工作表基本信息失败：" + errMsg;
                        return false;
                    }

                    #endregion
                }
                    
            }
            catch (System.Exception err)
            {
                title = "错误";
                infoMessage = "获取工作表基本信息失败：" + err.Message;
                return false;
            }
            // Row 0 of table 1 is the header record. When it is missing the method returns false
            // and leaves every field as it was.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                this.Objjc = ds.Tables[1].Rows[0]["Objjc"].ToString(); ;
                this.Objexplain = ds.Tables[1].Rows[0]["Objexplain"].ToString();
                this.Memo = ds.Tables[1].Rows[0]["Memo"].ToString(); ;
                this.WorkTableCtrl = ds.Tables[1].Rows[0]["WorkTableCtrl"].ToString();
                this.Visible = Utility.GetBoolValue(ds.Tables[1].Rows[0]["Visible"], false);
                this.Enable = Utility.GetBoolValue(ds.Tables[1].Rows[0]["Enable"], false);
                this.ISWF = Utility.GetBoolValue(ds.Tables[1].Rows[0]["ISWF"], false);
                this.RunOnLoad = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RunOnTime"], false);
                this.FormStyle = ds.Tables[1].Rows[0]["FormStyle"].ToString();
                this.SplDistance = Utility.GetIntValue(ds.Tables[1].Rows[0]["SplDistance"], 0);
                this.RightDelete = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RightDelete"], false);
                this.RightInsert = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RightInsert"], false);
                this.RightEdit = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RightEdit"], false);
                this.RightSelect = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RightSelect"], false);
                this.RightExe = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RightExe"], false);
                // RightExport defaults to true when the column is absent or unreadable, unlike the
                // other rights, which default to false.
                if (ds.Tables[1].Columns.Contains("RightExport"))
                    m_RightExport = Utility.GetBoolValue(ds.Tables[1].Rows[0]["RightExport"], true);
                else
                    m_RightExport = true;
                this.SqlInsert = Utility.GetBoolValue(ds.Tables[1].Rows[0]["SqlInsert"], false);
                this.SqlEdit = Utility.GetBoolValue(ds.Tables[1].Rows[0]["SqlEdit"], false);
                this.SqlDelete = Utility.GetBoolValue(ds.Tables[1].Rows[0]["SqlDelete"], false);
                this.Toolbar = Utility.GetBoolValue(ds.Tables[1].Rows[0]["Toolbar"], false);
                this.SumRow = Utility.GetBoolValue(ds.Tables[1].Rows[0]["SumRow"], false);
                this.NavType = Utility.GetBoolValue(ds.Tables[1].Rows[0]["NavType"], false);
                if (ds.Tables[1].Columns.Contains("WinCompare"))
                {
                    this.WinCompare = Utility.GetBoolValue(ds.Tables[1].Rows[0]["WinCompare"], false);
                }
                this.RefreshWTS = ds.Tables[1].Rows[0]["RefreshWTS"].ToString();
                // The columns checked with Contains are optional, so older header layouts still
                // load and fall back to the defaults shown.
                if (ds.Tables[1].Columns.Contains("IsPaging"))
                    ispaging = (DataCtrl.StrToInt(ds.Tables[1].Rows[0]["IsPaging"].ToString()));
                if (ds.Tables[1].Columns.Contains("IsSeveQuery"))
                    this.IsSeveQuery = Utility.GetBoolValue(ds.Tables[1].Rows[0]["IsSeveQuery"], false);
                else
                    this.IsSeveQuery = false;

                if (ds.Tables[1].Columns.Contains("DevFilterRow"))
                    this.DevFilterRow = Utility.GetBoolValue(ds.Tables[1].Rows[0]["DevFilterRow"], false);
                else
                    this.DevFilterRow = false;
                if (ds.Tables[1].Columns.Contains("PartialRefreshKey"))
                    this.PartialRefreshKey = ds.Tables[1].Rows[0]["PartialRefreshKey"].ToString();
                else
                    this.PartialRefreshKey = "";
                if (ds.Tables[1].Columns.Contains("IsCacheTable"))
                    this.IsCacheTable = Utility.GetBoolValue(ds.Tables[1].Rows[0]["IsCacheTable"], false);
                else
                    this.IsCacheTable = false;
                if (ds.Tables[1].Columns.Contains("IsChooseAll"))
                    this.IsChooseAll = Utility.GetBoolValue(ds.Tables[1].Rows[0]["IsChooseAll"], false);
                else
                    this.IsChooseAll = false;
                if (ds.Tables[1].Columns.Contains("IsMultilayerHeader"))
                    this.IsMultilayerHeader = Utility.GetBoolValue(ds.Tables[1].Rows[0]["IsMultilayerHeader"], false);
                else
                    this.IsMultilayerHeader = false;

                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        FormWork m_FormWork;
        private bool m_WorkCreated;
        public int IsPaging
        {
            get { return ispaging; }
            set { ispaging = value; }
        }
        public WFPC_Pager AppPager = null;
        public bool CreateOrRefreshForm(bool initialize, DataTable dataTable, out string infoMessage)
        {
            try
            {
                infoMessage = null;
                // With no form there is nothing to build, so the call counts as success.
                if (m_FormWork == null)
                {
                    return true;
                }
                // Layout is suspended here and resumed in finally, so an exception during building
                // still resumes layout.
                m_FormWork.SuspendLayout();

                // Code tables are refreshed only on a second or later call, because the first
                // build already reads the freshly loaded codes.
                if (m_WorkCreated)
                {
                    refreshCodes();
                }
                // Read-only grid path: used when the control mode is empty or contains "G", no
                // write right is granted, and the table is not a workflow table. For example,
                // WorkTableCtrl "FG" with no rights gives BuildCtrls, while "F" or any write right
                // gives BuildControls.
                if ((string.IsNullOrEmpty(this.WorkTableCtrl) || this.WorkTableCtrl.IndexOf("G") >= 0) && isEdit == 0 && !this.ISWF)
                {
                    if (this.IsMultilayerHeader)
                        m_FormWork.BuildMultilayerCtrls(this);
                    else
                        m_FormWork.BuildCtrls(this);
                    // The filter flag is reset only on the read-only grid path.
                    IsFilter = false;
                }
                else
                    m_FormWork.BuildControls(this);
                // Set only after a build returns; an exception leaves the previous value.
                m_WorkCreated = true;
                return true;
            }
            catch (Exception err)
            {
                // The message carries the stack trace and target site so that build failures can
                // be traced.
                infoMessage = string.Format("{0}\r\n{1}\r\n{2}", err.Message, err.StackTrace, err.TargetSite);
                return false;
            }
            finally
            {
                if (m_FormWork != null)
                    m_FormWork.ResumeLayout();
            }
        }

        private void refreshCodes()
        {
            // Reads TaskRecord, so it relies on Start having set a record first; a record with no
            // field set is a quiet no-op.
            if (TaskRecord.WorkFieldSet == null)
            {
                return;
            }
            // The split container is named "split_" plus the table name and is searched for
            // recursively.
            Control[] c = m_FormWork.Controls.Find("split_" + Objname, true);
            if (c == null || c.Length == 0)
            {
                return;
            }
            WFPSplitContainer split = c[0] as WFPSplitContainer;
            // Only fields of type 'code' or 'codes' have code tables.
            DataRow[] drCodes = TaskRecord.WorkFieldSet.Select("fieldtype='code' or fieldtype='codes'");
            if (drCodes == null || drCodes.Length == 0)
            {
                return;
            }
            IGrid grid = m_Grid;
            foreach (DataRow dr in drCodes)
            {
                string objName = dr["objName"].ToString();
                // Editor controls are named "ctrl" + table name + field name, e.g. table "T1" and
                // field "Dept" give "ctrlT1Dept".
                Control[] cc = split.Controls.Find("ctrl" + Objname + objName, true);
                if (cc != null && cc.Length > 0)
                {
                    IDataCode code = cc[0] as IDataCode;
                    if (code != null)
                    {
                        // GetCodes returns null when no code table was loaded for this field.
                        code.DataCode = GetCodes(objName);
                    }
                }
                if (grid != null)
                {
                    // The grid column gets the same table the editor control gets.
                    grid.SetColumnDataSource(objName, GetCodes(objName));
                }
            }
        }

        public void GetIFWFState(int TaskID, out string title, out string infoMessage)
        {
            title = null;
            infoMessage = null;
            try
            {
                // Toggles: when this is a workflow table not yet marked saved, the server is
                // asked. In every other case, including when the flag is already true, the flag is
                // reset to false.
                if (this.ISWF && this.ifSave_Wf == false)
                {

                    #region  #WFPDLCall WFP_SYS_ExeWTSQL(0, null, "WT_SYS_ShowRecord", 0, new ParaList().AddParameter("WorkTable", this.Objname).AddParameter("TaskID", TaskID), UserName, new ParaList(),out ds, out errMsg)
                    string errMsg;
                    ParaList statePar = new ParaList();
                    statePar.AddParameter("WorkTable", this.Objname);
                    statePar.AddParameter("TaskID", TaskID);
                    DataSet ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.WorkTable, null,
                                                                       "WT_SYS_ShowRecord", 0,
                                                                        statePar,
                                                                       UserName, out errMsg);
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        // Only the value "1" marks the record saved; any other value leaves the
                        // flag false.
                        if (ds.Tables[1].Rows[0]["IFWF"].ToString() == "1")
                        {
                            this.ifSave_Wf = true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(errMsg))
                    {
                        // Errors are reported only through the out values; the flag stays
                        // unchanged.
                        title = "错误";
                        infoMessage = "获取工作表状态失败：" + errMsg;
                    }

                    #endregion
                }
                else
                {
                    this.ifSave_Wf = false;
                }
            }
            catch (System.Exception err)
            {
                title = "错误";
                infoMessage = "获取工作表状态失败：" + err.Message;
            }
        }

        public bool CanInsert
        {
            get { return Can_Insert; }
            set { Can_Insert = value; }
        }

        public bool IfSaveWf
        {
            get { return ifSave_Wf; }
            set { ifSave_Wf = value; }
        }
        private bool m_RightExport;
        public bool RightExport
        {
            get { return m_RightExport; }
            set { m_RightExport = value; }
        }

        /// <summary>
        /// Set by the DB methods: true once the right check passes, false when the right is missing
        /// or the server replies with errmsg/warmsg.
        /// </summary>
        private bool isdataposs;

        public bool isDataPoss
        {
            get { return isdataposs; }
            set { isdataposs = value; }
        }


        /// <summary>
        /// 获取工作表运行流文件
        /// </summary>
        /// <returns></returns>
        public static DataTable GetRecordStream(int TaskID, string WorkTable)
        {
            try
            {
                // Returns the service's first table renamed to the work table name, or null when
                // nothing comes back. Errors are shown in a message box, not thrown.
                DataTable dt = null;
                string errMsg;
                DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_GetRecordStream(TaskID, WorkTable, out errMsg);
                if (ds != null && ds.Tables.Count > 0)
                {
                    dt = ds.Tables[0];
                    dt.TableName = WorkTable;
                }
                else if (!string.IsNullOrEmpty(errMsg))
                {
                    IOctrl.MsgShow("获取工作表运行流文件失败：" + errMsg, "GetRecordStream");
                }
                return dt;
            }
            catch (System.Exception err)
            {
                IOctrl.MsgShow("获取工作表运行流文件失败：" + err.Message, "err");
                return null;
            }
        }

        public static void SaveRecordStream(int TaskID, string WorkTable, string User_Name, DataTable dt)
        {
            DataSet ds = new DataSet();
            // dt must not already belong to another DataSet, because Add throws outside the try
            // block.
            ds.Tables.Add(dt);
            string errMsg = null;
            try
            {
                // Runs up to trytimes + 1 calls and retries only on errors whose text contains
                // "网络问题". For example, trytimes 2 allows three calls. Any other error, or success,
                // stops the loop at once.
                for (int i = 0; i <= WFPConfig.trytimes; i++)
                {
                    wfp.Server.WFPWS_DataSource.WFP_SYS_SaveRecordStream(User_Name, TaskID, WorkTable, DataCtrl.ZipDataset(ds), out errMsg);
                    if (string.IsNullOrEmpty(errMsg) || !errMsg.Contains("网络问题"))
                        break;
                }
                // Only the error from the last attempt is shown.
                if (!string.IsNullOrEmpty(errMsg))
                {
                    IOctrl.MsgShow("保存工作表流文件失败：" + errMsg, "保存工作表流文件");
                }
            }
            catch (System.Exception err)
            {
                IOctrl.MsgShow("保存工作表流文件失败：" + err.Message, "err");
            }
        }
        public WFPTaskRecord Start(int taskID, ParaList list, out string title, out string infoMessage)
        {
            title = null;
            infoMessage = null;
            // The execute right is checked before any server call.
            if (!RightExe)
            {
                title = "提示信息";
                infoMessage = "工作表启动失败：无执行权！";
                return null;
            }
            string errMsg = null;

            // Start and end are both logged with the elapsed milliseconds. The finally block also
            // records calls that fail.
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                WFPSurvey.RecordRunTime("WFPTaskRecord.Start", "开始 " + UserName, 0);
                // workTbStart shows its own messages, so title and infoMessage stay null when it
                // refuses.
                if (!workTbStart(taskID))
                {
                    return null;
                }
                WFPTaskRecord taskRecord = null;

                #region WFPDLCall WFP_SYS_ExeWTSQL(0, null, this.Objname, taskID, list, m_UserName, out errMsg);

                DataSet ds = null;
                // Cache key for the table data, e.g. "u1_<cleaned url>_T1_Cache".
                string cachename = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_" + this.Objname + "_Cache";
                // The cache is used only for the first load of a cached table. Later calls to
                // Start always query the server and never overwrite the cache.
                if (this.IsCacheTable && LoadTimes == 0)
                    ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(cachename, 1);
                if (ds == null)
                {
                    ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.WorkTable, this.FormWork.m_WorkFlow.Objname,
                                                               this.Objname, taskID, list,
                                                               UserName, out errMsg);
                    if (this.IsCacheTable && LoadTimes == 0)
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(ds, cachename);
                }
                //记录套打次数
                LoadTimes++;

                #endregion

                // On a server error the method still returns a record, with a renamed field set
                // and no ExecuteResult, instead of null.
                if (!string.IsNullOrEmpty(errMsg))
                {
                    title = "提示信息";
                    infoMessage = "工作表启动失败，参考消息：" + errMsg;
                    taskRecord = new WFPTaskRecord(this.Objname, taskID, UserName);
                    taskRecord.WorkFieldSet.TableName = "WR_" + this.Objname;
                    taskRecord.ExecuteResult = null;
                }
                else
                {
                    taskRecord = startByDataSet(list, taskID, ds, out title, out infoMessage);
                }
                // TaskRecord is replaced on every path that reaches here, and becomes null when
                // startByDataSet refuses.
                TaskRecord = taskRecord;
                return TaskRecord;
            }
            catch (System.Exception err)
            {
                title = "提示信息";
                infoMessage = "工作表启动失败，参考消息：" + err.Message;
                return null;
            }
            finally
            {
                WFPSurvey.RecordRunTime("WFPTaskRecord.Start", "结束 " + UserName, sw.ElapsedMilliseconds);
                sw.Stop();
            }
        }

        private bool workTbStart(int taskID)
        {
            try
            {
                // Asks the server to open the table for this task. Any failure is shown in a
                // message box here and returned as false.
                string errMsg;

                #region WFPDLCall WFP_SYS_ExeWTSQL(0, null, "WT_SYS_WorkTbStart", 0, new ParaList().AddParameter("TaskID", taskID).AddParameter("WorkTableName", this.Objname), UserName, new ParaList(),out ds, out errMsg)

                ParaList startPar = new ParaList();
                startPar.AddParameter("TaskID", taskID);
                startPar.AddParameter("WorkTableName", this.Objname);
                DataSet ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.WorkTable, null,
                                                                   "WT_SYS_WorkTbStart", 0,
                                                                    startPar,
                                                                    UserName,
                                                                   out errMsg);

                #endregion

                // A null reply, fewer than two tables, or any error text counts as failure. Errors
                // mentioning "网络问题" use a different message style than the rest.
                if (ds == null || ds.Tables.Count < 2 || !string.IsNullOrEmpty(errMsg))
                {
                    if (!string.IsNullOrEmpty(errMsg) && errMsg.Contains("网络问题"))
                    {
                        WFPPublic.IOctrl.MsgShow(errMsg, "工作表启动失败", 2);
                    }
                    else
                        IOctrl.MsgShow("工作表启动失败!\r\n" + errMsg, "Start_err", 3, true);
                    return false;
                }
                // The server can refuse the start by returning an ErrMsg column in table 1.
                if (ds.Tables[1].Columns.Contains("ErrMsg"))
                {
                    IOctrl.MsgShow(ds.Tables[1].Rows[0]["ErrMsg"].ToString(), "提示信息", 3);
                    return false;
                }

                return true;
            }
            catch (System.Exception err)
            {
                IOctrl.MsgShow("工作表启动失败!" + err.Message, "Start_err", 3, true);
                return false;
            }

        }
        private WFPTaskRecord startByDataSet(ParaList list, int taskID, DataSet ds1, out string title, out string infoMessage)
        {
            // Expects table 0 to hold the field definitions and table 1 the result data, with an
            // optional table 2. Fewer than two tables gives null with no message.
            title = null;
            infoMessage = null;
            if (ds1 == null || ds1.Tables.Count < 2)
            {
                return null;
            }

            // A "Close" command sets UserCloseform, but processing still continues; the return
            // value is not used here.
            parseUserCmd(ds1);
            // ErrMsg and WarMsg columns turn the reply into a message anywhere in table 1. Msg
            // counts only when it is the sole column, so a data table that merely has a Msg column
            // is still treated as data.
            if (ds1.Tables[1].Columns.Contains("ErrMsg"))
            {
                title = "注意";
                infoMessage = ds1.Tables[1].Rows[0]["ErrMsg"].ToString();
                return null;
            }
            if (ds1.Tables[1].Columns.Contains("WarMsg"))
            {
                title = "注意";
                infoMessage = ds1.Tables[1].Rows[0]["WarMsg"].ToString();
                return null;
            }

            if (ds1.Tables[1].Columns.Contains("Msg") && ds1.Tables[1].Columns.Count == 1)
            {
                title = "提示消息";
                infoMessage = ds1.Tables[1].Rows[0]["Msg"].ToString();
                return null;
            }
            WFPTaskRecord taskRecord = new WFPTaskRecord(this.Objname, taskID, UserName);
            taskRecord.WorkFieldSet = ds1.Tables[0];
            taskRecord.WorkFieldSet.TableName = "WR_" + this.Objname;
            // Column codes are taken from the result table before it is renamed.
            this.ColDataCode = DataCtrl.getColumnCode(ds1.Tables[1]);
            taskRecord.ExecuteResult = ds1.Tables[1];
            taskRecord.ExecuteResult.TableName = Objname;
            // Table 2 is kept as DataValue2. Its SYSRowsCount tells an attached pager the total
            // row count, e.g. 250 for a paged view showing 50.
            if (ds1.Tables.Count > 2)
            {
                taskRecord.DataValue2 = ds1.Tables[2];
                if (ds1.Tables[2].Columns.Contains("SYSRowsCount"))
                {
                    if (ds1.Tables[2].Rows.Count > 0 && this.AppPager != null)
                        this.AppPager.RowCount = WFPPublic.DataCtrl.StrToInt(ds1.Tables[2].Rows[0]["SYSRowsCount"]);
                }
            }
            try
            {
                // Rows with FieldKey = 1 name the key columns of the result, in field-set order.
                // The name indexer yields null for a missing column, and the Contains check right
                // after it turns that into a message.
                DataRow[] keysR = taskRecord.WorkFieldSet.Select(" FieldKey = 1");
                DataColumn[] worktable_keys = new DataColumn[keysR.Length];
                for (int i = 0; i < keysR.Length; i++)
                {
                    string key_name = keysR[i]["Objname"].ToString().Trim();
                    worktable_keys[i] = taskRecord.ExecuteResult.Columns[key_name];
                    if (!taskRecord.ExecuteResult.Columns.Contains(key_name))
                    {
                        title = "工作启动";
                        infoMessage = string.Format("关键字[{0}]不存在！", key_name);
                        return null;
                    }
                    // A key named objid (any case) gets the default "0", so new rows start with
                    // that id.
                    if (string.Compare(key_name, "objid", true) == 0)
                    {
                        taskRecord.ExecuteResult.Columns[key_name].DefaultValue = "0";
                    }
                }
                // Start parameters whose names match result columns become column defaults, so new
                // rows inherit them. Values are converted to bool, int, decimal or DateTime to
                // match the column; a date that fails to parse is left as given.
                for (int i = 0; i < list.Count; i++)
                {
                    if (taskRecord.ExecuteResult.Columns.Contains(list[i].Name))
                    {
                        object value = list[i].Value;
                        Type type = taskRecord.ExecuteResult.Columns[list[i].Name].DataType;
                        if (value != null && type != value.GetType())
                        {
                            if (type == typeof(bool))
                            {
                                value = Utility.GetBoolValue(value, false);
                            }
                            else if (type == typeof(int))
                            {
                                value = Utility.GetIntValue(value, 0);
                            }
                            else if (type == typeof(decimal))
                            {
                                value = Utility.GetDecimalValue(value, 0);
                            }
                            else if (type == typeof(DateTime))
                            {
                                DateTime r;
                                if (DateTime.TryParse(value.ToString(), out r))
                                {
                                    value = r;
                                }
                            }
                        }
                        taskRecord.ExecuteResult.Columns[list[i].Name].DefaultValue = value;
                    }
                }
                // Must run after the defaults above, because it only fills keys that still have no
                // default.
                if (!setPrimarykey(taskRecord, worktable_keys, out title, out infoMessage))
                {
                    return null;
                }
                // Field defaults from the definition are applied after the parameters and override
                // them; button fields are skipped. For example, parameter Dept=5 and FieldDefault
                // "10" leave a default of "10".
                DataRow[] cellDefault = taskRecord.WorkFieldSet.Select(" FieldDefault <>'' and FieldDefault is not null and CtrlName<> 'SYSC_BUTTON'");
                for (int i = 0; i < cellDefault.Length; i++)
                {
                    if (taskRecord.ExecuteResult.Columns.Contains(cellDefault[i]["Objname"].ToString().Trim()))
                    {
                        taskRecord.ExecuteResult.Columns[cellDefault[i]["Objname"].ToString().Trim()].DefaultValue
                                        = cellDefault[i]["FieldDefault"].ToString().Trim();
                    }
                }
                // Code tables are loaded before the RightSelect check, so m_Codes is filled even
                // when the record is then withheld.
                doWithCodes(taskRecord, taskID);
                // The server query has already run; only the result is withheld from a user
                // without the select right.
                if (!RightSelect)
                {
                    title = "警告";
                    infoMessage = "成功运行，但无权查看结果！";
                    return null;
                }

                return taskRecord;
            }
            catch (System.Exception err)
            {
                title = "工作表启动失败";
                infoMessage = "请检查您是否有权限和操作是否有误,网络是否正常！";
                WFPConfig.AddError(err.Message);
                return null;
            }
        }

        /// <summary>
        /// 若为工作表代码,则运行带参数的工作表
        /// </summary>
        private void doWithCodes(WFPTaskRecord taskRecord, int taskID)
        {
            // Runs once per code field and loads one code table for each.
            DataRow[] drs = taskRecord.WorkFieldSet.Select("fieldtype='code' or fieldtype='codes'");

            if (drs == null || drs.Length == 0)
            {
                return;
            }
            foreach (DataRow dr in drs)
            {
                string codeRow = dr["fieldCode"].ToString();
                string objName = dr["objName"].ToString();
                // "#WT_..." means the codes come from running another work table. For example,
                // "#WT_Dept#" runs "WT_Dept" with ListPar and this task id.
                if (codeRow.StartsWith("#WT_", StringComparison.OrdinalIgnoreCase))
                {
                    string codeRow1 = codeRow.Substring(1);
                    if (codeRow1.EndsWith("#"))
                        codeRow1 = codeRow1.Substring(0, codeRow1.Length - 1);
                    #region WFPDLCall WFP_SYS_ExeWTSQL(0, null, codeRow1, taskID, ListPar, UserName, out errMsg);

                    string errMsg = null;
                    DataSet ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.WorkTable, this.FormWork.m_WorkFlow.Objname,
                                                                       codeRow1, taskID, ListPar,
                                                                       UserName, out errMsg);
                    // The error is recorded but the loop goes on; a usable reply is still taken.
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        Utility.SetError(null, errMsg, null);
                    }

                    #endregion
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        // A copy of table 1 is named after the field, so GetCodes(fieldName) finds
                        // it.
                        DataTable dtCode = ds.Tables[1].Copy();
                        dtCode.TableName = objName;
                        addCodes(dtCode);
                    }
                }
                else if (!string.IsNullOrEmpty(codeRow))
                {
                    // Any other non-empty fieldCode names a code table. It is first passed through
                    // the DB switch, then every "#wfpuser#" (any case) is replaced by the user
                    // name.
                    string codeRow1 = WFPPublic.DataCtrl.DBSwitch_Done(codeRow, WFPConfig.DBSwitch);
                    codeRow1 = Strings.Replace(codeRow1, "#wfpuser#", this.UserName, 1, -1, CompareMethod.Text);
                    // Cached per user, service and resolved code table name. The server reply is
                    // cached even when an error was reported.
                    string cachename = UserName + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_ShowCodeTable_" + codeRow1;
                    DataSet ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(cachename, 1);
                    if (ds == null)
                    {

                        #region WFPDLCall WFP_SYS_ExeWTSQL(0, null, "WT_SYS_ShowCodeTable", taskID, tmpPar, UserName, out errMsg);
                        WFPPublic.BytesQuery.ParaList tmpPar = new WFPPublic.BytesQuery.ParaList();
                        // Single quotes are doubled before the name is sent as a parameter.
                        tmpPar.AddParameter("CodeTableName", codeRow1.Replace("'", "''"));
                        string errMsg = null;
                        ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.WorkTable, this.FormWork.m_WorkFlow.Objname, "WT_SYS_ShowCodeTable", taskID, tmpPar, UserName, out errMsg);
                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            Utility.SetError(null, errMsg, null);
                        }
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(ds, cachename);
                        #endregion
                    }
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        DataTable dtCode = ds.Tables[1].Copy();
                        dtCode.TableName = objName;
                        addCodes(dtCode);
                    }

                }
            }
        }
        private void addCodes(DataTable dtCode)
        {
            // A table with the same name (any case) is removed before the new one is appended, so
            // a reload replaces the old codes.
            for (int i = 0; i < m_Codes.Count; i++)
            {
                if (string.Compare(m_Codes[i].TableName, dtCode.TableName, true) == 0)
                {
                    m_Codes.RemoveAt(i);
                }
            }
            m_Codes.Add(dtCode);
        }
        /// <summary>
        /// 依据代码表名称获取其数据table
        /// </summary>
        /// <returns></returns>
        public DataTable GetCodes(string codeName)
        {
            // Linear, case-insensitive scan that returns the first match, or null when no table
            // was loaded under that name.
            for (int i = 0; i < m_Codes.Count; i++)
            {
                if (string.Compare(m_Codes[i].TableName, codeName, true) == 0)
                {
                    return m_Codes[i];
                }
            }
            return null;
        }
        private bool setPrimarykey(WFPTaskRecord taskRecord, DataColumn[] worktable_keys, out string title, out string infoMessage)
        {
            // Gives key columns without a default a type default, then sets them as the result's
            // primary key. Any failure becomes false with a generic message.
            title = null;
            infoMessage = null;
            bool ok;
            try
            {
                foreach (DataColumn dc in worktable_keys)
                {
                    if (dc != null)
                    {
                        // Only keys with no default are touched: string gets "", int/short/long
                        // get 0, decimal/float get 0.0, and other types such as DateTime keep no
                        // default.
                        if (dc.DefaultValue == System.DBNull.Value || dc.DefaultValue == null)
                        {
                            if (dc.DataType == typeof(string))
                            {
                                dc.DefaultValue = "";
                            }
                            else if (dc.DataType == typeof(int) || dc.DataType == typeof(short) || dc.DataType == typeof(long))
                            {
                                dc.DefaultValue = 0;
                            }
                            else if (dc.DataType == typeof(decimal) || dc.DataType == typeof(float) || dc.DataType == typeof(float))
                            {
                                dc.DefaultValue = 0.0;
                            }
                        }
                    }
                }
                // Setting PrimaryKey adds a unique constraint, so existing rows with duplicate or
                // null keys make it throw and land in the catch below.
                taskRecord.ExecuteResult.PrimaryKey = worktable_keys;
                ok = true;
            }
            catch (System.Exception err)
            {
                title = "工作表启动失败";
                infoMessage = "请检查您是否有权限和操作是否有误,网络是否正常";
                WFPConfig.AddError(err.Message);
                ok = false;
            }
            return ok;
        }

        private bool parseUserCmd(DataSet ds)
        {
            // Looks for a one-row, one-column table whose column is exactly "wfp_sys_cmd". Only
            // the value "Close" (any case) is acted on: it sets UserCloseform and returns true.
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                if (ds.Tables[i].Rows.Count == 1
                    && ds.Tables[i].Columns.Count == 1
                    && ds.Tables[i].Columns[0].ColumnName == "wfp_sys_cmd")
                {
                    string cmd = ds.Tables[i].Rows[0][0].ToString();
                    if (string.Compare(cmd, "Close", true) == 0)
                    {
                        this.UserCloseform = true;
                        return true;
                    }
                }
            }
            return false;
        }

        #region #实用子模块GetKeyValue(string KeyAndValues, string Key)
        private static string GetKeyValue(string KeyAndValues, string Key)
        {
            // Parses text of the form "'A','1'[##]'B','22'". For Key "B": In = 11, a1 = 13, no
            // "[##]" follows so a2 = 19, and Substring(16, 2) gives "22", dropping the closing
            // quote. A missing key gives "".
            int In = KeyAndValues.IndexOf("'" + Key + "',");
            if (In >= 0)
            {
                int a1 = KeyAndValues.IndexOf("','", In);
                int a2 = KeyAndValues.IndexOf("[##]", In);
                if (a2 == -1)
                {
                    a2 = KeyAndValues.Length;
                }

                return KeyAndValues.Substring(a1 + 3, a2 - a1 - 4);
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region  #方法DBInsert(int TaskID, ParaList list, out string errInfo)
        ///<summary>
        ///<para>工作表的插入处理</para>
        ///<para>argsWFP(ParaList 必需的,默认值=ParaList())，参数只能以Key,Value方式传送</para>
        ///</summary>
        public DataSet DBInsert(int TaskID, ParaList list, out string errInfo)
        {
            // Without the insert right, errInfo stays null and the refusal only appears in a
            // message box, so callers must treat a null result with null errInfo as a refusal.
            errInfo = null;
            if (!RightInsert)
            {
                isdataposs = false;
                IOctrl.MsgShow("失败：无权新增数据", "err");
                return null;
            }
            // Set before the call. A server error reported through errInfo leaves it true; only
            // errmsg/warmsg replies reset it.
            isdataposs = true;
            DataSet ds;
            try
            {
                #region #WFPDLCall WFP_SYS_ExeWTSQL(1, null, this.Objname, TaskID, list, UserName, out errInfo)

                ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Insert, WorkType.WorkTable, this.FormWork.m_WorkFlow.Objname,
                                                               this.Objname, TaskID, list,
                                                               UserName, out errInfo);

                #endregion

                if (!string.IsNullOrEmpty(errInfo))
                {
                    return null;
                }
            }
            catch (System.Exception err)
            {
                // The exception text includes the parameter list from WFPString to help trace
                // failures.
                errInfo = "工作表插入失败：" + (this.Objname) + " \r\n" + err.Message + "\r\n参数:" + list.WFPString();
                return null;
            }
            // The first column name is checked case-insensitively: "errmsg" and "warmsg" become
            // prefixed messages, a Close command gives null, and any other non-empty reply is
            // returned as data.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (string.Compare(ds.Tables[0].Columns[0].ColumnName, "errmsg", true) == 0)
                {
                    this.isdataposs = false;
                    errInfo = "错误：" + ds.Tables[0].Rows[0][0].ToString();
                    return null;
                }
                if (string.Compare(ds.Tables[0].Columns[0].ColumnName, "warmsg", true) == 0)
                {
                    this.isdataposs = false;
                    errInfo = "警告：" + ds.Tables[0].Rows[0][0].ToString();
                    return null;
                }
                if (parseUserCmd(ds))
                {
                    return null;
                }
                return ds;
            }
            else
            {
                return null;
            }



        }
        #endregion


        #region #方法DBUpdate(int TaskID, ParaList list, out string errInfo)
        ///<summary>
        ///<para>工作表的更新处理</para>
        ///<para>argsWFP(ParaList 必需的,默认值=ParaList())，参数只能以Key,Value方式传送</para>
        ///</summary>
        public DataSet DBUpdate(int TaskID, ParaList list, out string errInfo)
        {
            // Unlike insert and delete, the reply is not checked for errmsg/warmsg or commands;
            // any non-empty first table is returned.
            errInfo = null;
            if (!RightEdit)
            {
                this.isdataposs = false;
                IOctrl.MsgShow("失败：无权编辑数据！", "DBUpdate-Err");
                return null;
            }
            this.isdataposs = true;
            DataSet ds;
            try
            {
                #region #WFPDLCall WFP_SYS_ExeWTSQL(2, null, this.Objname, TaskID, list, UserName, out errInfo)

                ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Update, WorkType.WorkTable, this.FormWork.m_WorkFlow.Objname,
                                                               this.Objname, TaskID, list,
                                                               UserName, out errInfo);

                #endregion
                if (!string.IsNullOrEmpty(errInfo))
                {
                    return null;
                }
            }
            catch (System.Exception err)
            {
                errInfo = "工作表更新失败：" + (this.Objname) + " \r\n" + err.Message + "\r\n参数:" + list.WFPString();
                return null;
            }
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds;
            }
            else
            {
                return null;
            }


        }
        #endregion


        #region  #方法DBDelete(int TaskID, ParaList list, out string errInfo)
        ///<summary>
        ///<para>工作表的删除处理</para>
        ///<para>argsWFP(ParaList 必需的,默认值=ParaList())，参数</para>
        ///</summary>
        public string DBDelete(int TaskID, ParaList list, out string errInfo)
        {
            // Without the delete right, errInfo stays null and only a message box reports the
            // refusal.
            errInfo = null;
            if (!RightDelete)
            {
                isdataposs = false;
                IOctrl.MsgShow("失败：无权删除数据！", "err");
                return null;
            }
            isdataposs = true;
            DataSet ds;
            try
            {
                #region #WFPDLCall WFP_SYS_ExeWTSQL(3, null, this.Objname, TaskID, list, UserName, out errInfo)

                ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Delete, WorkType.WorkTable, this.FormWork.m_WorkFlow.Objname,
                                                               this.Objname, TaskID, list,
                                                               UserName, out errInfo);

                #endregion
                if (!string.IsNullOrEmpty(errInfo))
                {
                    return null;
                }
            }
            catch (System.Exception err)
            {
                errInfo = "工作表删除失败：" + (this.Objname) + " \r\n" + err.Message + "\r\n参数:" + list.WFPString();
                return null;
            }
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (string.Compare(ds.Tables[0].Columns[0].ColumnName, "errmsg", true) == 0)
                {
                    this.isdataposs = false;
                    errInfo = "错误：" + ds.Tables[0].Rows[0][0].ToString();
                    return null;
                }
                if (string.Compare(ds.Tables[0].Columns[0].ColumnName, "warmsg", true) == 0)
                {
                    this.isdataposs = false;
                    errInfo = "警告：" + ds.Tables[0].Rows[0][0].ToString();
                    return null;
                }
                if (parseUserCmd(ds))
                {
                    return null;
                }
                // Returns the first cell of the reply as text, e.g. "1" for a reply table with a
                // single row and value 1.
                return ds.Tables[0].Rows[0][0].ToString();
            }
            else
            {
                return null;
            }

        }
        #endregion


        public ParaList ListPar
        {
            get { return m_ListPar; }
            set { m_ListPar = value; }
        }
        public ParaList ListArg
        {
            get { return m_ListArg; }
            set { m_ListArg = value; }
        }
        public string StrFilter
        {
            get
            {
                // Never returns null, so callers can add to the filter text directly.
                if (Str_Filter != null)
                    return Str_Filter;
                else
                    return "";
            }
            set { Str_Filter = value; }
        }
        public override string ToString()
        {
            // Shown as name and short name, e.g. "T1-简称".
            return string.Format("{0}-{1}", this.Objname, this.Objjc);
        }
        public override bool Equals(object obj)
        {
            // Two work tables are equal when the names match exactly and they belong to the same
            // FormWork. Any other object falls back to base equality.
            WFPWorkTable wt = obj as WFPWorkTable;
            if (wt != null)
            {
                return this.Objname == wt.Objname && m_FormWork == wt.m_FormWork;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private bool m_IsChooseAll;
        public bool IsChooseAll {
            get { return m_IsChooseAll; }
            set { m_IsChooseAll = value; }
        }

        private bool m_IsMultilayerHeader;
        public bool IsMultilayerHeader
        {
            get { return m_IsMultilayerHeader; }
            set { m_IsMultilayerHeader = value; }
        }
        private bool isFilter;
        //当前表查询控制是否使用的数据过滤器
        public bool IsFilter
        {
            get { return isFilter; }
            set { isFilter = value; }
        }
        private bool isRowError;
        //当前表制作的报表控件中是否存在显示为红色的内容
        public bool IsRowError
        {
            get { return isRowError; }
            set { isRowError = value; }
        }
        /// <summary>
        /// Set by GetInfo; Start uses it to read and write the data cache on first load.
        /// </summary>
        public bool IsCacheTable { get; set; }
        public int LoadTimes;//记录工作表启动了网表控件初始化多少次
        public string ToolStripFiltText;//GridView控制条上的文本框输入的查询内容
        public string ToolStripSearchText;//GridView撰中行的内容
        /// <summary>
        /// Built by GetKeysString; null until that method runs.
        /// </summary>
        public string KeysString = null;
        public void GetKeysString(ParaList list)
        {
            // Starts with two spaces, drops the "AGT_TRAD." entry, then takes the parameters at
            // even positions. For [A=1, B=2, C=""] it gives "  A:1；   C:空；   ", where "空" stands
            // for an empty value.
            KeysString = "  ";
            list.Remove("AGT_TRAD.");
            for (int i = 0; i < list.Count; i++)
            {

                if (i % 2 == 0)
                {

                    string a = string.Format("{0}:{1}", list[i].Name.ToString(), string.IsNullOrEmpty(list[i].Value.ToString()) ? "空" : list[i].Value);
                    KeysString = KeysString + a + "；   ";
                }
            }
        }

        private bool m_DevFilterRow;
        public bool DevFilterRow
        {
            get { return m_DevFilterRow; }
            set { m_DevFilterRow = value; }
        }
        
        /// <summary>
        /// Set by GetInfo, and "" when the header has no PartialRefreshKey column.
        /// </summary>
        private string m_PartialRefreshKey;
        public string PartialRefreshKey
        {
            get { return m_PartialRefreshKey; }
            set { m_PartialRefreshKey = value; }
        }

        #region 保存查询条件
        public void saveConfig(ParaList list,DataTable WorkFieldSet)
        {

            // Writes one Col element per parameter into "ISQ_<table>.cfg" in the user's config
            // folder, with the value and the field's Enable, Visible, FieldType and CtrlName. Each
            // parameter needs a matching field row, otherwise rows[0] throws and the error is only
            // logged.
            try
            {
                string fPath = System.IO.Path.Combine(WFPPublic.Utility.GetLoginUserConfigPath, "ISQ_" + this.Objname + ".cfg");
                // A null encoding makes XmlTextWriter write UTF-8.
                using (XmlTextWriter writer = new XmlTextWriter(fPath, null))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Grid");
                    writer.WriteAttributeString("Name", this.Objname);
                    for (int i = 0; i < list.Count; i++)
                    {
                        WFPPublic.BytesQuery.Parameter para = list[i];
                        DataRow[] rows = WorkFieldSet.Select("Objname='" + para.Name + "'");
                        writer.WriteStartElement("Col");
                        writer.WriteAttributeString("Name", para.Name);
                        writer.WriteAttributeString("Value", para.Value.ToString());
                        writer.WriteAttributeString("Enable", rows[0]["Enable"].ToString());
                        writer.WriteAttributeString("Visible", rows[0]["Visible"].ToString());
                        writer.WriteAttributeString("FieldType", rows[0]["FieldType"].ToString());
                        writer.WriteAttributeString("CtrlName", rows[0]["CtrlName"].ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                WFPPublic.RunLog.WriteLog(ex.Message);
            }
        }
        public DataTable loadConfig(DataTable WorkTable_Exe,DataTable WorkFieldSet)
        {
            //出错时原样返回
            try
            {
                //判断是否存在
                string fPath = System.IO.Path.Combine(WFPPublic.Utility.GetLoginUserConfigPath, "ISQ_" + this.Objname + ".cfg");
                // Every path calls AcceptChanges before returning, so restored values never show
                // up as pending edits. With no saved file the table is returned unchanged.
                if (!System.IO.File.Exists(fPath))
                {
                    WorkTable_Exe.AcceptChanges();
                    return WorkTable_Exe;
                }
                using (XmlTextReader reader = new XmlTextReader(fPath))
                {
                    // DTD processing is turned off before the file is read.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Grid")
                        {
                            //表名不同，退出，不处理
                            if (reader.GetAttribute("Name") != this.Objname)
                            {
                                WorkTable_Exe.AcceptChanges();
                                return WorkTable_Exe;
                            }
                            using (XmlReader sub = reader.ReadSubtree())
                            {
                                while (sub.Read())
                                {
                                    // A saved value is written into row 0 only when the column
                                    // exists, the field is visible and enabled, and its FieldType
                                    // and CtrlName match what was saved. Date-time controls are
                                    // always skipped, so a saved date is never restored.
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Col")
                                    {
                                        string sName = reader.GetAttribute("Name");
                                        bool isEqual = false;
                                        DataRow[] origin = WorkFieldSet.Select("Objname='" + sName + "'");
                                        //原来字段的类型与现在是否一样
                                        if (origin[0]["FieldType"].ToString() == reader.GetAttribute("FieldType") && origin[0]["CtrlName"].ToString() == reader.GetAttribute("CtrlName"))
                                        {
                                            isEqual = true;
                                        }
                                        //时间格式控件特殊处理
                                        if (origin[0]["CtrlName"].ToString() == "BASC_DATETIME" || origin[0]["CtrlName"].ToString() == "BASC_DATETIMES")
                                        {
                                            isEqual = false;
                                        }
                                        bool Enable = Utility.GetBoolValue(origin[0]["Enable"], false);
                                        bool Visible = Utility.GetBoolValue(origin[0]["Visible"], false);
                                        if (WorkTable_Exe.Columns.Contains(sName))//存在的，赋值
                                        {
                                            if (Visible)
                                            {
                                                if (Enable)
                                                {
                                                    if (isEqual)
                                                    {
                                                        try
                                                        {
                                                            // Bit fields go through GetBoolValue; other values
                                                            // are assigned as the saved string and left to the
                                                            // column to convert.
                                                            if (origin[0]["FieldType"].ToString() == "bit")
                                                            {
                                                                WorkTable_Exe.Rows[0][sName] = Utility.GetBoolValue(reader.GetAttribute("Value"), false);
                                                            }
                                                            else
                                                            {
                                                                WorkTable_Exe.Rows[0][sName] = reader.GetAttribute("Value");
                                                            }
                                                            WorkTable_Exe.Rows[0].AcceptChanges();
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A bad value is logged and skipped, and the other
                                                            // fields are still restored.
                                                            WFPPublic.RunLog.WriteLog("保存查询条件出错，字段" + WorkTable_Exe.Rows[0][sName].ToString() + ex.Message);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while reading the file is logged, and the table is returned with the
                // values restored so far.
                WFPPublic.RunLog.WriteLog(ex.Message);
                WorkTable_Exe.AcceptChanges();
                return WorkTable_Exe;
            }
            WorkTable_Exe.AcceptChanges();
            return WorkTable_Exe;
        }
        #endregion
    }
}
