/*
 * Downloads distribution purchase orders page by page through TaobaoJsonRestClient.RetryApi and
 * flattens each XML response into two DataTables: one row per order in MyTradeList and one per
 * sub-order in MyTradeInfo, returned as copies in a DataSet. TradeInit runs first in every public
 * entry point. It narrows the time window, reads the credentials into fields and decides whether
 * the shop uses an RDS server instead of the ordinary paging. GetTrade then replays requests that
 * failed earlier, walks the list pages and hands every response to ParseTrade, whose row callbacks
 * build the address, checksum and discount columns. The tables, credentials and RDS fields are
 * instance state that each call overwrites or clears.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Zendazo.TaoBao.FenXiao
{
    /***************************************
     * 下载订单公共类，此类用于下载订单，
     * 将下载的订单数据保存到dataset中
     **************************************/
    public class Trade : DortaRo.ZendazoDataCheck, DortaRo.ITrade
    {
        /// <summary>
        /// Signing secret read in TradeInit. It is removed from the request dictionary there and
        /// reaches RetryApi as a separate argument.
        /// </summary>
        private string secrets;
        private string app_key;
        private string seller_nick;
        private string session;
        /// <summary>
        /// Passed to CheckRight. In RDS mode the request's url_jump entry is replaced by
        /// rds_addserver instead.
        /// </summary>
        private string url_jump;
        /// <summary>
        /// Order rows gathered across every page of one call. GetTrade clears it at the start and
        /// returns a copy, so a returned copy survives the next clear.
        /// </summary>
        private DataTable MyTradeList;
        /// <summary>
        /// Sub-order rows, filled from the sub_purchase_order nodes of the same responses as
        /// MyTradeList.
        /// </summary>
        private DataTable MyTradeInfo;
        private string fileName2;
        private string nick;
        /// <summary>
        /// Fixed page size sent as page_size. Page counts use ceiling division by it, so 45 orders
        /// gives (45 + 19) / 20 = 3 pages.
        /// </summary>
        private const int page_size = 20;
        /// <summary>
        /// Page used by the first request, which only reads total_results. Nothing in this class
        /// changes it from 1.
        /// </summary>
        private int page_now = 1;
        private int page_Max = 999999; //999999为确保当前订单总数没有错误
        /// <summary>
        /// Last page GetTrade will request. It comes from 结束页码, where 0 (blank or unparsable) means
        /// no limit, and the standard branch then lowers it to the real page count.
        /// </summary>
        private int page_Max_do = 999999;
        public string Lock = "LOCK";
        /// <summary>
        /// Step labels passed with progress messages so that list and detail downloads can be told
        /// apart.
        /// </summary>
        private const string step1 = "订单列表下载中";
        private const string step2 = "订单详情下载中";
        //供交易管家对订单进行特殊处理,如签名校验错误出现的聚石塔
        private static readonly Dictionary<string, string> _tradGuard = new Dictionary<string, string>{
            { "id", "订单编号" },
            { "distributor_username", "买家会员名" },
        };
        /// <summary>
        /// Maps purchase_order XML fields to MyTradeList column names. Values beginning with # use
        /// a format that DataHelper.ParseXml reads.
        /// </summary>
        private static readonly Dictionary<string, string> _tradMapping = new Dictionary<string, string>
        {                  
            {"adjust_fee", "优惠金额"},                  
            {"alipay_no", "支付宝交易号"},                  
            {"buyer_alipay_no","买家支付宝账号"},
            {"buyer_obtain_point_fee","返点积分"},
            {"commission_fee","支付佣金"},                 
            {"consign_time","发货时间"},
            {"created", "订单创建时间"},
            {"distributor_from", "订单来源"},
            {"distributor_payment", "#买家实际支付金额#总金额"},
            {"distributor_username", "买家会员名"},
            {"end_time", "完成时间"},
            {"id", "订单编号"},
            {"invoice_name", "发票抬头"},
            {"logistics_company_name", "物流公司"},
            {"logistics_id", "物流单号"},
            {"memo", "买家留言"},
            {"modified", "修改时间"},
            {"num","宝贝总数量"},
            {"pay_time", "订单付款时间"},
            {"pay_type", "支付方式"},
            {"point_fee", "买家支付积分"},
            {"post_fee","买家应付邮费"},
            {"real_point_fee","买家实际支付积分"},
            {"shipping","运送方式"},
            {"status", "订单状态" },
            {"supplier_memo", "订单备注"}, 
            {"title", "店铺名称"},
            {"buyer_payment","买家应付货款"},                  
            {"fenxiao_id","分销流水号"},
            {"tc_order_id","采购单编号"},                             
        };                                                   
        /// <summary>
        /// Receiver fields. ParseTrade gives this mapping no table of its own, and MyCombineAddress
        /// later reads the 收货人 columns it names from the order row.
        /// </summary>
        private static readonly Dictionary<string, string> _receiverMapping = new Dictionary<string, string>
        {                  
           {"name","收货人姓名"},
           {"phone","联系电话"},
           {"mobile_phone", "联系手机"},
           {"state", "收货人省份"},
           {"city","收货人城市"},
           {"district","收货人地区"},                                          
           {"address","收货人详细地址"},                  
           {"zip","收货人邮编"},                                         
        };

        /// <summary>
        /// Maps sub_purchase_order fields to MyTradeInfo columns. item_id lands in itemID, which
        /// GetSysPrice then extends with the SKU id.
        /// </summary>
        private static readonly Dictionary<string, string> _itemMapping = new Dictionary<string,string>                   
        {
                  {"item_id", "itemID"},                  
                  {"sku_id", "SKU编号"},
                  {"status","#订单状态#退款状态处理#退款状态"},                   
                  {"id","子订单编号"},                  
                  {"num","购买数量"},                  
                  {"title","标题"},
                  {"total_fee","商品支付"},
                  {"distributor_payment","买家实付金额"},
                  {"price","#单价#价格"},  
                  {"sku_outer_id","#商家编码#外部系统编号"},                  
                  {"item_outer_id", "主编码"},
                  {"sku_properties", "商品属性"}
        };

        /// <summary>
        /// Prepares every request: it narrows the window, loads credentials and log names, and
        /// decides RDS mode. It returns the parameters from Init.InitTradeList without secrets, and
        /// the caller adds status, page and id entries to that dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // TimeSpan.Days counts whole days, so only a window of eight or more full days is cut.
            // A 10-day window becomes the 7 days ending at 结束时间, and the row itself is updated.
            if ((Convert.ToDateTime(dr["结束时间"])-Convert.ToDateTime(dr["开始时间"])).Days > 7)
            {
                dr["开始时间"] = Convert.ToDateTime(dr["结束时间"]).AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss");

            }
            
            base.Set(dr, "订单下载", runbatch);
            // Detail requests log under 订单明细 and list requests under 订单下载. The _use.txt files read
            // back later share the same filepath_base prefix.
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            Dictionary<string, string> req_parms = Init.InitTradeList(dr);

            // TryGetValue leaves a field null when its key is missing. GetTrade turns an empty
            // secrets or app_key into the 授权码填写错误 error.
            req_parms.TryGetValue("secrets", out secrets);
            req_parms.TryGetValue("app_key", out app_key);
            req_parms.TryGetValue("seller_nick", out seller_nick);
            req_parms.TryGetValue("session", out session);
            req_parms.TryGetValue("url_jump", out url_jump);
            
            // The centaur values are kept so GetReq_parms can write them back into the dictionary
            // before each request.
            req_parms.TryGetValue("centaur_account", out centaur_account);
            req_parms.TryGetValue("centaur_pwd", out centaur_pwd);
            req_parms.TryGetValue("centaur_server", out centaur_server);

            // secrets leaves the dictionary here so it is not sent as a request parameter. It
            // still reaches RetryApi through the secrets field.
            req_parms.Remove("secrets");
            // RDS mode needs all three columns present and non-empty, plus 是否启用 and 是否激活 both
            // equal to "1". nick, rds_addserver and rdsid are stored even when the test fails, and
            // nothing in this class sets isrdsproject back to false.
            if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid") && dr.Table.Columns.Contains("RDS服务器"))
            {
                nick = dr["旺旺ID"].ToString().Trim();
                rds_addserver = dr["RDS服务器"].ToString().Trim();
                rdsid = dr["rdsid"].ToString().Trim();
                if (!string.IsNullOrEmpty(nick) && !string.IsNullOrEmpty(rds_addserver) && !string.IsNullOrEmpty(rdsid))
                {
                    string status = dr["是否启用"].ToString().Trim();
                    string checkStatus = dr["是否激活"].ToString().Trim();
                    if (status == "1" && !string.IsNullOrEmpty(rds_addserver) && checkStatus == "1" && !string.IsNullOrEmpty(rdsid))
                    {
                        isrdsproject = true;
                    }
                }
            }
            return req_parms;
        }

        /// <summary>
        /// Counts the orders in the row's window and returns PageSplit's result for that count.
        /// errmsg carries any authorization error, but the error does not stop the count request.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            errmsg = string.Empty;
            split_TimeB = split_Time = 0;
            int totalCount = 0;
            string resurl;
            // Runs with an empty run batch because this call only sizes the work; nothing is
            // downloaded.
            Dictionary<string, string> req_parms = TradeInit(dr, "");
            if (!isrdsproject)
            {
                string method;
                req_parms.TryGetValue("method", out method);
                // For tables other than Table_AX, the check depends on GetIsRunCheck with "0": a
                // shop with no record, or with 启用建权 = True, needs it. CheckRight runs only when a
                // record exists, and the "1" call is made whenever errmsg is still empty,
                // including the no-record case.
                if (dr.Table.TableName != "Table_AX")
                {
                    //平台建权处理==========================
                    object[] drArray = dr.ItemArray;
                    string flag = "";
                    //平台建权处理========================
                    DataTable checkdt = DortaRo.Common.ExcuteSql.GetIsRunCheck(drArray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                    if (checkdt.Rows.Count == 0 || checkdt.Rows[0]["启用建权"].ToString() == "True")
                    {
                        flag = "True";
                    }

                    if (flag == "True" && !isrdsproject)
                    {
                        //平台建权处理
                        if (checkdt.Rows.Count != 0)
                        {
                            Check.CheckRight(dr, app_key, secrets, session, "", url_jump, out errmsg);
                        }
                        if (errmsg == "")
                        {
                            DortaRo.Common.ExcuteSql.GetIsRunCheck(drArray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                        }
                    }
                    //平台建权处理==========================    
                }
                else
                {
                    // Table_AX rows are always authorization-checked.
                    Check.CheckRight(dr, app_key, secrets, session, "", url_jump, out errmsg);
                }
                req_parms.Remove("secrets");
                // Dictionary.Add throws ArgumentException if status is already a key.
                if (!string.IsNullOrEmpty(status)) req_parms.Add("status", status);
                req_parms["page_no"] = page_now.ToString();
                req_parms["page_size"] = page_size.ToString();
                // This count request passes retryMax * 10, where the page requests in GetTrade
                // pass retryMax.
                string result = TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax * 10, secrets, filename, filename_list, null, out resurl);
                // A response of 10 characters or fewer is treated as a failure and leaves
                // totalCount at 0.
                if (result.Length > 10)
                {
                    totalCount = Gettotalcount(result, "total_results");
                    // Stored in the page_Max field, which GetTrade's RDS branch later reports in
                    // runmsg.
                    page_Max = (totalCount + page_size - 1) / page_size;
                }
            }
            else
            {
                // In RDS mode no count request is made, and 200000 is passed to PageSplit as the
                // count.
                totalCount = 200000;
            }
            return PageSplit(totalCount, page_size, dr["同步方式"].ToString(), out split_Time, out split_TimeB);
        }

        /// <summary>
        /// 批量订单下载
        /// </summary>
        public DataSet GetTrade(DataRow dr, out DortaRo.Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            // Returns null with result.errmsg set on any failure. On success the DataSet holds
            // copies of MyTradeList and MyTradeInfo, and result.runmsg summarizes the pages.
            result = new DortaRo.Trade_Result();
            int totalCount = 0;
            int DelCount;
            string resurl;
            // 数据表的清除工作必须放到此位置，不可提取到ParseTrade方法中去，因为可能一次gettradelist会分成多次的详情查询。
            if (MyTradeList == null)
            {
                // Schemas come from DataSchemas on first use. Later calls only clear rows, so the
                // column layout is kept.
                MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();
            }
            else
            {
                MyTradeList.Clear();
                MyTradeInfo.Clear();
            }
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
            if (!isrdsproject)
            {
                try
                {
                    // secrets is checked from the field because TradeInit already removed it from
                    // req_parms.
                    if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                    {
                        result.errmsg = "授权码填写错误";
                        return null;
                    }
                    result.runmsg = null;
                    result.filepath = filepath;
                    result.filepath_base = filepath_base;//解决执行过精准后在执行简单同步会保存上次订单错误问题，被舍弃掉了，出现session过期问题
                    DortaRo.Common.FileIO.CreateFilePath(filepath);
                    // This is the same authorization gate as in GetPageSplit, except that a
                    // non-empty errmsg here ends the download with null.
                    if (dr.Table.TableName != "Table_AX")
                    {
                        //平台建权处理==========================
                        object[] drArray = dr.ItemArray;
                        string flag = "";
                        //平台建权处理========================
                        DataTable checkdt = DortaRo.Common.ExcuteSql.GetIsRunCheck(drArray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                        if (checkdt.Rows.Count == 0 || checkdt.Rows[0]["启用建权"].ToString() == "True")
                        {
                            flag = "True";
                        }

                        if (flag == "True" && !isrdsproject)
                        {
                            //平台建权处理
                            if (checkdt.Rows.Count != 0)
                            {
                                Check.CheckRight(dr, app_key, secrets, session, "", url_jump, out result.errmsg);
                            }
                            if (result.errmsg == "")
                            {
                                DortaRo.Common.ExcuteSql.GetIsRunCheck(drArray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                            }
                        }
                        //平台建权处理========================
                    }
                    else
                    {
                        Check.CheckRight(dr, app_key, secrets, session, "", url_jump, out result.errmsg);
                    }
                    if (!string.IsNullOrEmpty(result.errmsg))
                    {
                        return null;
                    }
                    // Orders whose detail download failed earlier are fetched again first, into
                    // the freshly cleared tables, so they appear in this call's result.
                    ReloadDeletedTrades(req_parms);

                    #region list页面抢救


                    req_parms["page_size"] = page_size.ToString();
                    // List pages that failed in an earlier run are replayed before the normal
                    // paging starts.
                    DataTable dt_Req = GetFailRequest(filepath_base + "订单下载_use.txt", out DelCount);
                    ExcuteFailRequest(dt_Req, MyTradeList, "订单下载");

                    #endregion
                    if (!string.IsNullOrEmpty(status)) req_parms.Add("status", status);
                    int start_page = 1;

                    // A blank or unparsable 开始页码 leaves start_page at 0. The loop's > 0 test still
                    // stops it at page 1.
                    int.TryParse(getRowColValue(dr, "开始页码"), out start_page);

                    int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                    if (page_Max_do == 0)
                        page_Max_do = 999999;
                    string method;
                    string result_xml;
                    req_parms["page_no"] = page_now.ToString();
                    req_parms.TryGetValue("method", out method);
                    // This first request reads page 1 only to learn total_results; its rows are
                    // not parsed here.
                    result_xml = TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out resurl);
                    int pageMax = 0;
                    if (result_xml.Length > 10)
                    {
                        totalCount = Gettotalcount(result_xml, "total_results");
                        pageMax = (totalCount + page_size - 1) / page_size;
                    }
                    // The upper page is the smaller of 结束页码 and the real count. For example, 结束页码
                    // 5 with 45 orders and start page 1 requests pages 3, 2 and 1.
                    if (pageMax < page_Max_do) page_Max_do = pageMax;
                    int do_page_now = page_Max_do;
                    // With no orders, a single status message is posted and no page is fetched.
                    if (totalCount == 0)
                    {
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}",
                             (string.IsNullOrEmpty(status) ? "默认状态" : status),
                             string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                             totalCount, start_page, page_Max_do, pageMax, do_page_now)),
                                              Operation, step1, resurl, result_xml);

                    }
                    else
                    {
                        // Pages are walked from the last one down to start_page inclusive.
                        while (do_page_now > start_page - 1 && do_page_now > 0)
                        {
                            // Centaur credentials are rewritten into the dictionary before every
                            // page request.
                            GetReq_parms(req_parms);
                            req_parms["page_no"] = do_page_now.ToString();
                            result_xml = TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out resurl);
                            // A page whose response is 10 characters or shorter is skipped without
                            // a retry and without a message.
                            if (result_xml.Length > 10)
                            {
                                ParseTrade(result_xml, is_Guard);
                                downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}",
                                 (string.IsNullOrEmpty(status) ? "默认状态" : status),
                                 string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                                 totalCount, start_page, page_Max_do, pageMax, do_page_now)),
                                                    Operation, step1, resurl, result_xml);
                                downInfoHandler.Progress(downLoaderInfo,
                                      start_page, do_page_now,
                                      string.Format("单据状态:{0}{1}",
                                 (string.IsNullOrEmpty(status) ? "默认状态" : status),
                                 string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                                 totalCount, start_page, page_Max_do, pageMax, do_page_now)),
                                                        Operation, step1, resurl, result_xml);

                            }

                            do_page_now--;
                        }
                    }


                    // The reported start page is start_page + 1 when any order exists, so 开始页码 1
                    // shows as 2. The count is the total_results value, not the number of parsed
                    // rows.
                    result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条",
                                 string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(),
                                 totalCount, start_page + (totalCount > 0 ? 1 : 0), page_Max_do, pageMax, page_size);
                    // Copies are returned because the member tables are cleared by the next call.
                    return new DataSet() { Tables = { MyTradeList.Copy(), MyTradeInfo.Copy() } };
                }
                catch (Exception ex)
                {
                    // A fresh Trade_Result drops any partial runmsg. 同步方式 is set back to 正常
                    // through UpdateRowSource, and the exception text is written to gettrade.log
                    // in the executable's folder.
                    result = new DortaRo.Trade_Result();
                    result.errmsg = ex.ToString();
                    UpdateRowSource(dr, "正常", "同步方式");
                    DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\gettrade.log", false);
                    return null;
                }
            }
            else
            {
                try
                {
                    // The RDS branch skips the authorization check. It reads pages upward without
                    // a total count and stops on an empty page.
                    if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                    {
                        result.errmsg = "授权码填写错误";
                        return null;
                    }
                    result.runmsg = null;
                    result.filepath = filepath;
                    result.filepath_base = filepath_base;//解决执行过精准后在执行简单同步会保存上次订单错误问题，被舍弃掉了，出现session过期问题
                    DortaRo.Common.FileIO.CreateFilePath(filepath);
                    ReloadDeletedTrades(req_parms);
                    string start_created = "";
                    string end_created = "";
                    req_parms.TryGetValue("start_created", out start_created);
                    req_parms.TryGetValue("end_created", out end_created);
                    // RDS requests filter by modification time. The created bounds become
                    // start_modified and end_modified unless start_modified is already present,
                    // and they are removed either way.
                    req_parms.Remove("start_created");
                    req_parms.Remove("end_created");
                    if (!req_parms.ContainsKey("start_modified"))
                    {
                        req_parms.Add("start_modified", start_created);
                        req_parms.Add("end_modified", end_created);
                    }

                    #region list页面抢救


                    req_parms["page_size"] = page_size.ToString();
                    // RDS runs keep their failed list requests in a separate file, 订单下载R_use.txt.
                    DataTable dt_Req = GetFailRequest(filepath_base + "订单下载R_use.txt", out DelCount);
                    ExcuteFailRequest(dt_Req, MyTradeList, "订单下载");

                    #endregion
                    if (!string.IsNullOrEmpty(status)) req_parms.Add("status", status);
                    int start_page = 1;

                    int.TryParse(getRowColValue(dr, "开始页码"), out start_page);

                    int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                    // start_page1 keeps the page as entered, for runmsg, before a 0 is raised to
                    // 1.
                    int start_page1 = start_page;
                    if (page_Max_do == 0)
                        page_Max_do = 999999;
                    if (start_page == 0)
                        start_page = 1;
                    string method;
                    string result_xml;
                    req_parms["page_no"] = page_now.ToString();
                    req_parms.TryGetValue("method", out method);

                    // do_page_now stays at the end page while the loop advances start_page. The
                    // loop therefore runs upward until page_Max_do, an empty page, the timeout
                    // limit or the error limit ends it.
                    int do_page_now = page_Max_do;
                    int timeoutCount = 0;
                    int errorCount = 0;
                    bool flag = true;
                    while (do_page_now > start_page - 1 && do_page_now > 0 && flag)
                    {
                        GetReq_parms(req_parms);
                        req_parms["page_no"] = start_page.ToString();
                        // Each request carries the RDS server, nick and rdsid, and sets the method
                        // entry in the dictionary to taobao_fenxiao_Extend_get. The method
                        // argument passed to RetryApi still comes from TradeInit.
                        req_parms["url_jump"] = rds_addserver;
                        req_parms["nick"] = nick;
                        req_parms["rdsid"] = rdsid;
                        req_parms["method"] = "taobao_fenxiao_Extend_get";
                        result_xml = TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out resurl);
                        // A page reporting zero results sets IsStopRds and ends the loop after
                        // this pass. That page still contains <total_results>, so it is parsed
                        // below.
                        if (result_xml.ToString().Contains("<total_results>0</total_results>"))
                        {
                            result.IsStopRds = "停止同步订单";
                            flag = false;
                            result.errmsg = "";
                        }
                        // A parsed page resets both counters, so the limits count only consecutive
                        // bad pages.
                        if (result_xml.ToString().Contains("<total_results>") && !result_xml.ToString().Contains("请求聚石塔服务器操作超时"))
                        {
                            timeoutCount = 0;
                            errorCount = 0;
                            ParseTrade(result_xml, is_Guard);
                        }
                        else
                        {
                            errorCount++;
                        }
                        // A timeout also counts as an error through the else branch above. It
                        // clears result.filepath_base and resets 同步方式 to 正常.
                        if (result_xml.ToString().Contains("请求聚石塔服务器操作超时"))
                        {
                            result.filepath_base = null;
                            UpdateRowSource(dr, "正常", "同步方式");
                            timeoutCount++;
                        }
                        start_page++;
                        // The limits trip on the fourth consecutive bad page. Four timeouts in a
                        // row bring both counters to 4 at once, and the timeout message wins
                        // because it is checked first.
                        if (timeoutCount > 3)
                        {
                            result.runmsg = string.Format("同步方式:{0},单据状态{2},{1}",
                                            (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), "请求聚石塔服务器操作超时", (string.IsNullOrEmpty(status) ? "默认状态" : status));
                            result.errmsg = result_xml.ToString();
                            return null;
                        }
                        if (errorCount > 3)
                        {
                            result.runmsg = string.Format("同步方式:{0},单据状态{2},{1}",
                                            (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), "聚石塔请求异常", (string.IsNullOrEmpty(status) ? "默认状态" : status));
                            result.errmsg = "订单页码计算错误$@$聚石塔同步订单异常,请联系星河软件技术人员！@$@";
                            result.filepath_base = null;
                            return null;
                        }
                    }
                    // In RDS mode the count is the number of parsed order rows, since no total is
                    // requested.
                    totalCount = MyTradeList.Rows.Count;

                    // The end page shown is start_page - 1, the last page requested. The page
                    // total shown is the page_Max field, which stays 999999 unless GetPageSplit
                    // set it on this instance.
                    result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条",
                        string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(),
                                 totalCount, start_page1 > 0 ? start_page1 : 1, start_page - 1, page_Max, page_size);
                    return new DataSet() { Tables = { MyTradeList.Copy(), MyTradeInfo.Copy() } };
                }
                catch (Exception ex)
                {
                    result = new DortaRo.Trade_Result();
                    result.errmsg = ex.ToString();
                    UpdateRowSource(dr, "正常", "同步方式");
                    DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\gettrade.log", false);
                    return null;
                }
            }
        }

        /// <summary>
        /// Downloads one purchase order by its id. An empty tid is refused with a progress message
        /// and null, whatever seller_nick holds.
        /// </summary>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            if ((string.IsNullOrEmpty(tid) && !string.IsNullOrEmpty(seller_nick)) || string.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(downLoaderInfo, 1L, 1L, "此平台只支持订单编号查询，请填写订单编号！", Operation, step1, "", "");

                return null;
            }

            int totalCount = 0;
            string method;
            string resurl;

            string result = "";

            DataSet dsreturn = new DataSet();
            // Unlike GetTrade, this creates fresh tables instead of clearing the shared ones.
            MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
            MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
            // The date-window and time_type parameters are removed so that the request selects by
            // purchase_order_id alone.
            req_parms.Add("purchase_order_id", tid);
            req_parms.TryGetValue("method", out method);
            req_parms.Remove("start_created");
            req_parms.Remove("end_created");
            req_parms.Remove("end_created");
            req_parms.Remove("time_type");


            downInfoHandler.Progress(downLoaderInfo, 1L, 1L, "开始下载订单" + tid, Operation, step1, "", "");
            result = TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out resurl);

            if (result.Length > 10)
            {
                totalCount = Gettotalcount(result.ToString(), "total_results");
                // A zero total hands the lookup to Trade_Dealers.GetTradeClient and returns its
                // DataSet unchanged. The failure message below is reached only for a negative
                // count.
                if (totalCount > 0)
                {
                    ParseTrade(result, false);
                    downInfoHandler.Progress(downLoaderInfo, 1L, 1L, "成功下载订单" + tid, Operation, step1, "", "");
                }
                else
                {
                    if (totalCount==0)
                    {
                        Trade_Dealers tb = new Trade_Dealers();
                        dsreturn = tb.GetTradeClient(dr, runbatch, status, tid, seller_nick);
                        
                        return dsreturn;
                    }
                    downInfoHandler.Progress(downLoaderInfo, 1L, 1L, "下载订单失败" + tid, Operation, step1, "", "");
                }
            }
            else
            {
                // On a short response the message includes the raw text, and empty table copies
                // are returned.
                downInfoHandler.Progress(downLoaderInfo, 1L, 1L, "数据返回错误" + result, Operation, step1, "", "");
            }

            dsreturn.Tables.Add(MyTradeList);
            dsreturn.Tables.Add(MyTradeInfo);

            return new DataSet() { Tables = { MyTradeList.Copy(), MyTradeInfo.Copy() } };
        }


        /// <summary>
        /// 查询收到的某单个id的订单
        /// </summary>
        /// <returns></returns>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, bool IsCompare)
        {
            // Fetches detail for one purchase order. req_parms is modified in place because dic
            // refers to the same dictionary object.
            string results = "";
            
            Dictionary<string, string> dic = req_parms;
            // The secrets field is filled from the dictionary only when it is still empty; the key
            // is then removed either way.
            if (string.IsNullOrEmpty(secrets) && dic.ContainsKey("secrets"))
            {
                secrets = dic["secrets"];
            }

            dic.Remove("secrets");
            // Remove comes before Add so that a leftover purchase_order_id from an earlier call
            // does not make Add throw.
            req_parms.Remove("purchase_order_id");
            dic.Add("purchase_order_id", tid);
            string url;
            // Without comparison, one response is returned as is and the id key is removed
            // afterwards.
            if (!IsCompare)
            {
                results = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, fileName2, filename_detail, "purchase_order_id", out url);
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, url, results);
                req_parms.Remove("purchase_order_id");
                return results;
            }
            else
            {
                // With comparison, two responses must agree under stringCompare with "<!--". Each
                // failed round refetches both and logs the pair to 重试数据. If no round agrees, "" is
                // returned after 2 + 2 × retryMax requests, which is 8 for retryMax 3.
                StringBuilder results1 = new StringBuilder("");
                StringBuilder results2 = new StringBuilder("");
                results1.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, fileName2, filename_detail, "purchase_order_id", out url));
                results2.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, fileName2, filename_detail, "purchase_order_id", out url));
                for (int i = 0; i < retryMax; i++)
                {
                    if (stringCompare(results1.ToString(), results2.ToString(), "<!--"))
                    {
                        // On a match only the tid key is removed, so purchase_order_id stays in
                        // the caller's dictionary until the next call removes it near the top.
                        dic.Remove("tid");
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, url, results1.ToString());
                        return results1.ToString();
                    }
                    results1.Remove(0, results1.Length);
                    results2.Remove(0, results2.Length);
                    GetReq_parms(dic);
                    results1.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, fileName2, filename_detail, "purchase_order_id", out url));
                    GetReq_parms(dic);
                    results2.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, fileName2, filename_detail, "purchase_order_id", out url));

                    DortaRo.Common.Log.WriteLogs(tid, results1.ToString(), "::", results2.ToString(), filepath + "\\重试数据", false);
                }
                // When no round agrees, the last results1 is still posted for the id before the
                // empty string is returned.
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, url, results1.ToString());
                dic.Remove("purchase_order_id");
                return "";
            }
        }

        /// <summary>
        /// 读订单请求，因为之前有过订单下载失败，重新读取出来下载
        /// </summary>
        /// <returns></returns>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            // Returns the rows Log.ReadLog reads from the given file. Callers use each row's 请求
            // column.
            return DortaRo.Common.Log.ReadLog(filename, out DelCount);
        }

        /// <summary>
        /// 通过订单请求表内的内置参数来进行订单详情下载的重试
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            // Only the 订单下载 type is handled; any other type does nothing.
            string url = null;

            if (type == "订单下载")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each logged row holds a whole request, decoded as UTF-8 into a parameter
                    // dictionary and sent with an empty method argument. The replayed pages are
                    // parsed with the full mapping, never the guard mapping.
                    Dictionary<string, string> dic = GetDicFromStr(dr["请求"].ToString(), "UTF-8");
                    string result = TaobaoJsonRestClient.RetryApi(dic, "", "", retryMax, secrets, filename, filename_list, null, out url);
                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, url, result);
                    ParseTrade(result, false);
                }
            }
        }

        /// <summary>
        /// 针对那些获取详情错误的订单进行重新下载
        /// [如果抓取的时候出现一个订单抓取了多次,前面是抓取失败的,后面重新抓取是OK的,这样前面的情况就被删掉了]
        /// </summary>
        /// <param name="req_params"></param>
        private void ReloadDeletedTrades(Dictionary<string, string> req_params)
        {
            // Each row's 请求 is an order id. Empty ids are skipped, and the rest are refetched with
            // the list method and purchase_order_id set.
            int DelCount = 0;
            string url;
            string method;
            req_params.TryGetValue("method", out method);
            DataTable dt2 = GetFailRequest(filepath_base + "订单明细_use.txt", out DelCount);
            
            foreach (DataRow dr in dt2.Rows)
            {
                string tid = dr["请求"].ToString();
                if (tid.Length == 0)
                    continue;
                GetReq_parms(req_params);
                req_params["purchase_order_id"] = tid;
                // These requests log under the list log names, not the detail ones.
                string result = TaobaoJsonRestClient.RetryApi(req_params, "", method, retryMax, secrets, filename, filename_list, null, out url);
                ParseTrade(result, false);
                

            }
            // The id key is removed so that the list requests that follow are not narrowed to the
            // last order.
            req_params.Remove("purchase_order_id");
        }

        /// <summary>
        /// 解释并将转换后的内容写入DATASET
        /// </summary>
        /// <param name="responeXml"></param>
        private void ParseTrade(string responeXml, bool isGuard)
        {
            //解析交易基本表;
            if (isGuard)
            {
                // Guard mode fills only 订单编号 and 买家会员名 on MyTradeList and skips the receiver and
                // sub-order nodes, so no address, checksum or item rows are built.
                DortaRo.Common.DataHelper.ParseXml(responeXml, new Dictionary<string, DortaRo.Common.MappingData>
            {
                {"purchase_order", new DortaRo.Common.MappingData{mappingDic = _tradGuard, table = MyTradeList}},
                {"receiver", DortaRo.Common.MappingData.SkipNodeData},
                {"sub_purchase_order", DortaRo.Common.MappingData.SkipNodeData},
            });
            }
            else
            {
                // In full mode, order rows get MyCombineAddress and receiver fields have no table
                // of their own. Each sub-order row in MyTradeInfo gets 订单编号 and 分销流水号 copied from
                // its parent order before GetSysPrice runs.
                DortaRo.Common.DataHelper.ParseXml(responeXml,
                           new Dictionary<string, DortaRo.Common.MappingData>
            {
                {"purchase_order", new DortaRo.Common.MappingData 
                                            {mappingDic = _tradMapping, table = MyTradeList, 
                                             rowAction = dr =>
                                            {
                                                MyCombineAddress(dr);
                                            }
                                            }
                },
                {"receiver", new DortaRo.Common.MappingData{mappingDic = _receiverMapping}},
                {"sub_purchase_order", new DortaRo.Common.MappingData{mappingDic = _itemMapping, table = MyTradeInfo, parentCopyColumns = new[]{"订单编号", "分销流水号"},rowAction = dr =>
                    {
                        GetSysPrice(dr);
                    }}}
            });
            }
        }


        /// <summary>
        /// Runs for each order row after the mapping has filled it.
        /// </summary>
        public static void MyCombineAddress(DataRow dr)
        {
            // 优惠金额 is blanked even though adjust_fee maps to it. Because this happens before the
            // checksum, the checksum never covers the adjustment.
            dr["优惠金额"] = "";
            // Empty parts still get their separator, so a missing district gives two spaces
            // between city and street. A DBNull part becomes an empty string.
            dr["收货地址"] = string.Join(" ", dr["收货人国家"].ToString(), dr["收货人省份"].ToString(), dr["收货人城市"].ToString(),
                           dr["收货人地区"].ToString(), dr["收货人详细地址"].ToString(), dr["收货人邮编"].ToString());

            // The checksum source is every column value concatenated in column order. It includes
            // the 收货地址 just built and whatever 校验码 holds at this point.
            StringBuilder MyValue = new StringBuilder();
            foreach (object my1 in dr.ItemArray)
            {
                MyValue.Append(my1.ToString());
            }
            SetMd5Value(dr, MyValue.ToString(), "校验码");
        }

        /// <summary>
        /// Convert.ToSingle throws on DBNull or non-numeric text, and the exception propagates out
        /// of ParseTrade.
        /// </summary>
        private static void GetSysPrice(DataRow dr)
        {
            float totalfee = 0.0f;
            float distributorpayment = 0.0f;
            totalfee = Convert.ToSingle(dr["商品支付"]);
            distributorpayment = Convert.ToSingle(dr["买家实付金额"]);
            // itemID becomes the item id followed directly by the SKU id, so 123 and 456 give
            // 123456. With no SKU it stays the item id.
            dr["itemID"] = dr["itemID"].ToString() + dr["SKU编号"].ToString();

            // The MD5 column is computed before 系统优惠金额 is written, so the hash includes that
            // column's earlier value, not the new difference.
            StringBuilder MyValue = new StringBuilder();
            foreach (object my1 in dr.ItemArray)
            {
                MyValue.Append(my1.ToString());
            }
            SetMd5Value(dr, MyValue.ToString(), "MD5");
            // Goods amount minus buyer payment, rounded to two places, so 10.00 − 8.50 gives 1.50.
            dr["系统优惠金额"] = (totalfee - distributorpayment).ToString("0.00");
        }
        /// <summary>
        /// 平台建权调用参数处理
        /// </summary>
        /// <param name="dic"></param>
        private void GetReq_parms(Dictionary<string, string> dic)
        {
            // The indexer adds or overwrites, so this can be called before every request without a
            // duplicate-key error.
            dic["centaur_pwd"] = centaur_pwd;
            dic["centaur_account"] = centaur_account;
            dic["centaur_server"] = centaur_server;
        }

        /// <summary>
        /// Set only by TradeInit. It selects the RDS branch in GetPageSplit and GetTrade.
        /// </summary>
        private bool isrdsproject = false;
        private string rds_addserver = "";
        private string rdsid = "";
        private string centaur_account = string.Empty;
        private string centaur_pwd = string.Empty;
        private string centaur_server = string.Empty;
    }
}
