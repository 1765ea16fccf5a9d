namespace PelnoTix.View
{
    partial class BatchInspectionForm
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gControlOrders = new DevExpress.XtraGrid.GridControl();
            this.gvOrders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gControlProduct = new DevExpress.XtraGrid.GridControl();
            this.gvProduct = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblBeginOrderNumber = new DevExpress.XtraEditors.LabelControl();
            this.lblEndOrderNumber = new DevExpress.XtraEditors.LabelControl();
            this.txtEndOrderNumber = new DevExpress.XtraEditors.TextEdit();
            this.txtStartOrderNumber = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblNormalOrderNumber = new DevExpress.XtraEditors.LabelControl();
            this.lblAbnormalOrderNumber = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.lblTotalOrderNumber = new DevExpress.XtraEditors.LabelControl();
            this.lblChecked = new DevExpress.XtraEditors.LabelControl();
            this.btnExecuteGoods = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtDistributionMember = new DevExpress.XtraEditors.TextEdit();
            this.txtChengZhongNum = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.checkCHZ = new DevExpress.XtraEditors.CheckEdit();
            this.checkDY = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gControlOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gControlProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndOrderNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStartOrderNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDistributionMember.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChengZhongNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCHZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDY.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gControlOrders
            // 
            gridLevelNode1.RelationName = "Level1";
            this.gControlOrders.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gControlOrders.Location = new System.Drawing.Point(25, 69);
            this.gControlOrders.MainView = this.gvOrders;
            this.gControlOrders.Name = "gControlOrders";
            this.gControlOrders.Size = new System.Drawing.Size(975, 275);
            this.gControlOrders.TabIndex = 5;
            this.gControlOrders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOrders});
            // 
            // gvOrders
            // 
            this.gvOrders.GridControl = this.gControlOrders;
            this.gvOrders.IndicatorWidth = 35;
            this.gvOrders.Name = "gvOrders";
            this.gvOrders.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gvOrders.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvOrders.OptionsView.ColumnAutoWidth = false;
            this.gvOrders.OptionsView.ShowGroupPanel = false;
            this.gvOrders.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvOrders_RowStyle);
            this.gvOrders.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvProduct_FocusedRowChanged);
            this.gvOrders.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvOrders_CellValueChanged);
            this.gvOrders.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvOrders_CellValueChanging);
            // 
            // gControlProduct
            // 
            this.gControlProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gControlProduct.Location = new System.Drawing.Point(25, 382);
            this.gControlProduct.MainView = this.gvProduct;
            this.gControlProduct.Name = "gControlProduct";
            this.gControlProduct.Size = new System.Drawing.Size(975, 233);
            this.gControlProduct.TabIndex = 6;
            this.gControlProduct.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvProduct});
            // 
            // gvProduct
            // 
            this.gvProduct.GridControl = this.gControlProduct;
            this.gvProduct.IndicatorWidth = 35;
            this.gvProduct.Name = "gvProduct";
            this.gvProduct.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gvProduct.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvProduct.OptionsView.ColumnAutoWidth = false;
            this.gvProduct.OptionsView.ShowGroupPanel = false;
            // 
            // lblBeginOrderNumber
            // 
            this.lblBeginOrderNumber.Location = new System.Drawing.Point(25, 19);
            this.lblBeginOrderNumber.Name = "lblBeginOrderNumber";
            this.lblBeginOrderNumber.Size = new System.Drawing.Size(48, 14);
            this.lblBeginOrderNumber.TabIndex = 7;
            this.lblBeginOrderNumber.Text = "开始单号";
            // 
            // lblEndOrderNumber
            // 
            this.lblEndOrderNumber.Location = new System.Drawing.Point(198, 19);
            this.lblEndOrderNumber.Name = "lblEndOrderNumber";
            this.lblEndOrderNumber.Size = new System.Drawing.Size(48, 14);
            this.lblEndOrderNumber.TabIndex = 7;
            this.lblEndOrderNumber.Text = "结束单号";
            // 
            // txtEndOrderNumber
            // 
            this.txtEndOrderNumber.Location = new System.Drawing.Point(251, 16);
            this.txtEndOrderNumber.Name = "txtEndOrderNumber";
            this.txtEndOrderNumber.Size = new System.Drawing.Size(110, 21);
            this.txtEndOrderNumber.TabIndex = 8;
            this.txtEndOrderNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEndOrderNumber_KeyDown);
            // 
            // txtStartOrderNumber
            // 
            this.txtStartOrderNumber.Location = new System.Drawing.Point(77, 16);
            this.txtStartOrderNumber.Name = "txtStartOrderNumber";
            this.txtStartOrderNumber.Size = new System.Drawing.Size(110, 21);
            this.txtStartOrderNumber.TabIndex = 9;
            this.txtStartOrderNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStartOrderNumber_KeyDown);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(198, 48);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(148, 14);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "单量大于1000时不允许校验";
            // 
            // lblNormalOrderNumber
            // 
            this.lblNormalOrderNumber.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNormalOrderNumber.Appearance.ForeColor = System.Drawing.Color.Green;
            this.lblNormalOrderNumber.Location = new System.Drawing.Point(880, 37);
            this.lblNormalOrderNumber.Name = "lblNormalOrderNumber";
            this.lblNormalOrderNumber.Size = new System.Drawing.Size(112, 19);
            this.lblNormalOrderNumber.TabIndex = 11;
            this.lblNormalOrderNumber.Text = "正常单数量：0";
            // 
            // lblAbnormalOrderNumber
            // 
            this.lblAbnormalOrderNumber.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbnormalOrderNumber.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblAbnormalOrderNumber.Location = new System.Drawing.Point(880, 12);
            this.lblAbnormalOrderNumber.Name = "lblAbnormalOrderNumber";
            this.lblAbnormalOrderNumber.Size = new System.Drawing.Size(112, 19);
            this.lblAbnormalOrderNumber.TabIndex = 12;
            this.lblAbnormalOrderNumber.Text = "异常单数量：0";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(786, 38);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(83, 23);
            this.simpleButton1.TabIndex = 13;
            this.simpleButton1.Text = "验货校验";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(25, 362);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(60, 14);
            this.labelControl2.TabIndex = 14;
            this.labelControl2.Text = "校验产品：";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.ForeColor = System.Drawing.Color.Red;
            this.labelControl3.Location = new System.Drawing.Point(173, 356);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(458, 14);
            this.labelControl3.TabIndex = 15;
            this.labelControl3.Text = "警：请再三确认，异常单与正常单 物理分开后再点击“执行验货”，以免将异常单发货。";
            // 
            // lblTotalOrderNumber
            // 
            this.lblTotalOrderNumber.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalOrderNumber.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.lblTotalOrderNumber.Location = new System.Drawing.Point(692, 356);
            this.lblTotalOrderNumber.Name = "lblTotalOrderNumber";
            this.lblTotalOrderNumber.Size = new System.Drawing.Size(55, 14);
            this.lblTotalOrderNumber.TabIndex = 16;
            this.lblTotalOrderNumber.Text = "总单量：0";
            // 
            // lblChecked
            // 
            this.lblChecked.Appearance.ForeColor = System.Drawing.Color.Green;
            this.lblChecked.Location = new System.Drawing.Point(780, 356);
            this.lblChecked.Name = "lblChecked";
            this.lblChecked.Size = new System.Drawing.Size(55, 14);
            this.lblChecked.TabIndex = 17;
            this.lblChecked.Text = "已勾选：0";
            // 
            // btnExecuteGoods
            // 
            this.btnExecuteGoods.Location = new System.Drawing.Point(868, 351);
            this.btnExecuteGoods.Name = "btnExecuteGoods";
            this.btnExecuteGoods.Size = new System.Drawing.Size(88, 23);
            this.btnExecuteGoods.TabIndex = 18;
            this.btnExecuteGoods.Text = "执行验货";
            this.btnExecuteGoods.Click += new System.EventHandler(this.btnExecuteGoods_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(375, 17);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(36, 14);
            this.labelControl4.TabIndex = 19;
            this.labelControl4.Text = "配货员";
            // 
            // txtDistributionMember
            // 
            this.txtDistributionMember.Location = new System.Drawing.Point(418, 14);
            this.txtDistributionMember.Name = "txtDistributionMember";
            this.txtDistributionMember.Size = new System.Drawing.Size(90, 21);
            this.txtDistributionMember.TabIndex = 20;
            // 
            // txtChengZhongNum
            // 
            this.txtChengZhongNum.Location = new System.Drawing.Point(693, 42);
            this.txtChengZhongNum.Name = "txtChengZhongNum";
            this.txtChengZhongNum.Size = new System.Drawing.Size(50, 21);
            this.txtChengZhongNum.TabIndex = 22;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(614, 45);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(72, 14);
            this.labelControl5.TabIndex = 21;
            this.labelControl5.Text = "批量称重重量";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(746, 45);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(13, 14);
            this.labelControl6.TabIndex = 23;
            this.labelControl6.Text = "kg";
            // 
            // checkCHZ
            // 
            this.checkCHZ.Location = new System.Drawing.Point(520, 45);
            this.checkCHZ.Name = "checkCHZ";
            this.checkCHZ.Properties.Caption = "批量称重";
            this.checkCHZ.Size = new System.Drawing.Size(89, 19);
            this.checkCHZ.TabIndex = 24;
            // 
            // checkDY
            // 
            this.checkDY.Location = new System.Drawing.Point(520, 14);
            this.checkDY.Name = "checkDY";
            this.checkDY.Properties.Caption = "打印时间相同";
            this.checkDY.Size = new System.Drawing.Size(100, 19);
            this.checkDY.TabIndex = 25;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(634, 16);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(180, 14);
            this.labelControl7.TabIndex = 26;
            this.labelControl7.Text = "勾选则筛选出打印时间相同的订单";
            // 
            // BatchInspectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1036, 627);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.checkDY);
            this.Controls.Add(this.checkCHZ);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.txtChengZhongNum);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.txtDistributionMember);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.btnExecuteGoods);
            this.Controls.Add(this.lblChecked);
            this.Controls.Add(this.lblTotalOrderNumber);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.lblAbnormalOrderNumber);
            this.Controls.Add(this.lblNormalOrderNumber);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtStartOrderNumber);
            this.Controls.Add(this.txtEndOrderNumber);
            this.Controls.Add(this.lblEndOrderNumber);
            this.Controls.Add(this.lblBeginOrderNumber);
            this.Controls.Add(this.gControlProduct);
            this.Controls.Add(this.gControlOrders);
            this.MaximizeBox = false;
            this.Name = "BatchInspectionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "团购验货";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BatchInspectionForm_FormClosing);
            this.Load += new System.EventHandler(this.BatchInspectionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gControlOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gControlProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndOrderNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStartOrderNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDistributionMember.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChengZhongNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCHZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkDY.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gControlOrders;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOrders;
        private DevExpress.XtraGrid.GridControl gControlProduct;
        private DevExpress.XtraGrid.Views.Grid.GridView gvProduct;
        private DevExpress.XtraEditors.LabelControl lblBeginOrderNumber;
        private DevExpress.XtraEditors.LabelControl lblEndOrderNumber;
        private DevExpress.XtraEditors.TextEdit txtEndOrderNumber;
        private DevExpress.XtraEditors.TextEdit txtStartOrderNumber;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblNormalOrderNumber;
        private DevExpress.XtraEditors.LabelControl lblAbnormalOrderNumber;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl lblTotalOrderNumber;
        private DevExpress.XtraEditors.LabelControl lblChecked;
        private DevExpress.XtraEditors.SimpleButton btnExecuteGoods;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit txtDistributionMember;
        private DevExpress.XtraEditors.TextEdit txtChengZhongNum;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckEdit checkCHZ;
        private DevExpress.XtraEditors.CheckEdit checkDY;
        private DevExpress.XtraEditors.LabelControl labelControl7;
    }
}
