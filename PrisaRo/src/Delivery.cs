/*
 * Marks one order as shipped on the remote shop by posting its order id and tracking number in a
 * signed request, then maps the response to a DeliveryResult code. DeliveryInit loads url, token
 * and credentials from the shop row and runs a rights check. DeliveryTrade calls it for every
 * order, then adds the order fields and the signature to the dictionary it returned.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using DortaRo;
using DortaRo.Common;

namespace PrisaRo
{
    public class Delivery : EdbDataCheck, IDelivery
    {
        private String token;
        private String url;
        private String act, api_version;
        private String userName, pwd;
        /// <summary>
        /// Replaced in DeliveryInit by the shop row's 单据状态 whenever that cell is not empty.
        /// </summary>
        private string allowedStatus = "已付款,货到付款";
        private string notNeesStatus = "已完成,已发货";
        public string path = System.Windows.Forms.Application.StartupPath + "\\UserData\\";
        private Dictionary<string, string> req_dic = new Dictionary<string, string>();


        public Dictionary<string, string> DeliveryInit(System.Data.DataRow drShop, string runbatch, out string errMsg)
        {
            errMsg = "";
            string filepath = System.Windows.Forms.Application.ExecutablePath + "\\DeliveryTrade";

            this.Set(drShop, "订单发货", runbatch);
            if (!string.IsNullOrEmpty(drShop["单据状态"].ToString()))
            {

                allowedStatus = drShop["单据状态"].ToString();
            }
            Dictionary<string, string> dic = Init.InitDeliveryList(drShop);
            dic.TryGetValue("url", out url);
            dic.TryGetValue("token", out token);
            dic.TryGetValue("act", out act);
            dic.TryGetValue("api_version", out api_version);
            dic.TryGetValue("username", out userName);
            dic.TryGetValue("password", out pwd);
            // req_dic and the returned dictionary are the same object, so a later change made
            // through either name changes the request that gets posted.
            req_dic = dic;
            // The rights check result goes only into errMsg; the method returns the dictionary
            // either way.
            Check.CheckRight(userName, pwd, token, url, out errMsg);
            return req_dic;
        }

        public DeliveryResult DeliveryTrade(System.Data.DataRow drShop, System.Data.DataRow drData, string runbatch)
        {
            DeliveryResult ordorsendgoods_result = default(DeliveryResult);
            string localTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string filepath = System.Windows.Forms.Application.ExecutablePath + "\\DeliveryTrade";
            string filepath1 = path + "\\DeliveryTradeLog";
            //错误情况下返回：
            ordorsendgoods_result.errMsg = null;
            DeliveryResult result = default(DeliveryResult);
            try
            {
                Dictionary<string, string> dic = DeliveryInit(drShop, runbatch, out ordorsendgoods_result.errMsg);
                string tid = drData["原始编号"].ToString();
                string logistics_ower = drData["快递单号"].ToString();
                dic["order_id"] = tid;
                dic["order_status"] = "1";
                dic["outid"] = logistics_ower;
                // Removing url from the shared dictionary keeps it out of the signed fields; the
                // url field is passed to RetryApi separately as the endpoint.
                req_dic.Remove("url");
                string ac = EncryptUtil.Signature(dic, token, "ac");
                dic.Add("ac", ac);
                string post = "post";
                string res = "";
                res = JsonRestClient.RetryApi(req_dic, post, "批量发货", retryMax, "", filepath, filepath1, "", out result.requestUrl, url);
                // A reply saying the order number is wrong is checked before success. It yields
                // INVALID, with the raw response as errMsg.
                if (res.Contains("订单号不对"))
                {
                    result.errMsg = res;
                    result.resultCode = DeliveryResultCode.INVALID;
                    return result;

                }
                if (res.Contains("success"))
                {

                    string delivery_result = "true";
                    // Here resultCode becomes OK and orderStatus becomes 1. A 发货守护 operation on
                    // the shop row then overrides them with INVALID and 2.
                    result.resultCode = (delivery_result == "true" ? DeliveryResultCode.OK :
                             DeliveryResultCode.INCOMPLETE);
                    result.orderStatus = "1";
                    if (drShop["操作类型"] != null && drShop["操作类型"].ToString() == "发货守护")
                    {
                        result.resultCode = DeliveryResultCode.INVALID;
                        result.orderStatus = "2";
                        return result;

                    }
                    else
                    {
                        return result;
                    }
                }
                else
                {
                    // Any other response is logged, marked INCOMPLETE, and reported through a
                    // progress message that carries the request url.
                    DortaRo.Common.Log.WriteLogs("ecShop批量发货", "", "批量发货", res, this.filepath, true);
                    result.resultCode = DeliveryResultCode.INCOMPLETE;
                    result.responeStr = "";
                    result.errMsg = "订单编号:" + tid + "发货失败";
                    downInfoHandler.PostMsg(this.downLoaderInfo, tid, Operation, tid, result.requestUrl, "订单编号:" + tid + "发货失败");
                    return result;
                }
            }
            catch (System.Exception ex)
            {

                // Exceptions, including a missing column in either row, become BANNED, with the
                // exception message prefixed.
                DortaRo.Common.Log.WriteLogs("ecShop批量发货", "", ex.Message, "", this.filepath, false);
                result.errMsg = "批量发货异常：" + ex.Message;
                result.resultCode = DeliveryResultCode.BANNED;
                return result;
            }
        }
    }
}
