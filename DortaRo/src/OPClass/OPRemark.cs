/*
 * Runs an endless flag-and-remark cycle for one shop. Each pass fetches pending remark rows and
 * calls men1 on obj once per row with a shared batch GUID. It logs each result through
 * ExcuteSql.WriteRemarkLog and stores a run summary under the fixed model name 插旗备注. After every
 * pass it sleeps 同步间隔 minutes, then asks RunList.stopRun whether to dispose the thread and return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using DortaRo.Common;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    class OPRemark
    {
        /// <summary>
        /// Blocks the calling thread until stopRun asks it to exit. men1 must accept the shop row,
        /// one remark row and the batch id, and return a RemarkResult.
        /// </summary>
        public void Execute(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, Type var)
        {
            int runcount = 10;
            // An unparsable 同步间隔 keeps the default of 10 minutes between cycles.
            if (!int.TryParse(drShop["同步间隔"].ToString(), out runcount)) runcount = 10;
            ImportData imp = new ImportData();
            string msg = string.Empty;
            bool flag = true;
            while (true)
            {
                try
                {
                    #region 插旗备注
                    string Err_Msg1;
                    DataSet ds = new DataSet();
                    ds = ExcuteSql.GetFlagRemarkList(drShop["主帐号"].ToString(), drShop["主帐号"].ToString(), drShop["平台类型"].ToString(), drShop["店铺编号"].ToString(), out Err_Msg1);
                    // One batch id per pass links every men1 call with the summary stored at the
                    // end.
                    string runbatch = DortaRo.Common.Md5.getGUID();
                    RemarkResult remarkRes = default(RemarkResult);
                    RunMsg run_msg = new RunMsg();
                    string startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    int succnt1 = 0;
                    int failcnt1 = 0;
                    int rowcount1 = 0;
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        rowcount1 = ds.Tables[0].Rows.Count;
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[0].Rows[i];
                            remarkRes = (RemarkResult)men1.Invoke(obj, new object[] { drShop, dr, runbatch });
                            // The threshold here is stricter than in delivery: codes above 1 count
                            // as failures, so a code of 2 adds to failcnt1.
                            if ((int)remarkRes.resultCode > 1)
                            {
                                failcnt1++;
                            }
                            else
                            {
                                succnt1++;
                            }
                            // Each row is logged with its result code, 原始编号, 订单编号, request URL and
                            // response, whether it succeeded or failed.
                            ExcuteSql.WriteRemarkLog(drShop["主帐号"].ToString(), drShop["主帐号"].ToString(), drShop["平台类型"].ToString(), drShop["店铺编号"].ToString(),
                                ((int)remarkRes.resultCode).ToString(), dr["原始编号"].ToString(), opType, dr["订单编号"].ToString(), remarkRes.requestUrl, remarkRes.responeStr, out Err_Msg1);
                        }
                    }
                    string endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    run_msg.Success = flag == true ? "成功" : "失败";
                    run_msg.Dr = drShop; run_msg.EndTime = run_msg.ExcuteEndTime = endTime;
                    run_msg.StartTime = run_msg.ExcuteStartTime = startTime;
                    // The mode text is fixed to 服务器, and the row count fills both the pending and
                    // the selected slots.
                    run_msg.ExcuteRunMsg = string.Format("插旗方式：{0},待备注条数：{1},选中条数：{2}", "服务器", rowcount1, rowcount1);
                    run_msg.ExcuteMsg = flag == true ? string.Format("成功{0},失败{1}", succnt1, failcnt1) : msg;
                    run_msg.runbatch = runbatch; run_msg.RunModel = "插旗备注";
                    if (string.IsNullOrEmpty(run_msg.ExcuteMsg))
                    {
                        run_msg.ExcuteMsg = "";
                    }
                    // The summary uses the fixed name 插旗备注, while the thread disposal and the stop
                    // log below use opType.
                    imp.InsertTradeRunMsg(run_msg, "插旗备注", out Err_Msg1);
                    if (!flag)
                    {
                        threadList.Dispose(arr, drShop, opType);
                        Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", msg, opType, drShop["主帐号"].ToString(), drShop["平台类型"].ToString(), drShop["店铺编号"].ToString()), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false);
                        return;
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // An exception abandons the rest of the pass, including its summary, and the
                    // loop goes on after the sleep.
                    Log.WriteLogs("", "", "", "订单插旗:" + ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                }
                finally
                {
                    // Sleeps 同步间隔 minutes after every pass; for example, 10 gives 600000 ms.
                    Thread.Sleep(runcount * 1000 * 60);
                }
                // Checked only after the sleep, so a stop request can wait up to one full
                // interval.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false);
                    return;
                }
            }
        }
    }
}
