namespace PelnoTix.UserControls
{
    partial class OrderEntryConsigneeUserControl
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
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lblShdq = new System.Windows.Forms.Label();
            this.cmbqu = new System.Windows.Forms.ComboBox();
            this.cmbshi = new System.Windows.Forms.ComboBox();
            this.cmbsheng = new System.Windows.Forms.ComboBox();
            this.chk_Znkd = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Cx = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.Chk_shrkfp = new DevExpress.XtraEditors.CheckEdit();
            this.Chk_shrdxtz = new DevExpress.XtraEditors.CheckEdit();
            this.Lbl_shrdxtz = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_shrkfp = new DevExpress.XtraEditors.LabelControl();
            this.lblhy = new DevExpress.XtraEditors.LabelControl();
            this.txtBianQian = new DevExpress.XtraEditors.MemoEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.Txt_fxsbz = new DevExpress.XtraEditors.MemoEdit();
            this.Lbl_memo = new DevExpress.XtraEditors.LabelControl();
            this.boxSearchType = new System.Windows.Forms.ComboBox();
            this.Txt_shrssdp = new System.Windows.Forms.ComboBox();
            this.Txt_shrpswl = new System.Windows.Forms.ComboBox();
            this.Txt_shrshss = new System.Windows.Forms.ComboBox();
            this.txtgjz = new TALVENO.Controls.C_GridLookUpEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblgjz = new DevExpress.XtraEditors.LabelControl();
            this.txtKeyWord = new TALVENO.Controls.C_GridLookUpEdit();
            this.c_GridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblKeyWord = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_shrdz = new DevExpress.XtraEditors.LabelControl();
            this.Txt_shrmjid = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_shrsj = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_shryb = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_shrshr = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_shrdh = new DevExpress.XtraEditors.LabelControl();
            this.Txt_shrshr = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.Txt_shrsjfx = new DevExpress.XtraEditors.TextEdit();
            this.Txt_shrdh = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_shrhykh = new DevExpress.XtraEditors.LabelControl();
            this.Txt_shryb = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_shrpswl = new DevExpress.XtraEditors.LabelControl();
            this.Txt_shrsj = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_shrssdp = new DevExpress.XtraEditors.LabelControl();
            this.Txt_shrdz = new DevExpress.XtraEditors.TextEdit();
            this.txthy = new DevExpress.XtraEditors.TextEdit();
            this.Txt_shrhykh = new DevExpress.XtraEditors.TextEdit();
            this.Lbl_shrmjid = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_fxssjfx = new DevExpress.XtraEditors.LabelControl();
            this.Lbl_shrshss = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Znkd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Cx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Chk_shrkfp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Chk_shrdxtz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBianQian.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsbz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgjz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeyWord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_GridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrmjid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrshr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrsjfx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrdh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shryb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrsj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrdz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txthy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrhykh.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.lblShdq);
            this.groupControl2.Controls.Add(this.cmbqu);
            this.groupControl2.Controls.Add(this.cmbshi);
            this.groupControl2.Controls.Add(this.cmbsheng);
            this.groupControl2.Controls.Add(this.chk_Znkd);
            this.groupControl2.Controls.Add(this.chk_Cx);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.Chk_shrkfp);
            this.groupControl2.Controls.Add(this.Chk_shrdxtz);
            this.groupControl2.Controls.Add(this.Lbl_shrdxtz);
            this.groupControl2.Controls.Add(this.Lbl_shrkfp);
            this.groupControl2.Controls.Add(this.lblhy);
            this.groupControl2.Controls.Add(this.txtBianQian);
            this.groupControl2.Controls.Add(this.label1);
            this.groupControl2.Controls.Add(this.Txt_fxsbz);
            this.groupControl2.Controls.Add(this.Lbl_memo);
            this.groupControl2.Controls.Add(this.boxSearchType);
            this.groupControl2.Controls.Add(this.Txt_shrssdp);
            this.groupControl2.Controls.Add(this.Txt_shrpswl);
            this.groupControl2.Controls.Add(this.Txt_shrshss);
            this.groupControl2.Controls.Add(this.txtgjz);
            this.groupControl2.Controls.Add(this.lblgjz);
            this.groupControl2.Controls.Add(this.txtKeyWord);
            this.groupControl2.Controls.Add(this.lblKeyWord);
            this.groupControl2.Controls.Add(this.Lbl_shrdz);
            this.groupControl2.Controls.Add(this.Txt_shrmjid);
            this.groupControl2.Controls.Add(this.Lbl_shrsj);
            this.groupControl2.Controls.Add(this.Lbl_shryb);
            this.groupControl2.Controls.Add(this.Lbl_shrshr);
            this.groupControl2.Controls.Add(this.Lbl_shrdh);
            this.groupControl2.Controls.Add(this.Txt_shrshr);
            this.groupControl2.Controls.Add(this.simpleButton2);
            this.groupControl2.Controls.Add(this.Txt_shrsjfx);
            this.groupControl2.Controls.Add(this.Txt_shrdh);
            this.groupControl2.Controls.Add(this.Lbl_shrhykh);
            this.groupControl2.Controls.Add(this.Txt_shryb);
            this.groupControl2.Controls.Add(this.Lbl_shrpswl);
            this.groupControl2.Controls.Add(this.Txt_shrsj);
            this.groupControl2.Controls.Add(this.Lbl_shrssdp);
            this.groupControl2.Controls.Add(this.Txt_shrdz);
            this.groupControl2.Controls.Add(this.txthy);
            this.groupControl2.Controls.Add(this.Txt_shrhykh);
            this.groupControl2.Controls.Add(this.Lbl_shrmjid);
            this.groupControl2.Controls.Add(this.Lbl_fxssjfx);
            this.groupControl2.Controls.Add(this.Lbl_shrshss);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(1034, 184);
            this.groupControl2.TabIndex = 4;
            this.groupControl2.Text = "收货人信息";
            this.groupControl2.UseDisabledStatePainter = false;
            // 
            // lblShdq
            // 
            this.lblShdq.AutoSize = true;
            this.lblShdq.Location = new System.Drawing.Point(320, 80);
            this.lblShdq.Name = "lblShdq";
            this.lblShdq.Size = new System.Drawing.Size(53, 12);
            this.lblShdq.TabIndex = 31;
            this.lblShdq.Text = "收货地区";
            // 
            // cmbqu
            // 
            this.cmbqu.FormattingEnabled = true;
            this.cmbqu.Location = new System.Drawing.Point(589, 75);
            this.cmbqu.Name = "cmbqu";
            this.cmbqu.Size = new System.Drawing.Size(100, 20);
            this.cmbqu.TabIndex = 30;
            this.cmbqu.SelectedIndexChanged += new System.EventHandler(this.cmbqu_SelectedIndexChanged);
            // 
            // cmbshi
            // 
            this.cmbshi.FormattingEnabled = true;
            this.cmbshi.Location = new System.Drawing.Point(483, 75);
            this.cmbshi.Name = "cmbshi";
            this.cmbshi.Size = new System.Drawing.Size(100, 20);
            this.cmbshi.TabIndex = 30;
            this.cmbshi.SelectedIndexChanged += new System.EventHandler(this.cmbshi_SelectedIndexChanged);
            // 
            // cmbsheng
            // 
            this.cmbsheng.FormattingEnabled = true;
            this.cmbsheng.Location = new System.Drawing.Point(377, 75);
            this.cmbsheng.Name = "cmbsheng";
            this.cmbsheng.Size = new System.Drawing.Size(100, 20);
            this.cmbsheng.TabIndex = 30;
            this.cmbsheng.SelectedIndexChanged += new System.EventHandler(this.cmbsheng_SelectedIndexChanged);
            // 
            // chk_Znkd
            // 
            this.chk_Znkd.Location = new System.Drawing.Point(820, 33);
            this.chk_Znkd.Name = "chk_Znkd";
            this.chk_Znkd.Properties.Caption = "";
            this.chk_Znkd.Size = new System.Drawing.Size(16, 19);
            this.chk_Znkd.TabIndex = 29;
            this.chk_Znkd.CheckedChanged += new System.EventHandler(this.chk_Znkd_CheckedChanged);
            // 
            // chk_Cx
            // 
            this.chk_Cx.Location = new System.Drawing.Point(744, 33);
            this.chk_Cx.Name = "chk_Cx";
            this.chk_Cx.Properties.Caption = "";
            this.chk_Cx.Size = new System.Drawing.Size(16, 19);
            this.chk_Cx.TabIndex = 28;
            this.chk_Cx.CheckedChanged += new System.EventHandler(this.chk_Cx_CheckedChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(766, 34);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 27;
            this.labelControl2.Text = "参与促销";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(842, 34);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(96, 14);
            this.labelControl1.TabIndex = 26;
            this.labelControl1.Text = "参与智能快递计算";
            // 
            // Chk_shrkfp
            // 
            this.Chk_shrkfp.Location = new System.Drawing.Point(604, 33);
            this.Chk_shrkfp.Name = "Chk_shrkfp";
            this.Chk_shrkfp.Properties.Caption = "";
            this.Chk_shrkfp.Size = new System.Drawing.Size(16, 19);
            this.Chk_shrkfp.TabIndex = 5;
            this.Chk_shrkfp.CheckedChanged += new System.EventHandler(this.Txt_shrkfp_CheckedChanged);
            // 
            // Chk_shrdxtz
            // 
            this.Chk_shrdxtz.Location = new System.Drawing.Point(668, 33);
            this.Chk_shrdxtz.Name = "Chk_shrdxtz";
            this.Chk_shrdxtz.Properties.Caption = "";
            this.Chk_shrdxtz.Size = new System.Drawing.Size(16, 19);
            this.Chk_shrdxtz.TabIndex = 6;
            this.Chk_shrdxtz.CheckedChanged += new System.EventHandler(this.Text_change);
            this.Chk_shrdxtz.Click += new System.EventHandler(this.Chk_shrdxtz_Click);
            // 
            // Lbl_shrdxtz
            // 
            this.Lbl_shrdxtz.Location = new System.Drawing.Point(690, 34);
            this.Lbl_shrdxtz.Name = "Lbl_shrdxtz";
            this.Lbl_shrdxtz.Size = new System.Drawing.Size(48, 14);
            this.Lbl_shrdxtz.TabIndex = 0;
            this.Lbl_shrdxtz.Text = "短信通知";
            // 
            // Lbl_shrkfp
            // 
            this.Lbl_shrkfp.Location = new System.Drawing.Point(626, 34);
            this.Lbl_shrkfp.Name = "Lbl_shrkfp";
            this.Lbl_shrkfp.Size = new System.Drawing.Size(36, 14);
            this.Lbl_shrkfp.TabIndex = 0;
            this.Lbl_shrkfp.Text = "开发票";
            // 
            // lblhy
            // 
            this.lblhy.Location = new System.Drawing.Point(5, 15);
            this.lblhy.Name = "lblhy";
            this.lblhy.Size = new System.Drawing.Size(48, 14);
            this.lblhy.TabIndex = 25;
            this.lblhy.Text = "会员卡号";
            this.lblhy.Visible = false;
            // 
            // txtBianQian
            // 
            this.txtBianQian.EditValue = "";
            this.txtBianQian.Location = new System.Drawing.Point(887, 72);
            this.txtBianQian.Name = "txtBianQian";
            this.txtBianQian.Size = new System.Drawing.Size(135, 67);
            this.txtBianQian.TabIndex = 16;
            this.txtBianQian.TextChanged += new System.EventHandler(this.memoEdit1_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(885, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "内部便签";
            // 
            // Txt_fxsbz
            // 
            this.Txt_fxsbz.EditValue = "";
            this.Txt_fxsbz.Location = new System.Drawing.Point(722, 72);
            this.Txt_fxsbz.Name = "Txt_fxsbz";
            this.Txt_fxsbz.Size = new System.Drawing.Size(138, 68);
            this.Txt_fxsbz.TabIndex = 15;
            this.Txt_fxsbz.TextChanged += new System.EventHandler(this.Txt_fxsbz_TextChanged);
            // 
            // Lbl_memo
            // 
            this.Lbl_memo.Location = new System.Drawing.Point(722, 53);
            this.Lbl_memo.Name = "Lbl_memo";
            this.Lbl_memo.Size = new System.Drawing.Size(48, 14);
            this.Lbl_memo.TabIndex = 22;
            this.Lbl_memo.Text = "客服备注";
            // 
            // boxSearchType
            // 
            this.boxSearchType.BackColor = System.Drawing.Color.White;
            this.boxSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.boxSearchType.ForeColor = System.Drawing.Color.Black;
            this.boxSearchType.FormattingEnabled = true;
            this.boxSearchType.IntegralHeight = false;
            this.boxSearchType.Items.AddRange(new object[] {
            "订单编号",
            "外部平台编号",
            "数据分析",
            "快递单号"});
            this.boxSearchType.Location = new System.Drawing.Point(58, 56);
            this.boxSearchType.Name = "boxSearchType";
            this.boxSearchType.Size = new System.Drawing.Size(100, 20);
            this.boxSearchType.TabIndex = 11;
            // 
            // Txt_shrssdp
            // 
            this.Txt_shrssdp.BackColor = System.Drawing.Color.White;
            this.Txt_shrssdp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Txt_shrssdp.ForeColor = System.Drawing.Color.Black;
            this.Txt_shrssdp.FormattingEnabled = true;
            this.Txt_shrssdp.IntegralHeight = false;
            this.Txt_shrssdp.Items.AddRange(new object[] {
            "111",
            "1",
            "1",
            "",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1"});
            this.Txt_shrssdp.Location = new System.Drawing.Point(58, 78);
            this.Txt_shrssdp.Name = "Txt_shrssdp";
            this.Txt_shrssdp.Size = new System.Drawing.Size(100, 20);
            this.Txt_shrssdp.TabIndex = 11;
            this.Txt_shrssdp.SelectedIndexChanged += new System.EventHandler(this.Text_change);
            // 
            // Txt_shrpswl
            // 
            this.Txt_shrpswl.BackColor = System.Drawing.Color.White;
            this.Txt_shrpswl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Txt_shrpswl.ForeColor = System.Drawing.Color.Black;
            this.Txt_shrpswl.FormattingEnabled = true;
            this.Txt_shrpswl.IntegralHeight = false;
            this.Txt_shrpswl.Items.AddRange(new object[] {
            "111",
            "1",
            "1",
            "",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1"});
            this.Txt_shrpswl.Location = new System.Drawing.Point(58, 98);
            this.Txt_shrpswl.Name = "Txt_shrpswl";
            this.Txt_shrpswl.Size = new System.Drawing.Size(100, 20);
            this.Txt_shrpswl.TabIndex = 12;
            this.Txt_shrpswl.SelectedIndexChanged += new System.EventHandler(this.Txt_shrpswl_SelectedIndexChanged);
            this.Txt_shrpswl.Enter += new System.EventHandler(this.Txt_shrdz_Enter);
            this.Txt_shrpswl.Leave += new System.EventHandler(this.Txt_shrdz_Leave);
            // 
            // Txt_shrshss
            // 
            this.Txt_shrshss.BackColor = System.Drawing.Color.White;
            this.Txt_shrshss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Txt_shrshss.ForeColor = System.Drawing.Color.Black;
            this.Txt_shrshss.FormattingEnabled = true;
            this.Txt_shrshss.IntegralHeight = false;
            this.Txt_shrshss.Items.AddRange(new object[] {
            "111",
            "1",
            "1",
            "",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1",
            "1"});
            this.Txt_shrshss.Location = new System.Drawing.Point(58, 77);
            this.Txt_shrshss.Name = "Txt_shrshss";
            this.Txt_shrshss.Size = new System.Drawing.Size(100, 20);
            this.Txt_shrshss.TabIndex = 19;
            this.Txt_shrshss.Visible = false;
            this.Txt_shrshss.SelectedIndexChanged += new System.EventHandler(this.Text_change);
            // 
            // txtgjz
            // 
            this.txtgjz.DataSource = null;
            this.txtgjz.DisplayMember = null;
            this.txtgjz.EditValue = "";
            this.txtgjz.Isdefault = false;
            this.txtgjz.Location = new System.Drawing.Point(216, 12);
            this.txtgjz.Name = "txtgjz";
            this.txtgjz.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtgjz.Properties.PopupFormMinSize = new System.Drawing.Size(800, 200);
            this.txtgjz.Properties.PopupFormSize = new System.Drawing.Size(800, 200);
            this.txtgjz.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.txtgjz.Properties.View = this.gridView1;
            this.txtgjz.Serchfield = null;
            this.txtgjz.Size = new System.Drawing.Size(100, 21);
            this.txtgjz.TabIndex = 0;
            this.txtgjz.Visible = false;
            this.txtgjz.EditDataLookup += new TALVENO.Controls.C_GridLookUpEdit.EditDataChanging(this.Txt_shrgjz_EditDataLookup);
            this.txtgjz.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Txt_shrgjz_EditValueChanging);
            this.txtgjz.TextChanged += new System.EventHandler(this.txtKeyWord_TextChanged);
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // lblgjz
            // 
            this.lblgjz.Location = new System.Drawing.Point(174, 15);
            this.lblgjz.Name = "lblgjz";
            this.lblgjz.Size = new System.Drawing.Size(36, 14);
            this.lblgjz.TabIndex = 0;
            this.lblgjz.Text = "关键字";
            this.lblgjz.Visible = false;
            // 
            // txtKeyWord
            // 
            this.txtKeyWord.DataSource = null;
            this.txtKeyWord.DisplayMember = null;
            this.txtKeyWord.EditValue = "";
            this.txtKeyWord.Isdefault = false;
            this.txtKeyWord.Location = new System.Drawing.Point(216, 33);
            this.txtKeyWord.Name = "txtKeyWord";
            this.txtKeyWord.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtKeyWord.Properties.PopupFormMinSize = new System.Drawing.Size(800, 200);
            this.txtKeyWord.Properties.PopupFormSize = new System.Drawing.Size(800, 200);
            this.txtKeyWord.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.txtKeyWord.Properties.View = this.c_GridLookUpEdit1View;
            this.txtKeyWord.Serchfield = null;
            this.txtKeyWord.Size = new System.Drawing.Size(100, 21);
            this.txtKeyWord.TabIndex = 0;
            this.txtKeyWord.Visible = false;
            this.txtKeyWord.EditDataLookup += new TALVENO.Controls.C_GridLookUpEdit.EditDataChanging(this.Txt_shrgjz_EditDataLookup);
            this.txtKeyWord.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.Txt_shrgjz_EditValueChanging);
            this.txtKeyWord.TextChanged += new System.EventHandler(this.txtKeyWord_TextChanged);
            // 
            // c_GridLookUpEdit1View
            // 
            this.c_GridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.c_GridLookUpEdit1View.Name = "c_GridLookUpEdit1View";
            this.c_GridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.c_GridLookUpEdit1View.OptionsView.ShowAutoFilterRow = true;
            this.c_GridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // lblKeyWord
            // 
            this.lblKeyWord.Location = new System.Drawing.Point(174, 34);
            this.lblKeyWord.Name = "lblKeyWord";
            this.lblKeyWord.Size = new System.Drawing.Size(36, 14);
            this.lblKeyWord.TabIndex = 0;
            this.lblKeyWord.Text = "关键字";
            this.lblKeyWord.Visible = false;
            // 
            // Lbl_shrdz
            // 
            this.Lbl_shrdz.Location = new System.Drawing.Point(322, 100);
            this.Lbl_shrdz.Name = "Lbl_shrdz";
            this.Lbl_shrdz.Size = new System.Drawing.Size(48, 14);
            this.Lbl_shrdz.TabIndex = 0;
            this.Lbl_shrdz.Text = "详细地址";
            // 
            // Txt_shrmjid
            // 
            this.Txt_shrmjid.Location = new System.Drawing.Point(216, 99);
            this.Txt_shrmjid.Name = "Txt_shrmjid";
            this.Txt_shrmjid.Size = new System.Drawing.Size(100, 21);
            this.Txt_shrmjid.TabIndex = 7;
            this.Txt_shrmjid.EditValueChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrmjid.TextChanged += new System.EventHandler(this.Txt_shrmjid_TextChanged);
            this.Txt_shrmjid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_shrmjid_KeyUp);
            // 
            // Lbl_shrsj
            // 
            this.Lbl_shrsj.Location = new System.Drawing.Point(29, 120);
            this.Lbl_shrsj.Name = "Lbl_shrsj";
            this.Lbl_shrsj.Size = new System.Drawing.Size(24, 14);
            this.Lbl_shrsj.TabIndex = 0;
            this.Lbl_shrsj.Text = "手机";
            // 
            // Lbl_shryb
            // 
            this.Lbl_shryb.Location = new System.Drawing.Point(346, 121);
            this.Lbl_shryb.Name = "Lbl_shryb";
            this.Lbl_shryb.Size = new System.Drawing.Size(24, 14);
            this.Lbl_shryb.TabIndex = 0;
            this.Lbl_shryb.Text = "邮编";
            // 
            // Lbl_shrshr
            // 
            this.Lbl_shrshr.Location = new System.Drawing.Point(174, 80);
            this.Lbl_shrshr.Name = "Lbl_shrshr";
            this.Lbl_shrshr.Size = new System.Drawing.Size(36, 14);
            this.Lbl_shrshr.TabIndex = 0;
            this.Lbl_shrshr.Text = "收货人";
            // 
            // Lbl_shrdh
            // 
            this.Lbl_shrdh.Location = new System.Drawing.Point(186, 122);
            this.Lbl_shrdh.Name = "Lbl_shrdh";
            this.Lbl_shrdh.Size = new System.Drawing.Size(24, 14);
            this.Lbl_shrdh.TabIndex = 0;
            this.Lbl_shrdh.Text = "电话";
            // 
            // Txt_shrshr
            // 
            this.Txt_shrshr.EditValue = "";
            this.Txt_shrshr.Location = new System.Drawing.Point(216, 78);
            this.Txt_shrshr.Name = "Txt_shrshr";
            this.Txt_shrshr.Size = new System.Drawing.Size(100, 21);
            this.Txt_shrshr.TabIndex = 8;
            this.Txt_shrshr.EditValueChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrshr.TextChanged += new System.EventHandler(this.Txt_fxsbz_TextChanged);
            this.Txt_shrshr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_shrshr_KeyUp);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(604, 53);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(85, 20);
            this.simpleButton2.TabIndex = 4;
            this.simpleButton2.Text = "提取买家信息";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // Txt_shrsjfx
            // 
            this.Txt_shrsjfx.EditValue = "";
            this.Txt_shrsjfx.Location = new System.Drawing.Point(170, 56);
            this.Txt_shrsjfx.Name = "Txt_shrsjfx";
            this.Txt_shrsjfx.Size = new System.Drawing.Size(428, 21);
            this.Txt_shrsjfx.TabIndex = 3;
            this.Txt_shrsjfx.EditValueChanged += new System.EventHandler(this.Text_change);
            // 
            // Txt_shrdh
            // 
            this.Txt_shrdh.Location = new System.Drawing.Point(216, 119);
            this.Txt_shrdh.Name = "Txt_shrdh";
            this.Txt_shrdh.Size = new System.Drawing.Size(100, 21);
            this.Txt_shrdh.TabIndex = 14;
            this.Txt_shrdh.EditValueChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrdh.TextChanged += new System.EventHandler(this.Text_change);
            // 
            // Lbl_shrhykh
            // 
            this.Lbl_shrhykh.Location = new System.Drawing.Point(4, 36);
            this.Lbl_shrhykh.Name = "Lbl_shrhykh";
            this.Lbl_shrhykh.Size = new System.Drawing.Size(48, 14);
            this.Lbl_shrhykh.TabIndex = 0;
            this.Lbl_shrhykh.Text = "会员卡号";
            this.Lbl_shrhykh.DoubleClick += new System.EventHandler(this.Lbl_shrhykh_DoubleClick);
            // 
            // Txt_shryb
            // 
            this.Txt_shryb.Location = new System.Drawing.Point(377, 118);
            this.Txt_shryb.Name = "Txt_shryb";
            this.Txt_shryb.Size = new System.Drawing.Size(100, 21);
            this.Txt_shryb.TabIndex = 10;
            this.Txt_shryb.EditValueChanged += new System.EventHandler(this.Text_change);
            this.Txt_shryb.TextChanged += new System.EventHandler(this.Text_change);
            // 
            // Lbl_shrpswl
            // 
            this.Lbl_shrpswl.Location = new System.Drawing.Point(5, 99);
            this.Lbl_shrpswl.Name = "Lbl_shrpswl";
            this.Lbl_shrpswl.Size = new System.Drawing.Size(48, 14);
            this.Lbl_shrpswl.TabIndex = 0;
            this.Lbl_shrpswl.Text = "派送物流";
            // 
            // Txt_shrsj
            // 
            this.Txt_shrsj.EditValue = "";
            this.Txt_shrsj.Location = new System.Drawing.Point(58, 119);
            this.Txt_shrsj.Name = "Txt_shrsj";
            this.Txt_shrsj.Size = new System.Drawing.Size(100, 21);
            this.Txt_shrsj.TabIndex = 13;
            this.Txt_shrsj.EditValueChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrsj.TextChanged += new System.EventHandler(this.Text_change);
            // 
            // Lbl_shrssdp
            // 
            this.Lbl_shrssdp.Location = new System.Drawing.Point(5, 79);
            this.Lbl_shrssdp.Name = "Lbl_shrssdp";
            this.Lbl_shrssdp.Size = new System.Drawing.Size(48, 14);
            this.Lbl_shrssdp.TabIndex = 0;
            this.Lbl_shrssdp.Text = "所属店铺";
            // 
            // Txt_shrdz
            // 
            this.Txt_shrdz.Location = new System.Drawing.Point(377, 97);
            this.Txt_shrdz.Name = "Txt_shrdz";
            this.Txt_shrdz.Properties.MaxLength = 255;
            this.Txt_shrdz.Size = new System.Drawing.Size(312, 21);
            this.Txt_shrdz.TabIndex = 9;
            this.Txt_shrdz.EditValueChanged += new System.EventHandler(this.Txt_shrdz_EditValueChanged);
            this.Txt_shrdz.TextChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrdz.Enter += new System.EventHandler(this.Txt_shrdz_Enter);
            this.Txt_shrdz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_shrdz_KeyUp);
            this.Txt_shrdz.Leave += new System.EventHandler(this.Txt_shrdz_Leave);
            // 
            // txthy
            // 
            this.txthy.EditValue = "";
            this.txthy.Location = new System.Drawing.Point(58, 12);
            this.txthy.Name = "txthy";
            this.txthy.Size = new System.Drawing.Size(100, 21);
            this.txthy.TabIndex = 0;
            this.txthy.Visible = false;
            this.txthy.EditValueChanged += new System.EventHandler(this.Text_change);
            this.txthy.TextChanged += new System.EventHandler(this.Text_change);
            this.txthy.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_shrhykh_KeyUp);
            // 
            // Txt_shrhykh
            // 
            this.Txt_shrhykh.EditValue = "";
            this.Txt_shrhykh.Location = new System.Drawing.Point(58, 33);
            this.Txt_shrhykh.Name = "Txt_shrhykh";
            this.Txt_shrhykh.Size = new System.Drawing.Size(100, 21);
            this.Txt_shrhykh.TabIndex = 0;
            this.Txt_shrhykh.EditValueChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrhykh.TextChanged += new System.EventHandler(this.Text_change);
            this.Txt_shrhykh.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Txt_shrhykh_KeyUp);
            // 
            // Lbl_shrmjid
            // 
            this.Lbl_shrmjid.Location = new System.Drawing.Point(174, 102);
            this.Lbl_shrmjid.Name = "Lbl_shrmjid";
            this.Lbl_shrmjid.Size = new System.Drawing.Size(36, 14);
            this.Lbl_shrmjid.TabIndex = 0;
            this.Lbl_shrmjid.Text = "买家ID";
            // 
            // Lbl_fxssjfx
            // 
            this.Lbl_fxssjfx.Location = new System.Drawing.Point(28, 59);
            this.Lbl_fxssjfx.Name = "Lbl_fxssjfx";
            this.Lbl_fxssjfx.Size = new System.Drawing.Size(24, 14);
            this.Lbl_fxssjfx.TabIndex = 0;
            this.Lbl_fxssjfx.Text = "根据";
            // 
            // Lbl_shrshss
            // 
            this.Lbl_shrshss.Location = new System.Drawing.Point(5, 78);
            this.Lbl_shrshss.Name = "Lbl_shrshss";
            this.Lbl_shrshss.Size = new System.Drawing.Size(48, 14);
            this.Lbl_shrshss.TabIndex = 0;
            this.Lbl_shrshss.Text = "收货省市";
            this.Lbl_shrshss.Visible = false;
            // 
            // OrderEntryConsigneeUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Name = "OrderEntryConsigneeUserControl";
            this.Size = new System.Drawing.Size(1034, 184);
            this.Load += new System.EventHandler(this.OrderEntryConsigneeUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Znkd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Cx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Chk_shrkfp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Chk_shrdxtz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBianQian.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_fxsbz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgjz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeyWord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_GridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrmjid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrshr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrsjfx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrdh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shryb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrsj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrdz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txthy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Txt_shrhykh.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl lblKeyWord;
        private DevExpress.XtraEditors.CheckEdit Chk_shrkfp;
        private DevExpress.XtraEditors.CheckEdit Chk_shrdxtz;
        private DevExpress.XtraEditors.LabelControl Lbl_shrdz;
        private DevExpress.XtraEditors.TextEdit Txt_shrmjid;
        private DevExpress.XtraEditors.LabelControl Lbl_shrsj;
        private DevExpress.XtraEditors.LabelControl Lbl_shryb;
        private DevExpress.XtraEditors.LabelControl Lbl_shrshr;
        private DevExpress.XtraEditors.LabelControl Lbl_shrdh;
        private DevExpress.XtraEditors.TextEdit Txt_shrshr;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.LabelControl Lbl_shrdxtz;
        private DevExpress.XtraEditors.TextEdit Txt_shrsjfx;
        private DevExpress.XtraEditors.LabelControl Lbl_shrshss;
        private DevExpress.XtraEditors.TextEdit Txt_shrdh;
        private DevExpress.XtraEditors.LabelControl Lbl_shrhykh;
        private DevExpress.XtraEditors.TextEdit Txt_shryb;
        private DevExpress.XtraEditors.LabelControl Lbl_shrpswl;
        private DevExpress.XtraEditors.TextEdit Txt_shrsj;
        private DevExpress.XtraEditors.LabelControl Lbl_shrssdp;
        private DevExpress.XtraEditors.TextEdit Txt_shrdz;
        private DevExpress.XtraEditors.TextEdit Txt_shrhykh;
        private DevExpress.XtraEditors.LabelControl Lbl_shrmjid;
        private DevExpress.XtraEditors.LabelControl Lbl_shrkfp;
        private DevExpress.XtraEditors.LabelControl Lbl_fxssjfx;
        private TALVENO.Controls.C_GridLookUpEdit txtKeyWord;
        private DevExpress.XtraGrid.Views.Grid.GridView c_GridLookUpEdit1View;
        private System.Windows.Forms.ComboBox Txt_shrshss;
        private System.Windows.Forms.ComboBox Txt_shrpswl;
        private System.Windows.Forms.ComboBox Txt_shrssdp;
        private DevExpress.XtraEditors.MemoEdit txtBianQian;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.MemoEdit Txt_fxsbz;
        private DevExpress.XtraEditors.LabelControl Lbl_memo;
        private DevExpress.XtraEditors.LabelControl lblhy;
        private DevExpress.XtraEditors.TextEdit txthy;
        private TALVENO.Controls.C_GridLookUpEdit txtgjz;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.LabelControl lblgjz;
        private System.Windows.Forms.ComboBox boxSearchType;
        private DevExpress.XtraEditors.CheckEdit chk_Znkd;
        private DevExpress.XtraEditors.CheckEdit chk_Cx;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.Label lblShdq;
        private System.Windows.Forms.ComboBox cmbqu;
        private System.Windows.Forms.ComboBox cmbshi;
        private System.Windows.Forms.ComboBox cmbsheng;
    }
}
