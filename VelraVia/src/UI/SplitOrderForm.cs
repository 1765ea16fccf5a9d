/*
 * Shows the split lines of one order in a grid and lets the user split the order by hand or
 * automatically, with every change sent through BizActionServerBLL.Interact2DataBase. LoadData
 * fills the grid from the second table that the "拆分" request returns. Clicks in "选择" check or
 * uncheck a row, track its objid in selectedOrder and notify the server. Edits to "拆分数量" are
 * validated, saved and may trigger a reload. A split reply containing "拆分成功" sets NewOrderCode and
 * IsSuccessed and closes the form, and the Exception, IsSuccessed and NewOrderCode properties
 * expose the outcome to the code that opened it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using VelraVia.Server.BLL;
using VelraVia.Commons;
using System.Text.RegularExpressions;

namespace VelraVia.UI
{
    public partial class SplitOrderForm : Form
    {
        /// <summary>
        /// Order id from the constructor, sent as "订单编号" in the load, reload and split requests.
        /// </summary>
        private string orderCode;
        /// <summary>
        /// Set only by LoadData, when the second returned table has a single column; it then holds
        /// that table's first cell.
        /// </summary>
        private string exception;
        //用于保存选中操作过的记录
        private Dictionary<string, string> selectedOrder = new Dictionary<string, string>();
        /// <summary>
        /// Latest result of the "拆分" request; Tables[1] is the grid's data source and is replaced
        /// on reload.
        /// </summary>
        private DataSet splitSet = new DataSet();
        /// <summary>
        /// Becomes true only after a split reply containing "拆分成功", just before the form closes.
        /// </summary>
        private bool isSuccessed = false;
        private string newOrderCode;
        /// <summary>
        /// tableName and type are passed unchanged as "表名" and "type" on both the initial load and
        /// the reload.
        /// </summary>
        private string tableName;
        private string type;
        /// <summary>
        /// True after the last "拆分数量" edit failed validation, false after it passed.
        /// </summary>
        private bool flag = false;

        /// <summary>
        /// The fields are assigned before InitializeComponent and LoadData because LoadData reads
        /// them to build its request.
        /// </summary>
        public SplitOrderForm(string orderId,string name,string tabtype)
        {
            type = tabtype;
            tableName = name;
            orderCode = orderId;
            InitializeComponent();
            
            // Reads the static SelectedTabPage.TabType, not the tabtype argument, to decide
            // whether auto split is offered.
            if (SelectedTabPage.TabType == TabPageType.NON_Payment)
            {
                simplebtn_autoSplit.Visible = false;
            }

            // Set before LoadData so the order id shows even when loading stops early with a
            // message.
            lbl_orderIdValue.Text = orderId;
            LoadData();
        }

        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }
        public bool IsSuccessed
        {
            get { return isSuccessed; }
            set { isSuccessed = value; }
        }
        public string NewOrderCode
        {
            get { return newOrderCode; }
            set { newOrderCode = value; }
        }
        
        /// <summary>
        /// Escape closes the form, and the key still goes to the base class for its normal
        /// handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    break;
                default: break;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// WM_SYSCOMMAND with SC_MOVE + HTCAPTION (0xF010 + 0x0002 = 0xF012) makes Windows start a
        /// move as if the caption were dragged, which lets this borderless form be moved.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 移动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupControl_Split_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a single press starts the drag, so a double click does not.
            if (e.Clicks == 1)
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return; // user32 (dragging the window) is Windows only
                // Mouse capture is released first so that the system move loop can take over the
                // mouse.
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
        }
        /// <summary>
        /// 初始化加载数据
        /// </summary>
        private void LoadData()
        {
            Dictionary<string, string> selectedOrderId = new Dictionary<string, string>();
            selectedOrderId["订单编号"] = orderCode;
            selectedOrderId["表名"] = tableName; 
            selectedOrderId["type"] = type;
            // The request carries the order id, table name and type under the keys set above.
            splitSet = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.拆分, selectedOrderId);
            // A null result or one with fewer than two tables leaves the grid unbound, but the
            // read-only loop below still runs.
            if (splitSet != null && splitSet.Tables.Count > 1)
            {
                // A single-column second table is a message rather than split data: it is stored
                // in exception and loading stops, so the grid stays empty.
                if(splitSet.Tables[1].Columns.Count ==1)
                {
                    exception = splitSet.Tables[1].Rows[0][0].ToString();
                    return;
                }
                gc_orderSplit.DataSource = splitSet.Tables[1];
                // The saved layout is restored before objid and "说明" are hidden, so a stored
                // layout cannot make them visible again.
                if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_SPLITORDER")))
                    gv_orderSplit.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SPLITORDER"));
                gv_orderSplit.Columns["objid"].Visible = false;
                gv_orderSplit.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                gv_orderSplit.Columns["说明"].Visible = false;
                gv_orderSplit.Columns["说明"].OptionsColumn.ShowInCustomizationForm = false;

                // The shop label is filled from the first row only when the grid has rows.
                if(gv_orderSplit.DataRowCount >0)
                    lbl_shopNameValue.Text = gv_orderSplit.GetRowCellValue(0, gv_orderSplit.Columns["网店品名"]).ToString();
            }

            // Every column except "拆分数量" is made read-only. This includes "选择", whose value is
            // toggled in gv_orderSplit_RowCellClick through SetRowCellValue rather than through an
            // editor.
            for (int i = 0; i < gv_orderSplit.Columns.Count; i++)
            {
                string fieldName = gv_orderSplit.Columns[i].FieldName;
                switch (fieldName)
                {
                    case "拆分数量":
                        break;
                    default:
                        gv_orderSplit.Columns[fieldName].OptionsColumn.AllowEdit = false;
                        break;
                }
            }

        }
        /// <summary>
        /// 选择拆分订单单元格触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orderSplit_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            // A click on any cell updates the shop label for that row.
            lbl_shopNameValue.Text = gv_orderSplit.GetRowCellValue(e.RowHandle, gv_orderSplit.Columns["网店品名"]).ToString();
            string objId = gv_orderSplit.GetRowCellValue(e.RowHandle, gv_orderSplit.Columns["objid"]).ToString();
            if (e.Column.FieldName == "选择")
            {
                if (splitSet.Tables[1].Rows.Count > 0)
                {
                    // The cast requires "选择" to hold bool values.
                    bool selected = (bool)gv_orderSplit.GetRowCellValue(e.RowHandle, gv_orderSplit.Columns["选择"]);
                    if (selected)
                    {
                        // When unchecking, the first selectedOrder entry whose value equals objId
                        // is removed. The break is needed because changing a dictionary during
                        // foreach would throw on the next step.
                        gv_orderSplit.SetRowCellValue(e.RowHandle, gv_orderSplit.Columns["选择"], false);
                        Dictionary<string, string> ogj2obj = new Dictionary<string, string>();
                        ogj2obj["objid"] = objId;
                        //用于保存已经选择过的记录
                        foreach (KeyValuePair<string, string> skey in selectedOrder)
                        {
                            if (skey.Value.Equals(objId))
                            {
                                selectedOrder.Remove(skey.Key);
                                break;
                            }
                        }
                        // Check and uncheck send the same "选择拆分项" request with the same objid;
                        // only the local state differs.
                        DataSet dataset = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.选择拆分项,
                                    ogj2obj);
                        if (dataset.Tables[1].Rows[0][0].ToString().Equals("1"))
                            return;
                    }
                    else
                    {
                        gv_orderSplit.SetRowCellValue(e.RowHandle, gv_orderSplit.Columns["选择"], true);
                        //原单对象编号
                        string obj = gv_orderSplit.GetRowCellValue(e.RowHandle, 
                                                gv_orderSplit.Columns["objid"]).ToString();
                        Dictionary<string, string> ogj2obj = new Dictionary<string, string>();
                        ogj2obj["objid"] = objId;
                        //用于保存已经选择过的记录
                        selectedOrder[ogj2obj["objid"]] = objId;
                        DataSet dataset = BizActionServerBLL.Instance.Interact2DataBase("",
                                    Properties.Resources.选择拆分项,
                                    ogj2obj);
                        if (dataset.Tables[1].Rows[0][0].ToString().Equals("1"))
                            return;
                    }
                }
            }
        }

        private void gv_orderSplit_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {

        }
        /// <summary>
        /// 手动拆分订单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_SplitByHand_Click(object sender, EventArgs e)
        {
            try
            {
                // An early return here still runs the finally block, which re-enables the button
                // and sets IsClose to true.
                if (!SelectedOrders.IsEnd())
                {
                    return;
                }
                // The button stays disabled while the request runs, so repeated clicks cannot
                // start a second split.
                simplebtn_SplitByHand.Enabled = false;
                SelectedOrders.IsClose = false;
                Dictionary<string, string> data = new Dictionary<string, string>();
                //订单编号
                data["订单编号"] = orderCode;
                //必须至少选择一条记录
                if (selectedOrder.Count < 1)
                {
                    MessageBoxExt.ShowBaseInfo("手动拆分必须至少选择一条产品记录", "提示");
                    return;
                }
                DataSet set = BizActionServerBLL.Instance.Interact2DataBase("手动拆分", Properties.Resources.手动拆分, data);
                if (set != null)
                {
                    if (set.Tables.Count > 1)
                    {
                        string readException = set.Tables[1].Rows[0][0].ToString();
                        MessageBoxExt.ShowBaseInfo(readException, "提示");
                        if (readException.Contains("拆分成功"))
                        {
                            // The new order code is the text after the first ':'. For example,
                            // "拆分成功: N1" gives "N1". Without a ':' the index throws, the catch
                            // swallows it, and the form stays open.
                            newOrderCode = readException.Split(':')[1].Trim();
                            isSuccessed = true;
                            this.Close();
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                simplebtn_SplitByHand.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }
        /// <summary>
        /// 自动拆分订单按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simplebtn_autoSplit_Click(object sender, EventArgs e)
        {
                // Auto split sends only the order code, whatever rows are checked.
                Dictionary<string, string> data = new Dictionary<string, string>();
                //订单编号
                data["订单编号"] = orderCode;
                DataSet set = BizActionServerBLL.Instance.Interact2DataBase("自动拆分", Properties.Resources.自动拆分, data);
                if (set.Tables.Count > 1)
                {
                    string readException = set.Tables[1].Rows[0][0].ToString();
                    MessageBoxExt.ShowBaseInfo(readException, "提示");
                    if (readException.Contains("拆分成功"))
                    {
                        // Here the new code follows the full-width '；'. For example, "拆分成功；N2"
                        // gives "N2".
                        newOrderCode = readException.Split('；')[1].Trim();
                        isSuccessed = true;
                        this.Close();
                    }
                }
        }

        /// <summary>
        /// 订单拆分时修改拆分数量表格值变化记录
        /// 将修改后的数据保存到数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_orderSplit_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                // CloseEditor commits the value being edited, and any exception it throws is
                // ignored.
                gv_orderSplit.CloseEditor();
            }
            catch (Exception ex)
            { }
            // The edit is sent to the server only when the row was posted to the data source, with
            // objid and the new "拆分数量" as text.
            if (gv_orderSplit.UpdateCurrentRow())
            {
                Dictionary<string, string> dataDic = new Dictionary<string, string>();
                dataDic["objid"] = gv_orderSplit.GetRowCellValue(e.RowHandle, gv_orderSplit.Columns["objid"]).ToString();
                dataDic["拆分数量"] = gv_orderSplit.GetRowCellValue(e.RowHandle, gv_orderSplit.Columns["拆分数量"]).ToString();

                DataSet set = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.订单拆分修改, dataDic);
                if (set.Tables.Count > 1)
                {
                    MessageBoxExt.ShowBaseInfo(set.Tables[1].Rows[0][0].ToString(), "提示");
                    // A reply containing "拆分数量" triggers a reload with the same keys as LoadData.
                    // The reload rebinds the grid and hides the same columns, while selectedOrder
                    // is kept as it is.
                    if (set.Tables[1].Rows[0][0].ToString().Contains("拆分数量"))
                    {
                        //用于重新读取拆单数据
                        Dictionary<string, string> reloadDic = new Dictionary<string, string>();
                        reloadDic["订单编号"] = orderCode;
                        reloadDic["表名"] = tableName; 
                        reloadDic["type"] = type;
                        splitSet = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.拆分, reloadDic);

                        //重新加载订单拆分数据
                        gc_orderSplit.DataSource = splitSet.Tables[1];
                        if (System.IO.File.Exists(BaseConfiger.GridStyleFilePath("_SPLITORDER")))
                            gv_orderSplit.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SPLITORDER"));
                        gv_orderSplit.Columns["objid"].Visible = false;
                        gv_orderSplit.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                        gv_orderSplit.Columns["说明"].Visible = false;
                        gv_orderSplit.Columns["说明"].OptionsColumn.ShowInCustomizationForm = false;
                    }
                }
            }
        }

        private void gv_orderSplit_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Only edits in the "拆分数量" column are checked.
            if (gridView.FocusedColumn == gridView.Columns["拆分数量"])
            {
                this.flag = false;
                // The value must be a positive integer without leading zeros, so "0" and "012"
                // fail and "12" passes.
                string pattern = "^([1-9]\\d*)$";
                Regex r = new Regex(pattern);
                string data = e.Value.ToString();
                // Length is checked first, which caps the value at 7 digits (9999999), so
                // "12345678" is rejected.
                if (data.Length > 7)
                {
                    e.Valid = false;
                    e.ErrorText = "数据格式不正确!";
                    this.flag = true;
                }
                else if (!r.IsMatch(data))
                {
                    e.Valid = false;
                    e.ErrorText = "数据格式不正确!";
                    this.flag = true;
                }
                else
                {
                    e.Valid = true;
                    this.flag = false;
                    // A valid value clears any earlier error shown on the columns.
                    this.gv_orderSplit.ClearColumnErrors();
                }
            }
        }

        private void gv_orderSplit_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Each column move saves the layout to the same file that the load and the reload
            // restore.
            this.gv_orderSplit.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SPLITORDER"));
        }

        private void gv_orderSplit_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            // Each width change is saved in the same way, so the next form opens with these
            // widths.
            this.gv_orderSplit.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SPLITORDER"));
        }
   }
}
