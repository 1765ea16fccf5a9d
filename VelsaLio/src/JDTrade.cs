/*
 * Requests waybill numbers and submits single shipment orders to the jingdong logistics open API,
 * and returns the replies as ADO.NET tables. GetTrade and UploadOrders each hand the request to a
 * ValidateField overload. That overload signs the request with Signature, sends it through
 * HttpClientUtility.RetryApi, and sets msg unless the raw reply contains "code":"0". The callers
 * then turn the JSON reply into XML with Newtonsoft, read the resultInfo code through
 * Gettotalcount, and treat 100 as success, copying deliveryIdList or orderId elements into a
 * DataTable. Failures come back through the out result string with a null return. Each call builds
 * its own timestamp and signature, so nothing is carried between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Data;
using MeldeNix;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using Newtonsoft.Json;

namespace VelsaLio
{
    /// <summary>
    /// Holds no fields; every method works only from its arguments.
    /// </summary>
    public class JDTrade
    {

        /// <summary>
        /// 获取快递订单
        /// </summary>
        /// <param name="access_token">授权码</param>
        /// <param name="app_key">appkey</param>
        /// <param name="app_secret">密钥</param>
        /// <param name="requestUrl">调用地址</param>
        /// <param name="customerCode">商家编码</param>
        /// <param name="result">返回错误</param>
        /// <returns></returns>
        public DataSet GetTrade(string access_token, string app_key, string app_secret, int preNum, string requestUrl, string customerCode,  out string result)
        {
            // result stays empty on success and is set only on the failure paths, each of which
            // also returns null.
            result = string.Empty;
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            // The single column receives one row per waybill number found in the reply.
            dt.Columns.Add("deliveryIdList");
            try
            {
                string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string msg = string.Empty;
                Dictionary<string, string> paramMap = new Dictionary<string, string>();
                paramMap.Add("app_key", app_key);
                paramMap.Add("app_secret", app_secret);
                paramMap.Add("access_token", access_token);//access_token
                paramMap.Add("v", "2.0");//参数版本
                paramMap.Add("timestamp", text);//时间戳

                paramMap.Add("method", "jingdong.logistics.order.get");
                paramMap.Add("sign", "");
                paramMap.Add("format", "json");

                string jsonParam = string.Format("360buy_param_json{{\"preNum\":\"{0}\",\"customerCode\":\"{1}\"}}", preNum, customerCode);
                text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string sign = this.Signature(jsonParam, "jingdong.logistics.order.get", text, paramMap["access_token"], paramMap["app_key"], paramMap["app_secret"]);
                paramMap["sign"] = sign;
                paramMap["timestamp"] = text;
                paramMap["format"] = "json";
                string jsonBody = string.Format("360buy_param_json={{\"preNum\":\"{0}\",\"customerCode\":\"{1}\"}}", preNum, customerCode);
                // The actual request goes through the preNum/customerCode overload of
                // ValidateField, which signs with its own timestamp under method
                // jingdong.etms.waybillcode.get; preNum is sent as its decimal text, so 5 becomes
                // "5".
                string returnJson = ValidateField(access_token, app_key, app_secret, requestUrl, preNum.ToString(), customerCode, "获取快递单号报文:",out msg);
                // A non-empty msg means the reply lacked "code":"0" or the call threw; both are
                // reported as an authorization-code error followed by msg, and null is returned.
                if (!string.IsNullOrEmpty(msg))
                {
                    result = "授权码填写错误" + " 错误信息：" + msg;
                    return null;
                }
                // Reaching here means msg was empty, so the reply contained "code":"0" and is not
                // empty.
                if (returnJson.Length > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    XmlNodeList xmlResList = null;
                    // DeserializeXmlNode turns the JSON object into an XmlDocument so nodes can be
                    // found by tag name; JSON that does not map to a single root element makes it
                    // throw, which the catch below reports.
                    doc = JsonConvert.DeserializeXmlNode(returnJson);
                    // GetElementsByTagName searches the whole tree, so resultInfo is found at any
                    // nesting depth.
                    xmlResList = doc.GetElementsByTagName("resultInfo");
                    int resultcode = 0;
                    if (xmlResList != null)
                    {
                        // Gettotalcount yields the code of the last resultInfo that has a direct
                        // code child, or 0 when none does, so a reply without resultInfo falls
                        // into the failure branch.
                        resultcode = Gettotalcount(xmlResList, "code");
                        // Success needs both the "code":"0" text checked by ValidateField and a
                        // resultInfo code of 100; resultInfo code 100 yields rows, while code 105
                        // returns null with the download-failure text.
                        if (resultcode == 100)
                        {
                            // The reply is converted a second time and its OuterXml text is what
                            // StringCode.GetNodeList receives.
                            string tt = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(returnJson).OuterXml;
                            XmlNodeList items = StringCode.GetNodeList(tt, "deliveryIdList");
                            foreach (XmlNode item in items)
                            {
                                // A JSON array of ids converts to repeated deliveryIdList
                                // elements, so each id becomes its own row holding the element's
                                // InnerText.
                                DataRow dr = dt.NewRow();
                                XmlElement xe = (XmlElement)item;
                                dr["deliveryIdList"] = xe.InnerText;
                                dt.Rows.Add(dr);
                            }
                            // The table is attached only here, so a non-null return carries it as
                            // its only table.
                            ds.Tables.Add(dt);
                        }
                        else
                        {
                            result = "下载运单号失败！";
                            return null;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from parsing, from int.Parse on the code, or from the request setup
                // land here; the exception message is appended to the failure text and null is
                // returned.
                result = "下载运单号失败！" + ex.Message;
                return null;
            }
            return ds;
        }
        /// <summary>
        /// 上传订单
        /// </summary>
        /// <param name="access_token">授权码</param>
        /// <param name="app_key">appkey</param>
        /// <param name="app_secret">密钥</param>
        /// <param name="customerCode">商家编码</param>
        /// <param name="result">返回错误</param>
        /// <returns></returns>
        public DataTable UploadOrders(string access_token, string app_key, string app_secret, DataRow row, string customerCode,string requestUrl, out string result)
        {
            // The one orderId column receives the ids returned on success.
            DataTable dt = new DataTable();
            dt.Columns.Add("orderId");
            result = string.Empty;
            try
            {
                string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string msg = "";
                Dictionary<string, string> paramMap = new Dictionary<string, string>();
                paramMap.Add("app_key", app_key);
                paramMap.Add("app_secret", app_secret);
                paramMap.Add("access_token", access_token);//access_token
                paramMap.Add("v", "2.0");//参数版本
                paramMap.Add("timestamp", text);//时间戳
                paramMap.Add("method", "jingdong.logistics.order.get");
                paramMap.Add("sign", "");
                paramMap.Add("format", "json");

                string jsonParam = string.Format("360buy_param_json{{\"deliveryId\":\"{0}\",\"salePlat\":\"{1}\",\"orderId\":\"{2}\",\"senderName\":\"{3}\",\"senderAddress\":\"{4}\",\"senderTel\":\"{5}\",\"senderMobile\":\"{6}\",\"senderPostcode\":\"{7}\",\"receiveName\":\"{8}\",\"receiveAddress\":\"{9}\",\"province\":\"{10}\",\"city\":\"{11}\",\"county\":\"{12}\",\"receiveTel\":\"{13}\",\"receiveMobile\":\"{14}\",\"postcode\":\"{15}\",\"packageCount\":\"{16}\",\"weight\":\"{17}\",\"vloumn\":\"{18}\",\"collectionValue\":\"{19}\",\"collectionMoney\":\"{20}\",\"guaranteeValueAmount\":\"{21}\",\"customerCode\":\"{22}\",\"thrOrderId\":\"{23}\"}}"
                , row["快递单号"].ToString().Trim(), row["平台"].ToString().Trim(), row["订单编号"].ToString().Trim(), StringCode.ReplaceString(row["发件人姓名"].ToString().Trim())
                , StringCode.ReplaceString(row["发件人地址"].ToString().Trim()), row["发件人电话"].ToString().Trim(), row["发件人手机"].ToString().Trim(), row["发件人邮编"].ToString().Trim()
                , StringCode.ReplaceString(row["收货人"].ToString().Trim()), StringCode.ReplaceString(row["买家地址"].ToString().Trim()), StringCode.ReplaceString(row["省"].ToString().Trim())
                , StringCode.ReplaceString(row["市"].ToString().Trim()), StringCode.ReplaceString(row["县"].ToString().Trim()), row["电话"].ToString().Trim(), row["手机"].ToString().Trim(), row["邮政编码"].ToString().Trim(), 1, row["重量"].ToString().Trim()
                , 0, (row["交易状态"].ToString().Trim().ToString() == "11" ? "1" : "0"), (row["交易状态"].ToString().Trim().ToString() == "11" ? row["其他备注"].ToString().Trim() : "0"), "0", customerCode, row["外部平台编号"].ToString().Trim().Replace("|★", ""));
                text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string sign = this.Signature(jsonParam, "jingdong.logistics.order.get", text, paramMap["access_token"], paramMap["app_key"], paramMap["app_secret"]);
                paramMap["sign"] = sign;
                paramMap["timestamp"] = text;
                paramMap["format"] = "json";
                string jsonBody = string.Format("360buy_param_json={{\"deliveryId\":\"{0}\",\"salePlat\":\"{1}\",\"orderId\":\"{2}\",\"senderName\":\"{3}\",\"senderAddress\":\"{4}\",\"senderTel\":\"{5}\",\"senderMobile\":\"{6}\",\"senderPostcode\":\"{7}\",\"receiveName\":\"{8}\",\"receiveAddress\":\"{9}\",\"province\":\"{10}\",\"city\":\"{11}\",\"county\":\"{12}\",\"receiveTel\":\"{13}\",\"receiveMobile\":\"{14}\",\"postcode\":\"{15}\",\"packageCount\":\"{16}\",\"weight\":\"{17}\",\"vloumn\":\"{18}\",\"collectionValue\":\"{19}\",\"collectionMoney\":\"{20}\",\"guaranteeValueAmount\":\"{21}\",\"customerCode\":\"{22}\",\"thrOrderId\":\"{23}\"}}"
                  , row["快递单号"].ToString().Trim(), row["平台"].ToString().Trim(), row["订单编号"].ToString().Trim(), StringCode.ReplaceString(row["发件人姓名"].ToString().Trim())
                , StringCode.ReplaceString(row["发件人地址"].ToString().Trim()), row["发件人电话"].ToString().Trim(), row["发件人手机"].ToString().Trim(), row["发件人邮编"].ToString().Trim()
                , StringCode.ReplaceString(row["收货人"].ToString().Trim()), StringCode.ReplaceString(row["买家地址"].ToString().Trim()), StringCode.ReplaceString(row["省"].ToString().Trim())
                , StringCode.ReplaceString(row["市"].ToString().Trim()), StringCode.ReplaceString(row["县"].ToString().Trim()), row["电话"].ToString().Trim(), row["手机"].ToString().Trim(), row["邮政编码"].ToString().Trim(), 1, row["重量"].ToString().Trim()
                , 0, (row["交易状态"].ToString().Trim().ToString() == "11" ? "1" : "0"), (row["交易状态"].ToString().Trim().ToString() == "11" ? row["其他备注"].ToString().Trim() : "0"), "0", customerCode, row["外部平台编号"].ToString().Trim().Replace("|★", "")
                  );
                // The request is built and sent by the DataRow overload of ValidateField under
                // method jingdong.etms.waybill.send; row must carry every column that overload
                // reads, or the lookup throws and ends in the catch below.
                string returnJson = ValidateField(access_token, app_key, app_secret, requestUrl,customerCode, row, "上传订单信息报文:",out msg);
                // Same rule as in GetTrade: a rejected or failed call becomes an
                // authorization-code error followed by msg, with a null return.
                if (!string.IsNullOrEmpty(msg))
                {
                    result = "授权码填写错误" + " 错误信息：" + msg;
                    return null;
                }
                if (!string.IsNullOrEmpty(result))
                    return null;
                
                result = string.Empty;
                // Reaching here means the reply contained "code":"0", so it is not empty.
                if (returnJson.Length > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    XmlNodeList xmlResList = null;
                    doc = JsonConvert.DeserializeXmlNode(returnJson);
                    xmlResList = doc.GetElementsByTagName("resultInfo");
                    int resultcode = 0;
                    if (xmlResList != null)
                    {
                        // The code is read before branching because both branches search the same
                        // OuterXml text tt.
                        resultcode = Gettotalcount(xmlResList, "code");
                        string tt = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(returnJson).OuterXml;
                        // Code 100 returns the orderId values; any other code returns the table
                        // empty, with result set to the reply's message text.
                        if (resultcode == 100)
                        {
                            XmlNodeList items = StringCode.GetNodeList(tt, "orderId");
                            foreach (XmlNode item in items)
                            {
                                DataRow dr = dt.NewRow();
                                XmlElement xe = (XmlElement)item;
                                dr["orderId"] = xe.InnerText;
                                dt.Rows.Add(dr);
                            }
                        }
                        else
                        {

                            // Each message element overwrites result, so the last one in document
                            // order is kept; with none, result stays empty and the caller gets an
                            // empty table and no message.
                            XmlNodeList items = StringCode.GetNodeList(tt, "message");
                            foreach (XmlNode item in items)
                            {
                                DataRow dr = dt.NewRow();
                                XmlElement xe = (XmlElement)item;
                                result = xe.InnerText;
                            }
                        }
                    }
                    else
                    {
                        result = "下载运单号失败！";
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a FormatException from a non-numeric code in
                // Gettotalcount, gives null and the upload-failure text with the exception
                // message.
                result = "上传订单失败！" + ex.Message;
                return null;
            }
            // Callers can tell outcomes apart: null means failure with result set, rows mean
            // accepted orders, and an empty table with a non-empty result carries the service's
            // rejection message.
            return dt;
        }

        /// <summary>
        /// Reads the integer in child element nodeName under each node of the list, and later nodes
        /// overwrite earlier ones: for resultInfo nodes with codes 100 then 105 the result is 105.
        /// Returns 0 for a null list or when no node has that child.
        /// </summary>
        public int Gettotalcount(XmlNodeList xmlNode, string nodeName)
        {
            int total = 0;

            if (xmlNode == null)
            {
                return total;
            }

            foreach (XmlNode node in xmlNode)
            {
                if (node.SelectSingleNode(nodeName) != null)
                {
                    // SelectSingleNode with a bare name matches direct children only; int.Parse
                    // throws on non-numeric text, including an empty element.
                    total = int.Parse(node.SelectSingleNode(nodeName).InnerText);
                }
            }

            return total;
        }

        /// <summary>
        /// Signs and sends a request for preNum waybill numbers under customerCode and returns the
        /// raw reply text; msg comes back empty only when that text contains "code":"0".
        /// </summary>
        public string ValidateField(string access_token, string app_key, string app_secret, string url,string preNum,string customerCode, string title,out string msg)
        {
            string method = "jingdong.etms.waybillcode.get";
            // jsonParam is the signing form, with the parameter name directly followed by its JSON
            // value; jsonBody puts = between them for the request body. Both must carry identical
            // JSON or the signature will not match what is sent; with preNum "5" the value is
            // {"preNum":"5","customerCode":...}.
            string jsonParam = "360buy_param_json{\"preNum\":\"" + preNum + "\",\"customerCode\":\"" + customerCode + "\"}";
            string jsonBody = "360buy_param_json={\"preNum\":\"" + preNum + "\",\"customerCode\":\"" + customerCode + "\"}";
            // One timestamp is used both in the signature and in the timestamp parameter, because
            // the two must agree.
            string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string strResult = string.Empty;
            string requestType = "";
            // Signature runs outside the try, so an exception from it reaches the caller instead
            // of setting msg.
            string sign = this.Signature(jsonParam, method, text, access_token, app_key, app_secret);
            msg = string.Empty;
            
            try
            {
                // These values must match what Signature folds into the signed string, where v 2.0
                // and format json are fixed.
                Dictionary<string, string> paramMap = new Dictionary<string, string>();
                paramMap.Add("sign", sign);
                paramMap.Add("v", "2.0");
                paramMap.Add("access_token", access_token);
                paramMap.Add("app_key", app_key);
                paramMap.Add("timestamp", text);
                paramMap.Add("method", method);
                paramMap.Add("format", "json");
                strResult = HttpClientUtility.RetryApi(paramMap, url, jsonBody, 5, requestType, title);

                // This is a plain substring test on the raw text: a numeric "code":0 or spaces
                // around the colon count as failure, and a "0" code anywhere in the reply counts
                // as success.
                if (strResult.Contains("\"code\":\"0\""))
                {
                    msg = "";
                }
                else
                {
                    // The full reply is logged under LogsDir\JD before msg is set, so the
                    // service's own error text stays available while callers see only a fixed
                    // message.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "校验京东字段合法性", "京东验证签名:" + strResult);
                    msg = "授权码填写错误";
                }
            }
            catch (Exception ex)
            {
                // Request exceptions, and a null reply that makes Contains throw, are logged and
                // mapped to the same fixed msg as a rejected reply.
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "校验京东字段合法性异常", "京东验证签名异常" + ex.Message);
                msg = "授权码填写错误";
            }
            // The reply is returned even when msg is set, and it is empty if the request threw.
            return strResult;
        }
        /// <summary>
        /// Same request and reply handling as the preNum overload, but sends the one order held in
        /// dr under jingdong.etms.waybill.send.
        /// </summary>
        public string ValidateField(string access_token, string app_key, string app_secret, string url, string customerCode, DataRow dr, string title,out string msg)
        {
            string method = "jingdong.etms.waybill.send";
            // packageCount is fixed at 1, vloumn at 0 and guaranteeValueAmount at "0". When 交易状态
            // is "11", collectionValue is "1" and collectionMoney takes 其他备注; otherwise both are
            // "0". thrOrderId drops every "|★" from 外部平台编号. Name, address and region fields pass
            // through StringCode.ReplaceString; the others go in trimmed between quotes.
            string jsonParam = string.Format("360buy_param_json{{\"deliveryId\":\"{0}\",\"salePlat\":\"{1}\",\"orderId\":\"{2}\",\"senderName\":\"{3}\",\"senderAddress\":\"{4}\",\"senderTel\":\"{5}\",\"senderMobile\":\"{6}\",\"senderPostcode\":\"{7}\",\"receiveName\":\"{8}\",\"receiveAddress\":\"{9}\",\"province\":\"{10}\",\"city\":\"{11}\",\"county\":\"{12}\",\"receiveTel\":\"{13}\",\"receiveMobile\":\"{14}\",\"postcode\":\"{15}\",\"packageCount\":\"{16}\",\"weight\":\"{17}\",\"vloumn\":\"{18}\",\"collectionValue\":\"{19}\",\"collectionMoney\":\"{20}\",\"guaranteeValueAmount\":\"{21}\",\"customerCode\":\"{22}\",\"thrOrderId\":\"{23}\"}}"
                , dr["快递单号"].ToString().Trim(), dr["平台"].ToString().Trim(), dr["订单编号"].ToString().Trim(), StringCode.ReplaceString(dr["发件人姓名"].ToString().Trim())
                , StringCode.ReplaceString(dr["发件人地址"].ToString().Trim()), dr["发件人电话"].ToString().Trim(), dr["发件人手机"].ToString().Trim(), dr["发件人邮编"].ToString().Trim()
                , StringCode.ReplaceString(dr["收货人"].ToString().Trim()), StringCode.ReplaceString(dr["买家地址"].ToString().Trim()), StringCode.ReplaceString(dr["省"].ToString().Trim())
                , StringCode.ReplaceString(dr["市"].ToString().Trim()), StringCode.ReplaceString(dr["县"].ToString().Trim()), dr["电话"].ToString().Trim(), dr["手机"].ToString().Trim(), dr["邮政编码"].ToString().Trim(), 1, dr["重量"].ToString().Trim()
                , 0, (dr["交易状态"].ToString().Trim().ToString() == "11" ? "1" : "0"), (dr["交易状态"].ToString().Trim().ToString() == "11" ? dr["其他备注"].ToString().Trim() : "0"), "0", customerCode, dr["外部平台编号"].ToString().Trim().Replace("|★", ""));
                // Must stay argument for argument identical to jsonParam apart from the = after
                // the name; changing one without the other breaks the signature.
                string jsonBody = string.Format("360buy_param_json={{\"deliveryId\":\"{0}\",\"salePlat\":\"{1}\",\"orderId\":\"{2}\",\"senderName\":\"{3}\",\"senderAddress\":\"{4}\",\"senderTel\":\"{5}\",\"senderMobile\":\"{6}\",\"senderPostcode\":\"{7}\",\"receiveName\":\"{8}\",\"receiveAddress\":\"{9}\",\"province\":\"{10}\",\"city\":\"{11}\",\"county\":\"{12}\",\"receiveTel\":\"{13}\",\"receiveMobile\":\"{14}\",\"postcode\":\"{15}\",\"packageCount\":\"{16}\",\"weight\":\"{17}\",\"vloumn\":\"{18}\",\"collectionValue\":\"{19}\",\"collectionMoney\":\"{20}\",\"guaranteeValueAmount\":\"{21}\",\"customerCode\":\"{22}\",\"thrOrderId\":\"{23}\"}}"
                  , dr["快递单号"].ToString().Trim(), dr["平台"].ToString().Trim(), dr["订单编号"].ToString().Trim(), StringCode.ReplaceString(dr["发件人姓名"].ToString().Trim())
                , StringCode.ReplaceString(dr["发件人地址"].ToString().Trim()), dr["发件人电话"].ToString().Trim(), dr["发件人手机"].ToString().Trim(), dr["发件人邮编"].ToString().Trim()
                , StringCode.ReplaceString(dr["收货人"].ToString().Trim()), StringCode.ReplaceString(dr["买家地址"].ToString().Trim()), StringCode.ReplaceString(dr["省"].ToString().Trim())
                , StringCode.ReplaceString(dr["市"].ToString().Trim()), StringCode.ReplaceString(dr["县"].ToString().Trim()), dr["电话"].ToString().Trim(), dr["手机"].ToString().Trim(), dr["邮政编码"].ToString().Trim(), 1, dr["重量"].ToString().Trim()
                , 0, (dr["交易状态"].ToString().Trim().ToString() == "11" ? "1" : "0"), (dr["交易状态"].ToString().Trim().ToString() == "11" ? dr["其他备注"].ToString().Trim() : "0"), "0", customerCode, dr["外部平台编号"].ToString().Trim().Replace("|★", ""));
                string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string strResult = string.Empty;
                string requestType = "";
                // Formatting and signing happen before the try, so a column missing from dr throws
                // to the caller rather than setting msg.
                string sign = this.Signature(jsonParam, method, text, access_token, app_key, app_secret);
                msg = string.Empty;
            
            try
            {
                Dictionary<string, string> paramMap = new Dictionary<string, string>();
                paramMap.Add("sign", sign);
                paramMap.Add("v", "2.0");
                paramMap.Add("access_token", access_token);
                paramMap.Add("app_key", app_key);
                paramMap.Add("timestamp", text);
                paramMap.Add("method", method);
                paramMap.Add("format", "json");
                strResult = HttpClientUtility.RetryApi(paramMap, url, jsonBody, 5, requestType, title);

                if (strResult.Contains("\"code\":\"0\""))
                {
                    msg = "";
                }
                else
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "校验京东字段合法性", "京东验证签名:" + strResult);
                    msg = "授权码填写错误";
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "校验京东字段合法性异常", "京东验证签名异常" + ex.Message);
                msg = "授权码填写错误";
            }
            return strResult;
        }
        /// <summary>
        /// Builds the request sign as an MD5 hex digest over the secret, then each parameter name
        /// followed by its value in ascending name order (360buy_param_json, access_token, app_key,
        /// format, method, timestamp, v), then the secret again.
        /// </summary>
        public string Signature(string json, string method, string timestamp, string access_token, string app_key, string app_secret)
        {
            // format json and v 2.0 are written into the string here, so requests signed this way
            // must send exactly those values; json must already begin with the 360buy_param_json
            // name and carry no =.
            string text = app_secret + json + "access_token" + access_token + "app_key" + app_key + "formatjsonmethod" + method + "timestamp" + timestamp + "v2.0" + app_secret;
            MD5 mD = MD5.Create();
            // The string is hashed as UTF-8, so Chinese text in addresses contributes its
            // multi-byte encoding.
            byte[] array = mD.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                byte b = array[i];
                // x2 gives two lowercase hex digits per byte, 32 characters for the 16-byte hash,
                // which are uppercased on return.
                stringBuilder.Append(b.ToString("x2"));
            }
            return stringBuilder.ToString().ToUpper();
        }

    }
}
