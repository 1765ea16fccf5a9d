/*
 * Runs an endless refund loop for one shop. Each pass reads the shop's pending refund rows. It
 * calls the reflected RefundInit and then men1 for each row on obj, logs each row's result and
 * writes one run summary. It then sleeps for the shop's interval in minutes. The loop ends only
 * when RefundInit reports an authorization-code error or when RunList.stopRun says to stop. Both
 * exits call threadList.Dispose first.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DortaRo.Common;

namespace DortaRo.OPClass
{
    class OPTradeRefund
    {
        public void Execute(DataRow drShop, MethodInfo men1, string opType, System.Collections.Generic.Dictionary<string, string> dic_exit, threadList arr, object obj, Type var)
        {
            int stime = 10;
            // The interval is in minutes. TryParse leaves stime at 0 when parsing fails, so it is
            // reset to 10 here. For example, "5" gives 5 * 1000 * 60 = 300000 ms between passes.
            if (!int.TryParse(drShop["同步间隔"].ToString(), out stime))
            {
                stime = 10;
            }
            ImportData bll = new ImportData();
            string errorMsg = string.Empty;
            bool flag = true;
            while (true)
            {
                try
                {
                    string data;
                    DataSet ds = new DataSet();
                    ds = ExcuteSql.GetRefundTrade(drShop["主帐号"].ToString(),
                                                  drShop["店铺编号"].ToString(),
                                                  out data);
                    // One batch id links the init call, every row's refund call and the summary
                    // row of this pass.
                    string runbatch = Md5.getGUID();
                    RefundResult rs = new RefundResult();
                    RunMsg run = new RunMsg();
                    string startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    int success = 0;
                    int fail = 0;
                    int rowsCount = 0;

                    MethodInfo fhs = null;
                    //数据源有数据才执行退款
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        fhs = var.GetMethod("RefundInit");
                        // Slot 2 carries RefundInit's error message back through reflection, and
                        // the next lines read it from the array.
                        object[] parametersArray1 = new object[] { drShop, runbatch,rs.errMsg};
                        fhs.Invoke(obj, parametersArray1);
                        errorMsg = parametersArray1[2].ToString();
                        // Only this authorization error stops the work. Any other init message
                        // still lets the rows be refunded.
                        if (!string.IsNullOrEmpty(errorMsg) && errorMsg.Contains("授权码填写错误"))
                        {
                            flag = false;
                        }
                        else
                        {
                            rowsCount = ds.Tables[0].Rows.Count;
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                DataRow rd = ds.Tables[0].Rows[i];

                                object[] parametersArray = new object[] { drShop, rd, runbatch };
                                // men1 takes (shop row, refund row, batch id) and returns a
                                // RefundResult. Every code other than Refund_Failure counts as a
                                // success.
                                rs = (RefundResult)men1.Invoke(obj, parametersArray);
                                if (rs.resultCode == RefundResultCode.Refund_Failure)
                                {
                                    fail++;
                                }
                                else
                                {
                                    success++;
                                }

                                // Each row is logged with its numeric result code, its original
                                // number and its refund number.
                                ExcuteSql.WriteRefundLog(drShop["主帐号"].ToString(), ((int)rs.resultCode).ToString(), rd["原始编号"].ToString(), rd["退款单号"].ToString(), rs.responeStr, out data);
                            }
                        }
                    }
                    string endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

                    run.Success = flag ? "成功" : "失败";

                    run.Dr = drShop;
                    run.ExcuteEndTime = run.EndTime = endTime;
                    run.ExcuteStartTime = run.StartTime = startTime;


                    run.ExcuteRunMsg = string.Format("退款方式{0},待退款条数{1}", opType, rowsCount);
                    // On an authorization failure, the init error replaces the success and failure
                    // counts.
                    run.ExcuteMsg = flag ? string.Format("成功{0},失败{1}", success, fail) : errorMsg;
                    run.runbatch = runbatch;
                    run.RunModel = opType;
                    if (string.IsNullOrEmpty(run.ExcuteMsg))
                    {
                        run.ExcuteMsg = "";
                    }
                    // A summary is written on every pass, even with no rows. In that case
                    // rowsCount is 0 and the message is "成功0,失败0".
                    bll.InsertTradeRunMsg(run, opType, out data);
                    if (!flag)
                    {
                        threadList.Dispose(arr, drShop, opType);
                        Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", errorMsg, opType, drShop["主帐号"].ToString(), drShop["平台类型"].ToString(), drShop["店铺编号"].ToString()), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged. After the sleep the loop starts again.
                    Log.WriteLogs("", "", "", "批量退款:" + ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                }
                finally
                {
                    // This also runs on the authorization-error return, so the thread sleeps a
                    // full interval before exiting.
                    System.Threading.Thread.Sleep(stime * 1000 * 60);
                }

                // The stop request is checked only after each pass and its sleep.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                    return;
                }
            }
        }
    }
}
