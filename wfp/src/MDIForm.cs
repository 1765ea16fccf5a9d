using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WFPPublic;
using WFPPublic.BytesQuery;
using wfp.classlibrary;
using wfp.Server;

namespace wfp
{
    /// <summary>
    /// 主窗口：左边是服务器列出的工作菜单（WT_SYS_ShowMenu），双击在 FormWork 中打开；
    /// 下边状态条列出已打开的工作；系统菜单有修改密码、锁定、本地设置和退出。
    /// </summary>
    public class MDIForm : Form, IMainForm
    {
        /// <summary>
        /// 不为 0 时，会话失效不再要求重新登录（直接关闭窗口时）
        /// </summary>
        public static int CloseFormDirect = 0;

        private readonly TreeList menuTree = new TreeList();
        private readonly MenuStrip mainMenu = new MenuStrip();
        private readonly StatusStrip statusStrip = new StatusStrip();
        private readonly ToolStripStatusLabel statusUser = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel statusProgress = new ToolStripStatusLabel();
        private readonly Splitter splitter = new Splitter();
        private static readonly List<WFPTaskFlow> m_TaskFlows = new List<WFPTaskFlow>();
        private readonly Dictionary<TreeListNode, string[]> m_MenuWorks = new Dictionary<TreeListNode, string[]>();

        public MDIForm()
        {
            Name = "MDIForm";
            Text = "WFP - " + WFPConfig.Login_Usr;
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            Size = new Size(1024, 700);
            Icon = wfp.Properties.Resources.centaur;

            ToolStripMenuItem sys = new ToolStripMenuItem("系统(&S)");
            sys.Name = "mnuSystem";
            sys.DropDownItems.Add(menuItem("mnuResetPass", "修改密码", (s, e) => ShowResetPassWord()));
            sys.DropDownItems.Add(menuItem("mnuLock", "锁定屏幕", (s, e) => LockScreen()));
            sys.DropDownItems.Add(menuItem("mnuLocSet", "本地设置", (s, e) => ShowLocSet()));
            sys.DropDownItems.Add(new ToolStripSeparator());
            sys.DropDownItems.Add(menuItem("mnuExit", "退出", (s, e) => Close()));
            mainMenu.Items.Add(sys);
            ToolStripMenuItem win = new ToolStripMenuItem("窗口(&W)");
            win.Name = "mnuWindow";
            mainMenu.Items.Add(win);
            mainMenu.MdiWindowListItem = win;
            MainMenuStrip = mainMenu;

            menuTree.Name = "MDIForm_menu";
            menuTree.Dock = DockStyle.Left;
            menuTree.Width = 200;
            menuTree.NodeMouseDoubleClick += (s, e) => openNode(e.Node.Tag as TreeListNode);
            menuTree.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) openNode(menuTree.FocusedNode); };
            splitter.Dock = DockStyle.Left;

            statusStrip.Name = "MDIForm_status";
            statusUser.Name = "statusUser";
            statusProgress.Name = "statusProgress";
            statusStrip.Items.Add(statusUser);
            statusStrip.Items.Add(statusProgress);

            Controls.Add(splitter);
            Controls.Add(menuTree);
            Controls.Add(statusStrip);
            Controls.Add(mainMenu);

