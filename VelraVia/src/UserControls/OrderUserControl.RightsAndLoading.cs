/*
 * Sets up the order control for whichever outer tab is selected (approval, approved, intercept or
 * non-payment), keyed on SelectedTabPage.TabType. Authorize shows or hides invoice, detail and
 * business toolbar items and inner tab pages, then applies permission rows from an authorization
 * DataSet. ShowMenu copies the resulting business-button visibility onto the context menu, so it
 * gives current results only after Authorize has run. LoadSpliter and ShowPic restore splitter
 * proportions and the show-picture flag from per-tab INI sections. BindOrderSource loads the order
 * list on a worker and binds it back through GetData, and BindTabSource fills the inner-tab grid
 * through SelectedOrders.TabTable and tabSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using VelraVia.Commons;
using VelraVia.Server.BLL;
using System.IO;
using System.Drawing.Imaging;
using DevExpress.XtraPrinting;


namespace VelraVia.UserControls
{
    public partial class OrderUserControl : UserControl
    {
        #region 权限维护
        /// <summary>
        /// 根据各页面的权限配置
        /// 设置用户是否拥有按钮操作权限
        /// </summary>
        public void Authorize()
        {
            // Both sets start empty, not null. A TabType that matches no case leaves AuthorizeSet
            // with zero tables, so the guard further down returns before any business button is
            // touched.
            DataSet AuthorizeSet = new DataSet();
            DataSet RightSet = new DataSet();
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    AuthorizeSet = QueryControlDataSource.AuthorizeApprovalSet;
                    // RightSet is queried only on the approval and approved tabs. The other tabs
                    // pass an empty DataSet on to UpdateBarButtonItem.
                    RightSet = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.开启财审允许反确认, null);
                    // On the approval tab the invoice bar's 保存 button is made visible. The
                    // approved and intercept tabs hide it, and the non-payment tab leaves it as it
                    // was.
                    foreach (BarItem item in barManager_Invoice.Items)
                    {
                        if (item.Caption == "保存")
                            item.Visibility = BarItemVisibility.Always;
                    }
                    break;
                case TabPageType.APPROVALED:
                    AuthorizeSet = QueryControlDataSource.AuthorizeApprovaledSet;
                    RightSet = BizActionServerBLL.Instance.Interact2DataBase("", Properties.Resources.开启财审允许反确认, null);
                    //注销相应按钮
                    foreach (BarItem barItem in barManager_Detail.Items)
                    {
                        // Every detail-bar item other than 删除 and 套装明细 is forced to Always. This
                        // brings back any item that an earlier call for another tab had hidden.
                        switch (barItem.Caption)
                        {
                            case "删除":
                                barItem.Visibility = BarItemVisibility.Never;
                                break;
                            case "套装明细":
                                barItem.Visibility = BarItemVisibility.Never;
                                break;
                            default:
                                barItem.Visibility = BarItemVisibility.Always;
                                break;
                        }
                    }
                    // Only the 保存 caption is changed. In the default branch, continue just moves
                    // on to the next item, the same as break would here.
                    foreach (BarButtonItem item in barManager_Invoice.Items)
                    {
                        switch (item.Caption)
                        {
                            case "保存":
                                item.Visibility = BarItemVisibility.Never;
                                break;
                            default:
                                continue;
                        }
                    }
                    break;
                case TabPageType.INTERCEPT:
                    AuthorizeSet = QueryControlDataSource.AuthorizeInterceptSet;
                    // Inner tab pages are matched by their display Text, so renaming a page in the
                    // designer silently removes it from this list.
                    foreach (XtraTabPage item in xtraTab_List.TabPages)
                    {
                        switch (item.Text)
                        {
                            case "参与的促销":
                            case "合并拆分历史":
                            case "支付明细":
                            case "产品库位":
                                item.PageVisible = false;
                                continue;
                            default:
                                item.PageVisible = true;
                                continue;
                        }
                    }
                    //注销相应按钮
                    foreach (BarItem barItem in barManager_Detail.Items)
                    {
                        // The intercept tab hides 订单明细保存 as well as the two items hidden on the
                        // approved tab.
                        switch (barItem.Caption)
                        {
                            case "套装明细":
                            case "删除":
                            case "订单明细保存":
                                barItem.Visibility = BarItemVisibility.Never;
                                break;
                            default:
                                barItem.Visibility = BarItemVisibility.Always;
                                break;
                        }
                    }
                    foreach (BarButtonItem item in barManager_Invoice.Items)
                    {
                        switch (item.Caption)
                        {
                            case "保存":
                                item.Visibility = BarItemVisibility.Never;
                                break;
                            default:
                                continue;
                        }
                    }
                    break;
                case TabPageType.NON_Payment:
                    AuthorizeSet = QueryControlDataSource.AuthorizeNonPaySet;
                    // The non-payment tab hides three pages but keeps 合并拆分历史. It does not touch
                    // the detail or invoice bars, so those keep whatever state the last call for
                    // another tab left.
                    foreach (XtraTabPage item in xtraTab_List.TabPages)
                    {
                        switch (item.Text)
                        {
                            case "参与的促销":
                            case "支付明细":
                            case "产品库位":
                                item.PageVisible = false;
                                continue;
                            default:
                                item.PageVisible = true;
                                continue;
                        }
                    }
                    break;
            }
            // The tab-specific changes above have already been applied when this early return is
            // checked, so they stay in force even when there is nothing to authorize.
            BarItems items = barManager_Business.Items;
            //没有项目
            if (items.Count < 1 || AuthorizeSet == null || AuthorizeSet.Tables.Count < 1)
                return;
            foreach (BarButtonItem item in items)
            {
                // The business bar's 保存 button is never passed to UpdateBarButtonItem.
                if (item.Caption == "保存") continue;
                // Captions containing 项目 keep only the text after the last underscore. For
                // example, "组_项目A" (length 5) has its last '_' at index 1, so Substring(2, 3)
                // gives "项目A". With no underscore, LastIndexOf returns -1 and the whole caption is
                // kept.
                if (item.Caption.Contains("项目")) item.Caption = item.Caption.Substring(item.Caption.LastIndexOf('_') + 1, item.Caption.Length - item.Caption.LastIndexOf('_') - 1);
                // Each button is first passed to UpdateBarButtonItem with true. Invoke is
                // synchronous, so this call finishes before the permission rows are scanned.
                if (this.InvokeRequired)
                {
                    BarButtonItemHandler bh = new BarButtonItemHandler(UpdateBarButtonItem);
                    this.Invoke(bh, new object[] { item, true, RightSet });
                }
                else
                    UpdateBarButtonItem(item, true, RightSet);
                // The permission rows are read from the second table, and column index 2 holds the
                // caption being compared. A matching row leads to a second call with false.
                for (int i = 0; i < AuthorizeSet.Tables[1].Rows.Count; i++)
                {
                    DataRow row = AuthorizeSet.Tables[1].Rows[i];
                    // The same underscore trimming is written back into the shared AuthorizeSet
                    // row. Later calls therefore see the trimmed text, and trimming again leaves
                    // it unchanged because no underscore remains.
                    if (row[2].ToString().Contains("项目")) row[2] = row[2].ToString().Substring(row[2].ToString().LastIndexOf('_') + 1, row[2].ToString().Length - row[2].ToString().LastIndexOf('_') - 1);
                    if (row[2].ToString().Equals(item.Caption))
                    {
                        if (this.InvokeRequired)
                        {
                            BarButtonItemHandler bh = new BarButtonItemHandler(UpdateBarButtonItem);
                            this.Invoke(bh, new object[] { item, false, RightSet });
                        }
                        else
                            UpdateBarButtonItem(item, false, RightSet);
                        // Only the first matching row counts for each button.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Invoke targets this method through UpdateMenuItemHandler whenever ShowMenu runs off the
        /// UI thread.
        /// </summary>
        private void isShowMenu(ToolStripMenuItem menuitem, bool isShow)
        {
            menuitem.Visible = isShow;
        }
        public void ShowMenu()
        {
            // Each context-menu item is paired by its Text with the first business button of the
            // same caption. A menu item with no matching button keeps its current visibility.
            foreach (ToolStripMenuItem item in this.contextMenuStrip1.Items)
            {
                foreach (BarButtonItem barItem in this.barManager_Business.Items)
                {
                    if (item.Text == barItem.Caption)
                    {
                        // Any visibility other than Always, including the runtime-only or
                        // customization-only states, hides the menu item.
                        if (barItem.Visibility != BarItemVisibility.Always)
                        {
                            if (this.InvokeRequired)
                            {
                                UpdateMenuItemHandler um = new UpdateMenuItemHandler(isShowMenu);
                                this.Invoke(um, new object[] { item, false });
                            }
                            else
                                isShowMenu(item, false);
                        }
                        else
                        {
                            if (this.InvokeRequired)
                            {
                                UpdateMenuItemHandler um = new UpdateMenuItemHandler(isShowMenu);
                                this.Invoke(um, new object[] { item, true });
                            }
                            else
                                isShowMenu(item, true);
                        }
                        break;
                    }
                }
            }
        }
        #endregion

        #region 初始化布局
        /// <summary>
        /// A value smaller than the container width becomes the splitter position. Otherwise
        /// Panel1's width is set directly.
        /// </summary>
        private void UpdateSpliter(DevExpress.XtraEditors.SplitContainerControl spliter, int value)
        {
            if (value < spliter.Width)
                spliter.SplitterPosition = value;
            else
                spliter.Panel1.Width = value;
        }
        /// <summary>
        /// The value is a fraction of the container width, and anything above 1 is replaced by 0.8.
        /// Values of 1 or less, including zero or negatives, pass through unchanged.
        /// </summary>
        private void UpdateSpliter1(System.Windows.Forms.SplitContainer spliter, double value)
        {
            if (value > 1) value = 0.8;
            // For example, a width of 1000 with 0.35 gives a distance of 350, and a value of 1.5
            // gives 800. Convert.ToInt32 rounds to the nearest integer, so 333.3 becomes 333.
            spliter.SplitterDistance = Convert.ToInt32(spliter.Width * value);
        }
        /// <summary>
        /// 读取配置文件
        /// 设置界面布局
        /// </summary>
        public void LoadSpliter()
        {
            // Each tab type reads its own INI section. OrderPotion sizes splitContainerControl3
            // and DetailPotion sizes splitContainerControl4, and a tab type outside the four cases
            // leaves both as they are.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    double orderFirst = Convert.ToDouble(IniUtility.Read("ApprovalTabPage", "OrderPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl3, orderFirst });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl3, orderFirst);
                    double datailFirst = Convert.ToDouble(IniUtility.Read("ApprovalTabPage", "DetailPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl4, datailFirst });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl4, datailFirst);
                    break;
                case TabPageType.APPROVALED:
                    double orderSecond = Convert.ToDouble(IniUtility.Read("ApprovaledTabPage", "OrderPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl3, orderSecond });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl3, orderSecond);
                    double datailSecond = Convert.ToDouble(IniUtility.Read("ApprovaledTabPage", "DetailPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl4, datailSecond });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl4, datailSecond);
                    break;
                case TabPageType.INTERCEPT:
                    double orderThird = Convert.ToDouble(IniUtility.Read("InterceptTabPage", "OrderPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl3, orderThird });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl3, orderThird);
                    double datailThird = Convert.ToDouble(IniUtility.Read("InterceptTabPage", "DetailPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl4, datailThird });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl4, datailThird);
                    break;
                case TabPageType.NON_Payment:
                    double orderFourth = Convert.ToDouble(IniUtility.Read("NonPaymentTabPage", "OrderPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl3, orderFourth });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl3, orderFourth);
                    double datailFourth = Convert.ToDouble(IniUtility.Read("NonPaymentTabPage", "DetailPotion", BaseConfiger.SettingFilePath));
                    if (this.InvokeRequired)
                    {
                        UpdateSpliterHandler1 usd = new UpdateSpliterHandler1(UpdateSpliter1);
                        this.Invoke(usd, new object[] { this.splitContainerControl4, datailFourth });
                    }
                    else
                        UpdateSpliter1(this.splitContainerControl4, datailFourth);
                    break;
            }
        }
        public void ShowPic()
        {
            // The per-tab IsShowPic entry is parsed with Convert.ToBoolean, which accepts "True"
            // or "False" in any case and throws on other text. The result is assigned to the bar
            // editor directly, without the InvokeRequired check the other methods use.
            switch (SelectedTabPage.TabType)
            {
                case TabPageType.APPROVAL:
                    bool IsApprovalPic = Convert.ToBoolean(IniUtility.Read("ApprovalTabPage", "IsShowPic", BaseConfiger.SettingFilePath));
                    显示图片barEditItem.EditValue = IsApprovalPic;
                    break;
                case TabPageType.APPROVALED:
                    bool IsApprovaledPic = Convert.ToBoolean(IniUtility.Read("ApprovaledTabPage", "IsShowPic", BaseConfiger.SettingFilePath));
                    显示图片barEditItem.EditValue = IsApprovaledPic;
                    break;
                case TabPageType.INTERCEPT:
                    bool IsInterceptPic = Convert.ToBoolean(IniUtility.Read("InterceptTabPage", "IsShowPic", BaseConfiger.SettingFilePath));
                    显示图片barEditItem.EditValue = IsInterceptPic;
                    break;
                case TabPageType.NON_Payment:
                    bool IsNonPaymentPic = Convert.ToBoolean(IniUtility.Read("NonPaymentTabPage", "IsShowPic", BaseConfiger.SettingFilePath));
                    显示图片barEditItem.EditValue = IsNonPaymentPic;
                    break;
            }
        }
        #endregion


        #region Method
        #region 数据源加载相关
        /// <summary>
        /// 初始化数据源
        /// </summary>
        public void InitializeDataSource()
        {
            // The flag is written into the shared QueryControlDefVal dictionary before loading, so
            // the worker receives it among its parameters.
            QueryControlDataSource.QueryControlDefVal["是否临时表"] = "0";			//订单是否已下载，常规列表
            BindOrderSource(this.gc_orderList);
        }

        /// <summary>
        /// 后台线程以参数的形式
        /// 将订单列表数据
        /// 回传到UI线程
        /// 异步更新UI界面
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ds"></param>
        private void GetData(DevExpress.XtraGrid.GridControl grid, DataSet ds)
        {
            // This is the worker's PostDataSet callback. Binding happens only when the callback
            // arrives off the UI thread. BeginInvoke queues BindGridData without blocking the
            // worker, and a call already on the UI thread binds nothing.
            MethodInvoker method = null;
            if (this.InvokeRequired)
            {
                if (method == null)
                {
                    method = delegate
                    {
                        this.BindGridData(grid, ds);
                    };
                }
                this.BeginInvoke(method);
            }
        }

        /// <summary>
        /// 子线程获取订单数据列表
        /// </summary>
        /// <param name="grid"></param>
        public void BindOrderSource(DevExpress.XtraGrid.GridControl grid)
        {
            // The completion flag is cleared before the background load starts.
            isCompeleted = false;
            try
            {
                ThreadServerBLL threadServerBLL = new ThreadServerBLL();
                threadServerBLL.Title = "获取订单数据";
                threadServerBLL.Workname = Properties.Resources.获取订单数据;
                // The worker receives the QueryControlDefVal dictionary object itself as its
                // parameters, including the temporary-table flag set by InitializeDataSource.
                threadServerBLL.Param = QueryControlDataSource.QueryControlDefVal;
                threadServerBLL.UpSet = null;
                threadServerBLL.Grid = grid;
                // A new ThreadServerBLL is created on every call, and GetData is subscribed to its
                // PostDataSet event so the loaded DataSet comes back to this control.
                threadServerBLL.PostDataSet += new ThreadServerBLL.postDataSet(GetData);
                threadServerBLL.CalculatePrimeAsync("centaur");
            }
            catch (Exception ex)
            {
                // A failure while configuring or starting the worker shows the description for
                // code S001 followed by the exception message.
                string describe = BusinessResults.Describe("S001");
                MessageBoxExt.ShowError(string.Format("{0}\r\n{1}", describe, ex.Message), "获取订单数据");
            }
        }

        /// <summary>
        /// 绑定非订单TabPage数据源
        /// 订单明细数据源绑定始终不变
        /// </summary>
        public void BindTabSource(DevExpress.XtraGrid.GridControl grid, DevExpress.XtraGrid.Views.Grid.GridView view, string orderId, string tableName, InnerTabPageType innerType, string workName, bool isNewGot)
        {
            // These three entries, the order number, the table name and the outer tab type's enum
            // name, are the query parameters for both fetches below.
            Dictionary<string, string> dictVal = new Dictionary<string, string>();
            dictVal["订单编号"] = orderId;
            dictVal["表名称"] = tableName;
            dictVal["type"] = SelectedTabPage.TabType.ToString();
            try
            {
                //订单明细更换只取带参数的，在窗体事件里面
                if (SelectedTabPage.InnerTabType == InnerTabPageType.OrderDetail && isNewGot)
                {
                    // Order details are fetched only when the order-detail inner tab is active and
                    // isNewGot is set. Otherwise the filtering below reuses the detail set from an
                    // earlier fetch.
                    DataSet ds = new DataSet();
                    DataTable dt = gc_orderList.DataSource as DataTable;
                    // The whole current order list is copied into its own DataSet and sent with
                    // the request, so the detail set covers every listed order, not only orderId.
                    DataTable dtCopy = dt.Copy();
                    ds.Tables.Add(dtCopy);
                    switch (SelectedTabPage.TabType)
                    {
                        case TabPageType.APPROVAL:
                            // The previous detail set is cleared before the new fetch. If the
                            // fetch throws, the tab is left with an emptied set instead of stale
                            // rows.
                            if (SelectedOrders.ApprovalDetailSet != null)
                                SelectedOrders.ApprovalDetailSet.Clear();
                            SelectedOrders.ApprovalDetailSet = OrderListServerBLL.Instance.GetOrderSource("订单明细", workName, dictVal, ds);
                            break;
                        case TabPageType.APPROVALED:
                            if (SelectedOrders.ApprovaledDetailSet != null)
                                SelectedOrders.ApprovaledDetailSet.Clear();
                            SelectedOrders.ApprovaledDetailSet = OrderListServerBLL.Instance.GetOrderSource("订单明细", workName, dictVal, ds);
                            break;
                        case TabPageType.INTERCEPT:
                            if (SelectedOrders.InterceptDetailSet != null)
                                SelectedOrders.InterceptDetailSet.Clear();
                            SelectedOrders.InterceptDetailSet = OrderListServerBLL.Instance.GetOrderSource("订单明细", workName, dictVal, ds);
                            break;
                        case TabPageType.NON_Payment:
                            if (SelectedOrders.NON_PaymentDetailSet != null)
                                SelectedOrders.NON_PaymentDetailSet.Clear();
                            SelectedOrders.NON_PaymentDetailSet = OrderListServerBLL.Instance.GetOrderSource("订单明细", workName, dictVal, ds);
                            break;
                    }
                }
                // Every other inner tab is fetched by the selected inner page's Text into tabSet,
                // with no order-list DataSet attached.
                if (SelectedTabPage.InnerTabType != InnerTabPageType.OrderDetail)
                {
                    if (tabSet != null)
                        tabSet.Clear();
                    tabSet = OrderListServerBLL.Instance.GetOrderSource(this.xtraTab_List.SelectedTabPage.Text, workName, dictVal, null);
                }
            }
            catch { }
            // Exceptions from either fetch are swallowed by the empty catch above, and binding
            // continues with whatever sets exist. For order details, the current tab's detail set
            // must hold at least two tables; its second table is filtered down to orderId.
            if (SelectedTabPage.InnerTabType == InnerTabPageType.OrderDetail)
            {
                if (SelectedTabPage.TabType == TabPageType.APPROVAL)
                {
                    if (SelectedOrders.ApprovalDetailSet != null && SelectedOrders.ApprovalDetailSet.Tables.Count > 1)
                    {
                        if (SelectedOrders.TabTable != null)
                            SelectedOrders.TabTable.Clear();
                        DataView dv1 = SelectedOrders.ApprovalDetailSet.Tables[1].DefaultView;
                        // Setting RowFilter changes the DefaultView of the shared detail table,
                        // and ToTable then copies only the matching rows into a new TabTable. For
                        // example, orderId A1 gives the filter 订单编号='A1'.
                        dv1.RowFilter = "订单编号='" + orderId + "'";
                        SelectedOrders.TabTable = dv1.ToTable();
                    }
                }
                if (SelectedTabPage.TabType == TabPageType.APPROVALED)
                {
                    if (SelectedOrders.ApprovaledDetailSet != null && SelectedOrders.ApprovaledDetailSet.Tables.Count > 1)
                    {
                        if (SelectedOrders.TabTable != null)
                            SelectedOrders.TabTable.Clear();
                        DataView dv2 = SelectedOrders.ApprovaledDetailSet.Tables[1].DefaultView;
                        dv2.RowFilter = "订单编号='" + orderId + "'";
                        SelectedOrders.TabTable = dv2.ToTable();
                    }
                }
                if (SelectedTabPage.TabType == TabPageType.INTERCEPT)
                {
                    if (SelectedOrders.InterceptDetailSet != null && SelectedOrders.InterceptDetailSet.Tables.Count > 1)
                    {
                        if (SelectedOrders.TabTable != null)
                            SelectedOrders.TabTable.Clear();
                        DataView dv3 = SelectedOrders.InterceptDetailSet.Tables[1].DefaultView;
                        dv3.RowFilter = "订单编号='" + orderId + "'";
                        SelectedOrders.TabTable = dv3.ToTable();
                    }
                }
                if (SelectedTabPage.TabType == TabPageType.NON_Payment)
                {
                    if (SelectedOrders.NON_PaymentDetailSet != null && SelectedOrders.NON_PaymentDetailSet.Tables.Count > 1)
                    {
                        if (SelectedOrders.TabTable != null)
                            SelectedOrders.TabTable.Clear();
                        DataView dv4 = SelectedOrders.NON_PaymentDetailSet.Tables[1].DefaultView;
                        dv4.RowFilter = "订单编号='" + orderId + "'";
                        SelectedOrders.TabTable = dv4.ToTable();
                    }
                }
            }
            else
            {
                // For the other inner tabs, TabTable becomes tabSet's second table itself, not a
                // copy. Because of that, the next tabSet.Clear() also empties it.
                if (tabSet != null && tabSet.Tables.Count > 1)
                {
                    if (SelectedOrders.TabTable != null)
                        SelectedOrders.TabTable.Clear();
                    SelectedOrders.TabTable = tabSet.Tables[1];
                }
            }
            // The existing columns are cleared so that the grid builds columns from the new source
            // before any saved layout is applied.
            view.Columns.Clear();
            grid.DataSource = SelectedOrders.TabTable;
            // The refresh always targets gv_OrderDetail, whichever view was passed in.
            gv_OrderDetail.RefreshData();

            //读取各InnerTab列布局配置
            switch (SelectedTabPage.InnerTabType)
            {
                case InnerTabPageType.OrderDetail:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_DETAILLIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_DETAILLIST"));
                    break;
                case InnerTabPageType.SuitDetail:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_SUITLIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SUITLIST"));
                    break;
                case InnerTabPageType.Promotion:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_SALELIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SALELIST"));
                    break;
                case InnerTabPageType.MergeHistory:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_MERGELIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_MERGELIST"));
                    break;
                case InnerTabPageType.OnlineOriginal:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_ONLINELIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_ONLINELIST"));
                    break;
                case InnerTabPageType.OperateLog:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_OPERATION")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_OPERATION"));
                    break;
                case InnerTabPageType.Log:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_LOGLIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_LOGLIST"));
                    break;
                case InnerTabPageType.PaymentDetail:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_PAYMENTLIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_PAYMENTLIST"));
                    break;
                case InnerTabPageType.ProStroage:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_STORAGELIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_STORAGELIST"));
                    break;
                case InnerTabPageType.Summary:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_SUMMARYLIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_SUMMARYLIST"));
                    break;
                case InnerTabPageType.Invoice:
                    if (File.Exists(BaseConfiger.GridStyleFilePath("_INVOICELIST")))
                        view.RestoreLayoutFromXml(BaseConfiger.GridStyleFilePath("_INVOICELIST"));
                    break;
                default:
                    break;
            }
            // Turning off auto width lets columns keep their own widths, with horizontal scrolling
            // when they overflow.
            view.OptionsView.ColumnAutoWidth = false;
            foreach (DevExpress.XtraGrid.Columns.GridColumn item in view.Columns)
            {
                // These identifier columns are hidden after the layout restore, so a saved layout
                // cannot show them again. Removing them from the customization form also stops
                // users from re-adding them.
                if (item.FieldName == "pobjid" || item.FieldName == "wfpcolor"
                    || item.FieldName == "产品唯一标识" || item.FieldName == "仓库编号"
                    || item.FieldName == "库位编号" || item.FieldName == "订单ID"
                    || item.FieldName == "发票编号" || item.FieldName == "外部平台单号")
                {
                    item.Visible = false;
                    item.OptionsColumn.ShowInCustomizationForm = false;
                }
            }
            // Enabled is separate from the Visibility set in Authorize. An empty result disables
            // every detail-bar item, and any rows at all enable them all again.
            if (SelectedOrders.TabTable.Rows.Count < 1)
            {
                foreach (BarItem item in barManager_Detail.Items)
                {
                    item.Enabled = false;
                }
            }
            else
            {
                foreach (BarItem item in barManager_Detail.Items)
                {
                    item.Enabled = true;
                }
            }
        }
               
        #endregion
        #endregion

    }
}
