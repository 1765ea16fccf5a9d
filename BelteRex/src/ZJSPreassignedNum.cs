/*
 * Obtains waybill numbers from a courier web service for a table of orders, uploads each order's
 * full details under its number, and saves the accepted results to the server through
 * PreHandlePreassignedNumBLL. IsValidateCaptcha stores the account and authorization code that the
 * XML builders and the upload call read, so it has to succeed before ExecAssignedNum.
 * ExecAssignedNum checks required columns with ValidateFiled, loads three interface addresses, and
 * splits the orders into batches of 100. For each batch, BuildBillCountContext builds the number
 * request and BuildBillContext turns the reply into the upload request, filling the shared
 * updateTable and updateContext fields as it goes. Rows that the upload reply marks as failed are
 * removed, the rest go to the server, and success counts and returned rows accumulate in
 * PreassignedNumResult across batches.
 */
using MeldeNix;
using MeldeNix.Server.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Text;
using System.Xml;

namespace BelteRex
{
    public class ZJSPreassignedNum : IExpressPreassigned
    {
        /// <summary>
        /// 宅急送热敏账号
        /// </summary>
        private string zjsNumber = string.Empty;
        /// <summary>
        /// 宅急送热敏授权码
        /// </summary>
        private string zjsPassword = string.Empty;
        /// <summary>
        /// 服务器信息更新
        /// </summary>
        PreHandlePreassignedNumBLL preBll = null;
        /// <summary>
        /// 更新参数
        /// </summary> 
        private string updateContext = string.Empty;
        /// <summary>
        /// 更新表
        /// </summary>
        private DataTable updateTable = null;
        /// <summary>
        /// 验证客户信息
        /// </summary>
        /// <param name="row">验证的客户信息</param>
        /// <param name="errMessage">验证信息</param>
        /// <returns>true:验证通过：false:验证不通过</returns>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            // Both checks must pass before anything is stored. On a null row, or an empty name or
            // pwd, the fields keep whatever an earlier call put in them, and the message says
            // which setting to check.
            errMessage = string.Empty;
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }

