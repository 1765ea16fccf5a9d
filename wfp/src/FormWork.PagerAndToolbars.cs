using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WFPPublic;
using wfp.classlibrary;

namespace wfp
{
    /// <summary>
    /// 工作表界面的组成：数据表事件、控件位置、分页条、分组框、工具条和按钮
    /// </summary>
    public partial class FormWork
    {
        /// <summary>
        /// 最近一次关闭是否被取消（OnFormClosing 记下）
        /// </summary>
        private bool CancelClosing;

        /// <summary>
        /// 数据表的保存事件：一般工作表改行即保存、删行即删除；流程工作表按权限保存，并记录流程数据
        /// </summary>
        private void regTableEvents(WFPWorkTable workTable, DataView dataView)
        {
            if (dataView == null || dataView.Table == null) return;
            DataTable dt = dataView.Table;
            uninstallDataTableEvents(dt);
            if (!workTable.ISWF)
            {
                dt.RowChanged += new DataRowChangeEventHandler(TableGrid_SubRow);
                dt.RowDeleting += new DataRowChangeEventHandler(TableGrid_DelRow);
            }
            else
            {
                if (workTable.RightEdit && workTable.SqlEdit)
                    dt.RowChanged += new DataRowChangeEventHandler(TableGrid_SubRow);
                if (workTable.RightDelete && workTable.SqlDelete)
                    dt.RowDeleting += new DataRowChangeEventHandler(TableGrid_DelRow);
                dt.RowChanged += new DataRowChangeEventHandler(TableGrid_Save);
                dt.RowDeleting += new DataRowChangeEventHandler(TableGrid_Save);
            }
            dt.RowDeleted += new DataRowChangeEventHandler(deletedRow);
        }

        /// <summary>
        /// 控件的位置和大小：字段设置中的 CtrlLeft/CtrlTop/CtrlWidth/CtrlHeight 不为 0 时用它们，
        /// 否则放在 (left + addLeft, top)
        /// </summary>
        private void setControlProperties(int left, int top, DataRow[] drSettings, int addLeft, Control ctrl)
        {
            int ctrlLeft = 0, ctrlTop = 0, ctrlWidth = 0, ctrlHeight = 0;
            if (drSettings != null && drSettings.Length > 0)
            {
                DataColumnCollection cols = drSettings[0].Table.Columns;
                if (cols.Contains("CtrlLeft")) ctrlLeft = Utility.GetIntValue(drSettings[0]["CtrlLeft"], 0);
                if (cols.Contains("CtrlTop")) ctrlTop = Utility.GetIntValue(drSettings[0]["CtrlTop"], 0);
                if (cols.Contains("CtrlWidth")) ctrlWidth = Utility.GetIntValue(drSettings[0]["CtrlWidth"], 0);
                if (cols.Contains("CtrlHeight")) ctrlHeight = Utility.GetIntValue(drSettings[0]["CtrlHeight"], 0);
            }
            ctrl.Location = new Point(ctrlLeft != 0 ? ctrlLeft : left + addLeft, ctrlTop != 0 ? ctrlTop : top);
            if (ctrlWidth != 0) ctrl.Width = ctrlWidth;
            if (ctrlHeight != 0) ctrl.Height = ctrlHeight;
        }

        /// <summary>
        /// 分页工作表（IsPaging = 1）在数据下方加分页条；翻页时重新查询该工作表
        /// </summary>
        private void load_WTPaging(Control panel, WFPWorkTable workTable)
        {
            if (workTable.IsPaging != 1) return;
            string name = "Pager_" + workTable.Objname;
            WFPC_Pager pager = panel.Controls[name] as WFPC_Pager;
            if (pager == null)
            {
                pager = new WFPC_Pager();
                pager.Name = name;
                pager.Dock = DockStyle.Bottom;
                if (workTable.AppPager != null)
                {
                    pager.CurrentPagerIndex = workTable.AppPager.CurrentPagerIndex;
                    pager.RowCount = workTable.AppPager.RowCount;
                }
                pager.PageChanged += delegate
                {
                    workTable.IsRefreshWTS = false;
                    refreshWTS(workTable.Objname, null, false);
                };
                panel.Controls.Add(pager);
            }
            if (workTable.TaskRecord != null && workTable.TaskRecord.DataValue2 != null
                && workTable.TaskRecord.DataValue2.Columns.Contains("SYSRowsCount") && workTable.TaskRecord.DataValue2.Rows.Count > 0)
            {
                pager.RowCount = DataCtrl.StrToInt(workTable.TaskRecord.DataValue2.Rows[0]["SYSRowsCount"]);
            }
            workTable.AppPager = pager;
        }

