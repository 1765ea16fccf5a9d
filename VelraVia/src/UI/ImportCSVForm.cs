/*
 * Shows a borderless dialog that imports order spreadsheets in one of two layouts: a store export
 * made of an order file and a product file, or a single group-buy sheet. The user ticks a type,
 * picks the files, and chooses shop, courier and warehouse from lookups filled with the tables
 * passed to the constructor. Preview reads the files through ExcelHelper into the order1CSV,
 * order2CSV or orderXLS fields. It sends them with the lookup values and an iType flag to a server
 * action, then binds the second returned table to that tab's grid. Import sends copies of those
 * same fields to a second action and shows the first cell of its second table, so it depends on an
 * earlier preview; the import button starts disabled and preview enables it. Column moves and
 * resizes save each grid's layout to its own file, which preview restores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.Commons;
using VelraVia.Server.BLL;

namespace VelraVia.UI
{
    /// <summary>
    /// 导入CSV
    /// </summary>
    public class ImportCSVForm : Form
    {
        #region using DllImport
        /// <summary>
        /// WM_SYSCOMMAND 消息
        /// </summary>
        public const int WM_SYSCOMMAND = 274;
        /// <summary>
        /// 61456 is 0xF010, the Win32 SC_MOVE system command.
        /// </summary>
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;
        /// <summary>
        /// ReleaseCapture
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// SendMessage
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion

        /// <summary>
        /// Order table from the last store preview, null until a store file has been read. Preview
        /// adds it to its own DataSet, so import can only send a copy. It keeps its old content
        /// when a later preview stops at a check before reading.
        /// </summary>
        private DataTable order1CSV = null;
        /// <summary>
        /// Product table read from the second store file by the same preview. Import sends it as
        /// the second table, after the orders.
        /// </summary>
        private DataTable order2CSV = null;
        /// <summary>
        /// Single table read from the group-buy sheet. It is sent only while the group-buy box is
        /// checked.
        /// </summary>
        private DataTable orderXLS = null;

        #region public ImportCSVForm(DataTable shopTable, DataTable expressTable, DataTable storageTable)
        /// <summary>
        /// 导入CSV
        /// </summary>
        public ImportCSVForm(DataTable shopTable, DataTable expressTable, DataTable storageTable)
        {
            // InitializeComponent must run first, because InitLoad configures lookups that are
            // created there.
            InitializeComponent();
            this.InitLoad(shopTable, expressTable, storageTable);
        }
        #endregion
        
        #region 按钮事件
        /// <summary>
        /// 取消检测事件
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                // Only Escape gets its own handling. The lbl_Esc label in the header tells the
                // user about it.
                case Keys.Escape:
                    this.Close();
                    break;
            }
            // Escape closes the form and is still passed to the base class. Every other key goes
            // straight to the base handling.
            return base.ProcessDialogKey(keyData);
        }

        #region private void simplebtn_Max_Click(object sender, EventArgs e)
        /// <summary>
        /// 最大化
        /// </summary>
        private void simplebtn_Max_Click(object sender, EventArgs e)
        {
            // Toggles between maximized and normal. The header double-click reuses this handler.
            if (this.WindowState != FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

        #endregion

        #region private void groupControl_csv_MouseDoubleClick(object sender, MouseEventArgs e)
        /// <summary>
        /// 最大化
        /// </summary>
        private void groupControl_csv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Forwards to the maximize toggle, so the header double-click and the □ button behave
            // the same. The toggle ignores both arguments.
            this.simplebtn_Max_Click(sender, e);
        }

        #endregion

        #region private void simplebtn_Close_Click(object sender, EventArgs e)
        /// <summary>
        /// 关闭
        /// </summary>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            // Closes the same way Escape does in ProcessDialogKey.
            this.Close();
        }

        #endregion

        #region private void groupControl_csv_MouseDown(object sender, MouseEventArgs e)
        /// <summary>
        /// 实现窗口拖动 Mouse左键按下事件
        /// </summary>
        private void groupControl_csv_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single click starts a drag, so a double click still reaches MouseDoubleClick
            // and toggles maximize.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();
                // Lets this borderless form be dragged by its group header as if that were a title
                // bar. ReleaseCapture comes first because the control holds the mouse capture
                // after the button goes down. The system move loop started by WM_SYSCOMMAND needs
                // that capture. The wParam is SC_MOVE + HTCAPTION = 61456 + 2 = 61458.
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }

        #endregion

        #region private void ImportCSVForm_Load(object sender, EventArgs e)
        /// <summary>
        /// 窗口加载
        /// </summary>
        private void ImportCSVForm_Load(object sender, EventArgs e)
        {
            // The file pickers start disabled until a file type is checked. The CheckedChanged
            // handlers are the only place that enables them.
            this.btn_orderFilePath.Enabled = false;
            this.btn_proFilePath.Enabled = false;
            this.btn_groupBuyFile.Enabled = false;
        }
        #endregion

        #region private void InitLoad(DataTable shopTable, DataTable expressTable, DataTable storageTable)
        /// <summary>
        /// 初始化店铺、快递、仓库下拉
        /// </summary>
        private void InitLoad(DataTable shopTable, DataTable expressTable, DataTable storageTable)
        {
            // The three lookups are set up the same way. Each table passed in must carry objname
            // and objjc columns, because those names are bound here.
            this.lue_shopName.Properties.DataSource = shopTable;
            // objname is the value sent to the server, while objjc is the only column shown in the
            // dropdown.
            this.lue_shopName.Properties.ValueMember = "objname";
            this.lue_shopName.Properties.DisplayMember = "objjc";
            // Only objjc is added as a popup column, and ShowHeader is false in the designer, so
            // the popup is a plain list of the short names.
            this.lue_shopName.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
            // Starting each lookup at "" keeps EditValue non-null. An untouched lookup therefore
            // reaches ToString in preview and import as an empty string.
            this.lue_shopName.EditValue = "";

            this.lue_express.Properties.DataSource = expressTable;
            this.lue_express.Properties.ValueMember = "objname";
            this.lue_express.Properties.DisplayMember = "objjc";
            this.lue_express.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
            this.lue_express.EditValue = "";

            this.lue_storage.Properties.DataSource = storageTable;
            this.lue_storage.Properties.ValueMember = "objname";
            this.lue_storage.Properties.DisplayMember = "objjc";
            this.lue_storage.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));
            this.lue_storage.EditValue = "";
        }
        #endregion

        #region private void btn_orderFilePath_Properties_Click(object sender, EventArgs e)
        /// <summary>
        /// 淘宝订单文件选择
        /// </summary>
        private void btn_orderFilePath_Properties_Click(object sender, EventArgs e)
        {
            // The single filter entry accepts csv, xls and xlsx. CheckFileExists makes the dialog
            // itself refuse a typed name that does not exist.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Filter = "表格文件(*.csv,*.xls,*.xlsx)|*.csv;*.xls;*.xlsx";
            // If the dialog is cancelled, FileName stays empty. The path box is cleared, and
            // preview then reports the file as missing.
            ofd.ShowDialog();
            this.btn_orderFilePath.Text = ofd.FileName;
        }
        #endregion

        #region private void btn_proFilePath_Properties_Click(object sender, EventArgs e)
        /// <summary>
        /// 淘宝产品文件选择
        /// </summary>
        private void btn_proFilePath_Properties_Click(object sender, EventArgs e)
        {
            // Picks the product file, which preview reads as the second table of the store layout.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Filter = "表格文件(*.csv,*.xls,*.xlsx)|*.csv;*.xls;*.xlsx";
            ofd.ShowDialog();
            this.btn_proFilePath.Text = ofd.FileName;
        }
        #endregion

        #region private void btn_groupBuyFile_Properties_Click(object sender, EventArgs e)
        /// <summary>
        /// 团购货品文件选择
        /// </summary>
        private void btn_groupBuyFile_Properties_Click(object sender, EventArgs e)
        {
            // Picks the single group-buy sheet. Its path box is enabled only while the group-buy
            // box is checked.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Filter = "表格文件(*.csv,*.xls,*.xlsx)|*.csv;*.xls;*.xlsx";
            ofd.ShowDialog();
            this.btn_groupBuyFile.Text = ofd.FileName;
        }
        #endregion

        #region private void simplebtn_preView_Click(object sender, EventArgs e)
        /// <summary>
        /// 预览
        /// </summary>
        private void simplebtn_preView_Click(object sender, EventArgs e)
        {
            // Enabled at the very start, before the type and path checks. Any click on preview
            // therefore unlocks import, even a click that stops at a message.
            this.simplebtn_execImp.Enabled = true;
            // Having neither box checked stops here. The import handler opens with the same check.
            if (!this.check_taobao.Checked && !this.check_groupBuy.Checked)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单文件类型", "提示");
                return;
            }

            // A new dictionary is built on every click, so an iType set by an earlier preview does
            // not carry over.
            Dictionary<String, String> dicPars = new Dictionary<string, string>();
            // These keys are the parameter names sent with the request. Each value is the
            // ValueMember (objname) of the chosen lookup row.
            dicPars["店铺名称"] = this.lue_shopName.EditValue.ToString();
            dicPars["快递"] = this.lue_express.EditValue.ToString();
            dicPars["仓库"] = this.lue_storage.EditValue.ToString();
            // One helper serves every read made by this click.
            ExcelHelper helper = new ExcelHelper();
            // Starts empty. ReadExcelIntoDataTable reports a failure by writing into it, and a
            // non-empty value is the read-failure signal tested below.
            string error = string.Empty;
            if (this.check_taobao.Checked)//淘宝订单
            {
                // Trim lets a path made only of spaces count as empty.
                string orderPath = this.btn_orderFilePath.Text.Trim();
                string proPath =  this.btn_proFilePath.Text.Trim();
                // The order path is checked before the product path, so when both are empty only
                // the order message shows.
                if (string.IsNullOrEmpty(orderPath))
                {
                    MessageBoxExt.ShowBaseInfo("淘宝订单不能为空", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(proPath))
                {
                    MessageBoxExt.ShowBaseInfo("淘宝宝贝不能为空", "提示");
                    return;
                }
                // Both reads pass sheet 0 and true. The group-buy read uses the same arguments.
                this.order1CSV = helper.ReadExcelIntoDataTable(orderPath, 0, true, ref error);
                // This read runs even when the first one has already set error. The check below
                // then reports whatever error holds after both reads.
                this.order2CSV = helper.ReadExcelIntoDataTable(proPath, 0, true, ref error);
                // Both reads share one error string through ref. This single check after both
                // reads covers a failure in either file.
                if (!string.IsNullOrEmpty(error))
                {
                    MessageBoxExt.ShowBaseInfo(error, "提示");
                    return;
                }
                // An empty order file or an empty product file stops the preview before anything
                // is sent to the server.
                if (this.order1CSV.Rows.Count == 0 || order2CSV.Rows.Count == 0)
                {
                    MessageBoxExt.ShowBaseInfo("淘宝订单或宝贝不能为空", "提示");
                    return;
                }

                if (this.order1CSV != null || this.order2CSV != null)
                {
                    // Switches to the page that holds the grid being filled, so the result is
                    // visible.
                    this.xtraTabControl1.SelectedTabPageIndex = 0;

                    DataSet dsSave = new DataSet();
                    // The orders table goes in first and the product table second. A table read
                    // here becomes owned by this DataSet, which is why import sends copies.
                    dsSave.Tables.Add(this.order1CSV);
                    dsSave.Tables.Add(this.order2CSV);
                    // iType tells the server which layout it is getting: "0" for the two-table
                    // store export and "1" for the single group-buy sheet. The same value is used
                    // for preview and for import.
                    dicPars["iType"] = "0";
                    // The action name, the csv预览 resource and the parameters go along with the two
                    // tables. The returned DataSet is read by table position, not by name.
                    DataSet dsSearch = BizActionServerBLL.Instance.Interact2DataBase("导入csv预览", Properties.Resources.csv预览, dicPars, dsSave);
                    // Only the second returned table is bound. With fewer than two tables the grid
                    // keeps whatever it showed before.
                    if (dsSearch != null && dsSearch.Tables.Count > 1)
                    {
                        //绑定数据
                        DataTable dt1 = dsSearch.Tables[1];
                        // Binding replaces the grid's previous source. The RowStyle handler then
                        // colors each row from its wfpcolor cell.
                        this.gc_orders.DataSource = dt1;
                        // A layout saved by the column move and resize handlers is reapplied if
                        // its file exists.
                        if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_CSVTAOBAO")))
                            this.gv_orders.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_CSVTAOBAO"));

                        // The column settings do not depend on the row. With zero rows no column
                        // is formatted, and with several rows each column gets the same settings
                        // again.
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            DataRow dr = dt1.Rows[i];
                            for (int j = 0; j < this.gv_orders.Columns.Count; j++)
                            {
                                GridColumn gc = this.gv_orders.Columns[j];
                                // Any column whose name contains 日期 or 时间 is shown with a fixed
                                // date-time format and made read-only.
                                if (gc.FieldName.Contains("日期") || gc.FieldName.Contains("时间"))
                                {
                                    gc.DisplayFormat.FormatType = FormatType.DateTime;
                                    gc.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                                    gc.OptionsColumn.ReadOnly = true;
                                }
                            }
                        }
                    }
                }
            }
            // This is a separate if rather than an else. The CheckedChanged handlers keep at most
            // one box checked, so only one branch runs per click.
            if (this.check_groupBuy.Checked)//团购订单
            {
                // The group-buy layout has one file, so only this path is checked.
                string orderPath = this.btn_groupBuyFile.Text.Trim();
                if (string.IsNullOrEmpty(orderPath))
                {
                    MessageBoxExt.ShowBaseInfo("团购订单不能为空", "提示");
                    return;
                }
                // The group-buy sheet is read from the first sheet, just like the store files.
                this.orderXLS = helper.ReadExcelIntoDataTable(orderPath, 0, true, ref error);
                if (!string.IsNullOrEmpty(error))
                {
                    MessageBoxExt.ShowBaseInfo(error, "提示");
                    return;
                }
                // orderXLS is tested for null, not for row count, so a sheet with no rows is still
                // sent to the server.
                if (this.orderXLS != null)
                {
                    // Page index 1 is the group-buy tab, in the order the tabs were added in
                    // InitializeComponent.
                    this.xtraTabControl1.SelectedTabPageIndex = 1;

                    DataSet dsSave = new DataSet();
                    dsSave.Tables.Add(this.orderXLS);
                    dicPars["iType"] = "1";
                    // The same preview action as for the store files. Only iType and the number of
                    // tables differ.
                    DataSet dsSearch = BizActionServerBLL.Instance.Interact2DataBase("导入csv预览", Properties.Resources.csv预览, dicPars, dsSave);
                    if (dsSearch != null && dsSearch.Tables.Count > 1)
                    {
                        //绑定数据
                        DataTable dt1 = dsSearch.Tables[1];
                        this.gc_groupBuy.DataSource = dt1;
                        if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_CSVTUANGOU")))
                            this.gv_groupBuy.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_CSVTUANGOU"));

                        // Columns are rebuilt from dt1's schema. This way the single-column check
                        // below sees what the server actually returned.
                        this.gc_groupBuy.MainView.PopulateColumns();

                        // When the result has only a 提示 column, auto width is turned off and the
                        // column is widened to 1000 px. This keeps the text from being cut to the
                        // grid width.
                        if (this.gv_groupBuy.Columns.Count == 1 && this.gv_groupBuy.Columns[0].FieldName == "提示")
                        {
                            this.gv_groupBuy.OptionsView.ColumnAutoWidth = false;
                            this.gv_groupBuy.Columns[0].Width = 1000;
                        }

                        // The same per-row column pass as the order grid, run over the rebuilt
                        // columns.
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            DataRow dr = dt1.Rows[i];
                            for (int j = 0; j < this.gv_groupBuy.Columns.Count; j++)
                            {
                                GridColumn gc = this.gv_groupBuy.Columns[j];
                                if (gc.FieldName.Contains("日期") || gc.FieldName.Contains("时间"))
                                {
                                    gc.DisplayFormat.FormatType = FormatType.DateTime;
                                    gc.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                                    gc.OptionsColumn.ReadOnly = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region private void simplebtn_execImp_Click(object sender, EventArgs e)
        /// <summary>
        /// 执行导入
        /// </summary>
        private void simplebtn_execImp_Click(object sender, EventArgs e)
        {
            // Everything runs inside try, so a failed field read or a server exception ends in a
            // message box. Finally still restores the button and IsClose.
            try
            {
                if (!this.check_taobao.Checked && !this.check_groupBuy.Checked)
                {
                    MessageBoxExt.ShowBaseInfo("请选择订单文件类型", "提示");
                    return;
                }

                // Import runs only when SelectedOrders.IsEnd() returns true. IsClose is held false
                // for the whole import and set back to true in finally, including on an early
                // return or an exception.
                if (!SelectedOrders.IsEnd())
                    return;

                SelectedOrders.IsClose = false;
                // Disabled while the server call runs so a second click cannot start another
                // import. Finally turns it back on.
                this.simplebtn_execImp.Enabled = false;
                // The lookup values are read again here. A shop, courier or warehouse changed
                // after preview is what the import sends.
                Dictionary<String, String> dicPars = new Dictionary<string, string>();
                dicPars["店铺名称"] = this.lue_shopName.EditValue.ToString();
                dicPars["快递"] = this.lue_express.EditValue.ToString();
                dicPars["仓库"] = this.lue_storage.EditValue.ToString();
                if (this.check_taobao.Checked)
                {
                    string orderPath = this.btn_orderFilePath.Text.Trim();
                    string proPath = this.btn_proFilePath.Text.Trim();
                    // Only the presence of both paths is checked and the files are not read again.
                    // The tables sent are those from the last preview, even if the paths changed
                    // since then.
                    if (string.IsNullOrEmpty(orderPath) || string.IsNullOrEmpty(proPath))
                    {
                        MessageBoxExt.ShowBaseInfo("请选择订单文件", "提示");
                        return;
                    }
                    // The order table goes first and the product table second, the same order as
                    // in preview.
                    DataSet dsSave = new DataSet();
                    // Copy() is needed because order1CSV and order2CSV were already added to the
                    // preview's DataSet. A DataTable can belong to only one DataSet, and adding it
                    // to a second one throws.
                    dsSave.Tables.Add(this.order1CSV.Copy());
                    dsSave.Tables.Add(this.order2CSV.Copy());
                    dicPars["iType"] = "0";
                    // The import uses its own action name and the 执行csv导入 resource, with the same
                    // parameter keys as preview.
                    DataSet dsSearch = BizActionServerBLL.Instance.Interact2DataBase("csv导入", Properties.Resources.执行csv导入, dicPars, dsSave);
                    // If fewer than two tables come back, the import ends without any message.
                    if (dsSearch != null && dsSearch.Tables.Count > 1)
                    {
                        // The result message is read from the first cell of the second returned
                        // table.
                        MessageBoxExt.ShowBaseInfo(dsSearch.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
                // A separate if, as in preview. Only one box can be checked.
                if (this.check_groupBuy.Checked)
                {

                    // Import checks only that a path is present and sends the table that preview
                    // read.
                    if (string.IsNullOrEmpty(this.btn_groupBuyFile.Text.Trim()))
                    {
                        MessageBoxExt.ShowBaseInfo("请选择团购订单文件", "提示");
                        return;
                    }
                    DataSet dsSave = new DataSet();
                    // Copied for the same reason as the store tables: orderXLS already belongs to
                    // the preview DataSet.
                    dsSave.Tables.Add(this.orderXLS.Copy());
                    dicPars["iType"] = "1";
                    DataSet dsSearch = BizActionServerBLL.Instance.Interact2DataBase("csv导入", Properties.Resources.执行csv导入, dicPars, dsSave);
                    if (dsSearch != null && dsSearch.Tables.Count > 1)
                    {
                        // The same result cell is read as in the store import.
                        MessageBoxExt.ShowBaseInfo(dsSearch.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.Message is shown as it is, with no stack trace.
                MessageBoxExt.ShowBaseInfo(ex.Message, "提示");
            }
            finally
            {
                // Runs after every return inside try, including the type check and the IsEnd test.
                // The button is re-enabled and IsClose set true even when no import started.
                this.simplebtn_execImp.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
        #endregion

        #region 下载团购订单模板
        /// <summary>
        /// 下载团购订单模板
        /// </summary>
        private void lbl_download_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The login name from WFPConfig picks which of the two template addresses is opened.
            string usr = wfp.classlibrary.WFPConfig.Login_Usr;
            // Lowercased so that the prefix test ignores case.
            string head = usr.ToLower();
            string path = string.Empty;
            if(head.StartsWith("zendazo"))
                path = "http://download.templates-a.example/template/v2/订单--团购导入模版.xls";
            else
                path = "http://download.templates-b.example/template/订单--团购导入模版.xls";
            // Opens the template address with the shell's default handler for it.
            System.Diagnostics.Process.Start(path);
        }
        #endregion

        #region 选择类型
        /// <summary>
        /// 淘宝选中
        /// </summary>
        private void check_taobao_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the store box enables the two store pickers and disables the group-buy
            // picker.
            if (this.check_taobao.Checked)
            {
                // Unchecking the other box raises its CheckedChanged. That handler then changes
                // nothing, because this box is already checked, so the two boxes act as a mutually
                // exclusive pair.
                this.check_groupBuy.Checked = false;
                this.btn_orderFilePath.Enabled = true;
                this.btn_proFilePath.Enabled = true;
                this.btn_groupBuyFile.Enabled = false;
            }
            // With neither type chosen, all three file pickers stay disabled. This matches the
            // state set in Load.
            if (!this.check_taobao.Checked && !this.check_groupBuy.Checked)
            {
                this.btn_orderFilePath.Enabled = false;
                this.btn_proFilePath.Enabled = false;
                this.btn_groupBuyFile.Enabled = false;
            }
        }
        /// <summary>
        /// 团购选中
        /// </summary>
        private void check_groupBuy_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the store handler: checking group-buy unchecks the store box and leaves only
            // the group-buy picker enabled.
            if (this.check_groupBuy.Checked)
            {
                // This raises check_taobao_CheckedChanged. That handler finds group-buy already
                // checked and leaves the pickers as set below.
                this.check_taobao.Checked = false;
                this.btn_orderFilePath.Enabled = false;
                this.btn_proFilePath.Enabled = false;
                this.btn_groupBuyFile.Enabled = true;
            }
            // Both boxes are clear here only when the user unticks group-buy itself.
            if (!this.check_taobao.Checked && !this.check_groupBuy.Checked)
            {
                this.btn_orderFilePath.Enabled = false;
                this.btn_proFilePath.Enabled = false;
                this.btn_groupBuyFile.Enabled = false;
            }
        }
        #endregion

        #region grid事件
        #region GridView RowStyle 设置行背景颜色
        /// <summary>
        /// 设置GridView行背景颜色
        /// </summary>
        private void gv_orders_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // The view comes from sender. This handler is wired only to gv_orders.
            GridView View = sender as GridView;
            // Negative handles are group and special rows, which are not styled.
            if (e.RowHandle >= 0)
            {
                // An exception from reading the cell or building the color is caught and ignored,
                // and that row keeps its default look.
                try
                {
                    // wfpcolor holds a color name for Color.FromName. Rows with a null or empty
                    // value keep the default style.
                    if (View.GetRowCellValue(e.RowHandle, "wfpcolor") != null)
                    {
                        string colorName = View.GetRowCellValue(e.RowHandle, "wfpcolor").ToString();
                        if (!string.IsNullOrEmpty(colorName))
                        {
                            // The font is forced to black so the text stays readable on whatever
                            // background color the row names.
                            e.Appearance.ForeColor = Color.Black;//黑色字体.
                            e.Appearance.BackColor = Color.FromName(colorName);
                            // HideSelectionRow is the focused row's look when the grid has no
                            // focus. Setting it here keeps the row color after focus leaves the
                            // grid.
                            View.Appearance.HideSelectionRow.BackColor = Color.FromName(colorName);
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Styles rows the same way as the order grid but without the null test. A null cell or a
        /// missing wfpcolor column makes ToString throw inside try, and the row keeps its default
        /// look.
        /// </summary>
        private void gv_groupBuy_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            GridView View = sender as GridView;
            if (e.RowHandle >= 0)
            {
                try
                {
                    string colorName = View.GetRowCellValue(e.RowHandle, "wfpcolor").ToString();
                    if (!string.IsNullOrEmpty(colorName))
                    {
                        e.Appearance.ForeColor = Color.Black;//黑色字体.
                        e.Appearance.BackColor = Color.FromName(colorName);
                        View.Appearance.HideSelectionRow.BackColor = Color.FromName(colorName);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
        #region 设置行值改变的对应的行背景色
        /// <summary>
        /// 设置焦点行颜色背景
        /// </summary>
        private void gv_orders_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            // FocusedRow belongs to the whole view. It keeps the color of the last clicked colored
            // row until another colored row is clicked, and rows with an empty color leave it
            // unchanged.
            GridView View = sender as GridView;
            string colorName = View.GetRowCellValue(e.RowHandle, "wfpcolor").ToString();
            if (!string.IsNullOrEmpty(colorName))
            {
                // The focused-row highlight takes the clicked row's own color, so selecting a row
                // does not hide its status color.
                View.Appearance.FocusedRow.BackColor = Color.FromName(colorName);
            }
        }
        private void gv_groupBuy_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
        }
        #endregion
        #region 设置行号
        /// <summary>
        /// 设置行号gvorders
        /// </summary>
        private void gv_orders_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            //此判断 标题头等去掉
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                // RowHandle is zero-based, so handle 0 is shown as "1". Negative handles belong to
                // header and special rows, which the check above skips. IndicatorWidth 50 leaves
                // room for the numbers.
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
            }
        }
        /// <summary>
        /// 设置行号gvgroup
        /// </summary>
        private void gv_groupBuy_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            //此判断 标题头等去掉
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                // Numbered the same way as the order grid: handle 0 shows as 1.
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
            }
        }
        #endregion

        #region 保存GridStyle
        /// <summary>
        /// 保存CSVTAOBAO_GridStyle
        /// </summary>
        private void gv_orders_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Every column move or resize rewrites the layout file right away. Preview reads it
            // back on the next load.
            this.gv_orders.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_CSVTAOBAO"));
        }
        /// <summary>
        /// 保存CSVTAOBAO_GridStyle
        /// </summary>
        private void gv_orders_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            // Width changes save to the same file as column moves.
            this.gv_orders.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_CSVTAOBAO"));
        }

        /// <summary>
        /// 保存CSVTUANGOU_GridStyle
        /// </summary>
        private void gv_groupBuy_ColumnPositionChanged(object sender, EventArgs e)
        {
            // The group-buy grid keeps its own layout file (_CSVTUANGOU), apart from the order
            // grid's (_CSVTAOBAO).
            this.gv_groupBuy.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_CSVTUANGOU"));
        }
        /// <summary>
        /// 保存CSVTUANGOU_GridStyle
        /// </summary>
        private void gv_groupBuy_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            // Width changes on the group-buy grid also go to the _CSVTUANGOU file.
            this.gv_groupBuy.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_CSVTUANGOU"));
        }
        #endregion
        #endregion
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Designer container. Dispose releases it only when disposing is true and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Docked to fill the form. Its header stands in for the missing title bar: MouseDown drags
        /// the form and MouseDoubleClick toggles maximize.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupControl_csv;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// Starts disabled in InitializeComponent. Preview enables it, and import disables it while
        /// the server call runs.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simplebtn_execImp;
        private DevExpress.XtraEditors.SimpleButton simplebtn_preView;
        private DevExpress.XtraEditors.LabelControl lbl_storage;
        private DevExpress.XtraEditors.LookUpEdit lue_storage;
        private DevExpress.XtraEditors.LabelControl lbl_express;
        private DevExpress.XtraEditors.LookUpEdit lue_express;
        private DevExpress.XtraEditors.LabelControl lbl_shopName;
        private DevExpress.XtraEditors.LookUpEdit lue_shopName;
        /// <summary>
        /// These ButtonEdit boxes hold the chosen path in Text. Their Properties.Click opens the
        /// file dialog.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit btn_groupBuyFile;
        private DevExpress.XtraEditors.LabelControl lbl_groupBuy;
        private DevExpress.XtraEditors.ButtonEdit btn_proFilePath;
        private DevExpress.XtraEditors.LabelControl lbl_baobeiCSV;
        private DevExpress.XtraEditors.ButtonEdit btn_orderFilePath;
        private DevExpress.XtraEditors.LabelControl lbl_orderCSV;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private System.Windows.Forms.LinkLabel lbl_download;
        private DevExpress.XtraEditors.LabelControl lbl_mark;
        /// <summary>
        /// The two type boxes are kept mutually exclusive by their CheckedChanged handlers.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit check_groupBuy;
        private DevExpress.XtraEditors.CheckEdit check_taobao;
        /// <summary>
        /// Page 0 is orderCSV and page 1 is groupBuy. Preview selects pages by these indexes.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage orderCSV;
        private DevExpress.XtraGrid.GridControl gc_orders;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_orders;
        private DevExpress.XtraTab.XtraTabPage groupBuy;
        private DevExpress.XtraGrid.GridControl gc_groupBuy;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_groupBuy;

        /// <summary>
        /// 清理所有正在使用的资源。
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
        /// Creates every control, sets layout and wires all event handlers. The form has
        /// FormBorderStyle None, so closing, maximizing and dragging come from the header controls
        /// and their handlers. The tab pages must stay in the order orderCSV, groupBuy, because
        /// preview selects them by index.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl_csv = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.lbl_mark = new DevExpress.XtraEditors.LabelControl();
            this.check_groupBuy = new DevExpress.XtraEditors.CheckEdit();
            this.check_taobao = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_download = new System.Windows.Forms.LinkLabel();
            this.simplebtn_execImp = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_preView = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_storage = new DevExpress.XtraEditors.LabelControl();
            this.lue_storage = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_express = new DevExpress.XtraEditors.LabelControl();
            this.lue_express = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_shopName = new DevExpress.XtraEditors.LabelControl();
            this.lue_shopName = new DevExpress.XtraEditors.LookUpEdit();
            this.btn_groupBuyFile = new DevExpress.XtraEditors.ButtonEdit();
            this.lbl_groupBuy = new DevExpress.XtraEditors.LabelControl();
            this.btn_proFilePath = new DevExpress.XtraEditors.ButtonEdit();
            this.lbl_baobeiCSV = new DevExpress.XtraEditors.LabelControl();
            this.btn_orderFilePath = new DevExpress.XtraEditors.ButtonEdit();
            this.lbl_orderCSV = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.orderCSV = new DevExpress.XtraTab.XtraTabPage();
            this.gc_orders = new DevExpress.XtraGrid.GridControl();
            this.gv_orders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupBuy = new DevExpress.XtraTab.XtraTabPage();
            this.gc_groupBuy = new DevExpress.XtraGrid.GridControl();
            this.gv_groupBuy = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_csv)).BeginInit();
            this.groupControl_csv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_groupBuy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_taobao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_storage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_express.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_shopName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_groupBuyFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_proFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_orderFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.orderCSV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_orders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orders)).BeginInit();
            this.groupBuy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_groupBuy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_groupBuy)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_csv
            // 
            this.groupControl_csv.Controls.Add(this.simplebtn_Close);
            this.groupControl_csv.Controls.Add(this.splitContainerControl1);
            this.groupControl_csv.Controls.Add(this.simplebtn_Max);
            this.groupControl_csv.Controls.Add(this.lbl_Esc);
            this.groupControl_csv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_csv.Location = new System.Drawing.Point(0, 0);
            this.groupControl_csv.Name = "groupControl_csv";
            this.groupControl_csv.Size = new System.Drawing.Size(1040, 379);
            this.groupControl_csv.TabIndex = 0;
            this.groupControl_csv.Text = "导入CSV";
            this.groupControl_csv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_csv_MouseDoubleClick);
            this.groupControl_csv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_csv_MouseDown);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(1019, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_mark);
            this.splitContainerControl1.Panel1.Controls.Add(this.check_groupBuy);
            this.splitContainerControl1.Panel1.Controls.Add(this.check_taobao);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_download);
            this.splitContainerControl1.Panel1.Controls.Add(this.simplebtn_execImp);
            this.splitContainerControl1.Panel1.Controls.Add(this.simplebtn_preView);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_storage);
            this.splitContainerControl1.Panel1.Controls.Add(this.lue_storage);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_express);
            this.splitContainerControl1.Panel1.Controls.Add(this.lue_express);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_shopName);
            this.splitContainerControl1.Panel1.Controls.Add(this.lue_shopName);
            this.splitContainerControl1.Panel1.Controls.Add(this.btn_groupBuyFile);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_groupBuy);
            this.splitContainerControl1.Panel1.Controls.Add(this.btn_proFilePath);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_baobeiCSV);
            this.splitContainerControl1.Panel1.Controls.Add(this.btn_orderFilePath);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_orderCSV);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1036, 354);
            this.splitContainerControl1.SplitterPosition = 103;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // lbl_mark
            // 
            this.lbl_mark.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_mark.Location = new System.Drawing.Point(131, 12);
            this.lbl_mark.Name = "lbl_mark";
            this.lbl_mark.Size = new System.Drawing.Size(144, 14);
            this.lbl_mark.TabIndex = 18;
            this.lbl_mark.Text = "说明：请选择订单文件类型";
            // 
            // check_groupBuy
            // 
            this.check_groupBuy.Location = new System.Drawing.Point(81, 10);
            this.check_groupBuy.Name = "check_groupBuy";
            this.check_groupBuy.Properties.Caption = "团购";
            this.check_groupBuy.Size = new System.Drawing.Size(75, 19);
            this.check_groupBuy.TabIndex = 17;
            this.check_groupBuy.CheckedChanged += new System.EventHandler(this.check_groupBuy_CheckedChanged);
            // 
            // check_taobao
            // 
            this.check_taobao.Location = new System.Drawing.Point(31, 10);
            this.check_taobao.Name = "check_taobao";
            this.check_taobao.Properties.Caption = "淘宝";
            this.check_taobao.Size = new System.Drawing.Size(75, 19);
            this.check_taobao.TabIndex = 16;
            this.check_taobao.CheckedChanged += new System.EventHandler(this.check_taobao_CheckedChanged);
            // 
            // lbl_download
            // 
            this.lbl_download.AutoSize = true;
            this.lbl_download.Location = new System.Drawing.Point(601, 41);
            this.lbl_download.Name = "lbl_download";
            this.lbl_download.Size = new System.Drawing.Size(101, 12);
            this.lbl_download.TabIndex = 15;
            this.lbl_download.TabStop = true;
            this.lbl_download.Text = "下载团购订单模板";
            this.lbl_download.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_download_LinkClicked);
            // 
            // simplebtn_execImp
            // 
            this.simplebtn_execImp.Enabled = false;
            this.simplebtn_execImp.Location = new System.Drawing.Point(673, 65);
            this.simplebtn_execImp.Name = "simplebtn_execImp";
            this.simplebtn_execImp.Size = new System.Drawing.Size(56, 23);
            this.simplebtn_execImp.TabIndex = 14;
            this.simplebtn_execImp.Text = "执行导入";
            this.simplebtn_execImp.Click += new System.EventHandler(this.simplebtn_execImp_Click);
            // 
            // simplebtn_preView
            // 
            this.simplebtn_preView.Location = new System.Drawing.Point(603, 65);
            this.simplebtn_preView.Name = "simplebtn_preView";
            this.simplebtn_preView.Size = new System.Drawing.Size(56, 23);
            this.simplebtn_preView.TabIndex = 13;
            this.simplebtn_preView.Text = "数据预览";
            this.simplebtn_preView.Click += new System.EventHandler(this.simplebtn_preView_Click);
            // 
            // lbl_storage
            // 
            this.lbl_storage.Location = new System.Drawing.Point(389, 70);
            this.lbl_storage.Name = "lbl_storage";
            this.lbl_storage.Size = new System.Drawing.Size(24, 14);
            this.lbl_storage.TabIndex = 12;
            this.lbl_storage.Text = "仓库";
            // 
            // lue_storage
            // 
            this.lue_storage.Location = new System.Drawing.Point(443, 67);
            this.lue_storage.Name = "lue_storage";
            this.lue_storage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_storage.Properties.NullText = "";
            this.lue_storage.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_storage.Properties.ShowHeader = false;
            this.lue_storage.Size = new System.Drawing.Size(100, 21);
            this.lue_storage.TabIndex = 11;
            // 
            // lbl_express
            // 
            this.lbl_express.Location = new System.Drawing.Point(220, 70);
            this.lbl_express.Name = "lbl_express";
            this.lbl_express.Size = new System.Drawing.Size(48, 14);
            this.lbl_express.TabIndex = 10;
            this.lbl_express.Text = "快递公司";
            // 
            // lue_express
            // 
            this.lue_express.Location = new System.Drawing.Point(270, 67);
            this.lue_express.Name = "lue_express";
            this.lue_express.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_express.Properties.NullText = "";
            this.lue_express.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_express.Properties.ShowHeader = false;
            this.lue_express.Size = new System.Drawing.Size(100, 21);
            this.lue_express.TabIndex = 9;
            // 
            // lbl_shopName
            // 
            this.lbl_shopName.Location = new System.Drawing.Point(220, 41);
            this.lbl_shopName.Name = "lbl_shopName";
            this.lbl_shopName.Size = new System.Drawing.Size(48, 14);
            this.lbl_shopName.TabIndex = 8;
            this.lbl_shopName.Text = "店铺名称";
            // 
            // lue_shopName
            // 
            this.lue_shopName.Location = new System.Drawing.Point(270, 38);
            this.lue_shopName.Name = "lue_shopName";
            this.lue_shopName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_shopName.Properties.NullText = "";
            this.lue_shopName.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_shopName.Properties.ShowHeader = false;
            this.lue_shopName.Size = new System.Drawing.Size(100, 21);
            this.lue_shopName.TabIndex = 7;
            // 
            // btn_groupBuyFile
            // 
            this.btn_groupBuyFile.Location = new System.Drawing.Point(443, 38);
            this.btn_groupBuyFile.Name = "btn_groupBuyFile";
            this.btn_groupBuyFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btn_groupBuyFile.Properties.Click += new System.EventHandler(this.btn_groupBuyFile_Properties_Click);
            this.btn_groupBuyFile.Size = new System.Drawing.Size(100, 21);
            this.btn_groupBuyFile.TabIndex = 5;
            // 
            // lbl_groupBuy
            // 
            this.lbl_groupBuy.Location = new System.Drawing.Point(389, 41);
            this.lbl_groupBuy.Name = "lbl_groupBuy";
            this.lbl_groupBuy.Size = new System.Drawing.Size(48, 14);
            this.lbl_groupBuy.TabIndex = 4;
            this.lbl_groupBuy.Text = "团购订单";
            // 
            // btn_proFilePath
            // 
            this.btn_proFilePath.Location = new System.Drawing.Point(101, 67);
            this.btn_proFilePath.Name = "btn_proFilePath";
            this.btn_proFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btn_proFilePath.Properties.Click += new System.EventHandler(this.btn_proFilePath_Properties_Click);
            this.btn_proFilePath.Size = new System.Drawing.Size(100, 21);
            this.btn_proFilePath.TabIndex = 3;
            // 
            // lbl_baobeiCSV
            // 
            this.lbl_baobeiCSV.Location = new System.Drawing.Point(33, 70);
            this.lbl_baobeiCSV.Name = "lbl_baobeiCSV";
            this.lbl_baobeiCSV.Size = new System.Drawing.Size(65, 14);
            this.lbl_baobeiCSV.TabIndex = 2;
            this.lbl_baobeiCSV.Text = "淘宝宝贝csv";
            // 
            // btn_orderFilePath
            // 
            this.btn_orderFilePath.Location = new System.Drawing.Point(101, 38);
            this.btn_orderFilePath.Name = "btn_orderFilePath";
            this.btn_orderFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btn_orderFilePath.Properties.Click += new System.EventHandler(this.btn_orderFilePath_Properties_Click);
            this.btn_orderFilePath.Size = new System.Drawing.Size(100, 21);
            this.btn_orderFilePath.TabIndex = 1;
            // 
            // lbl_orderCSV
            // 
            this.lbl_orderCSV.Location = new System.Drawing.Point(33, 41);
            this.lbl_orderCSV.Name = "lbl_orderCSV";
            this.lbl_orderCSV.Size = new System.Drawing.Size(65, 14);
            this.lbl_orderCSV.TabIndex = 0;
            this.lbl_orderCSV.Text = "淘宝订单csv";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.orderCSV;
            this.xtraTabControl1.Size = new System.Drawing.Size(1036, 246);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.orderCSV,
            this.groupBuy});
            // 
            // orderCSV
            // 
            this.orderCSV.Controls.Add(this.gc_orders);
            this.orderCSV.Name = "orderCSV";
            this.orderCSV.Size = new System.Drawing.Size(1030, 219);
            this.orderCSV.Text = "淘宝订单";
            // 
            // gc_orders
            // 
            this.gc_orders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_orders.Location = new System.Drawing.Point(0, 0);
            this.gc_orders.MainView = this.gv_orders;
            this.gc_orders.Name = "gc_orders";
            this.gc_orders.Size = new System.Drawing.Size(1030, 219);
            this.gc_orders.TabIndex = 1;
            this.gc_orders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_orders});
            // 
            // gv_orders
            // 
            this.gv_orders.GridControl = this.gc_orders;
            this.gv_orders.IndicatorWidth = 50;
            this.gv_orders.Name = "gv_orders";
            this.gv_orders.OptionsBehavior.Editable = false;
            this.gv_orders.OptionsCustomization.AllowFilter = false;
            this.gv_orders.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_orders.OptionsView.ColumnAutoWidth = false;
            this.gv_orders.OptionsView.ShowGroupPanel = false;
            this.gv_orders.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gv_orders_RowCellClick);
            this.gv_orders.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_orders_CustomDrawRowIndicator);
            this.gv_orders.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gv_orders_RowStyle);
            this.gv_orders.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_orders_ColumnWidthChanged);
            this.gv_orders.ColumnPositionChanged += new System.EventHandler(this.gv_orders_ColumnPositionChanged);
            // 
            // groupBuy
            // 
            this.groupBuy.Controls.Add(this.gc_groupBuy);
            this.groupBuy.Name = "groupBuy";
            this.groupBuy.Size = new System.Drawing.Size(1030, 219);
            this.groupBuy.Text = "团购订单";
            // 
            // gc_groupBuy
            // 
            this.gc_groupBuy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_groupBuy.Location = new System.Drawing.Point(0, 0);
            this.gc_groupBuy.MainView = this.gv_groupBuy;
            this.gc_groupBuy.Name = "gc_groupBuy";
            this.gc_groupBuy.Size = new System.Drawing.Size(1030, 219);
            this.gc_groupBuy.TabIndex = 1;
            this.gc_groupBuy.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_groupBuy});
            // 
            // gv_groupBuy
            // 
            this.gv_groupBuy.GridControl = this.gc_groupBuy;
            this.gv_groupBuy.IndicatorWidth = 50;
            this.gv_groupBuy.Name = "gv_groupBuy";
            this.gv_groupBuy.OptionsBehavior.Editable = false;
            this.gv_groupBuy.OptionsCustomization.AllowFilter = false;
            this.gv_groupBuy.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_groupBuy.OptionsView.ColumnAutoWidth = false;
            this.gv_groupBuy.OptionsView.ShowGroupPanel = false;
            this.gv_groupBuy.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gv_groupBuy_RowCellClick);
            this.gv_groupBuy.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_groupBuy_CustomDrawRowIndicator);
            this.gv_groupBuy.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gv_groupBuy_RowStyle);
            this.gv_groupBuy.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_groupBuy_ColumnWidthChanged);
            this.gv_groupBuy.ColumnPositionChanged += new System.EventHandler(this.gv_groupBuy_ColumnPositionChanged);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(993, 1);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 7;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(918, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // ImportCSVForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1040, 379);
            this.Controls.Add(this.groupControl_csv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ImportCSVForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ImportCSVForm";
            this.Load += new System.EventHandler(this.ImportCSVForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_csv)).EndInit();
            this.groupControl_csv.ResumeLayout(false);
            this.groupControl_csv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.check_groupBuy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_taobao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_storage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_express.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_shopName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_groupBuyFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_proFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_orderFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.orderCSV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_orders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orders)).EndInit();
            this.groupBuy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_groupBuy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_groupBuy)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
