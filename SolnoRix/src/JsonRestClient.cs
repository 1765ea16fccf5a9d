/*
 * Calls a REST endpoint and returns its response text. RetryApi repeats Invoke until it gets a
 * non-empty answer or reaches the attempt limit. Invoke completes the parameters through
 * LoadSysParams (system fields, signature, removal of the secret) and passes them to invokeAPI.
 * invokeAPI throttles if needed, builds the URL with GetParams, and sends either a GET or, for two
 * POST method names, a multipart upload of a report file. Every failure path in invokeAPI returns
 * an empty string, and that empty string is what drives the retry loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Web;
using DortaRo;
using DortaRo.Common;
using System.Net;

namespace SolnoRix
{
    public  class JsonRestClient
    {
        /// <summary>
        /// API address: appSettings SolnoRix.ApiUrl of the host, else the platform's own.
        /// </summary>
        static readonly string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["SolnoRix.ApiUrl"] ?? "http://api.open.dangdang.com/openapi/rest?";

        /// <summary>
        /// method is compared case-insensitively with POST, and anything else is sent as a GET.
        /// MethodName decides throttling and which upload is built. filename names the log and, for
        /// uploads, also locates the report file. Responses are decoded as GB2312.
        /// </summary>
        public static string invokeAPI(IDictionary<string, string> @params,string method,string MethodName, string filename, out string RequestUrl)
        {

            string responseData = string.Empty;
            //访问过快进行频率判定
            try
            {
                JudgeFrequency(MethodName);
                string Url = ApiUrl;
                String query = GetParams(@params);
                RequestUrl = Url + query;
                HttpWebRequest req = null;

                if (method.ToUpper() == "POST")
                {
                    // A POST whose method name matches neither marker sends nothing and leaves
                    // responseData empty, so it is logged under the _err name.
                    if (MethodName.Contains("dangdang.order.goods.send") || MethodName.Contains("updateMultiItemsStatus"))
                    {
                        #region
                        string fileText = string.Empty;
                        string FileType = string.Empty;
                        // The boundary is ten dashes plus the current tick count in hex. The
                        // Content-Type header uses it bare, while the body lines add two more
                        // leading dashes.
                        string NameSpacename = "----------" + DateTime.Now.Ticks.ToString("x");
                        string boundary = "text/xml";
                        string filePath = string.Empty;
                        if (MethodName.Contains("dangdang.order.goods.send"))
                        {
                            // Everything in filename before the marker substring is kept as the
                            // folder, and a fixed report name is appended. If the marker is
                            // absent, IndexOf returns -1, Remove throws, and the catch below
                            // returns an empty string.
                            filePath = filename.Remove(filename.IndexOf("DeliveryTrade_DangDang"));
                            fileText = filePath +  "deliveryReport.xml";
                            FileType = "sendGoods";
                        }
                        else
                        {
                            filePath = filename.Remove(filename.IndexOf("GetResponse_DangDang")).ToString();
                            fileText = filePath + "updownReport.xml";
                            FileType = "updateMultiItemsStatus";
                        }

                        CookieContainer httpCookies = new CookieContainer();
                        string cookiestr = string.Empty;

                        req = (HttpWebRequest)WebRequest.Create(RequestUrl);
                        req.CookieContainer = httpCookies;
                        req.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                        req.ContentType = "multipart/form-data;boundary=" + NameSpacename; ;
                        req.Method = "POST";
                        req.ServicePoint.Expect100Continue = false;
                        req.Timeout = 100000;

                        if (cookiestr.Equals(string.Empty))
                        {
                            cookiestr = req.CookieContainer.GetCookieHeader(new Uri(RequestUrl));
                        }
                        else
                        {
                            req.CookieContainer.SetCookies(new Uri(RequestUrl), cookiestr);
                        }

                        // The part header names the form field after FileType and gives only the
                        // file's name, without its folder, then a blank line before the file
                        // bytes.
                        StringBuilder sb = new StringBuilder();
                        sb.Append("--");
                        sb.Append(NameSpacename);
                        sb.Append("\r\n");
                        sb.Append("Content-Disposition: form-data; name=\"");
                        sb.Append(FileType);
                        sb.Append("\"; filename=\"");
                        sb.Append(Path.GetFileName(fileText));
                        sb.Append("\"");
                        sb.Append("\r\n");

                        sb.Append("Content-Type: ");
                        sb.Append(boundary);
                        sb.Append("\r\n");
                        sb.Append("\r\n");

                        string strPostHeader = sb.ToString();
                        byte[] postHeaderBytes = System.Text.Encoding.UTF8.GetBytes(strPostHeader);
                        byte[] boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + NameSpacename + "--\r\n");
                        FileStream fileStream = new FileStream(fileText, FileMode.Open, FileAccess.Read);

                        // ContentLength must equal exactly what is written: the header bytes, the
                        // whole file and the closing boundary. Any change to these pieces must
                        // keep this sum in step.
                        long length = postHeaderBytes.Length + fileStream.Length + boundaryBytes.Length;
                        req.ContentLength = length;

                        Stream requestStream = req.GetRequestStream();

                        requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                        // The buffer is the file length capped at 4096 bytes. For example, a
                        // 10000-byte file is sent as 4096, 4096 and 1808 bytes, and an empty file
                        // gives a zero-length buffer whose first Read returns 0.
                        byte[] buffer = new Byte[checked((uint)Math.Min(4096, (int)fileStream.Length))];
                        int bytesRead = 0;
                        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                            requestStream.Write(buffer, 0, bytesRead);
                        fileStream.Dispose();
                        fileStream.Close();

                        requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                        requestStream.Dispose();
                        requestStream.Close();

                        Stream s = req.GetResponse().GetResponseStream();
                        string StrDate2 = "";
                        using (StreamReader Reader = new StreamReader(s, Encoding.GetEncoding("gb2312")))
                        {
                            StrDate2 = Reader.ReadToEnd();
                        }
                        s.Dispose();
                        s.Close();
                        responseData = StrDate2;
                        #endregion

                    }
                }
                else
                {
                    req = (HttpWebRequest)WebRequest.Create(RequestUrl);
                    req.ServicePoint.Expect100Continue = false;
                    req.Timeout = 120000;
                    HttpWebResponse httpWebResponse = (HttpWebResponse)req.GetResponse();
                    Stream stream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.GetEncoding("gb2312"));
                    responseData = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    stream.Close();
                    stream.Dispose();
                    httpWebResponse.Close();
                }

                // A reply containing "error" in any letter case, or an empty reply, goes to the
                // log name with the _err suffix.
                if (responseData.ToLower().Contains("error") || string.IsNullOrEmpty(responseData))
                {
                    Log.WriteLogs(method, RequestUrl, MethodName, responseData, filename + "_err", false);
                }
                else
                {
                    Log.WriteLogs(method, RequestUrl, MethodName, responseData, filename, false);
                }
                // Error code 32 makes the call wait ten seconds and return empty, so RetryApi
                // counts it as a failed attempt and tries again.
                if (responseData.ToLower().Contains("<errorcode>32</errorcode>"))
                {
                    Thread.Sleep(10000);
                    return string.Empty;
                }
                return responseData;
            }
            catch (Exception err)
            {
                // Exceptions from throttling, file access or the network all end here. The
                // message, source and stack trace go to a log whose name gets a fixed suffix after
                // a backslash, then the thread waits one second.
                Log.WriteLogs(method, "", MethodName, "" + "Message:\r\n" + err.Message + "\r\nSource:\r\n" + err.Source + "\r\nStackTrace:\r\n" + err.StackTrace, filename + "\\请求当当接口异常", false);
                Thread.Sleep(1000);
                RequestUrl = null;
                responseData = "";
                return string.Empty;
            }


        }



        /// <summary>
        /// 当当API调用实例方法
        /// </summary>
        /// <param name="req_params">传入参数字典</param>
        /// <param name="method">API接口请求地址方法POST&GET</param>
        /// <param name="filename">日志文件名</param>
        /// <returns>返回接口响应字符串</returns>
        public static string Invoke(Dictionary<string, string> req_params,string method,string MethodName, string filename, out string RequsetUrl)
        {
            // The new dictionary is replaced at once by the one LoadSysParams builds, so the
            // caller's dictionary is only read.
            Dictionary<string, string> full_params = new Dictionary<string, string>();

            full_params = LoadSysParams(req_params);

            return invokeAPI(full_params, method, MethodName, filename, out RequsetUrl);
        }


        /// <summary>
        /// API接口连续请求尝试调用实例方法
        /// </summary>
        /// <param name="params">泛型参数字典</param>
        /// <param name="method">API接口请求地址方法POST&GET</param>
        /// <param name="retrymax">API接口连续请求次数</param>
        /// <param name="KeyName">TID订单编号键</param>
        /// <param name="filename">日志文件名</param>
        /// <param name="filename2">调用Api失败时日志文件名</param>
        /// <returns>返回接口响应字符串</returns>
        public static string RetryApi(Dictionary<string, string> @params,
                                        string method,
                                        string MethodName,
                                        int retrymax,
                                        string filename,
                                        string filename2,
                                        string KeyName, out string RequsetUrl)
        {

            // Each pass calls Invoke afresh, so every attempt gets a new timestamp and signature.
            // For example, retrymax 3 with an empty first reply and a filled second one makes two
            // calls, while retrymax 0 or less makes none.
            int i = 0;
            string json = null;
            RequsetUrl = null;
            while (i < retrymax && string.IsNullOrEmpty(json))
            {
                // RequsetUrl ends up holding the URL of the last attempt, or null if that attempt
                // threw.
                json = Invoke(@params, method, MethodName, filename,out RequsetUrl);
                i++;
            }
            if (string.IsNullOrEmpty(json))
            {
                // The failure log records the KeyName value, or the whole encoded query when
                // KeyName is empty. A KeyName not in the dictionary leaves TID null.
                string TID = null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    TID = GetParams(@params);
                }
                else
                {
                    @params.TryGetValue(KeyName, out TID);
                }
                Log.WriteLogs(method, "", MethodName, TID, filename2, true);
            }
            return json;
        }

        #region public 访问频率判定

        /// <summary>
        /// 获取以UTF-8格式组装的请求参数
        /// </summary>
        /// <param name="params">请求参数</param>
        /// <returns>以UTF-8格式组装的请求参数</returns>
        public static String GetParams(IDictionary<string, string> @params)
        {
            // Keys are written unchanged and only values are URL-encoded as UTF-8, in the
            // dictionary's enumeration order. For example, {a: "1", b: "x y"} gives a=1&b=x+y, and
            // an empty dictionary gives an empty string.
            IEnumerator<string> paramNames = @params.Keys.GetEnumerator();
            StringBuilder query = new StringBuilder();
            int count = 0;
            while (paramNames.MoveNext())
            {
                string value = paramNames.Current;

                String encoded = System.Web.HttpUtility.UrlEncode(@params[value], Encoding.UTF8);

                query.Append(value).Append("=").Append(encoded);
                // An ampersand follows every pair except the last, so no trailing separator
                // appears.
                if (!(count == @params.Keys.Count - 1))
                    query.Append("&");
                count++;
            }
            return query.ToString();
        }


        /// <summary>
        /// 加载系统、签名、公共请求参数
        /// </summary>
        /// <param name="req_params">API接口参数</param>
        /// <returns>完整请求参数</returns>
        private static Dictionary<string, string> LoadSysParams(Dictionary<string, string> req_params)
        {
            Dictionary<string, string> full_params = new Dictionary<string, string>();

            string method = string.Empty;
            string app_key = string.Empty;
            string secrets = string.Empty;
            string session = string.Empty;

            // A key missing from req_params leaves its variable null, and that null is still
            // stored below.
            req_params.TryGetValue("method",out method);
            req_params.TryGetValue("app_key", out app_key);
            req_params.TryGetValue("secrets", out secrets);
            req_params.TryGetValue("session", out session);

            full_params["app_key"] = app_key;
            full_params["session"] = session;
            full_params["sign_method"] = "md5";
            // The timestamp is local time at the moment of building, so each attempt carries its
            // own.
            full_params["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            full_params["format"] = "xml";
            full_params["v"] = "1.0";
            full_params["method"] = method;

            // 对系统参数进行签名
            String sign = EncryptUtil.Signature(full_params, secrets);

            // 添加签名参数到请求参数中
            full_params["sign"] = sign;

            // Caller parameters are copied only after the signature was computed from the seven
            // system fields. A caller key with the same name, such as format, replaces the system
            // value in what is sent.
            foreach (KeyValuePair<string, string> item in req_params)
	        {
                full_params[item.Key] = item.Value;
	        }


            // 去除secrets
            if (full_params.ContainsKey("secrets"))
            {
                // secrets arrives through the copy above and is removed here so it is not put in
                // the query string. app_key and session stay.
                full_params.Remove("secrets");
            }

            return full_params;
        }

        /// <summary>
        /// A method name containing the goods-send marker waits 1.2 seconds before each call, which
        /// spaces those calls out. Other names do not wait.
        /// </summary>
        private static void JudgeFrequency(string methodName)
        {

            if (methodName.Contains("dangdang.order.goods.send"))
            {
                System.Threading.Thread.Sleep(1200);
            }

        }
        #endregion
    }
}
