/*
 * Lets the logged-in user change their password through a server work call, with an optional web
 * login in front. On load, isPlatformLogin asks the server whether verification is set up and
 * keeps the expected nick in PlatformNick. If it is set up, the docked browser covers the form,
 * and platformACTaoBao parses each page whose address contains the marker. The browser is hidden
 * only when that page shows PlatformNick and a non-empty token. The confirm button sends the old,
 * new and repeated passwords and shows the server's reply. Both server calls use the same retry
 * loop.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WFPPublic.BytesQuery;
using wfp.Server;
using WFPPublic;

namespace WFPCSWork
{
    /// <summary>
    /// Password-change form. When the server reports platform verification, a web login page covers
    /// the form until a login is detected.
    /// </summary>
    public class FormResetPassWord : Form
    {
        private IContainer components;
        private WebBrowser WebPlatformLogin;
        private Label label1;
        private TextBox txt_OldPass;
        private Label label2;
        private TextBox txt_NewPass;
        private Label label3;
        private TextBox txt_ReNewPass;
        private Button btn_PassSet;
        private Label label4;
        private Label label5;
        private Label label6;
        /// <summary>
        /// Filled by isPlatformLogin and compared in platformACTaoBao. It stays empty when the
        /// server returns no row.
        /// </summary>
        private string PlatformNick = string.Empty;

        public FormResetPassWord()
        {
            this.InitializeComponent();
        }

        private void FormResetPassWord_Load(object sender, EventArgs e)
        {
            // Same colour as RGB 216, 230, 243.
            this.BackColor = Color.FromArgb(0xd8, 230, 0xf3);

            // The browser is docked to fill the form, so it hides the password fields until it is
            // made invisible again.
            if (this.isPlatformLogin())
            {
                this.WebPlatformLogin.Visible = true;
                this.WebPlatformLogin.Dock = DockStyle.Fill;
                // Setting Url starts navigation, and Navigated fires later. By then
                // isPlatformLogin above has already filled PlatformNick.
                this.WebPlatformLogin.Url = new Uri("http://container.open.taobao.com/container?appkey=YOUR_APP_KEY&encode=utf-8");
            }
            else
            {
                // Without verification the browser stays hidden, so the password fields can be
                // used straight away.
                this.WebPlatformLogin.Visible = false;
            }
        }

        /// <summary>
        /// Asks the server whether platform verification is set up for the current user. In table
        /// 1, row 0, column 0 is read as the flag and column 1 as the nick. A missing table or row
        /// gives false.
        /// </summary>
        private bool isPlatformLogin()
        {
            string errmsg;
            DataSet ds;
            // Counts attempts. With i <= 3 checked after each increment, a fourth call is the last
            // possible one.
            int i = 0;
            // Up to four calls are made. The loop repeats only while the error text contains
            // "网络问题".
            do
            {
                ParaList paras = new ParaList();
                paras.AddParameter("wfpuser", WFPWS_DataSource.Login_Usr);
                ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.Normal, WorkType.dynamicwork , "WT_SYS_GetIsVerify", null,
                    0, paras, WFPWS_DataSource.Login_Usr, out errmsg);
                ++i;
            } while (i <= 3 && !string.IsNullOrEmpty(errmsg) && errmsg.Contains("网络问题"));

            // Table 0 is not read. Only table 1 carries the answer, so a reply with one table
            // counts as not configured.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                //表示有配置过平台配置
                this.PlatformNick = ds.Tables[1].Rows[0][1].ToString();
                return Utility.GetBoolValue(ds.Tables[1].Rows[0][0], false);
            }
            return false;
        }

        private void WebPlatformLogin_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Only pages whose address contains this marker are parsed. Other navigations are
            // ignored.
            if (WebPlatformLogin.Url.AbsoluteUri.Contains("edb.example"))
            {
                // Each matching navigation runs the parse again. A rejected login reloads the
                // page, so this repeats until a match.
                this.platformACTaoBao();
            }
        }

        /// <summary>
        /// 使用淘宝账户登录平台
        /// </summary>
        private void platformACTaoBao()
        {
            // Reads the nick between "当前账号:【" and "】", then the token between the next value=" and
            // ">. Example: 当前账号:【abc】 ... value="x1"> gives nick abc and token x1.
            string responseStr = WebPlatformLogin.DocumentText;
            string s1 = "当前账号:【";
            string s2 = "】";
            string s3 = "value=\"";
            string s4 = "\">";

            int startindex = responseStr.IndexOf(s1);
            if (startindex >= 0)
            {
                startindex += s1.Length;
                string nick = responseStr.Substring(startindex, responseStr.IndexOf(s2, startindex) - startindex);

                // The search for value=" starts after the nick. Any value attribute earlier on the
                // page is skipped.
                startindex = responseStr.IndexOf(s3, startindex) + s3.Length;
                string token = responseStr.Substring(startindex, responseStr.IndexOf(s4, startindex) - startindex);

                // If either part is empty or the nick is not the configured one, the login page is
                // loaded again. Otherwise hiding the browser exposes the password fields.
                if (string.IsNullOrEmpty(nick) || string.IsNullOrEmpty(token) || nick != this.PlatformNick)
                {
                    WebPlatformLogin.Url = new Uri("http://container.open.taobao.com/container?appkey=YOUR_APP_KEY&encode=utf-8");
                }
                else
                {
                    WebPlatformLogin.Visible = false;
                }
            }
        }

        private void btn_PassSet_Click(object sender, EventArgs e)
        {
            string errmsg;
            DataSet ds;
            int i = 0;
            // Same retry rule as isPlatformLogin. All three boxes are trimmed, so surrounding
            // spaces are never sent.
            do
            {
                ParaList paras = new ParaList();
                paras.AddParameter("wfpuser", WFPWS_DataSource.Login_Usr);
                paras.AddParameter("原密码", txt_OldPass.Text.Trim());
                paras.AddParameter("新密码", txt_NewPass.Text.Trim());
                paras.AddParameter("重复新密码", txt_ReNewPass.Text.Trim());
                ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.Normal, WorkType.dynamicwork , "WT_SYS_PWDSetSave", null,
                    0, paras, WFPWS_DataSource.Login_Usr, out errmsg);
                ++i;
            } while (i <= 3 && !string.IsNullOrEmpty(errmsg) && errmsg.Contains("网络问题"));

            // A row in table 1 carries the server's reply text. Without it, the last error message
            // is shown instead.
            if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                // The OK or Cancel choice is not read. Both just close the box, and the form stays
                // open.
                MessageBox.Show(ds.Tables[1].Rows[0][0].ToString (), "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                return;
            }
            // If the call returned no usable table and no error, errmsg may be empty, and an empty
            // message box is shown.
            MessageBox.Show(errmsg, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so only the base disposal does
            // work here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser starts small and to the right, and Load docks it. It is added to Controls
        /// first, which puts it on top of the z-order. That is why the docked browser covers the
        /// fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.WebPlatformLogin = new WebBrowser();
            this.label1 = new Label();
            this.txt_OldPass = new TextBox();
            this.label2 = new Label();
            this.txt_NewPass = new TextBox();
            this.label3 = new Label();
            this.txt_ReNewPass = new TextBox();
            this.btn_PassSet = new Button();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            base.SuspendLayout();
            this.WebPlatformLogin.Location = new Point(0x49b, 12);
            this.WebPlatformLogin.MinimumSize = new Size(0x17, 20);
            this.WebPlatformLogin.Name = "WebPlatformLogin";
            this.WebPlatformLogin.Size = new Size(0x124, 250);
            this.WebPlatformLogin.TabIndex = 0;
            this.WebPlatformLogin.Navigated += new WebBrowserNavigatedEventHandler(this.WebPlatformLogin_Navigated);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x1a6, 0x18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x33, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "原密码:";
            this.txt_OldPass.Location = new Point(0x1dd, 0x15);
            this.txt_OldPass.Name = "txt_OldPass";
            this.txt_OldPass.PasswordChar = '*';
            this.txt_OldPass.Size = new Size(0xad, 0x15);
            this.txt_OldPass.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x1a6, 0x33);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x33, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "新密码:";
            this.txt_NewPass.Location = new Point(0x1dd, 0x30);
            this.txt_NewPass.Name = "txt_NewPass";
            this.txt_NewPass.PasswordChar = '*';
            this.txt_NewPass.Size = new Size(0xad, 0x15);
            this.txt_NewPass.TabIndex = 4;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x18a, 0x4e);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x4d, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "重复新密码:";
            this.txt_ReNewPass.Location = new Point(0x1dd, 0x4b);
            this.txt_ReNewPass.Name = "txt_ReNewPass";
            this.txt_ReNewPass.PasswordChar = '*';
            this.txt_ReNewPass.Size = new Size(0xad, 0x15);
            this.txt_ReNewPass.TabIndex = 6;
            this.btn_PassSet.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btn_PassSet.Location = new Point(0x1dd, 0x66);
            this.btn_PassSet.Name = "btn_PassSet";
            this.btn_PassSet.Size = new Size(0xae, 0x17);
            this.btn_PassSet.TabIndex = 7;
            this.btn_PassSet.Text = "确定";
            this.btn_PassSet.UseVisualStyleBackColor = true;
            this.btn_PassSet.Click += new EventHandler(this.btn_PassSet_Click);
            this.label4.AutoSize = true;
            this.label4.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label4.Location = new Point(0x2a2, 0x33);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0xb8, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "* 由6-16 位的字母和数字组合";
            this.label5.AutoSize = true;
            this.label5.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label5.Location = new Point(0x2a2, 0x18);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x13, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "* ";
            this.label6.AutoSize = true;
            this.label6.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label6.Location = new Point(0x2a2, 0x4e);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x61, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "* 和新密码一致";
            base.AutoScaleDimensions = new SizeF(7f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x5e8, 0x1bb);
            base.Controls.Add(this.WebPlatformLogin);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.btn_PassSet);
            base.Controls.Add(this.txt_ReNewPass);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.txt_NewPass);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.txt_OldPass);
            base.Controls.Add(this.label1);
            this.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            base.Name = "FormResetPassWord";
            this.Text = "修改密码";
            base.Load += new EventHandler(this.FormResetPassWord_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
