using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using wfp.classlibrary;
using wfp.Server;

namespace wfp
{
    /// <summary>
    /// 打印数据的自定义处理（RET_&lt;工作&gt;.dll 中的 RET_&lt;工作&gt;.CustomPrintData）
    /// </summary>
    public interface ICustomPrintData
    {
        string UserName { set; }
        string DBSwitch { set; }
        /// <summary>
        /// 处理打印数据：成功时 result 为处理后的数据
        /// </summary>
        bool ProcessData(string workName, DataSet source, ref DataSet result, ref string errMsg);
    }

    /// <summary>
    /// 窗口的图标集（按名称取，没有的名称得到 null）
    /// </summary>
    public class WFPFormImages
    {
        public ImageList MyImageLists = new ImageList();
    }

    /// <summary>
    /// 锁屏控件：输入当前用户的密码解锁，密码由服务器验证（WT_SYS_UserLogin）
    /// </summary>
    public class LockUse : UserControl
    {
        private readonly Label lblUser = new Label();
        private readonly TextBox txtPass = new TextBox();
        private readonly Button btnUnlock = new Button();
        private readonly Button btnExit = new Button();
        private readonly Label lblMsg = new Label();

        public LockUse()
        {
            lblUser.AutoSize = true;
            lblUser.Location = new Point(20, 18);
            lblUser.Name = "lblUser";
            txtPass.Location = new Point(20, 48);
            txtPass.Size = new Size(200, 21);
            txtPass.Name = "txtPass";
            txtPass.UseSystemPasswordChar = true;
            txtPass.KeyPress += (s, e) => { if (e.KeyChar == '\r') unlock(); };
            btnUnlock.Location = new Point(230, 46);
            btnUnlock.Size = new Size(90, 25);
            btnUnlock.Name = "btnUnlock";
            btnUnlock.Text = "解锁";
            btnUnlock.Click += (s, e) => unlock();
            btnExit.Location = new Point(230, 80);
            btnExit.Size = new Size(90, 25);
            btnExit.Name = "btnExit";
            btnExit.Text = "退出系统";
            btnExit.Click += (s, e) => Application.Exit();
            lblMsg.AutoSize = true;
            lblMsg.ForeColor = Color.Red;
            lblMsg.Location = new Point(20, 84);
            lblMsg.Name = "lblMsg";
            Controls.AddRange(new Control[] { lblUser, txtPass, btnUnlock, btnExit, lblMsg });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblUser.Text = "已锁定，请输入 " + WFPConfig.Login_Usr + " 的密码解锁：";
            txtPass.Focus();
        }

        /// <summary>
        /// 密码正确时显示主窗口并关闭锁屏窗口
        /// </summary>
        public bool Unlock(string password)
        {
            string err;
            DataSet ds = WFPWS_DataSource.WFP_SYS_UserLogin(WFPConfig.Login_Usr, password, "WFP", FormLogin.ClientVersion, out err);
            if (ds == null || !string.IsNullOrEmpty(err))
            {
                lblMsg.Text = string.IsNullOrEmpty(err) ? "密码错误" : err;
                txtPass.SelectAll();
                return false;
            }
            lblMsg.Text = "";
            WFPPublic.Utility.AppMainform.Visible = true;
            Form f = FindForm();
            if (f != null) f.Close();
            return true;
        }

        private void unlock()
        {
            Unlock(txtPass.Text);
        }
    }
}

namespace WFPCSBase
{
    /// <summary>
    /// 系统提醒窗口：显示一段较长的消息
    /// </summary>
    public class newFrmMax : Form
    {
        private readonly TextBox m_Text = new TextBox();

        public newFrmMax()
        {
            Name = "newFrmMax";
            Text = "系统提醒";
            Size = new Size(480, 320);
            StartPosition = FormStartPosition.CenterScreen;
            m_Text.Multiline = true;
            m_Text.ReadOnly = true;
            m_Text.ScrollBars = ScrollBars.Vertical;
            m_Text.Dock = DockStyle.Fill;
            Controls.Add(m_Text);
        }

        /// <summary>
        /// 追加一条消息
        /// </summary>
        public void SetMessage(string message)
        {
            if (m_Text.TextLength > 0) m_Text.AppendText("\r\n");
            m_Text.AppendText(DateTime.Now.ToString("HH:mm:ss") + " " + message);
        }
    }
}
