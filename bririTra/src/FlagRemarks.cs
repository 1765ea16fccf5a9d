/*
 * Shows a tree of shops with checkboxes, loads the order remarks of the one checked shop into a
 * grid, and sends the ticked rows to BLL.FlagRemarks to update remarks and flags, writing progress
 * to a log box. The shop table arrives through SetShopInfo, from the constructor or from a
 * background refresh, and is kept in dt_ShopInfo for lookups by shop id. Checking a shop node
 * unchecks its siblings and calls OrderFlagRemarkLock, which loads remarks on a BackgroundWorker.
 * Sending takes a server-side lock through eShop first and then runs the update on another worker.
 * Worker threads reach controls through Invoke wrappers such as SetControlValue and
 * SetProgressMsg, while selectInfo and selectdgv carry the current shop and the grid last clicked
 * between handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WFPPublic;
using wfp.classlibrary;
using wfp.Controls;
using wfp.Win32Api;
using wfp.classlibrary.DEF_BaseClass;
using BS = bririTra.BLL;

namespace bririTra
{
    /// <summary>
    /// The form holds one checked shop at a time; every data operation looks up that shop through
    /// GetShopInfoFromTV.
    /// </summary>
    public class FlagRemarks : Form
    {

        /// <summary>
        /// Written only by RequestStop; volatile so that a value written on one thread is seen by a
        /// reader on another.
        /// </summary>
        volatile bool _shouldStop;

        /// <summary>
        /// Used by tool2_btn_Send_Click to take the server-side run lock before a flag update
        /// starts.
        /// </summary>
        private BS.OPExecShop eShop = new BS.OPExecShop();
        /// <summary>
        /// The configured database name without its last character; it is passed with each lock
        /// request so the lock is scoped to that database.
        /// </summary>
        string dbName = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);

        /// <summary>
        /// Table 1 of the last DataSet that SetShopInfo accepted; it stays null until then, so
        /// GetShopInfoByShopId returns "" for every lookup.
        /// </summary>
        private DataTable dt_ShopInfo = null;
        /// <summary>
        /// Shop id (the node Name) of the current shop, set when the saved shop name matches in
        /// SetShopInfo and on every check in tv_AfterCheck.
        /// </summary>
        string selectInfo = "";

        /// <summary>
        /// The grid that last received a mouse-down; the four context-menu handlers act on it and
        /// it is null until the first mouse-down.
        /// </summary>
        DataGridView selectdgv;

        /// <summary>
        /// Signature SetControlValue uses to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void SetControlValueEventHandler(Control c, object obj);

        /// <summary>
        /// Builds the controls only; the public constructor chains here and then fills the tree.
        /// </summary>
        private FlagRemarks()
        {
            InitializeComponent();
            // Turns off the WinForms check that throws when a control is touched from a thread
            // other than the one that created it; GetFlagRemark_DoWork sets a toolbar button's
            // text and the update worker reads the grid's DataSource directly from worker threads.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Owns the three context menus and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;


        /// <summary>
        /// ReadSelectedInfo runs before SetShopInfo, which compares each shop name with
        /// ShopInfo_TV.selectShopInfo. The check and select handlers are attached only afterwards,
        /// so checking the saved shop during this first fill does not raise tv_AfterCheck;
        /// SetShopInfo loads that shop's remarks itself.
        /// </summary>
        public FlagRemarks(DataSet ds)
            : this()
        {
            ShopInfo_TV.ReadSelectedInfo();
            SetShopInfo(ds);
            ShopInfo_TV.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
            ShopInfo_TV.AfterCheck += new TreeViewEventHandler(tv_AfterCheck);

        }

        public void RequestStop()
        {
            _shouldStop = true;
        }

        #region

        /// <summary>
        /// Signature SetShopInfo uses to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void SetShopInfoEventHandler(DataSet ds);


        /// <summary>
        /// Merges the shop table into the tree in place. Example: children A and B exist and table
        /// 1 holds B and C; B gets its new name, C is added and A is removed. A null DataSet, or
        /// one with fewer than two tables, removes every shop node.
        /// </summary>
        private void SetShopInfo(DataSet ds)
        {
            if (this.InvokeRequired)
            {
                SetShopInfoEventHandler callback = new SetShopInfoEventHandler(SetShopInfo);
                // Invoke is synchronous, so a calling worker waits until the tree is updated.
                this.Invoke(callback, ds);
            }
            else
            {
                TreeView tv_sender = ShopInfo_TV;
                TreeNode tn_shopinfo = new TreeNode();
                // The root node is created only on the first fill; later refreshes reuse it, so
                // node check states persist across refreshes.
                if (tv_sender.Nodes.Count == 0)
                {
                    tn_shopinfo = new TreeNode("店铺信息");
                    tn_shopinfo.Name = "店铺信息";
                    tv_sender.Nodes.Add(tn_shopinfo);
                }
                else
                {
                    tn_shopinfo = tv_sender.Nodes[0];
                }

                if (ds != null && ds.Tables.Count > 1)
                {
                    // Columns 店铺编号 (id, used as node key) and 平台店铺名称 (display text) are read from
                    // every row.
                    dt_ShopInfo = ds.Tables[1];
                    foreach (DataRow dr in dt_ShopInfo.Rows)
                    {
                        string shopID = dr["店铺编号"].ToString();
                        string shopName = dr["平台店铺名称"].ToString();
                        if (tn_shopinfo.Nodes.ContainsKey(shopID))
                        {
                            tn_shopinfo.Nodes[shopID].Text = shopName;
                        }
                        else
                        {
                            TreeNode tn = new TreeNode();
                            tn.Name = shopID;
                            tn.Text = shopName;

                            tn_shopinfo.Nodes.Add(tn);
                        }
                        // The match is on display name; if two shops share the saved name, the
                        // later row's id wins because the loop does not stop.
                        if (shopName == ShopInfo_TV.selectShopInfo)
                        {
                            selectInfo = shopID;
                        }
                    }

                    // Stale nodes are collected first and removed afterwards, because removing
                    // inside the foreach would change the collection being enumerated.
                    Dictionary<string, string> deletelist = new Dictionary<string, string>();
                    foreach (TreeNode treenode in tn_shopinfo.Nodes)
                    {
                        // A node whose id no longer has a row in the new table yields "" here and
                        // is marked for removal.
                        if (String.IsNullOrEmpty(GetShopInfoByShopId(treenode.Name, "店铺编号")))
                        {
                            deletelist.Add(treenode.Name, "");
                        }
                    }
                    foreach (KeyValuePair<string, string> key in deletelist)
                    {
                        tn_shopinfo.Nodes.RemoveByKey(key.Key);
                    }
                    if (!string.IsNullOrEmpty(selectInfo))
                    {
                        string si, sn, sid;
                        // The saved shop is checked only when no shop is already checked, so a
                        // refresh keeps the user's current choice; the load then uses whichever
                        // node is checked.
                        if (!GetShopInfoFromTV(out si, out sn, out sid)) tn_shopinfo.Nodes[selectInfo].Checked = true;
                        OrderFlagRemarkLock(selectInfo);
                       
                    }
                }
                else
                {
                    tn_shopinfo.Nodes.Clear();
                }
                // Check boxes are enabled after the nodes are filled, and every node is expanded
                // so the shops are visible.
                tv_sender.ExpandAll();
                tv_sender.CheckBoxes = true;
            }
        }

        /// <summary>
        /// 店铺树形菜单节点勾选触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // 保证只能选择一个节点
            if (e.Node.Parent != null && e.Node.Checked)
            {
                // Keeps one shop checked: each sibling is unchecked, which raises AfterCheck again
                // with Checked false and so returns at the guard. Root checks are ignored because
                // the root has no parent.
                foreach (TreeNode item in e.Node.Parent.Nodes)
                {
                    if (e.Node != item)
                        item.Checked = false;
                    else
                    {
                        // By the time the loop reaches the checked node, every earlier sibling has
                        // been unchecked, so GetShopInfoFromTV, which returns the first checked
                        // child, returns this node even if a later sibling is still checked.
                        String shopInfo = "";
                        String shopName = "";
                        String shopId = ""; ;
                        GetShopInfoFromTV(out shopInfo, out shopName, out shopId);
                        selectInfo = shopId;
                        OrderFlagRemarkLock(shopId);
                        
                    }
                }
            }
        }

        /// <summary>
        /// Clicking a node's label toggles its check box, so selecting a shop also checks it and
        /// starts a load through tv_AfterCheck.
        /// </summary>
        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            e.Node.Checked = !e.Node.Checked;
        }

        #endregion

        /// <summary>
        /// Acts on the shop returned by GetShopInfoFromTV, not on the argument. Each call starts a
        /// new worker, so overlapping loads can run, and whichever calls SetControlValue last sets
        /// the grid.
        /// </summary>
        private void OrderFlagRemarkLock(string ShopId)
        {
            string shopInfo, shopName, shopId;

            bool Validat = GetShopInfoFromTV(out shopInfo, out shopName, out shopId);
            if (!Validat)
            {
                MessageBox.Show("未选择店铺，无法读取产品数据！", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // shopInfo here is the shop row's 代码 column, which ShopInfoParse turns into platform,
            // code and the two keys.
            BS.ShopInfo siparse = BS.BaseClass.ShopInfoParse(shopInfo);
            if (!CheckRightShopInfo(siparse))
                return;
            BackgroundWorker bgworder = new BackgroundWorker();
            bgworder.DoWork += new DoWorkEventHandler(GetFlagRemark_DoWork);
            bgworder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetFlagRemark_RunWorkerCompleted);
            bgworder.RunWorkerAsync(siparse);

        }

        private void GetFlagRemark_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on a pool thread: fetches remarks for the shop's platform and code, binds table 1,
        /// and logs any error text the data layer left in err.
        /// </summary>
        private void GetFlagRemark_DoWork(object sender, DoWorkEventArgs e)
        {
            BS.ShopInfo siparse = ((BS.ShopInfo)e.Argument);
            DAL.ClientRemark dalClientTrade = new bririTra.DAL.ClientRemark();
            DataSet ds = dalClientTrade.GetOrderRemark(siparse.Platform, siparse.Code);
            if (ds != null)
            {
                if (ds.Tables.Count > 1)
                {
                    // The DefaultView, a DataView, is bound rather than the table; the update
                    // worker reads a DataTable source as "not queried yet" and casts any other
                    // source to DataView.
                    SetControlValue(tool5_gridview_remakslist, ds.Tables[1].DefaultView);
                }
            }
            if (!string.IsNullOrEmpty(dalClientTrade.err))
                SetProgressMsg(dalClientTrade.err);
            // Resets the toggle so the next click of the select-all button ticks every row of the
            // newly loaded grid.
            tool2_toolStripButton_SelectAll.Text = "全选";
        }

        /// <summary>
        /// Marshals to the UI thread, then assigns by exact runtime type; subclasses are not
        /// matched, which is why DEF_DataGridView, the type of the remarks grid, has its own
        /// branch. Other control types and any exception in the assignment are ignored.
        /// </summary>
        void SetControlValue(Control c, object obj)
        {
            if (this.InvokeRequired)
            {
                SetControlValueEventHandler callback = new SetControlValueEventHandler(SetControlValue);
                this.Invoke(callback, c, obj);
            }
            else
            {
                try
                {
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
                        ((DEF_Control.DEF_DataGridView)c).DataSource = obj;
                    }
                }
                catch
                {
                }
            }
        }

        private void tool5_gridview_remarkslist_MouseDown(object sender, MouseEventArgs e)
        {
            // Records which grid the context-menu commands should act on.
            selectdgv = (DataGridView)sender;
        }

        private void 清空ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Empties the progress log.
            com_richTB_Mess.Text = "";
        }

        /// <summary>
        /// Returns true with the first checked child of the first root node. shopInfo is that
        /// shop's 代码 value, which is "" if dt_ShopInfo has no row for the id. Returns false with
        /// three empty strings when no child is checked or a lookup throws.
        /// </summary>
        private bool GetShopInfoFromTV(out string shopInfo, out string shopName, out string shopId)
        {
            shopInfo = "";
            shopName = "";
            shopId = "";
            try
            {
                TreeNode tn = null;
                if (ShopInfo_TV.Nodes.Count > 0)
                {
                    foreach (TreeNode node in ShopInfo_TV.Nodes[0].Nodes)
                    {
                        if (node.Checked)
                        {
                            tn = node;
                            shopInfo = GetShopInfoByShopId(tn.Name, "代码");
                            shopName = tn.Text;
                            shopId = tn.Name;
                            break;
                        }
                    }
                }

                if (tn == null)
                    return false;
                else return true;
            }
            catch
            {
                return false;
            }
        }

        private string GetShopInfoByShopId(string shopId, string getColumn)
        {
            if (dt_ShopInfo != null)
            {
                // Single quotes are doubled for the Select filter; id O'B becomes 店铺编号='O''B'. A
                // null id searches for "".
                DataRow[] drow = dt_ShopInfo.Select(string.Format("店铺编号='{0}'", (shopId ?? "").Replace("'", "''")));
                if (drow != null && drow.Length > 0)
                {
                    // Returns the first matching row's value as text; a column name missing from
                    // the table throws, and the exception reaches the caller.
                    return drow[0][getColumn].ToString();
                }
            }
            return "";
        }

        private bool CheckRightShopInfo(bririTra.BLL.ShopInfo shopinfo)
        {
            // Both keys must be non-empty; otherwise a warning box is shown and the caller stops.
            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {

                MessageBox.Show("授权码为空!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marshals through the DownInfoHandler.ProgressMsg signature, then prepends the message
        /// with a [yyyy-MM-dd HH:mm:ss] stamp and a line break, so the newest entry is on top.
        /// </summary>
        private void SetProgressMsg(string msg)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg callback = new DownInfoHandler.ProgressMsg(SetProgressMsg);
                    this.Invoke(callback, msg);
                }
                else
                {
                    try
                    {
                        // Messages containing 单据状态 or 下载订单 are dropped and never appear in the
                        // log.
                        if (msg.Contains("单据状态") || msg.Contains("下载订单"))
                        {
                            msg = "";
                        }
                        else
                        {
                            // Any exception while logging is swallowed, so a logging failure never
                            // reaches a worker that called here.
                            com_richTB_Mess.Text = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + msg + "\r\n" + com_richTB_Mess.Text;
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }

        private void FlagRemarks_Shown(object sender, EventArgs e)
        {
            DEF_Control.DEF_SplitContainer.SetDistance(this);
        }
        /// <summary>
        /// Reloads the shop list on a worker; SetShopInfo marshals the result back to the UI
        /// thread.
        /// </summary>
        private void 刷新店铺信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackgroundWorker bgworder = new BackgroundWorker();
            bgworder.DoWork += new DoWorkEventHandler(worker_DoWork);
            bgworder.RunWorkerAsync();
        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DAL.ClientTrade dalClientTrade = new bririTra.DAL.ClientTrade();
            SetShopInfo(dalClientTrade.GetShopInfo());
        }

        /// <summary>
        /// The button text is the toggle state. Text 全选 means the click ticks every row and sets
        /// the text to 取消; text 取消 unticks every row and sets it back to 全选. With no data bound, it
        /// warns and resets the text.
        /// </summary>
        private void tool2_toolStripButton_SelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                bool defaultValue = false;
                if (tool5_gridview_remakslist.DataSource != null)
                {
                    if (tool2_toolStripButton_SelectAll.Text == "全选")
                    {
                        defaultValue = true;
                        tool2_toolStripButton_SelectAll.Text = "取消";
                    }
                    else
                    {
                        defaultValue = false;
                        tool2_toolStripButton_SelectAll.Text = "全选";
                    }
                }
                else
                {
                    MessageBox.Show("未选中任何结果集！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tool2_toolStripButton_SelectAll.Text = "全选";
                    return;
                }

                // Cells are cast to check-box cells only when column 0 is the 选择 column;
                // exceptions in the loop are swallowed.
                if (tool5_gridview_remakslist.Columns[0].HeaderText == "选择")//列标头是复选框
                {
                    for (int i = 0; i < tool5_gridview_remakslist.Rows.Count; i++)
                    {
                        DataGridViewCell dc = tool5_gridview_remakslist.Rows[i].Cells[0];

                        ((DataGridViewCheckBoxCell)dc).Value = defaultValue;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Ticks exactly the highlighted rows: with rows 1 and 3 of 4 highlighted, rows 1 and 3
        /// become ticked and rows 2 and 4 unticked.
        /// </summary>
        private void 选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dc = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dc.Cells[0]).Value = dc.Selected;
                    }
                }
            }
        }

        /// <summary>
        /// Ticks every row of the grid last clicked.
        /// </summary>
        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dc = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dc.Cells[0]).Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Inverts each tick; a DBNull cell prints as "", which is read as False and so becomes
        /// ticked.
        /// </summary>
        private void 反选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dc = selectdgv.Rows[i];
                        string value = ((DataGridViewCheckBoxCell)dc.Cells[0]).Value.ToString();
                        if (value == "") value = "False";
                        ((DataGridViewCheckBoxCell)dc.Cells[0]).Value = !Convert.ToBoolean(value);
                    }
                }
            }
        }

        /// <summary>
        /// Unticks every row of the grid last clicked.
        /// </summary>
        private void 取消选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dc = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dc.Cells[0]).Value = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets a shop node's check from another thread via the BLL FlagRemarks delegate. An
        /// unknown id makes the node lookup fail and the exception is swallowed. Checking a node
        /// here raises tv_AfterCheck, which unchecks the other shops and reloads remarks.
        /// </summary>
        void delivery_OnSetTreeView(string shopId, bool isExecu)
        {
            if (this.InvokeRequired)
            {

                BS.FlagRemarks.SetTreeViewEventHandler callback = new BS.FlagRemarks.SetTreeViewEventHandler(delivery_OnSetTreeView);
                this.Invoke(callback, shopId, isExecu);

            }
            else
            {
                try
                {
                    ShopInfo_TV.Nodes[0].Nodes[shopId].Checked = isExecu;
                }
                catch { }
            }
        }

        #region 发货备注、计数器管理

        /// <summary>
        /// Needs a bound grid with at least one ticked row, a checked shop with both keys, and the
        /// server lock, before the update worker starts.
        /// </summary>
        private void tool2_btn_Send_Click(object sender, EventArgs e)
        {
            if (tool5_gridview_remakslist.DataSource==null)
            {
                MessageBox.Show("没有结果集,无法查询!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else 
            {
                bool gridchecked = false;
                if (tool5_gridview_remakslist.Columns[0].HeaderText=="选择")
                {
                    for (int i = 0; i < tool5_gridview_remakslist.Rows.Count; i++)
                    {
                        DataGridViewRow dc = tool5_gridview_remakslist.Rows[i];
                        // A ticked bool prints as True, so this text compare detects ticks.
                        if (((DataGridViewCheckBoxCell)dc.Cells[0]).Value.ToString() == "True")
                        {
                            gridchecked = true;
                        }
                    }
                }
                if (!gridchecked)
                {
                    MessageBox.Show("请选择数据行后再进行操作!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string FlagShopId, shopName, shopPlatform;
                    using (BackgroundWorker bgworder = new BackgroundWorker())
                    {
                        if (!bgworder.IsBusy)
                        {

                            // The first out value is the shop's 代码 column, which ShopInfoParse
                            // reads; the third holds the node's shop id despite its local name.
                            bool _VaildShopInfo = GetShopInfoFromTV(out FlagShopId, out shopName, out shopPlatform);
                            if (!_VaildShopInfo)
                            {
                                return;
                            }

                            BS.ShopInfo siParse = BS.BaseClass.ShopInfoParse(FlagShopId);
                            if (!CheckRightShopInfo(siParse))
                                return;

                            SetProgressMsg("更新插旗备注开始...");

                            #region 加锁，防止订单、计数器、产品同步同时操作
                            // The request is keyed by operation name 订单插旗, database and shop code;
                            // false means another run holds it, and this send stops.
                            bool isGetOrder = eShop.GetExecShopList("订单插旗", dbName, siParse.Code);
                            if (!isGetOrder)
                            {
                                SetProgressMsg("服务器端正在执行订单插旗,数据同平台不能开启!");
                                bgworder.WorkerSupportsCancellation = true;
                                bgworder.CancelAsync();
                                return;
                            }
                            #endregion

                            bgworder.DoWork += new DoWorkEventHandler(tool2_bgWorder_updateRemark_DoWork);
                            bgworder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_updateRemark_RunWorkerCompleted);
                            bgworder.RunWorkerAsync(siParse);
                            // The button stays disabled until the completed handler re-enables it,
                            // so a second click cannot start an overlapping update.
                            tool2_btn_Send.Enabled = false;
                        }
                        else {
                            SetProgressMsg("更新插旗备注任务正在执行中,请稍等...");
                        }
                    
                    }
                
                }
            
            
            
            }
        
             
            
        }

       
        /// <summary>
        /// Raised on the UI thread because the worker was started from a click handler; a DoWork
        /// exception arrives in e.Error and is logged, and the button is re-enabled either way.
        /// </summary>
        private void tool2_bgWorder_updateRemark_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("更新插旗备注完成");
            }
            tool2_btn_Send.Enabled = true;
        
        }

        /// <summary>
        /// Forwards the BLL's progress events to the log, re-checks the keys, accepts the grid
        /// edits and passes the bound table to UpdateRemarks.
        /// </summary>
        private void tool2_bgWorder_updateRemark_DoWork(object sender, DoWorkEventArgs e)
        {

            DAL.ClientRemark _dal = new DAL.ClientRemark();
            bririTra.BLL.FlagRemarks flagRemarks = new bririTra.BLL.FlagRemarks();
            flagRemarks.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            BS.ShopInfo siParse = (BS.ShopInfo)e.Argument;
            if (string.IsNullOrEmpty(siParse.Key1) || string.IsNullOrEmpty(siParse.Key2))
            {
                SetProgressMsg("授权码为空!");
            }
            else
            {
                // A bare DataTable source means no remark query has bound a DataView yet, so
                // nothing is sent.
                if (tool5_gridview_remakslist.DataSource.GetType() == typeof(DataTable))
                {
                    SetProgressMsg("请查询商品，再进行下一步操作");
                }
                else
                {
                    DataTable dt = ((DataView)tool5_gridview_remakslist.DataSource).Table;
                    // After this, every row's RowState is Unchanged. The ticks and flag colours
                    // edited in the grid become the row's original values. It runs on the UI thread,
                    // which paints the grid from this table.
                    this.Invoke(new MethodInvoker(dt.AcceptChanges));
                    DataSet ds = new DataSet();
                    // The returned table is copied because a DataTable can belong to only one
                    // DataSet; adding one already held elsewhere would throw.
                    ds.Tables.Add(flagRemarks.UpdateRemarks(siParse, dt).Copy());
                    // An empty result means no row was picked for the update.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        SetProgressMsg("请选择需要操作的订单");
                    }
                }
            }
        }
        #endregion

        private void toolbtnrefresh_Click(object sender, EventArgs e)
        {
            // Reloads remarks for the currently checked shop.
            OrderFlagRemarkLock(selectInfo);

        }

        private void FlagRemarks_Load(object sender, EventArgs e)
        {
            // Sorts shop nodes by text using the tree's default ordering.
            this.ShopInfo_TV.Sort();

            // The plug-in reports through EdbDataCheck's handler, as on the other sync screens.
            DownInfoHandler d = new DownInfoHandler();
            // Replaces whatever handler EdbDataCheck.downInfoHandler held, so its messages go to
            // this form's log.
            d.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            DortaRo.EdbDataCheck.downInfoHandler = d;
        }

        /// <summary>
        /// Disposes the container holding the context menus, then the base form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.清空ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.反选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新店铺信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deF_SplitContainer1 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.ShopInfo_TV = new bririTra.DEF_Control.DEF_TreeView();
            this.panel_Centaur = new System.Windows.Forms.Panel();
            this.deF_SplitContainer2 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.tool5_gridview_remakslist = new bririTra.DEF_Control.DEF_DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.原始编号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column28 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.旗帜颜色 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.操作结果 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ToolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tool2_toolStripButton_SelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbtnrefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool2_btn_Send = new System.Windows.Forms.ToolStripButton();
            this.com_richTB_Mess = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.deF_SplitContainer1.Panel1.SuspendLayout();
            this.deF_SplitContainer1.Panel2.SuspendLayout();
            this.deF_SplitContainer1.SuspendLayout();
            this.panel_Centaur.SuspendLayout();
            this.deF_SplitContainer2.Panel1.SuspendLayout();
            this.deF_SplitContainer2.Panel2.SuspendLayout();
            this.deF_SplitContainer2.SuspendLayout();
            this.panel_Top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tool5_gridview_remakslist)).BeginInit();
            this.ToolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(1216, 450);
            this.panel_Bottom.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清空ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            // 
            // 清空ToolStripMenuItem
            // 
            this.清空ToolStripMenuItem.Name = "清空ToolStripMenuItem";
            this.清空ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.清空ToolStripMenuItem.Text = "清空";
            this.清空ToolStripMenuItem.Click += new System.EventHandler(this.清空ToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.选择ToolStripMenuItem,
            this.全选ToolStripMenuItem,
            this.反选ToolStripMenuItem,
            this.取消选择ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(125, 92);
            // 
            // 选择ToolStripMenuItem
            // 
            this.选择ToolStripMenuItem.Name = "选择ToolStripMenuItem";
            this.选择ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.选择ToolStripMenuItem.Text = "选择";
            this.选择ToolStripMenuItem.Click += new System.EventHandler(this.选择ToolStripMenuItem_Click);
            // 
            // 全选ToolStripMenuItem
            // 
            this.全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            this.全选ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.全选ToolStripMenuItem.Text = "全选";
            this.全选ToolStripMenuItem.Click += new System.EventHandler(this.全选ToolStripMenuItem_Click);
            // 
            // 反选ToolStripMenuItem
            // 
            this.反选ToolStripMenuItem.Name = "反选ToolStripMenuItem";
            this.反选ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.反选ToolStripMenuItem.Text = "反选";
            this.反选ToolStripMenuItem.Click += new System.EventHandler(this.反选ToolStripMenuItem_Click);
            // 
            // 取消选择ToolStripMenuItem
            // 
            this.取消选择ToolStripMenuItem.Name = "取消选择ToolStripMenuItem";
            this.取消选择ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.取消选择ToolStripMenuItem.Text = "取消选择";
            this.取消选择ToolStripMenuItem.Click += new System.EventHandler(this.取消选择ToolStripMenuItem_Click);
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.刷新店铺信息ToolStripMenuItem});
            this.contextMenuStrip3.Name = "contextMenuStrip1";
            this.contextMenuStrip3.Size = new System.Drawing.Size(149, 26);
            // 
            // 刷新店铺信息ToolStripMenuItem
            // 
            this.刷新店铺信息ToolStripMenuItem.Name = "刷新店铺信息ToolStripMenuItem";
            this.刷新店铺信息ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.刷新店铺信息ToolStripMenuItem.Text = "刷新店铺信息";
            this.刷新店铺信息ToolStripMenuItem.Click += new System.EventHandler(this.刷新店铺信息ToolStripMenuItem_Click);
            // 
            // deF_SplitContainer1
            // 
            this.deF_SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deF_SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.deF_SplitContainer1.Name = "deF_SplitContainer1";
            // 
            // deF_SplitContainer1.Panel1
            // 
            this.deF_SplitContainer1.Panel1.Controls.Add(this.ShopInfo_TV);
            // 
            // deF_SplitContainer1.Panel2
            // 
            this.deF_SplitContainer1.Panel2.ContextMenuStrip = this.contextMenuStrip1;
            this.deF_SplitContainer1.Panel2.Controls.Add(this.panel_Centaur);
            this.deF_SplitContainer1.Size = new System.Drawing.Size(1216, 450);
            this.deF_SplitContainer1.SplitterDistance = 146;
            this.deF_SplitContainer1.TabIndex = 0;
            // 
            // ShopInfo_TV
            // 
            this.ShopInfo_TV.ContextMenuStrip = this.contextMenuStrip3;
            this.ShopInfo_TV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShopInfo_TV.Location = new System.Drawing.Point(0, 0);
            this.ShopInfo_TV.Name = "ShopInfo_TV";
            this.ShopInfo_TV.Size = new System.Drawing.Size(146, 450);
            this.ShopInfo_TV.TabIndex = 0;
            // 
            // panel_Centaur
            // 
            this.panel_Centaur.Controls.Add(this.deF_SplitContainer2);
            this.panel_Centaur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Centaur.Location = new System.Drawing.Point(0, 0);
            this.panel_Centaur.Name = "panel_Centaur";
            this.panel_Centaur.Size = new System.Drawing.Size(1066, 450);
            this.panel_Centaur.TabIndex = 0;
            // 
            // deF_SplitContainer2
            // 
            this.deF_SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deF_SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.deF_SplitContainer2.Name = "deF_SplitContainer2";
            this.deF_SplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // deF_SplitContainer2.Panel1
            // 
            this.deF_SplitContainer2.Panel1.Controls.Add(this.panel_Top);
            // 
            // deF_SplitContainer2.Panel2
            // 
            this.deF_SplitContainer2.Panel2.ContextMenuStrip = this.contextMenuStrip1;
            this.deF_SplitContainer2.Panel2.Controls.Add(this.com_richTB_Mess);
            this.deF_SplitContainer2.Size = new System.Drawing.Size(1066, 450);
            this.deF_SplitContainer2.SplitterDistance = 318;
            this.deF_SplitContainer2.TabIndex = 0;
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.tool5_gridview_remakslist);
            this.panel_Top.Controls.Add(this.ToolStrip2);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(1066, 318);
            this.panel_Top.TabIndex = 0;
            // 
            // tool5_gridview_remakslist
            // 
            this.tool5_gridview_remakslist.AllowUserToAddRows = false;
            this.tool5_gridview_remakslist.AllowUserToDeleteRows = false;
            this.tool5_gridview_remakslist.AllowUserToOrderColumns = true;
            this.tool5_gridview_remakslist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tool5_gridview_remakslist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.原始编号,
            this.Column18,
            this.Column28,
            this.旗帜颜色,
            this.操作结果,
            this.Column4});
            this.tool5_gridview_remakslist.ContextMenuStrip = this.contextMenuStrip2;
            this.tool5_gridview_remakslist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tool5_gridview_remakslist.Location = new System.Drawing.Point(0, 25);
            this.tool5_gridview_remakslist.Name = "tool5_gridview_remakslist";
            this.tool5_gridview_remakslist.RowTemplate.Height = 23;
            this.tool5_gridview_remakslist.Size = new System.Drawing.Size(1066, 293);
            this.tool5_gridview_remakslist.TabIndex = 4;
            this.tool5_gridview_remakslist.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tool5_gridview_remarkslist_MouseDown);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "选择";
            this.Column1.HeaderText = "选择";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 80;
            // 
            // 原始编号
            // 
            this.原始编号.DataPropertyName = "原始编号";
            this.原始编号.HeaderText = "原始编号";
            this.原始编号.Name = "原始编号";
            this.原始编号.Width = 180;
            // 
            // Column18
            // 
            this.Column18.DataPropertyName = "订单编号";
            this.Column18.HeaderText = "订单编号";
            this.Column18.Name = "Column18";
            this.Column18.ReadOnly = true;
            this.Column18.Width = 180;
            // 
            // Column28
            // 
            this.Column28.DataPropertyName = "备注内容";
            this.Column28.HeaderText = "备注内容";
            this.Column28.Name = "Column28";
            this.Column28.ReadOnly = true;
            this.Column28.Width = 240;
            // 
            // 旗帜颜色
            // 
            this.旗帜颜色.DataPropertyName = "旗帜颜色";
            this.旗帜颜色.HeaderText = "旗帜颜色";
            this.旗帜颜色.Name = "旗帜颜色";
            this.旗帜颜色.Width = 80;
            // 
            // 操作结果
            // 
            this.操作结果.DataPropertyName = "操作结果";
            this.操作结果.HeaderText = "操作结果";
            this.操作结果.Name = "操作结果";
            this.操作结果.ReadOnly = true;
            this.操作结果.Width = 260;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "";
            this.Column4.Name = "Column4";
            this.Column4.Width = 10;
            // 
            // ToolStrip2
            // 
            this.ToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool2_toolStripButton_SelectAll,
            this.toolStripSeparator2,
            this.toolbtnrefresh,
            this.toolStripSeparator1,
            this.tool2_btn_Send});
            this.ToolStrip2.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip2.Name = "ToolStrip2";
            this.ToolStrip2.Size = new System.Drawing.Size(1066, 25);
            this.ToolStrip2.TabIndex = 3;
            this.ToolStrip2.Text = "toolStrip1";
            // 
            // tool2_toolStripButton_SelectAll
            // 
            this.tool2_toolStripButton_SelectAll.Image = global::bririTra.Properties.Resources.z13;
            this.tool2_toolStripButton_SelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_toolStripButton_SelectAll.Name = "tool2_toolStripButton_SelectAll";
            this.tool2_toolStripButton_SelectAll.Size = new System.Drawing.Size(49, 22);
            this.tool2_toolStripButton_SelectAll.Text = "全选";
            this.tool2_toolStripButton_SelectAll.Click += new System.EventHandler(this.tool2_toolStripButton_SelectAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbtnrefresh
            // 
            this.toolbtnrefresh.Image = global::bririTra.Properties.Resources.Refresh_Icon;
            this.toolbtnrefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnrefresh.Name = "toolbtnrefresh";
            this.toolbtnrefresh.Size = new System.Drawing.Size(49, 22);
            this.toolbtnrefresh.Text = "刷新";
            this.toolbtnrefresh.Click += new System.EventHandler(this.toolbtnrefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tool2_btn_Send
            // 
            this.tool2_btn_Send.Image = global::bririTra.Properties.Resources.z13;
            this.tool2_btn_Send.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_Send.Name = "tool2_btn_Send";
            this.tool2_btn_Send.Size = new System.Drawing.Size(151, 22);
            this.tool2_btn_Send.Text = "更新发货备注-标记旗帜";
            this.tool2_btn_Send.Click += new System.EventHandler(this.tool2_btn_Send_Click);
            // 
            // com_richTB_Mess
            // 
            this.com_richTB_Mess.ContextMenuStrip = this.contextMenuStrip1;
            this.com_richTB_Mess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.com_richTB_Mess.Location = new System.Drawing.Point(0, 0);
            this.com_richTB_Mess.Name = "com_richTB_Mess";
            this.com_richTB_Mess.ReadOnly = true;
            this.com_richTB_Mess.Size = new System.Drawing.Size(1066, 128);
            this.com_richTB_Mess.TabIndex = 2;
            this.com_richTB_Mess.Text = "";
            // 
            // FlagRemarks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 450);
            this.Controls.Add(this.deF_SplitContainer1);
            this.Controls.Add(this.panel_Bottom);
            this.KeyPreview = true;
            this.Name = "FlagRemarks";
            this.Text = "FlagRemarks";
            this.Load += new System.EventHandler(this.FlagRemarks_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.deF_SplitContainer1.Panel1.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.ResumeLayout(false);
            this.deF_SplitContainer1.ResumeLayout(false);
            this.panel_Centaur.ResumeLayout(false);
            this.deF_SplitContainer2.Panel1.ResumeLayout(false);
            this.deF_SplitContainer2.Panel2.ResumeLayout(false);
            this.deF_SplitContainer2.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tool5_gridview_remakslist)).EndInit();
            this.ToolStrip2.ResumeLayout(false);
            this.ToolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion   

        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private System.Windows.Forms.Panel panel_Centaur;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer2;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.ToolStrip ToolStrip2;
        /// <summary>
        /// Disabled while an update worker runs.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tool2_btn_Send;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Column 0 is a check-box column bound to data column 选择; every tick handler checks for
        /// that header text before casting cells.
        /// </summary>
        private bririTra.DEF_Control.DEF_DataGridView tool5_gridview_remakslist;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 清空ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 选择ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消选择ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        /// <summary>
        /// Custom tree exposing selectShopInfo and ReadSelectedInfo, which SetShopInfo and the
        /// constructor use to restore the saved shop.
        /// </summary>
        private bririTra.DEF_Control.DEF_TreeView ShopInfo_TV;
        /// <summary>
        /// Read-only log; SetProgressMsg prepends to it and 清空 empties it.
        /// </summary>
        private System.Windows.Forms.RichTextBox com_richTB_Mess;
        /// <summary>
        /// Its text, 全选 or 取消, doubles as the select-all toggle state.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tool2_toolStripButton_SelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn 原始编号;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column18;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column28;
        private System.Windows.Forms.DataGridViewTextBoxColumn 旗帜颜色;
        private System.Windows.Forms.DataGridViewTextBoxColumn 操作结果;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.ToolStripButton toolbtnrefresh;
     
     
    }
}
