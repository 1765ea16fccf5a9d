/*
 * Decides from the text of an API reply whether a call should be retried, and turns an XML error
 * reply into a one-line message. ErrTran lowercases the reply and tests it against the static
 * string lists in a fixed order, returning at the first hit. true means retry and false means give
 * up, while errInfo and isInvalidKey explain the choice. A match in the wait table also makes the
 * calling thread sleep before true is returned. TryParseException works on its own and only reads
 * the error_response node of an XML reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElraTec
{
    /// <summary>
    /// Top webException 解析
    /// </summary>
    class Error
    {
        #region VariableDefine
        /// <summary>
        /// Checked last in ErrTran, only if nothing earlier matched; the entries are compared with
        /// the lowercased reply without being lowercased themselves, so they must be written in
        /// lowercase.
        /// </summary>
        static String[] RetryStrs = new string[] {
                                        "isp.remote-connection-error"
                                        ,"service-unavailable"
                                        ,"remote service timeout"
                                        ,"isp.remote-service-error"
                                        ,"isp.remote-service-timeout"
                                        ,"isp.top-remote-connection-timeout"
                                        ,"isp.top-remote-connection-error"
                                        , "isp.unknown-error"
                                    };
        /// <summary>
        /// Maps reply fragments to a wait in milliseconds: on the first match ErrTran sleeps that
        /// long and returns true, for example 18000 ms (18 seconds) for
        /// isv.trade-service-rejection. This table is read before NoRetryStrs, so a reply that
        /// matches both is retried.
        /// </summary>
        static Dictionary<String, Int32> RetryDic_Wait = new Dictionary<string, Int32>
        {{"isv.trade-service-rejection", 18000},
        {"accesscontrol.limited-by-api-access-count", 2000}, 
        {"isp.remote-service-timeout",30000},
        {"remote service timeout",30000},
        {"API调用服务超时",30000},
        {"remote connection error",30000},
        {"this ban will last for",1000}
        };
        /// <summary>
        /// Reply fragments that end retrying with false. Matching is by substring, so the entry
        /// null makes any reply containing that word non-retryable, unless an earlier check has
        /// already decided.
        /// </summary>
        static String[] NoRetryStrs = new string[] 
                                    {"accesscontrol.limited-by-app-access-count"
                                        ,"app call limited"
                                        ,"service currently unavailable"
                                        ,"insufficient isv permissions"
                                        ,"insufficient user permissions"
                                        ,"insufficient partner permissions"
                                        ,"remote service error"
                                        , "isv.item-not-exist:invalid-numIid-or-iid"
                                        ,"null"
                                        , "isv.item-not-exist:invalid-numIid-or-iid-tmall"
                                        , "isv.item-quantity-item-update-service-error"
                                        , "isv.invalid-parameter:sku-properties-tmall"
                                        ,"session-not-exist"
                                        ,"sessionkey-not-generated-by-server"
                                        ,"isv.item-quantity-item-update-service-error-tmall"
                                        ,"isv.invalid-parameter:sku-properties" 
                                        ,"isv.item-is-delete:invalid-numIid-or-iid" 
                                        ,"isv.item-is-delete:invalid-numIid-or-iid-tmall"
                                        ,"该商品已被删除"
                                        ,"获取单个商品失败"
                                        ,"没有找到宝贝"
                                        ,"您不能操作不属于您的商品"
                                        ,"该商品不属于当前用户"
                                        ,"商品不存在或已删除"
                                        ,"产品不存在"
                                        ,"商品id对应的商品已经被删除"
                                        ,"参数格式不对"
                                        ,"属性出错"
                                    };
        /// <summary>
        /// Product-missing messages; every entry is also in NoRetryStrs, so ErrTran returns false
        /// for them unless an earlier check matches first.
        /// </summary>
        public static String[] DeleteProduct = new string[]{
                                                            "获取单个商品失败"
                                                            ,"该商品已被删除"
                                                            ,"没有找到宝贝"
                                                            ,"您不能操作不属于您的商品"
                                                            ,"该商品不属于当前用户"
                                                            ,"商品不存在或已删除"
                                                            ,"产品不存在"
                                                            ,"商品id对应的商品已经被删除"
                                                            };

        /// <summary>
        /// Checked before the wait table and the other lists. A match returns false and sets
        /// isInvalidKey, so session-not-exist is reported as a key problem even though it is also
        /// in NoRetryStrs.
        /// </summary>
        public static String[] InvalidKey = new String[]{
                                                        "missing session",
                                                        "invalid session",
                                                        "unmix-sessionkey-failure",
                                                        "missing app key",
                                                        "invalid app key",
                                                        "insufficient session permissions",
                                                        "session-expired",
                                                        "session-not-exist"};
        static Dictionary<String, Dictionary<String, String>> ErrDic = new Dictionary<String, Dictionary<String, String>>();

        #endregion
        /// <summary>
        /// 解析是否重试
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="methodName"></param>
        /// <param name="errInfo"></param>
        /// <param name="isInvalidKey"></param>
        /// <returns></returns>
        public static bool ErrTran(String xml,String methodName,out String errInfo, out String isInvalidKey)
        {
            errInfo = "";isInvalidKey = string.Empty;
            // A null or empty reply counts as retryable.
            if (string.IsNullOrEmpty(xml)) return true;
            if (xml.Contains("不合法的网厅订单属性")) return false;
            // A reply under 50 characters that holds a <!--top comment is treated as transient and
            // retried.
            if (xml.Length < 50 && xml.ToLower().Contains("<!--top"))
            {
                return true;
            }
            if (xml.ToString().Contains("请求聚石塔服务器操作超时")) return true;
            String tempStr;
            foreach (String invalid in InvalidKey)
            {
                tempStr = invalid;
                if(xml.ToLower().Contains(tempStr.ToLower()))
                {
                    errInfo = "不可以重试" + tempStr;
                    isInvalidKey = "授权码填写错误";
                    return false;
                }
            }
            // The warehouse permission message is only checked for method names containing
            // taobao.wlb., and methodName must not be null, since Contains on a null string
            // throws.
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
            // Thread.Sleep blocks the caller for the mapped time before it may retry, so a reply
            // that matches a 30000 entry delays the caller by 30 seconds.
            foreach (KeyValuePair<String, Int32> kv in RetryDic_Wait)
            {
                if (xml.ToLower().Contains(kv.Key.ToLower()))
                {
                    errInfo = "可以重试";
                    System.Threading.Thread.Sleep(kv.Value);
                    return true;
                }
            }
            foreach (String str in NoRetryStrs)
            {
                tempStr = str;
                if (xml.ToLower().Contains(tempStr.ToLower()))
                {
                    errInfo = "不可以重试" + tempStr;
                    return false;
                }
            }
            foreach (String str in RetryStrs)
            {
                tempStr = str;
                if (xml.ToLower().Contains(tempStr))
                {
                    errInfo = "可以重试";
                    return true;
                }
            }
            // A reply that matches none of the lists is not retried.
            return false;
        }
        public static void MakeDic()
        {
            Dictionary<String, String> ua;
        }
        /// <summary>
        /// Returns true only when the reply is XML without a root error_response. An empty reply,
        /// any error_response, or text that LoadXml rejects, such as JSON, gives false. A null
        /// response throws at Equals, which is outside the try.
        /// </summary>
        public static bool TryParseException(string response, out string ErrorInfo)
        {
            ErrorInfo = null;
            if (response.Equals("")) return false;
            try
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                System.Xml.XmlElement xe;
                xmldoc.LoadXml(response);

                xe = xmldoc.SelectSingleNode("/error_response") as System.Xml.XmlElement;
                if (xe == null)
                    return true;

                System.Xml.XmlNode code_node = xe.SelectSingleNode("code");
                System.Xml.XmlNode msg_node = xe.SelectSingleNode("msg");

                System.Xml.XmlNode sub_code_node = xe.SelectSingleNode("sub_code");
                System.Xml.XmlNode sub_msg_node = xe.SelectSingleNode("sub_msg");

                //不存在了
                if (sub_code_node == null && sub_msg_node == null)
                {
                    ErrorInfo = String.Format("{0}:{1}", code_node.InnerText, msg_node.InnerText);
                    return false;
                }

                string code = code_node != null ? code_node.InnerText : null;
                string msg = msg_node != null ? msg_node.InnerText : null;
                string sub_code = sub_code_node != null ? sub_code_node.InnerText : null;
                string sub_msg = sub_msg_node != null ? sub_msg_node.InnerText : null;
                // A missing node leaves an empty slot, for example code :msg : :sub_msg when only
                // sub_code is absent.
                ErrorInfo = String.Format("{0} :{1} :{2} :{3}", code, msg, sub_code, sub_msg);
                return false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return false;
            }
        }
    }
}
