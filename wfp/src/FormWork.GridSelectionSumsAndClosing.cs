/*
 * Handles the business form's grid events and its closing sequence. A toolbar button checks or
 * unchecks a grid's selected rows in bulk, and edited rows are saved back to their work table.
 * Related work tables are queued for refresh through m_TaskList by walking each table's
 * comma-separated RefreshWTS list recursively. A child grid is filtered by the source grid's
 * primary-key values. The totals row carries totalFlag = -1: DataTable_AddSum creates it,
 * DataGrid_SetSumStyle paints it, and the save, filter and bulk-select code all check for it.
 * Closing is guarded by the closeing flag, blocks while tasks are still loading, then runs the
 * close command and offers a retry if it fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using wfp.classlibrary;
using wfp.classlibrary.WFP;
using WFPPublic.Base_Control;
using WFPPublic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTab;


namespace wfp
{
    #region 文件说明
    // 关于directx功能的加载方式。
    // 对DirectX方式的加载，主要就是利用AnimateWindow这个API函数实现。 
    // 但是通过查看MSDN资料发现AnimateWindow这个函数有一些限制，具体如下：
    // 1.10 ( flags option) Indicates whether to animate the dialog box. 
    // Warning   Animation does not work if the theme services are disabled for the dialog box or if it contains a manifest. To avoid this behavior, add the following component to the manifest:
    //<name="Microsoft.Windows.Common-Controls"  
    //	version="6.0.0.0"  
    //	processorArchitecture="X86"  
    //	publicKeyToken="6595b6414666f1df"  
    //	language="*"  /> 
    // Forms拒绝了AnimateWindow函数的使用，具体就是在官方说明中指出，如果需要实现Animate效果，就要主动添加一个Manifest。
    // 那么问题来了？如何添加Manifest才能解决这个问题呢？答案就是VS自动添加Manifest。这样生成的程序，包括Dialog在内，可以实现Animate效果。
    #endregion
    
    /// <summary>
    /// 所有业务窗体的基类
    /// </summary>
    public partial class FormWork : FormBase
    {
        #region 表格和视图事件
        /// <summary>
        /// Stores the sorted column name and sort order under the key "&lt;grid name&gt;_SortCol".
        /// When the sort is cleared, SortedColumn is null and the Name access throws. The catch
        /// swallows that, so nothing is stored.
        /// </summary>
        private void TableGrid_Sorted(object sender, EventArgs e)
        {
            try
            {
                WFPDataGridView mydg = (WFPDataGridView)sender;
                WFPConfig.SetReloadXmlUIStyle(mydg.Name + "_SortCol",
                    mydg.SortedColumn.Name, mydg.SortOrder.ToString());
            }
            catch
            {
            }
        }
        #endregion
        /// <summary>
        /// 提示信息窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyContextMenu_Click(object sender, EventArgs e)
        {
            ContextMenuStrip mycm = (ContextMenuStrip)sender;
            mycm.SendToBack();
        }

        /// <summary>
        /// 按钮可以选择表格的行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyToolStripSelItem_Click(object sender, EventArgs e)
        {
            // The 500-row cap applies only when selecting. Clearing the checks has no limit.
            int totalNum = 500;//批量选择数量设置
            int selNum = 0;
            ToolStripButton mysel = (ToolStripButton)sender;
            // The button's AccessibleName holds the grid name. Find_GridControl searches this form
            // and then each opener form in turn.
            WFPDataGridView gtpl = (WFPDataGridView)Find_GridControl(mysel.AccessibleName);
            // "选择" is the preferred check column. The code falls back to "多选" only when "选择" is
            // absent.
            string columnName = "选择";
            if (!gtpl.Columns.Contains("选择"))
            {
                columnName = "多选";
            }
            // Nothing happens when neither check column exists or the grid has no rows.
            if (gtpl.Columns.Contains(columnName) && gtpl.Rows.Count > 0)
            {
                bool bcheck = false;
                // The first entry in SelectedRows decides the direction for the whole batch. If it
                // is checked ("true", case-insensitive), every selected row is cleared; otherwise
                // every selected row is checked.
                if (string.Compare(gtpl[columnName, gtpl.SelectedRows[0].Index].Value.ToString(),
                    "true", true) == 0)
                {
                    bcheck = true;
                }
                // Copies the bound DataRowViews into an array so the loop below works on a fixed
                // list while cells are edited.
                DataRowView[] drvlist = new DataRowView[gtpl.SelectedRows.Count];
                for (int i = 0; i < gtpl.SelectedRows.Count; i++)
                {
                    drvlist[i] = gtpl.SelectedRows[i].DataBoundItem as DataRowView;
                }

                DataTable dt_Choose;
                // With a "多选_value" column, ChooseOrCancelAll gets the target state !bcheck first.
                // If it reports no change, the method returns before any cell is touched and the
                // table events are never removed.
                if (gtpl.Columns.Contains("多选_value"))
                {
                    bool isChange = ChooseOrCancelAll(gtpl, !bcheck, drvlist, out dt_Choose);
                    if (!isChange)
                    {
                        return;
                    }
                    //调用ChooseOrCancelAll方法改变结果集的值类型之前需要移除结果集的属性changing和column_changing,调用完成之后需要重新添加！
                    removeTableEvents(((DataView)gtpl.DataSource).Table);
                }
                foreach (DataRowView drv in drvlist)
                {
                    // Selection stops once 500 rows have been counted. When clearing, this test is
                    // always false.
                    if (selNum >= totalNum && !bcheck)
                    {
                        break;
                    }
                    // A view without a row ends the whole loop rather than skipping one entry.
                    if (drv == null || drv.Row == null)
                    {
                        break;
                    }
                    // The totals row is skipped and is not counted in selNum.
                    if (drv.Row.Table.Columns.Contains("totalFlag"))
                    {
                        if (drv["totalFlag"].ToString() == "-1")
                        {
                            continue;
                        }
                    }
                    if (drv != null && drv.Row != null)
                    {
                        bool b;
                        // TryParse leaves b false for anything other than "True"/"False". An empty
                        // or DBNull cell therefore counts as unchecked.
                        bool.TryParse(drv[columnName].ToString(), out b);
                        // Only rows whose state differs are written. EndEdit commits the view
                        // edit, and AcceptChanges returns the row to Unchanged, so the toggle is
                        // not left as a pending modification.
                        if (b != !bcheck)
                        {
                            drv[columnName] = !bcheck;
                            drv.EndEdit();
                            drv.Row.AcceptChanges();
                        }
                    }
                    // Every visited row is counted, including rows already in the target state. So
                    // 500 selected rows that were all already checked still reach the cap.
                    selNum++;
                }
                if (gtpl.Columns.Contains("多选_value"))
                {
                    // Re-attaches the table events detached before the loop, and only in the same
                    // "多选_value" case.
                    addTableEvents(((DataView)gtpl.DataSource).Table);
                }
                // Reaching exactly 500 also takes this branch. For example, 500 selected rows
                // produce the "at most 500" message rather than the success count.
                if (selNum >= totalNum && !bcheck)
                {
                    MessageBox.Show(Utility.AppMainform, "提示：" + "最多允许批量选择"
                        + totalNum.ToString() + "条记录。",
                        "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The work table key is the grid name with "DG_" removed, e.g. "DG_WT0102001"
                    // gives "WT0102001". When that table has a sum row, the row colours and the
                    // totals style are re-applied after the edits.
                    if (m_Work.WorkTables[gtpl.Name.Replace("DG_", "")].SumRow)
                    {
                        DataGrid_SetSumStyle(gtpl);
                        return;
                    }
                }
                else if (!bcheck)
                {
                    MessageBox.Show(Utility.AppMainform, "提示：" + "成功批量选择" + selNum.ToString() + "条记录。",
                       "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (m_Work.WorkTables[gtpl.Name.Replace("DG_", "")].SumRow)
                    {
                        DataGrid_SetSumStyle(gtpl);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(Utility.AppMainform, "提示：" + "全部取消选择！",
                      "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (m_Work.WorkTables[gtpl.Name.Replace("DG_", "")].SumRow)
                    {
                        DataGrid_SetSumStyle(gtpl);
                        return;
                    }
                }
            }
        }
        /// <summary>
        ///点击Enter获取焦点
        /// </summary>
        /// <param name="sender"></param>
        private void TableGrid_DataComplate_Focuse(WFPDataGridView sender)
        {
            try
            {
                string FocusCtrlName = sender.ComplateFocuseCtrl;
                // The work table name is the part of the target control name starting at "WT_",
                // e.g. "Txt_WT0102" gives "WT0102". A name without "WT_" makes Substring(-1)
                // throw, and the catch ends the method silently.
                string WorkTableName = FocusCtrlName.Substring(FocusCtrlName.IndexOf("WT_"));
                // The target is first sought as a ToolStripTextBox on the work table's toolbar
                // "ToolStrip_<work table>". There it is both focused and its text selected.
                Control[] ctrlArry1 = this.Controls.Find("ToolStrip_" + WorkTableName, true);
                ToolStrip toolstrip;
                if (ctrlArry1.Length > 0)
                {
                    toolstrip = ctrlArry1[0] as ToolStrip;
                    if (toolstrip != null)
                    {
                        if (toolstrip.Items.ContainsKey(FocusCtrlName))
                        {
                            ((ToolStripTextBox)toolstrip.Items[FocusCtrlName]).Focus();
                            ((ToolStripTextBox)toolstrip.Items[FocusCtrlName]).SelectAll();
                            return;
                        }
                    }
                }
                // Otherwise the control is searched for anywhere on the form and cast to TextBox.
                // This path only selects the text; it does not call Focus.
                Control[] ctrlArry = this.Controls.Find(FocusCtrlName, true);
                if (ctrlArry.Length == 0)
                {
                    return;
                }
                ((TextBox)ctrlArry[0]).SelectAll();
            }
            catch
            {

            }
        }
        /// <summary>
        /// 删除显示的文字
        /// </summary>
        /// <param name="ModeName"></param>
        private void SearchFitMode(string ModeName)
        {
            // Looks up the "WorkAppList" combo on the "WorkAppToolBar" toolbar and returns quietly
            // if either is missing or of another type.
            Control[] ctrlArry = this.Controls.Find("WorkAppToolBar", true);
            if (ctrlArry.Length == 0)
            {
                return;
            }
            ToolStrip appToolBar = ctrlArry[0] as ToolStrip;
            if (appToolBar == null)
            {
                return;
            }
            ToolStripComboBox cboResetMode =
                 appToolBar.Items["WorkAppList"] as ToolStripComboBox;
            if (cboResetMode == null)
            {
                return;
            }
            // Every item containing ModeName is assigned in turn, so the last match wins. An empty
            // ModeName matches every item (IndexOf returns 0), which selects the last item.
            for (int i = 0; i < cboResetMode.Items.Count; i++)
            {
                if (cboResetMode.Items[i].ToString().IndexOf(ModeName) >= 0)
                {
                    cboResetMode.Text = cboResetMode.Items[i].ToString();
                }
            }
        }
        #region 工作表保存
        /// <summary>
        ///用户修改工作表刷新临时工作表数据。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableGrid_Save(object sender, DataRowChangeEventArgs e)
        {
            // Handles a DataTable row-change event and saves the whole work table named by the
            // table.
            DataTable dt = (DataTable)sender;
            if (dt == null)
            {
                return;
            }
            // A table carrying the "issubmitEidt" extended property is excluded from auto-save
            // while that property is present.
            if(dt.ExtendedProperties.Contains("issubmitEidt"))
            {
                return;
            }
            string datetablename = dt.TableName;
            if (e.Row.RowState == DataRowState.Detached || e.Row.RowState == DataRowState.Deleted)
            {
                return;
            }
            if (dt.Columns.Contains("totalFlag") && e.Row != null)
            {
                // Equals against a boxed int matches only when the stored value is an Int32 -1.
                // DataTable_AddSum creates totalFlag as int, so its totals row matches, while a
                // string "-1" would not.
                if (Equals(e.Row["totalFlag"], -1))
                {
                    return;
                }
            }
            WorkTable_Save(datetablename);
        }
        #endregion
        #region 任务列表刷新
        /// <summary>
        ///刷新关联工作表界面
        /// </summary>
        /// <param name="workTableName">工作表名称,如果为空则刷新窗体打开估值工作表为关联刷新</param>
        private void refreshWTS(string workTableName = null, object sender = null, bool isFormInitialize = false)
        {
            // The task list is started even when no work table resolves, so tasks already queued
            // still run.
            WFPWorkTable myTable = openOpenerWorkTable(workTableName);
            if (myTable != null)
            {
                // The resolved table is queued first, and then its dependents are registered
                // beneath it.
                m_TaskList.Add(myTable, isFormInitialize, sender);
                addAndRefreshWTS(myTable, myTable.RefreshWTS, isFormInitialize);
            }
            m_TaskList.Start();
        }

        /// <summary>
        /// 添加关位工作表
        /// </summary>
        /// <param name="workTable">父工作表</param>
        /// <param name="refreshWTList">父工作表中的关联工作表</param>
        /// <param name="isFormInitialize">初始化子任务</param>
        internal void addAndRefreshWTS(WFPWorkTable workTable, string refreshWTList, bool isFormInitialize)
        {
            if (string.IsNullOrEmpty(refreshWTList))
            {
                return;
            }
            // Entries are used exactly as split, without trimming. "A, B" passes " B" to the
            // lookup.
            string[] RefreshWTSs = refreshWTList.Split(',');
            if (RefreshWTSs.Length == 0)
            {
                return;
            }
            for (int i = 0; i < RefreshWTSs.Length; i++)
            {
                string wtN = RefreshWTSs[i];
                // Names that do not resolve to a work table are skipped.
                WFPWorkTable myTable = openOpenerWorkTable(wtN);
                if (myTable == null)
                {
                    continue;
                }
                // A workflow table's IfSaveWf flag is cleared before the initialization and
                // duplicate checks. It is cleared even when the table is then skipped.
                if (myTable.ISWF)
                {                    
                    if (myTable.IfSaveWf)
                    {
                        myTable.IfSaveWf = false;                        
                    }
                }
                // During form initialization only tables flagged RunOnLoad or workflow tables are
                // queued.
                if (isFormInitialize)
                {
                    if (!myTable.RunOnLoad && !myTable.ISWF)
                    {
                        continue;
                    }
                }
                // A child is not registered again when both it and its parent are already in the
                // task list. This keeps a pair from being queued twice through repeated or cyclic
                // RefreshWTS references.
                if (m_TaskList.Contains(workTable) &&
                    m_TaskList.Contains(myTable))
                {
                    continue;
                }
                m_TaskList.AddRefreshWorkTable(workTable, myTable, isFormInitialize, null);
                string subRefreshWTS = myTable.RefreshWTS;
                // The child's own name is removed from its list before recursing. For example,
                // "WT2" with RefreshWTS "WT2,WT3" becomes ",WT3", which splits into "" and "WT3".
                // Replace works on substrings, so it also cuts the name out of longer names
                // containing it.
                subRefreshWTS = subRefreshWTS.Replace(wtN, "");
                addAndRefreshWTS(myTable, subRefreshWTS, isFormInitialize);
            }
        }
        #endregion
        /// <summary>
        /// 查询附属相关工作表方法
        /// </summary>
        /// <param name="DT_Source">结果集工作表</param>
        /// <param name="DT_Target">过滤的子表格</param>
        /// <returns></returns>
        private string WorkTable_GetKeys(DataTable DT_Source, DataTable DT_Target)
        {
            // Builds a DataView RowFilter from the source table's primary-key columns that also
            // exist in the target. The values come from the source grid. myFilter_1 holds
            // equalities from the current row, or from row 0 when nothing is selected and there is
            // no current row. myFilter_2 holds OR groups over the selected rows. The two parts are
            // joined with " and ".
            if (DT_Source == null || DT_Source.Rows.Count <= 0)
            {
                return "";
            }
            string FilterResult = "";
            StringBuilder myFilter_1 = new StringBuilder();

            string FilterResult2 = "";
            StringBuilder myFilter_2 = new StringBuilder();
            int inum = 0;
            if (DT_Source == null)
            {
                return null;
            }
            // inum counts key columns already handled. A key column missing from the target also
            // raises it, so the next key gets an " and " prefix. DataGrid_Filter strips such a
            // leading "and".
            foreach (DataColumn dc in DT_Source.PrimaryKey)
            {
                if (!DT_Target.Columns.Contains(dc.ColumnName))
                {
                    inum++;
                    continue;
                }
                #region DataGrid控件检索
                // The grid "DG_<source table>" is looked up once per key column through the opener
                // chain.
                WFPDataGridView mygrid = Find_GridControl("DG_" + DT_Source.TableName) as WFPDataGridView;
                if (mygrid != null)
                {
                    #region 对DataGridView控件判断
                    // The first key column is written without a leading "and".
                    if (inum == 0 && mygrid.Rows.Count > 0)
                    {
                        if (mygrid.CurrentRow == null && mygrid.SelectedRows.Count == 0)
                        {
                            // The cell is read at column index dc.Ordinal. This relies on the
                            // grid's column at that index holding the same key column as the
                            // DataTable.
                            myFilter_1.Append(dc.ColumnName + " ='" + mygrid[dc.Ordinal, 0].Value.ToString() + "'");
                        }
                        else if (mygrid.SelectedRows.Count == 0)
                        {
                            myFilter_1.Append(dc.ColumnName + " ='" + mygrid[dc.Ordinal, mygrid.CurrentRow.Index].Value.ToString() + "'");
                        }
                        int i = 0;
                        foreach (DataGridViewRow dgvr in mygrid.SelectedRows)
                        {
                            // The grid's last row is skipped for this first key's filter only when
                            // it is the slot a grid keeps for adding new rows, that is when
                            // AllowUserToAddRows is set.
                            if (dgvr.Index >= mygrid.Rows.Count - 1 && mygrid.AllowUserToAddRows)
                            {
                                continue;
                            }
                            if (i == 0)
                            {
                                myFilter_2.Append(dc.ColumnName + "='" + mygrid[dc.Ordinal, dgvr.Index].Value.ToString() + "'");
                            }
                            else
                            {
                                myFilter_2.Append(" or " + dc.ColumnName + "='" + mygrid[dc.Ordinal, dgvr.Index].Value.ToString() + "'");
                            }
                            i++;
                        }
                        // Parentheses are added only when more than one selected row contributed.
                        if (i > 1)
                        {
                            myFilter_2.Append(")").Insert(0, "(");
                        }
                    }
                    else if (mygrid.Rows.Count > 0)
                    {
                        if (mygrid.CurrentRow == null && mygrid.SelectedRows.Count == 0)
                        {
                            myFilter_1.Append(" and " + dc.ColumnName + "='" + mygrid[dc.Ordinal, 0].Value.ToString() + "'");
                        }
                        else if (mygrid.SelectedRows.Count == 0)
                        {
                            myFilter_1.Append(" and " + dc.ColumnName + "='" + mygrid[dc.Ordinal, mygrid.CurrentRow.Index].Value.ToString() + "'");
                        }
                        int i = 0;
                        foreach (DataGridViewRow dgvr in mygrid.SelectedRows)
                        {
                            if (dgvr.Index >= mygrid.Rows.Count - 1 && mygrid.AllowUserToAddRows)
                            {
                                continue;
                            }
                            if (i == 0)
                            {
                                myFilter_2.Append(" and (" + dc.ColumnName + "='" + mygrid[dc.Ordinal, dgvr.Index].Value.ToString() + "'");
                            }
                            else
                            {
                                myFilter_2.Append(" or " + dc.ColumnName + "='" + mygrid[dc.Ordinal, dgvr.Index].Value.ToString() + "'");
                            }
                            i++;
                        }
                        if (i > 0)
                        {
                            myFilter_2.Append(")");
                        }
                    }
                    // inum advances only on this DataGridView path. The GridControl branch below
                    // does not change it.
                    inum++;
                    #endregion
                }
                #endregion
                #region GridControl控件检索
                else
                {
                    // For a GridControl only the current data row is used. The fragment always
                    // starts with " and (", e.g. " and (id='5')", which DataGrid_Filter later
                    // trims.
                    WFPGridControl mygc = Find_GridControl("DG_" + DT_Source.TableName) as WFPGridControl;
                    int iint = 0;
                    if (mygc.CurrentDataRow != null)
                    {
                        myFilter_2.Append(" and (" + dc.ColumnName + "='" + mygc.CurrentDataRow[dc.ColumnName].ToString() + "'");
                        iint++;
                    }
                    if (iint > 0)
                    {
                        myFilter_2.Append(")");
                    }
                }
                #endregion
            }
            FilterResult = myFilter_1.ToString();
            FilterResult2 = myFilter_2.ToString();
            // When both parts exist they are joined by " and ". Otherwise only the non-empty one,
            // or "", is returned.
            if (!string.IsNullOrEmpty(FilterResult))
            {
                return FilterResult + (string.IsNullOrEmpty(FilterResult2) ? "" : " and ") + FilterResult2;
            }
            else
            {
                return FilterResult2;
            }
        }
        /// <summary>
        /// 表格过滤
        /// </summary>
        /// <param name="ctrlgrid">过滤的控件</param>
        /// <param name="Str_Filter">过滤的列名字</param>
        /// <param name="myWorkTable">过滤工作表</param>
        private static void DataGrid_Filter(Control ctrlgrid, string Str_Filter, WFPWorkTable myWorkTable)
        {
            // Only a control whose exact type is WFPDataGridView is filtered. Subclasses fail the
            // GetType test and the method returns.
            WFPDataGridView wfpgrid = null;
            if (ctrlgrid.GetType().Equals(typeof(WFPDataGridView)))
            {
                wfpgrid = ctrlgrid as WFPDataGridView;
            }
            if (wfpgrid == null || wfpgrid.ViewSource == null || Str_Filter == null)
            {
                return;
            }
            // Appends the totals row so it stays visible under the filter. In DataView expressions
            // AND binds tighter than OR, so "a and b or totalFlag='-1'" reads as "(a and b) or
            // totalFlag='-1'".
            if (myWorkTable.SumRow && !string.IsNullOrEmpty(Str_Filter) && ((DataView)wfpgrid.DataSource).Table.Columns.Contains("totalFlag"))
            {
                Str_Filter += " or totalFlag='-1'";
            }
            // The first four characters are trimmed and compared case-insensitively. " and" and
            // "and " match "and"; only " or " trims to "or". For example, " and (id='5')" loses
            // its first four characters and becomes " (id='5')".
            if (Str_Filter.Length > 4 &&
                (string.Compare(Str_Filter.Substring(0, 4).Trim(), "and", true) == 0 ||
                  string.Compare(Str_Filter.Substring(0, 4).Trim(), "or", true) == 0))
            {
                // A prefixed filter longer than 6800 characters is replaced by an empty filter,
                // which shows all rows.
                if (Str_Filter.Length > 6800)
                {
                    wfpgrid.ViewSource.RowFilter = "";
                }
                else
                {
                    wfpgrid.ViewSource.RowFilter = Str_Filter.Substring(4, Str_Filter.Length - 4);
                }
            }
            else
            {
                int searchNum = Str_Filter.Length;
                // An unprefixed filter of 6000 characters or more leaves the previous RowFilter in
                // place.
                if (searchNum < 6000)
                {
                    wfpgrid.ViewSource.RowFilter = Str_Filter;
                }
            }
            if (myWorkTable.SumRow)
            {
                // Totals are recomputed after filtering, so the sum row reflects the rows now
                // shown.
                WFPDataGridSumRow.DataGrid_SetTotal(wfpgrid, myWorkTable);
            }
        }
        /// <summary>
        ///筛选过滤
        /// </summary>
        /// <param name="grid">过滤的控件</param>
        /// <param name="SourceWorkTableName">源表</param>
        /// <param name="TargetWorkTableName">目标表</param>
        /// <param name="workTable">过滤工作表</param>
        public void FilterSaveTable(IGrid grid, string SourceWorkTableName, string TargetWorkTableName, WFPWorkTable workTable)
        {
            // Filters only when the source task record has result rows. The target record's result
            // supplies the columns a key must exist in, and the grid is cast to Control for
            // DataGrid_Filter.
            if (m_Task.TaskRecords[SourceWorkTableName].ExecuteResult != null && m_Task.TaskRecords[SourceWorkTableName].ExecuteResult.Rows.Count > 0)
            {
                string Str_Filter = WorkTable_GetKeys(m_Task.TaskRecords[SourceWorkTableName].ExecuteResult, 
                    m_Task.TaskRecords[TargetWorkTableName].ExecuteResult);
                DataGrid_Filter((Control)grid, Str_Filter, workTable);
            }
        }
        /// <summary>
        /// 动态调整工具条距离工作区顶端的高度 
        /// </summary>
        /// <param name="sender">触发本消息的对象</param>
        /// <param name="e">事件信息</param>
        private void ToolBarSplit_Resize(object sender, EventArgs e)
        {
            try
            {
                ((WFPSplitContainer)sender).SplitterDistance = 30;
            }
            catch
            {
            }
        }
        /// <summary>
        /// 固定工作表与工具条的距离
        /// </summary>
        /// <param name="sender">调整大小的对象</param>
        /// <param name="e">绑定的事件</param>
        private void SplitDistance_Resize(object sender, EventArgs e)
        {
            WFPSplitContainer mysp = sender as WFPSplitContainer;
            try
            {
                // The wanted splitter distance is stored as text in AccessibleDescription and
                // defaults to 0. A sender of another type makes mysp null, and the resulting
                // exception is swallowed.
                int splitdis = Utility.GetIntValue(mysp.AccessibleDescription, 0);
                mysp.SplitterDistance = splitdis;
            }
            catch
            {

            }
        }
        /// <summary>
        /// 检索表格控件
        /// </summary>
        /// <param name="DataGridViewName">
        /// 表格名称:格式为DG_WTxxxx,如:DG_WT0102001
        /// </param>
        /// <returns>搜索的窗体对象</returns>
        internal IGrid Find_GridControl(string DataGridViewName)
        {
            // Searches this form's control tree first, then each Opener that is a FormWork. The
            // first match wins, and null is returned when no form has the control. A match that is
            // not an IGrid makes the cast throw.
            for (FormWork fw = this; fw != null; fw = fw.Opener as FormWork)
            {
                Control[] ctrlArry = fw.Controls.Find(DataGridViewName, true);
                if (ctrlArry.Length != 0)
                {
                    return (IGrid)ctrlArry[0];
                }
            }
            return null;
        }
        /// <summary>
        /// 判断是否存在工作表格或者GridControl
        /// </summary>
        /// <param name="workTableName">表格名称</param>
        /// <returns>如果存在表格返回true，否则返回false</returns>
        internal bool HaveGridControl(string workTableName)
        {
            // Unlike Find_GridControl, only this form is searched, and a match counts only when it
            // implements IGrid.
            Control[] ctrlArry = this.Controls.Find("DG_" + workTableName, true);
            return ctrlArry.Length != 0 && ctrlArry[0] is IGrid;
        }

        /// <summary>
        /// 设置Tabhyj控件是否可见
        /// </summary>
        /// <param name="workTableName">工作表名称</param>
        /// <param name="setVisible">设置可见性</param>
        /// <param name="setEnable">设置可用性</param>
        private void VDisable_TabPage(string workTableName, bool setVisible, bool setEnable)
        {
            // A tab page named after the work table, and one named "Panel_<work table>", are
            // removed from their tab controls when either flag is false.
            Control[] ctrlArry = this.Controls.Find(workTableName, true);
            if (ctrlArry.Length != 0 && ctrlArry[0] is WFPTabPage)
            {
                WFPTabPage tabpage = ctrlArry[0] as WFPTabPage;
                WFPTabControl tabcontrol = tabpage.Parent as WFPTabControl;
                if (!setVisible)
                {
                    tabcontrol.TabPages.Remove(tabpage);
                }
                if (!setEnable)
                {
                    tabcontrol.TabPages.Remove(tabpage);
                }
            }
            ctrlArry = this.Controls.Find("Panel_" + workTableName, true);
            if (ctrlArry.Length != 0 && ctrlArry[0] is WFPTabPage)
            {
                WFPTabPage mypanel = ctrlArry[0] as WFPTabPage;
                WFPTabControl mytabcontrol = mypanel.Parent as WFPTabControl;
                if (!setVisible)
                {
                    mytabcontrol.TabPages.Remove(mypanel);
                }
                if (!setEnable)
                {
                    mytabcontrol.TabPages.Remove(mypanel);
                }
            }
            // Buttons "Btn_<work table>" that open this table from other work tables' toolbars are
            // hidden. The WorkPanels rows with NextWorkTable equal to this name identify those
            // buttons. AddHideColumns records each hidden button on its toolbar.
            if (!setVisible || !setEnable)
            {
                DataRow[] dr_act = m_Work.WorkPanels.Select(string.Format(@"NextWorkTable='{0}'", workTableName));
                foreach (DataRow dr in dr_act)
                {
                    ctrlArry = this.Controls.Find("ToolStrip_" + dr["WorkTable"], true);
                    if (ctrlArry.Length != 0 && ctrlArry[0] is MoveableToolStrip)
                    {
                        MoveableToolStrip toolstrip = ctrlArry[0] as MoveableToolStrip;
                        if (toolstrip.Items.ContainsKey("Btn_" + dr["NextWorkTable"]))
                        {
                            toolstrip.Items["Btn_" + dr["NextWorkTable"]].Visible = false;
                            toolstrip.AddHideColumns("Btn_" + dr["NextWorkTable"]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 显示工作表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabPage_Click(object sender, MouseEventArgs e)
        {
            WFPTabPage tp = (WFPTabPage)sender;
            tp.SendToBack();
        }

        #region 合计行相关操作
        /// <summary>
        ///增加合计行
        /// </summary>
        /// <param name="dataTable"></param>
        internal static DataRow DataTable_AddSum(DataTable dataTable)
        {
            // An empty table gets no totals row and no totalFlag column, and null is returned.
            int rowsCount = dataTable.Rows.Count;
            if (rowsCount <= 0)
            {
                return null;
            }
            // Existing totals rows are removed first, so repeated calls leave a single totals row
            // and the sums cover data rows only.
            if (dataTable.Columns.Contains("totalFlag"))
            {
                DataRow[] drs = dataTable.Select("totalFlag= -1");
                if (drs.Length > 0)
                {
                    foreach (DataRow dr in drs)
                    {
                        dataTable.Rows.Remove(dr);
                    }
                }
            }
            else
            {
                dataTable.Columns.Add("totalFlag", typeof(int));
            }
            rowsCount = dataTable.Rows.Count;
            int columnCount = dataTable.Columns.Count;
            bool IsFirst = false;
            DataRow drs_total = dataTable.NewRow();
            #region 根据属性值求和
            StringBuilder stb_numError = new StringBuilder();
            // The first string column is labelled "总计" and other strings are set to "". DateTime
            // columns get MinValue, bool columns false, and all other columns 0. Skipped columns
            // keep these placeholders.
            for (int i = 0; i < columnCount; i++)//对DataRow中的每一列属性进行求和初始化
            {
                if (dataTable.Columns[i].DataType == typeof(string))
                {
                    if (!IsFirst)
                    {
                        drs_total[dataTable.Columns[i]] = "总计";
                        IsFirst = true;
                    }
                    else
                    {
                        drs_total[dataTable.Columns[i]] = "";
                    }
                }
                else if (dataTable.Columns[i].DataType == typeof(DateTime))
                {
                    drs_total[dataTable.Columns[i]] = DateTime.MinValue;
                }
                else if (dataTable.Columns[i].DataType == typeof(bool))
                {
                    drs_total[dataTable.Columns[i]] = false;
                }
                else
                {
                    drs_total[dataTable.Columns[i]] = 0;
                }
            }
            // Columns named objid, Parentid or objorder (case-insensitive) are not summed.
            for (int i = 0; i < columnCount; i++)//按列分别求和
            {
                if (string.Compare(dataTable.Columns[i].ColumnName, "objid", true) == 0 ||
                    string.Compare(dataTable.Columns[i].ColumnName, "Parentid", true) == 0 ||
                    string.Compare(dataTable.Columns[i].ColumnName, "objorder", true) == 0)
                {
                    continue;
                }
                // Each test means "the name ends with this suffix". For example, "毛利率" has length
                // 3 and "率" at index 2 = 3 − 1, so it is skipped, while "率差" is summed. Rates,
                // unit prices, quotes, purchase, sale, market and cost prices, and sort columns
                // keep 0.
                if (dataTable.Columns[i].ColumnName.LastIndexOf("率") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("率") == dataTable.Columns[i].ColumnName.Length - 1)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("单价") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("单价") == dataTable.Columns[i].ColumnName.Length - 2)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("报价") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("报价") == dataTable.Columns[i].ColumnName.Length - 2)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("进货价") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("进货价") == dataTable.Columns[i].ColumnName.Length - 3)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("销售价") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("销售价") == dataTable.Columns[i].ColumnName.Length - 3)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("市场价") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("市场价") == dataTable.Columns[i].ColumnName.Length - 3)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("成本价") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("成本价") == dataTable.Columns[i].ColumnName.Length - 3)
                {
                    continue;
                }
                if (dataTable.Columns[i].ColumnName.LastIndexOf("排序") >= 0 && dataTable.Columns[i].ColumnName.LastIndexOf("排序") == dataTable.Columns[i].ColumnName.Length - 2)
                {
                    continue;
                }
                try
                {
                    // Only Int32, Int64, Single, Double and Decimal columns are summed; other
                    // numeric types such as Int16 keep 0. The filter "true" takes every row. A
                    // column holding only nulls yields DBNull.
                    switch (dataTable.Columns[i].DataType.Name)
                    {
                        case "Int32":
                            drs_total[i] = dataTable.Compute(string.Format("sum([{0}])", dataTable.Columns[i].ColumnName), "true");
                            break;
                        case "Int64":
                            drs_total[i] = dataTable.Compute(string.Format("sum([{0}])", dataTable.Columns[i].ColumnName), "true");
                            break;
                        case "Single":
                            drs_total[i] = dataTable.Compute(string.Format("sum([{0}])", dataTable.Columns[i].ColumnName), "true");
                            break;
                        case "Double":
                            drs_total[i] = dataTable.Compute(string.Format("sum([{0}])", dataTable.Columns[i].ColumnName), "true");
                            break;
                        case "Decimal":
                            drs_total[i] = dataTable.Compute(string.Format("sum([{0}])", dataTable.Columns[i].ColumnName), "true");
                            break;
                    }
                }
                catch (Exception xxx)
                {
                    // When Compute throws, for example on an out-of-range sum, the cell is set to
                    // 0 and the column name is collected in 【】 and logged. One message then lists
                    // every failed column.
                    drs_total[i] = 0;
                    stb_numError.Append(string.Format("【{0}】", dataTable.Columns[i].ColumnName));
                    error.WriteErrLog(string.Format("{2}{0}列合计计算失败:\r\n{1}",
                        dataTable.Columns[i].ColumnName, xxx.Message, dataTable.TableName), "addSubRow");

                }
            }
            drs_total["totalFlag"] = -1;//用来区分总计与数据行
            drs_total.ClearErrors();
            try
            {
                // A failure to add the row is swallowed. The row is still returned in that case,
                // but detached from the table.
                dataTable.Rows.Add(drs_total);
                // AcceptChanges leaves the totals row Unchanged, so it is not treated as a pending
                // edit.
                drs_total.AcceptChanges();
            }
            catch (Exception)
            { }
            if (stb_numError.Length > 0)
            {
                IOctrl.MsgShow(string.Format("{0}数据超出系统要求的范围，合计计算失败！", stb_numError), "合计计算");
            }
            #endregion

            return drs_total;
        }

        /// <summary>
        /// Acts only when the grid has a totalFlag column. Every row gets a 1-based header number
        /// and a back colour: the "wfpcolor" colour when the column exists and the name resolves,
        /// otherwise white. This resets the Salmon colour on a row that is no longer the totals
        /// row.
        /// </summary>
        private static void DataGrid_SetSumStyle(DataGridView dg)
        {
            dg.RowHeadersWidth = 70;
            DataGridViewRow sumRow = null;
            if (dg.Columns.Contains("totalFlag"))
            {
                int ri;
                for (ri = 0; ri < dg.Rows.Count; ri++)
                {
                    // If several rows carry -1, the last one is styled as the totals row.
                    if (Equals(dg.Rows[ri].Cells["totalFlag"].Value, -1))
                    {
                        sumRow = dg.Rows[ri];
                    }

                    if (dg.Columns.Contains("wfpcolor"))
                    {
                        string c = dg.Rows[ri].Cells["wfpcolor"].Value as string;
                        System.Drawing.Color co = System.Drawing.Color.Empty;
                        if (Utility.GetNameColor(c, out co))
                        {
                            if (co != dg.Rows[ri].DefaultCellStyle.BackColor)
                            {
                                dg.Rows[ri].DefaultCellStyle.BackColor = co;
                            }
                            if (dg.Rows[ri].DefaultCellStyle.BackColor == System.Drawing.Color.Salmon)
                            {
                                dg.Rows[ri].DefaultCellStyle.BackColor = co;
                            }
                        }
                        else
                        {
                            dg.Rows[ri].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        }
                    }
                    else
                    {
                        dg.Rows[ri].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    }
                    dg.Rows[ri].HeaderCell.Value = (ri + 1).ToString();
                    dg.Rows[ri].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                if (sumRow == null)
                {
                    return;
                }
                
                // The totals row replaces its number with "合计", becomes read-only and 40 pixels
                // tall, and is painted Salmon.
                sumRow.HeaderCell.Value = "合计";
                sumRow.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                sumRow.ReadOnly = true;
                sumRow.Height =40;
                sumRow.DefaultCellStyle.BackColor = System.Drawing.Color.Salmon;
                // Cells of the columns DataTable_AddSum leaves unsummed, and of DateTime columns,
                // are hidden in the totals row. A near-zero font and a fore colour equal to the
                // Salmon back colour keep the 0 or MinValue placeholder from showing.
                for (int i = 0; i < dg.Columns.Count; i++)
                {
                    if ((dg.Columns[i].Name.LastIndexOf("率") >= 0 && dg.Columns[i].Name.LastIndexOf("率") == dg.Columns[i].Name.Length - 1) ||
                        (dg.Columns[i].Name.LastIndexOf("单价") >= 0 && dg.Columns[i].Name.LastIndexOf("单价") == dg.Columns[i].Name.Length - 2) ||
                        (dg.Columns[i].Name.LastIndexOf("报价") >= 0 && dg.Columns[i].Name.LastIndexOf("报价") == dg.Columns[i].Name.Length - 2) ||
                        (dg.Columns[i].Name.LastIndexOf("进货价") >= 0 && dg.Columns[i].Name.LastIndexOf("进货价") == dg.Columns[i].Name.Length - 3) ||
                        (dg.Columns[i].Name.LastIndexOf("销售价") >= 0 && dg.Columns[i].Name.LastIndexOf("销售价") == dg.Columns[i].Name.Length - 3) ||
                        (dg.Columns[i].Name.LastIndexOf("市场价") >= 0 && dg.Columns[i].Name.LastIndexOf("市场价") == dg.Columns[i].Name.Length - 3) ||
                        (dg.Columns[i].Name.LastIndexOf("成本价") >= 0 && dg.Columns[i].Name.LastIndexOf("成本价") == dg.Columns[i].Name.Length - 3) ||
                        (dg.Columns[i].Name.LastIndexOf("排序") >= 0 && dg.Columns[i].Name.LastIndexOf("排序") == dg.Columns[i].Name.Length - 2) ||
                        dg.Columns[i].ValueType == typeof(DateTime))
                    {
                        sumRow.Cells[i].Style.Font = new System.Drawing.Font("Arial Narrow", (float)1e-010);
                        sumRow.Cells[i].Style.ForeColor = sumRow.DefaultCellStyle.BackColor;
                    }
                }
            }
        }

        #endregion
        internal static void RaiseErrorMessage(string ErrStr)
        {
            // Reports the text through Utility.SetError with "FormWork" as the source.
            Utility.SetError("FormWork", ErrStr, null);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A main form that is not a workflow removes its task flow from the MDI parent by flow
            // ID and user.
            if (m_Work.ISMainForm && !m_WorkFlow.ISWF)
            {
                MDIForm.BGRemoveTaskFlow(m_Work.WorkFlow, m_TaskFlow.TaskFlowID, UserName);
            }
            if (!ISNewWin)
            {
                try
                {
                    // A form that is not a new window removes its "btn_<workflow name>" button
                    // from the MDI status strip. Any error, such as a null MdiParent, is ignored.
                    Control[] cstrArry = this.MdiParent.Controls.Find("MDIForm_status", true);
                    if (cstrArry.Length > 0)
                    {
                        ToolStripItem[] tsbtnArry = ((StatusStrip)cstrArry[0]).Items.Find("btn_" + m_WorkFlow.Objname, true);
                        if (tsbtnArry.Length > 0)
                        {
                            ((StatusStrip)cstrArry[0]).Items.Remove((ToolStripButton)tsbtnArry[0]);
                        }
                    }
                }
                catch
                {
                }
            }
            if (!string.IsNullOrEmpty(m_CloseRefreshWTs))
            {
                // Work tables listed for refresh on close are registered with no parent and
                // outside initialization.
                addAndRefreshWTS(null, m_CloseRefreshWTs, false);
            }
            raiseTaskChanged();
            base.OnFormClosed(e);
            if (m_OwnedNode != null)
            {
                // The owned tree node's Tag is cleared after the base close, which releases the
                // node's link to this form.
                m_OwnedNode.Tag = null;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (closeing)
            {
                return;
            }
            closeing = true;
            // Only a user close goes through the load check and the close command. Other close
            // reasons go straight to the base handler.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = false;
                if (m_TaskList.Running && CloseNum >= 0)
                {

                    // The first attempt while tasks are running is always cancelled with a
                    // warning. Later attempts ask Yes/No, with No as the default.
                    if (CloseNum == 0)//第一次提示
                    {
                        e.Cancel = true;
                        CloseNum++;
                        MessageBox.Show(Utility.AppMainform, "抱歉:页面没有加载完成，不能关闭窗口!",
                            "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        closeing = false;
                        return;
                    }
                    //第二次询问是否强制关闭…      
                    var result = MessageBox.Show(Utility.AppMainform, "页面仍然没有加载完成，建议等待，是否强行关闭？\n(“强行关闭”会带来不可预知的错误)"
                      , "提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;//取消关闭窗体
                        closeing = false;
                        return;
                    }
                    // A forced close skips the close command and the "msg" display below.
                    base.OnFormClosing(e);
                    closeing = false;
                    return;//结束强行关闭窗口的程序
                }
                // The window is hidden before the close command runs. It is shown again only when
                // the command reports an error.
                animateWindow(FormWork.AW_HIDE);
                string sqlInfo = null;
                // A non-empty sqlInfo means the close command failed.
                DataTable dtExcelt = WFPWorkUtility.ExeFormCloseSql(UserName, m_StartForm_WorkType, m_WorkFlow.Objname, m_StartForm_Objname, out sqlInfo);
                if (!string.IsNullOrEmpty(sqlInfo))
                {
                    animateWindow(FormWork.AW_ACTIVE);
                    DialogResult result = MessageBox.Show(Utility.AppMainform, string.Format("关闭命令执行失败：{0}，是否重试？", sqlInfo), "提醒", MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        e.Cancel = true;
                        closeing = false;
                        OnFormClosing(e);
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
                if (dtExcelt != null)
                {
                    if (dtExcelt.Columns.Contains("msg"))
                    {
                        // When the result has a "msg" column, the value from row 0 is shown.
                        IOctrl.MsgShow(dtExcelt.Rows[0]["msg"].ToString(), "msg");
                    }
                }
                // Records whether this close was cancelled.
                CancelClosing = e.Cancel;
            }
            base.OnFormClosing(e);
            closeing = false;
        }
        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="ImgName"></param>
        /// <returns></returns>
        private static System.Drawing.Image GetFormICO(string ImgName)
        {
            // The image list is created once and shared by all forms through the static m_Images.
            // A key not in the list yields null.
            if (m_Images == null)
            {
                m_Images = new WFPFormImages();
            }
            System.Drawing.Image img = m_Images.MyImageLists.Images[ImgName];//标志
            return img;
        }
        /// <summary>
        /// 弹出帮助窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyToolStripHelpItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mymenu = (ToolStripMenuItem)sender;
            try
            {
                // Opens help for the current workflow name. Any exception is ignored.
                WFPConfig.help_Start(m_WorkFlow.Objname);
            }
            catch
            {
            }
        }
    }
}
