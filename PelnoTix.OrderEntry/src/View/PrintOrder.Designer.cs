namespace PelnoTix.View
{
    partial class PrintOrder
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
            this.gcT0404 = new DevExpress.XtraGrid.GridControl();
            this.gvT0404 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.sccPrintOrder = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitHeader = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelHeader = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtAc0018 = new DevExpress.XtraEditors.TextEdit();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.txtPageSize = new DevExpress.XtraEditors.TextEdit();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.gcT0408 = new DevExpress.XtraGrid.GridControl();
            this.gvT0408 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gcT0404)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvT0404)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sccPrintOrder)).BeginInit();
            this.sccPrintOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitHeader)).BeginInit();
            this.splitHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelHeader)).BeginInit();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAc0018.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPageSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcT0408)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvT0408)).BeginInit();
            this.SuspendLayout();
            // 
            // gcT0404
            // 
            this.gcT0404.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcT0404.Location = new System.Drawing.Point(0, 0);
            this.gcT0404.MainView = this.gvT0404;
            this.gcT0404.Name = "gcT0404";
            this.gcT0404.Size = new System.Drawing.Size(744, 250);
            this.gcT0404.TabIndex = 10;
            this.gcT0404.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvT0404});
            // 
            // gvT0404
            // 
            this.gvT0404.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.gvT0404.Appearance.Preview.Options.UseBackColor = true;
            this.gvT0404.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gvT0404.Appearance.Row.Options.UseBackColor = true;
            this.gvT0404.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.gvT0404.Appearance.SelectedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.gvT0404.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.gvT0404.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gvT0404.GridControl = this.gcT0404;
            this.gvT0404.GroupPanelText = "订单";
            this.gvT0404.IndicatorWidth = 50;
            this.gvT0404.Name = "gvT0404";
            this.gvT0404.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvT0404.OptionsBehavior.Editable = false;
            this.gvT0404.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gvT0404_RowCellClick);
            this.gvT0404.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvT0404_CustomDrawRowIndicator);
            // 
            // sccPrintOrder
            // 
            this.sccPrintOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sccPrintOrder.Horizontal = false;
            this.sccPrintOrder.Location = new System.Drawing.Point(0, 0);
            this.sccPrintOrder.Name = "sccPrintOrder";
            this.sccPrintOrder.Panel1.Controls.Add(this.splitHeader);
            this.sccPrintOrder.Panel1.Text = "Panel1";
            this.sccPrintOrder.Panel2.Controls.Add(this.gcT0408);
            this.sccPrintOrder.Panel2.Text = "Panel2";
            this.sccPrintOrder.Size = new System.Drawing.Size(744, 440);
            this.sccPrintOrder.SplitterPosition = 324;
            this.sccPrintOrder.TabIndex = 0;
            this.sccPrintOrder.Text = "splitContainerControl1";
            // 
            // splitHeader
            // 
            this.splitHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitHeader.Horizontal = false;
            this.splitHeader.Location = new System.Drawing.Point(0, 0);
            this.splitHeader.Name = "splitHeader";
            this.splitHeader.Panel1.Controls.Add(this.panelHeader);
            this.splitHeader.Panel1.Text = "Panel1";
            this.splitHeader.Panel2.Controls.Add(this.gcT0404);
            this.splitHeader.Panel2.Text = "Panel2";
            this.splitHeader.Size = new System.Drawing.Size(744, 324);
            this.splitHeader.SplitterPosition = 69;
            this.splitHeader.TabIndex = 13;
            this.splitHeader.Text = "splitContainerControl1";
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.labelControl1);
            this.panelHeader.Controls.Add(this.txtAc0018);
            this.panelHeader.Controls.Add(this.dateTo);
            this.panelHeader.Controls.Add(this.labelControl2);
            this.panelHeader.Controls.Add(this.dateFrom);
            this.panelHeader.Controls.Add(this.labelControl3);
            this.panelHeader.Controls.Add(this.btnPrint);
            this.panelHeader.Controls.Add(this.txtPageSize);
            this.panelHeader.Controls.Add(this.btnSearch);
            this.panelHeader.Controls.Add(this.labelControl4);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(744, 69);
            this.panelHeader.TabIndex = 14;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(41, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "订单编号：";
            // 
            // txtAc0018
            // 
            this.txtAc0018.EditValue = "";
            this.txtAc0018.Location = new System.Drawing.Point(100, 9);
            this.txtAc0018.Name = "txtAc0018";
            this.txtAc0018.Size = new System.Drawing.Size(138, 21);
            this.txtAc0018.TabIndex = 1;
            this.txtAc0018.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAc0018_KeyPress);
            // 
            // dateTo
            // 
            this.dateTo.Location = new System.Drawing.Point(311, 40);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(159, 21);
            this.dateTo.TabIndex = 12;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(281, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(24, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "自：";
            // 
            // dateFrom
            // 
            this.dateFrom.Location = new System.Drawing.Point(311, 8);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(159, 21);
            this.dateFrom.TabIndex = 11;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(30, 41);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(64, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "显示记录数:";
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(604, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 9;
            this.btnPrint.Text = "打印";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // txtPageSize
            // 
            this.txtPageSize.EditValue = "5";
            this.txtPageSize.Location = new System.Drawing.Point(100, 41);
            this.txtPageSize.Name = "txtPageSize";
            this.txtPageSize.Size = new System.Drawing.Size(138, 21);
            this.txtPageSize.TabIndex = 5;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(476, 6);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 8;
            this.btnSearch.Text = "查询";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(281, 41);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(24, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "止：";
            // 
            // gcT0408
            // 
            this.gcT0408.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcT0408.Location = new System.Drawing.Point(0, 0);
            this.gcT0408.MainView = this.gvT0408;
            this.gcT0408.Name = "gcT0408";
            this.gcT0408.Size = new System.Drawing.Size(744, 111);
            this.gcT0408.TabIndex = 0;
            this.gcT0408.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvT0408});
            // 
            // gvT0408
            // 
            this.gvT0408.GridControl = this.gcT0408;
            this.gvT0408.GroupPanelText = "订单明细";
            this.gvT0408.IndicatorWidth = 50;
            this.gvT0408.Name = "gvT0408";
            this.gvT0408.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvT0408.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvT0408.OptionsBehavior.Editable = false;
            this.gvT0408.OptionsView.ShowGroupPanel = false;
            this.gvT0408.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gvT0408_CustomDrawRowIndicator);
            // 
            // PrintOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 440);
            this.Controls.Add(this.sccPrintOrder);
            this.Name = "PrintOrder";
            this.Text = "补打小票";
            ((System.ComponentModel.ISupportInitialize)(this.gcT0404)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvT0404)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sccPrintOrder)).EndInit();
            this.sccPrintOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitHeader)).EndInit();
            this.splitHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelHeader)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAc0018.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPageSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcT0408)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvT0408)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl sccPrintOrder;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtAc0018;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtPageSize;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraGrid.GridControl gcT0404;
        private DevExpress.XtraGrid.Views.Grid.GridView gvT0404;
        private DevExpress.XtraGrid.GridControl gcT0408;
        private DevExpress.XtraGrid.Views.Grid.GridView gvT0408;
        private System.Windows.Forms.DateTimePicker dateTo;
        private System.Windows.Forms.DateTimePicker dateFrom;
        private DevExpress.XtraEditors.SplitContainerControl splitHeader;
        private DevExpress.XtraEditors.PanelControl panelHeader;
    }
}
