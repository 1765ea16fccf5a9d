namespace bririTra
{
    partial class CategoryRun
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.deF_SplitContainer1 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.TV_ShopInfo = new bririTra.DEF_Control.DEF_TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新店铺信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_Centaur = new System.Windows.Forms.Panel();
            this.deF_SplitContainer2 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tool2_gridview_Categorylist = new bririTra.DEF_Control.DEF_DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tool1_btn_Down = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool1_btn_Read = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tool1_btn_Save = new System.Windows.Forms.ToolStripButton();
            this.com_richTB_Mess = new System.Windows.Forms.TextBox();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.是否启用 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_Bottom.SuspendLayout();
            this.deF_SplitContainer1.Panel1.SuspendLayout();
            this.deF_SplitContainer1.Panel2.SuspendLayout();
            this.deF_SplitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel_Centaur.SuspendLayout();
            this.deF_SplitContainer2.Panel1.SuspendLayout();
            this.deF_SplitContainer2.Panel2.SuspendLayout();
            this.deF_SplitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tool2_gridview_Categorylist)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.AutoSize = true;
            this.panel_Bottom.Controls.Add(this.deF_SplitContainer1);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(1216, 450);
            this.panel_Bottom.TabIndex = 0;
            // 
            // deF_SplitContainer1
            // 
            this.deF_SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deF_SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.deF_SplitContainer1.Name = "deF_SplitContainer1";
            this.deF_SplitContainer1.Panel1.Controls.Add(this.TV_ShopInfo);
            this.deF_SplitContainer1.Panel2.Controls.Add(this.panel_Centaur);
            this.deF_SplitContainer1.Size = new System.Drawing.Size(1216, 450);
            this.deF_SplitContainer1.SplitterDistance = 146;
            this.deF_SplitContainer1.TabIndex = 0;
            // 
            // TV_ShopInfo
            // 
            this.TV_ShopInfo.ContextMenuStrip = this.contextMenuStrip1;
            this.TV_ShopInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV_ShopInfo.Location = new System.Drawing.Point(0, 0);
            this.TV_ShopInfo.Name = "TV_ShopInfo";
            this.TV_ShopInfo.Size = new System.Drawing.Size(146, 450);
            this.TV_ShopInfo.TabIndex = 0;
            this.TV_ShopInfo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.刷新店铺信息ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(149, 26);
            // 
            // 刷新店铺信息ToolStripMenuItem
            // 
            this.刷新店铺信息ToolStripMenuItem.Name = "刷新店铺信息ToolStripMenuItem";
            this.刷新店铺信息ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.刷新店铺信息ToolStripMenuItem.Text = "刷新店铺信息";
            this.刷新店铺信息ToolStripMenuItem.Click += new System.EventHandler(this.刷新店铺信息ToolStripMenuItem_Click);
            // 
            // panel_Centaur
            // 
            this.panel_Centaur.AutoSize = true;
            this.panel_Centaur.Controls.Add(this.deF_SplitContainer2);
            this.panel_Centaur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Centaur.Location = new System.Drawing.Point(0, 0);
            this.panel_Centaur.Name = "panel_Centaur";
            this.panel_Centaur.Size = new System.Drawing.Size(1066, 450);
            this.panel_Centaur.TabIndex = 0;
            // 
            // deF_SplitContainer2
            // 
            this.deF_SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deF_SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.deF_SplitContainer2.Name = "deF_SplitContainer2";
            this.deF_SplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.deF_SplitContainer2.Panel1.Controls.Add(this.panel2);
            this.deF_SplitContainer2.Panel2.Controls.Add(this.com_richTB_Mess);
            this.deF_SplitContainer2.Size = new System.Drawing.Size(1066, 450);
            this.deF_SplitContainer2.SplitterDistance = 318;
            this.deF_SplitContainer2.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.tool2_gridview_Categorylist);
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1066, 318);
            this.panel2.TabIndex = 5;
            // 
            // tool2_gridview_Categorylist
            // 
            this.tool2_gridview_Categorylist.AllowUserToAddRows = false;
            this.tool2_gridview_Categorylist.AllowUserToDeleteRows = false;
            this.tool2_gridview_Categorylist.AllowUserToOrderColumns = true;
            this.tool2_gridview_Categorylist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tool2_gridview_Categorylist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.是否启用});
            this.tool2_gridview_Categorylist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tool2_gridview_Categorylist.Location = new System.Drawing.Point(0, 26);
            this.tool2_gridview_Categorylist.Name = "tool2_gridview_Categorylist";
            this.tool2_gridview_Categorylist.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.tool2_gridview_Categorylist.RowTemplate.Height = 23;
            this.tool2_gridview_Categorylist.Size = new System.Drawing.Size(1066, 292);
            this.tool2_gridview_Categorylist.TabIndex = 4;
            this.tool2_gridview_Categorylist.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.tool2_gridview_Categorylist_CellContentClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool1_btn_Down,
            this.toolStripSeparator1,
            this.tool1_btn_Read,
            this.toolStripSeparator2,
            this.tool1_btn_Save});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1066, 26);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tool1_btn_Down
            // 
            this.tool1_btn_Down.Image = global::bririTra.Properties.Resources.execute;
            this.tool1_btn_Down.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool1_btn_Down.Name = "tool1_btn_Down";
            this.tool1_btn_Down.Size = new System.Drawing.Size(52, 23);
            this.tool1_btn_Down.Text = "下载";
            this.tool1_btn_Down.Click += new System.EventHandler(this.tool1_btn_Down_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 26);
            // 
            // tool1_btn_Read
            // 
            this.tool1_btn_Read.Image = global::bririTra.Properties.Resources.execute;
            this.tool1_btn_Read.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool1_btn_Read.Name = "tool1_btn_Read";
            this.tool1_btn_Read.Size = new System.Drawing.Size(52, 23);
            this.tool1_btn_Read.Text = "读取";
            this.tool1_btn_Read.Click += new System.EventHandler(this.tool1_btn_Read_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 26);
            // 
            // tool1_btn_Save
            // 
            this.tool1_btn_Save.Image = global::bririTra.Properties.Resources.up;
            this.tool1_btn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool1_btn_Save.Name = "tool1_btn_Save";
            this.tool1_btn_Save.Size = new System.Drawing.Size(52, 23);
            this.tool1_btn_Save.Text = "保存";
            this.tool1_btn_Save.Click += new System.EventHandler(this.tool1_btn_Save_Click);
            // 
            // com_richTB_Mess
            // 
            this.com_richTB_Mess.BackColor = System.Drawing.SystemColors.Menu;
            this.com_richTB_Mess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.com_richTB_Mess.ForeColor = System.Drawing.SystemColors.WindowText;
            this.com_richTB_Mess.Location = new System.Drawing.Point(0, 0);
            this.com_richTB_Mess.Multiline = true;
            this.com_richTB_Mess.Name = "com_richTB_Mess";
            this.com_richTB_Mess.Size = new System.Drawing.Size(1066, 128);
            this.com_richTB_Mess.TabIndex = 2;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "选择";
            this.Column1.HeaderText = "选择";
            this.Column1.Name = "Column1";
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column1.Width = 142;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "类目编号";
            this.Column2.HeaderText = "类目编号";
            this.Column2.Name = "Column2";
            this.Column2.Width = 142;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "父类目编号";
            this.Column3.HeaderText = "父类目编号";
            this.Column3.Name = "Column3";
            this.Column3.Width = 141;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "类目名称";
            this.Column4.HeaderText = "类目名称";
            this.Column4.Name = "Column4";
            this.Column4.Width = 142;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "类目类型";
            this.Column5.HeaderText = "类目类型";
            this.Column5.Name = "Column5";
            this.Column5.Width = 142;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "店铺名称";
            this.Column6.HeaderText = "店铺名称";
            this.Column6.Name = "Column6";
            this.Column6.Width = 142;
            // 
            // 是否启用
            // 
            this.是否启用.HeaderText = "是否启用";
            this.是否启用.Name = "是否启用";
            this.是否启用.ReadOnly = true;
            this.是否启用.Visible = false;
            // 
            // CategoryRun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1216, 450);
            this.Controls.Add(this.panel_Bottom);
            this.KeyPreview = true;
            this.Name = "CategoryRun";
            this.Text = "CategoryRun";
            this.Load += new System.EventHandler(this.CategoryRun_Load);
            this.panel_Bottom.ResumeLayout(false);
            this.deF_SplitContainer1.Panel1.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.PerformLayout();
            this.deF_SplitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel_Centaur.ResumeLayout(false);
            this.deF_SplitContainer2.Panel1.ResumeLayout(false);
            this.deF_SplitContainer2.Panel1.PerformLayout();
            this.deF_SplitContainer2.Panel2.ResumeLayout(false);
            this.deF_SplitContainer2.Panel2.PerformLayout();
            this.deF_SplitContainer2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tool2_gridview_Categorylist)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private bririTra.DEF_Control.DEF_TreeView TV_ShopInfo;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tool1_btn_Down;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tool1_btn_Read;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tool1_btn_Save;
        private bririTra.DEF_Control.DEF_DataGridView tool2_gridview_Categorylist;
        private System.Windows.Forms.TextBox com_richTB_Mess;
        private System.Windows.Forms.Panel panel_Centaur;
        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        private bririTra.DEF_Control.DEF_TabControl tabControl1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn 是否启用;
    }
}
