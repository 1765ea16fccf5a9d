using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo.Server.BLL;
using TALVENO.Helper;

namespace QualeNo.View
{
    /// <summary>
    /// 查询方案配置:方案(名称、排序)和它的条件(条件字段 key、条件值 sql),查询栏的"查询方案"下拉里可以选用
    /// </summary>
    public class QueryConfigAidForm : Form
    {
        private DataGridView dgvProgram;
        private Label label1;
        private TextBox txtName;
        private Label label2;
        private NumericUpDown numOrder;
        private Label label3;
        private ComboBox cboKey;
        private Label label4;
        private TextBox txtValue;
        private Button btnNew;
        private Button btnSave;
        private Button btnDelete;
        private Button btnClose;

        public QueryConfigAidForm(string title)
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            this.Text = title.Replace("(&Q)", "");
        }

        private void QueryConfigAidForm_Load(object sender, EventArgs e)
        {
            LoadPrograms();
        }

        private void LoadPrograms()
        {
            WFPUSER_T2201ServerBLL bll = new WFPUSER_T2201ServerBLL();
            DataTable dt = bll.SelectProgramList();
            if (bll.Err != "")
            {
                MessageBox.Show("读取查询方案失败：" + bll.Err, "提示");
                return;
            }
            dgvProgram.DataSource = dt;
        }

        private DataRow Current()
        {
            if (dgvProgram.CurrentRow == null || !(dgvProgram.CurrentRow.DataBoundItem is DataRowView))
            {
                return null;
            }
            return ((DataRowView)dgvProgram.CurrentRow.DataBoundItem).Row;
        }

        private void dgvProgram_SelectionChanged(object sender, EventArgs e)
        {
            DataRow dr = Current();
            if (dr == null)
            {
                return;
            }
            txtName.Text = dr["方案名称"].ToString();
            decimal order;
            numOrder.Value = decimal.TryParse(dr["排序"].ToString(), out order) ? Math.Max(numOrder.Minimum, Math.Min(numOrder.Maximum, order)) : 0;
            cboKey.Text = dr["key"].ToString();
            txtValue.Text = dr["sql"].ToString();
        }

        /// <summary>
        /// 保存方案名称和排序(类型:新增/修改/删除),再保存它的条件
        /// </summary>
        private void Save(string type, string id)
        {
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("请填写方案名称！", "提示");
                return;
            }
            WFPUSER_T2201ServerBLL bll = new WFPUSER_T2201ServerBLL();
            bll.SaveProgram(type, txtName.Text.Trim(), id, numOrder.Value.ToString());
            if (bll.Err != "")
            {
                MessageBox.Show("保存查询方案失败：" + bll.Err, "提示");
                return;
            }
            if (type != "删除")
            {
                if (id == "")
                {
                    // 新方案的编号由服务器给出,按名称找回
                    DataTable dt = bll.SelectProgramList();
                    if (dt != null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr["方案名称"].ToString() == txtName.Text.Trim())
                            {
                                id = dr["编号"].ToString();
                            }
                        }
                    }
                }
                bll.SaveSql(cboKey.Text.Trim(), txtValue.Text.Trim(), id);
                if (bll.Err != "")
                {
                    MessageBox.Show("保存查询条件失败：" + bll.Err, "提示");
                    return;
                }
            }
            LoadPrograms();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            Save("新增", "");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DataRow dr = Current();
            if (dr == null)
            {
                MessageBox.Show("请先选择要修改的方案！", "提示");
                return;
            }
            Save("修改", dr["编号"].ToString());
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataRow dr = Current();
            if (dr == null)
            {
                MessageBox.Show("请先选择要删除的方案！", "提示");
                return;
            }
            if (MessageBox.Show("确定删除方案[" + dr["方案名称"] + "]吗？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            txtName.Text = dr["方案名称"].ToString();
            Save("删除", dr["编号"].ToString());
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dgvProgram = new DataGridView();
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.numOrder = new NumericUpDown();
            this.label3 = new Label();
            this.cboKey = new ComboBox();
            this.label4 = new Label();
            this.txtValue = new TextBox();
            this.btnNew = new Button();
            this.btnSave = new Button();
            this.btnDelete = new Button();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvProgram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrder)).BeginInit();
            this.SuspendLayout();
            this.dgvProgram.AllowUserToAddRows = false;
            this.dgvProgram.Location = new Point(12, 12);
            this.dgvProgram.MultiSelect = false;
            this.dgvProgram.Name = "dgvProgram";
            this.dgvProgram.ReadOnly = true;
            this.dgvProgram.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvProgram.Size = new Size(540, 200);
            this.dgvProgram.SelectionChanged += new EventHandler(this.dgvProgram_SelectionChanged);
            this.label1.Location = new Point(12, 225);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "方案名称：";
            this.txtName.Location = new Point(86, 222);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(180, 21);
            this.label2.Location = new Point(290, 225);
            this.label2.Size = new Size(50, 20);
            this.label2.Text = "排序：";
            this.numOrder.Location = new Point(344, 222);
            this.numOrder.Name = "numOrder";
            this.numOrder.Size = new Size(80, 21);
            this.label3.Location = new Point(12, 255);
            this.label3.Size = new Size(70, 20);
            this.label3.Text = "条件字段：";
            this.cboKey.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboKey.Items.AddRange(new object[] { "快递公司名称", "店铺名称", "仓库", "买家ID", "收货人", "省" });
            this.cboKey.Location = new Point(86, 252);
            this.cboKey.Name = "cboKey";
            this.cboKey.SelectedIndex = 0;
            this.cboKey.Size = new Size(180, 20);
            this.label4.Location = new Point(290, 255);
            this.label4.Size = new Size(50, 20);
            this.label4.Text = "等于：";
            this.txtValue.Location = new Point(344, 252);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new Size(208, 21);
            this.btnNew.Location = new Point(234, 288);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 23);
            this.btnNew.Text = "新增";
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            this.btnSave.Location = new Point(315, 288);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnDelete.Location = new Point(396, 288);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnClose.Location = new Point(477, 288);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(564, 323);
            this.Controls.Add(this.dgvProgram);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numOrder);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboKey);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "QueryConfigAidForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.QueryConfigAidForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvProgram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOrder)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
