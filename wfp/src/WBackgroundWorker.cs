/*
 * Runs one queued BackObject per worker cycle. The background step marks the task started, then
 * either loads the saved table with WorkTable_Get or executes it with WorkTable_Exe, and packs the
 * task plus any info title and message into a ResultObj. The completion step then builds or
 * refreshes the form from TaskRecord.ExecuteResult and saves save-type tables, refreshing their
 * filter panel. It also shows any message, may close the form once FormWork.m_TaskList is empty,
 * and finally calls Completed so the queue moves on. guid and startTime are set per run and read
 * back for the run-time log.
 */
using System;
using System.Linq;
using System.ComponentModel;
using WFPPublic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Media;
using System.Data;
using wfp.classlibrary;

namespace wfp
{
    public class WBackgroundWorker : BackgroundWorker
    {
        /// <summary>
        /// Carries a task and its info title and message from the worker thread to the completion
        /// step via e.Result. WorkInitialize reads through to the task, so BackObj must be set
        /// before it is read.
        /// </summary>
        private class ResultObj
        {

            private BackObject m_BackObj;
            private string m_InfoTitle = null;
            private bool m_WorkInitialize = true;
            private string m_InfoMessage = null;

            public string InfoTitle
            {
                set { m_InfoTitle = value; }
                get { return m_InfoTitle; }
            }
            public string InfoMessage
            {
                set { m_InfoMessage = value; }
                get { return m_InfoMessage; }
            }
            public ResultObj(BackObject backObj, string infoTitle, string infoMessage)
            {
                m_BackObj = backObj;
                m_InfoTitle = infoTitle;
                m_InfoMessage = infoMessage;
            }

            public BackObject BackObj
            {
                set { m_BackObj = value; }
                get { return m_BackObj; }
            }

            public override string ToString()
            {
                if (m_BackObj != null && m_BackObj.WorkTable != null)
                    return string.Format("{0}-{1}", m_BackObj.WorkTable.Objname, m_BackObj.WorkTable.Objjc);

                return base.ToString();
            }

            public bool WorkInitialize
            {
                get { return m_BackObj.WorkInitialize; }
            }
        }

        /// <summary>
        /// Written in doWork and read in workerCompleted, so they always hold the values of the
        /// latest run on this instance.
        /// </summary>
        private string guid;
        private DateTime startTime;
        
        public WBackgroundWorker()
        {

        }

        #region Worker Process

        //执行逻辑
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            doWork(e);
        }

        //执行完毕
        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // The base call raises RunWorkerCompleted to any subscribers before the task's own
            // completion logic runs; the worker then disposes itself.
            base.OnRunWorkerCompleted(e);

            workerCompleted(e);

