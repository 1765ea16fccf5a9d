/*
 * Handles the inspection form's product grid, the box list and the packing grids. Editing an
 * inspected quantity in gvProduct is checked against the ordered quantity. The shared running
 * total singleProductPastQuantity and its label are kept in step, and when a row is complete the
 * code tests whether the whole order is complete. Packing works in a set order. Mouse-up on
 * gvBoxProduct collects the selected rows into lstIndex and counts suit rows into nht. sbAddtoBox
 * then checks suits with JudgeSuit, stores the selection in boxHelper under the focused box's 行号,
 * and adds the rows to lstInvisibleRow, which gvProduct_CustomRowFilter reads to hide them. New
 * box numbers are built as XD, a yyMMdd-style date part and a five-digit sequence.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraGrid.Views.Base;
using System.Text.RegularExpressions;
using DevExpress.Data;
using TALVENO.Helper;
using PelnoTix.Helper;
using PelnoTix.View;

namespace PelnoTix
{
    public partial class OrderInspectionMainForm : Form
    {

        #region 鼠标获取焦点事件


        /// <summary>
        /// 鼠标在产品条形码上时获取焦点
        /// </summary>
        private void txtProductBarcode_MouseEnter(object sender, EventArgs e)
        {
            // Focus and SelectAll run only when the box is not already focused, so passing the
            // mouse over it while typing keeps the caret and selection as they are. When they do
            // run, the next scan or keystroke replaces the old barcode instead of being appended
            // to it.
            if (!txtProductBarcode.Focused)
            {
                txtProductBarcode.Focus();
                txtProductBarcode.SelectAll();
            }
        }
        #endregion

        #region Toolbar功能
        /// <summary>
        /// 参数设置按钮
        /// </summary>
        private void 参数设置PToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clicked item's bounds are shifted 25 pixels down and turned into screen
            // coordinates through this form, so the dialog opens just below the menu entry.
            ToolStripMenuItem tmp = sender as ToolStripMenuItem;
            ParameterSetAidForm setform = ParameterSetAidForm.Instance;
            setform.Location = this.PointToScreen(new Point(tmp.Bounds.X, tmp.Bounds.Y + 25));
            setform.ShowDialog();
        }

        /// <summary>
        /// 自定义提示音CToolStripMenuItem 按钮
        /// </summary>
        private void 自定义提示音CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmp = sender as ToolStripMenuItem;
            CustomSoundForm customFrm = CustomSoundForm.GetInstance();
            customFrm.Location = this.PointToScreen(new Point(tmp.Bounds.X, tmp.Bounds.Y + 25));
            customFrm.ShowDialog();
        }

        /// <summary>
        /// 重新上传订单按钮
        /// </summary>
        private void 重新上传订单RToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmp = sender as ToolStripMenuItem;

            // CurrentUser and ObjName are assigned before ShowDialog so the dialog already has the
            // login user and WT_USR_T1006_04 when it opens modally.
            ManualSubmitDataForm mForm = ManualSubmitDataForm.GetInstance();
            mForm.CurrentUser = ZendazoPublic.loginuser;
            mForm.ObjName = WT_USR_T1006_04;
            mForm.StartPosition = FormStartPosition.CenterScreen;
            mForm.ShowDialog();
        }

        /// <summary>
        /// 帮助HToolStripMenuItem 按钮
        /// </summary>
        private void 帮助HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //判断当前用户是否以EC打头，是则打开相应的帮助页面
            if (ZendazoPublic.loginuser.ToLower().StartsWith("ecj"))
            {
                // The login name is lowercased before the prefix test, so any case of ecj takes
                // this branch. Every other user gets the help entry registered under 订单验货.
                OpenIELink("http://www.help-portal.example/");
            }
            else
            {
                wfp.classlibrary.WFPConfig.help_Start("订单验货");
            }
        }

        /// <summary>
        /// Launches the configured browser executable with the url as its argument. Returns an
        /// empty string on success and the exception message on failure, so callers read the result
        /// instead of catching.
        /// </summary>
        public string OpenIELink(string url)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo()
                {
                    FileName = "iexplore.exe",
                    Arguments = url
                };
                Process ps = new Process
                {
                    StartInfo = psi
                };
                ps.Start();
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region 快递单GirdView事件--绘制行的序号

        private void gvExpressWaybill_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Group and special rows have negative handles and are skipped. Data rows show a
            // 1-based number, for example handle 0 is drawn as 1.
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
            }
        }
        #endregion

        #region 产品GirdView事件--行级过滤
        /// <summary>
        /// 产品GirdView事件--行级过滤
        /// </summary>
        private void gvProduct_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            if (((DataRowView)bsProduct.List[e.ListSourceRow])["类型"].ToString() == "套装" &&
                ((DataRowView)bsProduct.List[e.ListSourceRow])["产品明细编号"].ToString()
                == ((DataRowView)bsProduct.List[e.ListSourceRow])["相关产品编号"].ToString())
            {
            }
            // The handler serves more than one view, so hiding applies only to gvBoxProduct, and
            // only when some rows have been marked. e.ListSourceRow is a data-source index, the
            // same kind of index that UpdateInvisibleRow stores.
            GridView gv = sender as GridView;
            if (gv.Name == "gvBoxProduct" && lstInvisibleRow.Count > 0)
            {
                if (IsInvisibleRow(e.ListSourceRow))
                {
                    // Handled = true makes the grid take this Visible = false result instead of
                    // running its own filter on the row.
                    e.Visible = false;
                    e.Handled = true;
                }
            }
        }
        #endregion
        #region 产品GirdView事件--CellValueChanging

        /// <summary>
        /// 产品GirdView事件--CellValueChanging
        /// </summary>
        private void gvProduct_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // The check accepts either column name, so it fires whether the grid column is
                // named with the col prefix or not.
                if (e.Column.Name == "col验货数量" || e.Column.Name == "验货数量")
                {
                    // The handler runs before the new value is committed. The display text
                    // therefore still holds the old quantity (lblNum), while e.Value holds the one
                    // just typed.
                    GridView view = sender as GridView;

                    //产品表单元格验货数量改变前数值
                    int lblNum = Convert.ToInt32(view.GetRowCellDisplayText(e.RowHandle, view.Columns["验货数量"]));
                    //产品表改变行的"条形码"值
                    string CellStr = view.GetRowCellValue(SelectRowsNum, "条形码").ToString();
                    //验证输入字符是否是纯数字，   \d表示可以接受0-9的数字   {0,}后面的数字表示你可以接受任意长度  
                    string txt = "^[0-9]*$";
                    //判断值是否是数字
                    if (!Regex.IsMatch(e.Value.ToString(), txt))
                    {
                        // With cedMsg unchecked, the user sees a dialog and the method returns
                        // without touching the cell or the total. With it checked, the error is
                        // logged, and the reset and total update below follow.
                        if (!cedMsg.Checked)
                        {
                            ZendazoPublic.ShowDialogMessage("请输入数字");
                            return;
                        }
                        else
                        {
                            ErrLog(txtExpressWaybill.Text, OrderNumber, CellStr, "请输入数字");
                        }
                        // The value failed the digits-only check, so the cell is reset to 0 and
                        // the running total loses the old value and gains nothing.
                        singleProductPastQuantity = singleProductPastQuantity - lblNum + 0;
                        // The cell is selected first and then set to 0, so the rejected entry is
                        // replaced where the user was typing.
                        view.SelectCell(e.RowHandle, e.Column);
                        view.SetRowCellValue(e.RowHandle, e.Column, 0);
                    }
                    else
                    {
                        // The pattern ^[0-9]*$ also matches an empty string, so an empty edit
                        // reaches this point and is ignored here, with no change to the cell or
                        // the total.
                        if (!string.IsNullOrEmpty((e.Value.ToString())))
                        {
                            //验货数量
                            int CellValue = Convert.ToInt32(e.Value);
                            //订货数量
                            int ProductQuantity = Convert.ToInt32(((DataRowView)view.GetRow(e.RowHandle))["订货数量"]);
                            //判断验货数量是否大于订货数量
                            if (CellValue > ProductQuantity)
                            {
                                // Unlike the non-digit branch, the log entry here is always
                                // written and only the dialog depends on cedMsg. For example, with
                                // 3 ordered and 5 entered, the cell drops to 0 and the editor
                                // reopens for a new value.
                                if (!cedMsg.Checked)
                                {
                                    ZendazoPublic.ShowDialogMessage("验货数量不能大于订货数量");
                                }
                                ErrLog(txtExpressWaybill.Text, OrderNumber, CellStr, "验货数量不能大于订货数量");

                                // Focus goes to SelectRowsNum and the edited column, and
                                // ShowEditor reopens the editor so the user can retype at once.
                                view.FocusedRowHandle = SelectRowsNum;
                                view.FocusedColumn = e.Column;
                                view.SetRowCellValue(e.RowHandle, e.Column, 0);
                                view.SelectCell(e.RowHandle, e.Column);
                                view.ShowEditor();
                                view.IsCellSelected(e.RowHandle, e.Column);
                                // The old cell value is removed from the running total. For
                                // example, a total of 7 with an old cell of 2 becomes 5.
                                singleProductPastQuantity = singleProductPastQuantity - lblNum + Convert.ToInt32(0);

                                // The mode decides which label shows the total:
                                // lblExaminedGoodsQuantity for 普通验货 and labelControl4 for 分拣.
                                if (InspectionWay == "普通验货")
                                    lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                                else if (InspectionWay == "分拣")
                                    labelControl4.Text = singleProductPastQuantity.ToString();
                            }
                            else
                            {
                                //已验商品数
                                singleProductPastQuantity = singleProductPastQuantity - lblNum + Convert.ToInt32(e.Value);
                                // The total moves by the difference between new and old. For
                                // example, total 4, old 1 and new 3 give 6. It is then capped at
                                // the field productQuantity, which is separate from this row's
                                // local ProductQuantity.
                                if (singleProductPastQuantity > productQuantity)
                                    singleProductPastQuantity = productQuantity;
                                // The new value is written into the underlying DataRow at once, so
                                // the completion check in CellValueChangedComplete reads it from
                                // the data.
                                view.GetDataRow(e.RowHandle)["验货数量"] = e.Value;

                                // This branch runs only when the row is exactly complete. If the
                                // overall total is still short, the single-item sound plays and
                                // the row is committed. If it has reached productQuantity, the
                                // order is treated as finished.
                                if (ProductQuantity == CellValue)
                                {
                                    if (singleProductPastQuantity < productQuantity)
                                    {
                                        PlaySound(PlaySoundType.单品通过, false);
                                        view.UpdateCurrentRow();
                                    }
                                    else if (singleProductPastQuantity == productQuantity)
                                    {
                                        if (InspectionWay == "普通验货")
                                        {
                                            //当总数不同改变之前与改变之后数值相同 如：0--0
                                            for (int i = 0; i < gvExpressWaybill.RowCount; i++)
                                            {
                                                // A non-empty status keeps its other text and only
                                                // 未验货 is swapped for 已验货. An empty status is set to
                                                // 已验货 outright.
                                                if (!(gvExpressWaybill.GetRowCellValue(i, "验货状态")).ToString().Equals(""))
                                                    gvExpressWaybill.SetRowCellValue(i, "验货状态", gvExpressWaybill.GetRowCellValue(i, "验货状态").ToString().Replace("未验货", "已验货"));
                                                else
                                                    gvExpressWaybill.SetRowCellValue(i, "验货状态", "已验货");
                                            }
                                        }
                                        gvProduct.SetRowCellValue(e.RowHandle, "验货数量", e.Value);
                                        // Focus returns to the waybill box so the next waybill can
                                        // be scanned straight away.
                                        txtExpressWaybill.Focus();
                                    }
                                }
                                // In 分拣 mode a typed quantity goes through the same ScanBarcode
                                // path as a scan, with HandNum as the count. isHandFenJian is true
                                // only around that call.
                                if (InspectionWay == "分拣")
                                {
                                    isHandFenJian = true;
                                    HandNum = Convert.ToInt32(e.Value.ToString());
                                    ScanRowInfo SRowInfo = ScanBarcodeType(CellStr);
                                    // ScanBarcodeType gets the barcode as stored, and ScanBarcode
                                    // gets it uppercased.
                                    ScanBarcode(CellStr.ToUpper(), SRowInfo, HandNum);
                                    isHandFenJian = false;
                                }
                                //显示已验商品数
                                if (InspectionWay == "普通验货")
                                    lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                                else if (InspectionWay == "分拣")
                                    labelControl4.Text = singleProductPastQuantity.ToString();
                                //判断产品的订货数量是否与验货数量相同
                                if (ProductQuantity == CellValue)
                                {
                                    // The whole-order completion check runs only when this row's
                                    // inspected count equals its ordered count.
                                    CellValueChangedComplete(view, e);
                                }


                            }
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception in the handler is shown as a dialog with a prefix instead of being
                // passed up to the grid.
                ZendazoPublic.ShowDialogMessage("单元格变化前异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 更改验货数量后检查
        /// </summary>
        /// <param name="gv">产品表的GridView</param>
        /// <param name="e">CellValueChangedEventArgs参数</param>
        private void CellValueChangedComplete(GridView gv, CellValueChangedEventArgs e)
        {
            // The method needs a non-empty value and a real data row. A null row, such as one with
            // a group or invalid handle, skips the method entirely.
            if (!string.IsNullOrEmpty((e.Value.ToString()))
                 && gv.GetDataRow(e.RowHandle) != null)
            {
                try
                {
                    // isOperating and ColumnFieldName are set before any comparison, and this
                    // method does not clear them on any path.
                    isOperating = true;
                    ColumnFieldName = e.Column.FieldName;

                    //变化后的验货数量
                    if (Convert.ToInt32(e.Value) < Convert.ToInt32(gv.GetDataRow(e.RowHandle)["订货数量"]))
                    {
                        // A quantity still below the ordered count means the row is not done, so
                        // there is nothing further to check. A value above the ordered count
                        // matches neither branch and also does nothing.
                        return;
                    }
                    else if (Convert.ToInt32(e.Value) == Convert.ToInt32(gv.GetDataRow(e.RowHandle)["订货数量"]))
                    {
                        //点验货完成的时候进行检测

                        for (int i = 0; i < gv.DataRowCount; i++)
                        {
                            // The edited row was already checked through e.Value, so only the
                            // other rows are tested. For example, rows with ordered 2, 1, 4 and
                            // inspected 2, 1, 3 stop at the third row and leave focus alone.
                            if (i == e.RowHandle)
                                continue;
                            if (Convert.ToInt32(gv.GetDataRow(i)["订货数量"]) > Convert.ToInt32(gv.GetDataRow(i)["验货数量"]))
                            {
                                return;
                            }
                        }

                        // Every row is complete, so the total is pinned to productQuantity. Focus
                        // then moves to the scan box that belongs to the current mode.
                        singleProductPastQuantity = productQuantity;

                        if (InspectionWay == "普通验货")
                            txtExpressWaybill.Focus();
                        else if (InspectionWay == "分拣")
                            textEdit1.Focus();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion

        #region 产品GirdView事件--RowStyle
        private void gvProduct_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (lstProductDetail.Count > 0)
            {
                if (!gvProduct.IsGroupRow(e.RowHandle))
                {
                }
            }
            try
            {
                GridView gv = sender as GridView;
                // Negative handles such as group rows are skipped. The comparison uses display
                // text, so ordered "3" and inspected "3" paint the row with a green gradient.
                if (e.RowHandle >= 0)
                {
                    string orderedText = gv.GetRowCellDisplayText(e.RowHandle, gv.Columns["订货数量"]);
                    string examinedText = gv.GetRowCellDisplayText(e.RowHandle, gv.Columns["验货数量"]);
                    if (orderedText.Equals(examinedText))
                    {
                        e.Appearance.BackColor = Color.Green;
                        e.Appearance.BackColor2 = Color.GreenYellow;
                    }
                }
            }
            catch
            { }
        }
        #endregion

        #region 箱单、装箱明细tab切换事件
        private void xtraTabProductAndBox_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region 分割器移动事件
        private void splitccLeftRight_SplitterMoved(object sender, EventArgs e)
        {
            // Each label is re-centred in its panel with integer division. For example, a panel
            // 300 wide with a label 100 wide puts the label at x = 100.
            lblbox.Location = new Point((panelBox.Size.Width - lblbox.Size.Width) / 2, (panelBox.Size.Height - lblbox.Size.Height) / 2);
            lblBoxDetail.Location = new Point((panelBoxDetail.Size.Width - lblBoxDetail.Size.Width) / 2, (panelBoxDetail.Size.Height - lblBoxDetail.Size.Height) / 2);
            lblBoxProduct.Location = new Point((panelBoxProduct.Size.Width - lblBoxProduct.Size.Width) / 2, (panelBoxProduct.Size.Height - lblBoxProduct.Size.Height) / 2);
        }
        #endregion

        #region 装箱明细添加按钮
        private void sbAddOneBox_Click(object sender, EventArgs e)
        {
            AddNewRow();
        }
        /// <summary>
        /// 为箱单表添加新的箱单行
        /// </summary>
        private void AddNewRow()
        {
            // The first box builds a new six-column table. Its number is XD, the date part and
            // 00001.
            if (gvBox.RowCount == 0)
            {
                DataTable dt = new DataTable();
                DataColumn dcBoxNum = new DataColumn("箱单号", typeof(string));
                DataColumn dcOrderNum = new DataColumn("订单编号", typeof(string));
                DataColumn dcWaybillNum = new DataColumn("快递单号", typeof(string));
                DataColumn dcUserName = new DataColumn("操作员", typeof(string));
                DataColumn dcOperationDate = new DataColumn("操作日期", typeof(string));
                DataColumn dcRowNum = new DataColumn("行号", typeof(int));
                dt.Columns.Add(dcBoxNum);
                dt.Columns.Add(dcOrderNum);
                dt.Columns.Add(dcWaybillNum);
                dt.Columns.Add(dcUserName);
                dt.Columns.Add(dcOperationDate);
                dt.Columns.Add(dcRowNum);
                DataRow dr = dt.NewRow();
                // Dropping the first two characters of the four-digit year, plus the zero padding
                // of month and day, makes the prefix eight characters long. Substring(8, 5) in the
                // else branch depends on that length.
                StringBuilder sb = new StringBuilder(DateTime.Now.Year.ToString().Remove(0, 2));
                if (DateTime.Now.Month >= 10)
                {
                    sb.Append(DateTime.Now.Month.ToString());
                }
                else
                {
                    sb.Append("0" + DateTime.Now.Month.ToString());
                }
                if (DateTime.Now.Day >= 10)
                {
                    sb.Append(DateTime.Now.Day.ToString());
                }
                else
                {
                    sb.Append("0" + DateTime.Now.Day.ToString());
                }
                dr["箱单号"] = string.Format("XD{0}00001", sb.ToString());
                // bsOrder.List must be a DataView with at least one row. The order and waybill
                // numbers come from row 0 of its table.
                var dv = bsOrder.List as DataView;
                dr["订单编号"] = dv.Table.Rows[0]["订单编号"];
                dr["快递单号"] = dv.Table.Rows[0]["快递单号"];
                dr["操作员"] = ZendazoPublic.loginuser;
                dr["操作日期"] = DateTime.Now.ToLongDateString();
                // The first box gets 行号 0, the key under which boxHelper stores its products.
                dr["行号"] = 0;

                dt.Rows.Add(dr);
                gControlBox.DataSource = dt.DefaultView;
                gvBox.FocusedRowHandle = 0;
            }
            else if (gvBox.RowCount > 0)
            {
                // A further box is allowed only once the last box's 行号 has an entry in boxHelper,
                // which means products were added to it.
                if (boxHelper.Contains(Convert.ToInt32(gvBox.GetDataRow(gvBox.RowCount - 1)["行号"])))
                {
                    DataTable dt = ((DataView)gvBox.DataSource).Table;
                    DataRow drLast = gvBox.GetDataRow(gvBox.RowCount - 1);
                    DataRow drNew = dt.NewRow();
                    // The sequence comes from the last five characters plus one, padded to five
                    // digits. For example, a number ending 00007 gives 00008 with the same prefix.
                    string strMaxBoxSign = (Convert.ToInt32(drLast["箱单号"].ToString().Substring(8, 5)) + 1).ToString().PadLeft(5, '0');
                    string strNewBoxSign = drLast["箱单号"].ToString().Substring(0, 8) + strMaxBoxSign;
                    drNew["箱单号"] = strNewBoxSign;
                    drNew["订单编号"] = dt.Rows[0]["订单编号"];
                    drNew["快递单号"] = dt.Rows[0]["快递单号"];
                    drNew["操作员"] = ZendazoPublic.loginuser;
                    drNew["操作日期"] = DateTime.Now.ToLongDateString();
                    // The new 行号 comes from boxHelper.MaxRowNumber plus one, not from the grid's
                    // row count.
                    drNew["行号"] = boxHelper.MaxRowNumber + 1;
                    dt.Rows.Add(drNew);
                    sbCancelAddBox.Enabled = false;
                }
                else
                {
                    if (!cedMsg.Checked)
                        ZendazoPublic.ShowDialogMessage("请为箱单添加产品，否则不允许新加箱单！");
                    else
                        ErrLog(txtExpressWaybill.Text, OrderNumber, "请为箱单添加产品，否则不允许新加箱单！");
                    gvBox.FocusedRowHandle = gvBox.RowCount - 1;
                }
            }
            // Whatever branch ran, the last box is focused and the remove and clear buttons are
            // enabled.
            gvBox.FocusedRowHandle = gvBox.RowCount - 1;
            sbSubOneBox.Enabled = true;
            sbClearBox.Enabled = true;
        }
        #endregion
        #region 装箱明细删除按钮事件
        private void sbSubOneBox_Click(object sender, EventArgs e)
        {
            // RecoverInvisibleRow gives an index into boxHelper. Only a non-negative index is
            // removed, so a box that never received products leaves boxHelper unchanged.
            if (gvBox.FocusedRowHandle >= 0)
            {
                //当前焦点所在行是否含有不可见行，是则显示
                int strIndex = RecoverInvisibleRow();
                //是否要清除当前行的所有子元素
                if (strIndex >= 0)
                {
                    boxHelper.RemoveAt(strIndex);
                }
                // Box numbers are shifted while the focused row still exists, and only then are
                // the selected rows deleted.
                ChangeBoxNum(gvBox.FocusedRowHandle);
                gvBox.DeleteSelectedRows();

                // Once no boxes remain, only adding a box stays possible.
                if (gvBox.RowCount == 0)
                {
                    sbAddOneBox.Enabled = true;
                    sbSubOneBox.Enabled = false;
                    sbClearBox.Enabled = false;
                    sbSaveBox.Enabled = false;
                }

                // Both grids are refreshed so that rows shown again by RecoverInvisibleRow pass
                // back through the row filter.
                gvBoxDetail.RefreshData();
                gvBoxProduct.RefreshData();
                this.gvBoxProduct.ExpandAllGroups();
            }
            else
            {
                if (!cedMsg.Checked)
                    ZendazoPublic.ShowDialogMessage("请选择一个箱单！");
                else
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "请选择一个箱单！");
            }
        }
        /// <summary>
        /// 置箱单的顺序
        /// </summary>
        /// <param name="p">删除行之前的行数</param>
        private void ChangeBoxNum(int p)
        {
            // Starting from the last row and walking back to p, each row takes the number of the
            // row above it. The row at p is then deleted, so the remaining numbers stay
            // consecutive and the highest number is the one that disappears.
            if (p == 0)
            {
                // A single box has no later rows to renumber.
                if (gvBox.RowCount == 1)
                {
                    return;
                }
                else if (gvBox.RowCount == 2)
                {
                    gvBox.GetDataRow(p + 1)["箱单号"] = gvBox.GetDataRow(p)["箱单号"].ToString();
                }
                else if (gvBox.RowCount > 0)
                {
                    // For example, numbers ending 00001, 00002, 00003 with p = 0 become 00001,
                    // 00001, 00002 before the delete, and 00001, 00002 after it.
                    for (int i = gvBox.RowCount - 2; i >= p; i--)
                    {
                        gvBox.GetDataRow(i + 1)["箱单号"] = gvBox.GetDataRow(i)["箱单号"];
                    }
                }
            }
            else if (p > 0 && p < gvBox.RowCount - 1)
            {
                // For example, with p = 1 and three rows, the last row takes 00002 and row 1 is
                // deleted, which leaves 00001 and 00002. When p is the last row, no shift is
                // needed.
                for (int i = gvBox.RowCount - 2; i >= p; i--)
                {
                    gvBox.GetDataRow(i + 1)["箱单号"] = gvBox.GetDataRow(i)["箱单号"];
                }
            }
        }
        private void SetButtonEnable()
        {
            sbSubOneBox.Enabled = true;
            sbClearBox.Enabled = true;
            sbSaveBox.Enabled = true;
        }
        #endregion

        #region 产品表鼠标抬起事件
        private void gvBoxProduct_MouseUp(object sender, MouseEventArgs e)
        {
            //产品单与装箱明细都不为空
            if (gvBox.RowCount > 0 && gvBoxProduct.SelectedRowsCount > 0)
            {
                //箱单产品GridView左侧需要框选出来
                string strType = null;
                // maxIndex is reused below to hold a row handle for each suit entry.
                int maxIndex = int.MaxValue;
                int[] gvBoxProductIndex = gvBoxProduct.GetSelectedRows();
                // Selected group rows have negative handles and are skipped. Each data row is
                // recorded with its type and data-source index. lstIndex is not cleared here, so
                // repeated mouse-ups add to it until sbAddtoBox_Click empties it.
                foreach (int i in gvBoxProductIndex)
                {
                    if (i < 0)
                    {
                        continue;
                    }
                    strType = gvBoxProduct.GetDataRow(i)["类型"].ToString();

                    if (strType == "单品")
                    {
                        lstIndex.Add(new KeyValuePair<string, int>(strType, gvBoxProduct.GetDataSourceRowIndex(i)));
                        continue;
                    }
                    else if (strType == "套装")
                    {
                        //判断是否是已经加入了装箱行
                        lstIndex.Add(new KeyValuePair<string, int>(strType, gvBoxProduct.GetDataSourceRowIndex(i)));
                        continue;
                    }
                }
                // For each key of ht, the suit entries in lstIndex whose 产品明细编号 equals that key
                // are counted into nht. JudgeSuit later compares these counts with ht.
                if (lstIndex.Count > 0)
                {
                    foreach (string key in ht.Keys)
                    {
                        foreach (KeyValuePair<string, int> values in lstIndex)
                        {
                            //在nht中记录一个键值对的键是key，值是 当前key的会中，一共有多少个被选中的行(即在lstIndex中有出现过)。
                            //如果用户把一个套装分开。系统不允许装箱。
                            if (values.Key == "套装")
                            {
                                maxIndex = gvBoxProduct.GetRowHandle(values.Value);
                                string strDetailID = gvBoxProduct.GetDataRow(maxIndex)["产品明细编号"].ToString();
                                if (strDetailID == key)
                                {
                                    if (!nht.Contains(strDetailID))
                                    {
                                        nht.Add(strDetailID, 1);
                                    }
                                    else
                                    {
                                        nht[strDetailID] = Convert.ToInt32(nht[strDetailID]) + 1;
                                    }
                                }
                            }
                        }
                    }
                }
                //不允许重复添加装箱明细
                if (!boxHelper.Contains(Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"])) && gvBox.RowCount > 0)
                {
                    sbAddtoBox.Enabled = true;
                }
                else
                {
                    if (!cedMsg.Checked)
                        ZendazoPublic.ShowDialogMessage("该箱单已加入产品！");
                    else
                        ErrLog(txtExpressWaybill.Text, OrderNumber, "该箱单已加入产品！");
                }
            }
            else if (gvBox.RowCount == 0)
            {

                // With no boxes at all, the message or log entry is followed by moving focus to
                // the box grid so the user can add one.
                if (!cedMsg.Checked)
                    ZendazoPublic.ShowDialogMessage("没有箱单，请添加箱单！");
                else
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "没有箱单，请添加箱单！");
                gvBox.Focus();
                gvBox.SelectRow(gvBox.FocusedRowHandle);
            }
        }
        #endregion

        #region 箱单产品表RowStyle事件
        private void gvBoxProduct_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (lstProductDetail.Count > 0)
            {
                if (!gvBoxProduct.IsGroupRow(e.RowHandle))
                {
                    for (int i = 0; i < lstProductDetail.Count; i++)
                    {
                        if (gvBoxProduct.GetDataRow(e.RowHandle)["产品明细编号"].ToString() == lstProductDetail[i])
                        {
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 当箱单产品表单击时向装箱明细中添加产品
        /// </summary>
        private void sbAddtoBox_Click(object sender, EventArgs e)
        {
            // Adding needs a focused box, and JudgeSuit must accept the selection before anything
            // changes.
            if (gvBox.FocusedRowHandle >= 0)
            {
                //如果有一套装 用户只选择了其中的一个。不允许添加。
                if (JudgeSuit())//判断套装是否已全部选择
                {
                    // The selection is copied and lstIndex is emptied, so boxHelper keeps its own
                    // list and the next selection starts fresh.
                    List<KeyValuePair<string, int>> lstTemp = new List<KeyValuePair<string, int>>();
                    lstTemp.AddRange(lstIndex);
                    lstIndex.Clear();

                    //箱单明细
                    int key = Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"]);
                    // A box without an entry gets a new one. An existing entry has the new rows
                    // appended through AdditionalData.
                    if (!boxHelper.Contains(key))
                    {
                        boxHelper.Add(Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"]), lstTemp);
                    }
                    else
                    {
                        boxHelper.AdditionalData(key, lstTemp);
                    }
                    //保存箱单弹出的时候重新更新装箱产品顺序
                    UpdateInvisibleRow();
                    gControlBoxProduct.RefreshDataSource();
                    this.sbAddtoBox.Enabled = false;

                    gvBoxDetail.Focus();
                    AddRowToBoxDetail();
                    //刷新装箱明细数据
                    gvBoxDetail.RefreshData();
                    // When no product rows remain, every product has been boxed, so saving is
                    // enabled and adding a box is disabled. Otherwise it is the other way round.
                    if (gvBoxProduct.RowCount == 0)
                    {
                        sbSaveBox.Enabled = true;
                        sbAddOneBox.Enabled = false;
                    }
                    else
                    {
                        sbSaveBox.Enabled = false;
                        sbAddOneBox.Enabled = true;
                    }
                }
            }
            else
            {
                if (!cedMsg.Checked)
                    ZendazoPublic.ShowDialogMessage("请先选中一个要添加的箱单，再添加产品！");
                else
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "请先选中一个要添加的箱单，再添加产品！");
            }
        }
        /// <summary>
        /// 判断该装箱单是否已存在
        /// </summary>
        /// <returns></returns>
        private bool IsExistBoxNum()
        {
            // The focused box counts as existing when boxHelper gives a non-negative index for its
            // 行号.
            int rowNum = Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"]);
            int index = boxHelper.GetIndex(rowNum);
            if (index >= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void AddRowToBoxDetail()
        {
            DataTable dt = null;
            // The copy is made only the first time, so the detail grid has its own rows separate
            // from bsProduct. Later calls change nothing.
            if (gvBoxDetail.DataSource == null)
            {
                dt = bsProduct.DataSource as DataTable;
                DataTable dtTmp = dt.Copy();
                gControlBoxDetail.DataSource = dtTmp.DefaultView;
            }
        }
        /// <summary>
        /// 判断某行是否是invisible行，
        /// </summary>
        /// <param name="index"></param>
        /// <returns>true为invisible行，false为visible行</returns>
        private bool IsInvisibleRow(int index)
        {
            // A linear scan over stored data-source indexes. Since these are not row handles, the
            // answer does not change when sorting or grouping moves rows.
            foreach (int i in lstInvisibleRow)
            {
                if (index == i)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 检测点击向箱单中添加产品之前，某行是不是被选中了。若没有，此行加入不可见行。如果加某个套装，此套装加入不可见行。
        /// </summary>
        private void UpdateInvisibleRow()
        {
            // Each selected data row's data-source index is stored, and group rows (negative
            // handles) are skipped. These are the indexes that gvProduct_CustomRowFilter hides.
            int[] selectedRow = gvBoxProduct.GetSelectedRows();
            int origalIndex;
            foreach (var r in selectedRow)
            {
                if (r < 0)
                {
                    continue;
                }
                origalIndex = gvBoxProduct.GetDataSourceRowIndex(r);
                lstInvisibleRow.Add(origalIndex);
            }
        }
        private bool JudgeSuit()
        {
            // Only keys found in both tables with a positive nht count are checked. If ht's count
            // is larger, part of a suit was left out. For example, ht 3 against nht 2 rejects the
            // selection, while keys absent from nht pass.
            foreach (string key1 in ht.Keys)
            {
                foreach (string key2 in nht.Keys)
                {
                    if (key1 == key2 && Convert.ToInt32(nht[key2]) > 0)
                    {
                        if (Convert.ToInt32(ht[key1]) > Convert.ToInt32(nht[key2]))
                        {
                            if (!cedMsg.Checked)
                                ZendazoPublic.ShowDialogMessage("套装中的产品没有全部选中，不允许一个套装分在不同的箱单中！");
                            else
                                ErrLog(txtExpressWaybill.Text, OrderNumber, "套装中的产品没有全部选中，不允许一个套装分在不同的箱单中！");
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
