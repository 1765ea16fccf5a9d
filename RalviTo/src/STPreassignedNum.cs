/*
 * Requests courier waybill numbers for a table of orders and then registers each order with the
 * remote courier service. Numbers come from a local pool, from the remote apply interface, or from
 * both, depending on the SelectLocalNum flag and on how many local numbers the pool reports.
 * ExecAssignedNum checks the order rows, then routes through SelectLocalNumDataSet and one of
 * jsonVoidNum, jsonVoidNumCreate or applyAndCreate. Those methods pair each order with a number,
 * post the orders in batches of 100 and save each response through PreHandlePreassignedNumBLL.
 * Results build up in the shared PreassignedNumResult counters, and IsValidateCaptcha must run
 * first so the credential fields are filled.
 */
using System;
using System.Collections.Generic;
using MeldeNix;
using MeldeNix.Server.BLL;
using System.Data;
using Newtonsoft.Json;

namespace RalviTo
{
    /// <summary>
    /// Implements IExpressPreassigned. Instance state is limited to the two credential strings and
    /// a business-layer object that each method recreates before use.
    /// </summary>
    public class STPreassignedNum :IExpressPreassigned
    {

        #region 属性
        /// <summary>
        /// Set by IsValidateCaptcha from the row's "name" column. It is sent with every HTTP call
        /// and written into the sendcus and inputperson columns of each outgoing row; until
        /// IsValidateCaptcha succeeds it stays empty.
        /// </summary>
        private string customerCode=string.Empty;
        /// <summary>
        /// Set by IsValidateCaptcha from the row's "name4" column. It is sent with every HTTP call
        /// and written into sendsite and inputsite.
        /// </summary>
        private string customerKey = string.Empty;
        #endregion

        #region 构造函数
        /// <summary>
        /// Reassigned to a new PreHandlePreassignedNumBLL in each method that touches the database,
        /// so no method depends on an instance created by another.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        public STPreassignedNum()
        {
        }
        #endregion

        #region 验证授权跟其他的信息,需要额外的字段,示例如下

        /// <summary>
        /// Checks the configuration row and, on success, stores its two values into customerCode
        /// and customerKey for the later calls. Returns false with a message for a null row or when
        /// either value is blank.
        /// </summary>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            errMessage = string.Empty;
            // A null row means no configuration was found, so the fields are left untouched.
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            // A DBNull cell turns into an empty string through ToString, so a null database value
            // also fails this check. A column missing from the row throws instead.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["name4"].ToString()))
            {
                errMessage = "请检查配送方式的客户名称与网点名称设置是否正确";
                return false;
            }
            // Only reached when both values are non-empty, so the fields never receive a blank
            // value from this method.
            customerCode = row["name"].ToString();
            customerKey = row["name4"].ToString();
            return true;
        }
        #endregion


