/*
 * Wraps one queued worktable run: the table, the UI element that triggered it, and whether the
 * form should be built fresh. Start runs when the run begins and Completed when it ends. Each
 * first disables or re-enables the sender control or tool strip item on its UI thread, then fires
 * OnBackObjectChanged with the table and ToolTipText. Equality goes by the table's FormWork and
 * Objname, so a newly created instance can match a queued one in list lookups and removals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using wfp.classlibrary;
using WFPPublic;

namespace wfp
{
    /// <summary>
    /// 后台执行 对象
    /// </summary>
    public class BackObject
    {
        /// <summary>
        /// 当前线程状态
        /// </summary>
        public enum ChangedType { Start, Completed }

        /// <summary>
        /// Snapshot passed to OnBackObjectChanged. ChangedType and TipText are fixed at
        /// construction, while a handler can still replace WorkTable.
        /// </summary>
        public class BackObjectChangedArgs : EventArgs
        {
            private ChangedType m_ChangeType;
            private WFPWorkTable m_WorkTable;
            private string m_TipText;

            public BackObjectChangedArgs(ChangedType changeType, WFPWorkTable workTable, string tipText)
            {
                m_ChangeType = changeType;
                m_WorkTable = workTable;
                m_TipText = tipText;
            }

            /// <summary>
            /// 目录表
            /// </summary>
            public WFPWorkTable WorkTable
            {
                set { m_WorkTable = value; }
                get { return m_WorkTable; }
            }

            public ChangedType ChangedType
            {
                get { return m_ChangeType; }
            }

            public string TipText
            {
                get { return m_TipText; }
            }
        }

        /// <summary>
        /// Backing delegate for OnBackObjectChanged. Every add or remove swaps in a whole new
        /// delegate instead of changing this one, so a reader holding a copy always sees a complete
        /// invocation list.
        /// </summary>
        private EventHandler<BackObjectChangedArgs> bo;

        private object m_Sender = null;
        public object Sender
        {
            get { return m_Sender; }
            set { m_Sender = value; }
        }

        private WFPWorkTable m_WorkTable;
        /// <summary>
        /// 工作表
        /// </summary>
        public WFPWorkTable WorkTable { get { return m_WorkTable; } }

        private string m_Objjc;
        /// <summary>
        /// wfp_worktable.OBJJC
        /// </summary>
        public string Objjc
        {
            get { return m_Objjc; }
            set { m_Objjc = value; }
        }

        private string toolTipText;
        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value; }
        }

        /// <summary>
        /// 开始执行事件
        /// </summary>
        public event EventHandler<BackObjectChangedArgs> OnBackObjectChanged 
        {
            // Lock-free subscribe: combine the handler with a snapshot of bo and publish it only
            // if bo still equals that snapshot. If another thread changed bo meanwhile,
            // CompareExchange returns the newer value and the loop retries with it.
            add
            {
                EventHandler<BackObjectChangedArgs> handler = bo;
                EventHandler<BackObjectChangedArgs> tmp;
                do
                {
                    tmp = handler;
                    EventHandler<BackObjectChangedArgs> after = (
                        EventHandler<BackObjectChangedArgs>)Delegate.Combine(tmp, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<BackObjectChangedArgs>>(ref bo, after, tmp);
                } while ((handler != tmp));
            }
            // Same compare-and-swap retry as add, but with Delegate.Remove; removing a handler
            // that was never added leaves the list unchanged.
            remove
            {
                EventHandler<BackObjectChangedArgs> handler = bo;
                EventHandler<BackObjectChangedArgs> tmp;
                do
                {
                    tmp = handler;
                    EventHandler<BackObjectChangedArgs> after = (
                        EventHandler<BackObjectChangedArgs>)Delegate.Remove(tmp, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler<BackObjectChangedArgs>>(ref bo, after, tmp);
                } while ((handler != tmp));
            }
        }

        /// <summary>
        /// 开始执行事件触发
        /// </summary>
        public void Start()
        {
            // The sender is disabled before listeners are told, and it stays disabled until
            // Completed re-enables it.
            enableSender(false);
            if (bo != null)
            {
                var args = new BackObjectChangedArgs(ChangedType.Start, m_WorkTable,toolTipText);
                bo(this, args);
            }
        }

        /// <summary>
        /// 完成执行事件触发
        /// </summary>
        public void Completed()
        {
            enableSender(true);
            if (bo != null)
            {
                var args = new BackObjectChangedArgs(ChangedType.Completed, m_WorkTable,toolTipText);
                bo(this, args);
            }
        }

        /// <summary>
        /// Start can run on a worker thread, so the Enabled change is marshalled to the UI thread
        /// with Invoke. A ToolStripItem is not a Control, so its Owner strip performs the Invoke,
        /// and an item without an owner is skipped. Any exception, for example Invoke on a control
        /// with no handle or a disposed one, is swallowed and never reaches Start or Completed.
        /// </summary>
        private void enableSender(bool enable = false)
        {
            try
            {
                Control controlSender = m_Sender as Control;
                if (controlSender != null)
                {
                    controlSender.Invoke((EventHandler)delegate { controlSender.Enabled = enable; });
                }
                else
                {
                    ToolStripItem itemSender = m_Sender as ToolStripItem;
                    if (itemSender != null && itemSender.Owner != null)
                    {
                        itemSender.Owner.Invoke((EventHandler)delegate { itemSender.Enabled = enable; });
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Example: a table with Objname Orders and Objjc Sales gives
        /// "wfp.BackObject:Orders-Sales". Without a table the default type name is returned.
        /// </summary>
        public override string ToString()
        {
            if (m_WorkTable != null)
                return string.Format("{0}:{1}-{2}", GetType(), m_WorkTable.Objname, m_WorkTable.Objjc);

            return base.ToString();
        }

        /// <summary>
        /// Two instances that both have tables are equal when the tables share the same FormWork
        /// reference and the same Objname; Objjc and the sender are ignored. If either side lacks a
        /// table, this falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            BackObject tmp = obj as BackObject;
            if (tmp != null && tmp.WorkTable != null && m_WorkTable != null)
            {
                return tmp.WorkTable.FormWork == WorkTable.FormWork && tmp.m_WorkTable.Objname == m_WorkTable.Objname;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Factory used by the queue. m_WorkInitialize has no public setter, so it can only be
        /// chosen here.
        /// </summary>
        internal static BackObject Create(bool workInitialize,WFPWorkTable workTable, object sender)
        {
            return new BackObject()
            {
                m_WorkInitialize = workInitialize
                ,m_WorkTable = workTable
                ,Sender = sender
            };
        }

        /// <summary>
        /// Defaults to true; after the run it is read back and passed to CreateOrRefreshForm.
        /// </summary>
        private bool m_WorkInitialize = true;
        public bool WorkInitialize
        {
            get { return m_WorkInitialize; }
        }
    }
}
