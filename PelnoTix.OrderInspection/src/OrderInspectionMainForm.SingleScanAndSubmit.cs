/*
 * Handles each scanned item during order inspection, then submits the finished inspection. In
 * sorting mode a scan raises the examined count on a bsProduct row and spreads it over the boxes
 * named in that row's quantity/box string. The resulting per-box table is bound to gridControl2
 * and the chosen box number is spoken aloud. ScanSingle_FenJianDan also serializes that table back
 * into the product row so the next scan of the item resumes from it, and it can take a
 * hand-entered quantity; ScanSingle also serves ordinary inspection, where only the row count and
 * a counter label change. SubmitDataToServer either delegates to the sorting submit button or runs
 * ExamineGoodssdCompleted, which calls the server through SubmitExamineGoodsData, retries on
 * failure and can save the order locally through SaveXmlDataToLocal. The methods share
 * singleProductPastQuantity, lbl_kh, the grid tag and the bsProduct, bsBackupBarcode, bsSuitNum
 * and bsFenJianKuangNumList bindings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using TALVENO;
using TALVENO.Helper;
using PelnoTix.Helper;
using PelnoTix.Server.BLL;
using wfp.classlibrary;
using wfp.Server;

namespace PelnoTix
{
    public partial class OrderInspectionMainForm : Form
    {
        //分拣验货
        private void ScanSingle_FenJianDan(string scanBarcode, ScanRowInfo sri, int handNum, ref int orderNum,
                                           ref int examineNum)
        {
            // strRelated holds the related product number used to select rows when a backup
            // barcode is scanned; index records where that barcode matched.
            int index = -1;
            string strRelated = "0";
            try
            {
                bool haveMix = false;
                // A backup barcode is resolved through its related product number to the first
                // bsProduct row, in list order, of the same related product whose order quantity
                // is still above its examined quantity.
                if (sri.IsBackupBarcode)
                {
                    string backupRelatedProduct =
                        ((DataRowView) bsBackupBarcode.List[sri.RowIndex])["相关产品编号"].ToString();
                    int j = -1;
                    foreach (DataRowView drv in bsProduct.List)
                    {
                        j++;
                        if (backupRelatedProduct == drv["相关产品编号"].ToString())
                        {
                            if (Convert.ToInt32(drv["订货数量"]) > Convert.ToInt32(drv["验货数量"]))
                            {
                                haveMix = true;
                                strRelated = drv["相关产品编号"].ToString();
                                index = j;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    index = sri.RowIndex;
                }
                // A backup barcode whose related product has no unfilled row counts as
                // over-inspection. The dialog appears only when cedMsg is unchecked, the error is
                // always logged, and no count changes.
                if (!haveMix && sri.IsBackupBarcode)
                {
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "验货数量过多！");

                    return;
                }

                bool isAddFlag = false;
                DataRow[] drExamines = null;
                DataRow[] drExaminesByKuangHao = null;
                DataTable dt1 = (DataTable)bsProduct.DataSource;
                DataView dv = dt1.DefaultView;
                // Sorting the default view by 类型 sets the order of the copy that ToTable returns.
                // Rows selected from that copy are detached from the bound table, so any change to
                // them must be written back, which is what drExaminesByKuangHao is for.
                dv.Sort = "类型 ";
                if (!haveMix)
                    drExamines = dv.ToTable().Select("条形码='" + scanBarcode + "'");
                else
                    drExamines = dv.ToTable().Select("相关产品编号='" + strRelated + "'");
                string kuangHaoByXmlString = "";
                int examineNumFenli = 0;

                // dtResult is the per-box breakdown shown in gridControl2: one row per box,
                // holding its order quantity, its examined count, the box's courier waybill
                // number, the barcode and the product detail number.
                DataTable dtResult = new DataTable();
                DataColumn kuangHao = new DataColumn("框号");
                dtResult.Columns.Add(kuangHao);
                DataColumn orderNum1 = new DataColumn("订货数量");
                dtResult.Columns.Add(orderNum1);
                DataColumn examineNum1 = new DataColumn("验货数量");
                dtResult.Columns.Add(examineNum1);
                DataColumn kdOrderCode = new DataColumn("快递单号");
                dtResult.Columns.Add(kdOrderCode);
                DataColumn productBarcode = new DataColumn("条形码");
                dtResult.Columns.Add(productBarcode);
                DataColumn productDeatilBarcode = new DataColumn("产品明细编号");
                dtResult.Columns.Add(productDeatilBarcode);

                // Each matched row overwrites the ref outputs orderNum and examineNum, so after
                // the loop they hold the values of the last matched row.
                foreach (DataRow dr in drExamines)
                {
                    orderNum = Convert.ToInt32(dr["订货数量"]);
                    examineNum = Convert.ToInt32(dr["验货数量"]);
                    bool addFlag = false;
                    // In hand mode a row whose examined count already equals its order count is
                    // still accepted, because the count is later set from handNum rather than
                    // incremented. In scan mode the row must have room for one more unit.
                    if (isHandFenJian)
                        addFlag = examineNum <= orderNum;
                    else
                        addFlag = examineNum < orderNum;
                    // Only the first acceptable row is taken, and isAddFlag stops later rows from
                    // being incremented. The loop still continues so that rows sharing the same
                    // quantity/box string add their boxes to dtResult.
                    if (addFlag && !isAddFlag)
                    {
                        kuangHaoByXmlString = dr["数量_框号"].ToString();
                        // The live bsProduct row is found by barcode, quantity/box string and
                        // product detail number, because dr belongs to the copied table.
                        drExaminesByKuangHao = ((DataTable) bsProduct.DataSource).Select("条形码='" + dr["条形码"].ToString() + "' and 数量_框号='" +
                            dr["数量_框号"].ToString() + "'  and  产品明细编号='" + dr["产品明细编号"].ToString() + "' ");
                        isAddFlag = true;
                        if (!isHandFenJian)
                            dr["验货数量"] = Convert.ToInt32(dr["验货数量"]) + 1;

                        if (drExaminesByKuangHao.Length > 0)
                        {
                            // Copies the new examined count into the live row so the change
                            // reaches bsProduct's table; without this the increment on the copy
                            // would be lost.
                            drExaminesByKuangHao[0]["验货数量"] = Convert.ToInt32(dr["验货数量"]);
                        }

                        // singleProductPastQuantity counts scanned units; hand mode leaves it
                        // unchanged here.
                        if (!isHandFenJian)
                            singleProductPastQuantity++;
                        examineNum = Convert.ToInt32(dr["验货数量"]);
                        // examineNumFenli stays 0 unless a row was accepted, and it gates the
                        // per-box increment further down.
                        examineNumFenli = Convert.ToInt32(dr["验货数量"]);
                    }
                    // Box rows are built for every matched row whose quantity/box string equals
                    // the accepted one. An empty string never matches, so nothing is built when no
                    // row was accepted.
                    if (kuangHaoByXmlString == dr["数量_框号"].ToString() && kuangHaoByXmlString != "")
                    {
                        DataRow addNewRow = null;
                        // A comma in 框号 means the item is spread over several boxes, so the
                        // quantity for each box is parsed from the quantity/box string.
                        if (dr["框号"].ToString().Contains(","))
                        {
                            string[] kuangHaoList = dr["框号"].ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            string numKuangHao = dr["数量_框号"].ToString();
                            // Each '(' starts one entry, and replacing "):" with 'A' splits it
                            // into quantity and box. For example, the entry "3):12," gives ["3",
                            // "12,"], so the quantity is 3 and the box is 12 once the comma is
                            // removed.
                            string[] kuangArr = numKuangHao.Split("(".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (kuangArr.Length > 0)
                            {
                                for (int i = 0; i < kuangArr.Length; i++)
                                {
                                    String[] kuangNumArr = kuangArr[i].Replace("):", "A").Split(new[] { 'A' });
                                    // Entries without a box part are skipped, and so are boxes
                                    // that do not appear in the 框号 list.
                                    if (kuangNumArr.Length < 2)
                                    {
                                        continue;
                                    }
                                    int  kuangNum = Convert.ToInt32(kuangNumArr[1].Replace(",", ""));
                                    int j = 0;
                                    for (; j < kuangHaoList.Length; j++)
                                    {
                                        if (kuangHaoList[j].Equals(kuangNum.ToString()))
                                        {
                                            break;
                                        }
                                    }
                                    if (j == kuangHaoList.Length) continue;

                                    addNewRow = dtResult.NewRow();
                                    // Products whose name contains 【拆】 take the box quantity times
                                    // 套装包含数量 from the bsSuitNum row with the same related product
                                    // and detail number. With no such row the order quantity is
                                    // left unset.
                                    if (!dr["产品名称"].ToString().Contains("【拆】"))
                                    {
                                        if (kuangNumArr.Length > 0)
                                            addNewRow["订货数量"] = Convert.ToInt32(kuangNumArr[0]);
                                    }
                                    else
                                    {
                                        DataRow[] suitDr = ((DataTable) bsSuitNum.DataSource).Select("相关产品编号='" +
                                                                                                     dr["相关产品编号"].ToString() +
                                                                                                     "'");
                                        foreach (DataRow suit in suitDr)
                                        {
                                            if (suit["相关产品编号"].ToString() == dr["相关产品编号"].ToString() &&
                                                suit["产品明细编号"].ToString() == dr["产品明细编号"].ToString())
                                            {
                                                if (kuangNumArr.Length > 0)
                                                {
                                                    addNewRow["订货数量"] = Convert.ToInt32(kuangNumArr[0]) *
                                                                        Convert.ToInt32(suit["套装包含数量"]);
                                                }
                                                break;
                                            }
                                        }
                                    }

                                    addNewRow["框号"] = kuangNum;
                                    addNewRow["验货数量"] = 0;
                                    addNewRow["条形码"] = dr["条形码"].ToString();
                                    addNewRow["产品明细编号"] = dr["产品明细编号"];
                                    // The box's courier waybill number comes from
                                    // bsFenJianKuangNumList; when the box is not listed there the
                                    // column stays empty.
                                    DataTable dt = (DataTable) bsFenJianKuangNumList.DataSource;
                                    DataRow[] drKuangHao = dt.Select("框号='" + addNewRow["框号"].ToString() + "'");
                                    if (drKuangHao.Length > 0)
                                        addNewRow["快递单号"] = drKuangHao[0]["快递单号"].ToString();
                                    dtResult.Rows.Add(addNewRow);
                                }
                            }
                        }
                        else
                        {
                            // A single-box item takes its quantity from 框号数量 and its box directly
                            // from 框号.
                            addNewRow = dtResult.NewRow();
                            addNewRow["订货数量"] = dr["框号数量"];
                            addNewRow["框号"] = dr["框号"];
                            addNewRow["验货数量"]= 0;
                            addNewRow["条形码"] = dr["条形码"].ToString();
                            addNewRow["产品明细编号"] = dr["产品明细编号"];
                            DataTable dt = (DataTable) bsFenJianKuangNumList.DataSource;
                            DataRow[] drKuangHao = dt.Select("框号='" + addNewRow["框号"].ToString() + "'");
                            if (drKuangHao.Length > 0) addNewRow["快递单号"] = drKuangHao[0]["快递单号"].ToString();
                            dtResult.Rows.Add(addNewRow);
                        }
                    }
                }

                // If the live row already holds a saved breakdown in 框号明细, that saved table
                // replaces the one built above, keeping its earlier examined counts. Its saved
                // quantity/box string also becomes the grid tag, so the freshly built table is
                // used only while nothing has been saved yet.
                if (drExaminesByKuangHao != null && drExaminesByKuangHao.Length > 0 && drExaminesByKuangHao[0]["框号明细"] != null &&
                    drExaminesByKuangHao[0]["框号明细"].ToString() != "")
                {
                    kuangHaoByXmlString = drExaminesByKuangHao[0]["框号明细_数量_框号"].ToString();
                    dtResult = ReadXMLToDataSet(drExaminesByKuangHao[0]["框号明细"].ToString());
                }
                // In scan mode the single new unit goes to the first box, in table order, that
                // still has room, and lbl_kh shows that box. With examineNumFenli at 0 no box
                // changes.
                if (!isHandFenJian)
                {
                    foreach (DataRow dr in dtResult.Rows)
                    {
                        if (Convert.ToInt32(dr["订货数量"]) > Convert.ToInt32(dr["验货数量"]) && examineNumFenli>0)
                        {
                            dr["验货数量"] = Convert.ToInt32(dr["验货数量"]) + 1;
                            lbl_kh.Text = dr["框号"].ToString();

                            break;
                        }
                    }
                }
                else
                {

                    // In hand mode the typed quantity is spread over the boxes from scratch. Every
                    // examined count is cleared, then each box in order is filled up to its order
                    // quantity and the remainder moves on. For example, handNum 5 over boxes
                    // ordering 2 and 4 gives 2 and 3. The loop stops at the first box that is not
                    // overfilled, and lbl_kh names the last box touched.
                    int handNums = handNum;
                    bool isPass = false;
                    if(dtResult.Rows.Count>0)
                    {
                        foreach(DataRow dr in dtResult.Rows)
                        {
                            dr["验货数量"] = 0;
                        }
                    }

                    foreach (DataRow dr in dtResult.Rows)
                    {

                        isPass = false;
                        dr["验货数量"] = handNums;
                        if (handNums > Convert.ToInt32(dr["订货数量"]))
                        {
                            dr["验货数量"] = Convert.ToInt32(dr["订货数量"]);

                            handNums = handNums - Convert.ToInt32(dr["订货数量"]);
                            isPass = true;
                        }
                        lbl_kh.Text = dr["框号"].ToString();
                        if(!isPass)
                        {
                            break;
                        }
                    }
                }

                //定位条形码框下的数量
                if (isAddFlag)
                {
                    // On success the per-box table is bound to the grid with only the examined
                    // column editable, and even that column is locked when hasRight is false.
                    AddOkNum(lbl_kh.Text);
                    dtResult.Columns["框号"].ReadOnly = true;
                    dtResult.Columns["订货数量"].ReadOnly = true;
                    dtResult.Columns["快递单号"].ReadOnly = true;
                    dtResult.Columns["条形码"].ReadOnly = true;
                    gridControl2.DataSource = dtResult;
                    gridView2.Columns["快递单号"].Width = 120;
                    // The column tag carries the quantity/box string; SaveFneJianToXML stores
                    // nothing unless this tag is non-empty.
                    gridView2.Columns["框号"].Tag = kuangHaoByXmlString;
                    if (!hasRight)
                    {
                        gridView2.Columns["验货数量"].OptionsColumn.ReadOnly = true;
                    }
                    // The box number is spoken on a background thread so the scan handler returns
                    // without waiting for playback.
                    ThreadStart threadStart=new ThreadStart(delegate()
                                                                {
                                                                    PlayKuangHao(lbl_kh.Text);
                                                                });
                    Thread playBigNum = new Thread(threadStart);
                    playBigNum.IsBackground = true;
                    playBigNum.Start();
                   
                    // drExaminesByKuangHao is always assigned by this point, because isAddFlag is
                    // set in the same block that assigns it. The grid snapshot is stored in those
                    // live rows for the next scan.
                    SaveFneJianToXML(drExaminesByKuangHao);

                    // The running counter goes to lblExaminedGoodsQuantity in ordinary inspection
                    // and to labelControl4 in sorting.
                    if (InspectionWay == "普通验货")
                        lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                    else if (InspectionWay == "分拣")
                        labelControl4.Text = singleProductPastQuantity.ToString();


                }
                else
                {
                    // No acceptable row was found for the barcode, so this is reported as
                    // over-inspection; the counters are refreshed and nothing is saved.
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "验货数量过多！");
                    if (InspectionWay == "普通验货")
                        lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                    else if (InspectionWay == "分拣")
                        labelControl4.Text = singleProductPastQuantity.ToString();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed conversion of a quantity, is shown unless
                // cedMsg is checked, and it is logged. Changes made before the failure are not
                // undone.
                if (!cedMsg.Checked)
                {
                    ZendazoPublic.ShowDialogMessage("扫描单品（或者套装中单品）异常：" + ex);
                }
                ErrLog(txtExpressWaybill.Text, OrderNumber, "扫描单品（或者套装中单品）异常：" + ex);
            }
        }

        /// <summary>
        /// 分拣验货的过程中 标记当前操作过的数据行
        /// </summary>
        /// <param name="myDrs"></param>
        private void SaveFneJianToXML(DataRow[] myDrs)
        {
            // Stores nothing unless the grid has rows and the box column carries a quantity/box
            // string. The grid's current rows are copied to a new table and serialized by
            // SaveDataTableToXML. The result and the tag are written into each given row, so
            // ScanSingle_FenJianDan can reload them from 框号明细 and 框号明细_数量_框号.
            if (gridView2.DataSource != null && gridView2.Columns["框号"].Tag.ToString() != "" &&
                gridView2.RowCount > 0)
            {
                string tag = gridView2.Columns["框号"].Tag.ToString();
                DataTable dt = (gridView2.DataSource as DataView).ToTable().Copy();
                // Every row in myDrs receives the same XML and tag.
                foreach (DataRow dr in myDrs)
                {
                    dr["框号明细"] = SaveDataTableToXML(dt);
                    
                    dr["框号明细_数量_框号"] = tag;
                    
                }
            }
        }
        /// <summary>
        /// 扫描单品（或者套装中单品）
        /// </summary>
        /// <param name="scanBarcode">扫描条码</param>
        /// <param name="sri">返回的条码信息</param>
        /// <param name="orderNum">订货数量</param>
        /// <param name="examineNum">已验货数量</param>
        private void ScanSingle(string scanBarcode, ScanRowInfo sri, ref int orderNum, ref int examineNum)
        {
            // Uses the same backup-barcode resolution as ScanSingle_FenJianDan but keeps only the
            // row index; a regular barcode uses the scanned row index directly.
            int index = -1;
            try
            {
                bool haveMix = false;
                if (sri.IsBackupBarcode)
                {
                    string backupRelatedProduct =
                        ((DataRowView) bsBackupBarcode.List[sri.RowIndex])["相关产品编号"].ToString();
                    int j = -1;
                    foreach (DataRowView drv in bsProduct.List)
                    {
                        j++;
                        if (backupRelatedProduct == drv["相关产品编号"].ToString())
                        {
                            if (Convert.ToInt32(drv["订货数量"]) > Convert.ToInt32(drv["验货数量"]))
                            {
                                haveMix = true;
                                index = j;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    index = sri.RowIndex;
                }
                if (!haveMix && sri.IsBackupBarcode)
                {
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "验货数量过多！");

                    return;
                }

                if (index == -1) index = sri.RowIndex;
                DataRowView drv1 = (DataRowView) bsProduct.List[index];

                orderNum = Convert.ToInt32(drv1["订货数量"]);
                examineNum = Convert.ToInt32(drv1["验货数量"]);


                //如果获取的验货数量小于订货数量
                if (examineNum < orderNum)
                {
                    DataRow dr = ((DataTable) bsProduct.DataSource).Rows[index];
                    dr["验货数量"] = Convert.ToInt32(dr["验货数量"]) + 1;
                    examineNum = Convert.ToInt32(dr["验货数量"]);
                    singleProductPastQuantity++;
                    // In sorting mode the per-box table is rebuilt from the product rows that
                    // share this barcode and quantity/box string. Examined counts are carried over
                    // from the rows currently shown in gridView2.
                    if (InspectionWay == "分拣")
                    {
                        grvFengjian.RefreshRow(index);
                        //框号和订货数量列显示
                        DataRow[] drExamines =
                            ((DataTable) bsProduct.DataSource).Select("条形码='" + dr["条形码"].ToString() +
                                                                      "' and 数量_框号='" + dr["数量_框号"].ToString() + "'");
                        DataTable dtResult = new DataTable();
                        DataColumn dc1 = new DataColumn("框号");
                        dtResult.Columns.Add(dc1);
                        DataColumn dc2 = new DataColumn("订货数量");
                        dtResult.Columns.Add(dc2);
                        DataColumn dc3 = new DataColumn("验货数量");
                        dtResult.Columns.Add(dc3);
                        DataColumn dc4 = new DataColumn("快递单号");
                        dtResult.Columns.Add(dc4);
                        DataColumn dc5 = new DataColumn("条形码");
                        dtResult.Columns.Add(dc5);
                        DataColumn dc6 = new DataColumn("产品明细编号");
                        dtResult.Columns.Add(dc6);

                        // x starts at the product's total examined count, after this scan. It is
                        // reduced by what the grid already shows for each box, so what remains is
                        // the number of units still to place.
                        int x = Convert.ToInt32(dr["验货数量"]);
                        foreach (DataRow dr2 in drExamines)
                        {
                            DataRow newRow = null;
                            if (dr2["框号"].ToString().Contains(","))
                            {
                                // Splitting on '(' without removing empty entries leaves the text
                                // before the first '(' at index 0, which is why the loop starts at
                                // 1.
                                string[] kuangArr = dr2["数量_框号"].ToString().Split('(');
                                if (kuangArr.Length > 0)
                                {
                                    for (int i = 1; i < kuangArr.Length; i++)
                                    {
                                        newRow = dtResult.NewRow();
                                        string[] kuangNumArr = kuangArr[i].Replace("):", "A").Split('A');
                                        // For 【拆】 components the quantity is multiplied by the
                                        // product row's own 套装包含数量. bsSuitNum only has to contain
                                        // a matching set row; without one the order quantity stays
                                        // unset.
                                        if (!dr2["产品名称"].ToString().Contains("【拆】"))
                                        {
                                            if(kuangNumArr.Length>0)newRow["订货数量"] =Convert.ToInt32(kuangNumArr[0]);
                                        }
                                        else
                                        {
                                            DataRow[] suitDr =
                                                ((DataTable) bsSuitNum.DataSource).Select("相关产品编号='" + dr2["相关产品编号"].ToString() + "'");
                                            foreach (DataRow suit in suitDr)
                                            {
                                                if (suit["相关产品编号"].ToString() == dr2["相关产品编号"].ToString() &&
                                                    suit["产品明细编号"].ToString() == dr2["产品明细编号"].ToString())
                                                {
                                                    if (kuangNumArr.Length > 0)
                                                    {
                                                        newRow["订货数量"] = Convert.ToInt32(kuangNumArr[0])*
                                                                           Convert.ToInt32(dr2["套装包含数量"]);
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        // The box number is the part after "):" with commas
                                        // removed.
                                        if (kuangArr.Length > 1)
                                            newRow["框号"] = Convert.ToInt32(kuangNumArr[1].Replace(",", ""));
                                        // An existing examined count for this barcode and box is
                                        // taken from the grid's current table, so progress carries
                                        // over from one scan to the next.
                                        if (gridView2.DataSource != null)
                                        {
                                            DataTable DT = (gridView2.DataSource as DataView).ToTable();
                                            DataRow[] dr11 = DT.Select("条形码='" + dr["条形码"].ToString() +
                                                                          "' and 框号='" + newRow["框号"].ToString() + "'");
                                            if (dr11 != null && dr11.Length > 0)
                                            {
                                                newRow["验货数量"] = dr11[0]["验货数量"];
                                                x = x - Convert.ToInt32(newRow["验货数量"]);
                                            }
                                            else newRow["验货数量"] = 0;
                                        }
                                        else newRow["验货数量"] = 0;
                                        // The ref orderNum is overwritten with each box's order
                                        // quantity, so it ends as the last box's quantity.
                                        orderNum = Convert.ToInt32(newRow["订货数量"]);
                                        newRow["条形码"] = scanBarcode;
                                        newRow["产品明细编号"] = dr["产品明细编号"];
                                        DataTable dt = (DataTable) bsFenJianKuangNumList.DataSource;
                                        DataRow[] drKuangHao = dt.Select("框号='" + newRow["框号"].ToString() + "'");
                                        if (drKuangHao.Length>0)
                                            newRow["快递单号"] = drKuangHao[0]["快递单号"].ToString();
                                        // Moves units from x into this box one at a time until the
                                        // box is full or x runs out, and names the box in lbl_kh
                                        // whenever x was positive on entry. A 【拆】 component takes
                                        // units here only when this box's quantity equals the
                                        // product row's whole order quantity. For example, x = 1
                                        // with the box at 0 of 3 leaves the box at 1 and x at 0.
                                        do
                                        {
                                            if (x > 0 &&
                                                ((orderNum == Convert.ToInt32(dr["订货数量"]) &&
                                                 dr["产品名称"].ToString().Contains("【拆】")) ||
                                                 !dr["产品名称"].ToString().Contains("【拆】")))
                                            {
                                                if (Convert.ToInt32(newRow["订货数量"]) >
                                                    Convert.ToInt32(newRow["验货数量"]))
                                                {
                                                    newRow["验货数量"] = Convert.ToInt32(newRow["验货数量"]) + 1;
                                                    x = x - 1;
                                                }
                                                if (Convert.ToInt32(newRow["订货数量"]) > Convert.ToInt32(newRow["验货数量"]) &&
                                                    x > 0)
                                                    continue;

                                                lbl_kh.Text = newRow["框号"].ToString();
                                            }

                                            break;
                                        } while (true);
                                        dtResult.Rows.Add(newRow);
                                    }
                                }
                            }
                            else
                            {
                                // A single-box row subtracts the grid's examined count from x only
                                // while that box is not yet full. lbl_kh changes only when a unit
                                // is actually added.
                                newRow = dtResult.NewRow();
                                newRow["订货数量"] = dr2["框号数量"];
                                newRow["框号"] = dr2["框号"];
                                if (gridView2.DataSource != null)
                                {
                                    DataTable DT = (gridView2.DataSource as DataView).ToTable();
                                    DataRow[] dr11 = DT.Select("条形码='" + dr["条形码"].ToString() +
                                                                "' and 框号='" + newRow["框号"].ToString() + "'");
                                    if (dr11 != null && dr11.Length > 0)
                                    {
                                        newRow["验货数量"] = dr11[0]["验货数量"];
                                        if (Convert.ToInt32(newRow["验货数量"]) < Convert.ToInt32(newRow["订货数量"]))
                                            x = x - Convert.ToInt32(newRow["验货数量"]);
                                    }
                                    else newRow["验货数量"] = 0;
                                }
                                else newRow["验货数量"] = 0;
                                orderNum = Convert.ToInt32(newRow["订货数量"]);
                                newRow["条形码"] = scanBarcode;
                                newRow["产品明细编号"] = dr["产品明细编号"];
                                DataTable dt = (DataTable) bsFenJianKuangNumList.DataSource;
                                DataRow[] drKuangHao = dt.Select("框号='" + newRow["框号"].ToString() + "'");
                                if (drKuangHao.Length > 0)
                                    newRow["快递单号"] = drKuangHao[0]["快递单号"].ToString();
                                do
                                {
                                    if (x > 0)
                                    {
                                        if (Convert.ToInt32(newRow["订货数量"]) > Convert.ToInt32(newRow["验货数量"]))
                                        {
                                            newRow["验货数量"] = Convert.ToInt32(newRow["验货数量"]) + 1;
                                            x = x - 1;
                                            lbl_kh.Text = newRow["框号"].ToString();
                                        }
                                        if (Convert.ToInt32(newRow["订货数量"]) > Convert.ToInt32(newRow["验货数量"]) &&
                                            x > 0)
                                            continue;
                                    }
                                    break;
                                } while (true);
                                dtResult.Rows.Add(newRow);
                            }
                        }


                        // The rebuilt table replaces the grid data, and the tag is set to the
                        // scanned row's quantity/box string. Unlike ScanSingle_FenJianDan, nothing
                        // is written back to 框号明细.
                        AddOkNum(lbl_kh.Text);
                        dtResult.Columns["框号"].ReadOnly = true;
                        dtResult.Columns["订货数量"].ReadOnly = true;
                        dtResult.Columns["快递单号"].ReadOnly = true;
                        dtResult.Columns["条形码"].ReadOnly = true;
                        gridControl2.DataSource = dtResult;
                        gridView2.Columns["快递单号"].Width = 120;
                        gridView2.Columns["框号"].Tag = dr["数量_框号"];

                        ThreadStart threadStart = new ThreadStart(delegate
                                                          {
                                                              PlayKuangHao(lbl_kh.Text);
                                                          });
                        Thread playBigNum = new Thread(threadStart);
                        playBigNum.IsBackground = true;
                        playBigNum.Start();
                    }
                    if (InspectionWay == "普通验货")
                        lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                    else if (InspectionWay == "分拣")
                        labelControl4.Text = singleProductPastQuantity.ToString();
                }
                else
                {
                    // The row was already full, so this is reported as over-inspection and only
                    // the counter labels are refreshed.
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                    }
                    ErrLog(txtExpressWaybill.Text, OrderNumber, "验货数量过多！");
                    if(InspectionWay =="普通验货" )
                        lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                    else if (InspectionWay == "分拣")
                        labelControl4.Text = singleProductPastQuantity.ToString();
                    return;
                }
                
            }
            catch (Exception ex)
            {
                if (!cedMsg.Checked)
                {
                    ZendazoPublic.ShowDialogMessage("扫描单品（或者套装中单品）异常：" + ex);
                }
                ErrLog(txtExpressWaybill.Text, OrderNumber, "扫描单品（或者套装中单品）异常：" + ex);
            }
        }

        /// <summary>
        /// Speaks a box number by playing numbered WAV files from a Sound folder next to the
        /// assembly. It returns silently when the text is empty or Sound/1.wav is missing, and text
        /// that does not parse as an integer is played as 0.
        /// </summary>
        private void PlayKuangHao(string num)
        {
            if (num == "") return;
            string path = Path.GetDirectoryName(GetType().Assembly.Location);
            string str = "";
            // A '/' is appended unless the path already ends with one, so files are addressed as
            // the directory followed by Sound/n.wav.
            if (path[path.Length - 1] != '/') path += "/";
            if (System.IO.File.Exists(path + "Sound/1.wav")) str = path + "Sound/";
            else
            {
                return;
            }
            int i = 0;
            int.TryParse(num, out i);
            string end = i.ToString();
            PlaySounder p = new PlaySounder();

            // Up to 10, a single file names the whole number. From 11 to 99 the number is read as
            // tens then units, skipping a leading 1 and a trailing 0, so 35 plays 3, 10, 5; 12
            // plays 10, 2; and 20 plays 2, 10. From 100 up, each digit is played in turn, so 105
            // plays 1, 0, 5.
            if (i <= 10)
            {
                p.PlaySoundByFileName(str + i + ".wav", false);
            }
            else if (i < 100)
            {
                if (end[0] != '1' && end[0] != '0') p.PlaySoundByFileName(str + end[0] + ".wav", true);
                p.PlaySoundByFileName(str + "10.wav", true);
                if (end[1] != '0') p.PlaySoundByFileName(str + end[1] + ".wav", true);
            }
            else
            {
                foreach (var c in end)
                {
                    p.PlaySoundByFileName(str + c + ".wav", true);
                }
            }
        }

        /// <summary>
        /// 提交数据到服务器
        /// </summary>
        private void SubmitDataToServer()
        {
            // Ordinary inspection submits through ExamineGoodssdCompleted. It runs on the calling
            // thread when checkEdit2 is checked and on a background thread otherwise, which
            // decides whether the form waits through that method's retry loop.
            if (InspectionWay == "普通验货")
            {
                if (checkEdit2.Checked)
                {
                    ExamineGoodssdCompleted(OrderNumber, txtExpressWaybill.Text);
                }
                else
                {
                    ThreadStart start = delegate
                                            {
                                                ExamineGoodssdCompleted(OrderNumber, txtExpressWaybill.Text);
                                            };
                    Thread thread = new Thread(start);
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
           else if (InspectionWay == "分拣")
            {
                // Sorting mode does not call the server here; it logs, plays the pass and
                // completion sounds, and delegates to simpleButton1_Click.
                Log("分拣验货提交：" + txtExpressWaybill.Text + "，" + OrderNumber + " V 版本：" +
                            Assembly.GetExecutingAssembly().GetName().Version.ToString());
                PlaySound(PlaySoundType.单品通过,true);
                PlaySound(PlaySoundType.验货完成,true);
                simpleButton1_Click(null,null); 
            }
        }

        /// <summary>
        /// Submits one order in a loop: each pass logs, plays the sounds, reads the picking member
        /// through Invoke and calls SubmitExamineGoodsData. Success marks the first order row as
        /// examined by the login user. On failure it asks whether to retry when cedMsg is unchecked
        /// and config.isErrNextMsg is set; otherwise it waits one second and retries without limit.
        /// </summary>
        private void ExamineGoodssdCompleted(string order, string kdorder)
        {
            while (true)
            {
                try
                {
                    Log("验货提交：" + kdorder + "，" + order + " V 版本：" +
                        Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    PlaySound(PlaySoundType.单品通过,true);
                    PlaySound(PlaySoundType.验货完成,true);
                    bool flag = false;
                    string strErr = "";

                    // The picking member field is read through Invoke, so the value comes from the
                    // UI thread even when this method runs on a background thread.
                    getTxt = new GetTxt(GettxtPicking);
                    string pickingR = (string)this.Invoke(getTxt);
                    // The order number is passed as the expressWaybill argument of
                    // SubmitExamineGoodsData.
                    flag = SubmitExamineGoodsData(WT_USR_T1006_16, order, pickingR, WFPConfig.Login_Usr, ref strErr);
                    mydelegate = new myDelegate(SetStrErrText);
                    BeginInvoke(mydelegate, strErr.Trim());
                    // isok records the outcome of the latest attempt, including failed attempts
                    // that will be retried.
                    isok = flag;
                    if (flag)
                    {
                        Log("提交成功：" + kdorder + "，" + order);

                        //更新验货状态
                        this.Invoke((MethodInvoker)delegate
                        {
                            ((DataRowView)bsOrder.List[0])["验货状态"] = "已验货|" + WFPConfig.Login_Usr;
                        });
                    }
                    else
                    {
                        // Sets the label on the UI thread through Invoke.
                        if (!strErr.Equals("")) this.Invoke((MethodInvoker)delegate { lblErrorMsg.Text = strErr; });
                        // With prompts disabled a failure never ends the loop; the attempt repeats
                        // every second until the server reports success.
                        if (!cedMsg.Checked && config.isErrNextMsg)
                        {
                            DialogResult isTo = MessageBox.Show("上传异常，是否再次上传？\r\n错误信息：" + strErr, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            ErrLog(kdorder,OrderNumber, strErr);
                            Log("提交失败：" + kdorder + "，" + order + "。错误信息：" + strErr);
                            if (isTo == DialogResult.Yes)
                            {
                                Log("继续提交：" + kdorder + "，" + order);
                                continue;
                            }
                            else
                            {
                                Log("不再提交：" + kdorder + "，" + order);
                                // Errors while saving locally are ignored, so answering No always
                                // ends the loop after the local save is tried.
                                try
                                {
                                    this.Invoke(new SaveExamineDatatoXmlFile(SaveXmlDataToLocal));
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            Thread.Sleep(1000);
                            continue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions clear isok and then follow the same retry-or-save rule as a
                    // failure reported by the server.
                    isok = false;
                    Log("提交异常：" + kdorder + "，" + order + "。错误信息：" + ex.Message);
                    if (!cedMsg.Checked && config.isErrNextMsg)
                    {
                        DialogResult isTo = MessageBox.Show("上传异常，是否再次上传？\r\n错误信息：" + ex.Message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                        ErrLog(kdorder,OrderNumber, ex.Message);
                        if (isTo == DialogResult.Yes)
                        {
                            Log("继续提交：" + kdorder + "，" + order);
                            continue;
                        }
                        else
                        {
                            Log("不再提交：" + kdorder + "，" + order);
                            try
                            {
                                this.Invoke(new SaveExamineDatatoXmlFile(SaveXmlDataToLocal));
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                }   
                // Reached only after a successful submission or a declined retry.
                break;
            }
        }

        /// <summary>
        /// Builds the local fallback file. Copies of the order and product tables, plus the backup
        /// barcode table when one is bound, are written by XmlDocHelper to
        /// SaveExamineGoodsCompleted under the startup folder. Copies are needed because a
        /// DataTable can belong to only one DataSet; this also leaves the bound tables untouched.
        /// </summary>
        private void SaveXmlDataToLocal()
        {
            DataSet ds = new DataSet();
            DataTable dtOrder = ((DataTable)bsOrder.DataSource).Copy();
            DataTable dtProduct = ((DataTable)bsProduct.DataSource).Copy();
            ds.Tables.Add(dtOrder);
            ds.Tables.Add(dtProduct);
            if (bsBackupBarcode.DataSource != null)
            {
                DataTable dtBackupBarcode = ((DataTable)bsBackupBarcode.DataSource).Copy();
                ds.Tables.Add(dtBackupBarcode);
            }
            // Only the first two tables are renamed; the backup barcode table keeps its own name.
            ds.Tables[0].TableName = "Order";
            ds.Tables[1].TableName = "Product";
            string path = Application.StartupPath + "\\" + SaveExamineGoodsCompleted;

            XmlDocHelper.SaveExamineGoodsCompletedData(path, ds);
        }

        /// <summary>
        /// 提交验货数据
        /// </summary>
        private bool SubmitExamineGoodsData(string objName, string expressWaybill, string txtPickingMember, string currentUser, ref string strErr)
        {
            // Returns true only when the service reports no error and the first row of the second
            // returned table has Msg equal to 提交成功. A service error is passed back through strErr.
            // Any other Msg becomes strErr and is shown in lblErrorMsg. With fewer than two tables
            // the result is false and strErr keeps the service error text.
            try
            {
                string err = string.Empty;
                WT_USR_T1006_04ServerBll serverBll = new WT_USR_T1006_04ServerBll();
                // The caller's address list and MAC address are sent with the submission, joined
                // by a space.
                string address = WFPWS_DataSource.GetAddressList() + " " + WFPWS_DataSource.getMacAddress();
                DataSet ds = serverBll.SelectWT_USR_T1006_16(objName, expressWaybill, currentUser, txtPickingMember, address);
                err = serverBll.Err;
                strErr = err;
                if (!string.IsNullOrEmpty(err))
                {
                    return false;
                }
                if (ds.Tables.Count > 1)
                {
                    try
                    {
                        if (ds.Tables[1].Rows[0]["Msg"].ToString() == "提交成功")
                        {
                            return true;
                        }
                        strErr = ds.Tables[1].Rows[0]["Msg"].ToString();
                        lblErrorMsg.Text = strErr;
                    }
                    catch (Exception ex)
                    {
                        // A missing row or Msg column shows a message box, then falls through to
                        // return false.
                        MessageBox.Show("读取返回信息异常：" + ex.Message);
                    }
                }
                return false;
            }
            catch
            {
                // Any other exception returns false, and strErr keeps whatever value it already
                // held.
                return false;
            }
        }
    }
}
