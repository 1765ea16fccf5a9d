/*
 * Downloads Taobao orders for one shop row. TradeInit reads credentials and RDS settings from the
 * row, and GetPageSplit or GetTrade check authorization and probe the total order count. GetTrade
 * then walks the list pages from the end page down to the start page, collecting order numbers
 * into MyTradeList_temp. Unless in guard mode, GetTradesInfo starts ThreadNum worker threads; each
 * runs GetTradeInfo over every ThreadNum-th row, fetches the full order through GetSingleTrade,
 * parses it into its own tables and merges them into MyTradeList and MyTradeInfo under Lock.
 * GetTradeClient and GetTradeByTid reuse the same worker path for a buyer search, one order number
 * or a given list. The methods share instance state (credentials, the working tables, the field
 * maps built by Dic, and the CanContinue and isInvalidKey stop signals), so Dic and TradeInit must
 * run before the workers start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DortaRo.Common;
using EldaDor_TaoBao;

namespace ElraTec
{
    /// <summary>
    /// 下载淘宝订单
    /// </summary>
    public class Trade : DortaRo.ZendazoDataCheck, DortaRo.ITrade
    {
        #region Var
        /// <summary>
        /// Rows per list page, and the divisor for page counts: 250 orders give (250 + 99) / 100 =
        /// 3 pages.
        /// </summary>
        private const int page_size = 100;
        /// <summary>
        /// Last list page to fetch. GetTrade reads it from the 结束页码 column, treats 0 as 9999, and
        /// lowers it to the real page count when the count probe reports fewer pages.
        /// </summary>
        private int page_Max_do = 999999;
        /// <summary>
        /// Page number sent with the count probe in GetTrade and GetPageSplit; nothing in this
        /// class changes it from 1.
        /// </summary>
        private int page_now = 1;
        /// <summary>
        /// Written only by GetPageSplit, from the probed total.
        /// </summary>
        private int page_Max = 999999;
        /// <summary>
        /// Step labels passed to the progress and message handler: step1 for list pages, step2 for
        /// order details.
        /// </summary>
        private const string step1 = "订单列表下载中";
        private const string step2 = "订单详情下载中";
        /// <summary>
        /// Maps local list column names to the API fields AddList reads for list rows. GetTrade or
        /// GetTradeClient fills it only while it is empty, and later calls on this instance reuse
        /// it.
        /// </summary>
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();
        /// <summary>
        /// Signing secret read in TradeInit. It is removed from the request dictionary and passed
        /// to RetryApi as a separate argument instead.
        /// </summary>
        private string secrets;//secret_key
        private string app_key;
        private string seller_nick;
        private string session;
        /// <summary>
        /// Optional jump address from InitTradeList; the detail and WLB requests add it only when
        /// it is non-empty.
        /// </summary>
        private string url_jump;

        /// <summary>
        /// Worker threads fill these shared tables through DataTableMergre while holding Lock.
        /// GetTrade, GetTradeClient and GetTradeByTid recreate them from DataSchemas before each
        /// download.
        /// </summary>
        private DataTable MyTradeList;//存储查询到的订单列表
        private DataTable MyTradeList_temp;//临时存储，用做列表搜索后还需要查询订单明细
        private DataTable MyTradeInfo;//存储查询到的订单详情
        /// <summary>
        /// Log path for detail requests, built from filepath in TradeInit.
        /// </summary>
        private string fileName2;
        /// <summary>
        /// Lock object for merges into MyTradeList and MyTradeInfo; because it is public, code
        /// outside this class can lock on the same object.
        /// </summary>
        public string Lock = "LOCK";//线程锁
        /// <summary>
        /// -1 不能访问 0 未访问 1 可访问
        /// </summary>
        private int canVisitWlb = 0;
        /// <summary>
        /// 1 when the row's 启用物流宝发货 column is "1". Only GetPageSplit sets it; otherwise it keeps
        /// its starting value of 1.
        /// </summary>
        private int canVisitWlbIS = 1;
        /// <summary>
        /// 1 makes GetSingleTrade fetch each order twice and compare the replies. Only GetPageSplit
        /// sets it, from 启用明细对比.
        /// </summary>
        private int canVisitTradeItem = 1;
        /// <summary>
        /// Set from 是否导入服务类产品 in TradeInit. "1" imports service orders as detail rows; any other
        /// value subtracts their cost from the buyer payment instead.
        /// </summary>
        private string canServiceTypeProduct = "0";

        /// <summary>
        /// Field maps built by Dic for the order head, order items, contract phone data and service
        /// orders, used by ParseXml and AddInfo.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        private Dictionary<string, string> wtverticalDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemServiceDic = new Dictionary<string, string>();
        private string nick;
        /// <summary>
        /// Turned on by TradeInit when the row enables RDS. Nothing here turns it off again, so it
        /// stays on for later calls on the same instance.
        /// </summary>
        private bool isrdsproject = false;
        private string rds_addserver = "";
        private string rdsid = "";
        /// <summary>
        /// Invalid-key text written by RetryApi in the search, failed-request, detail, contract and
        /// WLB calls. Any non-empty value stops ExcuteFailRequest and the workers, and
        /// GetTradeByTid returns it as the error.
        /// </summary>
        private string isInvalidKey = string.Empty;
        #endregion
        #region 分页方法
        /// <summary>
        /// 初始化查询订单参数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // The file names below are built from filepath and filepath_base, read after Set has
            // run.
            Set(dr, "订单下载", runbatch);
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            //获取订单分页所有参数
            Dictionary<string, string> req_parms = Init.InitTradeList(dr);
            // Each TryGetValue overwrites its field, with null when the key is missing.
            req_parms.TryGetValue("secrets", out secrets);
            req_parms.TryGetValue("app_key", out app_key);
            req_parms.TryGetValue("seller_nick", out seller_nick);
            req_parms.TryGetValue("session", out session);
            req_parms.TryGetValue("url_jump", out url_jump);
            //获取是否使用RDS连接参数
            if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid"))
            {
                nick = dr["旺旺ID"].ToString().Trim();
                if (!string.IsNullOrEmpty(nick))
                {
                    //淘宝RDS服务器地址
                    rds_addserver = dr["RDS服务器"].ToString().Trim();
                    //淘宝指配的item_id
                    rdsid = dr["rdsid"].ToString().Trim();
                    string isUse = dr["是否启用"].ToString().Trim();
                    string issame = dr["是否激活"].ToString().Trim();
                    // RDS is enabled only when 是否启用 is exactly "1" and both the server and rdsid
                    // are non-empty; a blank nick skips the whole check.
                    if (isUse == "1" && !string.IsNullOrEmpty(rds_addserver) && !string.IsNullOrEmpty(rdsid))
                    {
                        isrdsproject = true;
                    }
                }
            }
            // Without this column the previous value stays, which is "0" on a new instance.
            if (dr.Table.Columns.Contains("是否导入服务类产品"))
            {
                 canServiceTypeProduct = dr["是否导入服务类产品"].ToString().Trim();
            }
            return req_parms;
        }

        /// <summary>
        /// Checks authorization and WLB access, probes the total order count with one list call,
        /// and hands the total to PageSplit. When any step sets errmsg, it returns an empty
        /// dictionary with both split times set to 0.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            // Both feature flags are updated only when their columns exist in the row.
            if (dr.Table.Columns.Contains("启用物流宝发货"))
            {
                if (dr["启用物流宝发货"].ToString() == "1")
                    canVisitWlbIS = 1;
                else
                    canVisitWlbIS = 0;
            }
            if (dr.Table.Columns.Contains("启用明细对比"))
            {
                if (dr["启用明细对比"].ToString() == "1")
                    canVisitTradeItem = 1;
                else
                    canVisitTradeItem = 0;
            }
            errmsg = null;
            //获取订单分页所有参数
            Dictionary<string, string> req_parms = Init.InitTradeList(dr);
            TradeInit(dr, "");
            //初始化公共参数
            req_parms.TryGetValue("secrets", out secrets);
            req_parms.TryGetValue("app_key", out app_key);
            req_parms.TryGetValue("seller_nick", out seller_nick);
            req_parms.TryGetValue("session", out session);
            req_parms.TryGetValue("url_jump", out url_jump);
            //建授权，只有建了授权才能使用RDS,所以这里先走一个
            if (dr.Table.TableName != "Table_AX")
            {
                object[] objtableinfo = dr.ItemArray;
                string is_check = "";
                DataTable dtrunCheck = DortaRo.Common.ExcuteSql.GetIsRunCheck(objtableinfo[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                // Authorization is rechecked when no stored record exists, when 启用建权 reads True,
                // or when the sync mode does not contain 增量.
                if (dtrunCheck.Rows.Count == 0 || dtrunCheck.Rows[0]["启用建权"].ToString() == "True" || !(dr["同步方式"].ToString().Contains("增量")))
                {
                    is_check = "True"; //这里修改为每次进入都是需要校验的
                }
                // RDS shops skip this check entirely.
                if (is_check == "True" && !isrdsproject)
                {
                    // CheckRight runs only when a stored record exists. With no record, errmsg
                    // stays null, the success write below is skipped and no check is made.
                    if (dtrunCheck.Rows.Count != 0)
                    {
                        DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.Trade ", filename + "\\建权请求记录", false);
                        Check.CheckRight(app_key, secrets, session, "", url_jump, out errmsg);
                    }
                    // Passing "1" records a successful check. It runs only when CheckRight set
                    // errmsg to exactly an empty string, not null.
                    if (errmsg == "")
                    {
                        DortaRo.Common.ExcuteSql.GetIsRunCheck(objtableinfo[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                Check.CheckRight(app_key, secrets, session, "", url_jump, out errmsg);
            }

            Dictionary<int, int> PageSplitList = new Dictionary<int, int>();

            if (!string.IsNullOrEmpty(errmsg))
            {
                split_TimeB = split_Time = 0;
                return PageSplitList;
            }

            // The WLB check runs while canVisitWlb is 0. Success sets 1; failure without an
            // invalid-key text sets -1; failure with such a text leaves 0, so the next call tries
            // again.
            if (canVisitWlbIS == 1)
            {
                string isInvalidKeyWlb = "";
                if (canVisitWlb == 0)
                {
                    var isWlbCheckSuccess = Check.CheckWlbRight(app_key, secrets, session, url_jump, out isInvalidKeyWlb);
                    if (isWlbCheckSuccess)
                        canVisitWlb = 1;
                    else if(string.IsNullOrEmpty(isInvalidKeyWlb))
                        canVisitWlb = -1;
                }
            }
            

            string method = null;
            req_parms.TryGetValue("method", out method);
            // The secret goes to RetryApi separately and is not sent as a request parameter.
            req_parms.Remove("secrets");
            StringBuilder result = new StringBuilder("");
            //下载一个分片订单实体

            if (!string.IsNullOrEmpty(status))
                req_parms.Add("status", status);
            string isInvalidKey = null;
            // Dictionary.Add throws on an existing key, so the parameters from InitTradeList must
            // not already hold page_no.
            req_parms.Add("page_no", page_now.ToString());

            // RDS requests replace url with the RDS server and add nick and rdsid only when they
            // are missing. The same block is repeated before each later list and detail call.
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
            // This probe allows ten times the usual retry count.
            result.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax * 10, secrets, filename, filename_list, null, out isInvalidKey, out errmsg));
            if (!string.IsNullOrEmpty(errmsg))
            {
                split_TimeB = split_Time = 0;
                return PageSplitList;
            }
            int total_results = 0;
            // Replies of ten characters or fewer count as empty, so total_results stays 0 and
            // PageSplit gets 0.
            if (result.Length > 10)
            {
                total_results = Gettotalcount(result.ToString(), "total_results");
                // Rounds up: 250 orders give 3 pages, 100 give 1, and 0 give 0.
                page_Max = (total_results + page_size - 1) / page_size;
                result.Remove(0, result.Length);
            }
            string splittype = string.Empty;
            // Only the 同步订单 operation type asks PageSplit for incremental splitting.
            if (dr["操作类型"].ToString() == "同步订单")
                splittype = "增量";
            PageSplitList = PageSplit(total_results, page_size, splittype, out split_Time, out split_TimeB);
            return PageSplitList;
        }
        /// <summary>
        /// Downloads one batch. It replays failed list requests, probes the order count, walks the
        /// list pages from the end page down to the start page, and then either fetches details for
        /// every listed order or, in guard mode, returns the bare list. It returns null with
        /// result.errmsg set on authorization, credential, API or unexpected errors.
        /// </summary>
        public DataSet GetTrade(DataRow dr, out DortaRo.Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            result = new DortaRo.Trade_Result();
            try
            {
                result.runmsg = null;
                //初始化方法参数
                Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
                result.filepath = filepath;
                FileIO.CreateFilePath(filepath);
                // Dic must run before the worker threads, which parse with TradeDic and ItemDic.
                Dic();

                //获取分页参数
                int tradelist_remaind;
                // Missing or zero page columns default to start page 1 and end page 9999.
                int.TryParse(getRowColValue(dr, "开始页码"), out tradelist_remaind);
                int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0)
                    page_Max_do = 9999;
                if (tradelist_remaind == 0)
                    tradelist_remaind = 1;

                req_parms.Add("page_size", page_size.ToString());
                result.filepath_base = filepath_base;

                //建授权，只有建了授权才能使用RDS,所以这里先走一个
                if (dr.Table.TableName != "Table_AX")
                {
                    object[] objtableinfo = dr.ItemArray;
                    string is_check = "";
                    DataTable dtrunCheck = DortaRo.Common.ExcuteSql.GetIsRunCheck(objtableinfo[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                    if (dtrunCheck.Rows.Count == 0 || dtrunCheck.Rows[0]["启用建权"].ToString() == "True" || !(dr["同步方式"].ToString().Contains("增量")))
                    {
                        is_check = "True"; //这里修改为每次进入都是需要校验的
                    }
                    // Same run-check logic as in GetPageSplit, with the outcome written to
                    // result.errmsg.
                    if (is_check == "True" && !isrdsproject)
                    {
                        if (dtrunCheck.Rows.Count != 0)
                        {
                            DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.Trade ", filename + "\\建权请求记录", false);
                            Check.CheckRight(app_key, secrets, session, "", url_jump, out result.errmsg);
                        }
                        if (result.errmsg == "")
                        {
                            DortaRo.Common.ExcuteSql.GetIsRunCheck(objtableinfo[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                        }
                    }
                }
                else
                {
                    Check.CheckRight(app_key, secrets, session, "", url_jump, out result.errmsg);
                }

                //传参
                string method = null;
                req_parms.TryGetValue("method", out method);
                // Any authorization error ends the download before the credential check below.
                if (!string.IsNullOrEmpty(result.errmsg))
                    return null;
                req_parms.Remove("secrets");
                result.errmsg = null;
                // A missing secret or app key returns the fixed message 授权码填写错误 without calling
                // the API.
                if (string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(app_key))
                {
                    result.errmsg = "授权码填写错误";
                    return null;
                }

                //下载失败的请求
                int DelCount = 0;
                // Requests that failed in an earlier run are read from 订单下载_use.txt and replayed
                // first. Their orders therefore land in MyTradeList_temp ahead of the fresh list
                // pages.
                DataTable dt = GetFailRequest(filepath_base + @"订单下载_use.txt", out DelCount);
                DataSet ds = new DataSet();
                // The three working tables are recreated on every call, so rows from an earlier
                // call on this instance are not carried over.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
                StringBuilder list_result = new StringBuilder("");

                // nodeDic keeps its entries across calls; the ContainsKey checks prevent
                // duplicate-key exceptions from Add.
                if (nodeDic.Count == 0)
                {
                    if (!nodeDic.ContainsKey("订单编号")) nodeDic.Add("订单编号", "tid");
                    if (!nodeDic.ContainsKey("买家会员名")) nodeDic.Add("买家会员名", "buyer_nick");
                    if (!nodeDic.ContainsKey("订单状态")) nodeDic.Add("订单状态", "status");
                    if (!nodeDic.ContainsKey("收货地址")) nodeDic.Add("收货地址", "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)");
                    if (!nodeDic.ContainsKey("收货人姓名")) nodeDic.Add("收货人姓名", "receiver_name");
                    if (!nodeDic.ContainsKey("联系电话")) nodeDic.Add("联系电话", "receiver_phone");
                    if (!nodeDic.ContainsKey("联系手机")) nodeDic.Add("联系手机", "receiver_mobile");
                    if (!nodeDic.ContainsKey("订单类型")) nodeDic.Add("订单类型", "type");
                }
                // Replay stops at the first request that sets an invalid-key message, and the
                // later logged requests are not replayed.
                ExcuteFailRequest(dt, MyTradeList_temp, "订单下载");

                //获取一共有多少订单
                int total_results = 0;
                if (!string.IsNullOrEmpty(status))
                    req_parms.Add("status", status);
                string isInvalidKey = null;
                req_parms.Add("page_no", page_now.ToString());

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
                // The count probe asks for one row per page. total_results does not depend on page
                // size, so pages are still counted at 100 per page. Guard mode requests the list
                // columns it will return; otherwise only tid is requested.
                req_parms["page_size"] = "1";
                if (is_Guard)
                    req_parms["fields"] = "tid,buyer_nick,status,type,receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, receiver_mobile, receiver_phone";
                else
                    req_parms["fields"] = "tid";
                list_result.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out isInvalidKey, out result.errmsg));
                if (!string.IsNullOrEmpty(result.errmsg))
                    return null;

                int page_Max_total = 0;
                if (list_result.Length > 10)
                {
                    total_results = Gettotalcount(list_result.ToString(), "total_results");//共有多少订单
                    page_Max_total = (total_results + page_size - 1) / page_size;//总页数
                }
                // The end page drops to the real page count: end page 9999 with 250 orders becomes
                // 3. A requested end page below the real count is kept.
                if (page_Max_total > 0 && page_Max_total < page_Max_do)
                    page_Max_do = page_Max_total;//总页数少于了当前页数
                // The buffer is cleared so that the next Append starts from an empty string.
                list_result.Remove(0, list_result.Length);

                //获取字段为0时，重试
                int nowRetry = 0;
                // The count probe is repeated only while the end page still holds 9999, and at
                // most retryMax times. Any error ends the whole download with no data set.
                while (page_Max_do == 9999 && retryMax > nowRetry)
                {
                    nowRetry++;
                    list_result.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out isInvalidKey, out result.errmsg));
                    if (!string.IsNullOrEmpty(result.errmsg))
                        return null;
                    if (list_result.Length > 10)
                    {
                        total_results = Gettotalcount(list_result.ToString(), "total_results");//共有多少订单
                        page_Max_total = (total_results + page_size - 1) / page_size;//总页数
                    }
                    if (page_Max_total > 0 && page_Max_total < page_Max_do)
                        page_Max_do = page_Max_total;//总页数少于了当前页数
                    list_result.Remove(0, list_result.Length);
                }

                // page_no is removed so the per-page Add below does not throw, and page_size goes
                // back to 100 for the real list pages.
                req_parms.Remove("page_no");
                req_parms["page_size"] = page_size.ToString();

                // Pages are fetched from the end page downward: start 2 and end 4 fetch pages 4, 3
                // and 2.
                int limit_end = page_Max_do;

                // The loop runs while limit_end is at least the start page and above 0.
                while (limit_end > (tradelist_remaind - 1) && limit_end > 0)
                {
                    string isInvalidKey2 = null;
                    req_parms.Add("page_no", limit_end.ToString());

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
                    list_result.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out isInvalidKey2, out result.errmsg));
                    if (!string.IsNullOrEmpty(result.errmsg))
                        return null;
                    // When a reply contains CanContinueMsg, CanContinue is cleared and limit_end
                    // jumps to the start page. This page's rows are still added, and the decrement
                    // then ends the loop.
                    if (list_result.ToString().Contains(CanContinueMsg))
                    {
                        CanContinue = false;
                        limit_end = tradelist_remaind;
                    }
                    if (list_result.Length > 10)
                    {
                        // AddList appends this page's trade nodes to MyTradeList_temp using
                        // nodeDic.
                        AddList(MyTradeList_temp, list_result.ToString(), "trade", nodeDic);
                        downInfoHandler.Progress(downLoaderInfo, tradelist_remaind, limit_end, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", total_results, tradelist_remaind, page_Max_do, page_Max_total, limit_end), Operation, step1, isInvalidKey2, list_result.ToString());
                        downInfoHandler.PostMsg(downLoaderInfo, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", total_results, tradelist_remaind, page_Max_do, page_Max_total, limit_end), Operation, step1, isInvalidKey2, list_result.ToString());
                        list_result.Remove(0, list_result.Length);
                    }
                    // Removing page_no lets the next iteration add it again with the new number.
                    req_parms.Remove("page_no");
                    limit_end--;
                }
                // Summary for the caller; an empty sync mode is shown as 普通 and an empty status as
                // 默认状态.
                result.runmsg = string.Format("同步方式:{0},单据状态{6},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), total_results, tradelist_remaind, page_Max_do, page_Max_total, page_size, string.IsNullOrEmpty(status) ? "默认状态" : status);
                //守护下载不用下载订单详情
                if (!is_Guard)
                {
                    // GetTradesInfo fills MyTradeList and MyTradeInfo from the order numbers
                    // collected in MyTradeList_temp.
                    GetTradesInfo();
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                else
                {
                    // Guard mode returns the list rows themselves together with the still-empty
                    // detail table.
                    ds.Tables.Add(MyTradeList_temp);
                    ds.Tables.Add(MyTradeInfo);

                    Log.WriteLogs("淘宝订单守护", "", "淘宝订单守护", "开始时间：" + dr["开始时间"].ToString() + "订单状态:" + dr["单据状态"], filename + "\\淘宝守护", false);
                }

                // A stop caused by CanContinueMsg, from a list page or a worker, is reported with
                // the authorization message, but the data set is still returned.
                if (!CanContinue)
                {
                    result.errmsg = "授权码填写错误";
                }
                return ds;
            }
            catch (Exception e)
            {
                // On any exception the error text goes to result.errmsg, path and the result
                // fields are cleared, and UpdateRowSource is given 正常 for the 同步方式 column before
                // null is returned.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\rundebug.log", false);
                result.errmsg = e.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }
        /// <summary>
        /// Interactive download. With no tid it searches taobao.trades.sold.get by buyer nick after
        /// removing all creation and modification time filters; with a tid it queues just that
        /// order. Details are then fetched by the worker threads without replaying logged failures.
        /// </summary>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            DataSet ds = new DataSet();
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();
            Dic();
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch);
            if (string.IsNullOrEmpty(tid))
            {
                StringBuilder result = new StringBuilder();
                string method = "taobao.trades.sold.get";
                string isInvalidKey = "";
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
                req_parms.Remove("start_created");
                req_parms.Remove("end_created");
                req_parms.Remove("start_modified");
                req_parms.Remove("end_modified");
                // The parameter named seller_nick is sent as buyer_nick, so the search is by
                // buyer.
                req_parms["buyer_nick"] = seller_nick;
                req_parms["method"] = method;
                // The invalid-key output goes into the field, so a non-empty value also stops the
                // workers started below.
                result.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, filename_list, null, out isInvalidKey, out this.isInvalidKey));
                if (result.Length > 10)
                {
                    AddList(MyTradeList_temp, result.ToString(), "trade", nodeDic);
                    downInfoHandler.Progress(downLoaderInfo,
                        1, 1, string.Format("买家：{0}，搜索到订单数{1}", seller_nick, MyTradeList_temp.Rows.Count.ToString()),
                        Operation, step1, isInvalidKey, result.ToString());
                    result.Remove(0, result.Length);
                }
            }
            else
            {
                // A row holding only 订单编号 is enough, because GetTradeInfo reads no other list
                // column.
                DataRow dr_original = MyTradeList_temp.NewRow();
                dr_original["订单编号"] = tid;
                MyTradeList_temp.Rows.Add(dr_original);
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");
            }
            GetTradesInfoClient();
            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("共下载订单数{0}", MyTradeList.Rows.Count), Operation, step1, "", "");
            ds.Tables.Add(MyTradeList);
            ds.Tables.Add(MyTradeInfo);
            return ds;
        }
        #endregion
        #region 第一次请求失败的处理

        /// <summary>
        /// Reads logged failed requests through Log.ReadLog, which also reports DelCount.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return Log.ReadLog(filename, out DelCount);
        }
        /// <summary>
        /// For 订单下载, each logged request string is decoded into parameters and resent, and the
        /// trade nodes of every reply are appended to dt2. For 订单明细, the logged 请求 values go to
        /// AddList with dt2, keyed by 订单编号.
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            if (type == "订单下载")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string isInvalidKey = null;
                    Dictionary<string, string> dic = GetDicFromStr(dr["请求"].ToString(), "UTF-8");

                    string jsonResult = TaobaoJsonRestClient.RetryApi(dic, "", "", retryMax, secrets, filename, filename_list, null, out isInvalidKey, out this.isInvalidKey);
                    // A non-empty invalid-key message stops the replay and leaves the remaining
                    // logged requests unprocessed.
                    if (!string.IsNullOrEmpty(this.isInvalidKey)) return;
                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, isInvalidKey, jsonResult);
                    AddList(dt2, jsonResult, "trade", nodeDic);
                }
            }
            else if (type == "订单明细")
            {
                AddList(dt, "请求", dt2, "订单编号");
            }
        }
        #endregion
        #region  供AddList调用
        /// <summary>
        /// Builds the four field maps from parallel arrays. Each API entry sits at the same
        /// position as the local column it fills, so adding or removing a field means editing both
        /// arrays at the same index.
        /// </summary>
        private void Dic()
        {
            //订单主表：接口字段
            string[] t_field_top = {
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
                "数值:payment,-,buyer_cod_fee",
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
                "invoice_name",
                "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)",
                "trade_from",
                "buyer_cod_fee",
                "seller_flag",
                "数值:real_point_fee,/,100"
            };
            //订单主表：本地字段
            string[] s_field_top = {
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
                "平台承担优惠"
            };

            //订单明细：接口字段
            string[] t_field_ord = {
                "oid",
                "status",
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
            //订单明细：本地字段
            string[] s_field_ord = {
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

            //服务子订单：接口字段
            string[] t_field_srvord = {
                "service_id",
                "num",
                "title",
                "price",
                "total_fee",
                "数值:total_fee,/,num ",
                "oid",
                "service_id"
            };
            //服务子订单：本地字段
            string[] s_field_srvord = {
                "外部系统编号",
                "购买数量",
                "标题",
                "单价",
                "商品支付",
                "价格",
                "子订单编号",
                "服务ID"
            };

            // The 11th API entry, the 数值: expression on payment and buyer_cod_fee, pairs with
            // 买家实际支付金额. In the item arrays, oid appears twice so that it fills both itemID and
            // 子订单编号.
            TradeDic = MakeDic(s_field_top, t_field_top);
            ItemDic = MakeDic(s_field_ord, t_field_ord);
            ItemServiceDic = MakeDic(s_field_srvord, t_field_srvord);

            //合约机信息：接口字段
            string[] t_field_wtvertical = {
                "phone_num",
                "phone_city_code",
                "phone_province_code",
                "plan_title",
                "out_plan_id",
                "out_package_id",
                "effect_rule",
                "agreement_id",
                "phone_owner_name",
                "cert_type",
                "cert_card_num",
                "phone_deposit",
                "phone_free_deposit"
            };
            //合约机信息：本地字段
            string[] s_field_wtvertical = {
                "开户号码",
                "手机号码所在城市的区位码",
                "手机号码所在省份的区位码",
                "套餐名称",
                "套餐商家编码",
                "合约计划商家编码",
                "套餐开通规则",
                "协议商家编码",
                "机主名称",
                "证件类型",
                "证件号码",
                "号码预存款",
                "减免号码预存款"
            };
            // wtverticalDic is used only by taobao_trade_wtvertical_get.
            wtverticalDic = MakeDic(s_field_wtvertical, t_field_wtvertical);
        }
        #endregion
        #region  多线程
        /// <summary>
        /// Starts ThreadNum background threads, each running GetTradeInfo with its index, and waits
        /// for all of them. Unlike GetTradesInfo, it does not replay logged detail failures first.
        /// </summary>
        private void GetTradesInfoClient()
        {
            try
            {
                ParameterizedThreadStart[] njbThreadStart = new ParameterizedThreadStart[ThreadNum];
                Thread[] njbThread = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    njbThreadStart[i] = new ParameterizedThreadStart(GetTradeInfo);
                    njbThread[i] = new Thread(njbThreadStart[i]);
                    njbThread[i].IsBackground = true;
                    njbThread[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    // Join returns when the thread ends; a thread that has already finished is
                    // skipped.
                    if (njbThread[i].IsAlive)
                    {
                        njbThread[i].Join();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误", false);
            }
        }
        /// <summary>
        /// Replays detail requests logged in 订单明细_use.txt into MyTradeList_temp, logging the row
        /// count before and after. It then runs the same thread fan-out as GetTradesInfoClient.
        /// </summary>
        private void GetTradesInfo()
        {
            try
            {
                int DelCount = 0;
                DataTable dt = GetFailRequest(filepath_base + @"订单明细_use.txt", out DelCount);
                Log.WriteLogs(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "", "", MyTradeList_temp.Rows.Count + "重新下载" + DelCount.ToString(), filepath_base + "\\守护重新下载订单", false);
                ExcuteFailRequest(dt, MyTradeList_temp, "订单明细");
                Log.WriteLogs(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "", "", MyTradeList_temp.Rows.Count + "重新下载" + DelCount.ToString(), filepath_base + "\\守护重新下载订单", false);
                ParameterizedThreadStart[] njbThreadStart = new ParameterizedThreadStart[ThreadNum];
                Thread[] njbThread = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    njbThreadStart[i] = new ParameterizedThreadStart(GetTradeInfo);
                    njbThread[i] = new Thread(njbThreadStart[i]);
                    njbThread[i].IsBackground = true;
                    njbThread[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (njbThread[i].IsAlive)
                    {
                        njbThread[i].Join();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误", false);
            }
        }
        /// <summary>
        /// 返回订单明细
        /// </summary>
        /// <param name="o">线程序号</param>
        public void GetTradeInfo(object o)
        {
            try
            {
                string tid = null;
                // Each thread parses into its own empty clones of the result tables and touches
                // the shared tables only inside the lock.
                DataTable tempList = MyTradeList.Clone();
                DataTable tempInfo = MyTradeInfo.Clone();
                // Each thread builds its own parameter dictionary. GetSingleTrade adds and removes
                // tid on it, so it must not be shared between threads.
                Dictionary<string, string> req_parms = new Dictionary<string, string>();
                req_parms.Add("app_key", app_key);
                req_parms.Add("session", session);
                req_parms.Add("fields", "buyer_nick, title, type, created, sid, tid, seller_rate, buyer_rate,trade_from,"
                    + "alipay_no,end_time,commission_fee,consign_time ,status , payment, discount_fee, adjust_fee, post_fee, total_fee,"
                    + " pay_time, end_time, modified, consign_time, buyer_obtain_point_fee, point_fee, real_point_fee, received_payment,"
                    + "cod_fee ,commission_fee, buyer_memo, seller_memo, alipay_no, buyer_message, pic_url, iid, num, price, "
                    + "buyer_alipay_no, receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, "
                    + "receiver_mobile, receiver_phone, buyer_email, seller_alipay_no, seller_mobile, seller_phone, seller_name, seller_email, "
                    + "available_confirm_fee, has_post_fee,cod_fee, cod_status, shipping_type, trade_memo"
                    + ",orders.title, orders.pic_path, orders.price, orders.num, orders.iid, orders.outer_iid,orders.cid"
                    + ",orders.outer_sku_id ,orders.sku_outer_id ,orders.item_outer_id "
                    + ", orders.refund_status, orders.status, orders.oid, orders.total_fee, orders.payment,"
                    + " orders.discount_fee, orders.adjust_fee,orders.num_iid ,orders.sku_properties_name,"
                    + " orders.is_oversold,orders.item_meal_name, item_memo,invoice_name,is_brand_sale,is_force_wlb,"
                    + "is_lgtype,step_trade_status,mark_desc,seller_cod_fee,buyer_cod_fee,promotion_details,service_orders,seller_flag");
                // Detail requests use taobao.trade.fullinfo.get with the field list above, which
                // includes promotion_details, service_orders and the WLB flags read below.
                req_parms.Add("method", "taobao.trade.fullinfo.get");
                if (!string.IsNullOrEmpty(url_jump))
                    req_parms.Add("url_jump", url_jump);

                StringBuilder strSource = new StringBuilder("");

                // Rows are striped across threads: with ThreadNum 3, thread 1 handles rows 1, 4, 7
                // and so on, so no row is fetched twice.
                int i = int.Parse(o.ToString());
                while (i < MyTradeList_temp.Rows.Count)
                {
                    try
                    {
                        DataRow dr = tempList.NewRow();
                        tid = MyTradeList_temp.Rows[i]["订单编号"].ToString();
                        // Rows without an order number are skipped, and no merge happens for them.
                        if (string.IsNullOrEmpty(tid))
                        {
                            i = i + ThreadNum;
                            continue;
                        }
                        //紧急停止
                        if (!CanContinue)
                        {
                            // Returning here skips the merge for the current row.
                            return;
                        }
                        // With detail comparison on, GetSingleTrade fetches the order twice and
                        // accepts it only when both replies match.
                        bool compareTradeItem = true;
                        if(canVisitTradeItem == 0)
                            compareTradeItem = false;
                        string singleTrade = GetSingleTrade("taobao.trade.fullinfo.get", req_parms, tid, secrets, fileName2, filename_detail, compareTradeItem);
                        // An invalid-key message from this thread or any other ends this worker.
                        if (!string.IsNullOrEmpty(isInvalidKey)) return;


                        // CanContinueMsg in a reply stops every worker at its next check of
                        // CanContinue.
                        if (singleTrade.Contains(CanContinueMsg))
                        {
                            CanContinue = false;
                            return;
                        }

                        strSource.Remove(0, strSource.Length);
                        strSource.Append(singleTrade);

                        // When is_force_wlb and is_brand_sale are both "true", the order is marked
                        // as a brand sale and the WLB lookup is skipped. Otherwise, with WLB
                        // enabled and not marked inaccessible, one extra WLB call per order
                        // decides whether it ships by WLB.
                        if (DataHelper.GetNodeText(strSource.ToString(), "is_force_wlb") == DataHelper.GetNodeText(strSource.ToString(), "is_brand_sale") && DataHelper.GetNodeText(strSource.ToString(), "is_force_wlb") == "true")
                        {
                            dr["特殊订单"] = "品牌特卖";
                        }
                        else
                        {
                            if (canVisitWlbIS == 1)
                            {
                                if (canVisitWlb >= 0)
                                {
                                    string Wlb_strSource = GetWlbTrade(tid);
                                    if (Wlb_strSource.Contains("<wlb_order>"))
                                    {
                                        dr["特殊订单"] = "物流宝发货";
                                    }
                                }
                            }
                        }

                        // ParseXml fills dr from the trade node through TradeDic and the order
                        // nodes into tempInfo through ItemDic, passing tid and the 订单编号 key
                        // column.
                        ParseXml(dr, tempInfo, strSource.ToString(), "trade", "order", TradeDic, ItemDic, tid, "订单编号");

                        // A special-order mark is put in front of the memo: 物流宝发货 with memo abc
                        // gives $$$物流宝发货:abc.
                        if (!string.IsNullOrEmpty(dr["特殊订单"].ToString()))
                            dr["订单备注"] = "$$$" + dr["特殊订单"] + ":" + dr["订单备注"];

                        //用于扣除服务类货品
                        float fwlpeice = 0;
                        // With "1", service orders become detail rows. The row count is taken
                        // first so that only the rows added by this parse get 是否服务 = 是.
                        if (canServiceTypeProduct == "1")
                        {
                            if (strSource.ToString().Contains("<service_orders"))
                            {
                                int count = tempInfo.Rows.Count;
                                ParseXml(dr, tempInfo, strSource.ToString(), "trade", "service_order", TradeDic, ItemServiceDic, tid, "订单编号");
                                for (int row = count; row < tempInfo.Rows.Count; row++)
                                {
                                    tempInfo.Rows[row]["是否服务"] = "是";
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the cost of the service orders is subtracted from the
                            // buyer payment, with num defaulting to 1 and payment to 0. Service
                            // orders of 2 x 5.00 and 1 x 3.00 take 13 off, turning 100 into 87.00.
                            XmlNodeList nodeLists_service = GetNodeList(strSource.ToString(), "service_order");
                            if (nodeLists_service != null)
                            {
                                foreach (XmlNode xNode in nodeLists_service)
                                {
                                    int qty = 1;
                                    float fw_price = 0;
                                    if (xNode.SelectSingleNode("payment") != null)
                                        fw_price = float.Parse(xNode.SelectSingleNode("payment").InnerText);
                                    if (xNode.SelectSingleNode("num") != null)
                                        qty = int.Parse(xNode.SelectSingleNode("num").InnerText);
                                    fwlpeice += qty * fw_price;
                                }
                                // float.Parse throws on an empty or non-numeric value, which sends
                                // this order to the catch below and drops it.
                                dr["买家实际支付金额"] = (float.Parse(dr["买家实际支付金额"].ToString()) - fwlpeice).ToString("0.00");

                            }
                        }
                        // A non-empty mark_desc is put in front of the memo as an abnormal-order
                        // note.
                        if (strSource.ToString().Contains("<mark_desc>"))
                        {
                            string mark_desc = DataHelper.GetNodeText(strSource.ToString(), "mark_desc");
                            if (!string.IsNullOrEmpty(mark_desc))
                            {
                                UpdateRowSource(dr, "$$$异常订单：" + mark_desc + "," + dr["订单备注"].ToString(), "订单备注");
                            }
                        }

                        //是否有店铺优惠券
                        string matchShopCoupon = "0.00";
                        // The coupon column keeps the discount of the last promotion named 店铺优惠券,
                        // or 0.00 when there is none.
                        if (strSource.ToString().Contains("<promotion_detail>"))
                        {
                            var nodeInfo = GetNodeList(strSource.ToString(), "promotion_detail");
                            foreach (XmlNode xNode in nodeInfo)
                            {
                                var promotion_name = "";
                                if (xNode.SelectSingleNode("promotion_name") != null)
                                {
                                    promotion_name = xNode.SelectSingleNode("promotion_name").InnerText;
                                }
                                if (promotion_name == "店铺优惠券")
                                {
                                    if (xNode.SelectSingleNode("discount_fee") != null)
                                    {
                                        matchShopCoupon = xNode.SelectSingleNode("discount_fee").InnerText;
                                    }
                                }
                            }
                        }
                        dr["优惠券金额"] = matchShopCoupon;

                        strSource.Remove(0, strSource.Length);
                        // Buyer messages are cut to their first 500 characters.
                        if (!string.IsNullOrEmpty(dr["买家留言"].ToString()))
                            if (dr["买家留言"].ToString().Length > 500)
                                dr["买家留言"] = dr["买家留言"].ToString().Substring(0, 500);

                        tempList.Rows.Add(dr);
                        i = i + ThreadNum;
                    }
                    catch (Exception ex1)
                    {
                        // On a request or parse error, the order is logged with the raw reply and
                        // its partial rows are cleared, so nothing of it is merged.
                        Log.WriteLogs("", "", "", "错误信息:" + ex1.ToString() + "订单编号:" + tid + " 返回数据：" + strSource.ToString(), filename + "\\单条获取数据错误", false);//解析时出现无返回重新下载
                        tempList.Clear();
                        tempInfo.Clear();
                        i = i + ThreadNum;
                    }
                    try
                    {
                        // Merges into MyTradeList and MyTradeInfo are serialized on Lock; a merge
                        // error is logged and the thread goes on.
                        lock (Lock)
                        {
                            try
                            {
                                DataTableMergre(MyTradeList, tempList, MyTradeInfo, tempInfo, "订单编号");
                            }
                            catch (Exception ex)
                            {
                                Log.WriteLogs("", "", "", "下载解析订单编号明细," + ex.ToString(), filepath_base + "\\运行错误", false);
                            }
                        }
                    }
                    finally
                    {
                        // The clones are emptied after every merge so that each row is merged only
                        // once.
                        tempList.Clear();
                        tempInfo.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-row handler end this worker and are logged together with
                // the app key.
                Log.WriteLogs("", "", "", "ElraTec.GetTradeInfo:" + ex.ToString()
                    + "\r\nMessage" + ex.Message
                    + "\r\nInnerException" + (ex.InnerException == null ? "" : ex.InnerException.ToString())
                    + "\r\nSource" + ex.Source
                    + "\r\nStackTrace" + ex.StackTrace
                    + "\r\nTargetSite" + ex.TargetSite
                    + "\r\n" + app_key, Application.StartupPath + "\\rundebug.log", false);
            }
        }
        /// <summary>
        /// 回获子业务码对应的子业务码编号
        /// </summary>
        /// <param name="DR"></param>
        public void taobao_trade_wtvertical_get(DataRow DR)
        {
            // Fetches contract-phone data for the order in DR's 订单编号 and copies it into DR through
            // wtverticalDic, which stays empty until Dic has run.
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("app_key", app_key);
            req_parms.Add("session", session);
            req_parms.Add("fields", "tid,phone_num,phone_city_code,phone_province_code,plan_title,"
                + "out_plan_id,out_package_id,effect_rule,agreement_id,phone_owner_name,cert_type,cert_card_num,"
                + "phone_deposit,phone_free_deposit");
            req_parms.Add("method", "taobao.trade.wtvertical.get");
            req_parms.Add("tids", DR["订单编号"].ToString());
            string isInvalidKey;
            StringBuilder strSource = new StringBuilder();
            string strTag = TaobaoJsonRestClient.RetryApi(req_parms, "", "taobao.trade.wtvertical.get", retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey);
            // DR changes only when the reply holds a wt_ext_result with a phone number.
            if (strTag.Contains("<wt_ext_result>")&&strTag.Contains("<phone_num>"))
            {
                XmlNodeList nodeLists = GetNodeList(strTag, "wt_ext_result");
                AddInfo(DR, nodeLists, wtverticalDic);
            }
        }
        /// <summary>
        /// Fetches one full order. Without comparison it makes one call. With comparison it makes
        /// two and accepts reply A only when stringCompare matches it to reply B, fetching fresh
        /// pairs up to retryMax times. It returns an empty string when no pair matches or an
        /// invalid-key message appears.
        /// </summary>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, string secrets, string fileName2, string filename_detail, bool IsCompare)
        {
            // req_parms_Single is the same dictionary as req_parms, so the tid and RDS keys added
            // below stay on the caller's dictionary until they are removed.
            Dictionary<string, string> req_parms_Single = req_parms;
            // Removing tid first lets Add succeed when an earlier call left tid in place.
            req_parms.Remove("tid");
            req_parms_Single.Add("tid", tid);
            string isInvalidKey = null;
            if (!IsCompare)
            {
                if (isrdsproject)
                {
                    if (!req_parms_Single.ContainsKey("url"))
                    {
                        req_parms_Single.Add("url", rds_addserver);
                    }
                    else
                    {
                        req_parms_Single["url"] = rds_addserver;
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
                string jsonResult_Single = TaobaoJsonRestClient.RetryApi(req_parms_Single, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey);
                if (!string.IsNullOrEmpty(this.isInvalidKey)) return "";

                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, isInvalidKey, jsonResult_Single);
                // tid is removed so that the next order's Add on this shared dictionary does not
                // throw.
                req_parms.Remove("tid");
                return jsonResult_Single;
            }
            else
            {
                StringBuilder jsonResult_A = new StringBuilder("");
                StringBuilder jsonResult_B = new StringBuilder("");
                if (isrdsproject)
                {
                    if (!req_parms_Single.ContainsKey("url"))
                    {
                        req_parms_Single.Add("url", rds_addserver);
                    }
                    else
                    {
                        req_parms_Single["url"] = rds_addserver;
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
                jsonResult_A.Append(TaobaoJsonRestClient.RetryApi(req_parms_Single, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey));
                if (!string.IsNullOrEmpty(this.isInvalidKey)) return "";
                if (isrdsproject)
                {
                    if (!req_parms_Single.ContainsKey("url"))
                    {
                        req_parms_Single.Add("url", rds_addserver);
                    }
                    else
                    {
                        req_parms_Single["url"] = rds_addserver;
                    }
                    if (!req_parms.ContainsKey("nick"))
                    {
                        req_parms_Single.Add("nick", nick);
                    }
                    if (!req_parms.ContainsKey("rdsid"))
                    {
                        req_parms_Single.Add("rdsid", rdsid);
                    }
                }
                jsonResult_B.Append(TaobaoJsonRestClient.RetryApi(req_parms_Single, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey));
                if (!string.IsNullOrEmpty(this.isInvalidKey)) return "";
                // With retryMax 3, the loop compares at most three pairs, fetching a new pair
                // after each mismatch and logging it to 重试数据.
                for (int t = 0; t < retryMax; t++)
                {
                    if (stringCompare(jsonResult_A.ToString(), jsonResult_B.ToString(), "<!--"))
                    {
                        req_parms_Single.Remove("tid");
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, t), Operation, step2, isInvalidKey, jsonResult_A.ToString());
                        return jsonResult_A.ToString();
                    }
                    else
                    {
                        jsonResult_A.Remove(0, jsonResult_A.Length);
                        jsonResult_B.Remove(0, jsonResult_B.Length);
                        jsonResult_A.Append(TaobaoJsonRestClient.RetryApi(req_parms_Single, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey));
                        if (!string.IsNullOrEmpty(this.isInvalidKey))
                            return "";
                        jsonResult_B.Append(TaobaoJsonRestClient.RetryApi(req_parms_Single, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey));
                        if (!string.IsNullOrEmpty(this.isInvalidKey))
                            return "";
                        Log.WriteLogs(tid, jsonResult_A.ToString(), "::", jsonResult_B.ToString(), filepath + "\\重试数据", false);
                    }
                }
                // When no pair matched, the last reply A is still posted to the handler, but the
                // caller gets an empty string.
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, isInvalidKey, jsonResult_A.ToString());
                req_parms_Single.Remove("tid");
                return "";
            }
        }
        #endregion
        /// <summary>
        /// 下载指定订单信息，供用户主键操作
        /// </summary>
        /// <param name="dr">参数</param>
        /// <param name="tradeList">需要下载的订单号信息，包括子订单号</param>
        /// <param name="result"></param>
        /// <param name="runbatch">请求批次号</param>
        public DataSet GetTradeByTid(DataRow dr, DataTable tradeList, out DortaRo.Trade_Result result, string runbatch)
        {
            // TradeInit sets credentials and file names but does not build the field maps. This
            // method therefore relies on an earlier GetTrade or GetTradeClient on the same
            // instance having run Dic.
            TradeInit(dr, runbatch);
            result = new DortaRo.Trade_Result();
            DataSet ds = new DataSet();

            MyTradeList = DataSchemas.SetTradeDt();
            // The caller's table becomes the work list read by every worker. It is also the target
            // when GetTradesInfo replays logged detail failures.
            MyTradeList_temp = tradeList;
            MyTradeInfo = DataSchemas.SetTradeItemDt();
            GetTradesInfo();
            // An invalid-key message left by any worker becomes the error, and the data set is
            // returned either way.
            if (!string.IsNullOrEmpty(isInvalidKey))
                result.errmsg = isInvalidKey;
            ds.Tables.Add(MyTradeList);
            ds.Tables.Add(MyTradeInfo);
            return ds;
        }

        #region 物流宝发货
        /// <summary>
        /// 物流宝发货
        /// </summary>
        /// <param name="tid"></param>
        public string GetWlbTrade(string tid)
        {
            // Asks the WLB order API about this order; GetTradeInfo only checks the reply for a
            // wlb_order tag. No RDS parameters are added here.
            var method = "taobao.wlb.tradeorder.get";
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("app_key", app_key);
            req_parms.Add("session", session);
            req_parms.Add("method", method);
            req_parms.Add("trade_type", "TAOBAO"); //订单类型，填TAOBAO
            req_parms.Add("trade_id", tid);
            if (!string.IsNullOrEmpty(url_jump)) req_parms.Add("url_jump", url_jump); 
            string isInvalidKey = null;
            // The local invalid-key output is discarded; the field output can stop the workers.
            return TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, fileName2, filename_detail, "tid", out isInvalidKey, out this.isInvalidKey);
        }
        #endregion
    }


}
