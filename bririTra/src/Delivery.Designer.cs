namespace bririTra
{
    partial class Delivery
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.deF_SplitContainer1 = new bririTra.DEF_Control.DEF_SplitContainer();
            this.ShopInfo_TV = new bririTra.DEF_Control.DEF_TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新店铺信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new bririTra.DEF_Control.DEF_TabControl();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tool4_ddl_TimeSplit = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool4_btn_LoadOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel_Bottom.SuspendLayout();
            this.deF_SplitContainer1.Panel1.SuspendLayout();
            this.deF_SplitContainer1.Panel2.SuspendLayout();
            this.deF_SplitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.deF_SplitContainer1);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(948, 418);
            this.panel_Bottom.TabIndex = 1;
            // 
            // deF_SplitContainer1
            // 
            this.deF_SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deF_SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.deF_SplitContainer1.Name = "deF_SplitContainer1";
            // 
            // deF_SplitContainer1.Panel1
            // 
            this.deF_SplitContainer1.Panel1.Controls.Add(this.ShopInfo_TV);
            // 
            // deF_SplitContainer1.Panel2
            // 
            this.deF_SplitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.deF_SplitContainer1.Panel2.Controls.Add(this.toolStrip3);
            this.deF_SplitContainer1.Size = new System.Drawing.Size(948, 418);
            this.deF_SplitContainer1.SplitterDistance = 152;
            this.deF_SplitContainer1.TabIndex = 0;
            // 
            // ShopInfo_TV
            // 
            this.ShopInfo_TV.ContextMenuStrip = this.contextMenuStrip1;
            this.ShopInfo_TV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShopInfo_TV.Location = new System.Drawing.Point(0, 0);
            this.ShopInfo_TV.Name = "ShopInfo_TV";
            this.ShopInfo_TV.Size = new System.Drawing.Size(152, 418);
            this.ShopInfo_TV.TabIndex = 0;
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
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(792, 393);
            this.tabControl1.TabIndex = 7;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tool4_ddl_TimeSplit,
            this.toolStripSeparator1,
            this.tool4_btn_LoadOrder,
            this.toolStripSeparator2,
            this.toolStripButton1});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(792, 25);
            this.toolStrip3.TabIndex = 6;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(71, 22);
            this.toolStripLabel1.Text = "间隔:(分钟)";
            // 
            // tool4_ddl_TimeSplit
            // 
            this.tool4_ddl_TimeSplit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tool4_ddl_TimeSplit.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "12",
            "15",
            "18",
            "20",
            "25",
            "30"});
            this.tool4_ddl_TimeSplit.Name = "tool4_ddl_TimeSplit";
            this.tool4_ddl_TimeSplit.Size = new System.Drawing.Size(75, 25);
            this.tool4_ddl_TimeSplit.ToolTipText = "18";
            this.tool4_ddl_TimeSplit.SelectedIndexChanged += new System.EventHandler(this.tool4_ddl_TimeSplit_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tool4_btn_LoadOrder
            // 
            this.tool4_btn_LoadOrder.Image = bririTra.Properties.Resources.execute;
            this.tool4_btn_LoadOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool4_btn_LoadOrder.Name = "tool4_btn_LoadOrder";
            this.tool4_btn_LoadOrder.Size = new System.Drawing.Size(73, 22);
            this.tool4_btn_LoadOrder.Text = "批量发货";
            this.tool4_btn_LoadOrder.Click += new System.EventHandler(this.tool4_btn_LoadOrder_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = bririTra.Properties.Resources.search;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(73, 22);
            this.toolStripButton1.Text = "失败日志";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // Delivery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 418);
            this.Controls.Add(this.panel_Bottom);
            this.Name = "Delivery";
            this.Text = "Delivery";
            this.Load += new System.EventHandler(this.Delivery_Load);
            this.panel_Bottom.ResumeLayout(false);
            this.deF_SplitContainer1.Panel1.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.ResumeLayout(false);
            this.deF_SplitContainer1.Panel2.PerformLayout();
            this.deF_SplitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Bottom;
        private bririTra.DEF_Control.DEF_SplitContainer deF_SplitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tool4_ddl_TimeSplit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tool4_btn_LoadOrder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 刷新店铺信息ToolStripMenuItem;
        private bririTra.DEF_Control.DEF_TabControl tabControl1;
        private bririTra.DEF_Control.DEF_TreeView ShopInfo_TV;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
