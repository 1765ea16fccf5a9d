using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo;
using QualeNo.View.ThermalPrint;
using TALVENO.Helper;

namespace ZENDAZOThermalPrint
{
    /// <summary>
    /// 热敏打印:选中订单的热敏面单数据,获取电子面单号(顺丰/EMS),修改单号或重量,打印面单并标记热敏已打印
    /// </summary>
    public class VelteLioThermalForm : Form
    {
        private DataTable dtConfirmPrint;
        private bool isMoneyApproved;
        private DataTable dtPrint = null;
        private DataGridView dgvOrders;
        private Panel panelButtons;
        private Button btnTempOrderId;
        private Button btnPrint;
        private Button btnClose;

        /// <param name="dtConfirmPrint">选中的订单(编号、订单编号、快递单号、快递公司、快递公司名称、处理状态…)</param>
        /// <param name="isMoneyApproved">是否启用财务审核:启用时订单须为[已财务审核],否则为[已确认]</param>
        public VelteLioThermalForm(DataTable dtConfirmPrint, bool isMoneyApproved)
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            this.dtConfirmPrint = dtConfirmPrint;
            this.isMoneyApproved = isMoneyApproved;
        }

        private void VelteLioThermalForm_Load(object sender, EventArgs e)
        {
            LoadOrders();
        }

        /// <summary>
        /// 读取选中订单的热敏面单数据
        /// </summary>
        private void LoadOrders()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(dtConfirmPrint.Copy());
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
            DataSet dsOrders = bll.SelectOrders(ds);
            if (bll.Err != "")
            {
                MessageBox.Show("读取热敏打印数据失败：" + bll.Err, "提示");
                return;
            }
            if (dsOrders != null && dsOrders.Tables.Count > 1)
            {
                dtPrint = dsOrders.Tables[1];
                dgvOrders.DataSource = dtPrint;
                foreach (DataGridViewColumn c in dgvOrders.Columns)
                {
                    c.ReadOnly = c.Name != "快递单号" && c.Name != "重量";
                }
            }
        }

        /// <summary>
        /// 单号或重量改了就保存
        /// </summary>
        private void dgvOrders_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string column = dgvOrders.Columns[e.ColumnIndex].Name;
            if (column != "快递单号" && column != "重量")
            {
                return;
            }
            DataRowView row = dgvOrders.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (row == null)
            {
                return;
            }
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
            bll.UpdateOrders(row["订单编号"].ToString(), row[column].ToString().Trim(), column == "快递单号" ? 1 : 2);
            if (bll.Err != "")
            {
                MessageBox.Show("保存" + column + "失败：" + bll.Err, "提示");
            }
        }

        private void btnTempOrderId_Click(object sender, EventArgs e)
        {
            ThermalTempOrderIdForm frm = new ThermalTempOrderIdForm();
            frm.dtOrder = dtConfirmPrint.Copy();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                LoadOrders();
            }
        }

        /// <summary>
        /// 打印面单:订单状态须符合、都有快递单号;打印后标记热敏已打印
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (dtPrint == null || dtPrint.Rows.Count == 0)
            {
                MessageBox.Show("没有要打印的数据！", "提示");
                return;
            }
            string status = isMoneyApproved ? "已财务审核" : "已确认";
            foreach (DataRow dr in dtConfirmPrint.Rows)
            {
                if (dr["处理状态"].ToString() != status)
                {
                    MessageBox.Show("订单[" + dr["订单编号"] + "]的处理状态必须为[" + status + "]！", "提示");
                    return;
                }
            }
            foreach (DataRow dr in dtPrint.Rows)
            {
                if (dr["快递单号"].ToString().Trim() == "")
                {
                    MessageBox.Show("订单[" + dr["订单编号"] + "]还没有快递单号，请先获取面单号！", "提示");
                    return;
                }
            }
            DataSet dsPrint = new DataSet("热敏面单");
            dsPrint.Tables.Add(dtPrint.Copy());
            DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();
            report.DataSource = dsPrint;
            report.CreateDocument();
            report.Print();

            DataTable dtMark = new DataTable();
            dtMark.Columns.Add("订单编号");
            foreach (DataRow dr in dtPrint.Rows)
            {
                dtMark.Rows.Add(dr["订单编号"].ToString());
            }
            DataSet dsMark = new DataSet();
            dsMark.Tables.Add(dtMark);
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
            bll.UpdateOrders(dsMark);
            if (bll.Err != "")
            {
                MessageBox.Show("标记热敏打印失败：" + bll.Err, "提示");
                return;
            }
            MessageBox.Show("热敏面单已发送打印，共 " + dtPrint.Rows.Count + " 张。", "提示");
            LoadOrders();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dgvOrders = new DataGridView();
            this.panelButtons = new Panel();
            this.btnTempOrderId = new Button();
            this.btnPrint = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrders)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            this.dgvOrders.AllowUserToAddRows = false;
            this.dgvOrders.Dock = DockStyle.Fill;
            this.dgvOrders.Name = "dgvOrders";
            this.dgvOrders.CellEndEdit += new DataGridViewCellEventHandler(this.dgvOrders_CellEndEdit);
            this.panelButtons.Controls.Add(this.btnTempOrderId);
            this.panelButtons.Controls.Add(this.btnPrint);
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Size = new Size(800, 36);
            this.btnTempOrderId.Location = new Point(8, 6);
            this.btnTempOrderId.Name = "btnTempOrderId";
            this.btnTempOrderId.Size = new Size(110, 23);
            this.btnTempOrderId.Text = "获取电子面单号";
            this.btnTempOrderId.Click += new EventHandler(this.btnTempOrderId_Click);
            this.btnPrint.Location = new Point(124, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(90, 23);
            this.btnPrint.Text = "打印面单";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.btnClose.Location = new Point(700, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(90, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(800, 420);
            this.Controls.Add(this.dgvOrders);
            this.Controls.Add(this.panelButtons);
            this.Name = "VelteLioThermalForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "热敏打印";
            this.Load += new EventHandler(this.VelteLioThermalForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrders)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
