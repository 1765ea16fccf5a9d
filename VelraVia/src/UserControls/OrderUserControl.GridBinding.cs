/*
 * Binds order query results from a DataSet to the order grid and handles the results of row check
 * and uncheck requests. BindGridData resets the selection and flags, then binds the second table.
 * It hides internal columns, loads the detail tab and enables or disables toolbar buttons. It then
 * restores focus and fills the note boxes. Edits to the bound table reach RowValueChanged, which
 * saves through biz while isChange is false. The two request-result handlers show a server message
 * and commit the handled row. They share orderSet, isChange, _SelectedOrders and
 * SelectedOrders.hashtable with the rest of the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using VelraVia.Authorize;
using VelraVia.Commons;
using VelraVia.Properties;
using System.Data;
using WFPPublic;
using System.Linq;
using DevExpress.XtraTab;
using System.Windows.Forms;
using WFPCSWork;
using VelraVia.UserControls;
using VelraVia.Server.BLL;
using System.Xml.Linq;




namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {

        private delegate void BarButtonItemHandler(BarButtonItem item, bool isFirstShow, DataSet set);

        //刷新网格
        public delegate void BarHandler();

        /// <summary>
        /// /委托菜单处理模块
        /// </summary>
        public delegate void MenuHandler();

        /// <summary>
        /// 保存网格样式的方法
        /// </summary>
        public delegate void SaveGridStyleHandler();

        /// <summary>
        /// //委托方法设置缩放比例
        /// </summary>
        public delegate void ShowPicHandler();

        /// <summary>
        /// 委托方法设置菜单是否显示
        /// </summary>
        public delegate void SpliterHandler();

        /// <summary>
        /// /委托显示菜单选择的文本
        /// </summary>
        /// <param name="menuitem"></param>
        /// <param name="isShow"></param>
        private delegate void UpdateMenuItemHandler(ToolStripMenuItem menuitem, bool isShow);

        /// <summary>
        /// /处理页面布局情况
        /// </summary>
        /// <param name="spliter"></param>
        private delegate void UpdateSpliterHandler(SplitContainerControl spliter, int value);
        /// <summary>
        /// Same as UpdateSpliterHandler, but for a WinForms SplitContainer and with a double value
        /// instead of an int.
        /// </summary>
        private delegate void UpdateSpliterHandler1(SplitContainer spliter, double value);

        /// <summary>
        /// Detaches RowValueChanged and drops the "RowChange" marker, so a later
        /// BindDataTableEventRowChangeAdd on the same table attaches the handler again.
        /// </summary>
        void BindDataTableEventRowChangeDel(DataTable orderSender)
        {
            orderSender.RowChanged -= new DataRowChangeEventHandler(RowValueChanged);
            if (orderSender.ExtendedProperties.Contains("RowChange"))
            {
                orderSender.ExtendedProperties.Remove("RowChange");
            }
        }
        /// <summary>
        /// The "RowChange" entry in ExtendedProperties marks a table whose handler is already
        /// attached. Without the check, binding the same table again would attach RowValueChanged
        /// twice, and every edit would run the save twice.
        /// </summary>
        void BindDataTableEventRowChangeAdd(DataTable orderSender)
        {
            if (orderSender.ExtendedProperties.Contains("RowChange"))
            {
                return;
            }
            orderSender.RowChanged += new DataRowChangeEventHandler(RowValueChanged);
            orderSender.ExtendedProperties.Add("RowChange", "true");
        }

        /// <summary>
        /// Saves the order grid after a row edit, but only when both business objects report isOK
        /// and isChange is false. Exceptions from the save are swallowed, so a failed save leaves
        /// isChange unchanged.
        /// </summary>
        void RowValueChanged(object sender, DataRowChangeEventArgs e)
        {

            if (!biz.isOK)
            {
                return;
            }
            if (!tabBiz.isOK)
                return;
            // A Commit (the table accepting its changes, as removing a row does) is no edit: it saves nothing.
            if (!isChange && e.Action != DataRowAction.Commit)
            {
                try
                {
                    // SaveOrder is passed the whole view and grid, not just the changed row.
                    if (biz.SaveOrder(gv_orderList, gc_orderList))
                    {
                        // Set before writing 快递链接 because that write raises RowChanged again. With
                        // isChange already true, the nested call returns without saving.
                        isChange = true;
                        e.Row["快递链接"] = e.Row["快递单号"];
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Static, so every instance shares it. It is false while a bind is in progress and true
        /// once BindGridData finishes.
        /// </summary>
        public static bool isLoaded = false;
        /// <summary>
        /// The data table is bound only when ds has at least two tables and Tables[1] has more than
        /// one column. Any other shape is treated as a message result. The grid argument receives
        /// the DataSource, but the column, focus and note work always goes through gv_orderList.
        /// </summary>
        private void BindGridData(GridControl grid, DataSet ds)
        {
            isCompeleted = false;

            isLoaded = false;

            if (orderSet != null)
                orderSet.Clear();
            // Keeps RowValueChanged from saving while the new rows are bound and styled.
            isChange = true;
            _SelectedOrders.Clear();
            GridView gv = gv_orderList;
            gv.ClearSelection();

            grid.DataSource = null;
            orderSet = ds;
            // Example: a result with two tables whose second table has one column goes to the else
            // branch. There, its first cell is shown as a message.
            if (orderSet != null && orderSet.Tables.Count > 1 && orderSet.Tables[1].Columns.Count > 1)
            {
                foreach (BarButtonItem button in barManager_Business.Items)
                {
                    button.Enabled = true;
                }
                // The catch runs the same binding, layout restore and column hiding again.
                try
                {
                    #region Tables 1数据
                    grid.DataSource = orderSet.Tables[1];
                    BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
                    //加载样式
                    if (File.Exists(BaseConfiger.GridStyleFilePath(CSSFilePath.ORDER_LIST)))
                        gv_orderList.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath(CSSFilePath.ORDER_LIST));
                    //隐藏列
                    gv.Columns["objid"].Visible = false;
                    // Turning off ShowInCustomizationForm also keeps users from showing the column
                    // again through the grid's customization form.
                    gv.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["快递链接扩展"].Visible = false;
                    gv.Columns["快递链接扩展"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["表名称"].Visible = false;
                    gv.Columns["表名称"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["wfpcolor"].Visible = false;
                    gv.Columns["wfpcolor"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["Version"].Visible = false;
                    gv.Columns["Version"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["查询时间"].Visible = false;
                    gv.Columns["查询时间"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["归档日期"].Visible = false;
                    gv.Columns["归档日期"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["开票内容"].Visible = false;
                    gv.Columns["开票内容"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["开票金额"].Visible = false;
                    gv.Columns["开票金额"].OptionsColumn.ShowInCustomizationForm = false;
                    #endregion
                }
                catch
                {
                    #region Tables 1数据
                    grid.DataSource = orderSet.Tables[1];
                    //加载样式
                    if (File.Exists(BaseConfiger.GridStyleFilePath(CSSFilePath.ORDER_LIST)))
                        gv_orderList.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath(CSSFilePath.ORDER_LIST));
                    BindDataTableEventRowChangeAdd(orderSet.Tables[1]);
                    //隐藏列
                    gv.Columns["objid"].Visible = false;
                    gv.Columns["objid"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["快递链接扩展"].Visible = false;
                    gv.Columns["快递链接扩展"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["表名称"].Visible = false;
                    gv.Columns["表名称"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["wfpcolor"].Visible = false;
                    gv.Columns["wfpcolor"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["Version"].Visible = false;
                    gv.Columns["Version"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["查询时间"].Visible = false;
                    gv.Columns["查询时间"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["归档日期"].Visible = false;
                    gv.Columns["归档日期"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["开票内容"].Visible = false;
                    gv.Columns["开票内容"].OptionsColumn.ShowInCustomizationForm = false;
                    gv.Columns["开票金额"].Visible = false;
                    gv.Columns["开票金额"].OptionsColumn.ShowInCustomizationForm = false;
                    #endregion
                }
                SetOrderRowStyle();
                // _SelectedOrders was emptied above. Unless SetOrderRowStyle adds entries, this is
                // true only for an empty grid: 0 rows gives true, and 5 rows give false.
                if (_SelectedOrders.Count == gv.DataRowCount)
                    BusinessResults.IsSelectAll = true;
                else
                    BusinessResults.IsSelectAll = false;

                #region 加载订单明细信息，操作记录通过点击内部tab加载
                // Loads the details of the order in row handle 0, the first row in the view's
                // current order. The operation log is not loaded here.
                if (orderSet.Tables[1].Rows.Count > 0)
                {
                    string orderNO = gv.GetRowCellValue(0, "订单编号").ToString();
                    string tableName = gv.GetRowCellValue(0, "表名称").ToString();
                    xtraTab_List.SelectedTabPage = 订单明细xtraTabPage;
                    SelectedTabPage.InnerTabType = InnerTabPageType.OrderDetail;
                    BindTabSource(gc_OrderDetail, gv_OrderDetail, orderNO, tableName, InnerTabPageType.OrderDetail,
                                  Resources.获取订单明细, true);
                }
                else
                {
                    // With no orders, the detail tab is still bound, using an empty order number
                    // and a table name chosen by tab type. Tab types not listed leave the name
                    // empty, and "#表名称#" is passed as a literal.
                    string orderNO = string.Empty;
                    string tableName = string.Empty;
                    switch (SelectedTabPage.TabType)
                    {
                        case TabPageType.APPROVAL:
                            tableName = "WFPUSER_T0625";
                            break;
                        case TabPageType.APPROVALED:
                        case TabPageType.INTERCEPT:
                            tableName = "WFPUSER_T0404";
                            break;
                        case TabPageType.NON_Payment:
                            tableName = "#表名称#";
                            break;
                    }
                    xtraTab_List.SelectedTabPage = 订单明细xtraTabPage;
                    SelectedTabPage.InnerTabType = InnerTabPageType.OrderDetail;
                    BindTabSource(gc_OrderDetail, gv_OrderDetail, orderNO, tableName, InnerTabPageType.OrderDetail,
                                Resources.获取订单明细, true);
                    // All toolbar buttons are disabled when there are no orders, except the one
                    // captioned "导入csv", which stays usable.
                    foreach (BarButtonItem button in barManager_Business.Items)
                    {
                        if (button.Caption == "导入csv")
                        {
                            continue;
                        }
                        button.Enabled = false;
                    }
                }
                #endregion
            }
            else
            {
                // Reached when ds is null, has fewer than two tables, or its second table has at
                // most one column. A message is shown only when a second table exists.
                if (orderSet != null && orderSet.Tables.Count > 1)
                    MessageBoxExt.ShowBaseInfo(orderSet.Tables[1].Rows[0][0].ToString(), "提示");
                string orderNO = string.Empty;
                string tableName = string.Empty;
                switch (SelectedTabPage.TabType)
                {
                    case TabPageType.APPROVAL:
                        tableName = "WFPUSER_T0625";
                        break;
                    case TabPageType.APPROVALED:
                    case TabPageType.INTERCEPT:
                        tableName = "WFPUSER_T0404";
                        break;
                    case TabPageType.NON_Payment:
                        tableName = "#表名称#";
                        break;
                }
                xtraTab_List.SelectedTabPage = 订单明细xtraTabPage;
                SelectedTabPage.InnerTabType = InnerTabPageType.OrderDetail;
                BindTabSource(gc_OrderDetail, gv_OrderDetail, orderNO, tableName, InnerTabPageType.OrderDetail,
                            Resources.获取订单明细, true);
                foreach (BarButtonItem button in barManager_Business.Items)
                {
                    if (button.Caption == "导入csv")
                    {
                        continue;
                    }
                    button.Enabled = false;
                }

            }
            // Both flags are set only after binding, detail loading and button updates are done.
            isCompeleted = true;

            isLoaded = true;
            //聚焦处理
            if (gv.DataRowCount >= SelectedOrders.LastSelectedRowIndex)
            {
                gv.FocusedRowHandle = SelectedOrders.LastSelectedRowIndex;
            }
            #region 加载买家留言内容

            // Negative handles, such as group rows, and an empty grid skip the note boxes, which
            // then keep their previous contents.
            if (gv.RowCount > 0 && gv.FocusedRowHandle >= 0)
            {
                string s = gv.GetRowCellValue(gv.FocusedRowHandle, "买家留言").ToString();
                memo_buyerLeaveMsg.EditValue = s;
                string innerMark = gv.GetRowCellValue(gv.FocusedRowHandle, "内部便签").ToString();
                string customerService = gv.GetRowCellValue(gv.FocusedRowHandle, "客服备注").ToString();
                string otherMark = gv.GetRowCellValue(gv.FocusedRowHandle, "其他备注").ToString();

                // A note with text is shown in black regular type. An empty note instead shows its
                // length limit in grey italics, written as the box's actual Text.
                if (!string.IsNullOrEmpty(innerMark))
                {
                    memo_innerMark.Text = innerMark;
                    memo_innerMark.ForeColor = Color.Black;
                    memo_innerMark.Font = new Font("宋体", 9F, FontStyle.Regular);
                }
                else
                {
                    memo_innerMark.Text = "最多允许输入400个字符";
                    memo_innerMark.ForeColor = Color.Gray;
                    memo_innerMark.Font = new Font("宋体", 9F, FontStyle.Italic);
                }

                if (!string.IsNullOrEmpty(customerService))
                {
                    memo_customerService.Text = customerService;
                    memo_customerService.ForeColor = Color.Black;
                    memo_customerService.Font = new Font("宋体", 9F, FontStyle.Regular);
                }
                else
                {
                    memo_customerService.Text = "最多允许输入300个字符";
                    memo_customerService.ForeColor = Color.Gray;
                    memo_customerService.Font = new Font("宋体", 9F, FontStyle.Italic);
                }

                if (!string.IsNullOrEmpty(otherMark))
                {
                    memo_otherMark.Text = otherMark;
                    memo_otherMark.ForeColor = Color.Black;
                    memo_otherMark.Font = new Font("宋体", 9F, FontStyle.Regular);
                }
                else
                {
                    memo_otherMark.Text = "最多允许输入300个字符";
                    memo_otherMark.ForeColor = Color.Gray;
                    memo_otherMark.Font = new Font("宋体", 9F, FontStyle.Italic);
                }

            }

            #endregion
            // Resets the "centaur" entry to 0 after every bind. The result handlers below reset
            // "centaur_s" and "centaur_e" the same way.
            SelectedOrders.hashtable["centaur"] = 0;
        }
        /// <summary>
        /// Handles the result of an uncheck request. It shows the first message from the second
        /// table if there is one, then commits the handled row. Any exception becomes a message
        /// box.
        /// </summary>
        private void BindCancelGridData(GridControl grid, Server.BLL.ThreadServerBLL.RequestResult askResult)
        {
            try
            {
                if (askResult.myset.Tables.Count > 1)
                {
                    if (askResult.myset.Tables[1].Rows.Count > 0)
                    {
                        MessageBoxExt.ShowBaseInfo(askResult.myset.Tables[1].Rows[0][0].ToString(), "提示");
                    }
                }
                // The commit raises RowChanged with the Commit action, which RowValueChanged
                // skips, so the uncheck is not saved a second time.
                askResult.HandleDataRow.AcceptChanges();
                SelectedOrders.hashtable["centaur_s"] = 0;
            }
            catch (Exception e)
            {
                MessageBoxExt.ShowBaseInfo(string.Format("执行取消打勾发生异常:{0}", e.Message), "异常提示");
            }
            finally
            {
                // Runs on success and on failure, so the wait cursor never stays on.
                Utility.UseWaitCursor(false);
            }
        }

        /// <summary>
        /// Handles the result of a check request. When the server returns a message row, its first
        /// cell is the text and its second is an order number. Example: the row ["…", "A100"]
        /// unchecks 选择 on the row whose 订单编号 is A100 and removes A100 from _SelectedOrders.
        /// </summary>
        private void BindGridData(GridControl grid, Server.BLL.ThreadServerBLL.RequestResult askResult)
        {
            try
            {
                if (askResult.myset != null)
                {
                    if (askResult.myset.Tables.Count > 1)
                    {
                        if (askResult.myset.Tables[1].Rows.Count > 0)
                        {
                            MessageBoxExt.ShowBaseInfo(askResult.myset.Tables[1].Rows[0][0].ToString(), "提示");
                            DataTable dt = gc_orderList.DataSource as DataTable;
                            // If no visible row matches the returned order number, index stays
                            // -1 and no row is unchecked.
                            int index = -1;
                            GridView gvOrPlatform;

                            // The search uses the grid carried in askResult, not necessarily
                            // gc_orderList.
                            gvOrPlatform = askResult.Grid.MainView as GridView;
                            // Scans data row handles 0 to DataRowCount-1 and stops at the first
                            // matching order number.
                            for (int i = 0; i < gvOrPlatform.DataRowCount; i++)
                            {
                                string orderno = gvOrPlatform.GetRowCellValue(i, "订单编号").ToString();
                                if (orderno == askResult.myset.Tables[1].Rows[0][1].ToString())
                                {
                                    index = i; break;
                                }
                            }
                            // Writing 选择 changes the underlying DataRow and raises RowChanged
                            // before the commit below.
                            if (index >= 0) gvOrPlatform.SetRowCellValue(index, "选择", false);
                            // Removal is keyed by order number, so it runs even when no visible
                            // row matched.
                            _SelectedOrders.Remove(askResult.myset.Tables[1].Rows[0][1].ToString());
                        }
                    }
                    // Runs whenever a result set came back, with or without a message, and commits
                    // the handled row's pending changes.
                    askResult.HandleDataRow.AcceptChanges();
                    SelectedOrders.hashtable["centaur_e"] = 0;
                }
            }
            catch (Exception e)
            {
                MessageBoxExt.ShowBaseInfo(string.Format("执行打勾发生异常:{0}", e.Message), "异常提示");
            }
            finally
            {
                // Turns the wait cursor off whether or not handling succeeded.
                Utility.UseWaitCursor(false);
            }
        }
    }
}
