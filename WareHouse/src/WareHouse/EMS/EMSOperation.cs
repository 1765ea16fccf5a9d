/*
 * Sends outbound orders, inbound receipts and order cancellations from DataTables to a remote
 * warehouse service, then writes each outcome back into the source rows. For each row, the code
 * builds an XML message and signs it with an MD5-then-Base64 digest over the message plus a key.
 * It posts the result as a form-style parameter string through ThreadMethod, which waits for each
 * request to finish. Replies are read back from the static UpdateResult dictionary, keyed by order
 * or receipt number. A reply that contains <success>t</success> marks the row successful and is
 * recorded through wuliuds.InsertInterOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Threading;
using System.Web;
using System.IO;
using System.Security.Cryptography;

namespace WareHouse.EMS
{
    /// <summary>
    /// Uses DBSwitch, UserName, Progress, wuliuds, errmsg and getStringFenge from the ClsPWL base
    /// class. Every upload method reports progress through Progress and finishes with a summary
    /// Progress(1, 1, ...) call.
    /// </summary>
    class EMSOperation : ClsPWL
    {
        /// <summary>
        /// Static, so every instance shares this one map of order number to raw response text. Each
        /// batch clears it before sending and reads it after sending, so two uploads running at the
        /// same time would mix their results.
        /// </summary>
        public static Dictionary<string, string> UpdateResult = new Dictionary<string, string>();
        string storeType;

        /// <summary>
        /// Appended to each message before hashing in MD5Method; when it is empty, the message
        /// alone is hashed.
        /// </summary>
        string MD5key = PublicCls.publicModel.SetKey4;
        string encoding = "GBK";
        string MD5Type = "2";
        /// <summary>
        /// Controls batch size, but a batch closes only when a row arrives while the pending table
        /// already holds ThreadNum rows, so full batches contain ThreadNum + 1 rows (20 with this
        /// value).
        /// </summary>
        int ThreadNum = 19;
        /// <summary>
        /// store is kept in storeType, while the upload methods pass PublicCls.storeType to the
        /// database and log calls.
        /// </summary>
        public EMSOperation(string DBSwitch, string UserName, string store)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.storeType = store;
        }
        #region 出库单
        /// <summary>
        /// Groups dt_List rows into batches. For each batch, it builds, signs and posts one message
        /// per row, then reads the replies from UpdateResult and writes 操作结果 and 同步标记 back into
        /// dt_List. Rows are matched to their details in dt_Item by ac0018 equal to 订单编码. Rows that
        /// fail before sending, and rows whose reply is not successful, are both counted as
        /// failures, because failures are reported as total - y.
        /// </summary>
        public void EMSOrderUpload(DataTable dt_List, DataTable dt_Item)
        {
            Stopwatch sw = new Stopwatch();
            int total = dt_List.Rows.Count;
            int i = 0;
            int y = 0;
            int p = 0;

            // Clone copies only the schema, so dt_list starts empty and collects the rows of the
            // current batch.
            DataTable dt_list = dt_List.Clone();
            string OrderType = "";
            sw.Start();


            foreach (DataRow dtRow in dt_List.Rows)
            {

                // Accumulate while the batch holds fewer than ThreadNum rows and this is not the
                // last row. With 45 rows and ThreadNum 19, rows 1-20 and 21-40 go out as batches
                // of 20, and the last row flushes rows 41-45 as a batch of 5. A single row goes
                // straight to the else branch, since 0 < 0 is false.
                if (dt_list.Rows.Count < ThreadNum && i < total - 1)
                {
                    dt_list.ImportRow(dtRow);
                    i++;
                    Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                }
                else
                {
                    // The row that triggers the flush is added first, so it is sent with this
                    // batch.
                    dt_list.ImportRow(dtRow);
                    i++;
                    Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                    // Clearing here means this batch's result loop only sees replies to requests
                    // sent from this batch.
                    UpdateResult.Clear();
                    foreach (DataRow dt_ListRow in dt_list.Rows)
                    {
                        string message = string.Empty;
                        string ResponseString = string.Empty;
                        // dt_list holds imported copies, so results must be written through
                        // dr_list, which selects the matching row in dt_List itself. That row
                        // always exists, so dr_list[0] is safe here.
                        DataRow[] dr_item = dt_Item.Select("ac0018='" + dt_ListRow["订单编码"].ToString() + "'");
                        DataRow[] dr_list = dt_List.Select("订单编码='" + dt_ListRow["订单编码"].ToString() + "'");
                        if (!(dr_item.Length > 0))
                        {
                            p++;
                            dr_list[0]["操作结果"] = "操作失败！错误信息：没有单据明细";
                            continue;
                        }
                        // 订单种类 selects both the XML builder and the service name. Any other value
                        // leaves ResponseString and SynchronizationType empty, and the row is
                        // still signed and posted.
                        OrderType = dt_ListRow["订单种类"].ToString();
                        if (OrderType == "订单")
                        {
                            ResponseString = OrderMessageToXMl(dt_ListRow, dr_item, out message);
                        }
                        if (OrderType == "出库单")
                        {
                            ResponseString = OutOrderMessageToXMl(dt_ListRow, dr_item, out message);
                        }
                        // The '+' characters are replaced before signing, so the signature covers
                        // exactly the content that is posted.
                        if (!string.IsNullOrEmpty(ResponseString))
                        {
                            ResponseString= ResponseString.Replace("+", "^");
                        }
                        
                        // The builders set message only when an item's itemCount is not an
                        // integer; in that case they return null and the row is skipped without
                        // being sent.
                        if (message != null && message.Length > 0)
                        {
                            p++;
                            dr_list[0]["操作结果"] = "操作失败！错误信息：" + message;
                            continue;
                        }
                        // With MD5Type "2", the signature is Base64 of a 32-character lowercase
                        // hex MD5 string, which is always 44 characters long.
                        string signType = MD5Method(ResponseString, MD5key, encoding, MD5Type);

                        string SynchronizationType = "";
                        if (OrderType == "订单")
                        {
                            SynchronizationType = "WmsOrderNotice";
                        }
                        if (OrderType == "出库单")
                        {
                            SynchronizationType = "WmsStockOutNotice";
                        }
                        // notify_time is taken at the moment each row is posted. The content value
                        // is placed into the string as built, including any '^' replacements.
                        string PostParameterStr = string.Format("appkey={0}&notify_time={1}&service={2}&sign={3}&content={4}", PublicCls.publicModel.SetKey3,
                            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SynchronizationType, signType, ResponseString);
                        // This blocks until the request thread for this order finishes, so the
                        // rows in a batch are posted one after another.
                        ThreadMethod(PostParameterStr, dt_ListRow["订单编码"].ToString());


                    }
                    // Any exception while applying results is logged and ends the batch. The
                    // finally block still resets the batch table and UpdateResult, so the next
                    // batch starts empty.
                    try
                    {
                        // Each key is treated as an 订单编码. Rows with no entry in UpdateResult keep
                        // whatever 操作结果 they had and are counted as failures in the summary.
                        foreach (string listOrder in UpdateResult.Keys)
                        {
                            //订单编码
                            string message = string.Empty;
                            UpdateResult.TryGetValue(listOrder, out message);
                            DataRow[] dr_list = dt_List.Select("订单编码='" + listOrder + "'");
                            DataRow[] dr_Item = dt_Item.Select("ac0018='" + listOrder + "'");
                            ClsOperEx OP = new ClsOperEx(PublicCls.storeType, listOrder, PublicCls.publicModel.SetKey2, "", "", message, "出库单更新", UserName, DBSwitch);


                            // Success is a case-insensitive substring test on the raw reply. Any
                            // reply without <success>t</success>, including an empty one, takes
                            // the failure branch.
                            if (!string.IsNullOrEmpty(message) && message.ToLower().Contains("<success>t</success>"))
                            {

                                y++;
                                dr_list[0]["操作结果"] = "操作成功";
                                // Only 出库单 rows get 同步标记 set to 已导入. The success record passes the
                                // detail SKUs and counts, joined by getStringFenge over spuCode
                                // and itemCount.
                                if (dr_list[0]["订单种类"].ToString().Trim()=="出库单")
	                            {
		                             dr_list[0]["同步标记"] = "已导入";
	                            }
                               
                               //出库单
                                wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "出库单更新", "", "成功", "1", "", "",
                              dr_list[0]["订单编码"].ToString(), "已导入", PublicCls.storeType, getStringFenge(dr_Item, "spuCode"), getStringFenge(dr_Item, "itemCount"),
                              message, out errmsg);
                            }
                            else
                            {
                                // The same reply text is inserted twice, once after 返回信息 and once
                                // after 错误信息.
                                dr_list[0]["操作结果"] = "操作失败！返回信息：" + message + ";错误信息：" + message;
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // The exception message is logged with "EDB" appended to it.
                        dt_list.Clear();
                        p = 0;
                        UpdateResult.Clear();
                        new ClsErrorEx(exp.Message + "EDB", UserName, DBSwitch);
                    }
                    finally
                    {
                        dt_list.Clear();
                        p = 0;
                        UpdateResult.Clear();
                    }




                }
            }
            sw.Stop();

            // Runs once after every batch has been processed, with the 出入库单更新 label.
            wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);

            // Elapsed.Seconds is the seconds part of the elapsed TimeSpan, so a run of 75 seconds
            // shows 15.
            Progress(1, 1, "同步已完成,本次操作成功" + y + "条,失败" + (total - y) + "条,详情请查看操作结果!共耗时：" + sw.Elapsed.Seconds + "秒");
        }

        /// <summary>
        /// Builds the &lt;RequestOrder&gt; XML for a sales order from one header row and its detail
        /// rows. On a non-integer itemCount it returns null and sets error. Only address, ship_memo
        /// and remark pass through SpecialCharReplace; the other header values are inserted as-is
        /// after Trim.
        /// </summary>
        string OrderMessageToXMl(DataRow dt_list_row, DataRow[] dt_item_row, out string error)
        {
            error = string.Empty;
            StringBuilder messageSend = new StringBuilder();
            messageSend.Append("<RequestOrder>");
            messageSend.Append("<warehouse_code>" + PublicCls.publicModel.SetKey1.Trim() + "</warehouse_code>");
            messageSend.Append("<owner_code>" + PublicCls.publicModel.SetKey2.Trim() + "</owner_code>");
            messageSend.Append("<order_id>" + dt_list_row["订单编码"].ToString().Trim() + "</order_id>");
            // Removes every "|★" from the reference number before trimming.
            messageSend.Append("<ref_order_id>" + dt_list_row["参考订单号"].ToString().Replace("|★", "").Trim() + "</ref_order_id>");
            messageSend.Append("<order_type_code>" + dt_list_row["订单类型"].ToString().Trim() + "</order_type_code>");
            //订单类型名称
            messageSend.Append("<order_type_name>" + dt_list_row["出库单类型"].ToString().Trim() + "</order_type_name>");
            messageSend.Append("<LogisticProviderId>" + dt_list_row["快递代码"].ToString().Trim() + "</LogisticProviderId>");
            messageSend.Append("<LogisticProviderName>" + dt_list_row["快递公司"].ToString().Trim() + "</LogisticProviderName>");
            messageSend.Append("<receiver_code>" + dt_list_row["收货方编码"].ToString().Trim() + "</receiver_code>");
            messageSend.Append("<receiver_name>" + dt_list_row["收货方名称"].ToString().Trim() + "</receiver_name>");
            messageSend.Append("<consignee>" + dt_list_row["收货人"].ToString().Trim() + "</consignee>");
            messageSend.Append("<post_code>" + dt_list_row["邮政编码"].ToString().Trim() + "</post_code>");
            messageSend.Append("<phone>" + dt_list_row["电话"].ToString().Trim() + "</phone>");
            messageSend.Append("<mobile>" + dt_list_row["手机"].ToString().Trim() + "</mobile>");
            messageSend.Append("<prov>" + dt_list_row["省"].ToString().Trim() + "</prov>");
            messageSend.Append("<city>" + dt_list_row["市"].ToString().Trim() + "</city>");
            messageSend.Append("<district>" + dt_list_row["区县"].ToString().Trim() + "</district>");
            messageSend.Append("<address>" + SpecialCharReplace(dt_list_row["address"].ToString().Trim()) + "</address>");
            messageSend.Append("<sku_count>" + dt_item_row.Length + "</sku_count>");
            // iscod is 1 only when 代收金额 parses as a number greater than zero. For example, "12.5"
            // gives 1, while "0", "" or "abc" give 0. cod_amount always carries the raw trimmed
            // text.
            double ss = 0;
            if (double.TryParse(dt_list_row["代收金额"].ToString().Trim(), out ss))
            {
                if (ss > 0)
                {
                    messageSend.Append("<iscod>1</iscod>");
                }
                else
                {
                    messageSend.Append("<iscod>0</iscod>");
                }
            }
            else
            {
                messageSend.Append("<iscod>0</iscod>");
            }
            
            messageSend.Append("<cod_amount>" + dt_list_row["代收金额"].ToString().Trim() + "</cod_amount>");
            messageSend.Append("<shop_name>" + dt_list_row["店铺名称"].ToString().Trim() + "</shop_name>");
            // order_source is "JD" when 平台 contains 京东, and empty otherwise.
            messageSend.Append("<order_source>" + (dt_list_row["平台"].ToString().Contains("京东") ? "JD" : "").Trim() + "</order_source>");
            messageSend.Append("<ship_mode>" + dt_list_row["发货模式"].ToString().Trim() + "</ship_mode>");
            messageSend.Append("<dc_name>" + dt_list_row["配送站点"].ToString().Trim() + "</dc_name>");
            messageSend.Append("<ship_memo>" + SpecialCharReplace(dt_list_row["卖家备注"].ToString().Trim()) + "</ship_memo>");
            messageSend.Append("<total_price>" + dt_list_row["总金额"].ToString().Trim() + "</total_price>");
            messageSend.Append("<remark>" + SpecialCharReplace(dt_list_row["备注"].ToString().Trim()) + "</remark>");
            messageSend.Append("<details>");

            // line_seq numbers the detail lines from 1, and commodityCount sums their quantities.
            // Two lines with counts 2 and 3 give line_seq 1 and 2, sku_count 2 and a total count
            // of 5.
            int commodityCount = 0;
            int i = 0;
            foreach (DataRow dr in dt_item_row)
            {
                int itemCount = 0;
                // A single bad quantity rejects the whole order, so no partial XML is ever
                // returned.
                if (!int.TryParse(dr["itemCount"].ToString(), out itemCount))
                {
                    error = "单据：" + dr["ac0018"] + "；条形码：" + dr["spuCode"] + "--该产品的数量不符合规范，请改正";
                    return null;
                }

                commodityCount += itemCount;
                i++;

                messageSend.Append("<detail>");
                messageSend.Append("<line_seq>" + i.ToString() + "</line_seq>");
                messageSend.Append("<sku_code>" + dr["spuCode"] + "</sku_code>");
                messageSend.Append("<count>" + itemCount + "</count>");
                messageSend.Append("<junk_count>0</junk_count>");
                messageSend.Append("<sale_price>" + dr["itemValue"] + "</sale_price>");
                messageSend.Append("</detail>");
            }
            messageSend.Append("</details>");

            // The total quantity goes after </details>, while sku_count near the top holds the
            // number of detail rows.
            messageSend.Append("<count>" + commodityCount + "</count>");
            messageSend.Append("</RequestOrder>");

            return messageSend.ToString();
        }



        /// <summary>
        /// Builds the &lt;RequestOrder&gt; XML for an outbound stock order. It uses the same header
        /// fields as OrderMessageToXMl minus several, has no sale_price in the details, and places
        /// line_seq last in each detail. The error handling for bad itemCount values is the same.
        /// </summary>
        string OutOrderMessageToXMl(DataRow dt_list_row, DataRow[] dt_item_row, out string error)
        {
            error = string.Empty;
            StringBuilder messageSend = new StringBuilder();
            messageSend.Append("<RequestOrder>");
            messageSend.Append("<warehouse_code>" + PublicCls.publicModel.SetKey1.Trim() + "</warehouse_code>");
            messageSend.Append("<owner_code>" + PublicCls.publicModel.SetKey2.Trim() + "</owner_code>");
            messageSend.Append("<order_id>" + dt_list_row["订单编码"].ToString().Trim() + "</order_id>");
            messageSend.Append("<order_type_code>" + dt_list_row["订单类型"].ToString().Trim() + "</order_type_code>");
            messageSend.Append("<order_type_name>" + dt_list_row["出库单类型"].ToString().Trim() + "</order_type_name>");
            messageSend.Append("<LogisticProviderId>" + dt_list_row["快递代码"].ToString().Trim() + "</LogisticProviderId>");
            messageSend.Append("<LogisticProviderName>" + dt_list_row["快递公司"].ToString().Trim() + "</LogisticProviderName>");
            messageSend.Append("<receiver_code>" + dt_list_row["收货方编码"].ToString().Trim() + "</receiver_code>");
            messageSend.Append("<receiver_name>" + dt_list_row["收货方名称"].ToString().Trim() + "</receiver_name>");
            messageSend.Append("<consignee>" + dt_list_row["收货人"].ToString().Trim() + "</consignee>");
            messageSend.Append("<post_code>" + dt_list_row["邮政编码"].ToString().Trim() + "</post_code>");
            messageSend.Append("<phone>" + dt_list_row["电话"].ToString().Trim() + "</phone>");
            messageSend.Append("<address>" + SpecialCharReplace(dt_list_row["address"].ToString().Trim()) + "</address>");
            messageSend.Append("<sku_count>" + dt_item_row.Length + "</sku_count>");
            messageSend.Append("<remark>" + SpecialCharReplace(dt_list_row["备注"].ToString().Trim()) + "</remark>");
            messageSend.Append("<details>");

            int commodityCount = 0;
            int i = 0;
            foreach (DataRow dr in dt_item_row)
            {
                int itemCount = 0;
                if (!int.TryParse(dr["itemCount"].ToString(), out itemCount))
                {
                    error = "单据：" + dr["ac0018"] + "；条形码：" + dr["spuCode"] + "--该产品的数量不符合规范，请改正";
                    return null;
                }

                commodityCount += itemCount;
                i++;

                messageSend.Append("<detail>");
                messageSend.Append("<sku_code>" + dr["spuCode"] + "</sku_code>");
                messageSend.Append("<count>" + itemCount + "</count>");
                messageSend.Append("<junk_count>0</junk_count>");
                messageSend.Append("<line_seq>" + i.ToString() + "</line_seq>");
                messageSend.Append("</detail>");
            }
            messageSend.Append("</details>");

            messageSend.Append("<count>" + commodityCount + "</count>");
            messageSend.Append("</RequestOrder>");

            return messageSend.ToString();
        }

        #endregion

        #region 入库单
        /// <summary>
        /// 邮政入库单
        /// </summary>
        public void EMSStoreOrderUpload(DataTable dt_List, DataTable dt_Item)
        {
            // Batches and posts inbound receipts in the same way as EMSOrderUpload, keyed by 出入库单号
            // in both tables and sent to WmsStockInNotice. Unlike the outbound method, it has no
            // try/finally and no timing, and every successful row is marked 已导入.
            int total = dt_List.Rows.Count;
            int i = 0;
            int y = 0;
            int p = 0;

            DataTable dt_list = dt_List.Clone();
            foreach (DataRow dtRow in dt_List.Rows)
            {
                // Same flush rule as the outbound upload: batches of ThreadNum + 1 rows, with the
                // final row closing a shorter batch.
                if (dt_list.Rows.Count < ThreadNum && i < total - 1)
                {
                    dt_list.ImportRow(dtRow);
                    i++;
                    Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                }
                else
                {
                    dt_list.ImportRow(dtRow);
                    i++;
                    Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                    UpdateResult.Clear();
                    foreach (DataRow dt_list_row in dt_list.Rows)
                    {
                        string message = string.Empty;
                        // The filter concatenates the receipt number directly into the expression,
                        // so the detail rows must carry the identical 出入库单号 text.
                        DataRow[] drItem = dt_Item.Select("出入库单号='" + dt_list_row["出入库单号"] + "'");
                        DataRow[] dr_list = dt_List.Select("出入库单号='" + dt_list_row["出入库单号"] + "'");
                        if (!(drItem.Length > 0))
                        {
                            p++;
                            dr_list[0]["操作结果"] = "操作失败！失败原因：没有产品明细。";
                            continue;
                        }

                        // StoreToXml sets message only for a non-integer 库存数量. Such a receipt is
                        // marked failed and never posted.
                        string responseString = StoreToXml(dt_list_row, drItem, out message);
                        if (message != null && message.Length > 0)
                        {
                            p++;
                            dr_list[0]["操作结果"] = "操作失败！失败原因：" + message;
                            continue;
                        }
                        // The content is signed and sent without the '+' to '^' replacement that
                        // the outbound upload applies.
                        string signType = MD5Method(responseString, MD5key, encoding, MD5Type);
                        string PostParameterStr = string.Format("appkey={0}&notify_time={1}&service={2}&sign={3}&content={4}", PublicCls.publicModel.SetKey3,
                            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "WmsStockInNotice", signType, responseString);
                        ThreadMethod(PostParameterStr, dt_list_row["出入库单号"].ToString());
                    }
                    // Each reply is matched back to its dt_List row by receipt number. The
                    // ClsOperEx call is passed the 出库单更新 label here as well.
                    foreach (string listOrder in UpdateResult.Keys)
                    {
                        string message = string.Empty;
                        UpdateResult.TryGetValue(listOrder, out message);
                        DataRow[] dr_list = dt_List.Select("出入库单号='" + listOrder + "'");
                        DataRow[] dr_Item = dt_Item.Select("出入库单号='" + listOrder + "'");
                        ClsOperEx OP = new ClsOperEx(PublicCls.storeType, listOrder, PublicCls.publicModel.SetKey2, "", "", message, "出库单更新", UserName, DBSwitch);
                        // On success, the recorded SKU and quantity lists come from 商品条形码 and 库存数量
                        // in the receipt's detail rows.
                        if (!string.IsNullOrEmpty(message) && message.ToLower().Contains("<success>t</success>"))
                        {

                            y++;

                            wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "入库单更新", "", "成功", "1", "", "",
                               listOrder, "已导入", PublicCls.storeType, getStringFenge(dr_Item, "商品条形码"), getStringFenge(dr_Item, "库存数量"),
                               message, out errmsg);
                            dr_list[0]["操作结果"] = "操作成功";
                            dr_list[0]["同步标记"] = "已导入";


                        }
                        else
                        {
                            dr_list[0]["操作结果"] = "操作失败！失败原因：" + message;
                        }
                    }

                    // The batch state is reset only when the loop above completes. An exception in
                    // the loop leaves dt_list and UpdateResult filled.
                    dt_list.Clear();
                    p = 0;
                    UpdateResult.Clear();
                }
            }

            // The 出入库单更新 label matches the one used at the end of the outbound upload.
            wuliuds.GetData("", DBSwitch, UserName, "出入库单更新", PublicCls.storeType, "", out errmsg);
            Progress(1, 1, "同步已完成,本次操作成功" + y + "条,失败" + (total - y) + "条,详情请查看操作结果");
        }

        /// <summary>
        /// Builds the &lt;RequestASN&gt; receipt XML. Header values are inserted untrimmed, and
        /// only remark and sku_name pass through SpecialCharReplace. Each detail row carries a
        /// 1-based line_seq, the barcode, name, code, unit price and plan_count. The total of
        /// plan_count values goes into &lt;count&gt;.
        /// </summary>
        string StoreToXml(DataRow DR, DataRow[] DRItem, out string error)
        {
            StringBuilder messageSend = new StringBuilder();
            messageSend.Append("<RequestASN>");
            messageSend.Append("<warehouse_code>" + PublicCls.publicModel.SetKey1 + "</warehouse_code>");
            messageSend.Append("<owner_code>" + PublicCls.publicModel.SetKey2 + "</owner_code>");
            messageSend.Append("<asn_id>" + DR["出入库单号"].ToString() + "</asn_id>");
            messageSend.Append("<order_type_code>" + DR["入库单类型编码"].ToString() + "</order_type_code>");
            messageSend.Append("<order_type_name>" + DR["入库单类型名称"].ToString() + "</order_type_name>");
            messageSend.Append("<sale_order_id>" + DR["订单编码"].ToString() + "</sale_order_id>");
            messageSend.Append("<sender_code>" + DR["发货方编码"].ToString() + "</sender_code>");
            messageSend.Append("<sender_name>" + DR["发货方名称"].ToString() + "</sender_name>");
            messageSend.Append("<sender_contact>" + DR["发货方联系人"].ToString() + "</sender_contact>");
            messageSend.Append("<sender_phone>" + DR["发货方联系电话"].ToString() + "</sender_phone>");
            messageSend.Append("<logisticproviderid>" + DR["物流公司编码"].ToString() + "</logisticproviderid>");
            messageSend.Append("<tms_order_code>" + DR["运单号"].ToString() + "</tms_order_code>");
            messageSend.Append("<logisticprovidername>" + DR["运输公司名称"].ToString() + "</logisticprovidername>");
            messageSend.Append("<send_time>" + DR["发货时间"].ToString() + "</send_time>");
            messageSend.Append("<pre_arrive_time>" + DR["预计到达的时间"].ToString() + "</pre_arrive_time>");
            messageSend.Append("<sku_count>" + DRItem.Length + "</sku_count>");
            // sku_count is the number of detail rows, not the sum of their quantities.
            messageSend.Append("<remark>" + SpecialCharReplace(DR["备注"].ToString()) + "</remark>");
            messageSend.Append("<details>");

            int commodityCount = 0;
            int i = 0;
            // 库存数量 must parse as an int. A value such as "2.0" or "" returns null, with an error
            // naming the receipt, product and barcode.
            foreach (DataRow dr in DRItem)
            {
                int itemCount = 0;
                if (!int.TryParse(dr["库存数量"].ToString(), out itemCount))
                {
                    error = "单号：" + DR["出入库单号"].ToString() + ";产品名称：" + dr["产品名称"].ToString() + ";条形码：" + dr["商品条形码"].ToString() + "--入库数量不符合规范，请改正";
                    return null;
                }
                commodityCount += itemCount;
                i++;

                messageSend.Append("<detail>");
                messageSend.Append("<line_seq>" + i.ToString() + "</line_seq>");
                messageSend.Append("<sku_code>" + dr["商品条形码"].ToString() + "</sku_code>");
                messageSend.Append("<sku_name>" + SpecialCharReplace(dr["产品名称"].ToString()) + "</sku_name>");
                messageSend.Append("<bar_code>" + dr["产品编码"].ToString() + "</bar_code>");
                // The dimension, weight, colour, size, spec and package tags are always sent
                // empty, and unit is always 个.
                messageSend.Append("<length></length>");
                messageSend.Append("<width></width>");
                messageSend.Append("<height></height>");
                messageSend.Append("<weight></weight>");
                messageSend.Append("<unit>个</unit>");
                messageSend.Append("<color></color>");
                messageSend.Append("<size></size>");
                messageSend.Append("<spec1></spec1>");
                messageSend.Append("<spec2></spec2>");
                messageSend.Append("<spec3></spec3>");
                messageSend.Append("<package_num></package_num>");
                messageSend.Append("<package_lenght></package_lenght>");
                messageSend.Append("<package_width></package_width>");
                messageSend.Append("<package_height></package_height>");
                messageSend.Append("<package_weight></package_weight>");
                messageSend.Append("<package_price></package_price>");
                messageSend.Append("<price>" + dr["商品单价"].ToString() + "</price>");
                messageSend.Append("<plan_count>" + itemCount.ToString() + "</plan_count>");
                messageSend.Append("<remark></remark>");
                messageSend.Append("</detail>");
            }
            messageSend.Append("</details>");

            messageSend.Append("<count>" + commodityCount + "</count>");
            messageSend.Append("</RequestASN>");
            // error is assigned on both return paths, so callers can test its length without a
            // null check.
            error = string.Empty;
            return messageSend.ToString();
        }


        #endregion

        #region 取消订单上传
        /// <summary>
        /// Posts one cancellation per row, with no batching, then applies every reply after all
        /// rows are sent. A reply counts as success if it contains &lt;success&gt;t&lt;/success&gt;
        /// or 已经被撤销.
        /// </summary>
        public void EMSCancelOrder(DataTable DaTa)
        {
            int total = DaTa.Rows.Count;
            int i = 0;
            int y = 0;
            // Cleared once for the whole run, so UpdateResult can hold replies for every row in
            // DaTa when the result loop starts.
            UpdateResult.Clear();
            foreach (DataRow dtRow in DaTa.Rows)
            {
                i++;
                Progress(total, i, string.Format("当前第{0}条，共{1}条", i, total));
                string message = string.Empty;
                string ResponseString = string.Empty;
                ResponseString = OrderCannelToXml(dtRow);

                string signType = MD5Method(ResponseString, MD5key, encoding, MD5Type);
                string PostParameterStr = string.Format("appkey={0}&notify_time={1}&service={2}&sign={3}&content={4}", PublicCls.publicModel.SetKey3,
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "WmsOrderCancelNotice", signType, ResponseString);
                ThreadMethod(PostParameterStr, dtRow["订单编码"].ToString());
            }

            // Matches each reply to DaTa by 订单编码. The success record passes empty SKU and count
            // lists.
            foreach (string listOrder in UpdateResult.Keys)
            {
                //订单编码
                string message = string.Empty;
                UpdateResult.TryGetValue(listOrder, out message);
                DataRow[] dr_list = DaTa.Select("订单编码='" + listOrder + "'");
                ClsOperEx OP = new ClsOperEx(PublicCls.storeType, listOrder, PublicCls.publicModel.SetKey2, "", "", message, "取消订单更新", UserName, DBSwitch);

                // A reply that reports the order as already cancelled (已经被撤销) counts as success,
                // so repeating a cancellation does not mark the row failed.
                if (!string.IsNullOrEmpty(message) && (message.ToLower().Contains("<success>t</success>")
                    || message.ToLower().Contains("已经被撤销")))
                {

                    y++;
                    dr_list[0]["操作结果"] = "操作成功！";
                    wuliuds.InsertInterOrder(this.DBSwitch, this.UserName, "", "取消订单更新", "", "成功", "1", "", "",
                    listOrder, "已导入", PublicCls.storeType, "", "",
                    message, out errmsg);


                }
                else
                {
                    dr_list[0]["操作结果"] = "操作失败！返回信息：" + message + ";错误信息：" + message;
                }
            }
            // Runs once, with the 取消订单更新 label, after every reply has been applied.
            wuliuds.GetData("", DBSwitch, UserName, "取消订单更新", PublicCls.storeType, "", out errmsg);
            Progress(1, 1, "订单取消已完成,本次操作成功" + y + "条,失败" + (total - y) + "条,详情请查看操作结果");

        }

        /// <summary>
        /// Builds a &lt;RequestCancelOrder&gt; holding only the warehouse code, owner code and the
        /// trimmed order number.
        /// </summary>
        string OrderCannelToXml(DataRow dt_list_row)
        {
            StringBuilder messageSend = new StringBuilder();
            messageSend.Append("<RequestCancelOrder>");
            messageSend.Append("<warehouse_code>" + PublicCls.publicModel.SetKey1 + "</warehouse_code>");
            messageSend.Append("<owner_code>" + PublicCls.publicModel.SetKey2 + "</owner_code>");
            messageSend.Append("<order_id>" + dt_list_row["订单编码"].ToString().Trim() + "</order_id>");
            messageSend.Append("</RequestCancelOrder>");

            return messageSend.ToString();
        }
        #endregion


        #region 公共方法
        /// <summary>
        /// Hashes message followed by key, giving MD5(message + key), and then Base64-encodes the
        /// resulting hex text rather than the raw digest bytes. Both steps use the same encoding
        /// name.
        /// </summary>
        string MD5Method(string message, string key, string encoding, string type)
        {
            if (string.IsNullOrEmpty(key))
            {
                return Base64(GetMD5Str(message, encoding, type), encoding);
            }
            else
            {
                return Base64(GetMD5Str(message + key, encoding, type), encoding);
            }
        }
        /// <summary>
        /// Hashes the message bytes in the given encoding and returns the digest as lowercase hex.
        /// </summary>
        string GetMD5Str(string message, string encoding, string type)
        {
            string Message = message;
            string mdhes = "";
            MD5 md5 = MD5.Create();
            Encoding enc = Encoding.GetEncoding(encoding);
            byte[] bytes = md5.ComputeHash(enc.GetBytes(Message));
            // With type "1", each byte is formatted without padding, so 0x0A becomes "a" and the
            // string can be shorter than 32 characters. Any other type pads each byte to two
            // digits ("0a"), giving exactly 32 characters.
            for (int i = 0; i < bytes.Length; i++)
            {
                if (type == "1")
                {
                    mdhes += bytes[i].ToString("x");
                }
                else
                {
                    mdhes += bytes[i].ToString("x2");
                }
            }
            return mdhes;
        }
        /// <summary>
        /// Converts the text to bytes in the named encoding and returns their Base64 form. A
        /// 32-character hex string becomes 44 Base64 characters.
        /// </summary>
        string Base64(string message, string encoding)
        {
            return Convert.ToBase64String(Encoding.GetEncoding(encoding).GetBytes(message));
        }
        /// <summary>
        /// Wraps the post string and order ID in an EMSParameter and runs GoWebRequest.HttpRequest
        /// on a new thread.
        /// </summary>
        void ThreadMethod(string ResponseString, string OrderID)
        {
            EMSParameter EMSPara = new EMSParameter();
            EMSPara.ParameterStr = ResponseString;
            EMSPara.OrderID = OrderID;
            GoWebRequest go = new GoWebRequest();
            Thread OperationThread = new Thread(new ParameterizedThreadStart(go.HttpRequest));
            OperationThread.Start(EMSPara);
            // Join blocks the caller until the request thread ends, so requests never overlap and
            // the batch loops can read UpdateResult right after the last call.
            OperationThread.Join();

        }



        /// <summary>
        /// 去掉xml文件中的特殊字符串
        /// </summary>
        string SpecialCharReplace(string Message)
        {
            // Removes every occurrence of each listed character instead of escaping it. For
            // example, "A&B/1#" becomes "AB1". A null Message would throw at the first Replace.
            string[] str = { "&", "<", ">", "/", "+", "%", "#" };
            foreach (string s in str)
            {
                Message = Message.Replace(s, "");
            }
            return Message;

        }
        #endregion
    }
}
