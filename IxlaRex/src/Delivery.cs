/*
 * Ships orders on the platform by posting JsonRestClient requests to JsonRestClient.ApiUrl, each
 * one built from Init.InitDeliveryList for the shop. DeliveryInit binds the shop context and runs
 * a permission check, using a recent trade-list query as the request. For each waybill row,
 * DeliveryTrade first turns away virtual shipping. It then asks CanDelivery for the trade's live
 * status and, only when that allows it, sends a logistics request with the courier code from
 * GetExpress and the tracking number. The outcome is returned as a DeliveryResult whose code tells
 * success, failure, no-shipping-needed and error apart.
 */
using DortaRo;
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace IxlaRex
{
    public class Delivery : EdbDataCheck, IDelivery
    {
        private string app_key = string.Empty;
        private string method = string.Empty;
        private string access_token = string.Empty;
        private string MethodName = string.Empty;
        private string URL = string.Empty;
        private Dictionary<string, string> req_dic = new Dictionary<string, string>();

        public void DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            errmsg = ""; 
            //传参分析
            method = JsonRestClient.ApiUrl;
            MethodName = "post";       
            // Set binds the base class to this shop row, the 订单发货 operation and the batch; the
            // filename used by the check and log calls below is inherited from it.
            base.Set(drShop,"订单发货", runbatch);
            Dictionary<string, string> req_dic = Init.InitDeliveryList(drShop);

            // A trade-list query for page 1 of 10, with start_created six days before now and
            // end_created now, is the request handed to CheckRight to test the shop's access.
            req_dic["method"] = "youdian.trade.sold.get";
             req_dic.Add("page_no", "1");
            req_dic.Add("page_size", "10");
            MethodName = "post";

            req_dic.Add("start_created", DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss"));
            req_dic.Add("end_created", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            Check.CheckRight(req_dic, method, MethodName, "", filename, out errmsg);
            // A non-empty errmsg is logged and also reaches the caller through the out parameter;
            // initialisation carries on either way.
            if (!string.IsNullOrEmpty(errmsg))
            {
                Log.WriteLogs("蘑菇街权限检查", "", "蘑菇街权限检查", errmsg, filename + "\\蘑菇街权限检查", false);
            }
             // Only at this point does the field receive the request built above, because the
             // local req_dic declared earlier hides it.
             this.req_dic = req_dic;
        }

        /// <summary>
        /// Looks up one trade by tid with a fresh request built from drShop and returns true only
        /// for an active trade that has not shipped and is paid or partly refunded; otherwise
        /// result carries the code and reason.
        /// </summary>
        public bool CanDelivery(Dictionary<string,string> req_dic,string tid,DataRow drShop,out DeliveryResult result)
        {
            bool flag = false;
            result = new DeliveryResult();
            Dictionary<string, string> request_dic_new = Init.InitDeliveryList(drShop);
            method = JsonRestClient.ApiUrl;
            request_dic_new["method"] = "youdian.trade.get";
            request_dic_new["tid"] = tid;

            // The list-query time window is dropped because the lookup is by tid; Remove on a
            // missing key does nothing.
            request_dic_new.Remove("start_created");
            request_dic_new.Remove("end_created");
            MethodName = "post";
            string responeXml = JsonRestClient.invokeAPI(request_dic_new, method, MethodName, filename,out URL);
            // Statuses are read only from a response containing the 10001 code element; any other
            // code gives 异常, with a message from Check.GetResponeErr.
            if (responeXml.Contains("<code>10001</code>"))
            {
                // The checks are substring tests on the whole response, taken in order, so the
                // first match wins: TRADE_ACTIVE with REFUND_PART and SHIP_NO still ships, and
                // REFUNDING is tested before REFUND_ALL and the shipped states.
                if (responeXml.Contains("TRADE_ACTIVE") && responeXml.Contains("PAY_FINISH") && responeXml.Contains("SHIP_NO"))
                {
                    flag = true;

                }
                else if (responeXml.Contains("TRADE_ACTIVE") && responeXml.Contains("REFUND_PART") && responeXml.Contains("SHIP_NO"))
                {
                    flag = true;
                }
                else if (responeXml.Contains("TRADE_ACTIVE") && responeXml.Contains("REFUNDING"))
                {
                    // 无需发货 tells the caller that no shipping is needed, and errMsg names the
                    // trade's actual state with its tid.
                    result.resultCode = DeliveryResultCode.无需发货;
                    result.errMsg = "订单号:" + DataHelper.GetNodeText(responeXml, "tid") + "实际状态为：退款中";
                }
                else if (responeXml.Contains("TRADE_ACTIVE") && responeXml.Contains("REFUND_ALL"))
                {
                    result.resultCode = DeliveryResultCode.无需发货;
                    result.errMsg = "订单号:" + DataHelper.GetNodeText(responeXml, "tid") + "实际状态为：交易成功";
                }
                else if (responeXml.Contains("TRADE_ACTIVE") && responeXml.Contains("SHIP_PREPARE"))
                {
                    result.resultCode = DeliveryResultCode.无需发货;
                    result.errMsg = "订单号:" + DataHelper.GetNodeText(responeXml, "tid") + "实际状态为：已发货";
                }
                else if (responeXml.Contains("TRADE_ACTIVE") && responeXml.Contains("SHIP_RECEIVED"))
                {
                    result.resultCode = DeliveryResultCode.无需发货;
                    result.errMsg = "订单号:" + DataHelper.GetNodeText(responeXml, "tid") + "实际状态为：已发货";
                }
                else
                {
                    // An unrecognised status is a failure, and this branch sets no errMsg.
                    result.resultCode = DeliveryResultCode.失败;
                }
            }
            else
            {
                result.resultCode = DeliveryResultCode.异常;
                result.errMsg = Check.GetResponeErr(DataHelper.GetNodeText(responeXml, "code"));
            }
            return flag;
        }

        /// <summary>
        /// Ships one waybill row: 原始编号 is the platform trade id, 快递公司名称 the courier display name
        /// and 快递单号 the tracking number.
        /// </summary>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            DeliveryResult deliveryResult_two=new DeliveryResult();
            
            if (drData["快递公司名称"].ToString() == "虚拟发货")
            {
                // Nothing is sent: a failure, so the waybill is not taken as shipped.
                deliveryResult_two.resultCode = DeliveryResultCode.失败;
                deliveryResult_two.errMsg = "该平台不支持虚拟发货操作！";
                deliveryResult_two.responeStr = deliveryResult_two.errMsg;
                return deliveryResult_two;
            }
            string order_no = drData["原始编号"].ToString();
            // CanDelivery replaces deliveryResult_two through its out parameter; when it refuses,
            // its reason is copied into responeStr and returned without any shipping call.
            if (!CanDelivery(this.req_dic, order_no, drShop, out deliveryResult_two))
            {
                deliveryResult_two.responeStr = deliveryResult_two.errMsg;
                return deliveryResult_two;

            }
            Dictionary<string, string> req_dic = Init.InitDeliveryList(drShop);
            method = JsonRestClient.ApiUrl;
            MethodName = "post";
            req_dic["method"] = "youdian.logistics.send";
            req_dic["tid"] = order_no;
            // A courier name that matches nothing yields an empty company_code, which is still
            // sent.
            req_dic["company_code"] = GetExpress(drData["快递公司名称"].ToString());
            req_dic["out_sid"] = drData["快递单号"].ToString();          
            req_dic.Remove("start_created");
            req_dic.Remove("end_created");
            string errMsg = null;
            // URL receives the request address through the out parameter.
            string responeStr = JsonRestClient.invokeAPI(req_dic, method, MethodName, filename,out URL);
            deliveryResult_two.responeStr = responeStr;
            if (!string.IsNullOrEmpty(responeStr))
            {
                // Success is judged only by a status element of 0 in the raw text; any other reply
                // is a failure whose message joins the msg and status texts, is logged and is
                // posted to the download handler.
                if (responeStr.Contains("<status>0</status>"))
                {
                    string isSuccess = "true";
                    deliveryResult_two.resultCode = isSuccess == "true" ? DeliveryResultCode.成功 : DeliveryResultCode.失败;

                }
                else
                {
                    deliveryResult_two.resultCode = DeliveryResultCode.失败;
                    deliveryResult_two.errMsg = DataHelper.GetNodeText(responeStr, "msg") + DataHelper.GetNodeText(responeStr, "status");
                    Log.WriteLogs("蘑菇街发货失败", "", "发货返回记录", DataHelper.GetNodeText(responeStr, "msg") + DataHelper.GetNodeText(responeStr, "status"), filename + "\\发货日志", false);
                    downInfoHandler.PostMsg(downLoaderInfo, order_no, Operation, order_no, deliveryResult_two.requestUrl, DataHelper.GetNodeText(responeStr, "msg"));
                }
                return deliveryResult_two;
            }
            else
            {
                // An empty reply is a failure with a fixed message, and responeStr has already
                // been set to that empty reply.
                deliveryResult_two.resultCode = DeliveryResultCode.失败;
                deliveryResult_two.errMsg = "接口调用错误:实际发货返回数据为空！";
                return deliveryResult_two;
            }
        }
        /// <summary>
        /// Matches by substring of the display name; an exact match wins, otherwise the last match:
        /// "EMS" matches both "EMS" and "EMS国际" and returns ems. An empty name matches every entry
        /// and returns the last key.
        /// </summary>
        public string GetExpress(string Express)
        {
            // Stays empty when no display name contains Express.
            string dic_str = string.Empty;
            Dictionary<string, string> dic_express = GetDicExpres();
            try
            {
                foreach (KeyValuePair<string, string> kv in dic_express)
                {
                    // Example: 邮政小包 is contained in 邮政包裹邮政小包, so it maps to youzhengguonei.
                    if (kv.Value.Contains(Express))
                    {  
                        dic_str = kv.Key;
                        if (kv.Value == Express)
                            break;
                    }
                }
               
                
            }
            catch(Exception e)
            {
                // An exception during the scan is logged, and whatever key was found before it is
                // returned.
                Log.WriteLogs("蘑菇街发货失败", "", "发货返回记录", "快递匹配错误:"+e.ToString(), filename + "\\发货日志", false);
            }
            return dic_str;
        }
        public Dictionary<string, string> GetDicExpres()
        {
            // Each key is the courier code sent as company_code, and each value is the display
            // name matched against the order's courier name; a new dictionary is built on every
            // call.
            Dictionary<string, string> dic_express = new Dictionary<string, string>();
            dic_express.Add("shunfeng","顺丰速运");
            dic_express.Add("yunda","韵达快运");
            dic_express.Add("yuantong", "圆通速递");
            dic_express.Add("shentong", "申通快递");
            dic_express.Add("zhongtong", "中通速递");
            dic_express.Add("tiantian", "天天快递");
            dic_express.Add("huitongkuaidi", "汇通快运");
            dic_express.Add("ems","EMS");
            dic_express.Add("emsguoji", "EMS国际");
            dic_express.Add("youzhengguonei", "邮政包裹邮政小包");
            dic_express.Add("youshuwuliu", "优速快递");
            dic_express.Add("guotongkuaidi", "国通快递");
            dic_express.Add("quanfengkuaidi", "全峰快递");
            dic_express.Add("zhaijisong", "宅急送");
            dic_express.Add("kuaijiesudi", "快捷速递");
            return dic_express;
        }
    }
}
