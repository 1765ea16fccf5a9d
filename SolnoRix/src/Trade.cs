/*
 * Downloads orders from the platform's order API and turns the XML responses into DataTables that
 * come back in a DataSet. GetTrade first replays list requests logged as failed, then asks for the
 * order count and walks the list pages from the last page down to the start page, collecting one
 * summary row per order in MyTradeList_temp. Unless guard mode is on, worker threads then fetch
 * each order's details and parse them into local tables, merging into MyTradeList and MyTradeInfo
 * under the shared Lock. TradeInit has to run at the start of every entry point, because the
 * credentials and log paths that later requests use are set there. GetTradeClient skips the list
 * step and seeds a single order number instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DortaRo.Common;
using System.Xml;
using DortaRo;

namespace SolnoRix
{
    /// <summary>
    /// 当当网平台订单下载
    /// </summary>
    public class Trade : EdbDataCheck, ITrade
    {
        /// <summary>
        /// Used both as the pageSize request parameter and as the divisor for page counts: 45
        /// orders give 45 / 20 + 1 = 3 pages.
        /// </summary>
        private const int page_size = 20;//每页20条

        /// <summary>
        /// Stage labels that are passed with each progress report and message, so the list stage
        /// can be told apart from the detail stage.
        /// </summary>
        const string step1 = "订单列表下载中";
        const string step2 = "订单详情下载中";

        /// <summary>
        /// Detail log path set by TradeInit and passed on to GetSingleTrade for each detail
        /// request.
        /// </summary>
        private string fileName2;

        int baobei_QuantityOrderedS = 0;

        int baobei_typeS = 0;

        /// <summary>
        /// Running number shown in GetTradeDetail's progress text. It starts at 1 and is only ever
        /// incremented, so it keeps counting across calls on the same instance.
        /// </summary>
        private int count = 1;


        /// <summary>
        /// xml节点的根
        /// </summary>
        string NodeName = "response";

        /// <summary>
        /// 结束页码
        /// </summary>
        private int page_Max_do = 999999;


        #region 共享变量

        /// <summary>
        /// 当前页码
        /// </summary>
        int page_now = 1;

        /// <summary>
        /// 最大页数
        /// </summary>
        int page_Max = 999999;

        /// <summary>
        /// Merged detail rows, one per order. Worker threads write to it only inside lock (Lock),
        /// through DataTableMergre.
        /// </summary>
        DataTable MyTradeList = new DataTable();
        /// <summary>
        /// Summary rows from the list pages, plus any rows recovered from failed requests. Detail
        /// threads only read it, each by its own row indexes.
        /// </summary>
        DataTable MyTradeList_temp = new DataTable();
        /// <summary>
        /// Item rows, one per purchased item, keyed by 订单编号 and merged the same way as MyTradeList.
        /// </summary>
        DataTable MyTradeInfo = new DataTable();

        /// <summary>
        /// 字段与节点名映射
        /// </summary>
        readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();

        /// <summary>
        /// 共享锁
        /// </summary>
        public string Lock = "LOCK";

        /// <summary>
        /// Credentials filled by TradeInit. They are copied into every detail and receipt request,
        /// including the ones made on worker threads.
        /// </summary>
        private string secrets = string.Empty;
        private string app_key = string.Empty;
        private string session = string.Empty;

        #endregion

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        private Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // Set (from the base class) runs first, and the three log paths are derived from
            // filepath and filepath_base after it. TryGetValue leaves a credential field null when
            // its key is missing, and GetTrade's empty check then rejects the run. The returned
            // dictionary is the base request parameter set.
            Set(dr, "订单下载", runbatch);
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";

            Dictionary<string, string> list = new Dictionary<string, string>();
            //加载授权参数
            list = Init.InitDefaultList(dr);

            //加载特性参数
            list.TryGetValue("app_key", out app_key);
            list.TryGetValue("secrets", out secrets);
            list.TryGetValue("session", out session);
            return list;
        }

        /// <summary>
        /// 订单分页
        /// </summary>
        /// <param name="errmsg"></param>
        /// <param name="split_Time"></param>
        /// <param name="split_TimeB"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            // Works out page splitting without downloading any orders. It makes one count request
            // and passes the total to the base PageSplit. As a side effect it also sets page_Max.
            Dictionary<string, string> list = new Dictionary<string, string>();

            //调用接口名称
            string m1 = "dangdang.orders.list.get";
            Dictionary<int, int> _temp = new Dictionary<int, int>();

            string RequestUrl = string.Empty;
            list = TradeInit(dr, null);

            errmsg = string.Empty;
            // On an authorization error, an empty dictionary and zero split values are returned,
            // and no request is made.
            Check.CheckRight(list, out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                split_Time = split_TimeB = 0;
                return _temp;
            }

            list = Init.LoadTradeTime(dr, list);
            StringBuilder sbJson = new StringBuilder("");

            string status_1 = string.Empty;
            int DownNum = 0;

            if (!string.IsNullOrEmpty(status))
                list["os"] = status;

            list["method"] = "dangdang.orders.list.get";

            // This count request is allowed retryMax * 10 attempts, ten times as many as the count
            // request in GetTrade.
            sbJson.Append(JsonRestClient.RetryApi(list, "GET", m1, retryMax * 10, filename, filename_list, null, out RequestUrl));

            string error = Check.CheckResponseError(sbJson.ToString());
            if (!string.IsNullOrEmpty(error))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("获取订单分页失败，其{0}", error), Operation, step1, RequestUrl, sbJson.ToString());
            }
            else
            {
                // When the count response carries an error, DownNum stays 0 and page_Max is left
                // unchanged. Otherwise 45 orders give page_Max = 45 / 20 + 1 = 3.
                DownNum = Gettotalcount(sbJson.ToString(), "orderCount");
                page_Max = (DownNum / page_size) + 1;
            }
            sbJson.Remove(0, sbJson.Length);

            // Only the 同步订单 operation type passes 增量 as the mode to PageSplit. Every other type
            // passes an empty string.
            if (dr["操作类型"].ToString() == "同步订单")
                status_1 = "增量";

            _temp = PageSplit(DownNum, page_size, status_1, out split_Time, out split_TimeB);

            return _temp;
        }

        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="result">返回结果</param>
        /// <returns></returns>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            // Main list download. It checks authorization, replays logged list failures, counts
            // the orders, and fetches the pages in descending order. Then it either downloads the
            // details (normal mode) or returns only the list rows (guard mode). Returns null, with
            // result.errmsg set, on an authorization failure or on any exception.
            result = new Trade_Result();
            try
            {
                Dictionary<string, string> list = new Dictionary<string, string>();
                StringBuilder sbJson = new StringBuilder("");
                //授权初始化
                list = TradeInit(dr, runbatch);
                // CheckRight writes straight into result.errmsg. A non-empty value ends the call
                // before any request or file work.
                Check.CheckRight(list, out result.errmsg);
                if (!string.IsNullOrEmpty(result.errmsg))
                {
                    return null;
                }

                result.errmsg = null;
                //如果授权为空，直接退出
                if (string.IsNullOrEmpty(app_key) || string.IsNullOrEmpty(secrets) || string.IsNullOrEmpty(session))
                {
                    result.errmsg = "授权码填写错误";
                    return null;
                }

                //调用接口名称
                string method = "dangdang.orders.list.get";
                int DelCount = 0;

                string RequestUrl = string.Empty;
                int DownNum = 0;
                int downPage = 0;
                result.runmsg = string.Empty;
                result.filepath = filepath;
                result.filepath_base = filepath_base;

                int start_page = 0;
                // A blank or unparsable page value parses to 0 and falls back to the defaults
                // below: start page 1 and end page 999999, which in effect means up to the last
                // page.
                int.TryParse(getRowColValue(dr, "开始页码"), out start_page);
                int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0)
                    page_Max_do = 999999;
                if (start_page == 0)
                    start_page = 1;

                FileIO.CreateFilePath(filepath);
                //数据集
                DataSet Ds = new DataSet();

                //加载接口之前失败的请求重试
                DataTable dt = GetFailRequest(filepath_base + "订单下载_use.txt", out DelCount);

                // The three tables are rebuilt on every call, so rows from an earlier call on this
                // instance are discarded. This has to happen before ExcuteFailRequest, which
                // appends recovered rows to MyTradeList_temp.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();

                // The map is filled only once per instance. 订单备注 and 买家留言 both read the same
                // remark node.
                if (nodeDic.Count == 0)
                {
                    nodeDic["订单编号"] = "orderID";
                    nodeDic["订单状态"] = "orderStatus";
                    nodeDic["收货人姓名"] = "consigneeName";
                    nodeDic["收货地址"] = "consigneeAddr";
                    nodeDic["联系电话"] = "consigneeTel";
                    nodeDic["联系手机"] = "consigneeMobileTel";
                    nodeDic["运送方式"] = "sendGoodsMode";
                    nodeDic["总金额"] = "orderMoney";
                    nodeDic["订单备注"] = "remark";
                    nodeDic["订单创建时间"] = "orderTimeStart";
                    nodeDic["修改时间"] = "lastModifyTime";
                    nodeDic["旗帜颜色"] = "label";
                    nodeDic["发货时间"] = "sendDate";
                    nodeDic["买家留言"] = "remark";

                }
                //加载之前失败的 (after nodeDic is filled, which the retried pages are parsed with)
                ExcuteFailRequest(dt, MyTradeList_temp, "订单下载");
                // LoadTradeTime adds the time window to the request. os is added only when a
                // status was given.
                list = Init.LoadTradeTime(dr, list);
                if (!string.IsNullOrEmpty(status))
                    list["os"] = status;

                //取得总页数
                list["pageSize"] = page_size.ToString();
                list["method"] = "dangdang.orders.list.get";

                //获取总记录数
                sbJson.Append(JsonRestClient.RetryApi(list, "GET", method, retryMax, filename, filename_list, null, out RequestUrl));
                string error = Check.CheckResponseError(sbJson.ToString());
                if (!string.IsNullOrEmpty(error))
                {
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("分页数据获取失败，其{0}", error), Operation, step1, RequestUrl, sbJson.ToString());
                }
                else
                {
                    // If the count request fails, downPage stays 0, the cap below lowers
                    // page_Max_do to 0, and the page loop runs no pass.
                    DownNum = Gettotalcount(sbJson.ToString(), "orderCount");
                    downPage = (DownNum / page_size) + 1;
                }
                sbJson.Remove(0, sbJson.Length);

                // The requested end page is capped at the real page count. For example, end 999999
                // with 45 orders becomes 3.
                if (downPage < page_Max_do)
                    page_Max_do = downPage;

                // Pages are fetched from page_Max_do down to start_page, and never below page 1.
                // With start 2 and 45 orders, the loop requests page 3 and then page 2. A failed
                // page is reported and skipped. It does not stop the loop.
                for (int i = page_Max_do; i > start_page - 1 && i > 0; i--)
                {
                    string RequestUrl1 = string.Empty;

                    // Each page number is set just before its request and removed afterwards, so
                    // list holds no p key after the loop.
                    list["p"] = i.ToString();

                    sbJson.Append(JsonRestClient.RetryApi(list, "GET", method, retryMax, filename, filename_list, null, out RequestUrl1));

                    error = Check.CheckResponseError(sbJson.ToString());
                    if (!string.IsNullOrEmpty(error))
                    {
                        downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("页码【{0}】订单获取失败，其{1}", i.ToString(), error), Operation, step1, RequestUrl1, sbJson.ToString());
                    }
                    else
                    {
                        // Each OrderInfo node becomes a summary row in MyTradeList_temp, with
                        // columns filled through nodeDic.
                        AddList(MyTradeList_temp, sbJson.ToString(), "OrderInfo", nodeDic);

                        downInfoHandler.Progress(downLoaderInfo, start_page, i, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", DownNum, start_page, page_Max_do, downPage, i)), Operation, step1, RequestUrl1, sbJson.ToString());

                        //发送提示消息
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}", string.IsNullOrEmpty(status) ? "默认状态" : status,
                        string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", DownNum, start_page, page_Max_do, downPage, i)), Operation, step1, RequestUrl1, sbJson.ToString());
                    }
                    sbJson.Remove(0, sbJson.Length);
                    list.Remove("p");
                }
                // Summary for the caller. A blank 同步方式 column is reported as 普通.
                result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString()
                     , DownNum, start_page, page_Max_do, downPage, page_size);

                //加载订单详细信息
                if (!is_Guard)
                {
                    // GetTradesInfoClient blocks until every worker thread has finished, so
                    // MyTradeList and MyTradeInfo are complete before they are added to the
                    // DataSet.
                    GetTradesInfoClient();
                    Ds.Tables.Add(MyTradeList);
                    Ds.Tables.Add(MyTradeInfo);
                }
                else
                {
                    // In guard mode only the list rows are returned. MyTradeInfo was recreated at
                    // the start of this call and nothing fills it on this path, so it is returned
                    // empty.
                    Ds.Tables.Add(MyTradeList_temp);
                    Ds.Tables.Add(MyTradeInfo);
                }


                return Ds;
            }
            catch (Exception ex)
            {
                // Any exception is written to rundebug.log under the application folder. The full
                // exception text goes into errmsg, the path fields are cleared, and the row's 同步方式
                // column is passed to UpdateRowSource with 正常.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log");
                result.errmsg = ex.ToString();

                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }

        /// <summary>
        /// 根据订单编号下载订单
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="tid"></param>
        /// <returns></returns>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            // Downloads a single order by number through the same worker path as GetTrade,
            // skipping the list request. Unlike GetTrade, it does not check the credentials first.
            Dictionary<string, string> list = new Dictionary<string, string>();
            //授权初始化
            TradeInit(dr, runbatch);
            DataSet Ds = new DataSet();

            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();

            StringBuilder sb = new StringBuilder("");


            //调用接口名称
            Dictionary<string, string> req_params = new Dictionary<string, string>();

            // Without an order number, only a progress message is reported and null is returned.
            if (string.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "此平台只支持订单编号查询，请填写订单编号！", Operation, step1, "", "");
                return null;
            }

            // The seeded row carries only the order number. Its blank 订单状态 makes GetTradeInfo
            // treat it as status 200, so the receipt check still runs.
            DataRow dr2 = MyTradeList_temp.NewRow();
            dr2["订单编号"] = tid;
            MyTradeList_temp.Rows.Add(dr2);

            downInfoHandler.Progress(downLoaderInfo, 1, 1, "开始下载订单" + tid, Operation, step1, "", "");
            // With a single seeded row, only worker 0 gets an index below the row count, so only
            // that worker makes requests.
            GetTradesInfoClient();

            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("共下载订单数【{0}】", MyTradeList.Rows.Count), Operation, step1, "", "");
            Ds.Tables.Add(MyTradeList);
            Ds.Tables.Add(MyTradeInfo);
            return Ds;
        }

        /// <summary>
        /// 多线程获取订单详情
        /// </summary>
        /// <returns></returns>
        private void GetTradesInfoClient()
        {
            // Starts ThreadNum background workers, each given its index, and waits for all of
            // them. Each worker handles rows index, index + ThreadNum, and so on. With 3 threads
            // and 7 rows, worker 0 takes rows 0, 3 and 6, worker 1 takes 1 and 4, and worker 2
            // takes 2 and 5.
            try
            {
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
                    // A thread that has already finished is skipped. Every thread still running is
                    // joined before the method returns.
                    if (threads[i].IsAlive)
                    {
                        threads[i].Join();
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch only sees failures from creating, starting or joining threads. Errors
                // inside a worker are handled within GetTradeInfo.
                Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误");
            }
        }

        /// <summary>
        /// 读取日志文件
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="DelCount"></param>
        /// <returns></returns>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            // Reads the named failure log into a table through Log.ReadLog, which also reports a
            // count in DelCount.
            return Log.ReadLog(filename, out DelCount);
        }

        /// <summary>
        /// 数据添加
        /// </summary>
        /// <param name="dt"></param>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            // Replays failed requests read from a log table. The 订单下载 type resends each logged
            // list request and adds any orders found to dt2. The 订单明细 type hands the table to the
            // base AddList, keyed by 订单编号. Any other type does nothing.
            if (type == "订单下载")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        string RequestUrl = null;
                        // Each logged row keeps the whole original request in its 请求 column. That
                        // text is turned back into a parameter dictionary before it is resent.
                        Dictionary<string, string> dic = GetDicFromStr(dr["请求"].ToString(), "UTF-8");

                        // Empty HTTP method and API name arguments are passed here, so the request
                        // is built from the logged parameters alone.
                        string temp = JsonRestClient.RetryApi(dic, "", "", retryMax, filename, filename_list, null, out RequestUrl);
                        if (temp == null || RequestUrl == null)
                        {
                            Log.WriteLogs("失败页面重试", "", "失败页码重试", "Operation=" + Operation + ". step1=订单列表下载中. RequestUrl=" 
                                + RequestUrl + ". responeXml=" + temp, filename + "\\失败页码重试1");
                        }

                        // The placeholder texts only feed the progress message. The OrderInfo
                        // check below then runs on the placeholder, which holds no orders.
                        if (string.IsNullOrEmpty(temp))
                        {
                            temp = "无数据";
                        }
                        if (string.IsNullOrEmpty(RequestUrl))
                            RequestUrl = "无返回值";

                        //发送提示消息
                        downInfoHandler.PostMsg(downLoaderInfo, "失败页码重试", Operation, step1, RequestUrl, temp);

                        // Only a response that contains OrderInfo produces rows. They are mapped
                        // through nodeDic, which is why GetTrade fills nodeDic before calling this
                        // method.
                        if (temp.Contains("OrderInfo"))
                        {
                            AddList(dt2, temp, "OrderInfo", nodeDic);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one logged request is written to the retry log, and the
                        // loop goes on to the next row.
                        Log.WriteLogs("失败页面重试", "", "失败页码重试", ex.Message, filename + "\\失败页码重试");
                    }
                }
            }
            else if (type == "订单明细")
            {
                // Detail failures are not resent here. Their rows go to the base AddList with the
                // 请求 and 订单编号 column names.
                AddList(dt, "请求", dt2, "订单编号");
            }
        }

        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private void GetTradesInfo()
        {
            // Replays logged detail failures into MyTradeList_temp first, then runs the same
            // thread fan-out as GetTradesInfoClient.
            try
            {
                int DelCount = 0;
                //加载接口之前失败的请求重试
                DataTable dt = GetFailRequest(filepath_base + "订单明细_use.txt", out DelCount);
                ExcuteFailRequest(dt, MyTradeList_temp, "订单明细");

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
                Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误");
            }
        }

        /// <summary>
        /// 平台时多线程须调用此函数<注意>共享数据
        /// <param name="o">订单信息</param>
        /// </summary>
        public void GetTradeInfo(object o)
        {
            // Worker body. It fetches and parses the details for every ThreadNum-th row of
            // MyTradeList_temp, starting at the index given in o, and merges each order into the
            // shared tables. Only the merge step takes the lock.
            string orderId = string.Empty;
            string status = string.Empty;
            StringBuilder Str = new StringBuilder("");
            StringBuilder Str2 = new StringBuilder("");
            // These locals shadow the fields on purpose. Each worker parses into its own empty
            // copies of the schema, so parsing needs no lock.
            DataTable MyTradeList = this.MyTradeList.Clone();
            DataTable MyTradeInfo = this.MyTradeInfo.Clone();
            int i = int.Parse(o.ToString());
            // The row count is read again on every pass. Each pass handles one order and then
            // moves the index forward by ThreadNum.
            while (i < MyTradeList_temp.Rows.Count)
            {
                try
                {
                    DataRow dr = MyTradeList.NewRow();
                    orderId = MyTradeList_temp.Rows[i]["订单编号"].ToString();
                    status = MyTradeList_temp.Rows[i]["订单状态"].ToString();
                    // A missing status is treated as 200. This also covers the rows seeded by
                    // GetTradeClient.
                    if (string.IsNullOrEmpty(status))
                        status = "200";

                    // An empty order number is only logged. The detail request is still sent with
                    // the empty value.
                    if (string.IsNullOrEmpty(orderId))
                    {
                        Log.WriteLogs("dangdang.order.details.get", "", "", "GetTradeInfo tid is null", filename + "\\请求当当接口异常");
                    }
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("下载订单：{0}", orderId), Operation, step1, string.Empty, Str.ToString());

                    // A single plain detail request, with no comparison (IsCompare false).
                    Str.Append(GetSingleTrade("dangdang.order.details.get", null, orderId, fileName2, filename_detail, false));

                    if (status == "200")//待发货
                    {
                        // A receipt request is made only for status 200 orders whose detail text
                        // contains both the 货到付款 pay mode tag and orderState 101. Otherwise Str2
                        // stays empty, and GetTradeDetail gets an empty receipt response.
                        if ((Str.ToString().Contains("<buyerPayMode>货到付款</buyerPayMode>") && Str.ToString().Contains("<orderState>101</orderState>")))
                        {

                            Dictionary<string, string> list = new Dictionary<string, string>();
                            list["app_key"] = app_key;
                            list["secrets"] = secrets;
                            list["session"] = session;
                            list["o"] = orderId;
                            list["method"] = "dangdang.order.receipt.details.list";

                            string RequestUrl2 = "";

                            Str2.Append(JsonRestClient.RetryApi(list, "GET", "dangdang.order.receipt.details.list", retryMax, filename, filename_list, null, out RequestUrl2));
                        }
                    }

                    // Parses into this worker's local tables. Both builders are then cleared so
                    // the next order starts empty.
                    GetTradeDetail(MyTradeList, MyTradeInfo, Str.ToString(), Str2.ToString(), i, orderId);

                    Str.Remove(0, Str.Length);
                    Str2.Remove(0, Str2.Length);
                    i = i + ThreadNum;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误");
                    // After a failure, the local tables and builders are cleared and the index
                    // still moves on, so the merge below adds nothing for this order.
                    MyTradeList.Clear();
                    MyTradeInfo.Clear();
                    Str.Remove(0, Str.Length);
                    Str2.Remove(0, Str2.Length);
                    i = i + ThreadNum;
                }
                //合并所有的DataTable
                lock (Lock)
                {
                    try
                    {
                        // The merge runs after every order, whether or not it succeeded, and it is
                        // keyed on 订单编号. The finally block empties the local tables, so each merge
                        // carries only the latest order.
                        DataTableMergre(this.MyTradeList, MyTradeList, this.MyTradeInfo, MyTradeInfo, "订单编号");
                    }
                    finally
                    {
                        MyTradeList.Clear();
                        MyTradeInfo.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 获取单个订单
        /// </summary>
        /// <param name="method"></param>
        /// <param name="req_parms"></param>
        /// <param name="tid"></param>
        /// <param name="fileName2"></param>
        /// <param name="filename_detail"></param>
        /// <param name="IsCompare">是否检测</param>
        /// <returns></returns>
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, string tid, string fileName2, string filename_detail, bool IsCompare)
        {
            //授权参数
            Dictionary<string, string> list = new Dictionary<string, string>();
            // Builds a detail request from the stored credentials and the order number. The method
            // key in the parameters is always the detail method, while the method argument is
            // passed separately to RetryApi.
            list["app_key"] = app_key;
            list["secrets"] = secrets;
            list["session"] = session;
            list["o"] = tid;

            //订单详情方法
            list["method"] = "dangdang.order.details.get";

            // Both modes log under fileName2 and filename_detail and pass o as the key parameter.
            string RequestUrl = string.Empty;
            //非比较
            if (!IsCompare)
            {
                // Plain mode makes one request and returns its raw text, whatever it contains.
                string str = JsonRestClient.RetryApi(list, "GET", method, retryMax, fileName2, filename_detail, "o", out RequestUrl);
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, RequestUrl, str);
                return str;
            }

            //下面是比较的代码
            StringBuilder str1 = new StringBuilder("");
            StringBuilder str2 = new StringBuilder("");

            // Compare mode fetches the same order twice and accepts the text only when
            // stringCompare finds the two copies equal, using the <? argument.
            str1.Append(JsonRestClient.RetryApi(list, "GET", method, retryMax, fileName2, filename_detail, "o", out RequestUrl));
            str2.Append(JsonRestClient.RetryApi(list, "GET", method, retryMax, fileName2, filename_detail, "o", out RequestUrl));
            // Each round that finds the copies unequal refetches both and logs the pair. With
            // retryMax 3, that is at most 2 + 2 × 3 = 8 requests.
            for (int i = 0; i < retryMax; i++)
            {
                if (stringCompare(str1.ToString(), str2.ToString(), "<?"))
                {
                    list.Clear();
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("{0} 比较次数{1}", tid, i), Operation, step2, RequestUrl, str1.ToString());
                    return str1.ToString();
                }
                else
                {
                    str1.Remove(0, str1.Length);
                    str2.Remove(0, str2.Length);
                    str1.Append(JsonRestClient.RetryApi(list, "GET", method, retryMax, fileName2, filename_detail, "o", out RequestUrl));
                    str2.Append(JsonRestClient.RetryApi(list, "GET", method, retryMax, fileName2, filename_detail, "o", out RequestUrl));
                    Log.WriteLogs(tid, str1.ToString(), "::", str2.ToString(), filepath + "\\重试数据");
                }
            }
            // When no round finds the copies equal, the last first copy is reported and an empty
            // string is returned.
            downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, step2, RequestUrl, str1.ToString());
            return "";
        }

        /// <summary>
        /// 获取所有的订单，产生订单实体集合
        /// </summary>
        private void GetTradeDetail(DataTable dt1, DataTable dt2, string BackXml, string BackXml2, int RowIndex, string OrderId)
        {
            // Parses one order's detail XML (BackXml), and the optional receipt XML (BackXml2),
            // into one order row in dt1 and one row per item in dt2. Both rows are built on clones
            // and merged in the finally block, so a parse failure merges empty tables.
            string paytimestr = "";
            string lastModifyTimestr = "";
            string sendGoodsTimestr = "";
            string shopWarehouse = "";
            string sendGoodsWarehouse = "";
            string expressCompany = "";
            string totalBarginPrice = "0";

            string errmsg;

            // An error in the detail response leaves both tables untouched. The receipt response
            // is not examined in that case.
            errmsg = Check.CheckResponseError(BackXml.ToString());

            if (!string.IsNullOrEmpty(errmsg))
            {
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("订单获取失败，其{0}", errmsg), Operation, step1, "", BackXml.ToString());
            }
            else
            {
                // The receipt text is parsed only when it passes XmlCheck against the response
                // root. Fields missing from it keep their defaults: empty strings, and 0 for the
                // amount.
                if (Check.XmlCheck(NodeName, BackXml2))
                {
                    XmlDocument Xml = new XmlDocument();

                    Xml.LoadXml(
                        BackXml2.Replace("\n\t\t", "").Replace("\n\t", ""));

                    XmlNodeList NodeObject = Xml.GetElementsByTagName("courierReceiptDetail");

                    // If there are several courierReceiptDetail nodes, the last one that has a
                    // given child sets that value.
                    foreach (XmlNode innerobj in NodeObject)
                    {
                        if (innerobj.SelectSingleNode("shopWarehouse") != null)
                            shopWarehouse = innerobj.SelectSingleNode("shopWarehouse").InnerText;
                        if (innerobj.SelectSingleNode("sendGoodsWarehouse") != null)
                            sendGoodsWarehouse = innerobj.SelectSingleNode("sendGoodsWarehouse").InnerText;
                        if (innerobj.SelectSingleNode("expressCompany") != null)
                            expressCompany = innerobj.SelectSingleNode("expressCompany").InnerText;
                        if (innerobj.SelectSingleNode("sendGoodsTime") != null)
                            sendGoodsTimestr = innerobj.SelectSingleNode("sendGoodsTime").InnerText;
                        if (innerobj.SelectSingleNode("totalBarginPrice") != null)
                            totalBarginPrice = innerobj.SelectSingleNode("totalBarginPrice").InnerText;
                    }

                }

                // Clones copy only the schema, so rows start empty for each call.
                DataTable dtOrders = dt1.Clone();
                DataTable dtOrders_goods = dt2.Clone();
                try
                {
                    //加载数据
                    XmlDocument xmlDocument = new XmlDocument();

                    xmlDocument.LoadXml(
                        BackXml.Replace("\n\t\t", "").Replace("\n\t", ""));
                    string status = "";
                    XmlNode responseHeader = xmlDocument.SelectSingleNode("response");
                    DataRow dr = dtOrders.NewRow();

                    // The contents of any time element are cleared before the checksum is taken.
                    // This way the 校验码 hash depends only on order data, not on the time in the
                    // response.
                    foreach (XmlNode childNode in responseHeader)
                    {
                        if (childNode.Name == "time")
                        {
                            childNode.RemoveAll();
                        }
                    }

                    //设置新的校验码
                    SetMd5Value(dr, responseHeader.InnerText, "校验码");

                    StringBuilder sb_title = new StringBuilder("");

                    foreach (XmlNode node in responseHeader.ChildNodes)
                    {
                        // The courier and receipt values are written only when the orderID matches
                        // the requested one.
                        if (node.LocalName == "orderID")
                        {
                            if (node.InnerText == OrderId)
                            {
                                dr["订单编号"] = node.InnerText;

                                dr["配送中心名称"] = shopWarehouse;//配送中心名称
                                dr["送货时间"] = sendGoodsTimestr;//送货时间
                                dr["分拣代码"] = expressCompany;//分拣代码
                                dr["配送站点名称"] = sendGoodsWarehouse;//配送站点名称
                                dr["快递代收款"] = totalBarginPrice;//快递代收款
                            }
                            else
                            {
                                // On a mismatched orderID the walk stops. The row is still added
                                // later, with only the fields read before this node.
                                break;
                            }
                        }
                        if (node.LocalName == "receiptInfo")
                        {
                            foreach (XmlNode cnode in node.ChildNodes)
                            {
                                if (cnode.LocalName == "receiptName") dr["发票抬头"] = cnode.InnerText;
                                if (cnode.LocalName == "receiptDetails") dr["发票内容"] = cnode.InnerText;
                            }
                        }
                        if (node.LocalName == "ItemsList")
                        {
                            // Each child of ItemsList becomes one item row. Its fields are read
                            // from the child's own child nodes.
                            int baobei_QuantityOrderedS = 0;
                            int baobei_typeS = 0;
                            foreach (XmlNode cnode in node.ChildNodes)
                            {
                                DataRow drtemp = dtOrders_goods.NewRow();
                                foreach (XmlNode cnode2 in cnode.ChildNodes)
                                {
                                    // The totals are reset for each ItemsList. baobei_typeS is
                                    // increased once per item, so it counts items.
                                    drtemp["订单编号"] = OrderId;

                                    if (cnode2.LocalName == "itemID")
                                    {
                                        drtemp["商品编号"] = cnode2.InnerText;
                                        drtemp["itemID"] = cnode2.InnerText;
                                    }
                                    //外部系统编号
                                    if (cnode2.LocalName == "outerItemID")
                                    {
                                        drtemp["外部系统编号"] = cnode2.InnerText;
                                        drtemp["商家编码"] = cnode2.InnerText;
                                    }

                                    //商品标题
                                    if (cnode2.LocalName == "itemName")
                                    {
                                        drtemp["标题"] = cnode2.InnerText;
                                        sb_title.Append(cnode2.InnerText);
                                    }
                                    //商品属性
                                    if (cnode2.LocalName == "specialAttribute")
                                    {
                                        drtemp["商品属性"] = cnode2.InnerText;
                                    }
                                    //市场价
                                    if (cnode2.LocalName == "marketPrice")
                                    {
                                        drtemp["单价"] = cnode2.InnerText;
                                    }
                                    //实际优惠后价格
                                    if (cnode2.LocalName == "unitPrice")
                                    {
                                        // Prices that cannot be parsed become 0.00. Otherwise they
                                        // are formatted to two decimals, so 45.5 becomes 45.50.
                                        float f1;
                                        if (float.TryParse(cnode2.InnerText, out f1))
                                        {
                                            drtemp["价格"] = f1.ToString("0.00");
                                        }
                                        else
                                        {
                                            drtemp["价格"] = "0.00";
                                        }
                                    }
                                    //数量
                                    if (cnode2.LocalName == "orderCount")
                                    {
                                        if (cnode2.InnerText == "0" && string.IsNullOrEmpty(cnode2.InnerText) && cnode2.InnerText == "")
                                        {
                                            drtemp["购买数量"] = "1";
                                        }
                                        else
                                        {
                                            drtemp["购买数量"] = cnode2.InnerText;
                                        }
                                        //数量保证
                                        drtemp["购买数量"] = cnode2.InnerText;
                                        // The raw orderCount text is stored and added to the
                                        // total. Text that is not an integer makes Convert.ToInt32
                                        // throw, and the catch then drops this whole order.
                                        baobei_QuantityOrderedS = baobei_QuantityOrderedS + Convert.ToInt32(drtemp["购买数量"].ToString());
                                    }

                                    float jiag = 0;
                                    float xiaoshou = 0;
                                    int QuantityOrdered = 1;

                                    float.TryParse(drtemp["单价"].ToString(), out xiaoshou);
                                    float.TryParse(drtemp["价格"].ToString(), out jiag);
                                    int.TryParse(drtemp["购买数量"].ToString(), out QuantityOrdered);

                                    // Recomputed after each child node, so the final value uses
                                    // every field seen. For example, market price 59, unit price
                                    // 45.50 and count 2 give (59 - 45.5) × 2 = 27.00. A missing
                                    // count parses as 0, which gives 0.00.
                                    drtemp["系统优惠金额"] = ((xiaoshou - jiag) * QuantityOrdered).ToString("0.00");


                                }
                                baobei_typeS++;
                                //设置新的校验码
                                if (dtOrders_goods.Columns.Contains("MD5"))
                                    SetMd5Value(drtemp, cnode.InnerText, "MD5");

                                dtOrders_goods.Rows.Add(drtemp);
                            }
                            // Item titles are appended with no separator, and the text is cut to
                            // its first 750 characters. The builder is declared outside the node
                            // walk, so titles from several ItemsList nodes would accumulate.
                            if (sb_title.Length > 750)
                            {
                                string len = sb_title.ToString().Substring(0, 750);
                                sb_title = new StringBuilder(len);
                            }
                            dr["宝贝标题"] = sb_title;
                            dr["宝贝总数量"] = Convert.ToString(baobei_QuantityOrderedS);
                            dr["宝贝种类"] = Convert.ToString(baobei_typeS);
                        }
                        if (node.LocalName == "sendGoodsInfo")
                        {
                            // The address is stored after every child node. A postcode seen after
                            // the address is appended in brackets, so Road 1 with 100000 becomes
                            // Road 1(100000).
                            string consigneeAddr = "";

                            foreach (XmlNode cnode in node.ChildNodes)
                            {
                                //收货人姓名
                                if (cnode.LocalName == "consigneeName")
                                {
                                    dr["收货人姓名"] = cnode.InnerText;
                                    dr["买家会员名"] = cnode.InnerText;
                                }
                                //联系地址
                                if (cnode.LocalName == "consigneeAddr")
                                {
                                    consigneeAddr = cnode.InnerText;
                                }
                                //邮编
                                if (cnode.LocalName == "consigneePostcode")
                                {
                                    consigneeAddr = string.Format("{0}({1})", consigneeAddr, cnode.InnerText);
                                }
                                //收货地址
                                dr["收货地址"] = consigneeAddr;

                                //国家
                                if (cnode.LocalName == "consigneeAddr_State") dr["收货人国家"] = cnode.InnerText;
                                //省
                                if (cnode.LocalName == "consigneeAddr_Province") dr["收货人省份"] = cnode.InnerText;
                                //市
                                if (cnode.LocalName == "consigneeAddr_City") dr["收货人城市"] = cnode.InnerText;
                                //区
                                if (cnode.LocalName == "consigneeAddr_Area") dr["收货人地区"] = cnode.InnerText;
                                //联系电话
                                if (cnode.LocalName == "consigneeTel") dr["联系电话"] = cnode.InnerText;
                                //联系手机
                                if (cnode.LocalName == "consigneeMobileTel") dr["联系手机"] = cnode.InnerText;
                                //运送方式
                                if (cnode.LocalName == "sendGoodsMode") dr["运送方式"] = cnode.InnerText;
                                //物流公司
                                if (cnode.LocalName == "sendCompany") dr["物流公司"] = cnode.InnerText;
                                //物流运单号
                                if (cnode.LocalName == "sendOrderID") dr["物流单号"] = cnode.InnerText;
                                //收货人邮编
                                if (cnode.LocalName == "consigneePostcode") dr["收货人邮编"] = cnode.InnerText;
                            }
                        }
                        if (node.LocalName == "buyerInfo")
                        {
                            // The three amounts are summed. Gift card 10, balance 5 and total 85
                            // give 100.00 paid and 100.00 total, 85.00 goods payment, and 15 in
                            // 订单优惠劵.
                            float giftCardMoney = 0;//礼卷优惠
                            float accountBalance = 0;//余额支付
                            float totalBarginPrice1 = 0;//总计
                            float PayPrice = 0;
                            foreach (XmlNode cnode in node.ChildNodes)
                            {
                                if (cnode.LocalName == "buyerEmail") dr["买家支付宝账号"] = cnode.InnerText;
                                if (cnode.LocalName == "buyerPayMode")
                                {
                                    dr["支付方式"] = cnode.InnerText;

                                    // Any pay mode that contains 货到付款 sets 订单类型 to 9999.
                                    if (cnode.InnerText.Contains("货到付款"))
                                    {
                                        dr["订单类型"] = "9999";
                                    }
                                }
                                if (cnode.LocalName == "postage")
                                {
                                    dr["买家应付邮费"] = cnode.InnerText;
                                }
                                if (cnode.LocalName == "giftCardMoney")//礼卷优惠
                                {
                                    float.TryParse(cnode.InnerText, out giftCardMoney);

                                    PayPrice += giftCardMoney;
                                }
                                if (cnode.LocalName == "accountBalance")//余额支付
                                {
                                    float.TryParse(cnode.InnerText, out accountBalance);

                                    PayPrice += accountBalance;
                                }
                                if (cnode.LocalName == "totalBarginPrice")//总计
                                {
                                    float.TryParse(cnode.InnerText,out totalBarginPrice1);

                                    PayPrice += totalBarginPrice1;
                                }

                                // These columns are rewritten after every child node, so they end
                                // up holding the values from the whole buyerInfo block.
                                dr["买家实际支付金额"] = PayPrice.ToString("0.00");
                                dr["买家应付货款"] = totalBarginPrice1.ToString("0.00");
                                dr["总金额"] = PayPrice.ToString("0.00");
                                dr["订单优惠劵"] = Convert.ToDecimal(accountBalance) + Convert.ToDecimal(giftCardMoney);

                                if (dr["币种"] != null)
                                {
                                    dr["币种"] = accountBalance.ToString("0.00");
                                }

                                if (cnode.LocalName == "goodsMoney") dr["结算金额"] = cnode.InnerText;
                            }
                        }
                        if (node.LocalName == "message")
                        {
                            dr["买家留言"] = node.InnerText;
                        }
                        if (node.LocalName == "remark")
                        {
                            dr["订单备注"] = node.InnerText;
                        }
                        if (node.Name == "sendDate")
                        {
                            dr["发货时间"] = node.InnerText;
                        }
                        if (node.Name == "label")
                        {
                            dr["旗帜颜色"] = node.InnerText;
                        }
                        if (node.LocalName == "orderState")
                        {
                            status = node.InnerText;
                        }
                        // Each operation record is checked. A record containing 下单 sets the
                        // creation time, and one containing 顾客已付款 sets the pay time. A later
                        // matching record overwrites an earlier one.
                        if (node.LocalName == "OrderOperateList")
                        {
                            foreach (XmlNode cnode in node.ChildNodes)
                            {
                                foreach (XmlNode innerobj in cnode.ChildNodes)
                                {
                                    if (innerobj.LocalName == "operateDetails")
                                    {
                                        if (innerobj.InnerText.Contains("下单"))
                                        {
                                            //订单开始时间
                                            if (cnode.SelectSingleNode("operateTime") != null)
                                            {
                                                dr["订单创建时间"] = cnode.SelectSingleNode("operateTime").InnerText;
                                            }
                                        }
                                        else if (innerobj.InnerText.Contains("顾客已付款"))
                                        {
                                            //订单付款时间
                                            if (cnode.SelectSingleNode("operateTime") != null)
                                            {
                                                paytimestr = cnode.SelectSingleNode("operateTime").InnerText;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        if (node.LocalName == "lastModifyTime")
                        {
                            //修改时间
                            lastModifyTimestr = node.InnerText;
                        }
                    }
                    // Without a payment record, the pay time falls back to lastModifyTime, except
                    // for status 100, -100 or 1100, which leave it unset.
                    if (string.IsNullOrEmpty(paytimestr) || paytimestr == "")
                    {
                        if (status != "100" && status != "-100" && status != "1100")
                        {
                            dr["订单付款时间"] = lastModifyTimestr;
                        }
                    }
                    else
                        dr["订单付款时间"] = paytimestr;
                    dr["订单状态"] = status;
                    dtOrders.Rows.Add(dr);
                    // The progress counter is the instance-wide count field, which all workers
                    // share.
                    downInfoHandler.Progress(downLoaderInfo, count, count, "正在获取订单详情 " + count + "/ 订单号：" + OrderId + "获取成功!", Operation, "订单明细", "", "");
                    count++;
                }
                catch (Exception)
                {
                    // Only a fixed description is logged, without the exception. Both clones are
                    // emptied, so this order adds no rows.
                    string strErr
                      = string.Format("平台类型：{0} 操作类型：{1} "
                        + "调用方法：{2}\n", "当当", "订单解析", "GetTradeDetail");
                    Log.WriteLogs("", "", "", "", strErr);
                    dtOrders.Rows.Clear();
                    dtOrders_goods.Rows.Clear();
                }
                finally
                {
                    // Rows go into the caller's tables (the worker's local copies) even when
                    // empty, and the worker then merges them into the shared tables.
                    dt1.Merge(dtOrders);
                    dt2.Merge(dtOrders_goods);
                }
            }
        }
    }
}
