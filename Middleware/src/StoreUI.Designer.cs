namespace Middleware
{
    partial class StoreUI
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoreUI));
            this.groupBox_Body = new System.Windows.Forms.GroupBox();
            this.tabmain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsb_WLSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tsl_StoreType = new System.Windows.Forms.ToolStripLabel();
            this.tscb_StoreType = new System.Windows.Forms.ToolStripComboBox();
            this.tsl_wmstype = new System.Windows.Forms.ToolStripLabel();
            this.tscb_WareType = new System.Windows.Forms.ToolStripComboBox();
            this.tsl_OperateType = new System.Windows.Forms.ToolStripLabel();
            this.tscb_OperateType = new System.Windows.Forms.ToolStripComboBox();
            this.tstb_Qcondition = new System.Windows.Forms.ToolStripTextBox();
            this.tsc_shop = new System.Windows.Forms.ToolStripComboBox();
            this.tsbt_select = new System.Windows.Forms.ToolStripButton();
            this.tsb_Exec = new System.Windows.Forms.ToolStripButton();
            this.groupBox_Data = new System.Windows.Forms.GroupBox();
            this.btn_Switch = new System.Windows.Forms.Button();
            this.dgv_Data = new System.Windows.Forms.DataGridView();
            this.Autouplogs_txt = new System.Windows.Forms.RichTextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.cboWType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboOtype = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnshow = new System.Windows.Forms.Button();
            this.endtime = new System.Windows.Forms.Label();
            this.starttime = new System.Windows.Forms.Label();
            this.dtpetime = new System.Windows.Forms.DateTimePicker();
            this.dtpstime = new System.Windows.Forms.DateTimePicker();
            this.dgvlogs = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox_Body.SuspendLayout();
            this.tabmain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.groupBox_Data.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvlogs)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_Body
            // 
            this.groupBox_Body.Controls.Add(this.tabmain);
            this.groupBox_Body.Controls.Add(this.statusStrip1);
            this.groupBox_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Body.Location = new System.Drawing.Point(0, 0);
            this.groupBox_Body.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox_Body.Name = "groupBox_Body";
            this.groupBox_Body.Size = new System.Drawing.Size(819, 379);
            this.groupBox_Body.TabIndex = 0;
            this.groupBox_Body.TabStop = false;
            this.groupBox_Body.Enter += new System.EventHandler(this.groupBox_Body_Enter);
            // 
            // tabmain
            // 
            this.tabmain.Controls.Add(this.tabPage1);
            this.tabmain.Controls.Add(this.tabPage2);
            this.tabmain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabmain.Location = new System.Drawing.Point(3, 17);
            this.tabmain.Name = "tabmain";
            this.tabmain.SelectedIndex = 0;
            this.tabmain.Size = new System.Drawing.Size(813, 337);
            this.tabmain.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Controls.Add(this.groupBox_Data);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(805, 311);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "操作";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_WLSelectAll,
            this.tsl_StoreType,
            this.tscb_StoreType,
            this.tsl_wmstype,
            this.tscb_WareType,
            this.tsl_OperateType,
            this.tscb_OperateType,
            this.tstb_Qcondition,
            this.tsc_shop,
            this.tsbt_select,
            this.tsb_Exec});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(799, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsb_WLSelectAll
            // 
            this.tsb_WLSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_WLSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tsb_WLSelectAll.Image")));
            this.tsb_WLSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_WLSelectAll.Name = "tsb_WLSelectAll";
            this.tsb_WLSelectAll.Size = new System.Drawing.Size(36, 22);
            this.tsb_WLSelectAll.Text = "全选";
            this.tsb_WLSelectAll.Click += new System.EventHandler(this.tsb_WLSelectAll_Click);
            // 
            // tsl_StoreType
            // 
            this.tsl_StoreType.Name = "tsl_StoreType";
            this.tsl_StoreType.Size = new System.Drawing.Size(56, 22);
            this.tsl_StoreType.Text = "物流类型";
            // 
            // tscb_StoreType
            // 
            this.tscb_StoreType.Name = "tscb_StoreType";
            this.tscb_StoreType.Size = new System.Drawing.Size(121, 25);
            // 
            // tsl_wmstype
            // 
            this.tsl_wmstype.Name = "tsl_wmstype";
            this.tsl_wmstype.Size = new System.Drawing.Size(56, 22);
            this.tsl_wmstype.Text = "选择库房";
            // 
            // tscb_WareType
            // 
            this.tscb_WareType.Name = "tscb_WareType";
            this.tscb_WareType.Size = new System.Drawing.Size(121, 25);
            // 
            // tsl_OperateType
            // 
            this.tsl_OperateType.Name = "tsl_OperateType";
            this.tsl_OperateType.Size = new System.Drawing.Size(56, 22);
            this.tsl_OperateType.Text = "操作类型";
            // 
            // tscb_OperateType
            // 
            this.tscb_OperateType.Name = "tscb_OperateType";
            this.tscb_OperateType.Size = new System.Drawing.Size(121, 25);
            // 
            // tstb_Qcondition
            // 
            this.tstb_Qcondition.Name = "tstb_Qcondition";
            this.tstb_Qcondition.Size = new System.Drawing.Size(100, 29);
            this.tstb_Qcondition.Visible = false;
            // 
            // tsc_shop
            // 
            this.tsc_shop.Name = "tsc_shop";
            this.tsc_shop.Size = new System.Drawing.Size(121, 25);
            // 
            // tsbt_select
            // 
            this.tsbt_select.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbt_select.Image = ((System.Drawing.Image)(resources.GetObject("tsbt_select.Image")));
            this.tsbt_select.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbt_select.Name = "tsbt_select";
            this.tsbt_select.Size = new System.Drawing.Size(36, 22);
            this.tsbt_select.Text = "查询";
            this.tsbt_select.Click += new System.EventHandler(this.tsbt_select_Click);
            // 
            // tsb_Exec
            // 
            this.tsb_Exec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_Exec.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Exec.Image")));
            this.tsb_Exec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Exec.Name = "tsb_Exec";
            this.tsb_Exec.Size = new System.Drawing.Size(36, 22);
            this.tsb_Exec.Text = "执行";
            this.tsb_Exec.Click += new System.EventHandler(this.tsb_Exec_Click);
            // 
            // groupBox_Data
            // 
            this.groupBox_Data.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_Data.Controls.Add(this.btn_Switch);
            this.groupBox_Data.Controls.Add(this.dgv_Data);
            this.groupBox_Data.Controls.Add(this.Autouplogs_txt);
            this.groupBox_Data.Location = new System.Drawing.Point(6, 22);
            this.groupBox_Data.Name = "groupBox_Data";
            this.groupBox_Data.Size = new System.Drawing.Size(799, 289);
            this.groupBox_Data.TabIndex = 1;
            this.groupBox_Data.TabStop = false;
            // 
            // btn_Switch
            // 
            this.btn_Switch.BackColor = System.Drawing.Color.White;
            this.btn_Switch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Switch.BackgroundImage")));
            this.btn_Switch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Switch.Location = new System.Drawing.Point(3, 17);
            this.btn_Switch.Name = "btn_Switch";
            this.btn_Switch.Size = new System.Drawing.Size(48, 47);
            this.btn_Switch.TabIndex = 6;
            this.btn_Switch.UseVisualStyleBackColor = false;
            this.btn_Switch.Click += new System.EventHandler(this.btn_Switch_Click);
            // 
            // dgv_Data
            // 
            this.dgv_Data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Data.Location = new System.Drawing.Point(3, 17);
            this.dgv_Data.Name = "dgv_Data";
            this.dgv_Data.RowTemplate.Height = 23;
            this.dgv_Data.ShowCellToolTips = false;
            this.dgv_Data.Size = new System.Drawing.Size(793, 269);
            this.dgv_Data.TabIndex = 0;
            this.dgv_Data.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_Data_Paint);
            // 
            // Autouplogs_txt
            // 
            this.Autouplogs_txt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Autouplogs_txt.ForeColor = System.Drawing.Color.Green;
            this.Autouplogs_txt.Location = new System.Drawing.Point(3, 17);
            this.Autouplogs_txt.Name = "Autouplogs_txt";
            this.Autouplogs_txt.Size = new System.Drawing.Size(793, 269);
            this.Autouplogs_txt.TabIndex = 1;
            this.Autouplogs_txt.Text = "";
            this.Autouplogs_txt.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.cboWType);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.cboOtype);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.btnshow);
            this.tabPage2.Controls.Add(this.endtime);
            this.tabPage2.Controls.Add(this.starttime);
            this.tabPage2.Controls.Add(this.dtpetime);
            this.tabPage2.Controls.Add(this.dtpstime);
            this.tabPage2.Controls.Add(this.dgvlogs);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(805, 311);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "操作日志";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // cboWType
            // 
            this.cboWType.FormattingEnabled = true;
            this.cboWType.Location = new System.Drawing.Point(432, 7);
            this.cboWType.Name = "cboWType";
            this.cboWType.Size = new System.Drawing.Size(103, 20);
            this.cboWType.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(373, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "仓储类型";
            // 
            // cboOtype
            // 
            this.cboOtype.FormattingEnabled = true;
            this.cboOtype.Location = new System.Drawing.Point(600, 6);
            this.cboOtype.Name = "cboOtype";
            this.cboOtype.Size = new System.Drawing.Size(121, 20);
            this.cboOtype.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(541, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 24;
            this.label3.Text = "操作类型";
            // 
            // btnshow
            // 
            this.btnshow.Location = new System.Drawing.Point(724, 6);
            this.btnshow.Name = "btnshow";
            this.btnshow.Size = new System.Drawing.Size(75, 23);
            this.btnshow.TabIndex = 23;
            this.btnshow.Text = "查询";
            this.btnshow.UseVisualStyleBackColor = true;
            // 
            // endtime
            // 
            this.endtime.AutoSize = true;
            this.endtime.Location = new System.Drawing.Point(192, 11);
            this.endtime.Name = "endtime";
            this.endtime.Size = new System.Drawing.Size(53, 12);
            this.endtime.TabIndex = 22;
            this.endtime.Text = "结束时间";
            // 
            // starttime
            // 
            this.starttime.AutoSize = true;
            this.starttime.Location = new System.Drawing.Point(3, 14);
            this.starttime.Name = "starttime";
            this.starttime.Size = new System.Drawing.Size(53, 12);
            this.starttime.TabIndex = 21;
            this.starttime.Text = "开始时间";
            // 
            // dtpetime
            // 
            this.dtpetime.Location = new System.Drawing.Point(248, 6);
            this.dtpetime.Name = "dtpetime";
            this.dtpetime.Size = new System.Drawing.Size(127, 21);
            this.dtpetime.TabIndex = 20;
            // 
            // dtpstime
            // 
            this.dtpstime.Location = new System.Drawing.Point(62, 8);
            this.dtpstime.Name = "dtpstime";
            this.dtpstime.Size = new System.Drawing.Size(127, 21);
            this.dtpstime.TabIndex = 19;
            // 
            // dgvlogs
            // 
            this.dgvlogs.AllowUserToAddRows = false;
            this.dgvlogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvlogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvlogs.Location = new System.Drawing.Point(6, 38);
            this.dgvlogs.Name = "dgvlogs";
            this.dgvlogs.RowTemplate.Height = 23;
            this.dgvlogs.Size = new System.Drawing.Size(793, 270);
            this.dgvlogs.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(3, 354);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(813, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(124, 17);
            this.toolStripStatusLabel.Text = "toolStripStatusLabel";
            // 
            // StoreUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_Body);
            this.Name = "StoreUI";
            this.Size = new System.Drawing.Size(819, 379);
            this.groupBox_Body.ResumeLayout(false);
            this.groupBox_Body.PerformLayout();
            this.tabmain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox_Data.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Data)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvlogs)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_Body;
        public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        protected System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabControl tabmain;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.ToolStripButton tsb_WLSelectAll;
        private System.Windows.Forms.ToolStripLabel tsl_StoreType;
        public System.Windows.Forms.ToolStripComboBox tscb_StoreType;
        private System.Windows.Forms.ToolStripLabel tsl_OperateType;
        public System.Windows.Forms.ToolStripComboBox tscb_OperateType;
        public System.Windows.Forms.ToolStripButton tsb_Exec;
        private System.Windows.Forms.GroupBox groupBox_Data;
        public System.Windows.Forms.DataGridView dgv_Data;
        public System.Windows.Forms.RichTextBox Autouplogs_txt;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label endtime;
        private System.Windows.Forms.Label starttime;
        public System.Windows.Forms.ComboBox cboOtype;
        public System.Windows.Forms.Button btnshow;
        public System.Windows.Forms.DateTimePicker dtpetime;
        public System.Windows.Forms.DateTimePicker dtpstime;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox cboWType;
        public System.Windows.Forms.DataGridView dgvlogs;
        private System.Windows.Forms.Button btn_Switch;
        private System.Windows.Forms.ToolStripLabel tsl_wmstype;
        public System.Windows.Forms.ToolStripComboBox tscb_WareType;
        public System.Windows.Forms.ToolStripComboBox tsc_shop;
        public System.Windows.Forms.ToolStripButton tsbt_select;
        public System.Windows.Forms.ToolStripTextBox tstb_Qcondition;
    }
}