        /// <summary>
        /// 录入控件外加工作表名称的分组框
        /// </summary>
        private void addGroupBox(WFPWorkTable workTable, string WorkTable, DataTable dt_worktable, Control ControlPanel, int ctrlheight, int ctrlleft, ref int AddTop)
        {
            string name = "GroupBox_" + WorkTable;
            if (ControlPanel.Controls.ContainsKey(name) || ControlPanel.Controls.Count == 0) return;
            int bottom = 0, right = 0;
            foreach (Control c in ControlPanel.Controls)
            {
                if (!c.Visible) continue;
                bottom = Math.Max(bottom, c.Bottom);
                right = Math.Max(right, c.Right);
            }
            GroupBox box = new GroupBox();
            box.Name = name;
            box.Text = workTable.Objjc;
            box.Location = new Point(2, 0);
            box.Size = new Size(right + 10, bottom + 8);
            box.BackColor = Color.Transparent;
            ControlPanel.Controls.Add(box);
            box.SendToBack();
            AddTop = Math.Max(AddTop, bottom + 12);
        }

        /// <summary>
        /// 工作表的按钮：字段设置中 CtrlName 为 SYSC_BUTTON 的行。按钮的动作（FieldDefault，没有时为
        /// 字段名）是工具条上的项目名（如 UpdaBtn_工作表）、WF_工作名、WFP_Close 或 WFP_SaveClose。
        /// </summary>
        private void showButtons(WFPWorkTable workTable, string WorkTable, DataTable dt_worktable, Control ControlPanel, int ctrlheight, int ctrlleft, ref int AddTop)
        {
            if (!m_Task.TaskRecords.Contains(WorkTable)) return;
            DataTable fieldSet = m_Task.TaskRecords[WorkTable].WorkFieldSet;
            if (fieldSet == null || !fieldSet.Columns.Contains("CtrlName")) return;
            DataRow[] buttons = fieldSet.Select("CtrlName='SYSC_BUTTON'");
            int left = ctrlleft;
            foreach (DataRow row in buttons)
            {
                string name = "btn" + WorkTable + row["Objname"].ToString().Trim();
                if (ControlPanel.Controls.ContainsKey(name)) continue;
                SYSC_BUTTON button = new SYSC_BUTTON(Utility.GetIntValue(row["FieldLen"], 0), null);
                button.Name = name;
                button.Text = string.IsNullOrEmpty(row["Objjc"].ToString()) ? row["Objname"].ToString() : row["Objjc"].ToString();
                string action = fieldSet.Columns.Contains("FieldDefault") ? row["FieldDefault"].ToString().Trim() : "";
                button.AccessibleDefaultActionDescription = string.IsNullOrEmpty(action) ? row["Objname"].ToString().Trim() : action;
                button.AccessibleDescription = WorkTable;
                if (fieldSet.Columns.Contains("Tips")) toolTipInfo.SetToolTip(button, row["Tips"].ToString());
                setControlProperties(left, AddTop, new DataRow[] { row }, 0, button);
                left = button.Right + 6;
                button.Click += new EventHandler(CtrlButtonClick);
                ControlPanel.Controls.Add(button);
                button.BringToFront();
            }
            if (buttons.Length > 0) AddTop += ctrlheight + 4;
        }

