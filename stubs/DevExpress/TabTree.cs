// Stand-in for DevExpress v11.1 (DevExpress.XtraTab, DevExpress.XtraTreeList): a TabControl with page visibility, and a TreeView holding multi-column nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageAndTabControlHeader, InAllTabPagesAndTabControlHeader, InTabControlHeader, InActiveTabPageHeaderAndOnMouseHover }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);
    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; private set; }
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;
        public XtraTabPage() { }
        public XtraTabPage(string text) : base(text) { }
        internal XtraTabControl Owner;
        /// <summary>Hidden pages leave the tab strip but keep their place in TabPages.</summary>
        public bool PageVisible { get { return pageVisible; } set { if (pageVisible == value) return; pageVisible = value; if (Owner != null) Owner.SyncPages(); } }
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public PageAppearance Appearance { get; } = new PageAppearance();
        public Image Image2 { get; set; }
        public int TabPageWidth { get; set; }
        public DefaultBoolean ShowCloseButton { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string Tooltip { get { return ToolTipText; } set { ToolTipText = value; } }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl owner;
        internal readonly List<XtraTabPage> Items = new List<XtraTabPage>();
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public int Count { get { return Items.Count; } }
        public XtraTabPage this[int index] { get { return Items[index]; } }
        public XtraTabPage Add() { return Add(""); }
        public XtraTabPage Add(string text) { var p = new XtraTabPage(text); Add(p); return p; }
        public void Add(XtraTabPage page) { Insert(Items.Count, page); }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public void Insert(int index, XtraTabPage page)
        {
            if (Items.Contains(page)) return;
            page.Owner = owner;
            Items.Insert(Math.Min(index, Items.Count), page);
            owner.SyncPages();
        }
        public void Remove(XtraTabPage page) { if (Items.Remove(page)) { page.Owner = null; owner.SyncPages(); } }
        public void RemoveAt(int index) { Remove(Items[index]); }
        public void Clear() { foreach (var p in Items) p.Owner = null; Items.Clear(); owner.SyncPages(); }
        public bool Contains(XtraTabPage page) { return Items.Contains(page); }
        public int IndexOf(XtraTabPage page) { return Items.IndexOf(page); }
        public IEnumerator<XtraTabPage> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    /// <summary>A TabControl whose TabPages list keeps hidden pages; SelectedPageChanging can cancel a switch.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        bool syncing;
        XtraTabPage current;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        public new XtraTabPageCollection TabPages { get; private set; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event EventHandler CloseButtonClick;
        public event TabPageEventHandler TabPageAdded2;
        /// <summary>A page became the selected one (by click or by code); the page is in the event args.</summary>
        public new event TabPageEventHandler Selected;
        public DefaultBoolean ShowTabHeader { get; set; }
        public TabHeaderLocation HeaderLocation { get { return (TabHeaderLocation)(int)Alignment; } set { Alignment = (TabAlignment)(int)value; } }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public int TabPageWidth { get; set; }
        public bool MultiLine2 { get; set; }

        public XtraTabPage SelectedTabPage
        {
            get { return base.SelectedTab as XtraTabPage; }
            set { if (value != null && value.PageVisible) base.SelectedTab = value; }
        }
        public int SelectedTabPageIndex
        {
            get { var p = SelectedTabPage; return p == null ? -1 : TabPages.IndexOf(p); }
            set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; }
        }

        internal void SyncPages()
        {
            syncing = true;
            try
            {
                var sel = base.SelectedTab;
                var want = TabPages.Items.Where(p => p.PageVisible).ToList();
                var have = base.TabPages.Cast<TabPage>().ToList();
                if (!want.SequenceEqual(have))
                {
                    SuspendLayout();
                    foreach (var p in have) if (!want.Contains(p)) base.TabPages.Remove(p);
                    for (int i = 0; i < want.Count; i++)
                    {
                        int at = base.TabPages.IndexOf(want[i]);
                        if (at == i) continue;
                        if (at >= 0) base.TabPages.Remove(want[i]);
                        base.TabPages.Insert(i, want[i]);
                    }
                    ResumeLayout();
                }
                if (sel != null && base.TabPages.Contains(sel)) base.SelectedTab = sel;
            }
            finally { syncing = false; }
            Changed();
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing || SelectedPageChanging == null) return;
            var a = new TabPageChangingEventArgs(current, e.TabPage as XtraTabPage);
            SelectedPageChanging(this, a);
            if (a.Cancel) e.Cancel = true;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!syncing && Selected != null && SelectedTabPage != null) Selected(this, new TabPageEventArgs(SelectedTabPage));
            Changed();
        }

        void Changed()
        {
            var now = SelectedTabPage;
            if (now == current) return;
            var prev = current;
            current = now;
            if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(prev, now));
        }

        public void BeginInit() { }
        public void EndInit() { SyncPages(); }
        public void MakePageVisible(XtraTabPage page) { page.PageVisible = true; }
    }
}

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }
    public class TreeListOptionsBehavior { public bool Editable { get; set; } = true; public bool AutoPopulateColumns { get; set; } = true; public bool Expanded { get; set; } public bool DragNodes { get; set; } public bool AllowIncrementalSearch { get; set; } public bool ImmediateEditor { get; set; } = true; }
    public class TreeListOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool MultiSelect { get; set; } public bool InvertSelection { get; set; } }

    /// <summary>A tree of rows: nodes come from DataSource (KeyFieldName/ParentFieldName) or AppendNode; the text of a node is its visible columns' values.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        object dataSource;
        string keyField = "ID", parentField = "ParentID";
        TreeListNode focused;
        int unboundLock;
        bool syncing;
        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null, base.Nodes);
            HideSelection = false;
        }
        public new TreeListNodes Nodes { get; private set; }
        public TreeListColumnCollection Columns { get; private set; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public string PreviewFieldName { get; set; }
        public string DataMember { get; set; }
        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public object ColumnsImageList { get; set; }
        public new XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterCheckNode, AfterExpand2, AfterCollapse2;
        public string KeyFieldName { get { return keyField; } set { keyField = value; Rebind(); } }
        public string ParentFieldName { get { return parentField; } set { parentField = value; Rebind(); } }
        public object DataSource { get { return dataSource; } set { dataSource = value; Rebind(); } }
        public object RootValue { get; set; } = 0;

        IList List
        {
            get
            {
                var src = dataSource as IListSource;
                return src != null ? src.GetList() : dataSource as IList;
            }
        }

        /// <summary>Builds the nodes from the data source: rows whose parent key names no row are roots.</summary>
        void Rebind()
        {
            var list = List;
            if (list == null) return;
            var props = ListBindingHelper.GetListItemProperties(list);
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns)
                foreach (PropertyDescriptor pd in props) if (!string.Equals(pd.Name, keyField, StringComparison.OrdinalIgnoreCase) && !string.Equals(pd.Name, parentField, StringComparison.OrdinalIgnoreCase)) Columns.AddField(pd.Name).Visible = true;
            var key = props.Find(keyField, true);
            var parent = props.Find(parentField, true);
            BeginUnboundLoad();
            Nodes.Clear();
            var byKey = new Dictionary<string, TreeListNode>();
            var pending = new List<Tuple<TreeListNode, string>>();
            for (int i = 0; i < list.Count; i++)
            {
                var row = list[i];
                var values = Columns.Cast<TreeListColumn>().Select(c => { var pd = props.Find(c.FieldName, true); return pd == null ? null : pd.GetValue(row); }).ToArray();
                var n = new TreeListNode(this, values) { Id = i, DataRow = row };
                string k = key == null ? i.ToString() : Convert.ToString(key.GetValue(row));
                byKey[k] = n;
                pending.Add(Tuple.Create(n, parent == null ? null : Convert.ToString(parent.GetValue(row))));
            }
            foreach (var p in pending)
            {
                TreeListNode owner;
                if (p.Item2 != null && byKey.TryGetValue(p.Item2, out owner) && owner != p.Item1) owner.Nodes.AddNode(p.Item1);
                else Nodes.AddNode(p.Item1);
            }
            EndUnboundLoad();
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var values = nodeData as object[] ?? new[] { nodeData };
            var n = new TreeListNode(this, values) { Id = AllNodes().Count() };
            (parentNode == null ? Nodes : parentNode.Nodes).AddNode(n);
            return n;
        }
        public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, FindNodeByID(parentNodeId)); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag) { var n = AppendNode(nodeData, parentNode); n.Tag = tag; return n; }
        public void BeginUnboundLoad() { unboundLock++; BeginUpdate(); }
        public void EndUnboundLoad() { if (unboundLock > 0) unboundLock--; EndUpdate(); }
        public void ClearNodes() { Nodes.Clear(); }
        public void DeleteNode(TreeListNode node) { node.Remove(); }
        public void RefreshDataSource() { Rebind(); }
        public void PopulateColumns() { Columns.Clear(); Rebind(); }
        public void BestFitColumns() { }

        internal IEnumerable<TreeListNode> AllNodes() { return Walk(Nodes); }
        static IEnumerable<TreeListNode> Walk(TreeListNodes nodes) { foreach (TreeListNode n in nodes) { yield return n; foreach (var c in Walk(n.Nodes)) yield return c; } }
        public TreeListNode FindNodeByID(int id) { return AllNodes().FirstOrDefault(n => n.Id == id); }
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) { return AllNodes().FirstOrDefault(n => Equals(n.GetValue(fieldName), value) || Convert.ToString(n.GetValue(fieldName)) == Convert.ToString(value)); }
        public TreeListNode FindNodeByKeyID(object keyId) { return AllNodes().FirstOrDefault(n => Convert.ToString(RepositoryField(n.DataRow, keyField)) == Convert.ToString(keyId)); }
        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.DataRow; }
        static object RepositoryField(object row, string field) { return XtraEditors.Repository.RepositoryItemLookUpEditBase.Field(row, field); }

        public TreeListNode FocusedNode
        {
            get { return focused; }
            set { if (value != null && value.TreeList == this) SelectedNode = value.Node; else if (value == null) SelectedNode = null; }
        }
        public TreeListColumn FocusedColumn { get; set; }
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var now = e.Node == null ? null : e.Node.Tag as TreeListNode;
            if (now == focused) return;
            var old = focused;
            focused = now;
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, now));
        }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (AfterCheckNode != null && e.Node != null) AfterCheckNode(this, new NodeEventArgs((TreeListNode)e.Node.Tag));
        }
        internal void ColumnsChanged() { foreach (var n in AllNodes()) n.UpdateText(); CheckBoxes = OptionsView.ShowCheckBoxes; }
        public new void ExpandAll() { base.ExpandAll(); }
        public new void CollapseAll() { base.CollapseAll(); }
        public void BeginInit() { }
        public void EndInit() { CheckBoxes = OptionsView.ShowCheckBoxes; }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        bool visible;
        string caption;
        internal TreeList Tree;
        public string FieldName { get; set; }
        public string Name { get; set; }
        public string Caption { get { return caption ?? FieldName; } set { caption = value; } }
        public bool Visible { get { return visible; } set { visible = value; if (Tree != null) Tree.ColumnsChanged(); } }
        public int VisibleIndex { get { return visible ? 0 : -1; } set { Visible = value >= 0; } }
        public int Width { get; set; } = 75;
        public int AbsoluteIndex { get { return Tree == null ? -1 : Tree.Columns.IndexOf(this); } }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo Format { get; } = new FormatInfo();
        public XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
    }

    public class TreeListColumnCollection : CollectionBase
    {
        readonly TreeList tree;
        internal TreeListColumnCollection(TreeList tree) { this.tree = tree; }
        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        public TreeListColumn this[string fieldName] { get { return List.Cast<TreeListColumn>().FirstOrDefault(c => c.FieldName == fieldName) ?? List.Cast<TreeListColumn>().FirstOrDefault(c => c.Name == fieldName); } }
        public TreeListColumn ColumnByFieldName(string fieldName) { return this[fieldName]; }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public int Add(TreeListColumn column) { column.Tree = tree; return List.Add(column); }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Name = "col" + fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
        protected override void OnClearComplete() { tree.ColumnsChanged(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A row of the tree: one value per column, child nodes, expand and check state.</summary>
    public class TreeListNode
    {
        internal readonly TreeNode Node;
        readonly TreeList tree;
        object[] values;
        internal TreeListNode(TreeList tree, object[] values)
        {
            this.tree = tree;
            this.values = values ?? new object[0];
            Node = new TreeNode { Tag = this };
            Nodes = new TreeListNodes(tree, this, Node.Nodes);
            UpdateText();
        }
        public TreeList TreeList { get { return Node.TreeView == null && ParentNode == null && !tree.Nodes.Contains(this) ? null : tree; } }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNode ParentNode { get { return Node.Parent == null ? null : (TreeListNode)Node.Parent.Tag; } }
        public int Id { get; internal set; }
        public object Tag { get; set; }
        internal object DataRow { get; set; }
        public int Level { get { return Node.Level; } }
        public bool HasChildren { get { return Node.Nodes.Count > 0; } }
        public bool Expanded { get { return Node.IsExpanded; } set { if (value) Node.Expand(); else Node.Collapse(); } }
        public bool Checked { get { return Node.Checked; } set { Node.Checked = value; } }
        public CheckState CheckState { get { return Node.Checked ? CheckState.Checked : CheckState.Unchecked; } set { Node.Checked = value == CheckState.Checked; } }
        public bool Selected { get { return Node.IsSelected; } set { if (value && Node.TreeView != null) Node.TreeView.SelectedNode = Node; } }
        public bool Visible { get; set; } = true;
        public int ImageIndex { get { return Node.ImageIndex; } set { Node.ImageIndex = value; } }
        public int SelectImageIndex { get { return Node.SelectedImageIndex; } set { Node.SelectedImageIndex = value; } }
        public int StateImageIndex { get { return Node.StateImageIndex; } set { Node.StateImageIndex = value; } }
        public TreeListNode FirstNode { get { return Node.FirstNode == null ? null : (TreeListNode)Node.FirstNode.Tag; } }
        public TreeListNode NextNode { get { return Node.NextNode == null ? null : (TreeListNode)Node.NextNode.Tag; } }
        public TreeListNode PrevNode { get { return Node.PrevNode == null ? null : (TreeListNode)Node.PrevNode.Tag; } }
        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }

        int Index(object column)
        {
            if (column is int) return (int)column;
            var c = column as TreeListColumn ?? tree.Columns[Convert.ToString(column)];
            return c == null ? -1 : c.AbsoluteIndex;
        }
        public object this[object columnId] { get { return GetValue(columnId); } set { SetValue(columnId, value); } }
        public object GetValue(object columnId) { int i = Index(columnId); return i >= 0 && i < values.Length ? values[i] : null; }
        public void SetValue(object columnId, object value)
        {
            int i = Index(columnId);
            if (i < 0) return;
            if (i >= values.Length) Array.Resize(ref values, i + 1);
            values[i] = value;
            UpdateText();
        }
        public string GetDisplayText(object columnId) { return Convert.ToString(GetValue(columnId)); }
        public void ExpandAll() { Node.ExpandAll(); }
        public void Remove() { Node.Remove(); }
        internal void UpdateText()
        {
            var shown = tree.Columns.Cast<TreeListColumn>().Where(c => c.Visible).Select(c => Convert.ToString(GetValue(c))).ToArray();
            Node.Text = shown.Length > 0 ? string.Join("  ", shown) : values.Length > 0 ? Convert.ToString(values[0]) : "";
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeList tree;
        readonly TreeListNode owner;
        readonly TreeNodeCollection inner;
        internal TreeListNodes(TreeList tree, TreeListNode owner, TreeNodeCollection inner) { this.tree = tree; this.owner = owner; this.inner = inner; }
        public int Count { get { return inner.Count; } }
        public TreeListNode this[int index] { get { return (TreeListNode)inner[index].Tag; } }
        public TreeListNode ParentNode { get { return owner; } }
        public TreeList TreeList { get { return tree; } }
        public TreeListNode FirstNode { get { return Count == 0 ? null : this[0]; } }
        public TreeListNode LastNode { get { return Count == 0 ? null : this[Count - 1]; } }
        internal void AddNode(TreeListNode n) { inner.Add(n.Node); }
        public TreeListNode Add(object nodeData) { return tree.AppendNode(nodeData, owner); }
        public void Remove(TreeListNode n) { inner.Remove(n.Node); }
        public void Clear() { inner.Clear(); }
        public bool Contains(TreeListNode n) { return inner.Contains(n.Node); }
        public int IndexOf(TreeListNode n) { return inner.IndexOf(n.Node); }
        public IEnumerator<TreeListNode> GetEnumerator() { foreach (TreeNode n in inner) yield return (TreeListNode)n.Tag; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
