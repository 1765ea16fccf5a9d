/*
 * Requests waybill numbers from a remote service for a batch of orders, records them through
 * PreHandlePreassignedNumBLL, and then submits the orders in groups of 20 so that each order is
 * bound to one number. IsValidateCaptcha has to run first, because it stores the account name and
 * key sent with every HttpClientUtility.AssignedNumZTO call. ExecAssignedNum resets the shared
 * static PreassignedNumResult, validates the order rows and asks SelectLocalNumDataSet how many
 * numbers are held locally. It then either binds local numbers through jsonVoidNumCreate or
 * applies for the shortfall and hands the reply to jsonVoidNum; the branch that skips local stock
 * applies for every row and goes through applyAndCreate. Addresses come from GetInterfaceTable,
 * where row 0 is the apply address and row 1 the create address, and results accumulate in
 * PreassignedNumResult.SuccessCount and PreassignedNumResult.ResultTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeldeNix;
using System.Data;
using MeldeNix.Server.BLL;
using MeldeNix.Server.DAL;
using System.Data.OleDb;

namespace QuariRia
{
    /// <summary>
    /// 中通预分配单号
    /// </summary>
    public class ZTOPreassignedNum : IExpressPreassigned
    {
        #region _私有变量_
        /// <summary>
        /// Account name copied from the "name" column by IsValidateCaptcha and sent as the first
        /// credential on every apply and create request. It stays empty if that method was not
        /// called or rejected the row.
        /// </summary>
        private string customerCode = string.Empty;
        /// <summary>
        /// Key copied from the "pwd" column by IsValidateCaptcha and sent together with
        /// customerCode on every request.
        /// </summary>
        private string customerKey = string.Empty;
        /// <summary>
        /// Shared business-layer instance that GetInterfaceTable, SelectLocalNumDataSet,
        /// jsonVoidNum and applyAndCreate each replace with a new one. jsonVoidNumCreate creates
        /// none and uses whichever instance those earlier calls left here.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        #endregion

        #region _公有方法_
        /// <summary>
        /// 验证参数合法性
        /// </summary>
        /// <param name="row">用户信息的DataRow</param>
        /// <param name="errMessage">返回错误信息</param>
        /// <returns>如果合法返回真，不合法返回false</returns>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            // An out parameter must be assigned on every path; an empty message means the row was
            // accepted.
            errMessage = string.Empty;
            // A null row means no logistics configuration was found. The stored credentials keep
            // any values from an earlier call.
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }

            // DBNull and blank text both become an empty string through ToString, so an empty
            // value in either column rejects the row. A row without a "name" or "pwd" column
            // throws from the indexer instead.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }
            // Credentials are stored only after both checks pass, so a rejected row leaves
            // credentials from an earlier call untouched.
            customerCode = row["name"].ToString();
            customerKey = row["pwd"].ToString();
            return true;
        }

        /// <summary>
        /// 执行预分配单号
        /// </summary>
        /// <param name="dt">订单的数据集</param>
        /// <param name="expressType">物流公司编号</param>
        /// <param name="logicsType">物流公司类型</param>
        /// <param name="PayMethod">支付方式</param>
        /// <param name="lup_express">配送方式</param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType,string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            // PreassignedNumResult is static and shared, so the count and table are reset before
            // any work. The batch loops in jsonVoidNum, jsonVoidNumCreate and applyAndCreate add
            // to them, and the caller reads them after this method returns.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            #region 参数验证思路

            // ValidateFiled returns the problems of all rows joined together. Any text stops the
            // run before the database or the remote service is touched.
            errorMsg = ValidateFiled(dt);
            if (!string.IsNullOrEmpty(errorMsg)) return;
            string ReturnNumLS = string.Empty, ReturnMAX = string.Empty, returnNums = string.Empty;
            
            #endregion

            // With local numbers selected and bz "0", the reply has the form "count,lastNumber",
            // taken from the first row of the second result table. Without local numbers the call
            // performs the whole apply-and-create run itself and returns an empty string.
            returnNums = SelectLocalNumDataSet(dt, expressType, logicsType, PayMethod, SelectLocalNum, lup_express, "0");
            // An empty reply means the other path has already done all the work, so the method
            // ends without an error message and the results are in PreassignedNumResult.
            if (string.IsNullOrEmpty(returnNums))
            {
                errorMsg = string.Empty;
                return;
            }
            // Splits at the first comma: for "15,7001" ReturnNumLS is "15" and ReturnMAX is
            // "7001".
            ReturnNumLS = returnNums.Substring(0, returnNums.IndexOf(','));
            ReturnMAX = returnNums.Substring(returnNums.IndexOf(',') + 1, returnNums.Length - returnNums.IndexOf(',') - 1);
            // When enough numbers are held locally, for example 15 stored against 12 orders, a
            // second call with bz "1" binds local numbers to every order. Its reply becomes the
            // error message, and an empty reply means no error.
            if (System.Convert.ToInt32(ReturnNumLS) != 0 && System.Convert.ToInt32(ReturnNumLS) >= dt.Rows.Count)
            {
                errorMsg = SelectLocalNumDataSet(dt, expressType, logicsType, PayMethod, SelectLocalNum, lup_express, "1");
                return;
            }
#region
            // Only the shortfall is requested: 12 orders with 5 local numbers ask for 7, and 0
            // local numbers ask for all 12. jsonVoidNum later expects the save call to return one
            // number per order.
            int ApplyNum = dt.Rows.Count - System.Convert.ToInt32(ReturnNumLS);
            DataTable table = GetInterfaceTable();//取接口地址
            #region
            string applyUrl = string.Empty, createUrl = string.Empty;
            // Addresses are read only when exactly two rows come back. Otherwise both stay empty
            // and the request is sent with an empty address.
            if (table != null && table.Rows.Count == 2)
            {
                applyUrl = table.Rows[0]["接口地址"].ToString();//申请接口
                createUrl = table.Rows[1]["接口地址"].ToString();//创建 、取消接口
            }
            #endregion
            try
            {
                string ApplyPartem = string.Empty,strResult=string.Empty;
                // ReturnMAX is sent as "lastno", and the requested count is sent as "number".
                ApplyPartem = JsonApplyNum(ApplyNum,ReturnMAX);
                // The final argument is "0" with the apply address here and "1" with the create
                // address in the batch methods.
                strResult = HttpClientUtility.AssignedNumZTO(applyUrl, ApplyPartem, customerCode, customerKey, "0");
                // Success is a case-insensitive substring test for "true" anywhere in the reply,
                // not a parse of it.
                if (strResult.ToLower().Contains("true"))
                {

                    LogManager.WriteOperateLog("请求中通接口,获取快递单号的报文:", ApplyPartem, AppConfiger.LogsDir + "\\ZTO");

                    LogManager.WriteOperateLog("请求中通接口,获取快递单号的返回结果:", strResult, AppConfiger.LogsDir + "\\ZTO");
                    // jsonVoidNum parses the returned numbers, saves them and creates the orders
                    // in batches of 20. Its outcome shows only in PreassignedNumResult and the
                    // logs, never in errorMsg.
                    jsonVoidNum(createUrl, dt, strResult, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
                }
                else
                {
                    // Set only for a reply without "true". An exception below is logged but leaves
                    // errorMsg empty.
                    errorMsg = "申请失败，请查看日志信息！";
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "请求中通服务接口:获取快递单号", strResult);
                }
            }
            catch (Exception readEx)
            {
                // Catches exceptions from the request and from the batches inside jsonVoidNum.
                // Batches recorded before the exception stay counted in PreassignedNumResult.
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "请求中通服务接口:获取快递单号", readEx.Message);
            }
#endregion
        }

        #endregion
        /// <summary>
        /// Loads the interface addresses from the business layer. ExecAssignedNum and
        /// SelectLocalNumDataSet read the apply address from row 0 and the create address from row
        /// 1.
        /// </summary>
        private DataTable GetInterfaceTable()
        {
            DataSet outDs = new DataSet();
            string errorMessage = string.Empty;

            // A new instance replaces the shared preBll field on every call, so the null check
            // below always succeeds.
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                // The filter text is passed as it stands to GetWT_USR_T2014_14, and its format is
                // defined by that layer.
                string whereStr = "[##]'express','ZTO'";
                outDs = preBll.GetWT_USR_T2014_14(whereStr, out errorMessage);
                // A reported error is only logged; the returned DataSet is still examined below.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\ZTO", "中通获取接口信息", errorMessage);
                }
            }
            // The interface addresses are in the second table of the result. null is returned when
            // it is absent, and the caller that reads the second row unchecked then fails.
            if (outDs != null && outDs.Tables.Count > 1) return outDs.Tables[1];
            else return null;
        }
        /// <summary>
        /// 验证参数合法性
        /// </summary>
        /// <param name="dt">所有订单的数据集</param>
        /// <returns>正确参数返回string为空，错误参数返回错误信息</returns>
        private string ValidateFiled(DataTable dt)
        {
            // Messages are appended without separators, each prefixed with its order number, so
            // one call reports every bad row. An empty result means valid, and a null or empty
            // table also returns empty.
            string result = string.Empty;
            // One helper instance serves all rows; only mobile numbers are format-checked with it.
            RegexParameterHelper regex = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Built before the checks so that each message names its order. For an empty
                    // order number the prefix ends right after the colon.
                    string errmsg = "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim();
                    if (string.IsNullOrEmpty(dt.Rows[i]["订单编号"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在订单编号为空！";
                    }
                    // Sender province, city and county must all be set. The message names the shop
                    // from the "店名" column so that its settings can be corrected.
                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人省"].ToString().Trim()) ||
                        string.IsNullOrEmpty(dt.Rows[i]["寄件人市"].ToString().Trim()) ||
                        string.IsNullOrEmpty(dt.Rows[i]["寄件人县"].ToString().Trim()))
                    {
                        result = result + errmsg + string.Format("请在店铺设置中将【{0}】店铺的发件省市设置为区/县一级!", Convert.ToString(dt.Rows[i]["店名"]));
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人地址"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在发件人地址为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["收货人"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在收货人为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["省"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["市"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在收货人市为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[i]["买家地址"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在收货人地址为空！";
                    }

                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人姓名"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在发件人为空！";
                    }
                    // At least one sender contact is required. When one is present, only a
                    // non-empty mobile is format-checked, so a landline alone passes, and so does
                    // an empty mobile with a landline.
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()) &&
                        string.IsNullOrEmpty(dt.Rows[i]["发件人电话"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在发件人手机与电话都为空！";
                    }
                    else
                    {
                        if (!regex.CheckPhoneNumber(dt.Rows[i]["发件人手机"].ToString().Trim()) &&
                            !string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()))
                        {
                            result = result + errmsg + "订单中存在发件人手机格式不正确！";
                        }
                    }
                    // The recipient follows the same rule: an empty mobile with a landline passes,
                    // but a malformed mobile fails even when a landline is present.
                    if (string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()) &&
                        string.IsNullOrEmpty(dt.Rows[i]["电话"].ToString().Trim()))
                    {
                        result = result + errmsg + "订单中存在收件人手机和电话都为空！";
                    }
                    else
                    {
                        if (!regex.CheckPhoneNumber(dt.Rows[i]["手机"].ToString().Trim()) &&
                            !string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()))
                        {
                            result = result + errmsg + "订单中存在收件人手机格式不正确！";
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Works in one of two modes chosen by SelectLocalNum. With local numbers it either reports
        /// the local stock (bz "0") or binds local numbers to every order (any other bz). Without
        /// local numbers it ignores bz and runs the whole apply, save and create cycle.
        /// </summary>
        private string SelectLocalNumDataSet(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, string bz)
        {

            if (SelectLocalNum)
            {
                string result = string.Empty;

                DataSet inDS = new DataSet();
                DataTable tmpDT = new DataTable();
                // The rows go in as a copy because a DataTable can belong to only one DataSet, and
                // dt may already have one; adding dt itself would throw.
                tmpDT = dt.Copy();
                inDS.Tables.Add(tmpDT);
                preBll = new PreHandlePreassignedNumBLL();
                // bz is passed on to UpdateWT_USR_T2014_30 to select its work, and its error text
                // arrives in result.
                DataSet resultDS = preBll.UpdateWT_USR_T2014_30(inDS, expressType, logicsType, PayMethod, bz, lup_express, out result);
                if (bz == "0")
                {
                    // The reply format that ExecAssignedNum splits is the local count, a comma,
                    // then the "单号" value, for example "15,7001".
                    return resultDS.Tables[1].Rows[0]["本地数量"].ToString() + "," + resultDS.Tables[1].Rows[0]["单号"].ToString();
                }
                #region
                // From here on bz is not "0". A business-layer error is logged and returned as the
                // caller's error message.
                if (!string.IsNullOrEmpty(result))
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "本地获取号源", result);
                    return result;
                }
                #region 读取本地号数的方法
                else if (PreassignedNumResult.ResultTable.Columns.Count == 1)
                {
                    // When the shared result table has exactly one column, the "订单编号" value of its
                    // first row is returned as the message, or an empty string if that value is
                    // blank.
                    result = PreassignedNumResult.ResultTable.Rows[0]["订单编号"].ToString();
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                    return "";
                }
                #endregion

                #endregion

                #region
                DataTable table = GetInterfaceTable();//取接口地址
                #region
                string createUrl = string.Empty;
                // Only the create address is needed here, because binding local numbers makes no
                // apply request.
                createUrl = table.Rows[1]["接口地址"].ToString();//创建接口
                #endregion
                #endregion
                // The second result table holds the local numbers. They are used only when there
                // is exactly one per order, paired by position in jsonVoidNumCreate.
                if (resultDS.Tables.Count >= 2 && resultDS.Tables[1].Rows.Count > 0)
                {
                    DataTable UpdateResultData = resultDS.Tables[1];
                    if (dt.Rows.Count == UpdateResultData.Rows.Count)
                    {
                        // Row j of dt gets the number in row j of UpdateResultData.
                        jsonVoidNumCreate(createUrl, dt, UpdateResultData, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
                        return "";
                    }
                    else
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "EDB本地创建订单返回结果：", "本地号数与申请号数不一致");
                }
                else
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "EDB本地创建订单返回结果：", "本地号源返回不足，请重试");
                // Every outcome without a business-layer error returns empty, so ExecAssignedNum
                // reports no error even when numbers were short; only the log shows it.
                return "";
            }
            else
            {
                string result = string.Empty, strResult = string.Empty;

                DataSet inDS = new DataSet();
                DataTable tmpDT = new DataTable();
                // Copied into a new DataSet for the same reason as in the local branch.
                tmpDT = dt.Copy();
                inDS.Tables.Add(tmpDT);

                preBll = new PreHandlePreassignedNumBLL();
                // bz is always "0" here, only to read the last number from "单号" in the second
                // result table, which becomes "lastno" in the request.
                DataSet resultDS = preBll.UpdateWT_USR_T2014_30(inDS, expressType, logicsType, PayMethod, "0", lup_express, out result);
                string StrMAX = resultDS.Tables[1].Rows[0]["单号"].ToString();

                DataTable table = GetInterfaceTable();//取接口地址
                #region
                string applyUrl = string.Empty, createUrl = string.Empty;
                // Same two-row rule for the addresses as in ExecAssignedNum.
                if (table != null && table.Rows.Count == 2)
                {
                    applyUrl = table.Rows[0]["接口地址"].ToString();//申请接口
                    createUrl = table.Rows[1]["接口地址"].ToString();//创建 、取消接口
                }

                string ApplyPartem = string.Empty;
                // Nothing is taken from local stock on this path, so one number is requested per
                // order, for example 12 for 12 orders.
                int intApplyNum = dt.Rows.Count;
                ApplyPartem = JsonApplyNum(intApplyNum, StrMAX);
                // Credentials come from IsValidateCaptcha, with "0" as in the apply request of
                // ExecAssignedNum.
                strResult = HttpClientUtility.AssignedNumZTO(applyUrl, ApplyPartem, customerCode, customerKey, "0");
                #endregion
                if (strResult.ToLower().Contains("true"))
                {

                    LogManager.WriteOperateLog("请求中通接口,EDB准备报文:", ApplyPartem, AppConfiger.LogsDir + "\\ZTO");

                    LogManager.WriteOperateLog("请求中通接口,EDB准备报文后的返回结果:", strResult, AppConfiger.LogsDir + "\\ZTO");
                    // applyAndCreate pairs the orders with the numbers parsed from this reply.
                    applyAndCreate(createUrl, dt, strResult, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
                }
                else
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "请求中通接口,EDB准备报文后的返回结果：", strResult);
                }
                // Always empty, which ExecAssignedNum treats as finished without error, so
                // failures on this path reach only the log.
                return "";
            }
           
        }


        /// <summary>
        /// 封装用户json
        /// </summary>
        private string JsonApplyNum(int ApplyNum, string Strg)
        {
            //封装一下参数json
            StringBuilder PackageText = new StringBuilder();

            // Hand-built JSON with both values as strings: 7 and "7001" give
            // {"number":"7","lastno":"7001"}. The values are inserted as they stand.
            PackageText.Append("{");
            PackageText.Append("\"number\"");
            PackageText.Append(":");
            PackageText.Append("\"" + ApplyNum + "\"");
            PackageText.Append(",\"lastno\"");
            PackageText.Append(":");
            PackageText.Append("\"" + Strg + "\"");
            PackageText.Append("}");

            return PackageText.ToString();
        }

        /// <summary>
        /// 把字符串转成订单json
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="DaTable"></param>
        /// <param name="jsonText"></param>
        /// <param name="expressType"></param>
        /// <param name="logicsType"></param>
        /// <param name="PayMethod"></param>
        /// <param name="SelectLocalNum"></param>
        /// <param name="lup_express"></param>
        private void jsonVoidNum(string Url, DataTable DaTable, string jsonText, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express)
        {
            // Keeps the full reply for the log in case no numbers are found.
            string resultJson = jsonText;
            // Takes the text between the first "[" and the first "]", so only the first array in
            // the reply is read; a reply containing ["A1","A2"] leaves "A1","A2".
            jsonText = jsonText.Substring(jsonText.IndexOf("[") + 1, jsonText.IndexOf("]") - jsonText.IndexOf("[") - 1);
            // Splitting on commas and removing double quotes yields A1 and A2. Empty pieces, such
            // as the one left by "[]", are skipped.
            string[] jsonTextS = jsonText.Split(',');
            DataTable table = new DataTable();
            table.Columns.Add("快递单号");
            foreach (string str in jsonTextS)
            {
                DataRow row = table.NewRow();
                if (!string.IsNullOrEmpty(str.Replace("\"", string.Empty)))
                {
                    row["快递单号"] = str.Replace("\"", string.Empty);
                    table.Rows.Add(row);
                }
            }
            if (table.Rows.Count == 0)
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "申请中通运单号返回的结果：", resultJson);
            else
            {
                DataSet inSaveZtoCode = new DataSet();
                inSaveZtoCode.Tables.Add(table);

                string result = string.Empty;

                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    string Msg = DaTable.Rows.Count.ToString();
                    // The parsed numbers are saved with the order count as text. The reply carries
                    // a status message in the "信息" column of table 1 and the numbers to use in
                    // table 2.
                    DataSet outDs = preBll.UpdateWT_USR_T2014_32(inSaveZtoCode, expressType, logicsType, PayMethod, lup_express, Msg, out result);
                    if (string.IsNullOrEmpty(result))
                    {
                        // Success is judged by "成功" appearing in that message.
                        if (outDs.Tables[1].Rows[0]["信息"].ToString().Contains("成功"))
                        {
                            // Table 2 must hold one number per order, because pairing is by
                            // position: row j of DaTable gets row j of table 2. On a mismatch the
                            // absolute difference is logged and nothing is created.
                            if (DaTable.Rows.Count == outDs.Tables[2].Rows.Count)
                            {
                                //把返回的运单号，赋值给订单。
                                // 每次创建20个
                                int num = (int)Math.Ceiling(DaTable.Rows.Count / 20d);
                                //对数据分割成批次
                                Dictionary<int, List<DataRow>> dic = new Dictionary<int, List<DataRow>>();
                                // A single table reused for every batch. It collects the waybill
                                // and order-number pairs sent to UpdateWT_USR_T2014_34.
                                DataTable dtReserve = new DataTable();
                                dtReserve.Columns.Add("快递单号");
                                dtReserve.Columns.Add("订单编号");
                                // num is the count of batches of 20: 45 orders give 3 batches
                                // covering indices 0–19, 20–39 and 40–44.
                                for (int i = 0; i < num; i++)
                                {
                                    DataSet inDS = new DataSet();
                                    // Cleared so that each batch records only its own pairs.
                                    dtReserve.Rows.Clear();
                                    DataRow DaRow = null;
                                    string Waybill = string.Empty, PackageDate = string.Empty, PackageTextAll = string.Empty, resultStr = string.Empty;
                                    List<DataRow> rows = new List<DataRow>();
                                    packageData package = new packageData();
                                    // The loop ends early once the table-2 rows run out, which in
                                    // the last batch can happen before 20.
                                    for (int j = i * 20; j < (i + 1) * 20; j++)
                                    {
                                        if (j < outDs.Tables[2].Rows.Count)
                                        {
                                            DaRow = DaTable.Rows[j];
                                            Waybill = outDs.Tables[2].Rows[j]["快递单号"].ToString();
                                            // Each order becomes one JSON object built by
                                            // packageData.ZTOpackageDatas with its waybill number,
                                            // and the objects are joined by commas.
                                            PackageTextAll = PackageTextAll + package.ZTOpackageDatas(DaRow, Waybill) + ",";
                                            DataRow row = dtReserve.NewRow();
                                            row["快递单号"] = outDs.Tables[2].Rows[j]["快递单号"].ToString();
                                            row["订单编号"] = DaRow["订单编号"].ToString();
                                            dtReserve.Rows.Add(row);
                                        }
                                        else
                                            break;
                                    }
                                    dic[i] = rows;
                                    // Drops the trailing comma and wraps the objects in a JSON
                                    // array.
                                    PackageTextAll = PackageTextAll.Substring(0, PackageTextAll.Length - 1);
                                    PackageTextAll = string.Format("[{0}]", PackageTextAll);
                                    //json数组封装
                                    resultStr = HttpClientUtility.AssignedNumZTO(Url, PackageTextAll, customerCode, customerKey, "1");
                                    // A copy goes into the batch DataSet because dtReserve is
                                    // reused. Adding dtReserve itself would tie it to the first
                                    // DataSet, and the Add in the next batch would throw.
                                    inDS.Tables.Add(dtReserve.Copy());
                                    // Only batches whose reply contains "true" are recorded. A
                                    // failed batch is skipped here without a log, and the loop
                                    // moves on to the next one.
                                    if (resultStr.ToLower().Contains("true"))
                                    {
                                        //将此数据集传入后台预留并写入数据库
                                        DataSet intestResultDS = preBll.UpdateWT_USR_T2014_34(lup_express, inDS, out result);
                                        // Table 2 of the reply lists the pairs that were recorded,
                                        // and its row count is added to SuccessCount.
                                        if (intestResultDS != null && intestResultDS.Tables.Count > 2)
                                        {
                                            if (intestResultDS.Tables[2] != null)
                                            {
                                                if (intestResultDS.Tables[2].Rows.Count > 0)
                                                {
                                                    PreassignedNumResult.SuccessCount += intestResultDS.Tables[2].Rows.Count;
                                                    // After the reset in ExecAssignedNum the table is
                                                    // non-null, so the Merge branch runs. Merge brings
                                                    // in the columns on the first batch and appends rows
                                                    // on later ones.
                                                    if (PreassignedNumResult.ResultTable == null && PreassignedNumResult.ResultTable.Rows.Count < 1)
                                                        PreassignedNumResult.ResultTable = intestResultDS.Tables[2].Copy();
                                                    else
                                                        PreassignedNumResult.ResultTable.Merge(intestResultDS.Tables[2]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For example, 12 orders against 10 numbers log 2.
                                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "EDB申请单号与本地号数差值:", (Math.Abs(DaTable.Rows.Count - outDs.Tables[2].Rows.Count)).ToString());
                            }
                        }
                        else
                        {
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "保存中通申请单号信息:", outDs.Tables[1].Rows[0]["信息"].ToString());
                            // A save that did not report success ends the method before any order
                            // is created.
                            return;
                        }
                    }
                    else
                    {
                        // A business-layer error from the save is logged, and nothing is created.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "申请快递单号信息", result);
                    }
                }
            }
        }


        /// <summary>
        /// 把字符串转成订单json
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="DaTable"></param>
        /// <param name="dt2"></param>
        /// <param name="expressType"></param>
        /// <param name="logicsType"></param>
        /// <param name="PayMethod"></param>
        /// <param name="SelectLocalNum"></param>
        /// <param name="lup_express"></param>
        private void jsonVoidNumCreate(string Url, DataTable DaTable, DataTable dt2, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express)
        {
            //封装批量提交订单的json
            string errorMsg = string.Empty;
            // Binds numbers already held locally (dt2) to orders without an apply request, in the
            // same batches of 20 as jsonVoidNum; 41 orders give 3 batches, the last holding one
            // order. SelectLocalNumDataSet calls this only when dt2 has exactly one row per order.
            int num = (int)Math.Ceiling(DaTable.Rows.Count / 20d);
            Dictionary<int, List<DataRow>> dic = new Dictionary<int, List<DataRow>>();
            DataTable dtReserve = new DataTable();
            dtReserve.Columns.Add("快递单号");
            dtReserve.Columns.Add("订单编号");
            for (int i = 0; i < num; i++)
            {
                DataSet inDS = new DataSet();
                dtReserve.Rows.Clear();
                DataRow DaRow = null;
                string Waybill = string.Empty, PackageDate = string.Empty, PackageTextAll = string.Empty, resultStr = string.Empty;
                List<DataRow> rows = new List<DataRow>();
                packageData package = new packageData();
                for (int j = i * 20; j < (i + 1) * 20; j++)
                {
                    if (j < DaTable.Rows.Count)
                    {
                        DaRow = DaTable.Rows[j];
                        // Pairing is by position: order j takes the waybill number in row j of
                        // dt2.
                        Waybill = dt2.Rows[j]["快递单号"].ToString();
                        PackageTextAll = PackageTextAll + package.ZTOpackageDatas(DaRow, Waybill) + ",";
                        DataRow row = dtReserve.NewRow();
                        row["快递单号"] = dt2.Rows[j]["快递单号"].ToString();
                        row["订单编号"] = DaRow["订单编号"].ToString();
                        dtReserve.Rows.Add(row);
                    }
                    else
                        break;
                }
                dic[i] = rows;
                PackageTextAll = PackageTextAll.Substring(0, PackageTextAll.Length - 1);
                PackageTextAll = string.Format("[{0}]", PackageTextAll);
                //json数组封装
                resultStr = HttpClientUtility.AssignedNumZTO(Url, PackageTextAll, customerCode, customerKey, "1");
                // Copied for the same reason as in jsonVoidNum, because dtReserve is reused across
                // batches.
                inDS.Tables.Add(dtReserve.Copy());
                // The business-layer call below uses the preBll instance left by the earlier calls
                // in SelectLocalNumDataSet and GetInterfaceTable, since this method creates none.
                if (resultStr.ToLower().Contains("true"))
                {
                    //将此数据集传入后台预留并写入数据库
                    DataSet intestResultDS = preBll.UpdateWT_USR_T2014_34(lup_express, inDS, out errorMsg);
                    if (intestResultDS != null && intestResultDS.Tables.Count > 0)
                    {
                        // Recorded pairs in table 2 count as successes. When the reply has fewer
                        // than three tables, the message in table 1 is logged instead.
                        if (intestResultDS.Tables.Count > 2 && intestResultDS.Tables[2] != null)
                        {
                            if (intestResultDS.Tables[2].Rows.Count > 0)
                            {
                                PreassignedNumResult.SuccessCount += intestResultDS.Tables[2].Rows.Count;
                                if (PreassignedNumResult.ResultTable == null && PreassignedNumResult.ResultTable.Rows.Count < 1)
                                    PreassignedNumResult.ResultTable = intestResultDS.Tables[2].Copy();
                                else
                                    PreassignedNumResult.ResultTable.Merge(intestResultDS.Tables[2]);
                            }
                        }
                        else
                        {
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "EDB关联订单返回结果：", intestResultDS.Tables[1].Rows[0]["信息"].ToString());
                        }
                    }
                }
                else
                {
                    // A failed create batch is logged here, unlike in jsonVoidNum, and the loop
                    // continues with the next batch.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "中通创建订单返回结果：", resultStr);
                }
            }              
        }
        /// <summary>
        /// 如果没有预分配号了，就组合创建方法
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="DaTable"></param>
        /// <param name="jsonText"></param>
        /// <param name="expressType"></param>
        /// <param name="logicsType"></param>
        /// <param name="PayMethod"></param>
        /// <param name="SelectLocalNum"></param>
        /// <param name="lup_express"></param>
        private void applyAndCreate(string Url, DataTable DaTable, string jsonText, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express)
        {
            // Used when local numbers are not selected. The numbers just applied for are parsed,
            // saved and bound to orders in batches of 20, in the same way as in jsonVoidNum.
            string resultJson = jsonText;
            jsonText = jsonText.Substring(jsonText.IndexOf("[") + 1, jsonText.IndexOf("]") - jsonText.IndexOf("[") - 1);
            string[] jsonTextS = jsonText.Split(',');
            DataTable table = new DataTable();
            table.Columns.Add("快递单号");
            foreach (string str in jsonTextS)
            {
                DataRow row = table.NewRow();
                if (!string.IsNullOrEmpty(str.Replace("\"", string.Empty)))
                {
                    row["快递单号"] = str.Replace("\"", string.Empty);
                    table.Rows.Add(row);
                }
            }
            // When nothing is parsed, the raw reply is logged and nothing is saved.
            if (table.Rows.Count == 0)
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "申请中通运单号返回的结果：", resultJson);
            else
            {
                DataSet inSaveZtoCode = new DataSet();
                inSaveZtoCode.Tables.Add(table);

                string result = string.Empty;

                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    string Msg = DaTable.Rows.Count.ToString();
                    // Saved with the order count as text, as in jsonVoidNum, and the status comes
                    // back in table 1.
                    DataSet outDs = preBll.UpdateWT_USR_T2014_32(inSaveZtoCode, expressType, logicsType, PayMethod, lup_express, Msg, out result);
                    if (string.IsNullOrEmpty(result))
                    {
                        if (outDs.Tables[1].Rows[0]["信息"].ToString().Contains("成功"))
                        {
                            // Both the count check and the pairing use the numbers parsed from the
                            // reply (table), not the list returned by the save call, so order j
                            // gets the j-th parsed number.
                            if (DaTable.Rows.Count == table.Rows.Count)
                            {
                                #region
                                //每次创建20个
                                int num = (int)Math.Ceiling(DaTable.Rows.Count / 20d);
                                //对数据分割成批次
                                Dictionary<int, List<DataRow>> dic = new Dictionary<int, List<DataRow>>();
                                DataTable dtReserve = new DataTable();
                                dtReserve.Columns.Add("快递单号");
                                dtReserve.Columns.Add("订单编号");
                                // Batches of 20: 20 orders make exactly one batch, while 21 make
                                // two, the second holding one order.
                                for (int i = 0; i < num; i++)
                                {
                                    DataSet inDS = new DataSet();
                                    dtReserve.Rows.Clear();
                                    DataRow DaRow = null;
                                    string Waybill = string.Empty, PackageDate = string.Empty, PackageTextAll = string.Empty, resultStr = string.Empty;
                                    List<DataRow> rows = new List<DataRow>();
                                    packageData package = new packageData();
                                    for (int j = i * 20; j < (i + 1) * 20; j++)
                                    {
                                        if (j < table.Rows.Count)
                                        {
                                            DaRow = DaTable.Rows[j];
                                            Waybill = table.Rows[j]["快递单号"].ToString();
                                            PackageTextAll = PackageTextAll + package.ZTOpackageDatas(DaRow, Waybill) + ",";

                                            DataRow row = dtReserve.NewRow();
                                            row["快递单号"] = table.Rows[j]["快递单号"].ToString();
                                            row["订单编号"] = DaRow["订单编号"].ToString();
                                            dtReserve.Rows.Add(row);
                                        }
                                        else
                                            break;
                                    }
                                    dic[i] = rows;
                                    PackageTextAll = PackageTextAll.Substring(0, PackageTextAll.Length - 1);
                                    PackageTextAll = string.Format("[{0}]", PackageTextAll);
                                    //json数组封装
                                    resultStr = HttpClientUtility.AssignedNumZTO(Url, PackageTextAll, customerCode, customerKey, "1");
                                    // A fresh copy for each batch, because dtReserve is cleared
                                    // and refilled on the next pass.
                                    inDS.Tables.Add(dtReserve.Copy());
                                    // A batch without "true" in its reply is neither recorded nor
                                    // logged, and later batches still run.
                                    if (resultStr.ToLower().Contains("true"))
                                    {
                                        //将此数据集传入后台预留并写入数据库
                                        DataSet intestResultDS = preBll.UpdateWT_USR_T2014_34(lup_express, inDS, out result);
                                        if (intestResultDS != null && intestResultDS.Tables.Count > 2)
                                        {
                                            if (intestResultDS.Tables[2] != null)
                                            {
                                                if (intestResultDS.Tables[2].Rows.Count > 0)
                                                {
                                                    PreassignedNumResult.SuccessCount += intestResultDS.Tables[2].Rows.Count;
                                                    if (PreassignedNumResult.ResultTable == null && PreassignedNumResult.ResultTable.Rows.Count < 1)
                                                        PreassignedNumResult.ResultTable = intestResultDS.Tables[2].Copy();
                                                    else
                                                        PreassignedNumResult.ResultTable.Merge(intestResultDS.Tables[2]);
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // The gap between the order count and the parsed number count is
                                // logged, and no order is created.
                                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "EDB申请单号与本地号数差值:", (Math.Abs(DaTable.Rows.Count - table.Rows.Count)).ToString());
                            }
                        }
                        else
                        {
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "保存中通申请单号信息:", outDs.Tables[1].Rows[0]["信息"].ToString());
                            return;
                        }
                    }
                    else
                    {
                        // Error text from UpdateWT_USR_T2014_32 is logged, and no order is
                        // created.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ZTO", "申请快递单号信息", result);
                    }
                }
            }

        }

    }
}
