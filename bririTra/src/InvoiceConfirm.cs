/*
 * Lists shops in a tree, queries orders awaiting invoice confirmation for the one checked shop
 * over a date range, and shows them in a grid whose first column is a tick box. SetShopInfo builds
 * the tree from the second table of a DataSet and keeps dt_ShopInfo, which the lookups in
 * GetShopInfoByShopId read. toolStripButton1_Click binds the query result's DefaultView to the
 * grid. toolStripButton2_Click checks the ticks, then starts a BackgroundWorker; its DoWork sends
 * a copy of the grid's table to the business layer, rebinds the grid to the result and writes the
 * log. Status text from every step goes through SetProgressMsg, which moves to the UI thread and
 * prepends timestamped lines to richTextBox1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DortaRo.Common;

namespace bririTra
{
    public partial class InvoiceConfirm : Form
    {   
        /// <summary>
        /// Matches SetControlValue's signature so the method can re-invoke itself on the UI thread
        /// when called from a worker.
        /// </summary>
        private delegate void SetControlValueEventHandler(Control c, object obj);
        /// <summary>
        /// Matches SetShopInfo so the refresh worker's call can be marshalled back to the UI
        /// thread.
        /// </summary>
        private delegate void SetShopInfoEventHandler(DataSet ds);
        /// <summary>
        /// The shop table, taken from table index 1 of the last DataSet given to SetShopInfo; null
        /// until then, and GetShopInfoByShopId returns "" while it is null.
        /// </summary>
        private DataTable dt_ShopInfo;
        private DataSet ds_ShopInfo;
        /// <summary>
        /// End date text of the last accepted query, recorded together with DateType, startTime and
        /// DisChannel.
        /// </summary>
        private string endTime;
        /// <summary>
        /// The grid that last received a mouse press; the 选择 and 反选 menu items act on it, and only
        /// deF_DataGridView1_MouseDown sets it.
        /// </summary>
        private DataGridView selectdgv;
        /// <summary>
        /// 导出时日期类型
        /// </summary>
        private string DateType = "订货日期";
        /// <summary>
        /// 导出时开始日交
        /// </summary>
        private string startTime = string.Empty;
        /// <summary>
        /// 导出时平台配送方式
        /// </summary>
        private string DisChannel = "商家自送";
        /// <summary>
        /// Chooses which date box the shared calendar fills: false means toolStripTextBox1, true
        /// means toolStripTextBox2. The two Enter handlers set it before the calendar is shown.
        /// </summary>
        bool ControlName = false;
        
          

        
        
        public InvoiceConfirm()
        {
            InitializeComponent();          
        }

        /// <summary>
        /// The selection saved by ReadSelectedInfo is read before the tree is filled.
        /// </summary>
        public InvoiceConfirm(DataSet ds)
            : this()
        {
            //从xml文件中读取已选中的店铺
            TV_ShopInfo.ReadSelectedInfo();
            // Runs on the constructing thread, so SetShopInfo takes its direct branch here.
            SetShopInfo(ds);
        }

        /// <summary>
        /// Rebuilds the children of the single root node and matches nodes by the 店铺编号 value used
        /// as node Name. Only rows whose 平台 column contains 亚马逊 get a node, and the node text comes
        /// from 平台店铺名称. Any exception is swallowed, which leaves the tree as far as it got.
        /// </summary>
        private void SetShopInfo(DataSet ds)
        {
            try
            {

                // True when called from the refresh worker; Invoke runs the same method
                // synchronously on the UI thread with the same DataSet.
                if (this.InvokeRequired)
                {
                    SetShopInfoEventHandler set = new SetShopInfoEventHandler(SetShopInfo);
                    this.Invoke(set, new object[] { ds });

                }
                else
                {
                    ds_ShopInfo = ds;
                    TreeView shopInfoTV = TV_ShopInfo;

                    TreeNode ShopNode;
                    // The root is created on the first call only; later calls reuse Nodes[0], so
                    // the code assumes the tree has exactly one top-level node.
                    if (shopInfoTV.Nodes.Count == 0)
                    {

                        ShopNode = new TreeNode("店铺信息");
                        ShopNode.Name = "店铺信息";
                        shopInfoTV.Nodes.Add(ShopNode);
                    }
                    else
                    {
                        ShopNode = shopInfoTV.Nodes[0];
                    }
                    // The children are cleared on every call, so the ContainsKey branch below only
                    // matters when the table holds the same shop code twice: the later row's name
                    // then replaces the earlier one's text.
                    ShopNode.Nodes.Clear();
                    if (ds_ShopInfo != null && ds_ShopInfo.Tables.Count > 1)
                    {
                        // Only table index 1 is read; a DataSet with fewer than two tables empties
                        // the shop list instead.
                        dt_ShopInfo = ds_ShopInfo.Tables[1];
                        foreach (DataRow dr in dt_ShopInfo.Rows)
                        {
                            string shopCode = dr["店铺编号"].ToString();
                            string shopMil = dr["平台店铺名称"].ToString();
                            string shopName = dr["店铺名称"].ToString();
                            string platformName = dr["平台"].ToString();
                           
                            // UpdateTabPageName returns false and changes nothing, so this call
                            // has no effect on the tree.
                            UpdateTabPageName(shopCode, shopName);

                            //只有亚马逊才有可费库询发票的情况
                            if (platformName.ToString().Contains("亚马逊"))
                            {
                                if (ShopNode.Nodes.ContainsKey(shopCode))
                                {                                   
                                    ShopNode.Nodes[shopCode].Text = shopMil;
                                }
                                else
                                {
                                    TreeNode curNode = new TreeNode();
                                    curNode.Name = shopCode;
                                    curNode.Text = shopMil;
                                    ShopNode.Nodes.Add(curNode);
                                }
                            }

                        }
                        // Keys are collected first because removing nodes while enumerating
                        // ShopNode.Nodes would break the foreach. Because the list was just
                        // rebuilt from this same table, a node is removed here only when its
                        // lookup yields "", for example a row with an empty 店铺编号.
                        Dictionary<string, string> dicNodes = new Dictionary<string, string>();
                        foreach (TreeNode curNode in ShopNode.Nodes)
                        {
                            if (string.IsNullOrEmpty(GetShopInfoByShopId(curNode.Name,"店铺编号")))
                            {
                                dicNodes.Add(curNode.Name, "");
                            }
                        }
                        foreach (KeyValuePair<string, string> pair in dicNodes)
                        {
                            ShopNode.Nodes.RemoveByKey(pair.Key);
                        }
                    }
                    else
                    {
                        ShopNode.Nodes.Clear();
                    }
                    // Check boxes are switched on after the nodes exist; AfterCheck then keeps at
                    // most one shop checked.
                    shopInfoTV.ExpandAll();
                    shopInfoTV.CheckBoxes = true;
                }

            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Always returns false and touches no state.
        /// </summary>
        public bool UpdateTabPageName(string name,string text)
        {
            return false;

        }

        /// <summary>
        /// Returns the named column of the first row whose 店铺编号 equals shopId, or "" when
        /// dt_ShopInfo is null or no row matches. Single quotes are doubled for the Select filter,
        /// so O'Neil becomes 店铺编号='O''Neil'. A column name missing from the table throws.
        /// </summary>
        private string GetShopInfoByShopId(string shopId, string columnName)
        {

            if (dt_ShopInfo != null)
            {
                DataRow[] drs = dt_ShopInfo.Select(string.Format("店铺编号='{0}'", shopId == null ? null : shopId.Replace("'", "''")));
                if (drs.Length > 0)
                {
                    return drs[0][columnName].ToString();
                }
            }
            return "";
        }

        #region stripCombbox点击事件

        /// <summary>
        /// Opening either combo box hides the calendar, which may still be showing over the grid
        /// from a date box.
        /// </summary>
        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {
            
            monthCalendar1.Visible = false;
        }

        private void toolStripComboBox2_Click(object sender, EventArgs e)
        {
            
            monthCalendar1.Visible = false;
        }

        #endregion

        #region 工具栏点击事件

        //查询
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // New results are bound unticked, so the toggle button is reset to offer 全选 again.
            toolStripButton3.Text = "全选";
            //日期格式校验
            bool result1 = IsDate(toolStripTextBox1.Text);
            // Both boxes must parse in one of the formats IsDate accepts; the calendar writes the
            // yyyy-MM-dd form.
            bool result2 = IsDate(toolStripTextBox2.Text);
            if (!(result1 && result2))
            {

                MessageBox.Show("提醒：请正确填写日期", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                this.monthCalendar1.Visible = false;
                string msg = string.Empty;
                DateTime start = Convert.ToDateTime(toolStripTextBox1.Text);
                DateTime end = Convert.ToDateTime(toolStripTextBox2.Text);
                DataSet ds = new DataSet();
                string params1 = string.Empty;
                string shopName = string.Empty;
                // Returns the first checked shop's 代码 value and node text; it may show a message
                // and uncheck the node itself.
                if (!GetShopInfoFromTV(out params1, out shopName))
                {
                    MessageBox.Show("提醒：未选择店铺，不能执行下查询操作", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // No message here, because GetShopInfoFromTV already reported these markers
                    // found in the node text.
                    if (shopName.Contains("默认库房错误") || shopName.Contains("默认快递错误"))
                    {
                        return;
                    }
 
                    // params1 holds the shop's 代码 column, which ShopInfoParse turns into the
                    // entity passed to the query.
                    BLL.ShopInfo shopInfo = BLL.BaseClass.ShopInfoParse(params1);
                    // Rejects an end date earlier than the start date.
                    if (end < start)
                    {
                        MessageBox.Show("提醒：结束日期不能大于开始日期,请正确选择日期!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    try
                    {
                        //记录查询条件,用于导出
                        DateType = toolStripComboBox1.Text;
                        startTime = toolStripTextBox1.Text;
                        endTime = toolStripTextBox2.Text;
                        DisChannel = toolStripComboBox2.Text;

                        SetProgressMsg(string.Format("开始查询【{0}】介于【{1}】和【{2}】之间的【{3}】类型订单",
                            DateType, startTime, endTime, DisChannel),"发票确认");
                        BLL.OPInvoiceConfirm opInvoiceConfirm = new BLL.OPInvoiceConfirm();
                        ds = opInvoiceConfirm.GetWaitCofOrders(shopInfo, DateType, startTime, endTime, DisChannel, out msg);
                        // Table index 1 holds the orders. Both success branches bind its
                        // DefaultView, because DoWork later expects the grid's DataSource to be a
                        // DataView. A non-empty msg sends the call to the error branch, which logs
                        // instead of binding.
                        if (ds != null && ds.Tables[1].Rows.Count > 0 && string.IsNullOrEmpty(msg))
                        {
                            SetControlValue(deF_DataGridView1, ds.Tables[1].DefaultView);
                            SetProgressMsg(string.Format("共查询【{0}】条待确认订单", ds.Tables[1].Rows.Count), "发票确认");

                        }
                        else if (ds != null && ds.Tables[1].Rows.Count == 0 && string.IsNullOrEmpty(msg))
                        {
                            SetControlValue(deF_DataGridView1, ds.Tables[1].DefaultView);
                            SetProgressMsg(string.Format("共查询【{0}】条待确认订单", ds.Tables[1].Rows.Count), "发票确认");
                        }
                        else
                        {
                            SetProgressMsg(string.Format("查询订单异常请联系示例软件技术人员!异常信息：\r\n{0} ", msg), "发票确认");
                            DortaRo.Common.Log.WriteLogs("获取待确认订单", "", "toolStripButton1_Click", msg, Application.StartupPath + "\\获取待确认订单1rundebug.log",  false);
                           
                        }
                    }
                    catch (Exception ex)
                    {
                        SetProgressMsg(string.Format("查询订单异常请联系示例软件技术人员：异常信息：\r\n{0} 原因：{1} ", ex.ToString(), msg), "发票确认");
                        DortaRo.Common.Log.WriteLogs("获取待确认订单", "", "toolStripButton1_Click", ex.ToString() + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\获取待确认订单2rundebug.log", false);
                        
                    }
                    finally
                    {
                        if (ds != null) ds.Dispose();
                    }
                }
            }
            
        }

        //时间格式验证方法，主要用于订单查询接口中的时间格式验证。
        private bool IsDate(string s)
        {
            DateTime dt;

            return DateTime.TryParseExact(s, "yyyy-MM-dd",
                            null, System.Globalization.DateTimeStyles.None,
                            out dt) || DateTime.TryParseExact(s, "yyyy-MM-dd HH:mm:ss",
                            null, System.Globalization.DateTimeStyles.None,
                            out dt);
        }

        /// <summary>
        /// Compares exact runtime types, so DEF_DataGridView needs its own branch: a derived grid
        /// does not match typeof(DataGridView). Other control types are ignored, and any exception
        /// is swallowed.
        /// </summary>
        private void SetControlValue(Control c, object obj)
        {
            if (this.InvokeRequired)
            {
                SetControlValueEventHandler set = new SetControlValueEventHandler(SetControlValue);
                this.Invoke(set, new object[] { c, obj });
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
                    else if (c.GetType() == typeof(bririTra.DEF_Control.DEF_DataGridView))
                    {
                        ((bririTra.DEF_Control.DEF_DataGridView)c).DataSource = obj;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles both the status messages from this form and those raised by the business objects
        /// (see the event wiring in DoWork and Load).
        /// </summary>
        private void SetProgressMsg(string msg, string Type)
        {
            try
            {
                // Business-layer events arrive on the worker thread; Invoke blocks the worker
                // until the message has been handled on the UI thread.
                if (this.InvokeRequired)
                {
                    DownInfoHandler.TypeProgressMsg set = new DownInfoHandler.TypeProgressMsg(SetProgressMsg);
                    this.Invoke(set, new object[] { msg ,Type});

                }
                else
                {
                    try
                    {
                        // A 发票确认 message containing both 单号 and 共 only updates the progress
                        // display and is not written to the text box.
                        if (msg.Contains("单号") && msg.Contains("共") && Type =="发票确认")
                        {
                            int totalcount = 0;
                            int completecount = 0;
                            // The counts are read from just one character on each side of the
                            // first '/', and a failed parse leaves that count at 0.
                            int oIndex = msg.IndexOf("/");
                            string curNum = msg.Substring(oIndex - 1, 1);
                            string totalNum = msg.Substring(oIndex + 1, 1);
                            int.TryParse(curNum, out totalcount);
                            int.TryParse(totalNum, out completecount);
                            WFPPublic.Utility.ChangedProgress("执行", msg, completecount, (completecount - totalcount));
                        }
                        else
                        {
                            // A 构造完成 message resets the progress display and still falls through
                            // to the text box below.
                            if (msg.Contains("构造完成"))
                            {
                                WFPPublic.Utility.ChangedProgress(0, "", 0, 0);
                            }
                            if (!string.IsNullOrEmpty(msg)   && Type =="发票确认")
                            {
                                // Newest line first: the timestamped message is put in front of
                                // the existing text, so the box reads top-down from latest to
                                // oldest.
                                this.richTextBox1.Text = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + msg + "\r\n" + this.richTextBox1.Text;
                            }

                        }
                    }
                    catch { }
                }
            }
            catch { }
           
        }
        #endregion
        

        /// <summary>
        /// 获取菜单树选中的店铺名
        /// </summary>
        /// <returns>是否选中了店铺</returns>
        private bool GetShopInfoFromTV(out string shopInfo, out string shopName)
        {
            // Both outputs start as "" so callers get empty strings on every failure path.
            shopInfo = "";
            shopName = "";
            try
            {
                TreeNode shopNode = null;
                if (TV_ShopInfo.Nodes.Count > 0)
                {
                    // Only the root's direct children are scanned, and the loop stops at the first
                    // checked one.
                    foreach (TreeNode node in TV_ShopInfo.Nodes[0].Nodes)
                    {
                        if (node.Checked)
                        {
                            shopNode = node;
                            shopInfo = GetShopInfoByShopId(shopNode.Name, "代码");
                            shopName = shopNode.Text;

                            // These markers are read from the node text; in each case the node is
                            // unchecked and a message is shown.
                            if (node.Text.Contains("[默认库房错误][默认快递错误]"))
                            {
                                MessageBox.Show("提醒：未对店铺进行默认库房默认快递设置，无法进行查询操作!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                node.Checked = false;
                            }
                            if (node.Text.Contains("默认库房错误"))
                            {
                                MessageBox.Show("提醒：您未选中默认库房，无法进行查询操作!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                node.Checked = false;
                            }
                            else if (node.Text.Contains("默认快递错误"))
                            {
                                MessageBox.Show("提醒：您未选中默认快递，无法进行查询操作!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                node.Checked = false;
                            }
                            
                            break;
                        }
                    }
                }
                
                // True as soon as a checked node was found, even one just unchecked because of a
                // marker; toolStripButton1_Click checks shopName for those markers itself.
                if (shopNode == null)
                    return false;
                else
                    return true;
            }
            catch 
            {
                return false;
            
            }
        }

        #region 发送确认 / 或不发送确认

     


        /// <summary>
        /// Checks that the grid has a data source, asks for confirmation, requires at least one
        /// ticked row, resolves the checked shop and hands it to a BackgroundWorker.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.monthCalendar1.Visible = false;
            if (deF_DataGridView1.DataSource == null)
            {
                MessageBox.Show("没有结果集,无法进行发票确认!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult res = MessageBox.Show("请确认是否执行发票确认操作？", "发票确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            switch (res)
            {
                case DialogResult.Yes:
                    break;
                case DialogResult.No:
                    return;

            }
            bool isSelect = false;
            // Ticks are counted only when column 0 is the 选择 column; a cell counts as ticked when
            // its value prints as "True".
            if (deF_DataGridView1.Columns[0].HeaderText == "选择")
            {
                for (int i = 0; i < deF_DataGridView1.Rows.Count; i++)
                {
                    DataGridViewRow dr = deF_DataGridView1.Rows[i];
                    if (((DataGridViewCheckBoxCell)dr.Cells[0]).Value.ToString() == "True")
                    {
                        isSelect = true;
                    }
                }
                
            }
            if (!isSelect)
            {
                MessageBox.Show("请选择数据行后再进行操作!", "信息提示！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            try
            {
                if (!worker.IsBusy)
                {            
                    string shopInfo = "";
                    string shopName = "";
                    if (!GetShopInfoFromTV(out shopInfo, out shopName))
                    {
                        return;
                    }
                    // The parsed shop entity is the worker's only argument; DoWork reads it from
                    // e.Argument.
                    BLL.ShopInfo entity = BLL.BaseClass.ShopInfoParse(shopInfo);

                    SetProgressMsg("----------------------------开始:发票确认------------------------------","发票确认");
                    // Both handlers are attached before RunWorkerAsync so the completion handler
                    // runs even if DoWork throws.
                    worker.DoWork += new DoWorkEventHandler(tool2_bgWorder_InvoiceConfirm_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(tool2_bgWorder_InvoiceConfirm_RunWorkerCompleted);
                    worker.RunWorkerAsync(entity);
                }
                else
                {
                    SetProgressMsg("发票确认正在执行中,请等待执行完毕在进行此操作!", "发票确认");
                }
            }
            finally
            {
                if (worker != null) worker.Dispose();
            }
        }

        /// <summary>
        /// 执行发票确认操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tool2_bgWorder_InvoiceConfirm_DoWork(object sender, DoWorkEventArgs e)
        {
            

            
            // attr is read only for its err text after the log has been written.
            DAL.ClientInvoiceConfirm attr = new DAL.ClientInvoiceConfirm();
            BLL.OPInvoiceConfirm opInvocieConfirm = new BLL.OPInvoiceConfirm();
            // Status events raised inside ConfirmInvoice and insetLog go through SetProgressMsg,
            // which marshals them to the UI thread.
            opInvocieConfirm.onTypeProgressMsg += new DownInfoHandler.TypeProgressMsg(SetProgressMsg);
            BLL.ShopInfo entity = (BLL.ShopInfo)e.Argument;

            //授权码为空时退出
            if (string.IsNullOrEmpty(entity.Key1) || string.IsNullOrEmpty(entity.Key2))
            {
                SetProgressMsg("授权码为空,退出当前操作","发票确认");
                return;
            }

            // The grid must be bound to a DataView, which both the query and earlier results set
            // through DefaultView; the DataView's Table is taken below.
            if (deF_DataGridView1.DataSource.GetType() == typeof(DataTable))
            {
                SetProgressMsg("请查询订单，再进行发票确认操作","发票确认");
                return;
            }
            DataTable dt_orders = ((DataView)deF_DataGridView1.DataSource).Table;
            // Commits the checkbox edits so every row is Unchanged before the table is copied and
            // handed on. This runs on the UI thread, which paints the grid from this table.
            this.Invoke((MethodInvoker)delegate
            {
                dt_orders.AcceptChanges();
                toolStripButton2.Enabled = false;
            });
            //开始处理订单
            DataSet ds_result = new DataSet();
            // The business layer receives a copy of the table, so its changes do not alter the
            // bound rows; the result is copied again before use.
            ds_result = opInvocieConfirm.ConfirmInvoice(entity, dt_orders.Copy()).Copy();
            // Result table index 0 replaces the grid's contents, so a second confirmation without
            // a new query works on this result table.
            if (ds_result != null && ds_result.Tables.Count > 0 && ds_result.Tables[0].Rows.Count > 0)
            {
                SetControlValue(deF_DataGridView1, ds_result.Tables[0].DefaultView);
                //日志
                string Log = string.Empty;
                //更新进度条并写入日志
                SetProgressMsg("发票确认完成 请查看操作结果", "发票确认");
                SetProgressMsg("开始写入操作日志...", "发票确认");
                // insetLog returns its status message in table index 1, row 0, column 0; otherwise
                // 日志更新错误 is shown.
                DataSet ds_Log = opInvocieConfirm.insetLog(ds_result, entity, out Log);
                
                if (!string.IsNullOrEmpty(attr.err))
                {
                    SetProgressMsg(attr.err, "发票确认");

                }
                else
                {
                    if (ds_Log != null && ds_Log.Tables.Count > 1 && ds_Log.Tables[1].Rows.Count > 0)
                        SetProgressMsg(ds_Log.Tables[1].Rows[0][0].ToString(), "发票确认");
                    else
                        SetProgressMsg("日志更新错误", "发票确认");


                }

            }

        }
        /// <summary>
        /// 执行发票确认操作,线程结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tool2_bgWorder_InvoiceConfirm_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            toolStripButton2.Enabled = true;

            if (e.Error != null)
                SetProgressMsg(string.Format("发票确认异常,异常信息：\r\n{0}", e.Error.Message), "发票确认");
            SetProgressMsg("----------------------------完成:发票确认------------------------------", "发票确认");

        }
        #endregion

        private void InvoiceConfirm_Load(object sender, EventArgs e)
        {
            // The handler is stored in a static field, so progress messages from code outside this
            // form reach this form's SetProgressMsg.
            DownInfoHandler downHandler = new DownInfoHandler();
            downHandler.onTypeProgressMsg += new DownInfoHandler.TypeProgressMsg(SetProgressMsg);
            DortaRo.EdbDataCheck.downInfoHandler = downHandler;
            this.Shown += new EventHandler(InvoiceConfirm_Shown);
            // The defaults are the first items, 订货日期 and 商家自送, with a date range from seven days
            // ago to today in yyyy-MM-dd.
            this.toolStripComboBox1.SelectedIndex = 0;
            this.toolStripComboBox2.SelectedIndex = 0;
            this.toolStripTextBox1.Text = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");
            this.toolStripTextBox2.Text = DateTime.Now.ToString("yyyy-MM-dd");
        }

        void InvoiceConfirm_Shown(object sender, EventArgs e)
        {
            // Splitter distances are set once the form is shown.
            bririTra.DEF_Control.DEF_SplitContainer.SetDistance(this);
        }

        /// <summary>
        /// Radio-style checking among the shops: checking a child unchecks its siblings. Unchecking
        /// raises AfterCheck again with Checked false, which stops the recursion. The root node,
        /// whose Parent is null, is ignored.
        /// </summary>
        private void TV_ShopInfo_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null && e.Node.Checked)
            {
                foreach (TreeNode node in e.Node.Parent.Nodes)
                {
                    if (e.Node != node) node.Checked = false;
                }
            }

        }


        private void TV_ShopInfo_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a node flips its check box, which fires AfterCheck and so keeps the
            // single-shop rule.
            e.Node.Checked = !e.Node.Checked;
        }

        /// <summary>
        /// The button text stores the toggle state: 全选 ticks every row and switches the text to 取消,
        /// and the next click unticks every row. Without a data source it only warns and resets the
        /// text.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                bool isChecked = false;
                if (deF_DataGridView1.DataSource != null)
                {
                    if (toolStripButton3.Text == "全选")
                    {
                        isChecked = true;
                        toolStripButton3.Text = "取消";
                    }
                    else
                    {
                        isChecked = false;
                        toolStripButton3.Text = "全选";
                    }
                }
                else
                {
                    MessageBox.Show("未选中任何结果集！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    toolStripButton3.Text = "全选";
                    return;
                }
                if (deF_DataGridView1.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < deF_DataGridView1.Rows.Count; i++)
                    {
                        DataGridViewCell dgvc = deF_DataGridView1.Rows[i].Cells[0];
                        ((DataGridViewCheckBoxCell)dgvc).Value = isChecked;
                    }
                }
            }
            catch { }
        }

        private void deF_DataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Remembers which grid the context menu will act on.
            selectdgv = (DataGridView)sender;
        }

        private void 清空ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBox1.Text = "";
        }

        private void 刷新店铺ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // GetShopInfo runs off the UI thread; SetShopInfo then marshals itself back through
            // Invoke.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += worker_DoWork;
            worker.RunWorkerAsync();
            
        }
        private void worker_DoWork(object sender,DoWorkEventArgs e)
        {
            DAL.ClientTrade clientTrade = new DAL.ClientTrade();
            SetShopInfo(clientTrade.GetShopInfo());
        }

        /// <summary>
        /// The calendar opens for the start box, and the flag routes the picked date into it.
        /// </summary>
        private void toolStripTextBox1_Enter(object sender, EventArgs e)
        {
            this.monthCalendar1.Visible = true;
            ControlName = false;
        }

        private void toolStripTextBox1_Leave(object sender, EventArgs e)
        {
            this.monthCalendar1.Visible = false;
        }

        /// <summary>
        /// Same for the end box: the flag set to true routes the picked date into
        /// toolStripTextBox2.
        /// </summary>
        private void toolStripTextBox2_Enter(object sender, EventArgs e)
        {
            this.monthCalendar1.Visible = true;
            ControlName = true;
        }

        /// <summary>
        /// Writes the first selected day as yyyy-MM-dd into the box chosen by ControlName, then
        /// hides the calendar.
        /// </summary>
        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (!ControlName)
            {
                this.toolStripTextBox1.Text = monthCalendar1.SelectionStart.ToString("yyyy-MM-dd");
                this.monthCalendar1.Visible = false;
            }
            if (ControlName)
            {
                this.toolStripTextBox2.Text = monthCalendar1.SelectionStart.ToString("yyyy-MM-dd");
                this.monthCalendar1.Visible = false;
            }
        }

        /// <summary>
        /// Ticks exactly the rows that are selected in the grid and unticks every other row.
        /// </summary>
        private void 选择ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dgvr = selectdgv.Rows[i];
                        ((DataGridViewCheckBoxCell)dgvr.Cells[0]).Value = dgvr.Selected;
                    }
                }
            }
        }

        /// <summary>
        /// Inverts each row's tick; an empty value counts as not ticked.
        /// </summary>
        private void 反选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectdgv.Rows.Count > 0)
            {
                if (selectdgv.Columns[0].HeaderText == "选择")
                {
                    for (int i = 0; i < selectdgv.Rows.Count; i++)
                    {
                        DataGridViewRow dgvr = selectdgv.Rows[i];
                        // The cell value is turned into text before being converted back to a
                        // bool.
                        string oldValue = ((DataGridViewCheckBoxCell)dgvr.Cells[0]).Value.ToString();
                        if (oldValue == "")
                            oldValue = "False";
                        ((DataGridViewCheckBoxCell)dgvr.Cells[0]).Value = !(Convert.ToBoolean(oldValue));
                    }
                }
            }
        }

  
    }
}
