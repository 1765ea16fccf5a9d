/*
 * Checks and ships batches of orders through a remote API, with all calls going through
 * JsonRestClient.RetryApi. DeliveryInit must run first: it sets the base logging context, reads
 * the "sid" and "source" credentials into app_id and secret, and stores the request dictionary
 * that CanDelivery later reuses. DeliveryTradePL walks the rows of a DataTable and asks
 * CanDelivery, through a pop/export query, whether each original order may ship. It then builds a
 * pop/ship request with Get_carriers_listID for a single package or GetCarriers for several
 * packages, and collects the results keyed by 系统编号. A response counts as failed whenever its text
 * contains "error_code".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using System.Web;
using DortaRo;
using DortaRo.Common;

namespace ZalriTor
{
    class DeliveryPiLiang : ZendazoDataCheck, IDeliveryPiLiang
    {
        #region 私有变量
        /// <summary>
        /// Filled from the "source" entry in DeliveryInit; it is sent as the "source" parameter and
        /// also passed to every RetryApi call.
        /// </summary>
        private string secret;//设置公钥
        /// <summary>
        /// Filled from the "sid" entry in DeliveryInit and sent as "sid" by both request builders.
        /// </summary>
        private string app_id;//设置私钥
        private string sub_tids;//子订单号集合
        private StringBuilder sberr = new StringBuilder();
        /// <summary>
        /// Receives the URL reported by each RetryApi call, so only the most recent call's value
        /// remains.
        /// </summary>
        string url = "";
        /// <summary>
        /// Shared request parameters stored by DeliveryInit. CanDelivery overwrites method,
        /// order_sn and call_time in this same instance, so afterwards it holds the values for the
        /// last order queried.
        /// </summary>
        Dictionary<string, string> req_dic = new Dictionary<string, string>();
        bool isZiOrder = false;//是否是子母单 
        #endregion

        #region IDeliveryPiLiang 成员

        /// <summary>
        /// Must be called before CanDelivery or DeliveryTradePL, because it supplies app_id, secret
        /// and req_dic; a key missing from the init dictionary leaves the matching field null.
        /// </summary>
        public void DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            errmsg = "";
            //初始化公共信息
            base.Set(drShop, "订单发货", runbatch);

            Dictionary<string, string> req_Dic = Init.InitDeliveryList(drShop);

            req_Dic.TryGetValue("sid", out app_id); //私钥

            req_Dic.TryGetValue("source", out secret);//公钥     

            Check.CheckRight(app_id, secret, "", "", out errmsg);

            // A failed rights check is only logged; initialisation goes on and req_dic is still
            // stored.
            if (!string.IsNullOrEmpty(errmsg))
            {
                Log.WriteLogs("唯品会权限检查", "", "唯品会权限检查", errmsg, filename + "\\唯品会权限检查", false);
            }

            this.req_dic = req_Dic;
        }

        #region 是否可以进行订单发货操作
        /// <summary>
        /// The req_dic parameter hides the field, but DeliveryTradePL passes the field itself, so
        /// these edits change shared state. The dictionary must already hold a "method" key,
        /// because it is read by indexer for the RetryApi call.
        /// </summary>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, System.Data.DataRow drShop, out DeliveryResultPiLiang result)
        {
            bool candilivery = false;//默认发货不通过
            result = new DeliveryResultPiLiang();

            if (req_dic.ContainsKey("method"))
            {
                req_dic["method"] = "pop/export";
            }
          
            // The caller passes the 原始编号 here, not the 系统编号.
            req_dic["order_sn"] = tid;
            req_dic["call_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string ress = JsonRestClient.RetryApi(req_dic, "", req_dic["method"], retryMax, secret, filename, filename_detail, "order_sn", out url);

            // Any response containing "error_code" anywhere is treated as an error; the message
            // then comes from its error_msg node and the code is 订单获取错误.
            if (!ress.Contains("error_code"))
            {
                result.responeStr = ress;
                // Matching is on literal substrings of the response text. Only <stat>10</stat>
                // lets the order ship, <stat>22</stat> yields 系统已发货, and every other status yields
                // 发货失败 with the stat text in the message.
                if (result.responeStr.Contains("<stat>10</stat>"))
                {
                    candilivery = true;//发货通过

                }
                else if (result.responeStr.Contains("<stat>22</stat>"))
                {
                    result.resultCode = DeliveryResultCodePiLiang.系统已发货;
                    result.errMsg = "订单号:" + tid + "实际状态为：" + EncryptUtil.GetStatus(DataHelper.GetNodeText(result.responeStr, "stat"));
                }
                else
                {
                    result.resultCode = DeliveryResultCodePiLiang.发货失败;
                    result.errMsg = "发货失败,订单号：" + tid + "实际状态为:" + EncryptUtil.GetStatus(DataHelper.GetNodeText(result.responeStr, "stat"));
                }
            }
            else
            {
                result.resultCode = DeliveryResultCodePiLiang.订单获取错误;
                result.errMsg = DataHelper.GetNodeText(ress, "error_msg");
            }
            // Returns true only in the stat 10 case; resultCode is then left at its default and
            // responeStr holds the raw response.
            return candilivery;
        }
        #endregion

        #region 多线程批量发货

        /// <summary>
        /// Rows are handled in table order and results are added with Dictionary.Add keyed by 系统编号,
        /// so adding the same key twice throws ArgumentException.
        /// </summary>
        public Dictionary<string, DeliveryResultPiLiang> DeliveryTradePL(System.Data.DataRow drShop, System.Data.DataTable drData, string runbatch)
        {

            string order_sn = string.Empty;//唯品会店铺的原始订单号编号
            string tid = string.Empty;//订单号
            string _realname = string.Empty;//买家姓名
            string _company = string.Empty;//卖家公司名称
            string provider_code = string.Empty;//物流编码
            string transport_no = string.Empty;//物流编号
            string Package_no_l = string.Empty;//订单包裹数量
            string Package_no_r = string.Empty;//订单可发包裹数量
            string address = string.Empty;
            // order_sn_msg holds the original numbers already sent in the multi-package path;
            // order_sns holds the 系统编号 values already recorded by the failure fan-out loop.
            List<string> order_sn_msg = new List<string>();
            List<string> order_sns = new List<string>();
            StringBuilder sberr = new StringBuilder();
            DeliveryResultPiLiang result = new DeliveryResultPiLiang();
            Dictionary<string, DeliveryResultPiLiang> dicResult = new Dictionary<string, DeliveryResultPiLiang>();


            for (int i = 0; i < drData.Rows.Count; i++)
            {
                order_sn = drData.Rows[i]["原始编号"].ToString();
                tid = drData.Rows[i]["系统编号"].ToString();
                provider_code = drData.Rows[i]["快递公司名称"].ToString();
                transport_no = drData.Rows[i]["快递单号"].ToString();
                Package_no_l = drData.Rows[i]["订单包裹数量"].ToString();
                Package_no_r = drData.Rows[i]["订单可发包裹数量"].ToString();

                // The status query runs for every row before the duplicate check, so each row of a
                // shared original order costs one pop/export call.
                if (!CanDelivery(req_dic, order_sn, drShop, out result))
                {
                    // On rejection the reason is copied into responeStr so that callers can read
                    // it from either field.
                    result.responeStr = result.errMsg;
                    dicResult.Add(tid, result);
                    continue;
                }
                // Comparing the cell against null picks the single-package builder; every other
                // row goes on to the package-count comparison.
                if (drData.Rows[i]["订单包裹数量"] == null)
                {
                    Dictionary<string, string> ship_dic = Get_carriers_listID(provider_code, transport_no, order_sn);//3.1.1.2	发货接口(新)[批量-单包裹 -仅物流公司[卖家ERP使用]]
                    string requestApiPath = "pop/ship";
                    string resss = JsonRestClient.RetryApi(ship_dic, "", requestApiPath, retryMax, secret, filename, filename_list, null, out url);
                    // Reports the ship response for this original order along with
                    // result.requestUrl.
                    downInfoHandler.PostMsg(downLoaderInfo, order_sn, Operation, order_sn, result.requestUrl, resss);

                    if (!resss.Contains("error_code"))
                    {
                        result.resultCode = DeliveryResultCodePiLiang.成功;
                        result.responeStr = "发货成功!";
                    }
                    else
                    {
                        result.resultCode = DeliveryResultCodePiLiang.发货失败;
                        result.errMsg = DataHelper.GetNodeText(resss, "error_msg");
                        result.responeStr = result.errMsg;
                        dicResult.Add(tid, result);
                    }
                }
                else
                {
                    // Compares the two counts as text: "3" and "3" proceed, while "3" and "2" fail
                    // with a message quoting both counts.
                    if (Package_no_l == Package_no_r)
                    {
                        // Only the first row of an original order builds and sends the request;
                        // later rows with the same 原始编号 add no dictionary entry here.
                        if (!order_sn_msg.Contains(order_sn))
                        {
                            order_sn_msg.Add(order_sn);
                            // GetCarriers scans the whole table for rows with this order_sn to
                            // build one package per row.
                            Dictionary<string, string> ship_dic = GetCarriers(drData, Package_no_l, Package_no_r, provider_code, transport_no, order_sn);
                            string res = JsonRestClient.RetryApi(ship_dic, "", "pop/ship", retryMax, secret, filename, filename_list, null, out url);

                            if (!res.Contains("error_code"))
                            {
                                result.resultCode = DeliveryResultCodePiLiang.成功;
                                result.responeStr = "发货成功!";
                                // On success only the current row's tid is recorded, not the other
                                // rows that share its original number.
                                dicResult.Add(tid, result);
                            }
                            else
                            {
                                result.resultCode = DeliveryResultCodePiLiang.发货失败;
                                result.errMsg = DataHelper.GetNodeText(res, "error_msg");
                                result.responeStr = result.errMsg;
                                //同一原始订单的所有系统订单都记为失败
                                for (int k = 0; k < drData.Rows.Count; k++)
                                {
                                    // On failure every row with the same 原始编号 receives the same
                                    // result object, and order_sns stops a tid from being added
                                    // twice. Note that tid is reassigned inside this loop.
                                    string order_sn_k = drData.Rows[k]["原始编号"].ToString();
                                    if (order_sn_k == order_sn)
                                    {
                                        tid = drData.Rows[k]["系统编号"].ToString();
                                        if (!order_sns.Contains(tid))
                                        {
                                            order_sns.Add(tid);
                                            dicResult.Add(tid, result);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        result.resultCode = DeliveryResultCodePiLiang.发货失败;
                        result.errMsg = "多包裹发货失败,包裹可发数量和包裹总数量不匹配,包裹总数:" + Package_no_l + ",可发包裹数量:" + Package_no_r;
                        result.responeStr = result.errMsg;
                        dicResult.Add(tid, result);
                    }
                }


            }
            // Keyed by 系统编号; each value carries resultCode, errMsg and responeStr.
            return dicResult;

        }

        #endregion

        #region 方式二 调用
        /// <summary>
        /// //单包裹（包裹数量为1）
        /// </summary>
        /// <param name="carriers_name"></param>
        /// <param name="transport_no"></param>
        /// <param name="order_sn"></param>
        /// <returns></returns>
        public Dictionary<string, string> Get_carriers_listID(string carriers_name, string transport_no, string order_sn)//单包
        {
            #region 物流公司对应不正确的处理  2016-03-07
            // Two courier names are rewritten before the substring test against
            // carriers_shortname; all other names pass through unchanged.
            if (carriers_name == "EMS经济快递")
                carriers_name = "EMS";
            if (carriers_name == "邮政国内小包")
                carriers_name = "邮政小包";
            #endregion
            // The pop/ship request. If the carrier lookup fails or nothing matches, it is returned
            // with only these five base keys and no order_list.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["sid"] = app_id;
            dic["o"] = "xml";//格式 json or xml,系统默认返回json格式
            dic["source"] = secret;
            dic["method"] = "pop/ship";
            dic["call_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


            // A separate carriers/get_carriers_list request with a fixed retry count of 5 and its
            // own log path.
            Dictionary<string, string> dic_CarriersStr = new Dictionary<string, string>();
            dic_CarriersStr.Add("sid", app_id);
            dic_CarriersStr.Add("source", secret);
            dic_CarriersStr.Add("o", "xml");//格式 json or xml,系统默认返回json格式
            dic_CarriersStr.Add("method", "carriers/get_carriers_list");
            dic_CarriersStr.Add("call_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string resss_Carriers = string.Empty;
            string url_Carriers = string.Empty;
            string requestApiPath_Carriers = "carriers/get_carriers_list";
               string filename_Carriers = filename + "\\获取物流公司";

            resss_Carriers = JsonRestClient.RetryApi(dic_CarriersStr, "", requestApiPath_Carriers, 5, secret, filename_Carriers, "", null, out url_Carriers);

            if (!resss_Carriers.Contains("error_code"))
            {
                XmlNodeList xmlList = GetNodeList(resss_Carriers, "item");
                foreach (XmlNode item in xmlList)
                {
                    string carriers_shortname = item.SelectSingleNode("carriers_shortname").InnerText;
                    string carriers_name_L = item.SelectSingleNode("carriers_name").InnerText;
                    // Substring match: a shortname containing the given name matches, so "EMS"
                    // matches any shortname that includes "EMS". When several items match, each
                    // one overwrites the same keys and the last match in the list wins.
                    if (carriers_shortname.Contains(carriers_name))
                    {
                        // Builds the order_list XML by concatenation, inserting order_sn, the
                        // carrier code, the shortname and transport_no verbatim.
                        string order_list = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\" ?> <root><item><order_sn>" + order_sn + "</order_sn><carriers_code>" + item.SelectSingleNode("carriers_code").InnerText.ToString() + "</carriers_code><carrier>" + carriers_shortname + "</carrier><transport_no>" + transport_no + "</transport_no></item></root>";


                        dic["order_list"] = order_list;
                        dic["carrier"] = carriers_shortname;
                        dic["carriers_code"] = item.SelectSingleNode("carriers_code").InnerText.ToString();
                        dic["order_sn"] = order_sn;
                        dic["transport_no"] = transport_no;
                    }
                }
            }
            return dic;
        }
        #endregion

        #region  多包裹处理方式二调用

        //字符串分割 拼接成xml  
        //多包裹仅物流公司请求
        public Dictionary<string, string> splitData(string tradeList)
        {
            Dictionary<string, string> dic_res = new Dictionary<string, string>();

            // Expects pairs separated by ';', each written as "key,value". For example "A1,2;B7,1"
            // gives {A1:2, B7:1}. A segment without a comma, including the empty one after a
            // trailing ';', throws IndexOutOfRangeException, and a repeated key throws
            // ArgumentException.
            string[] temp1 = tradeList.Split(';');
            for (int x = 0; x < temp1.Length; x++)
            {
                string node = temp1[x];
                string[] temp3 = node.Split(',');
                dic_res.Add(temp3[0], temp3[1]);

            }

            return dic_res;
        }

        /// <summary>
        /// 多包裹（包裹数量不为1）
        /// </summary>
        /// <param name="carriers_name"></param>
        /// <param name="transport_no"></param>
        /// <param name="order_sn"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetCarriers(DataTable drData, string packNumber, string packCanNumber, string carriers_name, string transport_no, string order_sn)
        {
             string order_sn_L = string.Empty;
            string childero_sn = string.Empty;
            string child_msg = string.Empty;
            // Counts the package rows appended for this order and is compared with packNumber to
            // stop the row scan.
            int j = 0;
            StringBuilder sb = new StringBuilder();
            // Uses the same courier-name rewrites as the single-package builder, so both paths
            // match the carriers list in the same way.
            if (carriers_name == "EMS经济快递")
                carriers_name = "EMS";
            if (carriers_name == "邮政国内小包")
                carriers_name = "邮政小包";
            // Base pop/ship parameters. When no carrier matches, they are returned without
            // order_list.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["sid"] = app_id;
            dic["o"] = "xml";//格式 json or xml,系统默认返回json格式
            dic["source"] = secret;
            dic["method"] = "pop/ship";
            dic["call_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


            Dictionary<string, string> dic_CarriersStr = new Dictionary<string, string>();
            dic_CarriersStr.Add("sid", app_id);
            dic_CarriersStr.Add("source", secret);
            dic_CarriersStr.Add("o", "xml");//格式 json or xml,系统默认返回json格式
            dic_CarriersStr.Add("method", "carriers/get_carriers_list");
            dic_CarriersStr.Add("call_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            string resss_Carriers = string.Empty;
            string url_Carriers = string.Empty;
            string requestApiPath_Carriers = "carriers/get_carriers_list";
               string filename_Carriers = filename + "\\获取物流公司";

            // Fetches the carriers list again on every call; only a response without "error_code"
            // is parsed.
            resss_Carriers = JsonRestClient.RetryApi(dic_CarriersStr, "", requestApiPath_Carriers, 5, secret, filename_Carriers, "", null, out url_Carriers);

            if (!resss_Carriers.Contains("error_code"))
            {
                XmlNodeList xmlList = GetNodeList(resss_Carriers, "item");
                foreach (XmlNode item in xmlList)
                {
                    string carriers_shortname = item.SelectSingleNode("carriers_shortname").InnerText;
                    string carriers_name_L = item.SelectSingleNode("carriers_name").InnerText;
                    string carriers_code = item.SelectSingleNode("carriers_code").InnerText.ToString();
                    if (carriers_shortname.Contains(carriers_name))
                    {
                        // sb and j are reset on every matching carrier, so the last match in the
                        // list wins.
                        sb.Length = 0;
                        j = 0;
                        sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\" ?><root><item><order_sn>");
                        sb.Append(order_sn);
                        sb.Append("</order_sn><carriers_code>");
                        sb.Append(carriers_code);
                        sb.Append("</carriers_code><carrier>");
                        sb.Append(carriers_name);
                        sb.Append("</carrier><package_type>");
                        // An empty package count defaults to "1". package_type is "1" only when
                        // the count is "1" and "2" otherwise, so "3" gives 2.
                        if (string.IsNullOrEmpty(packNumber))
                        {
                            packNumber = "1";
                        }
                        // The <carrier> element here holds the rewritten caller name, while
                        // dic["carrier"] below holds the matched shortname.
                        sb.Append(packNumber == "1" ? "1" : "2");
                        sb.Append("</package_type>");
                        sb.Append("<packages>");
                        //子订单
                        for (int z = 0; z < drData.Rows.Count; z++)
                        {

                            order_sn_L = drData.Rows[z]["原始编号"].ToString();
                            child_msg = drData.Rows[z]["子订单列表"].ToString();

                            // Only rows whose 原始编号 equals order_sn become packages, each with its
                            // own goods list taken from 子订单列表.
                            if (order_sn == order_sn_L)
                            {
                                j++;
                                sb.Append( "<item>");
                                // Each matching row becomes one package. Its goods are nested
                                // items, followed by the row's own 快递单号.
                                Dictionary<string, string> dicPackage = splitData(child_msg);
                                foreach (KeyValuePair<string, string> kvp in dicPackage)
                                {
                                    sb.Append("<item><good_sn>");
                                    sb.Append(kvp.Key);
                                    sb.Append("</good_sn><amount>");
                                    sb.Append(kvp.Value);
                                    sb.Append("</amount></item>");
                                }
                                sb.Append("<transport_no>" + drData.Rows[z]["快递单号"] + "</transport_no></item>");
                            }
                            // Stops once the package count, as text, equals packNumber. With
                            // packNumber "2" and three matching rows, only the first two packages
                            // are emitted; if the two never match, every row is scanned.
                            if (j.ToString() == packNumber)
                            {
                                break;
                            }
                        }
                        sb.Append("</packages></item></root>");
                        dic["order_list"] = sb.ToString();
                        // Unlike the XML body, carrier here is the matched shortname.
                        dic["carrier"] = carriers_shortname;
                        dic["carriers_code"] = item.SelectSingleNode("carriers_code").InnerText.ToString();
                        dic["order_sn"] = order_sn;
                        dic["transport_no"] = transport_no;
                    }
                }
            }
            // Clears the builder once its text has been copied into dic; the returned dictionary
            // is unaffected.
            sb.Remove(0, sb.Length);
            return dic;

        }
        #endregion

        #endregion
    }
}
