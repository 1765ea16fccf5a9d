namespace VelraVia.UI
{
    partial class CopyOrderForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyOrderForm));
            this.groupControl_copyOrder = new DevExpress.XtraEditors.GroupControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.lbl_content = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_search = new DevExpress.XtraEditors.SimpleButton();
            this.check_isSuit = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_isSuit = new DevExpress.XtraEditors.LabelControl();
            this.txt_keyValue = new DevExpress.XtraEditors.TextEdit();
            this.lue_store = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_store = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl4 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolStrip_pro = new System.Windows.Forms.ToolStrip();
            this.toolStripbtn_execAdd = new System.Windows.Forms.ToolStripButton();
            this.gc_produces = new DevExpress.XtraGrid.GridControl();
            this.gv_produces = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolStrip_copyPro = new System.Windows.Forms.ToolStrip();
            this.toolStripbtn_clear = new System.Windows.Forms.ToolStripButton();
            this.toolStripbtn_copy = new System.Windows.Forms.ToolStripButton();
            this.toolStripbtn_save = new System.Windows.Forms.ToolStripButton();
            this.toolStripbtn_delete = new System.Windows.Forms.ToolStripButton();
            this.gc_copyPro = new DevExpress.XtraGrid.GridControl();
            this.gv_copyPro = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_copyOrder)).BeginInit();
            this.groupControl_copyOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_isSuit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_keyValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_store.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).BeginInit();
            this.splitContainerControl4.SuspendLayout();
            this.toolStrip_pro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_produces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_produces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            this.toolStrip_copyPro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_copyPro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_copyPro)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_copyOrder
            // 
            this.groupControl_copyOrder.Controls.Add(this.splitContainerControl1);
            this.groupControl_copyOrder.Controls.Add(this.simplebtn_Close);
            this.groupControl_copyOrder.Controls.Add(this.simplebtn_Max);
            this.groupControl_copyOrder.Controls.Add(this.lbl_Esc);
            this.groupControl_copyOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_copyOrder.Location = new System.Drawing.Point(0, 0);
            this.groupControl_copyOrder.Name = "groupControl_copyOrder";
            this.groupControl_copyOrder.Padding = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.groupControl_copyOrder.Size = new System.Drawing.Size(993, 530);
            this.groupControl_copyOrder.TabIndex = 0;
            this.groupControl_copyOrder.Text = "订单复制";
            this.groupControl_copyOrder.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_copyOrder_MouseDoubleClick);
            this.groupControl_copyOrder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_copyOrder_MouseDown);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(4, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl3);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(985, 503);
            this.splitContainerControl1.SplitterPosition = 276;
            this.splitContainerControl1.TabIndex = 13;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.lbl_content);
            this.splitContainerControl2.Panel1.Controls.Add(this.simplebtn_search);
            this.splitContainerControl2.Panel1.Controls.Add(this.check_isSuit);
            this.splitContainerControl2.Panel1.Controls.Add(this.lbl_isSuit);
            this.splitContainerControl2.Panel1.Controls.Add(this.txt_keyValue);
            this.splitContainerControl2.Panel1.Controls.Add(this.lue_store);
            this.splitContainerControl2.Panel1.Controls.Add(this.lbl_store);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.splitContainerControl4);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(985, 276);
            this.splitContainerControl2.SplitterPosition = 36;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // lbl_content
            // 
            this.lbl_content.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_content.Location = new System.Drawing.Point(478, 12);
            this.lbl_content.Name = "lbl_content";
            this.lbl_content.Size = new System.Drawing.Size(448, 14);
            this.lbl_content.TabIndex = 6;
            this.lbl_content.Text = "说明:可以根据条形码、产品名称、产品编号、规格、品牌、库位、厂家货号进行查询";
            // 
            // simplebtn_search
            // 
            this.simplebtn_search.Location = new System.Drawing.Point(396, 9);
            this.simplebtn_search.Name = "simplebtn_search";
            this.simplebtn_search.Size = new System.Drawing.Size(66, 22);
            this.simplebtn_search.TabIndex = 5;
            this.simplebtn_search.Text = "查询";
            this.simplebtn_search.Click += new System.EventHandler(this.simplebtn_search_Click);
            // 
            // check_isSuit
            // 
            this.check_isSuit.Location = new System.Drawing.Point(361, 10);
            this.check_isSuit.Name = "check_isSuit";
            this.check_isSuit.Properties.Caption = "";
            this.check_isSuit.Size = new System.Drawing.Size(22, 19);
            this.check_isSuit.TabIndex = 4;
            // 
            // lbl_isSuit
            // 
            this.lbl_isSuit.Location = new System.Drawing.Point(311, 11);
            this.lbl_isSuit.Name = "lbl_isSuit";
            this.lbl_isSuit.Size = new System.Drawing.Size(48, 14);
            this.lbl_isSuit.TabIndex = 3;
            this.lbl_isSuit.Text = "是否套装";
            // 
            // txt_keyValue
            // 
            this.txt_keyValue.Location = new System.Drawing.Point(167, 9);
            this.txt_keyValue.Name = "txt_keyValue";
            this.txt_keyValue.Size = new System.Drawing.Size(138, 21);
            this.txt_keyValue.TabIndex = 2;
            this.txt_keyValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_keyValue_KeyPress);
            this.txt_keyValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txt_keyValue_MouseDown);
            // 
            // lue_store
            // 
            this.lue_store.Location = new System.Drawing.Point(38, 9);
            this.lue_store.Name = "lue_store";
            this.lue_store.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_store.Properties.NullText = "";
            this.lue_store.Properties.ShowHeader = false;
            this.lue_store.Size = new System.Drawing.Size(123, 21);
            this.lue_store.TabIndex = 1;
            // 
            // lbl_store
            // 
            this.lbl_store.Location = new System.Drawing.Point(8, 11);
            this.lbl_store.Name = "lbl_store";
            this.lbl_store.Size = new System.Drawing.Size(24, 14);
            this.lbl_store.TabIndex = 0;
            this.lbl_store.Text = "仓库";
            // 
            // splitContainerControl4
            // 
            this.splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl4.Horizontal = false;
            this.splitContainerControl4.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl4.Name = "splitContainerControl4";
            this.splitContainerControl4.Panel1.Controls.Add(this.toolStrip_pro);
            this.splitContainerControl4.Panel1.Text = "Panel1";
            this.splitContainerControl4.Panel2.Controls.Add(this.gc_produces);
            this.splitContainerControl4.Panel2.Text = "Panel2";
            this.splitContainerControl4.Size = new System.Drawing.Size(985, 235);
            this.splitContainerControl4.SplitterPosition = 26;
            this.splitContainerControl4.TabIndex = 0;
            this.splitContainerControl4.Text = "splitContainerControl4";
            // 
            // toolStrip_pro
            // 
            this.toolStrip_pro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripbtn_execAdd});
            this.toolStrip_pro.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_pro.Name = "toolStrip_pro";
            this.toolStrip_pro.Size = new System.Drawing.Size(985, 25);
            this.toolStrip_pro.TabIndex = 0;
            this.toolStrip_pro.Text = "toolStrip1";
            // 
            // toolStripbtn_execAdd
            // 
            this.toolStripbtn_execAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_execAdd.Image")));
            this.toolStripbtn_execAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_execAdd.Name = "toolStripbtn_execAdd";
            this.toolStripbtn_execAdd.Size = new System.Drawing.Size(76, 22);
            this.toolStripbtn_execAdd.Text = "添加物品";
            this.toolStripbtn_execAdd.Click += new System.EventHandler(this.toolStripbtn_execAdd_Click);
            // 
            // gc_produces
            // 
            this.gc_produces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_produces.Location = new System.Drawing.Point(0, 0);
            this.gc_produces.MainView = this.gv_produces;
            this.gc_produces.Name = "gc_produces";
            this.gc_produces.Size = new System.Drawing.Size(985, 204);
            this.gc_produces.TabIndex = 0;
            this.gc_produces.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_produces});
            // 
            // gv_produces
            // 
            this.gv_produces.GridControl = this.gc_produces;
            this.gv_produces.IndicatorWidth = 50;
            this.gv_produces.Name = "gv_produces";
            this.gv_produces.OptionsCustomization.AllowFilter = false;
            this.gv_produces.OptionsCustomization.AllowSort = false;
            this.gv_produces.OptionsView.ColumnAutoWidth = false;
            this.gv_produces.OptionsView.ShowGroupPanel = false;
            this.gv_produces.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_produces_CustomDrawRowIndicator);
            this.gv_produces.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_produces_ColumnWidthChanged);
            this.gv_produces.ColumnPositionChanged += new System.EventHandler(this.gv_produces_ColumnPositionChanged);
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Horizontal = false;
            this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl3.Name = "splitContainerControl3";
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Controls.Add(this.toolStrip_copyPro);
            this.splitContainerControl3.Panel2.Controls.Add(this.gc_copyPro);
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(985, 222);
            this.splitContainerControl3.SplitterPosition = 17;
            this.splitContainerControl3.TabIndex = 0;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // toolStrip_copyPro
            // 
            this.toolStrip_copyPro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripbtn_clear,
            this.toolStripbtn_copy,
            this.toolStripbtn_save,
            this.toolStripbtn_delete});
            this.toolStrip_copyPro.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_copyPro.Name = "toolStrip_copyPro";
            this.toolStrip_copyPro.Size = new System.Drawing.Size(985, 25);
            this.toolStrip_copyPro.TabIndex = 1;
            this.toolStrip_copyPro.Text = "toolStrip1";
            // 
            // toolStripbtn_clear
            // 
            this.toolStripbtn_clear.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_clear.Image")));
            this.toolStripbtn_clear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_clear.Name = "toolStripbtn_clear";
            this.toolStripbtn_clear.Size = new System.Drawing.Size(52, 22);
            this.toolStripbtn_clear.Text = "清空";
            this.toolStripbtn_clear.Click += new System.EventHandler(this.toolStripbtn_clear_Click);
            // 
            // toolStripbtn_copy
            // 
            this.toolStripbtn_copy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_copy.Image")));
            this.toolStripbtn_copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_copy.Name = "toolStripbtn_copy";
            this.toolStripbtn_copy.Size = new System.Drawing.Size(76, 22);
            this.toolStripbtn_copy.Text = "执行复制";
            this.toolStripbtn_copy.Click += new System.EventHandler(this.toolStripbtn_copy_Click);
            // 
            // toolStripbtn_save
            // 
            this.toolStripbtn_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripbtn_save.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_save.Image")));
            this.toolStripbtn_save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_save.Name = "toolStripbtn_save";
            this.toolStripbtn_save.Size = new System.Drawing.Size(23, 22);
            this.toolStripbtn_save.Text = "保存";
            this.toolStripbtn_save.Click += new System.EventHandler(this.toolStripbtn_save_Click);
            // 
            // toolStripbtn_delete
            // 
            this.toolStripbtn_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripbtn_delete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_delete.Image")));
            this.toolStripbtn_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_delete.Name = "toolStripbtn_delete";
            this.toolStripbtn_delete.Size = new System.Drawing.Size(23, 22);
            this.toolStripbtn_delete.ToolTipText = "删除一条记录";
            this.toolStripbtn_delete.Click += new System.EventHandler(this.toolStripbtn_delete_Click);
            // 
            // gc_copyPro
            // 
            this.gc_copyPro.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gc_copyPro.Location = new System.Drawing.Point(0, 28);
            this.gc_copyPro.MainView = this.gv_copyPro;
            this.gc_copyPro.Name = "gc_copyPro";
            this.gc_copyPro.Size = new System.Drawing.Size(985, 172);
            this.gc_copyPro.TabIndex = 0;
            this.gc_copyPro.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_copyPro});
            // 
            // gv_copyPro
            // 
            this.gv_copyPro.GridControl = this.gc_copyPro;
            this.gv_copyPro.Name = "gv_copyPro";
            this.gv_copyPro.OptionsCustomization.AllowFilter = false;
            this.gv_copyPro.OptionsCustomization.AllowSort = false;
            this.gv_copyPro.OptionsView.ColumnAutoWidth = false;
            this.gv_copyPro.OptionsView.ShowGroupPanel = false;
            this.gv_copyPro.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_copyPro_ColumnWidthChanged);
            this.gv_copyPro.ColumnPositionChanged += new System.EventHandler(this.gv_copyPro_ColumnPositionChanged);
            this.gv_copyPro.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gv_copyPro_ValidatingEditor);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(971, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(945, 1);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 7;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(870, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // CopyOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(993, 530);
            this.Controls.Add(this.groupControl_copyOrder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CopyOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CopyOrderForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_copyOrder)).EndInit();
            this.groupControl_copyOrder.ResumeLayout(false);
            this.groupControl_copyOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.check_isSuit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_keyValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_store.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).EndInit();
            this.splitContainerControl4.ResumeLayout(false);
            this.toolStrip_pro.ResumeLayout(false);
            this.toolStrip_pro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_produces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_produces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            this.toolStrip_copyPro.ResumeLayout(false);
            this.toolStrip_copyPro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_copyPro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_copyPro)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_copyOrder;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.SimpleButton simplebtn_search;
        private DevExpress.XtraEditors.CheckEdit check_isSuit;
        private DevExpress.XtraEditors.LabelControl lbl_isSuit;
        private DevExpress.XtraEditors.TextEdit txt_keyValue;
        private DevExpress.XtraEditors.LookUpEdit lue_store;
        private DevExpress.XtraEditors.LabelControl lbl_store;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl4;
        private System.Windows.Forms.ToolStrip toolStrip_pro;
        private System.Windows.Forms.ToolStripButton toolStripbtn_execAdd;
        private DevExpress.XtraGrid.GridControl gc_produces;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_produces;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraGrid.GridControl gc_copyPro;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_copyPro;
        private DevExpress.XtraEditors.LabelControl lbl_content;
        private System.Windows.Forms.ToolStrip toolStrip_copyPro;
        private System.Windows.Forms.ToolStripButton toolStripbtn_clear;
        private System.Windows.Forms.ToolStripButton toolStripbtn_copy;
        private System.Windows.Forms.ToolStripButton toolStripbtn_save;
        private System.Windows.Forms.ToolStripButton toolStripbtn_delete;
    }
}
