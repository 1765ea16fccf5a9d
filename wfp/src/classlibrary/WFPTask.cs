using System.Collections.ObjectModel;
using System.Data;

namespace wfp.classlibrary
{
    /// <summary>
    /// 工作流的一次运行（WFPWorkFlow.Start 得到）
    /// </summary>
    public class WFPTaskFlow
    {
        public string Objname;
        public int TaskFlowID;
        public string UserName;
        /// <summary>
        /// 工作流的启动工作
        /// </summary>
        public string StartWorkName;

        public WFPTaskFlow(string WorkFlowName, int Task_FlowID, string User_Name)
        {
            Objname = WorkFlowName;
            TaskFlowID = Task_FlowID;
            UserName = User_Name;
        }
    }

    /// <summary>
    /// 工作的一次运行（WFPWork.Start 得到）：各工作表的结果和任务状态
    /// </summary>
    public class WFPTask
    {
        public string Objname;
        public int TaskID;
        public string UserName;
        /// <summary>
        /// 任务状态：0 进行中，1 完成，2 暂停，3 停止
        /// </summary>
        public string TaskState;
        /// <summary>
        /// 当前操作的工作表
        /// </summary>
        public string CurrentWorkTable;
        /// <summary>
        /// 各工作表的运行结果
        /// </summary>
        public WFPTaskRecords TaskRecords = new WFPTaskRecords();

        public WFPTask(string WorkName, int Task_ID, string User_Name)
        {
            Objname = WorkName;
            TaskID = Task_ID;
            UserName = User_Name;
        }

        /// <summary>
        /// 任务的附件（列 Objid, Objjc），没有或出错时为空表
        /// </summary>
        public DataTable GetTaskApp
        {
            get
            {
                string err;
                WFPPublic.BytesQuery.ParaList list = new WFPPublic.BytesQuery.ParaList();
                list.AddParameter("WorkName", Objname);
                DataSet ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_GetTaskApp", TaskID, list, UserName, out err);
                if (ds == null || ds.Tables.Count < 2)
                {
                    DataTable dt = new DataTable("TaskApp");
                    dt.Columns.Add("Objid");
                    dt.Columns.Add("Objjc");
                    return dt;
                }
                return ds.Tables[1];
            }
        }

        /// <summary>
        /// 完成（下一步）
        /// </summary>
        public void TaskDone()
        {
            setState("1");
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void TaskPause()
        {
            setState("2");
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void TaskStop()
        {
            setState("3");
        }

        private void setState(string state)
        {
            string err;
            WFPPublic.BytesQuery.ParaList list = new WFPPublic.BytesQuery.ParaList();
            list.AddParameter("TaskID", TaskID);
            list.AddParameter("TaskState", state);
            WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.sql_name, WFPPublic.WorkType.wt_SYS_Work, null, "WT_SYS_TaskState", TaskID, list, UserName, out err);
            if (!string.IsNullOrEmpty(err))
            {
                WFPPublic.IOctrl.MsgShow("任务状态保存失败：" + err, "WFPTask", 2);
                return;
            }
            TaskState = state;
        }
    }

    /// <summary>
    /// 工作表的运行结果，按工作表名取
    /// </summary>
    public class WFPTaskRecords : KeyedCollection<string, WFPTaskRecord>
    {
        protected override string GetKeyForItem(WFPTaskRecord item)
        {
            return item.WorkTable;
        }
    }

    /// <summary>
    /// 一个工作表的运行结果：字段设置、数据和附加表（如 SYSRowsCount）
    /// </summary>
    public class WFPTaskRecord
    {
        public string WorkTable;
        public int TaskID;
        public string UserName;
        /// <summary>
        /// 字段设置（回答的 Tables[0]）
        /// </summary>
        public DataTable WorkFieldSet = new DataTable();
        /// <summary>
        /// 数据（回答的 Tables[1]）
        /// </summary>
        public DataTable ExecuteResult;
        /// <summary>
        /// 附加表（回答的 Tables[2]）
        /// </summary>
        public DataTable DataValue2;

        public WFPTaskRecord(string WorkTableName, int Task_ID, string User_Name)
        {
            WorkTable = WorkTableName;
            TaskID = Task_ID;
            UserName = User_Name;
        }
    }
}
