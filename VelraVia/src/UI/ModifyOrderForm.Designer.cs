using DevExpress.XtraEditors;
namespace VelraVia.UI
{
    partial class ModifyOrderForm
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
            this.groupControl_modify = new DevExpress.XtraEditors.GroupControl();
            this.simplebtn_confirm = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_mark2 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_mark1 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_mark = new DevExpress.XtraEditors.LabelControl();
            this.txt_newStr = new DevExpress.XtraEditors.TextEdit();
            this.lbl_newStr = new DevExpress.XtraEditors.LabelControl();
            this.txt_oldStr = new DevExpress.XtraEditors.TextEdit();
            this.lbl_oldStr = new DevExpress.XtraEditors.LabelControl();
            this.lbl_attributeMark = new DevExpress.XtraEditors.LabelControl();
            this.lue_attribute = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_attribute = new DevExpress.XtraEditors.LabelControl();
            this.lbl_orderTypeMark = new DevExpress.XtraEditors.LabelControl();
            this.lue_orderType = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_orderType = new DevExpress.XtraEditors.LabelControl();
            this.lue_express = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_express = new DevExpress.XtraEditors.LabelControl();
            this.lue_storage = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_storage = new DevExpress.XtraEditors.LabelControl();
            this.lbl_shopNameMark = new DevExpress.XtraEditors.LabelControl();
            this.lue_shopName = new DevExpress.XtraEditors.LookUpEdit();
            this.lbl_shopName = new DevExpress.XtraEditors.LabelControl();
            this.simplebtn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Esc = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_modify)).BeginInit();
            this.groupControl_modify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_newStr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_oldStr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_attribute.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_orderType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_express.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_storage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_shopName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl_modify
            // 
            this.groupControl_modify.Controls.Add(this.simplebtn_confirm);
            this.groupControl_modify.Controls.Add(this.lbl_mark2);
            this.groupControl_modify.Controls.Add(this.lbl_mark1);
            this.groupControl_modify.Controls.Add(this.lbl_mark);
            this.groupControl_modify.Controls.Add(this.txt_newStr);
            this.groupControl_modify.Controls.Add(this.lbl_newStr);
            this.groupControl_modify.Controls.Add(this.txt_oldStr);
            this.groupControl_modify.Controls.Add(this.lbl_oldStr);
            this.groupControl_modify.Controls.Add(this.lbl_attributeMark);
            this.groupControl_modify.Controls.Add(this.lue_attribute);
            this.groupControl_modify.Controls.Add(this.lbl_attribute);
            this.groupControl_modify.Controls.Add(this.lbl_orderTypeMark);
            this.groupControl_modify.Controls.Add(this.lue_orderType);
            this.groupControl_modify.Controls.Add(this.lbl_orderType);
            this.groupControl_modify.Controls.Add(this.lue_express);
            this.groupControl_modify.Controls.Add(this.lbl_express);
            this.groupControl_modify.Controls.Add(this.lue_storage);
            this.groupControl_modify.Controls.Add(this.lbl_storage);
            this.groupControl_modify.Controls.Add(this.lbl_shopNameMark);
            this.groupControl_modify.Controls.Add(this.lue_shopName);
            this.groupControl_modify.Controls.Add(this.lbl_shopName);
            this.groupControl_modify.Controls.Add(this.simplebtn_Close);
            this.groupControl_modify.Controls.Add(this.lbl_Esc);
            this.groupControl_modify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl_modify.Location = new System.Drawing.Point(0, 0);
            this.groupControl_modify.Name = "groupControl_modify";
            this.groupControl_modify.Size = new System.Drawing.Size(304, 308);
            this.groupControl_modify.TabIndex = 0;
            this.groupControl_modify.Text = "批量修改";
            this.groupControl_modify.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupControl_modify_MouseDown);
            // 
            // simplebtn_confirm
            // 
            this.simplebtn_confirm.Location = new System.Drawing.Point(110, 280);
            this.simplebtn_confirm.Name = "simplebtn_confirm";
            this.simplebtn_confirm.Size = new System.Drawing.Size(57, 23);
            this.simplebtn_confirm.TabIndex = 36;
            this.simplebtn_confirm.Text = "确定";
            this.simplebtn_confirm.Click += new System.EventHandler(this.simplebtn_confirm_Click);
            // 
            // lbl_mark2
            // 
            this.lbl_mark2.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_mark2.Location = new System.Drawing.Point(67, 252);
            this.lbl_mark2.Name = "lbl_mark2";
            this.lbl_mark2.Size = new System.Drawing.Size(0, 14);
            this.lbl_mark2.TabIndex = 35;
            // 
            // lbl_mark1
            // 
            this.lbl_mark1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_mark1.Location = new System.Drawing.Point(67, 231);
            this.lbl_mark1.Name = "lbl_mark1";
            this.lbl_mark1.Size = new System.Drawing.Size(185, 14);
            this.lbl_mark1.TabIndex = 34;
            this.lbl_mark1.Text = "就会将品名中含有^@^的替换为空";
            // 
            // lbl_mark
            // 
            this.lbl_mark.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_mark.Location = new System.Drawing.Point(37, 211);
            this.lbl_mark.Name = "lbl_mark";
            this.lbl_mark.Size = new System.Drawing.Size(259, 14);
            this.lbl_mark.TabIndex = 33;
            this.lbl_mark.Text = "说明 如原字符中填写[^@^]，新字符中不填写，";
            // 
            // txt_newStr
            // 
            this.txt_newStr.Location = new System.Drawing.Point(62, 184);
            this.txt_newStr.Name = "txt_newStr";
            this.txt_newStr.Properties.MaxLength = 100;
            this.txt_newStr.Size = new System.Drawing.Size(100, 21);
            this.txt_newStr.TabIndex = 32;
            // 
            // lbl_newStr
            // 
            this.lbl_newStr.Location = new System.Drawing.Point(26, 187);
            this.lbl_newStr.Name = "lbl_newStr";
            this.lbl_newStr.Size = new System.Drawing.Size(36, 14);
            this.lbl_newStr.TabIndex = 31;
            this.lbl_newStr.Text = "新字符";
            // 
            // txt_oldStr
            // 
            this.txt_oldStr.Location = new System.Drawing.Point(62, 160);
            this.txt_oldStr.Name = "txt_oldStr";
            this.txt_oldStr.Properties.MaxLength = 100;
            this.txt_oldStr.Size = new System.Drawing.Size(100, 21);
            this.txt_oldStr.TabIndex = 30;
            // 
            // lbl_oldStr
            // 
            this.lbl_oldStr.Location = new System.Drawing.Point(26, 163);
            this.lbl_oldStr.Name = "lbl_oldStr";
            this.lbl_oldStr.Size = new System.Drawing.Size(36, 14);
            this.lbl_oldStr.TabIndex = 26;
            this.lbl_oldStr.Text = "原字符";
            // 
            // lbl_attributeMark
            // 
            this.lbl_attributeMark.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_attributeMark.Location = new System.Drawing.Point(165, 139);
            this.lbl_attributeMark.Name = "lbl_attributeMark";
            this.lbl_attributeMark.Size = new System.Drawing.Size(120, 14);
            this.lbl_attributeMark.TabIndex = 25;
            this.lbl_attributeMark.Text = "选择要替换的替换属性";
            // 
            // lue_attribute
            // 
            this.lue_attribute.Location = new System.Drawing.Point(62, 136);
            this.lue_attribute.Name = "lue_attribute";
            this.lue_attribute.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_attribute.Properties.NullText = "";
            this.lue_attribute.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_attribute.Properties.ShowHeader = false;
            this.lue_attribute.Size = new System.Drawing.Size(100, 21);
            this.lue_attribute.TabIndex = 24;
            // 
            // lbl_attribute
            // 
            this.lbl_attribute.Location = new System.Drawing.Point(13, 139);
            this.lbl_attribute.Name = "lbl_attribute";
            this.lbl_attribute.Size = new System.Drawing.Size(48, 14);
            this.lbl_attribute.TabIndex = 23;
            this.lbl_attribute.Text = "替换属性";
            // 
            // lbl_orderTypeMark
            // 
            this.lbl_orderTypeMark.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_orderTypeMark.Location = new System.Drawing.Point(165, 116);
            this.lbl_orderTypeMark.Name = "lbl_orderTypeMark";
            this.lbl_orderTypeMark.Size = new System.Drawing.Size(120, 14);
            this.lbl_orderTypeMark.TabIndex = 22;
            this.lbl_orderTypeMark.Text = "选择要替换的订单类型";
            // 
            // lue_orderType
            // 
            this.lue_orderType.Location = new System.Drawing.Point(62, 112);
            this.lue_orderType.Name = "lue_orderType";
            this.lue_orderType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_orderType.Properties.NullText = "";
            this.lue_orderType.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_orderType.Properties.ShowHeader = false;
            this.lue_orderType.Size = new System.Drawing.Size(100, 21);
            this.lue_orderType.TabIndex = 21;
            // 
            // lbl_orderType
            // 
            this.lbl_orderType.Location = new System.Drawing.Point(13, 115);
            this.lbl_orderType.Name = "lbl_orderType";
            this.lbl_orderType.Size = new System.Drawing.Size(48, 14);
            this.lbl_orderType.TabIndex = 20;
            this.lbl_orderType.Text = "订单类型";
            // 
            // lue_express
            // 
            this.lue_express.Location = new System.Drawing.Point(62, 88);
            this.lue_express.Name = "lue_express";
            this.lue_express.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_express.Properties.NullText = "";
            this.lue_express.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_express.Properties.ShowHeader = false;
            this.lue_express.Size = new System.Drawing.Size(100, 21);
            this.lue_express.TabIndex = 19;
            // 
            // lbl_express
            // 
            this.lbl_express.Location = new System.Drawing.Point(13, 91);
            this.lbl_express.Name = "lbl_express";
            this.lbl_express.Size = new System.Drawing.Size(48, 14);
            this.lbl_express.TabIndex = 18;
            this.lbl_express.Text = "快递公司";
            // 
            // lue_storage
            // 
            this.lue_storage.Location = new System.Drawing.Point(62, 64);
            this.lue_storage.Name = "lue_storage";
            this.lue_storage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_storage.Properties.NullText = "";
            this.lue_storage.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_storage.Properties.ShowHeader = false;
            this.lue_storage.Size = new System.Drawing.Size(100, 21);
            this.lue_storage.TabIndex = 17;
            // 
            // lbl_storage
            // 
            this.lbl_storage.Location = new System.Drawing.Point(37, 67);
            this.lbl_storage.Name = "lbl_storage";
            this.lbl_storage.Size = new System.Drawing.Size(24, 14);
            this.lbl_storage.TabIndex = 16;
            this.lbl_storage.Text = "仓库";
            // 
            // lbl_shopNameMark
            // 
            this.lbl_shopNameMark.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lbl_shopNameMark.Location = new System.Drawing.Point(165, 43);
            this.lbl_shopNameMark.Name = "lbl_shopNameMark";
            this.lbl_shopNameMark.Size = new System.Drawing.Size(96, 14);
            this.lbl_shopNameMark.TabIndex = 15;
            this.lbl_shopNameMark.Text = "选择要替换的店铺";
            // 
            // lue_shopName
            // 
            this.lue_shopName.Location = new System.Drawing.Point(62, 40);
            this.lue_shopName.Name = "lue_shopName";
            this.lue_shopName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lue_shopName.Properties.NullText = "";
            this.lue_shopName.Properties.PopupFormMinSize = new System.Drawing.Size(10, 0);
            this.lue_shopName.Properties.ShowHeader = false;
            this.lue_shopName.Size = new System.Drawing.Size(100, 21);
            this.lue_shopName.TabIndex = 14;
            // 
            // lbl_shopName
            // 
            this.lbl_shopName.Location = new System.Drawing.Point(13, 43);
            this.lbl_shopName.Name = "lbl_shopName";
            this.lbl_shopName.Size = new System.Drawing.Size(48, 14);
            this.lbl_shopName.TabIndex = 13;
            this.lbl_shopName.Text = "店铺名称";
            // 
            // simplebtn_Close
            // 
            this.simplebtn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simplebtn_Close.Location = new System.Drawing.Point(282, 1);
            this.simplebtn_Close.Name = "simplebtn_Close";
            this.simplebtn_Close.Size = new System.Drawing.Size(20, 20);
            this.simplebtn_Close.TabIndex = 12;
            this.simplebtn_Close.Text = "X";
            this.simplebtn_Close.Click += new System.EventHandler(this.simplebtn_Close_Click);
            // 
            // lbl_Esc
            // 
            this.lbl_Esc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Esc.Location = new System.Drawing.Point(210, 4);
            this.lbl_Esc.Name = "lbl_Esc";
            this.lbl_Esc.Size = new System.Drawing.Size(69, 14);
            this.lbl_Esc.TabIndex = 11;
            this.lbl_Esc.Text = "或按ESC退出";
            // 
            // ModifyOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 308);
            this.Controls.Add(this.groupControl_modify);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ModifyOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ModifyOrderForm";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl_modify)).EndInit();
            this.groupControl_modify.ResumeLayout(false);
            this.groupControl_modify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_newStr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_oldStr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_attribute.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_orderType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_express.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_storage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_shopName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl_modify;
        private DevExpress.XtraEditors.SimpleButton simplebtn_confirm;
        private DevExpress.XtraEditors.LabelControl lbl_mark2;
        private DevExpress.XtraEditors.LabelControl lbl_mark1;
        private DevExpress.XtraEditors.LabelControl lbl_mark;
        private DevExpress.XtraEditors.TextEdit txt_newStr;
        private DevExpress.XtraEditors.LabelControl lbl_newStr;
        private DevExpress.XtraEditors.TextEdit txt_oldStr;
        private DevExpress.XtraEditors.LabelControl lbl_oldStr;
        private DevExpress.XtraEditors.LabelControl lbl_attributeMark;
        private DevExpress.XtraEditors.LookUpEdit lue_attribute;
        private DevExpress.XtraEditors.LabelControl lbl_attribute;
        private DevExpress.XtraEditors.LabelControl lbl_orderTypeMark;
        private DevExpress.XtraEditors.LookUpEdit lue_orderType;
        private DevExpress.XtraEditors.LabelControl lbl_orderType;
        private DevExpress.XtraEditors.LookUpEdit lue_express;
        private DevExpress.XtraEditors.LabelControl lbl_express;
        private DevExpress.XtraEditors.LookUpEdit lue_storage;
        private DevExpress.XtraEditors.LabelControl lbl_storage;
        private DevExpress.XtraEditors.LabelControl lbl_shopNameMark;
        private DevExpress.XtraEditors.LookUpEdit lue_shopName;
        private DevExpress.XtraEditors.LabelControl lbl_shopName;
        private DevExpress.XtraEditors.SimpleButton simplebtn_Close;
        private DevExpress.XtraEditors.LabelControl lbl_Esc;
    }
}
