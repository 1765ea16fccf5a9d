namespace VelraVia.UI
{
    partial class ReceivedPaymentForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupControl_receivedpayment;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.ToolStrip toolStrip_Top;
        private System.Windows.Forms.ToolStripButton toolStripbtn_confirm;
        private DevExpress.XtraEditors.TextEdit txt_realRecive;
        private DevExpress.XtraEditors.LabelControl lbl_msg;
        private DevExpress.XtraEditors.MemoEdit memo_mark;
        private DevExpress.XtraEditors.LabelControl lbl_mark;
        private DevExpress.XtraEditors.LabelControl lbl_distributorValue;
        private DevExpress.XtraEditors.LabelControl lbl_distributorId;
        private DevExpress.XtraEditors.LabelControl lbl_buyerNameValue;
        private DevExpress.XtraEditors.LabelControl lbl_buyerName;
        private DevExpress.XtraEditors.LabelControl lbl_wangIdValue;
        private DevExpress.XtraEditors.LabelControl lbl_wangId;
        private DevExpress.XtraEditors.LookUpEdit lue_payType;
        private DevExpress.XtraEditors.LabelControl lbl_payType;
        private DevExpress.XtraEditors.LabelControl lbl_realRecive;
        private DevExpress.XtraEditors.LabelControl lbl_preparePayValue;
        private DevExpress.XtraEditors.LabelControl lbl_preparePay;
        private DevExpress.XtraEditors.LabelControl lbl_totalValue;
        private DevExpress.XtraEditors.LabelControl lbl_total;
        private DevExpress.XtraEditors.LabelControl lbl_buyerIdValue;
        private DevExpress.XtraEditors.LabelControl lbl_buyerId;
        private DevExpress.XtraEditors.LabelControl lbl_proTotalValue;
        private DevExpress.XtraEditors.LabelControl lbl_proTotal;
        private DevExpress.XtraEditors.LabelControl lbl_orderIdValue;
        private DevExpress.XtraEditors.LabelControl lbl_orderId;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.DateEdit dateEdit_paytime;
        private DevExpress.XtraEditors.LabelControl lbl_paytime;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceivedPaymentForm));
            this.groupControl_receivedpayment = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.toolStrip_Top = new System.Windows.Forms.ToolStrip();
            this.toolStripbtn_confirm = new System.Windows.Forms.ToolStripButton();
            this.dateEdit_paytime = new DevExpress.XtraEditors.DateEdit();
            this.lbl_paytime = new DevExpress.XtraEditors.LabelControl();
            this.txt_realRecive = new DevExpress.XtraEditors.TextEdit();
            this.lbl_msg = new DevExpress.XtraEditors.LabelControl();
            this.memo_mark = new DevExpress.XtraEditors.MemoEdit();
            this.lbl_mark = new DevExpress.XtraEditors.LabelControl();
            this.lbl_distributorValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_distributorId = new DevExpress.XtraEditors.LabelControl();
            this.lbl_buyerNameValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_buyerName = new DevExpress.XtraEditors.LabelControl();
            this.lbl_wangIdValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_wangId = new DevExpress.XtraEditors.LabelControl();
            this.lue_payType = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_payType = new DevExpress.XtraEditors.LabelControl();
            this.lbl_realRecive = new DevExpress.XtraEditors.LabelControl();
            this.lbl_preparePayValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_preparePay = new DevExpress.XtraEditors.LabelControl();
            this.lbl_totalValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_total = new DevExpress.XtraEditors.LabelControl();
            this.lbl_buyerIdValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_buyerId = new DevExpress.XtraEditors.LabelControl();
            this.lbl_proTotalValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_proTotal = new DevExpress.XtraEditors.LabelControl();
            this.lbl_orderIdValue = new DevExpress.XtraEditors.LabelControl();
            this.lbl_orderId = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_receivedpayment)).BeginInit();
            this.groupControl_receivedpayment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.toolStrip_Top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_paytime.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_paytime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_realRecive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_mark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_payType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_receivedpayment
            // 
            this.groupControl_receivedpayment.Controls.Add(this.simplebtn_Close);
            this.groupControl_receivedpayment.Controls.Add(this.splitContainerControl1);
            this.groupControl_receivedpayment.Controls.Add(this.lbl_Esc);
            this.groupControl_receivedpayment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_receivedpayment.Location = new System.Drawing.Point(0, 0);
            this.groupControl_receivedpayment.Name = "groupControl_receivedpayment";
            this.groupControl_receivedpayment.Size = new System.Drawing.Size(361, 364);
            this.groupControl_receivedpayment.TabIndex = 0;
            this.groupControl_receivedpayment.Text = "到款";
            this.groupControl_receivedpayment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_receivedpayment_MouseDown);
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(340, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 48;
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
            this.splitContainerControl1.Panel1.Controls.Add(this.toolStrip_Top);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.dateEdit_paytime);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_paytime);
            this.splitContainerControl1.Panel2.Controls.Add(this.txt_realRecive);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_msg);
            this.splitContainerControl1.Panel2.Controls.Add(this.memo_mark);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_mark);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_distributorValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_distributorId);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_buyerNameValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_buyerName);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_wangIdValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_wangId);
            this.splitContainerControl1.Panel2.Controls.Add(this.lue_payType);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_payType);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_realRecive);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_preparePayValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_preparePay);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_totalValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_total);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_buyerIdValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_buyerId);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_proTotalValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_proTotal);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_orderIdValue);
            this.splitContainerControl1.Panel2.Controls.Add(this.lbl_orderId);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(357, 339);
            this.splitContainerControl1.SplitterPosition = 27;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // toolStrip_Top
            // 
            this.toolStrip_Top.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripbtn_confirm});
            this.toolStrip_Top.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Top.Name = "toolStrip_Top";
            this.toolStrip_Top.Size = new System.Drawing.Size(357, 25);
            this.toolStrip_Top.TabIndex = 0;
            this.toolStrip_Top.Text = "toolStrip1";
            // 
            // toolStripbtn_confirm
            // 
            this.toolStripbtn_confirm.Image = ((System.Drawing.Image)(resources.GetObject("toolStripbtn_confirm.Image")));
            this.toolStripbtn_confirm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtn_confirm.Name = "toolStripbtn_confirm";
            this.toolStripbtn_confirm.Size = new System.Drawing.Size(76, 22);
            this.toolStripbtn_confirm.Text = "到款确认";
            this.toolStripbtn_confirm.Click += new System.EventHandler(this.toolStripbtn_confirm_Click);
            // 
            // dateEdit_paytime
            // 
            this.dateEdit_paytime.EditValue = null;
            this.dateEdit_paytime.Location = new System.Drawing.Point(76, 131);
            this.dateEdit_paytime.Name = "dateEdit_paytime";
            this.dateEdit_paytime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_paytime.Properties.DisplayFormat.FormatString = "g";
            this.dateEdit_paytime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_paytime.Properties.EditFormat.FormatString = "g";
            this.dateEdit_paytime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_paytime.Properties.Mask.EditMask = "g";
            this.dateEdit_paytime.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dateEdit_paytime.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.dateEdit_paytime.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit_paytime.Size = new System.Drawing.Size(168, 21);
            this.dateEdit_paytime.TabIndex = 50;
            // 
            // lbl_paytime
            // 
            this.lbl_paytime.Location = new System.Drawing.Point(22, 131);
            this.lbl_paytime.Name = "lbl_paytime";
            this.lbl_paytime.Size = new System.Drawing.Size(48, 14);
            this.lbl_paytime.TabIndex = 49;
            this.lbl_paytime.Text = "支付时间";
            // 
            // txt_realRecive
            // 
            this.txt_realRecive.Location = new System.Drawing.Point(76, 54);
            this.txt_realRecive.Name = "txt_realRecive";
            this.txt_realRecive.Properties.MaxLength = 14;
            this.txt_realRecive.Size = new System.Drawing.Size(100, 21);
            this.txt_realRecive.TabIndex = 46;
            this.txt_realRecive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_realRecive_KeyDown);
            this.txt_realRecive.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_realRecive_KeyPress);
            this.txt_realRecive.Leave += new System.EventHandler(this.txt_realRecive_Leave);
            this.txt_realRecive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txt_realRecive_MouseDown);
            // 
            // lbl_msg
            // 
            this.lbl_msg.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_msg.Location = new System.Drawing.Point(18, 270);
            this.lbl_msg.Name = "lbl_msg";
            this.lbl_msg.Size = new System.Drawing.Size(328, 14);
            this.lbl_msg.TabIndex = 45;
            this.lbl_msg.Text = "提示:到款操作后，支付状态改为已支付，并扣除对应物品库存";
            // 
            // memo_mark
            // 
            this.memo_mark.Location = new System.Drawing.Point(74, 172);
            this.memo_mark.Name = "memo_mark";
            this.memo_mark.Size = new System.Drawing.Size(273, 91);
            this.memo_mark.TabIndex = 44;
            // 
            // lbl_mark
            // 
            this.lbl_mark.Location = new System.Drawing.Point(44, 174);
            this.lbl_mark.Name = "lbl_mark";
            this.lbl_mark.Size = new System.Drawing.Size(24, 14);
            this.lbl_mark.TabIndex = 43;
            this.lbl_mark.Text = "备注";
            // 
            // lbl_distributorValue
            // 
            this.lbl_distributorValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_distributorValue.Location = new System.Drawing.Point(254, 101);
            this.lbl_distributorValue.Name = "lbl_distributorValue";
            this.lbl_distributorValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_distributorValue.TabIndex = 42;
            // 
            // lbl_distributorId
            // 
            this.lbl_distributorId.Location = new System.Drawing.Point(188, 97);
            this.lbl_distributorId.Name = "lbl_distributorId";
            this.lbl_distributorId.Size = new System.Drawing.Size(60, 14);
            this.lbl_distributorId.TabIndex = 41;
            this.lbl_distributorId.Text = "分销商编号";
            // 
            // lbl_buyerNameValue
            // 
            this.lbl_buyerNameValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_buyerNameValue.Location = new System.Drawing.Point(76, 101);
            this.lbl_buyerNameValue.Name = "lbl_buyerNameValue";
            this.lbl_buyerNameValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_buyerNameValue.TabIndex = 40;
            // 
            // lbl_buyerName
            // 
            this.lbl_buyerName.Location = new System.Drawing.Point(22, 101);
            this.lbl_buyerName.Name = "lbl_buyerName";
            this.lbl_buyerName.Size = new System.Drawing.Size(48, 14);
            this.lbl_buyerName.TabIndex = 39;
            this.lbl_buyerName.Text = "客户名称";
            // 
            // lbl_wangIdValue
            // 
            this.lbl_wangIdValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_wangIdValue.Location = new System.Drawing.Point(247, 77);
            this.lbl_wangIdValue.Name = "lbl_wangIdValue";
            this.lbl_wangIdValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_wangIdValue.TabIndex = 38;
            // 
            // lbl_wangId
            // 
            this.lbl_wangId.Location = new System.Drawing.Point(210, 77);
            this.lbl_wangId.Name = "lbl_wangId";
            this.lbl_wangId.Size = new System.Drawing.Size(35, 14);
            this.lbl_wangId.TabIndex = 37;
            this.lbl_wangId.Text = "旺旺Id";
            // 
            // lue_payType
            // 
            this.lue_payType.Location = new System.Drawing.Point(76, 77);
            this.lue_payType.Name = "lue_payType";
            this.lue_payType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_payType.Properties.NullText = "";
            this.lue_payType.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_payType.Properties.ShowHeader = false;
            this.lue_payType.Size = new System.Drawing.Size(100, 21);
            this.lue_payType.TabIndex = 36;
            this.lue_payType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lue_payType_KeyDown);
            this.lue_payType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lue_payType_KeyPress);
            this.lue_payType.Leave += new System.EventHandler(this.lue_payType_Leave);
            this.lue_payType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lue_payType_MouseDown);
            // 
            // lbl_payType
            // 
            this.lbl_payType.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_payType.Location = new System.Drawing.Point(20, 77);
            this.lbl_payType.Name = "lbl_payType";
            this.lbl_payType.Size = new System.Drawing.Size(52, 14);
            this.lbl_payType.TabIndex = 35;
            this.lbl_payType.Text = "支付方式";
            // 
            // lbl_realRecive
            // 
            this.lbl_realRecive.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_realRecive.Location = new System.Drawing.Point(20, 57);
            this.lbl_realRecive.Name = "lbl_realRecive";
            this.lbl_realRecive.Size = new System.Drawing.Size(52, 14);
            this.lbl_realRecive.TabIndex = 33;
            this.lbl_realRecive.Text = "实收金额";
            // 
            // lbl_preparePayValue
            // 
            this.lbl_preparePayValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_preparePayValue.Location = new System.Drawing.Point(247, 52);
            this.lbl_preparePayValue.Name = "lbl_preparePayValue";
            this.lbl_preparePayValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_preparePayValue.TabIndex = 32;
            // 
            // lbl_preparePay
            // 
            this.lbl_preparePay.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_preparePay.Location = new System.Drawing.Point(180, 52);
            this.lbl_preparePay.Name = "lbl_preparePay";
            this.lbl_preparePay.Size = new System.Drawing.Size(65, 14);
            this.lbl_preparePay.TabIndex = 31;
            this.lbl_preparePay.Text = "预付款余额";
            // 
            // lbl_totalValue
            // 
            this.lbl_totalValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_totalValue.Location = new System.Drawing.Point(247, 32);
            this.lbl_totalValue.Name = "lbl_totalValue";
            this.lbl_totalValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_totalValue.TabIndex = 30;
            // 
            // lbl_total
            // 
            this.lbl_total.Location = new System.Drawing.Point(209, 30);
            this.lbl_total.Name = "lbl_total";
            this.lbl_total.Size = new System.Drawing.Size(36, 14);
            this.lbl_total.TabIndex = 29;
            this.lbl_total.Text = "总金额";
            // 
            // lbl_buyerIdValue
            // 
            this.lbl_buyerIdValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_buyerIdValue.Location = new System.Drawing.Point(247, 9);
            this.lbl_buyerIdValue.Name = "lbl_buyerIdValue";
            this.lbl_buyerIdValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_buyerIdValue.TabIndex = 28;
            // 
            // lbl_buyerId
            // 
            this.lbl_buyerId.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_buyerId.Location = new System.Drawing.Point(205, 10);
            this.lbl_buyerId.Name = "lbl_buyerId";
            this.lbl_buyerId.Size = new System.Drawing.Size(39, 14);
            this.lbl_buyerId.TabIndex = 27;
            this.lbl_buyerId.Text = "买家Id";
            // 
            // lbl_proTotalValue
            // 
            this.lbl_proTotalValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_proTotalValue.Location = new System.Drawing.Point(74, 30);
            this.lbl_proTotalValue.Name = "lbl_proTotalValue";
            this.lbl_proTotalValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_proTotalValue.TabIndex = 26;
            // 
            // lbl_proTotal
            // 
            this.lbl_proTotal.Location = new System.Drawing.Point(24, 31);
            this.lbl_proTotal.Name = "lbl_proTotal";
            this.lbl_proTotal.Size = new System.Drawing.Size(48, 14);
            this.lbl_proTotal.TabIndex = 25;
            this.lbl_proTotal.Text = "产品总价";
            // 
            // lbl_orderIdValue
            // 
            this.lbl_orderIdValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_orderIdValue.Location = new System.Drawing.Point(74, 9);
            this.lbl_orderIdValue.Name = "lbl_orderIdValue";
            this.lbl_orderIdValue.Size = new System.Drawing.Size(100, 14);
            this.lbl_orderIdValue.TabIndex = 24;
            // 
            // lbl_orderId
            // 
            this.lbl_orderId.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbl_orderId.Location = new System.Drawing.Point(20, 9);
            this.lbl_orderId.Name = "lbl_orderId";
            this.lbl_orderId.Size = new System.Drawing.Size(52, 14);
            this.lbl_orderId.TabIndex = 23;
            this.lbl_orderId.Text = "订单编号";
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(268, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 47;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // ReceivedPaymentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 364);
            this.Controls.Add(this.groupControl_receivedpayment);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ReceivedPaymentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ReceivedPaymentForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_receivedpayment)).EndInit();
            this.groupControl_receivedpayment.ResumeLayout(false);
            this.groupControl_receivedpayment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.toolStrip_Top.ResumeLayout(false);
            this.toolStrip_Top.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_paytime.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_paytime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_realRecive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_mark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_payType.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
