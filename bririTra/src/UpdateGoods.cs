/*
 * Lists the user's shops in a tree, loads goods for the one checked shop into a grid, filters
 * them, and sends stock updates, delistings and listings back to the platform. Each toolbar action
 * takes the same path: GetShopInfoFromTV finds the checked shop, BaseClass.ShopInfoParse turns its
 * 代码 value into a ShopInfo, and CheckRightShopInfo plus eShop.GetExecShopList decide whether to
 * continue. A BackgroundWorker or thread then calls Item or ClientUpDown. Worker code reports back
 * through SetProgressMsg and SetControlValue, which re-enter the UI thread with Invoke. The grid's
 * DataSource, a DataView, is the shared state that filtering and the later actions read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using bririTra.BLL;
using bririTra.DAL;
using wfp.classlibrary;

namespace bririTra
{
    public partial class UpdateGoods : Form
    {
        /// <summary>
        /// Set on the UI thread by the Yes or No answer in the download dialog. The download worker
        /// reads it to decide whether ClientUpDown.GoodsWrite imports the downloaded goods into the
        /// software database.
        /// </summary>
        private bool tool2_IsImportGood = false;//是否下载
        /// <summary>
        /// Copied from the state combo box on the UI thread before the download worker starts. The
        /// worker hands it to Item.Item_State and never reads the control itself.
        /// </summary>
        private string tool2_Item_State = string.Empty;
        /// <summary>
        /// Copied from the goods-name text box before the download starts and passed to
        /// Item.Item_StateName. That box is visible only for shops matched in SetShopInfo.
        /// </summary>
        private string tool2_Item_StateName = string.Empty;

        /// <summary>
        /// Checked before every run with a task name ("同步商品" or "上下架"), dbName and the shop code. A
        /// false result stops the run before any worker or thread starts.
        /// </summary>
        private bririTra.BLL.OPExecShop eShop = new bririTra.BLL.OPExecShop();
        /// <summary>
        /// The configured database name without its last character; for example a returned "abcd"
        /// gives "abc". If the name is empty, Substring throws ArgumentOutOfRangeException while
        /// the form is being constructed.
        /// </summary>
        private string dbName = WFPConfig.getDBname().Substring(0, WFPConfig.getDBname().Length - 1);

        #region 构造函数
        /// <summary>
        /// Builds the designer controls. It is reachable only through the public constructor's
        /// this() call, so InitializeComponent has always run before the shop tree is filled.
        /// </summary>
        private UpdateGoods()
        {
            InitializeComponent();

            // 忽略跨线程访问
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// The DataSet supplies shop rows in its second table. The tree handlers are attached after
        /// the first fill, so they are already in place for every user click and for later
        /// refreshes from the context menu.
        /// </summary>
        public UpdateGoods(DataSet ds) : this()
        {
            TV_ShopInfo.ReadSelectedInfo();
            SetShopInfo(ds);

            TV_ShopInfo.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
            TV_ShopInfo.AfterCheck += new TreeViewEventHandler(tv_AfterCheck);
        }
        #endregion
        // 用于线程
        private volatile bool _shouldStop;
        /// <summary>
        /// Sets the volatile stop flag. Because the field is volatile, another thread that polls it
        /// sees the write without taking a lock.
        /// </summary>
        public void RequestStop()
        {
            _shouldStop = true;
        }

        #region 设置店铺树形目录
        /// <summary>
        /// Holds the shop table from the last DataSet given to SetShopInfo. GetShopInfoByShopId
        /// searches it by 店铺编号, so the tree node keys and these rows have to stay in step.
        /// </summary>
        private DataTable dt_ShopInfo;
        delegate void SetShopInfoEventHandler(DataSet ds);
        /// <summary>
        /// Merges shops into the tree under a single root, "店铺信息". Existing shop ids keep their
        /// node and only get new text, new ids get a new node, and nodes whose id is no longer in
        /// the table are removed. A null DataSet, or one with fewer than two tables, clears every
        /// shop node but keeps the root.
        /// </summary>
        private void SetShopInfo(DataSet ds)
        {
            // The goods-name filter starts out hidden on every call and comes back only when a
            // shop row in the new data matches the test at the marker check below.
            toolStripLabel3.Visible = false;
            tool2_txt_GoodStateName.Visible = false;

            if (!InvokeRequired)
            {
                TreeView tv = TV_ShopInfo;
                if (tv.Nodes.Count == 0)
                {
                    TreeNode tn = new TreeNode("店铺信息");
                    tn.Name = "店铺信息";
                    tv.Nodes.Add(tn);
                }

                TreeNode pNode = tv.Nodes[0];
                // Shop rows are taken only from Tables[1]; Tables[0] of the supplied DataSet is
                // not read here.
                if (ds != null && ds.Tables.Count > 1)
                {
                    dt_ShopInfo = ds.Tables[1];
                    foreach (DataRow dr in dt_ShopInfo.Rows)
                    {
                        string id = dr["店铺编号"].ToString();
                        string shopName = dr["平台店铺名称"].ToString();
                        string code = dr["代码"].ToString();
                        // If either of two fixed substrings appears in the platform shop name or
                        // the shop code, the goods-name label and text box are shown; that text
                        // later goes to Item as Item_StateName.
                        if (shopName.Contains("midanix") || code.Contains("evrara"))
                        {
                            toolStripLabel3.Visible = true;
                            tool2_txt_GoodStateName.Visible = true;
                        }

                        // Nodes are keyed by 店铺编号. A refresh that finds an existing id only
                        // renames the node, so whether it is checked survives the refresh.
                        if (pNode.Nodes.ContainsKey(id))
                        {
                            pNode.Nodes[id].Text = shopName;
                        }
                        else
                        {
                            TreeNode tn = new TreeNode();
                            tn.Name = id;
                            tn.Text = shopName;

                            pNode.Nodes.Add(tn);
                        }
                    }

                    // Stale nodes are first collected and removed afterwards, because removing
                    // from pNode.Nodes inside the foreach over that same collection would break
                    // the enumeration.
                    Dictionary<string, string> delkey = new Dictionary<string, string>();
                    foreach (TreeNode item in pNode.Nodes)
                    {
                        // GetShopInfoByShopId returns an empty string when no row in the new table
                        // has this id, and that marks the node as stale.
                        if (string.IsNullOrEmpty(GetShopInfoByShopId(item.Name, "店铺编号")))
                        {
                            delkey.Add(item.Name, "");
                        }
                    }

                    foreach (KeyValuePair<string, string> item in delkey)
                    {
                        pNode.Nodes.RemoveByKey(item.Key);
                    }
                }
                else
                {
                    pNode.Nodes.Clear();
                }

                // Check boxes are switched on after filling; a shop is chosen by ticking its node,
                // which GetShopInfoFromTV reads.
                tv.ExpandAll();
                tv.CheckBoxes = true;
            }
            else
            {
                // Called from the refresh worker thread, SetShopInfo re-runs itself on the UI
                // thread through Invoke, which blocks the worker until the tree update has
                // finished.
                SetShopInfoEventHandler d = new SetShopInfoEventHandler(SetShopInfo);
                this.Invoke(d, new object[] { ds });
            }
        }
        #endregion

        /// <summary>
        /// TreeView复选框单选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Makes the shop check boxes act like radio buttons: ticking a shop unticks all its
            // siblings. Each untick raises AfterCheck again with Checked false, which this test
            // ignores, so there is no loop. Example: A is ticked and the user ticks B; A is set
            // false, and AfterCheck(A) does nothing. The root has no parent and is skipped.
            if (e.Node.Parent != null && e.Node.Checked)
            {
                foreach (TreeNode node in e.Node.Parent.Nodes)
                {
                    if (e.Node != node)
                        node.Checked = false;
                }
            }
        }

        /// <summary>
        /// TreeView检查节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a node flips its check box, so clicking a shop name works like clicking
            // its box; for a shop node this then runs tv_AfterCheck.
            e.Node.Checked = !e.Node.Checked;
        }

        /// <summary>
        /// 据 店铺编号 获得 店铺信息列
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="getColumn"></param>
        /// <returns></returns>
        private string GetShopInfoByShopId(string shopId, string getColumn)
        {
            // Returns "" until SetShopInfo has stored a shop table.
            if (dt_ShopInfo != null)
            {
                // The id is placed between single quotes in a DataTable.Select expression. The
                // requested column of the first matching row is returned as text, or "" when
                // nothing matches.
                DataRow[] drs = dt_ShopInfo.Select(string.Format("店铺编号='{0}'", shopId));
                if (drs != null && drs.Length > 0)
                    return drs[0][getColumn].ToString();
            }
            return "";
        }

        #region FilterDataGridView 筛选网店
        // 绑定0列前置复选框     
        private void tool2_btn_Search_Click(object sender, EventArgs e)
        {
            // Filtering needs a bound result. The cast below expects a DataView, which every grid
            // assignment in this form supplies through DefaultView.
            if (tool2_gridview_goodslist.DataSource == null)
            {
                MessageBox.Show("没有结果集,无法查询!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // All check boxes are cleared before the new filter applies, so no earlier selection
            // carries over into the filtered list.
            if (tool2_gridview_goodslist.Columns[0].HeaderText == "选择")
            {
                for (int i = 0; i < tool2_gridview_goodslist.Rows.Count; i++)
                {
                    DataGridViewRow dr = tool2_gridview_goodslist.Rows[i];
                    ((DataGridViewCheckBoxCell)dr.Cells[tool2_gridview_goodslist.Columns[0].Name]).Value = false;
                }
            }

            //将表绑定到视图，然后用过视图的筛选功能进行筛选
            DataView dt = (DataView)tool2_gridview_goodslist.DataSource;
            string state = tool2_ddl_GoodState.Text;
            string sku = tool2_txt_Sku.Text;
            string filter = string.Empty;
            // Builds a DataView RowFilter expression. Example: state "出售中" and barcode 69'1 give
            // 网店产品状态='出售中' and 条形码 LIKE'%69''1%'. Quotes in the barcode are doubled to escape
            // them. "全部" adds no state condition, and when both inputs are empty the filter is ""
            // and all rows show.
            if (state != "全部")
            {
                filter = "网店产品状态='" + state + "'";
            }
            if (!string.IsNullOrEmpty(sku))
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    filter = filter + " and 条形码 LIKE'%" + sku.Replace("'", "''") + "%'";
                }
                else
                {
                    filter = "条形码 LIKE'%" + sku.Replace("'", "''") + "%'";
                }
            }
            // Setting RowFilter narrows the same view in place. The select-all button text goes
            // back to 全选 so its next click ticks every visible row.
            dt.RowFilter = filter;
            tool2_gridview_goodslist.DataSource = dt;
            tool2_toolStripButton_SelectAll.Text = "全选";
        }
        #endregion

        #region 下载宝贝
        /// <summary>
        /// Same flow as toolStripButton2_Click, which is the handler the 下载宝贝 button is wired to in
        /// the designer.
        /// </summary>
        private void tool2_btn_downGood_Click(object sender, EventArgs e)
        {
            label1.Visible = false;
            progressBar1.Visible = false;
            // Column25 is 网店库存. It is shown for downloaded goods and hidden again when goods are
            // read from system stock.
            Column25.Visible = true;
            // Yes and No both continue and set tool2_IsImportGood. Cancel returns before any shop
            // check or worker start.
            switch (MessageBox.Show("下载宝贝后是否导入到软件?\n "
                    + "\"是\"将宝贝导入软件中,\"否\"不导入软件,直接进行手动操作", "下载宝贝",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    tool2_IsImportGood = true;
                    break;
                case DialogResult.No:
                    tool2_IsImportGood = false;
                    break;
                case DialogResult.Cancel:
                    return;
            }
            try
            {
                tool2_Item_State = tool2_ddl_GoodState.Text;
                tool2_Item_StateName = tool2_txt_GoodStateName.Text;

                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    if (!worker.IsBusy)
                    {
                        string shopInfo = "", shopName = "";
                        if (!GetShopInfoFromTV(out shopInfo, out shopName))
                        {
                            MessageBox.Show("未选择店铺，不能执行下载宝贝！", "信息提示！",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // GetShopInfoFromTV warns about these markers and unticks the shop but
                        // still returns true, so the name is checked again here to stop the
                        // download.
                        if (shopName.Contains("默认库房错误") || shopName.Contains("默认快递错误"))
                        {
                            return;
                        }

                        // ShopInfoParse builds the ShopInfo from the shop's 代码 column;
                        // CheckRightShopInfo then requires non-empty Key1 and Key2.
                        ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);

                        if (!CheckRightShopInfo(shopinfo)) return;

                        SetProgressMsg("同步商品开始...");
                        // A false result is reported as the server already synchronising goods for
                        // this shop code, and the click ends without starting the worker.
                        bool IsTZexec = eShop.GetExecShopList("同步商品", dbName, shopinfo.Code);
                        if (!IsTZexec)
                        {
                            SetProgressMsg("服务器端正在执行同步商品,数据同平台不能开启!");
                            worker.WorkerSupportsCancellation = true;
                            worker.CancelAsync();
                            return;
                        }
                        worker.DoWork += new DoWorkEventHandler(
                            tool2_bgWorder_dwonGoods_DoWork);
                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_dwonGoods_RunWorkerCompleted);
                        // The worker gets shopinfo as its argument and DoWork reads it back from
                        // e.Argument. The button stays disabled until RunWorkerCompleted enables
                        // it again.
                        worker.RunWorkerAsync(shopinfo);
                        toolStripButton2.Enabled = false;
                    }
                    else
                    {
                        SetProgressMsg("同步商品任务正在执行中,请稍等...");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the UI thread once the download worker has finished. The DoWork handler catches
        /// its own exceptions and reports them as messages, so this usually logs the completion
        /// text even after a failed download.
        /// </summary>
        private void tool2_bgWorder_dwonGoods_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("同步商品完成");
            }
            toolStripButton2.Enabled = true;
        }

        /// <summary>
        /// The download runs in this order: key check, Item.GetItems with the state filters, an
        /// optional import through GoodsWrite, a read of system stock through GetProductStock,
        /// barcode matching through MergerDt.ProductCheck, and binding the grid. A non-empty error
        /// string at any step ends the run with a message.
        /// </summary>
        private void tool2_bgWorder_dwonGoods_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ClientUpDown client = new ClientUpDown();
                Item item = new Item();
                MergerDt mdt = new MergerDt();
                // Item reports its own progress through onProgressMsg, which arrives in
                // SetProgressMsg on this worker thread and is then marshalled to the UI.
                item.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);

                //同步条件对象
                ShopInfo shopinfo = (ShopInfo)e.Argument;

                // The key check is repeated on the worker side; here an empty key ends the run
                // with a log message rather than a dialog.
                if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
                {
                    SetProgressMsg("授权码为空!");
                    return;
                }

                #region 设定类参数

                item.Item_State = tool2_Item_State;
                item.Item_StateName = tool2_Item_StateName;


                string err = string.Empty;    //同步错误信息
                DataSet dss;

                #region 下载宝贝

                // A non-empty err counts as failure even if a DataSet came back.
                dss = item.GetItems(shopinfo, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    SetProgressMsg(string.Format("商品下载异常,异常信息：{0}", err));
                    return;
                }
                #endregion

                #endregion

                if (dss != null && dss.Tables.Count > 0)
                {
                    SetProgressMsg(string.Format("本次共同步商品{0}", dss.Tables[0].Rows.Count));
                    // When zero goods are downloaded, the count is still logged, but no import,
                    // stock read or grid update follows.
                    if (dss.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }

                    #region 将宝贝导入到软件数据库

                    if (tool2_IsImportGood)
                    {
                        SetProgressMsg("开始将宝贝导入到软件");
                        // GoodsWrite receives a copy, so dss.Tables[0] is left as it is for the
                        // barcode matching below. Its status text is the first cell of the
                        // returned second table.
                        DataSet ds_import = client.GoodsWrite(dss.Copy(), shopinfo.Platform, shopinfo.Code);
                        // client.err is ClientUpDown's error channel. A non-empty value after a
                        // call ends the run here.
                        if (!string.IsNullOrEmpty(client.err))
                        {
                            SetProgressMsg(client.err);
                            return;
                        }
                        if (ds_import != null && ds_import.Tables.Count > 1 && ds_import.Tables[1].Rows.Count > 0)
                            SetProgressMsg(ds_import.Tables[1].Rows[0][0].ToString());
                        else
                            SetProgressMsg("商品写入错误");
                    }
                    #endregion


                    #region 读取在系统商品库存
                    SetProgressMsg(string.Format("读取[{0}]在系统中库存", shopinfo.Name));
                    DataSet GoodsStockDs = client.GetProductStock(shopinfo.Platform, shopinfo.Code);
                    if (!string.IsNullOrEmpty(client.err))
                    {
                        SetProgressMsg(client.err);
                        return;
                    }
                    #endregion

                    if (GoodsStockDs != null && GoodsStockDs.Tables.Count > 1)
                    {
                        SetProgressMsg(string.Format("库存读取成功,读取库存数据{0}条", GoodsStockDs.Tables[1].Rows.Count));
                        SetProgressMsg(string.Format("开始条形码智能匹配"));
                        // ProductCheck combines the system stock table with the downloaded goods.
                        // The grid binds its DefaultView, because search and the update actions
                        // require a DataView.
                        DataTable dtt = mdt.ProductCheck(GoodsStockDs.Tables[1], dss.Tables[0]);
                        SetProgressMsg(string.Format("条形码智能匹配完成"));
                        SetControlValue(tool2_gridview_goodslist, dtt.DefaultView);
                    }
                    else
                    {
                        SetProgressMsg(string.Format("库存读取失败"));
                    }
                }
            }
            catch (Exception ex)
            {
                SetProgressMsg("Error:" + ex.Message);
            }
        }
        #endregion

        #region 检查授权信息
        /// <summary>
        /// Runs on the thread that calls it. A failed check also enables the 读产品 button again,
        /// since that button's click disables it before calling here.
        /// </summary>
        private bool CheckRightShopInfo(ShopInfo shopinfo)
        {
            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {
                MessageBox.Show("授权码为空!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tool2_btn_ReadEdbGood.Enabled = true;
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 设置进度信息
        /// <summary>
        /// Handles Item's UpdateGoodsonProgressMsg; msg is not used. Example: "45" shows " 进度：45%"
        /// and sets the bar to 45. "150" sets the label first, then Value throws, the empty catch
        /// swallows it, and the bar keeps its old value.
        /// </summary>
        private void UpdateProcess(string msg, string percentage)
        {
            try
            {
                progressBar1.Visible = true;
                label1.Visible = true;
                progressBar1.Maximum = 100;
                progressBar1.Minimum = 0;
                label1.Text = " 进度：" + percentage + "%";
                progressBar1.Value = Convert.ToInt32(percentage);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Puts each message on top of the log box with a "[yyyy-MM-dd HH:mm:ss]" prefix, so the
        /// newest line comes first. Messages containing 单据状态 or 下载订单 are dropped. The whole text is
        /// rebuilt on every call, and the log grows until 清空 clears it.
        /// </summary>
        private void SetProgressMsg(string msg)
        {
            try
            {
                // From a worker thread, Invoke re-runs this method on the UI thread and blocks the
                // caller until the line has been written.
                if (InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg stateUpdater = new DownInfoHandler.ProgressMsg(SetProgressMsg);
                    this.Invoke(stateUpdater, new object[] { msg });
                }
                else
                {
                    try
                    {
                        if (msg.Contains("单据状态") || msg.Contains("下载订单"))
                        {
                            msg = "";
                        }
                        else
                        {
                            com_richTB_Mess.Text = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]")
                        + msg + "\r\n" + com_richTB_Mess.Text;

                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 控件赋值
        /// <summary>
        /// Delegate used to re-enter SetControlValue on the UI thread.
        /// </summary>
        delegate void SetControlValueEventHandler(Control c, object obj);
        /// <summary>
        /// 控件赋值
        /// </summary>
        /// <param name="c"></param>
        /// <param name="obj"></param>
        private void SetControlValue(Control c, object obj)
        {
            // Values set from a worker thread are marshalled with a blocking Invoke, so the worker
            // continues only after the grid has been rebound.
            if (InvokeRequired)
            {
                SetControlValueEventHandler svn = new SetControlValueEventHandler(SetControlValue);
                this.Invoke(svn, new object[] { c, obj });
            }
            else
            {
                try
                {
                    // The tests compare exact runtime types, so only a plain TextBox, a plain
                    // DataGridView or a DEF_DataGridView is handled. The goods grid matches the
                    // third branch; any other control is left unchanged, and errors are swallowed.
                    if (c.GetType() == typeof(TextBox))
                    {
                        ((TextBox)c).Text = obj.ToString();
                    }
                    else if (c.GetType() == typeof(System.Windows.Forms.DataGridView))
                    {
                        ((System.Windows.Forms.DataGridView)c).DataSource = obj;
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
        #endregion

        #region 更新宝贝
        private void tool2_btn_updateGood_Click(object sender, EventArgs e)
        {
            // Requires a bound grid and at least one ticked row before any shop or server check
            // happens.
            if (tool2_gridview_goodslist.DataSource == null)
            {
                MessageBox.Show("没有结果集,无法查询!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool b = false;
            if (tool2_gridview_goodslist.Columns[0].HeaderText == "选择")
            {
                for (int i = 0; i < tool2_gridview_goodslist.Rows.Count; i++)
                {
                    DataGridViewRow dr = tool2_gridview_goodslist.Rows[i];
                    // A cell counts as ticked only if its value prints as "True"; a DBNull value
                    // prints as "" and counts as unticked. The loop scans every row without
                    // stopping at the first match.
                    if (((DataGridViewCheckBoxCell)dr.Cells[tool2_gridview_goodslist.Columns[0].Name]).Value.ToString() == "True")
                    {
                        b = true;
                    }
                }
            }
            if (b == false)
            {
                MessageBox.Show("请选择数据行后再进行操作!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Follows the same gate-then-start sequence as the download click, with
            // Item.UpdateStore as the work.
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                if (!worker.IsBusy)
                {
                    string shopInfo = "", shopName = "";
                    if (!GetShopInfoFromTV(out shopInfo, out shopName))
                    {
                        return;
                    }

                    ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);
                    if (!CheckRightShopInfo(shopinfo)) return;

                    SetProgressMsg("更新宝贝开始...");
                    // The same task name "上下架" gates update, delisting, listing and automatic
                    // runs, so one running server task blocks all four.
                    bool IsTZexec = eShop.GetExecShopList("上下架", dbName, shopinfo.Code);
                    if (!IsTZexec)
                    {
                        SetProgressMsg("服务器端正在执行更新宝贝,数据同平台不能开启!");
                        worker.WorkerSupportsCancellation = true;
                        worker.CancelAsync();
                        return;
                    }
                    worker.DoWork += new DoWorkEventHandler(tool2_bgWorder_updateGood_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_updateGood_RunWorkerCompleted);
                    worker.RunWorkerAsync(shopinfo);
                    tool2_btn_updateGood.Enabled = false;
                }
                else
                {
                    SetProgressMsg("更新宝贝任务正在执行中,请稍等...");
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after the update worker finishes and enables the update button
        /// again.
        /// </summary>
        private void tool2_bgWorder_updateGood_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("更新宝贝完成");
            }

            tool2_btn_updateGood.Enabled = true;
        }

        /// <summary>
        /// Reads the grid's DataSource from the worker thread. Both progress events are hooked:
        /// messages go to the log, and percentages go to UpdateProcess.
        /// </summary>
        private void tool2_bgWorder_updateGood_DoWork(object sender, DoWorkEventArgs e)
        {
            ClientUpDown client = new ClientUpDown();
            Item item = new Item();
            item.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            item.UpdateGoodsonProgressMsg += new DownInfoHandler.UpdateGoodsProgressMsg(UpdateProcess);

            //同步条件对象
            ShopInfo shopinfo = (ShopInfo)e.Argument;

            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {
                SetProgressMsg("授权码为空!");
                return;
            }

            // A raw DataTable source is refused; only the DataView set by download, read or an
            // earlier action is accepted.
            if (tool2_gridview_goodslist.DataSource.GetType() == typeof(DataTable))
            {
                SetProgressMsg("请查询商品，再进行下一步操作");
                return;
            }

            // DataView.Table is the whole underlying table, so rows hidden by the current filter
            // are also handed to Item.
            DataTable dt = ((DataView)tool2_gridview_goodslist.DataSource).Table;

            // AcceptChanges marks every row Unchanged before the copy, so the copy carries no
            // Added or Modified row states. It runs on the UI thread: it resets the grid's view, and
            // the grid rebuilt its rows on this worker thread while the UI thread painted them.
            this.Invoke(new MethodInvoker(dt.AcceptChanges));
            DataSet ds = new DataSet();
            // The result is copied before it is added, because a DataTable can belong to only one
            // DataSet and Tables.Add throws if it already has one. An empty result is reported as
            // no goods selected.
            ds.Tables.Add(item.UpdateStore(shopinfo, dt.Copy()).Copy());
            if (ds.Tables[0].Rows.Count == 0)
            {
                SetProgressMsg("请选择需要操作的商品");
                return;
            }
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) //将在线更新和自动更新的日志写入公共库
            {
                SetProgressMsg("更新操作日志...");
                // The result DataSet goes to UpdateLog; a copy is sent so ds stays available for
                // rebinding. The status text is the first cell of the log call's second table.
                DataSet ds1 = client.UpdateLog(ds.Copy(), shopinfo.Platform, shopinfo.Code);
                if (!string.IsNullOrEmpty(client.err))
                {
                    SetProgressMsg(client.err);
                }
                else
                {
                    if (ds1 != null && ds1.Tables.Count > 1 && ds1.Tables[1].Rows.Count > 0)
                        SetProgressMsg(ds1.Tables[1].Rows[0][0].ToString());
                    else
                        SetProgressMsg("日志更新错误");
                }

                // The grid is rebound to the operation result, which replaces the goods list that
                // was shown before.
                SetControlValue(tool2_gridview_goodslist, ds.Tables[0].DefaultView);
            }
        }
        #endregion

        #region 下架宝贝
        /// <summary>
        /// Delisting uses the same checks and flow as the update click; only the worker's Item call
        /// differs.
        /// </summary>
        private void tool2_btn_delisting_Click(object sender, EventArgs e)
        {
            if (tool2_gridview_goodslist.DataSource == null)
            {
                MessageBox.Show("没有结果集,无法查询!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool b = false;
            if (tool2_gridview_goodslist.Columns[0].HeaderText == "选择")
            {
                for (int i = 0; i < tool2_gridview_goodslist.Rows.Count; i++)
                {
                    DataGridViewRow dr = tool2_gridview_goodslist.Rows[i];
                    if (((DataGridViewCheckBoxCell)dr.Cells[tool2_gridview_goodslist.Columns[0].Name]).Value.ToString() == "True")
                    {
                        b = true;
                    }
                }
            }
            if (b == false)
            {
                MessageBox.Show("请选择数据行后再进行操作!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                if (!worker.IsBusy)
                {
                    string shopInfo = "", shopName = "";
                    if (!GetShopInfoFromTV(out shopInfo, out shopName))
                    {
                        return;
                    }

                    ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);
                    if (!CheckRightShopInfo(shopinfo)) return;

                    SetProgressMsg("商品下架操作开始...");
                    bool IsTZexec = eShop.GetExecShopList("上下架", dbName, shopinfo.Code);
                    if (!IsTZexec)
                    {
                        SetProgressMsg("服务器端正在执行自动上下架,数据同平台不能开启!");
                        worker.WorkerSupportsCancellation = true;
                        worker.CancelAsync();
                        return;
                    }
                    worker.DoWork += new DoWorkEventHandler(
                        tool2_bgWorder_delisting_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_delisting_RunWorkerCompleted);
                    worker.RunWorkerAsync(shopinfo);
                    tool2_btn_delisting.Enabled = false;
                }
                else
                {
                    SetProgressMsg("商品下架任务正在执行中,请稍等...");
                }
            }
        }

        /// <summary>
        /// Logs the outcome and enables the delisting button again on the UI thread.
        /// </summary>
        private void tool2_bgWorder_delisting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("商品下架操作完成");
            }

            tool2_btn_delisting.Enabled = true;
        }

        /// <summary>
        /// Same sequence as the update worker, but with Item.DeListing.
        /// </summary>
        private void tool2_bgWorder_delisting_DoWork(object sender, DoWorkEventArgs e)
        {
            ClientUpDown client = new ClientUpDown();
            Item item = new Item();
            item.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            item.UpdateGoodsonProgressMsg += new DownInfoHandler.UpdateGoodsProgressMsg(UpdateProcess);

            //同步条件对象
            ShopInfo shopinfo = (ShopInfo)e.Argument;

            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {
                SetProgressMsg("授权码为空!");
                return;
            }

            if (tool2_gridview_goodslist.DataSource.GetType() == typeof(DataTable))
            {
                SetProgressMsg("请查询商品，再进行下一步操作");
                return;
            }

            DataTable dt = ((DataView)tool2_gridview_goodslist.DataSource).Table;

            this.Invoke(new MethodInvoker(dt.AcceptChanges));
            DataSet ds = new DataSet();
            // Item gets a copy of the whole table, and its result is copied again so it can be
            // added to the new DataSet.
            ds.Tables.Add(item.DeListing(shopinfo, dt.Copy()).Copy());
            if (ds.Tables[0].Rows.Count == 0)
            {
                SetProgressMsg("请选择需要操作的商品");
                return;
            }
            if (ds != null && ds.Tables.Count > 0) //将在线更新和自动更新的日志写入公共库
            {
                SetProgressMsg("更新操作日志...");
                DataSet ds1 = client.UpdateLog(ds.Copy(), shopinfo.Platform, shopinfo.Code);
                if (!string.IsNullOrEmpty(client.err))
                {
                    SetProgressMsg(client.err);
                }
                else
                {
                    if (ds1 != null && ds1.Tables.Count > 1 && ds1.Tables[1].Rows.Count > 0)
                        SetProgressMsg(ds1.Tables[1].Rows[0][0].ToString());
                    else
                        SetProgressMsg("日志更新错误");
                }
                SetControlValue(tool2_gridview_goodslist, ds.Tables[0].DefaultView);
            }
        }
        #endregion

        #region 上架宝贝
        /// <summary>
        /// Listing uses the same checks and flow as the update click; only the worker's Item call
        /// differs.
        /// </summary>
        private void tool2_btn_listing_Click(object sender, EventArgs e)
        {
            if (tool2_gridview_goodslist.DataSource == null)
            {
                MessageBox.Show("没有结果集,无法查询!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool b = false;
            if (tool2_gridview_goodslist.Columns[0].HeaderText == "选择")
            {
                for (int i = 0; i < tool2_gridview_goodslist.Rows.Count; i++)
                {
                    DataGridViewRow dr = tool2_gridview_goodslist.Rows[i];
                    if (((DataGridViewCheckBoxCell)dr.Cells[tool2_gridview_goodslist.Columns[0].Name]).Value.ToString() == "True")
                    {
                        b = true;
                    }
                }
            }
            if (b == false)
            {
                MessageBox.Show("请选择数据行后再进行操作!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (BackgroundWorker worker = new BackgroundWorker())
            {
                if (!worker.IsBusy)
                {
                    string shopInfo = "", shopName = "";
                    if (!GetShopInfoFromTV(out shopInfo, out shopName))
                    {
                        return;
                    }

                    ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);
                    if (!CheckRightShopInfo(shopinfo)) return;

                    SetProgressMsg("商品上架操作开始...");
                    bool IsTZexec = eShop.GetExecShopList("上下架", dbName, shopinfo.Code);
                    if (!IsTZexec)
                    {
                        SetProgressMsg("服务器端正在执行自动上下架,数据同平台不能开启!");
                        worker.WorkerSupportsCancellation = true;
                        worker.CancelAsync();
                        return;
                    }
                    worker.DoWork += new DoWorkEventHandler(
                        tool2_bgWorder_listing_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_listing_RunWorkerCompleted);
                    worker.RunWorkerAsync(shopinfo);
                    tool2_btn_listing.Enabled = false;
                }
                else
                {
                    SetProgressMsg("商品上架任务正在执行中,请稍等...");
                }
            }
        }

        private void tool2_bgWorder_listing_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("商品上架操作完成");
            }
            tool2_btn_listing.Enabled = true;
        }

        /// <summary>
        /// Same sequence as the update worker, but with Item.Listing.
        /// </summary>
        private void tool2_bgWorder_listing_DoWork(object sender, DoWorkEventArgs e)
        {
            ClientUpDown client = new ClientUpDown();
            Item item = new Item();
            item.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            item.UpdateGoodsonProgressMsg += new DownInfoHandler.UpdateGoodsProgressMsg(UpdateProcess);

            //同步条件对象
            ShopInfo shopinfo = (ShopInfo)e.Argument;

            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {
                SetProgressMsg("授权码为空!");
                return;
            }

            if (tool2_gridview_goodslist.DataSource.GetType() == typeof(DataTable))
            {
                SetProgressMsg("请查询商品，再进行下一步操作");
                return;
            }

            DataTable dt = ((DataView)tool2_gridview_goodslist.DataSource).Table;

            this.Invoke(new MethodInvoker(dt.AcceptChanges));
            DataSet ds = new DataSet();
            // The copied table goes to Item.Listing, and its result is copied so it can join the
            // new DataSet.
            ds.Tables.Add(item.Listing(shopinfo, dt.Copy()).Copy());
            if (ds.Tables[0].Rows.Count == 0)
            {
                SetProgressMsg("请选择需要操作的商品");
                return;
            }
            if (ds != null && ds.Tables.Count > 0) //将在线更新和自动更新的日志写入公共库
            {
                SetProgressMsg("更新操作日志...");
                DataSet ds1 = client.UpdateLog(ds.Copy(), shopinfo.Platform, shopinfo.Code);
                if (!string.IsNullOrEmpty(client.err))
                {
                    SetProgressMsg(client.err);
                }
                else
                {
                    if (ds1 != null && ds1.Tables.Count > 1 && ds1.Tables[1].Rows.Count > 0)
                        SetProgressMsg(ds1.Tables[1].Rows[0][0].ToString());
                    else
                        SetProgressMsg("日志更新错误");
                }

                SetControlValue(tool2_gridview_goodslist, ds.Tables[0].DefaultView);
            }
        }
        #endregion

        /// <summary>
        /// Set on MouseDown over the goods grid; the select, select-all, invert and clear menu
        /// items act on it. A right click that opens the menu raises MouseDown first.
        /// </summary>
        private DataGridView selectdgv;
        private void tool2_gridview_goodslist_MouseDown(object sender, MouseEventArgs e)
        {
            selectdgv = (DataGridView)sender;
        }

        /// <summary>
        /// Clears the log box, which is the only way the prepended log is emptied.
        /// </summary>
        private void 清空ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            com_richTB_Mess.Text = "";
        }

        #region 获得 平台名称 1据 代码 2
        /// <summary>
        /// Uses the first ticked shop under the root: shopInfo gets its 代码 value and shopName gets
        /// the node text. A name with both markers shows two dialogs, because the second test also
        /// matches 默认库房错误. The shop is unticked, but true is still returned because a node was
        /// found. Exceptions give false.
        /// </summary>
        private bool GetShopInfoFromTV(out string shopInfo, out string shopName)
        {
            shopInfo = "";
            shopName = "";

            try
            {
                TreeNode TN_Centre = null;
                if (TV_ShopInfo.Nodes.Count > 0)
                {
                    foreach (TreeNode TN in TV_ShopInfo.Nodes[0].Nodes)
                    {
                        if (TN.Checked)
                        {
                            TN_Centre = TN;
                            shopInfo = GetShopInfoByShopId(TN_Centre.Name, "代码");
                            shopName = TN_Centre.Text;
                            if (TN.Text.Contains("[默认库房错误][默认快递错误]"))
                            {
                                MessageBox.Show("抱歉！您未对店铺进行默认库房默认快递设置，无法进行下载宝贝！", "信息提示");
                                TN.Checked = false;
                            }
                            if (TN.Text.Contains("默认库房错误"))
                            {
                                MessageBox.Show("抱歉！您未选中默认库房，无法进行下载宝贝！", "信息提示");
                                TN.Checked = false;
                            }
                            else if (TN.Text.Contains("默认快递错误"))
                            {
                                MessageBox.Show("抱歉！您未选中默认快递，无法进行下载宝贝！", "信息提示");
                                TN.Checked = false;
                            }
                            break;
                        }
                    }
                }
                if (TN_Centre == null)
                    return false;

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 界面载入OR不载入
        /// <summary>
        /// Index 3 of the interval list selects "60" minutes and index 0 of the state list selects
        /// "全部". The DownInfoHandler goes into a static field on DortaRo.EdbDataCheck, so messages
        /// raised through it appear in this form's log.
        /// </summary>
        private void UpdateGoods_Load(object sender, EventArgs e)
        {
            this.Autotime.SelectedIndex = 3;
            tool2_gridview_goodslist.LoadConfig();
            TV_ShopInfo.Sort();

            //配合DEF_SplitContainer自动伸缩窗口使用
            this.Shown += new EventHandler(UpdateGoods_Shown);
            progressBar1.Visible = false;

            DownInfoHandler d = new DownInfoHandler();
            d.onProgressMsg += new DownInfoHandler.ProgressMsg(SetProgressMsg);
            DortaRo.EdbDataCheck.downInfoHandler = d;

            tool2_ddl_GoodState.SelectedIndex = 0;
        }

        void UpdateGoods_Shown(object sender, EventArgs e)
        {
            //配合DEF_SplitContainer自动伸缩窗口使用
            DEF_Control.DEF_SplitContainer.SetDistance(this);
        }
        #endregion

        #region 刷新店铺信息
        /// <summary>
        /// Reloads shop data on a worker thread. SetShopInfo then moves the tree update onto the UI
        /// thread. No completion handler is attached.
        /// </summary>
        private void 刷新店铺信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerAsync();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ClientTrade client = new ClientTrade();
            SetShopInfo(client.GetShopInfo());
        }
        #endregion

        #region 全选
        /// <summary>
        /// The button's own text holds the state: 全选 ticks every visible row and changes to 取消, and
        /// 取消 unticks them all and changes back.
        /// </summary>
        private void tool2_toolStripButton_SelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                bool check;
                if (tool2_gridview_goodslist.DataSource != null)
                {
                    if (tool2_toolStripButton_SelectAll.Text == "全选")
                    {
                        check = true;
                        tool2_toolStripButton_SelectAll.Text = "取消";
                    }
                    else
                    {
                        check = false;
                        tool2_toolStripButton_SelectAll.Text = "全选";
                    }
                }
                else
                {
                    MessageBox.Show("未选中任何结果集！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tool2_toolStripButton_SelectAll.Text = "全选";
                    return;
                }

                if (tool2_gridview_goodslist.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < tool2_gridview_goodslist.Rows.Count; i++)
                    {
                        DataGridViewCell dc = tool2_gridview_goodslist.Rows[i].Cells[0];
                        ((DataGridViewCheckBoxCell)dc).Value = check;

                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 选择、全选、反选、取消

        /// <summary>
        /// Ticks exactly the highlighted rows and unticks all the others.
        /// </summary>
        private void 选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dr.Cells[0]).Value = dr.Selected;
                    }
                }
            }
        }

        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dr.Cells[0]).Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Inverts each tick box; a DBNull value prints as "" and is treated as False, so it
        /// becomes ticked.
        /// </summary>
        private void 反选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dr = selectdgv.Rows[i];
                        string temp = ((DataGridViewCheckBoxCell)dr.Cells[0]).Value.ToString();
                        if (temp == "")
                            temp = "False";
                        ((DataGridViewCheckBoxCell)dr.Cells[0]).Value = !Convert.ToBoolean(temp);
                    }
                }
            }
        }

        private void 取消选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dr.Cells[0]).Value = false;
                    }
                }
            }
        }
        #endregion

        #region 读取系统产品
        /// <summary>
        /// Disables the button until the worker completes or a check fails; each failure path
        /// enables it again.
        /// </summary>
        private void tool2_btn_ReadEdbGood_Click(object sender, EventArgs e)
        {
            label1.Visible = false;
            progressBar1.Visible = false;
            tool2_btn_ReadEdbGood.Enabled = false;
            string shopInfo = "", shopName = "";
            if (!GetShopInfoFromTV(out shopInfo, out shopName))
            {
                MessageBox.Show("未选择店铺，无法读取产品数据！", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tool2_btn_ReadEdbGood.Enabled = true;
                return;
            }

            ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);
            if (!CheckRightShopInfo(shopinfo)) return;

            SetProgressMsg("读取[" + shopinfo.Name + "]在系统中库存");

            BackgroundWorker bgworker = new BackgroundWorker();
            bgworker.DoWork += new DoWorkEventHandler(GetGoodWorker_DoWork);
            bgworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetGoodWorker_RunWorkerCompleted);
            bgworker.RunWorkerAsync(shopinfo);
        }

        private void GetGoodWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("读取库存完成");
            }
            tool2_btn_ReadEdbGood.Enabled = true;
        }

        /// <summary>
        /// Tables[1] of the goods list is bound for the update actions, and Column25 (网店库存) is
        /// hidden for this source. An error in client.err is logged whether or not data came back.
        /// </summary>
        private void GetGoodWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ShopInfo shopinfo = (ShopInfo)e.Argument;
            ClientUpDown client = new ClientUpDown();
            DataSet ds = client.GetGoodsList(shopinfo.Platform, shopinfo.Code);
            if (ds != null && ds.Tables.Count > 1)
            {
                Column25.Visible = false;
                SetProgressMsg("读取在系统中库存" + ds.Tables[1].Rows.Count + "条商品适用于执行上下架！");
                SetControlValue(tool2_gridview_goodslist, ds.Tables[1].DefaultView);
            }
            if (!string.IsNullOrEmpty(client.err))
                SetProgressMsg(client.err);
            tool2_toolStripButton_SelectAll.Text = "全选";
        }
        #endregion

        #region 自动上下架
        /// <summary>
        /// Runs the server gate once on the UI thread, then starts a background thread that repeats
        /// the whole cycle at the chosen interval. The thread name is recorded against the shop
        /// name, so killautothread can tell that a thread was started.
        /// </summary>
        private void tool2_btn_AutoUpDown_Click(object sender, EventArgs e)
        {
            label1.Visible = false;
            progressBar1.Visible = false;
            tool2_btn_AutoUpDown.Enabled = false;
            string shopInfo = "", shopName = "";
            if (!GetShopInfoFromTV(out shopInfo, out shopName))
            {
                MessageBox.Show("未选择店铺，请选择店铺在进行自动上下架......", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tool2_btn_AutoUpDown.Enabled = true;
                return;
            }

            ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);

            bool IsTZexec = eShop.GetExecShopList("上下架", dbName, shopinfo.Code);
            if (!IsTZexec)
            {
                SetProgressMsg("服务器端正在执行定时上下架,数据同平台不能开启!");
                tool2_btn_AutoUpDown.Enabled = true;
                return;
            }

            // t is static, so it is shared by every UpdateGoods instance; starting again replaces
            // the reference to any earlier thread.
            t = new Thread(new ParameterizedThreadStart(ExecUpdategoods));
            t.Name = "AutoUpDownThread";
            AutoUpDownthreaddic[shopName] = t.Name;
            t.IsBackground = true;
            t.Start();//启动
        }

        private static Thread t;
        /// <summary>
        /// Each pass reads the ticked shop again, checks keys and the server gate, reads goods,
        /// runs Item.AutoUpDown, logs the result and rebinds the grid. Unticking the shop ends the
        /// loop on the next pass. Returns inside try still pass through finally, so the wait
        /// message and sleep run once more before the thread ends.
        /// </summary>
        private void ExecUpdategoods(object obj)
        {
            string shopInfo, shopName;
            ClientUpDown client = new ClientUpDown();
            Item _item = new Item();
            // The interval is read once when the thread starts; changing the combo box later does
            // not affect a loop that is already running.
            int atime = Convert.ToInt32(Autotime.Text);

            while (true)
            {
                DataSet GetOnlineGoodsds = new DataSet();
                DataSet shangxiajiards = new DataSet();
                DataSet log = new DataSet();

                if (!GetShopInfoFromTV(out shopInfo, out shopName))
                {
                    SetProgressMsg("选择店铺已取消，自动上下架功能停止......");
                    tool2_btn_AutoUpDown.Enabled = true;
                    t.Abort();
                    return;
                }

                try
                {
                    SetProgressMsg("开始执行自动上下架");

                    ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);
                    if (!CheckRightShopInfo(shopinfo)) { tool2_btn_AutoUpDown.Enabled = true; return; }

                    bool IsTZexec = eShop.GetExecShopList("上下架", dbName, shopinfo.Code);
                    if (!IsTZexec)
                    {
                        SetProgressMsg("服务器端正在执行定时上下架,数据同平台不能开启!");
                        tool2_btn_AutoUpDown.Enabled = true;
                        t.Abort();
                        return;
                    }

                    GetOnlineGoodsds = client.GetGoodsList(shopinfo.Platform, shopinfo.Code);
                    if (GetOnlineGoodsds != null && GetOnlineGoodsds.Tables.Count > 1)
                    {
                        Column25.Visible = false;
                        SetProgressMsg("读取" + GetOnlineGoodsds.Tables[1].Rows.Count + "条商品适用于执行上下架！");
                        SetControlValue(tool2_gridview_goodslist, GetOnlineGoodsds.Tables[1].DefaultView);
                        // After RemoveAt(0), the goods table bound above becomes Tables[0], so the
                        // msg check and AutoUpDown both work on that table.
                        GetOnlineGoodsds.Tables.RemoveAt(0);

                        // A non-empty msg in the first goods row is logged and ends the automatic
                        // loop.
                        if (GetOnlineGoodsds.Tables[0].Rows.Count > 0 && GetOnlineGoodsds.Tables[0].Columns.Contains("msg")
                            && !string.IsNullOrEmpty(GetOnlineGoodsds.Tables[0].Rows[0]["msg"].ToString()))
                        {
                            SetProgressMsg(GetOnlineGoodsds.Tables[0].Rows[0]["msg"].ToString());
                            tool2_btn_AutoUpDown.Enabled = true;
                            return;
                        }

                        shangxiajiards = _item.AutoUpDown(shopinfo, GetOnlineGoodsds);

                        if (shangxiajiards != null && shangxiajiards.Tables.Count > 0)
                        {
                            SetProgressMsg("开始更新操作日志");
                            log = client.AutoUpdateLog(shangxiajiards.Copy(), shopinfo.Platform, shopinfo.Code);
                            if (!string.IsNullOrEmpty(client.err))
                            {
                                SetProgressMsg(client.err);
                            }
                            else
                            {
                                if (log != null && log.Tables.Count > 1 && log.Tables[1].Rows.Count > 0)
                                    SetProgressMsg(log.Tables[1].Rows[0][0].ToString());
                                else
                                    SetProgressMsg("日志更新错误");
                            }
                            SetControlValue(tool2_gridview_goodslist, GetOnlineGoodsds.Tables[0].DefaultView);
                        }
                        if (shangxiajiards == null)
                        {
                            SetProgressMsg("执行自动上下架异常,请重试,重试不行请联系E店宝技术人员");
                        }
                    }
                    else
                    {
                        SetProgressMsg("读取网店产品数据失败......");
                    }
                }
                catch (Exception ex)
                {
                    string error = ex.ToString();
                    // Exceptions are appended to a log file under the startup folder, and the loop
                    // continues after the sleep.
                    DortaRo.Common.Log.WriteLogs("", "", "", error, Application.StartupPath + "\\数据同步平台自动上下架bug1.log", false);
                }
                finally
                {
                    if (GetOnlineGoodsds != null) GetOnlineGoodsds.Dispose();
                    if (shangxiajiards != null) shangxiajiards.Dispose();
                    if (log != null) log.Dispose();
                    SetProgressMsg("上下架操作完成,下次执行将在" + atime + "分钟之后执行");
                    // Minutes are converted to milliseconds; for example 60 gives 60*1000*60 =
                    // 3,600,000. The largest choice, 540, gives 32,400,000, which fits in an int.
                    Thread.Sleep(atime * 1000 * 60);
                }
            }
        }
        #endregion

        #region 监听回车执行查询功能
        /// <summary>
        /// KeyPreview is on, so the form gets Enter (character 13) before the focused control does.
        /// Enter runs tool2_btn_Search_Click, which has the same body as the 查询 button's handler.
        /// </summary>
        private void UpdateGoods_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                tool2_btn_Search_Click(sender, e);
            }
        }
        #endregion

        #region 销毁自动上下架的线程
        /// <summary>
        /// Maps shop name to thread name. Only its Count is read, and that is how killautothread
        /// decides whether a thread was started.
        /// </summary>
        private static Dictionary<string, string> AutoUpDownthreaddic = new Dictionary<string, string>();
        /// <summary>
        /// Static so it can be called without a form instance. Short-circuiting on an empty
        /// dictionary avoids reading t before any thread exists. The abort runs on a separate
        /// background thread, so the caller returns as soon as that thread has started.
        /// </summary>
        public static void killautothread()
        {
            try
            {
                if (AutoUpDownthreaddic.Count != 0 && t.IsAlive)
                {
                    AutoUpDownthreaddic.Clear();
                    Thread d = new Thread(new ParameterizedThreadStart(Abort));
                    d.IsBackground = true;
                    d.Start(t);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Thread entry for killautothread: casts its argument to Thread, aborts it and swallows
        /// any exception.
        /// </summary>
        private static void Abort(object obj)
        {
            try
            {
                ((Thread)obj).Abort();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// The designer wires the 下载宝贝 button to this handler. Yes or No stores the import choice,
        /// and the state filters are copied before the worker starts, so the worker never reads
        /// those controls.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)//下载宝贝
        {
            label1.Visible = false;
            progressBar1.Visible = false;
            Column25.Visible = true;
            switch (MessageBox.Show("下载宝贝后是否导入到软件?\n "
                    + "\"是\"将宝贝导入软件中,\"否\"不导入软件,直接进行手动操作", "下载宝贝",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    tool2_IsImportGood = true;
                    break;
                case DialogResult.No:
                    tool2_IsImportGood = false;
                    break;
                case DialogResult.Cancel:
                    return;
            }
            try
            {
                tool2_Item_State = tool2_ddl_GoodState.Text;
                tool2_Item_StateName = tool2_txt_GoodStateName.Text;

                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    if (!worker.IsBusy)
                    {
                        string shopInfo = "", shopName = "";
                        // Stops with a warning when no shop is ticked; GetShopInfoFromTV has
                        // already shown its own dialogs for marker names.
                        if (!GetShopInfoFromTV(out shopInfo, out shopName))
                        {
                            MessageBox.Show("未选择店铺，不能执行下载宝贝！", "信息提示！",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (shopName.Contains("默认库房错误") || shopName.Contains("默认快递错误"))
                        {
                            return;
                        }

                        ShopInfo shopinfo = BaseClass.ShopInfoParse(shopInfo);

                        if (!CheckRightShopInfo(shopinfo)) return;

                        SetProgressMsg("同步商品开始...");
                        bool IsTZexec = eShop.GetExecShopList("同步商品", dbName, shopinfo.Code);
                        if (!IsTZexec)
                        {
                            SetProgressMsg("服务器端正在执行同步商品,数据同平台不能开启!");
                            worker.WorkerSupportsCancellation = true;
                            worker.CancelAsync();
                            return;
                        }
                        worker.DoWork += new DoWorkEventHandler(
                            tool2_bgWorder_dwonGoods_DoWork);
                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_dwonGoods_RunWorkerCompleted);
                        worker.RunWorkerAsync(shopinfo);
                        toolStripButton2.Enabled = false;
                    }
                    else
                    {
                        SetProgressMsg("同步商品任务正在执行中,请稍等...");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The designer wires the 查询 button to this handler. It builds the same filter as
        /// tool2_btn_Search_Click, which Enter runs.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)//查询
        {
            if (tool2_gridview_goodslist.DataSource == null)
            {
                MessageBox.Show("没有结果集,无法查询!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (tool2_gridview_goodslist.Columns[0].HeaderText == "选择")
            {
                for (int i = 0; i < tool2_gridview_goodslist.Rows.Count; i++)
                {
                    DataGridViewRow dr = tool2_gridview_goodslist.Rows[i];
                    ((DataGridViewCheckBoxCell)dr.Cells[tool2_gridview_goodslist.Columns[0].Name]).Value = false;
                }
            }

            //将表绑定到视图，然后用过视图的筛选功能进行筛选
            DataView dt = (DataView)tool2_gridview_goodslist.DataSource;
            string state = tool2_ddl_GoodState.Text;
            string sku = tool2_txt_Sku.Text;
            string filter = string.Empty;
            if (state != "全部")
            {
                filter = "网店产品状态='" + state + "'";
            }
            if (!string.IsNullOrEmpty(sku))
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    filter = filter + " and 条形码 LIKE'%" + sku.Replace("'", "''") + "%'";
                }
                else
                {
                    filter = "条形码 LIKE'%" + sku.Replace("'", "''") + "%'";
                }
            }
            dt.RowFilter = filter;
            tool2_gridview_goodslist.DataSource = dt;
            tool2_toolStripButton_SelectAll.Text = "全选";
        }

        #region 弃用代码
        /// <summary>
        /// Wired to ItemClicked on the second toolbar. The body is empty, so each button's own
        /// Click handler does all the work.
        /// </summary>
        private void ToolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)//弃用
        {
        }
        #endregion
    }
}
