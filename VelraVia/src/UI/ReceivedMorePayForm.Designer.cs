namespace VelraVia.UI
{
    partial class ReceivedMorePayForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceivedMorePayForm));
            this.groupControl_receivedMore = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolStrip_exec = new System.Windows.Forms.ToolStrip();
            this.toolStripbtn_exec = new System.Windows.Forms.ToolStripButton();
            this.memo_mark = new DevExpress.XtraEditors.MemoEdit();
            this.lbl_mark = new DevExpress.XtraEditors.LabelControl();
            this.lue_payType = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_payType = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_receivedMore)).BeginInit();
            this.groupControl_receivedMore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.toolStrip_exec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_mark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_payType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_receivedMore
            // 
            this.groupControl_receivedMore.Controls.Add(this.simplebtn_Close);
            this.groupControl_receivedMore.Controls.Add(this.splitContainerControl1);
            this.groupControl_receivedMore.Controls.Add(this.lbl_Esc);
            this.groupControl_receivedMore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_receivedMore.Location = new System.Drawing.Point(0, 0);
            this.groupControl_receivedMore.Name = "groupControl_receivedMore";
            this.groupControl_receivedMore.Size = new System.Drawing.Size(193, 202);
            this.groupControl_receivedMore.TabIndex = 0;
            this.groupControl_receivedMore.Text = "批量到款";
            this.groupControl_receivedMore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_receivedMore_MouseDown);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(172, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 50;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.toolStrip_exec);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.memo_mark);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_mark);
            this.splitContainerControl1.Panel2.Controls.Add(this.lue_payType);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_payType);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(189, 177);
            this.splitContainerControl1.SplitterPosition = 29;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // toolStrip_exec
            // 
            this.toolStrip_exec.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripbtn_exec});
            this.toolStrip_exec.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_exec.Name = "toolStrip_exec";
            this.toolStrip_exec.Size = new System.Drawing.Size(189, 25);
            this.toolStrip_exec.TabIndex = 0;
            // 
            // toolStripbtn_exec
            // 
            this.toolStripbtn_exec.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_exec.Image")));
            this.toolStripbtn_exec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_exec.Name = "toolStripbtn_exec";
            this.toolStripbtn_exec.Size = new System.Drawing.Size(76, 22);
            this.toolStripbtn_exec.Text = "确认到款";
            this.toolStripbtn_exec.Click += new System.EventHandler(this.toolStripbtn_exec_Click);
            // 
            // memo_mark
            // 
            this.memo_mark.Location = new System.Drawing.Point(54, 38);
            this.memo_mark.Name = "memo_mark";
            this.memo_mark.Properties.MaxLength = 500;
            this.memo_mark.Size = new System.Drawing.Size(113, 95);
            this.memo_mark.TabIndex = 3;
            // 
            // lbl_mark
            // 
            this.lbl_mark.Location = new System.Drawing.Point(28, 40);
            this.lbl_mark.Name = "lbl_mark";
            this.lbl_mark.Size = new System.Drawing.Size(24, 14);
            this.lbl_mark.TabIndex = 2;
            this.lbl_mark.Text = "备注";
            // 
            // lue_payType
            // 
            this.lue_payType.Location = new System.Drawing.Point(54, 5);
            this.lue_payType.Name = "lue_payType";
            this.lue_payType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_payType.Properties.NullText = "";
            this.lue_payType.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_payType.Properties.ShowHeader = false;
            this.lue_payType.Size = new System.Drawing.Size(113, 21);
            this.lue_payType.TabIndex = 1;
            // 
            // lbl_payType
            // 
            this.lbl_payType.Location = new System.Drawing.Point(4, 8);
            this.lbl_payType.Name = "lbl_payType";
            this.lbl_payType.Size = new System.Drawing.Size(48, 14);
            this.lbl_payType.TabIndex = 0;
            this.lbl_payType.Text = "支付方式";
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(100, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 49;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // ReceivedMorePayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(193, 202);
            this.Controls.Add(this.groupControl_receivedMore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ReceivedMorePayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量到款";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_receivedMore)).EndInit();
            this.groupControl_receivedMore.ResumeLayout(false);
            this.groupControl_receivedMore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.toolStrip_exec.ResumeLayout(false);
            this.toolStrip_exec.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_mark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_payType.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.GroupControl groupControl_receivedMore;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.ToolStrip toolStrip_exec;
        private System.Windows.Forms.ToolStripButton toolStripbtn_exec;
        private DevExpress.XtraEditors.MemoEdit memo_mark;
        private DevExpress.XtraEditors.LabelControl lbl_mark;
        private DevExpress.XtraEditors.LookUpEdit lue_payType;
        private DevExpress.XtraEditors.LabelControl lbl_payType;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
    }
}
