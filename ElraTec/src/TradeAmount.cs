/*
 * Collects per-item financial amounts for a shop's orders in a time range into the shared
 * FinancialDT table. GetFinancial calls AmountInit for credentials, shop, dates and status,
 * rebuilds the table schema, then pages through invokeGetOrderNum to get order ids. For each id it
 * calls GetOrderMessageByTid, which fetches the amount detail through invokeGetorderMessage and
 * adds one row per order_amount node. Call errors are gathered into one string separated by " | ",
 * which is logged and returned, and the rows collected so far are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaRo;
using System.Windows.Forms;
using System.Xml;
using DortaRo.Common;
using Zendazo.TaoBao.FenXiao;
using System.Data;
using System.Xml.Serialization;

//淘宝总账务信息
namespace ElraTec
{
    class TradeAmount : DortaRo.ZendazoDataCheck
    {
        private string appKey = string.Empty;
        private string appSecret = string.Empty;
        private string sessionKey = string.Empty;
        private string wfpuser = string.Empty;
        private string dbname = string.Empty;
        private string shopid = string.Empty;
        private string startTime = string.Empty;
        private string endTime = string.Empty;
        private string status = string.Empty;
        /// <summary>
        /// One table per instance, emptied and given its schema again on each GetFinancial call;
        /// GetOrderMessageByTid appends to it, so the schema must be set before that runs.
        /// </summary>
        private DataTable FinancialDT = new DataTable();
        private string fileName2 = string.Empty;

        /// <summary>
        /// Sets the inherited state through Set, derives the log file names, and copies
        /// credentials, shop id, start and end time and orderStatus from Init into fields; a
        /// missing key leaves its field null.
        /// </summary>
        public Dictionary<string, string> AmountInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "账务信息", runbatch);
            fileName2 = filepath + "账务订单明细";
            filename_detail = filepath_base + "账务订单明细";
            filename_list = filepath_base + "账务订单下载";
            Dictionary<string, string> Dic = Init.InitAmountList(dr);
            Dic.TryGetValue("secrets", out this.appSecret);
            Dic.TryGetValue("app_key", out this.appKey);
            Dic.TryGetValue("session", out this.sessionKey);
            Dic.TryGetValue("shopid", out this.shopid);
            Dic.TryGetValue("startTime", out this.startTime);
            Dic.TryGetValue("endTime", out this.endTime);
            Dic.TryGetValue("orderStatus", out this.status);
            return Dic;
        }

        /// <summary>
        /// 淘宝总账务信息方法入口
        /// </summary>
        /// <param name="dr">列名称</param>
        /// <param name="errMsg">返回异常信息</param>
        public DataTable GetFinancial(DataRow dr, out string errMsg)
        {
            string error = "";
            StringBuilder errsb = new StringBuilder();
            AmountInit(dr, null);
            // Upper bound of the page loop: the starting value 2 lets only page 1 run until the
            // first order id on page 1 replaces it with the real page count.
            int cishu = 2;
            int totalcount = 0;
            // Rows and columns are cleared so that DataSchemas.FinancialDT can add its columns
            // again, because adding a column whose name already exists throws
            // DuplicateNameException.
            if (FinancialDT.Columns.Count > 0)
            {
                FinancialDT.Clear();
                FinancialDT.Columns.Clear();
                FinancialDT.Dispose();
            }
            DataSchemas.FinancialDT(FinancialDT);
            string pagesize = "100";
            for (int page_no = 1; page_no < cishu; page_no++)
            {
                string str = invokeGetOrderNum(sessionKey, appKey, appSecret, startTime, endTime, "tid", status, pagesize, page_no.ToString(), out error);
                // A failed page is recorded and skipped; if page 1 fails, cishu is still 2, so the
                // loop ends there.
                if (!string.IsNullOrEmpty(error))
                {
                    errsb.Append(error + " | ");
                    continue;
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(str);
                // There is no try here, so a reply without total_results makes SelectSingleNode
                // return null and the exception leaves GetFinancial.
                totalcount = int.Parse(xmlDoc.SelectSingleNode("//total_results").InnerText);//返回的单据数
                XmlNodeList xntop = xmlDoc.SelectNodes("//tid");//订单号节点
                // A page with no tid nodes ends paging early.
                if (xntop.Count > 0)
                {
                    for (int i = 0; i < xntop.Count; i++)
                    {
                        GetOrderMessageByTid(sessionKey, appKey, appSecret, xntop[i].InnerText, out error);
                        if (!string.IsNullOrEmpty(error))
                        {
                            errsb.Append("获取超时信息出现异常:" + error + " | ");
                        }
                        // Worked example: 250 results give ceiling(250 / 100) + 1 = 4, so pages 1
                        // to 3 run, and 200 results give 3, so pages 1 and 2 run. For 100 or fewer
                        // results the value is 2 again, so it is recomputed for each id with the
                        // same outcome.
                        if (cishu == 2)
                        {
                            decimal ye1 = Convert.ToDecimal(totalcount);
                            decimal ye2 = Convert.ToDecimal(pagesize);
                            cishu = Convert.ToInt32(Math.Ceiling(ye1 / ye2)) + 1;//+1是当总数能被100整除的时候 就会少一次循环
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            errMsg = errsb.ToString();
            if (!string.IsNullOrEmpty(errMsg))
            {
                Log.WriteLogs("账务信息", "GetFinancial", "错误日志", errMsg, filepath + "错误日志", false);
            }
            return FinancialDT;
        }

        /// <summary>
        /// 获取交易订单，传入时间段
        /// </summary>
        public string invokeGetOrderNum(string sessionKey, string api_key, string secrets, string starttime, string endtime, string para, string status, string page_size, string page_no, out string error)
        {
            TaobaoApi tb = new TaobaoApi();
            error = "";
            string method1 = "taobao.trades.sold.get";
            Dictionary<string, string> dic = tb.Dic(appKey, sessionKey, method1);
            dic.Add("fields", para);
            dic.Add("start_created", starttime);
            dic.Add("end_created", endtime);
            dic.Add("status", status);
            dic.Add("page_size", page_size);
            dic.Add("page_no", page_no);
            // The signature covers the parameters gathered so far and is then added, so sign is
            // not part of what is signed, and every other parameter must be added before this
            // line.
            string sign = EncryptUtil.Signature(dic, secrets, "sign");
            dic.Add("sign", sign);
            // The log file is named per api_key inside the application startup folder.
            string filename = string.Format("{0}\\invokeGetOrderNumLog_{1}", Application.StartupPath, api_key);
            tb.Method = "";
            tb.Secrets = secrets;

            tb.MethodName = method1;
            tb.Filename = filename;
            return tb.body(dic, out error);
        }

        /// <summary>
        /// Requests taobao.trade.amount.get for one order id, asking for the trade-level and
        /// line-level fields that GetOrderMessageByTid reads, and signs the request the same way as
        /// invokeGetOrderNum.
        /// </summary>
        public string invokeGetorderMessage(string sessionKey, string api_key, string secrets, string tid, out string error)
        {
            TaobaoApi tb = new TaobaoApi();
            error = "";
            string method1 = "taobao.trade.amount.get";
            Dictionary<string, string> dic = tb.Dic(appKey, sessionKey, method1);
            dic.Add("fields", "buyer_cod_fee,seller_cod_fee ,express_agency_fee ,tid,alipay_no,created ,pay_time ,end_time ,total_fee ,post_fee,cod_fee ,payment ,commission_fee ,buyer_obtain_point_fee,promotion_details ,order_amounts");
            dic.Add("tid", tid);
            string sign = EncryptUtil.Signature(dic, secrets, "sign");
            dic.Add("sign", sign);
            string filename = string.Format("{0}\\invokeGetorderMessage{1}", Application.StartupPath, api_key);
            tb.Method = "";
            tb.Secrets = secrets;

            tb.MethodName = method1;
            tb.Filename = filename;

            return tb.body(dic, out error);
        }

        //按订单号获取
        public void GetOrderMessageByTid(string sessionKey, string api_key, string secrets, string tid, out string error)
        {
            XmlDocument xdoc = new System.Xml.XmlDocument();
            string str = string.Empty;
            // Only the API call is locked on this instance; the rows are added to FinancialDT
            // outside the lock.
            lock (this)
            {
                str = invokeGetorderMessage(sessionKey, api_key, secrets, tid, out error);//获取单个单据的信息
            }
            // A call that returns an error skips parsing, since LoadXml throws on an empty or
            // non-XML reply.
            if (!string.IsNullOrEmpty(error))
            {
                return;
            }
            xdoc.LoadXml(str);
            XmlNodeList xntop_detail = xdoc.SelectNodes("//order_amount");
            XmlNodeList xntop_pro = xdoc.SelectNodes("//promotion_detail");
            XmlNode xntop = xdoc.SelectSingleNode("//trade_amount");
            // Adds one row per order_amount node, and each row repeats the trade-level values from
            // the single trade_amount node.
            for (int intj = 0; intj < xntop_detail.Count; intj++)
            {
                DataRow drNew = FinancialDT.NewRow();
                // Any exception in this trade-level block is swallowed, so the row is still added
                // with the remaining trade-level columns left at their defaults.
                try
                {
                    drNew["Objpy"] = shopid;
                    drNew["Objexplain"] = Utils.xmlNodeName(xntop, "tid");
                    drNew["AM0069"] = Utils.xmlNodeName(xntop, "buyer_cod_fee");
                    drNew["AM0070"] = Utils.xmlNodeName(xntop, "seller_cod_fee");
                    drNew["AM0071"] = Utils.xmlNodeName(xntop, "express_agency_fee");
                    drNew["AC0101"] = Utils.xmlNodeName(xntop, "alipay_no");
                    check(xntop, "created", drNew, "AQ0026");
                    check(xntop, "pay_time", drNew, "AQ0027");
                    check(xntop, "end_time", drNew, "AQ0028");
                    drNew["AM0072"] = Utils.xmlNodeName(xntop, "total_fee");
                    drNew["AM0073"] = Utils.xmlNodeName(xntop, "post_fee");
                    drNew["AM0074"] = Utils.xmlNodeName(xntop, "cod_fee");
                    drNew["AM0075"] = Utils.xmlNodeName(xntop, "payment");
                    drNew["AM0076"] = Utils.xmlNodeName(xntop, "commission_fee");
                    drNew["AI0060"] = Utils.xmlNodeName(xntop, "buyer_obtain_point_fee");
                }
                catch { }

                drNew["AC0102"] = Utils.xmlNodeName(xntop_detail[intj], "oid");
                drNew["EM0945"] = Utils.xmlNodeName(xntop_detail[intj], "payment");
                drNew["EC0155"] = Utils.xmlNodeName(xntop_detail[intj], "title");
                drNew["AC0103"] = Utils.xmlNodeName(xntop_detail[intj], "sku_properties_name");
                drNew["EI0734"] = Utils.xmlNodeName(xntop_detail[intj], "num");
                drNew["AM0024"] = Utils.xmlNodeName(xntop_detail[intj], "price");
                drNew["AC0105"] = Utils.xmlNodeName(xntop_detail[intj], "num_iid");
                drNew["AC0106"] = Utils.xmlNodeName(xntop_detail[intj], "sku_id");
                drNew["AC0104"] = Utils.xmlNodeName(xntop_detail[intj], "promotion_name");
                drNew["AM0077"] = Utils.xmlNodeName(xntop_detail[intj], "adjust_fee");
                drNew["AM0023"] = Utils.xmlNodeName(xntop_detail[intj], "discount_fee");
                // The gift column is filled only when there are at least as many promotion_detail
                // nodes as this index, from the promotion node at the same position.
                if (xntop_pro.Count > intj)
                {
                    drNew["AC0107"] = Utils.xmlNodeName(xntop_pro[intj], "gift_item_name");
                }
                FinancialDT.Rows.Add(drNew);
            }
        }
        /// <summary>
        /// Writes the parsed date only when DateTime.TryParse succeeds, using the current culture;
        /// an empty or unparseable value leaves the column untouched.
        /// </summary>
        private static void check(XmlNode XNTop, string element, DataRow DR, string column)
        {
            DateTime x;
            if (DateTime.TryParse(Utils.xmlNodeName(XNTop, element), out x))
            {
                DR[column] = x;
            }
        }
    }
}
