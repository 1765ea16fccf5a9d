/*
 * Checks JD (jingdong) seller credentials and turns JD order responses into rows of a DataTable.
 * CheckRight and JingDong2CheckRight both sign a fixed "jingdong.seller.vender.info.get" call with
 * EncryptUtil.Signature, send it through JsonRestClient.RetryApi and report failure through the
 * returned message. ParseXml walks each order node in an XML response, fills the order row `dr`
 * and the item rows in `dt`, and spreads coupon amounts over item prices. escapeChar rewrites
 * escaped entity text in raw XML.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data;
using System.Xml;
using DortaRo;
using DortaRo.Json;

namespace LordaVik
{
    class Check : EdbDataCheck
    {
        #region 京东2.0验证
        /// <summary>
        /// Returns an empty string when the response contains "\"code\":\"0\"", and otherwise
        /// "授权码填写错误" followed by the raw response. The same message comes back when the request
        /// throws, and the exception is logged under `filename`. `msg` and the return value are
        /// always equal.
        /// </summary>
        public static string CheckRight(string access_token, string app_key, string app_secret, string filename, string filename2, string url, out string msg)
        {
            string method = "jingdong.seller.vender.info.get";
            string methodParams = "360buy_param_json{}";
            string RequestParams = "360buy_param_json={}";
            string Timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string respone = string.Empty;
            string retryMsg = string.Empty;
            string CheckRightfilepath = filename + "\\CheckRight_JingDong2";
            msg = "";
            try
            {
                // Timestamp is taken again just before signing, so the value that is signed is the
                // same one sent as "timestamp".
                Timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // The signature covers the method, the fixed parameter text, the timestamp, the
                // token and the key pair, so each of these must be sent exactly as it was signed.
                string sign = EncryptUtil.Signature(methodParams, method, Timestamp, access_token, app_key, app_secret);
                Dictionary<string, string> dicParam = new Dictionary<string, string>();
                dicParam.Add("sign", sign);
                dicParam.Add("v", "2.0");
                dicParam.Add("access_token", access_token);
                dicParam.Add("app_key", app_key);
                dicParam.Add("timestamp", Timestamp);
                dicParam.Add("method", method);
                dicParam.Add("format", "json");

                // The 5 is passed as RetryApi's count argument, and CheckRightfilepath is built
                // from `filename`. Success is found by plain substring matching on the JSON text,
                // not by parsing it.
                respone = JsonRestClient.RetryApi(dicParam, url, RequestParams, 5, CheckRightfilepath, filename2, null, out retryMsg);

                if (respone.Contains("\"code\":\"0\""))
                {
                    msg = "";
                }
                else
                {
                    msg = "授权码填写错误" + respone;
                }

            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("京东验证签名", "", "验证签名", ex.Message, filename + "\\请求错误", false);
                msg = "授权码填写错误" + respone;
            }
            return msg;

        }
        #endregion

        #region 京东2.0解析数据

        /// <summary>
        /// Empty input, or an order block with an empty orderInfo, leaves `dr` and `dt` unchanged.
        /// Any exception is logged together with the full response under `fileName` and is not
        /// rethrown, so updates made before the failure stay in `dr` and `dt`.
        /// </summary>
        public static void ParseXml(DataRow dr, DataTable dt, string responeXml, string firstNode, string secondNode, string thirdNode,
            Dictionary<string, string> firstDic, Dictionary<string, string> secondDic, Dictionary<string, string> thirdDic, string keyValue, string keyCol, string FourNode, string SBPrint, Dictionary<string, string> FourPrintDic, string fileName)
        {
            try
            {
                // These two totals are declared outside the order loop, so they carry over from
                // one order node to the next. The per-order amounts below start again at zero for
                // each order.
                float DJQPrice = 0;
                float SCHBPrice = 0;
                if (string.IsNullOrEmpty(responeXml))
                    return;//解析数据为空，退出方法
                if (responeXml.Contains("<order><orderInfo></orderInfo></order>"))
                    return;//如果返回结果订单信息为空退出方法
                XmlNodeList firstXmlno = GetNodeList(responeXml, firstNode);
                foreach (XmlNode rowno in firstXmlno)
                {
                    string order_state = "";
                    //优惠劵
                    float Coupon = 0;
                    //积分
                    float points_fee = 0;
                    //快递抵用券
                    float VOPCouponPrice = 0;
                    //余额支付
                    float balance_used = 0;
                    //优惠金额
                    float couponPrice = 0;
                    //满赠
                    float ManZeng = 0;
                    string giftPayName = string.Empty;
                    string GiftPayPrice = string.Empty;
                    string MemberShip = string.Empty;
                    XmlElement firstEle = (XmlElement)rowno;
                    XmlNodeList orderLoi = firstEle.GetElementsByTagName(secondNode);
                    XmlNodeList coupondetaillist = firstEle.GetElementsByTagName("coupon_detail_list");
                    string fp_nr = "";
                    string fp_tt = "";

                    if (firstEle["pin"] != null)
                    {
                        MemberShip = firstEle["pin"].InnerText;
                    }
                    UpdateRowSource(dr, MemberShip, "买家会员名");
                    if (firstEle["order_state"] != null)
                    {
                        order_state = firstEle["order_state"].InnerText;
                    }
                    // The 校验码 column is filled from an MD5-based value computed over the whole
                    // text of the order node.
                    SetMd5Value(dr, rowno.InnerText, "校验码");
                    AddInfo(dr, firstXmlno, firstDic);
                    XmlNodeList Xmlno3 = firstEle.GetElementsByTagName(thirdNode);
                    AddInfo(dr, Xmlno3, thirdDic);
                    UpdateRowSource(dr, orderLoi.Count.ToString(), "宝贝种类");
                    // AddInfo fills the item table `dt` from the item nodes. The loop below then
                    // visits every row currently in `dt`.
                    AddInfo(dt, orderLoi, secondDic, keyValue, keyCol);
                    int couPonScore = 0;
                    XmlNodeList order_id = firstEle.GetElementsByTagName("order_id");
                    //在datatable中添加属性
                    foreach (DataRow rowno2 in dt.Rows)
                    {
                        //优惠劵（SKU级别）和总值
                        float CouponDetail = 0;
                        float PerPrice = 0;
                        int hashgqsalenum = 1;
                        string Titles_str = rowno2["标题"].ToString();
                        string[] StringArr = Titles_str.Split(' ');
                        if (StringArr.Length > 2)
                            rowno2["商品属性"] = StringArr[StringArr.Length - 2].ToString() + StringArr[StringArr.Length - 1].ToString();
                        UpdateRowSource(rowno2, order_id.Item(0).InnerText, "订单编号");
                        // If TryParse fails, it sets the quantity to 0 and not to 1. That skips
                        // the division below.
                        int.TryParse(rowno2["购买数量"].ToString(), out hashgqsalenum);
                        float.TryParse(rowno2["单价"].ToString(), out PerPrice);
                        // Coupon entries for the same SKU add up into CouponDetail. Types are
                        // matched with Contains, so any type text that contains one of the listed
                        // codes counts. The order-level amounts further down are taken from any
                        // entry whatever its SKU, and the last matching entry wins.
                        foreach (XmlNode rowno3 in coupondetaillist)
                        {
                            float CouponDetailPrice = 0;
                            if (rowno2["SKU编号"].ToString() == rowno3["sku_id"].InnerText)
                            {
                                if (rowno3["coupon_type"].InnerText.ToString().Contains("20"))
                                {
                                    float.TryParse(rowno3["coupon_price"].InnerText, out CouponDetailPrice);

                                }
                                if (rowno3["coupon_type"].InnerText.ToString().Contains("28"))
                                {
                                    float.TryParse(rowno3["coupon_price"].InnerText, out CouponDetailPrice);
                                }
                                if (rowno3["coupon_type"].InnerText.ToString().Contains("29"))
                                {
                                    float.TryParse(rowno3["coupon_price"].InnerText, out CouponDetailPrice);
                                }
                                if (rowno3["coupon_type"].InnerText.ToString().Contains("30"))
                                {
                                    float.TryParse(rowno3["coupon_price"].InnerText, out CouponDetailPrice);
                                }
                                CouponDetail += CouponDetailPrice;
                            }
                            //红包代金券
                            if (rowno3["coupon_type"].InnerText.ToString().Contains("41"))
                            {
                                float.TryParse(rowno3["coupon_price"].InnerText, out DJQPrice);
                            }
                            if (rowno3["coupon_type"].InnerText.ToString().Contains("52"))
                            {
                                float.TryParse(rowno3["coupon_price"].InnerText, out SCHBPrice);
                            }
                            //平台红包
                            if (rowno3["coupon_type"].InnerText.ToString().Contains("34"))
                            {
                                float.TryParse(rowno3["coupon_price"].InnerText, out Coupon);
                            }
                            if (rowno3["coupon_type"].InnerText.ToString().Contains("39"))
                            {
                                float.TryParse(rowno3["coupon_price"].InnerText, out points_fee);
                            }
                            if (rowno3["coupon_type"].InnerText.ToString().Contains("35"))
                            {
                                float.TryParse(rowno3["coupon_price"].InnerText, out VOPCouponPrice);
                            }
                            if (rowno3["coupon_type"].InnerText.ToString().Contains("100"))
                            {
                                float.TryParse(rowno3["coupon_price"].InnerText, out ManZeng);
                            }
                        }
                        //将总的系统优惠额给表格
                        rowno2["系统优惠金额"] = CouponDetail;
                        if (hashgqsalenum > 0)
                            CouponDetail = (CouponDetail / hashgqsalenum);
                        // Unit price minus the discount per unit. For example, a total of 6 over
                        // quantity 3 with unit price 10 gives "8.00". A zero unit price, or a
                        // discount per unit at or above it, sets both price and discount to
                        // "0.00".
                        if (PerPrice > 0 && CouponDetail < PerPrice)
                        {
                            rowno2["价格"] = (PerPrice - CouponDetail).ToString("0.00");
                        }
                        else
                        {
                            rowno2["价格"] = "0.00";
                            rowno2["系统优惠金额"] = "0.00";

                        }

                    }

                    if (dr["平台红包"] != null)
                    {
                        UpdateRowSource(dr, Coupon.ToString(), "平台红包");
                    }
                    UpdateRowSource(dr, points_fee.ToString(), "买家实际支付积分");
                    UpdateRowSource(dr, (VOPCouponPrice + ManZeng).ToString(), "优惠金额");

                    //代金券
                    if (dr["平台代金券"] != null)
                    {
                        UpdateRowSource(dr, (DJQPrice + SCHBPrice).ToString(), "平台代金券");
                    }
                    string fp_sbsm = "";
                    foreach (XmlNode rowno31 in orderLoi)
                    {
                        // int.Parse throws when gift_point is missing or not an integer. The outer
                        // catch then logs the error and stops parsing.
                        couPonScore += int.Parse(rowno31.SelectSingleNode("gift_point").InnerText);
                    }
                    UpdateRowSource(dr, couPonScore.ToString(), "返点积分");
                    if (firstEle["balance_used"] != null)
                    {
                        float.TryParse(firstEle["balance_used"].InnerText, out balance_used);
                    }
                    if (dr["币种"] != null)
                    {
                        UpdateRowSource(dr, balance_used.ToString("0.00"), "币种");
                    }
                    UpdateRowSource(dr, (DJQPrice + SCHBPrice + balance_used + Coupon + points_fee).ToString("0.00"), "订单优惠劵");

                    // The order coupons are added back onto the buyer's paid amount. For example,
                    // 90 paid plus 10 in coupons is stored as "100.00".
                    double new_order_real_pay = Convert.ToDouble(dr["买家实际支付金额"]) + Convert.ToDouble(dr["订单优惠劵"]);
                    UpdateRowSource(dr, new_order_real_pay.ToString("0.00"), "买家实际支付金额");

                    if (dr["平台承担优惠"] != null)
                    {
                        UpdateRowSource(dr, (DJQPrice + SCHBPrice + Coupon + points_fee).ToString("0.00"), "平台承担优惠");
                    }
                    foreach (XmlNode rowno32 in Xmlno3)
                    {
                        if (rowno32.SelectSingleNode("fullname") != null)
                        {
                            fp_sbsm = rowno32.SelectSingleNode("fullname").InnerText;
                        }
                    }
                    XmlElement firstEle2 = (XmlElement)rowno;
                    if (firstEle2["invoice_info"] != null)
                    {
                        fp_tt = firstEle2["invoice_info"].InnerText;
                    }
                    if (!fp_tt.Contains("不需要开具发票"))
                    {
                        int fp_typeintpos = 0;
                        int fp_ttintpos = 0;
                        int fp_nrintpos = 0;
                        int fp_endintpos = 0;
                        string fp_type = string.Empty;
                        string fp_tt2 = string.Empty;
                        // Invoice text is split only when all three labels are present. For
                        // example, "发票类型:普通发票;发票抬头:个人;发票内容:明细" gives type "普通发票", title "个人" and
                        // content "明细".
                        if (fp_tt.Contains("发票类型:") && fp_tt.Contains("发票抬头:") && fp_tt.Contains("发票内容:"))
                        {
                            // The offsets 5 and 6 skip the label lengths: "发票类型:" has 5
                            // characters, and ";发票抬头:" and ";发票内容:" have 6 each.
                            fp_typeintpos = fp_tt.IndexOf("发票类型:") + 5;
                            fp_ttintpos = fp_tt.IndexOf(";发票抬头:");
                            fp_nrintpos = fp_tt.IndexOf(";发票内容:");
                            fp_endintpos = fp_tt.Length;
                            fp_type = fp_tt.Substring(fp_typeintpos, fp_ttintpos - fp_typeintpos);//发票类型
                            fp_tt2 = fp_tt.Substring(fp_ttintpos + 6, ((fp_nrintpos) - (fp_ttintpos + 6)));//发票抬头
                            fp_nr = fp_tt.Substring(fp_nrintpos + 6, ((fp_endintpos) - (fp_nrintpos + 6)));//发票内容
                            UpdateRowSource(dr, fp_tt2, "发票抬头");
                            UpdateRowSource(dr, fp_nr, "发票内容");
                            UpdateRowSource(dr, fp_type, "发票类型");
                        }
                    }
                }
                //将为时间格式千年的时间列去除
                string out_time = dr["完成时间"].ToString();
                string consign_time = dr["发货时间"].ToString();

                // A time that does not parse, such as an empty string, is cleared to null. A time
                // that parses is also cleared when its text is exactly "0001-01-01 00:00:00".
                DateTime parsedTime;
                if (DateTime.TryParse(out_time, out parsedTime))
                {
                     if (out_time == "0001-01-01 00:00:00")
                    {
                        UpdateRowSource(dr, null, "完成时间");
                    }
                }
                else 
                {
                    UpdateRowSource(dr, null, "完成时间");
                }

                if (DateTime.TryParse(consign_time, out parsedTime))
                {
                    if (consign_time == "0001-01-01 00:00:00")
                    {
                        UpdateRowSource(dr, null, "发货时间");
                    }
                }
                else 
                {
                    UpdateRowSource(dr, null, "发货时间");
                }
                // Fields from the separate SBPrint document, selected by FourNode, are added onto
                // the same order row last.
                XmlNodeList XmlnoPrint = GetNodeList(SBPrint, FourNode);
                AddInfo(dr, XmlnoPrint, FourPrintDic);
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("京东2.0解析数据", "", "数据解析", "数据解析异常：" + ex.Message + ". 原始订单信息：" + responeXml, fileName + "\\数据解析异常", false);
            }
        }

        /// <summary>
        /// 京东验证签名
        /// </summary>
        /// <param name="access_token"></param>
        /// <param name="app_key"></param>
        /// <param name="app_secret"></param>
        /// <param name="filename"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string JingDong2CheckRight(string access_token, string app_key, string app_secret, string filename, string filename2, string url, out string msg)
        {
            string method = "jingdong.seller.vender.info.get";
            string methodParams = "360buy_param_json{}";
            string RequestParams = "360buy_param_json={}";
            string Timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string respone = string.Empty;
            string retryMsg = string.Empty;
            // The retry file path sits under the application's startup folder and includes the
            // access token, so each token gets its own path.
            string CheckRightfilepath = System.Windows.Forms.Application.StartupPath + "\\CheckRight_JingDong_" + access_token + "_";
            msg = string.Empty;
            try
            {
                Timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                string sign = EncryptUtil.Signature(methodParams, method, Timestamp, access_token, app_key, app_secret);
                Dictionary<string, string> dicParam = new Dictionary<string, string>();
                dicParam.Add("sign", sign);
                dicParam.Add("v", "2.0");
                dicParam.Add("access_token", access_token);
                dicParam.Add("app_key", app_key);
                dicParam.Add("timestamp", Timestamp);
                dicParam.Add("method", method);
                dicParam.Add("format", "json");
                respone = JsonRestClient.RetryApi(dicParam, url, RequestParams, 5, CheckRightfilepath, filename2, null, out retryMsg);
                if (respone.Contains("\"code\":\"0\""))
                {
                    msg = "";
                }
                else
                {
                    // On failure the message is built from the en_desc and zh_desc fields when
                    // present. If neither appears, msg stays empty, just as it does on success.
                    if (respone.Contains("en_desc"))
                    {
                        msg = msg + "错误信息：" + DortaRo.Common.DataHelper.GetNodeText(respone, "en_desc");
                    }
                    if (respone.Contains("zh_desc"))
                    {
                        msg = msg + "错误描述：" + DortaRo.Common.DataHelper.GetNodeText(respone, "zh_desc");
                    }
                }

            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("京东验证签名", "", "验证签名", ex.Message, filename + "\\请求错误", false);
                msg = "授权码填写错误" + respone;
            }
            return msg;

        }
        #endregion

        #region 京东xml中的“&#40;”失去解析问题
        #region 特殊字符转码
        /// <summary>
        /// Xml特殊字符转码
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string escapeChar(string xml)
        {
            // The inner loop breaks after one pass, so each entry in oldChars is replaced by the
            // entry at the same index in newChars. Entries are replaced in array order, so "#" is
            // handled after the three escaped forms that contain it.
            string[] oldChars = new string[] { "&amp;#40;", "&amp;#41;", "&amp;#45;", "#" }, newChars = new string[] { "(", ")", "-", "栋" };

            if (!string.IsNullOrEmpty(xml))
                for (int i = 0; i < oldChars.Length; i++)
                    if (xml.Contains(oldChars[i]))
                        for (int j = i; j < newChars.Length; j++)
                        {
                            xml = xml.Replace(oldChars[i], newChars[j]);
                            break;
                        }
            return xml;
        }
        #endregion
        #endregion
    }
}
