/*
 * Handles edits in the order grids, saves grid and splitter layouts, and adds keyboard, mouse and
 * export actions. When a detail cell is edited, gv_OrderDetail_CellValueChanged sets detailChange
 * and subscribes OrderDetailRowChanged to SelectedOrders.TabTable.RowChanged. When a row then
 * changes, that handler unsubscribes itself, copies the detail grid's rows into the current tab's
 * detail set by matching 产品唯一标识, and saves through tabBiz. Pressing space on the order list
 * toggles 选择 through a server call and keeps _SelectedOrders and BusinessResults.IsSelectAll in
 * step with it. Moving or resizing a column in any of these grids writes that grid's layout to its
 * own XML file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using VelraVia.Commons;
using VelraVia.Properties;
using VelraVia.Server.BLL;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.UI;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.StyleFormatConditions;
using VelraVia.UserControls;

namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {
        /// <summary>
        /// Syncs the detail grid into the current tab's detail DataSet and saves it. The handler
        /// detaches itself first, so it runs only once for each subscription made by
        /// gv_OrderDetail_CellValueChanged, and the row changes it causes while copying and saving
        /// do not call it again.
        /// </summary>
        public void OrderDetailRowChanged(object sender, DataRowChangeEventArgs e)
        {
            SelectedOrders.TabTable.RowChanged -= OrderDetailRowChanged;
            // detailChange is set by cell edits and cell clicks and cleared only after a save, so
            // a row change with no user edit does nothing here.
            if (detailChange)
            {
                exception = string.Empty;
                // CloseEditor posts the open in-place editor's value into the row, so
                // UpdateCurrentRow commits the value the user typed. If UpdateCurrentRow returns
                // false, nothing is copied or saved and detailChange stays true.
                gv_OrderDetail.CloseEditor();
                if (gv_OrderDetail.UpdateCurrentRow())
                {
                    DataTable newDetailTable = gc_OrderDetail.DataSource as DataTable;
                    // Each tab keeps its detail rows in Tables[1] of its own DataSet. Each grid
                    // row overwrites the first stored row that has the same 产品唯一标识; for example, a
                    // grid row with key 5 replaces the whole ItemArray of the first stored row
                    // with key 5. Grid rows with no match are not added, and tab types not listed
                    // here skip the copy but still save.
                    switch (SelectedTabPage.TabType)
                    {
                        case TabPageType.APPROVAL:
                            foreach (DataRow newRow in newDetailTable.Rows)
                            {
                               
                                    foreach (DataRow row in SelectedOrders.ApprovalDetailSet.Tables[1].Rows)
                                    {
                                        if (object.Equals(newRow["产品唯一标识"], row["产品唯一标识"]))
                                        {
                                            

                                            // ItemArray copies values by position, so the grid
                                            // table and the stored table need the same column
                                            // order.
                                            row.ItemArray = newRow.ItemArray;
                                            break;
                                        }
                                    }
                                 
                            }
                            break;
                        case TabPageType.APPROVALED:
                            foreach (DataRow newRow in newDetailTable.Rows)
                            {
                                foreach (DataRow row in SelectedOrders.ApprovaledDetailSet.Tables[1].Rows)
                                {
                                    if (object.Equals(newRow["产品唯一标识"], row["产品唯一标识"]))
                                    {
                                        row.ItemArray = newRow.ItemArray;
                                        break;
                                    }
                                }
                            }
                            break;
                        case TabPageType.INTERCEPT:
                            foreach (DataRow newRow in newDetailTable.Rows)
                            {
                                foreach (DataRow row in SelectedOrders.InterceptDetailSet.Tables[1].Rows)
                                {
                                    if (object.Equals(newRow["产品唯一标识"], row["产品唯一标识"]))
                                    {
                                        row.ItemArray = newRow.ItemArray;
                                        break;
                                    }
                                }
                            }
                            break;
                        case TabPageType.NON_Payment:
                            foreach (DataRow newRow in newDetailTable.Rows)
                            {
                                foreach (DataRow row in SelectedOrders.NON_PaymentDetailSet.Tables[1].Rows)
                                {
                                    if (object.Equals(newRow["产品唯一标识"], row["产品唯一标识"]))
                                    {
                                        row.ItemArray = newRow.ItemArray;
                                        break;
                                    }
                                }
                            }
                            break;

                    }
                    // Errors come back through the out string rather than as exceptions, which is
                    // why exception is cleared before the copy and checked after the save.
                    tabBiz.SaveOrderDetail(this._SelectedOrders, this.gv_OrderDetail, this.gv_orderList, this.gc_orderList, this.gc_OrderDetail, flag, out exception);
                    detailChange = false;
                    if (!string.IsNullOrEmpty(exception))
                        MessageBoxExt.ShowBaseInfo(exception, "提示");
                }
            }
        }

        /// <summary>
        /// Any cell edit marks the detail grid as changed and attaches the row-change handler, so
        /// the edit is synced and saved once the row is committed.
        /// </summary>
        private void gv_OrderDetail_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            detailChange = true;
            SelectedOrders.TabTable.RowChanged += OrderDetailRowChanged;
        }

        /// <summary>
        /// Only sets the flag; OrderDetailRowChanged runs only if a cell edit has subscribed it.
        /// </summary>
        private void gv_OrderDetail_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            detailChange = true;
        }

        /// <summary>
        /// Once the control has loaded, stores the new focused handle in
        /// SelectedOrders.LastSelectedRowIndex and reuses the cell-click handler with null args, so
        /// that handler must accept a null e. The focused row is then committed, and row-change
        /// tracking is bound to orderSet.Tables[1] only if the commit succeeds.
        /// </summary>
        private void gv_orderList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            GridView gv = sender as GridView;

            if (isLoaded)
            {
                SelectedOrders.LastSelectedRowIndex = gv_orderList.FocusedRowHandle;
                gv_orderList_RowCellClick(sender, null);
            }

            if (gv_orderList.UpdateCurrentRow())
            {
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
        }

        private void gv_orderList_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Space toggles the server-side selection of the focused order.
            if (e.KeyChar == ' ')//空格
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param["type"] = "0";
                param["tabtype"] = SelectedTabPage.TabType.ToString();
                param["订单编号"] = gv_orderList.GetRowCellValue(gv_orderList.FocusedRowHandle, gv_orderList.Columns["订单编号"]).ToString();

                // The server call takes both the parameter dictionary and a one-row, one-column
                // table that holds the same order number.
                DataSet paramSet = new DataSet();
                DataTable orderTable = new DataTable();
                orderTable.Columns.AddRange(new DataColumn[] { new DataColumn("订单编号", typeof(string)) });
                DataRow orderRow = orderTable.NewRow();
                orderRow["订单编号"] = param["订单编号"];
                orderTable.Rows.Add(orderRow);
                paramSet.Tables.Add(orderTable);

                // The 选择 cell must hold a bool, because the cast fails on DBNull.
                if ((bool)gv_orderList.GetFocusedRowCellValue("选择"))
                {
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("取消选择", Resources.取消全选, param, paramSet);
                    // A result with more than one table means the server refused; its message is
                    // in Tables[1].Rows[0][0]. Returning here leaves the grid and _SelectedOrders
                    // unchanged.
                    if (ds.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(
                                              ds.Tables[1].Rows[0][0].ToString(), "提示");
                        return;
                    }
                    gv_orderList.SetRowCellValue(gv_orderList.FocusedRowHandle, "选择", false);

                    // The entry is found by value, and the loop breaks straight after Remove
                    // because continuing to enumerate a Dictionary after changing it can throw.
                    foreach (KeyValuePair<string, string> order in _SelectedOrders)
                    { 
                        if (order.Value.Equals(param["订单编号"]))
                        {
                            _SelectedOrders.Remove(order.Key);
                            break;
                        }
                    }

                   
                }
                else
                {
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("选择订单", Resources.全选, param, paramSet);
                    if (ds.Tables.Count > 1)
                    {


                        MessageBoxExt.ShowBaseInfo(
                                              ds.Tables[1].Rows[0][0].ToString(), "提示");


                        return;
                    }

                    gv_orderList.SetRowCellValue(
                            gv_orderList.FocusedRowHandle, "选择", true);
                    // Key and value are both the order number; the indexer overwrites an existing
                    // entry instead of throwing on a duplicate.
                    _SelectedOrders[param["订单编号"]] = param["订单编号"];
                }

                // Compares the selected count with the rows currently in the view; for example, 3
                // selected of 3 rows gives true and 2 of 3 gives false.
                if (_SelectedOrders.Count == gv_orderList.DataRowCount)
                    BusinessResults.IsSelectAll = true;
                else BusinessResults.IsSelectAll = false;
            }
        }

        /// <summary>
        /// A column move and a column resize on the same grid write the same file, so the file
        /// always holds the latest layout. BaseConfiger.GridStyleFilePath builds the path from the
        /// suffix.
        /// </summary>
        private void gv_orderList_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_orderList.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_ORDERLIST"));
        }

        private void gv_orderList_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_orderList.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_ORDERLIST"));
        }
        /// <summary>
        /// 订单明细的列宽
        /// </summary>
        private void gv_OrderDetail_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_OrderDetail.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
        }

        private void gv_OrderDetail_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_OrderDetail.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
        }

        private void gv_SuitDetail_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_SuitDetail.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SUITLIST"));
        }

        private void gv_SuitDetail_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_SuitDetail.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SUITLIST"));
        }

        private void gv_Promotion_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_Promotion.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SALELIST"));
        }

        private void gv_Promotion_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_Promotion.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SALELIST"));
        }
        /// <summary>
        /// Each grid uses its own suffix, so one grid's saved layout never overwrites another's.
        /// </summary>
        private void gv_MergeHistory_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_MergeHistory.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_MERGELIST"));
        }

        private void gv_MergeHistory_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_MergeHistory.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_MERGELIST"));
        }

        private void gv_OnlineOriginal_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_OnlineOriginal.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_ONLINELIST"));
        }

        private void gv_OnlineOriginal_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_OnlineOriginal.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_ONLINELIST"));
        }

        private void gv_Log_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_Log.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_LOGLIST"));
        }

        private void gv_Log_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_Log.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_LOGLIST"));
        }

        private void gv_PaymentDetail_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_PaymentDetail.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_PAYMENTLIST"));
        }

        private void gv_PaymentDetail_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_PaymentDetail.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_PAYMENTLIST"));
        }

        private void gv_ProStorage_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_ProStorage.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_STORAGELIST"));
        }

        private void gv_ProStorage_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_ProStorage.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_STORAGELIST"));
        }

        private void gv_Summary_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_Summary.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SUMMARYLIST"));
        }

        private void gv_Summary_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_Summary.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_SUMMARYLIST"));
        }

        private void gv_Invoice_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_Invoice.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_INVOICELIST"));
        }

        private void gv_Invoice_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_Invoice.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_INVOICELIST"));
        }
        /// <summary>
        /// Width and position changes of the operation log share the _OPERATION file.
        /// </summary>
        private void gv_operationlog_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            gv_operationlog.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_OPERATION"));
        }

        private void gv_operationlog_ColumnPositionChanged(object sender, EventArgs e)
        {
            gv_operationlog.SaveLayoutToXml(BaseConfiger.GridStyleFilePath("_OPERATION"));
        }

        /// <summary>
        /// Stores each splitter as a fraction of its control's width rather than in pixels; for
        /// example, a distance of 300 in a width of 1200 is written as "0.25". The text uses the
        /// current culture's decimal separator. A width of 0 gives Infinity or NaN instead of an
        /// exception.
        /// </summary>
        public void SaveSpliterPosition()
        {
            string spliterPotion1 = (Convert.ToDouble(splitContainerControl3.SplitterDistance) / Convert.ToDouble(splitContainerControl3.Width)).ToString();
            string spliterPotion2 = (Convert.ToDouble(splitContainerControl4.SplitterDistance) / Convert.ToDouble(splitContainerControl4.Width)).ToString();
            // Writes the active tab's name and its two ratios into that tab's own ini section. Tab
            // types not listed here write nothing.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    IniUtility.Write("TabPage", "TabName", "待审核", BaseConfiger.SettingFilePath);
                    IniUtility.Write("ApprovalTabPage", "OrderPotion", spliterPotion1, BaseConfiger.SettingFilePath);
                    IniUtility.Write("ApprovalTabPage", "DetailPotion", spliterPotion2, BaseConfiger.SettingFilePath);
                    break;
                case TabPageType.APPROVALED:
                    IniUtility.Write("TabPage", "TabName", "已审核", BaseConfiger.SettingFilePath);
                    IniUtility.Write("ApprovaledTabPage", "OrderPotion", spliterPotion1, BaseConfiger.SettingFilePath);
                    IniUtility.Write("ApprovaledTabPage", "DetailPotion", spliterPotion2, BaseConfiger.SettingFilePath);
                    break;
                case TabPageType.INTERCEPT:
                    IniUtility.Write("TabPage", "TabName", "截单", BaseConfiger.SettingFilePath);
                    IniUtility.Write("InterceptTabPage", "OrderPotion", spliterPotion1, BaseConfiger.SettingFilePath);
                    IniUtility.Write("InterceptTabPage", "DetailPotion", spliterPotion2, BaseConfiger.SettingFilePath);
                    break;
                case TabPageType.NON_Payment:
                    IniUtility.Write("TabPage", "TabName", "未付款", BaseConfiger.SettingFilePath);
                    IniUtility.Write("NonPaymentTabPage", "OrderPotion", spliterPotion1, BaseConfiger.SettingFilePath);
                    IniUtility.Write("NonPaymentTabPage", "DetailPotion", spliterPotion2, BaseConfiger.SettingFilePath);
                    break;
            }
        }



        private void gv_orderList_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
        }

        private void gv_OrderDetail_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Enter on the last data row saves the details; on any other row it moves focus down one
        /// row. For example, with 5 rows, handle 4 saves and handle 2 moves to 3.
        /// </summary>
        private void gv_OrderDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)                       //判断按键是否为Enter
            {
                if (gv_OrderDetail.DataRowCount - 1 == gv_OrderDetail.FocusedRowHandle)
                {
                    // Calls the save button's click handler directly, passing the key args as the
                    // sender and null as the item-click args.
                    订单明细保存barButtonItem_ItemClick(e, null);
                }
                else
                {
                    gv_OrderDetail.FocusedRowHandle = gv_OrderDetail.FocusedRowHandle + 1;
                }

            }

            // Copies the selected rows as text and sets Handled, so the grid's built-in copy does
            // not also run.
            if (e.Control && e.KeyCode == Keys.C)
            {
                string str = GetSelectedRows(gv_OrderDetail);

                Clipboard.SetText(str);
                e.Handled = true;
            }

        }

        private void gv_orderList_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void gv_orderList_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C on the order list uses the same handler as the copy menu item, called with
            // null args.
            if (e.Control && e.KeyCode == Keys.C)
            {
                复制2toolStripMenuItem_Click(sender, null);
                e.Handled = true;
            }
        }

        private void gv_orderList_MouseUp(object sender, MouseEventArgs e)
        {
            GridView view = (GridView)sender;
            // Only a single left click inside a 快递链接 cell opens a link; the address is read from
            // the hidden 快递链接扩展 cell of the focused row.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                GridHitInfo hInfo = view.CalcHitInfo(e.Location);
                if (hInfo.InRowCell)
                {
                    if (hInfo.Column.FieldName == "快递链接")
                    {
                        string url = view.GetRowCellValue(view.FocusedRowHandle, "快递链接扩展").ToString();
                        url = url.Substring(url.IndexOf('}')+1, url.Length - url.IndexOf('}') - 1);
                        Uri uri;
                        // Only absolute http or https addresses are passed on; anything else is
                        // ignored.
                        if (!Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri)
                            || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                        {
                            return;
                        }
                        // Any failure to start the browser is swallowed, so a bad link cannot
                        // break the grid's mouse handling.
                        try
                        {
                            Process.Start(uri.AbsoluteUri);
                            
                        }catch{
                        
                        }
                    }

                }

            }
        }

        private void 显示图片barEditItem_EditValueChanged(object sender, EventArgs e)
        {
          
        }

       

        private void toolStripMenuItem导出_Click(object sender, EventArgs e)
        {

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "导出Excel";
            dialog.Filter = "Excel文件(*.xls)|*.xls";
            // The default file name is "dgv" followed by the current timestamp.
            dialog.FileName = "dgv" + System.DateTime.Now.ToString("yyyyMMddhhmmss");
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {

                // AutoWidth is switched off for the export so the sheet keeps the grid's column
                // widths; it is switched back on after the export. This handler always exports
                // gc_Summary.
                gv_Summary.OptionsPrint.AutoWidth = false;
               DevExpress.XtraPrinting.XlsExportOptions options = new DevExpress.XtraPrinting.XlsExportOptions();
                this.gc_Summary.ExportToXls(dialog.FileName,options);
                gv_Summary.OptionsPrint.AutoWidth = true;
                MessageBoxForm sbf = new MessageBoxForm(dialog.FileName);
                sbf.ShowDialog();
            }

        }

        private void gv_OrderDetail_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Runs on every cell draw and sets the same semi-transparent blue (alpha 200) as the
            // selected-row background of the detail grid.
            gv_OrderDetail.Appearance.SelectedRow.BackColor = Color.FromArgb(200, 51, 153, 255);
        }

        /// <summary>
        /// Disposes the designer-created components, when disposing and only if any exist, before
        /// the base control disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
