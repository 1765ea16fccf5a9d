namespace PelnoTix.UserControls
{
    partial class OrderEntryShoppingCartUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderEntryShoppingCartUserControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.Pic_gwccptp = new DevExpress.XtraEditors.PictureEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.btnExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtLastOrderNum = new System.Windows.Forms.TextBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.scShoppingCar = new System.Windows.Forms.SplitContainer();
            this.Dg_gwc = new DevExpress.XtraGrid.GridControl();
            this.gvShoppingCar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Lbl_gwcgjz = new DevExpress.XtraEditors.LabelControl();
            this.Txt_gwcgjz = new DevExpress.XtraEditors.TextEdit();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.Pic_gwccptp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.scShoppingCar.Panel1.SuspendLayout();
            this.scShoppingCar.Panel2.SuspendLayout();
            this.scShoppingCar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Dg_gwc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShoppingCar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_gwcgjz.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Pic_gwccptp
            // 
            this.Pic_gwccptp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Pic_gwccptp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Pic_gwccptp.Location = new System.Drawing.Point(0, 0);
            this.Pic_gwccptp.MenuManager = this.barManager1;
            this.Pic_gwccptp.Name = "Pic_gwccptp";
            this.Pic_gwccptp.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Pic_gwccptp.Properties.Appearance.Options.UseBackColor = true;
            this.Pic_gwccptp.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.Pic_gwccptp.Size = new System.Drawing.Size(318, 280);
            this.Pic_gwccptp.TabIndex = 11;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this.panelControl1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem3,
            this.btnExcel,
            this.barButtonItem6,
            this.barButtonItem7,
            this.barButtonItem8,
            this.barButtonItem5,
            this.barCheckItem1});
            this.barManager1.MaxItemId = 12;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExcel, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem7, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem1, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.DrawSizeGrip = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "添加产品";
            this.barButtonItem8.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem8.Glyph")));
            this.barButtonItem8.Id = 9;
            this.barButtonItem8.Name = "barButtonItem8";
            this.barButtonItem8.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem8.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem8_ItemClick);
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "订单确认生成";
            this.barButtonItem3.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem3.Glyph")));
            this.barButtonItem3.Id = 2;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem3.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick);
            // 
            // btnExcel
            // 
            this.btnExcel.Caption = "Excel导入";
            this.btnExcel.Glyph = ((System.Drawing.Image)(resources.GetObject("btnExcel.Glyph")));
            this.btnExcel.Id = 4;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick);
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "删除产品";
            this.barButtonItem6.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem6.Glyph")));
            this.barButtonItem6.Id = 7;
            this.barButtonItem6.Name = "barButtonItem6";
            this.barButtonItem6.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem6.Tag = "";
            this.barButtonItem6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem6_ItemClick);
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = "清空产品";
            this.barButtonItem7.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem7.Glyph")));
            this.barButtonItem7.Id = 8;
            this.barButtonItem7.Name = "barButtonItem7";
            this.barButtonItem7.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem7.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem7_ItemClick);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "查看运费";
            this.barButtonItem5.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem5.Glyph")));
            this.barButtonItem5.Id = 10;
            this.barButtonItem5.Name = "barButtonItem5";
            this.barButtonItem5.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick_2);
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "自定义运费";
            this.barCheckItem1.Glyph = ((System.Drawing.Image)(resources.GetObject("barCheckItem1.Glyph")));
            this.barCheckItem1.Id = 11;
            this.barCheckItem1.Name = "barCheckItem1";
            this.barCheckItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barCheckItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barCheckItem1.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem1_CheckedChanged);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(2, 2);
            this.barDockControlTop.Size = new System.Drawing.Size(1122, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(2, 313);
            this.barDockControlBottom.Size = new System.Drawing.Size(1122, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(2, 33);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 280);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1124, 33);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 280);
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this.txtLastOrderNum);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.scShoppingCar);
            this.panelControl1.Controls.Add(this.Lbl_gwcgjz);
            this.panelControl1.Controls.Add(this.Txt_gwcgjz);
            this.panelControl1.Controls.Add(this.barDockControlLeft);
            this.panelControl1.Controls.Add(this.barDockControlRight);
            this.panelControl1.Controls.Add(this.barDockControlBottom);
            this.panelControl1.Controls.Add(this.barDockControlTop);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1126, 315);
            this.panelControl1.TabIndex = 2;
            // 
            // txtLastOrderNum
            // 
            this.txtLastOrderNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastOrderNum.BackColor = System.Drawing.Color.White;
            this.txtLastOrderNum.Location = new System.Drawing.Point(715, 5);
            this.txtLastOrderNum.Name = "txtLastOrderNum";
            this.txtLastOrderNum.ReadOnly = true;
            this.txtLastOrderNum.Size = new System.Drawing.Size(142, 21);
            this.txtLastOrderNum.TabIndex = 14;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.BackColor = System.Drawing.Color.White;
            this.labelControl2.Location = new System.Drawing.Point(614, 10);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(96, 14);
            this.labelControl2.TabIndex = 13;
            this.labelControl2.Text = "上一条订单编号：";
            // 
            // scShoppingCar
            // 
            this.scShoppingCar.BackColor = System.Drawing.Color.Transparent;
            this.scShoppingCar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scShoppingCar.Location = new System.Drawing.Point(2, 33);
            this.scShoppingCar.Name = "scShoppingCar";
            // 
            // scShoppingCar.Panel1
            // 
            this.scShoppingCar.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.scShoppingCar.Panel1.Controls.Add(this.Dg_gwc);
            // 
            // scShoppingCar.Panel2
            // 
            this.scShoppingCar.Panel2.Controls.Add(this.Pic_gwccptp);
            this.scShoppingCar.Size = new System.Drawing.Size(1122, 280);
            this.scShoppingCar.SplitterDistance = 800;
            this.scShoppingCar.TabIndex = 26;
            this.scShoppingCar.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.scShoppingCar_SplitterMoved);
            // 
            // Dg_gwc
            // 
            this.Dg_gwc.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode2.RelationName = "Level2";
            gridLevelNode1.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            gridLevelNode1.RelationName = "Level1";
            this.Dg_gwc.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.Dg_gwc.Location = new System.Drawing.Point(0, 0);
            this.Dg_gwc.MainView = this.gvShoppingCar;
            this.Dg_gwc.Name = "Dg_gwc";
            this.Dg_gwc.Size = new System.Drawing.Size(800, 280);
            this.Dg_gwc.TabIndex = 6;
            this.Dg_gwc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvShoppingCar});
            this.Dg_gwc.Click += new System.EventHandler(this.Dg_gwc_Click);
            this.Dg_gwc.Resize += new System.EventHandler(this.Dg_gwc_Resize);
            // 
            // gvShoppingCar
            // 
            this.gvShoppingCar.GridControl = this.Dg_gwc;
            this.gvShoppingCar.Name = "gvShoppingCar";
            this.gvShoppingCar.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this.gvShoppingCar.OptionsBehavior.Editable = false;
            this.gvShoppingCar.OptionsBehavior.ReadOnly = true;
            this.gvShoppingCar.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvShoppingCar.OptionsSelection.MultiSelect = true;
            this.gvShoppingCar.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gvShoppingCar.OptionsView.ColumnAutoWidth = false;
            this.gvShoppingCar.OptionsView.ShowGroupPanel = false;
            this.gvShoppingCar.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView1_RowClick);
            this.gvShoppingCar.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvShoppingCar_CustomDrawRowIndicator);
            this.gvShoppingCar.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvShoppingCar_FocusedRowChanged);
            // 
            // Lbl_gwcgjz
            // 
            this.Lbl_gwcgjz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.Lbl_gwcgjz.Appearance.BackColor = System.Drawing.Color.White;
            this.Lbl_gwcgjz.Location = new System.Drawing.Point(878, 10);
            this.Lbl_gwcgjz.Name = "Lbl_gwcgjz";
            this.Lbl_gwcgjz.Size = new System.Drawing.Size(36, 14);
            this.Lbl_gwcgjz.TabIndex = 0;
            this.Lbl_gwcgjz.Text = "关键字";
            this.Lbl_gwcgjz.Visible = false;
            // 
            // Txt_gwcgjz
            // 
            this.Txt_gwcgjz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.Txt_gwcgjz.EditValue = "";
            this.Txt_gwcgjz.Location = new System.Drawing.Point(922, 5);
            this.Txt_gwcgjz.Name = "Txt_gwcgjz";
            this.Txt_gwcgjz.Size = new System.Drawing.Size(100, 21);
            this.Txt_gwcgjz.TabIndex = 0;
            this.Txt_gwcgjz.Visible = false;
            this.Txt_gwcgjz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_gwcgjz_KeyPress);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "Excel导入";
            this.barButtonItem4.Id = 3;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "删除";
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "修改";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // OrderEntryShoppingCartUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelControl1);
            this.Name = "OrderEntryShoppingCartUserControl";
            this.Size = new System.Drawing.Size(1126, 315);
            ((System.ComponentModel.ISupportInitialize)(this.Pic_gwccptp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.scShoppingCar.Panel1.ResumeLayout(false);
            this.scShoppingCar.Panel2.ResumeLayout(false);
            this.scShoppingCar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Dg_gwc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvShoppingCar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_gwcgjz.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl Dg_gwc;
        private DevExpress.XtraGrid.Views.Grid.GridView gvShoppingCar;
        private DevExpress.XtraEditors.LabelControl Lbl_gwcgjz;
        private DevExpress.XtraEditors.TextEdit Txt_gwcgjz;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraEditors.PictureEdit Pic_gwccptp;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem btnExcel;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.TextBox txtLastOrderNum;
        private System.Windows.Forms.SplitContainer scShoppingCar;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
    }
}
