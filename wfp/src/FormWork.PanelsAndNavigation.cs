/*
 * Builds the work form's nested layout from a panel configuration table and handles the events
 * that move between work tables. BuildPanel recurses one grade at a time. Each grade gets a split
 * container with a left tab control for work tables and a right tab control for their next work
 * tables, and tabs whose names start with "Panel_" hold a nested grade. A click on a right tab
 * records the chosen pair in ActivatedTabPage through addActivatedTabPage, and workTableNav later
 * reads that record to pick which panel row to navigate through. The remaining handlers save
 * splitter layouts, enable or disable a table's panels and toolbar, apply keyword filters, turn
 * Enter presses into navigation, and keep snapshots in ds for row comparison.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using wfp.classlibrary;
using WFPPublic;

namespace wfp
{
    /// <summary>
    ///     4//7.8	7.8.1	一	工作表窗体	11.1.1.28	窗体工作表 </summary>
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        /// <summary>
        /// Calls the bm delegate with null sender and arguments, and does nothing when no handler
        /// is attached.
        /// </summary>
        private void raiseTaskChanged()
        {
            if (bm != null)
            {
                bm(null, null);
            }
        }

        /// <summary>
        ///     4/7.8	7.8.1	一	布局调整 </summary>
        private void SplitContainer_SaveDis(object sender, EventArgs e)
        {
            // The cast assumes the handler is attached only to WFPSplitContainer instances, as
            // BuildPanel does when it subscribes DoubleClick.
            wfp.classlibrary.WFPSplitContainer s = (wfp.classlibrary.WFPSplitContainer)sender;
            // RightEdit decides where the layout goes: with it, the distance is saved through
            // m_Work; without it, it is saved only to the local configuration through
            // WFPConfig.SetReloadXmlUIStyle.
            if (m_Work.RightEdit)
            {
                DialogResult res = MessageBox.Show(Utility.AppMainform, string.Format("是否确定保存当前界面布局:({0})", s.SplitterDistance), "布局保存", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res == DialogResult.Yes)
                {
                    int newSplitterDistance = Utility.GetIntValue(s.SplitterDistance, 0);
                    // A name holding "split_" is saved under the name with that text removed and
                    // the kind "Table", so "split_Orders" becomes "Orders". Any other name, such
                    // as the grade containers that BuildPanel names after Objname, is saved whole
                    // with the kind "Link".
                    if (s.Name.IndexOf("split_") >= 0)
                    {
                        m_Work.SaveSplDistance(s.Name.Replace("split_", ""), newSplitterDistance.ToString(), "Table");
                    }
                    else
                    {
                        m_Work.SaveSplDistance(s.Name, newSplitterDistance.ToString(), "Link");
                    }
                }
            }
            else
            {
                DialogResult res = MessageBox.Show(Utility.AppMainform, "本地保存当前界面布局？", "布局保存", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res == DialogResult.Yes)
                {
                    // Same name-to-key rule as the branch above, but the value goes to the local
                    // configuration rather than to m_Work.
                    int newSplitterDistance = Utility.GetIntValue(s.SplitterDistance, 0);
                    if (s.Name.IndexOf("split_") >= 0)
                    {
                        wfp.classlibrary.WFPConfig.SetReloadXmlUIStyle(s.Name.Replace("split_", ""), newSplitterDistance.ToString(), "Table");
                    }
                    else
                    {
                        wfp.classlibrary.WFPConfig.SetReloadXmlUIStyle(s.Name, newSplitterDistance.ToString(), "Link");
                    }
                }
            }
        }


        /// <summary>
        ///     4//7.8	7.8.1	一	工作表窗体界面搭建 </summary>
        ///     nGrade：当前层次，从0开始向页户向下开始;
        ///     maxGrade：搭建到第几层;
        ///     dt:面板配置
        ///     ctrls：下级嵌入搭建容器
        private void BuildPanel(int nGrade, int maxGrade
            , string workTableName, DataTable dt, Control.ControlCollection ctrls)
        {
            // Ends the recursion once the requested depth is passed; grades count from 0.
            if (nGrade > maxGrade)
            {
                return;
            }
            DataRow[] drs;
            if (!string.IsNullOrEmpty(workTableName))
            {
                // Selects this grade's "frame" rows in Objorder order. A work table name limits
                // them to panels under that parent table, while an empty name takes the whole
                // grade, as the lower-panel call near the end of the loop does.
                drs = dt.Select(string.Format("Grade='{0}' and Worktable ='{1}' and Target='frame'", nGrade, workTableName), "Objorder");
            }
            else
            {
                drs = dt.Select(string.Format("Grade='{0}' and Target='frame'", nGrade), "Objorder");
            }

            // With no rows, nothing is added to ctrls, so the caller's container stays empty.
            if (drs == null || drs.Length == 0)
            {
                return;
            }
            #region 左Panel分割面板
            wfp.classlibrary.WFPSplitContainer sp = new wfp.classlibrary.WFPSplitContainer();
            sp.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            // The container's name, orientation and splitter distance come from the first row
            // only; FormStyle "1" gives a horizontal split.
            sp.Name = drs[0]["Objname"].ToString();
            if (drs[0]["FormStyle"].ToString() == "1")
            {
                sp.Orientation = Orientation.Horizontal;
            }
            // A zero SplDistance leaves the default splitter position and attaches no Resize
            // handler. Otherwise a locally saved value from WFPConfig.GetXmlUIStyle wins over the
            // configured one, and the applied value is also kept as text in AccessibleDescription.
            if (Utility.GetIntValue(drs[0]["SplDistance"], 0) != 0)
            {
                DataRow[] drs1 = wfp.classlibrary.WFPConfig.GetXmlUIStyle(sp.Name);
                if (drs1 != null && drs1.Length > 0)
                {
                    sp.AccessibleDescription = drs1[0]["pvalue"].ToString();
                    sp.SplitterDistance = Utility.GetIntValue(drs1[0]["pvalue"], 0);
                }
                else
                {
                    sp.AccessibleDescription = drs[0]["SplDistance"].ToString();
                    sp.SplitterDistance = Utility.GetIntValue(drs[0]["SplDistance"], 0);
                }
                sp.Resize += new System.EventHandler(this.SplitDistance_Resize);
            }
            // A double-click on the splitter offers to save its current distance through
            // SplitContainer_SaveDis.
            sp.DoubleClick += new System.EventHandler(this.SplitContainer_SaveDis);
            sp.Dock = DockStyle.Fill;
            wfp.classlibrary.WFPTabControl ltb = new wfp.classlibrary.WFPTabControl();
            ltb.Dock = DockStyle.Fill;
            // The tab controls are named "Grade<n>_L" and "Grade<n>_R", for example "Grade0_L" at
            // the top grade.
            ltb.Name = "Grade" + drs[0]["Grade"].ToString() + "_L";
            #endregion
            #region 右Panel分割面板
            wfp.classlibrary.WFPTabControl rtb = new wfp.classlibrary.WFPTabControl();
            rtb.Dock = DockStyle.Fill;
            rtb.Name = "Grade" + drs[0]["Grade"].ToString() + "_R";
            // Only the right tab control reacts to clicks, and tabPage_Click reads its selected
            // tab.
            rtb.Click += new System.EventHandler(this.tabPage_Click);
            #endregion
            addControls(sp.Panel1, ltb, true);
            addControls(sp.Panel2, rtb, true);
            for (int i = 0; i < drs.Length; i++)
            {
                // Lets the form process pending messages between rows while a deep layout is being
                // built.
                System.Windows.Forms.Application.DoEvents();
                // Rows are walked in Objorder, so rows with the same WorkTable are expected next
                // to each other. A left tab is added when WorkTable changes, and right tabs are
                // added when NextWorkTable changes within the same WorkTable.
                if (i == 0)
                {
                    if (getTabVisible(drs[i], "v0", drs[i]["WorkTable"].ToString()))
                    {
                        #region New
                        wfp.classlibrary.WFPTabPage worktb1 = new wfp.classlibrary.WFPTabPage(drs[i]["WorkTableJc"].ToString());
                        worktb1.Name = drs[i]["WorkTable"].ToString();
                        worktb1.BackColor = MyFromBGColor;
                        ltb.TabPages.Add(worktb1);
                        #endregion
                    }

                    // The first row gets its right tab here only at the last grade. At lower
                    // grades it is added later by the first branch below, when a following row
                    // shares its WorkTable but has a different NextWorkTable.
                    if (nGrade == maxGrade && getTabVisible(drs[i], "v1", drs[i]["NextWorkTable"].ToString()))
                    {
                        wfp.classlibrary.WFPTabPage tp1 = new wfp.classlibrary.WFPTabPage(drs[i]["NextWorkTableJc"].ToString());
                        tp1.Name = drs[i]["NextWorkTable"].ToString();
                        // AccessibleDescription keeps the owning work table, which tabPage_Click
                        // reads back as the parent of the clicked tab.
                        tp1.AccessibleDescription = drs[i]["WorkTable"].ToString();
                        tp1.BackColor = MyFromBGColor;
                        rtb.TabPages.Add(tp1);
                    }
                }
                else
                {
                    // A row with a new WorkTable only adds a left tab; no right tab is created for
                    // that row.
                    if (drs[i]["WorkTable"].ToString() != drs[i - 1]["WorkTable"].ToString())
                    {
                        if (getTabVisible(drs[i], "v0", drs[i]["WorkTable"].ToString()))
                        {
                            wfp.classlibrary.WFPTabPage worktb1 = new wfp.classlibrary.WFPTabPage(drs[i]["WorkTableJc"].ToString());
                            worktb1.Name = drs[i]["WorkTable"].ToString();
                            worktb1.BackColor = MyFromBGColor;
                            ltb.TabPages.Add(worktb1);
                        }
                    }
                    else
                    {
                        if (drs[i]["NextWorkTable"].ToString() != drs[i - 1]["NextWorkTable"].ToString())
                        {
                            DataRow[] drsTmp = null;
                            string nodetail = null;
                            //分支1:前一个NewWorkTable在右Control，又有下级数据面板，
                            //当存在后续页时，创建新的NewWorkTable子节点
                            if (rtb.IndexOfKey(drs[i - 1]["NextWorkTable"].ToString()) == -1
                                && rtb.IndexOfKey("Panel_" + drs[i - 1]["NextWorkTable"].ToString()) == -1)
                            {
                                // Checks whether the previous row's next table owns frame rows of
                                // its own, that is, whether its tab should hold a nested panel.
                                drsTmp = dt.Select("WorkTable='" + drs[i - 1]["NextWorkTable"].ToString() + "' and Target='frame' ", "Objorder");
                                if (nGrade != maxGrade && drsTmp.Length > 0)
                                {
                                    // The "Panel_" prefix marks a tab that contains a nested
                                    // grade; tabPage_Click removes it again. For example, next
                                    // table "B" with child rows at grade 0 of 2 gives a tab named
                                    // "Panel_B", filled by BuildPanel(1, 2, "B", ...).
                                    nodetail = "Panel_";
                                }
                                if (getTabVisible(drs[i], "v1", drs[i - 1]["NextWorkTable"].ToString()))
                                {
                                    wfp.classlibrary.WFPTabPage tp1 = new wfp.classlibrary.WFPTabPage(drs[i - 1]["NextWorkTableJc"].ToString());
                                    tp1.Name = nodetail + drs[i - 1]["NextWorkTable"].ToString();
                                    tp1.AccessibleDescription = drs[i - 1]["WorkTable"].ToString();
                                    tp1.BackColor = MyFromBGColor;
                                    rtb.TabPages.Add(tp1);
                                    if (nGrade != maxGrade && drsTmp.Length > 0)
                                    {
                                        BuildPanel(nGrade + 1, maxGrade, drs[i - 1]["NextWorkTable"].ToString(), dt, tp1.Controls);
                                    }
                                }
                            }
                            //分支1END:
                            drsTmp = dt.Select("WorkTable='" + drs[i]["NextWorkTable"].ToString() + "'and Target='frame' ", "Objorder");
                            // Reset so that the current row's prefix depends only on its own child
                            // rows and not on the previous row's.
                            nodetail = null;
                            if (nGrade != maxGrade && drsTmp.Length > 0)
                            {
                                nodetail = "Panel_";
                            }
                            // The current row's right tab follows the same prefix and recursion
                            // rule, but its nested grade is built before the tab joins rtb.
                            if (getTabVisible(drs[i], "v1", drs[i]["NextWorkTable"].ToString()))
                            {
                                wfp.classlibrary.WFPTabPage tp1 = new wfp.classlibrary.WFPTabPage(drs[i]["NextWorkTableJc"].ToString());
                                tp1.Name = nodetail + drs[i]["NextWorkTable"].ToString();
                                tp1.AccessibleDescription = drs[i]["WorkTable"].ToString();
                                if (nGrade != maxGrade && drsTmp.Length > 0)
                                {
                                    BuildPanel(nGrade + 1, maxGrade, drs[i]["NextWorkTable"].ToString(), dt, tp1.Controls);
                                }
                                rtb.TabPages.Add(tp1);
                            }
                        }
                    }
                }

                //Panel View
                if (nGrade < maxGrade)
                {
                    // Below the last grade, Panel2 is rebuilt with the next grade, unfiltered by
                    // work table. This happens when there is a single row, or on the last row when
                    // it repeats the previous NextWorkTable or starts a new WorkTable. Clearing
                    // Panel2 also removes the rtb added earlier, so Panel2 then shows only that
                    // next-grade container.
                    if (drs.Length == 1 || (drs.Length > 1 && i == drs.Length - 1 && (drs[i]["NextWorkTable"].ToString() == drs[i - 1]["NextWorkTable"].ToString()
                        || drs[i]["WorkTable"].ToString() != drs[i - 1]["WorkTable"].ToString())))
                    {
                        sp.Panel2.Controls.Clear();
                        //indexParentNav = 0;如果是连续数据独立第1个出发，如果是父数据面板选中下Panel也不必从第一个出发
                        BuildPanel(nGrade + 1, maxGrade, "", dt, sp.Panel2.Controls);
                    }
                }
            }
            // The container is handed to the caller only after all its tabs and nested grades are
            // in place.
            ctrls.Add(sp);
        }

        /// <summary>
        /// getTabVisible:读取工作表是否显示，优先使用面板配置，当面板配置不能读取请况下，使用工作表配置
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="visibleName"></param>
        /// <param name="objName"></param>
        /// <returns></returns>
        private bool getTabVisible(DataRow dr, string visibleName, string objName)
        {
            // A panel row with a "v0" (left tab) or "v1" (right tab) column decides visibility,
            // and GetBoolValue is given true as its default. Without that column, the work table
            // created by createWorkTable decides, and a null work table counts as hidden.
            if (dr != null && dr.Table != null && dr.Table.Columns.Contains(visibleName))
            {
                return Utility.GetBoolValue(dr[visibleName], true);
            }
            wfp.classlibrary.WFPWorkTable w = createWorkTable(objName, true);
            return (w != null) && w.Visible;
        }

        private void addActivatedTabPage(string workTableName, string nextWorkTableName)
        {
            DataRow[] drs;
            DataColumn dcWorkTable;
            DataColumn dcNextWorkTable;
            // The two columns are created on first use, so the table needs no setup elsewhere.
            if (ActivatedTabPage.Columns.Count == 0)
            {
                dcWorkTable = new DataColumn("WorkTable");
                dcNextWorkTable = new DataColumn("NextWorkTable");
                ActivatedTabPage.Columns.Add(dcWorkTable);
                ActivatedTabPage.Columns.Add(dcNextWorkTable);
            }

            // Any earlier row for this work table is removed before the new one is added, so rows
            // added here keep one entry per work table, holding the latest chosen next table.
            drs = ActivatedTabPage.Select("WorkTable='" + workTableName + "'");
            if (drs.Length > 0)
            {
                ActivatedTabPage.Rows.Remove(drs[0]);
            }
            DataRow dr = ActivatedTabPage.NewRow();
            dr[0] = workTableName;
            dr[1] = nextWorkTableName;
            ActivatedTabPage.Rows.Add(dr);
        }

        /// <summary>
        ///     4/7.8	7.8.1	二	选tab </summary>
        private void tabPage_Click(object sender, EventArgs e)
        {
            // The tab name without "Panel_" is the next table, and AccessibleDescription, set in
            // BuildPanel, names its parent work table.
            string nextWorkTableName = ((wfp.classlibrary.WFPTabControl)sender).SelectedTab.Name.Replace("Panel_", "");
            string workTableName = ((wfp.classlibrary.WFPTabControl)sender).SelectedTab.AccessibleDescription.Replace("Panel_", "");
            addActivatedTabPage(workTableName, nextWorkTableName);
            string respondTimeString;
            // When the next table has a toolbar split container, the parent's keys are turned into
            // a string and compared with the next table's KeysString. The string takes the
            // even-indexed parameters after "AGT_TRAD." is removed, with "空" for empty values;
            // keys ID=5 and Code="" give "  ID:5；   Code:空；   ". A match returns without clicking
            // the navigation button.
            if (base.Controls.Find("toolbar_split" + nextWorkTableName, true).Length > 0)
            {
                WFPPublic.BytesQuery.ParaList pl = WorkTable_GetKeys(workTableName, out respondTimeString);
                WFPWorkTable wt = openOpenerWorkTable(nextWorkTableName);
                string keyString = "  ";
                pl.Remove("AGT_TRAD.");
                for (int i = 0; i < pl.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        string s = string.Format("{0}:{1}", pl[i].Name.ToString(), string.IsNullOrEmpty((pl[i].Value).ToString()) ? "空" : pl[i].Value);
                        keyString += s + "；   ";
                    }
                }
                if (keyString == wt.KeysString)
                {
                    return;
                }
            }
            // Navigation happens by clicking the parent toolbar's "Btn_<next table>" button. A
            // hidden button is made visible just for the click, because a ToolStripItem's
            // PerformClick does nothing while the item is not available, and then it is hidden
            // again.
            Control[] ctls = this.Controls.Find("ToolStrip_" + workTableName, true);
            if (ctls != null && ctls.Length > 0)
            {
                ToolStrip ts;
                ts = ctls[0] as ToolStrip;
                if (ts != null && ts.Items.ContainsKey("Btn_" + nextWorkTableName))
                {
                    if ((ts.Items["Btn_" + nextWorkTableName]).Visible)
                    {
                        ts.Items["Btn_" + nextWorkTableName].PerformClick();
                    }
                    else
                    {
                        ts.Items["Btn_" + nextWorkTableName].Visible = true;
                        ts.Items["Btn_" + nextWorkTableName].PerformClick();
                        ts.Items["Btn_" + nextWorkTableName].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a snapshot of dt in ds for work tables with WinCompare set, and ignores a null
        /// table or an unknown work table name.
        /// </summary>
        private void SaveBackData(string MyWorkTableName, System.Data.DataTable dt)
        {
            if (dt == null)
            {
                return;
            }
            WFPWorkTable w = null;
            if (m_Work.WorkTables.Contains(MyWorkTableName))
            {
                w = m_Work.WorkTables[MyWorkTableName];
            }

            if (w != null && w.WinCompare)
            {
                try
                {
                    // Clone and Merge make a copy with dt's schema and rows, so later edits to dt
                    // do not reach the snapshot. The copy takes its name from dt, and the
                    // DataTable built first is replaced before it is used.
                    DataTable dtTmp = new DataTable(MyWorkTableName + "_1");
                    if (ds.Tables.Contains(MyWorkTableName))
                    {
                        ds.Tables.Remove(MyWorkTableName);
                        dtTmp = dt.Clone();
                        dtTmp.Merge(dt);
                        ds.Tables.Add(dtTmp);
                    }
                    else
                    {
                        dtTmp = dt.Clone();
                        dtTmp.Merge(dt);
                        ds.Tables.Add(dtTmp);
                    }
                }
                catch (Exception)
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Returns 1 when the row differs from its snapshot row in any column except "totalFlag"
        /// (any case) and "选择", comparing the values' string forms. It returns 0 when there is no
        /// Objid column, the Objid is empty, there is no snapshot, no snapshot row matches, or
        /// nothing differs. Objid goes into the filter unquoted, and every compared column must
        /// also exist in the snapshot.
        /// </summary>
        private int DataRowCompare(string MyWorkTableName, System.Data.DataRow dr)
        {
            if (dr.Table.Columns.Contains("Objid"))
            {
                string objid = dr["Objid"].ToString();
                if (ds.Tables.Contains(MyWorkTableName) && !string.IsNullOrEmpty(objid))
                {
                    DataRow[] orgDrs = ds.Tables[MyWorkTableName].Select("Objid=" + objid);
                    if (orgDrs.Length > 0)
                    {
                        foreach (DataColumn dc in dr.Table.Columns)
                        {
                            if (string.Compare(dc.ColumnName, "totalFlag", true) == 0 || dc.ColumnName == "选择")
                            {
                                continue;
                            }
                            if (dr[dc.ColumnName].ToString() != orgDrs[0][dc.ColumnName].ToString())
                            {
                                return 1;
                            }
                        }

                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return 0;
        }
        #region Common Event

        /// <summary>
        /// A Timer tick handler: the timer's Tag carries the SYSC_BUTTON to click, and a timer
        /// without one does nothing.
        /// </summary>
        private void CtrlButtonClick_Auto(object sender, EventArgs e)
        {
            Timer t = sender as Timer;
            if (t != null)
            {
                wfp.classlibrary.SYSC_BUTTON b = t.Tag as wfp.classlibrary.SYSC_BUTTON;
                if (b != null)
                {
                    b.PerformClick();
                }
            }
        }
        #endregion

        #region Grid Event

        /// <summary>
        /// Finds the table's "split_" container by exact type; a derived type, a missing control or
        /// an unknown work table ends the method with nothing changed.
        /// </summary>
        private void DisableControls(string WorkTableName, bool Disable)
        {
            Control[] ctls = this.Controls.Find("split_" + WorkTableName, true);
            if (ctls.Length == 0 || !ctls[0].GetType().Equals(typeof(wfp.classlibrary.WFPSplitContainer)))
            {
                return;
            }
            wfp.classlibrary.WFPWorkTable w = null;
            if (m_Work.WorkTables.Contains(WorkTableName))
            {
                w = m_Work.WorkTables[WorkTableName];
            }
            else
            {
                return;
            }
            ((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Enabled = !Disable;
            ((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel2.Enabled = !Disable;

            // The panels are already switched at this point, so a missing toolbar container leaves
            // only the toolbar buttons unchanged. The toolbar is taken as the first control in
            // Panel1 and cast to ToolStrip, and any failure below is swallowed by the catch.
            ctls = this.Controls.Find("toolbar_split" + WorkTableName, true);
            if (ctls.Length == 0 || !ctls[0].GetType().Equals(typeof(wfp.classlibrary.WFPSplitContainer)))
            {
                return;
            }
            try
            {
                //FiltBtn_
                if (((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls.Count > 0
                    && ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items.IndexOfKey("FiltBtn_" + WorkTableName) >= 0)
                {
                    // With CanInsert, the filter button follows !Disable; without it the rule is
                    // inverted. So Disable=true and CanInsert=false leave it enabled. The delete
                    // and "AddcBtn_" buttons follow the same rule.
                    if (w.CanInsert)
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["FiltBtn_" + WorkTableName].Enabled = !Disable;
                    }
                    else
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["FiltBtn_" + WorkTableName].Enabled = Disable;
                    }

                }
                //DeleBtn_
                if (((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls.Count > 0
                    && ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items.IndexOfKey("DeleBtn_" + WorkTableName) >= 0)
                {

                    if (w.CanInsert)
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["DeleBtn_" + WorkTableName].Enabled = !Disable;
                    }
                    else
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["DeleBtn_" + WorkTableName].Enabled = Disable;
                    }
                }

                //AddcBtn_
                if (((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls.Count > 0
                    && ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items.IndexOfKey("AddcBtn_" + WorkTableName) >= 0)
                {
                    if (w.CanInsert)
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["AddcBtn_" + WorkTableName].Enabled = !Disable;
                    }
                    else
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["AddcBtn_" + WorkTableName].Enabled = Disable;
                    }
                }

                //AddeBtn_
                if (((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls.Count > 0
                    && ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items.IndexOfKey("AddeBtn_" + WorkTableName) >= 0)
                {

                    // The "AddeBtn_" button ignores Disable and is enabled exactly when CanInsert
                    // is set.
                    if (w.CanInsert)
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["AddeBtn_" + WorkTableName].Enabled = true;
                    }
                    else
                    {
                        ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items["AddeBtn_" + WorkTableName].Enabled = false;
                    }

                }

                if (((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls.Count > 0
                    && ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items.Count > 0)
                {
                    foreach (ToolStripItem btn in ((ToolStrip)((wfp.classlibrary.WFPSplitContainer)ctls[0]).Panel1.Controls[0]).Items)
                    {
                        // Other "Btn_" items whose text lacks "添加" are handled only when they are
                        // WFPTStripButton: AllowEnable keeps them enabled, and the rest follow
                        // !Disable.
                        if (!string.IsNullOrEmpty(btn.Name) && btn.Name.IndexOf("Btn_") == 0 && !string.IsNullOrEmpty(btn.Text)
                            && btn.Text.IndexOf("添加") < 0)
                        {
                            wfp.classlibrary.WFPTStripButton tbtn = btn as wfp.classlibrary.WFPTStripButton;
                            if (tbtn != null)
                            {
                                if (tbtn.AllowEnable)
                                {
                                    btn.Enabled = true;
                                }
                                else
                                {
                                    btn.Enabled = !Disable;
                                }
                            }
                        }
                    }
                }


            }
            catch
            {
                ;
            }
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            // AccessibleDefaultActionDescription holds a piece of an input layout name. The first
            // installed language whose LayoutName contains it becomes current, and an empty value
            // leaves the input language as it is.
            if (string.IsNullOrEmpty(ctrl.AccessibleDefaultActionDescription))
            {
                return;
            }
            foreach (InputLanguage lang in InputLanguage.InstalledInputLanguages)
            {
                if (lang.LayoutName.IndexOf(ctrl.AccessibleDefaultActionDescription) != -1)
                {
                    InputLanguage.CurrentInputLanguage = lang;
                    break;
                }
            }
        }

        private void Control_TabKeyUp(object sender, KeyPressEventArgs e)
        {
            // Turns Enter into a Tab key press, so Enter moves focus to the next control.
            if (e.KeyChar.ToString() == "\r")
            {
                SendKeys.Send("{tab}");
            }
        }

        private void Control_SubKeyUp(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == "\r")
            {
                // Assumes the control sits exactly five parents below the WFPTabPage named after
                // its work table; another nesting depth fails the cast.
                string wt = ((wfp.classlibrary.WFPTabPage)(((Control)sender).Parent.Parent.Parent.Parent.Parent)).Name.ToString();
                // Uses the work table's panel row marked DefaultBtn, navigating with the sender as
                // source. A failure that returns a message shows it, and the refresh runs either
                // way.
                DataRow[] drs = m_Work.WorkPanels.Select("WorkTable='" + wt + "' and DefaultBtn ");
                if (drs.Length > 0)
                {
                    string responeTimeString;
                    bool statu = WorkTable_Nav(drs[0]["Objname"].ToString(), null, true, sender, false, out responeTimeString);
                    if (!statu && !string.IsNullOrEmpty(responeTimeString))
                    {
                        WFPPublic.IOctrl.MsgShow(responeTimeString, "读取提示确认消息", 2);
                    }

                    refreshWTS(null, null, false);
                }
                // Selects the text box's content so the next entry replaces it.
                wfp.classlibrary.BASC_TEXTBOX t = sender as wfp.classlibrary.BASC_TEXTBOX;
                if (t != null)
                {
                    t.SelectAll();
                }
            }
        }

        #endregion

        #region Fliter Event

        private void txt_filter_click(object sender, EventArgs e)
        {
            ToolStripTextBox t = sender as ToolStripTextBox;
            // Clears the "输入关键字" placeholder on click, leaving any real text untouched.
            if (t.Text == "输入关键字")
            {
                t.Text = "";
            }
        }

        /// <summary>
        /// 后台检查是否录入关键字
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private bool chkStrLegal(string strValue)
        {
            // Returns false when the text contains any listed word with its trailing space, or a
            // single quote, ignoring case. For example, "for x" fails on "or ", while "order"
            // passes because "or" there is not followed by a space.
            string[] legalStr = new string[] { "exec ", "sp_executesql ", "select ", "delete ", "update ", "insert ", "drop ",
                "truncate ","or ","'"};
            for (int i = 0; i < legalStr.Length; i++)
            {
                int N = strValue.IndexOf(legalStr[i], StringComparison.OrdinalIgnoreCase);
                if (N != -1)
                {
                    return false;
                }
            }
            return true;
        }

        private void txt_filter_KeyUp(object sender, KeyEventArgs e)
        {
            ToolStripTextBox t = sender as ToolStripTextBox;

            // Rejected text is wiped and the method returns before the length check.
            if (!chkStrLegal(t.Text))
            {
                MessageBox.Show("录入的字符串存在非法字符,请重新录入!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                t.Text = "";
                return;
            }
            // Text of 255 or more characters is cut to its first 254.
            if (t.Text.Length >= 255)
            {
                MessageBox.Show("录入的文字超长,请不要录入过长文字!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                t.Text = t.Text.Substring(0, 254);
            }

        }

        private void txt_filter_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                ToolStripTextBox t = sender as ToolStripTextBox;

                // AccessibleName holds the owning work table's name, which keys the toolbar items
                // "SearBtn_", "FiltSel_" and "FiltBtn_".
                string wt = t.AccessibleName;
                // With the search button visible, Enter replaces the table's filter with one
                // parameter and refreshes only that table. The parameter is named by the selected
                // field, or "WFPFilter" for none or "全部", and its value has quotes turned into
                // "%". Otherwise Enter clicks the filter button, and a missing item ends in the
                // swallowed exception.
                if (e.KeyChar.ToString() == "\r" && t.Owner.Items["SearBtn_" + wt].Visible)
                {
                    string fiterFd = t.Owner.Items["FiltSel_" + wt].Text;
                    wfp.classlibrary.WFPWorkTable w = m_Work.WorkTables[wt];
                    if (w != null)
                    {
                        w.StrFilter = "";
                        w.ListArg.Clear();
                        w.ListArg.AddParameter(string.IsNullOrEmpty(fiterFd) || fiterFd == "全部" ? "WFPFilter" : fiterFd, t.Text.Replace("'", "%"));
                    }
                    refreshWTS(wt, null, false);
                    t.SelectAll();
                }
                else if (e.KeyChar.ToString() == "\r")
                {
                    t.Owner.Items["FiltBtn_" + wt].PerformClick();
                }
            }
            catch
            {
                ;
            }
        }

        private void txt_filter_MouseEnter(object sender, EventArgs e)
        {
            (sender as ToolStripTextBox).SelectAll();
        }

        #endregion

        #region gridClick Event

        private void TableGrid_DBClick(object sender, EventArgs e)
        {
            wfp.classlibrary.WFPDataGridView tableGrid = sender as wfp.classlibrary.WFPDataGridView;
            // Drops the first three characters of the grid name to get its work table, so
            // "dgvOrders" gives "Orders".
            string fromWorkTableName = tableGrid.Name.Substring(3, tableGrid.Name.Length - 3);
            preformGridclick(tableGrid, fromWorkTableName);
        }

        private void preformGridclick(WFPPublic.IGrid grid, string fromWorkTableName)
        {

            try
            {
                //如果无数据返回 
                if (grid.CurrentDataRow == null || grid.CurrentDataRow.RowState == DataRowState.Detached)
                {
                    return;
                }
                // AccessibleDefaultActionDescription remembers the row index of the last
                // navigation. When FocusRowIndex differs from the current row, a click on that
                // same row is ignored. When they match, FocusRowIndex is reset to -1 and
                // navigation goes ahead.
                if (((wfp.classlibrary.WFPDataGridView)grid).FocusRowIndex != grid.CurrentRowIndex)
                {
                    if (((Control)grid).AccessibleDefaultActionDescription == grid.CurrentRowIndex.ToString())
                    {
                        return;
                    }
                }
                else
                {
                    ((wfp.classlibrary.WFPDataGridView)grid).FocusRowIndex = -1;
                }
                ((Control)grid).AccessibleDefaultActionDescription = grid.CurrentRowIndex.ToString();
                // The target work table comes from the grid's own name, with the same
                // three-character prefix removed as in TableGrid_DBClick.
                string WorkTableName = ((Control)grid).Name;
                string wt = WorkTableName.Substring(3, WorkTableName.Length - 3);
                workTableNav(fromWorkTableName, wt, false);


            }
            catch (Exception)
            {
            }
        }

        private void workTableNav(string fromWorkTableName, string WorkTableName, bool isFormInitialize)
        {

            string respondString;
            // Starts from the work table's DefaultBtn panel rows. If ActivatedTabPage records a
            // different next table for it, chosen earlier by a tab click, the rows for that pair
            // are used instead. For example, default next "B" but clicked tab "C" gives the rows
            // with WorkTable A and NextWorkTable C.
            DataRow[] thisTab = m_Work.WorkPanels.Select("WorkTable='" + WorkTableName + "' and DefaultBtn ");
            if (ActivatedTabPage.Rows.Count > 0)
            {
                DataRow[] current = ActivatedTabPage.Select("WorkTable='" + WorkTableName + "'");
                if (thisTab.Length > 0 && current.Length > 0
                    && thisTab[0]["NextWorkTable"].ToString() != current[0]["NextWorkTable"].ToString())
                {
                    thisTab = m_Work.WorkPanels.Select("WorkTable='" + WorkTableName + "' and NextWorkTable='" + current[0]["NextWorkTable"].ToString() + "'");
                }
            }
            if (thisTab.Length > 0)
            {
                for (int i = 0; i < thisTab.Length; i++)
                {
                    // Clears the next table's filter and arguments first, so navigation loads it
                    // without an earlier keyword filter.
                    if (m_Work.WorkTables.Contains(thisTab[i]["NextWorkTable"].ToString()))
                    {
                        m_Work.WorkTables[thisTab[i]["NextWorkTable"].ToString()].StrFilter = "";
                        m_Work.WorkTables[thisTab[i]["NextWorkTable"].ToString()].ListArg.Clear();//清除条件
                    }
                    // The first failed navigation ends the method, so later rows and the final
                    // refresh are skipped.
                    if (!WorkTable_Nav(thisTab[i]["Objname"].ToString(), fromWorkTableName, false, null, isFormInitialize, out respondString))
                    {
                        return;
                    }
                }
            }
            else
            {
                // Without a DefaultBtn row, every frame row of the work table is navigated in
                // turn, under the same clear-then-navigate rule.
                thisTab = m_Work.WorkPanels.Select("WorkTable='" + WorkTableName + "' and Target='frame' ");
                for (int i = 0; i < thisTab.Length; i++)
                {
                    if (m_Work.WorkTables.Contains(thisTab[i]["NextWorkTable"].ToString()))
                    {
                        m_Work.WorkTables[thisTab[i]["NextWorkTable"].ToString()].StrFilter = "";
                        m_Work.WorkTables[thisTab[i]["NextWorkTable"].ToString()].ListArg.Clear();//清除条件
                    }
                    if (!WorkTable_Nav(thisTab[i]["Objname"].ToString(), fromWorkTableName, false, null, isFormInitialize, out respondString))
                    {
                        return;
                    }
                }
            }
            // Refreshes once after all rows have navigated, passing isFormInitialize along.
            refreshWTS(null, isFormInitialize, false);
        }

        #endregion
    }
}
