/*
 * Decides whether a looked-up order may be inspected, tallies its ordered and already-inspected
 * quantities, classifies each scanned barcode, and resets an inspection. HandleOrder runs the
 * order checks and switches controls on or off through SetReExamineGoodsUnEnable and
 * SetReExamineGoodsEnable. The barcode KeyDown handler may cut the scanned code, asks
 * ScanBarcodeType which row it matches, and hands the result to ScanBarcode. The methods share the
 * form's binding sources (bsOrder, bsProduct, bsSetCode, bsBackupBarcode), the quantity counters
 * and labels, and the InspectionWay string, which chooses between the 普通验货 grid and the 分拣 grid.
 * Throughout, cedMsg.Checked sends messages to lblErrorMsg and ErrLog instead of modal dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using TALVENO.Helper;
using System.Resources;
using System.Reflection;
using PelnoTix;
using PelnoTix.Helper;
using System.IO;
using System.Windows.Forms;

namespace PelnoTix
{
    /// <summary>
    /// 订单验货
    /// </summary>
    public partial class OrderInspectionMainForm : Form
    {
        #region 验货业务逻辑处理方法
        /// <summary>
        /// 处理订单，根据情况是否可验货
        /// </summary>
        /// <param name="dtOrder"></param>
        /// <returns></returns>
        private bool HandleOrder(DataTable dtOrder)
        {
            // Checks run in a fixed order and the first failure returns false: row count, void,
            // shipped, any ship state other than 未发货, print state, inspection state, processing
            // state, then payment. More than one matching row is rejected, with the message shown
            // in a dialog, or written to the label and error log when cedMsg is checked.
            if (dtOrder.Rows.Count > 1)
            {
                SetReExamineGoodsUnEnable();
                if (!cedMsg.Checked)
                {
                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage("此快递单号或订单号没有数据！");
                }
                else
                {
                    this.lblErrorMsg.Text = "此快递单号或订单号没有数据！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                }
                return false;
            }
            else if (dtOrder.Rows.Count == 1)
            {
                //订单基本状态处理
                if (dtOrder.Rows[0]["处理状态"].ToString().Equals("已作废"))
                {
                    // Each rejection rebinds both grids to bsOrder and bsProduct, disables the
                    // scan controls, and logs the reason with the waybill text and OrderNumber
                    // before returning false.
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                   
                    // isok is set to true only on the void, shipped and already-inspected
                    // rejections, not on the other rejections.
                    isok = true;
                    this.lblErrorMsg.Text = "此订单已作废，不可验货！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                else if (dtOrder.Rows[0]["发货状态"].ToString().Equals("已发货"))
                {
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    
                    isok = true;
                    this.lblErrorMsg.Text = "此订单已发货，不可验货！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                else if (dtOrder.Rows[0]["发货状态"].ToString() != "未发货")
                {
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    this.lblErrorMsg.Text = "此订单为不可验货状态！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                else if (dtOrder.Rows[0]["打印状态"].ToString() != "1" && dtOrder.Rows[0]["打印状态"].ToString() != "已打印" && dtOrder.Rows[0]["打印状态"].ToString().ToLower() != "true")
                {
                    // Reached when 打印状态 is none of "1", "已打印" or "true" in any casing; an empty
                    // cell is treated as not printed.
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    this.lblErrorMsg.Text = "此订单未打印，无法验货。";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                // Only the part of 验货状态 before the first '|' is compared, trimmed, so "部分验货|3"
                // reads as 部分验货 and blocks inspection; a value with no '|' is compared whole.
                string strExamineGoodsStatus=dtOrder.Rows[0]["验货状态"].ToString();
                if (strExamineGoodsStatus.Split('|')[0].Trim() == "已验货" || strExamineGoodsStatus.Split('|')[0].Trim() == "部分验货")
                {
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    isok = true;
                    this.lblErrorMsg.Text = "此订单已验货完成！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                // Which processing status is required depends on config.isZalsavelTrial: "已确认"
                // when it is off, "已财务审核" when it is on. Exactly one of these two branches can
                // apply.
                if (dtOrder.Rows[0]["处理状态"].ToString() != "已确认" && !config.isZalsavelTrial)
                {
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    this.lblErrorMsg.Text = "不是【已确认】订单！无法验货。";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                else if (dtOrder.Rows[0]["处理状态"].ToString() != "已财务审核" && config.isZalsavelTrial)
                {
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    this.lblErrorMsg.Text = "不是【已财务审核】订单！无法验货。";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
                //以下四种情况执行强制验货
                if (dtOrder.Rows[0]["付款状态"].ToString() == "交易关闭")
                {
                    //判断是否正常执行，如果不是强制验货模式则询问是否执行强验
                    if (!cedMsg.Checked)
                    {
                        // Without cedMsg the operator decides through a modal dialog; with cedMsg
                        // checked only the label is set and inspection goes ahead.
                        PelnoTix.View.MsgOkCanelForm m = new PelnoTix.View.MsgOkCanelForm();
                        m.StartPosition = FormStartPosition.CenterParent;
                        m.SureText = "继续";
                        m.CancelText = "否";
                        m.Message = "此订单付款状态为交易关闭,是否继续?";

                        // Cancel clears both quantity labels and rejects the order; any other
                        // dialog result continues to the success path.
                        if (m.ShowDialog() == DialogResult.Cancel)
                        {
                            this.lblExaminedGoodsQuantity.Text = "0";
                            this.lblTotalExaminedGoodsQuantity.Text = "0";
                            return false;
                        }
                    }
                    else
                    {
                        this.lblErrorMsg.Text = "此订单付款状态为交易关闭！";
                    }
                }
                else if (dtOrder.Rows[0]["付款状态"].ToString() == "待退款部分退款" || dtOrder.Rows[0]["付款状态"].ToString() == "待退款全部退款")
                {
                    if (!cedMsg.Checked)
                    {
                        PelnoTix.View.MsgOkCanelForm m = new PelnoTix.View.MsgOkCanelForm();
                        m.StartPosition = FormStartPosition.CenterParent;
                        m.SureText = "继续";
                        m.CancelText = "否";
                        m.Message = "此订单为待退款部分退款或待退款全部退款订单,是否继续?";


                        if (m.ShowDialog() == DialogResult.Cancel)
                        {
                            this.lblExaminedGoodsQuantity.Text = "0";
                            this.lblTotalExaminedGoodsQuantity.Text = "0";
                            return false;
                        }

                    }
                    else
                    {
                        this.lblErrorMsg.Text = "此订单为待退款部分退款或待退款全部退款订单！";
                    }
                }
                else if (dtOrder.Rows[0]["付款状态"].ToString() != "已付款" && dtOrder.Rows[0]["付款状态"].ToString() != "待退款部分退款" && dtOrder.Rows[0]["付款状态"].ToString() != "待退款全部退款" && dtOrder.Rows[0]["是否货到付款"].ToString().ToLower() != "true")
                {
                    // Reached for any payment state other than 已付款 and the two 待退款 values, unless
                    // 是否货到付款 reads "true" in any casing, so cash-on-delivery orders pass whatever
                    // their payment state.
                    this.gControlExpressWaybill.DataSource = bsOrder;
                    this.gControlProduct.DataSource = bsProduct;
                    SetReExamineGoodsUnEnable();
                    this.lblErrorMsg.Text = "不是货到付款订单、已付款、待退款部分退款或待退款全部退款订单！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, this.lblErrorMsg.Text);
                    return false;
                }
            }
            else if (dtOrder.Rows.Count == 0)
            {
                // An empty result disables the controls and returns false without any message.
                SetReExamineGoodsUnEnable();
                return false;
            }
            // Reaching here means the single row passed every check, or a closed or refund-pending
            // order was accepted through the dialog or through cedMsg.
            SetReExamineGoodsEnable();
            return true;
        }
        #endregion

        #region 界面怎么绑定商品数据集及对应的设置
        /// <summary>
        /// 计算订单中商品数量
        /// </summary>
        /// <param name="ds">订单信息包括订单、产品数据集</param>
        private void CalcProductQuantity(DataSet ds)
        {
            // The counters are reset first, so a null or two-table DataSet leaves them at zero.
            productQuantity = 0;
            AlreadyProductQuantity = 0;
            productWithSuitsQuantity = 0;

            if (ds == null || ds.Tables.Count == 2)
            {
                return;
            }
            else
            {
                if (ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                {
                    DataTable dtp = new DataTable();

                    if(ds.Tables[2].Columns.Contains("NoMsg"))
                    {
                        // When the third table has a NoMsg column, the product rows are taken from
                        // the fourth table instead.
                        dtp = ds.Tables[3];
                    }
                    else
                    {
                        dtp = ds.Tables[2];
                    }
                    //含订货数量和验货数量
                    int productNum = 0;//订货数量
                    int bedProductNum = 0;//验货数量

            
                    // productQuantity adds every row's 订货数量. productWithSuitsQuantity adds only
                    // single items and unsplit suits. AlreadyProductQuantity adds 验货数量 for single
                    // items and split suit rows, but not for unsplit suits. Example: 单品 2/1,
                    // unsplit 套装 1/0 and split 套装 3/2 give 6, 3 and 3.
                    foreach (DataRow row in dtp.Rows)
                    {
                        //1、计算订单中商品数量(注:单品+套装(套装不拆分)+套装(拆分))
                        productNum = (row["订货数量"] == null || string.IsNullOrEmpty(row["订货数量"].ToString())) ? 0 : Convert.ToInt32(row["订货数量"]);
                        // Null or empty quantity cells count as 0; other values go through
                        // Convert.ToInt32.
                        bedProductNum = (row["验货数量"] == null || string.IsNullOrEmpty(row["验货数量"].ToString())) ? 0 : Convert.ToInt32(row["验货数量"]);

                        if (row["类型"].ToString() == "单品")
                        {
                            productQuantity = productQuantity + productNum;

                            AlreadyProductQuantity = AlreadyProductQuantity + bedProductNum;

                            productWithSuitsQuantity = productWithSuitsQuantity + productNum;
                        }
                        else //套装 将套装中未拆分的单品与拆分的单品分开计算数量
                        {
                            // A suit row counts as unsplit only when its 产品明细编号 equals 相关产品编号 and
                            // its name lacks 【拆】; every other suit row is treated as split.
                            if (row["产品明细编号"].ToString() == row["相关产品编号"].ToString() && !row["产品名称"].ToString().Contains("【拆】"))//未拆分的单品
                            {
                                productQuantity = productQuantity + productNum;

                                productWithSuitsQuantity = productWithSuitsQuantity + productNum;
                            }
                            else                                           //拆分的单品
                            {
                                //将商品条码保存到hashtable中，并计算
                                if (!lstProductDetail.Contains(row["产品明细编号"].ToString()))
                                {
                                    // Each distinct 产品明细编号 is added once to lstProductDetail and
                                    // to ht with a count of 0; checking the list first keeps
                                    // ht.Add from receiving the same key twice.
                                    lstProductDetail.Add(row["产品明细编号"].ToString());
                                    ht.Add(row["产品明细编号"].ToString(), 0);
                                }

                                productQuantity = productQuantity + productNum;

                                AlreadyProductQuantity = AlreadyProductQuantity + bedProductNum;

                            }

                        }

                    }

                    //2、计算拆分套装的订货数量，装入Hashtable中
                    for (int i = 0; i < dtp.Rows.Count; i++)
                    {

                        // The second pass adds one to ht for each 套装 row whose two product ids
                        // differ. Three such rows sharing detail id X raise ht[X] by 3 on top of
                        // whatever it already held.
                        if (dtp.Rows[i]["类型"].ToString() == "套装" && dtp.Rows[i]["产品明细编号"].ToString() != dtp.Rows[i]["相关产品编号"].ToString())
                        {
                            foreach (string strKey in ht.Keys)
                            {
                                if (dtp.Rows[i]["产品明细编号"].ToString() == strKey)
                                {
                                    ht[strKey] = Convert.ToInt32(ht[strKey]) + 1;
                                    break;
                                }
                            }
                        }
                    }

                }


                // The already-inspected total is copied to singleProductPastQuantity and shown in
                // lblExaminedGoodsQuantity; this runs whenever the DataSet has more than two
                // tables, even if the product table is empty.
                singleProductPastQuantity = AlreadyProductQuantity;

                this.lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
            }
        }


        /// <summary>
        /// 由于界面控件修改时会改变数据源的顺序索引（非常不利于扫描验货），故设置订单详细表格可修改的列为只读列。
        /// 例如扫描验货时单品中更改了数量，套装中的商品顺序会固定在第一个前面
        /// </summary>
        private void SetProductGridColumnReadOnly()
        {

            for (int i = 0; i < gvProduct.Columns.Count; i++)
            {
                // Wrapping the field name in '|' makes this a whole-name match: "条形码" matches, but
                // a field named "码" would not, since "|码|" is absent from the list. Unlisted
                // columns such as 验货数量 keep their current ReadOnly setting.
                if ("|订单编号|品牌|产品名称|产品编号|相关产品编号|规格|条形码|成交单价|订货数量|配货员|".IndexOf("|" + gvProduct.Columns[i].FieldName + "|") > -1)
                {
                    gvProduct.Columns[i].OptionsColumn.ReadOnly = true;
                }
            }

        }

        /// <summary>
        /// 由于界面控件修改时会改变数据源的顺序索引（非常不利于扫描验货），故设置订单详细表格可修改的列为只读列。
        /// 例如扫描验货时单品中更改了数量，套装中的商品顺序会固定在第一个前面
        /// </summary>
        private void SetFenJianProductGridColumnReadOnly()
        {
            for (int i = 0; i < grvFengjian.Columns.Count; i++)
            {
                // Same whole-name '|' match as SetProductGridColumnReadOnly, applied to the 分拣
                // grid's fixed columns.
                if ("|分拣单号|类型|产品名称|订货数量|数量_框号|产品编号|规格|条形码|品牌|分组|".IndexOf("|" + grvFengjian.Columns[i].FieldName + "|") > -1)
                {
                    grvFengjian.Columns[i].OptionsColumn.ReadOnly = true;
                }
            }

            // In 分拣 mode 验货数量 stays editable only when hasRight is true; in other modes that
            // column's setting is left alone.
            if ((InspectionWay == "分拣") && grvFengjian.Columns["验货数量"] != null)
            {
                if (hasRight)
                    grvFengjian.Columns["验货数量"].OptionsColumn.ReadOnly = false;
                else
                    grvFengjian.Columns["验货数量"].OptionsColumn.ReadOnly = true;
            }
            // Outside debug mode the 框号 and 框号数量 columns are hidden; the null checks let this run
            // on grids that lack those columns.
            if (!isDebug)
            {
                if (grvFengjian.Columns["框号"] != null)
                {
                    grvFengjian.Columns["框号"].Visible = false;
                }
                if (grvFengjian.Columns["框号数量"] != null)
                {
                    grvFengjian.Columns["框号数量"].Visible = false;
                }
            }
        }

        #endregion

        #region 光标移动显示选择单号
        private void txtExpressWaybill_MouseEnter(object sender, EventArgs e)
        {
            // Hovering focuses the waybill box and selects its text, so the next scan replaces the
            // old number; the examine button is enabled only if there was text to select.
            if (!this.txtExpressWaybill.Focused)
            {
                this.txtExpressWaybill.Focus();
                this.txtExpressWaybill.SelectAll();
                if (this.txtExpressWaybill.SelectedText.Length > 0)
                {
                    this.sbExamineGoods.Enabled = true;
                }
                else
                {
                    this.sbExamineGoods.Enabled = false;
                }

            }
  
        }
        #endregion

        #region 验货按钮是否可用方法
        /// <summary>
        /// 是否让验货、重置验货、扫描框按钮设为不可用
        /// </summary>
        private void SetReExamineGoodsUnEnable()
        {
            // Disables the examine, re-examine, scan and related inputs, makes 验货数量 read-only in
            // both grids where present, and turns off the box tab; HandleOrder calls this on every
            // rejection.
            this.sbExamineGoods.Enabled = false;
            this.sbReexamineGoods.Enabled = false;
            this.txtProductBarcode.Enabled = false;
            this.textEdit1.Enabled = false;
            if (this.gvProduct.Columns["验货数量"] != null)
                this.gvProduct.Columns["验货数量"].OptionsColumn.ReadOnly = true;
            if (this.grvFengjian.Columns["验货数量"] != null)
                this.grvFengjian.Columns["验货数量"].OptionsColumn.ReadOnly = true;
            this.txtPickingMember.Enabled = false;
            this.textEditPT.Enabled = false;
            this.textEdit2.Enabled = false;
            this.sbHangOders.Enabled = false;
            this.sbAddOneBox.Enabled = false;
            xtraTabPageBox.PageEnabled = false;
            this.txtProductBarcode.Properties.ReadOnly = true;
        }

        /// <summary>
        /// 是否让验货、重置验货、扫描框按钮设为可用
        /// </summary>
        private void SetReExamineGoodsEnable()
        {

            // Nothing else is re-enabled here, so controls switched off by
            // SetReExamineGoodsUnEnable stay off until another step turns them on.
            this.sbReexamineGoods.Enabled = true;
        }

        #endregion

        #region 设置订单框（箱）中可用框号及商品订单信息
        /// <summary>
        /// 设置订单框（箱）中可用框号及商品订单信息
        /// </summary>
        private void SetBoxProduct()
        {
            // BeginSort and EndSort in try/finally batch the regrouping into one refresh and keep
            // the view's sort lock balanced even if setting the group index throws.
            gvBoxProduct.BeginSort();
            try {
                gvBoxProduct.ClearGrouping();
                gvBoxProduct.Columns["类型"].GroupIndex = 0;//分组
            }
            finally {
                gvBoxProduct.EndSort();
            }
            // Groups are expanded after EndSort so the regrouped rows are visible; 订单编号 is then
            // fixed at a width of 75.
            gvBoxProduct.ExpandAllGroups();
            gvBoxProduct.Columns["订单编号"].Width = 75*1;
        }
        #endregion

        #region 重置验货及重置代码
        /// <summary>
        /// 重新验货--全部清零--1、订单状态重置为未验货
        ///                     2、备选条形码重置
        /// </summary>
        private void sbReexamineGoods_Click(object sender, EventArgs e)
        {
            try
            {
                // A reset is offered only when something was inspected, that is, when
                // lblExaminedGoodsQuantity or labelControl4 shows a value other than "0".
                if (this.lblExaminedGoodsQuantity.Text != "0" || this.labelControl4.Text!="0")
                {
                    if (WFPPublic.IOctrl.MessageBoxYesNo("您确定要重置么？") == DialogResult.Yes)
                    {

                        // The confirmed reset is logged with the waybill and OrderNumber before
                        // ReexamineGoods runs.
                        Log("重置验货：" + this.txtExpressWaybill.Text + "，" + OrderNumber);
                        ReexamineGoods();
                    }


                }
                else
                {
                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage("您没有执行验货，无法重验。");
                }
            }
            catch
            {
                // Any exception from the reset is reported as a generic failure, in a dialog or,
                // with cedMsg checked, only to the error log.
                if (!cedMsg.Checked)
                {
                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage("重置验货失败！");
                }
                else
                {
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "重置验货失败！");
                }

            }
        }

        /// <summary>
        /// 重置订单验货状态
        /// </summary>
        private void ReexamineGoods()
        {
            lblErrorMsg.Text = "";
            // The running total is saved first and written back to both labels after the local
            // data is cleared, so it survives the reset. It comes from
            // lblTotalExaminedGoodsQuantity in 普通验货 mode and from labelControl2 in 分拣 mode. In any
            // other mode strSum stays empty and both labels are blanked.
            string strSum = "";
            if (InspectionWay == "普通验货")
            {
                strSum = lblTotalExaminedGoodsQuantity.Text;
            }
            else if (InspectionWay == "分拣")
            {
                // 分拣 mode first clears the saved box files and box details, then reapplies the
                // column read-only rules.
                FenJianDetailsInitialization();
                strSum = labelControl2.Text;
                SetFenJianProductGridColumnReadOnly();
            }
            ClearExamineGoodsQuantity();

            PurgeExamineGoodsData();          //将本地订单验货状态重置

            //将过往扫描及实验数据清零
            lblTotalExaminedGoodsQuantity.Text = strSum;
            labelControl2.Text = strSum;

            if (InspectionWay == "普通验货")
            {
                // The order code comes from the first row of bsOrder, or stays empty when there is
                // no order table or it has no rows.
                string strOrderCode = "";
                if (bsOrder.DataSource != null && ((DataTable)bsOrder.DataSource).Rows.Count > 0)
                {
                    strOrderCode = ((DataTable)bsOrder.DataSource).Rows[0]["订单编号"].ToString();
                }


                PelnoTix.Server.BLL.WT_USR_T1006_06ServerBll ServerBll = new PelnoTix.Server.BLL.WT_USR_T1006_06ServerBll();
                DataSet ds_send = ServerBll.SelectWT_USR_T1006_06(WT_USR_T1006_06, strOrderCode, TALVENO.Helper.ZendazoPublic.loginuser);

                // The server reply is read by its shape. Null or at most one table is a failure
                // reported with ServerBll.Err. Exactly two tables with a single row in the second
                // carries a Message. A reply with more than two tables takes none of these
                // branches.
                if (ds_send == null || ds_send.Tables.Count <= 1)   //失败
                {
                    if (!cedMsg.Checked)
                    {
                        TALVENO.Helper.ZendazoPublic.ShowDialogMessage("重置验货失败!\r\n" + ServerBll.Err);
                    }
                    else
                    {
                        ErrLog(txtExpressWaybill.Text, OrderNumber, "重置验货失败!\r\n" + ServerBll.Err);
                    }
                }
                else if (ds_send.Tables.Count == 2)
                {
                    if (ds_send.Tables[1].Rows.Count == 0 || ds_send.Tables[1].Rows.Count > 1)
                    {
                        if (!cedMsg.Checked)
                        {
                            TALVENO.Helper.ZendazoPublic.ShowDialogMessage("重置验货失败");
                        }
                        else
                        {
                            ErrLog(txtExpressWaybill.Text, OrderNumber, "重置验货失败");
                        }
                    }
                    else if (ds_send.Tables[1].Rows.Count == 1)
                    {
                        // On "重置成功" the local state is purged again and a success dialog is shown
                        // even when cedMsg is checked; any other Message is passed on as the
                        // error.
                        if (ds_send.Tables[1].Rows[0]["Message"].ToString() == "重置成功")
                        {
                            PurgeExamineGoodsData();          //将本地订单验货状态重置
                            TALVENO.Helper.ZendazoPublic.ShowDialogMessage("重置验货成功!");      //弹出重验提示
                        }
                        else
                        {
                            if (!cedMsg.Checked)
                            {
                                TALVENO.Helper.ZendazoPublic.ShowDialogMessage(ds_send.Tables[1].Rows[0]["Message"].ToString());
                            }
                            else
                            {
                                ErrLog(txtExpressWaybill.Text, OrderNumber, ds_send.Tables[1].Rows[0]["Message"].ToString());
                            }
                        }
                    }
                }

                // Without hasRight the 验货数量 column in the normal grid is locked again after the
                // reset.
                if (!hasRight)
                {
                    if (this.gvProduct.Columns["验货数量"] != null)
                    {
                        this.gvProduct.Columns["验货数量"].OptionsColumn.ReadOnly = true;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化拆分明细框中得数据。
        /// </summary>
        private void FenJianDetailsInitialization()
        {
            // Files are removed from the Yh\FenJianMX folder beside the running assembly; the path
            // gets a trailing '/' when its last character is not one.
            string strPath = System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location);
            if (strPath[strPath.Length - 1] != '/') strPath += "/";

            if (Directory.Exists(strPath + "Yh\\FenJianMX"))
            {
                string[] files = Directory.GetFiles(strPath + "Yh\\FenJianMX\\");
                foreach (string fileId in files)
                {
                    if (File.Exists(fileId))
                        File.Delete(fileId);

                }

            }

            // The 框号 column's Tag is cleared only when it was set. Each product row's 框号明细 and
            // 框号明细_数量_框号 are blanked when the table has a 框号明细 column, and then the detail grid is
            // detached.
            if (gridView2.Columns["框号"] != null && gridView2.Columns["框号"].Tag != null)
                gridView2.Columns["框号"].Tag = "";

            if (bsProduct != null && bsProduct.DataSource != null)
            {
                DataTable dt = (DataTable)bsProduct.DataSource;
                if (dt.Columns.Contains("框号明细"))
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        row["框号明细"] = "";
                        row["框号明细_数量_框号"] = "";
                    }
                }
            }

            gridControl2.DataSource = null;
        }

        /// <summary>
        /// 清空商品条形码，将验货状态重置为未验货   修改验货数量列的信息
        /// </summary>
        private void PurgeExamineGoodsData()
        {
            ((DataRowView)bsOrder.List[0])["验货状态"] = "未验货";

            // bsOrder must hold at least one row, because its first row's 验货状态 is set to 未验货
            // above. Each product row's 验货数量 becomes "0", and 配货员 is cleared when that column
            // exists.
            for (int i = 0; i < bsProduct.List.Count; i++)
            {
                ((DataRowView)bsProduct.List[i])["验货数量"] = "0";
                if (((DataTable)bsProduct.DataSource).Columns.Contains("配货员"))
                    ((DataRowView)bsProduct.List[i])["配货员"] = "";
            }
            // The grid for the current InspectionWay is rebound to bsProduct so it shows the
            // cleared values; other modes rebind nothing.
            if (InspectionWay == "普通验货")
                this.gControlProduct.DataSource = bsProduct;
            else if (InspectionWay == "分拣")
                this.grdFengjian.DataSource = bsProduct;
        }

 

        #endregion

        #region 文本框内容为空时操作
        private void txtExpressWaybill_TextChanged(object sender, EventArgs e)
        {
            // An empty waybill disables examine, re-examine and the box tab; any text enables only
            // the examine button.
            if (this.txtExpressWaybill.Text.Length == 0)
            {
                this.sbExamineGoods.Enabled = false;
                this.sbReexamineGoods.Enabled = false;
                xtraTabPageBox.PageEnabled = false;
            }
            else
            {

                this.sbExamineGoods.Enabled = true;
            }
        }
        #endregion

        #region 扫描条形码验货
        /// <summary>
        /// 扫描条形码验货
        /// </summary>
        private void txtProductBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter (key value 13) triggers processing; other keys just edit the text.
            if (e.KeyValue == 13)//如果按的是回车
            {
                try
                {
                    // The sender's text is trimmed, upper-cased, and logged with the waybill, the
                    // selected inspection type and the time before any matching.
                    string barCode = ((TextEdit)sender).Text.Trim().ToUpper();

                    string strScanRecord = string.Format("订单：{0}\t" + "验货类型：{1}\t  " + "扫描条码{2}\t" + "时间：{3}", this.txtExpressWaybill.Text.Trim(), this.comboBoxEdit1.SelectedText, barCode, DateTime.Now.ToString());
                    ScanLog(strScanRecord);

                    #region  条形码处理

                    string wcode = "";
                    // The cut rules are read from frmPara.dt_param after SetData has been called
                    // on it.
                    PelnoTix.View.ParameterSetAidForm frmPara = new PelnoTix.View.ParameterSetAidForm();
                    frmPara.SetData();

                    #region 条形码中间截取处理
                    //高级设置是否启用虚拟条码处理
                    if (blnCutBarCode == true)
                    {
                        string cutWCode = "";
                        DataTable dt;


                        if (this.InspectionWay == "普通验货")
                        {
                            // With cutting on, the raw text of the current mode's scan box is
                            // used, not the trimmed upper-case barCode.
                            wcode = this.txtProductBarcode.Text;
                        }
                        else
                        {
                            wcode = this.textEdit1.Text;
                        }


                        int lenth = wcode.Length;
                        //查询条形码截取参数
                        dt = frmPara.dt_param;
                        if (dt != null)
                        {
                            // Each rule whose CI0002 equals the code length gives a 1-based start
                            // (CI0003) and a length (CI0004). Example: a 13-character code with
                            // start 3 and length 6 passes 3<13, 6>0 and 3-1+6=8<=13, so
                            // Substring(2, 6) keeps characters 3 to 8.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                //判断条形码长度
                                if (lenth == int.Parse(dt.Rows[i]["CI0002"].ToString() + ""))
                                {
                                    intStartPosBarCode = int.Parse(dt.Rows[i]["CI0003"].ToString());
                                    intCutBarCodeLength = int.Parse(dt.Rows[i]["CI0004"].ToString());

                                    if (intStartPosBarCode < lenth && intCutBarCodeLength > 0 && intStartPosBarCode - 1 + intCutBarCodeLength <= lenth)
                                    {
                                        // Pieces are appended to cutWCode, so several rules for
                                        // one length have their cuts joined. A rule failing the
                                        // bounds check leaves barCode as it was. Start and length
                                        // also stay in intStartPosBarCode and intCutBarCodeLength.
                                        cutWCode += wcode.Substring(intStartPosBarCode - 1, intCutBarCodeLength);
                                        barCode = cutWCode;
                                    }
                                }
                            }
                        }

                    }
                    #endregion

                    // The classification from ScanBarcodeType is passed to ScanBarcode together
                    // with the upper-cased code and a final argument of 0.
                    ScanRowInfo sri = ScanBarcodeType(barCode);
                    ScanBarcode(barCode.ToUpper(), sri, 0);
                    #endregion

                }
                catch (Exception err)
                {
                    if (!cedMsg.Checked)
                    {
                        TALVENO.Helper.ZendazoPublic.ShowDialogMessage("扫描条形码异常：" + err.ToString());
                    }
                    else
                    {
                        ErrLog(txtExpressWaybill.Text, OrderNumber, "扫描条形码异常：" + err.ToString());
                    }
                }
                finally
                {
                    // In 普通验货 mode the barcode text is selected so the next scan overwrites it. If
                    // txtExpressWaybillFocus was set, focus returns to the waybill box instead and
                    // the flag is cleared. Other modes select textEdit1's text.
                    if (this.InspectionWay == "普通验货")
                    {
                        if (!txtExpressWaybillFocus)
                            this.txtProductBarcode.SelectAll();
                        else
                        {
                            this.txtExpressWaybill.Focus();
                            txtExpressWaybillFocus = false;
                        }
                    }
                    else
                    {
                        this.textEdit1.SelectAll();

                    }
                }

            }
        }

        /// <summary>
        /// 扫描日志
        /// </summary>
        /// <param name="msg"></param>
        private void ScanLog(string msg)
        {
            // A new config instance is created for each scan line written.
            config rw = new config();
            rw.WriteScanLogs(msg);
        }

        /// <summary>
        /// 根据条形码获取商品类别。
        /// 修改内容：解决订单中不同套装下的配件有相同条形码的情况。
        /// 采用消息传递原则辅助解决，可以判断配件属于哪个订单。
        /// </summary>
        /// <param name="barCode">条形码</param>
        /// <returns>1,单品|2,套装|3,套装单品|4配货员|5强制验货|-1,未知</returns>
        private ScanRowInfo ScanBarcodeType(string barCode)

        {
            // Checks run in priority order and the first hit wins: 配货员 codes, 强制验货 codes, suit
            // codes in bsSetCode, product rows with quantity left, then backup barcodes. The
            // returned index points into whichever list matched, or is -1.
            bool blnHasFind = false;
            // 配货员 codes match by case-insensitive containment and only when checkEdit1 is checked;
            // the 强制验货 codes below need an exact case-insensitive match.
            if (barCode.ToLower().Contains("zendazo_ph") && checkEdit1.Checked)
            {
                //配货员   
                return new ScanRowInfo("zendazo_ph", false, BarcodeType.配货员, -1);
            }
            else if (barCode.ToLower().Contains("ecj_ph") && checkEdit1.Checked)
            {
                return new ScanRowInfo("ecj_ph", false, BarcodeType.配货员, -1);
            }
            else if (barCode.ToLower().Equals("zendazo_qzyhtg"))
            {
                //强制验货
                return new ScanRowInfo("zendazo_qzyhtg", false, BarcodeType.强制验货, -1);
            }
            else if (barCode.ToLower().Equals("ecj_qzyhtg"))
            {
                //强制验货
                return new ScanRowInfo("ecj_qzyhtg", false, BarcodeType.强制验货, -1);
            }

            //首先判断套装,但这里检查的条码是来自套装分解的商品表,检查数量的问题有ScanBarcode 方法自动修改
            for (int i = 0; i < this.bsSetCode.List.Count; i++)
            {
                // A match in bsSetCode returns 套装 with the index into bsSetCode, without checking
                // quantities.
                DataRowView drvSetCode = (System.Data.DataRowView)this.bsSetCode.List[i];//获取指定订单行
                if (barCode.Trim().ToLower() == drvSetCode["条形码"].ToString().Trim().ToString().ToLower())
                {
                    return new ScanRowInfo("suit", false, BarcodeType.套装, i);
                }
            }
            for (int i = 0; i < this.bsProduct.List.Count; i++)
            {
                DataRowView drv = (System.Data.DataRowView)this.bsProduct.List[i];//获取指定订单行
                if (barCode.Trim().ToLower() == drv["条形码"].ToString().Trim().ToString().ToLower())
                {
                    blnHasFind = true;

                    bool bl = false;
                    // In manual 分拣 a row still matches when 验货数量 equals 订货数量 (<=); otherwise only
                    // rows with quantity left match (<). Example: a 2/2 row is skipped in normal
                    // mode and the search moves on to a later row with the same barcode, so
                    // duplicate barcodes fill rows in order.
                    if (isHandFenJian)
                        bl = (Convert.ToInt32(drv["验货数量"].ToString()) <= Convert.ToInt32(drv["订货数量"].ToString()));
                    else
                        bl = Convert.ToInt32(drv["验货数量"].ToString()) < Convert.ToInt32(drv["订货数量"].ToString());

                    if (bl)//小于
                    {
                        if (drv["类型"].ToString() == "套装")
                        {
                            // A suit row whose two product ids are equal is the suit itself;
                            // otherwise it is a part of a split suit.
                            if (drv["产品明细编号"].ToString() == drv["相关产品编号"].ToString())
                            {
                                return new ScanRowInfo("suit", false, BarcodeType.套装, i);
                            }
                            return new ScanRowInfo("suit-single", false, BarcodeType.套装单品, i);
                        }
                        return new ScanRowInfo("product", false, BarcodeType.单品, i);
                    }

                }
            }


            //这里才是套装的单品
            //然后验证是否是配件，从备用条形码的方法,检查的条码来自备用条形码,数量的问题有ScanBarcode 方法自动修改
            ScanRowInfo sriReturn = null;
            for (int i = 0; i < this.bsBackupBarcode.List.Count; i++)
            {
                try
                {
                    // Unlike the loops above, this one does not stop at a match, so the last
                    // matching backup barcode wins. The product type is looked up through 相关产品编号,
                    // with single quotes doubled for the Select filter. Any exception, such as no
                    // product row for that id, silently skips the row.
                    DataRowView drv = (System.Data.DataRowView)this.bsBackupBarcode.List[i];//获取指定订单行
                    string str = drv["备用条形码"].ToString();
                    if (barCode.Trim().ToLower() == str.ToLower())
                    {

                        DataRow[] drows = ((DataView)this.bsProduct.List).Table.Select("相关产品编号='" + drv["相关产品编号"].ToString().Replace("'", "''") + "'");
                        blnHasFind = true;
                        if (drows[0]["类型"] != null && drows[0]["类型"].ToString() == "套装")
                        {
                            if (drv["产品明细编号"].ToString() == drv["相关产品编号"].ToString())
                            {
                                sriReturn = new ScanRowInfo("suit", true, BarcodeType.套装, i);//备选条形码
                            }
                            else
                            {
                                sriReturn = new ScanRowInfo("suit-single", true, BarcodeType.套装单品, i);
                            }
                        }
                        else
                        {
                            sriReturn = new ScanRowInfo("product", true, BarcodeType.单品, i);
                        }
                    }
                }
                catch (Exception)
                {
                }

            }

            // "Find" means a row matched but none had quantity left, or a backup match failed to
            // resolve; "NoFind" means the code matched nothing.
            if (blnHasFind && sriReturn == null)
            {
                sriReturn = new ScanRowInfo("Find", false, BarcodeType.无, -1);//如果已经找到,并且已经扫描够了
            }
            else if (sriReturn == null)
            {
                sriReturn = new ScanRowInfo("NoFind", false, BarcodeType.无, -1);//如果未扫描到则返馈未找到标识
            }
            return sriReturn;
        }
        #endregion
    }
}
