/*
 * Obtains and caches one access token for the platform API through the OAuth refresh_token grant,
 * and posts form-encoded requests. GetAccessToken holds a single static lock while it checks the
 * cached appkey, secret, refresh token, memberId and age. It calls GetAccessTokenByRefreshToken,
 * which goes through invokeAPI, only when one of them no longer fits. invokeAPI returns the
 * response body or an empty string, and writes a log line whose parameters pass through
 * MaskSecrets first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DortaRo.Common;
using System.IO;
using System.Net;

namespace TorroTor
{
    class Token
    {
        public static string Lock = "LOCK";//锁,锁定读取token的线程.
        public static string FileName = "";//日志名称.
        static string encoding = "utf-8";
        /// <summary>
        /// Starts ten days back so the first call always refreshes; ResetRefreshTime sets the same
        /// value to force a refresh on the next call.
        /// </summary>
        static DateTime _lastRefresh = DateTime.Now.AddDays(-10);
        /// <summary>
        /// Hours a cached token is reused before it is refreshed.
        /// </summary>
        static int _failTime = 2;

        static string _refreshToken;
        static string _appkey;
        static string _secretKey;
        static string _accessToken;
        static string _memberId;
        public static void ResetRefreshTime()
        {
            _lastRefresh = DateTime.Now.AddDays(-10);
        }

        public static string GetAccessToken(string appkey, string secretkey, string refresh_token,out string memberId)
        {
            lock (Lock)
            {

                memberId = "";
                // Any changed credential, an empty memberId or token, or an age of two hours
                // triggers a refresh; e.g. a token taken at 10:00 is reused at 11:59 and refreshed
                // at 12:00.
                if (_lastRefresh.AddHours(_failTime) <= DateTime.Now ||
                    _appkey != appkey ||
                    _secretKey != secretkey ||
                    _refreshToken != refresh_token ||
                    string.IsNullOrEmpty(_refreshToken) ||
                    string.IsNullOrEmpty(_memberId) ||
                    _accessToken == "")
                {
                    // Captured before the request so the token's age is counted from when it was
                    // asked for.
                    DateTime dt = DateTime.Now;
                    string err;
                    string rqStr = GetAccessTokenByRefreshToken(appkey, secretkey, refresh_token, out err);
                    try
                    {

                        // On failure the cached timestamp and credentials are left as they were,
                        // so the next call tries again, and memberId stays empty.
                        if (!string.IsNullOrEmpty(err) || string.IsNullOrEmpty(rqStr))
                        {
                            _accessToken = "";
                            return _accessToken;
                        }
                        JSONConvert1 ch = new JSONConvert1();

                        JSONObject1 dic = ch.DeserializeObject(rqStr);

                        if (dic.ContainsKey("access_token"))
                        {
                            // A reply without memberId stores an empty one, which makes the next
                            // call refresh again.
                            if (dic.ContainsKey("memberId"))
                            {
                                _memberId = dic["memberId"].ToString();
                                memberId = _memberId;
                            }
                            else
                                _memberId = "";
                            _accessToken = dic["access_token"].ToString();
                            _appkey = appkey;
                            _secretKey = secretkey;
                            _refreshToken = refresh_token;
                            // The cache fields are updated together only when the reply carries an
                            // access token.
                            _lastRefresh = dt;
                        }
                        else
                            _accessToken = "";

                    }
                    catch (Exception ex)
                    {
                        _accessToken = "";
                        DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\accessTokenAc.log", false);
                    }
                }
                else
                {
                    // Cache hit: the stored memberId is handed back with the stored token.
                    memberId = _memberId;
                }
                return _accessToken;
            }
        }
        
        /// <summary>
        /// Builds the refresh_token grant parameters; an exception is logged to its own file, put
        /// into err and turned into an empty result.
        /// </summary>
        private static string GetAccessTokenByRefreshToken(string appkey, string secretkey, string refresh_token, out string err)
        {
            err = null;
            try
            {
                string apiName = "param2/1/system.oauth2/getToken/" + appkey;
                string url = RestClient.ApiUrl + apiName;
                Dictionary<string, string> req_dic = new Dictionary<string, string>();
                req_dic.Add("grant_type", "refresh_token");
                req_dic.Add("client_id", appkey);
                req_dic.Add("client_secret", secretkey);
                req_dic.Add("refresh_token", refresh_token);
                string RequestUrl;//获取token一般不关注
                return invokeAPI(url, req_dic, FileName, out RequestUrl);
            }catch(Exception ex)
            {
                err = ex.Message;
                DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\accessTokenRe.log", false);
                return "";
            }
        }



        /// <summary>
        /// Posts the parameters as a form body and returns the response text, or an empty string
        /// when any step throws, including an error HTTP status that makes GetResponse throw.
        /// </summary>
        public static string invokeAPI(string url, IDictionary<string, string> parameters,string filename,out string RequestUrl)
        {
            string tmp = "";
            string logUrl = "";
            RequestUrl = "";
            StreamReader sr = null;
            HttpWebRequest httpWebRequest = null;
            HttpWebResponse httpWebResponse = null;
            string result="";
            try
            {
                string strData = GetParams(parameters);
                tmp = url + "?" + strData;
                // RequestUrl gets the parameter string as sent, while logging uses logUrl built
                // from a masked copy.
                RequestUrl = tmp;
                logUrl = url + "?" + GetParams(MaskSecrets(parameters));
                byte[] dataBytes = Encoding.GetEncoding(encoding).GetBytes(strData);

                Stream reqStream = null;
                if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                    // HTTPS requests are sent with HTTP/1.0; plain HTTP keeps the default version.
                    httpWebRequest.ProtocolVersion = HttpVersion.Version10;
                }
                else { httpWebRequest = WebRequest.Create(url) as HttpWebRequest; }

                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.KeepAlive = true;
                httpWebRequest.ContentLength = dataBytes.Length;
                // 50000 ms, i.e. 50 seconds.
                httpWebRequest.Timeout = 50000;
                using (Stream StreamWriter = httpWebRequest.GetRequestStream())
                {
                    StreamWriter.Write(dataBytes, 0, dataBytes.Length);
                }
               
                httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                reqStream = httpWebResponse.GetResponseStream();
                sr = new StreamReader(reqStream, Encoding.GetEncoding(encoding));
                result = sr.ReadToEnd();
                // Closing hands the connection back; Mono keeps it busy until then (two per host).
                sr.Close();
                // Logging errors are swallowed so a received body is still returned.
                try
                {
                    DortaRo.Common.Log.WriteLogs("post", logUrl, "", result, filename, false);
                }
                catch
                {
                }
               
                return result;
            }
            catch (Exception ex)
            {
                // Failures go to a log file named after filename with "err" appended.
                DortaRo.Common.Log.WriteLogs("post", logUrl, "", ex.ToString()+" "+result, filename+"err", false);

                return "";
            }
            finally
            {
                // Runs on every path, including the return above.
                if (sr != null) sr.Close();
                if (httpWebResponse != null) httpWebResponse.Close();
            }
        }



        /// <summary>
        /// Joins pairs as key=value&amp;key=value with URL-encoded values.
        /// </summary>
        private static string GetParams(IDictionary<string, string> parameters)
        {
            // Keys go in as given; e.g. {a:"x y", b:null} becomes "a=x%20y&b=", a null value
            // turning into an empty one.
            if (parameters == null) return "";
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> param in parameters)
            {
                query.Append(string.Format("{0}={1}&", param.Key, Uri.EscapeDataString(param.Value ?? "")));
            }
            // Removes the trailing separator left by the loop; an empty dictionary gives an empty
            // string.
            if (query.ToString().EndsWith("&"))
                query.Remove(query.Length - 1, 1);
            return query.ToString();
        }

        private static IDictionary<string, string> MaskSecrets(IDictionary<string, string> parameters)
        {
            if (parameters == null) return null;
            // Masks a copy so the caller's dictionary, which is still sent, keeps the real values.
            Dictionary<string, string> masked = new Dictionary<string, string>(parameters);
            foreach (string key in new string[] { "client_secret", "refresh_token", "access_token" })
            {
                if (masked.ContainsKey(key)) masked[key] = "******";
            }
            return masked;
        }
    }
}
