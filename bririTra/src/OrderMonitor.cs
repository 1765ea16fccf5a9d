/*
 * Lets the user pick one shop from a tree, list its online orders for a time window of under seven
 * days, and import the ticked ones. SetShopInfo fills the tree from table 1 of a shop DataSet, and
 * GetShopInfoFromTV later turns the single checked shop node into a ShopInfo. The search button
 * checks the time window against the server clock, then runs SerchOrders on a BackgroundWorker;
 * that worker fetches platform orders, compares them with the software's records, and binds the
 * result to the grid as a DataView. The import button sends the ticked rows to
 * tool2_bgWorder_downorders_DoWork, which writes them in pages of 1000. Worker threads route every
 * status line through SetProgressMsg, and it marshals to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using bririTra.BLL;
using bririTra.DAL;
using DortaRo.Common;
using DortaRo;

using bririTra.DEF_Control;

namespace bririTra
{
    /// <summary>
    /// 简明订单监控窗体
    /// </summary>
    public partial class OrderMonitor : Form
    {
        /// <summary>
        /// 店铺信息
        /// </summary>
        private DataTable dt_ShopInfo = null;
        /// <summary>
        /// Last DataSet given to SetShopInfo; only its table at index 1 is read, and that table is
        /// cached in dt_ShopInfo.
        /// </summary>
        private DataSet ds_ShopInfo = null;
        /// <summary>
        /// Grid that last got a MouseDown; the four grid context-menu handlers act on this grid
        /// rather than on tool2_gridview_orderslist directly.
        /// </summary>
        private DataGridView selectdgv;
        /// <summary>
        /// 订单状态
        /// </summary>
        string state = "";
        /// <summary>
        /// Matches SetControlValue so the method can re-invoke itself through Control.Invoke when
        /// it is called off the UI thread.
        /// </summary>
        private delegate void SetControlValueEventHandler(Control c, object obj);
        /// <summary>
        /// Matches SetShopInfo so the refresh worker can marshal the tree rebuild onto the UI
        /// thread.
        /// </summary>
        private delegate void SetShopInfoEventHandler(DataSet ds);

        /// <summary>
        /// 初始化
        /// </summary>
        public OrderMonitor()
        {
            // Must run first, because it creates TV_ShopInfo and the other controls that the
            // DataSet constructor uses next.
            InitializeComponent();

            Control.CheckForIllegalCrossThreadCalls = false;            
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public OrderMonitor(DataSet ds) : this()
        {
            // Called on the tree before SetShopInfo adds any shop nodes.
            TV_ShopInfo.ReadSelectedInfo();
            // Builds the shop nodes right away, so the tree is filled before the form loads.
            SetShopInfo(ds);
        }

        /// <summary>
        /// 设置平台店铺节点信息
        /// </summary>
        private void SetShopInfo(DataSet ds)
        {
            // Any exception here is logged and swallowed, so a bad shop DataSet leaves the tree as
            // it was instead of closing the form.
            try
            {
                // The refresh path reaches here from a BackgroundWorker thread, so the call is
                // repeated on the UI thread before any node is touched.
                if (this.InvokeRequired)
                {
                    SetShopInfoEventHandler shopinfo = new SetShopInfoEventHandler(SetShopInfo);
                    this.Invoke(shopinfo, new object[] { ds });
                }
                else
                {
                    // Stored before the tree is rebuilt, because dt_ShopInfo and
                    // GetShopInfoByShopId depend on it for the rest of the form's life.
                    ds_ShopInfo = ds;

                    TreeView tvTemp = TV_ShopInfo;
                    // A single root node holds every shop; GetShopInfoFromTV reads only
                    // Nodes[0].Nodes, so shop nodes must stay under this root.
                    if (tvTemp.Nodes.Count == 0)
                    {
                        TreeNode treeNodeTemp = new TreeNode("店铺信息");
                        treeNodeTemp.Name = "店铺信息";
                        tvTemp.Nodes.Add(treeNodeTemp);
                    }
                    TreeNode node = tvTemp.Nodes[0];
                    // Shop rows are read only from the table at index 1; a null DataSet or one
                    // with fewer than two tables clears all shop nodes in the else branch.
                    if (ds_ShopInfo != null && ds_ShopInfo.Tables.Count > 1)
                    {
                        dt_ShopInfo = ds_ShopInfo.Tables[1];
                        foreach (DataRow dr in dt_ShopInfo.Rows)
                        {

                            // 店铺编号 becomes the node Name, which is the key later used for
                            // ContainsKey, RemoveByKey and lookups in GetShopInfoByShopId.
                            string shopId = dr["店铺编号"].ToString();
                            string pingtaiName = dr["平台店铺名称"].ToString();
                            string shopName = dr["店铺名称"].ToString();
                            // Only rows whose platform shop name contains the "[淘宝]" tag get a
                            // node; other rows stay in dt_ShopInfo but cannot be picked.
                            if (pingtaiName.Contains("[淘宝]"))
                            {
                                // A shop that already has a node keeps it, with its checked state,
                                // and only its label is refreshed, so a refresh does not add
                                // duplicates.
                                if (node.Nodes.ContainsKey(shopId))
                                {
                                    node.Nodes[shopId].Text = pingtaiName; ;
                                }
                                else
                                {
                                    TreeNode treeNodeTemp = new TreeNode();
                                    treeNodeTemp.Name = shopId;
                                    treeNodeTemp.Text = pingtaiName;
                                    node.Nodes.Add(treeNodeTemp);
                                }
                            }
                        }

                        // Keys to remove are gathered first, because removing nodes from
                        // node.Nodes while the foreach is enumerating it would break the loop.
                        Dictionary<string, string> dicUnExistShopId = new Dictionary<string, string>();
                        foreach (TreeNode Node in node.Nodes)
                        {
                            // A node whose shop ID no longer matches any row in the new table gets
                            // an empty lookup result and is marked for removal.
                            if (string.IsNullOrEmpty(GetShopInfoByShopId(Node.Name, "店铺编号")))
                            {
                                dicUnExistShopId.Add(Node.Name, "");
                            }
                        }
                        foreach (KeyValuePair<string, string> kv in dicUnExistShopId)
                        {
                            node.Nodes.RemoveByKey(kv.Key);
                        }
                    }
                    else
                    {
                        node.Nodes.Clear();
                    }
                    // With no shop left, the form stays open but search, import and select-all are
                    // all disabled, and the reason is written in red in the log box.
                    if (node.Nodes.Count == 0)
                    {
                        com_richTB_Mess.Text = "抱歉，您没有设置淘宝店铺，无法使用该功能！";
                        com_richTB_Mess.ForeColor = System.Drawing.Color.Red;
                        com_richTB_Mess.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
                        Serachbtn.Enabled = false;
                        tool2_btn_downOrders.Enabled = false;
                        tool2_toolStripButton_SelectAll.Enabled = false;
                    }
                    // CheckBoxes is switched on only after nodes exist; the AfterCheck handler
                    // then enforces one checked shop at a time.
                    tvTemp.ExpandAll();
                    tvTemp.CheckBoxes = true;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("数据同步平台店铺设置", "", "店铺设置", ex.ToString(), Application.StartupPath, false);
            }
        }

        /// <summary>
        /// 获取
        /// </summary>
        private string GetShopInfoByShopId(string shopId, string getColumn)
        {
            // Returns the named column of the first row whose 店铺编号 equals shopId, or "" when
            // dt_ShopInfo is not set yet or nothing matches; SetShopInfo relies on that "" to
            // detect shops that have gone.
            if (dt_ShopInfo != null)
            {
                // The filter is built by inserting shopId straight into a DataTable.Select
                // expression inside single quotes.
                DataRow[] drs = dt_ShopInfo.Select(string.Format("店铺编号='{0}'", shopId));
                if (drs != null && drs.Length > 0)
                    return drs[0][getColumn].ToString();
            }
            return "";
        }

        /// <summary>
        /// 加载载订单监控界面资源
        /// </summary>
        private void OrderMonitor_Load_1(object sender, EventArgs e)
        {
            //重置标识量
            DownInfoHandler.i = 0;
            // Order states for the platform come from table 1 of the result, shown by its objjc
            // column; SerchOrders later parses the chosen text with substring.
            ClientTrade Client = new ClientTrade();
            StateCombox.DataSource = Client.GetSatteByPlatForm("淘宝").Tables[1];
            StateCombox.DisplayMember = "objjc";
            // Preselects the fourth state, so the state table must hold at least four rows or this
            // assignment throws.
            StateCombox.SelectedIndex = 3;
            // The default start is midnight today; EndTime keeps the designer default.
            string ttt = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            Starttime.Value = Convert.ToDateTime(ttt);



            //加载已经设定过了的表头位置信息
            tool2_gridview_orderslist.LoadConfig();
            // Sorts the shop nodes, which SetShopInfo added in row order.
            TV_ShopInfo.Sort();

            // Hooked here instead of in the designer; the splitter distances are set once the form
            // is visible and has its real size.
            this.Shown += new EventHandler(GetOrder_Shown);

            // Handing this handler to ZendazoDataCheck routes its progress events into
            // SetProgressMsg, so they appear in the log box too.
            DownInfoHandler downInfoHandler = new DownInfoHandler();
            downInfoHandler.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            ZendazoDataCheck.downInfoHandler = downInfoHandler;
        }

        /// <summary>
        /// 根据窗体大小，自适应设置分割容器距离。
        /// </summary>
        private void GetOrder_Shown(object sender, EventArgs e)
        {
            // Adjusts the form's split containers to the size the form has once shown.
            DEF_SplitContainer.SetDistance(this);
        }

        /// <summary>
        /// 单击节点选择与失去选择
        /// </summary>
        private void TV_ShopInfo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Clicking a shop label toggles its check box, so the user does not have to hit the
            // box itself; this in turn raises AfterCheck.
            e.Node.Checked = !e.Node.Checked;
        }

        /// <summary>
        /// 店铺信息treeview节点选择事件
        /// </summary>
        private void TV_ShopInfo_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Allows one checked shop: checking a child unchecks its siblings, and those unchecks
            // raise AfterCheck with Checked false, so the handler does not recurse.
            if (e.Node.Parent != null && e.Node.Checked)
            {
                foreach (TreeNode treeNodeTemp in e.Node.Parent.Nodes)
                {
                    if (e.Node != treeNodeTemp)
                        treeNodeTemp.Checked = false;
                }
            }
        }

        /// <summary>
        /// 右键刷新店铺信息事件
        /// </summary>
        private void contextMenuStrip3_Click(object sender, EventArgs e)
        {
            // Hooked to the whole strip's Click, so the shop list is reloaded off the UI thread
            // without blocking the form; no completion handler is attached.
            BackgroundWorker bgW = new BackgroundWorker();
            bgW.DoWork += new DoWorkEventHandler(worker_DoWork);
            bgW.RunWorkerAsync();
        }

        /// <summary>
        /// 刷新店铺信息
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ClientTrade ClientTrade = new ClientTrade();
            // Runs on the worker thread; SetShopInfo sees InvokeRequired and moves the tree update
            // onto the UI thread.
            SetShopInfo(ClientTrade.GetShopInfo());
        }

        /// <summary>
        /// 右键菜单清空输出日志
        /// </summary>
        private void 清空ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears only the log box; the status line in label1 is left as it is.
            com_richTB_Mess.Text = "";
        }

        /// <summary>
        /// 控制下载订单全选按钮的显示值
        /// </summary>
        private void tool2_toolStripButton_SelectAll_Click(object sender, EventArgs e)
        {
            // The button text is the toggle state: "全选" means the next click ticks every row and
            // "取消" means it clears them.
            try
            {
                // Before any search, or after Serachbtn_Click resets the source, there is nothing
                // to tick, so the text goes back to "全选".
                if (tool2_gridview_orderslist.DataSource == null)
                {
                    MessageBox.Show("未选中任何结果集！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tool2_toolStripButton_SelectAll.Text = "全选";
                    return;
                }

                bool blSelectAll;

                if (tool2_toolStripButton_SelectAll.Text == "全选")
                {
                    blSelectAll = true;
                    tool2_toolStripButton_SelectAll.Text = "取消";
                }
                else
                {
                    blSelectAll = false;
                    tool2_toolStripButton_SelectAll.Text = "全选";
                }
                // Rows are touched only when the first column is the 选择 check-box column; if a
                // user has moved columns, nothing is ticked.
                if (tool2_gridview_orderslist.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < tool2_gridview_orderslist.Rows.Count; i++)
                    {
                        DataGridViewCell cell = tool2_gridview_orderslist.Rows[i].Cells[0];
                        ((DataGridViewCheckBoxCell)cell).Value = blSelectAll;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("数据同步全选事件", "", "全选事件", ex.ToString(), Application.StartupPath, false);
            }
        }


        /// <summary>
        /// 点击查询按钮的点击事件
        /// </summary>
        private void Serachbtn_Click(object sender, EventArgs e)
        {
            // A new search drops the old result, so the select-all toggle goes back to its initial
            // state.
            tool2_toolStripButton_SelectAll.Text = "全选";
            try
            {
                tool2_gridview_orderslist.DataSource = null;
                // Both pickers use the yyyy-MM-dd HH:mm:ss custom format, so their Text parses
                // back to the shown value.
                DateTime EndTImeTemp = Convert.ToDateTime(EndTime.Text);
                DateTime Starttimetemo = Convert.ToDateTime(Starttime.Text);

                //获取数据库服务器时间
                string serverTime = "";
                DateTime dtServerTime;
                ClientTrade client = new ClientTrade();
                // The seven-day window is measured from the database server clock, not the local
                // one; a non-empty client.err means the call failed.
                var resultServerTime = client.GetServersTime();
                string err = client.err;
                if (!string.IsNullOrEmpty(err))
                {
                    SetProgressMsg("订单监控获取服务器时间失败,默认选择当前系统时间");
                    serverTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    // The server time is read from row 0, column 0 of table 1; when that table is
                    // missing or empty the local clock is used, without a log line.
                    if (resultServerTime != null && resultServerTime.Tables[1] != null && resultServerTime.Tables[1].Rows.Count > 0)
                    {
                        serverTime = resultServerTime.Tables[1].Rows[0][0].ToString();
                        SetProgressMsg(string.Format("订单监控当前服务器时间{0}",serverTime));
                    }
                    else
                    {
                        serverTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
                // Lower limit of the allowed window: if the server time is 12:00 today, both
                // bounds must fall after 12:00 seven days earlier and not after 12:00 today.
                dtServerTime = Convert.ToDateTime(serverTime).AddDays(-7);

                // Equal start and end are rejected here with their own message, before the range
                // test.
                if (EndTImeTemp == Starttimetemo)
                {
                    MessageBox.Show("开始日期和结束日期不能相等，请重新设置！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Serachbtn.Enabled = true;
                    return;
                }
                // Passes only when start is within [server−7 days, server], end is within
                // (server−7 days, server] and end is after start; every other case goes to the
                // range message at the bottom.
                if (dtServerTime <= Starttimetemo && Starttimetemo <= Convert.ToDateTime(serverTime) &&
                    EndTImeTemp <= Convert.ToDateTime(serverTime) && EndTImeTemp > dtServerTime && EndTImeTemp > Starttimetemo)
                {

                    TimeSpan ts1 = EndTImeTemp - Starttimetemo;
                    // Rejects any span of seven days or more: exactly seven days gives TotalDays 7
                    // and TotalHours 168, so it fails too, while six days and 23 hours passes.
                    if (ts1.TotalDays > 7 || ts1.TotalDays == 7 && ts1.TotalHours > 0 || ts1.TotalDays == 7 && ts1.TotalMinutes > 0 || ts1.TotalDays == 7 && ts1.TotalMilliseconds > 0 || ts1.TotalDays == 7 && ts1.TotalSeconds > 0)
                    {
                        MessageBox.Show("查询的时间不能超过7天，请重新设置时间！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Serachbtn.Enabled = true;
                        return;
                    }
                    if (ts1.TotalDays == 0 && ts1.TotalHours == 0 && ts1.TotalMinutes == 0 && ts1.TotalSeconds == 0)
                    {
                        MessageBox.Show("结束时间不能小于开始时间，请重新设置时间！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Serachbtn.Enabled = true;
                        return;
                    }

                    //平台串返回
                    string shopInfo;
                    string shopName;
                    // The worker gets the parsed ShopInfo as its argument; SerchOrders still reads
                    // the tree and the pickers again itself.
                    using (BackgroundWorker bg = new BackgroundWorker())
                    {
                        if (!bg.IsBusy)
                        {
                            //获取选中节点的信息。
                            if (!GetShopInfoFromTV(out shopInfo, out shopName))
                            {
                                MessageBox.Show("未选择店铺，不能执行查询功能！", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Serachbtn.Enabled = true;
                                return;
                            }

                            // Parses the 代码 string stored for the checked shop into a ShopInfo
                            // with platform, code, keys and DLL name.
                            ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);
                            bg.DoWork += new DoWorkEventHandler(SerchOrders);
                            bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(SerchOrderEnd);
                            //传递店铺信息串和订单状态
                            bg.RunWorkerAsync(shopinfo);
                            // Both buttons stay off while the search runs; SerchOrderEnd turns
                            // them back on when the worker finishes.
                            tool2_btn_downOrders.Enabled = false;

                            Serachbtn.Enabled = false;
                        }
                    }
                }
                else
                {
                    // Shows the allowed window as the two computed bounds so the user can pick
                    // times inside it.
                    MessageBox.Show(string.Format("请重新设置时间 时间范围（{0}--{1}【7天内】） ", dtServerTime, serverTime), "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Serachbtn.Enabled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any parse or service error re-enables the search button so the form does not
                // stay locked.
                this.Serachbtn.Enabled = true;
                Log.WriteLogs("数据同步平台查询事件", "", "查询事件", ex.ToString(), Application.StartupPath, false);
            }
        }
        /// <summary>
        /// 截取下拉框文本括号中的订单状态值state
        /// </summary>
        private void substring(string s)
        {
            // "全部" means no state filter, so an empty state goes to GetOrders.
            if (s == "全部")
            {
                state = "";
            }
            else
            {
                // Takes the text between the first "(" and the first ")"; for "X(ABC)" the indexes
                // are 1 and 5, so Substring(2, 3) gives "ABC".
                int indexbegin = s.IndexOf("(");
                int indexend = s.IndexOf(")");
                // Text without both brackets gives IndexOf −1 and a negative length, so Substring
                // throws; in SerchOrders that exception is logged by its catch.
                state = s.Substring(indexbegin + 1, (indexend - indexbegin) - 1);
            }
        }

        /// <summary>
        ///简单订单监控订单的查询功能
        /// </summary>
        private void SerchOrders(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker thread; results reach the grid only through
            // SetControlValue and SetProgressMsg, which marshal to the UI thread.
            try
            {
                ClientTrade client = new ClientTrade();
                string shopInfo;
                string shopName;
                if (!GetShopInfoFromTV(out shopInfo, out shopName))
                {
                    MessageBox.Show("未选择店铺，不能执行查询功能！", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Serachbtn.Enabled = true;
                    return;
                }
                ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);

                // Shops with either API key empty are stopped before any platform call.
                if (!CheckRightShopInfo(shopinfo))
                {
                    Serachbtn.Enabled = true;
                    return;
                }

                SetProgressMsg(String.Format("订单监控{0} 开始下载{1}到{2}时间段内{3}上的订单......", shopinfo.Name, Starttime.Text, EndTime.Text, shopinfo.Platform));
                OPOrderMonitor Desunit = new OPOrderMonitor();
                DortaRo.Trade_Result resultprovider = new Trade_Result();
                //获取下拉框被选中的文本
                substring(StateCombox.Text);
                DataSet Ds = Desunit.GetOrders(shopinfo, this.Starttime.Text, this.EndTime.Text, state, out resultprovider);
                // DownInfoHandler.i is reset to 0 on load; if it is 1 after the download, the
                // search stops without showing any result.
                if (DownInfoHandler.i == 1)
                {
                    return;
                }

                // A platform error message ends the search after it is logged.
                if (!string.IsNullOrEmpty(resultprovider.errmsg))
                {
                    SetProgressMsg(resultprovider.errmsg);
                    return;
                }

                if (Ds != null && Ds.Tables.Count > 0)
                {
                    // Counts rows of table 0 whose 订单状态 is WAIT_SELLER_SEND_GOODS using
                    // DataTable.Compute, and logs it next to the total.
                    SetProgressMsg(String.Format("订单监控线上指定时间段内总订单 {0} 个,其中待发货订单为 {1} 个;", Ds.Tables[0].Rows.Count, Ds.Tables[0].Compute("Count([订单状态])", " 订单状态='WAIT_SELLER_SEND_GOODS'")));

                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        // Adds the 选择 column to the platform table before it goes to
                        // SerchMissorders.
                        Ds.Tables[0].Columns.Add("选择", Type.GetType("System.String"));

                        SetProgressMsg(String.Format("订单监控{0} 开始读取{1}到{2}时间段内软件中的订单......", shopinfo.Name, Starttime.Text, EndTime.Text));
                        // Compares the platform orders with the software's records for the same
                        // window; table 1 holds the rows to list and table 2 row 0 holds the
                        // status totals.
                        DataSet resultclient = client.SerchMissorders(Ds, Starttime.Text, EndTime.Text, shopinfo.Platform, shopinfo.Code);
                        string clientres = client.err;
                        if (resultclient != null && string.IsNullOrEmpty(clientres) && resultclient.Tables.Count > 1)
                        {
                            SetProgressMsg(string.Format("订单监控软件总获取 {0}个订单,其中已审核{1}个,已打印{2}个,已验货{3}个,已发货{4}个!;", resultclient.Tables[2].Rows[0]["总数量"], resultclient.Tables[2].Rows[0]["已审核数量"], resultclient.Tables[2].Rows[0]["已打印数量"], resultclient.Tables[2].Rows[0]["已验货数量"], resultclient.Tables[2].Rows[0]["已发货数量"]));
                            if (resultclient.Tables[1].Rows.Count > 0)
                            {
                                SetProgressMsg(string.Format("订单监控共找到 {0} 个记录,已选择 0 个!", resultclient.Tables[1].Rows.Count));
                                // Bound as a DataView, not a DataTable; the import worker depends
                                // on this and refuses to run when the grid source is a DataTable.
                                DataView dv = resultclient.Tables[1].DefaultView;
                                SetControlValue(tool2_gridview_orderslist, dv);
                                Serachbtn.Enabled = true;
                            }
                            else if (resultclient.Tables[1].Rows.Count == 0)
                            {
                                Serachbtn.Enabled = true;
                                SetProgressMsg(string.Format("订单监控共找到 {0} 个记录,已选择 0 个;", resultclient.Tables[1].Rows.Count));
                            }
                            else
                            {
                                Serachbtn.Enabled = true;
                                SetProgressMsg(string.Format("订单监控执行sp_T监控返回异常信息Null，请联系E店宝技术人员进行处理"));
                            }
                        }
                        else
                        {
                            Serachbtn.Enabled = true;
                            SetProgressMsg(String.Format("订单监控执行sp_T监控返回异常信息Null，请联系E店宝技术人员进行处理 异常信息：{0};", clientres));
                        }
                    }
                    else
                    {
                        Serachbtn.Enabled = true;
                        // Only the platform name fills this message; the second argument has no
                        // placeholder.
                        SetProgressMsg(String.Format("订单监控该时间段{0}平台返回0条数据", shopinfo.Platform, shopinfo.DllName));
                    }
                }
                else
                {
                    Serachbtn.Enabled = true;
                    SetProgressMsg(String.Format("订单监控{0}平台返回NULL,请联系E店宝技术人员检查本地{1}DLL文件版本！", shopinfo.Platform, shopinfo.DllName));
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("数据同步平台查询事件", "", "查询事件", ex.ToString(), Application.StartupPath, false);
            }
        }

        /// <summary>
        /// 订单监控订单查询完毕事件
        /// </summary>
        private void SerchOrderEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the UI thread whatever SerchOrders did, so both buttons are always
            // re-enabled here even after an early return.
            SetProgressMsg("订单监控查询订单完成");
            tool2_btn_downOrders.Enabled = true;
            Serachbtn.Enabled = true;
        }

        /// <summary>
        /// 转单按钮点击事件
        /// </summary>
        private void tool2_btn_downOrders_Click(object sender, EventArgs e)
        {
            try
            {
                // Import needs a prior search; Serachbtn_Click sets DataSource to null, so this
                // also catches a search still running.
                if (tool2_gridview_orderslist.DataSource == null)
                {
                    MessageBox.Show("没有结果集,无法订单导入!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bool blIsNeedTransFormOrders = false;

                tool2_btn_downOrders.Enabled = false;
                // Import goes on if at least one row's first cell is "True" or "1"; the menu and
                // button handlers write either bools or the strings "0" and "1".
                if (tool2_gridview_orderslist.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < tool2_gridview_orderslist.Rows.Count; i++)
                    {
                        DataGridViewRow dgr = tool2_gridview_orderslist.Rows[i];
                        object o = ((DataGridViewCheckBoxCell)dgr.Cells[0]).Value;
                        if (o.ToString() == "True" || o.ToString() == "1")
                        {
                            blIsNeedTransFormOrders = true;
                        }
                    }
                }
                if (!blIsNeedTransFormOrders)
                {
                    MessageBox.Show("请选择数据行后再进行操作!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tool2_btn_downOrders.Enabled = true;
                    return;
                }

                // Shop selection and API keys are checked again on the UI thread, because the tree
                // may have changed since the search.
                using (BackgroundWorker bg = new BackgroundWorker())
                {
                    if (!bg.IsBusy)
                    {
                        string shopInfo;
                        string shopName;
                        if (!GetShopInfoFromTV(out shopInfo, out shopName))
                        {
                            tool2_btn_downOrders.Enabled = true;
                            return;
                        }
                        ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);

                        if (!CheckRightShopInfo(shopinfo)) { tool2_btn_downOrders.Enabled = true; return; }

                        SetProgressMsg("订单监控订单导入开始...");
                        bg.DoWork += new DoWorkEventHandler(tool2_bgWorder_downorders_DoWork);
                        bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool1_bgWorder_SearchTrade_RunWorkerCompleted);
                        // The ShopInfo goes to the worker as its argument; the import button stays
                        // off until tool1_bgWorder_SearchTrade_RunWorkerCompleted runs.
                        bg.RunWorkerAsync(shopinfo);
                        tool2_btn_downOrders.Enabled = false;
                    }
                    else
                    {
                        SetProgressMsg("订单监控订单导入任务正在执行中,请稍等...");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("数据同步平台导入", "", "订单导入", ex.ToString(), Application.StartupPath, false);
                tool2_btn_downOrders.Enabled = true;
            }
        }

        /// <summary>
        /// 订单监控下载订单
        /// </summary>
        private void tool2_bgWorder_downorders_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ClientTrade client = new ClientTrade();
                OPOrderMonitor optr = new OPOrderMonitor();
                // Routes the importer's own progress events into the form's log.
                optr.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
                ShopInfo shopinfo = (ShopInfo)e.Argument;
                if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
                {
                        SetProgressMsg("订单监控授权码为空,请检查API信息!");
                        return;
                }
                // Only a DataView source, as set by SerchOrders, is used; a plain DataTable source
                // stops the import with a hint to search first.
                if (tool2_gridview_orderslist.DataSource.GetType() == typeof(DataTable))
                {
                    SetProgressMsg("订单监控请查询订单，再进行下一步操作");
                    return;
                }
                // The grid's DataView wraps the table the check boxes write to.
                DataTable dt = ((DataView)tool2_gridview_orderslist.DataSource).Table;
                // On the UI thread, which paints the grid from this table.
                this.Invoke(new MethodInvoker(dt.AcceptChanges));

                //获取筛选后的datatable
                DataTable dtChecked = new DataTable();
                // A fresh DataView over the same table keeps only rows whose 选择 equals '1';
                // ToTable copies them so paging and column updates do not touch the grid.
                DataView dv = new DataView();
                dv.Table = dt;
                dv.RowFilter = "选择 = '1'";
                dtChecked = dv.ToTable();

                DataSet rkesult = new DataSet();

                // One ID for the whole import; every page goes to OrdersMonitorsInsert and
                // TradeWrite with the same value.
                string gid = Md5.getGUID();
                int DataRow = dtChecked.Rows.Count;
                BaseClass.UpdataDataTableCol(dtChecked);

                int Size = 1;
                //每次取订单数大于1000时
                if (DataRow > 1000)
                {
                    // One more page than whole thousands: 2500 rows give Size 3 (1000, 1000, 500);
                    // with exactly 2000 rows Size is also 3, and the third page comes back empty.
                    Size = DataRow / 1000 + 1;
                    for (int i = 1; i <= Size; i++)
                    {
                        //分割datatable
                        DataTable dtNew = GetPagedTable(dtChecked, i, 1000);
                        SetProgressMsg(String.Format("订单监控开始下载第{0}页订单,共{1}条,请等待......", i, dtNew.Rows.Count));
                        // Each page is first loaded by the importer, then TradeWrite writes it to
                        // the database only if table 1 of the result has rows.
                        rkesult = optr.OrdersMonitorsInsert(shopinfo, gid, dtNew);
                        if (rkesult != null && rkesult.Tables.Count > 1)
                        {
                            if (rkesult.Tables[1].Rows.Count == 0)
                            {
                                SetProgressMsg(string.Format("订单监控{0}平台返回空数据,请检查本地{1}DLL文件版本,或联系E店宝技术人员！", shopinfo.Platform, shopinfo.DllName));
                            }
                            else
                            {
                                SetProgressMsg(String.Format("订单监控开始导入第{0}页订单,共{1}条,请等待......", i, dtNew.Rows.Count));
                                rkesult = client.TradeWrite(rkesult, shopinfo.Platform, shopinfo.Code, gid);
                                if (!string.IsNullOrEmpty(client.err))
                                {
                                    SetProgressMsg(String.Format("订单监控执行临时表写中专表报异常，异常信息：{0}，请联系E店宝技术检查服务器该脚本", client.err));
                                }
                                else
                                {
                                    if (rkesult != null && rkesult.Tables.Count > 1)
                                    {
                                        // In the paged branch only the first row of table 1 is
                                        // logged per page.
                                        SetProgressMsg("订单监控"+rkesult.Tables[1].Rows[0][0].ToString());
                                    }
                                }
                            }
                        }
                        if (rkesult == null)
                        {
                            SetProgressMsg(String.Format("订单监控{0}平台返回NULL,请联系E店宝技术人员检查本地{1}DLL文件版本！", shopinfo.Platform, shopinfo.DllName));
                        }

                    }
                }
                else//每次取订单数不超过1000时
                {
                    // At 1000 rows or fewer the whole filtered table goes in one call.
                    rkesult = optr.OrdersMonitorsInsert(shopinfo, gid, dtChecked);
                    if (rkesult != null && rkesult.Tables.Count > 1)
                    {
                        if (rkesult.Tables[1].Rows.Count == 0)
                        {
                            SetProgressMsg(string.Format("订单监控{0}平台返回空数据,请检查本地{1}DLL文件版本,或联系E店宝技术人员！", shopinfo.Platform, shopinfo.DllName));
                        }
                        else
                        {
                            SetProgressMsg("订单监控正在将数据导入到数据库，请稍等...");
                            rkesult = client.TradeWrite(rkesult, shopinfo.Platform, shopinfo.Code, gid);
                            if (!string.IsNullOrEmpty(client.err))
                            {
                                SetProgressMsg(string.Format("订单监控执行临时表写中专表报异常，异常信息：{0}，请联系E店宝技术检查服务器该脚本", client.err));
                            }
                            else
                            {
                                if (rkesult != null && rkesult.Tables.Count > 1)
                                {
                                    // Every table after index 0 carries a message in row 0, column
                                    // 0, and each one is logged.
                                    for (int i = 1; i < rkesult.Tables.Count; i++)
                                    {
                                        SetProgressMsg("订单监控" + rkesult.Tables[i].Rows[0][0].ToString());
                                    }
                                }
                            }
                        }
                    }
                    if (rkesult == null)
                    {
                        SetProgressMsg(string.Format("订单监控{0}平台返回NULL,请联系E店宝技术人员检,查本地{1}DLL文件版本！", shopinfo.Platform, shopinfo.DllName));
                    }
                }
            }
            catch (Exception exp)
            {
                Log.WriteLogs("数据同步平台导入", "", "订单导入", exp.ToString(), Application.StartupPath, false);
                // Re-enables the button on failure; the completed handler also does this when the
                // worker ends.
                tool2_btn_downOrders.Enabled = true;
            }
        }

        /// <summary>
        /// 业务操作参数--下载完成
        /// </summary>
        private void tool1_bgWorder_SearchTrade_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised once the import worker finishes, whether it imported, stopped early or logged
            // an exception.
            SetProgressMsg("订单监控订单导入完成");
            tool2_btn_downOrders.Enabled = true;
        }

        /// <summary>
        /// 分割datatable
        /// </summary>
        /// <param name="dt">原datatable</param>
        /// <param name="PageIndex">需要datatable分割次数</param>
        /// <param name="PageSize">分割一次的行数</param>
        /// <returns>返回分割后的datatable</returns>
        public static DataTable GetPagedTable(DataTable dt, int PageIndex, int PageSize)
        {
            

            // Copy then Clear keeps the columns and constraints of dt with no rows, so every page
            // has the same schema as the source.
            DataTable newdt = dt.Copy();
            newdt.Clear();//copy dt的框架

            try
            {
                // Pages start at 1: with PageSize 1000, page 3 covers rows 2000 to 2999, and the
                // end is cut to the row count.
                int rowbegin = (PageIndex - 1) * PageSize;
                int rowend = PageIndex * PageSize;

                // Page 0 returns the source table itself, not a copy.
                if (PageIndex == 0)
                    return dt;

            // A page starting past the last row comes back as the empty clone; for 2000 rows, page
            // 3 starts at 2000 and is empty.
            if (rowbegin >= dt.Rows.Count)
                return newdt;

            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;
            // Rows are copied column by column by name, so the new rows belong to newdt and not to
            // dt.
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("数据同步平台导入", "", "订单导入", ex.ToString(), Application.StartupPath, false);
            }
            return newdt;
        }

        /// <summary>
        /// 设置进度信息字符
        /// </summary>
        private void SetProgressMsg(string msg)
        {
            try
            {
                // Workers and event handlers from other threads reach here; the call is repeated
                // on the UI thread through the same delegate type used for onProgressMsg.
                if (this.InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg del = new DownInfoHandler.ProgressMsg(SetProgressMsg);
                    this.Invoke(del, new object[] { msg });
                }
                else
                {
                    try
                    {
                        // Messages containing "正在执行" or "执行完成" replace the status label instead of
                        // going into the log.
                        if (msg.Contains("正在执行") || msg.Contains("执行完成"))
                        {
                            label1.Text = msg;
                        }
                        else
                        {
                            // Only messages carrying the "订单监控" marker reach the log; the marker
                            // is removed, so "订单监控订单导入完成" appears as the time stamp followed by
                            // "订单导入完成", and anything else is dropped.
                            if (msg.Contains("订单监控"))
                            {
                                msg = msg.Replace("订单监控", "");
                                // New lines go on top, so the latest message is shown first.
                                com_richTB_Mess.Text = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + msg + "\r\n" + com_richTB_Mess.Text;
                            }

                        }

                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// TreeView字段 判定其选择了的节点信息是否有效。
        /// </summary>
        private bool CheckRightShopInfo(ShopInfo shopinfo)
        {
            // Both API keys must be non-empty; on failure the search button is re-enabled here, so
            // callers on the import path still need to re-enable their own button.
            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {
                MessageBox.Show("授权码为空,请正确填写API信息！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Serachbtn.Enabled = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// TreeView--从选中的平台店铺获取其简要信息
        /// </summary>
        private bool GetShopInfoFromTV(out string shopInfo, out string shopName)
        {
            // Both outputs start empty so every return path leaves them set.
            shopInfo = "";
            shopName = "";
            try
            {
                TreeNode treeNodeShop = null;
                // Only the children of the root node are scanned, and the first checked one wins.
                if (!(TV_ShopInfo.Nodes.Count <= 0))
                {
                    foreach (TreeNode treeNodeTemp in TV_ShopInfo.Nodes[0].Nodes)
                    {
                        if (treeNodeTemp.Checked)
                        {
                            treeNodeShop = treeNodeTemp;
                            // The "代码" column of the shop's row is the string later parsed by
                            // BaseClass.ShopInfoParse; if the ID is missing it comes back empty.
                            shopInfo = GetShopInfoByShopId(treeNodeShop.Name, "代码");
                            shopName = treeNodeShop.Text;

                            // The combined tag is tested first so that a shop missing both
                            // defaults gets its own message, not the single-warehouse one.
                            if (treeNodeTemp.Text.Contains("[默认库房错误][默认快递错误]"))
                            {
                                MessageBox.Show("抱歉！您未对店铺进行默认库房默认快递设置，无法进行查询！", "信息提示");
                                // The rejected shop is unchecked, so the next try needs a fresh
                                // selection.
                                treeNodeTemp.Checked = false;
                                return false;
                            }
                            if (treeNodeTemp.Text.Contains("默认库房错误"))
                            {
                                MessageBox.Show("抱歉！您未选中默认库房，无法进行查询！", "信息提示");
                                treeNodeTemp.Checked = false;
                                return false;
                            }
                            else if (treeNodeTemp.Text.Contains("默认快递错误"))
                            {
                                MessageBox.Show("抱歉！您未选中默认快递，无法进行查询！", "信息提示");
                                treeNodeTemp.Checked = false;
                                return false;
                            }
                            break;
                        }
                    }
                }
                // False when no shop is checked; callers treat this as "no shop selected".
                if (treeNodeShop == null)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 设置控件内容
        /// </summary>
        private void SetControlValue(Control c, object obj)
        {
            // SerchOrders calls this from its worker thread, so binding is repeated on the UI
            // thread.
            if (this.InvokeRequired)
            {
                SetControlValueEventHandler setControlValue = new SetControlValueEventHandler(SetControlValue);
                this.Invoke(setControlValue, new object[] { c, obj });
            }
            else
            {
                try
                {
                    // The type test is exact: DEF_DataGridView is not caught by the DataGridView
                    // branch, so it has its own; any other control type is ignored.
                    if (c.GetType() == typeof(TextBox))
                    {
                        ((TextBox)c).Text = obj.ToString();
                    }
                    else if (c.GetType() == typeof(DataGridView))
                    {
                        ((DataGridView)c).DataSource = obj;
                    }
                    else if (c.GetType() == typeof(DEF_Control.DEF_DataGridView))
                    {
                        ((DEF_DataGridView)c).DataSource = obj;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Ticks the rows the user has highlighted and unticks all others in the grid set by
        /// MouseDown.
        /// </summary>
        private void 选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //获取右击选中的单元格
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dgr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dgr.Cells[0]).Value = dgr.Selected;
                    }
                }
            }
        }

        /// <summary>
        /// MouseDown, right click included, runs before the context menu opens, so the menu
        /// handlers act on the grid that was clicked.
        /// </summary>
        private void tool2_gridview_orderslist_MouseDown(object sender, MouseEventArgs e)
        {
            selectdgv = (DataGridView)sender;
        }

        /// <summary>
        /// Ticks every row of the grid set by MouseDown when its first column is 选择.
        /// </summary>
        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dgr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dgr.Cells[0]).Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Flips each row between the strings "1" and "0"; an empty value counts as "0", and values
        /// such as "True" match neither, so they are written back as they were.
        /// </summary>
        private void 反选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dgr = selectdgv.Rows[i];
                        string s = ((DataGridViewCheckBoxCell)dgr.Cells[0]).Value.ToString();
                        if (s == "") s = "0";
                        if (s == "1")
                        {
                            s = "0";
                        }
                        else if (s == "0")
                        {
                            s = "1";
                        }
                        ((DataGridViewCheckBoxCell)dgr.Cells[0]).Value = s;
                        // Resets the toolbar toggle so its next click ticks all rows again.
                        tool2_toolStripButton_SelectAll.Text = "全选";
                    }
                }
            }
        }

        /// <summary>
        /// Unticks every row of the grid set by MouseDown when its first column is 选择.
        /// </summary>
        private void 取消选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dgr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dgr.Cells[0]).Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// 回车查询
        /// </summary>
        private void OrderMonitor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // With KeyPreview on, the form sees Enter from any child control and runs the same
            // path as the search button.
            if (e.KeyChar == '\r')
            {
                Serachbtn_Click(sender, e);
            }
        }
    }
}
