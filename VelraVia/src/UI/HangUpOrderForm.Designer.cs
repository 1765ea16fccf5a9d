namespace VelraVia.UI
{
    partial class HangUpOrderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl_hangup = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_Confirm = new DevExpress.XtraEditors.SimpleButton();
            this.memo_mark = new DevExpress.XtraEditors.MemoEdit();
            this.lbl_mark = new DevExpress.XtraEditors.LabelControl();
            this.lue_hangupType = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_hangupType = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_hangup)).BeginInit();
            this.groupControl_hangup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_mark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_hangupType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_hangup
            // 
            this.groupControl_hangup.Controls.Add(this.simplebtn_Confirm);
            this.groupControl_hangup.Controls.Add(this.memo_mark);
            this.groupControl_hangup.Controls.Add(this.lbl_mark);
            this.groupControl_hangup.Controls.Add(this.lue_hangupType);
            this.groupControl_hangup.Controls.Add(this.lbl_hangupType);
            this.groupControl_hangup.Controls.Add(this.simplebtn_Close);
            this.groupControl_hangup.Controls.Add(this.lbl_Esc);
            this.groupControl_hangup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_hangup.Location = new System.Drawing.Point(0, 0);
            this.groupControl_hangup.Name = "groupControl_hangup";
            this.groupControl_hangup.Size = new System.Drawing.Size(231, 218);
            this.groupControl_hangup.TabIndex = 0;
            this.groupControl_hangup.Text = "订单挂起";
            this.groupControl_hangup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_hangup_MouseDown);
            // 
            // simplebtn_Confirm
            // 
            this.simplebtn_Confirm.Location = new System.Drawing.Point(94, 186);
            this.simplebtn_Confirm.Name = "simplebtn_Confirm";
            this.simplebtn_Confirm.Size = new System.Drawing.Size(55, 23);
            this.simplebtn_Confirm.TabIndex = 15;
            this.simplebtn_Confirm.Text = "确认";
            this.simplebtn_Confirm.Click += new System.EventHandler(this.simplebtn_Confirm_Click);
            // 
            // memo_mark
            // 
            this.memo_mark.Location = new System.Drawing.Point(62, 72);
            this.memo_mark.Name = "memo_mark";
            this.memo_mark.Size = new System.Drawing.Size(132, 105);
            this.memo_mark.TabIndex = 14;
            // 
            // lbl_mark
            // 
            this.lbl_mark.Location = new System.Drawing.Point(31, 72);
            this.lbl_mark.Name = "lbl_mark";
            this.lbl_mark.Size = new System.Drawing.Size(24, 14);
            this.lbl_mark.TabIndex = 13;
            this.lbl_mark.Text = "备注";
            // 
            // lue_hangupType
            // 
            this.lue_hangupType.Location = new System.Drawing.Point(62, 38);
            this.lue_hangupType.Name = "lue_hangupType";
            this.lue_hangupType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_hangupType.Properties.NullText = "";
            this.lue_hangupType.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_hangupType.Properties.ShowHeader = false;
            this.lue_hangupType.ShowToolTips = false;
            this.lue_hangupType.Size = new System.Drawing.Size(132, 21);
            this.lue_hangupType.TabIndex = 12;
            // 
            // lbl_hangupType
            // 
            this.lbl_hangupType.Location = new System.Drawing.Point(7, 38);
            this.lbl_hangupType.Name = "lbl_hangupType";
            this.lbl_hangupType.Size = new System.Drawing.Size(48, 14);
            this.lbl_hangupType.TabIndex = 11;
            this.lbl_hangupType.Text = "挂起类型";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(211, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 10;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(139, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 9;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // HangUpOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(231, 218);
            this.Controls.Add(this.groupControl_hangup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HangUpOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "订单挂起";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_hangup)).EndInit();
            this.groupControl_hangup.ResumeLayout(false);
            this.groupControl_hangup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memo_mark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_hangupType.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_hangup;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Confirm;
        private DevExpress.XtraEditors.MemoEdit memo_mark;
        private DevExpress.XtraEditors.LabelControl lbl_mark;
        private DevExpress.XtraEditors.LookUpEdit lue_hangupType;
        private DevExpress.XtraEditors.LabelControl lbl_hangupType;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
    }
}
