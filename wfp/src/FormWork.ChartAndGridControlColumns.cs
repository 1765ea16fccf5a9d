/*
 * Lays out a work table on the form and binds its grid columns and edit controls to the table's
 * data columns, driven by per-field settings rows. showChart places a chart next to the grid,
 * either in two tab pages or in a split container. BuildCtrls_DGCtrls walks every data column. It
 * picks the grid column kind through doCodeType1, doNoCodeType1 or createColumnByType1, then
 * builds the edit control and label through haveSettingsRow1 (settings row found) or noSettingsRow
 * (none found); both add a WTableField to workTableFields. The WorkCreated flag separates a first
 * build from a rebuild, which skips control creation. CtrlButtonClick sends form buttons to
 * matching toolbar items, and MyClinkValueHandler moves the grid cursor to a clicked chart point.
 */
using System;
using System.Data;
using System.Windows.Forms;
using wfp.classlibrary;
using WFPPublic;
using WFPPublic.Base_Control;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Menu;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.Printing;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using WFPCSBase;
namespace wfp
{
    public partial class FormWork : FormBase
    {
        /// <summary>
        /// Gindex and Pindex only decide layout: a negative Gindex hides the grid, and Gindex &gt;
        /// Pindex with Pindex &gt;= 0 puts the chart first. For example, Gindex=2, Pindex=1 puts
        /// the chart first, while Gindex=1, Pindex=-1 puts the grid first.
        /// </summary>
        private void showChart(WFPWorkTable workTable,String WorkTable,DataTable dt_worktable,DataRow[] MyUIStyleDRs, SplitGroupPanel GroupPanel, Control dg, int Gindex, int Pindex)
        {
            WFPChartControl ch = new WFPChartControl();
            ch.Name = "CH_" + workTable.Objname;
            ch.Dock = DockStyle.Fill;
            // On a rebuild the new chart and grid go into the parents of the controls already
            // named CH_/DG_ plus the object name, if such controls exist. This path returns before
            // ch.WFPWorkTable is assigned.
            if (workTable.WorkCreated)
            {
                Control[] cs = this.Controls.Find("CH_" + workTable.Objname, true);
                if (cs.Length > 0 && cs[0].Parent != null)
                {
                    addControls(cs[0].Parent, ch, false);
                }
                cs = this.Controls.Find("DG_" + workTable.Objname, true);
                if (cs.Length > 0 && cs[0].Parent != null)
                {
                    addControls(cs[0].Parent, dg, false);
                }
                if (Gindex < 0)
                {
                    dg.Visible = false;
                }
                ch.ShowPie(dt_worktable);
                return;
            }
            else if (Gindex < 0)
            {
                dg.Visible = false;
                addControls(GroupPanel, ch, false);
                addControls(GroupPanel, dg, false);

            }
            else
            {
                // FormStyle "2" shows the chart and grid as two tab pages; any other value uses a
                // split container, horizontal for "1" and vertical otherwise.
                if (workTable.FormStyle == "2")
                {

                    WFPTabControl myTC = new WFPTabControl();
                    myTC.Dock = DockStyle.Fill;
                    WFPTabPage pg1 = new WFPTabPage();
                    WFPTabPage pg2 = new WFPTabPage();
                    myTC.TabPages.Add(pg1);
                    myTC.TabPages.Add(pg2);
                    pg1.BackColor = MyFromBGColor;
                    pg2.BackColor = MyFromBGColor;
                    if (Gindex > Pindex && Pindex >= 0)
                    {
                        addControls(pg1, ch, false);
                        addControls(pg2, dg, false);
                        pg1.Text ="统计图";
                        pg2.Text = "表格"; 
                        
                    }
                    else
                    {
                        addControls(pg1, dg, false);
                        addControls(pg2, ch, false);
                        pg1.Text = "表格"; 
                        pg2.Text="统计图"; 
                    }
                    addControls(GroupPanel, myTC, false);

                }
                else
                {
                    WFPSplitContainer Splitcontainer = new WFPSplitContainer();
                    Splitcontainer.Dock = DockStyle.Fill;
                    if (workTable.FormStyle == "1")
                        Splitcontainer.Orientation = Orientation.Horizontal;
                    else
                        Splitcontainer.Orientation = Orientation.Vertical;
                    // Panel1 is fixed, so the distance set below is kept when the container
                    // resizes.
                    Splitcontainer.FixedPanel = SplitFixedPanel.Panel1;
                    Splitcontainer.Name = "split_" + WorkTable;
                    addControls(GroupPanel, Splitcontainer, false);

                    if (Gindex > Pindex && Pindex >= 0)
                    {
                        addControls(Splitcontainer.Panel1, ch, false);
                        addControls(Splitcontainer.Panel2, dg, false);
                    }
                    else
                    {
                        addControls(Splitcontainer.Panel1, dg, false);
                        addControls(Splitcontainer.Panel2, ch, false);
                    }
                    dg.Visible = true;
                    // The splitter distance comes first from the first UI style row's pvalue (0 if
                    // unparsable), then from workTable.SplDistance if nonzero, and otherwise
                    // defaults to 500. Only the first two cases keep the value as text in
                    // AccessibleDescription and hook Resize to SplitDistance_Resize.
                    if (MyUIStyleDRs != null && MyUIStyleDRs.Length>0)
                    {
                        Splitcontainer.AccessibleDescription = MyUIStyleDRs[0]["pvalue"].ToString();
                        Splitcontainer.SplitterDistance = Utility.GetIntValue(MyUIStyleDRs[0]["pvalue"],0);
                        Splitcontainer.Resize += SplitDistance_Resize;
                    }
                    else
                    {
                        if (workTable.SplDistance != 0)
                        {
                            Splitcontainer.AccessibleDescription = workTable.SplDistance.ToString();
                            Splitcontainer.SplitterDistance = workTable.SplDistance;
                            Splitcontainer.Resize+=SplitDistance_Resize;

                        }
                        else
                        {
                            Splitcontainer.SplitterDistance = 500;
                        }
                    }
                    // A double click on the splitter calls SplitContainer_SaveDis.
                    Splitcontainer.DoubleClick += SplitContainer_SaveDis;
                }
            }
            ch.WFPWorkTable = workTable;
            ch.ShowPie(dt_worktable);
        }

