/*
 * Queues worktable runs as BackObjects and executes them one at a time on a single
 * WBackgroundWorker. The list head is the task that is running or runs next. Start records the
 * queue length as the batch total and launches the head. When a task's Completed event arrives,
 * the handler removes it by equality, launches the new head, and raises OnTaskChanged with the
 * total and remaining counts. Tables are matched by FormWork reference and Objname;
 * AddRefreshWorkTable places a table to be saved ahead of the table it refreshes.
 */
using System;
using System.Collections.Generic;
using wfp.classlibrary;
using WFPPublic;
using System.Windows.Forms;
using wfp;

namespace wfp.classlibrary
{
    /// <summary>
    /// 后台运行工作表的线程列表
    /// </summary>
    internal class ThreadList
    {
        /// <summary>
        /// Batch total. It is reset to 0 when a new batch begins on an empty list, set to the list
        /// length by Start, and reported with the remaining count.
        /// </summary>
        private int m_TotalTasks = 0;
        private volatile bool m_Disabled = false;

        //use backgroundwork
        private wfp.WBackgroundWorker runner = new WBackgroundWorker();

        /// <summary>
        /// Taken by AddRefreshWorkTable and by the completion handler's removal.
        /// </summary>
        private object m_LockAccessObj = new object();

        private List<BackObject> m_List = new List<BackObject>();

        public event EventHandler<TaskChangedArgs> OnTaskChanged;

