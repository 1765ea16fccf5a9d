/*
 * Reprints receipts for past orders. A search fills the order grid through a paged grid wrapper.
 * Clicking an order row loads that order's result into ds2 and shows its table 1 in the detail
 * grid. Print then merges tables 2 and 1 into one table and prints it through a report built from
 * a local template, so an order row must be clicked before printing.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;
using TALVENO.Helper;
using PelnoTix.Controls;
using PelnoTix.Helper;
using PelnoTix.Server.BLL;
using wfp.classlibrary;
using wfp.Server;

namespace PelnoTix.View
{
    public partial class PrintOrder : Form
    {
        /// <summary>
        /// Holds the last clicked order's query result. It starts with no tables, so Print returns
        /// without printing until a row click has loaded three tables.
        /// </summary>
        private DataSet ds2 = new DataSet();
        public PrintOrder()
        {
            InitializeComponent();
            // The default search window runs from 15 days ago to one month ahead.
            dateFrom.Value = DateTime.Now.AddDays(-15);
            dateTo.Value = DateTime.Now.AddMonths(1);
            ZendazoPublic.SetFormICO(this);
        }
        #region Methods
        private void btnSearch_Click(object sender, EventArgs e)
        {
            OverrideGridControl grid = new OverrideGridControl(this.gcT0404);
            WFPUSER_T0404ServerBLL ss = new WFPUSER_T0404ServerBLL();
            grid.KeyWord =this.txtAc0018.Text.Trim();
            grid.FromTime = this.dateFrom.Value.ToString();
            grid.ToTime = this.dateTo.Value.ToString();
            int pageSize;
            // The other criteria are already set on the wrapper, but a non-integer page size
            // returns before PrepareData, so the order grid keeps its previous rows.
            if (!int.TryParse(this.txtPageSize.Text.Trim(), out pageSize))
            {
                MessageBox.Show("请输入正确的每页条数。", "提示");
                return;
            }
            grid.PageSize = pageSize;
            // The wrapper calls this method to fetch orders using the keyword, time range and page
            // size set above.
            grid.DelegateSelectOrders = ss.SelectPrintOrdersWT_USR_T0906_01;
            grid.PrepareData();
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            Print();
        }
        private void Print()
        {
            XtraReport xtr = new XtraReport();
            // The template is looked up in a folder under the application's startup directory; if
            // it is missing, a message is shown and nothing is printed.
            string strPath = Application.StartupPath + "\\打印模板\\pos.repx";
            if (File.Exists(strPath))
            {
                //打印模版存在                
                xtr.LoadLayout(strPath);
                DataSet dsResult = null;
                // Any result that does not have exactly three tables returns without printing.
                if (ds2 != null && ds2.Tables.Count == 3)
                {
                    DataTable dtResult = CommHelper.SetValuesPrintDetails(ds2.Tables[2],ds2.Tables[1]);
                    dsResult = new DataSet();
                    dsResult.Tables.Add(dtResult);
                    xtr.DataMember = dtResult.TableName;
                    xtr.DataSource = dsResult;
                }
                else
                {
                    return;
                }
                xtr.DataSource = dsResult;
                xtr.ShowPrintStatusDialog = false;
                xtr.Print();
            }
            else
            {
                MessageBox.Show("本地小票模版文件不存在，请下载模版后重新操作！", "提示");
            }
        }
        private void gvT0404_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // A RowCount of zero means the order grid holds no rows, so there is no order to load.
            if (gvT0404.RowCount != 0)
            {
                string AC0003 = gvT0404.GetFocusedRowCellValue("订单编号").ToString();
                string strResult = "";
                ds2 = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T0906_24", 1, "[##]'订单编码','" + AC0003 + "'", WFPConfig.Login_Usr, out strResult);
                // A non-empty strResult is treated as a failed query: ds2 has still been replaced,
                // but the detail grid keeps its old rows.
                if (string.IsNullOrEmpty(strResult))
                {
                    if (ds2.Tables.Count == 3)
                    {
                        this.gcT0408.DataSource = ds2.Tables[1];
                    }
                }
            }
            else
            {
                MessageBox.Show("请选择一条订单。");
                return;
            }
        }
        #endregion
        private void txtAc0018_KeyPress(object sender, KeyPressEventArgs e)
        {
           //回车触发查询事件
            if (e.KeyChar ==Convert.ToChar(13))
            {                
                this.txtAc0018.SelectAll();
                this.btnSearch_Click(sender, e);
                e.Handled = true;//表明该方法 已经处理过了    
            }

        }
        private void gvT0404_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    // RowHandle is zero-based, so handle 0 shows "1"; negative handles keep their
                    // default indicator text.
                    string sNo = (e.RowHandle + 1).ToString();
                    e.Info.DisplayText = sNo.Trim();
                }
            }
        }

        private void gvT0408_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Numbers the detail grid's rows the same way as the order grid, starting from 1.
            e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    string sNo = (e.RowHandle + 1).ToString();
                    e.Info.DisplayText = sNo.Trim();
                }
            }
        }

    }
}
