namespace wfp
{
    partial class FormLock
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lockUse1 = new LockUse();
            this.SuspendLayout();
            // 
            // lockUse1
            // 
            this.lockUse1.Location = new System.Drawing.Point(129, 94);
            this.lockUse1.Name = "lockUse1";
            this.lockUse1.Size = new System.Drawing.Size(347, 124);
            this.lockUse1.TabIndex = 0;
            // 
            // FormLock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 353);
            this.Controls.Add(this.lockUse1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormLock";
            this.Load += new System.EventHandler(this.FormLock_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private LockUse lockUse1;
    }
}
