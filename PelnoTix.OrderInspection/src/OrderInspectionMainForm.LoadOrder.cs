/*
 * Loads one order or sorting record for a scanned waybill and drives the inspection form from the
 * DataSet the server returns, together with the logging, sound and reset helpers that the loading
 * path uses. LoadDataWithExamineGoods branches on InspectionWay ("普通验货" or "分拣"). It reads the
 * tables by position: table 1 is the order header, table 2 holds the product lines, and tables 3
 * to 7 hold backup barcodes or substitute products, set codes, suit quantities, waybill or
 * external-status rows, and a right check. It binds them to binding sources and grids, then moves
 * focus to the barcode input. Failures go to a dialog, or to ErrLog when cedMsg is checked. ErrLog
 * and Log write timestamped lines through config. IsMandatoryExamineGoods also stores its answer
 * in isMandatoryExamineGoods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using TALVENO.Helper;
using wfp;
using System.Net.NetworkInformation;
using PelnoTix.Helper;
using PelnoTix.View;
using DevExpress.XtraGrid.Columns;

namespace PelnoTix
{
    public partial class OrderInspectionMainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Queries the server for the waybill, order or sorting number and lays the result out on
        /// the form for the current InspectionWay. It returns nothing. Each early exit leaves
        /// whatever the form already showed, except the branches that clear counters or disable
        /// re-inspection. objname, expressWaybill and currentUser are passed unchanged to
        /// SelectWT_USR_T1006_02, together with InspectionWay.
        /// </summary>
        private void LoadDataWithExamineGoods(string objname, string expressWaybill, string currentUser)
        {
            // An empty or null waybill skips the query entirely and only prompts the user, by
            // dialog or by ErrLog, to enter a number.
            if (!string.IsNullOrEmpty(expressWaybill))
            {
                // If the waybill equals OrderNamePrevious, it is reported as already inspected and
                // re-inspection is disabled, with no server call.
                if (OrderNamePrevious == expressWaybill)
                {
                    SetReExamineGoodsUnEnable();
                    lblErrorMsg.Text = "此订单已验货完成！";
                    ErrLog(txtExpressWaybill.Text, OrderNumber, lblErrorMsg.Text);
                }
                else
                {
                    // In sorting mode the box-number binding source and BeCheckList are created on
                    // first use. A list left from an earlier order is cleared, so earlier checks
                    // do not carry over into this one.
                    if (InspectionWay == "分拣" && bsFenJianKuangNumList == null)
                        bsFenJianKuangNumList = new BindingSource(); //框号数据源
                    if (InspectionWay == "分拣" && BeCheckList == null)
                        BeCheckList = new List<string>();
                    else if (InspectionWay == "分拣" && BeCheckList.Count > 0)
                        BeCheckList.Clear();

                    if (InspectionWay == "分拣")
                    {
                        // The sorting details are reset before the query, so even a failed load
                        // starts from an empty sorting state.
                        FenJianDetailsInitialization();
                    }
                    PelnoTix.Server.BLL.WT_USR_T1006_02ServerBll bll = new PelnoTix.Server.BLL.WT_USR_T1006_02ServerBll();
                    DataSet ds = null;

                    ds = bll.SelectWT_USR_T1006_02(objname, expressWaybill, currentUser, InspectionWay);
                    // A non-empty bll.Err means the query failed. The DataSet is not inspected on
                    // this path, and the barcode-text selection at the end of the method is
                    // skipped as well.
                    if (!bll.Err.Equals(""))
                    {
                        if (!cedMsg.Checked)
                            TALVENO.Helper.ZendazoPublic.ShowDialogMessage(bll.Err);
                        else
                        {
                            ErrLog(txtExpressWaybill.Text, OrderNumber, bll.Err);
                        }
                    }
                    else
                    {
                        // In normal mode the product table's 销售单价 column is renamed to 成交单价 before
                        // anything binds to it, so the product grid sees only the new name.
                        if (InspectionWay == "普通验货")
                        {
                            if (ds.Tables.Count > 2)
                            {
                                if (ds.Tables[2].Columns.Contains("销售单价"))
                                {
                                    ds.Tables[2].Columns["销售单价"].ColumnName = "成交单价";
                                }
                            }
                        }

                        if (ds != null && ds.Tables.Count > 1)
                        {
                            // When table 1's first column is named Message or ErrMsg, row 0,
                            // column 0 carries a server message instead of order data. It is shown
                            // or logged, and loading stops.
                            if (ds.Tables[1].Columns[0].ColumnName.Equals("Message") ||
                                ds.Tables[1].Columns[0].ColumnName.Equals("ErrMsg"))
                            {
                                if (!cedMsg.Checked)
                                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage(ds.Tables[1].Rows[0][0].ToString());
                                else
                                    ErrLog(txtExpressWaybill.Text, OrderNumber,
                                           ds.Tables[1].Rows[0][0].ToString());
                                return;
                            }
                            // The column name is compared in lower case, so NoMsg and NOMSG both
                            // match. A value of "强制验货成功" means the server has already completed a
                            // forced inspection, so the form only reports completion, logs it,
                            // plays the done sound and stops.
                            if (ds.Tables[1].Columns[0].ColumnName.ToLower().Equals("nomsg"))
                            {
                                if (ds.Tables[1].Rows[0][0].ToString() == "强制验货成功")
                                {
                                    lblErrorMsg.Text = "单号：" + txtExpressWaybill.Text + "强制验货完成。";
                                    Log(@"后台强制验货：" + txtExpressWaybill.Text + "，" + OrderNumber);
                                    PlaySound(PlaySoundType.验货完成, false);
                                    return;
                                }
                            }
                        }
                        // Order data is laid out only when at least three tables came back.
                        // Otherwise the else branch below purges the grids and reports that
                        // nothing was found.
                        if (ds != null && ds.Tables.Count >= 3)
                        {
                            // A product table with exactly one row and an ErrMsg column is an
                            // error result, not a product list. Re-inspection and the box tab are
                            // disabled before the message is shown.
                            if (ds.Tables[2].Rows.Count == 1 &&
                                ds.Tables[2].Columns.Contains("ErrMsg"))
                            {
                                SetReExamineGoodsUnEnable();
                                xtraTabPageBox.PageEnabled = false;
                                if (!cedMsg.Checked)
                                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage(ds.Tables[2].Rows[0]["ErrMsg"].ToString());
                                else ErrLog(txtExpressWaybill.Text,
                                       OrderNumber, ds.Tables[2].Rows[0]["ErrMsg"].ToString());
                                return;
                            }
                            // An empty order header means nothing matched. The grids are not
                            // rebound, and the method continues to the final text selection.
                            if (ds.Tables[1].Rows.Count == 0)
                            {
                                SetReExamineGoodsUnEnable();
                                xtraTabPageBox.PageEnabled = false;
                                if (!cedMsg.Checked)
                                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage("此快递单号或订单号没有数据！");
                                else
                                    ErrLog(txtExpressWaybill.Text, OrderNumber, "此快递单号或订单号没有数据！");
                            }
                            else
                            {
                                // The tables get fixed names before binding, so the order and
                                // product sources receive tables named Order and Product.
                                DataTableToName(ds);
                                BindingSourceAddDataSource(bsOrder, ds.Tables[1]);
                                // The product source is emptied first. If table 2 has no rows, no
                                // products from the previous order stay bound, and the sorting
                                // branch below sees a null DataSource.
                                bsProduct.DataSource = null;
                                if (ds.Tables[2].Rows.Count > 0)
                                {
                                    // Suit quantities in table 5 are bound only when that table
                                    // exists and has rows.
                                    if (ds.Tables.Count > 5 && ds.Tables[5].Rows.Count > 0)
                                    {
                                        BindingSourceAddDataSource(bsSuitNum, ds.Tables[5]);
                                    }

                                    if (InspectionWay == "分拣")
                                    {
                                        // A box-number column that already carries a Tag has it
                                        // reset to an empty string for the new order.
                                        if (gridView2.Columns["框号"] != null && gridView2.Columns["框号"].Tag != null)
                                            gridView2.Columns["框号"].Tag = "";
                                        //分拣，套装产品 在逻辑上特殊处理
                                        if (ds.Tables[2].Columns.Contains("NoMsg"))
                                        {
                                            CalculateKuangHao(ds.Tables[3]);
                                        }
                                        else
                                        {
                                            CalculateKuangHao(ds.Tables[2]);
                                        }
                                        // For each product whose name contains 【拆】, the row in
                                        // table 5 with the same 产品明细编号 and 相关产品编号 is looked up.
                                        // BoxNumberUpdate then rewrites 数量_框号 using the first
                                        // match's 套装包含数量. Any exception ends the loop silently, so
                                        // rows after the failing one keep their server values.
                                        try
                                        {
                                            for (int j = 0; j < ds.Tables[2].Rows.Count; j++)
                                            {
                                                if (ds.Tables[2].Rows[j]["产品名称"].ToString().Contains("【拆】"))
                                                {
                                                    DataRow[] drs = ds.Tables[5].Select("产品明细编号='" +
                                                        ds.Tables[2].Rows[j]["产品明细编号"].ToString() + "' and 相关产品编号='" +
                                                        ds.Tables[2].Rows[j]["相关产品编号"].ToString() + "'");
                                                    if (drs.Length > 0)
                                                    {
                                                        ds.Tables[2].Rows[j]["数量_框号"] =
                                                            BoxNumberUpdate(ds.Tables[2].Rows[j]["数量_框号"].ToString(),
                                                            Convert.ToInt32(drs[0]["套装包含数量"]));
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        if (InspectionWay == "分拣")
                                        {
                                            // hasRight is false only when table 7 exists and is
                                            // empty. For example, with seven tables (indexes 0 to
                                            // 6), Tables.Count > 7 is false, so hasRight becomes
                                            // true.
                                            if (ds.Tables.Count > 7 && ds.Tables[7].Rows.Count == 0)
                                            {
                                                hasRight = false;
                                            }
                                            else
                                            {
                                                hasRight = true;
                                            }
                                        }
                                    }


                                    // The product grid binds to table 3 when table 2 carries
                                    // NoMsg, and to table 2 otherwise, matching the choice made
                                    // for the box-number calculation.
                                    if (ds.Tables[2].Columns.Contains("NoMsg"))
                                    {
                                        BindingSourceAddDataSource(bsProduct, ds.Tables[3]);
                                    }
                                    else
                                    {
                                        BindingSourceAddDataSource(bsProduct, ds.Tables[2]);
                                    }

                                    if (InspectionWay == "分拣")
                                    {
                                        // kerOrders gathers the table 6 waybills only when at
                                        // least one product row already has 验货数量 above zero. The
                                        // break after the first such row keeps table 6 from being
                                        // added twice. For example, rows with 验货数量 "", "0" and "2"
                                        // trigger on the third row; waybills A and B become "A,B,"
                                        // and are trimmed to "A,B".
                                        string kerOrders = "";
                                        if (!ds.Tables[2].Columns.Contains("NoMsg"))
                                        {
                                            foreach (DataRow dr in ds.Tables[2].Rows)
                                            {
                                                if (dr["验货数量"] != null && !string.IsNullOrEmpty(dr["验货数量"].ToString()) && int.Parse(dr["验货数量"].ToString()) > 0)
                                                {
                                                    if (ds.Tables.Count > 6)
                                                    foreach (DataRow dr2 in ds.Tables[6].Rows) //产品已验货的订单号集合
                                                    {
                                                        kerOrders += dr2["快递单号"].ToString() + ",";
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            foreach (DataRow dr in ds.Tables[3].Rows)
                                            {
                                                if (dr["验货数量"] != null && !string.IsNullOrEmpty(dr["验货数量"].ToString()) && int.Parse(dr["验货数量"].ToString()) > 0)
                                                {
                                                    if (ds.Tables.Count > 6)
                                                    foreach (DataRow dr2 in ds.Tables[6].Rows) //产品已验货的订单号集合
                                                    {
                                                        kerOrders += dr2["快递单号"].ToString() + ",";
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        kerOrders = kerOrders.TrimEnd(',');


                                        // If earlier inspections exist, the user must confirm a
                                        // re-inspection. Cancel returns with the waybill text
                                        // selected for a new scan. OK logs the reset and runs
                                        // ReexamineGoods before loading continues.
                                        if (!string.IsNullOrEmpty(kerOrders))
                                        {
                                            MsgOkCanelForm msg = new MsgOkCanelForm();
                                            msg.Message = "该二次分拣单中有未验货完成的订单，是否重验?";
                                            msg.StartPosition = FormStartPosition.CenterParent;
                                            PlaySound(PlaySoundType.单品未通过, false);
                                            DialogResult result = msg.ShowDialog();
                                            if (result == DialogResult.Cancel)
                                            {
                                                txtExpressWaybill.Focus();
                                                txtExpressWaybill.SelectAll();
                                                return;
                                            }
                                            else
                                            {
                                                Log(@"重置验货：" + txtExpressWaybill.Text + "，" + OrderNumber);
                                            }
                                            ReexamineGoods();
                                        }
                                    }

                                    // The productQuantity read after CalcProductQuantity(ds) is
                                    // shown on the total label of the active mode.
                                    CalcProductQuantity(ds);
                                    if (InspectionWay == "普通验货")
                                        lblTotalExaminedGoodsQuantity.Text = productQuantity.ToString();
                                    else if (InspectionWay == "分拣")
                                        labelControl2.Text = productQuantity.ToString();
                                }

                                // enable starts true, and only normal mode asks HandleOrder about
                                // the header. When it is false, all of the binding below is
                                // skipped, but the barcode inputs are still made writable at the
                                // end.
                                bool enable = true;
                                if (InspectionWay == "普通验货")
                                {
                                    enable = HandleOrder(ds.Tables[1]);
                                    if (enable)
                                    {
                                        if (ds != null && ds.Tables.Count > 6 && ds.Tables[6].Rows.Count > 0)
                                        {
                                            // External status and the customer-service remark come
                                            // from row 0 of table 6, and both are trimmed before
                                            // the exact string comparisons.
                                            string state = ds.Tables[6].Rows[0]["外部订单状态"].ToString().Trim();
                                            string remark = ds.Tables[6].Rows[0]["客服备注"].ToString().Trim();
                                            // Refund-pending states warn unless the
                                            // customer-service remark contains the marker
                                            // "zendazo_yxtg". Cancel zeroes both counters and
                                            // stops. In silent mode only the label is set and
                                            // loading continues.
                                            if ((state.Equals("待退款部分退款") || state.Equals("待退款全部退款") || state.Equals("预退款")) && remark.IndexOf("zendazo_yxtg") < 0)
                                            {
                                                if (!cedMsg.Checked)
                                                {
                                                    MsgOkCanelForm msg = new MsgOkCanelForm();
                                                    msg.StartPosition = FormStartPosition.CenterParent;
                                                    msg.SureText = "继续";
                                                    msg.CancelText = "否";
                                                    msg.Message = "此订单外部平台存在预退款单,是否继续?";
                                                    if (msg.ShowDialog() == DialogResult.Cancel)
                                                    {
                                                        lblExaminedGoodsQuantity.Text = "0";
                                                        lblTotalExaminedGoodsQuantity.Text = "0";
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    lblErrorMsg.Text = "此订单外部平台存在预退款单！";
                                                }
                                            }

                                            // The three status checks are separate exact
                                            // comparisons on one trimmed value, so at most one of
                                            // them matches. Cancel in each dialog zeroes both
                                            // counters and stops. In silent mode the warning only
                                            // replaces lblErrorMsg and loading goes on.
                                            if (state.Equals("交易关闭"))
                                            {
                                                if (!cedMsg.Checked)
                                                {
                                                    MsgOkCanelForm msg = new MsgOkCanelForm();
                                                    msg.StartPosition = FormStartPosition.CenterParent;
                                                    msg.SureText = "继续";
                                                    msg.CancelText = "否";
                                                    msg.Message = "此订单外部订单状态为交易关闭,是否继续?";
                                                    if (msg.ShowDialog() == DialogResult.Cancel)
                                                    {
                                                        lblExaminedGoodsQuantity.Text = "0";
                                                        lblTotalExaminedGoodsQuantity.Text = "0";
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    lblErrorMsg.Text = "此订单外部订单状态为交易关闭！";
                                                }
                                            }

                                            if (state.Equals("已发货"))
                                            {
                                                if (!cedMsg.Checked)
                                                {
                                                    MsgOkCanelForm msg = new MsgOkCanelForm();
                                                    msg.StartPosition = FormStartPosition.CenterParent;
                                                    msg.SureText = "继续";
                                                    msg.CancelText = "否";
                                                    msg.Message = "此订单外部订单状态为已发货,是否继续?";
                                                    if (msg.ShowDialog() == DialogResult.Cancel)
                                                    {
                                                        lblExaminedGoodsQuantity.Text = "0";
                                                        lblTotalExaminedGoodsQuantity.Text = "0";
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    lblErrorMsg.Text = "此订单外部订单状态为已发货！";
                                                }
                                            }
                                        }
                                    }
                                }
                                // From here the order counts as found: re-inspection is enabled
                                // and the found sound plays before the grids are filled.
                                if (enable)
                                {
                                    sbReexamineGoods.Enabled = true;
                                    PlaySound(PlaySoundType.找到快递单, false);
                                    if (ds.Tables[1].Rows.Count > 0)
                                    {
                                        try
                                        {
                                            // With checkEdit1 unchecked, the picker fields are
                                            // filled from the header. With it checked, the
                                            // header's 配货员 value is copied into every product
                                            // row's 配货員 column instead, and the fields are left
                                            // alone.
                                            if (!checkEdit1.Checked)
                                            {
                                                if (InspectionWay == "普通验货")
                                                {
                                                    txtPickingMember.Text = ds.Tables[1].Rows[0]["配货员"].ToString().Trim();
                                                    textEditPT.Text = ds.Tables[1].Rows[0]["配货员姓名"].ToString().Trim();
                                                }
                                                else if (InspectionWay == "分拣")
                                                {
                                                    textEdit2.Text = ds.Tables[1].Rows[0]["配货员"].ToString().Trim();
                                                }
                                            }
                                            else
                                            {
                                                if (ds.Tables.Count > 2)
                                                {
                                                    if (ds.Tables[2].Columns.Contains("配货员"))
                                                    {
                                                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                                                        {
                                                            ds.Tables[2].Rows[i]["配货员"] = ds.Tables[1].Rows[0]["配货员"].ToString().Trim();
                                                        }
                                                    }
                                                }
                                            }

                                            // OrderNumber comes from 订单编号 in normal mode and from
                                            // 分拣单号 in sorting mode. It is the order value that
                                            // later Log and ErrLog calls write. A missing column
                                            // lands in the catch below, which reports the error
                                            // and lets loading continue.
                                            if (InspectionWay == "普通验货")
                                                OrderNumber = ds.Tables[1].Rows[0]["订单编号"].ToString().Trim();
                                            else if (InspectionWay == "分拣")
                                                OrderNumber = ds.Tables[1].Rows[0]["分拣单号"].ToString().Trim();

                                            Log(@"开始验货：" + txtExpressWaybill.Text + "，" + OrderNumber);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (!cedMsg.Checked)
                                                TALVENO.Helper.ZendazoPublic.ShowDialogMessage(
                                                    "读取配货员和订单编号异常：" + ex.ToString() + "\r\n正确列名为：配货员，订单编号。");
                                            else
                                                ErrLog(txtExpressWaybill.Text,
                                                OrderNumber, "读取配货员和订单编号异常：" + ex.ToString() + "\r\n正确列名为：配货员，订单编号。");
                                        }
                                    }

                                    if (InspectionWay == "普通验货")
                                    {
                                        // Normal mode binds the product grid and applies read-only
                                        // settings. An existing but empty table 7 locks 验货数量 and
                                        // clears hasRight. The id and id430 columns are hidden
                                        // when present.
                                        gControlProduct.DataSource = bsProduct;

                                        SetProductGridColumnReadOnly();
                                        if (ds.Tables.Count > 7 && ds.Tables[7].Rows.Count == 0 &&
                                            gvProduct.Columns["验货数量"] != null)
                                        {

                                            gvProduct.Columns["验货数量"].OptionsColumn.ReadOnly = true;
                                            hasRight = false;
                                        }
                                        if (gvProduct.Columns["id"] != null)
                                        {
                                            gvProduct.Columns["id"].Visible = false;
                                        }
                                        if (gvProduct.Columns["id430"] != null)
                                        {
                                            gvProduct.Columns["id430"].Visible = false;
                                        }
                                    }
                                    else if (InspectionWay == "分拣")
                                    {
                                        // Sorting mode regenerates the grid columns only when
                                        // there is no table or the column count differs from the
                                        // grid's, so existing column settings survive reloads of
                                        // the same shape. Grouping by 类型 happens between BeginSort
                                        // and EndSort, so the view re-sorts once, and the finally
                                        // block ensures EndSort runs.
                                        DataTable dt = (DataTable)bsProduct.DataSource;
                                        grdFengjian.DataSource = bsProduct;
                                        if (dt == null || dt.Columns.Count != grvFengjian.Columns.Count)
                                        {
                                            grdFengjian.MainView.PopulateColumns();
                                        }
                                        grvFengjian.BeginSort();
                                        try
                                        {
                                            grvFengjian.ClearGrouping();

                                            if (grvFengjian.Columns["类型"] != null)
                                                grvFengjian.Columns["类型"].GroupIndex = 0;
                                        }
                                        finally
                                        {
                                            grvFengjian.EndSort();
                                        }
                                        grvFengjian.ExpandAllGroups();
                                        SetFenJianProductGridColumnReadOnly();
                                    }
                                    // A header flagged for forced inspection finishes the order
                                    // immediately. The debug grids are hidden, and the method
                                    // returns before the barcode tables are bound or focus moves.
                                    if (IsMandatoryExamineGoods(ds.Tables[1]))
                                    {
                                        MandatoryExamineGoods();
                                        lblErrorMsg.Text = "单号：" + txtExpressWaybill.Text + "强制验货完成。";
                                        Log(@"强制验货：" + txtExpressWaybill.Text + "，" + OrderNumber);
                                        gridControl1.Visible = false;
                                        gridControl3.Visible = false;
                                        return;
                                    }
                                    // Backup barcodes from table 3 feed bsBackupBarcode. Only in
                                    // debug mode is the raw table also shown in gridControl1.
                                    if (ds.Tables.Count > 3 && ds.Tables[3] != null && ds.Tables[3].Rows.Count > 0)
                                    {
                                        BindingSourceAddDataSource(bsBackupBarcode, ds.Tables[3]);
                                        if (isDebug)
                                        {
                                            gridControl1.Visible = true;
                                            gridControl1.DataSource = ds.Tables[3];
                                        }
                                    }
                                    else
                                    {
                                        gridControl1.Visible = false;
                                    }
                                    // The set-code list is emptied before rebinding so that codes
                                    // from the previous order do not remain. Any exception from
                                    // clearing is ignored.
                                    try
                                    {
                                        if (bsSetCode.List.Count > 0)
                                            bsSetCode.List.Clear();
                                    }
                                    catch { }
                                    // Set codes from table 4 are bound when present. As with
                                    // backup barcodes, the raw table is shown only in debug mode.
                                    if (ds.Tables.Count > 4 && ds.Tables[4].Rows.Count > 0)
                                    {
                                        BindingSourceAddDataSource(bsSetCode, ds.Tables[4]);
                                        if (isDebug)
                                        {
                                            gridControl3.Visible = true;
                                            gridControl3.DataSource = ds.Tables[4];
                                        }
                                    }
                                    else
                                    {
                                        gridControl3.Visible = false;
                                    }
                                    // Whenever table 6 has rows, they are bound to the box-number
                                    // list source.
                                    if (ds.Tables.Count > 6 && ds.Tables[6].Rows.Count > 0)
                                    {
                                        BindingSourceAddDataSource(bsFenJianKuangNumList, ds.Tables[6]);
                                    }

                                    // The order grid binds last, after every product-side source
                                    // is filled. Focus then goes to the scan input of the active
                                    // mode.
                                    gControlExpressWaybill.DataSource = bsOrder;
                                    if (InspectionWay == "普通验货")
                                    {
                                        txtProductBarcode.Focus();
                                    }
                                    else
                                    {
                                        textEdit1.Focus();
                                    }

                                    // 订单编号 in the order grid and 相关产品数量 in the sorting grid are
                                    // hidden whenever they exist and are visible.
                                    if (gvExpressWaybill.Columns["订单编号"] != null && gvExpressWaybill.Columns["订单编号"].Visible)
                                        gvExpressWaybill.Columns["订单编号"].Visible = false;

                                    if (grvFengjian.Columns["相关产品数量"] != null && grvFengjian.Columns["相关产品数量"].Visible)
                                        grvFengjian.Columns["相关产品数量"].Visible = false;
                                    if (InspectionWay == "普通验货")
                                    {
                                        // Normal mode groups products by 类型 inside one sort batch.
                                        // If that column is missing, the exception is swallowed
                                        // and the grid stays ungrouped.
                                        gvProduct.BeginSort();
                                        try
                                        {
                                            try
                                            {
                                                gvProduct.ClearGrouping();
                                                gvProduct.Columns["类型"].GroupIndex = 0;
                                            }
                                            catch
                                            { }
                                        }
                                        finally
                                        {
                                            gvProduct.EndSort();
                                        }
                                        gvProduct.ExpandAllGroups();
                                    }
                                    else if (InspectionWay == "分拣")
                                    {
                                        // Outside debug mode the box-detail columns are hidden.
                                        // The second one is touched only when 框号明细 exists.
                                        if (!isDebug)
                                        {
                                            if (grvFengjian.Columns["框号明细"] != null)
                                            {
                                                grvFengjian.Columns["框号明细"].Visible = false;
                                                grvFengjian.Columns["框号明细_数量_框号"].Visible = false;
                                            }
                                        }
                                        grvFengjian.BeginSort();
                                        try
                                        {
                                            grvFengjian.ClearGrouping();
                                            if (grvFengjian.Columns["类型"] != null)
                                                grvFengjian.Columns["类型"].GroupIndex = 0;
                                        }
                                        finally
                                        {
                                            grvFengjian.EndSort();
                                        }
                                        grvFengjian.ExpandAllGroups();
                                    }
                                }

                                // Both barcode inputs become writable on every path that has an
                                // order header, even when HandleOrder returned false.
                                txtProductBarcode.Properties.ReadOnly = false;
                                textEdit1.Properties.ReadOnly = false; 
                            }
                        }
                        else
                        {
                            // Fewer than three tables leaves the grids purged, and the box tab is
                            // disabled with a not-found message.
                            PurgeGridViewData();

                            if (ds == null || ds.Tables.Count < 3)
                            {
                                xtraTabPageBox.PageEnabled = false;
                                if (!cedMsg.Checked)
                                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage("此快递单号、分拣单号或订单号没有数据！");
                                else
                                    ErrLog(txtExpressWaybill.Text, OrderNumber, "此快递单号、分拣单号或订单号没有数据！");
                            }
                        }

                        // Selecting the barcode text lets the next scan replace it instead of
                        // appending to it.
                        if (InspectionWay == "普通验货")
                            txtProductBarcode.SelectAll();
                        else if (InspectionWay == "分拣")
                            textEdit1.SelectAll();
                    }
                }
            }
            else
            {
                if (!cedMsg.Checked)
                    TALVENO.Helper.ZendazoPublic.ShowDialogMessage("请输入快递单号、分拣单号或订单号！");
                else
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "请输入快递单号、分拣单号或订单号！");
            }
        }

        /// <summary>
        /// Plays the failure sound and writes "单号：{waybill}，{order}\t时间：{now}\t错误信息：{err}" through
        /// config.WriteErrLogs. It then focuses the scan field and selects its text:
        /// txtExpressWaybill in normal mode, textEdit1 otherwise. Exceptions are swallowed, so a
        /// logging failure never interrupts the caller.
        /// </summary>
        private void ErrLog(string numorder, string ac0018, string err)
        {
            try
            {
                PlaySound(PlaySoundType.单品未通过, false);
                string log = string.Format("单号：{0}，{1}\t时间：{2}\t错误信息：{3}", numorder, ac0018,
                    DateTime.Now.ToString(), err);

                config con = new config();
                con.WriteErrLogs(log);

                if (InspectionWay == "普通验货")
                {
                    txtExpressWaybill.Focus();
                    txtExpressWaybill.SelectionStart = 0;
                    txtExpressWaybill.SelectionLength = txtExpressWaybill.Text.Length;
                }
                else
                {
                    textEdit1.Focus();
                    textEdit1.SelectionStart = 0;
                    textEdit1.SelectionLength = textEdit1.Text.Length;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This overload puts tc0013 after the waybill as the product-detail number; it fills
        /// format slot {4} even though it is the fourth argument. Unlike the three-argument
        /// overload, it always refocuses txtExpressWaybill, whatever the mode.
        /// </summary>
        private void ErrLog(string numorder, string ac0018, string tc0013, string err)
        {
            try
            {
                PlaySound(PlaySoundType.单品未通过, false);
                string log = string.Format("单号：{0}：产品明细编号：{4}，{1}\t时间：{2}\t错误信息：{3}", numorder, ac0018,
                    DateTime.Now.ToString(), err, tc0013);

                config con = new config();
                con.WriteErrLogs(log);

                txtExpressWaybill.Focus();
                txtExpressWaybill.SelectionStart = 0;
                txtExpressWaybill.SelectionLength = txtExpressWaybill.Text.Length;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Appends the message and the current time, separated by a tab, through config.WriteLogs.
        /// Any exception is ignored.
        /// </summary>
        private void Log(string msg)
        {
            try
            {
                string log = string.Format("{0}\t时间：{1}", msg,
                    DateTime.Now.ToString());

                config con = new config();
                con.WriteLogs(log);
            }
            catch
            {
            }
        }


        /// <summary>
        /// A new PlaySounder is created for each call. iswait is passed through, and every call in
        /// this code passes false.
        /// </summary>
        private static void PlaySound(PlaySoundType type, bool iswait)
        {
            PlaySounder ps = new PlaySounder();
            ps.PlaySoundBySoundType(type, iswait);
        }


        /// <summary>
        /// Resets everything an inspection accumulates: the submit and OK lists, boxHelper,
        /// lstProductDetail, ht, the single-product count and all four counter labels. It
        /// re-enables the inputs, menu and box tab. In normal mode 验货数量 becomes editable again,
        /// while 相关产品数量 and 产品明细编号 stay read-only.
        /// </summary>
        private void ClearExamineGoodsQuantity()
        {
            SumbitList.Clear();
            okNumList.Clear();

            if (InspectionWay == "普通验货")
            {
                if (gvProduct.Columns["验货数量"] != null)
                    gvProduct.Columns["验货数量"].OptionsColumn.ReadOnly = false;
                if (gvProduct.Columns["相关产品数量"] != null)
                    gvProduct.Columns["相关产品数量"].OptionsColumn.ReadOnly = true;
                if (gvProduct.Columns["产品明细编号"] != null)
                    gvProduct.Columns["产品明细编号"].OptionsColumn.ReadOnly = true;
            }

            txtProductBarcode.Enabled = true;
            txtPickingMember.Enabled = true;
            textEditPT.Enabled = true;
            textEdit1.Enabled = true;
            textEdit2.Enabled = true;

            sbAddOneBox.Enabled = true;
            msMenu.Enabled = true;
            sbHangOders.Enabled = true;
            xtraTabPageBox.PageEnabled = true;

            lblErrorMsg.Text = "";

            boxHelper.Clear();

            lstProductDetail.Clear();
            ht.Clear();
            singleProductPastQuantity = 0;
            if (InspectionWay == "普通验货")
            {
                txtProductBarcode.SelectAll();
            }
            else if (InspectionWay == "分拣")
            {
                textEdit1.SelectAll();
            }
            lblExaminedGoodsQuantity.Text = "0";
            lblTotalExaminedGoodsQuantity.Text = "0";

            labelControl4.Text = "0";
            labelControl2.Text = "0";
        }

        /// <summary>
        /// Names tables only when there are at least three. Table 3 is named BarCode only when
        /// there are exactly four, so with five or more tables it keeps the server's name.
        /// </summary>
        private void DataTableToName(DataSet ds)
        {
            if (ds.Tables.Count >= 3)
            {
                ds.Tables[1].TableName = "Order";
                ds.Tables[2].TableName = "Product";

                if (ds.Tables.Count == 4)
                {
                    ds.Tables[3].TableName = "BarCode";
                }
            }
        }


        /// <summary>
        /// Reads the flag from the header's first row; "1" or "true" in any case counts as on. The
        /// result is also stored in isMandatoryExamineGoods. The only caller reaches this after
        /// confirming that the header has rows, so Rows[0] exists.
        /// </summary>
        private bool IsMandatoryExamineGoods(DataTable dataTable) //是否强制验货
        {
            if (dataTable.Rows[0]["是否开启强制验货"].ToString() == "1" || dataTable.Rows[0]["是否开启强制验货"].ToString().ToLower() == "true")
            {
                isMandatoryExamineGoods = true;
                return true;
            }
            else
            {
                isMandatoryExamineGoods = false;
                return false;
            }
        }

    }
}
