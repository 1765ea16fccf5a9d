using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TALVENO.Helper;
using TALVENO.MODEL;
using PelnoTix.Localhost.BLL;

namespace PelnoTix.View
{
    /// <summary>
    /// 取单:列出本机挂起的订单(本地WFPUSER_T0404),选中一单取回购物车并从挂单中删除
    /// </summary>
    public class PosGetOrder : Form
    {
        private WFPUSER_T0404Model modelt0404;
        private DataGridView gvOrders;
        private Button btnTake;
        private Button btnCancel;

        public PosGetOrder(WFPUSER_T0404Model _modelt0404)
        {
            modelt0404 = _modelt0404;
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
        }

        private void PosGetOrder_Load(object sender, EventArgs e)
        {
            WFPUSER_T0404LocalhostBLL bll = new WFPUSER_T0404LocalhostBLL();
            gvOrders.DataSource = bll.GetOrdersT0404("", DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"));
        }

        private void btnTake_Click(object sender, EventArgs e)
        {
            if (gvOrders.CurrentRow == null)
            {
                MessageBox.Show("没有挂单。", "提示");
                return;
            }
            if (modelt0404.T0408.Count > 0)
            {
                MessageBox.Show("购物车不为空，请先收款或整单撤销后再取单。", "提示");
                return;
            }
            string ac0018 = gvOrders.CurrentRow.Cells["订单编号"].Value.ToString();
            WFPUSER_T0404LocalhostBLL t0404 = new WFPUSER_T0404LocalhostBLL();
            WFPUSER_T0408LocalhostBLL t0408 = new WFPUSER_T0408LocalhostBLL(modelt0404);
            DataTable head = t0404.GetAC0018(ac0018);
            DataTable lines = t0408.GetACT0408(ac0018);
            if (head == null || head.Rows.Count == 0 || lines == null)
            {
                MessageBox.Show("读取挂单失败。", "提示");
                return;
            }
            DataRow h = head.Rows[0];
            modelt0404.AC0018 = ac0018;
            modelt0404.EC0151 = h["EC0151"].ToString();
            modelt0404.AC0020 = h["AC0020"].ToString();
            modelt0404.AD0527 = h["AD0527"].ToString();
            modelt0404.TC0359 = h["TC0359"].ToString();
            foreach (DataRow dr in lines.Rows)
            {
                PelnoTix.MODEL.WFPUSER_T0408Model model = new PelnoTix.MODEL.WFPUSER_T0408Model();
                model.AC0018 = ac0018;
                model.TC0013 = dr["TC0013"].ToString();
                model.AC0016 = dr["AC0016"].ToString();
                model.EC0155 = dr["EC0155"].ToString();
                model.EC0123 = dr["EC0123"].ToString();
                model.AC2037 = dr["AC2037"].ToString();
                model.EI0734 = Convert.ToInt32(dr["EI0734"]);
                model.AI0013 = Convert.ToDecimal(dr["AI0013"]);
                model.AM0024 = Convert.ToDecimal(dr["AM0024"]);
                model.TM0030 = model.AM0024;
                model.EQ0147 = DateTime.Now;
                model.TC0027 = modelt0404.AD0527;
                modelt0404.T0408.Add(model, 1);
            }
            t0404.DeleteLocalOrderByAC0018(ac0018);
            Close();
        }

        private void InitializeComponent()
        {
            this.gvOrders = new DataGridView();
            this.btnTake = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gvOrders)).BeginInit();
            this.SuspendLayout();
            this.gvOrders.AllowUserToAddRows = false;
            this.gvOrders.ReadOnly = true;
            this.gvOrders.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvOrders.Location = new Point(8, 8);
            this.gvOrders.Name = "gvOrders";
            this.gvOrders.Size = new Size(620, 280);
            this.gvOrders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gvOrders.CellDoubleClick += (s, e) => btnTake_Click(s, e);
            this.btnTake.Location = new Point(448, 296);
            this.btnTake.Name = "btnTake";
            this.btnTake.Size = new Size(86, 26);
            this.btnTake.Text = "取单";
            this.btnTake.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnTake.Click += new EventHandler(this.btnTake_Click);
            this.btnCancel.Location = new Point(542, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(86, 26);
            this.btnCancel.Text = "取消";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(636, 330);
            this.Controls.Add(this.gvOrders);
            this.Controls.Add(this.btnTake);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.Name = "PosGetOrder";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "取单";
            this.Load += new EventHandler(this.PosGetOrder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvOrders)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
