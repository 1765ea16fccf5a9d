/*
 * Handles row changes, deletions and right-click menus for the work form's grids and trees. A grid
 * DataTable's row-change events go through TableGrid_SubRow to SaveRow. Deletions go through
 * TableGrid_DelRow, which builds key parameters, calls the work table's DBDelete and then reloads
 * and redraws the grid. The report*Error methods turn message and error strings into dialogs
 * according to their prefix. A right click on a grid or tree copies the items of the toolbar named
 * "ToolStrip_" plus the table name into a context menu whose clicks reach NavBtn_Click. Tree
 * clicks, Enter and selection changes move the matching grid to the node's row and, when the node
 * has a tooltip, pass it on to the grid's click handling.
 */
namespace wfp
{
	using System;
	using System.Windows.Forms;
	using System.Data;
	using System.Drawing;
	using System.Collections.Generic;

	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Popup;

	//自定义控件
	using WFPPublic.Base_Control;
	using WFPPublic;
	using wfp.classlibrary;

	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Columns;

	partial class FormWork : FormBase
	{
		#region 表格控件操作及事件
		/// <summary>
		/// Handler for a DataTable's row-change events. A row is saved only when a column value
		/// really changed or a new row was accepted, and three cases below skip the save entirely.
		/// </summary>
		private void TableGrid_SubRow(object sender, DataRowChangeEventArgs e)
		{
			// IsRefershBtn is a one-shot flag: the first event after it is set is swallowed and
			// the flag cleared, so a second event during the same refresh will still save.
			if (IsRefershBtn)
			{
				IsRefershBtn = false;
				return;
			}
			DataTable sender_DataTable = sender as DataTable;
			// Tables carrying the extended property issubmitEidt never save row by row here; only
			// the key's presence is checked, not its value.
			if (sender_DataTable.ExtendedProperties.Contains("issubmitEidt"))
			{
				return;
			}
			// Change events on a row still marked Unchanged, and Add events for rows not in the
			// Added state, fall through, so only real edits and new rows reach SaveRow.
			if ((e.Action == DataRowAction.Change && e.Row.RowState != DataRowState.Unchanged) ||          //  判断 行内列值被更改
				(e.Action == DataRowAction.Add && e.Row.RowState == DataRowState.Added))   //  判断 添加行被接受
			{
				string strTableName = sender_DataTable.TableName;
				// The work table is looked up by the DataTable's name, so the grid's table must be
				// named exactly as its key in m_Work.WorkTables.
				WFPWorkTable workTable = m_Work.WorkTables[strTableName];

				// While the grid is checking all rows at once, every row change would otherwise
				// trigger its own save.
				if (workTable.Grid != null && workTable.Grid.IsCheckingAll)
				{
					return;//分组选择操作时不执行
				}
				//更新数据
				SaveRow(e.Row, sender_DataTable, false);

			}
		}
		/// <summary>
		/// 添加出错时显示的提醒信息
		/// </summary>
		/// <param name="MyWorkTable"></param>
		/// <param name="Msgstr"></param>
		/// <param name="Errstr"></param>
		private void reportAddError(WFPWorkTable MyWorkTable, string Msgstr, string Errstr)
		{
			// Message and error are handled independently, so one call can show two dialogs.
			if (!String.IsNullOrEmpty(Msgstr))
			{
				MessageBox.Show(WFPPublic.Utility.AppMainform, Msgstr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			if (!String.IsNullOrEmpty(Errstr))
			{
				// Network errors go to IOctrl.MsgShow; errors starting with 错误： or 警告： are shown
				// verbatim as error or warning boxes; anything else is logged with
				// RaiseErrorMessage and replaced by a generic text for the user.
				if (Errstr.Contains("网络问题"))
				{
					IOctrl.MsgShow(Errstr, "添加新数据失败", 2);
				}
				else
				{
					// IndexOf returning 0 means the text starts with the prefix; a prefix
					// appearing later in the string does not count.
					if (Errstr.IndexOf("错误：") == 0)
					{
						MessageBox.Show(WFPPublic.Utility.AppMainform, Errstr, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					if (Errstr.IndexOf("警告：") == 0)
					{
						MessageBox.Show(WFPPublic.Utility.AppMainform, Errstr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					RaiseErrorMessage("添加新数据失败：" + Errstr);
					IOctrl.MsgShow("添加新数据失败！新增加数据不完整或与其他数据冲突！", "错误信息", 3, true);

				}
			}
		}

		/// <summary>
		/// 输出工作表错误窗口
		/// </summary>
		/// <param name="Msgstr"></param>
		/// <param name="Errstr"></param>
		private bool reportUpdateError(DataTable sender_DataTable, WFPWorkTable MyWorkTable, string Msgstr, string Errstr)
		{
			// A non-empty message wins: it is shown and true is returned without looking at the
			// error string, so a caller passing both never sees the error.
			if (!String.IsNullOrEmpty(Msgstr))
			{
				MessageBox.Show(WFPPublic.Utility.AppMainform, Msgstr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}
			if (!String.IsNullOrEmpty(Errstr))
			{
				if (Errstr.Contains("网络问题"))
				{
					IOctrl.MsgShow(this, Errstr, "工作表启动失败", 2);
				}
				else
				{
					if (Errstr.IndexOf("错误：") == 0)
					{
						MessageBox.Show(WFPPublic.Utility.AppMainform, Errstr, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					if (Errstr.IndexOf("警告：") == 0)
					{
						MessageBox.Show(WFPPublic.Utility.AppMainform, Errstr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					RaiseErrorMessage("数据更新失败：" + Errstr);
					IOctrl.MsgShow("数据更新失败！请检查您录入的数据，可能存在非法字符！", "错误信息", 3, true);

				}
				// RaiseErred is set only on the network and generic paths; the 错误： and 警告：
				// branches return before reaching it.
				RaiseErred = true;
			}
			// False both for a reported error and when both strings are empty.
			return false;
		}

		/// <summary>
		/// 当删除时如果executeResult中有totalFlag(页脚)，不做反应 
		/// </summary>
		/// <param name="sender">Grid中的Table</param>
		/// <param name="e"></param>
		private void TableGrid_DelRow(object sender, DataRowChangeEventArgs e)
		{
			string strTableName = ((DataTable)sender).TableName;
			// object.Equals compares boxed values, so a footer row is recognised only when
			// totalFlag holds an Int32 -1; a -1 stored as another numeric type, or DBNull, does
			// not match.
			if (((DataTable)sender).Columns.Contains("totalFlag"))
			{
				if (e.Row != null && object.Equals(e.Row["totalFlag"], -1))
				{
					return;
				}
			}
			//使用SQL语句方式删除数据
			DialogResult result = DialogResult.Yes;
			if (result == DialogResult.Yes)
			{
				//查询条件
				WFPPublic.BytesQuery.ParaList DaPara = new WFPPublic.BytesQuery.ParaList();
				// Parameters are the work table's standing list followed by the deleted row's key
				// values from getkey_build.
				DaPara.AddRange(m_Work.WorkTables[strTableName].ListPar.List);
				DaPara.AddRange(getkey_build((System.Data.DataTable)sender, e).List);

				WFPWorkTable MyWorTable = m_Work.WorkTables[strTableName];
				if (MyWorTable == null)
				{
					return;
				}
				string strValidateMessage = null;
				string strValidateErred = null;
				try
				{
					// The database name from WFPConfig is added under the key "AGT_TRAD." before
					// DBDelete runs.
					DaPara.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
					// DBDelete returns a message and reports an error through the out parameter; a
					// non-empty error sets IsRowError, which deletedRow reads to skip its save and
					// then clears.
					strValidateMessage = MyWorTable.DBDelete(m_Task.TaskID, DaPara, out strValidateErred);
					if (!String.IsNullOrEmpty(strValidateErred))
					{
						MyWorTable.IsRowError = true;
					}
					// m_UserCloseForm takes the work table's UserCloseform value after every
					// delete call that does not throw.
					m_UserCloseForm = MyWorTable.UserCloseform;
				}
				catch (Exception ex)
				{
					// This keeps the text between "SqlException:" and the first "在". 13 is the
					// length of "SqlException:". If the marker is at index 20 and "在" at 50, the
					// text starts at 33 and is 17 characters long. It depends on "在" appearing
					// after the marker; otherwise the exception message is used.
					string exText = ex.ToString();
					int iStart = exText.IndexOf("SqlException:");
					int iEnd = iStart < 0 ? -1 : exText.IndexOf("在", iStart + 13);
					if (iStart >= 0 && iEnd >= 0)
						strValidateErred = exText.Substring(iStart + 13, iEnd - iStart - 13);
					else
						strValidateErred = ex.Message;

				}
				// Any message or error is treated as a failed delete: both are reported, then the
				// task's current work table is refreshed through refreshWTS.
				if (!String.IsNullOrEmpty(strValidateErred) || !String.IsNullOrEmpty(strValidateMessage))
				{
					reportDeleteError(MyWorTable, strValidateMessage, strValidateErred);
					refreshWTS(m_Task.CurrentWorkTable, null, false);
				}
				else
				{
					MessageBox.Show(WFPPublic.Utility.AppMainform, "删除成功", "提醒信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					// The table is re-queried only when it is not ISWF or SqlDelete is set;
					// otherwise the grid is left as it is after the success message.
					if (!MyWorTable.ISWF || MyWorTable.SqlDelete)
					{
						// ListArg is cleared before WorkTable_Exe runs, so the reload uses no
						// arguments left from earlier calls.
						MyWorTable.ListArg.Clear();
						string Msgstr = null;
						string Errstr = null;


						DataTable newDataTable = MyWorTable.FormWork.WorkTable_Exe(MyWorTable, out Msgstr, out Errstr);
						if (!String.IsNullOrEmpty(Errstr))
						{
							// The error is shown, but the grid is still redrawn with whatever
							// table WorkTable_Exe returned.
							IOctrl.MsgShow(Msgstr, Errstr);
						}


						// The grid is named DG_ plus the table name, the same convention
						// TableGrid_Click and tv_BeforeSelect rely on.
						TableGrid_Refresh(Find_GridControl("DG_" + strTableName), newDataTable, strTableName);
					}
				}
			}
		}
		/// <summary>
		/// For ISWF work tables, publishes the grid's DataTable as the task record's ExecuteResult
		/// and saves the whole table through WorkTable_Save after a row change.
		/// </summary>
		private void deletedRow(object sender, DataRowChangeEventArgs e)
		{
			string strTableName = ((DataTable)sender).TableName;
			WFPWorkTable MyWorTable = m_Work.WorkTables[strTableName];
			if (MyWorTable.ISWF)
			{
				(m_Task.TaskRecords[strTableName]).ExecuteResult = sender as DataTable;
				// For detached or deleted rows the save is skipped if TableGrid_DelRow flagged an
				// error; the flag is reset either way, so it affects only this one event.
				if (e.Row.RowState == DataRowState.Detached ||
					e.Row.RowState == DataRowState.Deleted)
				{
					if (!MyWorTable.IsRowError)
						WorkTable_Save(strTableName);
					MyWorTable.IsRowError = false;
					return;
				}
				// For rows in any other state, footer rows with totalFlag -1 are not saved.
				if (m_Task.TaskRecords[strTableName].ExecuteResult.Columns.Contains("totalFlag"))
				{
					if (e.Row != null && object.Equals(e.Row["totalFlag"], -1))
					{
						return;
					}
				}
				WorkTable_Save(strTableName);
			}
		}

		/// <summary>
		/// 输出工作表删除错误窗口
		/// </summary>
		/// <param name="Msgstr"></param>
		/// <param name="Errstr"></param>
		private void reportDeleteError(WFPWorkTable MyWorkTable, string Msgstr, string Errstr)
		{
			// Unlike reportUpdateError, a message does not stop the error from being shown, and
			// nothing is returned or flagged.
			if (!String.IsNullOrEmpty(Msgstr))
			{
				MessageBox.Show(WFPPublic.Utility.AppMainform, Msgstr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			if (!String.IsNullOrEmpty(Errstr))
			{
				if (Errstr.Contains("网络问题"))
				{
					IOctrl.MsgShow(this, Errstr, "删除数据失败", 2);
				}
				else
				{
					if (Errstr.IndexOf("错误：") == 0)
					{
						MessageBox.Show(WFPPublic.Utility.AppMainform, Errstr, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					if (Errstr.IndexOf("警告：") == 0)
					{
						MessageBox.Show(WFPPublic.Utility.AppMainform, Errstr, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					RaiseErrorMessage("删除数据失败：" + Errstr);
					IOctrl.MsgShow("删除数据失败：当前数据可能关联其他信息，无法删除！", "错误信息", 2, true);

				}
			}
		}
		#endregion


		#region 右键菜单相关
		/// <summary>
		/// Builds a context menu that mirrors a toolbar: each text box, combo box and button is
		/// copied into a new item at the same position, and clicks on any item go to NavBtn_Click
		/// through ItemClicked.
		/// </summary>
		private void ctrlLoadConmenu(ContextMenuStrip MyContextMenu, ToolStrip MyToolStrip)
		{
			//用于实现 Menu 按钮事件
			MyContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(NavBtn_Click);
			int I = 0;
			foreach (ToolStripItem ToStripItem in MyToolStrip.Items)
			{
				if (ToStripItem is ToolStripTextBox)
				{
					ToolStripTextBox Btn = new ToolStripTextBox();
					Btn.AccessibleName = ToStripItem.AccessibleName;
					Btn.Name = ToStripItem.Name;

					Btn.BorderStyle = BorderStyle.Fixed3D;

					Btn.Text = ToStripItem.Text;
					Btn.ToolTipText = ToStripItem.ToolTipText;

					MyContextMenu.Items.Insert(I, Btn);
				}
				else if (ToStripItem is ToolStripComboBox)
				{
					ToolStripComboBox Btn = new ToolStripComboBox();
					Btn.AccessibleName = ToStripItem.AccessibleName;
					Btn.Name = ToStripItem.Name;

					Btn.Text = ToStripItem.Text;
					Btn.ToolTipText = ToStripItem.ToolTipText;
					// The same item objects are added to the new combo, one by one, in toolbar
					// order.
					foreach (object obj in ((ToolStripComboBox)ToStripItem).Items)
					{
						Btn.Items.Add(obj);
					}

					MyContextMenu.Items.Insert(I, Btn);
				}
				else
				{
					// Buttons whose name starts with FiltBtn_ are left out of the menu.
					if (ToStripItem.Name.Substring(0, 8) == "FiltBtn_") continue;
					ToolStripMenuItem Btn = new ToolStripMenuItem();
					Btn.AccessibleName = ToStripItem.AccessibleName;
					Btn.Name = ToStripItem.Name;

					Btn.Image = ToStripItem.Image;
					Btn.Enabled = ToStripItem.Enabled;
					Btn.Visible = ToStripItem.Visible;

					// Icon-only buttons have no text, so the tooltip becomes the caption; if both
					// are empty the item is hidden below.
					Btn.Text = String.IsNullOrEmpty(ToStripItem.Text) ? ToStripItem.ToolTipText : ToStripItem.Text;
					Btn.ToolTipText = ToStripItem.ToolTipText;
					Btn.AccessibleDefaultActionDescription = ToStripItem.AccessibleDefaultActionDescription;
					Btn.AccessibleDescription = ToStripItem.AccessibleDescription;

					WFPTStripButton button = ToStripItem as WFPTStripButton;
					// Only WFPTStripButton items of type WorkTableLink also get TsButLink_Click,
					// on top of the menu-wide NavBtn_Click.
					if (button != null && button.ButType == WFPTStripButton.WFPButType.WorkTableLink)
					{
						Btn.Click += TsButLink_Click;
					}
					if (String.IsNullOrEmpty(Btn.Text))
					{
						Btn.Visible = false;
					}
					MyContextMenu.Items.Insert(I, Btn);
				}
				I++;
			}
		}
		#endregion

		/// <summary>
		/// 表格的右键事件（动态加载右键菜单）
		/// </summary>
		private void TableGrid_Click(object sender, MouseEventArgs e)
		{
			// Runs for every mouse click: only the right button builds a menu, but the sum-row
			// styling at the end runs for any button.
			WFPDataGridView selfDgv = sender as WFPDataGridView;
			if (e.Button == MouseButtons.Right)
			{
				// The grid's toolbar is found by swapping the DG_ prefix for ToolStrip_.
				string dgvName = selfDgv.Name.Replace("DG_", "");

				// The menu is rebuilt on every right click, so the previous one is disposed first. Its export entry
				// is the grid's own and goes into the new menu, so it is taken out before (Mono draws a disposed
				// item blank).
				ContextMenuStrip oldMenu = selfDgv.conMenudgv;
				if (oldMenu != null)
				{
					oldMenu.Items.Remove(selfDgv.tsmenuOut);
					oldMenu.Dispose();
				}
				selfDgv.conMenudgv = new ContextMenuStrip();
				selfDgv.tsmenuOut.Image = TreeImgList.Images[16];
				selfDgv.AddOutMenu();
				int I = 0;//定位右键菜单的显示顺序

				Control[] MyControl = this.Controls.Find("ToolStrip_" + dgvName, true);
				// With more than one row selected, the menu gets a single select/deselect entry
				// instead of the toolbar items; the copy, help and column entries below are still
				// added.
				if (selfDgv.SelectedRows.Count > 1)
				{
					ToolStripButton vTsmCopyItem = new ToolStripButton();
					vTsmCopyItem.AccessibleName = selfDgv.Name;
					vTsmCopyItem.Text = "(选择/取消)这些行";
					vTsmCopyItem.Name = "RightClickCopy";
					vTsmCopyItem.Image = TreeImgList.Images[3];
					vTsmCopyItem.Click += MyToolStripSelItem_Click;
					selfDgv.conMenudgv.Items.Insert(0, vTsmCopyItem);
				}
				#region 右键菜单加载ect
				else if (MyControl.Length > 0 && MyControl[0] is ToolStrip)//代码兼容，加载toolwork中关联的工作表
				{
					// Copies the toolbar like ctrlLoadConmenu, except that text boxes and combos
					// keep the toolbar item in Tag so MyItem_ToolStripItem_TextChanged can write
					// edits back to it.
					ToolStrip Tbar = MyControl[0] as ToolStrip;
					//右键菜单集成toolstrip中的非功能性按钮
					//用于实现 Menu 按钮事件
					selfDgv.conMenudgv.ItemClicked += new ToolStripItemClickedEventHandler(NavBtn_Click);
					foreach (ToolStripItem ToStripItem in Tbar.Items)
					{
						if (ToStripItem is ToolStripTextBox)
						{
							ToolStripTextBox Btn = new ToolStripTextBox();
							Btn.AccessibleName = ToStripItem.AccessibleName;
							Btn.Name = ToStripItem.Name;
							Btn.BorderStyle = BorderStyle.Fixed3D;
							Btn.Text = ToStripItem.Text;
							Btn.Tag = ToStripItem;
							Btn.ToolTipText = ToStripItem.ToolTipText;
							Btn.TextChanged += new EventHandler(MyItem_ToolStripItem_TextChanged);
							Btn.Visible = ToStripItem.Visible;
							selfDgv.conMenudgv.Items.Insert(I, Btn);
						}
						else if (ToStripItem is ToolStripComboBox)
						{
							ToolStripComboBox Btn = new ToolStripComboBox();
							Btn.AccessibleName = ToStripItem.AccessibleName;
							Btn.Name = ToStripItem.Name;
							Btn.Text = ToStripItem.Text;
							Btn.Tag = ToStripItem;
							Btn.TextChanged += new EventHandler(MyItem_ToolStripItem_TextChanged);
							Btn.ToolTipText = ToStripItem.ToolTipText;
							Btn.Visible = ToStripItem.Visible;
							// Text is assigned again once the items exist, so it can match one of
							// them under the DropDownList style.
							Btn.DropDownStyle = ComboBoxStyle.DropDownList;
							foreach (object o in ((ToolStripComboBox)ToStripItem).Items)
							{
								Btn.Items.Add(o);
							}
							Btn.Text = ToStripItem.Text;

							selfDgv.conMenudgv.Items.Insert(I, Btn);
						}
						else
						{
							if (ToStripItem.Name.Substring(0, 8) == "FiltBtn_") continue;
							// A button's Tag may hold its configuration DataRow; its Visible
							// column, read with false as the default, decides visibility when the
							// toolbar itself is hidden.
							DataRow worktableRow = ToStripItem.Tag as DataRow;
							bool rowVisible = true;
							if (worktableRow != null && worktableRow.Table.Columns.Contains("Visible"))
							{
								rowVisible = Utility.GetBoolValue(worktableRow["Visible"], false);
							}
							ToolStripMenuItem Btn = new ToolStripMenuItem();
							Btn.AccessibleName = ToStripItem.AccessibleName;
							Btn.Name = ToStripItem.Name;

							Btn.Image = ToStripItem.Image;
							Btn.Enabled = ToStripItem.Enabled;

							Btn.Text = String.IsNullOrEmpty(ToStripItem.Text) ? ToStripItem.ToolTipText : ToStripItem.Text;
							// Any button whose 8-character prefix is not one of the listed
							// function prefixes is treated as a link to another work table. For
							// example, a name starting with SearBtn_ stays a plain item, while any
							// other prefix gets the WorkTableLink tag and TsButLink_Click.
							if (!(ToStripItem.Name.Substring(0, 8) == "ExeCBtn_" || ToStripItem.Name.Substring(0, 8) == "FiltBtn_" || ToStripItem.Name.Substring(0, 8) == "SearBtn_" || ToStripItem.Name.Substring(0, 8) == "AddeBtn_" || ToStripItem.Name.Substring(0, 8) == "AddcBtn_" || ToStripItem.Name.Substring(0, 8) == "DeleBtn_"
								|| ToStripItem.Name.Substring(0, 8) == "UpdaBtn_")) //工作表链接
							{
								Btn.Tag = WFPTStripButton.WFPButType.WorkTableLink;
								Btn.Click += TsButLink_Click;

							}
							if (!String.IsNullOrEmpty(Btn.Text))
							{
								// ToolStripItem.Visible reads false for items of a hidden toolbar,
								// so in that case the row's Visible column is used instead.
								if (Tbar.Visible)
									Btn.Visible = ToStripItem.Visible;
								else
									Btn.Visible = rowVisible;
							}
							else
							{
								Btn.Visible = false;
							}

							Btn.ToolTipText = ToStripItem.ToolTipText;
							Btn.AccessibleDefaultActionDescription = ToStripItem.AccessibleDefaultActionDescription;
							Btn.AccessibleDescription = ToStripItem.AccessibleDescription;

							selfDgv.conMenudgv.Items.Insert(I, Btn);
						}
						I = I + 1;
					}
				}
				#endregion
				#region 右键菜单复制 
				{
					ToolStripMenuItem vTsmCopyItem = new ToolStripMenuItem();
					vTsmCopyItem.AccessibleName = selfDgv.Name;
					vTsmCopyItem.Text = "复制   ";
					vTsmCopyItem.Name = "RightClickCopy";
					vTsmCopyItem.Image = TreeImgList.Images[6];
					vTsmCopyItem.Click += MyToolStripCopyItem_Click;
					selfDgv.conMenudgv.Items.Add(vTsmCopyItem);
				}
				#endregion
				#region 右键菜单帮助
				{
					ToolStripMenuItem vTsmCpyItem = new ToolStripMenuItem();
					vTsmCpyItem.AccessibleName = selfDgv.Name;
					vTsmCpyItem.Text = "帮助   ";
					vTsmCpyItem.Name = "RightClickHelp";
					vTsmCpyItem.Image = TreeImgList.Images[7];
					vTsmCpyItem.Click += MyToolStripHelpItem_Click;
					selfDgv.conMenudgv.Items.Add(vTsmCpyItem);
				}
				#endregion
				#region 右键菜单设置显示列
				{
					ToolStripMenuItem ttmp = new ToolStripMenuItem();
					ttmp.AccessibleName = selfDgv.Name;
					ttmp.Text = "设置表格显示列";
					ttmp.Name = "settingColumns";
					ttmp.Image = null;
					ttmp.Click += nnuSettingColumn_Click;
					// Inserted at index 0 after everything else, so the column settings entry ends
					// up first in the menu.
					selfDgv.conMenudgv.Items.Insert(0, ttmp);
				}
				#endregion
				selfDgv.conMenudgv.Click += MyContextMenu_Click;
				// Cursor.Position is in screen coordinates, which is what this Show overload
				// takes.
				selfDgv.conMenudgv.Show(Cursor.Position.X, Cursor.Position.Y);
			}
			// Strips the first three characters, the DG_ prefix; for example DG_Orders gives
			// Orders.
			string Name = selfDgv.Name.Substring(3, selfDgv.Name.Length - 3);
			if (m_Work.WorkTables[Name].SumRow)
				//还原当前鼠标的格式
				DataGrid_SetSumStyle(selfDgv);
		}


		/// <summary>
		///  设置的用户显示列
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void nnuSettingColumn_Click(object sender, EventArgs e)
		{
			// The menu item's AccessibleName carries the grid name, set when TableGrid_Click built
			// the item.
			ToolStripMenuItem menu = sender as ToolStripMenuItem;
			IGrid grid = this.Find_GridControl(menu.AccessibleName);
			if (grid != null)
			{
				grid.ShowSettingDialog(this);
			}
		}


		/// <summary>
		/// Writes text typed into a menu copy back to the original toolbar item stored in its Tag.
		/// </summary>
		private void MyItem_ToolStripItem_TextChanged(object sender, EventArgs e)
		{
			var ctr = sender as ToolStripItem;
			if (ctr != null && ctr.Tag is ToolStripItem)
			{
				var tag = ctr.Tag as ToolStripItem;
				tag.Text = ctr.Text;
			}
		}


		#region 树型操作及事件
		/// <summary>
		/// Unlike the grid menu, the tree's menu is built only once: conMenuIsLoad becomes 1 after
		/// the first right click, and the menu stays attached as the tree's ContextMenuStrip.
		/// </summary>
		private void TreeView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				WFPTreeView selfTv = sender as WFPTreeView;
				//动态加载载右键菜单
				if (selfTv.conMenuIsLoad == 0)
				{
					string TableName = selfTv.Name.Replace("TV_", "");
					Control[] MyControl = this.Controls.Find("ToolStrip_" + TableName, true);
					ContextMenuStrip Conmenu = new ContextMenuStrip();
					// The toolbar is found by replacing TV_ with ToolStrip_ in the tree name.
					ToolStrip Tbar = MyControl[0] as ToolStrip;
					this.ctrlLoadConmenu(Conmenu, Tbar);

					//右键菜单帮助
					{
						ToolStripMenuItem vTsmCpyItem = new ToolStripMenuItem();
						vTsmCpyItem.AccessibleName = selfTv.Name;
						vTsmCpyItem.Text = "帮助   ";
						vTsmCpyItem.Name = "RightClickHelp";
						vTsmCpyItem.Image = TreeImgList.Images[7];
						vTsmCpyItem.Click += MyToolStripHelpItem_Click;
						Conmenu.Items.Add(vTsmCpyItem);
					}
					selfTv.ContextMenuStrip = Conmenu;



					selfTv.conMenuIsLoad = 1;
				}
			}
		}
		#endregion


		/// <summary>
		/// Enter acts like a left click on the selected node's label.
		/// </summary>
		private void tv_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				var tree = sender as WFPTreeView;
				nodeClick(tree.SelectedNode, tree);
			}
		}
		/// <summary>
		/// Work:修改节点
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeView_NodeClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			var tree = sender as WFPTreeView;

			// A left click on the label opens the node; a click on the state image selects the
			// node and, for trees with check boxes, passes it to ChangeChildrenNodesCheckInfo.
			if (e.Button == MouseButtons.Left && tree.HitTest(e.Location).Location == TreeViewHitTestLocations.Label)
			{
				nodeClick(e.Node, tree);
			}
			if (tree.HitTest(e.Location).Location == TreeViewHitTestLocations.StateImage)
			{
				// ByMouse is set before SelectedNode changes, so tv_BeforeSelect does not ignore
				// this programmatic selection, whose Action is Unknown.
				tree.ByMouse = true;
				tree.SelectedNode = e.Node;
				#region 修改树型自动勾选功能
				if (e.Node.Nodes != null && tree.CheckBoxes)
				{
					tree.ChangeChildrenNodesCheckInfo(e.Node);
				}
				#endregion
			}
		}

		/// <summary>
		/// The node's Name is looked up in the grid's objname column; without a tooltip the grid
		/// row is only focused, not passed to DEVGrid_DBClick.
		/// </summary>
		private void nodeClick(TreeNode node, WFPTreeView tree)
		{
			string tableName = node.Name;
			string dgvName = tree.Name.Replace("TV_", "");

			// Only WFPGridControl grids are handled; for any other grid type the click has no
			// effect.
			WFPGridControl dgv = tree.AppWFPWorkTable.Grid as WFPGridControl;
			if (dgv != null)
			{
				dgv.SetFocusedRowHandle("objname", tableName);
				if (String.IsNullOrEmpty(node.ToolTipText))
				{
					return;
				}
				DEVGrid_DBClick(dgv, null);
			}
		}

		/// <summary>
		///  树鼠标切换节点事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tv_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			WFPTreeView tree = sender as WFPTreeView;
			// Programmatic selections are ignored unless ByMouse was set; the flag is cleared on
			// every handled event, so it covers a single selection.
			if (e.Action == TreeViewAction.Unknown && !tree.ByMouse) return;
			tree.ByMouse = false;
			try
			{
				string tableName = e.Node.Name;
				string dgvName = tree.Name.Replace("TV_", "");
				IGrid dgv = Find_GridControl("DG_" + dgvName);
				// Sort is set to Objname before Find, so the node name is searched in that column;
				// an index of -1 means no row matched.
				dgv.ViewSource.Sort = "Objname";

				if (dgv.ViewSource.Count > 0)
				{
					int index = dgv.ViewSource.Find(tableName);
					if (index != -1)
					{
						// An exception while moving or opening the row cancels the selection
						// without a message, so the tree does not move away from the grid's row.
						try
						{
							//防止切换节点时，光标未同步修改
							dgv.SetCurrent(index, -1);

							if (String.IsNullOrEmpty(e.Node.ToolTipText)) return;
							preformGridclick(dgv, dgvName);
						}
						catch (Exception) { e.Cancel = true; }
					}
				}
			}
			catch (Exception er)
			{
				// Errors outside the inner block, such as a grid that cannot be found, are shown
				// to the user before the selection is cancelled.
				MessageBox.Show(this, er.Message);
				e.Cancel = true;
			}
		}
	}
}