            // BuildBillCountContext and BuildBillContext read these fields for clientFlag and
            // logisticProviderID, and ExecAssignedNum passes them to the upload call, so this
            // method needs to succeed before ExecAssignedNum runs.
            zjsNumber = row["name"].ToString();
            zjsPassword = row["pwd"].ToString();
            return true;
        }
        /// <summary>
        /// 预分配信息
        /// </summary>
        /// <param name="dt">预分配的数据</param>
        /// <param name="expressType">物流公司名</param>
        /// <param name="logicsType">走货方式</param>
        /// <param name="PayMethod">支付方式</param>
        /// <param name="SelectLocalNum">选择本地快递单号</param> 
        /// <param name="lup_express">货到付款上传:1是,0否</param>
        /// <param name="errorMsg">预分配错误信息</param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            // Totals from an earlier run are cleared first. A run that stops at validation or at
            // the interface lookup therefore reports zero successes and an empty table, and
            // errorMsg is non-empty only when ValidateFiled finds a missing field.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            errorMsg = ValidateFiled(dt);

            if (!string.IsNullOrEmpty(errorMsg))
                return;

            DataTable itfTable = GetInterfaceTable();
            string getInterfaceUrl = string.Empty;
            string exportInterfaceUrl = string.Empty;
            string updateInterfaceUrl = string.Empty;
            if (itfTable != null && itfTable.Rows.Count > 0)
            {
                // The interface table needs at least three rows. Row 0 holds the address used to
                // request waybill numbers, row 1 the order upload address, and row 2 the address
                // passed along with the upload call. When the lookup gives no rows, the run ends
                // without an error message.
                getInterfaceUrl = itfTable.Rows[0]["接口地址"].ToString();
                exportInterfaceUrl = itfTable.Rows[1]["接口地址"].ToString();
                updateInterfaceUrl = itfTable.Rows[2]["接口地址"].ToString();
            }
            else
                return;

            #region get bill count
            // Orders go in batches of at most 100, keyed by batch index from 0. For example, 250
            // rows give Ceiling(2.5) = 3 batches holding rows 0–99, 100–199 and 200–249, and an
            // empty table gives no batches.
            int count = (int)Math.Ceiling(dt.Rows.Count / 100.0);//分拣
            Dictionary<int, List<DataRow>> dictTable = new Dictionary<int, List<DataRow>>();
            for (int r = 0; r < count; r++)
            {
                List<DataRow> rows = new List<DataRow>();
                for (int i = r * 100; i < (r + 1) * 100; i++)
                {
                    if (i >= dt.Rows.Count)
                        break;

                    rows.Add(dt.Rows[i]);
                }

                dictTable[r] = rows;
            }

            // Batches run one after another. A failure inside a batch is logged with its 1-based
            // batch number, and the loop goes on to the next batch.
            foreach (KeyValuePair<int, List<DataRow>> keyValue in dictTable)
            {
                #region upload
                // updateTable is a field because BuildBillContext adds one row to it per order
                // that got a waybill number. It is rebuilt here for each batch, before that call,
                // so rows never carry over between batches.
                updateTable = new DataTable();
                updateTable.Columns.Add("订单编号", typeof(string));
                updateTable.Columns.Add("快递单号", typeof(string));
                updateTable.Columns.Add("目的城市区号", typeof(string));
                updateTable.Columns.Add("走货方式", typeof(string));
                updateTable.Columns.Add("分拣编码", typeof(string));

                string context = string.Empty;
                string httpResult = string.Empty;
                try
                {
                    // BuildBillContext parses this reply as XML, so &gt; and &lt; are turned back
                    // into markup first. A failed or skipped request leaves httpResult empty, and
                    // the upload step then builds nothing for the batch.
                    context = BuildBillCountContext(keyValue.Value);
                    if (!string.IsNullOrEmpty(context))
                        httpResult = HttpClientUtility.AssignedNumZJS(getInterfaceUrl, context).Replace("&gt;", ">").Replace("&lt;", "<");
                }
                catch (System.Exception ex)
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZJS", "第" + (keyValue.Key + 1) + "批请求宅急送服务接口:获取快递单号异常", ex.Message);
                }
                finally
                {
                    LogManager.WriteOperateLog("请求ZJS接口,获取快递单号的报文:", context, AppConfiger.LogsDir + "\\ZJS");
                    LogManager.WriteOperateLog("请求ZJS接口,获取快递单号的返回结果:", httpResult, AppConfiger.LogsDir + "\\ZJS");
                }

                string exportContext = string.Empty;
                string httpExportResult = string.Empty;
                try
                {
                    exportContext = BuildBillContext(keyValue.Value, httpResult);
                    if (!string.IsNullOrEmpty(exportContext))
                    {
                        // This call must come after BuildBillContext, which has just rebuilt
                        // updateContext with one segment per order in the batch; the account, code
                        // and third address go along with it.
                        httpExportResult = HttpClientUtility.AssignedNumZJS(exportInterfaceUrl, exportContext, updateContext, zjsNumber, zjsPassword, updateInterfaceUrl);
                        // The response carries the inner XML as escaped text. Unescaping only &gt;
                        // and &lt; turns it back into elements before parsing; other entities stay
                        // as they are.
                        httpExportResult = httpExportResult.Replace("&gt;", ">").Replace("&lt;", "<");
                        // Removing the XML declaration and the namespace attributes leaves the
                        // elements without a namespace, which the unqualified XPath below needs in
                        // order to match.
                        httpExportResult = httpExportResult.Replace("<?xml version=\"1.0\" encoding=\"utf-8\" ?>", "").Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://edi.zjs.com.cn/\"", "");

                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.LoadXml(httpExportResult);

                        XmlNodeList nodeList = xmldoc.SelectNodes("ArrayOfString/string/Response");
                        if (nodeList == null || nodeList.Count < 1)
                            continue;

                        // Each upload row is matched to the first Response node with the same
                        // orderNo. A success of "false" removes the row, and a row with no
                        // matching node stays in the table.
                        for (int i = 0; i < updateTable.Rows.Count; i++)
                        {
                            DataRow uRow = updateTable.Rows[i];
                            string orderNo = uRow["订单编号"].ToString();
                            bool removed = false;
                            foreach (XmlNode node in nodeList)
                            {
                                XmlElement resultOrder = node.SelectSingleNode("orderNo") as XmlElement;
                                XmlElement success = node.SelectSingleNode("success") as XmlElement;
                                if (resultOrder == null || success == null)
                                {
                                    // A response node without orderNo or success (the courier's
                                    // refusal of the whole upload) drops the current order's row
                                    // once; the other nodes are not read for it.
                                    updateTable.Rows.Remove(uRow);
                                    removed = true;
                                    break;
                                }
                                
                                if (resultOrder.InnerXml.Equals(orderNo))
                                {
                                    if (success.InnerXml.Equals("false"))
                                    {
                                        updateTable.Rows.Remove(uRow);
                                        removed = true;
                                    }

                                    break;
                                }
                            }
                            // Removing a row shifts the later rows down by one, so i steps back.
                            // For example, with rows A, B, C and B removed at i = 1, i returns to
                            // 0 and the loop next reads C at index 1.
                            if (removed)
                                i--;
                        } 
                    }
                }
                catch (System.Exception ex)
                {
                    // When the upload or its parsing throws, the batch still reaches the server
                    // update below with whatever rows updateTable holds at that point.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZJS", "第" + (keyValue.Key + 1) + "批请求ZJS服务接口异常:更新订单信息", ex.Message);
                }
                finally
                {
                    LogManager.WriteOperateLog("请求ZJS接口,上传订单信息的报文:", exportContext, AppConfiger.LogsDir + "\\ZJS");
                    LogManager.WriteOperateLog("请求ZJS接口,上传订单信息的返回结果:", httpExportResult, AppConfiger.LogsDir + "\\ZJS");
                }

                // The server call takes a DataSet, so the batch's remaining rows are wrapped in
                // one. These are the orders that got a waybill number and were not reported as
                // failed.
                DataSet updateResult = new DataSet();
                updateResult.Tables.Add(updateTable);

                // Parameters use the same [##]'key','value' form as GetInterfaceTable. The
                // DBSwitch value is the configured database user name followed by a dot.
                string updateOrderContext = "[##]'express','ZJS'";
                updateOrderContext += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                updateOrderContext += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                string filedError = string.Empty;
                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    // Table 1 of the reply holds the rows the server accepted. Their count is
                    // added to SuccessCount and the rows are merged into ResultTable, so results
                    // build up across batches. A non-empty filedError is logged instead, and that
                    // batch adds nothing.
                    DataSet uDs = preBll.UpdateWT_USR_T2014_06(updateOrderContext, updateResult, out filedError);
                    if (string.IsNullOrEmpty(filedError))
                    {
                        if (uDs != null && uDs.Tables.Count > 1 && uDs.Tables[1] != null)
                        {
                            if (uDs.Tables[1].Rows.Count > 0)
                            {
                                PreassignedNumResult.SuccessCount += uDs.Tables[1].Rows.Count;
                                if (PreassignedNumResult.ResultTable == null && PreassignedNumResult.ResultTable.Rows.Count < 1)
                                    PreassignedNumResult.ResultTable = uDs.Tables[1].Copy();
                                else
                                    PreassignedNumResult.ResultTable.Merge(uDs.Tables[1]);
                            }
                           
                        }
                    }
                    else
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZJS", "第" + (keyValue.Key + 1) + "批,更新订单信息至服务器", filedError);
                    }
                }
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// 验证字段
        /// </summary>
        /// <param name="dt">验证字段的表</param>
        /// <returns>验证信息</returns>
        private string ValidateFiled(DataTable dt)
        {
            // Every row is checked against every rule and all messages are concatenated, so one
            // row can add several. The result is empty when dt is null, has no rows, or passes all
            // checks, and ExecAssignedNum treats any non-empty result as a reason to stop.
            string falg = string.Empty;
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Values are trimmed first, so a value of only spaces counts as empty. Each
                    // column named here must exist in dt, since indexing a missing column throws.
                    if (string.IsNullOrEmpty(row["订单编号"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    if (string.IsNullOrEmpty(row["发件人姓名"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人为空！";
                    }
                    if (string.IsNullOrEmpty(row["发件人地址"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人地址为空！";
                    }
                    if (string.IsNullOrEmpty(row["收货人"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人为空！";
                    }
                    // For the sender and the receiver alike, either the phone or the mobile column
                    // is enough; the message is added only when both are empty.
                    if (string.IsNullOrEmpty(row["发件人电话"].ToString().Trim()) && string.IsNullOrEmpty(row["发件人手机"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人电话和手机都为空！";
                    }
                    if (string.IsNullOrEmpty(row["买家地址"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人地址为空！";
                    }
                    if (string.IsNullOrEmpty(row["电话"].ToString().Trim()) && string.IsNullOrEmpty(row["手机"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收件人电话和手机都为空！";
                    }
                    if (string.IsNullOrEmpty(row["寄件人省"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人省为空！";
                    }
                    if (string.IsNullOrEmpty(row["寄件人市"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人市为空！";
                    }
                    if (string.IsNullOrEmpty(row["省"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(row["市"].ToString().Trim()))
                    {
                        falg = falg + "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人市为空！";
                    }
                }
            }
            return falg;
        }
        /// <summary>
        /// 获取接口URL
        /// </summary>
        /// <returns>接口URL</returns>
        private DataTable GetInterfaceTable()
        {
            // The lookup asks for the express entry used by this class and returns table 1 of the
            // reply. It returns null when the reply has fewer than two tables, and ExecAssignedNum
            // then stops. An error from the call is logged but does not skip the table check.
            DataSet dset = new DataSet();
            string filedError = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                // This local variable shadows the updateContext field, so the field filled by
                // BuildBillContext is left as it is.
                string updateContext = "[##]'express','ZJS'";
                dset = preBll.GetWT_USR_T2014_14(updateContext, out filedError);
                if (!string.IsNullOrEmpty(filedError))
                {
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\ZJS", "宅急送获取接口信息", filedError);
                }
            }

            if (dset != null && dset.Tables.Count > 1)
                return dset.Tables[1];

            return null;
        }
       
        /// <summary>
        /// 构建请求语句
        /// </summary>
        /// <param name="rows">批次</param>
        /// <returns>预分配请求语句</returns>
        private string BuildBillCountContext(List<DataRow> rows)
        {
            // The request lists every order of the batch in its own ei element, with the account
            // from IsValidateCaptcha as clientFlag and action fixed at 0. Each address joins the
            // province, city, county and street columns with no separator, so "A", "B", "C", "D"
            // become "ABCD".
            StringBuilder sb = new StringBuilder();
            // A null or empty batch returns an empty string, which ExecAssignedNum takes as a
            // reason to skip the request.
            if (rows != null && rows.Count > 0)
            {
                sb.AppendLine("<RequestElectronicInfo>");
                sb.AppendFormat("<clientFlag>{0}</clientFlag>", XmlText(zjsNumber));
                foreach (DataRow row in rows)
                {
                    sb.AppendLine("<ei>");
                    sb.AppendFormat("<orderCode>{0}</orderCode>", XmlText(row["订单编号"].ToString()));
                    string sendAddress = row["寄件人省"].ToString() + row["寄件人市"].ToString() + row["寄件人县"].ToString() + row["发件人地址"].ToString();
                    sb.AppendFormat("<sAddress>{0}</sAddress>", XmlText(sendAddress));
                    string rAdress = row["省"].ToString() + row["市"].ToString() + row["县"].ToString() + row["买家地址"].ToString();
                    sb.AppendFormat("<rAddress>{0}</rAddress>", XmlText(rAdress));
                    sb.AppendLine("<action>0</action>");
                    sb.AppendLine("</ei>");
                }
                sb.AppendLine("</RequestElectronicInfo>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取请求上传语句
        /// </summary>
        /// <param name="rows">订单</param>
        /// <param name="resultContext">预分配返回结果</param>
        /// <returns>上传请求语句</returns>
        private string BuildBillContext(List<DataRow> rows, string resultContext)
        {
            StringBuilder sb = new StringBuilder();
            // updateContext is cleared on every call so it holds only the orders of the current
            // batch. The default namespace declaration is stripped so the unqualified XPath below
            // matches.
            updateContext = string.Empty;
            resultContext = resultContext.Replace("xmlns=\"http://tempuri.org/\"", "");
            // An empty reply, a success element of "false", or a reply without result elements
            // yields no upload text (empty or null), and the caller treats these cases alike. A
            // reply with no success element at all goes on to the results. Malformed XML makes
            // LoadXml throw, which the caller's catch logs.
            if (!string.IsNullOrEmpty(resultContext) && rows != null && rows.Count > 0)
            {
                XmlDocument newXmlDoc = new XmlDocument();
                newXmlDoc.LoadXml(resultContext);
                XmlElement sucXmlNode = newXmlDoc.SelectSingleNode("string/Response/success") as XmlElement;
                if (sucXmlNode != null)
                {
                    if (sucXmlNode.InnerXml.Equals("false"))
                    {
                        //请求获取的结果异常
                        return null;
                    }
                }


                XmlNodeList nodeList = newXmlDoc.SelectNodes("string/Response/result");
                if (nodeList == null || nodeList.Count < 1)
                    return null;

                // Each order takes the first result node that has all five child elements and the
                // same orderCode; nodes missing any of them are passed over. An order with no such
                // node gets neither an upload element nor an updateTable row.
                foreach (DataRow order in rows)
                {
                    string branchOrder = order["订单编号"].ToString();
                    foreach (XmlNode node in nodeList)
                    {
                        XmlElement resultOrder = node.SelectSingleNode("orderCode") as XmlElement;
                        XmlElement mailNo = node.SelectSingleNode("mailNo") as XmlElement;
                        XmlElement postCode = node.SelectSingleNode("postCode") as XmlElement;
                        XmlElement shipmentWay = node.SelectSingleNode("shipmentWay") as XmlElement;
                        XmlElement unitCode = node.SelectSingleNode("unitCode") as XmlElement;
                        if (resultOrder == null || mailNo == null || postCode == null ||
                            shipmentWay == null || unitCode == null)
                            continue;

                        if (!resultOrder.InnerXml.Equals(branchOrder))
                            continue;

                        #region order
                        StringBuilder sl = new StringBuilder();
                        sl.Append("<RequestOrder>");
                        sl.AppendFormat("<logisticProviderID>{0}</logisticProviderID>", XmlText(zjsNumber));
                        sl.AppendFormat("<orderNo>{0}</orderNo>", XmlText(branchOrder));
                        sl.Append("<subOrderNo></subOrderNo>");
                        sl.Append("<tradeNo></tradeNo>");
                        // InnerXml returns the text already in escaped form, so it goes in without
                        // XmlText.
                        sl.AppendFormat("<mailNo>{0}</mailNo>", mailNo.InnerXml);
                        sl.Append("<serviceType></serviceType>");
                        // A trade status of "11" becomes type 0, which is sent with a
                        // cash-on-delivery amount; any other status becomes type 1.
                        int intTradeStatus = order["交易状态"].ToString().Trim() == "11" ? 0 : 1;
                        sl.AppendFormat("<type>{0}</type>", intTradeStatus);
                        sl.AppendFormat("<flag>{0}</flag>", 0);
                        sl.Append("<sender>");
                        // Each text field passes through StringCode.SubString with its own number
                        // and then through XmlText, which escapes characters such as & and <.
                        sl.AppendFormat("<name>{0}</name>", XmlText(StringCode.SubString(order["发件人姓名"].ToString(), 15)));
                        sl.AppendFormat("<postCode>{0}</postCode>", XmlText(StringCode.SubString(order["发件人邮编"].ToString(), 6)));
                        sl.AppendFormat("<phone>{0}</phone>", XmlText(StringCode.SubString(order["发件人电话"].ToString(), 25)));
                        sl.AppendFormat("<mobile>{0}</mobile>", XmlText(StringCode.SubString(order["发件人手机"].ToString(), 25)));
                        sl.AppendFormat("<prov>{0}</prov>", XmlText(StringCode.SubString(order["寄件人省"].ToString(), 20)));
                        sl.AppendFormat("<city>{0}</city>", XmlText(StringCode.SubString(order["寄件人市"].ToString(), 30)));
                        sl.AppendFormat("<district>{0}</district>", XmlText(StringCode.SubString(order["寄件人县"].ToString(), 30)));
                        sl.AppendFormat("<address>{0}</address>", XmlText(StringCode.SubString(order["发件人地址"].ToString(), 80)));
                        sl.Append("</sender>");
                        sl.Append("<receiver>");
                        sl.AppendFormat("<name>{0}</name>", XmlText(StringCode.SubString(order["收货人"].ToString(), 15)));
                        sl.AppendFormat("<postCode>{0}</postCode>", XmlText(StringCode.SubString(order["邮政编码"].ToString(), 6)));
                        sl.AppendFormat("<phone>{0}</phone>", XmlText(StringCode.SubString(order["电话"].ToString(), 25)));
                        sl.AppendFormat("<mobile>{0}</mobile> ", XmlText(StringCode.SubString(order["手机"].ToString(), 25)));
                        sl.AppendFormat("<prov>{0}</prov>", XmlText(StringCode.SubString(order["省"].ToString(), 20)));
                        sl.AppendFormat("<city>{0}</city>", XmlText(StringCode.SubString(order["市"].ToString(), 30)));
                        sl.AppendFormat("<district>{0}</district>", XmlText(StringCode.SubString(order["县"].ToString(), 30)));
                        sl.AppendFormat("<address>{0}</address>", XmlText(StringCode.SubString(order["买家地址"].ToString(), 80)));
                        sl.Append("</receiver>");
                        sl.Append("<sendStartTime></sendStartTime>");
                        sl.Append("<sendEndTime></sendEndTime>");
                        // For type 0 the amount is read from the 其他备注 column. "35.5" gives 35.5,
                        // while an empty or non-numeric text (TryParse sets 0) or a value of 0 or
                        // less gives 1. Type 1 writes 0 below, whatever price is parsed.
                        decimal codAmount = 0;
                        if (intTradeStatus == 0)
                        {
                            decimal.TryParse(order["其他备注"].ToString(), out codAmount);
                            if (codAmount <= 0)
                            {
                                codAmount = 1;
                            }
                        }
                        else
                        {
                            decimal.TryParse(order["成交价格"].ToString(), out codAmount);
                        }
                        sl.AppendFormat("<codAmount>{0}</codAmount>", intTradeStatus == 0 ? codAmount : 0);

                        sl.Append("<items>");
                        sl.Append("<row>");
                        sl.Append("<itemName>*</itemName>");
                        sl.Append("<itemNumber>1</itemNumber>");
                        // The item value is the deal price text as it stands, escaped but not
                        // parsed. Each order is sent as a single item named * with a count of 1.
                        sl.AppendFormat("<itemValue>{0}</itemValue>", XmlText(order["成交价格"].ToString()));
                        sl.Append("<itemWeight></itemWeight>");
                        sl.Append("<itemVolume></itemVolume>");
                        sl.Append("</row>");
                        sl.Append("</items>");
                        sl.Append("<insuranceValue></insuranceValue>");
                        sl.Append("<remark></remark>");
                        sl.AppendFormat("<dataFlag>{0}</dataFlag>", XmlText(order["物流公司"].ToString()));
                        sl.Append("<loadRequire></loadRequire>");
                        sl.Append("</RequestOrder>");
                       
                        // updateContext gains one &xmls= segment per matched order, holding the
                        // same RequestOrder XML that goes into the body. Two orders give
                        // &xmls=<RequestOrder>…</RequestOrder>&xmls=<RequestOrder>…</RequestOrder>.
                        updateContext += "&xmls=" + sl;

                        sb.Append(sl.ToString());

                        #endregion
                        // The row records the waybill number, destination code, shipment way and
                        // sort code returned for this order, and ExecAssignedNum later drops it if
                        // the upload reply marks the order as failed. Nothing in this method
                        // creates updateTable, so the caller must have built it first.
                        DataRow newRow = updateTable.NewRow();
                        newRow["订单编号"] = branchOrder;
                        newRow["快递单号"] = mailNo.InnerXml;
                        newRow["目的城市区号"] = postCode.InnerXml;
                        newRow["走货方式"] = shipmentWay.InnerXml;
                        newRow["分拣编码"] = unitCode.InnerXml;

                        updateTable.Rows.Add(newRow);

                        // break stops at the first matching node, so a repeated orderCode in the
                        // reply adds only one element and one row for the order.
                        break;
                    }
                }
            }
            return sb.ToString();
        }

        private static string XmlText(string value)
        {
            // SecurityElement.Escape replaces <, >, &, " and ' with entity references, so "A&B"
            // becomes "A&amp;B"; null or empty input gives an empty string.
            return string.IsNullOrEmpty(value) ? string.Empty : SecurityElement.Escape(value);
        }
        
    }
}
