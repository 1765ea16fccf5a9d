using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo.Server.BLL;
using TALVENO.Helper;

namespace QualeNo.View.SortingList
{
    /// <summary>
    /// 分拣单打印:按时间和关键字查分拣单,看分拣单明细,勾选的分拣单用 Excel 模板预览打印
    /// </summary>
    public class VelteLioSortingListAidForm : Form
    {
        private Panel panelQuery;
        private ComboBox cboTimeType;
        private DateTimePicker dtpBegin;
        private DateTimePicker dtpEnd;
        private TextBox txtKeyword;
        private Button btnQuery;
        private SplitContainer splitContainer1;
        private DataGridView dgvList;
        private DataGridView dgvDetail;
        private VelteLioExcelPrintUserControl excelPrint;

        public VelteLioSortingListAidForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            WFPUSER_T0501ServerBLL bll = new WFPUSER_T0501ServerBLL();
            DataSet ds = bll.SelectListByTimeAndText(txtKeyword.Text.Trim(), dtpBegin.Value.ToString("yyyy-MM-dd 00:00:00"), dtpEnd.Value.ToString("yyyy-MM-dd 23:59:59"), cboTimeType.Text);
            if (bll.Err != "")
            {
                MessageBox.Show("查询分拣单失败：" + bll.Err, "提示");
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
            {
                DataTable dt = ds.Tables[1];
                if (!dt.Columns.Contains("选择"))
                {
                    dt.Columns.Add("选择", typeof(bool)).SetOrdinal(0);
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["选择"] = false;
                    }
                }
                dgvList.DataSource = dt;
                foreach (DataGridViewColumn c in dgvList.Columns)
                {
                    c.ReadOnly = c.Name != "选择";
                }
                SelectionChanged();
            }
        }

        private void dgvList_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow == null || !(dgvList.CurrentRow.DataBoundItem is DataRowView))
            {
                return;
            }
            string order = ((DataRowView)dgvList.CurrentRow.DataBoundItem)["分拣单号"].ToString();
            WFPUSER_T0502ServerBLL bll = new WFPUSER_T0502ServerBLL();
            DataSet ds = bll.SelectListByOrder(order);
            if (bll.Err != "")
            {
                MessageBox.Show("查询分拣单明细失败：" + bll.Err, "提示");
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
            {
                dgvDetail.DataSource = ds.Tables[1];
            }
        }

        private void dgvList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            SelectionChanged();
        }

        private void dgvList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvList.IsCurrentCellDirty)
            {
                dgvList.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// 勾选的分拣单号交给打印面板
        /// </summary>
        private void SelectionChanged()
        {
            DataTable dt = dgvList.DataSource as DataTable;
            DataTable selected = new DataTable();
            selected.Columns.Add("分拣单号");
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["选择"] is bool && (bool)dr["选择"])
                    {
                        selected.Rows.Add(dr["分拣单号"].ToString());
                    }
                }
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(selected);
            excelPrint.SelectListDataSet = ds;
            excelPrint.SelectCount = selected.Rows.Count.ToString();
        }

        private void InitializeComponent()
        {
            this.panelQuery = new Panel();
            this.cboTimeType = new ComboBox();
            this.dtpBegin = new DateTimePicker();
            this.dtpEnd = new DateTimePicker();
            this.txtKeyword = new TextBox();
            this.btnQuery = new Button();
            this.splitContainer1 = new SplitContainer();
            this.dgvList = new DataGridView();
            this.dgvDetail = new DataGridView();
            this.excelPrint = new VelteLioExcelPrintUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.panelQuery.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelQuery
            // 
            this.panelQuery.Controls.Add(this.cboTimeType);
            this.panelQuery.Controls.Add(this.dtpBegin);
            this.panelQuery.Controls.Add(this.dtpEnd);
            this.panelQuery.Controls.Add(this.txtKeyword);
            this.panelQuery.Controls.Add(this.btnQuery);
            this.panelQuery.Dock = DockStyle.Top;
            this.panelQuery.Size = new Size(800, 36);
            this.cboTimeType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTimeType.Items.AddRange(new object[] { "分拣时间", "打印时间" });
            this.cboTimeType.Location = new Point(8, 8);
            this.cboTimeType.Name = "cboTimeType";
            this.cboTimeType.SelectedIndex = 0;
            this.cboTimeType.Size = new Size(90, 20);
            this.dtpBegin.Format = DateTimePickerFormat.Short;
            this.dtpBegin.Location = new Point(104, 8);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new Size(110, 21);
            this.dtpBegin.Value = DateTime.Today.AddDays(-7);
            this.dtpEnd.Format = DateTimePickerFormat.Short;
            this.dtpEnd.Location = new Point(220, 8);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new Size(110, 21);
            this.txtKeyword.Location = new Point(336, 8);
            this.txtKeyword.Name = "txtKeyword";
            this.txtKeyword.Size = new Size(180, 21);
            this.btnQuery.Location = new Point(522, 7);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(75, 23);
            this.btnQuery.Text = "查询";
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dgvList);
            this.splitContainer1.Panel2.Controls.Add(this.dgvDetail);
            this.splitContainer1.Size = new Size(800, 360);
            this.splitContainer1.SplitterDistance = 170;
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.Dock = DockStyle.Fill;
            this.dgvList.Name = "dgvList";
            this.dgvList.CurrentCellChanged += new EventHandler(this.dgvList_CurrentCellChanged);
            this.dgvList.CellValueChanged += new DataGridViewCellEventHandler(this.dgvList_CellValueChanged);
            this.dgvList.CurrentCellDirtyStateChanged += new EventHandler(this.dgvList_CurrentCellDirtyStateChanged);
            this.dgvDetail.AllowUserToAddRows = false;
            this.dgvDetail.Dock = DockStyle.Fill;
            this.dgvDetail.Name = "dgvDetail";
            this.dgvDetail.ReadOnly = true;
            // 
            // excelPrint
            // 
            this.excelPrint.Dock = DockStyle.Bottom;
            this.excelPrint.Name = "excelPrint";
            this.excelPrint.Size = new Size(800, 99);
            // 
            // VelteLioSortingListAidForm
            // 
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelQuery);
            this.Controls.Add(this.excelPrint);
            this.Name = "VelteLioSortingListAidForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "分拣单打印";
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelQuery.ResumeLayout(false);
            this.panelQuery.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