        /// <summary>
        /// Returns true only when the row's table has the column and the cell holds a boxed true; a
        /// missing column, DBNull or any non-bool value gives false.
        /// </summary>
        private bool getRowBool(DataRow dataRow, string colName)
        {
            return  dataRow.Table.Columns.Contains(colName) && dataRow[colName] is bool && (bool) dataRow[colName];

        }


        #region -------------形成控件和数据集的绑定---方法1-----------
        /// <summary>
        /// For each column of dataTable, in column order, this creates one grid column and, when
        /// the work table's WorkTableCtrl contains "C", one edit control with a label on
        /// ControlPanel. Of the ref arguments only AddTop is changed, through haveSettingsRow1, so
        /// the caller gets the final vertical offset of the control layout.
        /// </summary>
        private void BuildCtrls_DGCtrls(ref DataTable dataTable, ref DataView dataView, 
            ref string wfpWorkTableName,ref WFPWorkTable wfpWorkTable, ref WFPGridControl dg, ref int ctrlheight, ref int AddTop, ref int ctrlleft, ref int lableft, ref ToolStripComboBox sel_filter, ref SplitGroupPanel ControlPanel)
        {
            DataSet mydscode = wfpWorkTable.ColDataCode;
            string errmsg;
            bool isControlsType = !(wfpWorkTable.WorkTableCtrl.IndexOf("C") == -1);
            // Starts at -1 so the first visible field gets index 0, which places it at AddTop;
            // each later visible field is placed ctrlheight lower.
            int visibleIndex = -1; 

            // A null table produces no columns and no controls.
            if (dataTable == null)
            {
                return;
            }
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                WFPCtrlApp myctrlapp = new WFPCtrlApp();
                // Finds the field's settings row, excluding rows with no control name and
                // SYSC_BUTTON rows. Single quotes in the column name are doubled for the filter
                // expression, so O'Key is matched as 'O''Key'. Only the first match is used.
                DataRow[] drSettings = m_Task.TaskRecords[wfpWorkTableName].WorkFieldSet.Select("CtrlName<>'' and CtrlName<>'SYSC_BUTTON' and TRIM(Objname)='" + dataTable.Columns[i].ColumnName.ToString().Trim().Replace("'","''")+"'");
                WFPGridColumn dataColumn = null;
                DataTable CtrlDT = null;
                string ctrlName = null;
                string fieldType =null ;
                string objName = null;
                //task settings. control settings
                if (drSettings.Length>0)
                {
                    ctrlName = drSettings[0]["CtrlName"].ToString();
                    fieldType = drSettings[0]["FieldType"].ToString();
                    objName = drSettings[0]["Objname"].ToString();
                    myctrlapp.WTableCtrl = drSettings[0]["FieldCode"].ToString().Replace("#", "");
                    myctrlapp.Login_Usr = WFPConfig.Login_Usr;
                    myctrlapp.Vipsoftver = WFPConfig.Vipsoftver;
                }
                //form controls
                if (!string.IsNullOrEmpty(ctrlName))
                {
                    // "code" and "codes", in any letter case, become lookup columns; every other
                    // field type, and fields with no settings row, get a column chosen by control
                    // name or data type. As shown, both helpers return true, so these early
                    // returns are not taken.
                    if (fieldType.ToLowerInvariant() == "code" || fieldType.ToLowerInvariant() == "codes")
                    {
                        if (!doCodeType1(dataTable, wfpWorkTable, dg, mydscode, i, drSettings, ref CtrlDT, out errmsg, out dataColumn))
                        {
                            return;
                        };
                    }
                    else
                    {
                        if (!doNoCodeType1(dg, dataTable, i, ctrlName, objName, ref dataColumn)) return;                    
                    }
                }
                else
                {
                    if (!doNoCodeType1(dg, dataTable, i, ctrlName, objName, ref dataColumn))
                    {
                        return;
                    }
                }
                dataColumn.Caption =getCtrDesc(dataTable, i, drSettings);
                dataColumn.Name = dataTable.Columns[i].ColumnName;
                dataColumn.FieldName = dataTable.Columns[i].ColumnName;
                // Decimal columns whose names contain one of the three listed substrings show up
                // to six decimals with none forced (12.5 shows as 12.5). Other decimals always
                // show at least two (12.5 shows as 12.50, 1.2345678 as 1.234568).
                if (dataTable.Columns[i].DataType == typeof(Decimal))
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
              
                if (dataTable.Columns[i].DataType.IsValueType)
                {
                    dataColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
                    dataColumn.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
                }
                dg.Columns.Add(dataColumn);
                // FieldKey falls back to false when there is no settings row or the value cannot
                // be read as a bool.
                bool fieldKey = false;
                if (drSettings != null && drSettings.Length>0)
                {
                    fieldKey = Utility.GetBoolValue(drSettings[0]["FieldKey"],false);
                }
                // visibleIndex counts only visible fields, so hidden fields leave no gap in the
                // vertical layout of the controls.
                bool visible = getVisible( drSettings);
                if (visible)
                {
                    visibleIndex=visibleIndex+ 1 ;
                }
                // Without a settings row, an edit control is created only for control-type work
                // tables; with a settings row, haveSettingsRow1 always runs, because it also
                // styles the grid column, sets sort and filter, and registers the field.
                if (drSettings.Length == 0)
                {
                    if (isControlsType)
                    {
                         noSettingsRow(wfpWorkTable,fieldKey, dataTable, dataView,
                            ctrlheight, AddTop, ctrlleft, lableft, ControlPanel, i, visibleIndex, drSettings);
                    }
                }
                else
                {
                   haveSettingsRow1( fieldKey,  isControlsType,  dataTable,  dataView,
            wfpWorkTable,  ctrlheight, ref  AddTop,  ctrlleft,  lableft,  sel_filter,  ControlPanel,  i,  visibleIndex,  myctrlapp,  drSettings,  dataColumn, CtrlDT);
                }

                  bool enable =  getEnable(drSettings);

                bool columnVisible = getColumnVisible(drSettings);

                // A column named totalflag, in any letter case, is always hidden in the grid.
                if (string.Compare(dataColumn.Name.ToString(), "totalflag", true) == 0)
                {
                    columnVisible = false;
                }
                bool rightEdit = getRightEdit(drSettings);

                bool rightSelect = getRightSelect(drSettings);
                // A field without select rights is hidden whatever its column visibility setting
                // says.
                dataColumn.Visible = ((!rightSelect)? false: columnVisible);
                // Hidden columns are registered with the grid by name. A hidden key column is also
                // shrunk to width 1.
                if (!dataColumn.Visible)
                {
                    dg.AddHideColumns(dataColumn.Name);
                    if (drSettings.Length>0 && (Boolean)drSettings[0]["FieldKey"])
                    {
                        dataColumn.Width = 1;
                    }
                }
                
                
                // Tips is an optional settings column; when present it becomes the column tooltip.
                // It is applied last, so it overrides the CtrlTitle tooltip set in
                // haveSettingsRow1.
                if (drSettings.Length > 0 && drSettings[0].Table.Columns.Contains("Tips"))
                { 
                    dataColumn.ToolTip = drSettings[0]["Tips"].ToString();
                }
            }
        }

