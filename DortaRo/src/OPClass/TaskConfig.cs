/*
 * An ArrayList that also carries a task's data row, name and type. UpdateConfig replaces a task's
 * stored row with a database row only when their rowver values differ.
 */
using System;
using System.Data;
using System.Collections;

namespace DortaRo.OPClass
{
    public class TaskConfig : ArrayList
    {
        private DataRow _taskDr;
        /// <summary>
        /// 任务节点
        /// </summary>
        public DataRow TaskDr
        {
            get { return _taskDr; }
            set { _taskDr = value; }
        }
        private string _taskName;
        /// <summary>
        /// 任务节点名
        /// </summary>
        public string TaskName
        {
            get { return _taskName; }
            set { _taskName = value; }
        }
        private string _taskType;
        /// <summary>
        /// 任务节点类型
        /// </summary>
        public string TaskType
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        /// <summary>
        /// Name of the version column that UpdateConfig compares.
        /// </summary>
        private string ModifyCol = "rowver";
        /// <summary>
        /// 更新配置表
        /// </summary>
        /// <param name="task">内存任务</param>
        /// <param name="dr">数据库任务节点</param>
        public void UpdateConfig(TaskConfig task, DataRow dr)
        {
            // A null argument, a null stored row, or a rowver column missing from either table
            // leaves the task unchanged.
            if (task == null)
                return;
            if (dr == null)
                return;
            if (task.TaskDr == null)
                return;
            if (!dr.Table.Columns.Contains(ModifyCol) || !task.TaskDr.Table.Columns.Contains(ModifyCol))
                return;
            // Compared as strings: a stored rowver of 5 against a database value of 6 replaces the
            // row, while 5 against 5 keeps it.
            if (dr[ModifyCol].ToString() == task.TaskDr[ModifyCol].ToString())
                return;
            task.TaskDr = dr;
        }
    }
}
