using System;
using System.Drawing;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 是/否 选择对话框(IOctrl.MessageBoxYesNo)
    /// </summary>
    public class FrmMsgYesNo : Form
    {
        private PictureBox picIcon;
        private Label lblText;
        private Button butYes;
        private Button butNo;

        public FrmMsgYesNo(string caption, string text)
        {
            InitializeComponent();
            this.Text = caption;
            this.lblText.Text = text;
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox();
            this.lblText = new Label();
            this.butYes = new Button();
            this.butNo = new Button();
            this.SuspendLayout();
            this.picIcon.Location = new Point(12, 14);
            this.picIcon.Size = new Size(32, 32);
            this.picIcon.Image = SystemIcons.Question.ToBitmap();
            this.lblText.Location = new Point(56, 12);
            this.lblText.Size = new Size(300, 70);
            this.lblText.Name = "lblText";
            this.butYes.Location = new Point(194, 92);
            this.butYes.Size = new Size(76, 26);
            this.butYes.Text = "是(&Y)";
            this.butYes.Name = "butYes";
            this.butYes.DialogResult = DialogResult.Yes;
            this.butNo.Location = new Point(280, 92);
            this.butNo.Size = new Size(76, 26);
            this.butNo.Text = "否(&N)";
            this.butNo.Name = "butNo";
            this.butNo.DialogResult = DialogResult.No;
            this.AcceptButton = this.butYes;
            this.CancelButton = this.butNo;
            this.ClientSize = new Size(370, 130);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.butYes);
            this.Controls.Add(this.butNo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FrmMsgYesNo";
            this.ResumeLayout(false);
        }
    }
}
