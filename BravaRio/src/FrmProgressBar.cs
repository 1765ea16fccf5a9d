using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BravaRio.Server.BLL;

namespace BravaRio
{
    /// <summary>
    /// 导入进度:把 ImportData 分批上传给服务器导入为对账单,显示进度,完成后提示导入条数并关闭
    /// </summary>
    public class FrmProgressBar : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 每批上传的行数
        /// </summary>
        private const int BatchRows = 200;

        private string shop;
        private string billType;
        private string frmType;
        private BackgroundWorker worker;
        private System.Windows.Forms.ProgressBar progressBar1;
        private DevExpress.XtraEditors.LabelControl lblMsg;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 要导入的数据
        /// </summary>
        public DataTable ImportData;

        /// <summary>
        /// 已导入的条数
        /// </summary>
        public int ImportedCount;

        /// <summary>
        /// 导入的错误信息(为空表示成功)
        /// </summary>
        public string ErrorMessage = "";

        /// <param name="shop">所属店铺</param>
        /// <param name="billType">账单类型(导入类型)</param>
        /// <param name="frmType">窗口类型</param>
        public FrmProgressBar(string shop, string billType, string frmType)
        {
            InitializeComponent();
            MyHelper.SetFormICO(this);
            this.shop = shop;
            this.billType = billType;
            this.frmType = frmType;
        }

        private void FrmProgressBar_Shown(object sender, EventArgs e)
        {
            if (ImportData == null || ImportData.Rows.Count == 0)
            {
                MyHelper.ShowMessage("提示", "没有可导入的数据。", "提示");
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            progressBar1.Maximum = ImportData.Rows.Count;
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int total = ImportData.Rows.Count;
            for (int start = 0; start < total; start += BatchRows)
            {
                DataTable batch = ImportData.Clone();
                for (int i = start; i < Math.Min(total, start + BatchRows); i++)
                {
                    batch.ImportRow(ImportData.Rows[i]);
                }
                DataSet ds = new DataSet();
                ds.Tables.Add(batch);
                WFPUSER_T0802ServerBLL bll = new WFPUSER_T0802ServerBLL();
                DataSet dsResult = bll.ImportData(ds, shop, billType, frmType);
                if (!string.IsNullOrEmpty(bll.Err))
                {
                    ErrorMessage = bll.Err;
                    return;
                }
                if (dsResult == null || dsResult.Tables.Count < 2 || dsResult.Tables[1].Rows.Count == 0)
                {
                    ErrorMessage = string.IsNullOrEmpty(wfp.Server.WFPWS_DataSource.netError) ? "返回导入信息为空。" : wfp.Server.WFPWS_DataSource.netError;
                    return;
                }
                DataRow row = dsResult.Tables[1].Rows[0];
                if (dsResult.Tables[1].Columns.Contains("错误信息") && !string.IsNullOrEmpty(row["错误信息"].ToString()))
                {
                    ErrorMessage = row["错误信息"].ToString();
                    return;
                }
                ImportedCount += Convert.ToInt32(row["导入条数"]);
                worker.ReportProgress(0, start + batch.Rows.Count);
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int done = (int)e.UserState;
            progressBar1.Value = Math.Min(progressBar1.Maximum, done);
            Common.Common.SetText(lblMsg, "正在导入：" + done + "/" + ImportData.Rows.Count);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ErrorMessage = e.Error.Message;
            }
            if (string.IsNullOrEmpty(ErrorMessage))
            {
                MyHelper.ShowMessage("提示", "成功导入：" + ImportedCount + "条", "提示");
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MyHelper.ShowMessage("提示", "导入失败：" + ErrorMessage + (ImportedCount > 0 ? "\r\n已导入：" + ImportedCount + "条" : ""), "提示");
                this.DialogResult = DialogResult.Cancel;
            }
            Common.Common.CloseForm(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new DevExpress.XtraEditors.LabelControl();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 40);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(12, 14);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(360, 14);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Text = "正在导入，请稍候……";
            // 
            // worker
            // 
            this.worker.WorkerReportsProgress = true;
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            this.worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            // 
            // FrmProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 80);
            this.ControlBox = false;
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmProgressBar";
            this.ShowInTaskbar = false;
            this.Text = "导入";
            this.Shown += new System.EventHandler(this.FrmProgressBar_Shown);
            this.ResumeLayout(false);
        }
    }
}
