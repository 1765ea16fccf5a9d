using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace WellaVik
{
    /// <summary>
    /// Calls the open API (kdt.*): the parameters of the dictionary, signed with the shop's secret, as a GET query; the
    /// reply is the platform's JSON ({"response":...} or {"error_response":...}). The method called is the dictionary's
    /// "method"; MethodName only names the call in the logs. The secret itself is never sent.
    /// </summary>
    public class JsonRestClient
    {
        /// <summary>
        /// API address: appSettings WellaVik.ApiUrl of the host, else the platform's own.
        /// </summary>
        static readonly string ApiUrl = ConfigurationManager.AppSettings["WellaVik.ApiUrl"] ?? "http://open.koudaitong.com/api/entry";

        /// <summary>
        /// 请求接口; an exception is logged and gives an empty string, so RetryApi tries again.
        /// </summary>
        public static string invokeAPI(IDictionary<string, string> @params, string method, string MethodName, string secret, string filename, out string RequestUrl)
        {
            RequestUrl = null;
            try
            {
                string requestUrl = ApiUrl + "?" + GetParams(@params, secret);
                RequestUrl = requestUrl;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
                request.Method = "GET";
                request.KeepAlive = false;
                request.Timeout = 30000;
                string strValue;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    strValue = sr.ReadToEnd();
                }
                DortaRo.Common.Log.WriteLogs(method, requestUrl, MethodName, strValue, filename, false);
                return strValue;
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs(method, RequestUrl, MethodName, "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace, filename + "_err", false);
                Thread.Sleep(1000);
                RequestUrl = null;
                return "";
            }
        }

        /// <summary>
        /// 重试n次. When every try comes back empty, the request goes to the retry file filename2 (_use.txt): the value of
        /// KeyName (e.g. the tid), or without one the whole query, which GetDicFromStr reads back; the answer is then a
        /// timeout text (no error_response), which the credential check reports as it is.
        /// </summary>
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secret, string filename, string filename2, string KeyName, out string RequsetUrl)
        {
            int retry = 0;
            string res = null;
            RequsetUrl = null;
            while (retry < retrymax && string.IsNullOrEmpty(res))
            {
                res = invokeAPI(@params, method, MethodName, secret, filename, out RequsetUrl);
                retry++;
            }
            if (string.IsNullOrEmpty(res))
            {
                if (!string.IsNullOrEmpty(filename2))
                {
                    string key = null;
                    if (string.IsNullOrEmpty(KeyName))
                        key = GetParams(@params, null);
                    else
                        @params.TryGetValue(KeyName, out key);
                    DortaRo.Common.Log.WriteLogs(method, "", MethodName, key, filename2, true);
                }
                res = "调用接口超时:" + MethodName;
            }
            return res;
        }

        /// <summary>
        /// The query: every parameter but secret and sign, UTF-8 URL-encoded, then sign (EncryptUtil.Signature) when a
        /// secret is given.
        /// </summary>
        public static string GetParams(IDictionary<string, string> @params, string secret)
        {
            SortedDictionary<string, string> sorted = new SortedDictionary<string, string>(SignComparer.Instance);
            foreach (KeyValuePair<string, string> kv in @params)
            {
                if (kv.Key == "secret" || kv.Key == "sign") continue;
                sorted[kv.Key] = kv.Value ?? "";
            }
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in sorted)
            {
                if (query.Length > 0) query.Append("&");
                query.Append(kv.Key).Append("=").Append(HttpUtility.UrlEncode(kv.Value, Encoding.UTF8));
            }
            if (!string.IsNullOrEmpty(secret))
                query.Append("&sign=").Append(EncryptUtil.Signature(sorted, secret));
            return query.ToString();
        }
    }
}
