/*
 * Downloads orders from the 360buy open API into two DataTables and returns them in a DataSet: one
 * row per order and one row per order item. TradeInit turns the shop row into request parameters
 * and stores the credentials and dates in fields. Dic fills the column-to-field maps. GetTrade
 * signs order searches and pages each time window through GetTradeData, GetResponseData and
 * BatchAnalysisData, splitting the window when the reported total exceeds the shop's 订单总条数.
 * GetBarCode then fills missing 外部系统编号 values with one SKU call each, GetTradeClient fetches a
 * single order by number, and GetTradeInfo workers merge order details into the shared tables
 * under Lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using System.Threading;
using DortaRo;
using DortaRo.Common;
using DortaRo.Json;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace LordaVik
{
    /// <summary>
    /// Uses members that are not declared in this class, such as filepath, filename, retryMax,
    /// ThreadNum and downInfoHandler, which come from EdbDataCheck. Run state (credentials, dates,
    /// Status and the result tables) lives in instance fields that the download methods rewrite.
    /// </summary>
    public class Trade : EdbDataCheck, ITrade
    {        
       
        /// <summary>
        /// Copied from the dictionary TradeInit builds. Each signed request passes these to
        /// EncryptUtil. app_secret also stays in that dictionary until a caller removes it.
        /// </summary>
        private string app_key;
        private string access_token;
        private string app_secret;

        /// <summary>
        /// Orders requested per page. GetPageCount divides the reported total by this value, so 250
        /// orders take 3 pages.
        /// </summary>
        private const int page_size = 100;
        private int page_Max_do = 999999;//最后一页无数据--最大上限值
        private int page_Max = 999999;  //总页数--条件查询取到总页数，无查询或查询不到--最大化
        
        /// <summary>
        /// Every call in this class goes to this single router endpoint. The API operation is
        /// chosen by the method parameter, not by the path.
        /// </summary>
        private const string URL = "http://gw.api.360buy.com/routerjson?";
        /// <summary>
        /// Sent as the v parameter on every request.
        /// </summary>
        private const string V = "2.0";

       //下载步骤
       private const string step1 = "订单列表下载中";
       /// <summary>
       /// Progress step labels for downInfoHandler. step1 marks list downloads and step2 marks the
       /// single-order comparisons in GetSingleTrade.
       /// </summary>
       private const string step2 = "订单详情下载中";

       //下载的订单基本信息、明细信息
       private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
       /// <summary>
       /// Order rows for the current run. GetTrade recreates this table, BatchAnalysisData appends
       /// to it, and GetTradeInfo merges worker results into it under Lock.
       /// </summary>
       private DataTable MyTradeList;

       //时间戳
       public string Lock = "LOCK";
       /// <summary>
       /// Request timestamp in yyyy-MM-dd HH:mm:ss form. It is rewritten before each signature
       /// because the signed string and the sent string must be the same.
       /// </summary>
       private string time_temp;
       //同步用的平台参数--查询方式等
       private string SellerType;
       /// <summary>
       /// Fallback order_state filter, used when GetTrade receives an empty status. GetPageSplit
       /// overwrites it with its status argument and GetTradeClient sets it to empty, so later
       /// calls on the same instance see those values.
       /// </summary>
       private string Status = "WAIT_SELLER_STOCK_OUT";
       //线程用的订单列表、详情
       private DataTable MyTradeList_temp;
       /// <summary>
       /// Item rows, one per order line, filled alongside MyTradeList. GetBarCode later completes
       /// the 外部系统编号 column of these rows.
       /// </summary>
       private DataTable MyTradeInfo;

       //接口参数规则定义
       private string fileName2;
       /// <summary>
       /// Search window read by TradeInit from the row's parameters. GetTrade moves start_date
       /// earlier by the 订单延时时间 minutes before it queries.
       /// </summary>
       private string start_date;
       private string end_date;
       /// <summary>
       /// Column-to-field maps for orders, items, consignee and print data. They stay empty until
       /// Dic runs, and BatchAnalysisData and Check.ParseXml read them.
       /// </summary>
       private Dictionary<string, string> TradeDic = new Dictionary<string, string>();
       private Dictionary<string, string> ItemDic = new Dictionary<string, string>();
       private Dictionary<string, string> TradePrintDic = new Dictionary<string, string>();
       private Dictionary<string, string> TradeUserDic = new Dictionary<string, string>();
       private Dictionary<string, string> discontDic;

       /// <summary>
       /// Builds the base request parameters from the shop row and copies credentials and dates
       /// into fields. It must run before any signing, because the signatures read those fields. A
       /// key missing from the dictionary leaves its field null. Because it rewrites start_date and
       /// end_date from the row, a later call undoes the delay shift that GetTrade applied.
       /// </summary>
       public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
       {
           // Set receives the row, the operation name 订单下载 and the run batch, and the paths below
           // are then built from filepath and filepath_base.
           Set(dr, "订单下载", runbatch);
           // fileName2 and the two filename_ paths are log targets that are later handed to
           // JsonRestClient.RetryApi and GetSingleTrade.
           fileName2 = filepath + "订单明细";
           filename_detail = filepath_base + "订单明细";
           filename_list = filepath_base + "订单下载";
           Dictionary<string, string> req_parms = Init.InitTradeList(dr);
           req_parms.TryGetValue("access_token", out access_token);
           req_parms.TryGetValue("app_key", out app_key);
           req_parms.TryGetValue("app_secret", out app_secret);
           req_parms.TryGetValue("sellerType", out SellerType);
           req_parms.TryGetValue("start_date", out start_date);
           req_parms.TryGetValue("end_date", out end_date);
           // format is forced to json because every response is converted with
           // JsonConvert.DeserializeXmlNode.
           req_parms["format"] = "json";
           // sellerType and order_state are removed from the outgoing top-level parameters. The
           // order state travels inside 360buy_param_json instead.
           req_parms.Remove("sellerType");
           req_parms.Remove("order_state");
           // Writes the row's time window and the current Status to a tracking log on every call.
           Log.WriteLogs("京东2获取订单数据", "", "获取订单数据间隔时间：", "开始时间:" + dr["开始时间"].ToString() +
           ". 结束时间:" + dr["结束时间"].ToString() + "订单状态：" + Status, filename + "\\订单跟踪获取间隔时间和订单状态", false);
           return req_parms;   
       }

        /// <summary>
        /// 分页获取
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            // Only a credential check happens here. The split outputs stay 0, and the result is
            // either empty (failed check or exception) or the single entry 0→1.
            string id = "1";
            // Stores status in the shared Status field, which GetTrade falls back on when its own
            // status argument is empty.
            this.Status = status;

            time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            split_Time = 0;
            split_TimeB = 0;
            
            var PageSplitDic = new Dictionary<int, int>();
            errmsg = "";
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            try
            {
                // TradeInit also refreshes the credential fields, which CheckRight below reads.
                req_parms = TradeInit(dr, "");
                req_parms["timestamp"] = time_temp;
                req_parms["method"] = "360buy.order.search";
                req_parms["v"] = V;

                // A non-empty errmsg from CheckRight means the credentials were rejected. The raw
                // message is logged and then replaced by a user-facing one.
                Check.CheckRight(access_token, app_key, app_secret, filename, fileName2, URL, out errmsg);
                if (!string.IsNullOrEmpty(errmsg))
                {
                    Log.WriteLogs("同步订单", URL, "", errmsg, this.filename + "\\京东鉴权_error", false);
                    errmsg = "授权码填写错误 请核实您的API信息！";
                    split_Time = split_TimeB = 0;
                    return PageSplitDic;
                }

                //默认time 和timeB 不获取，只分页
                PageSplitDic.Add(0, 1);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. errmsg keeps whatever it held, so the caller can get
                // an empty dictionary with no error text.
                Log.WriteLogs("京东同步订单", "", "同步订单", "同步订单异常" + ex.Message, this.filename + "\\京东获取分页异常", false);
            }
            return PageSplitDic;
        }

        #region 字典更新【一定要检查字典中的值】
        /// <summary>
        /// Rebuilds all four field maps on every call; GetTrade and GetTradeClient call it before
        /// parsing. Each key array lines up by position with its value array, and the lengths must
        /// stay equal: 47 order entries, 14 item, 8 consignee and 6 print. For example, index 4
        /// pairs order_id with 订单编号 and index 40 pairs pin with 买家会员名.
        /// </summary>
        private void Dic()
        {
            // Some response fields feed more than one column, for example order_payment, pay_type
            // and seller_discount. One entry is an expression string naming order_total_price and
            // freight_price, and it is passed to MakeDic as it stands.
            string[] tradeKey = { "", "order_payment"
								, "payment_confirm_time"
								, "order_remark", "order_id"
                                , "order_state", "pay_type"
                                , "vender_remark", "order_start_time"
                                , "数值:order_total_price,+,freight_price"
                                , "seller_discount", "order_payment", "freight_price"
                                , "", "", ""
                                , "order_end_time", "delivery_type", ""
                                , "", "modified", ""
                                , "pay_type", "pay_type", "delivery_type"
                                , "", ""
                                , "", "", ""
                                , "", "", ""
                                , "province", "city", "county"
                                , "", "", ""
                                , "", "pin", ""
                                , "", "seller_discount", ""
                                , "order_seller_price", "seller_discount"};

            string[] tradeValue = { "买家邮件地址"
                                    , "买家实际支付金额"
                                    , "订单付款时间", "买家留言"
                                    , "订单编号", "订单状态"
                                    , "订单类型", "订单备注"
                                    , "订单创建时间", "总金额"
                                    , "优惠金额", "买家应付货款"
                                    , "买家应付邮费"
                                    , "物流单号", "物流公司"
                                    , "店铺名称", "完成时间"
                                    , "发货时间", "发票抬头"
                                    , "发票内容", "修改时间"
                                    , "货到付款费用", "货到付款状态"
                                    , "支付方式", "送货时间"
                                    , "配送中心名称", "分拣代码"
                                    , "配送站点名称", "是否送货前通知"
                                    , "宝贝种类", "宝贝标题"
                                    , "返点积分", "宝贝总数量"
                                    , "收货人省份", "收货人城市"
                                    , "收货人地区", "收货人详细地址"
                                    , "收货人姓名", "联系电话"
                                    , "联系手机"
                                    , "买家会员名", "交易备注"
                                    , "发票类型", "系统优惠金额"
                                    , "交易促销详细信息", "结算金额"
                                    , "优惠券金额" };

            // Item field names, aligned by position with itemValue. sku_id fills both itemID and
            // SKU编号, which GetBarCode and the coupon matching in BatchAnalysisData read.
            string[] Item = { "sku_id"
                                , "order_id"
                                , "sku_name", "item_total"
                                , "outer_sku_id", "ware_id"
                                , "", "jd_price"
                                , "sku_name", "jd_price"
                                , "sku_id", "", ""
                                , "outer_sku_id" };


            string[] itemValue = { "itemID"
                                    , "订单编号"
                                    , "标题", "购买数量"
                                    , "外部系统编号", "商品编号"
                                    , "退款状态", "单价"
                                    , "商品属性", "价格"
                                    , "SKU编号", "优惠金额"
                                    , "系统优惠金额"
                                    , "商家编码"
            };

            // full_address feeds both 收货人详细地址 and 收货地址.
            string[] UserKey = { "fullname"
							   , "full_address", "telephone"
							   , "mobile", "province"
							   , "city", "county"
							   , "full_address" };
            string[] UserValue = { "收货人姓名"
							  , "收货人详细地址", "联系电话"
							  , "联系手机", "收货人省份"
							  , "收货人城市", "收货人地区"
							  , "收货地址" };

            //打印节点
            string[] PrintKey = { "cky2_name"
								, "sorting_code", "partner"
								, "bf_deli_good_glag", "items_count"
								, "should_pay" };
            // Print-data fields returned by 360buy.order.print.data.get. items_count and
            // should_pay map to 宝贝总数量 and 买家应付货款, columns that the order map also lists.
            string[] PrintValue = { "配送中心名称"
								  , "分拣代码", "配送站点名称"
								  , "是否送货前通知", "宝贝总数量"
								  , "买家应付货款" };

            TradeDic = MakeDic(tradeValue, tradeKey);
            ItemDic = MakeDic(itemValue, Item);
            TradeUserDic = MakeDic(UserValue, UserKey);
            TradePrintDic = MakeDic(PrintValue, PrintKey);

            // Built alongside the other maps. BatchAnalysisData reads the coupon lines directly
            // from the XML rather than through a map.
            discontDic = new Dictionary<string, string>
                {
                    {"order_id", "订单编号"},
                    {"sku_id", "SKU编号"},
                    {"coupon_type", ""},
                    {"coupon_price", "优惠金额"},
                };
        }
        #endregion

        #region 订单获取【直接获取、批量获取】
        /// <summary>
        /// Main list download. It fetches page 1 of the whole window to learn the total, then
        /// either pages through that window or, when 订单总条数 is set and exceeded, splits the window
        /// and pages each part. Rows accumulate in MyTradeList and MyTradeInfo, GetBarCode fills
        /// missing codes, and both tables are returned. It returns null on rejected credentials or
        /// on any exception, with the reason in result.errmsg.
        /// </summary>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool Is_Guard)
        {
            result = new Trade_Result();
            try
            {
                string ErrMsg = null;
                string RequestUrl = null;
                string errmsg = "";
                result.runmsg = "";
                time_temp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                DataSet ds = new DataSet();
                // Fresh tables for each run. GetTradeData and BatchAnalysisData append into these
                // fields, so they must exist before any page is parsed.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
                List<string> TdateList = new List<string>();
                Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
                // An empty status falls back to the Status field. That field defaults to
                // WAIT_SELLER_STOCK_OUT but may have been changed by GetPageSplit or
                // GetTradeClient.
                if (string.IsNullOrEmpty(status))
                {
                    status = this.Status;
                }

                result.filepath = filepath;
                FileIO.CreateFilePath(filepath);
                // Dic must run before GetTradeData, because BatchAnalysisData reads TradeDic,
                // ItemDic and the other maps.
                Dic();
                result.filepath_base = filepath_base;

                req_parms["v"] = V;
                req_parms["timestamp"] = time_temp;
                req_parms["method"] = "360buy.order.search";
                // The dates travel inside 360buy_param_json, so they are removed from the
                // top-level parameters.
                req_parms.Remove("start_date");
                req_parms.Remove("end_date");

                // The form without '=' is the text EncryptUtil.Signature signs; the form with '='
                // is the request body. GetResponseData rebuilds and re-signs both for every page
                // it sends.
                string param_json = string.Format("360buy_param_json{{\"end_date\":\"{0}\",\"optional_fields\":\"{1}\",\"order_state\":\"{2}\",\"page\":\"{3}\",\"page_size\":\"{4}\",\"dateType\":\"{5}\",\"start_date\":\"{6}\"}}",
                   end_date, "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,pin,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", status, "1", page_size, "0", start_date);
               time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Signature takes the unsigned JSON, the method, the timestamp and the
                // credentials. The timestamp signed here is the one then written into req_parms.
                string sign = EncryptUtil.Signature(param_json, "360buy.order.search", time_temp, access_token, app_key, app_secret);
               req_parms["sign"] = sign;
               req_parms["timestamp"] = time_temp; ;
               req_parms["format"] = "json";
               // app_secret leaves the outgoing parameters here. From this point it is only passed
               // to the signing calls.
               req_parms.Remove("app_secret");

               string parms = string.Format("360buy_param_json={{\"end_date\":\"{0}\",\"optional_fields\":\"{1}\",\"order_state\":\"{2}\",\"page\":\"{3}\",\"page_size\":\"{4}\",\"dateType\":\"{5}\",\"start_date\":\"{6}\"}}",
                                   end_date, "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,pin,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", status, "1", page_size, "0", start_date);

               // The credential check runs after the parameters are prepared. On failure null is
               // returned, with CheckRight's message appended to result.errmsg.
               Check.CheckRight(access_token, app_key, app_secret, filename, fileName2, URL, out errmsg);
                if (!string.IsNullOrEmpty(errmsg))
                {
                    result.errmsg = "授权码填写错误,请检查API信息,错误信息：" + errmsg;
                    return null;
                }
                // Seeds nodeDic once per instance with the order-number mapping that
                // ExcuteFailRequest hands to AddList.
                if (nodeDic.Count == 0) nodeDic.Add("订单编号", "order_id");

                string hourtime = "0";
                string count = "0";
                StringBuilder sb = new StringBuilder();
                string sb1 = string.Empty;
                int pageIndex = 1;
                int total = 0;

                // Both settings are optional row columns. A missing or blank value becomes "0",
                // which means no delay and no split limit respectively.
                if (dr.Table.Columns.Contains("订单延时时间"))
                {
                    hourtime = string.IsNullOrEmpty(dr["订单延时时间"].ToString()) ? "0" : dr["订单延时时间"].ToString();
                }

                if (dr.Table.Columns.Contains("订单总条数"))
                {
                    count = string.IsNullOrEmpty(dr["订单总条数"].ToString()) ? "0" : dr["订单总条数"].ToString();
                }

               // Moves the window start back by 订单延时时间 minutes; for example, a start of 10:30:00
               // with 15 becomes 10:15:00. A non-integer setting or an unparseable date throws and
               // ends in the catch below. The shifted value stays in the field until TradeInit
               // runs again.
               start_date = Convert.ToDateTime(start_date).AddMinutes(-Convert.ToInt32(hourtime)).ToString("yyyy-MM-dd HH:mm:ss");
               // Page 1 of the whole window is fetched first so that its order_total can decide
               // the branch below.
               sb = new StringBuilder(GetResponseData(req_parms, "360buy.order.search", access_token, app_key, app_secret, start_date, end_date, "order_id", pageIndex, page_size, status, "0", out RequestUrl));
                // The JSON reply is converted to XML text so the total can be read with the XML
                // helpers.
                sb1 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(sb.ToString()).OuterXml;

                total = Gettotalcount(sb1, "order_total");

                //如果不存在订单总条数 则走普通流程
                if (count == "0")
                {
                  // With no limit configured, the whole window is paged in one pass, with the page
                  // count derived from total.
                  GetTradeData(req_parms, "360buy.order.search", start_date, end_date, "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,pin,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", status, total, "0", out RequestUrl);
                }
                else
                {
                    // Within the configured limit, the single window is small enough to page
                    // directly.
                    if (total <= Convert.ToInt32(count))
                    {
                      GetTradeData(req_parms, "360buy.order.search", start_date, end_date, "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,pin,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", status, total, "0", out RequestUrl);
                    }
                    else
                    {
                      // Beyond the limit, Init.CutDateQuantum cuts the window into "start,end"
                      // strings, and each one is queried separately.
                      TdateList = Init.CutDateQuantum(start_date, end_date, 3, 4);
                        //判断切割正常的日期里面，总条数有否大于系统设置的值，如果大于进行二次切割（时间）统一格式 YYYY/MM/DD HH24:MI:SS
                        for (int i = 0; i < TdateList.Count; i++)
                        {
                            // The loop indexes TdateList while the list grows, so halves appended
                            // below are visited later in the same loop. Each window restarts at
                            // page 1 and uses its own total.
                            pageIndex = 1;
                            string[] dateTemp = TdateList[i].Split(new char[] { ',' });
                            sb = new StringBuilder(GetResponseData(req_parms, "360buy.order.search", access_token, app_key, app_secret, dateTemp[0], dateTemp[1], "order_id", pageIndex, page_size, status, "0", out RequestUrl));
                            // A response shorter than 11 characters or without
                            // order_search_response is logged, and that window is skipped.
                            if (sb.Length > 10 && sb.ToString().Contains("order_search_response"))
                            {
                                sb1 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(sb.ToString()).OuterXml;

                                total = Gettotalcount(sb1, "order_total");
                                //加载缓存订单信息到DataTable
                                if (total <= Convert.ToInt32(count))
                                {
                                  GetTradeData(req_parms, "360buy.order.search", dateTemp[0], dateTemp[1], "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,pin,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", status, total, "0", out RequestUrl);
                                }
                                else
                                {
                                    // A window still over the limit is not downloaded; its halves
                                    // from Init.cuteHalfDate are queued instead. A half already
                                    // present in the list is not appended again, so the same
                                    // window is never queued twice.
                                    int n = 2;
                                    var dateList = Init.cuteHalfDate(dateTemp[0], dateTemp[1], n);
                                    foreach (string init in dateList)
                                    {
                                        if (!TdateList.Contains(init))
                                            TdateList.Add(init);
                                    }
                                }
                            }
                            else DortaRo.Common.Log.WriteLogs("京东同步订单", "", "京东同步订单", "异常信息：" + sb.ToString(), System.Windows.Forms.Application.StartupPath + "\\数据异常_京东.log", false);
                        }
                    }
               }  
               // Reports the sync mode (普通 when 同步方式 is blank), the status and the order count.
               // The page figures are passed as 1.
               result.runmsg = string.Format("同步方式:{0},状态：{5} 共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), MyTradeList.Rows.Count, 1, 1, 1,status);
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单。", MyTradeList.Rows.Count)), Operation, step1, RequestUrl, "");
                // GetBarCode runs after all pages so that it sees every item row. It calls
                // TradeInit again, which restores start_date from the row.
                GetBarCode(dr, MyTradeInfo, runbatch);
                ds.Tables.Add(MyTradeList);
                ds.Tables.Add(MyTradeInfo);
                return ds;
            }
            catch (Exception ex)
            {
                // On failure, the base path and both result paths are cleared, and UpdateRowSource
                // is given 正常 for the row's 同步方式 before null is returned.
                Log.WriteLogs("京东2同步订单", "", "京东2同步订单", "异常信息：" + ex.ToString(), Application.StartupPath + "\\rundebug_京东2.log", false);
                result.errmsg = ex.ToString();
                base.path = null;
                result.runmsg = "异常信息" + ex.Message;
                result.filepath_base = null;
                DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }

        }

        /// <summary>
        /// 获取页数 JD没法获取总数  只能靠计算
        /// </summary>
        /// <param name="pagesize">全部条数</param>
        /// <param name="page_size">每页显示条数</param>
        public int GetPageCount(int pagesize, int page_size)
        {
            // Ceiling division of the total by the page size: 250 with 100 gives 3, 200 gives 2,
            // and 0 gives 0, so GetTradeData sends no request. pagesize holds the total order
            // count. A page_size of 0 throws DivideByZeroException, which is logged, and 0 is
            // returned.
            int pageCount = 0;
            try
            {
                if (pagesize % page_size == 0)
                {
                    pageCount = pagesize / page_size;
                }
                else
                {
                    pageCount = pagesize / page_size + 1;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("京东2计算分页", "", "京东2计算分页", "计算分页失败 ：" + ex.ToString(), Application.StartupPath + "\\计算分页_京东2.log", false);
            }

            return pageCount;
        }

        /// <summary>
        /// 重新获取外部系统编号
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dtItem"></param>
        /// <param name="runbatch"></param>
        public void GetBarCode(DataRow dr, DataTable dtItem, string runbatch)
        {
            // Fills empty 外部系统编号 cells one item at a time with a 360buy.ware.sku.get call keyed on
            // the row's itemID. Each row has its own try, so a failed call, non-convertible JSON
            // or a reply without outer_id leaves that cell empty and the loop moves on. One
            // dictionary from TradeInit is reused and re-signed for every row.
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
            for (int i = 0; i < dtItem.Rows.Count; i++)
            {
                try
                {
                    if (string.IsNullOrEmpty(dtItem.Rows[i]["外部系统编号"].ToString()))
                    {
                        string time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        string method = "360buy.ware.sku.get";
                        string sku_id = dtItem.Rows[i]["itemID"].ToString();
                        // param_json, without '=', is what SignatureNO signs; param, with '=', is
                        // the request body. Both must carry the same sku_id.
                        string param_json = string.Format("360buy_param_json{{\"fields\":\"{0}\",\"sku_id\":\"{1}\"}}", "outer_id", sku_id);
                        string param = string.Format("360buy_param_json={{\"fields\":\"{0}\",\"sku_id\":\"{1}\"}}", "outer_id", sku_id);
                        string sgin = EncryptUtil.SignatureNO(param_json, method, time_temp, access_token, app_key, app_secret);
                        // The date and format keys are dropped and the credential keys rewritten
                        // for each row. Dictionary.Remove on an absent key just returns false, so
                        // repeating this on later rows does nothing extra.
                        req_parms.Remove("start_date");
                        req_parms.Remove("end_date");
                        req_parms.Remove("app_secret");
                        req_parms.Remove("format");
                        req_parms["v"] = V;
                        req_parms["app_key"] = app_key;
                        req_parms["access_token"] = access_token;
                        req_parms["timestamp"] = time_temp;
                        req_parms["method"] = method;
                        req_parms["sign"] = sgin;
                        string errmsg = null;
                        StringBuilder sbResult = new StringBuilder();
                        sbResult.Append(JsonRestClient.RetryApi(req_parms, URL, param, retryMax, filename, filename_list, null, out errmsg));
                        string sb1 = string.Empty;
                        // jsontoxml converts with DeserializeXmlNode, which throws when the JSON
                        // object has more than one top-level property.
                        sb1 = jsontoxml(sbResult.ToString());
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(sb1);
                        // Takes the first outer_id element anywhere in the reply. When there is
                        // none, Item(0) is null and the resulting NullReferenceException is caught
                        // below.
                        string outer_id = doc.GetElementsByTagName("outer_id").Item(0).InnerText;
                        dtItem.Rows[i]["外部系统编号"] = outer_id;
                        Log.WriteLogs("京东2获取外部系统编号", URL, "京东2获取外部系统编号", "返回接口数据：" + sbResult.ToString(), Application.StartupPath + "\\外部系统编号_京东2.log", false);
                        // The full reply is logged before the buffer is cleared.
                        sbResult.Remove(0, sbResult.Length);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("京东2同步订单", "", "京东2同步订单", "异常信息条码重新获取失败 ：" + ex.ToString(), Application.StartupPath + "\\rundebug_京东2.log", false);
                }
            }


        }


        /// <summary>
        /// 获取JSON转化成XML
        /// </summary>
        /// <param name="pageCount"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="fetchOrderId"></param>
        /// <param name="orderStatus"></param>
        /// <param name="req_parms"></param>
        public void GetTradeData(Dictionary<string, string> req_parms, string method, string startTime, string endTime, string optional_fields, string status, int pagesize, string dataType, out string RequestUrl)
        {
            // Pages through one time window. GetPageCount turns the total into a page count, and
            // each page is fetched by GetResponseData and, when it looks like an
            // order_search_response, parsed by BatchAnalysisData into MyTradeList and MyTradeInfo.
            // Other replies are logged and skipped, so one bad page does not stop later ones.
            // RequestUrl ends holding the last page's value, and parsing exceptions are not caught
            // here.
            int pageCount = 0;
            string result = string.Empty;
            string result2 = string.Empty;
            RequestUrl = string.Empty;

            pageCount = GetPageCount(pagesize, page_size);
            //分页查询数据
            for (int pageIndex = 1; pageIndex <= pageCount; pageIndex++)
            {
                result = GetResponseData(req_parms, method, access_token, app_key, app_secret, startTime, endTime, optional_fields, pageIndex, page_size, status, dataType, out RequestUrl);
                // The length and substring test screens out empty results and error bodies before
                // any XML conversion.
                if (result.Length > 10 && result.ToString().Contains("order_search_response"))
                {
                    result2 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(result.ToString()).OuterXml;
                    // The four node names select the order list, item list, consignee block and
                    // print block. The four maps are the ones Dic built.
                    BatchAnalysisData(MyTradeList, MyTradeInfo, result2, "order_info_list", "item_info_list", "consignee_info", "order_printdata", TradeDic, ItemDic, TradeUserDic, TradePrintDic);
                }
                else
                    DortaRo.Common.Log.WriteLogs("京东同步订单", "", "京东同步订单", "异常信息：" + result.ToString(), System.Windows.Forms.Application.StartupPath + "\\数据异常_京东.log", false);
            }
        }


        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="req_parms"></param>
        /// <param name="access_token"></param>
        /// <param name="app_key"></param>
        /// <param name="app_secret"></param>
        /// <param name="start_time"></param>
        /// <param name="end_time"></param>
        /// <param name="optional_fields"></param>
        /// <param name="page"></param>
        /// <param name="page_size"></param>
        /// <param name="status"></param>
        /// <param name="dataType"></param>
        /// <param name="RequestUrl"></param>
        /// <returns></returns>
        public string GetResponseData(Dictionary<string, string> req_parms, string method, string access_token, string app_key, string app_secret, string start_time, string end_time, string optional_fields, int page, int page_size, string status, string dataType, out string RequestUrl)
        {
            // Sends one signed search page and returns the raw JSON text. After an exception it
            // returns whatever was received, which may be empty. It writes sign and timestamp into
            // the caller's req_parms, so that shared dictionary holds the last request's values.
            // The reply is converted to XML only so its order_total can be logged with the request
            // start and end times.
            RequestUrl = string.Empty;

            StringBuilder result = new StringBuilder();
            try
            {
                string time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // The two strings carry the same fields in the same order, and they must be
                // changed together: the signature is computed over param_json while the body sent
                // is param.
                string param_json = string.Format("360buy_param_json{{\"end_date\":\"{0}\",\"optional_fields\":\"{1}\",\"order_state\":\"{2}\",\"page\":\"{3}\",\"page_size\":\"{4}\",\"dateType\":\"{5}\",\"start_date\":\"{6}\"}}",
                                     end_time, optional_fields, status, page, page_size, dataType, start_time);

                string param = string.Format("360buy_param_json={{\"end_date\":\"{0}\",\"optional_fields\":\"{1}\",\"order_state\":\"{2}\",\"page\":\"{3}\",\"page_size\":\"{4}\",\"dateType\":\"{5}\",\"start_date\":\"{6}\"}}",
                                    end_time, optional_fields, status, page, page_size, dataType, start_time);

                // The timestamp signed here is the one stored in req_parms two lines below. Taking
                // a new timestamp between the two would make them differ.
                string sgin = EncryptUtil.Signature(param_json, method, time_temp, access_token, app_key, app_secret);
                req_parms["sign"] = sgin;
                req_parms["timestamp"] = time_temp;
                result.Remove(0, result.Length);

                //记录请求京东 订单接口的开始时间
                string requestStartTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                result.Append(DortaRo.Json.JsonRestClient.RetryApi(req_parms, URL, param, retryMax, filename, filename_list, null, out RequestUrl));
                //记录请求取到订单接口返回数据的结束时间
                string responseEndTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // A conversion failure here lands in the catch after the text has already been
                // appended, so the caller still receives the raw reply.
                string result2 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(result.ToString()).OuterXml;
                //根据返回数据获取本次请求数据的总条数
                int totalOrderCount = Gettotalcount(result2, "order_total");

                string describe = "获取同步开始时间:" + start_time + "内到结束时间:" + end_time + ""
                            + "第" + page + "页" + "内" + totalOrderCount.ToString() + "条订单!"
                            + "请求京东订单接口开始时间:" + requestStartTime + "到接口数据返回结束时间:" + responseEndTime;
                DortaRo.Common.Log.WriteLogs("京东获取订单", RequestUrl, method,describe, filename + "\\京东获取订单同步订单监控记录", false);
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("京东2获取订单数据", RequestUrl, result.ToString(), "异常信息：" + ex.ToString(), Application.StartupPath + "\\获取订单数据_京东2.log", false);
            }
            return result.ToString();
        }

        /// <summary>
        /// Turns one page of converted XML into order and item rows. For each order node it fills
        /// an order row from firstDic, binds consignee and print data, adds the item rows, and then
        /// derives coupon, balance, payment, invoice and date columns. An empty string or the exact
        /// empty-order marker returns without adding rows.
        /// </summary>
        public void BatchAnalysisData(DataTable dtTrade, DataTable dtItem, string responeXml, string firstNode, string secondNode, string thirdNode, string fourNode, Dictionary<string, string> firstDic,
         Dictionary<string, string> secondDic, Dictionary<string, string> thirdDic, Dictionary<string, string> FourDic)
        {
            if (string.IsNullOrEmpty(responeXml)) return;
            // The marker matches only this exact empty element text.
            if (responeXml.Contains("<order><orderInfo></orderInfo></order>")) return;
            // GetNodeList selects the order nodes named by firstNode, which is order_info_list
            // when called from GetTradeData.
            XmlNodeList liststu = GetNodeList(responeXml, firstNode);//orderInfo节点 根节点
            foreach (XmlNode nodeChild in liststu)
            {
                string true_name = string.Empty;//买家会员详情
                string full_name = string.Empty;

                string order_id = string.Empty;//订单编号

                // Order-level coupon figures, reset for every order and set from
                // coupon_detail_list inside the item loop. An order with no item nodes keeps them
                // all at 0.
                float allowance = 0.0F;//平台红包
                float coupon_price = 0.0F;//平台代金券
                float JDprice = 0.0F;//平台承担优惠

                float boundJD1 = 0.0F; //【平台】京豆 发红包
                float boundJD2 = 0.0F; //【平台】送京豆
                float boundJD3 = 0.0F; //【平台】抽取京豆

                float BalanceUsedValue = 0.0F; //京东帐户余额

                int GiftPoint = 0;//返点积分

                DataRow drTrade = dtTrade.NewRow();

                if (null != nodeChild.SelectSingleNode("order_id"))
                {
                    order_id = nodeChild.SelectSingleNode("order_id").InnerText;//订单编号
                }

                // Check.SetMd5Value receives the whole order node's text for the 校验码 column.
                Check.SetMd5Value(drTrade, nodeChild.InnerText, "校验码"); //校验码
                
               

                XmlElement ele = (XmlElement)nodeChild;

                // GetElementsByTagName searches only the descendants of this order, so only this
                // order's items, coupons and consignee are seen.
                XmlNodeList listTradeitem = ele.GetElementsByTagName(secondNode);//item_info_list--订单明细节点

                XmlNodeList listCoupon = ele.GetElementsByTagName("coupon_detail_list");//优惠券明细（平台红包，代金券等)

                XmlNodeList listConsignee = ele.GetElementsByTagName(thirdNode);//consignee_info--收货人信息节点

                //dtTrade赋值
                foreach (KeyValuePair<string, string> node in firstDic)
                {
                    UpdateRowSource(nodeChild, drTrade, node, false);//将订单信息节点c上对应的值绑定到drTrade上
                }
                // The row is added before the consignee, print and discount values are applied, so
                // those later writes update a row that is already in dtTrade.
                dtTrade.Rows.Add(drTrade);

                AddInfo(drTrade, listConsignee, thirdDic);//买家会员详情


                // Makes one extra 360buy.order.print.data.get call per order; an empty order_id
                // still triggers the call.
                string WebString = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(GetPrintInfo(order_id)).OuterXml;//打印信息
                XmlNodeList listPrint = GetNodeList(WebString, fourNode);  //订单打印信息节点 print_data

                AddInfo(drTrade, listPrint, FourDic);//绑定订单打印信息信息到drTrade

                foreach (XmlNode nodeOrder in listTradeitem)//订单明细节点
                {
                    #region 订单明细
                    DataRow drTradeitem = dtItem.NewRow();
                    foreach (KeyValuePair<string, string> node in secondDic)
                    {
                        UpdateRowSource(nodeOrder, drTradeitem, node, false);
                    }
                    // 订单编号 is set to this order's id so the coupon loop below can select this
                    // order's items.
                    drTradeitem["订单编号"] = order_id;
                    dtItem.Rows.Add(drTradeitem);

                    //优惠券信息
                    foreach (DataRow dritem in dtItem.Rows)
                    {
                        // Visits every item row of this order added so far, so earlier items are
                        // recomputed each time another item of the same order is added. Each pass
                        // derives the values from 单价, 购买数量 and the coupons, so the stored result
                        // for a row does not change.
                        if (dritem["订单编号"].ToString() != order_id) continue;

                        //优惠券金额
                        float itmCoupon = 0.00f;
                        float itmPrice = 0.00f;
                        int num = 1;

                        string itmName = dritem["标题"].ToString();
                        string[] splitStr = itmName.Split(' ');
                        // When the title splits into more than two space-separated parts, the last
                        // two are joined without a space into 商品属性; for example, "Shirt Cotton Red
                        // XL" gives RedXL.
                        if (splitStr.Length > 2) dritem["商品属性"] = splitStr[splitStr.Length - 2].ToString() + splitStr[splitStr.Length - 1].ToString();

                        //商品数量
                        int.TryParse(dritem["购买数量"].ToString(), out num);

                        // TryParse sets its out value to 0 on failure. A bad quantity therefore
                        // skips the per-unit division, and a bad price forces 0.00 below.
                        float.TryParse(dritem["单价"].ToString(), out itmPrice);

                        //优惠券
                        foreach (XmlNode nodeCoupon in listCoupon)
                        {
                            // Coupon lines for this item's SKU whose coupon_type contains 20, 28,
                            // 29 or 30 are summed into itmCoupon. The tests are substring matches,
                            // and a line that matches several of them still adds its price once.
                            float itmCouponTemp = 0.00f;
                            if (dritem["SKU编号"].ToString() == nodeCoupon["sku_id"].InnerText)
                            {
                                if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("20"))
                                {
                                    float.TryParse(nodeCoupon["coupon_price"].InnerText, out itmCouponTemp);
                                }
                                if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("28"))
                                {
                                    float.TryParse(nodeCoupon["coupon_price"].InnerText, out itmCouponTemp);
                                }
                                if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("29"))
                                {
                                    float.TryParse(nodeCoupon["coupon_price"].InnerText, out itmCouponTemp);
                                }
                                if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("30"))
                                {
                                    float.TryParse(nodeCoupon["coupon_price"].InnerText, out itmCouponTemp);
                                }
                                itmCoupon += itmCouponTemp;
                            }
                            // Types 41, 52, 34, 39, 35 and 100 feed allowance, coupon_price,
                            // JDprice, boundJD1, boundJD2 and boundJD3. These are not filtered by
                            // SKU, so the last matching line overwrites any earlier value.
                            if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("41"))
                            {
                                float.TryParse(nodeCoupon["coupon_price"].InnerText, out allowance);
                            }
                            if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("52"))
                            {
                                float.TryParse(nodeCoupon["coupon_price"].InnerText, out coupon_price);
                            }

                            if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("34"))//平台承担优惠
                            {
                                float.TryParse(nodeCoupon["coupon_price"].InnerText, out JDprice);
                            }
                            if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("39"))//平台红包发
                            {
                                float.TryParse(nodeCoupon["coupon_price"].InnerText, out boundJD1);
                            }
                            if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("35"))//送京豆
                            {
                                float.TryParse(nodeCoupon["coupon_price"].InnerText, out boundJD2);
                            }
                            if (nodeCoupon["coupon_type"].InnerText.ToString().Contains("100"))//抽取京豆
                            {
                                float.TryParse(nodeCoupon["coupon_price"].InnerText, out boundJD3);
                            }
                        }
                        // 系统优惠金额 keeps the item's total coupon amount, taken before the per-unit
                        // split.
                        dritem["系统优惠金额"] = itmCoupon;

                        //重新计算系统优惠金额=优惠金额/商品数量
                        if (num > 0) itmCoupon = itmCoupon / num;

                        // The price becomes the unit price minus the per-unit coupon. For example,
                        // 单价 50, 购买数量 2 and matching coupons of 10 and 6 give 系统优惠金额 16, 8 per
                        // unit and 价格 42.00. A non-positive price, or a per-unit coupon at or
                        // above it, sets 价格 and 系统优惠金额 to 0.00.
                        if (itmPrice > 0.00 && itmCoupon < itmPrice)
                        {
                            dritem["价格"] = (itmPrice - itmCoupon).ToString("0.00");
                        }
                        else
                        {
                            dritem["价格"] = "0.00";
                            dritem["系统优惠金额"] = "0.00";
                        }
                    }
                    #endregion
                }

                // The DataRow indexer returns DBNull rather than null for an empty cell and throws
                // for a missing column, so this update runs whenever the column exists. 平台红包
                // receives the type-34 amount.
                if (drTrade["平台红包"] != null)
                {
                    //京东没有 单独的的发货红包 并入平台红包
                    UpdateRowSource(drTrade, JDprice.ToString(), "平台红包");
                }

                // boundJD1 (type 39) goes to 买家实际支付积分, and types 35 and 100 together go to 优惠金额.
                UpdateRowSource(drTrade, boundJD1.ToString(), "买家实际支付积分");

                UpdateRowSource(drTrade, (boundJD2 + boundJD3).ToString(), "优惠金额");

                if (drTrade["平台代金券"] != null)
                {
                    // 平台代金券 is allowance plus coupon_price; for example, 5 and 3 give 8.
                    UpdateRowSource(drTrade, (allowance + coupon_price).ToString(), "平台代金券");
                }

                //返点积分
                foreach (System.Xml.XmlNode node3 in listTradeitem)
                {

                    // int.Parse throws when an item lacks gift_point or holds a non-integer.
                    // Nothing in this method catches it, so GetTrade's handler ends the whole
                    // download.
                    GiftPoint += int.Parse(node3.SelectSingleNode("gift_point").InnerText);
                }

                UpdateRowSource(drTrade, GiftPoint.ToString(), "返点积分");

                #region 获取margin
                // balance_used is optional. When it is absent or unparseable, BalanceUsedValue
                // stays 0 and 币种 receives 0.00.
                if (ele["balance_used"] != null)
                {
                    float.TryParse(ele["balance_used"].InnerText, out BalanceUsedValue);
                }
                if (drTrade["币种"] != null)
                {
                    UpdateRowSource(drTrade, BalanceUsedValue.ToString("0.00"), "币种");
                }
                #endregion

                //设置订单优惠劵
                UpdateRowSource(drTrade, (allowance + coupon_price + BalanceUsedValue + JDprice + boundJD1).ToString("0.00"), "订单优惠劵");
                //更新实收金额
                double actualPayAmount = Convert.ToDouble(drTrade["买家实际支付金额"]) + Convert.ToDouble(drTrade["订单优惠劵"]);
                UpdateRowSource(drTrade, actualPayAmount.ToString("0.00"), "买家实际支付金额");

                // 平台承担优惠 leaves out the balance; with the figures above it is 5+3+4+1 = 13.00.
                if (drTrade["平台承担优惠"] != null)
                {
                    UpdateRowSource(drTrade, (allowance + coupon_price + JDprice + boundJD1).ToString("0.00"), "平台承担优惠");
                }

                foreach (System.Xml.XmlNode addres in listConsignee)//收货人信息
                {
                    if (addres.SelectSingleNode("fullname") != null)
                        true_name = addres.SelectSingleNode("fullname").InnerText;
                }

                //处理发票信息
                string invoice_info = String.Empty;
                // A missing invoice_info node leaves the text empty. That matches neither branch
                // below, so the invoice columns are left as they are.
                if (nodeChild["invoice_info"] != null)
                {
                    invoice_info = nodeChild["invoice_info"].InnerText;
                }

                //假如是不需要开具发票直接跳过
                if (invoice_info.Contains("不需要开具发票"))
                {
                }
                //考虑到有的订单启用了发票模版的情况下，不存在不需要开具发票的信息
                else if (invoice_info.Contains("发票类型:") && invoice_info.Contains("发票抬头:") && invoice_info.Contains("发票内容:"))
                {
                    // Parsing expects the three labels in this order, with ';' before 发票抬头 and
                    // 发票内容. For example, "发票类型:普通;发票抬头:个人;发票内容:明细" yields 普通, 个人 and 明细. If a
                    // label lacks its preceding ';', IndexOf returns -1 and Substring throws.
                    int startLengthFp = invoice_info.IndexOf("发票类型:") + "发票类型:".Length;
                    int endLengthFp = invoice_info.IndexOf(";发票抬头:");

                    int startLengthFt = invoice_info.IndexOf(";发票抬头:") + ";发票抬头:".Length;
                    int endLengthFt = invoice_info.IndexOf(";发票内容:");

                    int startLengthNr = invoice_info.IndexOf(";发票内容:") + ";发票内容:".Length;
                    int endLengthNr = invoice_info.Length;

                    string invoiceType = invoice_info.Substring(startLengthFp, endLengthFp - startLengthFp);
                    string invoiceTitle = invoice_info.Substring(endLengthFp + ";发票抬头:".Length, endLengthFt - endLengthFp - ";发票抬头:".Length);
                    string invoiceContent = invoice_info.Substring(endLengthFt + ";发票内容:".Length, endLengthNr - endLengthFt - ";发票内容:".Length);

                    UpdateRowSource(drTrade, invoiceTitle, "发票抬头");
                    UpdateRowSource(drTrade, invoiceContent, "发票内容");
                    UpdateRowSource(drTrade, invoiceType, "发票类型");
                }
                //设置一段默认的时间,如果快照为0000-00-00 00:00:00的时转成dateTime格式的空
                string endTime = drTrade["完成时间"].ToString();
                string deliveryTime = drTrade["发货时间"].ToString();
                DateTime cTime2;
                // 完成时间 and 发货时间 are cleared when they cannot be parsed or equal the text
                // 0001-01-01 00:00:00; any other parseable value stays.
                if (DateTime.TryParse(endTime, out cTime2))
                {
                    if (endTime == "0001-01-01 00:00:00")
                    {
                        UpdateRowSource(drTrade, null, "完成时间");
                    }
                }
                else
                {
                    UpdateRowSource(drTrade, null, "完成时间");
                }
                if (DateTime.TryParse(deliveryTime, out cTime2))
                {
                    if (deliveryTime == "0001-01-01 00:00:00")
                    {
                        UpdateRowSource(drTrade, null, "发货时间");
                    }
                }
                else
                {
                    UpdateRowSource(drTrade, null, "发货时间");
                }
            }
        }

        #endregion

        #region 订单批量补取【手动操作[获取报文和调单部分均无触发批量操作，只有客服补取时走此逻辑]】
        /// <summary>
        /// Replays logged requests. For 订单下载, each row's 请求 text is turned back into parameters,
        /// its 360buy_param_json is re-signed with a new timestamp and sent as 360buy.order.get,
        /// and the converted reply is added to dt2 through nodeDic. For 订单明细, the rows are handed
        /// to AddList keyed on 订单编号. Any other type value does nothing.
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2,string type)
        {
            if (type == "订单下载")
            {
                string errmsg = null;
                foreach (DataRow dr in dt.Rows)
                {
                    Dictionary<string, string> dic = GetDicFromStr(dr["请求"].ToString(), "UTF-8");//将请求转成字典对象
                    // The indexer throws KeyNotFoundException when a logged request has no
                    // 360buy_param_json, and nothing here catches it.
                    string param_json = dic["360buy_param_json"];
                    dic.Remove("360buy_param_json");

                    // The signed text is the key name joined directly to the JSON, the same
                    // unsigned form used elsewhere; the body below adds '='.
                    string str = "360buy_param_json" + param_json;
                    string method = "360buy.order.get";
                    time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    dic["timestamp"] = time_temp;

                    //签名
                    string sign = EncryptUtil.Signature(str, method, time_temp, V, access_token, app_key);
                    dic["sign"] = sign;
                    string response = null;

                    //拼接请求url带参数的url
                    string param = "360buy_param_json=" + param_json;
                    StringBuilder result1 = new StringBuilder("");
                    result1.Append(DortaRo.Json.JsonRestClient.RetryApi(dic, URL, param, retryMax, filename, filename_list, null, out response));
                    string result2 = string.Empty;
                    result2 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(result1.ToString()).OuterXml;
                    result1.Remove(0, result1.Length);
                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, errmsg, result2);
                    AddList(dt2, result2, "trade", nodeDic);
                }
            }
            else if (type == "订单明细")
            {
                // Rows are passed with the 请求 column and the 订单编号 key, and no request is sent in
                // this branch.
                AddList(dt, "请求", dt2, "订单编号");
            }
        }
        #endregion

        #region 客服补单【订单中心的下载操作中的，下单号下载功能手工补单功能】
        /// <summary>
        /// 京东订单客服品按批次号下载订单信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="status"></param>
        /// <param name="tid"></param>
        /// <param name="seller_nick"></param>
        /// <returns></returns>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            // Downloads one order by number for a manual re-fetch. It requires tid, sends
            // 360buy.order.get through GetSingleTrade with comparison on, and parses the reply
            // with its print data through Check.ParseXml. It then fills empty 外部系统编号 cells the way
            // GetBarCode does. It returns null when tid is empty, when no matching reply is
            // obtained, or on an exception during the fetch.
            if (string.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "此平台只支持订单编号查询，请填写订单编号！", Operation, step1, "", "");
                return null;
            }
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch);

            // Dic runs before parsing because ParseXml reads the maps it builds.
            Dic();
            DataTable MyTradeList_1 = DataSchemas.SetTradeDt();
            DataTable MyTradeInfo_1 = DataSchemas.SetTradeItemDt();

            string time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            try
            {
                DataRow drNew = MyTradeList_1.NewRow();

                // Clears the shared Status field, so this single-order query sends an empty
                // order_state. A later GetTrade called with an empty status also sends an empty
                // state.
                Status = "";

                string param_json = string.Format("360buy_param_json{{\"optional_fields\":\"{0}\",\"order_id\":\"{1}\",\"order_state\":\"{2}\"}}",
                              "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified,pin", tid, Status);

                string param = string.Format("360buy_param_json={{\"optional_fields\":\"{0}\",\"order_id\":\"{1}\",\"order_state\":\"{2}\"}}",
                             "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,order_start_time,order_end_time,consignee_info,item_info_list,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified,pin", tid, Status);
				
				req_parms.Remove("start_date");
				req_parms.Remove("end_date");
				req_parms.Remove("app_secret");
				req_parms["v"] = V;
                req_parms["app_key"] = app_key;
                req_parms["access_token"] = access_token;
                req_parms["timestamp"] = time_temp;
                req_parms["method"] = "360buy.order.get";
                req_parms["format"] = "json";

                string sign = EncryptUtil.Signature(param_json, "360buy.order.get", time_temp, access_token, app_key, app_secret);
                req_parms["sign"] = sign;

                // With IsCompare set to true, GetSingleTrade returns "" unless two fetches agree,
                // and the check below treats "" as not found.
                string result = GetSingleTrade("360buy.order.get", req_parms, tid, param, fileName2, filename_detail, true);
                string result2 = string.Empty;

                // A reply containing error_response, or an empty one, is logged to 运行错误 and null
                // is returned.
                if (result.Length > 0 && !result.Contains("error_response"))
                {
                    result2 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(result).OuterXml;
                    // Check.escapeChar is applied to the XML text before parsing.
                    result2 = Check.escapeChar(result2);
                }
                else//未查询到结果
                {
                    Log.WriteLogs("客服查单 单号：" + tid, "", "同步订单_客服查单", result.ToString(), filepath_base + "\\运行错误", false);
                    return null;
                }

                //下载打印信息
                string PrintInfo = null;
                // A print reply that cannot be converted throws here, and the catch returns null.
                PrintInfo = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(GetPrintInfo(tid)).OuterXml;

                Check.ParseXml(drNew, MyTradeInfo_1, result2, "orderInfo", "item_info_list", "consignee_info", TradeDic, ItemDic, TradeUserDic, tid, "订单编号", "order_printdata", PrintInfo, TradePrintDic, filename);

                // drNew is added only after ParseXml has filled it. An exception before this line
                // returns null with nothing added.
                MyTradeList_1.Rows.Add(drNew);

            }
            catch (Exception ex)
            {
                Log.WriteLogs("客服查单 单号：" + tid, "", "同步订单_客服查单", ex.ToString(), filepath_base + "\\运行错误", false);
                return null;
            }

            //发送消息
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");
            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("共下载订单商品信息{0}条", MyTradeInfo_1.Rows.Count), Operation, step1, "", "");

            //返回dataset
            DataSet ds = new DataSet();
            ds.Tables.Add(MyTradeList_1);
            ds.Tables.Add(MyTradeInfo_1);



            // A second TradeInit gives the code lookups their own parameter dictionary, separate
            // from the one used for the order request.
            Dictionary<string, string> req_Barcode2 = TradeInit(dr, runbatch);
            int k = 0;
            //获取外部系统编号
            while (k < ds.Tables["Tradeitem"].Rows.Count)
            {
                try
                {
                    // Same lookup as GetBarCode, except that a failure writes an empty string into
                    // the cell. ds.Tables["Tradeitem"] requires the table from SetTradeItemDt to
                    // carry that name; otherwise the lookup returns null and the loop condition
                    // throws outside any handler.
                    if (string.IsNullOrEmpty(ds.Tables["Tradeitem"].Rows[k]["外部系统编号"].ToString()))
                    {
                        string time_tempTx = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        string methodTx = "360buy.ware.sku.get";
                        string sku_idTx = ds.Tables["Tradeitem"].Rows[k]["itemID"].ToString();
                        string param_jsonTx = string.Format("360buy_param_json{{\"fields\":\"{0}\",\"sku_id\":\"{1}\"}}", "outer_id", sku_idTx);
                        string paramTx = string.Format("360buy_param_json={{\"fields\":\"{0}\",\"sku_id\":\"{1}\"}}", "outer_id", sku_idTx);
                        string signTx = EncryptUtil.SignatureNO(param_jsonTx, methodTx, time_tempTx, access_token, app_key, app_secret);
                        req_Barcode2.Remove("start_date");
                        req_Barcode2.Remove("end_date");
                        req_Barcode2.Remove("app_secret");
                        req_Barcode2.Remove("format");
                        req_Barcode2["v"] = V;
                        req_Barcode2["app_key"] = app_key;
                        req_Barcode2["access_token"] = access_token;
                        req_Barcode2["timestamp"] = time_tempTx;
                        req_Barcode2["method"] = methodTx;
                        req_Barcode2["sign"] = signTx;
                        string errmsgTx = null;
                        StringBuilder sbResultTx = new StringBuilder();
                        sbResultTx.Append(JsonRestClient.RetryApi(req_Barcode2, URL, paramTx, retryMax, filename, filename_list, null, out errmsgTx));
                        string responseTx = string.Empty;
                        responseTx = jsontoxml(sbResultTx.ToString());
                        XmlDocument docTx = new XmlDocument();
                        docTx.LoadXml(responseTx);
                        string outer_idTx = docTx.GetElementsByTagName("outer_id").Item(0).InnerText;
                        ds.Tables["Tradeitem"].Rows[k]["外部系统编号"] = outer_idTx;
                    }
                }
                catch (Exception ex)
                {
                    ds.Tables["Tradeitem"].Rows[k]["外部系统编号"] = "";
                    Log.WriteLogs("京东2同步订单", "", "京东2同步订单", "异常信息条码重新获取失败 ：" + ex.ToString(), Application.StartupPath + "\\rundebug_京东2.log", false);
                }
                k++;
            }

            return ds;
        }
        #endregion

        #region 补单相关【弃用】
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            // Passes straight through to Log.ReadLog, which also reports a count through DelCount.
            return Log.ReadLog(filename, out DelCount);
        }
        #endregion

        #region 订单详情相关
        #region 不用
        /// <summary>
        /// 订单明细下载[不用]
        /// </summary>
        /// <returns></returns>
        private void GetTradesInfo()
        {
            // Replays the 订单明细_use.txt log into MyTradeList_temp, starts ThreadNum background
            // workers on GetTradeInfo, each given its own index, and waits for all of them.
            // MyTradeList and MyTradeInfo must already exist, because each worker clones their
            // schemas.
            try
            {
                int DelCount = 0;
                DataTable dt_des = GetFailRequest(this.filepath_base + "订单明细_use.txt", out DelCount);
                ExcuteFailRequest(dt_des, MyTradeList_temp, "订单明细");

                // One ParameterizedThreadStart per thread, all bound to GetTradeInfo. The index
                // passed to Start becomes that worker's first row.
                ParameterizedThreadStart[] pts = new ParameterizedThreadStart[ThreadNum];
                Thread[] threads = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    pts[i] = new ParameterizedThreadStart(GetTradeInfo);
                    threads[i] = new Thread(pts[i]);
                    threads[i].IsBackground = true;
                    threads[i].Start(i);
                }

                for (int i = 0; i < ThreadNum; i++)
                {
                    if (threads[i].IsAlive)
                    {
                        threads[i].Join();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("京东同步订单", "", "同步订单", ex.ToString(), this.filepath_base + "\\运行错误", false);
            }
        }
        #endregion
        /// <summary>
        /// 批量获取订单详细数据
        /// </summary>
        /// <param name="o"></param>
        public void GetTradeInfo(object o)
        {
            // Worker body. The argument is a start index, and rows are taken in steps of
            // ThreadNum; for example, with 3 threads and 7 rows, thread 0 handles rows 0, 3 and 6
            // and thread 1 handles rows 1 and 4. Each order is fetched with 360buy.order.get,
            // joined with its print data and parsed into private tables. The result is then merged
            // into the shared tables under Lock, and the private tables are cleared.
            string DoneInfo = null;
            // Clone copies only the schema, so each worker parses into its own empty tables
            // without locking.
            DataTable StaticMyTradeList = MyTradeList.Clone();
            DataTable StaticMyTradeInfo = MyTradeInfo.Clone();

            int num = int.Parse(o.ToString());
            while (num < MyTradeList_temp.Rows.Count)
            {
                try
                {
                    // The query strings below read the shared Status field directly, so they use
                    // whatever value it holds when each row is built.
                    string status = this.Status;
                    string time_temp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    DataRow drNew = StaticMyTradeList.NewRow();

                    //下单号字段
                    string tid = MyTradeList_temp.Rows[num]["订单编号"].ToString();

                    string param_json = string.Format("360buy_param_json{{\"optional_fields\":\"{0}\",\"order_id\":\"{1}\",\"order_state\":\"{2}\"}}",
                                    "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,order_start_time,order_end_time,consignee_info,item_info_list,pin,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", tid, Status);

                    string param = string.Format("360buy_param_json={{\"optional_fields\":\"{0}\",\"order_id\":\"{1}\",\"order_state\":\"{2}\"}}",
                                   "vender_id,order_id,pay_type,order_total_price,freight_price,seller_discount,order_payment,delivery_type,order_state,order_state_remark,invoice_info,order_remark,order_start_time,order_end_time,consignee_info,item_info_list,pin,coupon_detail_list,order_seller_price,vender_remark,balance_used,payment_confirm_time,modified", tid, Status);
					
					// A new dictionary per order means threads do not share request parameters.
					// app_secret is used only for signing.
					Dictionary<string, string> req_parms = new Dictionary<string, string>();
                    req_parms["v"] = V;
                    req_parms["app_key"] = app_key;
                    req_parms["access_token"] = access_token;
                    req_parms["timestamp"] = time_temp;
                    req_parms["method"] = "360buy.order.get";
                    req_parms["format"] = "json";
                    string sign = EncryptUtil.Signature(param_json, "360buy.order.get", time_temp, access_token, app_key, app_secret);
                    req_parms["sign"] = sign;

                    // Comparison is off, so the first RetryApi result is used. An empty result
                    // leaves result2 empty for ParseXml.
                    string result = GetSingleTrade("360buy.order.get", req_parms, tid, param, fileName2, filename_detail, false);
                    string result2 = string.Empty;
                    if (result.Length > 0)
                    {
                        result2 = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(result).OuterXml;
                        result2 = Check.escapeChar(result2);
                    }

                    //下载打印信息
                    string PrintInfo = null;
                    // Print data is fetched even when the order reply was empty.
                    PrintInfo = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(GetPrintInfo(tid)).OuterXml;

                    //解析订单
                    Check.ParseXml(drNew, StaticMyTradeInfo, result2, "orderInfo", "item_info_list", "consignee_info", TradeDic, ItemDic, TradeUserDic, tid, "订单编号", "order_printdata", PrintInfo, TradePrintDic, filename);

                    StaticMyTradeList.Rows.Add(drNew);
                    // num advances in both try and catch, so a failed order is skipped rather than
                    // retried.
                    num += ThreadNum;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("订单详情下载", "", "订单详情下载", ex.ToString(), filepath_base + "\\运行错误_京东2", false);
                    // On failure the partial rows are cleared, so the merge in finally adds
                    // nothing for this order.
                    StaticMyTradeList.Clear();
                    StaticMyTradeInfo.Clear();
                    num += ThreadNum;
                }
                finally
                {
                    // Every worker locks the object held in Lock, so only one merge into
                    // MyTradeList and MyTradeInfo runs at a time. DataTable requires writes from
                    // several threads to be synchronised.
                    lock (Lock)
                    {
                        DataTableMergre(MyTradeList, StaticMyTradeList, MyTradeInfo, StaticMyTradeInfo, "订单编号");
                    }
                    StaticMyTradeList.Clear();
                    StaticMyTradeInfo.Clear();
                }
            }
        }

        #endregion

        #region 打印信息获取及解析
        /// <summary>
        /// 获取打印信息
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public string GetPrintInfo(string tid)
        {
            // Fetches print data for one order with 360buy.order.print.data.get and returns the
            // raw JSON. It builds its own parameter dictionary, so BatchAnalysisData and the
            // GetTradeInfo workers can call it without changing their own req_parms. It reads the
            // credential fields that TradeInit set.
            string method = "360buy.order.print.data.get";//用的方法不同
            string time_tempTz = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string param_json = string.Format("360buy_param_json{{\"order_id\":\"{0}\"}}",
                                   tid);
            string param = string.Format("360buy_param_json={{\"order_id\":\"{0}\"}}",
                         tid);
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms["v"] = V;
            req_parms["app_key"] = app_key;
            req_parms["access_token"] = access_token;
            req_parms["timestamp"] = time_tempTz;
            req_parms["method"] = method;
            req_parms["format"] = "json";

            string sgin = EncryptUtil.Signature(param_json, method, time_tempTz, access_token, app_key, app_secret);
            req_parms["sign"] = sgin;
            string RequestUrl = null;

            StringBuilder result = new StringBuilder();
            result.Append(DortaRo.Json.JsonRestClient.RetryApi(req_parms, URL, param, retryMax, filename, filename_list, null, out RequestUrl));
            return result.ToString();
        }
        #endregion

        #region 获取并check【单次获取明细-只有客服补单才走此逻辑】
        /// <summary>
        /// 获取并check
        /// </summary>
        /// <param name="req_parms"></param>
        /// <param name="tid"></param>
        /// <param name="orderMethod"></param>
        /// <param name="filename2"></param>
        /// <param name="filename_detail"></param>
        /// <param name="IsCompare"></param>
        /// <returns></returns>
        public string GetSingleTrade(string Itmethod, Dictionary<string, string> req_parms, string tid, string orderMethod, string fileName2, string filename_detail, bool IsCompare)
        {
            // parms refers to the same dictionary as req_parms; it is not a copy. Without
            // comparison, one RetryApi result is returned. With comparison, two fetches are
            // checked by stringCompare: on a match the first is returned and a message posted.
            // Otherwise the pair is fetched again, up to retryMax times, with each mismatch logged
            // to 重试数据. If no pair matches, the method returns "", and with retryMax 0 no
            // comparison happens at all.
            Dictionary<string, string> parms = req_parms;
            string ErrMsg = null;

            //不比较
            if (!IsCompare)
            {
                return JsonRestClient.RetryApi(parms, URL, orderMethod, retryMax, fileName2, filename_detail, "order_id", out ErrMsg);
            }

            StringBuilder sb1 = new StringBuilder("");
            StringBuilder sb2 = new StringBuilder("");
            sb1.Append(JsonRestClient.RetryApi(parms, URL, orderMethod, retryMax, fileName2, filename_detail, "order_id", out ErrMsg));
            sb2.Append(JsonRestClient.RetryApi(parms, URL, orderMethod, retryMax, fileName2, filename_detail, "order_id", out ErrMsg));

            for (int i = 0; i < retryMax; i++)
            {
                if (stringCompare(sb1.ToString(), sb2.ToString(), ""))
                {
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, ErrMsg, sb1.ToString());
                    return sb1.ToString();
                }
                sb1.Remove(0, sb1.Length);
                sb2.Remove(0, sb2.Length);
                sb1.Append(JsonRestClient.RetryApi(parms, URL, Itmethod, retryMax, fileName2, filename_detail, "order_id", out ErrMsg));
                sb2.Append(JsonRestClient.RetryApi(parms, URL, Itmethod, retryMax, fileName2, filename_detail, "order_id", out ErrMsg));
                Log.WriteLogs(tid, sb1.ToString(), "::", sb2.ToString(), filepath + "\\重试数据", false);
            }

            downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, ErrMsg, sb1.ToString());
            return "";
        }
        #endregion

        #region 订单列表相关
        public int Gettotalcount(XmlNodeList xmlNode, string nodeName)
        {
            // Returns the nodeName value from the last child that has it, or 0 for a null list or
            // no match. A non-integer value makes int.Parse throw.
            int nodecount = 0;
            if (xmlNode == null) return nodecount;
            foreach (XmlNode child in xmlNode)
            {
                if (child.SelectSingleNode(nodeName) != null)
                {
                    nodecount = int.Parse(child.SelectSingleNode(nodeName).InnerText);
                }
            }
            return nodecount;
        }

        /// <summary>
        /// 把json字符串转成Xml字符[用于数组混杂的情况](针对外部编码)
        /// </summary>
        /// <param name="sb">json字符串</param>
        /// <returns></returns>
        public string jsontoxml(string sb)
        {
            // Converts JSON text to an XML string with DeserializeXmlNode. That call needs exactly
            // one top-level property to use as the root element and throws otherwise.
            string json = sb.ToString();

            string rtnString = string.Empty;
            rtnString = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(json.ToString()).OuterXml;

            return rtnString;
        }

        #endregion


    }



}
