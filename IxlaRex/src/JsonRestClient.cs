/*
 * Sends a query-string request to the platform API, converts the JSON reply into XML and logs
 * every call. invokeAPI builds the real address with GetParams, and a second address for the logs
 * from MaskSecrets. It posts to the first address, wraps the reply under a response root and
 * converts it with Json.NET. Replies with timeout text, or with code and msg but no data, go to an
 * _err log followed by a one-second pause. Exceptions are logged, and their message is returned in
 * place of XML.
 */
namespace IxlaRex
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Web.Security;
    using System.Text;
    using DortaRo.Common;


    /// <summary>
    /// (一)定义默认返回内容格式  
    /// 系统支持支持返回JSON和XML两种格式  
    /// (二)应用请求参数编码  
    /// 1、 需要在应用管理中设置请求编码格式的映射  
    /// 2、 “请求编码名称属性名”参数将调用的返回格式的请求编码格式名称  
    /// 3、 “实际返回编码”参数为除返回JSON或XML格式外的默认返回结果编码内容格式  
    /// </summary>
    public class JsonRestClient
    {
        /// <summary>
        /// API address: appSettings IxlaRex.ApiUrl of the host, else the platform's own.
        /// </summary>
        public static readonly string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["IxlaRex.ApiUrl"] ?? "https://www.mogujie.com/openapi/api_v1_api/index";
        /// <summary>
        /// 该api的调用方法
        /// </summary>
        /// <param name="params">请求参数集合,key1=val1&key2=val2.....&keyn=valn</param>
        /// <param name="method">请求地址</param>
        /// <param name="MethodName">接口的名称</param>
        /// <param name="filename">日志文件名</param>
        /// <param name="RequestUrl">输出的请求参数</param>
        /// <returns>返回该api请求的结果格式器</returns>
        public static string invokeAPI(IDictionary<string, string> @params, string method, string MethodName, string filename, out string RequestUrl)
        {
            string xmlString = string.Empty;

            StringBuilder html = new StringBuilder();
            string url = "";
            string htmlstr = "";

            // All parameters, credentials included, travel in the query string.
            url = method + "?" + GetParams(@params);
            // The logged address shows *** for the secret and the token, while app_key stays
            // visible.
            string logUrl = method + "?" + GetParams(MaskSecrets(@params));
            RequestUrl = "";
            try
            {
                // Only the exact lower-case value "post" sends a request; any other value leaves
                // htmlstr empty.
                if (MethodName == "post")
                {
                    HttpWebRequest request = null;
                    HttpWebResponse response = null;
                    request = WebRequest.Create(url) as HttpWebRequest;
                    request.Method = "post";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // The body stays empty; its length is declared, which Mono does not do by itself
                    // (a post without a length is refused with 411).
                    request.ContentLength = 0;


                    // GetResponse gives up after 30000 ms, which is 30 seconds.
                    request.Timeout = (30000);
                    request.KeepAlive = true;
                    response = request.GetResponse() as HttpWebResponse;

                    Stream stream = response.GetResponseStream();
                    StreamReader reader = new StreamReader(stream, Encoding.GetEncoding("utf-8"));

                    htmlstr = reader.ReadToEnd();
                    reader.Close();
                    stream.Close();
                    response.Close();

                }

                html.Append(htmlstr);
                // Json.NET needs a single root property to build an XML document, so the reply is
                // placed under response.
                string xml = "{\"response\":" + html.ToString() + "}";
                xmlString = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(xml).OuterXml;
                // && binds tighter than ||, so this condition reads: timeout text, or else no data
                // together with both code and msg.
                if (html.ToString().Contains("超时") || !html.ToString().Contains("data") && html.ToString().Contains("code") && html.ToString().Contains("msg"))
                {
                    Log.WriteLogs(MethodName, logUrl, method, xmlString, filename + "_err", false);
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {

                    Log.WriteLogs(MethodName, logUrl, method, xmlString, filename, false);
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs(MethodName, "", method, "Message:\r\n" + e.Message + "\r\nSource:\r\n" + e.Source + "\r\nStackTrace:\r\n" + e.StackTrace, filename, false);
                // Callers get plain exception text here instead of XML.
                return e.Message;
            }
            return xmlString;
        }
        /// <summary>
        /// Joins key=value pairs with &amp; in the dictionary's enumeration order, with no trailing
        /// &amp;. Values are UTF-8 URL-encoded but keys are not, so {a: "x y", b: "1"} gives
        /// a=x+y&amp;b=1, and an empty dictionary gives an empty string.
        /// </summary>
        public static string GetParams(IDictionary<string, string> @params)
        {
            IEnumerator<string> enumerator = @params.Keys.GetEnumerator();
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (enumerator.MoveNext())
            {
                string key = enumerator.Current;
                string value = System.Web.HttpUtility.UrlEncode(@params[key], Encoding.UTF8);

                sb.Append(key).Append("=").Append(value);
                if (i != @params.Keys.Count - 1)
                    sb.Append("&");
                i++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Works on a copy, so the parameters actually sent keep their real values.
        /// </summary>
        private static IDictionary<string, string> MaskSecrets(IDictionary<string, string> @params)
        {
            Dictionary<string, string> masked = new Dictionary<string, string>(@params);
            foreach (string key in new string[] { "app_secret", "access_token" })
            {
                if (masked.ContainsKey(key))
                    masked[key] = "***";
            }
            return masked;
        }
    }
    class Item
    {
    }
    class DeliveryPiLiang
    {
    }
}
