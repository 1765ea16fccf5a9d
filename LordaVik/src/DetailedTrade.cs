/*
 * Downloads full order details from the 360buy router API for a batch of order numbers and returns
 * them as a DataSet with a trade table and an item table. GetDetailedTrade drives the run: Dic
 * builds the title-to-field maps, TradeInit reads credentials and file paths, and GetTradesInfo
 * starts ThreadNum workers that each run GetTradeInfo. Each worker fetches order details
 * (GetSingleTrade) and print data (GetPrintInfo) for its share of the orders, parses them into
 * private tables, and merges those tables into the shared result under Lock. Item rows still
 * lacking an external code are then filled one by one through a SKU lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DortaRo;
using DortaRo.Json;
using DortaRo.Common;
using DortaRo.Interface;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Threading;
using System.Xml;


namespace LordaVik
{
    /// <summary>
    /// Implements IDetailedTrade on top of EdbDataCheck, which supplies the file paths, ThreadNum,
    /// retryMax, Set and DataTableMergre used here.
    /// </summary>
    class DetailedTrade : EdbDataCheck, IDetailedTrade
    {
        #region Methods

        /// <summary>
        /// Every worker thread locks on this same object before merging into MyTradeList and
        /// MyTradeInfo, so only one merge runs at a time.
        /// </summary>
        public string Lock = "LOCK";

        /// <summary>
        /// Sent as order_state in every order request and copied into Itemstatus by each worker.
        /// </summary>
        string Status = "";
        string app_key;
        string app_secret;

        /// <summary>
        /// Every request in this class, whether order, print data or SKU, is posted to this single
        /// router endpoint.
        /// </summary>
        const string URL = "http://gw.api.360buy.com/routerjson?";
        const string V = "2.0";
        const string step2 = "订单详情下载中";
        string access_token;
        /// <summary>
        /// Title-to-field maps built by Dic and passed to Check.ParseXml: trade columns, item
        /// columns, consignee columns and print-data columns.
        /// </summary>
        Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        Dictionary<string, string> TradePrintDic = new Dictionary<string, string>();
        Dictionary<string, string> TradeUserDic = new Dictionary<string, string>();
        /// <summary>
        /// Shared result tables; workers write to them only through the locked merge in
        /// GetTradeInfo.
        /// </summary>
        DataTable MyTradeList;
        string SellerType;
        /// <summary>
        /// Copy of the caller's order list; workers only read it, picking rows by index.
        /// </summary>
        DataTable MyTradeList_temp;
        DataTable MyTradeInfo;
        /// <summary>
        /// Log file base for order-detail requests; it stays null until TradeInit has run.
        /// </summary>
        string fileName2;

        private Dictionary<string, string> discontDic;

        /// <summary>
        /// Sets the run's file paths, then loads the shop's parameters and keeps the token, key,
        /// secret and seller type in fields. The returned dictionary is forced to JSON format and
        /// loses sellerType and order_state, so those two keys are never sent as request
        /// parameters.
        /// </summary>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // Set has to run before the path fields are built, because filepath and filepath_base
            // are read right after it.
            Set(dr, "订单下载_Detailed", runbatch);
            fileName2 = filepath + @"订单明细_Detailed";
            filename_detail = filepath_base + @"订单明细_Detailed";
            filename_list = filepath + @"面单获取_Detailed";
            Dictionary<string, string> myDefineValue = Init.InitTradeList(dr);
            myDefineValue.TryGetValue("access_token", out access_token);
            myDefineValue.TryGetValue("app_key", out app_key);
            myDefineValue.TryGetValue("app_secret", out app_secret);
            myDefineValue.TryGetValue("sellerType", out SellerType);
            myDefineValue["format"] = "json";
            myDefineValue.Remove("sellerType");
            myDefineValue.Remove("order_state");
            return myDefineValue;
        }

        /// <summary>
        /// Fills the four title maps and the coupon map. Each array pairs with its partner by
        /// index, so inserting into one without the other shifts every later pairing: Values and
        /// ValuesTitle hold 46 entries each, the item arrays 14, the print-info arrays 8 and the
        /// reception arrays 6.
        /// </summary>
        void Dic()
        {

            // An empty string leaves the title at that index with no source field. The entry for
            // the total-amount title names order_total_price and freight_price in one expression
            // rather than a single field.
            string[] Values = { "","order_payment","payment_confirm_time", "order_remark", "order_id", "order_state", "pay_type"
                                    , "vender_remark", "order_start_time", "数值:order_total_price,+,freight_price", "seller_discount","order_payment", "freight_price"
                                    ,"","","", "order_end_time", "delivery_type"
                                    ,"","", "modified","","pay_type","pay_type"
                                    ,"delivery_type","","", "","","","", "","","province","city","county",""
                                    ,"","","","pin","","","seller_discount","",  "order_seller_price"};

            string[] ValuesTitle = {"买家邮件地址","买家实际支付金额","订单付款时间", "买家留言","订单编号","订单状态","订单类型"
                                           ,"订单备注","订单创建时间","总金额","优惠金额","买家应付货款","买家应付邮费"
                                           , "物流单号", "物流公司","店铺名称","完成时间","发货时间","发票抬头","发票内容"
                                           ,"修改时间","货到付款费用","货到付款状态","支付方式","送货时间","配送中心名称"
                                           , "分拣代码","配送站点名称","是否送货前通知","宝贝种类","宝贝标题","返点积分", "宝贝总数量"
                                           ,"收货人省份","收货人城市","收货人地区","收货人详细地址","收货人姓名","联系电话","联系手机","买家会员名"
                 ,"交易备注","发票类型","系统优惠金额","交易促销详细信息","结算金额"};

            string[] ItemValues = {
                                      "sku_id","order_id","sku_name","item_total"
                                      ,"outer_sku_id","ware_id","","jd_price", "sku_name"
                                      , "jd_price","sku_id","", "", "outer_sku_id"
                                  };

            string[] ItemTitle = {    "itemID","订单编号","标题","购买数量"
                                         ,"外部系统编号","商品编号","退款状态","单价","商品属性" ,
                                           "价格","SKU编号","优惠金额","系统优惠金额","商家编码"
                                 };     

            string[] PrintInfoValues = {"fullname"
                                          , "full_address"
                                          , "telephone"
                                          , "mobile"
                                          , "province"
                                          , "city"
                                          , "county"
                                          , "full_address" };

            string[] PrintInfoTitle = {"收货人姓名"
                                         , "收货人详细地址"
                                         , "联系电话"
                                         , "联系手机"
                                         , "收货人省份"
                                         , "收货人城市"
                                         , "收货人地区"
                                         , "收货地址"};

            // Fields from the print-data response, paired with the routing, sorting and counts
            // titles in receptionTitle.
            string[] receptionValues = {"cky2_name"
                                        , "sorting_code"
                                        , "partner"
                                        , "bf_deli_good_glag"
                                        , "items_count"
                                        , "should_pay"

                                      };

            string[] receptionTitle = {"配送中心名称"
                                       , "分拣代码"
                                       , "配送站点名称"
                                       , "是否送货前通知"
                                       , "宝贝总数量"
                                       , "买家应付货款"
                                      };

            TradeDic = MakeDic(ValuesTitle, Values);
            ItemDic = MakeDic(ItemTitle, ItemValues);
            TradeUserDic = MakeDic(PrintInfoTitle, PrintInfoValues);
            TradePrintDic = MakeDic(receptionTitle, receptionValues);
            // Maps coupon detail fields (order_id, sku_id, coupon_type, coupon_price) to output
            // titles; coupon_type maps to an empty title.
            discontDic = new Dictionary<string, string>()
                             {
                                 {"order_id","订单编号"},
                                 {"sku_id","SKU编号"},
                                 {"coupon_type",""},
                                 {"coupon_price","优惠金额"},                                 
                                 
                             };
        }

        /// <summary>
        /// Checks the credentials through Check.JingDong2CheckRight, logging under fileName2.
        /// fileName2 is set only by TradeInit, so that must have run first for the log path to be
        /// set.
        /// </summary>
        public void DetailedTradeInit(DataRow dr, string runbatch, out string arg_out)
        {
            Dictionary<string, string> myDefineValue =Init.InitSystemList(dr);
            Check.JingDong2CheckRight(myDefineValue["access_token"], myDefineValue["app_key"], myDefineValue["app_secret"], "", fileName2, URL, out arg_out);
        }

        /// <summary>
        /// Runs the whole download. The order rows come from ds.Tables[0] and must include an
        /// order-number column. The result holds MyTradeList and the item table named Tradeitem; on
        /// any uncaught failure the method returns null with errmsg filled in.
        /// </summary>
        public DataSet GetDetailedTrade(DataRow dr, DataSet ds, out DetailedTrade_Result arg_out, string runbatch, string status)
        {
            arg_out = new DetailedTrade_Result();
            try
            {
                DataSet myDataSet = new DataSet();
                // Fresh tables on each call; workers clone their schemas, so these must exist
                // before GetTradesInfo starts.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();

                StringBuilder err = new StringBuilder("");

                // Dic must run before any worker starts, because ParseXml reads the maps it fills.
                Dic();

                Dictionary<string, string> dic = TradeInit(dr, runbatch);
                arg_out.filepath = this.filepath;

                FileIO.CreateFilePath(this.filepath);
                // Workers read this copy, so changes to the caller's table during the download do
                // not reach them.
                MyTradeList_temp = ds.Tables[0].Copy();
                arg_out.runmsg="同步方式:" + (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()) + ",开始下载" + MyTradeList_temp.Rows.Count + "条订单";

               
                #region 多线程下载

                // Blocks until every worker thread has finished, so both result tables are
                // complete before they are added to myDataSet.
                GetTradesInfo();
                #endregion

                myDataSet.Tables.Add(MyTradeList);
                myDataSet.Tables.Add(MyTradeInfo);

                // A second parameter set, changed in place inside the loop; the removals and
                // overwrites repeat harmlessly on every row.
                Dictionary<string, string> dic2 = TradeInit(dr, runbatch);
                for (int i = 0; i < myDataSet.Tables["Tradeitem"].Rows.Count; i++)
                {
                    try
                    {
                        // Only item rows with an empty external-code column trigger a
                        // 360buy.ware.sku.get call, looked up by the row's itemID as sku_id.
                        if (string.IsNullOrEmpty(myDataSet.Tables["Tradeitem"].Rows[i]["外部系统编号"].ToString()))
                        {

                            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            string method = "360buy.ware.sku.get";
                            string itemID = myDataSet.Tables["Tradeitem"].Rows[i]["itemID"].ToString();
                            // The form without "=" is what gets signed; param_full, with "=", is
                            // the form sent in the request.
                            string param = string.Format(@"360buy_param_json{{""fields"":""{0}"",""sku_id"":""{1}""}}", "outer_id", itemID);
                            string param_full = string.Format(@"360buy_param_json={{""fields"":""{0}"",""sku_id"":""{1}""}}", "outer_id", itemID);

                            string sign = EncryptUtil.SignatureNO(param, method, timestamp, access_token, app_key, app_secret);
                            // Date range, secret and format are stripped so that only the signed
                            // system parameters and the SKU query are sent.
                            dic2.Remove("start_date");//jd2要去掉，不然无法请求
                            dic2.Remove("end_date");
                            dic2.Remove("app_secret");
                            dic2.Remove("format");
                            dic2["v"] = V;
                            dic2["app_key"] = app_key;
                            dic2["access_token"] = access_token;
                            dic2["timestamp"] = timestamp;
                            dic2["method"] = method;
                            dic2["sign"] = sign;
                            string message = null;
                            StringBuilder info = new StringBuilder();

                            info.Append(JsonRestClient.RetryApi(dic2, URL, param_full, retryMax, filename, filename_list, null, out message));
                            string xmlResult = string.Empty;
                            xmlResult = jsontoxml(info.ToString());

                                XmlDocument xml = new XmlDocument();
                                xml.LoadXml(xmlResult);
                                // If the response has no outer_id element, Item(0) is null and the
                                // read throws; the catch below then leaves the column empty for
                                // that row only.
                                string outid = xml.GetElementsByTagName("outer_id").Item(0).InnerText;
                                myDataSet.Tables["Tradeitem"].Rows[i]["外部系统编号"] = outid;
                            }
                     }
                    catch (Exception ex)
                    {
                        // A failed lookup is logged and blanks this row's code; the loop goes on
                        // with the next item row.
                        myDataSet.Tables["Tradeitem"].Rows[i]["外部系统编号"] = "";
                        Log.WriteLogs("京东2同步订单", "", "京东2同步订单", "异常信息条码重新获取失败 ：" + ex.ToString(), Application.StartupPath + @"\rundebug_京东2.log", false);
                    }
                }
                return myDataSet;
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + @"\rundebug.log", false);
                arg_out.errmsg = ex.ToString();
                // On failure the output paths and run message are cleared, and the source row's
                // sync-mode column is reset to its normal value.
                path = null;
                arg_out.runmsg = null;
                arg_out.filepath_base = null;
                EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }

        /// <summary>
        /// Starts ThreadNum background threads, passing each its index as the starting row, then
        /// joins each one. Background threads do not keep the process alive if it exits during the
        /// join.
        /// </summary>
        void GetTradesInfo()
        {
            try
            {
                ParameterizedThreadStart[] ParTrade = new ParameterizedThreadStart[ThreadNum];
                Thread[] arrThreads = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    ParTrade[i] = new ParameterizedThreadStart(GetTradeInfo);
                    arrThreads[i] = new Thread(ParTrade[i]);
                    arrThreads[i].IsBackground = true;
                    arrThreads[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (arrThreads[i].IsAlive)
                    {
                        arrThreads[i].Join();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("京东同步订单", "", "同步订单", ex.ToString(), filepath_base + @"\运行错误", false);
            }
        }

        /// <summary>
        /// Worker body. It starts at row o and steps by ThreadNum, so with ThreadNum 3, worker 1
        /// handles rows 1, 4, 7 and so on, and no two workers touch the same order. Each worker
        /// parses into private clones of the result tables.
        /// </summary>
        public void GetTradeInfo(object o)
        {
            string message = null;
            DataTable dtTrade = MyTradeList.Clone();
            DataTable dtDetail = MyTradeInfo.Clone();

            int index = int.Parse(o.ToString());

            while (index < MyTradeList_temp.Rows.Count)
            {
                try
                {
                    string Itemstatus = Status;
                    string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    DataRow rw = dtTrade.NewRow();

                    // Each worker reads the order number from its current row; the trade and item
                    // rows it produces are keyed and merged by this value.
                    string tid = MyTradeList_temp.Rows[index]["订单编号"].ToString();
                        // The order fields listed here decide what the JSON response contains for
                        // ParseXml to map. The signed text has no "=", while the sent text
                        // (IIparam) does.
                        string Itparam =string.Format( @"360buy_param_json{{""optional_fields"":""{0}"",""order_id"":""{1}"",""order_state"":""{2}""}}"
                                                     , "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount," 
                                                     + "order_payment,delivery_type,order_state,order_state_remark,invoice_info,"
                                                     + "order_remark,order_start_time,order_end_time,consignee_info,item_info_list,"
                                                     + "coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified,"
                                                     + "pin"
                                                     ,tid ,Status );

                        string IIparam =string.Format( @"360buy_param_json={{""optional_fields"":""{0}"",""order_id"":""{1}"",""order_state"":""{2}""}}"
                                                        , "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount," 
                                                        + "order_payment,delivery_type,order_state,order_state_remark,invoice_info,"
                                                        + "order_remark,order_start_time,order_end_time,consignee_info,item_info_list,"
                                                        + "coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified,"
                                                        + "pin"
                                                        ,tid,Status);
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic["v"] = V;
                        dic["app_key"] = app_key;
                        dic["access_token"] = access_token;
                        dic["timestamp"] = timestamp;
                        dic["method"] = "360buy.order.get";
                        dic["format"] = "json";

                        string Itsign = EncryptUtil.Signature(Itparam, "360buy.order.get", timestamp, access_token, app_key, app_secret);
                        dic["sign"] = Itsign;
                        // IsCompare is false, so this is a single RetryApi call with no
                        // double-fetch comparison.
                        string OrderInfo = GetSingleTrade("360buy.order.get", dic, tid, IIparam, fileName2, filename_detail, false);                       

                        string OrderInfoXML=  string.Empty;
                        // An empty response leaves OrderInfoXML empty and still passes it to
                        // ParseXml.
                        if (OrderInfo.Length > 0)
                        {
                            OrderInfoXML = JsonConvert.DeserializeXmlNode(OrderInfo).OuterXml;
                            // The converted XML is passed through Check.escapeChar before parsing.
                            OrderInfoXML = Check.escapeChar(OrderInfoXML);
                         
                        }

                        //获取打印信息

                        string orderPrintInfo = null;
                        orderPrintInfo = JsonConvert.DeserializeXmlNode(GetPrintInfo(tid)).OuterXml;
                    
                        // Fills rw with trade and consignee fields, adds item rows to dtDetail,
                        // and merges the print data through TradePrintDic, all keyed by the order
                        // number.
                        Check.ParseXml(rw, dtDetail, OrderInfoXML, "orderInfo"
                                      , "item_info_list", "consignee_info", TradeDic, ItemDic, TradeUserDic, tid,
                                      "订单编号", "order_printdata", orderPrintInfo, TradePrintDic, filename);                    

                    dtTrade.Rows.Add(rw);                   

                    index += ThreadNum;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("订单详情下载", "", "订单详情下载", ex.ToString(), filepath_base + @"\运行错误_京东2", false);                    
                    // Clearing before the finally block merges means a failed order contributes no
                    // rows; index still advances, so the loop cannot stall on a bad order.
                    dtTrade.Clear();
                    dtDetail.Clear();
                    index += ThreadNum;
                }
                finally
                {
                    // Runs after every order, success or failure, so results are merged one order
                    // at a time and the local tables are emptied before the next order.
                    lock (Lock)// 不能同时操作
                    {
                        DataTableMergre(MyTradeList, dtTrade, MyTradeInfo, dtDetail, "订单编号");
                    }
                    dtTrade.Clear();
                    dtDetail.Clear();
                }

            }
        }
        /// <summary>
        /// With IsCompare false, it returns one RetryApi result. With IsCompare true, it fetches
        /// twice and returns the text once two fetches match, trying up to retryMax times. If they
        /// never match, it posts the last response to the progress handler and returns an empty
        /// string.
        /// </summary>
        public string GetSingleTrade(string Itmethod, Dictionary<string, string> req_parms, string tid, string orderMethod, string fileName2, string filename_detail, bool IsCompare)
        {
            Dictionary<string, string> dic = req_parms;
            string message = null;
            if (IsCompare)
            {
                StringBuilder sb = new StringBuilder("");
                StringBuilder sb2 = new StringBuilder("");
                sb.Append(JsonRestClient.RetryApi(dic, URL, orderMethod, retryMax, fileName2, filename_detail, "order_id", out message));
                sb2.Append(JsonRestClient.RetryApi(dic, URL, orderMethod, retryMax, fileName2, filename_detail, "order_id", out message));
                // Each mismatch logs both responses to the retry-data file and fetches a new pair
                // before the next comparison.
                for (int i = 0; i < retryMax; i++)
                {
                    if (EdbDataCheck.stringCompare(sb.ToString(), sb2.ToString(), ""))
                    {
                        EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, message, sb.ToString());
                        return sb.ToString();
                    }
                    else
                    {
                        sb.Remove(0, sb.Length);
                        sb2.Remove(0, sb2.Length);
                        sb.Append(JsonRestClient.RetryApi(dic, URL, Itmethod, retryMax, fileName2, filename_detail, "order_id", out message));
                        sb2.Append(JsonRestClient.RetryApi(dic, URL, Itmethod, retryMax, fileName2, filename_detail, "order_id", out message));
                        Log.WriteLogs(tid, sb.ToString(), "::", sb2.ToString(), filepath + @"\重试数据", false);
                    }
                }
                EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, message, sb.ToString());
                return "";
            }
            else
            {
                return JsonRestClient.RetryApi(dic, URL, orderMethod, retryMax, fileName2, filename_detail, "order_id", out message);
            }

        }
        /// <summary>
        /// Returns the integer in nodeName from the last child that has one, or 0 when the list is
        /// null or no child has it. A non-integer value makes int.Parse throw.
        /// </summary>
        public int Gettotalcount(XmlNodeList xmlNode, string nodeName)
        {
            int totalcount = 0;

            if (xmlNode == null) return totalcount;

            foreach (XmlNode xmlchild in xmlNode)
            {
                if (xmlchild.SelectSingleNode(nodeName) != null)
                {
                    totalcount = int.Parse(xmlchild.SelectSingleNode(nodeName).InnerText);
                }

            }
            return totalcount;
        }
        /// <summary>
        /// Fetches the print-data JSON for one order with 360buy.order.print.data.get, signed like
        /// the order request. Both log arguments are filename_list.
        /// </summary>
        public string GetPrintInfo(string tid)
        {
            string method = "360buy.order.print.data.get";
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string ITparam =string.Format( @"360buy_param_json{{""order_id"":""{0}""}}", tid);


            string PIparam = string.Format(@"360buy_param_json={{""order_id"":""{0}""}}", tid);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["v"] = V;
            dic["app_key"] = app_key;
            dic["access_token"] = access_token;
            dic["timestamp"] = timestamp;
            dic["method"] = method;
            dic["format"] = "json";


            string Itsign = EncryptUtil.Signature(ITparam, method, timestamp, access_token, app_key, app_secret);
            dic["sign"] = Itsign;
            string message = null;
            StringBuilder info = new StringBuilder();



            info.Append(JsonRestClient.RetryApi(dic, URL, PIparam, retryMax, filename_list,filename_list, null, out message));


            return info.ToString();
        }

        /// <summary>
        /// Loads earlier failed requests from a log file through Log.ReadLog and reports the
        /// deleted-trade count through the out parameter.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            return Log.ReadLog(filename, out DelTradeCount);
        }

        /// <summary>
        /// Converts a JSON response to an XML string with Json.NET. JSON with more than one root
        /// property cannot become a single XML document and throws, which callers catch per row.
        /// </summary>
        public string jsontoxml(string sb)
        {
            
                string str = sb.ToString();
                string xmlResult = string.Empty;
                xmlResult = JsonConvert.DeserializeXmlNode(str.ToString()).OuterXml;
                return xmlResult;
           
        }

        #endregion


    }
}
