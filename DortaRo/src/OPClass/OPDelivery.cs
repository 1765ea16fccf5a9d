/*
 * Runs an endless delivery cycle for one shop until it is stopped. Each pass fetches trades
 * awaiting shipment, using the guarantee-trade query when isGuard is set, and initialises the
 * platform handler through reflection. It then ships the whole table in one call or row by row
 * through men1, writing one delivery log per handled row. Every pass, even one that found nothing,
 * stores a run summary through ImportData and then sleeps 同步间隔 minutes. After the sleep,
 * RunList.stopRun decides whether the thread is disposed, and an authorisation message from
 * DeliveryInit also ends the loop.
 */
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    class OPDelivery
    {
        /// <summary>
        /// Blocks the calling thread and returns only after an authorisation failure or a stop
        /// request. obj must be an instance of var that has a public DeliveryInit. men1 is called
        /// on obj either with the whole table (batch mode) or with one trade row at a time.
        /// </summary>
        public void Execute(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, Type var, bool isGuard)
        {
            int runcount = 10;
            // If 同步间隔 does not parse or is not positive, runcount falls back to the default 10
            // minutes between cycles.
            if (!int.TryParse(drShop["同步间隔"].ToString(), out runcount) || runcount <= 0)
                runcount = 10;
            ImportData imp = new ImportData();
            // Shared across passes: it is the by-reference slot handed to DeliveryInit and, on
            // failure, the text written into the summary.
            string msg = string.Empty;
            // Set to false only on an authorisation error, which always ends the loop in the same
            // pass.
            bool flag = true;
            while (true)
            {
                try
                {
                    #region 发货
                    string Err_Msg1;
                    DataSet ds = new DataSet();
                    if (!isGuard)
                    {
                        ds = ExcuteSql.GetDeliveryTrade(drShop["主帐号"].ToString(), drShop["主帐号"].ToString(), drShop["店铺编号"].ToString(), out Err_Msg1);
                        int checkCount1, checkCount2;
                        // Only the ordinary path runs FahuoDataCheck over the fetched rows; its
                        // two counts are not used further here.
                        if (ds != null)
                            DeliveryTradeCheck.FahuoDataCheck(ds.Tables[0], out checkCount1, out checkCount2);
                    }
                    else
                    {
                        ds = ExcuteSql.GetDeliveryGuardTrade(drShop["主帐号"].ToString(), drShop["主帐号"].ToString(), drShop["平台类型"].ToString(), drShop["店铺编号"].ToString(), out Err_Msg1);
                    }
                    // One batch id per pass ties DeliveryInit, every men1 call, every delivery log
                    // row and the run summary together.
                    string ddlScFh = DortaRo.Common.Md5.getGUID();
                    DeliveryResult deliRes = default(DeliveryResult);
                    Dictionary<string, DeliveryResultPiLiang> dic_result = new Dictionary<string, DeliveryResultPiLiang>();
                    RunMsg run_msg = new RunMsg();
                    string startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    int succnt1 = 0;
                    int failcnt1 = 0;
                    int rowcount1 = 0;
                    // With no data set, no tables or no rows, shipping is skipped but the summary
                    // below is still stored, with zero counts.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        //初始化发货
                        MethodInfo DeliveryInit = var.GetMethod("DeliveryInit");
                        // The argument array is kept in a variable because reflection writes
                        // ref/out results back into it, so initPam[2] is how DeliveryInit returns
                        // its message.
                        object[] initPam = new object[] { drShop, ddlScFh, msg };
                        DeliveryInit.Invoke(obj, initPam);
                        msg = initPam[2].ToString();
                        // On this message nothing is shipped this pass; flag drives the failure
                        // summary and the exit further down.
                        if (!string.IsNullOrEmpty(msg) && msg.Contains("授权码填写错误"))
                        {
                            flag = false;
                        }
                        else
                        {
                            string piliang = string.Empty;
                            if (drShop.Table.Columns.Contains("是否批量发货"))
                                piliang = drShop["是否批量发货"].ToString();
                            // Batch mode needs the 是否批量发货 column to exist and hold "1" or "true"
                            // in any letter case; anything else, including a missing column, ships
                            // row by row.
                            if (piliang == "1" || piliang.ToLower() == "true")
                            {
                                // The copy is taken before men1 receives the original table, so
                                // the loop walks the rows as they were fetched.
                                DataTable dtH = ds.Tables[0].Copy();
                                dic_result = new Dictionary<string, DeliveryResultPiLiang>();
                                // men1 must return a dictionary keyed by 系统编号; this replaces the
                                // empty dictionary created just above.
                                dic_result = (Dictionary<string, DeliveryResultPiLiang>)men1.Invoke(obj, new object[] { drShop, ds.Tables[0], ddlScFh });
                                foreach (DataRow drDFH in dtH.Rows)
                                {
                                    rowcount1 = dtH.Rows.Count;
                                    string responeStr = string.Empty; string requestUrl = string.Empty;
                                    string resultCode = string.Empty;
                                    string bjnum = string.Empty; string ylnum = string.Empty; string mlsnum = string.Empty;
                                    string jhnum = string.Empty;

                                    string syscode = drDFH["系统编号"].ToString();
                                    // Optional columns: when a column is absent the matching value
                                    // is passed to the log as an empty string.
                                    if (dtH.Columns.Contains("订单包裹数量"))
                                        ylnum = drDFH["订单包裹数量"].ToString();
                                    if (dtH.Columns.Contains("订单可发包裹数量"))
                                        bjnum = drDFH["订单可发包裹数量"].ToString();
                                    if (dtH.Columns.Contains("美丽说编号"))
                                        mlsnum = drDFH["美丽说编号"].ToString();
                                    if (dtH.Columns.Contains("建行物流编号"))
                                        jhnum = drDFH["建行物流编号"].ToString();

                                    // Rows with no entry in the batch result are neither counted
                                    // nor logged, so success plus failure can be lower than the
                                    // pending count in the summary.
                                    if (dic_result.ContainsKey(syscode))
                                    {
                                        DeliveryResultPiLiang piliangres = dic_result[syscode];
                                        resultCode = ((int)piliangres.resultCode).ToString();
                                        responeStr = piliangres.responeStr;

                                        // Result codes up to 2 count as success and higher ones as
                                        // failure; for example, 2 adds to succnt1 and 3 adds to
                                        // failcnt1.
                                        if ((int)piliangres.resultCode > 2)
                                        {
                                            failcnt1++;
                                        }
                                        else
                                        {
                                            succnt1++;
                                        }
                                        string IsGuaranteeTrade = "0";
                                        if (isGuard)
                                            IsGuaranteeTrade = "1";
                                        // Placeholders are filled in order with 交易编号, 原始编号, 快递公司,
                                        // btnid, 快递单号 and 系统编号 of the same row.
                                        string remark = "交易编号{0},原始编号{1},快递公司{2},快递公司代码{3},运单号{4},系统编号{5}";
                                        remark = string.Format(remark, drDFH["交易编号"].ToString(), drDFH["原始编号"].ToString(), drDFH["快递公司"].ToString(), drDFH["btnid"].ToString(), drDFH["快递单号"].ToString(), drDFH["系统编号"].ToString());
                                        DataSet dsTmp = new DataSet();
                                        // In batch mode requestUrl stays empty and only the
                                        // response text from the dictionary entry is logged.
                                        // Err_Msg1 is overwritten on each call.
                                        ExcuteSql.WriteDeliveryLog(
                                                    drShop["主帐号"].ToString(), drShop["主帐号"].ToString(),
                                                    drShop["平台类型"].ToString(), drShop["店铺编号"].ToString(),
                                                    IsGuaranteeTrade, resultCode, ddlScFh, remark, opType, "订单发货中",
                                                    drDFH["原始编号"].ToString(), drDFH["btnid"].ToString(),
                                                    drDFH["快递公司"].ToString(), drDFH["快递单号"].ToString(),
                                                    drDFH["系统编号"].ToString(), requestUrl, responeStr,
                                                    drDFH["子订单列表"].ToString(), drDFH["是否子订单发货"].ToString(),
                                                    ylnum, bjnum, mlsnum, jhnum, out Err_Msg1);
                                    }
                                }
                            }
                            else
                            {
                                rowcount1 = ds.Tables[0].Rows.Count;

                                string bjnum = string.Empty; string ylnum = string.Empty; string mlsnum = string.Empty;
                                string jhnum = string.Empty;
                                // One men1 call per row, in table order. The optional column
                                // values are declared outside the loop, so each row overwrites
                                // them only when the column exists.
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    DataRow dr = ds.Tables[0].Rows[i];

                                    if (ds.Tables[0].Columns.Contains("订单包裹数量"))
                                        ylnum = dr["订单包裹数量"].ToString();
                                    if (ds.Tables[0].Columns.Contains("订单可发包裹数量"))
                                        bjnum = dr["订单可发包裹数量"].ToString();
                                    if (ds.Tables[0].Columns.Contains("美丽说编号"))
                                        mlsnum = dr["美丽说编号"].ToString();
                                    if (ds.Tables[0].Columns.Contains("建行物流编号"))
                                        jhnum = dr["建行物流编号"].ToString();

                                    // men1 must accept the shop row, the trade row and the batch
                                    // id, and return a DeliveryResult.
                                    deliRes = (DeliveryResult)men1.Invoke(obj, new object[] { drShop, dr, ddlScFh });
                                    if ((int)deliRes.resultCode > 2)
                                    {
                                        failcnt1++;
                                    }
                                    else
                                    {
                                        succnt1++;
                                    }
                                    string IsGuaranteeTrade = "0";
                                    if (isGuard)
                                        IsGuaranteeTrade = "1";
                                    string remark = "交易编号{0},原始编号{1},快递公司{2},快递公司代码{3},运单号{4},系统编号{5}";
                                    remark = string.Format(remark, dr["交易编号"].ToString(), dr["原始编号"].ToString(), dr["快递公司"].ToString(), dr["btnid"].ToString(), dr["快递单号"].ToString(), dr["系统编号"].ToString());
                                    ExcuteSql.WriteDeliveryLog(
                                        drShop["主帐号"].ToString(), drShop["主帐号"].ToString(),
                                        drShop["平台类型"].ToString(), drShop["店铺编号"].ToString(),
                                        IsGuaranteeTrade, ((int)deliRes.resultCode).ToString(), ddlScFh, remark, opType, "订单发货中",
                                        dr["原始编号"].ToString(), dr["btnid"].ToString(),
                                        dr["快递公司"].ToString(), dr["快递单号"].ToString(),
                                        dr["系统编号"].ToString(), deliRes.requestUrl, deliRes.responeStr,
                                        dr["子订单列表"].ToString(), dr["是否子订单发货"].ToString(),
                                        ylnum, bjnum, mlsnum, jhnum, out Err_Msg1);
                                }
                            }
                        }
                    }
                    string endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    run_msg.Success = flag == true ? "成功" : "失败";
                    run_msg.Dr = drShop; run_msg.EndTime = run_msg.ExcuteEndTime = endTime;
                    run_msg.StartTime = run_msg.ExcuteStartTime = startTime;
                    run_msg.ExcuteRunMsg = string.Format("发货方式{0},待发货条数{1}", opType, rowcount1);
                    // On authorisation failure the message from DeliveryInit replaces the
                    // success/failure counts.
                    run_msg.ExcuteMsg = flag == true ? string.Format("成功{0},失败{1}", succnt1, failcnt1) : msg;
                    run_msg.runbatch = ddlScFh; run_msg.RunModel = opType;
                    if (string.IsNullOrEmpty(run_msg.ExcuteMsg))
                    {
                        run_msg.ExcuteMsg = "";
                    }
                    imp.InsertTradeRunMsg(run_msg, opType, out Err_Msg1);
                    // The break runs inside try, so finally still sleeps a full interval before
                    // the method returns, after the thread entry is disposed from arr.
                    if (!flag)
                    {
                        threadList.Dispose(arr, drShop, opType);
                        Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", msg, opType, drShop["主帐号"].ToString(), drShop["平台类型"].ToString(), drShop["店铺编号"].ToString()), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false);
                        break;
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Any exception abandons the rest of the pass, including its summary, and the
                    // loop continues after the usual sleep.
                    Log.WriteLogs("", "", "", "批量发货:" + ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                }
                finally
                {
                    // The interval is in minutes; for example, 同步间隔 of 5 gives 5 * 1000 * 60 =
                    // 300000 ms. The sleep follows every pass, whether it succeeded or failed.
                    Thread.Sleep(runcount * 1000 * 60);
                }
                // The stop request is checked only after the sleep, so a request can wait up to
                // one full interval before it takes effect.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false);
                    break;
                }
            }
        }
    }
}
