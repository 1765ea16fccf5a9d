using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TALVENO.Helper;
using TALVENO.Server.BLL;

namespace PelnoTix.View
{
    /// <summary>
    /// 加载本地数据(辅助功能):打开后即从服务器同步本地数据库(首次为全量,以后为增量),显示进度,完成后关闭
    /// </summary>
    public class OrderEntryLodingAidForm : Form
    {
        private Label lblMsg;
        private ListBox lstProgress;
        private ProgressBar progressBar1;
        private SynchronizationDataServerBLL bll;

        /// <summary>
        /// 同步出错时的错误信息(成功为空)
        /// </summary>
        public string Err { get; private set; }

        public OrderEntryLodingAidForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            Err = "";
        }

        /// <summary>
        /// 要同步的数据,默认为全部
        /// </summary>
        protected virtual List<SynchronizationDataServerBLL.SynchronizationData> SynchronizationItems()
        {
            return new List<SynchronizationDataServerBLL.SynchronizationData> { SynchronizationDataServerBLL.SynchronizationData.全部 };
        }

        private void OrderEntryLodingAidForm_Shown(object sender, EventArgs e)
        {
            bll = new SynchronizationDataServerBLL();
            bll.Synchronizationdata = SynchronizationItems();
            bll.ProgressChanged += bll_ProgressChanged;
            bll.CalculatePrimeCompleted += bll_CalculatePrimeCompleted;
            bll.CalculatePrimeAsync(Guid.NewGuid());
        }

        void bll_ProgressChanged(System.ComponentModel.ProgressChangedEventArgs e)
        {
            AsynchronousServerBLL.CalculatePrimeProgressChangedEventArgs p = e as AsynchronousServerBLL.CalculatePrimeProgressChangedEventArgs;
            if (p != null && !string.IsNullOrEmpty(p.Msg))
            {
                lblMsg.Text = p.Msg;
                lstProgress.Items.Add(p.Msg);
                lstProgress.TopIndex = lstProgress.Items.Count - 1;
            }
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value++;
            }
        }

        void bll_CalculatePrimeCompleted(object sender, CalculatePrimeCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Err = e.Error.Message;
            }
            else if (!string.IsNullOrEmpty(bll.err))
            {
                Err = bll.err;
            }
            if (Err != "")
            {
                MessageBox.Show("加载数据失败：" + Err, "提示");
            }
            DialogResult = Err == "" ? DialogResult.OK : DialogResult.Abort;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.lstProgress = new ListBox();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            this.lblMsg.Location = new Point(12, 12);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(456, 18);
            this.lblMsg.Text = "正在加载数据，请勿中断……";
            this.progressBar1.Location = new Point(12, 34);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(456, 16);
            this.progressBar1.Maximum = 60;
            this.lstProgress.Location = new Point(12, 56);
            this.lstProgress.Name = "lstProgress";
            this.lstProgress.Size = new Size(456, 184);
            this.ClientSize = new Size(480, 250);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lstProgress);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "OrderEntryLodingAidForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "加载数据";
            this.Shown += new EventHandler(this.OrderEntryLodingAidForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
