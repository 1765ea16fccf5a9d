/*
 * Shows shops as a checkable tree and runs one background batch-delivery thread per chosen shop,
 * each with its own tab holding a log box. The batch button builds a copy of OPDelivery's shop
 * list from the check states and checks it against the text markers on each node.
 * ExecuteChangeShop then filters that copy through a server-side check, merges it into the Shop
 * field and starts threads where the per-shop state allows. Worker threads report back through
 * OPDelivery and DownInfoHandler events, and the handlers marshal onto the UI thread with Invoke
 * to write log lines, colour tabs and set check boxes. The per-shop run state and the thread
 * registry are kept in OPDelivery's static members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DortaRo;
using System.Threading;
using bririTra.BLL;
using bririTra.DAL;
using WFPPublic;
using Microsoft.Win32;
using DevExpress.XtraTreeList.Nodes;

namespace bririTra
{
    public partial class Delivery : Form
    {
        #region <变量>

        /// <summary>
        /// Shop id to node text for shops checked while their state is not 2. The batch click
        /// clears it, and SetExecShopTip rebuilds the button tooltip and its red colour from it.
        /// </summary>
        private Dictionary<string, string> whileExecDic = new Dictionary<string, string>();

        /// <summary>
        /// 批量发货分钟间隔
        /// </summary>
        private int TimerAutoUpOrder = 18;

        /// <summary>
        /// Its GetExecShopList answer decides, per shop, whether ExecuteChangeShop accepts the shop
        /// or shows a notice tab instead.
        /// </summary>
        private OPExecShop eShop = new OPExecShop();

        /// <summary>
        /// 数据库名
        /// </summary>
        private string dbName = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);

        /// <summary>
        /// Shops accepted by ExecuteChangeShop. Entries take the value passed in and are never removed here.
        /// </summary>
        private Dictionary<string, bool> Shop = new Dictionary<string, bool>();
        /// <summary>
        /// Second table of the last DataSet given to SetShopInfo. It stays null until a set with
        /// more than one table arrives, and every GetShopInfoByShopId lookup reads it.
        /// </summary>
        System.Data.DataTable dt_ShopInfo;
        #endregion

        #region <加载事件>

        /// <summary>
        /// Only this constructor calls InitializeComponent, so the public constructor chains to it
        /// before it touches any control.
        /// </summary>
        private Delivery()
        {
            InitializeComponent();
        }

        public Delivery(DataSet ds)
            : this()
        {
            //初始化上次记录的店铺信息
            ShopInfo_TV.ReadSelectedInfo();
            // Saved selections are read before the tree is filled. The AfterCheck handler is only
            // attached later, in Delivery_Load, so checks restored here raise no confirmation
            // dialogs.
            SetShopInfo(ds);
            OPDelivery.Init();
        }

        /// <summary>
        /// 填充店铺信息
        /// </summary>
        /// <param name="ds">返回的店铺数据信息</param>
        private void SetShopInfo(DataSet ds)
        {
            // worker_DoWork calls this method from a background thread, so the call is re-sent to
            // the UI thread before any tree node is touched.
            if (InvokeRequired)
            {
                SetShopInfoEventHandler handler = new SetShopInfoEventHandler(SetShopInfo);
                Invoke(handler, ds);
            }
            else
            {
                #region 填充店铺信息

                DEF_Control.DEF_TreeView tv_orderShopInfo = this.ShopInfo_TV;
                TreeNode orderShop_tn;
                // The root node is made on the first fill and reused on every refresh, so shop
                // nodes and their check states survive a reload.
                if (tv_orderShopInfo.Nodes.Count == 0)
                {
                    orderShop_tn = new TreeNode("店铺信息");
                    orderShop_tn.Name = "店铺信息";
                    tv_orderShopInfo.Nodes.Add(orderShop_tn);
                }
                else
                {
                    orderShop_tn = tv_orderShopInfo.Nodes[0];
                }
                // Only the second table is read. With a null set or one holding fewer than two
                // tables, the nodes are left as they were and only expanded and given check boxes.
                if (ds != null && ds.Tables.Count > 1)
                {
                    dt_ShopInfo = ds.Tables[1];
                    foreach (DataRow dr in dt_ShopInfo.Rows)
                    {
                        string shopId = dr["店铺编号"].ToString();
                        string shopName = dr["平台店铺名称"].ToString();
                        // Nodes are keyed by shop id, so a shop already in the tree only gets its
                        // display name updated and keeps its check state.
                        if (orderShop_tn.Nodes.ContainsKey(shopId))
                        {
                            orderShop_tn.Nodes[shopId].Text = shopName;
                        }
                        else
                        {
                            TreeNode tn = new TreeNode();
                            tn.Name = shopId;
                            tn.Text = shopName;
                            orderShop_tn.Nodes.Add(tn);
                        }
                    }

                    // Shops missing from the new table are gathered first and removed in a second
                    // loop, once the enumeration of the node collection has finished.
                    Dictionary<string, string> dicNode = new Dictionary<string, string>();
                    foreach (TreeNode tn in orderShop_tn.Nodes)
                    {
                        // Looking up the id column returns the id itself when the row exists and
                        // "" when it does not. An empty result marks a node whose shop has gone.
                        if (string.IsNullOrEmpty(GetShopInfoByShopId(tn.Name, "店铺编号")))
                        {
                            dicNode.Add(tn.Name, "");
                        }
                    }
                    foreach (KeyValuePair<string, string> kvp in dicNode)
                    {
                        orderShop_tn.Nodes.RemoveByKey(kvp.Key);
                    }
                }
                tv_orderShopInfo.ExpandAll();
                tv_orderShopInfo.CheckBoxes = true;
                #endregion
            }
        }

        /// <summary>
        /// Copies entry by entry into a new dictionary, so the click handler can change the result
        /// without touching OPDelivery.ExecShopList.
        /// </summary>
        public void CopyDic(Dictionary<string, bool> source, out Dictionary<string, bool> des)
        {
            des = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, bool> kvp in source)
            {
                des.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// 判断是否在执行 -1:未执行 0:取消中 1:执行中 2:手动取消
        /// </summary>
        private int ShopIsExec(string key)
        {
            return OPDelivery.ShopIsExec(key);
        }

        /// <summary>
        /// 判断线程是否存在
        /// </summary>
        private bool ThreadExists(string key)
        {
            return OPDelivery.ThreadExists(key);
        }

        /// <summary>
        /// 插入或更新字典中某个key对应的值
        /// </summary>
        /// <param name="key"></param>
        private void InsertOrModifyDic(IDictionary<string, bool> dic, string key, bool value)
        {
            if (dic == null) dic = new Dictionary<string, bool>();

            // Calls with a bool dictionary resolve to this non-generic overload rather than the
            // generic one below, because C# prefers the non-generic method when both fit equally.
            if (dic.ContainsKey(key)) dic[key] = value;
            else dic.Add(key, value);
        }

        /// <summary>
        /// Returns the first RichTextBox directly on the page, or null when the page is null or
        /// holds none.
        /// </summary>
        private RichTextBox GetControl(TabPage tPage)
        {
            if (tPage == null) return null;
            foreach (Control control in tPage.Controls)
            {
                if (control is RichTextBox)
                    return control as RichTextBox;
            }
            return null;
        }

        private delegate void DelegateGetRtbControl(TabPage tPage);

        /// <summary>
        /// Same search as GetControl. ExecuteChangeShop uses it to pick the log box handed to each
        /// worker thread.
        /// </summary>
        private RichTextBox GetRtbControl(TabPage tPage)
        {
            if (tPage == null) return null;
            foreach (Control control in tPage.Controls)
            {
                if (control is RichTextBox)
                    return control as RichTextBox;
            }
            return null;
        }

        /// <summary>
        /// 根据店铺代码获取店铺信息中对应的列
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private string GetShopInfoByShopId(string shopId, string columnName)
        {
            // Returns "" when no table has been loaded or no row has this shop id. Callers treat
            // "" as "shop unknown".
            if (this.dt_ShopInfo != null)
            {
                DataRow[] drs = this.dt_ShopInfo.Select("店铺编号='" + shopId + "'");
                if (drs.Length > 0) return drs[0][columnName].ToString();
            }
            return "";
        }

        #endregion

        #region <界面事件>

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void Delivery_Load(object sender, EventArgs e)
        {
            // Index 5 is the item "18". Setting it raises SelectedIndexChanged, wired in the
            // designer, which stores 18 in TimerAutoUpOrder.
            tool4_ddl_TimeSplit.SelectedIndex = 5;

            //排序
            this.ShopInfo_TV.Sort();

            //设置节点选中状态事件
            this.ShopInfo_TV.AfterSelect += new TreeViewEventHandler(this.ShopInfo_TV_AfterSelect);
            // These handlers are attached only now, after construction, so the check states
            // restored and filled in the constructor trigger none of them.
            this.ShopInfo_TV.AfterCheck += new TreeViewEventHandler(this.ShopInfo_TV_AfterCheck);

            //设置时间间隔事件
            this.tool4_ddl_TimeSplit.TextChanged += new EventHandler(this.tool4_ddl_TimeSplit_TextChanged);
            //设置SplitContainer高度事件
            Shown += new EventHandler(this.Delivery_Shown);
        }

        /// <summary>
        /// 设置窗体显示后 SplitContainer高度
        /// </summary>
        private void Delivery_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load, so the splitter distance is set once the form has
            // its displayed size.
            DEF_Control.DEF_SplitContainer.SetDistance(this);
        }

        /// <summary>
        /// 执行批量发货线程
        /// </summary>
        private void tool4_btn_LoadOrder_Click(object sender, EventArgs e)
        {
            // Each click starts afresh: the pending list and the red tooltip state built by
            // SetExecShopTip are reset.
            whileExecDic.Clear();
            tool4_btn_LoadOrder.ToolTipText = "";
            tool4_btn_LoadOrder.ForeColor = Color.Black;
            string tip = "";
            Dictionary<string, bool> newShop;
            // newShop starts from OPDelivery's current list, so shops not touched below keep their
            // recorded value.
            CopyDic(OPDelivery.ExecShopList, out newShop);
            if (ShopInfo_TV.Nodes.Count != 0)
            {
                foreach (TreeNode tn in ShopInfo_TV.Nodes[0].Nodes)
                {
                    // An unchecked shop whose state is 2 is collected for the confirmation text
                    // and set to false in the copy.
                    if (!tn.Checked && ShopIsExec(tn.Name) == 2)
                    {
                        tip = tip + "\r\n" + tn.Text;
                        InsertOrModifyDic(newShop, tn.Name, false);
                    }

                    if (tn.Checked && ShopIsExec(tn.Name) != 2)
                    {
                        // The combined marker is tested first. A name carrying both markers would
                        // otherwise match the single-marker test below and show the narrower
                        // message.
                        if (tn.Text.Contains("[默认库房错误][默认快递错误]"))
                        {
                            MessageBox.Show("抱歉！您未对店铺进行默认库房默认快递设置，无法进行发货！", "信息提示");
                            tn.Checked = false;
                            // The first failing shop unchecks itself and ends the click, so
                            // newShop is dropped and none of the changes made so far are applied.
                            return;
                        }

                        if (tn.Text.Contains("默认库房错误"))
                        {
                            MessageBox.Show("抱歉！您未选中默认库房，无法进行发货！", "信息提示");
                            tn.Checked = false;
                            return;
                        }

                        if (tn.Text.Contains("默认快递错误"))
                        {
                            MessageBox.Show("抱歉！您未选中默认快递，无法进行发货！", "信息提示");
                            tn.Checked = false;
                            return;
                        }

                        InsertOrModifyDic(newShop, tn.Name, true);
                    }
                }
                if (!string.IsNullOrEmpty(tip))
                {
                    // Answering No resets every check to whether the shop's state is 2 and returns
                    // without applying anything.
                    if (MessageBox.Show(string.Format("以下店铺{0}\r\n将在本次批量发货操作结束后停止批量发货操作,确认执行？", tip), "确认执行？", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        foreach (TreeNode tn in ShopInfo_TV.Nodes[0].Nodes)
                        {
                            ShopInfo_TV.Nodes[0].Nodes[tn.Name].Checked = (ShopIsExec(tn.Name) == 2);
                        }
                        return;
                    }

                }
                // Reached only when every checked shop passed the marker checks and any stop list
                // was confirmed.
                ExecuteChangeShop(newShop);
            }
        }

        private void ShopInfo_TV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a shop node flips its check, which raises AfterCheck. The root node is
            // left alone.
            if (e.Node.Parent != null) e.Node.Checked = !e.Node.Checked;
        }

        private void ShopInfo_TV_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                SetExecShopTip(e.Node);
            }
        }

        /// <summary>
        /// 设置当前执行店铺提示
        /// </summary>
        /// <param name="node"></param>
        private void SetExecShopTip(TreeNode node)
        {
            // Unchecking a shop in state 2 asks for confirmation. No re-checks the node, which
            // raises AfterCheck again; the node is then checked with state 2, so neither branch
            // runs. Yes records false in OPDelivery straight away.
            if (!node.Checked && OPDelivery.ShopIsExec(node.Name) == 2)
            {
                if (MessageBox.Show("店铺  [" + node.Text + "]\r\n同步订单功能将在本次同步结束后停止\r\n确认停止？", "确认停止", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    node.Checked = true;
                }
                else
                {
                    OPDelivery.SetShopListDic(node.Name, false);
                }
            }
            else
            {
                // For states other than 2 the check state only adds the shop to the pending list
                // or removes it. A checked shop in state 2 changes nothing.
                if (!node.Checked && OPDelivery.ShopIsExec(node.Name) != 2)
                {
                    RemoveKeyFormDic(whileExecDic, node.Name);
                }
                else if (node.Checked && OPDelivery.ShopIsExec(node.Name) != 2)
                {
                    //当前正在执行该平台批量拉单
                    InsertOrModifyDic(whileExecDic, node.Name, node.Text);
                }

            }

            // The tooltip is rebuilt from scratch on each call. With shops A and B pending it
            // reads "\r\nA\r\nB" and the button turns red.
            tool4_btn_LoadOrder.ToolTipText = "";
            if (whileExecDic.Count == 0)
                tool4_btn_LoadOrder.ForeColor = Color.Black;
            else
            {
                tool4_btn_LoadOrder.ForeColor = Color.Red;
                foreach (KeyValuePair<string, string> kvp in whileExecDic)
                {
                    tool4_btn_LoadOrder.ToolTipText = tool4_btn_LoadOrder.ToolTipText + "\r\n" + kvp.Value;
                }
            }
        }

        /// <summary>
        /// 插入或更新字典中某个key对应的值
        /// </summary>
        /// <param name="key"></param>
        private void InsertOrModifyDic<T>(IDictionary<string, T> dic, string key, T value)
        {
            if (dic == null) dic = new Dictionary<string, T>();

            if (dic.ContainsKey(key)) dic[key] = value;
            else dic.Add(key, value);
        }

        /// <summary>
        /// 移除字典中某项
        /// </summary>
        private void RemoveKeyFormDic<T>(Dictionary<string, T> dic, string key)
        {
            // A null dictionary or a missing key is ignored, so callers need not check first.
            if (dic == null) return;
            if (dic.ContainsKey(key)) dic.Remove(key);
        }

        private void tool4_ddl_TimeSplit_TextChanged(object sender, EventArgs e)
        {
            // A non-number becomes 8 and anything below 8 is raised to 8, e.g. "5" gives 8 and
            // "25" stays 25. The clamped value is written back to the box and to TimerAutoUpOrder.
            int num = 1;
            int minTime = 8;
            if (int.TryParse(tool4_ddl_TimeSplit.Text, out num))
            {
                num = num < minTime ? minTime : num;
            }
            else
                num = minTime;

            tool4_ddl_TimeSplit.Text = num.ToString();
            TimerAutoUpOrder = num;
        }

        #endregion
        /// <param name="nowExecShop">当前正在执行店铺列表及Check状态</param>
        private void ExecuteChangeShop(IDictionary<string, bool> nowExecShop)
        {
            // Pages are looked up by name, and each page's name is a shop id, so a shop has at
            // most one tab found this way.
            TabControl tcMain = this.tabControl1;

            //判断服务器上当前执行店铺是否有不存在本地的处理
            List<string> lShop = new List<string>(nowExecShop.Keys);

            // Walks backwards because rejected shops are removed from lShop during the loop.
            for (int i = lShop.Count - 1; i >= 0; i--)
            {
                // When the server check fails, the shop gets a tab with a notice instead of a log,
                // and it is kept out of the Shop field so no thread starts for it.
                if (!eShop.GetExecShopList("批量发货", dbName, lShop[i]))
                {
                    TabPage t = tcMain.TabPages[lShop[i]];
                    if (t == null)
                    {
                        t = new TabPage();
                        t.Name = lShop[i];
                        t.Text = GetShopInfoByShopId(lShop[i], "店铺名称");
                        tabControl1.TabPages.Add(t);
                    }
                    var rtb = new RichTextBox()
                    {
                        Name = lShop[i],
                        Dock = DockStyle.Fill,
                        Text = "服务器端正在执行批量发货,数据同平台不能开启!"
                    };
                    t.Controls.Add(rtb);
                    lShop.Remove(lShop[i]);
                }
                else
                {
                    // Accepted shops are upserted into the Shop field, which keeps them across
                    // clicks.
                    if (!Shop.ContainsKey(lShop[i]))
                    {
                        Shop.Add(lShop[i], nowExecShop[lShop[i]]);
                    }
                    else
                        Shop[lShop[i]] = nowExecShop[lShop[i]];
                }
            }
            // From here the loop walks the Shop field, not the dictionary passed in, so only its
            // keys and values were copied. Every shop accepted here, in this click or an earlier
            // one, is handed to SetShopListDic with its latest value.
            nowExecShop = Shop;
            foreach (KeyValuePair<string, bool> a in nowExecShop)
            {
                //需开启状态-未执行-当前无此线程
                if (a.Value && ShopIsExec(a.Key) == 1 && !ThreadExists(a.Key))
                {
                    //判断该平台是否已经存在执行中的页
                    TabPage tpg = tcMain.TabPages[a.Key];
                    if (tpg == null)
                    {
                        tpg = GetNewPage(a.Key, GetShopInfoByShopId(a.Key, "店铺名称"));
                        tabControl1.TabPages.Add(tpg);
                    }
                    // Resets a tab that an earlier run turned red through Delivery_OnSetTabPage.
                    tpg.ForeColor = Color.Black;
                    Thread t = new Thread(new ParameterizedThreadStart(ExecDelivery));
                    t.Name = a.Key;
                    // The thread is named by shop id and registered before Start, the registry
                    // ThreadExists reads on later clicks.
                    OPDelivery.ThreadInsert(t);
                    t.IsBackground = true;
                    // The interval is copied at start time, so changing the drop-down later does
                    // not affect a thread already running.
                    ExecInfo info = new ExecInfo() { shopId = a.Key, shopInfo = GetShopInfoByShopId(a.Key, "代码"), split = TimerAutoUpOrder };
                    // ExecDelivery unpacks this array by position, with index 0 the ExecInfo and
                    // index 1 the log box.
                    t.Start(new object[] { info, GetRtbControl(tpg) });
                }
                else if (a.Value && ShopIsExec(a.Key) == 0)
                {
                    #region 已存在中断的处理

                    //判断该平台是否已经存在执行中的页
                    TabPage tpg = tcMain.TabPages[a.Key];
                    if (tpg == null)
                    {
                        tpg = GetNewPage(a.Key, GetShopInfoByShopId(a.Key, "店铺名称"));
                        tabControl1.TabPages.Add(tpg);
                    }
                    Thread t = new Thread(new ParameterizedThreadStart(ExecDelivery));
                    t.Name = a.Key;
                    OPDelivery.ThreadInsert(t);
                    t.IsBackground = true;
                    ExecInfo info = new ExecInfo() { shopId = a.Key, shopInfo = GetShopInfoByShopId(a.Key, "代码"), split = TimerAutoUpOrder };
                    t.Start(new object[] { info, GetRtbControl(tpg) });
                    #endregion
                }
                // Runs for every entry in Shop, whether or not a thread was started for it.
                OPDelivery.SetShopListDic(a.Key, a.Value);
            }
        }

        /// <summary>
        /// 获取新的Page页
        /// </summary>
        /// <param name="name">page名</param>
        /// <param name="text">page标题</param>
        public TabPage GetNewPage(string name, string text)
        {
            var tP = new TabPage() { Name = name, Text = text, ForeColor = Color.Black };
            // A new page has no controls, so this check always passes. Each returned page holds
            // one docked RichTextBox named after the shop, which GetRtbControl later finds.
            if (!tP.Controls.ContainsKey(name))
            {
                var rtb = new RichTextBox()
                {
                    Name = name,
                    Dock = DockStyle.Fill,
                    Multiline = true,
                };
                tP.Controls.Add(rtb);
            }
            return tP;
        }

        /// <summary>
        /// 开始发货
        /// </summary>
        private void ExecDelivery(object obj)
        {
            // Runs on the worker thread. The casts rely on the array layout built in
            // ExecuteChangeShop.
            object[] o = obj as object[];
            ExecInfo info = (ExecInfo)o[0];
            RichTextBox rtb = o[1] as RichTextBox;


            var eD = new OPDelivery();
            // Every event handler here re-sends itself to the UI thread, so OPDelivery can raise
            // events from this thread.
            eD.onProgressMsg_Control += new DownInfoHandler.ProgressMsg_Control(delivery_onProgressMsg_Control);
            eD.OnSetTreeView += new OPDelivery.SetTreeViewEventHandler(delivery_OnSetTreeView);
            eD.OnSetTabPage += new OPDelivery.SetTabPageEventHandler(Delivery_OnSetTabPage);
            DownInfoHandler dh = new DownInfoHandler();
            dh.onProgressMsg_Control += new DownInfoHandler.ProgressMsg_Control(delivery_onProgressMsg_Control);
            // The static field is shared by all threads, and each new thread replaces it, so it
            // points to the handler made by the thread started last.
            EdbDataCheck.downInfoHandler = dh;

            eD.rText = rtb;

            // Runs the delivery for the shop's 代码 column value with the chosen minute interval,
            // and blocks this thread for as long as Execute runs.
            eD.Execute(info.shopInfo, info.split);
        }


        /// <summary>
        /// 设置tabPage文字颜色
        /// </summary>
        /// <param name="shopId"></param>
        private void Delivery_OnSetTabPage(string shopId, bool isErr)
        {
            // Marshals to the UI thread, then finds the tab by shop id. It turns red on error and
            // black otherwise; an unknown id changes nothing.
            if (InvokeRequired)
            {
                OPDelivery.SetTabPageEventHandler handler = new OPDelivery.SetTabPageEventHandler(Delivery_OnSetTabPage);
                Invoke(handler, shopId, isErr);
            }
            else
            {
                TabPage page = null;
                foreach (TabPage tPage in tabControl1.TabPages)
                {
                    if (tPage.Name == shopId)
                    {
                        page = tPage;
                        break;
                    }
                }
                if (page != null)
                {
                    page.ForeColor = (isErr ? Color.Red : Color.Black);
                    this.tabControl1.Refresh();
                }
            }
        }

        /// <summary>
        /// 设置txt
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="msg"></param>
        private void delivery_onProgressMsg_Control(RichTextBox txt, string msg)
        {
            try
            {
                // Each message is put before the old text, so the newest line is on top in the
                // form "[yyyy-MM-dd HH:mm:ss]message". Exceptions from Invoke or the update are
                // swallowed and never reach the worker thread.
                if (InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg_Control handler = new DownInfoHandler.ProgressMsg_Control(delivery_onProgressMsg_Control);
                    Invoke(handler, txt, msg);
                }
                else
                {
                    try
                    {
                        if (txt != null)
                            txt.Text = string.Format("[{0}]{1}\r\n{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), msg, txt.Text);
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// 设置开关状态
        /// </summary>
        /// <param name="shopId"></param>
        /// <param name="isExecu"></param>
        private void delivery_OnSetTreeView(string shopId, bool isExecu)
        {
            // Marshals to the UI thread. Setting Checked raises AfterCheck and so SetExecShopTip,
            // which can show a dialog. An unknown shop id raises an exception that is swallowed.
            if (InvokeRequired)
            {
                OPDelivery.SetTreeViewEventHandler handler = new OPDelivery.SetTreeViewEventHandler(delivery_OnSetTreeView);
                Invoke(handler, shopId, isExecu);
            }
            else
            {
                try
                {
                    ShopInfo_TV.Nodes[0].Nodes[shopId].Checked = isExecu;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 刷新店铺信息
        /// </summary>
        private void 刷新店铺信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The load runs off the UI thread. There is no completion handler, because SetShopInfo
            // already marshals its own update.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 提取店铺信息
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ClientTrade obj = new ClientTrade();
            // GetShopInfo's DataSet goes to SetShopInfo, which reads its second table as the shop
            // list.
            SetShopInfo(obj.GetShopInfo());
        }

        /// <summary>
        /// 时间间隔发生改变得时候
        /// </summary>
        private void tool4_ddl_TimeSplit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same clamping as the TextChanged handler: minimum 8, and any non-number becomes 8.
            int num = 1;
            int minTime = 8;
            if (int.TryParse(tool4_ddl_TimeSplit.Text, out num))
            {
                num = num < minTime ? minTime : num;
            }
            else
                num = minTime;

            tool4_ddl_TimeSplit.Text = num.ToString();
            TimerAutoUpOrder = num;
        }

        /// <summary>
        /// 发货失败日志监控
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Opens a different form id for version "2" and "1". Any other version value does
            // nothing.
            if (SysInfo.Version == "2")
            {
                var mf = Utility.AppMainform as wfp.MDIForm;
                TreeListNode tln1 = null;
                mf.StartWFPForm(tln1, "WF_USR_T2007", "发货失败日志监控");
            }
            else if (SysInfo.Version == "1")
            {

                var mf = Utility.AppMainform as wfp.MDIForm;
                TreeListNode tln1 = null;
                mf.StartWFPForm(tln1, "WF_USR_A1018", "发货失败日志监控");
            }
        }

        /// <summary>
        /// Signature matches SetShopInfo, so SetShopInfo can Invoke itself through this delegate.
        /// </summary>
        private delegate void SetShopInfoEventHandler(DataSet ds);
    }
}
