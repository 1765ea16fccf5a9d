using System;

namespace PelnoTix
{
    partial class OrderInspectionMainForm
    {
        /// <summary>
        /// 单元格值修改后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grvFengjian_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column.Name == "col验货数量" || e.Column.Name == "验货数量")
                {
                    DevExpress.XtraGrid.Views.Grid.GridView GridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Wired to CellValueChanging (as gvProduct's twin), so the cell still shows the previous value here.
                    int valuequantity = Convert.ToInt32(GridView.GetRowCellDisplayText(e.RowHandle, GridView.Columns["验货数量"]));//得到前面的值
                    //为当前单品的条码赋值
                    string msBarCode = GridView.GetRowCellValue(SelectRowsNum, "条形码").ToString();

                    string regular = "^[0-9]*$";
                    if (!System.Text.RegularExpressions.Regex.IsMatch(e.Value.ToString(), regular))
                    {
                        if (!cedMsg.Checked)
                        {
                            TALVENO.Helper.EdbPublic.ShowDialogMessage("请输入数字");
                            return;
                        }
                        else
                        {
                            ErrLog(txtExpressWaybill.Text, OrderNumber, msBarCode, "请输入数字");
                            singleProductPastQuantity = singleProductPastQuantity - valuequantity + 0;
                            GridView.SelectCell(e.RowHandle, e.Column);
                            GridView.SetRowCellValue(e.RowHandle, e.Column, 0);
                            return;
                        }

                    }


                    if (!string.IsNullOrEmpty(e.Value.ToString()))
                    {
                        int resultsweightQuantity = Convert.ToInt32(e.Value);
                        int numGetqty = Convert.ToInt32(((System.Data.DataRowView)GridView.GetRow(e.RowHandle))["订货数量"]);


                        #region 验货数量大于订货数量判断

                        if (resultsweightQuantity > numGetqty)
                        {
                            if (!cedMsg.Checked)
                            {
                                TALVENO.Helper.EdbPublic.ShowDialogMessage("验货数量不能大于订货数量");
                            }
                            ErrLog(txtExpressWaybill.Text, OrderNumber, msBarCode, "验货数量不能大于订货数量");

                            GridView.FocusedRowHandle = SelectRowsNum;
                            GridView.FocusedColumn = e.Column;
                            GridView.SetRowCellValue(e.RowHandle, e.Column, 0);
                            GridView.SelectCell(e.RowHandle, e.Column);
                            GridView.ShowEditor();
                            GridView.IsCellSelected(e.RowHandle, e.Column);


                            //为0
                            singleProductPastQuantity = singleProductPastQuantity - valuequantity + System.Convert.ToInt32(0);
                            if (InspectionWay == "普通验货") lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                            else if (InspectionWay == "分拣") this.labelControl4.Text = singleProductPastQuantity.ToString();
                            return;
                        }

                        #endregion 验货数量大于订货数量判断

                        #region 不大于或等于 订货数量 的情况

                        singleProductPastQuantity = singleProductPastQuantity - valuequantity + System.Convert.ToInt32(e.Value);

                        if (singleProductPastQuantity > productQuantity) singleProductPastQuantity = productQuantity;

                        GridView.GetDataRow(e.RowHandle)["验货数量"] = e.Value;
                        #region 验货数量等于订货数量

                        if (resultsweightQuantity == numGetqty)
                        {
                            if (singleProductPastQuantity < productQuantity)
                            {
                                PlaySound(Helper.PlaySoundType.单品通过, false);
                                GridView.UpdateCurrentRow();
                            }
                            else if (singleProductPastQuantity == productQuantity)
                            {
                                if (InspectionWay == "普通验货")
                                {
                                    for (int iRIndex = 0; iRIndex < gvExpressWaybill.RowCount; iRIndex++)
                                    {
                                        if (!gvExpressWaybill.GetRowCellValue(iRIndex, "验货状态").ToString().Equals(""))
                                            gvExpressWaybill.SetRowCellValue(iRIndex, "验货状态", gvExpressWaybill.GetRowCellValue(iRIndex, "验货状态").ToString().Replace("未验货", "已验货"));
                                        else gvExpressWaybill.SetRowCellValue(iRIndex, "验货状态", "已验货");
                                    }
                                }
                                gvProduct.SetRowCellValue(e.RowHandle, "验货数量", e.Value);
                                txtExpressWaybill.Focus();
                            }
                        }

                        #endregion

                        if (InspectionWay == "分拣")
                        {
                            isHandFenJian = true;
                            HandNum = System.Convert.ToInt32(e.Value.ToString());
                            PelnoTix.Helper.ScanRowInfo ScanRowInfo = ScanBarcodeType(msBarCode);
                            ScanBarcode(msBarCode.ToUpper(), ScanRowInfo, HandNum);
                            isHandFenJian = false;
                        }


                        if (InspectionWay == "普通验货") lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                        else if (InspectionWay == "分拣") this.labelControl4.Text = singleProductPastQuantity.ToString();

                        if (resultsweightQuantity == numGetqty)
                        {
                            CellValueChangedComplete(GridView, e);
                        }
                        #endregion 不大于或等于 订货数量 的情况

                    }
                }
            }
            catch (Exception ex)
            {
                TALVENO.Helper.EdbPublic.ShowDialogMessage("单元格变化前异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 清除资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
