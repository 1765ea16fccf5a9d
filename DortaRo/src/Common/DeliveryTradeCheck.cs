/*
 * Marks which delivery rows are ticked for shipping and checks that the ticked set can be shipped.
 * SelectTrade is the entry point. It may first set the 状态 of rows that fail a column test to
 * 暂时不发货. Then it writes "1" into the check column of every row not in that state. FahuoDataCheck
 * works on that result. It counts rows with check '1' that are still to ship, and it clears check
 * on merged rows whose 原始编号 also belongs to an unmerged pending row. It then sorts the table's
 * default view by 状态.
 */
#region
using System;
using System.Data;

#endregion

namespace DortaRo.Common {
    public class DeliveryTradeCheck {
        private const string colName_c = "check";
        private const string colName_s = "状态";

        private const string masterTradeCol = "原始编号";


        /// <summary>
        /// 根据指定字段选中行。
        /// </summary>
        /// <returns></returns>
        public static bool SelectTrade(DataTable FahuoDt, string status, out string errmsg) {
            errmsg = null;

            // Only the words 验货, 称重 and 全部 do anything; any other status leaves the table
            // untouched. The method returns true in every case, so callers learn of a missing
            // column only through errmsg.
            if (status.Equals("验货")) {
                SelectTrade_Do(FahuoDt, "验货", "√", out errmsg);
            } else if (status.Equals("称重")) {
                SelectTrade_Do(FahuoDt, "称重时间", "", out errmsg);
            } else if (status.Equals("全部")) {
                SelectTrade_Do(FahuoDt, "", "", out errmsg);
            }
            return true;
        }

        /// <summary>
        /// An empty colName skips the column test and only ticks rows. A non-empty colName must
        /// name an existing column; otherwise errmsg is set and no row changes. When the column
        /// exists, the rows are flagged first and then ticked by the recursive call, so rows
        /// flagged in this pass are left unticked.
        /// </summary>
        private static void SelectTrade_Do(DataTable FahuoDt, string colName, string CheckData, out string errmsg) {
            errmsg = null;
            if (!string.IsNullOrEmpty(colName)) {
                if (!FahuoDt.Columns.Contains(colName)) {
                    errmsg = "发货列表中不包含列" + colName;
                    return;
                }
            }
            if (string.IsNullOrEmpty(colName)) {
                foreach (DataRow drData in FahuoDt.Rows) {
                    // Rows already held back keep whatever check value they had; this method never
                    // writes "0".
                    if (drData[colName_s].ToString() != "暂时不发货") {
                        drData[colName_c] = "1";
                    }
                }
            } else {
                DataCheck(FahuoDt, colName, CheckData);
                //检索状态
                SelectTrade_Do(FahuoDt, "", "", out errmsg);
            }
        }

        /// <summary>
        /// Flags rows as 暂时不发货 and never clears the flag. With an empty CheckData, a blank cell is
        /// flagged. Otherwise any cell not equal to CheckData is flagged. For example, with
        /// CheckData "√", a cell holding "" or "×" is flagged and a cell holding "√" is kept.
        /// </summary>
        private static void DataCheck(DataTable FahuoDt, string colName, string CheckData) {
            foreach (DataRow drData in FahuoDt.Rows) {
                if (string.IsNullOrEmpty(CheckData) && string.IsNullOrEmpty(drData[colName].ToString())) {
                    drData[colName_s] = "暂时不发货";
                } else if (!string.IsNullOrEmpty(CheckData) && drData[colName].ToString() != CheckData) {
                    drData[colName_s] = "暂时不发货";
                }
            }
        }

        /// <summary>
        /// 执行发货数据检查
        /// </summary>
        /// <param name="FahuoDt"></param>
        /// <param name="MaxDelivery"></param>
        /// <param name="CanDelivery"></param>
        /// <returns></returns>
        public static bool FahuoDataCheck(DataTable FahuoDt,out int MaxDelivery, out int CanDelivery) {
            MaxDelivery = 0;
            CanDelivery = 0;
            if (FahuoDt == null)
                return false;
            try {
                // Three sets are built: unmerged rows (合并='0') and merged rows (合并='1') with check
                // '1' that are not finished or held, and unmerged rows with check '2' that also
                // exclude 发货成功. Each set is sorted by 合并.
                DataRow[] VirtualCombinationRow =
                    FahuoDt.Select("合并='0' and check='1' and 状态<> '发货完成' and 状态<> '暂时不发货'", "合并");
                DataRow[] CombinationRow =
                    FahuoDt.Select("合并='1' and check='1' and 状态<> '发货完成' and 状态<> '暂时不发货'", "合并");
                DataRow[] VirtualCombinationTwoRow =
                    FahuoDt.Select("合并='0' and check='2' and 状态<> '发货完成' and 状态<> '发货成功' and 状态<> '暂时不发货'", "合并");
                if ((CombinationRow.Length + VirtualCombinationRow.Length) == 0)
                    return false;
                // This is counted before any merged row is unticked below, so it includes rows
                // that Delivery_Del sets back to "0".
                CanDelivery = CombinationRow.Length + VirtualCombinationRow.Length;

                // A merged row whose 原始编号 matches any row in either unmerged set gets check "0".
                // For example, a merged row with 原始编号 A is unticked if an unmerged pending row
                // also carries A.
                Delivery_Del(CombinationRow, VirtualCombinationRow);

                Delivery_Del(CombinationRow, VirtualCombinationTwoRow);
                DataView dv = new DataView();
                lock (FahuoDt)
                {
                    // The sort is set on the table's own DefaultView inside the lock, so views
                    // bound to that table show rows ordered by 状态.
                    FahuoDt.DefaultView.Sort = "状态 ASC"; dv.Table = FahuoDt; dv.Sort = "状态 ASC";
                }
                FahuoDt = dv.ToTable();
                dv.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }



        /// <summary>
        /// Compares every row of dr1 against every row of dr2 by the 原始编号 text. Only rows of dr1
        /// are written, and only when a match is found.
        /// </summary>
        private static void Delivery_Del(DataRow[] dr1, DataRow[] dr2) {
            foreach (DataRow drc in dr1) {
                bool issearch = false;
                foreach (DataRow drV in dr2)
                {
                    if (drc[masterTradeCol].ToString() == drV[masterTradeCol].ToString())
                    {
                        issearch = true;
                        break;
                    }
                }
                if (issearch)
                    drc[colName_c] = "0";
            }
        }
    }
}
