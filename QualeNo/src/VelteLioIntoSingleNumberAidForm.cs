using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo.Helper.VelteLio;
using QualeNo.Server.BLL;
using TALVENO.Helper;

namespace QualeNo
{
    /// <summary>
    /// 导入单号:读入 Excel(.xls)或 .csv 文件里的"订单编号""快递单号"(可有"快递公司"),预览后写入订单
    /// </summary>
    public class VelteLioIntoSingleNumberAidForm : Form
    {
        private Label label1;
        private TextBox txtFileName;
        private Button btnBrowse;
        private CheckBox chkReplace;
        private DataGridView dgvPreview;
        private Button btnPreview;
        private Button btnImport;
        private Button btnClose;
        private DataTable dtFile = null;

        public VelteLioIntoSingleNumberAidForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "电子表格文件(*.xls)|*.xls|文本文件(*.csv)|*.csv";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtFileName.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// 读入文件;缺少"订单编号"或"快递单号"列时提示并返回 null
        /// </summary>
        private DataSet ReadFile()
        {
            string err = "";
            ExcelOperatingHelper helper = new ExcelOperatingHelper();
            dtFile = helper.ReadExcelIntoDataTable(txtFileName.Text.Trim(), 0, true, ref err);
            if (!string.IsNullOrEmpty(err) || dtFile == null)
            {
                MessageBox.Show(err == "" ? "读取文件失败！" : err, "提示");
                return null;
            }
            if (!dtFile.Columns.Contains("订单编号") || !dtFile.Columns.Contains("快递单号"))
            {
                MessageBox.Show("文件第一行必须有\"订单编号\"和\"快递单号\"两列！", "提示");
                return null;
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("订单编号");
            dt.Columns.Add("快递单号");
            dt.Columns.Add("快递公司");
            foreach (DataRow dr in dtFile.Rows)
            {
                if (dr["订单编号"].ToString().Trim() == "")
                {
                    continue;
                }
                dt.Rows.Add(dr["订单编号"].ToString().Trim(), dr["快递单号"].ToString().Trim(), dtFile.Columns.Contains("快递公司") ? dr["快递公司"].ToString().Trim() : "");
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            DataSet ds = ReadFile();
            if (ds == null)
            {
                return;
            }
            WFPUSER_T0404ServerBLL bll = new WFPUSER_T0404ServerBLL();
            DataSet dsPreview = bll.CalculateIntoSingleNumberPreview(chkReplace.Checked ? "1" : "0", ds);
            if (bll.Err != "")
            {
                MessageBox.Show("预览导入单号时发生错误：" + bll.Err, "提示");
                return;
            }
            if (dsPreview != null && dsPreview.Tables.Count > 1)
            {
                dgvPreview.DataSource = dsPreview.Tables[1];
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            DataSet ds = ReadFile();
            if (ds == null)
            {
                return;
            }
            WFPUSER_T0404ServerBLL bll = new WFPUSER_T0404ServerBLL();
            string count = bll.CalculateSingleNumber(chkReplace.Checked ? "1" : "0", ds);
            if (bll.Err != "")
            {
                MessageBox.Show("导入单号时发生错误：" + bll.Err, "提示");
                return;
            }
            MessageBox.Show("导入单号完成，成功 " + count + " 条。", "提示");
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtFileName = new TextBox();
            this.btnBrowse = new Button();
            this.chkReplace = new CheckBox();
            this.dgvPreview = new DataGridView();
            this.btnPreview = new Button();
            this.btnImport = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "导入文件：";
            this.txtFileName.Location = new Point(86, 12);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(400, 21);
            this.btnBrowse.Location = new Point(492, 11);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 23);
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.chkReplace.Location = new Point(86, 40);
            this.chkReplace.Name = "chkReplace";
            this.chkReplace.Size = new Size(200, 20);
            this.chkReplace.Text = "覆盖已有的快递单号";
            this.dgvPreview.AllowUserToAddRows = false;
            this.dgvPreview.Location = new Point(12, 66);
            this.dgvPreview.Name = "dgvPreview";
            this.dgvPreview.ReadOnly = true;
            this.dgvPreview.Size = new Size(555, 250);
            this.btnPreview.Location = new Point(330, 326);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new Size(75, 23);
            this.btnPreview.Text = "预览";
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            this.btnImport.Location = new Point(411, 326);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(75, 23);
            this.btnImport.Text = "导入";
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            this.btnClose.Location = new Point(492, 326);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(579, 361);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkReplace);
            this.Controls.Add(this.dgvPreview);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "VelteLioIntoSingleNumberAidForm";
            this.Text = "导入快递单号";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
