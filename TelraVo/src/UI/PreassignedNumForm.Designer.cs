namespace TelraVo.UI
{
    partial class PreassignedNumForm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreassignedNumForm));
            this.group_PreassignedNumForm = new DevExpress.XtraEditors.GroupControl();
            this.preassignedNumControl = new TelraVo.UserControls.PreassignedNumControl();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.group_PreassignedNumForm)).BeginInit();
            this.group_PreassignedNumForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // group_PreassignedNumForm
            // 
            this.group_PreassignedNumForm.Controls.Add(this.preassignedNumControl);
            this.group_PreassignedNumForm.Controls.Add(this.lbl_Esc);
            this.group_PreassignedNumForm.Controls.Add(this.simplebtn_Close);
            this.group_PreassignedNumForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.group_PreassignedNumForm.Location = new System.Drawing.Point(0, 0);
            this.group_PreassignedNumForm.Name = "group_PreassignedNumForm";
            this.group_PreassignedNumForm.Size = new System.Drawing.Size(301, 402);
            this.group_PreassignedNumForm.TabIndex = 1;
            this.group_PreassignedNumForm.Text = "预分配单号";
            this.group_PreassignedNumForm.Paint += new System.Windows.Forms.PaintEventHandler(this.group_PreassignedNumForm_Paint);
            this.group_PreassignedNumForm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.group_PreassignedNumForm_MouseDown);
            // 
            // preassignedNumControl
            // 
            this.preassignedNumControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preassignedNumControl.Location = new System.Drawing.Point(2, 23);
            this.preassignedNumControl.Name = "preassignedNumControl";
            this.preassignedNumControl.Size = new System.Drawing.Size(297, 377);
            this.preassignedNumControl.TabIndex = 10;
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_Esc.Location = new System.Drawing.Point(205, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 9;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(279, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // PreassignedNumForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 402);
            this.Controls.Add(this.group_PreassignedNumForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PreassignedNumForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "预分配单号";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreassignedNumForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.group_PreassignedNumForm)).EndInit();
            this.group_PreassignedNumForm.ResumeLayout(false);
            this.group_PreassignedNumForm.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl group_PreassignedNumForm;
        private TelraVo.UserControls.PreassignedNumControl preassignedNumControl;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
    }
}
