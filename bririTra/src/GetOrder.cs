/*
 * Shows the shops from a supplied DataSet as a checkable tree and starts order downloading for the
 * checked ones. Each started shop gets its own background thread and a tab whose RichTextBox shows
 * its progress. Which shops run is kept in two places: the form's own dictionaries and the static
 * BLL.OPTrade lists, which are queried through ShopIsExec, ThreadExists and SetShopListDic. Worker
 * threads report back through events, and the handlers re-enter the UI thread with Invoke. The
 * constructor must call SetShopInfo first, because it fills dt_ShopInfo, and every
 * GetShopInfoByShopId lookup reads from that table.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace bririTra
{
    /// <summary>
    /// 订单下载窗体
    /// </summary>
    public class GetOrder : System.Windows.Forms.Form
    {
        #region 控件
        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel10;
        private System.Windows.Forms.ToolStripComboBox tool3_ddl_TimeSplit;
        private System.Windows.Forms.ToolStripComboBox tool3_ddl_SelDaytime;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tool3_btn_LoadOrder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        private bririTra.DEF_Control.DEF_TabControl tabControl1;
        private System.Windows.Forms.ToolStripLabel tool3_lb_ShowMsg;
        private bririTra.DEF_Control.DEF_TreeView ShopInfo_TV;
        /// <summary>
        /// Table index 1 of ds_ShopInfo, with one row per shop keyed by the 店铺编号 column. It is
        /// assigned only in SetShopInfo, and only after the permission check passes.
        /// </summary>
        private System.Data.DataTable dt_ShopInfo;
        /// <summary>
        /// Last DataSet passed to SetShopInfo. ExecuteChangeShop reads its table index 2 for the
        /// transfer interval.
        /// </summary>
        private System.Data.DataSet ds_ShopInfo;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the shop tree sits in the left split panel, and the toolstrip and
        /// tabs sit in the right panel. The form Load event, the sync button click, the interval
        /// combo's SelectedIndexChanged and the refresh menu item are wired here. The context menu
        /// is attached to the tree later, in GetOrder_Load.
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
            this.deF_SplitContainer1.Panel1.Controls.Add(this.ShopInfo_TV);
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
            this.toolStripLabel10.Size = new System.Drawing.Size(71, 22);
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
            this.tool3_ddl_TimeSplit.SelectedIndexChanged += new System.EventHandler(this.tool3_ddl_TimeSplit_SelectedIndexChanged);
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
            this.tool3_btn_LoadOrder.Image = bririTra.Properties.Resources.execute;
            this.tool3_btn_LoadOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool3_btn_LoadOrder.Name = "tool3_btn_LoadOrder";
            this.tool3_btn_LoadOrder.Size = new System.Drawing.Size(73, 22);
            this.tool3_btn_LoadOrder.Text = "同步订单";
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
            // 
            // 刷新店铺信息ToolStripMenuItem
            // 
            this.刷新店铺信息ToolStripMenuItem.Name = "刷新店铺信息ToolStripMenuItem";
            this.刷新店铺信息ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.刷新店铺信息ToolStripMenuItem.Text = "刷新店铺信息";
            this.刷新店铺信息ToolStripMenuItem.Click += new System.EventHandler(this.刷新店铺信息ToolStripMenuItem_Click);
            // 
            // GetOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 418);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "GetOrder";
            this.Text = "GetOrder";
            this.Load += new System.EventHandler(this.GetOrder_Load);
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
        #endregion

        #region 定义属性
        /// <summary>
        /// 正在执行订单下载的店铺
        /// </summary>
        private Dictionary<string, string> whileExecDic = new Dictionary<string, string>();

        /// <summary>
        /// GetExecShopList on this object decides whether a shop may be synced here.
        /// ExecuteChangeShop skips any shop for which it returns false.
        /// </summary>
        BLL.OPExecShop eShop = new BLL.OPExecShop();//判断同步订单执行列表是否有


        /// <summary>
        /// Evaluated once per form instance, before any constructor body runs. The configured name
        /// must have at least one character, or Substring gets a negative length.
        /// </summary>
        private string dbName = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);// 得到数据库名称，去掉最后一位的平台标识
        /// <summary>
        /// Shop id mapped to a run flag. Unlike nowExecShop, it lives for the whole form, so shops
        /// from earlier sync clicks are processed again on every later click.
        /// </summary>
        private Dictionary<string, bool> Shop=new Dictionary<string, bool>();
        #endregion

        /// <summary>
        /// 下载订单的间隔时间（分钟）
        /// </summary>
        private int TimerAutoUpOrder = 18;

        #region Init
        /// <summary>
        /// 未经初始化，不加载代码
        /// </summary>
        private GetOrder()
        {
            // The public constructor chains here, so the tree and other controls exist before it
            // touches them.
            this.InitializeComponent();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ds">数据集</param>
        public GetOrder(System.Data.DataSet ds)
            : this()
        {
            // Runs before SetShopInfo adds or removes shop nodes.
            ShopInfo_TV.ReadSelectedInfo();//初始化上次关闭时选中的店铺
            // No window handle exists yet during construction, so InvokeRequired is false and this
            // runs directly, filling ds_ShopInfo and dt_ShopInfo.
            SetShopInfo(ds);//加载数据
            try
            {
                // If Init throws, the exception is swallowed and the form still opens.
                BLL.OPTrade.Init();//初始化执行订单
            }
            catch
            {
                //初始化出现异常
            }
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void GetOrder_Load(object sender, System.EventArgs e)
        {
            // Item 5 of the designer list is "18". Setting the index raises SelectedIndexChanged,
            // which was wired in InitializeComponent, and that handler sets TimerAutoUpOrder to
            // 18.
            tool3_ddl_TimeSplit.SelectedIndex = 5;//默认间隔时间：18分钟
            ShopInfo_TV.Sort();//对店铺信息树，节点排序
            // The tree handlers are attached only at Load, so check changes made during
            // construction never reach SetExecShopTip.
            ShopInfo_TV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(ShopInfo_TV_AfterSelect);//选中节点触发事件
            ShopInfo_TV.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(ShopInfo_TV_AfterCheck);//选中“checkBox”触发事件
            // Runs the same clamp as the SelectedIndexChanged handler.
            tool3_ddl_TimeSplit.TextChanged += new EventHandler(tool3_ddl_TimeSplit_TextChanged);

            // Replaces the designer's day items with dated entries. ExecuteChangeShop parses the
            // date out of the chosen entry's text.
            Set_sel_Daytime();
            //设置右键菜单
            ShopInfo_TV.ContextMenuStrip = contextMenuStrip1;

            //当窗体显示后，设置分割容器的默认数据
            this.Shown += new System.EventHandler(GetOrder_Shown);
        }

        /// <summary>
        /// 窗体显示后事件
        /// </summary>
        private void GetOrder_Shown(object sender, EventArgs e)
        {
            // Runs after Shown, once the form is on screen.
            DEF_Control.DEF_SplitContainer.SetDistance(this);
        }
        #endregion

        #region ShopInfo_TV操作
        /// <summary>
        /// 选中节点触发事件-模拟checkBox点击事件
        /// </summary>
        private void ShopInfo_TV_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // The root has no parent and is never toggled. Toggling a shop node raises AfterCheck,
            // so clicking a shop name behaves like clicking its checkbox.
            if (e.Node.Parent != null)
                e.Node.Checked = !(e.Node.Checked);//因为间隔时间问题，修改原来选中“treeview”中的一个节点后，图片还是原来的状态，
            //                                    //所以操作选中节点后，重新设置一下选中状态
        }


        /// <summary>
        /// 選中CheckBox觸發事件
        /// </summary>
        private void ShopInfo_TV_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //判断当前节点是否是叶子节点
            if (e.Node.Parent != null)
            {
                //判断是否正在下载，设置正在下载状态列表
                SetExecShopTip(e.Node);
            }
        }
        #endregion
        #region SetExecShopTip
        /// <summary>
        /// Keeps whileExecDic and the sync button's colour and tooltip in step with one node's
        /// check state. Example: the user unchecks a shop for which ShopIsExec returns 2 and
        /// answers No. The node is re-checked, which raises AfterCheck again. On that second pass
        /// the node is checked and still returns 2, so neither list branch runs and only the
        /// tooltip is rebuilt.
        /// </summary>
        private void SetExecShopTip(System.Windows.Forms.TreeNode node)
        {
            /*需满足两个条件：
             * 1、当去掉节点的CheckBox且该节点正在执行时，确认是否停止
             * 2、其他情况下，维护操作中的节点列表
             * 2.1、去掉勾选，从列表中删除
             * 2.2、勾上节点，加入列表
             */
            if (!node.Checked && BLL.OPTrade.ShopIsExec(node.Name) == 2)//(1)
            {
                // The dialog is modal, so this AfterCheck handler waits for the answer before
                // going on.
                if (MessageBox.Show("店铺  [" + node.Text + "]\r\n同步订单功能将在本次同步结束后停止\r\n确认停止？", "确认停止", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    node.Checked = true;
                }
                else
                {
                    // Answering Yes marks the shop false in OPTrade's list. The node stays
                    // unchecked.
                    BLL.OPTrade.SetShopListDic(node.Name, false);
                }
            }
            else//(2)
            {
                // ShopIsExec is queried again for each test, so a status change between the calls
                // can affect which branch runs.
                if (!node.Checked && BLL.OPTrade.ShopIsExec(node.Name) != 2)//(2.1)
                {
                    RemoveKeyFormDic(whileExecDic, node.Name);
                }
                if (node.Checked && BLL.OPTrade.ShopIsExec(node.Name) != 2)//(2.2)
                {
                    InsertOrModifyDic(whileExecDic, node.Name, node.Text);
                }
            }
            // The tooltip is rebuilt from whileExecDic on every call. Each name is preceded by a
            // line break, so the tooltip text starts with one.
            tool3_btn_LoadOrder.ToolTipText = "";//手动执行一次，直接赋空值
            if (whileExecDic.Count == 0)
            {
                //清空正在执行订单信息列表
                tool3_btn_LoadOrder.ForeColor = System.Drawing.Color.Black;
            }
            else//(如果正在打勾的节点执行列表中有，则显示出任意有执行操作的节点)
            {
                // Red means at least one checked or unchecked change is still waiting for the sync
                // button.
                tool3_btn_LoadOrder.ForeColor = System.Drawing.Color.Red;
                foreach (KeyValuePair<string, string> info in whileExecDic)
                {
                    tool3_btn_LoadOrder.ToolTipText += "\r\n" + info.Value;
                }


            }
        }
        #endregion
        #region 调取订单处理
        /// <summary>
        /// 文本框监听事件-设置执行频率
        /// </summary>
        private void tool3_ddl_TimeSplit_TextChanged(object sender, EventArgs e)
        {
            // Sets a floor of 8 minutes. For example, "5" becomes 8, "30" stays 30, and text that
            // does not parse becomes 8.
            int i = 1;
            if (int.TryParse(tool3_ddl_TimeSplit.Text, out i))
            {
                i = (i < 8 ? 8 : i);
            }
            else
                i = 8;
            // Writing the clamped value back can raise TextChanged again. The second pass finds
            // the value already at or above 8 and leaves it unchanged.
            tool3_ddl_TimeSplit.Text = i.ToString();

            TimerAutoUpOrder = i;
        }
        /// <summary>
        /// 调取订单(多线程调取订单)
        /// </summary>
        private void tool3_btn_LoadOrder_Click(object sender, EventArgs e)
        {
            //清空正在执行订单信息列表
            whileExecDic.Clear();
            // whileExecDic is cleared, so the red colour and the tooltip are reset before this
            // sync pass.
            tool3_btn_LoadOrder.ToolTipText = "";
            tool3_btn_LoadOrder.ForeColor = System.Drawing.Color.Black;
            string noPermission = "";
            //存储“选刷订单下载的列表”
            Dictionary<string, bool> nowExecShop;
            //创建本次调取订单的店铺列表副本
            CopyDic(BLL.OPTrade.ExecShopList, out nowExecShop);//本次执行列表

            //判断是否选中其他的默认店铺

            if (ShopInfo_TV.Nodes.Count != 0)
            {
                // Only the children of the first root node are considered. With no root node the
                // click does nothing after the reset above.
                foreach (System.Windows.Forms.TreeNode node in ShopInfo_TV.Nodes[0].Nodes)
                {
                    // Unchecked shops with status 2 are collected for the confirmation prompt and
                    // set to false in this pass's list.
                    if (!node.Checked && BLL.OPTrade.ShopIsExec(node.Name) == 2)//不是操作节点
                    {
                        noPermission = string.Format("{0}\r\n{1}", noPermission, node.Text);
                        InsertOrModifyDic(nowExecShop, node.Name, false);
                    }
                    // Checked shops without status 2 have their node text checked for error
                    // markers before they are added as true.
                    if (node.Checked && BLL.OPTrade.ShopIsExec(node.Name) != 2)//操作节点
                    {
                        // The combined marker is tested first, so a shop missing both settings
                        // gets the combined message and not a single one.
                        if (node.Text.Contains("[默认库房错误][默认快递错误]"))
                        {
                            System.Windows.Forms.MessageBox.Show("抱歉！您未对店铺进行默认库房默认快递设置，无法下载订单！", "信息提示");
                            node.Checked = false;
                            // Returning here cancels the whole click, including shops already
                            // added to nowExecShop. Unchecking the node raises AfterCheck for it.
                            return;
                        }
                        if (node.Text.Contains("默认库房错误"))
                        {
                            System.Windows.Forms.MessageBox.Show("抱歉！您未选中默认库房，无法下载订单！", "信息提示");
                            node.Checked = false;
                            return;
                        }
                        if (node.Text.Contains("默认快递错误"))
                        {
                            System.Windows.Forms.MessageBox.Show("抱歉！您未选中默认快递，无法下载订单！", "信息提示");
                            node.Checked = false;
                            return;
                        }
                        InsertOrModifyDic(nowExecShop, node.Name, true);
                    }
                }

                // Runs only if at least one running shop was unchecked.
                if (!string.IsNullOrEmpty(noPermission))
                {
                    if (MessageBox.Show(string.Format("以下店铺{0}\r\n将在本次同步订单操作结束后停止同步订单操作,确认执行？", noPermission), "确认执行？", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        //还原到原来状态
                        foreach (System.Windows.Forms.TreeNode node in ShopInfo_TV.Nodes[0].Nodes)
                        {
                            // Answering No resets every shop node to checked exactly when
                            // ShopIsExec returns 2. Each assignment can raise AfterCheck.
                            ShopInfo_TV.Nodes[0].Nodes[node.Name].Checked = BLL.OPTrade.ShopIsExec(node.Name) == 2 ? true : false;
                        }
                        return;
                    }
                }

                //统一执行操作
                ExecuteChangeShop(nowExecShop);
            }

        }
        /// <summary>
        /// 多线程执行下载订单，按单周期池数组执行
        /// </summary>
        /// <param name="nowExecShop">当前执行下载订单的店铺列表</param>
        private void ExecuteChangeShop(Dictionary<string, bool> nowExecShop)
        {
            //获取起始时间
            string dayTime = tool3_ddl_SelDaytime.Text;
            // Keeps the last 10 characters of the chosen entry, which is the yyyy/MM/dd date that
            // Set_sel_Daytime appends. Text of 10 characters or fewer yields an empty string. That
            // fails TryParse, so the start falls back to today at 00:00:00. The designer entry
            // "0日(今日)" would take this path.
            dayTime = dayTime.Substring(dayTime.Length > 10 ? dayTime.Length - 10 : dayTime.Length);//取日期信息
            DateTime dateTime;
            if (DateTime.TryParse(dayTime, out dateTime))
                dayTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            else
                dayTime = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");

            //处理中转表导入操作表
            System.Windows.Forms.TabControl tControl = this.tabControl1;
            // The shared info tab, its event subscription and ExecThreadToBus are created and
            // started at most once per form. They start only on a click that has at least one shop
            // in the list.
            if (nowExecShop.Count > 0 && !this.tabControl1.TabPages.ContainsKey("中转表导入业务表Tab"))
            {
                System.Windows.Forms.TabPage tPage = new System.Windows.Forms.TabPage();
                tPage.Name = "中转表导入业务表Tab";
                tPage.Text = "提示信息";
                this.tabControl1.TabPages.Add(tPage);
                System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
                rtb.Name = "中转表导入业务表Tab";
                rtb.Dock = System.Windows.Forms.DockStyle.Fill;
                tPage.Controls.Add(rtb);
                //保存间隔时间
                int split = 0;
                // The interval is taken from table 2, row 0, and only when SysInfo.Version is "1".
                // In every other case, including a cell that does not parse, split stays 0.
                if (this.ds_ShopInfo != null && ds_ShopInfo.Tables.Count > 2 && ds_ShopInfo.Tables[2].Rows.Count > 0 && DortaRo.SysInfo.Version == "1")
                {
                    int.TryParse(ds_ShopInfo.Tables[2].Rows[0]["时间间隔"].ToString(), out split);
                }
                // A static event is subscribed here, so it outlives this call. The check above
                // keeps it from being subscribed twice by this form.
                BLL.OPTrade.OnSetInfo += new BLL.OPTrade.SetInfoEvengHandler(trade_onProgressMsg_Control);
                BLL.OPTrade.ExecThreadToBus(split, rtb);
            }
            // The keys are copied because entries are removed from the list while it is being
            // walked.
            List<string> newdic = new List<string>(nowExecShop.Keys);//复制一个nowExecShop.Key的集合以免对nowExecShop.Key的操作影响集合本身
            // Walking from the end means removing index i never shifts an entry that has not been
            // visited yet.
            for (int i = newdic.Count - 1; i >= 0; i--)
            {
                // False means the shop is refused. It gets a tab carrying the message and is not
                // written into Shop on this click.
                bool bRun = eShop.GetExecShopList("同步订单", dbName, newdic[i]);//判断同步订单执行列表
                if (!bRun)
                {
                    System.Windows.Forms.TabPage tPage = tControl.TabPages[newdic[i]];
                    if (tPage == null)
                    {
                        tPage = new System.Windows.Forms.TabPage();
                        tPage.Name = newdic[i];
                        tPage.Text = this.GetShopInfoByShopId(newdic[i], "店铺名称");
                        this.tabControl1.TabPages.Add(tPage);
                    }
                   // A new box is added on every refused click. GetRtbControl returns the first
                   // RichTextBox found on the page.
                   System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
                    rtb.Name =newdic[i];
                    rtb.Dock = System.Windows.Forms.DockStyle.Fill;
                    rtb.Text="服务器端正在执行同步订单,数据同平台不能开启!";
                    tPage.Controls.Add(rtb);
                    // Keys are unique, so removing by value removes index i.
                    newdic.Remove(newdic[i]);

                }
                else
                {
                    // Shop persists across clicks and is only ever added to here. An existing key
                    // takes the value passed in.
                    if (!Shop.ContainsKey(newdic[i])){
                        Shop.Add(newdic[i], nowExecShop[newdic[i]]);
                    }
                    else
                        Shop[newdic[i]] = nowExecShop[newdic[i]];
                }

            }
            // From here on, the loop runs over Shop and not this click's list. Shops kept from
            // earlier clicks are therefore processed as well.
            nowExecShop = Shop;
            foreach (KeyValuePair<string, bool> item in nowExecShop)
            {

                // Status 1 starts a thread only when no thread is already registered under this
                // shop id. Status 0 in the next branch starts one without that check.
                if (item.Value && BLL.OPTrade.ShopIsExec(item.Key) == 1 && !BLL.OPTrade.ThreadExists(item.Key))//如果在执行列表中，且没有执行过，则先执行
                {
                    // For matching shops this can show a modal sign-in dialog on the UI thread
                    // before the thread starts.
                    GetJDOauth(item.Key);

                    //初始化窗体
                    System.Windows.Forms.TabPage tPage = tControl.TabPages[item.Key];
                    if (tPage == null)
                    {
                        tPage = GetNewPage(item.Key, GetShopInfoByShopId(item.Key, "店铺名称"));
                        //添加“店铺Tab”到主“TabControl”中 
                        this.tabControl1.TabPages.Add(tPage);
                    }

                    tPage.ForeColor = System.Drawing.Color.Black;
                    // The thread is named after the shop id and is registered with ThreadInsert
                    // before it starts.
                    Thread th = new Thread(ExecLoadOrder) { Name = item.Key };
                    BLL.OPTrade.ThreadInsert(th);
                    // A background thread does not keep the process alive after the forms close.
                    th.IsBackground = true;
                    // The interval and start time are copied into the info object now, so later
                    // combo changes do not reach this thread.
                    ExecInfo info = new ExecInfo()
                    {
                        shopId = item.Key,
                        shopInfo = GetShopInfoByShopId(item.Key, "代码"),
                        split = TimerAutoUpOrder,
                        startTime = dayTime
                    };
                    // ExecLoadOrder reads the info object from index 0 and the box from index 1 of
                    // this array.
                    th.Start(new object[] { info, GetRtbControl(tPage) });
                }
                else if (item.Value && BLL.OPTrade.ShopIsExec(item.Key) == 0)
                {
                    GetJDOauth(item.Key);

                    //初始化网页内容
                    System.Windows.Forms.TabPage tPage = tControl.TabPages[item.Key];
                    if (tPage == null)
                    {
                        tPage = GetNewPage(item.Key, GetShopInfoByShopId(item.Key, "店铺名称"));
                        //添加店铺到TabControl
                        this.tabControl1.TabPages.Add(tPage);
                    }
                    //设置线程参数信息
                    Thread th = new Thread(ExecLoadOrder) { Name = item.Key };
                    BLL.OPTrade.ThreadInsert(th);
                    th.IsBackground = true;
                    ExecInfo info = new ExecInfo()
                    {
                        shopId = item.Key,
                        shopInfo = GetShopInfoByShopId(item.Key, "代码"),
                        split = TimerAutoUpOrder,
                        startTime = dayTime
                    };
                    th.Start(new object[] { info, GetRtbControl(tPage) });
                }
                // Called for every entry in Shop, whether or not a thread was started for it.
                BLL.OPTrade.SetShopListDic(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Builds a black-labelled shop tab holding a docked multiline RichTextBox. The box has the
        /// same name as the page.
        /// </summary>
        public TabPage GetNewPage(string name, string text)
        {

            //初始化网页内容
            TabPage tPage = new System.Windows.Forms.TabPage();
            tPage.Name = name;
            tPage.Text = text;
            tPage.ForeColor = System.Drawing.Color.Black;


            // The page was just created and has no controls, so this check passes and the box is
            // always added.
            if (!tPage.Controls.ContainsKey(name))
            {
                System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
                rtb.Name = name;//必须两个相同的名
                rtb.Dock = System.Windows.Forms.DockStyle.Fill;
                rtb.Multiline = true;
                tPage.Controls.Add(rtb);
            }
            return tPage;
        }
        /// <summary>
        /// 京东店铺授权处理
        /// </summary>
        /// <param name="shopId">店铺编号</param>
        public void GetJDOauth(string shopId)
        {
            // The shop's 代码 column is parsed into key, code and date fields. The sign-in dialog is
            // shown only when ExeIsJDPlatform returns true.
            bririTra.BLL.ShopInfo info = bririTra.BLL.BaseClass.ShopInfoParse(GetShopInfoByShopId(shopId, "代码"));
            if (!ExeIsJDPlatform(info)) return;
            // The shop's token is older than 28 days: the seller signs in again for a new one.
            using (JDOauth oauth = new JDOauth(info.Key1, info.Key2, info.Code, wfp.classlibrary.WFPConfig.LoginUsr, wfp.classlibrary.WFPConfig.DBSwitch))
            {
                oauth.ShowDialog(this);
            }
        }
        /// <summary>
        /// 判断是否是京东平台的二次授权店铺
        /// </summary>
        /// <param name="info">店铺详细数据</param>
        public bool ExeIsJDPlatform(bririTra.BLL.ShopInfo info)
        {
            // Returns true only when the platform text contains the literal tested below and the
            // Key6 date plus 28 days is before now.
            DateTime dateTime;
            // If Key6 does not parse, dateTime stays DateTime.MinValue. Adding 28 days to that is
            // always in the past, so a matching platform returns true.
            DateTime.TryParse(info.Key6, out dateTime);
            if (info.Platform.Contains("京东") && dateTime.AddDays(28) < DateTime.Now)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 按指定店铺编码调取订单
        /// </summary>
        /// <param name="obj">线程对象</param>
        /// opTrade, shopId, shopInfo, split, startTime, rtb
        private void ExecLoadOrder(object obj)
        {
            // Runs on the worker thread. The argument is the object array built in
            // ExecuteChangeShop, with the ExecInfo first and the RichTextBox second.
            object[] objs = obj as object[];
            ExecInfo info = (ExecInfo)objs[0];
            System.Windows.Forms.RichTextBox rtb = objs[1] as System.Windows.Forms.RichTextBox;
            // Each thread gets its own OPTrade, with progress, tree and tab callbacks wired to
            // this form.
            bririTra.BLL.OPTrade opt = new BLL.OPTrade();
            opt.onProgressMsg_Control += new DownInfoHandler.ProgressMsg_Control(trade_onProgressMsg_Control);
            opt.OnSetTreeView += new BLL.OPTrade.SetTreeViewEventHandler(trade_OnSetTreeView);
            opt.OnSetTabPage += new bririTra.BLL.OPTrade.SetTreeViewEventHandler(trade_OnSetTabPage);
            DownInfoHandler downInfoHandler = new DownInfoHandler();
            downInfoHandler.onProgressMsg_Control += new DownInfoHandler.ProgressMsg_Control(trade_onProgressMsg_Control);
            // This single member is replaced each time a download thread starts, so it always
            // holds the handler of the most recently started thread.
            DortaRo.EdbDataCheck.downInfoHandler = downInfoHandler;
            opt.rText = rtb;
            // Execute runs on this thread until it returns, and the thread ends with it.
            opt.Execute(info.shopInfo, info.startTime, info.split);
        }
        /// <summary>
        /// 窗体相应事件执行的委托
        /// </summary>
        private delegate void SetShopInfoEventHandler(System.Data.DataSet ds);
        /// <summary>
        /// 设置“TABpage”的标签颜色
        /// </summary>
        /// <param name="shopId">店铺编号</param>
        /// <param name="isErr">线程状态是：错误</param>
        private void trade_OnSetTabPage(string shopId, bool isErr)
        {
            // Updates only the tab whose Name equals the shop id: red on error, black otherwise.
            // Any exception, for example from Invoke after the form is gone, is swallowed.
            try
            {
                if (this.InvokeRequired)
                {
                    BLL.OPTrade.SetTabPageEventHandler setTabPageEvent = new BLL.OPTrade.SetTabPageEventHandler(trade_OnSetTabPage);
                    // Invoke is synchronous, so the worker thread waits until the UI thread has
                    // recoloured the tab.
                    this.Invoke(setTabPageEvent, new object[] { shopId, isErr });
                }
                else
                {
                    System.Windows.Forms.TabPage sPage = null;
                    foreach (System.Windows.Forms.TabPage page in tabControl1.TabPages)
                    {
                        if (page.Name == shopId)
                        {
                            sPage = page;
                            break;
                        }
                    }
                    if (sPage != null)
                    {
                        sPage.ForeColor = isErr ? System.Drawing.Color.Red : System.Drawing.Color.Black;
                        this.tabControl1.Refresh();
                    }
                }
            }
            catch
            {
                //设置线程正常的出现异常
            }
        }
        /// <summary>
        /// 下载文本信息的显示
        /// </summary>
        /// <param name="txt">文本框</param>
        /// <param name="msg">显示的消息</param>
        private void trade_onProgressMsg_Control(System.Windows.Forms.RichTextBox txt, string msg)
        {
            // Prepends a timestamped line to the shop's box, so the newest message is on top.
            try
            {
                if (this.InvokeRequired)
                {
                    DownInfoHandler.ProgressMsg_Control proEvent = new DownInfoHandler.ProgressMsg_Control(trade_onProgressMsg_Control);
                    this.Invoke(proEvent, new object[] { txt, msg });
                }
                else
                {
                    try
                    {
                        if (txt != null)
                        {
                            //防止大量的堆栈行数
                            int lg = 500;
                            // The cap is applied before prepending. For example, a box with 501
                            // lines keeps its first 500, which are the newest, and then gets one
                            // more, so it ends up with 501.
                            if (txt.Lines.Length > lg)
                            {
                                string[] strs = new string[lg];
                                for (int i = 0; i < lg; i++)
                                {
                                    strs[i] = txt.Lines[i];
                                }
                                txt.Lines = strs;
                            }
                            txt.Text = string.Format("[{0}]{1}\r\n{2}",
                                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), msg, txt.Text);
                        }
                    }
                    catch
                    {
                        //显示文本出现异常
                    }
                }
            }
            catch
            {
                //调取订单时出现异常
            }
        }

        /// <summary>
        /// 选刷节点
        /// </summary>
        /// <param name="shopId">店铺编码</param>
        /// <param name="isExecu">选刷状态</param>
        private void trade_OnSetTreeView(string shopId, bool isExecu)
        {
            // Sets a shop node's check state from a worker thread's report.
            try
            {
                if (this.InvokeRequired)
                {
                    BLL.OPTrade.SetTreeViewEventHandler setTreeEvent = new BLL.OPTrade.SetTreeViewEventHandler(trade_OnSetTreeView);
                    this.Invoke(setTreeEvent, new object[] { shopId, isExecu });
                }
                else
                {
                    try
                    {
                        System.Windows.Forms.TreeNode sNode = null;
                        foreach (System.Windows.Forms.TreeNode node in this.ShopInfo_TV.Nodes[0].Nodes)
                        {
                            if (node.Name == shopId)
                            {
                                sNode = node;
                                break;
                            }
                        }
                        if (sNode != null)
                        {
                            // Changing Checked raises AfterCheck and so runs SetExecShopTip.
                            // Unchecking a shop for which ShopIsExec returns 2 brings up its
                            // confirmation dialog.
                            sNode.Checked = isExecu;
                        }
                    }
                    catch
                    {
                        //操作勾选时的异常
                    }
                }
            }
            catch
            {
                //操作勾选时，委托生成时出现异常
            }
        }
        #endregion
        #region 呼叫相应的初始化方法
        /// <summary>
        /// 设置店铺信息
        /// </summary>
        /// <param name="ds"></param>
        private void SetShopInfo(System.Data.DataSet ds)
        {
            // Called from the constructor on the UI thread and from the refresh worker's thread.
            // In the second case it re-enters itself through Invoke.
            try
            {
                if (this.InvokeRequired)
                {
                    SetShopInfoEventHandler setshopError = new SetShopInfoEventHandler(SetShopInfo);
                    this.Invoke(setshopError, new object[] { ds });
                }
                else
                {
                    #region  无操作权限
                    // Stored before the permission check. dt_ShopInfo, however, is updated only
                    // when the check passes.
                    ds_ShopInfo = ds;

                    // Without the right, the message is shown, every tree node including the root
                    // is cleared, and dt_ShopInfo keeps its earlier value.
                    if (!GetModuleRight(""))
                    {
                        this.tool3_lb_ShowMsg.Text = "您没有 订单同步员 权限，不能执行同步订单操作！";
                        if (ShopInfo_TV.Nodes.Count > 0)
                            ShopInfo_TV.Nodes.Clear();
                        return;
                    }
                    else
                    {
                        this.tool3_lb_ShowMsg.Text = "";//如果有权限，则清除提示信息
                    }
                    #endregion
                    //处理树节点
                    System.Windows.Forms.TreeView tv = ShopInfo_TV;
                    System.Windows.Forms.TreeNode root;
                    // The root node is created only once. Later refreshes update the existing
                    // root.
                    if (tv.Nodes.Count == 0)
                    {
                        root = new System.Windows.Forms.TreeNode("店铺信息");
                        root.Name = "店铺信息";
                        tv.Nodes.Add(root);
                    }
                    else root = tv.Nodes[0];
                    if (ds_ShopInfo != null && ds_ShopInfo.Tables.Count > 1)
                    {
                        dt_ShopInfo = ds_ShopInfo.Tables[1];
                        foreach (System.Data.DataRow row in dt_ShopInfo.Rows)
                        {
                            string name = row["店铺编号"].ToString();
                            string text = row["平台店铺名称"].ToString();//显示平台名称
                            string shopName = row["店铺名称"].ToString();//修改对应textPage的名称
                            // Open tabs are labelled with the shop name, while tree nodes show the
                            // platform shop name.
                            UpdateTabPageName(name, shopName);
                            if (root.Nodes.ContainsKey(name))
                            {
                                root.Nodes[name].Text = text;
                            }
                            else
                            {
                                System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                node.Name = name;
                                node.Text = text;
                                root.Nodes.Add(node);
                            }
                        }
                        //删除服务器端比客户端少了的节点
                        Dictionary<string, string> delnodeDic = new Dictionary<string, string>();
                        // Nodes whose id no longer has a row in dt_ShopInfo are collected first
                        // and then removed. Removing them during the enumeration would change the
                        // collection while it is being walked.
                        foreach (System.Windows.Forms.TreeNode node in root.Nodes)
                        {
                            if (string.IsNullOrEmpty(GetShopInfoByShopId(node.Name, "店铺编号")))
                            {
                                delnodeDic.Add(node.Name, "");
                            }
                        }
                        foreach (KeyValuePair<string, string> item in delnodeDic)
                        {
                            root.Nodes.RemoveByKey(item.Key);
                        }
                    }
                    else
                        root.Nodes.Clear();
                    tv.ExpandAll();
                    tv.CheckBoxes = true;
                }
            }
            catch
            {
                //设置店铺信息出现异常
            }
        }
        /// <summary>
        /// 更新标签名称
        /// </summary>
        /// <param name="name">根据name</param>
        /// <param name="text">更改text</param>
        public bool UpdateTabPageName(string name, string text)
        {
            // Renames only the first tab whose Name matches, and returns whether one was found.
            foreach (System.Windows.Forms.TabPage page in tabControl1.TabPages)
            {
                if (page.Name == name)
                {
                    page.Text = text;
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 访问数据库的方法
        /// <summary>
        /// 调用数据库判断用户是否具有权限
        /// </summary>
        private bool GetModuleRight(string RightPost)
        {
            // Rights are looked up for the logged-in user. The RightPost argument is not used in
            // the query.
            string LoginUsr = wfp.classlibrary.WFPConfig.LoginUsr;
            string msg;
            System.Data.DataSet ds =
                wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2018_15", 0,
                "", LoginUsr, out msg);
            // A non-empty message counts as failure: it is shown, written to a log file in the
            // startup folder, and the method returns false.
            if (!string.IsNullOrEmpty(msg))
            {
                MessageBox.Show(msg);
                DortaRo.Common.Log.WriteLogs("数据同步平台执行权限表单", "", "数据同步平台执行权限表单",
                    "异常信息：" + msg.ToString(),
                    Application.StartupPath + "\\数据同步平台权限bug.log", false);
                return false;
            }
            else
            {
                // Having the right means table index 1 has at least one row. An exception thrown
                // here reaches SetShopInfo's catch, which leaves the tree unchanged.
                System.Data.DataTable dt = ds.Tables[1];
                if (dt == null || dt.Rows.Count == 0)
                {
                    return false;
                }
                else
                    return true;
            }
        }

        #endregion

        #region 初始化方法
        /// <summary>
        /// 设置“按日期查询”显示文本内容
        /// </summary>
        private void Set_sel_Daytime()
        {
            // Builds 7 entries, for 0 to 6 days back. Each is "{i}日前数据" followed by that day's
            // date in the format yyyy/MM/dd.
            tool3_ddl_SelDaytime.Items.Clear();
            for (int i = 0; i <= 6; i++)
            {
                tool3_ddl_SelDaytime.Items.Add(String.Format("{0}日前数据{1:yyyy/MM/dd}", i, DateTime.Today.AddDays(-i)));
            }
            // Index 0 is today, so by default the start time is today at midnight.
            tool3_ddl_SelDaytime.SelectedIndex = 0;
        }

        /// <summary>
        /// 复制一个Dictionary<stirng,bool>
        /// </summary>
        /// <param name="source">源集合</param>
        /// <param name="des">目标集合</param>
        public void CopyDic(Dictionary<string, bool> source, out Dictionary<string, bool> des)
        {
            // Makes a shallow copy into a new dictionary owned by the caller.
            des = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, bool> info in source)
            {
                des.Add(info.Key, info.Value);
            }
        }
        /// <summary>
        /// 向list集合中添加一条数据
        /// </summary>
        /// <typeparam name="T">泛型支持类型</typeparam>
        /// <param name="dic">目标集合</param>
        /// <param name="key">(键)店铺编号</param>
        /// <param name="value">是否执行</param>
        private void InsertOrModifyDic<T>(IDictionary<string, T> dic, string key, T value)
        {
            // A null dictionary is replaced by a local new one. The caller's variable stays null,
            // so the value is not kept.
            if (dic == null) dic = new Dictionary<string, T>();
            if (dic.ContainsKey(key))
                dic[key] = value;
            else
                dic.Add(key, value);
        }
        /// <summary>
        /// 删除Dictionary<string>列表中的一个键值对信息
        /// </summary>
        /// <typeparam name="T">泛型支持类型</typeparam>
        /// <param name="dic">目标集合</param>
        /// <param name="key">(键)刪除数据</param>       
        private void RemoveKeyFormDic<T>(Dictionary<string, T> dic, string key)
        {
            // Does nothing when the dictionary is null or the key is absent.
            if (dic == null) return;
            if (dic.ContainsKey(key))
                dic.Remove(key);
            else
                return;
        }
        /// <summary>
        /// 获取控件中的“RichTextBox”控件
        /// </summary>
        private System.Windows.Forms.RichTextBox GetRtbControl(System.Windows.Forms.TabPage tPage)
        {
            // Returns the first RichTextBox in the page's Controls, in the order the controls were
            // added, or null if there is none.
            if (tPage == null) return null; ;
            foreach (System.Windows.Forms.Control item in tPage.Controls)
            {
                if (item is System.Windows.Forms.RichTextBox)
                    return item as System.Windows.Forms.RichTextBox;
            }
            return null;
        }
        /// <summary>
        /// 根据该参数店铺编号查询店铺相关配置信息
        /// </summary>
        /// <param name="shopId">目标参数</param>
        /// <param name="columnName">要查询的列名</param>
        private string GetShopInfoByShopId(string shopId, string columnName)
        {
            if (dt_ShopInfo != null)
            {
                // Single quotes are doubled for the DataTable.Select filter syntax, and a null id
                // becomes empty. For example, O'K gives the filter 店铺编号='O''K'.
                System.Data.DataRow[] rows = dt_ShopInfo.Select(string.Format("店铺编号='{0}'", (shopId ?? "").Replace("'", "''")));
                if (rows.Length > 0)
                    return rows[0][columnName].ToString();
            }
            // An empty string means either no table has been loaded yet or no row matched.
            // SetShopInfo treats an empty result as a deleted shop.
            return "";
        }
        #endregion
        #region 刷新店铺信息处理
        /// <summary>
        /// 刷新店铺信息
        /// </summary>
        private void 刷新店铺信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The shop query runs on a thread-pool thread, so the UI stays responsive while it
            // runs. SetShopInfo then switches back to the UI thread.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            bw.RunWorkerAsync();
        }
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bririTra.DAL.ClientTrade ct = new DAL.ClientTrade();
            SetShopInfo(ct.GetShopInfo());
        }
        #endregion

        /// <summary>
        /// This is the handler wired in InitializeComponent, so it is the one that runs when Load
        /// selects the default item. It applies the same clamp to at least 8 minutes.
        /// </summary>
        private void tool3_ddl_TimeSplit_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = 1;
            if (int.TryParse(tool3_ddl_TimeSplit.Text, out i))
            {
                i = (i < 8 ? 8 : i);
            }
            else
                i = 8;
            tool3_ddl_TimeSplit.Text = i.ToString();

            TimerAutoUpOrder = i;
        }
    }
}
