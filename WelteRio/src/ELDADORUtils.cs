/*
 * Validates order rows, requests electronic waybill numbers from a remote waybill API, and writes
 * the returned waybill code and short address back through PreHandlePreassignedNumBLL. The small
 * classes at the top are JSON shapes: ELDADORRootObject with its consignee address, and the sender
 * address, are serialized with Json.NET into request parameters, so their property names become
 * the JSON keys. ELDADORApplyOnline sends all rows in one request and maps each returned entry
 * back to its row. ELDADORCreateOnline builds one request per row with ELDADORDictionary and hands
 * each reply to ZENDAZO_YZTBReturnDs. Both paths add successful rows to the shared
 * PreassignedNumResult count and table, return an empty string on success, and return a short
 * message on the first failure, with details written to the YZ log folder.
 */
using MeldeNix;
using MeldeNix.Server.BLL;
using EldaDor_TaoBao;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace WelteRio
{
    #region 配置类
    /// <summary>
    /// 收货人地址
    /// </summary>
    public class ELDADORConsignee_address
    {
        /// <summary>
        /// 收货人详细地址
        /// </summary>
        public string address_detail { get; set; }
        /// <summary>
        /// 收货人区
        /// </summary>
        public string area { get; set; }
        /// <summary>
        /// 收货人市
        /// </summary>
        public string city { get; set; }
        /// <summary>
        /// 收货人省
        /// </summary>
        public string province { get; set; }
    }
    /// <summary>
    /// 订单集合
    /// </summary>
    public class ELDADORRootObject
    {
        /// <summary>
        /// 收件人地址
        /// </summary>
        public ELDADORConsignee_address consignee_address { get; set; }
        /// <summary>
        /// 收货人姓名
        /// </summary>
        public string consignee_name { get; set; }
        /// <summary>
        /// 收货人手机
        /// </summary>
        public string consignee_phone { get; set; }
        /// <summary>
        /// 包裹内容
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 订单来源跟电子订单信息类型
        /// </summary>
        public string order_channels_type { get; set; }
        /// <summary>
        /// 运单号
        /// </summary>
        public string waybill_code { get; set; }
        /// <summary>
        /// 业务子订单
        /// </summary>
        public List<string> trade_order_list { get; set; }
    }
    /// <summary>
    /// 发货人地址
    /// </summary>
    public class ELDADORShipping_address
    {
        /// <summary>
        /// 省
        /// </summary>
        public string province { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string city { get; set; }
        /// <summary>
        /// 区
        /// </summary>
        public string area { get; set; }
        /// <summary>
        /// 地址详情
        /// </summary>
        public string address_detail { get; set; }
    }
    /// <summary>
    /// 电子面单返回的JSON对象
    /// </summary>
    public class ELDADORWlb_waybill_get_response
    {
        /// <summary>
        /// 电子面单返回的JSON
        /// </summary>
        public string wlb_waybill_get_response { get; set; }
    }
    /// <summary>
    /// 成功面单JSON对象
    /// </summary>
    public class ELDADORResults
    {
        /// <summary>
        /// 成功的面单信息
        /// </summary>
        public string results { get; set; }
    }
    /// <summary>
    /// 面单集合
    /// </summary>
    public class ELDADORWaybill_apply_new_info
    {
        /// <summary>
        /// 返回的单个面单信息
        /// </summary>
        public string waybill_apply_new_info { get; set; }
    }
    #endregion

    #region 主程序
    /// <summary>
    /// 云栈业务处理类
    /// </summary>
    public class YZapplyHandle
    {
        /// <summary>
        /// 云栈验证列
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string ELDADORValidateFiled(DataTable dt)
        {
            // Collects every problem of every row into one string, so an empty result means all
            // rows passed. A null or empty table also yields an empty string. Each message is
            // prefixed with the row's order number.
            string msg = string.Empty;
            RegexParameterHelper regexHelper = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The prefix is built before the blank check below, so a row with no order
                    // number still gets the prefix, with nothing after the colon.
                    string tradeId = "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim();
                    if (string.IsNullOrEmpty(dt.Rows[i]["订单编号"].ToString().Trim()))
                    {
                        msg += tradeId + "【云栈】订单中存在订单编号为空！";
                    }
                    // The three sender fields come from shop settings, so the message names the
                    // shop (店名) rather than a single field. Any one of them being blank triggers
                    // it.
                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人省"].ToString().Trim()) || string.IsNullOrEmpty(dt.Rows[i]["寄件人市"].ToString().Trim()) || string.IsNullOrEmpty(dt.Rows[i]["寄件人县"].ToString().Trim()))
                    {
                        msg += tradeId + string.Format("【云栈】请在店铺设置中将【{0}】店铺的发件省市设置为区/县一级!", Convert.ToString(dt.Rows[i]["店名"]));
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人地址"].ToString().Trim()))
                    {
                        msg += tradeId + "【云栈】订单中存在发件人地址为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["省"].ToString().Trim()))
                    {
                        msg += tradeId + "【云栈】订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["买家地址"].ToString().Trim()))
                    {
                        msg += tradeId + "【云栈】订单中存在收货人地址为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["收货人"].ToString().Trim()))
                    {
                        msg += tradeId + "【云栈】订单中存在收货人为空！";
                    }
                    // A blank phone is reported here. The format check further down only runs on a
                    // non-blank value, so one row never gets both phone messages.
                    if (string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()) )
                    {
                        msg += tradeId + "【云栈】订单中收件人手机不能为空！";
                    }
                    // For rows flagged 淘系 = "1", the request builders send the sub-order number as
                    // the trade order id, so it must be present. The continue skips the phone
                    // format check for that row. For example, a 淘系 row with no sub-order number
                    // and a malformed phone gets only the sub-order message.
                    if (dt.Rows[i]["淘系"].ToString().Trim() == "1"  &&string.IsNullOrEmpty(dt.Rows[i]["子订单编号"].ToString().Trim()))
                    {
                        msg += tradeId + "【云栈】淘系订单子订单编号不能为空！";
                        continue;
                    }
                    else if (!string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()))
                    {
                        // The pattern lives in RegexParameterHelper.CheckPhoneNumber. Only a false
                        // result adds a message.
                        if (!regexHelper.CheckPhoneNumber(dt.Rows[i]["手机"].ToString().Trim()))
                        {
                            msg += tradeId + "【云栈】订单中收件人手机格式不正确！";
                        }
                    }
                }
            }
            return msg;
        }
        /// <summary>
        /// 使用云栈更新电子面单
        /// </summary>
        /// <param name="ELDADORDt"></param>
        /// <param name="ELDADORAppkey"></param>
        /// <param name="ELDADORSecret"></param>
        /// <param name="ELDADORSession"></param>
        /// <param name="ELDADORCp_code"></param>
        public string ELDADORCreateOnline(DataTable ELDADORDt, string ELDADORAppkey, string ELDADORSecret, string ELDADORSession, string ELDADORCp_code, string ELDADORRequestOrderUrl, string expressType, string logicsType, string PayMethod, string lup_express)
        {
            // Sends one update request per row and stops at the first failure with a short
            // message. Rows handled before that point have already been written locally and added
            // to PreassignedNumResult, so a run can end part-way. An empty string means every row
            // went through, and an empty table sends nothing and also returns an empty string.
            string retELDADORCode, ELDADORResponse;
            string apiMsg = null, apiCode = null;
            string errLogPath = AppConfiger.LogsDir;

            Dictionary<string, string> dict = new Dictionary<string, string>();
            string trade_order_info = string.Empty;
            foreach (DataRow dr in ELDADORDt.Rows)
            {
                // These are reset per row so a failed row never logs or parses the previous row's
                // payload.
                ELDADORResponse = string.Empty; errLogPath = AppConfiger.LogsDir;
                dict = new Dictionary<string, string>(); trade_order_info = string.Empty;

                // ELDADORDictionary serializes this row alone into trade_order_info. That key is
                // always added there, so trade_order_info below holds this row's JSON for the log
                // entries.
                dict = ELDADORDictionary(dr, ELDADORAppkey, ELDADORSecret, ELDADORSession, ELDADORCp_code, ELDADORRequestOrderUrl);
                if (dict.ContainsKey("trade_order_info"))
                {
                    trade_order_info = dict["trade_order_info"];
                }
                //调用云栈平台
                try
                {
                    // The reply is raw JSON text. Success or failure is then decided only by
                    // whether it contains error_response.
                    ELDADORResponse = TaobaoJsonRestClient.RetryApi(dict, "", ELDADORRequestOrderUrl, 5, ELDADORSecret, errLogPath, errLogPath, "", out apiMsg, out apiCode);

                    // A reply carrying error_response ends the whole batch. Both the request
                    // payload and the reply are written to the YZ error log.
                    if (ELDADORResponse.Contains("error_response"))
                    {
                        LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "I【云栈】请求淘宝云栈接口更新面单号失败，准备报文信息：", "cp_code：" + ELDADORCp_code + "    trade_order_info：" + trade_order_info);
                        LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "II【云栈】请求淘宝云栈接口更新面单号失败，返回报文信息：", ELDADORResponse);
                        return "【云栈】请求淘宝云栈接口更新面单号失败,详见日志信息！";
                    }

                    // Successful exchanges are also recorded, as operation logs, before the reply
                    // is parsed.
                    LogManager.WriteOperateLog("②【云栈】请求云栈更新接口,准备报文信息：", "cp_code：" + ELDADORCp_code + "    trade_order_info：" + trade_order_info, MeldeNix.AppConfiger.LogsDir + @"\YZ");
                    LogManager.WriteOperateLog("③【云栈】请求云栈更新接口,返回报文信息：", ELDADORResponse, MeldeNix.AppConfiger.LogsDir + @"\YZ");
                }
                catch (Exception ex)
                {
                    // Any exception from the call is handled like an error reply: it is logged
                    // with the exception message and the batch stops.
                    LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "I【云栈】请求淘宝云栈接口更新面单号失败，准备报文信息：", "cp_code：" + ELDADORCp_code + "    trade_order_info：" + trade_order_info);
                    LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "II【云栈】请求淘宝云栈接口更新面单号失败，返回报文信息：", ex.Message);
                    return "【云栈】请求淘宝云栈接口更新面单号失败,详见日志信息！";
                }

                //根据云栈的 返回路径处理数据
                DataSet ELDADORReturnDs = ZENDAZO_YZTBReturnDs(ELDADORDt, ELDADORResponse, expressType, logicsType, PayMethod, lup_express, out retELDADORCode);
                //是否出现报错信息
                if (!string.IsNullOrEmpty(retELDADORCode))
                {
                    // retELDADORCode carries the error text from the local update inside
                    // ZENDAZO_YZTBReturnDs, and any non-empty value stops the batch. The whole
                    // table is passed in so the reply can be matched back to its row by order or
                    // sub-order number.
                    LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序更新本地数据失败：", retELDADORCode);
                    return "【云栈】EDB程序更新本地信息失败，详见日志信息！";
                }
                // A second table with a single column is read as an error result whose first row
                // holds the text in column 信息, rather than as rows of updated orders.
                if (ELDADORReturnDs.Tables[1].Columns.Count == 1)
                {
                    LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序更新本地数据失败：", ELDADORReturnDs.Tables[1].Rows[0]["信息"].ToString());
                    return "【云栈】EDB程序更新本地信息失败，详见日志信息！";
                }
                // Successful rows accumulate across calls. The first batch is copied in as the
                // result table and later ones are merged into it. For example, two rows that each
                // return one result row raise SuccessCount by 2.
                if (ELDADORReturnDs.Tables[1].Rows.Count > 0)
                {
                    PreassignedNumResult.SuccessCount += ELDADORReturnDs.Tables[1].Rows.Count;
                    // An existing but empty result table is replaced rather than merged into.
                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                        PreassignedNumResult.ResultTable = ELDADORReturnDs.Tables[1].Copy();
                    else
                        PreassignedNumResult.ResultTable.Merge(ELDADORReturnDs.Tables[1]);
                }
            }
            return "";
        }
        /// <summary>
        /// 转换平台名称
        /// </summary>
        /// <param name="ELDADORPlatformOfNanme"></param>
        /// <returns></returns>
        private string ELDADORReturnPlatformOfNanme(string ELDADORPlatformOfNanme)
        {
            // Maps the store platform name to the channel code sent as order_channels_type. Names
            // not listed fall to OTHERS. Several names share one code, and matching is exact and
            // case-sensitive.
            string strRet = string.Empty;
            switch (ELDADORPlatformOfNanme)
            {
                case "1号店":
                    strRet = "YHD";
                    break;
                case "1号店2.0":
                    strRet = "YHD";
                    break;
                case "QQ网购":
                    strRet = "QQ";
                    break;
                case "V+2.0":
                    strRet = "VANCL";
                    break;
                case "阿里巴巴":
                    strRet = "1688";
                    break;
                case "当当":
                    strRet = "DD";
                    break;
                case "凡客1.0":
                    strRet = "VANCL";
                    break;
                case "京东":
                    strRet = "JD";
                    break;
                case "京东2":
                    strRet = "JD";
                    break;
                case "聚美优品":
                    strRet = "JM";
                    break;
                case "库巴":
                    strRet = "GM";
                    break;
                case "乐蜂":
                    strRet = "LF";
                    break;
                case "拍拍":
                    strRet = "PP";
                    break;
                case "苏宁":
                    strRet = "SN";
                    break;
                case "淘宝":
                    strRet = "TB";
                    break;
                case "天猫":
                    strRet = "TM";
                    break;
                case "淘宝分销":
                    strRet = "TB";
                    break;
                case "唯品会":
                    strRet = "WPH";
                    break;
                case "亚马逊":
                    strRet = "AMAZON";
                    break;
                case "易迅":
                    strRet = "YX";
                    break;
                case "优购":
                    strRet = "YG";
                    break;
                case "邮乐":
                    strRet = "YL";
                    break;
                default:
                    strRet = "OTHERS";
                    break;
            }
            return strRet;
        }
        /// <summary>
        /// 上传申请面单号
        /// </summary>
        /// <param name="ELDADORDt"></param>
        /// <param name="ELDADORAppkey"></param>
        /// <param name="ELDADORSecret"></param>
        /// <param name="ELDADORSession"></param>
        /// <param name="ELDADORCp_code"></param>
        public string ELDADORApplyOnline(DataTable ELDADORDt, string ELDADORAppkey, string ELDADORSecret, string ELDADORSession, string ELDADORCp_code, string ELDADORRequestOrderUrl, string expressType, string logicsType, string PayMethod, string lup_express)
        {
            // Applies for waybill numbers for all rows in a single request, so every row must
            // share one sender address. The reply is then mapped back to the rows and written
            // locally in one update.
            string ELDADORErrMessage = string.Empty;
            string[] arrColumnName = { "寄件人省", "寄件人市", "寄件人县", "发件人地址" };
            DataView dv = new DataView(ELDADORDt);
            //获取订单的寄件人省市县地址
            DataTable dtShipping_address = dv.ToTable(true, arrColumnName);
            ELDADORShipping_address shipping_address = new ELDADORShipping_address();
            if (dtShipping_address.Rows.Count == 1)
            {
                shipping_address.province = dtShipping_address.Rows[0]["寄件人省"].ToString();
                shipping_address.city = dtShipping_address.Rows[0]["寄件人市"].ToString();
                shipping_address.area = dtShipping_address.Rows[0]["寄件人县"].ToString();
                shipping_address.address_detail = dtShipping_address.Rows[0]["发件人地址"].ToString();
            }
            else
            {
                // On a mismatch, only the distinct shop names are gathered. They are concatenated
                // with no separator into the log entry, and the caller gets a generic message.
                arrColumnName = new string[] { "店名" };
                DataTable dt = dv.ToTable(true, arrColumnName);

                foreach (DataRow dr in dt.Rows)
                {
                    ELDADORErrMessage += dr["店名"];
                }

                LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序当前订单对应店铺的发件人信息不一致，当前店铺：", ELDADORErrMessage);
                ELDADORErrMessage = "【云栈】EDB程序店铺设置中当前订单对应店铺的发件人信息不一致,详情参见本地日志信息！";
                return ELDADORErrMessage;
            }
            string consignee_address = string.Empty;
            string shipping_address1 = string.Empty;
            string trade_order_info_cols = string.Empty;
            StringBuilder pZBuilder = new StringBuilder();
            int i = 0;
            foreach (DataRow dr in ELDADORDt.Rows)
            {
                ELDADORConsignee_address consignee = new ELDADORConsignee_address();
                consignee.province = dr["省"].ToString();
                consignee.city = dr["市"].ToString();
                consignee.area = dr["县"].ToString();
                consignee.address_detail = dr["买家地址"].ToString();
                List<string> list = new List<string>();
                // The id is chosen as in ELDADORDictionary: 淘系 rows send their sub-order number
                // and other rows their order number, always as a one-element list.
                if (dr["淘系"].ToString().Trim() == "1")
                {
                    list.Add(dr["子订单编号"].ToString());
                }
                else
                {
                    list.Add(dr["订单编号"].ToString());
                }
                ELDADORRootObject root = new ELDADORRootObject();
                root.consignee_address = consignee;
                root.consignee_name = dr["收货人"].ToString();
                root.consignee_phone = dr["手机"].ToString();
                root.item_name = "-";
                root.order_channels_type = ELDADORReturnPlatformOfNanme(dr["平台名称"].ToString());
                root.waybill_code = dr["快递单号"].ToString();
                root.trade_order_list = list;
                // The objects are joined with commas and wrapped in brackets below to form a JSON
                // array by hand. With three rows, i = 0 and i = 1 append "{...}," and i = 2
                // appends "{...}", giving "[{...},{...},{...}]". A single row meets the first test
                // and gets no comma.
                if ((i == 0 && ELDADORDt.Rows.Count == 1) || i == ELDADORDt.Rows.Count - 1)
                {
                    pZBuilder.Append(JsonConvert.SerializeObject(root));
                }
                else
                {
                    pZBuilder.Append(JsonConvert.SerializeObject(root) + ",");
                }
                i++;
            }
            // The sender address is serialized once and shared by every order in the request.
            shipping_address1 = JsonConvert.SerializeObject(shipping_address);
            trade_order_info_cols = "[" + pZBuilder.ToString() + "]";
            string retErrCode = string.Empty;
            string apiMsg = null, apiCode = null;
            //错误日志路径
            string errLogPath = MeldeNix.AppConfiger.LogsDir;
            Dictionary<string, string> cp_codeInfo = new Dictionary<string, string>();
            // Common request fields plus the method-specific ones. sign is left blank, the secret
            // goes into the dictionary and is also passed to RetryApi, and timestamp is
            // DateTime.Now in the current culture's default format.
            cp_codeInfo.Add("method", ELDADORRequestOrderUrl);
            cp_codeInfo.Add("session", ELDADORSession);
            cp_codeInfo.Add("timestamp", DateTime.Now.ToString());
            cp_codeInfo.Add("format", "json");
            cp_codeInfo.Add("app_key", ELDADORAppkey);
            cp_codeInfo.Add("v", "2.0");
            cp_codeInfo.Add("sign", "");
            cp_codeInfo.Add("sign_method", "md5");
            cp_codeInfo.Add("app_secret", ELDADORSecret);
            cp_codeInfo.Add("cp_code", ELDADORCp_code);
            cp_codeInfo.Add("shipping_address", shipping_address1);
            cp_codeInfo.Add("trade_order_info_cols", trade_order_info_cols);
            // This hint about the sender address is kept only when the failure text contains
            // 面单订购服务不存在. Otherwise it is cleared before logging.
            string msgResult = "请确认系统里的发货地址与您申请电子面单时提交的淘宝发货地址一致";
            try
            {
                retErrCode = TaobaoJsonRestClient.RetryApi(cp_codeInfo, "", ELDADORRequestOrderUrl, 5, ELDADORSecret, errLogPath, errLogPath, "", out apiMsg, out apiCode);
                // A reply containing error_response, or an empty reply, ends the method before any
                // local data is touched.
                if (retErrCode.Contains("error_response") || string.IsNullOrEmpty(retErrCode))
                {
                    if (!retErrCode.Contains("面单订购服务不存在"))
                        msgResult = "";
                    LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "①【云栈】EDB程序申请面单号失败，准备报文信息：", "cp_code：" + ELDADORCp_code + "；shipping_address" + shipping_address1 + "；trade_order_info_cols" + trade_order_info_cols + "。");
                    LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "②【云栈】EDB程序申请面单号失败,返回报文信息：", retErrCode + msgResult);
                    return "【云栈】EDB程序申请面单号失败，详见日志信息！";
                }
                LogManager.WriteOperateLog("①请求云栈接口,申请运单号准备的报文:", "cp_code：" + ELDADORCp_code + "shipping_address：" + shipping_address1 + "trade_order_info_cols：" + trade_order_info_cols, MeldeNix.AppConfiger.LogsDir + "\\YZ");
                LogManager.WriteOperateLog("②请求云栈接口,申请运单号返回的报文:", retErrCode, MeldeNix.AppConfiger.LogsDir + "\\YZ");
            }
            catch (Exception ex)
            {
                // Exceptions follow the same hint rule, judged on the exception message.
                if (!ex.Message.Contains("面单订购服务不存在"))
                    msgResult = "";
                LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "①【云栈】EDB程序申请面单号失败，准备报文信息：", "cp_code：" + ELDADORCp_code + "；shipping_address" + shipping_address1 + "；trade_order_info_cols" + trade_order_info_cols + "。");
                LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "②【云栈】EDB程序申请面单号失败,返回报文信息：", ex.Message + msgResult);           
                return "【云栈】EDB程序申请面单号失败，详见日志信息！";
            }

            // Parsing happens after the try, so an exception here reaches the caller. The entries
            // sit under wlb_waybill_get_response, then results, then waybill_apply_new_info.
            JObject jo = JObject.Parse(retErrCode);
            string strWaybill_apply_new_info = jo["wlb_waybill_get_response"]["results"]["waybill_apply_new_info"].ToString();
            // The array is rendered back to text and deserialized again as a JArray. Each entry is
            // read for waybill_code, short_address and a trade_order_info object.
            JArray ja = (JArray)JsonConvert.DeserializeObject(strWaybill_apply_new_info);
            int len = ja.Count;
            int index = 0;
            // The local update is given these four columns: waybill number, order number, short
            // address (大头笔) and sub-order number.
            DataTable ZENDAZO_YZTBDt = new DataTable();
            ZENDAZO_YZTBDt.Columns.Add("快递单号");
            ZENDAZO_YZTBDt.Columns.Add("订单编号");
            ZENDAZO_YZTBDt.Columns.Add("大头笔");
            ZENDAZO_YZTBDt.Columns.Add("子订单编号");
            // Produces one output row per returned entry, in reply order; len counts down while
            // index walks forward.
            while (len > 0)
            {
                string short_address = Convert.ToString(ja[index]["short_address"]);
                string tradeorderinfo = ja[index]["trade_order_info"].ToString();
                // Pulls the order id out of the serialized trade_order_info text. It takes the
                // text from just after the last "[" through one character past the last "]", then
                // strips "]" and double quotes and trims. A list holding one id, such as ["T100"],
                // reduces to T100, which fits the one-element lists built above.
                tradeorderinfo = tradeorderinfo.Substring(tradeorderinfo.LastIndexOf("[") + 1, tradeorderinfo.LastIndexOf("]") + 1 - tradeorderinfo.LastIndexOf("[")).Replace("]", "").Replace("\"", "").Trim();
                string ali_order = Convert.ToString(ja[index]["trade_order_info"]["ali_order"]).Trim().ToLower();
                DataRow dr = ZENDAZO_YZTBDt.NewRow();
                // Every order row is scanned and the last match wins. A sub-order match fills both
                // ids, and an order-number match (non-淘系) fills only the order number. If nothing
                // matches, both id columns stay empty and the row is still added with its waybill.
                for (int k = 0; k < ELDADORDt.Rows.Count; k++)
                {
                    if (ELDADORDt.Rows[k]["子订单编号"].ToString() == tradeorderinfo)
                    {
                        dr["子订单编号"] = ELDADORDt.Rows[k]["子订单编号"];
                        dr["订单编号"] = ELDADORDt.Rows[k]["订单编号"];
                    }
                    if (ELDADORDt.Rows[k]["订单编号"].ToString() == tradeorderinfo)//非淘系订单
                    {
                        dr["订单编号"] = ELDADORDt.Rows[k]["订单编号"];
                    }
                    
                }
                string waybill_code = ja[index]["waybill_code"].ToString();
                dr["快递单号"] = waybill_code;
                dr["大头笔"] = short_address;
                ZENDAZO_YZTBDt.Rows.Add(dr);
                len--; index++;
            }
            #region 更新条码后台具体上传
            PreHandlePreassignedNumBLL ELDADORPreAssigneNumBLL = new PreHandlePreassignedNumBLL();
            DataSet ds = new DataSet();
            ds.Tables.Add(ZENDAZO_YZTBDt);
            // This call differs from the one in ZENDAZO_YZTBReturnDs only by passing "0" where
            // that one passes "1". The out message reports a failed local write.
            DataSet retDs = ELDADORPreAssigneNumBLL.UpdateWT_USR_T2014_36(ds, expressType, logicsType, PayMethod, lup_express, "0", "临时表001", "临时表002", out ELDADORErrMessage);
            if (!string.IsNullOrEmpty(ELDADORErrMessage))
            {
                LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序更新本地数据失败：", ELDADORErrMessage);
                return "【云栈】EDB程序更新本地信息失败，详见日志信息！";
            }
            // Same single-column error convention as in ELDADORCreateOnline: column 信息 of the
            // first row holds the text.
            if (retDs.Tables[1].Columns.Count == 1)
            {
                LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序更新本地数据失败：", retDs.Tables[1].Rows[0]["信息"].ToString());
                return "【云栈】EDB程序更新本地信息失败，详见日志信息！";
            }

            #endregion
            // Result rows are accumulated into PreassignedNumResult as in ELDADORCreateOnline,
            // then an empty string signals success.
            if (retDs.Tables[1].Rows.Count > 0)
            {
                PreassignedNumResult.SuccessCount += retDs.Tables[1].Rows.Count;
                if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                    PreassignedNumResult.ResultTable = retDs.Tables[1].Copy();
                else
                    PreassignedNumResult.ResultTable.Merge(retDs.Tables[1]);
            }
            return "";
        }
        #region 相关处理方法
        /// <summary>
        /// 正则表达式处理JSON报文
        /// </summary>
        /// <param name="ELDADORJsonString"></param>
        /// <returns></returns>
        private DataTable ELDADORRegularExpressions(string ELDADORJsonString)
        {
            // Turns flat JSON text into a DataTable without a JSON parser. The table name is
            // whatever lies between the first "{" and ":[" (quotes included), and the rows are the
            // "{...}" blocks between the first "[" and the next "]". For
            // {"list":[{"a":"1","b":"2"}]}, the name is "list" with its quotes and the single row
            // has a = 1 and b = 2. Returns null when no block is found.
            DataTable returnZENDAZO_YZTBdt = null;

            //使用正则表达式 获取指定的JSON报文
            Regex ELDADORRegex = new Regex(@"(?<={)[^:]+(?=:\[)", RegexOptions.IgnoreCase);
            string ELDADORTableName = ELDADORRegex.Match(ELDADORJsonString).Value;

            ELDADORJsonString = ELDADORJsonString.Substring(ELDADORJsonString.IndexOf("[") + 1);
            ELDADORJsonString = ELDADORJsonString.Substring(0, ELDADORJsonString.IndexOf("]"));

            ELDADORRegex = new Regex(@"(?<={)[^}]+(?=})");
            MatchCollection mc = ELDADORRegex.Matches(ELDADORJsonString);
            for (int i = 0; i < mc.Count; i++)
            {
                string ELDADORStrVal = mc[i].Value;
                // Fields are split on ASCII commas, and each value is the text between a field's
                // first and second colon. Full-width commas and colons become ASCII only after
                // splitting, so they survive inside values.
                string[] ELDADORStrRow = ELDADORStrVal.Split(',');
                //创建表格属性
                if (returnZENDAZO_YZTBdt == null)
                {
                    // Columns are created once, from the first block's keys with quotes removed.
                    // Values are then assigned by position, not by key, so later blocks must list
                    // fields in the same order.
                    returnZENDAZO_YZTBdt = new DataTable();
                    returnZENDAZO_YZTBdt.TableName = ELDADORTableName;
                    foreach (string rowstr in ELDADORStrRow)
                    {
                        DataColumn dc = new DataColumn();
                        string[] ELDADORStrRowArray = rowstr.Split(':');
                        dc.ColumnName = ELDADORStrRowArray[0].Replace("\"", "");
                        returnZENDAZO_YZTBdt.Columns.Add(dc);
                    }
                    returnZENDAZO_YZTBdt.AcceptChanges();
                }
                //创建表格相关内容
                DataRow dr = returnZENDAZO_YZTBdt.NewRow();
                for (int j = 0; j < ELDADORStrRow.Length; j++)
                {
                    dr[j] = ELDADORStrRow[j].Split(':')[1].Trim().Replace("，", ",").Replace("：", ":").Replace("\"", "");

                }
                returnZENDAZO_YZTBdt.Rows.Add(dr);
                // Committing after each added row leaves the table with no pending additions.
                returnZENDAZO_YZTBdt.AcceptChanges();
            }
            return returnZENDAZO_YZTBdt;
        }
        /// <summary>
        /// 云栈请求字典集合
        /// </summary>
        /// <param name="ELDADORDr"></param>
        /// <param name="ELDADORCp_code"></param>
        /// <returns></returns>
        private Dictionary<string, string> ELDADORDictionary(DataRow ELDADORDr, string ELDADORAppkey, string ELDADORSecret, string ELDADORSession, string ELDADORCp_code, string ELDADORRequestOrderUrl)
        {
            //构造发送前的字典信息
            Dictionary<string, string> ZENDAZO_YZTBDict = new Dictionary<string, string>();
            // Builds the parameters for one per-row request, using the same order object as
            // ELDADORApplyOnline but serialized alone as trade_order_info and without a
            // shipping_address field. method takes the value of ELDADORRequestOrderUrl, sign stays
            // empty, and timestamp is DateTime.Now in the current culture's default format. Each
            // key is added once to a fresh dictionary, so duplicate keys cannot arise.
            ELDADORConsignee_address consignee = new ELDADORConsignee_address();
            consignee.province = ELDADORDr["省"].ToString();
            consignee.city = ELDADORDr["市"].ToString();
            consignee.area = ELDADORDr["县"].ToString();
            consignee.address_detail = ELDADORDr["买家地址"].ToString();
            List<string> list = new List<string>();
            if (ELDADORDr["淘系"].ToString().Trim() == "1")
            {
                list.Add(ELDADORDr["子订单编号"].ToString());
            }
            else
            {
                list.Add(ELDADORDr["订单编号"].ToString());
            }
            ELDADORRootObject root = new ELDADORRootObject();
            root.consignee_address = consignee;
            root.consignee_name = ELDADORDr["收货人"].ToString();
            root.consignee_phone = ELDADORDr["手机"].ToString();
            root.item_name = "-";
            root.order_channels_type = ELDADORReturnPlatformOfNanme(ELDADORDr["平台名称"].ToString());
            root.waybill_code = ELDADORDr["快递单号"].ToString();
            root.trade_order_list = list;
            string trade_order_info = JsonConvert.SerializeObject(root);
            //当前时间
            ZENDAZO_YZTBDict.Add("method", ELDADORRequestOrderUrl);
            ZENDAZO_YZTBDict.Add("session", ELDADORSession);
            ZENDAZO_YZTBDict.Add("timestamp", DateTime.Now.ToString());
            ZENDAZO_YZTBDict.Add("format", "json");
            ZENDAZO_YZTBDict.Add("app_key", ELDADORAppkey);
            ZENDAZO_YZTBDict.Add("v", "2.0");
            ZENDAZO_YZTBDict.Add("sign", "");//这里传空
            ZENDAZO_YZTBDict.Add("sign_method", "md5");
            ZENDAZO_YZTBDict.Add("app_secret", ELDADORSecret);
            ZENDAZO_YZTBDict.Add("cp_code", ELDADORCp_code);
            ZENDAZO_YZTBDict.Add("trade_order_info", trade_order_info);
            return ZENDAZO_YZTBDict;
        }
        /// <summary>
        /// 云栈返回的数据集
        /// </summary>
        /// <param name="ELDADORDt"></param>
        /// <param name="ELDADORErrorMsg"></param>
        private DataSet ZENDAZO_YZTBReturnDs(DataTable ELDADORDt, string ELDADORErrorMsg,string expressType, string logicsType, string PayMethod, string lup_express,out string ELDADORApplyErrMessage)
        {
            // Parses one update reply and writes its result locally. Only the first entry of
            // waybill_apply_update_info is read, which matches the one-order requests from
            // ELDADORCreateOnline. Here short_address and the order id are read from inside
            // trade_order_info, whereas the apply path reads short_address from the entry itself.
            ELDADORApplyErrMessage = string.Empty;
            DataTable ZENDAZO_YZTBDt = new DataTable();
            ZENDAZO_YZTBDt.Columns.Add("快递单号");
            ZENDAZO_YZTBDt.Columns.Add("订单编号");
            ZENDAZO_YZTBDt.Columns.Add("大头笔");
            ZENDAZO_YZTBDt.Columns.Add("子订单编号");

            // The parameter holds the raw reply text. This call sits outside the try in
            // ELDADORCreateOnline, so a parsing exception here reaches that method's caller.
            JObject jo = JObject.Parse(ELDADORErrorMsg);

            string strWaybill_apply_new_info = jo["wlb_waybill_update_response"]["results"]["waybill_apply_update_info"].ToString();
            JArray ja = (JArray)JsonConvert.DeserializeObject(strWaybill_apply_new_info);

            string waybill_code = ja[0]["waybill_code"].ToString();
            string tradeorderinfo = ja[0]["trade_order_info"].ToString();
            JObject jatwo = JObject.Parse(tradeorderinfo);
            string short_address = Convert.ToString(jatwo["short_address"]);
            // The order id is the first element under trade_order_list.string in the parsed
            // trade_order_info.
            string order_code = jatwo["trade_order_list"]["string"][0].ToString();
            DataRow dr = ZENDAZO_YZTBDt.NewRow();

            // Same last-match-wins scan as in ELDADORApplyOnline: a sub-order match fills both
            // ids, and an order-number match fills only the order number.
            for (int j = 0; j < ELDADORDt.Rows.Count; j++)
            {
                if (ELDADORDt.Rows[j]["子订单编号"].ToString() == order_code)
                {
                    dr["子订单编号"] = ELDADORDt.Rows[j]["子订单编号"];
                    dr["订单编号"] = ELDADORDt.Rows[j]["订单编号"];
                }
                if (ELDADORDt.Rows[j]["订单编号"].ToString() == order_code)//非淘系订单
                {
                    dr["订单编号"] = ELDADORDt.Rows[j]["订单编号"];
                }
            }
            dr["快递单号"] = waybill_code;
            dr["大头笔"] = short_address;
            ZENDAZO_YZTBDt.Rows.Add(dr);
            #region 更新条码后台具体上传
            PreHandlePreassignedNumBLL ELDADORPreAssigneNumBLL = new PreHandlePreassignedNumBLL();
            DataSet ds = new DataSet();
            ds.Tables.Add(ZENDAZO_YZTBDt);
            // The local update runs with the "1" flag. Its error text goes out through
            // ELDADORApplyErrMessage, and the DataSet is returned for the caller to check
            // Tables[1].
            DataSet retDs = ELDADORPreAssigneNumBLL.UpdateWT_USR_T2014_36(ds, expressType, logicsType, PayMethod, lup_express, "1", "临时表001", "临时表002", out ELDADORApplyErrMessage);

            #endregion
            return retDs;
        }
        #endregion
    }
    #endregion
}
