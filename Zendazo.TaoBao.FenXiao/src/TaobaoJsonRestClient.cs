/*
 * Sends parameter sets to a remote REST gateway, either directly or through relay URLs, and
 * returns the raw response text. RetryApi loops over Invoke. Invoke pulls the relay and centaur
 * credentials out of the caller's dictionary, re-signs the rest with EncryptUtil.Signature and
 * passes them to invokeAPI. invokeAPI builds a URL-encoded query with GetParams and can add a
 * centaur block signed by Signature. It then either AES-encrypts the query for a POST to a relay
 * or sends it as a GET, and logs each exchange with secret and session values masked by
 * HideSecrets. The caller's dictionary is changed across these calls, and the static URLCatch
 * holds the latest request URL for error logging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Threading;
using System.Text.RegularExpressions;
using DortaRo;
using DortaRo.Common;

namespace Zendazo.TaoBao.FenXiao
{
    public class TaobaoJsonRestClient
    {
        // appSettings FenXiao.RelayUrls (comma list) points the relays at another host.
        private static string[] urllist = (System.Configuration.ConfigurationManager.AppSettings["FenXiao.RelayUrls"] ?? "http://node1.gateway.example/restrds/api.aspx,http://node2.gateway.example/restrds/api.aspx").Split(',');
        /// <summary>
        /// Shared by all calls; when the caller gives no relay it picks an index in [0,
        /// urllist.Length), with the upper bound excluded.
        /// </summary>
        private static Random ra = null;

        /// <summary>
        /// Static and shared across threads, so it holds the URL built by the most recent call on
        /// any thread. The catch block of invokeAPI logs this value because reqUrl is out of scope
        /// there.
        /// </summary>
        private static string URLCatch = "";
        static TaobaoJsonRestClient()
        {
            ra = new Random();
        }

        /// <summary>
        /// 调用API执行请求
        /// </summary>
        /// <param name="params">请求的参数</param>
        /// <param name="url_jump">跳转的网关地址</param>
        /// <param name="account">帐号</param>
        /// <param name="accountPwd">密码</param>
        /// <returns>响应报文</returns>
        public static string invokeAPI(IDictionary<string, string> @params, string url_jump, string account, string accountPwd, string server, string method, string MethodName, string filename, out string RequestUrl)
        {
            try
            {
                // With no relay given, one configured relay is picked at random; with two entries,
                // Next(0, 2) yields 0 or 1. From here on url_jump is non-null, which the Trim
                // calls below rely on.
                if (String.IsNullOrEmpty(url_jump))
                {
                    int index = ra.Next(0, urllist.Length);
                    url_jump = urllist[index];
                }
                string getParamTemp = "";
                // The configured or default router URL is kept only when the relay string is blank
                // after trimming.
                string url = System.Configuration.ConfigurationManager.AppSettings["TaobaoRouterUrl"] ?? "http://gw.api.taobao.com/router/rest";
                if (!String.IsNullOrEmpty(url_jump.Trim()))
                {
                    //添加网关参数
                    url = url_jump;
                }

                //处理参数
                string getParams = GetParams(@params);
                // Centaur fields are appended only when both account and password are non-empty;
                // the server value may be empty.
                if (!String.IsNullOrEmpty(account) && !String.IsNullOrEmpty(accountPwd))
                {
                    getParams = AddCentaurParam(getParams, accountPwd, account, server);
                }

                // Keeps the readable query from before encryption so the log lines below can show
                // it next to the request actually sent.
                getParamTemp = getParams;

                if (!String.IsNullOrEmpty(url_jump))
                {

                    // A relay carrying the NO marker is used with the marker stripped, and the
                    // query goes out as the caller's method. Any other relay switches to an
                    // encrypted POST, with the YES marker stripped if present.
                    if (url_jump.Contains("?VMEncryption=NO"))
                    {
                        url = url_jump.Replace("?VMEncryption=NO", "");
                    }
                    else
                    {
                        if (url_jump.Contains("?VMEncryption=YES"))
                        {
                            url = url_jump.Replace("?VMEncryption=YES", "");
                        }
                        else
                        {
                            url = url_jump;
                        }


                        try
                        {
                            // Overrides the caller's method so the Base64 text travels in the
                            // request body instead of the query string.
                            method = "post";
                            //尽量少改这里代码(VM加密)
                            string strPara = getParams;
                            // The query is AES-encrypted with this fixed key and Base64-encoded.
                            // The same key decrypts the response further down when rdsid is
                            // present.
                            string strKey = @"YOUR_16_BYTE_KEY";
                            byte[] strBytes = EncryptUtil.AESEncrypt(strPara, strKey);
                            getParams = Convert.ToBase64String(strBytes);
                            Log.WriteLogs(method, HideSecrets(url + "?" + strPara), MethodName, url + "?" + getParams, filename + "_VM加密", false);

                        }
                        catch (Exception ex)
                        {
                            // If encryption fails, the request falls back to GET with a freshly
                            // built query of the plain parameters, which lacks the centaur fields
                            // added above.
                            method = "get";
                            getParams = GetParams(@params);
                            Log.WriteLogs(method, HideSecrets(url + "?" + getParams), MethodName, String.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", ex.Message, ex.Source, ex.StackTrace), filename + "_VM加密_err", false);
                        }
                    }
                }
                //发送请求并且返回结果

                string reqUrl = String.Format("{0}?{1}", url, getParams);  


              
                // The out value and URLCatch get the same string; for POST it is still URL plus
                // query even though the parameters travel in the body.
                RequestUrl = reqUrl;
                URLCatch = reqUrl;

                //记录接口最后请求地址
                if (!String.IsNullOrEmpty(url_jump.Trim()) && !@params.ContainsKey("url_jump"))
                {
                    @params["url_jump"] = url_jump;
                }

                HttpWebRequest reqGET = (HttpWebRequest)WebRequest.Create(reqUrl);

                string retRet = "";
                // POST sends the body to the bare URL with a 90 second timeout; GET uses reqGET
                // with the full query and a 40 second timeout.
                if (method == "post")
                {
                    Encoding encoding = Encoding.GetEncoding("utf-8");
                    byte[] byteArray = encoding.GetBytes(getParams);
                    string strPrxoyCookies = string.Empty;
                    CookieContainer cookie = new CookieContainer();
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.CookieContainer = cookie;
                    request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Method = "POST";
                    // Turning off Expect: 100-continue sends the body with the headers instead of
                    // waiting for an interim server reply.
                    request.ServicePoint.Expect100Continue = false;
                    request.Timeout = 90000;
                    if (strPrxoyCookies.Equals(string.Empty))
                    {
                        strPrxoyCookies = request.CookieContainer.GetCookieHeader(new Uri(url));
                    }
                    else
                    {
                        request.CookieContainer.SetCookies(new Uri(url), strPrxoyCookies);
                    }
                    request.ContentLength = byteArray.Length;
                    Stream newStream = request.GetRequestStream();
                    newStream.Write(byteArray, 0, byteArray.Length);
                    newStream.Close();


                    Stream myResponseStream = request.GetResponse().GetResponseStream();
                    string retString = string.Empty;
                    using (StreamReader reader = new StreamReader(myResponseStream, Encoding.UTF8))
                    {
                        retString = reader.ReadToEnd();
                    }
                    // The response is Base64-decoded and AES-decrypted only for requests carrying
                    // rdsid. A reply that is not valid Base64 throws here and ends in the catch
                    // block, which returns empty.
                    if (@params.ContainsKey("rdsid"))
                    {
                        //解密
                        string strKey = @"YOUR_16_BYTE_KEY";
                        byte[] strBytes = Convert.FromBase64String(retString);
                        byte[] deBytes = EncryptUtil.AESDecrypt(strBytes, strKey);
                        retString = System.Text.UTF8Encoding.UTF8.GetString(deBytes);

                    }
                    myResponseStream.Close();

                    retRet = retString;


                }
                else
                {
                    reqGET.ServicePoint.Expect100Continue = false;
                    reqGET.Timeout = 40000;
                    HttpWebResponse WebResponse = (HttpWebResponse)reqGET.GetResponse();
                    Stream responseStream = WebResponse.GetResponseStream();
                    StreamReader sReader = new StreamReader(responseStream);
                    retRet = sReader.ReadToEnd();
                    sReader.Close();
                    responseStream.Close();
                    WebResponse.Close();
                }

                // Replies containing the known gateway timeout or remote error texts go to the
                // _err log; all others go to the normal log. Secret and session values are masked
                // in both.
                if (retRet.Contains("API调用服务超时") || retRet.ToLower().Contains("remote connection error") || retRet.ToLower().Contains("remote service timeout") || retRet.ToLower().Contains("remote service error"))
                {
                    Log.WriteLogs(method, HideSecrets(reqUrl + " 解码后：" + getParamTemp), MethodName, retRet, filename + "_err", false);

                }
                else
                {
                    Log.WriteLogs(method, HideSecrets(reqUrl + " 解码后：" + getParamTemp), MethodName, retRet, filename, false);
                }
                // For an rdsid request, a timeout text inside the body is replaced by a marker
                // string: a message, then $@$, the current time and a notice, ending with @$@.
                // Being non-empty, it makes RetryApi return at once without retrying.
                if (retRet.Contains("System.Net.WebException: 操作超时") && @params.ContainsKey("rdsid"))
                {
                    string time3 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    return "订单页码计算错误" + "$@$" + time3 + " 请求聚石塔服务器操作超时,请联系星联技术人员！" + "@$@";
                }
                return retRet;
            }
            catch (Exception ex)
            {
                // Only a timeout exception on a request holding both rdsid and nick gets the
                // marker string. It comes back after a one second pause, with RequestUrl set to
                // null.
                if (ex.Message.Contains("操作超时") && @params.ContainsKey("rdsid") && @params.ContainsKey("nick"))
                {
                    RequestUrl = null;
                    try
                    {
                        Log.WriteLogs(method, HideSecrets(URLCatch), MethodName, ex.ToString(), filename + "_err", false);
                        Thread.Sleep(1000);
                        string time2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        return "订单页码计算错误" + "$@$" + time2 + " 请求聚石塔服务器操作超时,请联系星联技术人员！" + "@$@";
                    }
                    catch (Exception)
                    {


                    }
                }

                // Any other failure logs the full exception against the last URL, pauses one
                // second and returns empty. RetryApi treats that as a used attempt and tries
                // again.
                Log.WriteLogs(method, HideSecrets(URLCatch), MethodName, ex.ToString(), filename + "_err", false);
                Thread.Sleep(1000);
                RequestUrl = null;
                return String.Empty;
            }
        }

        /// <summary> 请求网关
        /// </summary>
        /// <param name="req_params"></param>
        /// <param name="method"></param>
        /// <param name="MethodName"></param>
        /// <param name="secrets"></param>
        /// <param name="filename"></param>
        /// <param name="RequsetUrl"></param>
        /// <returns></returns>
        public static string Invoke(Dictionary<string, string> req_params, string method, string MethodName, string secrets, string filename, out string RequsetUrl)
        {
            string url_jump = "";


            //把聚石塔代码里对应的自定义参数取出来
            string centaur_account = string.Empty;
            string centaur_pwd = string.Empty;
            string centaur_server = string.Empty;

            // The routing and credential keys are taken out of the caller's dictionary so they are
            // neither sent as ordinary parameters nor covered by the new sign.
            if (req_params.ContainsKey("url_jump"))
            {
                url_jump = req_params["url_jump"];
                req_params.Remove("url_jump");
            }

            if (req_params.ContainsKey("centaur_account"))
            {
                centaur_account = req_params["centaur_account"];
                req_params.Remove("centaur_account");
            }

            if (req_params.ContainsKey("centaur_pwd"))
            {
                centaur_pwd = req_params["centaur_pwd"];
                req_params.Remove("centaur_pwd");
            }


            if (req_params.ContainsKey("centaur_server"))
            {
                centaur_server = req_params["centaur_server"];
                req_params.Remove("centaur_server");
            }

            //重新签名


            req_params.Remove("sign");
            // The old sign is removed first, so the new signature covers only the remaining
            // request parameters and not a stale sign value.
            req_params["sign"] = EncryptUtil.Signature(req_params, secrets, "sign");
            string RetStr = invokeAPI(req_params, url_jump, centaur_account, centaur_pwd, centaur_server, method, MethodName, filename, out RequsetUrl);

            // Puts the credentials back, as empty strings if they were absent, so RetryApi finds
            // its keys and the next Invoke can extract them again. url_jump is written back by
            // invokeAPI itself.
            if (!req_params.ContainsKey("centaur_account"))
            {
                req_params["centaur_account"] = centaur_account;
            }
            if (!req_params.ContainsKey("centaur_pwd"))
            {
                req_params["centaur_pwd"] = centaur_pwd;
            }
            if (!req_params.ContainsKey("centaur_server"))
            {
                req_params["centaur_server"] = centaur_server;
            }
            return RetStr;
        }

        /// <summary>
        /// 不停尝试连接Api直到超出尝试次数
        /// </summary>
        /// <param name="params"></param>
        /// <param name="retrymax">重试次数</param>
        /// <returns></returns>
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets, string filename, string filename2, string KeyName, out string RequsetUrl)
        {
            int retry = 0;
            string result = null;
            RequsetUrl = null;

            // The indexer throws KeyNotFoundException if any of the three credential keys is
            // missing, so callers must supply them, even as empty strings.
            string centaur_account = @params["centaur_account"].ToString();
            string centaur_pwd = @params["centaur_pwd"].ToString();
            string centaur_server = @params["centaur_server"].ToString();
            // Each pass restores the saved credentials before calling Invoke. With retrymax 3
            // there are at most three calls; with zero or less there are none, and result stays
            // null.
            while (retry < retrymax)
            {
                @params["centaur_account"] = centaur_account;
                @params["centaur_pwd"] = centaur_pwd;
                @params["centaur_server"] = centaur_server;

                result = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl);  // 请求网关 ，参数是聚石塔对应的账号密码
                if (!String.IsNullOrEmpty(result))
                {
                    //超出API限制次数重新尝试
                    if (result.Contains("accesscontrol.limited-by-api-access-count"))
                    {
                        // A rate-limit reply waits a random 60 to just under 120 seconds before
                        // the next attempt. If it was the last attempt, that reply text is what
                        // gets returned.
                        Random retryTime = new Random();
                        int sleepTime = retryTime.Next(60000, 120000);
                        Thread.Sleep(sleepTime);
                    }
                    else
                    {
                        return result;

                    }
                }
                retry++;
            }
            // Once all attempts have failed with an empty result, one record goes to filename2
            // with the final flag set. It holds either the whole parameter string with secrets
            // masked or, when KeyName is given, only that key's value.
            if (String.IsNullOrEmpty(result) || String.IsNullOrEmpty("请求聚石塔服务器操作超时"))
            {
                string ts = null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    ts = HideSecrets(GetParams(@params));
                }
                else
                {
                    @params.TryGetValue(KeyName, out ts);
                }
                Log.WriteLogs(method, "", MethodName, ts, filename2, true);
            }

            return result;
        }




        /// <summary>
        /// Joins the pairs in the dictionary's enumeration order as key=value, with raw keys and
        /// UTF-8 URL-encoded values. The counter adds &amp; after every pair but the last, so three
        /// pairs give a=1&amp;b=2&amp;c=3, and an empty dictionary gives an empty string.
        /// </summary>
        public static string GetParams(IDictionary<string, string> @params)
        {
            int i = 1;
            StringBuilder sb = new StringBuilder();
            foreach (string s in @params.Keys)
            {
                string sValue = System.Web.HttpUtility.UrlEncode(@params[s], System.Text.Encoding.UTF8);
                sb.Append(s).Append("=").Append(sValue);

                if (i++ < @params.Keys.Count) sb.Append("&");
            }

            return sb.ToString();
        }

        private static string HideSecrets(string text)
        {
            // Masks whatever follows secrets= or session= up to the next & or whitespace;
            // a=1&session=abc&b=2 becomes a=1&session=***&b=2. Null or empty input comes back
            // unchanged.
            if (String.IsNullOrEmpty(text)) return text;
            return Regex.Replace(text, @"(?<=\b(secrets|session)=)[^&\s]*", "***");
        }

        /// <summary>
        /// URL的GET请求参数可自定义格式(为用于鞋库请求网络请求特制)
        /// </summary>
        /// <param name="strGetParams">GET请求参数</param>
        /// <param name="centaur_pwd">身份验证密钥</param>
        /// <param name="centaur_zendazo">身份验证账号</param>
        /// <returns>添加身份验证之后请求的GET请求参数</returns>
        private static string AddCentaurParam(string strGetParams, string centaur_pwd, string centaur_zendazo, string centaur_server)
        {
            // Appends the account as centaur_zendazo and then the server, and splits the whole
            // query back into pairs so Signature can sign them with the password as key. Values
            // stay in their URL-encoded form in that dictionary, and a repeated key keeps its last
            // value. centaur_time is appended after signing, so centaur_sign does not cover it.
            StringBuilder sb = new StringBuilder();
            sb.Append(strGetParams).Append("&");
            sb.Append("centaur_zendazo").Append("=").Append(centaur_zendazo).Append("&");
            sb.Append("centaur_server").Append("=").Append(centaur_server);

            string strTemp = sb.ToString();

            string[] arrTemp = strTemp.Split('&');

            Dictionary<string, string> dicTemp = new Dictionary<string, string>();
            for (int i = 0; i < arrTemp.Length; i++)
            {
                // Each segment is expected to contain an =; only the text between the first = and
                // any second one is kept as the value.
                string[] s = arrTemp[i].Split('=');
                dicTemp[s[0]] = s[1];
            }

            string strSign = TaobaoJsonRestClient.Signature(dicTemp, centaur_pwd, "sign");

            sb.Append("&").Append("centaur_sign").Append("=").Append(strSign).Append("&");
            sb.Append("centaur_time").Append("=").Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            return sb.ToString();
        }

        /// <summary>
        /// 签名算法
        /// </summary>
        /// <param name="params">需要签名的参数</param>
        /// <param name="secrets">密钥</param>
        /// <returns>加密后的对象</returns>
        public static string Signature(IDictionary<string, string> @params, string secrets, string signName)
        {
            // A null dictionary gives null. Otherwise the pairs are sorted by key with the default
            // string comparer, and the text secret + k1v1 + k2v2 ... + secret is built; {b:2, a:1}
            // with secret S gives Sa1b2S. That text is AES-encrypted with the secret as key,
            // Base64-encoded and hashed to MD5 hex. Any failure in these steps surfaces as a
            // generic sign error without the inner exception.
            string result = null;
            if (@params == null) { return result; }
            string appKey = secrets;
            IDictionary<string, string> sortedParams = new SortedList<string, string>();

            foreach (KeyValuePair<string, string> param in @params)
            {
                sortedParams.Add(param.Key, param.Value);
            }

            var paramEnum = sortedParams.Keys.GetEnumerator();
            StringBuilder sb = new StringBuilder(appKey);

            while (paramEnum.MoveNext())
            {
                string key = paramEnum.Current;
                string value = sortedParams[key];
                sb.Append(key).Append(value);
            }
            sb.Append(appKey);

            try
            {
                byte[] strBytes = EncryptUtil.AESEncrypt(sb.ToString(), appKey);
                string str = Convert.ToBase64String(strBytes);
                result = EncryptUtil.Md5Hex(str);
            }
            catch (Exception)
            {
                throw new Exception("sign error !");             
            }

            return result;
        }
    }




}
