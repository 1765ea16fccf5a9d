/*
 * Displays a DataView in a DevExpress advanced banded grid whose stacked band headers are built
 * from '|'-separated captions, and exposes the grid through the WFPPublic.IGrid row and column
 * API. setDataSource looks up captions in a field-info table, rebuilds the band tree and binds the
 * data. The view's DataSourceChanged handler can then swap in a placeholder image table, attaches
 * each column to the band named after it and applies the per-user column file. saveConfig writes
 * that file back after the settings dialog and on Dispose. When the view has no rows, row lookups
 * fall back to ViewSource and the m_CurrentIndex field. Export menu items and multi-cell Ctrl+C
 * report through tsmenuOutfile, using the menu, table and key text stored by GetMemuName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Data;
using wfp.classlibrary.Properties;

namespace wfp.classlibrary
{
    /// <summary>
    /// MainView and advBandedGridView1 are the same view object, set in InitializeComponent, so
    /// members that read either one see the same rows and columns.
    /// </summary>
    public class WFPGridMultilayerControl : DevExpress.XtraGrid.GridControl, WFPPublic.IGrid
    {
        /// <summary>
        /// Signature of CellDoubleClick: the second argument is the focused row as a DataRowView,
        /// so handlers get the bound row and not mouse data.
        /// </summary>
        public delegate void DevCellDoubleClick(object sender, DataRowView e);
        public delegate void RowChangedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Arguments of an export or copy notification: menu and workTableName come from
        /// GetMemuName, operationType is a fixed label per action, cellCount is the number of cells
        /// written or copied, keysString is KeysString, and cellsName names the columns involved.
        /// </summary>
        public delegate void tsmenuOutDelegate(string menu, string workTableName,
                  string operationType, int cellCount,
                                             string keysString, string cellsName);

        /// <summary>
        /// 当前行发生变化
        /// </summary>
        public RowChangedDelegate RowChanged;

        /// <summary>
        /// 导出或复制时的通知
        /// </summary>
        public tsmenuOutDelegate tsmenuOutfile;

        #region 变量
        /// <summary>
        /// 获得focus当前列
        /// </summary>
        int m_FocusedColumnIndex = -1;
        /// <summary>
        /// 获得focus当前行
        /// </summary>
        int m_FocusedRowIndex = -1;
        /// <summary>
        /// 当前行对象
        /// </summary>
        int m_CurrentIndex = -1;

        /// <summary>
        /// Backing field for isAddSumRow; ShowSumRow does nothing while it is false.
        /// </summary>
        bool isaddsum = false;
        /// <summary>
        /// Set through IsFilter; gridView1_FocusedRowChanged clears it the first time focus lands
        /// on row handle 0, and skips that one RowChanged call.
        /// </summary>
        bool isFilter = false;

        /// <summary>
        /// When true, DataSourceChanged replaces picture-column values with a placeholder image and
        /// starts downloading the real images.
        /// </summary>
        bool m_IsImageGrid;
        
        /// <summary>
        /// Passed unchanged as keysString in every tsmenuOutfile notification; GetMemuName also
        /// sets it.
        /// </summary>
        public string KeysString = "";

        /// <summary>
        /// 载入了DataGird配置文件标志
        /// </summary>
        bool m_LoadedConfig;

        /// <summary>
        /// 隐藏的列
        /// </summary>
        List<string> m_HideColumns;
        #endregion
        #region 公共属性
        /// <summary>
        /// Turning it on also shows the view footer, where ShowSumRow puts its totals; turning it
        /// off clears only the flag and leaves the footer as it was.
        /// </summary>
        public bool isAddSumRow
        {
            set
            {
                isaddsum = value;
                if (value)
                {
                    this.advBandedGridView1.OptionsView.ShowFooter = true;
                }
            }
            get
            {
                return isaddsum;
            }
        }
        /// <summary>
        /// Write-only switch read by gridView1_FocusedRowChanged; set it before refiltering so that
        /// focus moving back to the first row does not raise RowChanged.
        /// </summary>
        public bool IsFilter
        {
            set
            {
                isFilter = value;
            }
        }
        /// <summary>
        /// Menu and work-table names stored by GetMemuName and reported as the first two
        /// tsmenuOutfile arguments; they stay empty until GetMemuName is called.
        /// </summary>
        string m_memu = "",m_workTableName = "";
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public WFPGridMultilayerControl()
        {
            // Must run first: it creates advBandedGridView1, which every later line of the
            // constructor configures.
            InitializeComponent();
            m_CurrentIndex = -1;
            m_LoadedConfig = false;
            // Filled by AddHideColumns before the control loads; the Load handler hides the named
            // columns and ShowSettingDialog leaves them out of its list.
            m_HideColumns = new List<string>();
            //加载控件菜单

            initMenu();

            //控制表格行列显示样式
            this.advBandedGridView1.OptionsView.ColumnAutoWidth = false;
            // Widens the row indicator so that the 1-based row numbers drawn by
            // gridView1_CustomDrawRowIndicator fit.
            this.advBandedGridView1.IndicatorWidth = 50;

            // Load applies the hidden-column list and the row handle given to CurrentRowIndex, so
            // both must be set before the control is first shown.
            this.Load += new EventHandler(WFPGridMultilayerControl_Load);


            // The grid starts read-only with no new-row line; the Editable property can switch
            // editing back on. KeepFocusedRowOnUpdate keeps the same row focused when the data
            // changes.
            this.advBandedGridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.advBandedGridView1.OptionsBehavior.KeepFocusedRowOnUpdate = true;
            this.advBandedGridView1.OptionsBehavior.Editable = false;
            this.advBandedGridView1.OptionsCustomization.AllowRowSizing = true;
            this.advBandedGridView1.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;

            //事件
            this.advBandedGridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(gridView1_RowStyle);
            // Link and combo-box columns show text that differs from their stored value, so the
            // display text is replaced here; clicks and painting are handled by the handlers
            // hooked next.
            this.advBandedGridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(gridView1_CustomColumnDisplayText);
            this.advBandedGridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(gridView1_CustomDrawRowIndicator);
            this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);

            this.advBandedGridView1.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(gridView1_RowCellClick);
            this.advBandedGridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            this.advBandedGridView1.DataSourceChanged += new EventHandler(WFPGridMultilayerControl_DataSourceChanged);
            // StartSorting copies the grid's column sort onto the DataView's Sort string.
            this.advBandedGridView1.StartSorting += new EventHandler(gridView1_StartSort);
        }

        /// <summary>
        /// Link columns are painted blue and underlined; the font is rebuilt from the current one,
        /// so its size and other styles are kept.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column is WFPGridMultilayerLinkLabelColumn)//超链接字段
            {
                e.Appearance.ForeColor = Color.Blue;
                Font ff = e.Appearance.Font;

                if (ff != null)
                {
                    e.Appearance.Font = new Font(ff, ff.Style | FontStyle.Underline);
                }
            }
        }

        /// <summary>
        /// Rebuilds ViewSource.Sort from the grid's sorted columns in sort order, putting each
        /// column Name in brackets and adding DESC to descending ones.
        /// </summary>
        void gridView1_StartSort(object sender, EventArgs e)
        {
            string ssort = "";


            foreach (BandedGridColumn col in this.advBandedGridView1.SortedColumns)
            {
                if (col.SortOrder == ColumnSortOrder.Ascending)
                {
                    ssort += "[" + col.Name + "],";

                }
                if (col.SortOrder == ColumnSortOrder.Descending)
                {
                    ssort += "[" + col.Name + "] DESC,";
                }
            }
            // Drops the trailing comma: sorting A ascending and then B descending builds "[A],[B]
            // DESC," and leaves "[A],[B] DESC". With no sorted columns, the empty string clears
            // the DataView's sort.
            if (ssort.Length > 0)
                ssort = ssort.Substring(0, ssort.Length - 1);
            this.ViewSource.Sort = ssort;
        }

        /// <summary>
        /// Clicking a link cell navigates to its target. The stored value is either a bare target
        /// or "caption{**}target", of which gridView1_CustomColumnDisplayText shows only the
        /// caption.
        /// </summary>
        void gridView1_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (e.Column is WFPGridMultilayerLinkLabelColumn)//超链接字段
            {
                try
                {
                    if (e.CellValue != null)
                    {
                        string url = null;
                        string str = e.CellValue.ToString();

                        // For "Report{**}target" the split gives two parts and the second,
                        // "target", is used; a value without the marker is used whole.
                        string[] sArray = str.Split(new string[] { @"{**}" }, StringSplitOptions.None);
                        if (sArray.Length > 1)
                        {
                            url = sArray[1];
                        }
                        else
                        {
                            url = str;
                        }
                        //进行导航
                        if (url != null)
                        {
                            // The target is first handed to WFPPublic.IOctrl.StartWFPExe; only
                            // when that returns 0 does the code try it as a web address.
                            if (WFPPublic.IOctrl.StartWFPExe(url, "WFP.EXE") == 0)
                            {
                                Uri uri;
                                // Only absolute http or https addresses are opened with the
                                // default handler; anything else shows the invalid-address
                                // message.
                                if (Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)
                                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                                {
                                    Process.Start(uri.AbsoluteUri);
                                }
                                else
                                {
                                    MessageBox.Show("导航失败:(地址无效)请检查您的目标地址!");
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception from the launch attempts shows the same invalid-address
                    // message instead of leaving the click event.
                    MessageBox.Show("导航失败:(地址无效)请检查您的目标地址!");
                }
            }
        }

        /// <summary>
        /// 添加隐藏列
        /// </summary>
        /// <param name="colName">列名,可重复调用</param>
        public void AddHideColumns(string colName)
        {
            // Repeated names are ignored, so the list holds each column name once.
            if (m_HideColumns.Contains(colName))
            {
                return;
            }
            m_HideColumns.Add(colName);
        }

        /// <summary>
        /// Runs when the control loads: hides each listed column found by its Name, skipping names
        /// that have no column, then focuses the row handle stored through CurrentRowIndex, which
        /// is -1 unless it was set.
        /// </summary>
        void WFPGridMultilayerControl_Load(object sender, EventArgs e)
        {
            //隐藏列
            foreach (string colName in m_HideColumns)
            {
                DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn col = this.advBandedGridView1.Columns.ColumnByName(colName);
                if (col != null)
                {
                    col.Visible = false;
                }
            }

            this.advBandedGridView1.FocusedRowHandle = m_FocusedRowIndex;
        }

        /// <summary>
        /// Keeps m_CurrentIndex equal to the focused handle, negative handles included. RowChanged
        /// is raised only for handles of 0 or more, and only when a handler is attached.
        /// </summary>
        void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            m_CurrentIndex = e.FocusedRowHandle;

            if (m_CurrentIndex >= 0)
            {
                if (this.RowChanged != null)
                {
                    if (isFilter)//过滤
                    {
                        // While isFilter is set, landing on handle 0 clears the flag and returns
                        // without raising RowChanged; focus on any other row still raises it and
                        // leaves the flag set.
                        if (m_CurrentIndex == 0)
                        {
                            isFilter = false;
                            return;
                        }
                        this.RowChanged(this, null);

                    }
                    else
                        this.RowChanged(this, null);
                }
            }
        }

        //定义合计行的方法
        public void ShowSumRow()
        {
            //添加合计行的字段

            if (isaddsum == true)
            {
                // Totals are added only when the grid is bound to a DataView; the candidate
                // columns come from the view's underlying DataTable.
                DataView dv = this.DataSource as DataView;
                if (dv != null)
                {
                    DataTable dt = dv.Table;

                    string sfielename;
                    bool isB = false;
                        foreach (DataColumn dc in dt.Columns)
                        {
                            sfielename = dc.ColumnName;
                                // The columns objid, Parentid and objorder, in any letter case,
                                // never get a total.
                                if (string.Compare(sfielename, "objid", true) != 0  && string.Compare(sfielename, "Parentid", true) != 0  && string.Compare(sfielename, "objorder", true) != 0  )
                                {
                                    // Each test is an ends-with check: LastIndexOf finds the last
                                    // occurrence, and its index must equal the name length minus
                                    // the suffix length. Names ending in 率 (rate), or in the
                                    // unit-price, quote, purchase-price, sale-price, market-price
                                    // or cost-price suffixes, are skipped.
                                    if (!((sfielename.LastIndexOf("率") >= 0  && sfielename.LastIndexOf("率") == sfielename.Length - 1) ||

                                        (sfielename.LastIndexOf("单价") >= 0  && sfielename.LastIndexOf("单价") == sfielename.Length - 2) ||

                                        (sfielename.LastIndexOf("报价") >= 0  && sfielename.LastIndexOf("报价") == sfielename.Length - 2) ||

                                        (sfielename.LastIndexOf("进货价") >= 0  && sfielename.LastIndexOf("进货价") == sfielename.Length - 3) ||

                                        (sfielename.LastIndexOf("销售价") >= 0  && sfielename.LastIndexOf("销售价") == sfielename.Length - 3) ||

                                        (sfielename.LastIndexOf("市场价") >= 0  && sfielename.LastIndexOf("市场价") == sfielename.Length - 3) ||

                                        (sfielename.LastIndexOf("成本价") >= 0  && sfielename.LastIndexOf("成本价") == sfielename.Length - 3)))
                                    {
                                        // Only visible value-type columns other than DateTime
                                        // qualify; the grid column is looked up by the
                                        // DataColumn's name.
                                        if (dc.DataType.IsValueType == true && dc.DataType.Name != "DateTime"  && this.advBandedGridView1.Columns[dc.ColumnName].Visible == true)
                                        {
                                            // Integer columns are summed in general format, so 12
                                            // and 30 show "42". Single, Double and Decimal sums
                                            // use two decimals, so 1.5 and 2.25 show "3.75". Other
                                            // value types, such as Boolean, get no total.
                                            switch (dc.DataType.Name)
                                            {
                                                case "Int32":
                                                    this.advBandedGridView1.Columns[dc.ColumnName].Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dc.ColumnName, "{0:G}")});
                                                    continue;
                                                case "Int64":
                                                    this.advBandedGridView1.Columns[dc.ColumnName].Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dc.ColumnName, "{0:G}")});
                                                    continue;
                                                case "Single":
                                                    this.advBandedGridView1.Columns[dc.ColumnName].Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dc.ColumnName, "{0:F2}")});
                                                    continue;
                                                case "Double":
                                                    this.advBandedGridView1.Columns[dc.ColumnName].Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dc.ColumnName, "{0:F2}")});
                                                    continue;
                                                case "Decimal":
                                                    this.advBandedGridView1.Columns[dc.ColumnName].Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, dc.ColumnName, "{0:F2}")});
                                                     continue;
                                                default:
                                                    continue;
                                            }
                                        }
                                    }
                                }
                        }
                }
            }
        }

        /// <summary>
        /// DataSource改变后，载入配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WFPGridMultilayerControl_DataSourceChanged(object sender, EventArgs e)
        {
            // In image mode the bound table is replaced by imageGridTable's copy, whose picture
            // columns hold placeholder bytes. The original table, which still holds the image
            // addresses, is passed to LoadColumnImage to fetch the real pictures.
            if (this.m_IsImageGrid)
            {
                DataView dataView = this.DataSource as DataView;
                if (dataView != null)
                {
                    DataTable dt = dataView.Table;
                    dataView.Table = imageGridTable(dt);
                    LoadColumnImage(dt, false);
                }
            }
            
            // Band assignment and the config file need bound columns, so nothing more happens
            // while the view has no data source.
            if (this.MainView.DataSource != null)
            {
                //定义列
                DevExpress.XtraGrid.Views.BandedGrid.BandedGridView band = advBandedGridView1;
                // The band changes are wrapped in Begin/End update calls so that the view redraws
                // once, after every column is placed.
                band.BeginUpdate();
                band.BeginDataUpdate();

                //设置每个col对应的Band
                setCol2Band(band);

                band.EndUpdate();
                band.EndDataUpdate();

                //载入配置文件
                loadConfig();
            }
        }

        /// <summary>
        /// Builds a copy of the table for image mode: the same rows, but each column under a
        /// WFPGridMultilayerPictureColumn becomes byte[] and holds the placeholder image. Returns
        /// null when the source has no rows.
        /// </summary>
        private DataTable imageGridTable(DataTable dt_worktable)
        {
            DataTable lstable = new DataTable();
            // Clone copies only the schema; the column types can still be changed because the copy
            // has no rows yet.
            lstable = dt_worktable.Clone();//克隆表结构

            int rowcount = dt_worktable.Rows.Count;
            int colcount = dt_worktable.Columns.Count;

            byte[] bbytes = null;
            GridColumn gridcol;
            // Grid column j is paired with table column j by position, so the grid needs at least
            // as many columns as the table. The type change itself uses the grid column's
            // FieldName.
            for (int j = 0; j < colcount; j++)
            {
                gridcol = this.Columns[j];
                if (gridcol is WFPGridMultilayerPictureColumn)
                {
                    lstable.Columns[gridcol.FieldName].DataType = typeof(byte[]);
                }
            }

            for (int i = 0; i < rowcount; i++)
            {
                DataRow dr = lstable.NewRow();
                for (int j = 0; j < colcount; j++)
                {
                    // Any byte[] column gets the placeholder, including one that was already
                    // byte[] in the source; other cells are copied by position from the source
                    // row.
                    if (lstable.Columns[j].DataType == typeof(byte[]))
                    {
                        // The placeholder GIF bytes are made once, and the same array is shared by
                        // every placeholder cell.
                        if (bbytes == null)
                            bbytes = WFPPublic.Utility.BitmapToBytes(Resources.loadpicture, System.Drawing.Imaging.ImageFormat.Gif);
                        dr[j] = bbytes;
                    }
                    else
                    {
                        dr[j] = dt_worktable.Rows[i][j];
                    }
                }
                lstable.Rows.Add(dr);
            }
            // An empty source gives null and not an empty table.
            if (lstable != null && lstable.Rows.Count > 0)
                return lstable;
            else
                return null;
        }

        /// <summary>
        /// Combo-box columns that have a DataSource show the text that their GetDisplayText maps
        /// from the stored value; link columns show only the caption part of "caption{**}target"
        /// values.
        /// </summary>
        void gridView1_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            WFPGridMultilayerComboBoxColumn col = e.Column as WFPGridMultilayerComboBoxColumn;
            if (col != null && col.DataSource != null)
            {
                e.DisplayText = col.GetDisplayText(e.Value);
            }
            else if (e.Column is WFPGridMultilayerLinkLabelColumn && e.Value != null)
            {
                string str = e.Value.ToString();

                string[] sArray = str.Split(new string[] { @"{**}" }, StringSplitOptions.None);
                if (sArray.Length > 1)
                {
                    e.DisplayText = sArray[0];
                }
                else
                {
                    e.DisplayText = str;
                }
            }
        }

        /// <summary>
        /// Colors each row from an optional WFPCOLOR column of the DataView; without one, it gives
        /// odd rows a light yellow background.
        /// </summary>
        void gridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            //如果没有指定格式化列
            if (ViewSource == null || e.RowHandle < 0 || e.RowHandle >= ViewSource.Count || ViewSource.Table == null || !ViewSource.Table.Columns.Contains("WFPCOLOR"))
            {
                return;
            }

            // The row handle is used directly as the DataView index, so the color comes from the
            // row at that position in the view.
            string strColor = ViewSource[e.RowHandle]["WFPCOLOR"].ToString();
            Color c = Color.Empty;
            // A WFPCOLOR text that GetNameColor parses becomes the row background; the assignment
            // is skipped when that color is already set.
            if (WFPPublic.Utility.GetNameColor(strColor, out c))
            {
                if (c != e.Appearance.BackColor)
                {
                    e.Appearance.BackColor = c;
                }
            }
            else
            {
                // Without a usable color, odd handles (1, 3, 5 and so on) get LightYellow, which
                // alternates the bands. Rows that are already red, or whose background equals
                // their text color, keep their color.
                if (e.RowHandle % 2 == 1)
                {
                    Color altColor = Color.LightYellow;
                    if (e.Appearance.BackColor != Color.Red && e.Appearance.BackColor != e.Appearance.ForeColor)
                    {
                        if (altColor != e.Appearance.BackColor)
                        {
                            e.Appearance.BackColor = altColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers data rows from 1 in the indicator column and marks group rows with "G" followed
        /// by their handle plus one.
        /// </summary>
        void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    //行序号
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                }
                else if ((e.RowHandle < 0) && (e.RowHandle > -1000))
                {
                    // Group rows have negative handles, so -1 shows "G0" and -3 shows "G-2";
                    // handles at -1000 or below are left as the grid draws them.
                    e.Info.Appearance.BackColor = Color.AntiqueWhite;
                    e.Info.DisplayText = "G" + (e.RowHandle + 1).ToString();
                }
            }
        }

        #region 属性
        /// <summary>
        /// 双击事件
        /// </summary>
        public event DevCellDoubleClick CellDoubleClick;
        /// <summary>
        /// 获得表格bandedGridView
        /// </summary>
        public DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView AdvBandedGridView1
        {
            // Gives callers the underlying view for settings that this class does not wrap.
            get
            {
                return this.advBandedGridView1;
            }
        }
        /// <summary>
        /// 引发双击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoubleClick(EventArgs ev)
        {
            base.OnDoubleClick(ev);

            //双击单击事件
            if (CellDoubleClick != null)
            {
                // Only the focused row is reported, not the row under the pointer; with no focused
                // row, no event is raised.
                object objRow = this.AdvBandedGridView1.GetFocusedRow();
                if (objRow != null)
                {
                    // The cast requires the bound source to yield DataRowView rows, as a DataView
                    // does.
                    DataRowView dataRow = (DataRowView)objRow;
                    CellDoubleClick(this, dataRow);
                }
            }
        }
        /// <summary>
        /// 获得或设置Editable, 表示是否允许编辑
        /// </summary>
        public bool Editable
        {
            // Wraps OptionsBehavior.Editable, which the constructor sets to false.
            get
            {
                return this.advBandedGridView1.OptionsBehavior.Editable;
            }
            set
            {
                this.advBandedGridView1.OptionsBehavior.Editable = value;
            }
        }
        /// <summary>
        /// 获得或设置是否获取焦点行
        /// </summary>
        public bool KeepFocusedRowOnUpdate
        {
            get
            {
                return this.advBandedGridView1.OptionsBehavior.KeepFocusedRowOnUpdate;
            }
            set
            {
                this.advBandedGridView1.OptionsBehavior.KeepFocusedRowOnUpdate = value;
            }
        }
        /// <summary>
        /// 对表格定位
        /// </summary>
        /// <param name="fieldname">字段名</param>
        /// <param name="value">值</param>
        public int SetFocusedRowHandle(string fieldname, string value)
        {
            // Case-insensitive overload.
            return this.SetFocusedRowHandle(fieldname, value, true);
        }
        /// <summary>
        /// 对表格定位
        /// </summary>
        /// <param name="fieldname">字段名</param>
        /// <param name="value">值</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        public int SetFocusedRowHandle(string fieldname, string value, bool ignoreCase)
        {
            // Scans row handles from 0 upward and focuses the first one whose cell, read as a
            // string, matches value; returns that handle, or -1 when none matches.
            for (int i = 0; i < this.advBandedGridView1.RowCount; i++)
            {
                // A cell that is not a string reads as null, so it matches only when value is
                // null.
                if (string.Compare(this.advBandedGridView1.GetRowCellValue(i, fieldname) as string, value, ignoreCase) == 0)
                {
                    this.advBandedGridView1.FocusedRowHandle = i;
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 获得当前选中的行，row index base>=0
        /// </summary>
        /// <returns></returns>
        public int[] GetSelectRows()
        {
            // Returns the view's selected row handles as they are.
            return this.advBandedGridView1.GetSelectedRows();
        }
        /// <summary>
        /// 获得当前的DataRow，若不存在，返回null
        /// </summary>
        /// <returns></returns>
        public DataRow CurrentRow()
        {
            // Prefers the view's focused DataRow. When there is none, it falls back to ViewSource
            // at m_CurrentIndex, turning the unset value -1 into 0 and storing it, so the first
            // row comes back. It returns null only when there is no DataView or the DataView is
            // empty.
            if (this.advBandedGridView1.GetFocusedDataRow() == null)
            {
                if (ViewSource != null && ViewSource.Count > 0)
                {
                    if (m_CurrentIndex == -1)
                        m_CurrentIndex = 0;
                    return ViewSource[m_CurrentIndex].Row;
                }
                else
                {
                    return null;
                }
            }
            return this.advBandedGridView1.GetFocusedDataRow();
        }
        /// <summary>
        /// 获得指定位置DataRow
        /// </summary>
        /// <param name="rowHandle"></param>
        /// <returns></returns>
        public DataRow GetDataRow(int rowHandle)
        {
            // When the view shows no rows, the handle is used as a position in ViewSource instead.
            if (this.advBandedGridView1.RowCount == 0)
            {
                //数据源
                if (ViewSource != null && ViewSource.Count > 0)
                {
                    return ViewSource[rowHandle].Row;
                }
                return null;
            }
            return this.advBandedGridView1.GetDataRow(rowHandle);
        }

        //这个方法加载图片到表格
        public void LoadColumnImage(DataTable dataTable, bool isRefresh)
        {
            // Walks every row up to RowCount() and every picture column, starting one background
            // download per cell; dataTable rows and view rows are paired by the same position.
            int rowCount = this.RowCount();
            this.ColumnCount(true);
            

            for (int i = 0; i < rowCount; i++)
            {
               
                foreach (GridColumn col in this.Columns)
                {
                    // Picture cells are detected here as WFPGridMultilayerPictureColumn, as
                    // imageGridTable does.
                    if (col is WFPGridMultilayerPictureColumn)
                    {
                        // On a refresh, the cell first gets the cached placeholder so that the old
                        // picture is not shown while the new one downloads.
                        if (isRefresh)
                        {
                            if (loadImageBts == null)
                                loadImageBts = WFPPublic.Utility.BitmapToBytes(Resources.loadpicture, System.Drawing.Imaging.ImageFormat.Gif);
                            this.advBandedGridView1.SetRowCellValue(i, col, loadImageBts);
                        }

                        // GetURLImageBytes runs through the delegate's BeginInvoke, so each
                        // download happens on a thread-pool thread.
                        LoadImageInvoker invoker = delegate(string url)
                        {
                            return WFPPublic.Utility.GetURLImageBytes(url);
                        };
                        AsyncCallback callback = delegate(IAsyncResult ar)
                        {
                            try
                            {
                            LoadImageInfo info = ar.AsyncState as LoadImageInfo;
                            // EndInvoke runs on the thread-pool callback, so an exception from
                            // GetURLImageBytes is raised there and is caught below.
                            byte[] bts = info.Invoker.EndInvoke(ar);
                            // The grid may only be changed on its UI thread, so the downloaded
                            // bytes are written back through Control.BeginInvoke and the grid is
                            // then repainted.
                            this.BeginInvoke((MethodInvoker)(delegate
                            {
                                this.advBandedGridView1.SetRowCellValue(info.RowIndex, info.Column, bts);
                                this.Refresh();
                            }));
                            }
                            catch (Exception)
                            {
                                // The grid has no handle (not shown yet, or closed before the
                                // download finished).
                            }
                        };
                        // The cell's text is the image address. LoadImageInfo carries the row, the
                        // column and this same delegate instance, because EndInvoke must be called
                        // on the delegate that started the call.
                        invoker.BeginInvoke(dataTable.Rows[i][col.FieldName].ToString(), callback, new LoadImageInfo(i, col, invoker));
                    }
                    else if (isRefresh)
                    {
                        // On a refresh, non-picture cells are copied from dataTable into the view
                        // as well.
                        this.advBandedGridView1.SetRowCellValue(i, col, dataTable.Rows[i][col.FieldName]);
                    }
                }
            }
            
        }

        /// <summary>
        /// Signature used for the asynchronous image download in LoadColumnImage.
        /// </summary>
        private delegate byte[] LoadImageInvoker(string url);

        /// <summary>
        /// Cached placeholder bytes used by LoadColumnImage when refreshing; built on first use.
        /// </summary>
        private byte[] loadImageBts = null;


        /// <summary>
        /// State object handed to each download callback through IAsyncResult.AsyncState.
        /// </summary>
        private sealed class LoadImageInfo
        {
            private int m_RowIndex;
            private GridColumn m_Column;
            private LoadImageInvoker m_Invoker;

            public int RowIndex
            {
                get { return m_RowIndex; }
                set { m_RowIndex = value; }
            }
            public GridColumn Column
            {
                get { return m_Column; }
                set { m_Column = value; }
            }
            public LoadImageInvoker Invoker
            {
                get { return m_Invoker; }
                set { m_Invoker = value; }
            }
            public LoadImageInfo(int rowIndex, GridColumn gridColumn, LoadImageInvoker invoker)
            {
                m_RowIndex = rowIndex;
                m_Column = gridColumn;
                m_Invoker = invoker;
            }
        }

        /// <summary>
        /// 获得表格Columns
        /// </summary>
        public DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumnCollection Columns
        {
            get
            {
                // The banded view's own column collection; the index and name lookups in the IGrid
                // members below all go through it.
                return ((DevExpress.XtraGrid.Views.BandedGrid.BandedGridView)(this.advBandedGridView1)).Columns;
            }
        }
        /// <summary>
        /// 获得当前焦点所在列的索引
        /// </summary>
        public int FocusedColumnIndex
        {
            // The getter reads the absolute index of the view's focused column, so it needs a
            // column to be focused.
            get
            {
                return this.advBandedGridView1.FocusedColumn.AbsoluteIndex;
            }
            set
            {
                m_FocusedColumnIndex = value;
            }
        }
        /// <summary>
        /// 获得指定行，列的值
        /// </summary>
        /// <param name="rowHandle">行</param>
        /// <param name="fieldName">指定列</param>
        /// <returns></returns>
        public Object GetRowCellValue(int rowHandle, string fieldName)
        {
            // Reads the value by view row handle and field name.
            return this.advBandedGridView1.GetRowCellValue(rowHandle, fieldName);
        }
        #endregion

        #region 设置Grid配置
        /// <summary>
        /// 加载表格配置文件
        ///什么主列在前,不隐含等自定义格式
        /// </summary>
        private void loadConfig()
        {
            // Applies the per-user column file DGV_<Name>.cfg in the login user's config folder.
            // The file needs a Grid element whose Name attribute equals this control's Name, and
            // each Col element inside it is applied by setColumn. Errors are reported through
            // SetError instead of being thrown.
            try
            {
                // Load gridControl
                m_LoadedConfig = true;
                // m_LoadedConfig is already true at this point, so saveConfig can create the file
                // later even when none exists yet.
                string path = Path.Combine(WFPPublic.Utility.GetLoginUserConfigPath, "DGV_" + this.Name + ".cfg");
                if (!File.Exists(path))
                {
                    return;
                }
                using (XmlTextReader reader = new XmlTextReader(path))
                {
                    // With no resolver, the reader does not fetch external resources such as DTDs
                    // named in the file.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Grid")
                        {
                            // A Grid element for another name stops loading altogether.
                            if (reader.GetAttribute("Name") != this.Name)
                            {
                                return;
                            }
                            // The subtree reader moves the same underlying reader, so checking
                            // reader's node type and passing reader to setColumn sees each Col
                            // element as subReader reaches it.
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
                WFPPublic.Utility.SetError(this, ex.Message);
            }
        }

        /// <summary>
        /// Applies one Col element to the column found by its Name attribute; unknown names are
        /// ignored.
        /// </summary>
        private void setColumn(XmlTextReader reader)
        {
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn col = Columns[reader.GetAttribute("Name")];
            if (col != null)
            {
                // Every configured column gets numeric formatting with the saved Format string,
                // for example "N2".
                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                col.DisplayFormat.FormatString = reader.GetAttribute("Format");
                // A missing or unreadable Visible value counts as true; the owning band is shown
                // or hidden to match through setBandVisible.
                bool v = WFPPublic.Utility.GetBoolValue(reader.GetAttribute("Visible"), true);
                col.Visible = v;
                setBandVisible(col.OwnerBand, v);
                if (v)
                {
                    int dsIndex = -1;
                    // Position and width are applied only to visible columns; a DisplayIndex that
                    // does not parse, or is -1, leaves the position unchanged.
                    if (int.TryParse(reader.GetAttribute("DisplayIndex"), out dsIndex))
                    {
                        if (dsIndex >= Columns.Count)
                        {
                            col.VisibleIndex = Columns.Count - 1;
                        }
                        if (dsIndex != -1)
                        {
                            col.VisibleIndex = dsIndex;
                        }
                    }

                    int width = 0;
                    if (int.TryParse(reader.GetAttribute("Width"), out width))
                    {
                        col.Width = width;
                    }
                }

                // Order is matched without regard to case. "Ascending" or "Descending" sets that
                // sort, any other non-empty text clears it, and a missing attribute leaves the
                // sort as it is.
                string order = reader.GetAttribute("Order");
                if (!string.IsNullOrEmpty(order))
                {
                    if (string.Compare(order, "Descending", true) == 0)
                    {
                        col.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    }
                    else if (string.Compare(order, "Ascending", true) == 0)
                    {
                        col.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    }
                    else
                    {
                        col.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the column layout back to DGV_&lt;Name&gt;.cfg in the format that loadConfig
        /// reads, replacing the whole file.
        /// </summary>
        private void saveConfig()
        {
            try
            {
                // Skipped until a data source has gone through loadConfig, while the control is
                // not visible, or when the grid has no columns, so an unbound or hidden grid
                // leaves a saved layout untouched.
                if (!m_LoadedConfig || !this.Visible || Columns.Count == 0)
                {
                    return;
                }
                string path = Path.Combine(WFPPublic.Utility.GetLoginUserConfigPath, "DGV_" + this.Name + ".cfg");
                using (XmlTextWriter writer = new XmlTextWriter(path, null))
                {

                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Grid");
                    writer.WriteAttributeString("Name", this.Name);
                    // Hidden columns are written first, with their Visible attribute False.
                    foreach (DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn col in this.advBandedGridView1.Columns)
                    {
                        if (!col.Visible)
                        {
                            writer.WriteStartElement("Col");
                            writer.WriteAttributeString("Name", col.Name);
                            writer.WriteAttributeString("DisplayIndex", col.VisibleIndex.ToString());
                            writer.WriteAttributeString("Format", col.DisplayFormat.FormatString);
                            writer.WriteAttributeString("Width", col.Width.ToString());
                            writer.WriteAttributeString("Order", col.SortOrder.ToString());
                            writer.WriteAttributeString("Visible", col.Visible.ToString());
                            writer.WriteEndElement();
                        }
                    }
                    // Visible columns follow in on-screen order. SortOrder is written by its enum
                    // name, which setColumn's Ascending and Descending checks read back.
                    foreach (DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn col in this.advBandedGridView1.VisibleColumns)
                    {
                        writer.WriteStartElement("Col");
                        writer.WriteAttributeString("Name", col.Name);
                        writer.WriteAttributeString("DisplayIndex", col.VisibleIndex.ToString());
                        writer.WriteAttributeString("Format", col.DisplayFormat.FormatString);
                        writer.WriteAttributeString("Width", col.Width.ToString());
                        writer.WriteAttributeString("Order", col.SortOrder.ToString());
                        writer.WriteAttributeString("Visible", col.Visible.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                WFPPublic.Utility.SetError(this, ex.Message);
            }
        }
        #endregion

        #region 设置列菜单
        /// <summary>
        /// Backing field for RightExport; contextMenu_Opening enables the export submenu from it,
        /// so export is off until it is set.
        /// </summary>
        bool m_RightExport;
        public bool RightExport
        {
            get
            {
                return m_RightExport;
            }
            set
            {
                m_RightExport = value;
            }
        }
        protected override void OnClick(EventArgs ev)
        {
            base.OnClick(ev);
        }
        /// <summary>
        /// Kept as a field so that contextMenu_Opening can enable or disable the export submenu.
        /// </summary>
        ToolStripMenuItem tsmenuOut;
        // ***创建菜单***
        public void initMenu()
        {
            // Builds the context menu: a column-settings item plus an export submenu with Excel,
            // CSV and text entries, each wired to its click handler.
            ToolStripMenuItem settingColumns = new ToolStripMenuItem();
            tsmenuOut = new ToolStripMenuItem();

            ToolStripMenuItem tsmenuOutxls = new ToolStripMenuItem();
            ToolStripMenuItem tsmenuOutcsv = new ToolStripMenuItem();
            ToolStripMenuItem tsmenuOuttxt = new ToolStripMenuItem();

            //
            // tsmenuOut
            // 
            this.tsmenuOut.DropDownItems.AddRange(new ToolStripItem[] {tsmenuOutxls,tsmenuOutcsv,tsmenuOuttxt });
            this.tsmenuOut.Name = "tsmenuOut";
            this.tsmenuOut.Size = new Size(94, 22);
            this.tsmenuOut.Text = "导出";
            // 
            // settingColumns
            // 
            settingColumns.Name = "settingColumns";
            settingColumns.Size = new Size(94, 22);
            settingColumns.Text = "设置表格显示列";
            settingColumns.Click += new EventHandler(settingColumns_Click);

            // 
            // tsmenuOutexls
            // 
            tsmenuOutxls.Name = "tsmenuOutexls";
            tsmenuOutxls.Size = new Size(142, 22);
            tsmenuOutxls.Text = "导出EXCEL";
            tsmenuOutxls.Click += new EventHandler(tsmenuOutexls_Click);

            // 
            // tsmenuOutcsv
            // 
            tsmenuOutcsv.Name = "tsmenuOutcsv";
            tsmenuOutcsv.Size = new Size(142, 22);
            tsmenuOutcsv.Text = "导出CSV";
            tsmenuOutcsv.Click += new EventHandler(tsmenuOutcsv_Click);

            // 
            // tsmenuOuttxt
            // 
            tsmenuOuttxt.Name = "tsmenuOuttxt";
            tsmenuOuttxt.Size = new Size(142, 22);
            tsmenuOuttxt.Text = "导出文本文件";
            tsmenuOuttxt.Click += new EventHandler(tsmenuOuttxt_Click);

            ContextMenuStrip contextMenu = new ContextMenuStrip();

            contextMenu.Items.AddRange(new ToolStripItem[] { settingColumns, tsmenuOut });
            // The export item's state is refreshed each time the menu opens, so later changes to
            // RightExport take effect.
            contextMenu.Opening += new System.ComponentModel.CancelEventHandler(contextMenu_Opening);
            this.ContextMenuStrip = contextMenu;
        }

        void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.tsmenuOut.Enabled = this.m_RightExport;
        }

        void settingColumns_Click(object sender, EventArgs e)
        {
            ShowSettingDialog(this);
        }

        /// <summary>
        /// Exports to a text file through IOctrl.putout_DataGrid_Text, then opens the file's folder
        /// and notifies tsmenuOutfile.
        /// </summary>
        void tsmenuOuttxt_Click(object sender, EventArgs e)
        {

            using (SaveFileDialog fd = new SaveFileDialog())
            {
                fd.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
                // The default file name is "dgv" followed by a yyyyMMddHHmmss timestamp of the
                // current local time.
                fd.FileName = "dgv" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(fd.FileName))
                {

                    WFPPublic.IOctrl.putout_DataGrid_Text(this, fd.FileName);

                    WFPPublic.IOctrl.OpenFileFolder(fd.FileName, "导出成功!", this.FindForm());
                    // tsmenuOutfile is called only when a handler has been set. The cell count is
                    // visible rows times visible columns.
                    if (tsmenuOutfile != null)
                    tsmenuOutfile(m_memu, m_workTableName, "导出文本文件", this.RowCount() * this.ColumnCount(true), KeysString, "所有显示列");
                }
            }
        }

        /// <summary>
        /// Same flow as the text export, writing an .xls file through putout_DataGrid_xls; the save
        /// dialog is owned by the application's main form.
        /// </summary>
        void tsmenuOutexls_Click(object sender, EventArgs e)
        {

            using (SaveFileDialog fd = new SaveFileDialog())
            {
                fd.Filter = "电子表格xls|*.xls|网页文件*.htm|*.htm";
                fd.FileName = "dgv" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
                if (fd.ShowDialog(WFPPublic.Utility.AppMainform) == System.Windows.Forms.DialogResult.OK)
                {
                    String filePath = fd.FileName;
                    WFPPublic.IOctrl.putout_DataGrid_xls(this, filePath);

                    WFPPublic.IOctrl.OpenFileFolder(fd.FileName, "导出成功!", this.FindForm());
                    if (tsmenuOutfile != null)
                    tsmenuOutfile(m_memu, m_workTableName, "导出Excel文件", this.RowCount() * this.ColumnCount(true), KeysString, "所有显示列");
                }
            }
        }

        /// <summary>
        /// Same flow for CSV through putout_DataGrid_csv, also with the main form owning the
        /// dialog.
        /// </summary>
        void tsmenuOutcsv_Click(object sender, EventArgs e)
        {

            using (SaveFileDialog fd = new SaveFileDialog())
            {
                fd.Filter = "CSV文件|*.csv";
                fd.FileName = "dgv" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                if (fd.ShowDialog(WFPPublic.Utility.AppMainform) == System.Windows.Forms.DialogResult.OK)
                {
                    String filePath = fd.FileName;
                    WFPPublic.IOctrl.putout_DataGrid_csv(this, filePath);

                    WFPPublic.IOctrl.OpenFileFolder(fd.FileName, "导出成功!", this.FindForm());
                    if (tsmenuOutfile != null)
                    tsmenuOutfile(m_memu, m_workTableName, "导出Excel文件", this.RowCount() * this.ColumnCount(true), KeysString, "所有显示列");
                }
            }
        }

        #endregion

        /// <summary>
        /// Ctrl+C is marked handled here. Only when more than one cell is selected is the copy
        /// reported through tsmenuOutfile, naming each distinct column of the selection once.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // A key that the base grid has already handled is left alone.
            if (e.Handled)
            {
                return;
            }

            if (e.Control == true && e.KeyCode == Keys.C)
            {
                e.Handled = true;

                    if (this.advBandedGridView1.GetSelectedCells().Length > 1)
                    {
                        string scol = "";
                        DevExpress.XtraGrid.Views.Base.GridCell[] cells = this.advBandedGridView1.GetSelectedCells();
                        // Collects each selected cell's column absolute index once, in first-seen
                        // order: cells in columns 2, 5 and 2 give [2, 5].
                        List<int> columnvalue = new List<int>();
                        for (int j = 0; j < cells.Length; j++)
                        {
                            bool isadd = false;
                            if (columnvalue != null)
                            {
                                for (int i = 0; i < columnvalue.Count; i++)
                                {
                                    if (columnvalue[i] == cells[j].Column.AbsoluteIndex)
                                    {
                                        isadd = true;
                                        break;
                                    }
                                    else
                                        isadd = false;
                                }
                            }
                            if (isadd == false)
                                columnvalue.Add(cells[j].Column.AbsoluteIndex);
                        }
                        // Column names are joined with a trailing comma, as in "Name,Qty,"; the
                        // count reported is the number of selected cells, not columns.
                        for (int k = 0; k < columnvalue.Count; k++)
                        {
                            scol = scol + ((BandedGridColumn)(this.advBandedGridView1.Columns[columnvalue[k]])).Name.ToString() + ",";
                        }
                        if (tsmenuOutfile != null)
                            tsmenuOutfile(m_memu, m_workTableName, "Ctrl+C复制", this.advBandedGridView1.GetSelectedCells().Length, KeysString, scol);
                    }
            }
        }
        /// <summary>
        /// 设置表格配置
        /// </summary>
        public void ShowSettingDialog(Control owner)
        {
            // Opens frmItemsSetting with every column that is not in the hidden list, then applies
            // the user's choice to all columns and saves the layout.
            using (frmItemsSetting f = new frmItemsSetting())
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    // Columns added through AddHideColumns are not offered in the dialog.
                    if (m_HideColumns.IndexOf(Columns[i].Name) == -1)
                        f.AddColumns(Columns[i].Name, Columns[i].OwnerBand.Caption, Columns[i].ToolTip, Columns[i].DisplayFormat.FormatString, Columns[i].Visible, null);
                }
                if (f.ShowDialog(owner) == DialogResult.OK)
                {
                    frmItemsSetting.SettingItem[] item = f.VisileItems;
                    // A column stays visible only if an item the dialog returns carries its name,
                    // and it takes that item's format; any column named in no item is hidden. Each
                    // change is passed to the column's band through setBandVisible.
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        bool visible = false;
                        string format = Columns[i].DisplayFormat.FormatString;
                        for (int j = 0; j < item.Length; j++)
                        {
                            if (item[j].itemName == Columns[i].Name)
                            {
                                visible = true;
                                format = item[j].itemFormat;
                            }
                        }
                        Columns[i].Visible = visible;
                        setBandVisible(Columns[i].OwnerBand, visible);
                        Columns[i].DisplayFormat.FormatString = format;
                    }
                    // The choice is written to the user's config file at once.
                    saveConfig();
                }
            }
        }
        #region IGrid 成员
        /// <summary>
        /// 总数
        /// </summary>
        /// <returns></returns>
        public int RowCount()
        {
            // Reports the view's row count, or the DataView's count when the view has no rows yet,
            // and 0 when there is no DataView.
            if (this.MainView.RowCount > 0)
            {
                return this.MainView.RowCount;
            }
            else
            {
                if (ViewSource != null)
                {
                    return ViewSource.Count;
                }
                return 0;
            }
        }
        /// <summary>
        /// 显示中的列总数
        /// </summary>
        /// <returns></returns>
        public int ColumnCount(bool visible)
        {
            // true counts the visible columns, false counts all columns.
            if (visible)
            {
                return this.Columns.View.VisibleColumns.Count;
            }
            else
            {
                return this.Columns.Count;
            }
        }
        /// <summary>
        /// 取列是否可见
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool ColumnVisible(int index)
        {
            // Indexes out of range count as not visible.
            return index > -1 && index < this.Columns.Count && Columns[index].Visible;
        }
        /// <summary>
        /// 取列宽度
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int ColumnWidth(int index)
        {
            // Indexes out of range give a width of 0.
            if (index > -1 && index < this.Columns.Count)
            {
                return Columns[index].Width;
            }
            return 0;
        }
        /// <summary>
        /// 取列名
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public String ColumnName(int index)
        {
            if (index > -1 && index < this.Columns.Count)
            {
                return Columns[index].Name;
            }
            return null;
        }
        /// <summary>
        /// 取标题
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public String ColumnText(int index)
        {
            if (index > -1 && index < this.Columns.Count)
            {
                return Columns[index].GetCaption();
            }
            return null;
        }
        /// <summary>
        /// 取列的值
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public object Value(int rowIndex, int columnIndex)
        {
            // For a data row and an absolute column index, null and DBNull come back unchanged,
            // booleans as 1 or 0, and anything else as the grid's display text, so formats and
            // combo or link text apply. Indexes out of range give null.
            if (rowIndex > -1 && rowIndex < this.advBandedGridView1.DataRowCount && columnIndex > -1 && columnIndex < this.Columns.Count)
            {
                object val = this.advBandedGridView1.GetRowCellValue(rowIndex, Columns[columnIndex]);
                if (val == null || System.DBNull.Value == val)
                {
                    return val;
                }
                if (val is bool)
                {
                    return ((bool)val) ? 1 : 0;
                }
                return this.advBandedGridView1.GetRowCellDisplayText(rowIndex, Columns[columnIndex]);

            }
            return null;
        }
        /// <summary>
        /// 返回列索引
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        public int ColumnIndex(string colName)
        {
            // Returns the absolute index of the column that the collection finds for colName, or
            // -1.
            GridColumn col = Columns[colName];
            if (col != null)
            {
                return col.AbsoluteIndex;
            }
            return -1;
        }
        /// <summary>
        /// 设置列的数据源
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="dataSource"></param>
        public void SetColumnDataSource(string colName, object dataSource)
        {
            try
            {
                GridColumn col = Columns[colName];
                if (col != null)
                {
                    // Only combo-box columns take a data source; other or unknown columns are
                    // ignored.
                    WFPGridMultilayerComboBoxColumn wfpCol = col as WFPGridMultilayerComboBoxColumn;
                    if (wfpCol != null)
                    {
                        wfpCol.DataSource = dataSource;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is thrown again as a new exception whose message starts with the
                // column name.
                ex = new Exception(colName + ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// 设置列的显示顺序
        /// </summary>
        /// <param name="index"></param>
        /// <param name="colindex"></param>
        public void SetDisplayIndex(int index, int colindex)
        {
            // index is the absolute column index and colindex the new on-screen position; neither
            // is range-checked.
            this.Columns[index].VisibleIndex = colindex;
        }
        /// <summary>
        /// 设置列宽
        /// </summary>
        /// <param name="index"></param>
        /// <param name="colWidth"></param>
        public void ColumnWidth(int index, int colWidth)
        {
            this.Columns[index].Width = colWidth;
        }
        /// <summary>
        /// 下一个可见的列序号
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int NextVisibleColumn(int index)
        {
            // index is a visible position, not an absolute one: the column shown there is looked
            // up and its index in Columns returned, or -1 when nothing is shown there. If absolute
            // column 3 is shown first, 0 gives 3.
            var col = this.Columns.View.GetVisibleColumn(index);
            if (col != null)
            {
                return Columns.IndexOf(col);
            }
            return -1;
        }

        /// <summary>
        /// Null whenever the grid is bound to anything other than a DataView, which sends the
        /// fallbacks in this class to their null or empty branches.
        /// </summary>
        public DataView ViewSource
        {
            
            get
            {
                return DataSource as DataView;
            }
        }
        /// <summary>
        /// Reads m_CurrentIndex, which gridView1_FocusedRowChanged keeps up to date. Setting it
        /// does not move focus now; it stores the handle that the Load handler focuses.
        /// </summary>
        public int CurrentRowIndex
        {
            get
            {
                // A stored value below -1 is replaced by the view's focused handle when the
                // DataView has rows.
                if (m_CurrentIndex < -1 && ViewSource != null && ViewSource.Count > 0)
                {
                    m_CurrentIndex = this.advBandedGridView1.FocusedRowHandle;
                }
                return m_CurrentIndex;
            }
            set
            {
                m_FocusedRowIndex = value;
            }
        }
        /// <summary>
        /// 获得当前的DataRow，若不存在，返回null
        /// </summary>
        /// <returns></returns>
        public DataRow CurrentDataRow
        {
            // Same lookup as CurrentRow(): the focused DataRow first, otherwise ViewSource at
            // m_CurrentIndex, with -1 taken as 0 and stored.
            get
            {
                if (this.advBandedGridView1.GetFocusedDataRow() != null)
                {
                    return this.advBandedGridView1.GetFocusedDataRow();
                }
                if (ViewSource != null && ViewSource.Count > 0)
                {
                    if (m_CurrentIndex == -1)
                        m_CurrentIndex = 0;
                    return ViewSource[m_CurrentIndex].Row;
                }
                return null;
               

            }
        }

        /// <summary>
        /// Maps each selected handle to its DataRow through the view, one array entry per selected
        /// handle.
        /// </summary>
        public DataRow[] SelectedDataRows
        {
            get
            {
                int[] rows = this.advBandedGridView1.GetSelectedRows();
                DataRow[] dataRows = new DataRow[rows.Length];
                for (int i = 0; i < dataRows.Length; i++)
                {
                    dataRows[i] = this.advBandedGridView1.GetDataRow(rows[i]);
                }
                return dataRows;
            }
        }

        /// <summary>
        /// Must be set before binding, since DataSourceChanged reads it.
        /// </summary>
        public bool IsImageGrid
        {
            get
            {
                return m_IsImageGrid;
            }
            set
            {
                m_IsImageGrid = value;
            }
        }

        /// <summary>
        /// Bounds-checked lookup: uses view handles when the view has rows, otherwise DataView
        /// positions, and null when the index is out of range.
        /// </summary>
        public DataRow GetDataRows(int rowIndex)
        {
            if (this.advBandedGridView1.RowCount > 0)
            {
                if (rowIndex > -1 && rowIndex < this.advBandedGridView1.RowCount)
                {
                    return this.advBandedGridView1.GetDataRow(rowIndex);
                }
            }
            else if (ViewSource != null && ViewSource.Count > rowIndex && rowIndex > -1)
            {
                return ViewSource[rowIndex].Row;
            }
            return null;
        }

        /// <summary>
        /// Moves focus to the given row and absolute column, keeping the current row or column for
        /// any index that is out of range.
        /// </summary>
        public void SetCurrent(int rowIndex, int colIndex)
        {
            int rowno = this.advBandedGridView1.FocusedRowHandle;
            int colno = -1;
            if (this.advBandedGridView1.FocusedColumn != null)
            {
                colno = this.advBandedGridView1.FocusedColumn.AbsoluteIndex;
            }
            // The row is checked against the view's rows when it has any, otherwise against
            // DataView positions.
            if (this.advBandedGridView1.RowCount > 0)
            {
                if (rowIndex > -1 && rowIndex < this.advBandedGridView1.RowCount)
                {
                    rowno = rowIndex;
                }
            }
            else if (ViewSource != null && ViewSource.Count > rowIndex && rowIndex > -1)
            {
                rowno = rowIndex;
            }
            if (colIndex > -1 && colIndex < this.Columns.Count)
            {
                colno = colIndex;
            }
            if (colno != -1)
            {
                this.advBandedGridView1.FocusedColumn = this.Columns[colno];
            }
            // With no view rows there is nothing to focus, so the row is stored in m_CurrentIndex
            // for CurrentRow and CurrentDataRow to use.
            if (rowno != -1)
            {
                if (this.advBandedGridView1.RowCount > 0)
                {
                    this.advBandedGridView1.FocusedRowHandle = rowno;
                }
                else
                {
                    m_CurrentIndex = rowno;
                }
            }
        }


        private bool isCheckAll = false;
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


        /// <summary>
        /// Shows or hides the view's auto-filter row.
        /// </summary>
        public void DevFilterRow(bool IsFilterRow)
        {
            this.advBandedGridView1.OptionsView.ShowAutoFilterRow = IsFilterRow;
        }
        #endregion

        #region IGrid 成员


        /// <summary>
        /// Stores the values that the export and copy notifications report; until it is called they
        /// report empty strings.
        /// </summary>
        public void GetMemuName(string memu, string workTableName, string keysString)
        {
            m_memu = memu;
            m_workTableName = workTableName;
            KeysString = keysString;
        }

        #endregion


        #region IGrid 成员

        /// <summary>
        /// IGrid callers get this control itself.
        /// </summary>
        public System.Windows.Forms.Control DataGridCtrl
        {
            get { return this; }
        }

        /// <summary>
        /// Pairs a data column name with its caption; the caption may contain '|' to stack bands.
        /// </summary>
        private sealed class ColumnNameCaption
        {
            public ColumnNameCaption(string name, string caption)
            {
                _name = name;
                _caption = caption;
            }

            private string _name, _caption;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            public string Caption
            {
                get { return _caption; }
                set { _caption = value; }
            }
        }

        /// <summary>
        /// Binds a DataView and rebuilds the band headers from the fieldInfo captions, clearing and
        /// recreating every band within one update so the grid redraws once.
        /// </summary>
        public void setDataSource(DataView dataView, System.Data.DataTable fieldInfo)
        {
            List<ColumnNameCaption> columnBandList = this.getColumnNameCaptionList(dataView, fieldInfo);

            DevExpress.XtraGrid.Views.BandedGrid.BandedGridView band = advBandedGridView1;
            band.BeginUpdate();
            band.BeginDataUpdate();
            //自动生成，首次全部清空
            band.Bands.Clear();
            // Column headers are hidden because the bands, whose leaf bands are named after the
            // columns, serve as the headers.
            band.OptionsView.ShowColumnHeaders = false;
            // The view's DataSourceChanged handler later attaches columns to these bands by name
            // and applies the user config, so the bands must exist before the data source is set.
            this.setBands(band, columnBandList);

            //设定数据源后，会刷新数据集合
            this.DataSource = dataView;

            band.EndDataUpdate();
            band.EndUpdate();
        }

        /// <summary>
        /// Builds one name and caption pair per column of the table, in table order, from
        /// fieldInfo's objname and objjc columns.
        /// </summary>
        private List<ColumnNameCaption> getColumnNameCaptionList(DataView dataView, DataTable fieldInfo)
        {
            //存放Bands 暂用class，结构体：ColumnNameCaption
            List<ColumnNameCaption> columnBandList = new List<ColumnNameCaption>();
            System.Data.DataRow[] rows;
            foreach (DataColumn col in dataView.Table.Columns)
            {
                // Single quotes are doubled so that a name containing one still forms a valid
                // Select filter; when several rows match, the first is used.
                rows = fieldInfo.Select("objname='" + col.ToString().Replace("'", "''") + "'");
                if (rows.Length == 0)//查找不到时
                {
                    //带格式操作                    
                    columnBandList.Add(new ColumnNameCaption(col.ToString(), col.ToString()));
                }
                else
                {
                    //简称(objjc)为空时，使用objname
                    if (string.IsNullOrEmpty(rows[0]["objjc"].ToString()))
                    {
                         // With an empty objjc the caption is objname, which gives a single band
                         // level unless objname contains '|'.
                         columnBandList.Add(new ColumnNameCaption(rows[0]["objname"].ToString(), rows[0]["objname"].ToString()));
                    }
                    else
                    {
                        columnBandList.Add(new ColumnNameCaption(rows[0]["objname"].ToString(), rows[0]["objjc"].ToString()));
                    }
                }
            }
            return columnBandList;
        }

        /// <summary>
        /// Creates bands from the captions: "A|B" puts a band B under top band A, reusing an
        /// existing top band A when one is found. The last level is named after the column so that
        /// setCol2Band can find it.
        /// </summary>
        private void setBands(DevExpress.XtraGrid.Views.BandedGrid.BandedGridView view, List<ColumnNameCaption> columnBandList)
        {
            foreach (ColumnNameCaption col in columnBandList)
            {
                // The caption "Sales|Qty|Jan" gives the levels Sales, Qty and Jan.
                string[] sAry = col.Caption.Split('|');

                //首层没有Band时加一个
                // A one-level caption always gets a band of its own, so a second column with the
                // same caption is not left without one.
                if (view.Bands.Count == 0 || view.Bands[sAry[0]] == null || sAry.Length == 1)
                {
                    // A new top band is centered; a one-level band takes the column name, while a
                    // multi-level one takes its caption so that later columns can reuse it.
                    DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand = view.Bands.AddBand(sAry[0]);
                    gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    if (sAry.Length == 1)
                    {
                        gridBand.Name = col.Name;
                    }
                    else
                    {
                        gridBand.Name = sAry[0];
                    }
                    if (sAry.Length > 1)
                    {
                        setMultiBand(gridBand, sAry, 1, col);
                    }
                }
                else if (sAry.Length > 1) //有band,但拆成多层Band.
                {
                    // A top band with this caption already exists, so the remaining levels go
                    // beneath it.
                    setMultiBand(view.Bands[sAry[0]], sAry, 1, col);
                }
            }
        }

        /// <summary>
        /// Same logic one level down, applied recursively; leve is the index into captions of the
        /// band being placed under fatherGridBand.
        /// </summary>
        private void setMultiBand(DevExpress.XtraGrid.Views.BandedGrid.GridBand fatherGridBand, string[] captions, int leve, ColumnNameCaption columnName)
        {
            // A new child band is added when none with this caption exists or when this is the
            // last level, so each column always gets its own leaf band.
            if (fatherGridBand.Children.Count == 0 || (fatherGridBand.Children[captions[leve]] == null) || captions.Length == leve + 1)
            {
                DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand = fatherGridBand.Children.AddBand(captions[leve]);
                gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                if (captions.Length == leve + 1)
                {
                    // The leaf band takes the column's name: for "Sales|Qty|Jan" on column X, the
                    // Jan band is named X.
                    gridBand.Name = columnName.Name;
                }
                else
                {
                    gridBand.Name = captions[leve];
                }
                if (captions.Length > leve + 1)
                {
                    setMultiBand(gridBand, captions, leve + 1, columnName);
                }
            }
            else if (captions.Length > leve + 1)
            {
                setMultiBand(fatherGridBand.Children[captions[leve]], captions, leve + 1, columnName);
            }
        }

        /// <summary>
        /// Gives each column the band whose Name equals the column's ToString text, searching the
        /// top bands in order and their descendants depth-first, and makes the band's visibility
        /// match the column's. A column with no such band keeps its current band.
        /// </summary>
        private void setCol2Band(DevExpress.XtraGrid.Views.BandedGrid.BandedGridView view)
        {
            foreach (DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgColumn in view.Columns)
            {
                foreach (DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand in view.Bands)
                {
                    if (gridBand.Name == bgColumn.ToString())
                    {
                        bgColumn.OwnerBand = gridBand;
                        setBandVisible(gridBand, bgColumn.Visible);
                        break;
                    }
                    else if (gridBand.Children.Count > 0)
                    {
                        if (setMultisCol2Band(gridBand, bgColumn))
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search below fatherGridBand; it returns true once the column is attached,
        /// which stops the outer loops.
        /// </summary>
        private bool setMultisCol2Band(DevExpress.XtraGrid.Views.BandedGrid.GridBand fatherGridBand, DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bgColumn)
        {
            foreach (DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand in fatherGridBand.Children)
            {
                if (gridBand.Name == bgColumn.ToString())
                {
                    bgColumn.OwnerBand = gridBand;
                    setBandVisible(gridBand, bgColumn.Visible);
                    return true;
                }
                else if (gridBand.Children.Count > 0)
                {
                    if (setMultisCol2Band(gridBand, bgColumn))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows or hides a band and keeps its ancestors consistent with it.
        /// </summary>
        private void setBandVisible(DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand, bool visible = false)
        {
            if (gridBand == null) return;
            // Showing a band first shows any hidden ancestors, nearest first and then upward, so
            // the band is not left inside a hidden parent.
            if (visible && gridBand.ParentBand != null && !gridBand.ParentBand.Visible)
            {
                setBandVisible(gridBand.ParentBand, true);                
            }
            gridBand.Visible = visible;
            // Hiding a band also hides its parent when no sibling is still visible, and repeats
            // upward. With parent P over B1 and B2, hiding B1 leaves P shown; hiding B2 afterwards
            // hides P.
            if (!visible)
            {
                if (gridBand.ParentBand != null)
                {
                    foreach (DevExpress.XtraGrid.Views.BandedGrid.GridBand band in gridBand.ParentBand.Children)
                    {
                        if (band.Visible)
                        {
                            visible = true;
                            break;
                        }
                    }
                    if (!visible)
                    {
                        gridBand.ParentBand.Visible = false;
                        setBandVisible(gridBand.ParentBand, visible);
                    }
                }
            }
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The grid's only view; MainView refers to it after InitializeComponent.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup1;

        /// <summary>
        /// The layout is saved first, while the columns still exist.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            saveConfig();
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup2;

        /// <summary>
        /// Creates the banded view, registers it as MainView and in ViewCollection, and adds the
        /// repository editors; the constructor relies on this running first.
        /// </summary>
        private void InitializeComponent()
        {
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.repositoryItemRadioGroup2 = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.GridControl = this;
            this.advBandedGridView1.Name = "advBandedGridView1";
            // 
            // repositoryItemRadioGroup2
            // 
            this.repositoryItemRadioGroup2.Name = "repositoryItemRadioGroup2";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // WFPGridMultilayerControl
            // 
            this.MainView = this.advBandedGridView1;
            this.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRadioGroup2,
            this.repositoryItemProgressBar1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemImageEdit1});
            this.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        #region IGrid 成员

        /// <summary>
        /// Explicit IGrid.Name, forwarding to the control's Name, which also names the config file
        /// DGV_&lt;Name&gt;.cfg.
        /// </summary>
        string WFPPublic.IGrid.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        #endregion
    }
}
