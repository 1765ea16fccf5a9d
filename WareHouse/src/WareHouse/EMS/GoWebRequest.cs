namespace WareHouse.EMS
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Posts one EMS request body (EMSParameter) to the EMS warehouse gateway and records the reply
    /// text, or the last error, in EMSOperation.UpdateResult under the order's code. The gateway
    /// address is not in the code: appSettings EMSWmsUrl gives it.
    /// </summary>
    internal class GoWebRequest
    {
        private string HTTPURL = ConfigurationManager.AppSettings["EMSWmsUrl"] ?? "http://127.0.0.1:8909/ems/wms";

        public void HttpRequest(object ParameterString)
        {
            // The object parameter must be an EMSParameter; any other type throws
            // InvalidCastException here.
            EMSParameter parameter = (EMSParameter)ParameterString;
            string parameterStr = parameter.ParameterStr;
            string orderID = parameter.OrderID;
            bool flag = true;
            string result = string.Empty;
            byte[] bytes = Encoding.UTF8.GetBytes(parameterStr);
            int attempt = 0;
            // Up to 5 attempts; a reply ends the loop, and so does a 404 or 500.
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
                    flag = !(exception.Message.Contains("404") || exception.Message.Contains("500"));
                    result = exception.Message;
                }
            }
            // UpdateResult is read by the sending thread after Join; the first result for an order
            // is kept.
            lock (EMSOperation.UpdateResult)
            {
                if (!EMSOperation.UpdateResult.ContainsKey(orderID))
                {
                    EMSOperation.UpdateResult.Add(orderID, result);
                }
            }
        }
    }
}
