/*
 * Checks the orders ticked in the grid against status, payment, hold, print and template rules. It
 * then sends them either to a number-generation dialog or to printing. When the dialog is
 * confirmed, the carrier, waybill number and region codes it returns are written back into the
 * matching grid rows. Printing gathers order header and detail data from a per-user local XML
 * cache, or from the server when that cache is absent, and merges the detail rows with
 * ProcessData. It then binds them as a two-table related DataSet to a .repx template and previews
 * or prints on the printer saved for that template. CheckSelectOrderValid serves both paths; when
 * the template list has not loaded, it starts timer1, which calls PrintCourier again once LoadOk
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EDBThermalPrint;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Printing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraReports.UI;
using TALVENO.Helper;
using QualeNo.IntoSingleNumber;
using QualeNo.Server.BLL;
using QualeNo.PrintConfig;
using QualeNo.Model;

using HH.WF.Comm;
using NPOI.HSSF.Record;
using System.Collections.Generic;
using QualeNo.GenerateNumber;


namespace QualeNo
{
    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Order grid whose focused view has its editor closed and current row committed before
        /// each check, so the latest 选择 tick is read.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdOrderList;
        private DevExpress.XtraGrid.Views.Grid.GridView grdwList;
        /// <summary>
        /// Query panel that supplies the express company, print mode and the option flags read
        /// throughout this file.
        /// </summary>
        private VelteLioPrintQueryUserControl UCQuery;
        /// <summary>
        /// When unchecked, PrintExpressList refuses to continue if no printer is saved for the
        /// template key.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barChkPrintPre;
        /// <summary>
        /// Polled timer that waits for the template list to load and then re-runs PrintCourier.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Combo box editor cleared and set to the 读取中…… placeholder with barEditItem2 after new
        /// templates are added.
        /// </summary>
        private BarEditItem barEditItem1;
        /// <summary>
        /// Holds the selected template name; CheckSelectOrderValid and PrintExpressList map it to a
        /// template code and .repx file.
        /// </summary>
        private BarEditItem barEditItem2;
        /// <summary>
        /// Disabled while PrintCourier runs so a second click cannot start another print.
        /// </summary>
        private BarButtonItem barBtnExpressasingle;
        /// <summary>
        /// Enabled by LoadParameter only when the parameter set's third table has rows.
        /// </summary>
        private BarButtonItem barButtonItem1;


        /// <summary>
        /// Gathers the valid ticked orders, lets the number dialog assign a carrier and waybill
        /// numbers, then copies the results back into the grid by order number.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            //快递单生单号
            #region 检查现有的订单是否符合使用生单号功能
            DataTable dtRef = new DataTable();
            string infoMessage = "";
            int intRow = 0;
            // Columns that CheckSelectOrderValid fills through its Contains checks; the 快递公司
            // column receives the hidden 快递公司编号 value, not the display name.
            dtRef.Columns.Add(new DataColumn("objid", System.Type.GetType("System.Int32")));
            dtRef.Columns.Add(new DataColumn("订单编号", System.Type.GetType("System.String")));
            dtRef.Columns.Add(new DataColumn("快递公司", System.Type.GetType("System.String")));
            dtRef.Columns.Add(new DataColumn("快递单号", System.Type.GetType("System.String")));
            dtRef.Columns.Add(new DataColumn("快递公司名称", System.Type.GetType("System.String")));
            // Commits any pending cell edit so the 选择 values read during the check include the
            // last click.
            grdOrderList.FocusedView.CloseEditor();
            grdOrderList.FocusedView.UpdateCurrentRow();
            // CheckSelectOrderValid reads rows through Mygridview, so it must point at this grid
            // before the call.
            this.Mygridview = this.grdwList;
            DataTable SelectDataTableList = null;
            this.grdOrderList.FocusedView.CloseEditor();
            this.grdOrderList.FocusedView.UpdateCurrentRow();
            // intType 0 skips the template checks, and the null list makes the check leave
            // SelectDataTableList unbuilt.
            infoMessage = CheckSelectOrderValid(0, ref dtRef, ref intRow, 1, ref SelectDataTableList);
            if (!string.IsNullOrEmpty(infoMessage))
            {
                MessageBox.Show(infoMessage, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Moves focus to the first offending row; rows checked before it may already be in
                // dtRef, but the method returns here.
                this.grdwList.FocusedRowHandle = intRow;
                return;
            }
            if (UCQuery.GetExpressName().Trim() == "全部" || UCQuery.GetExpressName().Trim() == "")
            {
                MessageBox.Show("查询条件未选择快递公司！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // An empty table means no row had 选择 set to "True".
            if (dtRef.Rows.Count == 0)
            {
                MessageBox.Show("还没有选择任何订单!请先选择订单再进行操作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion
            // The dialog receives the express name chosen in the query panel and edits
            // dtBillOrder, whose rows are read back below.
            VelteLioGenerateNumberAidForm editWin = new VelteLioGenerateNumberAidForm(UCQuery.GetExpressName());
            editWin.dtBillOrder = dtRef;   //设置参数
            if (editWin.ShowDialog() == DialogResult.OK)
            {
                isUpdateNumber = false;
                // The returned rows are sorted by order number, and the grid is sorted by the same
                // key below, so both lists run in the same order for the matching loop.
                DataView dataView = editWin.dtBillOrder.DefaultView;
                dataView.Sort = "订单编号";
                dtRef = dataView.ToTable();
                this.grdwList.SortInfo.Clear();
                this.grdwList.Columns["订单编号"].SortOrder = ColumnSortOrder.Ascending;

                // For each returned order, this finds the grid row with the same 订单编号, copies the
                // fields and stops at the first match.
                for (int i = 0; i < dtRef.Rows.Count; i++)
                {
                    // The scan starts at j = i because both lists are in ascending 订单编号 order and
                    // each returned row matches a different grid row, so the i-th match cannot lie
                    // above row i; for example, the third returned order is searched from grid row
                    // 2 onward.
                    for (int j = i; j < this.grdwList.RowCount; j++)
                    {
                        if (this.grdwList.GetRowCellValue(j, "订单编号").ToString() == dtRef.Rows[i]["订单编号"].ToString())
                        {
                            // Written as the string "True" because CheckSelectOrderValid compares
                            // the cell's ToString() with "True".
                            this.grdwList.SetRowCellValue(j, "选择", "True");
                            this.grdwList.SetRowCellValue(j, "快递公司名称", editWin.Express_Name);
                            this.grdwList.SetRowCellValue(j, "快递公司", editWin.Express_Name); //快递公司设置成选择的快递公司
                            // The dialog's 快递公司 column carries the original company code, which
                            // goes into the hidden 快递公司编号 column.
                            this.grdwList.SetRowCellValue(j, "快递公司编号", dtRef.Rows[i]["快递公司"].ToString()); //隐藏字段保留单据的快递公司
                            // When the dialog only changed the company name, the existing waybill
                            // numbers stay untouched.
                            if (!editWin.IsUpdateName)
                                this.grdwList.SetRowCellValue(j, "快递单号", dtRef.Rows[i]["快递单号"].ToString());
                            //新增外省物流订单打印
                            if (dtRef.Columns.Contains("所属区域"))
                            {
                                this.grdwList.SetRowCellValue(j, "所属区域", dtRef.Rows[i]["所属区域"].ToString());
                            }
                            //新增同兴物流订单打印
                            if (dtRef.Columns.Contains("省区域代码") && this.grdwList.Columns["省区域代码"] != null)
                            {
                                // Region codes are copied only when both the dialog table and the
                                // grid have the column, so grids without these columns are left as
                                // they are.
                                this.grdwList.SetRowCellValue(j, "省区域代码", dtRef.Rows[i]["省区域代码"].ToString());
                            }
                            if (dtRef.Columns.Contains("市区域代码") && this.grdwList.Columns["市区域代码"] != null)
                            {
                                this.grdwList.SetRowCellValue(j, "市区域代码", dtRef.Rows[i]["市区域代码"].ToString());
                            }
                            if (dtRef.Columns.Contains("区县区域代码") && this.grdwList.Columns["区县区域代码"] != null)
                            {
                                this.grdwList.SetRowCellValue(j, "区县区域代码", dtRef.Rows[i]["区县区域代码"].ToString());
                            }
                            break;
                        }

                    }
                }
                // After writing, the grid is re-sorted by waybill number, so row positions no
                // longer follow 订单编号.
                this.grdwList.SortInfo.Clear();
                this.grdwList.Columns["快递单号"].SortOrder = ColumnSortOrder.Ascending;
                // All the SetRowCellValue calls above run while isUpdateNumber is false.
                isUpdateNumber = true;    //用于原来查询方法多次执行
            }

        }
        /// <summary>
        /// 检查并获取选择列表
        /// </summary>
        /// <param name="intType">操作的标识（1、显示订单中序号列，其它为普通订单打印选择操作）</param>
        /// <param name="dtRef">存储订单打印列表的快递公司，订单编号的数据表</param>
        /// <param name="intRow">传入行指针</param>
        /// <returns>错误信息字符穿，返回为空是表示选择的订单符合发货条件</returns>
        public string CheckSelectOrderValid(int intType, ref DataTable dtRef, ref int intRow, int type, ref DataTable SelectDataTableList)
        {
            // Reads every row of Mygridview. For each row whose 选择 is "True", it applies the rules
            // in order and stops at the first failure, leaving intRow at that row and selecting
            // it. Rows that pass are appended to dtRef, so on failure dtRef keeps the rows before
            // the bad one. type 1 adds the already-printed rule, and intType 1 with type 1 adds
            // the template checks. The rule checks read grdwList with Mygridview's row handle, so
            // both must be the same view, as every caller here arranges.
            string strY = "";
            string infoMessage = "";
            string strTemplateName = "", strTemplateCode = "";
            // The list is rebuilt only when the caller passes a non-null table; a null argument
            // stays null.
            if (SelectDataTableList != null)
            {
                SelectDataTableList = MyHelper.GetDgvToTableSelectAll(Mygridview);
            }
            // Runs before any row is read, so every check first queries the parameters and pushes
            // them into UCQuery.
            LoadParameter();
            try
            {

                for (int i = 0; i < this.Mygridview.RowCount; i++)
                {
                    strY = this.Mygridview.GetRowCellValue(i, "选择").ToString();
                    if (strY == "True")
                    {
                        //获取参数 是否启用财务审核
                        if (UCQuery.IsMoneyApproved)
                        {
                            // With financial approval enabled, the only accepted status is 已财务审核;
                            // otherwise it must be 已确认.
                            if (this.grdwList.GetRowCellValue(i, "处理状态").ToString() != "已财务审核")
                            {
                                infoMessage = "选择的订单编号为[" + this.grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                                intRow = i;
                                this.grdwList.SelectRow(intRow);
                                break;
                            }
                        }
                        else
                        {
                            if (this.grdwList.GetRowCellValue(i, "处理状态").ToString() != "已确认")
                            {
                                infoMessage = "选择的订单编号为[" + this.grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单状态必须为[已确认]状态！";
                                intRow = i;
                                this.grdwList.SelectRow(intRow);
                                break;
                            }
                        }
                        // A row passes if its payment status is 已付款, 待退款部分退款 or 待退款全部退款, or if its
                        // COD flag reads "True" or "货到付款". For example, 未付款 with COD "True"
                        // passes, while 未付款 with COD "False" fails.
                        if (this.grdwList.GetRowCellValue(i, "付款状态").ToString() != "已付款"  //2016-9-17  加入退款待审核。 如果这些退款状态的订单数据
                            && this.grdwList.GetRowCellValue(i, "付款状态").ToString() != "待退款部分退款" //为空，则该状态的订单不能打印，需要修改配置文件来加载数据
                            && this.grdwList.GetRowCellValue(i, "付款状态").ToString() != "待退款全部退款"
                            && this.grdwList.GetRowCellValue(i, "是否货到付款").ToString() != "True"
                            && this.grdwList.GetRowCellValue(i, "是否货到付款").ToString() != "货到付款")
                        {
                            infoMessage = "选择的订单编号为[" + this.grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单付款状态必须为[已付款]、[货到付款]、[待退款部分退款]、[待退款全部退款]状态或[货到付款]订单!";
                            intRow = i;
                            this.grdwList.SelectRow(intRow);
                            break;
                        }
                        if (this.grdwList.GetRowCellValue(i, "是否挂起").ToString() == "True")
                        {
                            infoMessage = "选择的订单编号为[" + this.grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单挂起状态必须为[非挂起]状态!";
                            intRow = i;
                            this.grdwList.SelectRow(intRow);
                            break;
                        }
                        if (type == 1)
                        {
                            // An already printed order is rejected unless repeated printing is
                            // allowed in the query panel.
                            if (this.grdwList.GetRowCellValue(i, "已打印").ToString() == "True"
                                && !UCQuery.GetRepeatedlyPrint())
                            {
                                infoMessage = "选择的订单编号为[" + this.grdwList.GetRowCellValue(i, "订单编号").ToString() + "]的订单打印状态必须为[未打印]状态! 或开启【允许订单多次打印】参数。";
                                intRow = i;
                                this.grdwList.SelectRow(intRow);
                                break;
                            }
                        }

                        if (intType == 1 && type == 1)
                        {
                            // If the template list is still loading or failed to load, this shows
                            // the load panel, starts timer1 and returns a message beginning
                            // 模板列表未加载. PrintCourier recognises that prefix, and timer1_Tick
                            // retries the print later.
                            if (!LoadOk || LoadError)
                            {
                                MyHelper.ShowOrHideLoadPanel(true, this, "正在加载快递打印模板列表...", this.Left, this.Top, this.Width, this.Height, this.Text);
                                timer1.Enabled = true;
                                return "模板列表未加载，正在加载请稍候。";
                            }

                            strTemplateName = barEditItem2.EditValue.ToString();
                            if (strTemplateName.Equals(""))
                            {
                                infoMessage = "没有选择打印模板，请先选择打印模板。";
                                intRow = i;
                                this.grdwList.SelectRow(intRow);
                                break;
                            }
                            // The template name is mapped to a code through the third table of the
                            // default-template set; an empty code means no mapping.
                            strTemplateCode = UCQuery.SelectIDByTemplateName(strTemplateName, VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);
                            if (strTemplateCode == "")
                            {
                                infoMessage = "快递公司:[" + this.Mygridview.GetRowCellValue(i, "快递公司名称").ToString() + "]未设置对应的默认打印模板，或没有在上方选择打印模板！\r\n请先设置模板并选择模板后再打印!";
                                intRow = i;
                                this.grdwList.SelectRow(intRow);
                                break;
                            }
                            // The template must exist locally as the code followed by .repx in the
                            // config folder; PrintExpressList loads the same path.
                            if (!File.Exists(Config.GetConfigPath() + strTemplateCode + ".repx"))
                            {
                                infoMessage = "本地不存在快递公司[" + strTemplateName + "]对应的快递打印模板！请先下载模板到本地!";
                                intRow = i;
                                this.grdwList.SelectRow(intRow);
                                break;
                            }

                        }
                        //获取数据
                        DataRow dr = dtRef.NewRow();
                        // Each column is filled only if the caller's table has it, so callers can
                        // pass tables with different column sets.
                        if (dtRef.Columns.Contains("objid"))
                            dr["objid"] = this.Mygridview.GetRowCellValue(i, "objid").ToString();
                        if (dtRef.Columns.Contains("订单编号"))
                            dr["订单编号"] = this.Mygridview.GetRowCellValue(i, "订单编号").ToString();
                        if (dtRef.Columns.Contains("快递公司"))
                            dr["快递公司"] = this.Mygridview.GetRowCellValue(i, "快递公司编号").ToString();
                        if (dtRef.Columns.Contains("快递公司名称"))
                            dr["快递公司名称"] = this.Mygridview.GetRowCellValue(i, "快递公司名称").ToString();
                        if (dtRef.Columns.Contains("快递单号"))
                            dr["快递单号"] = this.Mygridview.GetRowCellValue(i, "快递单号").ToString();
                        dtRef.Rows.Add(dr);
                    }
                }
            }
            catch (Exception exp)
            {
                // On an exception the error is shown here, and whatever infoMessage holds at that
                // point is returned.
                MessageBox.Show("订单是否符合打印条件 异常:" + exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return infoMessage;
        }

        /// <summary>
        /// 加载配置信息
        /// </summary>
        private void LoadParameter()
        {
            // Loads the parameter set for the given object name. If it has more than two tables,
            // it turns the rows of its second table into 编码/值 pairs for UCQuery and enables or
            // disables barButtonItem1 according to whether the third table has rows.
            DataSet dsParameter = new DataSet();
            WFPCODE_TD0504ServerBLL codeserver = new WFPCODE_TD0504ServerBLL();
            dsParameter = codeserver.SelectParameters("WT_USR_T0934_49");
            if (dsParameter != null && dsParameter.Tables.Count > 2)
            {
                Dictionary<string, string> list = null;
                list = new Dictionary<string, string>();
                foreach (DataRow dr in dsParameter.Tables[1].Rows)
                {
                    // Dictionary.Add throws ArgumentException on a repeated 编码, and nothing in
                    // this method catches it.
                    list.Add(dr["编码"].ToString(), dr["值"].ToString());
                }
                UCQuery.SetConfigValues(list);

                if (dsParameter.Tables.Count > 2 && dsParameter.Tables[2].Rows.Count > 0)
                {
                    barButtonItem1.Enabled = true;
                }
                else
                {
                    barButtonItem1.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the number-import dialog and then re-runs the query handler, whatever result the
        /// dialog returned.
        /// </summary>
        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //快递单导入单号
            VelteLioIntoSingleNumberAidForm editWin = new VelteLioIntoSingleNumberAidForm();
            editWin.ShowDialog();
            UCQuery_ClickOkButton_1(sender, e);

        }

        /// <summary>
        /// Opens template settings with a sample data set built from the first grid row, and
        /// refreshes the template lists if the dialog added an express company.
        /// </summary>
        private void barButtonItem17_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //模板设置
            VelteLioConfigAidForm.dtDefaultTemplate = VelteLioPrintQueryUserControl.dsDefaultTemplate;
            VelteLioConfigAidForm frm = new VelteLioConfigAidForm();
            DataTable dt = MyHelper.GetDgvToTableSelectAll(this.grdwList);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the first row is copied into a fresh clone; being new, the clone can be
                // added to the DataSet that GetLocalData builds.
                DataTable dt1 = dt.Clone();
                dt1.Rows.Add(dt.Rows[0].ItemArray);
                string sFilePath, sSchemaFilePath;
                GetLocalDataPath(out sFilePath, out sSchemaFilePath);
                // GetLocalData returns null when either cache file is missing, and then the dialog
                // gets no SelectedDs.
                DataSet dsNew = GetLocalData(dt1);
                if (dsNew != null)
                {
                    DataTable dt2 = dsNew.Tables[1];
                    DataTable dtFilter = dt2.Clone();
                    String infoMessage = "";
                    ProcessData(dt2, out dtFilter, out infoMessage);
                    // With the two-table set from GetLocalData, removing index 1 and adding the
                    // merged copy puts the merged details back at index 1.
                    dsNew.Tables.RemoveAt(1);
                    dsNew.Tables.Add(dtFilter.Copy());
                    frm.SelectedDs = dsNew;
                }
            }

            frm.ShowDialog();
            //模板设置有新增的快递公司，刷新模板列表
            if(frm.isnewData)
            {
                // Starts reloading the express and template lists and sets both combos to a
                // placeholder until the reload fills them.
                SelectExpressList_Thernd();
                ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)barEditItem1.Edit).Items.Clear();
                ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)barEditItem2.Edit).Items.Clear();
                barEditItem2.EditValue = "读取中……";
                barEditItem1.EditValue = "读取中……";
                // Resets the flag so the next dialog session starts clean.
                frm.isnewData = false;
            }

        }



        /// <summary>
        /// 逐张打印快递单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button stays disabled until PrintCourier returns, including while a modal
            // preview is open.
            barBtnExpressasingle.Enabled = false;
            PrintCourier(grdwList, sender, e);
            barBtnExpressasingle.Enabled = true;
        }
        /// <summary>
        /// 统一打印快递单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintCourier(GridView gridview, Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Validates the ticked orders, asks the server whether any should not be printed
            // again, and then passes them to PrintExpressList.
            DataTable dtPrint = new DataTable();
            int intRow = -1;
            dtPrint.Columns.Add(new DataColumn("objid", System.Type.GetType("System.Int32")));
            dtPrint.Columns.Add(new DataColumn("订单编号", System.Type.GetType("System.String")));
            dtPrint.Columns.Add(new DataColumn("快递公司", System.Type.GetType("System.String")));
            dtPrint.Columns.Add(new DataColumn("快递公司名称", System.Type.GetType("System.String")));
            dtPrint.Columns.Add(new DataColumn("快递单号", System.Type.GetType("System.String")));
            // CheckSelectOrderValid does not fill this column, so it stays empty here.
            dtPrint.Columns.Add(new DataColumn("排序号", System.Type.GetType("System.Int32")));   //能知道当前订单是第几行
            //判断订单编号是否符合打印发货条件
            Mygridview = gridview;
            // A non-null table makes CheckSelectOrderValid replace it with the table built from
            // the grid, which PrintExpressList uses as the order header list.
            DataTable SelectDataTableList = new DataTable();
            grdOrderList.FocusedView.CloseEditor();
            grdOrderList.FocusedView.UpdateCurrentRow();
            string infoMessage = CheckSelectOrderValid(1, ref dtPrint, ref intRow, 1, ref SelectDataTableList);
            if (!string.IsNullOrEmpty(infoMessage))
            {
                // For the loading message, focus is left where it is because timer1 will repeat
                // the call; for other failures, focus moves to the failing row.
                if (infoMessage.StartsWith("模板列表未加载"))
                    MessageBox.Show("检查订单是否符合打印条件错误:\r\n" + infoMessage,
                                "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                {
                    MessageBox.Show("检查订单是否符合打印条件错误:\r\n" + infoMessage,
                                    "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.grdwList.FocusedRowHandle = intRow;
                }
                return;
            }
            if (dtPrint.Rows.Count > 0) //在选中打印数据的情况下，检测出订单中有已经打印过的订单，则停止操作
            {
                WFPUSER_T0404ServerBLL server = new WFPUSER_T0404ServerBLL();
                DataSet ds = new DataSet();
                // dtPrint now belongs to ds; PrintExpressList only takes copies of it, so this
                // ownership does not block later use.
                ds.Tables.Add(dtPrint);
                string errMsg = server.ExternalPrintCheck(ds);

                // A non-empty Err means the server call failed. A non-empty return value means the
                // check found something the user must confirm, or, when 再次打印 confirmation is not
                // allowed, something that stops the print.
                if (server.Err != "")
                {
                    MyHelper.ShowMessage("错误",
                                    "检查订单发货条件并获取已选择订单列表错误：\r\n" + server.Err, "错误");
                    return;
                }
                else
                {
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (UCQuery.IsConcentPrintAgain)
                        {
                            string strMsg = string.Format("{0},是否继续打印快递单?",  errMsg);
                            if (!MyHelper.ShowSelectMessage(strMsg))
                                return;
                        }
                        else
                        {
                            MyHelper.ShowMessage(errMsg);
                            return;
                        }
                    }
                    PrintExpressList(dtPrint, sender, e, SelectDataTableList);
                }
            }
            else
            {
                MessageBox.Show("没有选择任何需要打印的订单!", "打印提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>

        /// 快递单打印代码

        /// </summary>

        /// <param name="sender"></param>

        /// <param name="e"></param>
        private void PrintExpressList(DataTable dtPrint, Object sender, DevExpress.XtraBars.ItemClickEventArgs e, DataTable SelectOrderList)
        {

            try
            {
                // Holds the first printer that LocalPrinter.SelectLocalPrinters yields, or stays
                // empty when there is none.
                string printerPrintName = "";   //本次打印选择的打印机名称
                foreach (string item in LocalPrinter.SelectLocalPrinters())
                {
                    printerPrintName = item;
                    break;
                }
                string strInfo = "";
                DataSet dsData = new DataSet();
                DataSet dsData1 = new DataSet();
                DataSet dsCodeMapping = new DataSet();
                string strTemplateName;
                XMLOperating m_Xml = new XMLOperating();
                bool isContinue = true;  //用来表示是否继续打印

                // Printing needs one concrete company in the query panel, because the
                // printer-setting key below is built from it.
                if (UCQuery.GetExpressName().Equals("") || UCQuery.GetExpressName().Equals("全部"))
                {
                    isContinue = false;
                    MyHelper.ShowMessage("提示", "请先在搜索框中选择要打印的快递公司再操作。", "提示");
                    return;
                }
                MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "正在加载数据源，请稍候...");
                // Lets the load panel repaint before the slow data load.
                Application.DoEvents();
                dsCodeMapping.Tables.Add(dtPrint.Copy());
                string sFilePath, sSchemaFilePath;
                GetLocalDataPath(out sFilePath, out sSchemaFilePath);
                WFPUSER_T0404ServerBLL t0404 = new WFPUSER_T0404ServerBLL();
                // The local cache is tried first; only when it is missing are the details fetched
                // from the server with the order table as input, and only that path can set
                // strInfo.
                dsData = GetLocalData(SelectOrderList);
                if (dsData == null)
                {
                    dsData = t0404.SelectDataByObjname("WT_USR_T0934_53", dsCodeMapping, "1", "");
                    strInfo = t0404.Err;
                }
                if (strInfo != "")
                {
                    MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                    MessageBox.Show("加载订单打印列表时发生错误!" + strInfo, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // This assumes dsData has a table at index 1.
                DataTable dt = dsData.Tables[1];
                DataTable dtFilter = dt.Clone();
                String infoMessage = "";
                ProcessData(dt, out dtFilter, out infoMessage);
                // With exactly two tables, the merged copy goes back in at index 1. Any other
                // table count leaves the set out of the count test below, so it goes to the
                // empty-result branch.
                dsData.Tables.RemoveAt(1);
                dsData.Tables.Add(dtFilter.Copy());
                dtPrint.Columns.Add(new DataColumn("intIsPrint", Type.GetType("System.Int32")));
                MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "正在初始化，准备打印，请稍候...");

                Application.DoEvents();
                MyHelper myhelp = new MyHelper();
                // Tables[0] is the order header list and Tables[1] the merged detail rows;
                // printing goes ahead only for this two-table shape.
                if (dsData != null && dsData.Tables.Count == 2)//获取到数据
                {
                    dsData1.DataSetName = "订单报表字段";

                    // A missing cache file means dsData came from the server or was not built from
                    // SelectOrderList, so SelectOrderList is not owned by dsData and can be added
                    // directly.
                    if (!File.Exists(sFilePath))
                    {
                        if (SelectOrderList == null)    //当数据集合为null时，表示这个是单个打印传递的数据
                            dsData1.Tables.Add(dsData.Tables[1].Copy());
                        else
                            dsData1.Tables.Add(SelectOrderList);
                        if (dsData.Tables.Count > 2)
                            dsData1.Tables.Add(dsData.Tables[2].Copy());
                        else
                            dsData1.Tables.Add(dsData.Tables[1].Copy());
                    }
                    else
                    {
                        DataTable dtPrintList = null;
                        // In 快递单号 print mode, the headers are re-sorted by waybill number into a
                        // new table; otherwise a copy is used. Both avoid re-adding a table that
                        // dsData already owns.
                        if (UCQuery.GetPrintMode() == "快递单号")
                        {
                            dtPrintList = new DataTable();
                            DataView dv = dsData.Tables[0].DefaultView;
                            dv.Sort = "快递单号";
                            dtPrintList = dv.ToTable();
                            dsData1.Tables.Add(dtPrintList);
                        }
                        else
                            dsData1.Tables.Add(dsData.Tables[0].Copy());

                        DataTable dtItem = new DataTable();
                        dtItem = dsData.Tables[1].Clone();
                        DataRow[] dr = null;
                        // Detail rows are collected header by header, so their order follows the
                        // header order. Values are copied through ItemArray because a DataRow can
                        // belong to only one table.
                        foreach (DataRow drPrint in dsData.Tables[0].Rows)
                        {
                            string strOrderNo = drPrint["订单编号"].ToString();
                            // Single quotes are doubled so an order number containing ' cannot
                            // break the Select expression.
                            dr = (DataRow[])dsData.Tables[1].Select("订单编号='" + strOrderNo.Replace("'", "''") + "'").Clone();
                            for (int j = 0; j < dr.Length; j++)
                            {
                                dtItem.Rows.Add(dr[j].ItemArray);
                            }
                        }
                        dsData1.Tables.Add(dtItem);
                    }
                    // The report template binds to these table names and to the relation name, so
                    // they must not change.
                    dsData1.Tables[0].TableName = "订单主表字段";
                    dsData1.Tables[1].TableName = "订单子表字段";
                    // Relations.Add creates constraints by default. The header 订单编号 values must be
                    // unique, and every detail row's 订单编号 must exist among the headers, or Add
                    // throws; the else branch meets the second rule by building details from the
                    // headers.
                    dsData1.Relations.Add("订单子表字段", dsData1.Tables[0].Columns["订单编号"], dsData1.Tables[1].Columns["订单编号"]);

                    // The template code is looked up again from the name currently shown in
                    // barEditItem2; an empty code leads to a path of just ".repx", which fails the
                    // existence check.
                    strTemplateName = SelectTemplateCode(barEditItem2.EditValue.ToString(), VelteLioPrintQueryUserControl.dsDefaultTemplate.Tables[2]);
                    string path = Config.GetConfigPath() + strTemplateName + ".repx";
                    if (!File.Exists(path))
                    {
                        isContinue = false;
                        MyHelper.ShowMessage("提示", "快递公司[" + barEditItem2.EditValue.ToString() + "]没有下载打印模板，请在模板设置中下载后再操作。", "提示");
                        MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                        return;
                    }
                    // Template codes that start with an ASCII digit (char values 48–57) get the
                    // key "EDB_" plus the express name. Any other code gets the key express name +
                    // "_" + code, with "EDB_" in front when the express name starts with a digit, as
                    // 模板设置 saves it. In both cases "(" becomes "_" and ")" is dropped. For example,
                    // code "Tpl1" with express "A(B)" gives the key "A_B_Tpl1". This key must
                    // match the key the printer setting was saved under in strXml.
                    if (strTemplateName[0] > 47 && strTemplateName[0] < 58)
                    {
                        strTemplateName = "EDB_" + UCQuery.GetExpressName().Trim().Replace("(", "_").Replace(")", "");
                    }
                    else
                    {
                        strTemplateName = UCQuery.GetExpressName().Trim().Replace("(", "_").Replace(")", "") + "_" + strTemplateName;
                        if (strTemplateName[0] > 47 && strTemplateName[0] < 58)
                        {
                            strTemplateName = "EDB_" + strTemplateName;
                        }
                    }

                    // Reads the printer saved for the derived key. Preview mode may go on with an
                    // empty name, but direct printing stops.
                    string strname2 = m_Xml.G_GetXml(strXml, "打印模板打印机设置", strTemplateName, "");
                    if (!barChkPrintPre.Checked)
                    {
                        if (strname2.Trim().Equals(""))
                        {
                            isContinue = false;
                            MyHelper.ShowMessage("提示", "快递公司[" + UCQuery.GetExpressName().Trim() + "]没有选择默认的打印机，请在模板设置中设置后再操作。", "提示");
                            MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                            return;
                        }
                    }

                    DevExpress.XtraPrinting.PrintingSystem ps = new DevExpress.XtraPrinting.PrintingSystem();
                    DevExpress.XtraReports.UI.XtraReport xtratemp = new DevExpress.XtraReports.UI.XtraReport();
                    DevExpress.XtraReports.UI.XtraReport tempReport;
                    tempReport = new DevExpress.XtraReports.UI.XtraReport();
                    // The layout is loaded from the local .repx file and bound to the header
                    // table, with details reached through the 订单子表字段 relation.
                    tempReport.LoadLayout(path);

                    //直接指定打印机 因目前系统打印程序对应的快递打印机只有一台
                    tempReport.PrinterName = strname2;
                    tempReport.DataMember = "订单主表字段";
                    tempReport.DataSource = dsData1;

                    tempReport.CreateDocument();


                    // Pages are moved one by one into a second report so that the panel can show
                    // progress as current/total, for example 3/10.
                    for (int i = 0; i < tempReport.Pages.Count; i++)
                    {
                        MyHelper.ShowOrHideLoadPanelStatus(true, this, "预览中", "预览生成中，请稍候：" + (i + 1).ToString() + "/" + tempReport.Pages.Count.ToString());
                        xtratemp.Pages.Add(tempReport.Pages[i]);
                    }
                    MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                    xtratemp.PrinterName = strname2;
                    // Changes the system default printer to the template's printer before
                    // printing.
                    LocalPrinter.SetDefaultPrinter(strname2);
                    if (isPrintPreview && isContinue)
                        xtratemp.ShowPreview();

                    if (!isPrintPreview && isContinue)
                        xtratemp.Print();

                    //打印完成后标记订单信息
                    if (isContinue && UCQuery.GetAutoTagging())
                    {
                        barButtonItem1_ItemClick_1(sender, e);
                    }
                }
                else
                {
                    MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                    MessageBox.Show("查询结果为空", "提示");
                }
            }
            catch (Exception exp)
            {
                MyHelper.ShowOrHideLoadPanelStatus(false, this, "", "");
                MessageBox.Show("执行打印快递单方法异常：" + exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Works on a copy and returns it merged through MyHelper.DataMerge. It returns false with
        /// a message when the source has no rows or the merge throws; in both cases printData keeps
        /// the unmerged copy, and callers here ignore the result.
        /// </summary>
        public bool ProcessData(DataTable sourcePrintData, out DataTable printData, out string infoMessage)
        {
            infoMessage = null;
            printData = sourcePrintData.Copy();   //拷贝一份处理，因为直接在sourcePrintData进行处理导致打接口测试有问题
            try
            {
                if (sourcePrintData != null && sourcePrintData.Rows.Count > 0)
                {
                    // The two calls differ only in 成交价: with 合并相同产品 on, it is passed as the last
                    // argument; with it off, it is part of the first column list and the last
                    // argument is empty.
                    if (UCQuery.GetMergeSameproducts())  //启用合并相同产品参数
                    {
                        printData = MyHelper.DataMerge(printData, "parentid,条形码,订单编号", "审核备注,产品备注,库位产品备注,库位名称", "优惠,产品总价,订货数量,产品运费,重量小计,成交金额,报价总金额,打折金额,折扣分摊金额", "成交价");
                    }
                    else
                    {
                        printData = MyHelper.DataMerge(printData, "parentid,条形码,订单编号,成交价", "审核备注,产品备注,库位产品备注,库位名称", "优惠,产品总价,订货数量,产品运费,重量小计,成交金额,报价总金额,打折金额,折扣分摊金额", "");
                    }
                }
                else
                {
                    infoMessage = "没有要打印的数据";
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                infoMessage = "处理打印前数据异常：" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取模板列表线程
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Does nothing until loading reports LoadOk. On success it stops itself, hides the
            // panel and re-runs PrintCourier with null event args. On error it starts another load
            // and keeps ticking.
            if (LoadOk)
            {
                if (!LoadError)
                {
                    this.timer1.Enabled = false;
                    MyHelper.ShowOrHideLoadPanel(false, this, "", this.Left, this.Top, this.Width, this.Height, this.Text);
                    PrintCourier(Mygridview, sender, null);
                }
                else
                {
                    SelectExpressList_Thernd();
                    MessageBox.Show("加载快递打印模板列表 失败，正在尝试重新加载");
                }
            }
        }

        /// <summary>
        /// 本地读取打印时的订单信息
        /// </summary>
        /// <returns>返回本地的DataSet数据集合</returns>
        private DataSet GetLocalData(DataTable SelectOrderList)
        {
            // Returns null unless both the data file and the schema file exist. Otherwise it
            // returns a set whose Tables[0] is SelectOrderList itself, which must not already
            // belong to another DataSet, and whose Tables[1] holds copies of the cached detail
            // rows for those orders.
            DataSet ds = null;
            string sFilePath, sSchemaFilePath;
            GetLocalDataPath(out sFilePath, out sSchemaFilePath);
            if (File.Exists(sFilePath) && File.Exists(sSchemaFilePath))
            {
                DataSet dstemp = new DataSet();
                DataTable dMain = new DataTable();
                DataTable dFilter = new DataTable();
                // The schema is read first so the XML loads into typed columns.
                dFilter.ReadXmlSchema(sSchemaFilePath);
                dFilter.ReadXml(sFilePath);
                DataTable dtContainsOrderList = dFilter.Clone();    //用于保存单据选择的DataTable的单据信息
                DataRow[] drNew;
                foreach (DataRow drSelectRow in SelectOrderList.Rows) //获取订单占用的记录
                {
                    // Single quotes are doubled for the filter, so order A'1 is matched as
                    // 订单编号='A''1'.
                    drNew = dFilter.Select("订单编号='" + drSelectRow["订单编号"].ToString().Replace("'", "''") + "'");
                    foreach (DataRow dr in drNew)
                        dtContainsOrderList.Rows.Add(dr.ItemArray);
                }

                dstemp.Tables.Add(SelectOrderList);
                dstemp.Tables.Add(dtContainsOrderList.Copy());
                ds = dstemp;
            }
            return ds;
        }

        /// <summary>
        /// 获取本地存储文件路径
        /// </summary>
        /// <param name="sFilePath">存储的文件全路径的引用</param>
        /// <param name="sSchemaFilePath">对应Schmea架构文件路径</param>
        private static void GetLocalDataPath(out string sFilePath, out string sSchemaFilePath)
        {
            // Both files are per login user in the config folder, for example user u1 gives
            // u1_打印订单明细列表.xml and u1_打印订单明细结构列表.xml.
            sFilePath = EdbPublic.GetConfigPath() + EdbPublic.loginuser + "_打印订单明细列表.xml";
            sSchemaFilePath = EdbPublic.GetConfigPath() + EdbPublic.loginuser + "_打印订单明细结构列表.xml";
        }

        /// <summary>
        /// 根据模板名称获取模板编号
        /// </summary>
        /// <param name="strExpress">模板名称</param>
        /// <param name="dtExpressTemplate">模板列表</param>
        /// <returns>模板编号，未找到时返回空</returns>
        private string SelectTemplateCode(string strExpress, DataTable dtExpressTemplate)
        {
            // Returns the 模板编号 of the first row whose trimmed 模板名称 equals the argument. The
            // argument itself is not trimmed, so "T1 " does not match a stored "T1"; no match
            // gives an empty string.
            string strCode = "";
            for (int i = 0; i < dtExpressTemplate.Rows.Count; i++)
            {
                if (strExpress == dtExpressTemplate.Rows[i]["模板名称"].ToString().Trim())
                {
                    strCode = dtExpressTemplate.Rows[i]["模板编号"].ToString().Trim();
                    break;
                }
            }
            return strCode;
        }
    }
}
