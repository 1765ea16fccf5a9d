/*
 * Manages the print main form's toolbar display mode, its order-grid events, and the actions
 * started from its menus and bar buttons. A focus change in the order grid stores the focused row
 * handle in SelectRowsNum. The row indicator, the Enter-key jump and the tracking-number edit
 * handlers all read that field. An edit first records the edited column and the old tracking
 * number in grdwList_CustomRowCellEditForEditing. grdwList_CellValueChanged then validates the new
 * value, puts the old one back on failure, and writes an accepted value on a background thread.
 * Marking orders for courier printing checks the ticked rows with CheckSelectOrderValid, sends the
 * order and tracking numbers to the server layer, and refreshes the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace QualeNo
{
    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Sets the same twelve bar items to one paint style chosen by the mode text. It also
        /// rewrites the three menu captions so that only the chosen mode carries the "√ " prefix. A
        /// string that matches no case changes nothing at all.
        /// </summary>
        private void ShowOrHideBarIcon(string type)
        {
            // The cases compare against captions without the check mark, because the callers strip
            // "√ " before passing the text in.
            switch (type)
            {
                case "显示工具栏图标和文字":
                    this.barBtnSelect1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barButtonItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barBtnExpressasingle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barButtonItem14.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.btnRemarkPrint.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barChkPrintPre.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barSubItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barSubItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barCheckItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barSubItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barBtnTemplateSettings.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    this.barBtnIntoSingleNumber1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;

                    // The check mark in the menu caption is the only record of which mode is
                    // active.
                    this.隐藏图标ToolStripMenuItem.Text = "√ 显示工具栏图标和文字";
                    this.隐藏文字ToolStripMenuItem.Text = "只显示工具栏图标";
                    this.只显示工具栏文字ToolStripMenuItem.Text = "只显示工具栏文字";
                    break;
                case "只显示工具栏图标":
                    // CaptionInMenu shows only the glyph on the bar and keeps the caption for menu
                    // display.
                    this.barBtnSelect1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barButtonItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barBtnExpressasingle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barButtonItem14.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.btnRemarkPrint.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barChkPrintPre.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barSubItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barSubItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barCheckItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barSubItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barBtnTemplateSettings.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
                    this.barBtnIntoSingleNumber1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;


                    this.隐藏图标ToolStripMenuItem.Text = "显示工具栏图标和文字";
                    this.隐藏文字ToolStripMenuItem.Text = "√ 只显示工具栏图标";
                    this.只显示工具栏文字ToolStripMenuItem.Text = "只显示工具栏文字";
                    break;
                case "只显示工具栏文字":
                    this.barBtnSelect1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barButtonItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barBtnExpressasingle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barButtonItem14.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.btnRemarkPrint.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barChkPrintPre.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barSubItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barSubItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barCheckItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barSubItem4.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barBtnTemplateSettings.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    this.barBtnIntoSingleNumber1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;

                    this.隐藏图标ToolStripMenuItem.Text = "显示工具栏图标和文字";
                    this.隐藏文字ToolStripMenuItem.Text = "只显示工具栏图标";
                    this.只显示工具栏文字ToolStripMenuItem.Text = "√ 只显示工具栏文字";
                    break;
            }
        }

        private void 隐藏文字ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stripping the mark lets a click on the already-checked item re-apply its own mode.
            // For example, "√ 只显示工具栏图标" becomes "只显示工具栏图标", which still matches a case.
            ShowOrHideBarIcon(this.隐藏文字ToolStripMenuItem.Text.Replace("√ ", ""));
        }

        private void 只显示工具栏文字ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowOrHideBarIcon(this.只显示工具栏文字ToolStripMenuItem.Text.Replace("√ ", ""));
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Each click creates and shows a new non-modal instance, so repeated clicks open
            // several windows.
            QualeNo.View.SortingList.VelteLioSortingListAidForm printform = new QualeNo.View.SortingList.VelteLioSortingListAidForm();
            printform.Show();
        }

        private void 订单打印手工升级ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The updater is launched only when the user answers Yes.
            if (MessageBox.Show("升级操作需要关闭EDB，确定关闭EDB吗？", "升级提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // The executable path is relative, so it is resolved against the process's
                    // current working directory rather than the executable's folder.
                    System.Diagnostics.Process Proc = new System.Diagnostics.Process()
                    {
                        StartInfo = { FileName = @"..\\手动更新.exe", Arguments = "'paramstr1 paramstr2,paramstr3'" }
                    };
                    Proc.Start();
                    // Environment.Exit ends the process right after the updater starts and skips
                    // the form's normal closing. It is reached only if Start did not throw.
                    Environment.Exit(0);
                }
                catch (Exception)
                {
                    // Any exception from Start lands here, for example when the file is not found,
                    // and the application keeps running.
                    MessageBox.Show("找不到升级文件“手动更新.exe”");
                }
            }

        }

        private void grdwList_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // The note panel appears only when the grid has data rows, at least one of the two
            // memo boxes has non-blank text, and the query setting allows notes.
            if (this.grdwList.DataRowCount > 0 && (this.txtBuyers.Text.Trim().Length > 0 || this.txtCustomers.Text.Trim().Length > 0)
                && UCQuery.GetShowNoteMessage())
            {
                this.panel2.Visible = true;
                // Pins the panel to the bottom-right corner of the first split panel with a
                // 15-pixel margin. For example, an 800x600 panel with a 200x100 note gives the
                // location (585, 485).
                this.panel2.Location = new Point(
                    this.splitContainerControl2.Panel1.Width - this.panel2.Width - 15,
                    this.splitContainerControl2.Panel1.Height - this.panel2.Height - 15);
                // BringToFront keeps the note above the grid, which shares the same container.
                this.panel2.BringToFront();
            }
            else
            {
                this.panel2.Visible = false;
            }
        }

        private void grdwList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // SelectRowsNum takes the handle even when it is negative. RowFor and the memo boxes
            // are updated only for non-negative handles.
            int index = e.FocusedRowHandle;
            SelectRowsNum = e.FocusedRowHandle;
            if (index > -1)
            {
                this.DisplayMemo(index);
                RowFor = index;
            }
        }

        /// <summary>
        /// Fills the memo boxes from the given row and reloads the detail tab that is currently
        /// open, then reselects that same tab by index.
        /// </summary>
        private void DisplayMemo(int index)
        {
            try
            {
                // Both memo boxes are refilled only when the buyer-message cell is non-null.
                // Otherwise they keep the previous row's text.
                if (this.grdwList.GetRowCellValue(index, "买家留言") != null)
                {
                    this.txtBuyers.Text = this.grdwList.GetRowCellValue(index, "买家留言").ToString();
                    this.txtCustomers.Text = this.grdwList.GetRowCellValue(index, "客服备注").ToString();
                }

                // The branch is chosen by the tab's trimmed caption text, so renaming a tab page
                // makes its branch stop matching.
                if (this.xtraTabControl1.SelectedTabPage.Text.Trim().ToString() == "产品明细")
                {
                    SelectMX(index);
                    // The fixed indexes 0, 1 and 2 assume the tab pages are ordered 产品明细, 内部便签,
                    // 打印记录.
                    this.xtraTabControl1.SelectedTabPageIndex = 0;
                }
                else if (this.xtraTabControl1.SelectedTabPage.Text.Trim().ToString() == "内部便签")
                {
                    if (this.grdwList.GetRowCellValue(index, "买家ID") != null)
                    {
                        this.txtBuyerId.Text = this.grdwList.GetRowCellValue(index, "买家ID").ToString().Trim();
                    }
                    if (this.grdwList.GetRowCellValue(index, "内部便签") != null)
                    {
                        this.txtMemoHis.Text = this.grdwList.GetRowCellValue(index, "内部便签").ToString().Trim();
                    }
                    this.xtraTabControl1.SelectedTabPageIndex = 1;
                }
                else if (this.xtraTabControl1.SelectedTabPage.Text.Trim().ToString() == "打印记录")
                {
                    // LoadPrintRecord runs on a thread-pool thread, so this method returns before
                    // the print records are loaded.
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(LoadPrintRecord), new System.Object());
                    this.xtraTabControl1.SelectedTabPageIndex = 2;
                }
            }
            catch (Exception ex)
            {
                // An exception from any of the branches above is reported in a message box and
                // does not propagate.
                MessageBox.Show(ex.Message, "提示");
            }

        }

        private void grdwList_RowStyle(object sender, RowStyleEventArgs e)
        {
            GridView view = sender as GridView;
            // Negative handles belong to group rows and other non-data rows, so they keep their
            // default appearance.
            if (e.RowHandle < 0)
                return;
            // Rows are coloured only when the view has a wfpcolor column.
            if (view.Columns["wfpcolor"] != null)
            {
                string styleInfo = view.GetRowCellDisplayText(e.RowHandle, view.Columns["wfpcolor"]);
                // The cell's display text is used as a colour name, such as "Red". An empty value
                // leaves the row's default background unchanged.
                if (styleInfo != "") e.Appearance.BackColor = Color.FromName(styleInfo);// 如果订单有特殊标记，则将背景色改为特殊标记的颜色
            }
        }

        private void barButtonItem13_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Forwards to simpleButton1_Click, so both buttons open the same form.
            simpleButton1_Click(sender, e);
        }

        /// <summary>
        /// 导出当前Grid显示的数据生成一个Execl文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 导出成ExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            QualeNo.Helper.VelteLio.ExcelOperatingHelper oper = new QualeNo.Helper.VelteLio.ExcelOperatingHelper();
            // Exports whichever view last received a mouse-up, grdwList or the summary grid, as
            // tracked in drvMouseClick by the two MouseUp handlers.
            DataTable dt = MyHelper.GetDgvToTable(drvMouseClick, false);
            oper.OutExcelList(dt);
        }

        /// <summary>
        /// 将选择的订单标记为【快递公司打印】
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem1_ItemClick_2(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Answering No cancels the operation before any order is checked.
            if (MessageBox.Show("是否将选择的订单标记为【快递公司打印】？\r\n请到【外接快递模块】执行具体打印。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                return;
            // dtRef has only these two columns. As a result, CheckSelectOrderValid's Contains
            // checks fill only the order and tracking numbers and skip objid and the courier
            // columns.
            DataTable dtRef = new DataTable();
            dtRef.Columns.Add(new DataColumn("订单编号", System.Type.GetType("System.String")));
            dtRef.Columns.Add(new DataColumn("快递单号", System.Type.GetType("System.String")));
            // CheckSelectOrderValid iterates Mygridview, so it must point at the order grid before
            // the check runs.
            Mygridview = this.grdwList;
            // Closing the editor and posting the current row commits a pending cell edit, such as
            // a freshly clicked tick, so that the check reads current values.
            this.grdOrderList.FocusedView.CloseEditor();
            this.grdOrderList.FocusedView.UpdateCurrentRow();
            string err = CheckSelectOrderValid(ref dtRef);
            if (!err.Equals(""))
            {
                MyHelper.ShowMessage("错误", "检查订单条件并获取已选择订单列表错误：\r\n" + err, "错误");
                return;
            }
            // Finds selected orders that already have a tracking number. The user must confirm
            // before those orders are marked as well.
            DataRow[] drr = dtRef.Select("快递单号<>''");
            if (drr.Length > 0)
            {
                if (MessageBox.Show("选择的订单有快递单号，是否继续？", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            if (dtRef.Rows.Count > 0)
            {
                QualeNo.Server.BLL.WFPUSER_T0404ServerBLL bllView = new QualeNo.Server.BLL.WFPUSER_T0404ServerBLL();
                DataSet dsParamValue = new DataSet();
                // The server call receives a copy of dtRef wrapped in a DataSet.
                dsParamValue.Tables.Add(dtRef.Copy());
                err = bllView.ExternalPrint(dsParamValue);
                // A non-empty bllView.Err aborts the operation without refreshing the list.
                // Otherwise the returned text, if any, is shown in place of the success message.
                if (bllView.Err != "")
                {
                    MyHelper.ShowMessage("错误", "检查订单条件并获取已选择订单列表错误：\r\n" + bllView.Err, "错误");
                    return;
                }
                if (!string.IsNullOrEmpty(err))
                {
                    MyHelper.ShowMessage(err);
                }
                else
                {
                    MyHelper.ShowMessage("标记成功。");
                }
                // Reloads the list so that the marked orders show their new state.
                RefreshTheList(sender, e);
            }
            else
            {
                MyHelper.ShowMessage("提示", "没有选择任何订单。", "提示");
            }
        }

        /// <summary>
        /// Walks every row of Mygridview and checks each row whose 选择 cell reads "True". At the
        /// first failed rule it selects that row, stores the message and stops. Rows that passed
        /// before the failure stay in dtRef. Tick and field values are read from Mygridview, while
        /// status values are read from grdwList, so the caller sets both to the same view. An empty
        /// return means every ticked row passed.
        /// </summary>
        private string CheckSelectOrderValid(ref DataTable dtRef)
        {
            string blnSelect;
            string errMsg = "";
            LoadParameter();
            try
            {
                for (int i = 0; i < Mygridview.RowCount; i++)
                {
                    blnSelect = ((System.Object)Mygridview.GetRowCellValue(i, "选择")).ToString();
                    if (blnSelect == "True")
                    {
                        // With finance approval enabled, the status must be 已财务审核. Otherwise it
                        // must be 已确认.
                        if (UCQuery.IsMoneyApproved)
                        {
                            if (((System.Object)grdwList.GetRowCellValue(i, "处理状态")).ToString() != "已财务审核")
                            {
                                errMsg = "选择的订单编号为[" + ((System.Object)grdwList.GetRowCellValue(i, "订单编号")).ToString() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                                int t = i;
                                grdwList.SelectRow(t);
                                break;
                            }
                        }
                        else
                        {
                            if (((System.Object)grdwList.GetRowCellValue(i, "处理状态")).ToString() != "已确认")
                            {
                                errMsg = "选择的订单编号为[" + ((System.Object)grdwList.GetRowCellValue(i, "订单编号")).ToString() + "]的订单状态必须为[已确认]状态！";
                                int t = i;
                                grdwList.SelectRow(t);
                                break;
                            }
                        }
                        // A row passes this check if its payment status is paid or one of the two
                        // pending-refund values, or if its cash-on-delivery cell reads "True" or
                        // "货到付款". For example, an unpaid order whose COD cell is "True" passes.
                        if (((System.Object)grdwList.GetRowCellValue(i, "付款状态")).ToString() != "已付款"
                            && ((System.Object)grdwList.GetRowCellValue(i, "付款状态")).ToString() != "待退款部分退款"
                            && ((System.Object)grdwList.GetRowCellValue(i, "付款状态")).ToString() != "待退款全部退款"
                            && ((System.Object)grdwList.GetRowCellValue(i, "是否货到付款")).ToString() != "True"
                            && ((System.Object)grdwList.GetRowCellValue(i, "是否货到付款")).ToString() != "货到付款")
                        {
                            errMsg = "选择的订单编号为[" + ((System.Object)grdwList.GetRowCellValue(i, "订单编号")).ToString() + "]的订单付款状态必须为[已付款]、[货到付款]、[待退款部分退款]、[待退款全部退款]状态或[货到付款]订单!";
                            int t = i;
                            grdwList.SelectRow(t);
                            break;
                        }
                        // Orders that are on hold are rejected.
                        if (((System.Object)grdwList.GetRowCellValue(i, "是否挂起")).ToString() == "True")
                        {
                            errMsg = "选择的订单编号为[" + ((System.Object)grdwList.GetRowCellValue(i, "订单编号")).ToString() + "]的订单挂起状态必须为[非挂起]状态!";
                            int t = i;
                            grdwList.SelectRow(t);
                            break;
                        }
                        // Orders already flagged as printed are rejected.
                        if (((System.Object)grdwList.GetRowCellValue(i, "已打印")).ToString() == "True")
                        {
                            errMsg = "选择的订单编号为[" + ((System.Object)grdwList.GetRowCellValue(i, "订单编号")).ToString() + "]的订单打印状态必须为[未打印]状态!";
                            int t = i;
                            grdwList.SelectRow(t);
                            break;
                        }

                        // A row is added to dtRef only after it has passed all of the checks
                        // above.
                        DataRow dr = dtRef.NewRow();
                        if (dtRef.Columns.Contains("objid")) dr["objid"] = ((System.Object)Mygridview.GetRowCellValue(i, "objid")).ToString();
                        if (dtRef.Columns.Contains("订单编号")) dr["订单编号"] = ((System.Object)Mygridview.GetRowCellValue(i, "订单编号")).ToString();
                        if (dtRef.Columns.Contains("快递公司")) dr["快递公司"] = ((System.Object)Mygridview.GetRowCellValue(i, "快递公司编号")).ToString();
                        if (dtRef.Columns.Contains("快递公司名称")) dr["快递公司名称"] = ((System.Object)Mygridview.GetRowCellValue(i, "快递公司名称")).ToString();
                        if (dtRef.Columns.Contains("快递单号")) dr["快递单号"] = ((System.Object)Mygridview.GetRowCellValue(i, "快递单号")).ToString();
                        dtRef.Rows.Add(dr);
                    }
                }
                return errMsg;
            }
            catch (Exception ex)
            {
                // After an exception, the method returns whatever errMsg already held. That value
                // is empty unless a rule had already failed.
                MessageBox.Show("订单是否符合打印条件 异常:" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return errMsg;
            }


        }

        private void barButtonItem17_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The query configuration form receives this bar button's caption as its argument.
            QualeNo.View.QueryConfigAidForm Evnt = new QualeNo.View.QueryConfigAidForm(this.barButtonItem17.Caption);
            Evnt.Show();
        }

        /// <summary>
        /// 锁定的汇总 右键按菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdSummaryList_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click records the summary view for export. A click within 30 pixels of the
            // top of the grid hides the context menu.
            if (e.Button == MouseButtons.Right)
            {
                drvMouseClick = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
                if (e.Y < 30) this.contextMenuStrip1.Hide();
            }
        }

        private void grdwList_MouseEnter(object sender, EventArgs e)
        {

        }

        private void grdwList_MouseLeave(object sender, EventArgs e)
        {

        }

        private void grdwList_MouseDown(object sender, MouseEventArgs e)
        {
            // Multi-select is turned on at mouse-down so that a drag can select several rows.
            // grdwList_MouseUp turns it off again afterwards.
            this.grdwList.OptionsSelection.MultiSelect = true;
        }

        private void grdwList_MouseUp(object sender, MouseEventArgs e)
        {
            drvMouseClick = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // When more than one row is selected, each selected row's tick is inverted.
            // Multi-select is then switched off and only the last handle in the array is
            // reselected. For example, selected rows 2, 3 and 4 ticked (T, F, F) become (F, T, T),
            // with row 4 left selected.
            if (this.grdwList.SelectedRowsCount > 1)
            {
                int iSelectRow_Check_Number = 0;
                int[] iSelectRow_Check_Arr = this.grdwList.GetSelectedRows();
                foreach (int iSelectRow_Check in iSelectRow_Check_Arr)
                {
                    iSelectRow_Check_Number = iSelectRow_Check;
                    // The (bool) cast requires the 选择 cell to hold a boolean value.
                    if (!(bool)this.grdwList.GetRowCellValue(iSelectRow_Check, "选择")) this.grdwList.SetRowCellValue(iSelectRow_Check, "选择", true);
                    else this.grdwList.SetRowCellValue(iSelectRow_Check, "选择", false);
                }
                this.grdwList.OptionsSelection.MultiSelect = false;
                this.grdwList.SelectRow(iSelectRow_Check_Number);
            }
        }

        /// <summary>
        /// KeyUp客户回车跳转到快递单号列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdwList_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves the editor down to the tracking number of the next row, so numbers can
            // be typed in sequence.
            if (e.KeyCode == Keys.Enter)
            {
                // ColumnFieldName is the column whose editor was last requested. It is set in
                // grdwList_CustomRowCellEditForEditing.
                if (ColumnFieldName.Equals("快递单号"))
                {
                    // The jump stops at the last row. For example, with RowCount 10 and
                    // SelectRowsNum 9, nothing happens.
                    if (SelectRowsNum + 1 < grdwList.RowCount)
                    {                                //当修改信息的时候记录当前选择的行
                        DevExpress.XtraGrid.Columns.GridColumn gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
                        gridColumn5 = this.grdwList.Columns["快递单号"];
                        // Setting FocusedRowHandle raises FocusedRowChanged, which advances
                        // SelectRowsNum. That is why repeated Enter presses walk down the column
                        // one row at a time.
                        this.grdwList.FocusedRowHandle = SelectRowsNum + 1;           //当前选中行
                        this.grdwList.FocusedColumn = gridColumn5;                    //当前选中列
                        this.grdwList.SelectCell(SelectRowsNum + 1, gridColumn5);     //设置当前选中的行和列
                        this.grdwList.ShowEditor();
                    }
                }
            }
        }

        /// <summary>
        /// 当快递单号被修改的时候挂接事件更新到数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdwList_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // The handler acts only while isUpdateNumber is true and isUpdate is false.
            if (isUpdateNumber)
            {
                if (isUpdate)
                {
                    return;
                }
                // The test uses ColumnFieldName, the column recorded when the editor opened,
                // rather than e.Column.
                if (ColumnFieldName.Equals("快递单号"))
                {
                    LoadParameter();
                    bool flag = true;
                    isLeave = true;
                    if (UCQuery.IsMoneyApproved)
                    {
                        if (grdwList.GetRowCellValue(SelectRowsNum, "处理状态").ToString().Trim() != "已财务审核")
                        {
                            string err = "选择的订单编号为[" + grdwList.GetRowCellValue(SelectRowsNum, "订单编号").ToString().Trim() + "]的订单,启用了[是否启用财务审核]参数，处理状态必须为[已财务审核]状态！";
                            flag = false;
                            // Restoring the old value raises CellValueChanged again. On that
                            // second pass the value equals oldnum, so the message is not shown
                            // twice.
                            if (grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim() != oldnum)
                            {
                                grdwList.SetRowCellValue(SelectRowsNum, "快递单号", oldnum);
                                MyHelper.ShowMessage(err);
                            }
                        }
                    }
                    else
                    {
                        if (grdwList.GetRowCellValue(SelectRowsNum, "处理状态").ToString().Trim() != "已确认")
                        {
                            string err = "选择的订单编号为[" + grdwList.GetRowCellValue(SelectRowsNum, "订单编号").ToString() + "]的订单状态必须为[已确认]状态！";
                            flag = false;
                            if (grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim() != oldnum)
                            {
                                grdwList.SetRowCellValue(SelectRowsNum, "快递单号", oldnum);
                                MyHelper.ShowMessage(err);
                            }
                        }
                    }
                    // The pattern matches any character in the basic CJK ideograph range. For
                    // example, "SF123中" is rejected and "SF123" passes.
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[\u4e00-\u9fa5]");
                    if (ColumnFieldName.Equals("快递单号") && flag != false && r.IsMatch(grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim()))
                    {
                        string err = "快递单号不支持汉字!";
                        flag = false;
                        if (grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim() != oldnum)
                        {
                            grdwList.SetRowCellValue(SelectRowsNum, "快递单号", oldnum);
                            MyHelper.ShowMessage(err);
                        }
                    }

                    if (flag)
                    {
                        // An unchanged value, including one just restored by a failed check, skips
                        // the database write.
                        if (grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim() == oldnum)
                        {
                            return;
                        }
                        foreach (DataRow dr in dtTample.Rows)
                        {
                            if (dr["订单编号"] == grdwList.GetRowCellValue(SelectRowsNum, "订单编号"))
                            {
                                if (oldnum.Equals(grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString()))
                                {
                                    return;
                                }
                            }
                        }
                        // The database write runs on a background thread, so closing the form does
                        // not wait for it. The row values are read here, before the thread starts.
                        string orderNo = grdwList.GetRowCellValue(SelectRowsNum, "订单编号").ToString().Trim();
                        string expressNum = grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim();
                        // UpdateExpressNum receives the two strings captured above, not row
                        // handles, so a later change of focus does not alter what is written.
                        System.Threading.Thread thead = new System.Threading.Thread(delegate() { UpdateExpressNum(orderNo, expressNum); });
                        thead.IsBackground = true;
                        thead.Start();
                        // dtTample is re-pointed at the grid's current data source table after
                        // each accepted edit.
                        dtTample = (DataTable)this.grdOrderList.DataSource;
                    }
                }
            }
        }

        /// <summary>
        /// 当快递单号被修改前记录原来的快递单号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdwList_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            // The edited column and the old tracking number are recorded only when a row is
            // focused. The old number is read from the focused row, SelectRowsNum, rather than
            // from e.RowHandle.
            if (SelectRowsNum > -1)
            {
                ColumnFieldName = e.Column.FieldName;
                oldnum = grdwList.GetRowCellValue(SelectRowsNum, "快递单号").ToString().Trim();
            }
        }

        /// <summary>
        /// 行指示器显示行号并标记当前行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdwList_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            if (e.Info.IsRowIndicator)
            {
                // The indicator shows a one-based row number, so handle 0 displays "1".
                e.Info.DisplayText = (e.RowHandle + 1).ToString();
                if (e.RowHandle == SelectRowsNum)
                {
                    // Image 0 from the indicator images marks the focused row. Index -1 clears the
                    // image on every other row.
                    e.Info.ImageIndex = 0;
                }
                else
                {
                    e.Info.ImageIndex = -1;
                }
            }
        }
        /// <summary>
        /// 热敏打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnThremalPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string errorMsg = string.Empty;
            DataTable dtConfirmPrint = SelectCheckOrderData(ref errorMsg);
            // An error from SelectCheckOrderData takes precedence over the empty-selection check.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                System.Windows.Forms.MessageBox.Show(errorMsg);
                return;
            }
            // Thermal printing accepts between 1 and 500 selected rows. Zero rows or more than 500
            // stops with a message.
            if (dtConfirmPrint == null || dtConfirmPrint.Rows.Count <= 0)
            {
                MessageBox.Show("您尚未选择热敏打印数据！", "提示");
                return;
            }
            else if (dtConfirmPrint != null && dtConfirmPrint.Rows.Count > 500)
            {
                MessageBox.Show("最多选择500条数据进行热敏打印！", "提示");
                return;
            }

            // When the client is not detected, the user is only warned. Choosing OK still opens
            // the print form.
            if (!this.IsThermalPrintStart())
            {
                DialogResult result = MessageBox.Show("您没有安装EMS自助服务客户端，无法使用EMS热敏打印(必须安装EMS自助服务客户端，如果确定可能出现无法预知的结果)。", "提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }

            ZENDAZOThermalPrint.VelteLioThermalForm child = null;
            // The print form receives the selected rows and the finance-approval flag and is shown
            // non-modally.
            child = new ZENDAZOThermalPrint.VelteLioThermalForm(dtConfirmPrint, UCQuery.IsMoneyApproved);
            child.Show();
        }

        /// <summary>
        /// 判断ems热敏模块是否启动
        /// </summary>
        /// <returns></returns>
        private bool IsThermalPrintStart()
        {
            // The list holds a single registry path, so the loop runs once.
            List<string> processNames = new List<string>();
            processNames.Add(@"Software\Microsoft\Windows\CurrentVersion\SharedDLLs");
            foreach (string pName in processNames)
            {
                // Opens the key under HKEY_LOCAL_MACHINE read-only. A missing key gives null, and
                // the method then returns false.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pName, false);
                try
                {
                    if (regKey != null)
                    {
                        foreach (string vName in regKey.GetValueNames())
                        {
                            // SharedDLLs value names are file paths, so any path containing
                            // "emsservice.exe", compared case-insensitively, counts as installed.
                            if (vName.ToLower().Contains("emsservice.exe"))
                            {
                                processNames.Clear();
                                return true;
                            }
                        }
                    }
                }
                finally
                {
                    // The finally block disposes the key even when the method returns early from
                    // inside the loop.
                    if (regKey != null)
                        regKey.Dispose();
                }

            }
            processNames.Clear();
            return false;
        }
    }
}
