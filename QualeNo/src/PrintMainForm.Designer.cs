namespace QualeNo
{
    partial class PrintMainForm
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barBtnSelect1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExpressasingle = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemarkPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barChkPrintPre = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.btnTempOrderId = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.btnOutPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem17 = new DevExpress.XtraBars.BarButtonItem();
            this.btnSortingListSet = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnTemplateSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnIntoSingleNumber1 = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barEditItemPrintType = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnThremalPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.UCQuery = new QualeNo.VelteLioPrintQueryUserControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.grdOrderList = new DevExpress.XtraGrid.GridControl();
            this.grdwList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.导出成ExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.隐藏图标ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.隐藏文字ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.只显示工具栏文字ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.订单打印手工升级ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtBuyers = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtCustomers = new DevExpress.XtraEditors.MemoEdit();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.grdOrderDetail = new DevExpress.XtraGrid.GridControl();
            this.grdwDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtBuyerId = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtMemoHis = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtMemoNew = new DevExpress.XtraEditors.MemoEdit();
            this.btnSaveMemo = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.grdPrintLogList = new DevExpress.XtraGrid.GridControl();
            this.grvPrintLogList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.grdSummaryList = new DevExpress.XtraGrid.GridControl();
            this.grvSummaryList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.lblSummarySheet = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.grdSecondarysortingList = new DevExpress.XtraGrid.GridControl();
            this.grvSecondarysortingList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelSecondarySorting = new System.Windows.Forms.Panel();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.lblSecondarySorting = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.grdPrintOrderBoxList = new DevExpress.XtraGrid.GridControl();
            this.grvPrintOrderBoxList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelBox = new System.Windows.Forms.Panel();
            this.btnBoxPrint = new DevExpress.XtraEditors.SimpleButton();
            this.btnCarSet = new DevExpress.XtraEditors.SimpleButton();
            this.lblMsg = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage7 = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.addressMaster = new DevExpress.XtraGrid.GridControl();
            this.addressView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelAddress1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.addressSumLab = new DevExpress.XtraEditors.LabelControl();
            this.addressMinor = new DevExpress.XtraGrid.GridControl();
            this.addressView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelAddress2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.addressSumlab2 = new DevExpress.XtraEditors.LabelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrderList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdwList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrderDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdwDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrintLogList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvPrintLogList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSummaryList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSummaryList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSecondarysortingList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSecondarysortingList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrintOrderBoxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvPrintOrderBoxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressView2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            this.xtraTabPage6.SuspendLayout();
            this.xtraTabPage7.SuspendLayout();
            this.splitContainerControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnSelect1,
            this.barButtonItem14,
            this.barBtnExpressasingle,
            this.barButtonItem4,
            this.btnRemarkPrint,
            this.barChkPrintPre,
            this.barSubItem2,
            this.barButtonItem1,
            this.btnTempOrderId,
            this.barSubItem3,
            this.barButtonItem13,
            this.btnOutPrint,
            this.barCheckItem1,
            this.barSubItem4,
            this.barButtonItem17,
            this.btnSortingListSet,
            this.barBtnTemplateSettings,
            this.barBtnIntoSingleNumber1,
            this.barEditItem2,
            this.barEditItem1,
            this.barEditItemPrintType,
            this.btnThremalPrint});
            this.barManager1.MaxItemId = 22;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2,
            this.repositoryItemComboBox3});
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSelect1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem14),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExpressasingle, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemarkPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barChkPrintPre),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnTemplateSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnIntoSingleNumber1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemPrintType)});
            this.bar1.Text = "Tools";
            // 
            // barBtnSelect1
            // 
            this.barBtnSelect1.Caption = "全选(&A)";
            this.barBtnSelect1.Id = 0;
            this.barBtnSelect1.Name = "barBtnSelect1";
            this.barBtnSelect1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem14_ItemClick);
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = "刷新(&R)";
            this.barButtonItem14.Id = 1;
            this.barButtonItem14.Name = "barButtonItem14";
            this.barButtonItem14.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RefreshTheList);
            // 
            // barBtnExpressasingle
            // 
            this.barBtnExpressasingle.Caption = "打印快递单(&P)";
            this.barBtnExpressasingle.Id = 2;
            this.barBtnExpressasingle.Name = "barBtnExpressasingle";
            this.barBtnExpressasingle.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick);
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "打印发货单(&D)";
            this.barButtonItem4.Id = 3;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick);
            // 
            // btnRemarkPrint
            // 
            this.btnRemarkPrint.Caption = "标记打印(&M)";
            this.btnRemarkPrint.Id = 4;
            this.btnRemarkPrint.Name = "btnRemarkPrint";
            this.btnRemarkPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick_1);
            // 
            // barChkPrintPre
            // 
            this.barChkPrintPre.Caption = "打印预览(&Y)";
            this.barChkPrintPre.Id = 5;
            this.barChkPrintPre.Name = "barChkPrintPre";
            this.barChkPrintPre.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barChkPrintPre_CheckedChanged);
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "单号(&N)";
            this.barSubItem2.Id = 6;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnTempOrderId)});
            this.barSubItem2.Name = "barSubItem2";
            this.barSubItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem4_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "生成单号";
            this.barButtonItem1.Id = 7;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // btnTempOrderId
            // 
            this.btnTempOrderId.Caption = "预分配单号";
            this.btnTempOrderId.Id = 8;
            this.btnTempOrderId.Name = "btnTempOrderId";
            this.btnTempOrderId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTempOrderId_ItemClick);
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "标记(&B)";
            this.barSubItem3.Id = 9;
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem13),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOutPrint)});
            this.barSubItem3.Name = "barSubItem3";
            this.barSubItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem16_ItemClick);
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "取消标记打印";
            this.barButtonItem13.Id = 10;
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem13_ItemClick);
            // 
            // btnOutPrint
            // 
            this.btnOutPrint.Caption = "标记为快递公司打印";
            this.btnOutPrint.Id = 11;
            this.btnOutPrint.Name = "btnOutPrint";
            this.btnOutPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick_2);
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "barCheckItem1";
            this.barCheckItem1.Id = 12;
            this.barCheckItem1.Name = "barCheckItem1";
            this.barCheckItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSubItem4
            // 
            this.barSubItem4.Caption = "设置(&S)";
            this.barSubItem4.Id = 13;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem17),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSortingListSet)});
            this.barSubItem4.Name = "barSubItem4";
            // 
            // barButtonItem17
            // 
            this.barButtonItem17.Caption = "查询方案配置";
            this.barButtonItem17.Id = 14;
            this.barButtonItem17.Name = "barButtonItem17";
            this.barButtonItem17.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem17_ItemClick_1);
            // 
            // btnSortingListSet
            // 
            this.btnSortingListSet.Caption = "分拣单打印设置";
            this.btnSortingListSet.Id = 15;
            this.btnSortingListSet.Name = "btnSortingListSet";
            this.btnSortingListSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem13_ItemClick_1);
            // 
            // barBtnTemplateSettings
            // 
            this.barBtnTemplateSettings.Caption = "模板设置(&T)";
            this.barBtnTemplateSettings.Id = 16;
            this.barBtnTemplateSettings.Name = "barBtnTemplateSettings";
            this.barBtnTemplateSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem17_ItemClick);
            // 
            // barBtnIntoSingleNumber1
            // 
            this.barBtnIntoSingleNumber1.Caption = "导入单号(&I)";
            this.barBtnIntoSingleNumber1.Id = 17;
            this.barBtnIntoSingleNumber1.Name = "barBtnIntoSingleNumber1";
            this.barBtnIntoSingleNumber1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // barEditItem2
            // 
            this.barEditItem2.Caption = "快递单模板";
            this.barEditItem2.Edit = this.repositoryItemComboBox2;
            this.barEditItem2.EditValue = "读取中……";
            this.barEditItem2.Id = 18;
            this.barEditItem2.Name = "barEditItem2";
            this.barEditItem2.Width = 130;
            // 
            // repositoryItemComboBox2
            // 
            this.repositoryItemComboBox2.AutoHeight = false;
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            this.repositoryItemComboBox2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "发货单模板";
            this.barEditItem1.Edit = this.repositoryItemComboBox1;
            this.barEditItem1.EditValue = "读取中……";
            this.barEditItem1.Id = 19;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.Width = 130;
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barEditItemPrintType
            // 
            this.barEditItemPrintType.Caption = "发货单打印";
            this.barEditItemPrintType.Edit = this.repositoryItemComboBox3;
            this.barEditItemPrintType.EditValue = "全部";
            this.barEditItemPrintType.Id = 20;
            this.barEditItemPrintType.Name = "barEditItemPrintType";
            this.barEditItemPrintType.Width = 70;
            // 
            // repositoryItemComboBox3
            // 
            this.repositoryItemComboBox3.AutoHeight = false;
            this.repositoryItemComboBox3.Items.AddRange(new object[] {
            "全部"});
            this.repositoryItemComboBox3.Name = "repositoryItemComboBox3";
            this.repositoryItemComboBox3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnThremalPrint
            // 
            this.btnThremalPrint.Caption = "热敏打印";
            this.btnThremalPrint.Id = 21;
            this.btnThremalPrint.Name = "btnThremalPrint";
            this.btnThremalPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnThremalPrint_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.ContextMenuStrip = this.contextMenuStrip2;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1136, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 720);
            this.barDockControlBottom.Size = new System.Drawing.Size(1136, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 694);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1136, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 694);
            // 
            // UCQuery
            // 
            this.UCQuery.Dock = System.Windows.Forms.DockStyle.Top;
            this.UCQuery.Location = new System.Drawing.Point(0, 26);
            this.UCQuery.Name = "UCQuery";
            this.UCQuery.Size = new System.Drawing.Size(1136, 275);
            this.UCQuery.TabIndex = 0;
            this.UCQuery.ClickOkButton += new QualeNo.ClickOkButtonHandle(this.UCQuery_ClickOkButton_1);
            this.UCQuery.ClickCloseButton += new QualeNo.ClickCloseButtonHandle(this.UCQuery_ClickCloseButton);
            this.UCQuery.Load += new System.EventHandler(this.UCQuery_Load);
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 301);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.panel2);
            this.splitContainerControl2.Panel1.Controls.Add(this.grdOrderList);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1136, 419);
            this.splitContainerControl2.SplitterPosition = 230;
            this.splitContainerControl2.TabIndex = 1;
            // 
            // grdOrderList
            // 
            this.grdOrderList.ContextMenuStrip = this.contextMenuStrip1;
            this.grdOrderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOrderList.Location = new System.Drawing.Point(0, 0);
            this.grdOrderList.MainView = this.grdwList;
            this.grdOrderList.Name = "grdOrderList";
            this.grdOrderList.Size = new System.Drawing.Size(1136, 230);
            this.grdOrderList.TabIndex = 0;
            this.grdOrderList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdwList});
            this.grdOrderList.MouseEnter += new System.EventHandler(this.grdwList_MouseEnter);
            this.grdOrderList.MouseLeave += new System.EventHandler(this.grdwList_MouseLeave);
            // 
            // grdwList
            // 
            this.grdwList.GridControl = this.grdOrderList;
            this.grdwList.Name = "grdwList";
            this.grdwList.OptionsView.ShowGroupPanel = false;
            this.grdwList.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.grdwList_SelectionChanged);
            this.grdwList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdwList_FocusedRowChanged);
            this.grdwList.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.grdwList_RowStyle);
            this.grdwList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdwList_MouseDown);
            this.grdwList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdwList_MouseUp);
            this.grdwList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdwList_KeyUp);
            this.grdwList.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grdwList_CellValueChanged);
            this.grdwList.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.grdwList_CustomRowCellEditForEditing);
            this.grdwList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.grdwList_CustomDrawRowIndicator);
            this.grdwList.ColumnPositionChanged += new System.EventHandler(this.grdwList_ColumnPositionChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出成ExcelToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 26);
            // 
            // 导出成ExcelToolStripMenuItem
            // 
            this.导出成ExcelToolStripMenuItem.Name = "导出成ExcelToolStripMenuItem";
            this.导出成ExcelToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.导出成ExcelToolStripMenuItem.Text = "导出成Excel";
            this.导出成ExcelToolStripMenuItem.Click += new System.EventHandler(this.导出成ExcelToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.隐藏图标ToolStripMenuItem,
            this.隐藏文字ToolStripMenuItem,
            this.只显示工具栏文字ToolStripMenuItem,
            this.订单打印手工升级ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(197, 92);
            // 
            // 隐藏图标ToolStripMenuItem
            // 
            this.隐藏图标ToolStripMenuItem.Name = "隐藏图标ToolStripMenuItem";
            this.隐藏图标ToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.隐藏图标ToolStripMenuItem.Text = "√ 显示工具栏图标和文字";
            this.隐藏图标ToolStripMenuItem.Click += new System.EventHandler(this.隐藏图标ToolStripMenuItem_Click);
            // 
            // 隐藏文字ToolStripMenuItem
            // 
            this.隐藏文字ToolStripMenuItem.Name = "隐藏文字ToolStripMenuItem";
            this.隐藏文字ToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.隐藏文字ToolStripMenuItem.Text = "只显示工具栏图标";
            this.隐藏文字ToolStripMenuItem.Click += new System.EventHandler(this.隐藏文字ToolStripMenuItem_Click);
            // 
            // 只显示工具栏文字ToolStripMenuItem
            // 
            this.只显示工具栏文字ToolStripMenuItem.Name = "只显示工具栏文字ToolStripMenuItem";
            this.只显示工具栏文字ToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.只显示工具栏文字ToolStripMenuItem.Text = "只显示工具栏文字";
            this.只显示工具栏文字ToolStripMenuItem.Click += new System.EventHandler(this.只显示工具栏文字ToolStripMenuItem_Click);
            // 
            // 订单打印手工升级ToolStripMenuItem
            // 
            this.订单打印手工升级ToolStripMenuItem.Name = "订单打印手工升级ToolStripMenuItem";
            this.订单打印手工升级ToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.订单打印手工升级ToolStripMenuItem.Text = "订单打印手工升级";
            this.订单打印手工升级ToolStripMenuItem.Visible = false;
            this.订单打印手工升级ToolStripMenuItem.Click += new System.EventHandler(this.订单打印手工升级ToolStripMenuItem_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.labelControl1);
            this.panel2.Controls.Add(this.txtBuyers);
            this.panel2.Controls.Add(this.labelControl2);
            this.panel2.Controls.Add(this.txtCustomers);
            this.panel2.Location = new System.Drawing.Point(820, 90);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(300, 124);
            this.panel2.TabIndex = 1;
            this.panel2.Visible = false;
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            this.panel2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseUp);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(52, 14);
            this.labelControl1.Text = "买家留言：";
            // 
            // txtBuyers
            // 
            this.txtBuyers.Location = new System.Drawing.Point(4, 20);
            this.txtBuyers.Name = "txtBuyers";
            this.txtBuyers.Properties.ReadOnly = true;
            this.txtBuyers.Size = new System.Drawing.Size(290, 40);
            this.txtBuyers.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(4, 62);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(52, 14);
            this.labelControl2.Text = "客服备注：";
            // 
            // txtCustomers
            // 
            this.txtCustomers.Location = new System.Drawing.Point(4, 78);
            this.txtCustomers.Name = "txtCustomers";
            this.txtCustomers.Properties.ReadOnly = true;
            this.txtCustomers.Size = new System.Drawing.Size(290, 40);
            this.txtCustomers.TabIndex = 1;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(1136, 184);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage7});
            this.xtraTabControl1.Selected += new DevExpress.XtraTab.TabPageEventHandler(this.xtraTabControl1_Selected);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.grdOrderDetail);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Text = "产品明细";
            // 
            // grdOrderDetail
            // 
            this.grdOrderDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOrderDetail.Location = new System.Drawing.Point(0, 0);
            this.grdOrderDetail.MainView = this.grdwDetail;
            this.grdOrderDetail.Name = "grdOrderDetail";
            this.grdOrderDetail.TabIndex = 0;
            this.grdOrderDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdwDetail});
            // 
            // grdwDetail
            // 
            this.grdwDetail.GridControl = this.grdOrderDetail;
            this.grdwDetail.Name = "grdwDetail";
            this.grdwDetail.OptionsBehavior.Editable = false;
            this.grdwDetail.OptionsView.ShowGroupPanel = false;
            this.grdwDetail.ColumnPositionChanged += new System.EventHandler(this.grdwDetail_ColumnPositionChanged);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.labelControl3);
            this.xtraTabPage2.Controls.Add(this.txtBuyerId);
            this.xtraTabPage2.Controls.Add(this.labelControl4);
            this.xtraTabPage2.Controls.Add(this.txtMemoHis);
            this.xtraTabPage2.Controls.Add(this.labelControl5);
            this.xtraTabPage2.Controls.Add(this.txtMemoNew);
            this.xtraTabPage2.Controls.Add(this.btnSaveMemo);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Text = "内部便签";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 12);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Text = "买家ID：";
            // 
            // txtBuyerId
            // 
            this.txtBuyerId.Location = new System.Drawing.Point(90, 9);
            this.txtBuyerId.Name = "txtBuyerId";
            this.txtBuyerId.Properties.ReadOnly = true;
            this.txtBuyerId.Size = new System.Drawing.Size(200, 20);
            this.txtBuyerId.TabIndex = 0;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 40);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Text = "内部便签：";
            // 
            // txtMemoHis
            // 
            this.txtMemoHis.Location = new System.Drawing.Point(90, 37);
            this.txtMemoHis.Name = "txtMemoHis";
            this.txtMemoHis.Properties.ReadOnly = true;
            this.txtMemoHis.Size = new System.Drawing.Size(400, 50);
            this.txtMemoHis.TabIndex = 1;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(10, 96);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Text = "追加便签：";
            // 
            // txtMemoNew
            // 
            this.txtMemoNew.Location = new System.Drawing.Point(90, 93);
            this.txtMemoNew.Name = "txtMemoNew";
            this.txtMemoNew.Size = new System.Drawing.Size(400, 50);
            this.txtMemoNew.TabIndex = 2;
            // 
            // btnSaveMemo
            // 
            this.btnSaveMemo.Location = new System.Drawing.Point(500, 120);
            this.btnSaveMemo.Name = "btnSaveMemo";
            this.btnSaveMemo.Size = new System.Drawing.Size(90, 23);
            this.btnSaveMemo.TabIndex = 3;
            this.btnSaveMemo.Text = "保存便签";
            this.btnSaveMemo.Click += new System.EventHandler(this.btnSaveMemo_Click);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.grdPrintLogList);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Text = "打印记录";
            // 
            // grdPrintLogList
            // 
            this.grdPrintLogList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPrintLogList.MainView = this.grvPrintLogList;
            this.grdPrintLogList.Name = "grdPrintLogList";
            this.grdPrintLogList.TabIndex = 0;
            this.grdPrintLogList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvPrintLogList});
            // 
            // grvPrintLogList
            // 
            this.grvPrintLogList.GridControl = this.grdPrintLogList;
            this.grvPrintLogList.Name = "grvPrintLogList";
            this.grvPrintLogList.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.grdSummaryList);
            this.xtraTabPage4.Controls.Add(this.panelSummary);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Text = "汇总";
            // 
            // grdSummaryList
            // 
            this.grdSummaryList.ContextMenuStrip = this.contextMenuStrip1;
            this.grdSummaryList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSummaryList.MainView = this.grvSummaryList;
            this.grdSummaryList.Name = "grdSummaryList";
            this.grdSummaryList.TabIndex = 0;
            this.grdSummaryList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvSummaryList});
            // 
            // grvSummaryList
            // 
            this.grvSummaryList.GridControl = this.grdSummaryList;
            this.grvSummaryList.Name = "grvSummaryList";
            this.grvSummaryList.OptionsView.ShowGroupPanel = false;
            this.grvSummaryList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdSummaryList_MouseUp);
            // 
            // panelSummary
            // 
            this.panelSummary.Controls.Add(this.simpleButton3);
            this.panelSummary.Controls.Add(this.lblSummarySheet);
            this.panelSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Size = new System.Drawing.Size(1130, 30);
            this.panelSummary.TabIndex = 1;
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(4, 3);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(100, 23);
            this.simpleButton3.TabIndex = 0;
            this.simpleButton3.Text = "打印汇总单";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // lblSummarySheet
            // 
            this.lblSummarySheet.Location = new System.Drawing.Point(120, 8);
            this.lblSummarySheet.Name = "lblSummarySheet";
            this.lblSummarySheet.Text = "";
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.grdSecondarysortingList);
            this.xtraTabPage5.Controls.Add(this.panelSecondarySorting);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Text = "二次分拣";
            // 
            // grdSecondarysortingList
            // 
            this.grdSecondarysortingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSecondarysortingList.MainView = this.grvSecondarysortingList;
            this.grdSecondarysortingList.Name = "grdSecondarysortingList";
            this.grdSecondarysortingList.TabIndex = 0;
            this.grdSecondarysortingList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvSecondarysortingList});
            // 
            // grvSecondarysortingList
            // 
            this.grvSecondarysortingList.GridControl = this.grdSecondarysortingList;
            this.grvSecondarysortingList.Name = "grvSecondarysortingList";
            this.grvSecondarysortingList.OptionsView.ShowGroupPanel = false;
            // 
            // panelSecondarySorting
            // 
            this.panelSecondarySorting.Controls.Add(this.simpleButton6);
            this.panelSecondarySorting.Controls.Add(this.simpleButton1);
            this.panelSecondarySorting.Controls.Add(this.lblSecondarySorting);
            this.panelSecondarySorting.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSecondarySorting.Name = "panelSecondarySorting";
            this.panelSecondarySorting.Size = new System.Drawing.Size(1130, 30);
            this.panelSecondarySorting.TabIndex = 1;
            // 
            // simpleButton6
            // 
            this.simpleButton6.Location = new System.Drawing.Point(4, 3);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(110, 23);
            this.simpleButton6.TabIndex = 0;
            this.simpleButton6.Text = "打印二次分拣单";
            this.simpleButton6.Click += new System.EventHandler(this.simpleButton6_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(120, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(100, 23);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "分拣单打印";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // lblSecondarySorting
            // 
            this.lblSecondarySorting.Location = new System.Drawing.Point(236, 8);
            this.lblSecondarySorting.Name = "lblSecondarySorting";
            this.lblSecondarySorting.Text = "";
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.grdPrintOrderBoxList);
            this.xtraTabPage6.Controls.Add(this.panelBox);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Text = "箱单打印";
            // 
            // grdPrintOrderBoxList
            // 
            this.grdPrintOrderBoxList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPrintOrderBoxList.MainView = this.grvPrintOrderBoxList;
            this.grdPrintOrderBoxList.Name = "grdPrintOrderBoxList";
            this.grdPrintOrderBoxList.TabIndex = 0;
            this.grdPrintOrderBoxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvPrintOrderBoxList});
            // 
            // grvPrintOrderBoxList
            // 
            this.grvPrintOrderBoxList.GridControl = this.grdPrintOrderBoxList;
            this.grvPrintOrderBoxList.Name = "grvPrintOrderBoxList";
            this.grvPrintOrderBoxList.OptionsView.ShowGroupPanel = false;
            // 
            // panelBox
            // 
            this.panelBox.Controls.Add(this.btnBoxPrint);
            this.panelBox.Controls.Add(this.btnCarSet);
            this.panelBox.Controls.Add(this.lblMsg);
            this.panelBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBox.Name = "panelBox";
            this.panelBox.Size = new System.Drawing.Size(1130, 30);
            this.panelBox.TabIndex = 1;
            // 
            // btnBoxPrint
            // 
            this.btnBoxPrint.Location = new System.Drawing.Point(4, 3);
            this.btnBoxPrint.Name = "btnBoxPrint";
            this.btnBoxPrint.Size = new System.Drawing.Size(100, 23);
            this.btnBoxPrint.TabIndex = 0;
            this.btnBoxPrint.Text = "箱单打印";
            this.btnBoxPrint.Click += new System.EventHandler(this.btnBoxPrint_Click);
            // 
            // btnCarSet
            // 
            this.btnCarSet.Location = new System.Drawing.Point(110, 3);
            this.btnCarSet.Name = "btnCarSet";
            this.btnCarSet.Size = new System.Drawing.Size(100, 23);
            this.btnCarSet.TabIndex = 1;
            this.btnCarSet.Text = "配送方式设置";
            this.btnCarSet.Click += new System.EventHandler(this.btnCarSet_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(226, 8);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Text = "";
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Controls.Add(this.splitContainerControl3);
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Text = "地址汇总";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Controls.Add(this.addressMaster);
            this.splitContainerControl3.Panel1.Controls.Add(this.panelAddress1);
            this.splitContainerControl3.Panel2.Controls.Add(this.addressMinor);
            this.splitContainerControl3.Panel2.Controls.Add(this.panelAddress2);
            this.splitContainerControl3.SplitterPosition = 500;
            this.splitContainerControl3.TabIndex = 0;
            // 
            // addressMaster
            // 
            this.addressMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addressMaster.MainView = this.addressView;
            this.addressMaster.Name = "addressMaster";
            this.addressMaster.TabIndex = 0;
            this.addressMaster.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.addressView});
            // 
            // addressView
            // 
            this.addressView.GridControl = this.addressMaster;
            this.addressView.Name = "addressView";
            this.addressView.OptionsView.ShowGroupPanel = false;
            // 
            // panelAddress1
            // 
            this.panelAddress1.Controls.Add(this.button1);
            this.panelAddress1.Controls.Add(this.addressSumLab);
            this.panelAddress1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAddress1.Name = "panelAddress1";
            this.panelAddress1.Size = new System.Drawing.Size(500, 30);
            this.panelAddress1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(4, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(110, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "打印地址汇总单";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // addressSumLab
            // 
            this.addressSumLab.Location = new System.Drawing.Point(124, 8);
            this.addressSumLab.Name = "addressSumLab";
            this.addressSumLab.Text = "";
            // 
            // addressMinor
            // 
            this.addressMinor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addressMinor.MainView = this.addressView2;
            this.addressMinor.Name = "addressMinor";
            this.addressMinor.TabIndex = 0;
            this.addressMinor.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.addressView2});
            // 
            // addressView2
            // 
            this.addressView2.GridControl = this.addressMinor;
            this.addressView2.Name = "addressView2";
            this.addressView2.OptionsView.ShowGroupPanel = false;
            // 
            // panelAddress2
            // 
            this.panelAddress2.Controls.Add(this.button2);
            this.panelAddress2.Controls.Add(this.addressSumlab2);
            this.panelAddress2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAddress2.Name = "panelAddress2";
            this.panelAddress2.Size = new System.Drawing.Size(600, 30);
            this.panelAddress2.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(4, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 23);
            this.button2.TabIndex = 0;
            this.button2.Text = "打印地址汇总明细单";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // addressSumlab2
            // 
            this.addressSumlab2.Location = new System.Drawing.Point(144, 8);
            this.addressSumlab2.Name = "addressSumlab2";
            this.addressSumlab2.Text = "";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // PrintMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1136, 720);
            this.ContextMenuStrip = this.contextMenuStrip2;
            this.Controls.Add(this.splitContainerControl2);
            this.Controls.Add(this.UCQuery);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PrintMainForm";
            this.Text = "订单打印";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PrintMainForm_Load);
            this.Shown += new System.EventHandler(this.frmQualeNo_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQualeNo_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmQualeNo_FormClosed);
            this.SizeChanged += new System.EventHandler(this.frmQualeNo_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PrintMainForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdOrderList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdwList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdOrderDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdwDetail)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPrintLogList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvPrintLogList)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSummaryList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSummaryList)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSecondarysortingList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSecondarysortingList)).EndInit();
            this.xtraTabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPrintOrderBoxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvPrintOrderBoxList)).EndInit();
            this.xtraTabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.addressMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressView2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barBtnSelect1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem btnRemarkPrint;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem btnTempOrderId;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem btnOutPrint;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem17;
        private DevExpress.XtraBars.BarButtonItem btnSortingListSet;
        private DevExpress.XtraBars.BarButtonItem barBtnTemplateSettings;
        private DevExpress.XtraBars.BarButtonItem barBtnIntoSingleNumber1;
        private DevExpress.XtraBars.BarEditItem barEditItemPrintType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox3;
        private DevExpress.XtraBars.BarButtonItem btnThremalPrint;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 导出成ExcelToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 隐藏图标ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 隐藏文字ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 只显示工具栏文字ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 订单打印手工升级ToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.MemoEdit txtBuyers;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.MemoEdit txtCustomers;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraGrid.GridControl grdOrderDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView grdwDetail;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtBuyerId;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.MemoEdit txtMemoHis;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.MemoEdit txtMemoNew;
        private DevExpress.XtraEditors.SimpleButton btnSaveMemo;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl grdPrintLogList;
        private DevExpress.XtraGrid.Views.Grid.GridView grvPrintLogList;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraGrid.GridControl grdSummaryList;
        private DevExpress.XtraGrid.Views.Grid.GridView grvSummaryList;
        private System.Windows.Forms.Panel panelSummary;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.LabelControl lblSummarySheet;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraGrid.GridControl grdSecondarysortingList;
        private DevExpress.XtraGrid.Views.Grid.GridView grvSecondarysortingList;
        private System.Windows.Forms.Panel panelSecondarySorting;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl lblSecondarySorting;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private DevExpress.XtraGrid.GridControl grdPrintOrderBoxList;
        private DevExpress.XtraGrid.Views.Grid.GridView grvPrintOrderBoxList;
        private System.Windows.Forms.Panel panelBox;
        private DevExpress.XtraEditors.SimpleButton btnBoxPrint;
        private DevExpress.XtraEditors.SimpleButton btnCarSet;
        private DevExpress.XtraEditors.LabelControl lblMsg;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraGrid.GridControl addressMaster;
        private DevExpress.XtraGrid.Views.Grid.GridView addressView;
        private System.Windows.Forms.Panel panelAddress1;
        private System.Windows.Forms.Button button1;
        private DevExpress.XtraEditors.LabelControl addressSumLab;
        private DevExpress.XtraGrid.GridControl addressMinor;
        private DevExpress.XtraGrid.Views.Grid.GridView addressView2;
        private System.Windows.Forms.Panel panelAddress2;
        private System.Windows.Forms.Button button2;
        private DevExpress.XtraEditors.LabelControl addressSumlab2;
        private System.Windows.Forms.Timer timer2;
    }
}
