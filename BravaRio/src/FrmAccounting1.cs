/*
 * Runs a three-tab accounting window: one tab books orders, one books refund bills and one lists
 * receivables. MenuListLoad fills every filter combo, and its saved defaults, from one DataSet
 * returned by SystemShowServerBLL. ControlInitial relabels the tabs for the retail or distribution
 * mode held in OpeType. On each tab a search button sends the filter values to a server BLL and
 * binds result table 1 to a master grid. Moving the focused row fetches that row's detail into a
 * second grid, and a toolbar button posts the checked rows back and then runs the search again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BravaRio
{
    /// <summary>
    /// Uses OpeType and grid helpers such as SelectAll, GetDgvToTableSelect, SetGridViewColumns,
    /// selectMultRows and cmdTextChanged, which this class calls but does not declare, so they come
    /// from FrmBase.
    /// </summary>
    public class FrmAccounting1 : BravaRio.FrmBase
    {
        /// <summary>
        /// Row handle of the row most recently focused in whichever grid raised FocusedRowChanged
        /// last. Every CustomDrawRowIndicator handler compares against this one shared value, so
        /// focusing row 2 in one grid puts the marker on row 2 of each grid drawn afterwards. It
        /// starts at 0, the row a fresh search loads detail for.
        /// </summary>
        int SelectRowsNum = 0;
        /// <summary>
        /// Filled in InitializeComponent. The three BarManagers are constructed with this
        /// container, so Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FrmAccounting1()
        {
            // Has to run before MenuListLoad, because MenuListLoad writes into the combos, pickers
            // and text boxes that InitializeComponent creates.
            InitializeComponent();
            MyHelper.SetFormICO(this);
            //页面初始化加载菜单数据
            MenuListLoad();
        }

        #region <<--页面初始化相关-->>
        /// <summary>
        /// 界面初始化
        /// </summary>
        public void ControlInitial()
        {
            // The constructor does not call this, so OpeType must already hold its value when it
            // runs. Retail mode only changes captions. Distribution mode also shows the
            // distributor label and combo on the order and refund tabs, and that visibility later
            // decides whether the searches keep the 分销商 column. Any other OpeType leaves the
            // designer captions.
            if (OpeType.Equals(BravaRio.Common.Common.BillType.retail))
            {
              
                this.Text = "平台记账";
                tpjizhang.Text = "平台订单记账";
                tptuikuandan.Text = "平台退款单记账";
                tpyingshou.Text = "平台应收单";
            }
            else if (OpeType.Equals(BravaRio.Common.Common.BillType.distribution))
            {
              
                this.Text = "线下分销记账";
                tpjizhang.Text = "分销商销售单记账";
                tptuikuandan.Text = "分销商退款单记账";
                tpyingshou.Text = "分销商应收单";
                lblDistribution.Visible = true;
                cmbDistributor.Visible = true;
                labelControl31.Visible = true;
                ReCmbDistributor.Visible = true;
            }
        }

        /// <summary>
        /// 页面初始化加载菜单数据
        /// </summary>
        public void MenuListLoad()
        {

            DataSet dsMenu = new DataSet();
            // One SelectMenuList call supplies every list. Tables 1 to 9 and 11 feed combos, table
            // 10 holds saved defaults for the order and receivable tabs, and table 12 holds
            // defaults for the refund tab. Table 0 is not read here.
            BravaRio.Server.BLL.SystemShowServerBLL OutExp = new BravaRio.Server.BLL.SystemShowServerBLL();
            dsMenu = OutExp.SelectMenuList();
            // A non-empty Err skips all binding and only shows the message. Every combo is then
            // left without a data source, and the later SelectedValue reads depend on that
            // binding.
            if (String.IsNullOrEmpty(OutExp.Err))
            {
                #region 加载界面菜单数据
                // Each block binds only when the DataSet reaches its index, so a shorter result
                // leaves the later combos unbound instead of throwing. For example, a DataSet of 5
                // tables binds indexes 1 to 4 (date type, booking state, verification, storage)
                // and skips delivery, shops, distributors and everything after.
                if (dsMenu.Tables.Count > 1)
                {
                    cmbDateType.DataSource = dsMenu.Tables[1];
                    // objjc is the text the user sees, and objname becomes SelectedValue, which is
                    // the value the search methods send to the server.
                    cmbDateType.DisplayMember = "objjc";
                    cmbDateType.ValueMember = "objname";
                }
                if (dsMenu.Tables.Count > 2)
                {
                    cmbAccountType.DataSource = dsMenu.Tables[2];
                    cmbAccountType.DisplayMember = "objjc";
                    cmbAccountType.ValueMember = "objname";
                    //退款单记账下拉框
                    ReCmbAccountType.DataSource = dsMenu.Tables[2];
                    ReCmbAccountType.DisplayMember = "objjc";
                    ReCmbAccountType.ValueMember = "objname";
                }
                if (dsMenu.Tables.Count > 3)
                {
                    cmbVerificationType.DataSource = dsMenu.Tables[3];
                    cmbVerificationType.DisplayMember = "objjc";
                    cmbVerificationType.ValueMember = "objname";
                    //应收单及退款单记账下拉框
                    cmdVerification1.DataSource = dsMenu.Tables[3];
                    cmdVerification1.DisplayMember = "objjc";
                    cmdVerification1.ValueMember = "objname";
                    ReCmbVerificationType.DataSource = dsMenu.Tables[3];
                    ReCmbVerificationType.DisplayMember = "objjc";
                    ReCmbVerificationType.ValueMember = "objname";
                }
                if (dsMenu.Tables.Count > 4)
                {
                    cmbStorage.DataSource = dsMenu.Tables[4];
                    cmbStorage.DisplayMember = "objjc";
                    cmbStorage.ValueMember = "objname";
                    //退款单记账下拉框
                    ReCmbStorage.DataSource = dsMenu.Tables[4];
                    ReCmbStorage.DisplayMember = "objjc";
                    ReCmbStorage.ValueMember = "objname";
                }
                if (dsMenu.Tables.Count > 5)
                {
                    cmbDelivery.DataSource = dsMenu.Tables[5];
                    cmbDelivery.DisplayMember = "objjc";
                    cmbDelivery.ValueMember = "objname";
                }
                if (dsMenu.Tables.Count > 6)
                {
                    cmbShopList.DataSource = dsMenu.Tables[6];
                    cmbShopList.DisplayMember = "objjc";
                    cmbShopList.ValueMember = "objname";
                    //退款单记账下拉框
                    ReCmbShopList.DataSource = dsMenu.Tables[6];
                    ReCmbShopList.DisplayMember = "objjc";
                    ReCmbShopList.ValueMember = "objname";
                }
                if (dsMenu.Tables.Count > 7)
                {
                    cmbDistributor.DataSource = dsMenu.Tables[7];
                    cmbDistributor.DisplayMember = "objjc";
                    cmbDistributor.ValueMember = "objname";
                    //退款单记账下拉框
                    ReCmbDistributor.DataSource = dsMenu.Tables[7];
                    ReCmbDistributor.DisplayMember = "objjc";
                    ReCmbDistributor.ValueMember = "objname";
                }
                //应收记账单选择日期类型
                if (dsMenu.Tables.Count > 8)
                {
                    DateTypetcmb.DataSource = dsMenu.Tables[8];
                    DateTypetcmb.DisplayMember = "objjc";
                    DateTypetcmb.ValueMember = "objname";
                }
                //应收单关键字类型
                if (dsMenu.Tables.Count > 9)
                {
                    comboBox1.DataSource = dsMenu.Tables[9];
                    comboBox1.DisplayMember = "objjc";
                    comboBox1.ValueMember = "objname";
                }
                //记账显示配置信息
                if (dsMenu.Tables.Count > 10)
                {
                    // Only row 0 of table 10 is read, and each default is applied only when its
                    // column is present. The server can therefore omit any default, and an empty
                    // table leaves the designer values in place.
                    if (dsMenu.Tables[10].Rows.Count > 0)
                    {
                        if (dsMenu.Tables[10].Columns.Contains("日期类型"))
                        {
                            cmbDateType.SelectedValue = dsMenu.Tables[10].Rows[0]["日期类型"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("开始时间"))
                        {
                            // The saved start time is written as text into the order, receivable
                            // and refund start pickers, so all three tabs open on the same start.
                            // The text has to parse as a date for DateTimePicker.Text to accept
                            // it.
                            dtpBegin.Text = dsMenu.Tables[10].Rows[0]["开始时间"].ToString();
                            dtpBeginDate.Text = dsMenu.Tables[10].Rows[0]["开始时间"].ToString();
                            RedtpBegin.Text = dsMenu.Tables[10].Rows[0]["开始时间"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("结束时间"))
                        {
                            dtpEnd.Text = dsMenu.Tables[10].Rows[0]["结束时间"].ToString();
                            dtpEndDate.Text = dsMenu.Tables[10].Rows[0]["结束时间"].ToString();
                            RedtpEndDate.Text = dsMenu.Tables[10].Rows[0]["结束时间"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("记账状态"))
                        {
                            cmbAccountType.SelectedValue = dsMenu.Tables[10].Rows[0]["记账状态"].ToString();
                            ReCmbAccountType.SelectedValue = dsMenu.Tables[10].Rows[0]["记账状态"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("核销状态"))
                        {
                            // One saved verification state seeds the order, receivable and refund
                            // verification combos alike.
                            cmbVerificationType.SelectedValue = dsMenu.Tables[10].Rows[0]["核销状态"].ToString();
                            cmdVerification1.SelectedValue = dsMenu.Tables[10].Rows[0]["核销状态"].ToString();
                            ReCmbVerificationType.SelectedValue = dsMenu.Tables[10].Rows[0]["核销状态"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("库房名称"))
                        {
                            cmbStorage.SelectedValue = dsMenu.Tables[10].Rows[0]["库房名称"].ToString();
                            ReCmbStorage.SelectedValue = dsMenu.Tables[10].Rows[0]["库房名称"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("快递公司"))
                        {
                            cmbDelivery.SelectedValue = dsMenu.Tables[10].Rows[0]["快递公司"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("店铺名称"))
                        {
                            cmbShopList.SelectedValue = dsMenu.Tables[10].Rows[0]["店铺名称"].ToString();
                            ReCmbShopList.SelectedValue = dsMenu.Tables[10].Rows[0]["店铺名称"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("分销商"))
                        {
                            // The distributor default is applied even while the distributor combos
                            // are still hidden, so it is already in place if ControlInitial later
                            // shows them.
                            cmbDistributor.SelectedValue = dsMenu.Tables[10].Rows[0]["分销商"].ToString();
                            ReCmbDistributor.SelectedValue = dsMenu.Tables[10].Rows[0]["分销商"].ToString();
                        }
                        //应收日期类型
                        if (dsMenu.Tables[10].Columns.Contains("应收日期类型"))
                        {
                            DateTypetcmb.SelectedValue = dsMenu.Tables[10].Rows[0]["应收日期类型"].ToString();
                        }
                        //应收单关键字类型
                        if (dsMenu.Tables[10].Columns.Contains("关键字"))
                        {
                            comboBox1.SelectedValue = dsMenu.Tables[10].Rows[0]["关键字"].ToString();
                        }
                        if (dsMenu.Tables[10].Columns.Contains("显示条数"))
                        {
                            // One display count seeds both the order and the refund count boxes;
                            // its value is not range-checked at this point.
                            txtDisplayCount.Text = dsMenu.Tables[10].Rows[0]["显示条数"].ToString();
                            RetxtCount.Text = dsMenu.Tables[10].Rows[0]["显示条数"].ToString();
                        }
                    }
                }

                #endregion

                #region 退款单菜单数据显示

                // Table 11 feeds only the refund date-type combo. Table 12, row 0 only, holds the
                // refund tab's own saved date type, outer number and return tracking number.
                if (dsMenu.Tables.Count > 11)
                {
                    ReCmbDataType.DataSource = dsMenu.Tables[11];
                    ReCmbDataType.DisplayMember = "objjc";
                    ReCmbDataType.ValueMember = "objname";
                }

                if (dsMenu.Tables.Count > 12)
                {
                    if (dsMenu.Tables[12].Rows.Count > 0)
                    {
                        if (dsMenu.Tables[12].Columns.Contains("日期类型"))
                        {
                            ReCmbDataType.SelectedValue = dsMenu.Tables[12].Rows[0]["日期类型"].ToString();
                        }
                        if (dsMenu.Tables[12].Columns.Contains("外部单号"))
                        {
                            txtNum.Text = dsMenu.Tables[12].Rows[0]["外部单号"].ToString();
                        }

                        if (dsMenu.Tables[12].Columns.Contains("退回快递单号"))
                        {
                            txtDelivery.Text = dsMenu.Tables[12].Rows[0]["退回快递单号"].ToString();
                        }
                    }
                }

                #endregion

            }
            else
            {
                MyHelper.ShowMessage("提示", OutExp.Err, "提示");
            }
        }

        #endregion

        #region <<--页面加载相关-->>

        private void gvOrderList_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // RowCellStyle fires for each cell drawn, so these column settings are applied again
            // and again. Negative handles such as group rows are skipped. The 选择 column stays
            // editable so it can be ticked, the code and source columns are hidden, and every
            // other column becomes read-only.
            if (e.RowHandle >= 0)
            {
                switch (e.Column.FieldName)
                {
                    case "选择":
                        break;
                    case "快递公司编码":
                        e.Column.Visible = false;
                        break;
                    case "店铺编码":
                        e.Column.Visible = false;
                        break;
                    case "仓库编号":
                        e.Column.Visible = false;
                        break;
                    case "来源":
                        e.Column.Visible = false;
                        break;
                    default:
                        e.Column.OptionsColumn.ReadOnly = true;
                        break;
                }
            }
        }
        #endregion

        #region <<--记账页面顶部查询相关-->>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchOrderList();
        }

        private void SearchOrderList()
        {
            // Only the length of the text is checked here. Any entry of up to six characters
            // passes on and is sent to the server trimmed, as typed.
            if(txtDisplayCount.Text.Length > 6)
            {
                MyHelper.ShowMessage("提示", "显示条数最大为5000！", "提示");
            }
            else
            {
                DataSet dsResult = new DataSet();
                BravaRio.Server.BLL.WFPUSER_T0404ServerBLL myBll = new BravaRio.Server.BLL.WFPUSER_T0404ServerBLL();
                string Ope = BravaRio.Common.Common.GetText(OpeType);
                // Each combo needs a selected bound item. If MenuListLoad bound nothing,
                // SelectedValue is null and ToString throws before any query is sent.
                string DateType = cmbDateType.SelectedValue.ToString();
                string AccountType = cmbAccountType.SelectedValue.ToString();
                string VerificationType = cmbVerificationType.SelectedValue.ToString();
                string Storage = cmbStorage.SelectedValue.ToString();
                string Distributor = cmbDistributor.SelectedValue.ToString();

                string Delivery = cmbDelivery.SelectedValue.ToString();
                string ShopList = cmbShopList.SelectedValue.ToString();
                string DisplayCount = txtDisplayCount.Text.Trim();

                // Each picker is split into a yyyy-MM-dd date plus separate HH, mm and ss strings.
                // HH is the 24-hour form, so a start of 2:05:09 PM goes out as 14, 05 and 09. Ope
                // is the text of OpeType from Common.GetText.
                dsResult = myBll.SelectOrderList(DateType, dtpBegin.Value.ToString("yyyy-MM-dd"), dtpBegin.Value.ToString("HH"), dtpBegin.Value.ToString("mm"), dtpBegin.Value.ToString("ss"), dtpEnd.Value.ToString("yyyy-MM-dd"), dtpEnd.Value.ToString("HH"), dtpEnd.Value.ToString("mm"), dtpEnd.Value.ToString("ss"), txtEndNum.Text, txtBeginNum.Text, AccountType, VerificationType, txtBuyID.Text, Storage, Distributor, Delivery, txtOrderNum.Text, txtOutOrderNum.Text, ShopList, Ope, DisplayCount);
                if (String.IsNullOrEmpty(myBll.Err))
                {
                    // Table 1 holds the rows, and Copy gives the grid a table detached from the
                    // returned DataSet. When there are rows, detail for row 0 is loaded directly,
                    // so the detail grid matches the first row at once.
                    if (dsResult.Tables.Count > 1)
                    {
                        gcOrderList.DataSource = dsResult.Tables[1].Copy();
                        List<string> listCol = new List<string>();
                        listCol.Add("分销商");
                        SetGridViewColumns(gvDetailList, listCol);
                        if (dsResult.Tables[1].Rows.Count > 0)
                        {
                            DisplayOrderDetail(0);
                        }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", myBll.Err, "提示");
                }
                // The caption reset and the column work below run whether the BLL reported an
                // error or not.
                btnItemSelectAll.Caption = "全选(&A)";
                // A 60-pixel indicator leaves room for the one-based row numbers drawn by the
                // CustomDrawRowIndicator handlers.
                gvOrderList.IndicatorWidth = 60;
                // Columns are looked up by field name only once the grid has any. If a result
                // lacks one of these names, the indexer yields null and the Visible assignment
                // throws.
                if (gvOrderList.Columns.Count > 0)
                {
                    gvOrderList.Columns["单据编号"].Visible = false;
                    gvOrderList.Columns["来源"].Visible = false;
                    gvOrderList.Columns["快递公司编码"].Visible = false;
                    gvOrderList.Columns["店铺编码"].Visible = false;
                    gvOrderList.Columns["仓库编号"].Visible = false;
                    // 分销商 stays visible only while lblDistribution is shown, which ControlInitial
                    // does in distribution mode.
                    if (!lblDistribution.Visible)
                    {
                        gvOrderList.Columns["分销商"].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void btnItemSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SelectAll(gvOrderList, gcOrderList, btnItemSelectAll);
        }

        /// <summary>
        /// 记账
        /// </summary>
        private void btnItemAccount_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataSet dsUser = new DataSet();
            DataTable dtSelect = new DataTable();

            // CloseEditor and UpdateCurrentRow push a check box still being edited into its data
            // row, so the last tick counts toward the selection.
            gcOrderList.FocusedView.CloseEditor();
            gcOrderList.FocusedView.UpdateCurrentRow();
            dtSelect = GetDgvToTableSelect(gvOrderList);

            List<string> OrderList = new List<string>();
            // Builds a distinct list of order numbers. A 订单编号 cell may hold several
            // comma-separated numbers, so rows "A,B" and "B" give the list A, B.
            foreach (DataRow row in dtSelect.Rows)
            {
                string OrderNum = row["订单编号"].ToString();
                string[] rowlist = OrderNum.Split(',');
                for (int i = 0; i < rowlist.Length; i++)
                {
                    string item = rowlist[i];
                    if (!OrderList.Contains(item))
                    {
                        OrderList.Add(item);
                    }
                }
            }

            // The distinct list and the column name go to the other GetDgvToTableSelect overload,
            // and its result replaces dtSelect.
            dtSelect = GetDgvToTableSelect(gvOrderList, "订单编号", dtSelect, OrderList);

            if (dtSelect == null || dtSelect.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何订单，无法进行记账操作！", "提示");
            }
            else
            {
                // Any checked row already marked 已记账 stops the whole batch before the server is
                // called.
                for (int i = 0; i < dtSelect.Rows.Count; i++)
                {
                    if (dtSelect.Rows[i]["记账状态"].ToString() == "已记账")
                    {
                        MyHelper.ShowMessage("提示", "勾选的订单中存在已记账状态，无法进行记账操作！", "提示");
                        return;
                    }
                }
                // The rows travel as the only table of a new DataSet, together with the operation
                // text of OpeType.
                dsUser.Tables.Add(dtSelect);
                string Operation = BravaRio.Common.Common.GetText(OpeType);
                BravaRio.Server.BLL.WFPUSER_T0404ServerBLL OutExp = new BravaRio.Server.BLL.WFPUSER_T0404ServerBLL();
                DataSet dsResult = new DataSet();
                dsResult = OutExp.OrderAccount(Operation, dsUser);
                if (String.IsNullOrEmpty(OutExp.Err))
                {
                    // The server message is in table 1, row 0, column 0. When that is empty, the
                    // table 2 message is shown instead. Either way the list is searched again so
                    // booked rows show their new state. With fewer than two tables, or an empty
                    // table 1 message and no table 2, nothing is shown and nothing is refreshed.
                    if (dsResult.Tables.Count > 1)
                    {
                        if (!string.IsNullOrEmpty(dsResult.Tables[1].Rows[0][0].ToString()))
                        {
                            MyHelper.ShowMessage("提示", dsResult.Tables[1].Rows[0][0].ToString(), "提示");
                            SearchOrderList();
                        }
                        else if (dsResult.Tables.Count > 2)
                        {
                            MyHelper.ShowMessage("提示", dsResult.Tables[2].Rows[0][0].ToString(), "提示");
                            SearchOrderList();
                        }
                        else
                        { }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", OutExp.Err, "提示");
                }
            }
        }

        /// <summary>
        /// 记账订单：选中行变化时，仅显示在加载当前订单中显示的对应明细，并不重新查询
        /// </summary>
        private void gvOrderList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Negative handles, such as group rows or the invalid handle of an emptied grid, are
            // ignored, so no detail query runs for them.
            int Rowcount = e.FocusedRowHandle;
            if (Rowcount > -1)
            {
                SelectRowsNum = e.FocusedRowHandle;
                DisplayOrderDetail(Rowcount);
            }
        }
        #endregion

        #region <<--记账订单明细相关-->>
        private void DisplayOrderDetail(int rowIndex)
        {
            try
            {
                // GetRowCellValue gives null for a missing column or row, so rows without a 单据编号
                // are skipped. The detail query is keyed by that number plus the row's 记账状态, 记账日期
                // and 来源.
                if (gvOrderList.GetRowCellValue(rowIndex, "单据编号") != null)
                {
                    BravaRio.Server.BLL.WFPUSER_T0404ServerBLL OutExp = new BravaRio.Server.BLL.WFPUSER_T0404ServerBLL();
                    DataSet dsResult = new DataSet();

                    string OrderNum = gvOrderList.GetRowCellValue(rowIndex, "单据编号").ToString();
                    // These reads call ToString directly, so a null cell throws and ends in the
                    // catch, which shows only a generic load error.
                    string AccountType = gvOrderList.GetRowCellValue(rowIndex, "记账状态").ToString();
                    string AccountDate = gvOrderList.GetRowCellValue(rowIndex, "记账日期").ToString();
                    string From = gvOrderList.GetRowCellValue(rowIndex, "来源").ToString();
                    dsResult = OutExp.SelectOrderDatail(OrderNum, AccountType, AccountDate, From);
                    if (String.IsNullOrEmpty(OutExp.Err))
                    {
                        if (dsResult.Tables.Count > 1)
                        {
                            gcDetailList.DataSource = dsResult.Tables[1].Copy();
                        }
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", OutExp.Err, "提示");
                    }
                    gvDetailList.IndicatorWidth = 60;
                }
            }
            catch
            {
                MyHelper.ShowMessage("提示", "订单明细加载错误！", "提示");
            }
        }

        private void gvDetailList_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                // Every detail cell is read-only; unlike the master grid, no column stays
                // editable.
                e.Column.OptionsColumn.ReadOnly = true;
            }
        }
        #endregion

        #region <<--应收记账顶部查询相关-->>

        //查询事件
        private void btnOrderSearch_Click(object sender, EventArgs e)
        {
            SearchAccountList();
        }

        //搜索
        /// <summary>
        /// 应收单列表
        /// </summary>
        private void SearchAccountList()
        {
            // These values come from the bound tables. Without a DataSource, SelectedValue is null
            // even though the designer items are present, and ToString throws.
            string DateType = DateTypetcmb.SelectedValue.ToString();
            string VerificationType = cmdVerification1.SelectedValue.ToString();
            string KeyType = comboBox1.SelectedValue.ToString();
            string Keyword = txtKey.Text.Trim();
            string OutNum = txtOutNum.Text.Trim();
         
            DataSet dsResult = new DataSet();
            BravaRio.Server.BLL.WFPUSER_T0801ServerBLL myBll = new BravaRio.Server.BLL.WFPUSER_T0801ServerBLL();
            string Ope = BravaRio.Common.Common.GetText(OpeType);
            // Uses the same split as SearchOrderList: date, hour, minute and second as separate
            // strings. They are followed by the verification state, key type, trimmed keyword,
            // outer number and operation text.
            dsResult = myBll.SelectAccountList(DateType, dtpBeginDate.Value.ToString("yyyy-MM-dd"), dtpBeginDate.Value.ToString("HH"), dtpBeginDate.Value.ToString("mm"), dtpBeginDate.Value.ToString("ss"), dtpEndDate.Value.ToString("yyyy-MM-dd"), dtpEndDate.Value.ToString("HH"), dtpEndDate.Value.ToString("mm"), dtpEndDate.Value.ToString("ss"), VerificationType, KeyType, Keyword, OutNum, Ope);
            if (String.IsNullOrEmpty(myBll.Err))
            {
                if (dsResult.Tables.Count > 1)
                {
                    // Binds a copy of table 1 and, when it has rows, loads receivable detail for
                    // row 0 straight away.
                    gridControl1.DataSource = dsResult.Tables[1].Copy();
                    if (dsResult.Tables[1].Rows.Count > 0)
                    {
                        DisplayAccountDetail(0);
                    }
                }
            }
            else
            {
                MyHelper.ShowMessage("提示", myBll.Err, "提示");
            }
            // The caption reset and indicator width run whether or not the search succeeded.
            barButtonItem5.Caption = "全选(&A)";
            gridView1.IndicatorWidth = 60;
        }

        #endregion


        #region <<--应收记账列表事件-->>

        //选中行变化时，仅显示在加载当前应收单中显示的对应明细，并不重新查询
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Uses the same guard as the order grid, so negative handles do not trigger a detail
            // query.
            int Rowcount = e.FocusedRowHandle;
            if (Rowcount > -1)
            {
                SelectRowsNum = e.FocusedRowHandle;
                DisplayAccountDetail(Rowcount);
            }
        }

        private void DisplayAccountDetail(int Rowcount)
        {
            try
            {
                // Receivable detail is keyed only by 应收单编号, and rows without that cell are
                // skipped.
                if (gridView1.GetRowCellValue(Rowcount, "应收单编号") != null)
                {
                    BravaRio.Server.BLL.WFPUSER_T0801ServerBLL OutExp = new BravaRio.Server.BLL.WFPUSER_T0801ServerBLL();
                    DataSet dsResult = new DataSet();
                    dsResult = OutExp.SelectAccountDatail(gridView1.GetRowCellValue(Rowcount, "应收单编号").ToString());
                    if (String.IsNullOrEmpty(OutExp.Err))
                    {
                        if (dsResult.Tables.Count > 1)
                        {
                            gcReceivableList.DataSource = dsResult.Tables[1].Copy();
                        }
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", OutExp.Err, "提示");
                    }
                    gvReceivableList.IndicatorWidth = 60;
                }
            }
            catch
            {
                MyHelper.ShowMessage("提示", "应收明细加载错误！", "提示");
            }
        }

        /// <summary>
        /// 取消记账
        /// </summary>
        private void btnDeleteOrder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataTable dtSelect = new DataTable();

            // Commits a pending check edit in gridView1 so the last tick is included when the
            // checked rows are collected.
            gridControl1.FocusedView.CloseEditor();
            gridControl1.FocusedView.UpdateCurrentRow();
            dtSelect = GetDgvToTableSelect(gridView1);

            //判断是否选择至少一项数据 
            if (dtSelect == null || dtSelect.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有选择应收单，无法进行记账操作！", "提示");
            }
            else
            {
                #region 判断勾选的应收单中是否存在已对账状态
                for (int i = 0; i < dtSelect.Rows.Count; i++)
                {
                    // Only rows whose 对账状态 is exactly 未对账 can go on. Any other text, an empty cell
                    // included, blocks the whole batch.
                    if (dtSelect.Rows[i]["对账状态"].ToString() != "未对账")
                    {
                        MyHelper.ShowMessage("提示", "勾选的应收单中存在已对账状态，无法进行取消记账操作！", "提示");
                        return;
                    }
                }
                #endregion
                BravaRio.Server.BLL.WFPUSER_T0801ServerBLL OutExp = new BravaRio.Server.BLL.WFPUSER_T0801ServerBLL();
                DataSet dsUser = new DataSet();

                dsUser.Tables.Add(dtSelect);
                DataSet dsResult = new DataSet();
                // DeleteAccount receives the checked receivable rows. On success the table 1
                // message is shown and SearchAccountList reloads the list. Without a second table,
                // nothing is shown or refreshed.
                dsResult = OutExp.DeleteAccount(dsUser);
                if (String.IsNullOrEmpty(OutExp.Err))
                {
                    if (dsResult.Tables.Count > 1)
                    {
                        MyHelper.ShowMessage("提示", dsResult.Tables[1].Rows[0][0].ToString(), "提示");
                        SearchAccountList();
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", OutExp.Err, "提示");
                }
            }
        }

        private void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                // Leaves only the 选择 check column editable; no columns are hidden in this grid.
                if (!e.Column.FieldName.Equals("选择"))
                    e.Column.OptionsColumn.ReadOnly = true;
            }
        }

        //选中行变化时，记录当前选中行
        private void gvDetailList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int Rowcount = e.FocusedRowHandle;
            if (Rowcount > -1)
            {
                // Only records the focused handle for the indicator marker; there is no further
                // detail to load from here.
                SelectRowsNum = e.FocusedRowHandle;
            }
        }

        private void barButtonItem5_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Passes the receivable view, its grid control and its button to SelectAll, the same
            // helper the other two tabs use with their own controls.
            SelectAll(gridView1, gridControl1, barButtonItem5);
        }

        #endregion

        #region 退款单记账
        private void btntkSearch_Click(object sender, EventArgs e)
        {
            ReSearchOrderList();
        }

        public void ReSearchOrderList()
        {
            // Applies the same six-character length check as the order tab, here to RetxtCount.
            if (RetxtCount.Text.Length > 6)
            {
                MyHelper.ShowMessage("提示", "显示条数最大为5000！", "提示");
            }
            else
            {
                DataSet dsResult = new DataSet();
                BravaRio.Server.BLL.WFPUSER_T0404ServerBLL myBll = new BravaRio.Server.BLL.WFPUSER_T0404ServerBLL();

                // Unlike the other searches, refund dates are sent as whole days. The begin picker
                // is formatted with a fixed 00:00:00 and the end with 23:59:59, so the picker
                // times are ignored, and choosing the same day for both covers all of that day.
                // The count, outer number and return tracking number are trimmed.
                dsResult = myBll.ReSelectOrderList(ReCmbDataType.SelectedValue.ToString(), RedtpBegin.Value.ToString("yyyy-MM-dd 00:00:00"), RedtpEndDate.Value.ToString("yyyy-MM-dd 23:59:59"), RetxtCount.Text.Trim(), txtNum.Text.Trim(), ReCmbShopList.SelectedValue.ToString(), ReCmbStorage.SelectedValue.ToString(), txtDelivery.Text.Trim(), ReCmbAccountType.SelectedValue.ToString(), ReCmbVerificationType.SelectedValue.ToString(), ReCmbDistributor.SelectedValue.ToString(), BravaRio.Common.Common.GetText(OpeType));
                if (String.IsNullOrEmpty(myBll.Err))
                {
                    if (dsResult.Tables.Count > 1)
                    {
                        ReOrderList.DataSource = dsResult.Tables[1].Copy();
                        if (dsResult.Tables[1].Rows.Count > 0)
                        {
                            ReDisplayOrderDetail(0);
                        }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", myBll.Err, "提示");
                }
                btnkSelectAll.Caption = "全选(&A)";
                ReGvOrderList.IndicatorWidth = 60;
                // Also hides 发货日期. The distributor column is kept only while ReCmbDistributor is
                // visible, which ControlInitial sets in distribution mode.
                if (ReGvOrderList.Columns.Count > 0)
                {
                    ReGvOrderList.Columns["来源"].Visible = false;
                    ReGvOrderList.Columns["单据编号"].Visible = false;
                    ReGvOrderList.Columns["发货日期"].Visible = false;
                    ReGvOrderList.Columns["快递公司编码"].Visible = false;
                    ReGvOrderList.Columns["店铺编码"].Visible = false;
                    ReGvOrderList.Columns["仓库编号"].Visible = false;
                    if (!ReCmbDistributor.Visible)
                    {
                        ReGvOrderList.Columns["分销商"].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void btnkSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SelectAll(ReGvOrderList, ReOrderList, btnkSelectAll);
        }

        /// <summary>
        /// 退款单记账
        /// </summary>
        private void btnkShBill_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataSet dsUser = new DataSet();
            DataSet dsResult = new DataSet();
            DataTable dtSelect = new DataTable();
            // Commits the last check edit in the refund grid before the checked rows are read.
            ReOrderList.FocusedView.CloseEditor();
            ReOrderList.FocusedView.UpdateCurrentRow();
            dtSelect = GetDgvToTableSelect(ReGvOrderList);

            #region 与后台交互操作
            // The action stops if no rows are checked or if any checked row is already 已记账.
            // Otherwise all checked rows go to ReOrderAccount in one DataSet, and their 订单编号
            // values are not split or merged as they are for orders.
            if (dtSelect == null || dtSelect.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何退款单，无法进行记账操作！", "提示");
            }
            else
            {
                for (int i = 0; i < dtSelect.Rows.Count; i++)
                {
                    if (dtSelect.Rows[i]["记账状态"].ToString() == "已记账")
                    {
                        MyHelper.ShowMessage("提示", "勾选的退款单中存在已记账状态，无法进行记账操作！", "提示");
                        return;
                    }
                }
                dsUser.Tables.Add(dtSelect);
                BravaRio.Server.BLL.WFPUSER_T0404ServerBLL OutExp = new BravaRio.Server.BLL.WFPUSER_T0404ServerBLL();
                dsResult = OutExp.ReOrderAccount(BravaRio.Common.Common.GetText(OpeType), dsUser);
                if (String.IsNullOrEmpty(OutExp.Err))
                {
                    if (dsResult.Tables.Count > 1)
                    {
                        // Follows the same message rule as order booking: table 1 first, table 2
                        // when table 1's message is empty, then the refund list is searched again.
                        if (!string.IsNullOrEmpty(dsResult.Tables[1].Rows[0][0].ToString()))
                        {
                            MyHelper.ShowMessage("提示", dsResult.Tables[1].Rows[0][0].ToString(), "提示");
                            ReSearchOrderList();
                        }
                        else if (dsResult.Tables.Count > 2)
                        {
                            MyHelper.ShowMessage("提示", dsResult.Tables[2].Rows[0][0].ToString(), "提示");
                            ReSearchOrderList();
                        }
                        else
                        { }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", OutExp.Err, "提示");
                }
            }
            #endregion
        }

        /// <summary>
        /// 退款单：选中行变化时，仅显示在加载当前退款单中显示的对应明细，并不重新查询
        /// </summary>
        private void ReGvOrderList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int Rowcount = e.FocusedRowHandle;
            if (Rowcount > -1)
            {
                SelectRowsNum = e.FocusedRowHandle;
                ReDisplayOrderDetail(Rowcount);
            }
        }

        public void ReDisplayOrderDetail(int rowIndex)
        {
            try
            {
                // Rows pass this check when 问题编号 has a value. The query then reads 单据编号, 来源 and
                // 订单编号, and a null in any of those ends in the catch below.
                if (ReGvOrderList.GetRowCellValue(rowIndex, "问题编号") != null)
                {
                    BravaRio.Server.BLL.WFPUSER_T0404ServerBLL OutExp = new BravaRio.Server.BLL.WFPUSER_T0404ServerBLL();
                    DataSet dsResult = new DataSet();
                    // The fixed text 退款单 is sent as the first argument, ahead of the three cell
                    // values.
                    dsResult = OutExp.ReSelectOrderDatail("退款单", ReGvOrderList.GetRowCellValue(rowIndex, "单据编号").ToString(), ReGvOrderList.GetRowCellValue(rowIndex, "来源").ToString(), ReGvOrderList.GetRowCellValue(rowIndex, "订单编号").ToString());
                    if (String.IsNullOrEmpty(OutExp.Err))
                    {
                        if (dsResult.Tables.Count > 1)
                        {
                            ReDetailList.DataSource = dsResult.Tables[1].Copy();
                        }
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", OutExp.Err, "提示");
                    }
                    ReGvDetailList.IndicatorWidth = 60;
                }
            }
            catch (Exception)
            {
                MyHelper.ShowMessage("提示", "退款单明细加载错误", "提示");
            }
        }

        private void ReGvOrderList_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                // Follows the same column rules as the order grid: 选择 stays editable, the code and
                // source columns are hidden, and everything else is read-only.
                switch (e.Column.FieldName)
                {
                    case "选择":
                        break;
                    case "快递公司编码":
                        e.Column.Visible = false;
                        break;
                    case "店铺编码":
                        e.Column.Visible = false;
                        break;
                    case "仓库编号":
                        e.Column.Visible = false;
                        break;
                    case "来源":
                        e.Column.Visible = false;
                        break;
                    default:
                        e.Column.OptionsColumn.ReadOnly = true;
                        break;
                }
            }
        }

        private void ReGvDetailList_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                // Every refund detail cell is read-only.
                e.Column.OptionsColumn.ReadOnly = true;
            }
        }

        #endregion

        #region 行号变大

        private void gvOrderList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Row numbers are one-based: handle 0 is drawn as 1 and handle 9 as 10. Indicator
            // image 0 goes on the row whose handle equals SelectRowsNum, and -1 clears the image
            // on every other row.
            if (e.Info.IsRowIndicator)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }

        private void gvDetailList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Draws the same as the order grid. Because the detail grid's own focus also writes
            // SelectRowsNum, clicking a detail row moves the marker in the master grids too.
            if (e.Info.IsRowIndicator)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }

        private void ReGvDetailList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // The refund detail grid has no focus handler, so its marker follows the handle last
            // stored by another grid.
            if (e.Info.IsRowIndicator)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }

        private void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Receivable master rows are numbered the same way; focusing a row here updates the
            // shared handle before the redraw.
            if (e.Info.IsRowIndicator)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }

        private void gvReceivableList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // This grid has no focus handler of its own, so its marker follows whatever row handle
            // another grid last stored.
            if (e.Info.IsRowIndicator)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }

        private void ReGvOrderList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Draws the refund master grid the same way, with the marker taken from the shared
            // SelectRowsNum.
            if (e.Info.IsRowIndicator)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }
        #endregion

        #region  cmb下拉框数据变化
        private void cmb_TextChanged(object sender, EventArgs e)
        {
            // Wired to TextChanged on seven combos of the order tab. The sender is cast to
            // ComboBox and passed on to cmdTextChanged, so a sender of another type would make the
            // cast throw.
            cmdTextChanged((ComboBox)sender, e);
        }
        #endregion

        #region 选择操作
        private void 选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each 选择 menu handler passes one grid view to selectMultRows: the order view here,
            // then the refund view and the receivable view below.
            selectMultRows(gvOrderList);
        }

        private void 选择ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            selectMultRows(ReGvOrderList);
        }

        private void 选择ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            selectMultRows(gridView1);

        }

        #endregion



        /// <summary>
        /// 清理所用资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null if InitializeComponent never ran, so the check avoids calling
            // Dispose on null; base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tpjizhang = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.cmbVerificationType = new System.Windows.Forms.ComboBox();
            this.cmbDelivery = new System.Windows.Forms.ComboBox();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.cmbDistributor = new System.Windows.Forms.ComboBox();
            this.cmbStorage = new System.Windows.Forms.ComboBox();
            this.cmbAccountType = new System.Windows.Forms.ComboBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.cmbDateType = new System.Windows.Forms.ComboBox();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.txtOrderNum = new DevExpress.XtraEditors.TextEdit();
            this.txtBuyID = new DevExpress.XtraEditors.TextEdit();
            this.txtOutOrderNum = new DevExpress.XtraEditors.TextEdit();
            this.txtEndNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lblDistribution = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.txtDisplayCount = new DevExpress.XtraEditors.TextEdit();
            this.txtBeginNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDateType = new DevExpress.XtraEditors.LabelControl();
            this.gcOrderList = new DevExpress.XtraGrid.GridControl();
            this.gvOrderList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gcDetailList = new DevExpress.XtraGrid.GridControl();
            this.gvDetailList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tptuikuandan = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl4 = new DevExpress.XtraEditors.SplitContainerControl();
            this.btntkSearch = new DevExpress.XtraEditors.SimpleButton();
            this.ReCmbDistributor = new System.Windows.Forms.ComboBox();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.RetxtCount = new DevExpress.XtraEditors.TextEdit();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.txtDelivery = new DevExpress.XtraEditors.TextEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.txtNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.ReCmbVerificationType = new System.Windows.Forms.ComboBox();
            this.ReCmbShopList = new System.Windows.Forms.ComboBox();
            this.ReCmbStorage = new System.Windows.Forms.ComboBox();
            this.ReCmbAccountType = new System.Windows.Forms.ComboBox();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.RedtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.RedtpBegin = new System.Windows.Forms.DateTimePicker();
            this.ReCmbDataType = new System.Windows.Forms.ComboBox();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.ReOrderList = new DevExpress.XtraGrid.GridControl();
            this.ReGvOrderList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabControl3 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.ReDetailList = new DevExpress.XtraGrid.GridControl();
            this.ReGvDetailList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tpyingshou = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl5 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl6 = new DevExpress.XtraEditors.SplitContainerControl();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.cmdVerification1 = new System.Windows.Forms.ComboBox();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.dtpBeginDate = new System.Windows.Forms.DateTimePicker();
            this.DateTypetcmb = new System.Windows.Forms.ComboBox();
            this.btnOrderSearch = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.txtKey = new DevExpress.XtraEditors.TextEdit();
            this.txtOutNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabControl4 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.gcReceivableList = new DevExpress.XtraGrid.GridControl();
            this.gvReceivableList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnItemSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemAccount = new DevExpress.XtraBars.BarButtonItem();
            this.barManager2 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.btnkSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnkShBill = new DevExpress.XtraBars.BarButtonItem();
            this.barManager3 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteOrder = new DevExpress.XtraBars.BarButtonItem();

            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tpjizhang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuyID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutOrderNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDisplayCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeginNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOrderList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOrderList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailList)).BeginInit();
            this.tptuikuandan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).BeginInit();
            this.splitContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RetxtCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDelivery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReOrderList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReGvOrderList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl3)).BeginInit();
            this.xtraTabControl3.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReDetailList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReGvDetailList)).BeginInit();
            this.tpyingshou.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl5)).BeginInit();
            this.splitContainerControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl6)).BeginInit();
            this.splitContainerControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl4)).BeginInit();
            this.xtraTabControl4.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcReceivableList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceivableList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager3)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tpjizhang;
            this.xtraTabControl1.Size = new System.Drawing.Size(1074, 616);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpjizhang,
            this.tptuikuandan,
            this.tpyingshou});
            // 
            // tpjizhang
            // 
            this.tpjizhang.Controls.Add(this.splitContainerControl2);
            this.tpjizhang.Name = "tpjizhang";
            this.tpjizhang.Size = new System.Drawing.Size(1068, 589);
            this.tpjizhang.Text = "记账";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.splitContainerControl1);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.xtraTabControl2);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1068, 589);
            this.splitContainerControl2.SplitterPosition = 202;
            this.splitContainerControl2.TabIndex = 9;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbVerificationType);
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbDelivery);
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbShopList);
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbDistributor);
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbStorage);
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbAccountType);
            this.splitContainerControl1.Panel1.Controls.Add(this.dtpEnd);
            this.splitContainerControl1.Panel1.Controls.Add(this.dtpBegin);
            this.splitContainerControl1.Panel1.Controls.Add(this.cmbDateType);
            this.splitContainerControl1.Panel1.Controls.Add(this.btnSearch);
            this.splitContainerControl1.Panel1.Controls.Add(this.txtOrderNum);
            this.splitContainerControl1.Panel1.Controls.Add(this.txtBuyID);
            this.splitContainerControl1.Panel1.Controls.Add(this.txtOutOrderNum);
            this.splitContainerControl1.Panel1.Controls.Add(this.txtEndNum);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl4);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl9);
            this.splitContainerControl1.Panel1.Controls.Add(this.lblDistribution);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl3);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl2);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl5);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl15);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl14);
            this.splitContainerControl1.Panel1.Controls.Add(this.txtDisplayCount);
            this.splitContainerControl1.Panel1.Controls.Add(this.txtBeginNum);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl13);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl8);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl7);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl6);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl16);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.lblDateType);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.gcOrderList);
            this.splitContainerControl1.Panel2.Controls.Add(this.barDockControlLeft);
            this.splitContainerControl1.Panel2.Controls.Add(this.barDockControlRight);
            this.splitContainerControl1.Panel2.Controls.Add(this.barDockControlBottom);
            this.splitContainerControl1.Panel2.Controls.Add(this.barDockControlTop);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1068, 382);
            this.splitContainerControl1.SplitterPosition = 98;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // cmbVerificationType
            // 
            this.cmbVerificationType.FormattingEnabled = true;
            this.cmbVerificationType.Location = new System.Drawing.Point(832, 39);
            this.cmbVerificationType.Name = "cmbVerificationType";
            this.cmbVerificationType.Size = new System.Drawing.Size(121, 22);
            this.cmbVerificationType.TabIndex = 57;
            this.cmbVerificationType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbDelivery
            // 
            this.cmbDelivery.FormattingEnabled = true;
            this.cmbDelivery.Location = new System.Drawing.Point(252, 66);
            this.cmbDelivery.Name = "cmbDelivery";
            this.cmbDelivery.Size = new System.Drawing.Size(121, 22);
            this.cmbDelivery.TabIndex = 61;
            this.cmbDelivery.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(650, 65);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 65;
            this.cmbShopList.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbDistributor
            // 
            this.cmbDistributor.FormattingEnabled = true;
            this.cmbDistributor.Location = new System.Drawing.Point(832, 66);
            this.cmbDistributor.Name = "cmbDistributor";
            this.cmbDistributor.Size = new System.Drawing.Size(121, 22);
            this.cmbDistributor.TabIndex = 58;
            this.cmbDistributor.Visible = false;
            this.cmbDistributor.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbStorage
            // 
            this.cmbStorage.FormattingEnabled = true;
            this.cmbStorage.Location = new System.Drawing.Point(650, 38);
            this.cmbStorage.Name = "cmbStorage";
            this.cmbStorage.Size = new System.Drawing.Size(121, 22);
            this.cmbStorage.TabIndex = 56;
            this.cmbStorage.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbAccountType
            // 
            this.cmbAccountType.FormattingEnabled = true;
            this.cmbAccountType.Location = new System.Drawing.Point(650, 12);
            this.cmbAccountType.Name = "cmbAccountType";
            this.cmbAccountType.Size = new System.Drawing.Size(121, 22);
            this.cmbAccountType.TabIndex = 55;
            this.cmbAccountType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(252, 37);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(121, 22);
            this.dtpEnd.TabIndex = 51;
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(252, 9);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(121, 22);
            this.dtpBegin.TabIndex = 49;
            // 
            // cmbDateType
            // 
            this.cmbDateType.FormattingEnabled = true;
            this.cmbDateType.Location = new System.Drawing.Point(67, 9);
            this.cmbDateType.Name = "cmbDateType";
            this.cmbDateType.Size = new System.Drawing.Size(121, 22);
            this.cmbDateType.TabIndex = 47;
            this.cmbDateType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(959, 67);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 20);
            this.btnSearch.TabIndex = 66;
            this.btnSearch.Text = "查询";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtOrderNum
            // 
            this.txtOrderNum.Location = new System.Drawing.Point(66, 66);
            this.txtOrderNum.Name = "txtOrderNum";
            this.txtOrderNum.Size = new System.Drawing.Size(121, 21);
            this.txtOrderNum.TabIndex = 60;
            // 
            // txtBuyID
            // 
            this.txtBuyID.Location = new System.Drawing.Point(66, 36);
            this.txtBuyID.Name = "txtBuyID";
            this.txtBuyID.Size = new System.Drawing.Size(121, 21);
            this.txtBuyID.TabIndex = 59;
            // 
            // txtOutOrderNum
            // 
            this.txtOutOrderNum.Location = new System.Drawing.Point(465, 66);
            this.txtOutOrderNum.Name = "txtOutOrderNum";
            this.txtOutOrderNum.Size = new System.Drawing.Size(121, 21);
            this.txtOutOrderNum.TabIndex = 63;
            // 
            // txtEndNum
            // 
            this.txtEndNum.Location = new System.Drawing.Point(465, 40);
            this.txtEndNum.Name = "txtEndNum";
            this.txtEndNum.Size = new System.Drawing.Size(121, 21);
            this.txtEndNum.TabIndex = 54;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(196, 68);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 67;
            this.labelControl4.Text = "快递公司";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(594, 67);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 72;
            this.labelControl9.Text = "店铺";
            // 
            // lblDistribution
            // 
            this.lblDistribution.Location = new System.Drawing.Point(776, 68);
            this.lblDistribution.Name = "lblDistribution";
            this.lblDistribution.Size = new System.Drawing.Size(36, 14);
            this.lblDistribution.TabIndex = 71;
            this.lblDistribution.Text = "分销商";
            this.lblDistribution.Visible = false;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 69);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 70;
            this.labelControl3.Text = "订单编号";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(594, 40);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(24, 14);
            this.labelControl2.TabIndex = 73;
            this.labelControl2.Text = "仓库";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(387, 69);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(72, 14);
            this.labelControl5.TabIndex = 76;
            this.labelControl5.Text = "外部订单编号";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(12, 39);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(36, 14);
            this.labelControl15.TabIndex = 75;
            this.labelControl15.Text = "买家ID";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(387, 43);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(72, 14);
            this.labelControl14.TabIndex = 74;
            this.labelControl14.Text = "快递结束单号";
            // 
            // txtDisplayCount
            // 
            this.txtDisplayCount.Location = new System.Drawing.Point(832, 11);
            this.txtDisplayCount.Name = "txtDisplayCount";
            this.txtDisplayCount.Size = new System.Drawing.Size(121, 21);
            this.txtDisplayCount.TabIndex = 53;
            // 
            // txtBeginNum
            // 
            this.txtBeginNum.Location = new System.Drawing.Point(465, 10);
            this.txtBeginNum.Name = "txtBeginNum";
            this.txtBeginNum.Size = new System.Drawing.Size(121, 21);
            this.txtBeginNum.TabIndex = 52;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(776, 15);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(48, 14);
            this.labelControl13.TabIndex = 68;
            this.labelControl13.Text = "显示条数";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(387, 15);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(72, 14);
            this.labelControl8.TabIndex = 69;
            this.labelControl8.Text = "快递开始单号";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(198, 41);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 64;
            this.labelControl7.Text = "结束时间";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(199, 12);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 62;
            this.labelControl6.Text = "开始时间";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(776, 41);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(48, 14);
            this.labelControl16.TabIndex = 48;
            this.labelControl16.Text = "对账状态";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(594, 14);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 50;
            this.labelControl1.Text = "记账状态";
            // 
            // lblDateType
            // 
            this.lblDateType.Location = new System.Drawing.Point(13, 12);
            this.lblDateType.Name = "lblDateType";
            this.lblDateType.Size = new System.Drawing.Size(48, 14);
            this.lblDateType.TabIndex = 46;
            this.lblDateType.Text = "日期类型";
            // 
            // gcOrderList
            // 
            this.gcOrderList.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcOrderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcOrderList.Location = new System.Drawing.Point(0, 31);
            this.gcOrderList.MainView = this.gvOrderList;
            this.gcOrderList.Name = "gcOrderList";
            this.gcOrderList.Size = new System.Drawing.Size(1068, 248);
            this.gcOrderList.TabIndex = 7;
            this.gcOrderList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOrderList});
            // 
            // gvOrderList
            // 
            this.gvOrderList.GridControl = this.gcOrderList;
            this.gvOrderList.Name = "gvOrderList";
            this.gvOrderList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvOrderList.OptionsView.ColumnAutoWidth = false;
            this.gvOrderList.OptionsView.ShowGroupPanel = false;
            this.gvOrderList.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gvOrderList_RowCellStyle);
            this.gvOrderList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvOrderList_FocusedRowChanged);
            this.gvOrderList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvOrderList_CustomDrawRowIndicator);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 248);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1068, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 248);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 279);
            this.barDockControlBottom.Size = new System.Drawing.Size(1068, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1068, 31);
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl2.Size = new System.Drawing.Size(1068, 202);
            this.xtraTabControl2.TabIndex = 0;
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gcDetailList);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1062, 175);
            this.xtraTabPage2.Text = "订单明细";
            // 
            // gcDetailList
            // 
            this.gcDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDetailList.Location = new System.Drawing.Point(0, 0);
            this.gcDetailList.MainView = this.gvDetailList;
            this.gcDetailList.Name = "gcDetailList";
            this.gcDetailList.Size = new System.Drawing.Size(1062, 175);
            this.gcDetailList.TabIndex = 8;
            this.gcDetailList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDetailList});
            // 
            // gvDetailList
            // 
            this.gvDetailList.GridControl = this.gcDetailList;
            this.gvDetailList.Name = "gvDetailList";
            this.gvDetailList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvDetailList.OptionsView.ColumnAutoWidth = false;
            this.gvDetailList.OptionsView.ShowGroupPanel = false;
            this.gvDetailList.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gvDetailList_RowCellStyle);
            this.gvDetailList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDetailList_FocusedRowChanged);
            this.gvDetailList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvDetailList_CustomDrawRowIndicator);
            // 
            // tptuikuandan
            // 
            this.tptuikuandan.Controls.Add(this.splitContainerControl3);
            this.tptuikuandan.Name = "tptuikuandan";
            this.tptuikuandan.Size = new System.Drawing.Size(1068, 589);
            this.tptuikuandan.Text = "退款单记账";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Horizontal = false;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Controls.Add(this.splitContainerControl4);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Controls.Add(this.xtraTabControl3);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(1068, 589);
            this.splitContainerControl3.SplitterPosition = 399;
            this.splitContainerControl3.TabIndex = 0;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // splitContainerControl4
            // 
            this.splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl4.Horizontal = false;
            this.splitContainerControl4.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl4.Name = "splitContainerControl4";
            this.splitContainerControl4.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitContainerControl4.Panel1.Controls.Add(this.btntkSearch);
            this.splitContainerControl4.Panel1.Controls.Add(this.ReCmbDistributor);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl31);
            this.splitContainerControl4.Panel1.Controls.Add(this.RetxtCount);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl30);
            this.splitContainerControl4.Panel1.Controls.Add(this.txtDelivery);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl29);
            this.splitContainerControl4.Panel1.Controls.Add(this.txtNum);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl28);
            this.splitContainerControl4.Panel1.Controls.Add(this.ReCmbVerificationType);
            this.splitContainerControl4.Panel1.Controls.Add(this.ReCmbShopList);
            this.splitContainerControl4.Panel1.Controls.Add(this.ReCmbStorage);
            this.splitContainerControl4.Panel1.Controls.Add(this.ReCmbAccountType);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl24);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl25);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl26);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl27);
            this.splitContainerControl4.Panel1.Controls.Add(this.RedtpEndDate);
            this.splitContainerControl4.Panel1.Controls.Add(this.RedtpBegin);
            this.splitContainerControl4.Panel1.Controls.Add(this.ReCmbDataType);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl17);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl19);
            this.splitContainerControl4.Panel1.Controls.Add(this.labelControl22);
            this.splitContainerControl4.Panel1.Text = "Panel1";
            this.splitContainerControl4.Panel2.Controls.Add(this.ReOrderList);
            this.splitContainerControl4.Panel2.Controls.Add(this.barDockControl3);
            this.splitContainerControl4.Panel2.Controls.Add(this.barDockControl4);
            this.splitContainerControl4.Panel2.Controls.Add(this.barDockControl2);
            this.splitContainerControl4.Panel2.Controls.Add(this.barDockControl1);
            this.splitContainerControl4.Panel2.Text = "Panel2";
            this.splitContainerControl4.Size = new System.Drawing.Size(1068, 399);
            this.splitContainerControl4.TabIndex = 0;
            this.splitContainerControl4.Text = "splitContainerControl4";
            // 
            // btntkSearch
            // 
            this.btntkSearch.Location = new System.Drawing.Point(649, 70);
            this.btntkSearch.Name = "btntkSearch";
            this.btntkSearch.Size = new System.Drawing.Size(75, 20);
            this.btntkSearch.TabIndex = 83;
            this.btntkSearch.Text = "查询";
            this.btntkSearch.Click += new System.EventHandler(this.btntkSearch_Click);
            // 
            // ReCmbDistributor
            // 
            this.ReCmbDistributor.FormattingEnabled = true;
            this.ReCmbDistributor.Location = new System.Drawing.Point(442, 66);
            this.ReCmbDistributor.Name = "ReCmbDistributor";
            this.ReCmbDistributor.Size = new System.Drawing.Size(121, 22);
            this.ReCmbDistributor.TabIndex = 81;
            this.ReCmbDistributor.Visible = false;
            // 
            // labelControl31
            // 
            this.labelControl31.Location = new System.Drawing.Point(386, 68);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(36, 14);
            this.labelControl31.TabIndex = 82;
            this.labelControl31.Text = "分销商";
            this.labelControl31.Visible = false;
            // 
            // RetxtCount
            // 
            this.RetxtCount.Location = new System.Drawing.Point(648, 8);
            this.RetxtCount.Name = "RetxtCount";
            this.RetxtCount.Size = new System.Drawing.Size(121, 21);
            this.RetxtCount.TabIndex = 79;
            // 
            // labelControl30
            // 
            this.labelControl30.Location = new System.Drawing.Point(592, 12);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(48, 14);
            this.labelControl30.TabIndex = 80;
            this.labelControl30.Text = "显示条数";
            // 
            // txtDelivery
            // 
            this.txtDelivery.Location = new System.Drawing.Point(649, 37);
            this.txtDelivery.Name = "txtDelivery";
            this.txtDelivery.Size = new System.Drawing.Size(121, 21);
            this.txtDelivery.TabIndex = 77;
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(571, 42);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(72, 14);
            this.labelControl29.TabIndex = 78;
            this.labelControl29.Text = "退回快递单号";
            // 
            // txtNum
            // 
            this.txtNum.Location = new System.Drawing.Point(73, 36);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(121, 21);
            this.txtNum.TabIndex = 75;
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(19, 39);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(48, 14);
            this.labelControl28.TabIndex = 76;
            this.labelControl28.Text = "外部单号";
            // 
            // ReCmbVerificationType
            // 
            this.ReCmbVerificationType.FormattingEnabled = true;
            this.ReCmbVerificationType.Location = new System.Drawing.Point(257, 66);
            this.ReCmbVerificationType.Name = "ReCmbVerificationType";
            this.ReCmbVerificationType.Size = new System.Drawing.Size(121, 22);
            this.ReCmbVerificationType.TabIndex = 71;
            // 
            // ReCmbShopList
            // 
            this.ReCmbShopList.FormattingEnabled = true;
            this.ReCmbShopList.Location = new System.Drawing.Point(258, 35);
            this.ReCmbShopList.Name = "ReCmbShopList";
            this.ReCmbShopList.Size = new System.Drawing.Size(121, 22);
            this.ReCmbShopList.TabIndex = 72;
            // 
            // ReCmbStorage
            // 
            this.ReCmbStorage.FormattingEnabled = true;
            this.ReCmbStorage.Location = new System.Drawing.Point(444, 34);
            this.ReCmbStorage.Name = "ReCmbStorage";
            this.ReCmbStorage.Size = new System.Drawing.Size(121, 22);
            this.ReCmbStorage.TabIndex = 70;
            // 
            // ReCmbAccountType
            // 
            this.ReCmbAccountType.FormattingEnabled = true;
            this.ReCmbAccountType.Location = new System.Drawing.Point(70, 67);
            this.ReCmbAccountType.Name = "ReCmbAccountType";
            this.ReCmbAccountType.Size = new System.Drawing.Size(121, 22);
            this.ReCmbAccountType.TabIndex = 69;
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(202, 37);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(24, 14);
            this.labelControl24.TabIndex = 73;
            this.labelControl24.Text = "店铺";
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(388, 36);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(24, 14);
            this.labelControl25.TabIndex = 74;
            this.labelControl25.Text = "仓库";
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(201, 68);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(48, 14);
            this.labelControl26.TabIndex = 67;
            this.labelControl26.Text = "对账状态";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(14, 69);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(48, 14);
            this.labelControl27.TabIndex = 68;
            this.labelControl27.Text = "记账状态";
            // 
            // RedtpEndDate
            // 
            this.RedtpEndDate.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.RedtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.RedtpEndDate.Location = new System.Drawing.Point(446, 6);
            this.RedtpEndDate.Name = "RedtpEndDate";
            this.RedtpEndDate.Size = new System.Drawing.Size(121, 22);
            this.RedtpEndDate.TabIndex = 63;
            // 
            // RedtpBegin
            // 
            this.RedtpBegin.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.RedtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.RedtpBegin.Location = new System.Drawing.Point(257, 6);
            this.RedtpBegin.Name = "RedtpBegin";
            this.RedtpBegin.Size = new System.Drawing.Size(121, 22);
            this.RedtpBegin.TabIndex = 64;
            // 
            // ReCmbDataType
            // 
            this.ReCmbDataType.FormattingEnabled = true;
            this.ReCmbDataType.Location = new System.Drawing.Point(72, 6);
            this.ReCmbDataType.Name = "ReCmbDataType";
            this.ReCmbDataType.Size = new System.Drawing.Size(121, 22);
            this.ReCmbDataType.TabIndex = 62;
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(392, 12);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(48, 14);
            this.labelControl17.TabIndex = 66;
            this.labelControl17.Text = "结束时间";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(204, 9);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(48, 14);
            this.labelControl19.TabIndex = 65;
            this.labelControl19.Text = "开始时间";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(18, 9);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(48, 14);
            this.labelControl22.TabIndex = 61;
            this.labelControl22.Text = "日期类型";
            // 
            // ReOrderList
            // 
            this.ReOrderList.Cursor = System.Windows.Forms.Cursors.Default;
            this.ReOrderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReOrderList.Location = new System.Drawing.Point(0, 31);
            this.ReOrderList.MainView = this.ReGvOrderList;
            this.ReOrderList.Name = "ReOrderList";
            this.ReOrderList.Size = new System.Drawing.Size(1068, 263);
            this.ReOrderList.TabIndex = 8;
            this.ReOrderList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ReGvOrderList});
            // 
            // ReGvOrderList
            // 
            this.ReGvOrderList.GridControl = this.ReOrderList;
            this.ReGvOrderList.Name = "ReGvOrderList";
            this.ReGvOrderList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.ReGvOrderList.OptionsView.ColumnAutoWidth = false;
            this.ReGvOrderList.OptionsView.ShowGroupPanel = false;
            this.ReGvOrderList.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.ReGvOrderList_RowCellStyle);
            this.ReGvOrderList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ReGvOrderList_FocusedRowChanged);
            this.ReGvOrderList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.ReGvOrderList_CustomDrawRowIndicator);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 31);
            this.barDockControl3.Size = new System.Drawing.Size(0, 263);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(1068, 31);
            this.barDockControl4.Size = new System.Drawing.Size(0, 263);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 294);
            this.barDockControl2.Size = new System.Drawing.Size(1068, 0);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(1068, 31);
            // 
            // xtraTabControl3
            // 
            this.xtraTabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl3.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl3.Name = "xtraTabControl3";
            this.xtraTabControl3.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl3.Size = new System.Drawing.Size(1068, 185);
            this.xtraTabControl3.TabIndex = 0;
            this.xtraTabControl3.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.ReDetailList);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1062, 158);
            this.xtraTabPage1.Text = "退款单明细";
            // 
            // ReDetailList
            // 
            this.ReDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReDetailList.Location = new System.Drawing.Point(0, 0);
            this.ReDetailList.MainView = this.ReGvDetailList;
            this.ReDetailList.Name = "ReDetailList";
            this.ReDetailList.Size = new System.Drawing.Size(1062, 158);
            this.ReDetailList.TabIndex = 8;
            this.ReDetailList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ReGvDetailList});
            // 
            // ReGvDetailList
            // 
            this.ReGvDetailList.GridControl = this.ReDetailList;
            this.ReGvDetailList.Name = "ReGvDetailList";
            this.ReGvDetailList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.ReGvDetailList.OptionsView.ColumnAutoWidth = false;
            this.ReGvDetailList.OptionsView.ShowGroupPanel = false;
            this.ReGvDetailList.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.ReGvDetailList_RowCellStyle);
            this.ReGvDetailList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.ReGvDetailList_CustomDrawRowIndicator);
            // 
            // tpyingshou
            // 
            this.tpyingshou.Controls.Add(this.splitContainerControl5);
            this.tpyingshou.Name = "tpyingshou";
            this.tpyingshou.Size = new System.Drawing.Size(1068, 589);
            this.tpyingshou.Text = "应收单";
            // 
            // splitContainerControl5
            // 
            this.splitContainerControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl5.Horizontal = false;
            this.splitContainerControl5.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl5.Name = "splitContainerControl5";
            this.splitContainerControl5.Panel1.Controls.Add(this.splitContainerControl6);
            this.splitContainerControl5.Panel1.Text = "Panel1";
            this.splitContainerControl5.Panel2.Controls.Add(this.xtraTabControl4);
            this.splitContainerControl5.Panel2.Text = "Panel2";
            this.splitContainerControl5.Size = new System.Drawing.Size(1068, 589);
            this.splitContainerControl5.SplitterPosition = 338;
            this.splitContainerControl5.TabIndex = 0;
            this.splitContainerControl5.Text = "splitContainerControl5";
            // 
            // splitContainerControl6
            // 
            this.splitContainerControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl6.Horizontal = false;
            this.splitContainerControl6.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl6.Name = "splitContainerControl6";
            this.splitContainerControl6.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.splitContainerControl6.Panel1.Controls.Add(this.comboBox1);
            this.splitContainerControl6.Panel1.Controls.Add(this.cmdVerification1);
            this.splitContainerControl6.Panel1.Controls.Add(this.dtpEndDate);
            this.splitContainerControl6.Panel1.Controls.Add(this.dtpBeginDate);
            this.splitContainerControl6.Panel1.Controls.Add(this.DateTypetcmb);
            this.splitContainerControl6.Panel1.Controls.Add(this.btnOrderSearch);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl11);
            this.splitContainerControl6.Panel1.Controls.Add(this.txtKey);
            this.splitContainerControl6.Panel1.Controls.Add(this.txtOutNum);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl10);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl12);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl18);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl20);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl21);
            this.splitContainerControl6.Panel1.Controls.Add(this.labelControl23);
            this.splitContainerControl6.Panel1.Text = "Panel1";
            this.splitContainerControl6.Panel2.Controls.Add(this.gridControl1);
            this.splitContainerControl6.Panel2.Controls.Add(this.barDockControl7);
            this.splitContainerControl6.Panel2.Controls.Add(this.barDockControl8);
            this.splitContainerControl6.Panel2.Controls.Add(this.barDockControl6);
            this.splitContainerControl6.Panel2.Controls.Add(this.barDockControl5);
            this.splitContainerControl6.Panel2.Text = "Panel2";
            this.splitContainerControl6.Size = new System.Drawing.Size(1068, 338);
            this.splitContainerControl6.SplitterPosition = 69;
            this.splitContainerControl6.TabIndex = 0;
            this.splitContainerControl6.Text = "splitContainerControl6";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "店铺",
            "订单编号",
            "库房",
            "快递公司",
            "快递单号"});
            this.comboBox1.Location = new System.Drawing.Point(260, 34);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 22);
            this.comboBox1.TabIndex = 94;
            // 
            // cmdVerification1
            // 
            this.cmdVerification1.FormattingEnabled = true;
            this.cmdVerification1.Items.AddRange(new object[] {
            "全部",
            "已核销",
            "未核销",
            "部分核销"});
            this.cmdVerification1.Location = new System.Drawing.Point(630, 5);
            this.cmdVerification1.Name = "cmdVerification1";
            this.cmdVerification1.Size = new System.Drawing.Size(121, 22);
            this.cmdVerification1.TabIndex = 95;
            this.cmdVerification1.Text = "全部";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndDate.Location = new System.Drawing.Point(445, 7);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(121, 22);
            this.dtpEndDate.TabIndex = 93;
            // 
            // dtpBeginDate
            // 
            this.dtpBeginDate.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpBeginDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBeginDate.Location = new System.Drawing.Point(260, 7);
            this.dtpBeginDate.Name = "dtpBeginDate";
            this.dtpBeginDate.Size = new System.Drawing.Size(121, 22);
            this.dtpBeginDate.TabIndex = 92;
            // 
            // DateTypetcmb
            // 
            this.DateTypetcmb.FormattingEnabled = true;
            this.DateTypetcmb.Items.AddRange(new object[] {
            "记账日期",
            "核销日期"});
            this.DateTypetcmb.Location = new System.Drawing.Point(69, 7);
            this.DateTypetcmb.Name = "DateTypetcmb";
            this.DateTypetcmb.Size = new System.Drawing.Size(121, 22);
            this.DateTypetcmb.TabIndex = 91;
            this.DateTypetcmb.Text = "记账日期";
            // 
            // btnOrderSearch
            // 
            this.btnOrderSearch.Location = new System.Drawing.Point(630, 35);
            this.btnOrderSearch.Name = "btnOrderSearch";
            this.btnOrderSearch.Size = new System.Drawing.Size(75, 20);
            this.btnOrderSearch.TabIndex = 100;
            this.btnOrderSearch.Text = "查询";
            this.btnOrderSearch.Click += new System.EventHandler(this.btnOrderSearch_Click);
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(195, 37);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(60, 14);
            this.labelControl11.TabIndex = 101;
            this.labelControl11.Text = "关键字类型";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(445, 34);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(121, 21);
            this.txtKey.TabIndex = 98;
            // 
            // txtOutNum
            // 
            this.txtOutNum.Location = new System.Drawing.Point(69, 35);
            this.txtOutNum.Name = "txtOutNum";
            this.txtOutNum.Size = new System.Drawing.Size(121, 21);
            this.txtOutNum.TabIndex = 97;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(574, 7);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(48, 14);
            this.labelControl10.TabIndex = 102;
            this.labelControl10.Text = "对账状态";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(391, 36);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(36, 14);
            this.labelControl12.TabIndex = 103;
            this.labelControl12.Text = "关键字";
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(15, 37);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(48, 14);
            this.labelControl18.TabIndex = 104;
            this.labelControl18.Text = "外部单号";
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(391, 11);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(48, 14);
            this.labelControl20.TabIndex = 99;
            this.labelControl20.Text = "结束时间";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(207, 10);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(48, 14);
            this.labelControl21.TabIndex = 96;
            this.labelControl21.Text = "开始时间";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(15, 10);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(48, 14);
            this.labelControl23.TabIndex = 90;
            this.labelControl23.Text = "日期类型";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 31);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(1068, 233);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl7.Location = new System.Drawing.Point(0, 31);
            this.barDockControl7.Size = new System.Drawing.Size(0, 233);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl8.Location = new System.Drawing.Point(1068, 31);
            this.barDockControl8.Size = new System.Drawing.Size(0, 233);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl6.Location = new System.Drawing.Point(0, 264);
            this.barDockControl6.Size = new System.Drawing.Size(1068, 0);
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl5.Location = new System.Drawing.Point(0, 0);
            this.barDockControl5.Size = new System.Drawing.Size(1068, 31);
            // 
            // xtraTabControl4
            // 
            this.xtraTabControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl4.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl4.Name = "xtraTabControl4";
            this.xtraTabControl4.SelectedTabPage = this.xtraTabPage3;
            this.xtraTabControl4.Size = new System.Drawing.Size(1068, 246);
            this.xtraTabControl4.TabIndex = 0;
            this.xtraTabControl4.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage3});
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.gcReceivableList);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(1062, 219);
            this.xtraTabPage3.Text = "应收单明细";
            // 
            // gcReceivableList
            // 
            this.gcReceivableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcReceivableList.Location = new System.Drawing.Point(0, 0);
            this.gcReceivableList.MainView = this.gvReceivableList;
            this.gcReceivableList.Name = "gcReceivableList";
            this.gcReceivableList.Size = new System.Drawing.Size(1062, 219);
            this.gcReceivableList.TabIndex = 1;
            this.gcReceivableList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvReceivableList});
            // 
            // gvReceivableList
            // 
            this.gvReceivableList.GridControl = this.gcReceivableList;
            this.gvReceivableList.Name = "gvReceivableList";
            this.gvReceivableList.OptionsView.ColumnAutoWidth = false;
            this.gvReceivableList.OptionsView.ShowGroupPanel = false;
            this.gvReceivableList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvReceivableList_CustomDrawRowIndicator);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this.splitContainerControl1.Panel2;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnItemSelectAll,
            this.btnItemAccount});
            this.barManager1.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemAccount)});
            this.bar1.Text = "Tools";
            // 
            // btnItemSelectAll
            // 
            this.btnItemSelectAll.Caption = "全选";
            this.btnItemSelectAll.Glyph = global::BravaRio.Properties.Resources.对号;
            this.btnItemSelectAll.Id = 0;
            this.btnItemSelectAll.Name = "btnItemSelectAll";
            this.btnItemSelectAll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemSelectAll_ItemClick);
            // 
            // btnItemAccount
            // 
            this.btnItemAccount.Caption = "应收记账";
            this.btnItemAccount.Glyph = global::BravaRio.Properties.Resources.修改对象;
            this.btnItemAccount.Id = 1;
            this.btnItemAccount.Name = "btnItemAccount";
            this.btnItemAccount.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemAccount.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemAccount_ItemClick);
            // 
            // barManager2
            // 
            this.barManager2.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager2.DockControls.Add(this.barDockControl1);
            this.barManager2.DockControls.Add(this.barDockControl2);
            this.barManager2.DockControls.Add(this.barDockControl3);
            this.barManager2.DockControls.Add(this.barDockControl4);
            this.barManager2.Form = this.splitContainerControl4.Panel2;
            this.barManager2.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnkSelectAll,
            this.btnkShBill});
            this.barManager2.MaxItemId = 2;
            // 
            // bar2
            // 
            this.bar2.BarName = "Tools";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnkSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnkShBill)});
            this.bar2.Text = "Tools";
            // 
            // btnkSelectAll
            // 
            this.btnkSelectAll.Caption = "全选";
            this.btnkSelectAll.Glyph = global::BravaRio.Properties.Resources.对号;
            this.btnkSelectAll.Id = 0;
            this.btnkSelectAll.Name = "btnkSelectAll";
            this.btnkSelectAll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnkSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnkSelectAll_ItemClick);
            // 
            // btnkShBill
            // 
            this.btnkShBill.Caption = "应收记账";
            this.btnkShBill.Glyph = global::BravaRio.Properties.Resources.对号;
            this.btnkShBill.Id = 1;
            this.btnkShBill.Name = "btnkShBill";
            this.btnkShBill.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnkShBill.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnkShBill_ItemClick);
            // 
            // barManager3
            // 
            this.barManager3.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager3.DockControls.Add(this.barDockControl5);
            this.barManager3.DockControls.Add(this.barDockControl6);
            this.barManager3.DockControls.Add(this.barDockControl7);
            this.barManager3.DockControls.Add(this.barDockControl8);
            this.barManager3.Form = this.splitContainerControl6.Panel2;
            this.barManager3.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem5,
            this.btnDeleteOrder});
            this.barManager3.MaxItemId = 2;
            // 
            // bar3
            // 
            this.bar3.BarName = "Tools";
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDeleteOrder)});
            this.bar3.Text = "Tools";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "全选";
            this.barButtonItem5.Glyph = global::BravaRio.Properties.Resources.对号;
            this.barButtonItem5.Id = 0;
            this.barButtonItem5.Name = "barButtonItem5";
            this.barButtonItem5.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick);
            // 
            // btnDeleteOrder
            // 
            this.btnDeleteOrder.Caption = "删除应收单";
            this.btnDeleteOrder.Glyph = global::BravaRio.Properties.Resources.删除对象;
            this.btnDeleteOrder.Id = 1;
            this.btnDeleteOrder.Name = "btnDeleteOrder";
            this.btnDeleteOrder.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDeleteOrder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteOrder_ItemClick);
            // 
            // FrmAccounting1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1074, 616);
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "FrmAccounting1";
            this.Text = "FrmAccounting1";

            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tpjizhang.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuyID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutOrderNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDisplayCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeginNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOrderList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOrderList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailList)).EndInit();
            this.tptuikuandan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).EndInit();
            this.splitContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReOrderList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReGvOrderList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RetxtCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDelivery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl3)).EndInit();
            this.xtraTabControl3.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReDetailList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReGvDetailList)).EndInit();
            this.tpyingshou.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl5)).EndInit();
            this.splitContainerControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl6)).EndInit();
            this.splitContainerControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl4)).EndInit();
            this.xtraTabControl4.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcReceivableList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceivableList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Root tab control filling the form. Its pages are tpjizhang, tptuikuandan and tpyingshou
        /// in that order, and ControlInitial can rename all three.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tpjizhang;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// Order-tab filter combo; MenuListLoad binds it and SearchOrderList reads its
        /// SelectedValue.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbVerificationType;
        private System.Windows.Forms.ComboBox cmbDelivery;
        private System.Windows.Forms.ComboBox cmbShopList;
        /// <summary>
        /// Starts hidden in the designer together with lblDistribution; only ControlInitial shows
        /// them, in distribution mode.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDistributor;
        private System.Windows.Forms.ComboBox cmbStorage;
        private System.Windows.Forms.ComboBox cmbAccountType;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.DateTimePicker dtpBegin;
        private System.Windows.Forms.ComboBox cmbDateType;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.TextEdit txtOrderNum;
        private DevExpress.XtraEditors.TextEdit txtBuyID;
        private DevExpress.XtraEditors.TextEdit txtOutOrderNum;
        private DevExpress.XtraEditors.TextEdit txtEndNum;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl lblDistribution;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        /// <summary>
        /// Display-count box; SearchOrderList checks only its text length before sending it as
        /// DisplayCount.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtDisplayCount;
        private DevExpress.XtraEditors.TextEdit txtBeginNum;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblDateType;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        /// <summary>
        /// Hosts bar1 with the select-all and booking buttons, docked into
        /// splitContainerControl1.Panel2 above gcOrderList.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        /// <summary>
        /// Order master grid; focus changes in its view gvOrderList fill gcDetailList.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcOrderList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOrderList;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraGrid.GridControl gcDetailList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetailList;
        private DevExpress.XtraBars.BarButtonItem btnItemSelectAll;
        private DevExpress.XtraBars.BarButtonItem btnItemAccount;

        /// <summary>
        /// Refund page; its controls mirror the order page with Re prefixes, plus txtNum and
        /// txtDelivery for the outer and return numbers.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage tptuikuandan;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl4;
        private DevExpress.XtraEditors.SimpleButton btntkSearch;
        /// <summary>
        /// Hidden in the designer along with labelControl31 until ControlInitial shows both for
        /// distribution.
        /// </summary>
        private System.Windows.Forms.ComboBox ReCmbDistributor;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.TextEdit RetxtCount;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.TextEdit txtDelivery;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.TextEdit txtNum;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private System.Windows.Forms.ComboBox ReCmbVerificationType;
        private System.Windows.Forms.ComboBox ReCmbShopList;
        private System.Windows.Forms.ComboBox ReCmbStorage;
        private System.Windows.Forms.ComboBox ReCmbAccountType;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private System.Windows.Forms.DateTimePicker RedtpEndDate;
        private System.Windows.Forms.DateTimePicker RedtpBegin;
        private System.Windows.Forms.ComboBox ReCmbDataType;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        /// <summary>
        /// Hosts bar2, with btnkSelectAll and btnkShBill, in splitContainerControl4.Panel2.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager2;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraGrid.GridControl ReOrderList;
        private DevExpress.XtraGrid.Views.Grid.GridView ReGvOrderList;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraGrid.GridControl ReDetailList;
        private DevExpress.XtraGrid.Views.Grid.GridView ReGvDetailList;
        private DevExpress.XtraTab.XtraTabPage tpyingshou;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl5;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl6;
        /// <summary>
        /// Key-type combo for receivables; MenuListLoad gives it table 9 as its DataSource in place
        /// of the designer items.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        /// <summary>
        /// Receivable verification combo; it shares table 3 with the order and refund verification
        /// combos.
        /// </summary>
        private System.Windows.Forms.ComboBox cmdVerification1;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.DateTimePicker dtpBeginDate;
        private System.Windows.Forms.ComboBox DateTypetcmb;
        private DevExpress.XtraEditors.SimpleButton btnOrderSearch;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.TextEdit txtKey;
        private DevExpress.XtraEditors.TextEdit txtOutNum;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        /// <summary>
        /// Hosts bar3, with barButtonItem5 and btnDeleteOrder, in splitContainerControl6.Panel2.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager3;
        private DevExpress.XtraBars.Bar bar3;
        /// <summary>
        /// Receivable master grid; gridView1 keeps 选择 editable and fills gcReceivableList when its
        /// focus moves.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl gcReceivableList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceivableList;
        private DevExpress.XtraBars.BarButtonItem btnkSelectAll;
        private DevExpress.XtraBars.BarButtonItem btnkShBill;

        /// <summary>
        /// Select-all button on the receivable tab; SearchAccountList resets its caption after each
        /// search.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        /// <summary>
        /// Bound to btnDeleteOrder_ItemClick, which sends the checked receivables that are still
        /// 未对账 to DeleteAccount.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDeleteOrder;

    }
}
