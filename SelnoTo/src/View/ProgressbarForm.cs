using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelnoTo.View
{
    /// <summary>
    /// 查询/提交时的进度提示窗体:标题和提示文字,一个滚动进度条,显示在所属窗体中央。
    /// </summary>
    public class ProgressbarForm : Form
    {
        private Form owner;
        private Label lbl_text;
        private ProgressBar progressBar;

        public ProgressbarForm(Form form, string title, string text)
        {
            owner = form;
            InitializeComponent();
            SetText(title, text);
        }

        private void InitializeComponent()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 70);
            lbl_text = new Label();
            lbl_text.Name = "lbl_text";
            lbl_text.Location = new Point(12, 10);
            lbl_text.Size = new Size(296, 20);
            lbl_text.TextAlign = ContentAlignment.MiddleCenter;
            progressBar = new ProgressBar();
            progressBar.Name = "progressBar";
            progressBar.Location = new Point(12, 38);
            progressBar.Size = new Size(296, 18);
            progressBar.Style = ProgressBarStyle.Marquee;
            this.Controls.Add(lbl_text);
            this.Controls.Add(progressBar);
        }

        private void SetText(string title, string text)
        {
            this.Text = title;
            lbl_text.Text = text;
        }

        /// <summary>
        /// 显示或隐藏
        /// </summary>
        public void ShowOrHide(bool show, string title, string text)
        {
            if (show)
                ShowForm(title, text);
            else
                HideForm();
        }

        /// <summary>
        /// 显示(不阻塞调用方)
        /// </summary>
        public void ShowForm(string title, string text)
        {
            SetText(title, text);
            if (owner != null && !owner.IsDisposed)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(owner.Left + (owner.Width - this.Width) / 2, owner.Top + (owner.Height - this.Height) / 2);
            }
            if (!this.Visible)
            {
                if (owner != null && !owner.IsDisposed)
                    this.Show(owner);
                else
                    this.Show();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// 隐藏
        /// </summary>
        public void HideForm()
        {
            if (this.Visible)
                this.Hide();
        }
    }
}
