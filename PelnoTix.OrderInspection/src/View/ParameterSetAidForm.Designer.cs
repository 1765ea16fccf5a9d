namespace PelnoTix.View
{
    partial class ParameterSetAidForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterSetAidForm));
            this.ceMandatoryInspection = new DevExpress.XtraEditors.CheckEdit();
            this.ceAutoDelivery = new DevExpress.XtraEditors.CheckEdit();
            this.ceSendMessage = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.lblVersion = new System.Windows.Forms.Label();
            this.ceIsTruncated = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMandatoryInspection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAutoDelivery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSendMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIsTruncated.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ceMandatoryInspection
            // 
            this.ceMandatoryInspection.Enabled = false;
            this.ceMandatoryInspection.Location = new System.Drawing.Point(25, 12);
            this.ceMandatoryInspection.Name = "ceMandatoryInspection";
            this.ceMandatoryInspection.Properties.Caption = "是否开启强制验货";
            this.ceMandatoryInspection.Size = new System.Drawing.Size(125, 19);
            this.ceMandatoryInspection.TabIndex = 0;
            // 
            // ceAutoDelivery
            // 
            this.ceAutoDelivery.Enabled = false;
            this.ceAutoDelivery.Location = new System.Drawing.Point(25, 30);
            this.ceAutoDelivery.Name = "ceAutoDelivery";
            this.ceAutoDelivery.Properties.Caption = "验货后自动发货";
            this.ceAutoDelivery.Size = new System.Drawing.Size(115, 19);
            this.ceAutoDelivery.TabIndex = 2;
            this.ceAutoDelivery.Visible = false;
            // 
            // ceSendMessage
            // 
            this.ceSendMessage.Enabled = false;
            this.ceSendMessage.Location = new System.Drawing.Point(25, 31);
            this.ceSendMessage.Name = "ceSendMessage";
            this.ceSendMessage.Properties.Caption = "验货成功发短信";
            this.ceSendMessage.Size = new System.Drawing.Size(115, 19);
            this.ceSendMessage.TabIndex = 3;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Enabled = false;
            this.checkEdit1.Location = new System.Drawing.Point(25, 50);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "是否开启财务审核";
            this.checkEdit1.Size = new System.Drawing.Size(125, 19);
            this.checkEdit1.TabIndex = 7;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Enabled = false;
            this.lblVersion.Location = new System.Drawing.Point(25, 89);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(41, 12);
            this.lblVersion.TabIndex = 8;
            this.lblVersion.Text = "版本：";
            // 
            // ceIsTruncated
            // 
            this.ceIsTruncated.Enabled = false;
            this.ceIsTruncated.Location = new System.Drawing.Point(25, 67);
            this.ceIsTruncated.Name = "ceIsTruncated";
            this.ceIsTruncated.Properties.Caption = "启用扫描条形码设置";
            this.ceIsTruncated.Size = new System.Drawing.Size(137, 19);
            this.ceIsTruncated.TabIndex = 0;
            // 
            // ParameterSetAidForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(174, 185);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.checkEdit1);
            this.Controls.Add(this.ceSendMessage);
            this.Controls.Add(this.ceAutoDelivery);
            this.Controls.Add(this.ceIsTruncated);
            this.Controls.Add(this.ceMandatoryInspection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParameterSetAidForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查看参数信息";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParameterSetAidForm_FormClosing);
            this.Load += new System.EventHandler(this.ParameterSetAidForm_Load);
            this.Shown += new System.EventHandler(this.ParameterSetAidForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ceMandatoryInspection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAutoDelivery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSendMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIsTruncated.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit ceMandatoryInspection;
        private DevExpress.XtraEditors.CheckEdit ceAutoDelivery;
        private DevExpress.XtraEditors.CheckEdit ceSendMessage;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private System.Windows.Forms.Label lblVersion;
        private DevExpress.XtraEditors.CheckEdit ceIsTruncated;
    }
}
