/*
 * Builds the window layout for one work table on FormWork. createControlByType turns a configured
 * type name into a field control. BuildCtrls finds the table's tab page, reuses or creates a
 * toolbar split and an inner split, binds a new grid to a DataView over the task result, and
 * passes everything to showControls. showControls reads letter flags in WorkTableCtrl to choose
 * the contents of the group panel: a chart, a graph, a tree, or the grid alone. Controls are found
 * by names built from the table's Objname with prefixes such as "toolbar_split", "split_", "DG_",
 * "TV_", "LINC_" and "BARC_", so a later rebuild finds what the first build created. addControls
 * is the shared insertion step: it either keeps an existing child of the same name or replaces it
 * in the same place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using Microsoft.VisualBasic;
using WFPPublic;
using WFPPublic.Base_Control;
using wfp.classlibrary;
using wfp.classlibrary.BASC;
using ZedGraph;


namespace wfp
{
	public partial class FormWork : FormBase
	{
		/// <summary>
		/// Returns through ctrl either an existing child of parent named controlName, or a new
		/// control of typeName named controlName; a new control is not added to parent here, so the
		/// caller must add it.
		/// </summary>
		private void createControlByType(DataTable ctrlDT, DataRow[] drSettings, string typeName, Control parent, string controlName, out Control ctrl)
		{
			// If a control with this name already exists, it is reused and typeName and drSettings
			// are ignored.
			if (parent.Controls.ContainsKey(controlName))
			{
				ctrl = parent.Controls[controlName];
				return;
			}
			int fieldLen = 0;
			if (drSettings != null && drSettings.Length > 0)
			{
				// Only the first settings row is read; with null or empty drSettings the length
				// stays 0.
				fieldLen = Utility.GetIntValue(drSettings[0]["FieldLen"], 0);
			}
			// Out-of-range lengths are clamped, e.g. -1 or 50000 both become 32767, while 0 passes
			// through unchanged.
			if (fieldLen < 0 || fieldLen > 32767)
			{
				fieldLen = 32767;
			}
			ctrl = null;
			// A null or empty type gets a plain text box, which names itself and returns before
			// the switch.
			if (string.IsNullOrEmpty(typeName))
			{
				ctrl = new BASC_TEXTBOX(fieldLen, ctrlDT);
				ctrl.Name = controlName;
				return;
			}
			// Upper-casing with the invariant culture makes the match case-insensitive, so
			// "basc_textbox" and "BASC_TEXTBOX" take the same branch.
			switch (typeName.ToUpper(CultureInfo.InvariantCulture))
			{
				case "BASC_UPLOADTABLE":
					// The file filter limits the picker to .xls, .xlsx and .csv extensions.
					ctrl = new BASC_WFPUPLoadTable(fieldLen, "电子表格文件(*.xls)|*.xls|电子表格文件2007(*.xlsx)|*.xlsx|CSV文件(*.csv)|*.csv;", true);
					break;
				case "BASC_WFPUPLOADPIC":
					ctrl = new BASC_WFPUPLoadPic(fieldLen, "图片文件|*.jpg;*.bmp;*.gif;*.jpeg;*.png|JPG格式(*.jpg)|*.jpg|BMP格式(*.bmp)|*.bmp|GIF格式(*.gif)|*.gif|JPEG格式(*.jpeg)|*.jpeg|PNG格式(*.png)|*.png|所有文件(*.*)|*.*;", true);
					break;
				case "BASC_UPLOAD":
					ctrl = new BASC_WFPUPLoad(fieldLen, "", true);
					break;
				case "BASC_CHECKBOX":
					ctrl = new BASC_CHECKBOX(fieldLen, ctrlDT);
					break;
				// All four CODELIST/CODEGRID names build the same class; only the third argument
				// (0 or 1) and the final flag differ.
				case "BASC_CODELIST":
					ctrl = new BASC_CODELIST(fieldLen, ctrlDT, 0, true);
					break;
				case "BASC_CODELISTEDIT":
					ctrl = new BASC_CODELIST(fieldLen, ctrlDT, 0, false);
					break;
				case "BASC_CODEGRID":
					ctrl = new BASC_CODELIST(fieldLen, ctrlDT, 1, true);
					break;
				case "BASC_CODEGRIDEDIT":
					ctrl = new BASC_CODELIST(fieldLen, ctrlDT, 1, false);
					break;
				case "BASC_CODSLIST":
					ctrl = new BASC_CODSLIST(fieldLen, ctrlDT);
					break;
				// DATETIME and DATETIMES differ only in the boolean passed to the constructor.
				case "BASC_DATETIME":
					ctrl = new BASC_DATETIME(fieldLen, ctrlDT, false);
					break;
				case "BASC_DATETIMES":
					ctrl = new BASC_DATETIME(fieldLen, ctrlDT, true);
					break;
				case "BASC_LABEL":
					ctrl = new BASC_LABEL(fieldLen, ctrlDT);
					break;
				case "BASC_LINKLABEL":
					ctrl = new BASC_LINKLABEL(fieldLen, ctrlDT);
					break;
				case "BASC_PASSBOX":
					ctrl = new BASC_PASSBOX(fieldLen, ctrlDT);
					break;
				case "BASC_PICBOX":
					ctrl = new BASC_PICBOX(fieldLen, ctrlDT);
					break;
				case "BASC_TEXTAREA":
					ctrl = new BASC_RICHTEXT(fieldLen, ctrlDT);
					break;
				case "BASC_TEXTBOX":
					ctrl = new BASC_TEXTBOX(fieldLen, ctrlDT);
					break;
				case "BASC_WEBROWSER":
					ctrl = new BASC_WEBROWSER(fieldLen, ctrlDT);
					break;
				case "SYSC_BUTTON":
					ctrl = new SYSC_BUTTON(fieldLen, ctrlDT);
					break;
				case "BASC_THONUMBOX":
				{
					// IsFormat is always set to true, but TextFormat is replaced with the grouped
					// pattern only when the config value vformat is exactly "1".
					BASC_NUMTEXT numtext = new BASC_NUMTEXT(fieldLen, ctrlDT);
					string vformat = WFPConfig.xmlConfig_Read("wfpcontrol", "wfpnumtext", "vformat");
					numtext.IsFormat = true;
					if (vformat == "1")
					{
						numtext.TextFormat = "###,###,###,###,###,####,##0.####";
					}
					ctrl = numtext;
					break;
				}
				case "RADIOGROUP":
					ctrl = new WFPRadioGroup(fieldLen, ctrlDT);
					break;
				case "BASC_SMSTEXTBOX":
					ctrl = new BASC_SMSTextBox(fieldLen, ctrlDT);
					break;
				case "BASE_CODEFILTER":
				{
					// This branch needs at least one settings row; when Objjc is empty, Objname is
					// used as the filter table instead.
					string filterTable = drSettings[0]["Objjc"].ToString();
					if (string.IsNullOrEmpty(filterTable))
					{
						filterTable = drSettings[0]["Objname"].ToString();
					}
					ctrl = new Base_CodeFilter(filterTable, fieldLen, ctrlDT);
					break;
				}
				case "BASC_HTMLEDIT":
					ctrl = new BASC_HtmlEdit(fieldLen, ctrlDT);
					break;
				case "BASC_USBDOGKEY":
					// If building the key control throws, a plain text box takes its place so the
					// rest of the form can still be built.
					try
					{
						ctrl = new BASC_USBDogKey(fieldLen, ctrlDT);
					}
					catch
					{
						ctrl = new BASC_TEXTBOX(fieldLen, ctrlDT);
					}
					break;
				default:
					// An unlisted type is looked up first by its name prefixed with
					// "wfp.classlibrary.", then as a custom control. The workflow's UserData is
					// passed only when m_WorkFlow is set.
					ctrl = IOctrl.SmartClient_GetControl("wfp.classlibrary." + typeName, this.WebServUrl, fieldLen, ctrlDT) as Control;
					if (ctrl == null)
					{
						ctrl = IOctrl.FindCustomControl(typeName, parent, this.WebServUrl, ctrlDT, m_WorkFlow != null ? m_WorkFlow.UserData : null);
						if (ctrl == null)
						{
							// The exception text includes typeName, so the failing configuration
							// entry can be identified.
							throw new Exception("类型：" + typeName + "的控件不存在");
						}
					}
					break;
			}
			// Every switch branch reaches this line, so each created control carries the requested
			// name that later lookups depend on.
			ctrl.Name = controlName;
		}
		
		/// <summary>
		/// Builds or rebuilds one work table's layout. It returns without doing anything when no
		/// control named Objname exists, and shows a message and returns when the match is not a
		/// WFPTabPage.
		/// </summary>
		internal void BuildCtrls(WFPWorkTable wfpWorkTable)
		{
			DataTable workFieldSets = wfpWorkTable.TaskRecord.ExecuteResult;
			// SaveBackData receives the result table before any UI work starts.
			SaveBackData(wfpWorkTable.Objname, workFieldSets);
			string Tname = wfpWorkTable.Objname;
			// The search is recursive, so the tab page can sit at any depth in the form.
			Control[] arrCon = Controls.Find(Tname, true);
			if (arrCon.Length == 0)
			{
				return;
			}
			WFPSplitContainer toolbar_split = null;
			WFPTabPage tp_main = arrCon[0] as WFPTabPage;
			if (tp_main != null)
			{
				VDisable_TabPage(Tname, wfpWorkTable.Visible, wfpWorkTable.Enable);
				// The toolbar split is created only once per tab page, with a 30-pixel top panel;
				// a rebuild reuses the existing one.
				toolbar_split = tp_main.Controls["toolbar_split" + Tname] as WFPSplitContainer;
				if (toolbar_split == null)
				{
					toolbar_split = new WFPSplitContainer();
					toolbar_split.Name = "toolbar_split" + Tname;
					toolbar_split.Orientation = Orientation.Horizontal;
					toolbar_split.SplitterDistance = 30;
					toolbar_split.Resize += new EventHandler(ToolBarSplit_Resize);
					toolbar_split.Dock = DockStyle.Fill;
					toolbar_split.BackColor = this.MyFromBGColor;
					toolbar_split.Panel1.BackColor = this.MyFromBGColor;
					toolbar_split.Panel2.BackColor = this.MyFromBGColor;
					addControls(tp_main, toolbar_split, true);
				}
				tp_main.BackColor = this.MyFromBGColor;
			}
			else
			{
				IOctrl.MsgShow("注意工作表连接编码不能跟工作表编码一致!", "二次开发", 2);
				return;
			}
			
			
			
			// This one view is used as the grid's data source, is passed to regTableEvents, and
			// gives the row count; the tree uses the DataTable itself.
			DataView MyTableDV = new DataView(workFieldSets);
			
			DataRow[] drUIStyle = WFPConfig.GetXmlUIStyle(Tname);
			
			WFPSplitContainer worktable_split = null;
			// The splitter distance comes first from the configured UI style "pvalue", then from a
			// nonzero SplDistance, and otherwise keeps the default. The resize handler is attached
			// only when a distance was set, and AccessibleDescription holds that distance as text.
			if (toolbar_split.Panel2.Controls.ContainsKey("split_" + Tname))
			{
				worktable_split = toolbar_split.Panel2.Controls["split_" + Tname] as WFPSplitContainer;
			}
			else
			{
				worktable_split = new WFPSplitContainer();
				worktable_split.Name = "split_" + Tname;
				worktable_split.BackColor = this.MyFromBGColor;
				worktable_split.Panel1.BackColor = this.MyFromBGColor;
				worktable_split.Panel2.BackColor = this.MyFromBGColor;
				if (drUIStyle != null && drUIStyle.Length > 0)
				{
					worktable_split.AccessibleDescription = drUIStyle[0]["pvalue"].ToString();
					worktable_split.SplitterDistance = Utility.GetIntValue(drUIStyle[0]["pvalue"], 0);
					worktable_split.Resize += new EventHandler(SplitDistance_Resize);
				}
				else
				{
					if (wfpWorkTable.SplDistance != 0)
					{
						worktable_split.AccessibleDescription = wfpWorkTable.SplDistance.ToString();
						worktable_split.SplitterDistance = wfpWorkTable.SplDistance;
						worktable_split.Resize += new EventHandler(SplitDistance_Resize);
					}
				}
				worktable_split.DoubleClick += new EventHandler(SplitContainer_SaveDis);
				worktable_split.Panel1.AutoScroll = true;
				worktable_split.Panel2.AutoScroll = true;
				worktable_split.Dock = DockStyle.Fill;
				addControls(toolbar_split.Panel2, worktable_split, true);
			}
			
			SplitGroupPanel GroupPanel, ControlPanel;
			// FormStyle "1" stacks the panels: field controls on top in Panel1 and the grid area
			// below in Panel2. Any other value puts the grid area on the left and the controls on
			// the right.
			if (wfpWorkTable.FormStyle == "1")
			{
				GroupPanel = worktable_split.Panel2;
				ControlPanel = worktable_split.Panel1;
				worktable_split.Orientation = Orientation.Horizontal;
			}
			else
			{
				GroupPanel = worktable_split.Panel1;
				ControlPanel = worktable_split.Panel2;
				worktable_split.Orientation = Orientation.Vertical;
			}
			
			GroupPanel.BackColor = this.MyFromBGColor;
			ControlPanel.BackColor = this.MyFromBGColor;
			
			#region 构建表格
			WFPGridControl dg_main;
			
			// A new grid is created on every call, rebuilds included; addControls later swaps it
			// in for the old grid with the same "DG_" name.
			dg_main = new WFPGridControl();
			dg_main.Name = "DG_" + Tname;
			dg_main.RightExport = wfpWorkTable.RightExport;
			dg_main.GetMemuName(m_WorkFlow.Objjc, wfpWorkTable.Objjc, wfpWorkTable.KeysString);
			dg_main.tsmenuOutfile = new WFPGridControl.tsmenuOutDelegate(UserOperationLog.WriteOperationLog);
			dg_main.DevFilterRow(wfpWorkTable.DevFilterRow);
			
			if (wfpWorkTable.SumRow)
			{
				dg_main.isAddSumRow = true;
			}
			
			WFPTreeView tv_main = new WFPTreeView();
			tv_main.BackColor = Color.White;
			
			tv_main.AppWFPWorkTable = wfpWorkTable;
			
			tv_main.ImageList = TreeImgList;
			tv_main.HideSelection = false;
			
			// These layout seeds are passed by ref to the field builder and to showControls:
			// 24-pixel rows, a 105-pixel left offset, and AddTop as the running top position.
			int ctrlheight = 24;
			int ctrlleft = 105;
			int AddTop = 1;
			int currentGroupHeight = 0;
			
			ToolStripComboBox sel_filter = null;
			// The filter combo exists only on the first build; it starts with one item, which is
			// also set as its text. On a rebuild it stays null.
			if (!wfpWorkTable.WorkCreated)
			{
				sel_filter = new ToolStripComboBox();
				sel_filter.Name = "FiltSel" + "_" + Tname;
				sel_filter.Items.Add("全部");
				sel_filter.Text = "全部";
			}
			
			dg_main.GridView1.OptionsView.ShowGroupPanel = false;
			dg_main.GridView1.OptionsSelection.EnableAppearanceFocusedRow = false;
			dg_main.GridView1.OptionsSelection.MultiSelect = true;
			dg_main.GridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
			dg_main.Dock = DockStyle.Fill;
			dg_main.DoubleClick += new EventHandler(DEVGrid_DBClick);
			// In NavType mode, a row change in the grid calls the same handler as a double-click.
			if (wfpWorkTable.NavType)
			{
				dg_main.RowChanged = new WFPGridControl.RowChangedDelegate(DEVGrid_DBClick);
				if (wfpWorkTable.IsFilter)
				{
					dg_main.IsFilter = true;
				}
			}
			// The previous grid is kept so that its focused row and column can be restored after
			// the rebuild.
			WFPGridControl wtsGrid = wfpWorkTable.Grid as WFPGridControl;
			wfpWorkTable.Grid = dg_main;
			// regTableEvents runs after Grid points to the new grid and before the grid is bound
			// to the view.
			regTableEvents(wfpWorkTable, MyTableDV);
			dg_main.DataSource = MyTableDV;
			
			try
			{
				// Layout is suspended while the field controls are built and resumed in finally,
				// even if building throws. Exceptions are only shown to the user, and construction
				// carries on with whatever was built.
				ControlPanel.SuspendLayout();
				BuildCtrls_DGCtrls(ref workFieldSets, ref MyTableDV, ref Tname, ref wfpWorkTable, ref dg_main, ref ctrlheight, ref currentGroupHeight, ref ctrlleft, ref AddTop, ref sel_filter, ref ControlPanel);
				// The grid is made read-only for isEdit 0 only if the field build above did not
				// throw.
				if (wfpWorkTable.isEdit == 0)
				{
					dg_main.Editable = false;
				}
			}
			catch (OutOfMemoryException ex)
			{
				IOctrl.MsgShow(ex.Message, "BuildControls");
			}
			catch (Exception ex)
			{
				IOctrl.MsgShow(ex.Message, "BuildControls");
			}
			finally
			{
				ControlPanel.ResumeLayout();
			}
			
			
			
			#endregion
			
			#region 显示分类列表的汇总行
			
			if (wfpWorkTable.SumRow)
			{
				dg_main.ShowSumRow();
			}
			
			#endregion
			
			// RowCount stays 0 when the view has no table, so DisableControls gets true for an
			// empty or missing result.
			int RowCount = 0;
			if (MyTableDV != null)
			{
				if (MyTableDV.Table != null)
				{
					RowCount = MyTableDV.Count;
				}
			}
			showControls(wfpWorkTable, workFieldSets, toolbar_split, MyTableDV, worktable_split, drUIStyle, GroupPanel, ControlPanel, dg_main, tv_main, ctrlheight, ctrlleft, ref AddTop, sel_filter);
			
			DisableControls(Tname, RowCount == 0);
			CtrlColumnHandle(MyTableDV.Table);
			try
			{
				// The old cursor position is restored only when the old grid had a current row and
				// IsRefreshWTS is set. Otherwise the flag is set, so the next rebuild restores it.
				// Errors while setting the position are ignored.
				if (wtsGrid != null && wtsGrid.CurrentRowIndex >= 0 && wfpWorkTable.IsRefreshWTS)
				{
					dg_main.FocusedColumnIndex = wtsGrid.FocusedColumnIndex;
					dg_main.CurrentRowIndex = wtsGrid.CurrentRowIndex;
				}
				else
				{
					wfpWorkTable.IsRefreshWTS = true;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// If parent has no child with child's name, child is simply added. With useOldControl
		/// true, an existing namesake is kept and child is disposed unless it is already in the
		/// collection. With false, the old control is removed and disposed, and child takes over
		/// its bounds and index.
		/// </summary>
		private void addControls(Control parent, Control child, bool useOldControl = true)
		{
			int index = -1;
			if (parent.Controls.ContainsKey(child.Name))
			{
				Control oldCl = parent.Controls[child.Name];
				index = parent.Controls.IndexOf(oldCl);
				if (!useOldControl)
				{
					// When a WFPDataGridView is replaced, the old one's handler is detached and
					// its sort column and direction are copied, so the new grid sorts the same
					// way.
					WFPDataGridView oldDg = oldCl as WFPDataGridView;
					if (oldDg != null)
					{
						(oldCl as WFPDataGridView).SelectionChanged -= TableGrid_DBClick;
						((WFPDataGridView)child).LastOrderColumn = oldDg.LastOrderColumn;
						((WFPDataGridView)child).LastOrderDirection = oldDg.LastOrderDirection;
					}
					child.Bounds = oldCl.Bounds;
					parent.Controls.Remove(oldCl);
					oldCl.Dispose();
				}
				else
				{
					if (!parent.Controls.Contains(child))
					{
						child.Dispose();
					}
					return;
				}
			}
			parent.Controls.Add(child);
			// This is an exact type match, so subclasses of WFPDataGridView are not re-sorted
			// here.
			if (child.GetType().Equals(typeof(WFPDataGridView)))
			{
				((WFPDataGridView)child).SortLastColumn();
			}
			// index stays -1 only when nothing was replaced. Otherwise SetChildIndex puts the new
			// control at the old one's position, which keeps the docking order unchanged.
			if (index != -1)
			{
				parent.Controls.SetChildIndex(child, index);
			}
		}
		
		/// <summary>
		/// WorkTableCtrl is searched for the letters T, G, C, L, B and P, each giving -1 when
		/// absent. P takes priority, then L or B, then T, then the grid alone. For example, "GC"
		/// shows the grid with the control panel, "G" shows the grid and collapses the control
		/// panel, and "TG" shows tree and grid tabs.
		/// </summary>
		private void showControls(WFPWorkTable workTable, DataTable dt_worktable, WFPSplitContainer toolbar_split, DataView dv_worktable, WFPSplitContainer worktable_split, DataRow[] MyUIStyleDRs, SplitGroupPanel GroupPanel, SplitGroupPanel ControlPanel, Control dg, WFPTreeView tv, int ctrlheight, int ctrlleft, ref int AddTop, ToolStripComboBox sel_filter)
		{
			string WorkTable = workTable.Objname;
			int Tindex = workTable.WorkTableCtrl.IndexOf("T");
			int Gindex = workTable.WorkTableCtrl.IndexOf("G");
			int Cindex = workTable.WorkTableCtrl.IndexOf("C");
			int Lindex = workTable.WorkTableCtrl.IndexOf("L");
			int Bindex = workTable.WorkTableCtrl.IndexOf("B");
			int Pindex = workTable.WorkTableCtrl.IndexOf("P");
			if (Pindex >= 0)
			{
				showChart(workTable, WorkTable, dt_worktable, MyUIStyleDRs, GroupPanel, dg, Gindex, Pindex);
			}
			else if (Lindex >= 0 || Bindex >= 0 || Pindex >= 0)
			{
				showGraph(workTable, WorkTable, dt_worktable, MyUIStyleDRs, GroupPanel, dg, Gindex, Lindex, Bindex);
			}
			else
			{
				if (Tindex >= 0)
				{
					showTree(workTable, dt_worktable, dv_worktable, GroupPanel, dg, tv, Tindex, Gindex);
				}
				else
				{
					if (Gindex >= 0)
					{
						addControls(GroupPanel, dg, false);
						load_WTPaging(GroupPanel, workTable);
					}
					else
					{
						addControls(GroupPanel, dg, false);
						load_WTPaging(GroupPanel, workTable);
						// With the grid-only layout and no G flag, the grid area's panel is
						// collapsed: Panel2 in style "1", Panel1 otherwise.
						if (workTable.FormStyle == "1")
						{
							worktable_split.Panel2Collapsed = true;
						}
						else
						{
							worktable_split.Panel1Collapsed = true;
						}
					}
				}
			}
			
			// Without C, the field-control panel is collapsed: Panel1 in style "1", Panel2
			// otherwise.
			if (Cindex < 0)
			{
				if (workTable.FormStyle == "1")
				{
					worktable_split.Panel1Collapsed = true;
				}
				else
				{
					worktable_split.Panel2Collapsed = true;
				}
			}
			// Group boxes, toolbar items and buttons are added only on the first build. AddTop
			// moves forward through addGroupBox and then showButtons, so the buttons are placed
			// below the groups.
			if (!workTable.WorkCreated)
			{
				addGroupBox(workTable, WorkTable, dt_worktable, ControlPanel, ctrlheight, ctrlleft, ref AddTop);
				showToolBarItems(workTable, WorkTable, toolbar_split, dg, sel_filter, Tindex, Gindex, Cindex);
				showButtons(workTable, WorkTable, dt_worktable, ControlPanel, ctrlheight, ctrlleft, ref AddTop);
			}
		}
		
		/// <summary>
		/// The tree's initial selection is the Objname of the grid's current row, or of the first
		/// row if there is no current row, or null if the grid is empty.
		/// </summary>
		private void showTree(WFPWorkTable workTable, DataTable dt_worktable, DataView dv_worktable, SplitGroupPanel GroupPanel, Control dg, WFPTreeView tv, int Tindex, int Gindex)
		{
			WFPPublic.IGrid wfpgrid = dg as WFPPublic.IGrid;
			string treeSelectedText = null;
			if (wfpgrid.CurrentDataRow != null)
			{
				treeSelectedText = wfpgrid.CurrentDataRow["Objname"].ToString();
			}
			else if (wfpgrid.RowCount() > 0)
			{
				treeSelectedText = wfpgrid.GetDataRows(0)["Objname"].ToString();
			}
			tv.ToSelectedText = treeSelectedText;
			tv.DataCode = dt_worktable;
			
			tv.Dock = DockStyle.Fill;
			tv.Name = "TV_" + workTable.Objname;
			// Single clicks and double-clicks on a node both go to TreeView_NodeClick.
			tv.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_NodeClick);
			tv.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeView_NodeClick);
			tv.MouseDown += new MouseEventHandler(TreeView_MouseDown);
			tv.KeyDown += tv_KeyDown;
			tv.MouseDown += TreeView_MouseDown;
			tv.BeforeSelect += tv_BeforeSelect;
			
			//左侧树
			if (workTable.WorkCreated)
			{
				// On a rebuild, the new tree and grid replace the old ones inside their existing
				// parents, and a grid click is performed to refresh dependent views before
				// returning.
				Control[] tv1 = Controls.Find("TV_" + workTable.Objname, true);
				if (tv1.Length > 0 && tv1[0].Parent != null)
				{
					addControls(tv1[0].Parent, tv, false);
				}
				Control[] tv2 = Controls.Find("DG_" + workTable.Objname, true);
				if (tv2.Length > 0 && tv2[0].Parent != null)
				{
					addControls(tv2[0].Parent, dg, false);
				}
				if (Gindex < 0)
				{
					dg.Visible = false;
				}
				preformGridclick(dg as WFPPublic.IGrid, workTable.Objname);
				return;
			}
			// On the first build with G, the tree and grid go on separate tabs, ordered by where
			// the letters appear. For example, "GT" gives Tindex 1 > Gindex 0, so the grid tab
			// comes first.
			if (Gindex >= 0)
			{
				WFPTabControl xtc = new WFPTabControl();
				xtc.Dock = DockStyle.Fill;
				WFPTabPage xtp_tree = new WFPTabPage("树");
				xtp_tree.BackColor = MyFromBGColor;
				WFPTabPage xtp_grid = new WFPTabPage("表格");
				xtp_grid.BackColor = this.MyFromBGColor;
				addControls(xtp_tree, tv, false);
				addControls(xtp_grid, dg, false);
				//此页面有多个树时用于排序
				if (Tindex > Gindex)
				{
					xtc.TabPages.Add(xtp_grid);
					xtc.TabPages.Add(xtp_tree);
				}
				else
				{
					xtc.TabPages.Add(xtp_tree);
					xtc.TabPages.Add(xtp_grid);
				}
				
				addControls(GroupPanel, xtc, false);
			}
			else
			{
				// Without G, the grid is still added so it can be found by name later, but it is
				// hidden and the tree fills the panel.
				addControls(GroupPanel, dg, false);
				addControls(GroupPanel, tv, false);
				dg.Visible = false;
			}
		}
		
		/// <summary>
		/// A new chart is created on every call and named "LINC_" when L is present and "BARC_"
		/// otherwise, so L wins over B when both are present.
		/// </summary>
		private void showGraph(WFPWorkTable workTable, string WorkTable, DataTable dt_worktable, DataRow[] MyUIStyleDRs, SplitGroupPanel GroupPanel, Control dg, int Gindex, int Lindex, int Bindex)
		{
			WFPGraphCtrl lineChart = new WFPGraphCtrl();
			lineChart.Name = "LI_" + workTable.Objname;
			lineChart.Dock = DockStyle.Fill;
			
			// On a rebuild, the new chart and grid replace the old ones in place and the data is
			// redrawn. The method then returns before the WFPWorkTable assignment and the
			// point-click subscription at the end.
			if (workTable.WorkCreated)
			{
				//显示图表
				lineChart.Name = Lindex >= 0 ? "LINC_" + WorkTable : "BARC_" + WorkTable;
				Control[] si = Controls.Find(lineChart.Name, true);
				if (si.Length > 0 && si[0].Parent != null)
				{
					addControls(si[0].Parent, lineChart, false);
				}
				
				Control[] tg = Controls.Find("DG_" + workTable.Objname, true);
				if (tg.Length > 0 && tg[0].Parent != null)
				{
					addControls(tg[0].Parent, dg, false);
				}
				
				
				if (Gindex < 0)
				{
					dg.Visible = false;
				}
				//工作表有图形的展示类型
				if (Lindex >= 0)
				{
					lineChart.Show_LineAny(dt_worktable, workTable.TaskRecord.WorkFieldSet);
				}
				else
				{
					lineChart.Show_BarAny(dt_worktable, workTable.TaskRecord.WorkFieldSet);
				}
				return;
				
			}
			else
			{
				//开启图表
				if (Gindex >= 0)
				{
					// Style "2" uses tabs. The chart tab comes first when G appears after L or B;
					// for example, "LG" gives Lindex 0 < Gindex 1, so the chart tab is first.
					if (workTable.FormStyle == "2")
					{
						WFPTabControl xtc = new WFPTabControl();
						xtc.Dock = DockStyle.Fill;
						WFPTabPage xtp_tree = new WFPTabPage();
						WFPTabPage xtp_grid = new WFPTabPage();
						xtc.TabPages.Add(xtp_tree);
						xtc.TabPages.Add(xtp_grid);
						xtp_tree.BackColor = this.MyFromBGColor;
						xtp_grid.BackColor = this.MyFromBGColor;
						
						if ((Gindex > Lindex && Lindex >= 0) || (Gindex > Bindex && Bindex >= 0))
						{
							//图表先加载
							lineChart.Name = Lindex >= 0 ? "LINC_" + WorkTable : "BARC_" + WorkTable;
							addControls(xtp_tree, lineChart, false);
							addControls(xtp_grid, dg, false);
							xtp_tree.Text = "统计图";
							xtp_grid.Text = "表格";
						}
						else
						{
							addControls(xtp_tree, dg, false);
							addControls(xtp_grid, lineChart, false);
							xtp_tree.Text = "表格";
							xtp_grid.Text = "统计图";
						}
						dg.Visible = true; //由一行里面加入有图片会出现在折线图的下面，需要优先显示
						addControls(GroupPanel, xtc, false);
					}
					else
					{
						//分割线 画图区不关闭
						WFPSplitContainer WorkTable_Chart = new WFPSplitContainer();
						// This nested split reuses the "split_" name but is added to GroupPanel, a
						// different parent from the outer split, so addControls does not treat
						// them as the same control.
						WorkTable_Chart.Dock = DockStyle.Fill;
						if (workTable.FormStyle == "1")
						{
							WorkTable_Chart.Orientation = Orientation.Horizontal;
						}
						else
						{
							WorkTable_Chart.Orientation = Orientation.Vertical;
						}
						//没有这一行图表缩小时会显示不完整
						WorkTable_Chart.FixedPanel = SplitFixedPanel.Panel1;
						WorkTable_Chart.Name = "split_" + WorkTable;
						addControls(GroupPanel, WorkTable_Chart, false);
						if ((Gindex > Lindex && Lindex >= 0) || (Gindex > Bindex && Bindex >= 0))
						{
							//图表先加载
							lineChart.Name = Lindex >= 0 ? "LINC_" + WorkTable : "BARC_" + WorkTable;
							addControls(WorkTable_Chart.Panel1, lineChart, false);
							addControls(WorkTable_Chart.Panel2, dg, false);
						}
						else
						{
							addControls(WorkTable_Chart.Panel1, dg, false);
							lineChart.Name = Lindex >= 0 ? "LINC_" + WorkTable : "BARC_" + WorkTable;
							addControls(WorkTable_Chart.Panel2, lineChart, false);
						}
						// The distance is chosen in the same order as for the outer split: UI
						// style first, then SplDistance, then a fixed 500.
						if (MyUIStyleDRs != null && MyUIStyleDRs.Length > 0)
						{
							WorkTable_Chart.AccessibleDescription = MyUIStyleDRs[0]["pvalue"].ToString();
							WorkTable_Chart.SplitterDistance = Utility.GetIntValue(MyUIStyleDRs[0]["pvalue"], 0);
							WorkTable_Chart.Resize += new EventHandler(SplitDistance_Resize);
						}
						else
						{
							if (workTable.SplDistance != 0)
							{
								WorkTable_Chart.AccessibleDescription = workTable.SplDistance.ToString();
								WorkTable_Chart.SplitterDistance = workTable.SplDistance;
								WorkTable_Chart.Resize += new EventHandler(SplitDistance_Resize);
							}
							else
							{
								WorkTable_Chart.SplitterDistance = 500;//添加工作表保存后，重新打开时的默认值
							}
						}
						WorkTable_Chart.DoubleClick += new EventHandler(SplitContainer_SaveDis);
					}
				}
				else
				{
					// Without G, the grid is hidden but still added after the chart, so later
					// rebuilds can find it by its "DG_" name.
					dg.Visible = false;
					lineChart.Name = Lindex >= 0 ? "LINC_" + WorkTable : "BARC_" + WorkTable;
					addControls(GroupPanel, lineChart, false);
					addControls(GroupPanel, dg, false);
				}
			}
			lineChart.WFPWorkTable = workTable;
			lineChart.PointValueClink += new ZedGraphControl.PointValueHandler(this.MyClinkValueHandler);
			//绑定数据源
			if (Lindex >= 0)
			{
				// The name is set again from the L flag, and the table and field set are passed to
				// the line or bar renderer.
				lineChart.Name = "LINC_" + WorkTable;
				lineChart.Show_LineAny(dt_worktable, workTable.TaskRecord.WorkFieldSet);
			}
			else
			{
				lineChart.Name = "BARC_" + WorkTable;
				lineChart.Show_BarAny(dt_worktable, workTable.TaskRecord.WorkFieldSet);
			}
		}
		
		
	}
}
