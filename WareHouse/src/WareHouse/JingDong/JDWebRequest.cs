/*
 * Posts UTF-8 form-encoded bodies to the router URL, retrying on most errors, and records each
 * outcome in JDOperation.UpdateResult under the order ID. The string overload also returns the
 * body, while the object overload takes a boxed JDParameter and its only output is the
 * UpdateResult entry.
 */
namespace WareHouse.JingDong
{
    using System;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using wfp.Server;
    using WareHouse;
    using WareHouse.common;

    internal class JDWebRequest
    {
        // appSettings JDRouterUrl points the router at another address (default: the JD router).
        private string HTTPURL = System.Configuration.ConfigurationManager.AppSettings["JDRouterUrl"] ?? "http://gw.api.360buy.com/routerjson";

        /// <summary>
        /// ResponseStr is sent as the request body. The method returns the response body, or an
        /// empty string if every attempt failed.
        /// </summary>
        public string HttpRequest(string ResponseStr, string OrderID, out string error)
        {
            error = string.Empty;
            bool flag = true;
            string str = string.Empty;
            byte[] bytes = Encoding.UTF8.GetBytes(ResponseStr);
            int attempt = 0;
            // At most five attempts; a 404 or 500 in the exception message stops retrying early,
            // while any other error tries again.
            while (flag && (attempt < 5))
            {
                attempt++;
                try
                {
                    HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(this.HTTPURL + "?");
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.KeepAlive = true;
                    request.ContentLength = bytes.Length;
                    // 0x2710 is 10000 milliseconds.
                    request.Timeout = 0x2710;
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    str = reader.ReadToEnd();
                    reader.Close();
                    flag = false;
                }
                catch (Exception exception)
                {
                    if (exception.Message.Contains("404") || exception.Message.Contains("500"))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    error = exception.Message;
                }
            }
            // error keeps the last exception message even if a later attempt succeeds; for
            // example, a timeout on attempt 1 followed by success on attempt 2 stores the body
            // with the timeout text appended.
            JDOperation.UpdateResult.Add(OrderID, str + error);
            return str;
        }

        public void HttpRequest(object ParameterString)
        {
            // The cast throws if the argument is not a JDParameter.
            JDParameter parameter = (JDParameter)ParameterString;
            string parameterStr = parameter.ParameterStr;
            string orderID = parameter.OrderID;
            bool flag = true;
            string result = string.Empty;
            byte[] bytes = Encoding.UTF8.GetBytes(parameterStr);
            int attempt = 0;
            while (flag && (attempt < 5))
            {
                attempt++;
                try
                {
                    HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(this.HTTPURL + "?");
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.KeepAlive = true;
                    request.ContentLength = bytes.Length;
                    request.Timeout = 0x2710;
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    result = reader.ReadToEnd();
                    reader.Close();
                    flag = false;
                }
                catch (Exception exception)
                {
                    if (exception.Message.Contains("404") || exception.Message.Contains("500"))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    // Unlike the other overload, a failure replaces the result, so only the last
                    // error message is stored.
                    result = exception.Message;
                }
            }
            // An existing entry for the order is kept; later results for the same order are
            // dropped.
            if (!JDOperation.UpdateResult.ContainsKey(orderID))
            {
                JDOperation.UpdateResult.Add(orderID, result);
            }
        }
    }
}
