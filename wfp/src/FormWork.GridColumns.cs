/*
 * Builds the data-entry screen for one work table from its field settings. For every column,
 * BuildControls_DGCtrls looks up the field's settings row, builds a grid column (a lookup column
 * through doCodeType, or a column picked by control name and data type through doNoCodeType), and
 * adds it to the grid. When the work table's control string contains "C", it also creates, places
 * and wires an editor control beside the grid through haveSettingsRow or noSettingsRow. Each
 * handled field is recorded in the shared workTableFields list. After the loop,
 * Control_DataBindings binds those controls to the DataView, and a select-all header checkbox is
 * attached. AddTop is passed by reference so that a tall control shifts every later row down;
 * m_EditMenu is one context menu shared by all edit-enabled controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WFPPublic.Base_Control;
using wfp.classlibrary;
using wfp.classlibrary.DataGridViewEx;
using wfp.classlibrary.winForm;
using WFPPublic;
using WFPPublic.BytesQuery;

namespace wfp
{
    /// <summary>
    /// 功能模块窗体
    /// </summary>
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        #region 根据功能模板属性动态生成数据处理界面

        /// <summary>
        /// 根据功能模板属性动态生成数据处理界面
        /// </summary>
        /// <param name="dataTable">功能模板的字段</param>
        /// <param name="dataView"></param>
        /// <param name="wfpWorkTableName"></param>
        /// <param name="wfpWorkTable"></param>
        /// <param name="dg"></param>
        /// <param name="ctrlheight"></param>
        /// <param name="AddTop"></param>
        /// <param name="ctrlleft"></param>
        /// <param name="lableft"></param>
        /// <param name="sel_filter"></param>
        /// <param name="ControlPanel">分栏容器</param>
        private void BuildControls_DGCtrls(ref DataTable dataTable, ref DataView dataView,
            ref string wfpWorkTableName, ref WFPWorkTable wfpWorkTable,
            ref WFPDataGridView dg, ref int ctrlheight, ref int AddTop,
            ref int ctrlleft, ref int lableft,
            ref ToolStripComboBox sel_filter, ref DevExpress.XtraEditors.SplitGroupPanel ControlPanel)
        {
            // Code tables that are already loaded, keyed by column name; doCodeType uses a table
            // from here before it asks the work table for codes.
            DataSet dsColCode = wfpWorkTable.ColDataCode;
            string errmsg;
            // Editor controls are built only when WorkTableCtrl contains "C". Otherwise only grid
            // columns are produced, and the ctrl in haveSettingsRow stays null.
            bool isControlsType = !(wfpWorkTable.WorkTableCtrl.IndexOf("C") == -1);
            // Starts at -1 so that the first visible field gets slot 0. The slot sets both the
            // TabIndex and the vertical position (visibleIndex * ctrlheight + AddTop).
            int visibleIndex = -1;
            if (dataTable == null) { return; }
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                wfp.classlibrary.WFPCtrlApp myctrlapp = new wfp.classlibrary.WFPCtrlApp();

                // Matches the field setting whose trimmed Objname equals the column name, skipping
                // rows with an empty CtrlName or SYSC_BUTTON. Single quotes are doubled so the
                // filter stays valid; for example, O'Neil becomes 'O''Neil'. Only the first match
                // is used from here on.
                DataRow[] drSettings = m_Task.TaskRecords[wfpWorkTableName].WorkFieldSet.Select("CtrlName<>'' and CtrlName<>'SYSC_BUTTON' and TRIM(Objname)='" + dataTable.Columns[i].ColumnName.ToString().Trim().Replace("'", "''") + "'");
                DataGridViewColumn dataColumn = null;
                DataTable ctrlDT = null; string ctrlName = null; string fieldType = null;
                // With no matching row, ctrlName and fieldType stay null, so the column is built
                // from its data type alone by doNoCodeType.
                if (drSettings.Length > 0)
                {
                    ctrlName = drSettings[0]["CtrlName"].ToString();
                    fieldType = drSettings[0]["FieldType"].ToString();
                    // Any '#' characters are stripped from FieldCode before it becomes the control
                    // app's WTableCtrl.
                    myctrlapp.WTableCtrl = drSettings[0]["FieldCode"].ToString().Replace("#", "");
                    myctrlapp.Login_Usr = WFPConfig.Login_Usr;
                    myctrlapp.Vipsoftver = WFPConfig.Vipsoftver;
                }
                bool isCodeColumn = false;
                if (!string.IsNullOrEmpty(ctrlName))
                {
                    // This test ignores case, while doCodeType checks for exactly "codes" to
                    // choose a plain text column. Any other spelling gets a lookup column there.
                    if (fieldType.ToLowerInvariant() == "code" || fieldType.ToLowerInvariant() == "codes")
                    {
                        // A false result stops the whole build, and no data binding happens; in
                        // the code shown, doCodeType always returns true.
                        if (!doCodeType(dataTable, wfpWorkTable, dsColCode, i, drSettings, ref dataColumn, ref ctrlDT, out errmsg))
                            return;
                        isCodeColumn = true;
                    }

                }
                // Fields that are not code fields, including fields without settings, get their
                // column from doNoCodeType.
                if (!isCodeColumn && !doNoCodeType(dataTable, i, drSettings, ref dataColumn))
                    return;
                // The column's Name equals the table column name, so later lookups by name (such
                // as "选择" or hidden-column lists) match the data column.
                dataColumn.DataPropertyName = dataTable.Columns[i].ColumnName;
                dataColumn.HeaderText = getCtrDesc(dataTable, i, drSettings);
                dataColumn.Name = dataTable.Columns[i].ColumnName;
                dg.AddColumnCaption(dataColumn.Name, dataColumn.HeaderText);
                // Decimal display format. Names containing 数, 库存 or 量 keep up to six decimals with
                // none forced (12.5 shows as "12.5"). Other names always show at least two
                // decimals, up to six (12.5 shows as "12.50").
                if (dataTable.Columns[i].DataType == typeof(decimal))
                {
                    if (dataColumn.Name.Contains("数") || dataColumn.Name.Contains("库存") || dataColumn.Name.Contains("量"))
                    {
                        dataColumn.DefaultCellStyle.Format = "############################0.######";
                    }
                    else
                    {
                        dataColumn.DefaultCellStyle.Format = "############################0.00####";
                    }
                }

                // The Tag is a two-slot array: [0] is the required flag from MastInput and [1] is
                // the Regex text. A slot stays null when the settings table has no such column.
                Object[] orgTag = new object[2];
                if (drSettings.Length > 0 && drSettings[0].Table.Columns.Contains("MastInput"))
                {
                    orgTag[0] = Utility.GetBoolValue(drSettings[0]["MastInput"], false);
                }
                if (drSettings.Length > 0 && drSettings[0].Table.Columns.Contains("Regex"))
                {
                    orgTag[1] = drSettings[0]["Regex"].ToString();
                }
                dataColumn.Tag = orgTag;
                // The column is added before the control is built, so haveSettingsRow adjusts a
                // column that is already in the grid.
                dg.Columns.Add(dataColumn);
                bool fieldKey = false;
                if (drSettings != null && drSettings.Length > 0)
                {
                    fieldKey = Utility.GetBoolValue(drSettings[0]["FieldKey"], false);
                }

                // getVisible defaults to false, so visibleIndex only advances for fields
                // explicitly marked Visible.
                bool isVisible = getVisible(drSettings);
                if (isVisible)
                    visibleIndex++;
                // A field with no settings row gets a control only in controls mode, through
                // noSettingsRow.
                if (drSettings.Length == 0) //没设置任何控件
                {
                    if (isControlsType)
                    {
                        noSettingsRow(wfpWorkTable, fieldKey, dataTable, dataView, ctrlheight, AddTop, ctrlleft, lableft, ControlPanel, i, visibleIndex, drSettings);
                    }
                }
                else
                {
                    // AddTop is passed by reference so that an auto-placed tall control pushes
                    // later rows downward.
                    haveSettingsRow(isControlsType, dataTable, dataView, wfpWorkTable, dg, ctrlheight, ref AddTop, ctrlleft, sel_filter, ControlPanel, i, visibleIndex, myctrlapp, drSettings, dataColumn, ctrlDT);
                }

                // These final values replace the ReadOnly and Visible settings made earlier by the
                // column builders and by haveSettingsRow. The column is editable only when both
                // RightEdit and Enable allow it. It is shown only when RightSelect allows it and
                // Hidden is not true.
                bool enable = getEnable(drSettings);
                bool rightEdit = getRightEdit(drSettings);
                bool rightSelect = getRightSelect(drSettings);
                bool columnVisible = getColumnVisible(drSettings);
                dataColumn.ReadOnly = !rightEdit || !enable; ;
                dataColumn.Visible = rightSelect ? columnVisible : false;
                if (!dataColumn.Visible)
                {
                    // The grid keeps its own list of hidden column names.
                    dg.AddHideColumns(dataColumn.Name);
                    // A hidden key column is also fixed at 1 pixel wide, made non-resizable, and
                    // painted in the grid background color for its header and cells.
                    if ((bool)drSettings[0]["FieldKey"])
                    {
                        dataColumn.Resizable = DataGridViewTriState.False;
                        dataColumn.Width = 1;
                        dataColumn.HeaderCell.Style.BackColor = dg.BackgroundColor;
                        dataColumn.CellTemplate.Style.BackColor = dg.BackgroundColor;
                        dataColumn.CellTemplate.Style.ForeColor = dg.BackgroundColor;
                    }
                }
                // Tips, when that settings column exists, replaces the CtrlTitle tooltip set in
                // haveSettingsRow.
                if (drSettings.Length > 0 && drSettings[0].Table.Columns.Contains("Tips"))
                {
                    dataColumn.ToolTipText = drSettings[0]["Tips"].ToString();
                }
            }

            //数据绑定
            string dt = wfpWorkTable.Objname;
            // Binding runs after the loop so that every field of this work table is already in
            // workTableFields.
            Control_DataBindings(dt, dataView);
            // The select-all header checkbox is wired only when the grid is visible.
            if (dg.Visible)
            {
                registerCheckBoxCellClick(dg);
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void Control_DataBindings(string wtname, DataView dataView)
        {
            // Picks the registered fields of this work table. Each field's control binds its Text
            // to the field's column in the view, with formatting on and OnPropertyChanged updates,
            // so edits write back on every change.
            List<WTableField> matchFields = workTableFields.FindAll(delegate(WTableField v)
            {
                return (v.WorkTable == wtname);
            });
            for (int i = 0; i < matchFields.Count; i++)
            {
                if (matchFields[i].CtrlObject != null)
                {
                    // Clearing first avoids a second Text binding on the same control when the
                    // screen is rebuilt; WinForms rejects two bindings to one property.
                    matchFields[i].CtrlObject.DataBindings.Clear();
                    Binding binding = matchFields[i].CtrlObject.DataBindings.Add("Text", dataView, matchFields[i].Name, true, DataSourceUpdateMode.OnPropertyChanged);
                    // Pushes the current row's value into the control at once, without waiting for
                    // a position change.
                    binding.ReadValue();
                }
            }
        }
        /// <summary>
        /// Replaces the header of the "选择" checkbox column with a checkbox header that calls
        /// ch_OnCheckBoxClicked. This happens only when "选择_value" also exists, because the handler
        /// matches rows by that key column. The width of 47 leaves room for the header box.
        /// </summary>
        private void registerCheckBoxCellClick(WFPDataGridView dg)
        {
            if (dg.Columns.Contains("选择"))
            {
                if (dg.Columns.Contains("选择_value"))
                {
                    DataGridViewCheckboxHeaderCell chkHeaderCell = new DataGridViewCheckboxHeaderCell();
                    chkHeaderCell.OnCheckBoxClicked += new DataGridViewCheckBoxHeaderEventHander(ch_OnCheckBoxClicked);
                    DataGridViewCheckBoxColumn chkColumn = dg.Columns["选择"] as DataGridViewCheckBoxColumn;
                    chkColumn.Width = 47;
                    chkColumn.HeaderCell = chkHeaderCell;
                }
            }
        }

        /// <summary>
        /// Hidden is read only when it holds a bool, so DBNull or a missing row leaves the column
        /// visible.
        /// </summary>
        private static bool getColumnVisible(DataRow[] drSettings)
        {
            bool columnVisible = true;
            if (drSettings.Length > 0 && drSettings[0]["Hidden"] is bool)
            {
                columnVisible = !(bool)drSettings[0]["Hidden"];
            }
            return columnVisible;
        }
        /// <summary>
        /// Applies the saved grid layout stored under "DG_" plus the work table name. For each
        /// saved column name found in the grid, it sets the display index and width. Names the grid
        /// lacks (ColumnIndex returns -1) are skipped, and unreadable numbers arrive as -1.
        /// </summary>
        private static void setGridColumns(string WorkTable, WFPPublic.IGrid grid)
        {
            DataRow[] xmldgStyle = WFPConfig.GetXmlDGStyle("DG_" + WorkTable);
            if (xmldgStyle != null)
            {
                foreach (DataRow drxml in xmldgStyle)
                {
                    int colindex = grid.ColumnIndex(drxml["colname"].ToString());
                    if (colindex != -1)
                    {

                        int index = Utility.GetIntValue(drxml["colindex"], -1);
                        int width = Utility.GetIntValue(drxml["colwidth"], -1);
                        grid.SetDisplayIndex(colindex, index);
                        grid.ColumnWidth(colindex, width);
                    }
                }
            }
        }

        /// <summary>
        /// 设置过控件的构造方法处理
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="dataView"></param>
        /// <param name="wfpWorkTable"></param>
        /// <param name="dg"></param>
        /// <param name="ctrlheight"></param>
        /// <param name="AddTop"></param>
        /// <param name="ctrlleft"></param>
        /// <param name="sel_filter"></param>
        /// <param name="ControlPanel"></param>
        /// <param name="fieldIndex"></param>
        /// <param name="visibleIndex"></param>
        /// <param name="myctrlapp"></param>
        /// <param name="drSettings"></param>
        /// <param name="ctrlDT"></param>
        /// <param name="isControlsType"></param>
        /// <param name="dataColumn"></param>
        private void haveSettingsRow(bool isControlsType, DataTable dataTable, DataView dataView, WFPWorkTable wfpWorkTable, WFPDataGridView dg, int ctrlheight, ref int AddTop, int ctrlleft, ToolStripComboBox sel_filter, DevExpress.XtraEditors.SplitGroupPanel ControlPanel, int fieldIndex, int visibleIndex, wfp.classlibrary.WFPCtrlApp myctrlapp, DataRow[] drSettings, DataGridViewColumn dataColumn, DataTable ctrlDT)
        {
            // CtrlEntEven picks the key handler: 1 attaches Control_TabKeyUp, and 0 (also the
            // result for an empty or unreadable value) attaches Control_SubKeyUp. Any other value
            // attaches neither.
            int reLoadEnterEven = Utility.GetIntValue(drSettings[0]["CtrlEntEven"], 0);
            string ctrlName = drSettings[0]["CtrlName"].ToString();
            System.Windows.Forms.Control ctrl = null;
            bool enable = getEnable(drSettings);
            bool visible = getVisible(drSettings);
            bool rightEdit = getRightEdit(drSettings);
            bool rightSelect = getRightSelect(drSettings);
            IValidateable ctrlWithValidateable = null;
            // CtrlTitle is the first tooltip; the caller replaces it with Tips when that settings
            // column exists.
            dataColumn.ToolTipText = drSettings[0]["CtrlTitle"].ToString();

            #region 非关联行


            #region 创建控件

            if (isControlsType)
            {
                // The control name joins "ctrl", the work table Objname and the column name; for
                // example, table Orders and column Qty give ctrlOrdersQty.
                string ctrlname = "ctrl" + wfpWorkTable.Objname + dataTable.Columns[fieldIndex].ColumnName;
                createControlByType(ctrlDT, drSettings, ctrlName, ControlPanel, ctrlname, out ctrl);
                // A numeric text control passes its display format to the grid column and
                // right-aligns it, so the grid and the editor show numbers alike.
                wfp.classlibrary.BASC_NUMTEXT numtext = ctrl as wfp.classlibrary.BASC_NUMTEXT;
                if (numtext != null)
                {
                    dataColumn.DefaultCellStyle.Format = numtext.TextFormat;
                    dataColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }

                #region   创建窗体控件(可编辑)

                // Wiring, placement and event setup run only while the work table is not yet
                // marked WorkCreated. Sorting and column styling below run either way.
                if (!wfpWorkTable.WorkCreated)
                {
                    wfp.classlibrary.IWFPCtrlApp ctrltemp = ctrl as wfp.classlibrary.IWFPCtrlApp;
                    if (ctrltemp != null)
                    {
                        ctrltemp.appCtrl = myctrlapp;
                    }
                    wfp.classlibrary.BASC_WEBROWSER brw = ctrl as wfp.classlibrary.BASC_WEBROWSER;
                    if (brw != null)
                    {
                        brw.Load_config();
                    }
                    // The control becomes read-only when either the edit right or the enable flag
                    // is off.
                    if (!rightEdit || !enable)//界面权限与具体功能权限设置，只读
                    {
                        IValidateable validate = ctrl as IValidateable;
                        if (validate != null)
                            validate.SetReadOnly();
                    }

                    // Only readable, visible controls get a tab order, validation settings, a
                    // position and event handlers; all other controls are hidden.
                    if (rightSelect && visible != false)
                    {
                        ctrl.TabIndex = visibleIndex;
                        ctrlWithValidateable = ctrl as IValidateable;
                        if (ctrlWithValidateable != null)
                        {
                            if (drSettings[0].Table.Columns.Contains("MastInput"))
                            {
                                ctrlWithValidateable.Mustable = Utility.GetBoolValue(drSettings[0]["MastInput"], false);
                            }
                            if (drSettings[0].Table.Columns.Contains("Regex"))
                            {
                                ctrlWithValidateable.Regex = drSettings[0]["Regex"].ToString();
                            }
                            //工具提示
                            if (drSettings[0].Table.Columns.Contains("Tips") && drSettings[0]["Tips"] != null)
                            {
                                ctrlWithValidateable.Tips = drSettings[0]["Tips"].ToString();
                                if (!string.IsNullOrEmpty(ctrlWithValidateable.Tips))
                                {
                                    string strtemp = "";
                                    // Wraps the tip every 35 characters. For an 80-character tip:
                                    // j=0 and j=35 each add 35 characters plus a newline, and j=70
                                    // adds the last 10 without one. A tip of exactly 70 characters
                                    // ends with no trailing newline.
                                    for (int j = 0; j < ctrlWithValidateable.Tips.Length; j += 35)
                                    {
                                        if (j + 35 < ctrlWithValidateable.Tips.Length)
                                        {
                                            strtemp = strtemp + ctrlWithValidateable.Tips.Substring(j, 35) + "\n";
                                        }
                                        else
                                        {
                                            strtemp = strtemp + ctrlWithValidateable.Tips.Substring(j, ctrlWithValidateable.Tips.Length - j);
                                        }
                                    }
                                    ctrlWithValidateable.Tips = strtemp;

                                    // The upload controls display their tips through their own
                                    // methods; every other control uses the form's shared tooltip.
                                    switch (ctrlName.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                                    {

                                        case "BASC_UPLOADTABLE":
                                            wfp.classlibrary.BASC_WFPUPLoadTable basctmp = ctrl as wfp.classlibrary.BASC_WFPUPLoadTable;
                                            basctmp.ToolTipsInfo();
                                            break;
                                        case "BASC_UPLOAD":
                                            wfp.classlibrary.BASC_WFPUPLoad basctmp2 = ctrl as wfp.classlibrary.BASC_WFPUPLoad;
                                            basctmp2.ToolTipInfo();
                                            break;
                                        case "BASC_WFPUPLOADPIC":
                                            wfp.classlibrary.BASC_WFPUPLoadPic basctmp3 = ctrl as wfp.classlibrary.BASC_WFPUPLoadPic;
                                            basctmp3.ToolTipInfo();
                                            break;
                                        default:
                                            toolTipInfo.SetToolTip(ctrl, ctrlWithValidateable.Tips);
                                            break;
                                    }

                                }
                            }
                            // Descript is the same text the label shows: Objjc when present,
                            // otherwise the column name.
                            ctrlWithValidateable.Descript = getCtrDesc(dataTable, fieldIndex, drSettings);
                        }
                        // The top is visibleIndex * ctrlheight + AddTop; for example, slot 3 with
                        // a row height of 25 and AddTop 10 gives a top of 85.
                        setControlProperties(ctrlleft, visibleIndex * ctrlheight + AddTop, drSettings, 0, ctrl);
                        if (reLoadEnterEven == 1)
                        {
                            ctrl.KeyPress += new KeyPressEventHandler(Control_TabKeyUp);
                        }
                        else if (reLoadEnterEven == 0)
                        {
                            ctrl.KeyPress += new KeyPressEventHandler(Control_SubKeyUp);
                        }
                        // Custom handlers are attached only when CusEvent defines that event for
                        // this control name. The standard Control_GotFocus handler is attached in
                        // every case.
                        if (CusEvent.IsHaveCusEvent(ctrl.Name, "textchanged"))
                        {
                            ctrl.TextChanged += new EventHandler(Control_TextChangedCus);
                        }
                        if (CusEvent.IsHaveCusEvent(ctrl.Name, "enter"))
                        {
                            ctrl.KeyPress += new KeyPressEventHandler(Control_SubKeyUpCus);
                        }
                        if (CusEvent.IsHaveCusEvent(ctrl.Name, "gotfocus"))
                        {
                            ctrl.GotFocus += new EventHandler(Control_GotFocusCus);
                        }
                        ctrl.GotFocus += new EventHandler(Control_GotFocus);
                    }
                    else
                    {
                        ctrl.Visible = false;
                    }
                    // CtrlLanguage is stored on the control's AccessibleDefaultActionDescription.
                    ctrl.AccessibleDefaultActionDescription = drSettings[0]["CtrlLanguage"].ToString();
                }
                #endregion
            }
            #endregion

            #region  创建模块模块控件和过滤器

            #region 设置排序
            // Adds this column to the sort. For example, an existing "A ASC" plus FieldOrder
            // "DESC" on column B gives "A ASC,B DESC". Fields that come earlier in the column loop
            // take precedence.
            if (!string.IsNullOrEmpty(drSettings[0]["FieldOrder"].ToString()))
            {
                dataView.Sort = dataView.Sort + (string.IsNullOrEmpty(dataView.Sort) ? "" : ",") + dataTable.Columns[fieldIndex].ColumnName + " " + drSettings[0]["FieldOrder"];
            }
            #endregion

            #region 设置过滤器
            // A FieldFilter of 1 puts the column name into the filter dropdown, only on the first
            // build of the work table.
            if (DataCtrl.StrToInt(drSettings[0]["FieldFilter"].ToString()) == 1 && !wfpWorkTable.WorkCreated)
            {
                sel_filter.Items.Add(dataTable.Columns[fieldIndex].ColumnName);
            }
            #endregion

            if (isControlsType)
            {
                if (!wfpWorkTable.WorkCreated)
                {

                    addControls(ControlPanel, ctrl, true);
                    //控件层添加要先放到最前，但图片控件
                    if (drSettings[0]["CtrlName"].ToString() != "BASC_PICBOX")
                    {
                        ctrl.BringToFront();
                    }
                    // AccessibleDescription holds the work table name and, through setEditControl,
                    // AccessibleName holds the column name; together they identify the field
                    // behind the control.
                    ctrl.AccessibleDescription = wfpWorkTable.Objname;

                    // The edit and save context menu is attached only when the module grants the
                    // edit right.
                    if (m_Work.RightEdit)
                    {
                        setEditControl(ctrl, dataTable.Columns[fieldIndex].ColumnName);
                    }


                }
                #region 加文字标签
                //control label
                if (rightSelect)
                {
                    // Labels are made only on the first build, for visible controls the user may
                    // read.
                    if (visible && !wfpWorkTable.WorkCreated)
                    {
                        Label dLabel = new Label();
                        dLabel.Text = getCtrDesc(dataTable, fieldIndex, drSettings);
                        if (!string.IsNullOrEmpty(drSettings[0]["CtrlFontColor"].ToString()))
                        {
                            //------标签字体颜色 diy
                            dLabel.ForeColor = System.Drawing.Color.FromName(drSettings[0]["CtrlFontColor"].ToString());
                        }

                        dLabel.AutoSize = true;
                        // Key fields get a bold 宋体 9pt label.
                        if ((bool)drSettings[0]["FieldKey"])
                        {
                            dLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
                        }
                        if (ctrlWithValidateable != null)
                        {
                            ctrlWithValidateable.OwnedLabel = dLabel;
                        }
                        addControls(ControlPanel, dLabel, true);
                        // Places the label so that its right edge sits 15 pixels left of the
                        // control.
                        dLabel.Left = ctrl.Left - dLabel.Width - 15;

                        // A non-empty CtrlTitle adds a second label and also becomes the grid
                        // column's tooltip.
                        if (!string.IsNullOrEmpty(drSettings[0]["CtrlTitle"].ToString()))
                        {
                            Label dLabel2 = new Label();
                            if ((bool)drSettings[0]["FieldKey"])
                            {
                                dLabel2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
                            }

                            dLabel2.Text = drSettings[0]["CtrlTitle"].ToString();
                            dataColumn.ToolTipText = dLabel2.Text;
                            dLabel2.AutoSize = true;
                            if (ctrlWithValidateable != null)
                            {
                                ctrlWithValidateable.OwnedTitle = dLabel2;
                            }
                            addControls(ControlPanel, dLabel2, true);
                        }
                        // With validation support, the owned labels are then arranged by
                        // Utility.LayoutLabel in left layout, after the manual placement above.
                        if (ctrlWithValidateable != null)
                        {
                            ctrlWithValidateable.LabelLayout = LableLayout.Left;
                            Utility.LayoutLabel(ctrlWithValidateable as Control, true);
                        }
                        //,自动调整到下一控件的顶部位置
                        if (rightSelect && visible != false && drSettings[0]["CtrlHeight"].ToString() != "0" && drSettings[0]["CtrlTop"].ToString() == "0")
                        {
                            AddTop = AddTop + (ctrl.Height - ctrlheight + 4); //后续行上移
                        }
                        else if (!rightSelect || !visible)
                        {
                            AddTop = AddTop - ctrlheight;
                        }
                    }
                }
                //control add end
                #endregion
            }
            // Colors are looked up by name with Color.FromName and apply to the grid column even
            // when no editor control is built.
            if (!string.IsNullOrEmpty(drSettings[0]["CtrlBGColor"].ToString()))
            {
                dataColumn.DefaultCellStyle.BackColor = System.Drawing.Color.FromName(drSettings[0]["CtrlBGColor"].ToString());
            }
            if (!string.IsNullOrEmpty(drSettings[0]["CtrlFontColor"].ToString()))
            {
                dataColumn.DefaultCellStyle.ForeColor = System.Drawing.Color.FromName(drSettings[0]["CtrlFontColor"].ToString());
            }
            if ((bool)drSettings[0]["FieldKey"])
            {
                dataColumn.HeaderCell.Style.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            }
            if (!rightSelect)
            {
                dataColumn.Visible = false;
            }
            // CtrlWidth is applied only when it is stored as an int and is not 0.
            if (drSettings[0]["CtrlWidth"] is int && (int)drSettings[0]["CtrlWidth"] != 0)
            {
                dataColumn.Width = (int)drSettings[0]["CtrlWidth"];
            }
            //分栏添加控件和过滤器 end
            #endregion

            #endregion

            #region   创建窗体控件(只读)
            if (!rightEdit || !enable)//界面权限与具体功能权限设置，只读
            {
                // Link-label and picture columns, matched by their full type names, keep their
                // ReadOnly setting; all other column types become read-only.
                if (dataColumn.CellType.ToString() != "wfp.DataGridViewLinkLabelCell" && dataColumn.CellType.ToString() != "wfp.DataGridViewPictureBoxCell")
                    dataColumn.ReadOnly = true;
                // Read-only columns get a light gray background unless a background color is
                // configured.
                if (string.IsNullOrEmpty(drSettings[0]["CtrlBGColor"].ToString()))
                {
                    dataColumn.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray; //只读
                }
            }

            #endregion
            // The field is registered even when ctrl is null (controls mode off);
            // Control_DataBindings skips fields without a control.
            WTableField field;
            field = new WTableField();
            field.Name = dataTable.Columns[fieldIndex].ColumnName;
            field.WorkTable = wfpWorkTable.Objname;
            field.CtrlObject = ctrl;
            workTableFields.Add(field);


        }
        /// <summary>
        /// 非代码列类型
        /// </summary>
        /// <param name="dt_worktable"></param>
        /// <param name="i"></param>
        /// <param name="drSettings"></param>
        /// <param name="dataColumn"></param>
        /// <returns></returns>
        private static bool doNoCodeType(DataTable dt_worktable, int i, DataRow[] drSettings, ref DataGridViewColumn dataColumn)
        {
            // Without a settings row, ctrlname stays null and fieldlen stays 0, so the column type
            // comes from the data type alone.
            string ctrlname = null;
            int fieldlen = 0;
            if (drSettings.Length > 0)
            {
                ctrlname = drSettings[0]["CtrlName"].ToString();

                fieldlen = Utility.GetIntValue(drSettings[0]["FieldLen"], 0);
            }
            // A negative length or one above 32767 becomes 32767.
            if (fieldlen < 0 || fieldlen > 32767) { fieldlen = 32767; }
            // Selection order: picture box and link label by control name first, then by data
            // type. DateTime gives a calendar column (with time only for BASC_DATETIMES), bool
            // gives a checkbox column, and anything else gives a wrapping text column.
            if (ctrlname == "BASC_PICBOX")
            {
                dataColumn = new DataGridViewPictureBoxColumn();
            }
            else if (ctrlname == "BASC_LINKLABEL")
            {
                dataColumn = new DataGridViewLinkLabelColumn();

            }
            else
            {

                Type ctype = dt_worktable.Columns[i].DataType;
                if (ctype == typeof(DateTime))
                {
                    if (drSettings.Length > 0)
                    {
                        if (drSettings[0]["CtrlName"].ToString() == "BASC_DATETIMES")
                        {
                            dataColumn = new DataGridViewCalendarColumn("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            dataColumn = new DataGridViewCalendarColumn("yyyy-MM-dd");
                        }
                    }
                    else
                    {
                        dataColumn = new DataGridViewCalendarColumn("yyyy-MM-dd");
                    }
                }
                else if (ctype == typeof(bool))
                {
                    dataColumn = new DataGridViewCheckBoxColumn();
                }
                else
                {
                    //担心列设置长度无效，所以特意加上列长度
                    DataGridViewTextBoxColumn textboxColumn = new DataGridViewTextBoxColumn();
                    textboxColumn.MaxInputLength = fieldlen;
                    dataColumn = textboxColumn;
                    dataColumn.CellTemplate.Style.WrapMode = DataGridViewTriState.True;
                    // Columns whose name contains "WFPFUN_" are hidden here, though the caller
                    // later sets Visible again from the settings.
                    if (dt_worktable.Columns[i].ColumnName.IndexOf("WFPFUN_") >= 0)
                    {
                        dataColumn.Visible = false; //隐藏UUID不显示
                    }
                }
            }
            // Always true; the caller's stop branch is never taken from here.
            return true;
        }
        private bool doCodeType(DataTable dt_worktable, classlibrary.WFPWorkTable MyWorkTable, DataSet dsColCode, int i, DataRow[] drSettings, ref DataGridViewColumn dataColumn, ref DataTable ctrlDT, out string errmsg)
        {
            errmsg = null;
            string fieldType = drSettings[0]["FieldType"].ToString();
            string objname = drSettings[0]["objName"].ToString();
            int fieldlen = Utility.GetIntValue(drSettings[0]["FieldLen"], 0);
            if (fieldlen < 0 || fieldlen > 32767) { fieldlen = 32767; }
            // The code list comes from the preloaded table named after the column if there is one;
            // otherwise it comes from the work table's GetCodes for the setting's objName.
            if (dsColCode.Tables.Contains(dt_worktable.Columns[i].ColumnName))
            {
                ctrlDT = dsColCode.Tables[dt_worktable.Columns[i].ColumnName];
            }
            else
            {
                ctrlDT = MyWorkTable.GetCodes(objname);
            }
            // "codes" fields are edited as plain text limited to fieldlen. Any other code field
            // gets a lookup column that displays Objjc and stores Objname.
            if (fieldType == "codes")
            {
                DataGridViewTextBoxColumn textboxClumn = new DataGridViewTextBoxColumn();
                textboxClumn.MaxInputLength = fieldlen;
                dataColumn = textboxClumn;
            }
            else
            {

                string CtrlName = drSettings[0]["ctrlname"].ToString();
                DataGridViewCodeColumn ctrlColumn = new DataGridViewCodeColumn();
                if (CtrlName.ToUpper() == "BASC_CODELISTEDIT")
                {
                    ctrlColumn = new DataGridViewCodeColumn(false); //,CODELISTEDIT不能带边缘
                }

                dataColumn = ctrlColumn;
                ctrlColumn.DisplayMember = "Objjc";
                ctrlColumn.ValueMember = "Objname";
                // The data source is set with the table column's data type, so stored values line
                // up with the cell's value type.
                WFPDataGridView.SetColumnDataSource(dataColumn, ctrlDT, dt_worktable.Columns[i].DataType);
            }
            return true;
        }
        /// <summary>
        /// 给指定控件加上编辑菜单
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="columnName"></param>
        private void setEditControl(System.Windows.Forms.Control ctrl, string columnName)
        {
            // The column name on AccessibleName lets the edit-menu handlers know which field the
            // control edits.
            ctrl.AccessibleName = columnName;
            ctrl.MouseLeave += new EventHandler(MyMouseLeave);
            ctrl.MouseMove += new MouseEventHandler(MyMouseMove);
            ctrl.MouseDown += new MouseEventHandler(ctrl_MouseDown);
            // One context menu is created lazily and shared by every edit-enabled control. Adding
            // it to components ties its disposal to the form.
            if (m_EditMenu == null)
            {
                m_EditMenu = new ContextMenu();
                components.Add(m_EditMenu);
                m_EditMenu.MenuItems.Add(new MenuItem("编辑", new EventHandler(MyMenuItemRightClick_Edit)));
                m_EditMenu.MenuItems.Add(new MenuItem("保存", new EventHandler(MyMenuItemRightClick_Save)));
            }
            ctrl.ContextMenu = m_EditMenu;
        }
        #region DataGridview add all checkboxs
        public void ch_OnCheckBoxClicked(object sender, DataGridViewCheckboxHeaderEventArgs e)
        {
            // IsCheckingAll is raised for the whole bulk change and lowered at the end.
            e.Datagridview.IsCheckingAll = true;
            DataTable chooseMoreTable;
            DataGridViewCell firstCell = e.Datagridview.CurrentCell;
            DataGridViewCell firstDisplayCell = e.Datagridview.FirstDisplayedCell;
            DataView items = e.Datagridview.DataSource as DataView;
            // When ChooseAllOrCancelAll refuses, the header checkbox is flipped back and no rows
            // change. Otherwise chooseMoreTable lists the rows, keyed by 选择_value with an errmsg,
            // that must not change.
            if (!ChooseAllOrCancelAll(e.Datagridview, e.CheckedState, out chooseMoreTable))
            {
                e.CheckedState = !e.CheckedState;
                return;
            }
            // Row views are collected first, so the loop below works on a fixed list of bound
            // rows.
            DataRowView[] rows = new DataRowView[e.Datagridview.Rows.Count];

            for (int i = 0; i < e.Datagridview.Rows.Count; i++)
            {
                rows[i] = e.Datagridview.Rows[i].DataBoundItem as DataRowView;
            }

            int canChoose2 = 0;
            foreach (DataRowView item2 in rows)
            {
                if (item2 != null && item2.Row != null)
                {
                    DataRow[] canChoose;
                    if (chooseMoreTable != null && chooseMoreTable.Rows.Count > 0)
                        canChoose = chooseMoreTable.Select("选择_value='" + item2["选择_value"].ToString().Replace("'", "''") + "'");
                    else
                        canChoose = null;
                    if (canChoose == null || canChoose.Length == 0)
                    {
                        // A changeable row gets the new check value, its errors cleared, and
                        // AcceptChanges so it is not left marked as modified. A blocked row
                        // instead shows the listed errmsg as its RowError.
                        item2[e.ColumnIndex] = e.CheckedState;
                        item2.Row.ClearErrors();
                        item2.Row.AcceptChanges();
                        canChoose2++;
                    }
                    else
                    {
                        DataRow[] chooseMoreDr = items.Table.Select("选择_value='" + item2["选择_value"].ToString().Replace("'", "''") + "'");
                        chooseMoreDr[0].RowError = canChoose[0]["errmsg"].ToString();
                        chooseMoreDr[0].AcceptChanges();
                    }
                }
            }
            // If no row could change, the header checkbox reverts to its earlier state.
            if (canChoose2 == 0)
            {
                e.CheckedState = !e.CheckedState;
            }
            // Restores the current cell and scroll position that the bulk update may have moved.
            if (firstCell != null)
                e.Datagridview.CurrentCell = firstCell;
            if (firstDisplayCell != null)
                e.Datagridview.FirstDisplayedCell = firstDisplayCell;
            e.Datagridview.IsCheckingAll = false;
        }
        #endregion
        private void spl_DoubleClick(object sender, EventArgs e)
        {

            WFPSplitContainer split = (WFPSplitContainer)sender;

            // Only users with the edit right are offered to save the splitter distance. A name
            // containing "split_" is saved as a "Table" entry with that prefix removed; any other
            // name is saved as a "Link" entry.
            if (m_Work.RightEdit)
            {
                System.Windows.Forms.DialogResult dr = MessageBox.Show("本地保存当前界面布局？", "布局保存", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    int newLength = Utility.GetIntValue(split.SplitterDistance, 0);
                    if (split.Name.IndexOf("split_") >= 0)
                    {
                        WFPConfig.SetReloadXmlUIStyle(split.Name.Replace("split_", ""), newLength.ToString(), "Table");
                    }
                    else
                    {
                        WFPConfig.SetReloadXmlUIStyle(split.Name, newLength.ToString(), "Link");
                    }
                }
            }
        }
        private static string getCtrDesc(DataTable dt_worktable, int i, DataRow[] drSettings)
        {
            // Defaults to the column name; a non-empty Objjc from the settings replaces it.
            string Descript = dt_worktable.Columns[i].ColumnName;
            if (drSettings != null && drSettings.Length > 0)
            {
                string tempname = drSettings[0]["Objjc"].ToString();
                if (!string.IsNullOrEmpty(tempname))
                {
                    Descript = tempname;
                }
            }
            return Descript;
        }


        /// <summary>
        /// 获取某代码类型的数据表
        /// </summary>
        /// <param name="userName">操作员登录名</param>
        /// <param name="codeName">功能模板中的C5 Objname</param>
        /// <param name="taskID">任务编号</param>
        /// <returns></returns>
        public static DataTable getCodeTable(string userName, string codeName, int taskID)
        {
            DataSet myDs = null; //补异常信息

            try
            {
                // The cache key joins the user, the web service address and the code name, so
                // different users and servers never share an entry.
                string cacheKey = userName + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_ShowCodeTable_" + codeName;//加上WEBSERVICE地址识别
                myDs = classlibrary.Common.WFPPublic.GetCacheDataset(cacheKey, 1);
                if (myDs == null)
                {
                    string errmsg;
                    int trycount = 0;
                    // Retries only while the error text contains "网络问题". Attempts total trytimes +
                    // 1; for example, a trytimes of 2 allows 3 calls.
                    do
                    {
                        ParaList p = new ParaList();
                        p.AddParameter("CodeTableName", codeName);
                        myDs = wfp.classlibrary.WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.ExeQuery, WorkType.Disconnect, null, "WT_SYS_ShowCodeTable", taskID, p, userName, out errmsg);
                        trycount++;
                    } while (trycount <= wfp.classlibrary.WFPConfig.trytimes && !string.IsNullOrEmpty(errmsg) && errmsg.Contains("网络问题"));
                    // Any remaining error is shown and null is returned without caching. Success
                    // is cached under the key.
                    if (!string.IsNullOrEmpty(errmsg))
                    {
                        IOctrl.MsgShow("获取代码表失败：" + errmsg, "获取代码表", MessageIcon.Error);
                        return null;
                    }
                    else
                    {
                        classlibrary.Common.WFPPublic.SetCacheDataset(myDs, cacheKey);
                    }
                }
            }
            catch (Exception ex)
            {
                IOctrl.MsgShow("获得代码表失败：" + ex.Message, "获得代码表", MessageIcon.Error);
                return null;
            }

            // The code rows are read from the second table of the result set.
            return myDs.Tables[1];

        }
        /// <summary>
        /// 可见
        /// </summary>
        /// <param name="drSettings"></param>
        /// <returns></returns>
        private bool getVisible(DataRow[] drSettings)
        {
            // Visible defaults to false when the row is missing or the value is not a bool.
            bool visible = false;
            if (drSettings != null && drSettings.Length > 0 && drSettings[0]["Visible"] is bool)
            {
                visible = (bool)drSettings[0]["Visible"];
            }
            return visible;
        }
        /// <summary>
        /// 读取权限
        /// </summary>
        /// <param name="drSettings"></param>
        /// <returns></returns>
        private bool getRightSelect(DataRow[] drSettings)
        {
            // RightSelect defaults to true; only a stored bool overrides it.
            bool rightSelect = true;
            if (drSettings != null && drSettings.Length > 0 && drSettings[0]["RightSelect"] is bool)
            {
                rightSelect = (bool)drSettings[0]["RightSelect"];
            }
            return rightSelect;
        }

        private static bool getRightEdit(DataRow[] drSettings)
        {
            // RightEdit defaults to true; only a stored bool overrides it.
            bool rightEdit = true;
            if (drSettings != null && drSettings.Length > 0 && drSettings[0]["RightEdit"] is bool)
            {
                rightEdit = (bool)drSettings[0]["RightEdit"];
            }
            return rightEdit;
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        /// <param name="drSettings"></param>
        /// <returns></returns>
        private static bool getEnable(DataRow[] drSettings)
        {
            // Enable defaults to true; DBNull or a missing row leaves the field enabled.
            bool enable = true;
            if (drSettings != null && drSettings.Length > 0 && drSettings[0]["Enable"] is bool)
            {
                enable = (bool)drSettings[0]["Enable"];
            }
            return enable;
        }
        #endregion
    }
}
