/*
 * Downloads orders from the platform's REST API into DataTables. TradeInit reads credentials and
 * log paths from the configuration row and verifies them with Check.CheckRight. GetTrade then asks
 * for the order total, walks list pages from last to first to collect order ids into
 * MyTradeList_temp, and, unless guard mode is on, GetTradesInfo starts ThreadNum threads. Each
 * thread fetches details for every ThreadNum-th id and merges its rows into MyTradeList and
 * MyTradeInfo under Lock. Requests logged as failed in an earlier run are replayed before the new
 * work. The result tables are instance fields that each download call recreates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using DortaRo;
using System.Threading;
using DortaRo.Common;
using Newtonsoft.Json;

namespace WellaVik
{
    /// <summary>
    /// Relies on members of EdbDataCheck such as filepath, filepath_base, retryMax, ThreadNum,
    /// CanContinue, downInfoHandler and the AddList helpers.
    /// </summary>
    public class Trade : EdbDataCheck, ITrade
    {
        /// <summary>
        /// 每页标准数量
        /// </summary>
        private const int page_size = 50;
        /// <summary>
        /// This is the last list page to fetch. GetTrade reads it from the row, treats 0 as 999999,
        /// and then lowers it to the real page count.
        /// </summary>
        private int page_Max_do = 999999;
        private int page_now = 1;
        /// <summary>
        /// 一共有多少页
        /// </summary>
        private int page_Max = 999999;

        /// <summary>
        /// secret and app_id are filled by TradeInit and read again by every detail thread in
        /// GetTradeInfo.
        /// </summary>
        private string secret;
        private string app_id;
        private string shopID;
        /// <summary>
        /// Set from the row only in GetTrade and stamped onto each order row in ParseXml_KuBa.
        /// GetTradeClient does not set them, so there they hold whatever an earlier GetTrade left,
        /// or null.
        /// </summary>
        private string platformType;
        /// <summary>
        /// Maps only the 订单编号 column to the tid node, so the list pages contribute nothing but
        /// order ids. It is filled once and kept on the instance.
        /// </summary>
        private readonly Dictionary<string, string> nodeDic = new Dictionary<string, string>();

        /// <summary>
        /// 操作步骤1---订单下载
        /// </summary>
        private const string step1 = "订单列表下载中";
        /// <summary>
        /// 操作步骤2---订单明细下载
        /// </summary>
        private const string step2 = "订单详情下载中";
        /// <summary>
        /// 订单列表Table
        /// </summary>
        private DataTable MyTradeList;
        /// <summary>
        /// 订单列表修改后Table
        /// </summary>
        private DataTable MyTradeList_temp;
        /// <summary>
        /// 订单子列表Table
        /// </summary>
        private DataTable MyTradeInfo;
        /// <summary>
        /// This is the detail log folder under filepath, handed to GetSingleTrade by the detail
        /// threads.
        /// </summary>
        private string fileName2;

        /// <summary>
        /// 异步线程锁,不能随便修改值
        /// </summary>
        public string Lock = "LOCK";
        
        /// <summary>
        /// Must run before any request, since it sets the log paths and loads app_id and secret. A
        /// non-empty errMsg means the credentials were rejected or timed out. The parameter
        /// dictionary is returned either way, so callers must check errMsg themselves.
        /// </summary>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch, out string errMsg)
        {
            // The paths on the following lines are built from filepath and filepath_base, so they
            // come after base.Set.
            base.Set(dr, "订单下载", runbatch);
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            filename_list = filepath_base + "订单下载";
            Dictionary<string, string> inirequest = Init.InitTradeList(dr);
            inirequest.TryGetValue("app_id", out app_id);
            inirequest.TryGetValue("secret", out secret);
            //增加授权合法性验证
            Check.CheckRight(app_id, secret, this.filename, this.filename_list, out errMsg);
            return inirequest;
        }

        /// <summary>
        /// Reads only the order total and hands it to PageSplit, which returns the split map and
        /// the two split times. When the credential check fails, it returns an empty dictionary
        /// with both times at 0.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errMsg, string status, out int split_Time, out int split_TimeB)
        {
            errMsg = null;
            Dictionary<string, string> inirequest = TradeInit(dr, null, out errMsg);
            Dictionary<int, int> dic = new Dictionary<int, int>();
            if (!string.IsNullOrEmpty(errMsg))
            {
                split_Time = split_TimeB = 0;
                return dic;
            }

            string method = null;
            inirequest.TryGetValue("method", out method);
            StringBuilder str_req = new StringBuilder("");
            if (!string.IsNullOrEmpty(status)) {
                inirequest["status"] = status;
            }

            string req = null;
            inirequest.Add("pageNo", "1");
            inirequest.Add("pageSize", "1");
            // A page size of 1 keeps the reply small, because only total_results is used.
            str_req.Append(JsonRestClient.RetryApi(inirequest, "", method, retryMax, secret, filename, filename_list, null, out req));
            int totalResults = 0;
            if (!str_req.ToString().Contains("error_response"))
            {
                string res = "";    //exception
                try
                {
                    res = JsonConvert.DeserializeXmlNode(str_req.ToString()).OuterXml;  //json转换为xml
                }
                catch (Exception ex)
                {
                    DortaRo.Common.Log.WriteLogs("口袋通获取订单出错", "", "口袋通转换json为xml出错", "    平台返回信息为：" + str_req.ToString() + "        出错信息为：" + ex.ToString(), this.filepath + "口袋通转换数据出错.log", false);
                }
                totalResults = Gettotalcount(res, "total_results"); //获取订单的总数
                // This is ceiling division. For example, 101 orders with page_size 50 give
                // (101+49)/50 = 3 pages.
                page_Max = (totalResults + page_size - 1) / page_size;
                str_req.Remove(0, str_req.Length);
            }
            string operateMethod = string.Empty;
            // Only the operation type 同步订单 switches PageSplit into incremental mode; any other
            // value passes an empty string.
            if (dr["操作类型"].ToString() == "同步订单") operateMethod = "增量";
            split_Time = split_TimeB = 0;
            // When the count request returned an error, totalResults is still 0 here.
            dic = PageSplit(totalResults, page_size, operateMethod, out split_Time, out split_TimeB);//拆分
            return dic;
        }

        /// <summary>
        /// Returns a DataSet with an order table and an item table. In guard mode the first table
        /// holds only the collected ids and the item table stays empty. Any exception is logged and
        /// returns null after clearing the result paths and setting the row's 同步方式 back to 正常.
        /// </summary>
        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            result = new Trade_Result();
            try
            {
                result.runmsg = null;
                Dictionary<string, string> inirequest = TradeInit(dr, runbatch, out result.errmsg);
                if (!String.IsNullOrEmpty(result.errmsg))
                    return null;
                result.filepath = this.filepath;
                FileIO.CreateFilePath(filepath);
                int pageStart2 = 0;
                // TryParse leaves 0 for blank or non-numeric text, and the zero checks below turn
                // that into page 1 and 999999. For example, a blank start page with end page "3"
                // fetches pages 3, 2 and 1.
                int.TryParse(getRowColValue(dr, "开始页码"), out pageStart2);
                int.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);
                platformType = dr["平台类型"].ToString();
                shopID = dr["店铺编号"].ToString();
                if (page_Max_do == 0) page_Max_do = 999999;
                if (pageStart2 == 0) pageStart2 = 1;
                result.filepath_base = filepath_base;
                string method = null;
                inirequest.TryGetValue("method", out method);
                #region 下载失败页码重试
                int files = 0;
                // Reads the list requests that failed last time, so that they can be replayed once
                // the tables exist.
                DataTable dt2 = GetFailRequest(filepath_base + "订单下载_use.txt", out files);
                #endregion
                DataSet ds = new DataSet();
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeList_temp = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
                StringBuilder str_req = new StringBuilder("");

                #region 下载失败页码重试
                // The replayed pages add their trades to MyTradeList_temp before any new page is
                // fetched.
                ExcuteFailRequest(dt2, MyTradeList_temp, "订单下载");
                #endregion
                // nodeDic lives on the instance, so this guard stops Dictionary.Add from throwing
                // a duplicate-key exception on a second GetTrade call.
                if (nodeDic.Count == 0)
                {
                    nodeDic.Add("订单编号", "tid");
                }

                #region 获取订单总数
                int totalResults = 0;
                if (!string.IsNullOrEmpty(status)) inirequest["status"] = status;

                string req = null;
                // No page_size is sent with this first request. Only the total is used, and
                // pageMax is computed with page_size 50 regardless.
                inirequest.Add("page_no", "1");
                str_req.Append(JsonRestClient.RetryApi(inirequest, "", method, retryMax, secret, filename, filename_list, null, out req));
                int pageMax = 0;
                if (!str_req.ToString().Contains("error_response"))
                {
                    string res = "";    //exception
                    try
                    {
                        res = JsonConvert.DeserializeXmlNode(str_req.ToString()).OuterXml;  //json转换为xml
                    }
                    catch (Exception ex)
                    {
                        DortaRo.Common.Log.WriteLogs("口袋通获取订单出错", "", "口袋通转换json为xml出错", "    平台返回信息为：" + str_req.ToString() + "        出错信息为：" + ex.ToString(), this.filepath + "口袋通转换数据出错.log", false);
                    }
                    totalResults = Gettotalcount(res, "total_results"); //获取订单的总数
                    pageMax = (totalResults + page_size - 1) / page_size;
                }
                str_req.Remove(0, str_req.Length);
                // Caps the end page at the real page count. If the count request failed, pageMax
                // is 0, page_Max_do becomes 0, and the loop below fetches nothing.
                if (pageMax < page_Max_do) page_Max_do = pageMax;
                #endregion

                inirequest["page_size"] = page_size.ToString();
                // Pages run from highest to lowest and stop at pageStart2, never going below 1.
                // For example, start 2 and end 5 fetch pages 5, 4, 3 and 2.
                for (int i = page_Max_do; i > pageStart2 - 1 && i > 0; i--)
                {
                    string req2 = null;
                    inirequest["page_no"] = i.ToString();
                    str_req.Remove(0, str_req.Length);
                    str_req.Append(JsonRestClient.RetryApi(inirequest, "", method, retryMax, secret, filename, filename_list, null, out req2));
                    // Only successful pages are parsed. Error
                    // pages are not parsed.
                    if (!str_req.ToString().Contains("error_response"))
                    {
                        string responsJson = str_req.ToString(); //将数据付给变量
                        string responsXML = "";    //exception
                        try
                        {
                            responsXML = JsonConvert.DeserializeXmlNode(str_req.ToString()).OuterXml;  //json转换为xml结构
                        }
                        catch (Exception ex)
                        {
                            DortaRo.Common.Log.WriteLogs("口袋通获取订单出错", "", "口袋通转换json为xml出错", "    口袋通返回信息为：" + str_req.ToString() + "        出错信息为：" + ex.ToString(), this.filepath + "口袋通转换数据出错.log", false);
                        }

                        // Because nodeDic is used, each trade yields only its tid at this stage.
                        // The full details come from GetTradesInfo.
                        AddList(MyTradeList_temp, responsXML, "trades", nodeDic);    //解析TID等
                        downInfoHandler.Progress(this.downLoaderInfo, pageStart2, i, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalResults, pageStart2, page_Max_do, pageMax, i), this.Operation, step1, req2, str_req.ToString());// 依次返回进度与transaction_id并写日志
                        downInfoHandler.PostMsg(this.downLoaderInfo, "单据状态:" + (string.IsNullOrEmpty(status) ? "默认状态" : status) + string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalResults, pageStart2, page_Max_do, pageMax, i), this.Operation, step1, req2, str_req.ToString());
                        str_req.Remove(0, str_req.Length);
                    }
                }
                // A blank 同步方式 is reported as 普通.
                result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), totalResults, pageStart2, page_Max_do, pageMax, page_size);
                if (!is_Guard)
                {
                    // Detail download fills MyTradeList and MyTradeInfo from the ids gathered in
                    // MyTradeList_temp.
                    GetTradesInfo();
                    ds.Tables.Add(MyTradeList);
                    ds.Tables.Add(MyTradeInfo);
                }
                else
                {
                    ds.Tables.Add(MyTradeList_temp);
                    ds.Tables.Add(MyTradeInfo);
                }
                if (!CanContinue)
                {
                    // A DataSet is still returned here, even though errmsg is set.
                    result.errmsg = "授权码填写错误";
                }
                return ds;
            }
            catch (Exception ex) 
            {
                DortaRo.Common.Log.WriteLogs("口袋通获取订单异常", "", "口袋通获取订单异常", "" + ex.ToString(), filepath + "口袋通获取订单异常", false);
                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                DortaRo.EdbDataCheck.UpdateRowSource(dr, "正常", "同步方式");
                return null;
            }
        }
        /// <summary>
        /// 单条订单下载
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="status"></param>
        /// <param name="tid"></param>
        /// <param name="seller_nick"></param>
        /// <returns></returns>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            // Unlike GetTrade, this recreates the tables before TradeInit. The given tid becomes
            // the only row of MyTradeList_temp, so the detail threads fetch just that order.
            DataSet ds = new DataSet();
            MyTradeList = DataSchemas.SetTradeDt();
            MyTradeList_temp = DataSchemas.SetTradeDt();
            MyTradeInfo = DataSchemas.SetTradeItemDt();
            string errmsg;
            Dictionary<string, string> inirequest = TradeInit(dr, runbatch, out errmsg);
            if (!String.IsNullOrEmpty(errmsg))
                return null;
            // Without a tid, the method reports through progress that lookup is not supported and
            // returns null.
            if (string.IsNullOrEmpty(tid))
            {
                downInfoHandler.Progress(this.downLoaderInfo, 1, 1, "口袋通平台提供的接口不支持会员ID查单的功能", this.Operation, step1, "", "");
                return null;
            }
            else
            {
                DataRow newdr = MyTradeList_temp.NewRow();
                newdr["订单编号"] = tid;
                MyTradeList_temp.Rows.Add(newdr);
                downInfoHandler.Progress(this.downLoaderInfo, 1, 1, "开始下载订单" + tid, this.Operation, step1, "", "");
                GetTradesInfo();
                downInfoHandler.Progress(this.downLoaderInfo, 1, 1, string.Format("共下载订单数{0}", MyTradeList.Rows.Count), this.Operation, step1, "", "");
                ds.Tables.Add(MyTradeList);
                ds.Tables.Add(MyTradeInfo);
                return ds;
            }
        }

        /// <summary>
        /// Delegates to Log.ReadLog. The out count is whatever ReadLog reports.
        /// </summary>
        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            return Log.ReadLog(filename, out DelCount);
        }
        /// <summary>
        /// For 订单下载, each logged request is rebuilt and sent again, and its trades are parsed into
        /// dt2. For 订单明细, nothing is sent; the logged entries are only added to dt2 so that the
        /// detail threads fetch them again.
        /// </summary>
        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {
            if (type == "订单下载")
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string req1 = null;
                    // The stored request text is parsed back into parameters using UTF-8.
                    Dictionary<string, string> req_parms1 = EdbDataCheck.GetDicFromStr(dr["请求"].ToString(), "UTF-8");
                    string result = JsonRestClient.RetryApi(req_parms1, "", "", retryMax, this.secret, filename, this.filename_list, null, out req1);
                    DortaRo.EdbDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, "失败页码重试", this.Operation, step1, req1, result);
                    string res1 = "";    //exception
                    try
                    {
                        res1 = JsonConvert.DeserializeXmlNode(result).OuterXml;  //json转换为xml
                    }
                    catch (Exception ex)
                    {
                        DortaRo.Common.Log.WriteLogs("口袋通获取订单出错", "", "口袋通转换json为xml出错", "    平台返回信息为：" + result + "        出错信息为：" + ex.ToString(), this.filepath + "口袋通转换数据出错.log", false);
                    }
                    // This uses the full TradeDic, not nodeDic, so replayed pages can fill more
                    // columns of MyTradeList_temp than new pages do.
                    DortaRo.EdbDataCheck.AddList(dt2, res1, "trades", this.TradeDic);
                }
            }
            else if (type == "订单明细")
            {
                // Passes the 请求 column and the 订单编号 column to AddList, so the logged detail
                // requests become rows of MyTradeList_temp.
                DortaRo.EdbDataCheck.AddList(dt, "请求", dt2, "订单编号");
            }
        }



        /// <summary>
        /// 获取子订单数据
        /// </summary>
        private void GetTradesInfo()
        {
            // Must run after MyTradeList_temp is complete. Thread i handles rows i, i+ThreadNum
            // and so on. With ThreadNum 3, for example, thread 0 takes rows 0, 3, 6 and thread 1
            // takes rows 1, 4, 7.
            try
            {
                int files = 0;
                // Previously failed detail requests are queued alongside the new ids.
                DataTable dt2 = GetFailRequest(filepath_base + "订单明细_use.txt", out files);
                ExcuteFailRequest(dt2, MyTradeList_temp, "订单明细");
                ParameterizedThreadStart[] ts = new ParameterizedThreadStart[ThreadNum];
                Thread[] td = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    ts[i] = new ParameterizedThreadStart(GetTradeInfo);
                    td[i] = new Thread(ts[i]);
                    // Background threads do not keep the process alive if the caller exits.
                    td[i].IsBackground = true;
                    td[i].Start(i);
                }

                for (int i = 0; i < ThreadNum; i++)
                {
                    if (td[i].IsAlive)
                    {
                        // Joins are sequential, and each waits up to 15 minutes when there are
                        // several threads or 30 minutes with one. The total wait can therefore
                        // reach ThreadNum × 15 minutes. A thread still running after its wait is
                        // logged and aborted.
                        if (!td[i].Join(60000 * (ThreadNum > 1 ? 15 : 30)))//如果线程在指定时间内没有完成，结束子订单线程
                        {
                            DortaRo.Common.Log.WriteLogs("", "", "", DateTime.Now.ToString() + "Trade.GetTradesInfo td[i].Join(1000 * 60 * (ThreadNum > 1 ? 15 : 30))出现错误", filepath_base + "\\运行错误3", false);
                            td[i].Abort();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), filepath_base + "\\运行错误1", false);
            }
        }

        /// <summary>
        /// 根据订单编号比较差异
        /// </summary>
        /// <param name="o"></param>
        public void GetTradeInfo(object o)
        {
            // Worker for one stripe of MyTradeList_temp, where o is the starting row index. Each
            // order is parsed into private tables and merged into the shared ones under Lock, and
            // the private tables are cleared after every merge, so they hold at most one order at
            // a time.
            string oid = null;
            // Clone copies only the schema, so the thread gets empty tables whose columns match
            // the shared ones.
            DataTable dts = MyTradeList.Clone(); //用来存放每一个线程结果
            DataTable dts1 = MyTradeInfo.Clone();

            // Each thread builds its own parameter set, because GetSingleTrade writes tid and
            // method into the very dictionary it receives. A shared one would mix order numbers
            // between threads.
            Dictionary<string, string> parms = new Dictionary<string, string>();
            parms = Init.InitSystemPara(parms);
            parms.Add("app_id", this.app_id);
            parms.Add("secret", this.secret);
            parms.Add("method", "kdt.trade.get");
            StringBuilder sb = new StringBuilder("");
            int j = int.Parse(o.ToString());
            while (j < MyTradeList_temp.Rows.Count)
            {
                try
                {
                    oid = MyTradeList_temp.Rows[j]["订单编号"].ToString();
                    // Blank ids are skipped, but the index still advances by ThreadNum so the
                    // thread stays on its own stripe.
                    if (string.IsNullOrEmpty(oid))
                    {
                        j = j + ThreadNum;
                        continue;
                    }
                    DortaRo.EdbDataCheck.downInfoHandler.Progress(this.downLoaderInfo, 1, 1, string.Format("下载订单：{0}", oid), this.Operation, step1, "", "");
                    // With comparison on, the detail is returned only when two fetches agree.
                    // Otherwise it comes back as an empty string, ParseXml_KuBa returns at once,
                    // and the row added below carries no data.
                    sb.Append(GetSingleTrade("kdt.trade.get", parms, false, oid, this.secret, fileName2, filename_detail, true));
                    //将json转成xml数据，并重写属性
                    string responsXml = "";    //exception
                    try
                    {
                        responsXml = JsonConvert.DeserializeXmlNode(sb.ToString()).OuterXml;  //json转换为xml
                    }
                    catch (Exception ex)
                    {
                        DortaRo.Common.Log.WriteLogs("口袋通获取订单出错", "", "口袋通转换json为xml出错", "    平台返回信息为：" + sb.ToString() + "        出错信息为：" + ex.ToString(), this.filepath + "口袋通转换数据出错.log", false);
                    }
                    DataRow dr = dts.NewRow();
                    ParseXml_KuBa(dr, dts1, responsXml, oid, "订单编号");
                    sb.Remove(0, sb.Length);
                    dts.Rows.Add(dr);
                    j = j + ThreadNum;
                }
                catch (Exception ex2)
                {
                    Log.WriteLogs("获取单条信息出错", "", "", ex2.ToString(), this.filepath + "执行订单详情下载错误", false);
                    dts.Clear();
                    dts1.Clear();
                    j = j + ThreadNum;
                }
                try
                {
                    // Lock serialises writes to the shared MyTradeList and MyTradeInfo, which the
                    // threads fill concurrently. Rows are matched on 订单编号.
                    lock (Lock)
                    {
                        DataTableMergre(MyTradeList, dts, MyTradeInfo, dts1, "订单编号");
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", ex.ToString(), filepath + "Trade结果集合并出错", false);
                }
                finally
                {
                    // Clearing after every merge ensures the next order starts from empty private
                    // tables and nothing is merged twice.
                    dts.Clear();
                    dts1.Clear();
                }
            }
        }
        /// <summary>
        /// 解析口袋通xml
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dt"></param>
        /// <param name="responeXml"></param>
        /// <param name="keyValue"></param>
        /// <param name="keyCol"></param>
        public void ParseXml_KuBa(DataRow dr, DataTable dt, string responeXml, string keyValue, string keyCol)
        {
            // Fills the order row dr from each trade node and appends one item row per orders node
            // to dt. An empty reply leaves dr untouched. Parse errors are logged, not thrown.
            if (string.IsNullOrEmpty(responeXml))
            {
                return;
            }
            try
            {
                XmlNodeList nodeList = GetNodeList(responeXml, "trade");
                foreach (XmlNode xn in nodeList)
                {
                    XmlElement xmle = (XmlElement)xn;
                    XmlNodeList nodes2 = xmle.GetElementsByTagName("orders");

                    // Values read from the orders nodes are applied first and those from the trade
                    // node second, so trade-level values follow item-level ones.
                    AddInfo(dr, nodes2, TradeDic);
                    // 校验码 is set by SetMd5Value from the whole trade node text.
                    SetMd5Value(dr, xn.InnerText, "校验码");
                    AddInfo(dr, nodeList, TradeDic);    //解析订单主信息
                    // 宝贝种类 is the number of orders elements. For example, two item lines give "2".
                    UpdateRowSource(dr, nodes2.Count.ToString(), "宝贝种类");
                    UpdateRowSource(dr, platformType, "平台类型");
                    UpdateRowSource(dr, shopID, "店铺编号");
                    // This must follow the AddInfo calls, because the total is built from the
                    // 买家实际支付金额 and 买家应付邮费 values they filled.
                    UpdateRowData(dr, "总金额", "");
                    // The check looks at the whole reply. When the reply has content, the note
                    // becomes the text of this trade's first title element followed by its first
                    // content element, replacing the buyer_message value.
                    if (responeXml.Contains("content"))
                    {
                        UpdateRowData(dr, "买家备注", xmle.GetElementsByTagName("title").Item(0).InnerText.ToString() + xmle.GetElementsByTagName("content").Item(0).InnerText.ToString());
                    }
                    // Item rows get keyValue in keyCol, which lets DataTableMergre tie them to
                    // their order.
                    AddInfo(dt, nodes2, ItemDic, keyValue, keyCol);     //添加订单子信息
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("口袋通同步订单异常", "", "口袋通同步订单解析数据异常", ex.ToString(), filepath + "同步订单异常", false);
            }
        }
        /// <summary>
        /// 解析list类型数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="xnl"></param>
        /// <param name="dic"></param>
        /// <param name="keyValue"></param>
        /// <param name="keyCol"></param>
        public static void AddInfo(DataTable dt, XmlNodeList xnl, Dictionary<string, string> dic, string keyValue, string keyCol)
        {
            // A null list, table or map makes this a no-op. The table must have itemID, 子订单编号 and
            // 外部系统编号 columns.
            if (xnl == null || dt == null || dic == null) return;
            int i = 0;
            foreach (XmlNode xn in xnl)
            {
                DataRow dr = dt.NewRow();
                if (!string.IsNullOrEmpty(keyCol) && dt.Columns.Contains(keyCol)) dr[keyCol] = keyValue ?? "";
                if (dt.Columns.Contains("校验码")) SetMd5Value(dr, xn.InnerText, "校验码");
                if (dt.Columns.Contains("MD5")) SetMd5Value(dr, xn.InnerText, "MD5");
                foreach (KeyValuePair<string, string> kvp in dic)
                {
                    UpdateRowSource(xn, dr, kvp, true);
                }
                // The node's position is appended to keep item ids distinct. For example, sku_id
                // "123" at position 1 becomes "1231", and an empty sku_id gives "0", "1" and so
                // on.
                dr["itemID"] = dr["itemID"].ToString() + i.ToString();
                dr["子订单编号"] = dr["itemID"];
                // When outer_sku_id gave nothing, the item-level outer_item_id is used instead.
                if (dr["外部系统编号"].ToString()=="") dr["外部系统编号"] = DataHelper.GetNodeText(xn.InnerXml, "outer_item_id");
                dt.Rows.Add(dr);
                i++;
            }
        }

        //获取单笔交易的API
        public string GetSingleTrade(string method, Dictionary<string, string> req_parms, bool isList, string tid, string secret, string fileName2, string filename_detail, bool IsCompare)
        {
            // req_parms2 refers to the same dictionary as req_parms, so tid and method are written
            // into the caller's dictionary. tid is removed before each normal return.
            Dictionary<string, string> req_parms2 = req_parms;
            req_parms["tid"] = tid;
            req_parms["method"] = method;
            string req = null;
            try
            {
                if (!IsCompare)
                {
                    string res = JsonRestClient.RetryApi(req_parms2, "", method, retryMax, secret, fileName2, filename_detail, "tid", out req);
                    DortaRo.EdbDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, tid, this.Operation, step2, req, res);
                    req_parms.Remove("tid");
                    return res;
                }
                else
                {
                    StringBuilder res1 = new StringBuilder("");
                    StringBuilder res2 = new StringBuilder("");
                    // Comparison mode fetches the detail twice and returns it only when
                    // stringCompare finds both replies equal. Each mismatch refetches both and
                    // logs them under 重试数据. With retryMax 3, at most three pairs are compared
                    // using up to eight RetryApi calls, and an empty string is returned if none
                    // match.
                    res1.Append(JsonRestClient.RetryApi(req_parms2, "", method, retryMax, secret, fileName2, filename_detail, "tid", out req));
                    res2.Append(JsonRestClient.RetryApi(req_parms2, "", method, retryMax, secret, fileName2, filename_detail, "tid", out req));
                    for (int tt = 0; tt < retryMax; tt++)
                    {
                        if (EdbDataCheck.stringCompare(res1.ToString().Trim(), res2.ToString().Trim(), ""))
                        {
                            req_parms.Remove("tid");
                            DortaRo.EdbDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, tid + " 比较次数" + tt, this.Operation, step2, req, res1.ToString());
                            return res1.ToString();
                        }
                        res1.Remove(0, res1.Length);
                        res2.Remove(0, res2.Length);
                        res1.Append(JsonRestClient.RetryApi(req_parms2, "", method, retryMax, secret, fileName2, filename_detail, "tid", out req));
                        res2.Append(JsonRestClient.RetryApi(req_parms2, "", method, retryMax, secret, fileName2, filename_detail, "tid", out req));
                        DortaRo.Common.Log.WriteLogs(tid, res1.ToString(), "::", res2.ToString(), filepath + "\\重试数据", false);
                    }
                    DortaRo.EdbDataCheck.downInfoHandler.PostMsg(this.downLoaderInfo, tid, this.Operation, step2, req, res1.ToString());
                    req_parms.Remove("tid");
                    return "";
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("口袋通同步订单异常", "", "口袋通单条下载执行异常", "" + ex.ToString(), filepath + "同步订单异常", false);
                return "";
            }
        }
        /// <summary>
        /// Returns the text of the first node matching the XPath nodeName and copies it into
        /// dr[colName] when dr is given. When no node matches, it returns null and leaves dr
        /// unchanged.
        /// </summary>
        string XmlNodeDataGet(XmlNode xn, DataRow dr, string nodeName, string colName)
        {
            string retValue = null;
            if (xn.SelectSingleNode(nodeName) != null)
            {
                retValue = xn.SelectSingleNode(nodeName).InnerText;
                if (dr != null)
                    dr[colName] = retValue;
            }
            return retValue;
        }
        /// <summary>
        /// 根据不同平台不同的操作对结果集进行二次处粒
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="colName"></param>
        /// <param name="liuy"></param>
        public void UpdateRowData(DataRow dr, string colName, string liuy)
        {
            // Acts only on columns the table has, and only for the names 总金额 and 买家备注. For 总金额,
            // paid amount plus postage is formatted to two decimals, with blanks counting as 0;
            // for example, 88.5 and 10 give "98.50". Non-numeric values throw, and the exception
            // is logged together with every column of the row.
            try
            {
                if (dr.Table.Columns.Contains(colName))
                {
                    if (colName == "总金额")
                    {
                        dr["总金额"] = Convert.ToDecimal((string.IsNullOrEmpty(dr["买家实际支付金额"].ToString()) ? 0 : Convert.ToDouble(dr["买家实际支付金额"])) + (string.IsNullOrEmpty(dr["买家应付邮费"].ToString()) ? 0 : Convert.ToDouble(dr["买家应付邮费"]))).ToString("F2");
                    }
                    if (colName == "买家备注")
                    {
                        dr["买家备注"] = liuy;
                    }

                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "UpdateRowSource:" + ex.ToString(), filename + "\\更新行数据出错", false);
                if (dr == null)
                {
                    Log.WriteLogs("", "", "", "数据丢失", filename + "\\更新行数据出错", false);
                    return;
                }
                else
                {
                    StringBuilder strb = new StringBuilder("");
                    foreach (DataColumn col in dr.Table.Columns)
                    {
                        strb.Append(col.ColumnName).Append(":").Append(dr[col.ColumnName].ToString()).Append(",");
                    }
                    Log.WriteLogs("", "", "", strb.ToString(), filename + "\\更新行数据出错", false);
                }
            }
        }
        #region dic
        /// <summary>
        /// Maps each order column name to a node name in the reply. One node can feed several
        /// columns: receiver_name fills both 买家会员名 and 收货人姓名, and buyer_message fills 买家备注 and
        /// 买家留言. The 收货地址 entry lists several node names in a single comma-separated string.
        /// </summary>
        private Dictionary<string, string> TradeDic = new Dictionary<string, string>()
        {
            {"订单编号","tid"},
            {"订单状态","status"},
            {"宝贝总数量","num"},
            {"买家备注","buyer_message"},
            {"买家实际支付金额","payment"},
            {"买家会员名","receiver_name"},
            {"收货人城市","receiver_city"},
            {"收货人省份","receiver_state"},
            {"收货人地区","receiver_district"},
            {"收货人详细地址","receiver_address"},
            {"收货人邮编","receiver_zip"},
            {"收货地址", "receiver_state, ,receiver_city, ,receiver_district, ,receiver_address,,(,receiver_zip,)"}, //仅有的合并字段
            {"联系手机","receiver_mobile"},
            {"收货人姓名","receiver_name"},
            {"买家应付邮费","post_fee"},
            {"订单创建时间","created"},
            {"物流公司","shipping_type"},
            {"发货时间","consign_time"},
            {"买家留言","buyer_message"},
            {"订单备注","trade_memo"},
            {"订单付款时间","pay_time"},
            {"修改时间","order_change_time"}
        };

        /// <summary>
        /// itemID and SKU编号 both come from sku_id. AddInfo then appends a position to itemID, while
        /// SKU编号 keeps the raw value. 价格 and 单价 both take price.
        /// </summary>
        private Dictionary<string, string> ItemDic = new Dictionary<string, string>()
        {
            {"itemID","sku_id"},
            {"购买数量","num"},
            {"价格","price"},
            {"单价","price"},
            {"商品编号","num_iid"}, 
            {"SKU编号","sku_id"}, 
            {"标题","title"}, 
            {"系统优惠金额","discount_fee"}, 
            {"商品属性","sku_properties_name"}, 
            {"外部系统编号","outer_sku_id"},
            {"商家编码","outId"}
        };

        private Dictionary<string, string> ConsigneeDic = new Dictionary<string, string>()
        {
            {"买家备注","title"}
        };
        #endregion
    }
} 
