using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VelraVia.UI
{
    /// <summary>
    /// 导出完成提示:显示导出的文件,可打开文件或所在文件夹
    /// </summary>
    public class MessageBoxForm : Form
    {
        private string fileName;
        private LabelControl lbl_file;
        private SimpleButton simplebtn_openFile;
        private SimpleButton simplebtn_openDir;
        private SimpleButton simplebtn_Close;

        public MessageBoxForm(string fileName)
        {
            this.fileName = fileName;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Text = "导出成功";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(420, 110);
            lbl_file = new LabelControl();
            lbl_file.Name = "lbl_file";
            lbl_file.Text = "文件已导出到：\r\n" + fileName;
            lbl_file.Location = new Point(12, 12);
            simplebtn_openFile = new SimpleButton();
            simplebtn_openFile.Name = "simplebtn_openFile";
            simplebtn_openFile.Text = "打开文件";
            simplebtn_openFile.Location = new Point(120, 72);
            simplebtn_openFile.Click += (s, e) => Open(fileName);
            simplebtn_openDir = new SimpleButton();
            simplebtn_openDir.Name = "simplebtn_openDir";
            simplebtn_openDir.Text = "打开文件夹";
            simplebtn_openDir.Location = new Point(210, 72);
            simplebtn_openDir.Click += (s, e) => Open(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            simplebtn_Close = new SimpleButton();
            simplebtn_Close.Name = "simplebtn_Close";
            simplebtn_Close.Text = "关闭";
            simplebtn_Close.Location = new Point(300, 72);
            simplebtn_Close.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { lbl_file, simplebtn_openFile, simplebtn_openDir, simplebtn_Close });
            this.CancelButton = simplebtn_Close;
        }

        private void Open(string path)
        {
            try
            {
                System.Diagnostics.Process.Start(path);
                this.Close();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, "无法打开：" + path + "\r\n" + ex.Message, "提示");
            }
        }
    }

    /// <summary>
    /// 不阻塞的提示窗体(复制订单的结果)
    /// </summary>
    public class MessaageForm : Form
    {
        private MemoEdit memo_message;
        private SimpleButton simplebtn_OK;

        public MessaageForm(string text)
        {
            InitializeComponent();
            memo_message.Text = text;
        }

        private void InitializeComponent()
        {
            this.Text = "提示";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 150);
            this.TopMost = true;
            memo_message = new MemoEdit();
            memo_message.Name = "memo_message";
            memo_message.Location = new Point(10, 10);
            memo_message.Size = new Size(340, 96);
            memo_message.Properties.ReadOnly = true;
            simplebtn_OK = new SimpleButton();
            simplebtn_OK.Name = "simplebtn_OK";
            simplebtn_OK.Text = "确定";
            simplebtn_OK.Location = new Point(275, 115);
            simplebtn_OK.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { memo_message, simplebtn_OK });
        }
    }
}