            this.Dispose();
        }

        private static int callCount = 0;
        private void doWork(DoWorkEventArgs e)
        {
            string message = null;
            string infoTitle = null;
            // A null argument gives a null result, so workerCompleted skips the refresh and never
            // calls Completed for it.
            BackObject backObj = (BackObject)e.Argument;
            if (backObj == null)
            {
                e.Result = null;
                return;
            }

            try
            {
                guid = Guid.NewGuid().ToString();
                startTime = DateTime.Now;
                // Start runs here on the worker thread: it disables the sender through Invoke and
                // notifies the queue before any loading begins.
                backObj.Start();
                //处理工作部分;
                string formName = backObj.WorkTable.Objname;

                WFPWorkTable table = backObj.WorkTable;
                WFPSurvey.RecordRunTime(table.WFPGuid,string.Format("{0}开始启动运行",formName),0);

                //若存在表，获取时使用GetWork
                DataTable thedatatable = null;
                // Tables flagged with both IfSaveWf and ISWF are read back by name with
                // WorkTable_Get. Any other table is executed, which can also produce an info title
                // and message.
                if (table != null && table.IfSaveWf && table.ISWF)
                {
                    thedatatable = table.FormWork.WorkTable_Get(formName);
                    if (thedatatable == null)
                    {
                        e.Result = new ResultObj(backObj, infoTitle, message);
                        return;
                    }
                }
                else
                {
                    //调用Exe方法
                    thedatatable = table.FormWork.WorkTable_Exe(table, out infoTitle, out message);
                    if (thedatatable == null)
                    {
                        // When execution yields no table, the previous ExecuteResult is emptied,
                        // so the completion step works from an empty result.
                        backObj.WorkTable.TaskRecord.ExecuteResult.Clear();
                        e.Result = new ResultObj(backObj, infoTitle, message);
                        return;
                    }
                }
                e.Result = new ResultObj(backObj, infoTitle, message);
            }
            catch (Exception )
            {
                // Exceptions from loading become a normal result, so the completion step still
                // refreshes and calls Completed for this task.
                e.Result = new ResultObj(backObj, infoTitle, message);
            }
        }
        //工作完毕
        private void workerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(Utility.AppMainform,"运行中异常！请检查您的操作是否合理！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                FormWork.RaiseErrorMessage("运行中异常：" + e.Error.Message);
            }
            else if (e.Cancelled == true)
            {
                MessageBox.Show(Utility.AppMainform, "取消执行", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Reached even after the error or cancellation message; a ResultObj still drives the
            // refresh.
            ResultObj re = e.Result as ResultObj;
            if (re != null)
            {
                WFPWorkTable thetable = re.BackObj.WorkTable;

                if (thetable != null)
                {
                    if (thetable.TaskRecord != null)
                    {
                        // A sum row is appended only when SumRow is set, a result exists and
                        // isEdit equals 1.
                        if (thetable.SumRow && thetable.TaskRecord.ExecuteResult!=null 
                            && thetable.isEdit == 1)
                        {
                            FormWork.DataTable_AddSum(thetable.TaskRecord.ExecuteResult);
                        }
                        string message;
                        if (!thetable.CreateOrRefreshForm(re.WorkInitialize, thetable.TaskRecord.ExecuteResult, out message))
                        {
                            FormWork.RaiseErrorMessage("运行中异常：" + message);
                        }

                    }

                    //如果是SAVE WFP 工作表
                    if (thetable != null && thetable.ISWF)
                    {
                        //保存到数据表中
                        thetable.FormWork.WorkTable_Save(thetable.Objname);

                        // AllDataBtn acts as a one-shot flag: after a save it is reset and the
                        // filter panel is left alone. Otherwise, the first WorkPanels row whose
                        // NextWorkTable names this table supplies the source table for
                        // FilterSaveTable.
                        if (thetable.FormWork.AllDataBtn)
                        {
                            //改回查询面板条件
                            thetable.FormWork.AllDataBtn = false;
                        }
                        else
                        {
                            //刷新条件面板
                            DataRow[] rows = thetable.FormWork.m_Work.WorkPanels.Select(
                                string.Format("NextWorkTable='{0}'", thetable.Objname));

                            if (rows != null && rows.Length > 0)
                            {
                                thetable.FormWork.FilterSaveTable(thetable.Grid, rows[0]["WorkTable"].ToString(),thetable.Objname,thetable);
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(re.InfoMessage))
                {
                    IOctrl.MsgShow(re.InfoMessage, re.InfoTitle);
                }
                // The form is closed only when FormWork.m_TaskList is empty and m_UserCloseForm or
                // RaiseCloseErred is set.
                if (thetable != null && FormWork.m_TaskList.Count == 0)
                {
                    if (thetable.FormWork.m_UserCloseForm || thetable.FormWork.RaiseCloseErred)
                    {
                        thetable.FormWork.Close();
                    }
                }
                if(re != null && re.BackObj != null)
                {
                    // Completed re-enables the sender and raises the Completed event; the queue's
                    // handler for it removes this task and starts the next.
                    re.BackObj.Completed();
                }
            }


            // Logs the task's ToString and the span from startTime to now; WriteRunTimeLog also
            // receives the IsWriteRunLog switch and the BetweenTime setting.
            if (re != null && re.BackObj != null)
                WFPPublic.RunLog.WriteRunTimeLog(guid, re.BackObj.ToString(), WFPConfig.IsWriteRunLog,
                    "工作表加载耗时", startTime, DateTime.Now, WFPConfig.BetweenTime);
        }
        #endregion


    }
}
