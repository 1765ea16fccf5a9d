using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QualeNo.Server.BLL;
using TALVENO.Helper;

namespace QualeNo.View.WithFreight
{
    /// <summary>
    /// 添加配货车:名称和条码都要填,且不能与已有的配货车重复;保存成功返回 DialogResult.Yes
    /// </summary>
    public class AddCar : NameCodeForm
    {
        /// <summary>
        /// 已有的配货车(查重用)
        /// </summary>
        public DataTable DTCar { get; set; }

        public AddCar() : base("AddCar", "配货车")
        {
        }

        protected override DataTable Existing { get { return DTCar; } }

        protected override string Add(WFPUSER_T0473ServerBLL bll, string name, string code)
        {
            bll.AddCar(name, code);
            return bll.Err;
        }
    }

    /// <summary>
    /// 给配货车(CarID)添加配货篮:名称和条码都要填,且不能与这辆车已有的配货篮重复;保存成功返回 DialogResult.Yes
    /// </summary>
    public class AddBasket : NameCodeForm
    {
        /// <summary>
        /// 配货车编号
        /// </summary>
        public string CarID { get; set; }

        /// <summary>
        /// 这辆配货车已有的配货篮(查重用)
        /// </summary>
        public DataTable DTBasket { get; set; }

        public AddBasket() : base("AddBasket", "配货篮")
        {
        }

        protected override DataTable Existing { get { return DTBasket; } }

        protected override string Add(WFPUSER_T0473ServerBLL bll, string name, string code)
        {
            bll.AddBasket(name, code, CarID);
            return bll.Err;
        }
    }

    /// <summary>
    /// The dialog of AddCar and AddBasket: a name and a code of the thing (配货车 / 配货篮), both required and neither
    /// standing in Existing's 名称 / 条码 columns; saved through Add.
    /// </summary>
    public abstract class NameCodeForm : Form
    {
        private readonly string m_Thing;
        private Label label1;
        private Label label2;
        private TextBox txtName;
        private TextBox txtCode;
        private Button btnSave;
        private Button btnCancel;

        protected NameCodeForm(string formName, string thing)
        {
            m_Thing = thing;
            InitializeComponent(formName);
            ZendazoPublic.SetFormICO(this);
        }

        /// <summary>The things there are already (查重用); null when not known.</summary>
        protected abstract DataTable Existing { get; }

        /// <summary>Saves the new thing; returns the BLL's error text (empty when saved).</summary>
        protected abstract string Add(WFPUSER_T0473ServerBLL bll, string name, string code);

        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            string code = txtCode.Text.Trim();
            if (name == "" || code == "")
            {
                MessageBox.Show("请填写" + m_Thing + "名称和" + m_Thing + "条码！", "提示");
                return;
            }
            if (Existing != null)
            {
                foreach (DataRow dr in Existing.Rows)
                {
                    if (dr[m_Thing + "名称"].ToString().Trim() == name || dr[m_Thing + "条码"].ToString().Trim() == code)
                    {
                        MessageBox.Show(m_Thing + "名称或条码已存在！", "提示");
                        return;
                    }
                }
            }
            string err = Add(new WFPUSER_T0473ServerBLL(), name, code);
            if (!string.IsNullOrEmpty(err))
            {
                MessageBox.Show("添加" + m_Thing + "失败：" + err, "提示");
                return;
            }
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent(string formName)
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.txtCode = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(80, 20);
            this.label1.Text = m_Thing + "名称：";
            this.txtName.Location = new Point(96, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(180, 21);
            this.label2.Location = new Point(12, 45);
            this.label2.Size = new Size(80, 20);
            this.label2.Text = m_Thing + "条码：";
            this.txtCode.Location = new Point(96, 42);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(180, 21);
            this.btnSave.Location = new Point(96, 76);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Location = new Point(201, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(292, 112);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = formName;
            this.Text = "添加" + m_Thing;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
