/*
 * Sends API requests as HTTP GET, putting every parameter into the query string after a configured
 * router address, and returns the response body as text. invokeAPI waits 30 seconds before each
 * request and returns an empty string for failures and for bodies that report a timeout or remote
 * connection error. The RetryApi overloads call it through Invoke until a non-empty body comes
 * back or the attempt limit is reached. The second overload also logs the failed request. Item
 * uses the first overload for both list and detail calls.
 */
using System;
using System.Net;
using System.Data;
using System.Text;
using System.IO;
using System.Collections.Generic;
using DortaRo;
using System.Threading;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace RensaRix
{
    public class JsonRestClient
    {
        /// <summary>
        /// Router address: appSettings RensaRix.ApiUrl of the host, else the mall's own.
        /// </summary>
        static readonly string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["RensaRix.ApiUrl"] ?? "https://ops.mall.icbc.com.cn//icbcrouter?";

        #region 请求接口获取数据
        /// <summary>
        /// 请求接口
        /// </summary>
        /// <param name="params"></param>
        /// <returns></returns>
        public static String invokeAPI(IDictionary<string, string> @params, string method, string MethodName, string filename, out string RequestUrl)
        {
            try
            {
                Thread.Sleep(30000);

                string requestUrl = ApiUrl + GetParams(@params);
                RequestUrl = requestUrl;
                //请求地址
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUrl);
                request.Method = "get";
                request.ContentType = "application/x-www-form-urlencoded";
                request.KeepAlive = true;
                request.ServicePoint.Expect100Continue = false;
                // 20-second limit for the response; a timeout throws and ends in the catch below,
                // which returns "".
                request.Timeout = 20000;

                //设置https验证方式
                ServicePointManager.ServerCertificateValidationCallback += RemoteCertificateValidate;

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream);

                string strValue = sr.ReadToEnd();
                sr.Close();
                stream.Close();
                response.Close();


                // These bodies are turned into "" so that RetryApi treats them like a failed call
                // and tries again.
                if (strValue.Contains("API调用服务超时")
                   || strValue.ToLower().Contains("remote connection error")
                   || strValue.ToLower().Contains("remote service timeout"))
                {
                    Thread.Sleep(1000);
                    strValue = "";//出现异常后返回空值，以便重新调用

                    DortaRo.Common.Log.WriteLogs(method, requestUrl, MethodName, strValue, filename + "_err", false);
                }
                else
                {
                    DortaRo.Common.Log.WriteLogs(method, requestUrl, MethodName, strValue, filename, false);
                }

                return strValue;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with message, source and stack trace, then "" is returned
                // so callers retry rather than fail.
                DortaRo.Common.Log.WriteLogs(method, "", MethodName, "Message:\r\n" + ex.Message + "\r\nSource:\r\n" + ex.Source + "\r\nStackTrace:\r\n" + ex.StackTrace, filename, false);
                Thread.Sleep(1000);
                RequestUrl = null;
                return "";
            }
        }
        #endregion

        /// <summary>
        /// 重写验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cert"></param>
        /// <param name="chain"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private static bool RemoteCertificateValidate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }

        /// <summary>
        /// 开始调用API接口获取
        /// </summary>
        /// <param name="req_params"></param>
        /// <param name="method">GET OR POST</param>
        /// <param name="MethodName"></param>
        /// <param name="secrets"></param>
        /// <param name="filename"></param>
        /// <param name="RequsetUrl"></param>
        /// <returns></returns>
        public static string Invoke(Dictionary<string, string> req_params, string method, string MethodName, string secrets, string filename, out string RequsetUrl)
        {
            string result = invokeAPI(req_params, method, MethodName, filename, out RequsetUrl);

            return result;
        }

        /// <summary>
        /// 重试n次
        /// </summary>
        /// <param name="params"></param>
        /// <param name="retrymax"></param>
        /// <param name="secrets"></param>
        /// <param name="filename"></param>
        /// <param name="RequsetUrl"></param>
        /// <returns></returns>
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets, string filename, out string RequsetUrl)
        {
            RequsetUrl = null;
            string resultResponse = null;
            int retry = 0;

            while (retry < retrymax)
            {
                resultResponse = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl);
                if (!string.IsNullOrEmpty(resultResponse)) return resultResponse;
                retry++;
            }

            return null;
        }

        /// <summary>
        /// 重试n次
        /// </summary>
        /// <param name="params"></param>
        /// <param name="retrymax"></param>
        /// <param name="secrets"></param>
        /// <param name="filename"></param>
        /// <param name="RequsetUrl"></param>
        /// <returns></returns>
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets, string filename, string filename2, string KeyName, out string RequsetUrl)
        {
            int retry = 0;
            string res = null;

            RequsetUrl = null;
            while (retry < retrymax && string.IsNullOrEmpty(res))
            {
                res = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl);
                retry++;
            }

            if (string.IsNullOrEmpty(res))
            {
                string strKeyname = null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    strKeyname = GetParams(@params);
                }
                else
                {
                    @params.TryGetValue(KeyName, out strKeyname);
                }
                DortaRo.Common.Log.WriteLogs(method, "", MethodName, strKeyname, filename2, true);
            }

            return res;
        }

        /// <summary>
        /// 将参数转换成字符串
        /// </summary>
        /// <param name="params"></param>
        /// <returns></returns>
        public static string GetParams(IDictionary<string, string> @params)
        {
            System.Collections.IEnumerator enumKeys = @params.Keys.GetEnumerator();
            StringBuilder query = new StringBuilder();
            int index = 0;

            while (enumKeys.MoveNext())
            {
                string key = (String)enumKeys.Current;
                string value = @params[key];
                query.Append(key).Append("=").Append(value);
                if (index != @params.Keys.Count - 1) query.Append("&");
                index++;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(query.ToString());
            string stringFromBytes = Encoding.UTF8.GetString(bytes);

            return query.ToString();
        }
    }
}
