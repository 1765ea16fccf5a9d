/*
 * Downloads orders and their line items from a remote order API into DataTables, keyed by order
 * number. TradeInit loads credentials and file paths and must run first. GetTrade counts the
 * matching orders, fetches list pages from last to first, and then starts worker threads
 * (GetTradesInfo, GetTradeInfo) that fetch each order's items and merge them under Lock into the
 * shared MyTradeList and MyTradeInfo tables. GetTradeClient does the same for one order number,
 * and GetPageSplit only counts records to plan page splits. Requests logged as failed in earlier
 * runs are replayed before the new data is fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Data;
using DortaRo.Common;
using System.Web;
using System.Web.Security;
using DortaRo;



namespace ZalriTor
{
    /// <summary>
    /// Order downloader for one shop. Its instance fields (credentials, tables, paths) are
    /// overwritten on each TradeInit or GetTrade call, so one instance serves one download at a
    /// time.
    /// </summary>
    public class Trade : ZendazoDataCheck, ITrade
    {

        //下载相关
        private int page_Max_do = 999999, page_now = 1, page_size = 50, page_Max = 999999;        //当前需要下载的页数，默认下载全部

        //1.连接
        private const string step1 = "订单列表下载中";      //订单下载页面显示的过程值
        /// <summary>
        /// Stage labels passed to the progress handler: step1 for list and per-order progress,
        /// step2 for each detail response.
        /// </summary>
        private const string step2 = "订单详情下载中";      //订单下载页面显示的过程值
        /// <summary>
        /// Maps only the order number column to order_sn. It is used to fill MyTradeList_temp, the
        /// work list that the detail threads walk.
        /// </summary>
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();      //订单主表里包含的栏位
        /// <summary>
        /// Shared lock object. Every detail thread takes it before writing to MyTradeList or
        /// MyTradeInfo.
        /// </summary>
        public string Lock = "LOCK";

        /// <summary>
        /// app_id and secret are read from the sid and source request parameters in TradeInit.
        /// shopID and platformType are copied from the input row in GetTrade and written onto each
        /// parsed detail row.
        /// </summary>
        private string secret, app_id, shopID, platformType; //密钥，应用ID

        //2.获取订单
        private DataTable MyTradeList, MyTradeList_temp, MyTradeInfo;

        /// <summary>
        /// File name prefix under filepath that is passed to the detail API calls, alongside
        /// filename_detail under filepath_base.
        /// </summary>
        private string fileName2;  //需要比较的文件名

        #region 从文件中获取请求

        /// <summary>
        /// Reads the requests logged as failed from the given file and returns them as a table.
        /// DelCount receives the count that Log.ReadLog reports.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return Log.ReadLog(filename, out DelCount);
        }

        /// <summary>
        /// Replays logged failures into dt2. For the "订单下载" (list) type, each row's "请求" column is
        /// parsed as a UTF-8 parameter string and resent. The rows of each response are then added
        /// to dt2 using TradeDic's columns. Any other type string does nothing.
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            if (type == "订单下载")
            {
                Dictionary<string, string> list;
                foreach (DataRow dr in dt.Rows)
                {
                    string errmsg = null;
                    // Each logged row holds a full request, so the rebuilt dictionary needs no
                    // extra parameters before it is resent.
                    list = GetDicFromStr(dr["请求"].ToString(), "UTF-8");

                    // The method argument is empty, so the method name has to come from the
                    // parameters that were logged.
                    string xml = JsonRestClient.RetryApi(list, "", "", retryMax, secret, filename, filename_list, null, out errmsg);

                    downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, errmsg, xml);

                    string json = "";
                    try
                    {
                        json = xml;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("唯品会获取订单出错", "", "唯品会转换json为xml出错", "    平台返回信息为：" + xml + "        出错信息为：" + ex.ToString(), filepath + "唯品会转换数据出错.log", false);
                    }

                    // In GetTrade, dt2 is MyTradeList_temp, so orders recovered from failed list
                    // pages are also queued for detail download.
                    AddList(dt2, json, "item", TradeDic);
                }
            }
            else if (type == "订单明细")
            {
                // For the detail type, the logged rows and their "请求" column go to the AddList
                // overload together with dt2 and the order number column, before the detail
                // threads read MyTradeList_temp.
                AddList(dt, "请求", dt2, "订单编号");
            }
        }
        #endregion



        #region 订单同步
        /// <summary>
        /// 订单下载初始化
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch, out string errMsg)
        {
            // Set is given the "订单下载" type and the run batch. It establishes filepath,
            // filepath_base and filename, which the paths below build on.
            Set(dr, "订单下载", runbatch);

            // The detail files have two roots: fileName2 sits under the per-run filepath and
            // filename_detail under filepath_base. They are passed as separate arguments to every
            // detail request.
            fileName2 = filepath + "订单明细";

            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";

            // If sid or source is absent, TryGetValue leaves app_id or secret null, and the
            // credential check then decides errMsg.
            Dictionary<string, string> req_parms = Init.InitTradeList(dr);
            req_parms.TryGetValue("sid", out app_id);
            req_parms.TryGetValue("source", out secret);
             
            // Callers treat a non-empty errMsg as a stop signal and do not use the returned
            // parameters.
            Check.CheckRight(app_id, secret, filename, filename_list, out errMsg);

            return req_parms;
        }


        /// <summary>
        /// 获取页数
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <param name="errMsg">errMsg</param>
        /// <returns></returns>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errMsg, string status, out int split_Time, out int split_TimeB)
        {
            // Gives errMsg a value before TradeInit overwrites it through its own out parameter.
            errMsg = null;
            // A null run batch is passed here, because this call only counts records.
            Dictionary<string, string> req_parms = TradeInit(dr, null, out errMsg);

            Dictionary<int, int> dic = new Dictionary<int, int>();
            // On a setup failure, both split values are set to 0 and an empty map is returned, so
            // no page ranges get planned.
            if (!String.IsNullOrEmpty(errMsg))
            {
                split_Time = split_TimeB = 0;
                return dic;
            }

            //1.Init condition parameter
            string method = null;
            req_parms.TryGetValue("method", out method);

            StringBuilder sb = new StringBuilder("");

            #region 获取时间段内有多少记录
            // A non-empty status replaces any stat filter from the initial parameters. An empty
            // status keeps whatever the parameters already had.
            if (!String.IsNullOrEmpty(status))
            {
                req_parms["stat"]=status;
            }

            string respXml = null;
            // Page 1 with a page size of 1 returns the smallest response that still carries the
            // "total" count.
            req_parms.Add("p", "1");
            req_parms.Add("l", "1");
            sb.Append(JsonRestClient.RetryApi(req_parms, "", method, retryMax, secret, filename, filename_list, null, out respXml));

            int totalCount = 0;
            // If the response contains "error_code", totalCount stays 0 and the split is planned
            // for zero records.
            if (!sb.ToString().Contains("error_code"))
            {
                string json = "";
                try
                {
                    json = sb.ToString();
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("唯品会获取订单出错", "", "唯品会转换json为xml出错", "    平台返回信息为：" + sb.ToString() + "        出错信息为：" + ex.ToString(), filepath + "唯品会转换数据出错.log", false);
                }

                totalCount = Gettotalcount(json, "total");
                // Ceiling division: for example, 101 orders with page_size 50 gives (101 + 49) /
                // 50 = 3 pages.
                page_Max = (totalCount + page_size - 1) / page_size;
                sb.Remove(0, sb.Length);
            }
            #endregion
            string sb_type = String.Empty;
            // When the row's operation type is "同步订单" (order sync), "增量" (incremental) is passed
            // as the split type. Otherwise an empty type is used.
            if (dr["操作类型"].ToString()=="同步订单") sb_type = "增量";
           dic = PageSplit(totalCount, page_size, sb_type, out split_Time, out split_TimeB);
           return dic;
        }


        /// <summary>
        /// 订单下载
        /// </summary>
        /// <param name="dr">DataRow，Excel过来的行</param>
        /// <param name="result">下载过程中得到的返回值，包括文件夹路径，文件名等</param>
        /// <param name="runbatch">下载批次号</param>
        /// <param name="status">订单状态，可不填</param>
        /// <returns>DataSet</returns>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            // result is created first so that both the early-return path and the exception path
            // can fill its errmsg.
            result = new Trade_Result();
            try
            {
                result.runmsg = null;
                Dictionary<string, string> req_parms = TradeInit(dr, runbatch, out result.errmsg);
                if (!String.IsNullOrEmpty(result.errmsg)) return null;
                result.filepath = filepath;

               FileIO.CreateFilePath(filepath);  //创建文件夹

                int page_do_num = 0;
                // The start and end pages come from the row. A missing or unparsable value becomes
                // 0 and is then replaced by a default just below.
                Int32.TryParse(ZendazoDataCheck.getRowColValue(dr, "开始页码"), out page_do_num);
                Int32.TryParse(ZendazoDataCheck.getRowColValue(dr, "结束页码"), out page_Max_do);
                platformType = dr["平台类型"].ToString();
                shopID = dr["店铺编号"].ToString();

                // An end page of 0 means "all pages" (999999, clamped later to the real page
                // count). A start page of 0 means page 1.
                if (page_Max_do == 0) page_Max_do = 999999;
                if (page_do_num == 0) page_do_num = 1;

                result.filepath_base = filepath_base;  //记录失败数的路径

                //1.Init condition parameter
                string method = null;
                req_parms.TryGetValue("method", out method);

                #region 获取请求重试
                int failcount = 0;

                // Failed list requests are read from "订单下载_use.txt" under filepath_base and
                // replayed before the new pages are fetched.
                DataTable dtFail = GetFailRequest(filepath_base + "订单下载_use.txt", out failcount);
                #endregion



                DataSet ds = new DataSet();
                // Each call builds fresh tables. MyTradeList gets the full TradeDic columns, and
                // MyTradeList_temp is the work list of order numbers for the detail threads.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();

                StringBuilder sb = new StringBuilder("");
                // Replayed list pages go only into MyTradeList_temp (with TradeDic columns), not
                // into MyTradeList.
                ExcuteFailRequest(dtFail, MyTradeList_temp, "订单下载");

                #region 获取订单数据

                // nodeDic is an instance field that persists across calls, and Dictionary.Add
                // throws on a duplicate key, so the mapping is added only once.
                if (nodeDic.Count == 0)
                {
                    nodeDic.Add("订单编号", "order_sn");
                }


                int page_max_c = 0;
                // The same status override as in GetPageSplit, applied before the counting
                // request.
                if (!string.IsNullOrEmpty(status)) req_parms["stat"] = status;

                string errmsg = null;
                // This first request omits "l" and is used only for its "total" field. The page
                // size is set afterwards. xml_urlencode=1 is kept for all later list requests,
                // which is why name and address fields are URL-decoded at the end.
                req_parms.Add("p", "1");
                req_parms.Add("xml_urlencode", "1");
                sb.Append(JsonRestClient.RetryApi(req_parms, "", method, retryMax, secret, filename, filename_list, null, out errmsg));

                
                int totalCount = 0;
                // An error response leaves totalCount and page_max_c at 0, which empties the page
                // loop below.
                if (!sb.ToString().Contains("error_code"))
                {
                    string json = "";
                    try
                    {
                        json = sb.ToString();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("唯品会获取订单出错", "", "唯品会转换json为xml出错", "    平台返回信息为：" + sb.ToString() + "        出错信息为：" + ex.ToString(), filepath + "唯品会转换数据出错.log", false);
                    }
                    totalCount = Gettotalcount(json, "total");
                    // For example, totalCount 0 gives page_max_c 0, and 120 gives (120 + 49) / 50
                    // = 3.
                    page_max_c = (totalCount + page_size - 1) / page_size;
                }
                sb.Remove(0, sb.Length);

                // The requested end page is clamped to the pages that exist. For example, an end
                // page of 999999 with 3 real pages becomes 3.
                if (page_max_c < page_Max_do) page_Max_do = page_max_c;

                // From here on, every page request asks for page_size (50) orders per page.
                req_parms["l"] = page_size.ToString();
                
                string errmsga;
                // Pages are fetched from the last one down to the start page. With start 1 and end
                // 3, the order is 3, 2, 1. The i > 0 guard stops the loop when the clamped end is
                // 0. A start page above the end page also skips the loop.
                for (int i = page_Max_do; i > page_do_num - 1 && i>0; i--)
                {
                    errmsga = null;
                    req_parms["p"] = i.ToString();
                    sb.Append(JsonRestClient.RetryApi(req_parms, "", method, retryMax, secret, filename, filename_list, null, out errmsga));

                    // A page whose response contains "error_code" adds no rows and posts no
                    // progress. Its retry is left to what RetryApi records in filename_list.
                    if (!sb.ToString().Contains("error_code"))
                    {
                        string json = "";
                        try
                        {
                            json = sb.ToString();
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLogs("唯品会获取订单出错", "", "唯品会转换json为xml出错", "    唯品会返回信息为：" + sb.ToString() + "        出错信息为：" + ex.ToString(), filepath + "唯品会转换数据出错.log", false);
                        }
                        // The same response is parsed twice: once into the order number work list,
                        // and once into the full order table.
                        AddList(MyTradeList_temp, json, "item", nodeDic);

                        // TradeDic drives the full parse, including the composite and computed
                        // fields described on that dictionary.
                        AddList(MyTradeList, json, "item", TradeDic);

                        downInfoHandler.Progress(downLoaderInfo, page_do_num, i, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, page_do_num, page_Max_do, page_max_c, i)), Operation, step1, errmsga, sb.ToString());
                        downInfoHandler.PostMsg(downLoaderInfo,  string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status, string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, page_do_num, page_Max_do, page_max_c, i)), Operation, step1, errmsga, sb.ToString());
                    }
                    sb.Remove(0, sb.Length);
                }
                #endregion

                result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalCount, page_do_num, page_Max_do, page_max_c, page_size);


                // In guard mode the details are skipped, and the returned set holds the order
                // number work list together with an item table that this call has not filled.
                if (!is_Guard)
                {
                    GetTradesInfo();

                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                else
                {
                    // The guard result still contains any orders recovered from logged failures,
                    // because those were replayed into MyTradeList_temp.
                    ds.Tables.Add(MyTradeList_temp);
                    ds.Tables.Add(MyTradeInfo);
                }


                // An authorization failure is reported in errmsg ("授权码填写错误", authorization code
                // entered incorrectly), but the data set is still returned below.
                if (!CanContinue)
                {
                    result.errmsg = "授权码填写错误";
                }

                // The four name and address columns are URL-decoded, matching the xml_urlencode
                // request flag.
                foreach (DataRow dr_d in MyTradeList.Rows)
                {
                    dr_d["收货人姓名"] = HttpUtility.UrlDecode(dr_d["收货人姓名"].ToString());
                    dr_d["收货人详细地址"] = HttpUtility.UrlDecode(dr_d["收货人详细地址"].ToString());
                    dr_d["收货地址"] = HttpUtility.UrlDecode(dr_d["收货地址"].ToString());
                    dr_d["买家会员名"] = HttpUtility.UrlDecode(dr_d["买家会员名"].ToString());

                    // The district is the segment between the last two dots. For example,
                    // "A.B.C.road 1" gives prefix "A.B.C" and then "C". With a single dot,
                    // "A.road" gives "A", because LastIndexOf returns -1 and the slice starts at
                    // 0. With no dot, the district is "未知" (unknown).
                    if (dr_d["收货人详细地址"].ToString().Contains("."))
                    {
                        dr_d["收货人地区"] = dr_d["收货人详细地址"].ToString().Substring(0, dr_d["收货人详细地址"].ToString().LastIndexOf('.')).Substring(dr_d["收货人详细地址"].ToString().Substring(0, dr_d["收货人详细地址"].ToString().LastIndexOf('.')).LastIndexOf('.') + 1);
                    }
                    else
                    {
                        dr_d["收货人地区"] = "未知";
                    }
                }

                return ds;
            }
            catch (Exception ex)
            {
                // On any exception, the error is logged, the paths and run message in result are
                // cleared, and null is returned.
                Log.WriteLogs("唯品会获取订单异常", "", "唯品会获取订单异常", ex.ToString(), filepath + "唯品会获取订单异常", false);
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                // Through UpdateRowSource, the input row's sync mode column ("同步方式") is set back
                // to "正常" (normal).
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }

        }

        #region 补货发货
        /// <summary>
        /// 单笔下载与补单的区别是可以下载全部状态的订单，不限于"已审核"订单
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="status">可为空，若填的话，这应为订单的状态</param>
        /// <param name="tid">订单编码</param>
        /// <param name="seller_nick">不需要</param>
        /// <returns></returns>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            // Fresh tables are created, as in GetTrade, so that GetTradesInfo works only on this
            // one order.
            DataSet ds = new DataSet();
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();

            string errmsg;
            // The order number and a one-year add-time window, ending now, are written into the
            // list parameters before errmsg is checked.
            Dictionary<string, string> req_parms = TradeInit(dr, runbatch, out errmsg);
            req_parms["order_sn"] = tid;

            req_parms["st_add_time"] = DateTime.Now.AddYears(-1).ToString("yyyy-MM-dd HH:mm:ss");
            req_parms["et_add_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            req_parms.Add("xml_urlencode", "1");

            // A setup failure or an empty order number returns null without making any API call.
            if (!String.IsNullOrEmpty(errmsg)) return null;

            // An empty tid is rejected with a progress message that this platform cannot look
            // orders up by member ID.
            if (String.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "唯品会平台提供的接口不支持会员ID查单的功能", Operation, step1, "", "");
                return null;
            }

            //record the req 
            DataRow drNew = MyTradeList_temp.NewRow();
            // Seeding the work list with tid makes GetTradesInfo fetch this order's items, even if
            // the list request fails.
            drNew["订单编号"] = tid;
            MyTradeList_temp.Rows.Add(drNew);

            downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");

            string errmsg_Ex = null;
            // The list method is fixed to "pop/order_list" here, instead of the method from the
            // initial parameters.
            string respXml = JsonRestClient.RetryApi(req_parms, "", "pop/order_list", retryMax, secret, filename, filename_list, null, out errmsg_Ex);

            if (!respXml.Contains("error_code"))
                AddList(MyTradeList, respXml, "item", TradeDic);

            // The process continues only if the response has no error code and its stat node reads
            // "10". Otherwise a message reports that only audited orders can be queried, and null
            // is returned. An error response skips this check and still goes on to the detail
            // download.
            if (!respXml.Contains("error_code") && DataHelper.GetNodeText(respXml, "stat") != "10")
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "订单号：" + tid + "，订单不符合查询状态，只可以查询订单状态为‘订单已审核’的订单", Operation, step1, "", "");
                return null;
            }


            // The order header comes from the list response above. GetTradesInfo adds the line
            // items, and this method then decodes the header fields exactly as GetTrade does.
            GetTradesInfo();

            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("共下载订单数{0}", MyTradeList.Rows.Count), Operation, step1, "", "");
            foreach (DataRow dr_d in MyTradeList.Rows)
            {
                dr_d["收货人姓名"] = HttpUtility.UrlDecode(dr_d["收货人姓名"].ToString());
                dr_d["收货人详细地址"] = HttpUtility.UrlDecode(dr_d["收货人详细地址"].ToString());
                dr_d["收货地址"] = HttpUtility.UrlDecode(dr_d["收货地址"].ToString());
                dr_d["买家会员名"] = HttpUtility.UrlDecode(dr_d["买家会员名"].ToString());

                if (dr_d["收货人详细地址"].ToString().Contains("."))
                {
                    dr_d["收货人地区"] = dr_d["收货人详细地址"].ToString().Substring(0, dr_d["收货人详细地址"].ToString().LastIndexOf('.')).Substring(dr_d["收货人详细地址"].ToString().Substring(0, dr_d["收货人详细地址"].ToString().LastIndexOf('.')).LastIndexOf('.') + 1);
                }
                else
                {
                    dr_d["收货人地区"] = "未知";
                }
            }

            ds.Tables.Add(MyTradeList);
            ds.Tables.Add(MyTradeInfo);
            return ds;
        }
        #endregion
        #endregion

        #region 获取订单详情

        /// <summary>
        /// 订单详情总控
        /// </summary>
        private void GetTradesInfo()
        {
            try
            {
                int failcount = 0;

                // Failed detail requests logged in "订单明细_use.txt" are loaded first, so their
                // orders can be added to the work list before the threads start.
                DataTable dtFail = GetFailRequest(filepath_base + "订单明细_use.txt", out failcount);

                // This must run before the threads start, because the workers read
                // MyTradeList_temp.Rows.Count without taking the lock.
                ExcuteFailRequest(dtFail, MyTradeList_temp, "订单明细");
                ParameterizedThreadStart[] ParStart = new ParameterizedThreadStart[ThreadNum];   //这个是 多线程中开启的API
                Thread[] td = new Thread[ThreadNum];

                // Each thread receives its index i as its starting row and then moves forward by
                // ThreadNum. With 3 threads, thread 1 handles rows 1, 4, 7 and so on.
                for (int i = 0; i < ThreadNum; i++)
                {
                    ParStart[i] = new ParameterizedThreadStart(GetTradeInfo);
                    td[i] = new Thread(ParStart[i]);
                    td[i].IsBackground = true;
                    td[i].Start(i);
                }
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (td[i].IsAlive)  //判断已开启的进程的状态，如果是开启那么就判断是否在进程中
                    {
                        // Each thread gets 15 minutes (60000 × 15 ms) when several threads run, or
                        // 30 minutes when only one runs. A thread still alive after that is logged
                        // and aborted.
                        if (!td[i].Join(60000 * (ThreadNum > 1 ? 15 : 30)))                          //如果超出这个时间还在，那么就报错
                        {
                            Log.WriteLogs("", "", "", DateTime.Now.ToString() + "Trade.GetTradesInfo td[i].Join(1000 * 60 * (ThreadNum > 1 ? 15 : 30))出现错误", filepath_base + "\\运行错误3", false);
                            td[i].Abort();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误1", false);
            }
        }

        /// <summary>
        /// 多线程调用的API，必须定义为GetTradeInfo(Object o)格式
        /// </summary>
        /// <param name="o">必须是Object格式</param>
        public void GetTradeInfo(Object o)
        {
            string tid = null;
            // Clones copy only the schema, so each thread collects its rows in private tables
            // before merging under Lock.
            DataTable addTbl = MyTradeList.Clone();
            DataTable addTbl2 = MyTradeInfo.Clone();


            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            // Each thread builds its own parameter dictionary, because GetSingleTrade writes
            // order_sn and method into the dictionary it is given.
            req_parms = Init.InitSystemPara(req_parms);
            req_parms.Add("sid", app_id);
            req_parms.Add("source", secret);
            req_parms.Add("method", "pop/get_pop_order_goods_list");
            req_parms.Add("xml_urlencode", "1");

            StringBuilder sb = new StringBuilder("");

            //得到具体分组进度
            int count = int.Parse(o.ToString());

            // Striped loop: count starts at this thread's index and grows by ThreadNum, so no two
            // threads take the same row.
            while (count < MyTradeList_temp.Rows.Count)
            {
                try
                {
                    // 订单编号
                    tid = MyTradeList_temp.Rows[count]["订单编号"].ToString();
                    // Rows without an order number are skipped, but the stride still advances so
                    // the loop cannot stall.
                    if (String.IsNullOrEmpty(tid))
                    {
                        count += ThreadNum;
                        continue;
                    }
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("下载订单：{0}", tid), Operation, step1, "", "");

                    // IsCompare is true, so the detail is accepted only when two consecutive
                    // fetches match. An empty string comes back if they never agree.
                    sb.Append(GetSingleTrade("pop/get_pop_order_goods_list", req_parms, false, tid, secret, fileName2, filename_detail, true));
                    //1.根据平台主键，查询订单详情
                    string json = "";
                    try
                    {
                        json = sb.ToString();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("唯品会获取订单出错", "", "唯品会转换json为xml出错", "    平台返回信息为：" + sb.ToString() + "        出错信息为：" + ex.ToString(), filepath + "唯品会转换数据出错.log", false);
                    }


                    // One header row per order is built from the detail response, and the items go
                    // into addTbl2.
                    DataRow addRow = addTbl.NewRow();

                    //2.解析订单详情并填写信息
                    ParseXml_KuBa(addRow, addTbl2, json, tid, "订单编号");
                    sb.Remove(0, sb.Length);

                    // The row is added even when the response was empty, in which case
                    // ParseXml_KuBa returned before filling any field.
                    addTbl.Rows.Add(addRow);

                    count += ThreadNum;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("获取单条信息出错", "", "", ex.ToString(), filepath + "执行订单详情下载错误", false);
                    // A failure on one order discards that iteration's partial rows, then moves
                    // the stride on to the next order.
                    addTbl.Clear();
                    addTbl2.Clear();
                    count += ThreadNum;
                }

                try
                {
                    // The merge runs after every order, including failed ones, whose private
                    // tables were cleared and are therefore empty.
                    lock (Lock)
                    {
                        DataTableMergre(MyTradeList, addTbl, MyTradeInfo, addTbl2, "订单编号");
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), filepath + "Trade结果集合并出错", false);
                }
                finally
                {
                    // The private tables are cleared after every merge attempt, so each loop
                    // iteration merges only its own order.
                    addTbl.Clear();
                    addTbl2.Clear();
                }
            }
        }

        /// <summary>
        /// 解析Xml填充
        /// </summary>
        /// <param name="dr">订单主表新增行</param>
        /// <param name="dt">订单明细表新增表</param>
        /// <param name="responeXml">返回的Xml</param>
        /// <param name="keyValue">主键栏位值</param>
        /// <param name="keyCol">主键栏位名</param>
        public void ParseXml_KuBa(DataRow dr, DataTable dt, string responeXml, string keyValue, string keyCol)
        {
            // For an empty response, the header row is left as it is and no items are added.
            if (String.IsNullOrEmpty(responeXml)) return;

            try
            {
                // Every "item" node is one line item. The header row gets only the platform type
                // and shop ID here.
                XmlNodeList xnl = GetNodeList(responeXml, "item");

                // platformType and shopID are set by GetTrade, so they are still unset on the
                // GetTradeClient path.
                UpdateRowSource(dr, platformType, "平台类型");
                UpdateRowSource(dr, shopID, "店铺编号");

                //1.Add data

                // The shared item table is filled under the same lock as the merge; the merge
                // adds no items for an order the list already holds.
                lock (Lock)
                {
                    AddInfo(MyTradeInfo, xnl, ItemDic, keyValue, keyCol);  //订单明细中夹杂的数据需要用选择语句
                }

                // The items are added a second time to the thread's private item table, which is
                // then handed to DataTableMergre.
                AddInfo(dt, xnl, ItemDic, keyValue, keyCol);  //订单明细中夹杂的数据需要用选择语句
            }
            catch (Exception ex)
            {
                Log.WriteLogs("唯品会同步订单异常", "", "唯品会同步订单解析数据异常", ex.ToString(), filepath + "同步订单异常", false);
            }
        }

        /// <summary>
        /// Adds one row per XML node. The key column gets keyValue, or "" when keyValue is null. A
        /// checksum of the node's full text goes into "校验码" or "MD5" when the table has that
        /// column. Each dictionary mapping is then applied through UpdateRowSource.
        /// </summary>
        public void AddInfo(DataTable dt, XmlNodeList xnl, Dictionary<string, string> dic, string keyValue, string keyCol)
        {
            // A null node list, table or dictionary adds nothing.
            if (xnl == null || dt == null || dic == null) return;

            int i = 0;
            foreach (XmlNode xn in xnl)
            {
                DataRow dr = dt.NewRow();
                if (!String.IsNullOrEmpty(keyCol) && dt.Columns.Contains(keyCol)) dr[keyCol] = keyValue == null ? "" : keyValue;
                if (dt.Columns.Contains("校验码")) SetMd5Value(dr, xn.InnerText, "校验码");
                if (dt.Columns.Contains("MD5")) SetMd5Value(dr, xn.InnerText, "MD5");
                foreach (KeyValuePair<string, string> kvp in dic)
                {
                    UpdateRowSource(xn, dr, kvp, true);
                }
                // The title is decoded last, because the item request also asked for URL-encoded
                // text.
                if (dt.Columns.Contains("标题")) dr["标题"] = HttpUtility.UrlDecode(dr["标题"].ToString());

                dt.Rows.Add(dr);
                i++;
            }
        }
        #endregion



        /// <summary>
        /// 下载单条订单
        /// </summary>
        /// <param name="method"></param>
        /// <param name="req_parms">任何请求参数都可通过此字典扩展</param>
        /// <param name="isList"></param>
        /// <param name="tid"></param>
        /// <param name="secret"></param>
        /// <param name="fileName2"></param>
        /// <param name="filename_detail"></param>
        /// <param name="IsCompare"></param>
        /// <returns></returns>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, bool isList, string tid, string secret, string fileName2, string filename_detail, bool IsCompare)
        {
            // req_All is the same dictionary object as req_parms, not a copy, so the order_sn and
            // method set here stay in the caller's dictionary.
            Dictionary<string, string> req_All = req_parms;
            req_parms["order_sn"] = tid;
            req_parms["method"] = method;
            string errmsg = null;

            try
            {
                string sTemp;

                // Without comparison, the first response is returned as it is, and order_sn is
                // removed from the parameters first.
                if (!IsCompare)
                {
                    sTemp = JsonRestClient.RetryApi(req_All, "", method, retryMax, secret, fileName2, filename_detail, "order_sn", out errmsg);
                    downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, errmsg, sTemp);
                    req_parms.Remove("order_sn");

                    return sTemp;   /// 结果输出
                }
                // In comparison mode, the same request is sent twice. At most retryMax rounds are
                // made, and each mismatch triggers a fresh pair of requests and a log entry with
                // both responses.
                StringBuilder sb = new StringBuilder("");
                StringBuilder sb2 = new StringBuilder("");
                sb.Append(JsonRestClient.RetryApi(req_All, "", method, retryMax, secret, fileName2, filename_detail, "order_sn", out errmsg));
                sb2.Append(JsonRestClient.RetryApi(req_All, "", method, retryMax, secret, fileName2, filename_detail, "order_sn", out errmsg));

                //1.通过两次请求判断结果是否一致?

                for (int i = 0; i < retryMax; i++)
                {
                    // On a match, the first response is returned, and the progress message records
                    // which round it matched in.
                    if (stringCompare(sb.ToString().Trim(), sb2.ToString().Trim(), ""))
                    {
                        req_All.Remove("order_sn");
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, errmsg, sb.ToString());

                        return sb.ToString();
                    }
                    else
                    {
                        sb.Remove(0, sb.Length);
                        sb2.Remove(0, sb2.Length);

                        sb.Append(JsonRestClient.RetryApi(req_All, "", method, retryMax, secret, fileName2, filename_detail, "order_sn", out errmsg));
                        sb2.Append(JsonRestClient.RetryApi(req_All, "", method, retryMax, secret, fileName2, filename_detail, "order_sn", out errmsg));

                        Log.WriteLogs(tid, sb.ToString(), "::", sb2.ToString(), filepath + "\\重试数据", false);
                    }
                }

                // If no round matched (or retryMax is 0), the last response is posted as progress
                // and an empty string is returned. Callers then parse nothing for that order.
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, errmsg, sb.ToString());
                req_All.Remove("tid");
                return "";
            }
            catch (Exception ex)
            {
                Log.WriteLogs("唯品会同步订单异常", "", "唯品会单条下载执行异常", ex.ToString(), filepath + "同步订单异常", false);
                return "";
            }

        }

        /// <summary>
        /// Returns the inner text of the first child node that matches nodeName, or null if none
        /// matches. When a row is given, the value is also written to colName.
        /// </summary>
        private string XmlNodeDataGet(XmlNode xn, DataRow dr, string nodeName, string colName)
        {
            string value = null;
            if (xn.SelectSingleNode(nodeName) != null)
            {
                value = xn.SelectSingleNode(nodeName).InnerText;
                if (dr != null) dr[colName] = value;
            }
            return value;
        }


        #region dic
        /// <summary>
        /// Maps order column names to response fields. Entries with a "数值:" value list fields
        /// joined by + and -. For example, 总金额 (total) is goods_money minus favourable_money minus
        /// ex_fav_money, so 100, 10 and 5 give 85. "收货地址" joins the address and the postcode in
        /// parentheses. Both the buyer nickname and the receiver name map to buyer, and the payment
        /// time maps to no field.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>() 
        {
            {"订单编号","order_sn"},
            {"订单状态","stat"},
            {"宝贝总数量","num"},
            {"优惠金额","数值:ex_fav_money,+,favourable_money"},    //计算获得
            {"总金额","数值:goods_money,-,favourable_money,-,ex_fav_money"},       //计算获得
            {"买家实际支付金额","数值:goods_money,+,carriage,-,favourable_money,-,ex_fav_money"},
            {"买家会员名","buyer"},
            {"收货人城市","city"},
            {"收货人省份","state"},
            {"收货人地区","receiver_district"},
            {"收货人详细地址","address"},
            {"收货人邮编","postcode"},
            {"收货地址","address,,(,postcode,)"},
            {"联系手机","mobile"},
            {"联系电话","tel"},
            {"收货人姓名","buyer"},
            {"买家应付邮费","carriage"},
            {"订单创建时间","add_time"},
            {"买家留言","buyer_message"},
            {"订单备注","remark"},
            {"订单付款时间",""},
            {"发票抬头","invoice"},
            {"送货时间","transport_day"}
        };

        /// <summary>
        /// Maps item column names to fields of each "item" node. 价格 (price) and 单价 (unit price)
        /// both come from price.
        /// </summary>
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>()        //需要从数据中从新加载进数据库的栏位对应
        {
            {"购买数量","amount"},
            {"价格","price"},
            {"商品属性","size"},
            {"单价","price"},
            {"商品编号","good_no"},
            {"标题","good_name"},
            {"外部系统编号","good_sn"},
        };



        #endregion
    }
}
