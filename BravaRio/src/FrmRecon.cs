/*
 * Shows receipts in a filter-and-grid window, with tabs below for the focused receipt's lines, a
 * separately searched receivable list and its verification history. The constructor builds the
 * controls and binds every filter combo from one server call. ControlInitial, called afterwards,
 * sets the window title, and that title later decides the receivable type sent by the query,
 * delete and verification handlers. Searching fills the receipt grid, and focusing a receipt loads
 * its lines and history. Delete, manual verification and automatic verification read the ticked
 * rows, check their 核销状态 text, call the server and then re-run the searches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using BravaRio.Common;

namespace BravaRio
{
    /// <summary>
    /// 收款单管理模块
    /// </summary>
    public class FrmRecon : BravaRio.FrmBase
    {
        /// <summary>
        /// Holds components created against it. In the shown designer code only barManager1 is
        /// constructed with this container, so disposing it releases the toolbar manager.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>   
        /// 清理所有正在使用的资源   
        /// </summary>   
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>   
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose. When disposing is false, or
            // the container was never created, only the base dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in every case, after the container has been handled.
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>   
        /// 设计器支持所需的方法 - 不要   
        /// 使用代码编辑器修改   
        /// 此方法的内容。   
        /// </summary>   
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.txtClientid = new DevExpress.XtraEditors.TextEdit();
            this.lblClientid = new DevExpress.XtraEditors.LabelControl();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbVerificationStatus = new System.Windows.Forms.ComboBox();
            this.cmdDilivery = new System.Windows.Forms.ComboBox();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.cmbDistributor = new System.Windows.Forms.ComboBox();
            this.cmbClearForm = new System.Windows.Forms.ComboBox();
            this.cmbStorage = new System.Windows.Forms.ComboBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.cmbGatheringType = new System.Windows.Forms.ComboBox();
            this.cmbDateType = new System.Windows.Forms.ComboBox();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.txtOrderNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lblDistribution = new DevExpress.XtraEditors.LabelControl();
            this.lblOrderNum = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.lblDateType = new DevExpress.XtraEditors.LabelControl();
            this.gcGatheringList = new DevExpress.XtraGrid.GridControl();
            this.gvGatheringList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.btnItemSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemImport = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnItemVerificate = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gcDetailList = new DevExpress.XtraGrid.GridControl();
            this.gvDetailList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnselect_all = new DevExpress.XtraEditors.SimpleButton();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.btnVer = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.txtKey = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.cmbDateType1 = new System.Windows.Forms.ComboBox();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.cmbKeyType = new System.Windows.Forms.ComboBox();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.gcReceivableList = new DevExpress.XtraGrid.GridControl();
            this.gvReceivableList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.gcVerDe = new DevExpress.XtraGrid.GridControl();
            this.gvVerDe = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1.BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.splitContainerControl2.BeginInit();
            this.splitContainerControl2.SuspendLayout();
            this.txtClientid.Properties.BeginInit();
            this.txtOrderNum.Properties.BeginInit();
            this.gcGatheringList.BeginInit();
            this.gvGatheringList.BeginInit();
            this.barManager1.BeginInit();
            this.xtraTabControl1.BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.gcDetailList.BeginInit();
            this.gvDetailList.BeginInit();
            this.xtraTabPage3.SuspendLayout();
            this.splitContainerControl3.BeginInit();
            this.splitContainerControl3.SuspendLayout();
            this.txtKey.Properties.BeginInit();
            this.gcReceivableList.BeginInit();
            this.gvReceivableList.BeginInit();
            this.xtraTabPage1.SuspendLayout();
            this.gcVerDe.BeginInit();
            this.gvVerDe.BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1058, 488);
            this.splitContainerControl1.SplitterPosition = 204;
            this.splitContainerControl1.TabIndex = 9;
            this.splitContainerControl1.Text = "splitContainerControl2";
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
            this.splitContainerControl2.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.splitContainerControl2.Panel1.Controls.Add(this.txtClientid);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblClientid);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbBank);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl1);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbVerificationStatus);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmdDilivery);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbShopList);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDistributor);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbClearForm);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbStorage);
            this.splitContainerControl2.Panel1.Controls.Add(this.dtpEnd);
            this.splitContainerControl2.Panel1.Controls.Add(this.dtpBegin);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbGatheringType);
            this.splitContainerControl2.Panel1.Controls.Add(this.cmbDateType);
            this.splitContainerControl2.Panel1.Controls.Add(this.btnSearch);
            this.splitContainerControl2.Panel1.Controls.Add(this.txtOrderNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl4);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl9);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDistribution);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblOrderNum);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl2);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl8);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl7);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl6);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl3);
            this.splitContainerControl2.Panel1.Controls.Add(this.labelControl16);
            this.splitContainerControl2.Panel1.Controls.Add(this.lblDateType);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.splitContainerControl2.Panel2.Controls.Add(this.gcGatheringList);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl3);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl4);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl2);
            this.splitContainerControl2.Panel2.Controls.Add(this.barDockControl1);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1058, 279);
            this.splitContainerControl2.SplitterPosition = 93;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // txtClientid
            // 
            this.txtClientid.Location = new System.Drawing.Point(808, 33);
            this.txtClientid.Name = "txtClientid";
            this.txtClientid.Size = new System.Drawing.Size(121, 21);
            this.txtClientid.TabIndex = 77;
            // 
            // lblClientid
            // 
            this.lblClientid.Location = new System.Drawing.Point(766, 36);
            this.lblClientid.Name = "lblClientid";
            this.lblClientid.Size = new System.Drawing.Size(36, 14);
            this.lblClientid.TabIndex = 78;
            this.lblClientid.Text = "买家ID";
            // 
            // cmbBank
            // 
            this.cmbBank.FormattingEnabled = true;
            this.cmbBank.Location = new System.Drawing.Point(808, 5);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(121, 22);
            this.cmbBank.TabIndex = 75;
            this.cmbBank.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(754, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 76;
            this.labelControl1.Text = "银行账户";
            // 
            // cmbVerificationStatus
            // 
            this.cmbVerificationStatus.FormattingEnabled = true;
            this.cmbVerificationStatus.Location = new System.Drawing.Point(442, 36);
            this.cmbVerificationStatus.Name = "cmbVerificationStatus";
            this.cmbVerificationStatus.Size = new System.Drawing.Size(121, 22);
            this.cmbVerificationStatus.TabIndex = 56;
            this.cmbVerificationStatus.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmdDilivery
            // 
            this.cmdDilivery.FormattingEnabled = true;
            this.cmdDilivery.Location = new System.Drawing.Point(627, 7);
            this.cmdDilivery.Name = "cmdDilivery";
            this.cmdDilivery.Size = new System.Drawing.Size(121, 22);
            this.cmdDilivery.TabIndex = 60;
            this.cmdDilivery.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(627, 36);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 64;
            this.cmbShopList.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbDistributor
            // 
            this.cmbDistributor.FormattingEnabled = true;
            this.cmbDistributor.Location = new System.Drawing.Point(442, 64);
            this.cmbDistributor.Name = "cmbDistributor";
            this.cmbDistributor.Size = new System.Drawing.Size(121, 22);
            this.cmbDistributor.TabIndex = 57;
            this.cmbDistributor.Visible = false;
            this.cmbDistributor.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbClearForm
            // 
            this.cmbClearForm.FormattingEnabled = true;
            this.cmbClearForm.Location = new System.Drawing.Point(442, 7);
            this.cmbClearForm.Name = "cmbClearForm";
            this.cmbClearForm.Size = new System.Drawing.Size(121, 22);
            this.cmbClearForm.TabIndex = 55;
            this.cmbClearForm.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbStorage
            // 
            this.cmbStorage.FormattingEnabled = true;
            this.cmbStorage.Location = new System.Drawing.Point(66, 37);
            this.cmbStorage.Name = "cmbStorage";
            this.cmbStorage.Size = new System.Drawing.Size(121, 22);
            this.cmbStorage.TabIndex = 55;
            this.cmbStorage.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(251, 37);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(121, 22);
            this.dtpEnd.TabIndex = 51;
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(251, 9);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(121, 22);
            this.dtpBegin.TabIndex = 49;
            // 
            // cmbGatheringType
            // 
            this.cmbGatheringType.FormattingEnabled = true;
            this.cmbGatheringType.Location = new System.Drawing.Point(251, 64);
            this.cmbGatheringType.Name = "cmbGatheringType";
            this.cmbGatheringType.Size = new System.Drawing.Size(121, 22);
            this.cmbGatheringType.TabIndex = 47;
            this.cmbGatheringType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // cmbDateType
            // 
            this.cmbDateType.FormattingEnabled = true;
            this.cmbDateType.Location = new System.Drawing.Point(66, 9);
            this.cmbDateType.Name = "cmbDateType";
            this.cmbDateType.Size = new System.Drawing.Size(121, 22);
            this.cmbDateType.TabIndex = 47;
            this.cmbDateType.TextChanged += new System.EventHandler(this.cmb_TextChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(808, 63);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 20);
            this.btnSearch.TabIndex = 65;
            this.btnSearch.Text = "查询";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtOrderNum
            // 
            this.txtOrderNum.Location = new System.Drawing.Point(66, 66);
            this.txtOrderNum.Name = "txtOrderNum";
            this.txtOrderNum.Size = new System.Drawing.Size(121, 21);
            this.txtOrderNum.TabIndex = 59;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(571, 9);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 66;
            this.labelControl4.Text = "快递公司";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(597, 37);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 70;
            this.labelControl9.Text = "店铺";
            // 
            // lblDistribution
            // 
            this.lblDistribution.Location = new System.Drawing.Point(400, 65);
            this.lblDistribution.Name = "lblDistribution";
            this.lblDistribution.Size = new System.Drawing.Size(36, 14);
            this.lblDistribution.TabIndex = 69;
            this.lblDistribution.Text = "分销商";
            this.lblDistribution.Visible = false;
            // 
            // lblOrderNum
            // 
            this.lblOrderNum.Location = new System.Drawing.Point(12, 69);
            this.lblOrderNum.Name = "lblOrderNum";
            this.lblOrderNum.Size = new System.Drawing.Size(48, 14);
            this.lblOrderNum.TabIndex = 68;
            this.lblOrderNum.Text = "订单编号";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(34, 39);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(24, 14);
            this.labelControl2.TabIndex = 71;
            this.labelControl2.Text = "仓库";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(386, 12);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 14);
            this.labelControl8.TabIndex = 67;
            this.labelControl8.Text = "结算方式";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(197, 41);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 63;
            this.labelControl7.Text = "结束时间";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(198, 12);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 61;
            this.labelControl6.Text = "开始时间";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(197, 67);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 14);
            this.labelControl3.TabIndex = 46;
            this.labelControl3.Text = "收款类型";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(386, 38);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(48, 14);
            this.labelControl16.TabIndex = 48;
            this.labelControl16.Text = "核销状态";
            // 
            // lblDateType
            // 
            this.lblDateType.Location = new System.Drawing.Point(12, 12);
            this.lblDateType.Name = "lblDateType";
            this.lblDateType.Size = new System.Drawing.Size(48, 14);
            this.lblDateType.TabIndex = 46;
            this.lblDateType.Text = "日期类型";
            // 
            // gcGatheringList
            // 
            this.gcGatheringList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcGatheringList.Location = new System.Drawing.Point(0, 24);
            this.gcGatheringList.MainView = this.gvGatheringList;
            this.gcGatheringList.MenuManager = this.barManager1;
            this.gcGatheringList.Name = "gcGatheringList";
            this.gcGatheringList.Size = new System.Drawing.Size(1054, 153);
            this.gcGatheringList.TabIndex = 14;
            this.gcGatheringList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvGatheringList});
            // 
            // gvGatheringList
            // 
            this.gvGatheringList.GridControl = this.gcGatheringList;
            this.gvGatheringList.Name = "gvGatheringList";
            this.gvGatheringList.OptionsView.ColumnAutoWidth = false;
            this.gvGatheringList.OptionsView.ShowGroupPanel = false;
            this.gvGatheringList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            this.gvGatheringList.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gvGatheringList_RowCellStyle);
            this.gvGatheringList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvGatheringList_FocusedRowChanged);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this.splitContainerControl2.Panel2;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnItemSelectAll,
            this.btnItemImport,
            this.btnItemAdd,
            this.btnItemDelete,
            this.btnItemVerificate});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 6;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatLocation = new System.Drawing.Point(271, 277);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnItemVerificate)});
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // btnItemSelectAll
            // 
            this.btnItemSelectAll.Caption = "全选(&A)";
            this.btnItemSelectAll.Glyph = global::BravaRio.Properties.Resources.对号;
            this.btnItemSelectAll.Id = 0;
            this.btnItemSelectAll.Name = "btnItemSelectAll";
            this.btnItemSelectAll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSelectAll_ItemClick);
            // 
            // btnItemImport
            // 
            this.btnItemImport.Caption = "导入CSV";
            this.btnItemImport.Glyph = global::BravaRio.Properties.Resources.Excel;
            this.btnItemImport.Id = 1;
            this.btnItemImport.Name = "btnItemImport";
            this.btnItemImport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemImport_ItemClick);
            // 
            // btnItemAdd
            // 
            this.btnItemAdd.Caption = "新增";
            this.btnItemAdd.Glyph = global::BravaRio.Properties.Resources.修改对象;
            this.btnItemAdd.Id = 3;
            this.btnItemAdd.Name = "btnItemAdd";
            this.btnItemAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemAdd_ItemClick);
            // 
            // btnItemDelete
            // 
            this.btnItemDelete.Caption = "删除";
            this.btnItemDelete.Glyph = global::BravaRio.Properties.Resources.删除对象;
            this.btnItemDelete.Id = 4;
            this.btnItemDelete.Name = "btnItemDelete";
            this.btnItemDelete.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemDelete_ItemClick);
            // 
            // btnItemVerificate
            // 
            this.btnItemVerificate.Caption = "自动核销";
            this.btnItemVerificate.Glyph = global::BravaRio.Properties.Resources.设置;
            this.btnItemVerificate.Id = 5;
            this.btnItemVerificate.Name = "btnItemVerificate";
            this.btnItemVerificate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnItemVerificate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnItemVerificate_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(1054, 24);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 177);
            this.barDockControl2.Size = new System.Drawing.Size(1054, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 24);
            this.barDockControl3.Size = new System.Drawing.Size(0, 153);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(1054, 24);
            this.barDockControl4.Size = new System.Drawing.Size(0, 153);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.xtraTabControl1.Appearance.Options.UseBackColor = true;
            this.xtraTabControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl1.Size = new System.Drawing.Size(1058, 204);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage1});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gcDetailList);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1052, 177);
            this.xtraTabPage2.Text = "收款明细";
            // 
            // gcDetailList
            // 
            this.gcDetailList.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.gcDetailList.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcDetailList.Location = new System.Drawing.Point(0, 0);
            this.gcDetailList.MainView = this.gvDetailList;
            this.gcDetailList.Name = "gcDetailList";
            this.gcDetailList.Size = new System.Drawing.Size(1052, 177);
            this.gcDetailList.TabIndex = 0;
            this.gcDetailList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDetailList});
            // 
            // gvDetailList
            // 
            this.gvDetailList.GridControl = this.gcDetailList;
            this.gvDetailList.Name = "gvDetailList";
            this.gvDetailList.OptionsView.ColumnAutoWidth = false;
            this.gvDetailList.OptionsView.ShowGroupPanel = false;
            this.gvDetailList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            this.gvDetailList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDetailList_FocusedRowChanged);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.splitContainerControl3);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(1052, 177);
            this.xtraTabPage3.Text = "应收单列表";
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl3.Horizontal = false;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Controls.Add(this.btnselect_all);
            this.splitContainerControl3.Panel1.Controls.Add(this.dateTimePicker2);
            this.splitContainerControl3.Panel1.Controls.Add(this.btnVer);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl12);
            this.splitContainerControl3.Panel1.Controls.Add(this.txtKey);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl11);
            this.splitContainerControl3.Panel1.Controls.Add(this.simpleButton1);
            this.splitContainerControl3.Panel1.Controls.Add(this.cmbDateType1);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl15);
            this.splitContainerControl3.Panel1.Controls.Add(this.dateTimePicker1);
            this.splitContainerControl3.Panel1.Controls.Add(this.cmbKeyType);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl13);
            this.splitContainerControl3.Panel1.Controls.Add(this.labelControl14);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Controls.Add(this.gcReceivableList);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(1052, 177);
            this.splitContainerControl3.SplitterPosition = 108;
            this.splitContainerControl3.TabIndex = 10;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // btnselect_all
            // 
            this.btnselect_all.Location = new System.Drawing.Point(11, 41);
            this.btnselect_all.Name = "btnselect_all";
            this.btnselect_all.Size = new System.Drawing.Size(75, 20);
            this.btnselect_all.TabIndex = 78;
            this.btnselect_all.Text = "全选(&A)";
            this.btnselect_all.Click += new System.EventHandler(this.btnselect_all_Click);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(439, 9);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(121, 22);
            this.dateTimePicker2.TabIndex = 66;
            // 
            // btnVer
            // 
            this.btnVer.Location = new System.Drawing.Point(108, 41);
            this.btnVer.Name = "btnVer";
            this.btnVer.Size = new System.Drawing.Size(75, 20);
            this.btnVer.TabIndex = 77;
            this.btnVer.Text = "核销";
            this.btnVer.Click += new System.EventHandler(this.btnVer_Click);
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(8, 15);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(48, 14);
            this.labelControl12.TabIndex = 62;
            this.labelControl12.Text = "日期类型";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(843, 10);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(121, 21);
            this.txtKey.TabIndex = 75;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(189, 15);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(48, 14);
            this.labelControl11.TabIndex = 65;
            this.labelControl11.Text = "开始时间";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(982, 9);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 20);
            this.simpleButton1.TabIndex = 76;
            this.simpleButton1.Text = "查询";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // cmbDateType1
            // 
            this.cmbDateType1.FormattingEnabled = true;
            this.cmbDateType1.Location = new System.Drawing.Point(62, 12);
            this.cmbDateType1.Name = "cmbDateType1";
            this.cmbDateType1.Size = new System.Drawing.Size(121, 22);
            this.cmbDateType1.TabIndex = 63;
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(801, 15);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(36, 14);
            this.labelControl15.TabIndex = 74;
            this.labelControl15.Text = "关键字";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy\'/\'MM\'/\'dd HH\':\'mm\':\'ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(243, 9);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(121, 22);
            this.dateTimePicker1.TabIndex = 64;
            // 
            // cmbKeyType
            // 
            this.cmbKeyType.FormattingEnabled = true;
            this.cmbKeyType.Location = new System.Drawing.Point(648, 9);
            this.cmbKeyType.Name = "cmbKeyType";
            this.cmbKeyType.Size = new System.Drawing.Size(121, 22);
            this.cmbKeyType.TabIndex = 71;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(385, 15);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(48, 14);
            this.labelControl13.TabIndex = 67;
            this.labelControl13.Text = "结束时间";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(582, 15);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(60, 14);
            this.labelControl14.TabIndex = 72;
            this.labelControl14.Text = "关键字类型";
            // 
            // gcReceivableList
            // 
            this.gcReceivableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcReceivableList.Location = new System.Drawing.Point(0, 0);
            this.gcReceivableList.MainView = this.gvReceivableList;
            this.gcReceivableList.Name = "gcReceivableList";
            this.gcReceivableList.Size = new System.Drawing.Size(1052, 108);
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
            this.gvReceivableList.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            this.gvReceivableList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDetailList_FocusedRowChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gcVerDe);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1052, 177);
            this.xtraTabPage1.Text = "核销详情";
            // 
            // gcVerDe
            // 
            this.gcVerDe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVerDe.Location = new System.Drawing.Point(0, 0);
            this.gcVerDe.MainView = this.gvVerDe;
            this.gcVerDe.Name = "gcVerDe";
            this.gcVerDe.Size = new System.Drawing.Size(1052, 177);
            this.gcVerDe.TabIndex = 1;
            this.gcVerDe.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVerDe});
            // 
            // gvVerDe
            // 
            this.gvVerDe.GridControl = this.gcVerDe;
            this.gvVerDe.Name = "gvVerDe";
            this.gvVerDe.OptionsView.ColumnAutoWidth = false;
            this.gvVerDe.OptionsView.ShowGroupPanel = false;
            this.gvVerDe.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvGatheringList_CustomDrawRowIndicator);
            this.gvVerDe.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDetailList_FocusedRowChanged);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 166);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1058, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 166);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 190);
            this.barDockControlBottom.Size = new System.Drawing.Size(1058, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1058, 24);
            // 
            // FrmRecon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1058, 488);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "FrmRecon";
            this.Text = "收款单";
            this.splitContainerControl1.EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.splitContainerControl2.EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            this.txtClientid.Properties.EndInit();
            this.txtOrderNum.Properties.EndInit();
            this.gcGatheringList.EndInit();
            this.gvGatheringList.EndInit();
            this.barManager1.EndInit();
            this.xtraTabControl1.EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.gcDetailList.EndInit();
            this.gvDetailList.EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            this.splitContainerControl3.EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            this.txtKey.Properties.EndInit();
            this.gcReceivableList.EndInit();
            this.gvReceivableList.EndInit();
            this.xtraTabPage1.ResumeLayout(false);
            this.gcVerDe.EndInit();
            this.gvVerDe.EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Outer vertical split. FixedPanel is Panel2, so the tab area below keeps its 204-pixel
        /// height when the window is resized, and the filter and receipt area absorbs the change.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl gcDetailList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetailList;
        private DevExpress.XtraGrid.GridControl gcReceivableList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceivableList;
        /// <summary>
        /// Upper half of splitContainerControl1: filter panel above, receipt grid and toolbar
        /// below, split at 93 pixels.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        /// <summary>
        /// Its Form is splitContainerControl2.Panel2, so the toolbar docks above the receipt grid
        /// through barDockControl1 to barDockControl4 rather than on the window itself.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        /// <summary>
        /// Receipt grid. Each successful search replaces its DataSource with a copy of the returned
        /// table.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcGatheringList;
        private DevExpress.XtraGrid.Views.Grid.GridView gvGatheringList;
        private ComboBox cmbVerificationStatus;
        private ComboBox cmdDilivery;
        private ComboBox cmbShopList;
        private ComboBox cmbDistributor;
        private ComboBox cmbStorage;
        private DateTimePicker dtpEnd;
        private DateTimePicker dtpBegin;
        private ComboBox cmbDateType;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.TextEdit txtOrderNum;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl lblDistribution;
        private DevExpress.XtraEditors.LabelControl lblOrderNum;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl lblDateType;
        private ComboBox cmbClearForm;
        private DevExpress.XtraBars.BarButtonItem btnItemSelectAll;
        private DevExpress.XtraBars.BarButtonItem btnItemImport;
        private DevExpress.XtraBars.BarButtonItem btnItemAdd;
        private DevExpress.XtraBars.BarButtonItem btnItemDelete;
        private DevExpress.XtraBars.BarButtonItem btnItemVerificate;
        private ComboBox cmbBank;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Buyer ID filter. Its text is trimmed before the search, and an empty box is sent as an
        /// empty string.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtClientid;
        private DevExpress.XtraEditors.LabelControl lblClientid;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        /// <summary>
        /// Keyword for the receivable search. Unlike the receipt search's text boxes, it is sent
        /// untrimmed.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtKey;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private ComboBox cmbKeyType;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        /// <summary>
        /// End bound of the receivable search. dateTimePicker1 is the start bound, and both are
        /// seeded from saved values in table 12.
        /// </summary>
        private DateTimePicker dateTimePicker2;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DateTimePicker dateTimePicker1;
        private ComboBox cmbDateType1;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.SimpleButton btnVer;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Verification history grid for the focused receipt, filled from table 2 of the detail
        /// lookup.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcVerDe;
        private DevExpress.XtraGrid.Views.Grid.GridView gvVerDe;
        private DevExpress.XtraEditors.SimpleButton btnselect_all;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        /// <summary>
        /// Starts at 0, so the first row of each grid shows the focus glyph before any row has been
        /// focused.
        /// </summary>
        private int SelectRowsNum = 0;
        /// <summary>
        /// Receipt type filter, bound from table 13. It is the last list MenuListLoad binds.
        /// </summary>
        private ComboBox cmbGatheringType;
        private DevExpress.XtraEditors.LabelControl labelControl3;

        /// <summary>
        /// The order here matters. The controls must exist before MenuListLoad binds its combos to
        /// them.
        /// </summary>
        public FrmRecon()
        {
            // ControlInitial is not called here. Until it runs, the title stays 收款单 and every
            // handler treats the form as the retail type.
            InitializeComponent();
            MyHelper.SetFormICO(this);
            // Makes a server call while the form is still being constructed. If it reports an
            // error, the message is raised before the window is shown.
            MenuListLoad();
        }

        /// <summary>
        /// 控件与窗体类型识别
        /// </summary>
        public void ControlInitial()
        {
            //零售类型
            if (OpeType.Equals(Common.Common.BillType.retail))
            {
                // These titles matter beyond display: the query, delete and verification handlers
                // compare this.Text against them to pick the receivable type sent to the server.
                this.Text = "零售收款单";
            }
            //分销类型
            else if (OpeType.Equals(Common.Common.BillType.distribution))
            {
                this.Text = "分销收款单";
                // The distributor filter is shown only for distribution receipts. It is still read
                // on every search.
                cmbDistributor.Visible = true;
                lblDistribution.Visible = true;
            }
            //货到付款类型
            else if (OpeType.Equals(Common.Common.BillType.cashondelivery))
            {
                // No else follows this branch. Any other OpeType keeps the designer title 收款单,
                // which the handlers map to 零售买家.
                this.Text = "货到付款收款单";
            }
            
        }

        /// <summary>
        /// 加载下拉列表
        /// </summary>
        public void MenuListLoad()
        {
            // The result is read by fixed table index. Tables 1–8 and 13 bind the receipt filters,
            // 10–11 bind the receivable filters, and 9 and 12 hold saved filter values. A missing
            // table leaves its combo unbound.
            DataSet dsMenuList = new DataSet();
            // A new BLL object is created for each call, and its Err property is checked right
            // after the call to tell success from failure.
            Server.BLL.SystemShowServerBLL SystemShowBll = new Server.BLL.SystemShowServerBLL();
            // Table 0 of the result is never read here. Lists start at index 1.
            dsMenuList = SystemShowBll.SelectMenuListRecon();
            // On error nothing is bound, and a later search then fails on the unbound combos.
            if (string.IsNullOrEmpty(SystemShowBll.Err))
            {
                //日期类型
                if (dsMenuList.Tables.Count > 1)
                {
                    // Each list combo shows column objjc and returns column objname as
                    // SelectedValue. Every list table bound in this method uses the same pair.
                    cmbDateType.DataSource = dsMenuList.Tables[1];
                    cmbDateType.DisplayMember = "objjc";
                    cmbDateType.ValueMember = "objname";
                }
                //结算方式
                if (dsMenuList.Tables.Count > 2)
                {
                    cmbClearForm.DataSource = dsMenuList.Tables[2];
                    cmbClearForm.DisplayMember = "objjc";
                    cmbClearForm.ValueMember = "objname";
                }
                //核销状态
                if (dsMenuList.Tables.Count > 3)
                {
                    cmbVerificationStatus.DataSource = dsMenuList.Tables[3];
                    cmbVerificationStatus.DisplayMember = "objjc";
                    cmbVerificationStatus.ValueMember = "objname";
                }
                //库房
                if (dsMenuList.Tables.Count > 4)
                {
                    cmbStorage.DataSource = dsMenuList.Tables[4];
                    cmbStorage.DisplayMember = "objjc";
                    cmbStorage.ValueMember = "objname";
                }
                //快递公司
                if (dsMenuList.Tables.Count > 5)
                {
                    cmdDilivery.DataSource = dsMenuList.Tables[5];
                    cmdDilivery.DisplayMember = "objjc";
                    cmdDilivery.ValueMember = "objname";
                }
                //店铺
                if (dsMenuList.Tables.Count > 6)
                {
                    cmbShopList.DataSource = dsMenuList.Tables[6];
                    cmbShopList.DisplayMember = "objjc";
                    cmbShopList.ValueMember = "objname";
                }
                //分销商
                if (dsMenuList.Tables.Count > 7)
                {
                    cmbDistributor.DataSource = dsMenuList.Tables[7];
                    cmbDistributor.DisplayMember = "objjc";
                    cmbDistributor.ValueMember = "objname";
                }
                //银行账户
                if (dsMenuList.Tables.Count > 8)
                {
                    cmbBank.DataSource = dsMenuList.Tables[8];
                    cmbBank.DisplayMember = "objjc";
                    cmbBank.ValueMember = "objname";
                }
               
                //记录值
                if (dsMenuList.Tables.Count > 9)
                {
                    // Only the first row of the saved-values table is applied, and only for the
                    // columns it actually contains.
                    if (dsMenuList.Tables[9].Rows.Count > 0)
                    {
                        // Saved values are applied after tables 1–8 are bound, because
                        // SelectedValue can only pick from an existing data source.
                        if (dsMenuList.Tables[9].Columns.Contains("日期类型"))
                        {
                            // When the saved value matches no objname in the bound list, the combo
                            // ends with no selection. A later search then hits the null
                            // SelectedValue case described in btnSearch_Click.
                            cmbDateType.SelectedValue = dsMenuList.Tables[9].Rows[0]["日期类型"].ToString();
                        }
                        if (dsMenuList.Tables[9].Columns.Contains("开始时间"))
                        {
                            // The stored string is parsed as a date by the picker, so its format
                            // must be one the current culture accepts.
                            dtpBegin.Text = dsMenuList.Tables[9].Rows[0]["开始时间"].ToString();
                        }
                        if (dsMenuList.Tables[9].Columns.Contains("结束时间"))
                        {
                            dtpEnd.Text = dsMenuList.Tables[9].Rows[0]["结束时间"].ToString();
                        }

                        if (dsMenuList.Tables[9].Columns.Contains("结算方式"))
                        {
                            cmbClearForm.SelectedValue = dsMenuList.Tables[9].Rows[0]["结算方式"].ToString();
                        }
                        if (dsMenuList.Tables[9].Columns.Contains("核销状态"))
                        {
                            cmbVerificationStatus.SelectedValue = dsMenuList.Tables[9].Rows[0]["核销状态"].ToString();
                        }

                        if (dsMenuList.Tables[9].Columns.Contains("库房"))
                        {
                            cmbStorage.SelectedValue = dsMenuList.Tables[9].Rows[0]["库房"].ToString();
                        }
                        // The saved column is named 快递, not the label text 快递公司. Both names must
                        // match what the server returns.
                        if (dsMenuList.Tables[9].Columns.Contains("快递"))
                        {
                            cmdDilivery.SelectedValue = dsMenuList.Tables[9].Rows[0]["快递"].ToString();
                        }
                        if (dsMenuList.Tables[9].Columns.Contains("店铺"))
                        {
                            cmbShopList.SelectedValue = dsMenuList.Tables[9].Rows[0]["店铺"].ToString();
                        }
                        if (dsMenuList.Tables[9].Columns.Contains("分销商"))
                        {
                            cmbDistributor.SelectedValue = dsMenuList.Tables[9].Rows[0]["分销商"].ToString();
                        }
                        if (dsMenuList.Tables[9].Columns.Contains("银行账户"))
                        {
                            cmbBank.SelectedValue = dsMenuList.Tables[9].Rows[0]["银行账户"].ToString();
                        }
                    }
                }
                //应收单日期类型
                if (dsMenuList.Tables.Count > 10)
                {
                    // The receivable tab has its own date-type list, separate from the receipt
                    // list in table 1.
                    cmbDateType1.DataSource = dsMenuList.Tables[10];
                    cmbDateType1.DisplayMember = "objjc";
                    cmbDateType1.ValueMember = "objname";
                }
                //关键字类型
                if (dsMenuList.Tables.Count > 11)
                {
                    cmbKeyType.DataSource = dsMenuList.Tables[11];
                    cmbKeyType.DisplayMember = "objjc";
                    cmbKeyType.ValueMember = "objname";
                }
                //记录值
                if (dsMenuList.Tables.Count > 12)
                {
                    // Applied after tables 10 and 11 are bound, for the same reason as the receipt
                    // filters.
                    if (dsMenuList.Tables[12].Rows.Count > 0)
                    {
                        // Uses the same column name as the receipt filters' 日期类型 but reads it from
                        // table 12, so the two tabs can start on different date types.
                        if (dsMenuList.Tables[12].Columns.Contains("日期类型"))
                        {
                            cmbDateType1.SelectedValue = dsMenuList.Tables[12].Rows[0]["日期类型"].ToString();
                        }
                        if (dsMenuList.Tables[12].Columns.Contains("开始时间"))
                        {
                            dateTimePicker1.Text = dsMenuList.Tables[12].Rows[0]["开始时间"].ToString();
                        }
                        if (dsMenuList.Tables[12].Columns.Contains("结束时间"))
                        {
                            dateTimePicker2.Text = dsMenuList.Tables[12].Rows[0]["结束时间"].ToString();
                        }

                        if (dsMenuList.Tables[12].Columns.Contains("关键字类型"))
                        {
                            cmbKeyType.SelectedValue = dsMenuList.Tables[12].Rows[0]["关键字类型"].ToString();
                        }
                    }
                }
                //收款类型
                if (dsMenuList.Tables.Count > 13)
                {
                    // The receipt type combo has no saved value and starts on its first item.
                    cmbGatheringType.DataSource = dsMenuList.Tables[13];
                    cmbGatheringType.DisplayMember = "objjc";
                    cmbGatheringType.ValueMember = "objname";
                }

            }
            else
            {
                MyHelper.ShowMessage("提示", SystemShowBll.Err, "提示");
            }
        }

        #region 全选
        /// <summary>
        /// 
        /// 全选与取消全选
        /// 
        /// </summary>
        private void bbiSelectAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Works on the receipt grid only. btnselect_all_Click calls the same helper for the
            // receivable grid.
            SelectAll(gvGatheringList,gcGatheringList,btnItemSelectAll);
        }

        #endregion

        /// <summary>
        /// 
        /// 查询收款单信息
        /// 
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string ControlType;
            string DateType;
            string StorageName;
            string ExpressName;
            string ShopName;
            string ClientID;
            string CLType;
            string BankName;
            string VeriStatusName;
            string OrderNum;
            string Distributor;
            string cboGatheringType;
            // Every filter combo must already be bound and hold a selection. Otherwise
            // SelectedValue is null and ToString throws, and nothing here catches it.
            // cmbDistributor is read even when hidden for non-distribution types.
            ControlType = Common.Common.GetText(OpeType);
            DateType = cmbDateType.SelectedValue.ToString();
            ExpressName = cmdDilivery.SelectedValue.ToString();
            ShopName = cmbShopList.SelectedValue.ToString();
            // Trimmed, so a box holding only spaces is sent as an empty string.
            ClientID = txtClientid.Text.Trim();
            CLType = cmbClearForm.SelectedValue.ToString();
            BankName = cmbBank.SelectedValue.ToString();
            VeriStatusName = cmbVerificationStatus.SelectedValue.ToString();
            StorageName = cmbStorage.SelectedValue.ToString();
            OrderNum = txtOrderNum.Text.Trim();
            Distributor = cmbDistributor.SelectedValue.ToString();
            // cmbGatheringType is bound from table 13, so a menu result with 13 or fewer tables
            // leaves it unbound and this read fails.
            cboGatheringType = cmbGatheringType.SelectedValue.ToString();

            DataSet dsGatheringList = new DataSet();
            Server.BLL.WFPUSER_T0802ServerBLL ReconBLL = new Server.BLL.WFPUSER_T0802ServerBLL();

            // Each bound is passed as a yyyy-MM-dd date plus separate two-digit hour, minute and
            // second strings. A time of 13:05:09 goes out as "13", "05", "09".
            dsGatheringList = ReconBLL.SelectRecon(DateType
                , dtpBegin.Value.ToString("yyyy-MM-dd"), dtpBegin.Value.ToString("HH"), dtpBegin.Value.ToString("mm"), dtpBegin.Value.ToString("ss")
                , dtpEnd.Value.ToString("yyyy-MM-dd"), dtpEnd.Value.ToString("HH"), dtpEnd.Value.ToString("mm"), dtpEnd.Value.ToString("ss")
                , ExpressName, ShopName, ClientID, CLType, BankName, VeriStatusName, StorageName, OrderNum, Distributor, ControlType, cboGatheringType);
            // On error the DataSource is left as it was, so the previous receipt rows stay on
            // screen.
            if (string.IsNullOrEmpty(ReconBLL.Err))
            {
                //收款单信息
                if (dsGatheringList.Tables.Count > 1)
                {
                    // Receipt rows come from the second returned table, and the first is not used.
                    // Copy gives the grid its own table, detached from the returned DataSet.
                    gcGatheringList.DataSource=dsGatheringList.Tables[1].Copy();
                }
            }
            else
            { 
                MyHelper.ShowMessage("提示",ReconBLL.Err,"提示");
            }
            // Widens the indicator column so it has room for the row numbers drawn in
            // CustomDrawRowIndicator.
            gvGatheringList.IndicatorWidth = 60;
        }

        /// <summary>
        /// Column options are set from this event rather than after binding, so they apply to
        /// whatever columns a search returns.
        /// </summary>
        private void gvGatheringList_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Runs for every cell but changes column-level options. Objid is hidden, and only the
            // 选择 checkbox column stays editable, which is the column the selection helpers read.
            switch (e.Column.FieldName)
            {
                case "Objid":
                    // Hidden from view only. The bound table still holds Objid for every row.
                    e.Column.Visible = false;
                    break;
                case "选择":
                    e.Column.OptionsColumn.AllowEdit = true;
                    break;
                default:
                    // Every other column is read-only, including any new column the server adds.
                    e.Column.OptionsColumn.AllowEdit = false;
                    break;

            }
        }

        /// <summary>
        /// 加载收款单明细信息
        /// </summary>
        private void gvGatheringList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int focusedrowcount = e.FocusedRowHandle;
            // Data rows have non-negative handles. Negative handles, such as when no row is
            // focused, are ignored, so the detail tabs keep their previous contents.
            if (focusedrowcount > -1)
            {
                // Records the focused handle so that CustomDrawRowIndicator draws the focus glyph
                // on this row.
                SelectRowsNum = focusedrowcount;
                DisplayReconDetail(focusedrowcount);
            }
        }

        /// <summary>
        /// 
        /// 加载订单明细信息
        /// 
        /// </summary>
        private void DisplayReconDetail(int Rowcount)
        {
            try
            {
                // Detail is loaded only when the focused row has a receipt number. Any exception
                // in the lookup is reduced to one generic message.
                if (gvGatheringList.GetRowCellValue(Rowcount, "收款单编号") != null)
                {
                    Server.BLL.WFPUSER_T0802ServerBLL ReconBLL = new Server.BLL.WFPUSER_T0802ServerBLL();
                    DataSet dsReconDetail = new DataSet();

                    // The receipt number is read from the grid again and passed in string form as
                    // the only key for the detail lookup.
                    dsReconDetail = ReconBLL.SelectReconDetail(gvGatheringList.GetRowCellValue(Rowcount, "收款单编号").ToString());
                    // On error neither detail grid is touched, so both keep the previous receipt's
                    // rows.
                    if (string.IsNullOrEmpty(ReconBLL.Err))
                    {
                        //订单明细
                        if (dsReconDetail.Tables.Count > 1)
                        {
                            // Table 1 fills the detail tab and table 2 the verification history
                            // tab. A shorter result leaves the older grid contents in place.
                            gcDetailList.DataSource = dsReconDetail.Tables[1].Copy();

                        }
                        //核销详情
                        if (dsReconDetail.Tables.Count > 2)
                        {
                            gcVerDe.DataSource = dsReconDetail.Tables[2].Copy();

                        }
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", ReconBLL.Err, "提示");
                    }
                }
            }
            catch
            {
                // The catch covers the grid reads as well as the server call and the rebinding.
                MyHelper.ShowMessage("提示", "订单明细加载错误！", "提示");
            }
        }

        /// <summary>
        /// 
        /// 加载应收单
        /// 
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                string DateType;
                string KType;
                string key;
                string ReceiveType;
                // The receivable type is chosen by comparing the window title against the exact
                // strings set in ControlInitial. If ControlInitial never ran, or a title string is
                // changed in only one place, this falls through to 零售买家. The same mapping is
                // repeated in the delete and verification handlers and must stay in step.
                if (this.Text == "分销收款单")
                {
                    ReceiveType = "分销商";
                }
                else if (this.Text == "货到付款收款单")
                {
                    ReceiveType = "货到付款";
                }
                else
                {
                    ReceiveType = "零售买家";
                }
                // Same precondition as the receipt search: both combos must be bound and have a
                // selection. Here a failure is caught and shown as a load error.
                DateType = cmbDateType1.SelectedValue.ToString();
                KType = cmbKeyType.SelectedValue.ToString();
                // Sent as typed, so leading or trailing spaces reach the server.
                key = txtKey.Text;

                Server.BLL.WFPUSER_T0802ServerBLL ReceivaBLL = new Server.BLL.WFPUSER_T0802ServerBLL();
                DataSet dsReceiv = new DataSet();

                // Bounds are split into date, hour, minute and second strings in the same way as
                // the receipt search.
                dsReceiv = ReceivaBLL.SelectAccountList(DateType, dateTimePicker1.Value.ToString("yyyy-MM-dd") , dateTimePicker1.Value.ToString("HH"), dateTimePicker1.Value.ToString("mm"), dateTimePicker1.Value.ToString("ss"), dateTimePicker2.Value.ToString("yyyy-MM-dd"), dateTimePicker2.Value.ToString("HH"), dateTimePicker2.Value.ToString("mm"), dateTimePicker2.Value.ToString("ss"), KType, key, ReceiveType);
                if (string.IsNullOrEmpty(ReceivaBLL.Err))
                {
                    // Rows come from the second returned table, as in the receipt search. On error
                    // or a short result the receivable grid keeps its previous rows.
                    if (dsReceiv.Tables.Count > 1)
                    {
                        gcReceivableList.DataSource = dsReceiv.Tables[1].Copy();
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", ReceivaBLL.Err, "提示");
                }
            }
            catch
            {
                MyHelper.ShowMessage("提示", "应收单加载错误！", "提示");
            }
        }

        private void btnItemAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FrmAddRecon de = new FrmAddRecon();
            // The add dialog receives the window title, which carries the receipt type.
            de.strFrmType = this.Text;
            de.StartPosition = FormStartPosition.CenterParent;
            // ShowDialog blocks, so the refresh below runs only after the add dialog has closed.
            de.ShowDialog();

            // Refreshes the receipt list however the dialog was closed.
            btnSearch_Click(sender,e);
        }
        /// <summary>
        /// 删除按钮单击事件
        /// </summary>
        private void btnItemDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataSet dsReconList = new DataSet();
            DataTable dtSeleCount = new DataTable();

            // Commits a checkbox edit that is still open, so the tick just clicked is included in
            // the selection read below. Without this, the last row changed can be missed.
            gcGatheringList.FocusedView.CloseEditor();
            // Pushes the committed cell value into the row, so the selection read below sees it.
            gcGatheringList.FocusedView.UpdateCurrentRow();

            //获取选中行数
            dtSeleCount = GetDgvToTableSelect(gvGatheringList);
            // A null result and an empty table both count as nothing ticked.
            if (dtSeleCount == null || dtSeleCount.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何收款单，无法进行删除操作！", "提示");
            }
            else
            {
                // MessageBoxButtons.YesNo offers only Yes and No, so answering No is the only way
                // to cancel here.
                System.Windows.Forms.DialogResult dr = MessageBox.Show("确认是否删除选中的收款单", "", System.Windows.Forms.MessageBoxButtons.YesNo);
                if (dr == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                for (int index = 0; index < dtSeleCount.Rows.Count; index++)
                {
                    // Deletion needs every ticked row to read exactly 未核销. Any other status,
                    // including an empty one, blocks the whole batch. The check runs only after
                    // the user has already confirmed.
                    if (dtSeleCount.Rows[index]["核销状态"].ToString() != "未核销")
                    {
                        MyHelper.ShowMessage("提示", "勾选的列中存在已核销列，无法进行删除操作！", "提示");
                        // Returns before anything is sent, so no ticked receipt is deleted when
                        // even one fails the check.
                        return;
                    }
                }


                //加入信息至Dataset
                dsReconList.Tables.Add(dtSeleCount);

                string ReceiveType;
                // Example of the mapping: a window titled 零售收款单, or one still titled 收款单, sends
                // 零售买家.
                if (this.Text == "分销收款单")
                {
                    ReceiveType = "分销商";
                }
                else if (this.Text == "货到付款收款单")
                {
                    ReceiveType = "货到付款";
                }
                else
                {
                    ReceiveType = "零售买家";
                }

                Server.BLL.WFPUSER_T0802ServerBLL ReconBLL = new Server.BLL.WFPUSER_T0802ServerBLL();
                DataSet dsReturn = new DataSet();

                //调用方法
                dsReturn = ReconBLL.DeleteRecon(dsReconList,ReceiveType);
                // On a server error nothing is reloaded, and the ticks and rows stay as they were.
                if (string.IsNullOrEmpty(ReconBLL.Err))
                {
                    //执行结果
                    if (dsReturn.Tables.Count > 1)
                    {
                        // A non-empty first cell of table 1 carries the success message. Otherwise
                        // the message, if any, is read from table 2. The receipt list is refreshed
                        // in both cases.
                        if (!string.IsNullOrEmpty(dsReturn.Tables[1].Rows[0][0].ToString()))
                        {
                            //删除成功
                            MyHelper.ShowMessage("提示", dsReturn.Tables[1].Rows[0][0].ToString(), "提示");
                            btnSearch_Click(sender,e);
                        }
                        else
                        {
                            if (dsReturn.Tables.Count > 2)
                            {
                                // Table 2 is read only when it exists. Without it no message is
                                // shown, but the list is still reloaded.
                                MyHelper.ShowMessage("提示", dsReturn.Tables[2].Rows[0][0].ToString(), "提示");
                            }
                            btnSearch_Click(sender, e);
                        }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", ReconBLL.Err, "提示");
                }
            }
        }

        /// <summary>
        /// 导入收款单按钮单击事件
        /// </summary>
        private void btnItemImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // No refresh follows an import, so new receipts appear only after the next search.
            FrmImportBill de = new FrmImportBill();
            de.StartPosition = FormStartPosition.CenterParent;
            de.ShowDialog();
        }

        /// <summary>
        /// 进行平账操作
        /// </summary>
        private void btnVer_Click(object sender, EventArgs e)
        {
            // dsReconList gathers the two tables sent to VerificateRecon: the ticked receipt
            // first, then the ticked receivables.
            DataSet dsReconList = new DataSet();
            DataSet dsReceivableList = new DataSet();
            DataTable dtSeleCount = new DataTable();

            // Commits a pending tick in the receipt grid, as the delete handler does.
            gcGatheringList.FocusedView.CloseEditor();
            gcGatheringList.FocusedView.UpdateCurrentRow();

            //获取选中行数
            dtSeleCount = GetDgvToTableSelect(gvGatheringList);
            if (dtSeleCount == null || dtSeleCount.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何收款单，无法进行核销操作！", "提示");
            }
            else if (dtSeleCount.Rows.Count > 1)
            {
                // Manual matching pairs exactly one receipt with any number of ticked receivables.
                MyHelper.ShowMessage("提示", "仅支持勾选单条收款单！", "提示");
                // Nothing has been sent at this point, so returning leaves both grids unchanged.
                return;
            }
            else
            {
                // The loop runs only once here, because this branch is reached only with exactly
                // one ticked receipt.
                for (int index = 0; index < dtSeleCount.Rows.Count; index++)
                {
                    // Only the exact text 已核销 blocks verification. Other statuses pass here, even
                    // though they would block deletion.
                    if (dtSeleCount.Rows[index]["核销状态"].ToString() == "已核销")
                    {
                        MyHelper.ShowMessage("提示", "勾选的收款单存在已经核销收款单，无法进行核销操作！", "提示");
                        return;
                    }
                }
                //加入信息至Dataset
                dsReconList.Tables.Add(dtSeleCount);

                // dtSeleCount is reassigned below, but the receipt table already added stays in
                // dsReconList. The DataSet ends with receipts at index 0 and receivables at index
                // 1.
                dsReceivableList = new DataSet();
                // The receivable grid's pending edit is committed separately, because its ticks
                // are held in a different view.
                gcReceivableList.FocusedView.CloseEditor();
                gcReceivableList.FocusedView.UpdateCurrentRow();

                //获取选中行数
                dtSeleCount = GetDgvToTableSelect(gvReceivableList);
                if (dtSeleCount == null || dtSeleCount.Rows.Count == 0)
                {
                    MyHelper.ShowMessage("提示", "没有勾选任何应收单，无法进行删除操作！", "提示");
                    // Returning here drops dsReconList with the receipt table already added.
                    // Nothing is sent without at least one ticked receivable.
                    return;
                }
                else
                {
                    for (int index = 0; index < dtSeleCount.Rows.Count; index++)
                    {
                        // Same rule as for the receipt: only the exact text 已核销 rejects a
                        // receivable.
                        if (dtSeleCount.Rows[index]["核销状态"].ToString() == "已核销")
                        {
                            MyHelper.ShowMessage("提示", "勾选的应收单存在已经核销应收单，无法进行核销操作！", "提示");
                            return;
                        }
                    }
                    //加入信息至Dataset
                    dsReconList.Tables.Add(dtSeleCount);

                    string ReceiveType;
                    // Same title-to-type mapping as the delete and receivable-search handlers.
                    if (this.Text == "分销收款单")
                    {
                        ReceiveType = "分销商";
                    }
                    else if (this.Text == "货到付款收款单")
                    {
                        ReceiveType = "货到付款";
                    }
                    else
                    {
                        ReceiveType = "零售买家";
                    }

                    Server.BLL.WFPUSER_T0802ServerBLL VerBLL = new Server.BLL.WFPUSER_T0802ServerBLL();
                    DataSet dsReturn = new DataSet();

                    //调用方法
                    dsReturn = VerBLL.VerificateRecon(dsReconList,ReceiveType);
                    // On a server error neither grid is reloaded.
                    if (string.IsNullOrEmpty(VerBLL.Err))
                    {
                        //执行结果
                        if (dsReturn.Tables.Count > 1)
                        {
                            // An empty result message is reported as a failed verification, yet
                            // both lists are still reloaded.
                            if (!string.IsNullOrEmpty(dsReturn.Tables[1].Rows[0][0].ToString()))
                            {
                                MyHelper.ShowMessage("提示", dsReturn.Tables[1].Rows[0][0].ToString(), "提示");
                                //加载
                                btnSearch_Click(sender, e);
                                // Reloads both lists with the filters currently on screen, so the
                                // new verification status shows in both grids.
                                simpleButton1_Click(sender, e);
                            }
                            else
                            {
                                MyHelper.ShowMessage("提示", "返回信息为空，核销失败！", "提示");
                                //加载
                                btnSearch_Click(sender, e);
                                // simpleButton1_Click catches its own exceptions, so a failed
                                // receivable reload shows its own message after this one.
                                simpleButton1_Click(sender, e);
                            }
                        }
                    }
                    else
                    {
                        MyHelper.ShowMessage("提示", VerBLL.Err, "提示");
                    }
                }
            }
        }

        /// <summary>
        /// 自动核销
        /// </summary>
        private void btnItemVerificate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the receipt table goes into this DataSet. AutoVerificateRecon receives no
            // receivable rows from this window.
            DataSet dsReconList = new DataSet();
            DataTable dtSeleCount = new DataTable();

            // Commits a pending tick in the receipt grid before the selection is read.
            gcGatheringList.FocusedView.CloseEditor();
            gcGatheringList.FocusedView.UpdateCurrentRow();

            //获取选中行数
            dtSeleCount = GetDgvToTableSelect(gvGatheringList);
            if (dtSeleCount == null || dtSeleCount.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有勾选任何收款单，无法进行核销操作！", "提示");
            }
            else
            {
                // Unlike manual matching, automatic verification accepts any number of ticked
                // receipts.
                for (int index = 0; index < dtSeleCount.Rows.Count; index++)
                {
                    if (dtSeleCount.Rows[index]["核销状态"].ToString() == "已核销")
                    {
                        MyHelper.ShowMessage("提示", "勾选的列中存在已核销列，无法进行核销操作！", "提示");
                        // Returns before the server call, so no ticked receipt is verified when
                        // even one is already 已核销.
                        return;
                    }
                }

                //加入信息至Dataset
                dsReconList.Tables.Add(dtSeleCount);

                string ReceiveType;
                if (this.Text == "分销收款单")
                {
                    ReceiveType = "分销商";
                }
                else if (this.Text == "货到付款收款单")
                {
                    ReceiveType = "货到付款";
                }
                else
                {
                    ReceiveType = "零售买家";
                }

                Server.BLL.WFPUSER_T0802ServerBLL VerBLL = new Server.BLL.WFPUSER_T0802ServerBLL();
                DataSet dsReturn = new DataSet();

                //调用方法
                dsReturn = VerBLL.AutoVerificateRecon(dsReconList);
                // On a server error neither list is reloaded.
                if (string.IsNullOrEmpty(VerBLL.Err))
                {
                    //执行结果
                    if (dsReturn.Tables.Count > 1)
                    {
                        if (!string.IsNullOrEmpty(dsReturn.Tables[1].Rows[0][0].ToString()))
                        {
                            MyHelper.ShowMessage("提示", dsReturn.Tables[1].Rows[0][0].ToString(), "提示");
                            //加载
                            btnSearch_Click(sender, e);
                            // Re-queries the receivable tab with its current filters, even if that
                            // tab has never been searched.
                            simpleButton1_Click(sender, e);
                        }
                        else
                        {
                            MyHelper.ShowMessage("提示", "返回信息为空，核销失败！", "提示");
                            //加载
                            btnSearch_Click(sender, e);
                            simpleButton1_Click(sender, e);
                        }
                    }
                }
                else
                {
                    MyHelper.ShowMessage("提示", VerBLL.Err, "提示");
                }
            }
        }

        /// <summary>
        /// 全选与取消全选
        /// </summary>
        private void btnselect_all_Click(object sender, EventArgs e)
        {
            // Passes the receivable grid and its own button, in the same way
            // bbiSelectAll_ItemClick does for receipts.
            SelectAll(gvReceivableList, gcReceivableList, btnselect_all);
        }

        private void gvDetailList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // This handler is shared by the detail, receivable and verification grids. Focusing a
            // row in any of them moves the glyph shown in the receipt grid as well.
            if (e.FocusedRowHandle > 0)
            {
                SelectRowsNum = e.FocusedRowHandle;
            }
        }
        /// <summary>   
        /// 添加行号   
        /// </summary>   
        /// <param name="sender"></param>   
        /// <param name="e"></param>   
        private void gvGatheringList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Only the receipt grid's indicator column is widened, in btnSearch_Click. The other
            // grids that share this handler draw their numbers at the default width.
            if (e.Info.IsRowIndicator)
            {
                // Row handles are zero-based, so handle 0 is shown as row 1.
                e.Info.DisplayText = (e.RowHandle + 1).ToString();

                // SelectRowsNum is one field shared by every grid that uses this handler. The
                // focus glyph is drawn on the row with that handle in all of them, not only in the
                // grid that was clicked.
                if (e.RowHandle == SelectRowsNum)
                {
                    // Image 0 marks the row whose handle matches SelectRowsNum. -1 clears the
                    // image on every other row.
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }

        /// <summary>
        /// Every filter combo in the top panel forwards TextChanged here. The receivable tab's
        /// combos are not wired to this handler.
        /// </summary>
        private void cmb_TextChanged(object sender, EventArgs e)
        {
            // Only ComboBox controls may be wired to this handler, because the cast throws for any
            // other sender.
            cmdTextChanged((ComboBox)sender, e);
        }
    }
}
