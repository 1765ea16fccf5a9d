/*
 * Builds the columns and filter controls of a multilayer grid from a work table's field settings,
 * refreshes a part of the rows in opener work tables after a server query, and prepares data and
 * templates for Excel or report printing. When columns are built, each data column is matched to
 * its settings row, a column class is chosen (code combo box, picture, link label or plain), and
 * number format, visibility and tooltip are set. A partial refresh merges keys for each opener
 * table, runs that table's query with a partial-refresh flag, swaps the matching rows in the
 * opener grid's table and re-attaches the row change handlers. For printing, each task grid's
 * table is copied, given selection and current-row marker columns and its sort, and then
 * optionally reshaped by a per-work plug-in before Excel or report printing uses it.
 */
using wfp;
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.XtraNavBar;
using WFPPublic;
using WFPPublic.Base_Control;
using WFPPublic.BytesQuery;
using wfp.classlibrary;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using System.IO;
using System.Reflection;
using wfp.classlibrary.Common;

using wfp.Server;
namespace wfp
{
    public partial class FormWork : FormBase
    {
        //多层级表格工作表空间生成
        private void BuildMultilayerCtrls_DGCtrls(ref DataTable dataTable, ref DataView dataView,
            ref string wfpWorkTableName, ref WFPWorkTable wfpWorkTable, ref WFPGridMultilayerControl dg, ref int ctrlheight,
            ref int AddTop, ref int ctrlleft, ref int lableft, ref ToolStripComboBox sel_filter,
            ref SplitGroupPanel ControlPanel)
        {
            // Code tables that are already loaded, keyed by column name; doCodeMultilayerType1
            // checks here first and only asks the work table for codes when a column has no entry.
            DataSet mydscode = wfpWorkTable.ColDataCode;
            string errmsg;
            // When the work table's control string contains "C", columns without any settings row
            // still get a filter control through noSettingsRow.
            bool needFilterGrid = wfpWorkTable.WorkTableCtrl.IndexOf("C") != -1;
            // Starts at -1 so that the first visible column, after its increment, has position 0;
            // it counts only visible columns.
            int rowNoneCount = -1;
            // A null table builds nothing and leaves the grid untouched.
            if (dataTable == null)
            {
                return;
            }
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                WFPCtrlApp argApp = new WFPCtrlApp();

                // Finds the settings row whose trimmed Objname equals this column, leaving out
                // rows with no control and button rows; single quotes are doubled, so a column
                // named a'b becomes 'a''b' in the filter expression. Only the first match is used
                // below.
                DataRow[] drSettings = m_Task.TaskRecords[wfpWorkTableName].WorkFieldSet.Select("CtrlName<>'' and CtrlName<>'SYSC_BUTTON' and TRIM(Objname)='"
                    + dataTable.Columns[i].ColumnName.ToString().Trim().Replace("'", "''") + "'");
                WFPGridMultilayerColumn dataColumn = null;
                DataTable CtrlDT = null;
                string ctrlName = null, fieldType = null, fieldName = null;
                if (drSettings.Length > 0)
                {
                    ctrlName = drSettings[0]["CtrlName"].ToString();
                    fieldType = drSettings[0]["FieldType"].ToString();
                    fieldName = drSettings[0]["Objname"].ToString();

                    // The field code, with every '#' removed, becomes the control argument handed
                    // on to the row builder.
                    argApp.WTableCtrl = drSettings[0]["FieldCode"].ToString().Replace("#", "");
                    argApp.Login_Usr = WFPConfig.Login_Usr;
                    argApp.Vipsoftver = WFPConfig.Vipsoftver;
                }
                // Only fields typed code or codes (any case) that have a control go to the code
                // path; columns without settings have a null ctrlName, so the short-circuit keeps
                // fieldType from being read.
                if (!string.IsNullOrEmpty(ctrlName) && (fieldType.ToLowerInvariant() == "code" || fieldType.ToLowerInvariant() == "codes"))
                {
                    // A false result stops the whole build and leaves the columns added so far in
                    // the grid.
                    if (doCodeMultilayerType1(dataTable, wfpWorkTable, dg, mydscode, i, drSettings, ref CtrlDT, out errmsg, out dataColumn))
                    {
                    }
                    else
                    { return; }
                }
                else
                {
                    if (doNoCodeMultilayerType1(dg, dataTable, i, ctrlName, fieldName, ref dataColumn))
                    {
                    }
                    else { return; }
                }
                // Caption, Name and FieldName are all set to the data column name, replacing
                // whatever the column factory set.
                dataColumn.Caption = dataTable.Columns[i].ColumnName;
                dataColumn.Name = dataTable.Columns[i].ColumnName;
                dataColumn.FieldName = dataTable.Columns[i].ColumnName;
                // Decimal columns whose names contain 数, 库存 or 量 show up to six decimals with none
                // forced, so 3 shows as "3"; all other decimals keep at least two places, so 3
                // shows as "3.00" and 1.5 as "1.50".
                if (dataTable.Columns[i].DataType == typeof(decimal))
                {
                    if (dataColumn.Name.Contains("数") || dataColumn.Name.Contains("库存") || dataColumn.Name.Contains("量"))
                    {
                        dataColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        dataColumn.DisplayFormat.FormatString = "############################0.######";
                    }
                    else
                    {
                        dataColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                        dataColumn.DisplayFormat.FormatString = "############################0.00####";
                    }
                }
                // Every value-type column sorts by value instead of by display text.
                if (dataTable.Columns[i].DataType.IsValueType)
                {
                    dataColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
                    dataColumn.UnboundType = UnboundColumnType.Integer;
                }
                dg.Columns.Add(dataColumn);

                bool labelShow = false;
                if (drSettings != null && drSettings.Length > 0)
                {
                    // FieldKey is read as a boolean and defaults to false when it cannot be read
                    // as one.
                    labelShow = Utility.GetBoolValue(drSettings[0]["FieldKey"], false);
                }
                bool valueVisible = getVisible(drSettings);
                // Each visible column raises rowNoneCount, so it ends up as the zero-based
                // position of this column among the visible ones.
                if (valueVisible)
                {
                    rowNoneCount++;
                }
                // A column with no settings row gets a control only in filter-grid mode; otherwise
                // it is only a grid column.
                if (drSettings.Length == 0)
                {
                    if (needFilterGrid)
                    {
                        noSettingsRow(wfpWorkTable, labelShow, dataTable, dataView, ctrlheight, AddTop, ctrlleft, lableft,
                            ControlPanel, i, rowNoneCount, drSettings);
                    }
                }
                else
                {
                    // AddTop goes in by reference only on this branch, so only columns that have
                    // settings move the layout offset for the controls that follow.
                    haveSettingsMultilayerRow1(labelShow, needFilterGrid, dataTable, dataView,
                        wfpWorkTable, ctrlheight, ref AddTop, ctrlleft, lableft, sel_filter, ControlPanel, i, rowNoneCount, argApp, drSettings, dataColumn, CtrlDT);
                }
                bool rightEdit = getEnable(drSettings);
                bool valueable = getColumnVisible(drSettings);
                // A column named totalflag (case-insensitive) is never shown, whatever its
                // settings say.
                if (string.Compare(dataColumn.Name, "totalflag", true) == 0)
                {
                    valueable = false;
                }
                //设置可见********************//
                rightEdit = getRightEdit(drSettings);
                bool rightSelect = getRightSelect(drSettings);
                // A column is shown only when the user may select it and its settings make it
                // visible.
                dataColumn.Visible = rightSelect && valueable ? true : false;
                if (!dataColumn.Visible)
                {
                    // Hidden columns are registered with the grid by name.
                    dg.AddHideColumns(dataColumn.Name);
                    if (drSettings.Length > 0 && (bool)drSettings[0]["FieldKey"])
                    {
                        // Hidden key fields keep a width of 1 instead of being removed from the
                        // grid layout.
                        dataColumn.Width = 1;
                    }
                }
                // The Tips column is optional in the settings table, so the tooltip is set only
                // when the column exists.
                if (drSettings.Length > 0 && drSettings[0].Table.Columns.Contains("Tips"))
                {
                    dataColumn.ToolTip = drSettings[0]["Tips"].ToString();
                }

            }
        }

