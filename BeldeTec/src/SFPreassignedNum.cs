/*
 * Requests courier waybill numbers for batches of order rows and hands the filled rows to the
 * business layer. IsValidateCaptcha must run first, because it stores the account, the check word
 * and the third-party account in fields that the request code reads later. ExecAssignedNum then
 * reads the request address from an XML config file and gets the query address through
 * PreHandlePreassignedNumBLL. It splits the rows into batches of 100 and sends one XML order per
 * row, taking mailno, originCode and destCode from the reply or from a follow-up query. Each
 * processed row is copied into orderTable, which goes to the business layer, and the rows it
 * returns are added up in PreassignedNumResult. AssignedNum is a threaded variant of the per-row
 * loop that shares currentIndex and orderTable under a static lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MeldeNix;
using System.Text;
using System.Xml;
using System.Security;
using MeldeNix.Server.BLL;
namespace BeldeTec
{
    /// <summary>
    /// 顺丰分单号类
    /// </summary>
    public class SFPreassignedNum : IExpressPreassigned
    {
        /// <summary>
        /// Customer account written into j_custid and used as the receiving account in the
        /// cash-on-delivery item; replaced by sfNumberThr when the pay method is "3".
        /// </summary>
        private string sfNumber = string.Empty;
        /// <summary>
        /// Check word sent inside the request XML and passed to both HTTP helpers; HideCheckword
        /// masks it in log output.
        /// </summary>
        private string sfPassword = string.Empty;
        /// <summary>
        /// Third-party account read from column name3; it may be empty, and ExecAssignedNum rejects
        /// that only for pay method "3".
        /// </summary>
        private string sfNumberThr = string.Empty;
        /// <summary>
        /// Position in dataRows of the row being handled; starting at -1 means the first
        /// pre-increment in AssignedNum yields index 0.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// Number of 100-row batches, e.g. 250 rows give ceiling(2.5) = 3.
        /// </summary>
        private int mark = 0;
        

        /// <summary>
        /// Maps batch index to its rows; entries are overwritten by index on each call to
        /// ExecAssignedNum.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<DataRow>> datas = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<DataRow>>();
        /// <summary>
        /// Rows of the batch currently being processed, read by both SingleThreadAssignedNum and
        /// AssignedNum.
        /// </summary>
        private System.Collections.Generic.List<DataRow> dataRows = new System.Collections.Generic.List<DataRow>();
        private string requestUrl = string.Empty;
        private string searchUrl = string.Empty;
        private string businessType = string.Empty;
        private string SFPayMethod = string.Empty;
        /// <summary>
        /// Created by GetInterfaceTable and reused by ExecAssignedNum to save each batch; it stays
        /// null until GetInterfaceTable has run.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        private DataTable interfaceTable = new DataTable();
        /// <summary>
        /// Collects a copy of each processed row of the current batch; recreated per batch and
        /// given the source table's schema when its first row arrives.
        /// </summary>
        private DataTable orderTable = null;

        /// <summary>
        /// Last insured amount produced by BuildContext, kept as text.
        /// </summary>
        private string sfBj = string.Empty;
        private string sfBjMc = string.Empty;

        /// <summary>
        /// Static, so the lock is shared by every instance and not only by the threads of one run.
        /// </summary>
        private static object locker = new object();

        #region IExpressAssigned 成员

        /// <summary>
        /// 验证物流公司的热敏账号与授权码是否填写
        /// </summary>
        /// <param name="row"></param>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            errMessage = string.Empty;
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            // Both the account and the check word are required; the third-party account in name3
            // is optional at this point.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }
            // ExecAssignedNum and BuildContext read these fields later, so this method must
            // succeed before a batch run.
            this.sfNumber = row["name"].ToString();
            this.sfPassword = row["pwd"].ToString();
            this.sfNumberThr = row["name3"].ToString();
            return true;
        }
        /// <summary>
        /// 批量获取快递单号
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="expressType"></param>
        /// <param name="errorMsg"></param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod,bool SelectLocalNum,string lup_express, out string errorMsg)
        {
            // Pay method "3" switches the request account to the third-party one; the change is
            // made on the field, so it lasts until IsValidateCaptcha sets sfNumber again.
            if (PayMethod == "3")
            {
                if (string.IsNullOrEmpty(sfNumberThr))
                {
                    errorMsg = "失败：请先配置热敏第三方账号！";
                    return;
                }
                sfNumber = sfNumberThr;
            }
            // Both values are written verbatim into the express_type and pay_method elements by
            // BuildContext.
            businessType = logicsType;
            SFPayMethod = PayMethod;
            // The results are reset before validation, so a run that fails validation leaves an
            // empty result instead of the previous run's.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            //验证
            errorMsg = this.ValidateFiled(dt);
            if (!string.IsNullOrEmpty(errorMsg))
                return;

            XmlDocument xml = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            xml.XmlResolver = null;
            string configFile = AppConfiger.RootDir + "\\printcfg\\顺丰打印参数设置.xml";
            try
            {
                // Any load or parse failure is reported with the same message as a missing file.
                xml.Load(configFile);
            }
            catch
            {
                errorMsg = "请检查是否有顺丰配置文件,如果没有请添加配置文件";
                return;
            }
            // The production request address is the text of this element; an empty value ends the
            // run with a message.
            XmlElement urlProducerEle = xml.SelectSingleNode("Root/参数设置/生产地址") as XmlElement;


            this.requestUrl = urlProducerEle.InnerXml;
            if (string.IsNullOrEmpty(requestUrl))
            {
                errorMsg = "请检顺丰配置文件中是否有生产地址,如果没有请配置";
                return;
            }
            string isFixedIP = string.Empty;
            // A URL containing "oisp" in any letter case selects type "1", anything else type "0";
            // GetInterfaceTable passes this type to the business layer when it asks for the query
            // address.
            if (requestUrl.ToLower().Contains("oisp"))
                isFixedIP = "1";//外网等于1 内网等于0
            else
                isFixedIP = "0";//0内网 1外网
            interfaceTable = GetInterfaceTable(isFixedIP);
            if (interfaceTable != null && interfaceTable.Rows.Count > 0)
            {
                // Only the first row's 接口地址 is used, as the address for the fallback query; when
                // no table or no row comes back, the method returns with errorMsg still empty.
                this.searchUrl = interfaceTable.Rows[0]["接口地址"].ToString();
            }
            else
                return;


            //1.先获取快递单号        
            mark = (int)Math.Ceiling(dt.Rows.Count / 100.000);
            // Slices dt by position into groups of 100: for 250 rows, batch 0 holds rows 0 to 99,
            // batch 1 rows 100 to 199 and batch 2 rows 200 to 249.
            for (int i = 0; i < mark; i++)
            {
                List<DataRow> Datarows = new List<DataRow>();
                for (int j = i * 100; j < dt.Rows.Count; j++)
                {
                    // The inner loop stops at the first index past this batch's upper bound.
                    if (j < (i + 1) * 100)
                    {
                        Datarows.Add(dt.Rows[j]);
                    }
                    else
                        break;
                }
                this.datas[i] = Datarows;
            }

            // Batches are handled one after another, each with its own DataSet, its own orderTable
            // and its own call to the business layer.
            foreach (KeyValuePair<int, System.Collections.Generic.List<DataRow>> data in this.datas)
            {
                // Reset so that the per-row loop starts from the beginning of this batch.
                currentIndex = -1;
                dataRows.Clear();
                this.dataRows = data.Value;
                DataSet ds = new DataSet();
                // The table must start empty, because the per-row loop swaps in a schema clone
                // only while it has no rows.
                orderTable = new DataTable();

                this.SingleThreadAssignedNum();

                // orderTable is added after the loop because the loop may have replaced the
                // instance created above.
                ds.Tables.Add(orderTable);

                //Request 
                string StrRequestPack = "[##]'express','" + ExpressType.SF + "'";
                // The request pack is a chain of [##]'key','value' pairs carrying the express
                // type, the user name and the database user name followed by a dot.
                StrRequestPack += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                StrRequestPack += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";

                string errorMsg1 = string.Empty;
                if (preBll != null)
                {
                    // Table 1 of the returned set holds the rows counted as successful; table 0 is
                    // not read.
                    DataSet result = preBll.UpdateWT_USR_T2014_06(StrRequestPack, ds, out errorMsg1);
                    if (string.IsNullOrEmpty(errorMsg1))
                    {
                        if (result != null && result.Tables.Count > 1)
                        {
                            if (result.Tables[1] != null && result.Tables[1].Rows.Count > 0)
                            {
                                PreassignedNumResult.SuccessCount += result.Tables[1].Rows.Count;
                                // The first non-empty batch result is copied into ResultTable and
                                // later ones are merged into it, so SuccessCount and ResultTable
                                // add up across batches.
                                if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                    PreassignedNumResult.ResultTable = result.Tables[1].Copy();
                                else
                                    PreassignedNumResult.ResultTable.Merge(result.Tables[1]);
                            }
                        }
                    }
                    else
                    {
                        // A batch error is logged and the loop goes on with the next batch;
                        // errorMsg for the caller stays empty.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "第" + currentIndex + "批,更新订单信息", errorMsg1);
                    }
                }
            }
        }
        /// <summary>
        /// 单线程批量获取快递单
        /// </summary>
        private void SingleThreadAssignedNum()
        {
            // Rows are sent one at a time in order; currentIndex mirrors i so the shared state
            // matches what AssignedNum uses.
            for (int i = 0; i < this.dataRows.Count; i++)
            {
                this.currentIndex = i;
                DataRow row = null;
                if (currentIndex < dataRows.Count)
                {
                    row = this.dataRows[currentIndex];
                }
                else
                    break;
                // On the first row orderTable takes the source table's columns, so the ItemArray
                // copies added later line up by position.
                if (orderTable.Rows.Count == 0)
                    this.orderTable = row.Table.Clone();
                // BuildContext runs outside the try block, so an exception it raises, such as
                // float.Parse on a non-numeric price, is not caught by this method.
                string context = BuildContext(row);
                // An empty message ends the loop for the whole batch, not just for this row.
                if (string.IsNullOrEmpty(context))
                    return;
                // The message contains the check word, so it is masked before it is logged.
                LogManager.WriteOperateLog("订单编号为【" + row["订单编号"].ToString() + "】,请求上传订单信息接口的报文:", HideCheckword(context), AppConfiger.LogsDir + "\\SF");
                string tid = row["订单编号"].ToString();
                //返回参数
                string mailnoValue = string.Empty;
                string originCodeValue = string.Empty;
                string destCodeValue = string.Empty;
                try
                {
                    string retResult = string.Empty;
                    // The check word is passed to the request helper separately from the message
                    // as well.
                    retResult = HttpClientUtility.AssignedNumSF(requestUrl, context, sfPassword);
                    if (!string.IsNullOrEmpty(retResult))
                    {

                        LogManager.WriteOperateLog("订单编号为【" + row["订单编号"].ToString() + "】,请求上传订单信息接口的返回结果:", retResult, AppConfiger.LogsDir + "\\SF");
                        XmlDocument xmlRetResult = new XmlDocument();
                        xmlRetResult.XmlResolver = null;
                        xmlRetResult.LoadXml(retResult);
                        // A result of "1" means the order was accepted; a missing mailno,
                        // originCode or destCode element leaves the matching value empty.
                        XmlElement result = xmlRetResult.SelectSingleNode("orderResponse/result") as XmlElement;
                        if (result != null)
                        {
                            if (result.InnerXml.Equals("1"))
                            {
                                XmlElement mailno = xmlRetResult.SelectSingleNode("orderResponse/mailno") as XmlElement;
                                if (mailno != null)
                                    mailnoValue = mailno.InnerXml.Trim();
                                XmlElement originCode = xmlRetResult.SelectSingleNode("orderResponse/originCode") as XmlElement;
                                if (originCode != null)
                                    originCodeValue = originCode.InnerXml.Trim();
                                XmlElement destCode = xmlRetResult.SelectSingleNode("orderResponse/destCode") as XmlElement;
                                if (destCode != null)
                                    destCodeValue = destCode.InnerXml.Trim();
                            }
                            else
                            {
                                //如果上面获取单号失败
                                string orderid = AppConfiger.DBUserName + row["订单编号"].ToString();
                                string retResultSearch = string.Empty;
                                // For any other result the query address is asked with the same
                                // prefixed order id that BuildContext sent, and its reply is read
                                // the same way.
                                retResultSearch = HttpClientUtility.GetSFResult(searchUrl, orderid, sfPassword);
                                LogManager.WriteOperateLog("订单编号为【" + row["订单编号"].ToString() + "】,请求顺丰查询接口返回结果:", retResultSearch, AppConfiger.LogsDir + "\\SF");
                                // A continue inside the try still runs the finally block, so the
                                // row is still added to orderTable with empty values.
                                if (string.IsNullOrEmpty(retResultSearch))
                                    continue;
                                XmlDocument xmlRetResultSearch = new XmlDocument();
                                xmlRetResultSearch.XmlResolver = null;
                                xmlRetResultSearch.LoadXml(retResultSearch);
                                XmlElement resultSearch = xmlRetResultSearch.SelectSingleNode("orderResponse/result") as XmlElement;
                                if (resultSearch == null)
                                    continue;
                                if (!string.IsNullOrEmpty(resultSearch.InnerXml))
                                {

                                    // Only a query result of "1" fills the values; any other
                                    // result leaves them empty.
                                    if (resultSearch.InnerXml.Equals("1"))
                                    {
                                        try
                                        {
                                            XmlElement mailno = xmlRetResultSearch.SelectSingleNode("orderResponse/mailno") as XmlElement;
                                            if (mailno != null)
                                                mailnoValue = mailno.InnerXml.Trim();
                                            XmlElement originCode = xmlRetResultSearch.SelectSingleNode("orderResponse/originCode") as XmlElement;
                                            if (originCode != null)
                                                originCodeValue = originCode.InnerXml.Trim();
                                            XmlElement destCode = xmlRetResultSearch.SelectSingleNode("orderResponse/destCode") as XmlElement;
                                            if (destCode != null)
                                                destCodeValue = destCode.InnerXml.Trim();
                                        }
                                        catch (Exception ex)
                                        {
                                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "订单编号为【" + row["订单编号"].ToString() + "】请求顺丰查询接口异常", ex.Message.ToString());
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed request or an unparsable reply is logged, and the row still reaches
                    // orderTable through the finally block.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "订单编号为【" + row["订单编号"].ToString() + "】请求顺丰获取快递单号接口异常", ex.Message.ToString());
                }
                finally
                {
                    // Runs for every row that entered the try: the source row is updated in place
                    // and a copy of its values is appended to orderTable, with empty strings where
                    // no number was obtained.
                    row["订单编号"] = tid;
                    //快递单号赋值
                    row["快递单号"] = mailnoValue;
                    row["原寄地代码"] = originCodeValue;
                    row["目的地代码"] = destCodeValue;
                    orderTable.Rows.Add(row.ItemArray);
                }
            }
        }
        /// <summary>
        /// 多线程批量获取快递单
        /// </summary>
        private void AssignedNum(object state)
        {
            // Each thread takes rows by pre-incrementing the shared currentIndex under the lock,
            // so each index goes to one thread; a thread returns once the index passes the last
            // row.
            while (currentIndex < dataRows.Count)
            {
                DataRow row = null;
                lock (locker)
                {
                    currentIndex++;
                    if (currentIndex >= dataRows.Count)
                    {
                        return;
                    }
                    row = dataRows[currentIndex];
                }
                if (orderTable.Rows.Count == 0)
                    this.orderTable = row.Table.Clone();
                string context = BuildContext(row);
                if (string.IsNullOrEmpty(context))
                    return;
                LogManager.WriteOperateLog("订单编号为【" + row["订单编号"].ToString() + "】,请求上传订单信息接口的报文:", HideCheckword(context), AppConfiger.LogsDir + "\\SF");
                string tid = row["订单编号"].ToString();
                //返回参数
                string mailnoValue = string.Empty;
                string originCodeValue = string.Empty;
                string destCodeValue = string.Empty;
                try
                {
                    string retResult = string.Empty;
                    // Both HTTP calls are made while holding the static lock, so requests from all
                    // threads go out one at a time.
                    lock (locker)
                    {
                        retResult = HttpClientUtility.AssignedNumSF(requestUrl, context, sfPassword);
                    }
                    if (!string.IsNullOrEmpty(retResult))
                    {

                        LogManager.WriteOperateLog("订单编号为【" + row["订单编号"].ToString() + "】,请求上传订单信息接口的返回结果:", retResult, AppConfiger.LogsDir + "\\SF");
                        XmlDocument xmlRetResult = new XmlDocument();
                        xmlRetResult.XmlResolver = null;
                        xmlRetResult.LoadXml(retResult);
                        XmlElement result = xmlRetResult.SelectSingleNode("orderResponse/result") as XmlElement;
                        if (result != null)
                        {
                            if (result.InnerXml.Equals("1"))
                            {
                                XmlElement mailno = xmlRetResult.SelectSingleNode("orderResponse/mailno") as XmlElement;
                                if (mailno != null)
                                    mailnoValue = mailno.InnerXml.Trim();
                                XmlElement originCode = xmlRetResult.SelectSingleNode("orderResponse/originCode") as XmlElement;
                                if (originCode != null)
                                    originCodeValue = originCode.InnerXml.Trim();
                                XmlElement destCode = xmlRetResult.SelectSingleNode("orderResponse/destCode") as XmlElement;
                                if (destCode != null)
                                    destCodeValue = destCode.InnerXml.Trim();
                            }
                            else
                            {
                                //如果上面获取单号失败
                                string orderid = AppConfiger.DBUserName + row["订单编号"].ToString();
                                string retResultSearch = string.Empty;
                                lock (locker)
                                {
                                    retResultSearch = HttpClientUtility.GetSFResult(searchUrl, orderid, sfPassword);
                                }
                                LogManager.WriteOperateLog("订单编号为【" + row["订单编号"].ToString() + "】,请求顺丰查询接口返回结果:", retResultSearch, AppConfiger.LogsDir + "\\SF");
                                if (string.IsNullOrEmpty(retResultSearch))
                                    continue;
                                XmlDocument xmlRetResultSearch = new XmlDocument();
                                xmlRetResultSearch.XmlResolver = null;
                                xmlRetResultSearch.LoadXml(retResultSearch);
                                XmlElement resultSearch = xmlRetResultSearch.SelectSingleNode("orderResponse/result") as XmlElement;
                                if (resultSearch == null)
                                    continue;
                                if (!string.IsNullOrEmpty(resultSearch.InnerXml))
                                {

                                    if (resultSearch.InnerXml.Equals("1"))
                                    {
                                        try
                                        {
                                            XmlElement mailno = xmlRetResultSearch.SelectSingleNode("orderResponse/mailno") as XmlElement;
                                            if (mailno != null)
                                                mailnoValue = mailno.InnerXml.Trim();
                                            XmlElement originCode = xmlRetResultSearch.SelectSingleNode("orderResponse/originCode") as XmlElement;
                                            if (originCode != null)
                                                originCodeValue = originCode.InnerXml.Trim();
                                            XmlElement destCode = xmlRetResultSearch.SelectSingleNode("orderResponse/destCode") as XmlElement;
                                            if (destCode != null)
                                                destCodeValue = destCode.InnerXml.Trim();
                                        }
                                        catch (Exception ex)
                                        {
                                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "订单编号为【" + row["订单编号"].ToString() + "】请求顺丰查询接口异常", ex.Message.ToString());
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\SF", "订单编号为【" + row["订单编号"].ToString() + "】请求顺丰获取快递单号接口异常", ex.Message.ToString());
                }
                finally
                {
                    row["订单编号"] = tid;
                    //快递单号赋值
                    row["快递单号"] = mailnoValue;
                    row["原寄地代码"] = originCodeValue;
                    row["目的地代码"] = destCodeValue;
                    // Rows are added to orderTable under the same lock because DataTable writes
                    // are not thread-safe.
                    lock (locker)
                    {
                        orderTable.Rows.Add(row.ItemArray);
                    }
                }
                // state must be a MutipleThreadResetEvent; SetOne is signalled once for each row
                // that reaches this point.
                MutipleThreadResetEvent eventX = state as MutipleThreadResetEvent;
                eventX.SetOne();
            }
        }

        /// <summary>
        /// 日志中隐藏校验码
        /// </summary>
        private string HideCheckword(string text)
        {
            // Null or empty text, or an unset check word, is returned unchanged.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(sfPassword))
                return text;
            // Every occurrence is replaced, so the check word is masked in the checkword element
            // and anywhere else it appears.
            return text.Replace(sfPassword, "******");
        }

        /// <summary>
        /// 获取接口地址
        /// </summary>
        /// <param name="isFixedIP">0内网 1外网</param>
        /// <returns></returns>
        private DataTable GetInterfaceTable(string isFixedIP)
        {
            DataSet ds = new DataSet();
            string errorMsg = string.Empty;
            // A new business-layer object is made on every call and kept in preBll for the batch
            // updates in ExecAssignedNum.
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                // Asks for the interface rows of this express type and of the network type passed
                // in, "0" or "1".
                string StrResquest = "[##]'express','" + ExpressType.SF + "'";
                StrResquest += "[##]'type','" + isFixedIP + "'";
                ds = preBll.GetWT_USR_T2014_14(StrResquest, out errorMsg);
                // An error is only logged; the method still checks whatever set came back.
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\SF", "顺丰获取接口信息", errorMsg);
                }
            }
            // Only table 1 of the result is used; a null set or a set with fewer than two tables
            // yields null.
            if (ds != null && ds.Tables.Count > 1)
                return ds.Tables[1];
            else
                return null;
        }
        /// <summary>
        /// 验证类
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string ValidateFiled(DataTable dt)
        {
            // Messages for all rows and all failed checks go into one string; an empty string
            // means every row passed.
            string errorMessage = string.Empty;
            // A null or empty table produces no message.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Every check trims the value first, so a field holding only whitespace counts
                    // as empty.
                    if (string.IsNullOrEmpty(row["订单编号"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    if (string.IsNullOrEmpty(row["发件人姓名"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在发件人为空！";
                    }
                    else
                    {
                        // The 30- and 150-character limits checked here are the same lengths
                        // BuildContext passes to StringCode.SubString for these fields.
                        if (row["发件人姓名"].ToString().Trim().Length > 30)
                        {
                            errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在发件人超过30个字符！";
                        }
                    }
                    if (string.IsNullOrEmpty(row["发件人地址"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在发件人地址为空！";
                    }
                    else if (row["发件人地址"].ToString().Trim().Length > 150)
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在发件人地址超过150个字符！";
                    }
                    if (string.IsNullOrEmpty(row["收货人"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收货人为空！";
                    }
                    else if (row["收货人"].ToString().Trim().Length > 30)
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收货人超过30个字符！";
                    }
                    // Either a phone or a mobile number is enough, for the sender and for the
                    // receiver alike.
                    if (string.IsNullOrEmpty(row["发件人电话"].ToString().Trim()) && string.IsNullOrEmpty(row["发件人手机"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在发件人电话和手机都为空！";
                    }
                    if (string.IsNullOrEmpty(row["买家地址"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收货人地址为空！";
                    }
                    else if (row["买家地址"].ToString().Trim().Length > 150)
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收货人地址超过150个字符！";
                    }
                    if (string.IsNullOrEmpty(row["电话"].ToString().Trim()) && string.IsNullOrEmpty(row["手机"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收件人电话和手机都为空！";
                    }
                    // A missing sender province or city is reported with the shop name from 店名,
                    // pointing the user to the shop settings.
                    if (string.IsNullOrEmpty(row["寄件人省"].ToString().Trim()) || string.IsNullOrEmpty(row["寄件人市"].ToString().Trim()))
                    {
                        errorMessage +=string.Format("订单编号：{0}请在店铺设置中将【{1}】店铺的发件省市设置为市一级!",row["订单编号"].ToString().Trim(),Convert.ToString(row["店名"]));
                    }
                    if (string.IsNullOrEmpty(row["省"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(row["市"].ToString().Trim()))
                    {
                        errorMessage += "订单编号：" + row["订单编号"].ToString().Trim() + "订单【" + row["订单编号"].ToString() + "】中存在收货人市为空！";
                    }
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Builds one tporder XML message for a row and returns an empty string only when row is
        /// null.
        /// </summary>
        private string BuildContext(DataRow row)
        {
            StringBuilder strXml = new StringBuilder();
            if (row == null)
                return strXml.ToString();
            // Elements go in a fixed order: order id prefixed with the database user name, sender
            // block, receiver block, cargo, product type, check word, pay method, then the
            // optional services.
            strXml.Append("<tporder>");
            //订单号
            strXml.AppendFormat("<orderid>{0}</orderid>", AppConfiger.DBUserName + row["订单编号"].ToString());
            //快件类型
            strXml.AppendFormat("<apply_type>{0}</apply_type>", "010");
            //月结账号
            strXml.AppendFormat("<j_custid>{0}</j_custid>", sfNumber);
            //寄件单位名称
            strXml.AppendFormat("<j_company>{0}</j_company>", "个人");
            //寄件人姓名
            strXml.AppendFormat("<j_contact>{0}</j_contact>", SecurityElement.Escape(StringCode.SubString(row["发件人姓名"].ToString(),30)));
            //寄件人邮编
            strXml.AppendFormat("<j_postcode>{0}</j_postcode>", StringCode.SubString(row["发件人邮编"].ToString(), 10));
            //寄件人电话
            strXml.AppendFormat("<j_tel>{0}</j_tel>", SecurityElement.Escape(StringCode.SubString(row["发件人电话"].ToString(), 20)));
            //寄件人手机号码
            strXml.AppendFormat("<j_mobile>{0}</j_mobile>", SecurityElement.Escape(StringCode.SubString(row["发件人手机"].ToString(), 20)));
            //寄件人省-[必填(省直辖市)]
            strXml.AppendFormat("<j_province>{0}</j_province>", StringCode.SubString(row["寄件人省"].ToString(), 30));
            //寄件人市[必填]
            strXml.AppendFormat("<j_city>{0}</j_city>", StringCode.SubString(row["寄件人市"].ToString(), 100));
            //寄件人县
            strXml.AppendFormat("<j_county>{0}</j_county>", StringCode.SubString(row["寄件人县"].ToString(), 30));
            //寄件人地址
            strXml.AppendFormat("<j_address>{0}</j_address>", StringCode.ReplaceString(StringCode.SubString(row["发件人地址"].ToString(), 150)));


            //收件单位名称
            strXml.AppendFormat("<d_company>{0}</d_company>", "个人");
            //收件人姓名[必填]
            strXml.AppendFormat("<d_contact>{0}</d_contact>", SecurityElement.Escape(StringCode.SubString(row["收货人"].ToString(), 30)));
            //收件人邮编
            strXml.AppendFormat("<d_postcode>{0}</d_postcode>", StringCode.SubString(row["邮政编码"].ToString(), 10));
            //收件人电话
            strXml.AppendFormat("<d_tel>{0}</d_tel>", SecurityElement.Escape(StringCode.SubString(row["电话"].ToString(), 20)));
            //收件人手机
            strXml.AppendFormat("<d_mobile>{0}</d_mobile>", SecurityElement.Escape(StringCode.SubString(row["手机"].ToString(), 20)));
            //收件人省-[必填(省直辖市)]
            strXml.AppendFormat("<d_province>{0}</d_province>", StringCode.SubString(row["省"].ToString(), 30));
            //收件人市-[必填]
            strXml.AppendFormat("<d_city>{0}</d_city>", StringCode.SubString(row["市"].ToString(), 100));
            //收件人县-[非必填]
            strXml.AppendFormat("<d_county>{0}</d_county>", StringCode.SubString(row["县"].ToString(), 30));
            //收件人地址
            strXml.AppendFormat("<d_address>{0}</d_address>", StringCode.ReplaceString(StringCode.SubString(row["买家地址"].ToString(), 150)));
            //托寄物集合cargo开始
            strXml.Append("<cargoItems>");

            // A single cargo entry is sent; an empty product name is replaced by a fixed default
            // before the length cap is applied.
            strXml.AppendFormat("<cargo><cargo_name>{0}</cargo_name></cargo>", StringCode.ReplaceString(StringCode.SubString(row["商品名称"].ToString()=="" ? "托寄物品" : row["商品名称"].ToString(), 100)));

            //托寄物集合cargo结束
            strXml.Append("</cargoItems>");
            //快件产品类别
            strXml.AppendFormat("<express_type>{0}</express_type>", businessType);

            //顺丰登录校验码
            strXml.AppendFormat("<checkword>{0}</checkword>", sfPassword);

            //付费方式
            strXml.AppendFormat("<pay_method>{0}</pay_method>", SFPayMethod);

            //是否有代收货款或保价
            if (row.Table.Columns.Contains("保价") || Convert.ToString(row["交易状态"]) == "11")
            {
                //特服申请信息
                strXml.Append("<services>");
              
                // The services element is opened when the table has a 保价 column or 交易状态 is "11",
                // so it can stay empty when the column exists but insurance is off; status "11"
                // adds a collection item with the 代收货款 amount and sfNumber as the receiving
                // account.
                if (Convert.ToString(row["交易状态"]) == "11")
                {
                    #region 代收货款
                    strXml.Append("<item>");
                    //特服服务名称
                    strXml.AppendFormat("<service_name>{0}</service_name>", "代收货款");
                    //特服对应的参数：如特服名称为“保价“其参数为保价金额，不能缺少
                    strXml.AppendFormat("<attribute1>{0}</attribute1>", Convert.ToString(row["代收货款"]));
                    //代收货款收款方账号
                    strXml.AppendFormat("<attribute2>{0}</attribute2>", sfNumber);
                    strXml.Append("</item>");
                    #endregion
                }
                if (row.Table.Columns.Contains("保价"))
                {
                    // Insurance is on when 保价 reads "true" in any letter case, or "1".
                    if (row["保价"].ToString().ToLower().Equals("true") || row["保价"].ToString().Equals("1"))
                    {
                        // The insured amount is price minus freight, with 成交价格 as the price when
                        // 流水号 exists and 订单总金额 otherwise; e.g. 120.5 and 10 give 110.5, and
                        // float.Parse throws on empty or non-numeric text.
                        if (row.Table.Columns.Contains("流水号"))
                        {
                            //截止2013-06-28顺丰保价规则变为，保价额=成交价-运费
                            float bjValue = float.Parse(row["成交价格"].ToString()) - float.Parse(row["运费"].ToString());
                            // sfBj holds the amount as text for the attribute1 element.
                            sfBj = Convert.ToString(bjValue);
                            #region 保价
                            strXml.Append("<item>");
                            //特服服务名称
                            strXml.AppendFormat("<service_name>{0}</service_name>", "保价");
                            //特服對應的參數：如特服名称为“保价“其参数为保价金额，不能缺少
                            strXml.AppendFormat("<attribute1>{0}</attribute1>", sfBj);
                            strXml.Append("</item>");
                            #endregion
                        }
                        else
                        {
                            //截止2013-06-28顺丰保价规则变为，保价额=成交价-运费
                            float bjValue = float.Parse(row["订单总金额"].ToString()) - float.Parse(row["运费"].ToString());
                            sfBj = Convert.ToString(bjValue);
                            #region 保价
                            strXml.Append("<item>");
                            //特服服务名称
                            strXml.AppendFormat("<service_name>{0}</service_name>", "保价");
                            //特服對應的參數：如特服名称为“保价“其参数为保价金额，不能缺少
                            strXml.AppendFormat("<attribute1>{0}</attribute1>", sfBj);
                            strXml.Append("</item>");
                            #endregion
                        }
                    }
                }
                // Closes the services block, which is opened only inside the outer condition.
                strXml.Append("</services>");
            }
            strXml.AppendFormat("</tporder>");
            return strXml.ToString();
        }
        #endregion
    }
}
