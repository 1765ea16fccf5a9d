/*
 * Handles the order list's right-click menu, the three note boxes beside it and some grid drawing.
 * The select item toggles the "选择" flag on the highlighted rows, mirrors that in the shared
 * _SelectedOrders dictionary and then sends the order numbers to the server. The Leave handlers
 * send an edited note together with the row's Version through BizActionServerBLL, then write the
 * server's answer and new Version back into the grid's bound DataTable. Most other menu items
 * forward to the matching bar-button handler, three items export gc_orderList to a file, and the
 * draw and style handlers colour rows and set up the invoice grid's columns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using System.Text.RegularExpressions;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.BandedGrid;
using VelraVia.Server.BLL;
using VelraVia.Commons;
using VelraVia.Properties;
using VelraVia.UI;

namespace VelraVia.UserControls
{
    /// <summary>
    /// 订单处理基础类
    /// </summary>
    public partial class OrderUserControl : UserControl
    {
        #region 右键事件区域

        /// <summary>
        /// 选择订单列表一行
        /// </summary>
        private void 选择toolStripMenuItem_Click(object sender, EventArgs e)
        {
            //获得选中状态
            int[] selectedRows = gv_orderList.GetSelectedRows();
            // dt is the DataTable bound to the grid, so writing the "选择" column below changes what
            // the grid shows.
            DataTable dt = gc_orderList.DataSource as DataTable;
            // The first highlighted row alone decides the direction for the whole selection: "未选择"
            // (not selected) or "False" means every highlighted row is selected, anything else
            // means deselect. At least one row must be highlighted, because selectedRows[0] needs
            // an element.
            string str = gv_orderList.GetRowCellDisplayText(selectedRows[0], "选择");
            DataSet ds = new DataSet();
            // dt11 is a one-column table of the highlighted order numbers; it becomes the DataSet
            // payload sent to the server at the end.
            DataTable dt11 = new DataTable();
            dt11.Columns.AddRange(new DataColumn[] { new DataColumn("订单编号", typeof(string)) });
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // type is "0" when selecting and "1" when deselecting.
            if (str == "未选择" || str == "False")
                dic["type"] = "0";
            else
                dic["type"] = "1";

            // The current tab's type goes with the request so the server knows which list the
            // orders come from.
            dic["tabtype"] = SelectedTabPage.TabType.ToString();
            foreach (int i in selectedRows)
            {
                string order = gv_orderList.GetRowCellValue(i, "订单编号").ToString();
                DataRow dr = dt11.NewRow();
                dr["订单编号"] = order;
                dt11.Rows.Add(dr);
            }
            // Select branch: each order number is looked up by a linear scan of dt, and only the
            // first matching row is flagged. It is also recorded in _SelectedOrders, keyed and
            // valued by the order number. For example, 2 highlighted rows in a 100-row table scan
            // at most 200 rows.
            if (str == "未选择" || str == "False")
            {
                for (int j = 0; j < dt11.Rows.Count; j++)
                {
                    string iOrder = dt11.Rows[j]["订单编号"].ToString();
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        if (iOrder == dt.Rows[k]["订单编号"].ToString())
                        {
                            _SelectedOrders[iOrder] = iOrder;
                            dt.Rows[k]["选择"] = true;
                            break;
                        }
                    }
                }
            }
            // Deselect only runs for "已选择" or "True". Any other display text changes neither the
            // grid nor the dictionary, but it still falls through to the "取消选择" server call below,
            // because type was set to "1".
            if (str == "已选择" || str == "True")
            {
                for (int j = 0; j < dt11.Rows.Count; j++)
                {
                    string iOrder = dt11.Rows[j]["订单编号"].ToString();
                    // The order leaves _SelectedOrders even if it has no matching row in dt.
                    if (_SelectedOrders.ContainsKey(iOrder))
                    {
                        _SelectedOrders.Remove(iOrder);
                    }
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        if (iOrder == dt.Rows[k]["订单编号"].ToString())
                        {
                            dt.Rows[k]["选择"] = false;
                            break;
                        }
                    }
                }
            }
            // dt11 joins the DataSet only after the local flags have been updated.
            ds.Tables.Add(dt11);
            // The grid and dictionary are already changed at this point, so the displayed state
            // does not depend on what the server returns.
            if (str == "未选择" || str == "False")
            {
                DataSet ds1 = BizActionServerBLL.Instance.Interact2DataBase("选择订单", Resources.全选, dic, ds);
            }
            else
            {
                DataSet ds2 = BizActionServerBLL.Instance.Interact2DataBase("取消选择", Resources.取消全选, dic, ds);
            }

        }

        /// <summary>
        /// Only edits in the "电子邮件" column are checked; edits in every other column pass through
        /// untouched.
        /// </summary>
        private void gv_orderList_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.FocusedColumn == view.Columns["电子邮件"])
            {
                string exp = @"^(\w)+(\.\w+)*@(\w)+((\.\w+)+)$";//正则表达式
                Regex r = new Regex(exp);//创建正则表达式类的实例r
                string s = e.Value.ToString();//获得用户的输入
                if (!r.IsMatch(s))//与正则表达式进行比较
                {
                    // With Valid false the editor stays open and shows ErrorText; the value is not
                    // committed.
                    e.Valid = false;
                    e.ErrorText = "邮件格式不正确!";//格式不正确。返回false
                }
                else
                {
                    e.Valid = true;
                    gv_OrderDetail.ClearColumnErrors();//格式正确，返回true
                }
            }
        }


        /// <summary>
        /// 修改内部便签
        /// </summary>
        private void memo_innerMark_Leave(object sender, EventArgs e)
        {
            // Leave handler for the internal note: when the box loses focus, it compares the box
            // text with the focused row's stored note and saves any change.
            string innerMark = string.Empty;//之前的内部便签
            string orderNo = string.Empty;
            string status = string.Empty;//锁定状态
            int row = gv_orderList.FocusedRowHandle;
            // If there is no usable focused row, a cell value can be null and ToString throws; the
            // catch turns any such failure into a "please click the row" prompt and stops.
            try
            {
                orderNo = gv_orderList.GetRowCellValue(row, "订单编号").ToString();
                innerMark = gv_orderList.GetRowCellValue(row, "内部便签").ToString();
                status = gv_orderList.GetRowCellValue(row, "是否锁定").ToString();
            }
            catch
            {
                MessageBoxExt.ShowBaseInfo("请点击要修改的行", "提示");
                return;
            }
            // An unchanged note sends nothing, so just tabbing through the box makes no server
            // call.
            if (memo_innerMark.Text.ToString() != innerMark)
            {
                // Text over 400 characters is only reported; nothing is sent, and the box keeps
                // the text.
                if (memo_innerMark.Text.Length > 400)
                {
                    MessageBoxExt.ShowBaseInfo("最多只能输入400个字符", "提示");
                }
                else
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic["表名称"] = gv_orderList.GetRowCellValue(row, "表名称").ToString();
                    dic["我的便签"] = memo_innerMark.Text;
                    dic["订单编号"] = orderNo;
                    dic["type"] = SelectedTabPage.TabType.ToString();
                    // The row's Version is sent with the edit. The new Version returned in
                    // Tables[2] is written back, so the next edit of this row sends the current
                    // value.
                    dic["Version"] = gv_orderList.GetRowCellValue(row, "Version").ToString();
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("修改内部便签", Resources.修改内部便签, dic);
                    if (ds != null)
                    {
                        // The expected response has a message string at Tables[1].Rows[0][0] and
                        // the new Version at Tables[2].Rows[0][0]. With one table or fewer,
                        // nothing happens and no message is shown.
                        if (ds.Tables.Count > 1)
                        {
                            // Success is detected by the substring "修改成功" (modified successfully)
                            // in the message; any other message is simply shown at 189.
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                            {
                                DataTable TempTable = gc_orderList.DataSource as DataTable;
                                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                                // A "1" in the message means the new text is stored ahead of the
                                // old note. New "call back" with old "VIP" gives "call backVIP".
                                // Replace then removes every "1" from the message, not only the
                                // flag, before it is shown.
                                if (ds.Tables[1].Rows[0][0].ToString().Contains("1"))
                                {
                                    memo_innerMark.Text = dic["我的便签"].ToString() + innerMark;
                                    // GetDataSourceRowIndex turns the grid row handle into the
                                    // DataTable index, which can differ once the grid is sorted or
                                    // filtered.
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["内部便签"] = memo_innerMark.Text;
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["Version"] = ds.Tables[2].Rows[0][0].ToString();
                                    gv_orderList.SetRowCellValue(row, "内部便签", memo_innerMark.Text);
                                    ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("1", "");
                                }                               
                                else
                                {
                                    // Without "1", the new text replaces the old note, and every
                                    // "0" is removed from the message before display.
                                    memo_innerMark.Text = dic["我的便签"].ToString();
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["内部便签"] = memo_innerMark.Text;
                                    gv_orderList.SetRowCellValue(row, "Version", ds.Tables[2].Rows[0][0].ToString());
                                    gv_orderList.SetRowCellValue(row, "内部便签", memo_innerMark.Text);
                                    ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("0", "");
                                }
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");                                 
                            }
                            else
                            {
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 修改客服备注
        /// </summary>
        private void memo_customerService_Leave(object sender, EventArgs e)
        {
            string status = string.Empty;//锁定状态
            string customerService = string.Empty;//之前的客服备注
            string orderNo = string.Empty;
            int row = gv_orderList.FocusedRowHandle;
            try
            {
                orderNo = gv_orderList.GetRowCellValue(row, "订单编号").ToString();
                customerService = gv_orderList.GetRowCellValue(row, "客服备注").ToString();
                status = gv_orderList.GetRowCellValue(row, "是否锁定").ToString();
            }
            catch
            {
                MessageBoxExt.ShowBaseInfo("请点击要修改的行", "提示");
                return;
            }
            // Only a changed note is sent; text over 300 characters is reported and kept in the
            // box.
            if (memo_customerService.Text.ToString() != customerService)
            {
                if (memo_customerService.Text.Length > 300)
                {
                    MessageBoxExt.ShowBaseInfo("最多只能输入300个字符", "提示");
                }
                else
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic["表名称"] = gv_orderList.GetRowCellValue(row, "表名称").ToString();
                    dic["客服备注"] = memo_customerService.Text;
                    dic["老客服备注"] = customerService;
                    dic["订单编号"] = orderNo;
                    dic["type"] = SelectedTabPage.TabType.ToString();
                    dic["Version"] = gv_orderList.GetRowCellValue(row, "Version").ToString();
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("修改客服备注", Resources.修改客服备注, dic);

                    if (ds != null)
                    {
                        // The response shape is the same as for the internal note: the message is
                        // in Tables[1] and the new Version in Tables[2].
                        if (ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                            {
                                DataTable TempTable = gc_orderList.DataSource as DataTable;
                                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                                // A "1" in the message means the new note is stored ahead of the
                                // old one. Otherwise the new note replaces it. In both cases the
                                // Version column is refreshed from Tables[2].
                                if (ds.Tables[1].Rows[0][0].ToString().Contains("1"))
                                {
                                    memo_customerService.Text = dic["客服备注"].ToString() + dic["老客服备注"].ToString();
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["客服备注"] = memo_customerService.Text;
                                    gv_orderList.SetRowCellValue(row, "客服备注", memo_customerService.Text);
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["Version"] = ds.Tables[2].Rows[0][0].ToString();
                                    ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("1", "");
                                }
                                else
                                {
                                    memo_customerService.Text = dic["客服备注"].ToString();
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["客服备注"] = memo_customerService.Text;
                                    gv_orderList.SetRowCellValue(row, "客服备注", dic["客服备注"].ToString());
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["Version"] = ds.Tables[2].Rows[0][0].ToString();
                                    ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("0", "");
                                }
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");                             
                            }
                            else
                            {
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 修改其他备注
        /// </summary>
        private void memo_otherMark_Leave(object sender, EventArgs e)
        {
            string otherMark = string.Empty;//之前的其他备注
            string orderNo = string.Empty;
            string status = string.Empty;//锁定状态
            int row = gv_orderList.FocusedRowHandle;
            try
            {
                orderNo = gv_orderList.GetRowCellValue(row, "订单编号").ToString();
                otherMark = gv_orderList.GetRowCellValue(row, "其他备注").ToString();
                status = gv_orderList.GetRowCellValue(row, "是否锁定").ToString();
            }
            catch
            {
                MessageBoxExt.ShowBaseInfo("请点击要修改的行", "提示");
                return;
            }
            if (memo_otherMark.Text.ToString() != otherMark)
            {
                if (memo_otherMark.Text.Length > 300)
                {
                    MessageBoxExt.ShowBaseInfo("最多只能输入300个字符", "提示");
                }
                else
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic["表名称"] = gv_orderList.GetRowCellValue(row, "表名称").ToString();
                    string Mark = memo_otherMark.Text;
                    // Mark, not the box text, is reused below when the box is refilled, so the box
                    // afterwards shows the cut text.
                    Mark = Utils.CutByteString(Mark, 255);
                    dic["其他备注"] = Mark;
                    dic["老其他备注"] = otherMark;
                    dic["订单编号"] = orderNo;
                    dic["type"] = SelectedTabPage.TabType.ToString();
                    dic["Version"] = gv_orderList.GetRowCellValue(row, "Version").ToString();
                    DataSet ds = BizActionServerBLL.Instance.Interact2DataBase("修改其他备注", Resources.修改其他备注, dic);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1].Rows[0][0].ToString().Contains("修改成功"))
                            {
                                DataTable TempTable = gc_orderList.DataSource as DataTable;
                                BindDataTableEventRowChangeDel(orderSet.Tables[1]);
                                // A "1" in the message stores Mark ahead of the old note;
                                // otherwise Mark replaces it. The matching digit is removed from
                                // the message before display.
                                if (ds.Tables[1].Rows[0][0].ToString().Contains("1"))
                                {
                                    memo_otherMark.Text = Mark + otherMark;
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["其他备注"] = memo_otherMark.Text;
                                    gv_orderList.SetRowCellValue(row, "其他其他备注", memo_otherMark.Text);
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["Version"] = ds.Tables[2].Rows[0][0].ToString();
                                    ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("1", "");
                                }
                                else
                                {
                                    memo_otherMark.Text = Mark.ToString();
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["其他备注"] = memo_otherMark.Text;
                                    gv_orderList.SetRowCellValue(row, "其他其他备注", memo_otherMark.Text);
                                    TempTable.Rows[gv_orderList.GetDataSourceRowIndex(row)]["Version"] = ds.Tables[2].Rows[0][0].ToString();
                                    ds.Tables[1].Rows[0][0] = ds.Tables[1].Rows[0][0].ToString().Replace("0", "");
                                }
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");      
                            }
                            else
                            {
                                MessageBoxExt.ShowBaseInfo(ds.Tables[1].Rows[0][0].ToString(), "提示");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each menu item from here on reuses the bar-button handler and passes null as its event
        /// args, so those handlers must not read e.
        /// </summary>
        private void 全选toolStripMenuItem_Click(object sender, EventArgs e)
        {
            全选barButtonItem_ItemClick(sender, null);
        }

        private void 确认ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            确认barButtonItem_ItemClick(sender, null);
        }

        private void 反确认ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            反确认barButtonItem_ItemClick(sender, null);
        }

        private void 自动确认ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            自动确认barButtonItem_ItemClick(sender, null);
        }

        private void 财审确认ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            财审确认barButtonItem_ItemClick(sender, null);
        }

        private void 反财审确认ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            反财审barButtonItem_ItemClick(sender, null);
        }

        private void 合并ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            合并barButtonItem_ItemClick(sender, null);
        }

        private void 自动合并ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            自动合并barButtonItem_ItemClick(sender, null);
        }

        private void 拆分ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            拆分barButtonItem_ItemClick(sender, null);
        }

        private void 加产品ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            加产品barButtonItem_ItemClick(sender, null);
        }

        private void 批量加产品ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            批量加产品barButtonItem_ItemClick(sender, null);
        }

        private void 批量改ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            批量改barButtonItem_ItemClick(sender, null);
        }

        private void 更换产品ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            更换产品barButtonItem_ItemClick(sender, null);
        }

        private void 批量删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            批量删除barButtonItem_ItemClick(sender, null);
        }

        private void 导入csvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            导入csvbarButtonItem_ItemClick(sender, null);
        }

        private void 缺货单列表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            缺货单列表barButtonItem_ItemClick(sender, null);
        }

        private void 颜色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            颜色barButtonItem_ItemClick(sender, null);
        }

        private void 手动发货ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            手动发货barButtonItem_ItemClick(sender, null);
        }

        private void 取消发货ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            取消发货barButtonItem_ItemClick(sender, null);
        }

        private void 批量验货ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            批量验货barButtonItem_ItemClick(sender, null);
        }

        private void 货到付款到款ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            货到付款到款barButtonIte_ItemClick(sender, null);
        }

        private void 批量改快递ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            批量改快递barButtonItem_ItemClick(sender, null);
        }

        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            复制barButtonItem_ItemClick(sender, null);
        }

        private void 内部便签ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            内部便签barButtonItem_ItemClick(sender, null);
        }

        private void 挂起ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            挂起barButtonItem_ItemClick(sender, null);
        }

        private void 解挂ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            解挂barButtonItem_ItemClick(sender, null);
        }

        private void 到款ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            到款barButtonItem_ItemClick(sender, null);
        }

        private void 批量到款ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            批量到款barButtonItem_ItemClick(sender, null);
        }

        private void 取消ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            取消barButtonItem_ItemClick(sender, null);
        }

        private void 反取消ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            反取消barButtonItem_ItemClick(sender, null);
        }

        private void 汇总ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            汇总barButtonItem_ItemClick(sender, null);
        }

        private void 发票ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            发票barButtonItem_ItemClick(sender, null);
        }

        /// <summary>
        /// The Excel export suggests a file name of "dgv" plus a timestamp.
        /// </summary>
        private void 导出ExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfDialog = new System.Windows.Forms.SaveFileDialog();
            sfDialog.Title = "导出Excel";
            sfDialog.Filter = "Excel文件(*.xls)|*.xls";
            sfDialog.FileName = "dgv" + DateTime.Now.ToString("yyyyMMddhhmmss");
            System.Windows.Forms.DialogResult dr = sfDialog.ShowDialog(this);
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // AutoWidth is off during the export so the columns keep their own widths. It is
                // set back to true afterwards, whatever it was before.
                gv_orderList.OptionsPrint.AutoWidth = false;
                DevExpress.XtraPrinting.XlsExportOptions xls = new DevExpress.XtraPrinting.XlsExportOptions();
                gc_orderList.ExportToXls(sfDialog.FileName, xls);
                gv_orderList.OptionsPrint.AutoWidth = true;

                // MessageBoxForm is given the saved path once the file has been written.
                MessageBoxForm f = new MessageBoxForm(sfDialog.FileName);
                f.ShowDialog();
            }
        }

        private void 导出文本ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfDialog = new System.Windows.Forms.SaveFileDialog();
            sfDialog.Title = "导出文本";
            sfDialog.Filter = "文本文件(*.txt)|*.txt";
            sfDialog.FileName = DateTime.Now.ToString("yyyyMMddhhmmss");
            System.Windows.Forms.DialogResult dr = sfDialog.ShowDialog(this);
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                DevExpress.XtraPrinting.XlsExportOptions xls = new DevExpress.XtraPrinting.XlsExportOptions();
                // The text export writes the grid with ExportToTextOld; the xls options created
                // just above are not passed to it.
                gc_orderList.ExportToTextOld(sfDialog.FileName);

                MessageBoxForm f = new MessageBoxForm(sfDialog.FileName);
                f.ShowDialog();
            }
        }

        private void 导出HtmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfDialog = new System.Windows.Forms.SaveFileDialog();
            sfDialog.Title = "导出Html";
            sfDialog.Filter = "Html文件(*.html)|*.html";
            sfDialog.FileName = DateTime.Now.ToString("yyyyMMddhhmmss");
            System.Windows.Forms.DialogResult dr = sfDialog.ShowDialog(this);
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                DevExpress.XtraPrinting.XlsExportOptions xls = new DevExpress.XtraPrinting.XlsExportOptions();
                // The HTML export follows the same steps as the text export, using
                // ExportToHtmlOld.
                gc_orderList.ExportToHtmlOld(sfDialog.FileName);

                MessageBoxForm f = new MessageBoxForm(sfDialog.FileName);
                f.ShowDialog();
            }
        }

        private void 帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens help on the "订单处理" topic.
            wfp.classlibrary.WFPConfig.help_Start("订单处理");
        }
    
        //设置列表的视图颜色
        private void gv_orderList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only data rows, which have non-negative handles, are coloured; group rows and other
            // special rows keep their look.
            if (e.RowHandle>=0)
            {
                // A DBNull cell gives an empty string from ToString, so uncoloured rows return
                // here and keep the default background.
                string wfpcolor = gv_orderList.GetRowCellValue(e.RowHandle, "wfpcolor").ToString();
                if (string.IsNullOrEmpty(wfpcolor))
                    return;
                // The wfpcolor text is used as a colour name, such as "Red".
                e.Appearance.BackColor = Color.FromName(wfpcolor);
            }
            // The selection colour is set again on every cell draw: a semi-transparent blue with
            // alpha 200 out of 255.
            gv_orderList.Appearance.SelectedRow.BackColor = Color.FromArgb(200, 51, 153, 255);
        }
        #endregion
  
        #region 发票右键事件
        private void Invoice_Save_ItemClick(object sender, ItemClickEventArgs e)
        {

            // Saves the invoice grid's edits, passing both grids and the flag field to
            // biz.SaveInvoiceInfo.
            biz.SaveInvoiceInfo(gv_Invoice, gv_orderList, gc_Invoice, flag);
        }

        private void Invoice_Delete_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void Invoice_Refresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Refresh reloads the invoice page through SelectedPageChanged with its second
            // argument set to true.
            SelectedPageChanged("发票信息", true);
        }

        private void barButtonItem32_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The shared _SelectedOrders dictionary built by the select item above decides which
            // orders this invoice action covers.
            biz.InvoiceMark(_SelectedOrders, gv_orderList, gc_orderList, this);
        }

        /// <summary>
        /// Runs for each styled cell but ignores e. It sets up every column of gv_Invoice, and
        /// repeats that once per row of the bound table, since nothing in the loop reads dr.
        /// </summary>
        private void gv_Invoice_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            DataTable dt = gc_Invoice.DataSource as DataTable;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                for (int j = 0; j < gv_Invoice.Columns.Count; j++)
                {

                    GridColumn cols = gv_Invoice.Columns[j];
                    switch (cols.FieldName.ToString())
                    {
                        // The invoice type column gets a lookup editor over
                        // ApprovalSet.Tables[25]: it stores objname, shows objjc, and hides the
                        // header.
                        case "发票类型":
                            cols.Width = 100;
                            cols.OptionsColumn.AllowEdit = true;
                            RepositoryItemLookUpEdit user_status = new RepositoryItemLookUpEdit();
                            user_status.DataSource = QueryControlDataSource.ApprovalSet.Tables[25];
                            user_status.ValueMember = "objname";//实际值
                            user_status.DisplayMember = "objjc";//显示值
                            user_status.ShowHeader = false;
                            user_status.Columns.Add(new LookUpColumnInfo("objjc"));
                            cols.ColumnEdit = user_status;
                            break;
                        // These columns allow editing but are read-only, so a cell can be opened
                        // to select or copy text but its value cannot be changed.
                        case "原始发票类型":
                        case "原始发票内容":
                        case "开票号码":
                        case "发票序号":
                        case "开票时间":
                        case "开票金额":
                        case "发票内容":
                            cols.OptionsColumn.AllowEdit = true;
                            cols.OptionsColumn.ReadOnly = true;
                            break;
                        // The invoice number and the external platform order number stay in the
                        // data but are hidden from view.
                        case "发票编号":
                        case "外部平台单号":
                            cols.Visible = false;
                            break;
                        default:
                            // When the focused order has a colour, the cell background is left
                            // unchanged here, so the grey set on an earlier pass stays.
                            string wfpcolor = gv_orderList.GetRowCellValue(gv_orderList.FocusedRowHandle, "wfpcolor").ToString();
                            if (string.IsNullOrEmpty(wfpcolor))
                            {
                                // The invoices belong to the focused order; when it has no colour
                                // these cells are shaded light grey (211, 211, 211).
                                cols.AppearanceCell.BackColor = Color.FromArgb(211, 211, 211);
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        private void splitContainerControl1_Resize(object sender, EventArgs e)
        {
            // Each resize pins both panels' minimum sizes to their current heights, so the
            // splitter cannot shrink either panel below the height it had after the last resize.
            splitContainerControl1.Panel1.MinSize = this.splitContainerControl1.Panel1.Height;
            splitContainerControl1.Panel2.MinSize = this.splitContainerControl1.Panel2.Height;
        }

        private void memo_customerService_Enter(object sender, EventArgs e)
        {
            // Entering the box switches from the placeholder style to black 9pt 宋体.
            memo_customerService.ForeColor = Color.Black;
            memo_customerService.Font = new System.Drawing.Font("宋体", 9F);
            // The placeholder text ("at most 300 characters allowed") is cleared only on an exact
            // match, so real notes are never cleared.
            if (memo_customerService.Text == "最多允许输入300个字符")
            {
                memo_customerService.Text = "";
            }
        }

        private void memo_innerMark_Enter(object sender, EventArgs e)
        {
            memo_innerMark.ForeColor = Color.Black;
            memo_innerMark.Font = new System.Drawing.Font("宋体", 9F);
            // The internal note's placeholder names the 400-character limit that its Leave handler
            // enforces.
            if (memo_innerMark.Text == "最多允许输入400个字符")
            {
                memo_innerMark.Text = "";
            }
        }

        private void memo_otherMark_Enter(object sender, EventArgs e)
        {
            memo_otherMark.ForeColor = Color.Black;
            memo_otherMark.Font = new System.Drawing.Font("宋体", 9F);
            // The other note's placeholder names 300 characters, the same as its Leave handler's
            // check on the raw text.
            if (memo_otherMark.Text == "最多允许输入300个字符")
            {
                memo_otherMark.Text = "";
            }
        }
    }
}
