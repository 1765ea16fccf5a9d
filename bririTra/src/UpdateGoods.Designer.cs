namespace bririTra
{
    partial class UpdateGoods
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            this.反选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新店铺信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deF_SplitContainer1 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.TV_ShopInfo = new bririTra.DEF_Control.DEF_TreeView();
            this.panel_Centaur = new System.Windows.Forms.Panel();
            this.deF_SplitContainer2 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tool2_gridview_goodslist = new bririTra.DEF_Control.DEF_DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column30 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Colum5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column25 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column26 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column24 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column27 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column28 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column29 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.ToolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tool2_toolStripButton_SelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool2_btn_ReadEdbGood = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tool2_btn_updateGood = new System.Windows.Forms.ToolStripButton();
            this.tool2_btn_delisting = new System.Windows.Forms.ToolStripButton();
            this.tool2_btn_listing = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.Autotime = new System.Windows.Forms.ToolStripComboBox();
            this.tool2_btn_AutoUpDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tool2_ddl_GoodState = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tool2_txt_GoodStateName = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.tool2_txt_Sku = new System.Windows.Forms.ToolStripTextBox();
            this.tool2_btn_Search = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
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
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tool2_gridview_goodslist)).BeginInit();
            this.panel_Top.SuspendLayout();
            this.ToolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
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
            this.deF_SplitContainer1.Panel1.Controls.Add(this.TV_ShopInfo);
            // 
            // deF_SplitContainer1.Panel2
            // 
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
            this.deF_SplitContainer2.Panel1.Controls.Add(this.panel1);
            this.deF_SplitContainer2.Panel1.Controls.Add(this.panel_Top);
            // 
            // deF_SplitContainer2.Panel2
            // 
            this.deF_SplitContainer2.Panel2.ContextMenuStrip = this.contextMenuStrip1;
            this.deF_SplitContainer2.Panel2.Controls.Add(this.label1);
            this.deF_SplitContainer2.Panel2.Controls.Add(this.progressBar1);
            this.deF_SplitContainer2.Panel2.Controls.Add(this.com_richTB_Mess);
            this.deF_SplitContainer2.Size = new System.Drawing.Size(1066, 450);
            this.deF_SplitContainer2.SplitterDistance = 318;
            this.deF_SplitContainer2.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tool2_gridview_goodslist);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1066, 268);
            this.panel1.TabIndex = 1;
            // 
            // tool2_gridview_goodslist
            // 
            this.tool2_gridview_goodslist.AllowUserToAddRows = false;
            this.tool2_gridview_goodslist.AllowUserToDeleteRows = false;
            this.tool2_gridview_goodslist.AllowUserToOrderColumns = true;
            this.tool2_gridview_goodslist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tool2_gridview_goodslist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column30,
            this.Colum5,
            this.Column19,
            this.Column20,
            this.Column4,
            this.Column18,
            this.Column21,
            this.Column22,
            this.Column25,
            this.Column26,
            this.Column2,
            this.Column3,
            this.Column23,
            this.Column24,
            this.Column27,
            this.Column28,
            this.Column29});
            this.tool2_gridview_goodslist.ContextMenuStrip = this.contextMenuStrip2;
            this.tool2_gridview_goodslist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tool2_gridview_goodslist.Location = new System.Drawing.Point(0, 0);
            this.tool2_gridview_goodslist.Name = "tool2_gridview_goodslist";
            this.tool2_gridview_goodslist.RowTemplate.Height = 23;
            this.tool2_gridview_goodslist.Size = new System.Drawing.Size(1066, 268);
            this.tool2_gridview_goodslist.TabIndex = 4;
            this.tool2_gridview_goodslist.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tool2_gridview_goodslist_MouseDown);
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
            this.Column30.DataPropertyName = "商品id";
            this.Column30.HeaderText = "商品id";
            this.Column30.Name = "Column30";
            this.Column30.ReadOnly = true;
            // 
            // Colum5
            // 
            this.Colum5.DataPropertyName = "商品数字id";
            this.Colum5.HeaderText = "商品数字id";
            this.Colum5.Name = "Colum5";
            // 
            // Column19
            // 
            this.Column19.DataPropertyName = "条形码";
            this.Column19.HeaderText = "条形码";
            this.Column19.Name = "Column19";
            this.Column19.ReadOnly = true;
            // 
            // Column20
            // 
            this.Column20.DataPropertyName = "图片库存";
            this.Column20.HeaderText = "图片库存";
            this.Column20.Name = "Column20";
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "原图片库存";
            this.Column4.HeaderText = "原图片库存";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Visible = false;
            // 
            // Column18
            // 
            this.Column18.DataPropertyName = "品名";
            this.Column18.HeaderText = "品名";
            this.Column18.Name = "Column18";
            this.Column18.ReadOnly = true;
            // 
            // Column21
            // 
            this.Column21.DataPropertyName = "网店产品名称";
            this.Column21.HeaderText = "网店产品名称";
            this.Column21.Name = "Column21";
            this.Column21.ReadOnly = true;
            // 
            // Column22
            // 
            this.Column22.DataPropertyName = "规格";
            this.Column22.HeaderText = "网店规格";
            this.Column22.Name = "Column22";
            this.Column22.ReadOnly = true;
            // 
            // Column25
            // 
            this.Column25.DataPropertyName = "网店库存";
            this.Column25.HeaderText = "网店库存";
            this.Column25.Name = "Column25";
            this.Column25.ReadOnly = true;
            // 
            // Column26
            // 
            this.Column26.DataPropertyName = "网店产品状态";
            this.Column26.HeaderText = "网店产品状态";
            this.Column26.Name = "Column26";
            this.Column26.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "店铺销售价";
            this.Column2.HeaderText = "店铺销售价";
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "软件销售价";
            this.Column3.HeaderText = "软件销售价";
            this.Column3.Name = "Column3";
            // 
            // Column23
            // 
            this.Column23.DataPropertyName = "上架日期";
            this.Column23.HeaderText = "上架日期";
            this.Column23.Name = "Column23";
            this.Column23.ReadOnly = true;
            // 
            // Column24
            // 
            this.Column24.DataPropertyName = "下架日期";
            this.Column24.HeaderText = "下架日期";
            this.Column24.Name = "Column24";
            this.Column24.ReadOnly = true;
            // 
            // Column27
            // 
            this.Column27.DataPropertyName = "状态比较";
            this.Column27.HeaderText = "状态比较";
            this.Column27.Name = "Column27";
            this.Column27.ReadOnly = true;
            // 
            // Column28
            // 
            this.Column28.DataPropertyName = "操作类型";
            this.Column28.HeaderText = "操作类型";
            this.Column28.Name = "Column28";
            this.Column28.ReadOnly = true;
            // 
            // Column29
            // 
            this.Column29.DataPropertyName = "操作结果";
            this.Column29.HeaderText = "操作结果";
            this.Column29.Name = "Column29";
            this.Column29.ReadOnly = true;
            // 
            // panel_Top
            // 
            this.panel_Top.Controls.Add(this.ToolStrip2);
            this.panel_Top.Controls.Add(this.toolStrip1);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(1066, 50);
            this.panel_Top.TabIndex = 0;
            // 
            // ToolStrip2
            // 
            this.ToolStrip2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool2_toolStripButton_SelectAll,
            this.toolStripSeparator1,
            this.tool2_btn_ReadEdbGood,
            this.toolStripSeparator2,
            this.tool2_btn_updateGood,
            this.tool2_btn_delisting,
            this.tool2_btn_listing,
            this.toolStripSeparator4,
            this.toolStripLabel1,
            this.Autotime,
            this.tool2_btn_AutoUpDown,
            this.toolStripSeparator3});
            this.ToolStrip2.Location = new System.Drawing.Point(0, 25);
            this.ToolStrip2.Name = "ToolStrip2";
            this.ToolStrip2.Size = new System.Drawing.Size(1066, 25);
            this.ToolStrip2.TabIndex = 3;
            this.ToolStrip2.Text = "toolStrip1";
            this.ToolStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ToolStrip2_ItemClicked);
            // 
            // tool2_toolStripButton_SelectAll
            // 
            this.tool2_toolStripButton_SelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool2_toolStripButton_SelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_toolStripButton_SelectAll.Name = "tool2_toolStripButton_SelectAll";
            this.tool2_toolStripButton_SelectAll.Size = new System.Drawing.Size(36, 22);
            this.tool2_toolStripButton_SelectAll.Text = "全选";
            this.tool2_toolStripButton_SelectAll.Click += new System.EventHandler(this.tool2_toolStripButton_SelectAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tool2_btn_ReadEdbGood
            // 
            this.tool2_btn_ReadEdbGood.Image = global::bririTra.Properties.Resources.execute;
            this.tool2_btn_ReadEdbGood.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_ReadEdbGood.Name = "tool2_btn_ReadEdbGood";
            this.tool2_btn_ReadEdbGood.Size = new System.Drawing.Size(64, 22);
            this.tool2_btn_ReadEdbGood.Text = "读产品";
            this.tool2_btn_ReadEdbGood.Click += new System.EventHandler(this.tool2_btn_ReadEdbGood_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tool2_btn_updateGood
            // 
            this.tool2_btn_updateGood.Image = global::bririTra.Properties.Resources.modify;
            this.tool2_btn_updateGood.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_updateGood.Name = "tool2_btn_updateGood";
            this.tool2_btn_updateGood.Size = new System.Drawing.Size(76, 22);
            this.tool2_btn_updateGood.Text = "更新宝贝";
            this.tool2_btn_updateGood.Click += new System.EventHandler(this.tool2_btn_updateGood_Click);
            // 
            // tool2_btn_delisting
            // 
            this.tool2_btn_delisting.Image = global::bririTra.Properties.Resources.down;
            this.tool2_btn_delisting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_delisting.Name = "tool2_btn_delisting";
            this.tool2_btn_delisting.Size = new System.Drawing.Size(52, 22);
            this.tool2_btn_delisting.Text = "下架";
            this.tool2_btn_delisting.Click += new System.EventHandler(this.tool2_btn_delisting_Click);
            // 
            // tool2_btn_listing
            // 
            this.tool2_btn_listing.Image = global::bririTra.Properties.Resources.up;
            this.tool2_btn_listing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_listing.Name = "tool2_btn_listing";
            this.tool2_btn_listing.Size = new System.Drawing.Size(52, 22);
            this.tool2_btn_listing.Text = "上架";
            this.tool2_btn_listing.Click += new System.EventHandler(this.tool2_btn_listing_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(91, 22);
            this.toolStripLabel1.Text = "间隔时间:(分钟)";
            // 
            // Autotime
            // 
            this.Autotime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Autotime.Items.AddRange(new object[] {
            "5",
            "10",
            "30",
            "60",
            "180",
            "360",
            "540"});
            this.Autotime.Name = "Autotime";
            this.Autotime.Size = new System.Drawing.Size(75, 25);
            // 
            // tool2_btn_AutoUpDown
            // 
            this.tool2_btn_AutoUpDown.Image = global::bririTra.Properties.Resources.execute;
            this.tool2_btn_AutoUpDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_AutoUpDown.Name = "tool2_btn_AutoUpDown";
            this.tool2_btn_AutoUpDown.Size = new System.Drawing.Size(88, 22);
            this.tool2_btn_AutoUpDown.Text = "自动上下架";
            this.tool2_btn_AutoUpDown.Click += new System.EventHandler(this.tool2_btn_AutoUpDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.tool2_ddl_GoodState,
            this.toolStripLabel3,
            this.tool2_txt_GoodStateName,
            this.toolStripButton2,
            this.toolStripSeparator5,
            this.toolStripLabel4,
            this.tool2_txt_Sku,
            this.tool2_btn_Search});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1066, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(56, 22);
            this.toolStripLabel2.Text = "商品状态";
            // 
            // tool2_ddl_GoodState
            // 
            this.tool2_ddl_GoodState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tool2_ddl_GoodState.Items.AddRange(new object[] {
            "全部",
            "出售中",
            "仓库中"});
            this.tool2_ddl_GoodState.Name = "tool2_ddl_GoodState";
            this.tool2_ddl_GoodState.Size = new System.Drawing.Size(121, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(56, 22);
            this.toolStripLabel3.Text = "商品名称";
            // 
            // tool2_txt_GoodStateName
            // 
            this.tool2_txt_GoodStateName.Name = "tool2_txt_GoodStateName";
            this.tool2_txt_GoodStateName.Size = new System.Drawing.Size(100, 25);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = global::bririTra.Properties.Resources.execute;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(76, 22);
            this.toolStripButton2.Text = "下载宝贝";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(44, 22);
            this.toolStripLabel4.Text = "条形码";
            // 
            // tool2_txt_Sku
            // 
            this.tool2_txt_Sku.Name = "tool2_txt_Sku";
            this.tool2_txt_Sku.Size = new System.Drawing.Size(100, 25);
            // 
            // tool2_btn_Search
            // 
            this.tool2_btn_Search.Image = global::bririTra.Properties.Resources.search;
            this.tool2_btn_Search.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2_btn_Search.Name = "tool2_btn_Search";
            this.tool2_btn_Search.Size = new System.Drawing.Size(52, 22);
            this.tool2_btn_Search.Text = "查询";
            this.tool2_btn_Search.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Location = new System.Drawing.Point(0, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 14);
            this.label1.TabIndex = 4;
            this.label1.Text = "已就绪";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.progressBar1.Location = new System.Drawing.Point(0, 118);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1066, 10);
            this.progressBar1.TabIndex = 3;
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
            // UpdateGoods
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 450);
            this.Controls.Add(this.deF_SplitContainer1);
            this.Controls.Add(this.panel_Bottom);
            this.KeyPreview = true;
            this.Name = "UpdateGoods";
            this.Text = "UpdateGoods";
            this.Load += new System.EventHandler(this.UpdateGoods_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UpdateGoods_KeyPress);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.deF_SplitContainer1.Panel1.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.ResumeLayout(false);
            this.deF_SplitContainer1.ResumeLayout(false);
            this.panel_Centaur.ResumeLayout(false);
            this.deF_SplitContainer2.Panel1.ResumeLayout(false);
            this.deF_SplitContainer2.Panel2.ResumeLayout(false);
            this.deF_SplitContainer2.Panel2.PerformLayout();
            this.deF_SplitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tool2_gridview_goodslist)).EndInit();
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.ToolStrip2.ResumeLayout(false);
            this.ToolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private System.Windows.Forms.Panel panel_Centaur;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer2;
        private System.Windows.Forms.Panel panel_Top;
        private System.Windows.Forms.ToolStrip ToolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tool2_btn_updateGood;
        private System.Windows.Forms.ToolStripButton tool2_btn_delisting;
        private System.Windows.Forms.ToolStripButton tool2_btn_listing;
        private bririTra.DEF_Control.DEF_DataGridView tool2_gridview_goodslist;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 清空ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 选择ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消选择ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        private bririTra.DEF_Control.DEF_TreeView TV_ShopInfo;
        private System.Windows.Forms.RichTextBox com_richTB_Mess;
        private System.Windows.Forms.ToolStripButton tool2_toolStripButton_SelectAll;
        private System.Windows.Forms.ToolStripButton tool2_btn_ReadEdbGood;
        private System.Windows.Forms.ToolStripButton tool2_btn_AutoUpDown;
        private System.Windows.Forms.ToolStripComboBox Autotime;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox tool2_ddl_GoodState;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripTextBox tool2_txt_Sku;
        private System.Windows.Forms.ToolStripButton tool2_btn_Search;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column30;
        private System.Windows.Forms.DataGridViewTextBoxColumn Colum5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column19;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column20;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column18;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column21;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column22;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column25;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column26;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column23;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column24;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column27;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column28;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column29;
        private System.Windows.Forms.ToolStripTextBox tool2_txt_GoodStateName;
    }
}
