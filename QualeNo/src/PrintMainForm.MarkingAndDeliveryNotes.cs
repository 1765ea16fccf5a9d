/*
 * Loads the focused order's detail lines, saves internal memos, sets and clears the printed mark
 * on orders, and prints delivery notes from a report template. Selecting a list row calls
 * SelectMX, which fills the detail grid from a local XML detail file when one exists and from the
 * server otherwise. The mark and unmark actions scan every list row whose 选择 cell is "True" and
 * stop at the first row that fails a status rule. When all rows pass and the user confirms, they
 * send the collected order numbers to a server BLL and reload the list through UCQuery. Printing
 * validates the selection, numbers the orders, builds a master/detail DataSet and renders a .repx
 * layout with XtraReport. The form fields Mygridview, MyParamters, strXml and isPrintPreview carry
 * state between these handlers.
 */
namespace QualeNo
{
    #region 加载类库引用
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using System.IO;
    using System.Xml.Serialization;
    using System.Web;
    using System.Runtime.CompilerServices;

    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.Utils.Paint;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Container;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Filtering;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Popup;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    #endregion

    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        #region 选择明细
        /// <summary>
        /// Loads the detail for the order at the given row handle and copies its buyer ID, internal
        /// memo and express number into the form, storing the handle in SelectRowsNum. Any
        /// exception is swallowed, so a failure partway leaves the form partly updated with no
        /// message.
        /// </summary>
        private void SelectMX(int FocusedRowHandle)
        {
            try
            {
                #region 加载订单明细(编辑模式)
                // Nothing happens when the order-number cell is null, for example for an invalid
                // handle.
                if (grdwList.GetRowCellValue(FocusedRowHandle, "订单编号") != null)
                {
                    // The detail is loaded before the other cells are read, so orderNum and the
                    // detail grid are already updated if a later cell read throws.
                    SelectOrderDetail(grdwList.GetRowCellValue(FocusedRowHandle, "订单编号").ToString().Trim());
                    txtBuyerId.Text = grdwList.GetRowCellValue(FocusedRowHandle, "买家ID").ToString().Trim();
                    txtMemoHis.Text = grdwList.GetRowCellValue(FocusedRowHandle, "内部便签").ToString().Trim();
                    ExpressNum = grdwList.GetRowCellValue(FocusedRowHandle, "快递单号").ToString().Trim();
                    SelectRowsNum = FocusedRowHandle;
                    // The saved detail column layout is applied only on the first successful
                    // selection, so later selections keep whatever layout the user set during the
                    // session.
                    if (!blnLoadDetailColumnStyle)
                    {
                        QualeNo.Helper.VelteLio.GridViewLocalSet.SelectColumnFromLocal("订单打印订单明细", ref this.grdwDetail);
                        blnLoadDetailColumnStyle = true;
                    }
                }
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both branches produce a DataSet whose second table holds the order's detail lines, and
        /// that table becomes the detail grid's source; in the local branch the first table is an
        /// empty placeholder.
        /// </summary>
        private void SelectOrderDetail(string strOrderNo)//加载明细列表
        {
            // orderNum holds the requested order even if loading fails afterwards.
            orderNum = strOrderNo;
            DataSet ds = new DataSet();
            string path,xsch;
            // path is the XML data file and xsch its schema; the local branch is used only when
            // both files exist.
            GetLocalDataPath(out path, out xsch);
            if (File.Exists(path) && File.Exists(xsch))
            {
                DataSet dsLocal = new DataSet();
                DataTable dt = new DataTable();
                DataTable dtAllDetail = new DataTable();
                DataTable dtOneOrderDetail = new DataTable();
                // The schema is read first so the columns and types exist before ReadXml fills in
                // the rows.
                dtAllDetail.ReadXmlSchema(xsch);
                dtAllDetail.ReadXml(path);
                // Clone copies only the structure, giving an empty table with the same columns to
                // receive this order's rows.
                dtOneOrderDetail = dtAllDetail.Clone();
                // The empty table takes slot 0 so the detail lands at index 1, matching the layout
                // of the server result.
                dsLocal.Tables.Add(dt);
                System.Data.DataRow[] orderas = null;
                // Single quotes are doubled so the order number stays inside the filter literal;
                // A'1 becomes the filter 订单编号='A''1'.
                orderas = dtAllDetail.Select("订单编号='" + strOrderNo.Replace("'", "''") + "'");
                if (orderas.Length > 0)
                {
                    for (int i = 0; i < orderas.Length; i++)
                    {
                        // ItemArray copies the values into a new row, because a DataRow cannot be
                        // added to a second table.
                        dtOneOrderDetail.Rows.Add(orderas[i].ItemArray);
                    }
                }
                dsLocal.Tables.Add(dtOneOrderDetail.Copy());
                ds = dsLocal;
            }
            else
            {
                QualeNo.Server.BLL.WFPUSER_T0408ServerBLL pp = new QualeNo.Server.BLL.WFPUSER_T0408ServerBLL();
                // Server fallback; the BLL reports failure through its Err property rather than by
                // throwing.
                ds = pp.SelectOrderDetailsByOrderNumber(orderNum);
                string errmsg = pp.Err;
                // On error the message is shown and the detail grid keeps its previous data
                // source.
                if (errmsg != "")
                {
                    MessageBox.Show("加载订单明细列表时发生错误!原因:" + errmsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // A result with fewer than two tables leaves the detail grid unchanged.
            if (ds != null && ds.Tables.Count > 1)
            {
                grdOrderDetail.DataSource = ds.Tables[1];
                TALVENO.Helper.DevGridViewHelper gh = new TALVENO.Helper.DevGridViewHelper();
                gh.ColunmsToDateTime(grdwDetail);

            }
        }

        #endregion

        #region 主窗体事件
        /// <summary>
        /// 窗体刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshTheList(object sender, ItemClickEventArgs e)
        {
            // Re-runs the current query through UCQuery, which reloads the list. The select-all
            // button caption is then reset to its initial text.
            UCQuery.btnok(sender, e);
            barBtnSelect1.Caption = "全选(&A)";
        }

        private void frmQualeNo_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                XMLOperating x = new XMLOperating();
                string XML_barChkPrintPre = x.G_GetXml(strXml, "订单打印", "是否打印预览", "") + "".Trim();
                // Saves the preview toggle to strXml as 是 or 否 under 订单打印/是否打印预览. Exceptions are
                // ignored so that closing the form never fails because of this step.
                x.G_WriteXML(strXml, "订单打印", "是否打印预览", barChkPrintPre.Checked == true ? "是" : "否");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 保存样式到本地
        /// </summary>
        private void SaveGridViewStyleLocal()
        {
            try
            {
                // The list and detail layouts are stored under separate keys; the detail key is
                // the same one SelectMX reads.
                QualeNo.Helper.VelteLio.GridViewLocalSet.AddorUpdateColumnToLocal("订单打印订单列表", this.grdwList.Columns);
                QualeNo.Helper.VelteLio.GridViewLocalSet.AddorUpdateColumnToLocal("订单打印订单明细", this.grdwDetail.Columns);
            }
            catch (Exception) { }
        }

        private void barButtonItem16_ItemClick(object sender, ItemClickEventArgs e)
        {

        }
        /// <summary>
        /// 保存备注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveMemo_Click(object sender, EventArgs e)
        {
            // Requires a focused data row; with handle -1 the click does nothing.
            if (grdwList.FocusedRowHandle > -1)
            {
                this.Cursor = Cursors.WaitCursor;
                // Straight single quotes are replaced by the typographic ’ before sending, and the
                // text box shows the replaced text.
                if (txtMemoNew.Text.Trim().Contains("'"))
                {
                    txtMemoNew.Text = txtMemoNew.Text.Replace("'", "’");
                }
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL p = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                // The current memo from txtMemoHis and the new text are both sent together with
                // the focused order number.
                p.UpdateInternalNotesByOrderNumber(grdwList.GetRowCellValue(grdwList.FocusedRowHandle, "订单编号").ToString().Trim(), txtMemoHis.Text, txtMemoNew.Text);
                string errmsg = p.Err;
                if (errmsg != "")
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("追加内部便签时发生错误!" + errmsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    QualeNo.Server.BLL.WFPCODE_TD0504ServerBLL a = new QualeNo.Server.BLL.WFPCODE_TD0504ServerBLL();
                    // The append-mode parameter is read only after the server update has
                    // succeeded.
                    string SelectedObjjc = a.SelectObjjcByObjname("110501021");//订单备注是否启用追加方式
                    errmsg = a.Err;
                    if (!errmsg.Trim().Equals(""))
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("追加内部便签时发生错误!" + errmsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // In append mode the grid cell and the memo box become old plus new, trimmed,
                    // so "A" and "B" give "AB"; otherwise the new text replaces the old.
                    if (SelectedObjjc.Equals("1"))//启用
                    {
                        grdwList.SetRowCellValue(grdwList.FocusedRowHandle, "内部便签", txtMemoHis.Text.Trim() + txtMemoNew.Text.Trim());
                        txtMemoHis.Text = txtMemoHis.Text.Trim() + txtMemoNew.Text.Trim();
                    }
                    else
                    {
                        grdwList.SetRowCellValue(grdwList.FocusedRowHandle, "内部便签", txtMemoNew.Text.Trim());
                        txtMemoHis.Text = txtMemoNew.Text.Trim();
                    }
                    // The new-memo box is cleared only on success, so after an error the typed
                    // text is still there for another try.
                    txtMemoNew.Text = "";
                    this.Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        #region 窗体控件事件
        /// <summary>
        /// 标记打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void barButtonItem1_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            // Closing the editor and updating the row commits a pending check-box edit, so the 选择
            // values that MarkPrint reads include the latest click.
            grdOrderList.FocusedView.CloseEditor();
            grdOrderList.FocusedView.UpdateCurrentRow();
            // MarkPrint reads its rows from Mygridview, so the field must point to the list before
            // the call.
            Mygridview = this.grdwList;
            var ds = new DataSet();
            var bllCode = new QualeNo.Server.BLL.WFPCODE_TD0504ServerBLL();
            ds = bllCode.SelectParameters("WT_USR_T0934_49");
            // Only a result with exactly two tables is used: each row of the second table becomes
            // a 编码→值 entry handed to UCQuery. A duplicate 编码 makes Dictionary.Add throw, and
            // nothing here catches it.
            if (ds != null && ds.Tables.Count == 2)
            {
                var myParameters = new Dictionary<string, string>();
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    myParameters.Add(dr["编码"].ToString(), dr["值"].ToString());
                }
                UCQuery.SetConfigValues(myParameters);
            }
            // LoadParameter runs before MarkPrint reads UCQuery.IsMoneyApproved and
            // GetRepeatedlyPrint.
            LoadParameter();
            // The list is reloaded only when MarkPrint reports success.
            if (MarkPrint("WT_USR_T0934_52", UCQuery.IsMoneyApproved, true, UCQuery.GetRepeatedlyPrint(), false))
                RefreshTheList(sender, e);

        }
        /// <summary>
        /// Checks every row of Mygridview whose 选择 is "True" against rule groups 1 to 7 in order
        /// and stops at the first failing row, selects it and shows that single error.
        /// IsMoneyApproved chooses which processing status is required. IsCheckRepeatedlyPrint and
        /// RepeatedlyPrint control reprinting, and IsOutPrint switches between the shipping-status
        /// check and the external-status check. It returns true only when every selected row
        /// passes, the user answers Yes and the server's Err is empty.
        /// </summary>
        public bool MarkPrint(string worktablename, bool IsMoneyApproved, bool IsCheckRepeatedlyPrint, bool? RepeatedlyPrint, bool IsOutPrint)
        {
            string chk = "False";
            int intRow = -1;
            string strErr = "";
            DataTable dtRes = new DataTable();
            dtRes.Columns.Add(new DataColumn("订单编号", Type.GetType("System.String")));
            for (int i = 0; i < Mygridview.RowCount; i++)
            {
                chk = Mygridview.GetRowCellValue(i, "选择").ToString();
                if (chk == "True")
                {
                    #region 1
                    // With financial approval enabled, 处理状态 must be 已财务审核; otherwise it must be
                    // 已确认.
                    if (IsMoneyApproved)
                    {
                        if (Mygridview.GetRowCellValue(i, "处理状态").ToString() != "已财务审核")
                        {
                            strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                            intRow = i;
                            Mygridview.SelectRow(intRow);
                            break;
                        }
                    }
                    else
                    {
                        if (Mygridview.GetRowCellValue(i, "处理状态").ToString() != "已确认")
                        {
                            strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单状态必须为[已确认]状态！";
                            intRow = i;
                            Mygridview.SelectRow(intRow);
                            break;
                        }
                    }
                    #endregion

                    #region 2
                    // The express number may be neither the text 外部快递打印 nor empty.
                    if (Mygridview.GetRowCellValue(i, "快递单号").ToString().Trim().Equals("外部快递打印"))
                    {

                        strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的 快递单号 不能为'外部快递打印'！";
                        intRow = i;
                        Mygridview.SelectRow(intRow);
                        break;
                    }
                    if (Mygridview.GetRowCellValue(i, "快递单号").ToString().Trim().Equals(""))
                    {
                        strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的 快递单号 不能为空！";
                        intRow = i;
                        Mygridview.SelectRow(intRow);
                        break;
                    }
                    #endregion

                    #region 3
                    // The row passes if any one holds: paid; cash on delivery in any of the
                    // encodings "True", "货到付款" or "1"; or a pending partial or full refund. For
                    // example, 付款状态 未付款 with 是否货到付款 "1" passes.
                    if (Mygridview.GetRowCellValue(i, "付款状态").ToString() != "已付款"
                        && Mygridview.GetRowCellValue(i, "是否货到付款").ToString() != "True"
                        && Mygridview.GetRowCellValue(i, "是否货到付款").ToString() != "货到付款"
                        && Mygridview.GetRowCellValue(i, "是否货到付款").ToString() != "1"
                        && Mygridview.GetRowCellValue(i, "付款状态").ToString() != "待退款部分退款"
                        && Mygridview.GetRowCellValue(i, "付款状态").ToString() != "待退款全部退款")
                    {
                        strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单付款状态必须为[已付款]、[待退款部分退款]、[待退款全部退款]状态或[货到付款]状态!";
                        intRow = i;
                        Mygridview.SelectRow(intRow);
                        break;
                    }
                    #endregion

                    #region 4
                    // A reprint is blocked only when the check is requested, the row is already
                    // printed and RepeatedlyPrint is false; a null RepeatedlyPrint counts as
                    // allowed because of ?? true.
                    if (IsCheckRepeatedlyPrint && Mygridview.GetRowCellValue(i, "已打印").ToString() == "True" && !(RepeatedlyPrint ?? true))
                    {
                        strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单打印状态必须为[未打印]状态! 或开启【允许订单多次打印】参数。";
                        intRow = i;
                        Mygridview.SelectRow(intRow);
                        break;
                    }
                    #endregion

                    #region 5
                    // Exactly one of groups 5 and 6 applies: a normal print requires 未发货, and an
                    // external print rejects rows whose external status is 已导入已打印.
                    if (!IsOutPrint)
                    {
                        if (Mygridview.GetRowCellValue(i, "发货状态").ToString() != "未发货")
                        {
                            strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单发货状态必须为[未发货]状态!";
                            intRow = i;
                            Mygridview.SelectRow(intRow);
                            break;
                        }
                    }
                    #endregion

                    #region 6
                    if (IsOutPrint)
                    {
                        if (Mygridview.GetRowCellValue(i, "外部处理状态").ToString() == "已导入已打印")
                        {
                            strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单外部处理状态为[已导入已打印]，不允许重复打印!";
                            intRow = i;
                            Mygridview.SelectRow(intRow);
                            break;
                        }
                    }
                    #endregion

                    #region 7
                    // Both the courier name and the express number must be non-null and non-empty;
                    // each null test comes before its ToString call.
                    if (Mygridview.GetRowCellValue(i, "快递公司名称") == null || Mygridview.GetRowCellValue(i, "快递公司名称").ToString() == ""
                       || Mygridview.GetRowCellValue(i, "快递单号") == null || Mygridview.GetRowCellValue(i, "快递单号").ToString() == "")
                    {
                        strErr = "选择的订单编号为[" + Mygridview.GetRowCellValue(i, "订单编号").ToString() + "]的订单必须填写快递公司和快递单号才可标记打印!";
                        intRow = i;
                        Mygridview.SelectRow(intRow);
                        break;
                    }
                    #endregion

                    // Only rows that passed every group are collected; because the loop breaks at
                    // the first failure, an error discards the whole batch.
                    DataRow dr = dtRes.NewRow();
                    dr["订单编号"] = this.Mygridview.GetRowCellValue(i, "订单编号").ToString();
                    dtRes.Rows.Add(dr);
                }
            }
            if (!strErr.Equals(""))
            {
                // The failing row is selected again just before the message, so it is highlighted
                // while the user reads it.
                Mygridview.SelectRow(intRow);
                MyHelper.ShowMessage(strErr);
                return false;
            }
            else
            {
                // Marking happens only after every selected row passes and the user confirms; on a
                // server error (MarkPrint shows it) false is returned, so success is reported only
                // when the server call succeeds.
                if (MessageBox.Show("是否标记打印？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                {
                    return false;
                }
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL b = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                // Sends the single-column table of order numbers along with worktablename.
                b.MarkPrint(dtRes, worktablename);
                if (b.Err != "")
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 取消打印标记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem13_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The table has four columns, but CheckCancelPrintFlag fills only objid, 订单编号 and
            // 快递公司.
            DataTable dtRes = new DataTable();
            int intRow = 0;
            dtRes.Columns.Add(new DataColumn("objid", Type.GetType("System.Int32")));
            dtRes.Columns.Add(new DataColumn("订单编号", Type.GetType("System.String")));
            dtRes.Columns.Add(new DataColumn("快递公司", Type.GetType("System.String")));
            dtRes.Columns.Add(new DataColumn("快递单号", Type.GetType("System.String")));
            string strErr = CheckCancelPrintFlag(ref dtRes, ref intRow);
            if (strErr != "")
            {
                MessageBox.Show(strErr, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Focuses the first failing row that CheckCancelPrintFlag reported.
                grdwList.FocusedRowHandle = intRow;
            }
            else
            {
                if (MessageBox.Show("是否执行取消标记操作？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                {
                    return;
                }
                DataSet dsTempLate = new DataSet();
                string errmsg = "";
                // A copy of the collected rows becomes the only table of the DataSet sent to the
                // server.
                dsTempLate.Tables.Add(dtRes.Copy());
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL CancelSignBLL = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();

                // The local IP, public IP and host name are joined with full-width commas and
                // stored in the shared MyParamters together with 标记类型 取消打印. The call then uses
                // WT_USR_T0934_52, the same work table that the mark action passes to MarkPrint.
                string ip = MyHelper.SelectLocalIP() + "，" + MyHelper.SelectPublicIp() + "，" + MyHelper.SelectHostName();
                MyParamters["IP地址"] = ip;
                MyParamters["标记类型"] = "取消打印";
                DataSet ds = CancelSignBLL.CommonMethodForSelectOrUpdate("WT_USR_T0934_52", MyParamters, dsTempLate);
                errmsg = CancelSignBLL.Err;
                if (errmsg != "")
                {
                    if (errmsg.Contains("网络问题"))
                    {
                        MessageBox.Show("取消标记打印失败！原因:" + errmsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("取消标记打印失败！原因:" + errmsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return;
                }
                // When the server returns a second table, the first cell of its first row is shown
                // as a notice if it is non-empty.
                if (ds != null && ds.Tables.Count > 1)
                {
                    string retVal = ds.Tables[1].Rows[0][0].ToString();
                    if (!string.IsNullOrEmpty(retVal))
                    {
                        MessageBox.Show(retVal, "提示");
                    }
                }

                // The list is reloaded only on the success path.
                RefreshTheList(sender, e);
            }
        }
        /// <summary>
        /// Commits pending grid edits and reloads parameters, then checks each selected row: the
        /// financial status when approval is enabled, already printed, not suspended, and not
        /// shipped. The first failure sets intRow and returns its message. Rows that pass are
        /// appended with objid, order number and the courier code from 快递公司编号. The method returns
        /// "" when all selected rows pass, including when none are selected, and then the caller
        /// proceeds with an empty table.
        /// </summary>
        private string CheckCancelPrintFlag(ref DataTable dtRes, ref int intRow)
        {
            string chk;
            string strErr = "";
            this.grdOrderList.FocusedView.CloseEditor();
            this.grdOrderList.FocusedView.UpdateCurrentRow();
            LoadParameter();
            for (int i = 0; i < grdwList.RowCount; i++)
            {
                chk = grdwList.GetRowCellValue(i, "选择").ToString();
                if (grdwList.GetRowCellValue(i, "选择").ToString() == "True")
                {
                    if (UCQuery.IsMoneyApproved)
                    {
                        if (grdwList.GetRowCellValue(i, "处理状态").ToString() != "已财务审核")
                        {
                            strErr = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                            intRow = i;
                            break;
                        }
                    }
                    if (grdwList.GetRowCellValue(i, "已打印").ToString() == "False")
                    {
                        strErr = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单打印状态必须为[已打印]状态!";
                        intRow = i;
                        break;
                    }
                    if (grdwList.GetRowCellValue(i, "是否挂起").ToString() == "True")
                    {
                        strErr = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单挂起状态必须为[非挂起]状态!";
                        intRow = i;
                        break;
                    }
                    if (grdwList.GetRowCellValue(i, "发货状态").ToString() != "未发货")
                    {
                        strErr = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单发货状态必须为[未发货]状态!";
                        intRow = i;
                        break;
                    }
                    DataRow dr = dtRes.NewRow();
                    // Int32.Parse throws on a non-numeric objid, and nothing in this method or its
                    // caller catches it.
                    dr["objid"] = Int32.Parse(grdwList.GetRowCellValue(i, "objid").ToString());
                    dr["订单编号"] = grdwList.GetRowCellValue(i, "订单编号").ToString();
                    dr["快递公司"] = grdwList.GetRowCellValue(i, "快递公司编号").ToString();
                    dtRes.Rows.Add(dr);
                }
            }
            return strErr;
        }

        /// <summary>
        /// 打印预览切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barChkPrintPre_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The state is taken from the caption text, not from Checked: "打印预览(&Y)" or "打印预览"
            // switches preview on, any other caption switches it off, and Checked is forced to
            // match.
            if (barChkPrintPre.Caption.Equals("打印预览(&Y)") || barChkPrintPre.Caption.Equals("打印预览"))
            {
                isPrintPreview = true;
                barChkPrintPre.Checked = true;
                barChkPrintPre.Caption = "打印预览：开启(&Y)";
            }
            else
            {
                isPrintPreview = false;
                barChkPrintPre.Checked = false;
                barChkPrintPre.Caption = "打印预览(&Y)";
            }
        }
        /// <summary>
        /// 打印按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
        {
            PrintInvoice();

        }
        #endregion

        /// <summary>
        /// 打印快递单主方法
        /// </summary>
        private void PrintInvoice()
        {
            DataTable SelectOrderList = new DataTable();
            int ix = -1;
            SelectOrderList.Columns.Add(new DataColumn("objid", Type.GetType("System.Int32")));
            SelectOrderList.Columns.Add(new DataColumn("订单编号", Type.GetType("System.String")));
            SelectOrderList.Columns.Add(new DataColumn("快递公司", Type.GetType("System.String")));
            SelectOrderList.Columns.Add(new DataColumn("快递单号", Type.GetType("System.String")));
            //新增“快递公司名称”以及“排序号”列
            SelectOrderList.Columns.Add(new DataColumn("快递公司名称", Type.GetType("System.String")));
            // 排序号 records the print order assigned below.
            SelectOrderList.Columns.Add(new DataColumn("排序号", Type.GetType("System.Int32")));
            string strExpressTempatle = "";//发票模版

            DataTable SelectedForMoneyInfo = new DataTable();//是否含有服务费，是否需要财务审核
            // Fills the order list, the template name and the money-info table; on "模板列表未加载" the
            // method returns without a further message.
            string strErr = CheckSelectOrderValid_fh(ref SelectOrderList, ref ix, ref strExpressTempatle, ref SelectedForMoneyInfo);//检测是否选中行，选中的订单是否存在快递单和付款判断
            if (!strErr.Equals(""))
            {
                if (strErr.Equals("模板列表未加载"))
                    return;

                MyHelper.ShowMessage("提示", strErr, "提示");
            }
            else
            {
                if (SelectOrderList == null
                    || SelectOrderList.Rows.Count <= 0)
                {
                    MyHelper.ShowMessage("提示", "没有选择订单。", "提示");
                }
                else
                {
                    // Select("", "") returns all rows in their current order. Each row gets 排序号
                    // equal to its position (0, 1, 2, …) and is imported into a fresh clone, so
                    // the numbering follows the order produced by CheckSelectOrderValid_fh.
                    DataRow[] drSortList = SelectOrderList.Select("", "");
                    DataTable tNew = SelectOrderList.Clone();
                    tNew.Clear();
                    for (int i = 0; i < drSortList.Length; i++)
                    {
                        drSortList[i]["排序号"] = i;
                        tNew.ImportRow(drSortList[i]);
                    }
                    SelectOrderList = tNew;

                    DataSet TempDS = new DataSet();
                    TempDS.Tables.Add(SelectOrderList.Copy());
                    // The third argument is SelectedForMoneyInfo, which PringInvoice_2 receives
                    // under the parameter name SelectOrderList.
                    string strErr1 = PringInvoice_2(strExpressTempatle, TempDS, SelectedForMoneyInfo);
                    if (!"".Equals(strErr1))
                    {
                        MyHelper.ShowMessage("提示", "打印发货单错误：\r\n" + strErr1, "提示");
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Returns error text when loading fails or the template file is absent, and "" otherwise.
        /// Exceptions during building or rendering are caught and shown here as a generic message,
        /// and the method still returns "", so the caller shows nothing more. Print data comes from
        /// GetLocalData, and when that returns null, from the server using the numbered order list
        /// and the selected print type.
        /// </summary>
        private string PringInvoice_2(string strExpressTemplate, DataSet ds, DataTable SelectOrderList)
        {
            try
            {
                MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "正在加载数据源，请稍候...");
                // DoEvents lets the loading panel paint before the blocking work starts.
                Application.DoEvents();

                string err = "";
                DataSet dsPrint;
                //判断是否生成了本地数据文件
                string Path, Xsch;
                GetLocalDataPath(out Path, out Xsch);
                dsPrint = GetLocalData(SelectOrderList);
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL wfpuser = null;
                if (dsPrint == null)
                {
                    wfpuser = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                    dsPrint = wfpuser.Select404List408ListByOrderNumber(ds, "1", barEditItemPrintType.EditValue.ToString().Trim());//未加载本地订单明细表的订单明细由服务端加载
                    err = wfpuser.Err;
                }

                if (!err.Equals(""))
                {
                    MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                    return "加载订单打印列表时发生错误!\r\n" + err;
                }

                // ProcessData reshapes table 1. The result is removed and then appended at the
                // end: with two tables it returns to index 1, and with three tables the old table
                // 2 moves to index 1 while the processed table becomes index 2.
                DataTable dtTemp = dsPrint.Tables[1];
                DataTable NewDt = dtTemp.Clone();
                string NumBefore = "";
                ProcessData(dtTemp, out NewDt, out NumBefore);
                dsPrint.Tables.RemoveAt(1);
                dsPrint.Tables.Add(NewDt.Copy());

                if (dsPrint == null
                    && dsPrint.Tables.Count > 1)
                {
                    return "没有加载到打印列表，请检查是否存在该数据。";
                }
                MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "正在初始化，准备打印，请稍候...");
                Application.DoEvents();
                // 发票打印引擎开始
                DataSet printDS = new DataSet();
                //为解决发票打印问题，这里需要引入字段模型
                MyHelper comFuction = new MyHelper();
                printDS.DataSetName = "订单报表字段";

                DataTable tempData = comFuction.SelectDistinctByField(dsPrint.Tables[1].Copy(), "订单编号");
                // The master table is dsPrint.Tables[1] when no money-info table is passed, the
                // money-info table sorted by 快递单号 in 快递单号 print mode, and dsPrint.Tables[0]
                // otherwise.
                if (SelectOrderList == null)
                    printDS.Tables.Add(dsPrint.Tables[1].Copy());
                else
                {

                    DataTable DepsDistinct = null;
                    if (UCQuery.GetPrintMode() == "快递单号")
                    {
                        DepsDistinct = new DataTable();
                        DataView Dv = SelectOrderList.Copy().DefaultView;
                        Dv.Sort = "快递单号";
                        DepsDistinct = Dv.ToTable();
                        printDS.Tables.Add(DepsDistinct);
                    }
                    else
                        printDS.Tables.Add(dsPrint.Tables[0].Copy());

                }
                // This picks the processed detail table in both cases: index 2 when there are
                // three tables, index 1 when there are two.
                if (dsPrint.Tables.Count > 2)
                    printDS.Tables.Add(dsPrint.Tables[2].Copy());
                else
                    printDS.Tables.Add(dsPrint.Tables[1].Copy());
                // The template binds to these table names, and the relation links the tables on
                // 订单编号. Adding it throws when master order numbers repeat or a detail order has no
                // master row, which lands in the catch.
                printDS.Tables[0].TableName = "订单主表字段";
                printDS.Tables[1].TableName = "订单子表字段";
                printDS.Relations.Add("订单子表字段",
                   printDS.Tables[0].Columns["订单编号"],
                   printDS.Tables[1].Columns["订单编号"]);
                DevExpress.XtraReports.UI.XtraReport printDocument = new DevExpress.XtraReports.UI.XtraReport();
                string printerPath = "";//打印机名称
                string printtribute = "";
                XMLOperating x = new XMLOperating();

                // The first character is compared as a char code: 47 and 58 bound '0'..'9', so a
                // template name starting with a digit uses the ZENDAZO_ prefix instead of the
                // template-name suffix. An empty template name throws here and lands in the catch
                // below.
                if (strExpressTemplate[0] > 47 && strExpressTemplate[0] < 58)
                {
                    // Parentheses in the express name are rewritten to build the printer key:
                    // "Exp(A)" becomes "Exp_A". With template "T1" the key is "Exp_A_T1"; with a
                    // template starting with a digit it is "ZENDAZO_Exp_A".
                    printtribute = "ZENDAZO_" + UCQuery.GetExpressName().Trim().Replace("(", "_").Replace(")", "");
                }
                else
                    printtribute = UCQuery.GetExpressName().Trim().Replace("(", "_").Replace(")", "") + "_" + strExpressTemplate;
                //打印机打印设置
                printerPath = x.G_GetXml(strXml, "打印模板打印机设置", printtribute, "");
                // The template path is the config folder plus the template name plus ".repx".
                string templatePath = Config.GetConfigPath() + strExpressTemplate + ".repx";
                if (!File.Exists(templatePath))
                {
                    MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                    // The message names the template shown in barEditItem1, not
                    // strExpressTemplate.
                    return "发货单模板[" + barEditItem1.EditValue.ToString() + "]没有下载打印模板，请在模板设置中下载后再操作。";
                }
                DevExpress.XtraReports.UI.XtraReport printDocument_pre = new DevExpress.XtraReports.UI.XtraReport();
                DevExpress.XtraReports.UI.XtraReport printDocument_temp = new DevExpress.XtraReports.UI.XtraReport();

                // The layout is loaded first, and then the printer, the master table name, the
                // data source and CreateDocument are applied in that order to build the pages.
                printDocument_temp.LoadLayout(templatePath);//加载模板
                printDocument_temp.PrinterName = printerPath;
                printDocument_temp.DataMember = "订单主表字段";
                printDocument_temp.DataSource = printDS;
                printDocument_temp.CreateDocument();
                // Pages are moved one at a time into a separate report so the panel can show
                // progress; the third of ten pages shows 3/10.
                for (int i = 0; i < printDocument_temp.Pages.Count; i++)
                {
                    MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "预览生成中，请稍候：" + (i + 1).ToString() + "/" + printDocument_temp.Pages.Count.ToString());
                    printDocument_pre.Pages.Add(printDocument_temp.Pages[i]);
                }
                MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                // The configured printer is made the default before preview or printing.
                LocalPrinter.SetDefaultPrinter(printerPath);
                // isPrintPreview is set by the preview toggle.
                if (isPrintPreview)
                    printDocument_pre.ShowPreview();
                else
                    printDocument_pre.Print();
            }
            catch (Exception ex)
            {
                MyHelper.ShowMessage("错误", "实际打印发货单错误,请检查环境后重试！", "错误");
            }
            return "";
        }
    }
}
