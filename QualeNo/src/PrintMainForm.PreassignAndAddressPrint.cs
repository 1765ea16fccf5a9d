/*
 * Validates the orders ticked in the order grid, runs the waybill pre-assignment dialog and writes
 * the returned waybill data back into the matching grid rows. It also builds two address reports,
 * a summary and a detail version, each as a master-detail DataSet: a header table of distinct
 * buyer addresses related to the rows taken from an address grid. Each report is loaded from a
 * .repx template and shown in preview. The printer is looked up from the XML settings in strXml. A
 * small panel can also be moved by pressing on it and releasing the mouse elsewhere.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using System.Web;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;
using NPOI.HSSF.UserModel;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using MeldeNix.MyControl;
using MeldeNix;
using TelraVo.UI;
using MeldeNix.ZendazoModel;
using MeldeNix.Model;
namespace QualeNo
{
    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 预分配面单号呼叫
        /// </summary>
        void btnTempOrderId_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //获取当前选择的状态
            string meg = string.Empty;
            // SelectCheckOrderData reports problems through meg, and a non-empty message aborts
            // before the returned table is looked at.
            DataTable seldt = SelectCheckOrderData(ref meg);
            if (!string.IsNullOrEmpty(meg))
            {
                MessageBox.Show(meg, "提示");
                return;
            }
            //判断是否有选择不预分配单号的记录
            if (seldt == null || seldt.Rows.Count <= 0)
            {
                MessageBox.Show("您尚未选预分配单数据！", "提示");
                return;
            }
            LoadParameter();
            string strSel = string.Empty;
            string errMsg = string.Empty;
            int errRow = 0;
            Mygridview = grdwList;
            // Committing the in-place editor and the current row first makes a checkbox ticked
            // just before the click count as selected in the loop below.
            grdOrderList.FocusedView.CloseEditor();
            grdOrderList.FocusedView.UpdateCurrentRow();
            // Every grid row is visited but only ticked ones are checked, and the loop stops at
            // the first rule a ticked row breaks. That row is selected and its single message is
            // shown, so each click reports at most one offending order.
            for (int iRow = 0; iRow < Mygridview.RowCount; iRow++)
            {
                strSel = Mygridview.GetRowCellValue(iRow, "选择").ToString();
                if (strSel == "True")
                {
                    // The required processing state depends on the financial review parameter:
                    // "已财务审核" when it is on, "已确认" otherwise.
                    if (UCQuery.IsMoneyApproved)
                    {
                        if (grdwList.GetRowCellValue(iRow, "处理状态").ToString() != "已财务审核")
                        {
                            errMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(iRow, "订单编号").ToString() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                            errRow = iRow;
                            grdwList.SelectRow(errRow);
                            break;
                        }
                    }
                    else
                    {
                        if (grdwList.GetRowCellValue(iRow, "处理状态").ToString() != "已确认")
                        {
                            errMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(iRow, "订单编号").ToString() + "]的订单状态必须为[已确认]状态！";
                            errRow = iRow;
                            grdwList.SelectRow(errRow);
                            break;
                        }
                    }
                    // The row passes if any one of these holds: one of the three payment states,
                    // or a cash-on-delivery flag of "True" or "货到付款". For example, payment state
                    // "未付款" with flag "False" fails.
                    if (grdwList.GetRowCellValue(iRow, "付款状态").ToString() != "已付款" &&
                        grdwList.GetRowCellValue(iRow, "付款状态").ToString() != "待退款部分退款" &&
                        grdwList.GetRowCellValue(iRow, "付款状态").ToString() != "待退款全部退款" &&
                        grdwList.GetRowCellValue(iRow, "是否货到付款").ToString() != "True" &&
                         grdwList.GetRowCellValue(iRow, "是否货到付款").ToString() != "货到付款")
                    {
                        errMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(iRow, "订单编号").ToString() + "]的订单付款状态必须为[已付款]、[货到付款]、[待退款部分退款]、[待退款全部退款]状态或[货到付款]订单!";
                        errRow = iRow;
                        grdwList.SelectRow(errRow);
                        break;
                    }
                    if (grdwList.GetRowCellValue(iRow, "是否挂起").ToString() == "True")
                    {
                        errMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(iRow, "订单编号").ToString() + "]的订单挂起状态必须为[非挂起]状态!";
                        errRow = iRow;
                        grdwList.SelectRow(errRow);
                        break;
                    }
                    // An already printed order passes only when repeated printing is allowed.
                    if (grdwList.GetRowCellValue(iRow, "已打印").ToString() == "True" && !UCQuery.GetRepeatedlyPrint())
                    {
                        errMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(iRow, "订单编号").ToString() + "]的订单打印状态必须为[未打印]状态! 或开启【允许订单多次打印】参数。";
                        errRow = iRow;
                        grdwList.SelectRow(errRow);
                        break;
                    }
                    if (grdwList.GetRowCellValue(iRow, "发货状态").ToString() != "未发货")
                    {
                        errMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(iRow, "订单编号").ToString() + "]的订单发货状态必须为[未发货]状态!";
                        errRow = iRow;
                        grdwList.SelectRow(errRow);
                        break;
                    }
                }
            }
            //检查订单状态
            if (!string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg, "提示");
                return;
            }
            else
            {
                // The dialog receives the table from SelectCheckOrderData, not the grid rows, and
                // is shown only when IsNeedUpdate is false. Its results come back through the
                // static PreassignedNumResult.ResultTable rather than through the form.
                TelraVo.UI.PreassignedNumForm trans_info = new TelraVo.UI.PreassignedNumForm(seldt);
                if (!trans_info.IsNeedUpdate)
                {
                    trans_info.ShowDialog();
                    if (trans_info.IsClosed)
                    {
                        if (MeldeNix.PreassignedNumResult.ResultTable != null && MeldeNix.PreassignedNumResult.ResultTable.Rows.Count > 0)
                        {
                            // isUpdate is true only while the grid cells are being written, and it
                            // is cleared again after the write-back.
                            isUpdate = true;
                            DataTable grdOrderListTable = (DataTable)grdOrderList.DataSource;
                            string[] columnNames = new string[grdOrderListTable.Columns.Count];


                            int n11 = 0;
                            foreach (DataColumn c in grdOrderListTable.Columns)
                            {
                                columnNames[n11] = c.ColumnName;
                                n11++;
                            }
                            // columnNames lists every column of the grid's bound table. Only the
                            // row count of the table built from it is used below, as the bound of
                            // the outer loop.
                            DataTable ExpressDistinctTable = GetDistinctPrimaryKeyColumnTable(grdOrderListTable, columnNames);
                            grdwList.SortInfo.Clear();
                            // Sorting on order number, a column the loop never writes, keeps each
                            // row handle on the same row while cells are set.
                            grdwList.Columns["订单编号"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                            for (int n1 = 0; n1 < ExpressDistinctTable.Rows.Count; n1++)
                            {
                                // Each outer pass scans from row n1 to the end, so a row gets the
                                // same values again on every pass that reaches it.
                                for (int iRow = n1; iRow < grdwList.RowCount; iRow++)
                                {
                                    //分配快递单

                                    string kddh1 = grdwList.GetRowCellValue(iRow, "订单编号").ToString();
                                    string kddh2 = grdwList.GetRowCellValue(iRow, "快递公司名称").ToString();
                                    // The first result row with the same order number wins: the
                                    // grid row is re-ticked, its waybill number is copied, and the
                                    // loop moves on. Grid rows with no match are left as they
                                    // were.
                                    foreach (DataRow drkddh in MeldeNix.PreassignedNumResult.ResultTable.Rows)
                                    {
                                        if (kddh1.Equals(drkddh["订单编号"].ToString()))
                                        {
                                            grdwList.SetRowCellValue(iRow, "选择", "True");
                                            grdwList.SetRowCellValue(iRow, "快递单号", drkddh["快递单号"].ToString());
                                            // Each optional field is copied only when the result
                                            // table has that column, because indexing a DataRow by
                                            // a missing column name throws.
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("原寄地代码"))
                                                grdwList.SetRowCellValue(iRow, "原寄地代码", drkddh["原寄地代码"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("目的地代码"))
                                                grdwList.SetRowCellValue(iRow, "目的地代码", drkddh["目的地代码"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("走货方式"))
                                                grdwList.SetRowCellValue(iRow, "走货方式", drkddh["走货方式"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("二维码信息"))
                                                grdwList.SetRowCellValue(iRow, "二维码信息", drkddh["二维码信息"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("始发网点"))
                                                grdwList.SetRowCellValue(iRow, "始发网点", drkddh["始发网点"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("韵达条形码"))
                                                grdwList.SetRowCellValue(iRow, "韵达条形码", drkddh["韵达条形码"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("邮包类型"))
                                                grdwList.SetRowCellValue(iRow, "邮包类型", drkddh["邮包类型"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("集包地"))
                                                grdwList.SetRowCellValue(iRow, "集包地", drkddh["集包地"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("收件地代码"))
                                                grdwList.SetRowCellValue(iRow, "收件地代码", drkddh["收件地代码"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("收件地"))
                                                grdwList.SetRowCellValue(iRow, "收件地", drkddh["收件地"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("代签人"))
                                                grdwList.SetRowCellValue(iRow, "代签人", drkddh["代签人"].ToString());
                                            // This field is skipped for carriers whose name
                                            // contains "汇通", even when the result carries it.
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("韵达运单编号")&&!kddh2.Contains("汇通"))
                                                grdwList.SetRowCellValue(iRow, "韵达运单编号", drkddh["韵达运单编号"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("大头笔"))
                                                grdwList.SetRowCellValue(iRow, "大头笔", drkddh["大头笔"].ToString());
                                            if (MeldeNix.PreassignedNumResult.ResultTable.Columns.Contains("发件地"))
                                                grdwList.SetRowCellValue(iRow, "发件地", drkddh["发件地"].ToString());
                                            break;
                                        }
                                    }
                                }
                            }
                            // After writing, the grid is sorted by "序列" when the bound table has
                            // that column, otherwise by the newly filled waybill number.
                            grdwList.SortInfo.Clear();
                            if (grdOrderListTable.Columns.Contains("序列"))
                            {
                                grdwList.Columns["序列"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                            }
                            else
                            {
                                grdwList.Columns["快递单号"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                            }

                        }
                        // isUpdateNumber is set whenever the dialog reports it was closed, even if
                        // no result rows came back.
                        isUpdate = false;
                        isUpdateNumber = true;
                    }
                }
                return;

            }
        }
        private void UCQuery_Load(object sender, EventArgs e)
        {
        }
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            // The press point inside the panel is stored negated so it can later be added to a
            // screen position. For example, pressing at (10, 5) stores (-10, -5).
            mouse_offset = new Point(-e.X, -e.Y);
        }

        private void panel2_MouseUp(object sender, MouseEventArgs e)
        {
            // The panel moves only on release, with no tracking during the drag.
            if (e.Button == MouseButtons.Left)
            {
                // Continuing the example, releasing at screen (400, 300) gives a panel top-left of
                // (390, 295) in screen coordinates, which is then converted to the parent's client
                // coordinates.
                Point mouse_pos = Control.MousePosition;
                mouse_pos.Offset(mouse_offset.X, mouse_offset.Y);
                ((Control)sender).Location = ((Control)sender).Parent.PointToClient(mouse_pos);
            }
        }

        //地址汇总单
        private void button1_Click(object sender, EventArgs e)
        {

            try
            {
                DataSet ds_address = new DataSet();
                DataSet dsS = new DataSet();
                DataSet dsR = new DataSet();

                XMLOperating x = new XMLOperating();
                string usedStyleName;
                string prtName;

                // With nothing selected in the summary grid there is nothing to print.
                if (this.addressView.SelectedRowsCount == 0)
                {
                    MyHelper.ShowMessage("提示", "没有可打印的数据", "提示"); return;
                }
                DataTable dt2 = MyHelper.GetDgvToTable(this.addressView, true);
                // Rows whose buyer address is empty or whitespace only are deleted from the detail
                // table.
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(dt2.Rows[i]["买家地址"].ToString().Trim()))
                        dt2.Rows[i].Delete();
                }
                DataTable dtable = new DataTable();
                // The header table holds each non-empty buyer address once and becomes the master
                // side of the report.
                dtable = GetColumn(dt2);
                ds_address.DataSetName = "订单报表字段";
                ds_address.Tables.Add(dtable);
                ds_address.Tables.Add(dt2);
                ds_address.Tables[0].TableName = "表头信息";
                ds_address.Tables[1].TableName = "地址汇总单";
                // Adding the relation creates constraints by default, so the parent address column
                // must be unique, which GetColumn ensures. A layout bound to "表头信息" can then reach
                // each address's rows through this relation.
                ds_address.Relations.Add("地址汇总单", ds_address.Tables[0].Columns["买家地址"], ds_address.Tables[1].Columns["买家地址"]);
                // The template name comes from SelectTemplateCode on the default template set. A
                // missing .repx file in the config path stops the report.
                usedStyleName = SelectTemplateCode("地址汇总单", VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);
                string fileName = Config.GetConfigPath() + usedStyleName + ".repx";
                if (!File.Exists(fileName))
                {
                    MyHelper.ShowMessage("提示", "地址汇总单没有下载打印模板，请在模板设置中下载后再操作。", "提示"); return;
                }
                // The printer setting is keyed by the template name joined to itself. For example,
                // a template "A" is looked up as "A_A", with an empty string as the default.
                usedStyleName = usedStyleName + "_" + usedStyleName;

                prtName = x.G_GetXml(this.strXml, "打印模板打印机设置", usedStyleName, "");
                // A printer is required only when the preview checkbox is unchecked.
                if (!barChkPrintPre.Checked)
                {

                    if (prtName.Trim().Equals(""))
                    {
                        MyHelper.ShowMessage("提示", "地址汇总单没有选择默认的打印机，请在模板设置中设置后再操作。", "提示");
                        return;
                    }
                }
                // reportssss starts empty and receives the generated pages one by one; it is the
                // report that gets previewed.
                XtraReport reportssss = new XtraReport();

                XtraReport xtrareport = new XtraReport();

                xtrareport.LoadLayout(fileName);
                xtrareport.PrinterName = prtName;
                xtrareport.DataMember = "表头信息";



                xtrareport.DataSource = ds_address;
                // CreateDocument builds the pages, which must exist before Pages is read below.
                xtrareport.CreateDocument();


                for (int count = 0; count < xtrareport.Pages.Count; count++)
                {
                    // The load panel shows progress as current/total. With 3 pages it reads 1/3,
                    // 2/3 and then 3/3.
                    MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "预览生成中，请稍候：" + (count + 1).ToString() + "/" + xtrareport.Pages.Count.ToString());
                    reportssss.Pages.Add(xtrareport.Pages[count]);
                }
                MyHelper.ShowOrHideLoadPanelStatus(false, this);
                // The load panel is hidden before the preview opens.
                reportssss.ShowPreview();



            }
            catch (Exception exc)
            {
                // Any exception from building, loading or previewing ends here as an error box
                // with its message.
                MessageBox.Show("执行打印地址汇总单方法异常：" + exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        //地址汇总明细单

        private void button2_Click(object sender, EventArgs e)
        {

            try
            {
                DataSet ds_address = new DataSet();
                DataSet dsS = new DataSet();
                DataSet dsR = new DataSet();

                XMLOperating x = new XMLOperating();
                string usedStyleName;
                string prtName;

                // This mirrors the summary report but reads from addressView2.
                if (this.addressView2.SelectedRowsCount == 0)
                {
                    MyHelper.ShowMessage("提示", "没有可打印的数据", "提示"); return;
                }
                DataTable dt2 = MyHelper.GetDgvToTable(this.addressView2, true);
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(dt2.Rows[i]["买家地址"].ToString().Trim()))
                        dt2.Rows[i].Delete();
                }
                DataTable dtable = new DataTable();
                dtable = GetColumn(dt2);
                ds_address.DataSetName = "订单报表字段";
                // Here the detail table is added first and the header second. The DataMember is
                // still "表头信息", so the report resolves tables by name rather than by position.
                ds_address.Tables.Add(dt2);
                ds_address.Tables.Add(dtable);
                ds_address.Tables[0].TableName = "地址汇总明细单";
                ds_address.Tables[1].TableName = "表头信息";
                // The relation again links header addresses to detail addresses, here under the
                // detail report's name.
                ds_address.Relations.Add("地址汇总明细单", ds_address.Tables[1].Columns["买家地址"], ds_address.Tables[0].Columns["买家地址"]);
                usedStyleName = SelectTemplateCode("地址汇总明细单", VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);
                string fileName = Config.GetConfigPath() + usedStyleName + ".repx";
                if (!File.Exists(fileName))
                {
                    MyHelper.ShowMessage("提示", "地址汇总单没有下载打印模板，请在模板设置中下载后再操作。", "提示"); return;
                }
                // The same doubled-name key rule used for the summary report applies here.
                usedStyleName = usedStyleName + "_" + usedStyleName;

                prtName = x.G_GetXml(this.strXml, "打印模板打印机设置", usedStyleName, "");
                // As with the summary, a printer is required only when the preview checkbox is
                // unchecked.
                if (!barChkPrintPre.Checked)
                {

                    if (prtName.Trim().Equals(""))
                    {
                        MyHelper.ShowMessage("提示", "地址汇总明细单没有选择默认的打印机，请在模板设置中设置后再操作。", "提示");
                        return;
                    }
                }
                XtraReport reportssss = new XtraReport();

                XtraReport xtrareport = new XtraReport();

                xtrareport.LoadLayout(fileName);
                xtrareport.PrinterName = prtName;
                xtrareport.DataMember = "表头信息";



                xtrareport.DataSource = ds_address;
                xtrareport.CreateDocument();


                // The pages are copied into reportssss with the same progress display as the
                // summary report.
                for (int count = 0; count < xtrareport.Pages.Count; count++)
                {
                    MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "预览生成中，请稍候：" + (count + 1).ToString() + "/" + xtrareport.Pages.Count.ToString());
                    reportssss.Pages.Add(xtrareport.Pages[count]);
                }
                MyHelper.ShowOrHideLoadPanelStatus(false, this);
                reportssss.ShowPreview();



            }
            catch (Exception exc)
            {
                // Errors are reported with the detail report's own message.
                MessageBox.Show("执行打印地址汇总明细单方法异常：" + exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }
        /// <summary>
        /// Builds the master table for both address reports: a single "买家地址" column holding
        /// distinct, non-empty addresses taken from dtable.
        /// </summary>
        private static DataTable GetColumn(DataTable dtable)
        {
            #region 地址汇总
            DataTable dt2 = new DataTable();
            dt2.Columns.Add("买家地址");

            foreach (DataRow dr in dtable.Rows)
            {
                // Only null or empty values are skipped here; this check does not trim.
                if (!string.IsNullOrEmpty(dr["买家地址"].ToString()))
                    dt2.Rows.Add(dr["买家地址"].ToString());
            }
            DataView dv1 = new DataView(dt2);
            // ToTable with distinct set to true collapses duplicates. For example, addresses A, B,
            // A and "" give a table containing only A and B.
            return dv1.ToTable(true, new string[] { "买家地址" });
            #endregion
        }
    }
}
