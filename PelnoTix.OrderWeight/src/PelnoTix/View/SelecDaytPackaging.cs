/*
 * Lists used packaging material and turns it into an outbound stock order. The caller sets
 * PackagingInfoData and UserName before showing the form. Load binds the table, or closes the form
 * when it is empty. The button submits the table, and on confirmation clears the shared packaging
 * table and its XML file.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using PelnoTix.Server.BLL;

namespace PelnoTix.View {
	public partial class SelecDaytPackaging : Form {
		public SelecDaytPackaging() {
			InitializeComponent();
		}
		
		DataTable packagingInfoData = null;
		public DataTable PackagingInfoData {
			private get { return packagingInfoData; }
			set { packagingInfoData = value; }
		}
		
		string userName = null;
		public string UserName {
			private get { return userName; }
			set { userName = value; }
		}
		
		void SelecDaytPackaging_Load(object sender, EventArgs e) {
			if (packagingInfoData != null && packagingInfoData.Rows.Count > 0) {
				this.gcSelecDaytPackaging.DataSource = packagingInfoData;
			} else {
				MessageBox.Show("没有要出库的包材.");
				Close();
			}
		}
		
		void simpleButton1_Click(object sender, EventArgs e) {
			try {
				if (packagingInfoData != null && packagingInfoData.Rows.Count > 0) {
					WFPUSER_T0426ServerBLL pBLL = new WFPUSER_T0426ServerBLL();
					DataSet ds = pBLL.AddDeliveryOrderInfo(packagingInfoData, userName);
					if (pBLL.Err != null && !(pBLL.Err.Trim().Equals(""))) {
						MessageBox.Show("生成确认出库单失败！错误信息：" + pBLL.Err);
						return;
					}
					if (ds != null && ds.Tables.Count > 0) {
						// Success needs tables 1 and 3 to hold exactly one row each. Any other
						// result leaves the form open with no message.
						if (ds.Tables[1].Rows.Count == 1 && ds.Tables[3].Rows.Count == 1) {
							// The first cell of table 3 is the status text, and only text
							// containing 确认成功 counts as confirmed.
							string str = (ds.Tables[3].Rows[0][0] == null) ? "" : ds.Tables[3].Rows[0][0].ToString();
							Regex regex = new Regex("确认成功", RegexOptions.IgnoreCase | RegexOptions.Multiline);
							if(!regex.IsMatch(str)){
								MessageBox.Show(((ds.Tables[1].Rows[0][0] == null) ? "" : ds.Tables[1].Rows[0][0].ToString()) + " " + str);
								return;
							}else{
								packagingInfoData = null;
								OrderWeightMainForm.PackagingSystem.mytb1.Clear();
								//清理虚拟数据为空
								XmlDocument doc = new XmlDocument();
								doc.XmlResolver = null;
								// The file must exist for Load to succeed. Its content is then
								// replaced by a single empty Table1 row with the grid's columns.
								doc.Load("UserPackagingData.xml");
								doc.InnerXml = "<?xml version='1.0' standalone='yes'?><NewDataSet><Table1><产品明细编号></产品明细编号><仓库></仓库><包材条形码></包材条形码><包材名称></包材名称><数量></数量><进货价></进货价><销售价></销售价>"
									+ "</Table1></NewDataSet>";
								doc.Save("UserPackagingData.xml");
								
								// The main form's table now refers to the cleared shared table.
								OrderWeightMainForm.PackagingInfoDt = OrderWeightMainForm.PackagingSystem.mytb1;
								MessageBox.Show(str);
								Close();
							}
						}
					}
				} else {
					MessageBox.Show("没有要出库的包材.");
					Close();
				}

			} catch (Exception) {
				throw;
			}
		}
	}
}
