using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelnoTix.Helper;
using PelnoTix.Server.BLL;
using TALVENO.Helper;
using wfp.Server;

namespace PelnoTix.View
{
    /// <summary>
    /// 重新上传订单:上传失败时保存在本地(SaveExamineGoodsCompleted)的验货数据,逐单重新提交
    /// </summary>
    public class ManualSubmitDataForm : Form
    {
        private static ManualSubmitDataForm instance = null;
        private readonly DataGridView dgvOrder = new DataGridView();
        private readonly Button btnSubmit = new Button();
        private readonly Button btnDelete = new Button();
        private readonly Label lblMsg = new Label();
        private DataSet dsSaved = null;

        public static ManualSubmitDataForm GetInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new ManualSubmitDataForm();
            }
            return instance;
        }

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public string CurrentUser { get; set; }

        /// <summary>
        /// 重新上传的工作表
        /// </summary>
        public string ObjName { get; set; }

        public ManualSubmitDataForm()
        {
            Text = "重新上传订单";
            Name = "ManualSubmitDataForm";
            ClientSize = new Size(640, 360);
            dgvOrder.Name = "dgvOrder";
            dgvOrder.Dock = DockStyle.Top;
            dgvOrder.Height = 300;
            dgvOrder.ReadOnly = true;
            dgvOrder.AllowUserToAddRows = false;
            dgvOrder.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            btnSubmit.Name = "btnSubmit";
            btnSubmit.Text = "全部上传";
            btnSubmit.Location = new Point(440, 320);
            btnSubmit.Click += btnSubmit_Click;
            btnDelete.Name = "btnDelete";
            btnDelete.Text = "删除此单";
            btnDelete.Location = new Point(540, 320);
            btnDelete.Click += btnDelete_Click;
            lblMsg.Name = "lblMsg";
            lblMsg.AutoSize = true;
            lblMsg.ForeColor = Color.Red;
            lblMsg.Location = new Point(10, 325);
            Controls.Add(dgvOrder);
            Controls.Add(btnSubmit);
            Controls.Add(btnDelete);
            Controls.Add(lblMsg);
            Load += (s, e) => LoadData();
        }

        private string FilePath
        {
            get { return Path.Combine(Application.StartupPath, OrderInspectionMainForm.SaveExamineGoodsCompleted); }
        }

        private void LoadData()
        {
            dsSaved = XmlDocHelper.ReadExamineGoodsCompletedData(FilePath);
            dgvOrder.DataSource = dsSaved.Tables.Contains("Order") ? dsSaved.Tables["Order"] : null;
            lblMsg.Text = dsSaved.Tables.Contains("Order") && dsSaved.Tables["Order"].Rows.Count > 0 ? "" : "没有保存在本地的验货数据。";
        }

        /// <summary>
        /// 逐单提交;成功的单从本地文件删除,失败的留下并显示原因
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (dsSaved == null || !dsSaved.Tables.Contains("Order")) return;
            DataTable dtOrder = dsSaved.Tables["Order"];
            string errors = "";
            int ok = 0;
            string address = WFPWS_DataSource.GetAddressList() + " " + WFPWS_DataSource.getMacAddress();
            foreach (DataRow dr in dtOrder.Select())
            {
                string order = dr["订单编号"].ToString();
                string picking = dtOrder.Columns.Contains("配货员") ? dr["配货员"].ToString() : "";
                WT_USR_T1006_04ServerBll bll = new WT_USR_T1006_04ServerBll();
                DataSet ds = bll.SelectWT_USR_T1006_16(ObjName, order, CurrentUser, picking, address);
                string msg = bll.Err;
                if (string.IsNullOrEmpty(msg))
                {
                    msg = ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 ? ds.Tables[1].Rows[0]["Msg"].ToString() : "没有返回结果";
                }
                if (msg == "提交成功")
                {
                    XmlDocHelper.RemoveOrder(dsSaved, order);
                    ok++;
                }
                else
                {
                    errors += order + "：" + msg + "\r\n";
                }
            }
            XmlDocHelper.WriteExamineGoodsCompletedData(FilePath, dsSaved);
            LoadData();
            ZendazoPublic.ShowDialogMessage("上传成功" + ok + "单。" + (errors == "" ? "" : "\r\n失败：\r\n" + errors));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvOrder.CurrentRow == null) return;
            string order = dgvOrder.CurrentRow.Cells["订单编号"].Value.ToString();
            if (ZendazoPublic.ShowDialogMsgOKCancel("确定删除订单" + order + "的本地验货数据吗？") != "1") return;
            XmlDocHelper.RemoveOrder(dsSaved, order);
            XmlDocHelper.WriteExamineGoodsCompletedData(FilePath, dsSaved);
            LoadData();
        }
    }
}
