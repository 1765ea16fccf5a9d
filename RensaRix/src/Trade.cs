/*
 * Downloads orders and their line items from a remote order API, which is driven by a
 * configuration row, and loads them into DataTables. TradeInit reads the credentials. Every
 * request is a dictionary of fixed parameters, an XML req_data body and an HMAC signature over
 * app_key, auth_code and req_data. GetTrade makes one list call and parses the order ids into
 * MyTradeList_temp with AddListXml. GetTradesInfo then runs GetTradeInfo on a worker thread, which
 * asks for details in batches of page_size ids and copies the filled tables into MyTradeList and
 * MyTradeInfo. GetTradeClient follows the same detail path for a single given order id.
 */
using DortaRo;
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace RensaRix
{
    /// <summary>
    /// Order downloader. The three DataTable fields are shared state: GetTrade or GetTradeClient
    /// must create them before AddListXml or GetTradeInfo touches them.
    /// </summary>
    public class Trade : EdbDataCheck, ITrade
    {
        /// <summary>
        /// Batch size: the number of order ids sent in one detail request, and the divisor in the
        /// page-count formula in GetTrade.
        /// </summary>
        private const int page_size = 20;
        /// <summary>
        /// Passes the row to the inherited Set with the download label and batch id, then derives
        /// the list and detail file names from the base paths. It also copies app_key, auth_secret
        /// and auth_code from Init.InitTradeList into fields, and a key that is missing leaves its
        /// field null. The returned dictionary still holds auth_secret, so each caller removes it
        /// after signing.
        /// </summary>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            Set(dr, "订单下载", runbatch);
            fileName2 = filepath + "订单明细";
            this.filename_detail = this.filepath_base + "订单明细";
            this.filename_list = this.filepath_base + "订单下载";
            Dictionary<string, string> Initdic = Init.InitTradeList(dr);
            Initdic.TryGetValue("app_key", out app_key);
            Initdic.TryGetValue("auth_secret", out auth_secret);
            Initdic.TryGetValue("auth_code", out auth_code);
            return Initdic;
        }

        private const string step1 = "订单列表下载中";
        private const string step2 = "订单详情下载中";
        private string app_key;
        private string auth_secret;
        private string auth_code;
        string fileName2;

        DataTable MyTradeList;
        DataTable MyTradeList_temp;
        DataTable MyTradeInfo;

        /// <summary>
        /// Makes one list request only to count results, then hands the count to PageSplit. Returns
        /// null when the right check reports an error, and in that case split_Time and split_TimeB
        /// stay 0.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            Dictionary<int, int> k_p = new Dictionary<int, int>();
            errmsg = null;
            split_Time = split_TimeB = 0;
            Dictionary<string, string> queryDic = TradeInit(dr, null);
            string req_data = this.GetListXml(dr, status);
            queryDic.Add("method", "icbcb2c.order.list");
            queryDic.Add("req_sid", GetRadom());
            queryDic.Add("version", "1.0");
            queryDic.Add("format", "xml");
            // SHA256 here returns the formatted local time text itself, so the timestamp parameter
            // is the plain "yyyy-MM-dd HH:mm:ss" string.
            queryDic.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            queryDic.Add("req_data", req_data);
            // The signed text is exactly "app_key=…&auth_code=…&req_data=…" in that order, keyed
            // with auth_secret. Changing the order or the encoding of any part changes the
            // signature.
            queryDic.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
            // The secret is used only for signing. It is removed before the dictionary goes to
            // CheckRight and to the HTTP call.
            queryDic.Remove("auth_secret");
            //权限测试 
            Check.CheckRight(queryDic, app_key, this.filename, out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                Log.WriteLogs("工商银行权限检查", "", "工商银行权限检查", errmsg, this.filename + "\\" + "工商银行权限检查", false);
                return null;
            }
            //页码测试
            StringBuilder countstr = new StringBuilder("");
            string errMsg = null;
            // RetryApi retries up to retryMax times. Its error text goes into errMsg and is not
            // checked here; only the returned body is inspected.
            countstr.Append(JsonRestClient.RetryApi(queryDic, "", "icbcb2c.order.list", retryMax, app_key, filename, filename_list, null, out errMsg));
            int Count = 0;

            try
            {
                // A body without "order_list" leaves Count at 0 and skips parsing. A body that
                // contains it but is not valid XML ends in the catch below, which logs it and also
                // leaves Count where it was.
                if (countstr.ToString().Contains("order_list"))
                {
                    XmlDocument doc_c = new XmlDocument();
                    doc_c.XmlResolver = null;
                    doc_c.LoadXml(countstr.ToString());
                    XmlNodeList order_List = null;
                    order_List = doc_c.GetElementsByTagName("order_list");
                    foreach (XmlNode no_c in order_List)
                    {
                        // Count goes up once per order_list element that has an order child, not
                        // once per order. A response with one order_list holding 30 orders gives
                        // Count = 1.
                        if (no_c.SelectSingleNode("order") != null)
                        {
                            Count++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("工商银行订单", "", "同步订单", "异常：" + ex.Message + countstr, filename + "\\工商银行分页异常", false);
            }

            string sync_status;
            // Only the exact mode "同步订单" is passed to PageSplit as the incremental marker "增量".
            // Every other mode passes an empty string.
            if (dr["同步方式"].ToString() == "同步订单")
            { sync_status = "增量"; }
            else
            { sync_status = string.Empty; }

            Dictionary<int, int> page_dic = new Dictionary<int, int>();
            page_dic = PageSplit(Count, page_size, sync_status, out split_Time, out split_TimeB);
            return page_dic;
        }

        /// <summary>
        /// 获取订单数据
        /// </summary>
        /// <param name="dr">系统配表</param>
        /// <param name="status">WAIT_SELLER_SEND_SOODS等待发货</param>
        /// <param name="runbatch">同步批次号</param>
        /// <returns>DataSet</returns>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            // Fetches the order list and, unless is_Guard is set, the details of each order.
            // Success returns a DataSet holding an order table and an item table; every failure
            // returns null and sets result.errmsg or logs. The credential fields must already be
            // filled by an earlier TradeInit, for example through GetPageSplit, because they are
            // checked before this method calls TradeInit.
            result = new Trade_Result();
            result.runmsg = "";
            int totalRow = 0;
            int total_pages = 0;
            try
            {
                int K_Start = 0;
                Int32.TryParse(getRowColValue(dr, "开始页码"), out K_Start);
                // The end page comes from the config column. Text that fails to parse, or a value
                // of 0, becomes 100 on the next line. A start page of 0 becomes 1.
                Int32.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0) page_Max_do = 100;
                if (K_Start == 0) K_Start = 1;
                // On a fresh instance these fields are still null at this point, so calling this
                // method first ends here with the credential error.
                if (string.IsNullOrEmpty(app_key) || string.IsNullOrEmpty(auth_secret) || string.IsNullOrEmpty(auth_code))
                {
                    result.errmsg = "授权码填写错误";
                    return null;
                }
                Dictionary<string, string> queryDic = TradeInit(dr, null);
                string req_data = this.GetListXml(dr, status);
                queryDic.Add("method", "icbcb2c.order.list");
                queryDic.Add("req_sid", GetRadom ());
                queryDic.Add("version", "1.0");
                queryDic.Add("format", "xml");
                queryDic.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                queryDic.Add("req_data", req_data);
                queryDic.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
                queryDic.Remove("auth_secret");

                //权限测试 
                Check.CheckRight(queryDic, app_key, this.filename, out result.errmsg);
                if (!string.IsNullOrEmpty(result.errmsg))
                {
                    Log.WriteLogs("工商银行权限检查", "", "工商银行权限检查", result.errmsg, this.filename + "\\" + "工商银行权限检查", false);
                    return null;
                }
                result.filepath = this.filepath;
                FileIO.CreateFilePath(this.filepath);
                //筛选同步
                StringBuilder itemstr = new StringBuilder("");
                string errMsg = null;
                DataSet ds_goods = new DataSet();

                // Fresh tables from DataSchemas are created on every call, so rows from an earlier
                // run are never merged into this one.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
                itemstr.Append(JsonRestClient.RetryApi(queryDic, "", "icbcb2c.order.list", retryMax, app_key, filename, filename_list, null, out errMsg));

                // Success is recognised by plain text matching of "<ret_msg>OK</ret_msg>" in the
                // body, not by parsing. A successful body that is formatted differently counts as
                // a failure and returns null.
                if (!string.IsNullOrEmpty(itemstr.ToString()) && itemstr.ToString().Contains("<ret_msg>OK</ret_msg>"))
                {
                    //解析获取到的xml
                    AddListXml(itemstr.ToString());
                    // Page count formula: totalRow / 20 + 1 with integer division, so 45 rows
                    // would give 2 + 1 = 3. totalRow is a local that is still 0 here, so page_Max
                    // becomes 1.
                    page_Max = totalRow / page_size + 1;
                    // In guard mode no detail requests are made. The caller gets the bare list
                    // rows (id, created, modified, status) and the still empty item table.
                    if (!is_Guard)
                    {
                        //获取订单详情
                        GetTradesInfo();
                        // After GetTradesInfo these fields point to the copies that GetTradeInfo
                        // made, not to the tables created above.
                        ds_goods.Tables.Add(MyTradeList);
                        ds_goods.Tables.Add(MyTradeInfo);
                    }
                    else
                    {
                        ds_goods.Tables.Add(MyTradeList_temp);
                        ds_goods.Tables.Add(MyTradeInfo);
                    }
                    return ds_goods;
                }
                else
                {
                    totalRow = 0;
                    page_Max = 1;
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the flow above, including one thrown while parsing the list
                // XML, lands here. The result fields are blanked and the config row is handed to
                // UpdateRowSource with "正常" for the sync mode column, then null is returned.
                Log.WriteLogs("工商银行同步订单异常", "", "工商银行同步订单异常", "工商银行同步订单异常,时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "批次号：" + runbatch + ex.ToString(), this.filename + "\\rundebug.log", false);
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }

        private void GetTradesInfo()
        {
            // Fixed at one thread, so a single worker runs GetTradeInfo with index 0 and the loops
            // below start and join exactly that thread. With more threads, every worker would read
            // and replace the same shared tables.
            this.ThreadNum = 1;
            try
            {
                #region 多线程处理
                int failNum_info;
                // failNum_info and failrequest are filled from the detail-use log file, but the
                // workers below do not receive them.
                DataTable failrequest = GetFailRequest(filepath_base + "订单明细_use.txt", out failNum_info);
                ParameterizedThreadStart[] parstart = new ParameterizedThreadStart[ThreadNum];
                Thread[] threadRequest = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    parstart[i] = new ParameterizedThreadStart(GetTradeInfo);
                    threadRequest[i] = new Thread(parstart[i]);
                    threadRequest[i].IsBackground = true;
                    threadRequest[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    // Join blocks until the worker has finished, so the caller reads MyTradeList
                    // and MyTradeInfo only after GetTradeInfo has replaced them.
                    if (threadRequest[i].IsAlive)
                        threadRequest[i].Join();
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), this.filepath_base + "\\运行错误", false);
            }
        }

        /// <summary>
        /// 获取订单详细数据
        /// </summary>
        public void GetTradeInfo(Object o)
        {
            // Worker body; the argument o is the thread index and is not read. It joins the listed
            // order ids into batches, fetches each batch's details, fills the matching list rows
            // and the item rows, and finally publishes copies of both tables. If an exception
            // reaches the outermost catch, the copy step is skipped and the fields keep the tables
            // they held before.
            try
            {

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList itemlist = null;

                // A copy of the schema only, so the item rows are built in a private table and
                // only become visible through the copy at the end.
                DataTable MyTradeInfo_Temp = MyTradeInfo.Clone();
                StringBuilder sbname = new StringBuilder();

                int i = 1;
                foreach (DataRow dr_d in MyTradeList_temp.Rows)
                {
                    // Ids are joined with "," and every 20th id is followed by "|" instead, while
                    // the last id gets no separator at all. With 45 ids, splitting on '|' gives
                    // the groups 1–20, 21–40 and 41–45. With exactly 40 ids, id 40 is the last
                    // one, so no empty trailing group appears.
                    if (i == MyTradeList_temp.Rows.Count)
                        sbname.Append(dr_d["订单编号"].ToString());
                    else
                    {
                        if (i % page_size == 0)
                            sbname.Append(dr_d["订单编号"].ToString() + "|");
                        else
                            sbname.Append(dr_d["订单编号"].ToString() + ",");
                    }
                    i++;
                }
                // When the list table has no rows, no request is made and nothing is copied.
                // MyTradeList and MyTradeInfo stay as they were.
                if (sbname.ToString() != string.Empty)
                {
                    string[] tids = sbname.ToString().Split('|');
                    for (int z = 0; z < tids.Length; z++)
                    {
                        string tid = tids[z];
                        string itemstr = GetSingleTrade(tid);
                        // A detail response that is not XML throws here, outside the per-batch
                        // try, so it ends in the outermost catch and no batch result is published.
                        doc.LoadXml(itemstr);
                        itemlist = doc.GetElementsByTagName("order");

                        try
                        {
                            //订单行
                            foreach (XmlNode node in itemlist)
                            {
                                try
                                {
                                    // Finds the list row for this order id, with single quotes
                                    // doubled for the Select filter syntax. Detail orders that
                                    // have no list row are skipped.
                                    DataRow[] drds = MyTradeList_temp.Select("订单编号='" + node.SelectSingleNode("order_id").InnerText.Replace("'", "''") + "'");
                                    if (drds.Length == 0) continue;
                                    DataRow dr = drds[0];

                                    dr["订单编号"] = node.SelectSingleNode("order_id").InnerText;
                                    dr["订单创建时间"] = node.SelectSingleNode("order_create_time").InnerText;
                                    dr["订单状态"] = node.SelectSingleNode("order_status").InnerText;
                                    dr["交易状态"] = node.SelectSingleNode("order_status").InnerText;
                                    dr["买家留言"] = node.SelectSingleNode("order_buyer_remark").InnerText;
                                    dr["订单备注"] = node.SelectSingleNode("order_seller_remark").InnerText;
                                    dr["买家会员名"] = node.SelectSingleNode("order_buyer_id").InnerText;
                                    dr["平台代金券"] = node.SelectSingleNode("order_coupon_amount").InnerText;
                                    // Only the first product's refund state is stored on the order
                                    // row; each item row gets its own further down.
                                    dr["退款状态"] = node.SelectSingleNode("products/product/refund_process").InnerText;
                                    double totaldiscount = 0;
                                    double coupon_amount = 0;
                                    //商户减免
                                    if (node.SelectNodes("discounts/discount").Count > 0)
                                    {
                                        XmlNodeList xnl = node.SelectNodes("discounts/discount");
                                        foreach (XmlNode xn in xnl)
                                        {
                                            string discount_type = xn.SelectSingleNode("discount_type").InnerText;
                                            // Amounts of discount types 03, 06, 07 and 08 are
                                            // summed as merchant discount. Type 09 is assigned
                                            // rather than added, so with several type 09 entries
                                            // the last one wins. An empty amount counts as 0.
                                            if (discount_type == "03" || discount_type == "06" || discount_type == "07" || discount_type == "08")
                                            {
                                                totaldiscount += double.Parse(xn.SelectSingleNode("discount_amount").InnerText == "" ? "0" : xn.SelectSingleNode("discount_amount").InnerText);
                                            }
                                            if (discount_type == "09")
                                            {
                                                coupon_amount = double.Parse(xn.SelectSingleNode("discount_amount").InnerText == "" ? "0" : xn.SelectSingleNode("discount_amount").InnerText);
                                            }
                                        }
                                    }
                                    string coupon = node.SelectSingleNode("order_credit_amount").InnerText == "" ? "0" : node.SelectSingleNode("order_credit_amount").InnerText;
                                    //整单优惠
                                    dr["整单优惠"] =totaldiscount;
                                    // Platform share = coupon column + credit amount + the type 09
                                    // amount. For example 10 + 5 + 3 gives 18.
                                    dr["平台承担优惠"] = double.Parse(dr["平台代金券"].ToString() == "" ? "0" : dr["平台代金券"].ToString()) + double.Parse(coupon) + double.Parse(coupon_amount.ToString());
                                    // An empty order_credit_amount was already turned into "0"
                                    // above, so this parse only fails on non-numeric text.
                                    dr["买家实际支付积分"] = double.Parse(coupon);
                                    // The invoice, payment, consignee and products sections are
                                    // read only when the element has children. The element itself
                                    // must exist, or SelectSingleNode returns null and the order
                                    // fails.
                                    if (node.SelectSingleNode("invoice").ChildNodes.Count > 0)
                                    {
                                        //发票抬头 
                                        dr["发票类型"] = node.SelectSingleNode("invoice").SelectSingleNode("invoice_type").InnerText;
                                        dr["发票抬头"] = node.SelectSingleNode("invoice").SelectSingleNode("invoice_title").InnerText;
                                        dr["发票内容"] = node.SelectSingleNode("invoice").SelectSingleNode("invoice_content").InnerText;
                                    }
                                    if (node.SelectSingleNode("payment").ChildNodes.Count > 0)
                                    {
                                        //付款信息
                                        dr["订单付款时间"] = node.SelectSingleNode("payment").SelectSingleNode("order_pay_time").InnerText;
                                        dr["买家应付邮费"] = node.SelectSingleNode("payment").SelectSingleNode("order_freight").InnerText;
                                        string pay = node.SelectSingleNode("payment").SelectSingleNode("order_pay_amount").InnerText;
                                        dr["总金额"] = dr["买家应付货款"] = pay;
                                        // Buyer paid = pay amount + credit amount, for example 100
                                        // + 5 = 105. An empty order_pay_amount would throw here,
                                        // because it is not defaulted.
                                        dr["买家实际支付金额"] = double.Parse(pay) + double.Parse(coupon);

                                    }
                                    //收获地址
                                    if (node.SelectSingleNode("consignee").ChildNodes.Count > 0)
                                    {
                                        XmlNode xnk = node.SelectSingleNode("consignee");
                                        string province = "";
                                        string city = "";
                                        string district = "";
                                        string zipcode = "";
                                        string address = "";

                                        dr["收货人姓名"] = xnk.SelectSingleNode("consignee_name").InnerText;
                                        dr["收货人省份"] = province = xnk.SelectSingleNode("consignee_province").InnerText;
                                        dr["收货人城市"] = city = xnk.SelectSingleNode("consignee_city").InnerText;
                                        dr["收货人地区"] = district = xnk.SelectSingleNode("consignee_district").InnerText;
                                        dr["收货人邮编"] = zipcode = xnk.SelectSingleNode("consignee_zipcode").InnerText;
                                        address = xnk.SelectSingleNode("consignee_address").InnerText;
                                        // Full address text is "province city district
                                        // address(zipcode)", for example "P C D Street 1(100000)".
                                        // The consignee_total_address field is stored separately
                                        // in the next column.
                                        dr["收货人详细地址"] = province + " " + city + " " + district + " " + address + "(" + zipcode + ")";
                                        dr["收货地址"] = xnk.SelectSingleNode("consignee_total_address").InnerText;
                                        dr["联系手机"] = xnk.SelectSingleNode("consignee_mobile").InnerText;
                                        dr["联系电话"] = xnk.SelectSingleNode("consignee_phone").InnerText;
                                    }
                                    if (node.SelectSingleNode("products").ChildNodes.Count > 0)
                                    {
                                        XmlNodeList xnl_2 = node.SelectNodes("products/product");
                                        foreach (XmlNode xn_2 in xnl_2)
                                        {
                                            //详情
                                            DataRow dr_goods = MyTradeInfo_Temp.NewRow();

                                            dr_goods["订单编号"] = node.SelectSingleNode("order_id").InnerText;//订单编号
                                            dr_goods["商品编号"] = xn_2.SelectSingleNode("product_id").InnerText;//商品编号
                                            dr_goods["SKU编号"] = xn_2.SelectSingleNode("product_sku_id").InnerText;//SKU编号
                                            dr_goods["外部系统编号"] = xn_2.SelectSingleNode("product_code").InnerText;//外部系统编号
                                            dr_goods["商家编码"] = xn_2.SelectSingleNode("product_code").InnerText;//商家编码
                                            dr_goods["购买数量"] = xn_2.SelectSingleNode("product_number").InnerText;//购买数量
                                            dr_goods["标题"] = xn_2.SelectSingleNode("product_name").InnerText;//标题
                                            dr_goods["单价"] = xn_2.SelectSingleNode("product_price").InnerText;//单价
                                            dr_goods["退款状态"] = xn_2.SelectSingleNode("refund_process").InnerText;//退款状态

                                            MyTradeInfo_Temp.Rows.Add(dr_goods);

                                            //赠品
                                            if (xn_2.SelectSingleNode("giftproducts").ChildNodes.Count > 0)
                                            {
                                                XmlNodeList gift = xn_2.SelectNodes("giftproducts/giftproduct");
                                                foreach (XmlNode xn_2_1 in gift)
                                                {
                                                    DataRow dr_goods_2 = MyTradeInfo_Temp.NewRow();
                                                    dr_goods_2["商品编号"] = xn_2_1.SelectSingleNode("product_id").InnerText;
                                                    dr_goods_2["SKU编号"] = xn_2_1.SelectSingleNode("product_sku_id").InnerText;
                                                    dr_goods_2["商家编码"] = xn_2_1.SelectSingleNode("product_code").InnerText;
                                                    dr_goods_2["购买数量"] = xn_2_1.SelectSingleNode("product_number").InnerText;
                                                    dr_goods_2["标题"] = xn_2_1.SelectSingleNode("product_name").InnerText;
                                                    MyTradeInfo_Temp.Rows.Add(dr_goods_2);
                                                }
                                            }
                                            //优惠
                                            if (xn_2.SelectSingleNode("tringproducts").ChildNodes.Count > 0)
                                            {
                                                XmlNodeList tring = xn_2.SelectNodes("tringproducts/tringproduct");
                                                foreach (XmlNode xn_2_2 in tring)
                                                {
                                                    DataRow dr_goods_3 = MyTradeInfo_Temp.NewRow();
                                                    dr_goods_3["商品编号"] = xn_2_2.SelectSingleNode("product_id").InnerText;
                                                    dr_goods_3["SKU编号"] = xn_2_2.SelectSingleNode("product_sku_id").InnerText;
                                                    dr_goods_3["商家编码"] = xn_2_2.SelectSingleNode("product_code").InnerText;
                                                    dr_goods_3["购买数量"] = xn_2_2.SelectSingleNode("product_number").InnerText;
                                                    dr_goods_3["标题"] = xn_2_2.SelectSingleNode("product_name").InnerText;
                                                    dr_goods_3["单价"] = xn_2_2.SelectSingleNode("product_price").InnerText;
                                                    MyTradeInfo_Temp.Rows.Add(dr_goods_3);
                                                }
                                            }
                                        }
                                    }
                                    // Called only after every field of the order has been written,
                                    // so the stored check value is based on the whole order node's
                                    // text.
                                    EdbDataCheck.SetMd5Value(dr, node.InnerText, "校验码");
                                }
                                catch (Exception ex)
                                {
                                    Log.WriteLogs("", "", "", ex.ToString(), this.filepath_base + "\\运行错误", false);
                                    // One bad order empties the whole list table and stops this
                                    // batch. Later batches still run, but their Select finds no
                                    // rows, so every later order is skipped.
                                    MyTradeList_temp.Clear();
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLogs("", "", "", ex.ToString(), this.filepath_base + "\\运行错误", false);
                            // A failure outside the per-order handler empties both the list rows
                            // and the item rows gathered so far.
                            MyTradeList_temp.Clear();
                            MyTradeInfo_Temp.Clear();
                        }
                    }
                    // Copies are published rather than the working tables, so MyTradeList and
                    // MyTradeInfo get fresh instances after each run.
                    MyTradeList = MyTradeList_temp.Copy();
                    MyTradeInfo = MyTradeInfo_Temp.Copy();
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", "RensaRix.GetTradeInfo:" + ex.ToString()
                     + "\r\nMessage" + ex.Message + "\r\nInnerException" + (ex.InnerException != null ? ex.InnerException.ToString() : "") + "\r\nSource" + ex.Source + "\r\nStackTrace" + ex.StackTrace + "\r\nTargetSite" + ex.TargetSite
                    + "\r\n" + app_key + "\r\n", Application.StartupPath + "\\rundebug.log", false);
            }
        }

        /// <summary>
        /// 获取单笔订单
        /// </summary>
        public string GetSingleTrade(string tid)
        {
            // Requests the details of one batch: tid is either a single id or a comma-joined list
            // of up to 20 ids. It starts from the system parameter set and overrides app_key and
            // auth_code with this instance's values. The raw body is returned even when the API
            // reports an error.
            string req_data = GetdetailXml(tid);
            Dictionary<string, string> queryDic = Init.InitSystemList();
            // Removing before adding is needed: Dictionary.Add throws on a key that already
            // exists.
            queryDic.Remove("app_key");
            queryDic.Remove("auth_code");
            queryDic.Add("app_key", this.app_key);
            queryDic.Add("auth_code", this.auth_code);
            queryDic.Add("method", "icbcb2c.order.detail");
            queryDic.Add("req_sid", GetRadom());
            queryDic.Add("version", "1.0");
            queryDic.Add("format", "xml");
            queryDic.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            queryDic.Add("req_data", req_data);
            queryDic.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
            queryDic.Remove("auth_secret");
            StringBuilder sb_trade;
            sb_trade = new StringBuilder("");
            string errMsg = null;
            sb_trade.Append(JsonRestClient.RetryApi(queryDic, "", "icbcb2c.order.detail", retryMax, app_key, filename, this.filename_list, null, out errMsg));
            // Any body without ret_code 0 is parsed only so that ret_msg can be logged. A body
            // that is not XML, or one without response/head/ret_msg, throws to the caller.
            if (!sb_trade.ToString().Contains("<ret_code>0</ret_code>"))
            {
                XmlDocument doc_c = new XmlDocument();
                doc_c.XmlResolver = null;
                doc_c.LoadXml(sb_trade.ToString());
                Log.WriteLogs("工商银行获取订单明细异常", errMsg, "工商银行获取订单明细异常", "工商银行获取订单明细异常,错误信息：" + doc_c.SelectSingleNode("response/head/ret_msg").InnerText, this.filename + "\\" + "获取订单明细异常.log", false);

            }
            return sb_trade.ToString();
        }

        /// <summary>
        /// 编码转换
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string SHA256(string str)
        {
            // Encodes to UTF-8 and decodes straight back, so the result equals the input for
            // ordinary text. No hashing happens.
            byte[] result = Encoding.UTF8.GetBytes(str);
            return Encoding.UTF8.GetString(result);
        }

        /// <summary>
        /// 签名
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="SecretKey"></param>
        /// <returns></returns>
        private static string Hmac_Sha1AndBase64(string Source, string SecretKey)
        {
            // Computes HMAC-SHA256 with the UTF-8 bytes of SecretKey as the key and the UTF-8
            // bytes of Source as the data, then Base64-encodes the 32-byte result.
            string charset = "utf-8";
            HMACSHA256 hmacsha1 = new HMACSHA256();
            hmacsha1.Key = System.Text.Encoding.GetEncoding(charset).GetBytes(SecretKey); //SecretKey=AccessKeySecret
            byte[] dataBuffer = System.Text.Encoding.GetEncoding(charset).GetBytes(Source);
            byte[] hashBytes = hmacsha1.ComputeHash(dataBuffer);
            // Only "+" is percent-encoded. "/" and "=" from the Base64 alphabet pass through
            // unchanged.
            return Convert.ToBase64String(hashBytes).Replace("+", "%2B");
        }

        /// <summary>
        /// 获取自然数
        /// </summary>
        /// <returns></returns>
        public string GetRadom()
        {
            // The request id is the local date-and-hour text followed by a random number from 0 to
            // 99999999, with no padding, so ids differ in length. A new Random per call is seeded
            // from the clock, so calls very close together can repeat the number.
            Random ran = new Random();
            TimeSpan ts = DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return DateTime.Now.ToString("yyyyMMddHH") + ran.Next(100000000);
        }

        /// <summary>
        ///获取列表订单xml
        /// </summary>
        /// <param name="dr">系统配表</param>
        /// <param name="status">订单状态</param>
        public string GetListXml(DataRow dr, string status)
        {
            // Builds the list request body. TradeInit is called again here and refreshes the
            // credential fields from the row.
            Dictionary<string, string> Initdic = TradeInit(dr, null);
            string start_time = "";
            string end_time = "";
            string ModifiedStart = "";
            string ModifiedEnd = "";
            if (dr.Table.Columns.Contains("同步方式"))
            {
                // An empty mode, "正常" or "普通" searches by creation time, starting 4 days before
                // the configured start, so a start on day 10 queries from day 6. Any other mode
                // searches by modification time, starting 1 day earlier. Without the mode column
                // all four bounds stay empty.
                if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常" || dr["同步方式"].ToString() == "普通")
                {
                    start_time = Convert.ToDateTime(dr["开始时间"]).AddDays(-4).ToString("yyyy-MM-dd HH:mm:ss");
                    // The end bound is the column's text as stored, not reformatted, while the
                    // start bound is formatted as yyyy-MM-dd HH:mm:ss.
                    end_time = dr["结束时间"].ToString();
                }
                else
                {
                    ModifiedStart = Convert.ToDateTime(dr["开始时间"]).AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
                    ModifiedEnd = dr["结束时间"].ToString();
                }
            }
            StringBuilder sbname = new StringBuilder();

            sbname.Append("<?xml version='1.0' encoding='UTF-8'?>");
            sbname.Append("<body>");
            sbname.Append("<create_start_time>" + start_time + "</create_start_time>");
            sbname.Append("<create_end_time>" + end_time + "</create_end_time>");
            sbname.Append("<modify_time_from>" + ModifiedStart + "</modify_time_from>");
            sbname.Append("<modify_time_to>" + ModifiedEnd + "</modify_time_to>");
            // Values are inserted without XML escaping, so a status containing "<" or "&" would
            // make the body invalid XML.
            sbname.Append("<order_status>" + status + "</order_status>");
            sbname.Append("</body>");
            return sbname.ToString();
        }

        /// <summary>
        /// 获取订单详情xml
        /// </summary>
        public string GetdetailXml(string detail_id)
        {
            // The ids go straight into order_ids. GetTradeInfo passes up to 20 ids joined by
            // commas.
            StringBuilder sbname = new StringBuilder();
            sbname.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sbname.Append("<body>");
            sbname.Append("<order_ids>" + detail_id + "</order_ids>");
            sbname.Append("</body>");
            return sbname.ToString();
        }

        /// <summary>
        /// Appends one list row per order element, with id, creation time, modification time and
        /// status. It never clears the table before adding.
        /// </summary>
        public void AddListXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            //XML开始解析
            doc.LoadXml(xml);
            XmlNodeList itemlist = null;
            itemlist = doc.GetElementsByTagName("order");
            //订单行
            foreach (XmlNode node in itemlist)
            {
                try
                {
                    DataRow dr = MyTradeList_temp.NewRow();
                    dr["订单编号"] = node.SelectSingleNode("order_id").InnerText;
                    dr["订单创建时间"] = node.SelectSingleNode("order_create_time").InnerText;
                    dr["修改时间"] = node.SelectSingleNode("order_modify_time").InnerText;
                    dr["订单状态"] = node.SelectSingleNode("order_status").InnerText;
                    MyTradeList_temp.Rows.Add(dr);
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), this.filepath_base + "\\运行错误", false);
                    // A failing order empties the table, but the loop carries on, so orders parsed
                    // after the failure stay in the table.
                    MyTradeList_temp.Clear();
                }
            }
        }

        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            // Returns the table read from the given log file, and its count through DelTradeCount.
            return DortaRo.Common.Log.ReadLog(filename, out DelTradeCount);

        }

        /// <summary>
        /// 客服
        /// </summary>
        /// <param name="dr">系统配表</param>
        /// <param name="status">WAIT_SELLER_SEND_SOODS等待发货</param>
        /// <param name="runbatch">同步批次号</param>
        /// <param name="tid">订单编号</param>
        /// <returns>DataSet</returns>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            // Fetches the details of one order, given its id, for the customer-service path. The
            // credentials are read directly instead of through TradeInit. A single list row
            // holding only the id seeds MyTradeList_temp, so GetTradeInfo sends one detail request
            // for it.
            DataSet ds_goods = new DataSet();

            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();

            Dictionary<string, string> Initdic = Init.InitTradeList(dr);
            Initdic.TryGetValue("app_key", out app_key);
            Initdic.TryGetValue("auth_secret", out auth_secret);
            Initdic.TryGetValue("auth_code", out auth_code);
            DataRow dr_goods = MyTradeList_temp.NewRow();
            dr_goods["订单编号"] = tid;
            MyTradeList_temp.Rows.Add(dr_goods);
            downInfoHandler.Progress(this.downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");
            this.GetTradesInfo();
            // The count reported here is the number of rows in the published list table, which is
            // 0 when the order failed and the table was cleared.
            downInfoHandler.Progress(this.downLoaderInfo, 1, 1, string.Format("共下载订单数{0}", MyTradeList.Rows.Count), Operation, step1, "", "");
            ds_goods.Tables.Add(MyTradeList);
            ds_goods.Tables.Add(MyTradeInfo);
            return ds_goods;
        }

        /// <summary>
        /// Defaults for page_Max_do and page_Max; GetTrade overwrites both before use.
        /// </summary>
        int page_Max_do = 999999;
        int page_now = 1;
        int page_Max = 999999;
        readonly Dictionary<String, String> nodeDic = new Dictionary<String, String>();
        public String Lock = "LOCK";
    }
}
