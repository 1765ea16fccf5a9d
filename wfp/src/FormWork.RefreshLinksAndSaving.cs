/*
 * Handles the toolbar actions of a work form: refreshing a work table, following links from one
 * work table to another, and saving single grid rows to the server. A link button runs
 * TsButLink_Click, which checks the row state, validates and confirms, then calls WorkTable_Nav.
 * WorkTable_Nav either hands off to a custom assembly action, filters an in-frame grid, or opens a
 * separate form or server command via startNotFrame. SaveRow turns a changed DataRow into a
 * parameter list, inserts or updates it, and copies the server's reply back into the row with the
 * table's event handlers detached so the write does not save again.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using DevExpress.XtraReports.Native;

using DevExpress.Utils;
using DevExpress.Utils.Local;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode.Native;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraTreeList.Printing;
using DevExpress.XtraPrinting.Design;
using DevExpress.XtraTreeList.Export;
using DevExpress.XtraTreeList;

using WFPPublic;
using BytesQuery = WFPPublic.BytesQuery;
using wfp.classlibrary;

namespace wfp
{
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        #region 节点按钮刷新
        /// <summary>
        /// Clears the table's filter and search state and resets its toolbar filter box and
        /// selector to their defaults, then reloads it through refreshWTS. Returns the table's
        /// Objjc, or the caller's objjc unchanged when WorkTableName is not in m_Work.WorkTables.
        /// IsRefershBtn is reset at the end but IsRefershBtnRow stays set.
        /// </summary>
        string refreshWorkTable(ToolStripItemClickedEventArgs e, string WorkTableName, IGrid grid, string objjc)
        {
            IsRefershBtn = true;
            IsRefershBtnRow = true;
            WFPDataGridView dg = grid as WFPDataGridView;
            if (dg != null)
                dg.RememberCurrentCell();
            if (m_Work.WorkTables.Contains(WorkTableName))
            {
                //刷新按钮的同时增加字段的过滤
                WFPWorkTable wtable = m_Work.WorkTables[WorkTableName];
                // Detaches the sub-row handler from the current result table before the reload, so
                // row changes made during the refresh do not fire it.
                wtable.TaskRecord.ExecuteResult.RowChanged -= TableGrid_SubRow;
                objjc = wtable.Objjc;
                wtable.StrFilter = "";
                wtable.ListArg.Clear();
                wtable.CanInsert = true;
                wtable.IsRefreshWTS = false; //原生，为保证再次点击窗体显示正常
                wtable.ToolStripFiltText = null;
                wtable.ToolStripSearchText = null;
                Control[] ctrls = this.Controls.Find("ToolStrip_" + wtable.Objname, true);
                if (ctrls != null && ctrls.Length > 0)
                {
                    ToolStrip ts = ctrls[0] as ToolStrip;
                    if (ts != null)
                        if (ts.Items["FiltTxt_" + wtable.Objname] != null)
                        {
                            ts.Items["FiltTxt_" + wtable.Objname].Text = "输入关键字";
                            ts.Items["FiltSel_" + wtable.Objname].Text = "全部";
                        }
                }
                refreshWTS(WorkTableName, e.ClickedItem, false);
            }
            IsRefershBtn = false;
            return objjc;
        }
        #endregion

        #region 节点下属面板按钮点击，工作流向下级表跳转
        /// <summary>
        /// Only a WFPTStripButton with ValidateInput set triggers form-wide validation; any other
        /// item passes. A failed check blocks the action, but a message box appears only when the
        /// validator returned text.
        /// </summary>
        bool validateInput(ToolStripItem btn)
        {
            WFPTStripButton tstripbtn = btn as WFPTStripButton;
            if (tstripbtn != null && tstripbtn.ValidateInput)
            {
                string msg = null;
                if (!WFPPublic.Utility.PerformValidate(this, true, out msg))
                {
                    if (!string.IsNullOrEmpty(msg))
                        MessageBox.Show(msg, "验证提示", MessageBoxButtons.OK);
                    return false;
                }
            }
            return true;
        }

        #region 增加行到明细到新行，并选中第一个列
        /// <summary>
        /// 增加行到明细到新行，并选中第一个列
        /// </summary>
        /// <param name="dgThis"></param>
        /// <param name="dataView"></param>
        static void addNewRowAndEdit(WFPDataGridView dgThis, DataView dataView)
        {
            // An edit is already pending on the placeholder row, so no second row is added.
            if (dgThis.CurrentRow != null && dgThis.CurrentRow.IsNewRow) return;
            dataView.AddNew();
            if (dgThis.CurrentRow == null)
            {
                // With no current row, the loop does not break, so the current cell ends on the
                // last visible, editable column. NewRowIndex - 1 targets the row just before the
                // grid's placeholder row, which is where the row added by AddNew appears.
                foreach (DataGridViewColumn item in dgThis.Columns)
                {
                    if (item.Visible && !item.ReadOnly)
                        dgThis.CurrentCell = dgThis[item.Index, dgThis.NewRowIndex - 1];
                }
            }
            else
                dgThis.SetCurrentCell(dgThis.CurrentCell.ColumnIndex, dgThis.NewRowIndex - 1);
            // Clears every existing selection first, so only the new row stays selected.
            while (dgThis.SelectedRows.Count > 0)
            {
                dgThis.SelectedRows[0].Selected = false;
            }
            dgThis.CurrentRow.Selected = true;
            // BeginEdit is skipped on a hidden grid, because the edit would have nothing to act
            // on.
            if (dgThis.Visible)
                dgThis.BeginEdit(true);
        } 
        #endregion
        //保证绑定项数据往回写
        void ensureWriteValue(WFPDataGridView DG_This)
        {
            // Pushes pending control edits into their data sources across the whole containing
            // form, not only inside this grid.
            Form form = FindForm();
            foreach (Control item in form.Controls)
            {
                ensureWriteValue(item);
            }
            if (DG_This != null && DG_This.CurrentRow != null)
            {
                DataGridViewRow row = DG_This.CurrentRow;
                DataRowView drv = row.DataBoundItem as DataRowView;
                // Repaints the current row only when it is modified and shown, so values written
                // back through the bindings appear in the grid.
                if (drv != null && row.Visible && DG_This.Visible && drv.Row.RowState == DataRowState.Modified)
                {
                    DG_This.InvalidateRow(DG_This.CurrentCell.RowIndex);
                }
            }
        }
        //保证绑定项数据往回写
        static void ensureWriteValue(Control item)
        {
            for (int i = 0; i < item.DataBindings.Count; i++)
            {
                // Binding keeps its pending-edit state in the non-public field "modified". Only
                // bindings with that flag set are written back, so untouched controls cannot
                // overwrite source values. Mono's Binding has no such field (its OnPropertyChanged
                // bindings have already written the value), so nothing is written there.
                System.Reflection.FieldInfo info = item.DataBindings[i].GetType().GetField("modified", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (info != null && WFPPublic.Utility.GetBoolValue(info.GetValue(item.DataBindings[i]), false))
                    item.DataBindings[i].WriteValue();
            }
            foreach (Control item1 in item.Controls)
            {
                ensureWriteValue(item1);
            }
        }

        /// <summary>
        /// The button carries its routing in accessibility properties. AccessibleName is the work
        /// table, AccessibleDescription is the link name, and AccessibleDefaultActionDescription
        /// holds either the confirmation text or a query whose result supplies that text.
        /// </summary>
        void TsButLink_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item == null) return;
            string WorkTableName = item.AccessibleName;
            string TargetRefreshWTS;
            WFPDataGridView dg = Find_GridControl("DG_" + WorkTableName) as WFPDataGridView;
            // Unsaved rows block navigation; checkRowStatus shows the warning only for links that
            // open outside the frame.
            if (dg != null && !checkRowStatus(dg, item.AccessibleDescription)) return;
            if (!validateInput(item)) return;
            //endEdit
            if (dg != null && dg.CurrentRow != null && dg.IsCurrentCellDirty)
                dg.EndEdit();
            // Ends the grid edit and writes the bindings back before the server reads the
            // arguments, so the values just typed are included.
            ensureWriteValue(dg);
            if (!string.IsNullOrEmpty(item.AccessibleDefaultActionDescription) &&
                !string.IsNullOrEmpty(item.AccessibleDefaultActionDescription.Trim()))
            {
                // The check is case-sensitive: text containing "select" or "exec" is sent to the
                // server to get the prompt, and any other text is shown as the prompt itself.
                if (item.AccessibleDefaultActionDescription.Contains("select")
                    || item.AccessibleDefaultActionDescription.Contains("exec"))
                {
                    string args = WorkTable_GetArgs(WorkTableName);
                    string detailInfo;
                    int tryTimes = 0;
                    // Repeats the call while the reply reports a network problem. With
                    // WFPConfig.trytimes = 2, tryTimes goes 1, 2, 3, so there are at most three
                    // calls.
                    do
                    {
                        TargetRefreshWTS = wfp.Server.WFPWS_DataSource.WFP_Get_LinkAlert(item.AccessibleDescription, UserName, args, out detailInfo);
                        tryTimes++;
                    } while (tryTimes <= WFPConfig.trytimes && !string.IsNullOrEmpty(detailInfo) && detailInfo.Contains("网络问题"));
                    if (!string.IsNullOrEmpty(detailInfo))
                    {
                        if (detailInfo.Contains("网络问题"))
                            IOctrl.MsgShow(detailInfo, "读取提示确认消息", 2);
                        else
                            IOctrl.MsgShow("读取提示确认消息!\r\n" + detailInfo, "读取提示确认消息", 3,true);
                    }
                }
                else
                    TargetRefreshWTS = item.AccessibleDefaultActionDescription;
                // Answering No cancels the navigation before any state changes.
                DialogResult result = WFPPublic.IOctrl.MessageBoxYesNo(TargetRefreshWTS,"请确认");
                if (result == DialogResult.No) return;
            }
            if (dg != null)
                dg.RememberCurrentCell();
            string infoMessage=null;
            WFPSurvey.SubAction("WorkTable_Nav", item.AccessibleDescription);
            // A false result also comes back from non-frame links after they open their own window
            // or command. In that case infoMessage is normally empty, so nothing is shown and the
            // frame refresh below is skipped.
            if (!WorkTable_Nav(item.AccessibleDescription, null, true, sender, false,out infoMessage))
            {
                if (!string.IsNullOrEmpty(infoMessage))
                    IOctrl.MsgShow(infoMessage, "读取提示确认消息", 2);
                return;
            }
            refreshWTS(null, null, false);
        }

        /// <summary>
        /// Returns true when navigation finished inside this form or there was nothing to do, and
        /// false when it was stopped or handed off to another window. The link is looked up in
        /// m_Work.WorkPanels by Objname, and only the first match is used.
        /// </summary>
        bool WorkTable_Nav(string WorkTableLink, string fromWorkTableName,
            bool GotFocus, object sender, bool isFormInitialize, out string infoMessage)
        {
            infoMessage = null;
            RaiseErred = false;
            DataRow[] navLinkRows = m_Work.WorkPanels.Select("Objname='" + WorkTableLink + "'");
            //択得该工作表要跳转的工作表
            if (navLinkRows.Length == 0) return true;
            DataTable MyWorkTableLink = m_Work.WorTablekLink(navLinkRows[0]["Objname"].ToString().Trim());
            // Runs the link's start-check SQL with the source table's keys. checkSqlMsg then
            // decides whether navigation may go on.
            if (MyWorkTableLink != null && MyWorkTableLink.Columns.Contains("FormStartCheckSql") &&
                !string.IsNullOrEmpty(MyWorkTableLink.Rows[0]["FormStartCheckSql"].ToString()))
            {
                string errMsg = null;
                DataTable ds = null;
                string jumpname = navLinkRows[0]["Objname"].ToString().Trim();
                BytesQuery.ParaList keys = WorkTable_GetKeys(navLinkRows[0]["WorkTable"].ToString(), out errMsg);

                if (string.IsNullOrEmpty(errMsg))
                {
                    keys.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
                    ds = wfp.classlibrary.WFP.WFPWorkUtility.ExeFormStartCheckSql(UserName, WorkType.FormWork, m_WorkFlow.Objname, jumpname, keys, out errMsg);
                }
                if (!checkSqlMsg(ds, errMsg)) return false;
            }
            string fromWorkTable = navLinkRows[0]["WorkTable"].ToString();
            string nextTable = navLinkRows[0]["NextWorkTable"].ToString();
            WFPWorkTable nextWfpWorkTable = createWorkTable(nextTable, true);
            nextWfpWorkTable.IsRefreshWTS = false;// 原生，为保证再次点击窗体显示正常 
            // A paged target always starts again at page 1.
            if (nextWfpWorkTable.IsPaging == 1 && nextWfpWorkTable.AppPager != null)
                nextWfpWorkTable.AppPager.CurrentPagerIndex = 1;
            WFPWorkTable srcWfpWorkTable = createWorkTable(fromWorkTable, true);
            // A custom assembly action on the target replaces the normal navigation when it
            // succeeds.
            if (customAction(srcWfpWorkTable, nextWfpWorkTable))
                return true;
            m_Task.CurrentWorkTable = fromWorkTable;
			
			// The comparison ignores case, so "Frame" and "FRAME" also stay in this form.
			if (string.Compare(navLinkRows[0]["Target"].ToString(), "frame", true) != 0) //跳转到单独的窗口
            {
                startNotFrame(nextWfpWorkTable, navLinkRows, isFormInitialize, MyWorkTableLink, out infoMessage);
                return false;
            }

            if (nextWfpWorkTable != null)
            {
                // For workflow tables, the existing target grid is filtered by keys taken from the
                // source and target result tables. When the target has no task record yet, nothing
                // is filtered.
                if (nextWfpWorkTable.ISWF)
                {
                    if (!m_Task.TaskRecords.Contains(nextTable)) return true;
                    DataGrid_Filter((Control)Find_GridControl("DG_" + nextTable),
                        WorkTable_GetKeys(m_Task.TaskRecords[fromWorkTable].ExecuteResult,
                        m_Task.TaskRecords[nextTable].ExecuteResult), nextWfpWorkTable);
                }
				else
                {
                    m_TaskList.Add(nextWfpWorkTable, isFormInitialize, sender);
                    // Refreshes the lists named by the link first, then the lists named by the
                    // target table itself.
                    addAndRefreshWTS(nextWfpWorkTable, navLinkRows[0]["RefreshWTS"].ToString(), isFormInitialize);
                    addAndRefreshWTS(nextWfpWorkTable, nextWfpWorkTable.RefreshWTS, isFormInitialize);
                }
            }

            if (GotFocus)
            {
                // Looks for a panel named Panel_<table> first, then a control named after the
                // table. The tab page containing it is brought to front.
                Control[] controls = this.Controls.Find("Panel_" + nextTable, true);
                if (controls.Length == 0)
                {
                    controls = this.Controls.Find(nextTable, true);
                    if (controls.Length == 0)
                        return true;
                }
                WFPTabPage wfpPanel_ = controls[0] as WFPTabPage;
                (wfpPanel_.Parent as WFPTabControl).SelectTab(wfpPanel_.Name);
            }
            return true;
        }

        /// <summary>
        /// Memo must read CUS_Assmbly:&lt;dll&gt;||&lt;class&gt;, with the prefixes matched without
        /// regard to case. For example, "CUS_Assmbly:Ext||Ns.Act" loads Ext.dll from the startup
        /// folder and creates Ns.Act. Returns true only when the type implements ICustomAction, has
        /// a parameterless constructor, and both Initialize and DoAction succeed.
        /// </summary>
        bool customAction(WFPWorkTable srcWorkTable, WFPWorkTable wfpNextWorkTable)
        {
            System.Reflection.Assembly assmb = null;
            try
            {
                if (wfpNextWorkTable == null) return false;
                string memo = wfpNextWorkTable.Memo;
                if (string.IsNullOrEmpty(memo) || !wfpNextWorkTable.Memo.StartsWith(
                    "CUS_", StringComparison.OrdinalIgnoreCase)) return false;
                // Substring(4) drops "CUS_" and Substring(8) drops "Assmbly:", leaving
                // "<dll>||<class>".
                string actionLinks = memo.Substring(4);
                if (!actionLinks.StartsWith("Assmbly:", StringComparison.OrdinalIgnoreCase)) return false;
                string dllInfo = actionLinks.Substring(8);
                int ipos = dllInfo.IndexOf("||");
                if (ipos == -1) return false;
                string dllName = dllInfo.Substring(0, ipos).Trim();
                string classFullName = dllInfo.Substring(ipos + 2).Trim();
                string assmFile = System.IO.Path.Combine(Application.StartupPath, dllName);
                if (!assmFile.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                    assmFile += ".dll";
                if (!System.IO.File.Exists(assmFile)) return false;
                assmb = System.Reflection.Assembly.LoadFrom(assmFile);
                if (assmb == null) return false;
                Type type = assmb.GetType(classFullName, false, true);
                if (type == null || type.GetInterface(typeof(ICustomAction).FullName, true) == null) return false;
                System.Reflection.ConstructorInfo cnstr = type.GetConstructor(Type.EmptyTypes);
                if (cnstr == null) return false;
                object Obj1 = cnstr.Invoke(null);
                if (Obj1 == null) return false;
                ICustomAction custAction = Obj1 as ICustomAction;
                if (custAction == null) return false;
                custAction.MainForm = Utility.AppMainform;
                custAction.Owner = this.FindForm();
                custAction.UserName = UserName;
                custAction.DBSwitch = WFPConfig.getDBname();
                custAction.WFPWorkTableName = wfpNextWorkTable.Objname;
                if (!custAction.Initialize(getParameters(srcWorkTable))) return false;
                if (!custAction.DoAction()) return false;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method returns false, so WorkTable_Nav goes on
                // with normal navigation.
                WFPConfig.AddError(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 为防止某些面板连接到另外页面面板
        /// 但绑定的是相关的内容而产生的混乱，
        /// 这些面板会单独显示
        /// </summary>
        /// <param name="nextWfpWorkTable"></param>
        /// <param name="infoMessage"></param>
        /// <returns></returns>
        bool startNotFrame(WFPWorkTable nextWfpWorkTable, DataRow[] navLinkRows, bool isFormInitialize, DataTable MyWorkTableLink,out string infoMessage)
        {
            infoMessage = null;
            BytesQuery.ParaList keys = WorkTable_GetKeys(navLinkRows[0]["WorkTable"].ToString(), out infoMessage);
            // Returns false when the key lookup failed with a message, or when the link has no
            // settings table.
            if (keys == null && !string.IsNullOrEmpty(infoMessage)) return false;
            if (MyWorkTableLink == null) return false;
            string WinType = MyWorkTableLink.Rows[0]["WinType"].ToString();
            // WinType "B" runs the target table's SQL on the server without opening a window;
            // every other value opens a new FormWork.
            if (WinType.Equals("B"))
            {
                string refNextWorkTable = navLinkRows[0]["NextWorkTable"].ToString();
                string refeshWTS = navLinkRows[0]["RefreshWTS"].ToString();
                runcommand(refNextWorkTable, refeshWTS, m_Task.TaskID, keys, isFormInitialize);
            }
            else
            {
                startNewFormWork(nextWfpWorkTable, navLinkRows, MyWorkTableLink, keys, WinType);
            }
            return true;
        }

        void startNewFormWork(WFPWorkTable nextWfpWorkTable, DataRow[] navLinkRows,
            DataTable tableLink, BytesQuery.ParaList keys, string WinType)
        {
            // Window behaviour comes from the first row of the link settings: auto-close,
            // resizing, closing the parent, state and size.
            string AutoClose = tableLink.Rows[0]["AutoClose"].ToString();
            bool Resizable = Utility.GetBoolValue(tableLink.Rows[0]["Resizable"], false);
            bool CloseParent = Utility.GetBoolValue(tableLink.Rows[0]["CloseParent"], false);
            string WinState = tableLink.Rows[0]["WinState"].ToString();
            int winWidth = Utility.GetIntValue(tableLink.Rows[0]["WinWidth"], 0);
            int winHeight = Utility.GetIntValue(tableLink.Rows[0]["WinHeight"], 0);
            string refreshWTS = navLinkRows[0]["RefreshWTS"].ToString();
            // The link's RefreshWTS takes precedence, and the target table's own value is used
            // only when the link's is empty.
            if (string.IsNullOrEmpty(refreshWTS) && nextWfpWorkTable != null)
                refreshWTS = nextWfpWorkTable.RefreshWTS;
            string nextTable = navLinkRows[0]["NextWorkTable"].ToString();

            FormWork f = new FormWork();
            //将值传过去
            f.Opener = this;
            f.CloseParent = CloseParent;
            f.PartialParentFormName = navLinkRows[0]["WorkTable"].ToString();
            if (!string.IsNullOrEmpty(navLinkRows[0]["RefreshWTS"].ToString()))
                f.CloseRefreshWTs = navLinkRows[0]["RefreshWTS"].ToString();
            if (tableLink.Columns.Contains("PartialRefreshWTS") && tableLink.Rows[0]["PartialRefreshWTS"] != null)
                f.ClosePartialRefreshWTs = tableLink.Rows[0]["PartialRefreshWTS"].ToString();
            f.FormClosed += new FormClosedEventHandler(MyChildForm_FormClosed);
            f.LoadFormWork(m_Work.Objname,
                m_TaskFlow.TaskFlowID,
                m_Task.TaskID,
                UserName, keys,
                Utility.GetIntValue(AutoClose, 0),
                WorkType.FormWork,
                navLinkRows[0]["Objname"].ToString().Trim(),
                new string[] { nextTable });

            f.Text = f.Text + "-" + nextWfpWorkTable.Objjc;
            if (!Resizable)
                f.SizeGripStyle = SizeGripStyle.Hide;
            if (WinState == "MAX")
                f.WindowState = FormWindowState.Maximized;
            else
            {
                // A custom size is applied only when both width and height are positive; otherwise
                // the form keeps its default size.
                if (winWidth > 0 && winHeight > 0)
                    f.Size = new Size(winWidth, winHeight);
                f.WindowState = FormWindowState.Normal;
            }
            f.StartPosition = FormStartPosition.CenterParent;
            f.Icon = wfp.Properties.Resources.centaur;
            // WinType "M" shows the form modally, but only when loading left it a valid FormWork.
            // Afterwards it clears the opener's ChildFormName and closes the child, which runs
            // MyChildForm_FormClosed.
            if (WinType == "M")
            {
                //有些页面本应进行modal操作，但是因验证问题而关闭，但是formClosed事件中的某些操作已执行，会造成未完成的异常，如关闭主窗会，只有形式只有modal可以完成
                //这这在此可以判断，退出了此窗口不执行以下语句
                if (f.IsFormWork)
                    f.ShowDialog(this);
                if (f.Opener is FormWork)
                    ((FormWork)(f.Opener)).ChildFormName = null;
                f.Close();
                return;
            }
            // Non-modal child forms join the same MDI parent as this form.
            f.MdiParent = this.MdiParent;
            f.Show();
        }


        void MyChildForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Skips the parent refresh when an error was raised during navigation.
            if (RaiseErred) return;

            //刷新父窗体
            FormWork form = sender as FormWork;
            addAndRefreshWTS(null, form.m_CloseRefreshWTs, false);

            // A child with CloseParent closes this form too. CloseNum is set to -1 before Close.
            if (form.CloseParent)
            {
                CloseNum = -1;
                Close();
            }

            PartialRefresh(form.ClosePartialRefreshWTs, form.ParentFormKeys, form.PartialParentFormName);
            refreshWTS(null, null, false);
        }

        bool checkSqlMsg(DataTable dt, string errMsg)
        {
            DialogResult dg = DialogResult.Yes;
            // Only the first row is read, and the checks run in this order: quitMsg, errMsg,
            // errmsg, warmsg, msg. The first three use OK/Cancel dialogs, which never return Yes,
            // so they always stop the action. Only warmsg and msg let the user go on by answering
            // Yes; with no message at all the result is true.
            if (dt != null && dt.Columns.Contains("quitMsg") && !string.IsNullOrEmpty(dt.Rows[0]["quitMsg"].ToString()))
            {
                dg = MessageBox.Show(dt.Rows[0]["quitMsg"].ToString(), "启动提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            }
            else if (!string.IsNullOrEmpty(errMsg))
            {
                dg = MessageBox.Show(errMsg, "启动提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

            }
            else if (dt != null && dt.Columns.Contains("errmsg") && !string.IsNullOrEmpty(dt.Rows[0]["errmsg"].ToString()))
            {
                dg = MessageBox.Show(dt.Rows[0]["errmsg"].ToString(), "启动提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
            }
            else if (dt != null && dt.Columns.Contains("warmsg") && !string.IsNullOrEmpty(dt.Rows[0]["warmsg"].ToString()))
            {
                dg = MessageBox.Show(dt.Rows[0]["warmsg"].ToString(), "启动提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            else if (dt != null && dt.Columns.Contains("msg") && !string.IsNullOrEmpty(dt.Rows[0]["msg"].ToString()))
            {
                dg = MessageBox.Show(dt.Rows[0]["msg"].ToString(), "启动提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            }
            if (dg != System.Windows.Forms.DialogResult.Yes) return false;
            return true;
        }

        bool checkRowStatus(WFPDataGridView dg, string WorkTableLinkName)
        {
            DataRow[] rows = m_Work.WorkPanels.Select("Objname='" + WorkTableLinkName + "'");
            DataView dv = dg.DataSource as DataView;
            // A current row that is new, modified or deleted blocks the link. The message appears
            // only for links that open outside the frame, but every target returns false.
            if (dv != null && dv.Count > 0 && dv[dg.CurrentRow.Index].Row != null
                && dv[dg.CurrentRow.Index].Row.RowState != DataRowState.Unchanged)
            {
                if (string.Compare(rows[0]["Target"].ToString(), "frame", true) != 0) //跳转到单独的窗口
                {

                    RaiseErrorMessage("请先保存数据！");
                    IOctrl.MsgShow("当前数据没有保存,请先保存数据！", "注意", 3);
                }
                return false;
            }
            return true;
        }

        private void runcommand(string wtname, string refreshWTS, int taskid, 
            BytesQuery.ParaList param,
            bool isFormInitialize)
        {
            // The database name is added to the caller's key list itself, as parameter AGT_TRAD.
            param.AddParameter("AGT_TRAD.", WFPConfig.getDBname());

            string errMsg;
            DataSet ds = WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.Worktable, WorkType.None, m_WorkFlow.Objname, wtname, taskid, param, WFPConfig.Login_Usr, out errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                if (errMsg.Contains("网络问题"))
                    IOctrl.MsgShow(errMsg, "执行失败", 2);
                else
                    IOctrl.MsgShow("执行失败!\r\n" + errMsg, "执行失败",3,true);
            }

            else if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                if (ds.Tables[1].Columns.Contains("errmsg"))
                {
                    IOctrl.MsgShow(ds.Tables[1].Rows[0]["errmsg"].ToString(), "执行失败");
                    return;
                }
                else if (ds.Tables[1].Columns.Contains("msg"))
                {
                    IOctrl.MsgShow(ds.Tables[1].Rows[0]["msg"].ToString(), "执行成功");
                }
                // Each non-empty ref_wtable naming a grid on this form is added to the task list
                // and refreshed along with its dependent lists.
                if (ds.Tables[1].Columns.Contains("ref_wtable"))
                {
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        string refTableName = ds.Tables[1].Rows[i]["ref_wtable"].ToString();
                        if (string.IsNullOrEmpty(refTableName)) continue;
                        if (Find_GridControl("DG_" + refTableName) is WFPDataGridView)
                        {
                            WFPWorkTable refTable = createWorkTable(refTableName, true);
                            if (refTable != null)
                            {
                                m_TaskList.Add(refTable, isFormInitialize, null);
                                addAndRefreshWTS(refTable, refTable.RefreshWTS, isFormInitialize);
                            }
                        }
                    }
                }
            }
            // Runs even after a server error, so the link's refresh list is always reloaded.
            addAndRefreshWTS(null, refreshWTS, isFormInitialize);
            this.refreshWTS(null, null, false);
        }

        /// <summary>
        /// getkey_build 提交记录键值对象创建
        /// </summary>
        /// <param name="sender_DataTable">数据表</param>
        /// <param name="e"></param>
        /// <returns></returns>
        private BytesQuery.ParaList getkey_build(DataTable sender_DataTable, DataRowChangeEventArgs e)
        {
            BytesQuery.ParaList list = new BytesQuery.ParaList();
            // Values are normalised for the server: bool becomes 1 or 0, a null DateTime becomes
            // 1900-01-01, a null Int32 becomes 0, and each single quote in a string becomes four
            // quotes.
            foreach (DataColumn item in e.Row.Table.Columns)
            {
                if (item.DataType == typeof(bool))
                    list.AddParameter(item.ColumnName, object.Equals(e.Row[item.ColumnName], true)?1:0);
                else if (item.DataType == typeof(DateTime))
                {
                    if (object.Equals(e.Row[item.ColumnName], DBNull.Value))
                        list.AddParameter(item.ColumnName, new DateTime(1900, 1, 1));
                    else
                        list.AddParameter(item.ColumnName, e.Row[item.ColumnName]);
                }
                else if (item.DataType == typeof(Int32))
                {
                    if (object.Equals(DBNull.Value, e.Row[item.ColumnName]))
                        list.AddParameter(item.ColumnName, 0);
                    else
                        list.AddParameter(item.ColumnName, e.Row[item.ColumnName]);
                }
                else
                {
                    object value = e.Row[item.ColumnName];
                    if ((value as string) != null)
                        value = (value as string).Replace("'", "''''");
                    list.AddParameter(item.ColumnName, value);
                }
            }
            //外键选择项全选复选框处理
            if (sender_DataTable.Columns.Contains("选择") && sender_DataTable.Columns.Contains("选择_value"))
            {
                List<object> selectv = new List<object>();
                for (int i = 0; i < sender_DataTable.Rows.Count; i++)
                {
                    // Only rows that are unchanged or modified count, so rows just added or
                    // deleted are left out. The -9 always closes the list, so it is never empty;
                    // for example, ticked rows with values 5 and 7 give [5, 7, -9].
                    if (sender_DataTable.Rows[i].RowState == DataRowState.Modified
                        || sender_DataTable.Rows[i].RowState == DataRowState.Unchanged)
                    {
                        if (true.Equals(sender_DataTable.Rows[i]["选择"]))
                        {
                            selectv.Add(sender_DataTable.Rows[i]["选择_value"]);
                        }
                    }
                }
                selectv.Add(-9);
                list.AddParameter("chk_选择", selectv.ToArray());
            }
            return list;
        }

        //增加复选框到主键参数中
        private void addkey_check(DataTable sender_DataTable, BytesQuery.ParaList list, string keyname)
        {
            if (sender_DataTable.Columns.Contains("选择") && sender_DataTable.Columns.Contains("选择_value"))
            {
                List<object> selectv = new List<object>();
                for (int i = 0; i < sender_DataTable.Rows.Count; i++)
                {
                    if (WFPPublic.Utility.GetBoolValue(sender_DataTable.Rows[i]["选择"], false))
                    {
                        selectv.Add(sender_DataTable.Rows[i]["选择_value"]);
                    }
                }
                selectv.Add(-9);
                list.AddParameter(keyname, selectv.ToArray());
            }
        }
        /// <summary>
        /// 网格内增行或删行需要执行数据库操作，几个方法主要完成调用数据库方法
        /// </summary>
        /// <param name="row">发生行变动的行</param>
        /// <param name="dt">工作表数据</param>
        /// <param name="saveUnchanged"> </param>
        /// <returns>规则：失败返回false，成功返回true</returns>
        private bool SaveRow(DataRow row, DataTable dt, bool saveUnchanged = false)
        {
            string infoMsg = null; ;
            string iserrors = null;
            string tableName = dt.TableName;
            // Points the task record at the table being saved, so later reads of ExecuteResult see
            // these rows.
            if (m_Task.TaskRecords[tableName].ExecuteResult != dt)
                m_Task.TaskRecords[tableName].ExecuteResult = dt;
            WFPWorkTable wfpWorkTable = m_Work.WorkTables[tableName];
            // Saving is skipped while the grid ticks all rows at once, or when no grid is bound.
            if (wfpWorkTable.Grid == null || wfpWorkTable.Grid.IsCheckingAll) return false;
            DataRowChangeEventArgs e = new DataRowChangeEventArgs(row, DataRowAction.Change);
            //arg.Row 要保存的数据，虚列和实列并存
            #region  行数据保存处理
            BytesQuery.ParaList list = wfpWorkTable.ListPar;
            BytesQuery.ParaList mylist = getkey_build(dt, e);//新旧数据
            //参数加上子表主键参数
            list.AddRange(mylist.List);
            list.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
            if (wfpWorkTable.WinCompare)
            {
                int check = DataRowCompare(wfpWorkTable.Objname, row);
                list.AddParameter("WFPCHKED", check);
            }
            #endregion
            #region  分栏 别栏填充

            // A detached row is put back into the table with its handlers removed, so re-adding it
            // does not start another save.
            if (row.RowState == DataRowState.Detached)
            {
                //被删除了以后需要把行再添加回去,在此解决DataRow已删除错误;
                removeTableEvents(dt);
                dt.Rows.Add(row);
                addTableEvents(dt);
            }

            // Reads a non-public HasPropertyChanged property when the DataRow type has one. If it
            // is true, the row is updated even when its RowState is Unchanged.
            System.Reflection.PropertyInfo info1 = row.GetType().GetProperty("HasPropertyChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (info1 != null)
            {
                object propertyChanged = info1.GetValue(row, null);
                if (object.Equals(propertyChanged, true))
                    saveUnchanged = true;
            }
            #endregion

            // Without insert rights a new row is rejected, which takes it out of the table;
            // without edit rights a modified row goes back to its original values.
            if (row.RowState == DataRowState.Added)
            {
                if (wfpWorkTable.RightInsert)
                {
                    DataSet updateSet = wfpWorkTable.DBInsert(m_Task.TaskID, list, out iserrors);
                    infoMsg = aRowUpdate(updateSet, row);
                    // A server error is stored on the row and returns false without AcceptChanges,
                    // so the row stays pending. An informational message only gets reported, and
                    // the save still succeeds.
                    if (!string.IsNullOrEmpty(iserrors))
                    {
                        reportAddError(wfpWorkTable, infoMsg, iserrors);
                        row.RowError = iserrors;
                        return false;
                    }
                    else if (!string.IsNullOrEmpty(infoMsg))
                        reportAddError(wfpWorkTable, infoMsg, iserrors);
                    DisableControls(wfpWorkTable.Objname, dt.Rows.Count == 0);
                    row.AcceptChanges();
                    wfpWorkTable.CanInsert = true;
                }
                else
                    row.RejectChanges();
            }
            else if (saveUnchanged || row.RowState == DataRowState.Modified)
            {
                if (wfpWorkTable.RightEdit)
                {
                    DataSet updateSet = wfpWorkTable.DBUpdate(m_Task.TaskID, list, out iserrors);
                    infoMsg = aRowUpdate(updateSet, row);
                    if (!string.IsNullOrEmpty(iserrors))
                    {
                        reportUpdateError(dt, wfpWorkTable, infoMsg, iserrors);
                        row.RowError = iserrors;
                        return false;
                    }
                    else if (!string.IsNullOrEmpty(infoMsg))
                        reportUpdateError(dt, wfpWorkTable, infoMsg, iserrors);
                    DisableControls(wfpWorkTable.Objname, dt.Rows.Count == 0);
                    row.AcceptChanges();
                    if (wfpWorkTable.SumRow)
                        WFPDataGridSumRow.DataGrid_SetTotal(Find_GridControl("DG_" + tableName) as WFPDataGridView, wfpWorkTable);
                }
                else
                    row.RejectChanges();
            }
            // Records whether the form should close; savedAndRefreshWts acts on this after a
            // successful save.
            m_UserCloseForm = wfpWorkTable.UserCloseform;
            if (wfpWorkTable.ISWF)
                WorkTable_Save(tableName);
            row.ClearErrors();
            return true;

        }
        /// <summary>
        /// Reads the first row of the server's first result table. A single column that the local
        /// table lacks is returned as a message. Otherwise matching columns are copied into the
        /// row, and the value of the first unmatched column becomes the message. For example, a
        /// reply with ID, Name and Note, where Note is not local, sets ID and Name and returns
        /// Note's value.
        /// </summary>
        string aRowUpdate(DataSet updateDS, DataRow currentRow)
        {
            string infoMessage = null;
            if (updateDS != null && updateDS.Tables.Count > 0 && updateDS.Tables[0].Rows.Count > 0)
            {
                if (!currentRow.Table.Columns.Contains(updateDS.Tables[0].Columns[0].ColumnName) &&
                   updateDS.Tables[0].Columns.Count == 1)
                    return updateDS.Tables[0].Rows[0][0].ToString();
                // Handlers are detached during the copy, so the writes do not fire the save
                // handlers again. Values that cannot be assigned are ignored.
                removeTableEvents(currentRow.Table);
                foreach (DataColumn dtc in updateDS.Tables[0].Columns)
                {
                    if (currentRow.Table.Columns.Contains(dtc.ColumnName))
                    {
                        try
                        {
                            currentRow[dtc.ColumnName] = updateDS.Tables[0].Rows[0][dtc.ColumnName];
                        }
                        catch 
                        {
                        }
                    }
                    else if (string.IsNullOrEmpty(infoMessage))
                        infoMessage = updateDS.Tables[0].Rows[0][dtc.ColumnName].ToString();
                }
                addTableEvents(currentRow.Table);
            }
            return infoMessage;
        }

        /// <summary>
        /// Must stay paired with addTableEvents, using the same five handlers. Removing a handler
        /// that was never attached does nothing, but adding twice would run each handler twice.
        /// </summary>
        void removeTableEvents(DataTable dt)
        {
            dt.RowChanged -= TableGrid_SubRow;
            dt.RowDeleting -= TableGrid_DelRow;
            dt.RowChanged -= TableGrid_Save;
            dt.RowDeleting -= TableGrid_Save;
            dt.RowDeleted -= deletedRow;
        }

        void addTableEvents(DataTable dt)
        {
            dt.RowChanged += TableGrid_SubRow;
            dt.RowDeleting += TableGrid_DelRow;
            dt.RowChanged += TableGrid_Save;
            dt.RowDeleting += TableGrid_Save;
            dt.RowDeleted += deletedRow;
        }

        //保存成功后进行新的操作，图行显示优化刷新
        private void savedAndRefreshWts(WFPWorkTable wfpWorkTable, bool isFormInitialize)
        {
            // Reloads the lists that depend on the saved table, then the table itself, and closes
            // the form when SaveRow recorded UserCloseform.
            addAndRefreshWTS(wfpWorkTable, wfpWorkTable.RefreshWTS, isFormInitialize);
            refreshWTS(wfpWorkTable.Objname, null, false);

            if (m_UserCloseForm)
                Close();
        }

    }
        #endregion
}
