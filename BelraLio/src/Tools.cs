/*
 * Downloads orders from the platform's order API and parses them into two tables: one row per
 * order in MyTradeList and one per goods entry in MyTradeInfo. GetTrade, GetTradeClient and
 * GetPageSplit each start with TradeInit to load shop settings and the vcode. They then call
 * order/list_info or order/details through MeiLishuoJsonRestClient, which POSTs the parameters,
 * turns the JSON reply into XML under a response root and retries on empty results.
 * TradeAnalysisList walks the info elements of that XML, and Common.GetNodeValue copies element
 * text into DataRow columns using the maps Dic builds, so Dic and both tables must exist before
 * any parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Web;
using DortaRo;
using DortaRo.Common;
using System.Data;
using System.Threading;
using System.Windows.Forms;

namespace BelraLio
{
    //订单
    public class Trade : EdbDataCheck, ITrade
    {
        public Trade()
        { }

        /// <summary>
        /// 页大小 一次性获取订单数
        /// </summary>
        private const Int32 page_size = 80;
        private int page_now = 1;
        /// <summary>
        /// Page count computed by GetPageSplit from total_num.
        /// </summary>
        private int page_Max = 999999;
        /// <summary>
        /// Last page GetTrade requests; read from the 结束页码 column and capped by the page count the
        /// API reports.
        /// </summary>
        private int page_Max_do = 999999;
        public string Lock = "LOCK";

        private string method;
        private string vcode;
        private string app_key;
        private string seller_nick;
        private string session;
        private string url_jump;
        /// <summary>
        /// Recreated for each download or lookup and filled by TradeAnalysisList; the returned
        /// DataSet holds these same table objects.
        /// </summary>
        private DataTable MyTradeList;
        private DataTable MyTradeInfo;
        private string fileName2;

        Dictionary<string, string> TradeDicOrder = new Dictionary<string, string>();
        Dictionary<string, string> TradeDicAddress = new Dictionary<string, string>();
        Dictionary<string, string> TradeDetailDicOrder = new Dictionary<string, string>();

        //定义业务语言
        const string step1 = "订单列表下载中";
        const string step2 = "订单详情下载中";

        /// <summary>
        /// Builds the three maps read by Common.GetNodeValue, which treats each key as a column
        /// name and each value as an XML element name, so one element such as status_text or
        /// nickname can fill several columns.
        /// </summary>
        void Dic()
        {
            //订单报文转换
            string[] ItemList = new string[] { "order_id", "status_text", "ctime", "pay_time", "send_time", "comment", "service_nickname", "express_id", "express_company", 
                "total_price", "express_price", "status_text" };
            string[] NameList = new string[] { "订单编号", "交易状态", "订单创建时间", "订单付款时间", "发货时间", "买家留言",  "订单备注", "物流单号", "物流公司", 
                "买家实际支付金额", "买家应付邮费","订单状态"  };
            string[] ItemList2 = new string[] { "nickname", "nickname", "postcode", "address", "phone", "province", "city", "district", "service_nickname" };
            string[] NameList2 = new string[] { "买家会员名", "收货人姓名", "收货人邮编", "收货人详细地址", "联系手机", "收货人省份",
             "收货人城市", "收货人地区", "聊天工具类型" };

            //订单详情
            string[] ItemList3 = new string[] { "order_id", "goods_title", "goods_no", "good_no", "amount", "price", "goods_code", "goods_code", "price"};
            string[] NameList3 = new string[] { "订单编号", "标题","商品编号", "外部系统编号", "购买数量", "单价", "外部系统编号", "主编码", "价格"};

            TradeDicOrder = EdbDataCheck.MakeDic(NameList, ItemList);
            TradeDicAddress = EdbDataCheck.MakeDic(NameList2, ItemList2);
            TradeDetailDicOrder = EdbDataCheck.MakeDic(NameList3, ItemList3);
        }

        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch, string method)
        {
            base.Set(dr, "订单下载", runbatch);
            fileName2 = filepath + "订单明细";
            filename_detail = filepath_base + "订单明细";
            // filename_list is handed to RetryApi as the record file for list requests that never
            // get a reply.
            filename_list = filepath_base + "订单下载";
            Dictionary<string, string> req_dic = Init.InitTradeList(dr);
            // The vcode from the shop row is reused for Check.CheckRight and for every later
            // request.
            req_dic.TryGetValue("vcode", out vcode);
            return req_dic;
        }

        public DataSet GetTrade(DataRow dr, out Trade_Result result, string runbatch, string status, bool is_Guard)
        {
            result = new Trade_Result();

            try
            {
                result.runmsg = null;

                Dictionary<string, string> req_dic = TradeInit(dr, runbatch, method);
                result.filepath = filepath;
                FileIO.CreateFilePath(filepath);
                Dic();

                Int32 page_start = 0;

                // A missing or non-numeric 开始页码 or 结束页码 leaves 0, which is replaced below by page
                // 1 and end page 9999.
                Int32.TryParse(getRowColValue(dr, "开始页码"), out page_start);
                Int32.TryParse(getRowColValue(dr, "结束页码"), out page_Max_do);

                if (page_Max_do == 0)
                    page_Max_do = 9999;

                if (page_start == 0)
                    page_start = 1;

                result.filepath_base = filepath_base;
                result.errmsg = null;
                // Without a vcode nothing is requested, and errmsg becomes 授权码填写错误.
                if (!string.IsNullOrEmpty(vcode))
                {
                    //授权检查
                    Check.CheckRight(vcode, out result.errmsg);
                    if (!string.IsNullOrEmpty(result.errmsg))
                    {
                        Log.WriteLogs("美丽说权限检查", "", "美丽说权限检查", result.errmsg, filename + "\\美丽说权限检查", false);
                        return null;
                    }

                    DataSet result_DS = new DataSet();
                    MyTradeList = DataSchemas.SetTradeDt();
                    MyTradeInfo = DataSchemas.SetTradeItemDt();

                    StringBuilder str = new StringBuilder("");
                    //预额外处理入参
                    if (dr.Table.TableName == "Table_AX")
                    {
                        req_dic["ctime_start"] = dr["开始时间"].ToString();
                        req_dic["ctime_end"] = dr["结束时间"].ToString();
                    }

                    //获取订单总数
                    Int32 total_order = 0;

                    string strXML = null;
                    // This call is used only for total_num; a reply of 10 characters or fewer
                    // counts as no answer, leaving the total and page count at 0 and the
                    // configured end page unchanged.
                    str.Append(MeiLishuoJsonRestClient.RetryApi(req_dic, MeiLishuoJsonRestClient.ApiUrl + "order/list_info?", string.Empty, retryMax, vcode, filename, filename_list, null, out strXML));
                    Int32 page_Num = 0;
                    if (str.Length > 10)
                    {
                        total_order = EdbDataCheck.Gettotalcount(str.ToString(), "total_num");
                        // Ceiling division: 161 orders at 80 per page give (161 + 79) / 80 = 3
                        // pages.
                        page_Num = (total_order + page_size - 1) / page_size;
                    }

                    if (page_Num > 0 && page_Num < page_Max_do)
                        page_Max_do = page_Num;

                    str.Remove(0, str.Length);

                    // Pages are fetched from the last one down to page_start, and the API page
                    // index is zero-based, so page_start 1 with three pages sends page 2, then 1,
                    // then 0.
                    Int32 page_now = page_Max_do;

                    req_dic.Remove("page");
                    req_dic["pagesize"] = page_size.ToString();
                    while (page_now > (page_start - 1) && page_now > 0)
                    {
                        req_dic["page"] = (page_now - 1).ToString();
                        string XML = null;
                        str.Append(MeiLishuoJsonRestClient.RetryApi(req_dic, MeiLishuoJsonRestClient.ApiUrl + "order/list_info?", method, retryMax, vcode, filename, filename_list, null, out XML));
                        // A short reply, or one reporting total_num 0, is skipped without parsing,
                        // and the loop still moves to the next lower page.
                        if (str.Length > 10 && !str.ToString().Contains("<total_num>0</total_num>"))
                        {
                            TradeAnalysisList(str.ToString());
                            downInfoHandler.Progress(downLoaderInfo, page_start, page_now,
                                string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                                total_order, page_start, page_Max_do, page_Num, page_now), Operation, step1, XML, str.ToString());
                            downInfoHandler.PostMsg(downLoaderInfo,
                                 string.Format("共{0}条订单,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。",
                                total_order, page_start, page_Max_do, page_Num, page_now), Operation, step1, XML, str.ToString());

                            str.Remove(0, str.Length);
                        }

                        str.Remove(0, str.Length);
                        page_now--;
                    }

                    // An empty 同步方式 is reported as 普通.
                    result.runmsg = string.Format("同步方式:{0},共{1}条订单,开始页码{2},结束页码{3},时间段内共{4}页,每页{5}条", string.IsNullOrEmpty(dr["同步方式"].ToString()) ? "普通" : dr["同步方式"].ToString(), total_order, page_start, page_Max_do, page_Num, page_size);

                    result_DS.Tables.Add(MyTradeList);
                    result_DS.Tables.Add(MyTradeInfo);
                    return result_DS;
                }


                result.errmsg = "授权码填写错误";

                return null;
            }
            catch (Exception ex)
            {
                // Any exception is logged to rundebug.log in the application folder, and the
                // method returns null with errmsg holding the full exception text.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log");

                result.errmsg = ex.ToString();
                path = null;
                result.runmsg = null;
                result.filepath_base = null;
                UpdateRowSource(dr, "正常", "同步方式");
            }

            return null;
        }

        #region 访问接口获取订单信息

        /// <summary>
        /// Joins name:value; for each prop under response/info/goods, so props size M and color red
        /// give size:M;color:red;. LoadXml throws on an empty or non-XML string, and nothing here
        /// catches it.
        /// </summary>
        public static string GetGoods(String xml)
        {
            StringBuilder goodsString = new StringBuilder();

            XmlDocument doc = new XmlDocument();

            doc.LoadXml(xml);
            XmlNodeList xnl = doc.SelectNodes("response/info/goods/prop");                  //美丽说宝贝明细属性

            foreach (XmlNode xn in xnl)
            {
                XmlElement xe = (XmlElement)xn;
                goodsString.Append(DataHelper.GetNodeText(xe.InnerXml, "name") + ":" + DataHelper.GetNodeText(xe.InnerXml, "value") + ";");
            }
            return goodsString.ToString();
        }

        public DataTable GetFailRequest(string filename, out int DelCount)
        {
            // Passes straight through to Log.ReadLog; DelCount is whatever that call reports.
            return Log.ReadLog(filename, out DelCount);
        }

        #endregion

        #region 客服查单

        /// <summary>
        /// Looks up a single order by tid through order/details and parses it like a list page,
        /// returning both tables.
        /// </summary>
        public DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick)
        {
            DataSet result_DS = new DataSet();
            string url = MeiLishuoJsonRestClient.ApiUrl + "order/details?";
            try
            {
                if (string.IsNullOrEmpty(tid))
                {
                    // With no tid the user is told to enter an order number, and nothing is
                    // requested.
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, "请填写订单编号！", Operation, step1, "", "");
                    return null;
                }

                // The tables are built before TradeInit and Dic so that TradeAnalysisList has
                // targets; the lookup sends only vcode and order_id.
                MyTradeList = DataSchemas.SetTradeDt();
                MyTradeInfo = DataSchemas.SetTradeItemDt();
                TradeInit(dr, runbatch, method);
                Dic();

                StringBuilder str = new StringBuilder();

                Dictionary<string, string> param = new Dictionary<string, string>();
                param["vcode"] = vcode;
                param["order_id"] = tid;

                str.Append(MeiLishuoJsonRestClient.RetryApi(param, url, string.Empty, retryMax, vcode, filename, filename_list, null, out url));

                TradeAnalysisList(str.ToString());

                result_DS.Tables.Add(MyTradeList);
                result_DS.Tables.Add(MyTradeInfo);
            }
            catch (Exception ex)
            {
                // Errors are logged and the DataSet is still returned, possibly without tables.
                Log.WriteLogs(method, "", "", string.Format("客服查单异常，异常信息{0}", ex.Message), filename + "\\Err");
            }
            return result_DS;
        }

        #endregion

        #region 美丽说下载订单拆分方法

        /// <summary>
        /// Reads the order total with one list_info call and passes it to PageSplit with the row's
        /// 同步方式 to divide the download. A failed rights check returns an empty dictionary and zero
        /// split times with errmsg set.
        /// </summary>
        public Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time, out int split_TimeB)
        {
            string URL = null;
            errmsg = string.Empty;
            Dictionary<int, int> lstPage = new Dictionary<int, int>();//保存索引和页码
            StringBuilder str = new StringBuilder("");
            //预下载订单信息
            Dictionary<string, string> param = TradeInit(dr, "", method);
            //预处理入参数



            if (dr.Table.TableName == "Table_AX")
            {
                param["ctime_start"] = dr["开始时间"].ToString();
                param["ctime_end"] = dr["结束时间"].ToString();
            }

            Check.CheckRight(vcode, out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                split_Time = 0;
                split_TimeB = 0;
                return lstPage;
            }

            // Tries up to ten times the usual retry count, since the split depends on this total.
            str.Append(MeiLishuoJsonRestClient.RetryApi(param, MeiLishuoJsonRestClient.ApiUrl + "order/list_info?", string.Empty, retryMax * 10, vcode, filename, filename_list, null, out URL));

            Int32 total_order = 0;
            if (str.Length > 10)
            {
                total_order = EdbDataCheck.Gettotalcount(str.ToString(), "total_num");
                page_Max = (total_order + page_size - 1) / page_size;
                str.Remove(0, str.Length);
            }
            else
            {
                // A short or empty reply is logged to rundebug2.log and leaves total_order at 0
                // for PageSplit.
                Log.WriteLogs("获取分页数据", "", "", str.ToString(), Application.StartupPath + "\\rundebug2.log");
            }

            return PageSplit(total_order, page_size, dr["同步方式"].ToString(), out split_Time, out split_TimeB);
        }

        #endregion






        private void ExcuteFailRequest(DataTable dt, DataTable dt2, string type)
        {

        }

        #region 解析
        /// <summary>
        /// Turns one XML reply into rows: each info element becomes one order row, and each goods
        /// child inside it becomes one item row carrying goods, order and address values.
        /// </summary>
        void TradeAnalysisList(string xml)
        {
            Common co = new Common();
            StringBuilder Builder = new StringBuilder();
            StringBuilder BuilderService = new StringBuilder();

            try
            {
                XmlNodeList xnl = GetNodeList(xml, "info");

                foreach (XmlNode xn in xnl)
                {
                    DataRow row = MyTradeList.NewRow();
                    //解析订单信息
                    foreach (XmlNode node1 in xn.ChildNodes)
                    {
                        if (node1.Name.ToLower() == "goods")
                        {
                            //解析订单详情
                            DataRow row2 = MyTradeInfo.NewRow();
                            // Goods values go in first, and GetNodeValue never overwrites a filled
                            // cell, so they win over the order and address values copied below.
                            co.GetNodeValue(node1, TradeDetailDicOrder, row2);
                            //处理商品属性需要拼接的情况
                            List<string> propList = new List<string>();
                            foreach (XmlNode props in node1)
                            {
                                if (props.Name.ToLower() == "prop")
                                {
                                    // Only prop values are kept, joined by semicolons (M;red),
                                    // unlike GetGoods which also keeps the names.
                                    propList.Add(co.GetNodeValue(props, "value"));
                                }
                            }
                            if (row2.Table.Columns.Contains("商品属性"))
                            {
                                row2["商品属性"] = string.Join(";", propList.ToArray());
                            }

                            // The notes below are read again for every goods node; only one reading is kept.
                            Builder.Remove(0, Builder.Length);
                            BuilderService.Remove(0, BuilderService.Length);

                            // The sibling elements are scanned again for each goods entry, so
                            // every item row gets order fields such as order_id; the order row is
                            // filled on the first pass, and later passes leave its cells
                            // unchanged.
                            foreach (XmlNode node in xn.ChildNodes)
                            {
                                if (node.Name.ToLower() == "order")
                                {
                                    co.GetNodeValue(node, TradeDicOrder, row);
                                    co.GetNodeValue(node, TradeDetailDicOrder, row2);
                                }
                                if (node.Name.ToLower() == "address")
                                {
                                    co.GetNodeValue(node, TradeDicAddress, row);
                                    co.GetNodeValue(node, TradeDetailDicOrder, row2);
                                    
                                }
                                if (node.Name.ToLower()=="service")
                                {
                                    // A service element lacking service_nickname or comment makes
                                    // SelectSingleNode return null; the exception stops parsing of
                                    // this and all later info nodes and is caught at the end of
                                    // the method.
                                    if (node.SelectSingleNode("service_nickname").InnerText == "商家备注")
                                    {
                                        Builder.AppendFormat("{0}", node.SelectSingleNode("comment").InnerText);
                                    }
                                    if (node.SelectSingleNode("service_nickname").InnerText == "客服备注")
                                    {
                                        BuilderService.AppendFormat("{0}", node.SelectSingleNode("comment").InnerText);
                                    }
                                }
                            }

                            if (row2.Table.Columns.Contains("MD5"))
                            {
                                // The hash input is the text of the whole info node, so all items
                                // of one order hash the same text.
                                SetMd5Value(row2, xn.InnerText, "MD5");
                            }
                            MyTradeInfo.Rows.Add(row2);
                        }
                        // Runs after every child, so 收货地址 ends up as detailed address plus
                        // postcode in brackets from whatever the row holds by then; the address
                        // columns are filled only in the goods branch, so an order with no goods
                        // gets " ()".
                        row["收货地址"] =string.Format("{0} ({1})",row["收货人详细地址"], row["收货人邮编"]);
                    }
                    
                    if (row.Table.Columns.Contains("订单备注"))
                    {
                        // Replaces any 订单备注 mapped earlier with both collected notes, for example
                        // 商家备注：A；客服备注：B.
                        row["订单备注"] = string.Format("商家备注：{0}；客服备注：{1}", Builder.ToString(), BuilderService.ToString());
                    }

                    if (row.Table.Columns.Contains("校验码"))
                        SetMd5Value(row, xn.InnerText, "校验码");

                    Builder.Remove(0, Builder.Length);
                    BuilderService.Remove(0, BuilderService.Length);
                    // The order row is added only after all its children are parsed; an exception
                    // drops the row in progress but keeps rows already added.
                    MyTradeList.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs(method, "", "", string.Format("订单解析异常，异常信息{0}", ex.Message), filename + "\\Err");
            }
        }
        #endregion
    }

    public class MeiLishuoJsonRestClient
    {
        /// <summary>
        /// API address (ending in /): appSettings BelraLio.ApiUrl of the host, else the platform's own.
        /// </summary>
        public static readonly string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["BelraLio.ApiUrl"] ?? "http://shopapi.meilishuo.com/";

        /// <summary>
        /// POSTs the parameters to url and returns the reply converted to XML, or an empty string
        /// when the request throws or the conversion fails.
        /// </summary>
        public static string invokeAPI(IDictionary<string, string> parameters, string url, string method, string MethodName, string filename, out string URL)
        {
            try
            {
                // The same encoded parameters go into both the query string and the form body.
                URL = url + GetParams(parameters);

                string strParams = GetParams(parameters);
                Encoding encoding = Encoding.GetEncoding("utf-8");
                byte[] data = encoding.GetBytes(strParams);
                string cookieHeader = String.Empty;
                CookieContainer cookieContainer = new CookieContainer();

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(URL);
                req.CookieContainer = cookieContainer;
                req.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                req.ContentType = "application/x-www-form-urlencoded";
                req.Method = "POST";
                // Sends the body together with the headers instead of first waiting for a 100
                // Continue reply.
                req.ServicePoint.Expect100Continue = false;
                // Timeout is 90 seconds per call, so RetryApi can take retrymax times that.
                req.Timeout = 90000;
                if (cookieHeader.Equals(String.Empty))
                {
                    cookieHeader = req.CookieContainer.GetCookieHeader(new Uri(url));
                }
                else
                {
                    req.CookieContainer.SetCookies(new Uri(url), cookieHeader);
                }
                req.ContentLength = data.Length;
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(data, 0, data.Length);
                reqStream.Close();
                Stream resStream = req.GetResponse().GetResponseStream();
                string result = String.Empty;
                using (StreamReader sr = new StreamReader(resStream, Encoding.UTF8))
                {
                    result = sr.ReadToEnd();
                }
                resStream.Close();

                result = jsontoxml(result);
                // Replies with a code tag and no error_code go to the normal log, and all others
                // go to filename_err after a one-second pause. Either way the text is returned, so
                // RetryApi retries only on an empty string.
                if (result.Contains("<code>") && result != "" && !result.Contains("error_code"))
                {

                    Log.WriteLogs(method, URL, MethodName, result, filename);
                }
                else
                {
                    Log.WriteLogs(method, URL, MethodName, result, filename + "_err");
                    Thread.Sleep(1000);
                }
                return result;
            }
            catch (Exception ex)
            {
                // The stack trace is written to the normal log, and URL is null so callers see no
                // request address.
                Log.WriteLogs(method, "", MethodName, string.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", ex.Message, ex.Source, ex.StackTrace), filename);
                Thread.Sleep(1000);
                URL = null;
                return "";
            }
        }

        public static string Invoke(Dictionary<string, string> req_params, string url, string MethodName, string secrets, string filename, out string RequsetUrl)
        {
            return invokeAPI(req_params, url, string.Empty, MethodName, filename, out RequsetUrl);
        }

        /// <summary>
        /// Calls Invoke until it gets non-empty text or has made retrymax calls; with retrymax 0 or
        /// less it makes no call and returns null. RequsetUrl holds the last attempt's address, or
        /// null if that attempt threw.
        /// </summary>
        public static string RetryApi(Dictionary<string, string> parameters, string url, string MethodName, int retrymax, string secrets, string filename, string filename2, string KeyName, out string RequsetUrl)
        {
            Int32 page_now = 0;
            string xml = null;
            RequsetUrl = null;
            bool kait = true;
            string headers = "";
            while (page_now < retrymax && string.IsNullOrEmpty(xml) && kait)
            {
                xml = Invoke(parameters, url, MethodName, secrets, filename, out RequsetUrl);
                page_now++;
            }

            if (string.IsNullOrEmpty(xml))
            {
                // When every attempt came back empty and filename2 is given, the request is
                // recorded there: either the whole encoded parameter string or only the value of
                // the KeyName parameter.
                if (!string.IsNullOrEmpty(filename2))
                {
                    string key = null;
                    if (string.IsNullOrEmpty(KeyName))
                    {
                        key = GetParams(parameters);
                    }
                    else
                    {
                        parameters.TryGetValue(KeyName, out key);
                    }
                    Log.WriteLogs(url, "", MethodName, key, filename2, true);
                }
            }

            return xml;
        }


        /// <summary>
        /// Builds a query string in the dictionary's key order, URL-encoding values as UTF-8 but
        /// not names; {vcode: a b, order_id: 1} gives vcode=a+b&amp;order_id=1, and an empty
        /// dictionary gives an empty string.
        /// </summary>
        public static string GetParams(IDictionary<string, string> parameters)
        {
            IEnumerator<string> dictEnum = (parameters.Keys).GetEnumerator();
            StringBuilder parametersString = new StringBuilder();
            for (int i = 0; dictEnum.MoveNext(); i++)
            {
                String name = (string)dictEnum.Current;

                string paramsvalue = HttpUtility.UrlEncode(parameters[name], Encoding.UTF8);
                parametersString.Append(name).Append("=").Append(paramsvalue);
                // The separator goes between pairs, with none after the last.
                if (i != parameters.Keys.Count - 1)
                    parametersString.Append("&");
            }
            return parametersString.ToString();
        }

        public static string jsontoxml(string sb)
        {
            try
            {
                // Wrapping the reply under a response property gives the XML a single root, which
                // is why XPath paths start with response/ and replies contain tags such as <code>;
                // Json.NET accepts the single-quoted name.
                string jsonStr = "{'response':" + sb.ToString() + "}";
                string xmlStr = string.Empty;
                xmlStr = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(jsonStr.ToString()).OuterXml;
                return xmlStr;
            }
            catch (Exception)
            {
                // A reply that is not valid JSON becomes an empty string, which RetryApi treats
                // like a failed call.
                return "";
            }
        }
    }

    /// <summary>
    /// Copies text from direct child elements of an XML node, either as one value or into DataRow
    /// columns.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Returns the text of the last direct child with that name, or an empty string when none
        /// matches.
        /// </summary>
        public string GetNodeValue(XmlNode node, string nodes)
        {
            string value = string.Empty;
            foreach (XmlNode node1 in node)
            {
                if (node1.Name == nodes)
                {
                    value = node1.InnerText;
                }
            }
            return value;
        }

        /// <summary>
        /// For each column-to-element pair, writes the text of matching direct children into the
        /// column, provided the row has that column; map entries whose column the table lacks are
        /// skipped.
        /// </summary>
        public void GetNodeValue(XmlNode node, Dictionary<string, string> dic, DataRow dr)
        {
            foreach (KeyValuePair<string, string> p in dic)
            {
                foreach (XmlNode node1 in node)
                {
                    if (node1.Name == p.Value)
                    {
                        if (dr.Table.Columns.Contains(p.Key))
                        {
                            // Only empty cells are written (DBNull also reads as empty), so the
                            // first matching element and any earlier caller's value win.
                            if (string.IsNullOrEmpty(dr[p.Key].ToString()))
                            {
                                dr[p.Key] = node1.InnerText;
                            }
                        }
                    }
                }
            }
        }
    }
}
