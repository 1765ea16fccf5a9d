/*
 * Runs an endless sync loop for one shop that downloads trade ratings through a plug-in method
 * called by reflection. On each pass, every status listed in the shop's 单据状态 is fetched in turn
 * and imported. A run-message row is recorded for each status. After a pass in which the last
 * import succeeded, the shop is switched to incremental sync and its date window is moved on. Each
 * pass ends with a sleep of the configured minutes. The loop ends on an authorization error or
 * when RunList.stopRun reports a stop request.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DortaRo.Common;
#endregion

namespace DortaRo.OPClass {
    /// <summary>
    /// API扩展功能类
    /// </summary>
    class OPExtendedFun {
        /// <summary>
        /// 下载评价
        /// </summary>
        /// <param name="drShop">店铺类</param>
        /// <param name="men1">方法</param>
        /// <param name="opType">业务类型</param>
        /// <param name="dic_exit">业务记录</param>
        /// <param name="arr">线程记录</param>
        /// <param name="isGuard">守护程序</param>
        public void GetTradeRates(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, bool isGuard) {


            // The interval is in minutes. A non-numeric 同步间隔 falls back to 10, which gives a sleep
            // of 600000 ms.
            int time = 10; 
            ImportData import = new ImportData();
            if (!int.TryParse(drShop["同步间隔"].ToString(), out time))
                time = 10;
            string errmsg = string.Empty;
            // runbatch and runStart are set once, before the loop, so every pass and every status
            // shares the same batch id and start time.
            string runbatch = Md5.getGUID();
            RunMsg runmsg = new RunMsg();
            string runStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
            string tradeRate_msg = string.Empty;
            string tradeRate_result = string.Empty;
            bool continue_run = true;
           

            //单据状态
            String strStatus = drShop["单据状态"].ToString();
            // A value such as "a,b" gives two plug-in calls per pass; an empty value still gives
            // one call, with an empty status.
            string[] statusList = strStatus.Split(',');
               
            while (true) {
                
                try {
                    bool isSuccess = false;
                    foreach(string statusstr in statusList)
                    {
                        // Slots 4 and 5 are read back after Invoke, so the target method is
                        // expected to take its last two parameters as out or ref strings. A null
                        // at slot 5 makes ToString throw, and the pass ends in the catch.
                        object[] path = new object[] { drShop, runbatch, isGuard, statusstr, tradeRate_result, tradeRate_msg };

                        DataSet ds = (DataSet)men1.Invoke(obj, path);

                        if (path[4] != null)
                        {
                            tradeRate_result = path[4].ToString();
                        }
                        tradeRate_msg = path[5].ToString();

                        ///**授权错误
                        if (tradeRate_msg.Contains("授权码填写错误")) {
                            // Once false, the flag is never reset. The remaining statuses still
                            // run in this pass, but their run message becomes the authorization
                            // text.
                            continue_run = false;
                        }

                        string ds_Nums = "0";
                        if (ds != null && ds.Tables.Count > 0) {
                            ds_Nums = ds.Tables[0].Rows.Count.ToString();
                        }

                        string runEnd = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                        string runStart0 = drShop["开始时间"].ToString();
                        string runEnd0 = drShop["结束时间"].ToString();


                        string errError = import.ImportTradeRateData(ds, drShop, null, tradeRate_result, runbatch, opType, out errmsg);
                        // isSuccess is overwritten for each status, so after the loop it reflects
                        // only the last status imported.
                        if (string.IsNullOrEmpty(errmsg))
                        {
                            isSuccess = true;
                        }
                        else
                        {
                            isSuccess = false;

                        }

                        runmsg.EndTime = runEnd0;
                        runmsg.ExcuteEndTime = runEnd;
                        runmsg.StartTime = runStart0;
                        runmsg.ExcuteStartTime = runStart;
                        runmsg.Dr = drShop;
                        runmsg.ExcuteMsg = continue_run
                            ? String.Format("同步{1}评价{0}条", ds_Nums, statusstr)
                            : tradeRate_msg;
                        runmsg.ExcuteRunMsg = errError;
                        runmsg.runbatch = runbatch;
                        runmsg.RunModel = opType;
                        if (string.IsNullOrEmpty(errmsg))
                            runmsg.Success = "成功";
                        else
                            runmsg.Success = "失败";
                        import.InsertTradeRunMsg(runmsg, opType, out errmsg);
                    }
                    // The thread record is released and the shop, platform and account are logged
                    // before the method exits.
                    if (!continue_run) {
                        threadList.Dispose(arr, drShop, opType);

                        Log.WriteLogs("", "", "",
                            String.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", tradeRate_msg, opType,
                                drShop["主帐号"].ToString(), drShop["平台类型"].ToString(),
                                drShop["店铺编号"].ToString()), Application.StartupPath + "\\" + opType + ".log", false);

                        // Returning from inside the try still runs the finally block, so the
                        // thread sleeps one full interval before it exits.
                        return;
                    }
                    if (isSuccess)
                    {
                        // Later calls pass isGuard as true. Together with the 增量 sync mode and the
                        // updated window, this makes the next pass fetch only new data.
                        isGuard = true;
                        ZendazoDataCheck.UpdateRowSource(drShop, "增量", "同步方式");//同步方式
                        ZendazoDataCheck.UpdateStartEndDate(drShop);
                    }

                } catch (Exception ex) {
                    Log.WriteLogs("", "", "",
                        "同步评价:" + ex + "\r\nSource:\r\n" + ex.Source + "\r\nStackTrace:\r\n" + ex.StackTrace + "\r\nTargetSite:\r\n" + ex.TargetSite, Application.StartupPath + @"\rundebug.log", false);
                } finally {
                    // For example, 同步间隔 "15" gives 15*1000*60 = 900000 ms. The sleep also runs
                    // after an exception.
                    System.Threading.Thread.Sleep(time * 1000 * 60); //时间间隔单位为:分,间隔线程的时间
                }
                // The stop check runs only after the sleep, so a stop request takes effect up to
                // one interval late.
                if (RunList.stopRun(dic_exit, drShop, opType)) {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "",
                        String.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType),
                        Application.StartupPath + "\\" + opType + ".log", false);
                    break;
                }
            }
        }
    }
}
