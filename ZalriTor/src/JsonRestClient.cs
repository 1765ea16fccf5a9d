/*
 * Sends signed API calls as HTTP POSTs, with every parameter in the query string, and returns the
 * response body as text. RetryApi is the entry point the delivery code uses: it calls Invoke again
 * while the answer is empty. Invoke replaces the token parameter and hands off to invokeAPI, which
 * builds the URL, reads the body and logs it. An empty string is the retry signal: invokeAPI turns
 * bodies containing 超时 into one, while transport failures come back as the exception message
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Threading;

namespace ZalriTor
{
    
    /// <summary>
    /// Stateless; every member is static, and the only shared value is the read-only ApiUrl.
    /// </summary>
    public class JsonRestClient 
    {
        /// <summary>
        /// API address: appSettings ZalriTor.ApiUrl of the host, else the platform's own.
        /// </summary>
        static readonly string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["ZalriTor.ApiUrl"] ?? "https://visopen.vipshop.com/api/scm/";

        /// <summary>
        /// Appends MethodName and .php to ApiUrl. For example, pop/ship gives ApiUrl +
        /// pop/ship.php?sid=...&amp;token=.... RequestUrl receives the same address with source
        /// masked, so it can be logged.
        /// </summary>
        public static string invokeAPI(IDictionary<String, String> @params, string method, string MethodName, string filename, out string RequestUrl)
        {
            string data = "";
            RequestUrl = "";
            try
            {
                string baseurl = ApiUrl + MethodName;
                var query = GetParams(@params);
                var url = baseurl + ".php?" + query;
                RequestUrl = baseurl + ".php?" + GetLogParams(@params);
                // GetParams joins keys and values without encoding, so values such as the
                // order_list XML go into the URL as written.
                var http = (HttpWebRequest)WebRequest.Create(url);
                http.Method = "post";
                http.ContentType = "application/x-www-form-urlencoded";
                // The body stays empty; its length is declared, which Mono does not do by itself
                // (a post without a length is refused with 411).
                http.ContentLength = 0;
                http.KeepAlive = true;
                // A 30 second timeout; when it expires, the WebException lands in the catch, whose
                // non-empty message ends RetryApi's loop.
                http.Timeout = 30 * 1000;
                
                var response = (HttpWebResponse)http.GetResponse();
                using (StreamReader sr = new StreamReader(response.GetResponseStream(),Encoding.UTF8))
                {
                    data = sr.ReadToEnd();
                }
                response.Close();
                // A body mentioning 超时 is logged to the _err file and replaced with an empty
                // string after a one-second pause, which makes RetryApi try again.
                if (data.Contains("超时"))
                {
                    DortaRo.Common.Log.WriteLogs(method, RequestUrl, MethodName, data, filename + "_err",false);
                    data = "";
                    Thread.Sleep(1000);
                }
                else
                {
                    DortaRo.Common.Log.WriteLogs(method, RequestUrl, MethodName, data, filename,false);
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs(method, "", MethodName, "Message:\r\n" + ex.Message + "\r\nSource:\r\n" + ex.Source + "\r\nStackTrace:\r\n" + ex.StackTrace, filename,false);
                // The exception message is returned as the reply text; because it is non-empty,
                // RetryApi stops retrying.
                return ex.Message;
            }
            return data;

        }
        /// <summarey>
        /// invoke api requset  
        /// token是必要参数签名算法固定 具体见 http://open.vip.com/api_doc/showApiIndex?id=15 公共参数说明描述
        /// </summarey>
        /// <param name="req_params">api请求参数</param>
        /// <param name="method">api方法名称</param>
        /// <param name="secrets">接口授权码</param>
        /// <param name="filename">正确文件目录</param>
        /// <param name="RequsetUrl">请求路径</param>
        /// <returns>返回请求接口结果</returns>
        public static string Invoke(Dictionary<string, string> req_params, string method, string MethodName, string secrets, string filename, out string RequsetUrl)
        {
            // Removing the old token first lets the same dictionary be signed again on every
            // retry; otherwise the Add below would throw on the duplicate key.
            if (req_params.ContainsKey("token"))
            {
                req_params.Remove("token");
            }
            // The token is computed before it is added, so it is not part of its own input.
            string token = EncryptUtil.GetToken(req_params, MethodName);
            req_params.Add("token", token);
            return invokeAPI(req_params, method, MethodName, filename, out RequsetUrl);
        }

        /// <summarey>
        /// invoice api by retry  token是必要参数签名算法固定 具体见 http://open.vip.com/api_doc/showApiIndex?id=15 公共参数说明描述
        /// </summarey>
        /// <param name="req_params">api请求参数</param>
        /// <param name="method">api方法名称</param>
        /// <param name="retrymax">重试请求次数 是retry的正确值值不是马上返回结果请求可以重试直到取为止</param>
        /// <param name="secrets">接口授权码</param>
        /// <param name="filename">正确文件目录</param>
        /// <param name="filename2">重试错误文件目录</param>
        /// <param name="KeyName">关键字参数</param>
        /// <param name="RequsetUrl">返回请求路径</param>
        /// <returns>返回请求接口结果</returns>
        public static string RetryApi(Dictionary<string, string> @params, string method,string MethodName, int retrymax, string secrets, string filename, string filename2,string KeyName, out string RequsetUrl)
        {
            // Each attempt waits 300 ms first. With retrymax 5 and every reply empty, the loop
            // makes five calls with 1.5 s of sleeping in total, plus one second for each 超时 reply.
            int retry = 0;
            String rspstr = null;
            RequsetUrl = null;
            while (retry < retrymax && string.IsNullOrEmpty(rspstr))
            {
                System.Threading.Thread.Sleep(300);
                rspstr = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl);
                retry++;
            }
            // When every attempt stays empty, one line identifying the call goes to filename2.
            // That line is the KeyName value, such as the order number, or the masked full
            // parameter string when KeyName is null or empty.
            if (string.IsNullOrEmpty(rspstr))
            {
                string key =null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    key = GetLogParams(@params);
                }
                else {
                    @params.TryGetValue(KeyName,out key);
                }
                DortaRo.Common.Log.WriteLogs(method, "", MethodName, key, filename2,true);
            }
            // Error replies are logged to the 调用接口出错 subfolder. For paged queries carrying
            // startTime, endTime, dateType and curPage, those values are logged too, so the
            // failing page can be identified.
            if (rspstr.Contains("error_code") || rspstr.Contains("not correct sign. please check secret is correct"))
            {
                if (@params.ContainsKey("startTime") && @params.ContainsKey("endTime") && @params.ContainsKey("dateType") && @params.ContainsKey("curPage"))
                {
                    DortaRo.Common.Log.WriteLogs(MethodName, RequsetUrl, "", "开始时间：" + @params["startTime"].ToString() + " 结束时间" + @params["endTime"].ToString() + "类型：" + @params["dateType"].ToString() + "获取页数：" + @params["curPage"].ToString() + ". 异常返回数据" + rspstr, filename2 + "\\调用接口出错", false);
                }
                else
                {
                    DortaRo.Common.Log.WriteLogs(MethodName, RequsetUrl, "", rspstr, filename2 + "\\调用接口出错", false);
                }
            }
            return rspstr;

        }
        /// <summary>
        /// Getparams 数组转换为string
        /// </summary>
        /// <param name="params">请求参数(饭衣)</param>
        /// <returns>转换好的请求参数</returns>
        private static string GetParams(IDictionary<string, string> @params)
        {
            if (@params == null)
                return "";
            var query = new StringBuilder();
            foreach (var item in @params)
                query.Append(string.Format("{0}={1}&", item.Key, item.Value));
            if (query.ToString().EndsWith("&"))
                query.Remove(query.Length - 1, 1);
            return query.ToString();
        }
        /// <summary>
        /// 用于日志的请求参数，授权码不输出
        /// </summary>
        /// <param name="params">请求参数</param>
        /// <returns>转换好的请求参数</returns>
        private static string GetLogParams(IDictionary<string, string> @params)
        {
            if (@params == null)
                return "";
            // Masking is done on a copy, so the parameters actually sent keep their real source
            // value.
            var masked = new Dictionary<string, string>(@params);
            if (masked.ContainsKey("source"))
                masked["source"] = "***";
            return GetParams(masked);
        }
    }

}
