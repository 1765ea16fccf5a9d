/*
 * Downloads marketplace orders for one shop row and turns them into two DataTables: an order list
 * and its item lines. GetTrade, or GetTradeClient for a single order id, first calls TradeInit and
 * Dic and replays logged failed requests. It then requests the order list and follows each
 * NextToken through GetTradePage, while ParseTrade maps every Order element into MyTradeList_temp
 * and CombineAddress fixes up each row. Unless in guard mode, GetTradesInfo spreads that list over
 * ThreadNum worker threads, which fetch each order's items through GetSingleTrade;
 * CombineItemPrice fills shared per-order counters that GetTradeInfo writes back before merging
 * the order and its items into MyTradeList and MyTradeInfo. Dic must run before any parsing,
 * because every mapping dictionary comes from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;


namespace IxmeBex
{
    /// <summary>
    /// Keeps all per-run state in fields: credentials, paging counters, the working tables and the
    /// per-order item totals. Every method and every worker thread of a download reads and writes
    /// these same fields.
    /// </summary>
    public class Trade : EdbDataCheck, ITrade
    {
        /// <summary>
        /// Sent as MaxResultsPerPage on each list request, and used again in GetTrade to turn the
        /// downloaded row count into a page count.
        /// </summary>
        const int page_size = 50;
        #region 属性
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
        /// <summary>
        /// respon_i counts GetTradePage calls for the life of the instance, since nothing here
        /// resets it; every fourth value triggers a one-minute pause.
        /// </summary>
        private int respon_i = 1, respon_ii = 1;

        /// <summary>
        /// Monitor object for the merge step in GetTradeInfo, so only one worker at a time copies
        /// its order into MyTradeList and MyTradeInfo.
        /// </summary>
        public string Lock = "LOCK";
        /// <summary>
        /// 运费
        /// </summary>
        private float youfei_ShippingPrice = 0;

        /// <summary>
        /// 采购数量
        /// </summary>
        private int baobei_QuantityOrderedS = 0;

        /// <summary>
        /// 宝贝标题
        /// </summary>
        private string baobei_title = "";

        /// <summary>
        /// 商品条目
        /// </summary>
        private int baobei_typeS = 0;

        /// <summary>
        /// 发票信息
        /// </summary>
        private Dictionary<string, string> invoiceDic = new Dictionary<string, string>();

        /// <summary>
        /// Trade挂靠字段
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();

        /// <summary>
        /// ItemList挂靠字段
        /// </summary>
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>();

        /// <summary>
        /// 状态匹配
        /// </summary>
        private Dictionary<string, string> StatusDic = new Dictionary<string, string>();

        /// <summary>
        /// 父页码
        /// </summary>
        private int page_Max_do = 1;
        
        /// <summary>
        /// 子页码
        /// </summary>
        private int page_Max = 1;

        /// <summary>
        /// 总共
        /// </summary>
        private int totalcount = 0;

        /// <summary>
        /// PageNo进度条
        /// </summary>
        private int page_now_do = 1;

        /// <summary>
        /// Starts at 1 and is raised once per next-token page. GetTrade then replaces it with the
        /// page count derived from the total rows.
        /// </summary>
        private int page_now_del= 1;

        /// <summary>
        /// Filled by TradeInit from the InitTradeList result. A missing key leaves the field null,
        /// and GetTrade and GetTradePage stop when the access key or secret is empty.
        /// </summary>
        private string AWSAccessKeyId, AWSSecretAccessKey, SellerId, MarketplaceId;

        /// <summary>
        /// 列表状态
        /// </summary>
        private const string step1 = "订单列表下载中";
        /// <summary>
        /// Progress step label for per-order item downloads, as step1 is for list pages.
        /// </summary>
        private const string step2 = "订单详情下载中";

        /// <summary>
        /// 订单Trade
        /// </summary>
        private DataTable  MyTradeList, MyTradeList_temp, trade_temp;

        /// <summary>
        /// 订单ItemList
        /// </summary>
        private DataTable MyTradeInfo, tradeinfo_temp;


        /// <summary>
        /// 订单详情log路径
        /// </summary>
        private string fileName2;

        /// <summary>
        /// 收件人映射
        /// </summary>
        private Dictionary<string, string> _receiverMapping = new Dictionary<string, string>();
        /// <summary>
        /// 订单映射
        /// </summary>
        private Dictionary<string, string> _tradMapping = new Dictionary<string, string>();
        /// <summary>
        /// 明细映射
        /// </summary>
        private Dictionary<string, string> _itemMapping = new Dictionary<string, string>();
        /// <summary>
        /// 商品价格
        /// </summary>
        private Dictionary<string, string> _ItemPriceMapping = new Dictionary<string, string>();
        /// <summary>
        /// 商品运费
        /// </summary>
        private Dictionary<string, string> _ItemShippingPrice = new Dictionary<string, string>();
        /// <summary>
        /// 商品运费折扣
        /// </summary>
        private Dictionary<string, string> _ItemShippingDiscount = new Dictionary<string, string>();
        /// <summary>
        /// 商品优惠折扣
        /// </summary>
        private Dictionary<string, string> _ItemPromotionDiscount = new Dictionary<string, string>();
        private Dictionary<string, string> _ItemAmazonOrderIdMapping = new Dictionary<string, string>();
       #endregion
        /// <summary>
        /// 初始化订单列表属性
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // Set runs before the paths below are built from filepath and filepath_base.
            Set(dr, "订单下载", runbatch);

            // fileName2 and filename_detail are the log targets GetSingleTrade passes to RetryApi;
            // filename_list goes to every list request.
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            // The returned dictionary becomes the request parameter set, and callers add paging
            // and filter keys to it. TryGetValue leaves a field null when its key is absent.
            Dictionary<string, string> g = Init.InitTradeList(dr);
            g.TryGetValue("AWSAccessKeyId", out AWSAccessKeyId);
            g.TryGetValue("AWSSecretAccessKey", out AWSSecretAccessKey);
            g.TryGetValue("SellerId", out SellerId);
            g.TryGetValue("MarketplaceId", out MarketplaceId);
            return g;
        }

        
        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="status"></param>
        /// <param name="is_Guard"></param>
        /// <returns></returns>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            // result is created before the try, so the catch block can always fill in errmsg for
            // the caller.
            result = new Trade_Result();
            try
            {
                result.runmsg = null;

                Dictionary<string, string> dicAPi = TradeInit(dr, runbatch);

                result.filepath = filepath;
                FileIO.CreateFilePath(filepath);
                Dic();
                // Page size and, below, the status filter are added to the parameter set that
                // TradeInit just built fresh, so no keys from an earlier call remain.
                dicAPi.Add("MaxResultsPerPage", page_size.ToString());
                result.filepath_base = filepath_base;
                // The secret leaves the parameter set here and goes to RetryApi as its own
                // argument instead.
                dicAPi.Remove("AWSSecretAccessKey");
                result.errmsg = null;
                // Checked after TradeInit has copied both keys into fields; if either is empty,
                // the run ends with a null DataSet and errmsg set.
                if (string.IsNullOrEmpty(AWSSecretAccessKey) || string.IsNullOrEmpty(AWSAccessKeyId))
                {
                    result.errmsg = "授权码填写错误";
                    return null;
                }
                int num = 0;
                // Requests logged in 订单下载_use.txt are read back and replayed by ExcuteFailRequest
                // before the new listing, so their orders land in MyTradeList_temp first.
                DataTable dtreq = GetFailRequest(filepath_base + "订单下载_use.txt", out num);

                DataSet ds = new DataSet(); //所有表的集合
                // MyTradeList_temp collects raw parsed orders, and MyTradeList and MyTradeInfo
                // receive the merged results. trade_temp and tradeinfo_temp are same-schema clones
                // that the worker threads use for one order at a time.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
                trade_temp = MyTradeList.Clone();
                tradeinfo_temp = MyTradeInfo.Clone();

                StringBuilder xml = new StringBuilder("");
                ExcuteFailRequest(dtreq, MyTradeList_temp, "订单下载");
                // For Unshipped, a second status, PartiallyShipped, is added, so orders with only
                // some lines sent are fetched too.
                dicAPi.Add("OrderStatus.Status.1", status);
                if (status == "Unshipped")
                {
                    dicAPi.Add("OrderStatus.Status.2", "PartiallyShipped");
                }



                string errmsg = null;
                xml.Append(JsonRestClient.RetryApi(dicAPi, "", "ListOrders", retryMax, AWSSecretAccessKey, filename, filename_list,null, out errmsg));

                string nexttoken = "";

                // A response of ten characters or fewer is treated as empty: nothing is parsed, no
                // page is followed and the page counters keep their values.
                if (xml.Length > 10)
                {
                    ParseTrade("", "ListOrders", xml.ToString(), is_Guard);
                    // Read before paging, so GetTradePage continues from this response; an empty
                    // token means the whole list fit on one page.
                    nexttoken = GetnodeValue(xml.ToString(), "NextToken");
                    totalcount = MyTradeList_temp.Rows.Count;
                    downInfoHandler.Progress(downLoaderInfo,
                        page_now_do, page_now_del,

                        string.Format("单据状态:{0}{1}",
                        string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("当前页共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                        totalcount, page_now_do, page_Max_do, page_Max, page_now_del)),
                        Operation,step1,errmsg,xml.ToString());
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}",
                        string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("当前页共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                        totalcount, page_now_do, page_Max_do, page_Max, page_now_del)), Operation, step1, errmsg, xml.ToString());


                    if (!string.IsNullOrEmpty(nexttoken) && nexttoken != "")
                    {
                        // GetTradePage calls itself for each following token, so when it returns,
                        // every page's orders are already in MyTradeList_temp.
                        GetTradePage(dr, result, runbatch, status, is_Guard, nexttoken);

                    }
                    if (MyTradeList_temp.Rows.Count > 0)
                    {
                        totalcount = MyTradeList_temp.Rows.Count;
                        // Turns the total row count into a page count. Traced: 10 rows give 1; 100
                        // rows give remainder 0 and 100/50 = 2; 120 rows give remainder 20 and
                        // 120/50 + 1 = 3.
                        int yushu = 0;
                        if (totalcount > page_size)
                        {
                            yushu = totalcount % page_size;
                        }

                        if (totalcount < 20)
                        {
                            page_now_del = 1;
                        }
                        else if (yushu == 0 && totalcount >= 20)
                        {
                            page_now_del = totalcount / page_size;
                        }
                        else
                        {
                            page_now_del = totalcount / page_size + 1;
                        }
                        // Start, end and total pages all take that same count for the summary
                        // messages below and for runmsg.
                        page_Max_do = page_now_del;
                        page_Max = page_now_del;
                    }
                    // Clearing xml means the final progress messages carry no response text.
                    xml.Remove(0, xml.Length);
                    downInfoHandler.Progress(downLoaderInfo,
                            page_now_do, page_now_del,

                            string.Format("单据状态:{0}{1}",
                            string.IsNullOrEmpty(status) ? "默认状态" : status,
                             string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页。",
                            totalcount, page_now_do, page_Max_do, page_Max, "")),
                            Operation,step1,errmsg,xml.ToString());
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}",
                        string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                        totalcount, page_now_do, page_Max_do, page_Max, "")), Operation, step1, errmsg, xml.ToString());

                }


                // tid here is a status label, not an order id; a status missing from StatusDic
                // keeps 全部.
                string tid = "全部";
                if (StatusDic.ContainsKey(status))
                {
                    tid = StatusDic[status];
                }
                // The sync mode falls back to 普通 when the row's 同步方式 is empty, and placeholder {6}
                // takes the status label.
                result.runmsg = string.Format("同步方式:{0},订单状态 {6},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条",
                    string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalcount, page_now_do, page_Max_do, page_Max, page_size, tid);
               
                // Only a non-guard run fetches item details and returns the merged MyTradeList. A
                // guard run returns the raw list together with an item table that no detail step
                // has filled.
                if (!is_Guard)
                {
                    GetTradesInfo();
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                else
                {
                    ds.Tables.Add( MyTradeList_temp);
                    ds.Tables.Add(MyTradeInfo);
                }
                // Only the Pending filter, label 未确认未付款, blanks amounts and receiver fields. The
                // edit is made in place on MyTradeList, which is the table returned in a non-guard
                // run.
                if (tid == "未确认未付款")
                {
                    TradeNoPaymentChange(MyTradeList);
                }
                return ds;
            }
            catch (Exception ex)
            {
                // A failure logs to rundebug.log beside the executable and clears the result's
                // paths and message. It also passes 正常 and the column 同步方式 to UpdateRowSource, and
                // returns null.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }

        }
        /// <summary>
        /// 客户端订单更新
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="status"></param>
        /// <param name="tid"></param>
        /// <param name="seller_nick"></param>
        /// <returns></returns>
        public DataSet GetTradeClient(DataRow dr,string runbatch, string status, string tid, string seller_nick)
        {
            // Dic runs before TradeInit here, the reverse of GetTrade; both only need to happen
            // before parsing.
            Dic();
            DataSet ds = new DataSet(); //所有表的集合
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();
            trade_temp = MyTradeList.Clone();
            tradeinfo_temp = MyTradeInfo.Clone();
            Dictionary<string, string> dicAPi = TradeInit(dr, runbatch);
            // GetOrder takes the single order id as AmazonOrderId.Id.1.
            dicAPi.Add("AmazonOrderId.Id.1", tid);
            
            StringBuilder xml = new StringBuilder();
            string errmsg = null;
            xml.Append(JsonRestClient.RetryApi(dicAPi, "", "GetOrder", retryMax, AWSSecretAccessKey, filename, filename_list,null, out errmsg));
            if (xml.Length > 10)
            {
                string order_amazon=GetnodeValue(xml.ToString(), "AmazonOrderId");
                // A reply without an AmazonOrderId node counts as a failed download and is only
                // reported through progress.
                if (order_amazon != null)
                {
                    ParseTrade("", "GetOrder", xml.ToString(),true);
                }
                else
                {
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, "下载订单失败" + tid, Operation, step1, "", "");
                }
                
            }
            else
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "返回数据错误" + xml, Operation, step1, "", "");
            }
            // Item details are requested even when the order was not parsed; with no rows, every
            // worker loop ends at once.
            GetTradesInfo();
           

            ds.Tables.Add(MyTradeList);
            ds.Tables.Add(MyTradeInfo);
            // Unlike GetTrade, this blanks Pending rows whatever status was asked for.
            TradeNoPaymentChange(MyTradeList);
            return ds;
        }
        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="status"></param>
        private void GetTradePage(DataRow dr, Trade_Result result, string runbatch, string status, bool is_Guard, string nexttoken)
        {
            // Throttle: respon_i reaches 4 on the third page call of a fresh instance, so that
            // call and every fourth call after it wait 60 seconds first.
            respon_i++;
            if (respon_i % 4 == 0)
            {
                System.Threading.Thread.Sleep(60000);
            }
            // Row count before this page, so totalcount below holds only the rows this page added.
            int rowbegin = MyTradeList_temp.Rows.Count;
            result = new Trade_Result();
            try
            {
                result.runmsg = null;

                Dictionary<string, string> dicAPi = TradeInit(dr, runbatch);

                result.filepath = filepath;
                FileIO.CreateFilePath(filepath);
                Dic();
                // Only the token and page size are added to the fresh parameter set; the status
                // filter is not sent again.
                dicAPi.Add("NextToken",nexttoken);
                dicAPi.Add("MaxResultsPerPage", page_size.ToString());
                result.filepath_base = filepath_base;
                dicAPi.Remove("AWSSecretAccessKey");
                result.errmsg = null;
                if (string.IsNullOrEmpty(AWSSecretAccessKey) || string.IsNullOrEmpty(AWSAccessKeyId))
                {
                    result.errmsg = "授权码填写错误";
                    return;
                }
                int num = 0;
                DataTable dtreq = GetFailRequest(filepath_base + "订单下载_use.txt", out num);
              
                DataSet ds = new DataSet(); //所有表的集合
                StringBuilder xml = new StringBuilder("");
                ExcuteFailRequest(dtreq, MyTradeList_temp, "订单下载");

                string errmsg = null;
                if (!string.IsNullOrEmpty(nexttoken) && nexttoken != "")
                {
                    xml.Append(JsonRestClient.RetryApi(dicAPi, "", "ListOrdersByNextToken", retryMax, AWSSecretAccessKey, filename, filename_list, null, out errmsg));

                }

                string nexttoken_i = "";

                if (xml.Length > 10)
                {
                    ParseTrade("", "ListOrdersByNextToken", xml.ToString(), is_Guard);
                    nexttoken_i = GetnodeValue(xml.ToString(), "NextToken");
                    totalcount = MyTradeList_temp.Rows.Count - rowbegin;
                    // One more page counted; GetTrade later overwrites this with the derived page
                    // count.
                    page_now_del++;
                    downInfoHandler.Progress(downLoaderInfo,
                        page_now_do, page_now_del,

                        string.Format("单据状态:{0}{1}",
                        string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("当前页共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                        totalcount, page_now_do, page_Max_do, page_Max, page_now_del)),
                        Operation,step1,errmsg,xml.ToString());
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}",
                        string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("当前页共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                        totalcount, page_now_do, page_Max_do, page_Max, page_now_del)),Operation,step1,errmsg,xml.ToString());
                    xml.Remove(0, xml.Length);
                }
               
                // Each page that returns a token calls the next one, so a long list builds a call
                // chain that unwinds only after the last page.
                if (!string.IsNullOrEmpty(nexttoken_i) && nexttoken_i != "")
                {
                    GetTradePage(dr, result, runbatch, status, is_Guard, nexttoken_i);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
               

            }
           
        }


        /// <summary>
        /// 订单分页
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="status"></param>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            errmsg = "";

            Dictionary<int, int> dic= new Dictionary<int, int>();
            split_Time = 0;
            split_TimeB = 0;
            return dic;
        }


        /// <summary>
        /// 封装FailRequest
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            // Log.ReadLog returns the saved requests as a table and sets DelCount; callers here do
            // not use the count.
            return Log.ReadLog(filename, out DelCount);
        }

        /// <summary>
        /// 重新执行FailTrade
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dt2"></param>
        /// <param name="type"></param>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            if (type == "订单下载")
            {
                foreach (DataRow drreq in dt.Rows)
                {
                    string errmsg = null;
                    // Each saved request string is turned back into a parameter set, decoded as
                    // UTF-8. Its Action entry chooses the parser below, so a row without Action
                    // throws when it is indexed.
                    Dictionary<string, string> dicAPi = GetDicFromStr(drreq["请求"].ToString(), "UTF-8");
                    string xml = JsonRestClient.RetryApi(dicAPi, "", "", retryMax, AWSSecretAccessKey, filename, filename_list, null, out errmsg);


                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, errmsg, xml);
                    if (xml.Length > 10)
                    {
                        ParseTrade("", dicAPi["Action"].ToString(), xml, false);
                    }
                }

            }
            else if(type == "订单明细")
            {
                // For item details, the saved requests go to AddList with the 请求 column and the
                // list table keyed on 订单编号; nothing is sent from here.
                AddList(dt, "请求",dt2,"订单编号");
            }
        }


        /// <summary>
        /// 得到订单列表和明细
        /// </summary>
        private void Dic()
        {

            #region 订单

            // Arraya and Arrayb are parallel: entry k of one is the API element and entry k of the
            // other is the order column, e.g. PurchaseDate and 订单创建时间. _tradMapping runs from API
            // name to column for parsing.
            string[] Arraya = new string[]
            {
                "AmazonOrderId",               
                "PurchaseDate",
                "OrderStatus",
                "FulfillmentChannel",
                "SalesChannel",
                "PaymentMethod",
                "Name",
                "CountryCode",
                "StateOrRegion, ,County,  ,City,,District, ,AddressLine1, ,AddressLine2, ,AddressLine3,,(,PostalCode,)",
                "Phone",
                "Amount",
            };
            string[] Arrayb = new string[]
            {
                "订单编号",
                "订单创建时间",
                "订单状态",
                "运送方式",
                "订单来源",
                "订单类型",
                "收货人姓名",
                "分拣代码",
                "收货地址",
                "联系电话",
                "总金额",
            };
            TradeDic = MakeDic(Arrayb, Arraya);


            _tradMapping = MakeDic(Arraya, Arrayb);
            #endregion
            #region 订单细节
            // InvoiceInformation and InvoiceTitle are parked in the 订单状态 and 商品属性 item columns;
            // CombineItemPrice reads them into invoiceDic and then blanks them.
            string[] ArrayItem1 = new string[]
                {
                   
                    "AmazonOrderId" ,               
                    "ASIN" ,
                    "SellerSKU" ,
                    "Title" ,
                    "QuantityOrdered" ,
                    "InvoiceInformation" ,
                    "InvoiceTitle" 
                };
            string[] ArrayItem2 = new string[]
                {
                   
                    "订单编号" ,               
                    "商品编号" ,
                    "外部系统编号" ,
                    "标题" ,
                    "购买数量" ,
                    "订单状态" ,
                    "商品属性" ,
                };
            ItemDic = MakeDic(ArrayItem2, ArrayItem1);
            _itemMapping = MakeDic(ArrayItem1, ArrayItem2);

            // Each price element carries one Amount, mapped to its own column: ItemPrice to 价格,
            // ShippingPrice to 买家实付金额, ShippingDiscount to 优惠金额 and PromotionDiscount to 系统优惠金额.
            // CombineItemPrice reads them back by those names.
            string[] Item_one = new string[]
            {
                "Amount"
            };
            string[] Item_two = new string[]
            {
                "价格"
            };
            _ItemPriceMapping = MakeDic(Item_one, Item_two);

            string[] Item_one_1 = new string[]
            {
                "Amount"
            };
            string[] Item_two_1 = new string[]
            {
                "买家实付金额"
            };
            _ItemShippingPrice = MakeDic(Item_one_1, Item_two_1);

            string[] Item_one_2 = new string[]
            {
                "Amount"
            };
            string[] Item_two_2 = new string[]
            {
                "优惠金额"
            };
            _ItemShippingDiscount = MakeDic(Item_one_2, Item_two_2);

            string[] Item_one_3 = new string[]
            {
                "Amount"
            };
            string[] Item_two_3 = new string[]
            {
                "系统优惠金额"
            };
            _ItemPromotionDiscount = MakeDic(Item_one_3, Item_two_3);

            string[] Item_one_4 = new string[]
            {
                "AmazonOrderId"
            };
            string[] Item_two_4 = new string[]
            {
                "订单编号"
            };
            _ItemAmazonOrderIdMapping = MakeDic(Item_one_4, Item_two_4);

            #endregion

            #region 订单状态变换
            // Status values map to the labels used in runmsg and GetTrade's Pending check. The
            // empty status means 全部, and Unshipped, PartiallyShipped and Unfulfillable share
            // 已确认已付款.
            string[] one_s = new string[]
            {
               "",
                "Pending" ,
                "Unshipped",
                "PartiallyShipped",
                "Shipped",
                "Canceled",
                "Unfulfillable",
                "InvoiceUnconfirmed"
            };
            string[] two_s = new string[]
            {
                "全部",
                "未确认未付款",
                "已确认已付款",
                "已确认已付款",
                "已发货",
                "已取消",
                "已确认已付款",
                "已发货未发送发票"
            };
            StatusDic =MakeDic (one_s, two_s);
            #endregion

            #region 收货人信息
            // Address parts go into spare columns that CombineAddress puts back together:
            // AddressLine2 into 生日, AddressLine3 into 消费税, District into 交易备注 and County into
            // 收货人地区.
            string[] one_a = new string[]
                {
                   
                    "Name" ,               
                    "OrderStatus" ,
                    "receiver_name" ,
                    "Phone" ,
                    "StateOrRegion" ,
                    "City" ,
                    "County" ,
                    "AddressLine1" ,
                    "AddressLine2" ,
                    "AddressLine3" ,
                    "PostalCode",
                    "District"
                };
            string[] two_a = new string[]
                {
                   
                    "买家会员名" ,               
                    "订单状态" ,
                    "收货人姓名" ,
                    "联系电话" ,
                    "收货人省份" ,
                    "收货人城市" ,
                    "收货人地区" ,
                    "收货人详细地址" ,
                    "生日" ,
                    "消费税" ,
                    "收货人邮编",
                    "交易备注"
                };

            _receiverMapping = MakeDic(one_a, two_a);
            #endregion

        }


        #region 获取订单详情
        /// <summary>
        /// 获取订单详情
        /// </summary>
        private void GetTradesInfo()
        {
            try
            {
                int num = 0;
                // Failed detail requests from 订单明细_use.txt are handled before any worker starts.
                DataTable dtreq = GetFailRequest(filepath_base + "订单明细_use.txt", out num);

               
                ExcuteFailRequest(dtreq, MyTradeList_temp, "订单明细");

                ParameterizedThreadStart[] pts = new ParameterizedThreadStart[ThreadNum];
                Thread[] ths = new Thread[ThreadNum];

                // Worker i starts at row i and steps by ThreadNum, so with ThreadNum 3, worker 1
                // takes rows 1, 4, 7 and so on. The index travels boxed and is parsed back in
                // GetTradeInfo.
                for (int i = 0; i < ThreadNum; i++)
                {
                    pts[i] = new ParameterizedThreadStart(GetTradeInfo);
                    ths[i] = new Thread(pts[i]);
                    ths[i].IsBackground = true;
                    ths[i].Start(i);
                }

                // Joining every worker means GetTradesInfo returns only after all orders have been
                // fetched and merged.
                for (int x = 0; x < ThreadNum; x++)
                {
                    if (ths[x].IsAlive) ths[x].Join();
                }

            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误", false);
            }
        }

        /// <summary>
        /// Thread body started by GetTradesInfo; o is the worker index, which is also its first
        /// row.
        /// </summary>
        public void GetTradeInfo(object o)
        {
            string id = null;
            // req_parms is reused for every order this worker handles, and GetSingleTrade resets
            // its keys on each call.
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            string nexttoken = "";
            int num = int.Parse(o.ToString());
            // trade_temp, tradeinfo_temp and the counters baobei_typeS, baobei_QuantityOrderedS, youfei_ShippingPrice and
            // baobei_title are shared by every thread (filled while an order's lines are parsed, read and reset below), so
            // each order's pass, from its first call to the clearing, holds trade_temp.
            while (num < MyTradeList_temp.Rows.Count)
            lock (trade_temp)
            {
                try
                {
                    id = MyTradeList_temp.Rows[num]["订单编号"].ToString();
                    // The 1-based row number goes along as AmazonOrderIdRow. Parsing the reply
                    // fills tradeinfo_temp and the shared counters through CombineItemPrice.
                    string xml1 = GetSingleTrade("ListOrderItems", req_parms, (num+1).ToString(), id, false);

                    // ListOrderItems does not follow its own token, so the first next page is
                    // requested here; GetSingleTrade follows any later ones.
                    nexttoken = GetnodeValue(xml1, "NextToken");
                    if (!string.IsNullOrEmpty(nexttoken))
                    {
                        string xmlNext = GetSingleTrade("ListOrderItemsByNextToken", req_parms, (num+1).ToString(), nexttoken, false);
                
                    }

                    // Totals are written only when items were counted; otherwise the 1 that
                    // CombineAddress set stays. Each counter is reset for the next order.
                    if (baobei_typeS > 0)
                    {
                        MyTradeList_temp.Rows[num]["宝贝种类"] = baobei_typeS.ToString();
                        baobei_typeS = 0;
                    }
                    if (baobei_QuantityOrderedS > 0)
                    {
                        MyTradeList_temp.Rows[num]["宝贝总数量"] = baobei_QuantityOrderedS.ToString();
                        baobei_QuantityOrderedS = 0;
                    }
                    // Shipping is written even when zero. baobei_title holds the last parsed
                    // item's title and is not reset here.
                    MyTradeList_temp.Rows[num]["买家应付邮费"] = youfei_ShippingPrice.ToString();
                    youfei_ShippingPrice = 0;
                    MyTradeList_temp.Rows[num]["宝贝标题"] = baobei_title;
                    // The invoice title comes from invoiceDic, which CombineItemPrice fills for
                    // orders whose invoice info was not NotApplicable.
                    if (invoiceDic.ContainsKey(id))
                    {
                        string invoice = invoiceDic[id];
                        MyTradeList_temp.Rows[num]["发票抬头"] = invoice;
                    }
                    // Advancing by ThreadNum in both branches keeps the loop moving when an order
                    // fails.
                    num += ThreadNum;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误", false);
                    // A failed order's partial rows are dropped, so the merge below has nothing of
                    // it to copy.
                    trade_temp.Clear();
                    tradeinfo_temp.Clear();

                    num += ThreadNum;
                }
                try
                {
                    lock (Lock)
                    {
                        // This stops at the first order in the list that has items in
                        // tradeinfo_temp: the order just fetched, the only one there.
                        foreach (DataRow dr in MyTradeList_temp.Rows)
                        {
                            // Single quotes in the id are doubled, so the filter expression stays
                            // valid for any order number.
                            DataRow[] drs = tradeinfo_temp.Select(string.Format("{0}='{1}'", "订单编号", dr["订单编号"].ToString().Replace("'", "''")));
                            if (drs != null && drs.Length > 0)
                            {
                                trade_temp.ImportRow(dr);
                                break;
                            }
                        }
                        // DataTableMergre receives the order and its items, with 订单编号 as the key
                        // column.
                        DataTableMergre(MyTradeList, trade_temp,MyTradeInfo, tradeinfo_temp, "订单编号");
                    }
                }
                finally
                {
                    // Clearing in finally leaves both temp tables empty for the next order, even
                    // when the merge throws.
                    trade_temp.Clear();
                    tradeinfo_temp.Clear();
                }
            }
        }
   

        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="method"></param>
        /// <param name="req_parms"></param>
        /// <param name="AmazonOrderIdRow"></param>
        /// <param name="AmazonOrderId"></param>
        /// <param name="IsCompare"></param>
        /// <returns></returns>
        public string GetSingleTrade(string method,
            Dictionary<string, string> req_parms,
            string AmazonOrderIdRow,
            string AmazonOrderId,
            bool IsCompare)
        {


            // dicGlobal refers to the same dictionary as req_parms, not a copy, so a key added to
            // one appears in the other.
            Dictionary<string, string> dicGlobal = req_parms;

            // Credentials and Action are removed before they are added again, because Add throws
            // on an existing key and req_parms is reused across calls.
            if (req_parms.ContainsKey("AWSAccessKeyId")) req_parms.Remove("AWSAccessKeyId");

            if (req_parms.ContainsKey("SellerId")) req_parms.Remove("SellerId");

            if (req_parms.ContainsKey("Action")) req_parms.Remove("Action");


            req_parms.Add("AWSAccessKeyId", AWSAccessKeyId);
            req_parms.Add("SellerId", SellerId);
            req_parms.Add("Action", method);
            string str_para = "";
            // The method picks the parameter name for the id or token: ListOrderItems uses
            // AmazonOrderId, ListOrderItemsByNextToken uses NextToken and GetOrder uses
            // AmazonOrderId.Id.1.
            if (method == "ListOrderItems")
            {
                str_para = "AmazonOrderId";
            }
            else if (method == "ListOrderItemsByNextToken")
            {
                str_para = "NextToken";
            }
            else if (method == "GetOrder")
            {
                str_para = "AmazonOrderId.Id.1";
            }

            if (req_parms.ContainsKey(str_para)) req_parms.Remove(str_para);

            dicGlobal.Add(str_para, AmazonOrderId);

            string nexttoken = "";
            
           
            string errmsg = null;
            // Detail requests use the detail log paths, and the secret again travels as its own
            // argument.
            string xml = JsonRestClient.RetryApi(dicGlobal, "", method,retryMax,AWSSecretAccessKey, fileName2, filename_detail,str_para, out errmsg);
            downInfoHandler.PostMsg(downLoaderInfo, AmazonOrderId, Operation, step2, errmsg, xml);
           
            string msg= "订单编号:"+ AmazonOrderId+ " 方法:"+ method;
            Log.WriteLogs("GetSingleTrade", "执行订单详情下载 ", "执行订单详情下载 ", msg, filepath_base + "执行订单详情.txt", false);
            // Removing the id or token lets the next call add its own value under the same key.
            req_parms.Remove(str_para);

            // An empty reply triggers a fresh call with the same id, and that call's reply
            // replaces xml.
            if (xml.ToString() == "")
            {
                xml = GetSingleTrade(method, req_parms, AmazonOrderIdRow, AmazonOrderId, false);
              
            }
            if (method == "ListOrderItems")
            {


                // Item rows get the order id passed in, written by CombineItemPrice.
                ParseTrade(AmazonOrderId, "ListOrderItems" , xml, false);

            }else if (method == "ListOrderItemsByNextToken")
            {


                // Here AmazonOrderId holds the next token; the page names its order itself.
                ParseTrade(GetnodeValue(xml, "AmazonOrderId"), "ListOrderItemsByNextToken", xml, false);

                // Each further token calls this method again with the same row number until a page
                // returns none.
                nexttoken = GetnodeValue(xml, "NextToken");
                if (!string.IsNullOrEmpty(nexttoken))
                {
                    string xmlNext = GetSingleTrade("ListOrderItemsByNextToken", req_parms, AmazonOrderIdRow, nexttoken, false);
                }
            }

            return xml;
        }


        #endregion


        /// <summary>
        /// 合并订单行
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="itemAmazonOrderId"></param>
        public void CombineItemPrice(DataRow dr, string itemAmazonOrderId)
        {
            string invoice;
            // Only while the order has no invoiceDic entry is the invoice handled: if the parked
            // InvoiceInformation is not NotApplicable, the parked InvoiceTitle is stored under the
            // order id. The two parked columns are blanked only in that case.
            if (!invoiceDic.ContainsKey(itemAmazonOrderId))
            {
                invoice = "";
                string orderstatus = dr["订单状态"].ToString();
                if (orderstatus != "NotApplicable")
                {
                    invoice = dr["商品属性"].ToString();
                    invoiceDic.Add(itemAmazonOrderId, invoice);
                }
                dr["订单状态"] = "";
                dr["商品属性"] = "";
                
            }
            // The row takes its order id from the caller; for next-token pages the caller reads it
            // from the page.
            dr["订单编号"] = itemAmazonOrderId;

            if (string.IsNullOrEmpty(dr["购买数量"].ToString()))
            {
                dr["购买数量"] = "0";
            }
            else
            {
                dr["购买数量"] = dr["购买数量"].ToString();
            }
            #region 订单计算
            int shu = 1;

            float Price = 0;

            float shippingprice = 0;
            float shippingdiscount = 0;
            float promotiondiscount = 0;
            // Empty amounts count as 0. Shipping minus any positive shipping discount is added to
            // youfei_ShippingPrice for the whole order: shipping 5 with discount 2 adds 3.
            shippingprice = Convert.ToSingle(string.IsNullOrEmpty(dr["买家实付金额"].ToString()) ? "0" : dr["买家实付金额"]);
            shippingdiscount = Convert.ToSingle(string.IsNullOrEmpty(dr["优惠金额"].ToString()) ? "0" : dr["优惠金额"]);
            promotiondiscount = Convert.ToSingle(string.IsNullOrEmpty(dr["系统优惠金额"].ToString()) ? "0" : dr["系统优惠金额"]);

            // Convert.ToInt32 throws on a non-numeric quantity, and the exception propagates out
            // of the parse.
            shu = Convert.ToInt32(dr["购买数量"]);
            Price= Convert.ToSingle(string.IsNullOrEmpty(dr["价格"].ToString()) ? "0" : dr["价格"]);

            // 单价 is the line amount divided by quantity, and 价格 subtracts the promotion per unit.
            // E.g. amount 30, quantity 3, promotion 3 give 单价 10.00 and 价格 10 − 1 = 9.00. With
            // quantity 0, 单价 is the amount and 价格 is the amount minus the whole promotion.
            if (shu > 0)
            {
                dr["单价"] = (Price / shu).ToString("0.00");               
                dr["价格"] = (Convert.ToSingle(string.IsNullOrEmpty(dr["单价"].ToString()) ? "0" : dr["单价"]) - promotiondiscount / shu).ToString("0.00");

            }
            else
            {
                dr["单价"] = Price;
                dr["价格"] = (Price - promotiondiscount).ToString("0.00");
            }
            //运费
            if (shippingdiscount > 0)
                youfei_ShippingPrice += shippingprice - shippingdiscount;
            else
                youfei_ShippingPrice += shippingprice;
            #endregion


            // itemID copies the seller SKU column.
            dr["itemID"] = dr["外部系统编号"];

            // Every column value, after the price fields are rewritten, is concatenated in column
            // order and passed to SetMd5Value for the MD5 column.
            StringBuilder sb = new StringBuilder();
            foreach (object obj in dr.ItemArray)
            {
                sb.Append(obj.ToString());

            }
            SetMd5Value(dr, sb.ToString(), "MD5");
            // Order-wide counters for GetTradeInfo: total quantity, the last title and the line
            // count.
            baobei_QuantityOrderedS += Convert.ToInt32(dr["购买数量"].ToString());
            baobei_title = dr["标题"].ToString();
            baobei_typeS++;

        }




    

        /// <summary>
        /// 合并收货地址
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="res"></param>
        public static void CombineAddress(DataRow dr, string res)
        {

            // 交易备注 holds District here. When it is set, it is appended to 收货人地区 before the full
            // address is built, and then passed to UpdateRowSource.
            if (!string.IsNullOrEmpty(dr["交易备注"].ToString()))
            {
                dr["收货人详细地址"] = string.Join("",
                        new string[] { 
                            dr["收货人详细地址"].ToString(), 
                            dr["生日"].ToString(),
                            dr["消费税"].ToString()
                        }
                    );
                dr["收货人地区"] = dr["收货人地区"].ToString()+ dr["交易备注"].ToString();
                // 收货地址 joins country, province, city, area, detail and postcode with single
                // spaces; empty parts still leave their spaces.
                dr["收货地址"] = string.Join(" ",
                    new string[] { 
                        dr["收货人国家"].ToString(), 
                        dr["收货人省份"].ToString(), 
                        dr["收货人城市"].ToString(),
                        dr["收货人地区"].ToString(),
                        dr["收货人详细地址"].ToString(),
                        dr["收货人邮编"].ToString()
                    }
                );
                UpdateRowSource(dr, "", "交易备注");
            }
            else
            {
                dr["收货人详细地址"] = string.Join("",
                       new string[] { 
                            dr["收货人详细地址"].ToString(), 
                            dr["生日"].ToString(),
                            dr["消费税"].ToString()
                        }
                   );
                dr["收货地址"] = string.Join(" ",
                    new string[] { 
                        dr["收货人国家"].ToString(), 
                        dr["收货人省份"].ToString(), 
                        dr["收货人城市"].ToString(),
                        dr["收货人地区"].ToString(),
                        dr["收货人详细地址"].ToString(),
                        dr["收货人邮编"].ToString()
                    }
                );
            }
            // The parked columns are blanked once their text is in the detail address.
            dr["生日"] = "";
            dr["消费税"] = "";
            // A non-empty 买家会员名, mapped from the address Name, replaces the receiver name.
            if(dr["买家会员名"].ToString() != "")
            {
                dr["收货人姓名"] = dr["买家会员名"].ToString();
            }
            if(dr["订单类型"].ToString() != "")
            {
                string ordertype = "";
                string orderstatus = "";
                ordertype = dr["订单类型"].ToString();
                orderstatus = dr["订单状态"].ToString();
                // Open statuses whose payment method contains COD, in any letter case, become the
                // status COD. E.g. Unshipped with Cod becomes COD, while Shipped stays Shipped.
                if((orderstatus == "Pending" ||orderstatus == "Unshipped" || orderstatus == "PartiallyShipped" || orderstatus == "Unfulfillable") && ordertype.ToUpper().Contains("COD"))
                {
                    dr["订单状态"] = "COD";
                }
                // 订单类型 held the payment method only for this test and is blanked afterwards.
                dr["订单类型"] = "";
            }             
            string day = "";
            // The purchase time is reformatted to yyyy-MM-dd HH:mm:ss and also used as the change
            // time; DateTime.Parse throws on an empty or unreadable value.
            day = DateTime.Parse(dr["订单创建时间"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            dr["订单创建时间"] = day;
            dr["修改时间"] = day;
            // Pending and COD orders get no payment time; all others use the purchase time.
            if (dr["订单状态"].ToString() == "Pending" || dr["订单状态"].ToString() == "COD")
                dr["订单付款时间"] = "";
            else
                dr["订单付款时间"] = day;
            dr["买家实际支付金额"] = dr["总金额"].ToString();
            dr["买家应付货款"] = dr["总金额"].ToString();
            // SetMd5Value receives the whole response text res, so every order parsed from one
            // response gets the same input.
            SetMd5Value(dr, res, "校验码");

            // Defaults that GetTradeInfo overwrites: the title always, and the count and kinds
            // when items were counted.
            dr["宝贝总数量"] = "1";
            dr["宝贝种类"] = "1";
            dr["宝贝标题"] = "";
            //订单类型变换
            if (dr["运送方式"].ToString() == "AFN")//FBA
            {
                // AFN as the fulfilment channel marks the order as shipped by the platform.
                dr["特殊订单"] = "平台发货";
            }
        }

        private void ParseTrade(string itemAmazonOrderId, string method, string responeXml,bool isGuard)
        {
            // Order responses map each Order element to a row of MyTradeList_temp. ShippingAddress
            // has a mapping but no table, and CombineAddress runs for each row with the full
            // response.
            if (method == "ListOrders" || method == "ListOrdersByNextToken" || method == "GetOrder")
            {
                Check.ParseXml(responeXml, new Dictionary<string, DortaRo.Common.MappingData>
                {
                    {"Order", new DortaRo.Common.MappingData
                    {
                        mappingDic = _tradMapping,
                        table = MyTradeList_temp,
                        rowAction = dr =>
                        {
                            CombineAddress(dr, responeXml);
                        }
                    }},
                    {"ShippingAddress", new DortaRo.Common.MappingData
                    {
                        mappingDic = _receiverMapping,
                    }}

                });
            }
            
            else if (method == "ListOrderItems" || method == "ListOrderItemsByNextToken")
            {
                //解析ItemList
                Check.ParseXml(responeXml, new Dictionary<string, DortaRo.Common.MappingData>
                {
                    {"ItemPrice", new DortaRo.Common.MappingData
                    {
                        mappingDic = _ItemPriceMapping,
                    }},
                        {"ShippingPrice", new DortaRo.Common.MappingData
                        {
                            mappingDic = _ItemShippingPrice
                        }},

                    {"ShippingDiscount", new DortaRo.Common.MappingData
                    {
                        mappingDic = _ItemShippingDiscount
                    }},

                    {"PromotionDiscount", new DortaRo.Common.MappingData
                    {
                        mappingDic = _ItemPromotionDiscount
                    }},
                    {"OrderItem", new DortaRo.Common.MappingData
                    {
                        mappingDic = _itemMapping,
                        table=tradeinfo_temp,
                        rowAction = dr =>
                        {
                            // Item responses map each OrderItem to a row of tradeinfo_temp, the
                            // table shared by all workers. The price elements have mappings but no
                            // table, and CombineItemPrice runs for each row with the given order
                            // id.
                            CombineItemPrice(dr, itemAmazonOrderId);
                        }
                    }},
                });
            }
        }
        /// <summary>
        /// 未付款订单修正
        /// </summary>
        /// <param name="tradeList"></param>
        public DataTable TradeNoPaymentChange(DataTable tradeList)
        {
          

                // Rows whose trimmed status is Pending get zero amounts and fixed placeholder
                // receiver data; other rows are untouched. The table is edited in place and also
                // returned.
                for (int i = 0; i < tradeList.Rows.Count; i++)
                {
                    if ("Pending" == tradeList.Rows[i]["订单状态"].ToString().Trim())
                    {
                        tradeList.Rows[i]["总金额"] = "0";
                        tradeList.Rows[i]["买家实际支付金额"] = "0";
                        tradeList.Rows[i]["买家应付货款"] = "0";

                        tradeList.Rows[i]["收货人姓名"] = "匿名";
                        tradeList.Rows[i]["收货人省份"] = "未知";
                        tradeList.Rows[i]["收货人城市"] = "未知";
                        tradeList.Rows[i]["收货人地区"] = "未知";
                        tradeList.Rows[i]["收货人邮编"] = "000000";
                        tradeList.Rows[i]["联系电话"] = "00000000000";
                        tradeList.Rows[i]["收货地址"] = "未知";
                        tradeList.Rows[i]["收货人详细地址"] = "未知";
                        tradeList.Rows[i]["买家会员名"] = "未知";
                    }


                }

            return tradeList;
        }
    }
}
