/*
 * Ships Taobao trades for one shop. DeliveryTrade runs DeliveryInit on first use to load the app
 * credentials, the optional RDS routing and the authorization check. CanDelivery then fetches the
 * full trade and uses its main status to decide whether shipping is allowed, not needed or
 * refused. For shippable trades, GetProductStatus checks the order lines' refund states, and
 * AllowZiOrder filters the sub-order ids requested for a split shipment. DeliveryTrade then picks
 * the logistics send method, calls the API and maps the response to a result code. Every step
 * writes into the shared result, Sub_tids and IsZiOrder fields, so the steps depend on running in
 * this order within one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using DortaRo;
using DortaRo.Common;
using ElraTec;
using System.Xml;

namespace EldaDor_TaoBao
{
    /// <summary>
    /// Keeps per-shop state between calls. The credentials, RDS settings and req_dic are filled
    /// once by DeliveryInit and reused by every later DeliveryTrade call on the same instance.
    /// </summary>
    public class Delivery :EdbDataCheck, IDelivery
    {
        #region 列名
        /// <summary>
        /// 确认为检查的列名，期勾选为[1]作为条件进行商品状态过滤
        /// </summary>
        private const string colName_c = "check";
        /// <summary>
        /// 确认为子订单状态的列名，期内容为订单状态 判断主订单状态与子订单状态
        /// </summary>
        private const string colName_s = "状态";
        #endregion
        /// <summary>
        /// Filled from the settings dictionary in DeliveryInit; stays null if that dictionary has
        /// no "app_key" entry.
        /// </summary>
        private string app_key;
        private string secrets;
        private string session;
        /// <summary>
        /// Gateway address passed to the authorization check and sent as the "url_jump" request
        /// parameter.
        /// </summary>
        private string url_jump;
        /// <summary>
        /// 收到的返回的错误信息
        /// </summary>
        string isInvalidKey = string.Empty;
        /// <summary>
        /// 是否为RDS项目
        /// </summary>
        private bool isrdsproject = false;
        /// <summary>
        /// rds服务器
        /// </summary>
        private string rds_addserver = string.Empty;
        /// <summary>
        /// Rdsid
        /// </summary>
        private string rdsid = string.Empty;
        /// <summary>
        /// 卖家ID
        /// </summary>
        private string nick = string.Empty;
        #region 淘宝字段
        /// <summary>
        /// 是否为子订单
        /// </summary>
        private bool isZiOrder = false;
        /// <summary>
        /// 淘宝交易的状态  
        /// </summary>
        private string allowedStatus = "WAIT_SELLER_SEND_GOODS,SELLER_CONSIGNED_PART"; 
        /// <summary>
        /// Trade statuses for which CanDelivery reports NoNeed, or hands off to judgeZiStatus when
        /// a sub-order shipment was requested.
        /// </summary>
        private string notNeesStatus = "WAIT_BUYER_CONFIRM_GOODS,TRADE_FINISHED";
        /// <summary>
        /// 子订单参数
        /// </summary>
        private string sub_tids;
        #endregion
        /// <summary>
        /// Shared result returned by DeliveryTrade. GetProductStatus replaces it with a new
        /// instance, so responeStr and orderStatus set earlier in CanDelivery do not carry into
        /// that instance.
        /// </summary>
        private DortaRo.DeliveryResult result = new DortaRo.DeliveryResult();
        /// <summary>
        /// Stays empty until DeliveryInit assigns the settings. DeliveryTrade uses an empty
        /// dictionary as the signal to initialise, and CanDelivery adds the query keys into this
        /// same dictionary.
        /// </summary>
        private Dictionary<string, string> req_dic = new Dictionary<string, string>();
        /// <summary>
        /// 子订单参数
        /// </summary>
        public string Sub_tids
        {
            get { return sub_tids; }
            set { sub_tids = value; }
        }
        //是否为子订单
        public bool IsZiOrder
        {
            get { return isZiOrder; }
            set { isZiOrder = value; }
        }
        #region 初始化参数
        /// <summary>
        /// Loads the shop's API settings and, when the shop row enables it, RDS routing, then runs
        /// the authorization check. errmsg stays empty unless Check.CheckRight reports an error.
        /// </summary>
        public void DeliveryInit(DataRow drShop,string runbatch, out string errmsg)
        {
            errmsg = "";
            /* 账户信息 */
            base.Set(drShop, "订单发货", runbatch);
            // A non-empty "单据状态" cell replaces the default list of shippable statuses for this
            // instance.
            if (!string.IsNullOrEmpty(drShop["单据状态"].ToString()))
            {
                allowedStatus = drShop["单据状态"].ToString();
            }
            Dictionary<string,string> settings=Init.InitDeliveryList(drShop);
            settings.TryGetValue("secrets", out secrets); // appsecret
            settings.TryGetValue("app_key", out app_key);// app_key
            settings.TryGetValue("session", out session);// session
            settings.TryGetValue("url_jump", out url_jump);// 请求地址   http://gw.api.taobao.com/router/rest?   
            #region rds项目
            // RDS is used only when the nick is non-empty, "是否启用" is "1", and both the server and
            // rdsid are non-empty. When the two tested columns exist, the row must also contain
            // "RDS服务器", "是否启用" and "是否激活", because those columns are read without a check.
            if (drShop.Table.Columns.Contains("旺旺ID") && drShop.Table.Columns.Contains("rdsid"))
            {
                nick = drShop["旺旺ID"].ToString().Trim();
                if (!string.IsNullOrEmpty(nick))
                {
                    rds_addserver = drShop["RDS服务器"].ToString().Trim();
                    rdsid = drShop["rdsid"].ToString().Trim();
                    string isenable = drShop["是否启用"].ToString().Trim();
                    string isactive = drShop["是否激活"].ToString().Trim();
                    if (isenable == "1" && !string.IsNullOrEmpty(rds_addserver) && !string.IsNullOrEmpty(rdsid))
                    {
                        isrdsproject = true;
                    }
                }
            }
            #endregion
            // Rows from the table named "Table_AX" always run the authorization check. Other rows
            // first consult GetIsRunCheck, keyed by the first column, the shop number and key1 to
            // key3.
            if (drShop.Table.TableName != "Table_AX")
            {
                #region 判定是否需要建权
                object[] row = drShop.ItemArray;
                string isrun = string.Empty;
                DataTable dtPara = ExcuteSql.GetIsRunCheck(row[0].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString()
                    , drShop["key2"].ToString(), drShop["key3"].ToString(), "0");
                // Either no matching row or a "启用建权" value of "True" makes the check run. A false
                // value skips both the check and the second GetIsRunCheck call.
                if (dtPara.Rows.Count == 0 || dtPara.Rows[0]["启用建权"].ToString() == "True")
                {
                    isrun = "True";
                }

                if (isrun == "True")
                {
                    // With no matching row, CheckRight is skipped, but errmsg is still empty, so
                    // the second GetIsRunCheck call below runs anyway.
                    if (dtPara.Rows.Count != 0)
                    {
                        Log.WriteLogs("", "", "", "店铺编号: " + drShop["店铺编号"].ToString()
                           + "类名: ElraTec.Delivery ", filename + "\\建权请求记录", false);
                        Check.CheckRight(app_key, secrets, session, "", url_jump, out errmsg);
                    }

                    if (errmsg == "")
                    {
                        // Called again with the final argument "1" only after CheckRight succeeded
                        // or was skipped.
                        ExcuteSql.GetIsRunCheck(row[0].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString()
                                , drShop["key2"].ToString(), drShop["key3"].ToString(), "1");
                    }
                }
                #endregion
            }
            else
            {
                Check.CheckRight(app_key, secrets, session, "", url_jump, out errmsg);
            }
            // Assigned even when errmsg is set, so a failed check does not cause DeliveryInit to
            // run again on the next DeliveryTrade call.
            req_dic = settings;
        }
        #endregion
        #region 发货前状态判定
        /// <summary>
        /// 发货条件判刑
        /// </summary> 
        /// <param name="req_dic">需要的参数</param>
        /// <param name="tid">原始编码</param>
        /// <param name="drShop">店铺信息</param>
        /// <param name="cOrers">子订单退款</param>
        /// <returns></returns>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, DataRow drShop, string cOrers)
        {
            // Only GetProductStatus can turn this to true. Every other branch leaves it false and
            // records the reason in result instead.
            bool canDel = false;
            Trade trade = new Trade(); 
            /// 交易接口
            req_dic["method"] = "taobao.trade.fullinfo.get";
            // orders.oid, orders.status and orders.refund_status must stay in this list, because
            // GetProductStatus, AllowZiOrder and judgeZiStatus read those nodes from the response.
            req_dic["fields"] = "buyer_nick, title, type, created, sid, tid, seller_rate, buyer_rate,trade_from,alipay_no,end_time,commission_fee,consign_time "
                            + ",status , payment, discount_fee, adjust_fee, post_fee, total_fee, pay_time, end_time, modified, consign_time, buyer_obtain_point_fee, point_fee, real_point_fee, received_payment,cod_fee "
                           + ",commission_fee, buyer_memo, seller_memo, alipay_no, buyer_message, pic_url, iid, num, price, buyer_alipay_no, receiver_name, receiver_state, receiver_city, receiver_district, receiver_address, receiver_zip, receiver_mobile, receiver_phone, buyer_email, seller_alipay_no, seller_mobile, seller_phone, seller_name, seller_email, available_confirm_fee, has_post_fee,cod_fee, cod_status, shipping_type, trade_memo"
                           + ",orders.title, orders.pic_path, orders.price, orders.num, orders.iid, orders.outer_iid,orders.cid,orders.outer_sku_id ,orders.sku_outer_id ,orders.item_outer_id , orders.refund_status, orders.status, orders.oid, orders.total_fee, orders.payment, orders.discount_fee, orders.adjust_fee,orders.num_iid "
                           + ",orders.sku_properties_name, orders.is_oversold,orders.item_meal_name, item_memo"
                           + ",invoice_name,is_brand_sale,is_force_wlb,is_lgtype,step_trade_status"
            ;
            #region rds项目
            // The RDS keys are written into the shared settings dictionary, so they stay in place
            // for later calls.
            if (isrdsproject)
            {
                req_dic["nick"] = nick;
                req_dic["rdsid"] = rdsid;
                req_dic["url"] = rds_addserver;
            }
            #endregion
            string strResponse = trade.GetSingleTrade("taobao.trade.get", req_dic, tid, secrets, filename, filename_detail, false);
            result.responeStr = strResponse;
            if (string.IsNullOrEmpty(strResponse))
            {
                result.resultCode = DeliveryResultCode.Error;
                result.errMsg = "发货出错:获取订单状态失败";
            }
            else if (strResponse.IndexOf("<error_response>") >= 0)
            {
                result.resultCode = DeliveryResultCode.Error;
                if (strResponse.Contains("<sub_msg>"))
                    result.errMsg = "接口调用错误:" + DataHelper.GetNodeText(strResponse, "sub_msg") + DataHelper.GetNodeText(strResponse, "sub_code");
                else
                    result.errMsg = "接口调用错误:" + DataHelper.GetNodeText(strResponse, "msg") + DataHelper.GetNodeText(strResponse, "code");
            }
            else
            {
                // When several trade nodes carry a status, the last one wins.
                XmlNodeList xnList = EdbDataCheck.GetNodeList(strResponse, "trade");
                foreach (XmlNode xn in xnList)
                {
                    if (xn.SelectSingleNode("status") != null)
                    {
                        result.orderStatus = xn.SelectSingleNode("status").InnerText;
                    }
                }
                if (string.IsNullOrEmpty(result.orderStatus))
                {
                    result.resultCode = DeliveryResultCode.Error;
                    result.errMsg = "接口调用错误:订单状态为空";
                }
                else if (DataHelper.IsAllowedStatus(allowedStatus, result.orderStatus))
                {
                    /** 判断商品状态  **/
                    canDel = GetProductStatus(tid, strResponse, cOrers);
                }
                else if (DataHelper.IsAllowedStatus(notNeesStatus, result.orderStatus))
                {
                    // A sub-order shipment on an already shipped or finished trade still checks
                    // whether a requested sub-order is closed.
                    if (IsZiOrder)
                    {
                        judgeZiStatus(strResponse, tid);
                    }
                    else
                    {
                        result.resultCode = DeliveryResultCode.NoNeed;
                    }
                }
                else
                {
                    // Any status in neither list, such as a closed or unpaid trade, is refused,
                    // and the message names the actual status.
                    result.resultCode = DeliveryResultCode.Fail;
                    result.errMsg = "订单实际状态为" + result.orderStatus;
                }
            }
            return canDel;
        }
        #endregion
        #region 发货
        /// <summary>
        /// 淘宝发货
        /// </summary>
        /// <param name="drShop">店铺信息</param>
        /// <param name="drData">需要发货的数据</param>
        /// <param name="runbatch">批次号</param>
        /// <returns></returns>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            // resultCode is not cleared here. Every path below, including those inside
            // CanDelivery, assigns it before returning.
            result.errMsg = string.Empty;
            result.requestUrl = string.Empty;
            result.responeStr = string.Empty;  
            result.orderStatus = null;
            string ship_no = drData["快递公司名称"].ToString();
            string orderKeyNo = drData["原始编号"].ToString();
            string cOrers = drData["子订单退款"].ToString();
            
            string sOrder = string.Empty;
           
            IsZiOrder = false;
            Sub_tids = string.Empty;
            // The first call on an instance initialises it. Any initialisation error lands in
            // result.errMsg, but processing continues.
            if (req_dic.Count == 0)
            {
                DeliveryInit(drShop, runbatch, out result.errMsg); 
            }
            if (drData.Table.Columns.Contains("是否子订单发货"))
            {
                sOrder = drData["是否子订单发货"].ToString();
                
            }
            // Virtual shipments always go out as a whole order, even when the row asks for
            // sub-order shipping.
            if (sOrder == "是" && ship_no != "虚拟发货")
            {
                Sub_tids = drData["子订单列表"].ToString();
                IsZiOrder = true;
            }
            /* 发货 */
            if (!CanDelivery(req_dic, orderKeyNo, drShop, cOrers))
            {
                // On refusal, the caller receives the error text in responeStr instead of the raw
                // trade response.
                result.responeStr = result.errMsg;
                return result;
            }

            // Defaults to offline logistics. A row with a mailType column set to something other
            // than "在线下单" keeps this method.
            string serviceurl = "taobao.logistics.offline.send";

            /* 是否是线上物流在线下单 */
            if (ship_no == "虚拟发货")
            {
                serviceurl = "taobao.logistics.dummy.send";
            }
            else if (drData.Table.Columns.Contains("mailType"))
            {
                if (drData["mailType"].ToString() == "在线下单")
                {
                    serviceurl = "taobao.logistics.online.send";
                }
                
            }
            else
            {
                string errstr = "";
                foreach (DataColumn dc in drData.Table.Columns)
                {
                    errstr += "," + dc.ColumnName;
                }
                Log.WriteLogs("发货是获取不到mailType", "", "发货异常信息", "发货是获取列报错:" + errstr, filename + "\\发货错误", false);
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic["tid"] =orderKeyNo;
            dic["v"] ="2.0";
            dic["app_key"] = app_key;
            dic["method"] = serviceurl;
            dic["session"] = session;
            dic["format"] = "xml" ;
            // The carrier code comes from the "btnid" column and the tracking number from "快递单号".
            dic["company_code"] =drData["btnid"].ToString();
            dic["out_sid"] = drData["快递单号"].ToString();
            dic["url_jump"] = url_jump;
            string response = string.Empty;
            /* 判定是否为子订单 */
            if (IsZiOrder)
            {
                if (!string.IsNullOrEmpty(Sub_tids))
                {
                    dic["sub_tid"] = Sub_tids;
                    // Sub_tids now holds only the ids that AllowZiOrder kept, comma-joined, for
                    // example "A,B".
                    dic["is_split"] = "1";                    
                    response = ElraTec.TaobaoJsonRestClient.RetryApi(dic, string.Empty, serviceurl, retryMax, secrets, filename, null, null, out result.requestUrl, out isInvalidKey);                   
                }
                else
                {
                    // No selected sub-order is still waiting to ship, so no request is sent. This
                    // marker has no error_response, so it passes the failure test below and maps
                    // to NoNeed.
                    response = "无须再发";
                }
            }
            else
            {
                response = ElraTec.TaobaoJsonRestClient.RetryApi(dic, string.Empty, serviceurl, retryMax, secrets, filename, null, null, out result.requestUrl, out isInvalidKey);                
            }
           
            if (IsZiOrder)
            {
                // If the platform rejects a split that would take out every sub-order, the request
                // is repeated without sub_tid and is_split, which ships the whole trade.
                if (response.Contains("子订单不许全被拆出"))
                {
                    dic.Remove("sub_tid");
                    dic.Remove("is_split");
                    response = ElraTec.TaobaoJsonRestClient.RetryApi(dic, string.Empty, serviceurl, retryMax, secrets, filename, null, null, out result.requestUrl, out isInvalidKey);
                   
                }
            }
            result.responeStr = response;
            // Reports the request URL and raw response for this trade to downInfoHandler before
            // the outcome is decided.
            downInfoHandler.PostMsg(downLoaderInfo, orderKeyNo, Operation, orderKeyNo, result.requestUrl, response);

            // An empty response or an error_response counts as failure, unless the text contains
            // "无需发货".
            if ((string.IsNullOrEmpty(response) || response.IndexOf("<error_response>") >= 0) && !response.Contains("无需发货"))
            {
                result.resultCode = DeliveryResultCode.Fail;
                // Both branches append sub_code after the message text.
                if (response.Contains("<sub_msg>"))
                    result.errMsg = string.Format("接口调用错误_淘宝返回信息{0}_{1}", DataHelper.GetNodeText(response, "sub_msg"), DataHelper.GetNodeText(response, "sub_code"));
                else
                    result.errMsg = string.Format("接口调用错误_淘宝返回信息{0}_{1}", DataHelper.GetNodeText(response, "msg"), DataHelper.GetNodeText(response, "sub_code"));
                result.responeStr = result.errMsg;
                return result;
            }
            else
            {
                result.resultCode = response.Contains("无须再发") ? DeliveryResultCode.NoNeed : DeliveryResultCode.Success;                
                return result; 
            }
        }
        #endregion

        #region 商品状态  退货
        /// <summary>
        /// Reads every order line from the trade response and refuses shipping while a blocking
        /// refund state is present. For sub-order shipments it hands off to AllowZiOrder, which may
        /// also rewrite Sub_tids and IsZiOrder.
        /// </summary>
        public bool GetProductStatus(string tid, string respone, string cOrers)
        {
            bool retVal = true;
            System.Text.StringBuilder sb = new StringBuilder("");
            // Starts a fresh result, so on success the caller's result has an unset resultCode
            // until DeliveryTrade assigns one.
            result = new DeliveryResult();
            List<string> zitid = new List<string>();
            Dictionary<string, string> tidStatus = new Dictionary<string, string>();
            Dictionary<string, string> tidRefundStatus = new Dictionary<string, string>();
            // An empty Sub_tids splits to a single empty id; that id is only used on the sub-order
            // path.
            zitid.AddRange(Sub_tids.Split(','));
            // A response without any refund_status text is treated as malformed before any XML is
            // parsed.
            if (string.IsNullOrEmpty(respone) || !respone.Contains("refund_status"))
            {
                result.errMsg = "返回数据格式不正确,！返回信息:" + respone;
                result.resultCode = DeliveryResultCode.Error;
                return false;
            }
            XmlNodeList xnList = EdbDataCheck.GetNodeList(respone, "order");
            // Each order node must have oid, status and refund_status children. A repeated oid
            // makes Dictionary.Add throw.
            foreach (XmlNode xn in xnList)
            {
                string oid = string.Empty;
                string status = string.Empty;
                string refund_status = string.Empty;

                if (!string.IsNullOrEmpty(xn.SelectSingleNode("oid").InnerText))
                {
                    oid = xn.SelectSingleNode("oid").InnerText;
                }
                if (!string.IsNullOrEmpty(xn.SelectSingleNode("status").InnerText))
                {
                    status = xn.SelectSingleNode("status").InnerText;

                }
                if (!string.IsNullOrEmpty(xn.SelectSingleNode("refund_status").InnerText))
                {
                    refund_status = xn.SelectSingleNode("refund_status").InnerText;
                    // Non-empty refund states are joined with spaces, for example
                    // "WAIT_SELLER_AGREE NO_REFUND ", for the substring test below.
                    sb.Append(refund_status + " ");
                }
                tidRefundStatus.Add(oid, refund_status);
                tidStatus.Add(oid, status);
            }

            string[] statList = new string[]{"WAIT_SELLER_AGREE",
              "WAIT_BUYER_RETURN_GOODS",
              "WAIT_SELLER_CONFIRM_GOODS" };
            List<string> tRefund = new List<string>();
            tRefund.AddRange(statList);
            // With "子订单退款" set to "1", a refund still waiting for the seller to agree no longer
            // blocks shipping. The other two refund states always block.
            if (cOrers == "1")
            {
                tRefund.Remove("WAIT_SELLER_AGREE");
            }

            if (IsZiOrder)
            {
                string retErrMsg = string.Empty;
                if (!AllowZiOrder(tid, tRefund, tidStatus, tidRefundStatus, zitid, out retErrMsg))
                {
                    result.resultCode = DeliveryResultCode.Fail;
                    result.errMsg = retErrMsg;
                    return false;
                }
            }
            else
            {
                foreach (string stat in tRefund)
                {
                    string errinfo = "";
                    // Uses a substring test on the joined states. For example, if
                    // "WAIT_BUYER_RETURN_GOODS" is on any line, the whole trade fails.
                    if (sb.ToString().ToUpper().Contains(stat))
                    {
                        if (stat == "WAIT_SELLER_AGREE")
                        {
                            errinfo = "接口参数未勾选待退款订单可以发货，平台上退款中的订单不可发货!" + stat;
                        }
                        else
                        {
                            errinfo = "订单明细中有退款的商品，此订单不允许发货！退款状态：" + stat;
                        }
                        result.errMsg = errinfo;
                        result.resultCode = DeliveryResultCode.Fail;
                        Log.WriteLogs("退款订单发货", "", "退款订单发货", "淘宝退款订单发货:" + respone, filename + "\\退款订单不可发货", false);
                        return false;
                    }
                }
            }
            return retVal;
        }
        #region 子订单发货判定
        /// <summary>
        /// 子订单发货判定
        /// </summary>
        /// <param name="tid">原始编号</param>
        /// <param name="tKStatus">过滤状态</param>
        /// <param name="tidStatus">单号状态</param>
        /// <param name="tidRefundStatus">退货状态</param>
        /// <param name="sub_tids_List">要发货的子订单个数</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns></returns>
        private bool AllowZiOrder(string tid, List<string> tKStatus, Dictionary<string, string> tidStatus, Dictionary<string, string> tidRefundStatus, List<string> sub_tids_List, out string errMsg)
        {
            errMsg = string.Empty;
            string allowState = "WAIT_SELLER_SEND_GOODS";
            string[] overList = new string[] { "TRADE_CLOSED", 
                    "TRADE_CLOSED_BY_TAOBAO", "TRADE_NO_CREATE_PAY", "WAIT_BUYER_PAY"};
            List<string> filterList = new List<string>();
            filterList.AddRange(overList);
            List<string> tidList = new List<string>();
            // Counts the distinct requested ids that are still waiting to ship, for the
            // whole-order comparison after the loop.
            int allowNum = 0;            //业务逻辑：避免整个订单的全部子订单都发货，从而变为整单发货
            string tkMag = "整单不允许发货！";
            foreach (string subid in sub_tids_List)
            {
                // A requested id missing from the trade's lines refuses the whole shipment.
                if (tidStatus.ContainsKey(subid) && tidRefundStatus.ContainsKey(subid))
                {
                    #region 退货状态验证
                    // The refund check runs before the status checks, so a blocking refund is
                    // reported even if the line is also closed.
                    if (tKStatus.Contains(tidRefundStatus[subid].ToUpper()))
                    {
                        if (tidRefundStatus[subid] == "WAIT_SELLER_AGREE")
                        {
                            tkMag = "接口参数未勾选待退款订单可以发货，平台上退款中的订单不可发货!";
                        }
                        Log.WriteLogs("退款订单发货", "", "退款订单发货", string.Format("订单编号“{0}”的子订单“{1}”的退款状态为“{2}”,整单不允许发货！"
                            , tid, subid, tidRefundStatus[subid]), filename + "\\退款订单不可发货", false);
                        errMsg = string.Format("订单编号“{0}”的子订单“{1}”的退款状态为“{2}”," + tkMag, tid, subid, tidRefundStatus[subid]);
                        return false;                       
                    }
                    #endregion
                    // Lines in other states, for example WAIT_BUYER_CONFIRM_GOODS, are silently
                    // left out of tidList instead of failing. A repeated id is counted only once.
                    if (tidStatus[subid].ToUpper().Contains(allowState) && !tidList.Contains(subid))
                    {
                        tidList.Add(subid);
                        allowNum++;
                    }
                    // Closed or unpaid lines refuse the shipment, even when earlier lines already
                    // passed.
                    if (filterList.Contains(tidStatus[subid].ToUpper()))
                    {
                        Log.WriteLogs("子订单发货", "", "子订单发货过滤", string.Format("订单编号“{0}”的子订单“{1}”的订单状态为“{2}”,整单不允许发货！"
                            , tid, subid, tidStatus[subid]), filename + "\\子订单发货", false);
                        errMsg = string.Format("订单编号“{0}”的子订单“{1}”的订单状态为“{2}”,整单不允许发货！"
                            , tid, subid, tidStatus[subid]);
                        return false;
                    }
                }
                else
                {
                    Log.WriteLogs("子订单发货", "", "子订单发货过滤", string.Format("订单编号“{0}”列表中不存在子订单“{1}”，整单不允许发货！", tid, subid), filename + "\\子订单发货", false);
                    errMsg = string.Format("订单编号“{0}”列表中不存在子订单“{1}”，整单不允许发货！", tid, subid);
                    return false;
                }
            }
            // When every line of the trade is selected and pending, the shipment becomes a
            // whole-order one. For example, oids A, B and C with request "A,B,C" gives 3 == 3,
            // while request "A,B" keeps the split.
            if (allowNum == tidStatus.Count)
            {
                IsZiOrder = false;
                Log.WriteLogs("子订单发货", "", "子订单发货过滤", string.Format("订单编号“{0}”列表中子订单与待发货的子订单完全一致，走整单发货！", tid), filename + "\\子订单发货", false);
            }
            string[] arrtn = tidList.ToArray();
            // Sub_tids is rewritten even when IsZiOrder was just cleared, but DeliveryTrade only
            // reads it while IsZiOrder is true.
            Sub_tids = string.Join(",", arrtn);
            return true;

        }
        #endregion
        /// <summary>
        /// 已关闭的子订单发已关闭的单子时判断
        /// </summary>
        /// <param name="strResponse"></param>
        /// <param name="tid"></param>
        private void judgeZiStatus(string strResponse, string tid)
        {
            try
            {
                List<string> sub_tids_List = new List<string>();
                Dictionary<string, string> tidStatus = new Dictionary<string, string>();
                XmlNodeList xnList = EdbDataCheck.GetNodeList(strResponse, "order");
                foreach (XmlNode xn in xnList)
                {
                    string oid = string.Empty;
                    string status = string.Empty;
                    oid = xn.SelectSingleNode("oid").InnerText;
                    status = xn.SelectSingleNode("status").InnerText;
                    tidStatus.Add(oid, status);
                }
                // Compares the requested ids exactly against the oids; only the status is
                // upper-cased.
                sub_tids_List.AddRange(Sub_tids.Split(','));
                foreach (string subid in sub_tids_List)
                {
                    foreach (KeyValuePair<string, string> kvp in tidStatus)
                    {
                        if (kvp.Key.Equals(subid))
                        {
                            if (kvp.Value.ToUpper().Equals("TRADE_CLOSED"))
                            {
                                result.resultCode = DeliveryResultCode.Fail;
                                result.errMsg = string.Format("订单编号“{0}”的子订单“{1}”的订单状态为“{2}”,整单不允许发货！"
                                   , tid, subid, kvp.Value);
                                Log.WriteLogs("子订单发货", "", "子订单发货过滤", string.Format("订单编号“{0}”的子订单“{1}”的订单状态为“已关闭”,整单不允许发货！"
                                , tid, subid), filename + "\\子订单发货", false);
                                // Leaves the method so that the Fail code set here is kept.
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.resultCode = DeliveryResultCode.Fail;
                Log.WriteLogs("淘宝发货错误_judgeZiStatus方法", "", "淘宝子订单发货", ex.Message, filepath, false);
            }
            // Sets NoNeed whenever the early return above was not taken.
            result.resultCode = DeliveryResultCode.NoNeed;
        }
        #endregion
    }
}
