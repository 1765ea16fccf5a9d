using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using Zendazo.TaoBao.FenXiao;
using ElraTec;

using System.Web;

using System.Data;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace ElraTec
{
    public class TradeRelease : ZendazoDataCheck
    {
        private string secrets = string.Empty;
        private string app_key = string.Empty;
        private string seller_nick = string.Empty;
        private string session = string.Empty;
        private string url_jump = string.Empty;

        private string isInvalidKey = string.Empty;
        private string centaur_account = string.Empty;
        private string centaur_pwd = string.Empty;
        private string centaur_server = string.Empty;

        private bool flag = true;
        private bool isGoods = false;

        public Dictionary<string, string> TradeReleaseInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "订单全链路", runbatch);
            Dictionary<string, string> rows = Init.InitTradeReleaseList(dr);

            rows.TryGetValue("secrets", out this.secrets);
            rows.TryGetValue("app_key", out this.app_key);
            rows.TryGetValue("seller_nick", out this.seller_nick);
            rows.TryGetValue("session", out this.session);
            rows.TryGetValue("url_jump", out this.url_jump);
            rows.TryGetValue("centaur_account", out this.centaur_account);
            rows.TryGetValue("centaur_pwd", out this.centaur_pwd);
            rows.TryGetValue("centaur_server", out this.centaur_server);

            return rows;
        }
        public Dictionary<string, string> GetReq_parms()
        {
            Dictionary<string, string> req_params = new Dictionary<string, string>();
            req_params.Add("secrets", this.secrets);
            req_params.Add("app_key", this.app_key);
            req_params.Add("session", this.session);
            req_params.Add("centaur_account", this.centaur_account);
            req_params.Add("centaur_pwd", this.centaur_pwd);
            req_params.Add("centaur_server", this.centaur_server);
            if (!string.IsNullOrEmpty(this.url_jump))
                req_params.Add("url_jump", this.url_jump);
            return req_params;
        }
        public DataSet TradeReleaseInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            //读配置
            TradeReleaseInit(dr, runbatch);

            filepath1 = this.filepath;
            errmsg = string.Empty;

            this.retryMax = 5;
            string requsetUrl = string.Empty;
            StringBuilder sb = new StringBuilder();
            DataTable indt = new DataTable();
            
            try
            {
                if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
                {
                    indt = upData.Tables[0];
                    for (int i = 0; i < indt.Rows.Count; i++)
                    {
                        string status = string.Empty;
                        string responseXml = string.Empty;
                        DataRow fdr = indt.Rows[i];
                        string tradenum = fdr["外部平台单号"].ToString();
                        string oidnum = fdr["外部平台子单号"].ToString();
                        string platformStatus = fdr["平台状态"].ToString();
                        DateTime actionTime;
                        string actionTime_s = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        if (DateTime.TryParse(fdr["操作时间"].ToString(), out actionTime))
                        {
                            actionTime_s = actionTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        string kefuid = fdr["客服ID"].ToString();
                        long tidValue;
                        string tidJson = long.TryParse(tradenum, out tidValue)
                            ? tidValue.ToString()
                            : "\"" + HttpUtility.JavaScriptStringEncode(tradenum) + "\"";
                        string content = string.Format("{{\"tid\":{0},\"order_ids\":\"{1}\",\"status\":\"{2}\",\"action_time\":\"{3}\",\"seller_nick\":\"{4}\"}}", tidJson, HttpUtility.JavaScriptStringEncode(oidnum), HttpUtility.JavaScriptStringEncode(platformStatus), HttpUtility.JavaScriptStringEncode(actionTime_s), HttpUtility.JavaScriptStringEncode(this.seller_nick));
                        Dictionary<string, string> req_params = GetReq_parms();
                        req_params.Add("method", "taobao.tmc.message.produce");
                        req_params.Add("topic", "taobao_jds_TradeTrace");
                        req_params.Add("content", content);

                        sb.Append(TaobaoJsonRestClient.RetryApi(req_params, "", "taobao.tmc.message.produce", this.retryMax, this.secrets, this.filename, null, null, out responseXml, out this.isInvalidKey));
                        if (sb.Length > 10)
                        {
                            string responseData = sb.ToString();
                            sb.Remove(0, sb.Length);
                            if (responseData.Contains("error_response"))
                            {
                                if (responseData.Contains("sub_code"))
                                {
                                    status = this.GetXMLNodeValue(responseData, "sub_code");
                                    errmsg = this.GetXMLNodeValue(responseData, "sub_msg");
                                }
                                else
                                {
                                    status = this.GetXMLNodeValue(responseData, "code");
                                    errmsg = this.GetXMLNodeValue(responseData, "msg");
                                }
                            }
                            else if (responseData.Contains("is_success"))
                            {
                                status = this.GetXMLNodeValue(responseData, "is_success");
                                if (status == "true")
                                {
                                    status = "订单全链路成功";
                                }
                                else
                                {
                                    status = "订单全链路失败";
                                }
                            }
                            else
                            {
                                status = "订单全链路失败：无is_success节点";
                            }
                        }
                        else
                        {
                            status = errmsg = "taobao.tmc.message.produce接口调用错误";
                        }
                        fdr["操作结果"] = status;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\订单全链路bug.log", false);
            }

            return upData;
        }
        public string GetXMLNodeValue(string responseXML, string nodeName)
        {
            string strVal = string.Empty;
            XmlNodeList nodeList = GetNodeList(responseXML, nodeName);
            if (nodeList.Count > 0)
            {
                strVal = nodeList[0].InnerText;
            }
            else
            {
                strVal = "没有找到节点";
            }
            return strVal;
        }
    }
    public class TaobaoJsonRestClient : ZendazoDataCheck
    {
        //加密秘钥

        private const string keys = "REPLACE_WITH_KEY"; 
        // appSettings ElraTec.RelayUrls (comma list) points the relays at another host.
        private static string[] urllist = (System.Configuration.ConfigurationManager.AppSettings["ElraTec.RelayUrls"] ?? "http://vm85.gateway.example/restrds/api.aspx,http://vm98.gateway.example/restrds/api.aspx").Split(',');
        private static Random ra = null;
        static TaobaoJsonRestClient() 
        {
            ra = new Random();
        }
        private static string HideSecrets(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Regex.Replace(text, "(^|[?&：\\s])(secrets|session)=[^&\\s]*", "$1$2=***");
        }
        public static string invokeAPI(IDictionary<string, string> @params, string url_jump, string account, string accountPwd, string server, string method, string MethodName, string filename, out string RequestUrl)
        {
            string RequestData = "";
            string Input = "";
            string content = "";
            try
            {
                if (string.IsNullOrEmpty(url_jump))
                {
                    //取随机值
                    int ram = ra.Next(0, urllist.Length);
                    url_jump = urllist[ram];
                }
                string strUrl = System.Configuration.ConfigurationManager.AppSettings["TaobaoRouterUrl"] ?? "http://gw.api.taobao.com/router/rest";
                StringBuilder query = new StringBuilder();
                string strGetParams = GetParams(@params);
                Input = strGetParams;
                //加集成版参数
                if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(accountPwd))
                {
                    strGetParams = AddCentaurParam(strGetParams, accountPwd, account, server);
                }

                //了解新的URL
                if (!string.IsNullOrEmpty(url_jump))
                {
                    if (url_jump.Contains("?VMEncryption=NO"))
                    {
                        strUrl = url_jump.Replace("?VMEncryption=NO", "");
                    }
                    else
                    {
                        if (url_jump.Contains("?VMEncryption=YES"))
                        {
                            strUrl = url_jump.Replace("?VMEncryption=YES", "");
                        }
                        else
                        {
                            strUrl = url_jump;
                        }
                        //VM服务的要加密
                        try
                        {
                            method = "post";
                            string src = strGetParams;
                         
                            byte[] ret = EncryptUtil.AESEncrypt(src, keys);
                            strGetParams = Convert.ToBase64String(ret);
                            Log.WriteLogs(method + "4", HideSecrets(strUrl + "?" + src), MethodName, strUrl + "?" + strGetParams, filename + "_VM加密", false);
                        }
                        catch (Exception e2)
                        {
                            method = "get";
                            strGetParams = GetParams(@params);
                            Log.WriteLogs(method + "5", HideSecrets(strUrl + "?" + strGetParams), MethodName, string.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", e2.Message, e2.Source, e2.StackTrace), filename + "_VM加密_err", false);
                        }
                    }
                }
                string responseText = "";
                string url = string.Format("{0}?{1}", strUrl, strGetParams);
                RequestUrl = url;
                RequestData = url;
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(url);
                if (!string.IsNullOrEmpty(url_jump) && !@params.ContainsKey("url_jump"))
                {
                    @params["url_jump"] = url_jump;
                }
                if (method == "post")
                {
                    Encoding encoding = Encoding.GetEncoding("utf-8");
                    byte[] data = encoding.GetBytes(strGetParams);
                    string cookies = string.Empty;
                    CookieContainer cookieContainer = new CookieContainer();
                    HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(strUrl);
                    myRequest.CookieContainer = cookieContainer;
                    myRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                    myRequest.ContentType = "application/x-www-form-urlencoded";
                    myRequest.Method = "POST";
                    myRequest.ServicePoint.Expect100Continue = false;
                    myRequest.Timeout = 90000;
                    if (cookies.Equals(string.Empty))
                    {
                        cookies = myRequest.CookieContainer.GetCookieHeader(new Uri(strUrl));
                    }
                    else
                    {
                        myRequest.CookieContainer.SetCookies(new Uri(strUrl), cookies);
                    }
                    myRequest.ContentLength = data.Length;
                    Stream newStream = myRequest.GetRequestStream();
                    newStream.Write(data, 0, data.Length);
                    newStream.Close();
                    Stream responseStream = myRequest.GetResponse().GetResponseStream();
                    using (StreamReader sr = new StreamReader(responseStream, Encoding.UTF8))
                    {
                        content = sr.ReadToEnd();
                    }
                    string decoded = "";
                    string rdsid = null;
                    @params.TryGetValue("rdsid", out rdsid);
                    if (!string.IsNullOrEmpty(rdsid) && (rdsid != "0") && (rdsid != "9999"))
                    {
                        string SecretKey = keys;
                        byte[] buffer = Convert.FromBase64String(content);
                        byte[] output = EncryptUtil.AESDecrypt(buffer, SecretKey);
                        decoded = Encoding.UTF8.GetString(output);
                    }
                    else
                    {
                        decoded = content;
                    }
                    responseStream.Close();
                    responseText = decoded;
                }
                else
                {
                    webReq.ServicePoint.Expect100Continue = false;
                    webReq.Timeout = 40000;
                    HttpWebResponse webRep = (HttpWebResponse)webReq.GetResponse();
                    Stream resStream = webRep.GetResponseStream();
                    StreamReader reader = new StreamReader(resStream);
                    responseText = reader.ReadToEnd();
                    reader.Close();
                    resStream.Close();
                    webRep.Close();
                }
                int ms = 1000;
                if (responseText.Contains("error_response") && responseText.Contains("This ban will last for") && MethodName.Contains("taobao.item.quantity.update"))
                {
                    ms = getLimitedData(responseText, filename, strUrl, MethodName);
                    Log.WriteLogs(method + "10", HideSecrets(url + " 解码后：" + Input), MethodName, responseText, filename + "_err", false);
                    System.Threading.Thread.Sleep(ms*1000);
                }
                if (responseText.Contains("API调用服务超时") || responseText.ToLower().Contains("remote connection error") || responseText.ToLower().Contains("remote service timeout") || responseText.ToLower().Contains("remote service error"))
                {
                    Log.WriteLogs(method + "6", HideSecrets(url + " 解码后：" + Input), MethodName, responseText, filename + "_err", false);
                }
                else
                {
                    Log.WriteLogs(method + "7", HideSecrets(url + " 解码后：" + Input),
                        MethodName, responseText, filename, false);
                }

                if ((responseText.Contains("System.Net.WebException: 操作超时") && @params.ContainsKey("rdsid")) || responseText.Contains("认证失效"))
                {
                    string errorxml = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    return "订单页码计算错误$@$" + errorxml + " 请求聚石塔服务器操作超时,请联系云途技术人员！@$@";
                }

                return responseText;
            }
            catch (Exception exception)
            {
                if ((exception.Message.Contains("操作超时") && @params.ContainsKey("rdsid")) && @params.ContainsKey("rdsid"))
                {
                    RequestUrl = null;
                    try
                    {
                        Log.WriteLogs(method + "8", HideSecrets(RequestData + " 解码后：" + Input), MethodName, string.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", exception.Message, exception.Source, exception.StackTrace), filename, false);
                        System.Threading.Thread.Sleep(1000);
                        string errorxml = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        return "订单页码计算错误$@$" + errorxml + " 请求聚石塔服务器操作超时,请联系云途技术人员！@$@";
                    }
                    catch (Exception)
                    {
                    }
                }
                Log.WriteLogs(method + "9", content, MethodName, string.Format("Message:\r\n{0}\r\nSource:\r\n{1}\r\nStackTrace:\r\n{2}", exception.Message, exception.Source, exception.StackTrace), filename, false);
                System.Threading.Thread.Sleep(1000);
                RequestUrl = null;
                return "";
            }
        }
        //根据API名称和参数，生成URL链接
        public static string Invoke(Dictionary<string, string> req_params, string method, string MethodName, string secrets, string filename, out string RequsetUrl)
        {


            string url_jump = "";
            if (req_params.ContainsKey("url_jump"))
            {
                url_jump = req_params["url_jump"];
                req_params.Remove("url_jump");
            }
            string account = string.Empty;
            if(req_params.ContainsKey("centaur_account"))
            {
                account = req_params["centaur_account"];
                req_params.Remove("centaur_account");
            }
            string accountPwd = string.Empty;
            if (req_params.ContainsKey("centaur_pwd"))
            {
                accountPwd = req_params["centaur_pwd"];
                req_params.Remove("centaur_pwd");
            }
            string server = string.Empty;
            if (req_params.ContainsKey("centaur_server"))
            {
                server = req_params["centaur_server"];
                req_params.Remove("centaur_server");
            }
            req_params.Remove("sign");
            string sign = EncryptUtil.Signature(req_params, secrets, "sign");
            req_params.Add("sign", sign);
            string content = invokeAPI(req_params, url_jump, account, accountPwd, server, method, MethodName, filename, out RequsetUrl);
            if (!req_params.ContainsKey("centaur_account"))
            {
                req_params.Add("centaur_account", account);
            }
            if (!req_params.ContainsKey("centaur_pwd"))
            {
                req_params.Add("centaur_pwd", accountPwd);
            }
            if (!req_params.ContainsKey("centaur_server"))
            {
                req_params.Add("centaur_server", server);
            }
            return content;
        }
        public static string RetryApi(Dictionary<string, string> @params, string method, string MethodName, int retrymax, string secrets,
                                string filename, string filename2, string KeyName, out string RequsetUrl, out string isInvalidKey)
        {
            int retriedCount = 0;
            string ret = null;
            RequsetUrl = null;
            bool retSwitch = true;
            string ErrMsg = "";
            isInvalidKey = string.Empty;
            // EldaDor_TaoBao's callers hold no relay account: without centaur_* the call goes out unsigned for the relay.
            string account = @params.ContainsKey("centaur_account") ? @params["centaur_account"] : string.Empty;
            string accountPwd = @params.ContainsKey("centaur_pwd") ? @params["centaur_pwd"] : string.Empty;
            string server = @params.ContainsKey("centaur_server") ? @params["centaur_server"] : string.Empty;
            while ((retriedCount < retrymax) && retSwitch)
            {
                @params["centaur_account"] = account;
                @params["centaur_pwd"] = accountPwd;
                @params["centaur_server"] = server;
                ret = Invoke(@params, method, MethodName, secrets, filename, out RequsetUrl);
                retSwitch = Error.ErrTran(ret, MethodName, out ErrMsg, out isInvalidKey);
                //防止长达10秒的操作超时卡住路由
                if ((ret.Length < 50) && ret.ToString().Contains("<!--top"))
                {
                    retSwitch = true;
                    retrymax = 2;
                    ret = string.Empty;
                    if (@params.ContainsKey("nick"))
                        @params.Remove("nick");
                    if (@params.ContainsKey("rdsid"))
                        @params.Remove("rdsid");
                }
                retriedCount++;
            }
            //重试后仍失败且返回值不为空记录日志
            if ((!string.IsNullOrEmpty(ret)) && retSwitch)
            {
                //不是空的请求，记录请求的结果
                //大object接口出现top回参的情况
                if ((!string.IsNullOrEmpty(filename2)) && ret.Contains("error_response"))
                {
                    string Input1 = null;

                    if (string.IsNullOrEmpty(KeyName))
                    {
                        Input1 = GetParams(@params);
                    }
                    else
                    {
                        @params.TryGetValue(KeyName, out Input1);
                    }
                    Log.WriteLogs(method, "", MethodName, Input1, filename2, true);
                }
                else if ((!string.IsNullOrEmpty(filename2)) && ret.Contains("@$@") && @params.ContainsKey("rdsid"))
                {
                    string Input1 = null;

                    if (string.IsNullOrEmpty(KeyName))
                    {
                        Input1 = GetParams(@params);
                    }
                    else
                    {
                        @params.TryGetValue(KeyName, out Input1);
                    }
                    Log.WriteLogs(method, "", MethodName, Input1, filename2 + "rds", true);
                }
            }
            return ret;
        }
        public static string GetParams(IDictionary<string, string> @params)
        {
            IEnumerator<string> enumerator = @params.Keys.GetEnumerator();
            StringBuilder builder = new StringBuilder();
            int num = 0;
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                string encodedValue = HttpUtility.UrlEncode(@params[current], Encoding.UTF8);
                builder.Append(current).Append("=").Append(encodedValue);
                if (num != (@params.Keys.Count - 1))
                {
                    builder.Append("&");
                }
                num++;
            }
            return builder.ToString();
        }
        private static string AddCentaurParam(string strGetParams, string centaur_pwd, string centaur_zendazo, string centaur_server)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(strGetParams).Append("&");

            builder.Append("centaur_zendazo").Append("=").Append(centaur_zendazo).Append("&");
            builder.Append("centaur_server").Append("=").Append(centaur_server);
            

            string[] temp = builder.ToString().Split('&');

            Dictionary<string, string> strs = new Dictionary<string, string>();
            for (int i = 0; i < temp.Length; i++)
            {
                string[] temp1 = temp[i].Split('=');
                strs[temp1[0]] = temp1[1];
            }
            string sign = Signature(strs, centaur_pwd, "sign");

            builder.Append("&").Append("centaur_sign").Append("=").Append(sign).Append("&");
            builder.Append("centaur_time").Append("=").Append(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            return builder.ToString();
        }

        public static string Signature(IDictionary<string, string> @params, string secrets, string signName)
        {
            string sign = null;
            if (@params != null)
            {
                string secret = secrets;
                IDictionary<string, string> dictionary = new SortedList<string, string>();
                foreach (KeyValuePair<string, string> pair in @params)
                {
                    dictionary.Add(pair.Key, pair.Value);
                }
                IEnumerator<string> enumerator = dictionary.Keys.GetEnumerator();
                StringBuilder builder = new StringBuilder(secret);
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    string value = dictionary[current];
                    builder.Append(current).Append(value);
                }
                builder.Append(secret);
                try
                {
                    byte[] ret = EncryptUtil.AESEncrypt(builder.ToString(), secrets);
                    string encoded = Convert.ToBase64String(ret);
                    sign = EncryptUtil.Md5Hex(encoded);
                }
                catch (Exception)
                {
                    throw new Exception("sign error !");
                }
            }
            return sign;
        }
        public static int getLimitedData(string RequestData, string filename, string url, string method)
        {
            int ss = 60;
            string sub_msg = string.Empty;
                         string dd = string.Empty;
            try
            {

                XmlNodeList nodeList = GetNodeList(RequestData, "error_response");
                foreach (XmlNode item in nodeList)
                {
                    if (item.SelectSingleNode("sub_msg") != null)
                    {
                        sub_msg = item.SelectSingleNode("sub_msg").InnerText;
                        if (sub_msg.Contains("This ban will last for"))
                        {
                            //sub_msg默认为This ban will last for *** seconds
                            dd = sub_msg.Substring(23).Split(' ')[0];
                            ss = Convert.ToInt32(string.IsNullOrEmpty(dd) ? "1" : dd);
                        }
                    }

                }
            }
            catch(Exception)
            {
                Log.WriteLogs(method + "11", url, method, RequestData, filename + "_err", false);
            }
            return ss;

        }
    }
}
