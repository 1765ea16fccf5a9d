/*
 * Sends Taobao Open Platform requests through the Top SDK and adds signing, retries and logging
 * around them. Callers go through RetryApi, which calls Invoke repeatedly. Invoke strips url_jump
 * from the parameter dictionary, re-signs it in place and hands it to invokeAPI. invokeAPI picks a
 * waybill request by MethodName and returns the raw response body. Exceptions raised during the
 * request are logged and turned into an empty string or a marker string, which RetryApi then
 * inspects. HttpRequestGet is a separate UTF-8 GET helper, and GetParams renders a parameter
 * dictionary as a query string for the logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Top.Api;
using Top.Api.Request;
using Top.Api.Response;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using DortaRo.Common;
using DortaRo;
using Zendazo.TaoBao.FenXiao;
using Top.Api.DataType;

namespace EldaDor_TaoBao
{
    public class TaobaoJsonRestClient
    {
        /// <summary>
        /// Json格式调用
        /// </summary>
        /// <param name="params"></param>
        /// <returns></returns>
         public static string invokeAPI(IDictionary<string, string> @params, string url_jump, string method, string MethodName, string filename, out string RequestUrl)
         {
             var reqStr = "";
             var retStr = "";
             // RequestUrl is empty after a successful call and null after any caught exception, so
             // callers can tell the two cases apart by null.
             RequestUrl = "";
             try
             {
                 
                 // The gateway URL comes from appSettings TaobaoRouterUrl (default the Taobao
                 // router); the url_jump argument is not used in this method.
                 string baseServerUrl = System.Configuration.ConfigurationManager.AppSettings["TaobaoRouterUrl"] ?? "http://gw.api.taobao.com/router/rest";
                  // The parameter dictionary must contain app_key, app_secret, cp_code, session and
                  // trade_order_info (taobao.wlb.waybill.update) or trade_order_info_cols and
                  // shipping_address (every other MethodName: taobao.wlb.waybill.get). A missing key
                  // throws, and that path ends in the empty-string return below.
                  ITopClient client = new DefaultTopClient(baseServerUrl, @params["app_key"], @params["app_secret"], "json");
                 if (MethodName == "taobao.wlb.waybill.update")
                 {
                     WlbWaybillUpdateRequest update = new WlbWaybillUpdateRequest();
                     update.CpCode = @params["cp_code"];
                     update.TradeOrderInfo = @params["trade_order_info"];
                     // Body is the raw response text from the gateway, returned without parsing;
                     // error replies also come back here, and RetryApi judges them afterwards
                     // through Error.ErrTran.
                     return client.Execute<WlbWaybillUpdateResponse>(update, @params["session"]).Body;
                 }

                 WlbWaybillGetRequest req = new WlbWaybillGetRequest();
                
                
                req.TradeOrderInfoCols = @params["trade_order_info_cols"];
                req.CpCode = @params["cp_code"];
                req.ShippingAddress = @params["shipping_address"];
                WlbWaybillGetResponse response = client.Execute<WlbWaybillGetResponse>(req, @params["session"]);
               
                return response.Body;
            }
            catch (Exception ex)
            {
                // The timeout marker is produced only when the exception text contains the timeout
                // message and the parameters still hold rdsid; RetryApi drops rdsid after a short
                // <!--top reply, so later attempts take the generic path below.
                if (ex.Message.Contains("操作超时") && @params.ContainsKey("rdsid") && @params.ContainsKey("rdsid"))
                {
                    RequestUrl = null;
                    try
                    {
                        Log.WriteLogs(method, reqStr + " 解码后：" + retStr, MethodName, String.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", ex.Message, ex.Source, ex.StackTrace), filename, false);
                        // The one-second pause also delays the caller's next attempt, because
                        // RetryApi loops straight back into Invoke.
                        System.Threading.Thread.Sleep(1000);
                        string dt1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // The returned text puts the timestamp between the $@$ and @$@ separators;
                        // RetryApi looks for @$@ together with rdsid to send this reply to its rds
                        // log file.
                        return "订单页码计算错误$@$" + dt1 + " 请求聚石塔服务器操作超时,请联系E店宝技术人员！@$@";
                    }
                    catch (Exception ee)
                    {

                    }
                }
                Log.WriteLogs(method, "", MethodName, String.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", ex.Message, ex.Source, ex.StackTrace), filename, false);
                System.Threading.Thread.Sleep(1000);
                RequestUrl = null;
                // An empty string marks failure; RetryApi skips its post-loop logging when the
                // last reply is empty.
                return "";
            }
        }
        /// <summary>
       /// 获取链接
       /// </summary>
       /// <param name="req_params"></param>
       /// <param name="MethodName"></param>
       /// <param name="secrets"></param>
       /// <param name="filename"></param>
       /// <returns></returns>
        public static string Invoke(Dictionary<string, string> req_params, string method, string MethodName, string secrets, string filename, out string RequsetUrl)
        {
            // Invoke changes the caller's dictionary: url_jump is taken out and sign is replaced,
            // so the same dictionary can be passed in again on the next retry.
            string url_jump = "";
            if (req_params.ContainsKey("url_jump"))
            {
                url_jump = req_params["url_jump"];
                req_params.Remove("url_jump");
            }
            // Removing the earlier sign first stops the Add below from throwing on a duplicate key
            // when RetryApi resubmits the same dictionary.
            req_params.Remove("sign");
            // EncryptUtil.Signature receives the parameters without sign and url_jump, together
            // with the app secret.
            string signature = EncryptUtil.Signature(req_params, secrets, "sign");
            req_params.Add("sign", signature);
            return invokeAPI(req_params, url_jump, method, MethodName, filename, out RequsetUrl);
        }
        /// <param name="url"></param>
        /// <param name="referer"></param>
        /// <param name="customeHeaders"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static string HttpRequestGet(string url, string referer, Dictionary<string, string> customeHeaders, System.Web.HttpCookie myCookie, int timeout = 20000)
        {
            // HttpWebRequest defaults to GET; timeout is in milliseconds, so the default 20000
            // means 20 seconds.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.KeepAlive = true;
            request.Timeout = timeout;
            if (customeHeaders != null)
            {
                foreach (string key in customeHeaders.Keys)
                    request.Headers.Add(key, customeHeaders[key]);
            }
            if (!string.IsNullOrEmpty(referer))
                request.Referer = referer;
            // Nothing is caught here: GetResponse throws WebException on timeouts and on error
            // status codes, and that exception reaches the caller.
            using (HttpWebResponse resp = (HttpWebResponse)request.GetResponse())
            {
                using (Stream stream = resp.GetResponseStream())
                {
                    // The body is always decoded as UTF-8, whatever charset the response declares.
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// 调用淘宝Api获取数据并做判断是否出现异常
        /// </summary>
        /// <param name="params">包括app_key  session 参数的字典</param>
        /// <param name="method"></param>
        /// <param name="MethodName"></param>
        /// <param name="retrymax"></param>
        /// <param name="secrets"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets, string filename, string filename2, string KeyName, out string RequsetUrl, out string isInvalidKey)
        {
            int i = 0;
            string str = null;
            RequsetUrl= null;
            bool gogogo = true;
            string err = "";
            isInvalidKey = string.Empty;
            // Attempts continue while the count is below retrymax and Error.ErrTran keeps gogogo
            // true; ErrTran also fills isInvalidKey, which callers check after the call.
            while (i < retrymax && gogogo)
            {
                str = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl);
                gogogo = Error.ErrTran(str, MethodName, out err, out isInvalidKey);
                // A reply under 50 characters containing <!--top forces another attempt whatever
                // ErrTran decided, and str is cleared so this reply is never returned.
                if (str.Length < 50 && str.ToString().Contains("<!--top"))//页面返回超时 重复调用
                {
                    gogogo = true;
                    // Setting retrymax to 2 limits further attempts: if this happens at i=0, i
                    // becomes 1 and one more attempt runs; if it happens at i=2 or later, the loop
                    // ends at once.
                    retrymax = 2;
                    str = string.Empty;
                    // nick and rdsid are removed from the caller's dictionary, so the remaining
                    // attempts, and any later use of that same dictionary, go without them.
                    if (@params.ContainsKey("nick")) @params.Remove("nick");
                    if (@params.ContainsKey("rdsid")) @params.Remove("rdsid");
                }
                i++;
            }
            // Post-loop logging runs only when the last reply is non-empty and ErrTran still asked
            // for another attempt, that is, when the attempts ran out rather than ErrTran ending
            // the loop.
            if (!(string.IsNullOrEmpty(str) || !gogogo))
            {
                #region 工具方法返回%#～聚石～#%等信息
                string a;
                // When a second log file is given, an error_response reply logs either the whole
                // parameter set as a query string or just the value under KeyName; a KeyName with
                // no entry logs null.
                if (!string.IsNullOrEmpty(filename2) && str.Contains("error_response"))
                {
                    a = null;
                    if (string.IsNullOrEmpty(KeyName))//获取Request url
                    {
                        a = GetParams(@params);
                    }
                    else
                    {
                        @params.TryGetValue(KeyName, out a);
                    }
                    Log.WriteLogs(method, "", MethodName, a, filename2, true);
                }
                else if (!string.IsNullOrEmpty(filename2) && str.Contains("@$@") && @params.ContainsKey("rdsid"))
                {
                    a = null;
                    if (string.IsNullOrEmpty(KeyName))//获取Request url
                    {
                        a = GetParams(@params);
                    }
                    else
                    {
                        @params.TryGetValue(KeyName, out a);
                    }
                    // The RDS timeout marker from invokeAPI is logged to a separate file whose
                    // name is filename2 with rds appended.
                    Log.WriteLogs(method, "", MethodName, a, filename2 + "rds", true);
                }
                #endregion
            }
            // The last reply is returned as it is; it is empty when the final attempt hit the
            // <!--top case or invokeAPI failed.
            return str;
        }

        public static string GetParams(IDictionary<string, string> @params)
        {
            IEnumerator<string> iterator = @params.Keys.GetEnumerator();
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (iterator.MoveNext())
            {
                string key = iterator.Current;
                // Only values are URL-encoded (UTF-8, spaces become +); keys are written
                // unchanged, in the dictionary's enumeration order.
                string value = System.Web.HttpUtility.UrlEncode(@params[key], Encoding.UTF8);
                sb.Append(key).Append("=").Append(value);
                // The & separator is left out after the last key, so {a:"1 2", b:"x"} gives
                // a=1+2&b=x, and an empty dictionary gives an empty string.
                if (i != @params.Keys.Count - 1) sb.Append("&");
                i++;
            }
            return sb.ToString();
        }
    }
}