        /// <summary>
        /// Works on drSettings[0] only, so it needs at least one settings row. It changes the
        /// caller's layout offset through AddTop, and the edit control is created only when
        /// isControlsType is true.
        /// </summary>
        private void haveSettingsRow1(bool fieldKey, bool isControlsType, DataTable dataTable, DataView dataView,
            WFPWorkTable wfpWorkTable, int ctrlheight, ref int AddTop, int ctrlleft, int lableft, 
            ToolStripComboBox sel_filter, SplitGroupPanel ControlPanel, int fieldIndex, int visibleIndex, 
            WFPCtrlApp myctrlapp, DataRow[] drSettings, WFPGridColumn dataColumn,DataTable ctrlDT)
        {

            //control settings
            int ctrlEntEven = Utility.GetIntValue(drSettings[0]["CtrlEntEven"],0);
            // CtrlEntEven picks the key handler: 1 hooks Control_TabKeyUp, 0 hooks
            // Control_SubKeyUp, and any other value hooks neither.
            string ctrlName = drSettings[0]["CtrlName"].ToString();
            bool enable = getEnable(drSettings);
            bool visible = getVisible(drSettings);
            bool rightEdit = getRightEdit(drSettings);
            bool rightSelect = getRightSelect(drSettings);

            Control datactrl = null;
            IValidateable datactrlAI = null;
            dataColumn.ToolTip = drSettings[0]["CtrlTitle"].ToString();
            if (isControlsType)
            {
                // The control is named ctrl + work table object name + column name; for example,
                // table ORD and column QTY give ctrlORDQTY.
                string ctrlname = "ctrl" + wfpWorkTable.Objname + dataTable.Columns[fieldIndex].ColumnName;
                createControlByType(ctrlDT, drSettings, ctrlName, ControlPanel, ctrlname, out datactrl);

                // A numeric text control's TextFormat replaces the grid column's display format
                // set earlier, so the grid and the edit control format numbers the same way.
                BASC_NUMTEXT numt = datactrl as BASC_NUMTEXT;
                if (numt != null)
                {
                    dataColumn.DisplayFormat.FormatString = numt.TextFormat;
                }
                // The setup below runs only on the first build; on a rebuild createControlByType
                // is still called, but its result is not configured or added to the panel here.
                if (!wfpWorkTable.WorkCreated)
                {
                    IWFPCtrlApp iapp = datactrl as IWFPCtrlApp;
                    if (iapp != null) iapp.appCtrl = myctrlapp;

                    BASC_WEBROWSER brower = datactrl as BASC_WEBROWSER;
                    if (brower != null) brower.Load_config();
                    // Without edit rights, or when the field is disabled, a rich text area stays
                    // enabled but read-only, while every other control is disabled outright.
                    if (!rightEdit || !enable)
                    {
                        if (ctrlName == "BASC_TEXTAREA")
                        {
                            BASC_RICHTEXT RTB = datactrl as BASC_RICHTEXT;
                            RTB.Properties.ReadOnly = true;
                        }
                        else
                        {
                            datactrl.Enabled = false;
                        }
                    }
                    // Selectable, visible fields get validation rules (required flag and regex,
                    // each only if that settings column exists), the label text used in messages,
                    // a position at visibleIndex * ctrlheight + AddTop, key handlers and a focus
                    // handler. All other fields get a hidden control.
                    if (rightSelect && visible != false)
                    {
                        datactrl.TabIndex = visibleIndex;
                        datactrlAI = datactrl as IValidateable;
                        if (datactrlAI != null)
                        {
                            if (drSettings[0].Table.Columns.Contains("MastInput"))
                                datactrlAI.Mustable = Utility.GetBoolValue(drSettings[0]["MastInput"],false);
                            if (drSettings[0].Table.Columns.Contains("Regex"))
                                datactrlAI.Regex = drSettings[0]["Regex"].ToString();
                            datactrlAI.Descript= getCtrDesc(dataTable, fieldIndex, drSettings);
                        }
                        setControlProperties(ctrlleft, visibleIndex * ctrlheight + AddTop, drSettings, 0, datactrl);

                        if (ctrlEntEven == 1)
                        {
                            datactrl.KeyPress += Control_TabKeyUp;
                        }
                        else if (ctrlEntEven == 0)
                        {
                            datactrl.KeyPress += Control_SubKeyUp;
                        }
                        datactrl.GotFocus += Control_GotFocus;
                    }
                    else
                    {
                        datactrl.Visible = false;
                    }
                    datactrl.AccessibleDefaultActionDescription = drSettings[0]["CtrlLanguage"].ToString();
                }
            }


            // Each field with a FieldOrder value adds one sort term in table column order. For
            // example, an empty Sort plus CODE asc gives "CODE asc", and then DT desc gives "CODE
            // asc,DT desc".
            if (!string.IsNullOrEmpty(drSettings[0]["FieldOrder"].ToString()))
            {
                dataView.Sort = dataView.Sort + (string.IsNullOrEmpty(dataView.Sort) ? "" : ",") + dataTable.Columns[fieldIndex].ColumnName + " " + drSettings[0]["FieldOrder"].ToString();
            }
            // FieldFilter 1 adds the column name to the filter dropdown, on the first build only,
            // so a rebuild does not add the same name twice.
            if (DataCtrl.StrToInt(drSettings[0]["FieldFilter"].ToString()) == 1 && !wfpWorkTable.WorkCreated)
            {
                sel_filter.Items.Add(dataTable.Columns[fieldIndex].ColumnName);
            }

            Label l = null;
            if (isControlsType)
            {
                if (!wfpWorkTable.WorkCreated)
                {
                    addControls(ControlPanel, datactrl, true);
                    // Every control except a picture box is brought to the front of the panel's
                    // z-order.
                    if (ctrlName != "BASC_PICBOX")
                    {
                        datactrl.BringToFront();
                    }
                    datactrl.AccessibleDescription = wfpWorkTable.Objname;
                    // When the work allows editing, setEditControl is called with the control and
                    // the column name.
                    if (m_Work.RightEdit)
                    {
                        setEditControl(datactrl, dataTable.Columns[fieldIndex].ColumnName);
                    }
                }

                // Labels are created only for selectable, visible fields on the first build, so a
                // rebuild adds no new labels.
                if (rightSelect)
                {
                    if (visible && !wfpWorkTable.WorkCreated)
                    {
                        l = new Label();
                        // Key fields get a bold 9pt label font; the FieldKey check below sets the
                        // same font again.
                        if (fieldKey)
                        {
                            l.Font = new Font("宋体", 9, FontStyle.Bold);
                        }
                        l.AutoSize = true;
                        l.Text =  getCtrDesc(dataTable, fieldIndex, drSettings);
                        if (!string.IsNullOrEmpty(drSettings[0]["CtrlFontColor"].ToString()))
                        {
                            l.ForeColor = Color.FromName(drSettings[0]["CtrlFontColor"].ToString());
                        }

                        if ((Boolean)drSettings[0]["FieldKey"])
                        {
                            l.Font = new Font("宋体", 9, FontStyle.Bold);
                        }

                        int lableOffSet = 0;
                        if (ctrlName == "BASC_LABEL" || ctrlName == "BASC_LINKLABEL")
                        {
                            lableOffSet = 4;
                        }

                        // A validatable control owns its label and optional title label and lays
                        // them out itself with the UpLeft layout; for other controls the labels
                        // are only added to the panel here.
                        if (datactrlAI != null)
                        {
                            datactrlAI.OwnedLabel = l;
                        }
                        addControls(ControlPanel, l, true);
                        // A non-empty CtrlTitle also becomes a second label in the same font and
                        // replaces the column tooltip with the same text.
                        if (!string.IsNullOrEmpty(drSettings[0]["CtrlTitle"].ToString()))
                        {
                            Label l2 = new Label();
                            l2.Font = l.Font;
                            l2.Text = drSettings[0]["CtrlTitle"].ToString();
                            l2.AutoSize = true;
                            dataColumn.ToolTip = l2.Text;
                            if (datactrlAI != null)
                            {
                                datactrlAI.OwnedTitle = l2;
                            }
                            addControls(ControlPanel, l2, true);
                        }
                        if (datactrlAI != null)
                        {
                            datactrlAI.LabelLayout = LableLayout.UpLeft;
                            Utility.LayoutLabel((Control)datactrlAI, true);
                        }

                        // A field with its own CtrlHeight and no fixed CtrlTop pushes every later
                        // row down by the extra height plus 4. For example, a 60 px control with
                        // ctrlheight 25 adds 39 to AddTop.
                        if (rightSelect && visible != false && Utility.GetIntValue(drSettings[0]["CtrlHeight"], 0) != 0 && Utility.GetIntValue(drSettings[0]["CtrlTop"], 0) == 0)
                        {
                            AddTop = AddTop + (datactrl.Height - ctrlheight + 4);
                        }
                        else if (!rightSelect || !visible)
                        {
                            AddTop = AddTop - ctrlheight;
                        }
                    }
                }
            }

            // Background and font colors are looked up by color name with Color.FromName, for grid
            // cells here and for the label above.
            if (!string.IsNullOrEmpty(drSettings[0]["CtrlBGColor"].ToString()))
            {
                dataColumn.AppearanceCell.Options.UseBackColor = true;
                dataColumn.AppearanceCell.BackColor = Color.FromName(drSettings[0]["CtrlBGColor"].ToString());
            }
            if (!string.IsNullOrEmpty(drSettings[0]["CtrlFontColor"].ToString()))
            {
                dataColumn.AppearanceCell.Options.UseForeColor = true;
                dataColumn.AppearanceCell.ForeColor = Color.FromName(drSettings[0]["CtrlFontColor"].ToString());
            }
            // For key fields the header font is bold and the cell font option is switched on.
            if ((Boolean)drSettings[0]["FieldKey"])
            {
                dataColumn.AppearanceCell.Options.UseFont = true;
                dataColumn.AppearanceHeader.Font = new Font("宋体", 9, FontStyle.Bold);
            }
            if (!rightSelect)
            {
                dataColumn.Visible = false;
            }
            // A CtrlWidth of 0 or an unparsable value keeps the grid's default column width.
            int ctrlWidth = Utility.GetIntValue(drSettings[0]["CtrlWidth"], 0);
            if (ctrlWidth != 0 )
            {
                dataColumn.Width = ctrlWidth;
            }

            // Read-only cells get a light gray to white-smoke background, but only when the field
            // sets no background color of its own.
            if (!rightEdit || !enable)
            {
                if (string.IsNullOrEmpty(drSettings[0]["CtrlBGColor"].ToString()))
                {
                    dataColumn.AppearanceCell.BackColor = Color.LightGray;
                    dataColumn.AppearanceCell.BackColor2 = Color.WhiteSmoke;
                }
            }
            // Every field with a settings row is registered, even when no edit control was
            // created; CtrlObject is then null.
            WTableField wTableField = new WTableField();
            wTableField.Name = dataTable.Columns[fieldIndex].ColumnName;
            wTableField.WorkTable = wfpWorkTable.Objname;
            wTableField.CtrlObject = datactrl;
            workTableFields.Add(wTableField);
        }

