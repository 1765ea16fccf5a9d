/*
 * Confirms that a 当当 order may be shipped, then sends the shipment with dangdang.order.goods.send
 * and returns a DeliveryResult. DeliveryTrade is the entry point: on first use it fills the shared
 * req_dic through DeliveryInit. CanDelivery then fetches the order details with that dictionary,
 * checks orderState against two status lists, and builds a send-goods XML from the order's
 * ItemInfo nodes, which it saves under filepath. Only when CanDelivery returns true does
 * DeliveryTrade drop the order key and POST the send method. req_dic is kept on the instance, so
 * the values loaded on the first call are reused later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DortaRo;
using DortaRo.Common;

namespace SolnoRix
{
    public class Delivery : EdbDataCheck, IDelivery
    {
        #region 初始化
        string app_key = string.Empty;
        string secrets = string.Empty;
        string session = string.Empty;
        /// <summary>
        /// orderState values that allow shipping, as a comma-separated list checked by
        /// DataHelper.IsAllowedStatus.
        /// </summary>
        string allowedStatus = "101";
        /// <summary>
        /// orderState values that CanDelivery reports as DELIVERED, so no send is attempted for
        /// them.
        /// </summary>
        string notNeesStatus = "300,400,1000";
        /// <summary>
        /// Filled once by DeliveryTrade while empty, then changed by CanDelivery (method, o) and
        /// DeliveryTrade (method, o removed); later calls on this instance reuse it whatever drShop
        /// they pass.
        /// </summary>
        Dictionary<string, string> req_dic = new Dictionary<string, string>();
        #endregion

        #region 发送订单
        /// <summary>
        /// 订单初始化
        /// </summary>
        /// <param name="drShop"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public Dictionary<string, string> DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            errmsg = "";
            // Set is inherited and receives the shop row, the label 订单发货 and the batch before the
            // shop's defaults are loaded.
            Set(drShop, "订单发货", runbatch);

            string app_key = string.Empty;
            string secrets = string.Empty;
            string session = string.Empty;

            // The dictionary returned here becomes req_dic in DeliveryTrade, so every key
            // InitDefaultList supplies is sent with both API calls.
            Dictionary<string, string> dic = Init.InitDefaultList(drShop);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("session", out session);
            return dic;
        }

        /// <summary>
        /// 是否可以订单发送
        /// </summary>
        /// <param name="req_dic">url参数</param>
        /// <param name="tid">订单号</param>
        /// <param name="drData">订单数据行</param>
        /// <param name="result">结果</param>
        /// <returns></returns>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, DataRow drData, out DeliveryResult result)
        {
            // Returns true only when orderState is in allowedStatus and the send XML has been
            // built; every other outcome returns false, with result saying why.
            bool res = false;
            result = new DeliveryResult();

            // The order id is part of both log names, so each order is logged on its own.
            var strFilepath = string.Format( "{0}CanDelivery_DangDang{1}",  filepath, tid);           
            var filename_list = string.Format(  "{0}CanDelivery_DangDang_detail{1}",  filepath, tid);

            string err = null;//错误信息
            string method = "dangdang.order.details.get";
            // method and o are written into the caller's dictionary before the tid check, so they
            // remain there even on the early return.
            req_dic["method"] = method;
            req_dic["o"] = tid;

            #region 订单编号为空时直接返回false
            // A null or empty tid gives ERROR, writes a log entry and returns false without
            // sending any request.
            if (string.IsNullOrEmpty(tid))
            {
                result.resultCode = DeliveryResultCode.ERROR; ;
                result.errMsg = string.Format("获取订单号为空，不允许发货！");
                Log.WriteLogs(method, "", "", "CanDelivery tid is null", filename + @"\请求当当接口异常", false);
                return res;
            }
            #endregion

            string response_xml = JsonRestClient.RetryApi(req_dic, "GET", method, retryMax, strFilepath, filename_list, null, out err);

            // The raw response is kept here, but DeliveryTrade replaces responeStr with errMsg
            // whenever this method returns false.
            result.responeStr = response_xml;

            string check_str = Check.CheckResponseError(response_xml);
            if (!string.IsNullOrEmpty(check_str))
            {
                result.resultCode = DeliveryResultCode.ERROR; ;
                result.errMsg = string.Format("获取订单状态失败,其{1}", tid, check_str);
            }
            else
            {
                // A null orderState is reported as an error rather than matched against the status
                // lists.
                result.orderStatus = DataHelper.GetNodeText(response_xml, "orderState");
                if(result.orderStatus==null)
                {
                    result.resultCode = DeliveryResultCode.ERROR; 
                    result.errMsg = "接口调用错误:订单状态为空";
                }
                else  if (DataHelper.IsAllowedStatus(allowedStatus, result.orderStatus))
                {
                    // The courier name and tracking number come from the order row, so 快递公司名称 and
                    // 快递单号 must exist in its table.
                    string logistics_Name = drData["快递公司名称"].ToString();
                    string logistics_no = drData["快递单号"].ToString();

                    XmlDocument requestXML = new XmlDocument();
                    //DOM生成method参数            
                    XmlNode xmldecl = requestXML.CreateXmlDeclaration("1.0", "GBK", null);
                    requestXML.AppendChild(xmldecl);

                    XmlNode requestNode = requestXML.CreateElement("request");

                    XmlElement functionIDXML = requestXML.CreateElement("functionID");
                    functionIDXML.InnerText = "dangdang.order.goods.send";
                    XmlElement timeXML = requestXML.CreateElement("time");
                    // The request time is the local clock in yyyy-MM-dd HH:mm:ss form.
                    timeXML.InnerText = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    requestNode.AppendChild(functionIDXML);
                    requestNode.AppendChild(timeXML);

                    XmlElement OrdersList = requestXML.CreateElement("OrdersList");

                    XmlElement OrderInfo = requestXML.CreateElement("OrderInfo");

                    XmlElement orderID = requestXML.CreateElement("orderID");
                    orderID.InnerText = tid;
                    XmlElement logisticsName = requestXML.CreateElement("logisticsName");
                    logisticsName.InnerText = logistics_Name;//物流名称
                    XmlElement logisticsTel = requestXML.CreateElement("logisticsTel");
                    logisticsTel.InnerText = "010-12345678";//物流公司电话
                    XmlElement logisticsOrderID = requestXML.CreateElement("logisticsOrderID");
                    logisticsOrderID.InnerText = logistics_no;//物流单号
                    XmlElement SendGoodsList = requestXML.CreateElement("SendGoodsList");

                    OrderInfo.AppendChild(orderID);
                    OrderInfo.AppendChild(logisticsName);
                    OrderInfo.AppendChild(logisticsTel);
                    OrderInfo.AppendChild(logisticsOrderID);
                    OrderInfo.AppendChild(SendGoodsList);


                    // The details response is parsed again as XML; malformed text makes LoadXml
                    // throw, and nothing in this method catches it.
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(response_xml);
                    XmlNodeList nodelist = doc.GetElementsByTagName("ItemInfo");

                    // Each ItemInfo in the order details becomes an ItemInfo under SendGoodsList:
                    // itemID is copied, orderCount is copied as sendGoodsCount, and
                    // belongProductsPromoID is added empty only when the source has one.
                    foreach (XmlNode node in nodelist)
                    {
                        XmlElement ItemInfo = requestXML.CreateElement("ItemInfo");

                        if (node.SelectSingleNode("itemID") != null)
                        {
                            string itemID = node.SelectSingleNode("itemID").InnerText;
                            XmlElement itemIDxml = requestXML.CreateElement("itemID");
                            itemIDxml.InnerText = itemID;
                            ItemInfo.AppendChild(itemIDxml);
                        }
                        if (node.SelectSingleNode("orderCount") != null)
                        {
                            string orderCount = node.SelectSingleNode("orderCount").InnerText;
                            XmlElement sendGoodsCountxml = requestXML.CreateElement("sendGoodsCount");
                            sendGoodsCountxml.InnerText = orderCount;
                            ItemInfo.AppendChild(sendGoodsCountxml);
                        }
                        if (node.SelectSingleNode("belongProductsPromoID") != null)
                        {
                            XmlElement belongProductsPromoIDxml = requestXML.CreateElement("belongProductsPromoID");
                            belongProductsPromoIDxml.InnerText = "";
                            ItemInfo.AppendChild(belongProductsPromoIDxml);
                        }
                        SendGoodsList.AppendChild(ItemInfo);
                    }

                    // SendGoodsList is already OrderInfo's last child; AppendChild moves an
                    // existing child, so OrderInfo still holds a single SendGoodsList.
                    OrderInfo.AppendChild(SendGoodsList);
                    OrdersList.AppendChild(OrderInfo);
                    requestNode.AppendChild(OrdersList);
                    requestXML.AppendChild(requestNode);

                    // The same file name is used for every order, so each shipment overwrites the
                    // previous report.
                    requestXML.Save(filepath + "deliveryReport.xml");

                    res = true;
                }
                else if (DataHelper.IsAllowedStatus(notNeesStatus, result.orderStatus))
                {
                    // DELIVERED returns false, so DeliveryTrade returns this result without
                    // sending anything.
                    result.resultCode = DeliveryResultCode.DELIVERED;
                }
                else
                {
                    //不能发货
                    result.resultCode = DeliveryResultCode.availableUpdate;
                    // Any other state gives availableUpdate with the actual state in the message.
                    result.errMsg = "订单实际状态为" + result.orderStatus;
                }

            }

            return res;
        }


        /// <summary>
        /// 发送订单
        /// </summary>
        /// <param name="drData">订单数据行</param>
        /// <param name="runbatch">批次</param>
        /// <returns></returns>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {            
            string strFilepath = filepath + "DeliveryTrade_DangDang";
            string filename_list = filepath + "DeliveryTrade_DangDang_list";
            DeliveryResult result = new DeliveryResult();
          
            #region 初始化
            // Initialization runs only while req_dic is empty; DeliveryInit's errmsg lands in
            // result.errMsg, but the result object is replaced by CanDelivery's out value just
            // below.
            if (req_dic.Count == 0)
            {
                req_dic = DeliveryInit(drShop, runbatch, out result.errMsg);
            }  
          
            // The platform order id is read from 原始编号; an empty value is refused inside
            // CanDelivery.
            string tid = drData["原始编号"].ToString();
            #endregion

            //订单发货状态判断
            if (!CanDelivery(req_dic, tid,drData, out result))
            {
                result.responeStr = result.errMsg;
                return result;
            }

            #region 发货参数
            
            // The o key added by CanDelivery is removed before the send call, while the
            // credentials stay in req_dic.
            if (req_dic.ContainsKey("o")) req_dic.Remove("o");
            string error = string.Empty;
            string method = "dangdang.order.goods.send";
            req_dic["method"] = method;

            // The send request is a POST with the same retryMax and log-path arguments as the
            // other calls.
            string response_xml = JsonRestClient.RetryApi(req_dic, "POST", method, retryMax, strFilepath, filename_list, null, out error);

            //检查API返回的标识
            string check_str = Check.CheckResponseError(response_xml);
            // A flagged response gives availableUpdate, with the check text used as both errMsg
            // and responeStr.
            if (!string.IsNullOrEmpty(check_str))
            {                
                result.errMsg = string.Format("{0}", check_str);
                result.resultCode = DeliveryResultCode.availableUpdate; 
                result.responeStr = result.errMsg;
                return result;             
            }
            else
            {

                // orderOperCode 0 marks the shipment done; any other code, for example 12 with
                // operation text X, gives 接口调用错误:12-X. A response without the node still counts as
                // SUCCESS.
                if (response_xml.Contains("orderOperCode"))
                {
                    string orderOperCode = DataHelper.GetNodeText(response_xml, "orderOperCode");
                    string orderOperation = DataHelper.GetNodeText(response_xml, "orderOperation");
                    if (orderOperCode == "0") result.responeStr = "发货完成";
                    else
                    {
                        result.resultCode = DeliveryResultCode.availableUpdate;
                        result.errMsg = "接口调用错误:" + orderOperCode + "-" + orderOperation;
                        result.responeStr = result.errMsg;
                        return result;  
                    }
                }

                result.resultCode = DeliveryResultCode.SUCCESS;
               
            }            
            #endregion
            return result;
        }
        #endregion
    }
}
