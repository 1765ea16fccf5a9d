/*
 * Presents a borderless dialog with two tabs, ordinary products and bundles, where the user picks
 * items into the caller's order held in modelt0404.T0408. On each tab, a category tree and a
 * keyword box drive a paged grid filled through DTableGridCreator, and after every load
 * ResetNumber writes the quantities already in the order back into the grid. A double-click raises
 * the row's 订货数量 by one and an edit sets it directly; both reach the grid's CellValueChanged
 * handler. That handler checks stock against the negative-stock parameter, then adds a
 * WFPUSER_T0408Model line (or removes the line on zero) and raises UpdateShop. The flagg and
 * flagtz fields let ResetNumber's writes pass through that handler without touching the order, and
 * per-user column layouts are read at construction and written when the form closes through Escape
 * or the X button.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TALVENO.Controls;
using TALVENO.Helper;
using TALVENO.Localhost.BLL;
using TALVENO.MODEL;
using PelnoTix.Helper;
using System.IO;

namespace PelnoTix.View
{
    /// <summary>
    /// 选择产品窗口（辅助功能）
    /// </summary>
    public class OrderEntrySearchProductAidForm : Form
    {
        #region 字段定义

        /// <summary>
        /// Windows message and command values used to drag the borderless form from its header.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// SC_MOVE plus HTCAPTION gives the wParam 0xF012 sent in groupControl1_MouseDown; neither
        /// constant is used alone.
        /// </summary>
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Releasing the capture that the clicked control took on mouse down lets the window
        /// manager take over the drag.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Called on the form's own handle. For SC_MOVE the call does not return until the user
        /// lets go of the mouse button.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Callback raised after each change this dialog makes to the order lines.
        /// </summary>
        public delegate void UpdateShops();

        /// <summary>
        /// Null while nothing subscribes, which is why every place that raises it tests for null
        /// first.
        /// </summary>
        public event UpdateShops UpdateShop;

        /// <summary>
        /// The initializer runs before the constructor body, which replaces this object with the
        /// caller's model, so all changes land in the caller's order.
        /// </summary>
        private WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();
        /// <summary>
        /// Product category rows bound to Tree_cpfl, with the inserted 全部 row at index 0.
        /// </summary>
        DataTable mycpfltb;
        /// <summary>
        /// Stays null until the bundle tab is first selected. xtraTabControl1_SelectedPageChanged
        /// uses that null as its load-once test.
        /// </summary>
        DataTable mytzfltb;
        /// <summary>
        /// Used only for the two category lists. Product rows, counts and per-barcode lookups go
        /// through t0301_304.
        /// </summary>
        WFPUSER_T1301LocalhostBLL t1301 = new WFPUSER_T1301LocalhostBLL();
        /// <summary>
        /// Each grid creator is built lazily by whichever handler runs first for its tab, and its
        /// PageSize is set by that handler before the load.
        /// </summary>
        DTableGridCreator CpgridCreator;
        DTableGridCreator TzgridCreator;
        /// <summary>
        /// Built in the constructor around the caller's model, so its queries run in the context of
        /// that order.
        /// </summary>
        WFPUSER_T0304LocalhostBLL t0301_304;
        /// <summary>
        /// Name column widths in pixels, carried between reloads of each grid.
        /// </summary>
        private int NameWidthDP = 150, NameWidthTZ = 150;
        /// <summary>
        /// Ends with a backslash. The per-user layout file names are appended to it.
        /// </summary>
        private string sFilePath = TALVENO.Helper.ZendazoPublic.GetConfigPath() + "lrddStyle" + "\\";
        /// <summary>
        /// Static, so it is shared by all instances of this form. It is set by FkucunChuKu.
        /// </summary>
        private static bool bFukucun = false;
        /// <summary>
        /// Raised by ResetNumber just before it writes a quantity into gridView2, and cleared by
        /// the next gridView2_CellValueChanged, which then returns without changing the order.
        /// </summary>
        private bool flagtz = false;
        /// <summary>
        /// Plays the same role as flagtz for gridView1 and gridView1_CellValueChanged.
        /// </summary>
        private bool flagg = false;
        #endregion
        #region 页面初加载
        /// <summary>
        /// With text left at its default "", the first search in SearchProduct_Shown runs with an
        /// empty keyword under the 全部 category.
        /// </summary>
        public OrderEntrySearchProductAidForm(WFPUSER_T0404Model modelt0404 , string text = "")
        {
            // The caller's order model is kept, and lines are added to and removed from its T0408.
            this.modelt0404 = modelt0404;
            // Created before InitializeComponent, so the business object exists before any control
            // event can fire.
            t0301_304 = new WFPUSER_T0304LocalhostBLL(modelt0404);
            InitializeComponent();
            // Must follow InitializeComponent because it binds Tree_cpfl.
            InitializeLoad();
            // Read once per construction, before any quantity can be entered.
            FkucunChuKu();
            this.Text = "选择产品";
            // Only fills the box; the search itself waits for the Shown event, when the grid
            // creator exists.
            this.Txt_key.Text = text;
            // Gives enough room for the 1-based row numbers drawn in CustomDrawRowIndicator.
            gridView1.IndicatorWidth = 40;
            gridView2.IndicatorWidth = 40;
            // Called directly with nulls, because the method is not attached to a Paint event. It
            // creates the style folder and applies saved layouts once.
            groupControl1_Paint(null, null);
        }

        /// <summary>
        /// Matches on column Name with Contains, not on FieldName. Every other column is made
        /// read-only.
        /// </summary>
        private void GvReadOnlyColumn(GridView gv, string cName)
        {
            // Runs over every column, so columns that appear after a reload are also forced to
            // read-only unless their Name matches.
            for (int i = 0; i < gv.Columns.Count; i++)
            {
                if (gv.Columns[i].Name.Contains(cName))
                {
                    gv.Columns[i].OptionsColumn.AllowEdit = true;
                }
                else
                {
                    gv.Columns[i].OptionsColumn.AllowEdit = false;
                }
            }
        }

        /// <summary>
        /// 初始值 加载
        /// </summary>
        private void InitializeLoad()
        {
            // The empty table is replaced at once by the query result on the next line.
            mycpfltb = new DataTable();
            // Categories are fetched for the order's AC0016, so the tree differs between orders
            // that carry different values there.
            mycpfltb = t1301.SelectProductClassification(modelt0404.AC0016);
            // An "全部" row with objid -1 and parentid 0 is inserted as the first node. Its 编码,
            // "全部", is what setcpData passes as the category code.
            DataRow dr = mycpfltb.NewRow();
            dr["objid"] = -1;
            dr["parentid"] = 0;
            dr["编码"] = "全部";
            dr["名称"] = "全部";
            // InsertAt 0 puts 全部 ahead of the fetched rows, so it is the first node in the tree.
            mycpfltb.Rows.InsertAt(dr, 0);
            Tree_cpfl.DataSource = mycpfltb;
            // The code column stays in the table because setcpData reads 编码 from the focused node;
            // it is only hidden from view.
            Tree_cpfl.Columns["编码"].Visible = false;
        }

        /// <summary>
        /// Reloads the product grid for the current keyword and the focused category node, then
        /// reapplies width, hidden column, edit rights and order quantities in that order.
        /// </summary>
        private void setcpData()
        {
            // The name column width is kept before PrepareData and put back after it. On the first
            // load the grid has no columns yet, so the default 150 is used.
            if (this.gridView1.Columns.Count > 0)
                NameWidthDP = this.gridView1.Columns["产品名称"].Width;

            // Lets pending window messages be handled before the lookup and grid load run on the
            // UI thread.
            Application.DoEvents();

            // Only the product keyword is passed through DealSpecialWords.
            string str = DealSpecialWords(Txt_key.Text.Trim());
            // PageSize is set by the caller before this runs: 500 from the search box or button,
            // and 30 from a category click.
            this.CpgridCreator.RowCount = t0301_304.SelectProductRowCount(str, this.Tree_cpfl.FocusedNode["编码"].ToString());
            this.CpgridCreator.ShowOutofStock = Config.showOutofStock;
            // RowCount, ShowOutofStock and GetDataEvent are assigned on every call, so a changed
            // keyword, category or stock setting takes effect on the next load.
            this.CpgridCreator.GetDataEvent = new GetDataListDelegate(t0301_304.SelectProductInfo);
            this.CpgridCreator.PrepareData();
            // The column is hidden but still read by ResetNumber and used as the order key.
            this.gridView1.Columns["产品明细编号"].Visible = false;
            // Restores the width read at the top of this method, so a user's resize survives the
            // reload.
            this.gridView1.Columns["产品名称"].Width = NameWidthDP;
            // After each load, only columns whose Name contains 订货数量 stay editable.
            GvReadOnlyColumn(gridView1, "订货数量");

            // Must run after PrepareData so the freshly loaded rows show the quantities already in
            // the order. Only loaded rows are visited.
            ResetNumber(gridView1);
        }
        /// <summary>
        /// Copies the quantities already in the order into the matching rows of gv, writing only
        /// the 订货数量 cell.
        /// </summary>
        private void ResetNumber(GridView gv)
        {
            // With no order lines, quantities are left as loaded.
            if (modelt0404.T0408 != null)
            {
                for (int i = 0; i < gv.RowCount; i++)
                {
                    // The key comes from the display text of the hidden column, so it is the
                    // formatted value of 产品明细编号 as the grid shows it.
                    string barcode = gv.GetRowCellDisplayText(i, gv.Columns["产品明细编号"]).ToString();
                    // A row whose key is not in the order keeps the quantity it was loaded with.
                    if (modelt0404.T0408[barcode] != null)
                    {
                        // The flag of the grid being written is raised before each write so its
                        // next CellValueChanged returns at once; this write only restores a quantity already
                        // in the order and must not add the line again.
                        if (gv == gridView1)
                            flagg = true;
                        else
                            flagtz = true;
                        // Quantities already in the order are looked up by 产品明细编号, the same key
                        // used when lines are added or removed, so this column must stay in the
                        // grid even though it is hidden.
                        gv.SetRowCellValue(i, "订货数量", modelt0404.T0408[barcode].EI0734.ToString());
                    }
                }
            }
        }



        /// <summary>
        /// Prefixes % and _ with a backslash, so "50%_off" becomes "50\%\_off". The second Replace
        /// works on sRet so both escapes are kept. A backslash in the input is left as it is.
        /// </summary>
        private string DealSpecialWords(string sInput)
        {
            string sRet = "";

            sRet = sInput;
            if (sInput.Contains("%"))
            {
                sRet = sInput.Replace("%", "\\%");
            }

            // Tests sInput rather than sRet; the % escape adds no underscore, so both tests give
            // the same answer.
            if (sInput.Contains("_"))
            {
                sRet = sRet.Replace("_", "\\_");
            }

            return sRet;
        }

        /// <summary>
        /// Mirrors setcpData for bundles. Here the keyword is passed without Trim and without
        /// DealSpecialWords, so % and _ in Txt_tzkey reach the lookup as typed.
        /// </summary>
        private void settzData()
        {
            if (this.gridView2.Columns.Count > 0)
                NameWidthTZ = this.gridView2.Columns["产品名称"].Width;

            Application.DoEvents();
            // The focused node of Tree_tzfl must exist here; on the first call it is whichever
            // node the tree focused after its data source was bound.
            this.TzgridCreator.RowCount = t0301_304.SelectSuitRowCount(this.Txt_tzkey.Text, this.Tree_tzfl.FocusedNode["编码"].ToString());
            this.TzgridCreator.ShowOutofStock = Config.showOutofStock;
            this.TzgridCreator.GetDataEvent = new GetDataListDelegate(t0301_304.SelectSuitInfo);
            this.TzgridCreator.PrepareData();
            this.gridView2.Columns["产品名称"].Width = NameWidthTZ;
            // Here the width is restored before the key column is hidden, the reverse of
            // setcpData; both columns are separate, so the order does not change the result.
            this.gridView2.Columns["产品明细编号"].Visible = false;
            GvReadOnlyColumn(gridView2, "订货数量");

            ResetNumber(gridView2);
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Bundle categories and the bundle grid are loaded once, the first time the second tab
            // is opened. After that, mytzfltb is no longer null, so selecting the tab again does
            // not reload them.
            if (this.xtraTabControl1.SelectedTabPageIndex == 1 && this.mytzfltb == null)
            {
                mytzfltb = new DataTable();
                mytzfltb = t1301.SelectSuitClassification(modelt0404.AC0016);
                DataRow dr = mytzfltb.NewRow();
                dr["objid"] = -1;
                dr["parentid"] = 0;
                dr["编码"] = "全部";
                dr["名称"] = "全部";
                mytzfltb.Rows.InsertAt(dr, 0);
                Tree_tzfl.DataSource = mytzfltb;
                Tree_tzfl.Columns["编码"].Visible = false;
                // PageSize is not set on this path, so the first bundle load uses whatever page
                // size DTableGridCreator starts with, unlike the 500 or 30 set by the other
                // handlers.
                if (TzgridCreator == null)
                    TzgridCreator = new DTableGridCreator(Dg_tzlist);
                settzData();
            }
        }
        #endregion
        #region 事件
        private void Txt_key_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.CpgridCreator == null)
                CpgridCreator = new DTableGridCreator(Dg_cplist);
            // The page size is reset on every key release, but the search runs only on Enter.
            this.CpgridCreator.PageSize = 500;
            // Keys.Return and Keys.Enter are the same value, so either name matches the Enter key.
            if (e.KeyCode == Keys.Return)
                setcpData();
        }

        /// <summary>
        /// Same behaviour as Txt_key_KeyUp for the bundle keyword box and grid.
        /// </summary>
        private void Txt_tzkey_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.TzgridCreator == null)
                TzgridCreator = new DTableGridCreator(Dg_tzlist);
            this.TzgridCreator.PageSize = 500;
            if (e.KeyCode == Keys.Return)
                settzData();
        }

        /// <summary>
        /// Runs after the constructor has put the caller's text into Txt_key, so the first search
        /// uses that text and the "全部" category.
        /// </summary>
        private void SearchProduct_Shown(object sender, EventArgs e)
        {
            if (this.CpgridCreator == null)
                CpgridCreator = new DTableGridCreator(Dg_cplist);
            // Focus goes to the keyword box first, so typing can start while the initial load
            // runs.
            this.Txt_key.Focus();
            setcpData();
        }

        /// <summary>
        /// Any mouse button released over the tree reloads the grid, including a right-click or a
        /// release on empty space, using whichever node is focused.
        /// </summary>
        private void Tree_cpfl_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.CpgridCreator == null)
                CpgridCreator = new DTableGridCreator(Dg_cplist);
            this.CpgridCreator.PageSize = 30;
            setcpData();
        }

        /// <summary>
        /// Bundle counterpart of Tree_cpfl_MouseUp with the same page size of 30.
        /// </summary>
        private void Tree_tzfl_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.TzgridCreator == null)
                TzgridCreator = new DTableGridCreator(Dg_tzlist);
            this.TzgridCreator.PageSize = 30;
            settzData();
        }

        #endregion

        /// <summary>
        /// Double-click adds one of the focused row to the order by way of the cell change;
        /// CalcHitInfo turns the click point into a grid position so clicks outside data rows are
        /// ignored.
        /// </summary>
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = gridView1.CalcHitInfo(new Point(e.X, e.Y));
            // e.Clicks is 2 on the second press of a double-click, so a single click only focuses
            // the row as usual.
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                if (hitInfo.InRow)
                {
                    try
                    {
                        string barcode = "";
                        if (gridView1.GetFocusedRowCellValue("条形码") != null)
                        {
                            barcode = gridView1.GetFocusedRowCellValue("条形码").ToString().Trim();
                        }
                        // The barcode is checked before any lookup because the stock and
                        // custom-column lookups are keyed by it.
                        if (barcode.Trim().Equals(""))
                        {
                            MessageBox.Show("条形码不能为空，添加失败。","提示");
                            return;
                        }
                        decimal num = 0, kucun = 0;
                        // TryParse leaves num at 0 when the cell text is empty or not a number, so
                        // a blank quantity counts as 0 ordered.
                        decimal.TryParse(gridView1.GetFocusedRowCellValue("订货数量").ToString(), out num);
                        decimal.TryParse(gridView1.GetFocusedRowCellValue("库存数量").ToString(), out kucun);

                        WFPCODE_TD0504LocalhostBLL td0504bll = new WFPCODE_TD0504LocalhostBLL();
                        // The parameter is read again on every double-click, so a change to it
                        // takes effect without reopening the form.
                        string sWord = td0504bll.SelectParameterValue("110504001");
                        // When parameter 110504001 is empty or contains 库存状态 or 不显示, the grid's
                        // 库存数量 cell is replaced by the stock fetched by barcode.
                        if (sWord.Contains("库存状态") || sWord.Contains("不显示") || sWord.Trim() == "")
                        {
                            Dictionary<string, string> infoList = GetProductInfo(barcode);
                            // Throws KeyNotFoundException if the lookup returned a row with an
                            // empty 库存数量. Here the catch below turns that into a message box.
                            decimal.TryParse(infoList["库存数量"].ToString(), out kucun);
                        }

                        // Uses >= because the click adds one: with 4 ordered and stock 5 the row
                        // may go to 5, but with 5 ordered it is blocked. Zero or negative stock
                        // always blocks unless negative-stock sale is enabled.
                        if (num >= kucun || kucun <= 0)
                        {
                            // The static flag read in FkucunChuKu decides whether a blocked row
                            // may still be raised.
                            if (!bFukucun)
                            {
                                MessageBox.Show("不允许负库存出库,请设置。", "提示");
                                return;
                            }
                        }

                        // Writing num + 1 raises CellValueChanged, and that handler adds the line
                        // to the order. This handler only checks the input and bumps the cell.
                        gridView1.SetRowCellValue(gridView1.FocusedRowHandle, "订货数量", num + 1);
                        // Commits the edited row in the view right after the value is set.
                        gridView1.UpdateCurrentRow();
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the lookups or casts is reported here, so the
                        // double-click adds nothing.
                        MessageBox.Show("异常：" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-empty string made entirely of ASCII digits 0 to 9. "12" is true,
        /// while "-3", "1.5" and "" are false. Non-ASCII characters are encoded as '?', so they
        /// also give false.
        /// </summary>
        public bool IsNumeric(string str)
        {
            //非空验证    
            if (str == null || str.Length == 0)
                return false;
            // The ASCII encoding replaces each character outside 0 to 127 with '?', byte 63, which
            // falls outside 48 to 57 and fails the test.
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] bytestr = ascii.GetBytes(str);
            foreach (byte c in bytestr)
            {
                if (c < 48 || c > 57)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns stock, cost price and sale price for a product barcode, read from the first row
        /// GetProductInfo returns.
        /// </summary>
        private Dictionary<string, string> GetProductInfo(string barcode)
        {
            DataTable dt = t0301_304.GetProductInfo(barcode);
            Dictionary<string, string> List = GetProductKeyValue(dt);
            return List;
        }


        /// <summary>
        /// Returns the nine custom columns TC0149 to TC0157 for a product barcode.
        /// </summary>
        private Dictionary<string, string> GetProductCustomColumns(string barcode)
        {
            DataTable dt = t0301_304.GetProductCustomColumns(barcode);
            Dictionary<string, string> List = GetProductKeyValues(dt);
            return List;
        }

        /// <summary>
        /// Bundle counterpart of GetProductInfo, with the same three keys and "0" defaults.
        /// </summary>
        private Dictionary<string, string> GetTZProductInfo(string barcode)
        {
            DataTable dt = t0301_304.GetTZProductInfo(barcode);
            Dictionary<string, string> List = GetProductKeyValue(dt);
            return List;
        }

        /// <summary>
        /// Bundle counterpart of GetProductCustomColumns, with the same nine keys.
        /// </summary>
        private Dictionary<string, string> GetTZProductInfos(string barcode)
        {
            DataTable dt = t0301_304.GetTZProductInfos(barcode);
            Dictionary<string, string> List = GetProductKeyValues(dt);
            return List;
        }


        /// <summary>
        /// Reads the first row only. When the table has rows, a key is present only if its column
        /// exists, and an empty value is stored as "0". Callers index 库存数量, 成本价 and 销售价 directly. With a null
        /// or empty table, all three keys are "0".
        /// </summary>
        private Dictionary<string, string> GetProductKeyValue(DataTable dt)
        {
            Dictionary<string, string> List = new Dictionary<string, string>();
            if (dt != null && dt.Rows.Count > 0)
            {
                // A DBNull cell turns into "" through ToString, so a null stock, cost or price is
                // also stored as "0".
                if (dt.Columns.Contains("库存数量"))
                    List.Add("库存数量", string.IsNullOrEmpty(dt.Rows[0]["库存数量"].ToString()) ? "0" : dt.Rows[0]["库存数量"].ToString());
                if (dt.Columns.Contains("成本价"))
                    List.Add("成本价", string.IsNullOrEmpty(dt.Rows[0]["成本价"].ToString()) ? "0" : dt.Rows[0]["成本价"].ToString());
                if (dt.Columns.Contains("销售价"))
                    List.Add("销售价", string.IsNullOrEmpty(dt.Rows[0]["销售价"].ToString()) ? "0" : dt.Rows[0]["销售价"].ToString());
            }
            else
            {

                List.Add("库存数量", "0");
                List.Add("成本价", "0");
                List.Add("销售价", "0");

            }
            return List;
        }

        /// <summary>
        /// Reads TC0149 to TC0157 from the first row, keeping empty values. With a null or empty
        /// table, each key is "0". Callers index all nine keys directly.
        /// </summary>
        private Dictionary<string, string> GetProductKeyValues(DataTable dt)
        {
            Dictionary<string, string> List = new Dictionary<string, string>();
            if (dt != null && dt.Rows.Count > 0)
            {
                // Unlike GetProductKeyValue, an empty or DBNull value is kept as an empty string,
                // not replaced by "0".
                if (dt.Columns.Contains("TC0149"))
                    List.Add("TC0149", dt.Rows[0]["TC0149"].ToString());
                if (dt.Columns.Contains("TC0150"))
                    List.Add("TC0150", dt.Rows[0]["TC0150"].ToString());
                if (dt.Columns.Contains("TC0151"))
                    List.Add("TC0151", dt.Rows[0]["TC0151"].ToString());
                if (dt.Columns.Contains("TC0152"))
                    List.Add("TC0152", dt.Rows[0]["TC0152"].ToString());
                if (dt.Columns.Contains("TC0153"))
                    List.Add("TC0153", dt.Rows[0]["TC0153"].ToString());
                if (dt.Columns.Contains("TC0154"))
                    List.Add("TC0154", dt.Rows[0]["TC0154"].ToString());
                if (dt.Columns.Contains("TC0155"))
                    List.Add("TC0155", dt.Rows[0]["TC0155"].ToString());
                if (dt.Columns.Contains("TC0156"))
                    List.Add("TC0156", dt.Rows[0]["TC0156"].ToString());
                if (dt.Columns.Contains("TC0157"))
                    List.Add("TC0157", dt.Rows[0]["TC0157"].ToString());
            }
            else
            {
                List.Add("TC0149", "0");
                List.Add("TC0150", "0");
                List.Add("TC0151", "0");
                List.Add("TC0152", "0");
                List.Add("TC0153", "0");
                List.Add("TC0154", "0");
                List.Add("TC0155", "0");
                List.Add("TC0156", "0");
                List.Add("TC0157", "0");
            }
            return List;
        }

        /// <summary>
        /// Negative-stock sale is enabled only when parameter 110504003 is exactly "1". The flag is
        /// static, so every open instance shares the value read by the most recent construction.
        /// </summary>
        private void FkucunChuKu()
        {
            // Called once from the constructor; the flag is not refreshed while the form stays
            // open.
            WFPCODE_TD0504LocalhostBLL td0504bll = new WFPCODE_TD0504LocalhostBLL();
            string sWord = td0504bll.SelectParameterValue("110504003");
            if (sWord == "1")
            {
                bFukucun = true;
            }
            else
            {
                bFukucun = false;
            }
        }


        /// <summary>
        /// Bundle counterpart of gridView1_MouseDown. This handler has no try block, and the
        /// barcode is trimmed only for the empty check, so any surrounding spaces reach
        /// GetTZProductInfo.
        /// </summary>
        private void gridView2_MouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = gridView2.CalcHitInfo(new Point(e.X, e.Y));
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                if (hitInfo.InRow)
                {
                    string barcode = "";
                    if (gridView2.GetFocusedRowCellValue("条形码") != null)
                    {
                        barcode = gridView2.GetFocusedRowCellValue("条形码").ToString();
                    }
                    if (barcode.Trim().Equals(""))
                    {
                        MessageBox.Show("条形码不能为空，添加失败。","提示");
                        return;
                    }
                    decimal num = 0, kucun = 0;
                    decimal.TryParse(gridView2.GetFocusedRowCellValue("订货数量").ToString(), out num);
                    decimal.TryParse(gridView2.GetFocusedRowCellValue("库存数量").ToString(), out kucun);

                    WFPCODE_TD0504LocalhostBLL td0504bll = new WFPCODE_TD0504LocalhostBLL();
                    string sWord = td0504bll.SelectParameterValue("110504001");
                    if (sWord.Contains("库存状态") || sWord.Contains("不显示") || sWord.Trim() == "")
                    {
                        Dictionary<string, string> infoList = GetTZProductInfo(barcode);
                        decimal.TryParse(infoList["库存数量"].ToString(), out kucun);
                    }

                    // Same rule as the product grid: with 4 ordered and stock 5 the click is
                    // allowed, and with 5 ordered it is blocked unless negative-stock sale is
                    // enabled.
                    if (num >= kucun || kucun <= 0)
                    {
                        if (!bFukucun)
                        {
                            MessageBox.Show("不允许负库存出库,请设置。", "提示");
                            return;
                        }
                    }

                    // As on the product tab, this write raises gridView2_CellValueChanged, which
                    // adds the line to the order.
                    gridView2.SetRowCellValue(gridView2.FocusedRowHandle, "订货数量", num + 1);
                    gridView2.UpdateCurrentRow();
                }
            }
        }

        /// <summary>
        /// Escape saves the layouts and closes the form. The key is still passed on to the base
        /// class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Only Escape is handled here; every other key goes straight to the base class with no
            // change.
            switch (keyData)
            {
                case Keys.Escape:
                    // Layouts are saved before Close, while the grids and their columns still
                    // exist.
                    SaveStyle();
                    this.Close();
                    break;

                default:
                    break;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The X button follows the same save-then-close path as Escape.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            SaveStyle();
            this.Close();
        }

        /// <summary>
        /// Switches between maximized and normal; the same method runs on a double-click over the
        /// header controls.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Attached to groupControl1, xtraTabControl1, panelControl1 and Lbl_msg, so pressing on
        /// any of them can drag the form.
        /// </summary>
        private void groupControl1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts the move, so the second click of a double-click reaches
            // MouseDoubleClick and toggles maximize.
            if (e.Clicks == 1)
            {
                ReleaseCapture();
                // The form has no border, so SC_MOVE + HTCAPTION after releasing the mouse capture
                // lets Windows drag it as if the caption were held.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        /// <summary>
        /// Attached to the same four controls as groupControl1_MouseDown.
        /// </summary>
        private void groupControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            simpleButton2_Click(sender, e);
        }

        /// <summary>
        /// Replaces the indicator text of each data row with its row number.
        /// </summary>
        private void gridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            Boolean useCustomDraw = false;

            if (e.Info.IsRowIndicator)
            {
                // Row handles of -1 and below, such as the auto filter row, keep their default
                // text. Data rows show handle + 1, so the first row shows 1.
                if (e.RowHandle > -1)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();

                    // useCustomDraw is a local set to false just above, so ImageIndex -1 is
                    // applied on every data row and no indicator glyph covers the number.
                    if (!useCustomDraw)
                        e.Info.ImageIndex = -1;
                }
            }
        }

        /// <summary>
        /// Same numbering for the bundle grid.
        /// </summary>
        private void gridView2_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            Boolean useCustomDraw = false;

            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle > -1)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();

                    if (!useCustomDraw)
                        e.Info.ImageIndex = -1;
                }
            }
        }

        /// <summary>
        /// Writes one layout file per grid, named after the login user. A grid with no columns,
        /// such as the bundle grid when its tab was never opened, is skipped.
        /// </summary>
        private void SaveStyle()
        {
            if (gridView1.Columns.Count > 0)
            {
                // The file name is built from the login user at save time, so each user keeps a
                // separate layout per grid.
                CommHelper.AddorUpdateColumnToLocal("普通产品样式", gridView1.Columns, sFilePath + ZendazoPublic.GetLoginUser() + "_普通产品样式.xml");
            }
            if (gridView2.Columns.Count > 0)
            {
                CommHelper.AddorUpdateColumnToLocal("组合产品样式", gridView2.Columns, sFilePath + ZendazoPublic.GetLoginUser() + "_组合产品样式.xml");
            }
        }

        /// <summary>
        /// Creates the style folder so SaveStyle can write to it, then applies each per-user layout
        /// file that exists.
        /// </summary>
        private void groupControl1_Paint(object sender, PaintEventArgs e)
        {
            // The same folder as sFilePath, without its trailing backslash; Create is skipped when
            // it already exists.
            DirectoryInfo di = new DirectoryInfo(ZendazoPublic.GetConfigPath() + "lrddStyle");
            if (!di.Exists)
            {
                di.Create();
            }
            string filename = ZendazoPublic.GetLoginUser() + "_普通产品样式.xml";
            string filename2 = ZendazoPublic.GetLoginUser() + "_组合产品样式.xml";
            // A missing file leaves the grid with its designer layout; nothing is created here.
            if (File.Exists(sFilePath + filename))
            {
                CommHelper.SelectColumnFromLocal("普通产品样式", ref this.gridView1, sFilePath + filename);
            }
            if (File.Exists(sFilePath + filename2))
            {
                CommHelper.SelectColumnFromLocal("组合产品样式", ref this.gridView2, sFilePath + filename2);
            }
        }


        /// <summary>
        /// Search button: the same load as pressing Enter in Txt_key, with a page size of 500.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            if (this.CpgridCreator == null)
                CpgridCreator = new DTableGridCreator(Dg_cplist);
            this.CpgridCreator.PageSize = 500;
            setcpData();
        }

        /// <summary>
        /// Bundle search button: the same load as pressing Enter in Txt_tzkey.
        /// </summary>
        private void simpleButton4_Click(object sender, EventArgs e)
        {
            if (this.TzgridCreator == null)
                TzgridCreator = new DTableGridCreator(Dg_tzlist);
            this.TzgridCreator.PageSize = 500;
            settzData();
        }


        /// <summary>
        /// Reads every value from the focused row, not from e.RowHandle, so it relies on the
        /// changed cell being in the focused row, as it is for an edit or the double-click write.
        /// </summary>
        private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // A set flag means the change came from ResetNumber, so it is cleared and the
                // order is left as it is.
                if (flagg)
                {
                    flagg = false;
                    return;
                }

                string barcode = "";
                if (gridView1.GetFocusedRowCellValue("条形码") != null)
                {
                    barcode = gridView1.GetFocusedRowCellValue("条形码").ToString();
                }

                decimal num = 0, kucun = 0;
                // A null cell makes ToString throw; the catch at the end turns that into a message
                // box.
                decimal.TryParse(gridView1.GetFocusedRowCellValue("订货数量").ToString(), out num);
                decimal.TryParse(gridView1.GetFocusedRowCellValue("库存数量").ToString(), out kucun);

                // Negative quantities are rejected before any stock lookup or order change.
                if (num < 0)
                {
                    MessageBox.Show("订货数量不能为负数！","提示");
                    return;
                }

                WFPCODE_TD0504LocalhostBLL td0504bll = new WFPCODE_TD0504LocalhostBLL();
                string sWord = td0504bll.SelectParameterValue("110504001");
                Dictionary<string, string> infoList;
                // Same parameter test as the double-click handler: when it matches, the grid's
                // stock is replaced by a fresh lookup by barcode.
                if (sWord.Contains("库存状态") || sWord.Contains("不显示") || sWord.Trim() == "")
                {
                    infoList = GetProductInfo(barcode);
                    decimal.TryParse(infoList["库存数量"].ToString(), out kucun);
                }

                // Uses > because num is already the new quantity: with stock 5, typing 5 passes
                // and typing 6 is blocked unless negative-stock sale is enabled. Zero is a removal
                // and needs no stock.
                if (num != 0 && (num > kucun || kucun <= 0))
                {
                    if (!bFukucun)
                    {
                        MessageBox.Show("不允许负库存出库,请设置。", "提示");
                        return;
                    }
                }

                // Zero removes the line from the order instead of adding one.
                if (num == 0)
                {
                    // Removal is keyed by 产品明细编号, the same key ResetNumber uses to restore
                    // quantities.
                    modelt0404.T0408.Remove(gridView1.GetFocusedRowCellValue("产品明细编号").ToString());
                    Txt_CpMsg.Text = "已删除产品："+gridView1.GetFocusedRowCellValue("产品名称").ToString();
                    // UpdateShop is raised after every add or remove so its subscriber can
                    // refresh. The null check covers the case where nothing has subscribed.
                    if (this.UpdateShop != null)
                    {
                        this.UpdateShop();
                    }
                    return;
                }

                WFPUSER_T0408Model model = new WFPUSER_T0408Model();
                model.TC0068 = "10";
                model.AI0034 = gridView1.GetFocusedRowCellValue("装箱数").ToString();
                model.AC0011 = gridView1.GetFocusedRowCellValue("产品编号").ToString();
                model.TC0013 = gridView1.GetFocusedRowCellValue("产品明细编号").ToString();

                model.AC0016 = modelt0404.AC0016;
                model.TD0502 = gridView1.GetFocusedRowCellValue("品牌").ToString();
                model.EC0155 = gridView1.GetFocusedRowCellValue("产品名称").ToString();
                model.EC0123 = gridView1.GetFocusedRowCellValue("规格").ToString();
                model.AC2037 = barcode;
                // Checked only for nonzero quantities, so setting a row to zero still removes its
                // line even when the barcode is blank.
                if (model.AC2037.Trim().Equals(""))
                {
                    MessageBox.Show("条形码不能为空，添加失败。", "提示");
                    return;
                }
                model.TB0017 = false;
                model.AI0033 = 0;
                int intnum = 0;
                // Only whole-number text converts. 3 gives 3, while 2.5 fails and leaves 0.
                int.TryParse(num.ToString(), out intnum);
                model.EI0734 = intnum;
                model.AI0013 = 0;
                model.EC0128 = gridView1.GetFocusedRowCellValue("产品状态").ToString();
                // Formatting and parsing back drops the sub-second part, so 12:30:45.678 is stored
                // as 12:30:45. The bundle handler stores DateTime.Now unchanged.
                model.EQ0147 = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                model.TC0027 = modelt0404.AD0527;
                // Product lines get 0 here, where bundle lines get 1.
                model.AI0520 = Convert.ToInt32(0);
                // When 等级价格 is empty, AM0024 and TM0030 are not assigned here and keep whatever
                // the new model starts with.
                if (gridView1.GetFocusedRowCellValue("等级价格") != null && !gridView1.GetFocusedRowCellValue("等级价格").ToString().Equals(""))
                    model.AM0024 = Convert.ToDecimal(gridView1.GetFocusedRowCellValue("等级价格"));
                model.AM0100 = 0;
                if (gridView1.GetFocusedRowCellValue("等级价格") != null && !gridView1.GetFocusedRowCellValue("等级价格").ToString().Equals(""))
                    model.TM0030 = Convert.ToDecimal(gridView1.GetFocusedRowCellValue("等级价格"));
                model.TM0037 = 0;
                // Must follow TM0030, because it stores that value as text.
                model.TC0069 = model.TM0030.ToString();
                string tmpstr = "0";
                // Blank weight, packing fee and gross-weight ratio default to 0 before conversion.
                if (gridView1.GetFocusedRowCellValue("重量") != null && !gridView1.GetFocusedRowCellValue("重量").ToString().Equals(""))
                    tmpstr = gridView1.GetFocusedRowCellValue("重量").ToString();
                // Convert.ToDecimal throws on non-numeric weight text, and the catch below reports
                // it.
                model.AD0001 = Convert.ToDecimal(tmpstr);
                model.AC0534 = gridView1.GetFocusedRowCellValue("产品图片").ToString();
                // Only the exact text 是 gives true; any other value, including empty, gives false.
                model.AB0002 = (gridView1.GetFocusedRowCellValue("是否包装").ToString() == "是" ? true : false);

                tmpstr = "0";
                if (gridView1.GetFocusedRowCellValue("包装费") != null && !gridView1.GetFocusedRowCellValue("包装费").ToString().Equals(""))
                    tmpstr = gridView1.GetFocusedRowCellValue("包装费").ToString();
                model.AM0008 = Convert.ToDecimal(tmpstr);
                tmpstr = "0";
                if (gridView1.GetFocusedRowCellValue("毛重比例") != null && !gridView1.GetFocusedRowCellValue("毛重比例").ToString().Equals(""))
                    tmpstr = gridView1.GetFocusedRowCellValue("毛重比例").ToString();
                model.AM0009 = Convert.ToDecimal(tmpstr);

                // With no row for this barcode, each custom column comes back as "0".
                Dictionary<string, string> colValueList = GetProductCustomColumns(barcode);
                model.TC0149 = colValueList["TC0149"].ToString();
                model.TC0150 = colValueList["TC0150"].ToString();
                model.TC0151 = colValueList["TC0151"].ToString();
                model.TC0152 = colValueList["TC0152"].ToString();
                model.TC0153 = colValueList["TC0153"].ToString();
                model.TC0154 = colValueList["TC0154"].ToString();
                model.TC0155 = colValueList["TC0155"].ToString();
                model.TC0156 = colValueList["TC0156"].ToString();
                model.TC0157 = colValueList["TC0157"].ToString();

                // Stock and prices are fetched again by barcode, whatever the stock display
                // parameter says.
                infoList = GetProductInfo(barcode);
                decimal sl = 0;
                decimal.TryParse(infoList["库存数量"].ToString(), out sl);
                // Stock is stored as whole-number text. For example, 12.6 becomes "13" and -2
                // stays "-2".
                model.AI0030 = string.Format("{0:F0}", sl);
                if (model.AI0030.Length > 0 && model.AI0030 != null)
                {
                    // If stock is zero or below, or the quantity is above it, the line is added
                    // only when negative-stock sale is enabled.
                    if (Convert.ToInt32(model.AI0030) <= 0 || num > Convert.ToInt32(model.AI0030))
                    {
                        if (bFukucun)
                        {
                            tmpstr = infoList["成本价"].ToString();
                            // A price that is not all ASCII digits, apart from its decimal point,
                            // becomes 0, so "12" gives 12 and "12.50" gives 12.50.
                            model.AM0025 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                            tmpstr = infoList["销售价"].ToString();
                            model.AM0040 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                            modelt0404.T0408.Add(model, 0);
                            // The message reads the quantity back from the order, keyed by 产品明细编号,
                            // so it shows what the order holds after Add.
                            Txt_CpMsg.Text = "已添加产品：" + model.EC0155 + ",已加数量" + modelt0404.T0408[model.TC0013].EI0734.ToString();
                            if (this.UpdateShop != null)
                            {
                                this.UpdateShop();
                            }
                        }
                        else
                        {
                            // Same refusal as above, shown here without a title.
                            MessageBox.Show("不允许负库存出库,请设置。");
                        }
                    }
                    else
                    {
                        // Normal path: enough stock, so the line is added whatever the
                        // negative-stock setting.
                        tmpstr = infoList["成本价"].ToString();
                        model.AM0025 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                        tmpstr = infoList["销售价"].ToString();
                        model.AM0040 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                        modelt0404.T0408.Add(model, 0);
                        Txt_CpMsg.Text = "已添加产品：" + model.EC0155 + ",已加数量" + modelt0404.T0408[model.TC0013].EI0734.ToString();
                        if (this.UpdateShop != null)
                        {
                            this.UpdateShop();
                        }
                    }
                }
                else
                {
                    // Reached only when the formatted stock text is empty; the line is added only
                    // with negative-stock sale enabled.
                    if (bFukucun)
                    {
                        tmpstr = infoList["成本价"].ToString();
                        model.AM0025 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                        tmpstr = infoList["销售价"].ToString();
                        model.AM0040 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                        modelt0404.T0408.Add(model, 0);
                        Txt_CpMsg.Text = "已添加产品：" + model.EC0155 + ",已加数量" + modelt0404.T0408[model.TC0013].EI0734.ToString();
                        if (this.UpdateShop != null)
                        {
                            this.UpdateShop();
                        }
                    }
                    else
                    {
                        MessageBox.Show("不允许负库存出库,请设置");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Bundle counterpart of gridView1_CellValueChanged, using the bundle lookups, the flagtz
        /// flag and Txt_TzMsg.
        /// </summary>
        private void gridView2_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (flagtz)
                {
                    flagtz = false;
                    return;
                }
                string barcode = "";
                if (gridView2.GetFocusedRowCellValue("条形码") != null)
                {
                    barcode = gridView2.GetFocusedRowCellValue("条形码").ToString();
                }

                decimal num = 0, kucun = 0;
                decimal.TryParse(gridView2.GetFocusedRowCellValue("订货数量").ToString(), out num);
                decimal.TryParse(gridView2.GetFocusedRowCellValue("库存数量").ToString(), out kucun);

                // Negative input is refused before the stock test and before any change to the
                // order.
                if (num < 0)
                {
                    MessageBox.Show("订货数量不能为负数！", "提示");
                    return;
                }

                WFPCODE_TD0504LocalhostBLL td0504bll = new WFPCODE_TD0504LocalhostBLL();
                string sWord = td0504bll.SelectParameterValue("110504001");
                Dictionary<string, string> infoList;
                if (sWord.Contains("库存状态") || sWord.Contains("不显示") || sWord.Trim() == "")
                {
                    infoList = GetTZProductInfo(barcode);
                    decimal.TryParse(infoList["库存数量"].ToString(), out kucun);
                }

                // Zero is not exempt here: with stock 0 or below, setting a bundle quantity to 0
                // is refused unless negative-stock sale is enabled, so the line is not removed.
                if (num > kucun || kucun <= 0)
                {
                    if (!bFukucun)
                    {
                        MessageBox.Show("不允许负库存出库,请设置。", "提示");
                        return;
                    }
                }

                if (num == 0)
                {
                    // Removal uses 产品明细编号, the same key as the product tab.
                    modelt0404.T0408.Remove(gridView2.GetFocusedRowCellValue("产品明细编号").ToString());
                    Txt_TzMsg.Text = "已删除套装："+gridView2.GetFocusedRowCellValue("产品名称").ToString();
                    if (this.UpdateShop != null)
                    {
                        this.UpdateShop();
                    }
                    return;
                }

                WFPUSER_T0408Model model = new WFPUSER_T0408Model();
                model.TC0068 = "10";
                // A null cell in any of these columns makes ToString throw, which the catch
                // reports.
                model.AI0034 = gridView2.GetFocusedRowCellValue("装箱数").ToString(); ;
                model.AC0011 = gridView2.GetFocusedRowCellValue("产品编号").ToString();
                model.TC0013 = gridView2.GetFocusedRowCellValue("产品明细编号").ToString();

                model.AC0016 = modelt0404.AC0016;
                model.TD0502 = gridView2.GetFocusedRowCellValue("品牌").ToString(); ;
                model.EC0155 = gridView2.GetFocusedRowCellValue("产品名称").ToString();
                model.EC0123 = gridView2.GetFocusedRowCellValue("规格").ToString();
                model.AC2037 = barcode;
                model.TB0017 = false;
                model.AI0033 = 0;
                int intnum = 0;
                // A decimal keeps its scale, so cell text 3.0 parses to 3.0, prints as "3.0" and
                // fails int.TryParse, leaving 0, just as 2.5 does.
                int.TryParse(num.ToString(), out intnum);
                model.EI0734 = intnum;
                model.AI0013 = 0;

                model.EC0128 = gridView2.GetFocusedRowCellValue("产品状态").ToString();
                // Stored with its sub-second part, unlike the product handler, which drops it.
                model.EQ0147 = DateTime.Now;
                model.TC0027 = modelt0404.AD0527;
                // Bundle lines get 1 here, where product lines get 0.
                model.AI0520 = Convert.ToInt32(1);
                // An empty 等级价格 is treated as 0 for both the level price and TM0030.
                string tmpstr = gridView2.GetFocusedRowCellValue("等级价格").ToString();
                if (String.IsNullOrEmpty(tmpstr)) tmpstr = "0";
                model.AM0024 = Convert.ToDecimal(tmpstr);
                model.AM0100 = 0;
                model.TM0030 = Convert.ToDecimal(tmpstr);
                model.TC0069 = model.TM0030.ToString();
                model.TM0037 = 0;
                // Unlike 包装费 and 毛重比例 below, a null weight cell throws here, because ToString is
                // called on it directly.
                tmpstr = gridView2.GetFocusedRowCellValue("重量").ToString();
                if (String.IsNullOrEmpty(tmpstr)) tmpstr = "0";
                model.AD0001 = Convert.ToDecimal(tmpstr);
                model.AC0534 = gridView2.GetFocusedRowCellValue("产品图片").ToString();
                model.AB0002 = (gridView2.GetFocusedRowCellValue("是否包装").ToString() == "是" ? true : false);
                // Convert.ToString returns an empty string for a null cell, which then becomes
                // "0".
                tmpstr = Convert.ToString(gridView2.GetFocusedRowCellValue("包装费"));
                if (String.IsNullOrEmpty(tmpstr)) tmpstr = "0";
                model.AM0008 = Convert.ToDecimal(tmpstr);
                tmpstr = Convert.ToString(gridView2.GetFocusedRowCellValue("毛重比例"));
                if (String.IsNullOrEmpty(tmpstr)) tmpstr = "0";
                model.AM0009 = Convert.ToDecimal(tmpstr);
                // Custom columns come from the bundle lookup; an empty result gives "0" for all
                // nine.
                Dictionary<string, string> colValueList = GetTZProductInfos(barcode);
                model.TC0149 = colValueList["TC0149"].ToString();
                model.TC0150 = colValueList["TC0150"].ToString();
                model.TC0151 = colValueList["TC0151"].ToString();
                model.TC0152 = colValueList["TC0152"].ToString();
                model.TC0153 = colValueList["TC0153"].ToString();
                model.TC0154 = colValueList["TC0154"].ToString();
                model.TC0155 = colValueList["TC0155"].ToString();
                model.TC0156 = colValueList["TC0156"].ToString();
                model.TC0157 = colValueList["TC0157"].ToString();

                infoList = GetTZProductInfo(barcode);
                decimal sl1 = 0;
                decimal.TryParse(infoList["库存数量"].ToString(), out sl1);
                // F0 rounds the stock to a whole number, as in the product handler; here the
                // result is stored but not tested again.
                model.AI0030 = string.Format("{0:F0}", sl1);

                tmpstr = infoList["成本价"].ToString();
                // Same price rule as the product tab: "12.50" gives 12.50 and "-3" gives 0.
                model.AM0025 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                tmpstr = infoList["销售价"].ToString();
                model.AM0040 = (!string.IsNullOrEmpty(tmpstr) && !IsNumeric(tmpstr.Replace(".", ""))) ? 0 : decimal.Parse(tmpstr);
                // Unlike the product handler, a bundle line is added here without a second stock
                // check once the first check has passed.
                modelt0404.T0408.Add(model, 0);
                // Reads the quantity back from the order after Add, so the message shows what the
                // order now holds for this 产品明细编号.
                Txt_TzMsg.Text = "已添加套装" + model.EC0155 + ",已加数量" + modelt0404.T0408[model.TC0013].EI0734.ToString();
                if (this.UpdateShop != null)
                {
                    this.UpdateShop();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Stays null unless components are added to it; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base class
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs, each with a category tree, a grid, a message box and a search panel,
        /// and attaches the handlers above; groupControl1_Paint is not attached to any event, so it
        /// runs only from the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.Tree_cpfl = new TALVENO.Controls.C_TreeList();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.Dg_cplist = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Txt_CpMsg = new DevExpress.XtraEditors.MemoEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.Txt_key = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_msg = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.Tree_tzfl = new TALVENO.Controls.C_TreeList();
            this.splitContainerControl4 = new DevExpress.XtraEditors.SplitContainerControl();
            this.Dg_tzlist = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Txt_TzMsg = new DevExpress.XtraEditors.MemoEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.Txt_tzkey = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Tree_cpfl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Dg_cplist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_CpMsg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_key.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Tree_tzfl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).BeginInit();
            this.splitContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Dg_tzlist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_TzMsg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_tzkey.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.simpleButton2);
            this.groupControl1.Controls.Add(this.simpleButton1);
            this.groupControl1.Controls.Add(this.xtraTabControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(824, 463);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "选择产品";
            this.groupControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDoubleClick);
            this.groupControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDown);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelControl2.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.labelControl2.Location = new System.Drawing.Point(685, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(73, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "或按 ESC 退出";
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Appearance.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.simpleButton2.Appearance.Options.UseFont = true;
            this.simpleButton2.Location = new System.Drawing.Point(768, 1);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(20, 20);
            this.simpleButton2.TabIndex = 4;
            this.simpleButton2.Text = "□";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Location = new System.Drawing.Point(795, 1);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(20, 20);
            this.simpleButton1.TabIndex = 2;
            this.simpleButton1.Text = "X";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.xtraTabControl1.Appearance.Options.UseBackColor = true;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 23);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(820, 438);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            this.xtraTabControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDoubleClick);
            this.xtraTabControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDown);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Appearance.PageClient.BackColor = System.Drawing.Color.Gainsboro;
            this.xtraTabPage1.Appearance.PageClient.Options.UseBackColor = true;
            this.xtraTabPage1.Controls.Add(this.splitContainerControl1);
            this.xtraTabPage1.Controls.Add(this.panelControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(814, 411);
            this.xtraTabPage1.Text = "普通产品";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 40);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.Tree_cpfl);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(810, 370);
            this.splitContainerControl1.SplitterPosition = 194;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // Tree_cpfl
            // 
            this.Tree_cpfl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tree_cpfl.KeyFieldName = "Objid";
            this.Tree_cpfl.Location = new System.Drawing.Point(0, 0);
            this.Tree_cpfl.Name = "Tree_cpfl";
            this.Tree_cpfl.OptionsBehavior.Editable = false;
            this.Tree_cpfl.ParentFieldName = "Parentid";
            this.Tree_cpfl.Size = new System.Drawing.Size(194, 366);
            this.Tree_cpfl.TabIndex = 0;
            this.Tree_cpfl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Tree_cpfl_MouseUp);
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.Dg_cplist);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.Txt_CpMsg);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(607, 366);
            this.splitContainerControl2.SplitterPosition = 55;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // Dg_cplist
            // 
            this.Dg_cplist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            gridLevelNode1.RelationName = "Level1";
            this.Dg_cplist.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.Dg_cplist.Location = new System.Drawing.Point(0, 0);
            this.Dg_cplist.MainView = this.gridView1;
            this.Dg_cplist.Name = "Dg_cplist";
            this.Dg_cplist.Size = new System.Drawing.Size(603, 302);
            this.Dg_cplist.TabIndex = 1;
            this.Dg_cplist.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.Dg_cplist;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            // 
            // Txt_CpMsg
            // 
            this.Txt_CpMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Txt_CpMsg.Location = new System.Drawing.Point(0, 0);
            this.Txt_CpMsg.Name = "Txt_CpMsg";
            this.Txt_CpMsg.Size = new System.Drawing.Size(603, 55);
            this.Txt_CpMsg.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Controls.Add(this.simpleButton3);
            this.panelControl1.Controls.Add(this.Txt_key);
            this.panelControl1.Controls.Add(this.Lbl_msg);
            this.panelControl1.Location = new System.Drawing.Point(2, 1);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(810, 38);
            this.panelControl1.TabIndex = 0;
            this.panelControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDoubleClick);
            this.panelControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDown);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton3.Appearance.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.simpleButton3.Appearance.Options.UseFont = true;
            this.simpleButton3.Location = new System.Drawing.Point(654, 9);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(71, 20);
            this.simpleButton3.TabIndex = 5;
            this.simpleButton3.Text = "搜索";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // Txt_key
            // 
            this.Txt_key.Location = new System.Drawing.Point(382, 9);
            this.Txt_key.Name = "Txt_key";
            this.Txt_key.Size = new System.Drawing.Size(266, 21);
            this.Txt_key.TabIndex = 0;
            this.Txt_key.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_key_KeyUp);
            // 
            // Lbl_msg
            // 
            this.Lbl_msg.Appearance.ForeColor = System.Drawing.Color.Black;
            this.Lbl_msg.Location = new System.Drawing.Point(10, 12);
            this.Lbl_msg.Name = "Lbl_msg";
            this.Lbl_msg.Size = new System.Drawing.Size(369, 14);
            this.Lbl_msg.TabIndex = 0;
            this.Lbl_msg.Text = "输入产品名称/条形码/规格/产品编号/产品明细编号/厂家货号  查询：";
            this.Lbl_msg.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDoubleClick);
            this.Lbl_msg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDown);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Appearance.PageClient.BackColor = System.Drawing.Color.Gainsboro;
            this.xtraTabPage2.Appearance.PageClient.Options.UseBackColor = true;
            this.xtraTabPage2.Controls.Add(this.splitContainerControl3);
            this.xtraTabPage2.Controls.Add(this.panelControl2);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(814, 411);
            this.xtraTabPage2.Text = "组合产品";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.splitContainerControl3.Location = new System.Drawing.Point(2, 40);
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Controls.Add(this.Tree_tzfl);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Controls.Add(this.splitContainerControl4);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(810, 370);
            this.splitContainerControl3.SplitterPosition = 194;
            this.splitContainerControl3.TabIndex = 3;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // Tree_tzfl
            // 
            this.Tree_tzfl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tree_tzfl.KeyFieldName = "Objid";
            this.Tree_tzfl.Location = new System.Drawing.Point(0, 0);
            this.Tree_tzfl.Name = "Tree_tzfl";
            this.Tree_tzfl.OptionsBehavior.Editable = false;
            this.Tree_tzfl.ParentFieldName = "Parentid";
            this.Tree_tzfl.Size = new System.Drawing.Size(194, 366);
            this.Tree_tzfl.TabIndex = 0;
            this.Tree_tzfl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Tree_tzfl_MouseUp);
            // 
            // splitContainerControl4
            // 
            this.splitContainerControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl4.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl4.Horizontal = false;
            this.splitContainerControl4.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl4.Name = "splitContainerControl4";
            this.splitContainerControl4.Panel1.Controls.Add(this.Dg_tzlist);
            this.splitContainerControl4.Panel1.Text = "Panel1";
            this.splitContainerControl4.Panel2.Controls.Add(this.Txt_TzMsg);
            this.splitContainerControl4.Panel2.Text = "Panel2";
            this.splitContainerControl4.Size = new System.Drawing.Size(607, 366);
            this.splitContainerControl4.SplitterPosition = 45;
            this.splitContainerControl4.TabIndex = 0;
            this.splitContainerControl4.Text = "splitContainerControl4";
            // 
            // Dg_tzlist
            // 
            this.Dg_tzlist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Dg_tzlist.Location = new System.Drawing.Point(0, 0);
            this.Dg_tzlist.MainView = this.gridView2;
            this.Dg_tzlist.Name = "Dg_tzlist";
            this.Dg_tzlist.Size = new System.Drawing.Size(603, 312);
            this.Dg_tzlist.TabIndex = 3;
            this.Dg_tzlist.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.Dg_tzlist;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.OptionsView.ShowAutoFilterRow = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView2_CustomDrawRowIndicator);
            this.gridView2.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView2_CellValueChanged);
            this.gridView2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView2_MouseDown);
            // 
            // Txt_TzMsg
            // 
            this.Txt_TzMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Txt_TzMsg.Location = new System.Drawing.Point(0, 0);
            this.Txt_TzMsg.Name = "Txt_TzMsg";
            this.Txt_TzMsg.Size = new System.Drawing.Size(603, 45);
            this.Txt_TzMsg.TabIndex = 0;
            // 
            // panelControl2
            // 
            this.panelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl2.Controls.Add(this.simpleButton4);
            this.panelControl2.Controls.Add(this.Txt_tzkey);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Location = new System.Drawing.Point(2, 1);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(810, 38);
            this.panelControl2.TabIndex = 2;
            // 
            // simpleButton4
            // 
            this.simpleButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton4.Appearance.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.simpleButton4.Appearance.Options.UseFont = true;
            this.simpleButton4.Location = new System.Drawing.Point(654, 8);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(71, 20);
            this.simpleButton4.TabIndex = 6;
            this.simpleButton4.Text = "搜索";
            this.simpleButton4.Click += new System.EventHandler(this.simpleButton4_Click);
            // 
            // Txt_tzkey
            // 
            this.Txt_tzkey.Location = new System.Drawing.Point(382, 9);
            this.Txt_tzkey.Name = "Txt_tzkey";
            this.Txt_tzkey.Size = new System.Drawing.Size(266, 21);
            this.Txt_tzkey.TabIndex = 2;
            this.Txt_tzkey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_tzkey_KeyUp);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(369, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "输入产品名称/条形码/规格/产品编号/产品明细编号/厂家货号  查询：";
            // 
            // OrderEntrySearchProductAidForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 463);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OrderEntrySearchProductAidForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SearchProduct";
            this.Shown += new System.EventHandler(this.SearchProduct_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Tree_cpfl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Dg_cplist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_CpMsg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_key.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Tree_tzfl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).EndInit();
            this.splitContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Dg_tzlist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_TzMsg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_tzkey.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit Txt_key;
        private DevExpress.XtraEditors.LabelControl Lbl_msg;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        /// <summary>
        /// Product category tree; its MouseUp reloads the product grid for the focused node.
        /// </summary>
        private TALVENO.Controls.C_TreeList Tree_cpfl;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        /// <summary>
        /// Product grid control; gridView1 is its only view.
        /// </summary>
        private DevExpress.XtraGrid.GridControl Dg_cplist;
        /// <summary>
        /// Product view: cell selection, auto filter row, no group panel, and fixed column widths
        /// so saved widths hold.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Shows the last product added or removed.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit Txt_CpMsg;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private TALVENO.Controls.C_TreeList Tree_tzfl;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl4;
        private DevExpress.XtraGrid.GridControl Dg_tzlist;
        /// <summary>
        /// Bundle view, with the same options as gridView1 apart from its selection mode.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        /// <summary>
        /// Shows the last bundle added or removed.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit Txt_TzMsg;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.TextEdit Txt_tzkey;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// The X button, which saves layouts and closes.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// The □ button, which toggles maximize.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        /// <summary>
        /// Product search button, which loads with a page size of 500.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        /// <summary>
        /// Bundle search button, which loads with a page size of 500.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
    }
}
