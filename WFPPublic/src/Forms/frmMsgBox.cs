using System;
using System.Drawing;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 提示对话框(IOctrl.MsgShow)
    /// </summary>
    public class frmMsgBox : Form
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string strtitle;
        /// <summary>
        /// 图标:0 信息, 1 询问, 2 警告, 3 错误
        /// </summary>
        public int imgindex;
        /// <summary>
        /// 自动关闭的秒数,0 为不自动关闭
        /// </summary>
        public int autotime;
        /// <summary>
        /// 详细信息地址
        /// </summary>
        public string infoUrl;
        /// <summary>
        /// 延时启用确定按钮
        /// </summary>
        public bool isPut;
        /// <summary>
        /// 1 为按了确定,0 为其他方式关闭
        /// </summary>
        public int result;

        private readonly string m_Message;
        private PictureBox picIcon;
        private TextBox txtMsg;
        private Button butok;
        private LinkLabel lnkInfo;
        private Timer timer1;
        private int m_Elapsed;

        public frmMsgBox(string strmsg)
        {
            m_Message = strmsg;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox();
            this.txtMsg = new TextBox();
            this.butok = new Button();
            this.lnkInfo = new LinkLabel();
            this.timer1 = new Timer();
            this.SuspendLayout();
            this.picIcon.Location = new Point(12, 14);
            this.picIcon.Size = new Size(32, 32);
            this.picIcon.Name = "picIcon";
            this.txtMsg.Location = new Point(56, 12);
            this.txtMsg.Size = new Size(320, 96);
            this.txtMsg.Multiline = true;
            this.txtMsg.ReadOnly = true;
            this.txtMsg.BorderStyle = BorderStyle.None;
            this.txtMsg.ScrollBars = ScrollBars.Vertical;
            this.txtMsg.Name = "txtMsg";
            this.lnkInfo.Location = new Point(56, 122);
            this.lnkInfo.Size = new Size(150, 20);
            this.lnkInfo.Text = "详细信息";
            this.lnkInfo.Visible = false;
            this.lnkInfo.Name = "lnkInfo";
            this.lnkInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkInfo_LinkClicked);
            this.butok.Location = new Point(300, 118);
            this.butok.Size = new Size(76, 26);
            this.butok.Text = "确定";
            this.butok.Name = "butok";
            this.butok.Click += new EventHandler(this.butok_Click);
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.AcceptButton = this.butok;
            this.ClientSize = new Size(390, 156);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.lnkInfo);
            this.Controls.Add(this.butok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "frmMsgBox";
            this.Load += new EventHandler(this.frmMsgBox_Load);
            this.ResumeLayout(false);
        }

        private void frmMsgBox_Load(object sender, EventArgs e)
        {
            this.Text = string.IsNullOrEmpty(strtitle) ? "提示" : strtitle;
            this.txtMsg.Text = m_Message;
            this.txtMsg.Select(0, 0);
            switch (imgindex)
            {
                case MessageIcon.Question:
                    this.picIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageIcon.Warning:
                    this.picIcon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageIcon.Error:
                    this.picIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
                default:
                    this.picIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
            }
            this.lnkInfo.Visible = !string.IsNullOrEmpty(infoUrl);
            if (isPut)
            {
                this.butok.Enabled = false;
            }
            if (autotime > 0 || isPut)
            {
                this.timer1.Start();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            m_Elapsed++;
            if (isPut && !this.butok.Enabled)
            {
                this.butok.Enabled = true;
            }
            if (autotime > 0)
            {
                this.butok.Text = string.Format("确定({0})", Math.Max(autotime - m_Elapsed, 0));
                if (m_Elapsed >= autotime)
                {
                    this.timer1.Stop();
                    this.Close();
                }
            }
            else
            {
                this.timer1.Stop();
            }
        }

        private void lnkInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            IOctrl.OpenIELink(infoUrl);
        }

        private void butok_Click(object sender, EventArgs e)
        {
            result = 1;
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.timer1.Stop();
            base.OnFormClosed(e);
        }
    }
}
