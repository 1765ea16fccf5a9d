/*
 * Refreshes grid-bound work tables after a data load and handles the work toolbar for task flow
 * and print templates. Both TableGrid_Refresh overloads put new rows into the grid's view, update
 * the tree, chart and bound controls tied to the table, and enable or disable controls by whether
 * rows exist. They then run the sound and mode actions coded in the first row. WorkToolBtn_Click
 * routes toolbar items: stop, pause and next close the form, open and print go through
 * btn_appopen_ButtonClick to DevPrint or ExcelPrint, and template upload and download go to the
 * web service, with getModeBts falling back to the database copy. The index of appTsPrintType
 * picks extensions and template names throughout: 1 and 2 mean .repx report layouts, any other
 * index an .xls workbook.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Diagnostics;
using System.Resources;

using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;

using utility = WFPPublic.Utility;
using DevExpress;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Data;

using wfp.classlibrary.Common;
using WFPPublic;
using WFPPublic.Base_Control;
using wfp.classlibrary;
using wfp.Server;
using System.Web.Services;
using System.Net.Cache;
using System.Web;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace wfp
{
    public partial class FormWork : FormBase
    {
        /// <summary>
        /// Static, so one task list is shared by every FormWork; its Running flag makes the toolbar
        /// handlers ask the user before acting while data is still loading.
        /// </summary>
        internal static ThreadList m_TaskList = new ThreadList();
        /// <summary>
        /// Reloads a WFPDataGridView from dataTable and re-wires its row handlers. SaveBackData
        /// runs first, even when the grid is not of that type. Grid events stay disabled from here
        /// until the new data source is set.
        /// </summary>
        internal void TableGrid_Refresh(WFPPublic.IGrid grid, DataTable dataTable, string workTableName)
        {

            // The incoming table is saved before the type check, so a grid of another type still
            // has its data saved but is then left untouched.
            SaveBackData(workTableName, dataTable);
            WFPDataGridView dataGrid = grid as WFPDataGridView;
            if (dataGrid == null)
                return;
            if (dataGrid != null && dataGrid.AccessibleDefaultActionDescription != null)
                dataGrid.AccessibleDefaultActionDescription = "";

            // The current cell is remembered before unbinding resets it, and it is restored only
            // if it still fits the reloaded rows.
            dataGrid.RememberCurrentCell();
            // An existing view is kept and refilled, so its table object stays the same; with no
            // existing view, the new table's DefaultView is bound instead.
            DataView dataView = dataGrid.DataSource as DataView;
            // Mono's DataGridView misses the rows Clear and Merge change in a bound table, so the grid is
            // unbound while the table reloads and bound again below (binding-complete handling is held off
            // while it is empty).
            dataGrid.issubmitEidt = false;
            dataGrid.DataSource = null;
            dataGrid.issubmitEidt = true;
            dataGrid.DisableEvents = true;

            if (dataView != null)
            {
                // The row handlers are unhooked first so that the Clear and Merge below do not run
                // save and delete logic for every reloaded row; they are hooked again further
                // down.
                uninstallDataTableEvents(dataView.Table);
                dataView.Table.Clear();
                dataView.Table.Merge(dataTable);
                // Merge copies rows but keeps the existing column defaults, so each column found
                // in both tables takes the incoming default, while columns only in the old table
                // keep theirs.
                for (int i = 0; i < dataView.Table.Columns.Count; i++)
                {
                    var colname = dataView.Table.Columns[i].ColumnName;
                    if (dataTable.Columns.Contains(colname))
                        dataView.Table.Columns[i].DefaultValue = dataTable.Columns[colname].DefaultValue;
                }
            }
            else
                dataView = dataTable.DefaultView;
            if (dataView != null)
            {
                // Any earlier row filter is cleared so the grid first shows every row; the work
                // table's own filter is applied again below.
                dataView.RowFilter = null;
            }

            dataGrid.DataSource = dataView;
            dataGrid.DisableEvents = false;
            // The remembered cell is restored only when it lies within the new row and column
            // counts and is not the new-row placeholder; for example, a remembered row 5 after a
            // reload to 3 rows is skipped.
            if (dataGrid.Rows.Count > dataGrid.CurrentCellRowIndex && dataGrid.CurrentCellRowIndex > -1 && dataGrid.CurrentCellColIndex > -1 && dataGrid.CurrentCellColIndex < dataGrid.Columns.Count && !dataGrid.Rows[dataGrid.CurrentCellRowIndex].IsNewRow)
            {
                dataGrid.SetCurrentCell(dataGrid.CurrentCellColIndex, dataGrid.CurrentCellRowIndex);
            }
            // CanInsert is set to true on each refresh, whatever it was before.
            WFPWorkTable workTable = m_Work.WorkTables[workTableName];
            workTable.CanInsert = true;
            // The sum row is added only for tables flagged SumRow whose isEdit is 1; it is sorted
            // into place and styled after the rows are bound.
            if (workTable.SumRow && workTable.isEdit == 1)
            {
                DataTable_AddSum(dataView.Table);
                dataGrid.SortSumRow();
                DataGrid_SetSumStyle(dataGrid);
            }

            //根据 m_Work.WorkPanels 是否为 workTable.Objname 的目标表来决定是否deleted rows based on filter
            if (workTable.ISWF)
            {
                // This finds panels whose NextWorkTable names this table; only the first match's
                // WorkTable is passed to FilterSaveTable as the source, with this table as the
                // target.
                DataRow[] dataRow = workTable.FormWork.m_Work.WorkPanels.Select(string.Format("NextWorkTable='{0}'", workTable.Objname));
                if (dataRow != null && dataRow.Length > 0)
                {
                    workTable.FormWork.FilterSaveTable(dataGrid, dataRow[0]["WorkTable"].ToString(), workTable.Objname, workTable);
                }
            }  
          
            string filter;

            // In a workflow table the configured filter is joined with the view's current filter,
            // so StrFilter "A=1" and view filter "B=2" become "A=1 and B=2"; otherwise the
            // configured filter is applied alone.
            if (!string.IsNullOrEmpty(workTable.StrFilter))
            {
                filter = workTable.StrFilter;
                if (workTable.ISWF && !string.IsNullOrEmpty(dataGrid.ViewSource.RowFilter))
                    filter += " and " + dataGrid.ViewSource.RowFilter;
                DataGrid_Filter(dataGrid, filter, workTable);
            }
            // Each handler is removed before it is added, so repeated refreshes leave one
            // subscription per handler, and removing one that is not attached does nothing.
            // Non-workflow tables always get the changed, deleting and deleted handlers.
            if (!workTable.ISWF)
            {
                dataView.Table.RowChanged -= new DataRowChangeEventHandler(TableGrid_SubRow);
                dataView.Table.RowDeleting -= new DataRowChangeEventHandler(TableGrid_DelRow);
                dataView.Table.RowChanged += new DataRowChangeEventHandler(TableGrid_SubRow);
                dataView.Table.RowDeleting += new DataRowChangeEventHandler(TableGrid_DelRow);
                dataView.Table.RowDeleted -= new DataRowChangeEventHandler(deletedRow);
                dataView.Table.RowDeleted += new DataRowChangeEventHandler(deletedRow);
            }
            else
            {
                // Workflow tables get TableGrid_SubRow and TableGrid_DelRow only when both the
                // user right and the SQL flag allow edit or delete, while TableGrid_Save and
                // deletedRow are attached in every case.
                if (workTable.RightEdit && workTable.SqlEdit)
                {
                    dataView.Table.RowChanged -= new DataRowChangeEventHandler(TableGrid_SubRow);
                    dataView.Table.RowChanged += new DataRowChangeEventHandler(TableGrid_SubRow);
                }
                if (workTable.RightDelete && workTable.SqlDelete)
                {
                    dataView.Table.RowDeleting -= new DataRowChangeEventHandler(TableGrid_DelRow);
                    dataView.Table.RowDeleting += new DataRowChangeEventHandler(TableGrid_DelRow);
                }

                
                dataView.Table.RowChanged -= new DataRowChangeEventHandler(TableGrid_Save);
                dataView.Table.RowChanged += new DataRowChangeEventHandler(TableGrid_Save);
                dataView.Table.RowDeleting -= new DataRowChangeEventHandler(TableGrid_Save);
                dataView.Table.RowDeleting += new DataRowChangeEventHandler(TableGrid_Save);
                dataView.Table.RowDeleted -= new System.Data.DataRowChangeEventHandler(deletedRow);
                dataView.Table.RowDeleted += new System.Data.DataRowChangeEventHandler(deletedRow);
            }

            // WorkTableCtrl is a string of letter flags: T for tree, L for line chart, B for bar
            // chart and C for bound controls. Each letter is tested on its own, so "TB" refreshes
            // the tree and the bar chart.
            int treeCtrl = workTable.WorkTableCtrl.IndexOf("T");
            if (treeCtrl >= 0)
            {
                Control[] res = Controls.Find("TV_" + dataView.Table.TableName, true);
                // A missing tree control, or one of another type, returns from the method here, so
                // chart refresh, DisableControls, sorting, focus and CtrlColumnHandle are all
                // skipped.
                if (res.Length == 0)
                    return;
                WFPTreeView TreeCtrl = res[0] as WFPTreeView;
                if (TreeCtrl == null)
                    return;
                // The tree's selection comes from the grid's current row Objname, or from the
                // first visible row when there is none. Setting DataCode then reloads the tree,
                // and the grid is moved to the row of the selected node.
                DataGridViewRow row = dataGrid.CurrentRow;
                if (row != null)
                {
                    TreeCtrl.ToSelectedText = dataGrid.CurrentRow.Cells["Objname"].Value.ToString();
                }
                else
                {
                    if (dataView != null && dataView.Count > 0)
                        TreeCtrl.ToSelectedText = dataView[0]["Objname"].ToString();
                }
                TreeCtrl.DataCode = dataView.Table;
                if (TreeCtrl.SelectedNode != null)
                {
                    dataGrid.SetCurrentRow(TreeCtrl.SelectedNode.Name);
                }
            }

            int lineChartCtrl = workTable.WorkTableCtrl.IndexOf("L");
            if (lineChartCtrl >= 0)
            {
                Control[] res = Controls.Find("LINC_" + dataView.Table, true);
                if (res.Length != 0)
                {
                    WFPGraphCtrl TreeCtrl = res[0] as WFPGraphCtrl;
                    if (TreeCtrl != null)
                        TreeCtrl.Show_LineAny(dataView.Table, workTable.TaskRecord.WorkFieldSet);
                }
            }

            int barChartCtrl = workTable.WorkTableCtrl.IndexOf("B");
            if (barChartCtrl >= 0)
            {
                Control[] res = Controls.Find("BARC_" + dataView.Table, true);
                if (res.Length != 0)
                {
                    WFPGraphCtrl TreeCtrl = res[0] as WFPGraphCtrl;
                    if (TreeCtrl != null)
                        TreeCtrl.Show_BarAny(dataView.Table, workTable.TaskRecord.WorkFieldSet);
                }
            }



            int bindindCtrl = workTable.WorkTableCtrl.IndexOf("C");
            if (bindindCtrl >= 0)
            {
                // This reads values from the bound controls on this form.
                Utility.ReadBindingsValues(this);
            }

            // True is passed when the reloaded table has no rows.
            DisableControls(workTableName, dataView.Table.Rows.Count == 0);

            // Any exception from sorting, focus or the column actions is swallowed here and does
            // not reach the caller.
            try
            {
                // The saved sort for this grid is stored under its name plus "_SortCol", with
                // pvalue holding the column and pjc the direction. It is applied only when the
                // column still exists: pvalue "Code" with pjc "Descending" gives "Code desc", and
                // only the exact text "Ascending" gives Asc.
                DataRow[] colArray = WFPConfig.GetXmlUIStyle(dataGrid.Name + "_SortCol");

                if (colArray != null && colArray.Length > 0 && dataGrid.Columns.Contains(colArray[0]["pvalue"].ToString()))
                {
                    var pvalue = colArray[0]["pjc"] as string;
                    DataView dataViewSor = dataView as DataView;
                    dataViewSor.Sort = string.Format("{0} {1}", colArray[0]["pvalue"], pvalue == "Ascending" ? "Asc" : "desc");
                }
                
                // A non-empty WFPFUN_F in the first row names the control to focus once the data
                // is complete.
                if (dataView.Table.Columns.Contains("WFPFUN_F") && dataView.Table.Rows.Count > 0 &&
                    !string.IsNullOrEmpty(dataView.Table.Rows[0]["WFPFUN_F"].ToString()))
                {
                    dataGrid.ComplateFocuseCtrl = dataView.Table.Rows[0]["WFPFUN_F"].ToString();
                    this.TableGrid_DataComplate_Focuse(dataGrid);
                }

                CtrlColumnHandle(dataView.Table);
            }
            catch {}
        }

        /// <summary>
        /// This detaches every row handler that TableGrid_Refresh attaches, so the table raises
        /// none of them until they are attached again.
        /// </summary>
        private void uninstallDataTableEvents(DataTable dt)
        {
            dt.RowChanged -= new DataRowChangeEventHandler(TableGrid_SubRow);
            dt.RowDeleting -= new DataRowChangeEventHandler(TableGrid_DelRow);
            dt.RowChanged -= new DataRowChangeEventHandler(TableGrid_Save);
            dt.RowDeleting -= new DataRowChangeEventHandler(TableGrid_Save);
            dt.RowDeleted -= new System.Data.DataRowChangeEventHandler(deletedRow);
        }

        /// <summary>
        /// 将数据列进行声音播放及界面刷新控制
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private void CtrlColumnHandle(DataTable dataTable)
        {
            if (dataTable == null)
                return;

            // Only the first row is read for each action column, and each of the three is checked
            // on its own, so one table can play a system sound, play a voice and change the fit
            // mode in one call.
            if (dataTable.Columns.Contains("WFPFUN_W") && dataTable.Rows.Count > 0 && !String.IsNullOrEmpty(dataTable.Rows[0]["WFPFUN_W"].ToString()))
            {
                var wfpdebugPlay=0;

                // A non-numeric WFPFUN_W leaves the value at 0 because TryParse fails, and that 0
                // is still passed to PlaySysSound.
                Int32.TryParse(dataTable.Rows[0]["WFPFUN_W"].ToString(), out wfpdebugPlay);

                Audio.PlaySysSound(wfpdebugPlay);
            }
            //触发音乐
            if (dataTable.Columns.Contains("WFPFUN_V") && dataTable.Rows.Count > 0 && !String.IsNullOrEmpty(dataTable.Rows[0]["WFPFUN_V"].ToString()))
            {
                Audio.PlayVoiSound(dataTable.Rows[0]["WFPFUN_V"].ToString());
            }
            //触发其他
            if (dataTable.Columns.Contains("WFPFUN_M") && dataTable.Rows.Count > 0 && !String.IsNullOrEmpty(dataTable.Rows[0]["WFPFUN_M"].ToString()))
            {
                SearchFitMode(dataTable.Rows[0]["WFPFUN_M"].ToString());
            }
        }

        /// <summary>
        /// Overload for WFPGridControl. It replaces the view's table instead of merging into it
        /// and attaches no row handlers. The tree lookup here uses Objname, not TableName.
        /// </summary>
        internal void TableGrid_Refresh(WFPWorkTable workTable, DataTable dataTable)
        {
            // The view is read before the type check; a grid that is not a WFPGridControl returns
            // with nothing changed.
            DataView dataView = workTable.Grid.ViewSource;
            WFPGridControl grid = workTable.Grid as WFPGridControl;
            if (grid == null)
                return;
            // The view's table is replaced outright, so the previous table's rows and handlers
            // stay with the old object instead of being merged.
            dataView.Table = dataTable;
            if (grid.IsImageGrid)
            {
                grid.LoadColumnImage(dataTable, true);
            }
            string toolWkCtrl = workTable.WorkTableCtrl;
            //图表视图控件
            if (toolWkCtrl.IndexOf("T") != -1)
            {
                // This overload finds the tree by the work table's Objname. A missing tree, or one
                // of another type, returns and skips the chart updates, DisableControls and
                // CtrlColumnHandle.
                Control[] res = Controls.Find("TV_" + workTable.Objname, true);
                if (res.Length == 0 || !(res[0] is WFPTreeView))
                    return;
                WFPTreeView TreeCtrl = res[0] as WFPTreeView;
                // Unlike the other overload, this one sets DataCode without moving the grid to the
                // tree's selected node.
                DataRow row = grid.CurrentRow();
                if (row != null)
                {
                    TreeCtrl.ToSelectedText = row["Objname"].ToString();
                }
                else
                {
                    if (dataView != null && dataView.Count > 0)
                        TreeCtrl.ToSelectedText = dataView[0]["Objname"].ToString();
                }
                TreeCtrl.DataCode = dataTable;
            }
            if (toolWkCtrl.IndexOf("L") != -1)
            {
                Control[] res = Controls.Find("LINC_" + dataTable, true);
                if (res.Length != 0)
                    ((WFPGraphCtrl)res[0]).Show_LineAny(dataTable, workTable.TaskRecord.WorkFieldSet);
            }
            if (toolWkCtrl.IndexOf("B") != -1)
            {
                Control[] res = Controls.Find("BARC_" + dataTable, true);
                if (res.Length != 0)
                    ((WFPGraphCtrl)res[0]).Show_BarAny(dataTable, workTable.TaskRecord.WorkFieldSet);
            }
            // Only this overload handles the P flag, which draws a pie chart with a
            // WFPChartControl.
            if (toolWkCtrl.IndexOf("P") != -1)
            {
                Control[] res = Controls.Find("PIEC_" + dataTable, true);
                if (res.Length != 0)
                    ((WFPChartControl)res[0]).ShowPie(dataTable);
            }

            // Controls are disabled when the new table is empty, then the first-row action columns
            // run.
            DisableControls(workTable.Objname, dataTable.Rows.Count == 0);
            CtrlColumnHandle(dataTable);
        }
        /// <summary>
        /// The WorkAppList combo on the clicked item's owner strip supplies the template code. The
        /// sender must be that toolbar, and a MoveableToolStrip for the hide and show-all actions.
        /// </summary>
        void WorkToolBtn_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            string mycode;
            ToolStrip workTool = sender as ToolStrip;


            string fileName = m_Work.Objjc + UserName + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() +
                              DateTime.Today.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() +
                              DateTime.Now.Second.ToString() + ".xls";
            mycode = ((ToolStripComboBox) e.ClickedItem.Owner.Items["WorkAppList"]).Text;

            // While the shared task list is loading, the user must confirm; answering No leaves
            // every action undone.
            if (m_TaskList.Running)
            {
                DialogResult dr = MessageBox.Show("数据正在加载中...是否继续进行？", "提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dr == DialogResult.No)
                    return;
            }

            // Open and print are handed over before the switch, with the same sender and
            // arguments.
            if (e.ClickedItem.Name == "WorkAppOpen" || e.ClickedItem.Name == "WorkAppPrint")
            {
                btn_appopen_ButtonClick(sender, e);
                return;
            }

            switch (e.ClickedItem.Name)
            {
                // Stop, pause and next each tell the task its outcome and then close the form;
                // back and before do nothing.
                case "WorkStop":
                    m_Task.TaskStop();
                    Close();
                    break;
                case "WorkBack":
                case "WorkBefore":
                    break;
                case "WorkPause":
                    m_Task.TaskPause();
                    Close();
                    break;
                case "WorkNext":
                    m_Task.TaskDone();
                    Close();
                    break;
                case "WorkAppDel":
                    UnVisibleWorkApp((MoveableToolStrip)sender, ((ToolStripComboBox)workTool.Items["WorkAppList"]).Text, m_Work.Objname, (ToolStripComboBox)workTool.Items["WorkAppList"]);
                    break;
                case "WorkAppAll":
                    VisibleAllWorkApp((MoveableToolStrip)sender, (ToolStripComboBox)workTool.Items["WorkAppList"]);
                    break;
                #region 打印事项一

                case "WorkAppAdd":
                    {
                        try
                        {
                            // The user is asked before the selected template is overwritten; any
                            // answer but Yes ends the action.
                            DialogResult dr = MessageBox.Show(Utility.AppMainform, string.Concat("是否更新覆盖模板“", ((ToolStripComboBox)workTool.Items["WorkAppList"]).Text, "”吗？"), "重新定义模板", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (dr != DialogResult.Yes)
                                break;
                            OpenFileDialog dlg = new OpenFileDialog();
                            String strFileExt;
                            if (appTsPrintType.SelectedIndex == 1 || appTsPrintType.SelectedIndex == 2)
                            {
                                dlg.Filter = "报表模板文件(*.repx)|*.repx";
                                strFileExt = "repx";
                            }
                            else
                            {
                                dlg.Filter = "电子表格文件97-2003(*.xls)|*.xls";
                                strFileExt = "xls";
                            }
                            DialogResult dr1 = dlg.ShowDialog();
                            if (dr1 == DialogResult.OK)
                            {
                                // FileShare.ReadWrite lets the file be read even while another
                                // program has it open for writing, and the whole file is read into
                                // memory in one call.
                                FileStream fileStream = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                byte[] outPutFile = new byte[fileStream.Length];
                                BinaryReader br = new BinaryReader(fileStream);
                                br.Read(outPutFile, 0, outPutFile.Length);
                                fileStream.Close();
                                string retUploadFileName = "";
                                string retMsg;
                                // The server name joins Objname, the user name and the selected
                                // template text, and print type 2 puts F before the user name. For
                                // example, Objname T1, user u and template A give 自定模板_T1_u_A or
                                // 自定模板_T1_Fu_A.
                                string AppFile = "自定模板_" + m_Work.Objname + "_" + UserName + "_" + mycode;
                                if (2 == appTsPrintType.SelectedIndex)
                                    AppFile = "自定模板_" + m_Work.Objname + "_F" + UserName + "_" + mycode;
                                // Any item whose text is not 覆盖模板 takes the add path, while that
                                // text takes the overwrite path.
                                if (e.ClickedItem.Text != "覆盖模板")
                                {
                                    // A normal add first uploads the raw bytes through UploadNZ.
                                    // Only when the reply mentions the unrecognised HTTP header
                                    // does it retry with zipped bytes through WFP_SYS_Upload.
                                    retUploadFileName = WFPWS_DataSource.WFP_SYS_UploadNZ(outPutFile, AppFile, strFileExt, out retMsg); //上传模板  zip

                                    if (retMsg.Contains("未能识别 HTTP 头"))
                                        retUploadFileName = WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(outPutFile), AppFile, strFileExt, out retMsg); //上传模板
                                }
                                else
                                {
                                    // The overwrite path uploads zipped bytes and shows any upload
                                    // message. It then has the server copy the file into the
                                    // FileID of the GetWorkApp row at the combo's selected index.
                                    retUploadFileName = WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(outPutFile), AppFile, strFileExt, out retMsg); //上传模板

                                    if (!string.IsNullOrEmpty(retMsg))
                                    {
                                        IOctrl.MsgShow(retMsg, "模板更新");
                                    }

                                    //更新数据库中WFPSYS_File.FiledData，
                                    WFPWS_DataSource.WFP_SYS_FileToDBStream(retUploadFileName, "WFPSYS_File", "FileData", int.Parse(m_Work.GetWorkApp.Rows[((ToolStripComboBox)workTool.Items["WorkAppList"]).SelectedIndex]["FileID"].ToString()), UserName, out retMsg);
                                }

                                // Only the last call's message decides the outcome: an empty
                                // message reports success, and any text is shown as the error.
                                if (!string.IsNullOrEmpty(retMsg))
                                {
                                    IOctrl.MsgShow(retMsg, "模板更新");
                                }
                                else
                                {
                                    MessageBox.Show(Utility.AppMainform, @"更新覆盖模板成功！", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception in this block, including one from a dialog or a
                            // service call, gets the same file-in-use message, with the real text
                            // sent to RaiseErrorMessage.
                            MessageBox.Show(Utility.AppMainform, @"打开模板失败，当前文档正在被使用！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            RaiseErrorMessage(@"打开模板失败：" + ex.Message);
                        }
                    }

                    break;
                #endregion
                case "WorkAppDevEdit":
                    btn_appdevedit_Click(e.ClickedItem, e);
                    break;
                case "WorkAppDown":
                    {
                        string downFileName;
                        // Report layouts are fetched from the server by their composed name alone;
                        // Excel templates go through getModeBts, which can fall back to the
                        // database copy by FileID.
                        if (appTsPrintType.SelectedIndex == 1 || appTsPrintType.SelectedIndex == 2)
                        {
                            downFileName = "自定模板_" + m_Work.Objname + "_" + UserName + "_" + mycode + ".repx";
                            if (2 == appTsPrintType.SelectedIndex)
                                downFileName = "自定模板_" + m_Work.Objname + "_F" + UserName + "_" + mycode + ".repx";
                            var fileDialog = new SaveFileDialog();
                            fileDialog.Filter = @"报表文件(*.repx)|*.repx";
                            fileDialog.FileName = downFileName;
                            if (fileDialog.ShowDialog() == DialogResult.OK)
                            {
                                var arrDown = WFPWS_DataSource.WFP_SYS_Download(downFileName, out var retMsg);
                                if (arrDown != null)
                                {
                                    // FileMode.Create overwrites any file already at the chosen
                                    // path.
                                    FileStream fs = new FileStream(fileDialog.FileName, FileMode.Create);
                                    fs.Write(arrDown, 0, arrDown.Length);
                                    fs.Close();
                                    fs.Dispose();
                                    IOctrl.MsgShow(@"文件下载完成" + "\r\n" + fileDialog.FileName);
                                }
                                else
                                {
                                    IOctrl.MsgShow(@"文件下载失败" + "\r\n");
                                }
                            }
                        }
                        else
                        {
                            byte[] arrDown = null;
                            downFileName = "自定模板_" + m_Work.Objname + "_" + UserName + "_" + mycode + ".xls";
                            var fileDialog = new SaveFileDialog();
                            fileDialog.Filter = @"报表文件(*.xls)|*.xls";
                            fileDialog.FileName = downFileName;
                            if (fileDialog.ShowDialog() == DialogResult.OK)
                            {
                                var downFileID = Utility.GetIntValue(m_Work.GetWorkApp.Rows[((ToolStripComboBox)workTool.Items["WorkAppList"]).SelectedIndex]["FileID"], 0);
                                arrDown = getModeBts(downFileID, downFileName, UserName);
                                try
                                {
                                    if (arrDown != null)
                                    {
                                        FileStream fs = new FileStream(fileDialog.FileName, FileMode.Create);
                                        fs.Write(arrDown, 0, arrDown.Length);
                                        fs.Close();
                                        fs.Dispose();
                                        // The saved workbook is opened with the program the shell
                                        // associates with its extension.
                                        var p = new Process { StartInfo = { FileName = fileDialog.FileName } };
                                        p.Start();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(Utility.AppMainform, @"Excel下载失败，文件不存在或者被占用！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    RaiseErrorMessage(@"Excel打开异常：" + ex.Message);
                                }
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Returns the template bytes, or null. It first downloads by server name, and when that
        /// yields nothing it asks the server to write the FileData stored under downFileID to a
        /// file, then downloads that. The fallback name is Objname, an underscore and the text from
        /// the last underscore on, so 自定模板_T1_u_A.xls with Objname T1 becomes T1__A.xls.
        /// </summary>
        byte[] getModeBts(int downFileID, string serverFilename, string userName)
        {
            var arrDown = default(byte[]);
            try
            {
                arrDown = WFPWS_DataSource.WFP_SYS_Download(serverFilename, out var retMsg);
                if (arrDown == null)
                {
                    // An empty DataSet is zipped and sent along with the request.
                    DataSet outputDataSet = new DataSet();
                    var serverFilename1 = m_Work.Objname + "_" + serverFilename.Substring(serverFilename.LastIndexOf("_"));
                    retMsg = WFPWS_DataSource.WFP_SYS_DBStreamToFile("WFPSYS_File", "FileData", serverFilename1, downFileID, userName, DataCtrl.ZipDataset(outputDataSet), out retMsg);
                    //从服务器压缩文件中下载
                    arrDown = WFPWS_DataSource.WFP_SYS_Download(serverFilename1, out retMsg);
                }
                // A non-empty message from the last service call discards the bytes and returns
                // null, even when some bytes were downloaded.
                if (!string.IsNullOrEmpty(retMsg))
                {
                    IOctrl.MsgShow(@"下载Excel模板异常，可能模板文件已损坏或被占用。", @"Excel下载失败!", 2);
                    RaiseErrorMessage(@"下载Excel模板异常：" + retMsg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported and also return null, so callers only need the null
                // check.
                RaiseErrorMessage(@"获取Excel模板失败：" + ex.Message);
                return null;
            }
            return arrDown;
        }
        /// <summary>
        /// Opens the selected report layout in the designer. The sender must be a ToolStripButton
        /// on a strip that holds TSWorkAppText and WorkAppList. The status label shows 启动. during
        /// the work and is cleared at the end, even when nothing is designed.
        /// </summary>
        void btn_appdevedit_Click(object sender, EventArgs e)
        {
            var but = (ToolStripButton)sender;
            if (m_TaskList.Running)
            {
                DialogResult dr = MessageBox.Show("数据正在加载中...是否继续进行？", "提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dr == DialogResult.No)
                    return;
            }

            ToolStripLabel workAppText = (ToolStripLabel)but.Owner.Items["TSWorkAppText"];
            workAppText.Text = "启动.";
            //打开模板文件，输出文件名自动加入当前用户名
            string GetNewFileName(string fileExt)
            {
                // The date and time fields are appended without padding, so minute 9 gives "9"
                // rather than "09".
                return m_Work.Objjc + UserName + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + fileExt;
            }
            string outFileName = GetNewFileName(".xls");
            string printXml = WFPConfig.xmlConfig_Read("print", "excelprint", "printloc");
            int myIndex = ((ToolStripComboBox)but.Owner.Items["WorkAppList"]).SelectedIndex;
            // Here the code passed on is the combo's selected index as text, not the template text
            // that the toolbar handler uses.
            string mycode = myIndex.ToString();
            int fileid = Utility.GetIntValue(m_Work.GetWorkApp.Rows[((ToolStripComboBox)but.Owner.Items["WorkAppList"]).SelectedIndex]["FileID"], 0);
            string mytext = ((ToolStripComboBox)but.Owner.Items["WorkAppList"]).Text;
            if (1 == appTsPrintType.SelectedIndex || 2 == appTsPrintType.SelectedIndex)
            {
                // The designer opens only when RequestFile returns 0. DevPrint runs with mode 2,
                // and its last argument is 1 for print type 2 and 0 for print type 1.
                if (wfp.classlibrary.Common.WFPPublic.requestserverfile.RequestFile() == 0)
                {
                    outFileName = GetNewFileName(".repx");

                    if (2 == appTsPrintType.SelectedIndex)
                    {
                        outFileName = DevPrint(outFileName, 2, mycode, fileid, mytext, workAppText, 1);
                    }
                    else
                    {
                        outFileName = DevPrint(outFileName, 2, mycode, fileid, mytext, workAppText, 0);
                    }
                }
            }
            else
            {
                // Excel templates are not designed here; the user is told to edit them in Excel.
                MessageBox.Show("请直接在Excel中设计模板！", "提示", MessageBoxButtons.OK);
            }
            workAppText.Text = "";
        }

        /// <summary>
        /// The chosen print type is saved under this work's Objname, so each work keeps its own
        /// choice.
        /// </summary>
        void btn_appPType_SelectedIndexChanged(object sender, EventArgs e)
        {
            WFPConfig.xmlConfig_Save("print", "printtype", m_Work.Objname, appTsPrintType.SelectedIndex.ToString());
        }

        /// <summary>
        /// Report types go to DevPrint with mode 1 for open and 3 for print, and a last argument of
        /// 1 for print type 2 or 0 for type 1. Excel goes to ExcelPrint, then opens or prints the
        /// file it produced.
        /// </summary>
        void btn_appopen_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStrip appTSPrintTemp = sender as ToolStrip;
            ToolStripItem item = e.ClickedItem;

            ToolStripLabel workAppText = (ToolStripLabel)item.Owner.Items["TSWorkAppText"];
            string mycode = ((ToolStripComboBox)item.Owner.Items["WorkAppList"]).Text;
            int myIndex = ((ToolStripComboBox)item.Owner.Items["WorkAppList"]).SelectedIndex;
            string myid = myIndex.ToString();
            string printXml = WFPConfig.xmlConfig_Read("print", "excelprint", "printloc");
            // int.Parse throws on an empty or non-numeric FileID, and this line is outside any
            // try.
            int fileid = int.Parse(m_Work.GetWorkApp.Rows[((ToolStripComboBox)item.Owner.Items["WorkAppList"]).SelectedIndex]["FileID"].ToString());
            string filename = m_Work.Objjc + UserName + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString()
                + DateTime.Today.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
            if (appTsPrintType.SelectedIndex == 2)
            {
                filename += ".repx";
                if (item.Name == "WorkAppOpen")
                {
                    filename = DevPrint(filename, 1, myid, fileid, mycode, workAppText, 1);
                }
                else if (item.Name == "WorkAppPrint")
                {
                    filename = DevPrint(filename, 3, myid, fileid, mycode, workAppText, 1);
                }
            }
            else if (appTsPrintType.SelectedIndex == 1)
            {
                filename += ".repx";
                if (item.Name == "WorkAppOpen")
                {
                    filename = DevPrint(filename, 1, myid, fileid, mycode, workAppText, 0);
                }
                else if (item.Name == "WorkAppPrint")
                {
                    filename = DevPrint(filename, 3, myid, fileid, mycode, workAppText, 0);
                }
            }
            else
            {
                // The Excel path builds a fresh .xls name from the clock instead of extending the
                // name built above.
                filename = m_Work.Objjc + UserName + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".xls";
                filename = ExcelPrint(filename, 1, myid, fileid, mycode, workAppText);
                try
                {
                    // Nothing is opened or printed when no file exists at the path ExcelPrint
                    // returned.
                    if (File.Exists(filename))
                    {
                        if (item.Name == "WorkAppOpen")
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = filename;
                            p.Start();
                        }
                        else if (item.Name == "WorkAppPrint")
                        {
                            // The printer is set from the selected template's text before the file
                            // is sent.
                            Printer_AutoSet(((ToolStripComboBox)appTSPrintTemp.Items["WorkAppList"]).Text);
                            Send2Printer(filename);  //传入打印文件名
                        }
                    }
                }
                catch (Exception ex)
                {
                    IOctrl.MsgShow("打印失败，生成打印文件异常。", "打印失败!", 2);
                    RaiseErrorMessage(@"打印失败：" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Static, so one image set is shared by every FormWork.
        /// </summary>
        private static WFPFormImages m_Images = null;

        /// <summary>
        /// Pairs a target work table with the name of the table it came from. ToString gives the
        /// nested type name, then Objname, Objjc and the source name, for example
        /// "wfp.FormWork+ResultObj:T1-Tab-T0".
        /// </summary>
        class ResultObj
        {
            WFPWorkTable m_WorkTable;
            string m_FromWorkTable;
            public ResultObj(WFPWorkTable workTable, string fromWorkTable)
            {
                m_WorkTable = workTable;
                m_FromWorkTable = fromWorkTable;
            }

            public WFPWorkTable WorkTable
            {
                get { return m_WorkTable; }
                set { m_WorkTable = value; }
            }
            public string FromWorkTable
            {
                get { return m_FromWorkTable; }
                set { m_FromWorkTable = value; }
            }
            public override string ToString()
            {
                return string.Format("{0}:{1}-{2}-{3}", GetType(), WorkTable.Objname, WorkTable.Objjc, m_FromWorkTable);
            }
        }

        /// <summary>
        /// A report layout that disposes itself when its preview window closes.
        /// </summary>
        private class Report : XtraReport
        {
            /// <summary>
            /// ReportPrintTool and its PreviewForm must both be set when this runs; otherwise the
            /// cast gives null and hooking the event throws.
            /// </summary>
            public void RegsiterCloseEven()
            {
                var ps = ReportPrintTool as DevExpress.XtraReports.UI.ReportPrintTool;
                ((Form)ps.PreviewForm).FormClosed += PreviewForm_FormClosed;
            }

            private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
            {
                // Disposing on close frees the report once its preview is gone.
                Dispose();
            }
        }
    }
}
