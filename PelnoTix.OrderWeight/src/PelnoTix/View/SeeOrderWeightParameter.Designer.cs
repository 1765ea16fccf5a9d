using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PelnoTix.View {
	partial class SeeOrderWeightParameter {
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent() {
			this.IsYanHuo_chk = new DevExpress.XtraEditors.CheckEdit();
			this.label26 = new DevExpress.XtraEditors.LabelControl();
			this.labErrorWeight = new DevExpress.XtraEditors.LabelControl();
			this.label27 = new DevExpress.XtraEditors.LabelControl();
			this.labAbnormalWeight = new DevExpress.XtraEditors.LabelControl();
			this.chIsMaterialWarehouse = new DevExpress.XtraEditors.CheckEdit();
			this.labErrorWeight2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.ckbIsWeightFaHuo = new DevExpress.XtraEditors.CheckEdit();
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.labelMoShi = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelPercent = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.IsYanHuo_chk.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chIsMaterialWarehouse.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ckbIsWeightFaHuo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// IsYanHuo_chk
			// 
			this.IsYanHuo_chk.Enabled = false;
			this.IsYanHuo_chk.Location = new System.Drawing.Point(15, 11);
			this.IsYanHuo_chk.Name = "IsYanHuo_chk";
			this.IsYanHuo_chk.Properties.Caption = "是否验货才可称重";
			this.IsYanHuo_chk.Size = new System.Drawing.Size(117, 19);
			this.IsYanHuo_chk.TabIndex = 6;
			this.IsYanHuo_chk.ToolTip = "是否是已验货的订单才能进行称重。";
			// 
			// label26
			// 
			this.label26.Enabled = false;
			this.label26.Location = new System.Drawing.Point(17, 89);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(64, 14);
			this.label26.TabIndex = 14;
			this.label26.Text = "误差下限值:";
			// 
			// labErrorWeight
			// 
			this.labErrorWeight.Appearance.ForeColor = System.Drawing.Color.Red;
			this.labErrorWeight.Enabled = false;
			this.labErrorWeight.Location = new System.Drawing.Point(85, 89);
			this.labErrorWeight.Name = "labErrorWeight";
			this.labErrorWeight.Size = new System.Drawing.Size(18, 14);
			this.labErrorWeight.TabIndex = 15;
			this.labErrorWeight.Text = "0.0";
			// 
			// label27
			// 
			this.label27.Enabled = false;
			this.label27.Location = new System.Drawing.Point(17, 53);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(76, 14);
			this.label27.TabIndex = 12;
			this.label27.Text = "称重异常重量:";
			// 
			// labAbnormalWeight
			// 
			this.labAbnormalWeight.Appearance.ForeColor = System.Drawing.Color.Red;
			this.labAbnormalWeight.Enabled = false;
			this.labAbnormalWeight.Location = new System.Drawing.Point(99, 53);
			this.labAbnormalWeight.Name = "labAbnormalWeight";
			this.labAbnormalWeight.Size = new System.Drawing.Size(18, 14);
			this.labAbnormalWeight.TabIndex = 13;
			this.labAbnormalWeight.Text = "0.0";
			// 
			// chIsMaterialWarehouse
			// 
			this.chIsMaterialWarehouse.Enabled = false;
			this.chIsMaterialWarehouse.Location = new System.Drawing.Point(15, 31);
			this.chIsMaterialWarehouse.Name = "chIsMaterialWarehouse";
			this.chIsMaterialWarehouse.Properties.Caption = "称重时包材出库";
			this.chIsMaterialWarehouse.Size = new System.Drawing.Size(117, 19);
			this.chIsMaterialWarehouse.TabIndex = 16;
			// 
			// labErrorWeight2
			// 
			this.labErrorWeight2.Enabled = false;
			this.labErrorWeight2.Location = new System.Drawing.Point(17, 71);
			this.labErrorWeight2.Name = "labErrorWeight2";
			this.labErrorWeight2.Size = new System.Drawing.Size(64, 14);
			this.labErrorWeight2.TabIndex = 17;
			this.labErrorWeight2.Text = "误差上限值:";
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.ForeColor = System.Drawing.Color.Red;
			this.labelControl2.Enabled = false;
			this.labelControl2.Location = new System.Drawing.Point(85, 71);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(18, 14);
			this.labelControl2.TabIndex = 18;
			this.labelControl2.Text = "0.0";
			// 
			// ckbIsWeightFaHuo
			// 
			this.ckbIsWeightFaHuo.Enabled = false;
			this.ckbIsWeightFaHuo.Location = new System.Drawing.Point(15, 50);
			this.ckbIsWeightFaHuo.Name = "ckbIsWeightFaHuo";
			this.ckbIsWeightFaHuo.Properties.Caption = "称重后自动发货";
			this.ckbIsWeightFaHuo.Size = new System.Drawing.Size(117, 19);
			this.ckbIsWeightFaHuo.TabIndex = 19;
			this.ckbIsWeightFaHuo.Visible = false;
			// 
			// label1
			// 
			this.label1.Enabled = false;
			this.label1.Location = new System.Drawing.Point(17, 107);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 14);
			this.label1.TabIndex = 20;
			this.label1.Text = "误差模式：";
			// 
			// labelMoShi
			// 
			this.labelMoShi.Enabled = false;
			this.labelMoShi.Location = new System.Drawing.Point(75, 107);
			this.labelMoShi.Name = "labelMoShi";
			this.labelMoShi.Size = new System.Drawing.Size(36, 14);
			this.labelMoShi.TabIndex = 21;
			this.labelMoShi.Text = "固定值";
			// 
			// labelControl1
			// 
			this.labelControl1.Enabled = false;
			this.labelControl1.Location = new System.Drawing.Point(17, 124);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(84, 14);
			this.labelControl1.TabIndex = 22;
			this.labelControl1.Text = "误差百分比值：";
			// 
			// labelPercent
			// 
			this.labelPercent.Enabled = false;
			this.labelPercent.Location = new System.Drawing.Point(99, 124);
			this.labelPercent.Name = "labelPercent";
			this.labelPercent.Size = new System.Drawing.Size(26, 14);
			this.labelPercent.TabIndex = 24;
			this.labelPercent.Text = "10%";
			// 
			// SeeOrderWeightParameter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(167, 195);
			this.Controls.Add(this.labelPercent);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.labelMoShi);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ckbIsWeightFaHuo);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labErrorWeight2);
			this.Controls.Add(this.chIsMaterialWarehouse);
			this.Controls.Add(this.label26);
			this.Controls.Add(this.labErrorWeight);
			this.Controls.Add(this.label27);
			this.Controls.Add(this.labAbnormalWeight);
			this.Controls.Add(this.IsYanHuo_chk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SeeOrderWeightParameter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "称重参数查看";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.SeeOrderWeightParameter_Load);
			((System.ComponentModel.ISupportInitialize)(this.IsYanHuo_chk.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chIsMaterialWarehouse.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ckbIsWeightFaHuo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private DevExpress.XtraEditors.CheckEdit IsYanHuo_chk;
		private DevExpress.XtraEditors.LabelControl label26;
		private DevExpress.XtraEditors.LabelControl labErrorWeight;
		private DevExpress.XtraEditors.LabelControl label27;
		private DevExpress.XtraEditors.LabelControl labAbnormalWeight;
		private DevExpress.XtraEditors.CheckEdit chIsMaterialWarehouse;
		private DevExpress.XtraEditors.LabelControl labErrorWeight2;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private CheckEdit ckbIsWeightFaHuo;
		private LabelControl label1;
		private LabelControl labelMoShi;
		private LabelControl labelControl1;
		private LabelControl labelPercent;
	}
}
