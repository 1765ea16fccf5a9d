using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 文件已生成:打开文件或所在目录(IOctrl.OpenFileFolder)
    /// </summary>
    public class frmFileFolder : Form
    {
        private readonly string m_FileName;
        private Label lblFile;
        private Button butOpenFile;
        private Button butOpenFolder;
        private Button butClose;

        public frmFileFolder(string fileName)
        {
            m_FileName = fileName;
            InitializeComponent();
            this.lblFile.Text = fileName;
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.butOpenFile = new Button();
            this.butOpenFolder = new Button();
            this.butClose = new Button();
            this.SuspendLayout();
            this.lblFile.Location = new Point(12, 12);
            this.lblFile.Size = new Size(356, 48);
            this.lblFile.Name = "lblFile";
            this.butOpenFile.Location = new Point(116, 70);
            this.butOpenFile.Size = new Size(80, 26);
            this.butOpenFile.Text = "打开文件";
            this.butOpenFile.Name = "butOpenFile";
            this.butOpenFile.Click += new EventHandler(this.butOpenFile_Click);
            this.butOpenFolder.Location = new Point(202, 70);
            this.butOpenFolder.Size = new Size(80, 26);
            this.butOpenFolder.Text = "打开目录";
            this.butOpenFolder.Name = "butOpenFolder";
            this.butOpenFolder.Click += new EventHandler(this.butOpenFolder_Click);
            this.butClose.Location = new Point(288, 70);
            this.butClose.Size = new Size(80, 26);
            this.butClose.Text = "关闭";
            this.butClose.Name = "butClose";
            this.butClose.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.butClose;
            this.ClientSize = new Size(380, 108);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.butOpenFile);
            this.Controls.Add(this.butOpenFolder);
            this.Controls.Add(this.butClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmFileFolder";
            this.ResumeLayout(false);
        }

        private void butOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(m_FileName);
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        private void butOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Path.GetDirectoryName(Path.GetFullPath(m_FileName)));
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
