/*
 * Handles one scanned code in the order inspection form. ScanBarcode reads the class already given
 * in ScanRowInfo.ScanString and passes the scan to a handler for the picker code, forced
 * inspection, a suit or a single product. It then redraws the row, moves focus and, once the
 * running count singleProductPastQuantity reaches productQuantity, marks every waybill row as
 * inspected. InspectionWay picks the mode: "普通验货" only raises 验货数量 in bsProduct, while "分拣" also
 * places each unit in a box (框号) parsed from the row's 数量_框号 text. In that mode the per-box table
 * is bound to gridControl2 and the box number is announced. The handlers share
 * singleProductPastQuantity, lbl_kh and the bsProduct rows, and cedMsg decides whether an error
 * gets a dialog or only a log entry.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TALVENO.Helper;
using PelnoTix.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;

namespace PelnoTix
{
    public partial class OrderInspectionMainForm : Form
    {
        #region 用于分拣户型变许功能

        #region 扫描条形码

        /// <summary>
        /// 扫描条形码
        /// </summary>
        /// <param name="barCode">条形码</param>
        /// <param name="scanRowInfo">行与列索引</param> 
        private void ScanBarcode(string barCode, ScanRowInfo scanRowInfo, int handNum)
        {
            // Entry point for every scan. orderNum and examineNum below are filled by the suit and
            // single handlers through ref and decide the pass sound at the end. An empty code
            // stops here: with cedMsg checked the error is only logged, otherwise only a dialog is
            // shown.
            if (string.IsNullOrEmpty(barCode))
            {
                if (!cedMsg.Checked)
                    ZendazoPublic.ShowDialogMessage("条形码为空！");
                else
                    ErrLog(this.txtExpressWaybill.Text, OrderNumber, "条形码为空！");
                return;
            }

            // Both counts stay 0 for picker, forced, NoFind and unrecognised scans, so the pass
            // sound at the end is skipped for those.
            int orderNum = 0;   //订货数量
            int examineNum = 0; //已验证数量

            switch (scanRowInfo.ScanString)
            {
                // "zendazo_ph" drops the extra length of its longer prefix and then uses the same
                // handler as "ecj_ph", so both prefixes scan the picker.
                case "zendazo_ph": //入货与拣货扫描都返回配货员编号
                    // The two prefix lengths are 10 and 6, so Substring(4) removes four characters
                    // here and ScanPickingMember removes six more, ten in total.
                    ScanPickingMember(barCode.Substring("zendazo_ph".Length - "ecj_ph".Length));
                    break;

                case "ecj_ph":
                    ScanPickingMember(barCode);
                    break;

                // Either forced-inspection code sets every product row to fully inspected in one
                // step.
                case "zendazo_qzyhtg":
                case "ecj_qzyhtg":
                    MandatoryExamineGoods();
                    break;

                case "suit": //套装条形码

                    // Any InspectionWay other than 普通验货 sends suits to the sorting handler, while
                    // the single and product cases below act only on the exact 分拣 value and do
                    // nothing otherwise.
                    if (InspectionWay == "普通验货")
                    {
                        ScanSuit(scanRowInfo, ref orderNum, ref examineNum);
                    }
                    else
                        ScanSuit_FenJianDan(barCode, scanRowInfo, ref orderNum, ref examineNum);
                    break;

                case "suit-single"://套装内部单品条形码

                    if (InspectionWay == "普通验货")
                    {
                        ScanSingle(barCode, scanRowInfo, ref orderNum, ref examineNum);
                    }
                    else if (InspectionWay == "分拣")
                        ScanSingle_FenJianDan(barCode, scanRowInfo, handNum, ref orderNum, ref examineNum);
                    break;

                case "product": //产品条形码
                    if (InspectionWay == "普通验货")
                    {
                        ScanSingle(barCode, scanRowInfo, ref orderNum, ref examineNum);
                    }
                    else if (InspectionWay == "分拣")
                        ScanSingle_FenJianDan(barCode, scanRowInfo, handNum, ref orderNum, ref examineNum);
                    break;

                // Find and NoFind always write the error log and show a dialog only when cedMsg is
                // unchecked. Find returns at once, so no refresh, focus change or completion check
                // follows; NoFind falls through to them.
                case "Find":
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                    }
                    ErrLog(this.txtExpressWaybill.Text, OrderNumber, "验货数量过多！");
                    return;
                case "NoFind":
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("没有找到匹配的条形码！");
                    }
                    ErrLog(this.txtExpressWaybill.Text, OrderNumber, "没有找到匹配的条形码！");
                    this.txtExpressWaybillFocus = true;//隐藏快递单条形码索引标识
                    break;

                default:
                    break;
            }
            // RowIndex is used as the grid row handle, so the row the handler changed is redrawn
            // in the grid of the active mode.
            if (InspectionWay == "普通验货")
                gvProduct.RefreshRow(scanRowInfo.RowIndex);
            else if (InspectionWay == "分拣")
                grvFengjian.RefreshRow(scanRowInfo.RowIndex);

            // Set after every scan that gets this far, including NoFind and codes no handler acted
            // on.
            isOperating = true;

            #region 联动
            // Focus returns to the barcode box of the active mode for the next scan; it is
            // overridden below when the whole order is done.
            if (InspectionWay == "普通验货")
                this.ActiveControl = this.txtProductBarcode;//焦点获得
            else
                this.ActiveControl = this.textEdit1;//焦点获得
            // singleProductPastQuantity is the running count of inspected units kept by all
            // handlers. Equality with productQuantity means the order is complete, so focus moves
            // to the waybill box and every waybill row is marked.
            if (singleProductPastQuantity == productQuantity)
            {
                this.ActiveControl = this.txtExpressWaybill;
                for (int i = 0; i < gvExpressWaybill.RowCount; i++)
                {
                    // A non-empty status keeps the rest of its text and only has 未验货 replaced by
                    // 已验货; an empty status is set outright.
                    if (!gvExpressWaybill.GetRowCellValue(i, "验货状态").ToString().Equals(""))
                        gvExpressWaybill.SetRowCellValue(i, "验货状态", gvExpressWaybill.GetRowCellValue(i, "验货状态").ToString().Replace("未验货", "已验货"));
                    else
                        gvExpressWaybill.SetRowCellValue(i, "验货状态", "已验货");
                }
                if (InspectionWay == "普通验货")
                    this.txtExpressWaybill.Focus();
                else if (InspectionWay == "分拣")
                    this.textEdit1.Focus();
            }
            else if (orderNum == examineNum || examineNum < orderNum)
            {
                if (orderNum != 0)
                    PlaySound(PlaySoundType.单品通过, false);
            }
            #endregion
        }

        #endregion


        #region 刷配货员条形码
        /// <summary>
        /// 刷配货员条形码
        /// </summary>
        /// <param name="barCode"></param>
        private void ScanPickingMember(string barCode)
        {
            // Stores the picker code in both picker boxes, locks the first against typing and
            // clears textEditPT. While forced inspection is on, the scan is refused, by dialog or,
            // with cedMsg checked, by log only.
            if (!isMandatoryExamineGoods)
            {
                // The first six characters are dropped, e.g. "ecj_ph07" gives "07".
                string pickingMember = barCode.Substring(6);
                txtPickingMember.Properties.ReadOnly = true;
                this.txtPickingMember.Text = pickingMember;
                this.textEdit2.Text = pickingMember;//增加那分拣与配货员Text的联动性
                this.textEditPT.Text = "";
                // The picker is written into every bound product row only when a table is bound
                // and it has a 配货员 column; otherwise only the text boxes change.
                if (bsProduct.DataSource != null)
                {
                    if (((DataTable)bsProduct.DataSource).Columns.Contains("配货员"))
                    {
                        for (int i = 0; i < bsProduct.List.Count; i++)
                        {
                            ((DataRowView)bsProduct[i])["配货员"] = pickingMember;
                        }
                    }
                }
            }
            else
            {
                if (!cedMsg.Checked)
                    ZendazoPublic.ShowDialogMessage("已开启强制验货，不能扫描配货员！");
                else
                    ErrLog(this.txtExpressWaybill.Text, OrderNumber, "已开启强制验货，不能扫描配货员！");
                return;
            }
        }
        #endregion


        #region 强制验货

        /// <summary>
        /// 强制验货
        /// </summary>
        private void MandatoryExamineGoods()
        {
            // Copies 订货数量 into 验货数量 for every bound row, then sets the shown examined total and
            // singleProductPastQuantity to the order total label. ScanBarcode's completion check
            // therefore succeeds whenever that total equals productQuantity.
            for (int i = 0; i < bsProduct.List.Count; i++)
            {
                ((DataRowView)bsProduct[i])["验货数量"] = ((DataRowView)bsProduct[i])["订货数量"];
            }

            this.txtExpressWaybill.Focus();
            if (InspectionWay == "普通验货")
            {
                lblExaminedGoodsQuantity.Text = lblTotalExaminedGoodsQuantity.Text;
                // Convert.ToInt32 throws FormatException if the total label holds non-numeric
                // text; the 分拣 branch reads labelControl2 instead.
                singleProductPastQuantity = Convert.ToInt32(lblTotalExaminedGoodsQuantity.Text);
            }
            else if (InspectionWay == "分拣")
            {
                this.labelControl4.Text = this.labelControl2.Text;
                singleProductPastQuantity = Convert.ToInt32(this.labelControl2.Text);
            }
        }
        #endregion

        #region 分拣目录扫描套装条形码
        /// <summary>
        /// Sorting-mode suit scan. It adds one to 验货数量 on the first row with this barcode that
        /// still has room, and builds a per-box table from the rows' box text or from saved 框号明细.
        /// It then puts one unit in the first box with room, shows the table, announces the box and
        /// saves. If no row had room, it reports too many.
        /// </summary>
        void ScanSuit_FenJianDan(string scanBarcode, ScanRowInfo sri, ref int orderNum, ref int examineNum)
        {
            //条码定位行
            int barcoderowindex = -1;
            // For a backup barcode, RowIndex points into bsBackupBarcode, so the product row is
            // found by its 产品明细编号, skipping rows whose 相关产品编号 equals that number.
            if (sri.IsBackupBarcode)
            {
                //根据备用条形码查询原条码是否在产品列表存在
                string number = ((DataRowView)bsBackupBarcode.List[sri.RowIndex])["产品明细编号"].ToString();
                int backupindex = -1;
                foreach (DataRowView drv in bsProduct.List)
                {
                    backupindex++;
                    if (drv["产品明细编号"].ToString() == number && number != drv["相关产品编号"].ToString())
                    {
                        barcoderowindex = backupindex;
                        break;
                    }
                }
            }
            else
                barcoderowindex = sri.RowIndex;


            //条形码整体验证数据
            bool isResidue = false;
            DataRow[] afterrows = null;//分拣单产品条码行


            // Every product row carrying the scanned barcode is visited; the unit is counted
            // against the first one not yet full.
            DataRow[] drs = ((DataTable)bsProduct.DataSource).Select("条形码='" + scanBarcode + "'");
            string causecode = "";
            int ordering = 0;
            string[] strarr = null;
            // Per-box working table: one row per box, with its planned quantity, the units placed
            // so far, the waybill linked to the box and the product keys.
            DataTable kuangtable = new DataTable();
            DataColumn kh = new DataColumn("框号");//框号最终号
            kuangtable.Columns.Add(kh);
            DataColumn ins = new DataColumn("订货数量");//分箱数据
            kuangtable.Columns.Add(ins);
            DataColumn ims = new DataColumn("验货数量");//验货数用于分箱，总箱
            kuangtable.Columns.Add(ims);
            DataColumn ordernum = new DataColumn("快递单号");//订单数，在快递单与分箱单页面关联形成
            kuangtable.Columns.Add(ordernum);
            DataColumn ordernums = new DataColumn("条形码");//产品条码
            kuangtable.Columns.Add(ordernums);
            DataColumn ordnumber = new DataColumn("产品明细编号");//提取备货条码时需要关联的值
            kuangtable.Columns.Add(ordnumber);

            foreach (DataRow item in drs)
            {
                // Each pass overwrites orderNum and examineNum, so after the loop they hold the
                // last matching row's numbers, which ScanBarcode uses for its pass sound.
                orderNum = Convert.ToInt32(item["订货数量"]);
                examineNum = Convert.ToInt32(item["验货数量"]);
                // isResidue lets only one row be raised per scan. ordering keeps that row's new
                // count and is what lets a box take the unit below. afterrows collects the rows
                // that share both barcode and 数量_框号 with it.
                if (examineNum < orderNum && !isResidue)
                {
                    afterrows = ((DataTable)bsProduct.DataSource).Select("条形码='" + item["条形码"].ToString() + "' and 数量_框号='" + item["数量_框号"].ToString() + "'");
                    isResidue = true;
                    causecode = item["数量_框号"].ToString();//获得数量框号的原始值
                    item["验货数量"] = Convert.ToInt32(item["验货数量"]) + 1;
                    examineNum = Convert.ToInt32(item["验货数量"]);
                    singleProductPastQuantity = singleProductPastQuantity + 1;
                    ordering = Convert.ToInt32(item["验货数量"]);
                }

                //后台保存框号的根据
                DataRow savedatas = null;
                // A comma in 框号 means several boxes, read from 数量_框号. E.g. "(2):5,(3):7" splits on
                // '(' into "", "2):5," and "3):7"; element 0 is skipped, and "2):5," becomes
                // "2A5," and then ["2","5,"], giving quantity 2 in box 5, then quantity 3 in box
                // 7.
                if (item["框号"].ToString().Contains(","))
                {
                    strarr = item["数量_框号"].ToString().Split('(');
                    if (strarr.Length > 0)
                    {
                        for (int i = 1; i < strarr.Length; i++)
                        {
                            savedatas = kuangtable.NewRow();
                            var frts = strarr[i].Replace("):", "A").Split('A');
                            if (strarr.Length > 0)
                                savedatas["订货数量"] = Convert.ToInt32(frts[0]);
                            if (strarr.Length > 1)
                                savedatas["框号"] = Convert.ToInt32(frts[1].Replace(",", ""));
                            savedatas["验货数量"] = 0;
                            savedatas["条形码"] = item["条形码"].ToString();
                            savedatas["产品明细编号"] = item["产品明细编号"];
                            DataTable dtcode = (DataTable)this.bsFenJianKuangNumList.DataSource;
                            // The waybill for each box comes from bsFenJianKuangNumList; a box not
                            // listed there leaves 快递单号 unset.
                            DataRow[] datars = dtcode.Select("框号='" + savedatas["框号"].ToString() + "'");
                            if (datars.Length > 0)
                                savedatas["快递单号"] = datars[0]["快递单号"].ToString();
                            kuangtable.Rows.Add(savedatas);
                        }
                    }
                }
                else
                {
                    // A single box takes its quantity straight from 框号数量 instead of parsing text.
                    savedatas = kuangtable.NewRow();
                    savedatas["订货数量"] = item["框号数量"];
                    savedatas["框号"] = item["框号"];
                    savedatas["验货数量"] = 0;
                    savedatas["条形码"] = item["条形码"].ToString();
                    savedatas["产品明细编号"] = item["产品明细编号"];
                    DataTable dtcode = (DataTable)this.bsFenJianKuangNumList.DataSource;
                    DataRow[] datars = dtcode.Select("框号='" + savedatas["框号"].ToString() + "'");
                    if (datars.Length > 0)
                        savedatas["快递单号"] = datars[0]["快递单号"].ToString();
                    kuangtable.Rows.Add(savedatas);
                }
            }

            //查找后台显示框号
            if (afterrows != null && afterrows.Length > 0 && afterrows[0]["框号明细"] != null && afterrows[0]["框号明细"].ToString() != "")
            {
                causecode = afterrows[0]["框号明细_数量_框号"].ToString();//产品表框号明细_数量_框号
                kuangtable = ReadXMLToDataSet(afterrows[0]["框号明细"].ToString());
            }


            //开始分配框号数量数据任务
            //遍历表不能再用添加行方法，会报异常
            foreach (object row in kuangtable.Rows)
            {
                DataRow dr = (DataRow)row;
                if (Convert.ToInt32(dr["订货数量"]) > Convert.ToInt32(dr["验货数量"]) && ordering > 0)
                {
                    dr["验货数量"] = Convert.ToInt32(dr["验货数量"]) + 1;
                    this.lbl_kh.Text = dr["框号"].ToString();
                    break;
                }

            }

            {

                //赋值

                if (isResidue)
                {
                    // Every column except 验货数量 is made read-only before binding to gridControl2,
                    // and the 框号 column's Tag carries causecode along with the grid.
                    AddOkNum(this.lbl_kh.Text);
                    kuangtable.Columns["框号"].ReadOnly = true;
                    kuangtable.Columns["订货数量"].ReadOnly = true;
                    kuangtable.Columns["快递单号"].ReadOnly = true;
                    kuangtable.Columns["条形码"].ReadOnly = true;
                    gridControl2.DataSource = kuangtable;
                    gridView2.Columns["快递单号"].Width = 120;
                    gridView2.Columns["框号"].Tag = causecode;
                    // The box number is announced on a background thread, so this method returns
                    // without waiting for playback and the thread does not keep the process alive;
                    // it reads lbl_kh.Text when it runs.
                    ThreadStart kuanghao = delegate ()
                    {
                        this.PlayKuangHao(this.lbl_kh.Text);
                    };
                    Thread td = new Thread(kuanghao);
                    td.IsBackground = true;
                    td.Start();
                    // afterrows, the rows of the raised group, goes to SaveFneJianToXML after the
                    // grid is bound.
                    SaveFneJianToXML(afterrows);
                    if (InspectionWay == "普通验货")
                        this.lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                    else if (InspectionWay == "分拣")
                        this.labelControl4.Text = singleProductPastQuantity.ToString();
                }
                else
                {
                    // No row had room: the scan is refused and only the count label is refreshed.
                    if (!cedMsg.Checked)
                    {
                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                    }
                    ErrLog(this.txtExpressWaybill.Text, OrderNumber, "验货数量过多！");
                    if (InspectionWay == "普通验货")
                        this.lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                    else if (InspectionWay == "分拣")
                        this.labelControl4.Text = singleProductPastQuantity.ToString();
                }
            }
        }
        #endregion
        #endregion




        #region 普通验货
        #region 扫描套装条形码
        /// <summary>
        /// 扫描套装条形码
        /// </summary>
        /// <param name="sri">扫描行信息</param>
        /// <param name="orderNum">订货数量</param>
        /// <param name="examineNum">已验证数量</param>
        private void ScanSuit(ScanRowInfo sri, ref int orderNum, ref int examineNum)
        {
            // Normal-mode suit scan: a suit stands for the component rows listed in bsSuitNum,
            // each counted by its 套装包含数量. rwoindex locates the product row as the sorting handler
            // does and is read only in the 分拣 branch.
            int rwoindex = -1;
            if (sri.IsBackupBarcode)
            {
                string s = ((DataRowView)bsBackupBarcode.List[sri.RowIndex])["产品明细编号"].ToString();
                int backupindex = -1;
                foreach (DataRowView drv in bsProduct.List)
                {
                    backupindex++;
                    if (drv["产品明细编号"].ToString() == s && s != drv["相关产品编号"].ToString())
                    {
                        rwoindex = backupindex;
                        break;
                    }
                }
            }
            else
            {
                rwoindex = sri.RowIndex;
            }
            // The suit's own 产品明细编号 comes from bsSetCode at the same RowIndex. It is matched in
            // bsSuitNum after removing duplicates over the three columns, so repeated component
            // rows count once.
            DataRowView setrows = (DataRowView)bsSetCode.List[sri.RowIndex];
            string code = setrows["产品明细编号"].ToString();
            bool isfind = false;
            int jj = 0;
            DataRow[] drs = ((DataTable)bsSuitNum.DataSource).DefaultView.ToTable("q", true, new string[] { "产品明细编号", "相关产品编号", "套装包含数量" }).Select("产品明细编号='" + code + "'");

            // Check made before any row changes: if adding 套装包含数量 to any component would exceed
            // its 订货数量, the whole suit is refused. E.g. order 4, examined 3 and a suit holding 2
            // gives 5 > 4.
            if (InspectionWay == "普通验货")
            {
                DataTable dt = bsProduct.DataSource as DataTable;
                DataRow[] findrows = null;
                int count = 0;
                foreach (DataRow drrr in drs)
                {
                    DataRow bygg = drrr;
                    if (dt != null)
                    {
                        findrows = dt.Select("产品明细编号='" + bygg["产品明细编号"].ToString() + "' and 相关产品编号='" + bygg["相关产品编号"].ToString() + "'");

                        if (findrows.Length > 0)
                        {
                            //判断条形码是否已经超量
                            count = Convert.ToInt32(findrows[0]["验货数量"]) + Convert.ToInt32(bygg["套装包含数量"]);
                            if (count > Convert.ToInt32(findrows[0]["订货数量"]))
                            {
                                if (!cedMsg.Checked)
                                {
                                    ZendazoPublic.ShowDialogMessage("产品（条形码）【" + findrows[0]["条形码"].ToString() + "】验货数量过多！");
                                }
                                ErrLog(this.txtExpressWaybill.Text, OrderNumber, code, "验货数量过多！");
                                return;
                            }
                        }
                    }
                }
            }


            // Every product row of the suit is visited. A row whose 相关产品编号 matches a component
            // gains that component's 套装包含数量 in 验货数量 and in singleProductPastQuantity, while
            // orderNum and examineNum sum the matched rows' totals for ScanBarcode.
            foreach (DataRowView setrow in bsProduct.List)
            {
                if (code == setrow["产品明细编号"].ToString())
                {
                    // An empty component list shows a plain MessageBox whatever cedMsg says, and
                    // the row is left unchanged.
                    if (drs == null || drs.Length == 0)
                    {
                        MessageBox.Show("没有查询到套装内的产品信息。");
                    }
                    foreach (DataRow drr in drs)
                    {
                        DataRow bygg = drr;
                        if (InspectionWay == "普通验货")
                        {
                            if (bygg["相关产品编号"].ToString() == setrow["相关产品编号"].ToString())
                            {
                                if (Convert.ToInt32(setrow["验货数量"]) < Convert.ToInt32(setrow["订货数量"]))
                                {
                                    setrow["验货数量"] = Convert.ToInt32(setrow["验货数量"]) + Convert.ToInt32(bygg["套装包含数量"]);
                                    singleProductPastQuantity = singleProductPastQuantity + Convert.ToInt32(bygg["套装包含数量"]);
                                    this.lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
                                    orderNum = orderNum + Convert.ToInt32(setrow["订货数量"]);
                                    examineNum = examineNum + Convert.ToInt32(setrow["验货数量"]);
                                }
                                else
                                {
                                    // A matching row already at its order count ends the scan with
                                    // the excess error; rows raised earlier in this scan keep
                                    // their increase.
                                    if (!cedMsg.Checked)
                                    {
                                        ZendazoPublic.ShowDialogMessage("验货数量过多！");
                                    }
                                    ErrLog(this.txtExpressWaybill.Text, OrderNumber, code, "验货数量过多！");
                                    return;
                                }
                            }
                        }

                        //针对分拣目录增加
                        else if (InspectionWay == "分拣")
                        {
                            // Sorting variant: one unit per scan on the first matching row with
                            // room, after which the row's 数量_框号 boxes are rebuilt and the units
                            // spread over them.
                            if (bygg["产品明细编号"].ToString() == setrow["产品明细编号"].ToString())
                            {
                                if (Convert.ToInt32(setrow["验货数量"]) < Convert.ToInt32(setrow["订货数量"]))
                                {
                                    DataRow rowindex = ((DataTable)bsProduct.DataSource).Rows[rwoindex];
                                    setrow["验货数量"] = Convert.ToInt32(setrow["验货数量"]) + 1;
                                    singleProductPastQuantity = singleProductPastQuantity + 1;
                                    orderNum = Convert.ToInt32(setrow["订货数量"]);

                                    if (InspectionWay == "分拣")
                                    {
                                        //添加钩子计算框号
                                        string itemCode = setrow["数量_框号"].ToString();
                                        string[] strarr = itemCode.Split('(');
                                        if (strarr.Length > 0)
                                        {
                                            DataTable kucode = new DataTable();
                                            DataColumn kh3 = new DataColumn("框号");//框号最终号
                                            kucode.Columns.Add(kh3);
                                            DataColumn ins3 = new DataColumn("订货数量");//分箱数据
                                            kucode.Columns.Add(ins3);
                                            DataColumn ims3 = new DataColumn("验货数量");//验货数用于分箱，总箱
                                            kucode.Columns.Add(ims3);
                                            DataColumn ordernum3 = new DataColumn("快递单号");//订单数，在快递单与分箱单页面关联形成
                                            kucode.Columns.Add(ordernum3);
                                            DataColumn ordernums3 = new DataColumn("条形码");//产品条码
                                            kucode.Columns.Add(ordernums3);
                                            DataColumn ordnumber3 = new DataColumn("产品明细编号");//提取备货条码时需要关联的值
                                            kucode.Columns.Add(ordnumber3);
                                            // remnant starts at the row's new total and loses what
                                            // gridView2 already shows for this barcode in each
                                            // box, so only units not yet placed are filled in, box
                                            // by box in text order. E.g. total 3, boxes
                                            // "(2):5,(3):7", box 5 shown full at 2: remnant 1
                                            // passes box 5, puts one unit in box 7 and leaves
                                            // lbl_kh at 7.
                                            int remnant = Convert.ToInt32(setrow["验货数量"]);
                                            for (int j = 1; j < strarr.Length; j++)
                                            {
                                                var srringstr = strarr[j].Replace("):", "A").Split('A');
                                                DataRow fenjianitem = kucode.NewRow();
                                                if (strarr.Length > 0)
                                                    fenjianitem["订货数量"] = Convert.ToInt32(srringstr[0]);
                                                if (strarr.Length > 1)
                                                    fenjianitem["框号"] = Convert.ToInt32(srringstr[1].Replace(",", ""));

                                                // Counts already shown in gridView2 for this barcode
                                                // and box are carried over; with no source bound
                                                // there, every box starts at 0.
                                                if (this.gridView2.DataSource != null)
                                                {
                                                    DataTable dt = ((DataView)this.gridView2.DataSource).ToTable();
                                                    DataRow[] itemrow = dt.Select("条形码='" + setrow["条形码"].ToString() + "' and 框号='" + fenjianitem["框号"].ToString() + "'");
                                                    if (itemrow != null && itemrow.Length > 0)
                                                    {
                                                        fenjianitem["验货数量"] = itemrow[0]["验货数量"];
                                                        remnant -= Convert.ToInt32(fenjianitem["验货数量"]);//减去已经满的箱子数
                                                    }
                                                    else
                                                        fenjianitem["验货数量"] = 0;
                                                }
                                                else
                                                    fenjianitem["验货数量"] = 0;
                                                orderNum = Convert.ToInt32(fenjianitem["订货数量"]);
                                                fenjianitem["条形码"] = setrow["条形码"];
                                                fenjianitem["产品明细编号"] = rowindex["产品明细编号"];
                                                DataTable dtcode = (DataTable)this.bsFenJianKuangNumList.DataSource;
                                                DataRow[] datars = dtcode.Select("框号='" + srringstr[1].Replace(",", "") + "'");
                                                if (datars.Length > 0)
                                                    fenjianitem["快递单号"] = datars[0]["快递单号"].ToString();
                                                // Adds one unit at a time until the box is full or
                                                // remnant is used up, leaving lbl_kh at this box. If
                                                // remnant is already 0 on arrival, it exits at once
                                                // and the label is unchanged.
                                                while (true)
                                                {
                                                    if (remnant > 0)
                                                    {

                                                        if (Convert.ToInt32(fenjianitem["订货数量"]) > Convert.ToInt32(fenjianitem["验货数量"]))
                                                        {
                                                            fenjianitem["验货数量"] = Convert.ToInt32(fenjianitem["验货数量"]) + 1;
                                                            remnant = remnant - 1;
                                                        }
                                                        if (!(Convert.ToInt32(fenjianitem["订货数量"]) > Convert.ToInt32(fenjianitem["验货数量"]) && remnant > 0))
                                                        {
                                                            this.lbl_kh.Text = fenjianitem["框号"].ToString();
                                                            break;
                                                        }
                                                        continue;
                                                    }
                                                    break;
                                                }

                                                kucode.Rows.Add(fenjianitem);
                                            }
                                            {
                                                // After all boxes are built, the same steps as the
                                                // sorting suit handler follow: count the box through
                                                // AddOkNum, bind the table with its key columns
                                                // read-only, tag 框号 with the box text and announce
                                                // the box in the background.
                                                AddOkNum(this.lbl_kh.Text);
                                                kucode.Columns["框号"].ReadOnly = true;
                                                kucode.Columns["订货数量"].ReadOnly = true;
                                                kucode.Columns["快递单号"].ReadOnly = true;
                                                kucode.Columns["条形码"].ReadOnly = true;
                                                this.gridControl2.DataSource = kucode;
                                                gridView2.Columns["快递单号"].Width = 120;//带出快递单数据
                                                gridView2.Columns["框号"].Tag = setrow["数量_框号"];

                                                ThreadStart boxs = delegate ()
                                                {
                                                    this.PlayKuangHao(this.lbl_kh.Text);
                                                };
                                                Thread td = new Thread(boxs);
                                                td.IsBackground = true;
                                                td.Start();
                                            }
                                            isfind = false;
                                        }
                                        // This break ends the component loop after the first unit
                                        // placed in this mode.
                                        break;
                                    }

                                    isfind = true;
                                }
                            }
                        }
                    }
                }
                if (jj == drs.Length)
                {
                    break;
                }
            }

            // The visible examined count is refreshed for the active mode.
            if (InspectionWay == "普通验货")
                this.lblExaminedGoodsQuantity.Text = singleProductPastQuantity.ToString();
            else if (InspectionWay == "分拣")
                this.labelControl4.Text = singleProductPastQuantity.ToString();
            if (isfind)
            {
                if (!cedMsg.Checked)
                {
                    ZendazoPublic.ShowDialogMessage("验货数量过多！");
                }
                ErrLog(this.txtExpressWaybill.Text, OrderNumber, code, "验货数量过多！");
            }
        }
        #endregion



        #region 替换框号方法
        /// <summary>
        /// 替换字符串算式
        /// </summary>
        /// <param name="restr">字符集</param>
        /// <param name="num">倍数</param>
        /// <returns></returns>
        private string BoxNumberUpdate(string restr, int num)
        {
            // Multiplies every bracketed number in a box text by num, e.g. "(2):5,(3):7" with 2
            // gives "(4):5,(6):7"; box numbers after the colon have no brackets and stay as they
            // are. rep reads the factor from the field mum, so mum must be set before Replace
            // runs.
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex(@"\([0-9]*\)");//一个Regex对象，正则表达式为模式\([0-9]*\) 
            mum = num;
            return regex.Replace(restr, new MatchEvaluator(rep));
        }
        public string rep(System.Text.RegularExpressions.Match m)
        {
            // Strips the brackets and parses the digits; empty brackets or a value too large for
            // int make TryParse yield 0, giving "(0)".
            string mn = m.ToString().Replace("(", "").Replace(")", "");
            int num = 0;
            int.TryParse(mn, out num);
            return "(" + (num * mum).ToString() + ")";
        }
        #endregion
        #endregion
    }
}
