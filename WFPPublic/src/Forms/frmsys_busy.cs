using System.Drawing;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 忙提示窗口(IOctrl.busy_Start)
    /// </summary>
    public class frmsys_busy : Form
    {
        /// <summary>
        /// 提示文本
        /// </summary>
        public Label lblmsg;

        public frmsys_busy()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblmsg = new Label();
            this.SuspendLayout();
            this.lblmsg.Dock = DockStyle.Fill;
            this.lblmsg.TextAlign = ContentAlignment.MiddleCenter;
            this.lblmsg.Name = "lblmsg";
            this.lblmsg.Text = "正在处理，请稍候......";
            this.ClientSize = new Size(320, 60);
            this.Controls.Add(this.lblmsg);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "frmsys_busy";
            this.ResumeLayout(false);
        }
    }
}
