namespace VelraVia.UI
{
    partial class SplitOrderForm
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
            this.groupControl_Split = new DevExpress.XtraEditors.GroupControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simplebtn_autoSplit = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_SplitByHand = new DevExpress.XtraEditors.SimpleButton();
            this.gc_orderSplit = new DevExpress.XtraGrid.GridControl();
            this.gv_orderSplit = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lbl_explainValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_explain = new DevExpress.XtraEditors.LabelControl();
            this.lbl_shopNameValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_shopName = new DevExpress.XtraEditors.LabelControl();
            this.lbl_orderIdValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_orderId = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Split)).BeginInit();
            this.groupControl_Split.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_orderSplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orderSplit)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_Split
            // 
            this.groupControl_Split.Controls.Add(this.panelControl1);
            this.groupControl_Split.Controls.Add(this.simplebtn_Close);
            this.groupControl_Split.Controls.Add(this.lbl_Esc);
            this.groupControl_Split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_Split.Location = new System.Drawing.Point(0, 0);
            this.groupControl_Split.Name = "groupControl_Split";
            this.groupControl_Split.Size = new System.Drawing.Size(584, 354);
            this.groupControl_Split.TabIndex = 0;
            this.groupControl_Split.Text = "拆分";
            this.groupControl_Split.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_Split_MouseDown);
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.simplebtn_autoSplit);
            this.panelControl1.Controls.Add(this.simplebtn_SplitByHand);
            this.panelControl1.Controls.Add(this.gc_orderSplit);
            this.panelControl1.Controls.Add(this.lbl_explainValue);
            this.panelControl1.Controls.Add(this.lbl_explain);
            this.panelControl1.Controls.Add(this.lbl_shopNameValue);
            this.panelControl1.Controls.Add(this.lbl_shopName);
            this.panelControl1.Controls.Add(this.lbl_orderIdValue);
            this.panelControl1.Controls.Add(this.lbl_orderId);
            this.panelControl1.Location = new System.Drawing.Point(5, 24);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(574, 325);
            this.panelControl1.TabIndex = 9;
            // 
            // simplebtn_autoSplit
            // 
            this.simplebtn_autoSplit.Location = new System.Drawing.Point(226, 114);
            this.simplebtn_autoSplit.Name = "simplebtn_autoSplit";
            this.simplebtn_autoSplit.Size = new System.Drawing.Size(60, 23);
            this.simplebtn_autoSplit.TabIndex = 26;
            this.simplebtn_autoSplit.Text = "自动拆分";
            this.simplebtn_autoSplit.Click += new System.EventHandler(this.simplebtn_autoSplit_Click);
            // 
            // simplebtn_SplitByHand
            // 
            this.simplebtn_SplitByHand.Location = new System.Drawing.Point(145, 114);
            this.simplebtn_SplitByHand.Name = "simplebtn_SplitByHand";
            this.simplebtn_SplitByHand.Size = new System.Drawing.Size(60, 23);
            this.simplebtn_SplitByHand.TabIndex = 25;
            this.simplebtn_SplitByHand.Text = "手动拆分";
            this.simplebtn_SplitByHand.Click += new System.EventHandler(this.simplebtn_SplitByHand_Click);
            // 
            // gc_orderSplit
            // 
            this.gc_orderSplit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gc_orderSplit.Location = new System.Drawing.Point(0, 143);
            this.gc_orderSplit.MainView = this.gv_orderSplit;
            this.gc_orderSplit.Name = "gc_orderSplit";
            this.gc_orderSplit.Size = new System.Drawing.Size(574, 182);
            this.gc_orderSplit.TabIndex = 24;
            this.gc_orderSplit.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_orderSplit});
            // 
            // gv_orderSplit
            // 
            this.gv_orderSplit.GridControl = this.gc_orderSplit;
            this.gv_orderSplit.Name = "gv_orderSplit";
            this.gv_orderSplit.OptionsCustomization.AllowFilter = false;
            this.gv_orderSplit.OptionsCustomization.AllowSort = false;
            this.gv_orderSplit.OptionsView.ColumnAutoWidth = false;
            this.gv_orderSplit.OptionsView.ShowGroupPanel = false;
            this.gv_orderSplit.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gv_orderSplit_RowClick);
            this.gv_orderSplit.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gv_orderSplit_RowCellClick);
            this.gv_orderSplit.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_orderSplit_ColumnWidthChanged);
            this.gv_orderSplit.ColumnPositionChanged += new System.EventHandler(this.gv_orderSplit_ColumnPositionChanged);
            this.gv_orderSplit.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gv_orderSplit_CellValueChanged);
            this.gv_orderSplit.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gv_orderSplit_ValidatingEditor);
            // 
            // lbl_explainValue
            // 
            this.lbl_explainValue.Location = new System.Drawing.Point(135, 81);
            this.lbl_explainValue.Name = "lbl_explainValue";
            this.lbl_explainValue.Size = new System.Drawing.Size(348, 14);
            this.lbl_explainValue.TabIndex = 23;
            this.lbl_explainValue.Text = "手动拆分必须至少选择一条产品记录，自动拆分与选择的产品无关";
            // 
            // lbl_explain
            // 
            this.lbl_explain.Location = new System.Drawing.Point(100, 81);
            this.lbl_explain.Name = "lbl_explain";
            this.lbl_explain.Size = new System.Drawing.Size(24, 14);
            this.lbl_explain.TabIndex = 22;
            this.lbl_explain.Text = "说明";
            // 
            // lbl_shopNameValue
            // 
            this.lbl_shopNameValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_shopNameValue.Location = new System.Drawing.Point(135, 49);
            this.lbl_shopNameValue.Name = "lbl_shopNameValue";
            this.lbl_shopNameValue.Size = new System.Drawing.Size(348, 14);
            this.lbl_shopNameValue.TabIndex = 21;
            // 
            // lbl_shopName
            // 
            this.lbl_shopName.Location = new System.Drawing.Point(76, 49);
            this.lbl_shopName.Name = "lbl_shopName";
            this.lbl_shopName.Size = new System.Drawing.Size(48, 14);
            this.lbl_shopName.TabIndex = 20;
            this.lbl_shopName.Text = "网店品名";
            // 
            // lbl_orderIdValue
            // 
            this.lbl_orderIdValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_orderIdValue.Location = new System.Drawing.Point(135, 17);
            this.lbl_orderIdValue.Name = "lbl_orderIdValue";
            this.lbl_orderIdValue.Size = new System.Drawing.Size(128, 14);
            this.lbl_orderIdValue.TabIndex = 19;
            // 
            // lbl_orderId
            // 
            this.lbl_orderId.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_orderId.Location = new System.Drawing.Point(76, 17);
            this.lbl_orderId.Name = "lbl_orderId";
            this.lbl_orderId.Size = new System.Drawing.Size(52, 14);
            this.lbl_orderId.TabIndex = 18;
            this.lbl_orderId.Text = "订单编号";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(564, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(493, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // SplitOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 354);
            this.Controls.Add(this.groupControl_Split);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplitOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "拆分";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_Split)).EndInit();
            this.groupControl_Split.ResumeLayout(false);
            this.groupControl_Split.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_orderSplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orderSplit)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupControl_Split;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simplebtn_autoSplit;
        private DevExpress.XtraEditors.SimpleButton simplebtn_SplitByHand;
        private DevExpress.XtraGrid.GridControl gc_orderSplit;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_orderSplit;
        private DevExpress.XtraEditors.LabelControl lbl_explainValue;
        private DevExpress.XtraEditors.LabelControl lbl_explain;
        private DevExpress.XtraEditors.LabelControl lbl_shopNameValue;
        private DevExpress.XtraEditors.LabelControl lbl_shopName;
        private DevExpress.XtraEditors.LabelControl lbl_orderIdValue;
        private DevExpress.XtraEditors.LabelControl lbl_orderId;
    }
}
