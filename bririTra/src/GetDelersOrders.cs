/*
 * Shows the shops from a DataSet as a checkable tree and starts one background order-sync thread
 * per checked shop, streaming each shop's progress into its own tab. The DataSet goes to
 * SetShopInfo, which builds the tree and the lookup table. The button click compares each node's
 * check state with the state kept in the static OPDelersTrade and passes the resulting
 * shop-to-flag map to ExecuteChangeShop, which starts the threads. Worker callbacks reach the UI
 * through Invoke. The form needs the DataSet constructor, or a context-menu refresh, before the
 * button does anything useful, because the tree is empty until then.
 */
namespace bririTra
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

    using bririTra.BLL;

    /// <summary>
    /// Form holding the shop tree on the left and per-shop log tabs on the right. Its OPDelersTrade
    /// state is static, so it is shared beyond this instance.
    /// </summary>
    public class GetDelersOrders : Form
    {
        /// <summary>
        /// Sync interval in minutes, copied into every newly started thread's ExecInfo.split. It
        /// starts at 18 to match the combo box text, and the TextChanged handler keeps it at 8 or
        /// more.
        /// </summary>
        private int TimerAutoUpOrder = 18;

        /// <summary>
        /// Shop id to node text for each shop checked but not yet running since the last button
        /// click. It feeds the button's red colour and tooltip, and the click clears it.
        /// </summary>
        private Dictionary<string, string> whileExecDic = new Dictionary<string, string>();

        /// <summary>
        /// Asks through GetExecShopList whether a shop may be synced here. A false answer means the
        /// shop is refused and gets a notice tab instead of a thread.
        /// </summary>
        private OPExecShop eShop = new OPExecShop();

        /// <summary>
        /// The configured database name with its last character cut off, passed to GetExecShopList.
        /// The configured name must be at least one character long.
        /// </summary>
        private string dbName = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);

        /// <summary>
        /// Table 1 of ds_ShopInfo, used by GetShopInfoByShopId for lookups. It stays null until a
        /// DataSet with at least two tables arrives.
        /// </summary>
        private System.Data.DataTable dt_ShopInfo;

        /// <summary>
        /// The DataSet last given to SetShopInfo. Table 2, row 0, of it also supplies the interval
        /// handed to ExecThreadToBus.
        /// </summary>
        private System.Data.DataSet ds_ShopInfo;

        /// <summary>
        /// Shop ids ever accepted by GetExecShopList, mapped to the value last passed in. Entries
        /// are only added, never removed.
        /// </summary>
        private Dictionary<string, bool> Shop = new Dictionary<string, bool>();

        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel10;
        private System.Windows.Forms.ToolStripComboBox tool3_ddl_TimeSplit;
        private System.Windows.Forms.ToolStripComboBox tool3_ddl_SelDaytime;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tool3_btn_LoadOrder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel tool3_lb_ShowMsg;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        private bririTra.DEF_Control.DEF_TreeView ShopInfo_TV;
        private bririTra.DEF_Control.DEF_TabControl tabControl1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the controls only. The tree stays empty until SetShopInfo runs.
        /// </summary>
        public GetDelersOrders()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the tree before Load runs. At that point the AfterCheck handler is not yet
        /// attached, so the fill prompts nothing. Any exception from Init is swallowed, so the form
        /// still opens.
        /// </summary>
        public GetDelersOrders(System.Data.DataSet ds)
            : this()
        {
            this.ShopInfo_TV.ReadSelectedInfo();
            this.SetShopInfo(ds);
            try
            {
                OPDelersTrade.Init();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handlers are attached here rather than in the designer code. Filling the tree in the
        /// constructor and the designer setting the interval to 18 therefore fire none of them.
        /// Set_sel_Daytime replaces the designer's day items.
        /// </summary>
        private void GetDelersOrders_Load(object sender, System.EventArgs e)
        {
            this.ShopInfo_TV.Sort();
            this.ShopInfo_TV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ShopInfo_TV_AfterSelect);
            this.ShopInfo_TV.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.ShopInfo_TV_AfterCheck);
            this.tool3_ddl_TimeSplit.TextChanged += new System.EventHandler(this.tool3_ddl_TimeSplit_TextChanged);
            this.Set_sel_Daytime();
            this.ShopInfo_TV.ContextMenuStrip = contextMenuStrip1;
            this.Shown += new EventHandler(GetOrder_Shown);
        }

        /// <summary>
        /// Clamps the interval to at least 8 minutes, and text that is not a number becomes 8. For
        /// example, "5" becomes 8, "abc" becomes 8 and "30" stays 30. Writing the text back can
        /// re-enter this handler only with a value that is already valid, so it settles.
        /// </summary>
        private void tool3_ddl_TimeSplit_TextChanged(object sender, System.EventArgs e)
        {
            int lineXunitUpTime = 1;

            if (int.TryParse(this.tool3_ddl_TimeSplit.Text, out lineXunitUpTime))
            {
                lineXunitUpTime = lineXunitUpTime < 8 ? 8 : lineXunitUpTime;
            }
            else
            {
                lineXunitUpTime = 8;
            }

            this.tool3_ddl_TimeSplit.Text = lineXunitUpTime.ToString();
            this.TimerAutoUpOrder = lineXunitUpTime;
        }

        private void GetOrder_Shown(object sender, System.EventArgs e)
        {
            bririTra.DEF_Control.DEF_SplitContainer.SetDistance(this);
        }
        /// <summary>
        /// Selecting a shop node toggles its check box, which in turn fires AfterCheck. The root
        /// node is left alone.
        /// </summary>
        private void ShopInfo_TV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
                e.Node.Checked = !e.Node.Checked;
        }

        /// <summary>
        /// Only child nodes are shops; the root node is a caption.
        /// </summary>
        private void ShopInfo_TV_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                this.SetExecShopTip(e.Node);
            }
        }

        /// <summary>
        /// A ShopIsExec result of 2 is treated as "syncing now". Unchecking such a shop asks for
        /// confirmation: No re-checks it, and Yes marks it false in OPDelersTrade so it stops after
        /// its current run. Any other change updates whileExecDic. Afterwards the button tooltip
        /// and colour are rebuilt from whileExecDic.
        /// </summary>
        private void SetExecShopTip(System.Windows.Forms.TreeNode node)
        {
            if (!node.Checked && OPDelersTrade.ShopIsExec(node.Name) == 2)
            {
                // Re-checking the node fires AfterCheck again. With the node checked and the code
                // at 2, neither branch matches, so only the tooltip is refreshed.
                if (MessageBox.Show("店铺  [" + node.Text + "]\r\n同步订单功能将在本次同步结束后停止\r\n确认停止？", "确认停止", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    node.Checked = true;
                }
                else
                {
                    OPDelersTrade.SetShopListDic(node.Name, false);
                }
            }
            else
            {
                if (!node.Checked && OPDelersTrade.ShopIsExec(node.Name) != 2)
                {
                    this.RemoveKeyFormDic< string>(this.whileExecDic, node.Name);
                }
                else if (node.Checked && OPDelersTrade.ShopIsExec(node.Name) != 2)
                {
                    this.InsertOrModifyDic<string>(this.whileExecDic, node.Name, node.Text);
                }
            }
            // The tooltip is rebuilt from scratch on each call, with one line per pending shop,
            // each preceded by CRLF.
            this.tool3_btn_LoadOrder.ToolTipText = "";

            if (this.whileExecDic.Count == 0)
            {
                this.tool3_btn_LoadOrder.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this.tool3_btn_LoadOrder.ForeColor = System.Drawing.Color.Red;
                foreach (var item in this.whileExecDic)
                {
                    this.tool3_btn_LoadOrder.ToolTipText += "\r\n" + item.Value;
                }
            }
        }

        /// <summary>
        /// Overwrites the value when the key exists and adds it otherwise, so a duplicate key never
        /// throws.
        /// </summary>
        private void InsertOrModifyDic<T>(IDictionary<string, T> dic, string key, T value)
        {
            if (dic == null)
                dic = new Dictionary<string, T>();
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }

        /// <summary>
        /// A missing key or a null dictionary is ignored silently.
        /// </summary>
        private void RemoveKeyFormDic<T>(Dictionary<string, T> dic, string key)
        {
            if (dic == null)
                return;
            if (dic.ContainsKey(key))
                dic.Remove(key);
        }
        /// <summary>
        /// Fills seven entries, for 0 to 6 days back, each ending in a yyyy/MM/dd date.
        /// ExecuteChangeShop reads exactly those last ten characters. Index 0 (today) is
        /// preselected.
        /// </summary>
        private void Set_sel_Daytime()
        {
            this.tool3_ddl_SelDaytime.Items.Clear();
            for (int i = 0; i <= 6; i++)
            {
                this.tool3_ddl_SelDaytime.Items.Add(string.Format("{0}日前数据{1:yyyy/MM/dd}", i, System.DateTime.Today.AddDays(-i)));
            }
            this.tool3_ddl_SelDaytime.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies entry by entry into a new dictionary, so changes made to the copy during the
        /// click do not touch OPDelersTrade.ExecShopList until they are confirmed.
        /// </summary>
        public void CopyDic(Dictionary<string, bool> source, out Dictionary<string, bool> des)
        {
            des = new Dictionary<string, bool>();
            foreach (var item in source)
            {
                des.Add(item.Key, item.Value);
            }
        }
        /// <summary>
        /// Delegate used to re-run SetShopInfo on the UI thread.
        /// </summary>
        private delegate void SetShopInfoEventHandler(System.Data.DataSet ds);
        /// <summary>
        /// Can be called from the BackgroundWorker thread, so it re-invokes itself on the UI thread
        /// first. It rebuilds the single root's children from table 1. Every row renames its tab,
        /// but only rows whose platform shop name contains the marker text become nodes, keyed by
        /// shop id and labelled with that platform name. Any exception is swallowed, so a bad
        /// DataSet leaves the tree partly filled.
        /// </summary>
        private void SetShopInfo(System.Data.DataSet ds)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    GetDelersOrders.SetShopInfoEventHandler method = new GetDelersOrders.SetShopInfoEventHandler(this.SetShopInfo);
                    base.Invoke(method, new object[]
                        {
                            ds
                        });
                }
                else
                {
                    this.ds_ShopInfo = ds;
                    this.tool3_lb_ShowMsg.Text = "";
                    TreeView treeView1 = this.ShopInfo_TV;
                    TreeNode treeNode;
                    if (treeView1.Nodes.Count == 0)
                    {
                        treeNode = new TreeNode("店铺信息");
                        treeNode.Name = "店铺信息";
                        treeView1.Nodes.Add(treeNode);
                    }
                    else
                    {
                        treeNode = treeView1.Nodes[0];
                    }
                    // Clearing the children drops all check marks, so after a refresh every shop
                    // shows unchecked whatever its running state.
                    treeNode.Nodes.Clear();
                    if (this.ds_ShopInfo != null && this.ds_ShopInfo.Tables.Count > 1)
                    {
                        this.dt_ShopInfo = this.ds_ShopInfo.Tables[1];
                        foreach (System.Data.DataRow dataRow in this.dt_ShopInfo.Rows)
                        {
                            string shopId = dataRow["店铺编号"].ToString();
                            string platformShopName = dataRow["平台店铺名称"].ToString();
                            string name = dataRow["店铺名称"].ToString();
                            UpdateTabPageName(shopId, name);
                            // Rows without the marker still had their tab caption updated above,
                            // but they get no node.
                            if (!platformShopName.ToString().Contains("淘宝分销"))
                                continue;
                            // When two rows share an id, the later row's platform name becomes the
                            // node text.
                            if (treeNode.Nodes.ContainsKey(shopId))
                            {
                                treeNode.Nodes[shopId].Text = platformShopName;
                            }
                            else
                            {
                                TreeNode treeNode2 = new TreeNode();
                                treeNode2.Name = shopId;
                                treeNode2.Text = platformShopName;
                                treeNode.Nodes.Add(treeNode2);
                            }

                        }

                        // Node ids whose lookup yields an empty id, such as a row with a blank id,
                        // are collected first and removed afterwards, because removing nodes while
                        // enumerating them would disturb the loop.
                        Dictionary<string, string> dic = new Dictionary<string, string>() ;
                        foreach (TreeNode node in treeNode.Nodes)
                        {
                            if(string.IsNullOrEmpty( GetShopInfoByShopId(node.Name, "店铺编号")))
                            {
                                dic.Add(node.Name, "");
                            }
                        }
                        foreach (var item in dic)
                        {
                            treeNode.Nodes.RemoveByKey(item.Key);
                        }
                    }
                    else
                    {
                        treeNode.Nodes.Clear();
                    }
                    treeView1.ExpandAll();
                    treeView1.CheckBoxes = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames the first tab whose Name equals the shop id and reports whether one was found.
        /// </summary>
        public bool UpdateTabPageName(string name, string text)
        {
            foreach (TabPage page in tabControl1.TabPages)
            {
                if (page.Name == name)
                {
                    page.Text = text;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks the shop up with a DataTable.Select filter on the id column. Single quotes are
        /// doubled so an id such as O'B becomes 'O''B', and a null id is searched as empty. It
        /// returns the requested column of the first match, or "" when there is no table or no
        /// match.
        /// </summary>
        private string GetShopInfoByShopId(string shopId, string columnName)
        {
            if (this.dt_ShopInfo != null)
            {
                System.Data.DataRow[] drs = this.dt_ShopInfo.Select(string.Format("店铺编号='{0}'", (shopId ?? "").Replace("'", "''")));
                if (drs.Length > 0)
                    return drs[0][columnName].ToString();
            }
            return "";
        }

        /// <summary>
        /// Validates only the first checked node, refusing it when its text carries either
        /// default-setting error marker. It then builds the intended run map: unchecked running
        /// shops become false and are listed for confirmation, and checked idle shops become true.
        /// Declining the confirmation resets every check box to its running state, and accepting it
        /// passes the map to ExecuteChangeShop.
        /// </summary>
        private void tool3_btn_LoadOrder_Click(object sender, System.EventArgs e)
        {
            this.whileExecDic.Clear();
            this.tool3_btn_LoadOrder.ToolTipText = "";
            this.tool3_btn_LoadOrder.ForeColor = System.Drawing.Color.Black;
            string strChangeShopName = "";
            Dictionary<string, bool> curExecShop;
            TreeNode nodeTemp = null;
            try
            {
                if (this.ShopInfo_TV.Nodes.Count > 0)
                {
                    // The break further down stops the loop at the first checked node, so later
                    // checked nodes skip these text checks.
                    foreach (TreeNode node in this.ShopInfo_TV.Nodes[0].Nodes)
                    {
                        if (node.Checked)
                        {
                            nodeTemp = node;
                            if (node.Text.Contains("[默认库房错误][默认快递错误]"))
                            {
                                MessageBox.Show("抱歉！您未对店铺进行默认库房默认快递设置，无法下载经销单！", "信息提示");
                                node.Checked = false;
                                return;
                            }
                            if (node.Text.Contains("默认库房错误"))
                            {
                                MessageBox.Show("抱歉！您未选中默认库房，无法下载经销单！", "信息提示");
                                node.Checked = false;
                                return;
                            }
                            if (node.Text.Contains("默认快递错误"))
                            {
                                MessageBox.Show("抱歉！您未选中默认库房，无法下载经销单！", "信息提示");
                                node.Checked = false;
                                return;
                            }
                            break;
                        }
                    }
                    // A root with no checked children ends up here.
                    if (nodeTemp == null)
                    {
                        MessageBox.Show("请选择店铺,在进行下载经销单......", "信息提示", MessageBoxButtons.OK);
                        return;
                    }
                }
                else
                {
                    // The root exists once SetShopInfo has run, so this branch is reached only
                    // when it never did.
                    MessageBox.Show("对不起,无[淘宝分销]平台店铺无法使用该功能......", "信息提示", MessageBoxButtons.OK);
                    return;
                }
                // Works on a copy so that nothing shared changes when the user declines.
                CopyDic(OPDelersTrade.ExecShopList, out curExecShop);
                if (this.ShopInfo_TV.Nodes.Count != 0)
                {
                    foreach (TreeNode node in this.ShopInfo_TV.Nodes[0].Nodes)
                    {
                        if (!node.Checked && OPDelersTrade.ShopIsExec(node.Name) == 2)
                        {
                            strChangeShopName = string.Format("{0}\r\n{1}", strChangeShopName, node.Text);
                            InsertOrModifyDic<bool>(curExecShop, node.Name, false);
                        }
                        if (node.Checked && OPDelersTrade.ShopIsExec(node.Name) != 2)
                        {
                            InsertOrModifyDic<bool>(curExecShop, node.Name, true);
                        }
                    }
                    if (!string.IsNullOrEmpty(strChangeShopName))
                    {
                        if (MessageBox.Show(string.Format("以下店铺{0}\r\n将在本次同步订单操作结束后停止同步订单操作,确认执行？", strChangeShopName), "确认执行？", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            // Each assignment fires AfterCheck. Because a node is unchecked only
                            // when it is not running, no confirmation prompt appears.
                            foreach (TreeNode node in this.ShopInfo_TV.Nodes[0].Nodes)
                            {
                                this.ShopInfo_TV.Nodes[0].Nodes[node.Name].Checked = (OPDelersTrade.ShopIsExec(node.Name) == 2 ? true : false);
                            }
                            return;
                        }
                    }
                    this.ExecuteChangeShop(curExecShop);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged to a file under the application folder instead of being
                // shown.
                DortaRo.Common.Log.WriteLogs("同步经销单单击事件", "", "同步经销单单击事件", "同步经销单单击事件异常：" + ex.ToString(), Application.StartupPath + "\\同步经销单单击事件异常", false);
            }
        }

        /// <summary>
        /// Returns the first RichTextBox directly on the page, or null when there is none or the
        /// page is null.
        /// </summary>
        private System.Windows.Forms.RichTextBox GetRtbControl(TabPage tPage)
        {
            if (tPage == null)
                return null;
            foreach (Control ctl in tPage.Controls)
            {
                if (ctl is RichTextBox)
                    return ctl as RichTextBox;
            }
            return null;
        }

        /// <summary>
        /// Converts the chosen day into a start time. It opens the shared notice tab and its bus
        /// thread the first time it runs with a non-empty map. It then asks GetExecShopList about
        /// each shop and starts a thread for each accepted shop that is flagged true and idle.
        /// Finally it records every shop's flag in OPDelersTrade.
        /// </summary>
        private void ExecuteChangeShop(IDictionary<string, bool> nowExecShop)
        {
            System.DateTime dt;
            string strOrderStartTime;
            strOrderStartTime = tool3_ddl_SelDaytime.Text;
            // Takes the last ten characters, the date part of the Set_sel_Daytime text. A text of
            // ten characters or fewer yields an empty string here, and that falls back to today's
            // midnight below.
            strOrderStartTime = strOrderStartTime.Substring(strOrderStartTime.Length > 10 ? strOrderStartTime.Length - 10 : strOrderStartTime.Length);
            if (System.DateTime.TryParse(strOrderStartTime, out dt))
                strOrderStartTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
            else
                strOrderStartTime = System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
            TabControl curTabControl = tabControl1;
            // The tab persists, so the OnSetInfo subscription and ExecThreadToBus happen at most
            // once per form, however often the button is clicked.
            if(nowExecShop.Count> 0&tabControl1.TabPages.ContainsKey("中转表导入业务表Tab")==false)
            {
                TabPage tpageGetStockList = new TabPage();
                tpageGetStockList.Name = "中转表导入业务表Tab";
                tpageGetStockList.Text = "提示信息";
                tabControl1.TabPages.Add(tpageGetStockList);
                RichTextBox txtGetererOrder = new RichTextBox();
                txtGetererOrder.Name = "中转表导入业务表Tab";
                txtGetererOrder.Dock = DockStyle.Fill;
                tpageGetStockList.Controls.Add(txtGetererOrder);
                int tradeSplitTime = 0; ;
                // The interval stays 0 when table 2 is missing or empty, or when its value is not
                // an integer.
                if (this.ds_ShopInfo != null && this.ds_ShopInfo.Tables.Count > 2 && this.ds_ShopInfo.Tables[2].Rows.Count > 0) int.TryParse(this.ds_ShopInfo.Tables[2].Rows[0]["时间间隔"].ToString(), out tradeSplitTime);
                OPDelersTrade.OnSetInfo += new OPDelersTrade.SetInfoEvengHandler(this.trade_onProgressMsg_Control);
                OPDelersTrade.ExecThreadToBus(tradeSplitTime, txtGetererOrder);
            }
            List<string> curChangeShop = new List<string>(nowExecShop.Keys);
            bool boolResult;
            // Walks backwards so that removing entry i does not shift the entries still to be
            // visited. Shops refused by GetExecShopList get a tab with a fixed notice and are
            // dropped. Accepted ones are put in Shop with the value passed in.
            for (int i = curChangeShop.Count-1; i >=0; i--)
            {
                // A false result refuses the shop: it gets the notice text and is dropped from
                // this run.
                boolResult = eShop.GetExecShopList("同步经销单", dbName, curChangeShop[i]);
                if (!boolResult)
                {
                    // TabPages[key] returns null when no tab has that name.
                    TabPage tpage = curTabControl.TabPages[curChangeShop[i]];
                    if (tpage == null)
                    {
                        TabPage newTpage = new TabPage();
                        newTpage.Name = curChangeShop[i];
                        newTpage.Text = GetShopInfoByShopId(curChangeShop[i], "店铺名称");
                        tpage = newTpage;
                        tabControl1.TabPages.Add(tpage);
                    }
                    // A shop refused again gets another notice box added to the same page.
                    RichTextBox txtTemp = new RichTextBox();
                    txtTemp.Name = curChangeShop[i];
                    txtTemp.Dock = DockStyle.Fill;
                    txtTemp.Text = "服务器端正在执行同步经销单,数据同平台不能开启!";
                    tpage.Controls.Add(txtTemp);
                    curChangeShop.Remove(curChangeShop[i]);
                }
                else
                {
                    if (Shop.ContainsKey(curChangeShop[i]) == false)
                    {
                        Shop.Add(curChangeShop[i], nowExecShop[curChangeShop[i]]);
                    }
                    else
                        Shop[curChangeShop[i]] = nowExecShop[curChangeShop[i]];

                }
            }
            // From here the loop runs over the whole Shop set, which keeps every shop accepted
            // since the form opened, each with its latest value.
            nowExecShop = Shop;
            foreach (var item in nowExecShop)
            {
            // Code 1 with no live thread for the shop starts a new thread. The page colour is
            // reset first, because trade_OnSetTabPage may have turned it red.
            if (item.Value && OPDelersTrade.ShopIsExec(item.Key) == 1 && !OPDelersTrade.ThreadExists(item.Key))
                {
                    GetJDOauth(item.Key);
                    TabPage tpage = curTabControl.TabPages[item.Key];
                    if (tpage == null)
                    {
                        tpage = GetNewPage(item.Key, GetShopInfoByShopId(item.Key, "店铺名称"));
                        tabControl1.TabPages.Add(tpage);
                    }
                    tpage.ForeColor = System.Drawing.Color.Black;
                    // The thread is named after the shop id and registered with ThreadInsert
                    // before it starts. It is a background thread, so it does not keep the process
                    // alive.
                    System.Threading.Thread t_shop = new System.Threading.Thread(ExecLoadOrder);
                    t_shop.Name = item.Key;
                    OPDelersTrade.ThreadInsert(t_shop);
                    t_shop.IsBackground = true;
                    ExecInfo info = new ExecInfo();
                    info.shopId = item.Key;
                    // Only the code column is passed on to Execute; a shop missing from the table
                    // gives an empty string.
                    info.shopInfo = GetShopInfoByShopId(item.Key, "代码");
                    info.split = this.TimerAutoUpOrder;
                    info.startTime = strOrderStartTime;
                    // The log box is the page's first RichTextBox. On a page previously given a
                    // refusal notice, that notice box receives the log.
                    t_shop.Start(new object[] { info, GetRtbControl(tpage) });
                }
            else if (item.Value && OPDelersTrade.ShopIsExec(item.Key) == 0)
                {
                    GetJDOauth(item.Key);
                    TabPage tpage = curTabControl.TabPages[item.Key];
                    if (tpage == null)
                    {
                        tpage = GetNewPage(item.Key, GetShopInfoByShopId(item.Key, "店铺名称"));
                        tabControl1.TabPages.Add(tpage);
                    }
                    System.Threading.Thread t_shop = new System.Threading.Thread(ExecLoadOrder);
                    t_shop.Name = item.Key;
                    OPDelersTrade.ThreadInsert(t_shop);
                    t_shop.IsBackground = true;
                    ExecInfo info = new ExecInfo();
                    info.shopId = item.Key;
                    info.shopInfo = GetShopInfoByShopId(item.Key, "代码");
                    info.split = this.TimerAutoUpOrder;
                    info.startTime = strOrderStartTime;
                    t_shop.Start(new object[] { info, GetRtbControl(tpage) });
                }
                // Runs for every entry in Shop, so a false flag also reaches OPDelersTrade and
                // stops that shop after its current run.
                OPDelersTrade.SetShopListDic(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Builds a tab named after the shop with a fill-docked log box of the same name. A new
        /// page has no controls, so the box is always added.
        /// </summary>
        public System.Windows.Forms.TabPage GetNewPage(string name, string text)
        {
            System.Windows.Forms.TabPage newTpage = new System.Windows.Forms.TabPage();
            newTpage.Name = name;
            newTpage.Text = text;
            newTpage.ForeColor = System.Drawing.Color.Black;
            System.Windows.Forms.TabPage tpage = newTpage;
            if (!tpage.Controls.ContainsKey(name))
            {
                RichTextBox txtTemp = new RichTextBox();
                txtTemp.Name = name;
                txtTemp.Dock = DockStyle.Fill;
                txtTemp.Multiline = true;
                tpage.Controls.Add(txtTemp);
            }
            return tpage;
        }

        public void GetJDOauth(string shopId)
        {
        }

        /// <summary>
        /// Runs on a thread-pool thread. It reloads the shop data and hands it to SetShopInfo,
        /// which moves to the UI thread itself.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            bririTra.DAL.ClientTrade ct = new bririTra.DAL.ClientTrade();
            SetShopInfo(ct.GetShopInfo());
        }

        /// <summary>
        /// Returns true when the platform text contains the marker and the Key6 date plus 28 days
        /// is already past. An unparsable Key6 leaves DateTime.MinValue, which counts as past.
        /// </summary>
        public bool ExeIsJDPlatform(ShopInfo info)
        {
            System.DateTime dt;
            System.DateTime.TryParse(info.Key6, out dt);
            if (info.Platform.Contains("京东")
                && dt.AddDays(28) < System.DateTime.Now)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Thread entry point, which expects object[] { ExecInfo, RichTextBox-or-null }. Each
        /// thread gets its own OPDelersTrade wired to this form's callbacks. The static
        /// downInfoHandler is overwritten by every thread, so it holds the handler of the most
        /// recently started one. Execute runs on this thread until it returns.
        /// </summary>
        private void ExecLoadOrder(object obj)
        {
            object[] objArr = obj as object[];
            ExecInfo info = (ExecInfo)objArr[0];
            System.Windows.Forms.RichTextBox txt = objArr[1] as System.Windows.Forms.RichTextBox;
            OPDelersTrade op = new OPDelersTrade();
            op.onProgressMsg_Control += new DownInfoHandler.ProgressMsg_Control(this.trade_onProgressMsg_Control);
            op.OnSetTreeView += new bririTra.BLL.OPDelersTrade.SetTreeViewEventHandler(this.trade_OnSetTreeView);
            op.OnSetTabPage += new bririTra.BLL.OPDelersTrade.SetTreeViewEventHandler(this.trade_OnSetTabPage);
            DownInfoHandler down = new DownInfoHandler();
            down.onProgressMsg_Control += new DownInfoHandler.ProgressMsg_Control(this.trade_onProgressMsg_Control);
            DortaRo.EdbDataCheck.downInfoHandler = down;
            op.rText = txt;
            op.Execute( info.shopInfo,  info.startTime, info.split);
        }
        /// <summary>
        /// Colours the shop's tab red on error and black otherwise, after marshalling to the UI
        /// thread. Invoke blocks the worker until the UI has applied the colour. Exceptions are
        /// swallowed.
        /// </summary>
        private void trade_OnSetTabPage(string shopId, bool isErr)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    bririTra.BLL.OPDelersTrade.SetTabPageEventHandler method = new bririTra.BLL.OPDelersTrade.SetTabPageEventHandler(this.trade_OnSetTabPage);
                    base.Invoke(method, new object[]
                        {
                            shopId, 
                            isErr
                        });
                }
                else
                {
                    TabPage curTpage = null;
                    foreach (TabPage tpage in tabControl1.TabPages)
                    {

                        if (tpage.Name == shopId)
                        {
                            curTpage = tpage;
                            break;
                        }
                    }
                    if (curTpage != null)
                    {
                        
                        curTpage.ForeColor = isErr ? Color.Red : Color.Black;
                        tabControl1.Refresh();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Prepends a timestamped line, so the newest text is on top. Past 500 lines it keeps only
        /// the first 500, the newest ones, before prepending; a box with 520 lines is cut to 500
        /// and then grows to 501. A null box is ignored.
        /// </summary>
        private void trade_onProgressMsg_Control(System.Windows.Forms.RichTextBox txt, string msg)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg_Control method = new DownInfoHandler.ProgressMsg_Control(this.trade_onProgressMsg_Control);
                    base.Invoke(method, new object[]
                        {
                            txt, 
                            msg
                        });
                }
                else
                {
                    try
                    {
                        if (txt != null)
                        {
                            int max = 500;
                            if (txt.Lines.Length > max)
                            {
                                string[] removeLines = new string[max];
                                for (int i = 0; i < max; i++)
                                {
                                    removeLines[i] = txt.Lines[i];
                                }
                                txt.Lines = removeLines;
                            }
                            txt.Text = string.Format("[{0}]{1}\r\n{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), msg, txt.Text);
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
        /// <summary>
        /// Sets the check state of the node whose name matches the shop id. That fires AfterCheck,
        /// so SetExecShopTip applies the same rules as a user click, and unchecking a running shop
        /// can raise its prompt. Errors, such as a missing root, are swallowed.
        /// </summary>
        private void trade_OnSetTreeView(string shopId, bool isExecu)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    bririTra.BLL.OPDelersTrade.SetTreeViewEventHandler method = new bririTra.BLL.OPDelersTrade.SetTreeViewEventHandler(this.trade_OnSetTreeView);
                    base.Invoke(method, new object[]
                        {
                            shopId, 
                            isExecu
                        });
                }
                else
                {
                    try
                    {
                        System.Windows.Forms.TreeNode curNode = null;
                        foreach (TreeNode node in this.ShopInfo_TV.Nodes[0].Nodes)
                        {
                            if (node.Name == shopId)
                            {
                                curNode = node;
                                break;
                            }
                        }
                        if (curNode != null)
                        {
                            curNode.Checked = isExecu;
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

        /// <summary>
        /// Handles a click anywhere on the context menu, not just on its item, and reloads the shop
        /// data without blocking the UI.
        /// </summary>
        private void contextMenuStrip1_Click(object sender, System.EventArgs e)
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            backgroundWorker.RunWorkerAsync();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout. The button click, the menu Click and Load are wired here; every other
        /// handler is wired in GetDelersOrders_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.deF_SplitContainer1 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.ShopInfo_TV = new bririTra.DEF_Control.DEF_TreeView();
            this.tabControl1 = new bririTra.DEF_Control.DEF_TabControl();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.tool3_ddl_TimeSplit = new System.Windows.Forms.ToolStripComboBox();
            this.tool3_ddl_SelDaytime = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tool3_btn_LoadOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tool3_lb_ShowMsg = new System.Windows.Forms.ToolStripLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新店铺信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_Bottom.SuspendLayout();
            this.deF_SplitContainer1.Panel1.SuspendLayout();
            this.deF_SplitContainer1.Panel2.SuspendLayout();
            this.deF_SplitContainer1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.deF_SplitContainer1);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(948, 418);
            this.panel_Bottom.TabIndex = 0;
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
            this.deF_SplitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.deF_SplitContainer1.Panel2.Controls.Add(this.toolStrip3);
            this.deF_SplitContainer1.Size = new System.Drawing.Size(948, 418);
            this.deF_SplitContainer1.SplitterDistance = 152;
            this.deF_SplitContainer1.TabIndex = 0;
            // 
            // ShopInfo_TV
            // 
            this.ShopInfo_TV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShopInfo_TV.Location = new System.Drawing.Point(0, 0);
            this.ShopInfo_TV.Name = "ShopInfo_TV";
            this.ShopInfo_TV.Size = new System.Drawing.Size(152, 418);
            this.ShopInfo_TV.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(792, 393);
            this.tabControl1.TabIndex = 6;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel10,
            this.tool3_ddl_TimeSplit,
            this.tool3_ddl_SelDaytime,
            this.toolStripSeparator3,
            this.tool3_btn_LoadOrder,
            this.toolStripSeparator4,
            this.tool3_lb_ShowMsg});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(792, 25);
            this.toolStrip3.TabIndex = 5;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // toolStripLabel10
            // 
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Size = new System.Drawing.Size(67, 22);
            this.toolStripLabel10.Text = "间隔:(分钟)";
            // 
            // tool3_ddl_TimeSplit
            // 
            this.tool3_ddl_TimeSplit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tool3_ddl_TimeSplit.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "12",
            "15",
            "18",
            "20",
            "25",
            "30"});
            this.tool3_ddl_TimeSplit.Name = "tool3_ddl_TimeSplit";
            this.tool3_ddl_TimeSplit.Size = new System.Drawing.Size(75, 25);
            this.tool3_ddl_TimeSplit.Text = "18";
            // 
            // tool3_ddl_SelDaytime
            // 
            this.tool3_ddl_SelDaytime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tool3_ddl_SelDaytime.Items.AddRange(new object[] {
            "0日(今日)",
            "1日前数据",
            "2日前数据",
            "3日前数据",
            "4日前数据",
            "5日前数据"});
            this.tool3_ddl_SelDaytime.MaxDropDownItems = 6;
            this.tool3_ddl_SelDaytime.Name = "tool3_ddl_SelDaytime";
            this.tool3_ddl_SelDaytime.Size = new System.Drawing.Size(140, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tool3_btn_LoadOrder
            // 
            this.tool3_btn_LoadOrder.Image = global::bririTra.Properties.Resources.execute;
            this.tool3_btn_LoadOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool3_btn_LoadOrder.Name = "tool3_btn_LoadOrder";
            this.tool3_btn_LoadOrder.Size = new System.Drawing.Size(88, 22);
            this.tool3_btn_LoadOrder.Text = "同步经销单";
            this.tool3_btn_LoadOrder.Click += new System.EventHandler(this.tool3_btn_LoadOrder_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tool3_lb_ShowMsg
            // 
            this.tool3_lb_ShowMsg.ForeColor = System.Drawing.Color.Red;
            this.tool3_lb_ShowMsg.Name = "tool3_lb_ShowMsg";
            this.tool3_lb_ShowMsg.Size = new System.Drawing.Size(0, 22);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.刷新店铺信息ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
            this.contextMenuStrip1.Click += new System.EventHandler(this.contextMenuStrip1_Click);
            // 
            // 刷新店铺信息ToolStripMenuItem
            // 
            this.刷新店铺信息ToolStripMenuItem.Name = "刷新店铺信息ToolStripMenuItem";
            this.刷新店铺信息ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.刷新店铺信息ToolStripMenuItem.Text = "刷新店铺信息";
            // 
            // GetDelersOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 418);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "GetDelersOrders";
            this.Text = "GetDelersOrders";
            this.Load += new System.EventHandler(this.GetDelersOrders_Load);
            this.panel_Bottom.ResumeLayout(false);
            this.deF_SplitContainer1.Panel1.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.PerformLayout();
            this.deF_SplitContainer1.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Per-thread start parameters. They are copied when the thread starts, so later changes to
        /// the interval or day selection do not affect threads already running.
        /// </summary>
        private class ExecInfo
        {
            public string shopId;
            /// <summary>
            /// Value of the code column for the shop, which is what Execute receives.
            /// </summary>
            public string shopInfo;
            /// <summary>
            /// Formatted as yyyy-MM-dd HH:mm:ss.
            /// </summary>
            public string startTime;
            /// <summary>
            /// Interval in minutes, at least 8 unless the field was never changed from 18.
            /// </summary>
            public int split;
        }
    }
}
