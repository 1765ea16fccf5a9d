namespace VelraVia.UI
{
    partial class AutoConfirmForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl_autoConfrim = new DevExpress.XtraEditors.GroupControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txt_value2 = new DevExpress.XtraEditors.TextEdit();
            this.lookUpEdit_operation2 = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEdit_conditions2 = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEdit_Sysbol = new DevExpress.XtraEditors.LookUpEdit();
            this.txt_value1 = new DevExpress.XtraEditors.TextEdit();
            this.lookUpEdit_operation1 = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEdit_conditions1 = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_conditions = new DevExpress.XtraEditors.LabelControl();
            this.lbl_express = new DevExpress.XtraEditors.LabelControl();
            this.lookUpEdit_express = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_store = new DevExpress.XtraEditors.LabelControl();
            this.lookUpEdit_store = new DevExpress.XtraEditors.LookUpEdit();
            this.lookUpEdit_exception = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_exception = new DevExpress.XtraEditors.LabelControl();
            this.lbl_shops = new DevExpress.XtraEditors.LabelControl();
            this.lookUpEdit_shops = new DevExpress.XtraEditors.LookUpEdit();
            this.date_paytimeend = new DevExpress.XtraEditors.DateEdit();
            this.lbl_paytimeend = new DevExpress.XtraEditors.LabelControl();
            this.date_paytimestart = new DevExpress.XtraEditors.DateEdit();
            this.lbl_paytimestart = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Exec = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_Save = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_buyerChekMark = new DevExpress.XtraEditors.LabelControl();
            this.chek_buyer = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_buyerChek = new DevExpress.XtraEditors.LabelControl();
            this.lbl_customerMark = new DevExpress.XtraEditors.LabelControl();
            this.chek_customer = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_customer = new DevExpress.XtraEditors.LabelControl();
            this.txt_buyer = new DevExpress.XtraEditors.TextEdit();
            this.txt_cMark = new DevExpress.XtraEditors.TextEdit();
            this.lbl_buyerMark = new DevExpress.XtraEditors.LabelControl();
            this.lbl_buyer = new DevExpress.XtraEditors.LabelControl();
            this.lbl_cmarkMark = new DevExpress.XtraEditors.LabelControl();
            this.lbl_cMark = new DevExpress.XtraEditors.LabelControl();
            this.lbl_notConfirmMark = new DevExpress.XtraEditors.LabelControl();
            this.chek_notConfrim = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_notConfirm = new DevExpress.XtraEditors.LabelControl();
            this.lbl_intellectMark = new DevExpress.XtraEditors.LabelControl();
            this.chek_intellect = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_intellect = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.simplebtn_Max = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_autoConfrim)).BeginInit();
            this.groupControl_autoConfrim.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_value2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_operation2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_conditions2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_Sysbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_value1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_operation1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_conditions1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_express.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_store.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_exception.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_shops.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimeend.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimeend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimestart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimestart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_buyer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_customer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_buyer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_cMark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_notConfrim.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_intellect.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_autoConfrim
            // 
            this.groupControl_autoConfrim.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.groupControl_autoConfrim.Controls.Add(this.panelControl1);
            this.groupControl_autoConfrim.Controls.Add(this.simplebtn_Close);
            this.groupControl_autoConfrim.Controls.Add(this.simplebtn_Max);
            this.groupControl_autoConfrim.Controls.Add(this.lbl_Esc);
            this.groupControl_autoConfrim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_autoConfrim.Location = new System.Drawing.Point(0, 0);
            this.groupControl_autoConfrim.Name = "groupControl_autoConfrim";
            this.groupControl_autoConfrim.Size = new System.Drawing.Size(817, 504);
            this.groupControl_autoConfrim.TabIndex = 0;
            this.groupControl_autoConfrim.Text = "自动确认";
            this.groupControl_autoConfrim.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.groupControl_autoConfrim_MouseDoubleClick);
            this.groupControl_autoConfrim.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_autoConfrim_MouseDown);
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.txt_value2);
            this.panelControl1.Controls.Add(this.lookUpEdit_operation2);
            this.panelControl1.Controls.Add(this.lookUpEdit_conditions2);
            this.panelControl1.Controls.Add(this.lookUpEdit_Sysbol);
            this.panelControl1.Controls.Add(this.txt_value1);
            this.panelControl1.Controls.Add(this.lookUpEdit_operation1);
            this.panelControl1.Controls.Add(this.lookUpEdit_conditions1);
            this.panelControl1.Controls.Add(this.lbl_conditions);
            this.panelControl1.Controls.Add(this.lbl_express);
            this.panelControl1.Controls.Add(this.lookUpEdit_express);
            this.panelControl1.Controls.Add(this.lbl_store);
            this.panelControl1.Controls.Add(this.lookUpEdit_store);
            this.panelControl1.Controls.Add(this.lookUpEdit_exception);
            this.panelControl1.Controls.Add(this.lbl_exception);
            this.panelControl1.Controls.Add(this.lbl_shops);
            this.panelControl1.Controls.Add(this.lookUpEdit_shops);
            this.panelControl1.Controls.Add(this.date_paytimeend);
            this.panelControl1.Controls.Add(this.lbl_paytimeend);
            this.panelControl1.Controls.Add(this.date_paytimestart);
            this.panelControl1.Controls.Add(this.lbl_paytimestart);
            this.panelControl1.Controls.Add(this.simplebtn_Exec);
            this.panelControl1.Controls.Add(this.simplebtn_Save);
            this.panelControl1.Controls.Add(this.lbl_buyerChekMark);
            this.panelControl1.Controls.Add(this.chek_buyer);
            this.panelControl1.Controls.Add(this.lbl_buyerChek);
            this.panelControl1.Controls.Add(this.lbl_customerMark);
            this.panelControl1.Controls.Add(this.chek_customer);
            this.panelControl1.Controls.Add(this.lbl_customer);
            this.panelControl1.Controls.Add(this.txt_buyer);
            this.panelControl1.Controls.Add(this.txt_cMark);
            this.panelControl1.Controls.Add(this.lbl_buyerMark);
            this.panelControl1.Controls.Add(this.lbl_buyer);
            this.panelControl1.Controls.Add(this.lbl_cmarkMark);
            this.panelControl1.Controls.Add(this.lbl_cMark);
            this.panelControl1.Controls.Add(this.lbl_notConfirmMark);
            this.panelControl1.Controls.Add(this.chek_notConfrim);
            this.panelControl1.Controls.Add(this.lbl_notConfirm);
            this.panelControl1.Controls.Add(this.lbl_intellectMark);
            this.panelControl1.Controls.Add(this.chek_intellect);
            this.panelControl1.Controls.Add(this.lbl_intellect);
            this.panelControl1.Location = new System.Drawing.Point(12, 21);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(793, 471);
            this.panelControl1.TabIndex = 9;
            // 
            // txt_value2
            // 
            this.txt_value2.Location = new System.Drawing.Point(347, 371);
            this.txt_value2.Name = "txt_value2";
            this.txt_value2.Size = new System.Drawing.Size(100, 21);
            this.txt_value2.TabIndex = 76;
            // 
            // lookUpEdit_operation2
            // 
            this.lookUpEdit_operation2.Location = new System.Drawing.Point(270, 371);
            this.lookUpEdit_operation2.Name = "lookUpEdit_operation2";
            this.lookUpEdit_operation2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_operation2.Properties.NullText = "";
            this.lookUpEdit_operation2.Properties.ShowHeader = false;
            this.lookUpEdit_operation2.Size = new System.Drawing.Size(71, 21);
            this.lookUpEdit_operation2.TabIndex = 75;
            // 
            // lookUpEdit_conditions2
            // 
            this.lookUpEdit_conditions2.Location = new System.Drawing.Point(164, 371);
            this.lookUpEdit_conditions2.Name = "lookUpEdit_conditions2";
            this.lookUpEdit_conditions2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_conditions2.Properties.NullText = "";
            this.lookUpEdit_conditions2.Properties.ShowHeader = false;
            this.lookUpEdit_conditions2.Size = new System.Drawing.Size(100, 21);
            this.lookUpEdit_conditions2.TabIndex = 74;
            // 
            // lookUpEdit_Sysbol
            // 
            this.lookUpEdit_Sysbol.Location = new System.Drawing.Point(108, 371);
            this.lookUpEdit_Sysbol.Name = "lookUpEdit_Sysbol";
            this.lookUpEdit_Sysbol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_Sysbol.Properties.NullText = "";
            this.lookUpEdit_Sysbol.Properties.ShowHeader = false;
            this.lookUpEdit_Sysbol.Size = new System.Drawing.Size(50, 21);
            this.lookUpEdit_Sysbol.TabIndex = 73;
            // 
            // txt_value1
            // 
            this.txt_value1.Location = new System.Drawing.Point(347, 341);
            this.txt_value1.Name = "txt_value1";
            this.txt_value1.Size = new System.Drawing.Size(100, 21);
            this.txt_value1.TabIndex = 72;
            // 
            // lookUpEdit_operation1
            // 
            this.lookUpEdit_operation1.Location = new System.Drawing.Point(270, 341);
            this.lookUpEdit_operation1.Name = "lookUpEdit_operation1";
            this.lookUpEdit_operation1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_operation1.Properties.NullText = "";
            this.lookUpEdit_operation1.Properties.ShowHeader = false;
            this.lookUpEdit_operation1.Size = new System.Drawing.Size(71, 21);
            this.lookUpEdit_operation1.TabIndex = 71;
            // 
            // lookUpEdit_conditions1
            // 
            this.lookUpEdit_conditions1.Location = new System.Drawing.Point(164, 341);
            this.lookUpEdit_conditions1.Name = "lookUpEdit_conditions1";
            this.lookUpEdit_conditions1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_conditions1.Properties.NullText = "";
            this.lookUpEdit_conditions1.Properties.ShowHeader = false;
            this.lookUpEdit_conditions1.Size = new System.Drawing.Size(100, 21);
            this.lookUpEdit_conditions1.TabIndex = 70;
            // 
            // lbl_conditions
            // 
            this.lbl_conditions.Location = new System.Drawing.Point(119, 344);
            this.lbl_conditions.Name = "lbl_conditions";
            this.lbl_conditions.Size = new System.Drawing.Size(31, 14);
            this.lbl_conditions.TabIndex = 69;
            this.lbl_conditions.Text = "条件1";
            // 
            // lbl_express
            // 
            this.lbl_express.Location = new System.Drawing.Point(42, 313);
            this.lbl_express.Name = "lbl_express";
            this.lbl_express.Size = new System.Drawing.Size(108, 14);
            this.lbl_express.TabIndex = 68;
            this.lbl_express.Text = "自动确认订单的快递";
            // 
            // lookUpEdit_express
            // 
            this.lookUpEdit_express.Location = new System.Drawing.Point(152, 310);
            this.lookUpEdit_express.Name = "lookUpEdit_express";
            this.lookUpEdit_express.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_express.Properties.NullText = "";
            this.lookUpEdit_express.Properties.ShowHeader = false;
            this.lookUpEdit_express.Size = new System.Drawing.Size(144, 21);
            this.lookUpEdit_express.TabIndex = 67;
            // 
            // lbl_store
            // 
            this.lbl_store.Location = new System.Drawing.Point(42, 284);
            this.lbl_store.Name = "lbl_store";
            this.lbl_store.Size = new System.Drawing.Size(108, 14);
            this.lbl_store.TabIndex = 66;
            this.lbl_store.Text = "自动确认订单的仓库";
            // 
            // lookUpEdit_store
            // 
            this.lookUpEdit_store.Location = new System.Drawing.Point(152, 281);
            this.lookUpEdit_store.Name = "lookUpEdit_store";
            this.lookUpEdit_store.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_store.Properties.NullText = "";
            this.lookUpEdit_store.Properties.ShowHeader = false;
            this.lookUpEdit_store.Size = new System.Drawing.Size(144, 21);
            this.lookUpEdit_store.TabIndex = 65;
            // 
            // lookUpEdit_exception
            // 
            this.lookUpEdit_exception.Location = new System.Drawing.Point(380, 254);
            this.lookUpEdit_exception.Name = "lookUpEdit_exception";
            this.lookUpEdit_exception.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_exception.Properties.NullText = "";
            this.lookUpEdit_exception.Properties.ShowHeader = false;
            this.lookUpEdit_exception.Size = new System.Drawing.Size(108, 21);
            this.lookUpEdit_exception.TabIndex = 64;
            // 
            // lbl_exception
            // 
            this.lbl_exception.Location = new System.Drawing.Point(302, 257);
            this.lbl_exception.Name = "lbl_exception";
            this.lbl_exception.Size = new System.Drawing.Size(72, 14);
            this.lbl_exception.TabIndex = 63;
            this.lbl_exception.Text = "订单异常状态";
            // 
            // lbl_shops
            // 
            this.lbl_shops.Location = new System.Drawing.Point(42, 257);
            this.lbl_shops.Name = "lbl_shops";
            this.lbl_shops.Size = new System.Drawing.Size(108, 14);
            this.lbl_shops.TabIndex = 62;
            this.lbl_shops.Text = "自动确认订单的店铺";
            // 
            // lookUpEdit_shops
            // 
            this.lookUpEdit_shops.Location = new System.Drawing.Point(152, 254);
            this.lookUpEdit_shops.Name = "lookUpEdit_shops";
            this.lookUpEdit_shops.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit_shops.Properties.NullText = "";
            this.lookUpEdit_shops.Properties.ShowHeader = false;
            this.lookUpEdit_shops.Size = new System.Drawing.Size(144, 21);
            this.lookUpEdit_shops.TabIndex = 61;
            // 
            // date_paytimeend
            // 
            this.date_paytimeend.EditValue = null;
            this.date_paytimeend.Location = new System.Drawing.Point(321, 221);
            this.date_paytimeend.Name = "date_paytimeend";
            this.date_paytimeend.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.date_paytimeend.Properties.DisplayFormat.FormatString = "G";
            this.date_paytimeend.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimeend.Properties.EditFormat.FormatString = "G";
            this.date_paytimeend.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimeend.Properties.Mask.EditMask = "G";
            this.date_paytimeend.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.date_paytimeend.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.date_paytimeend.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.date_paytimeend.Properties.VistaTimeProperties.DisplayFormat.FormatString = "G";
            this.date_paytimeend.Properties.VistaTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimeend.Properties.VistaTimeProperties.EditFormat.FormatString = "G";
            this.date_paytimeend.Properties.VistaTimeProperties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimeend.Properties.VistaTimeProperties.Mask.EditMask = "G";
            this.date_paytimeend.Size = new System.Drawing.Size(167, 21);
            this.date_paytimeend.TabIndex = 60;
            // 
            // lbl_paytimeend
            // 
            this.lbl_paytimeend.Location = new System.Drawing.Point(303, 223);
            this.lbl_paytimeend.Name = "lbl_paytimeend";
            this.lbl_paytimeend.Size = new System.Drawing.Size(12, 14);
            this.lbl_paytimeend.TabIndex = 59;
            this.lbl_paytimeend.Text = "至";
            // 
            // date_paytimestart
            // 
            this.date_paytimestart.EditValue = null;
            this.date_paytimestart.Location = new System.Drawing.Point(152, 221);
            this.date_paytimestart.Name = "date_paytimestart";
            this.date_paytimestart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.date_paytimestart.Properties.DisplayFormat.FormatString = "G";
            this.date_paytimestart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimestart.Properties.EditFormat.FormatString = "G";
            this.date_paytimestart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimestart.Properties.Mask.EditMask = "G";
            this.date_paytimestart.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.date_paytimestart.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.date_paytimestart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.date_paytimestart.Properties.VistaTimeProperties.DisplayFormat.FormatString = "G";
            this.date_paytimestart.Properties.VistaTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.date_paytimestart.Properties.VistaTimeProperties.Mask.EditMask = "G";
            this.date_paytimestart.Size = new System.Drawing.Size(144, 21);
            this.date_paytimestart.TabIndex = 58;
            // 
            // lbl_paytimestart
            // 
            this.lbl_paytimestart.Location = new System.Drawing.Point(90, 224);
            this.lbl_paytimestart.Name = "lbl_paytimestart";
            this.lbl_paytimestart.Size = new System.Drawing.Size(60, 14);
            this.lbl_paytimestart.TabIndex = 57;
            this.lbl_paytimestart.Text = "付款时间从";
            // 
            // simplebtn_Exec
            // 
            this.simplebtn_Exec.Location = new System.Drawing.Point(270, 418);
            this.simplebtn_Exec.Name = "simplebtn_Exec";
            this.simplebtn_Exec.Size = new System.Drawing.Size(75, 23);
            this.simplebtn_Exec.TabIndex = 56;
            this.simplebtn_Exec.Text = "执行确认";
            this.simplebtn_Exec.Click += new System.EventHandler(this.simplebtn_Exec_Click);
            // 
            // simplebtn_Save
            // 
            this.simplebtn_Save.Location = new System.Drawing.Point(163, 418);
            this.simplebtn_Save.Name = "simplebtn_Save";
            this.simplebtn_Save.Size = new System.Drawing.Size(88, 23);
            this.simplebtn_Save.TabIndex = 55;
            this.simplebtn_Save.Text = "保存参数设置";
            this.simplebtn_Save.Click += new System.EventHandler(this.simplebtn_Save_Click);
            // 
            // lbl_buyerChekMark
            // 
            this.lbl_buyerChekMark.Location = new System.Drawing.Point(169, 191);
            this.lbl_buyerChekMark.Name = "lbl_buyerChekMark";
            this.lbl_buyerChekMark.Size = new System.Drawing.Size(360, 14);
            this.lbl_buyerChekMark.TabIndex = 51;
            this.lbl_buyerChekMark.Text = "默认买家留言为空时自动确认，打勾表示买家留言不为空时自动确认";
            // 
            // chek_buyer
            // 
            this.chek_buyer.Location = new System.Drawing.Point(150, 190);
            this.chek_buyer.Name = "chek_buyer";
            this.chek_buyer.Properties.Caption = "";
            this.chek_buyer.Size = new System.Drawing.Size(17, 19);
            this.chek_buyer.TabIndex = 50;
            // 
            // lbl_buyerChek
            // 
            this.lbl_buyerChek.Location = new System.Drawing.Point(78, 191);
            this.lbl_buyerChek.Name = "lbl_buyerChek";
            this.lbl_buyerChek.Size = new System.Drawing.Size(72, 14);
            this.lbl_buyerChek.TabIndex = 49;
            this.lbl_buyerChek.Text = "买家留言为空";
            // 
            // lbl_customerMark
            // 
            this.lbl_customerMark.Location = new System.Drawing.Point(169, 156);
            this.lbl_customerMark.Name = "lbl_customerMark";
            this.lbl_customerMark.Size = new System.Drawing.Size(360, 14);
            this.lbl_customerMark.TabIndex = 48;
            this.lbl_customerMark.Text = "默认客服备注为空时自动确认，打勾表示客服备注不为空时自动确认";
            // 
            // chek_customer
            // 
            this.chek_customer.Location = new System.Drawing.Point(150, 155);
            this.chek_customer.Name = "chek_customer";
            this.chek_customer.Properties.Caption = "";
            this.chek_customer.Size = new System.Drawing.Size(17, 19);
            this.chek_customer.TabIndex = 47;
            // 
            // lbl_customer
            // 
            this.lbl_customer.Location = new System.Drawing.Point(78, 156);
            this.lbl_customer.Name = "lbl_customer";
            this.lbl_customer.Size = new System.Drawing.Size(72, 14);
            this.lbl_customer.TabIndex = 46;
            this.lbl_customer.Text = "客服备注为空";
            // 
            // txt_buyer
            // 
            this.txt_buyer.Location = new System.Drawing.Point(150, 120);
            this.txt_buyer.Name = "txt_buyer";
            this.txt_buyer.Size = new System.Drawing.Size(120, 21);
            this.txt_buyer.TabIndex = 45;
            // 
            // txt_cMark
            // 
            this.txt_cMark.Location = new System.Drawing.Point(150, 85);
            this.txt_cMark.Name = "txt_cMark";
            this.txt_cMark.Size = new System.Drawing.Size(120, 21);
            this.txt_cMark.TabIndex = 44;
            // 
            // lbl_buyerMark
            // 
            this.lbl_buyerMark.Location = new System.Drawing.Point(270, 122);
            this.lbl_buyerMark.Name = "lbl_buyerMark";
            this.lbl_buyerMark.Size = new System.Drawing.Size(342, 14);
            this.lbl_buyerMark.TabIndex = 43;
            this.lbl_buyerMark.Text = "买家备注包含xxx时自动确认，不勾选买家备注为空则此参数无效";
            // 
            // lbl_buyer
            // 
            this.lbl_buyer.Location = new System.Drawing.Point(78, 122);
            this.lbl_buyer.Name = "lbl_buyer";
            this.lbl_buyer.Size = new System.Drawing.Size(72, 14);
            this.lbl_buyer.TabIndex = 42;
            this.lbl_buyer.Text = "买家留言包含";
            // 
            // lbl_cmarkMark
            // 
            this.lbl_cmarkMark.Location = new System.Drawing.Point(270, 87);
            this.lbl_cmarkMark.Name = "lbl_cmarkMark";
            this.lbl_cmarkMark.Size = new System.Drawing.Size(342, 14);
            this.lbl_cmarkMark.TabIndex = 41;
            this.lbl_cmarkMark.Text = "客服备注包含xxx时自动确认，不勾选客服备注为空则此参数无效";
            // 
            // lbl_cMark
            // 
            this.lbl_cMark.Location = new System.Drawing.Point(78, 87);
            this.lbl_cMark.Name = "lbl_cMark";
            this.lbl_cMark.Size = new System.Drawing.Size(72, 14);
            this.lbl_cMark.TabIndex = 40;
            this.lbl_cMark.Text = "客服备注包含";
            // 
            // lbl_notConfirmMark
            // 
            this.lbl_notConfirmMark.Location = new System.Drawing.Point(169, 51);
            this.lbl_notConfirmMark.Name = "lbl_notConfirmMark";
            this.lbl_notConfirmMark.Size = new System.Drawing.Size(228, 14);
            this.lbl_notConfirmMark.TabIndex = 39;
            this.lbl_notConfirmMark.Text = "快递不到默认自动确认，打勾表示不能确认";
            // 
            // chek_notConfrim
            // 
            this.chek_notConfrim.Location = new System.Drawing.Point(150, 50);
            this.chek_notConfrim.Name = "chek_notConfrim";
            this.chek_notConfrim.Properties.Caption = "";
            this.chek_notConfrim.Size = new System.Drawing.Size(17, 19);
            this.chek_notConfrim.TabIndex = 38;
            // 
            // lbl_notConfirm
            // 
            this.lbl_notConfirm.Location = new System.Drawing.Point(42, 51);
            this.lbl_notConfirm.Name = "lbl_notConfirm";
            this.lbl_notConfirm.Size = new System.Drawing.Size(108, 14);
            this.lbl_notConfirm.TabIndex = 37;
            this.lbl_notConfirm.Text = "快递不到不允许确认";
            // 
            // lbl_intellectMark
            // 
            this.lbl_intellectMark.Location = new System.Drawing.Point(169, 16);
            this.lbl_intellectMark.Name = "lbl_intellectMark";
            this.lbl_intellectMark.Size = new System.Drawing.Size(601, 14);
            this.lbl_intellectMark.TabIndex = 36;
            this.lbl_intellectMark.Text = "在客服备注里，使用”KD[XX]“的固定格式来备注需要使用的快递公司，导入时系统将自动把订单分配给该快递公司";
            // 
            // chek_intellect
            // 
            this.chek_intellect.Location = new System.Drawing.Point(150, 15);
            this.chek_intellect.Name = "chek_intellect";
            this.chek_intellect.Properties.Caption = "";
            this.chek_intellect.Size = new System.Drawing.Size(17, 19);
            this.chek_intellect.TabIndex = 35;
            // 
            // lbl_intellect
            // 
            this.lbl_intellect.Location = new System.Drawing.Point(90, 16);
            this.lbl_intellect.Name = "lbl_intellect";
            this.lbl_intellect.Size = new System.Drawing.Size(60, 14);
            this.lbl_intellect.TabIndex = 34;
            this.lbl_intellect.Text = "智能分快递";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(796, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 8;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // simplebtn_Max
            // 
            this.simplebtn_Max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Max.Location = new System.Drawing.Point(770, 1);
            this.simplebtn_Max.Name = "simplebtn_Max";
            this.simplebtn_Max.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Max.TabIndex = 7;
            this.simplebtn_Max.Text = "□";
            this.simplebtn_Max.Click += new System.EventHandler(this.simplebtn_Max_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(695, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 6;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // AutoConfirmForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(817, 504);
            this.Controls.Add(this.groupControl_autoConfrim);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AutoConfirmForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动确认";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_autoConfrim)).EndInit();
            this.groupControl_autoConfrim.ResumeLayout(false);
            this.groupControl_autoConfrim.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_value2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_operation2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_conditions2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_Sysbol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_value1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_operation1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_conditions1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_express.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_store.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_exception.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit_shops.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimeend.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimeend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimestart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.date_paytimestart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_buyer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_customer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_buyer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_cMark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_notConfrim.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chek_intellect.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_autoConfrim;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Max;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Exec;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Save;
        private DevExpress.XtraEditors.LabelControl lbl_buyerChekMark;
        private DevExpress.XtraEditors.CheckEdit chek_buyer;
        private DevExpress.XtraEditors.LabelControl lbl_buyerChek;
        private DevExpress.XtraEditors.LabelControl lbl_customerMark;
        private DevExpress.XtraEditors.CheckEdit chek_customer;
        private DevExpress.XtraEditors.LabelControl lbl_customer;
        private DevExpress.XtraEditors.TextEdit txt_buyer;
        private DevExpress.XtraEditors.TextEdit txt_cMark;
        private DevExpress.XtraEditors.LabelControl lbl_buyerMark;
        private DevExpress.XtraEditors.LabelControl lbl_buyer;
        private DevExpress.XtraEditors.LabelControl lbl_cmarkMark;
        private DevExpress.XtraEditors.LabelControl lbl_cMark;
        private DevExpress.XtraEditors.LabelControl lbl_notConfirmMark;
        private DevExpress.XtraEditors.CheckEdit chek_notConfrim;
        private DevExpress.XtraEditors.LabelControl lbl_notConfirm;
        private DevExpress.XtraEditors.LabelControl lbl_intellectMark;
        private DevExpress.XtraEditors.CheckEdit chek_intellect;
        private DevExpress.XtraEditors.LabelControl lbl_intellect;
        private DevExpress.XtraEditors.LabelControl lbl_conditions;
        private DevExpress.XtraEditors.LabelControl lbl_express;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_express;
        private DevExpress.XtraEditors.LabelControl lbl_store;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_store;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_exception;
        private DevExpress.XtraEditors.LabelControl lbl_exception;
        private DevExpress.XtraEditors.LabelControl lbl_shops;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_shops;
        private DevExpress.XtraEditors.DateEdit date_paytimeend;
        private DevExpress.XtraEditors.LabelControl lbl_paytimeend;
        private DevExpress.XtraEditors.DateEdit date_paytimestart;
        private DevExpress.XtraEditors.LabelControl lbl_paytimestart;
        private DevExpress.XtraEditors.TextEdit txt_value2;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_operation2;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_conditions2;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_Sysbol;
        private DevExpress.XtraEditors.TextEdit txt_value1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_operation1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEdit_conditions1;
    }
}
