// Stand-in for DevExpress v11.1 (DevExpress.XtraBars): a BarManager shows each Bar as a ToolStrip in the form's bar dock controls; items raise ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemBorderStyle { Default, None, Single, Raised, Lowered }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, Style = 16 }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public struct BarShortcut
    {
        public BarShortcut(Keys key) : this() { Key = key; }
        public Keys Key { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public static BarShortcut Empty { get { return new BarShortcut(Keys.None); } }
        public override string ToString() { return Key == Keys.None ? "" : Key.ToString().Replace(", ", "+"); }
    }

    /// <summary>A command: caption, glyph, visibility, shortcut; clicking any of its links raises ItemClick.</summary>
    public class BarItem : Component
    {
        string caption = "", hint;
        bool enabled = true;
        BarItemVisibility visibility;
        Image glyph;
        BarItemPaintStyle paintStyle;
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Description { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
        public string Hint { get { return hint; } set { hint = value; Changed(); } }
        public SuperToolTip SuperTip { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Changed(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; Changed(); } }
        public Image LargeGlyph { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public BarItemPaintStyle PaintStyle { get { return paintStyle; } set { paintStyle = value; Changed(); } }
        public BarItemBorderStyle Border { get; set; }
        public BarItemBorderStyle BorderStyle { get { return Border; } set { Border = value; } }
        public BarShortcut ItemShortcut { get; set; }
        public int Width { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public event ItemClickEventHandler ItemClick, ItemPress, ItemDoubleClick;
        public IEnumerable<BarItemLink> Links { get { return Manager == null ? Enumerable.Empty<BarItemLink>() : Manager.Bars.Cast<Bar>().SelectMany(b => b.ItemLinks).Where(l => l.Item == this); } }

        /// <summary>Raises ItemClick on the item, then on its manager.</summary>
        public void PerformClick() { PerformClick(null); }
        internal virtual void PerformClick(BarItemLink link)
        {
            if (!enabled) return;
            var e = new ItemClickEventArgs(this, link);
            if (ItemPress != null) ItemPress(this, e);
            if (ItemClick != null) ItemClick(this, e);
            if (Manager != null) Manager.RaiseItemClick(e);
        }
        protected void Changed() { if (Manager != null) Manager.Refresh(); }
        internal virtual ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var b = new ToolStripButton();
            Decorate(b);
            b.Click += (s, e) => PerformClick(link);
            return b;
        }
        internal void Decorate(ToolStripItem b)
        {
            b.Text = caption;
            b.Image = glyph;
            b.Enabled = enabled;
            b.ToolTipText = SuperTip != null ? SuperTip.ToString() : hint;
            b.DisplayStyle = glyph == null || paintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text
                : paintStyle == BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.ImageAndText
                : string.IsNullOrEmpty(caption) ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            b.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            b.Name = Name;
        }
    }
    public enum BarItemLinkAlignment { Default, Left, Right }

    public class BarButtonItem : BarItem
    {
        bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; if (manager != null) manager.Items.Add(this); }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down { get { return down; } set { down = value; Changed(); } }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public bool ActAsDropDown { get; set; }
        public PopupMenu DropDownControl { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        internal override void PerformClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check && Enabled) down = AllowAllUp || GroupIndex == 0 ? !down : true;
            base.PerformClick(link);
        }
        internal override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var b = (ToolStripButton)base.CreateToolStripItem(link);
            b.Checked = down;
            return b;
        }
    }

    public class BarLargeButtonItem : BarButtonItem { }

    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool isChecked) { this.isChecked = isChecked; if (manager != null) manager.Items.Add(this); }
        public bool Checked { get { return isChecked; } set { if (isChecked == value) return; isChecked = value; if (CheckedChanged != null) CheckedChanged(this, new ItemClickEventArgs(this, null)); Changed(); } }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        internal override void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            Checked = !Checked;
            base.PerformClick(link);
        }
        internal override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var b = (ToolStripButton)base.CreateToolStripItem(link);
            b.Checked = isChecked;
            return b;
        }
    }

    public class BarStaticItem : BarItem
    {
        public bool AutoSize2 { get; set; }
        internal override ToolStripItem CreateToolStripItem(BarItemLink link) { var l = new ToolStripLabel(); Decorate(l); return l; }
    }

    /// <summary>A bar item that hosts an editor; EditValue is kept here and shown in the hosted control.</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        RepositoryItem edit;
        public RepositoryItem Edit { get { return edit; } set { edit = value; Changed(); } }
        public object EditValue
        {
            get { return editValue; }
            set { if (Equals(editValue, value)) return; editValue = value; if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); Changed(); }
        }
        public int EditHeight { get; set; }
        public event EventHandler EditValueChanged, ShownEditor, HiddenEditor;
        internal override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            Control c;
            var combo = edit as RepositoryItemComboBox;
            var look = edit as RepositoryItemLookUpEditBase;
            var check = edit as RepositoryItemCheckEdit;
            var date = edit as RepositoryItemDateEdit;
            if (combo != null)
            {
                var cb = new ComboBox { DropDownStyle = combo.TextEditStyle == XtraEditors.Controls.TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
                foreach (var i in combo.Items) cb.Items.Add(i);
                cb.Text = Convert.ToString(editValue);
                if (cb.Items.Contains(editValue)) cb.SelectedItem = editValue;
                cb.SelectedIndexChanged += (s, e) => { editValue = cb.SelectedItem; if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); };
                c = cb;
            }
            else if (look != null)
            {
                var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = look.DisplayMember, ValueMember = look.ValueMember };
                var l = look.List;
                if (l != null) foreach (var r in l) cb.Items.Add(Convert.ToString(RepositoryItemLookUpEditBase.Field(r, look.DisplayMember)));
                cb.SelectedIndex = Math.Min(look.IndexOfKey(editValue), cb.Items.Count - 1);
                cb.SelectedIndexChanged += (s, e) => { editValue = look.GetDataSourceValue(look.ValueMember, cb.SelectedIndex); if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); };
                c = cb;
            }
            else if (check != null)
            {
                var cb = new CheckBox { Text = check.Caption, Checked = XtraGrid.Views.Base.ColumnView.IsChecked(null, editValue), BackColor = Color.Transparent };
                cb.CheckedChanged += (s, e) => { editValue = cb.Checked ? check.ValueChecked : check.ValueUnchecked; if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); };
                c = cb;
            }
            else if (date != null)
            {
                var p = new DateTimePicker { Format = DateTimePickerFormat.Short };
                if (editValue is DateTime) p.Value = (DateTime)editValue;
                p.ValueChanged += (s, e) => { editValue = p.Value; if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); };
                c = p;
            }
            else
            {
                var tb = new TextBox { Text = Convert.ToString(editValue) };
                tb.TextChanged += (s, e) => { editValue = tb.Text; if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); };
                c = tb;
            }
            if (Width > 0) c.Width = Width;
            var host = new ToolStripControlHost(c) { ToolTipText = Hint, Enabled = Enabled };
            return host;
        }
    }

    /// <summary>A drop-down item listing its own links.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(() => Changed()); }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get { return new BarItemLinkCollection(LinksPersistInfo, null); } }
        public BarItemLink AddItem(BarItem item) { var i = new LinkPersistInfo(item); LinksPersistInfo.Add(i); return i.Link; }
        public event EventHandler Popup;
        internal override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var d = new ToolStripDropDownButton();
            Decorate(d);
            d.DropDownOpening += (s, e) => { if (Popup != null) Popup(this, EventArgs.Empty); };
            foreach (LinkPersistInfo li in LinksPersistInfo)
            {
                if (li.Item == null || li.Item.Visibility == BarItemVisibility.Never) continue;
                if (li.BeginGroup) d.DropDownItems.Add(new ToolStripSeparator());
                var sub = li.Item.CreateToolStripItem(li.Link);
                if (sub is ToolStripButton) { var mi = new ToolStripMenuItem(); li.Item.Decorate(mi); var l = li; mi.Click += (s, e) => l.Item.PerformClick(l.Link); sub = mi; }
                d.DropDownItems.Add(sub);
            }
            return d;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo() { }
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; Link = new BarItemLink(this); }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool editable, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        internal BarItemLink Link { get; private set; }
    }

    public class BarItemLink
    {
        internal readonly LinkPersistInfo Info;
        internal BarItemLink(LinkPersistInfo info) { Info = info; }
        public BarItem Item { get { return Info.Item; } }
        public bool BeginGroup { get { return Info.BeginGroup; } set { Info.BeginGroup = value; } }
        public string Caption { get { return Item == null ? "" : Item.Caption; } }
        public bool Visible { get { return Item != null && Item.Visibility != BarItemVisibility.Never; } }
        public Bar Bar { get; internal set; }
        public object Data { get; set; }
    }

    /// <summary>The links of a bar, in order; changes show at once.</summary>
    public class LinksInfo : CollectionBase
    {
        readonly Action changed;
        internal LinksInfo(Action changed) { this.changed = changed; }
        public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
        public int Add(LinkPersistInfo info) { return List.Add(info); }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var i in infos) List.Add(i); }
        public void Insert(int index, LinkPersistInfo info) { List.Insert(index, info); }
        public void Remove(LinkPersistInfo info) { List.Remove(info); }
        public int IndexOf(LinkPersistInfo info) { return List.IndexOf(info); }
        protected override void OnInsertComplete(int index, object value) { changed(); }
        protected override void OnRemoveComplete(int index, object value) { changed(); }
        protected override void OnClearComplete() { changed(); }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly LinksInfo infos;
        readonly Bar bar;
        internal BarItemLinkCollection(LinksInfo infos, Bar bar) { this.infos = infos; this.bar = bar; }
        public int Count { get { return infos.Count; } }
        public BarItemLink this[int index] { get { var l = infos[index].Link; l.Bar = bar; return l; } }
        public BarItemLink Add(BarItem item) { var i = new LinkPersistInfo(item); infos.Add(i); return this[infos.Count - 1]; }
        public BarItemLink Add(BarItem item, bool beginGroup) { var i = new LinkPersistInfo(item, beginGroup); infos.Add(i); return this[infos.Count - 1]; }
        public void Remove(BarItemLink link) { infos.Remove(link.Info); }
        public void Clear() { infos.Clear(); }
        public IEnumerator<BarItemLink> GetEnumerator() { for (int i = 0; i < infos.Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool AllowRename { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public bool AllowCollapse { get; set; }
    }

    /// <summary>A toolbar: its links become the buttons of a ToolStrip.</summary>
    public class Bar
    {
        bool visible = true;
        BarDockStyle dockStyle = BarDockStyle.Top;
        public Bar() { LinksPersistInfo = new LinksInfo(Refresh); }
        public Bar(BarManager manager) : this() { if (manager != null) manager.Bars.Add(this); }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }
        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get { return dockStyle; } set { dockStyle = value; Refresh(); } }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Refresh(); } }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get { return new BarItemLinkCollection(LinksPersistInfo, this); } }
        public Control StandaloneBarDockControl { get; set; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void AddItems(BarItem[] items) { foreach (var i in items) AddItem(i); }
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item)
        {
            int at = beforeLink == null ? -1 : LinksPersistInfo.IndexOf(beforeLink.Info);
            var info = new LinkPersistInfo(item);
            if (at < 0) LinksPersistInfo.Add(info); else LinksPersistInfo.Insert(at, info);
            return ItemLinks[LinksPersistInfo.IndexOf(info)];
        }
        public void RemoveLink(BarItemLink link) { LinksPersistInfo.Remove(link.Info); }
        public void ClearLinks() { LinksPersistInfo.Clear(); }
        public bool IsMainMenu { get { return Manager != null && Manager.MainMenu == this; } }
        public bool IsStatusBar { get { return Manager != null && Manager.StatusBar == this; } }
        void Refresh() { if (Manager != null) Manager.Refresh(); }

        internal ToolStrip Strip;
        internal void Render()
        {
            if (Strip == null) Strip = IsStatusBar ? new StatusStrip { SizingGrip = false } : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top };
            Strip.Tag = this;
            Strip.SuspendLayout();
            foreach (ToolStripItem old in Strip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            Strip.Items.Clear();
            Strip.Visible = visible;
            foreach (LinkPersistInfo li in LinksPersistInfo)
            {
                if (li.Item == null || li.Item.Visibility == BarItemVisibility.Never || li.Item.Visibility == BarItemVisibility.OnlyInCustomizing) continue;
                if (li.BeginGroup && Strip.Items.Count > 0) Strip.Items.Add(new ToolStripSeparator());
                li.Link.Bar = this;
                Strip.Items.Add(li.Item.CreateToolStripItem(li.Link));
            }
            Strip.ResumeLayout(true);
        }
    }

    public class Bars : CollectionBase
    {
        readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[int index] { get { return (Bar)List[index]; } }
        public Bar this[string barName] { get { return List.Cast<Bar>().FirstOrDefault(b => b.BarName == barName); } }
        public int Add(Bar bar) { return List.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (var b in bars) List.Add(b); }
        public void Remove(Bar bar) { List.Remove(bar); }
        public bool Contains(Bar bar) { return List.Contains(bar); }
        protected override void OnInsertComplete(int index, object value) { ((Bar)value).Manager = manager; manager.Refresh(); }
        protected override void OnRemoveComplete(int index, object value) { var b = (Bar)value; if (b.Strip != null) b.Strip.Dispose(); b.Strip = null; manager.Refresh(); }
    }

    public class BarItems : CollectionBase
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] { get { return (BarItem)List[index]; } }
        public BarItem this[string name] { get { return List.Cast<BarItem>().FirstOrDefault(i => i.Name == name); } }
        public int Add(BarItem item) { return List.Add(item); }
        public void AddRange(BarItem[] items) { foreach (var i in items) List.Add(i); }
        public void Remove(BarItem item) { List.Remove(item); }
        public bool Contains(BarItem item) { return List.Contains(item); }
        public BarItem FindById(int id) { return List.Cast<BarItem>().FirstOrDefault(i => i.Id == id); }
        protected override void OnInsertComplete(int index, object value) { ((BarItem)value).Manager = manager; }
    }

    public class BarDockControls : CollectionBase
    {
        readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        public BarDockControl this[int index] { get { return (BarDockControl)List[index]; } }
        public BarDockControl this[BarDockStyle dock] { get { return List.Cast<BarDockControl>().FirstOrDefault(c => c.DockStyle == dock); } }
        public int Add(BarDockControl control) { control.Manager = manager; return List.Add(control); }
        public void AddRange(BarDockControl[] controls) { foreach (var c in controls) Add(c); }
    }

    /// <summary>The strip along one side of the form that holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl()
        {
            CausesValidation = false;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
        public AppearanceObject Appearance { get; private set; }
        public BarManager Manager { get; internal set; }
        public BarDockStyle DockStyle
        {
            get { return Dock == System.Windows.Forms.DockStyle.Top ? BarDockStyle.Top : Dock == System.Windows.Forms.DockStyle.Bottom ? BarDockStyle.Bottom : Dock == System.Windows.Forms.DockStyle.Left ? BarDockStyle.Left : Dock == System.Windows.Forms.DockStyle.Right ? BarDockStyle.Right : BarDockStyle.Standalone; }
        }
        internal void Fit()
        {
            int h = 0;
            foreach (Control c in Controls) { var bar = c.Tag as Bar; if (bar == null ? c.Visible : bar.Visible) h += c.Height; }
            if (DockStyle == BarDockStyle.Top || DockStyle == BarDockStyle.Bottom) Height = h;
            else if (DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right) Width = Controls.Count == 0 ? 0 : Width;
        }
    }

    public class StandaloneBarDockControl : BarDockControl { }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container.Add(this); }
        public BarManagerAppearances AppearancesBar { get; } = new BarManagerAppearances();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public string PaintStyleName { get; set; }
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
    }
    public class BarManagerAppearances : BaseAppearanceCollection
    {
        public AppearanceObject Dock { get { return Get("Dock"); } }
        public AppearanceObject Bar { get { return Get("Bar"); } }
        public AppearanceObject ItemsFont { get { return Get("ItemsFont"); } }
        public AppearanceObject MainMenu { get { return Get("MainMenu"); } }
        public AppearanceObject StatusBar { get { return Get("StatusBar"); } }
    }
    public class BarManagerProperties { public bool AllowLinkLighting { get; set; } = true; public BarItemPaintStyle DefaultGlyphSize2 { get; set; } }

    public class PopupMenu : Component
    {
        readonly ContextMenuStrip menu = new ContextMenuStrip();
        public PopupMenu() { LinksPersistInfo = new LinksInfo(() => { }); }
        public PopupMenu(IContainer container) : this() { container.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get { return new BarItemLinkCollection(LinksPersistInfo, null); } }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void ShowPopup(Point screenPoint)
        {
            menu.Items.Clear();
            foreach (LinkPersistInfo li in LinksPersistInfo)
            {
                if (li.Item == null || li.Item.Visibility == BarItemVisibility.Never) continue;
                if (li.BeginGroup) menu.Items.Add(new ToolStripSeparator());
                var mi = new ToolStripMenuItem();
                li.Item.Decorate(mi);
                var l = li;
                mi.Click += (s, e) => l.Item.PerformClick(l.Link);
                menu.Items.Add(mi);
            }
            menu.Show(screenPoint);
        }
        public void HidePopup() { menu.Close(); }
        protected override void Dispose(bool disposing) { if (disposing) menu.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>Owns the bars and items of a form and puts each bar into the dock control on its side.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        Control form;
        int initLock;
        bool keysHooked;
        public BarManager() { Bars = new Bars(this); Items = new BarItems(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container.Add(this); }
        public Bars Bars { get; private set; }
        public BarItems Items { get; private set; }
        public XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new XtraEditors.Repository.RepositoryItemCollection();
        public BarDockControls DockControls { get; private set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public BarAndDockingController Controller { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; } = true;
        public bool CloseButtonAffectAllTabs { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public Control Form { get { return form; } set { form = value; Refresh(); } }
        public event ItemClickEventHandler ItemClick, ItemPress;
        internal void RaiseItemClick(ItemClickEventArgs e) { if (ItemPress != null) ItemPress(this, e); if (ItemClick != null) ItemClick(this, e); }
        public void BeginUpdate() { initLock++; }
        public void EndUpdate() { if (initLock > 0) initLock--; Refresh(); }
        public void BeginInit() { initLock++; }
        public void EndInit() { if (initLock > 0) initLock--; Refresh(); }
        public void ForceInitialize() { Refresh(); }

        /// <summary>Rebuilds every bar's strip and puts it into the dock control on its side.</summary>
        internal void Refresh()
        {
            if (initLock > 0 || form == null) return;
            foreach (Bar bar in Bars)
            {
                bar.Render();
                var host = bar.StandaloneBarDockControl ?? DockFor(bar.IsStatusBar ? BarDockStyle.Bottom : bar.DockStyle);
                if (host == null) continue;
                if (bar.Strip.Parent != host) { host.Controls.Add(bar.Strip); }
                if (host is BarDockControl) ((BarDockControl)host).Fit();
            }
            HookKeys();
        }

        Control DockFor(BarDockStyle side)
        {
            var dc = DockControls.Cast<BarDockControl>().FirstOrDefault(c => c.DockStyle == side);
            if (dc != null) return dc;
            if (side != BarDockStyle.Top && side != BarDockStyle.Bottom) return null;
            dc = new BarDockControl { Dock = side == BarDockStyle.Top ? DockStyle.Top : DockStyle.Bottom };
            DockControls.Add(dc);
            form.Controls.Add(dc);
            return dc;
        }

        void HookKeys()
        {
            var f = form as Form;
            if (keysHooked || f == null || !Items.Cast<BarItem>().Any(i => i.ItemShortcut.IsExist)) return;
            keysHooked = true;
            f.KeyPreview = true;
            f.KeyDown += (s, e) =>
            {
                var item = Items.Cast<BarItem>().FirstOrDefault(i => i.ItemShortcut.IsExist && i.ItemShortcut.Key == e.KeyData && i.Enabled && i.Visibility != BarItemVisibility.Never);
                if (item == null) return;
                item.PerformClick(null);
                e.Handled = true;
            };
        }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockVisibility { Visible, Hidden, AutoHide }
}
