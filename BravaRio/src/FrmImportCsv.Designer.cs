namespace BravaRio
{
    partial class FrmImportCsv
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
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOpen = new DevExpress.XtraEditors.SimpleButton();
            this.txtFilePath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.liklblExample = new System.Windows.Forms.LinkLabel();
            this.grdList = new DevExpress.XtraGrid.GridControl();
            this.grvList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportandpreview = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbImportType = new System.Windows.Forms.ComboBox();
            this.lblImportType = new DevExpress.XtraEditors.LabelControl();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.cmbClearForm = new System.Windows.Forms.ComboBox();
            this.cmbStorage = new System.Windows.Forms.ComboBox();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.cmbDelivery = new System.Windows.Forms.ComboBox();
            this.lblDeliviry = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(384, 8);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 20);
            this.btnOpen.TabIndex = 33;
            this.btnOpen.Text = "打开";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(281, 8);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(100, 21);
            this.txtFilePath.TabIndex = 32;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(11, 8);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(60, 14);
            this.labelControl4.TabIndex = 31;
            this.labelControl4.Text = "下载模板：";
            // 
            // liklblExample
            // 
            this.liklblExample.AutoSize = true;
            this.liklblExample.Location = new System.Drawing.Point(69, 11);
            this.liklblExample.Name = "liklblExample";
            this.liklblExample.Size = new System.Drawing.Size(107, 14);
            this.liklblExample.TabIndex = 30;
            this.liklblExample.TabStop = true;
            this.liklblExample.Text = "导入单号Excel模板";
            this.liklblExample.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.liklblExample_LinkClicked);
            // 
            // grdList
            // 
            this.grdList.Location = new System.Drawing.Point(4, 94);
            this.grdList.MainView = this.grvList;
            this.grdList.Name = "grdList";
            this.grdList.Size = new System.Drawing.Size(641, 412);
            this.grdList.TabIndex = 29;
            this.grdList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvList,
            this.gridView2});
            // 
            // grvList
            // 
            this.grvList.GridControl = this.grdList;
            this.grvList.GroupPanelText = "111";
            this.grvList.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.grvList.Name = "grvList";
            this.grvList.OptionsView.ColumnAutoWidth = false;
            this.grvList.OptionsView.ShowGroupPanel = false;
            this.grvList.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.grdList;
            this.gridView2.Name = "gridView2";
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(570, 8);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 20);
            this.btnImport.TabIndex = 28;
            this.btnImport.Text = "导入";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnImportandpreview
            // 
            this.btnImportandpreview.Location = new System.Drawing.Point(489, 8);
            this.btnImportandpreview.Name = "btnImportandpreview";
            this.btnImportandpreview.Size = new System.Drawing.Size(75, 20);
            this.btnImportandpreview.TabIndex = 27;
            this.btnImportandpreview.Text = "预览";
            this.btnImportandpreview.Click += new System.EventHandler(this.btnImportandpreview_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Location = new System.Drawing.Point(224, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(52, 14);
            this.labelControl1.TabIndex = 25;
            this.labelControl1.Text = "文件上传";
            // 
            // cmbImportType
            // 
            this.cmbImportType.FormattingEnabled = true;
            this.cmbImportType.Location = new System.Drawing.Point(462, 39);
            this.cmbImportType.Name = "cmbImportType";
            this.cmbImportType.Size = new System.Drawing.Size(121, 22);
            this.cmbImportType.TabIndex = 56;
            this.cmbImportType.Visible = false;
            // 
            // lblImportType
            // 
            this.lblImportType.Location = new System.Drawing.Point(408, 42);
            this.lblImportType.Name = "lblImportType";
            this.lblImportType.Size = new System.Drawing.Size(48, 14);
            this.lblImportType.TabIndex = 57;
            this.lblImportType.Text = "导入类型";
            this.lblImportType.Visible = false;
            // 
            // cmbBank
            // 
            this.cmbBank.FormattingEnabled = true;
            this.cmbBank.Location = new System.Drawing.Point(278, 66);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(121, 22);
            this.cmbBank.TabIndex = 114;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(224, 69);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 115;
            this.labelControl6.Text = "银行账户";
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(70, 66);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 109;
            // 
            // cmbClearForm
            // 
            this.cmbClearForm.FormattingEnabled = true;
            this.cmbClearForm.Location = new System.Drawing.Point(281, 34);
            this.cmbClearForm.Name = "cmbClearForm";
            this.cmbClearForm.Size = new System.Drawing.Size(121, 22);
            this.cmbClearForm.TabIndex = 107;
            // 
            // cmbStorage
            // 
            this.cmbStorage.FormattingEnabled = true;
            this.cmbStorage.Location = new System.Drawing.Point(70, 31);
            this.cmbStorage.Name = "cmbStorage";
            this.cmbStorage.Size = new System.Drawing.Size(121, 22);
            this.cmbStorage.TabIndex = 106;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(40, 69);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 112;
            this.labelControl9.Text = "店铺";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(40, 36);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(24, 14);
            this.labelControl7.TabIndex = 113;
            this.labelControl7.Text = "仓库";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(225, 39);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 14);
            this.labelControl8.TabIndex = 110;
            this.labelControl8.Text = "结算方式";
            // 
            // cmbDelivery
            // 
            this.cmbDelivery.FormattingEnabled = true;
            this.cmbDelivery.Location = new System.Drawing.Point(462, 66);
            this.cmbDelivery.Name = "cmbDelivery";
            this.cmbDelivery.Size = new System.Drawing.Size(121, 22);
            this.cmbDelivery.TabIndex = 116;
            this.cmbDelivery.Visible = false;
            // 
            // lblDeliviry
            // 
            this.lblDeliviry.Location = new System.Drawing.Point(408, 69);
            this.lblDeliviry.Name = "lblDeliviry";
            this.lblDeliviry.Size = new System.Drawing.Size(48, 14);
            this.lblDeliviry.TabIndex = 117;
            this.lblDeliviry.Text = "快递公司";
            this.lblDeliviry.Visible = false;
            // 
            // FrmImportCsv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 518);
            this.Controls.Add(this.cmbDelivery);
            this.Controls.Add(this.lblDeliviry);
            this.Controls.Add(this.cmbBank);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.cmbShopList);
            this.Controls.Add(this.cmbClearForm);
            this.Controls.Add(this.cmbStorage);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.lblImportType);
            this.Controls.Add(this.cmbImportType);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.liklblExample);
            this.Controls.Add(this.grdList);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnImportandpreview);
            this.Controls.Add(this.labelControl1);
            this.MaximizeBox = false;
            this.Name = "FrmImportCsv";
            this.Text = "导入csv";
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOpen;
        private DevExpress.XtraEditors.TextEdit txtFilePath;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private System.Windows.Forms.LinkLabel liklblExample;
        private DevExpress.XtraGrid.GridControl grdList;
        private DevExpress.XtraGrid.Views.Grid.GridView grvList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.SimpleButton btnImportandpreview;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.ComboBox cmbImportType;
        private DevExpress.XtraEditors.LabelControl lblImportType;
        private System.Windows.Forms.ComboBox cmbBank;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private System.Windows.Forms.ComboBox cmbShopList;
        private System.Windows.Forms.ComboBox cmbClearForm;
        private System.Windows.Forms.ComboBox cmbStorage;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private System.Windows.Forms.ComboBox cmbDelivery;
        private DevExpress.XtraEditors.LabelControl lblDeliviry;

    }
}
