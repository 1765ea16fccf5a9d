/*
 * Lets the user copy an order: it lists stock items for a store, collects chosen items into a
 * detail list, edits quantities and then runs the copy on the server. Every server call goes
 * through BizActionServerBLL.Instance.Interact2DataBase with a resource command and a string
 * dictionary, and each handler reads its answer from the returned DataSet's second table. The
 * constructor sends the order context, loads the item grid and then loads the detail grid. After
 * that, the add, clear, delete, save and copy handlers each call the server and refresh or trim
 * the detail grid. The shared orderSet mirrors the detail grid, and the flag field carries the
 * quantity check's result from the editor validation to the save button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VelraVia.Commons;
using VelraVia.Properties;
using VelraVia.Server.BLL;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using DevExpress.XtraGrid.Columns;

namespace VelraVia.UI
{
    /// <summary>
    /// 订单复制窗体
    /// </summary>
    public partial class CopyOrderForm : Form
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        private string orderId;
        //异常信息
        private string exception;

        //仓库
        private string store;
        //表名存储
        string tabnamejd;
        /// <summary>
        /// Table names passed in by the caller; both are sent with the first command in
        /// LoadProduces, and tabnamejd is also sent when the copy is run.
        /// </summary>
        string tabdetailnamejd;

        /// <summary>
        /// 异常信息
        /// </summary>
        public string Exception
        {
            // Holds either the exception text caught in LoadProduces or a message row returned by
            // an item search.
            get { return exception; }
            set { exception = value; }
        }

        /// <summary>
        /// 是否复制成功
        /// </summary>
        public bool IsSuccessed
        {
            // Set to true only in toolStripbtn_copy_Click, after the server's reply contains the
            // copy-success text.
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }
        private bool isSuccessed = false;

        //订单明细
        private DataSet orderSet = null;
        //选择框
        private GridCheckBoxSelection selection = null;
        //订货数量格式是否错误
        private bool flag = false;

        /// <summary>
        /// dt must have the columns objname (the value stored in lue_store) and objjc (the text
        /// shown), and storage is expected to be one of the objname values.
        /// </summary>
        public CopyOrderForm(string orderCode, string storage,DataTable dt,string tabname,string tabdetailname)
        {
            orderId = orderCode;
            store = storage;
            InitializeComponent();
            // Gray placeholder text; the search code treats this exact text like an empty keyword,
            // and txt_keyValue_MouseDown removes it.
            txt_keyValue.Text = "请输入关键字";
            txt_keyValue.ForeColor = Color.Gray;
            lue_store.Properties.DataSource = dt;
            lue_store.Properties.ValueMember = "objname";
            lue_store.Properties.DisplayMember = "objjc";
            lue_store.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("objjc"));

            // Must be set before LoadProduces, which compares this value against store before it
            // loads any items.
            lue_store.EditValue = storage;

            // Assigned before LoadProduces because its first server call puts both names in its
            // dictionary.
            tabnamejd = tabname;
            tabdetailnamejd = tabdetailname;


            gc_produces.DataSource = null;
            gc_copyPro.DataSource = null;
            //订单复制
            LoadProduces();
            //选择框
            selection = new GridCheckBoxSelection(gv_produces);
            // Puts the check box column first, so the user selects rows in that column for
            // toolStripbtn_execAdd_Click.
            selection.CheckMarkColumn.VisibleIndex = 0;
            //加载订单明细
            LoadDetailPro();
        }
        #region 控件拖动

        /// <summary>
        /// 移动控件时需要引用
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// 移动控件时需要引用
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// 移动控件
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// 移动控件
        /// </summary>
        public const int SC_MOVE = 0xF010;
        /// <summary>
        /// 移动控件
        /// </summary>
        public const int HTCAPTION = 0x0002;

        #endregion 控件拖动

        #region ESC退出
        /// <summary>
        /// Escape closes the form, but the key is still passed to the base class afterward so that
        /// normal dialog key handling continues.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = keyData;
            switch (key)
            {
                case Keys.Escape:
                    this.Close();
                    break;

            }
            return base.ProcessDialogKey(keyData);


        }
        #endregion ESC退出

        #region 窗体内部事件
        /// <summary>
        /// Toggles between maximized and normal; because the form has no border, this button and a
        /// double click on the group caption are the only ways to change its size state.
        /// </summary>
        private void simplebtn_Max_Click(object sender, EventArgs e)
        {

            if (this.WindowState != FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        private void groupControl_copyOrder_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            simplebtn_Max_Click(sender, e);
        }

        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only a single click starts a drag, so the second click of a double click still reaches
        /// the maximize toggle.
        /// </summary>
        private void groupControl_copyOrder_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                ReleaseCapture();  //移动控件拖动事件
                // SC_MOVE + HTCAPTION gives 0xF012, and sending it as WM_SYSCOMMAND makes Windows
                // move the window as if its title bar had been dragged.
                SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }

        }
        #endregion 窗体内部事件

        /// <summary>
        /// 加载订单复制信息
        /// </summary>
        private void LoadProduces()
        {
            //1,写入订单编号
            try
            {
                // The result of this call is not read. A failure is kept in Exception, which the
                // caller shows instead of opening the form; the item list below still loads.
                Dictionary<string, string> dic_1 = new Dictionary<string, string>();
                // Sends the order id, the tab type, the header table name and the detail table
                // name for the order that is being copied.
                dic_1.Add("订单编号", orderId);
                dic_1.Add("Type", SelectedTabPage.TabType.ToString());
                dic_1.Add("表名称", tabnamejd);

                dic_1.Add("明细表", tabdetailnamejd);
                DataSet dsInfo_1 = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.订单复制, dic_1);
             
            }
            catch (Exception ex)
            {
                // Only the message is kept; the rest of the method still runs, and the caller can
                // read this through the Exception property.
                exception = ex.Message;
            }

            // The store picked in the lookup must equal the store passed in; otherwise the item
            // grid is left empty and a warning is shown.
            if (lue_store.EditValue.ToString()!=store)
            {
                MessageBoxExt.ShowBaseInfo("订单仓库不一致,请重新搜索", "提示");
            }
            else
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // The placeholder text and a blank box both send an empty keyword; any other text
                // is sent trimmed.
                dic.Add("关键字", (txt_keyValue.Text == "请输入关键字" || txt_keyValue.Text == "") ? "" : txt_keyValue.Text.Trim());
                dic.Add("全部库存", "");
                dic.Add("下单仓库", store);
                dic.Add("是否套装", check_isSuit.Checked ? "1" : "0");
                DataSet dsInfo = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.复制时物品列表, dic);
                if (dsInfo != null)
                {
                    // Only the second table is read, so a reply with one table or fewer leaves the
                    // grid unchanged.
                    if (dsInfo.Tables.Count > 1)
                    {
                        // A second table with exactly one column is taken to be a message: its
                        // first cell is shown and stored in exception, and the grid is not bound.
                        if (dsInfo.Tables[1].Columns.Count == 1)
                        {
                            exception = dsInfo.Tables[1].Rows[0][0].ToString();
                            MessageBoxExt.ShowBaseInfo(exception, "提示");
                            return;
                        }

                        gc_produces.DataSource = dsInfo.Tables[1];
                        // Loads the layout that the user saved with the _COPY suffix, if one
                        // exists; the handlers in GridStyleInfo write that file whenever a column
                        // is moved or resized.
                        if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_COPY")))
                            gv_produces.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_COPY"));
                        // Helper and cost columns are hidden and also removed from the
                        // customization form, so the user cannot show them again.
                        gv_produces.Columns["选择_value"].Visible = false;
                        gv_produces.Columns["选择_value"].OptionsColumn.ShowInCustomizationForm = false;
                        gv_produces.Columns["选择"].Visible = false;
                        gv_produces.Columns["选择"].OptionsColumn.ShowInCustomizationForm = false;
                        gv_produces.Columns["仓库编号"].Visible = false;
                        gv_produces.Columns["仓库编号"].OptionsColumn.ShowInCustomizationForm = false;
                        gv_produces.Columns["wfpuser"].Visible = false;
                        gv_produces.Columns["wfpuser"].OptionsColumn.ShowInCustomizationForm = false;
                        gv_produces.Columns["成本价"].Visible = false;
                        gv_produces.Columns["成本价"].OptionsColumn.ShowInCustomizationForm = false;
                        for (int p = 0; p < gv_produces.Columns.Count; p++)
                        {
                            string s = gv_produces.Columns[p].FieldName;
                            switch (s)
                            {
                                // The suit column stays read-only; all other item columns keep the
                                // grid's default edit setting.
                                case "是否套装":
                                    gv_produces.Columns[s].OptionsColumn.AllowEdit = false;
                                    break;
                                default:
                                    break;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载订单明细
        /// </summary>
        private void LoadDetailPro()
        {
            // Reloads the entire detail list from the server and replaces orderSet, which the
            // clear and delete handlers later use to read or change rows.
            orderSet = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.复制时订单明细, null);
            if (orderSet != null)
            {
                if (orderSet.Tables.Count > 1)
                {
                    gc_copyPro.DataSource = orderSet.Tables[1];
                    if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_COPYPRO")))
                        gv_copyPro.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_COPYPRO"));
                    gv_copyPro.Columns["objid"].Visible = false;
                    gv_copyPro.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                    gv_copyPro.Columns["成本价"].Visible = false;
                    gv_copyPro.Columns["成本价"].OptionsColumn.ShowInCustomizationForm = false;
                    gv_copyPro.Columns["经销商"].Visible = false;
                    gv_copyPro.Columns["经销商"].OptionsColumn.ShowInCustomizationForm = false;
                    for (int p = 0; p < gv_copyPro.Columns.Count; p++)
                    {
                        string s = gv_copyPro.Columns[p].FieldName;
                        switch (s)
                        {
                            // Only the barcode and order quantity columns can be edited;
                            // gv_copyPro_ValidatingEditor checks the quantity, and
                            // toolStripbtn_save_Click sends it to the server.
                            case "条形码":
                            case "订货数量":
                                break;
                            default:
                                gv_copyPro.Columns[s].OptionsColumn.AllowEdit = false;
                                break;
                        }
                    }
                }
            }

        }


        #region 物品列表操作
        private void txt_keyValue_MouseDown(object sender, MouseEventArgs e)
        {
            // Removes the placeholder on the first click and switches the text to black so that
            // typed input looks normal.
            if (txt_keyValue.Text == "请输入关键字") txt_keyValue.Text = "";
            txt_keyValue.ForeColor = Color.Black;
        }

        private void simplebtn_search_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("关键字", (txt_keyValue.Text == "请输入关键字" || txt_keyValue.Text == "") ? "" : txt_keyValue.Text.Trim());
            dic.Add("全部库存", "");
            // Unlike LoadProduces, this search uses whatever store is now selected in the lookup
            // and makes no check against store.
            dic.Add("下单仓库",lue_store.EditValue.ToString());
            dic.Add("是否套装", check_isSuit.Checked ? "1" : "0");
            DataSet dsInfo = BizActionServerBLL.Instance.Interact2DataBase(string.Empty, Resources.复制时物品列表, dic);
            if (dsInfo != null)
            {
                if (dsInfo.Tables.Count > 1)
                {
                    if (dsInfo.Tables[1].Columns.Count == 1)
                    {
                        exception = dsInfo.Tables[1].Rows[0][0].ToString();
                        MessageBoxExt.ShowBaseInfo(exception, "提示");
                        return;
                    }

                    gc_produces.DataSource = dsInfo.Tables[1];
                    // These columns are hidden again after rebinding, but they are not removed
                    // from the customization form as they are in LoadProduces.
                    gv_produces.Columns["选择_value"].Visible = false;
                    gv_produces.Columns["选择"].Visible = false;
                    gv_produces.Columns["仓库编号"].Visible = false;
                    gv_produces.Columns["wfpuser"].Visible = false;
                    gv_produces.Columns["成本价"].Visible = false;
                    for (int p = 0; p < gv_produces.Columns.Count; p++)
                    {
                        string s = gv_produces.Columns[p].FieldName;
                        switch (s)
                        {
                            case "是否套装":
                                gv_produces.Columns[s].OptionsColumn.AllowEdit = false;
                                break;
                            default:
                                break;

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes one-based row numbers into the row indicator, whose width the designer sets to
        /// 50; for example, row handle 0 shows 1. Negative handles do not get a number.
        /// </summary>
        private void gv_produces_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    string str = (e.RowHandle + 1).ToString();
                    e.Info.DisplayText = str.Trim();
                }
            }
        }
        private void toolStripbtn_execAdd_Click(object sender, EventArgs e)
        {
            // The list holds the DataRowView of each checked row in the item grid.
            ArrayList objs = this.selection._Selection;
            string chk = string.Empty;
            if (objs.Count <= 0)
            {

                MessageBoxExt.ShowBaseInfo("请选择物品", "提示");

            }
            else
            {
                // Joins the first column of each selected row with commas; for example, selected
                // rows whose first cells are A, B and C produce "A,B,C".
                for (int i = 0; i < objs.Count; i++)
                {
                    DataRowView row = objs[i] as DataRowView;
                    if (i < objs.Count - 1)
                    {
                        chk += row.Row[0].ToString() + ",";
                    }
                    else
                        chk += row.Row[0].ToString();
                }
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("chk_多选", chk);
                DataSet dsInfo = BizActionServerBLL.Instance.Interact2DataBase("添加物品", Resources.复制时添加物品, dic);
                if (dsInfo != null)
                {
                    if (dsInfo.Tables.Count > 1)
                    {
                        if (dsInfo.Tables[1].Columns.Count == 1)
                        {
                            // The add counts as successful only when the single message cell
                            // contains the success text; any other message is shown and nothing
                            // else changes.
                            if (dsInfo.Tables[1].Rows[0][0].ToString().Contains("添加成功"))
                            {
                                MessageBoxExt.ShowBaseInfo(dsInfo.Tables[1].Rows[0][0].ToString(), "提示");
                                // Reloads the detail grid so it shows the rows that were just
                                // added, and then enables the detail buttons only if the reloaded
                                // list is not empty.
                                LoadDetailPro();
                                if (orderSet != null)
                                    if (orderSet.Tables[1].Rows.Count > 0)
                                    {
                                        this.toolStripbtn_clear.Enabled = true;
                                        this.toolStripbtn_copy.Enabled = true;
                                        this.toolStripbtn_delete.Enabled = true;

                                    }

                            }
                            else
                            {
                                MessageBoxExt.ShowBaseInfo(dsInfo.Tables[1].Rows[0][0].ToString(), "提示");

                                return;
                            }
                        }
                    }
                }
            }
        }

        #endregion 物品列表操作

        #region 订单明细显示

        /// <summary>
        /// 清空购物车
        /// </summary>
        private void toolStripbtn_clear_Click(object sender, EventArgs e)
        {

            DataSet dsInfo = BizActionServerBLL.Instance.Interact2DataBase("清空", Resources.复制时清空订单明细, null);
            if (dsInfo != null)
            {
                if (dsInfo.Tables.Count > 1)
                {
                    if (dsInfo.Tables[1].Rows[0][0].ToString().Contains("清空购物车成功"))
                    {
                        // Each DeleteRow(0) removes the current first row, so repeating it once
                        // per row in orderSet's table empties the grid.
                        for (int i = 0; i < orderSet.Tables[1].Rows.Count; i++)
                        {
                            gv_copyPro.DeleteRow(0);
                        }
                        // orderSet stays null after a clear until LoadDetailPro runs again, which
                        // toolStripbtn_execAdd_Click does after a successful add.
                        orderSet = null;
                        this.toolStripbtn_clear.Enabled = false;
                        this.toolStripbtn_copy.Enabled = false;
                        this.toolStripbtn_delete.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// 执行复制
        /// </summary>
        private void toolStripbtn_copy_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The copy is run on the server using only the tab type and the header table name; the
            // detail rows are not sent from here.
            dic.Add("Type",SelectedTabPage.TabType.ToString());
            dic.Add("表名称",tabnamejd);
            DataSet dsInfo = BizActionServerBLL.Instance.Interact2DataBase("复制", Resources.执行复制, dic);
            if (dsInfo != null)
            {
                if (dsInfo.Tables.Count > 1)
                {
                    if (dsInfo.Tables[1].Rows[0][0].ToString().Contains("复制成功"))
                    {
                        // Callers read IsSuccessed after the form closes; the result message is
                        // shown in a window that does not block this form.
                        IsSuccessed = true;
                        MessaageForm mf = new MessaageForm(dsInfo.Tables[1].Rows[0][0].ToString());
                        mf.Show();
                    }
                    else
                    {
                        // When the copy fails, the message comes from the third table instead of
                        // the second.
                        MessageBoxExt.ShowBaseInfo(dsInfo.Tables[2].Rows[0][0].ToString(), "提示");
                    }
                }
            }
        }

        /// <summary>
        /// 删除一条订单明细
        /// </summary>
        private void toolStripbtn_delete_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Deletes the focused detail row, using its hidden objid column as the key.
            dic.Add("objid", gv_copyPro.GetRowCellValue(gv_copyPro.FocusedRowHandle, "objid").ToString());
            DataSet dsInfo = BizActionServerBLL.Instance.Interact2DataBase("复制时删除一条订单明细", Resources.复制时删除一条订单明细, dic);
            if (dsInfo != null)
            {
                if (dsInfo.Tables.Count > 1)
                {
                    if (dsInfo.Tables[1].Rows[0][0].ToString().Contains("成功删除一条记录"))
                    {
                        // Uses the grid row handle as a DataTable row index; that holds while the
                        // view is unsorted and unfiltered, and the designer turns off user sorting
                        // and filtering on this grid.
                        orderSet.Tables[1].Rows.RemoveAt(gv_copyPro.FocusedRowHandle);
                        // When the last row is gone, the clear, copy and delete buttons are
                        // disabled until an add brings rows back.
                        if (gv_copyPro.DataRowCount == 0)
                        {
                            this.toolStripbtn_clear.Enabled = false;
                            this.toolStripbtn_copy.Enabled = false;
                            this.toolStripbtn_delete.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存订单明细修改
        /// </summary>
        private void toolStripbtn_save_Click(object sender, EventArgs e)
        {

            // Closing the editor commits the open cell, which raises gv_copyPro_ValidatingEditor
            // and sets flag before it is checked below.
            gv_copyPro.CloseEditor();
            // UpdateCurrentRow returns false if the row can't be posted to its data source, and in
            // that case nothing is sent.
            if (gv_copyPro.UpdateCurrentRow())
            {
                if (flag)
                {
                    MessageBoxExt.ShowError("数据格式不正确!", "提示");
                    return;
                }
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Only the focused row's objid and quantity are sent, so changes made to other
                // rows are not saved by this click.
                dic.Add("objid",gv_copyPro.GetRowCellValue(gv_copyPro.FocusedRowHandle,"objid").ToString());
                dic.Add("订货数量",gv_copyPro.GetRowCellValue(gv_copyPro.FocusedRowHandle,"订货数量").ToString());
                DataSet dsInfo =BizActionServerBLL.Instance.Interact2DataBase("复制时保存订单明细的修改",Resources.复制时保存订单明细的修改,dic);
                if(dsInfo!=null)
                {
                    if (dsInfo.Tables.Count>1)
                    {
                        if(dsInfo.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                        {
                            MessageBoxExt.ShowBaseInfo("修改成功","提示");
                        }
                    }
                }
                

            }
        }
        /// <summary>
        /// 验证订货数量
        /// </summary>
        private void gv_copyPro_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Only the order quantity column is checked; edits to the barcode column pass without
            // any check.
            if (gv_copyPro.FocusedColumn == gv_copyPro.Columns["订货数量"])
            {
                flag = false;
                // 设置正则表达式
                string Pattern = @"^([1-9]\d*)$";
                // 构造Regex对象
                Regex r = new Regex(Pattern);
                // 判断数据
                string value = e.Value.ToString();

                // The length limit is checked before the pattern, so the largest accepted quantity
                // is 9999999; for example, "12345678" fails here.
                if (value.Length > 7)
                {
                    e.Valid = false;
                    e.ErrorText = "数据格式不正确!";
                    flag = true;
                }
                else if (r.IsMatch(value) == false)
                {
                    e.Valid = false;
                    e.ErrorText = "数据格式不正确!";
                    flag = true;
                }
                else
                {
                    e.Valid = true;
                    flag = false;
                    // A valid value clears earlier column errors, and flag is reset so that the
                    // next save can go ahead.
                    gv_copyPro.ClearColumnErrors();
                }
            }
        }
        #endregion 订单明细显示

        private void txt_keyValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the keyword box runs the same search as the search button.
            if (e.KeyChar == '\r')
            {
                this.simplebtn_search_Click(sender, e);
            }
        }

        #region GridStyleInfo
        private void gv_produces_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Saves the item grid layout after every column move or resize; LoadProduces restores
            // it from the same _COPY path.
            gv_produces.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_COPY"));
        }

        private void gv_produces_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            gv_produces.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_COPY"));
        }

        private void gv_copyPro_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Saves the detail grid layout to the _COPYPRO path, which LoadDetailPro reads back
            // each time it rebinds the grid.
            gv_copyPro.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_COPYPRO"));
        }

        private void gv_copyPro_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            gv_copyPro.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_COPYPRO"));
        }
        #endregion GridStyleInfo
    }
}
