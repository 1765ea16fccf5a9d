using System;
using System.Drawing;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 新消息窗口(IOctrl.MessageBoxNew),显示在屏幕右下角,不阻塞调用者
    /// </summary>
    public class frmNewMsg : Form
    {
        private TextBox txtMsg;
        private LinkLabel lnkUrl;
        private readonly string m_Url;

        public frmNewMsg(string title, string text, string url, bool scrollbars, int rowheight)
        {
            m_Url = url;
            InitializeComponent(rowheight);
            this.Text = title;
            this.txtMsg.Text = text;
            this.txtMsg.ScrollBars = scrollbars ? ScrollBars.Vertical : ScrollBars.None;
            this.lnkUrl.Visible = !string.IsNullOrEmpty(url);
        }

        private void InitializeComponent(int rowheight)
        {
            this.txtMsg = new TextBox();
            this.lnkUrl = new LinkLabel();
            this.SuspendLayout();
            this.txtMsg.Location = new Point(8, 8);
            this.txtMsg.Size = new Size(304, rowheight);
            this.txtMsg.Multiline = true;
            this.txtMsg.ReadOnly = true;
            this.txtMsg.Name = "txtMsg";
            this.lnkUrl.Location = new Point(8, rowheight + 14);
            this.lnkUrl.Size = new Size(120, 20);
            this.lnkUrl.Text = "查看详细";
            this.lnkUrl.Name = "lnkUrl";
            this.lnkUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkUrl_LinkClicked);
            this.ClientSize = new Size(320, rowheight + 40);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.lnkUrl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.Name = "frmNewMsg";
            this.Load += new EventHandler(this.frmNewMsg_Load);
            this.ResumeLayout(false);
        }

        private void frmNewMsg_Load(object sender, EventArgs e)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
        }

        private void lnkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            IOctrl.OpenIELink(m_Url);
        }
    }
}
