namespace VelraVia.UI
{
    partial class AllLogForm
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
            this.groupControl_alllog = new DevExpress.XtraEditors.GroupControl();
            this.gridControl_alllog = new DevExpress.XtraGrid.GridControl();
            this.gridView_alllog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_alllog)).BeginInit();
            this.groupControl_alllog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_alllog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_alllog)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_alllog
            // 
            this.groupControl_alllog.Controls.Add(this.gridControl_alllog);
            this.groupControl_alllog.Controls.Add(this.lbl_Esc);
            this.groupControl_alllog.Controls.Add(this.simplebtn_Close);
            this.groupControl_alllog.Controls.Add(this.simplebtn_Max);
            this.groupControl_alllog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_alllog.Location = new System.Drawing.Point(0, 0);
            this.groupControl_alllog.Name = "groupControl_alllog";
            this.groupControl_alllog.Size = new System.Drawing.Size(762, 433);
            this.groupControl_alllog.TabIndex = 13;
            this.groupControl_alllog.Text = "查看全部日志";
            this.groupControl_alllog.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_alllog_MouseDoubleClick);
            this.groupControl_alllog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_alllog_MouseDown);
            // 
            // gridControl_alllog
            // 
            this.gridControl_alllog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_alllog.Location = new System.Drawing.Point(2, 23);
            this.gridControl_alllog.MainView = this.gridView_alllog;
            this.gridControl_alllog.Name = "gridControl_alllog";
            this.gridControl_alllog.Size = new System.Drawing.Size(758, 408);
            this.gridControl_alllog.TabIndex = 12;
            this.gridControl_alllog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_alllog});
            // 
            // gridView_alllog
            // 
            this.gridView_alllog.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView_alllog.GridControl = this.gridControl_alllog;
            this.gridView_alllog.IndicatorWidth = 50;
            this.gridView_alllog.Name = "gridView_alllog";
            this.gridView_alllog.OptionsBehavior.ReadOnly = true;
            this.gridView_alllog.OptionsView.ShowGroupPanel = false;
            this.gridView_alllog.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView_alllog_CustomDrawRowIndicator);
            this.gridView_alllog.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gridView_alllog_ColumnWidthChanged);
            this.gridView_alllog.ColumnPositionChanged += new System.EventHandler(this.gridView_alllog_ColumnPositionChanged);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(640, 3);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 9;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(741, 0);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 11;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(715, 0);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 10;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // AllLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 433);
            this.Controls.Add(this.groupControl_alllog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AllLogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AllLogForm";
            this.Load += new System.EventHandler(this.AllLogForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_alllog)).EndInit();
            this.groupControl_alllog.ResumeLayout(false);
            this.groupControl_alllog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_alllog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_alllog)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_alllog;
        private DevExpress.XtraGrid.GridControl gridControl_alllog;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_alllog;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
    }
}
