/*
 * Ships orders on the platform by first confirming an order's current status and then reporting
 * the carrier and tracking number through icbcb2c.order.sendmess. DeliveryInit must run first,
 * because it caches app_key, auth_code and auth_secret in fields that CanDelivery and
 * DeliveryTrade use for signing, and it checks the credentials with a fixed order.list query.
 * DeliveryTrade rejects virtual shipping and calls CanDelivery for the order.detail lookup. It
 * then builds the body with GetListXml, which maps the carrier name to a code through GetExpress
 * and GetDicExpres, and sends it. Each request is signed with HMAC-SHA256 over app_key, auth_code
 * and req_data, and auth_secret is removed before sending.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo.Common;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using DortaRo;
namespace RensaRix
{
    public class Delivery : EdbDataCheck, IDelivery
    {
        #region 参数
        private const int page_size = 20;       //每页行数
        private int page_Max_do = 999999;      //允许发货得最大页码
        private int page_now = 1;               //初始页码
        private int page_Max = 999999;          //总页数
        private string app_key, auth_secret, auth_code;
        #endregion
        /// <summary>
        /// Comma-separated status lists tested by DataHelper.IsAllowedStatus in CanDelivery. A
        /// match in allowedStatus lets shipping proceed, and a match in notNeesStatus marks the
        /// order as not needing shipment.
        /// </summary>
        private string allowedStatus = "02", notNeesStatus = "03,04";
        public void DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            base.Set(drShop, "订单发货", runbatch);
            var parm = Init.InitDeliveryList(drShop);
            // TryGetValue leaves a field null if its key is missing, and these fields are the only
            // credentials that later signing uses.
            parm.TryGetValue("app_key", out app_key);
            parm.TryGetValue("auth_secret", out auth_secret);
            parm.TryGetValue("auth_code", out auth_code);
            string req_data = GetCheckXml();
            // Dictionary.Add throws if the row initialisation already supplied any of these keys.
            parm.Add("method", "icbcb2c.order.list");
            parm.Add("req_sid", GetRadom());
            parm.Add("version", "1.0");
            parm.Add("format", "xml");
            parm.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            parm.Add("req_data", req_data);
            // The signature is computed from the cached fields, and auth_secret is removed only
            // afterwards so the secret is not sent with the query.
            parm.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
            parm.Remove("auth_secret");
            //检查权限
            Check.CheckRight(parm, app_key,filename, out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                Log.WriteLogs("工商银行权限检查", "", "工商银行权限检查", errmsg, filename + "\\工商银行权限检查");
            }
        }

        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            var devResult = new DeliveryResult();
            // Virtual shipping is refused before any network call.
            if (drData["快递公司名称"].ToString() == "虚拟发货")
            {
                devResult.errMsg = "该平台不支持虚拟发货操作！";
                devResult.responeStr = devResult.errMsg;
                return devResult;
            }
            string tid = drData["原始编号"].ToString();
            // When the order cannot be shipped, CanDelivery's result (needCheck, needSign or
            // failed) is returned unchanged.
            if (!CanDelivery(tid, out devResult))
                return devResult;

            //获取请求数据字符串：
            string req_data = string.Empty;
            req_data = GetListXml(drData["快递公司名称"].ToString(), tid, drData["快递单号"].ToString());
            //获取签名
            var req_parms = Init.InitDeliveryList(drShop);
            req_parms.Add("method", "icbcb2c.order.sendmess");
            req_parms.Add("req_sid", GetRadom());
            req_parms.Add("version", "1.0");
            req_parms.Add("format", "xml");
            req_parms.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            req_parms.Add("req_data", req_data);
            req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
            req_parms.Remove("auth_secret");
            //发货执行
            StringBuilder sb = new StringBuilder("");
            string req_url = null;
            sb.Append(JsonRestClient.RetryApi(req_parms, "", "icbcb2c.order.sendmess", retryMax, app_key, filename, filename_list, null, out req_url));
            devResult.responeStr = sb.ToString();
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                // A plain text search for an OK ret_msg decides success. Any other non-empty reply
                // counts as failed, and its ret_msg becomes errMsg.
                if (sb.ToString().Contains("<ret_msg>OK</ret_msg>"))
                {
                    string isSendOK = "true";
                    devResult.resultCode = isSendOK == "true" ? DeliveryResultCode.success : DeliveryResultCode.failed;
                }
                else
                {
                    devResult.resultCode = DeliveryResultCode.failed;
                    devResult.errMsg = DataHelper.GetNodeText(sb.ToString(), "ret_msg");
                    Log.WriteLogs("工商银行发货失败", "", "发货返回记录", DataHelper.GetNodeText(sb.ToString(), "ret_msg") + " Response:" + sb.ToString(), filename + "\\发货日志");
                    devResult.responeStr = "发货失败！返回信息：" + sb.ToString();
                    // On failure the platform's message is also posted for this order through
                    // downInfoHandler.
                    downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, tid, devResult.requestUrl, DataHelper.GetNodeText(sb.ToString(), "ret_msg"));
                }
            }
            else
            {
                // An empty reply is marked failed with a fixed message, and responeStr keeps the
                // empty reply.
                devResult.resultCode = DeliveryResultCode.failed;
                devResult.errMsg = "接口调用错误:实际发货返回数据为空！";
                return devResult;
            }
            return devResult;
        }
        /// <summary>
        /// Returns true only when the order.detail reply has ret_code 0 and an order_status in
        /// allowedStatus. Otherwise result holds the outcome: needCheck for an empty reply, a
        /// missing status or a non-zero ret_code; needSign for a status in notNeesStatus; failed
        /// for any other status. For example, status 03 gives needSign with "该订单无需发货！".
        /// </summary>
        public bool CanDelivery(string tid, out DeliveryResult result)
        {
            result = new DeliveryResult();
            var tra = new Trade();
            #region 获得订单明细xml
            string req_data = tra.GetdetailXml(tid);
            #endregion
            var req_parms = Init.InitSystemList();
            // The fixed app_key and auth_code from InitSystemList are replaced with the cached
            // credentials, and its auth_secret entry is dropped after signing.
            req_parms.Remove("app_key");
            req_parms.Remove("auth_code");
            req_parms.Add("app_key", app_key);
            req_parms.Add("auth_code", auth_code);
            req_parms.Add("method", "icbcb2c.order.detail");
            req_parms.Add("req_sid", GetRadom());
            req_parms.Add("version", "1.0");
            req_parms.Add("format", "xml");
            req_parms.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            req_parms.Add("req_data", req_data);
            req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
            req_parms.Remove("auth_secret");

            StringBuilder sb = new StringBuilder("");
            string req_url = null;
            sb.Append(JsonRestClient.RetryApi(req_parms, "", "icbcb2c.order.detail", retryMax, app_key, filename, filename_list, null, out req_url));
            string result_get = sb.ToString();
            if (string.IsNullOrEmpty(result_get))
            {
                result.resultCode = DeliveryResultCode.needCheck;
                result.errMsg = "发货出错:获取订单状态失败";
                result.responeStr = "发货出错:获取订单状态失败";
                return false;
            }
            else
            {
                if (result_get.Contains("<ret_code>0</ret_code>"))
                {
                    result.orderStatus = DataHelper.GetNodeText(result_get, "order_status");
                    // A null from GetNodeText is treated as a missing status node.
                    if (result.orderStatus == null)
                    {
                        result.resultCode = DeliveryResultCode.needCheck;
                        result.errMsg = "接口调用错误:订单状态为空";
                        result.responeStr = "接口调用错误:订单状态为空";
                        return false;
                    }
                    //检查是否能发货--是否可以发货状态
                    if (DataHelper.IsAllowedStatus(allowedStatus, result.orderStatus))
                        return true;
                    //检查是否能发货--无需发货状态
                    if (DataHelper.IsAllowedStatus(notNeesStatus, result.orderStatus))
                    {
                        result.resultCode = DeliveryResultCode.needSign;//修改状态无需发货
                        result.responeStr = "该订单无需发货！";
                        return false;
                    }
                    //非允许发货的状态
                    result.resultCode = DeliveryResultCode.failed;
                    result.errMsg = "订单实际状态为" + result.orderStatus;
                    result.responeStr = "订单实际状态为" + result.orderStatus;
                    return false;
                }
                else
                {
                    var xp = new XmlDocument();
                    // The reply is parsed here without a try block, so a non-XML reply or a
                    // missing response/head/ret_msg node throws to the caller.
                    xp.LoadXml(result_get);
                    Log.WriteLogs("工商银行获取订单明细异常", req_url, "工商银行获取订单明细异常", "工商银行获取订单明细异常,错误信息：" + xp.SelectSingleNode("response/head/ret_msg").InnerText, filename + "\\获取订单明细异常.log");
                    result.resultCode = DeliveryResultCode.needCheck;
                    // ret_msg and ret_code are joined with no separator between them.
                    string str = "接口调用错误：" + DataHelper.GetNodeText(result_get, "ret_msg") + DataHelper.GetNodeText(result_get, "ret_code");
                    result.errMsg = str;
                    result.responeStr = str;
                    return false;
                }
            }
        }
        /// <summary>
        /// Builds a new map from the platform's carrier codes to carrier names on each call, and
        /// GetExpress searches its names.
        /// </summary>
        public Dictionary<string, string> GetDicExpres()
        {
            Dictionary<string, string> dis = new Dictionary<string, string>();
            dis.Add("0000000571", "圆通快递");
            dis.Add("0000000586", "DHL");
            dis.Add("0000000587", "EMS快递");
            dis.Add("0000000588", "FedEx");
            dis.Add("0000000589", "TNT");
            dis.Add("0000000590", "UPS");
            dis.Add("0000000591", "华企快运");
            dis.Add("0000000592", "德邦物流");
            dis.Add("0000000593", "飞康达");
            dis.Add("0000000594", "港中能达");
            dis.Add("0000000595", "共速达");
            dis.Add("0000000596", "急先达");
            dis.Add("0000000597", "快捷速递");
            dis.Add("0000000598", "联昊通");
            dis.Add("0000000599", "龙邦快递");
            dis.Add("0000000600", "全峰快递");
            dis.Add("0000000601", "全日通");
            dis.Add("0000000602", "全一快递");
            dis.Add("0000000603", "如风达");
            dis.Add("0000000604", "申通快递");
            dis.Add("0000000605", "顺丰快递");
            dis.Add("0000000606", "天地华宇");
            dis.Add("0000000607", "天天快递");
            dis.Add("0000000608", "优速快递");
            dis.Add("0000000609", "韵达快递");
            dis.Add("0000000610", "宅急送");
            dis.Add("0000000611", "中铁快运");
            dis.Add("0000000612", "中通快递");
            dis.Add("0000000701", "自有物流");
            dis.Add("0000000706", "百世汇通");
            dis.Add("0000000711", "小红帽物流");
            dis.Add("0000000721", "城际物流");
            dis.Add("0000000722", "国通快递");
            dis.Add("0000000726", "邮政小包");
            dis.Add("0000000736", "其他");
            return dis;
        }
        /// <summary>
        /// Encodes the text to UTF-8 and decodes it back, so ordinary text comes back unchanged and
        /// the timestamp is sent as plain formatted time.
        /// </summary>
        public static string SHA256(string str)
        {
            byte[] SHA256Data = System.Text.Encoding.UTF8.GetBytes(str);
            return System.Text.Encoding.UTF8.GetString(SHA256Data);
        }
        /// <summary>
        /// Computes HMAC-SHA256 keyed with SecretKey's UTF-8 bytes, Base64-encodes the result and
        /// then replaces only '+' with %2B. For example, "ab+c/d=" becomes "ab%2Bc/d=", and '/' and
        /// '=' are left as they are.
        /// </summary>
        private static string Hmac_Sha1AndBase64(string Source, string SecretKey)
        {
            string code = "utf-8";
            HMACSHA256 myHMACSHA256 = new HMACSHA256();
            myHMACSHA256.Key = System.Text.Encoding.GetEncoding(code).GetBytes(SecretKey);
            byte[] byteText = System.Text.Encoding.GetEncoding(code).GetBytes(Source);
            byte[] byteHMAC = myHMACSHA256.ComputeHash(byteText);
            return Convert.ToBase64String(byteHMAC).Replace("+", "%2B");
        }
        /// <summary>
        /// Ten digits of the current local hour (yyyyMMddHH) followed by an unpadded random number
        /// below 100000000, so the length varies from 11 to 18 characters.
        /// </summary>
        public string GetRadom()
        {
            Random rd = new Random();
            return DateTime.Now.ToString("yyyyMMddHH") + rd.Next(100000000);

        }
        public string GetListXml(string kuaidi, string tid, string kuaididanhao)
        {
            Log.WriteLogs("工商银行发货", "", "发货返回记录", "快递匹配信息:订单编号-" + tid + "快递名称-" + kuaidi, filename + "\\快递匹配");
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version='1.0' encoding='UTF-8'?>");
            sb.Append("<body>");
            sb.Append("<order_id>" + tid + "</order_id>");
            sb.Append("<logistics_company>" + this.GetExpress(kuaidi) + "</logistics_company>");
            sb.Append("<shipping_code>" + kuaididanhao + "</shipping_code>");
            sb.Append("<shipping_time>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "</shipping_time>");
            sb.Append("<shipping_user></shipping_user>");
            sb.Append("<notes></notes>");
            sb.Append("<products><product><product_id></product_id><product_code></product_code><product_name></product_name></product></products>");
            sb.Append("</body>");
            return sb.ToString();
        }
        public string GetCheckXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version='1.0' encoding='UTF-8'?>");
            sb.Append("<body>");
            sb.Append("<create_start_time>2014-8-8 01:01:01</create_start_time>");
            sb.Append("<create_end_time>2014-8-8 02:02:02</create_end_time>");
            sb.Append("<modify_time_from></modify_time_from>");
            sb.Append("<modify_time_to></modify_time_to>");
            sb.Append("<order_status></order_status>");
            sb.Append("</body>");

            return sb.ToString();
        }
        /// <summary>
        /// Returns the code of the first entry whose name contains the trimmed, lower-cased input;
        /// for example, "圆通" matches 圆通快递 and gives 0000000571. An empty input matches the first
        /// entry enumerated, and a null input throws inside the try and is logged. No match returns
        /// an empty string.
        /// </summary>
        public string GetExpress(string Express)
        {
            string expressCode = string.Empty;
            Dictionary<string, string> dic = GetDicExpres();
            try
            {
                foreach (KeyValuePair<string, string> dd in dic)
                {
                    if (dd.Value.Trim().ToLower().Contains(Express.Trim().ToLower()))
                    {
                        expressCode = dd.Key;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("工商银行发货失败", "", "发货返回记录", "快递匹配错误:" + ex.ToString(), filename + "\\发货日志");
            }
            Log.WriteLogs("工商银行发货", "", "发货返回记录", "快递匹配信息:快递名称-" + Express + "快递编号-" + expressCode, filename + "\\快递匹配");
            return expressCode;
        }
    }
}
