/*
 * Fills a checkbox tree with shops from a DataSet, then lets the user download, read and save one
 * shop's categories in a grid, doing the remote work on BackgroundWorker threads. The tree is
 * filled by SetShopInfo, either from the constructor or from the refresh menu's worker.
 * GetShopInfoFromTV finds the checked shop and, through GetShopInfoByShopId, returns its "代码"
 * value, which ShopInfoParse turns into the ShopInfo given to each worker. The download and read
 * workers bind the grid and then set loadedShopInfo on the UI thread, and the save handler needs
 * that field, so a read or download must come before a save. All progress text goes through
 * SetProgressMsg, which moves to the UI thread and puts the newest line on top of the message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using bririTra.DEF_Control;
using DortaRo;

namespace bririTra
{
    public partial class CategoryRun : Form
    {
        public CategoryRun()
        {
            InitializeComponent();
            // CheckForIllegalCrossThreadCalls is a static property, so this turns off the
            // cross-thread check for every control in the process, not just this form. Most
            // updates below still go through Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
        }
        private volatile bool _shouldStop;

        /// <summary>
        /// Chains to the parameterless constructor so that InitializeComponent has created
        /// TV_ShopInfo before SetShopInfo fills it.
        /// </summary>
        public CategoryRun(DataSet ds)
            : this()
        {
            SetShopInfo(ds);
            TV_ShopInfo.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
            TV_ShopInfo.AfterCheck += new TreeViewEventHandler(tv_AfterCheck);
        }
        public void RequestStop()
        {
            _shouldStop = true;
        }
        /// <summary>
        /// Holds Tables[1] of the last DataSet passed to SetShopInfo that had at least two tables.
        /// GetShopInfoByShopId filters this table, and while it is null every lookup returns "".
        /// </summary>
        private DataTable dt_ShopInfo;
        /// <summary>
        /// Shared by the read worker and the save handler, which check its err property after each
        /// call. The download worker creates its own instance.
        /// </summary>
        private bririTra.DAL.ClientCategory clientCategory = new bririTra.DAL.ClientCategory();
        private int count = 0;
        // Shop whose categories are currently shown in the grid. Only touched on the UI thread.
        private bririTra.BLL.ShopInfo? loadedShopInfo;

        /// <summary>
        /// May be called from a worker thread. In that case Invoke re-runs it on the UI thread and
        /// blocks the caller until the tree is rebuilt.
        /// </summary>
        private void SetShopInfo(DataSet ds)
        {
            if (this.InvokeRequired)
            {
                SetShopInfoEventHandler d = new SetShopInfoEventHandler(SetShopInfo);
                this.Invoke(d, new object[] { ds });
            }
            else
            {

                TreeView tv = TV_ShopInfo;
                TreeNode rootNode;

                // The root node is created only on the first call. Later calls reuse Nodes[0] and
                // only replace its children.
                if (tv.Nodes.Count == 0)
                {
                    rootNode = new TreeNode("店铺信息");
                    rootNode.Name = "店铺信息";
                    tv.Nodes.Add(rootNode);
                }
                else
                    rootNode = tv.Nodes[0];
                // All old shop nodes are cleared, so the ContainsKey branch below is reached only
                // when one table has two rows with the same shop code. In that case the later
                // row's name replaces the earlier text.
                rootNode.Nodes.Clear();
                // Shop rows live in Tables[1]. A null DataSet or one with fewer than two tables
                // leaves only the empty root.
                if (ds != null && ds.Tables.Count > 1)
                {
                    dt_ShopInfo = ds.Tables[1];

                    foreach (DataRow row in dt_ShopInfo.Rows)
                    {
                        string code = row["店铺编号"].ToString();
                        string platformShopName = row["平台店铺名称"].ToString();
                        // Only rows whose platform shop name contains "[淘宝]" become nodes. The
                        // node's Name holds the shop code, which later serves as the key for
                        // lookups and removal, and its Text holds the displayed name.
                        if (platformShopName.Contains("[淘宝]"))
                        {

                            if (rootNode.Nodes.ContainsKey(code))
                            {
                                rootNode.Nodes[code].Text = platformShopName;
                            }
                            else
                            {
                                TreeNode tnode = new TreeNode();
                                tnode.Name = code;
                                tnode.Text = platformShopName;
                                rootNode.Nodes.Add(tnode);
                            }

                        }
                    }

                    // Keys are gathered first and removed afterwards, because removing nodes from
                    // rootNode.Nodes while the foreach walks it would break the enumeration. A
                    // node is dropped when its code finds no row, or finds a row whose "店铺编号" is
                    // empty.
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();

                    foreach (TreeNode tnode in rootNode.Nodes)
                    {

                        if (string.IsNullOrEmpty(GetShopInfoByShopId(tnode.Name, "店铺编号")))
                        {
                            dictionary.Add(tnode.Name, "");
                        }
                    }
                    foreach (KeyValuePair<string, string> kv in dictionary)
                    {
                        rootNode.Nodes.RemoveByKey(kv.Key);
                    }
                }
                else
                    rootNode.Nodes.Clear();
                // Checkboxes are enabled after filling, because GetShopInfoFromTV decides which
                // shop is chosen by reading each node's Checked state.
                tv.ExpandAll();
                TV_ShopInfo.CheckBoxes = true;
            }
        }

        /// <summary>
        /// Keeps at most one shop checked: checking a child unchecks every sibling. Each of those
        /// unchecks raises AfterCheck again, but with Checked false, so the recursion stops after
        /// one level. The root has no parent, so checking it has no effect on others.
        /// </summary>
        private void tv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null && e.Node.Checked)
            {
                foreach (TreeNode tnode in e.Node.Parent.Nodes)
                {
                    if (e.Node != tnode)
                        tnode.Checked = false;
                }
            }
        }
        /// <summary>
        /// Selecting a node checks it, and tv_AfterCheck then unchecks its siblings. Clicking a
        /// shop's name is therefore enough to make it the single chosen shop.
        /// </summary>
        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.IsSelected)
            {
                e.Node.Checked = e.Node.IsSelected;
            }
            else
            {
                e.Node.Checked = false;
            }

        }

        /// <summary>
        /// Fetches the shop list on a new worker thread so the UI stays responsive. worker_DoWork
        /// hands the result to SetShopInfo, which marshals back to the UI thread.
        /// </summary>
        private void 刷新店铺信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerAsync();

        }
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var aClient = new bririTra.DAL.ClientTrade();
            SetShopInfo(aClient.GetShopInfo());
        }

        /// <summary>
        /// 根据shopid找到店铺信息
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="columnName"></param>
        private string GetShopInfoByShopId(string shopId, string columnName)
        {
            // Returns the named column of the first row whose "店铺编号" equals shopId. It returns ""
            // when the table is null or no row matches.
            if (dt_ShopInfo != null)
            {
                // Single quotes are doubled so that a code such as ab'c becomes 'ab''c' in the
                // filter and is matched as text rather than ending the literal. A null shopId is
                // searched as "".
                DataRow[] rows = dt_ShopInfo.Select(string.Format("店铺编号='{0}'", (shopId ?? "").Replace("'", "''")));
                if (rows.Length > 0)
                {
                    return rows[0][columnName].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void CategoryRun_Load(object sender, EventArgs e)
        {


            tool2_gridview_Categorylist.LoadConfig();
            TV_ShopInfo.Sort();
            // Once the form is shown, the form itself is passed to DEF_SplitContainer.SetDistance.
            Shown += new EventHandler(UpdateGoods_Shown);
            #region 注册委托
            // Connects the ProgressMsg event of a new DownInfoHandler to this form's message box
            // and hands that handler to EdbDataCheck.
            DownInfoHandler downinfo = new DownInfoHandler();
            downinfo.onProgressMsg += new DownInfoHandler.ProgressMsg(this.SetProgressMsg);
            EdbDataCheck.downInfoHandler = downinfo;
            #endregion
        }

        void UpdateGoods_Shown(object sender, EventArgs e)
        {
            bririTra.DEF_Control.DEF_SplitContainer.SetDistance(this);
        }
        void Category_Shown(object sender, EventArgs e)
        {
            bririTra.DEF_Control.DEF_SplitContainer.SetDistance(this);
        }
        /// <summary>
        /// From a worker thread, Invoke runs this again on the UI thread and blocks the worker
        /// until the text is written. Each message is placed before the old text, so the newest is
        /// on top. For example, "保存成功" at 09:05:00 becomes the line "[yyyy-MM-dd 09:05:00]保存成功"
        /// above earlier lines. Exceptions are swallowed so that a failed message never stops the
        /// caller.
        /// </summary>
        private void SetProgressMsg(string msg)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg SetPos = new DownInfoHandler.ProgressMsg(this.SetProgressMsg);
                    this.Invoke(SetPos, new object[] { msg });
                }
                else
                {
                    try
                    {
                        this.com_richTB_Mess.Text = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + msg + "\r\n" + com_richTB_Mess.Text;

                    }
                    catch { }
                }
            }
            catch { }
        }



        /// <summary>
        /// A second download is blocked by disabling the button once the worker starts.
        /// RunWorkerCompleted enables it again.
        /// </summary>
        private void tool1_btn_Down_Click(object sender, EventArgs e)
        {

            try
            {
                using (System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker())
                {
                    if (worker.IsBusy == false)
                    {
                        string shopInfo, shopname;
                        // A false result means no shop node is checked.
                        if (!GetShopInfoFromTV(out shopInfo, out shopname))
                        {
                            MessageBox.Show("未选择店铺，不能执行下载类目！", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // GetShopInfoFromTV has already shown a warning and unchecked the node for
                        // these tags, but shopname still holds the text, so this returns without a
                        // second message.
                        if (shopname.Contains("默认库房错误")||shopname.Contains("默认快递错误"))
                        {
                           return;
                        }


                        // shopInfo is the "代码" column of the checked shop's row. It is parsed
                        // here, and the download stops, with a message box, if either key is
                        // empty.
                        bririTra.BLL.ShopInfo shopinfo = bririTra.BLL.BaseClass.ShopInfoParse(shopInfo);
                        if (!CheckRightShopInfo(shopinfo))
                            return;

                        worker.DoWork += new System.ComponentModel.DoWorkEventHandler(tool1_bgWorder_downCategories_DoWork);
                        worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(tool1_bgWorder_downCategories_RunWorkerCompleted);
                        // The parsed ShopInfo is passed as the argument, so the worker never reads
                        // the tree, which might change while the worker runs.
                        worker.RunWorkerAsync(shopinfo);
                        tool1_btn_Down.Enabled = false;
                    }
                    else
                    {
                        SetProgressMsg("下载类目任务正在执行中,请稍等...");

                    }
                }

            }
            catch
            {
            }
        }

        private void tool1_bgWorder_downCategories_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {


            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }

            tool1_btn_Down.Enabled = true;
        }

        /// <summary>
        /// Runs on the worker thread in stages: fetch categories for the shop, write them into the
        /// system with DownCategory_ds, then read them back and bind the grid. Each stage reports a
        /// message and returns early on error. Any exception is caught below and reported as text.
        /// </summary>
        private void tool1_bgWorder_downCategories_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                var aClient = new bririTra.DAL.ClientCategory();
                var categoryDown = new bririTra.BLL.OPCategoryDown();
                #region 消息通知
                categoryDown.onProgressMsg += new DownInfoHandler.ProgressMsg(this.SetProgressMsg);
                #endregion
                bririTra.BLL.ShopInfo aInfo = (bririTra.BLL.ShopInfo)e.Argument;
                // Key1 and Key2 are checked again here, because this method only sees the parsed
                // ShopInfo.
                if (string.IsNullOrEmpty(aInfo.Key1) || string.IsNullOrEmpty(aInfo.Key2))
                {
                    this.SetProgressMsg("授权码为空!");
                    return;
                }
                string err = string.Empty;
                DataSet ds_cat = categoryDown.GetCategories(aInfo, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    SetProgressMsg(string.Format("类目下载异常,异常信息：{0}", err));
                    return;
                }
                string err1 = string.Empty;
                if (ds_cat != null && ds_cat.Tables.Count > 0)
                {
                    SetProgressMsg("开始下载类目...");
                    SetProgressMsg(string.Format("下载[{0}]店铺类目到系统中", aInfo.Name));
                    // DataSet.Copy passes a separate copy of the data, so ds_cat, whose Tables[0]
                    // row count is reported below, is not handed on itself.
                    DataSet ds = aClient.DownCategory_ds(ds_cat.Copy(), aInfo.Platform, aInfo.Code, out err1);
                    if (!string.IsNullOrEmpty(aClient.err))
                    {
                        SetProgressMsg(string.Format("类目下载失败：{0}", aClient.err));
                        return;
                    }
                    // The first cell of the result's Tables[1] carries the server's result
                    // message, which is shown before the count.
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        SetProgressMsg(ds.Tables[1].Rows[0][0].ToString());
                        SetProgressMsg(string.Format("类目下载成功,下载类目{0}条", ds_cat.Tables[0].Rows.Count));
                    }

                    if (ds != null && ds.Tables.Count > 1)
                    {
                        SetProgressMsg("读取[" + aInfo.Name + "]在系统中类目");
                        DataSet CaDB = aClient.ReadCategory_ds(aInfo.Code);
                        SetProgressMsg("读取店铺中的" + CaDB.Tables[1].Rows.Count + "条类目");
                        // The grid is bound through Invoke. The next Invoke then copies column 0
                        // of each table row into the checkbox cell of the grid row at the same
                        // index, which assumes row i of the grid shows row i of the table.
                        SetControlValue(tool2_gridview_Categorylist, CaDB.Tables[1].DefaultView);
                        this.Invoke((MethodInvoker)delegate
                        {
                            for (int i = 0; i < CaDB.Tables[1].Rows.Count; i++)
                            {
                                tool2_gridview_Categorylist.Rows[i].Cells[0].Value = CaDB.Tables[1].Rows[i][0].ToString();
                            }
                            // Set in the same UI-thread block as the grid fill, so the save
                            // handler only sees this shop once the grid holds its rows. Because
                            // .Value is read later, ShopInfo is a nullable value type and the
                            // assignment stores a copy.
                            loadedShopInfo = aInfo;
                        });
                        if (!string.IsNullOrEmpty(aClient.err))
                        {
                            SetProgressMsg(string.Format("类目读取失败：{0}", aClient.err));
                            return;
                        }
                        SetProgressMsg("读取类目完成，可以进行类目勾选");
                    }

                }
            }
            catch (Exception ec)
            {
                SetProgressMsg("类目下载出现了错误:" + ec.Message);
            }
        }

        /// <summary>
        /// Returns false, after showing a message box, when either key is null or empty. Both
        /// button handlers run this before any worker starts.
        /// </summary>
        private bool CheckRightShopInfo(bririTra.BLL.ShopInfo shopinfo)
        {
            if (string.IsNullOrEmpty(shopinfo.Key1) || string.IsNullOrEmpty(shopinfo.Key2))
            {
                MessageBox.Show("授权码为空!");
                return false;
            }
            else { return true; }
        }
        /// <summary>
        /// 消息，用于提示操作信息
        /// </summary>
        /// <param name="msg"></param>
        private void SetProgressMsgQO(string msg)
        {
            if (this.InvokeRequired)
            {
                SetMsgEventHandler setMsg = new SetMsgEventHandler(SetProgressMsgQO);
                this.Invoke(setMsg, new object[] { msg });
            }
            else
            {
                try
                {
                    this.com_richTB_Mess.Text = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + msg + "\r\n" + com_richTB_Mess.Text;

                }
                catch { }
            }
        }

        /// <summary>
        /// The button is disabled first and re-enabled on each early return and in
        /// GetGoodWorker_RunWorkerCompleted, so only one read from this button runs at a time.
        /// </summary>
        private void tool1_btn_Read_Click(object sender, EventArgs e)
        {
            this.tool1_btn_Read.Enabled = false;
            string shopInfo, shopname;
            if (!GetShopInfoFromTV(out shopInfo, out shopname))
            {
                MessageBox.Show("未选择店铺，无法读取产品数据！", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tool1_btn_Read.Enabled = true;
                return;
            }
            else
            {
                bririTra.BLL.ShopInfo shopinfo = bririTra.BLL.BaseClass.ShopInfoParse(shopInfo);

                if (!CheckRightShopInfo(shopinfo))
                {
                    tool1_btn_Read.Enabled = true;
                    return;
                }
                SetProgressMsg("读取[" + shopinfo.Name + "]在系统中类目");

                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += new System.ComponentModel.DoWorkEventHandler(GetGoodWorker_DoWork);
                worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(GetGoodWorker_RunWorkerCompleted);
                worker.RunWorkerAsync(shopinfo);
            }


        }

        /// <summary>
        /// Follows the same bind-then-copy path as the download worker, but through the shared
        /// clientCategory. A result with fewer than two tables changes nothing. Exceptions are
        /// caught here, so the completed handler sees no error and still prints "读取类目完成".
        /// </summary>
        void GetGoodWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var shopInfo = (bririTra.BLL.ShopInfo)e.Argument;
                DataSet CaDB = clientCategory.ReadCategory_ds(shopInfo.Code);
                if (CaDB != null && CaDB.Tables.Count > 1)
                {
                    SetProgressMsg("读取店铺中的" + CaDB.Tables[1].Rows.Count + "条类目");
                    SetControlValue(tool2_gridview_Categorylist, CaDB.Tables[1].DefaultView);
                    this.Invoke((MethodInvoker)delegate
                    {
                        for (int i = 0; i < CaDB.Tables[1].Rows.Count; i++)
                        {
                            tool2_gridview_Categorylist.Rows[i].Cells[0].Value = CaDB.Tables[1].Rows[i][0].ToString();
                        }
                        loadedShopInfo = shopInfo;
                    });
                    if (!string.IsNullOrEmpty(clientCategory.err))
                    {
                        SetProgressMsg(string.Format("读取时出现了错误，错误信息：{0}", clientCategory.err));
                    }
                }

            }
            catch (Exception ec)
            {
                SetProgressMsg("类目读取出现了错误:" + ec.Message);
            }
        }
        /// <summary>
        /// Lets Invoke call SetControlValue again with the same two arguments.
        /// </summary>
        delegate void SetControlValueEventHandler(Control c, object obj);
        /// <summary>
        /// Assigns a value on the UI thread according to the control's exact type. Because
        /// GetType() is compared with ==, a subclass matches only if it is listed.
        /// tool2_gridview_Categorylist is a DEF_DataGridView, so the third branch sets its
        /// DataSource. Exceptions are swallowed.
        /// </summary>
        private void SetControlValue(Control c, object obj)
        {
            if (this.InvokeRequired)
            {
                SetControlValueEventHandler setValue = new SetControlValueEventHandler(SetControlValue);
                this.Invoke(setValue, new object[] { c, obj });
            }
            else
            {
                try
                {
                    if (c.GetType() == typeof(TextBox))
                    {
                        ((TextBox)c).Text = obj.ToString();

                    }
                    if (c.GetType() == typeof(DataGridView))
                    {
                        ((DataGridView)c).DataSource = obj;
                    }
                    if (c.GetType() == typeof(DEF_Control.DEF_DataGridView))
                    {
                        ((DEF_Control.DEF_DataGridView)c).DataSource = obj;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so the button can be enabled again
        /// directly.
        /// </summary>
        void GetGoodWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                SetProgressMsg(e.Error.Message);
            }
            else
            {
                SetProgressMsg("读取类目完成");

            }
            this.tool1_btn_Read.Enabled = true;

        }

        /// <summary>
        /// 从tree中获取店铺数据
        /// </summary>
        /// <param name="shopInfo"></param>
        /// <param name="shopName"></param>
        private bool GetShopInfoFromTV(out string shopInfo, out string shopName)
        {
            // Takes the first checked child of the root; tv_AfterCheck keeps at most one. It
            // returns true once a node is found, even when an error tag makes it show a warning
            // and uncheck the node, and it returns false when nothing is checked or an exception
            // occurs.
            shopInfo = "";
            shopName = "";
            try
            {
                TreeNode checknode = null;
                if (TV_ShopInfo.Nodes.Count > 0)
                {

                    foreach (TreeNode node in TV_ShopInfo.Nodes[0].Nodes)
                    {
                        if (node.Checked)
                        {
                            checknode = node;
                            shopInfo = GetShopInfoByShopId(checknode.Name, "代码");
                            shopName = checknode.Text;
                            // The combined tag is tested first. So text holding both tags gets one
                            // message for both, and text holding only "默认快递错误" reaches the last
                            // branch.
                            if (node.Text.Contains("[默认库房错误][默认快递错误]"))
                            {
                                MessageBox.Show("抱歉！您未对店铺进行默认库房默认快递设置，无法进行下载类目！", "信息提示");
                                node.Checked = false;
                            }
                            else
                            {
                                if (node.Text.Contains("默认库房错误"))
                                {
                                    MessageBox.Show("抱歉！您未选中默认库房，无法进行下载类目！", "信息提示");
                                    node.Checked = false;
                                }
                                else
                                {
                                    if (node.Text.Contains("默认快递错误"))
                                    {
                                        MessageBox.Show("抱歉！您未选中默认快递，无法进行下载类目！", "信息提示");
                                        node.Checked = false;
                                    }
                                }
                                
                            }
                            // Stops at the first checked node. Unchecking it above only changes
                            // its Checked state, not the collection being walked.
                            break;

                        }
                    }

                }
                if (checknode == null)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void tool1_btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                string shopInfo, shopname;
                // Stays true unless some row's save reports an error, and controls whether "保存成功"
                // is shown at the end.
                var err = true;
                if (!GetShopInfoFromTV(out shopInfo, out shopname))
                {
                    return;
                }
                // Grid rows are saved for the shop they were read from, not the one now checked.
                // So a user who checks another shop after reading still writes to the first shop.
                if (loadedShopInfo == null)
                {
                    return;
                }
                bririTra.BLL.ShopInfo shopinfo = loadedShopInfo.Value;
                // A fresh read from the server supplies the stored flags that the grid's flags are
                // compared with.
                DataSet ds_cat_old = clientCategory.ReadCategory_ds(shopinfo.Code);
                int count1 = 0;
                if (this.tool2_gridview_Categorylist.Rows.Count != 0)
                {
                    SetProgressMsg("开始保存[" + shopinfo.Name + "]的类目...");
                    // Maps category id (column 1) to stored flag (column 0). The indexer is used,
                    // so a duplicate id keeps its last row rather than throwing.
                    Dictionary<string, string> oldIsUseById = new Dictionary<string, string>();
                    foreach (DataRow oldRow in ds_cat_old.Tables[1].Rows)
                    {
                        oldIsUseById[oldRow[1].ToString()] = oldRow[0].ToString();
                    }
                    for (int i = 0; i < tool2_gridview_Categorylist.Rows.Count; i++)
                    {
                        // Each grid row is matched to the row of the freshly read table with the
                        // same category id. Column 0 of each holds the
                        // enabled flag, and the two are compared as strings such as "True" and
                        // "False". Only rows whose flag differs are sent to the server.
                        string oldIsUse;
                        // If the id is not in the fresh read, oldIsUse stays null, which differs
                        // from any flag string, so the row is sent.
                        oldIsUseById.TryGetValue(tool2_gridview_Categorylist.Rows[i].Cells[1].Value.ToString(), out oldIsUse);
                        // EditedFormattedValue includes a checkbox still being edited, giving
                        // "True" or "False" for the current state.
                        string isuse = tool2_gridview_Categorylist.Rows[i].Cells[0].EditedFormattedValue.ToString();
                        if (oldIsUse == isuse)
                        {
                            count1++;
                        }
                        else
                        {
                            // Sends category id, parent id and the new flag, together with the
                            // loaded shop's platform and code.
                            DataSet ds = clientCategory.SaveCategory_ds(tool2_gridview_Categorylist.Rows[i].Cells[1].Value.ToString(), tool2_gridview_Categorylist.Rows[i].Cells[2].Value.ToString(), tool2_gridview_Categorylist.Rows[i].Cells[0].EditedFormattedValue.ToString(), shopinfo.Platform, shopinfo.Code);
                            if (!string.IsNullOrEmpty(clientCategory.err))
                            {
                                SetProgressMsg(string.Format("类目编号{0}保存错误，错误信息：{1}", tool2_gridview_Categorylist.Rows[i].Cells[1].Value.ToString(), clientCategory.err));
                                err = false;
                            }
                            else
                            {
                                SetProgressMsg(ds.Tables[1].Rows[0][0].ToString());
                            }

                        }
                    }
                    // Shown when no row failed, and also when no row had changed.
                    if (err)
                    {
                        SetProgressMsg("保存成功");
                    }
                }

            }
            catch (Exception ec)
            {
                SetProgressMsg("类目保存出现了错误:" + ec.Message);
            }
        }

        /// <summary>
        /// Runs only while the first column's header is "选择" and the click is on a data row.
        /// EditedFormattedValue gives the checkbox state after the click.
        /// </summary>
        private void tool2_gridview_Categorylist_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (tool2_gridview_Categorylist.Columns[0].HeaderText == "选择")
            {
                if (e.RowIndex > -1)
                {
                    string parentid = tool2_gridview_Categorylist.Rows[e.RowIndex].Cells[2].Value.ToString();
                    string isUseValue = tool2_gridview_Categorylist.Rows[e.RowIndex].Cells[0].EditedFormattedValue.ToString();
                    DataGridViewCheckBoxCell c = (DataGridViewCheckBoxCell)tool2_gridview_Categorylist.Rows[e.RowIndex].Cells[0];

                    // A parent id of "0" marks a top-level category. Only its direct children
                    // (rows whose parent id equals its id) are changed, not deeper levels, and
                    // each receives the string "True" or "False" as its Value.
                    if (parentid == "0" && e.ColumnIndex == 0)
                    {//说明点击的是一级类目
                        if (isUseValue == "True")
                        {
                            //说明勾选了复选框              
                            DialogResult r = MessageBox.Show("是否选中该类目下的子类目", "确认框", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            if (r == DialogResult.OK)
                            {
                                //勾选该类目下的子类目
                                string id = tool2_gridview_Categorylist.Rows[e.RowIndex].Cells[1].Value.ToString();
                                for (int i = 0; i < tool2_gridview_Categorylist.Rows.Count; i++)
                                {
                                    string pid = tool2_gridview_Categorylist.Rows[i].Cells[2].Value.ToString();
                                    if (pid == id)
                                    {
                                        tool2_gridview_Categorylist.Rows[i].Cells[0].Value = isUseValue;
                                    }
                                }
                            }
                            else
                            {
                                //不勾选该类目下的子类目
                                c.EditingCellFormattedValue = false;
                            }
                        }
                        else
                        {
                            if (isUseValue == "False")
                            {
                                DialogResult r = MessageBox.Show("是否撤销勾选该类目下的子类目", "确认框", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                                if (r == DialogResult.OK)
                                {
                                    //撤销勾选该类目下的子类目
                                    string id = tool2_gridview_Categorylist.Rows[e.RowIndex].Cells[1].Value.ToString();
                                    for (int i = 0; i < tool2_gridview_Categorylist.Rows.Count; i++)
                                    {
                                        string pid = tool2_gridview_Categorylist.Rows[i].Cells[2].Value.ToString();
                                        if (pid == id)
                                        {
                                            tool2_gridview_Categorylist.Rows[i].Cells[0].Value = isUseValue;
                                        }
                                    }
                                }
                                else
                                {
                                    //不撤销勾选该类目下的子类目
                                    c.EditingCellFormattedValue = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed delegates that Invoke uses to call SetProgressMsgQO and SetShopInfo again on the
        /// UI thread.
        /// </summary>
        private delegate void SetMsgEventHandler(string msg);
        private delegate void SetShopInfoEventHandler(DataSet ds);


    }
}
