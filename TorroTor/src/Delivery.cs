/*
 * Ships one platform order per data row. DeliveryTrade reloads credentials through DeliveryInit,
 * lets CanDelivery fetch the order detail and gather the shippable entry ids into productCode, and
 * turns the carrier name into a platform company id with BycodeDelivery. It then posts an offline
 * send or, for the virtual-shipment carrier name, a dummy send. The credential fields, memberID,
 * productCode and req_dic are instance state shared by these methods, so CanDelivery must run
 * before the send parameters are built. Every outcome comes back as a DeliveryResult holding a
 * result code and an error message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using DortaRo.Common;
using System.Xml;
using DortaRo;

namespace TorroTor
{
    /// <summary>
    /// 发货类,继续父类发货基类,实现父类中的抽象方法
    /// </summary>
    public class Delivery : EdbDataCheck, IDelivery
    {
        /// <summary>
        /// 当前选择接口的AppKey
        /// </summary>
        private string appKey;

        /// <summary>
        /// 当前选择接口的AppSecret
        /// </summary>
        private string secretKey;

        /// <summary>
        /// 当前选择接口的RefreshToken
        /// </summary>
        private string refreshToken;

        /// <summary>
        /// 当前选择接口的userId
        /// </summary>
        private string userId;

        /// <summary>
        /// 订单明细编号集合
        /// </summary>
        private StringBuilder productCode = new StringBuilder();

        /// <summary>
        /// 订单明细编号集合
        /// </summary>
        private StringBuilder sbu = new StringBuilder();


        //========20160328新增========
         private string sub_tids;
        private List<string> sub_tids_Lists = new List<string>();
        /// <summary>
        /// Comma-separated sub-order ids from the row's sub-order list column; CanDelivery splits
        /// them on ',' without trimming, so "11, 12" yields " 12", which matches no entry id.
        /// </summary>
        public string Sub_tids { get { return sub_tids; } set { sub_tids = value; } }
         private bool isZiOrder = false;
        /// <summary>
        /// Reset to false at the start of each DeliveryTrade and set only when the row asks for
        /// sub-order shipping with a non-virtual carrier; when true, CanDelivery ships just the
        /// listed ids instead of every entry.
        /// </summary>
        public bool IsZiOrder { get { return isZiOrder; } set { isZiOrder = value; } } 
        //========20160328新增========




        /// <summary>
        /// 物流单号
        /// </summary>
        private string expressNo = "";

        /// <summary>
        /// 平台订单号
        /// </summary>
        private string orderCode = "";
        private string paramJson = "";
        private string url = "";
        /// <summary>
        /// Filled by Token.GetAccessToken in DeliveryInit and sent as memberId to the carrier
        /// lookup and the send call.
        /// </summary>
        private string memberID = "";

        /// <summary>
        /// One request dictionary reused by the detail, carrier and send calls of a DeliveryTrade
        /// run; keys written earlier, such as orderId and serviceType, are still present in the
        /// later requests.
        /// </summary>
        Dictionary<string, string> req_dic = new Dictionary<string, string>();

        /// <summary>
        /// 发货接口处理类初始化
        /// </summary>
        /// <param name="drShop">授权登陆返回的数据页</param>
        /// <param name="runbatch">缓存编号</param>
        /// <param name="errmsg">返回初始化的错误信息</param>
        /// <returns></returns>
        public Dictionary<string, string> DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            Set(drShop, "订单发货", runbatch);

            Dictionary<string, string> dicInfo = Init.InitDeliveryList(drShop);
            // TryGetValue leaves a field null when its key is absent, and these values are then
            // passed to Check.CheckRight and Token.GetAccessToken as they are.
            dicInfo.TryGetValue("appKey", out appKey);
            dicInfo.TryGetValue("secretKey", out secretKey);
            dicInfo.TryGetValue("refreshToken", out refreshToken);
            dicInfo.TryGetValue("userId", out userId);
            // Removes the four credential keys so the caller gets back only the remaining settings
            // from InitDeliveryList.
            DicOper.RemoveDicKey(dicInfo, "appKey,secretKey,refreshToken,userId");
            //检查报错
            Check.CheckRight(appKey, secretKey, refreshToken, out errmsg);
            // Only the memberId out value is kept; the access token string returned here is not
            // stored in this class.
            Token.GetAccessToken(appKey, secretKey, refreshToken, out memberID);

            return dicInfo;
        }

        /// <summary>
        /// 订单信息检查,填充明细编号和订单装中信息
        /// </summary>
        /// <param name="req_dic">请求参数</param>
        /// <param name="tid">平台订单号</param>
        /// <param name="drShop">登陆授权店铺的基本信息</param>
        /// <param name="result">订单发货结果类</param>
        /// <returns>返回一个值,该值指示订单信息是否发货合法.</returns>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, DataRow drShop, out DeliveryResult result)
        {
            bool isOk = false;

            //组合请求信息
            string odApiName = "1/cn.alibaba.open/trade.order.orderDetail.get/" + appKey;

            string RequestUrl = null;
            // Cleared first because the builder is a field: ids collected for the previous order
            // would otherwise be sent with this one.
            productCode.Remove(0, productCode.Length);
            result = new DeliveryResult();

            DicOper.InsOrModDicKey(req_dic, "orderId", tid);
            // Fetches the order detail with orderId set to tid; an empty or null reply is handled
            // as a failed request below.
            string rqStr = RestClient.RetryApi(req_dic, odApiName, appKey, secretKey, refreshToken, retryMax, "", filename_detail, "", out RequestUrl);

            if (!string.IsNullOrEmpty(rqStr))//确认到请求成功.
            {
                string json = rqStr;
                // Success is detected by looking for the literal success element in the raw
                // response text before it is parsed as XML.
                if (json.Contains("<success>true</success>"))
                {
                    result.responeStr = json;
                    XmlDocument result1 = new XmlDocument();
                    // With no resolver, loading does not fetch external resources such as DTDs
                    // referenced by the response.
                    result1.XmlResolver = null;
                    result1.LoadXml(json);//将回传结果转换成XML
                    // Each toReturn node is an order; its status decides whether entries are
                    // collected, the order counts as already shipped, or it fails.
                    XmlNodeList xnlist = result1.SelectNodes(@"result/toReturn");
                    foreach (XmlNode xn in xnlist)
                    {
                        XmlElement xe = (XmlElement)xn;
                        if (DataHelper.GetNodeText(xe.InnerXml, "status") == "waitsellersend")
                        {//原列表结果是否在在正常状态
                            XmlNodeList OrderEntries = xe.SelectNodes(@"orderEntries");
                            foreach (XmlNode xitem in OrderEntries)
                            {//提取正常状态的子订单
                                // Sub-order mode compares every entry against every requested id.
                                // Example: Sub_tids "11,12", entry 11 in waitsellersend and entry
                                // 12 in waitbuyerreceive give productCode "11," and an errMsg
                                // naming 12 with its status.
                                if (IsZiOrder)
                                {
                                    sub_tids_Lists = new List<string>();
                                    sub_tids_Lists.AddRange(Sub_tids.Split(','));
                                    foreach (string item in sub_tids_Lists)
                                    {
                                        if (DataHelper.GetNodeText(xitem.InnerXml, "id") == item)
                                        {//订单parenID=编号,且该子订单状态为正常才发货
                                            // Only an entry that is itself still awaiting shipment
                                            // is added, even when the order as a whole is.
                                            if (DataHelper.GetNodeText(xitem.InnerXml, "entryStatus") == "waitsellersend")
                                            {
                                                productCode.Append(item + ",");//将子订单的id加入到发货明细
                                            }
                                            else
                                            {
                                                Log.WriteLogs("子订单发货", "", "子订单发货过滤", string.Format("订单编号“{0}”子订单“{1}”实际状态“{2}”！", tid, item, DataHelper.GetNodeText(xitem.InnerXml, "entryStatus")), filename + "\\子订单发货", false);
                                                result.errMsg = "订单编号“" + tid + "” 子订单 “" + item + "” 实际状态“" + DataHelper.GetNodeText(xitem.InnerXml, "entryStatus") + "”";
                                            }
                                        }
                                        else
                                        {
                                            // Written for each entry whose id differs from a
                                            // requested id, so one order can log several of these
                                            // lines and errMsg keeps only the last message.
                                            Log.WriteLogs("子订单发货", "", "子订单发货过滤", string.Format("订单编号“{0}”不包含子订单“{1}”！", tid, item), filename + "\\子订单发货", false);
                                            result.errMsg = "订单编号“" + tid + "” 不包含子订单 “" + item + "”";
                                        }

                                    }
                                }
                                else
                                    productCode.Append(DataHelper.GetNodeText(xitem.InnerXml, "id") + ",");//将子订单的id加入到发货明细

                            }
                            // Drops the trailing comma; if no id was appended the order fails instead.
                            if (productCode.Length > 0)
                            {
                                productCode.Remove(productCode.Length - 1, 1);
                                isOk = true;//表示可以发货
                            }
                            else
                            {
                                result.resultCode = DeliveryResultCode.失败;
                                // Keeps the more specific message from the sub-order checks and
                                // only falls back to the generic one.
                                if (string.IsNullOrEmpty(result.errMsg))
                                    result.errMsg = "订单编号“" + tid + "” 没有可发货的子订单";
                            }
                        }
                        else
                        {
                            //原列表结果是否是发货或已经签收
                            if (DataHelper.GetNodeText(xe.InnerXml, "status") == "waitbuyerreceive" || DataHelper.GetNodeText(xe.InnerXml, "status") == "success" || DataHelper.GetNodeText(xe.InnerXml, "status") == "signinsuccess")
                            {
                                // isOk stays false, so DeliveryTrade returns this result without
                                // sending anything.
                                result.resultCode = DeliveryResultCode.已发货;//已发货
                            }
                            else
                            {
                                result.resultCode = DeliveryResultCode.失败;//其它状态
                                result.errMsg = "发货失败,订单的实际状态:" + DataHelper.GetNodeText(xe.InnerXml, "status");
                            }
                        }
                    }
                }//"<success>true</success>"
                else
                {
                    result.resultCode = DeliveryResultCode.失败;
                    result.errMsg = "发货失败,获取订单明细失败:" + DataHelper.GetNodeText(json, "message");
                }


            }
            else
            {
                result.resultCode = DeliveryResultCode.失败;
                result.errMsg = "接口出错:获取明细请求数据返回为空！";
            }

            // True only when a waitsellersend order yielded entry ids; every other path leaves
            // result carrying the reason.
            return isOk;
        }

        /// <summary>
        /// 提交发货请求，更新发货状态，发货消息为开始发货
        /// </summary>
        /// <param name="drShop">登陆授权店铺的基本信息</param>
        /// <param name="drData">当前排队的上传的一行原始数据</param>
        /// <param name="runbatch">该组数据的缓存编号</param>
        /// <returns>返回一个类型的消息,指示了本轮循环是否发货</returns>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            string errmsg = "";
            // Cleared per row so parameters from the previous order are not sent again.
            req_dic.Clear();
            string apiName = "1/cn.alibaba.open/e56.logistics.offline.send/" + appKey;

            IsZiOrder = false;//重置为正常状态
            //组合交易订单请求串,提取调用参数
            string cz_ziorder = string.Empty;
            string wlgslx = "";
            DeliveryResult result = new DeliveryResult();

            expressNo = drData["快递单号"].ToString();
            wlgslx = drData["快递公司名称"].ToString();

            // req_dic was just cleared, so this test always passes and credentials and memberID
            // are reloaded for every row.
            if (req_dic.Count == 0)
            { DeliveryInit(drShop, runbatch, out result.errMsg); }

            // The column is optional; without it the order ships all entries.
            if (drData.Table.Columns.Contains("是否子订单发货"))
            {
                cz_ziorder = drData["是否子订单发货"].ToString();
            }
            // The virtual-shipment carrier name ignores any sub-order list, so the whole order is
            // shipped.
            if (cz_ziorder == "是" && wlgslx != "虚拟发货")
            {
                Sub_tids = drData["子订单列表"].ToString();
                IsZiOrder = true;
            }


            orderCode = drData["原始编号"].ToString();

            // On false, result is the one built by CanDelivery; responeStr copies its errMsg,
            // which is null when the order was already shipped.
            if (!CanDelivery(req_dic, orderCode, drShop, out result))
            {
                result.responeStr = result.errMsg;
                return result;
            }
            //发货公司转统一编码
            string Kdbycode = BycodeDelivery(req_dic, wlgslx);

            if (Kdbycode == "" && wlgslx != "虚拟发货")
            {
                // Nothing was sent: a failure, so the waybill is not taken as shipped.
                result.resultCode = DeliveryResultCode.失败;
                result.errMsg = string.Format("发货错误：选择的物流公司{0},在阿里巴巴平台没有返回对应的物流编号。", wlgslx);
                result.responeStr = result.errMsg;
                return result;
            }

            string RequestUrl = "";
            //发货刚才
            req_dic["memberId"] = memberID;
            req_dic["orderId"] = orderCode;
            // Comma-separated ids left in productCode by CanDelivery, e.g. "11" or "11,12".
            req_dic["orderEntryIds"] = productCode.ToString();
            req_dic["tradeSourceType"] = "cbu-trade";
            req_dic["gmtLogisticsCompanySend"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // Virtual shipment skips the carrier id and bill number, so it needs no carrier code.
            if (wlgslx == "虚拟发货")
            {
                apiName = "1/cn.alibaba.open/e56.logistics.dummy.send/" + appKey;
            }
            else
            {
                req_dic["logisticsCompanyId"] = Kdbycode;
                req_dic["logisticsBillNo"] = expressNo;
                req_dic["gmtSystemSend"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }

            // Sends the shipment; an empty reply is reported as a failure below without parsing.
            string json = RestClient.RetryApi(req_dic, apiName, appKey, secretKey, refreshToken, retryMax, "", filename_detail, "",out RequestUrl);
            if (!string.IsNullOrEmpty(json))
            {
                JSONConvert1 ch = new JSONConvert1();
                JSONObject1 dic = ch.DeserializeObject(json);
                object oslt = new object();
                dic.TryGetValue("success", out oslt);
                // Success counts only when the success value's text is exactly "true".
                if (oslt != null && oslt.ToString() == "true")
                {
                    result.resultCode = DeliveryResultCode.成功;
                }
                else
                {
                    result.resultCode = DeliveryResultCode.失败;
                    object resultCode = new object();
                    object resultMsg = new object();
                    dic.TryGetValue("resultCode", out resultCode);
                    dic.TryGetValue("resultMsg", out resultMsg);
                    // A missing key leaves its object null, which concatenates as empty text; with
                    // both absent the message is just the prefix followed by "[]".
                    result.errMsg = "接口调用错误:" + resultMsg + "[" + resultCode + "]";
                    result.responeStr = result.errMsg;
                }
            }
            else
            {
                result.resultCode = DeliveryResultCode.失败;
                result.errMsg = "接口调用错误:实际发货返回数据为空！";
                result.responeStr = result.errMsg;
                return result;
            }

            return result;
        }
        /// <summary>
        /// 1688短物流公司编码,转化为糖果短物流公司编码.
        /// </summary>
        /// <param name="Kdname"></param>
        /// <returns></returns>
        public string BycodeDelivery(Dictionary<string, string> req_wl, string Kdname)
        {
            // Lists the platform's logistics companies; the reply's dataList holds name and id
            // pairs.
            string apiName = "1/cn.alibaba.open/e56.logistics.companies.get/" + appKey;

            string RequestUrl = null;
            // These keys go into the shared req_dic field, so serviceType also stays in the
            // dictionary for the send request that follows.
            DicOper.InsOrModDicKey(req_dic, "memberId", memberID);
            DicOper.InsOrModDicKey(req_dic, "serviceType", "ZX");

            string rqStr = RestClient.RetryApi(req_dic, apiName, appKey, secretKey, refreshToken, retryMax, "", filename_detail, "", out RequestUrl);
            if (!string.IsNullOrEmpty(rqStr))
            {
                JSONConvert1 ch = new JSONConvert1();
                JSONObject1 dic = ch.DeserializeObject(rqStr);
                object oslt = new object();
                dic.TryGetValue("dataList", out oslt);
                JSONArray1 lst = oslt as JSONArray1;
                // A missing or non-array dataList yields an empty code, which DeliveryTrade treats
                // as a failure unless the shipment is virtual.
                if (lst == null)
                    return "";
                foreach (JSONObject1 item in lst)
                {
                    // Matches by substring in either direction and returns the first hit in list
                    // order; e.g. a name "ABC Express" matches a listed "ABC", and "ABC" matches a
                    // listed "ABC Express".
                    if (Kdname.Contains(item["logisticsCompanyName"].ToString()) || item["logisticsCompanyName"].ToString().Contains(Kdname))
                    {//物流完全相同，则直接返回
                          // For EMS names only an exact listing is taken: with Kdname "EMS", a
                          // listed "XYZ EMS" also contains it and is skipped.
                          if (Kdname.ToUpper() == "EMS" && Kdname != item["logisticsCompanyName"].ToString())//专门除去4PX申通EMS（有专门发货接口）
                                    continue;//非EMS使用EMS
                                if (Kdname.ToUpper() == "EMS经济快递" && Kdname != item["logisticsCompanyName"].ToString())
                                    continue;//EMS经济快递
                         
                        return item["logisticsCompanyId"].ToString();
                        
                    }
                }
            }
            else
            {
                return "";
            }
            return "";
        }
    }
}
