using System;
using System.Drawing;
using System.Windows.Forms;
using TALVENO.Helper;
using TALVENO.Localhost.BLL;
using TALVENO.MODEL;

namespace PelnoTix.View
{
    /// <summary>
    /// 发票设置(辅助功能):发票类型、抬头、内容、金额;确定后写入订单并通过SetModel交回发票实体,取消则不开票
    /// </summary>
    public class OrderEntryInvoiceSettingAidForm : Form
    {
        public delegate void mydelegate(WFPUSER_T0910Model model0910);

        /// <summary>
        /// 确定后交回发票实体
        /// </summary>
        public event mydelegate SetModel;

        private WFPUSER_T0404Model modelt0404;
        private ComboBox cmbType;
        private TextBox txtTitle;
        private TextBox txtContent;
        private TextBox txtMoney;
        private Button btnOK;
        private Button btnCancel;

        public OrderEntryInvoiceSettingAidForm(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            WFPCODE_TD0601LocalhostBLL bll = new WFPCODE_TD0601LocalhostBLL();
            cmbType.DataSource = bll.SelectInvoiceType();
            cmbType.DisplayMember = "objjc";
            cmbType.ValueMember = "Objname";
            txtTitle.Text = modelt0404.TC0262;
            txtContent.Text = modelt0404.TC0035;
            txtMoney.Text = (modelt0404.EM0934 > 0 ? modelt0404.EM0934 : modelt0404.AM0060).ToString("F2");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            decimal money;
            if (cmbType.SelectedValue == null)
            {
                MessageBox.Show("请选择发票类型！", "提示");
                return;
            }
            if (txtTitle.Text.Trim() == "")
            {
                MessageBox.Show("发票抬头不能为空！", "提示");
                return;
            }
            if (!decimal.TryParse(txtMoney.Text.Trim(), out money) || money < 0)
            {
                MessageBox.Show("发票金额必须是数字！", "提示");
                return;
            }
            modelt0404.AB0003 = true;
            modelt0404.ED1011 = cmbType.SelectedValue.ToString();
            modelt0404.EC0981 = cmbType.Text;
            modelt0404.TC0262 = txtTitle.Text.Trim();
            modelt0404.TC0035 = txtContent.Text.Trim();
            modelt0404.EM0934 = money;
            WFPUSER_T0910Model model0910 = new WFPUSER_T0910Model();
            model0910.AC0018 = modelt0404.AC0018;
            model0910.ED1011 = modelt0404.ED1011;
            model0910.TC0262 = modelt0404.TC0262;
            model0910.TC0035 = modelt0404.TC0035;
            model0910.EM0934 = money;
            if (SetModel != null)
            {
                SetModel(model0910);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.cmbType = new ComboBox();
            this.txtTitle = new TextBox();
            this.txtContent = new TextBox();
            this.txtMoney = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            string[] captions = { "发票类型", "发票抬头", "发票内容", "发票金额" };
            Control[] boxes = { cmbType, txtTitle, txtContent, txtMoney };
            string[] names = { "cmbType", "txtTitle", "txtContent", "txtMoney" };
            for (int i = 0; i < 4; i++)
            {
                Label l = new Label();
                l.AutoSize = true;
                l.Location = new Point(16, 19 + i * 30);
                l.Text = captions[i];
                this.Controls.Add(l);
                boxes[i].Name = names[i];
                boxes[i].Location = new Point(86, 16 + i * 30);
                boxes[i].Size = new Size(220, 21);
                this.Controls.Add(boxes[i]);
            }
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.btnOK.Location = new Point(150, 140);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(232, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 176);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrderEntryInvoiceSettingAidForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "发票设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
