namespace bririTra
{
    partial class JDOauth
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
            this.btn_GetToken = new System.Windows.Forms.Button();
            this.txt_User = new System.Windows.Forms.TextBox();
            this.txt_Pwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rtxt_Msg = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // btn_GetToken
            // 
            this.btn_GetToken.Location = new System.Drawing.Point(275, 26);
            this.btn_GetToken.Name = "btn_GetToken";
            this.btn_GetToken.Size = new System.Drawing.Size(75, 23);
            this.btn_GetToken.TabIndex = 0;
            this.btn_GetToken.Text = "获取Token";
            this.btn_GetToken.UseVisualStyleBackColor = true;
            this.btn_GetToken.Click += new System.EventHandler(this.btn_GetToken_Click);
            // 
            // txt_User
            // 
            this.txt_User.Location = new System.Drawing.Point(92, 10);
            this.txt_User.Name = "txt_User";
            this.txt_User.Size = new System.Drawing.Size(176, 21);
            this.txt_User.TabIndex = 1;
            // 
            // txt_Pwd
            // 
            this.txt_Pwd.Location = new System.Drawing.Point(92, 37);
            this.txt_Pwd.Name = "txt_Pwd";
            this.txt_Pwd.PasswordChar = '*';
            this.txt_Pwd.Size = new System.Drawing.Size(176, 21);
            this.txt_Pwd.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "京东用户名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "京东密码";
            // 
            // rtxt_Msg
            // 
            this.rtxt_Msg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxt_Msg.Location = new System.Drawing.Point(12, 83);
            this.rtxt_Msg.Name = "rtxt_Msg";
            this.rtxt_Msg.Size = new System.Drawing.Size(411, 227);
            this.rtxt_Msg.TabIndex = 5;
            this.rtxt_Msg.Text = "";
            // 
            // JDOauth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 318);
            this.Controls.Add(this.rtxt_Msg);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Pwd);
            this.Controls.Add(this.txt_User);
            this.Controls.Add(this.btn_GetToken);
            this.Name = "JDOauth";
            this.Text = "京东Token获取";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btn_GetToken;
        private System.Windows.Forms.TextBox txt_User;
        private System.Windows.Forms.TextBox txt_Pwd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox rtxt_Msg;
    }
}
