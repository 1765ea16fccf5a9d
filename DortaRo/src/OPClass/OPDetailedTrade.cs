/*
 * Runs an endless per-shop download loop for detailed orders. Each pass reads a page of pending
 * orders, calls the shop platform's methods through reflection to fetch details, imports what
 * comes back, and writes a run record. A GUID made for each pass ties the pending list, the
 * platform call, the import and the run record together. Between passes the thread sleeps for the
 * configured interval, and a clean pass switches the row to incremental mode. The loop ends when
 * the row's identity changes, when the platform reports an authorization error, or when the stop
 * check fires; each of these exits first removes the thread's entry from the thread list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using DortaRo.Common;
using DortaRo.Interface;
using System.Threading;
using System.Collections.Concurrent;

namespace DortaRo.OPClass
{
    public class OPDetailedTrade
    {

        /// <summary>
        /// Cleared only on a platform or authorization error. When false, the sleep is skipped and
        /// the error block writes a failure record and ends the loop.
        /// </summary>
        private bool right = true;
        /// <summary>
        /// True when the pass counts as successful. Only then does the finally block switch the row
        /// to incremental mode.
        /// </summary>
        private bool ReadInsert_Err = true;
        private string InsertLogs_Err = "";
        private string shopinfo = "";
        /// <summary>
        /// Start and end timestamps for the current pass, copied into the run record.
        /// </summary>
        private string ExcuteStartTime = "";
        private string ExcuteEndTime = "";
        private string Platform_Err = string.Empty;

        /// <summary>
        /// drShop is the live shop row, read again on every pass. obj is the platform instance, var
        /// is its Type, and men1 is its download method. opType labels the records and the stop
        /// log. dic_exit feeds the stop check, and arr is the thread list entries are removed from.
        /// </summary>
        public void ExecuteDetailed(System.Data.DataRow drShop, System.Reflection.MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, Type var)
        {
           
            // Set once before the loop, so the first pass reports normal mode. The loop never
            // resets it, so after a clean pass switches it to incremental, later passes report
            // incremental.
            drShop["同步方式"] = "普通";
            // These identity values are captured once. Each pass compares them with the live row
            // to detect that the row was changed elsewhere.
            var shangFuControlID = drShop["主帐号"].ToString();
            var cuserid = drShop["操作帐号"].ToString();
            var shopid = drShop["店铺编号"].ToString();
            var key1 = drShop["key1"].ToString();
            var key2 = drShop["key2"].ToString();
            var key3 = drShop["key3"].ToString();
            var key4 = drShop["key4"].ToString();
            var tradestatus = drShop["单据状态"].ToString();
            string PlatFormType = drShop["平台类型"].ToString();

            // If the column does not parse, TryParse writes 0, not the 1000 set here; the
            // interval below keeps its default instead.
            int pagesize=1000;
           int.TryParse(drShop["分页条数"].ToString(),out pagesize);
           // Minutes between passes; a failed parse falls back to the default.
           int sleepMin =5;
           if (!int.TryParse(drShop["同步间隔"].ToString(), out sleepMin)) sleepMin = 5;

            while (true)
            {
                // Reset at the top of every pass so flags from the previous pass do not carry
                // over.
                right = true;
                ReadInsert_Err = true;
                Platform_Err = string.Empty;
                ExcuteEndTime = string.Empty;
                InsertLogs_Err = string.Empty;
                ExcuteStartTime = string.Empty;
                RunMsg runmsg = new RunMsg();
                DetailedTrade_Result result = new DetailedTrade_Result();
                InsertData importData = new InsertData();

                // Prefix that identifies the shop in every debug log entry written during this
                // pass.
                shopinfo = string.Format("主账号{0},平台类型{1},操作类型{2},店铺编号{3},", drShop["主帐号"], drShop["平台类型"], opType, drShop["店铺编号"]);
                DataSet dsSource = new DataSet();
                DataSet dsInsert = new DataSet();
                // Any difference in account, operator, shop or platform ends the loop. The email
                // and log show both the row's and the captured values, with key2 to key4 masked.
                if (shangFuControlID != drShop["主帐号"].ToString() || cuserid != drShop["操作帐号"].ToString() || shopid != drShop["店铺编号"].ToString()
                  || PlatFormType != drShop["平台类型"].ToString())
                {
                    string mesBuilder = "";

                    string EmailMsg = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})",
                        drShop["主帐号"].ToString(), drShop["操作帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(), "******", "******", "******",
                      shangFuControlID, cuserid, shopid, key1, "******", "******", "******");
                    string DiStr = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6})",
                        drShop["主帐号"].ToString(), drShop["操作帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(), "******", "******", "******");
                    // Removes the entry keyed by the row's current values and then the one keyed
                    // by the captured values, so both identities are cleared.
                    threadList.DisposeTrade(arr, drShop["主帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["类"].ToString(), opType, DiStr);
                    threadList.Dispose(arr, shangFuControlID, shopid, opType);
                    Utils.InsertEmail(shangFuControlID, shopid, EmailMsg, out mesBuilder);
                    // An empty out message from InsertEmail is recorded as a sent email.
                    if (string.IsNullOrEmpty(mesBuilder))
                    {
                        mesBuilder = "邮件已发送";
                    }
                    Log.WriteLogs("", "", "OPDetailedTrade.ExecuteDetailed", EmailMsg + mesBuilder, Application.StartupPath + "\\DRChange_Detailed.log", false);
                    return;
                }

                try
                {
                    ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    // This batch id passes through the pending-list query, both platform calls,
                    // the import and the run record.
                    var taskInfo = Md5.getGUID();
                    ExcuteSql excuteSQL = new ExcuteSql();
                    dsSource = excuteSQL.GetToDownloadlist(drShop["主帐号"].ToString(),drShop["主帐号"].ToString(), drShop["店铺编号"].ToString(), taskInfo, pagesize, out result.errmsg);
                    // The platform is called only when the list query returned no error and at
                    // least one row. Otherwise a read result is recorded below.
                    if (dsSource != null && result.errmsg == string.Empty && dsSource.Tables.Count > 0 && dsSource.Tables[0].Rows.Count > 0)
                    {
                       

                        // Reflection writes the out/ref value back into the argument array, which
                        // is why the error is read from objs[2] after Invoke.
                        MethodInfo CreateInterface = var.GetMethod("DetailedTradeInit");
                        object[] objs = new object[] { drShop, taskInfo, result.errmsg };

                        CreateInterface.Invoke(obj, objs);
                        Platform_Err = objs[2].ToString();
                        // A non-empty init error jumps to the error block. Leaving the try this
                        // way still runs the finally block, which skips the sleep because right is
                        // false.
                        if (!string.IsNullOrEmpty(Platform_Err))
                        {
                            right = false;
                            goto error;
                        }
                        try
                        {
                            // As with init, the updated result object is read back from objs[2]
                            // after the call.
                            objs = new object[] { drShop, dsSource, result, taskInfo, tradestatus };
                           
                            dsInsert = men1.Invoke(obj, objs) as DataSet;
                            result = (DetailedTrade_Result)objs[2];
                            // An authorization-code error in the platform message takes the same
                            // exit as an init error.
                            if (!string.IsNullOrEmpty(result.errmsg) && result.errmsg.Contains("授权码填写错误"))
                            {
                                right = false;
                                goto error;
                            }
                            string[] fileNameList = new string[] { };
                            string runMsg = string.Empty;
                            // The import runs only when the platform returned more than one table.
                            // A null or single-table result is recorded as a fetch failure.
                            if (dsInsert != null && dsInsert.Tables.Count >1)
                            {
                                string[] memoColumn = { "订单备注", "买家留言" };
                                runMsg = importData.ImportDetailedTradeData(dsInsert, memoColumn, result.filepath,
                               drShop["平台类型"].ToString(), drShop["店铺编号"].ToString(),
                               shangFuControlID, cuserid, taskInfo, opType, out result.errmsg, out fileNameList);
                            }
                            else if (dsInsert == null)
                            {
                                runMsg = "[获取异常] " + drShop["平台类型"] + "平台返回NULL数据,请联系Fabrikam技术人员处理！" + result.errmsg;
                                Log.WriteLogs("", "", "", shopinfo + string.Format("同步订单明细{0}{1}", result.errmsg, InsertLogs_Err), Application.StartupPath + "\\runinsertdebug_Detailed.log", false);
                                
                            }
                            else
                            {
                                runMsg = "[获取异常]" + result.errmsg;
                                Log.WriteLogs("", "", "", shopinfo + string.Format("同步订单明细{0}{1}", result.errmsg, InsertLogs_Err), Application.StartupPath + "\\runinsertdebug_Detailed.log", false);
                            }
                            ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            int ReturnCode = 0;
                            // Example: with no error message, a runMsg containing either the
                            // success marker or the zero-download marker gives 1. Any non-empty
                            // errmsg gives 0, whatever runMsg says.
                            if ((string.IsNullOrEmpty(result.errmsg) && runMsg.ToString().Contains("成功")) || (string.IsNullOrEmpty(result.errmsg) && runMsg.ToString().Contains("下载0")))
                            {
                                ReturnCode = 1;
                            }
                            // Downgrades to failure when the recorded run message reports a
                            // nonzero order count but the import shows nothing downloaded,
                            // imported or updated.
                            if (!string.IsNullOrEmpty(runmsg.ExcuteRunMsg) && runmsg.ExcuteRunMsg.Contains("条订单") && !runmsg.ExcuteRunMsg.Contains("共0条订单") && runMsg.ToString().Contains("下载0,导入0,更新0!"))
                            {
                                ReturnCode = 0;
                            }

                            runmsg.Dr = drShop;
                            runmsg.EndTime = ExcuteEndTime;
                            runmsg.ExcuteEndTime = ExcuteEndTime;
                            runmsg.StartTime = ExcuteStartTime;
                            runmsg.ExcuteStartTime = ExcuteStartTime;
                            runmsg.fileNameList = fileNameList;
                            runmsg.ExcuteRunMsg = right ? result.runmsg : "[鉴权异常]请检查API授权码填写是否正确!";
                            runmsg.runbatch = taskInfo;
                            runmsg.RunModel = drShop["同步方式"].ToString();
                            // The run record is written for both outcomes. Only the flag set here
                            // decides whether the mode switches to incremental.
                            if (ReturnCode == 1)
                            {
                                runmsg.ExcuteMsg = runMsg;
                                runmsg.Success = "成功";
                                importData.InsertTradeRunMsg(runmsg, opType, out InsertLogs_Err);
                                ReadInsert_Err = true;
                            }
                            else
                            {
                                ReadInsert_Err = false;
                                // Failure records append the platform error to the import message.
                                runmsg.ExcuteMsg = runMsg + result.errmsg;
                                runmsg.Success = "失败";
                                importData.InsertTradeRunMsg(runmsg, opType, out InsertLogs_Err);
                            }

                            // A failed write of the run record is logged only to the local debug
                            // file.
                            if (!string.IsNullOrEmpty(InsertLogs_Err))
                            {
                                Log.WriteLogs("", "", "", shopinfo + string.Format("同步订单明细{0}{1}", result.errmsg, InsertLogs_Err), Application.StartupPath + "\\runinsertdebug_Detailed.log", false);
                            }

                        }
                        catch (Exception e) { ReadInsert_Err = false; Log.WriteLogs("", "", e.ToString(), shopinfo + string.Format("同步订单明细{0}{1}", result.errmsg, InsertLogs_Err), Application.StartupPath + "\\runinsertdebug_Detailed.log", false); }
                        finally 
                        {
                            // Both data sets are released whether the platform call or the import
                            // succeeds or throws.
                            if (dsSource != null) dsSource.Dispose();
                            if (dsInsert != null) dsInsert.Dispose();

                        }
                       
                    }

                    else
                    {

                        // An empty pending list still counts as a successful pass, so the loop
                        // sleeps and the row can move to incremental mode.
                        if (dsSource != null && result.errmsg == string.Empty && dsSource.Tables[0].Rows.Count == 0)
                        {
                            ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            runmsg.Dr = drShop;
                            runmsg.EndTime = ExcuteEndTime;
                            runmsg.ExcuteEndTime = ExcuteEndTime;
                            runmsg.StartTime = ExcuteStartTime;
                            runmsg.ExcuteStartTime = ExcuteStartTime;
                            runmsg.fileNameList = null;
                            runmsg.ExcuteRunMsg = "[读取成功]读取0条待下载的订单";
                            runmsg.runbatch = taskInfo;
                            runmsg.Success = "成功";
                            runmsg.RunModel = drShop["同步方式"].ToString();
                            importData.InsertTradeRunMsg(runmsg, opType, out InsertLogs_Err);
                            ReadInsert_Err = true;
                        }
                        else
                        {

                            // A query error or a null data set is recorded as a read failure. That
                            // keeps the mode unchanged, but the loop still sleeps and retries.
                            ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            runmsg.Dr = drShop;
                            runmsg.EndTime = ExcuteEndTime;
                            runmsg.ExcuteEndTime = ExcuteEndTime;
                            runmsg.StartTime = ExcuteStartTime;
                            runmsg.ExcuteStartTime = ExcuteStartTime;
                            runmsg.fileNameList = null;
                            runmsg.ExcuteRunMsg = "[读取异常]" + result.errmsg;
                            runmsg.runbatch = taskInfo;
                            runmsg.Success = "失败";
                            runmsg.RunModel = drShop["同步方式"].ToString();
                            importData.InsertTradeRunMsg(runmsg, opType, out InsertLogs_Err);
                            ReadInsert_Err = false;
                        }
                    }
                }
                catch (Exception e)
                { ReadInsert_Err = false; Log.WriteLogs("", "", "", shopinfo + string.Format("同步订单明细{0}{1}", e.ToString() + result.errmsg, InsertLogs_Err), Application.StartupPath + "\\runinsertdebug_Detailed.log", false); }
                finally
                {
                    // Also reached after an exception in the pass, which still sleeps. Example:
                    // sleepMin 5 waits 5 × 1000 × 60 = 300000 ms.
                    if(right)
                    {
                        Thread.Sleep(sleepMin * 1000 * 60);
                        if (ReadInsert_Err)
                        {
                            // Passes the row to the check helper with the incremental value for
                            // the sync-mode column. Later passes report the mode from the row.
                            ZendazoDataCheck.UpdateRowSource(drShop, "增量", "同步方式");
                        }
                    }

                }
            // Reached after every pass. When right is false it writes an authorization failure
            // record with a fresh batch id and ends the thread.
            error:
                if (!right)
                {
                    runmsg = new RunMsg();
                    runmsg.Dr = drShop;
                    runmsg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // Keeps incremental if the row already has it; any other value is reported as
                    // normal.
                    runmsg.RunModel = drShop["同步方式"].ToString() != "增量" ? "普通" : drShop["同步方式"].ToString();
                    runmsg.runbatch = Md5.getGUID();
                    runmsg.Success = "失败";
                    runmsg.ExcuteMsg = string.Format("[鉴权异常]请检查API授权码填写是否正确! {0}", Platform_Err);
                    runmsg.ExcuteRunMsg = "";
                    runmsg.fileNameList = null;
                    importData.InsertTradeRunMsg(runmsg, opType, out InsertLogs_Err);
                    if (!string.IsNullOrEmpty(InsertLogs_Err))
                    {
                        Log.WriteLogs("", "", "", shopinfo + string.Format("同步订单明细{0}{1}", result.errmsg, InsertLogs_Err), Application.StartupPath + "\\runinsertdebug_Detailed.log", false);
                    }
                    threadList.Dispose(arr, drShop, opType);
                    return;
                }
                // Checked only after a pass that had no authorization error. A stop ends the loop
                // without another sleep.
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
