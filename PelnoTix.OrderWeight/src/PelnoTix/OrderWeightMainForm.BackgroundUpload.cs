/*
 * Weighed rows in the shared table WeightSystem.mytb1 are matched to their orders, checked against
 * a weight tolerance and uploaded, and the form's labels, grid and unit settings are kept in step.
 * DoBackWork loops forever with a 500 ms pause. On each pass it hands rows whose 标记 is 已更新成功,
 * together with any rows sharing their 快递单号, to OperaDataTable. For each row marked 未获取未更新已称重 it
 * calls GetOrder, fills the row from the order record, compares 订单毛重 with 订单净重 and, when the check
 * allows, calls SetOrderWeight. Each outcome is written back into the row's 标记 and 称重状态 columns,
 * which are what the next pass selects on; failures start ErrorPlay on a background thread and log
 * through AddErr, while the Invoke helpers and checkbox handlers below keep the UI and the kg/g
 * choice in step.
 */
namespace PelnoTix
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Drawing;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using TALVENO.Helper;
    using PelnoTix.Server.BLL;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using WFPCSBase;
    using WFPPublic;

    public partial class OrderWeightMainForm : Form
    {
        /// <summary>
        /// Never returns. Every control and grid change made from here goes through base.Invoke,
        /// which blocks until the form's thread has run it. The whole pass sits in one try with an
        /// empty catch, so an exception abandons the rest of that pass's rows and also skips the
        /// 500 ms sleep, starting the next pass at once.
        /// </summary>
        private void DoBackWork()
        {
            // Both values outlive single rows and passes. OrderCodeIsd holds the 订单编号 of the last
            // row uploaded successfully, and allPackWeight holds the packaging weight added up
            // over consecutive successful rows of that order; the net-weight step adds it to later
            // rows of the same order.
            double allPackWeight = 0.0;
            string OrderCodeIsd = "";
            while (true)
            {
                try
                {
                    // While chbIsSyncWeight is ticked, the pass skips all table work and only
                    // sleeps; the Checked state is read directly from this thread.
                    if (!this.chbIsSyncWeight.Checked)
                    {
                        DataRow[] successRow = null;
                        DataRow[] unSucc = null;
                        // For a missing or empty table both arrays stay null, which skips the
                        // success and upload blocks below.
                        if ((WeightSystem.mytb1 != null) && (WeightSystem.mytb1.Rows.Count > 0))
                        {
                            // Both Select calls are snapshots taken once per pass, so a row that
                            // this pass marks 已更新成功 is only handed to OperaDataTable on the next
                            // pass, and rows marked 更新失败 are picked up by neither filter.
                            unSucc = WeightSystem.mytb1.Select("标记='未获取未更新已称重'");
                            successRow = WeightSystem.mytb1.Select("标记='已更新成功'");
                        }
                        if ((successRow != null) && (successRow.Length > 0))
                        {
                            // Each successful row's 快递单号 is looked up again so that every row
                            // carrying the same number, whatever its own 标记, is handed over with
                            // it; a number found only once hands over just the row itself.
                            foreach (DataRow dr in successRow)
                            {
                                string expcode = "";
                                expcode = dr["快递单号"].ToString();
                                DataRow[] sameexp = null;
                                sameexp = WeightSystem.mytb1.Select("快递单号='" + expcode + "'");
                                if ((sameexp != null) && (sameexp.Length > 1))
                                {
                                    foreach (DataRow _dr in sameexp)
                                    {
                                        // Operation code 1 goes to OperaDataTable on the form's
                                        // thread, and this loop waits until that call returns.
                                        base.Invoke(new DelDataTablerow(this.OperaDataTable), new object[] { 1, _dr });
                                    }
                                }
                                else
                                {
                                    base.Invoke(new DelDataTablerow(this.OperaDataTable), new object[] { 1, dr });
                                }
                            }
                        }
                        // isClearRow is a one-shot request: the filter 1=1 matches every row, all
                        // of them are handed over with code 1, and the flag is reset so this
                        // happens on one pass only.
                        if (this.isClearRow)
                        {
                            foreach (DataRow item in WeightSystem.mytb1.Select("1=1"))
                            {
                                base.Invoke(new DelDataTablerow(this.OperaDataTable), new object[] { 1, item });
                            }
                            this.isClearRow = false;
                        }
                        if ((unSucc != null) && (unSucc.Length > 0))
                        {
                            string scanOrder = "";
                            // errors is shared by every row of the batch and passed by ref to
                            // GetOrder and SetOrderWeight; nothing in this loop clears it.
                            string errors = "";
                            foreach (DataRow NotGetCompleteDr in unSucc)
                            {
                                string hasPack;
                                scanOrder = "";
                                // The row's 扫描单单号 is the key for the order lookup and the upload,
                                // and it appears in every message about this row.
                                scanOrder = NotGetCompleteDr["扫描单单号"].ToString();
                                hasPack = "";
                                DataTable dt = null;
                                // As used below, table 1 of the result is either an order record
                                // or a one-row prompt with a 提示 column. When exactly three tables
                                // remain, the first cell of table 2 holds the batch comparison
                                // value tested against 相同 and 不相同.
                                DataSet allDs = this.GetOrder(scanOrder, this.UpOrderNo, this.isSelectSame, ref errors);
                                // A lookup error plays the error sound and shows a message box,
                                // but processing of allDs still continues below.
                                if (!errors.Equals(""))
                                {
                                    new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                    IOctrl.MsgShow("获取订单信息错误：" + errors);
                                }
                                // A null result or fewer than two tables means no order data, and
                                // the row fails in the else branch at the end.
                                if ((allDs != null) && (allDs.Tables.Count > 1))
                                {
                                    dt = allDs.Tables[1];
                                    // When table 1 is only a prompt whose 提示 contains 是否继续 and a
                                    // table follows it, it is removed and the next table moves into
                                    // slot 1 (as the scan on the main form does). The loop runs
                                    // once per original table count, so consecutive prompt tables
                                    // are stripped one after another.
                                    for (int i = 0; i < allDs.Tables.Count; i++)
                                    {
                                        if ((dt != null) && (dt.Rows.Count > 0))
                                        {
                                            string del = "";
                                            if (dt.Columns.Contains("提示"))
                                            {
                                                del = allDs.Tables[1].Rows[0]["提示"].ToString();
                                                if (del.Contains("是否继续") && allDs.Tables.Count > 2)
                                                {
                                                    allDs.Tables.RemoveAt(1);
                                                    dt = allDs.Tables[1];
                                                }
                                            }
                                        }
                                    }
                                    // hasPack is read only when exactly three tables remain after
                                    // the prompt stripping. Otherwise it stays empty, and neither
                                    // batch check further down can match.
                                    if ((allDs.Tables.Count == 3) && (allDs.Tables[2].Rows.Count >= 1))
                                    {
                                        hasPack = allDs.Tables[2].Rows[0][0].ToString();
                                    }
                                    if ((dt != null) && (dt.Rows.Count > 0))
                                    {
                                        try
                                        {
                                            // A prompt table marks the row 更新失败, but the
                                            // column-count test that follows is separate. A table
                                            // that has 提示 and more than three columns goes on to
                                            // overwrite 称重状态 with 已获取待更新 and continues to the
                                            // weight check.
                                            if (dt.Columns.Contains("提示"))
                                            {
                                                new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                object[] objArray1 = new object[] { this.LabMsg, 0, "单号:[ " + scanOrder + " ] " + dt.Rows[0]["提示"].ToString() };
                                                base.Invoke(new UpdateLabEventHandle(this.SetLableRedInfo), objArray1);
                                                if (this.isTianKuang)
                                                {
                                                    object[] objArray2 = new object[] { this.LabMsg, 0, "单号:" + scanOrder + "  " + dt.Rows[0]["提示"].ToString() };
                                                    base.Invoke(new UpdateLabEventHandle(this.setLabMsgtext), objArray2);
                                                }
                                                NotGetCompleteDr["称重状态"] = dt.Rows[0]["提示"].ToString();
                                                NotGetCompleteDr["标记"] = "更新失败";
                                                // Reading a column the table lacks throws
                                                // ArgumentException. That lands in the catch below
                                                // and marks the row 订单状态异常！, and the same holds for
                                                // every column read further on.
                                                NotGetCompleteDr["称重时间"] = dt.Rows[0]["称重时间"].ToString();
                                                if (dt.Columns.Contains("订单编号"))
                                                {
                                                    this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                                }
                                            }
                                            // More than three columns is the test for a full order
                                            // record as opposed to a short prompt; every column
                                            // read in this block must be present in it.
                                            if (dt.Columns.Count > 3)
                                            {
                                                // DataRow returns DBNull.Value, not null, for an
                                                // empty cell, and DBNull converts to an empty
                                                // string. Each of these ternaries therefore yields
                                                // the cell's text, and an empty cell becomes "".
                                                string wh = (dt.Rows[0]["所属仓库"] == null) ? "" : dt.Rows[0]["所属仓库"].ToString();
                                                NotGetCompleteDr["称重状态"] = "已获取待更新";
                                                NotGetCompleteDr["订单编号"] = (dt.Rows[0]["订单编号"] == null) ? "" : dt.Rows[0]["订单编号"].ToString();
                                                NotGetCompleteDr["订单状态"] = (dt.Rows[0]["状态"] == null) ? "" : dt.Rows[0]["状态"].ToString();
                                                NotGetCompleteDr["快递单号"] = (dt.Rows[0]["快递单号"] == null) ? "" : dt.Rows[0]["快递单号"].ToString();
                                                NotGetCompleteDr["快递公司"] = (dt.Rows[0]["快递公司"] == null) ? "" : dt.Rows[0]["快递公司"].ToString();
                                                NotGetCompleteDr["应收快递费"] = (dt.Rows[0]["应收快递费"] == null) ? "" : dt.Rows[0]["应收快递费"].ToString();
                                                NotGetCompleteDr["实付快递费"] = (dt.Rows[0]["实付快递费"] == null) ? "" : dt.Rows[0]["实付快递费"].ToString();
                                                NotGetCompleteDr["买家ID"] = (dt.Rows[0]["买家ID"] == null) ? "" : dt.Rows[0]["买家ID"].ToString();
                                                NotGetCompleteDr["收货人"] = (dt.Rows[0]["收货人"] == null) ? "" : dt.Rows[0]["收货人"].ToString();
                                                if (dt.Rows[0]["订单净重"] != null)
                                                {
                                                    NotGetCompleteDr["订单净重"] = dt.Rows[0]["订单净重"].ToString();
                                                    // A non-blank 包材条形码 adds that packaging's 重量 from
                                                    // AllPackagingInfoDt to the net weight. For example,
                                                    // 订单净重 1.2 with packaging 重量 0.15 gives 1.35; with
                                                    // no matching packaging row the value is unchanged.
                                                    if (!NotGetCompleteDr["包材条形码"].ToString().Trim().Equals(""))
                                                    {
                                                        DataRow[] rows = this.AllPackagingInfoDt.Select("包材条形码='" + NotGetCompleteDr["包材条形码"].ToString().Trim() + "'");
                                                        if (rows.Length > 0)
                                                        {
                                                            NotGetCompleteDr["订单净重"] = (double.Parse(NotGetCompleteDr["订单净重"].ToString().Trim()) + double.Parse(rows[0]["重量"].ToString())).ToString();
                                                        }
                                                    }
                                                    // This applies when the last successful upload was
                                                    // the same order, this row has 是否多包材 = 1 and
                                                    // materialWarehouse is on. The packaging weight
                                                    // already accumulated is then added as well: with
                                                    // allPackWeight 0.2, the 1.35 above becomes 1.55.
                                                    if (OrderCodeIsd.Equals(NotGetCompleteDr["订单编号"].ToString().Trim()) && ((NotGetCompleteDr["是否多包材"].ToString() == "1") && this.materialWarehouse))
                                                    {
                                                        NotGetCompleteDr["订单净重"] = (allPackWeight + double.Parse(NotGetCompleteDr["订单净重"].ToString().Trim())).ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    NotGetCompleteDr["订单净重"] = "";
                                                }
                                                NotGetCompleteDr["所属仓库"] = wh;
                                                NotGetCompleteDr["称重时间"] = dt.Rows[0]["称重时间"].ToString();
                                                double puremual = 0.0;
                                                double gross = 0.0;
                                                try
                                                {
                                                    // The code treats stored weights as kilograms. When
                                                    // ckbG is ticked, gross is scaled to grams here and
                                                    // puremual further down, so both sides of the
                                                    // comparison share a unit. A parse failure is
                                                    // swallowed, which leaves the affected value at 0
                                                    // and lets the row continue.
                                                    if (NotGetCompleteDr["订单净重"].ToString().Trim().Equals(""))
                                                    {
                                                        puremual = 0.0;
                                                    }
                                                    else
                                                    {
                                                        puremual = double.Parse(NotGetCompleteDr["订单净重"].ToString());
                                                    }
                                                    gross = this.ckbG.Checked ? (double.Parse(NotGetCompleteDr["订单毛重"].ToString()) * 1000.0) : double.Parse(NotGetCompleteDr["订单毛重"].ToString());
                                                }
                                                catch
                                                {
                                                }
                                                double multual = 0.0;
                                                double minMulti = 0.0;
                                                string puremualdw = "";
                                                // ErrorWeight2 and ErrorWeight are treated as grams
                                                // and divided by 1000 for kg. In percent mode both
                                                // limits equal dPercent percent of the net weight:
                                                // net 2.0 kg at dPercent 5 gives 0.1 kg.
                                                if (this.ckbKg.Checked)
                                                {
                                                    if (this.isFixed)
                                                    {
                                                        multual = this.ErrorWeight2 / 1000.0;
                                                        minMulti = this.ErrorWeight / 1000.0;
                                                    }
                                                    else
                                                    {
                                                        multual = (puremual * this.dPercent) / 100.0;
                                                        minMulti = (puremual * this.dPercent) / 100.0;
                                                    }
                                                    puremualdw = "Kg";
                                                }
                                                else
                                                {
                                                    if (this.isFixed)
                                                    {
                                                        multual = this.ErrorWeight2;
                                                        minMulti = this.ErrorWeight;
                                                    }
                                                    else
                                                    {
                                                        // This is computed from the net weight before it is
                                                        // converted on the next lines, with the factor 1000
                                                        // applied here instead. Net 2.0 kg at dPercent 5
                                                        // gives 100 g, and puremual becomes 2000.
                                                        multual = ((puremual * this.dPercent) * 1000.0) / 100.0;
                                                        minMulti = ((puremual * this.dPercent) * 1000.0) / 100.0;
                                                    }
                                                    puremual = (puremual * 1000.0);
                                                    puremualdw = "g";
                                                }
                                                bool ignore = false;
                                                string jian = "+";
                                                // jian supplies the plus sign for a zero or positive
                                                // difference; a negative difference prints its own
                                                // minus sign.
                                                if ((gross - puremual) < 0.0)
                                                {
                                                    jian = "";
                                                }
                                                // A tolerance multual of 0 turns both checks off.
                                                // Otherwise a difference of either sign whose size
                                                // exceeds multual fails. With 0.1 kg and net 2.0 kg,
                                                // gross 2.15 fails the first branch, 1.85 fails the
                                                // second, and 2.05 passes. A failure sets ignore,
                                                // which skips the upload below, and marks the row
                                                // 更新失败.
                                                if (!this.ckbIgnore.Checked)
                                                {
                                                    if (((multual != 0.0) && ((gross - puremual) > 0.0)) && (Math.Abs(gross - puremual) > multual))
                                                    {
                                                        new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                        base.Invoke(new UpdateLabEventHandle(this.SetLableRedInfo), new object[] { this.LabMsg, 0, "单号:" + NotGetCompleteDr["扫描单单号"] + " 称重误差异常！ 毛重：[" + gross.ToString("0.000") + puremualdw + "] 净重：[" + puremual.ToString("0.000") + puremualdw + "] 称重误差：" + (gross - puremual).ToString("0.000") + puremualdw + " 称重误差上限值:[" + multual.ToString("0.000") + puremualdw + "]" });
                                                        NotGetCompleteDr["称重状态"] = "称重异常!获得重量与净重相差值大于称重误差上限值!误差：" + jian.Replace("-", "") + (gross - puremual).ToString("0.000");
                                                        this.IsIgnoreWeightVoice = false;
                                                        ignore = true;
                                                        NotGetCompleteDr["标记"] = "更新失败";
                                                        // The log entry appends the ckbIgnore state as 是 or
                                                        // 否 after the status text.
                                                        this.AddErr(NotGetCompleteDr["称重状态"].ToString() + "是否忽略称重误差：" + this.ckbIgnore.Checked.ToString().Replace("True", "是").Replace("False", "否"), dt.Rows[0]["订单编号"].ToString());
                                                    }
                                                    else if (((multual != 0.0) && ((gross - puremual) < 0.0)) && (Math.Abs(gross - puremual) > multual))
                                                    {
                                                        new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                        object[] objArray3 = new object[] { "单号:", scanOrder, " 称重误差异常！ 毛重：", gross.ToString("0.000"), puremualdw, " 净重：", puremual.ToString("0.000"), puremualdw, " 误差：", (gross - puremual).ToString("0.000"), puremualdw, " 误差下限：", minMulti.ToString("0.000"), puremualdw };
                                                        base.Invoke(new UpdateLabEventHandle(this.SetLableRedInfo), new object[] { this.LabMsg, 0, string.Concat(objArray3) });
                                                        NotGetCompleteDr["称重状态"] = "称重异常!获得重量与净重相差值大于称重误差下限值!误差：" + jian.Replace("-", "") + (gross - puremual).ToString("0.000");
                                                        ignore = true;
                                                        this.IsIgnoreWeightVoice = false;
                                                        NotGetCompleteDr["标记"] = "更新失败";
                                                        this.AddErr(NotGetCompleteDr["称重状态"].ToString() + "是否忽略称重误差：" + this.ckbIgnore.Checked.ToString().Replace("True", "是").Replace("False", "否"), dt.Rows[0]["订单编号"].ToString());
                                                    }
                                                }
                                                else
                                                {
                                                    // With ckbIgnore ticked no weight check is made. The
                                                    // row is logged with its current 称重状态 and its mark
                                                    // reset, but the upload below still runs and sets
                                                    // the final 标记.
                                                    ignore = false;
                                                    this.AddErr(NotGetCompleteDr["称重状态"].ToString() + "是否忽略称重误差：" + this.ckbIgnore.Checked.ToString().Replace("True", "是").Replace("False", "否"), dt.Rows[0]["订单编号"].ToString());
                                                    NotGetCompleteDr["标记"] = "未获取未更新已称重";
                                                }
                                                // ignore is true only after a failed weight check,
                                                // so every other row is uploaded.
                                                if (!ignore)
                                                {
                                                    // The batch checks need isSelectSame = 1
                                                    // (chbIsOrderSame ticked), an UpOrderNo left by an
                                                    // earlier successful upload, and the hasPack value
                                                    // from GetOrder. Neither check stops the upload that
                                                    // follows.
                                                    if ((((this.isSelectSame == 1) && !this.UpOrderNo.Trim().Equals("")) && !hasPack.Trim().Equals("")) && hasPack.Equals("相同"))
                                                    {
                                                        new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                        NotGetCompleteDr["称重状态"] = "批量称重：与上一个订单内产品相同！";
                                                        this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                                    }
                                                    else if (((this.isSelectSame == 1) && !this.UpOrderNo.Trim().Equals("")) && (!hasPack.Trim().Equals("") && hasPack.Equals("不相同")))
                                                    {
                                                        new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                        if (this.isTianKuang)
                                                        {
                                                            object[] objArray4 = new object[] { this.LabMsg, 0, "单号:" + scanOrder + " 批量称重错误！" };
                                                            base.Invoke(new UpdateLabEventHandle(this.setLabMsgtext), objArray4);
                                                        }
                                                        NotGetCompleteDr["称重状态"] = "批量称重错误：此订单与上一个订单内产品不相同不能进行批量称重！";
                                                        NotGetCompleteDr["标记"] = "批量称重错误";
                                                        this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                                    }
                                                    string title = "";
                                                    string infos = "";
                                                    DataSet SetOrderWeightDs = null;
                                                    // With materialWarehouse on, the row's packaging
                                                    // columns are sent with the weight; otherwise those
                                                    // six arguments are empty strings.
                                                    if (this.materialWarehouse)
                                                    {
                                                        SetOrderWeightDs = this.SetOrderWeight(NotGetCompleteDr["扫描单单号"].ToString(), NotGetCompleteDr["订单毛重"].ToString(), this.UserName, NotGetCompleteDr["打包员"].ToString(), NotGetCompleteDr["包材条形码"].ToString(), NotGetCompleteDr["包材明细编号"].ToString(), NotGetCompleteDr["包材名称"].ToString(), NotGetCompleteDr["包材进货价"].ToString(), NotGetCompleteDr["包材销售价"].ToString(), NotGetCompleteDr["是否多包材"].ToString(), ref errors);
                                                    }
                                                    else
                                                    {
                                                        SetOrderWeightDs = this.SetOrderWeight(NotGetCompleteDr["扫描单单号"].ToString(), NotGetCompleteDr["订单毛重"].ToString(), this.UserName, NotGetCompleteDr["打包员"].ToString(), "", "", "", "", "", "", ref errors);
                                                    }
                                                    // The upload's reply is read by its shape. Table 1's
                                                    // first column name gives the kind of outcome and
                                                    // its first cell the message. A non-blank first cell
                                                    // in table 2 replaces 实付快递费.
                                                    if ((SetOrderWeightDs != null) && (SetOrderWeightDs.Tables.Count > 1))
                                                    {
                                                        if ((SetOrderWeightDs.Tables[1] != null) && (SetOrderWeightDs.Tables[1].Rows.Count > 0))
                                                        {
                                                            title = SetOrderWeightDs.Tables[1].Columns[0].ColumnName;
                                                            infos = SetOrderWeightDs.Tables[1].Rows[0][0].ToString();
                                                        }
                                                        if (((SetOrderWeightDs.Tables.Count > 2) && (SetOrderWeightDs.Tables[2].Rows.Count > 0)) && !SetOrderWeightDs.Tables[2].Rows[0][0].ToString().Trim().Equals(""))
                                                        {
                                                            NotGetCompleteDr["实付快递费"] = SetOrderWeightDs.Tables[2].Rows[0][0].ToString();
                                                        }
                                                    }
                                                    // An empty title, from a null reply or a table 1
                                                    // without rows, goes to the final else. That branch
                                                    // restores 未获取未更新已称重 so the next pass retries the
                                                    // row.
                                                    if ((SetOrderWeightDs != null) && ((SetOrderWeightDs.Tables.Count >= 1) && !title.Trim().Equals("")))
                                                    {
                                                        // 异常提示 means the upload was rejected: the row is
                                                        // marked 更新失败 and the returned message is shown and
                                                        // logged.
                                                        if (title.Trim().Equals("异常提示"))
                                                        {
                                                            new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                            NotGetCompleteDr["标记"] = "更新失败";
                                                            object[] objArray5 = new object[] { this.LabMsg, 0, infos };
                                                            base.Invoke(new UpdateLabEventHandle(this.SetLableRedInfo), objArray5);
                                                            if (this.isTianKuang)
                                                            {
                                                                object[] objArray6 = new object[] { this.LabMsg, 0, infos };
                                                                base.Invoke(new UpdateLabEventHandle(this.setLabMsgtext), objArray6);
                                                            }
                                                            NotGetCompleteDr["称重状态"] = infos;
                                                            this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                                        }
                                                        else if (title.Trim().Equals("提示"))
                                                        {
                                                            // 提示 is the success case. In batch mode the row's
                                                            // 快递单号 becomes UpOrderNo, the reference for the next
                                                            // order's batch check.
                                                            if (this.isSelectSame == 1)
                                                            {
                                                                this.UpOrderNo = NotGetCompleteDr["快递单号"].ToString();
                                                            }
                                                            // A non-zero 订单毛重 in the order record looked up
                                                            // earlier is reported in red as a repeated weighing.
                                                            // The row is still marked successful below.
                                                            if (Convert.ToDouble(dt.Rows[0]["订单毛重"].ToString()) != 0.0)
                                                            {
                                                                string[] textArray2 = new string[13];
                                                                textArray2[0] = "单号:";
                                                                textArray2[1] = scanOrder;
                                                                textArray2[2] = " 称重重复，毛重：";
                                                                textArray2[3] = gross.ToString("0.000");
                                                                textArray2[4] = puremualdw;
                                                                textArray2[5] = " 净重：";
                                                                textArray2[6] = puremual.ToString("0.000");
                                                                textArray2[7] = puremualdw;
                                                                textArray2[8] = " 误差：";
                                                                textArray2[9] = jian;
                                                                textArray2[10] = (gross - puremual).ToString("0.000");
                                                                textArray2[11] = puremualdw;
                                                                textArray2[12] = ",更新成功！";
                                                                // The same text goes to labError through
                                                                // ShowLabErrorExe and to LabMsg through
                                                                // SetLableRedInfo.
                                                                this.ShowLabErrorExe(string.Concat(textArray2), "Red");
                                                                base.Invoke(new UpdateLabEventHandle(this.SetLableRedInfo), new object[] { this.LabMsg, 0, string.Concat(textArray2) });
                                                            }
                                                            else
                                                            {
                                                                // A first weighing turns LabMsg green and shows the
                                                                // success text on labError.
                                                                base.Invoke(new MethodInvoker(() => this.LabMsg.ForeColor = Color.Green));
                                                                object[] objArray7 = new object[] { "单号:", scanOrder, " 更新成功!毛重：", gross.ToString("0.000"), puremualdw, " 净重：", puremual.ToString("0.000"), puremualdw, " 误差：", jian, (gross - puremual).ToString("0.000"), puremualdw };
                                                                this.ShowLabErrorExe(string.Concat(objArray7), "Green");
                                                            }
                                                            NotGetCompleteDr["称重状态"] = infos;
                                                            NotGetCompleteDr["标记"] = "已更新成功";
                                                            // allPackWeight grows by this row's packaging 重量
                                                            // only when materialWarehouse is on, this row has
                                                            // 是否多包材 = 1 and a 包材条形码, and the previous success
                                                            // had the same 订单编号; any other success resets it.
                                                            // For order A succeeding twice with packaging 0.1
                                                            // then 0.2, the value is 0 after the first and 0.2
                                                            // after the second.
                                                            if (((this.materialWarehouse && OrderCodeIsd.Equals(NotGetCompleteDr["订单编号"].ToString())) && (NotGetCompleteDr["是否多包材"].ToString() == "1")) && (NotGetCompleteDr["包材条形码"].ToString() != ""))
                                                            {
                                                                DataRow[] rows = this.AllPackagingInfoDt.Select("包材条形码='" + NotGetCompleteDr["包材条形码"].ToString().Trim() + "'");
                                                                if (rows.Length > 0)
                                                                {
                                                                    allPackWeight += double.Parse(rows[0]["重量"].ToString());
                                                                }
                                                            }
                                                            else
                                                            {
                                                                allPackWeight = 0.0;
                                                            }
                                                            // This is recorded after the accumulation so that
                                                            // the comparison above looks at the previous
                                                            // successful row.
                                                            OrderCodeIsd = NotGetCompleteDr["订单编号"].ToString();
                                                            this.BGSetOrderWeight("right");
                                                            if (this.materialWarehouse)
                                                            {
                                                                // The regex only tests whether infos contains 已称重.
                                                                // Without that text the packaging is handled through
                                                                // WorkPackagingInfos; with it, only when
                                                                // isManyPackaging is set.
                                                                Regex r = new Regex("已称重", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                                                                if (!r.IsMatch(infos))
                                                                {
                                                                    this.WorkPackagingInfos(wh, (NotGetCompleteDr["包材明细编号"] == null) ? "" : NotGetCompleteDr["包材明细编号"].ToString());
                                                                }
                                                                else if (this.isManyPackaging)
                                                                {
                                                                    this.WorkPackagingInfos(wh, (NotGetCompleteDr["包材明细编号"] == null) ? "" : NotGetCompleteDr["包材明细编号"].ToString());
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Any other title is treated as an upload failure
                                                            // and marks the row 更新失败.
                                                            new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                            if (this.isTianKuang)
                                                            {
                                                                object[] objArray8 = new object[] { this.LabMsg, 0, "单号:" + scanOrder + " 称重异常错误！" };
                                                                base.Invoke(new UpdateLabEventHandle(this.setLabMsgtext), objArray8);
                                                            }
                                                            NotGetCompleteDr["称重状态"] = "称重异常错误！";
                                                            NotGetCompleteDr["标记"] = "更新失败";
                                                            this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A missing reply is not final. Restoring 未获取未更新已称重
                                                        // puts the row back into the next pass's upload
                                                        // selection.
                                                        new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                                        NotGetCompleteDr["标记"] = "未获取未更新已称重";
                                                        NotGetCompleteDr["称重状态"] = "上传更新失败，请重新操作。";
                                                        this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                                    }
                                                    if (!errors.Equals(""))
                                                    {
                                                        IOctrl.MsgShow("错误：" + errors);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exs)
                                        {
                                            // Any exception raised while handling the record ends
                                            // up here. GetFileLineNumber returns 0 when no debug
                                            // symbols are present. The mark 订单状态异常！ matches
                                            // neither filter, so the row is not retried.
                                            new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                            StackTrace st = new StackTrace(exs, true);
                                            int line = st.GetFrame(0).GetFileLineNumber();
                                            if (this.isTianKuang)
                                            {
                                                string[] textArray3 = new string[6];
                                                textArray3[0] = "单号:";
                                                textArray3[1] = scanOrder;
                                                textArray3[2] = " 称重异常！";
                                                textArray3[3] = exs.Message;
                                                textArray3[4] = "行号";
                                                textArray3[5] = line.ToString();
                                                object[] objArray9 = new object[] { this.LabMsg, 0, string.Concat(textArray3) };
                                                base.Invoke(new UpdateLabEventHandle(this.setLabMsgtext), objArray9);
                                            }
                                            NotGetCompleteDr["称重状态"] = "查询到此订单的状态异常！" + exs.Message;
                                            NotGetCompleteDr["标记"] = "订单状态异常！";
                                            this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                        }
                                    }
                                    // This is called on this thread directly, not through Invoke.
                                    // It runs once for every row that had a usable result set,
                                    // whatever that row's outcome.
                                    this.OperaDataTable(10000, null);
                                }
                                else
                                {
                                    // When no order data was found, the row is marked 更新失败 and the
                                    // problem is reported on LabMsg.
                                    new Thread(new ThreadStart(this.ErrorPlay)) { IsBackground = true }.Start();
                                    object[] objArray10 = new object[] { this.LabMsg, 0, "单号:[ " + scanOrder + " ]没有查到订单数据!" };
                                    base.Invoke(new UpdateLabEventHandle(this.SetLableRedInfo), objArray10);
                                    if (this.isTianKuang)
                                    {
                                        object[] objArray11 = new object[] { this.LabMsg, 0, "单号:" + scanOrder + "没有查到订单数据。" };
                                        base.Invoke(new UpdateLabEventHandle(this.setLabMsgtext), objArray11);
                                    }
                                    NotGetCompleteDr["称重状态"] = "没有查到订单数据。";
                                    NotGetCompleteDr["标记"] = "更新失败";
                                    if ((dt != null) && dt.Columns.Contains("订单编号"))
                                    {
                                        this.AddErr(NotGetCompleteDr["称重状态"].ToString(), dt.Rows[0]["订单编号"].ToString());
                                    }
                                }
                            }
                        }
                    }
                    // This is the pause between passes; it is reached only when the pass finished
                    // without an exception.
                    Thread.Sleep(500);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Each failure starts this on its own background thread so the sound does not hold up the
        /// loop. The sound is picked by the index selected in ckbErrorVoice. Exceptions are
        /// swallowed because an unhandled exception on such a thread would end the process.
        /// </summary>
        private void ErrorPlay()
        {
            try
            {
                int index = this.ckbErrorVoice.SelectedIndex;
                Audio.PlaySysSound(index);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs a failure with the logged-in user and a device label built from the address list
        /// and the MAC address. Every call in this file passes the order's 订单编号 as ac0018. It runs
        /// on the caller's thread, so DoBackWork waits for it.
        /// </summary>
        private void AddErr(string ErrStr, string ac0018)
        {
            string EquName = wfp.Server.WFPWS_DataSource.GetAddressList() + " " + wfp.Server.WFPWS_DataSource.getMacAddress();
            this.bll.AddErrLog(ZendazoPublic.loginuser, ErrStr, ac0018, EquName);
        }

        /// <summary>
        /// This can be called from any thread. Invoke runs setValuesLabErrorss on the form's
        /// thread, blocks until it finishes, and rethrows to the caller any exception it raises.
        /// </summary>
        public void ShowLabError(Label LabErrors, string msg, string labColor)
        {
            object[] args = new object[3];
            args[0] = LabErrors;
            args[1] = msg;
            args[2] = labColor;
            base.Invoke(new setValuesLabError(this.setValuesLabErrorss), args);
        }

        /// <summary>
        /// The colour is always applied to labError, whichever label is passed. A colour other than
        /// Red or Green leaves the current colour unchanged. The catch only rethrows, so errors
        /// reach ShowLabError's caller.
        /// </summary>
        public void setValuesLabErrorss(Label LabErrors, string msg, string labColor)
        {
            try
            {
                if (labColor.Trim().Equals("Red"))
                {
                    this.labError.ForeColor = Color.Red;
                }
                else if (labColor.Trim().Equals("Green"))
                {
                    this.labError.ForeColor = Color.Green;
                }
                LabErrors.Text = msg;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// At most two attempts are made: a first failure is retried once, and a second is dropped,
        /// so a display problem never stops DoBackWork.
        /// </summary>
        private void ShowLabErrorExe(string msg, string labColor)
        {
            try
            {
                this.ShowLabError(this.labError, msg, labColor);
            }
            catch
            {
                try
                {
                    this.ShowLabError(this.labError, msg, labColor);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Moves the binding onto the form's thread through Invoke and blocks until it is done.
        /// </summary>
        public void BingGridViewBin(DataGridView lbl, DataTable msg, TextBox txtorder)
        {
            object[] args = new object[3];
            args[0] = lbl;
            args[1] = msg;
            args[2] = txtorder;
            base.Invoke(new setValuesLblHavless(this.setValuesLbll), args);
        }

        /// <summary>
        /// The input box gets focus before the rebind. Clearing DataSource first makes the
        /// assignment a fresh binding even when msg is the table already bound. ReadOnly is toggled
        /// on dataGridView1 around the change, not on the grid passed in.
        /// </summary>
        public void setValuesLbll(DataGridView lbl, DataTable msg, TextBox txtorder)
        {
            txtorder.Focus();
            try
            {
                this.dataGridView1.ReadOnly = true;
                lbl.DataSource = null;
                lbl.DataSource = msg;
                this.dataGridView1.ReadOnly = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Binds GridVeWieghtinfo to the shared table, retrying once and then giving up silently.
        /// </summary>
        private void BingGridViewRun()
        {
            try
            {
                this.BingGridViewBin(this.GridVeWieghtinfo, WeightSystem.mytb1, this.txtOrderNo);
            }
            catch
            {
                try
                {
                    this.BingGridViewBin(this.GridVeWieghtinfo, WeightSystem.mytb1, this.txtOrderNo);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Unticking clears UpOrderNo and orderNoSema. After the box is ticked again, the first
        /// order therefore uploads without a batch comparison, since both batch checks need a
        /// non-empty UpOrderNo.
        /// </summary>
        private void chbIsOrderSame_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chbIsOrderSame.Checked)
            {
                this.isSelectSame = 1;
            }
            else
            {
                this.isSelectSame = 0;
                this.UpOrderNo = "";
                this.orderNoSema = "";
            }
        }

        /// <summary>
        /// Each time a column is moved, SaveDGVStyle saves the grid's column layout under the key
        /// OrderWeightMainForm.
        /// </summary>
        private void dbwieghtinfo_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            this.SaveDGVStyle("OrderWeightMainForm", this.GridVeWieghtinfo);
        }

        /// <summary>
        /// Keeps the two unit boxes opposite, because DoBackWork's conversions read both of them;
        /// flags is 1 for kg and 0 for g. CreateFilePath is called on ..\UserData, resolved against
        /// the process's current directory, before the flag is written to weightCompany.txt.
        /// </summary>
        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbKg.Checked)
            {
                this.ckbG.Checked = false;
                this.lblDanwei.Text = "kg";
                this.flags = "1";
            }
            else if (!this.ckbKg.Checked)
            {
                this.ckbG.Checked = true;
                this.lblDanwei.Text = "g";
                this.flags = "0";
            }
            IOctrl.CreateFilePath(@"..\UserData");
            this.TxtOp(@"..\UserData\weightCompany.txt", "write", this.flags.ToString());
        }

        /// <summary>
        /// Mirrors the kg handler: ticking g unticks kg and vice versa, and the same file receives
        /// 0 for g or 1 for kg.
        /// </summary>
        private void checkEdit2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbG.Checked)
            {
                this.ckbKg.Checked = false;
                this.lblDanwei.Text = "g";
                this.flags = "0";
            }
            else if (!this.ckbG.Checked)
            {
                this.ckbKg.Checked = true;
                this.lblDanwei.Text = "kg";
                this.flags = "1";
            }
            IOctrl.CreateFilePath(@"..\UserData");
            this.TxtOp(@"..\UserData\weightCompany.txt", "write", this.flags.ToString());
        }
    }
}
