/*
 * Extends DataGridView with header-click sorting (plain click on one column, Ctrl+click adding to
 * a multi-column order), a summary row tagged by a "totalFlag" column that re-sorting keeps at the
 * bottom, a per-user XML file for column layout and last sort, row validation driven by the bound
 * DataTable and by each column's Tag array, row numbering and colouring, and a set of overrides
 * that manage the new-row slot when bound to a DataView. The Sort override writes m_ShortColumn
 * and m_Order; saveConfig persists them, and loadConfig, SortLastColumn and addSumRow read them
 * back. While the summary row is being written, issubmitEidt is false, and OnDataBindingComplete
 * does nothing until it is set back. slotRow and slotEdited are shared by
 * SetCurrentCellAddressCore, OnUserAddedRow, BeginEdit, OnCellValueChanged and OnKeyDown.
 * Configuration is read in OnCreateControl and written in Dispose and after the settings dialog
 * closes, but only once it has been read.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using WFPPublic;
using DevExpress.XtraEditors.Repository;
using wfp.classlibrary.DataGridViewEx;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Drawing;
using DataGridViewCheckBoxCell = System.Windows.Forms.DataGridViewCheckBoxCell;
using System.Text;

namespace wfp.classlibrary
{
    public partial class WFPDataGridView : DataGridView, IValidateable, IGrid
    {
        /// <summary>
        /// 存取导出菜单名
        /// </summary>
        string m_memu = "";
        /// <summary>
        /// Together with m_memu and KeysString, filled by GetMemuName and passed to
        /// UserOperationLog.WriteOperationLog when the grid exports data or logs a multi-cell
        /// Ctrl+C copy.
        /// </summary>
        string m_workTableName = "";
        public string KeysString = "";

        #region 排序
        //--排序
        /// <summary>
        /// 最近排序的列名
        /// </summary>
        public string LastOrderColumn
        {
            // Backed by m_ShortColumn, the same field the Sort override updates, saveConfig writes
            // as the "Sort" attribute and loadConfig reads back.
            get
            {
                return m_ShortColumn;
            }
            set { m_ShortColumn = value; }
        }
        /// <summary>
        /// 排序方向
        /// </summary>
        public string LastOrderDirection
        {
            // Holds a ListSortDirection name as text ("Ascending" or "Descending"). Every reader
            // compares it case-insensitively with "Descending" and treats any other value as
            // ascending.
            get { return m_Order; }
            set { m_Order = value; }
        }
        /// <summary>
        ///  添加合计行
        /// </summary>
        public bool isAddSumRow
        {
            // When true, SortSumRow keeps the totalFlag summary row last after each sort, and a
            // plain header click also sets the sort glyph on the clicked column.
            get
            {
                return isaddsum;
            }
            set
            {
                isaddsum = value;
            }
        }
        /// <summary>
        /// 列排序方向
        /// </summary>
        private ListSortDirection colsortdirection = ListSortDirection.Descending;
        /// <summary>
        /// 列排序.
        /// </summary>
        private DataGridComparer _columnSorter;
        /// <summary>
        /// When true, OnRowsRemoved, OnColumnWidthChanged and OnColumnDisplayIndexChanged skip
        /// their base calls, so handlers of those events are not raised.
        /// </summary>
        bool m_DisableEvents;
        /// <summary>
        /// DataGridView 是否可用.
        /// </summary>
        public bool DisableEvents
        {
            get
            {
                return m_DisableEvents;
            }
            set
            {
                m_DisableEvents = value;
            }
        }
        #endregion
        /// <summary>
        /// Cleared by SortSumRow and addSumRow while they rewrite totalFlag values. While it is
        /// false, OnDataBindingComplete returns before its base call, so neither the current-cell
        /// restore nor DataBindingComplete handlers run for those rewrites.
        /// </summary>
        public bool issubmitEidt = true;

        private string m_ShortColumn;
        private string m_Order;
        private bool isaddsum;
        /// <summary>
        /// Name of the column last sorted by a plain header click. The next plain click on the same
        /// name (case-insensitive) flips the direction instead of starting at Ascending.
        /// </summary>
        private string lastsortcolname;
        private int iscolformat;
        private bool isCheckAll;
        /// <summary>
        /// m_Mustable, m_Regex and m_Tips are only stored and returned by their properties.
        /// PerformValidate sets m_Descript to the DataPropertyName of the column that failed.
        /// </summary>
        private bool m_Mustable;
        private string m_Regex;
        private string m_Tips;
        private string m_Descript;
        /// <summary>
        /// The four label fields are set through properties whose setters call Utility.LayoutLabel
        /// to place the labels around the grid again.
        /// </summary>
        private Label m_Label;
        private LableLayout m_Layout;
        private bool m_AutoLayoutLable;
        private Label m_TitleLabel;

        /// <summary>
        /// 当有行被选中时产生此事件
        /// </summary>
        public event EventHandler<DataGridViewRowCheckdEventArgs> OnRowChecked;

        /// <summary>
        /// 自定义行选择事件参数
        /// </summary>
        public class DataGridViewRowCheckdEventArgs : EventArgs
        {
            private bool m_Checked;
            private int m_RowIndex;
            private int m_ColIndex;
            private DataView m_DataView;

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="value"></param>
            /// <param name="colIndex"></param>
            /// <param name="rowIndex"></param>
            /// <param name="dv"></param>
            public DataGridViewRowCheckdEventArgs(bool value, int colIndex, int rowIndex, DataView dv)
            {
                // The DataView is whatever DataSource holds when cast with "as", so it is null
                // when the grid is bound to anything other than a DataView.
                m_Checked = value;
                m_RowIndex = rowIndex;
                m_ColIndex = colIndex;
                m_DataView = dv;
            }
            /// <summary>
            /// 选中的列
            /// </summary>
            public int ColIndex
            {
                get { return m_ColIndex; }
                set { m_ColIndex = value; }
            }
            /// <summary>
            /// 行号
            /// </summary>
            public int RowIndex
            {
                get { return m_RowIndex; }
                set { m_RowIndex = value; }
            }
            /// <summary>
            /// 当前行
            /// </summary>
            public DataView DataView
            {
                get { return m_DataView; }
                set { m_DataView = value; }
            }
            /// <summary>
            /// 选中状态
            /// </summary>
            public bool Checked
            {
                get { return m_Checked; }
                set { m_Checked = value; }
            }

        }
        /// <summary>
        /// wfpDataGridView构造类
        /// </summary>
        public WFPDataGridView()
        {
            // Builds the context menu and the save dialog. The export submenu only gets its items
            // and the Opening handler once AddOutMenu is called.
            InitializeComponent();

            // With this flag false, saveConfig returns without writing, so a grid disposed before
            // OnCreateControl ran loadConfig does not overwrite the stored layout.
            m_LoadedConfig = false;
            this.BackgroundColor = Color.Gainsboro;
            this.GridColor = Color.Gainsboro;

            this.AllowUserToOrderColumns = true;
            // The new-row slot is off by default. NewRowIndex is then -1, and the slot handling in
            // SetCurrentCellAddressCore and OnUserAddedRow only comes into play when a caller
            // turns AllowUserToAddRows on.
            this.AllowUserToAddRows = false;

            // The comparer holds the Ctrl+click list of sort columns and their directions.
            // sortByMultColumns and SortInfo_Cols read that list.
            _columnSorter = new DataGridComparer(this);
            m_HideColumns = new List<string>();
            // Captions are keyed by column Name and read with the indexer during header sorting. A
            // column with no entry throws KeyNotFoundException there, and the surrounding catch
            // then ends that click's processing early.
            m_Captions = new Dictionary<string, string>();
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            MouseEventArgs _e = e;
            // Ctrl chooses the mode. Without it, the clicked column replaces every existing sort;
            // with it, the column is added to or changed in the comparer's multi-column list.
            bool ctrlPressed = ((Control.ModifierKeys & Keys.Control) == Keys.Control);
            if (!ctrlPressed)
            {
                // Clears the comparer list and then resets every header to its stored caption,
                // which removes the "∧(n)"/"∨(n)" marks that sortByMultColumns appends. Any
                // exception in this branch is swallowed.
                try
                {
                    // 清除已有的所有排序关系
                    _columnSorter.ReMoveAll();
                    // 清除标头上的排序图表
                    for (int i = 0; i < this.Columns.Count; i++)
                    {
                        this.Columns[i].HeaderText = m_Captions[this.Columns[i].Name];
                    }
                    ListSortDirection sortdir;
                    // Example: the first click on Price gives Ascending, a second click on Price
                    // gives Descending, a click on Qty starts Ascending again. lastsortcolname
                    // starts null, so the very first click always compares unequal.
                    if (string.Compare(lastsortcolname, this.Columns[e.ColumnIndex].Name, true) == 0)
                    {
                        sortdir = (colsortdirection == ListSortDirection.Descending) ?
                                    ListSortDirection.Ascending : ListSortDirection.Descending;
                    }
                    else
                    {
                        sortdir = ListSortDirection.Ascending;
                    }

                    // sortByMultColumns sets every column to NotSortable, and DataGridView.Sort
                    // with a column argument rejects NotSortable columns. The clicked column is
                    // therefore switched to Programmatic before sorting.
                    this.Columns[e.ColumnIndex].SortMode = DataGridViewColumnSortMode.Programmatic;
                    // Goes through the Sort override, which records the column and direction and
                    // then calls SortSumRow.
                    this.Sort(this.Columns[e.ColumnIndex], sortdir);

                    colsortdirection = sortdir;
                    lastsortcolname = this.Columns[e.ColumnIndex].Name;

                    if (this.Rows.Count > 0)
                    {
                        // With Programmatic sort mode the grid draws no glyph by itself. Here the
                        // glyph is set only when summary rows are enabled and the grid has rows.
                        if (isaddsum)
                        {
                            this.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection =
                                (sortdir == ListSortDirection.Descending) ? SortOrder.Descending : SortOrder.Ascending;
                        }
                    }

                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    if (_e.Button == MouseButtons.Left)
                    {
                        // Passes the pressed button as the text "Left" or "Right". The comparer
                        // then updates its column list, sortByMultColumns applies that list to the
                        // data source, and SortSumRow moves the summary row back to the end.
                        // Failures are swallowed.
                        this._columnSorter.SetSortColumn(e.ColumnIndex, Control.ModifierKeys, "Left");
                    }
                    else
                    {
                        this._columnSorter.SetSortColumn(e.ColumnIndex, Control.ModifierKeys, "Right");
                    }
                    sortByMultColumns();
                    SortSumRow();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 排序合计行到最后
        /// </summary>
        public void SortSumRow()
        {
            // Does nothing on an empty grid or when summary rows are off. Otherwise it expects
            // DataSource to be a DataView, because it reads dv.Table directly.
            if (this.Rows.Count > 0)
            {
                if (isaddsum)
                {
                    DataView dv = this.DataSource as DataView;
                    DataTable dt = dv.Table;
                    // A table without totalFlag has never had addSumRow run on it, so there is no
                    // summary row to move.
                    if (!dt.Columns.Contains("totalFlag"))
                    {
                        return;
                    }
                    //这句需要特别注意:数据绑定完数据一定要解绑，否则修改DataTable的值会导致issubmitEidt会被改写
                    issubmitEidt = false;
                    if (!dt.ExtendedProperties.Contains("issubmitEidt"))
                    {
                        dt.ExtendedProperties.Add("issubmitEidt", 0);
                    }
                    // Numbers the rows by their current display position, from Count down to 1,
                    // and skips only the row holding -1. Example with 4 rows and the sum row at
                    // index 1: row 0 gets 4, row 1 keeps -1, row 2 gets 2, row 3 gets 1. Sorting
                    // totalFlag descending then gives rows 0, 2, 3 in their current order, with
                    // the sum row last.
                    int rankOrder = this.Rows.Count;
                    for (int i = 0; i < this.Rows.Count; i++)
                    {

                        DataGridViewRow dgvr = this.Rows[i];
                        DataRowView drv = (DataRowView)dgvr.DataBoundItem;
                        if (drv != null)
                        {
                            DataRow dr = drv.Row;
                            // DBNull.ToString() is empty, so new rows are caught by the first
                            // test, and the short-circuit keeps the (int) cast from running on
                            // DBNull.
                            if (string.IsNullOrEmpty(dr["totalFlag"].ToString()) || (int)dr["totalFlag"] != -1)
                            {
                                dr.BeginEdit();
                                dr["totalFlag"] = rankOrder;
                                dr.EndEdit();
                                // AcceptChanges returns the row to Unchanged, so the rank numbers
                                // do not show up as user edits in the row state.
                                dr.AcceptChanges();
                            }
                        }
                        rankOrder--;
                    }
                    issubmitEidt = true;
                    if (dt.ExtendedProperties.Contains("issubmitEidt"))
                    {
                        dt.ExtendedProperties.Remove("issubmitEidt");
                    }
                    // The Sort override neither records totalFlag as the user's sort column nor
                    // calls SortSumRow again for it, so this call does not recurse and
                    // LastOrderColumn keeps the user's choice.
                    Sort(this.Columns["totalFlag"], ListSortDirection.Descending);
                }
            }
        }

        private void sortByMultColumns()
        {
            // for multicolumn sort, we create a sort string
            // such as this: "Artist ASC, Album DESC"
            List<DataGridComparer.SortColDefn> list = this._columnSorter.SortOrderDescription;

            // create the sort string
            System.Text.StringBuilder sort = new System.Text.StringBuilder();
            // Example: a list of [Price ascending, Qty descending] gives the headers "Price∧(1)"
            // and "Qty∨(2)" and the sort string "Price ASC,Qty DESC". There is no space after the
            // comma.
            int sn = 0;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                // Every column becomes NotSortable, so the base grid does not also sort on a
                // header click. The plain-click branch switches the clicked column back to
                // Programmatic when it is needed.
                this.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                this.Columns[i].HeaderText = m_Captions[this.Columns[i].Name];
            }

            foreach (DataGridComparer.SortColDefn defn in list)
            {
                sn++;
                this.Columns[defn.colNum].HeaderText = string.Format("{0}{1}({2})", m_Captions[defn.column.Name], defn.ascending ? "∧" : "∨", sn);
                sort.Append(defn.column.Name).Append(defn.ascending ? " ASC" : " DESC").Append(",");
            }
            // Removes the trailing comma. An empty list leaves the string empty, which clears the
            // DataView's sort.
            if (sort.Length > 1)
            {
                sort.Remove(sort.Length - 1, 1);
            }
            // A DataView is sorted in place and assigned back. A DataTable is replaced by a sorted
            // copy from ToTable, so from then on the grid is bound to a new table, and references
            // held elsewhere to the old table no longer see edits made in the grid. Any other
            // source type only gets the header marks.
            if (this.DataSource.GetType() == typeof(DataView))
            {
                DataView dv = (DataView)this.DataSource;
                dv.Sort = sort.ToString();
                this.DataSource = dv;
            }
            else if (this.DataSource.GetType() == typeof(DataTable))
            {
                DataTable dt = (DataTable)this.DataSource;
                if (dt == null)
                {
                    return;
                }

                DataView dv = new DataView(dt);
                dv.Sort = sort.ToString();
                DataTable dt1 = dv.ToTable();
                this.DataSource = dt1;
            }
        }

        /// <summary>
        /// 是否自动显示格式
        /// </summary>
        public int isColFormat
        {
            get
            {
                return iscolformat;
            }
            set
            {
                iscolformat = value;
            }
        }

        /// <summary>
        /// 返回排序状态，0字段名，1排序方向，2字段位置
        /// </summary>
        /// <returns></returns>
        public string[,] SortInfo_Cols()
        {
            // Returns a 1×3 array of comma-joined lists in sort order: names, directions and
            // column indexes. Example: "Price,Qty", "ASC,DESC", "3,5". An empty sort list gives
            // three empty strings.
            List<DataGridComparer.SortColDefn> list = this._columnSorter.SortOrderDescription;
            int colCount = list.Count;


            string[,] result = new string[1, 3];

            StringBuilder s1 = new StringBuilder();
            StringBuilder s2 = new StringBuilder();
            StringBuilder s3 = new StringBuilder();

            foreach (DataGridComparer.SortColDefn defn in list)
            {
                s1.Append(defn.column.Name).Append(",");
                s2.Append(defn.ascending ? "ASC" : "DESC").Append(",");
                s3.Append(defn.colNum.ToString()).Append(",");
            }

            if (s1.Length > 1) s1.Remove(s1.Length - 1, 1);
            if (s2.Length > 1) s2.Remove(s2.Length - 1, 1);
            if (s3.Length > 1) s3.Remove(s3.Length - 1, 1);

            result[0, 0] = s1.ToString();
            result[0, 1] = s2.ToString();
            result[0, 2] = s3.ToString();

            return result;
        }

        /// <summary>
        /// 获取或设置进行排序时要跟踪的列数。
        /// </summary>
        public int MaxSortColumns
        {
            get
            {
                return this._columnSorter.MaxSortColumns;
            }

            set
            {
                // Zero means no limit, as the exception text says. Negative values are rejected
                // before they reach the comparer.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(
                            "MaxSortColumns must be >= 0, set to 0 for no limit");
                }
                this._columnSorter.MaxSortColumns = value;
            }
        }
        #region"选中行"
        public bool IsCheckingAll
        {
            get
            {
                return isCheckAll;
            }
            set
            {
                isCheckAll = value;
            }
        }
        #endregion

        #region"取消行高亮"
        /// <summary>
        /// 当前选中列
        /// </summary>
        public int CurrentCellColIndex
        {
            // Backed by m_ColIndex, which RememberCurrentCell fills and OnDataBindingComplete uses
            // after a Reset to put the current cell back.
            get
            {
                return m_ColIndex;
            }
            set
            {
                m_ColIndex = value;
            }
        }

        /// <summary>
        /// 设置当前单元格
        /// </summary>
        /// <param name="colIndex"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>

        public bool SetCurrentCell(int colIndex, int rowIndex)
        {

            // Returns false only when an index is out of range. It returns true even when the cell
            // is hidden or already current and nothing changes.
            if (colIndex <= -1 || colIndex >= Columns.Count ||
                rowIndex <= -1 || rowIndex >= Rows.Count) return false;
            DataGridViewCell cell = this[colIndex, rowIndex];
            if (cell.Visible == true)
            {
                if (cell != this.CurrentCell)
                {
                    // Goes through the overridden SetCurrentCellAddressCore, so the new-row slot
                    // rules apply. The selection is cleared only if the move succeeded, then the
                    // current cell is selected, leaving just that one cell highlighted.
                    bool sucess = SetCurrentCellAddressCore(colIndex, rowIndex, false, false, false);
                    if (sucess)
                    {
                        this.ClearSelection();
                    }
                    if (this.CurrentCell != null)
                    {
                        this.CurrentCell.Selected = true;
                    }
                    ensureRowVisible(rowIndex);
                }
            }
            return true;
        }

        protected override void OnSorted(EventArgs e)
        {
            foreach (DataGridViewRow item in this.Rows)
            {
                // Clearing Tag makes OnRowPrePaint colour each row again, because after a sort the
                // rows sit at different indexes and the alternating colour depends on the index.
                item.Tag = null;
            }
            base.OnSorted(e);
        }


        private void ensureRowVisible(int rowIndex)
        {
            // The visible window is [first, first + displayed). Example: first 10 and 5 rows shown
            // gives lastRow 15; asking for row 17 sets first to 17 - 5 + 1 = 13 so rows 13 to 17
            // show, and asking for row 3 sets first to 3. The new-row slot does not count as a
            // data row here. With no scrolling row (-1) nothing changes.
            int firstRow = this.FirstDisplayedScrollingRowIndex;
            int displayedCount = this.DisplayedRowCount(true);
            if (this.AllowUserToAddRows)
                displayedCount = this.DisplayedRowCount(true) - 1;
            int lastRow = this.FirstDisplayedScrollingRowIndex + displayedCount;
            if (firstRow < 0 || lastRow < 0)
                return;
            if (rowIndex < firstRow)
                this.FirstDisplayedScrollingRowIndex = rowIndex;
            else if (rowIndex >= lastRow)
                this.FirstDisplayedScrollingRowIndex = rowIndex - displayedCount + 1;
        }
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // A move above the row being added (the view's last, by the add button or the slot) ends that add first, as
            // .NET does: the slot's row untouched is dropped, else the row is saved. Mono saves it during the move, and
            // the rows it rebuilds for the sorted view then fail the move.
            DataView view = ViewSource;
            // Only the view's last row is checked, and it matters only while its IsNew is true,
            // meaning it is still being added.
            DataRowView adding = view != null && view.Count > 0 ? view[view.Count - 1] : null;
            // A move onto the slot below the slot's own row being added (Enter, Down) left the slot current without a
            // row, and what was typed there reached none. .NET's new row is the slot itself: left untouched, the row
            // stays current (the move is refused); edited, the slot adds the next row, which saves it.
            if (adding != null && adding.IsNew && slotRow != null && slotRow.Row == adding.Row && rowIndex == NewRowIndex)
            {
                // Returning false refuses the move, so the untouched slot row stays current, as
                // described above.
                if (!slotEdited && !IsCurrentCellInEditMode) return false;
                slotRow = null;
            }
            // EndEdit has to commit the grid's open cell edit before the row's add can be ended.
            // If that commit fails, the add stays open and the move goes ahead unchanged.
            if (adding != null && adding.IsNew && rowIndex >= 0 && rowIndex < view.Count - 1 && EndEdit())
            {
                // The target row is captured before the add is ended, because ending it can
                // re-sort the view and shift indexes. The search below then finds that row's new
                // position.
                DataRow target = view[rowIndex].Row;
                if (slotRow != null && slotRow.Row == adding.Row && !slotEdited)
                    adding.CancelEdit();
                else
                    adding.EndEdit();
                slotRow = null;
                for (rowIndex = 0; rowIndex < view.Count && view[rowIndex].Row != target; rowIndex++) ;
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }
        // Under Mono a list item being added moves the grid to it before the grid shows a row for it, which lands on
        // the new-row slot: the item is there already, so none is added. The grid's own add for the slot commits the
        // row being added when the move comes back to the slot (an empty row, then key 0 twice), so the slot adds its
        // row the way the add button does (FormWork addNewRowAndEdit): through the view, then made the current row.
        // A slot row no longer being added (the Delete key removes it through the list) is let go at the move its
        // removal makes; kept, it stopped every later add of the slot.
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            // The event argument is never read, which is why BeginEdit can pass null.
            if (slotRow != null && slotRow.Row.RowState == DataRowState.Detached) { if (!slotRow.IsNew) slotRow = null; return; }
            // If the view already has an item at the slot's index, it has a row there and none is
            // added.
            if (ViewSource.Count > NewRowIndex) return;
            int column = CurrentCellAddress.X;
            slotRow = ViewSource.AddNew();
            slotEdited = false;
            // The view's new item shows at the row just above the slot. The move there keeps the
            // column the user was in.
            SetCurrentCellAddressCore(column, NewRowIndex - 1, true, false, false);
        }
        // The slot gets its row at the move onto it. Left current without one (Escape or the Delete key took its row),
        // it took an edit whose value reached no row; as on .NET, typing into the slot starts a new row.
        public override bool BeginEdit(bool selectAll)
        {
            if (CurrentCell != null && CurrentCell.RowIndex == NewRowIndex) OnUserAddedRow(null);
            return base.BeginEdit(selectAll);
        }
        // The slot's row while it is being added, and whether a cell of it was changed since.
        private DataRowView slotRow;
        private bool slotEdited;

        /// <summary>
        /// 当前选中行
        /// </summary>
        public int CurrentCellRowIndex
        {
            // Backed by m_RowIndex. SetCurrent writes it directly when the target cell is hidden,
            // so a later Reset restore can still use the row.
            get
            {
                return m_RowIndex;
            }
            set
            {
                m_RowIndex = value;
            }
        }
        private int m_ColIndex;
        private int m_RowIndex;
        public int FocusRowIndex;


        /// <summary>
        /// 记录选中的行
        /// </summary>
        public void RememberCurrentCell()
        {
            // Call this before rebinding. On the next Reset, OnDataBindingComplete moves to the
            // remembered cell if it is still in range and visible. A value of -1 means there is
            // nothing to restore.
            if (this.CurrentCell != null)
            {
                this.m_ColIndex = this.CurrentCell.ColumnIndex;
                this.m_RowIndex = this.CurrentCell.RowIndex;
                this.FocusRowIndex = this.CurrentCell.RowIndex;
            }
            else
            {
                this.m_ColIndex = -1;
                this.m_RowIndex = -1;
                this.FocusRowIndex = -1;
            }
        }
        #endregion

        /// <summary>
        /// 焦点转移模式
        /// </summary>
        private string ComplateFocuse_Ctrl;
        public string ComplateFocuseCtrl
        {
            get
            {
                return ComplateFocuse_Ctrl;
            }
            set
            {
                ComplateFocuse_Ctrl = value;
            }
        }
        #region"控件加自动验证失去焦点验证"
        private void ensureReadValue(WFPDataGridView DG_This)
        {
            // Runs after each cell edit (OnCellEndEdit). It walks every control on the owning
            // form, at any depth, and calls ReadValue on each binding, so other controls bound to
            // the same data show the value just committed from the grid. Nothing happens when the
            // grid is not on a form.
            Form f = FindForm();

            if (f == null) return;

            foreach (Control item in f.Controls)
            {
                ensureReadValue(item);

            }

        }

        private static void ensureReadValue(Control item)
        {
            for (int j = 0; j < item.DataBindings.Count; j++)
            {
                item.DataBindings[j].ReadValue();

            }
            foreach (Control subitem in item.Controls)
            {
                ensureReadValue(subitem);
            }
        }
        #endregion

        #region"对齐打印"


        /// <summary>
        /// 获取指定单元格的值
        /// </summary>
        /// <param name="row">单元格所在的行</param>
        /// <param name="colName">单元格所在的列的名称</param>
        /// <returns></returns>
        private object getCellValue(DataGridViewRow row, string colName)
        {
            // Looks the column up by name and returns null when it is missing. Row painting uses
            // this for the optional WFPCOLOR column.
            DataGridViewColumn col = this.Columns[colName];
            if (col != null)
            {
                return row.Cells[col.Index].Value;
            }
            return null;
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            // The return comes before the base call, so DataBindingComplete handlers also miss
            // bindings that happen while the summary row is being written.
            if (!issubmitEidt) return;
            base.OnDataBindingComplete(e);

            int count;
            DataGridViewCell current;
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    count = this.Rows.Count;
                    if (AllowUserToAddRows) count--;

                    this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
                    if (m_ColIndex > -1 && m_ColIndex < Columns.Count &&
                        m_RowIndex > -1 && m_RowIndex < Rows.Count)
                    {
                        // The remembered row cannot be the empty new-row slot, so it moves up one.
                        // Example: 5 data rows with the slot at index 5 and a remembered index of
                        // 5 gives 4.
                        if (m_RowIndex == NewRowIndex)
                            m_RowIndex--;
                        if (m_RowIndex != -1 && m_ColIndex != -1)
                        {
                            current = this[m_ColIndex, m_RowIndex];
                            if (current.Visible == true)
                            {
                                SetCurrentCell(m_ColIndex, m_RowIndex);
                            }
                        }
                    }
                    break;
                case ListChangedType.ItemDeleted:
                    break;

                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    // Moved or changed items may now sit at different indexes, so row Tags are
                    // cleared to make row colours be worked out again.
                    foreach (DataGridViewRow dgvr in this.Rows)
                    {
                        dgvr.Tag = null;
                    }
                    break;
            }
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            // Uses CurrentCell, which the click has made the clicked cell. The value is read
            // before CommitEdit, so the event reports its inverse, the new state. Example: an
            // unchecked box is clicked and Checked is true. GetBoolValue falls back to false.
            DataGridViewCheckBoxCell cell = CurrentCell as DataGridViewCheckBoxCell;
            if (cell != null && !cell.ReadOnly)
            {
                bool value = Utility.GetBoolValue(cell.Value, false);

                this.CommitEdit(DataGridViewDataErrorContexts.Commit);

                DataGridViewRowCheckdEventArgs arg = new DataGridViewRowCheckdEventArgs(!value, e.ColumnIndex, e.RowIndex, this.DataSource as DataView);
                // The handler is copied to a local before the null test, so one that unsubscribes
                // in between cannot be called as null.
                EventHandler<DataGridViewRowCheckdEventArgs> handler = OnRowChecked;
                if (handler != null)
                {
                    handler(this, arg);
                }
            }

        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e);
            if (e.ColumnIndex > -1 && e.RowIndex > -1)
            {
                // Code cells enter edit mode on the first mouse down. Their TextEdit is copied
                // from the column each time, so the cell uses whatever editor the column holds at
                // that moment.
                DataGridViewCodeCell cell = this[e.ColumnIndex, e.RowIndex] as DataGridViewCodeCell;
                if (cell != null && !cell.ReadOnly)
                {
                    DataGridViewCodeColumn col = this.Columns[e.ColumnIndex] as DataGridViewCodeColumn;
                    if (col != null)
                    {
                        cell.TextEdit = col.TextEdit;
                    }

                    this.CurrentCell = cell;
                    this.BeginEdit(true);
                }
            }
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            if (!m_DisableEvents)
            {
                base.OnRowsRemoved(e);
            }
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            if (!m_DisableEvents)
            {
                base.OnColumnWidthChanged(e);
            }
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            if (!m_DisableEvents)
            {
                base.OnColumnDisplayIndexChanged(e);
            }
        }
        /// <summary>
        /// 键盘
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            // Ctrl+C copies the text form of the selected cells. An operation log entry is written
            // only when more than one cell is selected.
            if (e.Control && e.KeyCode == Keys.C)
            {
                DataObject clip = this.GetClipboardContent();
                string data = (clip != null && clip.GetData(DataFormats.Text) != null) ? clip.GetData(DataFormats.Text).ToString() : null;
                if (!string.IsNullOrEmpty(data))
                {
                    Clipboard.SetText(data);
                }
                e.Handled = true;
                DataGridViewSelectedColumnCollection columnSelect = this.SelectedColumns;
                if (this.SelectedCells.Count > 1)
                {
                    DataGridViewSelectedCellCollection dgvcsCol = this.SelectedCells;
                    // Collects each distinct column index once. Example: cells in columns 2, 2 and
                    // 4 give [2, 4], and the log text is three spaces followed by "NameA,NameB,".
                    // Names come from the bound table, using the grid column index as the table
                    // column index, so this needs a DataView source.
                    string colName = "   ";

                    List<int> iclon = new List<int>();
                    for (int i = 0; i < dgvcsCol.Count; i++)
                    {
                        bool isColn = false;
                        if (iclon != null)
                        {
                            for (int ii = 0; ii < iclon.Count; ii++)
                            {
                                if (iclon[ii] == dgvcsCol[i].ColumnIndex)
                                {
                                    isColn = true;
                                    break;
                                }
                                else
                                {
                                    isColn = false;
                                }
                            }
                        }
                        if (!isColn)
                        {
                            iclon.Add(dgvcsCol[i].ColumnIndex);
                        }
                    }
                    for (int i = 0; i < iclon.Count; i++)
                    {
                        colName = colName + this.ViewSource.Table.Columns[iclon[i]].ColumnName + ",";
                    }
                    UserOperationLog.WriteOperationLog(m_memu, m_workTableName, "Ctrl+C复制", this.SelectedCells.Count, this.KeysString, colName);

                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (this.CurrentRow != null)
                {
                    DataRowView drv = this.CurrentRow.DataBoundItem as DataRowView;
                    if (drv != null)
                    {
                        // A Detached row was added but never committed to the table, and Escape
                        // drops it from the grid: through its DataRowView, as .NET's Rows.Remove does for a
                        // bound row (Mono's takes out the grid's row only: the row stayed in the view, the
                        // new-row slot stood for it and a second Escape, removing the slot, ended the program).
                        // It goes as the slot's row, so the move onto the slot then adds none in its place.
                        if (drv.Row.RowState == DataRowState.Detached) // new row
                        {
                            slotRow = drv;
                            drv.Delete();
                            slotRow = null;
                        }
                    }
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // Exceptions thrown by the base while rebinding to a new binding context are
            // discarded.
            try
            {
                base.OnBindingContextChanged(e);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 排序表格
        /// </summary>
        public void SortLastColumn()
        {
            // Applies the remembered sort again. Both the column and the direction must be set,
            // and the column must exist.
            if (string.IsNullOrEmpty(m_ShortColumn))
            {
                return;
            }
            if (string.IsNullOrEmpty(m_Order))
            {
                return;
            }

            if (Columns.Contains(m_ShortColumn))
            {
                try
                {
                    // Only a case-insensitive "Descending" sorts descending. Any other stored text
                    // sorts ascending. Exceptions from Sort are swallowed.
                    if (string.Compare(m_Order, ListSortDirection.Descending.ToString(), true) == 0)
                    {
                        this.Sort(Columns[m_ShortColumn], ListSortDirection.Descending);
                        Columns[m_ShortColumn].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Descending;
                    }
                    else
                    {
                        if (Columns[m_ShortColumn].SortMode == DataGridViewColumnSortMode.NotSortable)
                        {
                            Columns[m_ShortColumn].SortMode = DataGridViewColumnSortMode.Automatic;
                        }
                        this.Sort(Columns[m_ShortColumn], ListSortDirection.Ascending);
                        Columns[m_ShortColumn].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending;
                    }
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// DataGridView排序重写
        /// </summary>
        /// <param name="dataGridViewColumn"></param>
        /// <param name="direction"></param>
        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            // A null column is ignored.
            if (dataGridViewColumn == null)
            {
                return;
            }
            // totalFlag is left out, so LastOrderColumn and the saved configuration keep the
            // column the user sorted by rather than the helper column.
            if (string.Compare(dataGridViewColumn.Name, "totalFlag", true) != 0)
            {
                if (string.Compare(this.m_ShortColumn, dataGridViewColumn.Name, true) != 0)
                {
                    m_ShortColumn = dataGridViewColumn.Name;
                }
                if (string.Compare(m_Order, direction.ToString(), true) != 0)
                {
                    m_Order = direction.ToString();
                }
            }
            base.Sort(dataGridViewColumn, direction);
            if (string.Compare(dataGridViewColumn.Name, "totalFlag", true) != 0)
            {
                // After every user sort, SortSumRow renumbers the rows in their newly sorted order
                // and sorts totalFlag descending. That reproduces the order just made, with the -1
                // summary row moved last.
                SortSumRow();
            }
        }


        /// <summary>
        /// 添加合计行
        /// </summary>
        /// <returns></returns>
        public bool addSumRow()
        {

            // add new column 

            DataView dv1 = (DataView)this.DataSource;
            // Expects DataSource to be a DataView, because of the direct cast. An empty table adds
            // no summary row and returns false.
            DataTable dt = dv1.Table;

            if (dt.Rows.Count <= 0)
            {
                return false;
            }

            if (!dt.Columns.Contains("totalFlag"))
            {
                // Adds totalFlag the first time. Data rows get rank numbers from SortSumRow, and
                // the summary row is marked with -1.
                dt.Columns.Add("totalFlag", typeof(int));
            }

            int rankOrder = dv1.Count;
            rankOrder += 1;

            int colNumbers = dt.Columns.Count;

            //这句需要特别注意:数据绑定完数据一定要解绑，否则修改DataTable的值会导致issubmitEidt会被改写
            if (!dt.ExtendedProperties.Contains("issubmitEidt"))
            {
                dt.ExtendedProperties.Add("issubmitEidt", 0);
            }
            issubmitEidt = false;
            // Reuses an existing summary row (totalFlag = -1) so that calling this again
            // recalculates it in place instead of adding a second one.
            DataRow[] drs = dt.Select("totalFlag=-1");
            DataRow drt = dv1.Table.NewRow();
            if (drs.Length > 0)
            {

                drt = drs[0];
            }
            else
            {
                drt = dv1.Table.NewRow();
            }

            //保持第一列排序
            if (!string.IsNullOrEmpty(m_ShortColumn) && this.Columns.Contains(m_ShortColumn))
            {
                // Sorts by the remembered column first. Through the Sort override, SortSumRow now
                // finds totalFlag and numbers the rows.
                if (string.Compare(m_Order, ListSortDirection.Descending.ToString(), true) == 0)
                {
                    Sort(Columns[m_ShortColumn], ListSortDirection.Descending);
                }
                else
                {
                    Sort(Columns[m_ShortColumn], ListSortDirection.Ascending);
                }
            }
            // Sums are taken from a snapshot of the view. The filter "isnull(totalFlag,0)<>-1"
            // leaves out the summary row itself, so repeated calls do not count an old total
            // again.
            DataTable dt1 = dv1.ToTable();
            //计算合计行
            string firstColName = "";
            issubmitEidt = false;
            if (!drt.Table.ExtendedProperties.Contains("issubmitEidt"))
            {
                drt.Table.ExtendedProperties.Add("issubmitEidt", 0);
            }
            StringBuilder sb = new StringBuilder();
            foreach (DataColumn dc in dt1.Columns)
            {
                try
                {

                    // Skips id columns and columns whose names end in 率, 单价, 报价, 进货价, 销售价, 市场价,
                    // 成本价 or 排序. The LastIndexOf test checks that the name ends with the text.
                    // Example: "毛利率" ends in 率 and is skipped, so a new summary row leaves it
                    // DBNull and a reused one keeps its old value.
                    if (string.Compare(dc.ColumnName, "objid", true) == 0
                        || string.Compare(dc.ColumnName, "Parentid", true) == 0
                        || string.Compare(dc.ColumnName, "objorder", true) == 0
                        || (dc.ColumnName.LastIndexOf("率") >= 0 && dc.ColumnName.LastIndexOf("率") == (dc.ColumnName.Length - 1))
                        || (dc.ColumnName.LastIndexOf("单价") >= 0 && dc.ColumnName.LastIndexOf("单价") == (dc.ColumnName.Length - 2))
                        || (dc.ColumnName.LastIndexOf("报价") >= 0 && dc.ColumnName.LastIndexOf("报价") == (dc.ColumnName.Length - 2))
                        || (dc.ColumnName.LastIndexOf("进货价") >= 0 && dc.ColumnName.LastIndexOf("进货价") == (dc.ColumnName.Length - 3))
                        || (dc.ColumnName.LastIndexOf("销售价") >= 0 && dc.ColumnName.LastIndexOf("销售价") == (dc.ColumnName.Length - 3))
                        || (dc.ColumnName.LastIndexOf("市场价") >= 0 && dc.ColumnName.LastIndexOf("市场价") == (dc.ColumnName.Length - 3))
                        || (dc.ColumnName.LastIndexOf("成本价") >= 0 && dc.ColumnName.LastIndexOf("成本价") == (dc.ColumnName.Length - 3))
                        || (dc.ColumnName.LastIndexOf("排序") >= 0 && dc.ColumnName.LastIndexOf("排序") == (dc.ColumnName.Length - 2))
                        )
                    {
                        continue;
                    }
                    string tablename = dc.ColumnName;
                    // Branch order: the first string column gets the label "总计". totalFlag is int,
                    // but its branch comes before the value-type branch, so it gets -1 instead of
                    // a sum. bool columns get false, other value types except DateTime get Compute
                    // sums, DateTime gets MinValue, and remaining reference types are left alone.
                    if (firstColName == "" && dc.DataType.Name.ToUpper().IndexOf("STRING") >= 0)
                    {
                        firstColName = dc.ColumnName;
                        drt[dc.ColumnName] = "总计";
                    }
                    else if (string.Compare(dc.ColumnName, "totalFlag", true) == 0)
                    {
                        drt[dc.ColumnName] = -1;
                    }
                    else if (dc.DataType.Equals(typeof(bool)))
                    {
                        drt[dc.ColumnName] = false;
                    }
                    else if (dc.DataType.IsValueType && dc.DataType.Name != "DateTime")
                    {
                        drt[dc.ColumnName] = dt1.Compute("sum([" + dc.ColumnName + "])", "isnull(totalFlag,0)<>-1");
                    }
                    else if (dc.DataType.Name == "DateTime")
                    {
                        drt[dc.ColumnName] = System.DateTime.MinValue;
                    }

                }
                catch (Exception ex)
                {
                    // A failed sum (overflow or unsupported type) stores 0, adds the column name
                    // in 【】 to one combined message and writes an error log entry.
                    drt[dc.ColumnName] = 0;
                    sb.Append(string.Format("【{0}】", dt.Columns[dc.ColumnName].ColumnName));
                    error.WriteErrLog(string.Format("{2}{0}列合计计算失败:\r\n{1}", dt.Columns[dc.ColumnName].ColumnName, ex.Message, this.Name), "addSubRow");
                }
            }

            if (sb.Length > 0)
            {
                IOctrl.MsgShow(string.Format("{0}数据超出系统要求的范围，合计计算失败！", sb), "合计计算");
            }

            if (!string.IsNullOrEmpty(m_ShortColumn) && this.Columns.Contains(m_ShortColumn))
            {
                if (string.Compare(m_Order, ListSortDirection.Descending.ToString(), true) == 0)
                {
                    Columns[m_ShortColumn].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    Columns[m_ShortColumn].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Ascending;
                }
            }

            // Only a new (Detached) summary row is added to the table. A reused one is already in
            // it.
            if (drt.RowState == DataRowState.Detached)
            {
                dt.Rows.Add(drt);
            }
            // The current cell is restored by its coordinates after AcceptChanges, so it keeps the
            // same row and column position, not necessarily the same data row.
            System.Drawing.Point drs1 = this.CurrentCellAddress;
            drt.AcceptChanges();
            this.CurrentCell = Rows[drs1.Y].Cells[drs1.X];

            if (drt.Table.ExtendedProperties.Contains("issubmitEidt"))
            {
                drt.Table.ExtendedProperties.Remove("issubmitEidt");
            }
            issubmitEidt = true;
            if (dt.ExtendedProperties.Contains("issubmitEidt"))
            {
                dt.ExtendedProperties.Remove("issubmitEidt");
            }
            return true;

        }

      
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            // Moves the ListChanged handler from the previous view to the new one, so only the
            // bound view is watched. Sources that are not a DataView leave boundView null.
            if (boundView != null) boundView.ListChanged -= BoundView_ListChanged;
            boundView = ViewSource;
            if (boundView != null) boundView.ListChanged += BoundView_ListChanged;
        }
        // Mono's view reports a row being added twice, when it is added and when it is saved (.NET: once), and the grid
        // then shows one row more than the view: an empty one, which later moves fail on. The grid reads its rows again.
        private DataView boundView;
        private void BoundView_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The check is deferred with BeginInvoke until the current list change has been
            // processed, and it needs a window handle.
            if (e.ListChangedType == ListChangedType.ItemAdded && IsHandleCreated)
                BeginInvoke(new MethodInvoker(delegate
                {
                    // Example: a view of 5 items with the slot on and 7 grid rows gives 7 - 1 = 6
                    // > 5, so the currency manager reloads the rows.
                    if (boundView != null && Rows.Count - (NewRowIndex >= 0 ? 1 : 0) > boundView.Count)
                        ((CurrencyManager)BindingContext[DataSource]).Refresh();
                }));
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // The base is never called, so neither DataError handlers nor the default error dialog
            // see any of these errors. Display and PreferredSize errors are dropped without any
            // row text.
            if ((e.Context & DataGridViewDataErrorContexts.Display) == DataGridViewDataErrorContexts.Display ||
                  (e.Context & DataGridViewDataErrorContexts.PreferredSize) == DataGridViewDataErrorContexts.PreferredSize)
            {
                return;
            }
            // Error text is set only for a valid row on a grid that is visible and has a size.
            // Otherwise the error is dropped.
            if (e.RowIndex > -1 && e.RowIndex < this.Rows.Count
                && this.Visible && this.Size != Size.Empty)
            {
                if ((e.Context & DataGridViewDataErrorContexts.Formatting) == DataGridViewDataErrorContexts.Formatting)
                {
                    this.Rows[e.RowIndex].ErrorText = "格式化的数据时出错，可能是因为没有匹配的数据！";
                }
                else if ((e.Context & DataGridViewDataErrorContexts.Parsing) == DataGridViewDataErrorContexts.Parsing)
                {
                    this.Rows[e.RowIndex].ErrorText = "不能转换数据数据到指定的类型，可能是输入数据错误！";
                }
                else
                {
                    this.Rows[e.RowIndex].ErrorText = e.Exception.Message;
                }
            }
        }
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // Checks the edited value against three rules in order: the required flag (Tag[0]),
            // the regex (Tag[1]) and a numeric check. The first failure sets the row's ErrorText
            // and returns before the base call, so CellValidating handlers do not run. e.Cancel is
            // never set, so the edit can still end.
            DataGridViewColumn col = this.Columns[e.ColumnIndex];
            DataGridViewRow row = this.Rows[e.RowIndex];
            if (col != null && row != null && !row.IsNewRow)
            {
                row.ErrorText = null;

                DataTable table = this.DataSource as DataTable;
                if (table == null)
                {
                    DataView view = this.DataSource as DataView;
                    if (view != null)
                    {
                        table = view.Table;
                    }
                }
                if (table != null)
                {
                    // When a table is found, every column's Tag must be an object[] of at least
                    // two items: [0] a bool required flag and [1] a regex pattern or null.
                    object[] tag = col.Tag as object[];
                    if (tag[0] is Boolean && (bool)tag[0] && string.IsNullOrEmpty(e.FormattedValue.ToString()))
                    {
                        row.ErrorText = string.Format("\"{0}\"不能为空！", col.DataPropertyName);
                        return;
                    }
                    if (tag[1] != null)
                    {
                        if (!string.IsNullOrEmpty(tag[1].ToString()))
                        {
                            if (e.FormattedValue != null)
                            {
                                if (!string.IsNullOrEmpty(e.FormattedValue.ToString()))
                                {

                                    // Regex.Match succeeds on any matching substring. An
                                    // unanchored pattern such as \d+ therefore accepts "ab1".
                                    Regex re = new Regex(tag[1].ToString());
                                    Match match = re.Match(e.FormattedValue.ToString());


                                    if (!match.Success)
                                    {
                                        row.ErrorText = string.Format("\"{0}\"录入的值无效，请输入有效的值！", col.DataPropertyName);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    if (col.ValueType == typeof(int) || col.ValueType == typeof(decimal) || col.ValueType == typeof(float))
                    {
                        string value = e.FormattedValue.ToString();
                        // Combo box columns are exempt because their formatted value is the
                        // displayed item text, not the number.
                        DataGridViewComboBoxColumn cb = col as DataGridViewComboBoxColumn;
                        if (cb == null)
                        {
                            if (!Utility.IsNumerical(e.FormattedValue.ToString()))
                            {
                                row.ErrorText = string.Format("\"{0}\"输入的格式不正确！", col.DataPropertyName);
                                return;
                            }
                        }
                    }
                }
            }
            base.OnCellValidating(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            // Set for a change in any cell. It is reset to false only when OnUserAddedRow creates
            // a slot row, so after that it records whether anything was edited.
            slotEdited = true;
            base.OnCellValueChanged(e);
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Text cells parse as NullTextBoxCell does; the template keeps its style and input limit.
            DataGridViewTextBoxCell cell = e.Column.CellTemplate as DataGridViewTextBoxCell;
            // The exact-type test leaves subclasses of DataGridViewTextBoxCell with their own
            // templates. Only plain text cells get the replacement.
            if (cell != null && cell.GetType() == typeof(DataGridViewTextBoxCell))
                e.Column.CellTemplate = new NullTextBoxCell { Style = cell.Style, MaxInputLength = cell.MaxInputLength };
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// An emptied cell whose text equals the style's NullValue is parsed to its DataSourceNullValue (DBNull) in
        /// .NET before it reaches the row; Mono's parse gives "", which the row-change save sent as it was. The editor
        /// going gives the grid the focus back, as on .NET.
        /// </summary>
        class NullTextBoxCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                // Applies only when both the text and the style's NullValue are exactly "".
                // DataSourceNullValue is DBNull unless a style changes it.
                if ("".Equals(formattedValue) && "".Equals(cellStyle.NullValue))
                    return cellStyle.DataSourceNullValue;
                return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }

            // .NET gives the grid the focus when the editor that has it goes. Mono's disposes the editor and leaves the
            // focus on it, which only its EndEdit takes back: after Escape (CancelEdit) keys reached nothing.
            public override void DetachEditingControl()
            {
                // Focus has to be read before the base detaches the editor, because afterwards the
                // editing control is gone.
                bool focused = DataGridView.EditingControl != null && DataGridView.EditingControl.ContainsFocus;
                base.DetachEditingControl();
                if (focused) DataGridView.Focus();
            }
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            // The row's error text is cleared when the edit ends. Then other controls bound to the
            // same data read the committed value.
            this.Rows[e.RowIndex].ErrorText = null;
            base.OnCellEndEdit(e);

            this.ensureReadValue(this);
        }

        /// <summary>
        /// 行颜色绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            DataGridViewRow row = this.Rows[e.RowIndex];
            if (row != null)
            {
                // Tag marks rows already styled. OnSorted and ItemMoved/ItemChanged bindings clear
                // it so the row is styled again.
                if (row.Tag == null)
                {
                    row.Tag = true;
                    // A colour name in a WFPCOLOR column wins. Otherwise odd rows turn LightYellow
                    // unless their back colour is red, equals the fore colour or is already
                    // LightYellow. Example: rows 1 and 3 turn yellow, rows 0 and 2 keep their
                    // colour.
                    string clrName = getCellValue(row, "WFPCOLOR") as string;
                    Color color = System.Drawing.Color.Empty;
                    if (Utility.GetNameColor(clrName, out color))
                    {
                        if (color != row.DefaultCellStyle.BackColor)
                        {
                            row.DefaultCellStyle.BackColor = color;
                        }
                    }
                    else
                    {
                        Color c1 = System.Drawing.Color.LightYellow;
                        if ((e.RowIndex % 2) == 1 && row.DefaultCellStyle.BackColor != Color.Red &&
                            row.DefaultCellStyle.BackColor != row.DefaultCellStyle.ForeColor && c1 != row.DefaultCellStyle.BackColor)
                        {
                            row.DefaultCellStyle.BackColor = c1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 行号重绘
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {


            base.OnRowPostPaint(e);
            if (this.Rows.Count == 0)
            {
                return;
            }
            // Draws the 1-based row number centred in the row header (index 0 shows "1"). The
            // new-row slot and rows whose header already has a value are skipped.
            if ((e.RowIndex < -1) || (e.RowIndex > this.Rows.Count - 1))
            {
                return;
            }
            DataGridViewRow gridRow = this.Rows[e.RowIndex];

            //新行不处理
            //已经设置标题不显示

            if (this.Rows[e.RowIndex].IsNewRow || gridRow.HeaderCell.Value != null)
            {
                return;
            }
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                Rectangle bounds;
                Graphics graphics;
                graphics = e.Graphics;
                bounds = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.RowHeadersWidth, e.RowBounds.Height);
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                graphics.DrawString((e.RowIndex + 1).ToString(), this.RowHeadersDefaultCellStyle.Font, SystemBrushes.WindowText, bounds, format);
            }

        }
        #endregion

        #region"控件初始化"
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Saves the layout while the columns still exist, before the base disposes them.
                // Any exception during save or dispose is discarded.
                if (disposing)
                {
                    saveConfig();
                }
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnClick(EventArgs ev)
        {
            base.OnClick(ev);
        }
        #region 配置文件
        bool m_LoadedConfig;
        List<string> m_HideColumns;
        Dictionary<string, string> m_Captions;
        private void loadConfig()
        {
            try
            {
                // The flag is set first, so saving is allowed later even when the file does not
                // exist or reading it fails. The path is the login user's config folder plus
                // "DGV_" + Name + ".cfg".
                m_LoadedConfig = true;
                String fileName = Path.Combine(Utility.GetLoginUserConfigPath, "DGV_" + this.Name + ".cfg");
                if (!File.Exists(fileName))
                {
                    return;
                }

                using (XmlTextReader reader = new XmlTextReader(fileName))
                {
                    // DTDs are refused, so a file carrying a DTD raises an exception, which the
                    // catch turns into a control error.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "Grid")
                            {
                                // If the Grid element names a different grid, reading stops and
                                // nothing further is applied.
                                if (reader.GetAttribute("Name") != this.Name)
                                {
                                    return;
                                }
                                // Sort and Order are read into the fields that SortLastColumn and
                                // addSumRow use. The Col elements inside the Grid element are then
                                // passed one by one to setColumn.
                                m_ShortColumn = reader.GetAttribute("Sort");
                                m_Order = reader.GetAttribute("Order");
                                using (XmlReader xr = reader.ReadSubtree())
                                {
                                    while (xr.Read())
                                    {
                                        if (reader.NodeType == XmlNodeType.Element)
                                        {
                                            if (reader.Name == "Col")
                                            {
                                                setColumn(reader);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utility.SetError(this, e.Message, null);
            }
        }

        private void setColumn(XmlTextReader reader)
        {
            // Unknown column names are ignored. Format is always overwritten and becomes null when
            // the attribute is missing. Visibility defaults to true, and DisplayIndex and Width
            // are applied to visible columns only.
            DataGridViewColumn col = this.Columns[reader.GetAttribute("Name")];
            if (col != null)
            {
                col.DefaultCellStyle.Format = reader.GetAttribute("Format");
                int di = -1;
                bool visible = Utility.GetBoolValue(reader.GetAttribute("Visible"), true);
                col.Visible = visible;
                // saveConfig writes visible columns in display order, so their DisplayIndex values
                // arrive here in increasing order and each one moves a column into its final slot
                // from left to right.
                if (visible)
                {
                    if (Int32.TryParse(reader.GetAttribute("DisplayIndex"), out di))
                    {
                        if (di >= this.Columns.Count)
                        {
                            col.DisplayIndex = this.Columns.Count - 1;
                        }
                        if (di != -1)
                        {
                            col.DisplayIndex = di;
                        }
                    }
                    int colWidth = 0;
                    if (int.TryParse(reader.GetAttribute("Width"), out colWidth))
                    {
                        col.Width = colWidth;
                    }
                }
            }
        }

        private void applyShort()
        {
            // Same selection as SortLastColumn, but without setting the glyph and without catching
            // exceptions from Sort.
            if (!string.IsNullOrEmpty(m_ShortColumn) && !string.IsNullOrEmpty(m_Order))
            {
                if (this.Columns[m_ShortColumn] != null)
                {
                    if (string.Compare(m_Order, ListSortDirection.Descending.ToString(), true) == 0)
                    {

                        this.Sort(Columns[m_ShortColumn], ListSortDirection.Descending);
                    }
                    else
                    {
                        this.Sort(Columns[m_ShortColumn], ListSortDirection.Ascending);
                    }
                }
            }
        }
        
        private void saveConfig()
        {
            try
            {
                // Nothing is written unless the configuration was loaded, the grid is visible and
                // it has columns.
                if (!m_LoadedConfig || !this.Visible || this.Columns.Count == 0)
                {
                    return;
                }
                String fileName = Path.Combine(Utility.GetLoginUserConfigPath, "DGV_" + this.Name + ".cfg");
                // A null encoding makes XmlTextWriter write UTF-8. Sort and Order are written only
                // when a sort column is known.
                using (XmlTextWriter writer = new XmlTextWriter(fileName, null))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Grid");
                    writer.WriteAttributeString("Name", this.Name);
                    if (!string.IsNullOrEmpty(m_ShortColumn))
                    {
                        writer.WriteAttributeString("Sort", m_ShortColumn);
                        writer.WriteAttributeString("Order", m_Order);
                    }
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        DataGridViewColumn col = this.Columns[i];
                        // Hidden columns go first. setColumn only reads their Visible flag and
                        // Format, since DisplayIndex and Width are applied to visible columns
                        // only.
                        if (!col.Visible)
                        {
                            writer.WriteStartElement("Col");
                            writer.WriteAttributeString("Name", col.Name);
                            writer.WriteAttributeString("DisplayIndex", col.DisplayIndex.ToString());
                            writer.WriteAttributeString("Format", col.DefaultCellStyle.Format);
                            writer.WriteAttributeString("Width", col.Width.ToString());
                            writer.WriteAttributeString("Visible", col.Visible.ToString());
                            writer.WriteEndElement();
                        }
                    }
                    // GetFirstColumn and GetNextColumn with the Visible state walk visible columns
                    // in display order, which keeps the DisplayIndex values increasing in the
                    // file.
                    for (DataGridViewColumn col = this.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                        col != null; col = this.Columns.GetNextColumn(col, DataGridViewElementStates.Visible, DataGridViewElementStates.None))
                    {
                        writer.WriteStartElement("Col");
                        writer.WriteAttributeString("Name", col.Name);
                        writer.WriteAttributeString("DisplayIndex", col.DisplayIndex.ToString());
                        writer.WriteAttributeString("Format", col.DefaultCellStyle.Format);
                        writer.WriteAttributeString("Width", col.Width.ToString());
                        writer.WriteAttributeString("Visible", col.Visible.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception e)
            {
                Utility.SetError(this, e.Message, null);
            }
        }
        #endregion
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Loaded after the base so the columns exist. The hide list is applied after the file,
            // so columns passed to AddHideColumns stay hidden even if the file marks them visible.
            loadConfig();
            foreach (string colName in m_HideColumns)
            {
                DataGridViewColumn col = this.Columns[colName];
                if (col != null)
                {
                    col.Visible = false;
                }
            }
        }
        #endregion

        #region"非空验证"
        public bool Mustable
        {
            get { return m_Mustable; }
            set { m_Mustable = value; }
        }
        public string Regex
        {
            get { return m_Regex; }
            set { m_Regex = value; }
        }
        public string Tips
        {
            get { return m_Tips; }
            set { m_Tips = value; }
        }
        public string Descript
        {
            get { return m_Descript; }
            set { m_Descript = value; }
        }
        public Label OwnedLabel
        {
            get { return m_Label; }
            set
            {
                m_Label = value;
                Utility.LayoutLabel(this, false);
            }
        }
        public LableLayout LabelLayout
        {
            get { return m_Layout; }
            set
            {
                m_Layout = value;
                Utility.LayoutLabel(this, false);
            }
        }
        public bool AutoLayoutLabel
        {
            get { return m_AutoLayoutLable; }
            set
            {
                m_AutoLayoutLable = value;
                Utility.LayoutLabel(this, false);
            }
        }
        public Label OwnedTitle
        {
            get { return m_TitleLabel; }
            set
            {
                m_TitleLabel = value;
                Utility.LayoutLabel(this, false);
            }
        }
        public ValidatedType PerformValidate()
        {
            // Grids that have no size, are hidden or are read-only pass without checking. So does
            // a grid not bound to a DataTable or DataView.
            if (this.Size == Size.Empty || !this.Visible || this.ReadOnly)
            {
                return ValidatedType.Sucess;
            }
            DataTable tbl = this.DataSource as DataTable;
            if (tbl == null)
            {
                DataView dv = this.DataSource as DataView;
                if (dv != null)
                {
                    tbl = dv.Table;
                }
            }
            if (tbl == null)
            {
                return ValidatedType.Sucess;
            }
            // Stops at the first failure in row-then-column order, makes the failing cell current
            // if it is visible, stores its DataPropertyName in m_Descript and returns Empty or
            // Invalid.
            foreach (DataGridViewRow row in this.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                //主构对象是创建对象,跳过验证
                if (tbl.Columns.Contains("objid") && object.Equals(row.Cells["objid"].Value, 0))
                {
                    continue;
                }

                foreach (DataGridViewColumn col in this.Columns)
                {
                    // Cells are read by DataPropertyName, and the table column of the same name is
                    // looked up. Every grid column must therefore be named after, and bound to, a
                    // table column.
                    object value = row.Cells[col.DataPropertyName].Value;
                    object[] tag = col.Tag as object[];
                    ////行不可以为空且字段为空
                    if ((!tbl.Columns[col.DataPropertyName].AllowDBNull &&
                           (value == null || object.Equals(DBNull.Value, value)))
                        || (tag[0] is Boolean && (bool)tag[0] && (value == null || object.Equals(DBNull.Value, value) || string.IsNullOrEmpty(value.ToString()))))
                    {
                        // Only null or DBNull returns Empty. A required column holding "" passes
                        // this check and goes on to the regex and type checks.
                        if (value == null || object.Equals(DBNull.Value, value))
                        {
                            DataGridViewCell cell = this[col.Index, row.Index];
                            if (cell.Visible == true)
                            {
                                this.CurrentCell = cell;
                            }
                            m_Descript = col.DataPropertyName;
                            return ValidatedType.Empty;
                        }
                    }
                    //格式一致性验证
                    if (tag[1] != null)
                    {
                        if (!string.IsNullOrEmpty(tag[1].ToString()))
                        {
                            if (value != null)
                            {
                                if (!string.IsNullOrEmpty(value.ToString()))
                                {

                                    Regex re = new Regex(tag[1].ToString());
                                    Match match = re.Match(value.ToString());


                                    if (!match.Success)
                                    {
                                        DataGridViewCell cell = this[col.Index, row.Index];
                                        if (cell.Visible == true)
                                        {
                                            this.CurrentCell = cell;
                                        }
                                        m_Descript = col.DataPropertyName;
                                        return ValidatedType.Invalid;
                                    }
                                }
                            }
                        }
                    }
                    //类型验证
                    if (col.ValueType == typeof(int) || col.ValueType == typeof(decimal) || col.ValueType == typeof(float))
                    {
                        // Besides returning Invalid, a non-numeric value in an int, decimal or
                        // float column sets the row's error text.
                        if (value != null &&
                            value != DBNull.Value && !Utility.IsNumerical(value.ToString()))
                        {
                            row.ErrorText = string.Format("\"{0}\"输入的格式不正确！", col.DataPropertyName);
                            m_Descript = col.DataPropertyName;
                            return ValidatedType.Invalid;
                        }

                    }
                }
            }
            return ValidatedType.Sucess;
        }

        /// <summary>
        /// 设置DataGridView只读，适用于审批状态，由于使用代码修改ReadOnly，必须设置可代码修改否则产生异常
        /// </summary>
        public void SetReadOnly()
        {
            this.ReadOnly = true;
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Keeps the attached labels placed next to the grid when it moves or is resized.
            Utility.LayoutLabel(this, false);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            Utility.LayoutLabel(this, false);

        }
        #endregion
        #region"IGrid成员"
        /// <summary>
        /// 添加隐藏字段
        /// </summary>
        /// <param name="colName"></param>
        public void AddHideColumns(string colName)
        {
            // Duplicates are ignored. The list takes effect in OnCreateControl, and it also keeps
            // these columns out of the settings dialog.
            if (m_HideColumns.Contains(colName))
            {
                return;
            }
            m_HideColumns.Add(colName);
        }

        /// <summary>
        /// 添加列标头
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="caption"></param>
        public void AddColumnCaption(string colName, string caption)
        {
            // Dictionary.Add throws on a repeated column name. Header sorting expects a caption
            // for every column.
            m_Captions.Add(colName, caption);
        }
        public void ShowSettingDialog(System.Windows.Forms.Control owner)
        {
            using (frmItemsSetting dlg = new frmItemsSetting())
            {
                // Columns on the hide list are not offered in the dialog.
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    if (m_HideColumns.IndexOf(Columns[i].Name) == -1)
                    {
                        dlg.AddColumns(Columns[i].Name, Columns[i].HeaderText, Columns[i].ToolTipText, Columns[i].DefaultCellStyle.Format, Columns[i].Visible, null);
                    }
                }

                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    frmItemsSetting.SettingItem[] visileItems = dlg.VisileItems;
                    // Any column missing from the chosen items is hidden, including the ones from
                    // the hide list. Chosen items take the dialog's format. The new layout is
                    // saved at once.
                    for (int i = 0; i < this.Columns.Count; i++)
                    {
                        bool isVisile = false;
                        string format = this.Columns[i].DefaultCellStyle.Format;
                        for (int j = 0; j < visileItems.Length; j++)
                        {
                            if (visileItems[j].itemName == this.Columns[i].Name)
                            {
                                isVisile = true;
                                format = visileItems[j].itemFormat;
                            }
                        }
                        this.Columns[i].Visible = isVisile;
                        this.Columns[i].DefaultCellStyle.Format = format;
                    }
                    saveConfig();
                }
            }
        }

        #region 菜单
        int IGrid.RowCount()
        {
            // Includes the new-row slot when AllowUserToAddRows is on.
            return this.Rows.Count;
        }
        int IGrid.ColumnCount(bool visible)
        {
            if (visible)
            {
                return Columns.GetColumnCount(DataGridViewElementStates.Visible);
            }
            else
            {
                return this.Columns.Count;
            }
        }

        /// <summary>
        /// 判断列的可见性
        /// </summary>
        /// <param name="index">列索引</param>
        /// <returns>true为可见，false为不可见</returns>
        public bool ColumnVisible(int index)
        {
            return index > -1 && index < Columns.Count && Columns[index].Visible;
        }

        /// <summary>
        /// 返回列的宽度
        /// </summary>
        /// <param name="index">列索引</param>
        /// <returns>列宽度，列索引不存在返回0</returns>
        public int ColumnWidth(int index)
        {
            if (index > -1 && index < Columns.Count)
            {
                return Columns[index].Width;
            }
            return 0;
        }

        /// <summary>
        /// 返回列显示的字段名
        /// </summary>
        /// <param name="index">列索引</param>
        /// <returns>列名，列索引不存在返回null</returns>
        public string ColumnName(int index)
        {
            if (index > -1 && index < Columns.Count)
            {
                return Columns[index].Name;
            }
            return null;
        }

        public void SetColumnDataSource(string colName, object dataSource)
        {
            // A missing column gives a null column, which the static overload ignores.
            DataGridViewColumn col = this.Columns[colName];
            Type tp = null;
            if (col != null)
            {
                tp = col.ValueType;
            }
            SetColumnDataSource(col, dataSource as DataTable, tp);
        }

        public static void SetColumnDataSource(DataGridViewColumn col, DataTable dataSource, Type columnDataType)
        {
            if (col != null && dataSource != null)
            {
                DataGridViewCodeColumn cb = col as DataGridViewCodeColumn;
                if (cb != null)
                {
                    // Works on a copy, so the caller's table is unchanged. Rows whose Objjc is
                    // null or empty, or whose objid is 0, are removed. The table must have Objjc,
                    // objid and Objname columns.
                    DataTable tbl = dataSource.Copy();
                    DataRow[] hideRows = tbl.Select("isnull(Objjc,'')='' or objid=0");
                    foreach (DataRow row in hideRows)
                    {
                        tbl.Rows.Remove(row);
                    } if (columnDataType != null && columnDataType != dataSource.Columns["Objname"].DataType)
                    {
                        DataColumn dc = tbl.Columns.Add(null, columnDataType, "Objname");
                        cb.ValueMember = dc.ColumnName;
                    }
                    cb.DataSource = tbl;
                }
            }
        }

        /// <summary>
        /// 返回列显示的名称
        /// </summary>
        /// <param name="index">列索引</param>
        /// <returns>列名，列索引不存在返回null</returns>
        public string ColumnText(int index)
        {
            if (index > -1 && index < Columns.Count)
            {
                return Columns[index].HeaderText;
            }
            return null;
        }

        /// <summary>
        /// 返回单元格的值
        /// </summary>
        /// <param name="rowIndex">行号</param>
        /// <param name="columnIndex">列号</param>
        /// <returns></returns>
        public object Value(int rowIndex, int columnIndex)
        {
            if (rowIndex > -1 && rowIndex < this.Rows.Count && columnIndex > -1 && columnIndex < this.Columns.Count)
            {
                // Null and DBNull are returned as they are and bools as 1 or 0. Visible columns
                // return the edited formatted value, which is display text and may include an
                // uncommitted edit. Hidden columns return the raw value.
                object data = this[columnIndex, rowIndex].Value;
                if (data == null)
                {
                    return null;
                }
                if (data == DBNull.Value)
                {
                    return data;
                }
                if (data is Boolean)
                {
                    return ((bool)data) ? 1 : 0;
                }
                else if (Columns[columnIndex].Visible)
                {
                    return this[columnIndex, rowIndex].EditedFormattedValue;
                }
                else
                {
                    return this[columnIndex, rowIndex].Value;
                }
            }
            return null;
        }
        /// <summary>
        /// 根据名返回列索引
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        public int ColumnIndex(string colName)
        {
            DataGridViewColumn cl = this.Columns[colName];
            if (cl != null)
            {
                return cl.Index;
            }
            return -1;
        }

        /// <summary>
        /// 设置列索引
        /// </summary>
        /// <param name="index"></param>
        /// <param name="colindex"></param>
        public void SetDisplayIndex(int index, int colindex)
        {
            this.Columns[index].DisplayIndex = colindex;
        }

        public void ColumnWidth(int index, int colWidth)
        {
            this.Columns[index].Width = colWidth;
        }

        /// <summary>
        /// 当前列之后的可见列索引
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int NextVisibleColumn(int index)
        {
            // index is a position among visible columns in display order, and the result is the
            // grid index of the column at that position. Example: with A hidden and B, C visible,
            // 0 gives 1, 1 gives 2 and 2 gives -1. A negative index returns the first visible
            // column.
            int i = 0;
            DataGridViewColumn column = this.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            while (column != null)
            {
                if (i >= index)
                {
                    return column.Index;
                }

                column = this.Columns.GetNextColumn(
                            column,
                            DataGridViewElementStates.Visible,
                            DataGridViewElementStates.None);
                i++;
            }
            return -1;
        }

        public DataView ViewSource
        {
            // Null unless DataSource is a DataView. The slot handling, the ListChanged watch and
            // the Ctrl+C column names all depend on it.
            get { return this.DataSource as DataView; }
        }

        /// <summary>
        /// 返回当前行索引 
        /// </summary>
        public int CurrentRowIndex
        {
            get
            {
                if (this.CurrentRow != null)
                {
                    return this.CurrentRow.Index;
                }
                return -1;
            }
        }

        public DataRow CurrentDataRow
        {
            get
            {
                if (this.CurrentRow != null)
                {
                    DataRowView drv = CurrentRow.DataBoundItem as DataRowView;
                    if (drv != null)
                    {
                        return drv.Row;
                    }
                }
                return null;
            }
        }

        public DataRow[] SelectedDataRows
        {
            get
            {
                DataRow[] rows = new DataRow[this.SelectedRows.Count];
                for (int i = 0; i < this.SelectedRows.Count; i++)
                {
                    DataRowView drv = this.SelectedRows[i].DataBoundItem as DataRowView;
                    // Selected rows that are not bound to a DataRowView give null entries, so the
                    // array length always equals the selection count.
                    rows[i] = (drv != null ? drv.Row : null); ;
                }
                return rows;
            }
        }

        /// <summary>
        /// 设置当前行
        /// </summary>
        /// <param name="objName"></param>
        public void SetCurrentRow(object objName)
        {
            int rowIndex = -1;
            // Searches the column literally named "objName" for the first cell equal to the
            // argument. object.Equals needs matching types: a boxed int 5 does not equal a long 5.
            int colIndex = this.Columns["objName"].Index;
            if (colIndex != -1)
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    if (object.Equals(objName, this.Rows[i].Cells[colIndex].Value))
                    {
                        rowIndex = i;
                        break;
                    }
                }
            }
            if (rowIndex != -1)
            {
                // Keeps the current column when there is one, otherwise uses the first visible
                // column. Nothing moves when no row matched.
                int nextVcolIndex = this.NextVisibleColumn(0);

                if (this.CurrentCell != null)
                {
                    nextVcolIndex = this.CurrentCell.ColumnIndex;
                }

                if (nextVcolIndex != -1)
                {
                    SetCurrentCellAddressCore(nextVcolIndex, rowIndex, false, false, false);
                }
            }
        }

        /// <summary>
        /// 获取指定行的数据
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public DataRow GetDataRows(int rowIndex)
        {
            if (rowIndex > -1 && rowIndex < this.Rows.Count)
            {
                DataRowView drv = this.Rows[rowIndex].DataBoundItem as DataRowView;
                if (drv != null)
                {
                    return drv.Row;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置当前单元格
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        public void SetCurrent(int rowIndex, int colIndex)
        {
            int row = -1;
            int col = -1;

            // Creates the handle first so the current cell can be set before the grid is shown.
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            if (this.CurrentCell != null)
            {
                row = this.CurrentCell.RowIndex;
                col = this.CurrentCell.ColumnIndex;
            }
            else
            {
                // With no current cell, the defaults are row 0 and the first column in display
                // order. Out-of-range arguments leave those defaults or the current values in
                // place.
                row = 0;
                DataGridViewColumn colFrist = this.Columns.GetFirstColumn(DataGridViewElementStates.None,
                    DataGridViewElementStates.None);
                if (colFrist != null)
                {
                    col = colFrist.Index;
                }
            }
            if (rowIndex > -1 && rowIndex < this.Rows.Count)
            {
                row = rowIndex;
            }
            if (colIndex > -1 && colIndex < Columns.Count)
            {
                col = colIndex;
            }
            if (col != -1 && row != -1)
            {
                if (this[col, row].Visible == true)
                {
                    SetCurrentCellAddressCore(col, row, false, false, false);
                }
                else
                {
                    // A hidden target cell cannot become current, so only the row is recorded, in
                    // m_RowIndex, for a later Reset restore.
                    this.CurrentCellRowIndex = row;
                }
            }
        }
        /// <summary>
        /// 删除当前行
        /// </summary>
        public void UserDeleteRow()
        {
            if (this.CurrentRow != null)
            {
                // Selects the current row and then runs the Delete key handling. Other rows
                // already selected are removed with it.
                this.CurrentRow.Selected = true;

                base.ProcessDeleteKey(Keys.Delete);
            }
        }

        /// <summary>
        /// 右键导出
        /// </summary>
        public bool RightExport
        {
            // Read by the context menu's Opening handler each time the menu opens, to enable or
            // disable the export submenu.
            get { return m_RightExport; }
            set { m_RightExport = value; }
        }

        private bool m_RightExport;

        /// <summary>
        /// 获取当前业务和数据表名
        /// </summary>
        /// <param name="workTable"></param>
        public void GetMemuName(WFPWorkTable workTable)
        {
            // Needs workTable.FormWork.m_WorkFlow to be set. The three values are copied into
            // every export and copy log entry written from here on.
            m_memu = workTable.FormWork.m_WorkFlow.Objjc;
            m_workTableName = workTable.Objjc;
            this.KeysString = workTable.KeysString;
        }
        #endregion

        #endregion
        #region IGrid成员
        public Control DataGridCtrl
        {
            // Returns the grid itself, so IGrid callers can reach it as a Control.
            get { return this; }
        }
        string IGrid.Name
        {
            // Reading or setting it reads or sets the control's own Name, which also decides the
            // configuration file name and the Grid Name check in loadConfig.
            get { return this.Name; }
            set { this.Name = value; }
        }
        #endregion
    }
}