        /// <summary>
        /// Drops all queued tasks, including the running head, and asks the worker to stop. When
        /// the running task's Completed arrives, the removal finds nothing and no next task starts.
        /// </summary>
        public void CancelAll()
        {
            m_List.Clear();
            runner.CancelAsync();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public ThreadList()
        {
            // Enabling cancellation lets CancelAll call CancelAsync without an
            // InvalidOperationException. This one worker serves the whole queue.
            runner.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// 加入新的线程
        /// </summary>
        /// <param name="args"></param>
        public void Add(WFPWorkTable workTable, bool workInitialize, object sender)
        {
            // An empty list means the previous batch has finished, so the total starts over.
            if (m_List.Count == 0)
            {
                m_TotalTasks = 0;
            }

            // A table already queued is not added twice; the queued entry keeps its original
            // sender and workInitialize.
            int index = IndexOf(workTable);
            if (index != -1)
                return;

            BackObject obj = BackObject.Create(workInitialize, workTable, sender);
            // Each task is wired to the handler that removes it and advances the queue when it
            // completes.
            obj.OnBackObjectChanged += new EventHandler<BackObject.BackObjectChangedArgs>(obj_OnBackObjectChanged);
            m_List.Add(obj);
        }


        /// <summary>
        /// 从执行列表中移除
        /// </summary>
        /// <param name="T"></param>
        public void Remove(WFPWorkTable workTable)
        {
            // Removal goes by equality, not reference. A temporary BackObject for the same table
            // equals the queued one through BackObject.Equals, so List.Remove deletes the first
            // match.
            if (IndexOf(workTable) >= 0)
            {
                BackObject obj = BackObject.Create(true, workTable,null);
                m_List.Remove(obj);
            }
        }


        #region Add Or Refresh
        /// <summary>
        /// Queues workTable to run before refreshWorkTable (W and R). With R queued, [A, R] becomes
        /// [A, W, R]. With R not queued, [A] becomes [A, W, R], using a new task for R. A W already
        /// queued is reused and keeps its position. Nothing happens when workTable ==
        /// refreshWorkTable.
        /// </summary>
        public void AddRefreshWorkTable(WFPWorkTable workTable, WFPWorkTable refreshWorkTable, bool workInitialize, object sender)
        {
            if (workTable == refreshWorkTable)
                return;

            lock (m_LockAccessObj)
            {
                if (m_List.Count == 0)
                {
                    m_TotalTasks = 0;
                }

                BackObject workTableBackObj = null;
                if (workTable != null)
                {
                    //添加待备份表
                    int index = IndexOf(workTable);
                    if (index != -1)
                    {
                        workTableBackObj = m_List[index];
                    }
                    else
                    {
                        workTableBackObj = BackObject.Create(workInitialize, workTable, sender);
                        workTableBackObj.OnBackObjectChanged += new EventHandler<BackObject.BackObjectChangedArgs>(obj_OnBackObjectChanged);
                    }
                }

                //1.添加要刷新数据的主体表
                int refreshIndex = IndexOf(refreshWorkTable);
                // Inserting at R's index shifts R and everything after it back by one, so W runs
                // first.
                if (refreshIndex != -1)//插入待备份表
                {
                    if (workTableBackObj != null && !m_List.Contains(workTableBackObj))
                        m_List.Insert(refreshIndex, workTableBackObj);
                }
                else
                {
                    if (!m_List.Contains(workTableBackObj) && workTableBackObj != null)
                        m_List.Add(workTableBackObj);

                    //添加主体表
                    if (refreshWorkTable != null)
                    {
                        BackObject obj = BackObject.Create(workInitialize, refreshWorkTable, sender);
                        obj.OnBackObjectChanged += new EventHandler<BackObject.BackObjectChangedArgs>(obj_OnBackObjectChanged);
                        m_List.Add(obj);
                    }
                }
            }
        }
        #endregion

        private void obj_OnBackObjectChanged(object sender, BackObject.BackObjectChangedArgs e)
        {
            // The finished task is removed by equality rather than position, so it is found even
            // if another task was inserted ahead of it. The new head is then started.
            if (e.ChangedType == BackObject.ChangedType.Completed)
            {
                lock (m_LockAccessObj)
                {
                    m_List.Remove(sender as BackObject);
                }
                startNext();
            }
            // Raised for both Start and Completed. For Start it runs on the worker thread, so
            // listeners that touch the UI must marshal. Remaining is counted after any removal:
            // with a total of 3, the first completion reports 2.
            if (OnTaskChanged != null)
            {
                var args = new TaskChangedArgs(e.WorkTable, e.TipText, m_TotalTasks, this.Count);
                OnTaskChanged(this, args);
            }
        }

        /// <summary>
        /// 是否正在运行
        /// </summary>
        public bool Running
        {
            // True from RunWorkerAsync until the worker completes, so it reflects only the
            // executing task, not whether others are waiting.
            get
            {
                return runner.IsBusy;
            }
        }
        /// <summary>
        /// 当前正在执行的工作表
        /// </summary>
        /// <returns></returns>
        public string Current()
        {
            // The head is the running or next task; null is returned when the list is empty or the
            // head has no table.
            if (m_List.Count > 0 && m_List[0] != null && m_List[0].WorkTable != null)
                return m_List[0].WorkTable.Objname;

            return null;
        }
        /// <summary>
        /// 当前执行的任务
        /// </summary>
        /// <returns></returns>
        public BackObject CurrBackobj()
        {
            if (m_List.Count > 0)
            {
                return m_List[0];
            }
            return null;
        }
        /// <summary>
        /// 等待的线程数
        /// </summary>
        public int Count
        {
            get
            {
                return m_List.Count;
            }
        }
        /// <summary>
        /// 包含
        /// </summary>
        /// <param name="Bobject"></param>
        /// <returns></returns>
        public bool Contains(BackObject Bobject)
        {
            return m_List.Contains(Bobject);
        }
        /// <summary>
        /// 包含
        /// </summary>
        /// <param name="workTable"></param>
        /// <returns></returns>
        public bool Contains(WFPWorkTable workTable)
        {
            if (workTable == null)
                return false;

            for (int i = 0; i < m_List.Count; i++)
            {
                BackObject obj = m_List[i];
                if (obj != null && obj.WorkTable != null &&
                    obj.WorkTable.FormWork == workTable.FormWork &&
                    string.Compare(obj.WorkTable.Objname, workTable.Objname) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// IndexOf
        /// </summary>
        /// <param name="workTable"></param>
        /// <returns></returns>
        public int IndexOf(WFPWorkTable workTable)
        {
            // Returns the first position whose table has the same FormWork reference and the same
            // Objname, or -1 for null or no match.
            if (workTable == null)
                return -1;

            for (int i = 0; i < m_List.Count; i++)
            {
                BackObject obj = m_List[i];
                if (obj != null && obj.WorkTable != null &&
                    obj.WorkTable.FormWork == workTable.FormWork &&
                    string.Compare(obj.WorkTable.Objname, workTable.Objname) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        #region non work process
        /// <summary>
        /// The whole current list counts as the batch total before the head is launched.
        /// </summary>
        internal void Start()
        {
            m_TotalTasks = m_List.Count;
            startNext();
        }

        /// <summary>
        /// Does nothing when the list is empty or the worker is busy. The head is passed as the
        /// DoWork argument and stays in the list until its Completed event removes it.
        /// </summary>
        private void startNext()
        {
            if (m_List.Count > 0)
            {
                BackObject curr = m_List[0];
                if (!runner.IsBusy)
                {
                    runner.RunWorkerAsync(curr);
                }
            }
        }
        #endregion

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="nextTableIndex"></param>
        /// <param name="mybakobj"></param>
        public void Insert(int nextTableIndex, BackObject mybakobj)
        {
            // No duplicate check here, unlike Add, so the caller must keep a table from being
            // queued twice.
            m_List.Insert(nextTableIndex, mybakobj);
        }

        /// <summary>
        /// Progress snapshot for OnTaskChanged: TotalTasks is the batch size and RemainTasks the
        /// list count when raised, which still includes a task that is only starting.
        /// </summary>
        public class TaskChangedArgs : EventArgs
        {
            private int m_TotalTasks;
            private int m_RemainTasks;
            private WFPWorkTable m_WorkTable;
            private string m_TipText;

            public TaskChangedArgs(WFPWorkTable workTable, string tipText, int total, int remain)
            {
                m_WorkTable = workTable;
                m_TotalTasks = total;
                m_RemainTasks = remain;
                m_TipText = tipText;
            }

            public WFPWorkTable WorkTable
            {
                set { m_WorkTable = value; }
                get { return m_WorkTable; }
            }
            public string TipText
            {
                get { return m_TipText; }
            }
            public int TotalTasks
            {
                get { return m_TotalTasks; }
            }
            public int RemainTasks
            {
                get { return m_RemainTasks; }
            }
        }
    }
}
