/*
 * Downloads dealer purchase orders from the Taobao distribution (fenxiao) API into two shared
 * DataTables: MyTradeList holds order rows and MyTradeInfo holds order-item rows. TradeInit runs
 * at the start of every public download path; it loads credentials into fields and decides whether
 * requests go directly to the API or through an RDS server. Dic must build the field-to-column
 * mappings before ParseTrade runs, because ParseTrade fills both tables through those mappings.
 * GetTrade first replays requests that failed earlier and are recorded in a log file, then fetches
 * pages of orders. It returns copies of the tables, so the shared tables can be cleared and reused
 * on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Zendazo.TaoBao;
using DortaRo;
using DortaRo.Common;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Forms.VisualStyles;


namespace Zendazo.TaoBao.FenXiao
{
    public class Trade_Dealers:ZendazoDataCheck,ITrade
    {
      #region 请求参数

        /// <summary>
        /// Number of rows asked for per request. Page counts use ceiling division, so 45 results
        /// give (45 + 19) / 20 = 3 pages.
        /// </summary>
        private const int page_size = 20;
        /// <summary>
        /// Always 1 in this class. It is the page_no of the first probe request, which is made only
        /// to read total_results.
        /// </summary>
        private int page_now = 1;
        /// <summary>
        /// Set by GetPageSplit from the probed total. The RDS branch of GetTrade only echoes it in
        /// runmsg.
        /// </summary>
        private int page_Max = 999999;
        /// <summary>
        /// Highest page to fetch. GetTrade overwrites it from the "结束页码" column, where 0 means no
        /// limit (999999). The non-RDS path then lowers it to the real page count.
        /// </summary>
        private int page_Max_do = 999999;


        /// <summary>
        /// Progress-step labels sent with downloader messages: step1 for the order-list phase,
        /// step2 for single-order detail requests.
        /// </summary>
        private const string step1 = "订单列表下载中";
        private const string step2 = "订单详情下载中";

        /// <summary>
        /// The app secret is kept in a field and removed from the request dictionary; it is handed
        /// to RetryApi as its own argument instead.
        /// </summary>
        private string secrets;
        private string app_key;    //app_key;
        private string seller_nick;     //卖家
        private string session;             //session;
        private string url_jump;
        /// <summary>
        /// Log file name for GetSingleTrade requests, built in TradeInit.
        /// </summary>
        private string fileName2;
        public string Lock = "LOCK";

        /// <summary>
        /// Filled by ParseTrade and shared by every download method in this class. GetTrade clears
        /// and reuses them, while GetTradeClient replaces them.
        /// </summary>
        System.Data.DataTable MyTradeList;
        System.Data.DataTable MyTradeInfo;

        #region Rds请求数据
        /// <summary>
        /// Set to true only in TradeInit, when the shop row has non-empty 旺旺ID, RDS服务器 and rdsid
        /// values and both 是否启用 and 是否激活 equal "1".
        /// </summary>
        bool isrdsproject = false;                   //RDS项目标识
        string rds_addserver = "";                   //rds服务器
        string rdsid = "";
        /// <summary>
        /// These credentials are copied into every RDS page request by GetReq_parms. They stay null
        /// when TradeInit's dictionary lacks the key, because TryGetValue writes the default on a
        /// miss.
        /// </summary>
        private string centaur_account = string.Empty;
        private string centaur_pwd = string.Empty;
        private string centaur_server = string.Empty;
        private string nick;
        #endregion
      #endregion
        #region 处理字典
        /// <summary>
        /// Each dictionary maps an API XML field name to a DataTable column name. All four are
        /// rebuilt by Dic and consumed by ParseTrade.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>();
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>();
        private Dictionary<string, string> _tradGuard = new Dictionary<string, string>();
        private Dictionary<string, string> _receiverMapping = new Dictionary<string, string>();
        
        #endregion  


        /// <summary>
        /// Builds the base request parameters for one shop row. It calls base.Set with the row and
        /// batch, derives the log paths, copies credentials from Init.InitTrade_Dealers_List into
        /// fields, removes "secrets" from the returned dictionary, and decides RDS mode.
        /// GetPageSplit, GetTrade and GetTradeClient all start here, so the fields always reflect
        /// the most recent row.
        /// </summary>
        public Dictionary<string, string> TradeInit(System.Data.DataRow dr, string runbatch)
        {
            base.Set(dr, "经销单单下载", runbatch);
            //文件存储路径
            fileName2 = filepath + "经销单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载_经销";
            Dictionary<string, string> dic = Init.InitTrade_Dealers_List(dr);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("seller_nick", out seller_nick);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            dic.TryGetValue("centaur_account", out centaur_account);
            dic.TryGetValue("centaur_pwd", out centaur_pwd);
            dic.TryGetValue("centaur_server", out centaur_server);
            // The secret stays in the field; only the request dictionary loses it.
            dic.Remove("secrets");

            // The column checks stop DataRow's indexer from throwing on rows without RDS columns.
            // When the columns are missing, nick, rds_addserver and rdsid keep their previous
            // values.
            if (dr.Table.Columns.Contains("旺旺ID") &&
                dr.Table.Columns.Contains("rdsid") && dr.Table.Columns.Contains("RDS服务器"))
            {
                nick = (dr["旺旺ID"].ToString()).Trim();
                rds_addserver = (dr["RDS服务器"].ToString()).Trim();
                rdsid = (dr["rdsid"].ToString()).Trim();

                if (!string.IsNullOrEmpty(nick) && !string.IsNullOrEmpty(rds_addserver) && !string.IsNullOrEmpty(rdsid))
                {
                    // This read assumes 是否启用 and 是否激活 exist whenever the three RDS columns do;
                    // DataRow's indexer throws otherwise.
                    string isRun = (dr["是否启用"].ToString()).Trim();
                    string isActive = (dr["是否激活"].ToString()).Trim();
                    //获取RDS请求数据
                    if (isRun == "1" && !string.IsNullOrEmpty(rds_addserver) && isActive == "1" && !string.IsNullOrEmpty(rdsid))
                    {
                        //是否是RDS项目
                        isrdsproject = true;
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// Works out how many results the query will return and passes that total, the page size
        /// and the row's "同步方式" value to PageSplit, which also fills split_Time and split_TimeB. In
        /// non-RDS mode the total comes from a page-1 probe request made after the authorization
        /// check. In RDS mode no request is made.
        /// </summary>
        public Dictionary<int,int> GetPageSplit(System.Data.DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {

            errmsg = string.Empty;
            split_TimeB = split_Time = 0;
            string method;
            string timestr;
            int total_Count = 0;

            // Runs with an empty batch, since this call only sizes the job.
            Dictionary<string, string> dic = TradeInit(dr, "");
            dic.TryGetValue("method", out method);

            if (!isrdsproject)
            {

                #region 非RDS处理逻辑
                // Table_AX rows always run CheckRight. Other rows ask GetIsRunCheck with mode "0"
                // and treat an empty result or 启用建权 == "True" as a request to check. After an
                // empty errmsg they call GetIsRunCheck again with mode "1".
                if (dr.Table.TableName != "Table_AX")
                {
                    //验证授权失效,必须再刷新令牌
                    object[] itemarray = (object[])(dr.ItemArray);
                    string isCheck = string.Empty;
                    System.Data.DataTable RightRun = DortaRo.Common.ExcuteSql.GetIsRunCheck(itemarray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                    if (RightRun.Rows.Count == 0 || RightRun.Rows[0]["启用建权"].ToString() == "True")
                    {
                        isCheck = "True";

                    }
                    if (isCheck == "True")
                    {
                        // When GetIsRunCheck returns no rows, CheckRight is skipped but errmsg
                        // stays empty, so the mode "1" call below still runs.
                        if (RightRun.Rows.Count > 0)
                        {
                            Check.CheckRight(dr, app_key, this.secrets, session, "", url_jump, out errmsg);
                        }
                        //建权成功才计数
                        if (errmsg == "")
                        {
                            DortaRo.Common.ExcuteSql.GetIsRunCheck(itemarray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                        }
                    }
                }
                else
                {
                    //验证授权失效,必须再刷新令牌
                    Check.CheckRight(dr, app_key, this.secrets, session, "", url_jump, out errmsg);
                }
                #endregion
                dic.Remove("secrets");
                // An empty status sends the query without an order_status filter.
                if (!string.IsNullOrEmpty(status)) dic.Add("order_status", status);
                //先默认请求一次
                dic["page_no"] = page_now.ToString();
                dic["page_size"] = page_size.ToString();
                dic["identity"] = "1";
              
                // This sizing probe allows ten times the usual retry count.
                timestr = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax * 10, secrets, filename, filename_list, null, out timestr);
                // A response of 10 characters or fewer counts as empty, so total_Count stays 0 and
                // page_Max is left unchanged.
                if (timestr.Length > 10)
                {
                    total_Count = DortaRo.ZendazoDataCheck.Gettotalcount(timestr, "total_results");
                    // Ceiling division: 41 results give (41 + 19) / 20 = 3 pages.
                    page_Max = (total_Count + page_size - 1) / page_size;
                }
            }
            else
            {
                // RDS mode has no probe, so a fixed total lets PageSplit still produce a split.
                total_Count = 300000;
            }
            return DortaRo.ZendazoDataCheck.PageSplit(total_Count, page_size, dr["同步方式"].ToString(), out split_Time, out split_TimeB);
        }

        /// <summary>
        /// Main download. It returns a DataSet holding copies of the order and item tables, or null
        /// with result.errmsg set. Non-RDS mode checks credentials and authorization, replays
        /// failed requests, probes the total, then fetches pages from page_Max_do down to the start
        /// page. RDS mode walks pages upward from the start page until a response reports zero
        /// results or too many requests fail in a row.
        /// </summary>
        public DataSet GetTrade(System.Data.DataRow dr, out DortaRo.Trade_Result result, string runbatch, string status, bool is_Guard)
        {


            string method;
            string timestr;
            string md5;
            int total_Count = 0;

            result = new DortaRo.Trade_Result();
            
            // The first call creates the schemas; later calls only clear rows. This is safe
            // because earlier callers received copies.
            if (MyTradeList == null)
            {
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
            }
            else
            {
                MyTradeList.Clear();
                MyTradeInfo.Clear();
            }
            //初始化参数
            Dictionary<string, string> dic = TradeInit(dr, runbatch);
            if (!isrdsproject)
            {

                #region 非RDS处理逻辑
                try
                {
                    // A missing secret or app key ends the call before any request is made.
                    if (string.IsNullOrEmpty(this.secrets) || string.IsNullOrEmpty(this.app_key))
                    {
                        result.errmsg = "授权码填写错误";
                        return null;
                    }
                    result.runmsg = null;
                    result.filepath = filepath;
                    result.filepath_base = filepath_base;
                    FileIO.CreateFilePath(filepath);
                    /****开始增加建权operation***/
                    /***********验证授权失效,必须再刷新令牌**********/
                    if (dr.Table.TableName != "Table_AX")
                    {
                        object[] itemarray = (object[])(dr.ItemArray);
                        string isCheck = string.Empty;
                        System.Data.DataTable RightRun = DortaRo.Common.ExcuteSql.GetIsRunCheck(itemarray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                        if (RightRun.Rows.Count == 0 || RightRun.Rows[0]["启用建权"].ToString() == "True")
                        {
                            isCheck = "True";
                        }
                        if (isCheck == "True")
                        {
                            if (RightRun.Rows.Count > 0)
                            {
                                Check.CheckRight(dr, app_key, this.secrets, session, "", url_jump, out result.errmsg);
                            }
                            //建权成功才计数
                            if (result.errmsg == "")
                            {
                                DortaRo.Common.ExcuteSql.GetIsRunCheck(itemarray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                            }
                        }
                    }
                    else
                    {
                        //建权(在建权的时候设置每次读物标志,如果A+Table)
                        Check.CheckRight(dr, app_key, this.secrets, session, "", url_jump, out result.errmsg);
                    }
                    /*****结束增加建权operation*******/


                    if (!string.IsNullOrEmpty(result.errmsg))
                    {
                        //验证失败,不再继续处理
                        return null;
                    }
                    dic["page_size"] = page_size.ToString();
                    // The mapping dictionaries must exist before the replay below calls
                    // ParseTrade.
                    Dic();
                    // total_Count first receives ReadLog's count. It is replaced only when the
                    // probe response below is longer than 10 characters.
                    DataTable dtFailRequest = GetFailRequest(filepath_base + "订单下载_经销_use.txt", out total_Count);
                    // Orders from previously failed requests are parsed into MyTradeList before
                    // any new page is fetched.
                    ExcuteFailRequest(dtFailRequest, MyTradeList, "订单下载");
                    if (!string.IsNullOrEmpty(status)) dic.Add("order_status", status);
                    int dataBegin = 0;
                    // TryParse yields 0 for a missing or non-numeric value. A start page of 0
                    // behaves like 1, because the page loop also stops at num > 0.
                    int.TryParse(getRowColValue(dr, "开始页码"), out dataBegin);
                    int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                    // An end page of 0, whether blank or unparsable, means no upper limit.
                    if (page_Max_do == 0) page_Max_do = 999999;
                    //先默认请求一次
                    dic["page_no"] = page_now.ToString();
                    dic.TryGetValue("method", out method);
                    dic["identity"] = "1";
                    Dic();
                    // Probe of page 1, made only to read total_results. Its md5 output goes with
                    // the progress messages.
                    timestr = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, filename_list, null, out md5);
                    int total = 0;
                    if (timestr.Length > 10 )
                    {
                        total_Count = DortaRo.ZendazoDataCheck.Gettotalcount(timestr, "total_results");
                        // Example: 41 orders give 3 pages, with the last page only partly filled.
                        total = (total_Count + page_size - 1) / page_size; //不足1页的仍可catch一页
                    }
                    // With 结束页码 blank (999999) and 3 real pages, page_Max_do becomes 3. With no
                    // orders it becomes 0.
                    if (total < page_Max_do)
                        page_Max_do = total;
                    int num = page_Max_do;
                    // With no orders, one status message is posted and no pages are requested.
                    if (total_Count == 0)
                    {
                        downInfoHandler.PostMsg(downLoaderInfo, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", total_Count, dataBegin, page_Max_do, total, num), Operation, step1, md5, timestr);
                    }
                    else
                    {
                        // Pages are fetched from the last page down to the start page. With 开始页码 2
                        // and page_Max_do 5, pages 5, 4, 3 and 2 are requested. A page whose
                        // response has 10 characters or fewer is skipped without a message.
                        while (num > dataBegin - 1 && num > 0)
                        {
                            // The centaur credentials are re-applied before every page request.
                            GetReq_parms(dic);
                            dic["page_no"] = num.ToString();
                            timestr = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, filename_list, null, out md5);
                            if (timestr.Length > 10)
                            {
                                ParseTrade(timestr, is_Guard);
                                string pageMsg = "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", total_Count, dataBegin, page_Max_do, total, num);
                                downInfoHandler.PostMsg(downLoaderInfo, pageMsg, Operation, step1, md5, timestr);
                                downInfoHandler.Progress(downLoaderInfo, dataBegin, num, pageMsg, Operation, step1, md5, timestr);
                            }
                            num--;
                        }
                    }

                    // With orders present the start page is reported as dataBegin + 1, so a blank
                    // 开始页码 shows as page 1.
                    result.runmsg = string.Format("同步方式:{0},单据状态{6}共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条"
                                                , string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()
                                                , total_Count
                                                , dataBegin + (total_Count > 0 ? 1 : 0)
                                                , page_Max_do
                                                , total
                                                , page_size
                                                , status);
                    // Item rows whose 套餐信息 column is true are removed before the tables are
                    // returned.
                    DataRow[] drowList = MyTradeInfo.Select("套餐信息=true");
                    foreach (DataRow delDr in drowList)
                    {
                        MyTradeInfo.Rows.Remove(delDr);
                    }
                    // Copies are returned so that the next call's Clear does not empty the
                    // caller's tables.
                    return new DataSet { Tables = { MyTradeList.Copy(), MyTradeInfo.Copy() } };

                }
                catch (Exception e)
                {
                    // A new Trade_Result drops any partial runmsg or paths. The row's "同步方式" is
                    // reset to "正常" and the full exception is appended to gettrade.log in the
                    // application folder.
                    result = new Trade_Result();
                    result.errmsg = e.ToString();
                    DortaRo.ZendazoDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                    DortaRo.Common.Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\gettrade.log", false);
                    return null;
                }
                #endregion

            }
            else
            {
                #region RDS请求数据

                try
                {
                    if (string.IsNullOrEmpty(this.secrets) || string.IsNullOrEmpty(this.app_key))
                    {
                        result.errmsg = "授权码填写错误";
                        return null;
                    }
                    result.runmsg = null;
                    result.filepath = filepath;
                    result.filepath_base = filepath_base;
                    FileIO.CreateFilePath(filepath);
      
                    dic["page_size"] = page_size.ToString();
                    Dic();
                    DataTable dtFailRequest = GetFailRequest(filepath_base + "订单下载_经销_use.txt", out total_Count);
                    ExcuteFailRequest(dtFailRequest, MyTradeList, "订单下载");
                    // In RDS mode the status code is translated by GetStatus. An unknown code
                    // still adds order_status, with an empty value.
                    if (!string.IsNullOrEmpty(status)) dic.Add("order_status", GetStatus(status));
                    int dataBegin = 0;
                    int.TryParse(getRowColValue(dr, "开始页码"), out dataBegin);
                    int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                    // beginNum keeps the raw start page for the summary, while dataBegin is raised
                    // from 0 to 1 for the loop.
                    int beginNum = dataBegin;
                    if (page_Max_do == 0) page_Max_do = 999999;
                    if (dataBegin == 0) dataBegin = 1;
                    //先默认请求一次
                    dic["page_no"] = page_now.ToString();
                    dic.TryGetValue("method", out method);
                    dic["identity"] = "1";
                    Dic();
                    int timeoutCount = 0;
                    int failedPageCount = 0;
                    // num never changes here; the loop advances dataBegin instead. It therefore
                    // ends after page page_Max_do, after a zero-result page, or at one of the
                    // early returns.
                    int num = page_Max_do;
                    bool flag = true;
                    while (num > dataBegin - 1 && num > 0 && flag)
                    {
                        GetReq_parms(dic);
                        // Each RDS request carries the current page, the RDS server, the nick, the
                        // rdsid and a fixed method name in underscore form.
                        dic["page_no"] = dataBegin.ToString();
                        dic["url_jump"] = rds_addserver;
                        dic["nick"] = nick;
                        dic["rdsid"] = rdsid;
                        dic["method"] = "taobao_fenxiao_dealer_requisitionorder_query";
                        timestr = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, filename_list, null, out timestr);

                        // A page reporting zero results marks the end. IsStopRds is set and the
                        // loop exits after this iteration. Such a page also contains
                        // "<total_results>", so it counts as a success below.
                        if (timestr.ToString().Contains("<total_results>0</total_results>"))
                        {
                            //没有停止订单再请求一次
                            result.IsStopRds = "停止同步订单";
                            flag = false;
                            result.errmsg = "";
                        }

                        // A page counts as a success when it has a total_results tag and no
                        // timeout text. A success resets both failure counters and is parsed into
                        // the tables.
                        if (timestr.ToString().Contains("<total_results>") && !timestr.ToString().Contains("请求聚石塔服务器操作超时"))
                        {
                            timeoutCount = 0;
                            failedPageCount = 0;
                            ParseTrade(timestr, is_Guard);
                        }
                        else
                        {
                            failedPageCount++;
                        }

                        //返回"请求聚石塔服务器操作超时"就再调用一次
                        if (timestr.ToString().Contains("请求聚石塔服务器操作超时"))
                        {
                            result.filepath_base = null;
                            DortaRo.ZendazoDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                            timeoutCount = timeoutCount + 1;
                        }
                        // The page number advances even after a failure, so a failed page is not
                        // requested again.
                        dataBegin++;

                        // Four timeouts in a row bring both counters to 4. This test runs first,
                        // so the timeout message wins over the generic failure below.
                        if (timeoutCount > 3)
                        {
                            result.runmsg = string.Format("同步方式:{0},单据状态{2},{1}", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), "请求聚石塔服务器操作超时", string.IsNullOrEmpty(status) ? "默认状态" : status);
                            result.errmsg = timestr.ToString();
                            return null;
                        }

                        // Reached after four consecutive failed responses where at least one was
                        // not a timeout.
                        if (failedPageCount > 3)
                        {
                            result.runmsg = string.Format("同步方式:{0},单据状态{2},{1}", dr["同步方式"].ToString() == "" ? "普通" : dr["同步方式"].ToString(), "聚石塔请求异常", string.IsNullOrEmpty(status) ? "默认状态" : status);
                            result.errmsg = "订单页码计算错误$@$聚石塔同步订单异常,请联系Nimbus技术人员！@$@";
                            result.filepath_base = null;
                            return null;
                        }
                    }

                    // In RDS mode the reported total is the number of parsed order rows, not a
                    // count from the server.
                    total_Count = MyTradeList.Rows.Count;
                    result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条"
                                                , string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()
                                                , total_Count
                                                , (beginNum > 0 ? beginNum : 1)
                                                , dataBegin - 1
                                                , page_Max
                                                , page_size);

                    return new DataSet { Tables = { MyTradeList.Copy(), MyTradeInfo.Copy() } };

                }
                catch (Exception e)
                {
                    result = new Trade_Result();
                    result.errmsg = e.ToString();
                    DortaRo.ZendazoDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                    DortaRo.Common.Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\gettrade.log", false);
                    return null;
                }

                #endregion
            }
        }
        
        /// <summary>
        /// Translates a numeric status code into the API's order status string, for example "7" to
        /// WAIT_FOR_SUPPLIER_DELIVER. Any code other than 5, 7, 8, 9 or 10 gives an empty string.
        /// </summary>
        public string GetStatus(string status)
        {
            switch (status)
            {
                case "5":
                    status = "BOTH_AGREE_WAIT_PAY";
                    break;
                case "7":
                    status = "WAIT_FOR_SUPPLIER_DELIVER";
                    break;
                case "8":
                    status = "WAIT_FOR_APPLIER_STORAGE";
                    break;
                case "9":
                    status = "TRADE_FINISHED";
                    break;
                case "10":
                    status = "TRADE_CLOSED";
                    break;
                default:
                    status = "";
                    break;
            }
            return status;
        }

        /// <summary>
        /// Reads the failed-request log into a table whose "请求" column ExcuteFailRequest replays.
        /// DelCount receives the count that ReadLog reports.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return DortaRo.Common.Log.ReadLog(filename, out DelCount);
        }

        #region 字典
        /// <summary>
        /// Builds the four mappings from paired arrays. Each API-name array and its column-name
        /// array have matching order and length (13, 10, 8 and 2 entries), so index 3 pairs
        /// total_price with "#买家实际支付金额#总金额". Keep both arrays aligned when adding a field.
        /// </summary>
        void Dic()
        {
            #region 订单下载
            //订单
            string[] tid = new string[] { 
            "applier_nick",
            "dealer_order_id",
            "logistics_fee",
            "total_price",
            "order_status",
            "logistics_type",
            "audit_time_supplier",
            "quantity_count",
            "pay_type",
            "modified_time",
            "pay_time",
            "supplier_memo",
            "supplier_memo_flag"};
            // Column names, listed in the same order as tid. For example, audit_time_supplier is
            // stored in 订单创建时间.
            string[] tid1 = new string[] { 
            "买家会员名",
            "订单编号",
            "买家应付邮费",
            "#买家实际支付金额#总金额",
            "订单状态",
            "运送方式",
            "订单创建时间",
            "宝贝总数量",
            "支付方式",
            "修改时间",
            "订单付款时间",
            "订单备注",
            "旗帜颜色"
                                                                               
                                                         };

            //订单详情
            string[] tid2 = new string[] { 
             "product_id",
            "quantity",
            "product_title",
            "price_count",
            "final_price",
            "dealer_detail_id",
            "sku_number",
            "sku_id",
            "sku_spec",
            "is_deleted"};
            // Item column names aligned with tid2. is_deleted lands in 套餐信息, the column whose true
            // rows are removed before results are returned.
            string[] tid3 = new string[] { 
             "itemID",
            "购买数量",
            "标题",
            "#商品支付#买家实付金额",
            "#单价#价格",
            "子订单编号",
            "#外部系统编号#商家编码",
            "SKU编号",
            "商品属性",
            "套餐信息"
                                                         };

            // Receiver fields, aligned with _receiver1. These are the 收货人 columns that
            // MyCombineAddress later joins into 收货地址.
            string[] _receiver = new string[]
            {
               "name",
                "phone",
                "mobile_phone",
                "state",
                "city",
                "district",
                "address",
                "zip"   
            };

            // The guard mapping keeps only the order id and the buyer nick. ParseTrade uses it
            // when isGuard is true.
            string[] _guard = new string[]
            {
                  "dealer_order_id",
                "applier_nick"
            };

            string[] _guard2 = new string[]
            {
                "订单编号",
                 "买家会员名"
            };

            string[] _receiver1 = new string[]
            {
                "收货人姓名",
                "联系电话",
                "联系手机",
                "收货人省份",
                "收货人城市",
                "收货人地区",
                "收货人详细地址",
                "收货人邮编"};
            #endregion

            // The dictionaries are replaced on every call, so calling Dic more than once only
            // rebuilds the same content.
            TradeDic = DortaRo.ZendazoDataCheck.MakeDic(tid, tid1);
            ItemDic = DortaRo.ZendazoDataCheck.MakeDic(tid2, tid3);
            _receiverMapping = DortaRo.ZendazoDataCheck.MakeDic(_receiver, _receiver1);
            _tradGuard = DortaRo.ZendazoDataCheck.MakeDic(_guard, _guard2);
        }
        #endregion

        #region 获取交易明细
        /// <summary>
        /// Looks up one dealer order by its id. It builds fresh tables, sends a single query with
        /// the id and without a date range, and parses the response in full mode. It reports the
        /// outcome through progress messages and returns copies of the tables, which are empty when
        /// the lookup fails.
        /// </summary>
        public DataSet GetTradeClient(System.Data.DataRow dr,
                                            string runbatch,
                                            string status,
                                            string tid, 
                                            string seller_nick
                                           )
        {
            //数据检查           

            if (string.IsNullOrEmpty(tid) && !string.IsNullOrEmpty(seller_nick) ||string.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "此平台只支持订单编号查询，请填写订单编号！", Operation, step1, "", "");
                return null;
            }

            string method = "taobao.fenxiao.dealer.requisitionorder.query";
            string timestr = "";
            string resxml = "";
            DataSet ds = new DataSet();
            // Unlike GetTrade, this path always starts with new tables.
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();
            //初始化参数
            Dictionary<string, string> dic = TradeInit(dr, runbatch);

            Dic();

            dic.Add("dealer_order_ids", tid);
            // The date range, url_jump and the old method are removed so that the query filters by
            // order id alone and uses the dotted method name.
            dic.Remove("start_date");
            dic.Remove("end_date");
            dic.Remove("url_jump");
            dic.Remove("method");
            dic.Add("method", method);

            DataRow ordr = MyTradeList.NewRow();
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始获取经销订单" + tid, Operation, step1, "", "");
            resxml = TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, filename_list, null, out timestr);
            // A response of 10 characters or fewer, or one without a <dealer_order> node, is
            // reported and nothing is parsed.
            if (resxml.Length > 10)
            {
                if (resxml.ToString().Contains("<dealer_order>"))
                {
                    ParseTrade(resxml, false);
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, "成功获取经销订单" + tid, Operation, step1, "", "");
                }
                else
                {
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, "下载订单失败" + tid, Operation, step1, "", "");
                }
            }
            else
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "数据返回错误" + resxml, Operation, step1, "", "");
            }
            ds.Tables.Add(MyTradeList);
            // Item rows flagged in 套餐信息 are removed before return, as in GetTrade.
            DataRow[] drowList = MyTradeInfo.Select("套餐信息=true");
            foreach (DataRow delDr in drowList)
            {
                MyTradeInfo.Rows.Remove(delDr);
            }

            ds.Tables.Add(MyTradeInfo);
            return new DataSet { Tables = { MyTradeList.Copy(), MyTradeInfo.Copy() } };
        }
        #endregion

        /// <summary>
        /// 处理订单信息(order,orderitem)
        /// </summary>
        /// <param name="responeXml">xml</param>
        /// <param name="isGuard">是否只取订单编号和买家会员名</param>
        private void ParseTrade(string responeXml, bool isGuard)
        {
            if (isGuard)
            {
                DataHelper.ParseXml(responeXml, new Dictionary<string, MappingData> // <key = xml节点名称，value = 数据处理相关>
                {
                    {"dealer_order",new MappingData{mappingDic=_tradGuard, table = MyTradeList}},
                    {"receiver",MappingData.SkipNodeData},// <value = null 则跳过改节点>        
                    {"dealer_order_detail",MappingData.SkipNodeData}// <value = null 则跳过改节点>          
                });
            }
            else
            {
                DataHelper.ParseXml(responeXml, new Dictionary<string, MappingData> // <key = xml节点名称，value = 数据处理相关>
                {
                    {"dealer_order",new MappingData{mappingDic=TradeDic, table = MyTradeList,rowAction=dr=>{
                           MyCombineAddress(dr);              

                    }}},
                    {"receiver",new MappingData{mappingDic=_receiverMapping}},
                    {"dealer_order_detail",new MappingData{mappingDic=ItemDic, table = MyTradeInfo
                        ,parentCopyColumns=new[]{"订单编号"}
                        ,rowAction=dr=>{//当前作用结点的行回调
                            GetSysPrice(dr);//设置系统优惠总金额(t_trade_info.系统优惠金额) = 单价-价格（t_trade_info.单价-t_trade_info.价格）;
                        }}}
                });
            }
        }

        /// <summary>
        /// Fills the combined address and the remark, then hashes the whole row. The order matters:
        /// the hash is taken last, so it covers both new values.
        /// </summary>
        public static void MyCombineAddress(DataRow dr)
        {
            // Empty parts still leave their separators, so an empty 收货人国家 gives a leading space.
            dr["收货地址"] = string.Join(" ", new[]{
                dr["收货人国家"].ToString(),                       
                dr["收货人省份"].ToString(),
                dr["收货人城市"].ToString(),  
                dr["收货人地区"].ToString(),    
                dr["收货人详细地址"].ToString(),
                dr["收货人邮编"].ToString()
            });

            dr["交易备注"] = "经销单";

            //订单校验码
            StringBuilder strBuilder = new StringBuilder();
            // The hash input is every column's string form, in column order, including whatever
            // 校验码 currently holds.
            foreach (object i in dr.ItemArray)
            {
                strBuilder.Append(i.ToString());
            }
            ZendazoDataCheck.SetMd5Value(dr, strBuilder.ToString(), "校验码");
        }

        /// <summary>
        /// Makes sure 单价 has a value, hashes the item row into MD5, then stores 单价 minus 价格.
        /// Example: 单价 12.5 and 价格 10 give "2.50".
        /// </summary>
        private static void GetSysPrice(DataRow dr)
        {
            float price_if = 0;
            float price2 = 0;

            // DBNull.ToString() returns "", so a database null takes this branch. A missing 单价
            // copies 价格, and if both are missing, both become 0.
            if (dr["单价"].ToString() == "" || dr["单价"] == null)
            {
                if (dr["价格"] == null || dr["价格"].ToString() == "")
                {
                    dr["单价"] = 0;
                    dr["价格"] = 0;
                }
                else
                {
                    dr["单价"] = dr["价格"];
                }
            }

            //计算系统优惠金额
            price_if = Convert.ToSingle(dr["单价"]);
            price2 = Convert.ToSingle(dr["价格"]);

            // The hash is taken before 系统优惠金额 is written, so it covers the column's earlier value.
            StringBuilder strBuilder = new StringBuilder();
            object[] itemarray = dr.ItemArray;
            foreach (object i in itemarray)
            {
                strBuilder.Append(i.ToString());
            }
            ZendazoDataCheck.SetMd5Value(dr, strBuilder.ToString(), "MD5");


            // Float subtraction formatted to two decimals.
            dr["系统优惠金额"] = (price_if - price2).ToString("0.00");
        }

        /// <summary>
        /// Replays each logged request for the "订单下载" type; any other type does nothing. Each
        /// response is parsed in full mode into the shared tables, whatever it contains.
        /// </summary>
        private void ExcuteFailRequest(System.Data.DataTable dt, System.Data.DataTable dt2, string type)
        {

            string timestr = null;
            if (type == "订单下载")
            {
                foreach (DataRow dr1 in dt.Rows)
                {

                    // The stored request string is decoded back into a parameter dictionary using
                    // UTF-8.
                    Dictionary<string, string> dics = DortaRo.ZendazoDataCheck.GetDicFromStr(dr1["请求"].ToString(), "UTF-8");
                    // An empty method is passed, so the replayed parameters alone describe the
                    // call.
                    string resxml = TaobaoJsonRestClient.RetryApi(dics, "", "", retryMax, secrets, filename, filename_list, null, out timestr);
                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, timestr, resxml);
                    ParseTrade(resxml, false);
                }
            }
        }
        #region 单笔交易下载
        /// <summary>
        /// Fetches one order's detail and returns the raw response. The secret is taken from the
        /// dictionary only when the field is still empty. The response is logged to the detail
        /// files with "purchase_order_id", and a step2 message carries the order id.
        /// </summary>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, bool IsCompare)
        {
            // dic and req_parms are the same object, so every removal and addition below changes
            // the caller's dictionary.
            Dictionary<string, string> dic = req_parms;
            if (String.IsNullOrEmpty(secrets) && dic.ContainsKey("secrets"))
            {
                secrets = dic["secrets"];
            }
            //移除掉不符合
            dic.Remove("secrets");
            // Removing the key first lets Add succeed even when a previous call left an id behind.
            req_parms.Remove("dealer_order_ids");
            dic.Add("dealer_order_ids", tid);

            string md5 = null;

            StringBuilder re = new StringBuilder("");
            re.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, fileName2, filename_detail, "purchase_order_id", out md5));
            downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, md5, re.ToString());
            // The id is removed again so that the caller's dictionary can be reused for the next
            // order.
            dic.Remove("dealer_order_ids");
            return re.ToString();
        }
        #endregion
        /// <summary>
        /// Overwrites the three centaur keys on each RDS page request, using the values TradeInit
        /// loaded.
        /// </summary>
        private void GetReq_parms(Dictionary<string, string> dic)
        {
            dic["centaur_pwd"] = centaur_pwd;
            dic["centaur_account"] = centaur_account;
            dic["centaur_server"] = centaur_server;
        }
    }

}
