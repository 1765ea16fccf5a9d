/*
 * Builds, signs and posts query-string requests with HttpWebRequest and returns the response body
 * as a string, where an empty string means failure. RetryApi calls Invoke until it gets a
 * non-empty answer or runs out of attempts. Invoke adjusts and signs the parameter dictionary in
 * place and passes it to invokeAPI, which builds the URL with GetParams, sends it, throttles some
 * actions with sleeps and logs each answer. Static counters shared by every caller drive the
 * throttling and the pause after a failed response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Threading;
using DortaRo.Common;

namespace IxmeBex
{
    public  class JsonRestClient
    {

        /// <summary>
        /// These counters live for the whole process and are shared by every caller; intGetOrder is
        /// only written into the error log here.
        /// </summary>
        private static int intGetOrder = 1;
        private static int intListOrderItems = 1;
        private static int intGetFeedSubmissionList = 1;
        /// <summary>
        /// This controls the pause after a failed response: at 1, the next failure sleeps a minute
        /// and moves it to 2; at 2, the next failure sets it back to 1 without sleeping.
        /// </summary>
        private static int respon_ii = 1;
        private const string path = @"..\";
        /// <summary>
        /// The service host (appSettings key IxmeBex.ServiceURL, default the MWS China host).
        /// </summary>
        public static readonly string ServiceURL = System.Configuration.ConfigurationManager.AppSettings["IxmeBex.ServiceURL"] ?? "https://mws.amazonservices.com.cn";

        /// <summary>
        /// The feed calls go to the service root; every other call goes to the Orders path.
        /// </summary>
        public static bool IsFeedAction(string MethodName)
        {
            return MethodName == "SubmitFeed" || MethodName == "GetFeedSubmissionList" ||
                    MethodName == "GetFeedSubmissionResult";
        }
        /// <summary>
        /// 上传数据
        /// </summary>
        /// <param name="params"></param>
        /// <param name="method"></param>
        /// <param name="MethodName"></param>
        /// <param name="filename"></param>
        /// <param name="RequestUrl"></param>
        /// <returns></returns>
        public static string invokeAPI(IDictionary<string, string> @params, string method, string MethodName, string filename, out string RequestUrl)
        {
            string url = "";
            try
            {
                // Feed actions go to the host root and all others to the Orders path, and the
                // query string carries every parameter, Signature included.
                if (IsFeedAction(MethodName))
                {
                    url = ServiceURL + "?" + GetParams(@params);
                }
                else
                {
                    url = ServiceURL + "/Orders/2011-01-01?" + GetParams(@params);
                }
      
                RequestUrl = url;
                HttpWebRequest requestToSubmit = (HttpWebRequest)WebRequest.Create(url);
                string AppName = "centaur";
                string AppVersion = "2.0.8.36942(扩展版本:61)";
                if(MethodName == "SubmitFeed" )
                    AppVersion = "2.0";
                requestToSubmit.UserAgent = EncryptUtil.ConfigureUserAgentHeader(AppName, AppVersion, MethodName);
                requestToSubmit.Method = "POST";
                // With Expect100Continue false, the body is sent without waiting for a 100
                // Continue reply; the 50000 ms timeout applies to GetRequestStream and
                // GetResponse.
                requestToSubmit.ServicePoint.Expect100Continue = false;
                requestToSubmit.Timeout = 50000;
                #region”上传库存“处理方法
                // For SubmitFeed, the body comes from a fixed file one folder up, whatever the
                // parameters say; its MD5 goes into the Content-MD5 header and the bytes in value
                // are written chunked as tab-separated text.
                if (MethodName == "SubmitFeed")
                {
                    MsMultiPartFormData formData = new MsMultiPartFormData();
                    string filePath = string.Empty;
                    string fileField = string.Empty;
                    string calculatedMD5 = string.Empty;
                    filePath = @"..\amazonDeliveryReport.txt";
                    fileField = "FeedContent";
                    FileStream fs = new FileStream(filePath, FileMode.Open);
                    calculatedMD5 = EncryptUtil.CalculateContentMD5(fs);
                    requestToSubmit.Headers.Add("Content-MD5", calculatedMD5);
                    requestToSubmit.SendChunked = true;

                    byte[] value = new Byte[fs.Length];
                    fs.Read(value, 0, (int)fs.Length);
                    fs.Close();
                    foreach (KeyValuePair<string, string> kvp in @params)
                    {
                        if (kvp.Key != "FeedContent")
                            formData.AddFormField(kvp.Key, kvp.Value);
                    }

                    formData.AddStreamFile(fileField, filePath, value);

                    formData.PrepareFormData();
                    requestToSubmit.ContentType = "text/tab-separated-values;charset=UTF-8";

                    Stream requestStream = requestToSubmit.GetRequestStream();
                    foreach (var data in value)
                    {
                        requestStream.WriteByte(data);
                    }
                    requestStream.Close();
                }
                else
                {
                    requestToSubmit.ContentType = "application/x-www-form-urlencoded; charset=utf-8";

                }
                #endregion
                #region“亚马逊接口限制Sleep”处理方法
                // The counters start at 1 and are raised before the test, so the first 5 s pause
                // comes on the 14th ListOrderItems call and then on every 15th.
                // GetFeedSubmissionList pauses 60 s on its 9th call and on every 10th after that.
                if (MethodName == "ListOrderItems" || MethodName == "ListOrderItemsByNextToken")
                {
                    intListOrderItems++;
                    if (intListOrderItems % 15 == 0)
                    {
                        Thread.Sleep(5000);
                    }
                }
                else if (MethodName == "GetFeedSubmissionList")
                {
                    intGetFeedSubmissionList++;
                    if (intGetFeedSubmissionList % 10 == 0)
                    {
                        Thread.Sleep(60000);
                    }
                }
                #endregion
                string str = "";

                    try
                    {
                        var t = (HttpWebResponse)requestToSubmit.GetResponse();
                        Stream receiveStream = (Stream)t.GetResponseStream();
                        StreamReader readStream = new StreamReader(receiveStream);
                        str = readStream.ReadToEnd();
                        readStream.Close();
                        receiveStream.Close();
                        t.Close();
                     }
                     catch (Exception ex)
                     {
                        // A failed response does not leave this method: its message text becomes
                        // the answer, the error response is closed, and respon_ii decides whether
                        // to sleep first. For example, three failures in a row sleep 60 s, then
                        // not at all, then 60 s again.
                        str = ex.Message;
                        var wex = ex as WebException;
                        if (wex != null && wex.Response != null)
                            wex.Response.Close();
                        if (respon_ii < 2)
                        {
                            Thread.Sleep(60000 * respon_ii);
                            str = str + "挂起" + respon_ii.ToString() + "分钟";
                            respon_ii++;
                        }
                        else
                            respon_ii = 1;
                     }
                // Text containing a marker phrase of a 503 or 400 answer (the Chinese or the English
                // framework message) goes to the _err log and is turned into an empty string, which
                // RetryApi reads as failure and retries. Any other text, an exception message
                // included, is returned as the answer.
                if (str.Contains("服务器不可用") || str.Contains("错误的请求") || str.Contains("Service Unavailable") || str.Contains("Bad Request"))
                {
                    Log.WriteLogs(method, url, MethodName, str, filename + "_err", false);
                    str = "";
                }
                else
                {
                    Log.WriteLogs(method, url, MethodName, str, filename, false);
                }
                return str;
            }
            catch (Exception ex)
            {
                // Failures outside the response step, such as a bad URL or a missing feed file,
                // are logged together with the counters, followed by a 10 s pause and an empty
                // answer.
                Log.WriteLogs(method, "", MethodName, "Message:\r\n" + ex.Message + "\r\nSource:\r\n" + ex.Source + "\r\nStackTrace:\r\n" + ex.StackTrace + "\r\nintListOrderItems:\r\n" + intListOrderItems + "\r\nintGetOrder:\r\n" + intGetOrder + "\r\nURL:\r\n" + url, filename, false);
                Thread.Sleep(10000);
                RequestUrl = url;
                return "";
            }
        }
        public static string Invoke(Dictionary<string, string> req_params, string method, string MethodName, string secrets, string filename, out string RequsetUrl)
        {
            // The same dictionary is reused across retries, so the old Signature is removed before
            // signing; otherwise it would be signed into the new value and Add below would throw
            // on the duplicate key.
            req_params.Remove("Signature");
            // These removals change the caller's dictionary and stay in effect for any later call
            // that uses it.
            if (MethodName == "ListOrdersByNextToken")
            {
                if (req_params.ContainsKey("MarketplaceId.Id.1"))
                    req_params.Remove("MarketplaceId.Id.1");
            }
            else if (MethodName == "ListOrderItems")
            {
                if (req_params.ContainsKey("LastUpdatedAfter"))
                    req_params.Remove("LastUpdatedAfter");
            }
            // Action is added only if it is missing, so repeated calls keep the first value.
            if (!req_params.ContainsKey("Action"))
                req_params.Add("Action", MethodName);
            string str = EncryptUtil.Signature(req_params, secrets, "Signature");
            req_params.Add("Signature", str);
            return invokeAPI(req_params, method, MethodName, filename, out RequsetUrl);
        }

        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets, string filename, string filename2, string KeyName, out string RequsetUrl)
        {
            int count = 0;
            string re="";
            RequsetUrl = null;
            // A retrymax of 0 or less makes no call at all: the answer stays empty, RequsetUrl
            // stays null and the failure is logged.
            while (count < retrymax && string.IsNullOrEmpty(re))
            {
              
                re = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl); 
                count++;
            }
            if (string.IsNullOrEmpty(re))
            {
                string KeyValue = null;
                
                // The failure log holds the value of KeyName (null if that key is absent) or, when
                // KeyName is empty, the whole query string.
                if (string.IsNullOrEmpty(KeyName))
                {
                    KeyValue = GetParams(@params);
                }
                else
                {
                    @params.TryGetValue(KeyName,out KeyValue);
                }
                
                Log.WriteLogs(method, "",MethodName, KeyValue, filename2, true);
                
            }
            return re;
        }
        

        public static string GetParams(IDictionary<string, string> @params)
        {
             
            // Every pair is joined as key=value in the dictionary's enumeration order, with only
            // the values URL-encoded as UTF-8: {A:"1", B:"x y"} gives A=1&B=x+y, and an empty
            // dictionary gives an empty string.
            var keys = @params.Keys.GetEnumerator();

            StringBuilder postData = new StringBuilder();
            int i = 0;
            while (keys.MoveNext())
            {
                var key = keys.Current;
                var value = HttpUtility.UrlEncode(@params[key], Encoding.UTF8);
                postData.Append(key).Append("=").Append(value);

                // The index check leaves out the & after the last pair.
                if (i != @params.Keys.Count - 1)
                    postData.Append("&");
                i++;
            }

           
            
            return postData.ToString(); 
           
        }
    }
}
