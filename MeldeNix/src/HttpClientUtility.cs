/*
 * Sends form-encoded HTTP POST requests to carrier endpoints for tracking numbers and orders and
 * returns the raw response text. Each method builds its own body and signature from the caller's
 * message and credentials. Every method catches all exceptions, writes an error log to a carrier
 * subfolder of AppConfiger.LogsDir and returns an empty string, so "" means failure, and
 * AppConfiger.Type and the user names should be ready before a call. InvokeAPI, GetParams and
 * RetryApi instead put parameters in the URL query with an empty body, and RetryApi repeats
 * InvokeAPI until it gets text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web;
using System.Web.Security;


namespace MeldeNix
{

    /// <summary>
    /// 快递HTTP 客户端访问类
    /// </summary>
    public class HttpClientUtility
    {

        /// <summary>
        /// 获取顺丰获取单号逻辑  
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="context">请求报文</param>
        /// <param name="signature">验证签名</param>
        /// <returns></returns>
        public static string AssignedNumSF(string requestUrl, string context,string signature)
        {
            string s = string.Empty;
            try
            {
                // The message is URL-encoded for transport, but the digest covers the raw message
                // followed by signature and is appended without URL encoding.
                string data = "logistics_interface=" + HttpUtility.UrlEncode(context) + "&data_digest=" + Encryption.Md5Base64(context+ signature,"UTF-8");
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off asks for the connection to close after this single
                // exchange.
                req.ProtocolVersion = System.Net.HttpVersion.Version10;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                // ContentLength is the UTF-8 byte count, which exceeds data.Length whenever the
                // text has non-ASCII characters; it must match the bytes written to the request
                // stream.
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                // The reply is decoded as UTF-8 no matter what charset the response's Content-Type
                // header names.
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
              
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "请求顺丰的获取单号接口异常:", err.Message+";报文:"+context);
            }
            return s;
        }


        /// <summary>
        /// 获取顺丰路程结果
        /// </summary>
        /// <param name="searchUrl">请求地址</param>
        /// <param name="customerId">订单编号</param>
        /// <param name="checkword">校验码</param>
        /// <returns></returns>
        public static string GetSFResult(string searchUrl, string customerId, string checkword)
        {
            string s = string.Empty;
            try
            {
                // Neither value is URL-encoded, so both must be free of '&', '=', '+' and other
                // characters with form meaning.
                string data = "checkword=" + checkword + "&orderid=" + customerId;
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(searchUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ProtocolVersion = System.Net.HttpVersion.Version10;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();

            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "请求顺丰的查询接口异常:", err.Message);
            }
            return s;
        }

        /// <summary>
        /// 获取京东快递单号
        /// </summary>
        public static string InvokeAPI(IDictionary<string, string> @params, string method,string url, string title)
        {
            try
            {
                // Parameters from GetParams follow url directly, and method is appended raw after
                // '&'. So url must already end where a query can begin, and method must be a ready
                // "name=value" pair. Example: a url ending in '?' with params {a: "1"} and method
                // "m=x" gets "a=1&m=x" appended.
                string Url =  url + GetParams(@params) + "&" + method;
                var request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // Everything travels in the query string, so the POST body is empty.
                request.ContentLength = 0;
                // 30000 ms bounds the wait in GetResponse.
                request.Timeout = 30000;
                var response = (HttpWebResponse)request.GetResponse();
                var stream = response.GetResponseStream();
                var sr = new StreamReader(stream);
                var text = sr.ReadToEnd();
                sr.Close();
                stream.Close();
                response.Close();
                // A successful call writes two operation-log entries: the title with the method
                // pair, then the title marked as a result with the raw reply.
                LogManager.WriteOperateLog(title, method, AppConfiger.LogsDir+"\\JD");
                LogManager.WriteOperateLog(title+"→返回结果:",text, AppConfiger.LogsDir + "\\JD");
                return text;
            }
            catch(Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "请求京东接口异常:", err.Message);
                // Any failure, including a timeout or a non-success HTTP status (GetResponse
                // throws a WebException for those), returns "", which RetryApi counts as a failed
                // try.
                return "";
            }
            
        }

     
        public static string RetryApi(Dictionary<string, string> @params, string url, string method, int retrymax,string KeyName, string title)
        {
            int previousTimes = 0;
            string str = null;
            // Note that this takes url before method, the reverse of InvokeAPI. Because this is a
            // do-while loop, InvokeAPI runs at least once even when retrymax is 0 or negative. The
            // loop stops at the first non-empty text or after retrymax calls. Example: retrymax 3
            // with two empty replies and then text makes three calls.
            do
            {
                str = InvokeAPI(@params, method, url, title);
                previousTimes++;
            } while ((previousTimes < retrymax) && string.IsNullOrEmpty(str));
            // When every try came back empty, this block changes the caller's dictionary. Without
            // KeyName, it splits method on '=' and adds that pair; Add throws if the key already
            // exists, and strArray[1] throws if method has no '='. Neither exception is caught
            // here.
            if (string.IsNullOrEmpty(str))
            {
                string newAddress = null;
                if (string.IsNullOrEmpty(KeyName))
                {
                    string[] strArray = method.Split(new char[] { '=' });
                    @params.Add(strArray[0].ToString(), strArray[1].ToString());
                    newAddress = GetParams(@params);
                }
                else
                {
                    @params.TryGetValue(KeyName, out newAddress);
                }

            }
            // InvokeAPI never returns null, so this is "" when all tries failed.
            return str;
        }


        public static string GetParams(IDictionary<string, string> @params)
        {
            // Walks the keys in the dictionary's enumeration order; values are URL-encoded as
            // UTF-8, with space becoming '+', while keys are written as they are. Example: {a: "x
            // y", b: "1"} yields "a=x+y&b=1".
            IEnumerator enumerator = @params.Keys.GetEnumerator();
            StringBuilder builder = new StringBuilder();
            int num = 0;
            while (enumerator.MoveNext())
            {
                string current = (string)enumerator.Current;
                string encodedValue = System.Web.HttpUtility.UrlEncode(@params[current], Encoding.UTF8);
                // A key named charset writes no name=value text, but num still counts it when
                // placing separators.
                if (current != "charset")
                {
                    builder.Append(current).Append("=").Append(encodedValue);
                }
                // Separators go by position: '&' follows every key except the last one enumerated,
                // so none trails the result.
                if (num != (@params.Keys.Count - 1))
                {
                    builder.Append("&");
                }
                num++;
            }
            return builder.ToString();
        }

        /// <summary>
        /// 获取韵达接口
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="context">请求报文</param>
        public static string GetYDResult(string requestUrl, string context,string checkId,string password,string dataType)
        {
           
            string s = string.Empty;
            try
            {
                // The message is sent as Base64 of its UTF-8 bytes, and the validation hash covers
                // that Base64 text, not the raw message.
                string requestData = Convert.ToBase64String(Encoding.GetEncoding("UTF-8").GetBytes(context));
                // HashPasswordForStoringInConfigFile gives MD5 as upper-case hex, which is lowered
                // here; its input is the Base64 text, then checkId, then password.
                string validation = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(requestData+checkId+password, "MD5").ToLower();

                // Only xmldata is URL-encoded, since Base64 can contain '+', '/' and '='; checkId,
                // dataType and the hex validation are placed raw, and version is fixed at 1.0.
                string data = "partnerid=" + checkId + "&version=1.0&request=" + dataType + "&xmldata=" + HttpUtility.UrlEncode(requestData) + "&validation=" + validation;
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ProtocolVersion = System.Net.HttpVersion.Version10;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YD", "请求韵达的获取单号接口异常:", err.Message);
            }
            return s;
        }




        /// <summary>
        ///  获取ZJS面单逻辑
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="context">请求报文</param>
        /// <returns></returns>
        public static string AssignedNumZJS(string requestUrl, string context)
        {
            string s = string.Empty;
            try
            {
                // Here the message enters the form unencoded, and the digest is Encryption.MD5 of
                // the message alone with no key appended, so characters such as '&' or '+' in it
                // would change how the form is parsed.
                string data = "logistics_interface=" + context + "&data_digest=" + Encryption.MD5(context);
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ProtocolVersion = System.Net.HttpVersion.Version10;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
            
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZJS", "请求宅急送的获取单号接口异常:", err.Message + ";报文:" + context);
            }
            return s;
        }

        /// <summary>
        ///  上传ZJS订单信息逻辑
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="context">请求报文</param>
        /// <returns></returns>
        public static string AssignedNumZJS(string requestUrl, string context, string updateContext, string zjsNumber,string password,string signature)
        {
            string s = string.Empty;
            try
            {


                // updateContext is spliced in raw right after the zjsNumber value, so any further
                // fields it carries must begin with '&' and already be encoded. context is not
                // sent at all; it only feeds Encryption.GetVerifyData together with the number,
                // password and signature.
                string data = "clientFlag=" + zjsNumber + updateContext + "&verifyData=" + Encryption.GetVerifyData(zjsNumber, password, signature, context); 
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ProtocolVersion = System.Net.HttpVersion.Version10;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();

            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZJS", "请求宅急送的上传订单信息接口异常:", err.Message + ";报文:" + context);
            }
            return s;
        }


        /// <summary>
        /// 获取圆通逻辑
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="xml">请求报文</param>
        /// <param name="clientId">客户编号</param>
        /// <param name="password">密码</param>
        /// <returns></returns>
        public static string AssignedNumYTO(string requestUrl, string xml, string clientId, string password)
        {
            string s = "";
            try
            {
                // The form carries the URL-encoded UTF-8 bytes of the XML, while the digest in the
                // next step covers the raw xml followed by password; type is fixed to online and
                // clientId goes in unencoded.
                string _xml = HttpUtility.UrlEncode(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(xml));

                string data = "logistics_interface=" + _xml + "&data_digest=" + Encryption.Md5Base64(xml + password, "UTF-8") + "&type=online&clientId=" + clientId;

                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                // No ProtocolVersion is set, so this request keeps the HttpWebRequest default of
                // HTTP/1.1, unlike the SF, YD, ZJS and HTKY calls.
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YTO", "请求圆通接口异常:", err.Message + ";报文:" + xml);
            }
            return s;
        }

        /// <summary>
        /// 获取百世汇通接口逻辑
        /// </summary>
        public static string AssignedNumHTKY(string requestUrl, string context,string parternID,string parternKey)
        {
            string s = string.Empty;
            try
            {
                // Every field, the digest included, is URL-encoded. serviceType is fixed, and the
                // digest is Encryption.Md5Base64_HTKY over the raw message followed by parternKey.
                // msgId is a new Guid on each call, so repeated calls never share an id.
                string data = "bizData=" + HttpUtility.UrlEncode(context) + "&serviceType=BillPrintRequest&parternID=" + HttpUtility.UrlEncode(parternID) + "&digest=" + HttpUtility.UrlEncode(Encryption.Md5Base64_HTKY(context+parternKey,"utf-8")) + "&msgId=" + HttpUtility.UrlEncode(Guid.NewGuid().ToString());
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ProtocolVersion = System.Net.HttpVersion.Version10;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
                // The full signed body is logged only after a reply was read; a failed call logs
                // just the message through the catch.
                LogManager.WriteOperateLog("请求百世汇通接口,EDB签名日志信息:", data, AppConfiger.LogsDir + "\\HTKY");

            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\HTKY", "请求百世汇通接口异常:", err.Message + ";报文:" + context);
            }
            return s;
        }

      
        /// <summary>
        /// 中通获取方法
        /// 兼容原有+新的方法
        /// </summary>
        public static string AssignedNumZTO(string requestUrl, string json, string clientId, string password,string bz)
        {
            string s = "";
            string style = "json";
            string func = string.Empty; 
            // bz "0" selects mail.apply; any other value, null included, selects
            // order.batch_submit.
            if (bz == "0")
            {
                func = "mail.apply";
            }
            else
            {
                func = "order.batch_submit";
            }
            try
            {
                // The same local-time string is both sent and signed, so it is produced once and
                // reused for both.
                string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The JSON is trimmed before Base64 encoding, so leading or trailing whitespace
                // reaches neither the server nor the signature.
                string content = Convert.ToBase64String(Encoding.GetEncoding("UTF-8").GetBytes(json.Trim()));
                byte[] temp = Encoding.UTF8.GetBytes(clientId + datetime + content + password);
                // verify is MD5 over clientId, datetime, the Base64 content and password in that
                // order, left as the upper-case hex the call returns, unlike the lowered YD
                // validation.
                string verify = FormsAuthentication.HashPasswordForStoringInConfigFile(clientId + datetime + content + password, "md5");



                // All six fields are URL-encoded, and style is always json.
                string data = "style=" + HttpUtility.UrlEncode(style) + "&func=" + HttpUtility.UrlEncode(func) + "&partner=" + HttpUtility.UrlEncode(clientId) + "&datetime=" + HttpUtility.UrlEncode(datetime) + "&content=" + HttpUtility.UrlEncode(content) + "&verify=" + HttpUtility.UrlEncode(verify);
                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "请求中通接口异常:", err.Message + ";报文:" + json);
            }
            return s;
        }




        /// <summary>
        /// 申通获取方法
        /// 兼容原有+新的方法
        /// </summary>
        public static string AssignedNumST(string requestUrl, string json, string clientId, string password, string bz)
        {
            string s = "";
            string data = "";
            // The body is built before the try, with json and the credentials appended without URL
            // encoding. bz "0" sends code vip0009, with clientId as cusname, password as cusite
            // and json in the len field; any other bz sends vip0007 with json as data.
            if (bz == "0")
            {
                data = "code=" + HttpUtility.UrlEncode("vip0009") + "&data_digest=YOUR_DATA_DIGEST&cusname=" + clientId + "&cusite=" + password + "&len=" + json;
            }
            else
            {
                data = "code=" + HttpUtility.UrlEncode("vip0007") + "&data_digest=YOUR_DATA_DIGEST&data=" + json;
            }
            try
            {


                byte[] formDataBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通接口异常:", err.Message + ";报文:" + json);
            }
            return s;
        }

        /// <summary>
        /// 天天快递面单接口逻辑
        /// </summary>
        public static string AssignedNumTTKDEX(string requestUrl, string xml)
        {
            string s = "";
            string partnerKey = "YOUR_PARTNER_KEY";
            string msg_type = "ORDERCREATE";
            try
            {
                // This endpoint works in GBK: the XML is URL-encoded from its GBK bytes, and the
                // digest is taken over that already-encoded text plus the key, whereas SF and YTO
                // sign the raw message.
                string _xml = HttpUtility.UrlEncode(System.Text.Encoding.GetEncoding("GBK").GetBytes(xml));
                string data = "logistics_interface=" + _xml + "&data_digest=" + Encryption.Md5Base64_HTKY(_xml + partnerKey,"GBK") + "&msg_type=" + msg_type;
                // The body and ContentLength use GBK bytes to match the charset named in
                // ContentType.
                byte[] formDataBytes = Encoding.GetEncoding("GBK").GetBytes(data);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(requestUrl);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ContentType = "application/x-www-form-urlencoded; charset=GBK";
                req.ContentLength = formDataBytes.Length;
                Stream requestStream = req.GetRequestStream();
                requestStream.Write(formDataBytes, 0, formDataBytes.Length);
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                // The reply is decoded with Encoding.Default, the system ANSI code page, rather
                // than GBK or UTF-8 named explicitly.
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.Default);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                requestStream.Close();
                req.Abort();
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "请求天天接口异常:", err.Message + ";报文:" + xml);
            }
            return s;
        }

        /// <summary>
        /// 获取天天快递单号接口逻辑
        /// </summary>
        public static string AssignedNumTTKDEX_DH(string url, string requestJson)
        {
            string s = string.Empty;
            try
            {
                // requestJson is appended to url as it is, with no encoding, and no request stream
                // is opened, so ContentLength stays 0.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url + requestJson);
                req.Method = "POST";
                req.KeepAlive = false;
                req.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                req.ContentLength = 0;
                HttpWebResponse rsp = (req.GetResponse() as HttpWebResponse);
                StreamReader responseReader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8);
                s = responseReader.ReadToEnd();
                responseReader.Close();
                rsp.Close();
                req.Abort();

            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "请求获取天天快递单号接口异常:", err.Message);
            }
            return s;
        }
    }
}
