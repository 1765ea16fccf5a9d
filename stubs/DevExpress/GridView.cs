// Stand-in for DevExpress v11.1 (DevExpress.XtraGrid.Views.Grid, .Columns, .Drawing): the table view, its columns and event arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsView : ColumnViewOptionsView
    {
        bool showIndicator = true, columnAutoWidth = true, showFooter, showColumnHeaders = true, showHorzLines = true, showVertLines = true, rowAutoHeight;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get { return showIndicator; } set { Set(ref showIndicator, value); } }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { Set(ref columnAutoWidth, value); } }
        public bool ShowFooter { get { return showFooter; } set { Set(ref showFooter, value); } }
        public bool ShowColumnHeaders { get { return showColumnHeaders; } set { Set(ref showColumnHeaders, value); } }
        public bool ShowHorzLines { get { return showHorzLines; } set { Set(ref showHorzLines, value); } }
        public bool ShowVertLines { get { return showVertLines; } set { Set(ref showVertLines, value); } }
        public bool RowAutoHeight { get { return rowAutoHeight; } set { Set(ref rowAutoHeight, value); } }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowPreview { get; set; }
        public bool ShowFilterPanel { get; set; }
        public bool ShowButtonMode { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public XtraGrid.Views.Grid.GroupDrawMode GroupDrawMode { get; set; }
    }
    public enum GroupDrawMode { Default, Standard, Office2003 }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
        public bool AllowIncrementalSearch2 { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        GridMultiSelectMode mode;
        public GridMultiSelectMode MultiSelectMode { get { return mode; } set { Set(ref mode, value); } }
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public class GridOptionsPrint : ColumnViewPrintOptions { public bool ExpandAllDetails { get; set; } public bool PrintDetails { get; set; } }
    public class GridOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; public bool ShowDetailTabs { get; set; } = true; public bool AllowZoomDetail { get; set; } = true; }
    public class GridOptionsNavigation { public bool EnterMoveNextColumn { get; set; } public bool AutoFocusNewRow { get; set; } public bool AutoMoveRowFocus { get; set; } = true; }
    public class GridOptionsHint { public bool ShowCellHints { get; set; } = true; public bool ShowColumnHeaderHints { get; set; } = true; }

    public class GridViewAppearances : BaseAppearanceCollection
    {
        public AppearanceObject Row { get { return Get("Row"); } }
        public AppearanceObject FocusedRow { get { return Get("FocusedRow"); } }
        public AppearanceObject FocusedCell { get { return Get("FocusedCell"); } }
        public AppearanceObject SelectedRow { get { return Get("SelectedRow"); } }
        public AppearanceObject HideSelectionRow { get { return Get("HideSelectionRow"); } }
        public AppearanceObject HeaderPanel { get { return Get("HeaderPanel"); } }
        public AppearanceObject EvenRow { get { return Get("EvenRow"); } }
        public AppearanceObject OddRow { get { return Get("OddRow"); } }
        public AppearanceObject Empty { get { return Get("Empty"); } }
        public AppearanceObject Preview { get { return Get("Preview"); } }
        public AppearanceObject RowSeparator { get { return Get("RowSeparator"); } }
        public AppearanceObject VertLine { get { return Get("VertLine"); } }
        public AppearanceObject HorzLine { get { return Get("HorzLine"); } }
        public AppearanceObject ViewCaption { get { return Get("ViewCaption"); } }
        public AppearanceObject GroupPanel { get { return Get("GroupPanel"); } }
        public AppearanceObject GroupRow { get { return Get("GroupRow"); } }
        public AppearanceObject FooterPanel { get { return Get("FooterPanel"); } }
        public AppearanceObject GroupFooter { get { return Get("GroupFooter"); } }
        public AppearanceObject BandPanel { get { return Get("BandPanel"); } }
        public AppearanceObject FixedLine { get { return Get("FixedLine"); } }
        public AppearanceObject TopNewRow { get { return Get("TopNewRow"); } }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
    public class RowIndicatorCustomDrawEventArgs : RowObjectCustomDrawEventArgs
    {
        public RowIndicatorCustomDrawEventArgs(GraphicsCache cache, int rowHandle, IndicatorObjectInfoArgs info) : base(cache, rowHandle, info.Bounds, info.Appearance) { Info = info; }
        public IndicatorObjectInfoArgs Info { get; private set; }
    }

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, Rectangle bounds, AppearanceObject appearance) { Cache = cache; RowHandle = rowHandle; Bounds = bounds; Appearance = appearance; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public int RowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool HighPriority { get; set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance, object cellValue) { RowHandle = rowHandle; Column = column; Appearance = appearance; CellValue = cellValue; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public object CellValue { get; private set; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public class RowCellClickEventArgs : DXMouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; Column = column; CellValue = cellValue; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public class RowClickEventArgs : DXMouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    /// <summary>The table view: indicator, styles, click and custom-draw events, footer.</summary>
    public class GridView : ColumnView
    {
        public GridView() : this(null) { }
        public GridView(GridControl grid) : base(grid) { }
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new GridOptionsBehavior(); }
        protected override ColumnViewOptionsSelection CreateOptionsSelection() { return new GridOptionsSelection(); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new GridOptionsView(); }

        public new GridOptionsView OptionsView { get { return (GridOptionsView)base.OptionsView; } }
        public new GridOptionsBehavior OptionsBehavior { get { return (GridOptionsBehavior)base.OptionsBehavior; } }
        public new GridOptionsSelection OptionsSelection { get { return (GridOptionsSelection)base.OptionsSelection; } }
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public new GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public GridColumnSummaryItemCollection GroupSummary { get; } = new GridColumnSummaryItemCollection();
        public GridColumnSortInfoCollection SortInfo { get { return new GridColumnSortInfoCollection(this); } }

        int indicatorWidth = -1, rowHeight = -1;
        public int IndicatorWidth { get { return indicatorWidth; } set { indicatorWidth = value; ApplyOptions(); } }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; ApplyOptions(); } }
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int FooterPanelHeight { get; set; } = -1;
        public int RowSeparatorHeight { get; set; }
        public int FixedLineWidth { get; set; } = 2;
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public string GroupPanelText { get; set; }
        public string PreviewFieldName { get; set; }
        public string NewItemRowText { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public GridColumn GroupedColumns { get { return null; } }
        public Rectangle CustomizationFormBounds { get; set; }

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomRowCellEditEventHandler CustomRowCellEdit, CustomRowCellEditForEditing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ShowCustomization() { }
        public void HideCustomization() { }
        public void ShowFindPanel() { }
        public void ClearSelectionCore() { ClearSelection(); }

        public GridCell[] GetSelectedCells()
        {
            if (Dgv == null) { var c = FocusedColumn; return IsValidRowHandle(FocusedRowHandle) && c != null ? new[] { new GridCell(FocusedRowHandle, c) } : new GridCell[0]; }
            return Dgv.SelectedCells.Cast<DataGridViewCell>().Select(c => new GridCell(c.RowIndex, ColumnAt(c.ColumnIndex)))
                .Where(g => g.Column != null).OrderBy(g => g.RowHandle).ThenBy(g => g.Column.VisibleIndex).ToArray();
        }
        public GridColumn[] GetSelectedCells(int rowHandle) { return GetSelectedCells().Where(c => c.RowHandle == rowHandle).Select(c => c.Column).ToArray(); }
        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (Dgv == null || rowHandle < 0 || rowHandle >= Dgv.RowCount) return;
            foreach (DataGridViewColumn dc in Dgv.Columns) if (ColumnAt(dc.Index) == column) Dgv[dc.Index, rowHandle].Selected = true;
        }
        public void UnselectCell(int rowHandle, GridColumn column)
        {
            if (Dgv == null || rowHandle < 0 || rowHandle >= Dgv.RowCount) return;
            foreach (DataGridViewColumn dc in Dgv.Columns) if (ColumnAt(dc.Index) == column) Dgv[dc.Index, rowHandle].Selected = false;
        }
        public bool IsCellSelected(int rowHandle, GridColumn column) { return GetSelectedCells().Any(c => c.RowHandle == rowHandle && c.Column == column); }
        public void SelectCells(int startRowHandle, GridColumn startColumn, int endRowHandle, GridColumn endColumn)
        {
            var cols = VisibleColumnsInternal();
            int a = cols.IndexOf(startColumn), b = cols.IndexOf(endColumn);
            for (int r = Math.Min(startRowHandle, endRowHandle); r <= Math.Max(startRowHandle, endRowHandle); r++)
                for (int c = Math.Min(a, b); c <= Math.Max(a, b) && c >= 0; c++) SelectCell(r, cols[c]);
        }

        /// <summary>What lies under a point given in the grid control's coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt, View = this };
            if (Dgv == null) return hi;
            var t = Dgv.HitTest(pt.X - Dgv.Left, pt.Y - Dgv.Top);
            switch (t.Type)
            {
                case DataGridViewHitTestType.Cell:
                    hi.HitTest = GridHitTest.RowCell; hi.RowHandle = t.RowIndex; hi.Column = ColumnAt(t.ColumnIndex); break;
                case DataGridViewHitTestType.RowHeader:
                    hi.HitTest = GridHitTest.RowIndicator; hi.RowHandle = t.RowIndex; break;
                case DataGridViewHitTestType.ColumnHeader:
                    hi.HitTest = GridHitTest.Column; hi.Column = ColumnAt(t.ColumnIndex); break;
                case DataGridViewHitTestType.TopLeftHeader:
                    hi.HitTest = GridHitTest.ColumnButton; break;
                default:
                    hi.HitTest = pt.Y > Dgv.Bottom ? GridHitTest.Footer : GridHitTest.EmptyRow; break;
            }
            return hi;
        }
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        internal override bool FooterVisible { get { return OptionsView.ShowFooter; } }
        internal override bool AllowSortInternal { get { return OptionsCustomization.AllowSort; } }
        internal override bool ShowGroupedColumnsInternal { get { return true; } }

        internal override void ApplyOptionsCore()
        {
            base.ApplyOptionsCore();
            var g = Dgv;
            g.RowHeadersVisible = OptionsView.ShowIndicator;
            if (indicatorWidth > 0) g.RowHeadersWidth = Math.Max(indicatorWidth, 4);
            g.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            g.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            g.CellBorderStyle = OptionsView.ShowHorzLines && OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single
                : OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.SingleHorizontal : OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            g.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            if (rowHeight > 0) g.RowTemplate.Height = rowHeight;
            g.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
            g.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            g.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            var hp = Appearance.HeaderPanel;
            if (hp.Font != null) g.ColumnHeadersDefaultCellStyle.Font = hp.Font;
            if (Appearance.Row.Font != null) g.DefaultCellStyle.Font = Appearance.Row.Font;
            if (!Appearance.Empty.BackColor.IsEmpty) g.BackgroundColor = Appearance.Empty.BackColor;
            ApplyFooter();
        }

        internal override RepositoryItem EditorFor(int rowHandle, GridColumn col)
        {
            if (CustomRowCellEdit == null) return col.ColumnEdit;
            var a = new CustomRowCellEditEventArgs(rowHandle, col, col.ColumnEdit);
            CustomRowCellEdit(this, a);
            return a.RepositoryItem;
        }

        internal override void RaiseCustomRowCellEditForEditing(int rowHandle, GridColumn col)
        {
            if (CustomRowCellEditForEditing != null) CustomRowCellEditForEditing(this, new CustomRowCellEditEventArgs(rowHandle, col, col.ColumnEdit));
        }

        /// <summary>Row, even/odd, RowStyle and RowCellStyle appearances, then selection colors.</summary>
        internal override void FormatCell(DataGridViewCellFormattingEventArgs e, int rowHandle, GridColumn col, object value)
        {
            var app = new AppearanceObject();
            app.Assign(Appearance.Row);
            if (OptionsView.EnableAppearanceEvenRow && rowHandle % 2 == 1) Merge(app, Appearance.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && rowHandle % 2 == 0) Merge(app, Appearance.OddRow);
            Merge(app, col.AppearanceCell);
            var rs = new RowStyleEventArgs(rowHandle, new AppearanceObject());
            if (RowStyle != null) RowStyle(this, rs);
            Merge(app, rs.Appearance);
            if (RowCellStyle != null) RowCellStyle(this, new RowCellStyleEventArgs(rowHandle, col, app, value));
            app.ApplyTo(e.CellStyle);
            bool focusedRow = rowHandle == FocusedRowHandle;
            bool customColor = !rs.Appearance.BackColor.IsEmpty && rs.HighPriority;
            if (!OptionsSelection.EnableAppearanceFocusedRow && !OptionsSelection.MultiSelect || customColor)
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor.IsEmpty ? Dgv.DefaultCellStyle.BackColor : e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor.IsEmpty ? Dgv.DefaultCellStyle.ForeColor : e.CellStyle.ForeColor;
            }
            else
            {
                var sel = focusedRow ? Appearance.FocusedRow : Appearance.SelectedRow;
                if (!sel.BackColor.IsEmpty) e.CellStyle.SelectionBackColor = sel.BackColor;
                if (!sel.ForeColor.IsEmpty) e.CellStyle.SelectionForeColor = sel.ForeColor;
            }
        }

        static void Merge(AppearanceObject target, AppearanceObject a)
        {
            if (!a.BackColor.IsEmpty) target.BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) target.ForeColor = a.ForeColor;
            if (a.Font != null) target.Font = a.Font;
            if (a.TextOptions.HAlignment != HorzAlignment.Default) target.TextOptions.HAlignment = a.TextOptions.HAlignment;
            if (a.TextOptions.VAlignment != VertAlignment.Default) target.TextOptions.VAlignment = a.TextOptions.VAlignment;
        }

        internal override void PaintIndicator(DataGridViewCellPaintingEventArgs e, int rowHandle)
        {
            var info = new IndicatorObjectInfoArgs { Bounds = e.CellBounds, DisplayText = null, Cache = new GraphicsCache(e.Graphics) };
            info.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            if (CustomDrawRowIndicator != null)
            {
                var a = new RowIndicatorCustomDrawEventArgs(info.Cache, rowHandle, info);
                CustomDrawRowIndicator(this, a);
                if (a.Handled) { e.Handled = true; return; }
            }
            e.PaintBackground(e.ClipBounds, false);
            if (rowHandle == FocusedRowHandle && string.IsNullOrEmpty(info.DisplayText))
                TextRenderer.DrawText(e.Graphics, "\u25B6", Dgv.Font, e.CellBounds, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            else if (!string.IsNullOrEmpty(info.DisplayText))
                info.Appearance.DrawString(e.Graphics, info.DisplayText, e.CellBounds);
            e.Handled = true;
        }

        internal override void PaintCell(DataGridViewCellPaintingEventArgs e, int rowHandle, GridColumn col)
        {
            if (CustomDrawCell == null || col == null) return;
            var app = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            string text = Convert.ToString(e.FormattedValue);
            var a = new RowCellCustomDrawEventArgs(new GraphicsCache(e.Graphics), e.CellBounds, app, rowHandle, col, GetRowCellValue(rowHandle, col), text);
            CustomDrawCell(this, a);
            if (a.Handled) { e.Handled = true; return; }
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            if (!selected)
            {
                if (!a.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = a.Appearance.BackColor;
                if (!a.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.Appearance.ForeColor;
            }
            if (a.Appearance.Font != null) e.CellStyle.Font = a.Appearance.Font;
            if (a.DisplayText != text && e.Value != null && !(Dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !(Dgv.Columns[e.ColumnIndex] is DataGridViewImageColumn))
            {
                e.PaintBackground(e.ClipBounds, selected);
                TextRenderer.DrawText(e.Graphics, a.DisplayText, e.CellStyle.Font, e.CellBounds, selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }

        internal override void CellClicked(DataGridViewCellMouseEventArgs e, GridColumn col)
        {
            var r = Dgv.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var me = new MouseEventArgs(e.Button, e.Clicks, e.X + r.X + Dgv.Left, e.Y + r.Y + Dgv.Top, e.Delta);
            if (col != null && RowCellClick != null) RowCellClick(this, new RowCellClickEventArgs(me, e.RowIndex, col, GetRowCellValue(e.RowIndex, col)));
            if (RowClick != null) RowClick(this, new RowClickEventArgs(me, e.RowIndex));
            if (e.Button == MouseButtons.Right && PopupMenuShowing != null)
                PopupMenuShowing(this, new PopupMenuShowingEventArgs(CalcHitInfo(me.Location)));
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The view's sorted columns; changes re-sort the rows.</summary>
    public class GridColumnSortInfoCollection : IEnumerable<GridColumnSortInfo>
    {
        readonly ColumnView view;
        internal GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public int Count { get { return view.SortedColumns.Length; } }
        public GridColumnSortInfo this[int index] { get { var c = view.SortedColumns[index]; return new GridColumnSortInfo(c, c.SortOrder); } }
        public void Clear() { view.ClearSorting(); }
        public void Add(GridColumnSortInfo info) { info.Column.SortOrder = info.SortOrder; }
        public void Add(GridColumn column, ColumnSortOrder order) { column.SortOrder = order; }
        public void ClearAndAddRange(GridColumnSortInfo[] infos) { view.BeginDataUpdate(); Clear(); foreach (var i in infos) Add(i); view.EndDataUpdate(); }
        public IEnumerator<GridColumnSortInfo> GetEnumerator() { foreach (var c in view.SortedColumns) yield return new GridColumnSortInfo(c, c.SortOrder); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridHitInfo hitInfo) { HitInfo = hitInfo; }
        public GridHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, ColumnButton, ColumnEdge, ColumnFilterButton, ColumnPanel, Column, GroupPanel, GroupPanelColumn, RowIndicator, RowCell, Row, RowPreview, RowDetail, Footer, EmptyRow, VScrollBar, HScrollBar, FilterPanel }

    public class GridHitInfo
    {
        public GridHitInfo() { RowHandle = GridControl.InvalidRowHandle; }
        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public Point HitPoint { get; set; }
        public Views.Base.BaseView View { get; set; }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.Row; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InDataRow { get { return InRow && RowHandle >= 0; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool InColumnPanel { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel; } }
        public bool InGroupPanel { get { return HitTest == GridHitTest.GroupPanel; } }
        public bool InGroupColumn { get { return false; } }
        public bool InFooter { get { return HitTest == GridHitTest.Footer; } }
        public bool InFilterPanel { get { return false; } }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>What the row indicator shows; handlers set DisplayText.</summary>
    public class IndicatorObjectInfoArgs : Utils.Drawing.ObjectInfoArgs
    {
        public string DisplayText { get; set; }
        public int ImageIndex { get; set; } = -1;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool IsRowIndicator { get { return true; } }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool Printable { get; set; } = true;
        public bool TabStop { get; set; } = true;
    }
    public class OptionsColumnFilter { public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; public DevExpress.XtraGrid.Columns.AutoFilterCondition AutoFilterCondition { get; set; } }
    public enum AutoFilterCondition { Default, Like, Equals, Contains }

    /// <summary>A column of a view: field, caption, visibility and position, width, format, editor, sort and summary.</summary>
    public class GridColumn : Component
    {
        internal int visibleIndex = -1, width = 75, sortIndex = -1, groupIndex = -1;
        internal ColumnSortOrder sortOrder;
        string caption, fieldName = "";
        RepositoryItem columnEdit;
        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
            AppearanceCell = new AppearanceObjectEx();
            AppearanceHeader = new AppearanceObjectEx();
            DisplayFormat = new FormatInfo();
            GroupFormat = new FormatInfo();
            Summary = new GridColumnSummaryItemCollection();
        }
        public Views.Base.ColumnView View { get; internal set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public string Caption { get { return caption ?? ""; } set { caption = value; if (View != null) View.ColumnCaptionSet(this); } }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        /// <summary>Position in the view's Columns; setting it moves the column there.</summary>
        public int AbsoluteIndex
        {
            get { return View == null ? -1 : View.Columns.IndexOf(this); }
            set { if (View != null && value >= 0 && value < View.Columns.Count && value != AbsoluteIndex) View.Columns.Move(this, value); }
        }
        public int ColumnHandle { get { return AbsoluteIndex; } }
        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                if (!value) visibleIndex = -1;
                else visibleIndex = View == null ? 0 : View.Columns.Cast<GridColumn>().Where(c => c != this && c.Visible).Select(c => c.visibleIndex + 1).DefaultIfEmpty(0).Max();
                Changed();
            }
        }
        /// <summary>Position among the visible columns; setting it moves the others aside (-1 hides the column).</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                if (View == null || !View.IsInitialized || value < 0) { visibleIndex = value < 0 ? -1 : value; Changed(); return; }
                var others = View.VisibleColumnsInternal().Where(c => c != this).ToList();
                others.Insert(Math.Min(value, others.Count), this);
                for (int i = 0; i < others.Count; i++) others[i].visibleIndex = i;
                Changed();
            }
        }
        public int Width { get { return width; } set { width = value; if (View != null) View.ColumnWidthSet(this); } }
        public int VisibleWidth { get { return width; } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public FixedStyle Fixed { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        public AppearanceObjectEx AppearanceCell { get; private set; }
        public AppearanceObjectEx AppearanceHeader { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo GroupFormat { get; private set; }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { bool same = SameCell(columnEdit, value); columnEdit = value; if (!same) Changed(); } }
        public RepositoryItem RealColumnEdit { get { return columnEdit; } }
        public GridColumnSummaryItemCollection Summary { get; private set; }
        public GridColumnSummaryItem SummaryItem
        {
            get
            {
                var s = Summary.OfType<GridColumnSummaryItem>().FirstOrDefault();
                if (s == null) { s = new GridColumnSummaryItem(); Summary.Add(s); }
                return s;
            }
        }
        public string SummaryText { get { var s = Summary.FirstOrDefault(); return s == null ? "" : s.SummaryText; } }
        public ColumnSortOrder SortOrder { get { return sortOrder; } set { if (sortOrder == value) return; if (value != ColumnSortOrder.None && sortIndex < 0 && View != null) sortIndex = View.SortedColumns.Length; if (value == ColumnSortOrder.None) sortIndex = -1; sortOrder = value; Resort(); } }
        public int SortIndex { get { return sortIndex; } set { sortIndex = value; if (value >= 0 && sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending; if (value < 0) sortOrder = ColumnSortOrder.None; Resort(); } }
        public ColumnSortMode SortMode { get; set; }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; if (value >= 0 && sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending; Resort(); } }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        /// <summary>The type of the bound field in the view's data source (object when unbound).</summary>
        public Type ColumnType { get { var t = View == null ? null : View.FieldType(FieldName); return t ?? typeof(object); } }
        public int ImageIndex { get; set; } = -1;
        public HorzAlignment ImageAlignment { get; set; }
        public string GetTextCaption() { return string.IsNullOrEmpty(caption) ? fieldName : caption; }
        public string GetCaption() { return GetTextCaption(); }
        public void BestFit() { if (View != null) View.BestFitColumns(); }

        internal string FormatValue(object value) { return DisplayFormat.GetDisplayText(value); }
        void Changed() { if (View != null) View.ColumnsChanged(); }
        /// <summary>True when both editors give the same grid cell (same kind, same lookup list): the columns stay as they are
        /// (RowCellStyle handlers set a fresh editor of the same kind each time a cell is styled).</summary>
        static bool SameCell(RepositoryItem a, RepositoryItem b)
        {
            if (a == b) return true;
            if (a == null || b == null || a.GetType() != b.GetType()) return false;
            var la = a as RepositoryItemLookUpEditBase;
            var lb = b as RepositoryItemLookUpEditBase;
            return la == null || (la.DataSource == lb.DataSource && la.DisplayMember == lb.DisplayMember);
        }
        void Resort() { if (View != null) View.RowsChanged(); }
        public override string ToString() { return GetTextCaption(); }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        protected readonly Views.Base.ColumnView view;
        public GridColumnCollection(Views.Base.ColumnView view) { this.view = view; }
        public Views.Base.ColumnView View { get { return view; } }
        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        /// <summary>The column bound to the field (DevExpress looks up by field name, then by name).</summary>
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); } }
        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn c in List) if (string.Equals(c.FieldName, fieldName, StringComparison.Ordinal)) return c;
            foreach (GridColumn c in List) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }
        public GridColumn ColumnByName(string name) { foreach (GridColumn c in List) if (c.Name == name) return c; return null; }
        public virtual GridColumn Add() { var c = CreateColumn(); Add(c); return c; }
        public void Add(GridColumn column) { List.Add(column); }
        public void Insert(int index, GridColumn column) { List.Insert(index, column); }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) if (!List.Contains(c)) List.Add(c); }
        public GridColumn AddField(string fieldName) { var c = CreateColumn(); c.FieldName = fieldName; c.Name = "col" + fieldName; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void Remove(GridColumn column) { List.Remove(column); }
        internal void Move(GridColumn column, int index) { InnerList.Remove(column); InnerList.Insert(index, column); if (view != null) view.ColumnsChanged(); }
        public bool Contains(GridColumn column) { return List.Contains(column); }
        public int IndexOf(GridColumn column) { return List.IndexOf(column); }
        protected virtual GridColumn CreateColumn() { return new GridColumn(); }
        protected override void OnInsertComplete(int index, object value) { ((GridColumn)value).View = view; if (view != null) view.ColumnsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((GridColumn)value).View = null; if (view != null) view.ColumnsChanged(); }
        protected override void OnClearComplete() { if (view != null) view.ColumnsChanged(); }
        protected override void OnClear() { foreach (GridColumn c in List) c.View = null; }
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() { foreach (GridColumn c in List) yield return c; }
    }

    public class GridColumnReadOnlyCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> items;
        internal GridColumnReadOnlyCollection(List<GridColumn> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public GridColumn this[int index] { get { return items[index]; } }
        public GridColumn this[string fieldName] { get { return items.FirstOrDefault(c => c.FieldName == fieldName); } }
        public IEnumerator<GridColumn> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