        /// <summary>
        /// Picks the column class for a field that is not a code field from its control name;
        /// picture and link-label controls get their own column types and every other name falls
        /// back to a type-based plain column. It always returns true.
        /// </summary>
        private static bool doNoCodeMultilayerType1(WFPGridMultilayerControl dg, DataTable dt_worktable, int i, string ctrlName, string fieldName, ref WFPGridMultilayerColumn dataColumn)
        {
            if (ctrlName == null)
            { ctrlName = string.Empty; }
            // A null control name becomes empty so that ToUpper cannot fail, and the field then
            // takes the default branch.
            switch (ctrlName.ToUpper())
            {
                case "BASC_PICBOX":
                    dataColumn = new WFPGridMultilayerPictureColumn(dg, fieldName);
                    if (!dg.IsImageGrid)
                    {
                        // The first picture column turns the grid into an image grid, and the flag
                        // stays set for the columns that follow.
                        dg.IsImageGrid = true;
                    }
                    break;
                case "BASC_LINKLABEL":
                    dataColumn = new WFPGridMultilayerLinkLabelColumn();
                    break;
                default:
                    createColumnByMultilayerType1(dt_worktable, i, ref dataColumn);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Both date and other columns get a plain multilayer column; only columns that are not
        /// dates and whose name contains WFPFUN_ start hidden, and the caller sets Visible again
        /// later from rights and settings.
        /// </summary>
        private static void createColumnByMultilayerType1(DataTable dt_worktable, int i, ref WFPGridMultilayerColumn dataColumn)
        {
            Type ValueType = dt_worktable.Columns[i].DataType;
            if (ValueType == typeof(DateTime))
            {
                dataColumn = new WFPGridMultilayerColumn();
            }
            else
            {
                dataColumn = new WFPGridMultilayerColumn();
                if (dt_worktable.Columns[i].ColumnName.IndexOf("WFPFUN_") >= 0)
                {
                    dataColumn.Visible = false;
                }
            }
        }
        /// <summary>
        /// Builds the column for a code field: "codes" fields get a plain column, and any other
        /// code field gets a combo box bound to a cleaned copy of its code table. It always returns
        /// true.
        /// </summary>
        private bool doCodeMultilayerType1(DataTable dt_worktable, WFPWorkTable wfpWorkTable, WFPGridMultilayerControl dg,
            DataSet mydscode, int i, DataRow[] drSettings, ref DataTable CtrlDT, out string errmsg, out WFPGridMultilayerColumn dataColumn)
        {
            errmsg = null;
            dataColumn = null;
            // The comparison below is case-sensitive, so only the exact lowercase "codes" takes
            // the plain-column branch even though the caller accepts any case.
            string errType = drSettings[0]["FieldType"].ToString();
            string fieldName = drSettings[0]["objName"].ToString();
            // A code table cached under the column's name wins; otherwise the codes are fetched by
            // the settings row's objName.
            if (mydscode.Tables.Contains(dt_worktable.Columns[i].ColumnName))
            {
                CtrlDT = mydscode.Tables[dt_worktable.Columns[i].ColumnName];
            }
            else
            {
                CtrlDT = wfpWorkTable.GetCodes(fieldName);
            }

            if (errType == "codes")
            {
                dataColumn = new WFPGridMultilayerColumn();
            }
            else
            {
                WFPGridMultilayerComboBoxColumn dcc = new WFPGridMultilayerComboBoxColumn();
                dataColumn = dcc;
                if (CtrlDT != null)
                {
                    // Works on a copy so that removing rows does not change the shared code table
                    // in mydscode.
                    DataTable CspDT = CtrlDT.Copy();
                    // Rows whose Objjc is null or empty, or whose objid is 0, are dropped so they
                    // never appear in the combo box list.
                    DataRow[] crows = CspDT.Select("isnull(Objjc,'')='' or objid=0");
                    foreach (DataRow row in crows)
                    {
                        CspDT.Rows.Remove(row);
                    }

                    // When the code table's Objname type differs from the grid column's type, an
                    // expression column of the grid column's type, computed from Objname, is
                    // added; passing a null name gives it a default name such as Column1.
                    if (dt_worktable.Columns[i].DataType != CtrlDT.Columns["Objname"].DataType)
                    {
                        DataColumn dtColValue = CspDT.Columns.Add(null, dt_worktable.Columns[i].DataType, "Objname");
                        string txt = dtColValue.ColumnName;
                    }

                    dcc.DataSource = CspDT;

                }
            }
            return true;
        }

        #region 增加代码表联动
        /// <summary>
        /// Passes the text change of a linked code control to the custom event runner under the
        /// name "textchanged".
        /// </summary>
        private void Control_TextChangedCus(object sender, EventArgs e)
        {
            CusEvent.ControlCusEventRun(this, (Control)sender, "textchanged");

        }
        private void Control_SubKeyUpCus(object sender, KeyPressEventArgs e)
        {
            // Only a carriage return, which the Enter key produces, fires the "enter" custom
            // event; every other key is ignored.
            if (e.KeyChar.ToString() == "\r")
            {
                CusEvent.ControlCusEventRun(this, (Control)sender, "enter");

            }
        }
        private void Control_GotFocusCus(object sender, EventArgs e)
        {
            // Passes focus entry to the custom event runner under the name "gotfocus".
            CusEvent.ControlCusEventRun(this, (Control)sender, "gotfocus");

        }
        #endregion
        /// <summary>
        /// 局部刷新
        /// </summary>
        /// <param name="closePartialRefreshWTS"></param>
        /// <param name="keyList"></param>
        /// <param name="mainWorkTableName"></param>
        private void PartialRefresh(string closePartialRefreshWTS, ParaList keyList, string mainWorkTableName)
        {

            try
            {
                // An empty or null list of opener tables means there is nothing to refresh.
                if (string.IsNullOrEmpty(closePartialRefreshWTS))
                {
                    return;
                }
                // The argument is a comma-separated list of work table names, and each name is
                // refreshed in turn.
                string[] closePartialRefreshWTSArr = closePartialRefreshWTS.Split(new char[] { ',' });
                if (closePartialRefreshWTSArr.Length == 0)
                {
                    return;
                }
                for (int i = 0; i < closePartialRefreshWTSArr.Length; i++)
                {
                    string openerWorkTableName = closePartialRefreshWTSArr[i];
                    // Names that do not resolve to an opener table are skipped without a message.
                    WFPWorkTable openerWorkTable = openOpenerWorkTable(openerWorkTableName);
                    if (openerWorkTable == null)
                    {
                        continue;
                    }
                    IGrid OpenerGrid = Find_GridControl("DG_" + openerWorkTable.Objname);
                    string title = null;
                    string infoMessage = null;
                    // Each opener can declare its own key mapping; with none, the incoming key
                    // list is used as it is.
                    ParaList partialRefreshKey = MergerKey(keyList, openerWorkTable.PartialRefreshKey);
                    // The query runs through the opener's own FormWork, so it uses that form's
                    // work panels and parent keys.
                    DataTable refreshDataTable = openerWorkTable.FormWork.PartialRefresh_Exe(openerWorkTable, partialRefreshKey, out title, out infoMessage);
                    if (!string.IsNullOrEmpty(infoMessage))
                    {
                        // A message from the query is shown and ends the whole refresh, so opener
                        // tables later in the list are not refreshed.
                        IOctrl.MsgShow(infoMessage, title);
                        return;
                    }
                    if (refreshDataTable == null)
                    {
                        return;
                    }

                    // Replaces the rows matching the keys in the opener grid's table with the
                    // refreshed rows.
                    PartialSwitchRow(OpenerGrid, refreshDataTable, keyList, openerWorkTable.Objname, mainWorkTableName);
                    if (refreshDataTable != null)
                    {
                        // After a refresh the opener table is taken out of the task list.
                        m_TaskList.Remove(openerWorkTable);
                    }

                }
            }
            catch (System.Exception ex)
            {
                // Every exception is caught here and reported with its full text instead of
                // reaching the caller.
                RaiseErrorMessage(string.Format("工作表进行局部局部刷新报错:{0}", ex.ToString()));
            }
        }
        /// <summary>
        /// 实现局部刷新
        /// </summary>
        /// <param name="workTable"></param>
        internal DataTable PartialRefresh_Exe(WFPWorkTable workTable, ParaList keyList, out string title, out string infoMessage)
        {
            // Both out values stay null on success and on a null work table; a message is set only
            // for broken form data or query errors.
            title = null;
            infoMessage = null;
            #region 执行
            if (workTable == null)
            {
                return null;
            }
            // Without the owning form, its work or its panel table, no key path can be built, so
            // the call fails with a message.
            if (workTable.FormWork == null || workTable.FormWork.m_Work == null || workTable.FormWork.m_Work.WorkPanels == null)
            {
                title = "错误";
                infoMessage = "工作表信息异常，不能执行操作！";
                return null;
            }

            // Panels whose NextWorkTable is this table are its upstream tables; their current keys
            // become the query parameters.
            DataRow[] lastRows = workTable.FormWork.m_Work.WorkPanels.Select(string.Format("NextWorkTable='{0}'", workTable.Objname));

            ParaList applyList = new ParaList();
            // Pending arguments are moved into the parameter list and then cleared, so they are
            // used by one query only.
            applyList.AddRange(workTable.ListArg.List);
            workTable.ListArg.Clear();


            // A table with no upstream panel is a top-level table and takes its keys from the
            // parent form instead.
            if (lastRows.Length == 0 && ParentFormKeys != null)
            {
                applyList.AddRange(ParentFormKeys.List);
            }
            for (int i = 0; i < lastRows.Length; i++)
            {
                // If any upstream table cannot supply keys, the refresh stops, and
                // WorkTable_GetKeys's message is returned with a null title.
                ParaList list = WorkTable_GetKeys(lastRows[i]["WorkTable"].ToString(), out infoMessage);
                if (list == null)
                {
                    return null;
                }
                applyList.AddRange(list.List);
            }


            // The collected key path is kept on the work table for later data loads.
            workTable.ListPar = applyList;//保存工作表的路径，加载数据时使用

            if (!string.IsNullOrEmpty(WFPConfig.DBSwitch))
            {
                // When database switching is configured, the target database name is sent as the
                // AGT_TRAD. parameter.
                applyList.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
            }
            // Values of keys already in the list are replaced by the refreshed row's key values;
            // keys not already present are not added.
            SwitchKeyList(ref applyList, keyList);
            //增加局部刷新的参数
            applyList.AddParameter("WFPPartialRefresh", "1");
            DataSet tempDS;
            // The query is repeated only while its message contains 网络问题 (network problem); with
            // trytimes set to 2, at most three calls are made.
            int trytimes = 0;
            string dataSetMessage;
            do
            {
                tempDS = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.ExeScript, WorkType.ShowOldView, m_WorkFlow.Objname, workTable.Objname, m_Task.TaskID, applyList, UserName, out dataSetMessage);
                trytimes = trytimes + 1;
            } while (trytimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(dataSetMessage) && dataSetMessage.Contains("网络问题"));
            // Any message, a null data set or fewer than two tables counts as a failure; the
            // message goes back as infoMessage.
            if (!string.IsNullOrEmpty(dataSetMessage) || tempDS == null || tempDS.Tables.Count < 2)
            {
                title = "错误";
                infoMessage = dataSetMessage;
                return null;
            }

            // The second table of the result holds the refreshed rows.
            return tempDS.Tables[1];
            #endregion

        }

        /// <summary>
        /// 比对两个参数列表中的主键显示
        /// </summary>
        /// <param name="list"></param>
        /// <param name="keyList"></param>
        private void SwitchKeyList(ref WFPPublic.BytesQuery.ParaList list, WFPPublic.BytesQuery.ParaList keyList)
        {
            // For each key in keyList whose name is already in list, the old entry is removed and
            // the key is added again with keyList's value.
            for (int i = 0; i < keyList.Count; i++)
            {
                if (list.Contains(keyList[i].Name))
                {
                    list.Remove(keyList[i].Name);
                    list.AddParameter(keyList[i].Name, keyList[i].Value);
                }
            }
        }
        /// <summary>
        /// Builds the key list for one opener from its mapping string of "name|value" pairs
        /// separated by commas; with an empty mapping the incoming keyList itself is returned.
        /// </summary>
        private ParaList MergerKey(ParaList keyList, string partialRefreshKey)
        {
            if (string.IsNullOrEmpty(partialRefreshKey))
            {
                return keyList;
            }

            string[] keyArr = partialRefreshKey.Split(new char[] { ',' });
            ParaList mergerKeyList = new ParaList();
            for (int i = 0; i < keyArr.Length; i++)
            {
                // Each entry must contain a '|', otherwise reading preArr[1] throws.
                string[] preArr = keyArr[i].Split(new char[] { '|' });
                //判定是否是 '#PartialRefresh'类型的数据
                if (preArr[1].IndexOf("'#") == 0 && preArr[1].LastIndexOf("#'") > preArr[1].IndexOf("'#"))
                {
                    preArr[1] = preArr[1].Replace("'#", "").Replace("#'", "");
                    preArr[1] = keyList[preArr[1]].Value.ToString();
                }
                // Any other value is used as literal text.
                mergerKeyList.AddParameter(preArr[0], preArr[1]);
            }
            return mergerKeyList;

        }
        /// <summary>
        /// Replaces the rows in the grid's table that match the key values with the refreshed rows,
        /// saves the table back and attaches the row handlers again. Any error is swallowed and
        /// leaves the table as it was at that point.
        /// </summary>
        public void PartialSwitchRow(IGrid grid, DataTable dt, ParaList keyList, string workTableName, string mainWorkTableName)
        {
            try
            {
                DataTable dtable = grid.ViewSource.Table;
                WFPDataGridView WFDGrid = grid as WFPDataGridView;
                WFPWorkTable wft = m_Work.WorkTables[workTableName];
                ParaList tempKeyList = new ParaList();
                // Loops over a copy so that keys can be removed from keyList during the loop;
                // keyList belongs to the caller, and the caller sees the removals.
                tempKeyList.AddRange(keyList.List);

                for (int i = 0; i < tempKeyList.Count; i++)
                {
                    // Check-box keys (CHK_ names and chk_多选) are never row keys, so they are
                    // dropped.
                    if (tempKeyList[i].Name.IndexOf("CHK_") >= 0 || tempKeyList[i].Name == "chk_多选")
                    {
                        keyList.Remove(tempKeyList[i].Name);
                        continue;
                    }
                    int countPK = 0;
                    // Only keys that are primary-key columns of the grid's table are kept for row
                    // matching.
                    foreach (DataColumn dc in dtable.PrimaryKey)
                    {
                        if (dc.ColumnName == tempKeyList[i].Name)
                        {
                            countPK = 1;
                            break;
                        }
                    }
                    if (countPK == 0)
                    {
                        keyList.Remove(tempKeyList[i].Name);
                        continue;
                    }
                }
                tempKeyList.Clear();
                #region 根据关键字显示
                string filter = "";
                for (int ki = 0; ki < keyList.Count; ki++)
                {
                    // Keys ID=7 and Line=2 give " and ID='7' and Line='2'", with quotes in the
                    // values doubled.
                    filter = filter + " and " + keyList[ki].Name + "='" + keyList[ki].Value.ToString().Replace("'", "''") + "'";
                }
                // Cuts the leading " and"; with no keys left the string is empty, Substring
                // throws, and the catch below ends the method with nothing changed.
                filter = filter.Substring(4);
                DataRow[] rows = dtable.Select(filter);

                // Handlers are removed first so that the row replacements below do not fire the
                // save and delete logic.
                uninstallDataTableEvents(dtable);
                // With the same row count, the rows are overwritten in place, position by
                // position; otherwise the matched rows are removed and the refreshed rows are
                // imported.
                if (rows.Length == dt.Rows.Count)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        rows[i].ItemArray = dt.Rows[i].ItemArray;
                    }
                }
                else
                {
                    foreach (DataRow dr in rows)
                    {
                        dtable.Rows.Remove(dr);
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dtable.ImportRow(dt.Rows[i]);
                    }
                }
                // Accepting changes marks the replaced rows as unchanged, so they are not sent
                // back as edits.
                dtable.AcceptChanges();
                SaveBackData(workTableName, dtable);
                #endregion
                // Sum rows are rebuilt only for editable tables, but the sum style is always
                // applied when the table has a sum row.
                if (wft.SumRow)
                {
                    if (wft.isEdit == 1)
                    {
                        DataTable_AddSum(dtable);
                    }
                    DataGrid_SetSumStyle(WFDGrid);
                }
                if (!wft.ISWF)
                {

                    // Each handler is removed before it is added so that repeated refreshes keep a
                    // single subscription.
                    dtable.RowChanged -= new DataRowChangeEventHandler(TableGrid_SubRow);
                    dtable.RowDeleting -= new DataRowChangeEventHandler(TableGrid_DelRow);
                    dtable.RowChanged += new DataRowChangeEventHandler(TableGrid_SubRow);
                    dtable.RowDeleting += new DataRowChangeEventHandler(TableGrid_DelRow);
                    dtable.RowDeleted -= new DataRowChangeEventHandler(deletedRow);
                    dtable.RowDeleted += new DataRowChangeEventHandler(deletedRow);
                }
                else
                {

                    // For these tables, edit and delete handlers depend on both the user's rights
                    // and the SQL permissions; the save handler is always attached.
                    if (wft.RightEdit && wft.SqlEdit)
                    {
                        dtable.RowChanged -= new DataRowChangeEventHandler(TableGrid_SubRow);
                        dtable.RowChanged += new DataRowChangeEventHandler(TableGrid_SubRow);
                    }
                    if (wft.RightDelete && wft.SqlDelete)
                    {
                        dtable.RowDeleting -= new DataRowChangeEventHandler(TableGrid_DelRow);
                        dtable.RowDeleting += new DataRowChangeEventHandler(TableGrid_DelRow);

                    }
                    dtable.RowChanged -= new DataRowChangeEventHandler(TableGrid_Save);
                    dtable.RowChanged += new DataRowChangeEventHandler(TableGrid_Save);
                    dtable.RowDeleting -= new DataRowChangeEventHandler(TableGrid_Save);
                    dtable.RowDeleting += new DataRowChangeEventHandler(TableGrid_Save);
                    dtable.RowDeleted -= new DataRowChangeEventHandler(deletedRow);
                    dtable.RowDeleted += new DataRowChangeEventHandler(deletedRow);
                }

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 格式化打印 excel
        /// </summary>        
        /// <returns></returns>
        private string ExcelPrint(string Filename, int PrintSite, string UIValue, int FileID, string UIText, ToolStripLabel TSWorkAppText)
        {

            // Empty means nothing was printed; it is also the result on a missing template or any
            // error.
            string print = "";
            this.Cursor = Cursors.WaitCursor;
            // Date and time parts are joined without padding or separators to make the output file
            // name distinct.
            string timeString = string.Concat(DateTime.Today.Year.ToString(), DateTime.Today.Month.ToString(),
                DateTime.Today.Day.ToString(), DateTime.Now.Hour.ToString(),
                DateTime.Now.Minute.ToString(), DateTime.Now.Second.ToString());
            string SaveFilename = wfp.classlibrary.Common.WFPPublic.GetExcelPath();
            // The template is looked up by work, user and UI text; the output file adds the time
            // string so that each print writes a new file in the Excel folder.
            string NewFileName = "自定模板_" + m_Work.Objname + "_" + UserName + "_" + UIText + ".xls";
            string realName = m_Work.Objname + UIText + "__" + UserName + "_" + timeString + ".xls";

            realName = Path.Combine(SaveFilename, realName);
            TSWorkAppText.Text = "准备打印需要的数据..";
            // Remembers the chosen print option for this work and user.
            WFPConfig.SetReloadXmlUIStyle("WKAppLastIdx_" + m_Work.Objname, UIValue, UserName);

            try
            {
                DataSet ds = GetPrintDataSet();

                // A null result means no template exists for this name, and nothing is written or
                // printed.
                byte[] ModeBts = getModeBts(FileID, NewFileName, UserName);

                if (ModeBts != null)
                {
                    FileStream fs;

                    // FileMode.Create overwrites any file with the same path.
                    fs = new FileStream(realName, FileMode.Create);
                    fs.Write(ModeBts, 0, ModeBts.Length);
                    fs.Close();
                    fs.Dispose();
                }

                TSWorkAppText.Text = "正在生成报表..";

                if (ModeBts != null)
                {
                    NPOIPrint np = new NPOIPrint();

                    // The template bytes, the data set and the saved-state and key-column maps
                    // filled by GetPrintDataSet go to the NPOI printer, whose result becomes the
                    // return value.
                    print = np.NpoiPrint(ModeBts, SaveFilename, realName, Filename, ds, this.WorktableIsSaved,
                        this.PrimaryKeyCol, UserName, TSWorkAppText);
                }
                else
                {
                    print = "";
                }


            }
            catch (System.Exception ex)
            {
                // Errors are shown to the user and logged together with the requested file name.
                RaiseErrorMessage("Excel生成失败：" + ex.Message);
                RunLog.WriteLog("excel生成错误:" + ex.Message + "   文件名：" + Filename);
                print = "";
            }
            finally
            {
                // Runs on every path so that the status text and cursor are always reset.
                TSWorkAppText.Text = "";
                this.Cursor = Cursors.Default;
            }
            return print;
        }

        /// <summary>
        /// Prints through a .repx report template: it checks the print data for the required table
        /// pairs, downloads the template and hands it to devPrintdo or devPrintdo1 depending on the
        /// page type. It returns the template name when printing is attempted and the incoming
        /// Filename otherwise.
        /// </summary>
        private string DevPrint(string Filename, int PrintSite, string UIValue, int FileID, string UIText, ToolStripLabel TSWorkAppText, int PutPageType)
        {
            TSWorkAppText.Text = "准备打印需要的数据..";
            WFPConfig.SetReloadXmlUIStyle("WKAppLastIdx_" + m_Work.Objname, UIValue, UserName);

            DataSet ds = GetPrintDataSet();
            // A null data set, or a table present without its partner table, is reported as no
            // selected data.
            if (ds == null || ((ds.Tables.Contains("WT_USR_A0604_08") && !ds.Tables.Contains("WT_USR_A0604_02")) || (ds.Tables.Contains("WT_USR_A0624_02") && !ds.Tables.Contains("WT_USR_A0624_08"))))
            {
                IOctrl.MsgShow("没有可打印的数据，请检查是否勾选订单!", "提示信息");

            }
            else if (!ds.Tables.Contains("WT_USR_A0604_02") && !ds.Tables.Contains("WT_USR_A0624_08"))
            {
                // When neither report table is present, the print type is switched back to the
                // first entry and the user is told to use Excel printing.
                this.appTsPrintType.SelectedIndex = 0;
                IOctrl.MsgShow("本模块请使用【Excel打印】!", "提示信息");
            }
            else
            {
                if (ds != null)
                {
                    string NewFileName = "自定模板_" + m_Work.Objname + "_" + UserName + "_" + UIText + ".repx";
                    if (1 == PutPageType)
                    {
                        // Page type 1 uses its own template name, with "_F" before the user name,
                        // and its own print routine.
                        NewFileName = "自定模板_" + m_Work.Objname + "_F" + UserName + "_" + UIText + ".repx";
                    }



                    TSWorkAppText.Text = "正在生成报表..";
                    string errMessage = "";//记录是否执行成功

                    string exeScriptParaList = string.Format("[##]'WFPUSER','{0}'[##]'objid','{1}'[##]'FieldName','{2}'[##]'TableName','{3}'", UserName, FileID, "FileData", "WFPSYS_File");
                    if (TSWorkAppText != null)
                    {
                        TSWorkAppText.Text = "下载报表模板文件...";
                    }
                    //下载报表
                    byte[] ModeBts = WFPWS_DataSource.WFP_SYS_DownloadNZ(NewFileName, out errMessage);
                    // When the download fails with 未能识别 HTTP 头 (HTTP header not recognized), the
                    // template is fetched again with the other download call.
                    if (errMessage.Contains("未能识别 HTTP 头"))
                    {
                        ModeBts = WFPWS_DataSource.WFP_SYS_Download(NewFileName, out errMessage);
                    }

                    if (ModeBts != null)
                    {
                        if (TSWorkAppText != null) { TSWorkAppText.Text = "打开报表文件..."; }

                        if (1 == PutPageType)
                        {
                            devPrintdo(ModeBts, wfp.classlibrary.Common.WFPPublic.GetExcelPath(), Filename, ds, UserName, TSWorkAppText, PrintSite, NewFileName);
                        }
                        else
                        {
                            devPrintdo1(ModeBts, wfp.classlibrary.Common.WFPPublic.GetExcelPath(), Filename, ds, UserName, TSWorkAppText, PrintSite, NewFileName);
                        }


                    }
                    else if (PrintSite == 2)//不用选打印模版
                    {
                        if (1 == PutPageType)
                        {
                            devPrintdo(null, wfp.classlibrary.Common.WFPPublic.GetExcelPath(), Filename, ds, UserName, TSWorkAppText, PrintSite, NewFileName);

                        }
                        else
                        {
                            devPrintdo1(null, wfp.classlibrary.Common.WFPPublic.GetExcelPath(), Filename, ds, UserName, TSWorkAppText, PrintSite, NewFileName);
                        }
                    }
                    else
                    {
                        IOctrl.MsgShow("打印失败！没有报表模板，请先设计模板后再打印!");
                    }

                    // The template name replaces the incoming file name as the return value.
                    Filename = NewFileName;

                }
            }
            TSWorkAppText.Text = "";
            return Filename;
        }

        private DataSet GetPrintDataSet()
        {
            // Collects one copied table per task record that has a grid with data; tables without
            // a grid or rows are left out.
            DataSet rtDs = new DataSet();
            for (int i = 0; i < m_Task.TaskRecords.Count; i++)
            {

                DataTable dt = null;
                string tableObjName = m_Work.WorkTables[m_Task.TaskRecords[i].WorkTable].Objname;
                string issaved = m_Work.WorkTables[tableObjName].ISWF.ToString();
                // The saved-state flag of each table is recorded only the first time it is seen,
                // so later prints reuse the first value.
                if (!WorktableIsSaved.ContainsKey(tableObjName))
                {
                    WorktableIsSaved.Add(tableObjName, issaved);

                }
                IGrid grid = Find_GridControl("DG_" + tableObjName);
                if (grid != null && grid.ViewSource != null)
                {
                    // A copy is taken so that the renames and added columns below do not touch the
                    // grid's own table.
                    dt = grid.ViewSource.Table.Copy();

                    //保持表格的排序
                    dt.DefaultView.Sort = grid.ViewSource.Sort;
                }
                if (dt != null && dt.Rows.Count != 0)
                {

                    // Code columns get readable display text before printing.
                    getDisplayValue(dt, grid);
                    // The first of 打印, PRINT, 选择 or SELECT that exists is renamed to WFP_SEL; a
                    // table without any of them gets a false WFP_SEL column.
                    if (dt.Columns.Contains("打印"))
                    {
                        dt.Columns["打印"].ColumnName = "WFP_SEL";
                    }
                    else if (dt.Columns.Contains("PRINT"))
                    {
                        dt.Columns["PRINT"].ColumnName = "WFP_SEL";
                    }
                    else if (dt.Columns.Contains("选择"))
                    {
                        dt.Columns["选择"].ColumnName = "WFP_SEL";
                    }
                    else if (dt.Columns.Contains("SELECT"))
                    {
                        dt.Columns["SELECT"].ColumnName = "WFP_SEL";
                    }
                    if (!dt.Columns.Contains("WFP_SEL"))
                    {

                        DataColumn c = new DataColumn("WFP_SEL", typeof(bool));
                        c.DefaultValue = false;
                        dt.Columns.Add(c);
                    }
                    // WFP_NOW marks the grid's current row.
                    if (!dt.Columns.Contains("WFP_NOW"))
                    {
                        DataColumn c = new DataColumn("WFP_NOW", typeof(bool));
                        c.DefaultValue = false;
                        dt.Columns.Add(c);
                    }
                    if (grid.CurrentRowIndex > -1)
                    {
                        // The copied view uses the grid's sort, so the grid's current row index
                        // points to the same row in it.
                        dt.DefaultView[grid.CurrentRowIndex]["WFP_NOW"] = true;
                    }
                    if (!this.PrimaryKeyCol.ContainsKey(tableObjName))
                    {
                        // Key-column information is worked out once per table and kept for later
                        // prints.
                        PrimaryKeyCol.Add(tableObjName, ForeachCol(dt, grid));
                    }
                    rtDs.Tables.Add(dt);

                    // The grid sort is rebuilt for the copy: "[打印] DESC,Qty ASC,Gone", with Gone
                    // missing from the copy, becomes "[WFP_SEL] DESC,Qty ASC".
                    string sortcols = null;
                    if (grid != null && grid.ViewSource != null)
                    {
                        sortcols = grid.ViewSource.Sort;
                    }
                    if (!string.IsNullOrEmpty(sortcols))
                    {
                        string[] colArr = sortcols.Split(',');
                        sortcols = null;
                        for (int k = 0; k < colArr.Length; k++)
                        {
                            string sortcol = colArr[k].Substring(0, colArr[k].IndexOf(' ') == -1 ? colArr[k].Length : colArr[k].IndexOf(' '));
                            sortcol = sortcol.Replace("[", "").Replace("]", "");
                            if (sortcol == "打印" || sortcol == "选择" || sortcol == "PRINT" || sortcol == "SELECT")
                            {
                                colArr[k] = colArr[k].Replace(sortcol, "WFP_SEL");
                                sortcol = "WFP_SEL";
                            }
                            if (rtDs.Tables[tableObjName].Columns.Contains(sortcol))
                            {
                                sortcols = string.IsNullOrEmpty(sortcols) ? colArr[k] : sortcols + "," + colArr[k];
                            }
                        }
                        if (!string.IsNullOrEmpty(sortcols))
                        {
                            rtDs.Tables[tableObjName].DefaultView.Sort = sortcols;
                        }
                    }
                }
            }
            // Every data set goes through the optional per-work plug-in before it is returned.
            return processPrintData(rtDs);
        }

        /// <summary>
        /// 转显示值
        /// </summary>
        /// <param name="tempTb"></param>
        /// <param name="grid"></param>
        private void getDisplayValue(DataTable tempTb, IGrid grid)
        {
            // Only DataGridView grids are converted; a WFPGridControl grid leaves the table
            // unchanged.
            DataGridView dataGridView = grid as DataGridView;
            int rowCount = tempTb.Rows.Count;
            if (dataGridView != null)
            {
                // The loop bound is the original column count, so the string columns added below
                // are not visited again.
                for (int i = tempTb.Columns.Count, j = 0; j < i; j++)
                {
                    string colName = tempTb.Columns[j].ColumnName;
                    if (dataGridView.Columns[colName].CellType.Name == "DataGridViewCodeCell")
                    {
                        // The raw code values stay under "_objname_" plus the name, and a new
                        // string column with the original name takes the grid's display text; for
                        // a column Unit, raw values end up in _objname_Unit and the text in Unit.
                        tempTb.Columns[j].ColumnName = "_objname_" + colName;
                        tempTb.Columns.Add(colName, typeof(string));
                        for (int r = 0; r < rowCount; r++)
                        {
                            // Values are read by table row index, so grid row r is taken to match
                            // table row r.
                            object bj = grid.Value(r, j);
                            tempTb.Rows[r][colName] = bj != null ? bj.ToString() : null;
                        }
                    }
                }
                return;
            }
            WFPGridControl grid1 = grid as WFPGridControl;
            if (grid1 != null)
            {
                int column1para2 = tempTb.Columns.Count;
            }
        }
        private DataSet processPrintData(DataSet ds)
        {
            string errMsg = null;
            // The plug-in is RET_ plus the work name, as a .dll in the application folder; if it
            // is missing, the data set is returned unchanged.
            string dllFilepath = string.Format("RET_{0}.dll", m_Work.Objname);
            string dllNamePath = Path.Combine(Application.StartupPath, dllFilepath);
            if (!File.Exists(dllNamePath))
            {
                return ds;
            }
            Assembly asm = Assembly.LoadFrom(dllNamePath);
            if (asm == null)
            {
                return ds;
            }
            // The type is looked up case-insensitively and without throwing; every failed step
            // below returns the input data set.
            Type type = asm.GetType(string.Format("RET_{0}.CustomPrintData", m_Work.Objname), false, true);
            if (type == null)
            { return ds; }
            if (type.GetInterface(typeof(ICustomPrintData).FullName, true) == null)
            {
                return ds;
            }
            ConstructorInfo con = type.GetConstructor(Type.EmptyTypes);
            if (con == null) { return ds; }
            object instance = con.Invoke(null);
            if (instance == null) { return ds; }
            ICustomPrintData crp = instance as ICustomPrintData;
            if (crp == null) { return ds; }
            // The plug-in gets the user name and database name before it processes the data.
            crp.UserName = UserName;
            crp.DBSwitch = WFPConfig.getDBname();
            DataSet rDs = null;
            // A false result keeps the original data; a true result returns whatever the plug-in
            // set, which is null if it set nothing, and DevPrint reports null as no data to print.
            if (!crp.ProcessData(m_Work.Objname, ds, ref rDs, ref errMsg))
            {
                return ds;
            }
            return rDs;
        }
    }
}
