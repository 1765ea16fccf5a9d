// Stand-in for DevExpress v11.1 (DevExpress.XtraGrid.Views.BandedGrid): bands are shown as stacked header captions above each column's caption.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        GridBand ownerBand;
        /// <summary>The band the column sits under; moving it also moves it between the bands' column lists.</summary>
        public GridBand OwnerBand
        {
            get { return ownerBand; }
            set
            {
                if (ownerBand == value) return;
                if (ownerBand != null) ownerBand.Columns.RemoveCore(this);
                ownerBand = value;
                if (value != null && !value.Columns.Contains(this)) value.Columns.AddCore(this);
                if (View != null) View.ColumnsChanged();
            }
        }
        internal void SetOwnerBandCore(GridBand band) { ownerBand = band; }
        public int ColVIndex { get { return VisibleIndex; } set { VisibleIndex = value; } }
        public int RowIndex { get; set; }
        public int RowCount { get; set; } = 1;
        public bool AutoFillDown { get; set; }
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(Base.ColumnView view) : base(view) { }
        public new BandedGridColumn this[int index] { get { return (BandedGridColumn)List[index]; } }
        public new BandedGridColumn this[string fieldName] { get { return (BandedGridColumn)base[fieldName]; } }
        public new BandedGridColumn ColumnByFieldName(string fieldName) { return (BandedGridColumn)base.ColumnByFieldName(fieldName); }
        public new BandedGridColumn ColumnByName(string name) { return (BandedGridColumn)base.ColumnByName(name); }
        public new BandedGridColumn AddField(string fieldName) { return (BandedGridColumn)base.AddField(fieldName); }
        public new BandedGridColumn AddVisible(string fieldName) { return (BandedGridColumn)base.AddVisible(fieldName); }
        public new BandedGridColumn AddVisible(string fieldName, string caption) { return (BandedGridColumn)base.AddVisible(fieldName, caption); }
        public void AddRange(BandedGridColumn[] columns) { base.AddRange(columns); }
        protected override GridColumn CreateColumn() { return new BandedGridColumn(); }
    }

    /// <summary>The columns of one band (a plain list: the view's collection still owns them).</summary>
    public class GridBandColumnCollection : IEnumerable<BandedGridColumn>
    {
        readonly GridBand band;
        readonly List<BandedGridColumn> items = new List<BandedGridColumn>();
        internal GridBandColumnCollection(GridBand band) { this.band = band; }
        public int Count { get { return items.Count; } }
        public BandedGridColumn this[int index] { get { return items[index]; } }
        public void Add(BandedGridColumn column) { column.OwnerBand = band; }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Remove(BandedGridColumn column) { if (column.OwnerBand == band) column.OwnerBand = null; }
        public void Clear() { foreach (var c in items.ToList()) c.SetOwnerBandCore(null); items.Clear(); }
        public bool Contains(BandedGridColumn column) { return items.Contains(column); }
        public int IndexOf(BandedGridColumn column) { return items.IndexOf(column); }
        internal void AddCore(BandedGridColumn c) { items.Add(c); }
        internal void RemoveCore(BandedGridColumn c) { items.Remove(c); }
        public IEnumerator<BandedGridColumn> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class GridBand
    {
        public GridBand() { Columns = new GridBandColumnCollection(this); Children = new GridBandCollection(null, this); }
        public string Name { get; set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        bool visible = true;
        public bool Visible { get { return visible; } set { if (visible == value) return; visible = value; if (View != null) View.ColumnsChanged(); } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public int RowCount { get; set; } = 1;
        public int VisibleIndex { get; set; }
        public Columns.FixedStyle Fixed { get; set; }
        public GridBandColumnCollection Columns { get; private set; }
        public GridBandCollection Children { get; private set; }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
        public bool HasChildren { get { return Children.Count > 0; } }
        public int Index { get { var owner = ParentBand != null ? ParentBand.Children : View != null ? View.Bands : null; return owner == null ? -1 : owner.IndexOf(this); } }
        public AppearanceObjectEx AppearanceHeader { get; } = new AppearanceObjectEx();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public string GetTextCaption() { return Caption ?? ""; }
        public override string ToString() { return GetTextCaption(); }
    }

    public class OptionsBand { public bool AllowMove { get; set; } = true; public bool AllowSize { get; set; } = true; public bool AllowPress { get; set; } = true; public bool ShowCaption { get; set; } = true; public bool FixedWidth { get; set; } }

    public class GridBandCollection : CollectionBase, IEnumerable<GridBand>
    {
        readonly BandedGridView view;
        readonly GridBand parent;
        internal GridBandCollection(BandedGridView view, GridBand parent) { this.view = view; this.parent = parent; }
        public GridBand this[int index] { get { return (GridBand)List[index]; } }
        public GridBand this[string name] { get { foreach (GridBand b in List) if (b.Name == name || b.Caption == name) return b; return null; } }
        public GridBand Add() { var b = new GridBand(); Add(b); return b; }
        public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption }; Add(b); return b; }
        public int Add(GridBand band) { return List.Add(band); }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public void Remove(GridBand band) { List.Remove(band); }
        public int IndexOf(GridBand band) { return List.IndexOf(band); }
        public bool Contains(GridBand band) { return List.Contains(band); }
        public int VisibleBandCount { get { return this.Count(b => b.Visible); } }
        BandedGridView View { get { return view ?? (parent == null ? null : parent.View); } }
        protected override void OnInsertComplete(int index, object value)
        {
            var b = (GridBand)value;
            b.ParentBand = parent;
            SetView(b, View);
            if (View != null) View.ColumnsChanged();
        }
        protected override void OnRemoveComplete(int index, object value) { if (View != null) View.ColumnsChanged(); }
        protected override void OnClearComplete() { if (View != null) View.ColumnsChanged(); }
        internal static void SetView(GridBand b, BandedGridView v) { b.View = v; foreach (GridBand c in b.Children) SetView(c, v); }
        IEnumerator<GridBand> IEnumerable<GridBand>.GetEnumerator() { foreach (GridBand b in List) yield return b; }
    }

    public class BandedGridView : GridView
    {
        public BandedGridView() : this(null) { }
        public BandedGridView(GridControl grid) : base(grid) { Bands = new GridBandCollection(this, null); }
        protected override GridColumnCollection CreateColumnCollection() { return new BandedGridColumnCollection(this); }
        public new BandedGridColumnCollection Columns { get { return (BandedGridColumnCollection)base.Columns; } }
        public GridBandCollection Bands { get; private set; }
        public int BandPanelRowHeight { get; set; } = -1;
        public GridBand GetBand(string name) { return Find(Bands, name); }
        static GridBand Find(GridBandCollection bands, string name)
        {
            foreach (GridBand b in bands) { if (b.Name == name) return b; var c = Find(b.Children, name); if (c != null) return c; }
            return null;
        }

        /// <summary>The caption path of the column's bands over its own caption (when column headers show), one line each.</summary>
        internal override string HeaderText(GridColumn col)
        {
            var parts = new List<string>();
            var bc = col as BandedGridColumn;
            for (var b = bc == null ? null : bc.OwnerBand; b != null; b = b.ParentBand)
                if (b.OptionsBand.ShowCaption && !string.IsNullOrEmpty(b.Caption)) parts.Insert(0, b.Caption);
            if (OptionsView.ShowColumnHeaders || parts.Count == 0) parts.Add(col.GetTextCaption());
            return string.Join("\n", parts.ToArray());
        }

        /// <summary>Once bands exist, a column shows only under a band whose chain is visible.</summary>
        internal override bool IsColumnShown(GridColumn col)
        {
            if (Bands.Count == 0) return true;
            var bc = col as BandedGridColumn;
            if (bc == null || bc.OwnerBand == null) return false;
            for (var b = bc.OwnerBand; b != null; b = b.ParentBand) if (!b.Visible) return false;
            return true;
        }

        internal override void ApplyOptionsCore()
        {
            base.ApplyOptionsCore();
            if (Bands.Count > 0) Dgv.ColumnHeadersVisible = true;
        }
    }

    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() : this(null) { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }
    }
}
