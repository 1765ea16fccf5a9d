namespace VelraVia.UI
{
    partial class SendGoodsByHandForm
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

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendGoodsByHandForm));
            this.groupControl_sendByHand = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.simplebtn_confirm = new DevExpress.XtraEditors.SimpleButton();
            this.txt_msgSign = new DevExpress.XtraEditors.TextEdit();
            this.lbl_msgSign = new DevExpress.XtraEditors.LabelControl();
            this.lue_msgModel = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_msgModel = new DevExpress.XtraEditors.LabelControl();
            this.check_isSendMsg = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_sendMsg = new DevExpress.XtraEditors.LabelControl();
            this.check_isUpdateState = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_updateState = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolStrip_Save = new System.Windows.Forms.ToolStrip();
            this.toolStripbtn_Save = new System.Windows.Forms.ToolStripButton();
            this.去除不可发货toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.gc_orders = new DevExpress.XtraGrid.GridControl();
            this.gv_orders = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_sendByHand)).BeginInit();
            this.groupControl_sendByHand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_msgSign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_msgModel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_isSendMsg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_isUpdateState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            this.toolStrip_Save.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_orders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orders)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_sendByHand
            // 
            this.groupControl_sendByHand.Controls.Add(this.simplebtn_Close);
            this.groupControl_sendByHand.Controls.Add(this.splitContainerControl1);
            this.groupControl_sendByHand.Controls.Add(this.simplebtn_Max);
            this.groupControl_sendByHand.Controls.Add(this.lbl_Esc);
            this.groupControl_sendByHand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_sendByHand.Location = new System.Drawing.Point(0, 0);
            this.groupControl_sendByHand.Name = "groupControl_sendByHand";
            this.groupControl_sendByHand.Size = new System.Drawing.Size(717, 391);
            this.groupControl_sendByHand.TabIndex = 0;
            this.groupControl_sendByHand.Text = "手动发货";
            this.groupControl_sendByHand.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_sendByHand_MouseDoubleClick);
            this.groupControl_sendByHand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_sendByHand_MouseDown);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(696, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.simplebtn_confirm);
            this.splitContainerControl1.Panel1.Controls.Add(this.txt_msgSign);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_msgSign);
            this.splitContainerControl1.Panel1.Controls.Add(this.lue_msgModel);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_msgModel);
            this.splitContainerControl1.Panel1.Controls.Add(this.check_isSendMsg);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_sendMsg);
            this.splitContainerControl1.Panel1.Controls.Add(this.check_isUpdateState);
            this.splitContainerControl1.Panel1.Controls.Add(this.lbl_updateState);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(713, 366);
            this.splitContainerControl1.SplitterPosition = 80;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // simplebtn_confirm
            // 
            this.simplebtn_confirm.Location = new System.Drawing.Point(429, 42);
            this.simplebtn_confirm.Name = "simplebtn_confirm";
            this.simplebtn_confirm.Size = new System.Drawing.Size(57, 23);
            this.simplebtn_confirm.TabIndex = 8;
            this.simplebtn_confirm.Text = "确认发货";
            this.simplebtn_confirm.Click += new System.EventHandler(this.simplebtn_confirm_Click);
            // 
            // txt_msgSign
            // 
            this.txt_msgSign.Location = new System.Drawing.Point(322, 43);
            this.txt_msgSign.Name = "txt_msgSign";
            this.txt_msgSign.Size = new System.Drawing.Size(100, 21);
            this.txt_msgSign.TabIndex = 7;
            // 
            // lbl_msgSign
            // 
            this.lbl_msgSign.Location = new System.Drawing.Point(269, 45);
            this.lbl_msgSign.Name = "lbl_msgSign";
            this.lbl_msgSign.Size = new System.Drawing.Size(48, 14);
            this.lbl_msgSign.TabIndex = 6;
            this.lbl_msgSign.Text = "短信签名";
            // 
            // lue_msgModel
            // 
            this.lue_msgModel.Location = new System.Drawing.Point(161, 43);
            this.lue_msgModel.Name = "lue_msgModel";
            this.lue_msgModel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_msgModel.Properties.NullText = "";
            this.lue_msgModel.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_msgModel.Properties.ShowHeader = false;
            this.lue_msgModel.Size = new System.Drawing.Size(100, 21);
            this.lue_msgModel.TabIndex = 5;
            // 
            // lbl_msgModel
            // 
            this.lbl_msgModel.Location = new System.Drawing.Point(109, 44);
            this.lbl_msgModel.Name = "lbl_msgModel";
            this.lbl_msgModel.Size = new System.Drawing.Size(48, 14);
            this.lbl_msgModel.TabIndex = 4;
            this.lbl_msgModel.Text = "短信模板";
            // 
            // check_isSendMsg
            // 
            this.check_isSendMsg.Location = new System.Drawing.Point(86, 42);
            this.check_isSendMsg.Name = "check_isSendMsg";
            this.check_isSendMsg.Properties.Caption = "";
            this.check_isSendMsg.Size = new System.Drawing.Size(19, 19);
            this.check_isSendMsg.TabIndex = 3;
            // 
            // lbl_sendMsg
            // 
            this.lbl_sendMsg.Location = new System.Drawing.Point(35, 42);
            this.lbl_sendMsg.Name = "lbl_sendMsg";
            this.lbl_sendMsg.Size = new System.Drawing.Size(48, 14);
            this.lbl_sendMsg.TabIndex = 2;
            this.lbl_sendMsg.Text = "发送短信";
            // 
            // check_isUpdateState
            // 
            this.check_isUpdateState.EditValue = true;
            this.check_isUpdateState.Location = new System.Drawing.Point(87, 15);
            this.check_isUpdateState.Name = "check_isUpdateState";
            this.check_isUpdateState.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.check_isUpdateState.Properties.Appearance.Options.UseForeColor = true;
            this.check_isUpdateState.Properties.Caption = "如果这些订单不需要更新平台上的订单发货状态，请取消选中";
            this.check_isUpdateState.Size = new System.Drawing.Size(357, 19);
            this.check_isUpdateState.TabIndex = 1;
            // 
            // lbl_updateState
            // 
            this.lbl_updateState.Location = new System.Drawing.Point(11, 16);
            this.lbl_updateState.Name = "lbl_updateState";
            this.lbl_updateState.Size = new System.Drawing.Size(72, 14);
            this.lbl_updateState.TabIndex = 0;
            this.lbl_updateState.Text = "更新平台状态";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.Controls.Add(this.toolStrip_Save);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.gc_orders);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(713, 281);
            this.splitContainerControl2.SplitterPosition = 33;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // toolStrip_Save
            // 
            this.toolStrip_Save.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.去除不可发货toolStripButton,
            this.toolStripbtn_Save});
            this.toolStrip_Save.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Save.Name = "toolStrip_Save";
            this.toolStrip_Save.Size = new System.Drawing.Size(713, 25);
            this.toolStrip_Save.TabIndex = 0;
            this.toolStrip_Save.Text = "toolStrip1";
            // 
            // toolStripbtn_Save
            // 
            this.toolStripbtn_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripbtn_Save.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_Save.Image")));
            this.toolStripbtn_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_Save.Name = "toolStripbtn_Save";
            this.toolStripbtn_Save.Size = new System.Drawing.Size(23, 22);
            this.toolStripbtn_Save.Text = "保存";
            this.toolStripbtn_Save.Click += new System.EventHandler(this.toolStripbtn_Save_Click);
            // 
            // 去除不可发货toolStripButton
            // 
            this.去除不可发货toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("去除不可发货toolStripButton.Image")));
            this.去除不可发货toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.去除不可发货toolStripButton.Name = "去除不可发货toolStripButton";
            this.去除不可发货toolStripButton.Size = new System.Drawing.Size(124, 22);
            this.去除不可发货toolStripButton.Text = "去除不可发货订单";
            this.去除不可发货toolStripButton.Click += new System.EventHandler(this.去除不可发货toolStripButton_Click);
            // 
            // gc_orders
            // 
            this.gc_orders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gc_orders.Location = new System.Drawing.Point(0, 0);
            this.gc_orders.MainView = this.gv_orders;
            this.gc_orders.Name = "gc_orders";
            this.gc_orders.Size = new System.Drawing.Size(713, 243);
            this.gc_orders.TabIndex = 0;
            this.gc_orders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv_orders});
            // 
            // gv_orders
            // 
            this.gv_orders.GridControl = this.gc_orders;
            this.gv_orders.Name = "gv_orders";
            this.gv_orders.OptionsBehavior.Editable = false;
            this.gv_orders.OptionsView.ColumnAutoWidth = false;
            this.gv_orders.OptionsView.ShowGroupPanel = false;
            this.gv_orders.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gv_orders_RowClick);
            this.gv_orders.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gv_orders_RowCellStyle);
            this.gv_orders.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gv_orders_RowStyle);
            this.gv_orders.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gv_orders_ColumnWidthChanged);
            this.gv_orders.ColumnPositionChanged += new System.EventHandler(this.gv_orders_ColumnPositionChanged);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(670, 1);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 7;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(595, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // SendGoodsByHandForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 391);
            this.Controls.Add(this.groupControl_sendByHand);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SendGoodsByHandForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SendGoodsByHandForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_sendByHand)).EndInit();
            this.groupControl_sendByHand.ResumeLayout(false);
            this.groupControl_sendByHand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txt_msgSign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_msgModel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_isSendMsg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_isUpdateState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            this.toolStrip_Save.ResumeLayout(false);
            this.toolStrip_Save.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gc_orders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv_orders)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region 控件
        private DevExpress.XtraEditors.GroupControl groupControl_sendByHand;
        private DevExpress.XtraEditors.SimpleButton simplebtn_confirm;
        private DevExpress.XtraEditors.TextEdit txt_msgSign;
        private DevExpress.XtraEditors.LabelControl lbl_msgSign;
        private DevExpress.XtraEditors.LookUpEdit lue_msgModel;
        private DevExpress.XtraEditors.LabelControl lbl_msgModel;
        private DevExpress.XtraEditors.CheckEdit check_isSendMsg;
        private DevExpress.XtraEditors.LabelControl lbl_sendMsg;
        private DevExpress.XtraEditors.CheckEdit check_isUpdateState;
        private DevExpress.XtraEditors.LabelControl lbl_updateState;
        private System.Windows.Forms.ToolStrip toolStrip_Save;
        private System.Windows.Forms.ToolStripButton toolStripbtn_Save;
        private DevExpress.XtraGrid.GridControl gc_orders;
        private DevExpress.XtraGrid.Views.Grid.GridView gv_orders;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private System.Windows.Forms.ToolStripButton 去除不可发货toolStripButton;
        #endregion
    }
}
