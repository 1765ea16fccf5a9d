/*
 * Handles packing inspected products into numbered boxes, hanging an order's inspected quantities
 * on the server, and assorted menu and grid handlers of the inspection form. Box contents live in
 * boxHelper, where each box number maps to product row indexes of the bsProduct table.
 * lstInvisibleRow holds rows already boxed, and lstRowStyle holds the rows to highlight for the
 * clicked box. Saving flattens boxHelper into one table for WT_USR_T1006_10ServerBll. Hanging
 * sends each row's 验货数量 to WT_USR_T1006_12ServerBll and clears local quantities only on success.
 * Failures show a dialog unless cedMsg is checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TALVENO.Helper;

using PelnoTix.Server.BLL;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using PelnoTix.Helper;
using TALVENO.Localhost.BLL.Helper;
using PelnoTix.View;

using wfp.classlibrary;

namespace PelnoTix
{
	public partial class OrderInspectionMainForm : Form
	{

		#region 装箱操作
		/// <summary>
		/// Submits the table built by MakeBoxDataSet. Success needs a reply with at least two
		/// tables and exactly one row in the second. Any other reply, including null, counts as
		/// failure. A failure shows a dialog, or goes silently to ErrLog when cedMsg is checked.
		/// </summary>
		private void sbSaveBox_Click(object sender, EventArgs e)
		{
			DataSet dsBox = MakeBoxDataSet();
			WT_USR_T1006_10ServerBll server = new WT_USR_T1006_10ServerBll();
			DataSet dsResult = server.SelectWT_USR_T1006_10(WT_USR_T1006_10, dsBox);
            if (dsResult != null && dsResult.Tables.Count >= 2)
            {
                if (dsResult.Tables[1].Rows.Count == 1)
                {
                    EdbPublic.ShowDialogMessage("箱单数据提交成功！");
                }
                else
                {
                    if(!cedMsg.Checked) EdbPublic.ShowDialogMessage("箱单数据提交失败！");
                    else ErrLog(txtExpressWaybill.Text, OrderNumber, "箱单数据提交失败！");
                }
            }
            else
            {
                if (!cedMsg.Checked) EdbPublic.ShowDialogMessage("箱单数据提交失败！");
                else ErrLog(txtExpressWaybill.Text, OrderNumber, "箱单数据提交失败！");
            }
		}

		/// <summary>
		/// Builds one row per product detail. Box j takes its number from LstBoxNum[j] and its
		/// product rows from LstRowIndex[j], whose Value entries are row indexes into the bsProduct
		/// table. Order, waybill, operator and date are read from the j-th gvBox row, so gvBox rows
		/// must stay in the same order as LstBoxNum.
		/// </summary>
		private DataSet MakeBoxDataSet()
        {
            DataSet retSet = new DataSet();
			DataTable dtbox = new DataTable();
			DataColumn dc1 = new DataColumn("EC0307", typeof(string));			 //箱ID
            DataColumn dc2 = new DataColumn("AC0018", typeof(string));			 //订单编号
            DataColumn dc3 = new DataColumn("EC0317", typeof(string));			 //物流单号
            DataColumn dc4 = new DataColumn("Objname", typeof(string));		     //操作员
            DataColumn dc5 = new DataColumn("TQ0001", typeof(DateTime));		 //操作日期
            DataColumn dc6 = new DataColumn("AM0024", typeof(string));			 //产品单价
            DataColumn dc7 = new DataColumn("TC0013", typeof(string));			 //产品明细编号
            DataColumn dc8 = new DataColumn("TC0132", typeof(string));			 //操作员
            DataColumn dc9 = new DataColumn("TQ0027", typeof(DateTime));		 //现在时间
            DataColumn dc10 = new DataColumn("Identify", typeof(int));		     //验证字段
            dtbox.Columns.Add(dc1);
			dtbox.Columns.Add(dc2);
			dtbox.Columns.Add(dc3);
			dtbox.Columns.Add(dc4);
			dtbox.Columns.Add(dc5);
			dtbox.Columns.Add(dc6);
			dtbox.Columns.Add(dc7);
            dtbox.Columns.Add(dc8);
            dtbox.Columns.Add(dc9);
            dtbox.Columns.Add(dc10);            

			DataTable table = (bsProduct.DataSource) as DataTable;
			string productDetail = null;
            int i = 1;
            string strUserName = EdbPublic.loginuser;
			for (int j = 0; j < boxHelper.LstBoxNum.Count; j++)
			{
                DataRow dr = gvBox.GetDataRow(gvBox.GetRowHandle(j));
                // Identify restarts at 1 for each box and grows only for rows actually added. A
                // box holding details A, B, A therefore yields 1 and 2.
                i = 1;
				for (int n = 0; n < boxHelper.LstRowIndex[j].Count; n++)
				{
					productDetail = table.Rows[boxHelper.LstRowIndex[j][n].Value]["产品明细编号"].ToString();
					// A detail already written for an earlier box, or earlier in this box, is
					// skipped. Each 产品明细编号 appears once, under the first box that holds it.
					if (!IsProductDetail(dtbox, productDetail))
					{
						DataRow drbox = dtbox.NewRow();
						drbox["EC0307"] = boxHelper.LstBoxNum[j];
						//添加箱单提交的订单编号、快递单号、登录员、操作时间
						drbox["AC0018"] = dr["订单编号"].ToString();
						drbox["EC0317"] = dr["快递单号"].ToString();
						drbox["Objname"] = dr["操作员"].ToString();
						drbox["TQ0001"] = dr["操作日期"].ToString();
						drbox["AM0024"] = table.Rows[boxHelper.LstRowIndex[j][n].Value]["成交单价"].ToString();
						drbox["TC0013"] = productDetail;
                        drbox["TC0132"] = strUserName;
                        // The current time is taken per row at build time, so rows in one
                        // submission can carry slightly different TQ0027 values.
                        drbox["TQ0027"] = DateTime.Now;
                        drbox["Identify"] = i++;
						dtbox.Rows.Add(drbox);
					}
				}
			}
            retSet.Tables.Add(dtbox);
			return retSet;
		}

		/// <summary>
		/// Scans the TC0013 values of the rows built so far, using exact string comparison.
		/// </summary>
		private bool IsProductDetail(DataTable dt, string productDetail)
		{
			foreach (DataRow row in dt.Rows)
			{
				if (row["TC0013"].ToString() == productDetail)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns boxing to its starting state. It empties boxHelper, unbinds both box grids and
		/// clears lstInvisibleRow, so every product row can show again in gvBoxProduct. Afterwards
		/// only adding a box stays enabled.
		/// </summary>
		private void sbClearBox_Click(object sender, EventArgs e)
		{
			boxHelper.Clear();
			this.gControlBox.DataSource = null;
			this.gControlBoxDetail.DataSource = null;
			sbAddOneBox.Enabled = true;
			sbSubOneBox.Enabled = false;
			sbSaveBox.Enabled = false;
			lstInvisibleRow.Clear();
			gvBoxProduct.RefreshData();
			gvBoxProduct.ExpandAllGroups();
			sbClearBox.Enabled = false;
		}

		/// <summary>
		/// Removes the focused box. RecoverInvisibleRow runs first, because it looks up the box's
		/// rows in boxHelper by box number. That must happen before RemoveAt drops the entry at the
		/// returned position.
		/// </summary>
		private void sbCancelAddBox_Click(object sender, EventArgs e)
		{
			if (boxHelper.Count > 0)
			{
				int index = RecoverInvisibleRow();
				boxHelper.RemoveAt(index);
				gvBoxDetail.RefreshData();
				gvBoxProduct.RefreshData();
				// If any product row is listed again after the removal, saving is disabled.
				if (gvBoxProduct.RowCount > 0)
				{
					sbSaveBox.Enabled = false;
				}
				// Focus is cleared and cancel is disabled, so a box row must be clicked again
				// before another cancel.
				gvBoxProduct.FocusedRowHandle = -1;
				gvBoxProduct.ExpandAllGroups();
				sbCancelAddBox.Enabled = false;
			}
		}

		///<summary>
		///删除当前箱，将该箱中的产品在产品列表中显示出来
		///</summary>
		private int RecoverInvisibleRow()
		{
			// Reads the box number from the focused gvBox row's 行号 and takes its position from
			// boxHelper.GetIndex. Each product row index of that box is then removed from
			// lstInvisibleRow. The method returns -1 when no box row is focused or boxHelper has
			// no rows for that number.
			if (gvBox.FocusedRowHandle >= 0)
			{
				int num = Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"]);
				int index = boxHelper.GetIndex(num);
				List<KeyValuePair<string, int>> rowClick = boxHelper[num];
				if (rowClick != null)
				{
					foreach (KeyValuePair<string, int> kvp in rowClick)
					{
						if (lstInvisibleRow.Contains(kvp.Value))
						{
							lstInvisibleRow.Remove(kvp.Value);
						}
					}
				}
				else
				{
					index = -1;
				}
				return index;
			}
			return -1;
		}

		private void gvBoxDetail_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			// gvBoxDetail shows only the data-source rows for which IsInvisibleRow is true. Other
			// rows are hidden and marked handled, so this decision replaces the view's own
			// filtering.
			if (!IsInvisibleRow(e.ListSourceRow))
			{
				e.Visible = false;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Reports through isExist whether the focused 行号 is already a box in LstBoxNum, and
		/// returns whether adding is allowed. An existing box allows adding only while gvBoxProduct
		/// still has rows. An unknown number, or no boxes at all, allows adding with isExist false.
		/// Example: LstBoxNum {1,2}, focused 行号 2 and an empty gvBoxProduct return false with
		/// isExist true.
		/// </summary>
		private bool IsAddEnabled(out bool isExist)
		{
			if (boxHelper.LstBoxNum.Count > 0)
			{
				// Expects a focused gvBox row whenever at least one box exists.
				int boxnum = Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"]);
				foreach (int num in boxHelper.LstBoxNum)
				{
					if (num == boxnum)
					{
						isExist = true;
						if (gvBoxProduct.RowCount > 0)
						{
							return true;
						}
						else if (gvBoxProduct.RowCount == 0)
						{
							return false;
						}
					}
				}
				isExist = false;
				return true;
			}
			else
			{
				isExist = false;
				return true;
			}
		}

		private void gvBox_RowClick(object sender, RowClickEventArgs e)
		{
			bool isExist = false;
			// Every click enables removing a box. In both branches, cancel is enabled exactly when
			// the clicked box already exists; only the add button depends on IsAddEnabled.
			sbSubOneBox.Enabled = true;
			if (IsAddEnabled(out isExist))
			{
				sbAddtoBox.Enabled = true;
				if (isExist)
				{
					sbCancelAddBox.Enabled = true;
				}
				else
				{
					sbCancelAddBox.Enabled = false;
				}
			}
			else
			{
				sbAddtoBox.Enabled = false;
				if (isExist)
				{
					sbCancelAddBox.Enabled = true;
				}
				else
				{
					sbCancelAddBox.Enabled = false;
				}
			}
			// Loads the clicked box's product rows into lstRowStyle. The detail grid is then
			// redrawn so gvBoxDetail_RowStyle can paint them.
			AddSourceRowIndexToRowStyleList(Convert.ToInt32(gvBox.GetDataRow(gvBox.FocusedRowHandle)["行号"]));
			gControlBoxDetail.Refresh();
		}

		private void AddSourceRowIndexToRowStyleList(int p)
		{
			// Rebuilt from scratch on each call. An unknown box number leaves the list empty,
			// which removes all highlighting.
			lstRowStyle.Clear();
			if (boxHelper.Contains(p))
			{
				foreach (KeyValuePair<string, int> kvp in boxHelper[p])
				{
					lstRowStyle.Add(kvp.Value);
				}
			}
		}

		private void gvBoxDetail_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
		{
			// Rows whose source index is in lstRowStyle get a green to green-yellow fill. Negative
			// handles, which are group and other special rows, are skipped.
			if (e.RowHandle >= 0)
			{
				// The data-source index comes from gvBoxDetail, the view whose rows are being
				// styled.
				int num = gvBoxDetail.GetDataSourceRowIndex(e.RowHandle);
				if (lstRowStyle.Contains(num))
				{
					e.Appearance.BackColor = System.Drawing.Color.Green;
					e.Appearance.BackColor2 = System.Drawing.Color.GreenYellow;
				}
			}
		}

		private void gControlBoxDetail_DataSourceChanged(object sender, EventArgs e)
		{
			// Auto width is turned off first so the fixed widths below take effect. Every named
			// column must exist in the new data source before the widths and alignments are set.
			gvBoxDetail.OptionsView.ColumnAutoWidth = false;
			gvBoxDetail.Columns["订单编号"].Width = 90;
			gvBoxDetail.Columns["类型"].Width = 75;
			gvBoxDetail.Columns["品牌"].Width = 75;
			gvBoxDetail.Columns["产品名称"].Width = 75;
			gvBoxDetail.Columns["产品编号"].Width = 75;
			gvBoxDetail.Columns["相关产品编号"].Width = 75;
			gvBoxDetail.Columns["规格"].Width = 75;
			gvBoxDetail.Columns["条形码"].Width = 75;
			gvBoxDetail.Columns["成交单价"].Width = 75;
			gvBoxDetail.Columns["订货数量"].Width = 75;
			gvBoxDetail.Columns["验货数量"].Width = 75;
			gvBoxDetail.Columns["配货员"].Width = 75;

			// Each column in turn gets a centered header and cell text centered both across and
			// down.
			this.gvBoxDetail.Columns["订单编号"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["订单编号"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["订单编号"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["类型"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["类型"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["类型"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["品牌"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["品牌"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["品牌"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["产品名称"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["产品名称"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["产品名称"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["产品编号"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["产品编号"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["产品编号"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["相关产品编号"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["相关产品编号"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["相关产品编号"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

            this.gvBoxDetail.Columns["规格"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["规格"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["规格"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["条形码"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["条形码"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["条形码"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["成交单价"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["成交单价"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["成交单价"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["订货数量"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["订货数量"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["订货数量"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["验货数量"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["验货数量"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gvBoxDetail.Columns["验货数量"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

			this.gvBoxDetail.Columns["配货员"].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			this.gvBoxDetail.Columns["配货员"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gvBoxDetail.Columns["配货员"].AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		}
		#endregion

		#region 设置状态栏显示错误状态

		private void SetStrErrText(string info)
		{
			// Trimmed text goes to the status label. An empty result hides the panel through
			// lblErrorMsg_TextChanged.
			this.lblErrorMsg.Text = info.Trim();
		}

		/// <summary>
		/// 配货人员
		/// </summary>
		/// <returns></returns>
		private string GettxtPicking()
		{
            // Returns the picking member entry without surrounding spaces.
            return txtPickingMember.Text.Trim();
		}

		#endregion

		#region 普通验货----挂单、订单升级、验货重置、验货错误日志

        /// <summary>
        /// Hangs the order by copying each bsProduct row's 验货数量 into a three-column table and
        /// sending it to the server. Rows are copied only when the product table has an 订单编号
        /// column. Local quantities are cleared only when the server's second table starts with
        /// 更新成功.
        /// </summary>
        private void sbHangOders_Click(object sender, EventArgs e)
		{
			try
			{
				
				DataSet ds = new DataSet();
				DataTable dt1 = new DataTable();
				DataColumn dc1 = new DataColumn("AC0018", typeof(string));//订单编号
				DataColumn dc2 = new DataColumn("TC0013", typeof(string));//详细编号
				DataColumn dc3 = new DataColumn("AI0032", typeof(string));//验货数量
				dt1.Columns.Add(dc1);
				dt1.Columns.Add(dc2);
				dt1.Columns.Add(dc3);

				DataRow dr;
				foreach (DataRow dr1 in ((DataTable)bsProduct.DataSource).Rows)
				{
					if (((DataTable)bsProduct.DataSource).Columns.Contains("订单编号"))
					{
						dr = dt1.NewRow();
                        // Without an id column, the keys come from the display columns: 单品 rows
                        // use 产品明细编号 and others use 相关产品编号. With an id column, id430 and id are
                        // sent instead.
                        if (!((DataTable)bsProduct.DataSource).Columns.Contains("id"))
                        {
                            dr["AC0018"] = dr1["订单编号"];
                            if (dr1["类型"].ToString().Equals("单品"))
                                dr["TC0013"] = dr1["产品明细编号"];
                            else
                                dr["TC0013"] = dr1["相关产品编号"];
                        }
                        else //挂单存储改为从id和id430分组
                        {
                            dr["AC0018"] = dr1["id430"];
                            dr["TC0013"] = dr1["id"];
                        }
						
						dr["AI0032"] = dr1["验货数量"];
						dt1.Rows.Add(dr);
					}
				}

                // An empty table means no 订单编号 column or no product rows. Unlike the box save,
                // this path writes to ErrLog even when the dialog is shown.
                if (dt1.Rows.Count == 0)
                {
                    if (!cedMsg.Checked)
                    {
                        EdbPublic.ShowDialogMessage("没有执行验货动作，不需要挂单。");
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "没有执行验货动作，不需要挂单。");
                    return;
                }
				ds.Tables.Add(dt1);
				//添加数据到第三方，待数据添加成功，清除本地验货数量
				WT_USR_T1006_12ServerBll iServerbll = new WT_USR_T1006_12ServerBll();
				DataSet retSet = iServerbll.SelectWT_USR_T1006_12(WT_USR_T1006_12, ds, WFPConfig.Login_Usr);
                // Err is checked before the returned set. A non-empty Err aborts the hang and its
                // text is logged.
                if (!iServerbll.Err.Equals(""))
                {
                    if (!cedMsg.Checked)
                    {
                        EdbPublic.ShowDialogMessage("挂单失败：" + iServerbll.Err);
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "挂单失败：" + iServerbll.Err);
                    return;
                }
				// Every other reply shape ends in the same 挂单失败 message and leaves local
				// quantities untouched. This covers a null set, fewer than two tables, an empty
				// second table, or a first value other than 更新成功.
				if (retSet != null)
				{
					if (retSet.Tables.Count > 1)
					{
						if (retSet.Tables[1].Rows.Count > 0)
						{
							if (retSet.Tables[1].Rows[0][0].ToString().Equals("更新成功"))
							{
								ClearExamineGoodsQuantity();
							}
							else
							{
                                if (!cedMsg.Checked)
                                {
                                    EdbPublic.ShowDialogMessage("挂单失败！");
                                }
                                ErrLog(txtExpressWaybill.Text, OrderNumber, "挂单失败！");
							}
						}
						else
						{
                            if (!cedMsg.Checked)
                            {
                                EdbPublic.ShowDialogMessage("挂单失败！");
                            }
                            ErrLog(txtExpressWaybill.Text, OrderNumber, "挂单失败！");
						}
					}
					else
					{
                        if (!cedMsg.Checked)
                        {
                            EdbPublic.ShowDialogMessage("挂单失败！");
                        }
                        ErrLog(txtExpressWaybill.Text, OrderNumber, "挂单失败！");
					}
				}
				else
				{
                    if (!cedMsg.Checked)
                    {
                        EdbPublic.ShowDialogMessage("挂单失败！");
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "挂单失败！");
				}
			}
			catch (Exception ex)
			{
                // Any exception ends here, including a failed cast of bsProduct.DataSource to
                // DataTable. The dialog shows the full exception text, but the log gets only a
                // fixed message.
                if (!cedMsg.Checked)
                {
                    EdbPublic.ShowDialogMessage("验货挂单失败！原因：" + ex.ToString());
                }
                ErrLog(txtExpressWaybill.Text, OrderNumber, "验货挂单失败！");
			}
		}

		private void 我的排名ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens a topmost, non-modal ranking window for the logged-in user unless the static
			// isshow flag is set. Each click creates a new window.
			if (!OrderInspectionMainForm.isshow)
			{
				ToolStripMenuItem myRankingMenu = sender as ToolStripMenuItem;
                MyRankingList myRankingform = new MyRankingList();
                myRankingform.CurrentUser = WFPConfig.Login_Usr;
                myRankingform.ObjName = WT_USR_T1006_14;
                myRankingform.TopMost = true;
                myRankingform.Show();
			}

		}

		private void OrderInspectionMainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            // In 普通验货 mode, closing during an unfinished inspection hangs the order automatically.
            // This is skipped when cbx_isOpen is checked or the barcode box is disabled. Both
            // flags are reset afterwards in this mode.
            if (InspectionWay == "普通验货")
            {
                if (isok == false && isOperating == true)
                {
                    if (cbx_isOpen.Checked == false && txtProductBarcode.Enabled == true)//有“未处理完订单”窗口,不在执行挂单 //是否开启验货快捷键
                        sbHangOders_Click(sender, e);
                }
                isok = false;
                isOperating = false;
            }
		}

		private void gvProduct_KeyUp(object sender, KeyEventArgs e)
		{
			// Enter in the 验货数量 column moves focus and the editor to the same column on the next
			// row. It uses SelectRowsNum, which gvProduct_FocusedRowChanged keeps up to date.
			// Example: SelectRowsNum 3 with 5 rows moves to row 4; with 4 rows, focus stays.
			if (e.KeyValue == (int)Keys.Enter)
			{
				if (ColumnFieldName.Equals("验货数量"))
				{
					if (SelectRowsNum + 1 < gvProduct.RowCount)
					{
						GridColumn gss = new GridColumn();
						gss = this.gvProduct.Columns["验货数量"];
						gvProduct.FocusedRowHandle = SelectRowsNum + 1;
						gvProduct.FocusedColumn = gss;
						this.gvProduct.SelectCell(SelectRowsNum + 1, gss);
						gvProduct.ShowEditor();
					}
				}
			}
		}

		private void gvProduct_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Resetting isSelectCell makes the next editor request on the new row reselect the
			// quantity cell.
			this.SelectRowsNum = e.FocusedRowHandle;
			this.isSelectCell = false;

		}

		private void 验货升级ToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			// After confirmation, starts the updater from the parent directory and ends the
			// process at once with exit code 0. If the start throws, the form stays open and shows
			// a message.
			if (MessageBox.Show("升级操作需要关闭E店宝，确定关闭E店宝吗？", "升级提示",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
					info.FileName = @"..\\手动更新.exe";
					info.Arguments = "'" + "paramstr1 paramstr2,paramstr3" + "'";
					System.Diagnostics.Process process = new System.Diagnostics.Process();
					process.StartInfo = info;
					process.Start();
					Environment.Exit(0);
				}
				catch (Exception)
				{
					MessageBox.Show("找不到升级文件“手动更新.exe”");
				}
			}
		}
     
		private void gvProduct_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
		{
			// The first editor request on a 验货数量 cell after a row change does several things. It
			// refocuses and selects that cell, switches the view to multi-select with editors
			// opening on mouse up, and opens the editor with its text selected so typing replaces
			// the old quantity. isSelectCell stops this repeating until the focused row changes
			// again.
			if (e.Column.FieldName.Equals("验货数量"))
			{
				if (!isSelectCell)
				{
					GridView View = (GridView)sender;
					GridColumn gs = new GridColumn();
					gs = View.Columns["验货数量"];
					View.FocusedRowHandle = SelectRowsNum;
					View.FocusedColumn = gs;
					View.SelectCell(SelectRowsNum, gs);
					isSelectCell = true;
					View.OptionsSelection.MultiSelect = true;
					View.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
					View.ShowEditor();
					if (View.ActiveEditor != null)
						View.ActiveEditor.SelectAll();
				}
			}
		}

		private void checkEdit3_CheckedChanged(object sender, EventArgs e)
		{
			XMLHelper xmlhelper = new XMLHelper();
			config c = new config();
			// Writes cedMsg's state as text under 验货设置/异常不弹窗 in the XML file at PathConfig.
			xmlhelper.G_WriteXML(c.PathConfig, "验货设置", "异常不弹窗", cedMsg.Checked.ToString());
		}
		private void 验货错误信息ToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Opens the inspection error log modally.
            ErrLogDataForm errLogDataForm = new ErrLogDataForm();
            errLogDataForm.ShowDialog();
		}
		private void 重置样式ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// After confirmation, deletes this user's saved layout files for the waybill and
			// product grids. It then rebuilds both grids' columns with no data source and clears
			// local inspection quantities. File.Delete does not throw when a file is already
			// absent.
			if (MessageBox.Show("是否重置本地样式？", "提示",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				File.Delete(sFilePath + EdbPublic.loginuser + "_验货订单样式.xml");
				File.Delete(sFilePath + EdbPublic.loginuser + "_验货订单明细样式.xml");
				gControlExpressWaybill.DataSource = null;
				gControlExpressWaybill.MainView.PopulateColumns();
				gControlExpressWaybill.Refresh();
				gControlProduct.DataSource = null;
				gControlProduct.MainView.PopulateColumns();
				gControlProduct.Refresh();
				this.ClearExamineGoodsQuantity();
			}
		}
		#endregion

		private void lblErrorMsg_TextChanged(object sender, EventArgs e)
		{
			// Keeps panel1 visible only while the error label has text.
			if (this.lblErrorMsg.Text == "")
				panel1.Visible = false;
			else
				panel1.Visible = true;
		}

		private void 操作日志ToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Opens the operation log modally.
            LogDataForm logDataForm = new LogDataForm();
			logDataForm.ShowDialog();
		}
	}
}