        /// <summary>
        /// Used for fields with no settings row, so drSettings is empty here. AddTop is taken by
        /// value, so this method never moves later rows.
        /// </summary>
        private void noSettingsRow(WFPWorkTable wfpWorkTable,bool fieldKey, DataTable dt_worktable,DataView dv_worktable, int ctrlheight,
            int AddTop,int ctrlleft, int lableft, SplitGroupPanel ControlPanel,  int fieldIndex,int visibleIndex,DataRow[] drSettings)
        {
            // A rebuild creates nothing, so existing controls are not duplicated.
            if (wfpWorkTable.WorkCreated)
            {
                return;
            }
            Control datactrl = null;
            // The control kind follows the column's data type: a date control for DateTime, a
            // checkbox for Boolean, and a text box for everything else. Each gets the column's
            // MaxLength, which DataColumn reports as -1 for non-string columns.
            switch (dt_worktable.Columns[fieldIndex].DataType.ToString())
            {
                case "System.DateTime":
                    // When drSettings is empty, reading its first row throws, and the catch builds
                    // the single-date control.
                    try
                    {
                        if ( drSettings[0]["CtrlName"].ToString()=="BASC_DATETIMES")
                        {
                            datactrl = new BASC_DATETIME(dt_worktable.Columns[fieldIndex].MaxLength, null,true);
                        }
                        else
                        {
                            datactrl = new BASC_DATETIME(dt_worktable.Columns[fieldIndex].MaxLength, null, false); 
                        }
                    }
                    catch
                    {
                        datactrl = new BASC_DATETIME(dt_worktable.Columns[fieldIndex].MaxLength, null, false); 
                    }
                    break;
                case "System.Boolean":
                    datactrl = new BASC_CHECKBOX(dt_worktable.Columns[fieldIndex].MaxLength, null);
                    break;
                default:
                    datactrl = new BASC_TEXTBOX(dt_worktable.Columns[fieldIndex].MaxLength, null);
                    break;
            }
            // The label goes on the same row as the control, at lableft, with its text
            // right-aligned.
            datactrl.Top = visibleIndex * ctrlheight + AddTop;
            datactrl.Left = ctrlleft;
            addControls(ControlPanel, datactrl, true);
            datactrl.GotFocus += Control_GotFocus;
            datactrl.AccessibleDefaultActionDescription = "";
            Label l = new Label();
            if (fieldKey)
            {
                l.Font = new Font("宋体", 9.0f, FontStyle.Bold); 
            }
            l.AutoSize = true;
            l.Text = getCtrDesc(dt_worktable, fieldIndex, drSettings);
            l.Top = visibleIndex * ctrlheight + AddTop;
            l.Left = lableft;
            l.TextAlign = ContentAlignment.MiddleRight;
            addControls(ControlPanel, l, true);
            WTableField wTableField = new WTableField();
            wTableField.Name = dt_worktable.Columns[fieldIndex].ColumnName;
            wTableField.WorkTable = wfpWorkTable.Objname;
            wTableField.CtrlObject = datactrl;
            workTableFields.Add(wTableField);
        }

