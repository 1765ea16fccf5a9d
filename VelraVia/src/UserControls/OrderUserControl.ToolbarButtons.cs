/*
 * Toolbar and menu handlers for the order screen: each click runs a readiness check, then passes
 * the grids and the current selection to the biz or tabBiz helpers that do the order work.
 * CheckCanDel and CheckCanRuning commit any pending grid edit, save the focused order if its row
 * changed, and poll SelectedOrders.hashtable for a few seconds before an action may run. Longer
 * actions also require SelectedOrders.IsEnd(), hold SelectedOrders.IsClose at false and disable
 * their own button, and a finally block restores both. Most order-changing calls sit between
 * BindDataTableEventRowChangeDel and BindDataTableEventRowChangeAdd on orderSet.Tables[1]. The
 * detail grid can be bound to a copy of the current tab's detail table, and saving writes that
 * copy back into the tab's data set row by row.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VelraVia.UserControls;
using System.IO;
using WFPPublic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using System.Threading;
using VelraVia.Commons;
using VelraVia.Notify;
using DevExpress.XtraGrid.Views.Grid;

namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {
        #region 事件
        /// <summary>
        /// 订单明细焦点改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_OrderDetail_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // With no data rows the preview image is cleared; a negative focused handle, such as a
            // group row, leaves the current image as it is.
            if (gv_OrderDetail.DataRowCount > 0)
            {
                // The 显示图片 toggle is tested before any lookup: when its value is false the handler
                // returns early, so turning the toggle off keeps the last picture on screen
                // instead of clearing it.
                if (e.FocusedRowHandle >= 0)
                {
                    // 图片加载按钮需要同意
                    if ((bool)显示图片barEditItem.EditValue == false
                        || string.IsNullOrEmpty(显示图片barEditItem.EditValue.ToString()))
                        return;

                    // A null 图片 cell becomes an empty path, which is handed to showimagebyurl like
                    // any other value.
                    string imgPath = gv_OrderDetail.GetRowCellValue(e.FocusedRowHandle, "图片") == null ? "" : gv_OrderDetail.GetRowCellValue(e.FocusedRowHandle, "图片").ToString();
                    OrderDetailImage.showimagebyurl(picture_img, imgPath);
                }
            }
            else
            {
                picture_img.Image = null;
            }
        }

        /// <summary>
        /// 添加与删除成品配件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 套装明细barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both grids and their controls are passed so the helper can read the focused order
            // and rebind the detail list itself.
            tabBiz.GetSuitDetail(gv_OrderDetail, gv_orderList, gc_orderList, gc_OrderDetail, this);
        }

        /// <summary>
        /// 订单明细删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 订单明细删除barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Deletion is left entirely to tabBiz, which gets both grid views and controls so it
            // can change the detail rows and the order list together.
            tabBiz.DeleteOrderDetail(gv_OrderDetail, gv_orderList, gc_orderList, gc_OrderDetail);
        }

        /// <summary>
        /// 保存订单明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 订单明细保存barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both fields are reset before the save so values from an earlier run don't carry
            // over; exception is refilled through the out parameter.
            exception = String.Empty;
            detailChange = false;
            tabBiz.SaveOrderDetail(_SelectedOrders, gv_OrderDetail, gv_orderList, gc_orderList, gc_OrderDetail, flag, out exception);

            DataTable newTable;
            // When the grid is bound to a copy, as 全部订单明细 binds it, the tab's cached detail set is
            // brought back in line here by matching rows; a tab type not listed in the switch
            // leaves the cache untouched.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    // 待审核
                    newTable = gc_OrderDetail.DataSource as DataTable;
                    // Nested scan: each grid row is compared with the cached rows until the first
                    // one with the same 产品唯一标识. For example, 3 grid rows against 5 cached rows
                    // with 2 matching keys overwrite those 2 cached rows; the third grid row is
                    // not added, and cached rows with no grid counterpart stay as they were.
                    foreach (DataRow nRow in newTable.Rows)
                    {
                        foreach (DataRow oldRow in SelectedOrders.ApprovalDetailSet.Tables[1].Rows)
                        {
                            // Equals(object, object) compares the boxed key values, so an int key
                            // matches an equal int and two DBNull keys match each other.
                            if (Equals(nRow["产品唯一标识"], oldRow["产品唯一标识"]))
                            {
                                // Assigning ItemArray copies every column value by position, so
                                // this relies on the grid table and the cached table sharing the
                                // same column layout.
                                oldRow.ItemArray = nRow.ItemArray;
                                break;
                            }
                        }
                    }
                    break;
                case TabPageType.APPROVALED:
                    // 待发货
                    newTable = gc_OrderDetail.DataSource as DataTable;
                    foreach (DataRow nRow in newTable.Rows)
                    {
                        foreach (DataRow oldRow in SelectedOrders.ApprovaledDetailSet.Tables[1].Rows)
                        {
                            if (Equals(nRow["产品唯一标识"], oldRow["产品唯一标识"]))
                            {
                                oldRow.ItemArray = nRow.ItemArray;
                                break;
                            }
                        }
                    }
                    break;
                // Same row-by-row write-back as the other cases, against InterceptDetailSet.
                case TabPageType.INTERCEPT:
                    newTable = gc_OrderDetail.DataSource as DataTable;
                    foreach (DataRow nRow in newTable.Rows)
                    {
                        foreach (DataRow oldRow in SelectedOrders.InterceptDetailSet.Tables[1].Rows)
                        {
                            if (Equals(nRow["产品唯一标识"], oldRow["产品唯一标识"]))
                            {
                                oldRow.ItemArray = nRow.ItemArray;
                                break;
                            }
                        }
                    }
                    break;
                case TabPageType.NON_Payment:
                    // 未付款
                    newTable = gc_OrderDetail.DataSource as DataTable;
                    foreach (DataRow nRow in newTable.Rows)
                    {
                        foreach (DataRow oldRow in SelectedOrders.NON_PaymentDetailSet.Tables[1].Rows)
                        {
                            if (Equals(nRow["产品唯一标识"], oldRow["产品唯一标识"]))
                            {
                                oldRow.ItemArray = nRow.ItemArray;
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 刷新订单明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 订单明细刷新barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Refreshing is delegated to tabBiz, which receives the order list view so it can
            // reload the details of the focused order.
            tabBiz.RefreshOrderDetail(gv_OrderDetail, gv_orderList, gc_OrderDetail, this);
        }

        private void 全部订单明细barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each case follows the same steps: empty the previous TabTable, replace it with a
            // Copy of the tab's detail set Tables[1], bind it, and reapply the saved column
            // layout. Because the grid gets a copy, edits there reach the cached set only through
            // the write-back in 订单明细保存.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    // Clear empties the old table object before it is replaced, so anything still
                    // holding that reference sees no rows.
                    if (SelectedOrders.TabTable != null)
                        SelectedOrders.TabTable.Clear();
                    SelectedOrders.TabTable = SelectedOrders.ApprovalDetailSet.Tables[1].Copy();
                    gc_OrderDetail.DataSource = SelectedOrders.TabTable;
                    // The layout file is optional; when it doesn't exist no layout is restored and
                    // the grid keeps its current settings.
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_DETAILLIST")))
                        gv_OrderDetail.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
                    break;
                case TabPageType.APPROVALED:
                    if (SelectedOrders.TabTable != null)
                        SelectedOrders.TabTable.Clear();
                    SelectedOrders.TabTable = SelectedOrders.ApprovaledDetailSet.Tables[1].Copy();
                    gc_OrderDetail.DataSource = SelectedOrders.TabTable;
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_DETAILLIST")))
                        gv_OrderDetail.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
                    break;
                case TabPageType.INTERCEPT:
                    if (SelectedOrders.TabTable != null)
                        SelectedOrders.TabTable.Clear();
                    SelectedOrders.TabTable = SelectedOrders.InterceptDetailSet.Tables[1].Copy();
                    gc_OrderDetail.DataSource = SelectedOrders.TabTable;
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_DETAILLIST")))
                        gv_OrderDetail.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
                    break;
                case TabPageType.NON_Payment:
                    if (SelectedOrders.TabTable != null)
                        SelectedOrders.TabTable.Clear();

                    SelectedOrders.TabTable = SelectedOrders.NON_PaymentDetailSet.Tables[1].Copy();
                    gc_OrderDetail.DataSource = SelectedOrders.TabTable;
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_DETAILLIST")))
                        gv_OrderDetail.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
                    break;
            }
        }

        private void 查看全部日志barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The log lookup reads from the order list view only; no readiness check runs first.
            tabBiz.GetAllLog(gv_orderList); 
        }
        #region 标签栏按钮事件

        /// <summary>
        /// 全选 gates on CheckCanDel, which, unlike CheckCanRuning, does not refuse when an entry of
        /// the hashtable holds 2.
        /// </summary>
        private void 全选barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Both guards are inside the try, so the finally also runs on these early returns
                // and IsClose ends at true whether or not the action ran.
                if (CheckCanDel() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                // IsClose stays false and the button disabled while SelectAll runs; any exception
                // from this block is discarded by the empty catch and the finally restores both.
                SelectedOrders.IsClose=false;
                全选barButtonItem.Enabled = false;
                isChange = true;
                biz.SelectAll(_SelectedOrders, gv_orderList, gc_orderList);
            }
            catch
            {

            }
            finally
            {
                全选barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        /// <summary>
        /// Returns true once no entry of SelectedOrders.hashtable holds the value 1, waiting
        /// briefly for that; on the way it commits the grid's open editor and saves the focused
        /// order if its row was modified.
        /// </summary>
        public bool CheckCanDel()
        {
            // isInvoke is raised for the whole commit-and-wait section and reset in the finally,
            // whether the section completes or throws.
            CommonComponent.isInvoke = true;
            try
            {
                // CloseEditor posts the active editor's value and UpdateCurrentRow ends the row
                // edit, so the RowState read below reflects what the user just typed.
                gv_orderList.CloseEditor();
                gv_orderList.UpdateCurrentRow();

                int rowHandle = gv_orderList.FocusedRowHandle;
                // Any RowState other than Unchanged triggers a save of the order list through
                // biz.SaveOrder, called with false as its last argument.
                if (gv_orderList.GetDataRow(rowHandle).RowState != DataRowState.Unchanged)
                {
                    //如果修改过的话.需要先提交
                    biz.SaveOrder(gv_orderList, gc_orderList, false);
                }

                // The wait polls every 100 ms for at most 30 rounds, so it gives up after about 3
                // seconds (30 × 100 ms) and falls through to the final check.
                int maxTime = 30;
                int i = 0;
                if (SelectedOrders.hashtable.ContainsValue(1))
                {
                    while (i < maxTime && SelectedOrders.hashtable.ContainsValue(1))//0.5 * 60 秒
                    {
                        Thread.Sleep(100);
                        i++;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while committing or saving is shown to the user, but the method still
                // goes on to the hashtable check and can return true.
                MessageBox.Show(string.Format("订单修改保存失败，内部异常\r\n{0}", e.Message), "订单保存失败");
            }
            finally
            {
                CommonComponent.isInvoke = false;
            }

            // Checked outside the try so the answer rests on the state after the wait: if some
            // entry still holds 1 the user gets a warning and the caller stops.
            if (SelectedOrders.hashtable.ContainsValue(1))
            {
                MessageBoxExt.ShowWarning("正在提交修改数据，请稍后！", "提示");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like CheckCanDel, except that the focused handle must be non-negative before its
        /// row is read, and an entry holding 2 makes it return false with no message.
        /// </summary>
        public bool CheckCanRuning()
        {
            CommonComponent.isInvoke = true;
            try
            {
                gv_orderList.CloseEditor();
                gv_orderList.UpdateCurrentRow();

                int rowHandle = gv_orderList.FocusedRowHandle;
                if (rowHandle >= 0 && gv_orderList.GetDataRow(rowHandle).RowState != DataRowState.Unchanged)
                {
                    //如果修改过的话.需要先提交
                    biz.SaveOrder(gv_orderList, gc_orderList, false);
                }

                int maxTime = 30;
                int i = 0;
                // An entry holding 2 ends the check at once without waiting; the finally still
                // resets isInvoke.
                if (SelectedOrders.hashtable.ContainsValue(2))
                {
                    return false;
                }
                if (SelectedOrders.hashtable.ContainsValue(1))
                {
                    while (i < maxTime && SelectedOrders.hashtable.ContainsValue(1))//0.5 * 60 秒
                    {
                        Thread.Sleep(100);
                        i++;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("订单修改保存失败，内部异常\r\n{0}", e.Message), "订单保存失败");
            }
            finally
            {
                CommonComponent.isInvoke = false;
            }

            // This path shows a plain MessageBox, where CheckCanDel uses MessageBoxExt.ShowWarning
            // for the same text.
            if (SelectedOrders.hashtable.ContainsValue(1))
            {
                MessageBox.Show("正在提交修改数据，请稍后！", "提示");
                return false;
            }
            // The 2 test is repeated after the wait, so an entry holding 2 at this point also
            // refuses, again without a message.
            if (SelectedOrders.hashtable.ContainsValue(2))
            {
                return false;
            }
            return true;
        }

        private void 确认barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The grid is committed and waited on first, then IsEnd is asked; a false from
                // either leaves without touching the tables, and the finally still re-enables the
                // button and sets IsClose to true.
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                确认barButtonItem.Enabled = false;

                // The same Del/Add pair on orderSet.Tables[1] surrounds most order-changing biz
                // calls below; the calls that skip it are listed where they occur.
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                // InitializeDataSource reloads the screen only when ConfirmOrder reports true;
                // otherwise the grid keeps its rows as they are.
                if (biz.ConfirmOrder(_SelectedOrders, gv_orderList, gc_orderList, this))
                    InitializeDataSource();
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                确认barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void 自动确认barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                // IsClose is left to the dialog's own buttons (they check IsEnd and hold it while they
                // run); held here it made the dialog's first click do nothing.
                自动确认barButtonItem.Enabled = false;

                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.AutoConfirmOrder(gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                // The finally sets IsClose to true even though this handler never set it to false.
                自动确认barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        /// <summary>
        /// Shorter handlers such as this one rely on CheckCanRuning alone: no IsEnd check, no
        /// button disabling and no IsClose hold.
        /// </summary>
        private void 合并barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.MergeOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 自动合并barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;

            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.AutoMergeOrder(gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);

        }

        private void 拆分barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;

            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.SplitOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 加产品barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.AddProduce(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 批量加产品barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.AddBatchProduce(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        /// <summary>
        /// 改订单信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 批量改barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Batch editing goes straight to biz without the Del/Add pair around it.
            if (CheckCanRuning() == false) return;
            biz.EditBatchOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
        }

        private void 取消barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                取消barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.CancelOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                取消barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void 反取消barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                反取消barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.UnCancelOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                反取消barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        /// <summary>
        /// 更换产品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 更换产品barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.ChangeProduce(_SelectedOrders, this, gv_orderList, gc_orderList);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 批量删除barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Like 全选, deletion gates on CheckCanDel instead of CheckCanRuning, so an entry
                // holding 2 does not block it.
                if (CheckCanDel() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                批量删除barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.DeleteOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                批量删除barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void 内部便签barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;

            // The memo is refreshed from the focused row's 内部便签 cell only when SaveInnerMark
            // reports true; the call itself runs without the Del/Add pair.
            if (biz.SaveInnerMark(_SelectedOrders, gv_orderList, gc_orderList))
                memo_innerMark.Text = gv_orderList.GetRowCellValue(gv_orderList.FocusedRowHandle, "内部便签").ToString();
        }

        private void 导入csvbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                // As for 自动确认: the import dialog's buttons hold IsClose themselves.

                biz.ImportCSV();
            }
            catch
            {
            }
            finally
            {
                // Runs on every exit, including the early returns and a discarded exception, so
                // IsClose is true afterwards.
                SelectedOrders.IsClose = true;
            }
        }

        private void 取消发货barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                取消发货barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.CancelSend(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                取消发货barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void 缺货单列表barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            // The shortage list gets no grid or selection, only the readiness check before it.
            biz.ShortageOrder();
        }

        private void 颜色barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            biz.ColorConfige(gc_orderList, this);
        }

        /// <summary>
        /// Switches the list tab to 汇总 first and then notifies SelectedPageChanged with the same
        /// page name and true.
        /// </summary>
        private void 汇总barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            xtraTab_List.SelectedTabPage = this.汇总xtraTabPage;
            SelectedPageChanged("汇总", true);
        }

        private void 发票barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            xtraTab_List.SelectedTabPage = this.发票信息xtraTabPage;
            SelectedPageChanged("发票信息", true);
        }

        /// <summary>
        /// Batch inspection and manual shipping take no control reference, only the selection and
        /// the order list grid.
        /// </summary>
        private void 批量验货barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.CheckBatchOrder(_SelectedOrders, gv_orderList, gc_orderList);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 手动发货barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.SendGoods(_SelectedOrders, gv_orderList, gc_orderList);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 反确认barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                反确认barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.UnConfirmOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                反确认barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void 复制barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            // Copying an order passes the selection without the Del/Add pair.
            biz.CopyOrder(_SelectedOrders, gv_orderList, gc_orderList, this);
        }

        private void 批量改快递barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            biz.EditBatchExpress(_SelectedOrders, gv_orderList, gc_orderList);
        }

        /// <summary>
        /// Cash-on-delivery receipt follows the short pattern: readiness check, then the bracketed
        /// biz call.
        /// </summary>
        private void 货到付款到款barButtonIte_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.CashOn2Delivery(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 挂起barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.HangUpOrder(_SelectedOrders, gv_orderList, gc_orderList);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 解挂barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unlike 挂起 above, 解挂 gates on CheckCanDel, so an entry holding 2 does not stop it.
            if (CheckCanDel() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.HangingSolutions(_SelectedOrders, gv_orderList, gc_orderList);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 到款barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.CashOnDelivery(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 批量到款barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CheckCanRuning() == false) return;
            BindDataTableEventRowChangeDel(orderSet.Tables[1]);
            biz.BatchCashOnDelivery(_SelectedOrders, gv_orderList, gc_orderList, this);
            BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
        }

        private void 财审确认barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                财审确认barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.GoodsonConfirm(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                财审确认barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        private void 反财审barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (CheckCanRuning() == false) return;
                if (SelectedOrders.IsEnd() == false) return;
                SelectedOrders.IsClose = false;
                反财审barButtonItem.Enabled = false;
                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                biz.UnGoodsonConfirm(_SelectedOrders, gv_orderList, gc_orderList, this);
                BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
            }
            catch
            {

            }
            finally
            {
                反财审barButtonItem.Enabled = true;
                SelectedOrders.IsClose = true;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 保存barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // isChange is set before the save; this uses the two-argument SaveOrder, whereas the
            // checks above pass false as a third argument.
            if (CheckCanRuning() == false) return;
            isChange = true;
            biz.SaveOrder(gv_orderList,gc_orderList);
        }
        #endregion
        #endregion


        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 复制2toolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the selected cells of the order grid as tab- and line-separated text.
            string mycontent;
            mycontent = GetSelectedRows(gv_orderList);
            // Clipboard.SetText throws on an empty string, so nothing is copied when no cell is
            // selected.
            if (string.IsNullOrEmpty(mycontent))
                return;
            Clipboard.SetText(mycontent);
            // The confirmation box appears only when an event args object is passed, so calling
            // the handler with a null e copies silently.
            if (e!= null)
            {
                MessageBox.Show(Utility.AppMainform, "复制成功！请粘贴到excel或文本中。", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 获取GridView中所选区域的具体值
        /// </summary>
        /// <param name="view">GridView</param>
        /// <returns></returns>
        private string GetSelectedRows(GridView view)
        {
            // Builds text with rows separated by CRLF and cells within a row by tabs, using each
            // cell's display text, so pasted values look as formatted in the grid.
            string mycontent = "";
            int PreRowHandle = -1;
            string PreFieldName = "";

            foreach (GridCell myGridCell in view.GetSelectedCells())
            {

                // A new line starts whenever the row handle differs from the previous cell's, so
                // the output follows GetSelectedCells order. Example: cells (row 0, A shows "x"),
                // (row 0, B shows "y"), (row 1, A shows "z") give "x\ty\r\nz".
                if (PreRowHandle != myGridCell.RowHandle)
                {
                    // The separator is skipped while nothing has been written yet, so the text
                    // never starts with a line break.
                    if (mycontent != "")
                        mycontent += "\r\n";
                    mycontent += view.GetRowCellDisplayText(myGridCell.RowHandle, myGridCell.Column);
                }
                else
                {
                    // A further cell on the same row is appended after a tab instead of starting a
                    // new line.
                    if (PreFieldName != myGridCell.Column.FieldName)
                    {
                        if (mycontent != "")
                            mycontent += "\t";
                        mycontent += view.GetRowCellDisplayText(myGridCell.RowHandle, myGridCell.Column);
                    }
                }

                // Remembered so the next cell can tell whether it continues this row or starts a
                // new one.
                PreRowHandle = myGridCell.RowHandle;

            }
            // Returns an empty string when no cell is selected, which the caller takes as nothing
            // to copy.
            return mycontent;
        }
    }
}
