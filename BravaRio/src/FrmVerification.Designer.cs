namespace BravaRio
{
    partial class FrmVerification
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private System.Windows.Forms.ComboBox cmbShopList;
        private System.Windows.Forms.ComboBox cmbDistributor;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.DateTimePicker dtpBegin;
        private System.Windows.Forms.ComboBox cmbDateType;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.TextEdit txtOrderNum;
        private DevExpress.XtraEditors.LabelControl lblShopList;
        private DevExpress.XtraEditors.LabelControl lblDistribution;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl lblDateType;
        private DevExpress.XtraGrid.GridControl gcVerificationList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvVerificationList;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraGrid.GridControl gcReceivableList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceivableList;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraGrid.GridControl gcVoucherList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvVoucherList;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraEditors.TextEdit txtVoucherNum;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtVerificationNum;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtReceivableNum;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraBars.BarButtonItem btnItemSelectAll;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private System.Windows.Forms.ComboBox cmbDelivery;
        private DevExpress.XtraEditors.LabelControl lblDelivery;
        private DevExpress.XtraEditors.TextEdit txtBuyID;
        private DevExpress.XtraEditors.LabelControl lblBuyID;
        #region Windows 窗体设计器生成的代码

	    /// <summary>
	    /// 清理所有正在使用的资源。
	    /// </summary>
	    /// <param name="disposing">如果应释放托管资源，为true；否则为false。</param>
	    protected override void Dispose( bool disposing )
	    {
		    if( disposing && (components != null) )
		    {
			    components.Dispose();
		    }
		    base.Dispose( disposing );
	    }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.cmbDelivery = new System.Windows.Forms.ComboBox();
            this.txtBuyID = new DevExpress.XtraEditors.TextEdit();
            this.lblDelivery = new DevExpress.XtraEditors.LabelControl();
            this.lblBuyID = new DevExpress.XtraEditors.LabelControl();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.cmbDistributor = new System.Windows.Forms.ComboBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.cmbDateType = new System.Windows.Forms.ComboBox();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.txtVerificationNum = new DevExpress.XtraEditors.TextEdit();
            this.txtReceivableNum = new DevExpress.XtraEditors.TextEdit();
            this.txtVoucherNum = new DevExpress.XtraEditors.TextEdit();
            this.txtOrderNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lblShopList = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblDistribution = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.lblDateType = new DevExpress.XtraEditors.LabelControl();
            this.gcVerificationList = new DevExpress.XtraGrid.GridControl();
            this.gvVerificationList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.gcReceivableList = new DevExpress.XtraGrid.GridControl();
            this.gvReceivableList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gcVoucherList = new DevExpress.XtraGrid.GridControl();
            this.gvVoucherList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.btnItemSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBuyID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVerificationNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceivableNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVoucherNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVerificationList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVerificationList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcReceivableList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceivableList)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcVoucherList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVoucherList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1058, 488);
            this.splitContainerControl1.SplitterPosition = 175;
            this.splitContainerControl1.TabIndex = 8;
            this.splitContainerControl1.Text = "splitContainerControl2";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.AutoScroll = true;
            this.splitContainerControl2.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDelivery);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtBuyID);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDelivery);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblBuyID);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbShopList);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDistributor);
            this.splitContainerControl2.Panel1.Controls.Add(this.dtpEnd);
            this.splitContainerControl2.Panel1.Controls.Add(this.dtpBegin);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDateType);
            this.splitContainerControl2.Panel1.Controls.Add(this.btnSearch);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtVerificationNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtReceivableNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtVoucherNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtOrderNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl2);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl4);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblShopList);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl1);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDistribution);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl3);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl7);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl6);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDateType);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.gcVerificationList);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControlLeft);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControlRight);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControlBottom);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControlTop);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1058, 308);
            this.splitContainerControl2.SplitterPosition = 213;
            this.splitContainerControl2.TabIndex = 7;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // cmbDelivery
            // 
            this.cmbDelivery.FormattingEnabled = true;
            this.cmbDelivery.Location = new System.Drawing.Point(803, 36);
            this.cmbDelivery.Name = "cmbDelivery";
            this.cmbDelivery.Size = new System.Drawing.Size(121, 22);
            this.cmbDelivery.TabIndex = 52;
            this.cmbDelivery.Visible = false;
            this.cmbDelivery.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // txtBuyID
            // 
            this.txtBuyID.Location = new System.Drawing.Point(434, 36);
            this.txtBuyID.Name = "txtBuyID";
            this.txtBuyID.Size = new System.Drawing.Size(121, 21);
            this.txtBuyID.TabIndex = 50;
            this.txtBuyID.Visible = false;
            // 
            // lblDelivery
            // 
            this.lblDelivery.Location = new System.Drawing.Point(747, 38);
            this.lblDelivery.Name = "lblDelivery";
            this.lblDelivery.Size = new System.Drawing.Size(48, 14);
            this.lblDelivery.TabIndex = 57;
            this.lblDelivery.Text = "快递公司";
            this.lblDelivery.Visible = false;
            // 
            // lblBuyID
            // 
            this.lblBuyID.Location = new System.Drawing.Point(380, 40);
            this.lblBuyID.Name = "lblBuyID";
            this.lblBuyID.Size = new System.Drawing.Size(36, 14);
            this.lblBuyID.TabIndex = 63;
            this.lblBuyID.Text = "买家ID";
            this.lblBuyID.Visible = false;
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(251, 36);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 35;
            this.cmbShopList.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbDistributor
            // 
            this.cmbDistributor.FormattingEnabled = true;
            this.cmbDistributor.Location = new System.Drawing.Point(615, 35);
            this.cmbDistributor.Name = "cmbDistributor";
            this.cmbDistributor.Size = new System.Drawing.Size(121, 22);
            this.cmbDistributor.TabIndex = 28;
            this.cmbDistributor.Visible = false;
            this.cmbDistributor.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(434, 7);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(121, 22);
            this.dtpEnd.TabIndex = 22;
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(251, 9);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(121, 22);
            this.dtpBegin.TabIndex = 20;
            // 
            // cmbDateType
            // 
            this.cmbDateType.FormattingEnabled = true;
            this.cmbDateType.Location = new System.Drawing.Point(66, 9);
            this.cmbDateType.Name = "cmbDateType";
            this.cmbDateType.Size = new System.Drawing.Size(121, 22);
            this.cmbDateType.TabIndex = 18;
            this.cmbDateType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(987, 38);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 20);
            this.btnSearch.TabIndex = 36;
            this.btnSearch.Text = "查询";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtVerificationNum
            // 
            this.txtVerificationNum.Location = new System.Drawing.Point(615, 7);
            this.txtVerificationNum.Name = "txtVerificationNum";
            this.txtVerificationNum.Size = new System.Drawing.Size(121, 21);
            this.txtVerificationNum.TabIndex = 30;
            // 
            // txtReceivableNum
            // 
            this.txtReceivableNum.Location = new System.Drawing.Point(987, 7);
            this.txtReceivableNum.Name = "txtReceivableNum";
            this.txtReceivableNum.Size = new System.Drawing.Size(121, 21);
            this.txtReceivableNum.TabIndex = 30;
            // 
            // txtVoucherNum
            // 
            this.txtVoucherNum.Location = new System.Drawing.Point(803, 7);
            this.txtVoucherNum.Name = "txtVoucherNum";
            this.txtVoucherNum.Size = new System.Drawing.Size(121, 21);
            this.txtVoucherNum.TabIndex = 30;
            // 
            // txtOrderNum
            // 
            this.txtOrderNum.Location = new System.Drawing.Point(66, 36);
            this.txtOrderNum.Name = "txtOrderNum";
            this.txtOrderNum.Size = new System.Drawing.Size(121, 21);
            this.txtOrderNum.TabIndex = 30;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(561, 10);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 39;
            this.labelControl2.Text = "核销单号";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(933, 10);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 39;
            this.labelControl4.Text = "应收单号";
            // 
            // lblShopList
            // 
            this.lblShopList.Location = new System.Drawing.Point(202, 43);
            this.lblShopList.Name = "lblShopList";
            this.lblShopList.Size = new System.Drawing.Size(24, 14);
            this.lblShopList.TabIndex = 41;
            this.lblShopList.Text = "店铺";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(749, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 39;
            this.labelControl1.Text = "收款单号";
            // 
            // lblDistribution
            // 
            this.lblDistribution.Location = new System.Drawing.Point(572, 40);
            this.lblDistribution.Name = "lblDistribution";
            this.lblDistribution.Size = new System.Drawing.Size(36, 14);
            this.lblDistribution.TabIndex = 40;
            this.lblDistribution.Text = "分销商";
            this.lblDistribution.Visible = false;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 39);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 39;
            this.labelControl3.Text = "订单编号";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(380, 11);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 34;
            this.labelControl7.Text = "结束时间";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(198, 12);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 32;
            this.labelControl6.Text = "开始时间";
            // 
            // lblDateType
            // 
            this.lblDateType.Location = new System.Drawing.Point(12, 12);
            this.lblDateType.Name = "lblDateType";
            this.lblDateType.Size = new System.Drawing.Size(48, 14);
            this.lblDateType.TabIndex = 17;
            this.lblDateType.Text = "日期类型";
            // 
            // gcVerificationList
            // 
            this.gcVerificationList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.gcVerificationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVerificationList.Location = new System.Drawing.Point(0, 24);
            this.gcVerificationList.MainView = this.gvVerificationList;
            this.gcVerificationList.Name = "gcVerificationList";
            this.gcVerificationList.Size = new System.Drawing.Size(1058, 189);
            this.gcVerificationList.TabIndex = 7;
            this.gcVerificationList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVerificationList});
            // 
            // gvVerificationList
            // 
            this.gvVerificationList.GridControl = this.gcVerificationList;
            this.gvVerificationList.Name = "gvVerificationList";
            this.gvVerificationList.OptionsView.ColumnAutoWidth = false;
            this.gvVerificationList.OptionsView.ShowGroupPanel = false;
            this.gvVerificationList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvVerificationList_FocusedRowChanged);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 189);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1058, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 189);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 213);
            this.barDockControlBottom.Size = new System.Drawing.Size(1058, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1058, 24);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.xtraTabControl1.Appearance.Options.UseBackColor = true;
            this.xtraTabControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(1058, 175);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gcReceivableList);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1052, 148);
            this.xtraTabPage1.Text = "应收列表";
            // 
            // gcReceivableList
            // 
            this.gcReceivableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcReceivableList.Location = new System.Drawing.Point(0, 0);
            this.gcReceivableList.MainView = this.gvReceivableList;
            this.gcReceivableList.Name = "gcReceivableList";
            this.gcReceivableList.Size = new System.Drawing.Size(1052, 148);
            this.gcReceivableList.TabIndex = 0;
            this.gcReceivableList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvReceivableList});
            // 
            // gvReceivableList
            // 
            this.gvReceivableList.GridControl = this.gcReceivableList;
            this.gvReceivableList.Name = "gvReceivableList";
            this.gvReceivableList.OptionsView.ColumnAutoWidth = false;
            this.gvReceivableList.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gcVoucherList);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1052, 148);
            this.xtraTabPage2.Text = "收款列表";
            // 
            // gcVoucherList
            // 
            this.gcVoucherList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVoucherList.Location = new System.Drawing.Point(0, 0);
            this.gcVoucherList.MainView = this.gvVoucherList;
            this.gcVoucherList.Name = "gcVoucherList";
            this.gcVoucherList.Size = new System.Drawing.Size(1052, 148);
            this.gcVoucherList.TabIndex = 0;
            this.gcVoucherList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVoucherList});
            // 
            // gvVoucherList
            // 
            this.gvVoucherList.GridControl = this.gcVoucherList;
            this.gvVoucherList.Name = "gvVoucherList";
            this.gvVoucherList.OptionsView.ColumnAutoWidth = false;
            this.gvVoucherList.OptionsView.ShowGroupPanel = false;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this.splitContainerControl2.Panel2;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnItemSelectAll,
            this.btnDelete});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 2;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelete)});
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // btnItemSelectAll
            // 
            this.btnItemSelectAll.Caption = "全选";
            this.btnItemSelectAll.Glyph = global::BravaRio.Properties.Resources.对号;
            this.btnItemSelectAll.Id = 0;
            this.btnItemSelectAll.Name = "btnItemSelectAll";
            this.btnItemSelectAll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemSelectAll_ItemClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "删除";
            this.btnDelete.Glyph = global::BravaRio.Properties.Resources.删除对象;
            this.btnDelete.Id = 1;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
            // 
            // FrmVerification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1058, 488);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "FrmVerification";
            this.Text = "核销";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtBuyID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVerificationNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceivableNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVoucherNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVerificationList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVerificationList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcReceivableList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceivableList)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcVoucherList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVoucherList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
