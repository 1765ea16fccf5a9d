namespace VelraVia.UI
{
    partial class MergeOrderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeOrderForm));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            this.gc_mergeOrder = new DevExpress.XtraGrid.GridControl();
            this.gv_mergeOrder = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lbl_message = new DevExpress.XtraEditors.LabelControl();
            this.toolStrip_exec = new System.Windows.Forms.ToolStrip();
            this.toolStripBtn_exec = new System.Windows.Forms.ToolStripButton();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_mergeOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_mergeOrder)).BeginInit();
            this.toolStrip_exec.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.simplebtn_Max);
            this.groupControl1.Controls.Add(this.gc_mergeOrder);
            this.groupControl1.Controls.Add(this.lbl_message);
            this.groupControl1.Controls.Add(this.toolStrip_exec);
            this.groupControl1.Controls.Add(this.simplebtn_Close);
            this.groupControl1.Controls.Add(this.lbl_Esc);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(666, 329);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "合并";
            this.groupControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl1_MouseDown);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(624, 1);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 12;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // gc_mergeOrder
            // 
            this.gc_mergeOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_mergeOrder.Location = new System.Drawing.Point(2, 62);
            this.gc_mergeOrder.MainView = this.gv_mergeOrder;
            this.gc_mergeOrder.Name = "gc_mergeOrder";
            this.gc_mergeOrder.Size = new System.Drawing.Size(662, 265);
            this.gc_mergeOrder.TabIndex = 10;
            this.gc_mergeOrder.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_mergeOrder});
            // 
            // gv_mergeOrder
            // 
            this.gv_mergeOrder.GridControl = this.gc_mergeOrder;
            this.gv_mergeOrder.Name = "gv_mergeOrder";
            this.gv_mergeOrder.OptionsBehavior.Editable = false;
            this.gv_mergeOrder.OptionsView.ShowGroupPanel = false;
            this.gv_mergeOrder.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gv_mergeOrder_RowClick);
            this.gv_mergeOrder.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_mergeOrder_ColumnWidthChanged);
            this.gv_mergeOrder.ColumnPositionChanged += new System.EventHandler(this.gv_mergeOrder_ColumnPositionChanged);
            // 
            // lbl_message
            // 
            this.lbl_message.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_message.LineVisible = true;
            this.lbl_message.Location = new System.Drawing.Point(2, 48);
            this.lbl_message.Name = "lbl_message";
            this.lbl_message.Size = new System.Drawing.Size(460, 14);
            this.lbl_message.TabIndex = 11;
            this.lbl_message.Text = "说明 列表中所有订单将合并到所选订单中，合并后买家信息和快递信息将按选中的订单";
            // 
            // toolStrip_exec
            // 
            this.toolStrip_exec.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtn_exec});
            this.toolStrip_exec.Location = new System.Drawing.Point(2, 23);
            this.toolStrip_exec.Name = "toolStrip_exec";
            this.toolStrip_exec.Size = new System.Drawing.Size(662, 25);
            this.toolStrip_exec.TabIndex = 9;
            // 
            // toolStripBtn_exec
            // 
            this.toolStripBtn_exec.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtn_exec.Image")));
            this.toolStripBtn_exec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_exec.Name = "toolStripBtn_exec";
            this.toolStripBtn_exec.Size = new System.Drawing.Size(76, 22);
            this.toolStripBtn_exec.Text = "确认执行";
            this.toolStripBtn_exec.Click += new System.EventHandler(this.toolStripBtn_exec_Click);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(645, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(550, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // MergeOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 329);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MergeOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MergeOrderForm";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MergeOrderForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_mergeOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_mergeOrder)).EndInit();
            this.toolStrip_exec.ResumeLayout(false);
            this.toolStrip_exec.PerformLayout();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraGrid.GridControl gc_mergeOrder;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_mergeOrder;
        private System.Windows.Forms.ToolStrip toolStrip_exec;
        private System.Windows.Forms.ToolStripButton toolStripBtn_exec;
        private DevExpress.XtraEditors.LabelControl lbl_message;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
    }
}
