using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace wfp.classlibrary
{
    /// <summary>
    /// 工作的分页框
    /// </summary>
    public class WFPTabControl : DevExpress.XtraTab.XtraTabControl
    {
        /// <summary>
        /// 按名称找分页，没有返回 -1
        /// </summary>
        public int IndexOfKey(string key)
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (string.Equals(TabPages[i].Name, key, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// 工作表的分页
    /// </summary>
    public class WFPTabPage : DevExpress.XtraTab.XtraTabPage
    {
        public WFPTabPage()
        {
        }

        public WFPTabPage(string text) : base(text)
        {
        }
    }

    /// <summary>
    /// 工作表的树：由 DataCode（列 Objname、Objjc，可有 Objid/Parentid 表示上下级）生成节点，
    /// 节点名为 Objname；末级节点的 ToolTipText 为其名称，点击时跳转。
    /// </summary>
    public class WFPTreeView : TreeView
    {
        private DataTable m_DataCode;

        /// <summary>
        /// 所属工作表
        /// </summary>
        public WFPWorkTable AppWFPWorkTable { get; set; }

        /// <summary>
        /// 生成节点后要选中的节点名
        /// </summary>
        public string ToSelectedText { get; set; }

        /// <summary>
        /// 节点改变来自鼠标（勾选框）
        /// </summary>
        public bool ByMouse { get; set; }

        /// <summary>
        /// 右键菜单已加载：0 否，1 是
        /// </summary>
        public int conMenuIsLoad { get; set; }

        /// <summary>
        /// 树的数据，设置后重建节点
        /// </summary>
        public DataTable DataCode
        {
            get { return m_DataCode; }
            set
            {
                m_DataCode = value;
                buildNodes();
            }
        }

        private void buildNodes()
        {
            BeginUpdate();
            Nodes.Clear();
            try
            {
                if (m_DataCode == null || !m_DataCode.Columns.Contains("Objname")) return;
                bool hasParent = m_DataCode.Columns.Contains("Parentid") && m_DataCode.Columns.Contains("Objid");
                string textColumn = m_DataCode.Columns.Contains("Objjc") ? "Objjc" : "Objname";
                System.Collections.Generic.Dictionary<string, TreeNode> byId = new System.Collections.Generic.Dictionary<string, TreeNode>();
                foreach (DataRow row in m_DataCode.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    TreeNode node = new TreeNode(row[textColumn].ToString());
                    node.Name = row["Objname"].ToString();
                    node.Tag = row;
                    node.ImageIndex = 6;
                    node.SelectedImageIndex = 7;
                    if (hasParent) byId[row["Objid"].ToString()] = node;
                    else Nodes.Add(node);
                }
                if (hasParent)
                {
                    foreach (TreeNode node in byId.Values)
                    {
                        TreeNode parent;
                        string parentId = ((DataRow)node.Tag)["Parentid"].ToString();
                        if (byId.TryGetValue(parentId, out parent) && parent != node) parent.Nodes.Add(node);
                        else Nodes.Add(node);
                    }
                }
                setNodeStyle(Nodes);
                if (!string.IsNullOrEmpty(ToSelectedText))
                {
                    TreeNode[] found = Nodes.Find(ToSelectedText, true);
                    if (found.Length > 0)
                    {
                        SelectedNode = found[0];
                        found[0].EnsureVisible();
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private static void setNodeStyle(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 1;
                    node.ToolTipText = "";
                    setNodeStyle(node.Nodes);
                }
                else
                {
                    node.ToolTipText = node.Text;
                }
            }
        }

        /// <summary>
        /// 下级节点跟随本节点的勾选
        /// </summary>
        public void ChangeChildrenNodesCheckInfo(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = node.Checked;
                ChangeChildrenNodesCheckInfo(child);
            }
        }
    }

    /// <summary>
    /// 分页条：首页、上页、下页、末页，显示页码和总条数
    /// </summary>
    public class WFPC_Pager : UserControl
    {
        private int m_CurrentPagerIndex = 1;
        private int m_RowCount;
        private int m_PageSize = 200;
        private readonly Label m_Info = new Label();
        private readonly Button m_First = new Button();
        private readonly Button m_Prev = new Button();
        private readonly Button m_Next = new Button();
        private readonly Button m_Last = new Button();

        /// <summary>
        /// 翻页后（CurrentPagerIndex 已改）
        /// </summary>
        public event EventHandler PageChanged;

        public WFPC_Pager()
        {
            Height = 28;
            int left = 2;
            foreach (Button b in new Button[] { m_First, m_Prev, m_Next, m_Last })
            {
                b.Width = 56;
                b.Height = 24;
                b.Top = 2;
                b.Left = left;
                left += 58;
                b.Click += button_Click;
                Controls.Add(b);
            }
            m_First.Text = "首页";
            m_First.Name = "PagerFirst";
            m_Prev.Text = "上一页";
            m_Prev.Name = "PagerPrev";
            m_Next.Text = "下一页";
            m_Next.Name = "PagerNext";
            m_Last.Text = "末页";
            m_Last.Name = "PagerLast";
            m_Info.AutoSize = true;
            m_Info.Top = 7;
            m_Info.Left = left + 6;
            m_Info.Name = "PagerInfo";
            Controls.Add(m_Info);
            showInfo();
        }

        /// <summary>
        /// 当前页，从 1 开始
        /// </summary>
        public int CurrentPagerIndex
        {
            get { return m_CurrentPagerIndex; }
            set
            {
                m_CurrentPagerIndex = value < 1 ? 1 : value;
                showInfo();
            }
        }

        /// <summary>
        /// 每页条数
        /// </summary>
        public int PageSize
        {
            get { return m_PageSize; }
            set
            {
                m_PageSize = value < 1 ? 1 : value;
                showInfo();
            }
        }

        /// <summary>
        /// 总条数（服务器回答的 SYSRowsCount）
        /// </summary>
        public int RowCount
        {
            get { return m_RowCount; }
            set
            {
                m_RowCount = value;
                showInfo();
            }
        }

        /// <summary>
        /// 总页数，至少 1
        /// </summary>
        public int PageCount
        {
            get { return Math.Max(1, (m_RowCount + m_PageSize - 1) / m_PageSize); }
        }

        private void showInfo()
        {
            m_Info.Text = string.Format("第 {0}/{1} 页，共 {2} 条", m_CurrentPagerIndex, PageCount, m_RowCount);
            m_First.Enabled = m_Prev.Enabled = m_CurrentPagerIndex > 1;
            m_Next.Enabled = m_Last.Enabled = m_CurrentPagerIndex < PageCount;
        }

        private void button_Click(object sender, EventArgs e)
        {
            int page = m_CurrentPagerIndex;
            if (sender == m_First) page = 1;
            else if (sender == m_Prev) page = m_CurrentPagerIndex - 1;
            else if (sender == m_Next) page = m_CurrentPagerIndex + 1;
            else if (sender == m_Last) page = PageCount;
            if (page < 1) page = 1;
            if (page > PageCount) page = PageCount;
            if (page == m_CurrentPagerIndex) return;
            CurrentPagerIndex = page;
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// 工作表工具条的按钮
    /// </summary>
    public class WFPTStripButton : ToolStripButton
    {
        /// <summary>
        /// 按钮类型
        /// </summary>
        public enum WFPButType
        {
            /// <summary>
            /// 工作表的操作（刷新、添加、删除、保存……）
            /// </summary>
            WorkTableAction,
            /// <summary>
            /// 跳转到其他工作表
            /// </summary>
            WorkTableLink
        }

        public WFPTStripButton()
        {
        }

        public WFPTStripButton(string text) : base(text)
        {
        }

        public WFPButType ButType { get; set; }

        /// <summary>
        /// 点击前先验证窗口的输入
        /// </summary>
        public bool ValidateInput { get; set; }

        /// <summary>
        /// 工作表没有数据时也可以用
        /// </summary>
        public bool AllowEnable { get; set; }

        private static readonly bool m_OnMono = Type.GetType("Mono.Runtime") != null;
        private bool m_ItemClickedRaised;

        /// <summary>
        /// Mono 的 PerformClick 只调用 OnClick，不像 .NET 那样引发所属工具条的 ItemClicked（鼠标点击在
        /// OnClick 之前已引发）；程序用 PerformClick 执行工具条的按钮，所以这时补发 ItemClicked。
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_OnMono && !m_ItemClickedRaised && Owner != null)
            {
                typeof(ToolStrip).GetMethod("OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Owner, new object[] { new ToolStripItemClickedEventArgs(this) });
            }
            m_ItemClickedRaised = false;
        }

        /// <summary>
        /// 所属工具条引发 ItemClicked 时调用（见 OnClick）
        /// </summary>
        internal void MarkItemClicked()
        {
            m_ItemClickedRaised = true;
        }
    }

    /// <summary>
    /// 工作表的字段与显示它的控件
    /// </summary>
    public class WTableField
    {
        public string WorkTable;
        public string Name;
        public Control CtrlObject;
    }
}
