/*
 * Requests pre-assigned waybill numbers from the YD express interface for a table of orders and
 * saves the returned numbers through PreHandlePreassignedNumBLL. IsValidateCaptcha has to succeed
 * first, because it fills the customerCode and password fields that ExecAssignedNum sends with
 * every request. ExecAssignedNum validates every row, reads the interface address from a
 * configuration table, and splits the rows into batches of 100. For each batch it posts an XML
 * order message, parses the XML reply into a result table and hands that table to the database
 * update. Rows saved in each batch accumulate in the static PreassignedNumResult, and a failing
 * batch is logged without stopping later batches.
 */
using System;
using System.Data;
using System.Collections.Generic;
using MeldeNix.Server.BLL;
using MeldeNix;
using System.Xml;
using System.Text;

namespace BelsaRa
{
    /// <summary>
    /// 韵达预分配单号
    /// </summary>
    public class YDPreassignedNum : IExpressPreassigned
    {
        #region 定义全局变量
        /// <summary>
        /// 客户代码
        /// </summary>
        private string customerCode = string.Empty;
        /// <summary>
        /// 韵达：请求服务接口密钥
        /// </summary>
        private string password = string.Empty;

        /// <summary>
        /// 后台数据库处理业务类
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        #endregion  定义全局变量结束

        #region 实现IExpressPreassigned 接口
        /// <summary>
        /// 验证热敏账号及授权码
        /// </summary>
        /// <param name="row">快递参数表</param>
        /// <param name="errMessage">错误信息</param>
        /// <returns>验证结果：保存成功返回true;反之为false</returns>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            // The credentials from the row are kept in fields and reused by every later
            // ExecAssignedNum call on this instance; a failed check leaves any earlier values in
            // place.
            errMessage = string.Empty;
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }

