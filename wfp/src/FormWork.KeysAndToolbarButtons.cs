/*
 * Gathers the values of a work table's current grid row and of its checked or selected rows, and
 * turns them into arguments for running task SQL. The result is either one [##]-delimited string
 * or a ParaList or WFPParameter set keyed by column name, with a CHK_ prefixed entry per column
 * holding the multi-row values. The keyed variants route by grid type: DevExpress grids go through
 * the GridControl overload, and WFPDataGridView grids go through argsBuilder and its static
 * helpers, which stop while the current row has unsaved changes. NavBtn_Click dispatches toolbar
 * clicks on the first eight characters of the item name to refresh, filter locally, search on the
 * server, add, add a child, delete or save. getCodeData fetches a code table through the web data
 * source, retrying on network errors. Work-table state such as CanInsert, StrFilter and ListArg is
 * shared between these handlers and refreshWTS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DevExpress.XtraGrid;
using wfp.classlibrary;
using WFPPublic.Base_Control;
using WFPPublic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using WFPPublic.BytesQuery;

using DevExpress.XtraNavBar;
using DevExpress.XtraPrinting;

using System.Data.SqlClient;


namespace wfp
{
    public partial class FormWork : FormBase
    {
        /// <summary>
        /// 取得Work数据集内数据表的名称集合
        /// </summary>
        /// <param name="WorkTable">工作集中数据表的名称</param>
        /// <returns>执行任务数据需要的字段</returns>
        internal string WorkTable_GetArgs(string WorkTable)
        {
            // keysb collects [##]-separated 'column','value' pairs taken from one row; Fkeysb
            // collects the CHK_ pairs that list the values of every checked or selected row.
            string keyFname = "";//值
            StringBuilder keysb = new StringBuilder();//值
            string fKeyname = "";//字段
            StringBuilder Fkeysb = new StringBuilder();//字段
            int rowindex = 0;
            
            // Without a task record or a control named DG_ plus the table name there is nothing to
            // read, so an empty string is returned.
            if (!m_Task.TaskRecords.Contains(WorkTable)) return "";
            Control[] ctl = this.Controls.Find("DG_" + WorkTable, true);
            if (ctl.Length == 0) return "";

            // The first match of the recursive search is cast directly, so that control must be a
            // WFPDataGridView.
            WFPDataGridView DG_PWT = (WFPDataGridView)ctl[0];
            DataView dv = DG_PWT.DataSource as DataView;
            // Columns come from the task's execution result, while values are read by the same
            // ordinal from the grid's DataView, so both must share column order. When the view has
            // no rows no column adds anything and the method returns an empty string.
            foreach (DataColumn ddc in m_Task.TaskRecords[WorkTable].ExecuteResult.Columns)
            {
                if (dv.Count > 0)
                {
                    // Each type is written as SQL text: bool as 1 or 0, DateTime as yyyy-MM-dd
                    // (empty when the cell is not a DateTime, e.g. DBNull), and everything else
                    // trimmed with each single quote turned into four.
                    if (DG_PWT.CurrentRow == null)
                    {
                        //当当前行为空的时候，取第一行数据作为参数，兼容当用户新建时，查询当前行要取得信息
                        if (ddc.DataType == typeof(bool))
                        {
                            keysb.Append("[##]'" + ddc.ColumnName + "','" + (dv[0][ddc.Ordinal].ToString() == "True" ? "1" : "0") + "'");
                        }
                        else if (ddc.DataType == typeof(DateTime))
                        {
                            keysb.Append("[##]'" + ddc.ColumnName + "','" + (dv[0][ddc.Ordinal] is DateTime ? ((DateTime)dv[0][ddc.Ordinal]).ToString("yyyy-MM-dd") : "") + "'");
                        }
                        else
                        {
                            // Example: a value it's becomes 'it''''s' after the quote replacement.
                            keysb.Append("[##]'" + ddc.ColumnName + "','" + dv[0][ddc.Ordinal].ToString().Trim().Replace("'", "''''") + "'");
                        }
                    }
                    else
                    {
                        if (ddc.DataType == typeof(bool))
                        {
                            // CurrentRow.Index is used as the DataView index, which relies on the
                            // grid rows appearing in the same order as the view.
                            keysb.Append("[##]'" + ddc.ColumnName + "','" + (dv[DG_PWT.CurrentRow.Index][ddc.Ordinal].ToString() == "True" ? "1" : "0") + "'");
                        }
                        else if (ddc.DataType == typeof(DateTime))
                        {
                            keysb.Append("[##]'" + ddc.ColumnName + "','" + (dv[DG_PWT.CurrentRow.Index][ddc.Ordinal] is DateTime ? ((DateTime)dv[DG_PWT.CurrentRow.Index][ddc.Ordinal]).ToString("yyyy-MM-dd") : "") + "'");
                        }
                        else
                        {
                            keysb.Append("[##]'" + ddc.ColumnName + "','" + dv[DG_PWT.CurrentRow.Index][ddc.Ordinal].ToString().Trim().Replace("'", "''''") + "'");
                        }
                    }

                    // The CHK_ entry opens with one quote; each collected value is wrapped in
                    // doubled quotes and separated by commas, and the closing quote is added after
                    // the loop.
                    Fkeysb.Append("[##]'CHK_" + ddc.ColumnName + "','");
                    rowindex = 0;

                    // A check column named 打印, PRINT, 选择 or SELECT, tested in that order, decides
                    // which rows count; without one, the grid's selected rows are used.
                    if (dv.Table.Columns.Contains("打印") || dv.Table.Columns.Contains("PRINT") || dv.Table.Columns.Contains("选择") || dv.Table.Columns.Contains("SELECT"))
                    {
                        DataColumn ddCol = null;
                        if (dv.Table.Columns.Contains("打印"))
                        {
                            ddCol = dv.Table.Columns["打印"];
                        }
                        else if (dv.Table.Columns.Contains("PRINT"))
                        {
                            ddCol = dv.Table.Columns["PRINT"];
                        }
                        else if (dv.Table.Columns.Contains("选择"))
                        {
                            ddCol = dv.Table.Columns["选择"];
                        }
                        else if (dv.Table.Columns.Contains("SELECT"))
                        {
                            ddCol = dv.Table.Columns["SELECT"];
                        }
                        // Select converts the check column to text and compares it with 'true';
                        // DataTable string comparisons ignore case unless CaseSensitive is set, so
                        // a bool True matches. All rows of the table are scanned, regardless of
                        // the view's filter.
                        DataRow[] trs = dv.Table.Select("CONVERT(" + ddCol.ColumnName + ",'System.String')='true'");
                        foreach (DataRow tr in trs)
                        {
                            if (rowindex == 0)
                            {
                                Fkeysb.Append("''" + tr[ddc.Ordinal].ToString().Trim().Replace("'", "''''") + "''");
                            }
                            else
                            {
                                Fkeysb.Append(",''" + tr[ddc.Ordinal].ToString().Trim().Replace("'", "''''") + "''");

                            }
                            rowindex++;
                        }
                    }
                    else
                    {
                        // The new-row placeholder is skipped so an uncommitted entry line never
                        // contributes a value.
                        foreach (DataGridViewRow DGVR in DG_PWT.SelectedRows)
                        {
                            if (!DGVR.IsNewRow)
                            {
                                if (rowindex == 0)
                                {
                                    Fkeysb.Append("''" + dv[DGVR.Index][ddc.Ordinal].ToString().Trim().Replace("'", "''''") + "''");
                                }
                                else
                                {
                                    Fkeysb.Append(",''" + dv[DGVR.Index][ddc.Ordinal].ToString().Trim().Replace("'", "''''") + "''");

                                }
                                rowindex++;
                            }
                        }
                    }
                    // Example: selected values 1 and 2 give 'CHK_A','''1'',''2'''; with none the
                    // entry becomes 'CHK_A','''''' so the argument is still present.
                    if (rowindex == 0)
                    {
                        Fkeysb.Append("'''''");
                    }
                    else
                    {
                        Fkeysb.Append("'");
                    }
                }
                rowindex++;
            }
            keyFname = keysb.ToString();
            fKeyname = Fkeysb.ToString();
            // Both builders start with a [##] separator, so their first four characters are
            // dropped; the key part and the CHK_ part are joined with one [##] only when the key
            // part is not empty.
            if (!string.IsNullOrEmpty(keyFname))
            {
                keyFname = keyFname.Substring(4, keyFname.Length - 4);
            }
            if (!string.IsNullOrEmpty(fKeyname))
            {
                fKeyname = fKeyname.Substring(4, fKeyname.Length - 4);
            }
            if (!string.IsNullOrEmpty(keyFname))
            {
                return keyFname + "[##]" + fKeyname;
            }
            else
            {
                return fKeyname;
            }

        }

        /// <summary>
        /// 取得Work集内数据表的关键字数据
        /// </summary>
        /// <param name="gridControl">指定的网格</param>
        /// <param name="workTable">工作集中数据表的名称</param>
        /// <returns>执行任务数据需要的字段</returns>
        private ParaList WorkTable_GetKeys(GridControl gridControl, string workTable)
        {
           
            // A null grid yields null while a missing task record yields an empty list, so callers
            // must handle both.
            if (gridControl == null) return null;
            
            int rowIndex = 0;
            ParaList arg = new ParaList();
            List<object> chkValues = new List<object>();

            if (!this.m_Task.TaskRecords.Contains(workTable))
        {
            return arg;
        }
            if (gridControl == null) return arg;
            DataRow dr = null;
            DataView dv = gridControl.DataSource as DataView;
            // The current row is used, or the first row when nothing is current; a grid that is
            // not a WFPGridControl is treated as a WFPGridMultilayerControl.
            if (dv != null && dv.Count > 0)
            {
                if (gridControl is WFPGridControl)
                {
                    dr = (gridControl as WFPGridControl).CurrentRow();
                    if (dr == null && (gridControl as WFPGridControl).RowCount() > 0)
                {
                        dr = (gridControl as WFPGridControl).GetDataRow(0);
                    }
                }
                else
                {
                    dr = (gridControl as WFPGridMultilayerControl).CurrentRow();
                    if (dr == null && (gridControl as WFPGridMultilayerControl).RowCount() > 0)
                    {
                        dr = (gridControl as WFPGridMultilayerControl).GetDataRow(0);
                    }
                }
                
                // A non-empty view with no obtainable row returns the empty list.
                if (dr == null)
                    {
                    return arg;
                }
            }
    
            // Reached with no row only when the view is missing or empty, which yields null rather
            // than an empty list.
            if (dr == null)
            {
                return null;
            }

            // Only primary key columns of the execution result become arguments; values are read
            // by ordinal from the grid's row, so the grid table must share that column order.
            foreach (DataColumn dc in this.m_Task.TaskRecords[workTable].ExecuteResult.PrimaryKey)
            {
                object key = dr[dc.Ordinal];

                // Only string values are escaped, each single quote becoming four; numbers, dates
                // and DBNull are passed unchanged.
                string strKey = key as string;
                if (strKey != null)
                {
                    key = strKey.Replace("'", "''''");
                }

                arg.AddParameter(dc.ColumnName, key);

                rowIndex = 0;
                // The list is recreated for each key column so each CHK_ array holds only that
                // column's values; without a check column it stays empty rather than falling back
                // to selected rows.
                chkValues = new List<object>();

                if (dv.Table.Columns.Contains("打印") || dv.Table.Columns.Contains("PRINT") || dv.Table.Columns.Contains("选择") || dv.Table.Columns.Contains("SELECT"))
                {
                    DataColumn ddCol = null;
                    if (dv.Table.Columns.Contains("打印"))
                    {
                        ddCol = dv.Table.Columns["打印"];
                    }
                    else if (dv.Table.Columns.Contains("PRINT"))
                    {
                        ddCol = dv.Table.Columns["PRINT"];
                    }
                    else if (dv.Table.Columns.Contains("选择"))
                    {
                        ddCol = dv.Table.Columns["选择"];
                    }
                    else if (dv.Table.Columns.Contains("SELECT"))
                    {
                        ddCol = dv.Table.Columns["SELECT"];
                    }
                    // Rows whose check column reads true are taken from the whole table, and their
                    // values are added without quote escaping.
                    DataRow[] trs = dv.Table.Select("CONVERT(" + ddCol.ColumnName + ",'System.String')='true'");
                    foreach (DataRow tr in trs)
                    {
                        chkValues.Add(tr[dc.Ordinal]);    
                        rowIndex++;
                    }

                }


                // Example: with key Objid and rows 3 and 5 checked, the list gets Objid set to the
                // current row's value and CHK_Objid set to {3, 5}.
                arg.AddParameter("CHK_" + dc.ColumnName, chkValues.ToArray());
                rowIndex++;
            }

            return arg;
        }

        /// <summary>
        /// 取得Work集内数据表的复选数据
        /// </summary>
        /// <param name="WorkTable">工作集中数据表的名称</param>
        /// <returns>Work集内数据表的复选数据</returns>
        private ParaList WorkTable_GetKeys(string WorkTable, out string infoMessage)
        {
            // Starts as null, and argsBuilder also leaves it null, so callers receive null.
            infoMessage = null;//Grid集合鼠标点击无数据，初始化值，无信息提采

            // Work tables backed by a DevExpress GridControl use the grid overload, whose null
            // result for an empty view is passed straight back.
            if (m_Work.WorkTables.Contains(WorkTable) && m_Work.WorkTables[WorkTable].Grid is GridControl)
            {
                return WorkTable_GetKeys(m_Work.WorkTables[WorkTable].Grid as GridControl, WorkTable);
            }

            int rowIndex = 0;
            ParaList arg = new ParaList();
            List<object> chkValues = new List<object>();

            if (!m_Task.TaskRecords.Contains(WorkTable)) return arg;

            // Other grids are located by the control name DG_ plus the table name and cast to
            // WFPDataGridView.
            Control[] ctl = this.Controls.Find("DG_" + WorkTable, true);
            if (ctl.Length == 0) return arg;

            WFPDataGridView DG_PWT = (WFPDataGridView)ctl[0];

            // Without an execution result there are no key columns to read, so the empty list is
            // returned.
            if (m_Task.TaskRecords[WorkTable].ExecuteResult == null) return arg;
            // The same chkValues list is passed for every key column.
            foreach (DataColumn ddc in m_Task.TaskRecords[WorkTable].ExecuteResult.PrimaryKey)
            {
                // argsBuilder returns false when the current row has unsaved changes; the keys
                // gathered so far are then returned after addkey_check runs with chk_多选, and the
                // remaining key columns are not read.
                if (!argsBuilder(arg, chkValues, DG_PWT, ddc, out infoMessage))
                {
                    DataView dv = DG_PWT.DataSource as DataView;
                    if (dv != null && dv.Table != null)
                    {
                        addkey_check(dv.Table, arg, "chk_多选");
                    }
                    return arg;
                }
                rowIndex++;
            }

            DataView dataView = DG_PWT.DataSource as DataView;

            // addkey_check runs on the grid's table on both the normal and the early return path.
            if (dataView != null && dataView.Table != null)
            {
                addkey_check(dataView.Table, arg, "chk_多选");
            }

            return arg;
        }
        #region 把从事件代码段里面拆出来的代码

        /// <summary>
        /// Adds one key column's value and its CHK_ array to list. Returns false only when the
        /// current row is not Unchanged, after reporting that data must be saved first; every other
        /// case, including a missing DataView, returns true.
        /// </summary>
        private static bool argsBuilder(ParaList list, List<object> chkValues, WFPDataGridView DG_PWT, DataColumn ddc, out string infoMessage)
        {
            infoMessage = null;//Grid集合鼠标点击无数据，初始化值，无信息提采

            DataView dataView = DG_PWT.DataSource as DataView;
            if (dataView == null) return true;
            // An empty view gets a type-based default from countZero and no CHK_ entry.
            if (dataView.Count == 0)
            {
                countZero(list, ddc);

            }
            else
            {
                if (DG_PWT.CurrentRow == null)
                {
                    currentRowNull(list, dataView, ddc);
                }
                else
                {
                    // Any RowState other than Unchanged (Added, Modified, Deleted, Detached) stops
                    // here, so keys are built only from rows with no pending edits.
                    if (dataView[DG_PWT.CurrentRow.Index].Row != null && dataView[DG_PWT.CurrentRow.Index].Row.RowState != DataRowState.Unchanged)
                    {
                        RaiseErrorMessage("请先保存数据！");
                        infoMessage = null;//Grid集合鼠标点击无数据，初始化值，无信息提采
                        return false;
                    }
                    else
                    {
                        buildArgs(list, dataView, DG_PWT.CurrentRow.Index, ddc);
                    }
                }
                // Without a check column, the caller's chkValues list is added as it stands; with
                // one, a fresh list is filled by printOrSelect, so the checked rows replace
                // whatever the caller passed.
                int inRow = 0;
                if (dataView.Table.Columns.Contains("打印") || dataView.Table.Columns.Contains("PRINT") || dataView.Table.Columns.Contains("选择") || dataView.Table.Columns.Contains("SELECT"))
                {
                    chkValues = new List<object>();
                    inRow = printOrSelect(chkValues, dataView, ddc, inRow);
                }

                list.AddParameter("CHK_" + ddc.ColumnName, chkValues.ToArray());
            }
            return true;
        }

        /// <summary>
        /// Appends the given column's value from each selected, non-placeholder grid row, escaping
        /// quotes in strings, and returns j increased by the number of values added. Grid row
        /// indexes are used as DataView indexes, so both must be in the same order.
        /// </summary>
        private static int argsTonext(List<object> chkValues, DataGridView dg, DataView dv, DataColumn ddc, int j)
        {
            foreach (DataGridViewRow DGVR in dg.SelectedRows)
            {
                if (!DGVR.IsNewRow)
                {
                    object Value = dv[DGVR.Index][ddc.Ordinal];

                    string strValue = Value as string;
                    if (strValue != null)
                    {
                        Value = strValue.Replace("'", "''''");
                    }

                    chkValues.Add(Value);
                    j++;
                }
            }
            return j;
        }

        /// <summary>
        /// Fills chkValues with the column's value from every row whose check column reads true,
        /// choosing the first present of 打印, PRINT, 选择 and SELECT. Callers must first confirm that
        /// one of these exists, since ddCol is otherwise null. Returns j plus the count of rows
        /// added.
        /// </summary>
        private static int printOrSelect(List<object> chkValues, DataView dv, DataColumn ddc, int j)
        {
            DataColumn ddCol = null;
            if (dv.Table.Columns.Contains("打印"))
            {
                ddCol = dv.Table.Columns["打印"];
            }
            else if (dv.Table.Columns.Contains("PRINT"))
            {
                ddCol = dv.Table.Columns["PRINT"];
            }
            else if (dv.Table.Columns.Contains("选择"))
            {
                ddCol = dv.Table.Columns["选择"];
            }
            else if (dv.Table.Columns.Contains("SELECT"))
            {
                ddCol = dv.Table.Columns["SELECT"];
            }
            // Rows are taken from the whole table, irrespective of the view's filter or sort.
            DataRow[] tr = dv.Table.Select("CONVERT(" + ddCol.ColumnName + ",'System.String')='true'");
            foreach (DataRow drow in tr)
            {
                if (drow != null)
                {
                    object ttt = drow[ddc.Ordinal];

                    string strValue = ttt as string;
                    if (strValue != null)
                    {
                        ttt = strValue.Replace("'", "''''");
                    }

                    chkValues.Add(ttt);
                    j++;
                }
            }
            return j;
        }

        /// <summary>
        /// Adds the column's value from the view row at rowIndex, or adds nothing when the index is
        /// past the end of the view.
        /// </summary>
        private static void buildArgs(ParaList list, DataView dv, int rowIndex, DataColumn ddc)
        {
            if (rowIndex >= dv.Count)
            {
                return;
            }

            object Value = dv[rowIndex][ddc.Ordinal];
            string strValue = Value as string;
            // DateTime columns are sent as yyyy-MM-dd HH:mm:ss text, which then goes through the
            // quote replacement like any other string; the cast requires the cell to hold a
            // DateTime.
            if (ddc.DataType.Name == "DateTime")
            {
                strValue = ((DateTime) Value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (strValue != null)
            {
                Value = strValue.Replace("'", "''''");
            }

            list.AddParameter(ddc.ColumnName, Value);
        }

        /// <summary>
        /// Used when the grid has rows but no current row. The first view row supplies the value,
        /// with string quotes escaped but, unlike buildArgs, no DateTime formatting.
        /// </summary>
        private static void currentRowNull(ParaList list, DataView dv, DataColumn ddc)
        {
            object Value = dv[0][ddc.Ordinal];

            string strValue = Value as string;
            if (strValue != null)
            {
                Value = strValue.Replace("'", "''''");
            }

            list.AddParameter(ddc.ColumnName, Value);
        }

        /// <summary>
        /// Supplies a placeholder when the view has no rows: 0 for bool and for Int32, decimal,
        /// Double and float, a fixed DateTime for dates, and an empty string for any other type
        /// such as Int64 or Guid.
        /// </summary>
        private static void countZero(ParaList list, DataColumn ddc)
        {
            if (ddc.DataType == typeof(bool))
            {
                list.AddParameter(ddc.ColumnName, 0);
            }
            else if (ddc.DataType == typeof(DateTime))
            {
                list.AddParameter(ddc.ColumnName, new DateTime(1900, 1, 1));
            }
            else if (ddc.DataType == typeof(Int32) || ddc.DataType == typeof(decimal) || ddc.DataType == typeof(Double) || ddc.DataType == typeof(float))
            {
                list.AddParameter(ddc.ColumnName, 0);
            }
            else
            {
                list.AddParameter(ddc.ColumnName, "");
            }
        }
        #endregion


        /// <summary>
        /// 取得工作表参数
        /// </summary>
        /// <param name="srcWorkTable">工作表</param>
        /// <returns>工作表参数</returns>
        private WFPParameter[] getParameters(WFPWorkTable srcWorkTable)
        {
            // Returns null when the work table, its task record or its grid is missing, and an
            // empty array when the grid shows no rows.
            if (srcWorkTable == null)
            {
                return null;
            }

            string workTable = srcWorkTable.Objname;
            if (!m_Task.TaskRecords.Contains(workTable))
            {
                return null;
            }

            IGrid grid = srcWorkTable.Grid;
            if (grid == null)
            {
                return null;
            }

            List<WFPParameter> parameters = new List<WFPParameter>();
            // For each execution-result column, two parameters are added: its value from the
            // current data row (or the first view row) and a CHK_ array. Values are passed as
            // objects without quote escaping.
            foreach (DataColumn ddc in m_Task.TaskRecords[workTable].ExecuteResult.Columns)
            {
                if (grid.ViewSource.Count > 0)
                {
                    if (grid.CurrentDataRow == null)
                    {
                        parameters.Add(new WFPParameter(ddc.ColumnName, grid.ViewSource[0][ddc.Ordinal]));
                    }
                    else
                    {
                        parameters.Add(new WFPParameter(ddc.ColumnName, grid.CurrentDataRow[ddc.Ordinal]));
                    }

                    List<object> chkValues = new List<object>();
                    DataColumn ddCol = null;
                    if (grid.ViewSource.Table.Columns.Contains("打印"))
                    {
                        ddCol = grid.ViewSource.Table.Columns["打印"];
                    }
                    else if (grid.ViewSource.Table.Columns.Contains("PRINT"))
                    {
                        ddCol = grid.ViewSource.Table.Columns["PRINT"];
                    }
                    else if (grid.ViewSource.Table.Columns.Contains("选择"))
                    {
                        ddCol = grid.ViewSource.Table.Columns["选择"];
                    }
                    else if (grid.ViewSource.Table.Columns.Contains("SELECT"))
                    {
                        ddCol = grid.ViewSource.Table.Columns["SELECT"];
                    }
                    // With a check column, rows whose column reads true are collected from the
                    // whole table; without one, the grid's selected data rows are used, unlike the
                    // GridControl overload of WorkTable_GetKeys, which leaves the array empty.
                    if (ddCol != null)
                    {
                        DataRow[] trs = grid.ViewSource.Table.Select("CONVERT(" + ddCol.ColumnName + ",'System.String')='true'");
                        foreach (DataRow tr in trs)
                        {
                            chkValues.Add(tr[ddc.Ordinal]);
                        }
                    }
                    else
                    {
                        foreach (DataRow drow in grid.SelectedDataRows)
                        {
                            chkValues.Add(drow[ddc.Ordinal]);
                        }
                    }

                    // Example: columns Objid and Name with nothing selected give four parameters:
                    // Objid, CHK_Objid (empty), Name and CHK_Name (empty).
                    parameters.Add(new WFPParameter("CHK_" + ddc.ColumnName, chkValues.ToArray()));
                }
            }

            return parameters.ToArray();
        }

        private void toolStripButtonT_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the screen position of the pointer when a toolbar button is pressed, kept in
            // the form field wMousePosition.
            wMousePosition = Control.MousePosition;
        }

        private void ToolStripMenuItemhelp_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem thisitem;
            Point wAppTopL = Control.MousePosition;
            Point wstart;
            wstart = new Point(wAppTopL.X - this.Location.X, 10);

            thisitem = (ToolStripMenuItem)sender;
            {
                // Help opens only when the menu's owner is tagged with exactly a WFPTStripButton
                // (GetType().Equals excludes subclasses); the button's Name selects the help
                // entry.
                if (thisitem.Owner.Tag != null && thisitem.Owner.Tag.GetType().Equals(typeof(classlibrary.WFPTStripButton)))
                {
                    classlibrary.WFPConfig.help_Start(((classlibrary.WFPTStripButton)thisitem.Owner.Tag).Name);
                }
            }
        }

        private void BuildControls_search(DataTable myWorkFieldSet, ToolStrip myToolStrip)
        {
        }

        #region 取代码表内容方法
        /// <summary>
        /// Loads a code table's rows. A name in the #WT_…# form runs that work-table SQL directly;
        /// any other non-empty name runs WT_SYS_ShowCodeTable with the table name after
        /// DBSwitch_Done. Returns null for an empty name or when no data comes back.
        /// </summary>
        private DataTable getCodeData(string Fcode)
        {
            String errMsg;
            int trytimes = 0;//尝试次数
            DataTable dt = null;
            if (Fcode.IndexOf("#WT_") == 0)
            {
                // Strips the first and last character: for #WT_ABC# (length 8), Remove(0,1) gives
                // WT_ABC#, and Remove(6,1) then drops the trailing #, giving WT_ABC.
                string Fwtname = Fcode.Remove(0, 1).Remove(Fcode.Length - 2, 1);
                do
                {
                    DataSet ds = classlibrary.WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.UseWtname, WorkType.Show, m_WorkFlow.Objname, Fwtname, 0, null, classlibrary.WFPConfig.Login_Usr, out errMsg);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // The rows are read from the second table of the returned set (index 1).
                        dt = ds.Tables[1];
                    }
                    trytimes++;
                    // Stops after a success (no error message) or once the attempt count exceeds
                    // WFPConfig.trytimes; otherwise it retries only while the error mentions 网络问题.
                    if (trytimes > classlibrary.WFPConfig.trytimes || string.IsNullOrEmpty(errMsg)) break;
                } while (errMsg.Contains("网络问题"));
            }
            else if (!string.IsNullOrEmpty(Fcode))
            {
                string TableName = Fcode;
                string dbname = classlibrary.WFPConfig.DBSwitch;

                // The table name is adjusted for the configured database through DBSwitch_Done
                // before being passed as the CodeTableName parameter.
                TableName = DataCtrl.DBSwitch_Done(TableName, dbname);

                do
                {
                    ParaList srclist = new ParaList();
                    srclist.AddParameter("CodeTableName", TableName);//CodeTableName

                    DataSet ds = classlibrary.WFPWSDataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.UseWtname, WorkType.Show, m_WorkFlow.Objname, "WT_SYS_ShowCodeTable", 0, srclist, classlibrary.WFPConfig.Login_Usr, out errMsg);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        dt = ds.Tables[1];
                    }
                    // Same retry rule as the work-table branch: it repeats while attempts stay
                    // within WFPConfig.trytimes and the error text contains 网络问题.
                    trytimes++;
                } while (trytimes <= classlibrary.WFPConfig.trytimes && (!string.IsNullOrEmpty(errMsg) && errMsg.Contains("网络问题")));

            }
            return dt;
        }
        #endregion

        /// <summary>
        /// 快捷导航条按钮Click时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavBtn_Click(object sender, ToolStripItemClickedEventArgs e)
        {
            // The overflow button of a narrow toolbar only opens the drop-down of the items that don't fit.
            if (e.ClickedItem is ToolStripOverflowButton) return;

            #region 确定弹框 取消操作步骤

            // The clicked item's AccessibleName carries the work table name, which also names its
            // grid as DG_ plus that name.
            string WorkTableName = e.ClickedItem.AccessibleName;
            IGrid grid = Find_GridControl("DG_" + WorkTableName);
            ToolStrip ToolStripMenu_Op = sender as ToolStrip;
            classlibrary.WFPTStripButton sBtn = e.ClickedItem as classlibrary.WFPTStripButton;


            // Links to another work table are ignored by this handler, whether marked by the
            // button type or by a WFPButType held in Tag.
            if (sBtn != null && sBtn.ButType == classlibrary.WFPTStripButton.WFPButType.WorkTableLink)
            {
                return;
            }

            if (e.ClickedItem.Tag != null && (classlibrary.WFPTStripButton.WFPButType)e.ClickedItem.Tag == classlibrary.WFPTStripButton.WFPButType.WorkTableLink)
            {
                return;
            }

            // A non-blank AccessibleDefaultActionDescription is shown as a Yes/No prompt, and No
            // cancels the action before any dispatch.
            if (e.ClickedItem.AccessibleDefaultActionDescription != null && !string.IsNullOrEmpty(e.ClickedItem.AccessibleDefaultActionDescription.Trim()))
            {
                DialogResult DR_Yes_No = MessageBox.Show(ToolStripMenu_Op, e.ClickedItem.AccessibleDefaultActionDescription, "提示", MessageBoxButtons.YesNo);
                if (DR_Yes_No == DialogResult.No)
                {
                    return;
                }
            }
            string objjc = null;

            #endregion

            // Dispatch uses the first eight characters of the item name, so each prefix such as
            // AllDBtn_ or UpdaBtn_ is exactly eight characters long; unknown prefixes do nothing.
            switch (e.ClickedItem.Name.Substring(0, 8))
            {
                #region 全表刷新 AllDBtn_
                // AllDBtn_ differs from ExeCBtn_ only by setting AllDataBtn before the shared
                // refreshWorkTable call.
                case "AllDBtn_":
                    AllDataBtn = true; //全表刷新型标记
                    objjc = refreshWorkTable(e, WorkTableName, grid, objjc);
                    break;
                #endregion
                #region 刷新AllDBtn_和执行ExeCBtn_单行下拉
                case "ExeCBtn_":
                    objjc = refreshWorkTable(e, WorkTableName, grid, objjc);
                    
                    break;
                #endregion
                #region 过滤
                case "FiltBtn_":
                    // Filtering runs locally on the grid's DataView; searching (SearBtn_) instead
                    // stores the text as a server argument and reloads.
                    performFilter(WorkTableName, (WFPDataGridView)grid, ToolStripMenu_Op);
                    break;
                #endregion
                #region 搜索
                case "SearBtn_":
                    performSearch(e, WorkTableName, ToolStripMenu_Op, ref objjc);
                    break;
                #endregion
                #region 添加
                // If validateInput fails the handler returns at once. Otherwise pending edits are
                // ended, new rows get Parentid 0 as a default when that column exists, the table's
                // CanInsert is cleared, and a new row is added for editing.
                case "AddeBtn_":
                    IsRefershBtnRow = false;//ADD刷新行记录
                    if (!validateInput(sBtn))
                    {
                        return;
                    }
                    WFPDataGridView adg = grid as WFPDataGridView;
                    if (adg == null) break;
                    DataView adv = adg.ViewSource;
                    try
                    {
                        if (!adg.EndEdit()) break;
                        if ((adg.DataSource as DataView).Table.Columns.Contains("Parentid"))
                        {
                            (adg.DataSource as DataView).Table.Columns["Parentid"].DefaultValue = "0";
                        }
                        if (m_Work.WorkTables.Contains(WorkTableName))
                        {
                            classlibrary.WFPWorkTable m_WorkTable = m_Work.WorkTables[WorkTableName];
                            m_WorkTable.CanInsert = false;
                        }
                        addNewRowAndEdit(adg, adv);
                    }
                    catch (Exception aex)
                    {
                        // RejectChanges is applied to the whole table, so every unsaved change in
                        // it, not only the new row, is undone.
                        adv.Table.RejectChanges();
                        MessageBox.Show("添加数据失败：请检查您的数据格式是否正确！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        RaiseErrorMessage("添加数据失败：" + aex.Message);
                    }
                    IsRefershBtnRow = false;
                    break;
                #endregion
                #region 添加并编辑
                case "AddcBtn_":
                    IsRefershBtnRow = false;//ADD刷新行记录
                    if (!validateInput(sBtn))
                    {
                        return;
                    }
                    WFPDataGridView dg = grid as WFPDataGridView;
                    if (dg == null) break;
                    if (dg.EndEdit())
                    {
                        // When the grid has rows and focus sits on the new-row placeholder, the
                        // current cell is cleared, leaving no current row, so Parentid below keeps
                        // its previous default.
                        if (dg.Rows.Count > 1 && (dg.CurrentCell != null && (dg.CurrentRow.IsNewRow)))
                        {
                            dg.CurrentCell = null;
                        }
                        // With Parentid and Objid columns present, the new row's Parentid defaults
                        // to the current row's Objid, making it a child of that row; the grid cell
                        // index is taken from the table column index, so both orders must match.
                        if ((dg.DataSource as DataView).Table.Columns.Contains("Parentid") && (dg.DataSource as DataView).Table.Columns.Contains("Objid"))
                        {
                            if(dg.CurrentRow!=null)
                              (dg.DataSource as DataView).Table.Columns["Parentid"].DefaultValue = dg.CurrentRow.Cells[(dg.DataSource as DataView).Table.Columns.IndexOf("Objid")].Value.ToString();
                        }
                        if (m_Work.WorkTables.Contains(WorkTableName))
                        {
                            classlibrary.WFPWorkTable m_WorkTable = m_Work.WorkTables[WorkTableName];
                            m_WorkTable.CanInsert = false;
                        }
                        DataView dv= dg.DataSource as DataView;
                        try
                        {
                            addNewRowAndEdit(dg,dv);
                        }
                        catch (Exception ex)
                        {
                            dv.Table.RejectChanges();
                            MessageBox.Show((IWin32Window)Utility.AppMainform, "打开子节点数据失败！请检查数据格式！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            RaiseErrorMessage("打开子节点数据失败：" + ex.Message);
                        }
                    }
                    break;
                #endregion
                #region 删除
                case "DeleBtn_":
                    // The work table becomes the task's current one before anything else, even if
                    // the deletion is then cancelled.
                    m_Task.CurrentWorkTable = WorkTableName;
                    WFPDataGridView DG_PWT = grid as WFPDataGridView;
                    if (DG_PWT != null)
                    {
                        if (DG_PWT.CurrentCell != null)
                        {
                            // The new-row placeholder and a row whose header reads 合计 are never
                            // deleted; the placeholder case returns, and the 合计 case just leaves
                            // the switch.
                            if (DG_PWT.CurrentRow.IsNewRow) return;
                            
                            if ((DG_PWT.CurrentCell != null && DG_PWT.CurrentRow.HeaderCell.Value != null) && DG_PWT.CurrentRow.HeaderCell.Value.ToString() == "合计")
                                break;

                            // The confirmation dialog defaults to No (Button2).
                            DialogResult DR_Dle = MessageBox.Show((IWin32Window)Utility.AppMainform, "确认删除本记录吗？", "实际数据删除确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (DR_Dle == DialogResult.Yes)
                            {
                                // The bound row is deleted through its DataRowView: Mono's Rows.Remove first
                                // commits the grid's pending new row and leaves the current row in place.
                                DataRowView delRow = DG_PWT.CurrentRow.DataBoundItem as DataRowView;
                                if (delRow != null) delRow.Delete();
                                else DG_PWT.Rows.Remove(DG_PWT.CurrentRow);
                            }
                        }
                    }
                    break;
                #endregion
                #region 更新
                case "UpdaBtn_":
                    // Saving ends grid editing and commits the current row locally only when it
                    // has no RowError. Then, for work tables that are not workflow-driven or that
                    // allow SQL editing, it runs the table's SQL and reloads the grid with the
                    // result.
                    if(validateInput(sBtn))
                    {
                        WFPDataGridView tdg = grid as WFPDataGridView;
                        if (tdg == null) { break; }
                        this.ensureWriteValue(tdg);
                        
                        try
                        {
                            if (tdg.EndEdit())
                            {
                                DataView dv = tdg.DataSource as DataView;
                                if (dv == null) break;

                                // The current cell is remembered before the row is committed and
                                // the grid is reloaded by TableGrid_Refresh.
                                tdg.RememberCurrentCell();
                                DataGridViewRow dgr = tdg.CurrentRow;
                                if (dgr == null) break;

                                DataRowView dd = dgr.DataBoundItem as DataRowView;
                                if (dd == null || dd.Row == null) break;
                                dd.EndEdit();
                                if (string.IsNullOrEmpty(dd.Row.RowError))
                                {
                                    // AcceptChanges marks the row Unchanged, which argsBuilder
                                    // requires before it will build keys from that row.
                                    dd.Row.AcceptChanges();
                                }
                                else
                                {
                                    break;
                                }

                                WFPWorkTable m_WorkTable = null;

                                if (!m_Work.WorkTables.Contains(WorkTableName)) break;
                                m_WorkTable = m_Work.WorkTables[WorkTableName];
                                m_WorkTable.CanInsert = true;

                                if (m_WorkTable.ISWF == false || m_WorkTable.SqlEdit)
                                {
                                    // Reaching this point means RowError was empty, so isDataPoss
                                    // alone decides whether WorkTable_Exe runs.
                                    if (m_WorkTable.isDataPoss || !string.IsNullOrEmpty(dd.Row.RowError))
                                    {
                                        string DestMsgInfo = null;
                                        string DestErrorMsg = null;
                                        // Errors from WorkTable_Exe are shown together with the
                                        // info message, but the grid is refreshed with the
                                        // returned table either way.
                                        DataTable dt = m_WorkTable.FormWork.WorkTable_Exe(m_WorkTable, out DestMsgInfo, out DestErrorMsg);
                                        if (!string.IsNullOrEmpty(DestErrorMsg))
                                        {
                                            IOctrl.MsgShow(DestErrorMsg, DestMsgInfo);
                                        }

                                        TableGrid_Refresh(tdg, dt, WorkTableName);
                                    }
                                }
                            }
                        }
                        catch (Exception tEx)
                        {
                            // A NoNullAllowedException message is shown as plain information; any
                            // other failure shows a generic save error and is reported through
                            // RaiseErrorMessage.
                            if (tEx is NoNullAllowedException)
                            {
                                MessageBox.Show((IWin32Window)Utility.AppMainform, tEx.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show((IWin32Window)Utility.AppMainform, "数据保存失败！关键字段录入不全，或新录入数据格式不正确！", "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                RaiseErrorMessage("数据保存失败：" + tEx.Message);
                            }
                            try
                            {
                                // After a failure, the table's filter and list arguments are
                                // cleared and it is reloaded through refreshWTS; any exception
                                // during that reload is swallowed.
                                if (m_Work.WorkTables.Contains(WorkTableName))
                                {
                                    classlibrary.WFPWorkTable m_WorkTable = m_Work.WorkTables[WorkTableName];
                                    objjc = m_WorkTable.Objjc;
                                    m_WorkTable.StrFilter = "";
                                    m_WorkTable.ListArg.Clear();
                                    
                                    refreshWTS(WorkTableName, e.ClickedItem, false);
                                }
                            }
                            catch 
                            { 
                            }
                        }
                    }
                    break;
                #endregion
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns the toolbar's keyword and column choice into a server-side search argument and
        /// reloads the work table from page 1, returning the keyword as sent.
        /// </summary>
        private string performSearch(ToolStripItemClickedEventArgs e, string WorkTableName, ToolStrip sender_ToolStrip, ref string objjc)
        {
            #region 确定过滤
            string DG_T = sender_ToolStrip.Items["FiltTxt_" + WorkTableName].Text;

            // The placeholder text 输入关键字 counts as no keyword, and an empty keyword with no column
            // or 全部 chosen becomes the marker #WFPFilter#.
            if (DG_T == "输入关键字") { DG_T = ""; }

            string testStr = sender_ToolStrip.Items["FiltSel_" + WorkTableName].Text;
            if (DG_T == "")
            {
                if (string.IsNullOrEmpty(testStr) || testStr == "全部")
                    DG_T = "#WFPFilter#";
            }

            if (m_Work.WorkTables.Contains(WorkTableName))
            {
                classlibrary.WFPWorkTable m_WorkTable = m_Work.WorkTables[WorkTableName];
                objjc = m_WorkTable.Objjc;
                m_WorkTable.StrFilter = "";
                m_WorkTable.ListArg.Clear();
                // The argument is named after the chosen column, or WFPFilter for 全部 or no choice,
                // and single quotes in the keyword become %. Example: column Name with keyword a'b
                // gives Name = a%b.
                m_WorkTable.ListArg.AddParameter(string.IsNullOrEmpty(testStr) || testStr == "全部" ? "WFPFilter" : testStr, DG_T.Replace("'", "%"));

                // The page index is replaced with 1 so the search starts from the first page.
                m_WorkTable.ListPar.Remove("SYSPageIndex");
                m_WorkTable.ListPar.AddParameter("SYSPageIndex", 1);
                m_WorkTable.CanInsert = true;
                m_WorkTable.IsFilter = true;

                // The same keyword and argument name are kept on the work table as
                // ToolStripFiltText and ToolStripSearchText.
                m_WorkTable.ToolStripFiltText = DG_T.Replace("'", "%");
                m_WorkTable.ToolStripSearchText = string.IsNullOrEmpty(testStr) || testStr == "全部" ? "WFPFilter" : testStr;
                refreshWTS(WorkTableName, e.ClickedItem, false);
            }
            #endregion

            return DG_T;
        }

        /// <summary>
        /// Builds a DataView row filter from the toolbar's keyword and column, applies it locally
        /// and stores it in the table's StrFilter. A null grid returns null without filtering.
        /// </summary>
        private string performFilter(string WorkTableName, WFPDataGridView grid, ToolStrip sender_ToolStrip)
        {
            if (grid == null)
                return null;
            string DG_T = sender_ToolStrip.Items["FiltTxt_" + WorkTableName].Text;
            if (DG_T == "输入关键字") { DG_T = ""; }
            string DG_S = sender_ToolStrip.Items["FiltSel_" + WorkTableName].Text;

            string DG_F = "";
            // Single quotes are doubled for the filter literal, unlike the % substitution used by
            // the server search.
            string DG_Q = DG_T.Replace("'", "''");
            // For 全部 or no column, every column is OR-ed into a LIKE test, with non-string columns
            // converted to text first.
            if (string.IsNullOrEmpty(DG_S) || DG_S == "全部")
            {
                DG_S = "";
                foreach (DataColumn ddc in grid.ViewSource.Table.Columns)
                {
                    if (ddc.DataType.ToString() != "System.String")
                    {
                        DG_S = DG_S + " or  CONVERT([" + ddc.ColumnName + "] ,'System.String') like '%" + DG_Q + "%'";
                    }
                    else
                    {
                        DG_S = DG_S + " or  [" + ddc.ColumnName + "] like '%" + DG_Q + "%'";
                    }
                }
                // Each term begins with " or ", so the first four characters are removed. Example:
                // columns Name (string) and Qty (Int32) with keyword ab give [Name] like '%ab%' or
                // CONVERT([Qty] ,'System.String') like '%ab%' after a leading space.
                DG_F = DG_S.Substring(4, DG_S.Length - 4);
            }
            else
            {
                // A chosen column name that the table does not contain leaves the filter as an
                // empty string.
                DataColumn ddc = grid.ViewSource.Table.Columns[DG_S];
                if (ddc != null)
                {
                    if (ddc.DataType != typeof(string))
                    {
                        DG_F = " CONVERT([" + DG_S + "] ,'System.String') like '%" + DG_Q + "%'";
                    }
                    else
                    {
                        DG_F = " [" + DG_S + "]  like '%" + DG_Q + "%'";
                    }
                }
            }

            // The filter is applied and stored even when it is empty, and m_Work.WorkTables must
            // contain the table name here.
            DataGrid_Filter(grid, DG_F, m_Work.WorkTables[WorkTableName]);
            m_Work.WorkTables[WorkTableName].StrFilter = DG_F;
            return DG_T;
        }




    }
}
