/*
 * Ships orders through a remote trade API. DeliveryTrade loads credentials and request parameters
 * through DeliveryInit on first use. It then has CanDelivery fetch the order with "kdt.trade.get"
 * and judge its status, and only after that sends "kdt.logistics.online.confirm" with the tracking
 * number and carrier code. Both calls reuse the same request dictionary, so each overwrites
 * method, tid and timestamp before sending. SignComparer is a separate ordinal string comparer
 * exposed through a lazily created instance.
 */
using DortaRo;
using DortaRo.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace WellaVik
{
    /// <summary>
    /// 发货
    /// </summary>
    class Delivery:EdbDataCheck,IDelivery
    {
        StringBuilder sberr = new StringBuilder();
        string secret;
        string app_id;
        string url = "";
        string sub_tids;

        /// <summary>
        /// DeliveryInit fills this dictionary; while it is empty, DeliveryTrade treats
        /// initialization as not yet done.
        /// </summary>
        Dictionary<string, string> req_dic = new Dictionary<string, string>();

        /// <summary>
        /// 发货初始数据
        /// </summary>
        /// <param name="drShop">店铺信息</param>
        /// <param name="runbatch">运行批次</param>
        /// <param name="errmsg">错误信息</param>
        public void DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            errmsg = "";
            base.Set(drShop,"订单发货", runbatch);

            // This local dictionary holds the app_id and secret read from the shop row; it is
            // stored into the field only at the end, after the permission check.
            Dictionary<string, string> req_dic = Init.InitDeliveryList(drShop);
            req_dic.TryGetValue("app_id",out app_id);
            req_dic.TryGetValue("secret", out secret);
            // A failed permission check is only logged; initialization still completes and errmsg
            // carries the message back to the caller.
            Check.CheckRight(app_id,secret, "", "", out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                DortaRo.Common.Log.WriteLogs("口袋通权限检查", "", "口袋通权限检查", errmsg, filename + "\\口袋通权限检查", false);
            }
            this.req_dic = req_dic;
        }

        bool isZiOrder=false;
        /// <summary>
        /// 当前订单是否能够发货
        /// </summary>
        /// <param name="req_dic">接口参数</param>
        /// <param name="tid">订单号</param>
        /// <param name="drShop">店铺信息</param>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, DataRow drShop,out DeliveryResult result)
        {
            bool flag =false;
            result =new DeliveryResult();
            // "method" is replaced only when already present; the retry call below reads
            // req_dic["method"], so the key must exist by this point.
            if (req_dic.ContainsKey("method"))
            {
                req_dic["method"] = "kdt.trade.get";
            }
            req_dic["tid"] = tid;
            // The timestamp is refreshed on every call, so a reused dictionary is sent with the
            // current time.
            req_dic["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string responeStr = JsonRestClient.RetryApi(req_dic, "", req_dic["method"], retryMax, secret, filename, filename_detail, "tid",out url);
            // Errors are detected by a substring match on the raw JSON; responses are converted to
            // XML so DataHelper.GetNodeText can read fields such as tid, status and code.
            if (!responeStr.Contains("error_response"))
            {
                result.responeStr = JsonConvert.DeserializeXmlNode(responeStr).OuterXml;
                // Only the awaiting-shipment status allows delivery; a response containing
                // WAIT_SELLER_SEND_GOODS returns true with resultCode left at its default.
                if (result.responeStr.Contains("WAIT_SELLER_SEND_GOODS"))
                {
                    flag = true;
                }
                else if (result.responeStr.Contains("WAIT_BUYER_CONFIRM_GOODS") || result.responeStr.Contains("TRADE_BUYER_SIGNED"))
                {
                    result.resultCode =DeliveryResultCode.LocalSHOrder;
                    result.errMsg = "订单号:" + DataHelper.GetNodeText(result.responeStr, "tid") + "实际状态为：" + DataHelper.GetNodeText(result.responeStr, "status");
                }
                else if (result.responeStr.Contains("TRADE_NO_CREATE_PAY") || result.responeStr.Contains("WAIT_BUYER_PAY"))
                {
                    result.resultCode =DeliveryResultCode.PayError;
                    result.errMsg = "发货失败,订单号：" +DataHelper.GetNodeText(result.responeStr, "tid") + "实际状态为:" + DataHelper.GetNodeText(result.responeStr, "status");
                }
                else
                {
                    // Any other status also becomes PayError, but without message text.
                    result.resultCode =DeliveryResultCode.PayError; 
                }
            }
            else
            {
                result.responeStr= JsonConvert.DeserializeXmlNode(responeStr).OuterXml;
                result.resultCode = DeliveryResultCode.OrderError;
                // The API error code is mapped to a readable message.
                result.errMsg =  EncryptUtil.GetErrmsg(DataHelper.GetNodeText(result.responeStr, "code"));
            }

            return flag;
        }

        /// <summary>
        /// 订单发货接口
        /// </summary>
        /// <param name="drShop">店铺信息</param>
        /// <param name="drData">物流信息</param>
        /// <param name="runbatch">运行批次</param>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            string responeStr = string.Empty;
            DeliveryResult result=new DeliveryResult();
            // Initialization runs lazily on the first call, using this call's shop row.
            if (req_dic.Count == 0)
            {
                DeliveryInit(drShop, runbatch, out result.errMsg);
            }
            string tid = drData["原始编号"].ToString();
            // CanDelivery replaces result entirely, so the returned object carries its code and
            // message; the message is also copied into responeStr.
            if (!CanDelivery(req_dic, tid, drShop,out result))
            {
                result.responeStr= result.errMsg;
                return result;
            }

            // The same dictionary is reused: method, timestamp and tid are overwritten, and the
            // tracking number and carrier code are added.
            req_dic["method"] = "kdt.logistics.online.confirm";
            req_dic["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            req_dic["tid"] = tid;
            req_dic["out_sid"] = drData["快递单号"].ToString();
            // The carrier name from the data row is mapped to the API's carrier type code.
            req_dic["out_stype"] = EncryptUtil.GetStype(drData["快递公司名称"].ToString()).ToString();
            responeStr = JsonRestClient.RetryApi(req_dic, "", "kdt.logistics.online.confirm", retryMax, secret,filename, filename_list, null, out url);
            // The raw response is posted before it is checked, so failures are recorded too.
            downInfoHandler.PostMsg(downLoaderInfo, tid, Operation, tid, result.requestUrl, responeStr);

            // Any error response is reported as PayError, with the mapped message also placed in
            // responeStr.
            if (responeStr.Contains("error_response"))
            {
                result.resultCode =DeliveryResultCode.PayError;
                result.errMsg = EncryptUtil.GetErrmsg(DataHelper.GetNodeText(JsonConvert.DeserializeXmlNode(responeStr).OuterXml, "code"));
                result.responeStr= result.errMsg;
                return result;
            }
            else
            {
                result.resultCode =DeliveryResultCode.SUCCESS;
            }
            return result;
        }
    }

    public class SignComparer : IComparer<string>
    {
        private static SignComparer instance;

        /// <summary>
        /// Orders strings by ordinal character values, placing null before any non-null string.
        /// </summary>
        public int Compare(string src, string des)
        {
            // Equal strings, including two nulls, return 0 before any null check.
            if (src == des)
                return 0;
            if (src == null)
                return -1;
            if (des == null)
                return 1;
            int minLen = Math.Min(src.Length, des.Length);
            char srcC, desC;
            for (int i = 0; i < minLen; i++)
            {
                srcC = src[i];
                desC = des[i];
                if (desC != srcC)
                {
                    if (srcC < desC)
                        return -1;
                    else
                        return 1;
                }
            }

            // Reached only when one string is a prefix of the other, since equal strings already
            // returned 0; "ab" against "abc" gives -1 and "abc" against "ab" gives 1.
            if (src.Length < des.Length)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        public static SignComparer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SignComparer();
                }
                return instance;
            }
        }
    }
}