            // Both the account name and the key must be non-empty; DBNull values become empty
            // strings through ToString and are rejected the same way.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }
            customerCode = row["name"].ToString();
            password = row["pwd"].ToString();
            return true;
        }

        /// <summary>
        /// 预分配快递单号
        /// </summary>
        /// <param name="dt">将要上传的快递订单数据源</param>
        /// <param name="expressType">请求快递的名称</param>
        /// <param name="logicsType">快递类型表达</param>
        /// <param name="PayMethod">付款方式</param>
        /// <param name="SelectLocalNum">是否先选择调云系统已存在的未使用的单号</param>
        /// <param name="lup_express">物理公司代码</param>
        /// <param name="errorMsg">预分配单号时验证参数结果:空表示验证通过，反之则有错误信息</param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, 
            string lup_express, out string errorMsg)
        {
            // Any validation message stops the whole call before the configuration is read or a
            // request is sent, so one bad row blocks every row.
            errorMsg = ValidateFiled(dt);
            //验证上传数据
            if (!string.IsNullOrEmpty(errorMsg)) return;
            //获取快递接口配置表
            DataTable dtInterface = GetInterfaceTable();
            string interfaceUrl = string.Empty;
            // Only a configuration table with exactly two rows is accepted, and the address is
            // taken from its first row; any other shape returns with errorMsg still empty, so the
            // caller gets no error text and nothing is requested.
            if (dtInterface != null && dtInterface.Rows.Count == 2)
            {
                interfaceUrl = dtInterface.Rows[0]["接口地址"].ToString();
            }
            else return;

            // The cast to double avoids integer division, so a partial last batch still counts:
            // 250 rows gives Math.Ceiling(2.5) = 3 batches.
            int pageNum = (int)Math.Ceiling((double)dt.Rows.Count / 100);

            Dictionary<int, List<DataRow>> dicRows = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < pageNum; i++)
            {
                List<DataRow> lstRows = new List<DataRow>();
                // Each batch starts at i * 100 and stops at the next hundred or at the last row;
                // with 250 rows, batch 2 holds rows 200 to 249.
                for (int j = i * 100; j < dt.Rows.Count; j++)
                {
                    if (j < (i + 1) * 100)
                    {
                        lstRows.Add(dt.Rows[j]);
                    }
                    else break;
                }
                dicRows[i] = lstRows;
            }
            foreach (KeyValuePair<int, List<DataRow>> kvp in dicRows)
            {
                // A fresh result table is built per batch, so each database update carries only
                // that batch's numbers.
                DataTable resultDt = new DataTable();
                resultDt.Columns.Add("订单编号", typeof(string));
                resultDt.Columns.Add("快递单号", typeof(string));

                resultDt.Columns.Add("二维码信息", typeof(string));
                resultDt.Columns.Add("始发网点", typeof(string));
                resultDt.Columns.Add("韵达条形码", typeof(string));
                resultDt.Columns.Add("邮包类型", typeof(string));
                resultDt.Columns.Add("集包地", typeof(string));
                resultDt.Columns.Add("收件地代码", typeof(string));
                resultDt.Columns.Add("收件地", typeof(string));
                resultDt.Columns.Add("代签人", typeof(string));
                resultDt.Columns.Add("韵达运单编号", typeof(string));

                string requestXml = string.Empty;
                string result = string.Empty;
                try
                {
                    requestXml = BuildBillContext(kvp.Value);
                    // The stored customerCode and password go with the request; if
                    // IsValidateCaptcha was never called successfully they are still empty
                    // strings.
                    result = HttpClientUtility.GetYDResult(interfaceUrl, requestXml, customerCode, password,"data");
                    if (!string.IsNullOrEmpty(result))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(result);
                        // Replies are matched to orders by order_serial_no rather than by
                        // position, because every order row is compared with every response node.
                        XmlNodeList nodes = xmlDoc.SelectNodes("responses/response");

                        if (nodes != null && nodes.Count > 0)
                        {
                            foreach (DataRow dr in kvp.Value)
                            {
                                string order_serial_no = dr["订单编号"].ToString();
                                foreach (XmlNode node in nodes)
                                {
                                    
                                    // A response node without order_serial_no or mail_no makes the
                                    // cast null and the next access throws; the catch logs it, and
                                    // any rows already added for this batch are still saved below.
                                    var orderSericalNO = node.SelectSingleNode("order_serial_no") as XmlElement;
                                    if (!orderSericalNO.InnerXml.Equals(order_serial_no))
                                        continue;

                                    var mailno = node.SelectSingleNode("mail_no") as XmlElement;
                                    // A response with an empty mail number produces no result row
                                    // for that order.
                                    if (string.IsNullOrEmpty(mailno.InnerXml)) continue;
                                    DataRow resultRow = resultDt.NewRow();
                                    resultRow["订单编号"] = order_serial_no;
                                    resultRow["快递单号"] = mailno.InnerXml;
                                    var pdf_info = node.SelectSingleNode("pdf_info") as XmlElement;
                                    // A result row is added only when pdf_info is present,
                                    // non-empty and converts to non-empty XML, so a mail number
                                    // returned without print data is not saved.
                                    if (pdf_info != null)
                                    {
                                        if (!string.IsNullOrEmpty(pdf_info.InnerXml))
                                        {
                                            // pdf_info holds JSON that is converted to XML; the
                                            // XPath lookups below expect a ydinfo root, and any
                                            // missing element leaves its column as DBNull.
                                            string pdf_infoXML = StringCode.Json2XML(pdf_info.InnerXml);
                                            if (!string.IsNullOrEmpty(pdf_infoXML))
                                            {
                                                XmlDocument xmlDocInfo = new XmlDocument();
                                                xmlDocInfo.LoadXml(pdf_infoXML);
                                                XmlElement qrcode = xmlDocInfo.SelectSingleNode("ydinfo/qrcode") as XmlElement;
                                                if (qrcode != null) resultRow["二维码信息"] = qrcode.InnerXml;
                                                XmlElement sender_branch_jc = xmlDocInfo.SelectSingleNode("ydinfo/sender_branch_jc") as XmlElement;
                                                if (sender_branch_jc != null) resultRow["始发网点"] = sender_branch_jc.InnerXml;
                                                XmlElement package_wd = xmlDocInfo.SelectSingleNode("ydinfo/package_wd") as XmlElement;
                                                if (package_wd != null) resultRow["韵达条形码"] = package_wd.InnerXml;
                                                XmlElement mail_type = xmlDocInfo.SelectSingleNode("ydinfo/mail_type") as XmlElement;
                                                if (mail_type != null) resultRow["邮包类型"] = mail_type.InnerXml;
                                                XmlElement package_wdjc = xmlDocInfo.SelectSingleNode("ydinfo/package_wdjc") as XmlElement;
                                                if (package_wdjc != null) resultRow["集包地"] = package_wdjc.InnerXml;
                                                XmlElement position_no = xmlDocInfo.SelectSingleNode("ydinfo/position_no") as XmlElement;
                                                if (position_no != null) resultRow["收件地代码"] = position_no.InnerXml;
                                                XmlElement position = xmlDocInfo.SelectSingleNode("ydinfo/position") as XmlElement;
                                                if (position != null) resultRow["收件地"] = position.InnerXml;
                                                XmlElement ems_flag = xmlDocInfo.SelectSingleNode("ydinfo/ems_flag") as XmlElement;
                                                if (ems_flag != null) resultRow["代签人"] = ems_flag.InnerXml;
                                                XmlElement mailno_barcode = xmlDocInfo.SelectSingleNode("ydinfo/mailno_barcode") as XmlElement;
                                                if (mailno_barcode != null) resultRow["韵达运单编号"] = mailno_barcode.InnerXml;

                                                resultDt.Rows.Add(resultRow);
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The batch number in the log is one-based, so the dictionary key 0 is
                    // reported as batch 1.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YD", "第" + (kvp.Key + 1) + "批请求韵达服务接口:获取快递单号", ex.Message);
                }
                finally
                {
                    // Both the request and the raw reply are logged whether or not the batch
                    // failed; if building the message threw, both are logged as empty strings.
                    LogManager.WriteOperateLog("请求韵达接口,上传订单信息的报文:", requestXml, AppConfiger.LogsDir + "\\YD");
                    LogManager.WriteOperateLog("请求韵达接口,上传订单信息的返回结果:", result, AppConfiger.LogsDir + "\\YD");
                }

                DataSet dsUpdate = new DataSet();
                dsUpdate.Tables.Add(resultDt);

                //WFPUSER, DBSwitch
                string parameter = "[##]'express','YD'";
                parameter += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                parameter += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                string errorUpdateMsg = string.Empty;
                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    // The update runs even when the request failed, in which case it receives an
                    // empty result table.
                    DataSet dsResult = preBll.UpdateWT_USR_T2014_06(parameter, dsUpdate, out errorUpdateMsg);
                    if (string.IsNullOrEmpty(errorUpdateMsg))
                    {
                        // Only a result set with at least two tables is read; anything smaller
                        // counts as no saved rows without any log entry.
                        if (dsResult != null && dsResult.Tables.Count > 1)
                        {
                            // The save result is read from its second table.
                            if (dsResult.Tables[1] != null)
                            {
                                if (dsResult.Tables[1].Rows.Count > 0)
                                {
                                    // Success counts and result rows are static, so they add up
                                    // across batches and across calls until something else resets
                                    // them.
                                    PreassignedNumResult.SuccessCount += dsResult.Tables[1].Rows.Count;
                                    // The first non-empty result is copied so the stored table is
                                    // detached from dsResult; later batches are merged into it.
                                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                        PreassignedNumResult.ResultTable = dsResult.Tables[1].Copy();
                                    else
                                        PreassignedNumResult.ResultTable.Merge(dsResult.Tables[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An update error is only logged; the loop moves on to the next batch and
                        // errorMsg returned to the caller stays empty.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YD", "第" + (kvp.Key + 1) + "批更新订单信息", errorUpdateMsg);
                    }
                }
            }
        }

        #endregion

        #region 获取快递接口表
        /// <summary>
        /// Asks the business layer for the interface configuration of express code YD and returns
        /// the second table of the result, or null when the call fails or yields fewer than two
        /// tables.
        /// </summary>
        private DataTable GetInterfaceTable()
        {
            DataSet ds = new DataSet();
            string errorMsg = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                string parameter = "[##]'express','YD'";
                ds = preBll.GetWT_USR_T2014_14(parameter, out errorMsg);
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    // The error is only logged; the table count check below still decides what is
                    // returned.
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\YD", "顺丰获取接口信息", errorMsg);
                }
            }
            if (ds != null && ds.Tables.Count > 1)
                return ds.Tables[1];
            else
                return null;
        }
        #endregion

        #region 验证待上传数据
        /// <summary>
        /// 验证待上传数据
        /// </summary>
        /// <param name="dt">待上传数据</param>
        /// <returns>验证结果:空表示验证通过，反之为验证失败且错误信息为返回值</returns>
        private string ValidateFiled(DataTable dt)
        {
            // Every row is checked against every rule and all messages are concatenated, so the
            // caller sees all problems at once; an empty string means the data passed, and a null
            // or empty table also returns an empty string.
            string errorMsg = string.Empty;
            RegexParameterHelper regex = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (string.IsNullOrEmpty(dt.Rows[i]["订单编号"].ToString().Trim()))
                    {
                        // This message embeds the order number that was just found empty, so it
                        // reads with a blank number.
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人姓名"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人地址"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人地址为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["收货人"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人为空！";
                    }
                    // At least one of sender mobile and sender phone must be non-empty; only the
                    // mobile is format-checked, and only when it is non-empty, so an empty mobile
                    // with any phone value passes.
                    if ((!string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim())
                       || !string.IsNullOrEmpty(dt.Rows[i]["发件人电话"].ToString().Trim())))
                    {
                        if (!regex.CheckPhoneNumber(dt.Rows[i]["发件人手机"].ToString().Trim())
                            && !string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()))
                        {
                            errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人手机格式不正确！";
                        }
                    }
                    else
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人手机与电话都为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["买家地址"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人地址为空！";
                    }
                    // The receiver contact follows the same rule: one of 手机 or 电话 is required, and
                    // only a non-empty 手机 goes through CheckPhoneNumber.
                    if ((!string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim())
                       || !string.IsNullOrEmpty(dt.Rows[i]["电话"].ToString().Trim())))
                    {
                        if (!regex.CheckPhoneNumber(dt.Rows[i]["手机"].ToString().Trim())
                            && !string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()))
                        {
                            errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收件人手机格式不正确！";
                        }
                    }
                    else
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收件人手机和电话都为空！";
                    }

                    // Sender and receiver province and city are required because BuildBillContext
                    // joins them into the city and address fields; county is not checked and may
                    // be empty.
                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人省"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人省为空！";
                    }

                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人市"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在发件人市为空！";
                    }

                    if (string.IsNullOrEmpty(dt.Rows[i]["省"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人省为空！";
                    }

                    if (string.IsNullOrEmpty(dt.Rows[i]["市"].ToString().Trim()))
                    {
                        errorMsg += "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim() + "订单中存在收货人市为空！";
                    }
                }
            }
            return errorMsg;
        }
        #endregion

        #region 构造报文
        /// <summary>
        /// 构造报文
        /// </summary>
        /// <param name="rows">快递订单数据源</param>
        /// <returns>报文</returns>
        private string BuildBillContext(List<DataRow> rows)
        {
            
            // The message is built by string formatting, so any characters in the values that need
            // escaping in XML must be dealt with by the StringCode helpers or they go out as they
            // are.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<orders>");

            foreach (var row in rows)
            {
                sb.AppendLine("<order>");
                // The order number is sent both as order_serial_no, which the response is matched
                // on in ExecAssignedNum, and as khddh.
                sb.AppendLine(string.Format("<order_serial_no>{0}</order_serial_no>", row["订单编号"].ToString()));
                sb.AppendLine(string.Format("<khddh>{0}</khddh>", row["订单编号"].ToString()));
                sb.AppendLine(string.Format("<nbckh>{0}</nbckh>", row["流水号"].ToString()));
                sb.AppendLine("<sender>");
                // The sender name is also sent as the company, both cut to 32 characters by
                // SubString.
                sb.AppendLine(string.Format("<name>{0}</name>", StringCode.SubString(StringCode.ReplaceString(row["发件人姓名"].ToString()), 32)));
                sb.AppendLine(string.Format("<company>{0}</company>", StringCode.SubString(StringCode.ReplaceString(row["发件人姓名"].ToString()), 32)));
                // Province, city and county are joined with a trailing comma: 寄件人省 A, 寄件人市 B and
                // 寄件人县 C give "A,B,C,", which is sent as city (cut to 100) and prefixed to the
                // street address (cut to 255).
                string sendAdress = row["寄件人省"].ToString() + "," + row["寄件人市"].ToString() + "," + row["寄件人县"].ToString() + ",";
                sb.AppendLine(string.Format("<city>{0}</city>", StringCode.SubString(sendAdress, 100)));
                sb.AppendLine(string.Format("<address>{0}</address>", StringCode.SubString(StringCode.ReplaceString(sendAdress+ row["发件人地址"].ToString()), 255)));
                sb.AppendLine(string.Format("<postcode>{0}</postcode>", StringCode.SubString(row["发件人邮编"].ToString(), 6)));
                sb.AppendLine(string.Format("<phone>{0}</phone>", StringCode.SubString(row["发件人电话"].ToString(), 32)));
                sb.AppendLine(string.Format("<mobile>{0}</mobile>", StringCode.SubString(row["发件人手机"].ToString(),32)));
                sb.AppendLine("<branch></branch>");
                sb.AppendLine("</sender>");
                sb.AppendLine("<receiver>");
                sb.AppendLine(string.Format("<name>{0}</name>", StringCode.SubString(StringCode.ReplaceString(row["收货人"].ToString()), 32)));
                sb.AppendLine(string.Format("<company>{0}</company>", StringCode.SubString(StringCode.ReplaceString(row["收货人"].ToString()), 32)));
                // The receiver's city and address are built the same way from 省, 市 and 县, followed
                // by 买家地址.
                string receiveAdress = row["省"].ToString() + "," + row["市"].ToString() + "," + row["县"].ToString() + ",";
                sb.AppendLine(string.Format("<city>{0}</city>", StringCode.SubString(receiveAdress, 100)));
                sb.AppendLine(string.Format("<address>{0}</address>", StringCode.SubString(StringCode.ReplaceString(receiveAdress + row["买家地址"].ToString()), 255)));
                sb.AppendLine(string.Format("<postcode>{0}</postcode>", StringCode.SubString(row["邮政编码"].ToString(), 6)));
                sb.AppendLine(string.Format("<phone>{0}</phone>", StringCode.SubString(row["电话"].ToString(), 32)));
                sb.AppendLine(string.Format("<mobile>{0}</mobile>", StringCode.SubString(row["手机"].ToString(),32)));
                sb.AppendLine("<branch></branch>");
                sb.AppendLine("</receiver>");
                // Weight and declared value are sent exactly as the row holds them, without
                // truncation or formatting.
                sb.AppendLine(string.Format("<weight>{0}</weight>", row["重量"].ToString()));
                sb.AppendLine(string.Format("<size/>"));
                sb.AppendLine(string.Format("<value>{0}</value>",row["成交价格"].ToString()));
                sb.AppendLine(string.Format("<freight/>"));
                sb.AppendLine(string.Format("<premium/>"));
                sb.AppendLine(string.Format("<other_charges/>"));
                sb.AppendLine(string.Format("<collection_currency/>"));
                sb.AppendLine(string.Format("<collection_value/>"));
                sb.AppendLine("<special></special>");
                // A single placeholder item row with name * and number 0 is always sent instead of
                // the order's real goods.
                sb.AppendLine("<items>");
                sb.AppendLine("<row>");
                sb.AppendLine("<name>*</name>");
                sb.AppendLine("<number>0</number>");
                sb.AppendLine("<remark></remark>");
                sb.AppendLine("</row>");
                sb.AppendLine("</items>");
                sb.AppendLine("<remark/>");
                sb.AppendLine("<cus_area1></cus_area1>");
                sb.AppendLine("<cus_area2/>");
                sb.AppendLine("</order>");
            }
            sb.AppendLine("</orders>");
            return sb.ToString();
        }
        #endregion
    }
}
