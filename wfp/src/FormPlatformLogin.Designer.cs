namespace wfp
{
    partial class FormPlatformLogin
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlatformLogin));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.WebPlatformLogin = new System.Windows.Forms.WebBrowser();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // WebPlatformLogin
            // 
            this.WebPlatformLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebPlatformLogin.Location = new System.Drawing.Point(0, 0);
            this.WebPlatformLogin.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebPlatformLogin.Name = "WebPlatformLogin";
            this.WebPlatformLogin.ScrollBarsEnabled = false;
            this.WebPlatformLogin.Size = new System.Drawing.Size(600, 650);
            this.WebPlatformLogin.TabIndex = 0;
            this.WebPlatformLogin.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.WebPlatformLogin_Navigated);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(539, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(37, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "退出";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.QuitBtn_Click);
            // 
            // FormPlatformLogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(600, 650);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.WebPlatformLogin);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPlatformLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "平台登录";
            this.Load += new System.EventHandler(this.FormPlatformLogin_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.WebBrowser WebPlatformLogin;
        private System.Windows.Forms.Button button1;
    }
}
