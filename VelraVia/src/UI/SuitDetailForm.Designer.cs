namespace VelraVia.UI
{
    partial class SuitDetailForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuitDetailForm));
            this.groupControl_suit = new DevExpress.XtraEditors.GroupControl();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.删除套装明细toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.gridControl_suit = new DevExpress.XtraGrid.GridControl();
            this.gridView_suit = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_suit)).BeginInit();
            this.groupControl_suit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_suit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_suit)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_suit
            // 
            this.groupControl_suit.Controls.Add(this.lbl_Esc);
            this.groupControl_suit.Controls.Add(this.simplebtn_Close);
            this.groupControl_suit.Controls.Add(this.splitContainerControl1);
            this.groupControl_suit.Controls.Add(this.simplebtn_Max);
            this.groupControl_suit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_suit.Location = new System.Drawing.Point(0, 0);
            this.groupControl_suit.Name = "groupControl_suit";
            this.groupControl_suit.Size = new System.Drawing.Size(711, 395);
            this.groupControl_suit.TabIndex = 1;
            this.groupControl_suit.Text = "订单明细_套装明细";
            this.groupControl_suit.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_suit_MouseDoubleClick);
            this.groupControl_suit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_suit_MouseDown);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(588, 3);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 12;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(689, 0);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 14;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.toolStrip);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControl_suit);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(707, 370);
            this.splitContainerControl1.SplitterPosition = 29;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除套装明细toolStripButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(707, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // 删除套装明细toolStripButton
            // 
            this.删除套装明细toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("删除套装明细toolStripButton.Image")));
            this.删除套装明细toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.删除套装明细toolStripButton.Name = "删除套装明细toolStripButton";
            this.删除套装明细toolStripButton.Size = new System.Drawing.Size(100, 22);
            this.删除套装明细toolStripButton.Text = "删除套装明细";
            this.删除套装明细toolStripButton.Click += new System.EventHandler(this.删除套装明细toolStripButton_Click);
            // 
            // gridControl_suit
            // 
            this.gridControl_suit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_suit.Location = new System.Drawing.Point(0, 0);
            this.gridControl_suit.MainView = this.gridView_suit;
            this.gridControl_suit.Name = "gridControl_suit";
            this.gridControl_suit.Size = new System.Drawing.Size(707, 336);
            this.gridControl_suit.TabIndex = 0;
            this.gridControl_suit.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_suit});
            // 
            // gridView_suit
            // 
            this.gridView_suit.GridControl = this.gridControl_suit;
            this.gridView_suit.IndicatorWidth = 50;
            this.gridView_suit.Name = "gridView_suit";
            this.gridView_suit.OptionsBehavior.ReadOnly = true;
            this.gridView_suit.OptionsView.ColumnAutoWidth = false;
            this.gridView_suit.OptionsView.ShowGroupPanel = false;
            this.gridView_suit.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView_suit_CustomDrawRowIndicator);
            this.gridView_suit.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gridView_suit_ColumnWidthChanged);
            this.gridView_suit.ColumnPositionChanged += new System.EventHandler(this.gridView_suit_ColumnPositionChanged);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(663, 0);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 13;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // SuitDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(711, 395);
            this.Controls.Add(this.groupControl_suit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SuitDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SuitForm";
            this.Load += new System.EventHandler(this.SuitDetailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_suit)).EndInit();
            this.groupControl_suit.ResumeLayout(false);
            this.groupControl_suit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_suit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_suit)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.GroupControl groupControl_suit;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton 删除套装明细toolStripButton;
        private DevExpress.XtraGrid.GridControl gridControl_suit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_suit;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
    }
}
