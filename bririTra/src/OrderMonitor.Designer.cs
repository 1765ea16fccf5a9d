namespace bririTra
{
    partial class OrderMonitor
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.清空ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.反选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新店铺信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.deF_SplitContainer1 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.TV_ShopInfo = new bririTra.DEF_Control.DEF_TreeView();
            this.panel_Centaur = new System.Windows.Forms.Panel();
            this.deF_SplitContainer2 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.tool2_gridview_orderslist = new bririTra.DEF_Control.DEF_DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column30 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ToolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tool2_toolStripButton_SelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool2_btn_downOrders = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MOnitorState = new System.Windows.Forms.Label();
            this.StateCombox = new System.Windows.Forms.ComboBox();
            this.Serachbtn = new System.Windows.Forms.Button();
            this.EndTime = new System.Windows.Forms.DateTimePicker();
            this.label2endtime = new System.Windows.Forms.Label();
            this.Starttime = new System.Windows.Forms.DateTimePicker();
            this.label1starttime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.tool2_gridview_orderslist)).BeginInit();
            this.ToolStrip2.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.contextMenuStrip1.Size = new System.Drawing.Size(95, 26);
            // 
            // 清空ToolStripMenuItem
            // 
            this.清空ToolStripMenuItem.Name = "清空ToolStripMenuItem";
            this.清空ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.清空ToolStripMenuItem.Text = "清空";
            this.清空ToolStripMenuItem.Click += new System.EventHandler(this.清空ToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.选择ToolStripMenuItem,
            this.全选ToolStripMenuItem,
            this.取消选择ToolStripMenuItem,
            this.反选ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(119, 92);
            // 
            // 选择ToolStripMenuItem
            // 
            this.选择ToolStripMenuItem.Name = "选择ToolStripMenuItem";
            this.选择ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.选择ToolStripMenuItem.Text = "选择";
            this.选择ToolStripMenuItem.Click += new System.EventHandler(this.选择ToolStripMenuItem_Click);
            // 
            // 全选ToolStripMenuItem
            // 
            this.全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            this.全选ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.全选ToolStripMenuItem.Text = "全选";
            this.全选ToolStripMenuItem.Click += new System.EventHandler(this.全选ToolStripMenuItem_Click);
            // 
            // 取消选择ToolStripMenuItem
            // 
            this.取消选择ToolStripMenuItem.Name = "取消选择ToolStripMenuItem";
            this.取消选择ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.取消选择ToolStripMenuItem.Text = "取消选择";
            this.取消选择ToolStripMenuItem.Click += new System.EventHandler(this.取消选择ToolStripMenuItem_Click);
            // 
            // 反选ToolStripMenuItem
            // 
            this.反选ToolStripMenuItem.Name = "反选ToolStripMenuItem";
            this.反选ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.反选ToolStripMenuItem.Text = "反选";
            this.反选ToolStripMenuItem.Click += new System.EventHandler(this.反选ToolStripMenuItem_Click);
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.刷新店铺信息ToolStripMenuItem});
            this.contextMenuStrip3.Name = "contextMenuStrip1";
            this.contextMenuStrip3.Size = new System.Drawing.Size(143, 26);
            this.contextMenuStrip3.Click += new System.EventHandler(this.contextMenuStrip3_Click);
            // 
            // 刷新店铺信息ToolStripMenuItem
            // 
            this.刷新店铺信息ToolStripMenuItem.Name = "刷新店铺信息ToolStripMenuItem";
            this.刷新店铺信息ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.刷新店铺信息ToolStripMenuItem.Text = "刷新店铺信息";
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.BackColor = System.Drawing.Color.White;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(133, 2);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(1064, 23);
            this.miniToolStrip.TabIndex = 3;
            // 
            // deF_SplitContainer1
            // 
            this.deF_SplitContainer1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.deF_SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deF_SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.deF_SplitContainer1.Name = "deF_SplitContainer1";
            // 
            // deF_SplitContainer1.Panel1
            // 
            this.deF_SplitContainer1.Panel1.Controls.Add(this.TV_ShopInfo);
            // 
            // deF_SplitContainer1.Panel2
            // 
            this.deF_SplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.deF_SplitContainer1.Panel2.ContextMenuStrip = this.contextMenuStrip1;
            this.deF_SplitContainer1.Panel2.Controls.Add(this.panel_Centaur);
            this.deF_SplitContainer1.Size = new System.Drawing.Size(1216, 450);
            this.deF_SplitContainer1.SplitterDistance = 146;
            this.deF_SplitContainer1.TabIndex = 0;
            // 
            // TV_ShopInfo
            // 
            this.TV_ShopInfo.ContextMenuStrip = this.contextMenuStrip3;
            this.TV_ShopInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV_ShopInfo.Location = new System.Drawing.Point(0, 0);
            this.TV_ShopInfo.Name = "TV_ShopInfo";
            this.TV_ShopInfo.Size = new System.Drawing.Size(146, 450);
            this.TV_ShopInfo.TabIndex = 0;
            this.TV_ShopInfo.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TV_ShopInfo_AfterCheck);
            this.TV_ShopInfo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV_ShopInfo_AfterSelect);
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
            this.deF_SplitContainer2.Panel1.AutoScroll = true;
            this.deF_SplitContainer2.Panel1.Controls.Add(this.panel_Top);
            this.deF_SplitContainer2.Panel1.Controls.Add(this.groupBox1);
            // 
            // deF_SplitContainer2.Panel2
            // 
            this.deF_SplitContainer2.Panel2.ContextMenuStrip = this.contextMenuStrip1;
            this.deF_SplitContainer2.Panel2.Controls.Add(this.label1);
            this.deF_SplitContainer2.Panel2.Controls.Add(this.com_richTB_Mess);
            this.deF_SplitContainer2.Size = new System.Drawing.Size(1066, 450);
            this.deF_SplitContainer2.SplitterDistance = 375;
            this.deF_SplitContainer2.TabIndex = 0;
            // 
            // panel_Top
            // 
            this.panel_Top.AutoSize = true;
            this.panel_Top.Controls.Add(this.tool2_gridview_orderslist);
            this.panel_Top.Controls.Add(this.ToolStrip2);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Top.Location = new System.Drawing.Point(0, 63);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(1066, 312);
            this.panel_Top.TabIndex = 0;
            // 
            // tool2_gridview_orderslist
            // 
            this.tool2_gridview_orderslist.AllowUserToAddRows = false;
            this.tool2_gridview_orderslist.AllowUserToDeleteRows = false;
            this.tool2_gridview_orderslist.AllowUserToOrderColumns = true;
            this.tool2_gridview_orderslist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tool2_gridview_orderslist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column30,
            this.Column19,
            this.Column20,
            this.Column4,
            this.Column2,
            this.Column18,
            this.Column21});
            this.tool2_gridview_orderslist.ContextMenuStrip = this.contextMenuStrip2;
            this.tool2_gridview_orderslist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tool2_gridview_orderslist.Location = new System.Drawing.Point(0, 25);
            this.tool2_gridview_orderslist.Name = "tool2_gridview_orderslist";
            this.tool2_gridview_orderslist.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.tool2_gridview_orderslist.RowTemplate.Height = 23;
            this.tool2_gridview_orderslist.Size = new System.Drawing.Size(1066, 287);
            this.tool2_gridview_orderslist.TabIndex = 4;
            this.tool2_gridview_orderslist.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tool2_gridview_orderslist_MouseDown);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "选择";
            this.Column1.HeaderText = "选择";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Column30
            // 
            this.Column30.DataPropertyName = "订单编号";
            this.Column30.HeaderText = "订单编号";
            this.Column30.Name = "Column30";
            this.Column30.ReadOnly = true;
            // 
            // Column19
            // 
            this.Column19.DataPropertyName = "订货日期";
            this.Column19.HeaderText = "订货时间";
            this.Column19.Name = "Column19";
            this.Column19.ReadOnly = true;
            // 
            // Column20
            // 
            this.Column20.DataPropertyName = "付款日期";
            this.Column20.HeaderText = "付款时间";
            this.Column20.Name = "Column20";
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "线上状态";
            this.Column4.HeaderText = "线上状态";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "线上中文状态";
            this.Column2.HeaderText = "线上中文状态";
            this.Column2.Name = "Column2";
            // 
            // Column18
            // 
            this.Column18.DataPropertyName = "软件状态";
            this.Column18.HeaderText = "软件状态";
            this.Column18.Name = "Column18";
            this.Column18.ReadOnly = true;
            // 
            // Column21
            // 
            this.Column21.DataPropertyName = "备注";
            this.Column21.HeaderText = "备注";
            this.Column21.Name = "Column21";
            this.Column21.ReadOnly = true;
            // 
            // ToolStrip2
            // 
            this.ToolStrip2.BackColor = System.Drawing.Color.White;
            this.ToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool2_toolStripButton_SelectAll,
            this.toolStripSeparator1,
            this.tool2_btn_downOrders,
            this.toolStripSeparator2});
            this.ToolStrip2.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip2.Name = "ToolStrip2";
            this.ToolStrip2.Padding = new System.Windows.Forms.Padding(0);
            this.ToolStrip2.Size = new System.Drawing.Size(1066, 25);
            this.ToolStrip2.TabIndex = 3;
            this.ToolStrip2.Text = "toolStrip1";
            // 
            // tool2_toolStripButton_SelectAll
            // 
            this.tool2_toolStripButton_SelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool2_toolStripButton_SelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_toolStripButton_SelectAll.Name = "tool2_toolStripButton_SelectAll";
            this.tool2_toolStripButton_SelectAll.Size = new System.Drawing.Size(33, 22);
            this.tool2_toolStripButton_SelectAll.Text = "全选";
            this.tool2_toolStripButton_SelectAll.Click += new System.EventHandler(this.tool2_toolStripButton_SelectAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tool2_btn_downOrders
            // 
            this.tool2_btn_downOrders.Image = global::bririTra.Properties.Resources.execute;
            this.tool2_btn_downOrders.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_downOrders.Name = "tool2_btn_downOrders";
            this.tool2_btn_downOrders.Size = new System.Drawing.Size(73, 22);
            this.tool2_btn_downOrders.Text = "导入订单";
            this.tool2_btn_downOrders.Click += new System.EventHandler(this.tool2_btn_downOrders_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.groupBox1.Controls.Add(this.MOnitorState);
            this.groupBox1.Controls.Add(this.StateCombox);
            this.groupBox1.Controls.Add(this.Serachbtn);
            this.groupBox1.Controls.Add(this.EndTime);
            this.groupBox1.Controls.Add(this.label2endtime);
            this.groupBox1.Controls.Add(this.Starttime);
            this.groupBox1.Controls.Add(this.label1starttime);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1066, 63);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "筛选条件";
            // 
            // MOnitorState
            // 
            this.MOnitorState.AutoSize = true;
            this.MOnitorState.Location = new System.Drawing.Point(556, 26);
            this.MOnitorState.Name = "MOnitorState";
            this.MOnitorState.Size = new System.Drawing.Size(59, 12);
            this.MOnitorState.TabIndex = 6;
            this.MOnitorState.Text = "监控状态:";
            // 
            // StateCombox
            // 
            this.StateCombox.BackColor = System.Drawing.SystemColors.Window;
            this.StateCombox.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.StateCombox.FormattingEnabled = true;
            this.StateCombox.Location = new System.Drawing.Point(608, 22);
            this.StateCombox.Name = "StateCombox";
            this.StateCombox.Size = new System.Drawing.Size(214, 21);
            this.StateCombox.TabIndex = 5;
            // 
            // Serachbtn
            // 
            this.Serachbtn.Location = new System.Drawing.Point(831, 22);
            this.Serachbtn.Name = "Serachbtn";
            this.Serachbtn.Size = new System.Drawing.Size(50, 20);
            this.Serachbtn.TabIndex = 4;
            this.Serachbtn.Text = "查询";
            this.Serachbtn.UseVisualStyleBackColor = true;
            this.Serachbtn.Click += new System.EventHandler(this.Serachbtn_Click);
            // 
            // EndTime
            // 
            this.EndTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.EndTime.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndTime.Location = new System.Drawing.Point(405, 22);
            this.EndTime.Name = "EndTime";
            this.EndTime.Size = new System.Drawing.Size(142, 21);
            this.EndTime.TabIndex = 3;
            // 
            // label2endtime
            // 
            this.label2endtime.AutoSize = true;
            this.label2endtime.Location = new System.Drawing.Point(302, 26);
            this.label2endtime.Name = "label2endtime";
            this.label2endtime.Size = new System.Drawing.Size(107, 12);
            this.label2endtime.TabIndex = 2;
            this.label2endtime.Text = "订单创建结束时间:";
            // 
            // Starttime
            // 
            this.Starttime.CalendarForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Starttime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.Starttime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Starttime.Location = new System.Drawing.Point(151, 22);
            this.Starttime.Name = "Starttime";
            this.Starttime.Size = new System.Drawing.Size(142, 21);
            this.Starttime.TabIndex = 1;
            // 
            // label1starttime
            // 
            this.label1starttime.AutoSize = true;
            this.label1starttime.Location = new System.Drawing.Point(48, 26);
            this.label1starttime.Name = "label1starttime";
            this.label1starttime.Size = new System.Drawing.Size(107, 12);
            this.label1starttime.TabIndex = 0;
            this.label1starttime.Text = "订单创建开始时间:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(3, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 3;
            // 
            // com_richTB_Mess
            // 
            this.com_richTB_Mess.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.com_richTB_Mess.ContextMenuStrip = this.contextMenuStrip1;
            this.com_richTB_Mess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.com_richTB_Mess.Location = new System.Drawing.Point(0, 0);
            this.com_richTB_Mess.Name = "com_richTB_Mess";
            this.com_richTB_Mess.ReadOnly = true;
            this.com_richTB_Mess.Size = new System.Drawing.Size(1066, 71);
            this.com_richTB_Mess.TabIndex = 2;
            this.com_richTB_Mess.Text = "";
            // 
            // OrderMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1216, 450);
            this.Controls.Add(this.deF_SplitContainer1);
            this.Controls.Add(this.panel_Bottom);
            this.KeyPreview = true;
            this.Name = "OrderMonitor";
            this.Text = "OrderMonitor";
            this.Load += new System.EventHandler(this.OrderMonitor_Load_1);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OrderMonitor_KeyPress);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.deF_SplitContainer1.Panel1.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.ResumeLayout(false);
            this.deF_SplitContainer1.ResumeLayout(false);
            this.panel_Centaur.ResumeLayout(false);
            this.deF_SplitContainer2.Panel1.ResumeLayout(false);
            this.deF_SplitContainer2.Panel1.PerformLayout();
            this.deF_SplitContainer2.Panel2.ResumeLayout(false);
            this.deF_SplitContainer2.Panel2.PerformLayout();
            this.deF_SplitContainer2.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tool2_gridview_orderslist)).EndInit();
            this.ToolStrip2.ResumeLayout(false);
            this.ToolStrip2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 清空ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 选择ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消选择ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        private bririTra.DEF_Control.DEF_TreeView TV_ShopInfo;
        private System.Windows.Forms.Panel panel_Centaur;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer2;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button Serachbtn;
        private System.Windows.Forms.DateTimePicker EndTime;
        private System.Windows.Forms.Label label2endtime;
        private System.Windows.Forms.DateTimePicker Starttime;
        private System.Windows.Forms.Label label1starttime;
        private System.Windows.Forms.ToolStrip ToolStrip2;
        private System.Windows.Forms.ToolStripButton tool2_toolStripButton_SelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tool2_btn_downOrders;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.RichTextBox com_richTB_Mess;
        private System.Windows.Forms.ToolStrip miniToolStrip;
        private bririTra.DEF_Control.DEF_DataGridView tool2_gridview_orderslist;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem 反选ToolStripMenuItem;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column30;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column19;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column20;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column18;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column21;
        private System.Windows.Forms.Label MOnitorState;
        private System.Windows.Forms.ComboBox StateCombox;
    }
}
