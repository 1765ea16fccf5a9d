/*
 * Fetches preassigned JD waybill numbers for a table of orders and saves them. IsValidateCaptcha
 * must run first, because it copies the four account values from a configuration row into fields
 * that every later JD call reads. ExecAssignedNum then checks every order row and looks up the
 * interface address. It splits the orders into batches of 100, requests one number per row through
 * JDTrade, uploads each numbered row, and hands the uploaded rows to the business layer for
 * saving. Saved rows build up in the shared PreassignedNumResult count and table, which are reset
 * at the start of each run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using MeldeNix;
using MeldeNix.Server.BLL;
using System.Collections.Concurrent;
namespace VelsaLio
{
    /// <summary>
    /// 京东热敏校验API
    /// </summary>
    public class JDPreassignedNum : IExpressPreassigned
    {
        #region 热敏接口参数
        /// <summary>
        /// These four values are filled only by IsValidateCaptcha and stay empty until it succeeds;
        /// every GetTrade and UploadOrders call passes them on.
        /// </summary>
        private string customerCode = string.Empty;
        private string appKey = string.Empty;
        private string secret = string.Empty;
        private string token = string.Empty;
        #endregion

        #region API方法
        /// <summary>
        /// A new instance is created before each use in GetInterfaceTable and ExecAssignedNum, so
        /// nothing carries between calls through this field.
        /// </summary>
        private PreHandlePreassignedNumBLL preBll = null;
        /// <summary>
        ///  验证京东接口参数的正确性
        /// </summary>
        /// <param name="row"></param>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public bool IsValidateCaptcha(DataRow row, out string errMessage)
        {
            errMessage = string.Empty;
            // A null row means no carrier configuration was found; the credential fields keep
            // whatever values they held before.
            if (row == null)
            {
                errMessage = "请检查物流公司是否配置";
                return false;
            }
            // All four of name, pwd, pwd2 and pwd3 must be non-empty. On failure no field is
            // assigned, so a failed check never leaves a partial set of credentials.
            if (string.IsNullOrEmpty(row["name"].ToString()) || string.IsNullOrEmpty(row["pwd"].ToString()) || string.IsNullOrEmpty(row["pwd2"].ToString()) || string.IsNullOrEmpty(row["pwd3"].ToString()))
            {
                errMessage = "请检查配送方式的热敏账号与授权码设置是否正确";
                return false;
            }
            customerCode = row["name"].ToString();
            appKey = row["pwd"].ToString();
            secret = row["pwd2"].ToString();
            token = row["pwd3"].ToString();
            return true;
        }

        /// <summary>
        /// One client instance is reused for every batch request and every row upload.
        /// </summary>
        JDTrade trade = new JDTrade();
        /// <summary>
        /// 京东执行取号
        /// </summary>
        /// <param name="dt">订单数据</param>
        /// <param name="expressType">物流类型</param>
        /// <param name="logicsType">配送方式</param>
        /// <param name="PayMethod">支付方式</param>
        /// <param name="errorMsg">错误信息</param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string errorMsg)
        {
            // The shared result is reset before any early return, so callers never see counts left
            // over from an earlier run.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            //校验字段
            errorMsg = ValidateFiled(dt);
            // Errors for all rows are concatenated, and any error stops the whole run before a JD
            // request is made.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                return;
            }
            //接口表
            DataTable dtInterface = GetInterfaceTable();
            string interfaceAddress = string.Empty;
            // Only the first row's address is used. With no interface row, the method returns with
            // errorMsg still empty.
            if (dtInterface != null && dtInterface.Rows.Count > 0)
            {
                interfaceAddress = dtInterface.Rows[0]["接口地址"].ToString();
            }
            else
            {
                return;
            }

            // This is the number of batches of up to 100 rows. For example, 250 rows gives
            // Ceiling(2.5) = 3 batches of 100, 100 and 50, and 0 rows gives no batches.
            int len = (int)Math.Ceiling(dt.Rows.Count / 100.00);
            Dictionary<int, List<DataRow>> dic = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < len; i++)
            {
                List<DataRow> lstRow = new List<DataRow>();
                // Batch i takes rows i*100 through i*100+99 and stops early at the end of the
                // table.
                for (int j = i * 100; j < (i + 1) * 100; j++)
                {
                    if (j < dt.Rows.Count)
                    {
                        lstRow.Add(dt.Rows[j]);
                    }
                    else
                    {
                        break;
                    }
                }
                dic[i] = lstRow;
            }
            foreach (KeyValuePair<int, List<DataRow>> kp in dic)
            {
                int nIndex = 0;
                string err = string.Empty;
                DataSet outDs = new DataSet();
                DataTable uploadDT = new DataTable();
                // Every batch holds at least one row, so kp.Value[0] exists. The clone has the
                // source schema but no rows, and it receives only rows that got a number and
                // uploaded without error.
                uploadDT = kp.Value[0].Table.Clone();
                //获取单号
                DataSet ds = trade.GetTrade(token, appKey, secret, kp.Value.Count, interfaceAddress, customerCode, out err);
                if (string.IsNullOrEmpty(err))
                {
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            foreach (var row in kp.Value)
                            {
                                try
                                {
                                    // Numbers are matched to rows by position: row n of the batch
                                    // takes result row n.
                                    row["快递单号"] = ds.Tables[0].Rows[nIndex]["deliveryIdList"].ToString();

                                }
                                catch (Exception ex)
                                {
                                    // If JD returns fewer numbers than the batch has rows,
                                    // indexing past the end throws. The row is logged and given a
                                    // blank number instead of aborting the batch.
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "第" + (kp.Key + 1) + "批请求京东服务接口异常:获取快递单号", "返回条数不足:" + ex.Message);
                                    row["快递单号"] = "";
                                }
                                finally
                                {
                                    // Advancing in finally keeps the index in step with the row
                                    // even when the lookup throws.
                                    nIndex++;
                                }
                                // A row with no number is neither uploaded nor saved.
                                if (string.IsNullOrEmpty(row["快递单号"].ToString()))
                                {
                                    continue;
                                }
                                //上传订单信息到京东接口
                                string uploadErr = string.Empty;
                                DataTable dtUpload = trade.UploadOrders(token, appKey, secret, row, customerCode, interfaceAddress, out uploadErr);
                                // Only rows whose upload reports no error are copied, by value,
                                // into the batch's save table.
                                if (string.IsNullOrEmpty(uploadErr))
                                    uploadDT.Rows.Add(row.ItemArray);

                            }
                            outDs.Tables.Add(uploadDT);
                            //更新订单信息
                            string preProviceParam = "[##]'express','JD'";
                            preProviceParam += "[##]'WFPUSER','" + AppConfiger.UserName + "'";
                            preProviceParam += "[##]'DBSwitch','" + AppConfiger.DBUserName + ".'"; //分库数据库连接组合的数据库名
                            string updateErrorInfo = string.Empty;
                            preBll = new PreHandlePreassignedNumBLL();
                            if (preBll != null)
                            {
                                // The second table of the returned set holds the saved rows. Its
                                // row count is added to SuccessCount and its rows are merged into
                                // ResultTable; an update error is logged for the batch and the
                                // loop moves on.
                                DataSet dsResult = preBll.UpdateWT_USR_T2014_06(preProviceParam, outDs, out updateErrorInfo);
                                if (string.IsNullOrEmpty(updateErrorInfo))
                                {
                                    if (dsResult != null && dsResult.Tables.Count > 1)
                                    {
                                        if (dsResult.Tables[1] != null)
                                        {
                                            if (dsResult.Tables[1].Rows.Count > 0)
                                            {
                                                PreassignedNumResult.SuccessCount += dsResult.Tables[1].Rows.Count;
                                                if (PreassignedNumResult.ResultTable == null && PreassignedNumResult.ResultTable.Rows.Count < 1)
                                                    PreassignedNumResult.ResultTable = dsResult.Tables[1].Copy();
                                                else
                                                    PreassignedNumResult.ResultTable.Merge(dsResult.Tables[1]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\JD", "第" + (kp.Key + 1) + "批更新订单信息", updateErrorInfo);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 字段校验
        /// </summary>
        /// <param name="dt">被校验数据</param>
        /// <returns>失败原因</returns>
        private string ValidateFiled(DataTable dt)
        {
            // Every row is checked, and one message is appended per failed rule, each prefixed
            // with the order number, so all problems are reported together. An empty result means
            // every row passed; a null or empty table also yields an empty string.
            string err = string.Empty;
            //正则表达式类
            RegexParameterHelper Prh = new RegexParameterHelper();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    //订单编号

                    if (string.IsNullOrEmpty(row["订单编号"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在订单编号为空！";
                    }
                    if (string.IsNullOrEmpty(row["发件人姓名"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人为空！";
                    }
                    else
                    {
                        // Limits apply to the trimmed length: 25 characters for names and 100 for
                        // addresses.
                        if (row["发件人姓名"].ToString().Trim().Length > 25)
                        {
                            err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人超过25个字符！";
                        }
                    }
                    if (string.IsNullOrEmpty(row["发件人地址"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人地址为空！";
                    }
                    else
                    {
                        if (row["发件人地址"].ToString().Trim().Length > 100)
                        {
                            err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人地址超过100个字符！";
                        }
                    }
                    if (string.IsNullOrEmpty(row["收货人"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人为空！";
                    }
                    else
                    {
                        if (row["收货人"].ToString().Trim().Length > 25)
                        {
                            err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人超过25个字符！";
                        }
                    }
                    // At least one of the sender's phone or mobile is required. The mobile format
                    // is checked only when a mobile is given, so a row with only a landline
                    // passes.
                    if (string.IsNullOrEmpty(row["发件人电话"].ToString().Trim()) && string.IsNullOrEmpty(row["发件人手机"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人电话和手机都为空！";
                    }
                    else
                    {
                        if (!Prh.CheckPhoneNumber(row["发件人手机"].ToString().Trim()) && !string.IsNullOrEmpty(row["发件人手机"].ToString().Trim()))
                        {
                            err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在发件人手机格式不正确！";
                        }
                    }
                    if (string.IsNullOrEmpty(row["买家地址"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人地址为空！";
                    }
                    else
                    {
                        if (row["买家地址"].ToString().Trim().Length > 100)
                        {
                            err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人地址超过100个字符！";
                        }
                    }
                    // The recipient follows the same rule: a phone or a mobile is needed, and the
                    // mobile is format-checked only when present.
                    if (string.IsNullOrEmpty(row["电话"].ToString().Trim()) && string.IsNullOrEmpty(row["手机"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收件人电话和手机都为空！";
                    }
                    else
                    {
                        if (!Prh.CheckPhoneNumber(row["手机"].ToString().Trim()) && !string.IsNullOrEmpty(row["手机"].ToString().Trim()))
                        {
                            err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收件人手机不正确！";
                        }
                    }
                    // Sender province and city come from the shop settings, so this message names
                    // the shop to fix rather than an order field.
                    if (string.IsNullOrEmpty(row["寄件人省"].ToString().Trim()) || string.IsNullOrEmpty(row["寄件人市"].ToString().Trim()))
                    {
                        err += string.Format("订单编号：{0}请在店铺设置中将【{1}】店铺的发件省市设置为市一级!", row["订单编号"].ToString().Trim(), Convert.ToString(row["店名"]));
                    }
                    if (string.IsNullOrEmpty(row["省"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人省为空！";
                    }
                    if (string.IsNullOrEmpty(row["市"].ToString().Trim()))
                    {
                        err += "订单编号：" + row["订单编号"].ToString().Trim() + "订单中存在收货人市为空！";
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// 获取接口地址 
        /// </summary>
        /// <returns></returns>
        private DataTable GetInterfaceTable()
        {
            // Errors from the lookup are only logged. The configuration is read from the second
            // table of the result, and null is returned when that table is absent.
            DataSet ds = new DataSet();
            string errInfo = string.Empty;
            preBll = new PreHandlePreassignedNumBLL();
            if (preBll != null)
            {
                string preProviceParam = "[##]'express','JD'";
                ds = preBll.GetWT_USR_T2014_14(preProviceParam, out errInfo);
                if (!string.IsNullOrEmpty(errInfo))
                {
                    LogManager.WriteLog(AppConfiger.LogsDir + "\\JD", "京东获取接口信息", errInfo);
                }
            }
            // With only one table, or none, the caller sees null and ExecAssignedNum ends without
            // requesting numbers.
            if (ds != null && ds.Tables.Count > 1)
                return ds.Tables[1];
            return null;
        }

        #endregion
    }
}
