using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelnoTix.Server.BLL;
using wfp.classlibrary;
using wfp.Server;

namespace PelnoTix.View
{
    /// <summary>
    /// 分拣验货提交:列出已验完的框号,提交后返回OK;返回继续验货为Retry
    /// </summary>
    public class FenjianSubmitForm : Form
    {
        private const string WT_USR_T1006_18 = "WT_USR_T1006_18";
        private readonly bool isMandatory;
        private readonly string sortingNumber;
        private readonly string pickingMember;
        private readonly List<string> okNumList;
        private readonly Label lblMsg = new Label();

        public FenjianSubmitForm(bool isMandatory, string sortingNumber, string pickingMember, List<string> okNumList)
        {
            this.isMandatory = isMandatory;
            this.sortingNumber = sortingNumber;
            this.pickingMember = pickingMember;
            this.okNumList = okNumList;
            Text = "分拣验货提交";
            Name = "FenjianSubmitForm";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);
            Label lblInfo = new Label() { Name = "lblInfo", AutoSize = false, Location = new Point(12, 12), Size = new Size(396, 80) };
            lblInfo.Text = "分拣单号：" + sortingNumber + "\r\n已验完的框号：" + (okNumList.Count == 0 ? "无" : string.Join(",", okNumList.ToArray()));
            lblMsg.Name = "lblMsg";
            lblMsg.ForeColor = Color.Red;
            lblMsg.AutoSize = false;
            lblMsg.Location = new Point(12, 95);
            lblMsg.Size = new Size(396, 30);
            Button btnSubmit = new Button() { Name = "btnSubmit", Text = "提交", Location = new Point(230, 132) };
            Button btnBack = new Button() { Name = "btnBack", Text = "继续验货", Location = new Point(320, 132), DialogResult = DialogResult.Retry };
            btnSubmit.Click += btnSubmit_Click;
            Controls.Add(lblInfo);
            Controls.Add(lblMsg);
            Controls.Add(btnSubmit);
            Controls.Add(btnBack);
            AcceptButton = btnSubmit;
            CancelButton = btnBack;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (okNumList.Count == 0 && !isMandatory)
            {
                lblMsg.Text = "没有验完的框，不能提交。";
                return;
            }
            string address = WFPWS_DataSource.GetAddressList() + " " + WFPWS_DataSource.getMacAddress();
            WT_USR_T1006_18ServerBll bll = new WT_USR_T1006_18ServerBll();
            DataSet ds = bll.SelectWT_USR_T1006_18(WT_USR_T1006_18, sortingNumber, string.Join(",", okNumList.ToArray()), WFPConfig.Login_Usr, pickingMember, address);
            string msg = bll.Err;
            if (string.IsNullOrEmpty(msg))
            {
                msg = ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 ? ds.Tables[1].Rows[0]["Msg"].ToString() : "没有返回结果";
            }
            if (msg == "提交成功")
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                lblMsg.Text = msg;
            }
        }
    }
}
