/*
 * Downloads the platform's trades into two DataTables, one row per trade and one per order line,
 * by posting requests to JsonRestClient.ApiUrl. TradeInit sets up the shop context, log paths and
 * credentials that each download starts from. GetPageSplit and GetTrade first count trades with
 * GetCounts, which walks forward through the pages and adds GetLastTradeCounts for the last one.
 * GetTrade then fetches pages from the last one wanted back to the start page, while
 * GetTradeClient fetches a single trade by tid. Both use GetNodeValue to copy XML child elements
 * into columns through TradeDic and ItemDic, divide money fields by 100 and derive the status text
 * from substrings.
 */
using DortaRo;
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace IxlaRex
{
    public class Trade:EdbDataCheck, ITrade
    {
        /// <summary>
        /// Trades per page; it is both the request page_size and the divisor that turns trade
        /// counts into page numbers.
        /// </summary>
        const int page_size = 10;
        const string step1 = "订单列表下载中";
        const string step2 = "订单详情下载中";
        DataTable MyTradeList;
        DataTable MyTradeList_temp;
        DataTable MyTradeInfo;
        /// <summary>
        /// Upper page bound for GetTrade: replaced by 结束页码 (100 when that is 0), then clamped to
        /// the counted page total.
        /// </summary>
        private int page_Max_do = 999999;
        /// <summary>
        /// Set by GetPageSplit from the counted trades.
        /// </summary>
        private int page_Max = 999999;
        /// <summary>
        /// First page requested by GetPageSplit and GetTrade; GetCounts and the GetTrade loop work
        /// on their own variables of this name, so this field stays 1.
        /// </summary>
        private int page_now = 1;
        private string app_key = string.Empty;
        private string scret = string.Empty;
        private string access_token = string.Empty;
        private string MethodName = string.Empty;
        private string status = string.Empty;
        private string fileName2 = string.Empty;
        private string platformType;
        private string shopID;
        private string method = string.Empty;
        /// <summary>
        /// Scratch value for every money conversion; a failed parse leaves it 0, so that column
        /// becomes 0.
        /// </summary>
        private float tYouHui = 0.00F;

        /// <summary>
        /// Maps result column names to XML element names; an empty value matches no element, so
        /// 订单状态 and 收货地址 get their values afterwards from the status checks and GetNodeValue.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>
        {
            {"订单编号","tid"},
            {"买家会员名","buyer_id"},
            {"订单创建时间","created"},
            {"订单状态",""},
            {"买家实际支付金额","total_trade_fee"},
            {"买家应付邮费","0"},
            {"运送方式","shipping_type"},
            {"支付方式","payment_type"},
            {"订单付款时间","pay_time"},
            {"产品总优惠","goods_discount_fee"},
            {"发货时间","consign_time"},
            {"收货人姓名","receiver_name"},
            {"联系手机","receiver_mobile"},
            {"收货人邮编","receiver_zip"},
            {"联系电话","receiver_phone"},
            {"收货人省份","receiver_state"},
            {"收货人城市","receiver_city"},
            {"收货人地区","receiver_district"},
            {"收货人详细地址","receiver_address"},
            {"收货地址",""},
            {"订单备注","trade_memo"},
            {"物流单号","logistics_no"},
            {"物流公司","logistics_name"},
            {"买家留言","buyer_memo"}

      };

        /// <summary>
        /// 价格 and 单价 both read sale_price, so an item row takes the same value in both; 退款状态 maps
        /// to no element and is set only in GetTradeClient.
        /// </summary>
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>
        {
            {"子订单编号","oid"},
            {"标题","title"},
            {"外部系统编号","sku_bn"},
            {"商品属性","sku_properties"},
            {"购买数量","items_num"},
            {"单价","sale_price"},
            {
                "系统优惠金额","discount_fee"},
             {
                "退款状态",""
                 },
                 {
                     "价格","sale_price"
                 }
        
            };
        /// <summary>
        /// 下载初始化
        /// </summary>
        public Dictionary<string,string> TradeInit(DataRow dr,string runbatch)
        {          
            // Set binds the base class to the shop row and batch; filepath and filepath_base,
            // which the log paths below are built from, are inherited from it.
            Set(dr,"订单下载",runbatch);
            fileName2 = filepath + "订单明细";

            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            Dictionary<string, string> req_dic = Init.InitTradeList(dr);
            // TryGetValue leaves a field null when Init supplies no such key; callers write these
            // values back into the request.
            req_dic.TryGetValue("app_key", out app_key);
            req_dic.TryGetValue("scret", out scret);
            req_dic.TryGetValue("access_token", out access_token);
            return req_dic;

        }

        /// <summary>
        /// Counts the trades for one status and hands the count to EdbDataCheck.PageSplit together
        /// with the shop's 同步方式 setting; split_Time and split_TimeB are filled by that call.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr,out string errmsg,string status,out int split_Time,out int split_TimeB)
        {
            StringBuilder responeXml = new StringBuilder();
            string URL=string.Empty;
            errmsg = "";
            split_Time = 0;
            split_TimeB = 0;
            string seller_nick = "";
            method = JsonRestClient.ApiUrl;
            // TradeInit runs here with an empty batch, so this call also rebinds the base context
            // and the credentials.
            Dictionary<string, string> req_dic = TradeInit(dr, "");
            Dictionary<int, int> PageSplit = new Dictionary<int, int>();
            req_dic["app_key"] = app_key;
            req_dic["method"] = "youdian.trade.sold.get";
            req_dic["access_token"] = access_token;
            req_dic["status"] = status;
            req_dic.Add("page_no", "1");
            req_dic.Add("page_size", page_size.ToString());
            MethodName = "post";
            // The permission check's errmsg is returned to the caller but does not stop the count.
            Check.CheckRight(req_dic, method, MethodName, "", filename, out errmsg);
            responeXml.Append(JsonRestClient.invokeAPI(req_dic, method, MethodName, filename, out URL));
            int counts = 0;
            int nextPage = 1;
            // A response longer than page_size characters that contains data counts as a real
            // page; anything else means zero trades and one page.
            if (responeXml.Length>page_size&&responeXml.ToString().Contains("data"))
            {
                nextPage = Gettotalcount(responeXml.ToString(), "has_next");
                counts= GetCounts(req_dic, method, MethodName, filename, nextPage, page_now, URL);
                page_Max = counts / page_size;
                responeXml.Remove(0, responeXml.Length);
            }
            else
            {
                counts = 0;
                page_Max = 1;
                responeXml.Remove(0, responeXml.Length);
            }
                PageSplit = EdbDataCheck.PageSplit(counts, page_size, dr["同步方式"].ToString(),out split_Time,out split_TimeB);
            return PageSplit;
        }
        /// <summary>
        /// Counts trades by walking pages from page_now + 1, starting from one full page. Here a
        /// has_next value of 0 makes the walk continue, and a non-zero value marks the last page,
        /// whose trades are counted exactly. Example with page_size 10: page 2 reports 0, so the
        /// count becomes 20; page 3 reports non-zero with 4 trades, giving 24. If the first page
        /// already reported non-zero, 10 is returned.
        /// </summary>
        public int GetCounts(Dictionary<string, string> req_parms, string method, string MethodName, string filename,int nextPage,int page_now,string URL)
        {
            StringBuilder responeXml = new StringBuilder();
          
            bool hasnext = true;
            int counts = page_size;
            try
            {
                if (nextPage == 0)
                {
                    while (hasnext)
                    {
                        // The walk stops at page 10000, logs the page number and returns the count
                        // reached so far.
                        if (page_now < 10000)
                        {
                            responeXml.Remove(0, responeXml.Length);
                            // page_no is removed and added again, so the caller's dictionary is
                            // left holding the last page number walked.
                            req_parms.Remove("page_no");
                            page_now++;
                            req_parms.Add("page_no", page_now.ToString());
                            responeXml.Append(JsonRestClient.invokeAPI(req_parms, method, MethodName, filename, out URL));
                            // A page with no data ends the walk with the count reached so far.
                            if (responeXml.Length > page_size && responeXml.ToString().Contains("data"))
                            {
                                nextPage = Gettotalcount(responeXml.ToString(), "has_next");
                                if (nextPage == 0)
                                {
                                    counts = page_now * page_size;
                                }
                                else
                                {
                                    counts += GetLastTradeCounts(responeXml.ToString());
                                    hasnext = false;
                                }

                            }
                            else
                            {
                                hasnext = false;
                            }
                        }
                        else
                        {
                            //错误日志 暂停下载
                            Log.WriteLogs("蘑菇街", method, "订单页数", page_now.ToString()+ ",订单页数超过一万条", filename + "\\蘑菇街日志记录", false);
                            return counts;
                        }
                    }
                }
                else
                {
                    hasnext = false;
                }
            }
            catch (Exception e)
            {
                // An exception ends the walk; it is logged and the count reached so far is
                // returned.
                Log.WriteLogs("蘑菇街", method, "计算分页", e.ToString(), filename + "\\计算分页失败失败日志记录", false);
            }
        
            return counts;
        }
        public int GetLastTradeCounts(string responeXml)
        {
            int tradecounts = 0;
            // A response without the text trades counts as an empty page.
            if (!responeXml.Contains("trades"))
            {
                return tradecounts;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, loading the response never fetches external
                // resources.
                doc.XmlResolver = null;
                doc.LoadXml(responeXml);
                // Each trades element under response/result/data is one trade; a parse error is
                // logged and the count stays 0.
                XmlNodeList nodeList = doc.SelectNodes("response/result/data/trades");
                tradecounts = nodeList.Count;
            }
            catch (Exception e)
            {
                Log.WriteLogs("蘑菇街", method, "计算分页获取最后一页订单个数", e.ToString(), filename + "\\计算分页失败失败日志记录", false);
            }
            return tradecounts;
        }
        /// <summary>
        /// 下载订单
        /// </summary>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status,bool is_Guard)
        {
            result = new Trade_Result();
            result.runmsg = "";
            StringBuilder responeXml = new StringBuilder();
            System.Data.DataSet mydateSet = new DataSet();
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();
            int start = 0;
            // 开始页码 and 结束页码 bound the pages fetched; a missing or unparsable value parses to 0,
            // which becomes page 1 and an end page of 100.
            int.TryParse(getRowColValue(dr, "开始页码"), out start);
            int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
            platformType = dr["平台类型"].ToString();
            shopID = dr["店铺编号"].ToString();
            if (page_Max_do == 0)
            {
                page_Max_do = 100;
            }
            if (start == 0)
            {
                start = 1;
            }
            string URL = string.Empty;
            

            string errmsg = string.Empty;
          
            result.filepath = filepath;
            FileIO.CreateFilePath(filepath);

            Dictionary<string, string> req_dic = TradeInit(dr,runbatch);
              method = JsonRestClient.ApiUrl;
            req_dic["app_key"] = app_key;
            req_dic["method"] = "youdian.trade.sold.get";
            req_dic["access_token"] = access_token;

            req_dic["status"] = status;
            req_dic.Add("page_no", page_now.ToString());
            req_dic.Add("page_size", page_size.ToString());
            MethodName = "post";

            Check.CheckRight(req_dic, method, MethodName, "", filename, out errmsg);

     
            responeXml.Append(JsonRestClient.invokeAPI(req_dic, method, MethodName, filename, out URL));
            int counts = 0;
            int page_now_Max = 0;
            int nextpage = 1;
            // The first page is fetched only to start the count; the loop below fetches its trades
            // again.
            if (responeXml.ToString().Contains("data"))
            {
                nextpage = Gettotalcount(responeXml.ToString(), "has_next");
                counts = GetCounts(req_dic, method, MethodName, filename, nextpage, page_now, URL);
                // Pages are rounded up: 24 trades make (24 + 9) / 10 = 3 pages.
                page_now_Max = (counts + page_size - 1) / page_size;
            }
            responeXml.Remove(0, responeXml.Length);
            // The end page is clamped to the counted page total; when the first response had no
            // data that total is 0, so no page is fetched.
            if (page_now_Max < page_Max_do) page_Max_do = page_now_Max;
          
            req_dic["page_size"] = page_size.ToString();
            // Pages are fetched from the end page down to the start page, using a loop variable
            // that hides the field; with start 1 and end 3, pages 3, 2 and 1 are fetched in that
            // order.
            for (int page_now = page_Max_do; page_now > start - 1 && page_now >0; page_now--)
            {
                
                 string msgstr=null;
                req_dic["page_no"] = page_now.ToString();
                responeXml.Remove(0, responeXml.Length);
                responeXml.Append(JsonRestClient.invokeAPI(req_dic, method, MethodName, filename, out URL));

       
                // A page without data is skipped, with no progress message.
                if (responeXml.ToString().Contains("data"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(responeXml.ToString());

                    XmlNodeList nodeList = doc.SelectNodes("response/result/data/trades");
                    foreach (XmlNode node in nodeList)
                    {
                        DataRow dr_trade = MyTradeList_temp.NewRow();
                        // SetMd5Value fills 校验码 from the trade node's full text before any mapped
                        // field is copied.
                        SetMd5Value(dr_trade, node.InnerText, "校验码");
                        UpdateRowSource(dr_trade, platformType, "平台类型");
                        UpdateRowSource(dr_trade, shopID, "店铺编号");
                        GetNodeValue(node, TradeDic, dr_trade);
                        // Each money field is divided by 100, so a value of 1990 becomes 19.9.
                        float.TryParse(dr_trade["买家实际支付金额"].ToString(),out tYouHui);
                        dr_trade["买家实际支付金额"]=tYouHui/100;
                    
                       float.TryParse(dr_trade["整单优惠"].ToString(), out tYouHui);
                       dr_trade["整单优惠"] = tYouHui / 100;

                        float.TryParse(dr_trade["产品总优惠"].ToString(), out tYouHui);
                        dr_trade["产品总优惠"] = tYouHui/100;

                        // The status checks are separate ifs, so a later match overwrites an
                        // earlier one: a trade with both REFUNDING and SHIP_PREPARE ends as 已发货. A
                        // trade matching none of them gets no status here.
                        if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("PAY_FINISH") && node.InnerXml.Contains("SHIP_NO"))
                        {
                            dr_trade["订单状态"] = "已付款";
                            
                        }

                        if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUND_PART") && node.InnerXml.Contains("SHIP_NO"))
                        {
                            dr_trade["订单状态"] = "已付款";
                            // A partial refund still counts as paid, and a note is appended to the
                            // remark.
                            dr_trade["订单备注"] = dr_trade["订单备注"] + "【平台付款状态为“部分付款”】";
                        }
                        if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUNDING"))
                        {
                            dr_trade["订单状态"] = "退款中";
                            
                        }

                        if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUND_ALL"))
                        {
                            dr_trade["订单状态"] = "交易成功";
                            
                        }
                        if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("SHIP_PREPARE"))
                        {
                            dr_trade["订单状态"] = "已发货";
                        }
                        if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("SHIP_RECEIVED"))
                        {
                            dr_trade["订单状态"] = "已发货";
                        }

                        // Each orders child becomes one item row, tied to its trade through the
                        // trade's tid text.
                        XmlNodeList n_list_order = node.SelectNodes("orders");
                        foreach (XmlNode node_order in n_list_order)
                        {
                            DataRow dr_item = MyTradeInfo.NewRow();
                            GetNodeValue(node_order, ItemDic, dr_item);
                            float.TryParse(dr_item["价格"].ToString(), out tYouHui);
                            dr_item["价格"] = tYouHui/100;
                            float.TryParse(dr_item["单价"].ToString(), out tYouHui);
                            dr_item["单价"] = tYouHui/100;
                            float.TryParse(dr_item["系统优惠金额"].ToString(), out tYouHui);
                            dr_item["系统优惠金额"] = tYouHui /100;
                            UpdateRowSource(dr_item, DataHelper.GetNodeText(node.InnerXml,"tid"), "订单编号");
                            MyTradeInfo.Rows.Add(dr_item);
                        }
                        MyTradeList_temp.Rows.Add(dr_trade);
                    }

                    // Progress and PostMsg get the same summary text (count, page bounds, current
                    // page) along with the raw page response.
                    downInfoHandler.Progress(downLoaderInfo, start, page_now, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status)?"默认状态":status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", counts, start, page_Max_do, page_now_Max, page_now)), Operation, step1, msgstr, responeXml.ToString());
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", counts, start, page_Max_do, page_now_Max, page_now)), Operation, step1, msgstr, responeXml.ToString());
                    responeXml.Remove(0, responeXml.Length);
                }
               
            }
          
          // The returned set holds the trade table first and the item table second.
          mydateSet.Tables.Add(MyTradeList_temp);
          mydateSet.Tables.Add(MyTradeInfo);
            return mydateSet;
        }

        /// <summary>
        /// The failed requests kept in the *_use.txt retry file (emptied once read).
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelTradeCount)
        {
            return Log.ReadLog(filename, out DelTradeCount);
        }

        /// <summary>
        /// Fetches one trade by tid and returns it in the same two-table shape as GetTrade; an
        /// empty tid gets a progress message saying lookup by member ID is not supported and
        /// returns null.
        /// </summary>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status,string tid,string seller_nick)
        {
            StringBuilder responeXml = new StringBuilder();
            DataSet mydateSet = new DataSet();
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();

            Dictionary<string, string> req_dic = TradeInit(dr, runbatch);
            method = JsonRestClient.ApiUrl;

            req_dic["app_key"] = app_key;
            req_dic["method"] = "youdian.trade.get";
            platformType = dr["平台类型"].ToString();
            shopID = dr["店铺编号"].ToString();
            req_dic["access_token"] = access_token;

            req_dic["tid"] = tid;
            // The time window is dropped because the lookup is by tid.
            req_dic.Remove("start_created");
            req_dic.Remove("end_created");
            MethodName = "post";
            if (string.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "蘑菇街平台提供的接口不支持会员ID查单的功能", Operation, step1, "",responeXml.ToString());
                return null;
            }
            else
            {
               DataRow dr_trade = MyTradeList_temp.NewRow();
                dr_trade["订单编号"] = tid;
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", responeXml.ToString());
                 string URL_two = string.Empty;
                    responeXml.Append(JsonRestClient.invokeAPI(req_dic, method, MethodName, filename, out URL_two));
                    
                    if (responeXml.ToString().Contains("data"))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.LoadXml(responeXml.ToString());

                        // In a single-trade response the trade fields sit directly under data, so
                        // each data node is treated as the trade node.
                        XmlNodeList nodeList = doc.SelectNodes("response/result/data");
                        foreach (XmlNode node in nodeList)
                        {
                            DataRow dr_trade1 = MyTradeList_temp.NewRow();
                            SetMd5Value(dr_trade1, node.InnerText, "校验码");
                            // platformType and shopID are read from dr at the start of this call.
                            UpdateRowSource(dr_trade1, platformType, "平台类型");
                            UpdateRowSource(dr_trade1, shopID, "店铺编号");
                            GetNodeValue(node, TradeDic, dr_trade1);
                            float.TryParse(dr_trade1["买家实际支付金额"].ToString(), out tYouHui);
                            dr_trade1["买家实际支付金额"] = tYouHui/100;
                            float.TryParse(dr_trade1["整单优惠"].ToString(), out tYouHui);
                            dr_trade1["整单优惠"] = tYouHui/100;

                            float.TryParse(dr_trade1["产品总优惠"].ToString(), out tYouHui);
                            dr_trade1["产品总优惠"] = tYouHui/100;

                            if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("PAY_FINISH") && node.InnerXml.Contains("SHIP_NO"))
                            {
                                dr_trade1["订单状态"] = "已付款";

                            }

                            if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUND_PART") && node.InnerXml.Contains("SHIP_NO"))
                            {
                                dr_trade1["订单状态"] = "已付款";
                                dr_trade1["订单备注"] = dr_trade1["订单备注"] + "【平台付款状态为“部分付款”】";
                            }
                            // Unlike GetTrade, a refunding trade is set to 已付款 here, while its
                            // item rows get 退款状态 退款中 below; later shipped-state checks can still
                            // overwrite the status.
                            if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUNDING"))
                            {
                                dr_trade1["订单状态"] = "已付款";

                            }

                            if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUND_ALL"))
                            {
                                dr_trade1["订单状态"] = "交易成功";

                            }
                            if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("SHIP_PREPARE"))
                            {
                                dr_trade1["订单状态"] = "已发货";
                            }
                            if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("SHIP_RECEIVED"))
                            {
                                dr_trade1["订单状态"] = "已发货";
                            }

                            XmlNodeList n_list_orderone = node.SelectNodes("orders");
                            foreach (XmlNode node_orderone in n_list_orderone)
                            {
                                DataRow dr_item1 = MyTradeInfo.NewRow();
                                GetNodeValue(node_orderone, ItemDic, dr_item1);
                                float.TryParse(dr_item1["价格"].ToString(), out tYouHui);
                                dr_item1["价格"] = tYouHui/100;
                                float.TryParse(dr_item1["单价"].ToString(), out tYouHui);
                                dr_item1["单价"] = tYouHui/100;
                                float.TryParse(dr_item1["系统优惠金额"].ToString(), out tYouHui);
                                 dr_item1["系统优惠金额"] = tYouHui / 100;
                                if (node.InnerXml.Contains("TRADE_ACTIVE") && node.InnerXml.Contains("REFUNDING"))
                                {
                                    dr_item1["退款状态"] = "退款中";
                                }
                                
                                UpdateRowSource(dr_item1, DataHelper.GetNodeText(node.InnerXml,"tid"), "订单编号");
                                MyTradeInfo.Rows.Add(dr_item1);

                            }
                            MyTradeList_temp.Rows.Add(dr_trade1);
                        }
                    }


                    // The count is the number of data nodes parsed from this one response.
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("共下载订单数{0}", MyTradeList_temp.Rows.Count), Operation, step1, "", "");
              
                mydateSet.Tables.Add(MyTradeList_temp);
                mydateSet.Tables.Add(MyTradeInfo);
                return mydateSet;

            }

        }
   
        /// <summary>
        /// For each mapping, copies the text of the first child element with that name into the
        /// column, but only when the column exists and is still empty; when it doesn't, later
        /// children are still scanned. Because a mapping is skipped once its column holds a value,
        /// values written before the call are kept.
        /// </summary>
        public void GetNodeValue(XmlNode node, Dictionary<string, string> dic, DataRow dr)
        {
            string val = string.Empty;
            foreach (KeyValuePair<string, string> kv in dic)
            {
                foreach (XmlNode nd in node)
                {
                    if (nd.Name == kv.Value)
                    {
                        if (dr.Table.Columns.Contains(kv.Key) && string.IsNullOrEmpty(dr[kv.Key].ToString()))
                        {
                            dr[kv.Key] = nd.InnerText;
                            break;
                        }
                    }
                }

                // 收货地址 is rebuilt by joining province, city, district and street address with
                // spaces, overwriting any earlier value; the row's table must have those four
                // columns, and ItemDic has no such key, so this branch runs only for trade rows.
                if (kv.Key == "收货地址")
                {
                    dr[kv.Key] = dr["收货人省份"] + " " + dr["收货人城市"] + " " + dr["收货人地区"] + " " + dr["收货人详细地址"];
                }
            }
        }
    }
}
