namespace VelraVia.UI
{
    partial class ColorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorForm));
            this.groupControl_color = new DevExpress.XtraEditors.GroupControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.gc_color = new DevExpress.XtraGrid.GridControl();
            this.gv_color = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolStrip_Top = new System.Windows.Forms.ToolStrip();
            this.toolStrip_add = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripbtn_save = new System.Windows.Forms.ToolStripButton();
            this.toolStripbtn_refresh = new System.Windows.Forms.ToolStripButton();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_color)).BeginInit();
            this.groupControl_color.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gc_color)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_color)).BeginInit();
            this.toolStrip_Top.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl_color
            // 
            this.groupControl_color.Controls.Add(this.popupContainerControl1);
            this.groupControl_color.Controls.Add(this.gc_color);
            this.groupControl_color.Controls.Add(this.toolStrip_Top);
            this.groupControl_color.Controls.Add(this.simplebtn_Close);
            this.groupControl_color.Controls.Add(this.simplebtn_Max);
            this.groupControl_color.Controls.Add(this.lbl_Esc);
            this.groupControl_color.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_color.Location = new System.Drawing.Point(0, 0);
            this.groupControl_color.Name = "groupControl_color";
            this.groupControl_color.Size = new System.Drawing.Size(861, 455);
            this.groupControl_color.TabIndex = 0;
            this.groupControl_color.Text = "颜色";
            this.groupControl_color.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_color_MouseDoubleClick);
            this.groupControl_color.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_color_MouseDown);
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.treeList1);
            this.popupContainerControl1.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.popupContainerControl1.Location = new System.Drawing.Point(134, 158);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(200, 200);
            this.popupContainerControl1.TabIndex = 11;
            this.popupContainerControl1.Layout += new System.Windows.Forms.LayoutEventHandler(this.popupContainerControl1_Layout);
            // 
            // treeList1
            // 
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeList1.LookAndFeel.UseWindowsXPTheme = true;
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.PreviewFieldName = "Objjc";
            this.treeList1.Size = new System.Drawing.Size(200, 200);
            this.treeList1.TabIndex = 0;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            // 
            // gc_color
            // 
            this.gc_color.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_color.Location = new System.Drawing.Point(2, 48);
            this.gc_color.MainView = this.gv_color;
            this.gc_color.Name = "gc_color";
            this.gc_color.Size = new System.Drawing.Size(857, 405);
            this.gc_color.TabIndex = 10;
            this.gc_color.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_color});
            // 
            // gv_color
            // 
            this.gv_color.GridControl = this.gc_color;
            this.gv_color.IndicatorWidth = 50;
            this.gv_color.Name = "gv_color";
            this.gv_color.OptionsCustomization.AllowFilter = false;
            this.gv_color.OptionsMenu.EnableGroupPanelMenu = false;
            this.gv_color.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gv_color.OptionsSelection.InvertSelection = true;
            this.gv_color.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv_color.OptionsView.ColumnAutoWidth = false;
            this.gv_color.OptionsView.ShowGroupPanel = false;
            this.gv_color.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_color_CustomDrawRowIndicator);
            this.gv_color.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gv_color_RowStyle);
            this.gv_color.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_color_ColumnWidthChanged);
            this.gv_color.ColumnPositionChanged += new System.EventHandler(this.gv_color_ColumnPositionChanged);
            // 
            // toolStrip_Top
            // 
            this.toolStrip_Top.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStrip_add,
            this.toolStrip_delete,
            this.toolStripbtn_save,
            this.toolStripbtn_refresh});
            this.toolStrip_Top.Location = new System.Drawing.Point(2, 23);
            this.toolStrip_Top.Name = "toolStrip_Top";
            this.toolStrip_Top.Size = new System.Drawing.Size(857, 25);
            this.toolStrip_Top.TabIndex = 9;
            this.toolStrip_Top.Text = "toolStrip1";
            // 
            // toolStrip_add
            // 
            this.toolStrip_add.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip_add.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_add.Image")));
            this.toolStrip_add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_add.Name = "toolStrip_add";
            this.toolStrip_add.Size = new System.Drawing.Size(23, 22);
            this.toolStrip_add.Text = "保存";
            this.toolStrip_add.Click += new System.EventHandler(this.toolStrip_add_Click);
            // 
            // toolStrip_delete
            // 
            this.toolStrip_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStrip_delete.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_delete.Image")));
            this.toolStrip_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStrip_delete.Name = "toolStrip_delete";
            this.toolStrip_delete.Size = new System.Drawing.Size(23, 22);
            this.toolStrip_delete.Text = "toolStripButton2";
            this.toolStrip_delete.Click += new System.EventHandler(this.toolStrip_delete_Click);
            // 
            // toolStripbtn_save
            // 
            this.toolStripbtn_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripbtn_save.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_save.Image")));
            this.toolStripbtn_save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_save.Name = "toolStripbtn_save";
            this.toolStripbtn_save.Size = new System.Drawing.Size(23, 22);
            this.toolStripbtn_save.ToolTipText = "保存";
            this.toolStripbtn_save.Click += new System.EventHandler(this.toolStripbtn_save_Click);
            // 
            // toolStripbtn_refresh
            // 
            this.toolStripbtn_refresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripbtn_refresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_refresh.Image")));
            this.toolStripbtn_refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_refresh.Name = "toolStripbtn_refresh";
            this.toolStripbtn_refresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripbtn_refresh.ToolTipText = "刷新";
            this.toolStripbtn_refresh.Click += new System.EventHandler(this.toolStripbtn_refresh_Click);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(841, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(815, 1);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 7;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(740, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // ColorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(861, 455);
            this.Controls.Add(this.groupControl_color);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ColorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ColorForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_color)).EndInit();
            this.groupControl_color.ResumeLayout(false);
            this.groupControl_color.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gc_color)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_color)).EndInit();
            this.toolStrip_Top.ResumeLayout(false);
            this.toolStrip_Top.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_color;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private System.Windows.Forms.ToolStrip toolStrip_Top;
        private System.Windows.Forms.ToolStripButton toolStrip_add;
        private System.Windows.Forms.ToolStripButton toolStrip_delete;
        private System.Windows.Forms.ToolStripButton toolStripbtn_save;
        private System.Windows.Forms.ToolStripButton toolStripbtn_refresh;
        private DevExpress.XtraGrid.GridControl gc_color;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_color;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
    }
}
