using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using wfp.classlibrary;
using wfp.Server;

namespace wfp
{
    /// <summary>
    /// 登录窗口：服务器地址、用户、密码，经 WT_SYS_UserLogin 登录；成功后设置 WFPConfig 的登录信息
    /// </summary>
    public class FormLogin : WFPPublic.Base_Control.FormBase
    {
        /// <summary>
        /// 客户端版本（登录时送服务器）
        /// </summary>
        public const string ClientVersion = "1.0";

        private readonly TextBox txtServer = new TextBox();
        private readonly TextBox txtUser = new TextBox();
        private readonly TextBox txtPass = new TextBox();
        private readonly Button btnLogin = new Button();
        private readonly Button btnCancel = new Button();
        private readonly Label lblMsg = new Label();

        public FormLogin()
        {
            Text = "登录";
            Name = "FormLogin";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 190);
            string[] captions = { "服务器：", "用户：", "密码：" };
            TextBox[] boxes = { txtServer, txtUser, txtPass };
            string[] names = { "txtServer", "txtUser", "txtPass" };
            for (int i = 0; i < 3; i++)
            {
                Label l = new Label();
                l.Text = captions[i];
                l.AutoSize = true;
                l.Location = new Point(20, 23 + i * 32);
                Controls.Add(l);
                boxes[i].Name = names[i];
                boxes[i].Location = new Point(90, 20 + i * 32);
                boxes[i].Size = new Size(240, 21);
                Controls.Add(boxes[i]);
            }
            txtPass.UseSystemPasswordChar = true;
            lblMsg.Name = "lblMsg";
            lblMsg.ForeColor = Color.Red;
            lblMsg.AutoSize = true;
            lblMsg.Location = new Point(20, 120);
            Controls.Add(lblMsg);
            btnLogin.Name = "btnLogin";
            btnLogin.Text = "登录";
            btnLogin.Location = new Point(150, 148);
            btnLogin.Click += (s, e) => Login();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.Location = new Point(245, 148);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnLogin);
            Controls.Add(btnCancel);
            AcceptButton = btnLogin;
            CancelButton = btnCancel;
            // 服务器地址取程序配置文件的 appSettings WFPServerUrl，其次是上次登录的地址
            string url = ConfigurationManager.AppSettings["WFPServerUrl"];
            if (string.IsNullOrEmpty(url)) url = WFPConfig.WebServiceUrl;
            txtServer.Text = string.IsNullOrEmpty(url) ? "127.0.0.1:8700" : url;
            txtUser.Text = WFPConfig.Login_Usr;
        }

        public string ServerUrl { get { return txtServer.Text; } set { txtServer.Text = value; } }
        public string UserName { get { return txtUser.Text; } set { txtUser.Text = value; } }
        public string Password { get { return txtPass.Text; } set { txtPass.Text = value; } }

        /// <summary>
        /// 登录失败的原因
        /// </summary>
        public string Message { get { return lblMsg.Text; } }

        /// <summary>
        /// 登录：成功时窗口以 OK 关闭并返回 true；失败时显示原因，窗口留着
        /// </summary>
        public bool Login()
        {
            string err;
            lblMsg.Text = "";
            string user = txtUser.Text.Trim();
            WFPWS_DataSource.setServerUrl(txtServer.Text.Trim(), 0);
            DataSet ds = null;
            try
            {
                ds = WFPWS_DataSource.WFP_SYS_UserLogin(user, txtPass.Text, "WFP", ClientVersion, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            if (ds == null || !string.IsNullOrEmpty(err))
            {
                lblMsg.Text = "登录失败：" + (string.IsNullOrEmpty(err) ? "服务器没有回答" : err);
                txtPass.SelectAll();
                txtPass.Focus();
                return false;
            }
            WFPConfig.Login_LinkType = 0;
            WFPConfig.WebServiceUrl = WFPWS_DataSource.ServerUrl;
            WFPConfig.Login_Usr = user;
            WFPWS_DataSource.Login_Usr = user;
            WFPConfig.DBSwitch = "'AGT_TRAD.','" + WFPWS_DataSource.DBSwitch + "'";
            if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 && ds.Tables[1].Columns.Contains("nick"))
            {
                WFPConfig.Login_UserName = ds.Tables[1].Rows[0]["nick"].ToString();
            }
            DialogResult = DialogResult.OK;
            Close();
            return true;
        }
    }
}