        /// <summary>
        /// 工作表工具条 ToolStrip_工作表：关键字、过滤字段、过滤、搜索、刷新、执行、添加、添加子项、
        /// 删除、保存（按工作表权限），以及到下级工作表的链接按钮 Btn_下级工作表
        /// </summary>
        private void showToolBarItems(WFPWorkTable workTable, string WorkTable, WFPSplitContainer toolbar_split, Control dg, ToolStripComboBox sel_filter, int Tindex, int Gindex, int Cindex)
        {
            string stripName = "ToolStrip_" + WorkTable;
            MoveableToolStrip strip = toolbar_split.Panel1.Controls[stripName] as MoveableToolStrip;
            if (strip == null)
            {
                strip = new MoveableToolStrip();
                strip.Name = stripName;
                strip.Dock = DockStyle.Fill;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.BackColor = this.MyFromBGColor;
                strip.ItemClicked += delegate(object sender, ToolStripItemClickedEventArgs e)
                {
                    WFPTStripButton clicked = e.ClickedItem as WFPTStripButton;
                    if (clicked != null) clicked.MarkItemClicked();
                };
                strip.ItemClicked += new ToolStripItemClickedEventHandler(NavBtn_Click);
                strip.SetHelpInfo(UserName, WFPConfig.Vipsoftver);
                toolbar_split.Panel1.Controls.Add(strip);
            }
            strip.Items.Clear();

            if (workTable.RightSelect)
            {
                ToolStripTextBox txt = new ToolStripTextBox();
                txt.Name = "FiltTxt_" + WorkTable;
                txt.AccessibleName = WorkTable;
                txt.Text = "输入关键字";
                txt.ToolTipText = "输入关键字后回车搜索";
                txt.Click += new EventHandler(txt_filter_click);
                txt.KeyUp += new KeyEventHandler(txt_filter_KeyUp);
                txt.KeyPress += new KeyPressEventHandler(txt_filter_KeyPress);
                txt.MouseEnter += new EventHandler(txt_filter_MouseEnter);
                strip.Items.Add(txt);
                if (sel_filter == null)
                {
                    sel_filter = new ToolStripComboBox();
                    sel_filter.Name = "FiltSel_" + WorkTable;
                    sel_filter.Items.Add("全部");
                    sel_filter.Text = "全部";
                }
                sel_filter.AccessibleName = WorkTable;
                sel_filter.ToolTipText = "过滤、搜索的字段";
                strip.Items.Add(sel_filter);
                addActionButton(strip, "FiltBtn_", WorkTable, "过滤", "filter", "在表格中过滤关键字");
                addActionButton(strip, "SearBtn_", WorkTable, "搜索", "search", "按关键字从服务器查询");
                addActionButton(strip, "AllDBtn_", WorkTable, "刷新", "refresh", "重新查询全部数据");
            }
            if (workTable.RightExe && Cindex >= 0)
            {
                addActionButton(strip, "ExeCBtn_", WorkTable, "执行", "run", "按录入的条件执行").ValidateInput = true;
            }
            if (workTable.RightInsert)
            {
                addActionButton(strip, "AddeBtn_", WorkTable, "添加", "add", "添加一行");
                if (Tindex >= 0)
                    addActionButton(strip, "AddcBtn_", WorkTable, "添加子项", "addchild", "在当前行下添加一行");
            }
            if (workTable.RightDelete)
            {
                addActionButton(strip, "DeleBtn_", WorkTable, "删除", "del", "删除当前行");
            }
            if (workTable.RightEdit || workTable.RightInsert)
            {
                addActionButton(strip, "UpdaBtn_", WorkTable, "保存", "save", "保存当前行").ValidateInput = true;
            }

            // 链接按钮：本工作表出发的面板，跳转到下级工作表（frame 的面板在选行时跳转，按钮隐藏）
            if (m_Work.WorkPanels != null)
            {
                foreach (DataRow panel in m_Work.WorkPanels.Select(string.Format("WorkTable='{0}'", WorkTable.Replace("'", "''")), "objorder"))
                {
                    string next = panel["NextWorkTable"].ToString();
                    if (string.IsNullOrEmpty(next) || next == WorkTable || strip.Items.ContainsKey("Btn_" + next)) continue;
                    WFPTStripButton link = new WFPTStripButton(string.IsNullOrEmpty(panel["Objjc"].ToString()) ? panel["NextWorkTableJc"].ToString() : panel["Objjc"].ToString());
                    link.Name = "Btn_" + next;
                    link.ButType = WFPTStripButton.WFPButType.WorkTableLink;
                    link.AccessibleName = WorkTable;
                    link.AccessibleDescription = panel["Objname"].ToString();
                    if (panel.Table.Columns.Contains("Memo"))
                        link.AccessibleDefaultActionDescription = panel["Memo"].ToString();
                    link.Tag = panel;
                    link.Click += new EventHandler(TsButLink_Click);
                    if (string.Compare(panel["Target"].ToString(), "frame", true) == 0)
                    {
                        link.Visible = false;
                        strip.AddHideColumns(link.Name);
                    }
                    strip.Items.Add(link);
                }
            }
            strip.LoadConfig();
            toolbar_split.Panel1Collapsed = !workTable.Toolbar;
        }

        private WFPTStripButton addActionButton(ToolStrip strip, string action, string WorkTable, string text, string image, string tips)
        {
            WFPTStripButton btn = new WFPTStripButton(text);
            btn.Name = action + WorkTable;
            btn.AccessibleName = WorkTable;
            btn.ButType = WFPTStripButton.WFPButType.WorkTableAction;
            btn.ToolTipText = tips;
            btn.Image = FormImgList.Images[image];
            btn.ImageTransparentColor = Color.Magenta;
            strip.Items.Add(btn);
            return btn;
        }

        /// <summary>
        /// 勾选一行：结束该行的编辑，选择值随即写入数据表（由行改变事件保存）
        /// </summary>
        private void dg_OnRowChecked(object sender, WFPDataGridView.DataGridViewRowCheckdEventArgs e)
        {
            if (e.DataView == null || e.RowIndex < 0 || e.RowIndex >= e.DataView.Count) return;
            e.DataView[e.RowIndex].EndEdit();
        }
    }
}
