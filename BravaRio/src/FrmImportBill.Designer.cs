using DevExpress.XtraEditors;
namespace BravaRio
{
    partial class FrmImportBill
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
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.liklblExample = new System.Windows.Forms.LinkLabel();
            this.btnOpen = new DevExpress.XtraEditors.SimpleButton();
            this.txtFilePath = new DevExpress.XtraEditors.TextEdit();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnImportandpreview = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblImportType = new DevExpress.XtraEditors.LabelControl();
            this.cmbImportType = new System.Windows.Forms.ComboBox();
            this.cmbShopList = new System.Windows.Forms.ComboBox();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.grdList = new DevExpress.XtraGrid.GridControl();
            this.grvList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(12, 15);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(60, 14);
            this.labelControl4.TabIndex = 32;
            this.labelControl4.Text = "下载模板：";
            // 
            // liklblExample
            // 
            this.liklblExample.AutoSize = true;
            this.liklblExample.Location = new System.Drawing.Point(78, 15);
            this.liklblExample.Name = "liklblExample";
            this.liklblExample.Size = new System.Drawing.Size(107, 14);
            this.liklblExample.TabIndex = 33;
            this.liklblExample.TabStop = true;
            this.liklblExample.Text = "导入单号Excel模板";
            this.liklblExample.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.liklblExample_LinkClicked);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(351, 12);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 20);
            this.btnOpen.TabIndex = 38;
            this.btnOpen.Text = "打开";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(248, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(100, 21);
            this.txtFilePath.TabIndex = 37;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(537, 12);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 20);
            this.btnImport.TabIndex = 36;
            this.btnImport.Text = "导入";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnImportandpreview
            // 
            this.btnImportandpreview.Location = new System.Drawing.Point(456, 12);
            this.btnImportandpreview.Name = "btnImportandpreview";
            this.btnImportandpreview.Size = new System.Drawing.Size(75, 20);
            this.btnImportandpreview.TabIndex = 35;
            this.btnImportandpreview.Text = "预览";
            this.btnImportandpreview.Click += new System.EventHandler(this.btnImportandpreview_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(194, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 34;
            this.labelControl1.Text = "文件上传";
            // 
            // lblImportType
            // 
            this.lblImportType.Location = new System.Drawing.Point(10, 42);
            this.lblImportType.Name = "lblImportType";
            this.lblImportType.Size = new System.Drawing.Size(48, 14);
            this.lblImportType.TabIndex = 59;
            this.lblImportType.Text = "导入类型";
            // 
            // cmbImportType
            // 
            this.cmbImportType.FormattingEnabled = true;
            this.cmbImportType.Location = new System.Drawing.Point(64, 39);
            this.cmbImportType.Name = "cmbImportType";
            this.cmbImportType.Size = new System.Drawing.Size(121, 22);
            this.cmbImportType.TabIndex = 58;
            // 
            // cmbShopList
            // 
            this.cmbShopList.FormattingEnabled = true;
            this.cmbShopList.Location = new System.Drawing.Point(248, 39);
            this.cmbShopList.Name = "cmbShopList";
            this.cmbShopList.Size = new System.Drawing.Size(121, 22);
            this.cmbShopList.TabIndex = 113;
            this.cmbShopList.Visible = false;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(218, 42);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(24, 14);
            this.labelControl9.TabIndex = 114;
            this.labelControl9.Text = "店铺";
            this.labelControl9.Visible = false;
            // 
            // grdList
            // 
            this.grdList.Location = new System.Drawing.Point(0, 73);
            this.grdList.MainView = this.grvList;
            this.grdList.Name = "grdList";
            this.grdList.Size = new System.Drawing.Size(648, 412);
            this.grdList.TabIndex = 115;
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
            // FrmImportBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 497);
            this.Controls.Add(this.grdList);
            this.Controls.Add(this.cmbShopList);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.lblImportType);
            this.Controls.Add(this.cmbImportType);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnImportandpreview);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.liklblExample);
            this.Controls.Add(this.labelControl4);
            this.Name = "FrmImportBill";
            this.Text = "FrmImportProgressBar";
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private LabelControl labelControl4;
        private System.Windows.Forms.LinkLabel liklblExample;
        private SimpleButton btnOpen;
        private TextEdit txtFilePath;
        private SimpleButton btnImport;
        private SimpleButton btnImportandpreview;
        private LabelControl labelControl1;
        private LabelControl lblImportType;
        private System.Windows.Forms.ComboBox cmbImportType;
        private System.Windows.Forms.ComboBox cmbShopList;
        private LabelControl labelControl9;
        private DevExpress.XtraGrid.GridControl grdList;
        private DevExpress.XtraGrid.Views.Grid.GridView grvList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;




        #endregion
    }
}
