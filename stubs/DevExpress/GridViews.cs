// Stand-in for DevExpress v11.1 (DevExpress.XtraGrid.Views.Base / .Grid / .Columns): views keep rows, focus, sort, filter and selection over the bound list and draw through the grid's DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Always, Auto }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prev, GridColumn focused) { PrevFocusedColumn = prev; FocusedColumn = focused; }
        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column) { Column = column; }
        public GridColumn Column { get; private set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText, int listSourceRowIndex)
        { RowHandle = rowHandle; Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = listSourceRowIndex; }
        public int RowHandle { get; private set; }
        public int GroupRowHandle { get { return 0; } }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; private set; }
        public bool IsForGroupRow { get { return false; } }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
        { Cache = cache; Bounds = bounds; Appearance = appearance; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGet)
        { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGet; }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Row { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
    }

    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
    }

    public class ViewOptionsBase
    {
        internal Action Changed;
        protected void Set<T>(ref T field, T value) { if (Equals(field, value)) return; field = value; if (Changed != null) Changed(); }
    }

    public class ColumnViewOptionsBehavior : ViewOptionsBase
    {
        bool editable = true, readOnly;
        public bool Editable { get { return editable; } set { Set(ref editable, value); } }
        public bool ReadOnly { get { return readOnly; } set { Set(ref readOnly, value); } }
        public EditorShowMode EditorShowMode { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool CacheValuesOnRowUpdating { get; set; }
    }

    public class ColumnViewOptionsSelection : ViewOptionsBase
    {
        bool multiSelect;
        public bool MultiSelect { get { return multiSelect; } set { Set(ref multiSelect, value); } }
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class ColumnViewOptionsView : ViewOptionsBase
    {
        public bool ShowViewCaption { get; set; }
    }

    public class ColumnViewOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; }
    public class ColumnViewPrintOptions { public bool AutoWidth { get; set; } = true; public bool PrintHeader { get; set; } = true; public bool PrintFooter { get; set; } = true; public bool UsePrintStyles { get; set; } }
    public class ColumnViewOptionsFind { public string FindFilterColumns { get; set; } = "*"; public bool AlwaysVisible { get; set; } public bool AllowFindPanel { get; set; } = true; }
    public class OptionsLayoutGrid { public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } public bool StoreDataSettings { get; set; } = true; public bool StoreVisualOptions { get; set; } = true; }

    /// <summary>Base of all views: the grid it belongs to and the events every view has.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl grid;
        protected int initLock;
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ViewCaption { get; set; }
        public int DetailHeight { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public GridControl GridControl
        {
            get { return grid; }
            set { SetGridControlCore(value); if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this); }
        }
        internal void SetGridControlCore(GridControl g) { grid = g; }
        public bool IsDetailView { get { return false; } }
        public BaseView ParentView { get { return null; } }
        public bool IsFocusedView { get { return grid != null && grid.ContainsFocus; } }
        public bool IsInitialized { get { return initLock == 0; } }

        public event EventHandler Click, DoubleClick, GotFocus, LostFocus, DataSourceChanged, Layout;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel;
        protected internal void RaiseClick(EventArgs e) { if (Click != null) Click(this, e); }
        protected internal void RaiseDoubleClick(EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }
        protected internal void RaiseGotFocus() { if (GotFocus != null) GotFocus(this, EventArgs.Empty); }
        protected internal void RaiseLostFocus() { if (LostFocus != null) LostFocus(this, EventArgs.Empty); }
        protected internal void RaiseDataSourceChanged() { if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty); }
        protected internal void RaiseLayout() { if (Layout != null) Layout(this, EventArgs.Empty); }
        protected internal void RaiseKeyDown(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
        protected internal void RaiseKeyUp(KeyEventArgs e) { if (KeyUp != null) KeyUp(this, e); }
        protected internal void RaiseKeyPress(KeyPressEventArgs e) { if (KeyPress != null) KeyPress(this, e); }
        protected internal void RaiseMouseDown(MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); }
        protected internal void RaiseMouseUp(MouseEventArgs e) { if (MouseUp != null) MouseUp(this, e); }
        protected internal void RaiseMouseMove(MouseEventArgs e) { if (MouseMove != null) MouseMove(this, e); }
        protected internal void RaiseMouseWheel(MouseEventArgs e) { if (MouseWheel != null) MouseWheel(this, e); }

        public virtual void BeginInit() { initLock++; }
        public virtual void EndInit() { if (initLock > 0) initLock--; }
        public virtual void RefreshData() { }
        public virtual int RowCount { get { return 0; } }
        public virtual void CloseEditor() { }
        public virtual bool UpdateCurrentRow() { return true; }
        public virtual void PopulateColumns() { }
        public virtual object DataSource { get { return null; } }
        public virtual void LayoutChanged() { }
        public virtual void Invalidate() { }
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { }
        public void Focus() { if (grid != null) grid.Focus(); }
    }

    /// <summary>
    /// A view over the rows of the grid's list. Row handles are positions among the rows that pass the
    /// filter, in sort order; each maps to an index in the data source list.
    /// </summary>
    public class ColumnView : BaseView
    {
        internal InnerGrid Dgv;
        Panel footer;
        IList list;
        IBindingList bindingList;
        PropertyDescriptorCollection props;
        List<int> rows = new List<int>();
        int focused = GridControl.InvalidRowHandle;
        GridColumn focusedColumn;
        int updateLock, dataLock;
        bool rowsDirty, columnsDirty, syncing, quietFocus, rebuildPosted;
        int formatting;
        readonly Dictionary<object, Dictionary<GridColumn, object>> unbound = new Dictionary<object, Dictionary<GridColumn, object>>();
        readonly List<DataGridViewColumn> dgvCols = new List<DataGridViewColumn>();
        readonly List<GridColumn> shownCols = new List<GridColumn>();

        public ColumnView() : this(null) { }
        public ColumnView(GridControl grid)
        {
            if (grid != null) SetGridControlCore(grid);
            Columns = CreateColumnCollection();
            OptionsBehavior = CreateOptionsBehavior();
            OptionsSelection = CreateOptionsSelection();
            OptionsView = CreateOptionsView();
            OptionsBehavior.Changed = ApplyOptions;
            OptionsSelection.Changed = ApplyOptions;
            OptionsView.Changed = ApplyOptions;
        }
        protected virtual GridColumnCollection CreateColumnCollection() { return new GridColumnCollection(this); }
        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() { return new ColumnViewOptionsBehavior(); }
        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() { return new ColumnViewOptionsSelection(); }
        protected virtual ColumnViewOptionsView CreateOptionsView() { return new ColumnViewOptionsView(); }

        public GridColumnCollection Columns { get; private set; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }
        public ColumnViewOptionsSelection OptionsSelection { get; private set; }
        public ColumnViewOptionsView OptionsView { get; private set; }
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewPrintOptions OptionsPrint { get; } = new ColumnViewPrintOptions();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public string ActiveFilterString { get; set; }
        public bool ActiveFilterEnabled { get; set; } = true;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged, CellValueChanging;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowFilterEventHandler CustomRowFilter;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor, HiddenEditor, StartSorting, EndSorting, ColumnFilterChanged, RowCountChanged;
        public event XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event SelectionChangedEventHandler SelectionChanged;
        public event ColumnEventHandler ColumnWidthChanged;
        public event EventHandler ColumnPositionChanged;
        public event CustomSummaryEventHandler CustomSummaryCalculate;

        // ---------- binding ----------
        public override object DataSource { get { return list; } }
        public override int RowCount { get { return rows.Count; } }
        public int DataRowCount { get { return rows.Count; } }
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        internal void Attach(InnerGrid dgv, Panel footerPanel)
        {
            if (Dgv != dgv)
            {
                Detach();
                Dgv = dgv;
                footer = footerPanel;
                Hook(true);
            }
            Bind();
        }

        internal void Detach()
        {
            if (Dgv == null) return;
            Hook(false);
            Dgv.Columns.Clear();
            Dgv = null;
            footer = null;
        }

        void Hook(bool on)
        {
            var g = Dgv;
            if (on)
            {
                g.CellValueNeeded += OnCellValueNeeded; g.CellValuePushed += OnCellValuePushed; g.CellFormatting += OnCellFormatting;
                g.CellPainting += OnCellPainting; g.CurrentCellChanged += OnCurrentCellChanged; g.SelectionChanged += OnSelectionChanged;
                g.CellMouseClick += OnCellMouseClick; g.ColumnHeaderMouseClick += OnColumnHeaderMouseClick; g.CellBeginEdit += OnCellBeginEdit;
                g.CellEndEdit += OnCellEndEdit; g.EditingControlShowing += OnEditingControlShowing; g.CellValidating += OnCellValidating;
                g.CurrentCellDirtyStateChanged += OnDirtyStateChanged; g.ColumnWidthChanged += OnColumnWidthChanged; g.ColumnDisplayIndexChanged += OnColumnDisplayIndexChanged;
                g.DataError += OnDataError; g.Scroll += OnScroll; g.MouseDown += OnMouseDown; g.MouseUp += OnMouseUp; g.MouseMove += OnMouseMove;
                g.Click += OnClick; g.DoubleClick += OnDoubleClick; g.KeyDown += OnKeyDown; g.KeyUp += OnKeyUp; g.KeyPress += OnKeyPress;
                g.GotFocus += OnGotFocus; g.LostFocus += OnLostFocus; g.MouseWheel += OnMouseWheel;
                if (footer != null) footer.Paint += OnFooterPaint;
            }
            else
            {
                g.CellValueNeeded -= OnCellValueNeeded; g.CellValuePushed -= OnCellValuePushed; g.CellFormatting -= OnCellFormatting;
                g.CellPainting -= OnCellPainting; g.CurrentCellChanged -= OnCurrentCellChanged; g.SelectionChanged -= OnSelectionChanged;
                g.CellMouseClick -= OnCellMouseClick; g.ColumnHeaderMouseClick -= OnColumnHeaderMouseClick; g.CellBeginEdit -= OnCellBeginEdit;
                g.CellEndEdit -= OnCellEndEdit; g.EditingControlShowing -= OnEditingControlShowing; g.CellValidating -= OnCellValidating;
                g.CurrentCellDirtyStateChanged -= OnDirtyStateChanged; g.ColumnWidthChanged -= OnColumnWidthChanged; g.ColumnDisplayIndexChanged -= OnColumnDisplayIndexChanged;
                g.DataError -= OnDataError; g.Scroll -= OnScroll; g.MouseDown -= OnMouseDown; g.MouseUp -= OnMouseUp; g.MouseMove -= OnMouseMove;
                g.Click -= OnClick; g.DoubleClick -= OnDoubleClick; g.KeyDown -= OnKeyDown; g.KeyUp -= OnKeyUp; g.KeyPress -= OnKeyPress;
                g.GotFocus -= OnGotFocus; g.LostFocus -= OnLostFocus; g.MouseWheel -= OnMouseWheel;
                if (footer != null) footer.Paint -= OnFooterPaint;
            }
        }

        /// <summary>Takes the grid's current data source: columns (made from the fields when none exist), rows, focus.</summary>
        internal void Bind()
        {
            if (GridControl == null) return;
            int prev = focused;
            SetList(GridControl.ResolveList());
            // A grid bound before it is placed makes its columns when placed (DevExpress makes them when the grid
            // loads), so that the columns its code adds in between are not doubled.
            if (GridControl.Parent != null) PopulateIfEmpty();
            unbound.Clear();
            BuildColumns();
            focused = GridControl.InvalidRowHandle;
            quietFocus = true;
            try { RebuildRows(); } finally { quietFocus = false; }
            RaiseDataSourceChanged();
            int now = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
            SetFocusedRowCore(now, now >= 0, prev);
        }

        internal void PopulateIfEmpty()
        {
            if (Columns.Count == 0 && list != null && OptionsBehavior.AutoPopulateColumns) PopulateColumns();
        }

        void SetList(IList newList)
        {
            if (bindingList != null) bindingList.ListChanged -= OnListChanged;
            list = newList;
            bindingList = newList as IBindingList;
            if (bindingList != null) bindingList.ListChanged += OnListChanged;
            props = newList == null ? null : ListBindingHelper.GetListItemProperties(newList);
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    if (Dgv != null) Dgv.Invalidate();
                    if (footer != null) footer.Invalidate();
                    return;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    props = ListBindingHelper.GetListItemProperties(list);
                    ColumnsChanged();
                    return;
                case ListChangedType.Reset:
                    props = ListBindingHelper.GetListItemProperties(list);
                    ColumnsChanged();
                    break;
            }
            if (dataLock > 0 || updateLock > 0) { rowsDirty = true; return; }
            RebuildRows();
        }

        object ListItem(int listIndex) { return list != null && listIndex >= 0 && listIndex < list.Count ? list[listIndex] : null; }
        static object Key(object item) { var drv = item as DataRowView; return drv != null ? (object)drv.Row : item; }

        /// <summary>Recomputes the visible rows (filter, then group and sort order), keeping focus on the same data row.</summary>
        internal void RebuildRows()
        {
            rowsDirty = false;
            object focusedKey = focused >= 0 && focused < rows.Count ? Key(ListItem(rows[focused])) : null;
            int oldFocused = focused;
            var next = new List<int>();
            int n = list == null ? 0 : list.Count;
            var filter = CustomRowFilter;
            for (int i = 0; i < n; i++)
            {
                if (filter != null)
                {
                    var a = new RowFilterEventArgs(i, true);
                    filter(this, a);
                    if (a.Handled && !a.Visible) continue;
                }
                next.Add(i);
            }
            var keys = SortColumns();
            if (keys.Count > 0)
            {
                var cmp = Comparer<object>.Create(CompareValues);
                IOrderedEnumerable<int> ordered = null;
                foreach (var col in keys)
                {
                    var c = col;
                    Func<int, object> sel = i => c.SortMode == ColumnSortMode.DisplayText ? (object)GetListDisplayText(i, c) : GetListValue(i, c);
                    bool desc = c.SortOrder == ColumnSortOrder.Descending;
                    ordered = ordered == null ? (desc ? next.OrderByDescending(sel, cmp) : next.OrderBy(sel, cmp))
                                              : (desc ? ordered.ThenByDescending(sel, cmp) : ordered.ThenBy(sel, cmp));
                }
                next = ordered.ToList();
            }
            int oldCount = rows.Count;
            rows = next;
            int now = GridControl.InvalidRowHandle;
            if (focusedKey != null) now = rows.FindIndex(i => Equals(Key(ListItem(i)), focusedKey));
            if (now < 0 && rows.Count > 0) now = oldFocused >= 0 ? Math.Min(oldFocused, rows.Count - 1) : 0;
            if (now < 0) now = GridControl.InvalidRowHandle;
            SyncDgvRows();
            bool itemChanged = now >= 0 && focusedKey != null && !Equals(Key(ListItem(rows[now])), focusedKey);
            SetFocusedRowCore(now, itemChanged, oldFocused);
            if (oldCount != rows.Count && RowCountChanged != null) RowCountChanged(this, EventArgs.Empty);
            if (footer != null) footer.Invalidate();
        }

        internal static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }
        static bool IsNumber(object o) { return o is int || o is long || o is short || o is decimal || o is double || o is float || o is byte; }

        List<GridColumn> SortColumns()
        {
            var grouped = Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex);
            var sorted = Columns.Cast<GridColumn>().Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex);
            return grouped.Concat(sorted).Where(c => c.SortOrder != ColumnSortOrder.None || c.GroupIndex >= 0).ToList();
        }

        public GridColumn[] SortedColumns { get { return SortColumns().ToArray(); } }
        public int GroupCount { get { return Columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0); } }

        void SyncDgvRows()
        {
            if (Dgv == null) return;
            syncing = true;
            try
            {
                if (Dgv.IsCurrentCellInEditMode) Dgv.CancelEdit();
                int want = Dgv.ColumnCount > 0 ? rows.Count : 0;
                if (Dgv.RowCount != want)
                {
                    if (want == 0) Dgv.Rows.Clear(); else Dgv.RowCount = want;
                }
                Dgv.Invalidate();
            }
            finally { syncing = false; }
        }

        // ---------- values ----------
        PropertyDescriptor Prop(string field) { return props == null || string.IsNullOrEmpty(field) ? null : props.Find(field, true); }
        /// <summary>The type of the bound field (null when the view has no such field).</summary>
        internal Type FieldType(string field) { var pd = Prop(field); return pd == null ? null : pd.PropertyType; }

        internal object GetListValue(int listIndex, GridColumn col)
        {
            object item = ListItem(listIndex);
            if (item == null || col == null) return null;
            var pd = Prop(col.FieldName);
            if (pd != null) return pd.GetValue(item);
            if (CustomUnboundColumnData != null)
            {
                var a = new CustomColumnDataEventArgs(col, listIndex, item, null, true);
                CustomUnboundColumnData(this, a);
                return a.Value;
            }
            Dictionary<GridColumn, object> d;
            object v;
            return unbound.TryGetValue(Key(item), out d) && d.TryGetValue(col, out v) ? v : null;
        }

        void SetListValue(int listIndex, GridColumn col, object value)
        {
            object item = ListItem(listIndex);
            if (item == null || col == null) return;
            var pd = Prop(col.FieldName);
            var drv = item as DataRowView;
            if (drv != null && drv.Row.Table.Columns.Contains(col.FieldName))
            {
                var dc = drv.Row.Table.Columns[col.FieldName];
                drv.Row[dc] = ConvertTo(value, dc.DataType);
            }
            else if (pd != null) pd.SetValue(item, value is DBNull ? null : value);
            else if (CustomUnboundColumnData != null) CustomUnboundColumnData(this, new CustomColumnDataEventArgs(col, listIndex, item, value, false));
            else
            {
                Dictionary<GridColumn, object> d;
                if (!unbound.TryGetValue(Key(item), out d)) unbound[Key(item)] = d = new Dictionary<GridColumn, object>();
                d[col] = value;
            }
        }

        static object ConvertTo(object value, Type type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string && (string)value == "" && type != typeof(string)) return DBNull.Value;
            try { return Convert.ChangeType(value, type); } catch { return value; }
        }

        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < rows.Count; }
        public bool IsDataRow(int rowHandle) { return IsValidRowHandle(rowHandle); }
        public bool IsGroupRow(int rowHandle) { return false; }
        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }
        public int GetDataSourceRowIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? rows[rowHandle] : -1; }
        public int GetRowHandle(int dataSourceRowIndex) { int h = rows.IndexOf(dataSourceRowIndex); return h < 0 ? GridControl.InvalidRowHandle : h; }
        public int GetVisibleIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? rowHandle : -1; }
        public int GetVisibleRowHandle(int visibleIndex) { return IsValidRowHandle(visibleIndex) ? visibleIndex : GridControl.InvalidRowHandle; }

        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? ListItem(rows[rowHandle]) : null; }
        public DataRow GetDataRow(int rowHandle) { var drv = GetRow(rowHandle) as DataRowView; return drv == null ? null : drv.Row; }
        public object GetFocusedRow() { return GetRow(focused); }
        public DataRow GetFocusedDataRow() { return GetDataRow(focused); }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return IsValidRowHandle(rowHandle) ? GetListValue(rows[rowHandle], column) : null; }
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (!IsValidRowHandle(rowHandle)) return null;
            var col = Columns.ColumnByFieldName(fieldName);
            if (col != null) return GetListValue(rows[rowHandle], col);
            var pd = Prop(fieldName);
            return pd == null ? null : pd.GetValue(ListItem(rows[rowHandle]));
        }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(focused, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(focused, fieldName); }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) { return IsValidRowHandle(rowHandle) && column != null ? DisplayText(rowHandle, column, GetRowCellValue(rowHandle, column)) : ""; }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName)); }
        public string GetFocusedRowCellDisplayText(GridColumn column) { return GetRowCellDisplayText(focused, column); }
        public string GetFocusedRowCellDisplayText(string fieldName) { return GetRowCellDisplayText(focused, fieldName); }
        string GetListDisplayText(int listIndex, GridColumn col) { return col.FormatValue(GetListValue(listIndex, col)); }

        /// <summary>Writes the value into the data row and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (!IsValidRowHandle(rowHandle) || column == null) return;
            SetListValue(rows[rowHandle], column, value);
            if (Dgv != null) Dgv.InvalidateRow(Math.Min(rowHandle, Math.Max(0, Dgv.RowCount - 1)));
            if (footer != null) footer.Invalidate();
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var col = Columns.ColumnByFieldName(fieldName);
            if (col == null && Prop(fieldName) != null) col = new GridColumn { FieldName = fieldName };
            SetRowCellValue(rowHandle, col, value);
        }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(focused, column, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(focused, fieldName, value); }
        public void SetFocusedValue(object value) { SetRowCellValue(focused, FocusedColumn, value); }
        public object FocusedValue { get { return GetRowCellValue(focused, FocusedColumn); } }
        public object EditingValue
        {
            get { return Dgv != null && Dgv.IsCurrentCellInEditMode ? Dgv.CurrentCell.EditedFormattedValue : FocusedValue; }
            set { if (Dgv != null && Dgv.IsCurrentCellInEditMode && Dgv.EditingControl != null) Dgv.EditingControl.Text = Convert.ToString(value); }
        }

        /// <summary>The text a cell shows: lookup or format of its editor/column, then CustomColumnDisplayText.</summary>
        internal string DisplayText(int rowHandle, GridColumn col, object value)
        {
            RepositoryItem item = EditorFor(rowHandle, col);
            string text = item != null ? item.GetDisplayText(col.DisplayFormat, value) : col.FormatValue(value);
            if (CustomColumnDisplayText != null)
            {
                var a = new CustomColumnDisplayTextEventArgs(rowHandle, col, value, text, GetDataSourceRowIndex(rowHandle));
                CustomColumnDisplayText(this, a);
                text = a.DisplayText;
            }
            return text;
        }
        internal virtual RepositoryItem EditorFor(int rowHandle, GridColumn col) { return col.ColumnEdit; }

        // ---------- focus ----------
        public int FocusedRowHandle
        {
            get { return focused; }
            set
            {
                int v = value;
                if (v >= 0 && rows.Count > 0) v = Math.Min(v, rows.Count - 1);
                else if (v >= 0) v = GridControl.InvalidRowHandle;
                SetFocusedRowCore(v, false, focused);
            }
        }

        void SetFocusedRowCore(int handle, bool forceEvent, int prev)
        {
            focused = handle;
            SyncDgvCurrent();
            if ((prev != handle || forceEvent) && !quietFocus && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        void SyncDgvCurrent()
        {
            if (Dgv == null || syncing) return;
            syncing = true;
            try
            {
                if (focused < 0 || focused >= Dgv.RowCount) { if (Dgv.CurrentCell != null && focused < 0) Dgv.CurrentCell = null; return; }
                int ci = Dgv.CurrentCell != null ? Dgv.CurrentCell.ColumnIndex : -1;
                if (focusedColumn != null) { int fi = dgvColIndex(focusedColumn); if (fi >= 0) ci = fi; }
                if (ci < 0 || !Dgv.Columns[ci].Visible) ci = FirstVisibleDgvColumn();
                if (ci < 0) return;
                if (Dgv.CurrentCell == null || Dgv.CurrentCell.RowIndex != focused || Dgv.CurrentCell.ColumnIndex != ci)
                {
                    Dgv.CurrentCell = Dgv[ci, focused];
                    if (!OptionsSelection.MultiSelect) { Dgv.ClearSelection(); Dgv.Rows[focused].Selected = true; }
                }
            }
            catch (InvalidOperationException) { }
            finally { syncing = false; }
        }

        int FirstVisibleDgvColumn()
        {
            var c = Dgv.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return c == null ? -1 : c.Index;
        }
        int dgvColIndex(GridColumn col) { int i = shownCols.IndexOf(col); return i >= 0 && i < dgvCols.Count ? dgvCols[i].Index : -1; }
        internal GridColumn ColumnAt(int dgvIndex)
        {
            for (int i = 0; i < dgvCols.Count; i++) if (dgvCols[i].Index == dgvIndex) return shownCols[i];
            return null;
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn ?? VisibleColumnsInternal().FirstOrDefault(); }
            set
            {
                var prev = focusedColumn;
                focusedColumn = value;
                SyncDgvCurrent();
                if (prev != value && FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(prev, value));
            }
        }

        void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (syncing || Dgv.CurrentCell == null) return;
            int r = Dgv.CurrentCell.RowIndex;
            var col = ColumnAt(Dgv.CurrentCell.ColumnIndex);
            if (col != focusedColumn)
            {
                var prevCol = focusedColumn;
                focusedColumn = col;
                if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(prevCol, col));
            }
            if (r != focused && r >= 0 && r < rows.Count)
            {
                int prev = focused;
                focused = r;
                if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, r));
            }
        }

        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = rows.Count - 1; }
        public void MoveNext() { if (focused + 1 < rows.Count) FocusedRowHandle = focused + 1; }
        public void MovePrev() { if (focused > 0) FocusedRowHandle = focused - 1; }
        public void MoveBy(int delta) { FocusedRowHandle = focused + delta; }
        public bool IsFirstRow { get { return focused == 0; } }
        public bool IsLastRow { get { return focused == rows.Count - 1; } }
        public int TopRowIndex
        {
            get { return Dgv != null && Dgv.RowCount > 0 ? Dgv.FirstDisplayedScrollingRowIndex : 0; }
            set { if (Dgv != null && value >= 0 && value < Dgv.RowCount) Dgv.FirstDisplayedScrollingRowIndex = value; }
        }
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (Dgv == null || rowHandle < 0 || rowHandle >= Dgv.RowCount) return;
            if (!Dgv.Rows[rowHandle].Displayed) Dgv.FirstDisplayedScrollingRowIndex = rowHandle;
        }

        // ---------- selection ----------
        bool CellSelectMode { get { var gv = this as GridView; return gv != null && gv.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect; } }

        /// <summary>Handles of the selected rows in ascending order; without multi-select, the focused row.</summary>
        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect || Dgv == null) return IsValidRowHandle(focused) ? new[] { focused } : new int[0];
            IEnumerable<int> sel = CellSelectMode
                ? Dgv.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)
                : Dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index);
            return sel.Where(IsValidRowHandle).Distinct().OrderBy(i => i).ToArray();
        }
        public bool IsRowSelected(int rowHandle) { return GetSelectedRows().Contains(rowHandle); }
        public void SelectRow(int rowHandle)
        {
            if (Dgv == null || !IsValidRowHandle(rowHandle) || rowHandle >= Dgv.RowCount) return;
            if (CellSelectMode) foreach (DataGridViewCell c in Dgv.Rows[rowHandle].Cells) c.Selected = true;
            else Dgv.Rows[rowHandle].Selected = true;
        }
        public void UnselectRow(int rowHandle)
        {
            if (Dgv == null || !IsValidRowHandle(rowHandle) || rowHandle >= Dgv.RowCount) return;
            if (CellSelectMode) foreach (DataGridViewCell c in Dgv.Rows[rowHandle].Cells) c.Selected = false;
            else Dgv.Rows[rowHandle].Selected = false;
        }
        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++) SelectRow(i);
        }
        public void SelectAll() { if (Dgv != null && OptionsSelection.MultiSelect) Dgv.SelectAll(); }
        public void ClearSelection() { if (Dgv != null) Dgv.ClearSelection(); }
        public void InvertRowSelection(int rowHandle) { if (IsRowSelected(rowHandle)) UnselectRow(rowHandle); else SelectRow(rowHandle); }

        void OnSelectionChanged(object sender, EventArgs e)
        {
            if (!syncing && SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs());
        }

        // ---------- rows ----------
        public void DeleteRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            int li = rows[rowHandle];
            var drv = ListItem(li) as DataRowView;
            if (drv != null) drv.Delete();
            else if (list != null && !list.IsFixedSize) list.RemoveAt(li);
            if (bindingList == null) RebuildRows();
        }
        public void DeleteSelectedRows()
        {
            var items = GetSelectedRows().Select(GetRow).ToList();
            BeginDataUpdate();
            foreach (var it in items)
            {
                var drv = it as DataRowView;
                if (drv != null) drv.Delete(); else if (list != null) list.Remove(it);
            }
            EndDataUpdate();
        }
        /// <summary>Adds a row to the data source and focuses it.</summary>
        public void AddNewRow()
        {
            if (bindingList == null || !bindingList.AllowNew) return;
            var item = bindingList.AddNew();
            var edit = item as IEditableObject;
            if (edit != null) edit.EndEdit();
            RebuildRows();
            int h = rows.FindIndex(i => Equals(Key(ListItem(i)), Key(item)));
            if (h >= 0) FocusedRowHandle = h;
        }

        public override void RefreshData() { RebuildRows(); }
        public void RefreshRow(int rowHandle) { if (Dgv != null && rowHandle >= 0 && rowHandle < Dgv.RowCount) Dgv.InvalidateRow(rowHandle); }
        public override void Invalidate() { if (Dgv != null) Dgv.Invalidate(); if (footer != null) footer.Invalidate(); }
        public void InvalidateRow(int rowHandle) { RefreshRow(rowHandle); }
        public void InvalidateRowCell(int rowHandle, GridColumn column) { RefreshRow(rowHandle); }
        public override void LayoutChanged() { ColumnsChanged(); }

        public override void BeginUpdate() { updateLock++; }
        public override void EndUpdate()
        {
            if (updateLock > 0) updateLock--;
            if (updateLock == 0) Flush();
        }
        public void CancelUpdate() { if (updateLock > 0) updateLock--; }
        public void BeginDataUpdate() { dataLock++; }
        public void EndDataUpdate() { if (dataLock > 0) dataLock--; if (dataLock == 0) Flush(); }
        public void BeginSort() { BeginDataUpdate(); }
        public void EndSort() { EndDataUpdate(); }
        public override void EndInit()
        {
            base.EndInit();
            if (initLock == 0) Flush();
        }
        void Flush()
        {
            if (updateLock > 0 || dataLock > 0 || initLock > 0) return;
            if (columnsDirty) BuildColumns();
            if (rowsDirty || columnsDirty) RebuildRows();
            columnsDirty = false;
        }

        // ---------- editing ----------
        public override void CloseEditor() { if (Dgv != null && Dgv.IsCurrentCellInEditMode) Dgv.EndEdit(); }
        public bool PostEditor() { if (Dgv != null && Dgv.IsCurrentCellInEditMode) return Dgv.CommitEdit(DataGridViewDataErrorContexts.Commit); return true; }
        public void HideEditor() { if (Dgv != null && Dgv.IsCurrentCellInEditMode) Dgv.CancelEdit(); }
        public void ShowEditor() { if (Dgv != null && Dgv.CurrentCell != null) Dgv.BeginEdit(true); }
        public override bool UpdateCurrentRow()
        {
            CloseEditor();
            var edit = GetFocusedRow() as IEditableObject;
            var drv = edit as DataRowView;
            if (drv != null && drv.IsEdit) drv.EndEdit();
            return true;
        }
        public void CancelUpdateCurrentRow() { HideEditor(); }
        public XtraEditors.BaseEdit ActiveEditor { get { return null; } }
        public bool IsEditing { get { return Dgv != null && Dgv.IsCurrentCellInEditMode; } }

        bool CanEdit(GridColumn col)
        {
            return OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && col != null && col.OptionsColumn.AllowEdit && !col.OptionsColumn.ReadOnly
                && (col.ColumnEdit == null || !col.ColumnEdit.ReadOnly);
        }

        void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var col = ColumnAt(e.ColumnIndex);
            if (!CanEdit(col)) { e.Cancel = true; return; }
            if (ShowingEditor != null)
            {
                var a = new CancelEventArgs();
                ShowingEditor(this, a);
                if (a.Cancel) { e.Cancel = true; return; }
            }
            RaiseCustomRowCellEditForEditing(e.RowIndex, col);
            if (ShownEditor != null) ShownEditor(this, EventArgs.Empty);
        }
        internal virtual void RaiseCustomRowCellEditForEditing(int rowHandle, GridColumn col) { }

        void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var tb = e.Control as TextBox;
            var col = Dgv.CurrentCell == null ? null : ColumnAt(Dgv.CurrentCell.ColumnIndex);
            if (tb != null && col != null && col.ColumnEdit is RepositoryItemTextEdit)
            {
                var te = (RepositoryItemTextEdit)col.ColumnEdit;
                tb.MaxLength = te.MaxLength > 0 ? te.MaxLength : 32767;
                tb.CharacterCasing = te.CharacterCasing;
            }
        }

        void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty);
        }

        void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (ValidatingEditor == null || !Dgv.IsCurrentCellInEditMode) return;
            var a = new XtraEditors.Controls.BaseContainerValidateEditorEventArgs(e.FormattedValue);
            ValidatingEditor(this, a);
            if (!a.Valid)
            {
                e.Cancel = true;
                Dgv.Rows[e.RowIndex].ErrorText = a.ErrorText;
                if (!string.IsNullOrEmpty(a.ErrorText)) MessageBox.Show(a.ErrorText);
            }
            else
            {
                Dgv.Rows[e.RowIndex].ErrorText = "";
                if (!Equals(a.Value, e.FormattedValue) && Dgv.EditingControl != null) Dgv.EditingControl.Text = Convert.ToString(a.Value);
            }
        }

        void OnDirtyStateChanged(object sender, EventArgs e)
        {
            if (!Dgv.IsCurrentCellDirty || Dgv.CurrentCell == null) return;
            var col = ColumnAt(Dgv.CurrentCell.ColumnIndex);
            object v = Dgv.CurrentCell.EditedFormattedValue;
            if (Dgv.CurrentCell is DataGridViewCheckBoxCell) v = CheckValue(col, v is bool && (bool)v);
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(Dgv.CurrentCell.RowIndex, col, v));
            if (Dgv.CurrentCell is DataGridViewCheckBoxCell) Dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        static object CheckValue(GridColumn col, bool on)
        {
            var ce = col == null ? null : col.ColumnEdit as RepositoryItemCheckEdit;
            return ce == null ? on : (on ? ce.ValueChecked : ce.ValueUnchecked);
        }

        void OnDataError(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; }

        void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (!IsValidRowHandle(e.RowIndex)) return;
            var col = ColumnAt(e.ColumnIndex);
            object v = GetListValue(rows[e.RowIndex], col);
            if (Dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) v = IsChecked(col, v);
            else if (Dgv.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn) v = DisplayText(e.RowIndex, col, v);
            e.Value = v;
        }

        internal static bool IsChecked(GridColumn col, object v)
        {
            if (v == null || v is DBNull) return false;
            if (v is bool) return (bool)v;
            var ce = col == null ? null : col.ColumnEdit as RepositoryItemCheckEdit;
            if (ce != null && ce.ValueChecked != null && !(ce.ValueChecked is bool)) return Convert.ToString(v) == Convert.ToString(ce.ValueChecked);
            decimal d;
            if (decimal.TryParse(Convert.ToString(v), out d)) return d != 0;
            bool b;
            return bool.TryParse(Convert.ToString(v), out b) && b;
        }

        void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (!IsValidRowHandle(e.RowIndex)) return;
            var col = ColumnAt(e.ColumnIndex);
            object v = e.Value;
            if (Dgv.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) v = CheckValue(col, v is bool && (bool)v);
            else if (Dgv.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn) v = ((RepositoryItemLookUpEditBase)col.ColumnEdit).GetKeyValueByDisplayText(Convert.ToString(v));
            SetListValue(rows[e.RowIndex], col, v);
            if (footer != null) footer.Invalidate();
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(e.RowIndex, col, v));
        }

        // ---------- columns ----------
        public GridColumn GetVisibleColumn(int visibleIndex) { var v = VisibleColumnsInternal(); return visibleIndex >= 0 && visibleIndex < v.Count ? v[visibleIndex] : null; }
        public GridColumnReadOnlyCollection VisibleColumns { get { return new GridColumnReadOnlyCollection(VisibleColumnsInternal()); } }
        internal List<GridColumn> VisibleColumnsInternal()
        {
            return Columns.Cast<GridColumn>().Where(c => c.VisibleIndex >= 0 && IsColumnShown(c) && !(c.GroupIndex >= 0 && !ShowGroupedColumnsInternal))
                .OrderBy(c => c.VisibleIndex).ThenBy(c => c.AbsoluteIndex).ToList();
        }
        internal virtual bool ShowGroupedColumnsInternal { get { return true; } }
        internal virtual bool IsColumnShown(GridColumn col) { return true; }

        /// <summary>Makes a visible column for every field of the data source.</summary>
        public override void PopulateColumns()
        {
            if (list == null) { Columns.Clear(); return; }
            BeginUpdate();
            Columns.Clear();
            var pds = ListBindingHelper.GetListItemProperties(list);
            int vi = 0;
            foreach (PropertyDescriptor pd in pds)
            {
                var c = Columns.AddField(pd.Name);
                c.Caption = pd.DisplayName;
                c.VisibleIndex = vi++;
            }
            columnsDirty = true;
            EndUpdate();
        }
        public void PopulateColumns(object dataSource) { PopulateColumns(); }
        public void ClearSorting() { foreach (GridColumn c in Columns) { c.sortOrder = ColumnSortOrder.None; c.sortIndex = -1; } RowsChanged(); }
        public void ClearGrouping() { foreach (GridColumn c in Columns) c.groupIndex = -1; RowsChanged(); }
        public void ClearColumnsFilter() { ActiveFilterString = null; RowsChanged(); }
        public void ClearColumnErrors() { if (Dgv != null) foreach (DataGridViewRow r in Dgv.Rows) r.ErrorText = ""; }
        public void SetColumnError(GridColumn column, string errorText) { if (Dgv != null && IsValidRowHandle(focused) && focused < Dgv.RowCount) Dgv.Rows[focused].ErrorText = errorText; }
        public bool HasColumnErrors { get { return Dgv != null && Dgv.Rows.Cast<DataGridViewRow>().Any(r => !string.IsNullOrEmpty(r.ErrorText)); } }

        internal void RowsChanged()
        {
            if (updateLock > 0 || dataLock > 0 || initLock > 0) { rowsDirty = true; return; }
            if (StartSorting != null) StartSorting(this, EventArgs.Empty);
            RebuildRows();
            UpdateSortGlyphs();
            if (EndSorting != null) EndSorting(this, EventArgs.Empty);
        }

        internal void ColumnsChanged()
        {
            if (updateLock > 0 || initLock > 0 || Dgv == null) { columnsDirty = true; return; }
            if (formatting > 0)
            {
                // Changed while a cell is styled (a RowCellStyle handler sets ColumnEdit): rebuilt after the paint.
                columnsDirty = true;
                if (!rebuildPosted && Dgv.IsHandleCreated)
                {
                    rebuildPosted = true;
                    Dgv.BeginInvoke((MethodInvoker)delegate { rebuildPosted = false; if (columnsDirty) BuildColumns(); });
                }
                return;
            }
            BuildColumns();
        }

        internal void ColumnWidthSet(GridColumn col)
        {
            int i = dgvColIndex(col);
            if (i >= 0 && Dgv.Columns[i].Width != col.Width && Dgv.Columns[i].AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) Dgv.Columns[i].Width = Math.Max(col.Width, 5);
        }

        internal void ColumnCaptionSet(GridColumn col)
        {
            int i = dgvColIndex(col);
            if (i >= 0) Dgv.Columns[i].HeaderText = HeaderText(col);
        }

        internal virtual string HeaderText(GridColumn col) { return col.GetTextCaption(); }

        /// <summary>Makes one DataGridView column per visible column, in visible order.</summary>
        void BuildColumns()
        {
            columnsDirty = false;
            if (Dgv == null) return;
            syncing = true;
            try
            {
                if (Dgv.IsCurrentCellInEditMode) Dgv.CancelEdit();
                Dgv.Rows.Clear();
                Dgv.Columns.Clear();
                dgvCols.Clear();
                shownCols.Clear();
                foreach (var col in VisibleColumnsInternal())
                {
                    DataGridViewColumn dc;
                    var pd = Prop(col.FieldName);
                    Type t = pd == null ? typeof(object) : Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                    if (col.ColumnEdit is RepositoryItemCheckEdit || (t == typeof(bool) && col.ColumnEdit == null)) dc = new DataGridViewCheckBoxColumn { ValueType = typeof(bool) };
                    else if (col.ColumnEdit is RepositoryItemPictureEdit || col.ColumnEdit is RepositoryItemImageEdit || t == typeof(Image) || t == typeof(byte[]) || t == typeof(Bitmap))
                        dc = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom, ValueType = t == typeof(object) ? typeof(Image) : t };
                    else if (col.ColumnEdit is RepositoryItemLookUpEditBase && ((RepositoryItemLookUpEditBase)col.ColumnEdit).List != null)
                    {
                        var lk = (RepositoryItemLookUpEditBase)col.ColumnEdit;
                        var cc = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing, FlatStyle = FlatStyle.Flat };
                        foreach (var r in lk.List) cc.Items.Add(Convert.ToString(RepositoryItemLookUpEditBase.Field(r, lk.DisplayMember)));
                        cc.ValueType = typeof(string);
                        dc = cc;
                    }
                    else dc = new DataGridViewTextBoxColumn { ValueType = t };
                    dc.Name = col.Name ?? col.FieldName;
                    dc.HeaderText = HeaderText(col);
                    dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    dc.Width = Math.Max(col.Width, 5);
                    if (col.MinWidth > 0) dc.MinimumWidth = col.MinWidth;
                    dc.ReadOnly = false;
                    dc.Frozen = false;
                    dc.ToolTipText = col.ToolTip;
                    if (col.AppearanceHeader.Options.UseTextOptions || col.AppearanceHeader.TextOptions.HAlignment != HorzAlignment.Default)
                        dc.HeaderCell.Style.Alignment = col.AppearanceHeader.TextOptions.ToContentAlignment(DataGridViewContentAlignment.MiddleLeft);
                    if (col.AppearanceHeader.Font != null) dc.HeaderCell.Style.Font = col.AppearanceHeader.Font;
                    dgvCols.Add(dc);
                    shownCols.Add(col);
                    Dgv.Columns.Add(dc);
                }
                ApplyOptionsCore();
                UpdateSortGlyphs();
            }
            finally { syncing = false; }
            SyncDgvRows();
            SyncDgvCurrent();
            RaiseLayout();
        }

        void UpdateSortGlyphs()
        {
            if (Dgv == null) return;
            for (int i = 0; i < shownCols.Count && i < dgvCols.Count; i++)
            {
                var o = shownCols[i].SortOrder;
                dgvCols[i].HeaderCell.SortGlyphDirection = o == ColumnSortOrder.Ascending ? SortOrder.Ascending : o == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        internal void ApplyOptions() { if (Dgv != null && !syncing) { ApplyOptionsCore(); SyncDgvCurrent(); } }
        internal virtual void ApplyOptionsCore()
        {
            Dgv.MultiSelect = OptionsSelection.MultiSelect;
            Dgv.SelectionMode = CellSelectMode && OptionsSelection.MultiSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            Dgv.ReadOnly = false;
            int lines = 1;
            for (int i = 0; i < dgvCols.Count && i < shownCols.Count; i++)
            {
                dgvCols[i].HeaderText = HeaderText(shownCols[i]);
                lines = Math.Max(lines, dgvCols[i].HeaderText.Split('\n').Length);
            }
            Dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            Dgv.ColumnHeadersHeight = lines * (Dgv.ColumnHeadersDefaultCellStyle.Font ?? Dgv.Font).Height + 8;
        }

        void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (syncing) return;
            var col = ColumnAt(e.Column.Index);
            if (col == null) return;
            col.width = e.Column.Width;
            if (ColumnWidthChanged != null) ColumnWidthChanged(this, new ColumnEventArgs(col));
            if (footer != null) footer.Invalidate();
        }

        void OnColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (syncing) return;
            var col = ColumnAt(e.Column.Index);
            if (col == null) return;
            for (int i = 0; i < dgvCols.Count; i++) shownCols[i].visibleIndex = dgvCols[i].DisplayIndex;
            if (ColumnPositionChanged != null) ColumnPositionChanged(col, EventArgs.Empty);
        }

        void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            var col = ColumnAt(e.ColumnIndex);
            if (col == null || !AllowSortInternal || col.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var next = col.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            if ((Control.ModifierKeys & Keys.Shift) == 0)
                foreach (GridColumn c in Columns) if (c != col) { c.sortOrder = ColumnSortOrder.None; c.sortIndex = -1; }
            col.sortIndex = col.SortOrder == ColumnSortOrder.None ? Columns.Cast<GridColumn>().Count(c => c.SortOrder != ColumnSortOrder.None) : col.sortIndex;
            col.sortOrder = next;
            RowsChanged();
        }
        internal virtual bool AllowSortInternal { get { return true; } }

        // ---------- drawing and events ----------
        internal virtual void FormatCell(DataGridViewCellFormattingEventArgs e, int rowHandle, GridColumn col, object value) { }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!IsValidRowHandle(e.RowIndex)) return;
            var col = ColumnAt(e.ColumnIndex);
            if (col == null) return;
            object raw = GetListValue(rows[e.RowIndex], col);
            if (Dgv.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn || Dgv.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                e.Value = DisplayText(e.RowIndex, col, raw);
                e.FormattingApplied = true;
            }
            else if (Dgv.Columns[e.ColumnIndex] is DataGridViewImageColumn && e.Value is byte[] && !IsImage((byte[])e.Value))
            {
                // Bytes that are no picture (a stored file) show an empty cell, as the real picture cell does.
                e.Value = null;
                e.FormattingApplied = true;
            }
            col.AppearanceCell.ApplyTo(e.CellStyle);
            formatting++;
            try { FormatCell(e, e.RowIndex, col, raw); }
            finally { formatting--; }
        }

        static bool IsImage(byte[] data)
        {
            try { using (var ms = new System.IO.MemoryStream(data)) using (Image.FromStream(ms)) return true; }
            catch { return false; }
        }

        internal virtual void PaintCell(DataGridViewCellPaintingEventArgs e, int rowHandle, GridColumn col) { }
        internal virtual void PaintIndicator(DataGridViewCellPaintingEventArgs e, int rowHandle) { }

        void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex < 0) PaintIndicator(e, e.RowIndex);
            else if (e.RowIndex >= 0 && e.ColumnIndex >= 0) PaintCell(e, e.RowIndex, ColumnAt(e.ColumnIndex));
        }

        internal virtual void CellClicked(DataGridViewCellMouseEventArgs e, GridColumn col) { }
        void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            CellClicked(e, e.ColumnIndex >= 0 ? ColumnAt(e.ColumnIndex) : null);
        }

        void OnScroll(object sender, ScrollEventArgs e) { if (footer != null) footer.Invalidate(); }
        void OnMouseDown(object sender, MouseEventArgs e) { RaiseMouseDown(ToGrid(e)); }
        void OnMouseUp(object sender, MouseEventArgs e) { RaiseMouseUp(ToGrid(e)); }
        void OnMouseMove(object sender, MouseEventArgs e) { RaiseMouseMove(ToGrid(e)); }
        void OnMouseWheel(object sender, MouseEventArgs e) { RaiseMouseWheel(ToGrid(e)); }
        void OnClick(object sender, EventArgs e) { RaiseClick(e is MouseEventArgs ? ToGrid((MouseEventArgs)e) : e); }
        void OnDoubleClick(object sender, EventArgs e) { RaiseDoubleClick(e is MouseEventArgs ? ToGrid((MouseEventArgs)e) : DXMouseEventArgs.GetMouseArgs(GridControl, e)); }
        void OnKeyDown(object sender, KeyEventArgs e) { RaiseKeyDown(e); }
        void OnKeyUp(object sender, KeyEventArgs e) { RaiseKeyUp(e); }
        void OnKeyPress(object sender, KeyPressEventArgs e) { RaiseKeyPress(e); }
        void OnGotFocus(object sender, EventArgs e) { RaiseGotFocus(); }
        void OnLostFocus(object sender, EventArgs e) { RaiseLostFocus(); }
        DXMouseEventArgs ToGrid(MouseEventArgs e) { return new DXMouseEventArgs(e.Button, e.Clicks, e.X + Dgv.Left, e.Y + Dgv.Top, e.Delta); }

        // ---------- footer ----------
        /// <summary>The value of a column's summary over the rows shown.</summary>
        internal object Summary(GridColumn col, GridSummaryItem item)
        {
            var field = string.IsNullOrEmpty(item.FieldName) ? col : (Columns.ColumnByFieldName(item.FieldName) ?? col);
            var values = rows.Select(i => GetListValue(i, field)).Where(v => v != null && !(v is DBNull)).ToList();
            switch (item.SummaryType)
            {
                case SummaryItemType.Count: return rows.Count;
                case SummaryItemType.Sum: return values.Sum(v => ToDecimal(v));
                case SummaryItemType.Average: return values.Count == 0 ? (object)null : values.Average(v => ToDecimal(v));
                case SummaryItemType.Min: return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).First();
                case SummaryItemType.Max: return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(CompareValues)).Last();
                case SummaryItemType.Custom:
                    if (CustomSummaryCalculate == null) return null;
                    var a = new CustomSummaryEventArgs { SummaryProcess = CustomSummaryProcess.Start, Item = item };
                    CustomSummaryCalculate(this, a);
                    for (int h = 0; h < rows.Count; h++)
                    {
                        a.SummaryProcess = CustomSummaryProcess.Calculate; a.RowHandle = h; a.FieldValue = GetListValue(rows[h], field);
                        CustomSummaryCalculate(this, a);
                    }
                    a.SummaryProcess = CustomSummaryProcess.Finalize;
                    CustomSummaryCalculate(this, a);
                    return a.TotalValue;
            }
            return null;
        }
        static decimal ToDecimal(object v) { decimal d; return decimal.TryParse(Convert.ToString(v), out d) ? d : 0m; }

        internal virtual bool FooterVisible { get { return false; } }

        void OnFooterPaint(object sender, PaintEventArgs e)
        {
            if (Dgv == null) return;
            e.Graphics.Clear(SystemColors.Control);
            for (int i = 0; i < shownCols.Count && i < dgvCols.Count; i++)
            {
                var col = shownCols[i];
                var items = col.Summary.Where(s => s.SummaryType != SummaryItemType.None).ToList();
                if (items.Count == 0) continue;
                var r = Dgv.GetColumnDisplayRectangle(dgvCols[i].Index, false);
                if (r.Width <= 0) continue;
                var texts = new List<string>();
                foreach (var s in items) { s.SummaryValue = Summary(col, s); texts.Add(s.SummaryText); }
                var box = new Rectangle(r.X, 2, r.Width, footer.Height - 4);
                ControlPaint.DrawBorder(e.Graphics, box, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                TextRenderer.DrawText(e.Graphics, string.Join(" ", texts.ToArray()), Dgv.Font, box, Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.Right | TextFormatFlags.EndEllipsis);
            }
        }

        internal void ApplyFooter()
        {
            if (footer == null) return;
            footer.Visible = FooterVisible;
            footer.Invalidate();
        }

        // ---------- layout ----------
        /// <summary>Saves each column's position, width, visibility and sort to an XML file.</summary>
        public void SaveLayoutToXml(string xmlFile) { using (var fs = new FileStream(xmlFile, FileMode.Create)) SaveLayoutToStream(fs); }
        public void SaveLayoutToStream(Stream stream)
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("XtraSerializer"));
            foreach (GridColumn c in Columns)
            {
                var el = (XmlElement)root.AppendChild(doc.CreateElement("Column"));
                el.SetAttribute("Name", c.Name ?? "");
                el.SetAttribute("FieldName", c.FieldName ?? "");
                el.SetAttribute("VisibleIndex", c.VisibleIndex.ToString());
                el.SetAttribute("Width", c.Width.ToString());
                el.SetAttribute("SortOrder", c.SortOrder.ToString());
                el.SetAttribute("SortIndex", c.SortIndex.ToString());
                el.SetAttribute("GroupIndex", c.GroupIndex.ToString());
            }
            doc.Save(stream);
        }
        public void RestoreLayoutFromXml(string xmlFile) { using (var fs = new FileStream(xmlFile, FileMode.Open, FileAccess.Read)) RestoreLayoutFromStream(fs); }
        public void RestoreLayoutFromStream(Stream stream)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            BeginUpdate();
            foreach (XmlElement el in doc.DocumentElement.GetElementsByTagName("Column"))
            {
                string name = el.GetAttribute("Name"), field = el.GetAttribute("FieldName");
                var c = (!string.IsNullOrEmpty(name) ? Columns.ColumnByName(name) : null) ?? Columns.ColumnByFieldName(field);
                if (c == null) continue;
                int n;
                if (int.TryParse(el.GetAttribute("VisibleIndex"), out n)) c.visibleIndex = n;
                if (int.TryParse(el.GetAttribute("Width"), out n)) c.width = n;
                if (int.TryParse(el.GetAttribute("SortIndex"), out n)) c.sortIndex = n;
                if (int.TryParse(el.GetAttribute("GroupIndex"), out n)) c.groupIndex = n;
                ColumnSortOrder o;
                if (Enum.TryParse(el.GetAttribute("SortOrder"), out o)) c.sortOrder = o;
            }
            columnsDirty = true;
            rowsDirty = true;
            EndUpdate();
        }

        public void BestFitColumns()
        {
            if (Dgv == null) return;
            for (int i = 0; i < dgvCols.Count; i++)
            {
                Dgv.AutoResizeColumn(dgvCols[i].Index, DataGridViewAutoSizeColumnMode.AllCells);
                shownCols[i].width = dgvCols[i].Width;
            }
        }

        public void CopyToClipboard()
        {
            var cols = VisibleColumnsInternal();
            var lines = GetSelectedRows().Select(h => string.Join("\t", cols.Select(c => GetRowCellDisplayText(h, c)).ToArray())).ToArray();
            if (lines.Length > 0) Clipboard.SetText(string.Join(Environment.NewLine, lines));
        }

        public void ExportToXls(string filePath) { Export.ToXls(this, filePath, null, false); }
        public void ExportToXls(string filePath, XtraPrinting.XlsExportOptions options) { Export.ToXls(this, filePath, options, false); }
        public void ExportToXlsx(string filePath) { Export.ToXls(this, filePath, null, true); }
        public void ExportToText(string filePath) { Export.ToText(this, filePath, "\t"); }
        public void ExportToHtml(string filePath) { Export.ToHtml(this, filePath); }

        /// <summary>Shows the rows in a plain preview window (no print engine here).</summary>
        public void ShowPrintPreview()
        {
            using (var f = new Form { Text = "Preview", Width = 800, Height = 600 })
            {
                var tb = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
                var cols = VisibleColumnsInternal();
                var lines = new List<string> { string.Join("\t", cols.Select(c => c.GetTextCaption()).ToArray()) };
                for (int h = 0; h < rows.Count; h++) lines.Add(string.Join("\t", cols.Select(c => GetRowCellDisplayText(h, c)).ToArray()));
                tb.Text = string.Join(Environment.NewLine, lines.ToArray());
                f.Controls.Add(tb);
                f.ShowDialog();
            }
        }
        public void Print() { ShowPrintPreview(); }
        public void ShowPreview() { ShowPrintPreview(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { if (bindingList != null) bindingList.ListChanged -= OnListChanged; bindingList = null; }
            base.Dispose(disposing);
        }
    }
}
