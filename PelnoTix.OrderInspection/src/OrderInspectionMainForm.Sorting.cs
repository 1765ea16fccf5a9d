/*
 * Drives the inspection screen's mode switching, the per-box (框号) sorting grid and the saving of
 * sorting detail. Mode changes in the combo pick a tab and a scan prompt and are saved to XML
 * settings, and tab changes route back through the same handler. Editing an inspected quantity in
 * gridView2 checks it against the ordered amount, records the box in BeCheckList and calls
 * UpdateForm. UpdateForm totals every row into a label whose TextChanged handler submits once the
 * total equals the expected one. CalculateKuangHao prepares the product table by parsing each
 * 数量_框号 string into box numbers and counts, and CheckOkNum later turns BeCheckList into okNumList
 * for the submit dialog.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using PelnoTix.Helper;
using TALVENO.Localhost.BLL.Helper;
using PelnoTix.View;
using TALVENO.Helper;

namespace PelnoTix
{
    public partial class OrderInspectionMainForm : Form
    {
        #region

        /// <summary>
        /// 验货方式
        /// </summary>
        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each mode selects the tab that shows its grid and sets the scan prompt; only 分拣 asks
            // for a sorting number instead of an express waybill number.
            switch (comboBoxEdit1.Text)
            {
                case "产品":
                    xtraTabProductAndBox.SelectedTabPage = xtraTabPageProduct;
                    lblInputExpressWaybill.Text = "请在此处扫描快递单号：";
                    break;
                case "普通验货":
                    xtraTabProductAndBox.SelectedTabPage = xtraTabPageProduct;
                    lblInputExpressWaybill.Text = "请在此处扫描快递单号：";
                    break;
                case "箱单":
                    xtraTabProductAndBox.SelectedTabPage = xtraTabPageBox;
                    lblInputExpressWaybill.Text = "请在此处扫描快递单号：";
                    break;
                case "分拣":
                    xtraTabProductAndBox.SelectedTabPage = xtraTabPageSorting;
                    lblInputExpressWaybill.Text = "请在此处扫描分拣单号：";
                    break;

                // flag is set before the dialog opens, so the batch dialog is shown only while
                // flag is false; this handler never clears it.
                case "团购验货":
                    if (!flag)
                    {
                        BatchInspectionForm batch = new BatchInspectionForm(this);
                        flag = true;

                        // After OK, the combo goes back to the mode saved under 验货模式 in
                        // PathConfig, or 普通验货 if none is saved, so 团购验货 does not stay selected.
                        if (batch.ShowDialog() == DialogResult.OK)
                        {
                            this.txtExpressWaybill.Focus();
                            XMLHelper batchXmlHelper = new XMLHelper();
                            config EDBPOCconfig = new config();
                            comboBoxEdit1.Text = batchXmlHelper.G_GetXml(EDBPOCconfig.PathConfig, "验货设置", "验货模式", "普通验货");
                        }                                          
                    }
                    break;
                // Any other text, including the empty text left by comboBoxEdit1_Click, shows the
                // product tab and keeps the current prompt.
                default:
                    xtraTabProductAndBox.SelectedTabPage = xtraTabPageProduct;
                    break;

            }
            //点成了批量验货不写配置
            XMLHelper xmlHelper = new XMLHelper();
            if(!comboBoxEdit1.Text.Contains("团购验货"))
                xmlHelper.G_WriteXML(config.PathConfig1, "验货设置", "验货模式", comboBoxEdit1.Text);
        }

        /// <summary>
        /// Shows the sorting detail grid only when the menu text carries the check mark, so any
        /// change to the text, not only a click, also sets the grid's visibility.
        /// </summary>
        private void toolShowDetails_TextChanged(object sender, EventArgs e)
        {
            if (toolShowDetails.Text == "√ 显示分框明细")
                this.gridControl2.Visible = true;
            else
                this.gridControl2.Visible = false;
        }

        /// <summary>
        /// 是否显示详细明细
        /// </summary>
        private void toolShowDetails_Click(object sender, EventArgs e)
        {
            // Changing the text raises toolShowDetails_TextChanged, which shows or hides
            // gridControl2; the new text is then saved to PathConfig1 under 分拣明细 so the choice can
            // be restored.
            if (toolShowDetails.Text == "√ 显示分框明细")
            {
                toolShowDetails.Text = "显示分框明细";
            }
            else
            {
                toolShowDetails.Text = "√ 显示分框明细";
            }
            XMLHelper xmlHelper = new XMLHelper();
            xmlHelper.G_WriteXML(config.PathConfig1, "验货设置", "分拣明细", toolShowDetails.Text);
        }

        /// <summary>
        /// 框号文本变化时按长度调整字体
        /// </summary>
        private void labelControl8_TextChanged(object sender, EventArgs e)
        {
            // Shorter box numbers get larger fonts so the number fills the label, e.g. "7" at 219
            // pt and "12" at 138 pt; an empty text or one longer than four characters keeps
            // whatever font was last set.
            lbl_kh.ToolTip = this.lbl_kh.Text;
            if (lbl_kh.Text.Length == 1)
                lbl_kh.Font = new Font("Tahoma", 219F);
            else if (lbl_kh.Text.Length == 2)
                lbl_kh.Font = new Font("Tahoma", 138F);
            else if (lbl_kh.Text.Length == 3)
                lbl_kh.Font = new Font("Tahoma", 92F);
            else if (lbl_kh.Text.Length == 4)
                lbl_kh.Font = new Font("Tahoma", 68F);
        }

        /// <summary>
        ///  xtraTabProductAndBox.SelectedPageChanged 事件
        /// </summary>
        private void xtraTabProductAndBox_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {

            // In group-buy mode the saved mode is restored instead; otherwise the mode handler
            // runs again and sets the tab back to the one matching the current mode, so the
            // visible tab follows the combo rather than the tab click.
            if (comboBoxEdit1.Text == "团购验货")
            {
                XMLHelper xmlHelper = new XMLHelper();
                config EDBPOCconfig = new config();
                comboBoxEdit1.Text = xmlHelper.G_GetXml(EDBPOCconfig.PathConfig, "验货设置", "验货模式", "普通验货");
            }
            else
            {
                comboBoxEdit1_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Left empty; tab changes are never cancelled here.
        /// </summary>
        private void xtraTabProductAndBox_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
        }

        /// <summary>
        /// 在行样式显示里添加颜色
        /// </summary>
        private void gridView2_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (e != null && sender != null)
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                if (e.RowHandle >= 0)
                {
                    // Both quantities are compared as display text, so a row turns green only when
                    // the strings match exactly; without a 验货数量 column the examined value is taken
                    // as "0", which makes rows ordered at "0" green.
                    string y = view.GetRowCellDisplayText(e.RowHandle, view.Columns["订货数量"]);
                    string s = "0";
                    if (view.Columns["验货数量"] != null)
                        s = view.GetRowCellDisplayText(e.RowHandle, view.Columns["验货数量"]);
                    if (y.Equals(s))
                    {
                        e.Appearance.BackColor = System.Drawing.Color.Green;
                        e.Appearance.BackColor2 = System.Drawing.Color.GreenYellow;
                    }
                }
            }
        }

        /// <summary>
        /// Records the box as touched, then hands its details to the callback as an array in a
        /// fixed order: box, barcode, new examined count, ordered count, the 数量_框号 key, the sum
        /// over all rows, and the detail number; UpdateForm reads these by index.
        /// </summary>
        private void AddOkNum(string num, Action<string[]> action, string scanBarcode, String tempcount, string NumberOfOrders, string fenzuall, string allOKCount, string tc0013)
        {
            AddOkNum(num);
            if (action != null)
            {
                string[] ay = new string[] { num, scanBarcode, tempcount, NumberOfOrders.ToString(), fenzuall, allOKCount, tc0013 };
                action(ay);
            }
        }
        /// <summary>
        /// 添加验货完成的框号
        /// </summary>
        private void AddOkNum(string num)
        {
            // BeCheckList keeps each box at most once; it holds every box touched in this
            // inspection, complete or not.
            if (!BeCheckList.Contains(num))
                BeCheckList.Add(num);
        }

        /// <summary>
        /// Brings okNumList in line with the current quantities: a touched box enters once all its
        /// rows are complete and leaves again if an edit makes it incomplete, so this can be called
        /// repeatedly before submitting.
        /// </summary>
        private void CheckOkNum()
        {
            foreach (string v in BeCheckList)
            {
                if (!okNumList.Contains(v) && CheckOkNumByNum(v))
                    okNumList.Add(v);
                else if (okNumList.Contains(v) && !CheckOkNumByNum(v))
                    okNumList.Remove(v);
            }
        }

        /// <summary>
        /// A box counts as complete unless some product row lists it with a count above that row's
        /// examined quantity, or that row's examined quantity is still below its ordered quantity;
        /// a box no row mentions is complete. Example: 数量_框号 "(3):5,(2):7", examined 2, ordered 5
        /// gives false for box 5, because 3 &gt; 2.
        /// </summary>
        private Boolean CheckOkNumByNum(string num)
        {
            Boolean result = true;

            string[] strArr;
            string kuang;
            int i;
            string[] kuangArr;

            foreach (DataRow dr in (bsProduct.DataSource as DataTable).Rows)
            {
                string boxQuantities = dr["数量_框号"].ToString();
                // Splitting on '(' leaves the text before the first '(' at index 0, which the loop
                // skips; each later piece reads "count):box,", e.g. "3):5," gives count 3 and box
                // "5".
                strArr = boxQuantities.Split(new Char[] { '(' });
                kuang = "";
                if (strArr.Length > 0)
                {
                    for (i = 1; i < strArr.Length; i++)
                    {
                        // "):" is replaced with "A" so that a single-character split separates the
                        // count from the box.
                        string entry = strArr[i].Replace("):", "A");
                        kuangArr = entry.Split(new Char[] { 'A' });
                        kuang = kuangArr[1].Replace(",", "");
                        if (kuang.Equals(num))
                        {
                            int boxCount = Convert.ToInt32(kuangArr[0]);
                            int examinedCount = Convert.ToInt32(dr["验货数量"]);
                            int orderedCount = Convert.ToInt32(dr["订货数量"]);
                            // Ordered minus examined being positive means the row is not fully
                            // inspected, whatever the count in this box.
                            if (boxCount > examinedCount|| (orderedCount - examinedCount)>0)
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                    // Stops at the first incomplete row.
                    if (!result)
                        break;
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Static, so the submitted-box list is shared by every instance of the form; duplicates
        /// are ignored.
        /// </summary>
        public static void AddSumbitNum(string num)
        {
            if (!SumbitList.Contains(num))
                SumbitList.Add(num);
        }

        /// <summary>
        /// 验货数量输入事件
        /// </summary>
        private void gridView2_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only edits to the 验货数量 column are handled; s is the ordered quantity, and e.Value is
            // the value being entered, which the grid cell does not hold yet.
            if (e.Column.Name.Contains("验货数量"))
            {
                GridView view = sender as GridView;
                int s = 0;
                int.TryParse(view.GetRowCellDisplayText(e.RowHandle, view.Columns["订货数量"].ToString()), out s);
                //当前的验货数量
                int currentChange = 0;
                int.TryParse(e.Value.ToString(), out currentChange);

                // An entry above the ordered quantity or below zero is reset to 0, e.g. ordered 3
                // and entered 5 gives 0; text that does not parse as an integer also counts as 0.
                if (s < currentChange || currentChange < 0)
                {
                    currentChange = 0;
                    gridView2.SetRowCellValue(e.RowHandle, "验货数量", "0");
                }

                int affirmVoucherAmount = 0;
                int gridRowRecoude = 0;
                // Adds up the examined quantity of every row, using the new value for the edited
                // row because its cell still holds the old one. Example: other rows showing 2 and
                // 1 while this row becomes 3 gives 6.
                while (gridRowRecoude < gridView2.RowCount)
                {
                    if (gridRowRecoude == e.RowHandle)
                    {
                        if (s < currentChange)
                        {
                            currentChange = 0;
                            gridView2.SetRowCellValue(e.RowHandle, "验货数量", "0");
                        }
                        affirmVoucherAmount += currentChange;
                        if (s < currentChange)
                        {
                            gridRowRecoude++;
                            continue;
                        }
                    }
                    else
                    {
                        int school = 0;
                        int.TryParse(view.GetRowCellDisplayText(gridRowRecoude, view.Columns["验货数量"].ToString()), out school);
                        affirmVoucherAmount += school;
                    }
                    gridRowRecoude++;
                }

                // The 框号 column's Tag supplies the 数量_框号 key passed on; UpdateForm uses it to find
                // the matching product row.
                string temp = view.GetRowCellDisplayText(e.RowHandle, view.Columns["框号"].ToString());
                AddOkNum(temp, new Action<string[]>(UpdateForm), view.GetRowCellDisplayText(e.RowHandle, view.Columns["条形码"].ToString()), currentChange.ToString(), view.GetRowCellDisplayText(e.RowHandle, view.Columns["订货数量"].ToString()), view.Columns["框号"].Tag.ToString(), affirmVoucherAmount.ToString(), view.GetRowCellDisplayText(e.RowHandle, view.Columns["产品明细编号"].ToString()));
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Nothing happens until a scan or edit has set isOperating, and nothing happens either
            // when inspection is mandatory.
            if (this.isOperating == true)
            {
                // okNumList is rebuilt from the current quantities so the dialog sees only boxes
                // that are complete now.
                this.CheckOkNum();
                if (this.isMandatoryExamineGoods == false)//未强制检验
                {
                    FenjianSubmitForm df = new FenjianSubmitForm(false, OrderNumber, this.GettxtPicking(), this.okNumList);
                    // OK ends the inspection: both flags are cleared, quantities and data are
                    // reset, and focus returns to waybill scanning. Retry puts focus back on
                    // textEdit1 with its text selected for rescanning, and any other result leaves
                    // the state as it is.
                    if (df.ShowDialog() == DialogResult.OK)
                    {
                        this.isok = false;
                        this.isOperating = false;
                        
                        this.ClearExamineGoodsQuantity();
                        this.ClearData();
                        this.txtExpressWaybill.Focus();
                    }
                    else if (df.DialogResult == DialogResult.Retry)
                    {
                     
                        this.textEdit1.Focus();
                        this.textEdit1.SelectAll();
                    }
                }
            }
            else
                MessageBox.Show("您还没有执行验货操作，不需要校验");
        }

        /// <summary>
        /// update form layout
        /// </summary>
        /// <param name="num"></param>
        private void UpdateForm(string[] num)
        {
            // The first match is on box and barcode together; if none matches, the product lies in
            // several boxes (框号 "1,2,3") and its row gets the total over its boxes (num[5]).
            DataRow[] drs = (bsProduct.DataSource as DataTable).Select("条形码='" + num[1] + "' and 框号='" + num[0] + "' and 数量_框号='" + num[4] + "' and 产品明细编号='"+num[6]+"'");
            // Only the first matching row in bsProduct's table is changed.
            if (drs.Length > 0)
            {
                drs[0]["验货数量"] = num[2];
            }
            else
            {
                drs = (bsProduct.DataSource as DataTable).Select("条形码='" + num[1] + "' and 数量_框号='" + num[4] + "' and 产品明细编号='" + num[6] + "'");
                drs[0]["验货数量"] = num[5];
            }
            #region 框号字段有多个 数量_框号 数量（框号）
            // The running total is recomputed from scratch over every product row, so it reflects
            // edits made anywhere; non-numeric values count as 0.
            singleProductPastQuantity = 0;
            foreach (DataRow drTemp in (bsProduct.DataSource as DataTable).Rows)
            {
                int d = 0;
                int.TryParse(drTemp["验货数量"].ToString(), out d);
                singleProductPastQuantity += d;
            }
            // mydr keeps the rows of this barcode and key; gridView2_CellValueChanged saves them
            // to XML.
            mydr = (bsProduct.DataSource as DataTable).Select("条形码='" + num[1] + "'  and 数量_框号='" + num[4] + "'");
            #endregion

            AddOkNum(num[0]);

            // Setting the label raises its TextChanged handler, which submits the inspection when
            // the total reaches the expected amount; only the 普通验货 and 分拣 modes show the total.
            if (this.InspectionWay == "普通验货")
                lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
            else if (this.InspectionWay == "分拣")
                labelControl4.Text = singleProductPastQuantity.ToString();
        }

        #region 拆计算 框号字段有多个 数量_框号 数量（产线(框号)）
        /// <summary>
        /// Fills 框号 and 框号数量 for each product row from its 数量_框号 text, then copies 框号数量 into 订货数量,
        /// so the ordered quantity becomes the quantity assigned to boxes. Rows are grouped by
        /// barcode, 数量_框号, type and detail number, and in each group the last row receives the
        /// result.
        /// </summary>
        private void CalculateKuangHao_1(DataTable dt)
        {
            // Fixed at "1", so the 【拆】 branches always multiply the box count by 套装包含数量.
            string IsOfficialInterface = "1";
            if (!dt.Columns.Contains("条形码"))
                return;
            
            DataView dw = dt.DefaultView;
            // A distinct copy over the five key columns gives one pass per product group instead
            // of one per row.
            DataTable tempTb = dw.ToTable("q", true, "条形码", "数量_框号", "相关产品编号", "类型", "产品明细编号");
            foreach (DataRow dr in tempTb.Rows)
            {
                DataRow[] tempDrs = tempTb.Select("数量_框号='" + dr["数量_框号"].ToString() + "' and 条形码='" + dr["条形码"].ToString() + "' and 类型='" + dr["类型"].ToString() + "'");
                if (tempDrs.Length <= 0)
                    continue;
                // RemoveEmptyEntries drops the empty piece before a leading '(', so here every
                // piece is parsed, starting at index 0.
                string[] strArr = tempDrs[0]["数量_框号"].ToString().Split("(".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                DataRow[] temp = dt.Select("数量_框号='" + dr["数量_框号"].ToString() + "' and 条形码='" + dr["条形码"].ToString() + "' and 类型='" + dr["类型"].ToString() + "' and 产品明细编号='" + dr["产品明细编号"].ToString() + "'");
                for (int i = 0; i < strArr.Length; i++)
                {
                    string entry = strArr[i].Replace("):", "A");
                    String[] kuangArr = entry.Split(new Char[] { 'A' });
                    string kuang = kuangArr[1].Replace(",", "");
                    string shu = kuangArr[0];
                    // Box numbers are appended with a trailing comma that is trimmed at the last
                    // piece; the column starts as DBNull, which converts to an empty string.
                    // Example: "(3):5,(2):7" gives 框号 "5,7" and, for a plain product, 框号数量 3 + 2 =
                    // 5.
                    temp[temp.Length - 1]["框号"] = temp[temp.Length - 1]["框号"] + kuang + ",";
                    if (i == strArr.Length - 1)
                    {
                        temp[temp.Length - 1]["框号"] = temp[temp.Length - 1]["框号"].ToString().TrimEnd(',');
                    }
                    if (!(temp[temp.Length - 1]["产品名称"].ToString().Contains("【拆】")))
                    {
                        temp[temp.Length - 1]["框号数量"] = string.IsNullOrEmpty(temp[temp.Length - 1]["框号数量"].ToString()) ? Convert.ToInt32(shu) : Convert.ToInt32(temp[temp.Length - 1]["框号数量"]) + Convert.ToInt32(shu);
                    }
                    else
                    {

                        // Split products are counted in units: the box count is multiplied by
                        // 套装包含数量 from the bsSuitNum row with the same 相关产品编号 and 产品明细编号. Example:
                        // with 2 per set, "(3):5,(2):7" gives 6 + 4 = 10; if no such row exists,
                        // 框号数量 is left unset.
                        DataRow[] temps= (bsSuitNum.DataSource as DataTable).Select("相关产品编号='" + temp[temp.Length - 1]["相关产品编号"].ToString() + "'");
                        foreach (DataRow dr2 in temps)
                        {
                            if (dr2["相关产品编号"].ToString() == temp[temp.Length - 1]["相关产品编号"].ToString() && dr2["产品明细编号"].ToString() == temp[temp.Length - 1]["产品明细编号"].ToString())
                            {
                                // The first piece starts the total and later pieces add to it.
                                if (i == 0)
                                {
                                    temp[temp.Length - 1]["框号数量"] = IsOfficialInterface.Equals("1") ? (Convert.ToInt32(shu) * Convert.ToInt32(dr2["套装包含数量"])) : Convert.ToInt32(shu);
                                }
                                else
                                {
                                    temp[temp.Length - 1]["框号数量"] = Convert.ToInt32(temp[temp.Length - 1]["框号数量"]) + (IsOfficialInterface.Equals("1") ? (Convert.ToInt32(shu) * Convert.ToInt32(dr2["套装包含数量"])) : Convert.ToInt32(shu));
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // Second pass for rows that got no 框号数量 in the first pass, such as earlier rows of a
            // group whose last row took the values.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["框号数量"] == System.DBNull.Value)
                {
                    //如果框号数量里面没有第一段的话,说明此产品前面没有框号了，验货界面框号数量为空
                    string[] strArr = dr["数量_框号"].ToString().Split("(".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    DataRow[] temp = dt.Select("数量_框号='" + dr["数量_框号"].ToString() + "' and 条形码='" + dr["条形码"].ToString() + "' and 类型='" + dr["类型"].ToString() + "' and 产品明细编号='" + dr["产品明细编号"].ToString() + "'and 框号数量 is null");
                    // Starting at index 1 skips the first box piece, so these rows get only the
                    // remaining boxes; e.g. "(3):5,(2):7" gives 框号 "7" and 框号数量 2.
                    for (int i = 1; i < strArr.Length; i++)
                    {
                        if (strArr[i] != "")
                        {
                            string entry = strArr[i].Replace("):", "A");
                            String[] kuangArr = entry.Split(new Char[] { 'A' });
                            string kuang = kuangArr[1].Replace(",", "");
                            string shu = kuangArr[0];
                            temp[temp.Length - 1]["框号"] = temp[temp.Length - 1]["框号"] + kuang + ",";
                            if (i == strArr.Length - 1)
                            {
                                temp[temp.Length - 1]["框号"] = temp[temp.Length - 1]["框号"].ToString().TrimEnd(',');
                            }
                            if (!(temp[temp.Length - 1]["产品名称"].ToString().Contains("【拆】")))
                            {
                                temp[temp.Length - 1]["框号数量"] = string.IsNullOrEmpty(temp[temp.Length - 1]["框号数量"].ToString()) ? Convert.ToInt32(shu) : Convert.ToInt32(temp[temp.Length - 1]["框号数量"]) + Convert.ToInt32(shu);
                            }
                            else
                            {
                                DataRow[] temps = (bsSuitNum.DataSource as DataTable).Select("相关产品编号='" + temp[temp.Length - 1]["相关产品编号"].ToString() + "'");
                                foreach (DataRow dr2 in temps)
                                {
                                    if (dr2["相关产品编号"].ToString() == temp[temp.Length - 1]["相关产品编号"].ToString() && dr2["产品明细编号"].ToString() == temp[temp.Length - 1]["产品明细编号"].ToString())
                                    {
                                        if (i == 0)
                                        {
                                            temp[temp.Length - 1]["框号数量"] = IsOfficialInterface.Equals("1") ? (Convert.ToInt32(shu) * Convert.ToInt32(dr2["套装包含数量"])) : Convert.ToInt32(shu);
                                        }
                                        else
                                        {
                                            temp[temp.Length - 1]["框号数量"] = Convert.ToInt32(temp[temp.Length - 1]["框号数量"]) + (IsOfficialInterface.Equals("1") ? (Convert.ToInt32(shu) * Convert.ToInt32(dr2["套装包含数量"])) : Convert.ToInt32(shu));
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs for every row; a row still without 框号数量 gets an empty 订货数量.
                dr["订货数量"] = dr["框号数量"];
            }
        }
        #endregion 拆

        #region 分框计算 框号字段只有一个 数量(框号)
        /// <summary>
        /// Prepares the table for per-box inspection; the four columns are added together, so the
        /// check on 框号 alone assumes the other three are absent as well. The columns have no type
        /// set, so they hold strings.
        /// </summary>
        private void CalculateKuangHao(DataTable dt)
        {
            //增加框号这个字段
            if (!dt.Columns.Contains("框号"))
            {
                DataColumn dc = new DataColumn("框号");
                dt.Columns.Add(dc);

                DataColumn dc2 = new DataColumn("框号数量");
                dt.Columns.Add(dc2);

                DataColumn dc3 = new DataColumn("框号明细");
                dt.Columns.Add(dc3);

                DataColumn dc4 = new DataColumn("框号明细_数量_框号");
                dt.Columns.Add(dc4);
            }
            CalculateKuangHao_1(dt);
        }
        #endregion 非拆

        /// <summary>
        /// Refresh repaints the label at once. Any nonzero total marks an inspection in progress,
        /// and once it equals the expected total in labelControl2 the data is submitted; the texts
        /// are compared exactly, without trimming.
        /// </summary>
        private void labelControl4_TextChanged(object sender, EventArgs e)
        {
            labelControl4.Refresh();
            if (!labelControl4.Text.Equals("0"))
            {
                this.isOperating = true;
                if (labelControl4.Text.Equals(labelControl2.Text))
                    this.SubmitDataToServer();
            }
        }

        private void gridView2_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Non-integer input is reset to "0" and nothing is saved; otherwise the rows last
            // selected by UpdateForm are written to the sorting detail XML.
            string gg = gridView2.GetRowCellValue(e.RowHandle, "验货数量").ToString();
            int hh = 0;
            if (!int.TryParse(gg, out hh))
            {
                gridView2.SetRowCellValue(e.RowHandle, "验货数量", "0");
                return;
            }
            if (this.mydr != null)
            {
                this.SaveFneJianToXML(mydr);
            }
        }

        /// <summary>
        /// 保存XML文件
        /// </summary>
        /// <param name="xmlDS"></param>
        /// <returns></returns>
        private string SaveDataTableToXML(DataTable xmlDS)
        {                      
            try
            {               
                // Files go under Yh\FenJianMX beside the assembly, and the folder is created on
                // first use.
                string strXML = Path.GetDirectoryName(this.GetType().Assembly.Location);
                // The caller's table is renamed to "fenjian", which becomes the element name in
                // the XML.
                xmlDS.TableName = "fenjian";
                string fileName = strXML + "\\Yh\\FenJianMX" + "\\";
                if (!Directory.Exists(fileName))
                    Directory.CreateDirectory(fileName);

                //新生成的文件名
                fileName = fileName + "fenjianmx_" + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss").Replace(" ", "_").Replace(":", "_") + ".xml";
                if (File.Exists(fileName))
                    File.Delete(fileName);
                // lock_f keeps this write and the read in ReadXMLToDataSet from running at the
                // same time.
                lock (lock_f)
                {
                    DataToXml.CDataToXmlFile(xmlDS, fileName);
                }
                // Returns the full path on success, and an empty string after showing the error
                // otherwise.
                return fileName;
            }
            catch (Exception e)
            {
                ZendazoPublic.ShowMessage("保存明细到XML文件异常：" + e.ToString());
            }
            return "";
        }

        /// <summary>
        /// 读取Xml文件
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <returns></returns>
        private DataTable ReadXMLToDataSet(string xmlPath)
        {
            try
            {
                DataTable dt = new DataTable();
                // A missing file yields an empty table, only the first table of the loaded set is
                // returned, and any failure shows a message and also yields an empty table, so
                // callers never get null.
                if (File.Exists(xmlPath) == false)
                    return dt;

                DataSet ds = null;
                lock (lock_f)
                {
                    ds = XmlToData.CXmlFileToDataSet(xmlPath);
                }
                if (ds != null && ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            catch (Exception e)
            {
                ZendazoPublic.ShowMessage("读取分拣明细文件异常：" + e.ToString());
            }
            return new DataTable();
        }

        /// <summary>
        /// Same as labelControl4_TextChanged for normal inspection, except both texts are trimmed
        /// before comparing with lblTotalExaminedGoodsQuantity.
        /// </summary>
        private void lblExaminedGoodsQuantity_TextChanged_1(object sender, EventArgs e)
        {
            lblExaminedGoodsQuantity.Refresh();
            if (!lblExaminedGoodsQuantity.Text.Equals("0"))
            {
                this.isOperating = true;
                if (lblExaminedGoodsQuantity.Text.Trim().Equals(lblTotalExaminedGoodsQuantity.Text.Trim()))
                    this.SubmitDataToServer();
            }
        }

        private void comboBoxEdit1_Click(object sender, EventArgs e)
        {
            // Clearing the text lets 团购验货 be chosen again as a real change, so its dialog can
            // open; the empty text falls to the default branch of the mode handler.
            if (comboBoxEdit1.Text == "团购验货")
                comboBoxEdit1.Text = "";          
        }

        private void cbx_isOpen_CheckedChanged(object sender, EventArgs e)
        {
            // Saves the checkbox as "True" or "False" under 开启整单验货 in PathConfig.
            XMLHelper xmlHelper = new XMLHelper();
            config EDBPOCconfig = new config();
            xmlHelper.G_WriteXML(EDBPOCconfig.PathConfig, "验货设置", "开启整单验货", cbx_isOpen.Checked.ToString());
        }
    }
}
