/*
 * Shows weighing settings read-only. The caller assigns the properties before the form is shown,
 * and the Load handler copies the stored values into the disabled check boxes and labels.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace PelnoTix.View {
	public partial class SeeOrderWeightParameter : Form {
		public SeeOrderWeightParameter() {
			InitializeComponent();
		}
		
		/// <summary>
		/// Most settings have private getters, so callers can only push values in and never read
		/// them back from the form.
		/// </summary>
		private bool isInspection = false;
		public bool IsInspection {
			private get { return isInspection; }
			set { isInspection = value; }
		}
		
		private bool isMaterialWarehouse = false;
		public bool IsMaterialWarehouse {
			private get { return isMaterialWarehouse; }
			set { isMaterialWarehouse = value; }
		}
		
		private bool _isWeightFaHuo = false;
		/// <summary>是否自动发货</summary>
		public bool IsWeightFaHuo {
			set { _isWeightFaHuo = value; }
		}
		
		/// <summary>
		/// Despite its name, this value fills the label beside the abnormal-weight caption, not
		/// either error limit.
		/// </summary>
		private string leastWeight = "";
		public string LeastWeight {
			private get { return leastWeight; }
			set { leastWeight = value; }
		}
		
		/// <summary>
		/// Fills the lower error limit label. BnormalWeight2 fills the upper limit label.
		/// </summary>
		private string bnormalWeight = "";
		public string BnormalWeight {
			private get { return bnormalWeight; }
			set { bnormalWeight = value; }
		}
		
		private string bnormalWeight2 = "";
		public string BnormalWeight2 {
			private get { return bnormalWeight2; }
			set { bnormalWeight2 = value; }
		}

		private string bnormalPattern = "";
		/// <summary>误差模式</summary>
		public string BnormalPattern {
			get { return bnormalPattern; }
			set { bnormalPattern = value; }
		}
		private string bnormalPercent = "";
		/// <summary>误差百分比</summary>
		public string BnormalPercent {
			get { return bnormalPercent; }
			set { bnormalPercent = value; }
		}
		
		/// <summary>
		/// Runs only when the form first loads, so values set after Show are not displayed. Empty
		/// strings show as blank labels.
		/// </summary>
		void SeeOrderWeightParameter_Load(object sender, EventArgs e) {
			if (isInspection) {
				this.IsYanHuo_chk.Checked = true;
			} else {
				this.IsYanHuo_chk.Checked = false;
			}
			
			if (isMaterialWarehouse) {
				this.chIsMaterialWarehouse.Checked = true;
			} else {
				this.chIsMaterialWarehouse.Checked = false;
			}
			
			if (_isWeightFaHuo) {
				this.ckbIsWeightFaHuo.Checked = true;
			} else {
				this.ckbIsWeightFaHuo.Checked = false;
			}
			
			this.labAbnormalWeight.Text = leastWeight;
			this.labErrorWeight.Text = bnormalWeight;
			this.labelControl2.Text = bnormalWeight2;
			this.labelMoShi.Text = bnormalPattern;
			// A percent sign is appended, so "10" shows as "10 %" and an empty value shows only "
			// %".
			this.labelPercent.Text = bnormalPercent + " %";
		}
	}
}
