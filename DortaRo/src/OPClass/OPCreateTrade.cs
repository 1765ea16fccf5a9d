/*
 * Runs an endless sync loop for one shop row. Each pass fetches orders by calling a supplied
 * method through reflection, once per configured order status or once with an empty status, then
 * stores them through InsertData and records a RunMsg report. ExecuteCreate drives the loop and
 * InsertTradeData handles each fetched DataSet; they share the fields right, InsertTrade and
 * returnTrade. The second method sets these, and the first reads them to decide whether to stop,
 * whether to sleep and whether to switch the row to incremental mode. The loop ends when the row's
 * identifiers change, when a fetch reports an error, or when RunList.stopRun asks it to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo.Common;

using DortaRo.Model;

using System.Threading;
using System.Reflection;
using DortaRo.Interface;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    class OPCreateTrade
    {
        /// <summary>
        /// Passed into each reflected call and replaced by whatever that call leaves in slot 1 of
        /// the argument array, so each call receives the previous call's result.
        /// </summary>
        CreateTrade_Result tr = default(CreateTrade_Result);
        /// <summary>
        /// Reused across calls, except on the authorization-failure path, which replaces it with a
        /// new instance.
        /// </summary>
        RunMsg rm = new RunMsg();

        /// <summary>
        /// Set to false only by InsertTradeData when a fetch returns an error message; no code here
        /// sets it back to true.
        /// </summary>
        bool right = true;
        /// <summary>
        /// Holds the outcome of the current pass's inserts. It is reset to true at the top of each
        /// pass and read in the finally block to decide whether the row is updated.
        /// </summary>
        bool InsertTrade = true;
        /// <summary>
        /// Once false, ExecuteCreate returns right after the current InsertTradeData call.
        /// </summary>
        bool returnTrade = true;

        private string[] OrderStatus;
        private string[] fileNameList;
        private DataRow dr;

        public DataRow Dr
        {
            set
            {
                this.dr = value;
            }
            get
            {
                return this.dr;
            }
        }

        /// <summary>
        /// Copied from tr.filepath_base on every InsertTradeData call.
        /// </summary>
        string filepath_base = null;

        /// <summary>
        /// Leaves its loop only by break or return. opType names the thread and the log files, and
        /// exprie is stored as the thread's expiry text.
        /// </summary>
        public void ExecuteCreate(DataRow drShop, object obj, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, Dictionary<string, ThreadRun> dic_thread,string exprie = "30")
        {
            //获取平台类型
            string shopid = drShop["店铺编号"].ToString();
            string userID = drShop["主帐号"].ToString();
            string WFPUser = drShop["操作帐号"].ToString();
            string platform = drShop["平台类型"].ToString();
            string key1 = drShop["key1"].ToString();
            string key2 = drShop["key2"].ToString();
            string key3 = drShop["key3"].ToString();
            string key4 = drShop["key4"].ToString();
            string timeInterval = drShop["同步间隔"].ToString();
            string rowStatus = drShop["单据状态"].ToString();

            string RunModel = drShop["同步方式"].ToString();

            string ExcuteStartTime = drShop["开始时间"].ToString();
            string ExcuteEndTime = drShop["结束时间"].ToString();
            string IntervalDate = drShop["同步时间段"].ToString();
            int IntervalMinute=10;
            // If 同步间隔 is not a number, the default of 10 minutes is used.
            bool Interval = int.TryParse(timeInterval,out IntervalMinute);
            if (!Interval) IntervalMinute = 10;

            // 订单备注 买家留言   特殊列
            string[] specialCol = new string[] { "订单备注", "买家留言" };

            // Identifies this worker in log lines, for example "主账号U1,店铺编号S1,平台类型P,操作类型Create,".
            string dic_thread_condition = "主账号" + drShop["主帐号"] + ",店铺编号" + drShop["店铺编号"] + ",平台类型" + drShop["平台类型"] + ",操作类型" + opType + ",";
            // Each pass registers the thread state, rebuilds the status list, checks the row, then
            // fetches and inserts; its finally block sleeps and may update the row.
            while (true)
            {
                InsertTrade = true;
                //注册线程属性信息

                ThreadRun thread = new ThreadRun();
                thread.ThreadType = opType;
                thread.ThreadName = opType + userID + shopid;
                thread.ThreadRunTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                thread.ThreadExprieTime = exprie;
                // The thread record is rewritten on every pass with the current time, so
                // ThreadRunTime shows when the latest pass began.
                ThreadStateLook.writeState(dic_thread, thread);
                
                //将特殊的运行状态拆分成数组

                if (!string.IsNullOrEmpty(rowStatus))
                {
                    // Comma-separated statuses each get their own fetch, so "A,B" gives two calls,
                    // and each entry is trimmed when it is passed. An empty 单据状态 gives a single
                    // call with an empty status.
                    OrderStatus = rowStatus.Split(',');
                    listStatus = new List<string>();
                    foreach (string status in OrderStatus)
                    {
                        listStatus.Add(status);
                    }
                }
                else
                {
                    listStatus = null;
                }

                //数据判断，避免主账号、店铺、操作账号等数据中间修改或删除导致线程停止而来不及删除数据库存中的线程信息所引发的问题。
                bool shopChanged = false;
                try
                {
                    // userID, WFPUser and shopid were read once at entry, while drShop is read
                    // live, so this check detects edits made to the shared row since the loop
                    // began.
                    if (userID != drShop["主帐号"].ToString() || WFPUser != drShop["操作帐号"].ToString() || shopid != drShop["店铺编号"].ToString())
                    {
                        string msg = ""; //邮件内容

                        //发送同步界面停止执行信息
                        string dicValue1 = "dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})";

                        // Only key1 is written in clear text; key2 to key4 are replaced by
                        // asterisks in both the row half and the captured half.
                        string email = string.Format(dicValue1, drShop["主帐号"].ToString(), drShop["操作帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(), "******", "******", "******", userID, WFPUser, shopid,key1, "******", "******", "******");

                        string dicValue2 = "dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6})";
                        string dic = string.Format(dicValue2, drShop["主帐号"].ToString(), drShop["操作帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(), "******", "******", "******");
                        threadList.DisposeTrade(arr, drShop["主帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["类"].ToString(), opType, dic);
                        threadList.Dispose(arr, userID, shopid, opType);
                        // If msg is empty after sending, it is replaced by 邮件已发送 before it goes
                        // into the log.
                        Utils.InsertEmail(userID, shopid, email, out msg);
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = "邮件已发送";
                        }

                        string logInfo = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2}),变量(主帐号:{3},操作帐号:{4},店铺编号:{5})", drShop["主帐号"].ToString(), drShop["操作帐号"].ToString(), drShop["店铺编号"].ToString(), userID, WFPUser, shopid);
                        Log.WriteLogs("", "", "OPCreateTrade.CreateTrade", logInfo + msg, Application.StartupPath + "\\DRChange_CreateTrade.log", false);
                        shopChanged = true;
                        // break leaves the loop, but the finally block below still runs;
                        // shopChanged keeps it from sleeping or updating the row.
                        break;
                    }

                    // One batch id per pass, shared by every status fetched in it and stored in
                    // each RunMsg.
                    string runbatch = Md5.getGUID();
                    DataSet ds = new DataSet();
                    try
                    {
                        if (listStatus != null)
                        {
                            for (int i = 0; i < listStatus.Count; i++)
                            {
                                string ExcuteTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

                                // The arguments are, in order, the row, the previous result, the
                                // batch id and the status; the reflected method is invoked with
                                // these four.
                                object[] Params3 = new object[] { drShop, tr, runbatch, listStatus[i].ToString().Trim() };

                                //获取数据
                                ds = (DataSet)men1.Invoke(obj, Params3);
                                // MethodInfo.Invoke copies by-ref arguments back into the array,
                                // so slot 1 now holds the result the method produced.
                                tr = (CreateTrade_Result)Params3[1];

                                //创建时间订单入库方法
                                bool prevInsert = InsertTrade;
                                InsertTradeData(drShop, ExcuteTime, ds, specialCol, tr, platform, shopid, userID, WFPUser, runbatch, opType, out err, out fileNameList, "Create", dic_thread_condition,arr,dic_exit);
                                // Combining with the previous value makes a failure stick across
                                // statuses: per-status results of true, false, true leave
                                // InsertTrade false.
                                InsertTrade = InsertTrade && prevInsert;

                                if (!returnTrade)
                                {
                                    // Returning from inside the try still runs the outer finally
                                    // block. So when right is still true (a stop request), the
                                    // method sleeps the interval and may update the row before it
                                    // exits.
                                    return;
                                }
                            }
                        }
                        else if (listStatus == null)
                        {
                            string ExcuteTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

                            // Without configured statuses, a single fetch is made with an empty
                            // status.
                            object[] Params3 = new object[] { drShop, tr, runbatch, "" };

                            //获取数据
                            ds = (DataSet)men1.Invoke(obj, Params3);
                            tr = (CreateTrade_Result)Params3[1];

                            //创建时间订单入库方法
                            InsertTradeData(drShop, ExcuteTime, ds, specialCol, tr, platform, shopid, userID, WFPUser, runbatch, opType, out err, out fileNameList, "Create", dic_thread_condition, arr, dic_exit);

                            if (!returnTrade)
                            {
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // err here is the value left by the last InsertTradeData call, or null if
                        // none has run on this instance.
                        Log.WriteLogs("", "", ex.ToString(), dic_thread_condition + string.Format("同步创建时间订单{0}{1}", tr.errmsg, err), Application.StartupPath + "\\runinsertdebug_Create.log", false);
                        // A failed fetch or insert prevents the row from being updated at the end
                        // of this pass.
                        InsertTrade = false;
                    }
                    finally
                    {
                        if (ds != null)
                            ds.Dispose();
                    }
                }
                catch (Exception exp)
                {
                    // Failures outside the fetch, such as errors while reading the row, are
                    // logged, and the loop continues with the next pass.
                    string shopname = "";
                    string shopcode = "";
                    string msg = "错误";
                    string showMsg = dic_thread_condition + "\r\n:" + exp.ToString() + "\r\nSource:" + exp.Source + "\r\nTargetSite:" + exp.TargetSite + "\r\nData:" + exp.Data;

                    Log.WriteLogs(shopname, shopcode, msg, showMsg, Application.StartupPath + "\\rundebug_Create.log", false);
                }
                finally
                {
                    // The sleep is IntervalMinute minutes converted to milliseconds, so 10 gives
                    // 600000. The product is an int, so it fits only up to 35791 minutes.
                    if (right && !shopChanged)
                    {
                        //整个手动同步结束时，将采集等待时间设置为修改后的时间。
                        Thread.Sleep(IntervalMinute * 1000 * 60);

                        // Only a fully successful pass switches 同步方式 to 增量 and calls
                        // ZendazoDataCheck.UpdateStartEndDate with 同步时间段; after a failure the row
                        // is left unchanged.
                        if (InsertTrade)
                        {
                            ZendazoDataCheck.UpdateRowSource(drShop, "增量", "同步方式");
                            ZendazoDataCheck.UpdateStartEndDate(drShop, IntervalDate, "同步创建时间","");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建时间入库接口
        /// </summary>
        /// <param name="platForm">平台类型</param>
        /// <param name="shopID">店铺ID</param>
        /// <param name="dbName">用户ID</param>
        /// <param name="ExcuteStartTime">开始执行时间</param>
        /// <param name="ds">从接口获取的数据</param>
        /// <param name="specialCol">特别处理的列数据</param>
        /// <param name="tr">接口打包数据</param>
        /// <param name="runbatch">批次号</param>
        /// <param name="wfpUser">操作账号</param>
        /// <param name="opType">操作类型</param>
        public void InsertTradeData(DataRow drShop, string ExcuteStartTime, DataSet ds, string[] specialCol, CreateTrade_Result tr, string platForm, string shopID, string dbName, string wfpUser, string runbatch, string opType, out string err,out string[] fileNameList,string ExType,string info, threadList arr, Dictionary<string, string> dic_exit)
        {
            // The outputs are cleared first, so on the error path callers get empty values rather
            // than leftovers.
            err = "";
            fileNameList = null;
            filepath_base = tr.filepath_base;
            //判断授权码错误
            if (!string.IsNullOrEmpty(tr.errmsg) && tr.errmsg.Contains("授权码填写错误") || !string.IsNullOrEmpty(tr.errmsg))
            {
                err = tr.errmsg;
                right = false;
            }
            else
            {

                //---------------------------------------------------
                // 开始处理交易ds
                //---------------------------------------------------
                // 开始入库
                InsertData inerData = new InsertData();


                // Returns the message that decides success below, along with err and fileNameList
                // from this import.
                string ds_msg = inerData.ImportTradeData(ds, specialCol, tr.filepath, platForm, shopID, dbName, wfpUser, runbatch, opType, out err,out fileNameList,ExType);

                //添加运行日志
                rm.Dr = drShop;
                rm.EndTime = drShop["结束时间"].ToString();
                rm.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                rm.StartTime = drShop["开始时间"].ToString();
                rm.ExcuteStartTime = ExcuteStartTime;
                rm.ExcuteRunMsg = right ? tr.runmsg : "授权码填写错误,停止同步执行!";
                rm.fileNameList = fileNameList;
                rm.runbatch = runbatch;
                // Any 同步方式 other than 增量, including an empty one, is reported as 普通.
                string IsAdd = drShop["同步方式"].ToString() != "增量" ? "普通" : drShop["同步方式"].ToString();
                rm.RunModel = IsAdd;

                // The fetch had no error on this branch, so success depends on ds_msg containing
                // 成功 or 下载0. A message with 下载0 counts as success even without 成功.
                if (string.IsNullOrEmpty(tr.errmsg) && ds_msg.ToString().Contains("成功") || string.IsNullOrEmpty(tr.errmsg) && ds_msg.ToString().Contains("下载0"))
                {
                    rm.ExcuteMsg = ds_msg;

                    rm.Success = "成功";
                    // The run-message insert overwrites err, so the log below reports that step's
                    // error rather than the import's.
                    inerData.InsertTradeRunMessage(rm, opType, out err);

                    InsertTrade = true;
                }
                else
                {
                    rm.ExcuteMsg = ds_msg;
                    rm.Success = "失败";
                    inerData.InsertTradeRunMessage(rm, opType, out err);

                    InsertTrade = false;
                }

                if (!string.IsNullOrEmpty(err))
                {
                    Log.WriteLogs("", "", "", info + string.Format("同步创建时间订单{0}{1}", tr.errmsg, err), Application.StartupPath + "\\runinsertdebug_Create.log", false);
                }
            }

            // On a fetch error, rm is replaced by a fresh report with all times set to now, a new
            // batch id and 失败. returnTrade then makes ExecuteCreate return.
            if (!right)
            {
                rm = new RunMsg();
                rm.Dr = drShop;
                rm.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                rm.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                rm.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                rm.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                rm.RunModel = drShop["同步方式"].ToString() != "增量" ? "普通" : drShop["同步方式"].ToString();
                rm.runbatch = Md5.getGUID();
                rm.Success = "失败";
                rm.ExcuteMsg = "授权码填写错误,停止同步执行!";
                rm.ExcuteRunMsg = "";
                rm.fileNameList = null;
                returnTrade = false;
                InsertData inerData = new InsertData();
                inerData.InsertTradeRunMessage(rm, opType, out err);
                Log.WriteLogs("", "", "", drShop + string.Format("同步创建时间订单{0}{1}", tr.errmsg, err), Application.StartupPath + "\\runinsertdebug_Create.log", false);
                threadList.Dispose(arr, drShop, opType);
            }

            // Checked after every fetch, whether it succeeded or not. A stop request ends the
            // worker and writes a line to a log named after opType.
            if (RunList.stopRun(dic_exit, drShop, opType))
            {
                returnTrade = false;

                threadList.Dispose(arr, drShop, opType);
                Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
            }
        }
        /// <summary>
        /// Holds the last error text, which ExecuteCreate's catch block reads when logging a failed
        /// pass.
        /// </summary>
        private string err = null;
        /// <summary>
        /// Rebuilt at the top of every pass from 单据状态; null means one fetch without a status.
        /// </summary>
        private List<string> listStatus = null;
    }
}
