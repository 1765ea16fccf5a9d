/*
 * Weighs one scanned parcel number from txtOrderNo and records the result. When chbIsSyncWeight is
 * ticked the result goes straight to the server; otherwise a pending row is queued in
 * WeightSystem.mytb1. The scan is first checked against the server, then the packer is chosen,
 * then a weight is taken from the batch text box, the serial scale through ReadWeight, or the USB
 * scale's text in txtPiWeight. The weight is then merged with earlier parcels if asked, checked
 * against the minimum and, in synchronous mode, against the order's net weight plus packaging
 * before SetOrderWeight saves it. Form fields such as orderNoSema, lastScanCode, hebingWeight,
 * lastOrder and packgeWeight carry state between scans, so earlier scans change later results.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PelnoTix.View;
using System.Text.RegularExpressions;
using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.Repository;
using PelnoTix.Server.DAL;
using WFPPublic;

namespace PelnoTix
{
    public partial class OrderWeightMainForm : Form
    {
        /// <summary>
        /// 称重
        /// </summary>
        /// <returns></returns>
        private bool StartWeigh(string strBarcode, string strProductID, string strProductName, string strPurchasePrice, string strSalesPrice)
        {
            try
            {
                // The trimmed scan is captured once and used in messages and in the mytb1 lookup;
                // several later steps re-read txtOrderNo.Text directly instead.
                string strScanNum = txtOrderNo.Text.Trim();
                #region "称重"
                // An empty scan falls through to the final else and returns false without touching
                // any control or calling the server.
                if (!txtOrderNo.Text.Trim().Equals(""))
                {
                    // Quotes are rejected because the scan is later placed unescaped inside a
                    // DataTable.Select filter string on mytb1, where a quote would end the string
                    // literal.
                    if (txtOrderNo.Text.Trim().Contains("\'"))
                    {
                        MessageBox.Show("扫描单单号不能包含单引号", "提示");
                        return false;
                    }
                    WFPUSER_T0404ServerDAL bll = new WFPUSER_T0404ServerDAL();
                    // The shown code only reads a second table from this result, and treats it as
                    // a message that stops the scan; a null result or a single table lets weighing
                    // continue. Rows[0] is read without a row count check.
                    DataSet dsss = bll.OrderAndOrderNo(txtOrderNo.Text.Trim());//获取订单编号 对应一个快递单号
                    if (dsss != null && dsss.Tables.Count > 1)
                    {
                        LabMsg.Text = dsss.Tables[1].Rows[0][0].ToString();
                        MessageBox.Show(dsss.Tables[1].Rows[0][0].ToString(), "提示");
                        return false;
                    }
                    string strErrMsg = "";
                    LabMsg.Text = "";
                    string strSame = string.Empty;

                    // strSame carries the previous number into GetOrder only when the scan differs
                    // from orderNoSema. For example, previous "A1" and scan "B2" pass "A1" with
                    // isSelectSame, while a repeated "A1" passes "" and 0. This comparison uses
                    // the untrimmed text.
                    if (txtOrderNo.Text.Equals(orderNoSema))
                    {
                        strSame = "";
                    }
                    else
                    {
                        strSame = orderNoSema;
                    }
                    DataSet dsOrder = GetOrder(txtOrderNo.Text.Trim(), strSame, (strSame.Equals("") ? 0 : isSelectSame), ref strErrMsg);
                    // dtOrder holds the order table when the server returned at least two tables,
                    // and null otherwise. Later steps that index dtOrder run only after a table
                    // count check.
                    DataTable dtOrder = (dsOrder != null && dsOrder.Tables.Count > 1) ? dsOrder.Tables[1] : null;
                    if (dsOrder != null && dsOrder.Tables.Count > 1)
                    {
                        // In manual packer mode the scan is stored in lastScanCode before
                        // weighing, so the merge step below sees it as the same scan and adds the
                        // weight without asking. IsWeight is cleared here as well.
                        if (chbIsManual.Checked)
                        {
                            lastScanCode = txtOrderNo.Text;
                            txtPackagers.Focus();
                            txtPackagers.SelectAll();
                            IsWeight = false;
                        }
                        //判断该单号是否已经存在称重记录
                        if (dsOrder.Tables[1].Columns.Contains("提示"))//称重记录表中存在
                        {
                            if (dsOrder.Tables[1].Rows.Count > 0)
                            {
                                string IsHas = dsOrder.Tables[1].Rows[0]["提示"].ToString();//获取到提示信息
                                // Only notices containing "是否继续" can be overridden: Cancel aborts,
                                // and "继续" goes on. When three or more tables came back, the
                                // notice table is removed so the order table moves to index 1. For
                                // example [t0, notice, order] becomes [t0, order]. With only two
                                // tables the notice table stays as dtOrder.
                                if (IsHas.Contains("是否继续"))
                                {
                                    MsgOkCanelForm MsgBox123 = new MsgOkCanelForm();
                                    MsgBox123.StartPosition = FormStartPosition.CenterParent;
                                    MsgBox123.SureText = "继续";
                                    MsgBox123.CancelText = "否";
                                    MsgBox123.Message = dsOrder.Tables[1].Rows[0]["提示"].ToString();
                                    if (MsgBox123.ShowDialog() == DialogResult.Cancel) { return false; }

                                    //删除重复记录提示信息
                                    if (dsOrder.Tables.Count > 2)
                                    {
                                        dsOrder.Tables.RemoveAt(1);
                                        dtOrder = dsOrder.Tables[1];
                                    }

                                }
                                else
                                {
                                    // Any other notice is final: it is shown in a box and in
                                    // LabMsg, and the scan is refused.
                                    MessageBox.Show(IsHas, "提示");
                                    LabMsg.Text = "单号:" + txtOrderNo.Text.Trim() + ":" + IsHas;
                                    return false;
                                }
                            }
                        }
                        //存在一个快递单号对应多个订单编号,订单不为空时或匹配不取消或退款的
                        if (dsOrder.Tables[1].Rows.Count > 1)
                        {
                            MessageBox.Show("存在一个快递单号对应多个订单编号,请扫描订单编号进行称重", "提示");
                            LabMsg.Text = "单号:" + txtOrderNo.Text.Trim() + ":存在一个快递单号对应多个订单编号,请扫描订单编号进行称重";
                            return false;
                        }
                    }

                    // The packer comes from the combo box's SelectedValue, or "" when nothing is
                    // selected. In manual mode it comes from txtPackagers as it stands right now,
                    // unless labPackagersMsg shows "错误", which stops the scan.
                    string strPackagers = "";
                    if (!chbIsManual.Checked)
                        strPackagers = cobPackagers.SelectedValue == null ? "" : cobPackagers.SelectedValue.ToString();
                    else
                    {
                        if (labPackagersMsg.Text.Contains("错误"))
                        {
                            return false;
                        }
                        strPackagers = txtPackagers.Text.Trim();
                    }

                    double dsW = 0;
                    double dPiWeight = 0;
                    // LabMsg turns red with a start message. The serial polling loops below append
                    // one dot per read, so the dot count shows how many reads were tried.
                    LabMsg.ForeColor = System.Drawing.Color.Red;
                    LabMsg.Text = "单号:[" + strScanNum + "] 开始称重.";

                    // Focus goes to txtPiWeight so a batch weight can be entered or a USB scale
                    // reading can arrive there.
                    txtPiWeight.Focus();
                    txtPiWeight.SelectAll();
                    txtPiWeight.Focus();
                    txtPiWeight.SelectAll();
                    // Batch mode uses the typed weight as is. An empty entry is refused. More than
                    // six characters after Trim is refused as too large: "1234.5" passes,
                    // "12345.6" does not. Text that double.Parse rejects under the current culture
                    // lands in the catch.
                    if (chbIsBatchWeight.Checked)
                    {
                        try
                        {
                            if (txtPiWeight.Text == null || txtPiWeight.Text.Trim() == "")
                            {
                                MessageBox.Show("批量称重的重量不能为空！");
                                return false;
                            }
                            if (txtPiWeight.Text.Trim().Length > 6)
                            {
                                MessageBox.Show("批量称重的重量填写过大！");
                                return false;
                            }
                            dPiWeight = double.Parse(txtPiWeight.Text);
                        }
                        catch
                        {
                            MessageBox.Show("批量称重的重量填写错误！");
                            return false;
                        }
                    }
                    else
                    {
                        // When ComOpen is false no read happens, dPiWeight stays 0, and the scan
                        // is refused later by the minimum-weight or zero-weight check.
                        if (!isUsb)//电子称是串口称
                        {
                            // A cap of 50 reads keeps the polling loops from spinning forever when
                            // the scale never answers.
                            int iCount = 50;//设置循环控制变量
                            string results = "";
                            if (ComOpen)
                            {
                                // Quick mode stops at the first nonzero reading. An unparsable
                                // reply becomes 0 through TryParse, so it counts as a miss and the
                                // loop reads again.
                                if (ckbQuickWeight.Checked)
                                {
                                    //读取快速称重数据
                                    do
                                    {
                                        LabMsg.Text = LabMsg.Text + "."; LabMsg.Refresh();
                                        results = ReadWeight.ReadInfo();
                                        double.TryParse(results, out dsW);
                                        // With ckbG (grams) ticked the serial value is multiplied
                                        // by 1000, so a reply of 1.25 becomes 1250.
                                        if (ckbG.Checked)
                                            dsW = dsW * 1000;
                                        dPiWeight = dsW;
                                        iCount--;
                                        Application.DoEvents();
                                    } while (dPiWeight == 0 && iCount > 0);//取不到重量，自动循环取称重数据
                                }
                                else
                                {
                                    // Stable mode keeps the previous reading in dPiWeight and the
                                    // new one in dsW. It stops once the previous reading is
                                    // nonzero and the new one matches it or is 0. Reads of 0.8,
                                    // 1.2, 1.2 give 1.2 on the third pass. When the 50 reads run
                                    // out, the second-to-last reading is used.
                                    do
                                    {
                                        LabMsg.Text = LabMsg.Text + ".";
                                        LabMsg.Refresh();
                                        dPiWeight = dsW;
                                        results = ReadWeight.ReadInfo();
                                        double.TryParse(results, out dsW);
                                        if (ckbG.Checked)
                                            dsW = dsW * 1000;

                                        iCount--;
                                        // DoEvents lets the label repaint and the form handle
                                        // input during the polling, because the loop runs on the
                                        // UI thread.
                                        Application.DoEvents();
                                    } while (((dPiWeight != dsW && dsW != 0) || dPiWeight == 0) && iCount > 0);//取不到重量，自动循环取称重数据
                                }
                            }
                        }
                        else
                        {
                            // USB mode waits until txtPiWeight contains "g", which covers both "g"
                            // and "kg". isOK skips the focus check on the first pass. After that,
                            // if focus has left txtPiWeight, the fields are cleared and the scan
                            // is abandoned. The loop polls every 200 ms, with DoEvents letting the
                            // text arrive.
                            bool isOK = false;
                            while (txtPiWeight.Text.Contains("g") == false)
                            {
                                txtPiWeight.Enabled = true;
                                txtPiWeight.Focus();
                                Application.DoEvents();
                                if (isOK)
                                {
                                    if (!txtPiWeight.Focused)
                                    {
                                        LabMsg.Text = "";
                                        txtPiWeight.Text = "";
                                        txtOrderNo.Text = "";
                                        txtOrderNo.Focus();
                                        txtPiWeight.Enabled = false;
                                        return false;
                                    }
                                }
                                isOK = true;
                                Thread.Sleep(200);
                            };
                            if (txtPiWeight.Text.Contains("g"))
                            {
                                // A "kg" reading is refused when grams are selected. Otherwise
                                // "kg" is stripped, "+" becomes a space, and the value is trimmed
                                // and parsed. "+1.25kg" becomes 1.25. Unlike serial readings, USB
                                // values are not rescaled, so the selected unit must match the
                                // scale.
                                if (txtPiWeight.Text.Contains("kg"))
                                {
                                    if (ckbG.Checked)
                                    {
                                        LabMsg.Text = "";
                                        txtOrderNo.Focus();
                                        txtPiWeight.Text = "";
                                        txtPiWeight.Enabled = false;
                                        string strErr1 = "你选择的单位与电子秤的单位不符合，请重新称重";
                                        MessageBox.Show(strErr1);
                                        return false;
                                    }
                                    // The text box is cleared and disabled as soon as the reading
                                    // is taken, so the next scan starts with an empty weight
                                    // field.
                                    string strPiWeight1 = txtPiWeight.Text.Replace("kg", "");
                                    txtPiWeight.Text = "";
                                    txtPiWeight.Enabled = false;
                                    strPiWeight1 = strPiWeight1.Replace('+', ' ');
                                    strPiWeight1 = strPiWeight1.PadLeft(2);
                                    try
                                    {
                                        dPiWeight = double.Parse(strPiWeight1.Trim());
                                    }
                                    catch (Exception)
                                    {
                                        LabMsg.Text = "";
                                        string strErr2 = "称重错误，请重扫单号，重新称重";
                                        MessageBox.Show(strErr2);
                                        txtOrderNo.Focus();
                                        txtPiWeight.Text = "";
                                        txtPiWeight.Enabled = false;
                                        return false;
                                    }
                                }
                                else if (txtPiWeight.Text.Contains("g"))
                                {
                                    // A plain "g" reading is refused when kilograms are selected.
                                    // Otherwise only the last character is removed before parsing,
                                    // so "850g" becomes 850.
                                    if (ckbKg.Checked)
                                    {
                                        LabMsg.Text = "";
                                        string strErr2 = "你选择的单位与电子秤的单位不符合，请重新称重";
                                        MessageBox.Show(strErr2);
                                        txtOrderNo.Focus();
                                        txtPiWeight.Text = "";
                                        txtPiWeight.Enabled = false;
                                        return false;
                                    }
                                    string strPiWeight = txtPiWeight.Text.Substring(0, txtPiWeight.Text.Length - 1);

                                    try
                                    {
                                        dPiWeight = double.Parse(strPiWeight.Trim());
                                    }
                                    catch
                                    {
                                        string strErr2 = "类型转换失败";
                                        MessageBox.Show(strErr2);
                                        txtOrderNo.Focus();
                                        LabMsg.Text = "";

                                        txtPiWeight.Text = "";
                                        txtPiWeight.Enabled = false;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    // Focus returns to txtOrderNo with its text selected, so the next scan
                    // replaces the current one.
                    txtOrderNo.Focus();
                    txtOrderNo.SelectAll();
                    //以下为称重判断合并标记
                    if (chbHebing.Checked)//如果是合并标记
                    {
                        if (string.IsNullOrEmpty(lastScanCode))
                        {
                            hebingWeight += dPiWeight;
                            dPiWeight = hebingWeight;
                        }
                        else
                        {
                            if (lastScanCode.Equals(txtOrderNo.Text))
                            {
                                hebingWeight += dPiWeight;
                                dPiWeight = hebingWeight;

                            }
                            else
                            {
                                if (MessageBox.Show("合并时与上次扫描单单号【" + lastScanCode + "】不一致,是否合并?", "提示",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    hebingWeight += dPiWeight;
                                    dPiWeight = hebingWeight;
                                }
                                else
                                {
                                    hebingWeight = 0;
                                }
                            }
                        }
                    }
                    else//不是合并标记
                    {
                        hebingWeight = 0;
                    }
                    double dErrorWeight = 0;
                    double dErrorWeight2 = 0;
                    double ChkOrderWeightLimit = 0;

                    string UnitPerson = "";
                    // The tolerance and minimum settings are divided by 1000 for kilogram mode,
                    // and the minimum message labels MinWeight in g. The upper tolerance comes
                    // from ErrorWeight2 and the lower from ErrorWeight. For example, MinWeight 50
                    // gives a limit of 0.05 kg.
                    if (ckbKg.Checked)// 根据单位进行转换
                    {
                        dErrorWeight = ErrorWeight2 / 1000;
                        dErrorWeight2 = ErrorWeight / 1000;
                        ChkOrderWeightLimit = MinWeight / 1000;
                        UnitPerson = "Kg";
                    }
                    else
                    {
                        dErrorWeight = ErrorWeight2; dErrorWeight2 = ErrorWeight;
                        ChkOrderWeightLimit = MinWeight;
                        UnitPerson = "g";
                    }
                    // A MinWeight of 0 turns this check off. In kilogram mode with MinWeight 50, a
                    // reading of 0.03 is below 0.05 and is refused. The error sound plays on a
                    // background thread so the UI is not held up.
                    if (MinWeight != 0 && dPiWeight < ChkOrderWeightLimit)
                    {
                        Thread PlayErrSound = new Thread(new ThreadStart(ErrorPlay));
                        PlayErrSound.IsBackground = true;
                        PlayErrSound.Start();
                        Invoke(new UpdateLabEventHandle(SetLableRedInfo), new object[] { LabMsg, 0, "单号:[" + strScanNum + "] 称重异常!获得重量[" + dPiWeight.ToString() + UnitPerson + "]低于最小重量[" + MinWeight.ToString() + "g]!" });
                        return false;
                    }
                    // This runs after the minimum check, so when MinWeight is set a zero reading
                    // gets the minimum-weight message instead of this one.
                    if (dPiWeight == 0)
                    {
                        Thread PlayErrSound = new Thread(new ThreadStart(ErrorPlay));
                        PlayErrSound.IsBackground = true;
                        PlayErrSound.Start();
                        LabMsg.Text = "单号:[" + strScanNum + "]获取重量为0，请检查称与电脑的连接!";
                        return false;
                    }

                    //批量扫描时判断是否同产品
                    if (dsOrder != null && dsOrder.Tables.Count == 3)
                    {
                        DataTable dt = dsOrder.Tables[2];
                        string isSameProduct = dt.Rows[0][0].ToString();
                        if (isSameProduct.Trim().Equals("不相同"))
                        {
                            LabMsg.ForeColor = System.Drawing.Color.Red;
                            LabMsg.Text = "单号：" + txtOrderNo.Text + "订单内的产品不相同批量称重失败，重量：" + (this.ckbG.Checked ? (dPiWeight / 1000).ToString("0.000") : dPiWeight.ToString("0.000")) + "Kg!";
                            WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);
                            AddErr(LabMsg.Text, dtOrder.Rows[0]["订单编号"].ToString() );
                            // When isTianKuang is set, the failure text also goes to setLabMsgtext
                            // with status 0. Throughout this method failures pass 0 and successes
                            // pass 1.
                            if (isTianKuang)
                            {
                                Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 0, "单号:" + txtOrderNo.Text + " 订单内的产品不相同批量称重失败,重量：" + dPiWeight.ToString("0.000") + "Kg!" });
                            }
                            return false;
                        }
                    }

                    //判断是否同步称重
                    if (this.chbIsSyncWeight.Checked)
                    {
                        labError.Text = "";
                        // In synchronous mode any error text left by GetOrder stops the scan. That
                        // means strErrMsg is empty again before SetOrderWeight fills it below.
                        if (strErrMsg != null && !strErrMsg.Equals(""))
                        {
                            IOctrl.MsgShow("同步称重 获取订单信息错误：" + strErrMsg);
                            return false;
                        }
                        if (dsOrder != null && dsOrder.Tables.Count > 1)
                        {
                            dtOrder = dsOrder.Tables[1];
                            // Rows[0][0] is an object, so Equals("1") is true only when the cell
                            // holds the string "1"; a numeric 1 would not match. That cell marks
                            // an order not yet inspected, which is refused.
                            if (dtOrder.Rows.Count > 0 && dtOrder.Rows[0][0].Equals("1"))
                            {
                                LabMsg.ForeColor = System.Drawing.Color.Red;
                                LabMsg.Text = "单号：" + txtOrderNo.Text + " 未验货不能进行称重，重量：" + (ckbG.Checked ? (dPiWeight / 1000).ToString("0.000") : dPiWeight.ToString("0.000")) + "Kg!";
                                WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);
                                AddErr(LabMsg.Text, dtOrder.Rows[0]["订单编号"].ToString());
                                if (isTianKuang)
                                {
                                    Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 0, "单号:" + txtOrderNo.Text.Trim() + " 未验货不能进行称重,重量：" + dPiWeight.ToString("0.000") + "Kg!" });//发送数据
                                }
                                return false;
                            }
                            // An empty order table skips to the failure branch at the end, which
                            // reports the order as possibly cancelled or refunded.
                            if (dtOrder != null && dtOrder.Rows.Count > 0)
                            {
                                LabMsg.ForeColor = System.Drawing.Color.Green;
                                Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 1, "单号:" + txtOrderNo.Text + " 获取成功，重量：" + (ckbG.Checked ? (dPiWeight / 1000).ToString("0.000") : dPiWeight.ToString("0.000")) + "Kg!" });

                                // The warehouse is kept for WorkPackagingInfo after a successful
                                // save.
                                string sSaveHouse = dtOrder.Rows[0]["所属仓库"].ToString();
                                //判断称重误差范围
                                string sWeight = dtOrder.Rows[0]["订单净重"].ToString();
                                double dk = 0;
                                // The expected weight dk is the order's net weight. In
                                // material-warehouse mode with a barcode, the packaging's own
                                // weight is added, plus packgeWeight when the same order is
                                // scanned again with multi-packaging. A barcode missing from
                                // AllPackagingInfoDt ends the scan silently. A blank net weight
                                // leaves dk at 0 with no packaging added.
                                if (!sWeight.Trim().Equals(""))
                                {
                                    dk = double.Parse(sWeight);
                                    if (!(strBarcode.Equals("") || !materialWarehouse))
                                    {
                                        // Doubling single quotes keeps the barcode inside the
                                        // Select filter's string literal.
                                        DataRow[] drBarcode = AllPackagingInfoDt.Select("包材条形码='" + strBarcode.Replace("'", "''") + "'");
                                        if (drBarcode.Length > 0)
                                        {
                                            dk = dk + double.Parse(drBarcode[0]["重量"].ToString());
                                            if (lastOrder.Equals(txtOrderNo.Text.Trim()) && isManyPackaging)
                                            {
                                                dk = dk + packgeWeight;
                                            }
                                        }
                                        else return false;
                                    }
                                }
                                // The net weight is scaled by 1000 in gram mode, so it is in the
                                // same unit as the reading. For example, 1.280 becomes 1280.
                                if (ckbG.Checked)
                                {
                                    dk = dk * 1000;//字段g为单位的数据
                                }

                                // Only a positive or zero difference gets an explicit "+"; a
                                // negative one already prints its "-" when formatted.
                                string diffSign = "+";
                                if (dPiWeight - dk < 0)
                                {
                                    diffSign = "";
                                }
                                if (!ckbIgnore.Checked)//没有选择忽略误差
                                {
                                    // Without a fixed tolerance, both limits become dPercent
                                    // percent of dk. With dk 1.280 and dPercent 5, both limits are
                                    // 0.064. A reading of 1.360 is +0.080 and is refused as over;
                                    // 1.250 is -0.030 and passes. The comparison is strict, so a
                                    // difference equal to the limit passes.
                                    if (!isFixed)//非恒定误差
                                    {
                                        if (ckbKg.Checked)//当前单位为Kg按照 订单净重，和误差重量设置进行比较/Kg
                                        {

                                            dErrorWeight = dk * dPercent / 100;
                                            dErrorWeight2 = dk * dPercent / 100;
                                        }
                                        else
                                        {
                                            dErrorWeight = dk * dPercent / 100;
                                            dErrorWeight2 = dk * dPercent / 100;
                                        }
                                    }
                                    if (dPiWeight - dk > 0 && Math.Abs(dPiWeight - dk) > dErrorWeight)
                                    {
                                        LabMsg.ForeColor = System.Drawing.Color.Red;
                                        LabMsg.Text = "单号:" + txtOrderNo.Text + " 称重误差异常! 毛重:" + dPiWeight.ToString("0.000") + UnitPerson + "净重:" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign
                                           + (dPiWeight - dk).ToString("0.000")
                                           + " 误差上限值：" + dErrorWeight.ToString("0.000") + UnitPerson;
                                        WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);
                                        AddErr(LabMsg.Text, dtOrder.Rows[0]["订单编号"].ToString());
                                        if (isTianKuang)
                                        {
                                            Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 0, "单号:" + txtOrderNo.Text + " 称重误差异常! 毛重:" + dPiWeight.ToString("0.000") + UnitPerson + "净重:" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign + (dPiWeight - dk).ToString("0.000")
                                           + " 误差上限值：" + dErrorWeight.ToString("0.000") + UnitPerson });

                                        }
                                        return false;
                                    }
                                    if (dPiWeight - dk < 0 && Math.Abs(dPiWeight - dk) > dErrorWeight2)
                                    {
                                        LabMsg.ForeColor = System.Drawing.Color.Red;
                                        LabMsg.Text = "单号:" + txtOrderNo.Text + " 称重误差异常! 毛重:" + dPiWeight.ToString("0.000") + UnitPerson + "净重:" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign
                                           + (dPiWeight - dk).ToString("0.000")
                                           + UnitPerson + " 误差下限：" + dErrorWeight2.ToString("0.000") + UnitPerson;
                                        WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);
                                        AddErr(LabMsg.Text, dtOrder.Rows[0]["订单编号"].ToString());
                                        if (isTianKuang)
                                        {
                                            Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 0, "单号:" + txtOrderNo.Text + " 称重误差异常! 毛重:" + dPiWeight.ToString("0.000") + UnitPerson + "净重:" + dk.ToString("0.000") + UnitPerson + ";误差：" + diffSign
                                           + (dPiWeight - dk).ToString("0.000") + " 误差下限：" + dErrorWeight2.ToString("0.000") + UnitPerson });//发送数据

                                        }
                                        return false;
                                    }
                                }
                                else
                                {
                                    // With ckbIgnore ticked no limit is checked; the current
                                    // message is still logged through AddErr with a note that
                                    // ignoring was on.
                                    AddErr(LabMsg.Text + "!开启[忽略误差重量]", dtOrder.Rows[0]["订单编号"].ToString());
                                }
                                string strMsg = "";
                                double dFloat = 0;
                                DataSet dsWeightOrder = null;
                                // The weight is always sent in kg, so 1250 g is sent as "1.25".
                                // Packaging details and the chPackaging flag ("1"/"0") are sent
                                // only in material-warehouse mode; otherwise those arguments are
                                // empty strings.
                                if (materialWarehouse)
                                {
                                    dsWeightOrder = SetOrderWeight(txtOrderNo.Text.Trim(), ckbG.Checked ? (dPiWeight / 1000).ToString() : dPiWeight.ToString(), UserName, strPackagers, strBarcode, strProductID, strProductName, strPurchasePrice, strSalesPrice, chPackaging.Checked ? "1" : "0", ref strErrMsg);
                                }
                                else
                                {
                                    dsWeightOrder = SetOrderWeight(txtOrderNo.Text.Trim(), ckbG.Checked ? (dPiWeight / 1000).ToString() : dPiWeight.ToString(), UserName, strPackagers, "", "", "", "", "", "", ref strErrMsg);
                                }
                                if (strErrMsg != null && !strErrMsg.Equals(""))
                                {
                                    IOctrl.MsgShow("同步称重 更新订单信息错误：" + strErrMsg);
                                    AddErr(strErrMsg, dtOrder.Rows[0]["订单编号"].ToString());
                                    return false;
                                }
                                // The second table's first cell is the server's message. A
                                // nonblank first cell in the third table is parsed into dFloat,
                                // which selects between the two success branches below.
                                if (dsWeightOrder != null && dsWeightOrder.Tables.Count > 1)
                                {
                                    if (dsWeightOrder.Tables[1] != null && dsWeightOrder.Tables[1].Rows.Count > 0)
                                    {
                                        strMsg = dsWeightOrder.Tables[1].Rows[0][0].ToString();
                                    }
                                    if (dsWeightOrder.Tables.Count > 2 && dsWeightOrder.Tables[2].Rows.Count > 0 && !dsWeightOrder.Tables[2].Rows[0][0].ToString().Trim().Equals(""))
                                    {
                                        dFloat = double.Parse(dsWeightOrder.Tables[2].Rows[0][0].ToString());
                                    }

                                }
                                else
                                {
                                    strMsg = "";
                                }
                                // An empty server message is treated as a failed update even when
                                // strErrMsg is empty. A non-empty message becomes the success
                                // text.
                                if (strMsg.Trim().Equals(""))//没有错误信息时
                                {
                                    LabMsg.ForeColor = System.Drawing.Color.Red;
                                    LabMsg.Text = "单号:" + txtOrderNo.Text + " 更新失败,重量：" + dPiWeight.ToString("0.000") + UnitPerson + "!";
                                    WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);

                                    if (isTianKuang)
                                    {
                                        Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 0, "单号:" + txtOrderNo.Text + " 更新失败,重量：" + dPiWeight.ToString("0.000") + UnitPerson + "!" });//发送数据
                                    }
                                    AddErr("称重异常：" + strErrMsg, dtOrder.Rows[0]["订单编号"].ToString());
                                    IOctrl.MsgShow("称重异常：" + strErrMsg);
                                    return false;
                                }
                                else
                                {
                                    LabMsg.ForeColor = System.Drawing.Color.Green;
                                    if (dFloat != 0)
                                    {
                                        if (materialWarehouse)
                                        {
                                            // "已称重" in the server message means the order was
                                            // already weighed. In that case packaging is recorded
                                            // through WorkPackagingInfo only when isManyPackaging
                                            // is set; otherwise it is recorded every time.
                                            Regex rg = new Regex("已称重", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                            if (!rg.IsMatch(strMsg))
                                            {
                                                WorkPackagingInfo(sSaveHouse, strProductID);
                                            }
                                            else
                                            {
                                                if (isManyPackaging)
                                                {
                                                    WorkPackagingInfo(sSaveHouse, strProductID);
                                                }
                                            }
                                        }
                                        // A nonzero 订单毛重 from the earlier order fetch means a
                                        // previous weight existed. Outside material-warehouse mode
                                        // this shows a red repeat-weigh notice; otherwise the
                                        // server message is shown in green.
                                        if (!(Convert.ToDouble(dtOrder.Rows[0]["订单毛重"].ToString()) == 0 || materialWarehouse))
                                        {

                                            LabMsg.ForeColor = System.Drawing.Color.Red;
                                            Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 1, "订单：" + txtOrderNo.Text.Trim() + "称重重复!毛重：" + dPiWeight.ToString("0.000") + UnitPerson + "!净重：" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign + (dPiWeight - dk).ToString("0.000") + UnitPerson + "更新成功！" });

                                        }
                                        else
                                        {
                                            LabMsg.ForeColor = System.Drawing.Color.Green;
                                            Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 1, strMsg + "毛重：" + dPiWeight.ToString("0.000") + UnitPerson + "!净重：" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign + (dPiWeight - dk).ToString("0.000") + UnitPerson });

                                        }
                                    }
                                    else
                                    {
                                        if (materialWarehouse)
                                        {
                                            Regex rg = new Regex("已称重", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                            if (!rg.IsMatch(strMsg))
                                            {
                                                //记录包材出库信息给包材卡片工作人员
                                                WorkPackagingInfo(sSaveHouse, strProductID);
                                            }
                                            else
                                            {
                                                if (isManyPackaging)
                                                {
                                                    //记录包材出库信息给包材卡片工作人员
                                                    WorkPackagingInfo(sSaveHouse, strProductID);
                                                }
                                            }
                                        }
                                        if (!(Convert.ToDouble(dtOrder.Rows[0]["订单毛重"].ToString()) == 0 || materialWarehouse))
                                        {

                                            LabMsg.ForeColor = System.Drawing.Color.Red;
                                            Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 1, "订单：" + txtOrderNo.Text.Trim() + "称重重复！毛重：" + dPiWeight.ToString("0.000") + UnitPerson + "!净重：" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign + (dPiWeight - dk).ToString("0.000") + UnitPerson + ",更新成功！" });
                                        }
                                        else
                                        {
                                            LabMsg.ForeColor = System.Drawing.Color.Green;
                                            Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 1, strMsg + "毛重：" + dPiWeight.ToString("0.000") + UnitPerson + "!净重：" + dk.ToString("0.000") + UnitPerson + "!误差：" + diffSign + (dPiWeight - dk).ToString("0.000") + UnitPerson });

                                        }
                                        // Only this branch, where dFloat is 0, maintains
                                        // packgeWeight. The total resets when the order changes
                                        // and then adds this barcode's packaging weight when
                                        // multi-packaging applies. For example, order X with a
                                        // 0.05 box stores 0.05; the next X scan adds 0.05 into dk
                                        // and then stores 0.05 plus its own box.
                                        if (!lastOrder.Equals(txtOrderNo.Text.Trim())) packgeWeight = 0;
                                        lastOrder = txtOrderNo.Text.ToString().Trim();
                                        if (!strBarcode.Equals("") && materialWarehouse && isManyPackaging && lastOrder.Equals(txtOrderNo.Text.Trim()))
                                        {
                                            DataRow[] drBarcode = AllPackagingInfoDt.Select("包材条形码='" + strBarcode.Replace("'", "''") + "'");
                                            if (drBarcode.Length > 0)
                                            {
                                                packgeWeight = packgeWeight + double.Parse(drBarcode[0]["重量"].ToString());
                                            }
                                        }
                                        else packgeWeight = 0;
                                    }
                                    // With chbIsOrderSame ticked the saved number becomes
                                    // orderNoSema, which changes what the next scan passes to
                                    // GetOrder.
                                    if (chbIsOrderSame.Checked)
                                    {
                                        orderNoSema = txtOrderNo.Text.Trim();
                                    }
                                    // BGSetOrderWeight("right") runs only after a confirmed save,
                                    // just before returning true.
                                    BGSetOrderWeight("right");
                                    return true;
                                }
                            }
                            else
                            {
                                LabMsg.ForeColor = System.Drawing.Color.Red;
                                LabMsg.Text = "单号:" + txtOrderNo.Text + " 获取失败,有可能是已取消或退款的订单！";
                                WFPPublic.Audio.PlaySysSound(ErrorVoiceflag);

                                if (isTianKuang)
                                {
                                    Invoke(new UpdateLabEventHandle(setLabMsgtext), new object[] { LabMsg, 0, "单号:" + txtOrderNo.Text + " 获取失败,有可能是已取消或退款的订单！" });
                                }
                                return false;
                            }
                        }
                    }

                    //判断扫描的订单是否已经称重过
                    try
                    {
                        // The asynchronous path is reached when chbIsSyncWeight is unticked. It
                        // always records the scan in orderNoSema, even though the weight is only
                        // queued locally.
                        orderNoSema = txtOrderNo.Text.Trim();
                        DataRow[] drs = WeightSystem.mytb1.Select("扫描单单号='" + strScanNum + "'");
                        // An existing mytb1 row for this scan is overwritten in place unless
                        // chPackaging is ticked. In that case a new row is added, so several
                        // packaging rows can exist for one scan.
                        if (drs.Length >= 1 && !this.chPackaging.Checked)
                        {
                            DataRow row;
                            row = drs[0];

                            row["标记"] = "未获取未更新已称重";
                            // Queued weights are stored as kg strings with three decimals whatever
                            // the selected unit, so a 1250 g reading is stored as "1.250". The net
                            // weight is set to 0 until the server fills it.
                            row["订单毛重"] = ckbG.Checked ? (dPiWeight / 1000).ToString("0.000") : dPiWeight.ToString("0.000");
                            row["称重时间"] = DateTime.Now.ToString() + " ";
                            row["称重状态"] = "已称重未获取";
                            row["打包员"] = strPackagers;
                            row["称重员"] = UserName;
                            row["订单净重"] = 0;
                            LabMsg.Text = "";


                        }
                        else
                        {
                            DataRow row;
                            // New rows get blank order fields and the packaging details, and are
                            // added through OperaDataTable with mode 0. The 标记 and 称重状态 values
                            // mark the row as weighed but not yet fetched or updated.
                            row = WeightSystem.mytb1.NewRow();
                            row["扫描单单号"] = strScanNum;
                            row["订单编号"] = "";
                            row["快递单号"] = "";
                            row["订单毛重"] = this.ckbG.Checked ? (dPiWeight / 1000).ToString("0.000") : dPiWeight.ToString("0.000");
                            row["称重时间"] = DateTime.Now.ToString() + " ";
                            row["称重状态"] = "已称重未获取";
                            row["打包员"] = strPackagers;
                            row["称重员"] = UserName;
                            row["订单净重"] = 0;
                            row["订单状态"] = "";
                            row["买家ID"] = "";
                            row["收货人"] = "";
                            row["所属仓库"] = "";
                            row["快递公司"] = "";
                            row["应收快递费"] = "";
                            row["实付快递费"] = "";
                            row["标记"] = "未获取未更新已称重";
                            row["包材条形码"] = strBarcode;
                            row["包材明细编号"] = strProductID;
                            row["包材名称"] = strProductName;
                            row["包材进货价"] = strPurchasePrice;
                            row["包材销售价"] = strSalesPrice;
                            row["是否多包材"] = chPackaging.Checked ? "是" : "否";
                            OperaDataTable(0, row);
                        }
                        LabMsg.ForeColor = System.Drawing.Color.Green;
                        string units = "Kg";
                        if (ckbG.Checked)
                        {
                            units = "g";
                        }
                        // The message shows the weight in the selected unit and says it is waiting
                        // in the list for a later update.
                        LabMsg.Text = "单号:[" + strScanNum + "],[异步称重] 已添加称重信息到列表待更新,毛重:" + dPiWeight.ToString("0.000") + units;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Any exception while editing or adding the queued row is shown to the
                        // operator, and the scan counts as not weighed.
                        MessageBox.Show("添加称重信息到列表失败！" + ex.Message);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                #endregion
            }
        }
    }
}
