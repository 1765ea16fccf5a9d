using System;
using System.Drawing;
using System.Windows.Forms;
using TALVENO.Helper;

namespace PelnoTix.View
{
    /// <summary>
    /// 更新设置(辅助功能):后台自动更新、更新间隔、添加产品前更新、客户资料从服务器查询
    /// </summary>
    public class UpdateSettingsAidForm : Form
    {
        private CheckBox chkAuto;
        private NumericUpDown numInterval;
        private Label lblInterval;
        private CheckBox chkAdding;
        private CheckBox chkCustomer;
        private Button btnOK;
        private Button btnCancel;

        public UpdateSettingsAidForm()
        {
            InitializeComponent();
            ZendazoPublic.SetFormICO(this);
            chkAuto.Checked = Config.isAutoUpdate;
            numInterval.Value = Math.Max(numInterval.Minimum, Math.Min(numInterval.Maximum, Config.AutoUpdateNum));
            chkAdding.Checked = Config.isAddinganUpdate;
            chkCustomer.Checked = Config.isDownloadCustomerData;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Config.isAutoUpdate = chkAuto.Checked;
            Config.AutoUpdateNum = (int)numInterval.Value;
            Config.isAddinganUpdate = chkAdding.Checked;
            Config.isDownloadCustomerData = chkCustomer.Checked;
            Config.SaveSetting();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.chkAuto = new CheckBox();
            this.lblInterval = new Label();
            this.numInterval = new NumericUpDown();
            this.chkAdding = new CheckBox();
            this.chkCustomer = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.chkAuto.AutoSize = true;
            this.chkAuto.Location = new Point(16, 16);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Text = "后台自动更新数据";
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new Point(16, 48);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Text = "更新间隔(分钟)";
            this.numInterval.Location = new Point(130, 45);
            this.numInterval.Name = "numInterval";
            this.numInterval.Minimum = 1;
            this.numInterval.Maximum = 1440;
            this.numInterval.Size = new Size(80, 21);
            this.chkAdding.AutoSize = true;
            this.chkAdding.Location = new Point(16, 80);
            this.chkAdding.Name = "chkAdding";
            this.chkAdding.Text = "添加产品前先更新数据";
            this.chkCustomer.AutoSize = true;
            this.chkCustomer.Location = new Point(16, 108);
            this.chkCustomer.Name = "chkCustomer";
            this.chkCustomer.Text = "客户资料从服务器查询";
            this.btnOK.Location = new Point(120, 144);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(204, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(292, 180);
            this.Controls.AddRange(new Control[] { chkAuto, lblInterval, numInterval, chkAdding, chkCustomer, btnOK, btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateSettingsAidForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "更新设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
