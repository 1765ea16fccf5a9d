namespace PelnoTix
{
    partial class OrderInspectionMainForm
    {

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderInspectionMainForm));
            this.msMenu = new System.Windows.Forms.MenuStrip();
            this.参数设置PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolShowDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.自定义提示音CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重新上传订单RToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.我的排名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.验货错误信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.操作日志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.验货升级ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重置样式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitccUpDown = new DevExpress.XtraEditors.SplitContainerControl();
            this.gridControl3 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblErrorMsg = new DevExpress.XtraEditors.LabelControl();
            this.panelExpressWaybill = new DevExpress.XtraEditors.PanelControl();
            this.cbx_isOpen = new System.Windows.Forms.CheckBox();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cedMsg = new DevExpress.XtraEditors.CheckEdit();
            this.txtExpressWaybill = new DevExpress.XtraEditors.TextEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.sbReexamineGoods = new DevExpress.XtraEditors.SimpleButton();
            this.sbExamineGoods = new DevExpress.XtraEditors.SimpleButton();
            this.lblInputExpressWaybill = new DevExpress.XtraEditors.LabelControl();
            this.gControlExpressWaybill = new DevExpress.XtraGrid.GridControl();
            this.gvExpressWaybill = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabProductAndBox = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageProduct = new DevExpress.XtraTab.XtraTabPage();
            this.gControlProduct = new DevExpress.XtraGrid.GridControl();
            this.gvProduct = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelProductAndBox = new DevExpress.XtraEditors.PanelControl();
            this.textEditPT = new DevExpress.XtraEditors.TextEdit();
            this.txtProductBarcode = new DevExpress.XtraEditors.TextEdit();
            this.sbHangOders = new DevExpress.XtraEditors.SimpleButton();
            this.lblTotalExaminedGoodsQuantity = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalExaminedGoods = new DevExpress.XtraEditors.LabelControl();
            this.lblExaminedGoodsQuantity = new DevExpress.XtraEditors.LabelControl();
            this.lblExaminedGoods = new DevExpress.XtraEditors.LabelControl();
            this.txtPickingMember = new DevExpress.XtraEditors.TextEdit();
            this.lblPickingMember = new DevExpress.XtraEditors.LabelControl();
            this.lblProductBarcode = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageBox = new DevExpress.XtraTab.XtraTabPage();
            this.splitccLeftRight = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitBox = new DevExpress.XtraEditors.SplitContainerControl();
            this.gControlBox = new DevExpress.XtraGrid.GridControl();
            this.gvBox = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcBoxNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxOeder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxExpressBill = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOperDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelBox = new DevExpress.XtraEditors.PanelControl();
            this.lblbox = new DevExpress.XtraEditors.LabelControl();
            this.gControlBoxDetail = new DevExpress.XtraGrid.GridControl();
            this.gvBoxDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelBoxDetail = new DevExpress.XtraEditors.PanelControl();
            this.lblBoxDetail = new DevExpress.XtraEditors.LabelControl();
            this.gControlBoxProduct = new DevExpress.XtraGrid.GridControl();
            this.gvBoxProduct = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcBoxProductOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductBrand = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductDetailNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductSandand = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductUnitPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductOrderNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductExamineNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBoxProductPickingMember = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelBoxProduct = new DevExpress.XtraEditors.PanelControl();
            this.sbCancelAddBox = new DevExpress.XtraEditors.SimpleButton();
            this.sbAddtoBox = new DevExpress.XtraEditors.SimpleButton();
            this.lblBoxProduct = new DevExpress.XtraEditors.LabelControl();
            this.panelOperation = new DevExpress.XtraEditors.PanelControl();
            this.sbClearBox = new DevExpress.XtraEditors.SimpleButton();
            this.sbSaveBox = new DevExpress.XtraEditors.SimpleButton();
            this.sbSubOneBox = new DevExpress.XtraEditors.SimpleButton();
            this.sbAddOneBox = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPageSorting = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grdFengjian = new DevExpress.XtraGrid.GridControl();
            this.grvFengjian = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lbl_kh = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.splitccUpDown1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcFreight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPaymentMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.msMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitccUpDown)).BeginInit();
            this.splitccUpDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelExpressWaybill)).BeginInit();
            this.panelExpressWaybill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedMsg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExpressWaybill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gControlExpressWaybill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExpressWaybill)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabProductAndBox)).BeginInit();
            this.xtraTabProductAndBox.SuspendLayout();
            this.xtraTabPageProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gControlProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelProductAndBox)).BeginInit();
            this.panelProductAndBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProductBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPickingMember.Properties)).BeginInit();
            this.xtraTabPageBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitccLeftRight)).BeginInit();
            this.splitccLeftRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitBox)).BeginInit();
            this.splitBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gControlBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBox)).BeginInit();
            this.panelBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gControlBoxDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBoxDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBoxDetail)).BeginInit();
            this.panelBoxDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gControlBoxProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBoxProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBoxProduct)).BeginInit();
            this.panelBoxProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelOperation)).BeginInit();
            this.panelOperation.SuspendLayout();
            this.xtraTabPageSorting.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdFengjian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvFengjian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitccUpDown1)).BeginInit();
            this.splitccUpDown1.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMenu
            // 
            this.msMenu.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.msMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.参数设置PToolStripMenuItem,
            this.设置ToolStripMenuItem,
            this.自定义提示音CToolStripMenuItem,
            this.重新上传订单RToolStripMenuItem,
            this.我的排名ToolStripMenuItem,
            this.验货错误信息ToolStripMenuItem,
            this.操作日志ToolStripMenuItem,
            this.验货升级ToolStripMenuItem,
            this.重置样式ToolStripMenuItem,
            this.帮助HToolStripMenuItem});
            this.msMenu.Location = new System.Drawing.Point(0, 0);
            this.msMenu.Name = "msMenu";
            this.msMenu.ShowItemToolTips = true;
            this.msMenu.Size = new System.Drawing.Size(957, 25);
            this.msMenu.TabIndex = 0;
            this.msMenu.Text = "menuStrip1";
            // 
            // 参数设置PToolStripMenuItem
            // 
            this.参数设置PToolStripMenuItem.Name = "参数设置PToolStripMenuItem";
            this.参数设置PToolStripMenuItem.Size = new System.Drawing.Size(107, 21);
            this.参数设置PToolStripMenuItem.Text = "查看参数信息(&P)";
            this.参数设置PToolStripMenuItem.ToolTipText = "参数设置";
            this.参数设置PToolStripMenuItem.Click += new System.EventHandler(this.参数设置PToolStripMenuItem_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolShowDetails});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.设置ToolStripMenuItem.Text = "设置";
            // 
            // toolShowDetails
            // 
            this.toolShowDetails.Name = "toolShowDetails";
            this.toolShowDetails.Size = new System.Drawing.Size(156, 22);
            this.toolShowDetails.Text = "显示分框明细  ";
            this.toolShowDetails.Click += new System.EventHandler(this.toolShowDetails_Click);
            this.toolShowDetails.TextChanged += new System.EventHandler(this.toolShowDetails_TextChanged);
            // 
            // 自定义提示音CToolStripMenuItem
            // 
            this.自定义提示音CToolStripMenuItem.Name = "自定义提示音CToolStripMenuItem";
            this.自定义提示音CToolStripMenuItem.Size = new System.Drawing.Size(108, 21);
            this.自定义提示音CToolStripMenuItem.Text = "自定义提示音(&C)";
            this.自定义提示音CToolStripMenuItem.ToolTipText = "自定义提示音";
            this.自定义提示音CToolStripMenuItem.Click += new System.EventHandler(this.自定义提示音CToolStripMenuItem_Click);
            // 
            // 重新上传订单RToolStripMenuItem
            // 
            this.重新上传订单RToolStripMenuItem.Checked = true;
            this.重新上传订单RToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.重新上传订单RToolStripMenuItem.Name = "重新上传订单RToolStripMenuItem";
            this.重新上传订单RToolStripMenuItem.Size = new System.Drawing.Size(108, 21);
            this.重新上传订单RToolStripMenuItem.Text = "重新上传订单(&R)";
            this.重新上传订单RToolStripMenuItem.ToolTipText = "重新上传订单";
            this.重新上传订单RToolStripMenuItem.Visible = false;
            this.重新上传订单RToolStripMenuItem.Click += new System.EventHandler(this.重新上传订单RToolStripMenuItem_Click);
            // 
            // 我的排名ToolStripMenuItem
            // 
            this.我的排名ToolStripMenuItem.Name = "我的排名ToolStripMenuItem";
            this.我的排名ToolStripMenuItem.Size = new System.Drawing.Size(83, 21);
            this.我的排名ToolStripMenuItem.Text = "我的排名(&T)";
            this.我的排名ToolStripMenuItem.Click += new System.EventHandler(this.我的排名ToolStripMenuItem_Click);
            // 
            // 验货错误信息ToolStripMenuItem
            // 
            this.验货错误信息ToolStripMenuItem.Name = "验货错误信息ToolStripMenuItem";
            this.验货错误信息ToolStripMenuItem.Size = new System.Drawing.Size(107, 21);
            this.验货错误信息ToolStripMenuItem.Text = "验货错误信息(&E)";
            this.验货错误信息ToolStripMenuItem.Click += new System.EventHandler(this.验货错误信息ToolStripMenuItem_Click);
            // 
            // 操作日志ToolStripMenuItem
            // 
            this.操作日志ToolStripMenuItem.Name = "操作日志ToolStripMenuItem";
            this.操作日志ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.操作日志ToolStripMenuItem.Text = "操作日志";
            this.操作日志ToolStripMenuItem.Click += new System.EventHandler(this.操作日志ToolStripMenuItem_Click);
            // 
            // 验货升级ToolStripMenuItem
            // 
            this.验货升级ToolStripMenuItem.Name = "验货升级ToolStripMenuItem";
            this.验货升级ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.验货升级ToolStripMenuItem.Text = "验货升级";
            this.验货升级ToolStripMenuItem.Visible = false;
            this.验货升级ToolStripMenuItem.Click += new System.EventHandler(this.验货升级ToolStripMenuItem_Click_1);
            // 
            // 重置样式ToolStripMenuItem
            // 
            this.重置样式ToolStripMenuItem.Name = "重置样式ToolStripMenuItem";
            this.重置样式ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.重置样式ToolStripMenuItem.Text = "重置样式";
            this.重置样式ToolStripMenuItem.Click += new System.EventHandler(this.重置样式ToolStripMenuItem_Click);
            // 
            // 帮助HToolStripMenuItem
            // 
            this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
            this.帮助HToolStripMenuItem.Size = new System.Drawing.Size(61, 21);
            this.帮助HToolStripMenuItem.Text = "帮助(&H)";
            this.帮助HToolStripMenuItem.ToolTipText = "帮助";
            this.帮助HToolStripMenuItem.Click += new System.EventHandler(this.帮助HToolStripMenuItem_Click);
            // 
            // splitccUpDown
            // 
            this.splitccUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitccUpDown.Horizontal = false;
            this.splitccUpDown.Location = new System.Drawing.Point(0, 25);
            this.splitccUpDown.Name = "splitccUpDown";
            // 
            // splitccUpDown.Panel1
            // 
            this.splitccUpDown.Panel1.Controls.Add(this.gridControl3);
            this.splitccUpDown.Panel1.Controls.Add(this.gridControl1);
            this.splitccUpDown.Panel1.Controls.Add(this.panel1);
            this.splitccUpDown.Panel1.Controls.Add(this.panelExpressWaybill);
            this.splitccUpDown.Panel1.Controls.Add(this.gControlExpressWaybill);
            this.splitccUpDown.Panel1.Text = "Panel1";
            // 
            // splitccUpDown.Panel2
            // 
            this.splitccUpDown.Panel2.Controls.Add(this.xtraTabProductAndBox);
            this.splitccUpDown.Panel2.Text = "Panel2";
            this.splitccUpDown.Size = new System.Drawing.Size(957, 513);
            this.splitccUpDown.SplitterPosition = 184;
            this.splitccUpDown.TabIndex = 1;
            this.splitccUpDown.Text = "splitContainerControl1";
            // 
            // gridControl3
            // 
            this.gridControl3.Font = new System.Drawing.Font("宋体", 9F);
            this.gridControl3.Location = new System.Drawing.Point(585, 43);
            this.gridControl3.MainView = this.gridView3;
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.Size = new System.Drawing.Size(292, 126);
            this.gridControl3.TabIndex = 9;
            this.gridControl3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            this.gridControl3.Visible = false;
            // 
            // gridView3
            // 
            this.gridView3.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView3.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView3.Appearance.Preview.Options.UseTextOptions = true;
            this.gridView3.Appearance.Preview.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView3.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 14F);
            this.gridView3.Appearance.Row.Options.UseFont = true;
            this.gridView3.Appearance.Row.Options.UseTextOptions = true;
            this.gridView3.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView3.Appearance.RowSeparator.Options.UseTextOptions = true;
            this.gridView3.Appearance.RowSeparator.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView3.Appearance.VertLine.Options.UseTextOptions = true;
            this.gridView3.Appearance.VertLine.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView3.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridView3.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView3.GridControl = this.gridControl3;
            this.gridView3.IndicatorWidth = 35;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridView3.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.OptionsView.ShowIndicator = false;
            // 
            // gridControl1
            // 
            this.gridControl1.Font = new System.Drawing.Font("宋体", 9F);
            this.gridControl1.Location = new System.Drawing.Point(283, 43);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(292, 126);
            this.gridControl1.TabIndex = 8;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.Visible = false;
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.Preview.Options.UseTextOptions = true;
            this.gridView1.Appearance.Preview.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 14F);
            this.gridView1.Appearance.Row.Options.UseFont = true;
            this.gridView1.Appearance.Row.Options.UseTextOptions = true;
            this.gridView1.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.RowSeparator.Options.UseTextOptions = true;
            this.gridView1.Appearance.RowSeparator.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.VertLine.Options.UseTextOptions = true;
            this.gridView1.Appearance.VertLine.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridView1.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.IndicatorWidth = 35;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.lblErrorMsg);
            this.panel1.Location = new System.Drawing.Point(0, 134);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(957, 35);
            this.panel1.TabIndex = 5;
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.Appearance.Font = new System.Drawing.Font("Tahoma", 20F);
            this.lblErrorMsg.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Location = new System.Drawing.Point(10, 2);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(108, 33);
            this.lblErrorMsg.TabIndex = 4;
            this.lblErrorMsg.Text = "错误消息";
            this.lblErrorMsg.TextChanged += new System.EventHandler(this.lblErrorMsg_TextChanged);
            // 
            // panelExpressWaybill
            // 
            this.panelExpressWaybill.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.panelExpressWaybill.Appearance.Options.UseBackColor = true;
            this.panelExpressWaybill.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.panelExpressWaybill.Controls.Add(this.cbx_isOpen);
            this.panelExpressWaybill.Controls.Add(this.comboBoxEdit1);
            this.panelExpressWaybill.Controls.Add(this.labelControl1);
            this.panelExpressWaybill.Controls.Add(this.cedMsg);
            this.panelExpressWaybill.Controls.Add(this.txtExpressWaybill);
            this.panelExpressWaybill.Controls.Add(this.checkEdit2);
            this.panelExpressWaybill.Controls.Add(this.checkEdit1);
            this.panelExpressWaybill.Controls.Add(this.sbReexamineGoods);
            this.panelExpressWaybill.Controls.Add(this.sbExamineGoods);
            this.panelExpressWaybill.Controls.Add(this.lblInputExpressWaybill);
            this.panelExpressWaybill.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelExpressWaybill.Location = new System.Drawing.Point(0, 0);
            this.panelExpressWaybill.Name = "panelExpressWaybill";
            this.panelExpressWaybill.Size = new System.Drawing.Size(957, 44);
            this.panelExpressWaybill.TabIndex = 0;
            // 
            // cbx_isOpen
            // 
            this.cbx_isOpen.AutoSize = true;
            this.cbx_isOpen.Location = new System.Drawing.Point(799, 15);
            this.cbx_isOpen.Name = "cbx_isOpen";
            this.cbx_isOpen.Size = new System.Drawing.Size(96, 16);
            this.cbx_isOpen.TabIndex = 10;
            this.cbx_isOpen.Text = "开启整单验货";
            this.toolTip1.SetToolTip(this.cbx_isOpen, "勾选开启整单验货不能部分验货");
            this.cbx_isOpen.UseVisualStyleBackColor = true;
            this.cbx_isOpen.CheckedChanged += new System.EventHandler(this.cbx_isOpen_CheckedChanged);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "普通验货";
            this.comboBoxEdit1.Location = new System.Drawing.Point(71, 12);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "普通验货",
            "分拣",
            "团购验货"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(70, 21);
            this.comboBoxEdit1.TabIndex = 9;
            this.comboBoxEdit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            this.comboBoxEdit1.Click += new System.EventHandler(this.comboBoxEdit1_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 14);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 14);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "验货方式：";
            // 
            // cedMsg
            // 
            this.cedMsg.Location = new System.Drawing.Point(718, 13);
            this.cedMsg.Name = "cedMsg";
            this.cedMsg.Properties.Caption = "异常不弹窗";
            this.cedMsg.Size = new System.Drawing.Size(89, 19);
            this.cedMsg.TabIndex = 7;
            this.cedMsg.CheckedChanged += new System.EventHandler(this.checkEdit3_CheckedChanged);
            // 
            // txtExpressWaybill
            // 
            this.txtExpressWaybill.EditValue = "";
            this.txtExpressWaybill.Location = new System.Drawing.Point(283, 12);
            this.txtExpressWaybill.Name = "txtExpressWaybill";
            this.txtExpressWaybill.Size = new System.Drawing.Size(121, 21);
            this.txtExpressWaybill.TabIndex = 0;
            this.txtExpressWaybill.TextChanged += new System.EventHandler(this.txtExpressWaybill_TextChanged);
            this.txtExpressWaybill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtExpressWaybill_KeyDown);
            this.txtExpressWaybill.MouseEnter += new System.EventHandler(this.txtExpressWaybill_MouseEnter);
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(930, 9);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "同步验货上传";
            this.checkEdit2.Size = new System.Drawing.Size(99, 19);
            this.checkEdit2.TabIndex = 6;
            this.checkEdit2.Visible = false;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(569, 13);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "使用配货员代码（zendazo_ph）";
            this.checkEdit1.Size = new System.Drawing.Size(192, 19);
            this.checkEdit1.TabIndex = 5;
            // 
            // sbReexamineGoods
            // 
            this.sbReexamineGoods.Enabled = false;
            this.sbReexamineGoods.Location = new System.Drawing.Point(491, 8);
            this.sbReexamineGoods.Name = "sbReexamineGoods";
            this.sbReexamineGoods.Size = new System.Drawing.Size(75, 29);
            this.sbReexamineGoods.TabIndex = 3;
            this.sbReexamineGoods.Text = "重验";
            this.sbReexamineGoods.ToolTip = "重验";
            this.sbReexamineGoods.Click += new System.EventHandler(this.sbReexamineGoods_Click);
            // 
            // sbExamineGoods
            // 
            this.sbExamineGoods.Enabled = false;
            this.sbExamineGoods.Location = new System.Drawing.Point(410, 8);
            this.sbExamineGoods.Name = "sbExamineGoods";
            this.sbExamineGoods.Size = new System.Drawing.Size(75, 29);
            this.sbExamineGoods.TabIndex = 2;
            this.sbExamineGoods.Text = "验货";
            this.sbExamineGoods.ToolTip = "验货";
            this.sbExamineGoods.Click += new System.EventHandler(this.sbExamineGoods_Click);
            // 
            // lblInputExpressWaybill
            // 
            this.lblInputExpressWaybill.Location = new System.Drawing.Point(153, 13);
            this.lblInputExpressWaybill.Name = "lblInputExpressWaybill";
            this.lblInputExpressWaybill.Size = new System.Drawing.Size(132, 14);
            this.lblInputExpressWaybill.TabIndex = 0;
            this.lblInputExpressWaybill.Text = "请在此处扫描快递单号：";
            // 
            // gControlExpressWaybill
            // 
            this.gControlExpressWaybill.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gControlExpressWaybill.Location = new System.Drawing.Point(0, 44);
            this.gControlExpressWaybill.MainView = this.gvExpressWaybill;
            this.gControlExpressWaybill.Name = "gControlExpressWaybill";
            this.gControlExpressWaybill.Size = new System.Drawing.Size(957, 138);
            this.gControlExpressWaybill.TabIndex = 1;
            this.gControlExpressWaybill.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvExpressWaybill});
            // 
            // gvExpressWaybill
            // 
            this.gvExpressWaybill.GridControl = this.gControlExpressWaybill;
            this.gvExpressWaybill.IndicatorWidth = 35;
            this.gvExpressWaybill.Name = "gvExpressWaybill";
            this.gvExpressWaybill.OptionsBehavior.ReadOnly = true;
            this.gvExpressWaybill.OptionsView.ColumnAutoWidth = false;
            this.gvExpressWaybill.OptionsView.ShowGroupPanel = false;
            this.gvExpressWaybill.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvExpressWaybill_CustomDrawRowIndicator);
            // 
            // xtraTabProductAndBox
            // 
            this.xtraTabProductAndBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabProductAndBox.Location = new System.Drawing.Point(0, 0);
            this.xtraTabProductAndBox.Name = "xtraTabProductAndBox";
            this.xtraTabProductAndBox.SelectedTabPage = this.xtraTabPageProduct;
            this.xtraTabProductAndBox.Size = new System.Drawing.Size(957, 324);
            this.xtraTabProductAndBox.TabIndex = 2;
            this.xtraTabProductAndBox.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageProduct,
            this.xtraTabPageBox,
            this.xtraTabPageSorting});
            this.xtraTabProductAndBox.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabProductAndBox_SelectedPageChanged);
            this.xtraTabProductAndBox.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.xtraTabProductAndBox_SelectedPageChanging);
            this.xtraTabProductAndBox.Click += new System.EventHandler(this.xtraTabProductAndBox_Click);
            // 
            // xtraTabPageProduct
            // 
            this.xtraTabPageProduct.Controls.Add(this.gControlProduct);
            this.xtraTabPageProduct.Controls.Add(this.panelProductAndBox);
            this.xtraTabPageProduct.Name = "xtraTabPageProduct";
            this.xtraTabPageProduct.Size = new System.Drawing.Size(951, 297);
            this.xtraTabPageProduct.Text = "普通验货";
            // 
            // gControlProduct
            // 
            this.gControlProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gControlProduct.Location = new System.Drawing.Point(0, 39);
            this.gControlProduct.MainView = this.gvProduct;
            this.gControlProduct.Name = "gControlProduct";
            this.gControlProduct.Size = new System.Drawing.Size(951, 258);
            this.gControlProduct.TabIndex = 1;
            this.gControlProduct.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvProduct});
            // 
            // gvProduct
            // 
            this.gvProduct.GridControl = this.gControlProduct;
            this.gvProduct.IndicatorWidth = 35;
            this.gvProduct.Name = "gvProduct";
            this.gvProduct.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvProduct.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gvProduct.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvProduct.OptionsView.ColumnAutoWidth = false;
            this.gvProduct.OptionsView.ShowGroupPanel = false;
            this.gvProduct.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvExpressWaybill_CustomDrawRowIndicator);
            this.gvProduct.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvProduct_RowStyle);
            this.gvProduct.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvProduct_CustomRowCellEditForEditing);
            this.gvProduct.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvProduct_FocusedRowChanged);
            this.gvProduct.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvProduct_CellValueChanging);
            this.gvProduct.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gvProduct_CustomRowFilter);
            this.gvProduct.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvProduct_KeyUp);
            // 
            // panelProductAndBox
            // 
            this.panelProductAndBox.Controls.Add(this.textEditPT);
            this.panelProductAndBox.Controls.Add(this.txtProductBarcode);
            this.panelProductAndBox.Controls.Add(this.sbHangOders);
            this.panelProductAndBox.Controls.Add(this.lblTotalExaminedGoodsQuantity);
            this.panelProductAndBox.Controls.Add(this.lblTotalExaminedGoods);
            this.panelProductAndBox.Controls.Add(this.lblExaminedGoodsQuantity);
            this.panelProductAndBox.Controls.Add(this.lblExaminedGoods);
            this.panelProductAndBox.Controls.Add(this.txtPickingMember);
            this.panelProductAndBox.Controls.Add(this.lblPickingMember);
            this.panelProductAndBox.Controls.Add(this.lblProductBarcode);
            this.panelProductAndBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProductAndBox.Location = new System.Drawing.Point(0, 0);
            this.panelProductAndBox.Name = "panelProductAndBox";
            this.panelProductAndBox.Size = new System.Drawing.Size(951, 39);
            this.panelProductAndBox.TabIndex = 0;
            // 
            // textEditPT
            // 
            this.textEditPT.EditValue = "";
            this.textEditPT.Location = new System.Drawing.Point(522, 9);
            this.textEditPT.Name = "textEditPT";
            this.textEditPT.Properties.ReadOnly = true;
            this.textEditPT.Size = new System.Drawing.Size(100, 21);
            this.textEditPT.TabIndex = 8;
            // 
            // txtProductBarcode
            // 
            this.txtProductBarcode.Location = new System.Drawing.Point(153, 10);
            this.txtProductBarcode.Name = "txtProductBarcode";
            this.txtProductBarcode.Size = new System.Drawing.Size(188, 21);
            this.txtProductBarcode.TabIndex = 1;
            this.txtProductBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtProductBarcode_KeyDown);
            this.txtProductBarcode.MouseEnter += new System.EventHandler(this.txtProductBarcode_MouseEnter);
            // 
            // sbHangOders
            // 
            this.sbHangOders.Enabled = false;
            this.sbHangOders.Location = new System.Drawing.Point(628, 8);
            this.sbHangOders.Name = "sbHangOders";
            this.sbHangOders.Size = new System.Drawing.Size(75, 24);
            this.sbHangOders.TabIndex = 6;
            this.sbHangOders.Text = "挂单";
            this.sbHangOders.ToolTip = "保存已验货商品的状态";
            this.sbHangOders.Visible = false;
            this.sbHangOders.Click += new System.EventHandler(this.sbHangOders_Click);
            // 
            // lblTotalExaminedGoodsQuantity
            // 
            this.lblTotalExaminedGoodsQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotalExaminedGoodsQuantity.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalExaminedGoodsQuantity.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblTotalExaminedGoodsQuantity.Location = new System.Drawing.Point(883, 8);
            this.lblTotalExaminedGoodsQuantity.Name = "lblTotalExaminedGoodsQuantity";
            this.lblTotalExaminedGoodsQuantity.Size = new System.Drawing.Size(11, 25);
            this.lblTotalExaminedGoodsQuantity.TabIndex = 7;
            this.lblTotalExaminedGoodsQuantity.Text = "0";
            // 
            // lblTotalExaminedGoods
            // 
            this.lblTotalExaminedGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotalExaminedGoods.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalExaminedGoods.Location = new System.Drawing.Point(831, 7);
            this.lblTotalExaminedGoods.Name = "lblTotalExaminedGoods";
            this.lblTotalExaminedGoods.Size = new System.Drawing.Size(63, 25);
            this.lblTotalExaminedGoods.TabIndex = 6;
            this.lblTotalExaminedGoods.Text = "共验：";
            // 
            // lblExaminedGoodsQuantity
            // 
            this.lblExaminedGoodsQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExaminedGoodsQuantity.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExaminedGoodsQuantity.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblExaminedGoodsQuantity.Location = new System.Drawing.Point(748, 8);
            this.lblExaminedGoodsQuantity.Name = "lblExaminedGoodsQuantity";
            this.lblExaminedGoodsQuantity.Size = new System.Drawing.Size(11, 25);
            this.lblExaminedGoodsQuantity.TabIndex = 5;
            this.lblExaminedGoodsQuantity.Text = "0";
            this.lblExaminedGoodsQuantity.TextChanged += new System.EventHandler(this.lblExaminedGoodsQuantity_TextChanged_1);
            // 
            // lblExaminedGoods
            // 
            this.lblExaminedGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExaminedGoods.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExaminedGoods.Location = new System.Drawing.Point(697, 7);
            this.lblExaminedGoods.Name = "lblExaminedGoods";
            this.lblExaminedGoods.Size = new System.Drawing.Size(63, 25);
            this.lblExaminedGoods.TabIndex = 4;
            this.lblExaminedGoods.Text = "已验：";
            // 
            // txtPickingMember
            // 
            this.txtPickingMember.EditValue = "";
            this.txtPickingMember.Location = new System.Drawing.Point(416, 9);
            this.txtPickingMember.Name = "txtPickingMember";
            this.txtPickingMember.Properties.ReadOnly = true;
            this.txtPickingMember.Size = new System.Drawing.Size(100, 21);
            this.txtPickingMember.TabIndex = 2;
            // 
            // lblPickingMember
            // 
            this.lblPickingMember.Location = new System.Drawing.Point(362, 11);
            this.lblPickingMember.Name = "lblPickingMember";
            this.lblPickingMember.Size = new System.Drawing.Size(48, 14);
            this.lblPickingMember.TabIndex = 2;
            this.lblPickingMember.Text = "配货员：";
            // 
            // lblProductBarcode
            // 
            this.lblProductBarcode.Location = new System.Drawing.Point(12, 12);
            this.lblProductBarcode.Name = "lblProductBarcode";
            this.lblProductBarcode.Size = new System.Drawing.Size(144, 14);
            this.lblProductBarcode.TabIndex = 0;
            this.lblProductBarcode.Text = "请在此处扫描产品条形码：";
            // 
            // xtraTabPageBox
            // 
            this.xtraTabPageBox.Controls.Add(this.splitccLeftRight);
            this.xtraTabPageBox.Controls.Add(this.panelOperation);
            this.xtraTabPageBox.Name = "xtraTabPageBox";
            this.xtraTabPageBox.PageVisible = false;
            this.xtraTabPageBox.Size = new System.Drawing.Size(951, 297);
            this.xtraTabPageBox.Text = "箱单";
            // 
            // splitccLeftRight
            // 
            this.splitccLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitccLeftRight.Location = new System.Drawing.Point(0, 40);
            this.splitccLeftRight.Name = "splitccLeftRight";
            // 
            // splitccLeftRight.Panel1
            // 
            this.splitccLeftRight.Panel1.Controls.Add(this.splitBox);
            this.splitccLeftRight.Panel1.Text = "Panel1";
            // 
            // splitccLeftRight.Panel2
            // 
            this.splitccLeftRight.Panel2.Controls.Add(this.gControlBoxProduct);
            this.splitccLeftRight.Panel2.Controls.Add(this.panelBoxProduct);
            this.splitccLeftRight.Panel2.Text = "Panel2";
            this.splitccLeftRight.Size = new System.Drawing.Size(951, 257);
            this.splitccLeftRight.SplitterPosition = 418;
            this.splitccLeftRight.TabIndex = 1;
            this.splitccLeftRight.Text = "splitContainerControl2";
            this.splitccLeftRight.SplitterMoved += new System.EventHandler(this.splitccLeftRight_SplitterMoved);
            // 
            // splitBox
            // 
            this.splitBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitBox.Horizontal = false;
            this.splitBox.Location = new System.Drawing.Point(0, 0);
            this.splitBox.Name = "splitBox";
            // 
            // splitBox.Panel1
            // 
            this.splitBox.Panel1.Controls.Add(this.gControlBox);
            this.splitBox.Panel1.Controls.Add(this.panelBox);
            this.splitBox.Panel1.Text = "Panel1";
            // 
            // splitBox.Panel2
            // 
            this.splitBox.Panel2.Controls.Add(this.gControlBoxDetail);
            this.splitBox.Panel2.Controls.Add(this.panelBoxDetail);
            this.splitBox.Panel2.Text = "Panel2";
            this.splitBox.Size = new System.Drawing.Size(418, 257);
            this.splitBox.SplitterPosition = 149;
            this.splitBox.TabIndex = 3;
            this.splitBox.Text = "splitContainerControl1";
            // 
            // gControlBox
            // 
            this.gControlBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gControlBox.Location = new System.Drawing.Point(0, 25);
            this.gControlBox.MainView = this.gvBox;
            this.gControlBox.Name = "gControlBox";
            this.gControlBox.Size = new System.Drawing.Size(418, 124);
            this.gControlBox.TabIndex = 2;
            this.gControlBox.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBox});
            // 
            // gvBox
            // 
            this.gvBox.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcBoxNumber,
            this.gcBoxOeder,
            this.gcBoxExpressBill,
            this.gcOperDate});
            this.gvBox.GridControl = this.gControlBox;
            this.gvBox.Name = "gvBox";
            this.gvBox.OptionsBehavior.Editable = false;
            this.gvBox.OptionsView.ShowGroupPanel = false;
            this.gvBox.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gvBox_RowClick);
            // 
            // gcBoxNumber
            // 
            this.gcBoxNumber.AppearanceCell.ForeColor = System.Drawing.Color.Blue;
            this.gcBoxNumber.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxNumber.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxNumber.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxNumber.Caption = "箱单号";
            this.gcBoxNumber.FieldName = "箱单号";
            this.gcBoxNumber.Name = "gcBoxNumber";
            this.gcBoxNumber.Visible = true;
            this.gcBoxNumber.VisibleIndex = 0;
            // 
            // gcBoxOeder
            // 
            this.gcBoxOeder.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxOeder.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxOeder.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxOeder.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxOeder.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxOeder.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxOeder.Caption = "订单编号";
            this.gcBoxOeder.FieldName = "订单编号";
            this.gcBoxOeder.Name = "gcBoxOeder";
            this.gcBoxOeder.Visible = true;
            this.gcBoxOeder.VisibleIndex = 1;
            // 
            // gcBoxExpressBill
            // 
            this.gcBoxExpressBill.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxExpressBill.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxExpressBill.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxExpressBill.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxExpressBill.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxExpressBill.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxExpressBill.Caption = "快递单号";
            this.gcBoxExpressBill.FieldName = "快递单号";
            this.gcBoxExpressBill.Name = "gcBoxExpressBill";
            this.gcBoxExpressBill.Visible = true;
            this.gcBoxExpressBill.VisibleIndex = 2;
            // 
            // gcOperDate
            // 
            this.gcOperDate.AppearanceCell.Options.UseTextOptions = true;
            this.gcOperDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcOperDate.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcOperDate.AppearanceHeader.Options.UseTextOptions = true;
            this.gcOperDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcOperDate.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcOperDate.Caption = "操作日期";
            this.gcOperDate.FieldName = "操作日期";
            this.gcOperDate.Name = "gcOperDate";
            this.gcOperDate.Visible = true;
            this.gcOperDate.VisibleIndex = 3;
            // 
            // panelBox
            // 
            this.panelBox.Controls.Add(this.lblbox);
            this.panelBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBox.Location = new System.Drawing.Point(0, 0);
            this.panelBox.Name = "panelBox";
            this.panelBox.Size = new System.Drawing.Size(418, 25);
            this.panelBox.TabIndex = 1;
            // 
            // lblbox
            // 
            this.lblbox.Location = new System.Drawing.Point(185, 5);
            this.lblbox.Name = "lblbox";
            this.lblbox.Size = new System.Drawing.Size(48, 14);
            this.lblbox.TabIndex = 0;
            this.lblbox.Text = "箱单列表";
            // 
            // gControlBoxDetail
            // 
            this.gControlBoxDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gControlBoxDetail.Location = new System.Drawing.Point(0, 25);
            this.gControlBoxDetail.MainView = this.gvBoxDetail;
            this.gControlBoxDetail.Name = "gControlBoxDetail";
            this.gControlBoxDetail.Size = new System.Drawing.Size(418, 78);
            this.gControlBoxDetail.TabIndex = 1;
            this.gControlBoxDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBoxDetail});
            this.gControlBoxDetail.DataSourceChanged += new System.EventHandler(this.gControlBoxDetail_DataSourceChanged);
            // 
            // gvBoxDetail
            // 
            this.gvBoxDetail.GridControl = this.gControlBoxDetail;
            this.gvBoxDetail.Name = "gvBoxDetail";
            this.gvBoxDetail.OptionsView.ShowGroupPanel = false;
            this.gvBoxDetail.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvBoxDetail_RowStyle);
            this.gvBoxDetail.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gvBoxDetail_CustomRowFilter);
            // 
            // panelBoxDetail
            // 
            this.panelBoxDetail.Controls.Add(this.lblBoxDetail);
            this.panelBoxDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBoxDetail.Location = new System.Drawing.Point(0, 0);
            this.panelBoxDetail.Name = "panelBoxDetail";
            this.panelBoxDetail.Size = new System.Drawing.Size(418, 25);
            this.panelBoxDetail.TabIndex = 0;
            // 
            // lblBoxDetail
            // 
            this.lblBoxDetail.Location = new System.Drawing.Point(173, 5);
            this.lblBoxDetail.Name = "lblBoxDetail";
            this.lblBoxDetail.Size = new System.Drawing.Size(72, 14);
            this.lblBoxDetail.TabIndex = 0;
            this.lblBoxDetail.Text = "箱单产品明细";
            // 
            // gControlBoxProduct
            // 
            this.gControlBoxProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gControlBoxProduct.Location = new System.Drawing.Point(0, 25);
            this.gControlBoxProduct.MainView = this.gvBoxProduct;
            this.gControlBoxProduct.Name = "gControlBoxProduct";
            this.gControlBoxProduct.Size = new System.Drawing.Size(528, 232);
            this.gControlBoxProduct.TabIndex = 1;
            this.gControlBoxProduct.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBoxProduct});
            // 
            // gvBoxProduct
            // 
            this.gvBoxProduct.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcBoxProductOrder,
            this.gcBoxProductType,
            this.gcBoxProductBrand,
            this.gcBoxProductName,
            this.gcBoxProductNumber,
            this.gcBoxProductDetailNumber,
            this.gcBoxProductSandand,
            this.gcBoxProductBarcode,
            this.gcBoxProductUnitPrice,
            this.gcBoxProductOrderNum,
            this.gcBoxProductExamineNum,
            this.gcBoxProductPickingMember});
            this.gvBoxProduct.GridControl = this.gControlBoxProduct;
            this.gvBoxProduct.IndicatorWidth = 35;
            this.gvBoxProduct.Name = "gvBoxProduct";
            this.gvBoxProduct.OptionsBehavior.Editable = false;
            this.gvBoxProduct.OptionsSelection.MultiSelect = true;
            this.gvBoxProduct.OptionsView.ColumnAutoWidth = false;
            this.gvBoxProduct.OptionsView.ShowGroupPanel = false;
            this.gvBoxProduct.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvExpressWaybill_CustomDrawRowIndicator);
            this.gvBoxProduct.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvBoxProduct_RowStyle);
            this.gvBoxProduct.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gvProduct_CustomRowFilter);
            this.gvBoxProduct.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvBoxProduct_MouseUp);
            // 
            // gcBoxProductOrder
            // 
            this.gcBoxProductOrder.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductOrder.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductOrder.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductOrder.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductOrder.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductOrder.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductOrder.Caption = "订单编号";
            this.gcBoxProductOrder.FieldName = "订单编号";
            this.gcBoxProductOrder.Name = "gcBoxProductOrder";
            this.gcBoxProductOrder.Visible = true;
            this.gcBoxProductOrder.VisibleIndex = 0;
            // 
            // gcBoxProductType
            // 
            this.gcBoxProductType.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductType.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductType.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductType.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductType.Caption = "类型";
            this.gcBoxProductType.FieldName = "类型";
            this.gcBoxProductType.Name = "gcBoxProductType";
            this.gcBoxProductType.Visible = true;
            this.gcBoxProductType.VisibleIndex = 1;
            // 
            // gcBoxProductBrand
            // 
            this.gcBoxProductBrand.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductBrand.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductBrand.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductBrand.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductBrand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductBrand.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductBrand.Caption = "品牌";
            this.gcBoxProductBrand.FieldName = "品牌";
            this.gcBoxProductBrand.Name = "gcBoxProductBrand";
            this.gcBoxProductBrand.Visible = true;
            this.gcBoxProductBrand.VisibleIndex = 2;
            // 
            // gcBoxProductName
            // 
            this.gcBoxProductName.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductName.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductName.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductName.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductName.Caption = "产品名称";
            this.gcBoxProductName.FieldName = "产品名称";
            this.gcBoxProductName.Name = "gcBoxProductName";
            this.gcBoxProductName.Visible = true;
            this.gcBoxProductName.VisibleIndex = 3;
            // 
            // gcBoxProductNumber
            // 
            this.gcBoxProductNumber.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductNumber.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductNumber.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductNumber.Caption = "产品编号";
            this.gcBoxProductNumber.FieldName = "产品编号";
            this.gcBoxProductNumber.Name = "gcBoxProductNumber";
            this.gcBoxProductNumber.Visible = true;
            this.gcBoxProductNumber.VisibleIndex = 4;
            // 
            // gcBoxProductDetailNumber
            // 
            this.gcBoxProductDetailNumber.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductDetailNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductDetailNumber.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductDetailNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductDetailNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductDetailNumber.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductDetailNumber.Caption = "产品明细编号";
            this.gcBoxProductDetailNumber.FieldName = "相关产品编号";
            this.gcBoxProductDetailNumber.Name = "gcBoxProductDetailNumber";
            this.gcBoxProductDetailNumber.Visible = true;
            this.gcBoxProductDetailNumber.VisibleIndex = 5;
            // 
            // gcBoxProductSandand
            // 
            this.gcBoxProductSandand.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductSandand.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductSandand.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductSandand.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductSandand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductSandand.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductSandand.Caption = "规格";
            this.gcBoxProductSandand.FieldName = "规格";
            this.gcBoxProductSandand.Name = "gcBoxProductSandand";
            this.gcBoxProductSandand.Visible = true;
            this.gcBoxProductSandand.VisibleIndex = 6;
            // 
            // gcBoxProductBarcode
            // 
            this.gcBoxProductBarcode.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductBarcode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductBarcode.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductBarcode.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductBarcode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductBarcode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductBarcode.Caption = "条形码";
            this.gcBoxProductBarcode.FieldName = "条形码";
            this.gcBoxProductBarcode.Name = "gcBoxProductBarcode";
            this.gcBoxProductBarcode.Visible = true;
            this.gcBoxProductBarcode.VisibleIndex = 7;
            // 
            // gcBoxProductUnitPrice
            // 
            this.gcBoxProductUnitPrice.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductUnitPrice.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductUnitPrice.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductUnitPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductUnitPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductUnitPrice.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductUnitPrice.Caption = "成交单价";
            this.gcBoxProductUnitPrice.FieldName = "成交单价";
            this.gcBoxProductUnitPrice.Name = "gcBoxProductUnitPrice";
            this.gcBoxProductUnitPrice.Visible = true;
            this.gcBoxProductUnitPrice.VisibleIndex = 8;
            // 
            // gcBoxProductOrderNum
            // 
            this.gcBoxProductOrderNum.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductOrderNum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductOrderNum.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductOrderNum.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductOrderNum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductOrderNum.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductOrderNum.Caption = "订货数量";
            this.gcBoxProductOrderNum.FieldName = "订货数量";
            this.gcBoxProductOrderNum.Name = "gcBoxProductOrderNum";
            this.gcBoxProductOrderNum.Visible = true;
            this.gcBoxProductOrderNum.VisibleIndex = 9;
            // 
            // gcBoxProductExamineNum
            // 
            this.gcBoxProductExamineNum.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductExamineNum.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductExamineNum.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductExamineNum.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductExamineNum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductExamineNum.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductExamineNum.Caption = "验货数量";
            this.gcBoxProductExamineNum.FieldName = "验货数量";
            this.gcBoxProductExamineNum.Name = "gcBoxProductExamineNum";
            this.gcBoxProductExamineNum.Visible = true;
            this.gcBoxProductExamineNum.VisibleIndex = 10;
            // 
            // gcBoxProductPickingMember
            // 
            this.gcBoxProductPickingMember.AppearanceCell.Options.UseTextOptions = true;
            this.gcBoxProductPickingMember.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductPickingMember.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductPickingMember.AppearanceHeader.Options.UseTextOptions = true;
            this.gcBoxProductPickingMember.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcBoxProductPickingMember.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcBoxProductPickingMember.Caption = "配货员";
            this.gcBoxProductPickingMember.FieldName = "配货员";
            this.gcBoxProductPickingMember.Name = "gcBoxProductPickingMember";
            this.gcBoxProductPickingMember.Visible = true;
            this.gcBoxProductPickingMember.VisibleIndex = 11;
            // 
            // panelBoxProduct
            // 
            this.panelBoxProduct.Controls.Add(this.sbCancelAddBox);
            this.panelBoxProduct.Controls.Add(this.sbAddtoBox);
            this.panelBoxProduct.Controls.Add(this.lblBoxProduct);
            this.panelBoxProduct.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBoxProduct.Location = new System.Drawing.Point(0, 0);
            this.panelBoxProduct.Name = "panelBoxProduct";
            this.panelBoxProduct.Size = new System.Drawing.Size(528, 25);
            this.panelBoxProduct.TabIndex = 0;
            // 
            // sbCancelAddBox
            // 
            this.sbCancelAddBox.Enabled = false;
            this.sbCancelAddBox.Location = new System.Drawing.Point(31, 0);
            this.sbCancelAddBox.Name = "sbCancelAddBox";
            this.sbCancelAddBox.Size = new System.Drawing.Size(25, 25);
            this.sbCancelAddBox.TabIndex = 2;
            this.sbCancelAddBox.Text = "-";
            this.sbCancelAddBox.ToolTip = "取消添加到当前箱单";
            this.sbCancelAddBox.Click += new System.EventHandler(this.sbCancelAddBox_Click);
            // 
            // sbAddtoBox
            // 
            this.sbAddtoBox.Enabled = false;
            this.sbAddtoBox.Location = new System.Drawing.Point(0, 0);
            this.sbAddtoBox.Name = "sbAddtoBox";
            this.sbAddtoBox.Size = new System.Drawing.Size(25, 25);
            this.sbAddtoBox.TabIndex = 1;
            this.sbAddtoBox.Text = "+";
            this.sbAddtoBox.ToolTip = "添加到当前箱单中";
            this.sbAddtoBox.Click += new System.EventHandler(this.sbAddtoBox_Click);
            // 
            // lblBoxProduct
            // 
            this.lblBoxProduct.Location = new System.Drawing.Point(261, 5);
            this.lblBoxProduct.Name = "lblBoxProduct";
            this.lblBoxProduct.Size = new System.Drawing.Size(108, 14);
            this.lblBoxProduct.TabIndex = 0;
            this.lblBoxProduct.Text = "当前快递单产品列表";
            // 
            // panelOperation
            // 
            this.panelOperation.Controls.Add(this.sbClearBox);
            this.panelOperation.Controls.Add(this.sbSaveBox);
            this.panelOperation.Controls.Add(this.sbSubOneBox);
            this.panelOperation.Controls.Add(this.sbAddOneBox);
            this.panelOperation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOperation.Location = new System.Drawing.Point(0, 0);
            this.panelOperation.Name = "panelOperation";
            this.panelOperation.Size = new System.Drawing.Size(951, 40);
            this.panelOperation.TabIndex = 0;
            // 
            // sbClearBox
            // 
            this.sbClearBox.Enabled = false;
            this.sbClearBox.Location = new System.Drawing.Point(234, 9);
            this.sbClearBox.Name = "sbClearBox";
            this.sbClearBox.Size = new System.Drawing.Size(75, 20);
            this.sbClearBox.TabIndex = 3;
            this.sbClearBox.Text = "清除箱单";
            this.sbClearBox.Click += new System.EventHandler(this.sbClearBox_Click);
            // 
            // sbSaveBox
            // 
            this.sbSaveBox.Enabled = false;
            this.sbSaveBox.Location = new System.Drawing.Point(315, 9);
            this.sbSaveBox.Name = "sbSaveBox";
            this.sbSaveBox.Size = new System.Drawing.Size(75, 20);
            this.sbSaveBox.TabIndex = 2;
            this.sbSaveBox.Text = "保存箱单";
            this.sbSaveBox.Click += new System.EventHandler(this.sbSaveBox_Click);
            // 
            // sbSubOneBox
            // 
            this.sbSubOneBox.Enabled = false;
            this.sbSubOneBox.Location = new System.Drawing.Point(104, 9);
            this.sbSubOneBox.Name = "sbSubOneBox";
            this.sbSubOneBox.Size = new System.Drawing.Size(84, 20);
            this.sbSubOneBox.TabIndex = 1;
            this.sbSubOneBox.Text = "减少一个箱单";
            this.sbSubOneBox.Click += new System.EventHandler(this.sbSubOneBox_Click);
            // 
            // sbAddOneBox
            // 
            this.sbAddOneBox.Location = new System.Drawing.Point(12, 9);
            this.sbAddOneBox.Name = "sbAddOneBox";
            this.sbAddOneBox.Size = new System.Drawing.Size(86, 20);
            this.sbAddOneBox.TabIndex = 0;
            this.sbAddOneBox.Text = "增加一个箱单";
            this.sbAddOneBox.Click += new System.EventHandler(this.sbAddOneBox_Click);
            // 
            // xtraTabPageSorting
            // 
            this.xtraTabPageSorting.Controls.Add(this.splitContainer1);
            this.xtraTabPageSorting.Controls.Add(this.panelControl1);
            this.xtraTabPageSorting.Name = "xtraTabPageSorting";
            this.xtraTabPageSorting.Size = new System.Drawing.Size(951, 297);
            this.xtraTabPageSorting.Text = "分拣";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grdFengjian);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelControl2);
            this.splitContainer1.Size = new System.Drawing.Size(951, 258);
            this.splitContainer1.SplitterDistance = 721;
            this.splitContainer1.TabIndex = 4;
            // 
            // grdFengjian
            // 
            this.grdFengjian.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFengjian.Location = new System.Drawing.Point(0, 0);
            this.grdFengjian.MainView = this.grvFengjian;
            this.grdFengjian.Name = "grdFengjian";
            this.grdFengjian.Size = new System.Drawing.Size(721, 258);
            this.grdFengjian.TabIndex = 2;
            this.grdFengjian.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvFengjian});
            // 
            // grvFengjian
            // 
            this.grvFengjian.GridControl = this.grdFengjian;
            this.grvFengjian.IndicatorWidth = 35;
            this.grvFengjian.Name = "grvFengjian";
            this.grvFengjian.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.grvFengjian.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.grvFengjian.OptionsView.ColumnAutoWidth = false;
            this.grvFengjian.OptionsView.ShowGroupPanel = false;
            this.grvFengjian.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvExpressWaybill_CustomDrawRowIndicator);
            this.grvFengjian.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvProduct_RowStyle);
            this.grvFengjian.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvProduct_CustomRowCellEditForEditing);
            this.grvFengjian.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvProduct_FocusedRowChanged);
            this.grvFengjian.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grvFengjian_CellValueChanged);
            this.grvFengjian.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gvProduct_CustomRowFilter);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.gridControl2);
            this.panelControl2.Controls.Add(this.lbl_kh);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(226, 258);
            this.panelControl2.TabIndex = 3;
            // 
            // gridControl2
            // 
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.Font = new System.Drawing.Font("宋体", 9F);
            this.gridControl2.Location = new System.Drawing.Point(2, 2);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(222, 254);
            this.gridControl2.TabIndex = 3;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView2.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.Appearance.Preview.Options.UseTextOptions = true;
            this.gridView2.Appearance.Preview.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 14F);
            this.gridView2.Appearance.Row.Options.UseFont = true;
            this.gridView2.Appearance.Row.Options.UseTextOptions = true;
            this.gridView2.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.Appearance.RowSeparator.Options.UseTextOptions = true;
            this.gridView2.Appearance.RowSeparator.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.Appearance.VertLine.Options.UseTextOptions = true;
            this.gridView2.Appearance.VertLine.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.gridView2.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.IndicatorWidth = 35;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridView2.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.OptionsView.ShowIndicator = false;
            this.gridView2.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView2_RowStyle);
            this.gridView2.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView2_CellValueChanged);
            this.gridView2.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView2_CellValueChanging);
            // 
            // lbl_kh
            // 
            this.lbl_kh.Appearance.Font = new System.Drawing.Font("Tahoma", 68F);
            this.lbl_kh.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.lbl_kh.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_kh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_kh.Location = new System.Drawing.Point(2, 2);
            this.lbl_kh.Name = "lbl_kh";
            this.lbl_kh.Size = new System.Drawing.Size(222, 254);
            this.lbl_kh.TabIndex = 4;
            this.lbl_kh.Text = "8888";
            this.lbl_kh.TextChanged += new System.EventHandler(this.labelControl8_TextChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.textEdit1);
            this.panelControl1.Controls.Add(this.simpleButton1);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.textEdit2);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(951, 39);
            this.panelControl1.TabIndex = 1;
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(153, 10);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(188, 21);
            this.textEdit1.TabIndex = 1;
            this.textEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtProductBarcode_KeyDown);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(522, 7);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 26);
            this.simpleButton1.TabIndex = 6;
            this.simpleButton1.Text = "验货校验";
            this.simpleButton1.ToolTip = "保存已验货商品的状态";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Location = new System.Drawing.Point(853, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(11, 25);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "0";
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl3.Location = new System.Drawing.Point(801, 6);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(63, 25);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "共验：";
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl4.Location = new System.Drawing.Point(725, 7);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(11, 25);
            this.labelControl4.TabIndex = 5;
            this.labelControl4.Text = "0";
            this.labelControl4.TextChanged += new System.EventHandler(this.labelControl4_TextChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl5.Location = new System.Drawing.Point(671, 5);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(63, 25);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "已验：";
            // 
            // textEdit2
            // 
            this.textEdit2.EditValue = "";
            this.textEdit2.Location = new System.Drawing.Point(416, 9);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.ReadOnly = true;
            this.textEdit2.Size = new System.Drawing.Size(100, 21);
            this.textEdit2.TabIndex = 2;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(362, 11);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "配货员：";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(12, 12);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(144, 14);
            this.labelControl7.TabIndex = 0;
            this.labelControl7.Text = "请在此处扫描产品条形码：";
            // 
            // splitccUpDown1
            // 
            this.splitccUpDown1.Location = new System.Drawing.Point(0, 0);
            this.splitccUpDown1.Name = "splitccUpDown1";
            this.splitccUpDown1.Size = new System.Drawing.Size(200, 100);
            this.splitccUpDown1.TabIndex = 0;
            // 
            // gcFreight
            // 
            this.gcFreight.AppearanceCell.Options.UseTextOptions = true;
            this.gcFreight.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcFreight.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcFreight.AppearanceHeader.Options.UseTextOptions = true;
            this.gcFreight.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcFreight.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcFreight.Caption = "运费";
            this.gcFreight.FieldName = "运费";
            this.gcFreight.Name = "gcFreight";
            this.gcFreight.OptionsColumn.AllowEdit = false;
            this.gcFreight.ToolTip = "运费";
            this.gcFreight.Visible = true;
            this.gcFreight.VisibleIndex = 0;
            // 
            // gcOrderAmount
            // 
            this.gcOrderAmount.AppearanceCell.Options.UseTextOptions = true;
            this.gcOrderAmount.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcOrderAmount.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcOrderAmount.AppearanceHeader.Options.UseTextOptions = true;
            this.gcOrderAmount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcOrderAmount.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcOrderAmount.Caption = "订单金额";
            this.gcOrderAmount.FieldName = "订单金额";
            this.gcOrderAmount.Name = "gcOrderAmount";
            this.gcOrderAmount.OptionsColumn.AllowEdit = false;
            this.gcOrderAmount.ToolTip = "订单金额";
            this.gcOrderAmount.Visible = true;
            this.gcOrderAmount.VisibleIndex = 0;
            // 
            // gcPaymentMode
            // 
            this.gcPaymentMode.AppearanceCell.Options.UseTextOptions = true;
            this.gcPaymentMode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcPaymentMode.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcPaymentMode.AppearanceHeader.Options.UseTextOptions = true;
            this.gcPaymentMode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcPaymentMode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcPaymentMode.Caption = "支付方式";
            this.gcPaymentMode.FieldName = "支付方式";
            this.gcPaymentMode.Name = "gcPaymentMode";
            this.gcPaymentMode.OptionsColumn.AllowEdit = false;
            this.gcPaymentMode.ToolTip = "支付方式";
            this.gcPaymentMode.Visible = true;
            this.gcPaymentMode.VisibleIndex = 0;
            // 
            // OrderInspectionMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 538);
            this.Controls.Add(this.splitccUpDown);
            this.Controls.Add(this.msMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.msMenu;
            this.Name = "OrderInspectionMainForm";
            this.Text = "订单验货";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OrderInspectionMainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OrderInspectionMainForm_FormClosed);
            this.Load += new System.EventHandler(this.OrderInspectionMainForm_Load);
            this.msMenu.ResumeLayout(false);
            this.msMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitccUpDown)).EndInit();
            this.splitccUpDown.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelExpressWaybill)).EndInit();
            this.panelExpressWaybill.ResumeLayout(false);
            this.panelExpressWaybill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedMsg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExpressWaybill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gControlExpressWaybill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExpressWaybill)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabProductAndBox)).EndInit();
            this.xtraTabProductAndBox.ResumeLayout(false);
            this.xtraTabPageProduct.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gControlProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelProductAndBox)).EndInit();
            this.panelProductAndBox.ResumeLayout(false);
            this.panelProductAndBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProductBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPickingMember.Properties)).EndInit();
            this.xtraTabPageBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitccLeftRight)).EndInit();
            this.splitccLeftRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitBox)).EndInit();
            this.splitBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gControlBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBox)).EndInit();
            this.panelBox.ResumeLayout(false);
            this.panelBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gControlBoxDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBoxDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBoxDetail)).EndInit();
            this.panelBoxDetail.ResumeLayout(false);
            this.panelBoxDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gControlBoxProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBoxProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelBoxProduct)).EndInit();
            this.panelBoxProduct.ResumeLayout(false);
            this.panelBoxProduct.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelOperation)).EndInit();
            this.panelOperation.ResumeLayout(false);
            this.xtraTabPageSorting.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdFengjian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvFengjian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitccUpDown1)).EndInit();
            this.splitccUpDown1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
