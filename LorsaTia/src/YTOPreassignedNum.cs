/*
 * Requests waybill numbers for a table of orders from a carrier's XML service, registers each
 * order with it, and writes the numbered rows back through a business-logic layer.
 * IsValidateCaptcha must succeed first, because it stores the account code and key that every
 * later request and every order packet read. ExecAssignedNum validates all rows, loads two
 * endpoint URLs, and splits the rows into batches of 100. For each batch it requests numbers,
 * confirms the returned sequence, assigns numbers to rows by position and uploads each order built
 * by BuildBillContext. Rows that still hold a number are sent to the database update, and the
 * returned rows are added to the shared PreassignedNumResult totals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Security;
using MeldeNix;
using MeldeNix.Server.BLL;
using System.Xml;

namespace LorsaTia
{
    /// <summary>
    /// Holds credentials per instance, so the instance that passed IsValidateCaptcha must be the
    /// one that runs ExecAssignedNum.
    /// </summary>
    public class YTOPreassignedNum : IExpressPreassigned
    {
        /// <summary>
        /// Set only by IsValidateCaptcha from the row's "name" column; sent as the customer code in
        /// every request and as both clientID and customerId in each order packet.
        /// </summary>
        string customerCode = string.Empty;
        /// <summary>
        /// Set only by IsValidateCaptcha from the row's "pwd" column; passed with every
        /// AssignedNumYTO call alongside customerCode.
        /// </summary>
        string customerKey = string.Empty;
        /// <summary>
        /// Replaced by a new instance in GetInterfaceTable and again for each batch's database
        /// update, so no state carries over between those calls.
        /// </summary>
        PreHandlePreassignedNumBLL preBll = null;
        /// <summary>
        /// Returns false with a message when the row is null or either credential column is empty.
        /// Because DBNull.ToString() yields an empty string, a DBNull value also fails. On success
        /// it overwrites both credential fields and returns true.
        /// </summary>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            errMessage = string.Empty;

            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            if (string.IsNullOrEmpty(row["name"].ToString())
                || string.IsNullOrEmpty(row["pwd"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }
            else
            {
                customerCode = row["name"].ToString();
                customerKey = row["pwd"].ToString();
                return true;
            }
        }


        /// <summary>
        /// errorMsg reports only validation failures. A missing endpoint table returns with an
        /// empty errorMsg and does nothing. Failures inside a batch are written to the log and
        /// never returned, so callers must read PreassignedNumResult to learn how many rows
        /// succeeded.
        /// </summary>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            // ValidateFiled collects every problem across all rows, so a single bad row stops the
            // whole run before any network call is made.
            errorMsg = ValidateFiled(dt);
            if (!string.IsNullOrEmpty(errorMsg))
                return;

            DataTable interfaceTbl = GetInterfaceTable();
            string sendNUMXMLRequest = string.Empty;
            string sendOrderContextRequest = string.Empty;
            // Requires exactly two endpoint rows, read by position: row 0 serves both the number
            // request and its confirmation, and row 1 receives the order uploads. Any other row
            // count returns silently.
            if (interfaceTbl != null && interfaceTbl.Rows.Count == 2)
            {
                sendNUMXMLRequest = interfaceTbl.Rows[0]["接口地址"].ToString();
                sendOrderContextRequest = interfaceTbl.Rows[1]["接口地址"].ToString();
            }
            else
                return;

            // Ceiling of rows divided by 100. For example, 250 rows give 2.5, rounded up to 3
            // batches of 100, 100 and 50 rows. An empty table gives 0 batches, and nothing is
            // sent.
            int counter = (int)Math.Ceiling(dt.Rows.Count / 100.0);

            Dictionary<int, List<DataRow>> dicDataRow = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < counter; i++)
            {
                List<DataRow> dr = new List<DataRow>();
                // Batch i covers rows i*100 up to i*100+99 and stops at the table's end. With 250
                // rows, batch 2 takes rows 200 to 249 and then breaks. Every batch therefore has
                // at least one row, which the write-back below relies on.
                for (int j = i * 100; j < (i + 1) * 100; j++)
                {
                    if (j < dt.Rows.Count)
                    {
                        dr.Add(dt.Rows[j]);
                    }
                    else
                        break;
                }
                dicDataRow[i] = dr;
            }

            // Batches run in key order and independently, so a failure in one batch is logged and
            // the next batch still runs.
            foreach (KeyValuePair<int, List<DataRow>> item in dicDataRow)
            {

                #region 处理圆通

                string xmlNUMRequestPacket = string.Empty;
                string sendNUMResult = string.Empty;

                string xmlSendPacket = string.Empty;
                string sendResult = string.Empty;

                try
                {
                    #region 01.获取快递单号

                    // Asks for as many numbers as there are rows in this batch.
                    xmlNUMRequestPacket = string.Format(@"<MailNoRequest><customerCode>{0}</customerCode><quantity>{1}</quantity></MailNoRequest>"
                                                     , customerCode, item.Value.Count);


                    sendNUMResult = HttpClientUtility.AssignedNumYTO(sendNUMXMLRequest, xmlNUMRequestPacket, customerCode, customerKey);

                    // Request and response are logged only after the call returns. If
                    // AssignedNumYTO throws, neither is logged here.
                    LogManager.WriteOperateLog("请求圆通接口,获取快递单号的报文:", xmlNUMRequestPacket, AppConfiger.LogsDir + "\\YTO");

                    LogManager.WriteOperateLog("请求圆通接口,获取快递单号的返回结果:", sendNUMResult, AppConfiger.LogsDir + "\\YTO");

                    //单号与批次号
                    if (string.IsNullOrEmpty(sendNUMResult))
                        continue;

                    // Reached only when the response is non-empty. An empty response continues to
                    // the next batch and skips the database update below. An exception, by
                    // contrast, is caught and still falls through to that update.
                    XmlDocument xDoc = new XmlDocument();
                    // With no resolver, the parser does not fetch external resources referenced by
                    // the response text.
                    xDoc.XmlResolver = null;
                    xDoc.LoadXml(sendNUMResult);

                    string sequenceStr = string.Empty;
                    // If the success node is missing, SelectSingleNode returns null and the
                    // property access throws, which the outer catch logs for this batch. The
                    // comparison ignores case because of ToLower.
                    string successStr = xDoc.SelectSingleNode("MailNoResponse/success").InnerXml;
                    if (successStr.ToLower().Equals("true"))
                    {
                        // The sequence from the first response is sent back in a second request to
                        // the same endpoint; the numbers are only used if this confirmation also
                        // reports success.
                        sequenceStr = xDoc.SelectSingleNode("MailNoResponse/sequence").InnerXml;
                        #region 02.请求批次号

                        string sendBatchNONumXMLPacket = string.Format(@"<MailNoRequest><customerCode>{0}</customerCode><sequence>{1}</sequence></MailNoRequest>"
                                                        , customerCode, sequenceStr);

                        string sendBatchNONumResult = HttpClientUtility.AssignedNumYTO(sendNUMXMLRequest, sendBatchNONumXMLPacket, customerCode, customerKey);

                        LogManager.WriteOperateLog("请求圆通接口,确认批次号的报文:", sendBatchNONumXMLPacket, AppConfiger.LogsDir + "\\YTO");

                        LogManager.WriteOperateLog("请求圆通接口,确认批次号的返回结果:", sendBatchNONumResult, AppConfiger.LogsDir + "\\YTO");

                        if (string.IsNullOrEmpty(sendBatchNONumResult))
                            continue;
                        #endregion 

                        XmlDocument xDoc1 = new XmlDocument();
                        xDoc1.XmlResolver = null;
                        xDoc1.LoadXml(sendBatchNONumResult);
                        string successStr1 = xDoc1.SelectSingleNode("MailNoResponse/success").InnerXml;
                        if (successStr1.ToLower().Equals("true"))
                        {
                            // Numbers are read from the first response (xDoc), not from the
                            // confirmation, and matched to rows by position. If a batch has 100
                            // rows but only 98 mailNo nodes, the indexer returns null for
                            // positions 98 and 99. The access then throws, and those two rows get
                            // an empty number.
                            XmlNodeList mailNoList = xDoc.SelectNodes("MailNoResponse/mailNoList/mailNo");
                            int orderCount = 0;
                            foreach (DataRow currRow in item.Value)
                            {
                                try
                                {
                                    XmlNode orderNode = mailNoList[orderCount];
                                    currRow["快递单号"] = orderNode.InnerXml;
                                }
                                catch (Exception ex)
                                {
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YTO", "第" + (item.Key + 1) + "批请求圆通服务接口:获取快递单号", "返回条数不足:" + ex.Message);
                                    currRow["快递单号"] = "";
                                }
                                finally
                                {
                                    // Incremented in finally so row k always maps to node k, even
                                    // when an earlier row's assignment failed.
                                    orderCount++;
                                }

                                #region 02.上传订单->分配单号

                                string sendOrderInfoXMLPacket = string.Empty;
                                string sendOrderInfoResult = string.Empty;
                                try
                                {
                                    // Runs for every row, including one whose number was just
                                    // cleared; that row is then sent with an empty mailNo.
                                    sendOrderInfoXMLPacket = BuildBillContext(currRow);

                                    sendOrderInfoResult = HttpClientUtility.AssignedNumYTO(sendOrderContextRequest, sendOrderInfoXMLPacket, customerCode, customerKey);

                                    XmlDocument xDoc2 = new XmlDocument();
                                    xDoc2.XmlResolver = null;
                                    xDoc2.LoadXml(sendOrderInfoResult);
                                    XmlElement xmlWayNo = (XmlElement)xDoc2.SelectSingleNode("Response/success");

                                    // Only the exact lowercase text "false" clears the number; any
                                    // other value keeps it. A missing success node throws and is
                                    // handled by the catch below.
                                    if (xmlWayNo.InnerXml.Equals("false"))
                                    {
                                        currRow["快递单号"] = "";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure (network, unparsable reply, missing node) clears
                                    // the number, so the row is left out of the write-back table.
                                    currRow["快递单号"] = "";
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YTO", "【" + currRow["订单编号"].ToString() + "】请求圆通服务接口异常:上传订单信息", ex.Message);

                                }
                                finally
                                {
                                    // Logged in finally, so request and reply are recorded whether
                                    // the upload succeeded or threw.
                                    LogManager.WriteOperateLog("请求圆通接口,上传订单信息的报文:", sendOrderInfoXMLPacket, AppConfiger.LogsDir + "\\YTO");

                                    LogManager.WriteOperateLog("请求圆通接口,上传订单信息的返回结果:", sendOrderInfoResult, AppConfiger.LogsDir + "\\YTO");
                                }

                                #endregion

                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    // The batch number in the message is 1-based. Rows changed before the
                    // exception keep their numbers, because DataRow values are changed in place.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YTO", "第" + (item.Key + 1) + "批请求圆通服务接口:获取快递单号异常", ex.Message);
                }
                #endregion
                DataSet dsUp = new DataSet();
                DataTable dt1 = new DataTable();
                // Clone copies the schema without rows. Numbered rows are added by ItemArray
                // because a DataRow cannot belong to two tables. Index 0 always exists, since
                // every batch is non-empty.
                dt1 = item.Value[0].Table.Clone();
                foreach(DataRow currRow in item.Value)
                    if (!string.IsNullOrEmpty(currRow["快递单号"].ToString()))
                        dt1.Rows.Add(currRow.ItemArray);
                dsUp.Tables.Add(dt1);

                #region 更新订单单号
                // Parameters use the "[##]'key','value'" pair format. The three pairs are the
                // carrier, the configured user, and the database user name followed by a dot.
                string pMessage = "[##]'express','YTO'";
                pMessage += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                pMessage += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                string updateResult = string.Empty;
                //[过程4 - 更改订单->表 WT_USR_T2014_06]
                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    // An empty updateResult means success. Only the second returned table is read,
                    // as the updated rows.
                    DataSet ds = preBll.UpdateWT_USR_T2014_06(pMessage, dsUp, out updateResult);

                    if (string.IsNullOrEmpty(updateResult))
                    {
                        if (ds != null && ds.Tables.Count > 1)
                        {
                            if (ds.Tables[1] != null)
                            {
                                if (ds.Tables[1].Rows.Count > 0)
                                {
                                    // SuccessCount and ResultTable are static and accumulate
                                    // across batches and across calls; nothing here resets them.
                                    PreassignedNumResult.SuccessCount += ds.Tables[1].Rows.Count;

                                    // The first non-empty result is copied, so the stored table
                                    // does not share rows with this call's DataSet; later results
                                    // are merged into it.
                                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                        PreassignedNumResult.ResultTable = ds.Tables[1].Copy();
                                    else
                                        PreassignedNumResult.ResultTable.Merge(ds.Tables[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Update errors are logged per batch and never reach the caller's
                        // errorMsg.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YTO", "第" + (item.Key + 1) + "批请求圆通服务接口:更新订单信息", updateResult);
                    }
                }
                #endregion

                #endregion


            }
        }

        /// <summary>
        /// Loads endpoint rows for the carrier. An error message is only logged, and the returned
        /// DataSet is still checked. Returns the second table or null; callers expect it to hold
        /// exactly two URL rows.
        /// </summary>
        private DataTable GetInterfaceTable()
        {
            DataSet ds = new DataSet();
            string errMessage = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                string stringParams = "[##]'express','YTO'";
                ds = preBll.GetWT_USR_T2014_14(stringParams, out errMessage);
                if (!string.IsNullOrEmpty(errMessage))
                {
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\YTO", "顺丰获取接口信息", errMessage);
                }
            }
            // The first table of the result is ignored; the URLs come from the second one.
            if (ds != null && ds.Tables.Count > 1)
                return ds.Tables[1]; //接口URL
            else
                return null;
        }

        #region 自定义方法

        /// <summary>
        /// Returns every problem found, concatenated and each prefixed with the row's order number;
        /// the prefix is blank when the order number itself is missing. A null or empty table
        /// returns an empty string, meaning valid.
        /// </summary>
        private string ValidateFiled(DataTable dt)
        {
            string result = string.Empty;
            RegexParameterHelper r = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(dt.Rows[i]["订单编号"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人姓名"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人地址"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人地址为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["收货人"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人为空！";
                    }
                    // Sender needs a mobile or a landline number. Only a non-empty mobile is
                    // format-checked through CheckPhoneNumber, and the landline is never
                    // format-checked. A row with no mobile but a landline passes.
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()) && string.IsNullOrEmpty(dt.Rows[i]["发件人电话"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人手机与电话都为空！";
                    }
                    else
                    {
                        if (!r.CheckPhoneNumber(dt.Rows[i]["发件人手机"].ToString().Trim()) && !string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()))
                        {
                            result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人手机格式不正确！";
                        }
                    }

                    if (string.IsNullOrEmpty(dt.Rows[i]["买家地址"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人地址为空！";
                    }
                    // The same rule applies to the recipient: a landline alone is enough, and only
                    // a non-empty mobile must pass CheckPhoneNumber.
                    if (string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()) && string.IsNullOrEmpty(dt.Rows[i]["电话"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收件人手机和电话都为空！";
                    }
                    else
                    {
                        if (!r.CheckPhoneNumber(dt.Rows[i]["手机"].ToString().Trim()) && !string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()))
                        {
                            result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收件人手机格式不正确！";
                        }
                    }

                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人省"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人省为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人市"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人市为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["省"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["市"].ToString().Trim()))
                    {
                        result += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人市为空！";
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds one order packet. Free-text fields are cut with StringCode.SubString (32, 6 or
        /// 256 characters) and then escaped with SecurityElement.Escape, so escaping can make the
        /// text longer than the cut. Most numeric and service fields are fixed constants.
        /// </summary>
        private string BuildBillContext(DataRow row)
        {
            StringBuilder xmlStr = new StringBuilder();
            xmlStr.AppendLine("<RequestOrder>");
            xmlStr.AppendLine(string.Format("<clientID>{0}</clientID>", customerCode));
            xmlStr.AppendLine(string.Format("<logisticProviderID>{0}</logisticProviderID>", "YTO"));
            xmlStr.AppendLine(string.Format("<customerId>{0}</customerId>", customerCode));
            xmlStr.AppendLine(string.Format("<txLogisticID>{0}</txLogisticID>", SecurityElement.Escape(row["订单编号"].ToString())));
            xmlStr.AppendLine(string.Format("<tradeNo>{0}</tradeNo>", SecurityElement.Escape(row["流水号"].ToString())));
            xmlStr.AppendLine(string.Format("<agencyFund>{0}</agencyFund>", "0"));
            // The number is inserted without escaping; it comes from the service's own response.
            xmlStr.AppendLine(string.Format("<mailNo>{0}</mailNo>", row["快递单号"].ToString()));
            xmlStr.AppendLine(string.Format("<type>{0}</type>", "0"));
            // orderType is "0" when the trimmed transaction status equals "11", and "1" for any
            // other value, including an empty one.
            xmlStr.AppendLine(string.Format("<orderType>{0}</orderType>", row["交易状态"].ToString().Trim().ToString() == "11" ? "0" : "1"));
            xmlStr.AppendLine(string.Format("<serviceType>{0}</serviceType>", "0"));
            xmlStr.AppendLine(string.Format("<flag>{0}</flag>", "0"));
            xmlStr.AppendLine(string.Format("<sendStartTime>{0}</sendStartTime>", ""));
            xmlStr.AppendLine(string.Format("<sendEndTime>{0}</sendEndTime>", ""));
            xmlStr.AppendLine(string.Format("<goodsValue>{0}</goodsValue>", SecurityElement.Escape(row["成交价格"].ToString())));
            xmlStr.AppendLine(string.Format("<itemsValue>{0}</itemsValue>", "0.0"));
            xmlStr.AppendLine(string.Format("<totalValue>{0}</totalValue>", SecurityElement.Escape(row["成交价格"].ToString())));
            xmlStr.AppendLine(string.Format("<itemsWeight>{0}</itemsWeight>", "0.0"));
            xmlStr.AppendLine(string.Format("<sender>"));
            xmlStr.AppendLine(string.Format("<name>{0}</name>", SecurityElement.Escape(StringCode.SubString(row["发件人姓名"].ToString(),32))));
            xmlStr.AppendLine(string.Format("<postCode>{0}</postCode>", SecurityElement.Escape(StringCode.SubString(row["发件人邮编"].ToString(), 6))));
            xmlStr.AppendLine(string.Format("<phone>{0}</phone>", SecurityElement.Escape(StringCode.SubString(row["发件人电话"].ToString(), 32))));
            xmlStr.AppendLine(string.Format("<mobile>{0}</mobile>", SecurityElement.Escape(StringCode.SubString(row["发件人手机"].ToString(), 32))));
            // City and county are joined with trailing commas, for example "A,B,", and cut to 32
            // characters afterwards, so a long county name may be shortened.
            string cityNameCustomer = row["寄件人市"].ToString() + "," + row["寄件人县"].ToString() + ",";
            xmlStr.AppendLine(string.Format("<prov>{0}</prov>", SecurityElement.Escape(StringCode.SubString(row["寄件人省"].ToString(), 32))));
            xmlStr.AppendLine(string.Format("<city>{0}</city>", SecurityElement.Escape(StringCode.SubString(cityNameCustomer, 32))));
            xmlStr.AppendLine(string.Format("<address>{0}</address>", SecurityElement.Escape(StringCode.SubString(row["发件人地址"].ToString(), 256))));
            xmlStr.AppendLine(string.Format("</sender>"));
            xmlStr.AppendLine(string.Format("<receiver>"));
            xmlStr.AppendLine(string.Format("<name>{0}</name>", SecurityElement.Escape(StringCode.SubString(row["收货人"].ToString(), 32))));
            xmlStr.AppendLine(string.Format("<postCode>{0}</postCode>", SecurityElement.Escape(StringCode.SubString(row["邮政编码"].ToString(), 6))));
            xmlStr.AppendLine(string.Format("<phone>{0}</phone>", SecurityElement.Escape(StringCode.SubString(row["电话"].ToString(), 32))));
            xmlStr.AppendLine(string.Format("<mobile>{0}</mobile>", SecurityElement.Escape(StringCode.SubString(row["手机"].ToString(), 32))));
            // Built the same way as the sender's city, from the receiver's city and county
            // columns.
            string cityName = row["市"].ToString() + "," + row["县"].ToString() + ",";
            xmlStr.AppendLine(string.Format("<prov>{0}</prov>", SecurityElement.Escape(StringCode.SubString(row["省"].ToString(), 32))));
            xmlStr.AppendLine(string.Format("<city>{0}</city>", SecurityElement.Escape(StringCode.SubString(cityName, 32))));
            xmlStr.AppendLine(string.Format("<address>{0}</address>", SecurityElement.Escape(StringCode.SubString(row["买家地址"].ToString(), 256))));
            xmlStr.AppendLine(string.Format("</receiver>"));
            xmlStr.AppendLine(string.Format("<items>"));
            xmlStr.AppendLine(string.Format("<item>"));
            // A single placeholder item with name "-" and zero quantity and value is always sent,
            // whatever the order contains.
            xmlStr.AppendLine(string.Format("<itemName>-</itemName>"));
            xmlStr.AppendLine(string.Format("<number>0</number>"));
            xmlStr.AppendLine(string.Format("<itemValue>0.0</itemValue>"));
            xmlStr.AppendLine(string.Format("</item>"));
            xmlStr.AppendLine(string.Format("</items>"));
            xmlStr.AppendLine(string.Format("<insuranceValue>0.0</insuranceValue>"));
            xmlStr.AppendLine(string.Format("<special>0</special>"));
            xmlStr.AppendLine(string.Format("<remark></remark>"));
            xmlStr.AppendLine(string.Format("<totalServiceFee>0</totalServiceFee>"));
            xmlStr.AppendLine(string.Format("<codSplitFee>0</codSplitFee>"));
            xmlStr.AppendLine(string.Format("<orderSource>0</orderSource>"));
            xmlStr.AppendLine(string.Format("</RequestOrder>"));
            return xmlStr.ToString();
        }

        #endregion
    }
}
