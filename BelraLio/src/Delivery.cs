/*
 * Ships one order through the shop API. DeliveryTrade loads shop settings with DeliveryInit, then
 * asks CanDelivery to read the order's status from order/details, and only when the order is
 * awaiting shipment posts the tracking number and carrier code to order/deliver. The vcode and
 * req_dic fields are shared instance state, so DeliveryInit has to run before CanDelivery. The
 * order_id that CanDelivery puts into req_dic is still there when the deliver call is built.
 * Replies arrive as XML text converted from JSON, and each outcome is decided by substring checks
 * on tags such as code, status_text and affect.
 */
using System;
using System.Collections.Generic;
using DortaRo;
using DortaRo.Common;
using System.Data;
using System.Web;
using System.Security.Cryptography;

namespace BelraLio
{
    /// <summary>
    /// 发货
    /// </summary>
    public class Delivery : EdbDataCheck, IDelivery
    {
        #region   全局变量

        private string app_key;
        private string secrets;
        private string method;
        private string vcode;
        private string url = "";
        /// <summary>
        /// Request parameters shared by CanDelivery and the deliver call in DeliveryTrade; entries
        /// set in one step stay for the next within the same instance.
        /// </summary>
        Dictionary<string, string> req_dic = new Dictionary<string, string>();

        #endregion
        /// <summary>
        /// Runs the base setup for the 订单发货 operation, builds the shop's parameter dictionary and
        /// copies its vcode into the field that CanDelivery writes back into req_dic; the out
        /// method is set to an empty string.
        /// </summary>
        public Dictionary<string, string> DeliveryInit(DataRow dr, string runbatch, out string method)
        {
            base.Set(dr, "订单发货", runbatch);

            Dictionary<string, string> req_dic = Init.InitDeliveryList(dr);
            req_dic.TryGetValue("vcode", out vcode);
            method = string.Empty;
            return req_dic;
        }

        /// <summary>
        /// Returns true only when order/details reports code 0, status 等待发货 and no refund in
        /// progress; every other case fills result with a code and message and returns false.
        /// </summary>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, DataRow drShop, out DeliveryResult result)
        {
            bool can_Do = false;

            result = new DeliveryResult();

            Trade trade = new Trade();
            req_dic["vcode"] = vcode;
            req_dic["order_id"] = tid;

            String url = MeiLishuoJsonRestClient.ApiUrl + "order/details?";
            // The out argument replaces url with the address invokeAPI actually called, or null
            // when the last attempt threw.
            string infos = MeiLishuoJsonRestClient.RetryApi(req_dic, url, method, retryMax, secrets, filename, filename_list, null, out url);

            // An empty reply from RetryApi holds no code tag, so a lookup that never got an answer
            // ends in the 非规定返回 branch with an empty data string.
            if (infos.Contains("<code>0</code>"))
            {
                //交易进行中
                if (infos.Contains("<status_text>等待发货</status_text>") && !infos.Contains("<refund_status_text>退款处理中</refund_status_text>"))
                {
                    can_Do = true;
                }
                else
                {
                    // Waiting for receipt or completed means the parcel already went out, so this
                    // is reported as 已经发货 rather than as a failure.
                    if (infos.Contains("<status_text>等待确认收货</status_text>") || infos.Contains("<status_text>交易成功</status_text>"))
                    {
                        result.resultCode = DeliveryResultCode.已经发货;
                        result.errMsg = string.Format("订单号{0},实际状态为{1}。", tid, DataHelper.GetNodeText(infos, "status_text"));
                    }
                    else
                    {
                        //交易尚未进行或者已退款完成
                        result.resultCode = DeliveryResultCode.发货失败_订单状态错误;
                        // The message quotes both status_text and refund_status_text, for example
                        // an order not yet paid or one whose refund has finished.
                        result.errMsg = string.Format("接口调用错误:订单号{0}实际状态为{1}并且订单已{2}", tid, DataHelper.GetNodeText(infos, "status_text"), DataHelper.GetNodeText(infos, "refund_status_text"));
                    }
                }
            }
            else
            {
                result.resultCode = DeliveryResultCode.非规定返回;
                result.errMsg = string.Format("接口调用错误，美丽说返回完整数据{0}", infos);
                //不能发货--退出
            }
            return can_Do;
        }

        #region 发货

        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            method = MeiLishuoJsonRestClient.ApiUrl + "order/deliver?";

            DeliveryResult result = new DeliveryResult();
            // Passing the method field as the out argument replaces the deliver address set above
            // with an empty string before CanDelivery uses it.
            DeliveryInit(drShop, runbatch, out method);
            string tid = drData["原始编号"].ToString();

            if (!CanDelivery(req_dic, tid, drShop, out result))
            {
                result.responeStr = result.errMsg;
                return result;
            }
            else
            {
                #region 具体发货步骤


                // vcode moves into the query string and out of the parameters, because invokeAPI
                // appends every remaining parameter after this URL; with vcode abc the request
                // goes to order/deliver?vcode=abc& followed by order_id, express_id and
                // express_code.
                url = MeiLishuoJsonRestClient.ApiUrl + "order/deliver?vcode=" + req_dic["vcode"] + "&";
                req_dic.Remove("vcode");

                req_dic["express_id"] = drData["快递单号"].ToString();//物流单号
                req_dic["express_code"] = drData["美丽说编号"].ToString();//物流代码

                // filename2 is null here, so a delivery that never gets a reply is not written to
                // a retry record; result.requestUrl receives the address called.
                string respone = MeiLishuoJsonRestClient.RetryApi(req_dic, url, string.Empty, retryMax, secrets, filename,  null, null, out result.requestUrl);
                result.responeStr = respone;
                downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, tid, result.requestUrl, respone);
                if (!string.IsNullOrEmpty(respone))
                {
                    // Success needs code 0 and affect 1, meaning one order was changed; a code-0
                    // reply with affect 0 still counts as 发货失败_订单状态错误.
                    if (respone.Contains("<code>0</code>") && respone.Contains("<affect>1</affect>"))
                    {
                        result.resultCode = DeliveryResultCode.发货成功;
                    }
                    else
                    {
                        result.resultCode = DeliveryResultCode.发货失败_订单状态错误;
                        result.errMsg = string.Format("{0}发货失败，请检查该订单信息。", tid);
                        result.responeStr = result.errMsg;
                    }
                }
                else
                {
                    // Every retry came back empty, which includes network errors and replies that
                    // could not be converted to XML.
                    result.resultCode = DeliveryResultCode.发货失败_订单状态错误;
                    result.errMsg = string.Format("接口调用错误:实际发货返回数据为空！");
                    result.responeStr = result.errMsg;
                    return result;
                }

                return result;

               

                #endregion
            }


        }

       

        #endregion

    }
}
