/*
 * Wraps a DevExpress grid that shows a DataView, read-only by default, with row numbers, per-row
 * background colours taken from a WFPCOLOR column, link and combo-box display text, optional
 * footer sums, picture columns filled by background downloads, and a right-click menu for choosing
 * columns and exporting. The constructor wires every gridView1 handler. Load applies a per-user
 * XML layout file named after the control's Name and then hides the registered columns; the column
 * dialog writes that file back. m_CurrentIndex follows the focused row handle and is the fallback
 * row whenever the view has no focused data row. Many IGrid members read ViewSource directly when
 * gridView1 reports no rows. Exports and multi-cell Ctrl+C are reported through tsmenuOutfile,
 * using the names stored by GetMemuName.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using WFPPublic;

#endregion

namespace wfp.classlibrary
{
    /// <summary>
    /// 表格数据显示控件
    /// </summary>
    public partial class WFPGridControl : GridControl,WFPPublic.IGrid
    {
        /// <summary>
        /// Last focused row handle, written by FocusedRowChanged and by SetCurrent when the view
        /// has no rows; -1 means none, and CurrentRow and CurrentDataRow then read row 0 of
        /// ViewSource.
        /// </summary>
        private int m_CurrentIndex = -1;
        /// <summary>
        /// Written only by the FocusedColumnIndex setter; that property's getter reads the view's
        /// focused column instead.
        /// </summary>
        private int m_FocusedColumnIndex = -1;
        /// <summary>
        /// Row handle that Load assigns to the view's FocusedRowHandle; it is set through
        /// CurrentRowIndex and only takes effect when set before Load runs.
        /// </summary>
        private int m_FocusedRowIndex = -1;
        //是否已经加载配置
        private bool m_LoadedConfig = false;

        //需要隐藏的列名列表
        private List<string> m_HideColumns = new List<string>();

        /// <summary>
        /// When true, ShowSumRow adds footer summary items; the setter of isAddSumRow also turns
        /// the footer on.
        /// </summary>
        private bool isaddsum = false;
        /// <summary>
        /// One-shot flag: while set, the next focus change to row handle 0 clears it and does not
        /// raise RowChanged.
        /// </summary>
        private bool isFilter = false;
        public bool isAddSumRow
        {
            get
            {
                return this.isaddsum;
            }
            set
            {
                // Setting false only clears the flag and leaves the footer visible if it was
                // already shown.
                this.isaddsum = value;
                //同时显示合计行
                if (value) this.gridView1.OptionsView.ShowFooter = true;
            }
        }
        /// <summary>
        /// Write-only; gridView1_FocusedRowChanged reads and clears the flag.
        /// </summary>
        public bool IsFilter
        {
            set { this.isFilter = value; }
        }

        //当前焦点改变 浮动窗口支持
        public delegate void RowChangedDelegate(object sender, EventArgs e);

        /// <summary>
        /// Public delegate field rather than an event, invoked with null EventArgs each time focus
        /// lands on a data row (handle 0 or above).
        /// </summary>
        public RowChangedDelegate RowChanged;

        #region 属性设置

        /// <summary>
        /// InitializeComponent has to run first because every later line works on gridView1. The
        /// grid starts read-only even though AllowAddRows is set, and ColumnAutoWidth is off so
        /// column widths from the layout file are kept.
        /// </summary>
        public WFPGridControl()
        {
            InitializeComponent();
            m_CurrentIndex = -1;

            m_LoadedConfig = false;
            m_HideColumns = new List<string>();
            initMenu();
            gridView1.OptionsView.ColumnAutoWidth = false;
            // Indicator width in pixels for the row-number column; DataSourceChanged widens it to
            // 65 when the DataView holds more than 100000 rows.
            this.gridView1.IndicatorWidth = 50;

            this.Load += new EventHandler(WFPGridControl_Load);
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.KeepFocusedRowOnUpdate = true;
            this.gridView1.OptionsBehavior.Editable = false;
            this.GridView1.OptionsCustomization.AllowRowSizing = true;
            //copy to clipboard
            this.gridView1.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;

            // RowStyle colours rows and CustomColumnDisplayText rewrites link and combo-box cell
            // text; both look at every row when it is drawn.
            this.gridView1.RowStyle += new RowStyleEventHandler(gridView1_RowStyle);
            this.gridView1.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(gridView1_CustomColumnDisplayText);

            //显示行号
            this.gridView1.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gridView1_CustomDrawRowIndicator);
            //当前焦点改变
            this.gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);

            this.gridView1.RowCellClick += new RowCellClickEventHandler(gridView1_RowCellClick);
            this.gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            // DataSourceChanged swaps in placeholder images when IsImageGrid is set, so
            // IsImageGrid has to be true before DataSource is assigned.
            this.DataSourceChanged += new EventHandler(WFPGridControl_DataSourceChanged);

            // Sorting in the view is copied into DataView.Sort, which keeps row handles in line
            // with ViewSource indexes for RowStyle and the ViewSource fallbacks.
            this.gridView1.StartSorting += new EventHandler(gridView1_StartSort);
        }

        /// <summary>
        /// Link columns are drawn blue and underlined; a new Font built from the current appearance
        /// font is created on each cell paint.
        /// </summary>
        void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column is WFPGridLinkLabelColumn)
            {
                e.Appearance.ForeColor = System.Drawing.Color.Blue;
                System.Drawing.Font fnt = e.Appearance.Font;
                if (fnt != null) e.Appearance.Font = new System.Drawing.Font(fnt, fnt.Style | System.Drawing.FontStyle.Underline);
            }
        }

        /// <summary>
        /// Builds a DataView sort expression from the view's sorted columns, in SortedColumns
        /// order: columns A ascending and B descending give "[A],[B] DESC". It uses the column
        /// Name, so that must equal the DataTable column name. When no column is sorted, the empty
        /// string clears the DataView sort.
        /// </summary>
        void gridView1_StartSort(object sender, EventArgs e)
        {
            string sortstr = "";
            foreach (DevExpress.XtraGrid.Columns.GridColumn sortedcol in this.gridView1.SortedColumns)
            {
                if (sortedcol.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending) sortstr += "[" + sortedcol.Name + "],";
                if (sortedcol.SortOrder == DevExpress.Data.ColumnSortOrder.Descending) sortstr += "[" + sortedcol.Name + "] DESC,";
            }
            // Drops the trailing comma left by the loop, e.g. "[A]," becomes "[A]".
            if (sortstr.Length > 0) sortstr = sortstr.Substring(0, sortstr.Length - 1);
            if (this.ViewSource != null) this.ViewSource.Sort = sortstr;
        }

        /// <summary>
        /// 导航
        /// </summary>
        void gridView1_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // Clicking a link cell opens its target. The cell value is either a plain target or
            // display text and target joined by "{**}".
            if (e.Column is WFPGridLinkLabelColumn)
            {
                try
                {
                    if (e.CellValue != null)
                    {
                        //取得URL
                        string linkedUrl = null;
                        string strV = e.CellValue.ToString();
                        string[] separator = { "{**}" };
                        // "abc{**}def" splits into "abc" and "def", and "def" becomes the target;
                        // a value with no separator is used whole.
                        string[] strV2 = strV.Split(separator, StringSplitOptions.None);
                        if (strV2.Length > 1)
                        {
                            linkedUrl = strV2[1];
                        }
                        else
                        {
                            linkedUrl = strV;
                        }
                        if (linkedUrl != null)
                        {
                            Uri uri;
                            // The web fallback runs only when StartWFPExe returns 0; any other
                            // return value ends the click with no further action.
                            if (WFPPublic.IOctrl.StartWFPExe(linkedUrl, "WFP.EXE") == 0)
                            {
                                // Only absolute http or https URIs reach Process.Start; any other
                                // scheme shows the invalid-address message.
                                if (Uri.TryCreate(linkedUrl.Trim(), UriKind.Absolute, out uri)
                                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                                    System.Diagnostics.Process.Start(uri.AbsoluteUri);
                                else
                                    MessageBox.Show("导航失败:(地址无效)请检查您的目标地址!");
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception thrown while reading the value, calling StartWFPExe or
                    // starting the process shows the same invalid-address message.
                    MessageBox.Show("导航失败:(地址无效)请检查您的目标地址!");
                }
            }
        }

        /// <summary>
        /// When true, each DataSourceChanged replaces the DataView's table with a copy that holds
        /// placeholder images and starts the picture downloads.
        /// </summary>
        private bool m_IsImageGrid = false;

        /// <summary>
        /// 增加需要隐藏的列名
        /// </summary>
        public void AddHideColumns(string colName)
        {
            //去除重复列
            if (m_HideColumns.Contains(colName)) return;

            // Names are matched against GridColumn.Name. At Load they are hidden and removed from
            // the customization form, and ShowSettingDialog leaves them out, so they must be added
            // before Load to be hidden at start-up.
            m_HideColumns.Add(colName);
        }

        /// <summary>
        /// Order matters: the saved layout is applied first, then the registered columns are hidden
        /// so the layout file cannot show them again, and last the row handle stored through
        /// CurrentRowIndex is focused.
        /// </summary>
        void WFPGridControl_Load(object sender, EventArgs e)
        {
            //加载表格显示配置
            loadConfig();
            //隐藏不显示的列
            foreach (string col in m_HideColumns)
            {
                // ColumnByName returns null for an unknown name, and that name is skipped.
                GridColumn gridCol = this.gridView1.Columns.ColumnByName(col);
                if (gridCol != null)
                {
                    gridCol.Visible = false;
                    gridCol.OptionsColumn.ShowInCustomizationForm = false;
                }
            }
            this.gridView1.FocusedRowHandle = m_FocusedRowIndex;
        }

        private bool isCheckAll = false;

        /// <summary>
        /// Stored flag exposed to callers through the property.
        /// </summary>
        public bool IsCheckingAll
        {
            get { return this.isCheckAll; }
            set { this.isCheckAll = value; }
        }

        /// <summary>
        /// Every new handle is recorded in m_CurrentIndex, including negative group-row handles,
        /// but RowChanged fires only for handles 0 and above and only when a handler is attached.
        /// </summary>
        void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            m_CurrentIndex = e.FocusedRowHandle;
            if (m_CurrentIndex >= 0 && RowChanged != null)
            {
                // With IsFilter set, the first move to row 0 is swallowed and the flag is cleared,
                // so the next move to row 0 does raise RowChanged.
                if (isFilter && m_CurrentIndex == 0)
                {
                    this.isFilter = false;
                    return;
                }
                RowChanged.Invoke(this, null);
            }
        }
        /// <summary>
        /// Adds footer summary items by walking the DataTable behind ViewSource. It does nothing
        /// unless isAddSumRow is true and DataSource is a DataView. It expects a grid column whose
        /// Name equals each DataTable column name it reaches.
        /// </summary>
        public void ShowSumRow()
        {
            if (this.isaddsum)
            {
                DataView dataview = ViewSource as DataView;
                if (dataview != null)
                {
                    DataTable ntable = dataview.Table;
                    #region 根据数据类型不同进行显示
                    string coltable;
                    bool isaddfirstsum = false;
                    foreach (DataColumn dr in ntable.Columns)
                    {
                        // The else-if chain skips objid, Parentid and objorder (case-insensitive)
                        // and any name ending in 率, 单价, 报价, 进货价, 销售价, 市场价, 成本价 or 排序. A suffix
                        // matches when its last position equals the name length minus the suffix
                        // length: in "毛利率", "率" is at 2 = 3 - 1, so the column is skipped; in
                        // "利率表", "率" is at 1 and not 2, so it is not.
                        coltable = dr.ColumnName;
                        // Only the first String column gets the "合计:" label as a Custom summary;
                        // later String columns fall through the chain and get nothing, because
                        // String is not a value type.
                        if (dr.DataType.Name == "String" && isaddfirstsum == false)
                        {
                            //表格第一列（类型为String）显示合计标题
                            this.gridView1.Columns[dr.ColumnName].Summary.AddRange(new GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, dr.ColumnName, "合计:") });
                            isaddfirstsum = true;
                        }
                        else if (string.Compare(coltable, "objid", true) == 0)
                        {
                        }
                        else if (string.Compare(coltable, "Parentid", true) == 0)
                        {
                        }
                        else if (string.Compare(coltable, "objorder", true) == 0)
                        {
                        }
                        else if (coltable.LastIndexOf("率") >= 0 && coltable.LastIndexOf("率") == coltable.Length - 1)
                        {
                        }
                        else if (coltable.LastIndexOf("单价") >= 0 && coltable.LastIndexOf("单价") == coltable.Length - 2)
                        {
                        }
                        else if (coltable.LastIndexOf("报价") >= 0 && coltable.LastIndexOf("报价") == coltable.Length - 2)
                        {
                        }
                        else if (coltable.LastIndexOf("进货价") >= 0 && coltable.LastIndexOf("进货价") == coltable.Length - 3)
                        {
                        }
                        else if (coltable.LastIndexOf("销售价") >= 0 && coltable.LastIndexOf("销售价") == coltable.Length - 3)
                        {
                        }
                        else if (coltable.LastIndexOf("市场价") >= 0 && coltable.LastIndexOf("市场价") == coltable.Length - 3)
                        {
                        }
                        else if (coltable.LastIndexOf("成本价") >= 0 && coltable.LastIndexOf("成本价") == coltable.Length - 3)
                        {
                        }
                        else if (coltable.LastIndexOf("排序") >= 0 && coltable.LastIndexOf("排序") == coltable.Length - 2)
                        {
                        }
                        else if (dr.DataType.IsValueType && dr.DataType.Name != "DateTime" && this.gridView1.Columns[dr.ColumnName].Visible == true)
                        {
                            // Only visible value-type columns that are not DateTime reach this
                            // switch. Int32 and Int64 sums use "{0:G}", Single, Double and Decimal
                            // use an empty format, and other value types such as Boolean or Int16
                            // get no summary.
                            switch (dr.DataType.Name)
                            {
                                case "Int32":
                                    this.gridView1.Columns[dr.ColumnName].Summary.AddRange(new GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dr.ColumnName, "{0:G}") });
                                    break;
                                case "Int64":
                                    this.gridView1.Columns[dr.ColumnName].Summary.AddRange(new GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dr.ColumnName, "{0:G}") });
                                    break;
                                case "Single":
                                    this.gridView1.Columns[dr.ColumnName].Summary.AddRange(new GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dr.ColumnName, "") });
                                    break;
                                case "Double":
                                    this.gridView1.Columns[dr.ColumnName].Summary.AddRange(new GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dr.ColumnName, "") });
                                    break;
                                case "Decimal":
                                    this.gridView1.Columns[dr.ColumnName].Summary.AddRange(new GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dr.ColumnName, "") });
                                    break;
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Runs on every DataSource assignment; the image step needs both IsImageGrid and a
        /// DataView.
        /// </summary>
        void WFPGridControl_DataSourceChanged(object sender, EventArgs e)
        {
            DataView dv = this.DataSource as DataView;

            if (m_IsImageGrid && dv != null)
            {
                // The original table is kept because it still holds the picture URLs, while the
                // table put into the DataView holds only placeholder bytes.
                DataTable sourceTable = dv.Table;
                dv.Table = imageGridTable(sourceTable);
                // isRefresh is false, so no cells are overwritten here; only the downloads start,
                // and each result is written into row i of the grid.
                LoadColumnImage(sourceTable, false);
            }
            // More than 100000 rows need six-digit row numbers, so the indicator is widened.
            if (dv != null && dv.Count > 100000)
            {
                this.gridView1.IndicatorWidth = 65;
            }
        }
        /// <summary>
        /// Returns a copy of the table in which every picture column is typed byte[] and filled
        /// with one shared GIF placeholder, while other cells are copied as they are. Grid column i
        /// is read for each table column index i, so the grid needs at least as many columns as the
        /// table. Returns null when the source has no rows.
        /// </summary>
        private DataTable imageGridTable(DataTable dt_worktable)
        {
            DataTable newDataTable = new DataTable();
            newDataTable = dt_worktable.Clone();
            int rowNumbers = dt_worktable.Rows.Count;
            int columnNumbers = dt_worktable.Columns.Count;
            byte[] dtargetImageInfo = null;
            for (int i = 0; i < columnNumbers; i++)
            {
                GridColumn gridCol = this.Columns[i];
                if (gridCol is WFPGridPictureColumn)
                {
                    // The DataType can still be changed here because the cloned table has no rows
                    // yet.
                    newDataTable.Columns[gridCol.FieldName].DataType = typeof(byte[]);
                }
            }
            for (int i = 0; i < rowNumbers; i++)
            {
                //generate a datarow
                DataRow dr = newDataTable.NewRow();
                for (int j = 0; j < columnNumbers; j++)
                {
                    // Any byte[] column gets the placeholder, including one that was already
                    // byte[] in the source table, so its original bytes are not copied.
                    if (newDataTable.Columns[j].DataType == typeof(System.Byte[]))
                    {
                        if (dtargetImageInfo == null)
                        {
                            // The placeholder is encoded once per call, and the same array is
                            // stored in every picture cell.
                            dtargetImageInfo = WFPPublic.Utility.BitmapToBytes(wfp.classlibrary.Properties.Resources.loadpicture, System.Drawing.Imaging.ImageFormat.Gif);
                        }

                        dr[j] = dtargetImageInfo;
                    }
                    else
                    {
                        //set all the columns
                        dr[j] = dt_worktable.Rows[i][j];
                    }
                }
                //add dr into dt.
                newDataTable.Rows.Add(dr);
            }
            // The Clone result is never null, so this returns null only when the source table had
            // no rows.
            return (newDataTable == null || newDataTable.Rows.Count <= 0) ? null : newDataTable;
        }

        /// <summary>
        /// Combo-box columns with a DataSource show the text that GetDisplayText maps from the
        /// value. Link columns show only the part before "{**}": "abc{**}def" shows "abc", and a
        /// value without the separator shows whole.
        /// </summary>
        void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            WFPGridComboBoxColumn gridCol = e.Column as WFPGridComboBoxColumn;
            if (gridCol != null && gridCol.DataSource != null)
            {
                e.DisplayText = gridCol.GetDisplayText(e.Value);
            }
            else if (e.Column is WFPGridLinkLabelColumn && e.Value != null)
            {
                string strValue = e.Value.ToString();
                string[] separator = { "{**}" };
                string[] strValue2 = strValue.Split(separator, StringSplitOptions.None);
                if (strValue2.Length > 1)
                {
                    e.DisplayText = strValue2[0];
                }
                else
                {
                    e.DisplayText = strValue;
                }
            }
        }

        /// <summary>
        /// Colours each data row from the WFPCOLOR column of ViewSource, using the row handle as
        /// the DataView index. It returns early for a missing DataView, negative group handles,
        /// out-of-range handles, a missing table or no WFPCOLOR column.
        /// </summary>
        void gridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (ViewSource == null ||
                e.RowHandle < 0 ||
                e.RowHandle >= ViewSource.Count ||
                ViewSource.Table == null ||
                !ViewSource.Table.Columns.Contains("WFPCOLOR")) return;

            string strColor = ViewSource[e.RowHandle]["WFPCOLOR"].ToString();
            System.Drawing.Color color = Color.Empty;

            // If GetNameColor can turn the text into a colour, that colour becomes the row
            // background; the assignment is skipped when the colour is already set.
            if (WFPPublic.Utility.GetNameColor(strColor, out color))
            {
                if (color != e.Appearance.BackColor) e.Appearance.BackColor = color;
            }
            else
            {
                // Rows the colour text cannot be turned into get LightYellow banding on odd
                // handles (the 2nd, 4th, ... row), unless the background is red or matches the
                // fore colour.
                System.Drawing.Color ownColor = System.Drawing.Color.LightYellow;
                if (e.RowHandle % 2 == 1 &&
                    e.Appearance.BackColor != System.Drawing.Color.Red &&
                    e.Appearance.BackColor != e.Appearance.ForeColor &&
                    ownColor != e.Appearance.BackColor)
                    e.Appearance.BackColor = ownColor;
            }
        }

        /// <summary>
        /// 显示行号
        /// </summary>
        void gridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Row numbers are right-aligned in the indicator column.
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    // Row numbers are 1-based: handle 0 shows "1" and handle 9 shows "10".
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                }
                else if (e.RowHandle < 0 && e.RowHandle > -1000)
                {
                    // Group rows have negative handles; those from -1 to -999 get an AntiqueWhite
                    // cell and a "G" label, e.g. handle -1 shows "G0" and handle -3 shows "G-2".
                    e.Info.Appearance.BackColor = Color.AntiqueWhite;
                    e.Info.DisplayText = "G" + (e.RowHandle + 1).ToString();
                }
            }
        }

        /// <summary>
        /// Raised from OnDoubleClick with the focused row, and only when the view has one.
        /// </summary>
        public event DevCellDoubleClick CellDoubleClick;

        public delegate void DevCellDoubleClick(object sender, DataRowView e); //双击

        /// <summary>
        /// 对应的View
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridView1
        {
            get
            {
                return this.gridView1;
            }
        }

        /// <summary>
        /// The base handler runs first. The focused row object is cast to DataRowView, so the data
        /// source has to be a DataView or the cast throws.
        /// </summary>
        protected override void OnDoubleClick(EventArgs ev)
        {
            base.OnDoubleClick(ev);
            if (CellDoubleClick != null)
            {
                object view = gridView1.GetFocusedRow();
                if (view != null)
                {
                    CellDoubleClick(this, (DataRowView)view);
                }
            }
        }

        #endregion

        #region 表格外观行为设置

        /// <summary>
        /// 允许编辑
        /// </summary>
        public bool Editable
        {
            // Forwards to the view; the constructor starts it at false.
            get { return gridView1.OptionsBehavior.Editable; }
            set { gridView1.OptionsBehavior.Editable = value; }
        }

        /// <summary>
        /// 确认是否保持焦点
        /// </summary>
        public bool KeepFocusedRowOnUpdate
        {
            get { return gridView1.OptionsBehavior.KeepFocusedRowOnUpdate; }
            set { gridView1.OptionsBehavior.KeepFocusedRowOnUpdate = value; }
        }

        /// <summary>
        /// 设置当前选择行
        /// </summary>
        /// <param name="fieldname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int SetFocusedRowHandle(string fieldname, string value)
        {
            return SetFocusedRowHandle(fieldname, value, true);
        }

        /// <summary>
        /// Scans the row handles 0 to RowCount-1 and focuses the first row whose cell, read as a
        /// string, equals value; it returns that handle, or -1 when no row matches. A cell that is
        /// not a string reads as null, so it matches only a null value.
        /// </summary>
        public int SetFocusedRowHandle(string fieldname, string value, bool ignoreCase)
        {
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                if (string.Compare(gridView1.GetRowCellValue(i, fieldname) as string, value, ignoreCase) == 0)
                {
                    gridView1.FocusedRowHandle = i;
                    return i;
                }
            }
            return -1;
        }

        public int[] GetSelectRows()
        {
            return gridView1.GetSelectedRows();
        }

        /// <summary>
        /// Returns the focused DataRow, or else the ViewSource row at m_CurrentIndex, using row 0
        /// when that index is -1. It returns null when there is no DataView or the DataView is
        /// empty.
        /// </summary>
        public DataRow CurrentRow()
        {
            if (gridView1.GetFocusedDataRow() == null)
            {
                if (ViewSource != null && ViewSource.Count > 0)
                {
                    if (m_CurrentIndex == -1) m_CurrentIndex = 0;
                    return ViewSource[m_CurrentIndex].Row;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return gridView1.GetFocusedDataRow();
            }
        }

        /// <summary>
        /// When the view reports no rows, for example before it is shown, the row is read from
        /// ViewSource by index with no range check, so rowHandle must be a valid DataView index.
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            if (gridView1.RowCount == 0)
            {
                if (ViewSource != null && ViewSource.Count > 0)
                {
                    return ViewSource[rowHandle].Row;
                }
                else return null;
            }
            return gridView1.GetDataRow(rowHandle);
        }

        /// <summary>
        /// For every row and every picture column, this starts a background download of the URL
        /// held in dataTable and writes the bytes into the grid cell on the UI thread. With
        /// isRefresh true, it first puts the placeholder in picture cells and copies every other
        /// column's value from dataTable. Grid row i and dataTable row i must be the same record.
        /// </summary>
        public void LoadColumnImage(DataTable dataTable, bool isRefresh)
        {
            int rowCount = this.RowCount();//数据行数
            int columnCount = this.ColumnCount(true);//显示列
            for (int i = 0; i < rowCount; i++)
            {
                foreach (GridColumn gridCol in Columns)
                {
                    if (gridCol is WFPGridPictureColumn)
                    {
                        if (isRefresh)
                        {
                            //先使用默认图片
                            if (loadImageBts == null)
                            {
                                loadImageBts = WFPPublic.Utility.BitmapToBytes(wfp.classlibrary.Properties.Resources.loadpicture,System.Drawing.Imaging.ImageFormat.Gif);
                            }
                            gridView1.SetRowCellValue(i, gridCol, loadImageBts);
                        }
                        // A separate delegate is made for each cell, and LoadImageInfo carries it
                        // to the callback, because EndInvoke must be called on the same delegate
                        // instance that began the call.
                        LoadImageInvoker loadimage = new LoadImageInvoker(delegate(string url)
                        {
                            return Utility.GetURLImageBytes(url);
                        });
                        AsyncCallback callback = new AsyncCallback(delegate(IAsyncResult ar)
                        {
                            try
                            {
                            LoadImageInfo info = (LoadImageInfo)ar.AsyncState;
                            byte[] bts = info.Invoker.EndInvoke(ar);
                            // The callback runs on a worker thread, so the cell update is posted
                            // to the control's thread. BeginInvoke throws when the control has no
                            // window handle, and the empty catch drops that result.
                            this.BeginInvoke(new MethodInvoker(delegate()
                            {
                                gridView1.SetRowCellValue(info.RowIndex, info.Column, bts);
                                // Each finished download refreshes the whole control.
                                this.Refresh();
                            }));
                            }
                            catch (Exception)
                            {
                                //表格没有句柄(未显示或已关闭)
                            }
                        });
                        // The URL is the cell's ToString, so a DBNull cell passes an empty string
                        // to GetURLImageBytes.
                        loadimage.BeginInvoke(dataTable.Rows[i][gridCol.FieldName].ToString(), callback, new LoadImageInfo(i, gridCol, loadimage));

                    }
                    else if (isRefresh)
                    {
                        gridView1.SetRowCellValue(i, gridCol, dataTable.Rows[i][gridCol.FieldName]);
                    }
                }
            }
        }
        /// <summary>
        /// Downloads one image; Utility.GetURLImageBytes does the work.
        /// </summary>
        private delegate byte[] LoadImageInvoker(string url);
        /// <summary>
        /// State object for one download: the grid row index and column the bytes belong to, and
        /// the delegate whose EndInvoke returns them.
        /// </summary>
        private sealed class LoadImageInfo
        {
            public LoadImageInfo(int rowIndex, GridColumn gridColumn, LoadImageInvoker invoker)
            {
                this.m_RowIndex = rowIndex;
                this.m_Column = gridColumn;
                this.m_Invoker = invoker;
            }
            public int RowIndex { get { return this.m_RowIndex; } set { this.m_RowIndex = value; } }
            private int m_RowIndex;
            public GridColumn Column { get { return this.m_Column; } set { this.m_Column = value; } }
            private GridColumn m_Column;
            public LoadImageInvoker Invoker { get { return this.m_Invoker; } set { this.m_Invoker = value; } }
            private LoadImageInvoker m_Invoker;
        }
        /// <summary>
        /// Placeholder bytes for LoadColumnImage, encoded the first time a refresh needs them and
        /// then reused for the life of the control.
        /// </summary>
        private byte[] loadImageBts = null;

        /// <summary>
        /// The index-based IGrid members below treat their column indexes as positions in this
        /// collection (absolute indexes), not visible positions.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumnCollection Columns
        {
            get { return this.gridView1.Columns; }
        }

        public int FocusedColumnIndex
        {
            // When the view has no focused column, FocusedColumn is null and reading this throws.
            get { return this.gridView1.FocusedColumn.AbsoluteIndex; }
            set { m_FocusedColumnIndex = value; }
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            return this.gridView1.GetRowCellValue(rowHandle, fieldName);
        }

        /// <summary>
        /// Applies the saved layout from "DGV_" + Name + ".cfg" in the user's config folder.
        /// m_LoadedConfig is set before the file check, so saveConfig can write even when no file
        /// existed yet. Errors go to Utility.SetError rather than being thrown.
        /// </summary>
        private void loadConfig()
        {
            try
            {
                m_LoadedConfig = true;
                string fileName = Path.Combine(Utility.GetLoginUserConfigPath, "DGV_" + this.Name + ".cfg");
                if (!File.Exists(fileName))
                {
                    return;
                }
                using (XmlTextReader reader = new XmlTextReader(fileName))
                {
                    // With no resolver, external DTDs or entities named in the file are not
                    // fetched.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Grid")
                        {
                            // A Grid element saved under another control name stops the load, and
                            // no column is changed.
                            if (reader.GetAttribute("Name") != this.Name)
                            {
                                return;
                            }
                            // The subtree reader advances the same underlying reader, so reader's
                            // NodeType, Name and attributes always describe the current node; that
                            // is why setColumn is given reader.
                            using (XmlReader subReader = reader.ReadSubtree())
                            {
                                while (subReader.Read())
                                {
                                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Col")
                                    {
                                        setColumn(reader);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.SetError(this, ex.Message, null);
            }
        }

        /// <summary>
        /// Applies one Col element to the grid column named by its Name attribute; an unknown name
        /// is ignored. The DisplayIndex and Width attributes are used only when the column is
        /// visible.
        /// </summary>
        private void setColumn(XmlTextReader reader)
        {
            GridColumn gridCol = this.Columns[reader.GetAttribute("Name")];
            if (gridCol != null)
            {
                // Every configured column gets a Numeric format type, whatever its data type,
                // together with the saved format string.
                gridCol.DisplayFormat.FormatType = FormatType.Numeric;
                gridCol.DisplayFormat.FormatString = reader.GetAttribute("Format");

                // A missing Visible attribute is read with true as the default, so the column
                // stays visible.
                bool visible = Utility.GetBoolValue(reader.GetAttribute("Visible"), true);
                gridCol.Visible = visible;
                if (visible)
                {
                    int displayIndex = -1;
                    if (int.TryParse(reader.GetAttribute("DisplayIndex"), out displayIndex))
                    {
                        // DisplayIndex is clamped: with 5 columns a saved 7 becomes 4, a saved 2
                        // stays 2, and -1 leaves the position unchanged.
                        if (displayIndex >= this.Columns.Count)
                        {
                            gridCol.VisibleIndex = this.Columns.Count - 1;
                        }
                        if (displayIndex != -1 && displayIndex < this.Columns.Count)
                        {
                            gridCol.VisibleIndex = displayIndex;
                        }
                    }
                    int width = 0;
                    if (int.TryParse(reader.GetAttribute("Width"), out width))
                    {
                        gridCol.Width = width;
                    }
                }
                // Matched case-insensitively: "Descending" and "Ascending" set the sort order, and
                // any other non-empty text, such as "None", clears it. A missing attribute leaves
                // the sort as it is.
                string so = reader.GetAttribute("Order");
                if (!String.IsNullOrEmpty(so))
                {
                    if (String.Compare(so, "Descending", true) == 0)
                    {
                        gridCol.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    }

                    else if (String.Compare(so, "Ascending", true) == 0)
                    {
                        gridCol.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    }

                    else
                    {
                        gridCol.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the layout that loadConfig reads. It does nothing before loadConfig has run,
        /// while the control is hidden, or when there are no columns. Hidden columns are written
        /// first and visible ones follow in VisibleColumns order. On reload the visible columns are
        /// placed one by one in ascending order, which rebuilds the same left-to-right order.
        /// </summary>
        private void saveConfig()
        {
            try
            {
                if (!m_LoadedConfig || !this.Visible || this.Columns.Count == 0) return;

                string fileName = Path.Combine(Utility.GetLoginUserConfigPath, "DGV_" + this.Name + ".cfg");

                // The file is created or overwritten; any I/O error is reported through
                // Utility.SetError.
                using (XmlTextWriter writer = new XmlTextWriter(fileName, null))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Grid");
                    writer.WriteAttributeString("Name", this.Name);
                    foreach (GridColumn gridCol in this.gridView1.Columns)
                    {
                        //记录所有隐藏的列
                        if (!gridCol.Visible)
                        {
                            writer.WriteStartElement("Col");
                            writer.WriteAttributeString("Name", gridCol.Name);
                            writer.WriteAttributeString("DisplayIndex", gridCol.VisibleIndex.ToString());
                            writer.WriteAttributeString("Format", gridCol.DisplayFormat.FormatString);
                            writer.WriteAttributeString("Width", gridCol.Width.ToString());
                            // SortOrder is written as its enum name (Ascending, Descending or
                            // None), which is the text setColumn compares against.
                            writer.WriteAttributeString("Order", gridCol.SortOrder.ToString());
                            writer.WriteAttributeString("Visible", gridCol.Visible.ToString());
                            writer.WriteEndElement();
                        }
                    }

                    foreach (GridColumn gridCol in this.gridView1.VisibleColumns)
                    {
                        writer.WriteStartElement("Col");
                        writer.WriteAttributeString("Name", gridCol.Name);
                        writer.WriteAttributeString("DisplayIndex", gridCol.VisibleIndex.ToString());
                        writer.WriteAttributeString("Format", gridCol.DisplayFormat.FormatString);
                        writer.WriteAttributeString("Width", gridCol.Width.ToString());
                        writer.WriteAttributeString("Order", gridCol.SortOrder.ToString());
                        writer.WriteAttributeString("Visible", gridCol.Visible.ToString());
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                Utility.SetError(this, ex.Message, null);
            }
        }

        #endregion

        #region 右键菜单

        /// <summary>
        /// Decides whether the Export submenu is enabled; the value is read each time the context
        /// menu opens, and it starts false.
        /// </summary>
        public bool RightExport
        {
            get
            {
                return this.m_RightExport;
            }
            set
            {
                this.m_RightExport = value;
            }
        }

        #region 属性变量

        /// <summary>
        /// 导出
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmenuOut = null;

        private bool m_RightExport = false;

        #endregion

        /// <summary>
        /// Only calls the base handler.
        /// </summary>
        protected override void OnClick(EventArgs ev)
        {
            base.OnClick(ev);
        }

        /// <summary>
        /// Receives the menu name, work table name, operation label, number of cells involved, keys
        /// string and a description of the columns involved.
        /// </summary>
        public delegate void tsmenuOutDelegate(string menu, string workTableName, string operationType, int cellCount, string keysString, string cellsName);

        /// <summary>
        /// Public delegate field; when set, the export handlers and multi-cell Ctrl+C call it after
        /// they run.
        /// </summary>
        public tsmenuOutDelegate tsmenuOutfile;

        /// <summary>
        /// Builds the context menu with a column-settings item and an Export submenu holding Excel,
        /// CSV and text entries. Each call builds a new menu and replaces the control's
        /// ContextMenuStrip.
        /// </summary>
        public void initMenu()
        {
            this.tsmenuOut = new System.Windows.Forms.ToolStripMenuItem();

            System.Windows.Forms.ToolStripMenuItem tsmenuOutexls = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem tsmenuOutcsv = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem tsmenuOuttxt = new System.Windows.Forms.ToolStripMenuItem();


            //导出菜单
            // 
            // tsmenuOut
            // 
            this.tsmenuOut.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmenuOutexls, tsmenuOutcsv, tsmenuOuttxt });

            this.tsmenuOut.Name = "tsmenuOut";
            this.tsmenuOut.Size = new System.Drawing.Size(94, 22);
            this.tsmenuOut.Text = "导出";

            System.Windows.Forms.ToolStripMenuItem settingItem = new System.Windows.Forms.ToolStripMenuItem();
            settingItem.Name = "settingColumns";
            settingItem.Size = new System.Drawing.Size(94, 22);
            settingItem.Text = "设置表格显示列";
            settingItem.Click += new EventHandler(settingColumns_Click);

            // 
            // tsmenuOutexls
            // 
            tsmenuOutexls.Name = "tsmenuOutexls";
            tsmenuOutexls.Size = new System.Drawing.Size(142, 22);
            tsmenuOutexls.Text = "导出EXCEL";
            tsmenuOutexls.Click += new System.EventHandler(this.tsmenuOutexls_Click);
            // 
            // tsmenuOutcsv
            // 
            tsmenuOutcsv.Name = "tsmenuOutcsv";
            tsmenuOutcsv.Size = new System.Drawing.Size(142, 22);
            tsmenuOutcsv.Text = "导出CSV";
            tsmenuOutcsv.Click += new System.EventHandler(this.tsmenuOutcsv_Click);
            // 
            // tsmenuOuttxt
            // 
            tsmenuOuttxt.Name = "tsmenuOuttxt";
            tsmenuOuttxt.Size = new System.Drawing.Size(142, 22);
            tsmenuOuttxt.Text = "导出文本文件";
            tsmenuOuttxt.Click += new System.EventHandler(this.tsmenuOuttxt_Click);

            ContextMenuStrip contextMenu = new ContextMenuStrip();
            contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { settingItem, this.tsmenuOut });
            // The Export item is enabled or disabled on every opening, so a change to RightExport
            // shows up the next time the menu opens.
            contextMenu.Opening += new System.ComponentModel.CancelEventHandler(contextMenu_Opening);
            this.ContextMenuStrip = contextMenu;
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.tsmenuOut.Enabled = m_RightExport;
        }

        #region 右键菜单处理

        private void settingColumns_Click(object sender, EventArgs e)
        {
            ShowSettingDialog(this);
        }

        //导出文本
        private void tsmenuOuttxt_Click(object sender, System.EventArgs e)
        {
            // Suggests a name made of "dgv" and a yyyyMMddHHmmss timestamp. After the export it
            // offers the file location and reports rows × visible columns as the cell count: 10
            // rows and 4 visible columns report 40.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
                dlg.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                // This dialog opens without an owner, while the Excel and CSV dialogs use
                // Utility.AppMainform; an empty file name is also rejected here.
                if (dlg.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(dlg.FileName))
                {
                    IOctrl.putout_DataGrid_Text(this, dlg.FileName);
                    WFPPublic.IOctrl.OpenFileFolder(dlg.FileName, "导出成功!", this.FindForm());

                    if (tsmenuOutfile != null)
                        tsmenuOutfile(m_memu, m_workTableName, "导出文本文件", this.RowCount() * this.ColumnCount(true), KeysString, "所有显示列");
                }
            }
        }
        //导出EXCEL
        private void tsmenuOutexls_Click(object sender, System.EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                // The filter offers .xls and .htm; whichever name the user picks goes straight to
                // putout_DataGrid_xls.
                dlg.Filter = "电子表格xls|*.xls|网页文件*.htm|*.htm";
                dlg.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
                string filename;
                if (dlg.ShowDialog(WFPPublic.Utility.AppMainform) == DialogResult.OK)
                {
                    filename = dlg.FileName;
                    IOctrl.putout_DataGrid_xls(this, filename);
                    WFPPublic.IOctrl.OpenFileFolder(dlg.FileName, "导出成功!", this.FindForm());
                    //记录操作行为
                    if (tsmenuOutfile != null)
                        tsmenuOutfile(m_memu, m_workTableName, "导出Excel文件", this.RowCount() * this.ColumnCount(true), KeysString, "所有显示列");
                }
            }
        }
        //导出CSV
        private void tsmenuOutcsv_Click(object sender, System.EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                // Same flow as the Excel handler: a timestamped default name, the CSV exporter,
                // the file location prompt, and the rows × visible columns count.
                dlg.Filter = "CSV文件|*.csv";
                dlg.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                string filename;
                if (dlg.ShowDialog(WFPPublic.Utility.AppMainform) == DialogResult.OK)
                {
                    filename = dlg.FileName;
                    IOctrl.putout_DataGrid_csv(this, filename);
                    WFPPublic.IOctrl.OpenFileFolder(dlg.FileName, "导出成功!", this.FindForm());
                    //记录操作行为
                    if (tsmenuOutfile != null)
                        tsmenuOutfile(m_memu, m_workTableName, "导出Excel文件", this.RowCount() * this.ColumnCount(true), KeysString, "所有显示列");
                }
            }
        }

        #endregion

        #endregion

        #region 快捷键
        /// <summary>
        /// 快捷方式
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first, and a key it already handled is not reported.
            base.OnKeyDown(e);
            if (e.Handled) return;
            //Ctrl+C复制
            if (e.Control && e.KeyCode == Keys.C)
            {
                // Ctrl+C is marked handled in every case, but it is reported through tsmenuOutfile
                // only when more than one cell is selected.
                e.Handled = true;
                if (this.gridView1.GetSelectedCells().Length > 1)
                {
                    string str = "";
                    DevExpress.XtraGrid.Views.Base.GridCell[] cell = this.gridView1.GetSelectedCells();
                    List<int> colindex = new List<int>();
                    //删除重复列
                    for (int i = 0; i < cell.Length; i++)
                    {
                        // Collects the distinct absolute column indexes of the selected cells in
                        // first-seen order: cells in columns 2, 3, 2, 3 give [2, 3].
                        bool isColIndex = false;
                        if (colindex != null)
                        {
                            for (int j = 0; j < colindex.Count; j++)
                            {
                                if (colindex[j] == cell[i].Column.AbsoluteIndex) { isColIndex = true; break; }
                                isColIndex = false;
                            }
                        }
                        if (!isColIndex)
                            colindex.Add(cell[i].Column.AbsoluteIndex);
                    }
                    for (int k = 0; k < colindex.Count; k++)
                    {
                        // Builds a list of column Names that keeps a trailing comma, e.g. "A,B,".
                        // The count reported is the number of selected cells, not the number of
                        // columns.
                        str = str + gridView1.Columns[colindex[k]].Name + ",";
                    }
                    //记录操作行为
                    if (tsmenuOutfile != null)
                        tsmenuOutfile(m_memu, m_workTableName, "Ctrl+C复制", this.gridView1.GetSelectedCells().Length, KeysString, str);
                }
            }
        }
        #endregion

        #region IGrid 成员

        /// <summary>
        /// Lists every column not registered in m_HideColumns. After OK, each column is visible
        /// only if the dialog's VisileItems names it, so registered columns, which are never
        /// listed, end up hidden. The chosen formats are applied and the layout is saved. Cancel
        /// changes nothing.
        /// </summary>
        public void ShowSettingDialog(System.Windows.Forms.Control owner)
        {
            using (frmItemsSetting frmItem = new frmItemsSetting())
            {
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    if (m_HideColumns.IndexOf(this.Columns[i].Name) == -1)
                    {
                        frmItem.AddColumns(this.Columns[i].Name, this.Columns[i].Caption, this.Columns[i].ToolTip, this.Columns[i].DisplayFormat.FormatString, this.Columns[i].Visible, null);
                    }
                }

                if (frmItem.ShowDialog(owner) == DialogResult.OK)
                {
                    frmItemsSetting.SettingItem[] items = frmItem.VisileItems;
                    for (int i = 0; i < this.Columns.Count; i++)
                    {
                        bool isVisible = false;
                        string format = this.Columns[i].DisplayFormat.FormatString;
                        for (int j = 0; j < items.Length; j++)
                        {
                            // There is no break, so when several items share a name the last one's
                            // format wins.
                            if (items[j].itemName == this.Columns[i].Name)
                            {
                                isVisible = true;
                                format = items[j].itemFormat;
                            }
                        }
                        this.Columns[i].Visible = isVisible;
                        this.Columns[i].DisplayFormat.FormatString = format;
                    }
                    saveConfig();

                }
            }

        }

        /// <summary>
        /// Uses the view's row count when it is above zero; otherwise the DataView count, or 0 when
        /// there is no DataView.
        /// </summary>
        public int RowCount()
        {
            if (this.gridView1.RowCount > 0)
                return this.gridView1.RowCount;
            if (ViewSource != null)
                return ViewSource.Count;
            return 0;

        }

        public int ColumnCount(bool visible)
        {
            // true counts the visible columns; false counts every column, hidden ones included.
            if (visible == true)
                return this.Columns.View.VisibleColumns.Count;
            return this.Columns.Count;
        }

        public bool ColumnVisible(int index)
        {
            // An index outside the column range gives false here, 0 in ColumnWidth and null in
            // ColumnName and ColumnText.
            if (index > -1 && index < Columns.Count)
                return this.Columns[index].Visible;
            return false;
        }

        public int ColumnWidth(int index)
        {
            if (index > -1 && index < Columns.Count)
                return this.Columns[index].Width;
            return 0;
        }

        public string ColumnName(int index)
        {
            if (index > -1 && index < Columns.Count)
                return this.Columns[index].Name;
            return null;
        }

        public string ColumnText(int index)
        {
            if (index > -1 && index < Columns.Count)
                return this.Columns[index].GetCaption();
            return null;
        }

        /// <summary>
        /// Cell value for export code: null and DBNull are returned as they are, booleans become 1
        /// or 0, and all else becomes the view's display text, so formats and the combo and link
        /// text rules apply. Out-of-range indexes return null.
        /// </summary>
        public object Value(int rowIndex, int columnIndex)
        {
            if (rowIndex > -1 && rowIndex < this.gridView1.DataRowCount && columnIndex > -1 && columnIndex < Columns.Count)
            {                
                object cellValue = gridView1.GetRowCellValue(rowIndex, Columns[columnIndex]);
                if (cellValue == null || System.DBNull.Value == cellValue)
                    return cellValue;
                if (cellValue is Boolean)
                    return (bool)cellValue ? 1 : 0;
                return gridView1.GetRowCellDisplayText(rowIndex, Columns[columnIndex]);
            }
            return null;
        }

        /// <summary>
        /// Looks the column up by Name and returns its absolute index, or -1 when there is no such
        /// column.
        /// </summary>
        public int ColumnIndex(string colName)
        {
            GridColumn gridCol = this.Columns[colName];
            if (gridCol != null)
                return gridCol.AbsoluteIndex;
            return -1;
        }
        /// <summary>
        /// 设置列的数据源
        /// </summary>
        public void SetColumnDataSource(string colName, object dataSource)
        {
            // Only combo-box columns take the data source; other and unknown columns are ignored.
            // Any exception is rethrown as a plain Exception whose message is the column name
            // followed by the original message, e.g. "Ax" for column "A".
            try
            {
                GridColumn gridCol = this.Columns[colName];
                if (gridCol != null)
                {
                    WFPGridComboBoxColumn realGridCol = gridCol as WFPGridComboBoxColumn;
                    if (realGridCol != null)
                    {
                        realGridCol.DataSource = dataSource;
                    }
                }
            }
            catch (Exception e)
            {
                //捕获错误 抛出信息
                e = new Exception(colName + e.Message);
                throw e;
            }
        }

        //设置列的序号 colindex 列 index 序号
        public void SetDisplayIndex(int index, int colindex)
        {
            // index selects the column by absolute index, and colindex becomes its visible
            // position.
            this.Columns[index].VisibleIndex = colindex;
        }

        //设置列宽 index=0-this.ColumnCount(true)
        public void ColumnWidth(int index, int colWidth)
        {
            // index is an absolute column index; an out-of-range value throws from the collection
            // indexer.
            this.Columns[index].Width = colWidth;
        }

        //返回指定列的下个显示列
        public int NextVisibleColumn(int index)
        {
            // Takes the column shown at visible position index and returns its absolute index, or
            // -1 when no column sits at that position.
            GridColumn gridCol = Columns.View.GetVisibleColumn(index);
            if (gridCol != null)
                return Columns.IndexOf(gridCol);
            return -1;
        }

        //关联数据集
        public DataView ViewSource
        {
            // Null whenever DataSource is not a DataView, which turns off every ViewSource
            // fallback in this class.
            get { return this.DataSource as DataView; }
        }

        //当前的行
        public int CurrentRowIndex
        {
            get
            {
                // The getter returns m_CurrentIndex and reloads it from the view only when it is
                // below -1. The setter writes m_FocusedRowIndex, which only Load applies, so a
                // value set now is not returned by the getter.
                if (m_CurrentIndex < -1 && ViewSource != null && ViewSource.Count > 0)
                {
                    m_CurrentIndex = this.gridView1.FocusedRowHandle;
                }
                return m_CurrentIndex;
            }
            set { m_FocusedRowIndex = value; }
        }

        public DataRow CurrentDataRow
        {
            get
            {
                // Same rule as CurrentRow: the focused data row first, then ViewSource at
                // m_CurrentIndex, using 0 for -1.
                if (gridView1.GetFocusedDataRow() != null)
                {
                    return gridView1.GetFocusedDataRow();
                }
                else
                {
                    if (ViewSource != null && ViewSource.Count > 0)
                    {
                        if (m_CurrentIndex == -1) m_CurrentIndex = 0;
                        return ViewSource[m_CurrentIndex].Row;
                    }
                    else return null;
                }
            }
        }

        public DataRow[] SelectedDataRows
        {
            get
            {
                // Selected group rows have no DataRow, so their entries in the result are null.
                int[] drs = this.gridView1.GetSelectedRows();
                DataRow[] dr = new DataRow[drs.Length];
                //从0开始循环获取选中的行
                for (int i = 0; i < dr.Length; i++)
                {
                    dr[i] = gridView1.GetDataRow(drs[i]);
                }
                return dr;
            }
        }

        public bool IsImageGrid
        {
            get { return this.m_IsImageGrid; }
            set { this.m_IsImageGrid = value; }
        }

        /// <summary>
        /// Range-checked row lookup: view rows when the view has any, otherwise DataView rows; null
        /// when the index is out of range.
        /// </summary>
        public DataRow GetDataRows(int rowIndex)
        {
            if (this.gridView1.RowCount > 0)
            {
                if (rowIndex > -1 && rowIndex < this.gridView1.RowCount)
                {
                    return this.gridView1.GetDataRow(rowIndex);
                }
            }
            else if (ViewSource != null && ViewSource.Count > rowIndex && rowIndex > -1)
            {
                return ViewSource[rowIndex].Row;
            }

            return null;
        }

        /// <summary>
        /// Out-of-range arguments keep the current focus. When the view has rows the row is
        /// focused; otherwise the index goes into m_CurrentIndex, so CurrentRow and CurrentDataRow
        /// return that DataView row.
        /// </summary>
        public void SetCurrent(int rowIndex, int colIndex)
        {
            int currRowIndex = this.gridView1.FocusedRowHandle;
            int currColIndex = -1;
            if (this.gridView1.FocusedColumn != null) currColIndex = this.gridView1.FocusedColumn.AbsoluteIndex;

            if (this.gridView1.RowCount > 0)
            {
                if (rowIndex > -1 && rowIndex < this.gridView1.RowCount)
                {
                    currRowIndex = rowIndex;
                }
            }
            else if (ViewSource != null && ViewSource.Count > rowIndex && rowIndex > -1)
            {
                currRowIndex = rowIndex;
            }

            if (colIndex > -1 && colIndex < this.Columns.Count)
            {
                currColIndex = colIndex;
            }

            if (currColIndex != -1) this.gridView1.FocusedColumn.AbsoluteIndex = currColIndex;
            if (currRowIndex != -1)
            {
                if (this.gridView1.RowCount > 0)
                {
                    this.gridView1.FocusedRowHandle = currRowIndex;
                }
                else
                {
                    m_CurrentIndex = currRowIndex;
                }
            }
        }

        public void DevFilterRow(bool IsFilterRow)
        {
            // Shows or hides the view's auto-filter row.
            this.gridView1.OptionsView.ShowAutoFilterRow = IsFilterRow;
        }

        /// <summary>
        /// Menu name, work table name and keys string passed to tsmenuOutfile by the exports and
        /// Ctrl+C; all three stay empty until GetMemuName is called.
        /// </summary>
        string m_memu = "";
        string m_workTableName = "";
        public string KeysString = "";

        //tsmenuOutfile主菜单名 工作表名
        public void GetMemuName(string memu, string workTableName, string keysString)
        {
            // Stores the three values that later tsmenuOutfile calls pass along.
            this.m_memu = memu;
            this.m_workTableName = workTableName;
            this.KeysString = keysString;
        }

        public Control DataGridCtrl
        {
            get { return this; }
        }

        /// <summary>
        /// Column rights table; objname names the grid column, and hidden, rightselect, enable and
        /// rightedit are optional bool columns.
        /// </summary>
        DataTable columnRightList;

        public DataTable ColumnRightList
        {
            get
            {
                return columnRightList;
            }
            set
            {
                //设置字段权限
                columnRightList = value;
                // Rules are applied at once to the columns that exist now, hiding first and then
                // locking editing; columns added later are not affected.
                setColumnHidden();
                setColumnEdit();
            }
        }
        /// <summary>
        /// Runs only when the table has an objname column. A column is hidden and removed from the
        /// customization form when hidden is true or rightselect is false; a missing hidden column
        /// counts as false and a missing rightselect as true. A DBNull cell in either makes the
        /// bool cast throw.
        /// </summary>
        private void setColumnHidden()
        {
            if (columnRightList.Columns.Contains("objname"))
            {
                foreach (DataRow dr in columnRightList.Rows)
                {
                    string objname = dr["objname"].ToString();
                    bool r_hidden = columnRightList.Columns.Contains("hidden") ? (bool)dr["hidden"] : false;
                    bool r_rightselect = columnRightList.Columns.Contains("rightselect") ? (bool)dr["rightselect"] : true;
                    bool isHiddenColumn = (r_hidden || !r_rightselect) ? true : false;
                    GridColumn g = gridView1.Columns.ColumnByName(objname);
                    if (g != null && isHiddenColumn)
                    {
                        g.Visible = false;
                        g.OptionsColumn.ShowInCustomizationForm = false;
                    }
                }
            }
        }

        /// <summary>
        /// A column becomes non-editable when enable is true or rightedit is false: enable false
        /// with rightedit true leaves it editable, while enable true locks it. Missing columns
        /// count as true. This method never turns editing back on.
        /// </summary>
        private void setColumnEdit()
        {
            if (columnRightList.Columns.Contains("objname"))
            {
                foreach (DataRow dr in columnRightList.Rows)
                {
                    string objname = dr["objname"].ToString();
                    bool r_enable = columnRightList.Columns.Contains("enable") ? (bool)dr["enable"] : true;
                    bool r_rightedit = columnRightList.Columns.Contains("rightedit") ? (bool)dr["rightedit"] : true;
                    bool isReadOnly = (r_enable || !r_rightedit) ? true : false;
                    GridColumn g = gridView1.Columns.ColumnByName(objname);
                    if (g != null && isReadOnly)
                    {
                        g.OptionsColumn.AllowEdit = false;
                    }
                }
            }
        }

        /// <summary>
        /// Explicit IGrid Name, mapped to the control's Name, which also sets the layout file name
        /// and the Grid Name attribute.
        /// </summary>
        string WFPPublic.IGrid.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        #endregion


    }
}
