/*
 * Reads workflow, work, work-table, field-setting and rights metadata through
 * WFPWSDataSource.WFP_SYS_ExeWTSQL and applies the rights to WinForms controls and grids. Each
 * fetch first tries a dataset cache keyed by user, cleaned service URL, class name and object
 * name. On a miss it queries the service, repeating while the error text carries the
 * network-problem marker, and caches any result with more than one table. Callers read table 1, or
 * table 2 for field rights; the rights helpers reuse GetMoldRightInfo, and each instance overload
 * forwards to its static twin with the stored user and workflow names.
 */
using System;
using System.Data;
using wfp.classlibrary.Common;
using WFPPublic;
using BytesQuery = WFPPublic.BytesQuery;
using System.Windows.Forms;

namespace wfp.classlibrary.WFP
{
    /// <summary>
    /// 任务权限信息
    /// </summary>
    public class WFPPermissions
    {
        /// <summary>
        /// Backing field for UserName; every instance overload passes it as the user for cache keys
        /// and queries.
        /// </summary>
        string m_UserName;
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }
        /// <summary>
        /// Backing field for WorkFlowName; stays null when the parameterless constructor is used
        /// and the property is never set.
        /// </summary>
        string m_WrokFlowName;
        /// <summary>
        /// 工作流名称
        /// </summary>
        public string WorkFlowName
        {
            get { return m_WrokFlowName; }
            set { m_WrokFlowName = value; }
        }

        /// <summary>
        /// 任务权限信息
        /// </summary>
        public WFPPermissions()
        {
        }
        /// <summary>
        /// 任务权限信息
        /// </summary>
        /// <param name="username">用户名称</param>
        /// <param name="workflowname">工作流名称</param>
        public WFPPermissions(string username,string workflowname)
        {
            // Stores the names that every instance overload later forwards to its static method.
            m_UserName = username;
            m_WrokFlowName = workflowname;
        }

        #region==静态方法===
        /// <summary>
        /// 获取对应工作流信息
        /// </summary>
        /// <param name="UserName">系统登录用户</param>
        /// <param name="WorkFlowName">工作流名称</param>
        public static System.Data.DataTable GetWorkFlowInfo(string UserName, string WorkFlowName)
        {
            System.Data.DataSet Ds = null;
            try
            {
                // The key combines user, cleaned service URL, class name and workflow name; the
                // other lookups build theirs the same way with their own class name.
                string CacheKey = UserName + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkFlow_" + WorkFlowName;
                Ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(CacheKey, 1);
                if (Ds == null)
                {
                    string ErrMsg;
                    int trytimes = 0;
                    // The do-while always makes one call, then repeats while the count is within
                    // WFPConfig.trytimes and the error text holds the network-problem marker; with
                    // trytimes 2 that is at most 3 calls (counts 1 and 2 pass, 3 stops), with 0
                    // exactly one.
                    do
                    {
                        BytesQuery.ParaList para = new BytesQuery.ParaList();
                        para.AddParameter("WorkFlowName", WorkFlowName);
                        Ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.rstGetClassMember, WorkType.wtUnknow, null, "WT_SYS_WorkFlow",
                            0, para, UserName, out ErrMsg);
                        trytimes++;
                    } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(ErrMsg) && ErrMsg.Contains("网络问题"));
                    // Only a dataset with at least two tables is cached and used, because the
                    // result is read from table index 1.
                    if (Ds != null && Ds.Tables.Count > 1)
                    {
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(Ds, CacheKey);                        
                    }
                    else
                    {
                        // A null or single-table result with no error message returns null
                        // silently; with a message the user sees a message box first.
                        if (!string.IsNullOrEmpty(ErrMsg))
                        {
                            IOctrl.MsgShow("获取工作流基本信息失败：" + ErrMsg, "WFPWorkFlow_GetInfo");
                        }
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including from key building or the cache, becomes a message box
                // and a null result rather than propagating.
                IOctrl.MsgShow("获取工作流基本信息失败：" + ex.Message, "err");
                return null;
            }
            // Reached on a cache hit and after a successful query; Copy hands the caller an
            // independent table, so edits to it do not reach Ds.
            return Ds.Tables[1].Copy();
        }                

