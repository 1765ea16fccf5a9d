/*
 * Gets express waybill numbers for orders in a DataTable, either from numbers already stored
 * locally or by asking the Taobao waybill API online. IsValidateCaptcha must succeed on the same
 * instance first, because it copies the four credentials from a config row into fields that every
 * later request reads. ExecAssignedNum resets PreassignedNumResult, sets the API method names and
 * validates the table. It then either writes local numbers into the rows and calls the update
 * method, or sends the rows to the get method in chunks of ten. Every path reports failure as a
 * non-empty message and success as an empty one.
 */
namespace WelteRio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using MeldeNix.Server.BLL;
    using MeldeNix;

    /// <summary>
    /// 云栈预分单
    /// </summary>
    public class YZPreassignedNum : IExpressPreassigned
    {
        /// <summary>
        /// These four credential fields stay empty until IsValidateCaptcha accepts a row.
        /// </summary>
        private string ELDADORAppkey = string.Empty;
        private string ELDADORSecret = string.Empty;
        private string ELDADORSession = string.Empty;
        private string ELDADORCp_code = string.Empty;
        /// <summary>
        /// Set by ExecAssignedNum: this one holds the get method used for batch requests.
        /// </summary>
        private string ELDADORRequestUrl = string.Empty;
        /// <summary>
        /// Holds the update method, used only on the local-number path.
        /// </summary>
        private string ELDADORRequestOrderUrl = string.Empty;

        /// <summary>
        /// 验证热敏授权码是否失效
        /// </summary>
        /// <param name="row">EDB配置表</param>
        /// <param name="ELDADORErrMessage">出错信息</param>
        /// <returns>true有效，false失败</returns>
        public bool IsValidateCaptcha(DataRow row, out string ELDADORErrMessage)
        {
            ELDADORErrMessage = string.Empty;
            if (row == null)
            {
                ELDADORErrMessage = "【云栈】请检查物流公司是否配置";
                return false;
            }
            else if (string.IsNullOrEmpty(row["pwd"].ToString()) || string.IsNullOrEmpty(row["pwd2"].ToString()) || string.IsNullOrEmpty(row["pwd3"].ToString()) || string.IsNullOrEmpty(row["name5"].ToString()))
            {
                // A row fails if any of pwd, pwd2, pwd3 or name5 is blank. In that case no field
                // is changed, so values from an earlier successful call stay in place.
                ELDADORErrMessage = "【云栈】物流公司设置的热敏打印密码（对应淘宝app key）、热敏授权码2（对应淘宝Secret）、热敏授权码3（对应淘宝Session）、快递代码不能为空！";
                return false;
            }
            else
            {
                // These values are reused by every later request made on this instance.
                ELDADORAppkey = row["pwd"].ToString();
                ELDADORSecret = row["pwd2"].ToString();
                ELDADORSession = row["pwd3"].ToString();
                ELDADORCp_code = row["name5"].ToString();
                return true;
            }
        }

        /// <summary>
        /// 预分单在线申请              
        /// </summary>
        /// <param name="dt">主数据集</param>
        /// <param name="expressType">快递类型</param>
        /// <param name="logicsType">物流类型</param>
        /// <param name="PayMethod">支付方式</param>
        /// <param name="SelectLocalNum">是否选用本地运单号</param>
        /// <param name="lup_express">快递类型代码</param>
        /// <param name="ELDADORErrMessage">错误信息</param>
        public void ExecAssignedNum(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express, out string ELDADORErrMessage)
        {
            // Clears results left by an earlier run before any request is made.
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            ELDADORErrMessage = string.Empty;
            ELDADORRequestUrl = "taobao.wlb.waybill.get";  //在线申请订单
            ELDADORRequestOrderUrl = "taobao.wlb.waybill.update";   //请求返回快递单时，更新订单
            YZapplyHandle ZENDAZO_YZhandle = new YZapplyHandle();
            //先验证字段合法，验证不过返回
            ELDADORErrMessage = ZENDAZO_YZhandle.ELDADORValidateFiled(dt);
            // A validation message ends the run before any local query or online request is made.
            if (!string.IsNullOrEmpty(ELDADORErrMessage)) return;
            // The message from the chosen path becomes the out value; an empty string means all
            // rows were handled.
            ELDADORErrMessage = ELDADORSelectLocalNumDataSet(dt, expressType, logicsType, PayMethod, SelectLocalNum, lup_express);
        }

        /// <summary>
        /// 从本地Edb_WaybillNum表中取得当前选定的快递公司未曾使用的运单号
        /// </summary>
        /// <param name="dt">主数据集</param>
        /// <param name="expressType">快递类型</param>
        /// <param name="logicsType">物流类型</param>
        /// <param name="PayMethod">支付方式</param>
        /// <param name="SelectLocalNum">是否选用本地运单号</param>
        /// <param name="lup_express">快递类型代码</param>
        private string ELDADORSelectLocalNumDataSet(DataTable dt, string expressType, string logicsType, string PayMethod, bool SelectLocalNum, string lup_express)
        {
            string ELDADORApplyErrMessage = string.Empty;
            int DTCount = dt.Rows.Count;
            DataSet ds = new DataSet();
            // The copy goes into the DataSet sent to the local query, so the caller's table is
            // changed only by the explicit number assignment below.
            DataTable dtCopy = dt.Copy();  //新建一个副本
            ds.Tables.Add(dtCopy);
            YZapplyHandle ZENDAZO_YZhandle = new YZapplyHandle();
            PreHandlePreassignedNumBLL pp = new PreHandlePreassignedNumBLL();
            //如果选中优先使用本地运单号
            if (SelectLocalNum)
            {
                //更新原表            
                DataSet dsnew = pp.UpdateWT_USR_T2014_30(ds, expressType, logicsType, PayMethod, "0", lup_express, out ELDADORApplyErrMessage);
                //如果执行出错
                if (!string.IsNullOrEmpty(ELDADORApplyErrMessage))
                {
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序执行查询本地运单号失败，失败信息：", ELDADORApplyErrMessage);
                    return "【云栈】EDB程序查询本地运单号失败，详见日志信息！";
                }
                // Parsed from its string form, so the column must hold an integer.
                int DTLocalCount = Convert.ToInt32(dsnew.Tables[1].Rows[0]["本地数量"].ToString());
                // Logs how many numbers were requested next to how many are held locally.
                LogManager.WriteOperateLog("①【云栈】EDB程序执行查询本地运单号信息：", "【云栈】EDB申请数量：" + DTCount.ToString() + "【云栈】EDB本地数量：" + DTLocalCount.ToString() + "。", AppConfiger.LogsDir + "\\YZ");

                #region 如果【云栈】EDB系统有预分单，把分配的单号更新到原表
                //如果【云栈】EDB系统有预分单单号
                if (DTLocalCount != 0 && DTLocalCount >= DTCount)
                {
                    // The number of returned numbers must equal the row count exactly; any other
                    // count is treated as a query failure.
                    if (dsnew.Tables[2].Rows.Count == DTCount)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Numbers are matched by index, so row i of dt receives the i-th
                            // returned number.
                            dt.Rows[i]["快递单号"] = dsnew.Tables[2].Rows[i]["快递单号"];
                        }
                        //本地足够，调用淘宝API方法
                        ELDADORApplyErrMessage = ZENDAZO_YZhandle.ELDADORCreateOnline(dt, ELDADORAppkey, ELDADORSecret, ELDADORSession, ELDADORCp_code, ELDADORRequestOrderUrl, expressType, logicsType, PayMethod, lup_express);
                        if (!string.IsNullOrEmpty(ELDADORApplyErrMessage))
                        {
                            return "【云栈】请求淘宝服务器更新订单信息失败，详见日志信息！";
                        }
                        return "";
                    }
                    else
                    {
                        // Reached when the local count is big enough but the returned rows don't
                        // match the request.
                        LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序执行查询本地运单号返回失败，失败信息：", ELDADORApplyErrMessage);
                        return "【云栈】EDB程序查询本地运单号失败，详见日志信息！";
                    }
                }
                else
                {
                    // Logs both counts so the shortfall can be seen.
                    LogManager.WriteErrLog(AppConfiger.LogsDir + "\\YZ", "【云栈】EDB程序当前快递本地剩余快递单号不足或者为0：", "【云栈】EDB申请数量：" + DTCount.ToString() + "，【云栈】EDB本地数量：" + DTLocalCount.ToString() + "。");
                    return "【云栈】EDB本地快递单号不足，详见日志信息！";
                }
                #endregion
            }
            else
            {
                // The out argument and the return value go to the same variable, so the returned
                // string is the one that is kept.
                ELDADORApplyErrMessage = ELDADORBatch(dtCopy, expressType, logicsType, PayMethod, lup_express, out ELDADORApplyErrMessage);
                if (!string.IsNullOrEmpty(ELDADORApplyErrMessage))
                {
                    return "【云栈】请求淘宝服务器申请订单信息失败，详见日志信息！";
                }
                return "";
            }
        }


        /// <summary>
        /// 批量申请10个
        /// </summary>
        /// <param name="ELDADORApplySelectDt">待申请数据</param>
        /// <param name="expressType">快递类型</param>
        /// <param name="logicsType">物流类型</param>
        /// <param name="PayMethod">支付方式</param>
        /// <param name="lup_express"> 快递类型代码</param>
        /// <param name="ELDADORApplyErrMessage">错误信息</param>
        private string ELDADORBatch(DataTable ELDADORApplySelectDt, string expressType, string logicsType, string PayMethod, string lup_express, out string ELDADORApplyErrMessage)
        {
            ELDADORApplyErrMessage = string.Empty;
            YZapplyHandle ZENDAZO_YZhandle = new YZapplyHandle();
            // Number of chunks of ten, rounded up. For example, 23 rows give ceil(2.3) = 3 chunks
            // of 10, 10 and 3, and 0 rows give no chunks, so the method returns an empty message.
            int ELDADORIndexCount = (int)Math.Ceiling(((double)ELDADORApplySelectDt.Rows.Count) / 10);
            Dictionary<int, List<DataRow>> ccc = new Dictionary<int, List<DataRow>>();
            for (int i = 0; i < ELDADORIndexCount; i++)
            {
                List<DataRow> zvl = new List<DataRow>();
                // The break ends the last, shorter chunk once the rows run out.
                for (int j = i * 10; j < (i + 1) * 10; j++)
                {
                    if (j < ELDADORApplySelectDt.Rows.Count)
                    {
                        zvl.Add(ELDADORApplySelectDt.Rows[j]);
                    }
                    else
                    {
                        break;
                    }
                }
                ccc[i] = zvl;
            }
            foreach (KeyValuePair<int, List<DataRow>> kv in ccc)
            {
                // Every chunk has at least one row, so index 0 exists. Clone copies only the
                // schema, and ItemArray copies values, so each chunk is sent as its own table.
                DataTable ccDt = kv.Value[0].Table.Clone();
                for (int i = 0; i < kv.Value.Count; i++)
                {
                    ccDt.Rows.Add(kv.Value[i].ItemArray);
                }
                // Each chunk is a separate get request with the stored credentials.
                ELDADORApplyErrMessage = ZENDAZO_YZhandle.ELDADORApplyOnline(ccDt, ELDADORAppkey, ELDADORSecret, ELDADORSession, ELDADORCp_code, ELDADORRequestUrl, expressType, logicsType, PayMethod, lup_express);
                if (!string.IsNullOrEmpty(ELDADORApplyErrMessage))
                {
                    // Stops at the first failing chunk, so chunks already sent are not rolled
                    // back. The message is prefixed with ！.
                    return "！" + ELDADORApplyErrMessage;
                }
            }
            // Empty here when every chunk succeeded.
            return ELDADORApplyErrMessage;
        }
    }
}
