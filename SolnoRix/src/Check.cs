/*
 * Checks a shop's API credentials with a test orders-list call and turns error replies from that
 * API into readable Chinese messages. CheckRight sends the call through JsonRestClient.RetryApi
 * and sorts the reply into three cases, handing error replies to CheckResponseError.
 * CheckResponseError pulls either an error_msg/error_code pair or an operation/operCode pair out
 * of the reply with DataHelper.GetNodeText. XmlCheck logs any Error element's operCode as text
 * from GetOrderStatus, then reports whether a given closing tag is present. All members are static
 * and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DortaRo;
using DortaRo.Common;
using System.Windows.Forms;

namespace SolnoRix
{
    public class Check : ZendazoDataCheck
    {

        public static void CheckRight(Dictionary<string, string> dic, out string returnMsg)
        {
            returnMsg = string.Empty;

            string responseData = string.Empty;
            string Url = string.Empty;
            string appKey = string.Empty;

            // If "app_key" is missing, appKey is null and string.Format renders it as empty, so
            // the log filename is still built.
            dic.TryGetValue("app_key", out appKey);
            string methodName = "dangdang.orders.list.get";
            // This writes into the caller's dictionary, so the "method" entry stays set after the
            // call returns.
            dic["method"] = methodName;
            string filename = string.Format("{0}\\CheckRight_DangDang_{1}_", Application.StartupPath, appKey);
            // The call is retried up to 5 times, and the filename prefix ties its logs to this app
            // key.
            responseData  = JsonRestClient.RetryApi(dic, "GET", methodName,  5, filename, null, null, out Url);

            // This case is tested first, and the raw reply is appended without parsing.
            if (responseData.Contains("不可以重试"))
            {
                returnMsg = "授权码填写错误:";
                returnMsg = returnMsg + responseData;
            }
            else if (responseData.ToLower().Contains("error"))
            {
                // Any case-insensitive "error", such as "error_response", reaches here, and
                // CheckResponseError supplies the detail.
                returnMsg = "授权码填写错误:";
                returnMsg = returnMsg + CheckResponseError(responseData);
            }

            else
            {
                // An empty returnMsg is how callers tell that the credentials passed.
                returnMsg = string.Empty;
            }
        }

        #region 获取API返回信息检查回传状态
        /// <summary>
        /// 判定方法
        /// </summary>
        /// <param name="NodeName"></param>
        /// <param name="xmlstr"></param>
        /// <returns></returns>
        public static bool XmlCheck(string NodeName, string xmlstr)
        {
            //<Error><operation>dangdang.logistics.arrive.update</operation><operCode>700</operCode><desc>修改物流信息频率过快</desc></Error>
            if (xmlstr.Contains("Error"))
            {
                string response = "";
                XmlDocument xmlDoc = new XmlDocument();
                // LoadXml throws XmlException when a reply contains "Error" but is not well-formed
                // XML.
                xmlDoc.LoadXml(xmlstr);
                System.Xml.XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Error");
                foreach (System.Xml.XmlNode xn2 in nodeList)
                {
                    if (xn2.SelectSingleNode("operCode") != null)
                    {
                        response = GetOrderStatus(xn2.SelectSingleNode("operCode").InnerText);
                        // Code 700 has no case in GetOrderStatus, so the default text ends in
                        // "700" and this branch matches it.
                        if (response.Contains("700"))
                            Log.WriteLogs("", "", "", "", "访问过于频繁，此操作只允许开启一个同步，请关闭界面2分钟后从新同步！", false);
                        else
                            Log.WriteLogs("", "", "", "", string.Format("{0} 请注意接口参数是否正确\n", response), false);
                    }

                }
            }

            //检查是不是结束标签都是一样的：(</"+NodeName+">)

            if (string.IsNullOrEmpty(xmlstr))
            { 
                return false;
            }
            else
            {
                // Logged errors above do not affect the result. For example, NodeName "order" is
                // true only if "</order>" appears.
                if (xmlstr.Contains("</" + NodeName + ">"))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 根据返回结果判定程序状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static string GetOrderStatus(string status)
        {

            // Codes that match no case fall to the default, which appends the raw code.
            switch (status.ToUpper())
            {
                case "420":
                    return "接口权限:未开通";
                case "421":
                    return "接口权限:停用";
                case "422":
                    return "接口权限:到期";
                case "423":
                    return "接口权限:关闭";
                case "424":
                    return "接口权限:欠费";
                case "425":
                    return "接口权限:终止合作";
                case "0":
                    return "操作成功";
                case "500":
                    return "系统异常";
                case "410":
                    return "身份验证错误: 店铺ID为空";
                case "411":
                    return "身份验证错误: 店铺ID不存在";
                case "412":
                    return "身份验证错误: Key值为空";
                case "413":
                    return "身份验证错误: Key值错误";
                default:
                    return "请参考当当Api文档,错误编号为："+status;
            }
            
        }

        /// <summary>
        /// 根据返回结果组装错误信息
        /// </summary>
        public static string CheckResponseError(string responseData)
        {
            string errorMsg = string.Empty;
            // An empty reply enters this branch because of IsNullOrEmpty. It matches neither inner
            // pair, so it gets the "incomplete reply" message.
            if (responseData.ToLower().Contains("error_response") || responseData.Contains("Error") || string.IsNullOrEmpty(responseData))
            {
                // The error_msg/error_code pair is checked before the operation/operCode pair, so
                // a reply holding both formats reports the first pair.
                if (responseData.ToLower().Contains("error_code") && responseData.ToLower().Contains("error_msg"))
                {
                    return string.Format("错误消息是【{0}】  错误代码是【{1}】", DataHelper.GetNodeText(responseData, "error_msg"), DataHelper.GetNodeText(responseData, "error_code"));
                }
                else if (responseData.ToLower().Contains("operation") && responseData.ToLower().Contains("opercode"))
                {
                    // For replies in the Error-element format, the operation name stands in as the
                    // message text.
                    return string.Format("错误消息是【{0}】  错误代码是【{1}】", DataHelper.GetNodeText(responseData, "operation"), DataHelper.GetNodeText(responseData, "operCode"));
                }
                else
                {
                    return "错误消息是【接口返回信息不完整】";
                }
            }
            else if (responseData.Contains("请求当当接口异常"))
            {
                return "错误消息是【程序内部错误，请求当当接口异常】";
            }
            else
            {
                // errorMsg is still empty here, so a reply with no recognised error yields an
                // empty string.
                return errorMsg;
            }
        }
        #endregion
    }
}
