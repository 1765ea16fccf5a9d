namespace TelraVo.UserControls
{
    partial class PreassignedNumControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.listBox_message = new DevExpress.XtraEditors.ListBoxControl();
            this.marqueeProgressBarState = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.lbl_split = new DevExpress.XtraEditors.LabelControl();
            this.lup_expresstype = new DevExpress.XtraEditors.LookUpEdit();
            this.lup_logicstype = new DevExpress.XtraEditors.LookUpEdit();
            this.lup_express = new DevExpress.XtraEditors.LookUpEdit();
            this.btn_Confirm = new DevExpress.XtraEditors.SimpleButton();
            this.chk_IsCover = new DevExpress.XtraEditors.CheckEdit();
            this.lbl_ExpressType = new DevExpress.XtraEditors.LabelControl();
            this.lbl_LogicType = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Express = new DevExpress.XtraEditors.LabelControl();
            this.lbl_PayMethod = new DevExpress.XtraEditors.LabelControl();
            this.lup_PayMethod = new DevExpress.XtraEditors.LookUpEdit();
            this.chk_FirstUseLocalNum = new DevExpress.XtraEditors.CheckEdit();
            this.btn_LookLocal = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.listBox_message)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_expresstype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_logicstype.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_express.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_IsCover.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_PayMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_FirstUseLocalNum.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // listBox_message
            // 
            this.listBox_message.Location = new System.Drawing.Point(11, 206);
            this.listBox_message.Name = "listBox_message";
            this.listBox_message.Size = new System.Drawing.Size(272, 137);
            this.listBox_message.TabIndex = 39;
            // 
            // marqueeProgressBarState
            // 
            this.marqueeProgressBarState.EditValue = "预分配单号进行中。。。";
            this.marqueeProgressBarState.Location = new System.Drawing.Point(11, 174);
            this.marqueeProgressBarState.Name = "marqueeProgressBarState";
            this.marqueeProgressBarState.Properties.ShowTitle = true;
            this.marqueeProgressBarState.Size = new System.Drawing.Size(184, 25);
            this.marqueeProgressBarState.TabIndex = 38;
            this.marqueeProgressBarState.Visible = false;
            // 
            // lbl_split
            // 
            this.lbl_split.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl_split.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lbl_split.LineVisible = true;
            this.lbl_split.Location = new System.Drawing.Point(6, 159);
            this.lbl_split.Name = "lbl_split";
            this.lbl_split.Size = new System.Drawing.Size(287, 13);
            this.lbl_split.TabIndex = 37;
            // 
            // lup_expresstype
            // 
            this.lup_expresstype.Location = new System.Drawing.Point(102, 66);
            this.lup_expresstype.Name = "lup_expresstype";
            this.lup_expresstype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lup_expresstype.Properties.NullText = "";
            this.lup_expresstype.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lup_expresstype.Properties.ShowHeader = false;
            this.lup_expresstype.Properties.ShowPopupShadow = false;
            this.lup_expresstype.ShowToolTips = false;
            this.lup_expresstype.Size = new System.Drawing.Size(131, 21);
            this.lup_expresstype.TabIndex = 36;
            // 
            // lup_logicstype
            // 
            this.lup_logicstype.Location = new System.Drawing.Point(102, 39);
            this.lup_logicstype.Name = "lup_logicstype";
            this.lup_logicstype.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lup_logicstype.Properties.NullText = "";
            this.lup_logicstype.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lup_logicstype.Properties.ShowHeader = false;
            this.lup_logicstype.Properties.ShowPopupShadow = false;
            this.lup_logicstype.ShowToolTips = false;
            this.lup_logicstype.Size = new System.Drawing.Size(131, 21);
            this.lup_logicstype.TabIndex = 35;
            this.lup_logicstype.EditValueChanged += new System.EventHandler(this.lup_logicstype_EditValueChanged);
            // 
            // lup_express
            // 
            this.lup_express.Location = new System.Drawing.Point(102, 12);
            this.lup_express.Name = "lup_express";
            this.lup_express.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lup_express.Properties.NullText = "";
            this.lup_express.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lup_express.Properties.ShowHeader = false;
            this.lup_express.Properties.ShowPopupShadow = false;
            this.lup_express.ShowToolTips = false;
            this.lup_express.Size = new System.Drawing.Size(131, 21);
            this.lup_express.TabIndex = 34;
            this.lup_express.EditValueChanged += new System.EventHandler(this.lup_express_EditValueChanged);
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Location = new System.Drawing.Point(201, 174);
            this.btn_Confirm.Name = "btn_Confirm";
            this.btn_Confirm.Size = new System.Drawing.Size(82, 25);
            this.btn_Confirm.TabIndex = 33;
            this.btn_Confirm.Text = "开始分配";
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // chk_IsCover
            // 
            this.chk_IsCover.Location = new System.Drawing.Point(100, 120);
            this.chk_IsCover.Name = "chk_IsCover";
            this.chk_IsCover.Properties.Caption = "是否覆盖原单号";
            this.chk_IsCover.Size = new System.Drawing.Size(158, 19);
            this.chk_IsCover.TabIndex = 32;
            // 
            // lbl_ExpressType
            // 
            this.lbl_ExpressType.Location = new System.Drawing.Point(42, 72);
            this.lbl_ExpressType.Name = "lbl_ExpressType";
            this.lbl_ExpressType.Size = new System.Drawing.Size(52, 14);
            this.lbl_ExpressType.TabIndex = 31;
            this.lbl_ExpressType.Text = "快件种类:";
            // 
            // lbl_LogicType
            // 
            this.lbl_LogicType.Location = new System.Drawing.Point(42, 43);
            this.lbl_LogicType.Name = "lbl_LogicType";
            this.lbl_LogicType.Size = new System.Drawing.Size(52, 14);
            this.lbl_LogicType.TabIndex = 30;
            this.lbl_LogicType.Text = "业务类型:";
            // 
            // lbl_Express
            // 
            this.lbl_Express.Location = new System.Drawing.Point(42, 15);
            this.lbl_Express.Name = "lbl_Express";
            this.lbl_Express.Size = new System.Drawing.Size(52, 14);
            this.lbl_Express.TabIndex = 29;
            this.lbl_Express.Text = "物流公司:";
            // 
            // lbl_PayMethod
            // 
            this.lbl_PayMethod.Location = new System.Drawing.Point(42, 99);
            this.lbl_PayMethod.Name = "lbl_PayMethod";
            this.lbl_PayMethod.Size = new System.Drawing.Size(52, 14);
            this.lbl_PayMethod.TabIndex = 40;
            this.lbl_PayMethod.Text = "付款方式:";
            // 
            // lup_PayMethod
            // 
            this.lup_PayMethod.Location = new System.Drawing.Point(102, 93);
            this.lup_PayMethod.Name = "lup_PayMethod";
            this.lup_PayMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lup_PayMethod.Properties.NullText = "";
            this.lup_PayMethod.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lup_PayMethod.Properties.ShowHeader = false;
            this.lup_PayMethod.Properties.ShowPopupShadow = false;
            this.lup_PayMethod.ShowToolTips = false;
            this.lup_PayMethod.Size = new System.Drawing.Size(131, 21);
            this.lup_PayMethod.TabIndex = 41;
            // 
            // chk_FirstUseLocalNum
            // 
            this.chk_FirstUseLocalNum.Location = new System.Drawing.Point(100, 142);
            this.chk_FirstUseLocalNum.Name = "chk_FirstUseLocalNum";
            this.chk_FirstUseLocalNum.Properties.Caption = "优先使用本地号源";
            this.chk_FirstUseLocalNum.Size = new System.Drawing.Size(158, 19);
            this.chk_FirstUseLocalNum.TabIndex = 42;
            // 
            // btn_LookLocal
            // 
            this.btn_LookLocal.Location = new System.Drawing.Point(201, 348);
            this.btn_LookLocal.Name = "btn_LookLocal";
            this.btn_LookLocal.Size = new System.Drawing.Size(82, 25);
            this.btn_LookLocal.TabIndex = 43;
            this.btn_LookLocal.Text = "查看本地日志";
            this.btn_LookLocal.Click += new System.EventHandler(this.btn_LookLocal_Click);
            // 
            // PreassignedNumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_LookLocal);
            this.Controls.Add(this.chk_FirstUseLocalNum);
            this.Controls.Add(this.lup_PayMethod);
            this.Controls.Add(this.lbl_PayMethod);
            this.Controls.Add(this.listBox_message);
            this.Controls.Add(this.marqueeProgressBarState);
            this.Controls.Add(this.lbl_split);
            this.Controls.Add(this.lup_expresstype);
            this.Controls.Add(this.lup_logicstype);
            this.Controls.Add(this.lup_express);
            this.Controls.Add(this.btn_Confirm);
            this.Controls.Add(this.chk_IsCover);
            this.Controls.Add(this.lbl_ExpressType);
            this.Controls.Add(this.lbl_LogicType);
            this.Controls.Add(this.lbl_Express);
            this.Name = "PreassignedNumControl";
            this.Size = new System.Drawing.Size(297, 383);
            this.Load += new System.EventHandler(this.PreassignedNumControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.listBox_message)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_expresstype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_logicstype.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_express.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_IsCover.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lup_PayMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_FirstUseLocalNum.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer timer;
        private DevExpress.XtraEditors.ListBoxControl listBox_message;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarState;
        private DevExpress.XtraEditors.LabelControl lbl_split;
        private DevExpress.XtraEditors.LookUpEdit lup_expresstype;
        private DevExpress.XtraEditors.LookUpEdit lup_logicstype;
        private DevExpress.XtraEditors.LookUpEdit lup_express;
        private DevExpress.XtraEditors.SimpleButton btn_Confirm;
        private DevExpress.XtraEditors.CheckEdit chk_IsCover;
        private DevExpress.XtraEditors.LabelControl lbl_ExpressType;
        private DevExpress.XtraEditors.LabelControl lbl_LogicType;
        private DevExpress.XtraEditors.LabelControl lbl_Express;
        private DevExpress.XtraEditors.LabelControl lbl_PayMethod;
        private DevExpress.XtraEditors.LookUpEdit lup_PayMethod;
        private DevExpress.XtraEditors.CheckEdit chk_FirstUseLocalNum;
        private DevExpress.XtraEditors.SimpleButton btn_LookLocal;
    }
}
