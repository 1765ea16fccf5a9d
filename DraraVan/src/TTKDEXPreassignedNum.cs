/*
 * Uploads a batch of orders to the TTKDEX carrier's web service and stores the tracking numbers it
 * accepts. IsValidateCaptcha must run first, because it copies the account, key and site from a
 * configuration row into fields that GetDHOnline and BuildBillContext later read. ExecAssignedNum
 * checks the rows and loads the two service URLs. It takes tracking numbers from local stock, from
 * an online range request, or from both. It then sends one XML order per row in batches of 100,
 * saving each batch's accepted rows through the business layer and adding them to
 * PreassignedNumResult. A refused or failing upload ends the run once that batch is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MeldeNix;
using System.Xml;
using System.Security;
using MeldeNix.Server.BLL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DraraVan
{
    /// <summary>
    /// Holds per-instance state (credentials and a business-layer object), so each instance should
    /// serve one account's run at a time.
    /// </summary>
    public class TTKDEXPreassignedNum : IExpressPreassigned
    {
        /// <summary>
        /// Account code, filled only by a successful IsValidateCaptcha; it is sent as "cus" in the
        /// number request and as customerId in each order.
        /// </summary>
        private string customerCode = string.Empty;
        /// <summary>
        /// Account key, sent as "password" in the number request; it stays empty until
        /// IsValidateCaptcha succeeds.
        /// </summary>
        private string customerKey = string.Empty;
        /// <summary>
        /// Site code, sent as "site" in the number request; it stays empty until IsValidateCaptcha
        /// succeeds.
        /// </summary>
        private string customerSite = string.Empty;
        /// <summary>
        /// Business-layer object set by GetInterfaceTable and in the local-stock branch;
        /// GetDHOnline uses it, so GetInterfaceTable must run before any online number request.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        /// <summary>
        /// Succeeds only when a row is given and its "name", "pwd" and "name4" columns are all
        /// non-empty; only on success are they copied into the credential fields. A DBNull cell
        /// turns into an empty string and so fails the check.
        /// </summary>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            errMessage = string.Empty;
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            // All three values are required; a missing one returns false and leaves the existing
            // fields unchanged.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()) || string.IsNullOrEmpty(row["name4"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }
            this.customerCode = row["name"].ToString();
            this.customerKey = row["pwd"].ToString();
            this.customerSite = row["name4"].ToString();
            return true;
        }
        /// <summary>
        /// 申请单号
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="expressType"></param>
        /// <param name="logicsType"></param>
        /// <param name="PayMethod"></param>
        /// <param name="errorMsg"></param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            //0.校验订单信息
            errorMsg = ValidateFiled(dt);
            // Any validation message stops the run before any network call; the caller receives
            // the combined messages in errorMsg.
            if (!string.IsNullOrEmpty(errorMsg)) return;
            //获取物流公司的信息,获取单号，批量单号，修改单号接口URL
            DataTable inteface = this.GetInterfaceTable();
            string AgainUrl = string.Empty;
            string url = string.Empty;
            // Exactly two interface rows are expected: row 0 is the per-order upload URL and row 1
            // is the number-range URL. With any other count the method returns and errorMsg stays
            // empty.
            if (inteface != null && inteface.Rows.Count == 2)
            {
                AgainUrl = inteface.Rows[0]["接口地址"].ToString();  //再次申请接口
                url = inteface.Rows[1]["接口地址"].ToString(); //获取单号接口
            }
            else
            {
                return;
            }
            //1.获取单号与申请单号(UpdatePreassignedNum接口调用成功时)
            DataSet dhDs = null;
            string localErrMsg;
            // Local-stock path: the business layer reports how many numbers it holds in local
            // stock. If stock covers every row, its result is used as is; otherwise only the
            // shortfall is requested online. For example, 250 rows and 180 in stock means 70
            // numbers are requested.
            if (SelectLocalNum)
            {
                localErrMsg = string.Empty;
                DataSet localDs = new DataSet();
                // The copy is passed so the business layer works on its own table and does not
                // touch dt.
                DataTable localDt = dt.Copy();
                localDs.Tables.Add(localDt);
                preBll = new PreHandlePreassignedNumBLL();
                DataSet ds1 = preBll.UpdateWT_USR_T2014_30(localDs, expressType, logicsType, PayMethod, "0", lup_express, out localErrMsg);
                string Count = Convert.ToString(ds1.Tables[1].Rows[0]["本地数量"]);
                //如果本次最大流水号>=需要进行申请的数量
                int TestInt = Convert.ToInt32(Count);
                if (TestInt >= dt.Rows.Count)
                {
                    dhDs = ds1;
                }
                else
                {
                    int tempCount = dt.Rows.Count - TestInt;
                    dhDs = this.GetDHOnline(dt, expressType, logicsType, PayMethod, lup_express, url, tempCount.ToString());
                    if (null == dhDs) return;
                }
            }
            else
            {
                // Without local stock, the online request asks for one number per order row.
                dhDs = this.GetDHOnline(dt, expressType, logicsType, PayMethod, lup_express, url, dt.Rows.Count.ToString());
                if (null == dhDs) return;
            }
            // Splits the rows into consecutive groups of up to 100; the keys run 0, 1, 2 and are
            // shown to users as batch 1, 2, 3.
            Dictionary<int, List<DataRow>> result = Batches(dt, 100);//批量申请
            // Index into the number list in table 2 of dhDs, shared across all batches and
            // advanced only after an accepted upload. Since the first refusal ends the run, j
            // always equals the row's overall position; after a full first batch, j is 100.
            int j = 0;
            bool refused = false;
            foreach (var dic in result)
            {
                foreach (DataRow temprow in dic.Value)
                {
                    DataRow row = temprow;
                    string requestContent = string.Empty;
                    string retXml = string.Empty;
                    string errMsg = string.Empty;
                    try
                    {
                        // The number must be placed on the row before BuildBillContext runs,
                        // because that method reads it into mailNo. A list shorter than the row
                        // count throws here and lands in the catch.
                        row["快递单号"] = dhDs.Tables[2].Rows[j]["快递单号"].ToString();
                        requestContent = BuildBillContext(row);
                        retXml = HttpClientUtility.AssignedNumTTKDEX(AgainUrl, requestContent);
                        XmlDocument xml = new XmlDocument();
                        // With no resolver, the parser does not fetch external DTDs or entities
                        // named in the response.
                        xml.XmlResolver = null;
                        xml.LoadXml(retXml);
                        // A response without this path makes SelectSingleNode return null; the
                        // InnerText access then throws and the catch handles it as a failure.
                        string dealResult = xml.SelectSingleNode("responses/responseItems/response/success").InnerText;
                        // Only the text "false", in any case, counts as a refusal; any other value
                        // counts as acceptance.
                        if (dealResult.ToLower().Equals("false"))
                        {
                            row["快递单号"] = "";
                            LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "第" + (dic.Key+1) + "批请求天天服务接口:更新订单信息", errMsg);
                            // Breaking here stops the uploads; the rows of this batch already
                            // uploaded are still stored below, and then the run ends.
                            refused = true;
                            break;
                        }
                        else
                        {
                            j++;
                        }
                        // Request and response are logged only for accepted rows, because a
                        // refusal leaves the loop before these lines.
                        LogManager.WriteOperateLog("请求天天接口,上传订单信息的报文:", requestContent, AppConfiger.LogsDir + "\\TTKDEX");
                        LogManager.WriteOperateLog("请求天天接口,上传订单信息的返回结果:", retXml, AppConfiger.LogsDir + "\\TTKDEX");
                    }
                    catch (Exception)
                    {
                        row["快递单号"] = "";
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "第" + (dic.Key + 1) + "批请求天天服务接口:更新订单信息", errMsg);
                        refused = true;
                        break;//再次申请异常,停止上传
                    }
                }
                DataSet successDs = new DataSet();
                DataTable successDt = new DataTable();
                // Clone copies only the columns; every batch has at least one row, so index 0
                // always exists.
                successDt = dic.Value[0].Table.Clone();//获取该结构
                foreach (DataRow temprow in dic.Value)
                {
                    DataRow row = temprow;
                    // A row gets an empty number on failure and the uploads stop there, so the
                    // rows before the first empty number are the uploaded ones; the rows after it
                    // were not sent and keep the number they had before the loop, so are not stored.
                    if (string.IsNullOrEmpty(row["快递单号"].ToString()))
                        break;
                    // The values are copied into a new row because a DataRow already belongs to dt
                    // and cannot also be added to another table.
                    successDt.Rows.Add(row.ItemArray);
                }
                successDs.Tables.Add(successDt);
                // Parameters are passed as a string of "[##]'key','value'" pairs; the values are
                // concatenated in as they are.
                string paraNode = "[##]'express','TTKDEX'";
                paraNode += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                paraNode += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'";
                paraNode += "[##]'lup_express','" + lup_express + "'";
                paraNode += "[##]'expressType','" + expressType + "'";
                paraNode += "[##]'logicsType','" + logicsType + "'";
                paraNode += "[##]'PayMethod','" + PayMethod + "'";
                localErrMsg = string.Empty;
                // This local object hides the field of the same name within this block.
                PreHandlePreassignedNumBLL preBll = new PreHandlePreassignedNumBLL();
                if (preBll != null)
                {
                    // Saves the accepted rows of this batch. A non-empty error message is logged
                    // with the batch number, and nothing is then added to the results.
                    DataSet ds1 = preBll.UpdateWT_USR_T2014_06(paraNode, successDs, out localErrMsg);
                    if (string.IsNullOrEmpty(localErrMsg))
                    {
                        if (ds1 != null && ds1.Tables.Count > 1)
                        {
                            if (ds1.Tables[1] != null)
                            {
                                if (ds1.Tables[1].Rows.Count > 0)
                                {
                                    // Table 1 of the reply holds the saved rows. Their count is
                                    // added to the shared success total, which this method only
                                    // ever increases.
                                    PreassignedNumResult.SuccessCount += ds1.Tables[1].Rows.Count;
                                    // An absent or empty result table is replaced by a copy, so
                                    // later merges do not change ds1; otherwise the rows are
                                    // merged into the existing table.
                                    if (PreassignedNumResult.ResultTable == null || PreassignedNumResult.ResultTable.Rows.Count < 1)
                                        PreassignedNumResult.ResultTable = ds1.Tables[1].Copy();
                                    else
                                        PreassignedNumResult.ResultTable.Merge(ds1.Tables[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "第" + (dic.Key + 1) + "批请求天天服务接口:更新订单信息", localErrMsg);
                    }
                }
                // A refused row ends the run once its batch's uploaded rows are stored.
                if (refused) return;
            }
        }

        #region 在线用户调用获取单号与更新单号
        /// <summary>
        /// 获取单号，同时更新
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="expressType"></param>
        /// <param name="logicsType"></param>
        /// <param name="PayMethod"></param>
        /// <returns></returns>
        private DataSet GetDHOnline(DataTable dt, string expressType, string logicsType, string PayMethod, string lup_express, string requestUrl, string count)
        {
            // The count is sent as a string. The real key goes in the request, but the logged copy
            // below replaces it with asterisks.
            string TTKDEX_DHJsonBuilder = GetTTKDEX_DHJson(this.customerSite, this.customerCode, this.customerKey, count);
            //请求热敏模式单号
            string retXml = string.Empty;
            Dictionary<string, string> dictResult = null;
            DataSet result = null;
            //请求快递
            try
            {
                // A network or parse exception is logged and turns into a null return, which makes
                // ExecAssignedNum stop.
                retXml = HttpClientUtility.AssignedNumTTKDEX_DH(requestUrl, TTKDEX_DHJsonBuilder);//单号接口路径
                LogManager.WriteOperateLog("请求天天快递接口,获取快递单号的报文:", GetTTKDEX_DHJson(this.customerSite, this.customerCode, "******", count), AppConfiger.LogsDir + "\\TTKDEX");
                dictResult = TTKDEX_DHJsonParser(retXml);
            }
            catch (Exception ex)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "请求天天快递服务接口:获取快递单号异常", ex.Message);
                return null;
            }
            //解析返回来的josn
            if (dictResult != null && "0" == dictResult["resultcode"])
            {
                // The "data" value is a range of the form "start-end" that expands into one number
                // per value in the range.
                List<string> lstDh = GetDH(dictResult["data"]);
                // A range whose end is below its start yields no numbers, so no dataset is
                // produced.
                if (0 == lstDh.Count)
                {
                    return null;
                }
                DataTable tempDt = new DataTable();
                tempDt.Columns.Add("快递单号");
                lstDh.ForEach(
                    it =>
                    {
                        DataRow dr = tempDt.NewRow();
                        // Blank entries are skipped, though GetDH itself never produces one.
                        if (!string.IsNullOrEmpty(it))
                        {
                            dr["快递单号"] = it;
                            tempDt.Rows.Add(dr);
                        }
                    }
                );
                DataSet ds = new DataSet();
                ds.Tables.Add(tempDt);
                string errMsg = string.Empty;
                // The business layer is told the total number of order rows, not just how many
                // were fetched online.
                string LocalExpressCount = dt.Rows.Count.ToString();
                // The caller reads the number list from table 2 of this result, by row position.
                result = preBll.UpdateWT_USR_T2014_32(ds, expressType, logicsType, PayMethod, lup_express, LocalExpressCount, out errMsg);
            }
            else
            {
                LogManager.WriteErrLog(MeldeNix.AppConfiger.LogsDir + "\\TTKDEX", "请求天天快递服务接口:获取快递单号异常", retXml);
                return null;
            }
            return result;
        }

        /// <summary>
        /// 从范围的字符串获取单号
        /// </summary>
        /// <param name="dh"></param>
        /// <returns></returns>
        private List<string> GetDH(string dh)
        {
            // Expands an inclusive numeric range into strings, for example "1000-1002" gives
            // "1000", "1001" and "1002". Values pass through Int64, so leading zeros are lost:
            // "0012-0013" gives "12" and "13". Non-numeric parts throw FormatException.
            if (string.IsNullOrEmpty(dh))
                return null;
            else
            {
                List<string> lstDH = new List<string>();
                string[] array = dh.Split('-');
                Int64 iStart = Convert.ToInt64(array[0]);
                Int64 iEnd = Convert.ToInt64(array[1]);
                for (Int64 i = iStart; i <= iEnd; i++)
                {
                    lstDH.Add(i.ToString());
                }
                return lstDH;
            }
        }

        /// <summary>
        /// 获取订单号的Josn
        /// </summary>
        /// <param name="site"></param>
        /// <param name="cus"></param>
        /// <param name="password"></param>
        /// <param name="getcount"></param>
        /// <returns></returns>
        private string GetTTKDEX_DHJson(string site, string cus, string password, string getcount)
        {
            // Produces {"site":"…","cus":"…","password":"…","getcount":"…"} by plain
            // concatenation, with every value quoted as a string, including the count.
            StringBuilder sbJson = new StringBuilder();
            sbJson.Append("{\"site\":\"");
            sbJson.Append(site);
            sbJson.Append("\",\"cus\":\"");
            sbJson.Append(cus);
            sbJson.Append("\",\"password\":\"");
            sbJson.Append(password);
            sbJson.Append("\",\"getcount\":\"");
            sbJson.Append(getcount);
            sbJson.Append("\"}");
            return sbJson.ToString();
        }

        /// <summary>
        /// 获取订单号请求后的Josn 解析
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private Dictionary<string, string> TTKDEX_DHJsonParser(string json)
        {
            // Expects a JSON object with a "resultcode" member, and a "reason" member when the
            // code is not "0". An empty input returns null.
            if (string.IsNullOrEmpty(json))
                return null;
            else
            {
                // The dictionary always has the keys resultcode, data and reason, so the caller
                // can index it without checking.
                Dictionary<string, string> dictResult = new Dictionary<string, string>();
                //当json是array时 JObject替换为JArray
                JObject jr = (JObject)JsonConvert.DeserializeObject(json);
                string resultCode = jr["resultcode"].ToString();
                if (resultCode == "0")
                {
                    dictResult.Add("resultcode", "0");
                    dictResult.Add("data", jr["data"].ToString());
                    dictResult.Add("reason", "");
                }
                else
                {
                    dictResult.Add("resultcode", jr["resultcode"].ToString());
                    dictResult.Add("data", "");
                    dictResult.Add("reason", jr["reason"].ToString());
                }
                return dictResult;
            }
        }

        #region 每一批的数量
        /// <summary>
        /// Splits the rows into groups of the given size, keyed 0 upwards. The count * 1.0 forces
        /// floating division so the last partial group is counted: 250 rows and a size of 100 give
        /// ceil(2.5) = 3 groups of 100, 100 and 50. An empty table gives no groups.
        /// </summary>
        private Dictionary<int, List<DataRow>> Batches(DataTable dt, int count)
        {
            int totalPageCount = (int)Math.Ceiling(dt.Rows.Count / (count * 1.0));
            Dictionary<int, List<DataRow>> result = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < totalPageCount; i++)
            {
                List<DataRow> rows = new List<DataRow>();
                for (int j = i * count; j < (i + 1) * count; j++)
                {
                    if (j < dt.Rows.Count)
                    {
                        rows.Add(dt.Rows[j]);
                    }
                    else
                        break;
                }
                result[i] = rows;
            }
            return result;
        }
        #endregion
        #endregion

        /// <summary>
        /// Asks the business layer for this carrier's interface rows and also assigns the shared
        /// preBll field. An error message is only logged, and table 1 is still returned whenever
        /// the reply has at least two tables.
        /// </summary>
        private DataTable GetInterfaceTable()
        {
            DataSet ds = new DataSet();
            string errMsg = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                string paraNode = "[##]'express','TTKDEX'";
                ds = preBll.GetWT_USR_T2014_14(paraNode, out errMsg);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\TTKDEX", "天天快递获取接口信息", errMsg);
                }
            }
            // Returns null when the reply has fewer than two tables; ExecAssignedNum then stops.
            if (ds != null && ds.Tables.Count > 1) return ds.Tables[1];
            else return null;
        }

        #region 订单数据的校验

        /// <summary>
        /// 数据的校验
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string ValidateFiled(DataTable dt)
        {
            // Checks every row and adds a message for each failed check, each tagged with the
            // order number, without stopping at the first problem. A null or empty table returns
            // an empty string, which counts as valid.
            string result = string.Empty;
            RegexParameterHelper regex = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    #region 订单编号验证
                    if (string.IsNullOrEmpty(dt.Rows[j]["订单编号"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    #endregion

                    #region 发件人姓名验证
                    if (string.IsNullOrEmpty(dt.Rows[j]["发件人姓名"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在发件人为空！";
                    }
                    #endregion

                    #region 发件人地址验证
                    if (string.IsNullOrEmpty(dt.Rows[j]["发件人地址"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在发件人地址为空！";
                    }
                    #endregion

                    #region 买家姓名验证
                    if (string.IsNullOrEmpty(dt.Rows[j]["收货人"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在收货人为空！";
                    }
                    #endregion

                    #region 发件人手机与发件人电话验证
                    // At least one of the sender's mobile and landline must be present. Only the
                    // mobile's format is checked, and only when it is filled in; a landline on its
                    // own passes.
                    if (string.IsNullOrEmpty(dt.Rows[j]["发件人手机"].ToString().Trim()) && string.IsNullOrEmpty(dt.Rows[j]["发件人电话"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在发件人手机与电话都为空！";
                    }
                    else
                    {
                        if (!regex.CheckPhoneNumber(dt.Rows[j]["发件人手机"].ToString().Trim()) && !string.IsNullOrEmpty(dt.Rows[j]["发件人手机"].ToString().Trim()))
                        {
                            result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在发件人手机格式不正确！";
                        }
                    }
                    #endregion

                    #region 买家地址验证
                    if (string.IsNullOrEmpty(dt.Rows[j]["买家地址"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在收货人地址为空！";
                    }
                    #endregion

                    #region 手机与电话验证
                    // The receiver follows the same rule: a missing mobile is accepted when a
                    // landline is given, and only a non-empty mobile is format-checked.
                    if (string.IsNullOrEmpty(dt.Rows[j]["手机"].ToString().Trim()) && string.IsNullOrEmpty(dt.Rows[j]["电话"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在收件人手机和电话都为空！";
                    }
                    else
                    {
                        if (!regex.CheckPhoneNumber(dt.Rows[j]["手机"].ToString().Trim()) && !string.IsNullOrEmpty(dt.Rows[j]["手机"].ToString().Trim()))
                        {
                            result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在收件人手机格式不正确！";
                        }
                    }
                    #endregion

                    #region 发件人省市校验
                    // The sender's province and city come from shop settings, so the message names
                    // the shop from the "店名" column that the user has to fix.
                    if (string.IsNullOrEmpty(dt.Rows[j]["寄件人省"].ToString().Trim()) || string.IsNullOrEmpty(dt.Rows[j]["寄件人市"].ToString().Trim()))
                    {
                        result += string.Format("订单编号：{0}请在店铺设置中将【{1}】店铺的发件省市设置为市一级!", dt.Rows[j]["订单编号"].ToString().Trim(), Convert.ToString(dt.Rows[j]["店名"]));
                    }
                    #endregion

                    #region 收件人省市验证
                    // The receiver's province and city are checked separately, so a row missing
                    // both gets two messages.
                    if (string.IsNullOrEmpty(dt.Rows[j]["省"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(dt.Rows[j]["市"].ToString().Trim()))
                    {
                        result = result + "订单编号：" + dt.Rows[j]["订单编号"].ToString().Trim() + "订单中存在收货人市为空！";
                    }
                    #endregion
                }


            }
            return result;
        }
        #endregion

        /// <summary>
        /// 组装成请求天天申请单号的报文
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string BuildBillContext(DataRow row)
        {
            // Builds one XML order for the upload service from a single row. customerId comes from
            // the credential field, so IsValidateCaptcha must have succeeded first. Names and
            // addresses pass through SecurityElement.Escape after StringCode.SubString, so
            // escaping can lengthen them: "&" becomes "&amp;".
            StringBuilder sbPackage = new StringBuilder();
            sbPackage.AppendLine("<RequestOrder>");

            //ECommerceCode
            sbPackage.AppendLine("<ecCompanyId>ZENDAZO</ecCompanyId>");

            //ExpressCompanyCode
            sbPackage.AppendLine("<logisticProviderID>TTKDEX</logisticProviderID>");

            //UserName
            sbPackage.AppendLine(string.Format("<customerId>{0}</customerId>", this.customerCode));

            //OrderNo
            sbPackage.AppendLine(string.Format("<txLogisticID>{0}</txLogisticID>", row["订单编号"].ToString()));

            //RecOrderNo
            sbPackage.AppendLine(string.Format("<tradeNo>{0}</tradeNo>", row["流水号"].ToString()));//TradeNo 交易流水号

            //维护检验单号
            //MailNo
            sbPackage.AppendLine(string.Format("<mailNo>{0}</mailNo>", row["快递单号"].ToString()));

            //申报费用
            sbPackage.AppendLine("<totalServiceFee></totalServiceFee>");

            //分单运费
            sbPackage.AppendLine("<codSplitFee></codSplitFee>");

            //代买服务费用
            sbPackage.AppendLine("<buyServiceFee></buyServiceFee>");

            //订单类型
            sbPackage.AppendLine(string.Format("<orderType>{0}</orderType>", row["交易状态"].ToString().Trim().ToString() == "11" ? "0" : "1"));

            //服务类型
            sbPackage.AppendLine("<serviceType>0</serviceType>");

            #region 发件人

            // The sender block uses the shop's sender columns, which ValidateFiled has already
            // required.
            sbPackage.AppendLine("<sender>");

            //Sender
            sbPackage.AppendLine(string.Format("<name>{0}</name>", SecurityElement.Escape(StringCode.SubString(row["发件人姓名"].ToString(), 32))));

            //PostCode
            sbPackage.AppendLine(string.Format("<postCode>{0}</postCode>", StringCode.SubString(row["发件人邮编"].ToString(), 6)));

            //Phone
            sbPackage.AppendLine(string.Format("<phone>{0}</phone>", StringCode.SubString(row["发件人电话"].ToString(), 32)));

            //Mobile
            sbPackage.AppendLine(string.Format("<mobile>{0}</mobile>", StringCode.SubString(row["发件人手机"].ToString(), 32)));

            //Prov
            string Prov_N = row["寄件人市"].ToString() + "," + row["寄件人县"].ToString() + ",";
            // The province column fills prov on its own, while the city element below carries the
            // city and county joined as "city,county,".
            sbPackage.AppendLine(string.Format("<prov>{0}</prov>", StringCode.SubString(row["寄件人省"].ToString(), 32)));

            //City
            sbPackage.AppendLine(string.Format("<city>{0}</city>", StringCode.SubString(Prov_N, 32)));

            //Address
            sbPackage.AppendLine(string.Format("<address>{0}</address>", SecurityElement.Escape(StringCode.SubString(row["发件人地址"].ToString(), 256))));

            sbPackage.AppendLine("</sender>");

            #endregion

            #region 收件人

            // The receiver block mirrors the sender block but reads the buyer's columns.
            sbPackage.AppendLine("<receiver>");

            //Receiver
            sbPackage.AppendLine(string.Format("<name>{0}</name>", SecurityElement.Escape(StringCode.SubString(row["收货人"].ToString(), 32))));
            //PostCode
            sbPackage.AppendLine(string.Format("<postCode>{0}</postCode>", StringCode.SubString(row["邮政编码"].ToString(), 6)));

            //Phone
            sbPackage.AppendLine(string.Format("<phone>{0}</phone>", StringCode.SubString(row["电话"].ToString(), 32)));

            //Mobile
            sbPackage.AppendLine(string.Format("<mobile>{0}</mobile>", StringCode.SubString(row["手机"].ToString(), 32)));

            //Prov
            string Prov = row["市"].ToString() + "," + row["县"].ToString() + ",";
            // As for the sender, prov gets the province alone and city gets "city,county," built
            // from the 市 and 县 columns.
            sbPackage.AppendLine(string.Format("<prov>{0}</prov>", StringCode.SubString(row["省"].ToString(), 32)));

            //City
            sbPackage.AppendLine(string.Format("<city>{0}</city>", StringCode.SubString(Prov, 32)));

            //Address
            sbPackage.AppendLine(string.Format("<address>{0}</address>", SecurityElement.Escape(StringCode.SubString(row["买家地址"].ToString(), 256))));

            sbPackage.AppendLine("</receiver>");

            #endregion

            //上门取件-开始时间
            sbPackage.AppendLine("<sendStartTime></sendStartTime>");

            //上门取件-结束时间
            sbPackage.AppendLine("<sendEndTime></sendEndTime>");

            #region 物品信息

            //物品价格
            sbPackage.AppendLine("<goodsValue>0.0</goodsValue>");
            //物品数量
            sbPackage.AppendLine("<itemsValue>0</itemsValue>");

            sbPackage.AppendLine("<items>");
            // A single placeholder item with name "-", quantity 0 and value 0.0 is always sent.
            sbPackage.AppendLine("<item>");

            //物品名称
            sbPackage.AppendLine("<itemName>-</itemName>");
            //物品数量
            sbPackage.AppendLine("<number>0</number>");
            //物品金额
            sbPackage.AppendLine("<itemValue>0.0</itemValue>");

            sbPackage.AppendLine("</item>");
            sbPackage.AppendLine("</items>");
            #endregion

            //快递类型
            sbPackage.AppendLine("<special>0</special>");
            //备注
            sbPackage.AppendLine("<remark></remark>");

            // Each element is followed by a line break from AppendLine, so the message spans
            // several lines.
            sbPackage.AppendLine("</RequestOrder>");
            return sbPackage.ToString();
        }

    }
}