        /// <summary>
        /// Always returns true. A null control name is treated as empty and falls through to the
        /// type-based column.
        /// </summary>
        private static bool doNoCodeType1(WFPGridControl dg, DataTable dt_worktable, int i, string ctrlName,string fieldName, ref WFPGridColumn dataColumn)
        {
            if (ctrlName == null) ctrlName = string.Empty;
            switch (ctrlName.ToUpper())
            {
                case "BASC_PICBOX":
                    dataColumn = new WFPGridPictureColumn(dg, fieldName);
                    // A picture column switches the whole grid into image-grid mode; the flag is
                    // only ever set to true here, never cleared.
                    if (!dg.IsImageGrid) dg.IsImageGrid = true;
                    break;
                case "BASC_LINKLABEL":
                    dataColumn = new WFPGridLinkLabelColumn();
                    break;
                default:
                    createColumnByType1(dt_worktable, i, ref dataColumn);
                    break;
            }
            return true;
        }

        /// <summary>
        /// DateTime columns return right after creating the column, so the WFPFUN_ check below
        /// never applies to them.
        /// </summary>
        private static void createColumnByType1(DataTable dt_worktable, int i, ref WFPGridColumn dataColumn)
        {
            Type type = dt_worktable.Columns[i].DataType;

            if (type == typeof(DateTime))
            {
                dataColumn = new WFPGridColumn();
                return;
            }
            dataColumn = new WFPGridColumn();

            // A column with WFPFUN_ anywhere in its name is hidden and also left out of the grid's
            // column customization form, so the user cannot show it.
            if (dt_worktable.Columns[i].ColumnName.IndexOf("WFPFUN_") >= 0)
            {
               dataColumn.Visible = false;
               dataColumn.OptionsColumn.ShowInCustomizationForm = false;
            }
            return;
        }

