/*
 * Sends signed form POSTs to an open-API gateway and returns the reply text, with an empty or null
 * string standing for failure. A RetryApi overload calls Invoke up to retrymax times. Invoke gets
 * an access token, has DicOper set the app key, timestamp, token and seller id in the caller's
 * dictionary, signs it with the secret and calls invokeAPI. invokeAPI posts the encoded pairs. For
 * two order endpoints it turns the JSON reply into XML; for any other endpoint it logs the reply
 * and blanks a body that does not parse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Net.Security;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using Newtonsoft.Json;

namespace TorroTor
{
    class RestClient
    {
        /// <summary>
        /// 接口重传机制
        /// </summary>
        /// <param name="params"></param>
        /// <param name="urlPath"></param>
        /// <param name="appKey"></param>
        /// <param name="secretKey"></param>
        /// <param name="refreshToken"></param>
        /// <param name="retrymax"></param>
        /// <param name="filename"></param>
        /// <param name="filename2"></param>
        /// <param name="KeyName"></param>
        /// <param name="RequsetUrl"></param>
        /// <returns></returns>
        public static string RetryApi(Dictionary<string, string> @params, string urlPath, string appKey, string secretKey, string refreshToken, int retrymax, string filename,string filename2,string KeyName, out string RequsetUrl)
        {
            // Stops at the first non-empty result or after retrymax calls: with retrymax 3 and
            // empty replies from calls one and two, call three's reply is returned; retrymax 0 or
            // less makes no call and returns null.
            int count = 0;
            string reslut = null;
            RequsetUrl = null;
            while (count < retrymax && string.IsNullOrEmpty(reslut))
            {
                reslut = RestClient.Invoke(@params, urlPath, appKey, secretKey, refreshToken, filename, out RequsetUrl);
                count++;
            }
            // After every attempt came back empty, the request goes to the filename2 log: all
            // pairs encoded as by GetParams when KeyName is empty, else only the value under
            // KeyName, which stays null if that key is absent.
            if (string.IsNullOrEmpty(reslut))
            {
                string RequsetContent=null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    RequsetContent = GetParams(@params);

                }
                else 
                {
                    @params.TryGetValue(KeyName, out RequsetContent);
                }
                string content=null;
                Log.WriteLogs("post", "", content, RequsetContent, filename2,true);
            }
            // On failure this is the last attempt's value (invokeAPI gives an empty string), or
            // null when no attempt ran.
            return reslut;
        }

        /// <summary>
        /// Same retry rule as the overload above, but gives null rather than the last empty reply
        /// once every attempt fails, and writes no failure log.
        /// </summary>
        public static string RetryApi(Dictionary<string, string> @params, string urlPath, string appKey, string secretKey, string refreshToken, int retrymax, string filename, out string RequsetUrl)
        {
            RequsetUrl = null;
            string reslut=null;
            int count = 0;
            while (count < retrymax)
            {
                reslut = RestClient.Invoke(@params, urlPath, appKey, secretKey, refreshToken, filename, out RequsetUrl);
                if (!string.IsNullOrEmpty(reslut))
                    return reslut;
                count++;
            }
            return null;
        }

 


        /// <summary>
        /// Each retry passes the same dictionary again, so every step here must leave it fit to be
        /// signed once more.
        /// </summary>
        private static string Invoke(Dictionary<string, string> req_params,string urlPath,string appkey,string secretkey, 
            string refresh_token,string filename,out string RequsetUrl)
        {
            string outMemberId = "";
            // The signature from an earlier attempt is removed first so it is not fed into the new
            // signature computed below.
            DicOper.RemoveDicKey(req_params, "_aop_signature");
            string accessToken = Token.GetAccessToken(appkey, secretkey, refresh_token, out outMemberId);

            // Secret, refresh token and access token are logged only as *** or empty, showing
            // whether each was present; memberId and appkey appear in clear.
            Log.WriteLogs("", "", "", "memberId:"+outMemberId+"appkey:"+appkey+"  secretkey:"+(string.IsNullOrEmpty(secretkey) ? "" : "***")+" refresh_token:"+(string.IsNullOrEmpty(refresh_token) ? "" : "***")+" accessToken:"+(string.IsNullOrEmpty(accessToken) ? "" : "***")+"", Application.StartupPath + "\\accessTokenNull2.log", false);
            string apiPath = "param2/" + urlPath;
            DicOper.InsOrModDicKey(req_params, "_aop_appKey", appkey);
            // A caller-supplied timestamp is kept; otherwise it is the UTC time in whole seconds
            // since 1970-01-01, e.g. ten minutes past that moment gives "600".
            if(!req_params.ContainsKey("api_timestamp"))
            DicOper.InsOrModDicKey(req_params, "api_timestamp", (DateTime.UtcNow -dtStandard).TotalSeconds.ToString("0"));
            // Token and seller id are set before signing so the signature covers them.
            DicOper.InsOrModDicKey(req_params, "access_token", accessToken);
            DicOper.InsOrModDicKey(req_params, "sellerMemberId", outMemberId);
            string sigure = Signature.GetSignature(apiPath, req_params, secretkey, encoding);
            // Added only after signing, so it is not part of its own input.
            DicOper.InsOrModDicKey(req_params, "_aop_signature", sigure);
            string urlTrue = (ApiUrl + apiPath);
            return invokeAPI(urlTrue, req_params, filename,out RequsetUrl);
        }


        /// <summary>
        /// The pairs travel as the POST body to url; RequestUrl gets url?pairs only for logging,
        /// and the request itself carries no query string.
        /// </summary>
        public static string invokeAPI(string url, IDictionary<string, string> @params, string filename, out string RequestUrl)
        {
            string method = "post";
            string completeUrl = "";
            RequestUrl = "";
            try
            {
                string param= GetParams(@params);
                completeUrl = url + "?" + param;
                RequestUrl = completeUrl;
                // ContentLength below comes from these encoded bytes, not the string length, so
                // non-ASCII values count their full encoded size.
                byte[] data = Encoding.GetEncoding(encoding).GetBytes(param);
                Stream outStream = null;
                StreamReader resStream = null;
                HttpWebRequest webRequest = null;

                if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    // The callback is static on ServicePointManager, so it governs every later
                    // HTTPS request in the process; HTTPS requests here also use HTTP/1.0.
                    ServicePointManager.ServerCertificateValidationCallback =
                         new RemoteCertificateValidationCallback(CheckValidationResult);
                    webRequest = WebRequest.Create(url) as HttpWebRequest;
                    webRequest.ProtocolVersion = HttpVersion.Version10;
                }
                else
                {
                    webRequest = WebRequest.Create(url) as HttpWebRequest;
                }
                webRequest.Method = "POST";

                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.KeepAlive = true;
                webRequest.ContentLength = data.Length;
                // 50000 ms, that is 50 seconds, for getting the request stream and the response.
                webRequest.Timeout = 50000;
                using (Stream outstream = webRequest.GetRequestStream())
                {
                    outstream.Write(data, 0, data.Length);
                }

                string results;
                // GetResponse throws WebException on error status codes and timeouts, which lands
                // in the catch and yields an empty string.
                using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
                {
                    outStream = response.GetResponseStream();
                    using (resStream = new StreamReader(outStream, Encoding.GetEncoding(encoding)))
                    {
                        results = resStream.ReadToEnd();
                    }
                }
                // Closing hands the connection back; Mono keeps it busy until then (two per host).
                resStream.Close();
                // The two order endpoints skip the success check; Json.NET turns their JSON into
                // XML text for XPath parsing, and a root object with more than one property makes
                // it throw, ending in the catch.
                if (url.Contains("cn.alibaba.open/trade.order.orderDetail.get") || url.Contains("cn.alibaba.open/trade.order.orderList.get"))
                {
                    results = JsonConvert.DeserializeXmlNode(results).OuterXml;
                }
                else
                {
                    bool flg = CheckInvokeIsSuccess(results, filename, completeUrl);
                    if (!flg)
                    {
                        // A body that fails the check goes to the filename_err log and becomes
                        // empty, which RetryApi treats as a reason to try again.
                        Log.WriteLogs(method, completeUrl, "", results, filename + "_err", false);
                        results = "";
                    }
                    else
                    {
                        Log.WriteLogs(method, completeUrl, "", results, filename, false);
                    }
                }
                return results;
            }
            catch (Exception error)
            {
                // Any failure, such as a rejected certificate or a network error, is logged to
                // filename with message, source and stack trace.
                Log.WriteLogs(method, completeUrl, "", "Message:\r\n" + error.Message + "\r\nSource:\r\n" + error.Source + "\r\nStackTrace:\r\n" + error.StackTrace, filename, false);

                // One-second pause before returning empty, which spaces out RetryApi's next
                // attempt.
                System.Threading.Thread.Sleep(1000);
                return "";
            }

        }
        //检测返回是否success
        private static bool CheckInvokeIsSuccess(string Data, string filename, string URL)
        {
            JSONConvert1 jsobj = new JSONConvert1();
            // Empty data gives false. Otherwise only the parse decides: any body that deserializes
            // gives true whatever success holds, and a parse error is logged with the data to the
            // filename_baocuo log and gives false.
            if (string.IsNullOrEmpty(Data)) return false;
            else
            {
                try
                {
                    JSONObject1 jobj = jsobj.DeserializeObject(Data);
                    object testTemp = new object();
                    jobj.TryGetValue("success", out testTemp);
                    return true;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("method", URL ?? "", "", Data + ex.ToString(), filename + "_baocuo", false);
                    return false;

                }
            }
        }
        /// <summary>
        /// Joins the pairs as key=value with "&amp;", in dictionary order and with URL-encoded values;
        /// null gives an empty string.
        /// </summary>
        private static string GetParams(IDictionary<string, string> @params)
        {
            if (@params == null)
                return "";
            StringBuilder paramsStrBulider = new StringBuilder();
            foreach (KeyValuePair<string, string> item in @params)
            {
                // Keys are written as they are and only values are escaped; a null value becomes
                // empty, e.g. a = "x y" and b = null give "a=x%20y&b=".
                paramsStrBulider.Append(string.Format("{0}={1}&", item.Key, Uri.EscapeDataString(item.Value ?? "")));
            }
            // Drops the final separator; an empty dictionary yields an empty string.
            if (paramsStrBulider.ToString().EndsWith("&"))
                paramsStrBulider.Remove(paramsStrBulider.Length - 1, 1);
            return paramsStrBulider.ToString();
        }
        /// <summary>
        /// Accepts a server certificate only when the framework's own chain and name checks found
        /// no error.
        /// </summary>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
        private static readonly DateTime dtStandard = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        /// <summary>
        /// Encoding name shared by the request body, the signature call and the response reader.
        /// </summary>
        static string encoding ="utf-8";
        /// <summary>
        /// Gateway base address: appSettings TorroTor.ApiUrl of the host, else the platform's own.
        /// </summary>
        internal static readonly string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["TorroTor.ApiUrl"] ?? "https://gw.open.china.alibaba.com/openapi/";
    }
}