        #region 申请快递单号接口
        /// <summary>
        /// 申请快递单号接口
        /// </summary>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            // Clears the shared result before any work starts. The batch methods add to
            // SuccessCount and merge into ResultTable, so without this reset totals from an
            // earlier run would carry over.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            // A non-empty result lists every invalid order, and nothing is requested for any order
            // in that case.
            errorMsg = ValidateFiled(dt);
            #region 本地分配号
            if (!string.IsNullOrEmpty(errorMsg))
                return;
            var SelectLocalNumMess = string.Empty;
            var NumS = string.Empty;
            var SelectLocalNumDt = string.Empty;
            // The "0" flag asks SelectLocalNumDataSet only to query the local pool when
            // SelectLocalNum is true. When SelectLocalNum is false, this one call already runs the
            // whole remote apply-and-create flow.
            SelectLocalNumDt = SelectLocalNumDataSet(dt, expressType, logicsType, PayMethod, SelectLocalNum, lup_express, "0");
            // An empty result means either the non-local flow succeeded or there is nothing to act
            // on, so no error is reported.
            if (string.IsNullOrEmpty(SelectLocalNumDt))
            {
                errorMsg = string.Empty;
            }
            else
            {
                // Without local numbering, a non-empty string is the remote service's failure
                // response, and it is passed back as the error.
                if (!SelectLocalNum)
                {
                    errorMsg = SelectLocalNumDt;
                    return;
                }
                // The string has the form "count,numbers". The text before the first comma is the
                // local count and the rest is kept in NumS. For example, "4,A,B,C,D" gives
                // SelectLocalNumMess "4" and NumS "A,B,C,D".
                SelectLocalNumMess = SelectLocalNumDt.Substring(0, SelectLocalNumDt.IndexOf(","));
                NumS = SelectLocalNumDt.Substring(SelectLocalNumDt.IndexOf(",") + 1, SelectLocalNumDt.Length - SelectLocalNumDt.IndexOf(",") - 1);
                // When the pool holds at least as many numbers as there are orders (for example 12
                // for 10 orders), every number comes from the pool. A count of 0 always falls
                // through to the remote request.
                if (Convert.ToInt32(SelectLocalNumMess) != 0 && Convert.ToInt32(SelectLocalNumMess) >= dt.Rows.Count)
                {
                    // The "1" flag makes SelectLocalNumDataSet take the numbers from the pool and
                    // create the orders remotely.
                    errorMsg = SelectLocalNumDataSet(dt, expressType, logicsType, PayMethod, SelectLocalNum, lup_express, "1");
                    if (!string.IsNullOrEmpty(errorMsg))
                        return;
                }
                else
                {
                    // Only this remote branch is wrapped. An exception here is logged and errorMsg
                    // keeps the empty value from validation, so the caller sees no error text.
                    try
                    {
                        #region ST本地创建订单
                        string Json = string.Empty;
                        DataSet Ds = new DataSet();
                        // The copy is handed to jsonVoidNum so the caller's table is not the one
                        // passed on.
                        DataTable Dt = dt.Copy();
                        Ds.Tables.Add(Dt);
                        preBll = new PreHandlePreassignedNumBLL();
                        DataTable dt1 = GetInterfaceTable();
                        string ApplyUrl = string.Empty;
                        string CreatOrderUrl = string.Empty;
                        // The interface table must have exactly two rows: row 0 holds the apply
                        // URL and row 1 the create-order URL. Any other shape leaves both URLs
                        // empty.
                        if (dt1 != null && dt1.Rows.Count == 2)
                        {
                            ApplyUrl = dt1.Rows[0]["接口地址"].ToString();
                            CreatOrderUrl = dt1.Rows[1]["接口地址"].ToString();
                        }
                        string num = string.Empty;
                        string sReturn = string.Empty;
                        // Requests only the shortfall. With 10 orders and 4 local numbers, num is
                        // "6".
                        int NumVoid = dt.Rows.Count - Convert.ToInt32(SelectLocalNumMess);
                        num = NumVoid.ToString();
                        sReturn = HttpClientUtility.AssignedNumST(ApplyUrl, num, customerCode, customerKey, "0");
                        // Any response containing "true" in any letter case counts as success. The
                        // full response is then handed on for parsing.
                        if (sReturn.ToLower().Contains("true"))
                        {
                            LogManager.WriteOperateLog("请求申通接口,EDB准备申请数量:", num, AppConfiger.LogsDir + "\\ST");
                            // Receives the full copy of all input rows, not only the shortfall
                            // count, so jsonVoidNum's row-count check compares against every
                            // order.
                            jsonVoidNum(CreatOrderUrl, Dt, sReturn, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
                        }
                        else
                        { LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通服务接口:获取快递单号", sReturn); }
                        #endregion
                    }
                    catch (Exception exp)
                    {
                        // Only the exception message is logged. No error text goes back to the
                        // caller.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通服务接口:获取快递单号", exp.Message);
                    }
                }
            }
            #endregion 本地分配号
        }

        /// <summary>
        /// 获取网点信息
        /// </summary>
        private DataTable GetInterfaceTable()
        {
            // Loads the interface configuration and returns the second table of the result set, or
            // null when fewer than two tables come back. Callers read row 0 as the apply URL and
            // row 1 as the create-order URL.
            DataSet ds = new DataSet();
            var ExecuteMess = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                // Parameters are passed as one string of [##]-prefixed quoted name/value pairs.
                // The same format is used for the save calls further down.
                string ReturnPar = "[##]'express','ST'";
                ds = preBll.GetWT_USR_T2014_14(ReturnPar, out ExecuteMess);
                if (!string.IsNullOrEmpty(ExecuteMess))
                {
                    // A message from the business layer is only logged. The method still tries to
                    // return whatever data set came back.
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\ST", "申通获取接口信息", ExecuteMess);
                }
            }
            if (ds != null && ds.Tables.Count > 1)
                return ds.Tables[1];
            else
                return null;
        }

        #region 验证网点发件人、收货人等非空以及联系方式格式是否正确。