            Utility.AppMainform = this;
            statusUser.Text = WFPConfig.Login_Usr + "@" + CurrentServerName;
            LoadMenu();
        }

        private static ToolStripMenuItem menuItem(string name, string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Name = name;
            item.Click += click;
            return item;
        }

        /// <summary>
        /// 工作菜单：按工作流分组（列 Objname, Objjc, WorkFlow, WorkFlowJc）
        /// </summary>
        public void LoadMenu()
        {
            menuTree.Nodes.Clear();
            m_MenuWorks.Clear();
            DataTable menu = WFPWorkFlow.ShowMenu(WFPConfig.Login_Usr, "0");
            if (menu == null) return;
            Dictionary<string, TreeListNode> flows = new Dictionary<string, TreeListNode>();
            foreach (DataRow row in menu.Rows)
            {
                string flow = row["WorkFlow"].ToString();
                TreeListNode flowNode;
                if (!flows.TryGetValue(flow, out flowNode))
                {
                    flowNode = menuTree.AppendNode(new object[] { row["WorkFlowJc"].ToString() }, null);
                    flows[flow] = flowNode;
                }
                TreeListNode node = menuTree.AppendNode(new object[] { row["Objjc"].ToString() }, flowNode);
                m_MenuWorks[node] = new string[] { row["Objname"].ToString(), row["Objjc"].ToString() };
            }
            menuTree.ExpandAll();
        }

        /// <summary>
        /// 菜单中的工作（按工作名）
        /// </summary>
        public TreeListNode FindMenuNode(string workName)
        {
            foreach (KeyValuePair<TreeListNode, string[]> item in m_MenuWorks)
            {
                if (item.Value[0] == workName) return item.Key;
            }
            return null;
        }

        private void openNode(TreeListNode node)
        {
            string[] work;
            if (node == null || !m_MenuWorks.TryGetValue(node, out work)) return;
            StartWFPForm(node, work[0], work[1]);
        }

        /// <summary>
        /// 打开工作：已打开的激活它；否则启动工作流和工作，在新的 FormWork 中显示
        /// </summary>
        public FormWork StartWFPForm(TreeListNode node, string workName, string caption)
        {
            foreach (Form child in MdiChildren)
            {
                if (child.Name == workName && child is FormWork)
                {
                    child.Activate();
                    return (FormWork)child;
                }
            }
            string user = WFPConfig.Login_Usr;
            WFPWork work = new WFPWork(workName, user);
            work.GetInfo();
            int taskFlowID = 0;
            int taskID = 0;
            if (!string.IsNullOrEmpty(work.WorkFlow))
            {
                WFPTaskFlow taskFlow = new WFPWorkFlow(work.WorkFlow, user).Start();
                if (taskFlow != null)
                {
                    taskFlowID = taskFlow.TaskFlowID;
                    lock (m_TaskFlows) m_TaskFlows.Add(taskFlow);
                }
            }
            WFPTask task = work.Start(taskFlowID);
            if (task != null) taskID = task.TaskID;

            FormWork f = new FormWork();
            f.Name = workName;
            f.MdiParent = this;
            if (node != null)
            {
                f.SetTreeNode(node);
                node.Tag = f;
            }
            f.LoadFormWork(workName, taskFlowID, taskID, user, new ParaList(), 0, WorkType.FormWork, workName);
            if (string.IsNullOrEmpty(f.Text)) f.Text = caption;
            f.WindowState = FormWindowState.Maximized;
            f.Show();

            string btnName = "btn_" + work.WorkFlow;
            if (!string.IsNullOrEmpty(work.WorkFlow) && statusStrip.Items.Find(btnName, false).Length == 0)
            {
                ToolStripButton btn = new ToolStripButton(string.IsNullOrEmpty(caption) ? f.Text : caption);
                btn.Name = btnName;
                btn.Click += (s, e) => { if (!f.IsDisposed) f.Activate(); };
                statusStrip.Items.Add(btn);
            }
            return f;
        }

        /// <summary>
        /// 工作窗口关闭后，移除其工作流的运行
        /// </summary>
        public static void BGRemoveTaskFlow(string workFlow, int taskFlowID, string userName)
        {
            lock (m_TaskFlows)
            {
                m_TaskFlows.RemoveAll(t => t.Objname == workFlow && t.TaskFlowID == taskFlowID && t.UserName == userName);
            }
        }

        /// <summary>
        /// 正在运行的工作流
        /// </summary>
        public static WFPTaskFlow[] TaskFlows
        {
            get { lock (m_TaskFlows) return m_TaskFlows.ToArray(); }
        }

        /// <summary>
        /// 会话失效（“请重新登录”）时重新登录；登录成功返回 true
        /// </summary>
        public static bool AgainLoginVerify(string err)
        {
            Form owner = Utility.AppMainform;
            using (FormLogin login = new FormLogin())
            {
                login.Text = "重新登录";
                if (owner != null && owner.InvokeRequired)
                {
                    return (bool)owner.Invoke(new Func<bool>(() => login.ShowDialog() == DialogResult.OK));
                }
                return login.ShowDialog(owner) == DialogResult.OK;
            }
        }

        /// <summary>
        /// 修改密码（WFPCSWork.FormResetPassWord）
        /// </summary>
        public void ShowResetPassWord()
        {
            using (WFPCSWork.FormResetPassWord f = new WFPCSWork.FormResetPassWord())
            {
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// 锁定屏幕：隐藏主窗口，显示锁屏窗口，解锁后回来
        /// </summary>
        public FormLock LockScreen()
        {
            FormLock f = new FormLock();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.FormClosed += (s, e) => { Visible = true; };
            f.Show();
            return f;
        }

        /// <summary>
        /// 本地设置（数字千分位显示）
        /// </summary>
        public void ShowLocSet()
        {
            using (formLocSet f = new formLocSet())
            {
                f.ShowDialog(this);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            CloseFormDirect = 1;
            string err;
            ParaList list = new ParaList();
            WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.Select, WorkType.NULL, "WT_SYS_UserLogout", 0, list, WFPConfig.Login_Usr, out err);
            base.OnFormClosed(e);
        }

        #region IMainForm
        public string CurrentServerName
        {
            get
            {
                Uri uri;
                if (Uri.TryCreate(WFPConfig.WebServiceUrl, UriKind.Absolute, out uri))
                    return uri.Host + "_" + uri.Port;
                return WFPConfig.WebServiceUrl;
            }
        }

        public string CurrentLoginUser
        {
            get { return WFPConfig.Login_Usr; }
        }

        public void ChangedProgress(object sender, string text, int total, int remain)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ChangedProgress(sender, text, total, remain)));
                return;
            }
            statusProgress.Text = remain > 0 ? string.Format("{0} ({1}/{2})", text, total - remain, total) : "";
        }

        public string SetError(string appName, string error, string sender, string module)
        {
            WFPConfig.WFPError err = WFPConfig.AddError(string.Format("{0} {1} {2} {3}", appName, module, sender, error));
            return err.ID.ToString("B");
        }

        public int ShowMessage(string strmsg, string strtitle, int img)
        {
            return IOctrl.MsgShow(this, strmsg, strtitle, img);
        }
        #endregion
    }
}
