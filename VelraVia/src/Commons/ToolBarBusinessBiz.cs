/*
 * Runs the order grid's toolbar actions, such as select all, confirm, merge, split, hang up,
 * cancel, ship, receive payment and save edits. Most public methods first check the selectedOrders
 * dictionary, which carries order numbers in its values (SelectAll stores each number as both key
 * and value), and may then show a form or a yes/no prompt. They then call
 * BizActionServerBLL.Instance.Interact2DataBase with a resource-defined operation and read the
 * server's message from Tables[1].Rows[0][0]. Afterwards the grid's DataTable is updated in place
 * (rows removed, or refreshed through ChangeOrderView), or the whole list is reloaded through
 * userControl. Reloads share QueryControlDataSource.QueryControlDefVal: "是否临时表" is set to "1" for
 * the partial refetch in ChangeOrderView and to "0" before every BindOrderSource call. Saves run
 * through ThreadServerBLL, and their results come back through AlertMessage and ShowError on the
 * grid's UI thread.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.Server.BLL;
using VelraVia.Properties;
using System.Windows.Forms;
using VelraVia.UI;
using VelraVia.UserControls;
using System.Data;

namespace VelraVia.Commons
{
    public partial class ToolBarBusinessBiz : IBusinessBiz
    {
        //类变量
        //是否保存成功
        bool isok = true;
        //订单编号
        private string orderCode = string.Empty;
         

        /// <summary>
        /// 构造函数
        /// </summary>
        public ToolBarBusinessBiz() { }



        #region 订单处理模块中所有订单操作的列表
        /************************************************************************************************/
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="view">GridView对象</param>
        public void SelectAll(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView view,DevExpress.XtraGrid.GridControl orderGrid)
        {
            // The dictionary is emptied on both branches: the select branch refills it from the
            // visible rows, and the cancel branch clears it again after the server call.
            selectedOrders.Clear();
            //得到查询取得的数据集
            Dictionary<string, string> Params = new Dictionary<string, string>();
            // The same Params object serves both branches: "type" is fixed at "1" and "tabtype"
            // carries the current tab, so the server can tell which tab's selection is being
            // changed.
            Params["type"] = "1";
            Params["tabtype"] = SelectedTabPage.TabType.ToString();

            // In the select branch upSet receives the order-number table built below, but in the
            // cancel branch no table is ever added, so the cancel call sends an empty DataSet.
            DataSet upSet = new DataSet();  
            //用来接收订单编号
            DataTable symptomTable = new DataTable();
            // A single-column table whose column is named 订单编号; each visible row adds one row to
            // it, and the server receives it as the upload set.
            symptomTable.Columns.AddRange(new DataColumn[] { new DataColumn("订单编号", typeof(string)) });


            // The grid is expected to be bound to a DataTable; the as-cast yields null for any
            // other source.
            DataTable dt_orders = orderGrid.DataSource as DataTable;
            //选择所有行
            if (!BusinessResults.IsSelectAll)
            {
                // Walks visible row handles 0..DataRowCount-1, so only rows that pass the grid's
                // current filter are collected. Example: a filter showing 3 of 10 loaded rows
                // sends 3 order numbers and adds 3 entries to selectedOrders.
                for (int i = 0; i < view.DataRowCount; i++)
                {
                    //获取当前订单的订单编号
                    string OrderNo = view.GetRowCellValue(i, view.Columns["订单编号"]).ToString();
                    // This key is overwritten on every pass, so after the loop Params["订单编号"]
                    // holds only the last visible row's number; the full list travels in upSet.
                    Params["订单编号"] = OrderNo;
                    DataRow row = symptomTable.NewRow();
                    row["订单编号"] = OrderNo;
                    symptomTable.Rows.Add(row);

                    //记录当前选择的订单编号
                    selectedOrders[OrderNo] = OrderNo;
                }
                //添加表到集合
                upSet.Tables.Add(symptomTable);
                // Any exception from the server call or the row updates is swallowed by the empty
                // catch, leaving no message and IsSelectAll unchanged.
                try
                {
                    // The server answers with a DataSet; a second table is treated as a refusal
                    // whose text sits in its first cell.
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("全选", Resources.全选, Params, upSet);

                    // On refusal the method returns before any row is ticked and before
                    // IsSelectAll is set, but selectedOrders has already been filled by the loop
                    // above.
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                        return;
                    }
                    // The static isLoaded flag is cleared while the 选择 column is written for every
                    // row and set again afterwards; the unselect branch below does not touch it.
                    OrderUserControl.isLoaded = false;
                    // Ticks every row in the bound DataTable, not just the visible ones. Example:
                    // with 3 of 10 rows visible, all 10 show as ticked while selectedOrders holds
                    // 3 numbers.
                    foreach (DataRow dr in dt_orders.Rows)
                    {
                        dr["选择"] = true;
                    }
                    OrderUserControl.isLoaded = true;
                    //记录全选标志
                    BusinessResults.IsSelectAll = true;
                    // The count shown is the visible-row count used in the loop, not the
                    // DataTable's row count.
                    MessageBoxExt.ShowBaseInfo("全选：操作选择" + view.DataRowCount + "条", "提示");
                }
                catch { }
            }
            //取消选择所有行
            else
            {
                // Rows are unticked before the server call, so the grid shows them cleared even if
                // the call then fails.
                foreach (DataRow dr in dt_orders.Rows)
                {
                    dr["选择"] = false;
                }
                try
                {
                    // The result is not inspected; the flag reset, message and clearing below run
                    // whenever the call returns without throwing.
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("取消全选", Resources.取消全选, Params, upSet);

                    //配置全选标志为false
                    BusinessResults.IsSelectAll = false;
                    // Reports the visible-row count at the moment of the call, which may differ
                    // from how many entries selectedOrders held.
                    MessageBoxExt.ShowBaseInfo("取消全选：操作" + view.DataRowCount + "条", "提示");
                    //清空选中集合
                    selectedOrders.Clear();
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// 更改订单视图记录
        /// </summary> 
        /// <param name="selectedOrders">当前选择的订单编号集合</param>
        /// <param name="orderView">订单视图GridView</param>
        /// <param name="orderGrid">订单GridControl</param>
        private void ChangeOrderView(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView orderView,
            DevExpress.XtraGrid.GridControl orderGrid, Commons.OrderOperationType oOperType)
        {
            //获取订单数据集
            bool isFilter = false;
            // Decides whether the operation's target column is also an active query filter: 处理状态
            // for QR and FQR, 发货状态 for QXFH. If a filter value is set, changed rows would no
            // longer match it, so they are removed below instead of updated.
            foreach (KeyValuePair<String, String> parms in QueryControlDataSource.QueryControlDefVal)
            {
                // Any operation type other than these three never sets isFilter, so it always
                // takes the in-place update path.
                switch (oOperType)
                {
                    case OrderOperationType.QR:
                        if (parms.Key == "处理状态" && !string.IsNullOrEmpty(parms.Value))
                            isFilter = true;
                        break;
                    case OrderOperationType.FQR:
                        if (parms.Key == "处理状态" && !string.IsNullOrEmpty(parms.Value))
                            isFilter = true;
                        break;
                    case OrderOperationType.QXFH://QXFH
                        if (parms.Key == "发货状态" && !string.IsNullOrEmpty(parms.Value))
                            isFilter = true;
                        break;
                }

            }

            // Before touching the view, this overload sends the 取消全选 operation with type "1", the
            // current tab type and a fixed order number; its result is not read.
            DataTable dt_orders = orderGrid.DataSource as DataTable;
            Dictionary<string, string> parm_One = new Dictionary<string, string>();
            parm_One["type"] = "1";
            parm_One["tabtype"] = SelectedTabPage.TabType.ToString();
            parm_One["订单编号"] = "333";
            BizActionServerBLL.Instance.Interact2DataBase("", Resources.取消全选, parm_One);
            if (isFilter)
            {
                // Filtered case: each selected order's row is found with a DataTable.Select
                // expression and removed, with AcceptChanges after each removal so the row does
                // not linger as Deleted.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    string order = item.Value;
                    DataRow[] drs = dt_orders.Select("订单编号='" + order + "'");
                    dt_orders.Rows.Remove(drs[0]);
                    dt_orders.AcceptChanges();
                }
                // Returning here skips the in-place update entirely; the rows are gone from the
                // grid.
                return;
            }
            // Unfiltered case: walks the DataTable by index, and the index i is passed as the
            // view's row handle in SetRowCellValue.
            for (int i = 0; i < dt_orders.Rows.Count; i++)

            {
                // Only rows whose order number is a key in selectedOrders are rewritten; this
                // overload matches on keys, while most callers read values.
                if (selectedOrders.ContainsKey(dt_orders.Rows[i]["订单编号"].ToString()))
                {
                    for (int j = 0; j < dt_orders.Columns.Count; j++)
                    {
                        string colName = dt_orders.Columns[j].ColumnName;
                        // The two status columns get operation-specific text: QR gives "已确认", FQR
                        // gives "未确认", QXFH gives "未发货". Any other operation copies the column's
                        // value from the table's first row.
                        if (colName == "处理状态" || colName == "发货状态")
                        {
                            object colVal = null;
                            switch (oOperType)
                            {
                                case OrderOperationType.QR:
                                    colVal = "已确认";
                                    break;
                                case OrderOperationType.FQR:
                                    colVal = "未确认";
                                    break;
                                case OrderOperationType.QXFH://QXFH
                                    colVal = "未发货";
                                    break;
                                default:
                                    colVal = dt_orders.Rows[0][colName];
                                    break;
                            }
                            // The new status is written through the view, and the row's 选择 cell is
                            // set to false on each column pass, so every updated row ends up
                            // unticked.
                            orderView.SetRowCellValue(i, colName, colVal);
                            orderView.SetRowCellValue(i, "选择", false);
                        }
                        else
                        {
                            // Every non-status column of a matched row is set to the value in that
                            // column of the table's first row (Rows[0]).
                            object colVal = dt_orders.Rows[0][colName];
                            orderView.SetRowCellValue(i, colName, colVal);
                            orderView.SetRowCellValue(i, "选择", false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更改订单视图记录
        /// </summary>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        private void ChangeOrderView(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView orderView,
            DevExpress.XtraGrid.GridControl orderGrid)
        {
            // Refreshes the given orders from the server: matching rows are overwritten with the
            // returned data, and orders the server no longer returns are dropped from the grid.
            DataSet dsIDS = new DataSet();
            //用来接收订单编号
            DataTable symptomTable = new DataTable();
            // The upload table's single column is named ac0018; each selected order number becomes
            // one row.
            symptomTable.Columns.AddRange(new DataColumn[] { new DataColumn("ac0018", typeof(string)) });

            // Uses each entry's Value, so callers may pass any key as long as the value is the
            // order number, as DoCloseMergeForm does with a one-entry dictionary.
            foreach (KeyValuePair<string, string> item in selectedOrders)
            {
                DataRow row = symptomTable.NewRow();
                row["ac0018"] = item.Value;
                symptomTable.Rows.Add(row);
            }
            //添加表到集合
            dsIDS.Tables.Add(symptomTable);
            // Writes into the shared query parameter dictionary and leaves it at "1"; callers that
            // later do a full reload set it back to "0" before BindOrderSource.
            QueryControlDataSource.QueryControlDefVal["是否临时表"] = "1";
            // The current query values plus the id table are sent; the refreshed rows come back in
            // Tables[1] with the same columns as the grid's table.
            DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("", Resources.获取订单数据, QueryControlDataSource.QueryControlDefVal, dsIDS);
            DataTable dt_orders = orderGrid.DataSource as DataTable;
            // isok is false while the grid table is being patched and is set back to true at the
            // end; if an exception escapes in between, isOK stays false.
            isok = false;

            // This branch runs only when refreshed rows were returned; otherwise every selected
            // order is removed in the else branch below.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count>0)
            {
                // For each returned row, the local row with the same order number is found with a
                // linear scan, and the inner loop breaks at the first match.
                for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                {
                    DataRow dr = ds.Tables[1].Rows[j];
                    string order = ds.Tables[1].Rows[j]["订单编号"].ToString();
                    for (int i = 0; i < dt_orders.Rows.Count; i++)
                    {
                        string order1 = dt_orders.Rows[i]["订单编号"].ToString();
                        if (order == order1)
                        {
                            try
                            {
                                // Replaces the whole row in one assignment. An ItemArray with more
                                // values than the local table has columns, or with values of the
                                // wrong type, throws; the error is swallowed and that row keeps
                                // its old values.
                                dt_orders.Rows[i].ItemArray = dr.ItemArray;
                            }
                            catch (Exception oe) { }
                            
                            break;
                        }
                    }
                }

                // Second pass: selected orders that the server did not return no longer match the
                // query and are removed. Example: selected A, B and C with A and C returned, so A
                // and C are overwritten and B is removed.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    bool isFind = false;
                    // Linear search of the returned rows for this order number; a hit means the
                    // row was already refreshed above and is skipped.
                    for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                    {
                        string order1 = ds.Tables[1].Rows[j]["订单编号"].ToString();
                        if (item.Value == order1)
                        {
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        continue;
                    }
                    for (int i = 0; i < dt_orders.Rows.Count; i++)
                    {


                        string order1 = dt_orders.Rows[i]["订单编号"].ToString();
                        if (item.Value == order1)
                        {
                            try
                            {
                                // RemoveAt by table index; the break right after it keeps the loop
                                // from reading shifted indices for this order.
                                dt_orders.Rows.RemoveAt(i);
                            }
                            catch (Exception oe) { }
                            
                            break;
                        }
                    }
                }
            }
            else
            {
                // No refreshed rows at all: every selected order is treated as gone from the query
                // and removed from the grid.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {

                    for (int i = 0; i < dt_orders.Rows.Count; i++)
                    {


                        string order = dt_orders.Rows[i]["订单编号"].ToString();
                        if (item.Value == order)
                        {
                            try
                            {
                                dt_orders.Rows.RemoveAt(i);
                            }
                            catch (Exception oe)
                            {
                            }
                            
                            break;
                        }
                    }
                }
            }
            // The patch is complete; the isOK property now reports true again.
            isok = true;
            //记录全选标志
            BusinessResults.IsSelectAll = false;
        }
        /************************************************************************************************/
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="view">GridView对象</param>
        /// <param name="grid">数据集</param>
        /// <param name="userControl">当前查看订单的用户控件</param>
        public bool ConfirmOrder(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.GridControl grid, OrderUserControl userControl)
        {
            // An empty selection returns false straight away with a prompt, so callers see the
            // same result as a cancelled confirm.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择您要确认的订单", "提示");
                return false;
            }
            else
            {
                //发货提交订单
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    // On the INTERCEPT tab only one order is allowed, because the table-name
                    // checks below look at a single row.
                    if (selectedOrders.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                        return false;
                    }
                    //订单编号
                    string orderCode = string.Empty;
                    //订单所属表名称
                    string tableName = string.Empty;
                    // Taking the first dictionary entry is enough here because the count check
                    // above leaves exactly one.
                    DataTable dtOrders = grid.DataSource as DataTable;
                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        orderCode = item.Value;
                        break;
                    }
                    // Linear scan for the row of that order; if none matches, tableName stays
                    // empty and both checks below pass.
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        if (dtOrders.Rows[i]["订单编号"].ToString() == orderCode)
                        {
                            tableName = dtOrders.Rows[i]["表名称"].ToString();
                            break;
                        }
                    }
                    // Orders whose row names this table are refused with the "已审核" message, and
                    // orders of the next table with the "未付款" message; both return false before
                    // any server call.
                    if (tableName == "WFPUSER_T0404")
                    {
                        MessageBoxExt.ShowBaseInfo("已审核不允许操作确认", "提示");
                        return false;
                    }
                    if (tableName == "WFPUSER_T0621")
                    {
                        MessageBoxExt.ShowBaseInfo("未付款不允许操作确认", "提示");
                        return false;
                    }
                }
                // Runs the invoice-information check for the current tab before asking the user
                // anything; the order numbers are not passed as parameters.
                Dictionary<string, string> Parms1 = new Dictionary<string,string>();
                Parms1["Type"] = SelectedTabPage.TabType.ToString();
                DataSet ds1 = BizActionServerBLL.Instance.Interact2DataBase("订单确认发票信息验证", Resources.订单确认发票信息验证, Parms1);

                if (ds1 != null)
                {
                    var no = "";
                    // Any rows in Tables[1] block the confirm. Columns 0 and 2 of each row are
                    // joined, and rows are comma-separated. Example: rows ("1001", _, "X") and
                    // ("1002", _, "Y") give "1001X,1002Y".
                    if (ds1.Tables.Count > 1 && ds1.Tables[1].Rows.Count>0)
                    {
                        for (int i = 0; i < ds1.Tables[1].Rows.Count; i++)
                        {
                            if (string.IsNullOrEmpty(no))
                            {
                                no = ds1.Tables[1].Rows[i][0].ToString() + ds1.Tables[1].Rows[i][2].ToString();
                            }
                            else
                            {
                                no = no + "," + ds1.Tables[1].Rows[i][0].ToString() + ds1.Tables[1].Rows[i][2].ToString() ;
                            }
                        }
                        

                        // The collected list is shown and false is returned, so nothing is
                        // confirmed while any order fails the invoice check.
                        MessageBoxExt.ShowBaseInfo("订单编号为:"+ no+"", "提示");
                        return false;
                    } 
                }
                //点击“确认”按纽时，业务表中的处理状态字段设置为“已确认”，
                //相关信息为登录账户与确认时的系统时间

                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否确认当前记录？",
                       "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                       == DialogResult.Yes)
                {
                    // After the user agrees, a second server call returns either a stop message or
                    // a question to ask.
                    Dictionary<string, string> Parms = new Dictionary<string, string>();
                    Parms["Type"] = SelectedTabPage.TabType.ToString();
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("", Resources.订单确认信息提示, Parms);
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        // A first column named quitmsg means stop: the text is shown and false is
                        // returned. Any other column name turns the text into a yes/no prompt, and
                        // answering No aborts.
                        if (ds.Tables[1].Columns[0].ColumnName == "quitmsg")
                        {
                            MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                            return false;
                        }
                        else if (DevExpress.XtraEditors.XtraMessageBox.Show(
                          ds.Tables[1].Rows[0][0].ToString(),
                          "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                          == DialogResult.No)
                            return false;


                    }

                    // The selected order numbers are packed into a one-column table, but it is
                    // only sent on the INTERCEPT tab.
                    DataSet ds2 = new DataSet();
                    DataTable symptomTable = new DataTable();
                    symptomTable.Columns.AddRange(new DataColumn[] { new DataColumn("订单编号", typeof(string)) });

                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        DataRow row = symptomTable.NewRow();
                        row["订单编号"] = item.Value;
                        symptomTable.Rows.Add(row);
                    }

                    ds2.Tables.Add(symptomTable);
                    DataSet resultSet = new DataSet();
                    // On INTERCEPT the tab-type parameters and the id table are sent; every other
                    // tab calls 订单确认 with no parameters and no upload set.
                    if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                    {
                        resultSet = BizActionServerBLL.Instance.Interact2DataBase("订单确认", Resources.订单确认, Parms, ds2);
                    }
                    else
                        resultSet = BizActionServerBLL.Instance.Interact2DataBase("订单确认", Resources.订单确认, null);
                    // More than three tables means counts: Tables[2] holds the number confirmed
                    // and Tables[3] the number refused. Example: 5 and 2 shows "确认成功5条,2条订单不满足条件"
                    // and returns true.
                    if (resultSet.Tables.Count>3)
                    {
                        int flag1 = Convert.ToInt32(resultSet.Tables[2].Rows[0][0]);
                        int flag2 = Convert.ToInt32(resultSet.Tables[3].Rows[0][0]);
                        // Each of the three branches clears selectedOrders; true is returned only
                        // when at least one order was confirmed.
                        if (flag1 > 0 && flag2 ==0)
                        {
                            MessageBoxExt.ShowBaseInfo("确认成功" + resultSet.Tables[2].Rows[0][0].ToString() + "条,0条订单不满足条件", "提示");
                            selectedOrders.Clear();
                            return true;
                        }
                        else if (flag1 > 0 && flag2 > 0)
                        {
                            MessageBoxExt.ShowBaseInfo("确认成功" + resultSet.Tables[2].Rows[0][0].ToString() + "条,"+resultSet.Tables[3].Rows[0][0].ToString()+"条订单不满足条件", "提示");
                            selectedOrders.Clear();
                            return true;
                        }
                        else if (flag1 == 0 && flag2 > 0)
                        {
                            // Nothing was confirmed and some orders were refused: the message is
                            // shown, the selection is cleared and false is returned.
                            MessageBoxExt.ShowBaseInfo("确认成功0条," + resultSet.Tables[3].Rows[0][0].ToString() + "条订单不满足条件", "提示");
                            selectedOrders.Clear();
                            return false;
                        }

                    }
                    else
                    {
                        // Three tables or fewer is treated as a plain message in Tables[1]; it is
                        // shown and false is returned.
                        MessageBoxExt.ShowBaseInfo(resultSet.Tables[1].Rows[0][0].ToString(), "提示");
                        return false;
                    
                    }
                    
                }
                // Reached when the user answers No, or when both counts are zero, in which case no
                // message is shown and the selection is kept.
                return false;
            }
        }

        /// <summary>
        /// 自动确认
        /// </summary>
        /// <param name="grid">订单GridControl</param>
        /// <param name="userControl">当前查看订单的用户控件</param>
        public void AutoConfirmOrder(DevExpress.XtraGrid.GridControl grid, OrderUserControl userControl)
        {
            // The auto-confirm work happens inside AutoConfirmForm; this method only reloads the
            // list afterwards.
            AutoConfirmForm autoConfirmForm = new AutoConfirmForm();
            // The forms opened in this class close with DialogResult.Cancel and report their
            // outcome through IsSuccessed, so both must hold before the grid is reloaded.
            if (autoConfirmForm.ShowDialog() == DialogResult.Cancel && autoConfirmForm.IsSuccessed)
            {
                // Resets the shared flag to "0" before BindOrderSource so that the reload is a
                // full query rather than the partial refetch ChangeOrderView uses.
                QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                userControl.BindOrderSource(grid);
            }
        }
        /************************************************************************************************/
        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="orderView">GridView对象</param>
        /// <param name="userControl">当前查看订单的用户控件</param>
        public void MergeOrder
            (Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView orderView,
            DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // Merging needs at least two selected orders; zero or one shows a prompt and returns.
            if (selectedOrders.Count <= 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条以上订单", "提示");
                return;
            }
            // The order numbers are copied out of the dictionary values in enumeration order and
            // handed to the merge form.
            List<string> orders = new List<string>();
            foreach (KeyValuePair<string, string> item in selectedOrders)
            {
                string orderNo = item.Value;
                orders.Add(orderNo);
            }

            MergeOrderForm mergeOrderForm = new MergeOrderForm(orders);
            // A form that fails to build sets Exception; here the method returns without showing
            // it, unlike most other actions.
            if (!string.IsNullOrEmpty(mergeOrderForm.Exception))
            {
                return;
            }
            if (mergeOrderForm.ShowDialog() == DialogResult.Cancel
                && mergeOrderForm.IsSuccessed)
            {
                // The form reports which order the merge produced through OrderId, and that order
                // becomes the one kept in the grid.
                DoCloseMergeForm(mergeOrderForm.OrderId, selectedOrders, orderView, orderGrid, userControl);
            }

        }


        /// <summary>
        /// 合并订单成功后,处理原订单查询列表信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        /// <param name="userControl"></param>
        private void DoCloseMergeForm(string orderId, Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid,
            OrderUserControl userControl)
        {
            // An empty OrderId means there is no merged order to show, so the grid is left
            // untouched.
            if (string.IsNullOrEmpty(orderId))
                return;
            DataTable orders = orderGrid.DataSource as DataTable;

            // A one-entry dictionary keyed and valued by the merged order's number, so
            // ChangeOrderView refreshes just that row, or removes it if the server no longer
            // returns it.
            Dictionary<string, string> vals = new Dictionary<string, string>();
            vals.Add(orderId, orderId);
            ChangeOrderView(vals, orderView, orderGrid);
            //从合并的订单集合中删除选中的订单
            foreach (KeyValuePair<string, string> item in selectedOrders)
            {

                string ono = item.Value;
                // Every other selected order is taken out of the grid; the Count guard skips the
                // Select call once the table is empty.
                if (!ono.Equals(orderId) && orders.Rows.Count>0)
                {
                    // The Select filter is built by string concatenation around the order number;
                    // if no row matches, the order is skipped.
                    DataRow[] drs = orders.Select("订单编号='" + ono + "'");
                    if (drs.Length == 0)
                        continue;
                    // Removing with AcceptChanges right away keeps the row from remaining in the
                    // table in the Deleted state.
                    orders.Rows.Remove(drs[0]);
                    orders.AcceptChanges();
                }
            }

            //刷新订单状态
            userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
        }

        /************************************************************************************************/
        /// <summary>
        /// 资料自动合并
        /// </summary>
        /// <param name="userControl">当前查看订单的用户控件</param>
        public void AutoMergeOrder(DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // The user must accept the slowdown warning before the automatic merge runs for all
            // orders; No leaves everything unchanged.
            if (DevExpress.XtraEditors.XtraMessageBox.Show("使用此功能会使其他业务流程响应迟钝。请慎重使用!",
                "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                == DialogResult.Yes)
            {
                //调用数据业务操作接口>>订单合并接口
                DataSet newdateSet_orderSource = BizActionServerBLL.Instance.Interact2DataBase("自动合并", Resources.自动合并
                    , null);
                //强制获取后台返回的信息
                if (newdateSet_orderSource.Tables.Count > 1)
                {
                    // A message table in the result is taken as completion: it is shown, then the
                    // shared flag is set to "0" for a full reload.
                    MessageBoxExt.ShowBaseInfo(newdateSet_orderSource.Tables[1].Rows[0][0].ToString(), "提示");
                    QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                    userControl.BindOrderSource(orderGrid);
                }
            }
        }

        /// <summary>
        /// 订单拆分
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="userControl"></param>
        public void SplitOrder(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView orderView,
            DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // Splitting works on exactly one order: an empty or multi-order selection is stopped
            // with its own prompt.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
                return;
            }

            if (selectedOrders.Count > 1)
            {
                MessageBoxExt.ShowBaseInfo("订单拆分只允许对一条订单进行拆分!", "提示");
                return;
            }
            //订单编号
            string orderId = string.Empty;
            //订单行编号
            int rowIndex = 0;
            //订单所属表名称
            string tableName = string.Empty;
            // The tab type string is passed to SplitOrderForm together with the order number and
            // its table name.
            string type = SelectedTabPage.TabType.ToString();
            foreach (KeyValuePair<string, string> item in selectedOrders)
            {
                orderId = item.Value;
                break;
            }
            DataTable dtOrders = orderGrid.DataSource as DataTable;
            // rowIndex starts at 0, so if no row matches the order number, the first row's table
            // name is what gets read below.
            for (int i = 0; i < dtOrders.Rows.Count; i++)
            {
                string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                if (orderNo == orderId)
                {
                    rowIndex = i;
                    break;
                }
            }
            // The table name is read from the DataTable row found above.
            tableName = dtOrders.Rows[rowIndex]["表名称"].ToString();
            //订单拆分

            SplitOrderForm split = new SplitOrderForm(orderId, tableName, type);
            // When the form fails to build, its Exception text is shown and no dialog opens.
            if (!string.IsNullOrEmpty(split.Exception))
            {
                MessageBoxExt.ShowBaseInfo(split.Exception, "提示");
            }
            else if (split.ShowDialog() == DialogResult.Cancel
                && split.IsSuccessed)
            {
                // After a successful split the list is fully reloaded and the selection cleared,
                // since the split adds rows that a partial refresh would not find.
                QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                userControl.BindOrderSource(orderGrid);
                selectedOrders.Clear();
            }
        }

        /// <summary>
        /// 挂起
        /// </summary>
        /// <param name="orderView">GridView对象</param>
        public void HangUpOrder(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // This message has no return; the else branch just skips the work for an empty
            // selection.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
            }
            else
            {
                //获取订单编号
                string orderId = string.Empty;

                //订单行编号
                int rowIndex = 0;

                // Only the first selected order is used to find a table name; more than one
                // selection is not rejected here.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderId = item.Value;
                    break;
                }
                DataTable dtOrders = orderGrid.DataSource as DataTable;
                // As in SplitOrder, rowIndex stays 0 when nothing matches, so the first row's 表名称
                // is used.
                for (int i = 0; i < dtOrders.Rows.Count; i++)
                {
                    string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                    if (orderNo == orderId)
                    {
                        rowIndex = i;
                        break;
                    }
                }
                //订单所属表名称
                string tableName = dtOrders.Rows[rowIndex]["表名称"].ToString();
                // HangUpOrderForm receives only the table name; a construction error in Exception
                // makes the method return silently.
                HangUpOrderForm hangUpOrderForm = new HangUpOrderForm(tableName);
                if (!string.IsNullOrEmpty(hangUpOrderForm.Exception))
                    return;
                // Only a Cancel close with IsSuccessed set refreshes the selected rows through
                // ChangeOrderView; the selection dictionary is kept.
                DialogResult dialogResult = hangUpOrderForm.ShowDialog();
                if (dialogResult == DialogResult.Cancel)
                {
                    if (hangUpOrderForm.IsSuccessed)
                    {
                        //更改订单视图
                        ChangeOrderView(selectedOrders, orderView, orderGrid);
                    }
                }
            }
        }
        /// <summary>
        /// 解挂
        /// </summary>
        /// <param name="orderView">GridView对象</param>
        public void HangingSolutions(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // An empty selection only shows a prompt; the else branch holds all the work.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
            }
            else
            {
                // The prompt warns that unhanging cannot be undone; only Yes continues.
                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否解挂,解挂操作不可逆？",
                           "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                           == DialogResult.Yes)
                {

                    // Params carries just the table name under "表名" and the tab type under "type";
                    // no order number is sent to 订单解挂.
                    Dictionary<string, string> Params = new Dictionary<string, string>();

                    //订单编号
                    string orderId = string.Empty;
                    //订单行编号
                    int rowIndex = 0;
                    //订单所属表名称
                    string tableName = string.Empty;

                    // Same first-entry lookup as HangUpOrder: the first selected order's row
                    // supplies the table name, and rowIndex stays 0 when nothing matches.
                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        orderId = item.Value;
                        break;
                    }
                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                        if (orderNo == orderId)
                        {
                            rowIndex = i;
                            break;
                        }
                    }
                    tableName = dtOrders.Rows[rowIndex]["表名称"].ToString();
                    Params["表名"] = tableName;
                    Params["type"] = SelectedTabPage.TabType.ToString();
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("订单解挂", Resources.订单解挂, Params);
                    // The returned text is always shown, but the view is refreshed only when it
                    // equals "订单解挂成功" exactly.
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");

                        // 订单视图中移除已经解挂的订单
                        if (ds.Tables[1].Rows[0][0].ToString().Equals("订单解挂成功"))
                        {
                            ChangeOrderView(selectedOrders, orderView, orderGrid);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 增加产品
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="userControl"></param>
        public void AddProduce(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid,
            OrderUserControl userControl)
        {
            // Adding a product needs a non-empty selection, but the order it acts on is the
            // focused row, not a selected one.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
            }
            else
            {
                //订单编号
                string orderId = string.Empty;
                // Order number and table name come from the focused row; with no focused row, the
                // cell value is null and ToString throws.
                orderId = orderView.GetFocusedRowCellValue("订单编号").ToString();

                //订单所属表名称
                string tableName = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();

                //弹出增加产品窗体
                AddProduceForm addProduceForm = new AddProduceForm(orderId, tableName);
                // A form construction error is shown, and then neither the view update nor the
                // page refresh runs.
                if (!string.IsNullOrEmpty(addProduceForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(addProduceForm.Exception, "提示");
                }
                else
                {
                    //增加产品成功，关闭窗体
                    if (addProduceForm.ShowDialog() == DialogResult.Cancel
                     && addProduceForm.IsSuccessed)
                    {
                        //更改订单视图
                        ChangeOrderView(selectedOrders, orderView, orderGrid);
                    }
                    // The tab page is refreshed after the dialog closes whether or not a product
                    // was added.
                    userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
                }

            }
        }
        /// <summary>
        /// 批量增加产品
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="userControl"></param>
        public void AddBatchProduce(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // Batch actions require that every selected order comes from the same table; this
            // method collects one table name per matching grid row.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {

                // orders gets every selected number, but Tables only gets entries for numbers
                // found in the grid, so the two lists can differ in length.
                List<string> orders = new List<string>();
                List<string> Tables = new List<string>();
                bool chk = true;
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orders.Add(item.Value);
                    // The bound table is fetched again for each selected order; the linear scan
                    // has no break, so duplicate order numbers would each add a table name.
                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                        if (item.Value.Equals(orderNo))
                        {
                            Tables.Add(dtOrders.Rows[i]["表名称"].ToString());

                        }

                    }
                }
                // If none of the selected orders is in the grid, the method returns without any
                // message.
                if (!(Tables.Count > 0))
                    return;
                // The first table name is the reference, and any later name that differs stops the
                // scan. Example: ["A","A","B"] sets chk to false at i = 2.
                string t = Tables[0];
                for (int i = 0; i < Tables.Count; i++)
                {
                    if (i == 0)
                        continue;
                    if(t!=Tables[i])
                    {
                        chk = false;
                        break;
                    }

                }
                if(!chk)
                 {
                     // Mixed tables block the batch with this message and no form is opened.
                     MessageBoxExt.ShowBaseInfo("存在分销商和自身的单据,不允许批量改", "提示");
                 }
                else
                {
                    // The common table name t goes to the form together with all selected order
                    // numbers.
                    AddMoreProduceForm addMoreProduceForm = new AddMoreProduceForm(orders, t);

                    if (!string.IsNullOrEmpty(addMoreProduceForm.Exception))
                    {
                        MessageBoxExt.ShowBaseInfo(addMoreProduceForm.Exception, "提示");
                    }
                    else if (addMoreProduceForm.ShowDialog() == DialogResult.Cancel)
                    {
                        // After a successful batch add, the list is fully reloaded with the flag
                        // reset to "0"; the selection dictionary is not cleared here.
                        if (addMoreProduceForm.IsSuccessed)
                        {
                            QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                            userControl.BindOrderSource(orderGrid);

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Batch edit of the selected orders: after the same single-table check as AddBatchProduce,
        /// it opens ModifyOrderForm and rebuilds the tab's data on success.
        /// </summary>
        public void EditBatchOrder(Dictionary<string, string> selectedOrders,
           DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                // Four lookup tables from ApprovalSet are passed in this order, at indices 19, 16,
                // 11 and 7; ModifyOrderForm receives them as one list.
                List <DataTable> dtvals= new List<DataTable>();
                dtvals.Add(QueryControlDataSource.ApprovalSet.Tables[19]);
                dtvals.Add(QueryControlDataSource.ApprovalSet.Tables[16]);
                dtvals.Add(QueryControlDataSource.ApprovalSet.Tables[11]);
                dtvals.Add(QueryControlDataSource.ApprovalSet.Tables[7]);
                List<string> orders = new List<string>();
                List<string> Tables = new List<string>();
                bool chk = true;
                // Same collection as AddBatchProduce: every selected number goes into orders, and
                // the table name of each matching grid row goes into Tables.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orders.Add(item.Value);
                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                        if (item.Value.Equals(orderNo))
                        {
                            Tables.Add(dtOrders.Rows[i]["表名称"].ToString());

                        }

                    }
                }
                if (!(Tables.Count > 0))
                    return;
                // All table names must equal the first one, and the first mismatch breaks out with
                // chk false.
                string t = Tables[0];
                for (int i = 0; i < Tables.Count; i++)
                {
                    if (i == 0)
                        continue;
                    if (t != Tables[i])
                    {
                        chk = false;
                        break;
                    }

                }
                if (!chk)
                {
                    MessageBoxExt.ShowBaseInfo("存在分销商和自身的单据,不允许批量改", "提示");
                }
                else
                {
                    // The form receives the order numbers, the lookup tables and the shared table
                    // name.
                    ModifyOrderForm modifyOrderForm = new ModifyOrderForm(orders,dtvals, t);

                    if (!string.IsNullOrEmpty(modifyOrderForm.Exception))
                    {
                        MessageBoxExt.ShowBaseInfo(modifyOrderForm.Exception, "提示");
                    }
                    else
                    {

                        // A Cancel close without IsSuccessed returns early; on success the
                        // selection is cleared and InitializeDataSource rebuilds the control's
                        // data.
                        DialogResult dialogResult = modifyOrderForm.ShowDialog();
                        if (dialogResult == DialogResult.Cancel)
                        {
                            if (!modifyOrderForm.IsSuccessed)
                                return;
                            selectedOrders.Clear();
                            userControl.InitializeDataSource();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="orderView">GridView对象</param>
        public void CancelOrder(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // tableName stays empty unless the INTERCEPT branch fills it, so other tabs send an
            // empty 表名称 to the server.
            string tableName = string.Empty;
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                //业务截单：取消订单订单需要注意订单截单；
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    // On the INTERCEPT tab cancelling is limited to one order, whose table name is
                    // read from the grid.
                    if (selectedOrders.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                        return;
                    }
                    //如有多个订单编号选中，只获取一个订单编号
                    if (selectedOrders.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                        return;
                    }

                    //订单编号
                    string orderCode = string.Empty;
                    //订单所属表名称
                    DataTable dtOrders = orderGrid.DataSource as DataTable;

                    // The first entry is the only one left after the count check, and its row
                    // supplies the table name.
                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        orderCode = item.Value;
                        break;
                    }
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        if (dtOrders.Rows[i]["订单编号"].ToString() == orderCode)
                        {
                            tableName = dtOrders.Rows[i]["表名称"].ToString();
                            break;
                        }
                    }
                }

                // Cancelling asks for confirmation; No leaves the orders and the grid untouched.
                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否取消所选订单记录？",
                       "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                       == DialogResult.Yes)
                {
                    // The order numbers themselves are not among the parameters; the call sends
                    // only the tab type and the table name.
                    Dictionary<string, string> Params = new Dictionary<string, string>();
                    Params["type"] = SelectedTabPage.TabType.ToString();
                    Params["表名称"] = tableName;
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("订单取消", Resources.订单取消, Params);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 1)
                        {
                            MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");

                            // Success is judged by the returned text containing "成功"; any other
                            // text has already been shown and changes nothing.
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("成功"))
                            {
                                //多个订单取消
                                DataTable dtOrders = orderGrid.DataSource as DataTable;
                                // Outside INTERCEPT the cancelled orders are removed from the grid
                                // in place; on INTERCEPT the whole data source is rebuilt instead.
                                if (!(SelectedTabPage.TabType == TabPageType.INTERCEPT))
                                {
                                    //循环选定的订单
                                    foreach (KeyValuePair<string, string> item in selectedOrders)
                                    {
                                        // Scans backwards for each selected order and breaks after
                                        // the first match, so each order removes at most one row.
                                        for (int i = dtOrders.Rows.Count - 1; i >= 0; i--)
                                        {
                                            string order = dtOrders.Rows[i]["订单编号"].ToString();
                                            if (item.Value == order)
                                            {
                                                // The row found by index is removed via a Select
                                                // lookup on the same order number, which returns the
                                                // first row with that number.
                                                DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");

                                                dtOrders.Rows.Remove(drs[0]);
                                                dtOrders.AcceptChanges();
                                                break;
                                            }
                                        }
                                    }
                                    // The selection is cleared only after every selected order has
                                    // been taken out of the grid.
                                    selectedOrders.Clear();
                                }
                                else//业务截单视图的处理
                                {
                                    selectedOrders.Clear();
                                    userControl.InitializeDataSource();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更换产品
        /// </summary>
        /// <param name="orderView">GridView对象</param>
        /// <param name="userControl">当前选中的TAB页</param>
        public void ChangeProduce(Dictionary<string, string> selectedOrders, OrderUserControl userControl,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // An empty selection only gets a prompt; INTERCEPT adds the single-order and table
            // checks below.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择您要更换产品的订单", "提示");
            }
            else
            {
                //订单无效操作：未审核操作通过
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    // On INTERCEPT the first selected order's table name decides whether the
                    // change is allowed, as in ConfirmOrder.
                    if (selectedOrders.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                        return;
                    }
                    //订单编号
                    string orderId = string.Empty;
                    //订单所属表名称
                    string tableName = string.Empty;
                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        orderId = item.Value;
                        break;
                    }
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        if (dtOrders.Rows[i]["订单编号"].ToString() == orderId)
                        {
                            tableName = dtOrders.Rows[i]["表名称"].ToString();
                            break;
                        }
                    }
                    // The messages give the reasons these two tables are refused: already
                    // approved, or not yet paid.
                    if (tableName == "WFPUSER_T0404")
                    {
                        MessageBoxExt.ShowBaseInfo("已审核不允许操作更换产品", "提示");
                        return;
                    }
                    if (tableName == "WFPUSER_T0621")
                    {
                        MessageBoxExt.ShowBaseInfo("未付款不允许操作更换产品", "提示");
                        return;
                    }
                }
                
                //弹出更换产品窗体
                ChangeProduceForm changeProduceForm = new ChangeProduceForm();
                // ChangeProduceForm takes no arguments, so the orders it changes are not passed
                // from here.
                if (!string.IsNullOrEmpty(changeProduceForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(changeProduceForm.Exception, "提示");
                }
                else
                {
                    // Every Cancel close clears the product-change temporary table on the server,
                    // before IsSuccessed is checked, so a failed or abandoned change also leaves
                    // it empty.
                    DialogResult dialog = changeProduceForm.ShowDialog();
                    if (dialog == DialogResult.Cancel)
                    {
                        BizActionServerBLL.Instance.Interact2DataBase("", Resources.清空更换产品临时表, null);
                        if (changeProduceForm.IsSuccessed)
                        {

                            // On success INTERCEPT rebuilds its data source, while other tabs
                            // refresh the inner tab page; both clear the selection first.
                            if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                            {
                                selectedOrders.Clear();
                                userControl.InitializeDataSource();
                            }
                            else
                            {
                                selectedOrders.Clear();
                                userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
                            }
                        }
                    }
                }
            }
        }
        /************************************************************************************************/
        /// <summary>
        /// 反取消
        /// </summary>
        /// <param name="orderView">GridView对象</param>
        public void UnCancelOrder(Dictionary<string, string> selectedOrders,
           DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // tableName stays empty outside INTERCEPT, as in CancelOrder.
            string tableName = string.Empty;
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
                return;
            }
            else
            {
                //业务截单：取消订单订单需要注意订单截单；
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    // On the INTERCEPT tab uncancelling is limited to one order; only the "已审核"
                    // table is refused here, and the unpaid one is allowed.
                    if (selectedOrders.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                        return;
                    }

                    //订单编号
                    string orderCode = string.Empty;
                    //订单所属表名称
                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                    //如有多个订单编号选中，只获取一个订单编号
                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        orderCode = item.Value;
                        break;
                    }
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        if (dtOrders.Rows[i]["订单编号"].ToString() == orderCode)
                        {
                            tableName = dtOrders.Rows[i]["表名称"].ToString();
                            break;
                        }
                    }
                    // An order of this table is refused with the message and nothing is sent.
                    if (tableName == "WFPUSER_T0404")
                    {
                        MessageBoxExt.ShowBaseInfo("已审核不允许操作反取消", "提示");
                        return;
                    }
                }

                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否反取消所选订单记录？",
                       "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                       == DialogResult.Yes)
                {
                    Dictionary<string, string> Params = new Dictionary<string, string>();
                    Params["type"] = SelectedTabPage.TabType.ToString();
                    Params["表名称"] = tableName;
                    // Like CancelOrder, only the tab type and the table name are sent; the order
                    // numbers are not parameters.
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("订单反取消", Resources.订单反取消, Params);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 1)
                        {
                            MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");

                            // A reply containing "成功" triggers the grid update; outside INTERCEPT
                            // the rows are removed locally, and on INTERCEPT the data source is
                            // rebuilt.
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("成功"))
                            {
                                //多个订单取消
                                DataTable dtOrders = orderGrid.DataSource as DataTable;
                                // Rows leave the current grid because, after uncancelling, they no
                                // longer match this view.
                                if (!(SelectedTabPage.TabType == TabPageType.INTERCEPT))
                                {
                                    //循环选定的订单
                                    foreach (KeyValuePair<string, string> item in selectedOrders)
                                    {
                                        for (int i = dtOrders.Rows.Count - 1; i >= 0; i--)
                                        {
                                            string order = dtOrders.Rows[i]["订单编号"].ToString();
                                            if (item.Value == order)
                                            {
                                                DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");

                                                dtOrders.Rows.Remove(drs[0]);
                                                dtOrders.AcceptChanges();
                                                break;
                                            }
                                        }
                                    }
                                    selectedOrders.Clear();
                                }
                                else//业务截单视图的处理
                                {
                                    selectedOrders.Clear();
                                    userControl.InitializeDataSource();
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 删除订单 
        /// </summary>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        public void DeleteOrder(Dictionary<string, string> selectedOrders,
           DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // Deletion needs a non-empty selection and a Yes on the batch-delete prompt.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否批量删除所选订单记录？",
                       "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                       == DialogResult.Yes)
                {
                    // Only the tab type is passed; the selection is not sent as a parameter.
                    Dictionary<string, string> Params = new Dictionary<string, string>();
                    Params["type"] = SelectedTabPage.TabType.ToString();
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("批量删除", Resources.批量删除, Params);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 1)
                        {

                            MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                            // The rows are removed locally only when the returned text contains
                            // "成功".
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("成功"))
                            {

                                DataTable dtOrders = orderGrid.DataSource as DataTable;



                                // symObj is a static lock object, so the removal loop is
                                // serialised across all instances of this class.
                                lock (symObj)
                                {
                                    // Walks backwards, so removing row i does not shift the rows
                                    // still to be visited.
                                    for (int i = dtOrders.Rows.Count -1; i >=0; i--)
                                    {
                                        string order = dtOrders.Rows[i]["订单编号"].ToString();
                                        // The Select lookup runs for every row, before it is known
                                        // whether the row is selected; drs[0] is the first row
                                        // with that number.
                                        DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");
                                        foreach (KeyValuePair<string, string> item in selectedOrders)
                                        {
                                            if (order.Equals(item.Value))
                                            {
                                                dtOrders.Rows.Remove(drs[0]);
                                                dtOrders.AcceptChanges();
                                                break;
                                            }
                                        }
                                    }
                                }
                                //清空选中订单集合
                                selectedOrders.Clear();
                                // After local removal the selection is cleared and the inner tab
                                // page is refreshed as well.
                                userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 保存订单
        /// </summary>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        /// <returns></returns>
        public bool SaveInnerMark(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // Editing the internal note works on exactly one order; zero or several return false
            // after a prompt.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
                return false;
            }
            else if (selectedOrders.Count > 1)
            {
                MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                return false;
            }
            //订单行编号
            int rowIndex = -1;
            // rowIndex starts at -1, so the check below can tell that no row matched.
            DataTable dtOrders = orderGrid.DataSource as DataTable;
            // The outer loop has no break, so with duplicate order numbers the last matching row
            // wins; the inner break only leaves the dictionary scan.
            for (int i = 0; i < dtOrders.Rows.Count; i++)
            {
                string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    if (orderNo == item.Value)
                    {
                        rowIndex = i;
                        break;
                    }
                }
            }
            // If the selected order is not in the grid, false is returned silently.
            if (rowIndex < 0)
                return false;
            // The local orderId holds the row's 买家ID column, and orderNoMy holds the order number;
            // both go to the form with the old note and table name.
            string tableName = dtOrders.Rows[rowIndex]["表名称"].ToString();
            string orderId = dtOrders.Rows[rowIndex]["买家ID"].ToString();
            string oldMark = dtOrders.Rows[rowIndex]["内部便签"].ToString();
            string orderNoMy = dtOrders.Rows[rowIndex]["订单编号"].ToString();

            // A construction error is shown and false returned; no dialog opens.
            InnerMarkForm innerMark = new InnerMarkForm(orderNoMy, orderId, oldMark, tableName);
            if (!string.IsNullOrEmpty(innerMark.Exception))
            {
                MessageBoxExt.ShowBaseInfo(innerMark.Exception, "提示");
                return false;
            }
            DialogResult dialogResult = innerMark.ShowDialog();
            if (dialogResult == DialogResult.Cancel)
            {
                if (innerMark.IsSuccessed)
                {
                    // The new mark is written straight into the DataTable row, so the grid shows
                    // it without a reload. The same table index found above is used.
                    dtOrders.Rows[rowIndex]["内部便签"] = innerMark.MyMark;
                    // Returns true only after the note has been written into the row; every other
                    // path returns false.
                    return innerMark.IsSuccessed;
                }
            }
            return false;
        }

        /// <summary>
        /// 导入回写
        /// </summary>
        public void ImportCSV()
        {
            // Three ApprovalSet tables are passed in the order 19, 11, 16, which differs from the
            // order used in EditBatchOrder.
            ImportCSVForm importForm = new ImportCSVForm(QueryControlDataSource.ApprovalSet.Tables[19],
                QueryControlDataSource.ApprovalSet.Tables[11],  QueryControlDataSource.ApprovalSet.Tables[16]);
           
            // The dialog result is not used, and the grid is not reloaded after an import.
            DialogResult dialogResult = importForm.ShowDialog();
        }
        /// <summary>
        /// 取消发货
        /// </summary>
        public void CancelSend(Dictionary<string, string> selectedOrders,
             DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // tableName is filled only on the INTERCEPT tab and is empty elsewhere.
            string tableName = string.Empty;
            // The count checks live inside this branch, so other tabs reach the prompt with any
            // number of selected orders; with none, orderNo below stays empty.
            if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
            {
                //订单发货：取消发货需要注意订单截单；
                if (selectedOrders.Count < 1)
                {
                    MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
                    return;
                }
                if (selectedOrders.Count > 1)
                {
                    MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                    return;
                }


                //订单编号
                string orderCode = string.Empty;
                //订单所属表名称

                DataTable dtOrders = orderGrid.DataSource as DataTable;
                //如有多个订单编号选中，只获取一个订单编号
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderCode = item.Value;
                    break;
                }
                for (int i = 0; i < dtOrders.Rows.Count; i++)
                {
                    if (dtOrders.Rows[i]["订单编号"].ToString() == orderCode)
                    {
                        tableName = dtOrders.Rows[i]["表名称"].ToString();
                        break;
                    }
                }
                // On INTERCEPT an order of this table is refused with the unpaid message before
                // the prompt.
                if (tableName == "WFPUSER_T0621")
                {
                    MessageBoxExt.ShowBaseInfo("未付款款不允许操作取消发货", "提示");
                    return;
                }
            }

            // A warning-style Yes/No prompt; No leaves everything unchanged.
            if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否取消发货？",
                       "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                       == DialogResult.Yes)
            {
                // Only the first selected order number is sent in Params, along with the tab type
                // and the table name.
                Dictionary<string, string> Params = new Dictionary<string, string>();
                string orderNo = string.Empty;
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderNo = item.Value;
                    break;
                }
                Params["订单编号"] = orderNo;
                Params["type"] = SelectedTabPage.TabType.ToString();
                Params["表名称"] = tableName;


                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("取消发货", Resources.取消发货, Params);
                if (ds != null)
                {
                    if (ds.Tables.Count > 1)
                    {
                        string quitMsg = ds.Tables[1].Rows[0][0].ToString();
                        MessageBoxExt.ShowBaseInfo(quitMsg, "提示");
                        // Grid updates run only on the exact text "订单发货取消成功"; any other reply has
                        // already been shown and changes nothing.
                        if (quitMsg.Equals("订单发货取消成功"))
                        {

                            DataTable dtOrders = orderGrid.DataSource as DataTable;

                            //多个订单发货
                            if (SelectedTabPage.TabType == TabPageType.APPROVAL)
                            {
                                // On the APPROVAL tab a 发货状态 filter of "全部" or empty still matches
                                // the changed rows, so they are refreshed in place; any other
                                // filter value drops them from the grid.
                                if (QueryControlDataSource.QueryControlDefVal["发货状态"] == "全部" || QueryControlDataSource.QueryControlDefVal["发货状态"] == "")
                                {
                                    ChangeOrderView(selectedOrders, orderView, orderGrid);
                                }
                                else
                                {

                                    //循环选定的订单
                                    for (int i = dtOrders.Rows.Count - 1; i >= 0; i--)
                                    {
                                        string order = dtOrders.Rows[i]["订单编号"].ToString();
                                        DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");
                                        foreach (KeyValuePair<string, string> item in selectedOrders)
                                        {
                                            if (order.Equals(item.Value))
                                            {
                                                dtOrders.Rows.Remove(drs[0]);
                                                dtOrders.AcceptChanges();
                                                break;
                                            }
                                        }
                                    }

                                }

                            }
                            // On the APPROVALED tab the orders are always removed, with the same
                            // backward loop and Select lookup as above.
                            if (SelectedTabPage.TabType == TabPageType.APPROVALED)
                            {
                                //循环选定的订单
                                for (int i = dtOrders.Rows.Count - 1; i >= 0; i--)
                                {
                                    string order = dtOrders.Rows[i]["订单编号"].ToString();
                                    DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");
                                    foreach (KeyValuePair<string, string> item in selectedOrders)
                                    {
                                        if (order.Equals(item.Value))
                                        {
                                            dtOrders.Rows.Remove(drs[0]);
                                            dtOrders.AcceptChanges();
                                            break;
                                        }
                                    }
                                }
                            }
                            // The selection is cleared on every tab; INTERCEPT then rebuilds its
                            // data source, and other tabs refresh the inner tab page.
                            selectedOrders.Clear();
                            if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                                userControl.InitializeDataSource();
                            else
                                userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 打开缺货订单窗口
        /// </summary>
        public void ShortageOrder()
        {
            // Opens the stock-shortage window modally; its result is ignored and nothing is
            // reloaded.
            ShortageOrderForm shortageForm = new ShortageOrderForm();
            DialogResult dialogResult = shortageForm.ShowDialog();
        }

        /// <summary>
        /// 设置颜色，只读，背景颜色
        /// </summary>
        /// <param name="orderGrid"></param>
        /// <param name="userControl"></param>
        public void ColorConfige(DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // Five ApprovalSet tables (2, 5, 8, 9 and 23) are handed to ColorForm in this order.
            ColorForm colorForm = new ColorForm(QueryControlDataSource.ApprovalSet.Tables[2]
                , QueryControlDataSource.ApprovalSet.Tables[5]
                , QueryControlDataSource.ApprovalSet.Tables[8]
                , QueryControlDataSource.ApprovalSet.Tables[9]
                , QueryControlDataSource.ApprovalSet.Tables[23]);
            // A full reload: "是否临时表" is reset to "0" first, as every other full reload does.
            if (colorForm.ShowDialog() == DialogResult.Cancel && colorForm.IsSuccessed)
            {
                QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                userControl.BindOrderSource(orderGrid);
            }
        }

        /// <summary>
        /// 批量验货
        /// </summary>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        public void CheckBatchOrder(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // Batch inspection needs a non-empty selection and a Yes on the warning prompt.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否进行批量验货？",
                      "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                      == DialogResult.Yes)
                {
                    // The call passes no parameters; the text is shown, and the selected rows are
                    // refreshed only when it contains "成功验货".
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("批量验货", Resources.批量验货, null);
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");

                        //验货成功后处理
                        if (ds.Tables[1].Rows[0][0].ToString().Contains("成功验货"))
                        {
                            ChangeOrderView(selectedOrders, orderView, orderGrid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 手动发货
        /// </summary>
        public void SendGoods(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // Manual shipping requires a non-empty selection; SendGoodsByHandForm receives only
            // ApprovalSet table 11.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                SendGoodsByHandForm sendGoodsByHandForm = new SendGoodsByHandForm(QueryControlDataSource.ApprovalSet.Tables[11]);
                if (!string.IsNullOrEmpty(sendGoodsByHandForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(sendGoodsByHandForm.Exception, "提示");
                }
                else
                {
                    // Any Cancel close updates the grid; unlike the other forms, IsSuccessed is
                    // not checked here.
                    DialogResult dialogResult = sendGoodsByHandForm.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        // The same filter rule as CancelSend: a 发货状态 filter of "全部" or empty
                        // refreshes the rows in place, and any other value removes the selected
                        // orders.
                        if (QueryControlDataSource.QueryControlDefVal["发货状态"] == "全部" || QueryControlDataSource.QueryControlDefVal["发货状态"] == "")
                        {
                            ChangeOrderView(selectedOrders, orderView, orderGrid);
                        }
                        else
                        {
                            DataTable dtOrders = orderGrid.DataSource as DataTable;

                            //循环选定的订单
                            for (int i = dtOrders.Rows.Count - 1; i >= 0; i--)
                            {
                                string order = dtOrders.Rows[i]["订单编号"].ToString();
                                DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");
                                foreach (KeyValuePair<string, string> item in selectedOrders)
                                {
                                    if (order.Equals(item.Value))
                                    {
                                        dtOrders.Rows.Remove(drs[0]);
                                        dtOrders.AcceptChanges();
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
        /************************************************************************************************/
        /// <summary>
        /// 反确认
        /// </summary>
        /// <param name="selectedOrders">选中的订单</param>
        /// <param name="orderView">GridView对象</param>
        /// <param name="orderGrid">数据集</param>
        public void UnConfirmOrder(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            //订单所属表名称
            string tableName = string.Empty;
            // An empty selection only gets a prompt; tableName is filled only on INTERCEPT.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择您要反确认的订单", "提示");
            }
            else
            {
                // On INTERCEPT unconfirming is limited to one order, and the unpaid table is
                // refused.
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    if (selectedOrders.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
                        return;
                    }

                    //订单编号
                    string orderCode = string.Empty;
                    //订单所属表名称
                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                    //如有多个订单编号选中，只获取一个订单编号
                    foreach (KeyValuePair<string, string> item in selectedOrders)
                    {
                        orderCode = item.Value;
                        break;
                    }
                    for (int i = 0; i < dtOrders.Rows.Count; i++)
                    {
                        if (dtOrders.Rows[i]["订单编号"].ToString() == orderCode)
                        {
                            tableName = dtOrders.Rows[i]["表名称"].ToString();
                            break;
                        }
                    }
                    if (tableName == "WFPUSER_T0621")
                    {
                        MessageBoxExt.ShowBaseInfo("未付款不允许操作反确认", "提示");
                        return;
                    }
                }
                //反确认限制规则；
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    // Each selected order must meet the unconfirm rule before the prompt; the
                    // check runs only while the view shows at least one row.
                    string curOrderCode = item.Value;
                    if (orderView.DataRowCount > 0)
                    {
                        DataTable dtOrders = orderGrid.DataSource as DataTable;
                        // Allowed when the order is (已付款 and 未确认), or when 是否货到付款 is anything but
                        // "0". Example: 已付款 with 已确认 and "0" fails, and the first failing order's
                        // number is shown and the method stops.
                        DataRow[] drs = dtOrders.Select("订单编号='" + curOrderCode + "'");
                        if ((drs[0]["付款状态"].ToString().Equals("已付款") &&
                            drs[0]["处理状态"].ToString().Equals("未确认")) || drs[0]["是否货到付款"].ToString()!="0")
                            continue;
                        else
                        {
                            MessageBoxExt.ShowBaseInfo("订单编号为:" + curOrderCode + "不符合条件", "提示");
                            return;
                        }
                    }
                }


                // After every order passes, the user still has to confirm; No sends nothing.
                if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否反确认当前记录？",
                       "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                       == DialogResult.Yes)
                {
                    //调用确认数据业务操作接口>>订单反确认

                    Dictionary<string, string> Params = new Dictionary<string, string>();
                    // Only the tab type is always sent; the table name is added only on INTERCEPT.
                    Params["type"] = SelectedTabPage.TabType.ToString();
                    if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                        Params["表名称"] = tableName;
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("订单反确认", Resources.订单反确认, Params);
                    if (ds.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                        // The grid is updated only when the reply contains "0条不满足条件"; any other
                        // reply is shown without touching the grid.
                        if (ds.Tables[1].Rows[0][0].ToString().Contains("0条不满足条件"))
                        {
                            if (selectedOrders.Count > 0)
                            {
                                //多个订单取消
                                if (!(SelectedTabPage.TabType == TabPageType.INTERCEPT))
                                {
                                    // Outside INTERCEPT the unconfirmed orders are removed from
                                    // this view, then the selection is cleared and the inner tab
                                    // page refreshed.
                                    DataTable dtOrders = orderGrid.DataSource as DataTable;
                                    //循环选定的订单
                                    for (int i = dtOrders.Rows.Count - 1; i >= 0; i--)
                                    {
                                        string order = dtOrders.Rows[i]["订单编号"].ToString();
                                        DataRow[] drs = dtOrders.Select("订单编号='" + order + "'");
                                        foreach (KeyValuePair<string, string> item in selectedOrders)
                                        {
                                            if (order.Equals(item.Value))
                                            {
                                                dtOrders.Rows.Remove(drs[0]);
                                                dtOrders.AcceptChanges();
                                                break;
                                            }
                                        }
                                    }
                                    selectedOrders.Clear();
                                    userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
                                }
                                else//业务截单视图的处理
                                {
                                    // On INTERCEPT the data source is rebuilt instead of removing
                                    // rows.
                                    selectedOrders.Clear();
                                    userControl.InitializeDataSource();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 复制订单
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="userControl"></param>
        public void CopyOrder(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid,
            OrderUserControl userControl)
        {
            // Copying works on exactly one selected order; zero or several only show a prompt.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
            }
            else if (selectedOrders.Count > 1)
            {
                MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
            }
            else
            {
                //获取订单内部所属表关系
                string tableName = string.Empty;
                // queryTbl is the second table name the copy form needs, derived from the order's
                // own table below.
                string queryTbl = string.Empty;
                string orderId = string.Empty;
                //用于查询订单所属的仓库
                string orderHouse = string.Empty;

                DataTable dtOrders = orderGrid.DataSource as DataTable;
                // The order number comes from the single selected entry, and its grid row gives
                // the table name; if nothing matches, tableName stays empty.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderId = item.Value;
                    break;
                }
                for (int i = 0; i < dtOrders.Rows.Count; i++)
                {
                    string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                    if (orderNo == orderId)
                    {
                        tableName = dtOrders.Rows[i]["表名称"].ToString();
                        break;
                    }
                }



                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    // On INTERCEPT, orders of this table are refused as unpaid before the form
                    // opens.
                    if (tableName == "WFPUSER_T0621")
                    {
                        MessageBoxExt.ShowBaseInfo("未付款订单不允许复制", "提示");
                        return;
                    }
                }

                // The comparison ignores case: WFPUSER_T0625 maps to WFPUSER_T0626, and any other
                // name, including empty, maps to WFPUSER_T0408.
                if (tableName.ToUpper() == "WFPUSER_T0625")
                    queryTbl = "WFPUSER_T0626";
                else
                {
                    queryTbl = "WFPUSER_T0408";
                }

                #region
                // Reads the first selected order number again; with one entry it is the same value
                // as before.
                orderId = string.Empty;
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderId = item.Value;
                    break;
                }

                #endregion

                // The warehouse comes from the focused row, which need not be the selected order's
                // row.
                orderHouse = orderView.GetRowCellValue(orderView.FocusedRowHandle, orderView.Columns["仓库"]).ToString();
                //弹出订单复制窗体
                CopyOrderForm copyOrderForm = new CopyOrderForm(orderId, orderHouse, QueryControlDataSource.ApprovalSet.Tables[16]
                    , tableName, queryTbl);

                // A construction error is shown and nothing else happens.
                if (!string.IsNullOrEmpty(copyOrderForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(copyOrderForm.Exception, "提示");
                }
                else
                {
                    //更新订单列表
                    DialogResult dialogResult = copyOrderForm.ShowDialog();
                    // On success the flag is reset to "0", the selection cleared and the list
                    // fully reloaded, so the new copy appears.
                    if (dialogResult == DialogResult.Cancel && copyOrderForm.IsSuccessed)
                    {
                        QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                        selectedOrders.Clear();

                        userControl.BindOrderSource(orderGrid);
                    }
                }
            }
        }
        /// <summary>
        /// 物流渠道
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        public void EditBatchExpress(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // Changing the logistics channel needs a non-empty selection; there is no same-table
            // check here.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                // A single lookup table, ApprovalSet table 11, is passed to ModifyExpressForm as a
                // one-element list.
                List<DataTable> dtvals = new List<DataTable>();

                dtvals.Add(QueryControlDataSource.ApprovalSet.Tables[11]);
              
                List<string> orders = new List<string>();
             
                // Every selected order number is collected, whether or not it appears in the grid.
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orders.Add(item.Value);
                   
                }
               
                ModifyExpressForm modifyOrderForm = new ModifyExpressForm(orders, dtvals);

                if (!string.IsNullOrEmpty(modifyOrderForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(modifyOrderForm.Exception, "提示");
                }
                else
                {

                    // A Cancel close without IsSuccessed returns; on success the selected rows are
                    // refreshed in place and the selection is kept.
                    DialogResult dialogResult = modifyOrderForm.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        if (!modifyOrderForm.IsSuccessed)
                            return;
                        ChangeOrderView(selectedOrders, orderView, orderGrid);
                    }
                }
            }
        }



        /// <summary>
        /// 货到付款
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="userControl"></param>
        public void CashOn2Delivery(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid,
            OrderUserControl userControl)
        {
            // Cash-on-delivery collection works on every selected order; ApprovalSet table 21 is
            // passed to the form with the list.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                // Numbers are copied from the dictionary values in enumeration order.
                List<string> orderIds = new List<string>();
               foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderIds.Add(item.Value);
                }

                //弹出收款窗体
                CashOnDeliveryForm receivedForm = new CashOnDeliveryForm(orderIds, QueryControlDataSource.ApprovalSet.Tables[21]);

                // A construction error is shown instead of opening the dialog.
                if (!string.IsNullOrEmpty(receivedForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(receivedForm.Exception, "提示");
                }
                else
                {
                    //更新订单列表
                    DialogResult dialogResult = receivedForm.ShowDialog();
                    // On success the rows are refreshed through ChangeOrderView before the
                    // selection is cleared, because ChangeOrderView reads the selection.
                    if (dialogResult == DialogResult.Cancel)
                    {
                        if (receivedForm.IsSuccessed)
                        {
                            //执行成功更改订单视图
                            ChangeOrderView(selectedOrders, orderView, orderGrid);

                            selectedOrders.Clear();

                            userControl.SelectedPageChanged(SelectedTabPage.InnerTabType.ToString(), true);
                        }
                    }
                }
            }
        }
        /************************************************************************************************/
        /// <summary>
        /// 款到发货
        /// </summary>
        public void CashOnDelivery(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid,
            OrderUserControl userControl)
        {
            //获取订单编号
            string orderId = string.Empty;

            // customerAccount is filled only on INTERCEPT; elsewhere it stays empty and is never
            // checked.
            string tableName = string.Empty;
            string customerAccount = string.Empty;
            // Recording a payment works on exactly one order; zero or several only show a prompt.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择一条订单", "提示");
            }
            else if (selectedOrders.Count > 1)
            {
                MessageBoxExt.ShowBaseInfo("只能选择一条订单", "提示");
            }
            else
            {

                DataTable dtOrders = orderGrid.DataSource as DataTable;
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderId = item.Value;
                    break;
                }
                // Scans for the selected order's row to read its table name and, on INTERCEPT
                // only, its 分销商帐号.
                for (int i = 0; i < dtOrders.Rows.Count; i++)
                {
                    string orderNo = dtOrders.Rows[i]["订单编号"].ToString();
                    if (orderNo == orderId)
                    {
                        tableName = dtOrders.Rows[i]["表名称"].ToString();
                        if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                            customerAccount = dtOrders.Rows[i]["分销商帐号"].ToString();
                        break;
                    }
                }
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    // On INTERCEPT, an order of this table with no distributor account is refused
                    // as awaiting approval, and orders of the already-approved table are refused
                    // outright.
                    if (tableName == "WFPUSER_T0625" && string.IsNullOrEmpty(customerAccount))
                    {
                        MessageBoxExt.ShowBaseInfo("待审核不允许操作到款", "提示");
                        return;
                    }
                    if (tableName == "WFPUSER_T0404")
                    {
                        MessageBoxExt.ShowBaseInfo("已审核不允许操作到款", "提示");
                        return;
                    }
                }


                //弹出收款窗体
                ReceivedPaymentForm receivedForm = new ReceivedPaymentForm(orderId, QueryControlDataSource.ApprovalSet.Tables[21], tableName);

                // The payment form receives the order number, ApprovalSet table 21 and the table
                // name; a construction error is shown instead.
                if (!string.IsNullOrEmpty(receivedForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(receivedForm.Exception, "提示");
                }
                else
                {
                    //更新订单列表
                    DialogResult dialogResult = receivedForm.ShowDialog();
                    if (dialogResult == DialogResult.Cancel)
                    {
                        if (receivedForm.IsSuccessed)
                        {
                            //执行成功更改订单视图
                            DataTable dt_orders = orderGrid.DataSource as DataTable;
                            // After a successful payment, other tabs drop the order from the grid,
                            // while INTERCEPT rebuilds its data source.
                            if (!(SelectedTabPage.TabType == TabPageType.INTERCEPT))
                            {
                                //循环选定的订单
                                foreach (KeyValuePair<string, string> item in selectedOrders)
                                {
                                    // The same backward scan with Select-based removal used by
                                    // CancelOrder.
                                    for (int i = dt_orders.Rows.Count - 1; i >= 0; i--)
                                    {
                                        string order = dt_orders.Rows[i]["订单编号"].ToString();
                                        if (item.Value == order)
                                        {
                                            DataRow[] drs = dt_orders.Select("订单编号='" + order + "'");

                                            dt_orders.Rows.Remove(drs[0]);
                                            dt_orders.AcceptChanges();
                                            break;
                                        }
                                    }
                                }
                                //清空选中订单集合
                                selectedOrders.Clear();
                            }
                            else//业务截单视图的处理
                            {
                                // On INTERCEPT the selection is cleared and the whole data source
                                // rebuilt.
                                selectedOrders.Clear();
                                userControl.InitializeDataSource();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 批量款到发货
        /// </summary>
        public void BatchCashOnDelivery(Dictionary<string, string> selectedOrders,
            DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid,
            OrderUserControl userControl)
        {
            // Batch payment applies to every selected order; there is no tab or table check.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择订单", "提示");
            }
            else
            {
                // Order numbers are copied out of the dictionary for ReceivedMorePayForm.
                List<string> orderIds = new List<string>();
                foreach (KeyValuePair<string, string> item in selectedOrders)
                {
                    orderIds.Add(item.Value);
                }

                //弹出收款窗体

                ReceivedMorePayForm receivedForm = new ReceivedMorePayForm(orderIds, QueryControlDataSource.ApprovalSet.Tables[21]);

                // A construction error is shown instead of opening the dialog.
                if (!string.IsNullOrEmpty(receivedForm.Exception))
                {
                    MessageBoxExt.ShowBaseInfo(receivedForm.Exception, "提示");
                }
                else
                {

                    //更新订单列表
                    DialogResult dialogResult = receivedForm.ShowDialog();
                    // On success the paid orders are removed from the grid on every tab and the
                    // selection is cleared; no page refresh follows.
                    if (dialogResult == DialogResult.Cancel)
                    {
                        if (receivedForm.IsSuccessed)
                        {
                            //执行成功更改订单视图
                            DataTable dt_orders = orderGrid.DataSource as DataTable;

                            //循环选定的订单
                            foreach (KeyValuePair<string, string> item in selectedOrders)
                            {
                                for (int i = dt_orders.Rows.Count - 1; i >= 0; i--)
                                {
                                    string order = dt_orders.Rows[i]["订单编号"].ToString();
                                    if (item.Value == order)
                                    {
                                        DataRow[] drs = dt_orders.Select("订单编号='" + order + "'");

                                        dt_orders.Rows.Remove(drs[0]);
                                        dt_orders.AcceptChanges();
                                        break;
                                    }
                                }
                            }
                            //清空选中订单集合
                            selectedOrders.Clear();
                        }
                    }
                }
            }

        }

        #endregion

        #region 保存订单
        /// <summary>
        /// 保存订单
        /// </summary>
        /// <param name="OrderDataRow"></param>
        /// <param name="orderGrid"></param>
        public bool SaveOrder(DataRow OrderDataRow, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // A null row returns false; a non-null row always returns true once the background
            // save has been started.
            if (OrderDataRow == null) return false;
            Dictionary<string, string> Parms = new Dictionary<string, string>();


            // Every column of the row becomes a string parameter named after the column. Boolean
            // columns map "True" to "1" and anything else to "0"; DBNull becomes an empty string.
            for (int i = 0; i < OrderDataRow.Table.Columns.Count; i++)
            {
                if (OrderDataRow.Table.Columns[i].DataType == typeof(bool))
                {
                    Parms[OrderDataRow.Table.Columns[i].ColumnName] = OrderDataRow[i].ToString() == "True" ? "1" : "0";
                }
                else
                {
                    Parms[OrderDataRow.Table.Columns[i].ColumnName] = OrderDataRow[i].ToString();
                }
            }

            // The tab picks the "type" text and the 截单表 table; a tab outside these four adds
            // neither key.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    Parms["type"] = "待审核";
                    Parms["截单表"] = "WFPUSER_T1493";
                    break;
                case TabPageType.APPROVALED:
                    Parms["type"] = "已审核";
                    Parms["截单表"] = "WFPUSER_T1427";
                    break;
                case TabPageType.INTERCEPT:
                    Parms["type"] = "截单";
                    Parms["截单表"] = "WFPUSER_T1429";
                    break;
                case TabPageType.NON_Payment:
                    Parms["type"] = "未付款";
                    Parms["截单表"] = "WFPUSER_T1428";
                    break;
            }

            DataSet dss = new DataSet(); ;
            try
            {
                // A copy of the whole bound table is sent as the upload set, so later grid edits
                // do not change what is sent.
                DataTable dt = orderGrid.DataSource as DataTable;
                DataTable dtt = dt.Copy();
                dss.Tables.Add(dtt);
                // The order number is stored in the orderCode field and used as the task id; a row
                // without a 订单编号 column throws KeyNotFoundException here.
                orderCode = Parms["订单编号"];
                // Each save gets its own ThreadServerBLL. AlertMessage is subscribed before
                // CalculatePrimeAsync starts, so the result event has a handler when it fires.
                ThreadServerBLL TSBLL = new ThreadServerBLL();
                TSBLL.Workname = Resources.保存订单列表;
                TSBLL.Param = Parms;
                TSBLL.HandleDataRow = OrderDataRow;
                TSBLL.UpSet = dss;
                TSBLL.Grid = orderGrid;
                TSBLL.Title = "订单修改保存";
                TSBLL.TaskId = orderCode;
                TSBLL.Tread_HandleResult += new ThreadServerBLL.HandleResult(AlertMessage);
                TSBLL.CalculatePrimeAsync(orderCode);
            }
            finally
            {
                if (dss != null)
                    dss.Dispose();
            }
                // True only means the save was started; success or failure is reported later
                // through AlertMessage.
                return true;
        }

        /// <summary>
        /// 保存订单
        /// </summary>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        public bool SaveOrder(DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid)
        {
            // Closing the editor commits the cell being edited, and UpdateCurrentRow pushes it to
            // the data row; if that fails, nothing is saved.
            orderView.CloseEditor();

            if (orderView.UpdateCurrentRow())
            {

                //修改当前焦点行
                int rowIndex = orderView.FocusedRowHandle;
                // An unchanged row needs no save and returns true right away.
                if (orderView.GetDataRow(rowIndex).RowState == DataRowState.Unchanged) return true;
                if (rowIndex < 0) return true;



                // Unlike the DataRow overload, only a fixed set of columns is sent, each value
                // trimmed; boolean cells map "True" to "1" and anything else to "0".
                Dictionary<string, string> parms = new Dictionary<string, string>();

                parms["选择"] = orderView.GetRowCellValue(rowIndex, "选择").ToString() == "True" ? "1" : "0";
                parms["objid"] = orderView.GetRowCellValue(rowIndex, "objid").ToString().Trim();
                parms["订单编号"] = orderView.GetRowCellValue(rowIndex, "订单编号").ToString().Trim();
                parms["快递公司"] = orderView.GetRowCellValue(rowIndex, "快递公司").ToString().Trim();
                parms["快递单号"] = orderView.GetRowCellValue(rowIndex, "快递单号").ToString().Trim();
                parms["客服备注"] = orderView.GetRowCellValue(rowIndex, "客服备注").ToString().Trim();
                parms["内部便签"] = orderView.GetRowCellValue(rowIndex, "内部便签").ToString().Trim();
                parms["收货人"] = orderView.GetRowCellValue(rowIndex, "收货人").ToString().Trim();
                parms["买家地址"] = orderView.GetRowCellValue(rowIndex, "买家地址").ToString().Trim();
                parms["电话"] = orderView.GetRowCellValue(rowIndex, "电话").ToString().Trim();
                parms["手机"] = orderView.GetRowCellValue(rowIndex, "手机").ToString().Trim();

                // The parameter 应收运费 takes its value from the grid column 实收快递费.
                parms["应收运费"] = orderView.GetRowCellValue(rowIndex, "实收快递费").ToString().Trim();
                parms["仓库"] = orderView.GetRowCellValue(rowIndex, "仓库").ToString().Trim();
                parms["订单类型"] = orderView.GetRowCellValue(rowIndex, "订单类型").ToString().Trim();
                parms["导入标记"] = orderView.GetRowCellValue(rowIndex, "导入标记").ToString().Trim();
                parms["电子邮件"] = orderView.GetRowCellValue(rowIndex, "电子邮件").ToString().Trim();
                parms["省区域代码"] = orderView.GetRowCellValue(rowIndex, "省区域代码").ToString().Trim();
                parms["市区域代码"] = orderView.GetRowCellValue(rowIndex, "市区域代码").ToString().Trim();
                parms["区县区域代码"] = orderView.GetRowCellValue(rowIndex, "区县区域代码").ToString().Trim();
                parms["快递代收金额"] = orderView.GetRowCellValue(rowIndex, "快递代收金额").ToString().Trim();
                // WFPCHKED is always sent as "1" whatever the row holds.
                parms["WFPCHKED"] = "1";
                parms["订单渠道"] = orderView.GetRowCellValue(rowIndex, "订单渠道").ToString().Trim();
                parms["其他备注"] = orderView.GetRowCellValue(rowIndex, "其他备注").ToString().Trim();
                parms["表名称"] = orderView.GetRowCellValue(rowIndex, "表名称").ToString().Trim();
                parms["是否打印发票"] = orderView.GetRowCellValue(rowIndex, "是否打印发票").ToString() == "True" ? "1" : "0";


                // Same tab mapping as the other overload; the Version cell is sent untrimmed with
                // the rest.
                switch (SelectedTabPage.TabType)
                {
                    case TabPageType.APPROVAL:
                        parms["type"] = "待审核";
                        parms["截单表"] = "WFPUSER_T1493";
                        break;
                    case TabPageType.APPROVALED:
                        parms["type"] = "已审核";
                        parms["截单表"] = "WFPUSER_T1427";
                        break;
                    case TabPageType.INTERCEPT:
                        parms["type"] = "截单";
                        parms["截单表"] = "WFPUSER_T1429";
                        break;
                    case TabPageType.NON_Payment:
                        parms["type"] = "未付款";
                        parms["截单表"] = "WFPUSER_T1428";
                        break;
                }
                parms["Version"] = orderView.GetRowCellValue(rowIndex, "Version").ToString();

                // The upload set is a copy of the whole bound table, and the task is keyed by the
                // order number, as in the other overload.
                DataSet dss = new DataSet();
                DataTable dt = orderGrid.DataSource as DataTable;
                DataTable dtt = dt.Copy();
                dss.Tables.Add(dtt);
                orderCode = parms["订单编号"];
                ThreadServerBLL TSBLL = new ThreadServerBLL();
                TSBLL.Workname = Resources.保存订单列表;
                TSBLL.Param = parms;
                TSBLL.UpSet = dss;
                TSBLL.Grid = orderGrid;
                TSBLL.Title = "订单修改保存";
                TSBLL.TaskId = orderCode;
                // Unlike the DataRow overload, HandleDataRow is not set; the result still comes
                // back to AlertMessage.
                TSBLL.Tread_HandleResult += new ThreadServerBLL.HandleResult(AlertMessage);
                TSBLL.CalculatePrimeAsync(orderCode);
            }

            // Returns true in every case, including when UpdateCurrentRow fails; the real outcome
            // arrives later.
            return true;
        }

        /// <summary>
        /// A static lock object shared by all instances; in this class only DeleteOrder's removal
        /// loop takes it.
        /// </summary>
        private static Object symObj = new object();

        /// <summary>
        /// 保存信息
        /// </summary>
        /// <param name="askResult">异步保存结果</param>
        private void AlertMessage(ThreadServerBLL.RequestResult askResult)
        {
            // The save result can arrive off the UI thread, so the handling runs through
            // Control.Invoke on the grid and waits for the UI thread.
            askResult.Grid.Invoke(new MethodInvoker(delegate
            {
                if (askResult.myset != null)
                {
                    if (askResult.myset.Tables.Count > 1)
                    {
                        // A reply containing "修改成功" marks the order with 0 in
                        // SelectedOrders.hashtable and clears its row errors; any other reply
                        // marks it 2 and sets row errors.
                        if (askResult.myset.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                        {
                            SelectedOrders.hashtable[askResult.OrderCode] = 0;
                            ShowError(askResult, 0);
                        }
                        else
                        {
                            //重复提交了
                            SelectedOrders.hashtable[askResult.OrderCode] = 2;
                            ShowError(askResult, 1);
                        }
                    }
                }
                else if (!string .IsNullOrEmpty(askResult.errmsg))
                {
                    // When no DataSet came back and an error text is present, it is shown with the
                    // order number; a reply with neither is ignored.
                    MessageBox.Show("订单保存失败，订单编号" + askResult.OrderCode + ":" + askResult.errmsg, "提示");
                }
            }));
        }

        /// <summary>
        /// 保存方法结束后委托实例方法
        /// </summary>
        /// <param name="askResult"></param>
        /// <param name="flag"></param>
        private void ShowError(ThreadServerBLL.RequestResult askResult, int flag)
        {
            // The server's reply text becomes the error message; the row is found by order number
            // in the grid's current DataTable.
            string errorMessage = askResult.myset.Tables[1].Rows[0][0].ToString();
            System.Data.DataTable sourceTable = (System.Data.DataTable)askResult.Grid.DataSource;

            DataRow[] oldRows = sourceTable.Select(string.Format("订单编号='{0}'", askResult.OrderCode));
            // If the row has since been removed from the grid, the result leaves no mark.
            if (oldRows.Length > 0)
            {
                DataRow currRow = oldRows[0];
                if (flag == 0)
                {
                    currRow.ClearErrors();
                }
                else
                {
                    // The first keyword found in the message decides which column gets the error
                    // icon, and "手机号码" maps to the 手机 column. Example: a message containing "收货人"
                    // marks 收货人.
                    if (errorMessage.Contains("快递单号"))
                        currRow.SetColumnError("快递单号", errorMessage);
                    else if (errorMessage.Contains("收货人"))
                        currRow.SetColumnError("收货人", errorMessage);
                    else if (errorMessage.Contains("其他备注"))
                        currRow.SetColumnError("其他备注", errorMessage);
                    else if (errorMessage.Contains("电子邮件"))
                        currRow.SetColumnError("电子邮件", errorMessage);
                    else if (errorMessage.Contains("手机号码"))
                        currRow.SetColumnError("手机", errorMessage);
                    // The row-level error is set in every failure case, even when no keyword
                    // matched a column.
                    currRow.RowError = errorMessage;
                }
            }
        }
        #endregion




        /// <summary>
        /// 财审确认
        /// </summary>
        /// <param name="selectedOrders">选中的订单</param>
        /// <param name="view">GridView对象</param>
        /// <param name="grid">数据集</param>
        public void GoodsonConfirm(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.GridControl grid, OrderUserControl userControl)
        {
            // Financial review needs a non-empty selection; the selected orders are not sent as
            // parameters.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择您要财审确认的订单", "提示");
            }
            else
            {
                {
                    //财审前进行销售价格验证
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("订单财审验证成交价", Resources.订单财审验证成交价, null);
                    //验证销售价结果处理
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        // The price check's reply decides the path: text containing "验证成交价成功" runs
                        // the review at once, and anything else is shown as a Yes/No warning
                        // first.
                        string quitMsg = ds.Tables[1].Rows[0][0].ToString();

                        if (quitMsg.Contains("验证成交价成功"))
                        {
                            #region 验证成交价成功
                            //执行财审功能
                            DataSet fxDs = BizActionServerBLL.Instance.Interact2DataBase("财审确认", Resources.财审确认, null);
                            // The review's reply is always shown; a reload follows only if it
                            // contains "财审通过" and not "财审通过0条订单".
                            if (fxDs != null && fxDs.Tables.Count > 1)
                            {
                                string tableRow = fxDs.Tables[1].Rows[0][0].ToString();
                                MessageBoxExt.ShowBaseInfo(tableRow, "提示");

                                if (tableRow.Contains("财审通过") && !tableRow.Contains("财审通过0条订单"))
                                {
                                    // Reloads fully with the flag reset to "0" so reviewed orders
                                    // show their new state.
                                    if (selectedOrders.Count > 0)
                                    {
                                        QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                                        userControl.BindOrderSource(grid);
                                    }
                                }

                            }
                            #endregion
                        }
                        else
                        {
                            // The price-check text becomes a warning prompt; Yes runs the same
                            // review and reload as the success path, and No does nothing.
                            if (DevExpress.XtraEditors.XtraMessageBox.Show(
                            quitMsg,
                            "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1)
                            == DialogResult.Yes)
                            {
                                #region 确认后执行财审
                                //执行财审功能
                                DataSet fxDs = BizActionServerBLL.Instance.Interact2DataBase("财审确认", Resources.财审确认, null);
                                // Same rule as above: the reply is shown, and the list is reloaded
                                // only when at least one order passed.
                                if (fxDs != null && fxDs.Tables.Count > 1)
                                {
                                    string tableRow = fxDs.Tables[1].Rows[0][0].ToString();
                                    MessageBoxExt.ShowBaseInfo(tableRow, "提示");
                                    if (tableRow.Contains("财审通过") && !tableRow.Contains("财审通过0条订单"))
                                    {
                                        if (selectedOrders.Count > 0)
                                        {
                                            QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                                            userControl.BindOrderSource(grid);
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 反财审确认
        /// </summary>
        /// <param name="selectedOrders">选中的订单</param>
        /// <param name="view">GridView对象</param>
        /// <param name="grid">数据集</param>
        public void UnGoodsonConfirm(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.GridControl grid, OrderUserControl userControl)
        {
            // Reversing the review needs a non-empty selection; the call takes no parameters.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择您要反财审确认的订单", "提示");
            }
            else
            {
                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("反财审确认", Resources.反财审确认, null);
                if (ds != null && ds.Tables.Count > 1)
                {
                    string result = ds.Tables[1].Rows[0][0].ToString();
                    MessageBoxExt.ShowBaseInfo(result, "提示");

                    // A reload happens only when the reply contains "反财审成功" and not "反财审成功0条订单".
                    if (result.Contains("反财审成功") && !result.Contains("反财审成功0条订单"))
                    {
                        if (selectedOrders.Count > 0)
                        {
                            QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";
                            userControl.BindOrderSource(grid);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 开票标记
        /// </summary>
        /// <param name="selectedOrders"></param>
        /// <param name="orderView"></param>
        /// <param name="orderGrid"></param>
        public void InvoiceMark(Dictionary<string, string> selectedOrders, DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, OrderUserControl userControl)
        {
            // An empty selection shows a prompt; otherwise the user must agree before the invoice
            // mark is sent.
            if (selectedOrders.Count < 1)
            {
                MessageBoxExt.ShowBaseInfo("请选择您要开票标记的订单！", "提示");
            }
            else if (DevExpress.XtraEditors.XtraMessageBox.Show("请确定是否开票标记当前记录？",
                       "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                       == DialogResult.Yes)
            {
              
                //调用确认数据业务操作接口>>订单开票标记
                Dictionary<string, string> Params = new Dictionary<string, string>();
                // Only the tab type is sent to 开票标记; the reply is read after the selected rows are
                // re-ticked below.
                Params["type"] = SelectedTabPage.TabType.ToString();
                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("开票标记", Resources.开票标记, Params);
                DataTable dtOrders = orderGrid.DataSource as DataTable;

                #region 优化修改状态
                // GetSelectedRows returns view row handles, and each is mapped to its DataRow
                // through the view.
                int[] rows = orderView.GetSelectedRows();
                // Rows whose 选择 cell displays "已选择" or "True" get 选择 set to true on their DataRow;
                // all other rows are left as they are.
                foreach (int row in rows)
                {
                    string isChecked = orderView.GetRowCellDisplayText(row, "选择");
                    if (isChecked == "已选择" || isChecked == "True")
                        orderView.GetDataRow(row)["选择"] = true;
                }
                #endregion

                // The reply's first cell is shown when a message table is present.
                if (ds.Tables.Count > 1)
                {
                    MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                }
            }

        }

        /// <summary>
        /// 保存发票信息
        /// </summary>
        /// <param name="detailView"></param>
        /// <param name="orderView"></param>
        /// <param name="detailGrid"></param>
        /// <param name="flag"></param>
        public void SaveInvoiceInfo(DevExpress.XtraGrid.Views.Grid.GridView detailView, DevExpress.XtraGrid.Views.Grid.GridView orderView,
            DevExpress.XtraGrid.GridControl detailGrid, bool flag)
        {
            // The detail grid's editor is committed first; a flag of true then stops the save with
            // a format error.
            detailView.CloseEditor();
            if (detailView.UpdateCurrentRow())
            {
                if (flag)
                {
                    MessageBoxExt.ShowError("数据格式不正确!", "提示");
                    return;
                }

                // 外部平台单号 and the invoice fields come from the detail grid's focused row, and 表名称
                // from the order grid's focused row.
                Dictionary<string, string> Parms = new Dictionary<string, string>();
                Parms["外部平台单号"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "外部平台单号").ToString();
                Parms["表名称"] = orderView.GetRowCellValue(orderView.FocusedRowHandle, "表名称").ToString();
                Parms["发票抬头"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "发票抬头").ToString();
                Parms["发票类型"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "发票类型").ToString();
                // The invoice type is checked before the title, so a row missing both reports only
                // the type.
                if (string.IsNullOrEmpty(Parms["发票类型"]))
                {
                    MessageBoxExt.ShowError("发票类型不能为空！", "提示");
                    return;
                }
                if (string.IsNullOrEmpty(Parms["发票抬头"]))
                {
                    MessageBoxExt.ShowError("发票抬头不能为空！", "提示");
                    return;
                }
                // The remaining invoice fields are sent as they are, empty values included; the
                // server's reply is shown.
                Parms["发票内容"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "发票内容").ToString();
                Parms["发票备注"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "发票备注").ToString();
                Parms["开票纳税人识别号"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "开票纳税人识别号").ToString();
                Parms["开票公司电话"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "开票公司电话").ToString();
                Parms["开票公司地址"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "开票公司地址").ToString();
                Parms["开票公司银行账号"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "开票公司银行账号").ToString();
                Parms["开票公司开户行"] = detailView.GetRowCellValue(detailView.FocusedRowHandle, "开票公司开户行").ToString();
                DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("发票信息保存", Resources.发票信息保存, Parms);
                if (ds != null)
                {
                    if (ds.Tables.Count > 1)
                    {
                        MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
            }

        }
        /// <summary>
        /// Exposes isok, which ChangeOrderView sets to false while it patches the grid and back to
        /// true when done; callers may also set it.
        /// </summary>
        public bool isOK { get { return isok; } set { isok = value; } }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="orderView">订单适图orderView</param>
        /// <param name="orderGrid">订单表格orderGrid</param>
        /// <param name="isAnsy">是否异步操作</param>
        /// <returns></returns>
        public bool SaveOrder(DevExpress.XtraGrid.Views.Grid.GridView orderView, DevExpress.XtraGrid.GridControl orderGrid, bool isAnsy)
        {
            // This overload only commits the editor and the current row to the data source;
            // nothing is sent to the server, and it returns true whatever UpdateCurrentRow
            // reports.
            orderView.CloseEditor();
            if (orderView.UpdateCurrentRow())
            {

            }
            return true;
        }
    }
}
