/*
 * Reconciles the local product table with the online shop's product list by barcode and builds one
 * result table of matches, duplicates and unmatched online items. ProductCheck sorts the local
 * rows, adds the result columns and hands off to ProductCheck_Do. ProductCheck_Do sorts both sides
 * by barcode and walks them together like a merge join. Each matched online row is copied into a
 * working row, given a status and an action from the two stock counts and the shop state, then
 * removed from the online copy, so whatever remains at the end is reported as unmatched. Errors
 * are logged to a file and the rows built so far are returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DortaRo.Common;
using System.Windows.Forms;

namespace bririTra.BLL
{
    class MergerDt
    {
        #region 产品状态检查

        /// <summary>
        /// Builds the result schema on a barcode-sorted copy of sys_good. The online stock and
        /// quantity columns are added only when missing. Every other added column must not already
        /// exist, or Add throws a DuplicateNameException.
        /// </summary>
        public DataTable ProductCheck(DataTable sys_good, DataTable web_good)
        {
            DataTable goodInfo = new DataTable("goodInfo");
            DataView dv = new DataView(sys_good);
            dv.Sort = "条形码 ASC";

            goodInfo = dv.ToTable();

            goodInfo.Columns.Add(new DataColumn("选择", typeof(bool)));
            goodInfo.Columns.Add(new DataColumn("网店产品名称", typeof(string)));
            if (!goodInfo.Columns.Contains("网店库存"))
            {
                goodInfo.Columns.Add(new DataColumn("网店库存", typeof(string)));
            }
            if (!goodInfo.Columns.Contains("网店数量"))
            {
                goodInfo.Columns.Add(new DataColumn("网店数量", typeof(string)));
            }
            goodInfo.Columns.Add(new DataColumn("网店产品状态", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("状态比较", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("操作类型", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("商品id", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("是否主产品", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("商品属性", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("子产品存在", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("操作结果", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("规格", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("check", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("上架日期", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("下架日期", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("商品数字id", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("主商家编号", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("最小下架数量", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("上架百分比", typeof(string)));
            goodInfo.Columns.Add(new DataColumn("上次更新数量", typeof(string)));
            return ProductCheck_Do(goodInfo, web_good);
        }

        /// <summary>
        /// Expects sys_good to already carry the result columns plus 条形码, 图片库存, 软件销售价, 原图片库存, 品名,
        /// 产品分类, 上架日期 and 店铺销售价, and web_good to carry the online columns read below. A missing
        /// column raises an exception, which is only logged when it happens inside the try block.
        /// </summary>
        public DataTable ProductCheck_Do(DataTable sys_good, DataTable web_good)
        {
            DataView ds = sys_good.DefaultView;
            DataView dw = web_good.DefaultView;
            ds.Sort = "条形码 Asc";
            // Setting Sort on web_good.DefaultView changes the caller's default view. The rows are
            // copied by ToTable, so the removals and price edits below only touch Fail_list.
            dw.Sort = "条形码 Asc";
            DataTable goodInfo = ds.ToTable();

            DataTable Fail_list = dw.ToTable();

            string sys_bar = null;
            string web_bar = null;
            int comparer = 99;


            //查找Fail_list中第一个有条形码不是null的行为止

            string search_sys_bar_info = null;
            // Index in Fail_list where the scan for the next local barcode starts, so the walk
            // does not restart from the top for each local row.
            int first_sys_bar_line = 0;   //记录指示 

            // Because Fail_list is sorted ascending, rows with blank barcodes come first; this
            // finds the first non-blank one so the scan skips them.
            for (int i = 0; i < Fail_list.Rows.Count; i++)
            {
                if (!string.IsNullOrEmpty(Fail_list.Rows[i]["条形码"].ToString()))
                {
                    search_sys_bar_info = Fail_list.Rows[i]["条形码"].ToString();

                    first_sys_bar_line = i;

                    break;
                }
            }

            //goodInfo和web_good的匹配查询

            DataTable Check = new DataTable("Check");
            DataTable OPGood = new DataTable("OPGood");
            // Check holds the online matches for one local barcode and is cleared for each local
            // row; OPGood accumulates the final output. Both use goodInfo's schema.
            Check = goodInfo.Clone();
            OPGood = goodInfo.Clone();
            try
            {
                foreach (DataRow dr in goodInfo.Rows)
                {
                    sys_bar = dr["条形码"].ToString();

                    Check.Clear();

                    if (!string.IsNullOrEmpty(sys_bar))
                    {
                        System.Text.StringBuilder resutlBarBulld = new System.Text.StringBuilder();


                        // A blank or non-numeric local stock value is treated as zero.
                        int sys_web_lib_num = 0;
                        int.TryParse(dr["图片库存"].ToString(), out sys_web_lib_num);
                        // Inner scan: a comparison returning 1 means the local barcode sorts after
                        // this online one, so the scan moves on; 0 is a match; any other value
                        // means the online barcode is already past the local one, and the scan
                        // stops.
                        for (int k = first_sys_bar_line; k < Fail_list.Rows.Count; k++)
                        {
                            DataRow row = Check.NewRow();
                            web_bar = Fail_list.Rows[k]["条形码"].ToString();
                            comparer = String.Compare(sys_bar.ToLower(), web_bar.ToLower());


                            if (comparer == 1)
                            {
                                // Once the last online row is still below the local barcode, the
                                // start index is set to Count so later local rows, which sort at
                                // least as high, skip the inner loop entirely.
                                if (k == Fail_list.Rows.Count - 1)
                                    first_sys_bar_line = Fail_list.Rows.Count;

                                continue;
                            }
                            else if (comparer == 0)
                            {
                                if (!string.IsNullOrEmpty(Fail_list.Rows[k]["销售价格"].ToString()))
                                {
                                    // Normalises the online price to three decimals, e.g. 12.5
                                    // becomes "12.500", before it is copied into the result.
                                    // A non-numeric price is copied as it is.
                                    double web_price;
                                    if (double.TryParse(Fail_list.Rows[k]["销售价格"].ToString(), out web_price))
                                        Fail_list.Rows[k]["销售价格"] = web_price.ToString("0.000");
                                }
                                row["网店产品名称"] = Fail_list.Rows[k]["品名"];
                                row["网店库存"] = Fail_list.Rows[k]["库存数量"];
                                row["网店产品状态"] = Fail_list.Rows[k]["产品所属"];
                                row["商品id"] = Fail_list.Rows[k]["商品id"];
                                row["是否主产品"] = Fail_list.Rows[k]["是否主产品"];
                                row["商品属性"] = Fail_list.Rows[k]["商品属性"];
                                row["子产品存在"] = Fail_list.Rows[k]["子产品存在"];
                                row["规格"] = Fail_list.Rows[k]["规格"];
                                row["上架日期"] = Fail_list.Rows[k]["上架日期"];
                                row["下架日期"] = Fail_list.Rows[k]["下架日期"];
                                row["商品数字id"] = Fail_list.Rows[k]["商品数字id"];
                                // The online table names this column 主商家编码 while the result uses
                                // 主商家编号.
                                row["主商家编号"] = Fail_list.Rows[k]["主商家编码"];
                                row["条形码"] = Fail_list.Rows[k]["条形码"];
                                row["店铺销售价"] = Fail_list.Rows[k]["销售价格"];

                                string info_code = Fail_list.Rows[k]["条形码"].ToString();
                                int i_web_num = 0;   //清空
                                int.TryParse(Fail_list.Rows[k]["库存数量"].ToString(), out i_web_num);
                                string sys_state = Fail_list.Rows[k]["产品所属"].ToString();
                                row["软件销售价"] = dr["软件销售价"];
                                row["原图片库存"] = dr["原图片库存"];
                                row["品名"] = dr["品名"];
                                row["产品分类"] = dr["产品分类"];
                                row["图片库存"] = dr["图片库存"];
                                // Overwrites the online listing date copied above with the local
                                // one.
                                row["上架日期"] = dr["上架日期"];
                                // State 出售中 (on sale): e.g. local 0 and online 5 gives 下架
                                // (delist), local 3 and online 5 gives 更新数量, and local 5 and
                                // online 5 needs nothing. When both counts are below 1, only a row
                                // whose 是否主产品 is 是 is delisted; any other row is reported as a
                                // sold-out single variant of a multi-spec product and needs no
                                // action.
                                if (sys_state == "出售中")
                                {
                                    if (sys_web_lib_num < 1 && i_web_num < 1)
                                    {
                                        if (!string.IsNullOrEmpty(Fail_list.Rows[k]["是否主产品"].ToString()) && Fail_list.Rows[k]["是否主产品"].ToString() == "是")
                                        {
                                            row["状态比较"] = "已经售完,尚未下架";
                                            row["操作类型"] = "下架";
                                        }
                                        else
                                        {
                                            row["状态比较"] = "多规格产品，单品售完！无需操作。";
                                            row["操作类型"] = "无需操作";

                                        }
                                    }
                                    else if (sys_web_lib_num < 1 && i_web_num > 0)
                                    {
                                        row["状态比较"] = "已经出售完！尚未下架";
                                        row["操作类型"] = "下架";
                                    }
                                    else if (sys_web_lib_num != i_web_num && sys_web_lib_num > 0)
                                    {
                                        row["状态比较"] = "数量可更新";
                                        row["操作类型"] = "更新数量";
                                    }
                                    else if (sys_web_lib_num == i_web_num && sys_web_lib_num > 0)
                                    {
                                        row["状态比较"] = "网店数量和库存数量相等,无需操作";
                                        row["操作类型"] = "无需操作";
                                    }
                                }
                                else if (sys_state == "仓库中")
                                {
                                    // State 仓库中 (in the warehouse): positive local stock asks for
                                    // relisting, and zero or negative local stock needs nothing.
                                    // The online count is not consulted here.
                                    if (sys_web_lib_num > 0)
                                    {
                                        row["状态比较"] = "已经下架！尚未出售完";
                                        row["操作类型"] = "上架---上架之前会更新网店数量！";
                                    }
                                    else if (sys_web_lib_num < 0)
                                    {
                                        row["状态比较"] = "已经下架！已经出售完！";
                                        row["操作类型"] = "无需操作！";
                                    }
                                    else if (sys_web_lib_num == 0)
                                    {
                                        row["状态比较"] = "已经下架！已经出售完！";
                                        row["操作类型"] = "无需操作！";
                                    }
                                }
                                else
                                {
                                    // Any other state only compares the two counts, e.g. local 4
                                    // and online 2 suggests a stock update.
                                    if (sys_web_lib_num != i_web_num)
                                    {
                                        row["状态比较"] = "可以更新库存数量！";
                                        row["操作类型"] = "更新库存！或进行上架下架操作！";
                                    }
                                    else if (sys_web_lib_num == i_web_num)
                                    {
                                        row["状态比较"] = "后台库存与软件库存一致！";
                                        row["操作类型"] = "无需更新操作！或进行上架下架操作！";
                                    }
                                }
                                Check.Rows.Add(row);

                                // Removing the matched row and stepping k back makes the next
                                // iteration read the row that slid into index k. Consecutive rows
                                // with the same barcode are therefore all collected as duplicates,
                                // and matched rows never reach the unmatched list later.
                                Fail_list.Rows.Remove(Fail_list.Rows[k]);

                                k--;
                            }
                            else
                            {
                                // Resumes the next local barcode's scan one row before where this
                                // one stopped. When k is 0 or 1, the previous start index is kept.
                                if (k > 1)
                                    first_sys_bar_line = k - 1;
                                break;
                            }
                        }



                        // More than one online row carries this barcode: every one of them is
                        // output with a shared duplicate message listing each product name and
                        // numeric id.
                        if (Check.Rows.Count > 1)
                        {

                            resutlBarBulld.Append("条形码重复，重复产品为：");
                            foreach (DataRow dd in Check.Rows)
                            {
                                resutlBarBulld.Append(dd["品名"].ToString().Trim()).Append("----").Append(dd["商品数字id"].ToString().Trim());
                            }


                            byte[] byte_arr = System.Text.Encoding.Default.GetBytes(resutlBarBulld.ToString());
                            // Fixes the message at 200 bytes in the system default encoding:
                            // longer text is cut at that byte, and shorter text is padded with
                            // zero bytes that decode as null characters.
                            Array.Resize(ref byte_arr, 200);
                            resutlBarBulld.Remove(0, resutlBarBulld.Length); //清理重新赋值
                            resutlBarBulld.Append(System.Text.Encoding.Default.GetString(byte_arr));

                            foreach (DataRow dd in Check.Rows)
                            {
                                dd["状态比较"] = resutlBarBulld.ToString();
                                OPGood.ImportRow(dd);
                            }

                        }
                        else if (Check.Rows.Count == 1)
                        {
                            // A single match is marked successful. A local barcode with no online
                            // match adds nothing to OPGood.
                            Check.Rows[0]["状态比较"] = "匹配成功！";
                            OPGood.ImportRow(Check.Rows[0]);
                        }

                    }

                }
                // Whatever is left in Fail_list had no local counterpart. Each such row is added
                // with only its online fields, labelled by whether it has a barcode at all.
                foreach (DataRow dr in Fail_list.Rows)
                {
                    DataRow row = OPGood.NewRow();

                    row["网店产品名称"] = dr["品名"];
                    row["网店库存"] = dr["库存数量"];
                    row["网店产品状态"] = dr["产品所属"];
                    row["商品id"] = dr["商品id"];
                    row["是否主产品"] = dr["是否主产品"];
                    row["商品属性"] = dr["商品属性"];
                    row["子产品存在"] = dr["子产品存在"];
                    row["规格"] = dr["规格"];
                    row["上架日期"] = dr["上架日期"];
                    row["下架日期"] = dr["下架日期"];
                    row["商品数字id"] = dr["商品数字id"];
                    row["主商家编号"] = dr["主商家编码"];
                    row["条形码"] = dr["条形码"];
                    row["店铺销售价"] = dr["销售价格"];

                    sys_bar = dr["条形码"].ToString();
                    if (!string.IsNullOrEmpty(sys_bar))
                    {
                        row["状态比较"] = "系统条形码未找到与之匹配的商品！";
                        row["操作类型"] = "无提示";
                    }
                    else
                    {
                        row["状态比较"] = "无条形码产品,不记入软件";
                        row["操作类型"] = "无提示";
                    }
                    OPGood.Rows.Add(row);
                }
            }
            catch (Exception ep)
            {
                string msg = ep.ToString();
                // The exception text goes to a log file in the application's startup folder, and
                // the method still returns OPGood with the rows built before the failure.
                Log.WriteLogs("", "", "", msg, System.Windows.Forms.Application.StartupPath + "\\条形码匹配bug.log", false);
            }

            return OPGood;
        }

        #endregion
    }
}
