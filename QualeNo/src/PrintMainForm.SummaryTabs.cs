/*
 * Checks ticked orders before delivery notes print, fills the order form's side tabs when they are
 * selected, and prints the summary and secondary-sorting sheets through report templates. Most
 * work reads grdwList, whose "选择" column marks ticked rows. The tab handler queues a loader on the
 * thread pool. Each loader sees InvokeRequired, posts itself back to the UI thread with
 * BeginInvoke, and only then touches grids and labels. Template checks rely on the LoadOk and
 * LoadError flags: if the list is not ready, timer2 polls until it is and then resumes printing.
 * Row handles SelectRowsNum and RowFor, UCQuery and strXml are shared with the rest of the form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using QualeNo.Server;
using QualeNo.Server.Core;
using QualeNo.Server.BLL;
using TALVENO.Model;
using QualeNo.Logic;
using System.Xml;
using TALVENO.Helper;
using DevExpress.XtraEditors;
using TALVENO.Forms;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid.Columns;
using System.IO;
using System.Threading;
using MeldeNix;

namespace QualeNo
{
    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Validates the ticked rows of grdwList before delivery notes print. Returns "" when every
        /// ticked row passes, otherwise a message naming the first failing order, and intRow holds
        /// that row. Passing rows are appended to dtRef; on a failure, rows before it stay
        /// appended. Exceptions are shown in a box, and their message is returned so the caller
        /// does not print.
        /// </summary>
        private string CheckSelectOrderValid_fh(ref DataTable dtRef, ref int intRow, ref string id, ref DataTable SelectDataTableList)
        {
            DataSet dt = new DataSet();
            XMLOperating op = new XMLOperating();
            string strMsg = "";

            // Commits any open cell edit, so a checkbox clicked just before printing is counted in
            // "选择" when the rows are read below.
            grdOrderList.FocusedView.CloseEditor();
            grdOrderList.FocusedView.UpdateCurrentRow();
            // The list is rebuilt only when the caller passed a non-null table; a null argument
            // stays null.
            if (SelectDataTableList != null)
            {
                SelectDataTableList = MyHelper.GetDgvToTableSelectAll(grdwList);
            }
            //操作前，重新加载一下参数。
            LoadParameter();
            try
            {
                // When the template list is not ready, this shows a loading panel and starts
                // timer2. Its tick calls PrintInvoice once loading succeeds, so printing resumes
                // without another click. The non-empty return stops the current attempt.
                if (LoadOk == false || LoadError == true)
                {
                    MyHelper.ShowOrHideLoadPanel(true, this, "正在加载快递打印模板列表...", Left, Top, Width, Height, Text);
                    timer2.Enabled = true;
                    return "模板列表未加载";
                }

                string strDeliverTemplateName = barEditItem1.EditValue.ToString();

                // Maps the template name chosen in the toolbar to its id, using table index 2 of
                // the default template set.
                string deliverTemplateId = UCQuery.SelectIDByDeliveryTemplateName(strDeliverTemplateName, VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);
                if (deliverTemplateId.Trim().Equals(""))
                {
                    return "发货单 未设置对应的默认打印模板！请先设置模板后再打印!";
                }
                // The layout file must exist locally as config path plus id plus ".repx"; for id
                // "A1" that is "<config path>A1.repx".
                if (false == System.IO.File.Exists(Config.GetConfigPath() + deliverTemplateId + ".repx"))
                {
                    return "本地不存在发货单对应的 [" + deliverTemplateId + ".repx] 模板！请先下载模板到本地!";
                }
                // id is written only after both template checks pass, so an early return leaves
                // the caller's value as it was.
                id = deliverTemplateId;
                DataRow row;
                DataSet ds = new DataSet();
                QualeNo.Server.BLL.WFPCODE_TD0504ServerBLL bllUSR49 = new QualeNo.Server.BLL.WFPCODE_TD0504ServerBLL();
                // Parameter rows count only when exactly two tables come back. Each row of table 1
                // gives a 编码 key and a 值 value. A repeated key makes Dictionary.Add throw, and the
                // catch below returns that as the failure message.
                ds = bllUSR49.SelectParameters("WT_USR_T0934_49");
                if (ds != null && ds.Tables.Count == 2)
                {
                    Dictionary<string, string> listConfig = null;
                    listConfig = new Dictionary<string, string>();
                    foreach (DataRow item in ds.Tables[1].Rows)
                    {
                        listConfig.Add(item["编码"].ToString(), item["值"].ToString());

                    }
                    UCQuery.SetConfigValues(listConfig);
                }

                int i;
                // Walks row handles 0 to RowCount-1. The loop stops at the first failing ticked
                // row, so rows already passed remain in dtRef.
                for (i = 0; i < ((DevExpress.XtraGrid.Views.Base.BaseView)grdwList).RowCount; i++)
                {
                    // A row counts as ticked only when its "选择" cell reads exactly "True".
                    if (grdwList.GetRowCellValue(i, "选择").ToString() == "True")
                    {
                        // The finance-approval parameter picks the required status: "已财务审核" when
                        // it is on, otherwise "已确认".
                        if (UCQuery.IsMoneyApproved)
                        {
                            if (grdwList.GetRowCellValue(i, "处理状态").ToString() != "已财务审核")
                            {
                                strMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                                intRow = i;
                                grdwList.SelectRow(intRow);
                                break;
                            }
                        }
                        else
                        {
                            if (grdwList.GetRowCellValue(i, "处理状态").ToString() != "已确认")
                            {
                                strMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单状态必须为[已确认]状态！";
                                intRow = i;
                                grdwList.SelectRow(intRow);
                                break;
                            }
                        }

                        //已付款、货到付款、待退款（部分）、待退款（全部）
                        if (grdwList.GetRowCellValue(i, "付款状态").ToString() != "已付款" &&
                            grdwList.GetRowCellValue(i, "付款状态").ToString() != "待退款部分退款" &&
                            grdwList.GetRowCellValue(i, "付款状态").ToString() != "待退款全部退款" &&
                            grdwList.GetRowCellValue(i, "是否货到付款").ToString() != "True" &&
                            grdwList.GetRowCellValue(i, "是否货到付款").ToString() != "货到付款"
                            )
                        {
                            strMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单付款状态必须为[已付款]、[货到付款]、[待退款部分退款]、[待退款全部退款]状态或[货到付款]订单!";
                            intRow = i;
                            grdwList.SelectRow(intRow);
                            break;
                        }
                        // Rows flagged as suspended are rejected even when status and payment are
                        // acceptable.
                        if (grdwList.GetRowCellValue(i, "是否挂起").ToString() == "True")
                        {
                            strMsg = "选择的订单编号为[" + grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单挂起状态必须为[非挂起]状态!";
                            intRow = i;
                            grdwList.SelectRow(intRow);
                            break;
                        }
                        // Only columns that dtRef already has are filled, so the caller decides
                        // the schema. Note that dtRef's 快递公司 takes the grid's 快递公司编号 value, not
                        // the name.
                        row = dtRef.NewRow();
                        if (dtRef.Columns.Contains("objid")) row["objid"] = grdwList.GetRowCellValue(i, "objid").ToString();
                        if (dtRef.Columns.Contains("订单编号")) row["订单编号"] = grdwList.GetRowCellValue(i, "订单编号").ToString();
                        if (dtRef.Columns.Contains("快递公司")) row["快递公司"] = grdwList.GetRowCellValue(i, "快递公司编号").ToString();
                        if (dtRef.Columns.Contains("快递单号")) row["快递单号"] = grdwList.GetRowCellValue(i, "快递单号").ToString();
                        if (dtRef.Columns.Contains("快递公司名称")) row["快递公司名称"] = grdwList.GetRowCellValue(i, "快递公司名称").ToString();
                        dtRef.Rows.Add(row);
                    }
                }
                // A DataTable can belong to only one DataSet. If dtRef already belongs to one, Add
                // throws, and the catch turns that into the returned message.
                dt.Tables.Add(dtRef);


            }
            catch (Exception ex)
            {
                // Any exception, such as a missing grid column or a null cell, is shown and also
                // returned, so a non-empty result stops printing.
                MessageBox.Show("订单是否符合打印条件 异常:" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                strMsg = "订单是否符合打印条件 异常:" + ex.Message;
            }
            return strMsg;
        }

        /// <summary>
        /// Polls the template-loading state started by the print check. While LoadOk is false
        /// nothing happens. On success the timer stops, the panel hides and PrintInvoice runs. On
        /// failure loading restarts and the timer stays on, so later ticks check again.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {

            if (LoadOk)
            {
                if (!LoadError)
                {
                    timer2.Enabled = false;

                    MyHelper.ShowOrHideLoadPanel(false, this, "", Left, Top, Width, Height, Text);
                    PrintInvoice();
                }
                else
                {
                    SelectExpressList_Thernd();
                    MessageBox.Show("加载发货单打印模板列表 失败，正在尝试重新加载");
                }
            }

        }

        private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void barButtonItem14_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AllSelect();
        }

        /// <summary>
        /// The button caption holds the toggle state: "全选(&amp;A)" means this click selects all,
        /// and the caption then switches to the cancel text. The grid is rebound to a newly built
        /// table, so it is hidden and the button disabled while that happens. Column styles are
        /// reapplied after rebinding.
        /// </summary>
        private void AllSelect()
        {
            barBtnSelect1.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            grdOrderList.Visible = false;
            if (barBtnSelect1.Caption.Equals("全选(&A)"))
            {
                DataTable dt = MyHelper.GetDgvToTable(grdwList, true);
                grdOrderList.DataSource = dt;
                grdOrderList.Controls[0].Width = 300;
                CalculateGridViewColumnStyle();
                barBtnSelect1.Caption = "取消全选(&A)";
            }
            else
            {
                DataTable dt = MyHelper.GetDgvToTable(grdwList, false);
                grdOrderList.DataSource = dt;
                grdOrderList.Controls[0].Width = 300;
                CalculateGridViewColumnStyle();
                barBtnSelect1.Caption = "全选(&A)";
            }
            grdOrderList.Visible = true;
            this.Cursor = Cursors.Arrow;

            barBtnSelect1.Enabled = true;
        }

        /// <summary>
        /// The tab caption picks the action. The five data-heavy tabs run their loaders through the
        /// thread pool. 产品明细 and 内部便签 read the focused row, SelectRowsNum, on the spot. The second
        /// if-chain is separate from the first, but a caption matches at most one branch.
        /// </summary>
        private void xtraTabControl1_Selected(object sender, DevExpress.XtraTab.TabPageEventArgs e)
        {
            if (e.Page.Text.Equals("打印记录"))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(LoadPrintRecord), new object());
            }
            else if (e.Page.Text.Equals("汇总"))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(SummarySheet), new object());
            }
            else if (e.Page.Text.Equals("二次分拣"))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(SecondarySorting), new object());
            }
            else if (e.Page.Text.Equals("箱单打印"))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(LoadOrderBoxList), new object());
            }
            else if (e.Page.Text.Equals("地址汇总"))
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(addressSummary), new object());
            }
            if (e.Page.Text.Equals("产品明细"))
            {
                // A null cell value means there is no usable row at SelectRowsNum, so the detail
                // query is skipped.
                if (grdwList.GetRowCellValue(SelectRowsNum, "订单编号") != null)
                {
                    SelectOrderDetail(grdwList.GetRowCellValue(SelectRowsNum, "订单编号").ToString().Trim());
                }
            }
            else if (e.Page.Text.Equals("内部便签"))
            {

                if (grdwList.GetRowCellValue(SelectRowsNum, "买家ID") != null)
                {
                    txtBuyerId.Text = grdwList.GetRowCellValue(SelectRowsNum, "买家ID").ToString().Trim();
                }
                if (grdwList.GetRowCellValue(SelectRowsNum, "内部便签") != null)
                {
                    txtMemoHis.Text = grdwList.GetRowCellValue(SelectRowsNum, "内部便签").ToString().Trim();
                }
            }

        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        private int selectForRow(int i)
        {
            return i;
        }

        /// <summary>
        /// Called from the thread pool, it reposts itself with the same argument to the UI thread.
        /// There it loads the print log for the order at row handle RowFor; an empty Err string
        /// means the query succeeded.
        /// </summary>
        private void LoadPrintRecord(Object obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new LoadData(LoadPrintRecord), new object[] { obj });
            }
            else
            {
                if (grdwList.GetRowCellValue(RowFor, "订单编号") == null)
                {
                    return;
                }
                string OrderCode = grdwList.GetRowCellValue(RowFor, "订单编号").ToString().Trim();
                QualeNo.Server.BLL.WFPUSER_T1486ServerBLL t1474 = new QualeNo.Server.BLL.WFPUSER_T1486ServerBLL();
                grdPrintLogList.DataSource = t1474.SelectPrintLog(OrderCode);
                string back = t1474.Err;
                if (!back.Equals(""))
                {
                    MyHelper.ShowMessage("提示", back, "提示");
                }
                else
                {

                    // Column 0's ReadOnly flag is a marker: if it is already set, the loop that
                    // locks every column is skipped. Date columns are then formatted by the
                    // helper.
                    if (grvPrintLogList.Columns.Count > 0)
                    {
                        if (grvPrintLogList.Columns[0].OptionsColumn.ReadOnly != true)
                        {
                            for (int i = 0; i < grvPrintLogList.Columns.Count; i++)
                            {
                                grvPrintLogList.Columns[i].OptionsColumn.ReadOnly = true;
                            }
                        }

                        TALVENO.Helper.DevGridViewHelper op1 = new TALVENO.Helper.DevGridViewHelper();
                        op1.ColunmsToDateTime(grvPrintLogList);
                    }
                }
            }
        }

        private void SummarySheet(Object obj)
        {
            if (this.InvokeRequired)
            {
                // Posted to the UI thread ahead of the summary pass, so the wait text appears
                // while the summary query runs.
                BeginInvoke(new MethodInvoker(delegate { lblSummarySheet.Text = "正在生成汇总单，请稍候..."; }));
                BeginInvoke(new LoadData(SummarySheet), new object[] { obj });
            }
            else
            {
                DataTable selectsTable = new DataTable();
                // IsSelected fills selectsTable from the ticked rows. When it reports no
                // selection, the method only clears the wait label.
                if (MyHelper.IsSelected(grdwList, "选择", ref selectsTable))
                {

                    DataSet datasetRefer = new DataSet();
                    datasetRefer.Tables.Add(selectsTable);

                    QualeNo.Server.BLL.WFPUSER_T0404ServerBLL t0936Bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                    string wareHous = UCQuery.GetWareHous();
                    // A warehouse must be chosen in the query bar. These early returns skip the
                    // label reset at the end, so the wait text stays shown.
                    if (wareHous.Trim().Equals(""))
                    {
                        MyHelper.ShowMessage("请先在查询条件栏里选择仓库。");
                        UCQuery.ShowWareHousList();
                        return;
                    }
                    // Max and Min of ac0016 over all rows (filter "true") must match. Values 1, 1,
                    // 2 give Max 2 and Min 1, so the selection is rejected as spanning warehouses.
                    if (!(selectsTable.Compute("Max(ac0016)", "true").Equals(selectsTable.Compute("Min(ac0016)", "true"))))
                    {
                        MyHelper.ShowMessage("选择的订单属于多个仓库");
                        UCQuery.ShowWareHousList();
                        return;
                    }

                    datasetRefer = t0936Bll.SelectSummary(datasetRefer, wareHous, "");
                    string back = t0936Bll.Err;
                    if (!back.Equals(""))
                    {
                        MyHelper.ShowMessage("提示", back, "提示");
                        return;
                    }

                    // The service answer needs at least two tables; table 1 is the summary shown,
                    // and every column is made read-only.
                    if (datasetRefer != null && datasetRefer.Tables.Count > 1)
                    {
                        grdSummaryList.DataSource = datasetRefer.Tables[1];
                        if (grvSummaryList.Columns.Count > 0)
                        {
                            for (int i = 0; i < grvSummaryList.Columns.Count; i++)
                            {
                                grvSummaryList.Columns[i].OptionsColumn.ReadOnly = true;
                            }
                        }

                    }
                }
                lblSummarySheet.Text = "";
            }
        }


        /// <summary>
        /// 地址汇总
        /// </summary>
        /// <param name="obj"></param>
        private void addressSummary(Object obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    addressSumLab.Text = "正在生成地址汇总单，请稍候...";
                    addressSumlab2.Text = "正在生成地址汇总明细单，请稍候...";
                }));
                BeginInvoke(new LoadData(addressSummary), new object[] { obj }); 
            }
            else
            {
                DataTable selectsTable = new DataTable();
                // Both grids are cleared first, so a failed or empty run does not leave stale
                // results.
                addressMaster.DataSource = null;
                addressMinor.DataSource = null;
                if (MyHelper.IsSelected(grdwList, "选择", ref selectsTable))
                {

                    DataSet datasetRefer = new DataSet();

                    DataSet dsRefer = new DataSet();

                    // The request is built with GetDgvToTableSelect from the grid, not from
                    // selectsTable; selectsTable only serves the selection test.
                    DataTable dt1 = MyHelper.GetDgvToTableSelect(grdwList);
                    dsRefer.Tables.Add(dt1);

                    QualeNo.Server.BLL.WFPUSER_T0404ServerBLL t0936Bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                    datasetRefer = t0936Bll.addressSumsorting(dsRefer);
                    string back = t0936Bll.Err;
                    if (!back.Equals(""))
                    {
                        addressMaster.DataSource = null;
                        addressMinor.DataSource = null;
                        MyHelper.ShowMessage("提示", back, "提示");
                        addressSumLab.Text = "生成地址汇总单失败...";
                        addressSumlab2.Text = "生成地址汇总单失败...";
                        return;
                    }
                    if (datasetRefer != null && datasetRefer.Tables.Count > 1)
                    {
                        // A one-column table 1 carries a message in its 信息 cell. A non-empty
                        // message is shown and the run stops; an empty one lets binding continue.
                        if (datasetRefer.Tables[1].Columns.Count == 1)
                        {
                            addressMaster.DataSource = null;
                            addressMinor.DataSource = null;
                            if (!string.IsNullOrEmpty(datasetRefer.Tables[1].Rows[0]["信息"].ToString()))
                            {
                                MyHelper.ShowMessage("提示", datasetRefer.Tables[1].Rows[0]["信息"].ToString(), "提示");
                                addressSumLab.Text = "生成地址汇总单失败...";
                                addressSumlab2.Text = "生成地址汇总单失败...";
                                return;
                            }
                           
                        }
                            // Tables 2 and 3 feed the master and detail grids, and both views are
                            // locked read-only.
                            addressMaster.DataSource = datasetRefer.Tables[2];
                            addressMinor.DataSource = datasetRefer.Tables[3];
                            for (int i = 0; i <addressView.Columns.Count; i++)
                            {
                                addressView.Columns[i].OptionsColumn.ReadOnly = true;
                            }

                            for (int i = 0; i < addressView2.Columns.Count; i++)
                            {
                                addressView2.Columns[i].OptionsColumn.ReadOnly = true;
                            }
                    }

                }
                addressSumLab.Text = "";
                addressSumlab2.Text = "";
            }

            
        }


        private void SecondarySorting(Object obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { lblSecondarySorting.Text = "正在生成二次分拣单，请稍候..."; }));
                BeginInvoke(new LoadData(SecondarySorting), new object[] { obj });

            }
            else
            {
                DataTable selectsTable = new DataTable();

               
                // Clearing the data source and the columns lets the next result build its own
                // column set.
                grdSecondarysortingList.DataSource = null;

                grvSecondarysortingList.Columns.Clear();
                if (MyHelper.IsSelected(grdwList, "选择", ref selectsTable))
                {

                    DataSet datasetRefer = new DataSet();
                    DataSet dsRefer = new DataSet();
                    dsRefer.Tables.Add(selectsTable);
                    QualeNo.Server.BLL.WFPUSER_T0404ServerBLL t0936Bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();

                    string wareHous = UCQuery.GetWareHous();
                    SelectMX(dd);
                                          
                    UCQuery.pas = dd.ToString();

                     if (wareHous.Trim().Equals(""))
                    {
                        MyHelper.ShowMessage("请先在查询条件栏里选择仓库。");
                        UCQuery.ShowWareHousList();
                        return;
                    }
                    if (!(selectsTable.Compute("Max(ac0016)", "true").Equals(selectsTable.Compute("Min(ac0016)", "true"))))
                    {
                        MyHelper.ShowMessage("选择的订单属于多个仓库");
                        UCQuery.ShowWareHousList();
                        return;
                    }
                    string SecondaryClassNUM = string.Empty;
                    #region

                    string configPath = VelteLioPrintQueryUserControl.GetConfigPath();

                    // The sorting count comes from a per-user XML file named after the login user,
                    // under node "<user>/分拣数量". Each child node overwrites the value, so the last
                    // child wins: children "10" and "20" give "20". If the file or node is
                    // missing, an empty string is sent.
                    if (File.Exists(configPath + EdbPublic.loginuser + ".xml"))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(configPath + EdbPublic.loginuser + ".xml");

                        XmlNode xNode = doc.SelectSingleNode(EdbPublic.loginuser + "/" + "分拣数量");
                        if (xNode != null)
                        {
                            XmlNodeList nodelist = xNode.ChildNodes;


                            foreach (XmlNode xn in nodelist)
                            {
                                SecondaryClassNUM = xn.InnerText.ToString();
                            }
                        }
                    }
                    #endregion
                    datasetRefer = t0936Bll.SelectSecondarysorting(dsRefer, wareHous, SecondaryClassNUM);

                    string back = t0936Bll.Err;
                    if (!back.Equals(""))
                    {
                        grdSecondarysortingList.DataSource = null;
                        MyHelper.ShowMessage("提示", back, "提示");
                        lblSecondarySorting.Text = "生成二次分拣单失败...";
                        return;
                    }

                    if (datasetRefer != null && datasetRefer.Tables.Count > 1)
                    {
                        // A one-column table 1 is a message table: its first cell is shown, or a
                        // fixed text when it has no rows, and the run stops.
                        if (datasetRefer.Tables[1].Columns.Count == 1)
                        {
                            grdSecondarysortingList.DataSource = null;
                            if (datasetRefer.Tables[1].Rows.Count>0)
                            {
                                MyHelper.ShowMessage("提示", datasetRefer.Tables[1].Rows[0][0].ToString(), "提示");
                            }
                            else
                            {
                                MyHelper.ShowMessage("提示", "查询异常，返回列为1且无数据。", "提示");
                            }
                            lblSecondarySorting.Text = "生成二次分拣单失败...";
                            return;
                        }
                        else
                        {
                            grdSecondarysortingList.DataSource = datasetRefer.Tables[1];

                           
                                for (int i = 0; i < grvSecondarysortingList.Columns.Count; i++)
                                {
                                    grvSecondarysortingList.Columns[i].OptionsColumn.ReadOnly = true;
                                }
                            

                        }

                    }
                    // Table 2 pairs order numbers with 框号分组 values. For each pair the grid is
                    // scanned linearly for the matching 订单编号. That row is ticked and given the
                    // group, and break stops at the first match, so a repeated order number in the
                    // grid updates only its first row. This is skipped if the grid has no 框号分组
                    // column.
                    if (datasetRefer != null && datasetRefer.Tables.Count > 2)
                    {
                        if (grdwList.Columns["框号分组"] != null)
                        {
                            for (int j = 0; j < datasetRefer.Tables[2].Rows.Count; j++)
                            {
                                for (int i = 0; i < ((DevExpress.XtraGrid.Views.Base.BaseView)grdwList).RowCount; i++)
                                {
                                    if (grdwList.GetRowCellValue(i, "订单编号").ToString() == datasetRefer.Tables[2].Rows[j]["订单编号"].ToString())
                                    {
                                        grdwList.SetRowCellValue(i, "选择", "True");
                                        grdwList.SetRowCellValue(i, "框号分组", datasetRefer.Tables[2].Rows[j]["框号分组"].ToString());
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }

                lblSecondarySorting.Text = "";
            }
        }
   
        private void frmQualeNo_SizeChanged(object sender, EventArgs e)
        {
        
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {

            try
            {
                DataSet dt = new DataSet();
                DataSet dtRent = new DataSet();
                DataSet dsSummary = new DataSet();
                string template;
                string configValue;
                XMLOperating xmlOp = new XMLOperating();
                // Nothing is printed unless the summary grid has selected rows.
                if (grvSummaryList.SelectedRowsCount == 0)
                {
                    MyHelper.ShowMessage("提示", "没有可打印的数据", "提示");
                    return;
                }


                // The dataset and table names must match what the layout expects; the report's
                // DataMember below is also "汇总单".
                DataTable dtPrint = MyHelper.GetDgvToTable(grvSummaryList, true);
                dt.DataSetName = "订单报表字段";
                dt.Tables.Add(dtPrint);
                dt.Tables[0].TableName = "汇总单";
                template = SelectTemplateCode("汇总单", VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);

                string Path = Config.GetConfigPath() + template + ".repx";

                if (!System.IO.File.Exists(Path))
                {
                    MyHelper.ShowMessage("提示", "汇总单没有下载打印模板，请在模板设置中下载后再操作。", "提示");
                    return;
                }
                // The printer key doubles the template code. Code "B7" is looked up as "B7_B7"
                // under "打印模板打印机设置" in strXml.
                template = template + "_" + template;
                configValue = xmlOp.G_GetXml(strXml, "打印模板打印机设置",template, "");
                // A default printer is required only when the preview box is unchecked.
                if (barChkPrintPre.Checked == false)
                {
                    if (configValue.Trim().Equals(""))
                    {
                        MyHelper.ShowMessage("提示", "汇总单没有选择默认的打印机，请在模板设置中设置后再操作。", "提示");
                        return;
                    }
                }

                PrintingSystem pSystem = new PrintingSystem();
                XtraReport x = new XtraReport();
                XtraReport PrintReport = new XtraReport();
                PrintReport.LoadLayout(Path);
                PrintReport.PrinterName = configValue;
                PrintReport.DataMember = "汇总单";
                PrintReport.DataSource = dt;
                // The pages of the generated document are copied one by one into a second report.
                // The load panel shows progress as page i+1 of the total, and the copy is then
                // previewed.
                PrintReport.CreateDocument();

                for (int i = 0; i < PrintReport.Pages.Count; i++)
                {
                    MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "预览生成中，请稍候：" + (i + 1).ToString() + "/" + PrintReport.Pages.Count.ToString());

                    x.Pages.Add(PrintReport.Pages[i]);
                }
                MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");

                x.ShowPreview();
            }
            catch (Exception)
            {
                MessageBox.Show("执行打印汇总单二次分拣单方法异常：模板加载失败，请检查模板文件后重试！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        private void simpleButton6_Click(object sender, EventArgs e)
        {

            try
            {
                DataSet dt = new DataSet();
                DataSet dtRent = new DataSet();
                DataSet dsSummary = new DataSet();
                string template;
                string configValue;
                XMLOperating xmlOp = new XMLOperating();
                if (grvSecondarysortingList.SelectedRowsCount == 0)
                {
                    MyHelper.ShowMessage("提示", "没有可打印的数据", "提示");
                    return;
                }


                DataTable dtPrint = MyHelper.GetDgvToTable(grvSecondarysortingList, true);
                dt.DataSetName = "订单报表字段";
                dt.Tables.Add(dtPrint);
                dt.Tables[0].TableName = "二次分拣单";

                DataSet dsPrint = new DataSet();
                // The update gets a copy because dtPrint already belongs to dt, and a DataTable
                // can belong to only one DataSet. The update runs before the template checks, so
                // it happens even if printing stops later for a missing template or printer.
                dsPrint.Tables.Add(dtPrint.Copy());

                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL t0936Bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                t0936Bll.UPDATETwoSortingSingle(dsPrint);

                template = SelectTemplateCode("二次分拣单", VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);

                string Path = Config.GetConfigPath() + template + ".repx";

                if (!System.IO.File.Exists(Path))
                {
                    MyHelper.ShowMessage("提示", "二次分拣单没有下载打印模板，请在模板设置中下载后再操作。", "提示");
                    return;
                }

                // Same doubled-code key as the summary print: code "C2" becomes "C2_C2".
                template = template + "_" + template;

                configValue = xmlOp.G_GetXml(strXml, "打印模板打印机设置", template, "");

                if (barChkPrintPre.Checked == false)
                {
                    if (configValue.Trim().Equals(""))
                    {
                        MyHelper.ShowMessage("提示", "二次分拣单没有选择默认的打印机，请在模板设置中设置后再操作。", "提示");
                        return;
                    }
                }
                PrintingSystem pSystem = new PrintingSystem();
                XtraReport x = new XtraReport();
                XtraReport PrintReport = new XtraReport();
                PrintReport.LoadLayout(Path);
                PrintReport.PrinterName = configValue;
                PrintReport.DataMember = "二次分拣单";
                PrintReport.DataSource = dt;
                PrintReport.CreateDocument();

                // Pages are copied into a separate report for preview, with the same per-page
                // progress text.
                for (int i = 0; i < PrintReport.Pages.Count; i++)
                {
                    MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "预览生成中，请稍候：" + (i + 1).ToString() + "/" + PrintReport.Pages.Count.ToString());

                    x.Pages.Add(PrintReport.Pages[i]);
                }
                MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                x.ShowPreview();
            }
            catch (Exception)
            {
                MessageBox.Show("执行打印二次分拣单方法异常：模板加载失败，请检查模板文件后重试！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void PrintMainForm_Load(object sender, EventArgs e)
        {
            this.Text = "订单打印";
            // The relative path is resolved against the working directory, so the manual-update
            // menu item appears only when that executable sits one level up.
            if (System.IO.File.Exists("..\\手动更新.exe"))
            {
                订单打印手工升级ToolStripMenuItem.Visible = true;
            }
            // Shared request parameters are added once, when the form loads.
            SetParameters();
        }

        private void SetParameters()
        {
            // Seeds four entries: the login user, the mark type "标记打印", an empty IP address and
            // "0" for the suspended-and-printed setting.
            MyParamters.Add("WFPUSER", EdbPublic.loginuser);
            MyParamters.Add("标记类型", "标记打印");
            MyParamters.Add("IP地址", "");
            MyParamters.Add("挂起且打印", "0");
        }

        private void PrintMainForm_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// 保存发货单快递公司和快递单号
        /// </summary>
        public void UpdateExpressNum(string ordernum, string ExpressDelivery)
        {
            QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bll = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
            // Two checks run independently: a non-empty Err and any result other than "修改成功". Each
            // puts oldnum back into the 快递单号 cell at SelectRowsNum and shows its own message, so
            // both messages can appear for one call.
            string result = bll.UpdateExpressNum(ordernum, ExpressDelivery);
            if (!bll.Err.Equals(""))
            {
                grdwList.SetRowCellValue(SelectRowsNum, "快递单号", oldnum);
                MyHelper.ShowMessage("修改快递单号失败：" + bll.Err);

            }
            if (!result.Equals("修改成功"))
            {
                grdwList.SetRowCellValue(SelectRowsNum, "快递单号", oldnum);
                MyHelper.ShowMessage(result);
            }
        }

        private void 隐藏图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the "√ " check prefix, so a checked and an unchecked caption pass the same
            // name to ShowOrHideBarIcon.
            ShowOrHideBarIcon(隐藏图标ToolStripMenuItem.Text.Replace("√ ", ""));
        }
    }
}
