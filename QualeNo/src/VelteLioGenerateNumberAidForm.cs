using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo.Server.BLL;
using TALVENO.Helper;

namespace QualeNo
{
    /// <summary>
    /// 生成单号:给选中的订单(dtBillOrder)按起始单号联想出快递单号并保存;确定后 dtBillOrder 为联想结果,
    /// Express_Name 为所选快递公司,IsUpdateName 为只改快递公司(不写单号)
    /// </summary>
    public class VelteLioGenerateNumberAidForm : Form
    {
        private Label label1;
        private ComboBox cobKuaidi;
        private Label label2;
        private TextBox txtCode;
        private Label label3;
        private ComboBox cboType;
        private Label label4;
        private ComboBox cboOrder;
        private CheckBox chkReplace;
        private CheckBox chkUpdateName;
        private DataGridView dgvOrders;
        private Button btnCalculate;
        private Button btnOK;
        private Button btnCancel;
        private string expressName;
        private bool calculated = false;

        /// <summary>
        /// 要生成单号的订单(objid、订单编号、快递公司、快递单号、快递公司名称)
        /// </summary>
        public DataTable dtBillOrder { get; set; }

        /// <summary>
        /// 选择的快递公司名称
        /// </summary>
        public string Express_Name { get; set; }

        /// <summary>
        /// 只修改快递公司,不写入快递单号
        /// </summary>
        public bool IsUpdateName { get; set; }

        public VelteLioGenerateNumberAidForm(string expressName)
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            this.expressName = expressName;
        }

        private void VelteLioGenerateNumberAidForm_Load(object sender, EventArgs e)
        {
            WFPCODE_TD0006ServerBLL bll = new WFPCODE_TD0006ServerBLL();
            DataSet ds = bll.SelectGenerateNumberExpressList();
            if (bll.Err != "")
            {
                MyHelper.ShowMessage("提示", "加载快递公司列表时发生错误：" + bll.Err, "提示");
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
            {
                cobKuaidi.DataSource = ds.Tables[1];
                cobKuaidi.DisplayMember = "快递公司名称";
                cobKuaidi.ValueMember = "快递公司编号";
                if (!string.IsNullOrEmpty(expressName) && expressName != "全部")
                {
                    cobKuaidi.Text = expressName;
                }
            }
            if (ds != null && ds.Tables.Count > 2)
            {
                foreach (DataRow dr in ds.Tables[2].Rows)
                {
                    cboType.Items.Add(dr[0].ToString());
                }
                if (cboType.Items.Count > 0)
                {
                    cboType.SelectedIndex = 0;
                }
            }
            dgvOrders.DataSource = dtBillOrder;
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            if (cobKuaidi.Text.Trim() == "")
            {
                MessageBox.Show("请选择快递公司！", "提示");
                return;
            }
            if (!chkUpdateName.Checked && txtCode.Text.Trim() == "")
            {
                MessageBox.Show("请输入起始快递单号！", "提示");
                return;
            }
            string err = "";
            GenerateNumberServerBLL bll = new GenerateNumberServerBLL();
            DataSet ds = bll.CalculateSingleNumber(cobKuaidi.Text, chkUpdateName.Checked ? "" : txtCode.Text, cboType.Text, chkReplace.Checked ? "1" : "0", dtBillOrder, ref err, cboOrder.Text);
            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show("生成单号时发生错误：" + err, "提示");
                return;
            }
            if (ds != null && ds.Tables.Count > 1)
            {
                if (ds.Tables[1].Columns.Count == 1)
                {
                    // 一列的结果是服务器的提示
                    MessageBox.Show(ds.Tables[1].Rows.Count > 0 ? ds.Tables[1].Rows[0][0].ToString() : "没有生成单号。", "提示");
                    return;
                }
                dtBillOrder = ds.Tables[1];
                dgvOrders.DataSource = dtBillOrder;
                calculated = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!calculated)
            {
                MessageBox.Show("请先生成单号！", "提示");
                return;
            }
            Express_Name = cobKuaidi.Text.Trim();
            IsUpdateName = chkUpdateName.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cobKuaidi = new ComboBox();
            this.label2 = new Label();
            this.txtCode = new TextBox();
            this.label3 = new Label();
            this.cboType = new ComboBox();
            this.label4 = new Label();
            this.cboOrder = new ComboBox();
            this.chkReplace = new CheckBox();
            this.chkUpdateName = new CheckBox();
            this.dgvOrders = new DataGridView();
            this.btnCalculate = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrders)).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "快递公司：";
            this.cobKuaidi.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobKuaidi.Location = new Point(86, 12);
            this.cobKuaidi.Name = "cobKuaidi";
            this.cobKuaidi.Size = new Size(150, 20);
            this.label2.Location = new Point(250, 15);
            this.label2.Size = new Size(70, 20);
            this.label2.Text = "起始单号：";
            this.txtCode.Location = new Point(324, 12);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(160, 21);
            this.label3.Location = new Point(12, 45);
            this.label3.Size = new Size(70, 20);
            this.label3.Text = "联想方式：";
            this.cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboType.Location = new Point(86, 42);
            this.cboType.Name = "cboType";
            this.cboType.Size = new Size(150, 20);
            this.label4.Location = new Point(250, 45);
            this.label4.Size = new Size(70, 20);
            this.label4.Text = "联想排序：";
            this.cboOrder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboOrder.Items.AddRange(new object[] { "界面顺序", "订单编号" });
            this.cboOrder.Location = new Point(324, 42);
            this.cboOrder.Name = "cboOrder";
            this.cboOrder.SelectedIndex = 0;
            this.cboOrder.Size = new Size(160, 20);
            this.chkReplace.Location = new Point(86, 70);
            this.chkReplace.Name = "chkReplace";
            this.chkReplace.Size = new Size(150, 20);
            this.chkReplace.Text = "覆盖已有的快递单号";
            this.chkUpdateName.Location = new Point(250, 70);
            this.chkUpdateName.Name = "chkUpdateName";
            this.chkUpdateName.Size = new Size(200, 20);
            this.chkUpdateName.Text = "只修改快递公司";
            this.dgvOrders.AllowUserToAddRows = false;
            this.dgvOrders.Location = new Point(12, 96);
            this.dgvOrders.Name = "dgvOrders";
            this.dgvOrders.ReadOnly = true;
            this.dgvOrders.Size = new Size(560, 220);
            this.btnCalculate.Location = new Point(335, 326);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new Size(75, 23);
            this.btnCalculate.Text = "生成单号";
            this.btnCalculate.Click += new EventHandler(this.btnCalculate_Click);
            this.btnOK.Location = new Point(416, 326);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(497, 326);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(584, 361);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cobKuaidi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboOrder);
            this.Controls.Add(this.chkReplace);
            this.Controls.Add(this.chkUpdateName);
            this.Controls.Add(this.dgvOrders);
            this.Controls.Add(this.btnCalculate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "VelteLioGenerateNumberAidForm";
            this.Text = "生成快递单号";
            this.Load += new EventHandler(this.VelteLioGenerateNumberAidForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrders)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