        /// <summary>
        /// 获取对应工作流信息
        /// </summary>
        public DataTable GetWorkFlowInfo()
        {
            // Forwards the stored user and workflow names to the static lookup.
            return GetWorkFlowInfo(m_UserName, m_WrokFlowName);
        }
                      

        /// <summary>
        /// 获得工作任务信息
        /// </summary>
        /// <param name="UserName">系统登录用户名</param>
        /// <param name="WorkName">工作名称</param>      
        /// <returns>工作任务信息</returns>
        public static System.Data.DataTable GetWorkInfo(string UserName, string WorkName)
        {
            // Unlike GetWorkFlowInfo this method has no try/catch, so exceptions from the cache or
            // the service reach the caller.
            DataSet Ds = null;
            string CacheKey = UserName + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_Work_" + WorkName;
            Ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(CacheKey, 1);
            if (Ds == null)
            {
                string ErrMsg;
                int trytimes = 0;
                do
                {
                    BytesQuery.ParaList para = new BytesQuery.ParaList();
                    para.AddParameter("WorkName", WorkName);
                    Ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.rstGetClassMember, WorkType.wtUnknow, null, "WT_SYS_Work",
                        0, para, UserName, out ErrMsg);
                    trytimes++;
                } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(ErrMsg) && ErrMsg.Contains("网络问题"));
                if (Ds != null && Ds.Tables.Count > 1)
                {
                    wfp.classlibrary.Common.WFPPublic.SetCacheDataset(Ds, CacheKey);
                }
                else
                {
                    if (!string.IsNullOrEmpty(ErrMsg))
                    {
                        IOctrl.MsgShow(ErrMsg, "WFPWork.GetInfo", 2);
                    }
                    return null;
                }
            }
            // An empty table 1 counts as not found for both cached and fresh data, and is reported
            // with the requested work name before returning null.
            if(Ds.Tables[1].Rows.Count==0)
            {
                IOctrl.MsgShow("没有获取到对应的工作信息!参考工作：" + WorkName, "WFPWork.GetInfo", 2);
                return null;
            }
            return Ds.Tables[1].Copy();
        }

        /// <summary>
        /// 获得工作表信息
        /// </summary>
        /// <param name="UserName">系统登录用户名</param>
        /// <param name="WorkTableName">工作表Model</param>      
        /// <returns>工作表信息</returns>
        public static System.Data.DataTable GetWorkTableInfo(string UserName, string WorkTableName)
        {
            DataSet Ds = null;
            try
            {
                string CacheKey = UserName + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkTable_" + WorkTableName;
                Ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(CacheKey, 1);
                if (Ds == null)
                {
                    // This lookup makes a single call with no network retry.
                    string ErrMsg;
                    BytesQuery.ParaList para = new BytesQuery.ParaList();
                    para.AddParameter("WorkTableName", WorkTableName);
                    Ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.rstGetClassMember, WorkType.wtUnknow, null, "WT_SYS_WorkTable",
                        0, para, UserName, out ErrMsg);
                    if (Ds != null && Ds.Tables.Count > 1)
                    {
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(Ds, CacheKey);
                    }
                    else if (!string.IsNullOrEmpty(ErrMsg))
                    {
                        // A failed query with an error message is raised as an exception carrying
                        // that message instead of shown in a box; it passes through the catch
                        // below to the caller.
                        Exception errMSG = new Exception("获取工作表信息出错,错误信息:" + ErrMsg);
                        throw errMSG;
                    }
                    else
                    {
                        // No error text and too few tables yields null with no message.
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows every exception, so callers of this method must handle failures
                // themselves.
                throw ex;
            }
            return Ds.Tables[1].Copy();
        }

        /// <summary>
        /// 获取工作表指标
        /// </summary>
        /// <param name="UserName">用户登录名称</param>
        /// <param name="WorkTableName">工作表名称</param>
        public static System.Data.DataTable GetWorkFiledsInfo(string UserName, string WorkTableName)
        {
            string ErrMsg;
            DataSet Ds = null;
            try
            {                
                // Cached per user and work table; the query also carries the user as the WFPUSER
                // parameter besides passing it as the caller.
                string CacheKey = UserName + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkFieldSet_" + WorkTableName;
                Ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(CacheKey, 1);
                if (Ds == null)
                {
                    int trytimes = 0;
                    do
                    {
                        BytesQuery.ParaList para = new BytesQuery.ParaList();
                        para.AddParameter("WorkTableName", WorkTableName);
                        para.AddParameter("WFPUSER", UserName);                        
                        Ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.rstGetClassMember, WorkType.wtUnknow, null, "WT_SYS_WorkFieldSet",
                            0, para,UserName, out ErrMsg);
                        trytimes++;
                    } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(ErrMsg) && ErrMsg.Contains("网络问题"));
                    if (Ds != null && Ds.Tables.Count > 1)
                    {                        
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(Ds, CacheKey);                        
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ErrMsg))
                        {
                            IOctrl.MsgShow("获取任务指标设置失败：" + ErrMsg, "WorkFieldSet");
                        }
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                IOctrl.MsgShow("获取任务指标设置失败：" + ex.Message, "err");
                return null;
            }
            // Returns a copy of table 1, whose rows GetFileInfo filters by their Objname column.
            return Ds.Tables[1].Copy();
        }

        /// <summary>
        /// 获得对应的工作表字段信息
        /// </summary>
        /// <param name="UserName">系统登录用户</param>
        /// <param name="WorkTableName">工作表名称</param>
        /// <param name="FileName">指标名称</param>
        public static System.Data.DataRow GetFileInfo(string UserName, string WorkTableName, string FileName)
        {
            // Null from the settings lookup, which has already shown any error, is passed on as
            // null.
            System.Data.DataTable Dt = GetWorkFiledsInfo(UserName,WorkTableName);
            if (Dt == null)
            {
                return null;
            }
            // Matches Objname exactly against FileName inside a quoted filter literal; with
            // several matches only the first row is returned, and no match gives null.
            System.Data.DataRow[] Rows = Dt.Select("Objname='" + FileName + "'");
            if (Rows.Length <= 0)
            {
                return null;
            }
            return Rows[0];
        }

        /// <summary>
        /// 获取任务权限信息
        /// </summary>
        /// <param name="UserName">当前登录用户</param>
        /// <param name="WorkFlowName">工作流名称</param>
        public static DataSet GetMoldRightInfo(string UserName, string WorkFlowName)
        {
            string ErrMsg;
            DataSet Ds = null;
            try
            {
                // Rights are cached per user and workflow only, so every work table and field of
                // the flow is answered from this one dataset.
                string CacheKey = UserName + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_WorkMoldRight_" + WorkFlowName;
                Ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(CacheKey, 1);
                if (Ds == null)
                {
                    int trytimes = 0;
                    do
                    {
                        BytesQuery.ParaList para = new BytesQuery.ParaList();
                        para.AddParameter("WorkFlowName", WorkFlowName);
                        Ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.rstGetClassMember, WorkType.wtUnknow, null, "WT_SYS_WorkMoldRight",
                            0, para, UserName, out ErrMsg);
                        trytimes++;
                    } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(ErrMsg) && ErrMsg.Contains("网络问题"));
                    if (Ds != null && Ds.Tables.Count > 1)
                    {                        
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(Ds, CacheKey);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ErrMsg))
                        {
                            IOctrl.MsgShow("获取整个模块权限信息失败：" + ErrMsg, "WT_SYS_WorkMoldRight");
                        }
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                IOctrl.MsgShow("获取整个模块权限信息失败：" + ex.Message, "err");
                return null;
            }
            // Returns Ds itself rather than one table: the helpers below read table 1 for
            // work-table rights and table 2 for field rights.
            return Ds;
        }

        /// <summary>
        /// 获取任务权限信息
        /// </summary>
        public DataSet GetMoldRightInfo()
        {
            // Forwards the stored user and workflow names.
            return GetMoldRightInfo(m_UserName, m_WrokFlowName);
        }


        /// <summary>
        /// 获取工作表对应的工作任务权限信息
        /// </summary>
        /// <param name="UserName">当前登录用户</param>
        /// <param name="WorkFlowName">工作流名称</param>
        /// <param name="WorkTableName">工作表名称</param>
        public static System.Data.DataTable GetWorkTableRightInfo(string UserName, string WorkFlowName, string WorkTableName)
        {
            System.Data.DataSet Ds = GetMoldRightInfo(UserName, WorkFlowName);
            if (Ds != null && Ds.Tables.Count > 1)
            {
                // Clone copies only the schema of table 1, giving an empty table with the same
                // columns to fill.
                System.Data.DataTable Dt = Ds.Tables[1].Clone();
                System.Data.DataRow DrNew = Dt.NewRow();
                System.Data.DataRow[] Rows = Ds.Tables[1].Select("Objname='" + WorkTableName + "'");
                if (Rows.Length > 0)
                {
                    // With no row whose Objname equals WorkTableName, DrNew keeps its default
                    // column values.
                    DrNew.ItemArray = Rows[0].ItemArray;
                }
                // The new row is added either way, so whenever the rights dataset has two or more
                // tables the result holds exactly one row and callers cannot spot a missing entry
                // by row count.
                Dt.Rows.Add(DrNew);
                return Dt;
            }
            else
            {
                // Null means the rights dataset could not be loaded or had fewer than two tables.
                return null;
            }
        }

        /// <summary>
        /// 获取工作表对应的工作任务权限信息
        /// </summary>        
        /// <param name="WorkTableName">工作表名称</param>
        public System.Data.DataTable GetWorkTableRightInfo(string WorkTableName)
        {
            // An instance built with the parameterless constructor passes null for both names
            // unless the properties were set.
            return GetWorkTableRightInfo(m_UserName, m_WrokFlowName, WorkTableName);
        }

        /// <summary>
        /// 获取工作表指标对应的工作任务权限信息
        /// </summary> 
        /// <param name="UserName">当前登录用户</param>
        /// <param name="WorkFlowName">工作流名称</param>
        /// <param name="WorkTableName">工作表名称</param>
        public static System.Data.DataTable GetWorkFiledRightInfo(string UserName, string WorkFlowName, string WorkTableName)
        {
            System.Data.DataSet Ds = GetMoldRightInfo(UserName, WorkFlowName);
            // Field rights need a third table, so a two-table dataset yields null here even though
            // GetWorkTableRightInfo accepts it.
            if (Ds != null && Ds.Tables.Count > 2)
            {
                System.Data.DataTable Dt = Ds.Tables[2].Clone();
                // Selects every field-rights row for the work table; copies go into a schema
                // clone, so once table 2 exists the result may be empty but is not null.
                System.Data.DataRow[] Rows = Ds.Tables[2].Select("WorkTable='" + WorkTableName + "'");
                if (Rows.Length > 0)
                {
                    foreach (DataRow Dr in Rows)
                    {
                        System.Data.DataRow DrNew = Dt.NewRow();
                        DrNew.ItemArray = Dr.ItemArray;
                        Dt.Rows.Add(DrNew);
                    }
                }
                return Dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取工作表指标对应的工作任务权限信息
        /// </summary>        
        /// <param name="WorkTableName">工作表名称</param>
        public System.Data.DataTable GetWorkFiledRightInfo(string WorkTableName)
        {
            return GetWorkFiledRightInfo(m_UserName, m_WrokFlowName, WorkTableName);
        }

        /// <summary>
        /// 获取工作表指标对应的工作任务权限信息
        /// </summary>
        /// <param name="UserName">当前登录用户</param>
        /// <param name="WorkFlowName">工作流名称</param>
        /// <param name="WorkTableName">工作表名称</param>
        /// <param name="WorkFiled">工作表指标名称</param>
        public static System.Data.DataRow GetWorkFiledRightInfo(string UserName, string WorkFlowName, string WorkTableName, string WorkFiled)
        {
            System.Data.DataSet Ds = GetMoldRightInfo(UserName, WorkFlowName);
            if (Ds != null && Ds.Tables.Count > 2)
            {
                // Filters table 2 on both WorkTable and Objname; the first match is returned as a
                // row of that table, and no match or a missing table gives null.
                System.Data.DataRow[] Rows = Ds.Tables[2].Select("WorkTable='" + WorkTableName + "' and Objname='" + WorkFiled + "'");
                if (Rows.Length > 0)
                {
                    return Rows[0];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取工作表指标对应的工作任务权限信息
        /// </summary>     
        /// <param name="WorkTableName">工作表名称</param>
        /// <param name="WorkFiled">工作表指标名称</param>
        public System.Data.DataRow GetWorkFiledRightInfo(string WorkTableName, string WorkFiled)
        {
            return GetWorkFiledRightInfo(m_UserName, m_WrokFlowName, WorkTableName, WorkFiled);
        }

        #region=======设置控件权限======
        /// <summary>
        /// 设置控件权限
        /// </summary>
        /// <param name="UserControl">控件</param>
        /// <param name="UserName">用户名称</param>
        /// <param name="WorkFlowName">工作流名称</param>
        /// <param name="WorkTableName">工作表名称</param>
        /// <param name="FiledName">工作表指标名称</param>
        /// <returns>当前控件是否设置</returns>
        public static bool SetControlRight(Control UserControl, string UserName, string WorkFlowName, string WorkTableName, string FiledName)
        {
            System.Data.DataRow Dr = GetWorkFiledRightInfo(UserName, WorkFlowName, WorkTableName, FiledName);
            if (Dr != null)
            {                
                // Each pair must both read true, with false as the fallback handed to
                // GetBoolValue: the control shows only when visible and rightselect hold, and is
                // enabled only when enable and rightedit do.
                UserControl.Visible   = WFPPublic.Utility.GetBoolValue(Dr["visible"], false) && WFPPublic.Utility.GetBoolValue(Dr["rightselect"], false);
                UserControl.Enabled = WFPPublic.Utility.GetBoolValue(Dr["enable"], false) && WFPPublic.Utility.GetBoolValue(Dr["rightedit"], false);
                return true;
            }
            else
            {
                // With no rights row the control keeps its current Visible and Enabled state, and
                // the caller learns this from false.
                return false;
            }
        }

        /// <summary>
        /// 设置控件权限
        /// </summary>
        /// <param name="UserControl">控件</param>        
        /// <param name="WorkTableName">工作表名称</param>
        /// <param name="FiledName">工作表指标名称</param>
        /// <returns>当前控件是否设置</returns>
        public bool SetControlRight(Control UserControl, string WorkTableName, string FiledName)
        {
            return SetControlRight(UserControl, m_UserName, m_WrokFlowName, WorkTableName, FiledName);
        }
        #endregion

        #region=========设置Grid控件权限=========
        /// <summary>
        /// 设置Grid控件权限
        /// </summary>
        /// <param name="Grid">DevGrid表格控件</param>
        /// <param name="UserName">用户名称</param>
        /// <param name="WorkFlowName">工作流名称</param>
        /// <param name="WorkTableName">工作表名称</param>        
        /// <returns>当前控件是否设置</returns>
        public static bool SetDevGridFiledRight(DevExpress.XtraGrid.GridControl Grid, string UserName, string WorkFlowName, string WorkTableName)
        {
            // Loads all field-rights rows for the work table once, then matches them per column.
            System.Data.DataTable Dt = GetWorkFiledRightInfo(UserName, WorkFlowName, WorkTableName);       
            // Requires the main view to be a GridView with columns and at least one rights row;
            // otherwise nothing changes and false is returned.
            if (Grid.MainView is DevExpress.XtraGrid.Views.Grid.GridView && ((DevExpress.XtraGrid.Views.Grid.GridView)Grid.MainView).Columns.Count > 0 && Dt != null && Dt.Rows.Count > 0)
            {
                foreach (DevExpress.XtraGrid.Columns.GridColumn Col in ((DevExpress.XtraGrid.Views.Grid.GridView)Grid.MainView).Columns)
                {
                    // Columns are matched by FieldName against Objname; columns without a rights
                    // row keep their caption, visibility and read-only state.
                    DataRow[] Rows = Dt.Select("Objname='"+Col.FieldName+"'");
                    if(Rows.Length>0)
                    {
                        // An empty objjc value falls back to the field name as caption.
                        Col.Caption = string.IsNullOrEmpty(Rows[0]["objjc"].ToString()) ? Col.FieldName : Rows[0]["objjc"].ToString();
                        Col.Visible = WFPPublic.Utility.GetBoolValue(Rows[0]["visible"], false) && WFPPublic.Utility.GetBoolValue(Rows[0]["rightselect"], false);
                        // ReadOnly is the inverse of the combined enable and rightedit check.
                        Col.OptionsColumn.ReadOnly = !(WFPPublic.Utility.GetBoolValue(Rows[0]["enable"], false) && WFPPublic.Utility.GetBoolValue(Rows[0]["rightedit"], false));
                    }
                }
                // True means the grid was processed, even if no column found a matching row.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 设置Grid控件权限
        /// </summary>
        /// <param name="Grid">Grid表格控件</param>
        /// <param name="WorkTableName">工作表名称</param>        
        /// <returns>当前控件是否设置</returns>
        public bool SetDevGridFiledRight(DevExpress.XtraGrid.GridControl Grid,string WorkTableName)
        {
            return SetDevGridFiledRight(Grid, m_UserName, m_WrokFlowName, WorkTableName);
        }


        /// <summary>
        /// 设置Grid控件权限
        /// </summary>
        /// <param name="Grid">Grid表格控件</param>
        /// <param name="UserName">用户名称</param>
        /// <param name="WorkFlowName">工作流名称</param>
        /// <param name="WorkTableName">工作表名称</param>        
        /// <returns>当前控件是否设置</returns>
        public static bool SetDataGridFiledRight(System.Windows.Forms.DataGridView Grid, string UserName, string WorkFlowName, string WorkTableName)
        {
            System.Data.DataTable Dt = GetWorkFiledRightInfo(UserName, WorkFlowName, WorkTableName);
            // A null grid, a grid without columns or an empty rights table leaves the grid
            // unchanged and returns false.
            if ( Grid != null && Grid.Columns.Count > 0 && Dt != null && Dt.Rows.Count > 0)
            {
                foreach (System.Windows.Forms.DataGridViewColumn Col in Grid.Columns)
                {
                    // DataGridView columns are matched by Name, not by their data property,
                    // against Objname.
                    DataRow[] Rows = Dt.Select("Objname='" + Col.Name + "'");
                    if (Rows.Length > 0)
                    {
                        Col.HeaderText = string.IsNullOrEmpty(Rows[0]["objjc"].ToString()) ? Col.Name : Rows[0]["objjc"].ToString();
                        // As in the DevExpress overload, visible and enable are combined with the
                        // rightselect and rightedit flags.
                        Col.Visible = WFPPublic.Utility.GetBoolValue(Rows[0]["visible"], false) && WFPPublic.Utility.GetBoolValue(Rows[0]["rightselect"], false);
                        // Read-only unless both enable and rightedit are true.
                        Col.ReadOnly = !(WFPPublic.Utility.GetBoolValue(Rows[0]["enable"], false) && WFPPublic.Utility.GetBoolValue(Rows[0]["rightedit"], false));
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 设置Grid控件权限
        /// </summary>
        /// <param name="Grid">Grid表格控件</param>        
        /// <param name="WorkTableName">工作表名称</param>        
        /// <returns>当前控件是否设置</returns>
        public bool SetDataGridFiledRight(System.Windows.Forms.DataGridView Grid, string WorkTableName)
        {
            return SetDataGridFiledRight(Grid, m_UserName, m_WrokFlowName, WorkTableName);
        }
        #endregion
        #endregion
    }

}
