namespace VelraVia.UI
{
    partial class ModifyExpressForm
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
            this.groupControl_modify = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_confirm = new DevExpress.XtraEditors.SimpleButton();
            this.lue_express = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_express = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_modify)).BeginInit();
            this.groupControl_modify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lue_express.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_modify
            // 
            this.groupControl_modify.Controls.Add(this.simplebtn_confirm);
            this.groupControl_modify.Controls.Add(this.lue_express);
            this.groupControl_modify.Controls.Add(this.lbl_express);
            this.groupControl_modify.Controls.Add(this.simplebtn_Close);
            this.groupControl_modify.Controls.Add(this.lbl_Esc);
            this.groupControl_modify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_modify.Location = new System.Drawing.Point(0, 0);
            this.groupControl_modify.Name = "groupControl_modify";
            this.groupControl_modify.Size = new System.Drawing.Size(263, 152);
            this.groupControl_modify.TabIndex = 0;
            this.groupControl_modify.Text = "批量修改快递";
            this.groupControl_modify.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_modify_MouseDown);
            // 
            // simplebtn_confirm
            // 
            this.simplebtn_confirm.Location = new System.Drawing.Point(98, 94);
            this.simplebtn_confirm.Name = "simplebtn_confirm";
            this.simplebtn_confirm.Size = new System.Drawing.Size(79, 23);
            this.simplebtn_confirm.TabIndex = 36;
            this.simplebtn_confirm.Text = "确定";
            this.simplebtn_confirm.Click += new System.EventHandler(this.simplebtn_confirm_Click);
            // 
            // lue_express
            // 
            this.lue_express.Location = new System.Drawing.Point(98, 54);
            this.lue_express.Name = "lue_express";
            this.lue_express.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_express.Properties.NullText = "";
            this.lue_express.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_express.Properties.ShowHeader = false;
            this.lue_express.Size = new System.Drawing.Size(100, 21);
            this.lue_express.TabIndex = 19;
            // 
            // lbl_express
            // 
            this.lbl_express.Location = new System.Drawing.Point(49, 57);
            this.lbl_express.Name = "lbl_express";
            this.lbl_express.Size = new System.Drawing.Size(48, 14);
            this.lbl_express.TabIndex = 18;
            this.lbl_express.Text = "快递公司";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(241, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 12;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(169, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 11;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // ModifyExpressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(263, 152);
            this.Controls.Add(this.groupControl_modify);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ModifyExpressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ModifyExpressForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_modify)).EndInit();
            this.groupControl_modify.ResumeLayout(false);
            this.groupControl_modify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lue_express.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.GroupControl groupControl_modify;
        private DevExpress.XtraEditors.SimpleButton simplebtn_confirm;
        private DevExpress.XtraEditors.LookUpEdit lue_express;
        private DevExpress.XtraEditors.LabelControl lbl_express;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
    }
}
