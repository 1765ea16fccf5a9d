/*
 * Classifies raw API response text as retryable or not, and pulls the code and message fields out
 * of an XML error response. ErrTran runs a fixed sequence of substring tests, so the first list
 * that matches decides the result. It returns true for "may retry" and false for "stop", and
 * errInfo carries the reason, prefixed with 不可以重试 for stops. Some retryable matches block the
 * calling thread for a set wait before returning. TryParseException instead loads the text as XML
 * and formats the error fields into ErrorInfo when the root is error_response.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace EldaDor_TaoBao
{
    class Error
    {
        /// <summary>
        /// Substrings that make ErrTran return true with no wait. They are tested last, after every
        /// stop list, and are lowercase because the response is lowercased before matching.
        /// </summary>
        private static string[] RetryStrs = { "isp.remote-connection-error", "service-unavailable", "remote service error", "remote service timeout", "isp.remote-service-error", "isp.remote-service-timeout", "isp.top-remote-connection-timeout", "isp.top-remote-connection-error", "isp.unknown-error" };
        /// <summary>
        /// Maps a substring to a wait in milliseconds; a match sleeps that long, then returns true.
        /// This runs before NoRetryStrs and RetryStrs, so a response with
        /// isp.remote-service-timeout, which RetryStrs also lists, waits 30000 ms instead of
        /// retrying at once. For example, accesscontrol.limited-by-api-access-count waits 2000 ms,
        /// while the similar accesscontrol.limited-by-app-access-count in NoRetryStrs stops.
        /// </summary>
        private static Dictionary<string, int> RetryDic_Wait = new Dictionary<string, int>() { { "isv.trade-service-rejection", 1000 * 18 }, { "accesscontrol.limited-by-api-access-count", 2000 }, { "isp.remote-service-timeout", 30000 }, { "remote service timeout", 30000 }, { "API调用服务超时", 30000 }, { "remote connection error", 30000 } };
        /// <summary>
        /// Substrings that make ErrTran return false, with errInfo set to 不可以重试 followed by the
        /// matched entry.
        /// </summary>
        private static string[] NoRetryStrs = {
                                                  "accesscontrol.limited-by-app-access-count",  // 接口请求出错:限制访问
                                                  "app call limited", //  调用达到限额
                                                  "service currently unavailable",  //  平台关闭此接口
                                                  "insufficient isv permissions", // isv无权限 
                                                  "insufficient user permissions", // sessionkey为空，或者无效
                                                  "insufficient partner permissions", 
											      "该商品已被删除",
                                                  "获取单个商品失败",
                                                  "没有找到宝贝",
                                                  "您不能操作不属于您的商品",
                                                  "该商品不属于当前用户"
                                              };

        public static string[] DeleteProduct = {
                                                    "获取单个商品失败",
                                                    "该商品已被删除" ,
                                                    "没有找到宝贝",
                                                    "您不能操作不属于您的商品",
                                                    "该商品不属于当前用户",
                                                    "商品不存在或已删除",
                                                    "产品不存在"
                                               };
        /// <summary>
        /// ErrTran checks these case-insensitively before any retry list. A match stops with
        /// isInvalidKey set, whatever else the response contains.
        /// </summary>
        public static string[] InvalidKey = {
                                                "missing session","invalid session", "unmix-sessionkey-failure", "missing app key", "invalid app key", "insufficient session permissions", "session-expired", "session-not-exist"
                                            };

        static Dictionary<string, Dictionary<string, string>> ErrDic = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The checks run in this order. Empty input and short &lt;!--top bodies count as
        /// retryable. Then come the stops for invalid credentials, warehouse permission and
        /// shop-not-exist. Then come wait-and-retry, plain stops and plain retries. Anything
        /// unmatched returns false with errInfo left empty.
        /// </summary>
        public static bool ErrTran(string xml, string methodName, out string errInfo, out string isInvalidKey)
        {
            errInfo = "";
            isInvalidKey = string.Empty;

            // Null or empty text counts as retryable, with errInfo and isInvalidKey both empty.
            if (string.IsNullOrEmpty(xml)) return true;
            if (xml.Contains("不合法的网厅订单属性"))
            {
                return false;
            } 

            // The length limit confines this to a bare comment-like body; a longer response
            // containing the same text goes on to the later checks.
            if (xml.Length < 50 && xml.ToLower().Contains("<!--top"))
            {
                return true;
            }


            // This server-side timeout text is treated as retryable, with no wait and no errInfo.
            if (xml.ToString().Contains("请求聚石塔服务器操作超时")) return true; //处理聚石塔超时BUG

            string r;
            foreach (string k in InvalidKey)
            {
                r = k;
                // Both sides are lowercased, so an entry matches regardless of the response's
                // letter case.
                if (xml.ToLower().Contains(r.ToLower()))
                {
                    errInfo = "不可以重试" + r;
                    isInvalidKey = "授权码填写错误";
                    return false;
                }

            }

            // This permission text stops only methods whose name contains taobao.wlb.; for other
            // methods it falls through to the later lists.
            if (methodName.Contains("taobao.wlb."))
            {
                if (xml.ToLower().Contains("对不起,不是仓储用户,没有权限"))
                {
                    errInfo = "不可以重试:对不起,不是仓储用户,没有权限";
                    return false;
                }
            }


            if (xml.ToLower().Contains("isv.shop-not-exist:invalid-shop"))
            {
                errInfo = "isv.shop-not-exist:invalid-shop";
                return false;
            }

            foreach (KeyValuePair<string, int> i in RetryDic_Wait)
            {
                if (xml.ToLower().Contains(i.Key))
                {
                    errInfo = "可以重试";
                    // Sleep blocks the calling thread for the whole wait, up to 30 s, before the
                    // caller can retry.
                    System.Threading.Thread.Sleep(i.Value);
                    return true;
                }
            }
            foreach (var i in NoRetryStrs)
            {
                r = i;
                // Only the response is lowercased here; the entries are already lowercase or
                // Chinese, which ToLower leaves unchanged.
                if (xml.ToLower().Contains(r))
                {
                    errInfo = "不可以重试" + r;
                    return false;
                }

            }

            foreach (var i in RetryStrs)
            {
                r = i;
                if (xml.ToLower().Contains(r))
                {
                    errInfo = "可以重试";
                    return true;
                }
            }

            // Nothing matched: the call counts as not retryable, but unlike the explicit stops
            // errInfo stays empty.
            return false;
        }

        public static void MakeDic()
        {
            Dictionary<string, string> ua;
        }

        /// <summary>
        /// Determines whether [is response error] [the specified response].
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="ErrorInfo">The error info.</param>
        /// <returns>
        /// 	<c>true</c> if [is response error] [the specified response]; otherwise, <c>false</c>.
        /// </returns>
        public static bool TryParseException(string response, out string ErrorInfo)
        {
            // Returns true only when the text parses as XML and has no error_response root. Empty
            // input, an error response and text that fails to parse all return false.
            ErrorInfo = null;
            if (response.Equals(""))
                return false;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With XmlResolver null, LoadXml does not fetch external DTDs or entities
                // referenced by the response.
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(response);
                XmlNode root = xmlDoc.SelectSingleNode("/error_response");
                if (root != null)
                {
                    XmlNode xnNode = root.SelectSingleNode("code");
                    XmlNode xn2Node = root.SelectSingleNode("msg");
                    XmlNode xn3Node = root.SelectSingleNode("sub_code");
                    XmlNode xn4Node = root.SelectSingleNode("sub_msg");
                    // With neither sub node, ErrorInfo is "code:msg"; code 7 and msg Busy give
                    // "7:Busy". Otherwise all four are joined as "code :msg :subCode :subMsg", and
                    // String.Format writes a missing node as empty, so an absent sub_msg gives "7
                    // :Busy :x :".
                    if (xn3Node == null && xn4Node == null)
                    {
                        ErrorInfo = String.Format("{0}:{1}", xnNode.InnerText, xn2Node.InnerText);
                        return false;
                    }
                    else
                    {
                        String code = xnNode != null ? xnNode.InnerText : null;
                        String msg = xn2Node != null ? xn2Node.InnerText : null;
                        String subCode = xn3Node != null ? xn3Node.InnerText : null;
                        String subMsg = xn4Node != null ? xn4Node.InnerText : null;
                        ErrorInfo = String.Format("{0} :{1} :{2} :{3}", code, msg, subCode, subMsg);
                    }

                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // On a parse failure the message goes to the console and false is returned with
                // ErrorInfo still null.
                Console.WriteLine(ex.Message);
                return false;
            }

        }


    }
}
