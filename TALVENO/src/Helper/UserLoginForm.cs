using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using wfp.classlibrary;
using wfp.Server;

namespace TALVENO.Helper
{
    /// <summary>
    /// 客户端程序(验货、称重)启动时的登录窗口:服务器地址、用户、密码,经 WT_SYS_UserLogin 登录,
    /// 成功后设置 WFPConfig 的登录用户、账套和服务器地址(ZendazoPublic 由此取用户和账套)
    /// </summary>
    public class UserLoginForm : Form
    {
        /// <summary>
        /// 客户端版本(登录时送服务器)
        /// </summary>
        public const string ClientVersion = "1.0";

        private readonly TextBox txtServer = new TextBox();
        private readonly TextBox txtUser = new TextBox();
        private readonly TextBox txtPass = new TextBox();
        private readonly Button btnLogin = new Button();
        private readonly Button btnCancel = new Button();
        private readonly Label lblMsg = new Label();

        public UserLoginForm(string title)
        {
            Text = title + " - 登录";
            Name = "UserLoginForm";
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
            btnLogin.Click += (s, e) => btnLogin_Click();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.Location = new Point(245, 148);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(btnLogin);
            Controls.Add(btnCancel);
            AcceptButton = btnLogin;
            CancelButton = btnCancel;
            // 服务器地址取程序配置文件的 appSettings WFPServerUrl
            string url = ConfigurationManager.AppSettings["WFPServerUrl"];
            txtServer.Text = string.IsNullOrEmpty(url) ? "127.0.0.1:8700" : url;
            Shown += (s, e) => txtUser.Focus();
        }

        private void btnLogin_Click()
        {
            string err;
            lblMsg.Text = "";
            if (Login(txtServer.Text.Trim(), txtUser.Text.Trim(), txtPass.Text, out err))
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            lblMsg.Text = "登录失败：" + err;
            txtPass.SelectAll();
            txtPass.Focus();
        }

        /// <summary>
        /// 登录服务器;成功时设置 WFPConfig 的登录信息并返回 true,失败时 err 为原因
        /// </summary>
        public static bool Login(string server, string user, string password, out string err)
        {
            WFPWS_DataSource.setServerUrl(server, 0);
            DataSet ds = null;
            try
            {
                ds = WFPWS_DataSource.WFP_SYS_UserLogin(user, password, "WFP", ClientVersion, out err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            if (ds == null || !string.IsNullOrEmpty(err))
            {
                if (string.IsNullOrEmpty(err)) err = "服务器没有回答";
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
            return true;
        }
    }
}
