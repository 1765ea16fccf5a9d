namespace QualeNo.View.WithFreight
{
    partial class WithFreight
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnDeleteCar = new System.Windows.Forms.Button();
            this.btnAddCar = new System.Windows.Forms.Button();
            this.chkAllCar = new System.Windows.Forms.CheckBox();
            this.gcCars = new DevExpress.XtraGrid.GridControl();
            this.gvCars = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnDeleteBasket = new System.Windows.Forms.Button();
            this.btnAddBasket = new System.Windows.Forms.Button();
            this.chkAllBasket = new System.Windows.Forms.CheckBox();
            this.gcBasket = new DevExpress.XtraGrid.GridControl();
            this.gvBasket = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBasket)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBasket)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.Controls.Add(this.btnDeleteCar);
            this.splitContainerControl2.Panel1.Controls.Add(this.btnAddCar);
            this.splitContainerControl2.Panel1.Controls.Add(this.chkAllCar);
            this.splitContainerControl2.Panel1.Controls.Add(this.gcCars);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.btnDeleteBasket);
            this.splitContainerControl2.Panel2.Controls.Add(this.btnAddBasket);
            this.splitContainerControl2.Panel2.Controls.Add(this.chkAllBasket);
            this.splitContainerControl2.Panel2.Controls.Add(this.gcBasket);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(507, 323);
            this.splitContainerControl2.SplitterPosition = 244;
            this.splitContainerControl2.TabIndex = 12;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // btnDeleteCar
            // 
            this.btnDeleteCar.Location = new System.Drawing.Point(152, 6);
            this.btnDeleteCar.Name = "btnDeleteCar";
            this.btnDeleteCar.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteCar.TabIndex = 13;
            this.btnDeleteCar.Text = "删除配货车";
            this.btnDeleteCar.UseVisualStyleBackColor = true;
            this.btnDeleteCar.Click += new System.EventHandler(this.btnDeleteCar_Click);
            // 
            // btnAddCar
            // 
            this.btnAddCar.Location = new System.Drawing.Point(74, 6);
            this.btnAddCar.Name = "btnAddCar";
            this.btnAddCar.Size = new System.Drawing.Size(75, 23);
            this.btnAddCar.TabIndex = 13;
            this.btnAddCar.Text = "添加配货车";
            this.btnAddCar.UseVisualStyleBackColor = true;
            this.btnAddCar.Click += new System.EventHandler(this.btnAddCar_Click);
            // 
            // chkAllCar
            // 
            this.chkAllCar.AutoSize = true;
            this.chkAllCar.Location = new System.Drawing.Point(3, 12);
            this.chkAllCar.Name = "chkAllCar";
            this.chkAllCar.Size = new System.Drawing.Size(48, 16);
            this.chkAllCar.TabIndex = 12;
            this.chkAllCar.Text = "全选";
            this.chkAllCar.UseVisualStyleBackColor = true;
            this.chkAllCar.CheckedChanged += new System.EventHandler(this.chkAllCar_CheckedChanged);
            // 
            // gcCars
            // 
            this.gcCars.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            gridLevelNode1.RelationName = "Level1";
            this.gcCars.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcCars.Location = new System.Drawing.Point(2, 32);
            this.gcCars.MainView = this.gvCars;
            this.gcCars.Name = "gcCars";
            this.gcCars.ShowOnlyPredefinedDetails = true;
            this.gcCars.Size = new System.Drawing.Size(250, 285);
            this.gcCars.TabIndex = 11;
            this.gcCars.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCars});
            // 
            // gvCars
            // 
            this.gvCars.GridControl = this.gcCars;
            this.gvCars.Name = "gvCars";
            this.gvCars.OptionsFind.FindFilterColumns = "";
            this.gvCars.OptionsView.ColumnAutoWidth = false;
            this.gvCars.OptionsView.ShowGroupPanel = false;
            this.gvCars.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvCars_FocusedRowChanged);
            // 
            // btnDeleteBasket
            // 
            this.btnDeleteBasket.Location = new System.Drawing.Point(161, 8);
            this.btnDeleteBasket.Name = "btnDeleteBasket";
            this.btnDeleteBasket.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteBasket.TabIndex = 15;
            this.btnDeleteBasket.Text = "删除配货篮";
            this.btnDeleteBasket.UseVisualStyleBackColor = true;
            this.btnDeleteBasket.Click += new System.EventHandler(this.btnDeleteBasket_Click);
            // 
            // btnAddBasket
            // 
            this.btnAddBasket.Location = new System.Drawing.Point(80, 8);
            this.btnAddBasket.Name = "btnAddBasket";
            this.btnAddBasket.Size = new System.Drawing.Size(75, 23);
            this.btnAddBasket.TabIndex = 14;
            this.btnAddBasket.Text = "添加配货篮";
            this.btnAddBasket.UseVisualStyleBackColor = true;
            this.btnAddBasket.Click += new System.EventHandler(this.btnAddBasket_Click);
            // 
            // chkAllBasket
            // 
            this.chkAllBasket.AutoSize = true;
            this.chkAllBasket.Location = new System.Drawing.Point(4, 15);
            this.chkAllBasket.Name = "chkAllBasket";
            this.chkAllBasket.Size = new System.Drawing.Size(48, 16);
            this.chkAllBasket.TabIndex = 13;
            this.chkAllBasket.Text = "全选";
            this.chkAllBasket.UseVisualStyleBackColor = true;
            this.chkAllBasket.CheckedChanged += new System.EventHandler(this.chkAllBasket_CheckedChanged);
            // 
            // gcBasket
            // 
            this.gcBasket.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            gridLevelNode2.RelationName = "Level1";
            this.gcBasket.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            this.gcBasket.Location = new System.Drawing.Point(2, 33);
            this.gcBasket.MainView = this.gvBasket;
            this.gcBasket.Name = "gcBasket";
            this.gcBasket.Size = new System.Drawing.Size(250, 285);
            this.gcBasket.TabIndex = 12;
            this.gcBasket.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBasket});
            // 
            // gvBasket
            // 
            this.gvBasket.GridControl = this.gcBasket;
            this.gvBasket.Name = "gvBasket";
            this.gvBasket.OptionsFind.FindFilterColumns = "";
            this.gvBasket.OptionsView.ColumnAutoWidth = false;
            this.gvBasket.OptionsView.ShowGroupPanel = false;
            // 
            // WithFreight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 323);
            this.Controls.Add(this.splitContainerControl2);
            this.Name = "WithFreight";
            this.Text = "配货车";
            this.Load += new System.EventHandler(this.WithFreight_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcCars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBasket)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBasket)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraGrid.GridControl gcCars;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCars;
        private DevExpress.XtraGrid.GridControl gcBasket;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBasket;
        private System.Windows.Forms.Button btnAddCar;
        private System.Windows.Forms.CheckBox chkAllCar;
        private System.Windows.Forms.Button btnDeleteCar;
        private System.Windows.Forms.CheckBox chkAllBasket;
        private System.Windows.Forms.Button btnDeleteBasket;
        private System.Windows.Forms.Button btnAddBasket;
    }
}
