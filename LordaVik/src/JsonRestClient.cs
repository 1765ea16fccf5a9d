using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using DortaRo.Common;
using Newtonsoft.Json.Linq;

namespace DortaRo.Json
{
    /// <summary>
    /// 京东路由 (routerjson) 客户端: 系统参数在 url 上, 业务参数 360buy_param_json 在 post 体里.
    /// Every answer is written to the request/response log; a call still empty after retrymax
    /// tries goes to the retry file (filename2 + "_use.txt") that GetFailRequest reads back.
    /// </summary>
    public class JsonRestClient
    {
        /// <summary>
        /// 京东路由地址; appSettings "LordaVik.RouterUrl" points it elsewhere (default: this address).
        /// </summary>
        public const string RouterUrl = "http://gw.api.360buy.com/routerjson?";

        /// <summary>
        /// 接口重试
        /// </summary>
        /// <param name="params">系统参数 (含 sign)</param>
        /// <param name="url">路由地址</param>
        /// <param name="postData">post 体: 360buy_param_json={...}</param>
        /// <param name="retrymax">重试次数</param>
        /// <param name="filename">请求/返回日志</param>
        /// <param name="filename2">重试文件 (_use.txt)</param>
        /// <param name="KeyName">写入重试文件的关键字 (系统参数或业务参数里的名称); 为空写整个请求</param>
        /// <param name="RequsetUrl">请求路径</param>
        public static string RetryApi(Dictionary<string, string> @params, string url, string postData, int retrymax, string filename, string filename2, string KeyName, out string RequsetUrl)
        {
            int retry = 0;
            string rspstr = null;
            RequsetUrl = null;
            while (retry < retrymax && string.IsNullOrEmpty(rspstr))
            {
                rspstr = Invoke(@params, url, postData, filename, out RequsetUrl);
                retry++;
            }
            if (string.IsNullOrEmpty(rspstr))
            {
                string key = GetKey(@params, postData, KeyName);
                string method;
                @params.TryGetValue("method", out method);
                Log.WriteLogs(method, "", "", key, filename2, true);
                rspstr = "";
            }
            return rspstr;
        }

        private static string Invoke(Dictionary<string, string> @params, string url, string postData, string filename, out string RequestUrl)
        {
            string data = "";
            string method;
            @params.TryGetValue("method", out method);
            string baseurl = url;
            if (url == RouterUrl)
            {
                baseurl = ConfigurationManager.AppSettings["LordaVik.RouterUrl"] ?? url;
            }
            RequestUrl = baseurl + GetLogParams(@params);
            try
            {
                HttpWebRequest http = (HttpWebRequest)WebRequest.Create(baseurl + GetParams(@params));
                http.Method = "POST";
                http.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                http.Timeout = 30 * 1000;
                byte[] body = Encoding.UTF8.GetBytes(postData ?? "");
                http.ContentLength = body.Length;
                using (Stream rs = http.GetRequestStream())
                {
                    rs.Write(body, 0, body.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)http.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    data = sr.ReadToEnd();
                }
                Log.WriteLogs(method, RequestUrl, postData, data, filename, false);
            }
            catch (Exception ex)
            {
                Log.WriteLogs(method, RequestUrl, postData, "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace, filename + "_err", false);
                data = "";
            }
            return data;
        }

        /// <summary>
        /// 重试文件的关键字: 系统参数里的 KeyName, 否则 360buy_param_json 里的 KeyName, 都没有时为整个请求.
        /// </summary>
        private static string GetKey(Dictionary<string, string> @params, string postData, string KeyName)
        {
            string key = null;
            if (!string.IsNullOrEmpty(KeyName) && !@params.TryGetValue(KeyName, out key))
            {
                try
                {
                    int pos = (postData ?? "").IndexOf('=');
                    JObject json = JObject.Parse(postData.Substring(pos + 1));
                    key = (string)json[KeyName];
                }
                catch (Exception)
                {
                    key = null;
                }
            }
            if (string.IsNullOrEmpty(key))
            {
                key = GetParams(@params) + "&" + postData;
            }
            return key;
        }

        private static string GetParams(IDictionary<string, string> @params)
        {
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> item in @params)
            {
                if (query.Length > 0) query.Append("&");
                query.Append(item.Key).Append("=").Append(Uri.EscapeDataString(item.Value ?? ""));
            }
            return query.ToString();
        }

        /// <summary>
        /// 用于日志的请求参数, access_token 不输出
        /// </summary>
        private static string GetLogParams(IDictionary<string, string> @params)
        {
            Dictionary<string, string> masked = new Dictionary<string, string>(@params);
            if (masked.ContainsKey("access_token"))
                masked["access_token"] = "***";
            return GetParams(masked);
        }
    }
}
