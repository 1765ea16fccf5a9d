/*
 * Requests preassigned waybill numbers from an HTTP courier service for a set of order rows, then
 * writes the numbers back through a business-logic layer. IsValidateCaptcha must run first on the
 * same instance, because it stores the account name and key that ExecAssignedNum sends with every
 * request. ExecAssignedNum checks all rows with ValidateFiled, reads the endpoint from
 * GetInterfaceTable, cuts the rows into batches of 100, builds one XML body per batch with
 * BuildBillCountContext, parses each XML reply into a trace table and hands that table to an
 * update call. Success counts and returned rows build up on PreassignedNumResult, which is reset
 * at the start of each run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using MeldeNix;
using MeldeNix.Server.BLL;

namespace GallaRa
{
    /// <summary>
    /// Holds credentials and a business-logic object in instance fields, so one instance carries
    /// state from the validation call to the assignment call.
    /// </summary>
    public class HTKYPreassignedNum : MeldeNix.IExpressPreassigned
    {
        #region IExpressPreassigned接口实现

        /// <summary>
        /// 验证配送方式是否正确
        /// </summary>
        /// <param name="row"></param>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            // Cleared first so a caller sees an empty message whenever the method returns true.
            errMessage = string.Empty;
            // A null row stands for a delivery method with no courier configuration.
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }

            // Both the account name and the key are required; if either is empty, the fields keep
            // whatever values they had before.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }

            // Stored for ExecAssignedNum, which passes them unchanged to every batch request.
            parternID = row["name"].ToString();
            parternKey = row["pwd"].ToString();

            return true;
        }

        /// <summary>
        /// 执行预分配单号HTTP请求
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="expressType"></param>
        /// <param name="logicsType"></param>
        /// <param name="PayMethod"></param>
        /// <param name="SelectLocalNum"></param>
        /// <param name="lup_express"></param>
        /// <param name="errorMsg"></param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            // Reset before validation, so a run that fails validation or finds no endpoint leaves
            // a zero count and an empty table rather than results from an earlier run.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            // A non-empty message lists every problem in every row; no request is sent in that
            // case.
            errorMsg = ValidateFiled(dt);
            if (!string.IsNullOrEmpty(errorMsg))
            {
                return;
            }
            DataTable InterfaceTable = GetInterfaceTable();
            string url = string.Empty;
            // Only the first configuration row's address is used; with no rows the method returns
            // quietly and errorMsg stays empty.
            if (InterfaceTable != null && InterfaceTable.Rows.Count > 0)
            {
                //HTTP请求地址
                url = InterfaceTable.Rows[0]["接口地址"].ToString();
            }
            else
            {
                return;
            }

            // Rounds up so a partial last batch is kept: 250 rows give Math.Ceiling(2.5) = 3
            // batches, and 0 rows give none, so nothing is sent.
            int batchCount = (int)Math.Ceiling(dt.Rows.Count / (double)100);

            Dictionary<int, List<DataRow>> listAll = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < batchCount; i++)
            {
                List<DataRow> list = new List<DataRow>();

                // Batch i takes row indexes i*100 to i*100+99; for 250 rows the third batch stops
                // at index 249 through the break below.
                for (int j = i * 100; j < (i + 1) * 100; j++)
                {
                    if (j >= dt.Rows.Count)
                    {
                        break;
                    }
                    list.Add(dt.Rows[j]);
                }

                // Keyed by zero-based batch index, which the log messages turn into a one-based
                // batch number.
                listAll[i] = list;
            }


            // Each batch gets its own request, reply parsing and database update. An exception
            // while requesting or parsing is logged and the batch's trace table is still passed
            // on, possibly empty.
            foreach (var listItem in listAll)
            {
                // These column names form the table shape handed to UpdateWT_USR_T2014_06, so they
                // must match what that update reads.
                DataTable dtTrace = new DataTable();
                dtTrace.Columns.Add("订单编号", typeof(string));
                dtTrace.Columns.Add("快递单号", typeof(string));
                dtTrace.Columns.Add("大头笔", typeof(string));
                dtTrace.Columns.Add("收件地", typeof(string));
                dtTrace.Columns.Add("目的地代码", typeof(string));
                dtTrace.Columns.Add("收件地代码", typeof(string));
                dtTrace.Columns.Add("集包地", typeof(string));
                dtTrace.Columns.Add("发件地", typeof(string));
                dtTrace.Columns.Add("原寄地代码", typeof(string));

                string busPostData = string.Empty;
                string resultStr = string.Empty;
                try
                {
                    busPostData = BuildBillCountContext(listItem.Value);
                    // Sends the XML body together with the stored account name and key; an empty
                    // reply skips parsing and leaves an empty trace table.
                    resultStr = HttpClientUtility.AssignedNumHTKY(url, busPostData, parternID, parternKey);
                    if (!string.IsNullOrEmpty(resultStr))
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, external entities or DTDs referenced by the reply are
                        // not fetched while loading.
                        doc.XmlResolver = null;
                        doc.LoadXml(resultStr);
                        // The reply is expected to hold a PrintResponse root with a result child
                        // and one EDIPrintDetailList element per order.
                        XmlElement resultElement = doc.SelectSingleNode("PrintResponse/result") as XmlElement;
                        if (resultElement == null)
                            return;
                        // Only an exact match on the text SUCCESS leads to rows being read; any
                        // other status leaves the trace table empty.
                        if (resultElement.InnerXml.Equals("SUCCESS"))
                        {

                            XmlNodeList xmlNodeList = doc.SelectNodes("PrintResponse/EDIPrintDetailList");
                            if (xmlNodeList != null && xmlNodeList.Count > 0)
                            {
                                // Matches reply details to orders by order number against
                                // txLogisticID. For each order the first matching detail wins and
                                // the inner loop breaks; orders with no matching detail get no
                                // trace row.
                                foreach (DataRow row in listItem.Value)
                                {
                                    string TradeNo = row["订单编号"].ToString();
                                    foreach (XmlNode detailNode in xmlNodeList)
                                    {
                                        XmlElement orderElement = detailNode.SelectSingleNode("txLogisticID") as XmlElement;
                                        XmlElement LogisticCodeElement = detailNode.SelectSingleNode("mailNo") as XmlElement;
                                        if (TradeNo.Equals(orderElement.InnerXml))
                                        {
                                            DataRow newRow = dtTrace.NewRow();
                                            newRow["订单编号"] = TradeNo;
                                            newRow["快递单号"] = LogisticCodeElement.InnerXml;
                                            // The routing fields are optional in the reply; a
                                            // missing element is stored as an empty string rather
                                            // than DBNull.
                                            XmlElement destinationnameElement = detailNode.SelectSingleNode("markDestination") as XmlElement; if (destinationnameElement != null) newRow["大头笔"] = destinationnameElement.InnerXml; else newRow["大头笔"] = "";
                                            XmlElement receiverareanameElement = detailNode.SelectSingleNode("sortingSiteName") as XmlElement; if (receiverareanameElement != null) newRow["收件地"] = receiverareanameElement.InnerXml; else newRow["收件地"] = "";
                                            XmlElement destinationcodeElement = detailNode.SelectSingleNode("sortingSiteCode") as XmlElement; if (destinationcodeElement != null) newRow["目的地代码"] = destinationcodeElement.InnerXml; else newRow["目的地代码"] = "";
                                            XmlElement receiverareacodeElement = detailNode.SelectSingleNode("sortingCode") as XmlElement; if (receiverareacodeElement != null) newRow["收件地代码"] = receiverareacodeElement.InnerXml; else newRow["收件地代码"] = "";
                                            XmlElement cargonameElement = detailNode.SelectSingleNode("pkgCode") as XmlElement; if (cargonameElement != null) newRow["集包地"] = cargonameElement.InnerXml; else newRow["集包地"] = "";
                                            XmlElement orgnameElement = detailNode.SelectSingleNode("billProvideSiteName") as XmlElement; if (orgnameElement != null) newRow["发件地"] = orgnameElement.InnerXml; else newRow["发件地"] = "";
                                            XmlElement orgcodeElement = detailNode.SelectSingleNode("billProvideSiteCode") as XmlElement; if (orgcodeElement != null) newRow["原寄地代码"] = orgcodeElement.InnerXml; else newRow["原寄地代码"] = "";

                                            dtTrace.Rows.Add(newRow);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The batch number is written one-based, so the batch with key 2 is logged as
                    // the third batch.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\HTKY", "第" + (listItem.Key + 1) + "批请求百世汇通服务接口:获取快递单号", ex.Message);
                }
                finally
                {
                    // Runs on success and on exception alike, so both the request body and the raw
                    // reply are always logged; either is empty if the failure came before it was
                    // set.
                    LogManager.WriteOperateLog("请求百世汇通接口,创建订单信息的报文:", busPostData, AppConfiger.LogsDir + "\\HTKY");
                    LogManager.WriteOperateLog("请求百世汇通接口,创建订单信息的返回结果:", resultStr, AppConfiger.LogsDir + "\\HTKY");
                }

                DataSet ds = new DataSet();
                ds.Tables.Add(dtTrace);
                // Parameters are packed as "[##]'name','value'" segments; the database user name
                // gets a trailing dot appended.
                string pars = "[##]'express','HTKY'";
                pars += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                pars += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                string result = string.Empty;
                // A new business-logic object is created for every batch and replaces the one in
                // the field.
                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    DataSet resultds = preBll.UpdateWT_USR_T2014_06(pars, ds, out result);
                    // An empty result string means the update succeeded; any text in it is logged
                    // as that batch's error and its rows are not counted.
                    if (string.IsNullOrEmpty(result))
                    {
                        // The updated rows come back in the second table of the returned set, so
                        // at least two tables are required.
                        if (resultds != null && resultds.Tables.Count > 1)
                        {
                            if (resultds.Tables[1] != null)
                            {
                                if (resultds.Tables[1].Rows.Count > 0)
                                {
                                    PreassignedNumResult.SuccessCount += resultds.Tables[1].Rows.Count;
                                    // The first batch with rows is copied into the shared result,
                                    // and later batches are merged into it, so results from all
                                    // batches accumulate across the loop.
                                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                        PreassignedNumResult.ResultTable = resultds.Tables[1].Copy();
                                    else
                                        PreassignedNumResult.ResultTable.Merge(resultds.Tables[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\HTKY", "第" + (listItem.Key + 1) + "批更新订单信息", result);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取接口URL
        /// </summary>
        /// <returns></returns>
        private DataTable GetInterfaceTable()
        {
            // Returns the second table of the lookup result, or null when fewer than two tables
            // come back; ExecAssignedNum stops on null or an empty table.
            DataSet resultds = new DataSet();
            string result = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                string pars = "[##]'express','HTKY'";
                resultds = preBll.GetWT_USR_T2014_14(pars, out result);
                // An error text is only logged; the returned data set is still inspected
                // afterwards.
                if (!string.IsNullOrEmpty(result))
                {
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\HTKY", "百世汇通获取接口信息", result);
                }
            }
            if (resultds != null && resultds.Tables.Count > 1)
                return resultds.Tables[1];
            else
                return null;
        }

        /// <summary>
        /// 校验必填
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string ValidateFiled(DataTable dt)
        {
            // All problems for all rows are appended into one string with no separator; an empty
            // string means the table passed. A table with no rows also returns an empty string.
            string errMsg = string.Empty;
            RegexParameterHelper regexHelper = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (string.IsNullOrEmpty(row["订单编号"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    if (string.IsNullOrEmpty(row["发件人姓名"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人为空！";
                    }
                    if (string.IsNullOrEmpty(row["发件人地址"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人地址为空！";
                    }

                    if (string.IsNullOrEmpty(row["收货人"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人为空！";
                    }
                    // Needs a sender mobile or landline; the mobile's format is checked only when
                    // it is present, and the landline's format is not checked.
                    if (string.IsNullOrEmpty(row["发件人手机"].ToString().Trim()) && string.IsNullOrEmpty(row["发件人电话"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人手机与电话都为空！";
                    }
                    else
                    {
                        if (!regexHelper.CheckPhoneNumber(row["发件人手机"].ToString().Trim()) && !string.IsNullOrEmpty(row["发件人手机"].ToString().Trim()))
                        {
                            errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人手机格式不正确！";
                        }
                    }
                    if (string.IsNullOrEmpty(row["买家地址"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人地址为空！";
                    }

                    // Same rule for the receiver: mobile or landline required, mobile format
                    // checked only if given.
                    if (string.IsNullOrEmpty(row["手机"].ToString().Trim()) && string.IsNullOrEmpty(row["电话"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收件人手机和电话都为空！";
                    }
                    else
                    {
                        if (!regexHelper.CheckPhoneNumber(row["手机"].ToString().Trim()) && !string.IsNullOrEmpty(row["手机"].ToString().Trim()))
                        {
                            errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收件人手机格式不正确！";
                        }
                    }
                    // Either a missing sender province or a missing city gives one message that
                    // names the shop from the 店名 column.
                    if (string.IsNullOrEmpty(row["寄件人省"].ToString().Trim()) || string.IsNullOrEmpty(row["寄件人市"].ToString().Trim()))
                    {
                        errMsg += $"订单编号：{row["订单编号"].ToString().Trim()}请在店铺设置中将【{Convert.ToString(row["店名"])}】店铺的发件省市设置为市一级!";
                    }
                    if (string.IsNullOrEmpty(row["省"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(row["市"].ToString().Trim()))
                    {
                        errMsg += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人市为空！";
                    }
                }
            }
            return errMsg;
        }

        /// <summary>
        /// 组装百世汇通请求接口的body结构体
        /// </summary>
        /// <param name="rows">订单行</param>
        /// <returns></returns>
        private string BuildBillCountContext(List<DataRow> rows)
        {
            // Returns an empty string for a null or empty list; otherwise one EDIPrintDetailList
            // element per row inside a single PrintRequest root.
            StringBuilder strb = new StringBuilder();
            if (rows != null && rows.Count > 0)
            {
                strb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><PrintRequest xmlns:ems=\"http://express.800best.com\">");
                foreach (DataRow row in rows)
                {
                    strb.Append("<EDIPrintDetailList>");
                    // Free-text fields go inside CDATA after passing through
                    // StringCode.ReplaceString; phones, postcodes and the order number are
                    // inserted as plain element text.
                    strb.AppendFormat("<sendMan><![CDATA[{0}]]></sendMan>", StringCode.ReplaceString(Convert.ToString(row["发件人姓名"])));
                    strb.AppendFormat("<sendManPhone>{0}</sendManPhone>", Convert.ToString(row["发件人手机"]));
                    strb.AppendFormat("<sendManAddress><![CDATA[{0}]]></sendManAddress>", StringCode.ReplaceString(Convert.ToString(row["发件人地址"])));
                    strb.AppendFormat("<sendPostcode>{0}</sendPostcode>", Convert.ToString(row["发件人邮编"]));
                    strb.AppendFormat("<sendProvince><![CDATA[{0}]]></sendProvince>", StringCode.ReplaceString(Convert.ToString(row["寄件人省"])));
                    strb.AppendFormat("<sendCity><![CDATA[{0}]]></sendCity>", StringCode.ReplaceString(Convert.ToString(row["寄件人市"])));
                    strb.AppendFormat("<sendCounty><![CDATA[{0}]]></sendCounty>", StringCode.ReplaceString(Convert.ToString(row["寄件人县"])));
                    strb.AppendFormat("<receiveMan><![CDATA[{0}]]></receiveMan>", StringCode.ReplaceString(Convert.ToString(row["收货人"])));
                    // Mirrors the validation rule: the receiver mobile is sent when present,
                    // otherwise the landline.
                    if (!string.IsNullOrEmpty(Convert.ToString(row["手机"])))
                    {
                        strb.AppendFormat("<receiveManPhone>{0}</receiveManPhone>", Convert.ToString(row["手机"]));
                    }
                    else
                    {
                        strb.AppendFormat("<receiveManPhone>{0}</receiveManPhone>", Convert.ToString(row["电话"]));
                    }
                    strb.AppendFormat("<receiveManAddress><![CDATA[{0}]]></receiveManAddress>", StringCode.ReplaceString(Convert.ToString(row["买家地址"])));
                    strb.AppendFormat("<receivePostcode>{0}</receivePostcode>", Convert.ToString(row["邮政编码"]));
                    strb.AppendFormat("<receiveProvince><![CDATA[{0}]]></receiveProvince>", StringCode.ReplaceString(Convert.ToString(row["省"])));
                    strb.AppendFormat("<receiveCity><![CDATA[{0}]]></receiveCity>", StringCode.ReplaceString(Convert.ToString(row["市"])));
                    strb.AppendFormat("<receiveCounty><![CDATA[{0}]]></receiveCounty>", StringCode.ReplaceString(Convert.ToString(row["县"])));
                    // The order number sent here is the key used to match reply details back to
                    // order rows.
                    strb.AppendFormat("<txLogisticID>{0}</txLogisticID>", Convert.ToString(row["订单编号"]));
                    // Item name, weight, count and remark are always sent as empty elements.
                    strb.Append("<itemName></itemName>");
                    strb.Append("<itemWeight></itemWeight>");
                    strb.Append("<itemCount></itemCount>");
                    strb.Append("<remark></remark>");
                    strb.Append("</EDIPrintDetailList>");
                }
                strb.Append("</PrintRequest>");
            }
            return strb.ToString();
        }


        /// <summary>
        /// Set by IsValidateCaptcha and read by ExecAssignedNum for every request; they stay empty
        /// until validation succeeds.
        /// </summary>
        private string parternID = string.Empty;
        private string parternKey = string.Empty;

        /// <summary>
        /// Replaced with a new instance by each method that uses it, so no object is shared between
        /// calls.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;

    }


}
