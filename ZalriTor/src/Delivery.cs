/*
 * Ships orders for one shop through a remote order API. DeliveryInit reads the sid and source
 * values from the shop's delivery settings into app_id and secret, and keeps the settings
 * dictionary. DeliveryTrade asks CanDelivery to export the order and check its status, then builds
 * a ship request with Get_carriers_listID and sends it through JsonRestClient.RetryApi. Every
 * request built here reuses app_id and secret, so DeliveryInit has to run before the other
 * methods. IsRunExport is a separate probe that reports whether an export call for one order
 * returns a reply without error_code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DortaRo;
using DortaRo.Common;
using System.Xml;
namespace ZalriTor
{
    class Delivery : ZendazoDataCheck, IDelivery
    {
        /// <summary>
        /// Value read from the settings key source; it is sent as the source parameter and also
        /// passed to RetryApi as the secret.
        /// </summary>
        private string secret;
        /// <summary>
        /// Value read from the settings key sid; it is sent as the sid parameter on every request
        /// built in this class.
        /// </summary>
        private string app_id;
        private string sub_tids;
        /// <summary>
        /// Fills the credential fields and req_dic from the shop row. A failed permission check is
        /// only logged: errmsg carries the message back, but initialisation still completes.
        /// </summary>
        public void DeliveryInit(DataRow drShop, string runbatch,out string errmsg)
        {
            errmsg = "";
            Set(drShop, "订单发货", runbatch);
            Dictionary<string, string> dic = Init.InitDeliveryList(drShop);
            // TryGetValue leaves the field null when the key is absent, and that null then goes
            // into CheckRight and into later requests.
            dic.TryGetValue("sid", out app_id);
            dic.TryGetValue("source", out secret);
            Check.CheckRight(app_id, secret, "", "", out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                DortaRo.Common.Log.WriteLogs("唯品会权限检查", "", "唯品会权限检查",errmsg, filename + "\\唯品会权限检查",false);
            }
            // CanDelivery receives this same dictionary instance and overwrites method, order_sn
            // and call_time in place, so each call reuses and changes it.
            req_dic = dic;
        }
        System.Text.StringBuilder sberr = new System.Text.StringBuilder();

        string url = "";
        Dictionary<string, string> req_dic = new Dictionary<string, string>();
        /// <summary>
        /// Exports one order and reads its stat node to decide whether it may ship. Stat 10 returns
        /// true. Stat 22 sets resultCode to 可重发 but still returns false. Any other stat, or a reply
        /// containing error_code, also returns false with resultCode and errMsg filled.
        /// </summary>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, DataRow drShop, out DeliveryResult result)
        {
           
            bool candelivery = false;
            result = new DeliveryResult();
            // The method entry is replaced only when the settings already supplied one.
            if (req_dic.ContainsKey("method"))
            {
                req_dic["method"] = "pop/export";
            }
            req_dic["order_sn"] = tid;

            // Each call gets a fresh call_time, and Invoke drops any earlier token and computes a
            // new one before sending.
            req_dic["call_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            // With order_sn as KeyName, the retry log gets only the order number if every attempt
            // comes back empty.
            string fh1 = JsonRestClient.RetryApi(req_dic, "",req_dic["method"], retryMax, secret, filename, filename_detail,"order_sn",out url);
            if (!fh1.Contains("error_code"))
            {
                result.responeStr = fh1;
                // The status is found by substring search on the raw reply text, so the tag must
                // appear exactly as written here.
                if (result.responeStr.Contains("<stat>10</stat>"))
                {
                    candelivery = true;
                }
                else if (result.responeStr.Contains("<stat>22</stat>"))
                {
                    result.resultCode = DeliveryResultCode.可重发;
                    result.errMsg = "订单号:" + tid + "实际状态为：" + EncryptUtil.GetStatus(DataHelper.GetNodeText(result.responeStr, "stat"));
                    
                }
                else {
                    result.resultCode =DeliveryResultCode.与请求状态不符;
                    result.errMsg = "发货失败,订单号：" + tid + "实际状态为:" + EncryptUtil.GetStatus(DataHelper.GetNodeText(result.responeStr, "stat")); 
                    return false;
                }
            }
            else
            {
                result.resultCode = DeliveryResultCode.发货异常;
                result.errMsg = DataHelper.GetNodeText(fh1, "error_msg");
                return false;
            }
            return candelivery;
        }
        bool isZiOrder = false;
        /// <summary>
        /// Runs the status check and makes the ship call only when the check passes. When the check
        /// fails, errMsg is copied into responeStr so callers find the message there.
        /// </summary>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            string error_str = string.Empty;
            DeliveryResult result = new DeliveryResult();
            string Tid = drData["原始编号"].ToString();
            if (!CanDelivery(req_dic, Tid, drShop, out result))
            {
                result.responeStr = result.errMsg;
                return result;
            }
            // Courier name and tracking number come from the data row and are matched against the
            // carrier list to build the pop/ship parameters.
            Dictionary<string, string> Req_values = Get_carriers_listID(drData["快递公司名称"].ToString(), drData["快递单号"].ToString(), Tid);
            string fh2 = JsonRestClient.RetryApi(Req_values, "", "pop/ship", retryMax, secret, filename, filename_list,null, out url);
            // The raw ship reply goes to the base class's download handler before it is inspected,
            // so both successes and failures are reported.
            DortaRo.ZendazoDataCheck.downInfoHandler.PostMsg(base.downLoaderInfo, Tid, base.Operation, Tid, result.requestUrl, fh2);
            // Success is judged only by the absence of error_code in the reply text; the reply
            // body is not stored on the result on this path.
            if (!fh2.Contains("error_code"))
            {
                    result.resultCode = DeliveryResultCode.发货成功;
            }
            else
            {
                result.resultCode = DeliveryResultCode.与请求状态不符;
                result.errMsg = DataHelper.GetNodeText(fh2, "error_msg");
                result.responeStr = result.errMsg;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Sends one pop/export request for tid with up to 5 attempts and returns true when the
        /// reply has no error_code. The reply itself is discarded, and logs go to the 导出订单
        /// subfolder.
        /// </summary>
        public bool IsRunExport(string tid)
        {
            System.Collections.Generic.Dictionary<string, string> req_values1 = new Dictionary<string, string>();

            req_values1["sid"] = app_id;
            req_values1["o"] = "xml";
            req_values1["source"] = secret;
            req_values1["method"] = "pop/export";
            req_values1["call_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            req_values1["order_sn"] =tid;

            string url = "";
            string filename2 = filename + "\\导出订单";
            string fh1 = JsonRestClient.RetryApi(req_values1, "", "pop/export", 5, secret, filename2, "",null, out url);
            if (!fh1.Contains("error_code"))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Builds the pop/ship parameters. It fetches the carrier list, then for each entry whose
        /// carriers_shortname contains the given name it copies that entry's code and short name
        /// into the request, together with an order_list XML block. The loop does not stop at the
        /// first match, so the last matching entry wins. With no match, only the five base entries
        /// are returned.
        /// </summary>
        public Dictionary<string, string> Get_carriers_listID(string carriers_name,string transport_no,string order_sn)
        {
            // Two courier names are rewritten before matching. For example, EMS经济快递 becomes EMS,
            // which then matches any short name that contains EMS.
            if (carriers_name == "EMS经济快递")
                carriers_name = "EMS";
            if (carriers_name == "邮政国内小包")
                carriers_name = "邮政小包";
            System.Collections.Generic.Dictionary<string, string> req_values1 =new Dictionary<string, string>();
                req_values1["sid"] = app_id;
                req_values1["o"] = "xml";
                req_values1["source"] = secret;
                req_values1["method"] = "pop/ship";
                req_values1["call_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The carrier list is fetched by its own request, with its own method name and
            // call_time.
            Dictionary<string, string> req_values2 = new Dictionary<string, string>();
                req_values2.Add("sid", app_id);
                req_values2.Add("source", secret);
                req_values2.Add("o", "xml");
                req_values2.Add("method", "carriers/get_carriers_list");
                req_values2.Add("call_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            string url = "";
            string fh2 = string.Empty;
            string filename2=filename+"\\获取物流公司";
            fh2 = JsonRestClient.RetryApi(req_values2, "", "carriers/get_carriers_list", 5, secret, filename2, "",null, out url);
           
            if (!fh2.Contains("error_code"))
            {
                XmlNodeList list = ZendazoDataCheck.GetNodeList(fh2, "item");
                foreach (XmlNode item in list)
                {
                    string carrierName = item.SelectSingleNode("carriers_shortname").InnerText;
                    string carriersname = item.SelectSingleNode("carriers_name").InnerText;
                    if (carrierName.Contains(carriers_name))
                    {
                        // order_list holds a one-item XML document built by string concatenation,
                        // so order_sn and transport_no are inserted as given.
                        string package_center_code = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\" ?> " +
                   "<root><item><order_sn>" + order_sn + "</order_sn>"
                   + "<carriers_code>" + item.SelectSingleNode("carriers_code").InnerText.ToString() + "</carriers_code>"
                   + "<carrier>" + item.SelectSingleNode("carriers_shortname").InnerText.ToString() + "</carrier>"
                   + "<transport_no>" + transport_no + "</transport_no>"
                   + "</item></root>";
                        req_values1["order_list"] = package_center_code;//组织赋值结束
                        req_values1["carrier"] = carrierName;
                        req_values1["carriers_code"] = item.SelectSingleNode("carriers_code").InnerText.ToString();
                        req_values1["order_sn"] =order_sn;
                        req_values1["transport_no"] = transport_no;
                    }
                }
            }
            return req_values1;
        }

    }
}
