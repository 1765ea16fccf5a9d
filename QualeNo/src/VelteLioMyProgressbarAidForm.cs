using System.Drawing;
using System.Windows.Forms;

namespace QualeNo
{
    /// <summary>
    /// 等待界面:一行说明文字和滚动的进度条,显示在创建时给出的位置
    /// </summary>
    public class VelteLioMyProgressbarAidForm : Form
    {
        private Label lblText;
        private ProgressBar progressBar1;

        public VelteLioMyProgressbarAidForm(int x, int y)
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(x + 200, y + 200);
        }

        /// <summary>
        /// 显示(文字为 lblText)或隐藏等待界面
        /// </summary>
        public void ShowOrHideLoadPanel(bool showOrhide, string text, Form form)
        {
            if (showOrhide)
            {
                this.lblText.Text = text;
                if (!this.Visible)
                {
                    this.Show(form);
                }
                this.Refresh();
            }
            else
            {
                this.Hide();
            }
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            this.lblText.Location = new Point(12, 12);
            this.lblText.Size = new Size(296, 20);
            this.lblText.Text = "正在加载...";
            this.progressBar1.Location = new Point(12, 38);
            this.progressBar1.Size = new Size(296, 18);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.ClientSize = new Size(320, 68);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.Text = "请稍候";
            this.Name = "VelteLioMyProgressbarAidForm";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 状态说明界面:标题和说明文字,显示在所属窗体中间
    /// </summary>
    public class VelteLioMyProgressbarAidForm1 : Form
    {
        private Label lblText;

        public VelteLioMyProgressbarAidForm1(Form form, string title, string text)
        {
            InitializeComponent();
            this.Text = title;
            this.lblText.Text = text;
            if (form != null)
            {
                this.StartPosition = FormStartPosition.Manual;
                Rectangle r = form.RectangleToScreen(form.ClientRectangle);
                this.Location = new Point(r.Left + (r.Width - this.Width) / 2, r.Top + (r.Height - this.Height) / 2);
            }
        }

        /// <summary>
        /// 显示(标题 title、内容 text)或隐藏
        /// </summary>
        public void ShowOrHide(bool showOrhide, string title, string text)
        {
            if (showOrhide)
            {
                this.Text = title;
                this.lblText.Text = text;
                if (!this.Visible)
                {
                    this.Show();
                }
                this.Refresh();
            }
            else
            {
                this.Hide();
            }
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.SuspendLayout();
            this.lblText.Dock = DockStyle.Fill;
            this.lblText.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(340, 70);
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.TopMost = true;
            this.Name = "VelteLioMyProgressbarAidForm1";
            this.ResumeLayout(false);
        }
    }
}
