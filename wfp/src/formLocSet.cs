/*
 * Dialog for the local number-format setting. On load it reads the vformat value under
 * wfpcontrol/wfpnumtext and checks the box only when that value is "1". Toggling the box switches
 * a read-only sample between grouped and ungrouped digits. OK saves "1" or "0" and closes, while
 * Cancel closes without saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WFPPublic;

namespace wfp
{
    /// <summary>
    /// WFP本地参数设置
    /// </summary>
    public class formLocSet : WFPPublic.Base_Control.FormBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chknum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtnumdemo;
        private System.Windows.Forms.Button butok;
        private wfp.classlibrary.WFPTabControl tabControl1;
        private wfp.classlibrary.WFPTabPage tabPage1;
        private System.Windows.Forms.Button butend;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;

        public formLocSet()
        {
            InitializeComponent();
        }

        private void formLocSet_Load(object sender, EventArgs e)
        {
            string numdem = wfp.classlibrary.WFPConfig.xmlConfig_Read("wfpcontrol", "wfpnumtext", "vformat");
            // Any other value, including a missing one, leaves the box unchecked; since it starts
            // unchecked, CheckedChanged does not fire and the sample keeps its designer text
            // 123456789.12, which already matches.
            if (numdem == "1")
            {
                chknum.Checked = true;
            }
            else
            {
                chknum.Checked = false;
            }
            //设置logo图标
            if (WFPPublic.Utility.GetLogoImage("logo.png") != null)
            {
                // The icon is replaced only when logo.png yields an image; otherwise the form
                // keeps its default icon.
                this.Icon = WFPPublic.Utility.GetLogoIcon(WFPPublic.Utility.GetLogoImage("logo.png"));
            }
        }

        private void chknum_CheckedChanged(object sender, EventArgs e)
        {
            if (chknum.Checked)
            {
                txtnumdemo.Text = "123,456,789.12";
            }
            else
            {
                txtnumdemo.Text = "123456789.12";
            }
        }

        private void butok_Click(object sender, EventArgs e)
        {
            // The value saved here is what the load handler reads back the next time the dialog
            // opens.
            if (chknum.Checked)
            {
                wfp.classlibrary.WFPConfig.xmlConfig_Save("wfpcontrol", "wfpnumtext", "vformat", "1");
            }
            else
            {
                wfp.classlibrary.WFPConfig.xmlConfig_Save("wfpcontrol", "wfpnumtext", "vformat", "0");
            }
            this.Close();
        }

        private void butend_Click(object sender, EventArgs e)
        {
            this.Close();
        }



        #region 拒绝生成设计器代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout: the group box sits on a tab page inside the top-docked tab control,
        /// with the OK and Cancel buttons placed below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtnumdemo = new System.Windows.Forms.TextBox();
            this.chknum = new System.Windows.Forms.CheckBox();
            this.butok = new System.Windows.Forms.Button();
            this.tabControl1 = new wfp.classlibrary.WFPTabControl();
            this.tabPage1 = new wfp.classlibrary.WFPTabPage();
            this.butend = new System.Windows.Forms.Button();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtnumdemo);
            this.groupBox1.Controls.Add(this.chknum);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(383, 118);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数字格式";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "示例";
            // 
            // txtnumdemo
            // 
            this.txtnumdemo.BackColor = System.Drawing.SystemColors.Control;
            this.txtnumdemo.Location = new System.Drawing.Point(63, 28);
            this.txtnumdemo.Name = "txtnumdemo";
            this.txtnumdemo.ReadOnly = true;
            this.txtnumdemo.Size = new System.Drawing.Size(212, 21);
            this.txtnumdemo.TabIndex = 1;
            this.txtnumdemo.Text = "123456789.12";
            // 
            // chknum
            // 
            this.chknum.AutoSize = true;
            this.chknum.Location = new System.Drawing.Point(63, 59);
            this.chknum.Name = "chknum";
            this.chknum.Size = new System.Drawing.Size(130, 16);
            this.chknum.TabIndex = 0;
            this.chknum.Text = "启用千分位分组符号";
            this.chknum.UseVisualStyleBackColor = true;
            this.chknum.CheckedChanged += new System.EventHandler(this.chknum_CheckedChanged);
            // 
            // butok
            // 
            this.butok.Location = new System.Drawing.Point(179, 324);
            this.butok.Name = "butok";
            this.butok.Size = new System.Drawing.Size(83, 24);
            this.butok.TabIndex = 1;
            this.butok.Text = "确定";
            this.butok.UseVisualStyleBackColor = true;
            this.butok.Click += new System.EventHandler(this.butok_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = -1;
            this.tabControl1.SelectedTab = null;
            this.tabControl1.Size = new System.Drawing.Size(404, 318);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPage1});
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(398, 291);
            this.tabPage1.Text = "区域设置";
            // 
            // butend
            // 
            this.butend.Location = new System.Drawing.Point(282, 324);
            this.butend.Name = "butend";
            this.butend.Size = new System.Drawing.Size(83, 24);
            this.butend.TabIndex = 3;
            this.butend.Text = "取消";
            this.butend.UseVisualStyleBackColor = true;
            this.butend.Click += new System.EventHandler(this.butend_Click);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(398, 291);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // formLocSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 355);
            this.Controls.Add(this.butend);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.butok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formLocSet";
            this.Text = "WFP本地参数设置";
            this.Load += new System.EventHandler(this.formLocSet_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