        /// <summary>
        /// Collects every problem in every row into one string; an empty result means all rows
        /// passed. A null or empty table also yields an empty string, so ExecAssignedNum goes on
        /// with it.
        /// </summary>
        private string ValidateFiled(DataTable dt)
        {
            string errMsg = string.Empty;
            RegexParameterHelper rih = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each message is prefixed with the row's order number so the problems can be
                    // told apart in the joined text.
                    string sFixOrder = "订单编号：" + dt.Rows[i]["订单编号"].ToString().Trim();
                    if (string.IsNullOrEmpty(dt.Rows[i]["订单编号"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在订单编号为空！";
                    // Sender province, city and county must all be present. The message names the
                    // shop from the "店名" column, since the sender address comes from shop
                    // settings.
                    if (string.IsNullOrEmpty(dt.Rows[i]["寄件人省"].ToString().Trim())
                        || string.IsNullOrEmpty(dt.Rows[i]["寄件人市"].ToString().Trim())
                        || string.IsNullOrEmpty(dt.Rows[i]["寄件人县"].ToString().Trim()))
                        errMsg += sFixOrder + string.Format("请在店铺设置中将【{0}】店铺的发件省市设置为区/县一级!", Convert.ToString(dt.Rows[i]["店名"]));
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人地址"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在发件人地址为空！";
                    if (string.IsNullOrEmpty(dt.Rows[i]["收货人"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在收货人为空！";
                    if (string.IsNullOrEmpty(dt.Rows[i]["省"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在收货人省为空！";
                    if (string.IsNullOrEmpty(dt.Rows[i]["市"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在收货人市为空！";
                    if (string.IsNullOrEmpty(dt.Rows[i]["买家地址"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在收货人地址为空！";
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人姓名"].ToString().Trim()))
                        errMsg += sFixOrder + "订单中存在发件人为空！";
                    // At least one of sender mobile or landline is required. Only a non-empty
                    // mobile is format-checked through CheckPhoneNumber; the landline is never
                    // format-checked.
                    if (string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()) && (string.IsNullOrEmpty(dt.Rows[i]["发件人电话"].ToString().Trim())))
                        errMsg += sFixOrder + "订单中存在发件人手机与电话都为空！";
                    else
                    {
                        if ((!rih.CheckPhoneNumber(dt.Rows[i]["发件人手机"].ToString().Trim())) && !string.IsNullOrEmpty(dt.Rows[i]["发件人手机"].ToString().Trim()))
                            errMsg += sFixOrder + "订单中存在发件人手机格式不正确！";
                    }

                    // The receiver follows the same rule as the sender: both empty is an error,
                    // otherwise only a non-empty mobile must pass CheckPhoneNumber.
                    if ((string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()) && (string.IsNullOrEmpty(dt.Rows[i]["电话"].ToString().Trim()))))
                        errMsg += sFixOrder + "订单中存在收件人手机和电话都为空！";
                    else
                    {
                        if ((!rih.CheckPhoneNumber(dt.Rows[i]["手机"].ToString().Trim()))
                            && !string.IsNullOrEmpty(dt.Rows[i]["手机"].ToString().Trim()))
                            errMsg += sFixOrder + "订单中存在收件人手机格式不正确！";
                    }
                }
            }
            return errMsg;
        }

        #endregion

        /// <summary>
        /// Handles the two numbering modes. With SelectLocalNum true, bz "0" returns
        /// "count,numbers" from the pool and bz "1" takes pool numbers and creates the orders. With
        /// SelectLocalNum false, bz is ignored, numbers for all rows are applied for remotely and
        /// the orders are created. An empty return means no error to report.
        /// </summary>
        private string SelectLocalNumDataSet(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, string bz)
        {
            #region 是否本地分配申请单号
            // Local pool branch. Every query goes through UpdateWT_USR_T2014_30 with the bz flag.
            if (SelectLocalNum)
            {
                string ExecuteMess = string.Empty;
                DataSet Ds = new DataSet();
                DataTable Dt = dt.Copy();
                Ds.Tables.Add(Dt);
                preBll = new PreHandlePreassignedNumBLL();
                // The business layer receives a copy of the orders in a new DataSet together with
                // the delivery parameters and the bz flag.
                DataSet NewDs = preBll.UpdateWT_USR_T2014_30(Ds, expressType, logicsType, PayMethod, bz, lup_express, out ExecuteMess);
                if (bz == "0")
                {
                    // For the query pass, the first row of the second table gives the pool count
                    // and numbers. A missing table or row throws here.
                    return NewDs.Tables[1].Rows[0]["本地数量"].ToString() + "," + NewDs.Tables[1].Rows[0]["单号"].ToString();
                }
                // On the assignment pass, a business-layer message is logged and returned as the
                // error.
                if (!string.IsNullOrEmpty(ExecuteMess))
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "本地获取号源", ExecuteMess);
                    return ExecuteMess;
                }
                // If the shared ResultTable has exactly one column at this point, its first row's
                // 订单编号 value is returned as the message, or an empty string if that value is
                // blank.
                if (PreassignedNumResult.ResultTable.Columns.Count == 1)
                {
                    ExecuteMess = PreassignedNumResult.ResultTable.Rows[0]["订单编号"].ToString();
                    if (!string.IsNullOrEmpty(ExecuteMess))
                    {
                        return ExecuteMess;
                    }
                    else
                        return "";
                }
                // Needs a non-null interface table with at least two rows, because row 1's URL is
                // read directly.
                DataTable dt1 = GetInterfaceTable();
                string CreatOrderUrl = dt1.Rows[1]["接口地址"].ToString();
                DataTable dt2 = NewDs.Tables[1];
                // The second table holds the assigned numbers. It must have as many rows as there
                // are orders before creation runs; otherwise the mismatch or the shortage is only
                // logged and an empty string is returned.
                if (NewDs.Tables.Count > 1 && NewDs.Tables[1].Rows.Count > 0)
                {
                    if (dt.Rows.Count == dt2.Rows.Count)
                    {
                        jsonVoidNumCreate(CreatOrderUrl, dt, dt2, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
                        return "";
                    }
                    else
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "EDB本地创建订单返回结果：", "本地号数与申请号数不一致");
                    return "";
                }
                else
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "EDB本地创建订单返回结果：", "本地号源返回不足，请重试");
                return "";
            }
            #endregion 是否本地分配号结束
            #region 是否本地分配申请单号  不使用
            else
            {
                // Remote-only branch. It repeats the URL lookup from ExecAssignedNum.
                string ExecuteMess = string.Empty;
                DataSet Ds = new DataSet();
                DataTable Dt = dt.Copy();
                Ds.Tables.Add(Dt);
                preBll = new PreHandlePreassignedNumBLL();
                DataTable dt1 = GetInterfaceTable();
                string ApplyUrl = string.Empty;
                string CreatOrderUrl = string.Empty;
                if (dt1 != null && dt1.Rows.Count == 2)
                {
                    ApplyUrl = dt1.Rows[0]["接口地址"].ToString();
                    CreatOrderUrl = dt1.Rows[1]["接口地址"].ToString();
                }
                string num = string.Empty;
                string sReturn = string.Empty;
                // Applies for one number per order row, for example "25" for 25 orders.
                int NumVoid = dt.Rows.Count;
                num = NumVoid.ToString();
                sReturn = HttpClientUtility.AssignedNumST(ApplyUrl, num, customerCode, customerKey, "0");
                // Success follows the same case-insensitive "true" substring rule. Both the
                // request size and the raw response are logged before the creation step.
                if (sReturn.ToLower().Contains("true"))
                {
                    LogManager.WriteOperateLog("请求申通接口,EDB准备申请数量:", num, AppConfiger.LogsDir + "\\ST");
                    LogManager.WriteOperateLog("请求申通接口,EDB准备报文后的返回结果:", sReturn, AppConfiger.LogsDir + "\\ST");
                    applyAndCreate(CreatOrderUrl, dt, sReturn, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
                }
                else
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通接口,EDB准备报文后的返回结果：", sReturn);
                    // The raw response goes back to ExecAssignedNum, which reports it as errorMsg.
                    return sReturn;
                }
            }
            return "";
            #endregion 是否本地分配号 结束
        }

        /// <summary>
        /// Parses the numbers from the apply response, saves them with the order count, then pairs
        /// each order with a row from the business layer's third table. The pairs are posted in
        /// batches of 100, and each successful batch is stored and added to the shared result.
        /// </summary>
        private void jsonVoidNum(string Url, DataTable DaTable, string jsonText, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express)
        {
            ///申通调用服务器没有填入返回交验
            string sReturnDt = jsonText;
            // The JSON "data" field holds the numbers as a comma-separated list that may be
            // quoted. The original text is kept in sReturnDt for logging.
            DeserializationApplyNum jsn = JsonConvert.DeserializeObject<DeserializationApplyNum>(jsonText);
            jsonText = jsn.data;
            string sReturn666 = jsonText;
            // Splits and strips quotes. For example, data "\"111\",\"222\"," gives rows 111 and
            // 222; the empty piece after the trailing comma is skipped.
            string[] strSplit = sReturn666.Split(',');
            DataTable dtReturn666 = new DataTable();
            dtReturn666.Columns.Add("快递单号");
            foreach (string item in strSplit)
            {
                DataRow dr = dtReturn666.NewRow();
                if (!string.IsNullOrEmpty(item.Replace("\"", string.Empty)))
                {
                    dr["快递单号"] = item.Replace("\"", string.Empty);
                    dtReturn666.Rows.Add(dr);
                }
            }
            // No usable number means nothing is saved or created, and only the raw response is
            // logged.
            if (dtReturn666.Rows.Count == 0)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申请申通运单号返回的结果：", sReturnDt);
            }
            else
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(dtReturn666);
                string ExecuteMess = string.Empty;
                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    string num = DaTable.Rows.Count.ToString();
                    // Saves the received numbers. num is the full order count, not the count of
                    // numbers received.
                    DataSet NewDs = preBll.UpdateWT_USR_T2014_32(ds, expressType, logicsType, PayMethod, lup_express, num, out ExecuteMess);
                    if (!string.IsNullOrEmpty(ExecuteMess))
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申请快递单号信息", ExecuteMess);
                    }
                    else if (NewDs.Tables[1].Rows[0]["信息"].ToString().Contains("成功"))
                    {
                        // Pairing is by position, so the third table must have exactly one row per
                        // order. Otherwise only the size difference is logged and nothing is
                        // posted.
                        if (DaTable.Rows.Count == NewDs.Tables[2].Rows.Count)
                        {
                            DataTable NewDt = new DataTable();
                            NewDt = createNewdt100(); //调用创建函数 
                            for (int i = 0; i < DaTable.Rows.Count; i++)
                            {
                                DataRow row = NewDt.NewRow();
                                // Row i of the orders is matched with row i of the number table.
                                // Order is therefore the only link between an order and its
                                // number.
                                row = updateNewDtSum(row, DaTable.Rows[i], NewDs.Tables[2].Rows[i]); //存储本条记录         
                                NewDt.Rows.Add(row); //把本行写到表里       
                            }   //添加完成
                            int Page; //用来保存分批的数量
                            // Number of 100-row batches, rounded up. For example, 250 rows give
                            // Page 3, with batches covering rows 0–99, 100–199 and 200–249.
                            Page = (int)Math.Ceiling(NewDt.Rows.Count / (double)100);   //Math.Ceiling:返回大于或等于指定双精度浮点数的最小整数值       
                            //创建字典表
                            Dictionary<int, List<DataRow>> dictbatch = new Dictionary<int, List<DataRow>>();
                            for (int b = 0; b < Page; b++)
                            {
                                List<DataRow> lstrw = new List<DataRow>();
                                // Takes up to 100 rows starting at b*100 and stops early at the
                                // end of the table, so only the last batch can be short.
                                for (int i = b * 100; i < (b + 1) * 100; i++)   //分页的核心代码

                                {
                                    if (i < NewDt.Rows.Count)
                                    {
                                        lstrw.Add(NewDt.Rows[i]);
                                    }
                                    else
                                        break;
                                }
                                dictbatch[b] = lstrw;
                            }
                            //提交
                            foreach (var pair in dictbatch)
                            {
                                string InPut = string.Empty;
                                string jsonTxt = string.Empty;
                                DataSet dsTable = new DataSet();
                                DataTable dsCreat = new DataTable();
                                // Clones the createNewdt100 schema so that ItemArray values land
                                // in the same column order. Each batch has at least one row
                                // because Page is computed from the row count.
                                dsCreat = pair.Value[0].Table.Clone();
                                foreach (DataRow row in pair.Value)
                                {
                                    // Rows with a blank waybill number are left out of the
                                    // request, though the batch is still posted even if all of
                                    // them were blank.
                                    if (!string.IsNullOrEmpty(row["billno"].ToString()))
                                        dsCreat.Rows.Add(row.ItemArray); //单条提交                                                                                                                                                                                                                                       
                                }
                                jsonNewNumSTO jso = new jsonNewNumSTO();
                                InPut = jso.jsonNewNum(dsCreat);
                                // The "1" flag selects the create-order call instead of the apply
                                // call that used "0". The customer credentials go with it.
                                jsonTxt = HttpClientUtility.AssignedNumST(Url, InPut, customerCode, customerKey, "1");
                                if (jsonTxt.Trim().ToLower().Contains("true"))
                                {
                                    // Only responses containing "true" are parsed. The JSON array
                                    // inside becomes the table that is saved.
                                    DataTable retureTable = analyzeReturn007Dt(jsonTxt);
                                    dsTable.Tables.Add(retureTable);

                                    string retString = string.Empty;
                                    // Names the courier, current user, database prefix and
                                    // delivery options for the save call. The DB user name is
                                    // followed by a literal dot.
                                    retString = "[##]'express','ST'";
                                    retString += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                                    retString += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                                    retString += "[##]'lup_express','" + lup_express + "'";
                                    retString += "[##]'expressType','" + expressType + "'";
                                    retString += "[##]'logicsType','" + logicsType + "'";
                                    retString += "[##]'PayMethod','" + PayMethod + "'";
                                    // A message from the save call is logged with the batch
                                    // number, counted from 1, and that batch adds nothing to the
                                    // shared result.
                                    DataSet ds666 = preBll.UpdateWT_USR_T2014_06(retString, dsTable, out ExecuteMess);
                                    if (!string.IsNullOrEmpty(ExecuteMess))
                                    {
                                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "第" + (pair.Key + 1) + "批请求申通服务接口:更新订单信息", ExecuteMess);
                                    }
                                    else
                                    {
                                        if (ds666 != null && ds666.Tables.Count > 1)
                                        {
                                            if (ds666.Tables[1] != null)
                                            {
                                                if (ds666.Tables[1].Rows.Count > 0)
                                                {
                                                    // The count of saved rows from the second returned
                                                    // table is added to the running total across
                                                    // batches.
                                                    PreassignedNumResult.SuccessCount += ds666.Tables[1].Rows.Count;
                                                    // The first non-empty batch is copied in as the
                                                    // result table so that it takes that schema, and
                                                    // later batches are merged into it.
                                                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                                        PreassignedNumResult.ResultTable = ds666.Tables[1].Copy();
                                                    else
                                                        PreassignedNumResult.ResultTable.Merge(ds666.Tables[1]);
                                                }
                                            }
                                        }
                                    }
                                    // Both the request payload and the response are logged for
                                    // every successful batch.
                                    LogManager.WriteOperateLog("请求申通接口下单接口,返回信息的报文:", InPut, AppConfiger.LogsDir + "\\ST");
                                    LogManager.WriteOperateLog("请求申通接口下单接口,返回信息的报文:", jsonTxt, AppConfiger.LogsDir + "\\ST");
                                }
                                else
                                {
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通接口下单接口,返回信息的报文：", InPut);
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申通创建订单返回结果：", jsonTxt);
                                }
                            }
                        }
                        else
                        {
                            // Logs only the absolute size difference, for example 3 when 10 orders
                            // meet 7 numbers.
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "EDB申请单号与本地号数差值:", Math.Abs(DaTable.Rows.Count - NewDs.Tables[2].Rows.Count).ToString());
                        }
                    }
                    else
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "保存申通申请单号信息:", NewDs.Tables[1].Rows[0]["信息"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// json解析本地创建方法,服用之前的方法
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
            // Local-pool variant of the batch creation. Numbers come from the pool table instead
            // of a remote apply response, both tables are sorted by 订单编号 before pairing, and the
            // save parameters include a localBz flag.
            string ExecuteMess = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                // Position-based pairing requires equal row counts. A mismatch is logged and
                // nothing is posted.
                if (DaTable.Rows.Count == dt2.Rows.Count)
                {
                    DataTable NewDt = new DataTable();
                    NewDt = createNewdt100(); //调用创建函数      
                    // Sorting both tables by 订单编号 aligns the pool row for each order with that
                    // order, as long as both carry the column. A table without it is paired in its
                    // existing order.
                    DaTable = vDatableSort(DaTable);
                    dt2 = vDatableSort(dt2);
                    for (int i = 0; i < DaTable.Rows.Count; i++)
                    {
                        DataRow row = NewDt.NewRow();
                        row = updateNewDtSum(row, DaTable.Rows[i], dt2.Rows[i]); //存储本条记录         
                        NewDt.Rows.Add(row); //把本行写到表里   
                    }   //添加完成


                    int Page; //用来保存分批的数量
                    // Same 100-row batching as jsonVoidNum. For example, 101 rows give two batches
                    // of 100 and 1.
                    Page = (int)Math.Ceiling(NewDt.Rows.Count / (double)100);   //Math.Ceiling:返回大于或等于指定双精度浮点数的最小整数值       
                    //创建字典表
                    Dictionary<int, List<DataRow>> dictbatch = new Dictionary<int, List<DataRow>>();
                    for (int b = 0; b < Page; b++)
                    {
                        List<DataRow> lstrw = new List<DataRow>();
                        for (int i = b * 100; i < (b + 1) * 100; i++)   //分页的核心代码       

                        {
                            if (i < NewDt.Rows.Count)
                            {
                                lstrw.Add(NewDt.Rows[i]);
                            }
                            else
                                break;
                        }
                        dictbatch[b] = lstrw;
                    }
                    //提交
                    foreach (var pair in dictbatch)
                    {
                        string InPut = string.Empty;
                        string jsonTxt = string.Empty;
                        DataSet dsTable = new DataSet();
                        DataTable dsCreat = new DataTable();
                        dsCreat = pair.Value[0].Table.Clone();
                        foreach (DataRow row in pair.Value)
                        {
                            // Rows whose pool number came through blank are dropped from the
                            // request.
                            if (!string.IsNullOrEmpty(row["billno"].ToString()))
                                dsCreat.Rows.Add(row.ItemArray); //单条提交                                                                                                                                                                                                                                       
                        }
                        DataSet ds = new DataSet();
                        ds.Tables.Add(dsCreat);
                        jsonNewNumSTO jso = new jsonNewNumSTO();
                        InPut = jso.jsonNewNum(dsCreat);
                        jsonTxt = HttpClientUtility.AssignedNumST(Url, InPut, customerCode, customerKey, "1");
                        if (jsonTxt.Trim().ToLower().Contains("true"))
                        {
                            DataTable retureTable = analyzeReturn007Dt(jsonTxt);
                            dsTable.Tables.Add(retureTable);

                            string retString = string.Empty;
                            retString = "[##]'express','ST'";
                            retString += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                            retString += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                            retString += "[##]'lup_express','" + lup_express + "'";
                            retString += "[##]'expressType','" + expressType + "'";
                            retString += "[##]'logicsType','" + logicsType + "'";
                            retString += "[##]'PayMethod','" + PayMethod + "'";
                            // The extra localBz '1' pair is the only difference from the save
                            // parameters built in the other two creation methods.
                            retString += "[##]'localBz','1'";
                            DataSet ds666 = preBll.UpdateWT_USR_T2014_06(retString, dsTable, out ExecuteMess);
                            if (!string.IsNullOrEmpty(ExecuteMess))
                            {
                                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "第" + (pair.Key + 1) + "批请求申通服务接口:更新订单信息", ExecuteMess);
                            }
                            else
                            {
                                if (ds666 != null && ds666.Tables.Count > 1)
                                {
                                    if (ds666.Tables[1] != null)
                                    {
                                        if (ds666.Tables[1].Rows.Count > 0)
                                        {
                                            // Adds to the same shared totals as the remote flows,
                                            // so a run that mixes flows reports one combined
                                            // result.
                                            PreassignedNumResult.SuccessCount += ds666.Tables[1].Rows.Count;
                                            if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                                PreassignedNumResult.ResultTable = ds666.Tables[1].Copy();
                                            else
                                                PreassignedNumResult.ResultTable.Merge(ds666.Tables[1]);
                                        }
                                    }
                                }
                            }
                            LogManager.WriteOperateLog("请求申通接口下单接口,EDB准备上传的报文:", InPut, AppConfiger.LogsDir + "\\ST");
                            LogManager.WriteOperateLog("请求申通接口下单接口,返回信息的报文:", jsonTxt, AppConfiger.LogsDir + "\\ST");
                        }
                        else
                        {
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通接口下单接口,EDB准备上传的报文：", InPut);
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申通创建订单返回结果：", jsonTxt);
                        }
                    }
                }
                else
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "EDB申请单号与本地号数差值:", Math.Abs(DaTable.Rows.Count - dt2.Rows.Count).ToString());
                }
            }
        }

        /// <summary>
        /// 申请单号后将创建订单写在一起,从官方返回的json解析获取信息保存到V6数据库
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
            ///申通调用服务器没有填入返回交验
            string sReturnDt = jsonText;
            // Remote-only variant. It parses the apply response like jsonVoidNum but pairs orders
            // directly with the numbers in the order the service returned them, instead of with a
            // table from the business layer.
            DeserializationApplyNum jsn = JsonConvert.DeserializeObject<DeserializationApplyNum>(jsonText);
            jsonText = jsn.data;
            string sReturn666 = jsonText;
            string[] strSplit = sReturn666.Split(',');
            DataTable dtReturn666 = new DataTable();
            dtReturn666.Columns.Add("快递单号");
            foreach (string item in strSplit)
            {
                DataRow dr = dtReturn666.NewRow();
                if (!string.IsNullOrEmpty(item.Replace("\"", string.Empty)))
                {
                    dr["快递单号"] = item.Replace("\"", string.Empty);
                    dtReturn666.Rows.Add(dr);
                }
            }
            if (dtReturn666.Rows.Count == 0)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申请申通运单号返回的结果：", sReturnDt);
            }
            else
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(dtReturn666);
                string ExecuteMess = string.Empty;
                preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    string num = DaTable.Rows.Count.ToString();
                    // The numbers are still saved through the business layer before any order is
                    // created. A save message or a reply without "成功" stops the flow.
                    DataSet NewDs = preBll.UpdateWT_USR_T2014_32(ds, expressType, logicsType, PayMethod, lup_express, num, out ExecuteMess);
                    if (!string.IsNullOrEmpty(ExecuteMess))
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申请快递单号信息", ExecuteMess);
                    }
                    else if (NewDs.Tables[1].Rows[0]["信息"].ToString().Contains("成功"))
                    {
                        // Needs exactly one returned number per order. For example, 20 orders with
                        // 19 numbers logs a difference of 1 and posts nothing.
                        if (DaTable.Rows.Count == dtReturn666.Rows.Count)
                        {
                            DataTable NewDt = new DataTable();
                            NewDt = createNewdt100(); //调用创建函数 
                            for (int i = 0; i < DaTable.Rows.Count; i++)
                            {
                                DataRow row = NewDt.NewRow();
                                // The i-th returned number goes to the i-th order row.
                                row = updateNewDtSum(row, DaTable.Rows[i], dtReturn666.Rows[i]); //存储本条记录         
                                NewDt.Rows.Add(row); //把本行写到表里       
                            }   //添加完成
                            int Page; //用来保存分批的数量
                            Page = (int)Math.Ceiling(NewDt.Rows.Count / (double)100);   //Math.Ceiling:返回大于或等于指定双精度浮点数的最小整数值       
                            //创建字典表
                            Dictionary<int, List<DataRow>> dictbatch = new Dictionary<int, List<DataRow>>();
                            for (int b = 0; b < Page; b++)
                            {
                                List<DataRow> lstrw = new List<DataRow>();
                                for (int i = b * 100; i < (b + 1) * 100; i++)   //分页的核心代码       

                                {
                                    if (i < NewDt.Rows.Count)
                                    {
                                        lstrw.Add(NewDt.Rows[i]);
                                    }
                                    else
                                        break;
                                }
                                dictbatch[b] = lstrw;
                            }
                            //提交
                            foreach (var pair in dictbatch)
                            {
                                string InPut = string.Empty;
                                string jsonTxt = string.Empty;
                                DataSet dsTable = new DataSet();
                                DataTable dsCreat = new DataTable();
                                dsCreat = pair.Value[0].Table.Clone();
                                foreach (DataRow row in pair.Value)
                                {
                                    if (!string.IsNullOrEmpty(row["billno"].ToString()))
                                        dsCreat.Rows.Add(row.ItemArray); //单条提交                                                                                                                                                                                                                                       
                                }
                                jsonNewNumSTO jso = new jsonNewNumSTO();
                                InPut = jso.jsonNewNum(dsCreat);
                                jsonTxt = HttpClientUtility.AssignedNumST(Url, InPut, customerCode, customerKey, "1");
                                // Same "true" substring test as the other flows. A failed batch
                                // logs its payload and response, and the remaining batches are
                                // still posted.
                                if (jsonTxt.Trim().ToLower().Contains("true"))
                                {
                                    DataTable retureTable = analyzeReturn007Dt(jsonTxt);
                                    dsTable.Tables.Add(retureTable);

                                    string retString = string.Empty;
                                    retString = "[##]'express','ST'";
                                    retString += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                                    retString += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                                    retString += "[##]'lup_express','" + lup_express + "'";
                                    retString += "[##]'expressType','" + expressType + "'";
                                    retString += "[##]'logicsType','" + logicsType + "'";
                                    retString += "[##]'PayMethod','" + PayMethod + "'";
                                    // On a save message, this branch logs the service response,
                                    // not the message, under the batch number.
                                    DataSet ds666 = preBll.UpdateWT_USR_T2014_06(retString, dsTable, out ExecuteMess);
                                    if (!string.IsNullOrEmpty(ExecuteMess))
                                    {
                                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "第" + (pair.Key + 1) + "批请求申通服务接口:更新订单信息", jsonTxt);
                                    }
                                    else
                                    {
                                        if (ds666 != null && ds666.Tables.Count > 1)
                                        {
                                            if (ds666.Tables[1] != null)
                                            {
                                                if (ds666.Tables[1].Rows.Count > 0)
                                                {
                                                    // Successful batch rows are added to the shared
                                                    // count and result table in the same way as in the
                                                    // other flows.
                                                    PreassignedNumResult.SuccessCount += ds666.Tables[1].Rows.Count;
                                                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                                        PreassignedNumResult.ResultTable = ds666.Tables[1].Copy();
                                                    else
                                                        PreassignedNumResult.ResultTable.Merge(ds666.Tables[1]);
                                                }
                                            }
                                        }
                                    }
                                    LogManager.WriteOperateLog("请求申通接口下单接口,准备上传的报文:", InPut, AppConfiger.LogsDir + "\\ST");
                                    LogManager.WriteOperateLog("请求申通接口下单接口,返回信息的报文:", jsonTxt, AppConfiger.LogsDir + "\\ST");
                                }
                                else
                                {
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "请求申通接口下单接口,准备上传的报文：", InPut);
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "申通创建订单返回结果：", jsonTxt);
                                }
                            }
                        }
                        else
                        {
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "EDB申请单号与本地号数差值:", Math.Abs(DaTable.Rows.Count - dtReturn666.Rows.Count).ToString());
                        }
                    }
                    else
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\ST", "保存申通申请单号信息:", NewDs.Tables[1].Rows[0]["信息"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 创建用来创建的表头
        /// </summary>
        /// <returns></returns>   //创建DataTable 

        private DataTable createNewdt100()
        {
            // Builds the request schema of 35 string columns. The column order matters because
            // batches copy rows through ItemArray into clones of this table.
            DataTable newDT = new DataTable();

            newDT.Columns.Add("billno", Type.GetType("System.String"));      //创建每一列 
            newDT.Columns.Add("senddate", Type.GetType("System.String"));
            newDT.Columns.Add("sendsite", Type.GetType("System.String"));
            newDT.Columns.Add("sendcus", Type.GetType("System.String"));
            newDT.Columns.Add("sendperson", Type.GetType("System.String"));
            newDT.Columns.Add("sendtel", Type.GetType("System.String"));
            newDT.Columns.Add("receivecus", Type.GetType("System.String"));
            newDT.Columns.Add("receiveperson", Type.GetType("System.String"));
            newDT.Columns.Add("receivetel", Type.GetType("System.String"));
            newDT.Columns.Add("goodsname", Type.GetType("System.String"));
            newDT.Columns.Add("inputdate", Type.GetType("System.String"));
            newDT.Columns.Add("inputperson", Type.GetType("System.String"));
            newDT.Columns.Add("inputsite", Type.GetType("System.String"));
            newDT.Columns.Add("lasteditdate", Type.GetType("System.String"));
            newDT.Columns.Add("lasteditperson", Type.GetType("System.String"));
            newDT.Columns.Add("lasteditsite", Type.GetType("System.String"));
            newDT.Columns.Add("remark", Type.GetType("System.String"));
            newDT.Columns.Add("receiveprovince", Type.GetType("System.String"));
            newDT.Columns.Add("receivecity", Type.GetType("System.String"));
            newDT.Columns.Add("receivearea", Type.GetType("System.String"));
            newDT.Columns.Add("receiveaddress", Type.GetType("System.String"));
            newDT.Columns.Add("sendprovince", Type.GetType("System.String"));
            newDT.Columns.Add("sendcity", Type.GetType("System.String"));
            newDT.Columns.Add("sendarea", Type.GetType("System.String"));
            newDT.Columns.Add("sendaddress", Type.GetType("System.String"));
            newDT.Columns.Add("weight", Type.GetType("System.String"));
            newDT.Columns.Add("productcode", Type.GetType("System.String"));
            newDT.Columns.Add("sendpcode", Type.GetType("System.String"));
            newDT.Columns.Add("sendccode", Type.GetType("System.String"));
            newDT.Columns.Add("sendacode", Type.GetType("System.String"));
            newDT.Columns.Add("receivepcode", Type.GetType("System.String"));
            newDT.Columns.Add("receiveccode", Type.GetType("System.String"));
            newDT.Columns.Add("receiveacode", Type.GetType("System.String"));
            newDT.Columns.Add("bigchar", Type.GetType("System.String"));
            newDT.Columns.Add("orderno", Type.GetType("System.String"));
            return newDT; //返回创建好的表       
        }

        /// <summary>
        /// Fills the given new row from one order row and one number row and returns the same row
        /// object. Identity values come from the two credential fields and text fields pass through
        /// StringCode.ReplaceString.
        /// </summary>
        private DataRow updateNewDtSum(DataRow createDt, DataRow orderNum, DataRow billNum)
        {
            DataRow newDt = createDt;
            // The number row must have a 快递单号 column. A DBNull value becomes an empty string, and
            // such rows are later left out of the batch.
            newDt["billno"] = billNum["快递单号"].ToString();
            // Send date is today's local date in yyyy-MM-dd form, so it reflects when the request
            // is built, not the order date.
            newDt["senddate"] = DateTime.Now.ToString("yyyy-MM-dd");
            // The site columns take customerKey and the customer or person columns take
            // customerCode, so IsValidateCaptcha must have run first.
            newDt["sendsite"] = customerKey;
            newDt["sendcus"] = customerCode;
            newDt["sendperson"] = StringCode.ReplaceString(orderNum["发件人姓名"].ToString());
            // Landline and mobile are trimmed and joined with no separator. For example, "123" and
            // "456" give "123456".
            newDt["sendtel"] = orderNum["发件人电话"].ToString().Trim() + orderNum["发件人手机"].ToString().Trim();
            newDt["receivecus"] = StringCode.ReplaceString(orderNum["收货人"].ToString());
            newDt["receiveperson"] = StringCode.ReplaceString(orderNum["收货人"].ToString());
            // Receiver phone is joined the same way but without trimming. The receiver name fills
            // both receivecus and receiveperson.
            newDt["receivetel"] = orderNum["电话"].ToString() + orderNum["手机"].ToString();
            // The goods name is always the fixed literal, whatever the order contains.
            newDt["goodsname"] = "固定值";
            newDt["inputdate"] = "";
            newDt["inputperson"] = customerCode;
            newDt["inputsite"] = customerKey;
            newDt["lasteditdate"] = "";
            newDt["lasteditperson"] = "";
            newDt["lasteditsite"] = "";
            newDt["remark"] = "";
            newDt["receiveprovince"] = StringCode.ReplaceString(Convert.ToString(orderNum["省"]));
            newDt["receivecity"] = StringCode.ReplaceString(Convert.ToString(orderNum["市"]));
            // Receiver county comes from the 县 column, which ValidateFiled does not check, so it
            // may be empty.
            newDt["receivearea"] = StringCode.ReplaceString(Convert.ToString(orderNum["县"]));
            newDt["receiveaddress"] = StringCode.ReplaceString(Convert.ToString(orderNum["买家地址"]));
            newDt["sendprovince"] = StringCode.ReplaceString(Convert.ToString(orderNum["寄件人省"]));
            newDt["sendcity"] = StringCode.ReplaceString(Convert.ToString(orderNum["寄件人市"]));
            newDt["sendarea"] = StringCode.ReplaceString(Convert.ToString(orderNum["寄件人县"]));
            newDt["sendaddress"] = StringCode.ReplaceString(Convert.ToString(orderNum["发件人地址"]));
            // Weight and all region-code columns are sent as constants.
            newDt["weight"] = "0.0";
            newDt["productcode"] = "";
            newDt["sendpcode"] = "";
            newDt["sendccode"] = "";
            newDt["sendacode"] = "";
            newDt["receivepcode"] = "";
            newDt["receiveccode"] = "";
            newDt["receiveacode"] = "";
            newDt["bigchar"] = "";
            // The raw order-number cell is stored, and it becomes a string in this string-typed
            // column.
            newDt["orderno"] = orderNum["订单编号"];
            return newDt; //返回创建好的表      
        }

        /// <summary>
        /// 解析_007格式返回的实体信息
        /// </summary>
        /// <param name="json"></param>
        private DataTable analyzeReturn007Dt(string json)
        {
            // Keeps the text from the first '[' to the last ']' inclusive. For example,
            // {"ok":true,"list":[{...}]} becomes [{...}]. A response with no brackets makes
            // Substring throw.
            json = json.Substring(json.IndexOf("["), json.LastIndexOf("]") - json.IndexOf("[") + 1);
            DataTable dtAnalyze = new DataTable();
            // Conversion of that array text to a table is done by
            // analyzeReturn007DataTable.JsonTo007Dt.
            dtAnalyze = analyzeReturn007DataTable.JsonTo007Dt(json);
            return dtAnalyze;
        }

        /// <summary>
        /// 排序输出
        /// </summary>
        /// <param name="vDataTable"></param>
        /// <returns></returns>
        private DataTable vDatableSort(DataTable vDataTable)
        {
            // Returns a new table sorted ascending by 订单编号 when that column exists. Otherwise it
            // returns the input itself, or null for a null input.
            try
            {
                if (vDataTable == null)
                    return null;
                if (vDataTable.Columns.Contains("订单编号"))
                {
                    DataView dv = vDataTable.DefaultView;
                    // Setting Sort on DefaultView also changes the source table's default view,
                    // and ToTable copies the rows in sorted order.
                    dv.Sort = "订单编号 ASC";
                    return dv.ToTable();
                }
                return vDataTable;
            }
            catch
            {
                // Any failure while sorting falls back to the unsorted input, so the caller pairs
                // rows in their original order.
                return vDataTable;
            }
        }
        #endregion

    }
}
