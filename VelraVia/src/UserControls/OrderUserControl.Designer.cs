namespace VelraVia.UserControls
{
    partial class OrderUserControl
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderUserControl));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip20 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip22 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip23 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip24 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem24 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip25 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip26 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem26 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip28 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem28 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip29 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip30 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem30 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip31 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip32 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem32 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip33 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip34 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip35 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem34 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip36 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip37 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem36 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip38 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip39 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem38 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip40 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem39 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip41 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem40 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip42 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl3 = new System.Windows.Forms.SplitContainer();
            this.gc_orderList = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.选择toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全选toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.确认ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.反确认ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自动确认ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.财审确认ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.反财审确认ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.合并ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自动合并ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.拆分ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.加产品ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量加产品ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量改ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.更换产品ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导入csvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.缺货单列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.颜色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.手动发货ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消发货ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量验货ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.货到付款到款ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量改快递ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.内部便签ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.挂起ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.解挂ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.到款ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量到款ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.反取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.汇总ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.发票ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出ExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出文本ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出HtmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制2toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gv_orderList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            this.其他备注groupBox = new System.Windows.Forms.GroupBox();
            this.memo_otherMark = new DevExpress.XtraEditors.MemoEdit();
            this.客服备注groupBox = new System.Windows.Forms.GroupBox();
            this.memo_customerService = new DevExpress.XtraEditors.MemoEdit();
            this.内部便签groupBox = new System.Windows.Forms.GroupBox();
            this.memo_innerMark = new DevExpress.XtraEditors.MemoEdit();
            this.买家留言groupBox = new System.Windows.Forms.GroupBox();
            this.memo_buyerLeaveMsg = new DevExpress.XtraEditors.MemoEdit();
            this.xtraTab_List = new DevExpress.XtraTab.XtraTabControl();
            this.订单明细xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl4 = new System.Windows.Forms.SplitContainer();
            this.gc_OrderDetail = new DevExpress.XtraGrid.GridControl();
            this.gv_OrderDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.picture_img = new DevExpress.XtraEditors.PictureEdit();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.套装明细xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_SuitDetail = new DevExpress.XtraGrid.GridControl();
            this.gv_SuitDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.参与的促销xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_Promotion = new DevExpress.XtraGrid.GridControl();
            this.gv_Promotion = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.合并拆分历史xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_MergeHistory = new DevExpress.XtraGrid.GridControl();
            this.gv_MergeHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.线上原始订单xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_OnlineOriginal = new DevExpress.XtraGrid.GridControl();
            this.gv_OnlineOriginal = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.操作记录xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_operationlog = new DevExpress.XtraGrid.GridControl();
            this.gv_operationlog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.日志xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_Log = new DevExpress.XtraGrid.GridControl();
            this.gv_Log = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControl15 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl16 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl14 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl13 = new DevExpress.XtraBars.BarDockControl();
            this.支付明细xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_PaymentDetail = new DevExpress.XtraGrid.GridControl();
            this.gv_PaymentDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.产品库位xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_ProStorage = new DevExpress.XtraGrid.GridControl();
            this.gv_ProStorage = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.汇总xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_Summary = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip();
            this.toolStripMenuItem导出 = new System.Windows.Forms.ToolStripMenuItem();
            this.gv_Summary = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.发票信息xtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gc_Invoice = new DevExpress.XtraGrid.GridControl();
            this.gv_Invoice = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControl19 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl20 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl18 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl17 = new DevExpress.XtraBars.BarDockControl();
            this.barManager_Business = new DevExpress.XtraBars.BarManager();
            this.bar_Business = new DevExpress.XtraBars.Bar();
            this.全选barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.确认barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.反确认barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.自动确认barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.财审确认barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.反财审barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.合并barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.自动合并barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.拆分barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.加产品barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.批量加产品barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.批量改barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.更换产品barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.批量删除barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.缺货单列表barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.颜色barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.手动发货barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.取消发货barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.批量验货barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.货到付款到款barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.批量改快递barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.复制barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.内部便签barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.挂起barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.解挂barButtonIte = new DevExpress.XtraBars.BarButtonItem();
            this.到款barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.批量到款barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.取消barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.反取消barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.汇总barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.发票barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.开票标记barButtonItem32 = new DevExpress.XtraBars.BarButtonItem();
            this.保存barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem34 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem35 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem36 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem37 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem38 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem39 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem40 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem41 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem42 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem43 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem44 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem45 = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl3 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl4 = new DevExpress.XtraGrid.GridControl();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage7 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl5 = new DevExpress.XtraGrid.GridControl();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControl9 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl10 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl11 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl12 = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabPage8 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl6 = new DevExpress.XtraGrid.GridControl();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage9 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl7 = new DevExpress.XtraGrid.GridControl();
            this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage10 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl8 = new DevExpress.XtraGrid.GridControl();
            this.gridView8 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage11 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl9 = new DevExpress.XtraGrid.GridControl();
            this.gridView9 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager_Detail = new DevExpress.XtraBars.BarManager();
            this.bar_Detail = new DevExpress.XtraBars.Bar();
            this.套装明细barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.订单明细删除barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.订单明细保存barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.订单明细刷新barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.全部订单明细barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.显示图片barEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barManager_Log = new DevExpress.XtraBars.BarManager();
            this.bar_Log = new DevExpress.XtraBars.Bar();
            this.查看全部日志barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager_Invoice = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.Invoice_Delete = new DevExpress.XtraBars.BarButtonItem();
            this.Invoice_Save = new DevExpress.XtraBars.BarButtonItem();
            this.Invoice_Refresh = new DevExpress.XtraBars.BarButtonItem();
            this.toolStripMenuItem35 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem36 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem37 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            this.splitContainerControl3.Panel1.SuspendLayout();
            this.splitContainerControl3.Panel2.SuspendLayout();
            this.splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_orderList)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orderList)).BeginInit();
            this.其他备注groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_otherMark.Properties)).BeginInit();
            this.客服备注groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_customerService.Properties)).BeginInit();
            this.内部便签groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_innerMark.Properties)).BeginInit();
            this.买家留言groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_buyerLeaveMsg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTab_List)).BeginInit();
            this.xtraTab_List.SuspendLayout();
            this.订单明细xtraTabPage.SuspendLayout();
            this.splitContainerControl4.Panel1.SuspendLayout();
            this.splitContainerControl4.Panel2.SuspendLayout();
            this.splitContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_OrderDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_OrderDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture_img.Properties)).BeginInit();
            this.套装明细xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_SuitDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_SuitDetail)).BeginInit();
            this.参与的促销xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_Promotion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Promotion)).BeginInit();
            this.合并拆分历史xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_MergeHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_MergeHistory)).BeginInit();
            this.线上原始订单xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_OnlineOriginal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_OnlineOriginal)).BeginInit();
            this.操作记录xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_operationlog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_operationlog)).BeginInit();
            this.日志xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_Log)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Log)).BeginInit();
            this.支付明细xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_PaymentDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_PaymentDetail)).BeginInit();
            this.产品库位xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_ProStorage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_ProStorage)).BeginInit();
            this.汇总xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_Summary)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Summary)).BeginInit();
            this.发票信息xtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_Invoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Invoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Business)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            this.xtraTabPage6.SuspendLayout();
            this.xtraTabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            this.xtraTabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            this.xtraTabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            this.xtraTabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
            this.xtraTabPage11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Detail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Log)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Invoice)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlLeft);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlRight);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlBottom);
            this.splitContainerControl1.Panel1.Controls.Add(this.barDockControlTop);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1004, 428);
            this.splitContainerControl1.SplitterPosition = 33;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            this.splitContainerControl1.Resize += new System.EventHandler(this.splitContainerControl1_Resize);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 28);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 5);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1004, 28);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 5);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 33);
            this.barDockControlBottom.Size = new System.Drawing.Size(1004, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1004, 28);
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.Controls.Add(this.splitContainerControl3);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.xtraTab_List);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1004, 390);
            this.splitContainerControl2.SplitterPosition = 250;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Name = "splitContainerControl3";
            // 
            // splitContainerControl3.Panel1
            // 
            this.splitContainerControl3.Panel1.Controls.Add(this.gc_orderList);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            // 
            // splitContainerControl3.Panel2
            // 
            this.splitContainerControl3.Panel2.AutoScroll = true;
            this.splitContainerControl3.Panel2.Controls.Add(this.其他备注groupBox);
            this.splitContainerControl3.Panel2.Controls.Add(this.客服备注groupBox);
            this.splitContainerControl3.Panel2.Controls.Add(this.内部便签groupBox);
            this.splitContainerControl3.Panel2.Controls.Add(this.买家留言groupBox);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(1004, 250);
            this.splitContainerControl3.SplitterDistance = 713;
            this.splitContainerControl3.TabIndex = 3;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // gc_orderList
            // 
            this.gc_orderList.ContextMenuStrip = this.contextMenuStrip1;
            this.gc_orderList.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.gc_orderList.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gc_orderList.Location = new System.Drawing.Point(0, 0);
            this.gc_orderList.MainView = this.gv_orderList;
            this.gc_orderList.Name = "gc_orderList";
            this.gc_orderList.Size = new System.Drawing.Size(713, 250);
            this.gc_orderList.TabIndex = 0;
            this.gc_orderList.ToolTipController = this.toolTipController1;
            this.gc_orderList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_orderList});
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.选择toolStripMenuItem,
            this.全选toolStripMenuItem,
            this.确认ToolStripMenuItem,
            this.反确认ToolStripMenuItem,
            this.自动确认ToolStripMenuItem,
            this.财审确认ToolStripMenuItem,
            this.反财审确认ToolStripMenuItem,
            this.合并ToolStripMenuItem,
            this.自动合并ToolStripMenuItem,
            this.拆分ToolStripMenuItem,
            this.加产品ToolStripMenuItem,
            this.批量加产品ToolStripMenuItem,
            this.批量改ToolStripMenuItem,
            this.更换产品ToolStripMenuItem,
            this.批量删除ToolStripMenuItem,
            this.导入csvToolStripMenuItem,
            this.缺货单列表ToolStripMenuItem,
            this.颜色ToolStripMenuItem,
            this.手动发货ToolStripMenuItem,
            this.取消发货ToolStripMenuItem,
            this.批量验货ToolStripMenuItem,
            this.货到付款到款ToolStripMenuItem,
            this.批量改快递ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.内部便签ToolStripMenuItem,
            this.挂起ToolStripMenuItem,
            this.解挂ToolStripMenuItem,
            this.到款ToolStripMenuItem,
            this.批量到款ToolStripMenuItem,
            this.取消ToolStripMenuItem,
            this.反取消ToolStripMenuItem,
            this.汇总ToolStripMenuItem,
            this.发票ToolStripMenuItem,
            this.导出ToolStripMenuItem,
            this.复制2toolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(149, 796);
            // 
            // 选择toolStripMenuItem
            // 
            this.选择toolStripMenuItem.Name = "选择toolStripMenuItem";
            this.选择toolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.选择toolStripMenuItem.Text = "选择";
            this.选择toolStripMenuItem.Click += new System.EventHandler(this.选择toolStripMenuItem_Click);
            // 
            // 全选toolStripMenuItem
            // 
            this.全选toolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("全选toolStripMenuItem.Image")));
            this.全选toolStripMenuItem.Name = "全选toolStripMenuItem";
            this.全选toolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.全选toolStripMenuItem.Text = "全选";
            this.全选toolStripMenuItem.Click += new System.EventHandler(this.全选toolStripMenuItem_Click);
            // 
            // 确认ToolStripMenuItem
            // 
            this.确认ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("确认ToolStripMenuItem.Image")));
            this.确认ToolStripMenuItem.Name = "确认ToolStripMenuItem";
            this.确认ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.确认ToolStripMenuItem.Text = "确认";
            this.确认ToolStripMenuItem.Click += new System.EventHandler(this.确认ToolStripMenuItem_Click);
            // 
            // 反确认ToolStripMenuItem
            // 
            this.反确认ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("反确认ToolStripMenuItem.Image")));
            this.反确认ToolStripMenuItem.Name = "反确认ToolStripMenuItem";
            this.反确认ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.反确认ToolStripMenuItem.Text = "反确认";
            this.反确认ToolStripMenuItem.Click += new System.EventHandler(this.反确认ToolStripMenuItem_Click);
            // 
            // 自动确认ToolStripMenuItem
            // 
            this.自动确认ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("自动确认ToolStripMenuItem.Image")));
            this.自动确认ToolStripMenuItem.Name = "自动确认ToolStripMenuItem";
            this.自动确认ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.自动确认ToolStripMenuItem.Text = "自动确认";
            this.自动确认ToolStripMenuItem.Click += new System.EventHandler(this.自动确认ToolStripMenuItem_Click);
            // 
            // 财审确认ToolStripMenuItem
            // 
            this.财审确认ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("财审确认ToolStripMenuItem.Image")));
            this.财审确认ToolStripMenuItem.Name = "财审确认ToolStripMenuItem";
            this.财审确认ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.财审确认ToolStripMenuItem.Text = "财审确认";
            this.财审确认ToolStripMenuItem.Click += new System.EventHandler(this.财审确认ToolStripMenuItem_Click);
            // 
            // 反财审确认ToolStripMenuItem
            // 
            this.反财审确认ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("反财审确认ToolStripMenuItem.Image")));
            this.反财审确认ToolStripMenuItem.Name = "反财审确认ToolStripMenuItem";
            this.反财审确认ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.反财审确认ToolStripMenuItem.Text = "反财审";
            this.反财审确认ToolStripMenuItem.Click += new System.EventHandler(this.反财审确认ToolStripMenuItem_Click);
            // 
            // 合并ToolStripMenuItem
            // 
            this.合并ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("合并ToolStripMenuItem.Image")));
            this.合并ToolStripMenuItem.Name = "合并ToolStripMenuItem";
            this.合并ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.合并ToolStripMenuItem.Text = "合并";
            this.合并ToolStripMenuItem.Click += new System.EventHandler(this.合并ToolStripMenuItem_Click);
            // 
            // 自动合并ToolStripMenuItem
            // 
            this.自动合并ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("自动合并ToolStripMenuItem.Image")));
            this.自动合并ToolStripMenuItem.Name = "自动合并ToolStripMenuItem";
            this.自动合并ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.自动合并ToolStripMenuItem.Text = "自动合并";
            this.自动合并ToolStripMenuItem.Click += new System.EventHandler(this.自动合并ToolStripMenuItem_Click);
            // 
            // 拆分ToolStripMenuItem
            // 
            this.拆分ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("拆分ToolStripMenuItem.Image")));
            this.拆分ToolStripMenuItem.Name = "拆分ToolStripMenuItem";
            this.拆分ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.拆分ToolStripMenuItem.Text = "拆分";
            this.拆分ToolStripMenuItem.Click += new System.EventHandler(this.拆分ToolStripMenuItem_Click);
            // 
            // 加产品ToolStripMenuItem
            // 
            this.加产品ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("加产品ToolStripMenuItem.Image")));
            this.加产品ToolStripMenuItem.Name = "加产品ToolStripMenuItem";
            this.加产品ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.加产品ToolStripMenuItem.Text = "加产品";
            this.加产品ToolStripMenuItem.Click += new System.EventHandler(this.加产品ToolStripMenuItem_Click);
            // 
            // 批量加产品ToolStripMenuItem
            // 
            this.批量加产品ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("批量加产品ToolStripMenuItem.Image")));
            this.批量加产品ToolStripMenuItem.Name = "批量加产品ToolStripMenuItem";
            this.批量加产品ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.批量加产品ToolStripMenuItem.Text = "批量加产品";
            this.批量加产品ToolStripMenuItem.Click += new System.EventHandler(this.批量加产品ToolStripMenuItem_Click);
            // 
            // 批量改ToolStripMenuItem
            // 
            this.批量改ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("批量改ToolStripMenuItem.Image")));
            this.批量改ToolStripMenuItem.Name = "批量改ToolStripMenuItem";
            this.批量改ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.批量改ToolStripMenuItem.Text = "批量改";
            this.批量改ToolStripMenuItem.Click += new System.EventHandler(this.批量改ToolStripMenuItem_Click);
            // 
            // 更换产品ToolStripMenuItem
            // 
            this.更换产品ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("更换产品ToolStripMenuItem.Image")));
            this.更换产品ToolStripMenuItem.Name = "更换产品ToolStripMenuItem";
            this.更换产品ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.更换产品ToolStripMenuItem.Text = "更换产品";
            this.更换产品ToolStripMenuItem.Click += new System.EventHandler(this.更换产品ToolStripMenuItem_Click);
            // 
            // 批量删除ToolStripMenuItem
            // 
            this.批量删除ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("批量删除ToolStripMenuItem.Image")));
            this.批量删除ToolStripMenuItem.Name = "批量删除ToolStripMenuItem";
            this.批量删除ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.批量删除ToolStripMenuItem.Text = "批量删除";
            this.批量删除ToolStripMenuItem.Click += new System.EventHandler(this.批量删除ToolStripMenuItem_Click);
            // 
            // 导入csvToolStripMenuItem
            // 
            this.导入csvToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("导入csvToolStripMenuItem.Image")));
            this.导入csvToolStripMenuItem.Name = "导入csvToolStripMenuItem";
            this.导入csvToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.导入csvToolStripMenuItem.Text = "导入csv";
            this.导入csvToolStripMenuItem.Click += new System.EventHandler(this.导入csvToolStripMenuItem_Click);
            // 
            // 缺货单列表ToolStripMenuItem
            // 
            this.缺货单列表ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("缺货单列表ToolStripMenuItem.Image")));
            this.缺货单列表ToolStripMenuItem.Name = "缺货单列表ToolStripMenuItem";
            this.缺货单列表ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.缺货单列表ToolStripMenuItem.Text = "缺货单列表";
            this.缺货单列表ToolStripMenuItem.Click += new System.EventHandler(this.缺货单列表ToolStripMenuItem_Click);
            // 
            // 颜色ToolStripMenuItem
            // 
            this.颜色ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("颜色ToolStripMenuItem.Image")));
            this.颜色ToolStripMenuItem.Name = "颜色ToolStripMenuItem";
            this.颜色ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.颜色ToolStripMenuItem.Text = "颜色";
            this.颜色ToolStripMenuItem.Click += new System.EventHandler(this.颜色ToolStripMenuItem_Click);
            // 
            // 手动发货ToolStripMenuItem
            // 
            this.手动发货ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("手动发货ToolStripMenuItem.Image")));
            this.手动发货ToolStripMenuItem.Name = "手动发货ToolStripMenuItem";
            this.手动发货ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.手动发货ToolStripMenuItem.Text = "手动发货";
            this.手动发货ToolStripMenuItem.Click += new System.EventHandler(this.手动发货ToolStripMenuItem_Click);
            // 
            // 取消发货ToolStripMenuItem
            // 
            this.取消发货ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("取消发货ToolStripMenuItem.Image")));
            this.取消发货ToolStripMenuItem.Name = "取消发货ToolStripMenuItem";
            this.取消发货ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.取消发货ToolStripMenuItem.Text = "取消发货";
            this.取消发货ToolStripMenuItem.Click += new System.EventHandler(this.取消发货ToolStripMenuItem_Click);
            // 
            // 批量验货ToolStripMenuItem
            // 
            this.批量验货ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("批量验货ToolStripMenuItem.Image")));
            this.批量验货ToolStripMenuItem.Name = "批量验货ToolStripMenuItem";
            this.批量验货ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.批量验货ToolStripMenuItem.Text = "批量验货";
            this.批量验货ToolStripMenuItem.Click += new System.EventHandler(this.批量验货ToolStripMenuItem_Click);
            // 
            // 货到付款到款ToolStripMenuItem
            // 
            this.货到付款到款ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("货到付款到款ToolStripMenuItem.Image")));
            this.货到付款到款ToolStripMenuItem.Name = "货到付款到款ToolStripMenuItem";
            this.货到付款到款ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.货到付款到款ToolStripMenuItem.Text = "货到付款到款";
            this.货到付款到款ToolStripMenuItem.Click += new System.EventHandler(this.货到付款到款ToolStripMenuItem_Click);
            // 
            // 批量改快递ToolStripMenuItem
            // 
            this.批量改快递ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("批量改快递ToolStripMenuItem.Image")));
            this.批量改快递ToolStripMenuItem.Name = "批量改快递ToolStripMenuItem";
            this.批量改快递ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.批量改快递ToolStripMenuItem.Text = "批量改快递";
            this.批量改快递ToolStripMenuItem.Click += new System.EventHandler(this.批量改快递ToolStripMenuItem_Click);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("复制ToolStripMenuItem.Image")));
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 内部便签ToolStripMenuItem
            // 
            this.内部便签ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("内部便签ToolStripMenuItem.Image")));
            this.内部便签ToolStripMenuItem.Name = "内部便签ToolStripMenuItem";
            this.内部便签ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.内部便签ToolStripMenuItem.Text = "内部便签";
            this.内部便签ToolStripMenuItem.Click += new System.EventHandler(this.内部便签ToolStripMenuItem_Click);
            // 
            // 挂起ToolStripMenuItem
            // 
            this.挂起ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("挂起ToolStripMenuItem.Image")));
            this.挂起ToolStripMenuItem.Name = "挂起ToolStripMenuItem";
            this.挂起ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.挂起ToolStripMenuItem.Text = "挂起";
            this.挂起ToolStripMenuItem.Click += new System.EventHandler(this.挂起ToolStripMenuItem_Click);
            // 
            // 解挂ToolStripMenuItem
            // 
            this.解挂ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("解挂ToolStripMenuItem.Image")));
            this.解挂ToolStripMenuItem.Name = "解挂ToolStripMenuItem";
            this.解挂ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.解挂ToolStripMenuItem.Text = "解挂";
            this.解挂ToolStripMenuItem.Click += new System.EventHandler(this.解挂ToolStripMenuItem_Click);
            // 
            // 到款ToolStripMenuItem
            // 
            this.到款ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("到款ToolStripMenuItem.Image")));
            this.到款ToolStripMenuItem.Name = "到款ToolStripMenuItem";
            this.到款ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.到款ToolStripMenuItem.Text = "到款";
            this.到款ToolStripMenuItem.Click += new System.EventHandler(this.到款ToolStripMenuItem_Click);
            // 
            // 批量到款ToolStripMenuItem
            // 
            this.批量到款ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("批量到款ToolStripMenuItem.Image")));
            this.批量到款ToolStripMenuItem.Name = "批量到款ToolStripMenuItem";
            this.批量到款ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.批量到款ToolStripMenuItem.Text = "批量到款";
            this.批量到款ToolStripMenuItem.Click += new System.EventHandler(this.批量到款ToolStripMenuItem_Click);
            // 
            // 取消ToolStripMenuItem
            // 
            this.取消ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("取消ToolStripMenuItem.Image")));
            this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
            this.取消ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.取消ToolStripMenuItem.Text = "取消";
            this.取消ToolStripMenuItem.Click += new System.EventHandler(this.取消ToolStripMenuItem_Click);
            // 
            // 反取消ToolStripMenuItem
            // 
            this.反取消ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("反取消ToolStripMenuItem.Image")));
            this.反取消ToolStripMenuItem.Name = "反取消ToolStripMenuItem";
            this.反取消ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.反取消ToolStripMenuItem.Text = "反取消";
            this.反取消ToolStripMenuItem.Click += new System.EventHandler(this.反取消ToolStripMenuItem_Click);
            // 
            // 汇总ToolStripMenuItem
            // 
            this.汇总ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("汇总ToolStripMenuItem.Image")));
            this.汇总ToolStripMenuItem.Name = "汇总ToolStripMenuItem";
            this.汇总ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.汇总ToolStripMenuItem.Text = "汇总";
            this.汇总ToolStripMenuItem.Click += new System.EventHandler(this.汇总ToolStripMenuItem_Click);
            // 
            // 发票ToolStripMenuItem
            // 
            this.发票ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("发票ToolStripMenuItem.Image")));
            this.发票ToolStripMenuItem.Name = "发票ToolStripMenuItem";
            this.发票ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.发票ToolStripMenuItem.Text = "发票";
            this.发票ToolStripMenuItem.Click += new System.EventHandler(this.发票ToolStripMenuItem_Click);
            // 
            // 导出ToolStripMenuItem
            // 
            this.导出ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出ExcelToolStripMenuItem,
            this.导出文本ToolStripMenuItem,
            this.导出HtmlToolStripMenuItem});
            this.导出ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("导出ToolStripMenuItem.Image")));
            this.导出ToolStripMenuItem.Name = "导出ToolStripMenuItem";
            this.导出ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.导出ToolStripMenuItem.Text = "导出";
            // 
            // 导出ExcelToolStripMenuItem
            // 
            this.导出ExcelToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("导出ExcelToolStripMenuItem.Image")));
            this.导出ExcelToolStripMenuItem.Name = "导出ExcelToolStripMenuItem";
            this.导出ExcelToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.导出ExcelToolStripMenuItem.Text = "导出Excel";
            this.导出ExcelToolStripMenuItem.Click += new System.EventHandler(this.导出ExcelToolStripMenuItem_Click);
            // 
            // 导出文本ToolStripMenuItem
            // 
            this.导出文本ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("导出文本ToolStripMenuItem.Image")));
            this.导出文本ToolStripMenuItem.Name = "导出文本ToolStripMenuItem";
            this.导出文本ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.导出文本ToolStripMenuItem.Text = "导出文本";
            this.导出文本ToolStripMenuItem.Click += new System.EventHandler(this.导出文本ToolStripMenuItem_Click);
            // 
            // 导出HtmlToolStripMenuItem
            // 
            this.导出HtmlToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("导出HtmlToolStripMenuItem.Image")));
            this.导出HtmlToolStripMenuItem.Name = "导出HtmlToolStripMenuItem";
            this.导出HtmlToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.导出HtmlToolStripMenuItem.Text = "导出Html";
            this.导出HtmlToolStripMenuItem.Click += new System.EventHandler(this.导出HtmlToolStripMenuItem_Click);
            // 
            // 复制2toolStripMenuItem
            // 
            this.复制2toolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("复制2toolStripMenuItem.Image")));
            this.复制2toolStripMenuItem.Name = "复制2toolStripMenuItem";
            this.复制2toolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.复制2toolStripMenuItem.Text = "[复制]";
            this.复制2toolStripMenuItem.Click += new System.EventHandler(this.复制2toolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("帮助ToolStripMenuItem.Image")));
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.帮助ToolStripMenuItem.Text = "帮助";
            this.帮助ToolStripMenuItem.Click += new System.EventHandler(this.帮助ToolStripMenuItem_Click);
            // 
            // gv_orderList
            // 
            this.gv_orderList.GridControl = this.gc_orderList;
            this.gv_orderList.IndicatorWidth = 50;
            this.gv_orderList.Name = "gv_orderList";
            this.gv_orderList.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            this.gv_orderList.OptionsCustomization.AllowRowSizing = true;
            this.gv_orderList.OptionsMenu.EnableGroupPanelMenu = false;
            this.gv_orderList.OptionsSelection.InvertSelection = true;
            this.gv_orderList.OptionsSelection.MultiSelect = true;
            this.gv_orderList.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_orderList.OptionsView.ColumnAutoWidth = false;
            this.gv_orderList.OptionsView.RowAutoHeight = true;
            this.gv_orderList.OptionsView.ShowGroupPanel = false;
            this.gv_orderList.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gv_orderList_RowCellClick);
            this.gv_orderList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_orderList_CustomDrawRowIndicator);
            this.gv_orderList.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gv_orderList_CustomDrawCell);
            this.gv_orderList.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_orderList_ColumnWidthChanged);
            this.gv_orderList.ColumnPositionChanged += new System.EventHandler(this.gv_orderList_ColumnPositionChanged);
            this.gv_orderList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gv_orderList_FocusedRowChanged);
            this.gv_orderList.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gv_orderList_CellValueChanged);
            this.gv_orderList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gv_orderList_KeyDown);
            this.gv_orderList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gv_orderList_KeyUp);
            this.gv_orderList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gv_orderList_KeyPress);
            this.gv_orderList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gv_orderList_MouseUp);
            this.gv_orderList.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gv_orderList_ValidatingEditor);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // 其他备注groupBox
            // 
            this.其他备注groupBox.Controls.Add(this.memo_otherMark);
            this.其他备注groupBox.Location = new System.Drawing.Point(192, 113);
            this.其他备注groupBox.Name = "其他备注groupBox";
            this.其他备注groupBox.Size = new System.Drawing.Size(174, 119);
            this.其他备注groupBox.TabIndex = 3;
            this.其他备注groupBox.TabStop = false;
            this.其他备注groupBox.Text = "其他备注";
            // 
            // memo_otherMark
            // 
            this.memo_otherMark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memo_otherMark.Location = new System.Drawing.Point(3, 17);
            this.memo_otherMark.Name = "memo_otherMark";
            this.memo_otherMark.Size = new System.Drawing.Size(168, 99);
            this.memo_otherMark.TabIndex = 0;
            this.memo_otherMark.Enter += new System.EventHandler(this.memo_otherMark_Enter);
            this.memo_otherMark.Leave += new System.EventHandler(this.memo_otherMark_Leave);
            // 
            // 客服备注groupBox
            // 
            this.客服备注groupBox.Controls.Add(this.memo_customerService);
            this.客服备注groupBox.Location = new System.Drawing.Point(2, 113);
            this.客服备注groupBox.Name = "客服备注groupBox";
            this.客服备注groupBox.Size = new System.Drawing.Size(181, 119);
            this.客服备注groupBox.TabIndex = 2;
            this.客服备注groupBox.TabStop = false;
            this.客服备注groupBox.Text = "客服备注";
            // 
            // memo_customerService
            // 
            this.memo_customerService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memo_customerService.Location = new System.Drawing.Point(3, 17);
            this.memo_customerService.Name = "memo_customerService";
            this.memo_customerService.Size = new System.Drawing.Size(175, 99);
            this.memo_customerService.TabIndex = 0;
            this.memo_customerService.Enter += new System.EventHandler(this.memo_customerService_Enter);
            this.memo_customerService.Leave += new System.EventHandler(this.memo_customerService_Leave);
            // 
            // 内部便签groupBox
            // 
            this.内部便签groupBox.Controls.Add(this.memo_innerMark);
            this.内部便签groupBox.Location = new System.Drawing.Point(192, 4);
            this.内部便签groupBox.Name = "内部便签groupBox";
            this.内部便签groupBox.Size = new System.Drawing.Size(177, 103);
            this.内部便签groupBox.TabIndex = 1;
            this.内部便签groupBox.TabStop = false;
            this.内部便签groupBox.Text = "内部便签";
            // 
            // memo_innerMark
            // 
            this.memo_innerMark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memo_innerMark.Location = new System.Drawing.Point(3, 17);
            this.memo_innerMark.Name = "memo_innerMark";
            this.memo_innerMark.Size = new System.Drawing.Size(171, 83);
            this.memo_innerMark.TabIndex = 0;
            this.memo_innerMark.Enter += new System.EventHandler(this.memo_innerMark_Enter);
            this.memo_innerMark.Leave += new System.EventHandler(this.memo_innerMark_Leave);
            // 
            // 买家留言groupBox
            // 
            this.买家留言groupBox.Controls.Add(this.memo_buyerLeaveMsg);
            this.买家留言groupBox.Location = new System.Drawing.Point(2, 4);
            this.买家留言groupBox.Name = "买家留言groupBox";
            this.买家留言groupBox.Size = new System.Drawing.Size(181, 103);
            this.买家留言groupBox.TabIndex = 0;
            this.买家留言groupBox.TabStop = false;
            this.买家留言groupBox.Text = "买家留言";
            // 
            // memo_buyerLeaveMsg
            // 
            this.memo_buyerLeaveMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memo_buyerLeaveMsg.Location = new System.Drawing.Point(3, 17);
            this.memo_buyerLeaveMsg.Name = "memo_buyerLeaveMsg";
            this.memo_buyerLeaveMsg.Properties.ReadOnly = true;
            this.memo_buyerLeaveMsg.Size = new System.Drawing.Size(175, 83);
            this.memo_buyerLeaveMsg.TabIndex = 0;
            // 
            // xtraTab_List
            // 
            this.xtraTab_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTab_List.Location = new System.Drawing.Point(0, 0);
            this.xtraTab_List.Name = "xtraTab_List";
            this.xtraTab_List.SelectedTabPage = this.订单明细xtraTabPage;
            this.xtraTab_List.Size = new System.Drawing.Size(1004, 135);
            this.xtraTab_List.TabIndex = 0;
            this.xtraTab_List.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.订单明细xtraTabPage,
            this.套装明细xtraTabPage,
            this.参与的促销xtraTabPage,
            this.合并拆分历史xtraTabPage,
            this.线上原始订单xtraTabPage,
            this.操作记录xtraTabPage,
            this.日志xtraTabPage,
            this.支付明细xtraTabPage,
            this.产品库位xtraTabPage,
            this.汇总xtraTabPage,
            this.发票信息xtraTabPage});
            this.xtraTab_List.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTab_List_SelectedPageChanged);
            // 
            // 订单明细xtraTabPage
            // 
            this.订单明细xtraTabPage.Controls.Add(this.splitContainerControl4);
            this.订单明细xtraTabPage.Controls.Add(this.barDockControl3);
            this.订单明细xtraTabPage.Controls.Add(this.barDockControl4);
            this.订单明细xtraTabPage.Controls.Add(this.barDockControl2);
            this.订单明细xtraTabPage.Controls.Add(this.barDockControl1);
            this.订单明细xtraTabPage.Name = "订单明细xtraTabPage";
            this.订单明细xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.订单明细xtraTabPage.Text = "订单明细";
            // 
            // splitContainerControl4
            // 
            this.splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl4.Location = new System.Drawing.Point(0, 31);
            this.splitContainerControl4.Name = "splitContainerControl4";
            // 
            // splitContainerControl4.Panel1
            // 
            this.splitContainerControl4.Panel1.Controls.Add(this.gc_OrderDetail);
            this.splitContainerControl4.Panel1.Text = "Panel1";
            this.splitContainerControl4.Panel1MinSize = 0;
            // 
            // splitContainerControl4.Panel2
            // 
            this.splitContainerControl4.Panel2.Controls.Add(this.picture_img);
            this.splitContainerControl4.Panel2.Text = "Panel2";
            this.splitContainerControl4.Panel2MinSize = 0;
            this.splitContainerControl4.Size = new System.Drawing.Size(998, 77);
            this.splitContainerControl4.SplitterDistance = 713;
            this.splitContainerControl4.TabIndex = 10;
            this.splitContainerControl4.Text = "splitContainerControl4";
            // 
            // gc_OrderDetail
            // 
            this.gc_OrderDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_OrderDetail.Location = new System.Drawing.Point(0, 0);
            this.gc_OrderDetail.MainView = this.gv_OrderDetail;
            this.gc_OrderDetail.Name = "gc_OrderDetail";
            this.gc_OrderDetail.Size = new System.Drawing.Size(713, 77);
            this.gc_OrderDetail.TabIndex = 7;
            this.gc_OrderDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_OrderDetail});
            // 
            // gv_OrderDetail
            // 
            this.gv_OrderDetail.GridControl = this.gc_OrderDetail;
            this.gv_OrderDetail.IndicatorWidth = 50;
            this.gv_OrderDetail.Name = "gv_OrderDetail";
            this.gv_OrderDetail.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            this.gv_OrderDetail.OptionsSelection.InvertSelection = true;
            this.gv_OrderDetail.OptionsSelection.MultiSelect = true;
            this.gv_OrderDetail.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_OrderDetail.OptionsView.ColumnAutoWidth = false;
            this.gv_OrderDetail.OptionsView.ShowGroupPanel = false;
            this.gv_OrderDetail.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gv_OrderDetail_RowCellClick);
            this.gv_OrderDetail.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_OrderDetail_CustomDrawRowIndicator);
            this.gv_OrderDetail.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gv_OrderDetail_CustomDrawCell);
            this.gv_OrderDetail.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gv_OrderDetail_RowCellStyle);
            this.gv_OrderDetail.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_OrderDetail_ColumnWidthChanged);
            this.gv_OrderDetail.ColumnPositionChanged += new System.EventHandler(this.gv_OrderDetail_ColumnPositionChanged);
            this.gv_OrderDetail.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gv_OrderDetail_FocusedRowChanged);
            this.gv_OrderDetail.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gv_OrderDetail_CellValueChanged);
            this.gv_OrderDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gv_OrderDetail_KeyDown);
            this.gv_OrderDetail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gv_OrderDetail_KeyPress);
            this.gv_OrderDetail.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gv_OrderDetail_ValidatingEditor);
            // 
            // picture_img
            // 
            this.picture_img.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picture_img.Location = new System.Drawing.Point(0, 0);
            this.picture_img.Name = "picture_img";
            this.picture_img.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picture_img.Size = new System.Drawing.Size(281, 77);
            this.picture_img.TabIndex = 4;
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 31);
            this.barDockControl3.Size = new System.Drawing.Size(0, 77);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(998, 31);
            this.barDockControl4.Size = new System.Drawing.Size(0, 77);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 108);
            this.barDockControl2.Size = new System.Drawing.Size(998, 0);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(998, 31);
            // 
            // 套装明细xtraTabPage
            // 
            this.套装明细xtraTabPage.Controls.Add(this.gc_SuitDetail);
            this.套装明细xtraTabPage.Name = "套装明细xtraTabPage";
            this.套装明细xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.套装明细xtraTabPage.Text = "套装明细";
            // 
            // gc_SuitDetail
            // 
            this.gc_SuitDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_SuitDetail.Location = new System.Drawing.Point(0, 0);
            this.gc_SuitDetail.MainView = this.gv_SuitDetail;
            this.gc_SuitDetail.Name = "gc_SuitDetail";
            this.gc_SuitDetail.Size = new System.Drawing.Size(998, 108);
            this.gc_SuitDetail.TabIndex = 3;
            this.gc_SuitDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_SuitDetail});
            // 
            // gv_SuitDetail
            // 
            this.gv_SuitDetail.GridControl = this.gc_SuitDetail;
            this.gv_SuitDetail.Name = "gv_SuitDetail";
            this.gv_SuitDetail.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_SuitDetail.OptionsBehavior.ReadOnly = true;
            this.gv_SuitDetail.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_SuitDetail.OptionsView.ColumnAutoWidth = false;
            this.gv_SuitDetail.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_SuitDetail.OptionsView.EnableAppearanceOddRow = true;
            this.gv_SuitDetail.OptionsView.ShowGroupPanel = false;
            this.gv_SuitDetail.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_SuitDetail_ColumnWidthChanged);
            this.gv_SuitDetail.ColumnPositionChanged += new System.EventHandler(this.gv_SuitDetail_ColumnPositionChanged);
            // 
            // 参与的促销xtraTabPage
            // 
            this.参与的促销xtraTabPage.Controls.Add(this.gc_Promotion);
            this.参与的促销xtraTabPage.Name = "参与的促销xtraTabPage";
            this.参与的促销xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.参与的促销xtraTabPage.Text = "参与的促销";
            // 
            // gc_Promotion
            // 
            this.gc_Promotion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_Promotion.Location = new System.Drawing.Point(0, 0);
            this.gc_Promotion.MainView = this.gv_Promotion;
            this.gc_Promotion.Name = "gc_Promotion";
            this.gc_Promotion.Size = new System.Drawing.Size(998, 108);
            this.gc_Promotion.TabIndex = 3;
            this.gc_Promotion.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_Promotion});
            // 
            // gv_Promotion
            // 
            this.gv_Promotion.GridControl = this.gc_Promotion;
            this.gv_Promotion.Name = "gv_Promotion";
            this.gv_Promotion.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_Promotion.OptionsBehavior.ReadOnly = true;
            this.gv_Promotion.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_Promotion.OptionsView.ColumnAutoWidth = false;
            this.gv_Promotion.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_Promotion.OptionsView.EnableAppearanceOddRow = true;
            this.gv_Promotion.OptionsView.ShowGroupPanel = false;
            this.gv_Promotion.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_Promotion_ColumnWidthChanged);
            this.gv_Promotion.ColumnPositionChanged += new System.EventHandler(this.gv_Promotion_ColumnPositionChanged);
            // 
            // 合并拆分历史xtraTabPage
            // 
            this.合并拆分历史xtraTabPage.Controls.Add(this.gc_MergeHistory);
            this.合并拆分历史xtraTabPage.Name = "合并拆分历史xtraTabPage";
            this.合并拆分历史xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.合并拆分历史xtraTabPage.Text = "合并拆分历史";
            // 
            // gc_MergeHistory
            // 
            this.gc_MergeHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_MergeHistory.Location = new System.Drawing.Point(0, 0);
            this.gc_MergeHistory.MainView = this.gv_MergeHistory;
            this.gc_MergeHistory.Name = "gc_MergeHistory";
            this.gc_MergeHistory.Size = new System.Drawing.Size(998, 108);
            this.gc_MergeHistory.TabIndex = 3;
            this.gc_MergeHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_MergeHistory});
            // 
            // gv_MergeHistory
            // 
            this.gv_MergeHistory.GridControl = this.gc_MergeHistory;
            this.gv_MergeHistory.Name = "gv_MergeHistory";
            this.gv_MergeHistory.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_MergeHistory.OptionsBehavior.ReadOnly = true;
            this.gv_MergeHistory.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_MergeHistory.OptionsView.ColumnAutoWidth = false;
            this.gv_MergeHistory.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_MergeHistory.OptionsView.EnableAppearanceOddRow = true;
            this.gv_MergeHistory.OptionsView.ShowGroupPanel = false;
            this.gv_MergeHistory.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_MergeHistory_ColumnWidthChanged);
            this.gv_MergeHistory.ColumnPositionChanged += new System.EventHandler(this.gv_MergeHistory_ColumnPositionChanged);
            // 
            // 线上原始订单xtraTabPage
            // 
            this.线上原始订单xtraTabPage.Controls.Add(this.gc_OnlineOriginal);
            this.线上原始订单xtraTabPage.Name = "线上原始订单xtraTabPage";
            this.线上原始订单xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.线上原始订单xtraTabPage.Text = "线上原始订单";
            // 
            // gc_OnlineOriginal
            // 
            this.gc_OnlineOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_OnlineOriginal.Location = new System.Drawing.Point(0, 0);
            this.gc_OnlineOriginal.MainView = this.gv_OnlineOriginal;
            this.gc_OnlineOriginal.Name = "gc_OnlineOriginal";
            this.gc_OnlineOriginal.Size = new System.Drawing.Size(998, 108);
            this.gc_OnlineOriginal.TabIndex = 3;
            this.gc_OnlineOriginal.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_OnlineOriginal});
            // 
            // gv_OnlineOriginal
            // 
            this.gv_OnlineOriginal.GridControl = this.gc_OnlineOriginal;
            this.gv_OnlineOriginal.Name = "gv_OnlineOriginal";
            this.gv_OnlineOriginal.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_OnlineOriginal.OptionsBehavior.ReadOnly = true;
            this.gv_OnlineOriginal.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_OnlineOriginal.OptionsView.ColumnAutoWidth = false;
            this.gv_OnlineOriginal.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_OnlineOriginal.OptionsView.EnableAppearanceOddRow = true;
            this.gv_OnlineOriginal.OptionsView.ShowGroupPanel = false;
            this.gv_OnlineOriginal.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_OnlineOriginal_ColumnWidthChanged);
            this.gv_OnlineOriginal.ColumnPositionChanged += new System.EventHandler(this.gv_OnlineOriginal_ColumnPositionChanged);
            // 
            // 操作记录xtraTabPage
            // 
            this.操作记录xtraTabPage.Controls.Add(this.gc_operationlog);
            this.操作记录xtraTabPage.Name = "操作记录xtraTabPage";
            this.操作记录xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.操作记录xtraTabPage.Text = "操作记录";
            // 
            // gc_operationlog
            // 
            this.gc_operationlog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_operationlog.Location = new System.Drawing.Point(0, 0);
            this.gc_operationlog.MainView = this.gv_operationlog;
            this.gc_operationlog.Name = "gc_operationlog";
            this.gc_operationlog.Size = new System.Drawing.Size(998, 108);
            this.gc_operationlog.TabIndex = 6;
            this.gc_operationlog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_operationlog});
            // 
            // gv_operationlog
            // 
            this.gv_operationlog.GridControl = this.gc_operationlog;
            this.gv_operationlog.Name = "gv_operationlog";
            this.gv_operationlog.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_operationlog.OptionsBehavior.ReadOnly = true;
            this.gv_operationlog.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_operationlog.OptionsView.ColumnAutoWidth = false;
            this.gv_operationlog.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_operationlog.OptionsView.EnableAppearanceOddRow = true;
            this.gv_operationlog.OptionsView.ShowGroupPanel = false;
            this.gv_operationlog.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_operationlog_ColumnWidthChanged);
            this.gv_operationlog.ColumnPositionChanged += new System.EventHandler(this.gv_operationlog_ColumnPositionChanged);
            // 
            // 日志xtraTabPage
            // 
            this.日志xtraTabPage.Controls.Add(this.gc_Log);
            this.日志xtraTabPage.Controls.Add(this.barDockControl15);
            this.日志xtraTabPage.Controls.Add(this.barDockControl16);
            this.日志xtraTabPage.Controls.Add(this.barDockControl14);
            this.日志xtraTabPage.Controls.Add(this.barDockControl13);
            this.日志xtraTabPage.Name = "日志xtraTabPage";
            this.日志xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.日志xtraTabPage.Text = "日志";
            // 
            // gc_Log
            // 
            this.gc_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_Log.Location = new System.Drawing.Point(0, 31);
            this.gc_Log.MainView = this.gv_Log;
            this.gc_Log.Name = "gc_Log";
            this.gc_Log.Size = new System.Drawing.Size(998, 77);
            this.gc_Log.TabIndex = 5;
            this.gc_Log.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_Log});
            // 
            // gv_Log
            // 
            this.gv_Log.GridControl = this.gc_Log;
            this.gv_Log.Name = "gv_Log";
            this.gv_Log.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_Log.OptionsBehavior.ReadOnly = true;
            this.gv_Log.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_Log.OptionsView.ColumnAutoWidth = false;
            this.gv_Log.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_Log.OptionsView.EnableAppearanceOddRow = true;
            this.gv_Log.OptionsView.ShowGroupPanel = false;
            this.gv_Log.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_Log_ColumnWidthChanged);
            this.gv_Log.ColumnPositionChanged += new System.EventHandler(this.gv_Log_ColumnPositionChanged);
            // 
            // barDockControl15
            // 
            this.barDockControl15.CausesValidation = false;
            this.barDockControl15.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl15.Location = new System.Drawing.Point(0, 31);
            this.barDockControl15.Size = new System.Drawing.Size(0, 77);
            // 
            // barDockControl16
            // 
            this.barDockControl16.CausesValidation = false;
            this.barDockControl16.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl16.Location = new System.Drawing.Point(998, 31);
            this.barDockControl16.Size = new System.Drawing.Size(0, 77);
            // 
            // barDockControl14
            // 
            this.barDockControl14.CausesValidation = false;
            this.barDockControl14.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl14.Location = new System.Drawing.Point(0, 108);
            this.barDockControl14.Size = new System.Drawing.Size(998, 0);
            // 
            // barDockControl13
            // 
            this.barDockControl13.CausesValidation = false;
            this.barDockControl13.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl13.Location = new System.Drawing.Point(0, 0);
            this.barDockControl13.Size = new System.Drawing.Size(998, 31);
            // 
            // 支付明细xtraTabPage
            // 
            this.支付明细xtraTabPage.Controls.Add(this.gc_PaymentDetail);
            this.支付明细xtraTabPage.Name = "支付明细xtraTabPage";
            this.支付明细xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.支付明细xtraTabPage.Text = "支付明细";
            // 
            // gc_PaymentDetail
            // 
            this.gc_PaymentDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_PaymentDetail.Location = new System.Drawing.Point(0, 0);
            this.gc_PaymentDetail.MainView = this.gv_PaymentDetail;
            this.gc_PaymentDetail.Name = "gc_PaymentDetail";
            this.gc_PaymentDetail.Size = new System.Drawing.Size(998, 108);
            this.gc_PaymentDetail.TabIndex = 3;
            this.gc_PaymentDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_PaymentDetail});
            // 
            // gv_PaymentDetail
            // 
            this.gv_PaymentDetail.GridControl = this.gc_PaymentDetail;
            this.gv_PaymentDetail.Name = "gv_PaymentDetail";
            this.gv_PaymentDetail.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_PaymentDetail.OptionsBehavior.ReadOnly = true;
            this.gv_PaymentDetail.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_PaymentDetail.OptionsView.ColumnAutoWidth = false;
            this.gv_PaymentDetail.OptionsView.EnableAppearanceEvenRow = true;
            this.gv_PaymentDetail.OptionsView.EnableAppearanceOddRow = true;
            this.gv_PaymentDetail.OptionsView.ShowGroupPanel = false;
            this.gv_PaymentDetail.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_PaymentDetail_ColumnWidthChanged);
            this.gv_PaymentDetail.ColumnPositionChanged += new System.EventHandler(this.gv_PaymentDetail_ColumnPositionChanged);
            // 
            // 产品库位xtraTabPage
            // 
            this.产品库位xtraTabPage.Controls.Add(this.gc_ProStorage);
            this.产品库位xtraTabPage.Name = "产品库位xtraTabPage";
            this.产品库位xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.产品库位xtraTabPage.Text = "产品库位";
            // 
            // gc_ProStorage
            // 
            this.gc_ProStorage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_ProStorage.Location = new System.Drawing.Point(0, 0);
            this.gc_ProStorage.MainView = this.gv_ProStorage;
            this.gc_ProStorage.Name = "gc_ProStorage";
            this.gc_ProStorage.Size = new System.Drawing.Size(998, 108);
            this.gc_ProStorage.TabIndex = 3;
            this.gc_ProStorage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_ProStorage});
            // 
            // gv_ProStorage
            // 
            this.gv_ProStorage.GridControl = this.gc_ProStorage;
            this.gv_ProStorage.Name = "gv_ProStorage";
            this.gv_ProStorage.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_ProStorage.OptionsBehavior.ReadOnly = true;
            this.gv_ProStorage.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_ProStorage.OptionsView.ColumnAutoWidth = false;
            this.gv_ProStorage.OptionsView.ShowGroupPanel = false;
            this.gv_ProStorage.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_ProStorage_ColumnWidthChanged);
            this.gv_ProStorage.ColumnPositionChanged += new System.EventHandler(this.gv_ProStorage_ColumnPositionChanged);
            // 
            // 汇总xtraTabPage
            // 
            this.汇总xtraTabPage.Controls.Add(this.gc_Summary);
            this.汇总xtraTabPage.Name = "汇总xtraTabPage";
            this.汇总xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.汇总xtraTabPage.Text = "汇总";
            // 
            // gc_Summary
            // 
            this.gc_Summary.ContextMenuStrip = this.contextMenuStrip2;
            this.gc_Summary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_Summary.Location = new System.Drawing.Point(0, 0);
            this.gc_Summary.MainView = this.gv_Summary;
            this.gc_Summary.Name = "gc_Summary";
            this.gc_Summary.Size = new System.Drawing.Size(998, 108);
            this.gc_Summary.TabIndex = 3;
            this.gc_Summary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_Summary});
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem导出});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(101, 26);
            // 
            // toolStripMenuItem导出
            // 
            this.toolStripMenuItem导出.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem导出.Image")));
            this.toolStripMenuItem导出.Name = "toolStripMenuItem导出";
            this.toolStripMenuItem导出.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem导出.Text = "导出";
            this.toolStripMenuItem导出.Click += new System.EventHandler(this.toolStripMenuItem导出_Click);
            // 
            // gv_Summary
            // 
            this.gv_Summary.GridControl = this.gc_Summary;
            this.gv_Summary.Name = "gv_Summary";
            this.gv_Summary.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_Summary.OptionsBehavior.ReadOnly = true;
            this.gv_Summary.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_Summary.OptionsView.ColumnAutoWidth = false;
            this.gv_Summary.OptionsView.ShowGroupPanel = false;
            this.gv_Summary.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_Summary_ColumnWidthChanged);
            this.gv_Summary.ColumnPositionChanged += new System.EventHandler(this.gv_Summary_ColumnPositionChanged);
            // 
            // 发票信息xtraTabPage
            // 
            this.发票信息xtraTabPage.Controls.Add(this.gc_Invoice);
            this.发票信息xtraTabPage.Controls.Add(this.barDockControl19);
            this.发票信息xtraTabPage.Controls.Add(this.barDockControl20);
            this.发票信息xtraTabPage.Controls.Add(this.barDockControl18);
            this.发票信息xtraTabPage.Controls.Add(this.barDockControl17);
            this.发票信息xtraTabPage.Name = "发票信息xtraTabPage";
            this.发票信息xtraTabPage.Size = new System.Drawing.Size(998, 108);
            this.发票信息xtraTabPage.Text = "发票信息";
            // 
            // gc_Invoice
            // 
            this.gc_Invoice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_Invoice.Location = new System.Drawing.Point(0, 31);
            this.gc_Invoice.MainView = this.gv_Invoice;
            this.gc_Invoice.Name = "gc_Invoice";
            this.gc_Invoice.Size = new System.Drawing.Size(998, 77);
            this.gc_Invoice.TabIndex = 2;
            this.gc_Invoice.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_Invoice});
            // 
            // gv_Invoice
            // 
            this.gv_Invoice.GridControl = this.gc_Invoice;
            this.gv_Invoice.Name = "gv_Invoice";
            this.gv_Invoice.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gv_Invoice.OptionsView.ColumnAutoWidth = false;
            this.gv_Invoice.OptionsView.ShowGroupPanel = false;
            this.gv_Invoice.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gv_Invoice_RowCellStyle);
            this.gv_Invoice.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_Invoice_ColumnWidthChanged);
            this.gv_Invoice.ColumnPositionChanged += new System.EventHandler(this.gv_Invoice_ColumnPositionChanged);
            // 
            // barDockControl19
            // 
            this.barDockControl19.CausesValidation = false;
            this.barDockControl19.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl19.Location = new System.Drawing.Point(0, 31);
            this.barDockControl19.Size = new System.Drawing.Size(0, 77);
            // 
            // barDockControl20
            // 
            this.barDockControl20.CausesValidation = false;
            this.barDockControl20.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl20.Location = new System.Drawing.Point(998, 31);
            this.barDockControl20.Size = new System.Drawing.Size(0, 77);
            // 
            // barDockControl18
            // 
            this.barDockControl18.CausesValidation = false;
            this.barDockControl18.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl18.Location = new System.Drawing.Point(0, 108);
            this.barDockControl18.Size = new System.Drawing.Size(998, 0);
            // 
            // barDockControl17
            // 
            this.barDockControl17.CausesValidation = false;
            this.barDockControl17.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl17.Location = new System.Drawing.Point(0, 0);
            this.barDockControl17.Size = new System.Drawing.Size(998, 31);
            // 
            // barManager_Business
            // 
            this.barManager_Business.AllowCustomization = false;
            this.barManager_Business.AllowQuickCustomization = false;
            this.barManager_Business.AllowShowToolbarsPopup = false;
            this.barManager_Business.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar_Business});
            this.barManager_Business.Controller = this.barAndDockingController1;
            this.barManager_Business.DockControls.Add(this.barDockControlTop);
            this.barManager_Business.DockControls.Add(this.barDockControlBottom);
            this.barManager_Business.DockControls.Add(this.barDockControlLeft);
            this.barManager_Business.DockControls.Add(this.barDockControlRight);
            this.barManager_Business.Form = this.splitContainerControl1.Panel1;
            this.barManager_Business.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.全选barButtonItem,
            this.确认barButtonItem,
            this.反确认barButtonItem,
            this.自动确认barButtonItem,
            this.财审确认barButtonItem,
            this.反财审barButtonItem,
            this.合并barButtonItem,
            this.自动合并barButtonItem,
            this.拆分barButtonItem,
            this.加产品barButtonItem,
            this.批量加产品barButtonItem,
            this.批量改barButtonItem,
            this.更换产品barButtonItem,
            this.批量删除barButtonItem,
            this.barButtonItem13,
            this.缺货单列表barButtonItem,
            this.颜色barButtonItem,
            this.手动发货barButtonItem,
            this.取消发货barButtonItem,
            this.批量验货barButtonItem,
            this.货到付款到款barButtonItem,
            this.批量改快递barButtonItem,
            this.复制barButtonItem,
            this.内部便签barButtonItem,
            this.挂起barButtonItem,
            this.解挂barButtonIte,
            this.到款barButtonItem,
            this.批量到款barButtonItem,
            this.取消barButtonItem,
            this.反取消barButtonItem,
            this.汇总barButtonItem,
            this.发票barButtonItem,
            this.开票标记barButtonItem32,
            this.保存barButtonItem,
            this.barButtonItem34,
            this.barButtonItem35,
            this.barButtonItem36,
            this.barButtonItem37,
            this.barButtonItem38,
            this.barButtonItem39,
            this.barButtonItem40,
            this.barButtonItem41,
            this.barButtonItem42,
            this.barButtonItem43,
            this.barButtonItem44,
            this.barButtonItem45});
            this.barManager_Business.MainMenu = this.bar_Business;
            this.barManager_Business.MaxItemId = 46;
            // 
            // bar_Business
            // 
            this.bar_Business.BarName = "Tools";
            this.bar_Business.DockCol = 0;
            this.bar_Business.DockRow = 0;
            this.bar_Business.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar_Business.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.全选barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.确认barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.反确认barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.自动确认barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.财审确认barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.反财审barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.合并barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.自动合并barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.拆分barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.加产品barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.批量加产品barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.批量改barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.更换产品barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.批量删除barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem13),
            new DevExpress.XtraBars.LinkPersistInfo(this.缺货单列表barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.颜色barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.手动发货barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.取消发货barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.批量验货barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.货到付款到款barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.批量改快递barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.复制barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.内部便签barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.挂起barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.解挂barButtonIte),
            new DevExpress.XtraBars.LinkPersistInfo(this.到款barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.批量到款barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.取消barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.反取消barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.汇总barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.发票barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.开票标记barButtonItem32),
            new DevExpress.XtraBars.LinkPersistInfo(this.保存barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem34),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem35),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem36),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem37),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem38),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem39),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem40),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem41),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem42),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem43),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem44),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem45)});
            this.bar_Business.OptionsBar.AllowQuickCustomization = false;
            this.bar_Business.OptionsBar.DrawDragBorder = false;
            this.bar_Business.OptionsBar.UseWholeRow = true;
            this.bar_Business.Text = "Tools";
            // 
            // 全选barButtonItem
            // 
            this.全选barButtonItem.Caption = "全选";
            this.全选barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("全选barButtonItem.Glyph")));
            this.全选barButtonItem.Id = 0;
            this.全选barButtonItem.Name = "全选barButtonItem";
            this.全选barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem1.Text = "全选";
            superToolTip1.Items.Add(toolTipItem1);
            this.全选barButtonItem.SuperTip = superToolTip1;
            this.全选barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.全选barButtonItem_ItemClick);
            // 
            // 确认barButtonItem
            // 
            this.确认barButtonItem.Caption = "确认";
            this.确认barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("确认barButtonItem.Glyph")));
            this.确认barButtonItem.Id = 1;
            this.确认barButtonItem.Name = "确认barButtonItem";
            this.确认barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem2.Text = "确认";
            superToolTip2.Items.Add(toolTipItem2);
            this.确认barButtonItem.SuperTip = superToolTip2;
            this.确认barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.确认barButtonItem_ItemClick);
            // 
            // 反确认barButtonItem
            // 
            this.反确认barButtonItem.Caption = "反确认";
            this.反确认barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("反确认barButtonItem.Glyph")));
            this.反确认barButtonItem.Id = 2;
            this.反确认barButtonItem.Name = "反确认barButtonItem";
            this.反确认barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem3.Text = "反确认";
            superToolTip3.Items.Add(toolTipItem3);
            this.反确认barButtonItem.SuperTip = superToolTip3;
            this.反确认barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.反确认barButtonItem_ItemClick);
            // 
            // 自动确认barButtonItem
            // 
            this.自动确认barButtonItem.Caption = "自动确认";
            this.自动确认barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("自动确认barButtonItem.Glyph")));
            this.自动确认barButtonItem.Id = 3;
            this.自动确认barButtonItem.Name = "自动确认barButtonItem";
            this.自动确认barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem4.Text = "自动确认";
            superToolTip4.Items.Add(toolTipItem4);
            this.自动确认barButtonItem.SuperTip = superToolTip4;
            this.自动确认barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.自动确认barButtonItem_ItemClick);
            // 
            // 财审确认barButtonItem
            // 
            this.财审确认barButtonItem.Caption = "财审确认";
            this.财审确认barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("财审确认barButtonItem.Glyph")));
            this.财审确认barButtonItem.Id = 4;
            this.财审确认barButtonItem.Name = "财审确认barButtonItem";
            this.财审确认barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem5.Text = "财审确认";
            superToolTip5.Items.Add(toolTipItem5);
            this.财审确认barButtonItem.SuperTip = superToolTip5;
            this.财审确认barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.财审确认barButtonItem_ItemClick);
            // 
            // 反财审barButtonItem
            // 
            this.反财审barButtonItem.Caption = "反财审";
            this.反财审barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("反财审barButtonItem.Glyph")));
            this.反财审barButtonItem.Id = 5;
            this.反财审barButtonItem.Name = "反财审barButtonItem";
            this.反财审barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem6.Text = "反财审";
            superToolTip6.Items.Add(toolTipItem6);
            this.反财审barButtonItem.SuperTip = superToolTip6;
            this.反财审barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.反财审barButtonItem_ItemClick);
            // 
            // 合并barButtonItem
            // 
            this.合并barButtonItem.Caption = "合并";
            this.合并barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("合并barButtonItem.Glyph")));
            this.合并barButtonItem.Id = 6;
            this.合并barButtonItem.Name = "合并barButtonItem";
            this.合并barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem7.Text = "合并";
            superToolTip7.Items.Add(toolTipItem7);
            this.合并barButtonItem.SuperTip = superToolTip7;
            this.合并barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.合并barButtonItem_ItemClick);
            // 
            // 自动合并barButtonItem
            // 
            this.自动合并barButtonItem.Caption = "自动合并";
            this.自动合并barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("自动合并barButtonItem.Glyph")));
            this.自动合并barButtonItem.Id = 7;
            this.自动合并barButtonItem.Name = "自动合并barButtonItem";
            this.自动合并barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem8.Text = "自动合并";
            superToolTip8.Items.Add(toolTipItem8);
            this.自动合并barButtonItem.SuperTip = superToolTip8;
            this.自动合并barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.自动合并barButtonItem_ItemClick);
            // 
            // 拆分barButtonItem
            // 
            this.拆分barButtonItem.Caption = "拆分";
            this.拆分barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("拆分barButtonItem.Glyph")));
            this.拆分barButtonItem.Id = 8;
            this.拆分barButtonItem.Name = "拆分barButtonItem";
            this.拆分barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem9.Text = "拆分";
            superToolTip9.Items.Add(toolTipItem9);
            this.拆分barButtonItem.SuperTip = superToolTip9;
            this.拆分barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.拆分barButtonItem_ItemClick);
            // 
            // 加产品barButtonItem
            // 
            this.加产品barButtonItem.Caption = "加产品";
            this.加产品barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("加产品barButtonItem.Glyph")));
            this.加产品barButtonItem.Id = 9;
            this.加产品barButtonItem.Name = "加产品barButtonItem";
            this.加产品barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem10.Text = "加产品";
            superToolTip10.Items.Add(toolTipItem10);
            this.加产品barButtonItem.SuperTip = superToolTip10;
            this.加产品barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.加产品barButtonItem_ItemClick);
            // 
            // 批量加产品barButtonItem
            // 
            this.批量加产品barButtonItem.Caption = "批量加产品";
            this.批量加产品barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("批量加产品barButtonItem.Glyph")));
            this.批量加产品barButtonItem.Id = 10;
            this.批量加产品barButtonItem.Name = "批量加产品barButtonItem";
            this.批量加产品barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem11.Text = "批量加产品";
            superToolTip11.Items.Add(toolTipItem11);
            this.批量加产品barButtonItem.SuperTip = superToolTip11;
            this.批量加产品barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.批量加产品barButtonItem_ItemClick);
            // 
            // 批量改barButtonItem
            // 
            this.批量改barButtonItem.Caption = "批量改";
            this.批量改barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("批量改barButtonItem.Glyph")));
            this.批量改barButtonItem.Id = 11;
            this.批量改barButtonItem.Name = "批量改barButtonItem";
            this.批量改barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem12.Text = "批量改";
            superToolTip12.Items.Add(toolTipItem12);
            this.批量改barButtonItem.SuperTip = superToolTip12;
            this.批量改barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.批量改barButtonItem_ItemClick);
            // 
            // 更换产品barButtonItem
            // 
            this.更换产品barButtonItem.Caption = "更换产品";
            this.更换产品barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("更换产品barButtonItem.Glyph")));
            this.更换产品barButtonItem.Id = 12;
            this.更换产品barButtonItem.Name = "更换产品barButtonItem";
            this.更换产品barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem13.Text = "更换产品";
            superToolTip13.Items.Add(toolTipItem13);
            this.更换产品barButtonItem.SuperTip = superToolTip13;
            this.更换产品barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.更换产品barButtonItem_ItemClick);
            // 
            // 批量删除barButtonItem
            // 
            this.批量删除barButtonItem.Caption = "批量删除";
            this.批量删除barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("批量删除barButtonItem.Glyph")));
            this.批量删除barButtonItem.Id = 13;
            this.批量删除barButtonItem.Name = "批量删除barButtonItem";
            this.批量删除barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem14.Text = "批量删除";
            superToolTip14.Items.Add(toolTipItem14);
            this.批量删除barButtonItem.SuperTip = superToolTip14;
            this.批量删除barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.批量删除barButtonItem_ItemClick);
            // 
            // barButtonItem13
            // 
            this.barButtonItem13.Caption = "导入csv";
            this.barButtonItem13.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem13.Glyph")));
            this.barButtonItem13.Id = 14;
            this.barButtonItem13.Name = "barButtonItem13";
            this.barButtonItem13.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem15.Text = "导入CSV";
            superToolTip15.Items.Add(toolTipItem15);
            this.barButtonItem13.SuperTip = superToolTip15;
            this.barButtonItem13.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.导入csvbarButtonItem_ItemClick);
            // 
            // 缺货单列表barButtonItem
            // 
            this.缺货单列表barButtonItem.Caption = "缺货单列表";
            this.缺货单列表barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("缺货单列表barButtonItem.Glyph")));
            this.缺货单列表barButtonItem.Id = 15;
            this.缺货单列表barButtonItem.Name = "缺货单列表barButtonItem";
            this.缺货单列表barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem16.Text = "缺货单列表";
            superToolTip16.Items.Add(toolTipItem16);
            this.缺货单列表barButtonItem.SuperTip = superToolTip16;
            this.缺货单列表barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.缺货单列表barButtonItem_ItemClick);
            // 
            // 颜色barButtonItem
            // 
            this.颜色barButtonItem.Caption = "颜色";
            this.颜色barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("颜色barButtonItem.Glyph")));
            this.颜色barButtonItem.Id = 16;
            this.颜色barButtonItem.Name = "颜色barButtonItem";
            this.颜色barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem17.Text = "颜色";
            superToolTip17.Items.Add(toolTipItem17);
            this.颜色barButtonItem.SuperTip = superToolTip17;
            this.颜色barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.颜色barButtonItem_ItemClick);
            // 
            // 手动发货barButtonItem
            // 
            this.手动发货barButtonItem.Caption = "手动发货";
            this.手动发货barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("手动发货barButtonItem.Glyph")));
            this.手动发货barButtonItem.Id = 17;
            this.手动发货barButtonItem.Name = "手动发货barButtonItem";
            this.手动发货barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem18.Text = "手动发货";
            superToolTip18.Items.Add(toolTipItem18);
            this.手动发货barButtonItem.SuperTip = superToolTip18;
            this.手动发货barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.手动发货barButtonItem_ItemClick);
            // 
            // 取消发货barButtonItem
            // 
            this.取消发货barButtonItem.Caption = "取消发货";
            this.取消发货barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("取消发货barButtonItem.Glyph")));
            this.取消发货barButtonItem.Id = 18;
            this.取消发货barButtonItem.Name = "取消发货barButtonItem";
            this.取消发货barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem19.Text = "取消发货";
            superToolTip19.Items.Add(toolTipItem19);
            this.取消发货barButtonItem.SuperTip = superToolTip19;
            this.取消发货barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.取消发货barButtonItem_ItemClick);
            // 
            // 批量验货barButtonItem
            // 
            this.批量验货barButtonItem.Caption = "批量验货";
            this.批量验货barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("批量验货barButtonItem.Glyph")));
            this.批量验货barButtonItem.Id = 19;
            this.批量验货barButtonItem.Name = "批量验货barButtonItem";
            this.批量验货barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem20.Text = "批量验货";
            superToolTip20.Items.Add(toolTipItem20);
            this.批量验货barButtonItem.SuperTip = superToolTip20;
            this.批量验货barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.批量验货barButtonItem_ItemClick);
            // 
            // 货到付款到款barButtonItem
            // 
            this.货到付款到款barButtonItem.Caption = "货到付款到款";
            this.货到付款到款barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("货到付款到款barButtonItem.Glyph")));
            this.货到付款到款barButtonItem.Id = 20;
            this.货到付款到款barButtonItem.Name = "货到付款到款barButtonItem";
            this.货到付款到款barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem21.Text = "货到付款到款";
            superToolTip21.Items.Add(toolTipItem21);
            this.货到付款到款barButtonItem.SuperTip = superToolTip21;
            this.货到付款到款barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.货到付款到款barButtonIte_ItemClick);
            // 
            // 批量改快递barButtonItem
            // 
            this.批量改快递barButtonItem.Caption = "批量改快递";
            this.批量改快递barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("批量改快递barButtonItem.Glyph")));
            this.批量改快递barButtonItem.Id = 21;
            this.批量改快递barButtonItem.Name = "批量改快递barButtonItem";
            this.批量改快递barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem22.Text = "批量改快递";
            superToolTip22.Items.Add(toolTipItem22);
            this.批量改快递barButtonItem.SuperTip = superToolTip22;
            this.批量改快递barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.批量改快递barButtonItem_ItemClick);
            // 
            // 复制barButtonItem
            // 
            this.复制barButtonItem.Caption = "复制";
            this.复制barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("复制barButtonItem.Glyph")));
            this.复制barButtonItem.Id = 22;
            this.复制barButtonItem.Name = "复制barButtonItem";
            this.复制barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem23.Text = "复制";
            superToolTip23.Items.Add(toolTipItem23);
            this.复制barButtonItem.SuperTip = superToolTip23;
            this.复制barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.复制barButtonItem_ItemClick);
            // 
            // 内部便签barButtonItem
            // 
            this.内部便签barButtonItem.Caption = "内部便签";
            this.内部便签barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("内部便签barButtonItem.Glyph")));
            this.内部便签barButtonItem.Id = 23;
            this.内部便签barButtonItem.Name = "内部便签barButtonItem";
            this.内部便签barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem24.Text = "内部便签";
            superToolTip24.Items.Add(toolTipItem24);
            this.内部便签barButtonItem.SuperTip = superToolTip24;
            this.内部便签barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.内部便签barButtonItem_ItemClick);
            // 
            // 挂起barButtonItem
            // 
            this.挂起barButtonItem.Caption = "挂起";
            this.挂起barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("挂起barButtonItem.Glyph")));
            this.挂起barButtonItem.Id = 24;
            this.挂起barButtonItem.Name = "挂起barButtonItem";
            this.挂起barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem25.Text = "挂起";
            superToolTip25.Items.Add(toolTipItem25);
            this.挂起barButtonItem.SuperTip = superToolTip25;
            this.挂起barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.挂起barButtonItem_ItemClick);
            // 
            // 解挂barButtonIte
            // 
            this.解挂barButtonIte.Caption = "解挂";
            this.解挂barButtonIte.Glyph = ((System.Drawing.Image)(resources.GetObject("解挂barButtonIte.Glyph")));
            this.解挂barButtonIte.Id = 25;
            this.解挂barButtonIte.Name = "解挂barButtonIte";
            this.解挂barButtonIte.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem26.Text = "解挂";
            superToolTip26.Items.Add(toolTipItem26);
            this.解挂barButtonIte.SuperTip = superToolTip26;
            this.解挂barButtonIte.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.解挂barButtonItem_ItemClick);
            // 
            // 到款barButtonItem
            // 
            this.到款barButtonItem.Caption = "到款";
            this.到款barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("到款barButtonItem.Glyph")));
            this.到款barButtonItem.Id = 26;
            this.到款barButtonItem.Name = "到款barButtonItem";
            this.到款barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem27.Text = "到款";
            superToolTip27.Items.Add(toolTipItem27);
            this.到款barButtonItem.SuperTip = superToolTip27;
            this.到款barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.到款barButtonItem_ItemClick);
            // 
            // 批量到款barButtonItem
            // 
            this.批量到款barButtonItem.Caption = "批量到款";
            this.批量到款barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("批量到款barButtonItem.Glyph")));
            this.批量到款barButtonItem.Id = 27;
            this.批量到款barButtonItem.Name = "批量到款barButtonItem";
            this.批量到款barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem28.Text = "批量到款";
            superToolTip28.Items.Add(toolTipItem28);
            this.批量到款barButtonItem.SuperTip = superToolTip28;
            this.批量到款barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.批量到款barButtonItem_ItemClick);
            // 
            // 取消barButtonItem
            // 
            this.取消barButtonItem.Caption = "取消";
            this.取消barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("取消barButtonItem.Glyph")));
            this.取消barButtonItem.Id = 28;
            this.取消barButtonItem.Name = "取消barButtonItem";
            this.取消barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem29.Text = "取消";
            superToolTip29.Items.Add(toolTipItem29);
            this.取消barButtonItem.SuperTip = superToolTip29;
            this.取消barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.取消barButtonItem_ItemClick);
            // 
            // 反取消barButtonItem
            // 
            this.反取消barButtonItem.Caption = "反取消";
            this.反取消barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("反取消barButtonItem.Glyph")));
            this.反取消barButtonItem.Id = 29;
            this.反取消barButtonItem.Name = "反取消barButtonItem";
            this.反取消barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem30.Text = "反取消";
            superToolTip30.Items.Add(toolTipItem30);
            this.反取消barButtonItem.SuperTip = superToolTip30;
            this.反取消barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.反取消barButtonItem_ItemClick);
            // 
            // 汇总barButtonItem
            // 
            this.汇总barButtonItem.Caption = "汇总";
            this.汇总barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("汇总barButtonItem.Glyph")));
            this.汇总barButtonItem.Id = 30;
            this.汇总barButtonItem.Name = "汇总barButtonItem";
            this.汇总barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem31.Text = "汇总";
            superToolTip31.Items.Add(toolTipItem31);
            this.汇总barButtonItem.SuperTip = superToolTip31;
            this.汇总barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.汇总barButtonItem_ItemClick);
            // 
            // 发票barButtonItem
            // 
            this.发票barButtonItem.Caption = "发票";
            this.发票barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("发票barButtonItem.Glyph")));
            this.发票barButtonItem.Id = 31;
            this.发票barButtonItem.Name = "发票barButtonItem";
            this.发票barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem32.Text = "发票";
            superToolTip32.Items.Add(toolTipItem32);
            this.发票barButtonItem.SuperTip = superToolTip32;
            this.发票barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.发票barButtonItem_ItemClick);
            // 
            // 开票标记barButtonItem32
            // 
            this.开票标记barButtonItem32.Caption = "开票标记";
            this.开票标记barButtonItem32.Glyph = ((System.Drawing.Image)(resources.GetObject("开票标记barButtonItem32.Glyph")));
            this.开票标记barButtonItem32.Id = 32;
            this.开票标记barButtonItem32.Name = "开票标记barButtonItem32";
            this.开票标记barButtonItem32.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem33.Text = "开票标记";
            superToolTip33.Items.Add(toolTipItem33);
            this.开票标记barButtonItem32.SuperTip = superToolTip33;
            this.开票标记barButtonItem32.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem32_ItemClick);
            // 
            // 保存barButtonItem
            // 
            this.保存barButtonItem.Caption = "保存";
            this.保存barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("保存barButtonItem.Glyph")));
            this.保存barButtonItem.Id = 33;
            this.保存barButtonItem.Name = "保存barButtonItem";
            toolTipTitleItem1.Text = "保存";
            superToolTip34.Items.Add(toolTipTitleItem1);
            this.保存barButtonItem.SuperTip = superToolTip34;
            this.保存barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.保存barButtonItem_ItemClick);
            // 
            // barButtonItem34
            // 
            this.barButtonItem34.Caption = "34";
            this.barButtonItem34.Id = 34;
            this.barButtonItem34.Name = "barButtonItem34";
            // 
            // barButtonItem35
            // 
            this.barButtonItem35.Caption = "35";
            this.barButtonItem35.Id = 35;
            this.barButtonItem35.Name = "barButtonItem35";
            // 
            // barButtonItem36
            // 
            this.barButtonItem36.Caption = "36";
            this.barButtonItem36.Id = 36;
            this.barButtonItem36.Name = "barButtonItem36";
            // 
            // barButtonItem37
            // 
            this.barButtonItem37.Caption = "37";
            this.barButtonItem37.Id = 37;
            this.barButtonItem37.Name = "barButtonItem37";
            // 
            // barButtonItem38
            // 
            this.barButtonItem38.Caption = "38";
            this.barButtonItem38.Id = 38;
            this.barButtonItem38.Name = "barButtonItem38";
            // 
            // barButtonItem39
            // 
            this.barButtonItem39.Caption = "39";
            this.barButtonItem39.Id = 39;
            this.barButtonItem39.Name = "barButtonItem39";
            // 
            // barButtonItem40
            // 
            this.barButtonItem40.Caption = "40";
            this.barButtonItem40.Id = 40;
            this.barButtonItem40.Name = "barButtonItem40";
            // 
            // barButtonItem41
            // 
            this.barButtonItem41.Caption = "41";
            this.barButtonItem41.Id = 41;
            this.barButtonItem41.Name = "barButtonItem41";
            // 
            // barButtonItem42
            // 
            this.barButtonItem42.Caption = "42";
            this.barButtonItem42.Id = 42;
            this.barButtonItem42.Name = "barButtonItem42";
            // 
            // barButtonItem43
            // 
            this.barButtonItem43.Caption = "43";
            this.barButtonItem43.Id = 43;
            this.barButtonItem43.Name = "barButtonItem43";
            // 
            // barButtonItem44
            // 
            this.barButtonItem44.Caption = "44";
            this.barButtonItem44.Id = 44;
            this.barButtonItem44.Name = "barButtonItem44";
            // 
            // barButtonItem45
            // 
            this.barButtonItem45.Caption = "45";
            this.barButtonItem45.Id = 45;
            this.barButtonItem45.Name = "barButtonItem45";
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.barDockControl5);
            this.xtraTabPage1.Controls.Add(this.barDockControl6);
            this.xtraTabPage1.Controls.Add(this.barDockControl7);
            this.xtraTabPage1.Controls.Add(this.barDockControl8);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(998, 155);
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl5.Location = new System.Drawing.Point(0, 31);
            this.barDockControl5.Size = new System.Drawing.Size(0, 124);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl6.Location = new System.Drawing.Point(998, 31);
            this.barDockControl6.Size = new System.Drawing.Size(0, 124);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl7.Location = new System.Drawing.Point(0, 155);
            this.barDockControl7.Size = new System.Drawing.Size(998, 0);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl8.Location = new System.Drawing.Point(0, 0);
            this.barDockControl8.Size = new System.Drawing.Size(998, 31);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gridControl1);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(998, 163);
            this.gridControl1.TabIndex = 2;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.gridControl2);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl2
            // 
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.Location = new System.Drawing.Point(0, 0);
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.Size = new System.Drawing.Size(998, 163);
            this.gridControl2.TabIndex = 2;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsCustomization.AllowSort = false;
            this.gridView2.OptionsMenu.EnableColumnMenu = false;
            this.gridView2.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView2.OptionsView.EnableAppearanceOddRow = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.gridControl3);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl3
            // 
            this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl3.Location = new System.Drawing.Point(0, 0);
            this.gridControl3.MainView = this.gridView3;
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.Size = new System.Drawing.Size(998, 163);
            this.gridControl3.TabIndex = 2;
            this.gridControl3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridControl3;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsCustomization.AllowFilter = false;
            this.gridView3.OptionsCustomization.AllowSort = false;
            this.gridView3.OptionsMenu.EnableColumnMenu = false;
            this.gridView3.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView3.OptionsView.EnableAppearanceOddRow = true;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.gridControl4);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl4
            // 
            this.gridControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl4.Location = new System.Drawing.Point(0, 0);
            this.gridControl4.MainView = this.gridView4;
            this.gridControl4.Name = "gridControl4";
            this.gridControl4.Size = new System.Drawing.Size(998, 163);
            this.gridControl4.TabIndex = 2;
            this.gridControl4.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView4});
            // 
            // gridView4
            // 
            this.gridView4.GridControl = this.gridControl4;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsBehavior.Editable = false;
            this.gridView4.OptionsCustomization.AllowFilter = false;
            this.gridView4.OptionsCustomization.AllowSort = false;
            this.gridView4.OptionsMenu.EnableColumnMenu = false;
            this.gridView4.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView4.OptionsView.ColumnAutoWidth = false;
            this.gridView4.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView4.OptionsView.EnableAppearanceOddRow = true;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.labelControl2);
            this.xtraTabPage6.Controls.Add(this.labelControl3);
            this.xtraTabPage6.Controls.Add(this.labelControl4);
            this.xtraTabPage6.Controls.Add(this.labelControl5);
            this.xtraTabPage6.Controls.Add(this.labelControl6);
            this.xtraTabPage6.Controls.Add(this.labelControl7);
            this.xtraTabPage6.Controls.Add(this.labelControl8);
            this.xtraTabPage6.Controls.Add(this.labelControl9);
            this.xtraTabPage6.Controls.Add(this.labelControl10);
            this.xtraTabPage6.Controls.Add(this.labelControl11);
            this.xtraTabPage6.Controls.Add(this.labelControl12);
            this.xtraTabPage6.Controls.Add(this.labelControl13);
            this.xtraTabPage6.Controls.Add(this.labelControl14);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(998, 163);
            // 
            // labelControl2
            // 
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(583, 99);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(100, 14);
            this.labelControl2.TabIndex = 38;
            // 
            // labelControl3
            // 
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(583, 74);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(100, 14);
            this.labelControl3.TabIndex = 37;
            // 
            // labelControl4
            // 
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(583, 49);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(100, 14);
            this.labelControl4.TabIndex = 36;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(528, 99);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(0, 14);
            this.labelControl5.TabIndex = 35;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(528, 74);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(0, 14);
            this.labelControl6.TabIndex = 34;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(528, 49);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(0, 14);
            this.labelControl7.TabIndex = 33;
            // 
            // labelControl8
            // 
            this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(420, 98);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(102, 14);
            this.labelControl8.TabIndex = 32;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(389, 99);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(0, 14);
            this.labelControl9.TabIndex = 31;
            // 
            // labelControl10
            // 
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.Location = new System.Drawing.Point(420, 74);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(102, 14);
            this.labelControl10.TabIndex = 30;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(389, 74);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(0, 14);
            this.labelControl11.TabIndex = 29;
            // 
            // labelControl12
            // 
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.Location = new System.Drawing.Point(420, 49);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(102, 14);
            this.labelControl12.TabIndex = 28;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(389, 49);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(0, 14);
            this.labelControl13.TabIndex = 27;
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(316, 74);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(0, 14);
            this.labelControl14.TabIndex = 26;
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Controls.Add(this.gridControl5);
            this.xtraTabPage7.Controls.Add(this.barDockControl9);
            this.xtraTabPage7.Controls.Add(this.barDockControl10);
            this.xtraTabPage7.Controls.Add(this.barDockControl11);
            this.xtraTabPage7.Controls.Add(this.barDockControl12);
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Size = new System.Drawing.Size(998, 155);
            // 
            // gridControl5
            // 
            this.gridControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl5.Location = new System.Drawing.Point(0, 31);
            this.gridControl5.MainView = this.gridView5;
            this.gridControl5.Name = "gridControl5";
            this.gridControl5.Size = new System.Drawing.Size(998, 124);
            this.gridControl5.TabIndex = 4;
            this.gridControl5.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView5});
            // 
            // gridView5
            // 
            this.gridView5.GridControl = this.gridControl5;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsBehavior.Editable = false;
            this.gridView5.OptionsCustomization.AllowFilter = false;
            this.gridView5.OptionsCustomization.AllowSort = false;
            this.gridView5.OptionsMenu.EnableColumnMenu = false;
            this.gridView5.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView5.OptionsView.ColumnAutoWidth = false;
            this.gridView5.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView5.OptionsView.EnableAppearanceOddRow = true;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            // 
            // barDockControl9
            // 
            this.barDockControl9.CausesValidation = false;
            this.barDockControl9.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl9.Location = new System.Drawing.Point(0, 31);
            this.barDockControl9.Size = new System.Drawing.Size(0, 124);
            // 
            // barDockControl10
            // 
            this.barDockControl10.CausesValidation = false;
            this.barDockControl10.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl10.Location = new System.Drawing.Point(998, 31);
            this.barDockControl10.Size = new System.Drawing.Size(0, 124);
            // 
            // barDockControl11
            // 
            this.barDockControl11.CausesValidation = false;
            this.barDockControl11.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl11.Location = new System.Drawing.Point(0, 155);
            this.barDockControl11.Size = new System.Drawing.Size(998, 0);
            // 
            // barDockControl12
            // 
            this.barDockControl12.CausesValidation = false;
            this.barDockControl12.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl12.Location = new System.Drawing.Point(0, 0);
            this.barDockControl12.Size = new System.Drawing.Size(998, 31);
            // 
            // xtraTabPage8
            // 
            this.xtraTabPage8.Controls.Add(this.gridControl6);
            this.xtraTabPage8.Name = "xtraTabPage8";
            this.xtraTabPage8.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl6
            // 
            this.gridControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl6.Location = new System.Drawing.Point(0, 0);
            this.gridControl6.MainView = this.gridView6;
            this.gridControl6.Name = "gridControl6";
            this.gridControl6.Size = new System.Drawing.Size(998, 163);
            this.gridControl6.TabIndex = 2;
            this.gridControl6.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView6});
            // 
            // gridView6
            // 
            this.gridView6.GridControl = this.gridControl6;
            this.gridView6.Name = "gridView6";
            this.gridView6.OptionsBehavior.Editable = false;
            this.gridView6.OptionsCustomization.AllowFilter = false;
            this.gridView6.OptionsCustomization.AllowSort = false;
            this.gridView6.OptionsMenu.EnableColumnMenu = false;
            this.gridView6.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView6.OptionsView.ColumnAutoWidth = false;
            this.gridView6.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView6.OptionsView.EnableAppearanceOddRow = true;
            this.gridView6.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage9
            // 
            this.xtraTabPage9.Controls.Add(this.gridControl7);
            this.xtraTabPage9.Name = "xtraTabPage9";
            this.xtraTabPage9.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl7
            // 
            this.gridControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl7.Location = new System.Drawing.Point(0, 0);
            this.gridControl7.MainView = this.gridView7;
            this.gridControl7.Name = "gridControl7";
            this.gridControl7.Size = new System.Drawing.Size(998, 163);
            this.gridControl7.TabIndex = 2;
            this.gridControl7.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView7});
            // 
            // gridView7
            // 
            this.gridView7.GridControl = this.gridControl7;
            this.gridView7.Name = "gridView7";
            this.gridView7.OptionsBehavior.Editable = false;
            this.gridView7.OptionsCustomization.AllowFilter = false;
            this.gridView7.OptionsCustomization.AllowSort = false;
            this.gridView7.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView7.OptionsView.ColumnAutoWidth = false;
            this.gridView7.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage10
            // 
            this.xtraTabPage10.Controls.Add(this.gridControl8);
            this.xtraTabPage10.Name = "xtraTabPage10";
            this.xtraTabPage10.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl8
            // 
            this.gridControl8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl8.Location = new System.Drawing.Point(0, 0);
            this.gridControl8.MainView = this.gridView8;
            this.gridControl8.Name = "gridControl8";
            this.gridControl8.Size = new System.Drawing.Size(998, 163);
            this.gridControl8.TabIndex = 2;
            this.gridControl8.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView8});
            // 
            // gridView8
            // 
            this.gridView8.GridControl = this.gridControl8;
            this.gridView8.Name = "gridView8";
            this.gridView8.OptionsBehavior.Editable = false;
            this.gridView8.OptionsCustomization.AllowFilter = false;
            this.gridView8.OptionsCustomization.AllowSort = false;
            this.gridView8.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView8.OptionsView.ColumnAutoWidth = false;
            this.gridView8.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabPage11
            // 
            this.xtraTabPage11.Controls.Add(this.gridControl9);
            this.xtraTabPage11.Name = "xtraTabPage11";
            this.xtraTabPage11.Size = new System.Drawing.Size(998, 163);
            // 
            // gridControl9
            // 
            this.gridControl9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl9.Location = new System.Drawing.Point(0, 0);
            this.gridControl9.MainView = this.gridView9;
            this.gridControl9.Name = "gridControl9";
            this.gridControl9.Size = new System.Drawing.Size(998, 163);
            this.gridControl9.TabIndex = 1;
            this.gridControl9.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView9});
            // 
            // gridView9
            // 
            this.gridView9.GridControl = this.gridControl9;
            this.gridView9.Name = "gridView9";
            this.gridView9.OptionsBehavior.Editable = false;
            this.gridView9.OptionsCustomization.AllowFilter = false;
            this.gridView9.OptionsCustomization.AllowSort = false;
            this.gridView9.OptionsMenu.EnableColumnMenu = false;
            this.gridView9.OptionsView.ColumnAutoWidth = false;
            this.gridView9.OptionsView.ShowGroupPanel = false;
            // 
            // barManager_Detail
            // 
            this.barManager_Detail.AllowCustomization = false;
            this.barManager_Detail.AllowQuickCustomization = false;
            this.barManager_Detail.AllowShowToolbarsPopup = false;
            this.barManager_Detail.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar_Detail});
            this.barManager_Detail.DockControls.Add(this.barDockControl1);
            this.barManager_Detail.DockControls.Add(this.barDockControl2);
            this.barManager_Detail.DockControls.Add(this.barDockControl3);
            this.barManager_Detail.DockControls.Add(this.barDockControl4);
            this.barManager_Detail.Form = this.订单明细xtraTabPage;
            this.barManager_Detail.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.套装明细barButtonItem,
            this.订单明细删除barButtonItem,
            this.订单明细保存barButtonItem,
            this.订单明细刷新barButtonItem,
            this.全部订单明细barButtonItem,
            this.barCheckItem1,
            this.barEditItem1,
            this.显示图片barEditItem});
            this.barManager_Detail.MaxItemId = 8;
            this.barManager_Detail.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemCheckEdit1});
            // 
            // bar_Detail
            // 
            this.bar_Detail.BarName = "Tools";
            this.bar_Detail.DockCol = 0;
            this.bar_Detail.DockRow = 0;
            this.bar_Detail.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar_Detail.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.套装明细barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.订单明细删除barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.订单明细保存barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.订单明细刷新barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.全部订单明细barButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.显示图片barEditItem, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
            this.bar_Detail.OptionsBar.AllowQuickCustomization = false;
            this.bar_Detail.OptionsBar.DrawDragBorder = false;
            this.bar_Detail.Text = "Tools";
            // 
            // 套装明细barButtonItem
            // 
            this.套装明细barButtonItem.Caption = "套装明细";
            this.套装明细barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("套装明细barButtonItem.Glyph")));
            this.套装明细barButtonItem.Id = 0;
            this.套装明细barButtonItem.Name = "套装明细barButtonItem";
            this.套装明细barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem34.Text = "套装明细";
            superToolTip35.Items.Add(toolTipItem34);
            this.套装明细barButtonItem.SuperTip = superToolTip35;
            this.套装明细barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.套装明细barButtonItem_ItemClick);
            // 
            // 订单明细删除barButtonItem
            // 
            this.订单明细删除barButtonItem.Caption = "删除";
            this.订单明细删除barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("订单明细删除barButtonItem.Glyph")));
            this.订单明细删除barButtonItem.Id = 1;
            this.订单明细删除barButtonItem.Name = "订单明细删除barButtonItem";
            toolTipItem35.Text = "删除：删除一条（订单明细）记录";
            superToolTip36.Items.Add(toolTipItem35);
            this.订单明细删除barButtonItem.SuperTip = superToolTip36;
            this.订单明细删除barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.订单明细删除barButtonItem_ItemClick);
            // 
            // 订单明细保存barButtonItem
            // 
            this.订单明细保存barButtonItem.Caption = "订单明细保存";
            this.订单明细保存barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("订单明细保存barButtonItem.Glyph")));
            this.订单明细保存barButtonItem.Id = 2;
            this.订单明细保存barButtonItem.Name = "订单明细保存barButtonItem";
            toolTipItem36.Text = "确定：保存(订单明细)";
            superToolTip37.Items.Add(toolTipItem36);
            this.订单明细保存barButtonItem.SuperTip = superToolTip37;
            this.订单明细保存barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.订单明细保存barButtonItem_ItemClick);
            // 
            // 订单明细刷新barButtonItem
            // 
            this.订单明细刷新barButtonItem.Caption = "订单明细刷新";
            this.订单明细刷新barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("订单明细刷新barButtonItem.Glyph")));
            this.订单明细刷新barButtonItem.Id = 3;
            this.订单明细刷新barButtonItem.Name = "订单明细刷新barButtonItem";
            toolTipItem37.Text = "刷新(订单明细)数据";
            superToolTip38.Items.Add(toolTipItem37);
            this.订单明细刷新barButtonItem.SuperTip = superToolTip38;
            this.订单明细刷新barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.订单明细刷新barButtonItem_ItemClick);
            // 
            // 全部订单明细barButtonItem
            // 
            this.全部订单明细barButtonItem.Caption = "全部订单明细";
            this.全部订单明细barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("全部订单明细barButtonItem.Glyph")));
            this.全部订单明细barButtonItem.Id = 4;
            this.全部订单明细barButtonItem.Name = "全部订单明细barButtonItem";
            toolTipItem38.Text = "全部（订单明细）数据";
            superToolTip39.Items.Add(toolTipItem38);
            this.全部订单明细barButtonItem.SuperTip = superToolTip39;
            this.全部订单明细barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.全部订单明细barButtonItem_ItemClick);
            // 
            // 显示图片barEditItem
            // 
            this.显示图片barEditItem.Caption = "显示图片";
            this.显示图片barEditItem.Edit = this.repositoryItemCheckEdit1;
            this.显示图片barEditItem.Id = 7;
            this.显示图片barEditItem.Name = "显示图片barEditItem";
            toolTipItem39.Text = "打勾表示显示明细图片，否则不显示";
            superToolTip40.Items.Add(toolTipItem39);
            this.显示图片barEditItem.SuperTip = superToolTip40;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "显示图片";
            this.barCheckItem1.Id = 5;
            this.barCheckItem1.Name = "barCheckItem1";
            toolTipItem40.Text = "打勾表示显示明细图片，否则不显示";
            superToolTip41.Items.Add(toolTipItem40);
            this.barCheckItem1.SuperTip = superToolTip41;
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "barEditItem1";
            this.barEditItem1.Edit = this.repositoryItemTextEdit1;
            this.barEditItem1.Id = 6;
            this.barEditItem1.Name = "barEditItem1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barManager_Log
            // 
            this.barManager_Log.AllowCustomization = false;
            this.barManager_Log.AllowQuickCustomization = false;
            this.barManager_Log.AllowShowToolbarsPopup = false;
            this.barManager_Log.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar_Log});
            this.barManager_Log.DockControls.Add(this.barDockControl13);
            this.barManager_Log.DockControls.Add(this.barDockControl14);
            this.barManager_Log.DockControls.Add(this.barDockControl15);
            this.barManager_Log.DockControls.Add(this.barDockControl16);
            this.barManager_Log.Form = this.日志xtraTabPage;
            this.barManager_Log.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.查看全部日志barButtonItem});
            this.barManager_Log.MaxItemId = 1;
            // 
            // bar_Log
            // 
            this.bar_Log.BarName = "Tools";
            this.bar_Log.DockCol = 0;
            this.bar_Log.DockRow = 0;
            this.bar_Log.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar_Log.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.查看全部日志barButtonItem)});
            this.bar_Log.OptionsBar.AllowQuickCustomization = false;
            this.bar_Log.OptionsBar.DrawDragBorder = false;
            this.bar_Log.Text = "Tools";
            // 
            // 查看全部日志barButtonItem
            // 
            this.查看全部日志barButtonItem.Caption = "查看全部日志";
            this.查看全部日志barButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("查看全部日志barButtonItem.Glyph")));
            this.查看全部日志barButtonItem.Id = 0;
            this.查看全部日志barButtonItem.Name = "查看全部日志barButtonItem";
            this.查看全部日志barButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem41.Text = "查看全部日志";
            superToolTip42.Items.Add(toolTipItem41);
            this.查看全部日志barButtonItem.SuperTip = superToolTip42;
            this.查看全部日志barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.查看全部日志barButtonItem_ItemClick);
            // 
            // barManager_Invoice
            // 
            this.barManager_Invoice.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager_Invoice.Controller = this.barAndDockingController1;
            this.barManager_Invoice.DockControls.Add(this.barDockControl17);
            this.barManager_Invoice.DockControls.Add(this.barDockControl18);
            this.barManager_Invoice.DockControls.Add(this.barDockControl19);
            this.barManager_Invoice.DockControls.Add(this.barDockControl20);
            this.barManager_Invoice.Form = this.发票信息xtraTabPage;
            this.barManager_Invoice.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.Invoice_Save,
            this.Invoice_Delete,
            this.Invoice_Refresh});
            this.barManager_Invoice.MaxItemId = 3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.Invoice_Delete),
            new DevExpress.XtraBars.LinkPersistInfo(this.Invoice_Save),
            new DevExpress.XtraBars.LinkPersistInfo(this.Invoice_Refresh)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.Text = "Tools";
            // 
            // Invoice_Delete
            // 
            this.Invoice_Delete.Caption = "删除";
            this.Invoice_Delete.Glyph = ((System.Drawing.Image)(resources.GetObject("Invoice_Delete.Glyph")));
            this.Invoice_Delete.Id = 1;
            this.Invoice_Delete.Name = "Invoice_Delete";
            this.Invoice_Delete.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.Invoice_Delete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Invoice_Delete_ItemClick);
            // 
            // Invoice_Save
            // 
            this.Invoice_Save.Caption = "保存";
            this.Invoice_Save.Glyph = ((System.Drawing.Image)(resources.GetObject("Invoice_Save.Glyph")));
            this.Invoice_Save.Id = 0;
            this.Invoice_Save.Name = "Invoice_Save";
            this.Invoice_Save.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Invoice_Save_ItemClick);
            // 
            // Invoice_Refresh
            // 
            this.Invoice_Refresh.Caption = "刷新";
            this.Invoice_Refresh.Glyph = ((System.Drawing.Image)(resources.GetObject("Invoice_Refresh.Glyph")));
            this.Invoice_Refresh.Id = 2;
            this.Invoice_Refresh.Name = "Invoice_Refresh";
            this.Invoice_Refresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Invoice_Refresh_ItemClick);
            // 
            // toolStripMenuItem35
            // 
            this.toolStripMenuItem35.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem35.Image")));
            this.toolStripMenuItem35.Name = "toolStripMenuItem35";
            this.toolStripMenuItem35.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem35.Text = "导出Excel";
            // 
            // toolStripMenuItem36
            // 
            this.toolStripMenuItem36.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem36.Image")));
            this.toolStripMenuItem36.Name = "toolStripMenuItem36";
            this.toolStripMenuItem36.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem36.Text = "导出文本";
            // 
            // toolStripMenuItem37
            // 
            this.toolStripMenuItem37.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem37.Image")));
            this.toolStripMenuItem37.Name = "toolStripMenuItem37";
            this.toolStripMenuItem37.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem37.Text = "导出Html";
            // 
            // OrderUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "OrderUserControl";
            this.Size = new System.Drawing.Size(1004, 428);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            this.splitContainerControl3.Panel1.ResumeLayout(false);
            this.splitContainerControl3.Panel2.ResumeLayout(false);
            this.splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_orderList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_orderList)).EndInit();
            this.其他备注groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memo_otherMark.Properties)).EndInit();
            this.客服备注groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memo_customerService.Properties)).EndInit();
            this.内部便签groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memo_innerMark.Properties)).EndInit();
            this.买家留言groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memo_buyerLeaveMsg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTab_List)).EndInit();
            this.xtraTab_List.ResumeLayout(false);
            this.订单明细xtraTabPage.ResumeLayout(false);
            this.splitContainerControl4.Panel1.ResumeLayout(false);
            this.splitContainerControl4.Panel2.ResumeLayout(false);
            this.splitContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_OrderDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_OrderDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture_img.Properties)).EndInit();
            this.套装明细xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_SuitDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_SuitDetail)).EndInit();
            this.参与的促销xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_Promotion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Promotion)).EndInit();
            this.合并拆分历史xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_MergeHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_MergeHistory)).EndInit();
            this.线上原始订单xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_OnlineOriginal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_OnlineOriginal)).EndInit();
            this.操作记录xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_operationlog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_operationlog)).EndInit();
            this.日志xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_Log)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Log)).EndInit();
            this.支付明细xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_PaymentDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_PaymentDetail)).EndInit();
            this.产品库位xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_ProStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_ProStorage)).EndInit();
            this.汇总xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_Summary)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_Summary)).EndInit();
            this.发票信息xtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gc_Invoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_Invoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Business)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            this.xtraTabPage6.ResumeLayout(false);
            this.xtraTabPage6.PerformLayout();
            this.xtraTabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            this.xtraTabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            this.xtraTabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            this.xtraTabPage10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).EndInit();
            this.xtraTabPage11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Detail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Log)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager_Invoice)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraGrid.GridControl gc_orderList;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_orderList;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraTab.XtraTabControl xtraTab_List;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraGrid.GridControl gridControl3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraGrid.GridControl gridControl4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
        private DevExpress.XtraGrid.GridControl gridControl5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraBars.BarManager barManager_Business;
        private DevExpress.XtraBars.Bar bar_Business;
        private DevExpress.XtraBars.BarButtonItem 全选barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 反确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 自动确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 财审确认barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 反财审barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 合并barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 自动合并barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 拆分barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 加产品barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量加产品barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量改barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 更换产品barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量删除barButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem13;
        private DevExpress.XtraBars.BarButtonItem 缺货单列表barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 颜色barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 手动发货barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 取消发货barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量验货barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 货到付款到款barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量改快递barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 复制barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 内部便签barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 挂起barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 解挂barButtonIte;
        private DevExpress.XtraBars.BarButtonItem 到款barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 批量到款barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 取消barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 反取消barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 汇总barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 发票barButtonItem;
        private DevExpress.XtraBars.BarManager barManager_Detail;
        private DevExpress.XtraBars.Bar bar_Detail;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem 套装明细barButtonItem;
        private DevExpress.XtraTab.XtraTabPage 订单明细xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_OrderDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_OrderDetail;
        private DevExpress.XtraTab.XtraTabPage 套装明细xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_SuitDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_SuitDetail;
        private DevExpress.XtraBars.BarButtonItem 订单明细删除barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 订单明细保存barButtonItem;
        private DevExpress.XtraBars.BarButtonItem 订单明细刷新barButtonItem;
        private DevExpress.XtraTab.XtraTabPage 参与的促销xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_Promotion;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_Promotion;
        private DevExpress.XtraTab.XtraTabPage 合并拆分历史xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_MergeHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_MergeHistory;
        private DevExpress.XtraTab.XtraTabPage 线上原始订单xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_OnlineOriginal;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_OnlineOriginal;
        private DevExpress.XtraTab.XtraTabPage 支付明细xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_PaymentDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_PaymentDetail;
        private DevExpress.XtraTab.XtraTabPage 操作记录xtraTabPage;
        private DevExpress.XtraTab.XtraTabPage 日志xtraTabPage;
        private DevExpress.XtraTab.XtraTabPage 产品库位xtraTabPage;
        private DevExpress.XtraTab.XtraTabPage 汇总xtraTabPage;
        private DevExpress.XtraGrid.GridControl gc_operationlog;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_operationlog;
        private DevExpress.XtraGrid.GridControl gc_Log;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_Log;
        private DevExpress.XtraBars.BarDockControl barDockControl13;
        private DevExpress.XtraBars.BarDockControl barDockControl14;
        private DevExpress.XtraBars.BarDockControl barDockControl15;
        private DevExpress.XtraBars.BarDockControl barDockControl16;
        private DevExpress.XtraBars.BarManager barManager_Log;
        private DevExpress.XtraBars.Bar bar_Log;
        private DevExpress.XtraBars.BarButtonItem 查看全部日志barButtonItem;
        private DevExpress.XtraGrid.GridControl gc_ProStorage;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_ProStorage;
        private DevExpress.XtraGrid.GridControl gc_Summary;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_Summary;
        private DevExpress.XtraEditors.PictureEdit picture_img;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private DevExpress.XtraBars.BarDockControl barDockControl9;
        private DevExpress.XtraBars.BarDockControl barDockControl10;
        private DevExpress.XtraBars.BarDockControl barDockControl11;
        private DevExpress.XtraBars.BarDockControl barDockControl12;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage8;
        private DevExpress.XtraGrid.GridControl gridControl6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage9;
        private DevExpress.XtraGrid.GridControl gridControl7;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage10;
        private DevExpress.XtraGrid.GridControl gridControl8;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage11;
        private DevExpress.XtraGrid.GridControl gridControl9;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarButtonItem 全部订单明细barButtonItem;
        private DevExpress.XtraBars.BarEditItem 显示图片barEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 选择toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全选toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 确认ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反确认ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自动确认ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 财审确认ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反财审确认ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 合并ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自动合并ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 拆分ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 加产品ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量加产品ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量改ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 更换产品ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导入csvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 缺货单列表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 颜色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 手动发货ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消发货ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量验货ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 货到付款到款ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量改快递ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制2toolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 内部便签ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 挂起ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 解挂ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 到款ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量到款ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反取消ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 汇总ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 发票ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出ExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出文本ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出HtmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem导出;
        private DevExpress.XtraBars.BarButtonItem 保存barButtonItem;
        private DevExpress.XtraEditors.MemoEdit memo_otherMark;
        private System.Windows.Forms.GroupBox 客服备注groupBox;
        private DevExpress.XtraEditors.MemoEdit memo_customerService;
        private System.Windows.Forms.GroupBox 内部便签groupBox;
        private DevExpress.XtraEditors.MemoEdit memo_innerMark;
        private System.Windows.Forms.GroupBox 买家留言groupBox;
        private DevExpress.XtraEditors.MemoEdit memo_buyerLeaveMsg;
        private System.Windows.Forms.GroupBox 其他备注groupBox;
        private System.Windows.Forms.SplitContainer splitContainerControl4;
        private System.Windows.Forms.SplitContainer splitContainerControl3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem34;
        private DevExpress.XtraBars.BarButtonItem barButtonItem35;
        private DevExpress.XtraBars.BarButtonItem barButtonItem36;
        private DevExpress.XtraBars.BarButtonItem barButtonItem37;
        private DevExpress.XtraBars.BarButtonItem barButtonItem38;
        private DevExpress.XtraBars.BarButtonItem barButtonItem39;
        private DevExpress.XtraBars.BarButtonItem barButtonItem40;
        private DevExpress.XtraBars.BarButtonItem barButtonItem41;
        private DevExpress.XtraBars.BarButtonItem barButtonItem42;
        private DevExpress.XtraBars.BarButtonItem barButtonItem43;
        private DevExpress.XtraBars.BarButtonItem barButtonItem44;
        private DevExpress.XtraBars.BarButtonItem barButtonItem45;
        private DevExpress.XtraBars.BarButtonItem 开票标记barButtonItem32;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem35;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem36;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem37;
        private DevExpress.XtraBars.BarManager barManager_Invoice;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraGrid.GridControl gc_Invoice;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_Invoice;
        private DevExpress.XtraBars.BarDockControl barDockControl17;
        private DevExpress.XtraBars.BarDockControl barDockControl18;
        private DevExpress.XtraBars.BarDockControl barDockControl19;
        private DevExpress.XtraBars.BarDockControl barDockControl20;
        private DevExpress.XtraBars.BarButtonItem Invoice_Delete;
        private DevExpress.XtraBars.BarButtonItem Invoice_Save;
        private DevExpress.XtraBars.BarButtonItem Invoice_Refresh;
        private DevExpress.XtraTab.XtraTabPage 发票信息xtraTabPage;
    }
}
