/*
 * Downloads seller trades from the Taobao API in two stages and returns them as DataTables.
 * TradeInit reads credentials and RDS routing from a configuration row, and GetPageSplit checks
 * authorization and wlb access and builds a page plan. GetTrade pages through
 * taobao_trades_extend_get, parsing each page's subtask nodes through SplitTradeInfo and
 * splitTrade into MyTradeList and MyTradeInfo. It can then run GetTradesInfo, whose worker threads
 * fetch full details for the tids in MyTradeList_temp. Every worker parses into its own clone
 * tables and merges into the shared tables under Lock, and Dic must run first because it builds
 * the column maps the parsers read.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using System.Threading;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using DortaRo;
using DortaRo.Common;
using EldaDor_TaoBao;
using System.Windows.Forms;


namespace ElraTec
{
    /// <summary>
    /// Request credentials, routing flags and result tables live in fields. TradeInit, GetTrade and
    /// GetTradeClient overwrite them, and detail workers read them concurrently, so each new
    /// GetTrade or GetTradeClient call replaces the result tables of the previous one.
    /// </summary>
    internal class TradeExtend : EdbDataCheck ,ITrade
    {
        /// <summary>
        /// Last page GetTrade may request. It comes from the 结束页码 (end page) column, and a blank or
        /// 0 value becomes 9999.
        /// </summary>
        int page_Max_do = 999999;
        int page_now = 1;
        /// <summary>
        /// Page count computed by GetPageSplit: with the fixed 1,000,000 record estimate and
        /// page_size 100 it is (1000000 + 99) / 100 = 10000.
        /// </summary>
        int page_Max = 999999;
        /// <summary>
        /// Rows per list page sent as page_size; NumThread also uses it as a multiplier for its
        /// probe positions.
        /// </summary>
        const int page_size = 100;
        /// <summary>
        /// Pages each GetTradeExtend worker covers: worker i requests pages i*Threadpage+1 through
        /// i*Threadpage+Threadpage.
        /// </summary>
        int Threadpage = 100;
        
        string strcatch = "";

        /// <summary>
        /// Maps Chinese column names to reply node names. GetTrade or GetTradeClient fills it once,
        /// and a Count == 0 test skips the filling when it is already populated.
        /// </summary>
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
        /// <summary>
        /// Monitor object for merging worker results into MyTradeList and MyTradeInfo; every merge
        /// in this class locks on it.
        /// </summary>
        public string Lock = "LOCK";
        private DataTable dttemp = new DataTable();
        /// <summary>
        /// "1" makes service_order nodes become item rows flagged 是否服务. Any other value subtracts
        /// their payments from the buyer's paid amount instead.
        /// </summary>
        private string canServiceTypeProduct = "0";
        /// <summary>
        /// 0 makes GetTradeInfo fetch each trade once; a non-zero value asks GetSingleTrade to
        /// fetch twice and compare.
        /// </summary>
        private int canVisitTradeItem = 0;
        /// <summary>
        /// Three states: 0 not yet checked, 1 wlb access confirmed, -1 refused with no error text.
        /// Detail parsing skips the wlb lookup only at -1.
        /// </summary>
        private int canVisitWlb = 0;        //是否正常获取物流宝订单
        /// <summary>
        /// Set from the 启用物流宝发货 column by GetPageSplit; only the value 1 lets detail parsing call
        /// GetWlbTrade.
        /// </summary>
        private int canVisitWlbIS = 1;      //是否启用物流宝订单获取
        /// <summary>
        /// Extra gate for the wlb lookup that only splitTrade checks.
        /// </summary>
        private bool isUseWlb = true;
        /// <summary>
        /// Progress-step labels passed to downInfoHandler: list download and detail download.
        /// </summary>
        const string step1 = "订单列表下载中";      
        const string step2 = "订单详情下载中";    

        /// <summary>
        /// Column maps built by Dic: TradeDic for trade-level fields, ItemDic for order items and
        /// ItemServiceDic for service orders.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemServiceDic = new Dictionary<string, string>();

        /// <summary>
        /// Credentials and endpoint read from the configuration row by TradeInit. secrets is passed
        /// to every RetryApi call as its own argument rather than inside a request dictionary.
        /// </summary>
        private string secrets;
        private string app_key;
        private string seller_nick;
        private string session;
        private string url_jump;

        /// <summary>
        /// MyTradeList and MyTradeInfo collect merged trades and item rows from all threads.
        /// MyTradeList_temp holds the tids whose full details the GetTradeInfo workers fetch.
        /// </summary>
        private DataTable MyTradeList;
        private DataTable MyTradeList_temp;
        private DataTable MyTradeInfo;


        /// <summary>
        /// Log path for detail requests, set by TradeInit to filepath plus 订单明细.
        /// </summary>
        private string fileName2;

        private string nick;
        /// <summary>
        /// Set only by TradeInit. It turns true only when the row has the 旺旺ID and rdsid columns,
        /// 是否启用 and 是否激活 are both "1", and the server and rdsid are non-empty. When true, requests
        /// go to rds_addserver with nick and rdsid added.
        /// </summary>
        private bool isrdsproject = false;//是否RDS项目
        private string rds_addserver = "";
        private string rdsid = "";
        /// <summary>
        /// Receives the isInvalidKey out value of each RetryApi call. Worker threads write it as
        /// well, so it holds whichever call finished last.
        /// </summary>
        private string isInvalidKey = string.Empty;
        /// <summary>
        /// Cleared by TradeInit at the start of each run.
        /// </summary>
        Dictionary<string, string> topAsynDic = new Dictionary<string, string>();
        private bool topAsyn = true;

        /// <summary>
        /// Resets per-run paths via Set, gets the request dictionary from Init.InitTradeList,
        /// copies five entries into fields and decides RDS routing. The returned dictionary is the
        /// caller's request template, and its entries were copied into the fields, so later edits
        /// to it do not change them. A missing key leaves the matching field null because
        /// TryGetValue writes the default on failure.
        /// </summary>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            Set(dr, "订单下载", runbatch);
            topAsynDic.Clear();
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            Dictionary<string, string> Tradereq = Init.InitTradeList(dr);
            Tradereq.TryGetValue("secrets", out secrets);
            Tradereq.TryGetValue("app_key", out app_key);
            Tradereq.TryGetValue("seller_nick", out seller_nick);
            Tradereq.TryGetValue("session", out session);
            Tradereq.TryGetValue("url_jump", out url_jump);
            // Both columns must exist before any RDS column is read. Inside this branch RDS服务器,
            // 是否启用 and 是否激活 are also read by name, so a table that has 旺旺ID and rdsid but lacks
            // them throws ArgumentException.
            if (dr.Table.Columns.Contains("旺旺ID")
                && dr.Table.Columns.Contains("rdsid"))
            {
                nick = dr["旺旺ID"].ToString().Trim();
                if (!string.IsNullOrEmpty(nick))
                {
                    rds_addserver = dr["RDS服务器"].ToString().Trim();
                    rdsid = dr["rdsid"].ToString().Trim();
                    string isOk = dr["是否启用"].ToString().Trim();
                    string ifRdsJiQuan = dr["是否激活"].ToString().Trim();
                    // Example: 是否启用 "1", 是否激活 "1", a server address and an rdsid turn RDS routing
                    // on. A "0" in either flag leaves isrdsproject as it was.
                    if (isOk == "1"
                            && !string.IsNullOrEmpty(rds_addserver)
                            && ifRdsJiQuan == "1"
                            && !string.IsNullOrEmpty(rdsid)
                        )
                    {
                        isrdsproject = true;
                    }
                }
            }
            return Tradereq;
        }

        /// <summary>
        /// Runs before a download to validate access and build a page plan. It reloads credentials,
        /// checks authorization and records the result through GetIsRunCheck, and probes wlb
        /// access. It then returns PageSplit's map for a fixed estimate of 1,000,000 records, with
        /// split_Time and split_TimeB filled by PageSplit. On an authorization error it returns an
        /// empty map with both out values 0.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            // A row without this column keeps the previous canVisitWlbIS value, which starts at 1.
            if (dr.Table.Columns.Contains("启用物流宝发货"))
            {
                if (dr["启用物流宝发货"].ToString() == "1")
                    canVisitWlbIS = 1;
                else
                    canVisitWlbIS = 0;
            }
            errmsg = null;           

            Dictionary<string, string> Tradereq = Init.InitTradeList(dr);
            // TradeInit runs with an empty batch, which sets paths and RDS routing before
            // authorization is checked, since the RDS flag decides whether a check runs.
            TradeInit(dr,"");
            Tradereq.TryGetValue("secrets", out secrets);
            Tradereq.TryGetValue("app_key", out app_key);
            Tradereq.TryGetValue("seller_nick", out seller_nick);
            Tradereq.TryGetValue("session", out session);
            Tradereq.TryGetValue("url_jump", out url_jump);

            

            // Rows from Table_AX always go to CheckRight. Other rows first consult GetIsRunCheck
            // in mode "0".
            if (dr.Table.TableName != "Table_AX")
            {
                object[] itemArray = dr.ItemArray;
                string isrun = "";
                DataTable dtrun = DortaRo.Common.ExcuteSql.GetIsRunCheck(itemArray[0].ToString(),
                                                                        dr["店铺编号"].ToString(),
                                                                        dr["key1"].ToString(),
                                                                        dr["key2"].ToString(),
                                                                        dr["key3"].ToString(), "0");
                // No record, or a record whose 启用建权 is "True", means authorization should be
                // checked.
                if (dtrun.Rows.Count == 0
                    || dtrun.Rows[0]["启用建权"].ToString() == "True")
                {
                    isrun = "True";
                }
                // In RDS mode no check runs and errmsg stays null, so the run proceeds.
                if (isrun == "True" && !isrdsproject)
                {
                    // With no record, CheckRight is skipped and errmsg stays null. The test
                    // against "" below is then false, so nothing is recorded.
                    if (dtrun.Rows.Count != 0)
                    {
                        DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString()
                                                                                + "同步方式: " + dr["同步方式"].ToString()
                                                                                + "类名: ElraTec.TradeExtend ",
                                                                                filename + "\\建权请求记录", false);
                        Check.CheckRight(app_key, secrets, session, "", url_jump, out errmsg);
                    }
                    // Only an empty error string from CheckRight records a pass, by calling
                    // GetIsRunCheck again in mode "1".
                    if (errmsg == "")
                    {
                        DortaRo.Common.ExcuteSql.GetIsRunCheck(itemArray[0].ToString(),
                                                                        dr["店铺编号"].ToString(),
                                                                        dr["key1"].ToString(),
                                                                        dr["key2"].ToString(),
                                                                        dr["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                Check.CheckRight(app_key, secrets, session, "", url_jump, out errmsg);
            }         
            Dictionary<int, int> page = new Dictionary<int, int>();
            // Any error text ends the plan here: an empty map and zero split times.
            if (!string.IsNullOrEmpty(errmsg))
            {
                split_Time = split_TimeB = 0;
                return page;
            }

            string errmsg2 = "";
            bool result = false;
            // The wlb probe runs only while canVisitWlb is 0. Success sets 1, and failure with no
            // error text sets -1. Failure with error text leaves it at 0, so the next call probes
            // again.
            if (canVisitWlbIS == 1)
            {
                if (canVisitWlb == 0)
                {
                    result = Check.CheckWlbRight(app_key, secrets, session, url_jump, out errmsg2);
                    if (result)
                        canVisitWlb = 1;
                    else
                        if (string.IsNullOrEmpty(errmsg2))
                            canVisitWlb = -1;
                }
            }

            StringBuilder sb = new StringBuilder("");
            // Fixed record estimate rather than a counted total; with page_size 100 it gives
            // page_Max 10000.
            int record_num = 1000000;
            page_Max = (record_num + page_size - 1) / page_size;

           

            sb.Remove(0, sb.Length); string message = string.Empty;

            // The 同步订单 (sync orders) operation passes 增量 (incremental) to PageSplit; any other
            // operation passes an empty string.
            if (dr["操作类型"].ToString() == "同步订单")
                message = "增量";
            page = DortaRo.EdbDataCheck.PageSplit(record_num, page_size, message, out split_Time, out split_TimeB);
            return page;
        }

        /// <summary>
        /// Downloads trade list pages with taobao_trades_extend_get and returns a DataSet holding
        /// MyTradeList and MyTradeInfo, or null with result.errmsg set. Each page reply is parsed
        /// into those tables unless is_Guard is true, in which case pages are only logged.
        /// Afterwards, when the 是否守护 column is "1" or absent, GetTradesInfo fetches full details.
        /// Failure counters track consecutive bad pages, and any exception is logged and returns
        /// null.
        /// </summary>
        public DataSet GetTrade(DataRow dr, out DortaRo.Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            result = new DortaRo.Trade_Result();
            try
            {
                result.runmsg = null;
                Dictionary<string, string> Tradereq = TradeInit(dr, runbatch);
                result.filepath = filepath;
                DortaRo.Common.FileIO.CreateFilePath(filepath);
                // Dic must run before any parsing, since splitTrade and the detail workers read
                // TradeDic, ItemDic and ItemServiceDic.
                Dic();
                // Local start page that shadows the page_now field. A blank or 0 开始页码 becomes 1,
                // because a failed TryParse writes 0.
                int page_now = 0;
                int.TryParse(DortaRo.EdbDataCheck.getRowColValue(dr, "开始页码"), out page_now);
                int.TryParse(DortaRo.EdbDataCheck.getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0)
                    page_Max_do = 9999;
                if (page_now == 0)
                    page_now = 1;
                // Dictionary.Add throws if the template already holds page_size; later lines only
                // overwrite it.
                Tradereq.Add("page_size", page_size.ToString());
                result.filepath_base = filepath_base;

                string gaurdTrde = "";
                // A missing 是否守护 column counts as "1", so detail download runs by default.
                if (dr.Table.Columns.Contains("是否守护"))
                {
                    gaurdTrde = dr["是否守护"].ToString().Trim();
                }
                else
                {
                    gaurdTrde = "1";
                }
                string method = null; Tradereq.TryGetValue("method", out method);
                if (!string.IsNullOrEmpty(result.errmsg)) return null;
                // The secret is dropped from the request dictionary; RetryApi receives it through
                // its own argument.
                Tradereq.Remove("secrets");
                result.errmsg = null;
                // A missing secret or app key stops the run with 授权码填写错误 (authorization code
                // wrong).
                if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                {
                    result.errmsg = "授权码填写错误";
                    return null;
                }
                int DelCount_Fail = 0;
                // Reads list requests that were logged as failed; ExcuteFailRequest below replays
                // them.
                DataTable dtFail = GetFailRequest(filepath_base + "订单下载rds_use.txt", out DelCount_Fail);
                DataSet ds = new DataSet();
                MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeList_temp = DortaRo.Common.DataSchemas.SetTradeDt();
                MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();
                StringBuilder sb = new StringBuilder("");
                // The replay runs after the tables are created because its parsed trades are
                // merged into MyTradeList and MyTradeInfo.
                ExcuteFailRequest(dtFail, MyTradeList_temp, "订单下载");
                // Filled once per instance. The Count == 0 test skips this block when
                // GetTradeClient or an earlier run already filled the map.
                if (nodeDic.Count == 0)
                {
                    if (!nodeDic.ContainsKey("订单编号"))                    
                        nodeDic.Add("订单编号", "tid");
                    if (!nodeDic.ContainsKey("买家会员名"))                    
                        nodeDic.Add("买家会员名", "buyer_nick");
                    if (!nodeDic.ContainsKey("订单状态"))
                        nodeDic.Add("订单状态", "status");
                    if (!nodeDic.ContainsKey("收货地址"))
                        nodeDic.Add("收货地址", "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)");
                    if (!nodeDic.ContainsKey("收货人姓名"))
                        nodeDic.Add("收货人姓名", "receiver_name");
                    if (!nodeDic.ContainsKey("联系电话"))
                        nodeDic.Add("联系电话", "receiver_phone");
                    if (!nodeDic.ContainsKey("联系手机"))
                        nodeDic.Add("联系手机", "receiver_mobile");
                    if (!nodeDic.ContainsKey("订单类型"))
                        nodeDic.Add("订单类型", "type");
                }
                int split_Time = 0;
                // A non-empty status is added as a filter on every page request.
                if (!string.IsNullOrEmpty(status))
                    Tradereq.Add("status", status);

                // page_no is added and then removed, and page_size is restored, so only fields
                // really changes here. The removal matters because the loop adds page_no with
                // Dictionary.Add, which throws on a duplicate key.
                Tradereq.Add("page_no", page_now.ToString());
                Tradereq["page_size"] = "1";
                // Guard runs request the buyer and receiver fields; normal runs request only tid.
                if (is_Guard)
                    Tradereq["fields"] = "tid,buyer_nick,status,type,receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, receiver_mobile, receiver_phone";
                else
                    Tradereq["fields"]="tid";
                Tradereq.Remove("page_no");
                Tradereq["page_size"] = page_size.ToString();

                // *****接口获取订单*****
                int page_now2 = page_Max_do;
                // Start page kept for the summary message, since page_now advances inside the
                // loop.
                int page_now2_save = page_now;
                bool ispageTrue = true;
                int faile_runmsg = 0;
                int faile_runmsg2 = 0;
                // Pages from page_now up to page_Max_do until a page reports zero results, the
                // authorization message appears, or either failure counter passes 3. Example:
                // start 1, end 9999 and page 6 empty means pages 1 to 6 are requested and the loop
                // stops with page_now 7.
                while (page_now2 > page_now - 1 && page_now2 > 0 && ispageTrue != false
                    && faile_runmsg <= 4 && faile_runmsg2 <= 4)
                {
                    string stacError = null;
                    // Added on each pass and removed at the bottom, so the Add never meets an
                    // existing key.
                    Tradereq.Add("page_no", page_now.ToString());
                    // In RDS mode url_jump points to the RDS server, and nick and rdsid identify
                    // the shop.
                    if (isrdsproject)
                    {
                        Tradereq["url_jump"] = rds_addserver;
                        Tradereq["nick"] = nick;
                        Tradereq["rdsid"] = rdsid;
                    }
                    Tradereq["method"] = "taobao_trades_extend_get";
                    strcatch = "";
                    sb.Remove(0, sb.Length);
                    // RetryApi returns the reply text; every check below is a plain substring test
                    // on it.
                    sb.Append(TaobaoJsonRestClient.RetryApi(Tradereq, "", "taobao_trades_extend_get", retryMax, secrets,
                             filename, filename_list, null, out stacError, out isInvalidKey));
                    // sb is cleared before each page request, so the later checks look only at
                    // this page's reply.
                    if (sb.ToString().Contains(CanContinueMsg))
                    {
                        // Losing authorization also stops the detail workers, which check
                        // CanContinue. Setting page_now2 to page_now makes the loop test fail once
                        // page_now is incremented.
                        CanContinue = false;
                        page_now2 = page_now;
                        ispageTrue = false;
                    }
                    // A zero-result page ends paging without an error, and result.IsStopRds
                    // carries 停止同步订单 (stop syncing orders) back to the caller. The reply still
                    // contains <total_results>, so it also passes the success branch below.
                    if (sb.ToString().Contains("<total_results>0</total_results>"))
                    {
                        result.IsStopRds = "停止同步订单";
                        ispageTrue = false;
                        result.errmsg = "";
                    }

                    // Server-timeout replies count in faile_runmsg. The success test below
                    // excludes them, so faile_runmsg2 rises too. Example: four timeouts in a row
                    // take both counters from 0 to 4; the bottom check then ends the loop, and the
                    // timeout branch after the loop returns null.
                    if (sb.ToString().Contains("请求聚石塔服务器操作超时"))
                    {
                        // Each timeout clears filepath_base in the result and writes 正常 into the
                        // row's 同步方式 column.
                        result.filepath_base = null;
                        DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                        if (faile_runmsg > 3)
                        {
                            result.runmsg = string.Format("同步方式:{0},单据状态{2},{1}",
                            (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), "请求聚石塔服务器操作超时", (string.IsNullOrEmpty(status) ? "默认状态" : status));

                            
                            result.errmsg = sb.ToString();

                            return null;
                        }
                        faile_runmsg++;
                    }
                    // A reply with <total_results> counts as success and resets both failure
                    // counters. Anything else, including an empty reply, raises faile_runmsg2.
                    if (sb.ToString().Contains("<total_results>") && !sb.ToString().Contains("请求聚石塔服务器操作超时"))
                    {
                        faile_runmsg = 0;
                        faile_runmsg2 = 0;
                        
                        if (!is_Guard)
                        {
                            result.errmsg = "";
                            // Parsed trades go straight into MyTradeList and MyTradeInfo through
                            // splitTrade's locked merge.
                            SplitTradeInfo(sb.ToString());
                        }
                        else
                        {
                            DortaRo.Common.Log.WriteLogs("淘宝订单守护", "", "淘宝订单守护", "开始时间："
                                                                        + dr["开始时间"].ToString()
                                                                        + "订单状态:" + dr["单据状态"]
                                                                        , filename + "\\淘宝守护", false);
                        }

                        // If authorization was lost, the run still returns its tables, but
                        // result.errmsg carries 授权码填写错误.
                        if (!CanContinue)
                        {
                            result.errmsg = "授权码填写错误";                           
                        }
                        sb.Remove(0, sb.Length);

                    }
                    else
                        faile_runmsg2++;
                    // Removing page_no keeps the next pass's Add valid.
                    Tradereq.Remove("page_no");
                    page_now++;

                    if (faile_runmsg2 > 3 || faile_runmsg > 3)
                    {
                        ispageTrue = false;
                    }
                }
                // Timeout exhaustion: the last reply plus a summary goes into errmsg, and the sync
                // mode is written back to 正常.
                if (faile_runmsg > 3)
                {
                    result.runmsg =
                      string.Format("同步方式:{0},单据状态{2},{1}",
                            (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), "请求聚石塔服务器操作超时", (string.IsNullOrEmpty(status) ? "默认状态" : status));

                    result.errmsg = sb.ToString()
                        +    string.Format("同步方式:{0},单据状态{2},{1}",
                            (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), "请求聚石塔服务器操作超时", (string.IsNullOrEmpty(status) ? "默认状态" : status))
                        ;
                    result.filepath_base = null;
                    DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");

                    return null;
                }
                // Four consecutive non-timeout failures end the run with a page-calculation error
                // message and no tables.
                if (faile_runmsg2 > 3)
                {
                    result.runmsg =
                      string.Format("同步方式:{0},单据状态{2},{1}",
                            (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), "聚石塔请求异常", (string.IsNullOrEmpty(status) ? "默认状态" : status));
                    result.errmsg = "订单页码计算错误$@$聚石塔同步订单异常,请联系示例软件技术人员！@$@";
                    result.filepath_base = null;                   
                    return null;
                }
                // Detail-download errors are only logged, so a failed GetTradesInfo still returns
                // the list-level tables.
                if(gaurdTrde == "1")
                {
                    try
                    {                        
                        GetTradesInfo();
                    }
                    catch(System.Exception err)
                    {
                        DortaRo.Common.Log.WriteLogs("聚石塔批量获取中守护功能", "", "", err.ToString(), 
                            filename + "\\淘宝守护_err", false);
                    }

                    // The same two tables are returned whether or not details were fetched.
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                else
                {

                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                   
                }
                string types = string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString();
                int result_count = MyTradeList.Rows.Count;
                // Placeholders: {0} sync mode (普通 when blank), {1} trade rows, {2} first page, {3}
                // and {4} the last page requested (page_now - 1), {5} page size, {6} status (默认状态
                // when blank). Example: pages 1 to 6 give 开始页码1,结束页码6.
                result.runmsg = string.Format("同步方式:{0},单据状态{6},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条",
                        (string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()), result_count, page_now2_save, page_now - 1, page_now - 1, page_size, (string.IsNullOrEmpty(status) ? "默认状态" : status));
                        return ds;
            }
            catch (Exception err)
            {
                // Any exception clears the result paths and message, keeps the exception text in
                // errmsg, and writes 正常 back to 同步方式.
                DortaRo.Common.Log.WriteLogs("", "", "", err.ToString(), Application.StartupPath + "\\rundebug.log", false);
                result.errmsg = err.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }

        /// <summary>
        /// With an empty tid, drops the four time filters, sets buyer_nick to the seller_nick
        /// parameter (which shadows the field) and parses the single reply into the DataSet. With a
        /// tid, it only adds that tid to MyTradeList_temp, where GetTradeInfo workers read it, and
        /// returns an empty DataSet. The result tables are recreated on every call, which discards
        /// earlier results.
        /// </summary>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            DataSet ds = new DataSet();
            MyTradeList = DortaRo.Common.DataSchemas.SetTradeDt();
            MyTradeList_temp = DortaRo.Common.DataSchemas.SetTradeDt();
            MyTradeInfo = DortaRo.Common.DataSchemas.SetTradeItemDt();
            Dic();
            Dictionary<string, string> Tradereq = TradeInit(dr, runbatch);
            if (string.IsNullOrEmpty(tid))
            {
                StringBuilder slgetorder = new StringBuilder();
                string method = "taobao.trades.sold.get";
                string slerr = "";
                // Filled only while empty. Plain Add is enough here because Count == 0 means no
                // key exists yet.
                if (nodeDic.Count == 0)
                {
                    nodeDic.Add("订单编号", "tid");
                    nodeDic.Add("买家会员名", "buyer_nick");
                    nodeDic.Add("订单状态", "status");
                    nodeDic.Add("收货地址", "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)");
                    nodeDic.Add("收货人姓名", "receiver_name");
                    nodeDic.Add("联系电话", "receiver_phone");
                    nodeDic.Add("联系手机", "receiver_mobile");
                    nodeDic.Add("订单类型", "type");
                }
                Tradereq.Remove("start_created");
                Tradereq.Remove("end_created");
                Tradereq.Remove("start_modified");
                Tradereq.Remove("end_modified");
                Tradereq["buyer_nick"] = seller_nick;

                // The dictionary's method is overwritten below with taobao_trades_extend_get;
                // taobao.trades.sold.get reaches RetryApi only as its separate method argument.
                Tradereq["method"] = method;

                // RDS routing here uses the url key rather than url_jump, and keeps any nick or
                // rdsid already present.
                if (isrdsproject)
                {
                    if (!Tradereq.ContainsKey("url"))
                    {
                        Tradereq.Add("url", rds_addserver);
                    }
                    else
                    {
                        Tradereq["url"] = rds_addserver;
                    }
                    if (!Tradereq.ContainsKey("nick"))
                    {
                        Tradereq.Add("nick", nick);
                    }
                    if (!Tradereq.ContainsKey("rdsid"))
                    {
                        Tradereq.Add("rdsid", rdsid);
                    }
                }
                if (!Tradereq.ContainsKey("method"))
                    Tradereq.Add("method", "taobao_trades_extend_get");
                else
                    Tradereq["method"] = "taobao_trades_extend_get";

                slgetorder.Append(TaobaoJsonRestClient.RetryApi(Tradereq, "", method, retryMax, secrets,
                                filename, filename_list, null, out slerr, out isInvalidKey));
                // Replies of 10 characters or fewer are treated as empty, and the DataSet is
                // returned without tables.
                if (slgetorder.Length > 10)
                {
                    SplitTradeInfo(slgetorder.ToString());
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                    slgetorder.Remove(0, slgetorder.Length);
                }
            }
            else
            {
                DataRow drnew = MyTradeList_temp.NewRow();
                drnew["订单编号"] = tid;
                MyTradeList_temp.Rows.Add(drnew);
                // Reports progress 1 of 1 under the list-download step label.
                DortaRo.EdbDataCheck.downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");
            }
            return ds;
        }

        /// <summary>
        /// Reads the failure log at filename into a table; DelCount comes straight from ReadLog.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return DortaRo.Common.Log.ReadLog(filename, out DelCount);
        }

        /// <summary>
        /// Replays failed requests. For 订单下载, each row's 请求 column is turned into a request
        /// dictionary by GetDicFromStr with UTF-8, re-sent as taobao_trades_extend_get with the
        /// current RDS routing, and parsed with SplitTradeInfo. For 订单明细, the rows go to AddList
        /// against dt2's 订单编号 column. An exception is logged and ends the replay.
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            try
            {
                if (type == "订单下载")
                {
                    // Consecutive-failure counter: a reply with <total_results> resets it and
                    // anything else adds one. Example: four failing rows in a row make it 4 and
                    // stop the replay, and later rows are not tried.
                    int faile_runmsg2 = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        string stacError = null;
                        Dictionary<string, string> Tradereq = DortaRo.EdbDataCheck.GetDicFromStr(dr["请求"].ToString(), "UTF-8");

                        if (isrdsproject)
                        {
                            Tradereq["url_jump"] = rds_addserver;
                            Tradereq["nick"] = nick;
                            Tradereq["rdsid"] = rdsid;
                        }
                        Tradereq["method"] = "taobao_trades_extend_get";
                        // The method argument is empty here; the method name travels only in the
                        // dictionary.
                        string r = TaobaoJsonRestClient.RetryApi(Tradereq, "", "", retryMax, secrets,
                             filename, filename_list, null, out stacError, out isInvalidKey);
                        if (r.Contains("<total_results>"))
                        {
                            faile_runmsg2 = 0;
                            SplitTradeInfo(r);
                        }
                        else
                        {
                            faile_runmsg2++;
                        }
                        if (faile_runmsg2 > 3)
                        {
                            DortaRo.Common.Log.WriteLogs("", "", "", "聚石塔重试数据请求异常，请检查淘宝聚石塔压力是否过大，导致超时。", filename + "_err", false);
                            break;
                        }
                    }
                }
                else if (type == "订单明细")
                {
                    DortaRo.EdbDataCheck.AddList(dt, "请求", dt2, "订单编号");
                }
            }
            catch (Exception err)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", "聚石塔重试数据请求异常--" + err.ToString(), filename + "_err", false);
            }
        }

        /// <summary>
        /// Builds the three column maps by pairing each Chinese column name with the reply field at
        /// the same index, so each pair of arrays must keep equal length and order: 43 trade
        /// entries, 20 item entries and 7 service entries. Several names share a field, such as
        /// payment for both 总金额 and 买家实际支付金额, and oid for both itemID and 子订单编号.
        /// </summary>
        private void Dic()
        {
            // Some entries are not plain field names. The 收货地址 entry mixes receiver field names
            // with tokens such as a space and parentheses, and the item list has entries starting
            // with 数值: that name two fields and an operator sign. MakeDic receives them as
            // written.
            string[] ColumnMap = new string[]{
                        "buyer_nick",
                        "tid",
                        "buyer_alipay_no",
                        "adjust_fee",
                        "available_confirm_fee",
                        "post_fee",
                        "point_fee",
                        "payment",
                        "buyer_obtain_point_fee",
                        "cod_fee",
                        "payment",
                        "real_point_fee",
                        "cod_status",
                        "status",
                        "type",
                        "buyer_message",
                        "receiver_name",
                        "alipay_no",
                        "end_time",
                        "commission_fee",
                        "consign_time",
                        "receiver_state",
                        "receiver_city",
                        "receiver_district",
                        "receiver_address",
                        "receiver_zip",
                        "shipping_type",
                        "receiver_phone",
                        "receiver_mobile",
                        "created",
                        "pay_time",
						"title",
						"modified",
						"logisticNum",
						"LogisticCompany",
						"seller_memo",
						"num",
						"invoice_name",        //发票抬头
                        "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)",
                        "trade_from",           //订单来源
                        "buyer_cod_fee",        //买家货到付款服务费
                        "seller_flag",           //旗帜颜色
                        "jdp_modified"          //入库时间

            };

            // Same order as ColumnMap. For example, the 32nd entry pairs title with 店铺名称, and the
            // last pairs jdp_modified with 入库时间.
            string[] ColumnName_CN = new string[]{
                        "买家会员名",
                        "订单编号",
                        "买家支付宝账号",
                        "优惠金额",
                        "买家应付货款",
                        "买家应付邮费",
                        "买家支付积分",
                        "总金额",
                        "返点积分",
                        "货到付款费用",
                        "买家实际支付金额",
                        "买家实际支付积分",
                        "货到付款状态",
                        "订单状态",
                        "订单类型",
                        "买家留言",
                        "收货人姓名",
                        "支付宝交易号",
                        "完成时间",
                        "支付佣金",
                        "发货时间",
                        "收货人省份",	
                        "收货人城市",
                        "收货人地区",
                        "收货人详细地址",
                        "收货人邮编",
                        "运送方式",                        
                        "联系电话",
                        "联系手机",
                        "订单创建时间",
                        "订单付款时间",
                        "店铺名称",
                        "修改时间",
                        "物流单号",
                        "物流公司",
                        "订单备注",
                        "宝贝总数量",
                        "发票抬头",
                        "收货地址",
                        "订单来源",
                        "买家货到付款服务费",
                        "旗帜颜色",
                        "入库时间"
            };

            // Item names also pair by index; "outer_sku_id, ,sku_outer_id" appears twice, feeding
            // both 外部系统编号 and 商家编码.
            string[] ItemColumnMap = new string[]{
						"oid",
						"status",//子订单状态
						"refund_status",
						"num",
						"title",
						"price",
						"discount_fee",
                        "数值:discount_fee,-,adjust_fee",
                        "total_fee",
                        "数值:total_fee,/,num ",
                        "sku_properties_name",
                        "item_meal_name",
                        "oid",
                        "outer_sku_id, ,sku_outer_id",
                        "outer_sku_id, ,sku_outer_id",
                        "cid",
                        "num_iid",
                        "sku_id",
                        "outer_iid",
                        "is_oversold"
						};
            string[] ItemColumnName = new string[]{
						"itemID",
						"订单状态",
						"退款状态",
						"购买数量",
						"标题",
						"单价",
						"优惠金额",
                        "系统优惠金额",
                        "商品支付",
                        "价格",
						"商品属性",
						"套餐信息",	
						"子订单编号",
                        "外部系统编号",
                        "商家编码",
                        "商品类目",
                        "商品编号",
                        "SKU编号",
                        "主编码",
                        "是否超卖"
						};
            // Service-order map: a subset of the item fields, plus service_id mapped to 服务ID.
            string[] ItemServiceColumnMap = new string[] { 
                                                            "num",
										                    "title",
										                    "price" ,
							                                "total_fee",
                                                            "数值:total_fee,/,num ",
                                                           "oid",
                                                           "service_id"
										};
            string[] ItemServiceColumnName = new string[]{			
							                    "购买数量",
							                    "标题",
							                    "单价" ,
							                    "商品支付",
                                                "价格",			
							                    "子订单编号",
                                                "服务ID"
						};


            // MakeDic receives the Chinese names first and the field specs second.
            TradeDic = DortaRo.EdbDataCheck.MakeDic(ColumnName_CN, ColumnMap);
            ItemDic = DortaRo.EdbDataCheck.MakeDic(ItemColumnName, ItemColumnMap);
            ItemServiceDic = DortaRo.EdbDataCheck.MakeDic(ItemServiceColumnName, ItemServiceColumnMap);
        }

        private void GetTradesInfoClient()
        {

        }

        /// <summary>
        /// Runs the detail stage. It replays logged failures again and logs row counts before and
        /// after. It then starts ThreadNum background GetTradeInfo workers, each given its index,
        /// and waits for all of them. Workers split MyTradeList_temp by stride, so no two read the
        /// same row, and any exception here goes to the 运行错误 log.
        /// </summary>
        private void GetTradesInfo()
        {
            try
            {
                int DelCount_Fail = 0;
                DataTable dtFail = GetFailRequest(filepath_base + "订单下载rds_use.txt", out DelCount_Fail);
                // Logs MyTradeList_temp's row count and the DelCount from the failure file, once
                // before the replay and once after it.
                DortaRo.Common.Log.WriteLogs(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "",
                        "", MyTradeList_temp.Rows.Count + "重新下载" + DelCount_Fail.ToString(), filepath_base + "\\守护重新下载订单", false);
                ExcuteFailRequest(dtFail, MyTradeList_temp, "订单下载");
                DortaRo.Common.Log.WriteLogs(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "",
                "", MyTradeList_temp.Rows.Count + "重新下载" + DelCount_Fail.ToString(), filepath_base + "\\守护重新下载订单", false);             

                ParameterizedThreadStart[] threadchilds = new ParameterizedThreadStart[ThreadNum];
                Thread[] Threadsub = new Thread[ThreadNum];
                int i = 0;

                // Worker i starts at row i. With ThreadNum 3, for example, worker 1 handles rows
                // 1, 4, 7 and so on.
                for (; i < ThreadNum; i++)
                {
                    threadchilds[i] = new ParameterizedThreadStart(GetTradeInfo);
                    Threadsub[i] = new Thread(threadchilds[i]);
                    Threadsub[i].IsBackground = true;
                    Threadsub[i].Start(i);
                }
                i = 0;
                // Joins every live worker, so the method returns only after all detail rows have
                // been processed.
                for (; i < ThreadNum; i++)
                {
                    if (Threadsub[i].IsAlive)
                    {
                        Threadsub[i].Join();
                    }
                }
            }
            catch (Exception err)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", err.ToString(), filepath_base + "\\运行错误", false);
            }
        }

        /// <summary>
        /// Worker body for the detail stage. Starting at the index in o, it steps through
        /// MyTradeList_temp by ThreadNum and fetches taobao.trade.fullinfo.get for each tid. It
        /// tags special orders, parses the trade and its items into thread-local clone tables,
        /// adjusts amounts, and merges each row into the shared tables under Lock. It stops early
        /// once authorization is lost.
        /// </summary>
        public void GetTradeInfo(object o)
        {
            try
            {
            string tid = null;
            // Thread-local clones keep parsing off the shared tables; they are cleared after every
            // merge.
            DataTable trade_temp = MyTradeList.Clone();
            DataTable tradeinfo_temp = MyTradeInfo.Clone();
            // Each worker owns its request dictionary because GetSingleTrade adds and removes tid
            // on the dictionary it is given.
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("app_key", app_key);
            req_parms.Add("session", session);
            req_parms.Add("fields", "buyer_nick, title, type, created, sid, tid, seller_rate, buyer_rate,trade_from,alipay_no,end_time,commission_fee,consign_time ,status , payment, discount_fee, adjust_fee, post_fee, total_fee, pay_time, end_time, modified, consign_time, buyer_obtain_point_fee, point_fee, real_point_fee, received_payment,cod_fee ,commission_fee, buyer_memo, seller_memo, alipay_no, buyer_message, pic_url, iid, num, price, buyer_alipay_no, receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, receiver_mobile, receiver_phone, buyer_email, seller_alipay_no, seller_mobile, seller_phone, seller_name, seller_email, available_confirm_fee, has_post_fee,cod_fee, cod_status, shipping_type, trade_memo,orders.title, orders.pic_path, orders.price, orders.num, orders.iid, orders.outer_iid,orders.cid,orders.outer_sku_id ,orders.sku_outer_id ,orders.item_outer_id , orders.refund_status, orders.status, orders.oid, orders.total_fee, orders.payment, orders.discount_fee, orders.adjust_fee,orders.num_iid ,orders.sku_properties_name, orders.is_oversold,orders.item_meal_name, item_memo,invoice_name,is_brand_sale,is_force_wlb,is_lgtype,step_trade_status,mark_desc,seller_cod_fee,buyer_cod_fee,promotion_details,service_orders,seller_flag");
            req_parms.Add("method", "taobao.trade.fullinfo.get");
            if(!string.IsNullOrEmpty(url_jump))
                req_parms.Add("url_jump", url_jump);
            StringBuilder slstore = new StringBuilder("");
            // o is the worker index boxed by GetTradesInfo.
            int i = int.Parse(o.ToString());
            while (i < MyTradeList_temp.Rows.Count)
            {
                try
                {               
                    DataRow drsec = trade_temp.NewRow(); 
                    tid = MyTradeList_temp.Rows[i]["订单编号"].ToString();

                    // Empty tids are skipped but still advance by the stride, so the loop keeps
                    // moving toward its end.
                    if (string.IsNullOrEmpty(tid))
                    {
                        i += ThreadNum;
                        continue;
                    }

                    // Checked once per row, so the other workers stop at their next row after any
                    // of them sees the authorization message.
                    if (!CanContinue)
                    {
                        return;
                    }

                    // canVisitTradeItem 0 asks for a single fetch; any other value asks
                    // GetSingleTrade for two matching fetches.
                    bool IsCompareStore = true;
                    if (canVisitTradeItem ==0)
                        IsCompareStore = false;
                    string strgetorder = GetSingleTrade("taobao.trade.fullinfo.get", req_parms, tid, secrets, fileName2, filename_detail, IsCompareStore);
                    if (strgetorder.Contains(CanContinueMsg))
                    {
                        CanContinue = false;
                        return;
                    }

                    slstore.Remove(0, slstore.Length);
                   
                    slstore.Append(strgetorder);
                    //完整订单详情下载

                    if (DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "is_force_wlb") == DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "is_brand_sale")
                        && DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "is_force_wlb") == "true")
                    {
                        // Reached when is_force_wlb and is_brand_sale are both "true". Such orders
                        // are marked 品牌特卖 (brand sale) and get no wlb lookup.
                        drsec["特殊订单"] = "品牌特卖";
                    }
                    else
                    {
                        if (canVisitWlbIS == 1)
                        {
                            // The wlb lookup runs unless the probe marked access as refused (-1).
                            // A reply containing <wlb_order> marks the order 物流宝发货.
                            if (!(canVisitWlb < 0))
                            {
                                string xml_wlb = GetWlbTrade(tid);
                                if (xml_wlb.Contains("<wlb_order>"))
                                {
                                    drsec["特殊订单"] = "物流宝发货";
                                }
                            }
                        }
                    }

                    // ParseXml fills drsec through TradeDic and item rows in tradeinfo_temp
                    // through ItemDic from the trade and order nodes, with tid as the 订单编号 key.
                    DortaRo.EdbDataCheck.ParseXml(drsec, tradeinfo_temp, slstore.ToString(), "trade", "order", TradeDic, ItemDic, tid, "订单编号");
                
                    // The special-order tag goes in front of the remark: tag 品牌特卖 with remark abc
                    // becomes $$$品牌特卖:abc.
                    if (!string.IsNullOrEmpty(drsec["特殊订单"].ToString()))
                    {
                        drsec["订单备注"] = "$$$" + drsec["特殊订单"] + ":" + drsec["订单备注"];
                    }

                    float afterCut_fee = 0;

                    // listItemcount marks where the service rows start, so only rows added by the
                    // second ParseXml get 是否服务 = 是.
                    if (canServiceTypeProduct=="1")
                    {
                        if (slstore.ToString().Contains("<service_orders"))
                        {
                            int listItemcount = tradeinfo_temp.Rows.Count;
                            DortaRo.EdbDataCheck.ParseXml(drsec, tradeinfo_temp, slstore.ToString(),
                                "trade", "service_order", TradeDic, ItemServiceDic, tid, "订单编号");

                            for (int j = listItemcount; j < tradeinfo_temp.Rows.Count; j++)
                            {
                                tradeinfo_temp.Rows[j]["是否服务"] = "是";
                            }
                        }
                    }
                    else
                    {
                        // Service orders are not kept as items here; each one's payment times num
                        // is subtracted from 买家实际支付金额. Example: paid 100.00 with one service of
                        // payment 5 and num 2 gives 100 - 10 = 90.00. A missing payment counts as
                        // 0 and a missing num as 1.
                        XmlNodeList listItem = DortaRo.EdbDataCheck.GetNodeList(slstore.ToString(), "service_order");
                        foreach (XmlNode NodesItem in listItem)
                        {
                            int num = 1;
                            float fee = 0;
                            if (NodesItem.SelectSingleNode("payment") != null)
                            {
                                fee = float.Parse(NodesItem.SelectSingleNode("payment").InnerText);
                            }
                            if (NodesItem.SelectSingleNode("num") != null)
                            {
                                num = int.Parse(NodesItem.SelectSingleNode("num").InnerText);
                            }
                            afterCut_fee += fee * num;
                        }
                        drsec["买家实际支付金额"] = (float.Parse(drsec["买家实际支付金额"].ToString()) - afterCut_fee).ToString("0.00");
                    }
                

                    // A non-empty mark_desc is put in front of the remark as $$$异常订单：text, so a
                    // remark can carry both tags.
                    if (slstore.ToString().Contains("<mark_desc>"))
                    {
                        string mdesc = DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "mark_desc");
                        if (!string.IsNullOrEmpty(mdesc))
                        {
                            DortaRo.EdbDataCheck.UpdateRowSource(drsec, "$$$异常订单：" + mdesc + "," + drsec["订单备注"].ToString(), "订单备注");
                        }
                    }

                    
                    //优惠券金额
                    string Argument = "0.00";
                    // Only promotion_detail nodes named 店铺优惠券 (shop coupon) count. If several
                    // match, the last discount_fee wins; with none, the value stays 0.00.
                    if (slstore.ToString().Contains("<promotion_detail>"))
                    {
                        XmlNodeList listITem = DortaRo.EdbDataCheck.GetNodeList(slstore.ToString(), "promotion_detail");

                        foreach (XmlNode NodesItem in listITem)
                        {
                            string promotion_name = "";
                            if (NodesItem.SelectSingleNode("promotion_name") != null)
                            {
                                promotion_name = NodesItem.SelectSingleNode("promotion_name").InnerText;
                            }
                            if (promotion_name == "店铺优惠券")
                            {
                                if (NodesItem.SelectSingleNode("discount_fee") != null)
                                {
                                    Argument = NodesItem.SelectSingleNode("discount_fee").InnerText;
                                }
                            }
                        }
                    }
                    drsec["优惠券金额"] = Argument;
                    slstore.Remove(0, slstore.Length);
                    // Buyer messages longer than 500 characters are cut to their first 500.
                    if (!string.IsNullOrEmpty(drsec["买家留言"].ToString()))
                        if (drsec["买家留言"].ToString().Length > 500)
                            drsec["买家留言"] = drsec["买家留言"].ToString().Substring(0, 500);
                    trade_temp.Rows.Add(drsec);
                    // The stride advance happens after the row is added, and the catch below
                    // advances too, so a failing row is not retried.
                    i += ThreadNum;
                }
                catch (Exception e)
                {
                    // A failing row is logged with its tid and reply, and both temp tables are
                    // emptied so the merge below adds nothing for it.
                    DortaRo.Common.Log.WriteLogs("", "", "", "错误信息:" + e.ToString() + "订单编号:" + tid + " 返回数据：" + slstore.ToString(), filename + "\\单条获取数据错误", false);
                    trade_temp.Clear();
                    tradeinfo_temp.Clear();
                    i += ThreadNum;
                }
                try
                {
                    // The merge runs after every row, success or not, and takes Lock because all
                    // workers write to MyTradeList and MyTradeInfo.
                    lock (Lock)
                    {
                        DataTableMergre(MyTradeList, trade_temp, MyTradeInfo, tradeinfo_temp, "订单编号");
                    }
                }
                catch (Exception err)
                {
                    DortaRo.Common.Log.WriteLogs("", "", "", "下载解析订单编号明细," + err.ToString(), filepath_base + "\\运行错误", false);
                }
                finally
                {
                    // Clearing in finally keeps a row from being merged a second time with the
                    // next one.
                    trade_temp.Clear();
                    tradeinfo_temp.Clear();
                }
            }
            }
            catch (Exception err)
            {
                // Failures outside the per-row handlers end this worker; the log entry ends with
                // the app key.
                string useage = "";
                string useage2 = "";
                string useage3 = "";

                DortaRo.Common.Log.WriteLogs(useage, useage2, useage3,
"ElraTec.GetTradeInfo:" + err.ToString() + "\r\nMessage" + err.Message
                                        + "\r\nInnerException" + (err.InnerException == null ? "" : err.InnerException.ToString())
                                        + "\r\nSource" + err.Source
                                        + "\r\nStackTrace" + err.StackTrace
                                        + "\r\nTargetSite" + err.TargetSite
                                        + "\r\n" + app_key, Application.StartupPath + "\\rundebug.log", false);
            }
        }

        /// <summary>
        /// Parses one trade XML fragment from a list reply into the shared tables. It applies the
        /// same special-order, service-order, remark, coupon and message rules as GetTradeInfo and
        /// merges under Lock. It differs in three ways: isUseWlb also gates the wlb lookup, keyCol
        /// names the key column, and an RDSTime node supplies 入库时间. The caller supplies both temp
        /// tables, and they are cleared here after the merge so the caller can reuse them.
        /// </summary>
        private void splitTrade(DataTable trade_temp, string value, string tid, string keyCol, DataTable tradeinfo_temp)
        {
            StringBuilder slstore = new StringBuilder("");
            try
            {
                DataRow drsec = trade_temp.NewRow();

                slstore.Append(value);

                if (DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "is_force_wlb") == DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "is_brand_sale")
                    && DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "is_force_wlb") == "true")
                {
                    drsec["特殊订单"] = "品牌特卖";
                }
                else
                {
                    if (canVisitWlbIS == 1){
                        if ( isUseWlb)
                        {
                            // The wlb lookup here also needs isUseWlb, which starts as true and is
                            // not changed in this class.
                            if (!(canVisitWlb < 0))
                            {
                                string xml_wlb = GetWlbTrade(tid);
                                if (xml_wlb.Contains("<wlb_order>"))
                                {
                                    drsec["特殊订单"] = "物流宝发货";
                                }
                            }
                        }
                    }
                }

                DortaRo.EdbDataCheck.ParseXml(drsec, tradeinfo_temp, slstore.ToString(), "trade", "order", TradeDic, ItemDic, tid, keyCol);
                if (!string.IsNullOrEmpty(drsec["特殊订单"].ToString()))
                {
                    drsec["订单备注"] = "$$$" + drsec["特殊订单"] + ":" + drsec["订单备注"];
                }

                // When the fragment has an RDSTime node, its jdp_modified text overwrites 入库时间.
                if (slstore.ToString().Contains("RDSTime"))
                {
                    drsec["入库时间"] = DortaRo.EdbDataCheck.GetNodeList(slstore.ToString(), "RDSTime").Item(0).SelectSingleNode("jdp_modified").InnerText;
                }
                float afterCut_fee = 0;
                if (canServiceTypeProduct == "1")
                {
                    if (slstore.ToString().Contains("<service_orders>"))
                    {
                        int listItemcount = tradeinfo_temp.Rows.Count;
                        DortaRo.EdbDataCheck.ParseXml(drsec, tradeinfo_temp, slstore.ToString(),
                            "trade", "serviceorder", TradeDic, ItemServiceDic, tid, keyCol);
                        for (int j = listItemcount + 1; j <= tradeinfo_temp.Rows.Count; j++)
                        {
                            tradeinfo_temp.Rows[j]["是否服务"] = "是";
                        }
                    }
                }
                else
                {
                    XmlNodeList listItem = DortaRo.EdbDataCheck.GetNodeList(slstore.ToString(), "service_order");
                    foreach (XmlNode NodesItem in listItem)
                    {
                        int num = 1;
                        float fee = 0;
                        if (NodesItem.SelectSingleNode("payment") != null)
                        {
                            fee = float.Parse(NodesItem.SelectSingleNode("payment").InnerText);
                        }
                        if (NodesItem.SelectSingleNode("num") != null)
                        {
                            num = int.Parse(NodesItem.SelectSingleNode("num").InnerText);
                        }
                        afterCut_fee += fee * num;
                    }
                    // Same subtraction as in GetTradeInfo: payment times num for each
                    // service_order, with 0 and 1 as defaults.
                    drsec["买家实际支付金额"] = (float.Parse(drsec["买家实际支付金额"].ToString()) - afterCut_fee).ToString("0.00");
                }

                if (slstore.ToString().Contains("<mark_desc>"))
                {
                    string mdesc = DortaRo.Common.DataHelper.GetNodeText(slstore.ToString(), "mark_desc");
                    if (!string.IsNullOrEmpty(mdesc))
                    {
                        DortaRo.EdbDataCheck.UpdateRowSource(drsec, "$$$异常订单：" + mdesc + "," + drsec["订单备注"].ToString(), "订单备注");
                    }
                }


                //优惠券金额
                string Argument = "0.00";
                if (slstore.ToString().Contains("<promotion_detail>"))
                {
                    XmlNodeList listITem = DortaRo.EdbDataCheck.GetNodeList(slstore.ToString(), "promotion_detail");

                    foreach (XmlNode NodesItem in listITem)
                    {
                        string promotion_name = "";
                        if (NodesItem.SelectSingleNode("promotion_name") != null)
                        {
                            promotion_name = NodesItem.SelectSingleNode("promotion_name").InnerText;
                        }
                        if (promotion_name == "店铺优惠券")
                        {
                            if (NodesItem.SelectSingleNode("discount_fee") != null)
                            {
                                Argument = NodesItem.SelectSingleNode("discount_fee").InnerText;
                            }
                        }
                    }
                }
                drsec["优惠券金额"] = Argument;
                slstore.Remove(0, slstore.Length);
                if (!string.IsNullOrEmpty(drsec["买家留言"].ToString()))
                    if (drsec["买家留言"].ToString().Length > 500)
                        drsec["买家留言"] = drsec["买家留言"].ToString().Substring(0, 500);
                trade_temp.Rows.Add(drsec);
            }
            catch (Exception e)
            {
                // On an error drsec is never added, so the merge below carries only rows already
                // placed in the temp tables.
                DortaRo.Common.Log.WriteLogs("", "", "", "错误信息:" + e.ToString() + "订单编号:" + tid + " 返回数据：" + slstore.ToString(), filename + "\\单条获取数据错误", false);
            }
            try
            {
                lock (Lock)
                {
                    DataTableMergre(MyTradeList, trade_temp, MyTradeInfo, tradeinfo_temp, keyCol);
                }
            }
            catch (Exception err)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", "下载解析" + keyCol + "明细," + err.ToString(), filepath_base + "\\运行错误", false);
            }
            finally
            {
                trade_temp.Clear();
                tradeinfo_temp.Clear();
            }
        }


        /// <summary>
        /// Fetches one trade detail. The secrets, fileName2 and filename_detail parameters shadow
        /// the fields. req_parms is used in place, since Tradereq is the same dictionary, so tid is
        /// removed before it is added and again before returning. Without IsCompare it returns one
        /// RetryApi reply. With IsCompare it fetches two replies and returns the first pair
        /// stringCompare accepts, or an empty string after retryMax rounds.
        /// </summary>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, string secrets, string fileName2, string filename_detail, bool IsCompare)
        {
            Dictionary<string, string> Tradereq = req_parms;
            req_parms.Remove("tid");
            Tradereq.Add("tid", tid);
            string stacError = null;
            if (!IsCompare)
            {
                if (isrdsproject)
                {
                    Tradereq["url_jump"] = rds_addserver;
                }
                string r = TaobaoJsonRestClient.RetryApi(Tradereq, "", method, retryMax, secrets,
                             fileName2, filename_detail, "tid", out stacError, out isInvalidKey);
                // Posts the reply and error text to the progress handler under the detail-step
                // label.
                DortaRo.EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, stacError, r);
                req_parms.Remove("tid");
                return r;
            }
            else
            {
                // Two fetches per round. Example with retryMax 3: two initial calls, then up to
                // three rounds of comparing and fetching two more, so at most eight requests.
                StringBuilder strSb = new StringBuilder("");
                StringBuilder strSb2 = new StringBuilder("");
                if (isrdsproject)
                {
                    Tradereq["url_jump"] = rds_addserver;
                }
                strSb.Append(TaobaoJsonRestClient.RetryApi(Tradereq, "", method, retryMax, secrets,
                             fileName2, filename_detail, "tid", out stacError, out isInvalidKey));
                strSb2.Append(TaobaoJsonRestClient.RetryApi(Tradereq, "", method, retryMax, secrets,
                             fileName2, filename_detail, "tid", out stacError, out isInvalidKey));
                for (int i = 0; i < retryMax; i++)
                {
                    // stringCompare gets the marker <!-- along with the two replies. A match
                    // returns the first reply and reports the round count.
                    if (DortaRo.EdbDataCheck.stringCompare(strSb.ToString(), strSb2.ToString(), "<!--"))
                    {
                        req_parms.Remove("tid");
                        DortaRo.EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, stacError, strSb.ToString());
                        return strSb.ToString();
                    }
                    strSb.Remove(0, strSb.Length);
                    strSb2.Remove(0, strSb2.Length);
                    strSb.Append(TaobaoJsonRestClient.RetryApi(Tradereq, "", method, retryMax, secrets,
                               fileName2, filename_detail, "tid", out stacError, out isInvalidKey));
                    strSb2.Append(TaobaoJsonRestClient.RetryApi(Tradereq, "", method, retryMax, secrets,
                             fileName2, filename_detail, "tid", out stacError, out isInvalidKey));
                    // Each unmatched pair is written to the 重试数据 log under filepath.
                    Log.WriteLogs(tid, strSb.ToString(), "::", strSb2.ToString(), filepath + "\\重试数据", false);
                }
                DortaRo.EdbDataCheck.downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, stacError, strSb.ToString());
                req_parms.Remove("tid");
            }
            // Reached only when no pair matched; callers then receive an empty string.
            return "";
        }

        /// <summary>
        /// Asks taobao.wlb.tradeorder.get about one tid, with trade_type TAOBAO, and returns the
        /// raw reply; callers only test it for &lt;wlb_order&gt;. It builds a fresh dictionary, so
        /// it does not touch the caller's request, and it routes through url_jump even in RDS mode.
        /// </summary>
        public string GetWlbTrade(string tid)
        {
            string method = "taobao.wlb.tradeorder.get";
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("app_key", app_key);
            req_parms.Add("session", session);
            req_parms.Add("method", method);
            req_parms.Add("trade_type", "TAOBAO");
            req_parms.Add("trade_id", tid);
            if(!string.IsNullOrEmpty(url_jump))
                req_parms.Add("url_jump", url_jump);

            string stacError = null;
            string r = TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets
                                , fileName2, filename_detail, "tid",out stacError, out isInvalidKey);
            return r;
        }


        /// <summary>
        /// Splits a list reply into its subtask nodes and hands each node's XML and tid to
        /// splitTrade. The two clone tables are created once per reply and reused, because
        /// splitTrade clears them after each merge. A reply with no subtask nodes adds nothing.
        /// </summary>
        private void SplitTradeInfo(string sb)
        {
            XmlNodeList listTradeInfo = DortaRo.EdbDataCheck.GetNodeList(sb, "subtask");
            DataTable trade_temp = MyTradeList.Clone();
            DataTable tradeinfo_temp = MyTradeInfo.Clone();

            foreach (XmlNode NodesItem in listTradeInfo)
            {
                string tid = DortaRo.EdbDataCheck.GetnodeValue(NodesItem.OuterXml, "tid");
                splitTrade(trade_temp, NodesItem.OuterXml, tid, "订单编号", tradeinfo_temp);
            }
        }

        /// <summary>
        /// Worker for a list download split across threads. obj is the array built by VOIThread:
        /// request template, is_Guard, configuration row, worker index and tag. Worker i requests
        /// pages i*Threadpage+1 through (i+1)*Threadpage; with Threadpage 100, worker 2 covers
        /// pages 201 to 300. It stops early on the authorization message or a zero-result page.
        /// Replies are parsed with SplitTradeInfo unless is_Guard is set, in which case they are
        /// only logged.
        /// </summary>
        private void GetTradeExtend(object obj)
        {
            int i = 0;
            try
            {
                object[] objAry = (object[])obj;
                Dictionary<string, string> req_parms = (Dictionary<string, string>)objAry[0];
                // The template is copied because every worker receives the same dictionary object
                // and each one changes page_no, url, nick, rdsid, method and stac.
                Dictionary<string, string> req_parms2 = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> key in req_parms)
                {
                    req_parms2.Add(key.Key, key.Value);
                }
                bool is_Guard = (bool)objAry[1];
                DataRow dr = (DataRow)objAry[2];
                i = (int)objAry[3];
                string stac = (string)objAry[4];
                int len2 = 0;               

                string split_Time = (i * Threadpage + 1).ToString();
                for (int index = 0; index < Threadpage; index++)
                {
                    try
                    {
                        string stacError = null;
                        // Page numbers are 1-based: index 0 of worker 0 is page 1.
                        req_parms2["page_no"] = (i * Threadpage + 1 + index).ToString();
                        if (isrdsproject)
                        {
                            // In RDS mode url_jump keeps the configured endpoint, while url
                            // carries the RDS server.
                            req_parms2["url_jump"] = url_jump;
                            if (!req_parms2.ContainsKey("url"))
                            {
                                req_parms2.Add("url", rds_addserver);
                            }
                            else
                            {
                                req_parms2["url"] = rds_addserver;
                            }
                            if (!req_parms2.ContainsKey("nick"))
                            {
                                req_parms2.Add("nick", nick);
                            }
                            if (!req_parms2.ContainsKey("rdsid"))
                            {
                                req_parms2.Add("rdsid", rdsid);
                            }
                        }
                        if (!req_parms2.ContainsKey("method"))
                            req_parms2.Add("method", "taobao_trades_extend_get");
                        else
                            req_parms2["method"] = "taobao_trades_extend_get";

                        // stac labels the request with the worker number, the page and the
                        // caller's tag.
                        req_parms2["stac"] = "线程" + i + "取值页数" + req_parms2["page_no"].ToString() + stac;
                        StringBuilder sb = new StringBuilder("");

                        sb.Append(TaobaoJsonRestClient.RetryApi(req_parms2, "",
                      "taobao_trades_extend_get" + i + "取值" + (i * Threadpage + 1 + index).ToString() + stac, retryMax, secrets, filename, filename_list, null, out stacError, out isInvalidKey));
                        // Clearing CanContinue also stops the detail workers at their next row.
                        if (sb.ToString().Contains(CanContinueMsg))
                        {
                            CanContinue = false;
                            break;
                        }

                        // A zero-result page means this slice is past the last trade, so the
                        // worker skips its remaining pages.
                        if (sb.ToString().Contains("<total_results>0</total_results>"))
                        {
                            break;
                        }
                        // Replies of 10 characters or fewer are treated as empty and not parsed.
                        if (sb.Length > 10)
                        {
                            if (!is_Guard)
                            {
                                SplitTradeInfo(sb.ToString());
                            }
                            else
                            {
                                DortaRo.Common.Log.WriteLogs("淘宝订单守护", "", "淘宝订单守护", "开始时间：" + dr["开始时间"].ToString()
                                                                                                  + "订单状态:" + dr["单据状态"]
                                                                                              , filename + "\\淘宝守护", false);
                            }
                            sb.Remove(0, sb.Length);
                        }

                        req_parms2.Remove("page_no");
                        len2++;
                    }
                    catch (Exception err)
                    {
                        // A failing page is logged and skipped, and the loop moves on to the next
                        // page.
                        DortaRo.Common.Log.WriteLogs("1", "", "", err.ToString(), filename_list + "_记录URLcuowu", false);
                        req_parms2.Remove("page_no");
                        len2++;
                    }
                }
            }
            catch (Exception err)
            { 
            
            // Errors outside the page loop, such as a wrong element type in obj causing an
            // InvalidCastException, end the worker and are logged.
            string useage = "";
            string useage2 = "";
            string useage3 = "";

            DortaRo.Common.Log.WriteLogs(useage, useage2, useage3,
"ElraTec.GetTradeInfo:" + err.ToString() + "\r\nMessage" + err.Message
                                        + "\r\nInnerException" + (err.InnerException == null ? "" : err.InnerException.ToString())
                                        + "\r\nSource" + err.Source
                                        + "\r\nStackTrace" + err.StackTrace
                                        + "\r\nTargetSite" + err.TargetSite
                                        + "\r\n" + app_key, Application.StartupPath + "\\rundebug.log", false);
            }

        }
       
        /// <summary>
        /// Estimates how many worker slices hold data by probing one-record pages at steps of
        /// Threadpage * page_size. Probe i asks for page_no i*10000 with page_size 1. Probing stops
        /// at a zero-result reply, at a reply without &lt;/total_results&gt;, or when i reaches
        /// 200. It returns the last probe number: data at probes 1 and 2 and none at 3 gives 3. The
        /// caller's dictionary is changed in place.
        /// </summary>
        private int NumThread(Dictionary<string, string> req_parms)
        {
            int maxpage = 200;
            int i = 1;
            int j = 0;
            bool flag = true;

            // strbAry is not cleared between probes, so each check looks at every reply so far,
            // not just the latest one.
            StringBuilder strbAry = new StringBuilder("");
            //超过页码查询不到了跳出循环
            while (maxpage > i && i > 0 && flag)
            {
                // With page_size 1, page_no acts as a record position, so probe i checks whether
                // record i*10000 exists.
                req_parms["page_size"] = "1";
                j = i * Threadpage * page_size;
                req_parms["page_no"] = j.ToString();
                if (isrdsproject)
                {
                    if (!req_parms.ContainsKey("url"))
                    {
                        req_parms.Add("url", rds_addserver);
                    }
                    else
                    {
                        req_parms["url"] = rds_addserver;
                    }
                    if (!req_parms.ContainsKey("nick"))
                    {
                        req_parms.Add("nick", nick);
                    }
                    if (!req_parms.ContainsKey("rdsid"))
                    {
                        req_parms.Add("rdsid", rdsid);
                    }
                }
                if (!req_parms.ContainsKey("method"))
                    req_parms.Add("method", "taobao_trades_extend_get");
                else
                    req_parms["method"] = "taobao_trades_extend_get";

                req_parms["stac"] = "线程" + i + "计算页数" + j;

                string stacError = null;
                strbAry.Append(TaobaoJsonRestClient.RetryApi(req_parms, "",
                    "taobao_trades_extend_get--&&" + i + "计算" + j, retryMax, secrets, filename
                    , filename_list, null, out stacError, out isInvalidKey));

                //如果没有响应数据直接停止。
                if (strbAry.ToString().Contains("<total_results>0</total_results>"))
                {
                    flag = false;
                }
                //如果没有返回"</total_results>"直接停止
                if (!strbAry.ToString().Contains("</total_results>"))
                {
                    flag = false;
                }
                i++;
            }

            return i - 1;
        }

        /// <summary>
        /// Starts ThreadNum background GetTradeExtend workers, with the parameter shadowing the
        /// inherited ThreadNum. Each worker gets the shared request dictionary, is_Guard, the row,
        /// the tag and its own index, and the method then joins every live one. Exceptions while
        /// starting or joining are logged.
        /// </summary>
        private void VOIThread(int ThreadNum, Dictionary<string, string> req_parms, bool is_Guard, DataRow dr,string stac)
        {
            try
            {
                ParameterizedThreadStart[] allThreadChild = new ParameterizedThreadStart[ThreadNum];
                Thread[] allThread = new Thread[ThreadNum];

                int i = 0;
                for (; i < ThreadNum; i++)
                {
                    // The array is boxed as one object because ParameterizedThreadStart takes a
                    // single argument; GetTradeExtend unpacks it by position.
                    object objAry = new object[] { req_parms, is_Guard, dr, i, stac };
                    allThreadChild[i] = new ParameterizedThreadStart(GetTradeExtend);
                    allThread[i] = new Thread(allThreadChild[i]);
                    allThread[i].IsBackground = true;
                    allThread[i].Start(objAry);
                }
                i = 0;
                for (; i < ThreadNum; i++)
                {
                    if (allThread[i].IsAlive)
                    {
                        allThread[i].Join();
                    }
                }
            }
            catch(Exception err){
                DortaRo.Common.Log.WriteLogs("1", "", "", err.ToString(), filename + "_记录ThearURL", false);
            }
        }
    }


}
