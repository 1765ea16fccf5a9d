/*
 * Handles toolbar actions on the order grid and its detail grid: editing a suit detail in a
 * dialog, deleting or saving one detail row, rebinding the details, and showing an order's log.
 * Each action reads 订单编号 and 表名称 from the focused order row, plus fields of the focused detail
 * row. It sends them as a string dictionary to BizActionServerBLL.Instance.Interact2DataBase, and
 * reads the server's reply from the first cell of the second returned table. After a successful
 * change, ChangeOrderView queries the touched orders again and then overwrites or removes their
 * rows in the order grid's DataTable. The isok flag is false while ChangeOrderView and the save
 * reply handling run, and it is exposed through isOK.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.Properties;
using VelraVia.Server.BLL;
using VelraVia.UI;
using VelraVia.UserControls;

namespace VelraVia.Commons
{
    public partial class TabToolBarBussinessBiz : IBusinessBiz
    {
        /// <summary>
        /// Starts true. SaveOrderDetail and ChangeOrderView set it to false before they change rows
        /// and back to true when they finish, and isOK reads or overrides it.
        /// </summary>
        private bool isok = true;

        #region 格子订单（待拆分）相关方法

        #region  订单明细相关
        /// <summary>
        /// Opens SuitDetailForm for the focused detail row of the focused order. If the dialog
        /// reports a successful update, it refreshes that order's row in the order grid and binds
        /// its details again.
        /// </summary>
        public void GetSuitDetail(GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid, OrderUserControl userControl)
        {
            // With no order rows there is no focused order, so the reads below would have nothing
            // to convert with ToString.
            if (orderView.DataRowCount < 1)
                return;

            string orderId = orderView.GetRowCellValue(orderView.FocusedRowHandle, "订单编号").ToString();
            string sheetName = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();

            string pobjid = detailView.GetRowCellValue(detailView.FocusedRowHandle, "pobjid").ToString();
            string producutId = detailView.GetRowCellValue(detailView.FocusedRowHandle, "产品唯一标识").ToString();
            SuitDetailForm uc = new SuitDetailForm(orderId, pobjid, sheetName, producutId);
            // The refresh happens only when the dialog closes with Cancel and IsSuccessed is true.
            // Any other close leaves both grids as they are.
            if (uc.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                if (uc.IsSuccessed) //没有更新可用库存信息就不刷新
                {
                    Dictionary<string, string> order = new Dictionary<string, string>();
                    // ChangeOrderView reads only the dictionary values, so a single entry with key
                    // and value both set to the order id refreshes just this order.
                    order[orderId] = orderId;
                    ChangeOrderView(order, orderView, orderGrid);

                    // Binds the detail grid again for the same order and sheet, using the inner
                    // tab type of the selected page, so the grid shows the details as the server
                    // now has them.
                    userControl.BindTabSource(detailGrid, detailView, orderId, sheetName, SelectedTabPage.InnerTabType, Resources.获取订单明细, true);
                }
            }
        }

        /// <summary>
        /// Deletes the focused detail row on the server, in the cached detail table of the current
        /// tab, and in the grid, then refreshes the parent order row.
        /// </summary>
        public void DeleteOrderDetail(GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid)
        {
            if (orderView.DataRowCount < 1)
                return;
            // An order must keep at least one detail, so with exactly one detail row the user only
            // gets a notice and nothing is deleted.
            if (detailView.DataRowCount == 1)
            {
                MessageBoxExt.ShowBaseInfo("只含有一条订单明细，不允许删除", "提示");
            }
            else if (XtraMessageBox.Show("请确定是删除该明细？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                Dictionary<string, string> parmDic = new Dictionary<string, string>();

                // 设置要删除的底层数据库表中的数据
                int handel = detailView.FocusedRowHandle;

                // The order id, sheet name and warehouse come from the focused order row. pobjid,
                // detail number and ordered quantity come from the detail row whose handle was
                // saved above.
                parmDic["订单编号"] = orderView.GetRowCellValue(orderView.FocusedRowHandle, "订单编号").ToString();
                parmDic["表名称"] = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();
                parmDic["pobjid"] = detailView.GetRowCellValue(handel, "pobjid").ToString();
                parmDic["产品明细编号"] = detailView.GetRowCellValue(handel, "产品明细编号").ToString();
                parmDic["订货数量"] = detailView.GetRowCellValue(handel, "订货数量").ToString();
                parmDic["仓库编号"] = orderView.GetRowCellValue(orderView.FocusedRowHandle, "仓库").ToString();

                // The first argument names the action and the resource supplies the command. A
                // null result, or one with fewer than two tables, means nothing is removed
                // locally.
                DataSet resultSet = BizActionServerBLL.Instance.Interact2DataBase("删除订单明细", Resources.删除订单明细, parmDic);

                if (resultSet != null)
                {
                    if (resultSet.Tables.Count > 1)
                    {
                        // Success is recognised only when the first cell of the second table
                        // contains the server's success text. Any other reply leaves the grid and
                        // the caches unchanged.
                        if (resultSet.Tables[1].Columns.Count > 0 && resultSet.Tables[1].Rows[0][0].ToString().Contains("删除操作成功!"))
                        {
                            DataTable undoTable = null;

                            // Picks the second table of the cached detail set that belongs to the
                            // current tab type. Only the four listed tab types select a table.
                            switch (SelectedTabPage.TabType)
                            {
                                case TabPageType.APPROVAL:
                                    undoTable = SelectedOrders.ApprovalDetailSet.Tables[1];
                                    break;
                                case TabPageType.APPROVALED:
                                    undoTable = SelectedOrders.ApprovaledDetailSet.Tables[1];
                                    break;
                                case TabPageType.INTERCEPT:
                                    undoTable = SelectedOrders.InterceptDetailSet.Tables[1];
                                    break;
                                case TabPageType.NON_Payment:
                                    undoTable = SelectedOrders.NON_PaymentDetailSet.Tables[1];
                                    break;
                            }
                            // The filter is built as "pobjid=" followed by the raw value, so a
                            // value of 1024 gives "pobjid=1024". The first matching row is removed
                            // from the cache.
                            DataRow[] pDr = undoTable.Select("pobjid=" + parmDic["pobjid"]);
                            undoTable.Rows.Remove(pDr[0]);
                            // Commits the cached table so it carries no pending changes after the
                            // removal.
                            undoTable.AcceptChanges();

                            // 删除底层数据库表中的数据成功的情况下
                            detailView.DeleteRow(handel);

                            // The grid row is deleted before this notice. The order row is
                            // refreshed after it, so that totals from the server replace the old
                            // values.
                            MessageBoxExt.ShowBaseInfo("删除成功", "提示");

                            Dictionary<string, string> order = new Dictionary<string, string>();
                            order[parmDic["订单编号"]] = parmDic["订单编号"];
                            ChangeOrderView(order, orderView, orderGrid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the focused detail row. The caller passes flag as true when it has found the
        /// edited data malformed, and the method then shows an error instead of saving. A server
        /// message other than success is returned through exception.
        /// </summary>
        public void SaveOrderDetail(Dictionary<string, string> selectedOrders, GridView detailView, GridView orderView, GridControl orderGrid, GridControl detailGrid, bool flag, out string exception)
        {
            // exception stays empty unless the server replies with something other than success.
            exception = string.Empty;
            // CloseEditor moves the value in the open cell editor into the row, and
            // UpdateCurrentRow validates and posts it. Nothing is sent unless posting succeeds.
            detailView.CloseEditor();
            if (detailView.UpdateCurrentRow())
            {
                if (flag)
                    MessageBoxExt.ShowError("数据格式不正确!", "提示");
                else
                {
                    // The order id and sheet name come from the focused order row. Barcode,
                    // quantity, unit price, pobjid, shop product name and service remark come from
                    // the focused detail row.
                    Dictionary<string, string> paramDic = new Dictionary<string, string>();
                    paramDic["订单编号"] = orderView.GetRowCellValue(orderView.FocusedRowHandle, "订单编号").ToString();
                    paramDic["表名称"] = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();
                    paramDic["条形码"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "条形码").ToString();
                    paramDic["订货数量"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "订货数量").ToString();
                    paramDic["成交单价"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "成交单价").ToString();
                    paramDic["pobjid"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "pobjid").ToString();
                    paramDic["网店品名"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "网店品名").ToString();
                    paramDic["客服备注"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "客服备注").ToString();


                    DataSet resultSet = BizActionServerBLL.Instance.Interact2DataBase("保存订单明细", Resources.保存订单明细, paramDic);
                    if (resultSet != null)
                    {
                        if (resultSet.Tables.Count > 1)
                        {
                            // isok is false while the reply is handled, including during the
                            // ChangeOrderView call below.
                            isok = false;
                            // A reply containing the success text refreshes every order in
                            // selectedOrders, not only the focused one.
                            if (resultSet.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                            {
                                ChangeOrderView(selectedOrders, orderView, orderGrid);
                            }
                            else
                            {
                                // The server text is handed back to the caller. Only messages that
                                // mention the barcode are shown here.
                                exception = resultSet.Tables[1].Rows[0][0].ToString();
                                if (exception.Contains("条形码"))
                                {
                                    MessageBoxExt.ShowBaseInfo(exception, "提示");
                                }
                            }
                            isok = true;

                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 修改主画面图标
        /// </summary>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        private void ChangeOrderView(Dictionary<string, string> selectedOrders, GridView orderView, GridControl orderGrid)
        {
            // Builds a one-column table named ac0018 with one row per dictionary value. It is sent
            // with the query so the server returns only these orders.
            DataSet queryDs = new DataSet();
            DataTable orderTb = new DataTable();
            orderTb.Columns.AddRange(new DataColumn[] { new DataColumn("ac0018", typeof(string)) });
            foreach (KeyValuePair<string, string> item in selectedOrders)
            {
                DataRow row = orderTb.NewRow();
                row["ac0018"] = item.Value;
                orderTb.Rows.Add(row);
            }
            queryDs.Tables.Add(orderTb);

            // Starts from the default query parameters and sets 是否临时表 to "1" before the call.
            Dictionary<string, string> parmDic = QueryControlDataSource.QueryControlDefVal;
            parmDic["是否临时表"] = "1";
            DataSet resultDs = BizActionServerBLL.Instance.Interact2DataBase("", Resources.获取订单数据, parmDic, queryDs);

            // Rows are matched and replaced in the DataTable behind the order grid, so the grid
            // shows the changes without a rebind.
            DataTable dataSource = orderGrid.DataSource as DataTable;

            isok = false;

            // When the query returns rows, matching grid rows are overwritten and selected orders
            // missing from the result are removed. With no rows, or no result, every selected
            // order is removed from the grid.
            if (resultDs != null && resultDs.Tables.Count > 1 && resultDs.Tables[1].Rows.Count > 0)
            {
                // For each returned order, only the first grid row with the same 订单编号 gets the new
                // values.
                for (int i = 0; i < resultDs.Tables[1].Rows.Count; i++)
                {
                    DataRow row = resultDs.Tables[1].Rows[i];
                    string rowId = resultDs.Tables[1].Rows[i]["订单编号"].ToString();
                    for (int j = 0; j < dataSource.Rows.Count; j++)
                    {
                        string tableId = dataSource.Rows[j]["订单编号"].ToString();
                        if (rowId == tableId)
                        {
                            try
                            {
                                // Copies all column values at once. If the copy throws, the
                                // exception is swallowed and the row keeps its old values.
                                dataSource.Rows[j].ItemArray = row.ItemArray;
                            }
                            catch (System.Exception)
                            {
                            }
                            break;
                        }
                    }
                }
                // Example: with orders A and B selected and only A returned, A's row was
                // overwritten above and B's row is removed here, because B no longer matches the
                // query.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    bool isFind = false;
                    for (int i = 0; i < resultDs.Tables[1].Rows.Count; i++)
                    {
                        string rowId = resultDs.Tables[1].Rows[i]["订单编号"].ToString();
                        if (item.Value == rowId)
                        {
                            isFind = true;
                            break;
                        }
                    }

                    if (isFind)
                        continue;

                    // Removes only the first grid row with this 订单编号. The break keeps the index
                    // loop from running on after a removal.
                    for (int j = 0; j < dataSource.Rows.Count; j++)
                    {
                        string tableId = dataSource.Rows[j]["订单编号"].ToString();
                        if (item.Value == tableId)
                        {
                            try
                            {
                                dataSource.Rows.RemoveAt(j);
                            }
                            catch (System.Exception)
                            {
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // With nothing returned, none of the selected orders match any more, and the first
                // grid row of each one is removed.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    for (int j = 0; j < dataSource.Rows.Count; j++)
                    {
                        string tableId = dataSource.Rows[j]["订单编号"].ToString();
                        if (item.Value == tableId)
                        {
                            try
                            {
                                dataSource.Rows.RemoveAt(j);
                            }
                            catch (System.Exception)
                            {
                            }
                            break;
                        }
                    }
                }
            }

            isok = true;

            // After the grid changes, the select-all state is cleared and SelectedOrders.IsOver is
            // reset to 0.
            SelectedOrders.IsOver = 0;
            BusinessResults.IsSelectAll = false;
        }

        /// <summary>
        /// Copies every default query parameter but sets 条件1, 谓词1 and 关键字1 so the query becomes
        /// 订单编号 等于 orderId. The server's order data is returned.
        /// </summary>
        private DataSet GetOrderByCode(string orderId)
        {
            Dictionary<string, string> parmDic = new Dictionary<string, string>();

            // The four cases build the same dictionary. For any other tab type the dictionary
            // stays empty, and the query is sent with no parameters.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    foreach (KeyValuePair<string, string> item in QueryControlDataSource.QueryControlDefVal)
                    {
                        if (item.Key == "条件1")
                            parmDic[item.Key] = "订单编号";
                        else if (item.Key == "谓词1")
                            parmDic[item.Key] = "等于";
                        else if (item.Key == "关键字1")
                            parmDic[item.Key] = orderId;
                        else
                            parmDic[item.Key] = item.Value;
                    }
                    break;
                case TabPageType.APPROVALED:
                    foreach (KeyValuePair<string, string> item in QueryControlDataSource.QueryControlDefVal)
                    {
                        if (item.Key == "条件1")
                            parmDic[item.Key] = "订单编号";
                        else if (item.Key == "谓词1")
                            parmDic[item.Key] = "等于";
                        else if (item.Key == "关键字1")
                            parmDic[item.Key] = orderId;
                        else
                            parmDic[item.Key] = item.Value;
                    }
                    break;
                case TabPageType.INTERCEPT:
                    foreach (KeyValuePair<string, string> item in QueryControlDataSource.QueryControlDefVal)
                    {
                        if (item.Key == "条件1")
                            parmDic[item.Key] = "订单编号";
                        else if (item.Key == "谓词1")
                            parmDic[item.Key] = "等于";
                        else if (item.Key == "关键字1")
                            parmDic[item.Key] = orderId;
                        else
                            parmDic[item.Key] = item.Value;
                    }
                    break;
                case TabPageType.NON_Payment:
                    foreach (KeyValuePair<string, string> item in QueryControlDataSource.QueryControlDefVal)
                    {
                        if (item.Key == "条件1")
                            parmDic[item.Key] = "订单编号";
                        else if (item.Key == "谓词1")
                            parmDic[item.Key] = "等于";
                        else if (item.Key == "关键字1")
                            parmDic[item.Key] = orderId;
                        else
                            parmDic[item.Key] = item.Value;
                    }
                    break;
            }

            return BizActionServerBLL.Instance.Interact2DataBase("", Resources.获取订单数据, parmDic);

        }

        /// <summary>
        /// 刷新订单明细(只刷新界面，接口明细还是用的订单界面的明细)
        /// </summary>
        /// <param name="detailView"></param>
        public void RefreshOrderDetail(GridView detailView, GridView orderView, GridControl detailGrid, OrderUserControl userControl)
        {
            // Only the detail grid is bound again. No data is written and the order grid is not
            // touched.
            if (orderView.DataRowCount < 1)
                return;
            
            string orderId = orderView.GetRowCellValue(orderView.FocusedRowHandle, "订单编号").ToString();
            string sheetName = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();

            userControl.BindTabSource(detailGrid, detailView, orderId, sheetName, SelectedTabPage.InnerTabType, Resources.获取订单明细, true);
        }
        #endregion

        #region 锁定拦截相关方法
        /// <summary>
        /// Opens AllLogForm modally for the focused order and its sheet, and returns once the form
        /// closes.
        /// </summary>
        public void GetAllLog(GridView orderView)
        {
            if (orderView.DataRowCount < 1)
                return;
            
            string orderId = orderView.GetRowCellValue(orderView.FocusedRowHandle, "订单编号").ToString();
            string sheetName = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();
            AllLogForm allLogFrm = new AllLogForm(orderId, sheetName);
            allLogFrm.ShowDialog();
        }
        #endregion

        #region 发票记录
        /// <summary>
        /// Gives callers the isok flag. A value set here is overwritten the next time
        /// ChangeOrderView or SaveOrderDetail finishes.
        /// </summary>
        public bool isOK
        {
            get { return isok; }
            set { isok = value; }
        }
        #endregion
    }
}
