/*
 * Wraps a ComboBox and a TreeView into one drop-down tree picker. The TreeView stays detached
 * (Parent null) until ShowDropDown positions it under the control and attaches it to the top-level
 * form; HideDropDown detaches it again. The b_Dropdown flag records which state is current, and
 * every toggle path reads it. DataSource builds nodes from a DataTable: objname becomes the node
 * Name (the stored value) and objjc becomes the shown Text. Committing a node copies Text to the
 * combo and Name to _value, then raises SelectedIndexChanged. The tree's expand and collapse
 * events are re-raised with this control as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace TALVENO.Controls
{
    public class TreeComboBox : UserControl
    {
        #region 自定义事件

        /// <summary>
        /// Each public event below routes add and remove to a private delegate field. The control
        /// raises these fields itself, always checking for null first, because no subscriber means
        /// a null delegate.
        /// </summary>
        private EventHandler TreeComBoxDropDownFrom;
        public event EventHandler DropDown
        {
            add { TreeComBoxDropDownFrom += value; }
            remove { TreeComBoxDropDownFrom -= value; }
        }
        private EventHandler TreeComBoxDropDownClosedFrom;
        public event EventHandler DropDownClosed
        {
            add { TreeComBoxDropDownClosedFrom += value; }
            remove { TreeComBoxDropDownClosedFrom -= value; }
        }
        private EventHandler TreeComBoxIndexChangedFrom;
        public event EventHandler SelectedIndexChanged
        {
            add { TreeComBoxIndexChangedFrom += value; }
            remove { TreeComBoxIndexChangedFrom -= value; }
        }
        /// <summary>
        /// The four tree events are filled by forwarding handlers on the inner TreeView. The same
        /// event-args object is passed through, so a BeforeExpand or BeforeCollapse subscriber that
        /// sets Cancel also cancels the inner tree's change.
        /// </summary>
        private TreeViewCancelEventHandler TreeComBoxBeforeExpand;
        public event TreeViewCancelEventHandler BeforeExpand
        {
            add { TreeComBoxBeforeExpand += value; }
            remove { TreeComBoxBeforeExpand -= value; }
        }
        private TreeViewCancelEventHandler TreeComBoxBeforeCollapse;
        public event TreeViewCancelEventHandler BeforeCollapse
        {
            add { TreeComBoxBeforeCollapse += value; }
            remove { TreeComBoxBeforeCollapse -= value; }
        }
        private TreeViewEventHandler TreeComBoxAfterExpand;
        public event TreeViewEventHandler AfterExpand
        {
            add { TreeComBoxAfterExpand += value; }
            remove { TreeComBoxAfterExpand -= value; }
        }
        private TreeViewEventHandler TreeComBoxAfterCollapse;
        public event TreeViewEventHandler AfterCollapse
        {
            add { TreeComBoxAfterCollapse += value; }
            remove { TreeComBoxAfterCollapse -= value; }
        }
        #endregion

        /// <summary>
        /// The tree is never a child of this control; it is shown on the top-level form so it is
        /// not clipped to the control's one-line height.
        /// </summary>
        private TreeView m_TreeView;
        private ComboBox m_ComboBox;
        /// <summary>
        /// Starts as an empty table, so the Text setter's Columns.Contains checks fail quietly
        /// before DataSource is assigned.
        /// </summary>
        private DataTable _datasource = new DataTable();
        /// <summary>
        /// Holds the selected node's Name (the objname column), not the text shown in the combo;
        /// the Text getter returns it.
        /// </summary>
        private string _value = "";
        /// <summary>
        /// Feeds LayoutControls' height formula; with the default 8 and a Font.Height of 12, the
        /// tree is (12 + 3) * 8 = 120 pixels tall.
        /// </summary>
        private int m_MaxDropDownItems = 8;
        private bool b_Dropdown = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public TreeComboBox()
        {
            // InitControls must run first, since LayoutControls reads the sizes of the controls it
            // creates.
            InitControls();
            LayoutControls();
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            //装载控件
            m_ComboBox = new ComboBox();
            m_ComboBox.KeyDown += new KeyEventHandler(m_ComboBox_KeyDown);
            m_ComboBox.DropDown += new EventHandler(m_ComboBox_DropDown);
            m_ComboBox.KeyUp += new KeyEventHandler(m_ComboBox_KeyUp);
            m_ComboBox.Parent = this;
            m_TreeView = new TreeView();
            m_TreeView.Visible = false;
            m_TreeView.DoubleClick += new EventHandler(m_TreeView_DoubleClick);
            m_TreeView.KeyDown += new KeyEventHandler(m_TreeView_KeyDown);
            m_TreeView.LostFocus += new EventHandler(m_TreeView_LostFocus);
            m_TreeView.BeforeExpand += new TreeViewCancelEventHandler(m_TreeView_BeforeExpand);
            m_TreeView.BeforeCollapse += new TreeViewCancelEventHandler(TreeComboBox_BeforeCollapse);
            m_TreeView.AfterExpand += new TreeViewEventHandler(m_TreeView_AfterExpand);
            m_TreeView.AfterCollapse += new TreeViewEventHandler(TreeComboBox_AfterCollapse);
            m_TreeView.Location = new Point(0, 0);
            // Kept detached until drop-down time; ShowDropDown sets the real parent after
            // computing the location.
            m_TreeView.Parent = null;
            // Closes an open drop-down when the control as a whole loses focus.
            this.LostFocus += new EventHandler(TreeComboBox_LostFocus);
        }
        /// <summary>
        /// 布局排列
        /// </summary>
        private void LayoutControls()
        {
            // The control's height follows the combo's height, and both children take the
            // control's width. Font and Size call this again after a change.
            this.Height = m_ComboBox.Height;
            m_TreeView.Width = this.Width;
            m_ComboBox.Width = this.Width;
            m_TreeView.Height = (this.Font.Height + 3) * m_MaxDropDownItems;
        }
        #region 事件
        /// <summary>
        /// Enter toggles the tree. Down opens it and moves focus into it, so further arrow keys
        /// walk the nodes.
        /// </summary>
        void m_ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (b_Dropdown == true) { HideDropDown(); } else { ShowDropDown(); }
            }
            else if (e.KeyCode == Keys.Down)
            {
                ShowDropDown();
                m_TreeView.Focus();
            }
        }
        void m_ComboBox_DropDown(object sender, EventArgs e)
        {
            if (m_ComboBox.Items.Count == 0)
            {
                m_ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            }
            // The combo's own DropDown event is reused as the toggle for the tree.
            if (b_Dropdown == true) { HideDropDown(); } else { ShowDropDown(); }
        }
        /// <summary>
        /// Incremental search: after each key it searches the roots in order, depth-first, for the
        /// first node whose text contains the typed text. Typing "ab" selects the first such node
        /// in preorder.
        /// </summary>
        void m_ComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (m_ComboBox.Text != "")
            {
                TreeNode FindTreeNode = null;
                for (int i = 0; i < m_TreeView.Nodes.Count; i++)
                {
                    FindTreeNode = FindNode(m_TreeView.Nodes[i], m_ComboBox.Text);
                    if (FindTreeNode != null) { break; }
                }
                // Only the highlight moves; _value and SelectedIndexChanged wait for a
                // double-click or Enter.
                if (FindTreeNode != null) m_TreeView.SelectedNode = FindTreeNode;
            }
        }
        /// <summary>
        /// Commits the highlighted node: its Text is shown, its Name becomes the value, focus
        /// returns to the combo, and SelectedIndexChanged fires. The handler passes on the sender
        /// and args it received, so when reached from the tree's Enter key they are the tree and
        /// EventArgs.Empty.
        /// </summary>
        void m_TreeView_DoubleClick(object sender, EventArgs e)
        {
            TreeNode tn = m_TreeView.SelectedNode;
            if (tn != null)
            {
                m_ComboBox.Text = tn.Text;
                _value = tn.Name;
                this.m_ComboBox.Focus();
                this.m_ComboBox.SelectionStart = this.m_ComboBox.Text.Length;
                this.m_ComboBox.SelectionLength = 3;
                //引发选择事件
                if (TreeComBoxIndexChangedFrom != null)
                { this.TreeComBoxIndexChangedFrom.Invoke(sender, e); }
            }
            // Runs even when no node is selected, so the drop-down closes either way.
            if (b_Dropdown == true) { HideDropDown(); }
        }
        void m_TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits like a double-click. Backspace returns focus to the combo and closes
            // the tree without changing the value.
            if (e.KeyCode == Keys.Enter)
            {
                this.m_TreeView_DoubleClick(sender, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Back)
            {
                this.m_ComboBox.Focus();
                this.m_ComboBox.SelectionStart = this.m_ComboBox.Text.Length;
                this.m_ComboBox.SelectionLength = 3;
                HideDropDown();
            }
        }
        void m_TreeView_LostFocus(object sender, EventArgs e)
        {
        }
        void TreeComboBox_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (TreeComBoxBeforeCollapse != null)
                this.TreeComBoxBeforeCollapse(this, e);
        }
        void m_TreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (TreeComBoxAfterExpand != null)
                this.TreeComBoxAfterExpand(this, e);
        }
        void m_TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (TreeComBoxBeforeExpand != null)
                this.TreeComBoxBeforeExpand(this, e);
        }
        void TreeComboBox_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (TreeComBoxAfterCollapse != null)
                this.TreeComBoxAfterCollapse(this, e);
        }
        /// <summary>
        /// Closes an open drop-down when the control loses focus.
        /// </summary>
        void TreeComboBox_LostFocus(object sender, EventArgs e)
        {
            if (b_Dropdown == true) HideDropDown();
        }
        /// <summary>
        /// 隐藏下拉树
        /// </summary>
        private void HideDropDown()
        {
            // DropDownClosed is raised before the tree is detached, so handlers still see it on
            // the form.
            if (TreeComBoxDropDownClosedFrom != null)
                this.TreeComBoxDropDownClosedFrom.Invoke(this, EventArgs.Empty);
            this.m_TreeView.Parent = null;
            this.m_TreeView.Visible = false;
            this.b_Dropdown = false;
        }
        /// <summary>
        /// 显示下拉树
        /// </summary>
        private void ShowDropDown()
        {
            // With no parent there is nothing to place the tree against. b_Dropdown stays false,
            // so the next toggle tries again.
            if (Parent == null) return;
            // Starts in the parent's client coordinates, one pixel above the control's bottom edge
            // so the tree overlaps the border.
            Point Location = new Point(this.Left, this.Bottom - 1);
            Point parlo = this.Parent.PointToScreen(this.Parent.Location);
            Point toolo = this.TopLevelControl.PointToScreen(this.Parent.Location);
            // Both screen points use the same Parent.Location, so their difference is the offset
            // of the parent's client area inside the form's client area. Adding it converts the
            // point to form coordinates. Example: parent client at screen (300,200), form client
            // at (250,150), control Left 10 and Bottom 30 gives a location of (60,79).
            Location.Offset(parlo.X - toolo.X, parlo.Y - toolo.Y);
            // If the tree would run past the form's bottom, it opens above the control instead.
            // Example: client height 400, tree 120, Y 350, control height 21 gives 470 > 400, so Y
            // = 350 - 141 = 209. If even that is negative, the tree is aligned to the form's
            // bottom.
            if (Location.Y + m_TreeView.Height > this.TopLevelControl.ClientRectangle.Height)
            {
                Location.Y -= (this.Height + m_TreeView.Height);
                if (Location.Y < 0)
                {
                    Location.Y = this.TopLevelControl.ClientRectangle.Height - m_TreeView.Height;
                }
            }
            // Shifted left so the tree's right edge stays inside the form.
            if (Location.X + m_TreeView.Width > this.TopLevelControl.ClientRectangle.Width)
                Location.X = this.TopLevelControl.ClientRectangle.Width - m_TreeView.Width;
            m_TreeView.Location = Location;
            m_TreeView.Visible = true;
            // Attached only after positioning. BringToFront keeps it over the form's other
            // controls.
            m_TreeView.Parent = TopLevelControl;
            m_TreeView.BringToFront();
            b_Dropdown = true;
            // DropDown is raised once the tree is visible and before focus moves into it.
            if (TreeComBoxDropDownFrom != null)
                TreeComBoxDropDownFrom.Invoke(this, EventArgs.Empty);
            m_TreeView.Focus();
        }
        /// <summary>
        /// Recursively adds the children of the row with the given objid: rows whose parentid
        /// equals it as a quoted string, with apostrophes doubled for the filter syntax. They are
        /// sorted by objorder if that column exists, otherwise by objjc. parentid links must form
        /// no cycle, or the recursion never ends.
        /// </summary>
        private void SetTree(TreeNode pnode, string objid)
        {
            DataRow[] rows;
            string filterId = objid.Replace("'", "''");
            if (_datasource.Columns.Contains("objorder") == true)
                rows = _datasource.Select("parentid='" + filterId + "'", "objorder asc");
            else
                rows = _datasource.Select("parentid='" + filterId + "'", "objjc asc");
            foreach (DataRow row in rows)
            {
                TreeNode n = new TreeNode();
                n.Name = row["objname"].ToString();
                n.Text = row["objjc"].ToString();
                // Each child's subtree is built before the child is attached to its parent.
                SetTree(n, row["objid"].ToString());
                pnode.Nodes.Add(n);
            }
        }
        /// <summary>
        /// Preorder search: the node itself is checked before its children, and the first match
        /// wins. Replace changing the text means the text contains strValue. strValue must not be
        /// empty, since String.Replace rejects an empty search string; the KeyUp caller checks
        /// this.
        /// </summary>
        private TreeNode FindNode(TreeNode tnParent, string strValue)
        {
            if (tnParent == null) return null;
            else if (tnParent.Text.Replace(strValue, "") != tnParent.Text) return tnParent;
            TreeNode tnRet = null;
            foreach (TreeNode tn in tnParent.Nodes)
            {
                tnRet = FindNode(tn, strValue);
                if (tnRet != null)
                {
                    break;
                }
            }
            return tnRet;
        }
        #endregion
        #region 属性
        /// <summary>
        /// The setter adds nodes to whatever the tree already holds and does not clear it. Without
        /// both the objname and objjc columns, the table is stored but no nodes are made.
        /// </summary>
        public DataTable DataSource
        {
            get { return _datasource; }
            set
            {
                _datasource = value;
                if (_datasource.Columns.Contains("objname") == true &&
                    _datasource.Columns.Contains("objjc") == true)
                {
                    // With objid and parentid the tree is hierarchical, with roots at parentid =
                    // 0. Otherwise each row becomes a root, in table order, through Add(key,
                    // text).
                    if (_datasource.Columns.Contains("objid") == true &&
                    _datasource.Columns.Contains("parentid") == true)
                    {
                        DataRow[] rows;
                        if (_datasource.Columns.Contains("objorder") == true)
                            rows = _datasource.Select("parentid=0", "objorder asc");
                        else
                            rows = _datasource.Select("parentid=0", "objjc asc");
                        foreach (DataRow row in rows)
                        {
                            TreeNode n = new TreeNode();
                            n.Name = row["objname"].ToString();
                            n.Text = row["objjc"].ToString();
                            SetTree(n, row["objid"].ToString());
                            m_TreeView.Nodes.Add(n);
                        }
                    }
                    else
                    {
                        foreach (DataRow row in _datasource.Rows)
                        {
                            m_TreeView.Nodes.Add(row["objname"].ToString(), row["objjc"].ToString());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取节点
        /// </summary>
        public TreeNodeCollection Nodes
        {
            // Returns the inner tree's live collection, so changes through it show directly in the
            // drop-down.
            get { return this.m_TreeView.Nodes; }
        }
        [Category("Appearance"), Description("获取或设置控件使用的字体")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                m_ComboBox.Font = value;
                m_TreeView.Font = value;
                LayoutControls();
            }
        }
        /// <summary>
        /// Hides the base Size only for callers typed as TreeComboBox; a set through a Control
        /// reference skips LayoutControls. There is no getter.
        /// </summary>
        public new Size Size
        {
            set
            {
                base.Size = value;
                LayoutControls();
            }
        }
        /// <summary>
        /// The getter returns the stored objname, not the shown text. The setter finds the first
        /// row whose objname equals the value, shows that row's objjc and keeps the value; if no
        /// row matches, both are cleared. The tree's selection is not touched.
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.StringConverter)), Category("Data"), Description("关联数据表的列名")]
        public override string Text
        {
            get
            {
                return _value;
            }
            set
            {
                DataRow[] rows = _datasource.Columns.Contains("objname") ? _datasource.Select("objname='" + (value ?? "").Replace("'", "''") + "'") : new DataRow[0];
                if (rows.Length > 0 && _datasource.Columns.Contains("objjc") == true)
                {
                    this.m_ComboBox.Text = rows[0]["objjc"].ToString();
                    _value = value;
                }
                else
                {
                    _value = "";
                    this.m_ComboBox.Text = "";
                }
            }
        }
        /// <summary>
        /// 获取或设置树型视图控件中的节点之间是否显示连线。
        /// </summary>
        [Category("Appearance"), Description("获取或设置树型视图控件中的节点之间是否显示连线。")]
        public bool ShowLines
        {
            get { return this.m_TreeView.ShowLines; }
            set { this.m_TreeView.ShowLines = value; }
        }
        /// <summary>
        /// 获取或设置一个值，该值指示树型视图节点旁是否显示加号 (+) 和减号 (-) 按钮。
        /// </summary>
        [Category("Appearance"), Description("获取或设置一个值，该值指示树型视图节点旁是否显示加号 (+) 和减号 (-) 按钮。")]
        public bool ShowPlusMinus
        {
            get { return this.m_TreeView.ShowPlusMinus; }
            set { this.m_TreeView.ShowPlusMinus = value; }
        }
        /// <summary>
        /// 获取或设置一个值，该值指示是否将树型视图节点之间的线连接到源自树型视图控件的根节点 的线上。
        /// </summary>
        [Category("Appearance"), Description("获取或设置一个值，该值指示是否将树型视图节点之间的线连接到源自树型视图控件的根节点 的线上。")]
        public bool ShowRootLines
        {
            get { return this.m_TreeView.ShowRootLines; }
            set { this.m_TreeView.ShowRootLines = value; }
        }
        /// <summary>
        /// 获取或设置一个值，该值指示是否为此树型视图控件中的树节点显示工具提示。
        /// </summary>
        [Category("Appearance"), Description("获取或设置一个值，该值指示是否为此树型视图控件中的树节点显示工具提示。")]
        public bool ShowNodeToolTips
        {
            get { return this.m_TreeView.ShowNodeToolTips; }
            set { this.m_TreeView.ShowNodeToolTips = value; }
        }
        [Category("Appearance"), Description("获取或设置当前选中的节点")]
        public TreeNode SelectedNode
        {
            get { return this.m_TreeView.SelectedNode; }
            set
            {
                this.m_TreeView.SelectedNode = value;
                // Goes through the Text setter, so the shown text comes from the table row, not
                // the node's Text. A node whose Name has no row clears the value.
                if (value != null) Text = value.Name;
            }
        }
        /// <summary>
        /// 最大可显示的下拉行数目
        /// </summary>
        [Category("Layout"), Description("最大可显示的下拉行数目")]
        public int MaxDropDownItems
        {
            get { return this.m_MaxDropDownItems; }
            set
            {
                // Acts only on a change, and multiplies by the combo's height: a combo 21 pixels
                // high and a value of 10 give 210. A later LayoutControls call (after a Font or
                // Size change) recomputes the height with the font-based formula.
                if (this.m_MaxDropDownItems != value)
                {
                    this.m_MaxDropDownItems = value;
                    m_TreeView.Height = this.m_ComboBox.Height * value;
                }
            }
        }
        #endregion
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TreeComboBox
            // 
            this.Name = "TreeComboBox";
            this.Size = new System.Drawing.Size(291, 279);
            this.ResumeLayout(false);

        }
    }
}
