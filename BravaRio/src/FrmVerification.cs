/*
 * Lets the user search verification (核销) records, view the receivables and vouchers behind the
 * focused record, and delete checked records. The constructor fills the filter combo boxes and
 * their saved defaults from one server data set. ControlInitial then sets the window title and
 * shows one mode-specific filter based on OpeType. Search and delete both work out the buyer type
 * from that title text, so any title other than the two checked strings is sent as retail.
 * Focusing a row in the verification grid loads its detail into the two tab grids below.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using BravaRio.Common;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using BravaRio.Server.BLL;

namespace BravaRio
{
    public partial class FrmVerification : FrmBase
    {
        /// <summary>
        /// InitializeComponent must run before MenuListLoad, because MenuListLoad binds and selects
        /// values on the combo boxes that it creates.
        /// </summary>
        public FrmVerification()
        {
            InitializeComponent();
            MenuListLoad();
            MyHelper.SetFormICO(this);
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        public void ControlInitial()
        {
            // Only one of the three modes' extra filters is made visible; the distribution and
            // cash-on-delivery filters are moved into the buyer-ID slot, which stays hidden in
            // those modes.
            if (OpeType.Equals(Common.Common.BillType.retail))
            {
                this.Text = "零售核销单";
                lblBuyID.Visible = true;
                txtBuyID.Visible = true;
            }
            else if (OpeType.Equals(Common.Common.BillType.distribution))
            {
                this.Text = "分销核销单";
                lblDistribution.Visible = true;
                cmbDistributor.Visible = true;

                lblDistribution.Location = lblBuyID.Location;
                cmbDistributor.Location = txtBuyID.Location;
            }
            else if (OpeType.Equals(Common.Common.BillType.cashondelivery))
            {
                this.Text = "货到付款核销单";
                lblDelivery.Visible = true;
                cmbDelivery.Visible = true;

                lblDelivery.Location = lblBuyID.Location;
                cmbDelivery.Location = txtBuyID.Location;

            }
        }
        /// <summary>
        /// 菜单列表
        /// </summary>
        public void MenuListLoad()
        {
            // The menu data set is read by table position: tables 1 to 4 feed the date type, shop,
            // distributor and delivery lists, and the first row of table 5 holds default
            // selections. Table 0 is not used here.
            DataSet setMenu = new DataSet();
            SystemShowServerBLL I0803DAL = new SystemShowServerBLL();
            setMenu = I0803DAL.SelectMenuListVer();

            // An empty Err means the server call succeeded; otherwise the error text is shown and
            // no list is bound.
            if (string.IsNullOrEmpty(I0803DAL.Err))
            {
                if (setMenu.Tables.Count > 1)
                {
                    cmbDateType.DataSource = setMenu.Tables[1];
                    cmbDateType.DisplayMember = "objjc";
                    cmbDateType.ValueMember = "objname";
                }

                if (setMenu.Tables.Count > 2)
                {
                    cmbShopList.DataSource = setMenu.Tables[2];
                    cmbShopList.DisplayMember = "objjc";
                    cmbShopList.ValueMember = "objname";
                }

                if (setMenu.Tables.Count > 3)
                {
                    cmbDistributor.DataSource = setMenu.Tables[3];
                    cmbDistributor.DisplayMember = "objjc";
                    cmbDistributor.ValueMember = "objname";
                }

                if (setMenu.Tables.Count > 4)
                {
                    cmbDelivery.DataSource = setMenu.Tables[4];
                    cmbDelivery.DisplayMember = "objjc";
                    cmbDelivery.ValueMember = "objname";
                }

                // Each index is bound only when the set is long enough: with 4 tables, table 4 and
                // the defaults in table 5 are skipped, so cmbDelivery gets no data source.
                if (setMenu.Tables.Count > 5)
                {
                    if (setMenu.Tables[5].Rows.Count > 0)
                    {
                        // Each default is applied only if its column exists, and SelectedValue is
                        // matched against the objname values bound above.
                        if (setMenu.Tables[5].Columns.Contains("日期类型"))
                        {
                            cmbDateType.SelectedValue = setMenu.Tables[5].Rows[0]["日期类型"].ToString();
                        }
                        if (setMenu.Tables[5].Columns.Contains("开始时间"))
                        {
                            dtpBegin.Text = setMenu.Tables[5].Rows[0]["开始时间"].ToString();
                        }
                        if (setMenu.Tables[5].Columns.Contains("结束时间"))
                        {
                            dtpEnd.Text = setMenu.Tables[5].Rows[0]["结束时间"].ToString();
                        }
                        if (setMenu.Tables[5].Columns.Contains("店铺"))
                        {
                            cmbShopList.SelectedValue = setMenu.Tables[5].Rows[0]["店铺"].ToString();
                        }
                        if (setMenu.Tables[5].Columns.Contains("快递公司"))
                        {
                            cmbDelivery.SelectedValue = setMenu.Tables[5].Rows[0]["快递公司"].ToString();
                        }
                        if (setMenu.Tables[5].Columns.Contains("分销商"))
                        {
                            cmbDistributor.SelectedValue = setMenu.Tables[5].Rows[0]["分销商"].ToString();
                        }
                    }
                }
            }
            else
            {
                MyHelper.ShowMessage("提示", I0803DAL.Err, "提示");
            }
        }

        /// <summary>
        /// 搜索方法
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string strBuyerType = "";
            string strDateType = ""; //日期类型
            string strShopList = ""; //店铺列表
            string strUNIID = ""; //订单编号
            string strDistributor = ""; //分销商
            string strBuyID = "";//买家ID
            string strVerificationNum = "";//核销单号
            string strVoucherNum = "";//收款单号
            string strReceivableNum = "";//应收单号
            string strDelivery = "";//快递公司
            // The buyer type sent to the server comes from the title set by ControlInitial; the
            // default title "核销" falls through to retail.
            if (this.Text == "分销核销单")
            {
                strBuyerType = "分销商";
            }
            else if (this.Text == "货到付款核销单")
            {
                strBuyerType = "货到付款";
            }
            else
            {
                strBuyerType = "零售买家";
            }
            // All four combo boxes, hidden ones included, need a selected value here, since
            // SelectedValue is read without a check.
            strDateType = cmbDateType.SelectedValue.ToString();
            strShopList = cmbShopList.SelectedValue.ToString();
            strUNIID = txtOrderNum.Text;
            strDistributor = cmbDistributor.SelectedValue.ToString();
            strBuyID = txtBuyID.Text;
            strVerificationNum = txtVerificationNum.Text;
            strVoucherNum = txtVoucherNum.Text;
            strReceivableNum = txtReceivableNum.Text;
            strDelivery = cmbDelivery.SelectedValue.ToString();

            DataSet dsVer = new DataSet();
            WFPUSER_T0803ServerBLL I0803DAL = new WFPUSER_T0803ServerBLL();
            // Each picker is sent as a yyyy-MM-dd date plus separate two-digit hour, minute and
            // second strings, so a time of 14:05:09 becomes "14", "05", "09".
            dsVer = I0803DAL.SelectVerList(strDateType,
                dtpBegin.Value.ToString("yyyy-MM-dd"), dtpBegin.Value.ToString("HH"),
                dtpBegin.Value.ToString("mm"), dtpBegin.Value.ToString("ss"),
                dtpEnd.Value.ToString("yyyy-MM-dd"), dtpEnd.Value.ToString("HH"),
                dtpEnd.Value.ToString("mm"), dtpEnd.Value.ToString("ss"),
                strShopList, strUNIID, strDistributor, strBuyID, strDelivery, strVerificationNum, strVoucherNum, strReceivableNum, strBuyerType);

            if (string.IsNullOrEmpty(I0803DAL.Err))
            {
                if (dsVer.Tables.Count > 1)
                {
                    // Only table 1 of the result is shown. Copy gives the grid its own table,
                    // detached from the returned set.
                    gcVerificationList.DataSource = dsVer.Tables[1].Copy();
                }
            }
            else
            {
                MyHelper.ShowMessage("提示", I0803DAL.Err, "提示");
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void btnItemSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectAll(gvVerificationList, gcVerificationList, btnItemSelectAll);
        }

        /// <summary>
        /// 列表行切换事件
        /// </summary>
        private void gvVerificationList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int rowcount;
            rowcount = e.FocusedRowHandle;
            // Negative handles, which the grid uses when no data row is focused, are skipped, so
            // no detail request is made.
            if (rowcount > -1)
            {
                DisplayDetail(rowcount);
            }
        }
        /// <summary>
        /// 读取明细
        /// </summary>
        private void DisplayDetail(int Rowcount)
        {
            try
            {
                // Detail is fetched only when the focused row returns a value for both the
                // receivable number and the voucher number, which are the two keys sent to
                // SelectDetail.
                if (gvVerificationList.GetRowCellValue(Rowcount, "应收单号") != null && gvVerificationList.GetRowCellValue(Rowcount, "收款单号") != null)
                {
                    WFPUSER_T0803ServerBLL I0803DAL = new WFPUSER_T0803ServerBLL();
                    DataSet dsDet = new DataSet();
                    dsDet = I0803DAL.SelectDetail(gvVerificationList.GetRowCellValue(Rowcount, "收款单号").ToString(), gvVerificationList.GetRowCellValue(Rowcount, "应收单号").ToString());
                    if (string.IsNullOrEmpty(I0803DAL.Err))
                    {
                        // Table 2 fills the voucher tab and table 1 fills the receivable tab. Both
                        // are guarded by the same count check, so neither grid changes unless the
                        // set has at least three tables.
                        if (dsDet.Tables.Count > 2)
                        {
                            gcVoucherList.DataSource = dsDet.Tables[2].Copy();
                        }
                        if (dsDet.Tables.Count > 2)
                        {
                            gcReceivableList.DataSource = dsDet.Tables[1].Copy();
                        }

                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", I0803DAL.Err, "提示");
                        return;
                    }
                }
            }
            catch
            {
                // Any exception while reading cells or calling the server produces this one
                // generic message, and the tab grids keep their previous data.
                MyHelper.ShowMessage("提示", "订单明细加载错误！", "提示");
            }
        }
        private void btnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            DataSet dsDelete = new DataSet();
            DataTable dtDelVer = new DataTable();
            // Closing the editor and posting the current row commits a check-box edit still in
            // progress, so the selection read next includes it.
            gcVerificationList.FocusedView.CloseEditor();
            gcVerificationList.FocusedView.UpdateCurrentRow();
            dtDelVer = GetDgvToTableSelect(gvVerificationList);
            // A null result and an empty table are treated alike, and nothing is sent to the
            // server.
            if (dtDelVer == null || dtDelVer.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何核销单，无法进行删除操作！", "提示");
            }
            else
            {
                // DeleteVerList takes the checked rows inside a data set, together with the buyer
                // type, which is derived from the title in the same way as in btnSearch_Click.
                dsDelete.Tables.Add(dtDelVer);
                string strBuyerType = "";
                if (this.Text == "分销核销单")
                {
                    strBuyerType = "分销商";
                }
                else if (this.Text == "货到付款核销单")
                {
                    strBuyerType = "货到付款";
                }
                else
                {
                    strBuyerType = "零售买家";
                }

                WFPUSER_T0803ServerBLL I0803DAL = new WFPUSER_T0803ServerBLL();
                DataSet dsDel = new DataSet();
                dsDel = I0803DAL.DeleteVerList(dsDelete, strBuyerType);

                if (string.IsNullOrEmpty(I0803DAL.Err))
                {
                    if (dsDel.Tables.Count > 1)
                    {
                        // The first cell of table 1 is shown if it is non-empty. Otherwise the
                        // first cell of table 2 is shown when that table exists. Both paths rerun
                        // the search, so the grid reflects the deletion. Table 1 must have at
                        // least one row.
                        if (!string.IsNullOrEmpty(dsDel.Tables[1].Rows[0][0].ToString()))
                        {
                            MyHelper.ShowMessage("提示", dsDel.Tables[1].Rows[0][0].ToString(), "提示");
                            btnSearch_Click(sender, e);
                        }
                        else
                        {
                            if (dsDel.Tables.Count > 2) MyHelper.ShowMessage("提示", dsDel.Tables[2].Rows[0][0].ToString(), "提示");
                            btnSearch_Click(sender, e);
                        }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", I0803DAL.Err, "提示");
                    return;
                }
            }
        }

        /// <summary>
        /// Shared TextChanged handler for the date type, shop, distributor and delivery combo
        /// boxes; it passes the sender on to cmdTextChanged.
        /// </summary>
        private void cmb_TextChanged(object sender, EventArgs e)
        {
            cmdTextChanged((System.Windows.Forms.ComboBox)sender, e);
        }

    }
}