        /// <summary>
        /// Always returns true. CtrlDT is handed back to the caller so haveSettingsRow1 can build
        /// the matching edit control from the same code table.
        /// </summary>
        private bool doCodeType1(DataTable dt_worktable, WFPWorkTable wfpWorkTable, WFPGridControl dg, DataSet mydscode, int i, DataRow[] drSettings, ref DataTable CtrlDT, out string errmsg, out WFPGridColumn dataColumn)
        {
            errmsg = null;
            dataColumn = null;
            string fieldType = drSettings[0]["FieldType"].ToString();
            string objName = drSettings[0]["objName"].ToString();
            // Codes come first from the ColDataCode table named after the column, and otherwise
            // from GetCodes with the setting's object name.
            if (mydscode.Tables.Contains(dt_worktable.Columns[i].ColumnName))
            {
                CtrlDT = mydscode.Tables[dt_worktable.Columns[i].ColumnName];
            }
            else
            {
                CtrlDT = wfpWorkTable.GetCodes(objName);
            }
            
            // The exact value "codes" gets a plain column; every other value reaching here, "code"
            // included, gets a dropdown column fed by the code table.
            if (fieldType == "codes")
            {
                dataColumn = new WFPGridColumn();
            }
            else 
            {
                WFPGridComboBoxColumn column=new WFPGridComboBoxColumn();
                dataColumn = column;
                if (CtrlDT!=null)
                {
                    // Works on a copy, so removing entries with an empty Objjc or an objid of 0
                    // leaves the shared code table as it is.
                    DataTable dtdata = CtrlDT.Copy();
                    DataRow[] dr = dtdata.Select("isnull(Objjc,'')='' or objid=0");
                    foreach (DataRow dataRow in dr)
                    {
                        dtdata.Rows.Remove(dataRow);
                    }
                    // When the Objname column's type differs from the data column's type, the copy
                    // gets an extra computed column. It has the data column's type, takes its
                    // value from Objname, and gets a generated name because a null name is passed.
                    if (dt_worktable.Columns[i].DataType != CtrlDT.Columns["Objname"].DataType)
                    {
                        DataColumn data = dtdata.Columns.Add(null,dt_worktable.Columns[i].DataType, "Objname");
                        string da = data.ColumnName; 
                    }
                    column.DataSource = dtdata;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// The button's AccessibleDefaultActionDescription names the action and its
        /// AccessibleDescription names the work table whose toolbar holds the target item.
        /// </summary>
        private void CtrlButtonClick(object sender, EventArgs e)
        {
            string message = "";
            try
            {

                // Clicks raised off the UI thread are re-raised on it through Invoke before any
                // control is touched.
                if (this.InvokeRequired)
                {
                    EventHandler d = new EventHandler(CtrlButtonClick);
                    Invoke(d, new object[] { sender, e });
                    return;
                }

                SYSC_BUTTON button = sender as SYSC_BUTTON;
                if (button.AutoLayoutLabel) return;

                string errmsg = null;
                if (button.AccessibleDefaultActionDescription == "WFP_Close")
                {
                    this.Close();
                    return;
                }
                else if (button.AccessibleDefaultActionDescription == "WFP_SaveClose")
                {
                    message = "WFP_SaveClose";
                    button.AccessibleDefaultActionDescription = "UpdaBtn_" + button.AccessibleDescription;
                }
                // Validation covers the whole form. A failure stops the action and shows a message
                // box only when there is error text.
                if (!Utility.PerformValidate(button.FindForm(), true, out errmsg))
                {
                    if (!String.IsNullOrEmpty(errmsg))
                    {
                        MessageBox.Show(errmsg, "验证提示",MessageBoxButtons.OK );
                    }
                    return;
                }
                Control[] ctrlF = this.Controls.Find("ToolStrip_" + button.AccessibleDescription, true);
                if (ctrlF.Length == 0)
                {
                    return;
                }
                ToolStrip toolStrip = ctrlF[0] as ToolStrip;
                if (toolStrip == null)
                {
                    return;
                }
                // An action starting with WF_ names another form: an open form with that name is
                // activated, otherwise the MDI main form starts it. If the main form is not an
                // MDIForm, the action goes on to the toolbar lookup below.
                if (button.AccessibleDefaultActionDescription.IndexOf("WF_") == 0  )
                {
                    MDIForm parentForm = Utility.AppMainform as MDIForm;
                    if (parentForm != null)
                    {
                        foreach (Form frm in Application.OpenForms)
                        {
                            if (frm.Name == button.AccessibleDefaultActionDescription)
                            {
                                frm.Activate();
                                return;
                            }
                        }

                        parentForm.StartWFPForm( null, button.AccessibleDefaultActionDescription, button.Text);
                        return;
                    }
                   
                }

                if (toolStrip.Items.ContainsKey(button.AccessibleDefaultActionDescription))
                {
                    ToolStripItem but_bar = toolStrip.Items[button.AccessibleDefaultActionDescription];
                    WFPTStripButton wbut = but_bar as WFPTStripButton;
                    // A work table link item goes to TsButLink_Click even when disabled; any other
                    // item is clicked only when it is enabled.
                    if (wbut != null && wbut.ButType == WFPTStripButton.WFPButType.WorkTableLink)
                    {
                        TsButLink_Click(wbut, null);
                    }
                    else if (but_bar != null && but_bar.Enabled)
                    {
                        but_bar.PerformClick();
                    }
                }
                // The save-and-close path closes the form even when no toolbar item with that name
                // was found.
                if (message == "WFP_SaveClose")
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in the open window named newFrmMax, or in a new one if none is
                // open.
                var frmmax = Application.OpenForms["newFrmMax"] as WFPCSBase.newFrmMax ?? new WFPCSBase.newFrmMax();
                frmmax.SetMessage(ex.Message);
                frmmax.Text = "系统提醒";
                frmmax.Show();
            }
        }

        /// <summary>
        /// Each chart point carries its source DataRow in Tag, and each curve carries its column
        /// name in Tag. Returns an empty string when the row is found in the grid, and "no find"
        /// otherwise.
        /// </summary>
        private string MyClinkValueHandler(ZedGraph.ZedGraphControl control, ZedGraph.GraphPane pane, ZedGraph.CurveItem curve, int iPt)
        {
            ZedGraph.PointPair val = curve[iPt];
            DataRow dr = val.Tag as DataRow;
            IGrid myGrid = ((WFPWorkTable)((WFPGraphCtrl)control).WFPWorkTable).Grid;
            if (myGrid == null) return "";
            // Compares rows by reference and scans from the first row, so it costs one comparison
            // per grid row up to the match.
            for (int i = 0; i < myGrid.RowCount(); i++)
            {
                if (myGrid.GetDataRows(i) == dr)
                {
                    // If the curve's column is not in the grid, only the row is selected, with
                    // column -1.
                    int col = myGrid.ColumnIndex(curve.Tag as string);
                    if (col != -1)
                    {
                        myGrid.SetCurrent(i, col);
                    }
                    else
                    {
                        myGrid.SetCurrent(i, -1);
                    }
                    return "";
                }
            }

            return "no find";
        }

    }
}
