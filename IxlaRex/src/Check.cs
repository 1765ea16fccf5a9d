/*
 * Sends a platform request through the JSON-to-XML client and turns an error reply into a readable
 * message. CheckRight calls invokeAPI and tests the returned text for timeout wording, or for a
 * status reply that has code and msg but no data. An error reply goes to Dcxml, which reads the
 * code under response/status and has GetResponeErr map it to a message; timeout text is reported
 * as it stands. The three methods run in that order and share no state.
 */
namespace IxlaRex
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Text;
    using System.Xml;

    using DortaRo.Common;
    using DortaRo;
    /// <summary>
    /// 蘑菇街接口验证类
    /// </summary>
   public class Check
    {
        /// <summary>
        /// 验证机制
        /// </summary>
        /// <param name="params">参数</param>
        /// <param name="method">请求地址</param>
        /// <param name="MethodName">方法名</param>
        /// <param name="secrets">密钥</param>
        /// <param name="filename2">路径</param>
        /// <param name="msg">返回消息字符串</param>
        public static void CheckRight(IDictionary<string, string> @params, string method, string MethodName,string secrets, string filename2, out string msg)
        {
            string response = string.Empty;
            msg = string.Empty;
            StringBuilder strbul = new StringBuilder();
            // The empty string is passed to invokeAPI as its log file name. The text that comes
            // back is the converted XML, or the exception message when the call threw.
            strbul.Append(JsonRestClient.invokeAPI(@params, method, MethodName, "", out response));
            // An error test applied to the converted XML text, excluding timeout text; on a match
            // the status code is turned into a readable message.
            if (!strbul.ToString().Contains("超时") && !strbul.ToString().Contains("data") && strbul.ToString().Contains("code") && strbul.ToString().Contains("msg"))
            {
                // Dcxml parses the text as XML and returns the message for its status code. For
                // example, a reply whose status code is 10007 yields the message asking for
                // re-authorisation.
                msg = Dcxml(strbul.ToString());
                Log.WriteLogs("蘑菇街授权错误", response, MethodName, strbul.ToString(), filename2, true);
            }
            else
            {
                // Timeout text is reported here; any other text that is not an error
                // leaves msg empty.
                if (strbul.ToString().Contains("超时"))
                {
                    msg = strbul.ToString();
                    // Timeouts are logged under filename2 with a "\调用接口超时" suffix, so they are
                    // kept apart from the authorisation error log.
                    Log.WriteLogs("蘑菇街调用接口超时", response, MethodName, strbul.ToString(), filename2 + "\\调用接口超时", true);
                }
                else
                {
                    msg = "";
                }
            }
           
        }

        #region 错误代码
        /// <summary>
        ///错误代码解析
        /// </summary>
        /// <param name="respone"></param>
        /// <returns>返回错误解析</returns>
        public static string GetResponeErr(string respone)
        {
            // Known codes are replaced by their message. Any other value falls through the switch
            // and is returned unchanged: "13212" has no case and comes back as "13212", and a null
            // code returns null.
            switch (respone)
            {
                case "10001":
                    respone = "成功！"; break;
                case "10002":
                    respone = "开发者信息缺失！"; break;
                case "10003":
                    respone = "开发者没有填写回调地址或进行域名绑定！"; break;
                case "10004":
                    respone = "开发者没有填写回调地址与实际使用不一致！"; break;
                case "10005":
                    respone = "开发者绑定的域名与实际使用不一致！"; break;
                case "10006":
                    respone = "必要参数缺失！"; break;
                case "10007":
                    respone = "授权信息错误，请重新授权！"; break;
                case "10008":
                    respone = "服务器内部错误，请重试！"; break;
                case "10009":
                    respone = "没有该临时通行证信息！"; break;
                case "10010":
                    respone = "该临时通行证过期或重复使用！"; break;
                case "10011":
                    respone = "调用临时通行证权限效验失败！"; break;
                case "10012":
                    respone = "调用临时通行证回调地址验证失败！"; break;
                case "10013":
                    respone = "临时通行证验证签失败！"; break;
                case "10014":
                    respone = "临时通行证效验开发者身份失败！"; break;
                case "10015":
                    respone = "该应用没有此方法权限！"; break;
                case "10016":
                    respone = "此方法不存在！"; break;
                case "10017":
                    respone = "权限受限！"; break;
                case "10018":
                    respone = "授权通行证不存在或已过期！"; break;
                case "10019":
                    respone = "授权通行证验证开发者身份失败！"; break;
                case "10020":
                    respone = "授权通行证已过期！"; break;
                case "10021":
                    respone = "开发者信息效验失败！"; break;
                case "10022":
                    respone = "次服务不存在！"; break;
                case "10023":
                    respone = "您购买的服务器已过期，请重新购买！"; break;
                //订单错误
                case "13201":
                    respone = "权限调用出错！"; break;
                case "13202":
                    respone = "调用方法未找到！"; break;
                case "13203":
                    respone = "权限不足或没有这个接口，无法调用这个接口！"; break;
                case "13204":
                    respone = "调用接口是发生异常！"; break;
                case "13205":
                    respone = "确实必要参数！"; break;
                case "13206":
                    respone = "未找到卖家userid！"; break;
                case "13207":
                    respone = "快递单号或物流公司名称错误，请核对蘑菇街支持的快递公司！"; break;
                case "13208":
                    respone = "无法获取此订单信息，原因：非此卖家订单！"; break;
                // These three cases state the limits the order queries must keep: at most 50 per
                // page, a start no later than the end, and a span of no more than 7 days.
                case "13209":    
                    respone = "每页数量不能超过50！"; break;
                case "13210":
                    respone = "开始时间不能大于结束时间！"; break;
                case "13211":
                    respone = "时间不能大于7天！"; break;
                case "13213":
                    respone = "没有找到对应的statu状态！"; break;

            }
            return respone;
        }
        #endregion


        #region 解析XML
        /// <summary>
        /// 解析xml
        /// </summary>
        /// <param name="Xmlstr">XML字符串</param>
        /// <returns>返回查询到的文本信息</returns>
        public static string Dcxml(string Xmlstr)
        {
            string response = string.Empty;
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(Xmlstr.ToString());
            // The path is relative to the document node, so it matches only a root element named
            // response; invokeAPI creates that root when it wraps the reply.
            XmlNodeList xnl = xd.SelectNodes("response/status");
            // If there are several status elements, only the last code is kept. If there is none,
            // the result stays empty.
            foreach (XmlNode xeln in xnl)
            {
                // A status element without a code child makes SelectSingleNode return null, and
                // reading InnerText then throws.
                string code = xeln.SelectSingleNode("code").InnerText;
                response = GetResponeErr(code.Trim());
            }
            return response;
        }
        #endregion
    }
}
