/*
 * Runs an endless order-sync loop for one shop row and a slower loop that copies read results into
 * run records. Execute works on a detached copy of Dr. Each round it turns the bill-state text
 * into a list, asks the reflected handler's GetPageSplit for page ranges per state, and invokes
 * men1 once per range. Each resulting DataSet goes to ImportTradeData and a RunMsg record. Failed
 * states are queued again, the loop sleeps, and the row's time window moves on. dic_Lock flags are
 * released with LockFree after every page and round. The thread entry in arr is disposed on each
 * exit path.
 */
namespace DortaRo.OPClass
{
    using DortaRo.Common;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Dr must be set before Execute or Read is called. Execute and Read both block their calling
    /// thread: Read never returns, and Execute returns only through its exit paths.
    /// </summary>
    internal class OPTrade
    {
        /// <summary>
        /// Backing field for Dr. Execute reads it once, through DataCopy, so assigning a new row
        /// later does not reach a loop that is already running.
        /// </summary>
        private DataRow row;
        public DataRow Dr
        {
            get { return this.row; }
            set { this.row = value; }
        }

        public void Execute(Type @var, object obj, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, bool is_Guard, Dictionary<string, bool> dic_Lock, Dictionary<string, ThreadRun> dic_thread, string exprie = "30")
        {
            DataTable copyTable = new DataTable();
            DataRow current = copyTable.NewRow();
            // Values are copied as strings, and empty page columns are set to "0". If DataCopy
            // returns null, the next line throws and the exception leaves Execute.
            current = this.DataCopy(this.Dr);
            string shopId = current["店铺编号"].ToString();
            string mainAccount = current["主帐号"].ToString();
            string operatorAccount = current["操作帐号"].ToString();
            string platformType = current["平台类型"].ToString();
            string key1 = current["key1"].ToString();
            string key2 = current["key2"].ToString();
            string key3 = current["key3"].ToString();
            string key4 = current["key4"].ToString();
            string intervalText = current["同步间隔"].ToString();
            string billStateText = current["单据状态"].ToString();
            // When the column is missing, stateRequired stays empty and the block at 77 is
            // skipped, so billStates keeps the configured text every round.
            string stateRequired = current.Table.Columns.Contains("状态必传") ? current["状态必传"].ToString() : "";
            int runCount = 0;
            string prefixFormat = "主账号{0},平台类型{1},操作类型{2},店铺编号{3},";
            object[] args = new object[] { current["主帐号"], current["平台类型"], opType, current["店铺编号"] };
            // strLog is the prefix on every error log this method writes.
            string strLog = string.Format(prefixFormat, args);
            // These two column names are handed to ImportTradeData with each imported DataSet.
            string[] strings = new string[] { "订单备注", "买家留言" };
            int interval = 10;
            // If the text does not parse, interval falls back to 10 minutes. Guard mode overrides
            // this with 30.
            if (!int.TryParse(intervalText, out interval))
            {
                interval = 10;
            }
            if (is_Guard)
            {
                interval = 30;
            }
            // Cleared on an authorization or page-calculation error. The round then finishes, and
            // the stop branch at 384 ends the method.
            bool keepRunning = true;
            // Counts rounds that ended with keepRunning still set; it is only ever incremented.
            int finishedRounds = 0;
            ImportData data = new ImportData();
            string billStates = billStateText;
            // Holds the outcome of the last page imported in the round. After the sleep it decides
            // whether the time window advances or only the end time moves.
            bool lastSucceeded = false;
            while (true)
            {
                if (is_Guard)
                {
                    // Guard mode waits 30 minutes before each round, including the first. The
                    // finally block sleeps interval (30) minutes again, so guard rounds start
                    // about an hour apart plus working time.
                    Thread.Sleep(1800000);
                }
                runCount++;
                string recordUser = "";
                string recordAccount = "";
                string methodName = "OPTrade.Execute";
                string recordFormat = "主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7},执行次数:【{8}】";
                // key2 to key4 are masked in the execution log, while key1 is written as is.
                args = new object[] { current["主帐号"], current["平台类型"], opType, current["店铺编号"], current["key1"], MaskSecret(current["key2"]), MaskSecret(current["key3"]), MaskSecret(current["key4"]), runCount };
                Log.WriteLogs_Lock(recordUser, recordAccount, methodName, string.Format(recordFormat, args), Application.StartupPath + @"\OP执行记录", true);
                ThreadRun run = new ThreadRun();
                run.ThreadType = opType;
                run.ThreadName = opType + mainAccount + shopId;
                run.ThreadRunTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                run.ThreadExprieTime = exprie;
                // Heartbeat record named opType + account + shop, stamped with the current time
                // and the expiry text.
                ThreadStateLook.writeState(dic_thread, run);
                if (current.Table.Columns.Contains("状态必传"))
                {
                    string required = stateRequired;
                    // Example: 状态必传 "0" with 同步方式 增量 gives an empty billStates, so the round makes
                    // one pass with an empty state. Any other combination uses the configured
                    // list, such as "A,B" for two passes.
                    if ((required != "1") && (current["同步方式"].ToString() == "增量"))
                    {
                        billStates = "";
                    }
                    else
                    {
                        billStates = billStateText;
                    }
                }
                // Split never returns an empty array, so empty text still gives one empty state
                // and every round has at least one pass.
                string[] array = billStates.Split(new char[] { ',' });
                List<string> list = new List<string>();
                foreach (string state in array)
                {
                    list.Add(state);
                }
                // Fifth argument to GetPageSplit: 10 normally and 240 in guard mode.
                int pageLimit = 10;
                if (is_Guard)
                {
                    pageLimit = 240;
                }
                RunMsg msg = new RunMsg();
                string filepath_base = null;
                string msg2 = null;
                try
                {
                    try
                    {
                        // When the row identity differs from the values captured at the start, the
                        // thread entry is disposed and the change is mailed and logged. The return
                        // still runs the outer finally first, including the interval sleep, before
                        // Execute exits.
                        if ((mainAccount != current["主帐号"].ToString()) || (operatorAccount != current["操作帐号"].ToString()) || (shopId != current["店铺编号"].ToString()))
                        {
                            string mailResult = "";
                            string changeFormat = "dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})";
                            args = new object[] { current["主帐号"].ToString(), current["操作帐号"].ToString(), current["店铺编号"].ToString(), current["key1"].ToString(), MaskSecret(current["key2"]), MaskSecret(current["key3"]), MaskSecret(current["key4"]), mainAccount, operatorAccount, shopId, key1, MaskSecret(key2), MaskSecret(key3), MaskSecret(key4) };
                            string sendtxt = string.Format(changeFormat, args);
                            threadList.Dispose(arr, mainAccount, shopId, opType);
                            Utils.InsertEmail(mainAccount, shopId, sendtxt, out mailResult);
                            if (string.IsNullOrEmpty(mailResult))
                            {
                                mailResult = "邮件已发送";
                            }
                            Log.WriteLogs("", "", "OPTrade.Execute", sendtxt + mailResult, Application.StartupPath + @"\DRChange.log", false);
                            return;
                        }
                        lastSucceeded = false;
                        // In guard mode this one GUID tags every page of the round. Normal mode
                        // replaces it per page at 212.
                        string batch = Md5.getGUID();
                        // list.Count is read again on every pass because failed states are
                        // appended at 312.
                        for (int i = 0; i < list.Count; i++)
                        {
                            Dictionary<int, int> dictionary = new Dictionary<int, int>();
                            DataTable table = new DataTable();
                            DataRow drNew = table.NewRow();
                            // drNew is the same object as current, so the page numbers written at
                            // 208 and any change the handler makes are visible through current.
                            drNew = current;
                            string newShopId = drNew["店铺编号"].ToString();
                            string newMainAccount = drNew["主帐号"].ToString();
                            string newOperatorAccount = drNew["操作帐号"].ToString();
                            string newPlatformType = drNew["平台类型"].ToString();
                            string newKey1 = drNew["key1"].ToString();
                            string newKey2 = drNew["key2"].ToString();
                            string newKey3 = drNew["key3"].ToString();
                            string newKey4 = drNew["key4"].ToString();
                            string syncMode = drNew["同步方式"].ToString();
                            string startTime = drNew["开始时间"].ToString();
                            string endTime = drNew["结束时间"].ToString();
                            // Passed in argument slot 3. Reflection writes by-reference arguments
                            // back into the array, so slot 3 is parsed again after the call.
                            int pageArg = 2;
                            try
                            {
                                args = new object[] { drNew, msg2, list[i].ToString().Trim(), pageArg, pageLimit };
                                object[] parameters = args;
                                try
                                {
                                    MethodInfo info = @var.GetMethod("GetPageSplit");
                                    // A missing method or an exception thrown inside it is caught
                                    // below and logged. The dictionary then stays empty.
                                    dictionary = (Dictionary<int, int>)info.Invoke(obj, parameters);
                                }
                                catch (Exception splitException)
                                {
                                    string splitUser = "";
                                    string splitAccount = "";
                                    string splitMethod = "GetPageSplit";
                                    args = new object[] { strLog, splitException, splitException.Source, splitException.TargetSite, splitException.Data };
                                    Log.WriteLogs(splitUser, splitAccount, splitMethod, string.Concat(args), Application.StartupPath + @"\rundebug.log", false);
                                }
                                int.TryParse(parameters[3].ToString(), out pageArg);
                                if (parameters[1] != null)
                                {
                                    // The message in slot 1 is likewise read back from the array
                                    // after the invoke.
                                    msg2 = parameters[1].ToString();
                                }
                                if (!string.IsNullOrEmpty(msg2) && msg2.Contains("授权码填写错误"))
                                {
                                    keepRunning = false;
                                }
                            }
                            catch (Exception pageException)
                            {
                                string pageUser = "";
                                string pageAccount = "";
                                string pageMethod = "GetPageSplit";
                                args = new object[] { strLog, pageException, pageException.Source, pageException.TargetSite, pageException.Data };
                                Log.WriteLogs(pageUser, pageAccount, pageMethod, string.Concat(args), Application.StartupPath + @"\rundebug.log", false);
                            }
                            if (!keepRunning)
                            {
                                // An authorization error reported by GetPageSplit skips the
                                // remaining states. The stop branch then runs after this round.
                                break;
                            }
                            if (dictionary.Count == 0)
                            {
                                // With no ranges returned, one range from page 1 to page 1 is
                                // used, so men1 runs at least once per state.
                                dictionary.Add(1, 1);
                            }
                            int retryFlag = 0;
                            bool continuePages = true;
                            // Each pair is a start page (Key) and an end page (Value), written
                            // into the row before men1 runs.
                            foreach (KeyValuePair<int, int> pair in dictionary)
                            {
                                // Compares the captured identity with the values read from drNew
                                // for this state. On a mismatch both thread entries are disposed
                                // and the change is mailed and logged. The break ends only the
                                // page loop, so later states still run.
                                if ((mainAccount != newMainAccount) || (operatorAccount != newOperatorAccount) || (shopId != newShopId) || (key3 != newKey3))
                                {
                                    string mailResult = "";
                                    string changeFormat = "dr_New(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})";
                                    args = new object[] { newMainAccount, newOperatorAccount, newShopId, newKey1, MaskSecret(newKey2), MaskSecret(newKey3), MaskSecret(newKey4), mainAccount, operatorAccount, shopId, key1, MaskSecret(key2), MaskSecret(key3), MaskSecret(key4) };
                                    string changeText = string.Format(changeFormat, args);
                                    threadList.Dispose(arr, mainAccount, shopId, opType);
                                    threadList.Dispose(arr, newMainAccount, newShopId, opType);
                                    Utils.InsertEmail(newMainAccount, newShopId, changeText, out mailResult);
                                    if (string.IsNullOrEmpty(mailResult))
                                    {
                                        mailResult = "邮件已发送";
                                    }
                                    Log.WriteLogs("", "", "OPTrade.Execute", changeText + mailResult, Application.StartupPath + @"\DRChange.log", false);
                                    break;
                                }
                                DataSet ds = new DataSet();
                                try
                                {
                                    // Example: the pair (3,5) sets 开始页码 "3" and 结束页码 "5" for this
                                    // invoke.
                                    ZendazoDataCheck.UpdateRowSource(drNew, pair.Key.ToString(), "开始页码");
                                    ZendazoDataCheck.UpdateRowSource(drNew, pair.Value.ToString(), "结束页码");
                                    if (!is_Guard)
                                    {
                                        batch = Md5.getGUID();
                                    }
                                    Trade_Result result2 = new Trade_Result();
                                    args = new object[] { drNew, result2, batch, list[i].ToString().Trim(), is_Guard };
                                    object[] invokeArgs = args;
                                    string excuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    ds = (DataSet)men1.Invoke(obj, invokeArgs);
                                    // The result is read from the argument array because the
                                    // handler may replace the object passed in.
                                    result2 = (Trade_Result)invokeArgs[1];
                                    filepath_base = result2.filepath_base;
                                    // Either error text ends the page loop here. Through
                                    // keepRunning it also ends the state loop and leads to the
                                    // stop branch, skipping import for this page.
                                    if ((!string.IsNullOrEmpty(result2.errmsg) && result2.errmsg.Contains("授权码填写错误")) || (!string.IsNullOrEmpty(result2.errmsg) && result2.errmsg.Contains("订单页码计算错误")))
                                    {
                                        msg2 = result2.errmsg;
                                        keepRunning = false;
                                        break;
                                    }
                                    if (!string.IsNullOrEmpty(result2.IsStopRds) && result2.IsStopRds.Equals("停止同步订单"))
                                    {
                                        // The stop flag ends the page loop after this page has
                                        // been imported and recorded. The state loop is not
                                        // affected.
                                        continuePages = false;
                                    }
                                    string startDate = startTime;
                                    string runModel = (syncMode == "增量") ? syncMode : "普通";
                                    string endDate = endTime;
                                    if (!is_Guard)
                                    {
                                        // Only normal mode takes the lock. The finally at 289
                                        // frees it after every page in both modes.
                                        ZendazoDataCheck.Lock_IsLock(drNew, dic_Lock);
                                    }
                                    string[] fileNames;
                                    // The import's error text overwrites result2.errmsg through
                                    // the out argument, so the checks below see only the import
                                    // error.
                                    string s = data.ImportTradeData(ds, strings, result2.filepath, newPlatformType, newShopId, newMainAccount, newOperatorAccount, batch, opType, is_Guard ? "1" : "0", out result2.errmsg, out fileNames);
                                    string excuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    msg.Dr = drNew;
                                    msg.EndTime = endDate;
                                    msg.ExcuteEndTime = excuteEndTime;
                                    msg.StartTime = startDate;
                                    msg.ExcuteStartTime = excuteStartTime;
                                    msg.fileNameList = fileNames;
                                    msg.ExcuteRunMsg = keepRunning ? result2.runmsg : "授权码填写错误,停止同步执行!";
                                    msg.runbatch = batch;
                                    msg.RunModel = runModel;
                                    string insertErr = null;
                                    int succeeded = 0;
                                    // Success needs an empty import error and a summary containing
                                    // "成功" or "下载0".
                                    if ((string.IsNullOrEmpty(result2.errmsg) && s.ToString().Contains("成功")) || (string.IsNullOrEmpty(result2.errmsg) && s.ToString().Contains("下载0")))
                                    {
                                        succeeded = 1;
                                    }
                                    // This overrides success when the handler reported a nonzero
                                    // order count but nothing was downloaded, imported or updated.
                                    // Example: runmsg "共5条订单" with summary "下载0,导入0,更新0!" is
                                    // recorded as failed.
                                    if (!string.IsNullOrEmpty(msg.ExcuteRunMsg) && msg.ExcuteRunMsg.Contains("条订单") && !msg.ExcuteRunMsg.Contains("共0条订单") && s.ToString().Contains("下载0,导入0,更新0!"))
                                    {
                                        succeeded = 0;
                                    }
                                    if (succeeded == 1)
                                    {
                                        msg.ExcuteMsg = s;
                                        msg.Success = "成功";
                                        data.InsertTradeRunMsg(msg, opType, out insertErr);
                                        lastSucceeded = true;
                                    }
                                    else
                                    {
                                        lastSucceeded = false;
                                        msg.ExcuteMsg = s + result2.errmsg;
                                        msg.Success = "失败";
                                        data.InsertTradeRunMsg(msg, opType, out insertErr);
                                    }
                                    if (!string.IsNullOrEmpty(insertErr))
                                    {
                                        Log.WriteLogs("", "", "", strLog + string.Format("同步订单{0}{1}", result2.errmsg, insertErr), Application.StartupPath + @"\runinsertdebug.log", false);
                                    }
                                    // A retry is queued only for a named state that failed outside
                                    // incremental mode.
                                    if ((!string.IsNullOrEmpty(list[i].ToString().Trim()) && (msg.Success == "失败")) && (drNew["同步方式"].ToString() != "增量"))
                                    {
                                        retryFlag = 1;
                                    }
                                }
                                finally
                                {
                                    // Runs on the break at 225 and on exceptions, so the DataSet
                                    // is disposed and the lock released for every page attempted.
                                    if (ds != null)
                                    {
                                        ds.Dispose();
                                    }
                                    ZendazoDataCheck.LockFree(drNew, dic_Lock);
                                }
                                if (!continuePages)
                                {
                                    break;
                                }
                            }
                            if (!keepRunning)
                            {
                                break;
                            }
                            // The failed state is appended only while fewer than three copies are
                            // in the list. Example: "A" fails, one copy exists, it is added; it
                            // fails again with two copies, it is added; the third failure finds
                            // three copies, so "A" runs at most three times per round.
                            if (retryFlag == 1)
                            {
                                int sameCount = 0;
                                for (int j = 0; j < list.Count; j++)
                                {
                                    if (list[j].ToString() == list[i].ToString())
                                    {
                                        sameCount++;
                                    }
                                }
                                if (sameCount < 3)
                                {
                                    list.Add(list[i].ToString());
                                }
                            }
                        }
                        if (keepRunning)
                        {
                            // Normal mode only. Delete-list rows are read, the first row's
                            // runbattch is kept, the table is written under filepath_base +
                            // "订单明细", and then rows for that batch are deleted. The batch is empty
                            // when nothing was read.
                            if (!is_Guard)
                            {
                                string delErr = null;
                                DataSet delTradeList = ExcuteSql.GetDelTradeList(mainAccount, shopId, "读取", "", out delErr);
                                string runbattch = "";
                                if ((delTradeList != null) && (delTradeList.Tables.Count > 0))
                                {
                                    foreach (DataRow delRow in delTradeList.Tables[0].Rows)
                                    {
                                        runbattch = delRow["runbattch"].ToString();
                                        break;
                                    }
                                    BaseExcute.WriteDelTradeList(delTradeList.Tables[0], filepath_base + "订单明细", out delErr);
                                }
                                ExcuteSql.GetDelTradeList(mainAccount, shopId, "删除", runbattch, out delErr);
                            }
                            finishedRounds++;
                        }
                    }
                    catch (Exception exception)
                    {
                        string errUser = "";
                        string errAccount = "";
                        string errMethod = "错误";
                        args = new object[] { strLog, "\r\n:", exception.ToString(), "\r\nSource:", exception.Source, "\r\nTargetSite:", exception.TargetSite, "\r\nData:", exception.Data };
                        Log.WriteLogs(errUser, errAccount, errMethod, string.Concat(args), Application.StartupPath + @"\rundebug.log", false);
                    }
                }
                finally
                {
                    try
                    {
                        try
                        {
                            if (is_Guard)
                            {
                                // In guard mode the row's date window is updated after every
                                // round, whatever the outcome.
                                ZendazoDataCheck.UpdateStartEndDate(current, is_Guard);
                            }
                        }
                        catch (Exception dateException)
                        {
                            string dateUser = "";
                            string dateAccount = "";
                            string dateMethod = "UpdateStartEndDate";
                            args = new object[] { strLog, dateException.ToString(), dateException.Source, dateException.TargetSite };
                            Log.WriteLogs(dateUser, dateAccount, dateMethod, string.Concat(args), Application.StartupPath + @"\rundebug.log", false);
                        }
                    }
                    finally
                    {
                        // The working row's lock flag is released even if the date update throws.
                        ZendazoDataCheck.LockFree(current, dic_Lock);
                    }
                    if (keepRunning)
                    {
                        // The sleep happens before the stop checks below, so a stop or exit takes
                        // effect only after a full interval.
                        Thread.Sleep(interval * 1000 * 60);
                        if (lastSucceeded && !is_Guard)
                        {
                            // After a successful normal round, the row switches to incremental
                            // mode and its window is advanced by interval. After a failure only
                            // 结束时间 is set to now, and 开始时间 is not touched here.
                            ZendazoDataCheck.UpdateRowSource(current, "增量", "同步方式");
                            ZendazoDataCheck.UpdateStartEndDate(current, interval);
                        }
                        else if (!lastSucceeded && !is_Guard)
                        {
                            ZendazoDataCheck.UpdateRowSource(current, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
                        }
                    }
                }
                // The stop path writes a final failed run record, disposes the thread entry and
                // returns.
                if (!keepRunning)
                {
                    try
                    {
                        string errText;
                        string mailResult;
                        // For marked or page-calculation messages, the message is cut between the
                        // markers and written to Catcherr.log with the masked account details. Any
                        // other message is replaced with the fixed authorization text.
                        if ((msg2.Contains("$@$") && msg2.Contains("@$@")) || msg2.Contains("订单页码计算错误"))
                        {
                            mailResult = string.Empty;
                            if (msg2.Contains("订单页码计算错误") || msg2.Contains("$@$"))
                            {
                                int startIndex = msg2.IndexOf("$@$");
                                int endIndex = msg2.IndexOf("@$@");
                                // Keeps the text that starts one character after the first "$@$"
                                // and ends just before "@$@".
                                msg2 = msg2.Substring(startIndex + 1, (endIndex - startIndex) - 1);
                            }
                            string errFormat = "主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6} 同步订单异常)";
                            args = new object[] { mainAccount, operatorAccount, shopId, key1, MaskSecret(key2), MaskSecret(key3), MaskSecret(key4) };
                            errText = string.Format(errFormat, args);
                            if (string.IsNullOrEmpty(mailResult))
                            {
                                mailResult = "邮件已发送";
                            }
                            Log.WriteLogs("", "", "OPTrade.Execute", errText + "错误信息：" + msg2 + mailResult, Application.StartupPath + @"\Catcherr.log", false);
                        }
                        else
                        {
                            msg2 = "授权码填写错误,停止同步执行!";
                        }
                    }
                    catch (Exception stopException)
                    {
                        string stopUser = "";
                        string stopAccount = "";
                        string stopMethod = "HttpTimeOutInsertEmail";
                        string stopFormat = "停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4} 异常信息：{5}";
                        args = new object[] { msg2, opType, mainAccount, platformType, shopId, stopException.ToString() };
                        Log.WriteLogs(stopUser, stopAccount, stopMethod, string.Format(stopFormat, args), string.Format(@"{0}\{1}.log_err", Application.StartupPath, opType), false);
                    }
                    // Every time field is set to now, a new batch GUID is used, and the message is
                    // both the summary and the run text.
                    RunMsg msg3 = new RunMsg();
                    msg3.Dr = current;
                    msg3.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    msg3.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    msg3.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    msg3.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    msg3.RunModel = (current["同步方式"].ToString() == "增量") ? current["同步方式"].ToString() : "普通";
                    msg3.runbatch = Md5.getGUID();
                    msg3.Success = "失败";
                    msg3.ExcuteMsg = msg2;
                    msg3.ExcuteRunMsg = msg2;
                    msg3.fileNameList = null;
                    msg = msg3;
                    string logUser = "";
                    string logAccount = "";
                    string logMethod = "";
                    string stopLogFormat = "停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}";
                    args = new object[] { msg2, opType, mainAccount, platformType, shopId };
                    Log.WriteLogs(logUser, logAccount, logMethod, string.Format(stopLogFormat, args), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false);
                    // msg2 is reused as the out error variable for this insert and then cleared.
                    data.InsertTradeRunMsg(msg, opType, out msg2);
                    threadList.Dispose(arr, current, opType);
                    msg2 = "";
                    return;
                }
                // Checked only after rounds that did not stop; a true result disposes the entry
                // and ends Execute.
                if (RunList.stopRun(dic_exit, current, opType))
                {
                    threadList.Dispose(arr, current, opType);
                    Log.WriteLogs("", "", "", strLog + string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false);
                    return;
                }
            }
        }

        /// <summary>
        /// Waits 10 minutes, then loops forever. Each pass reads trade info for the main account,
        /// records every entry as a successful run and logs it.
        /// </summary>
        public void Read(DataRow dr, Dictionary<string, bool> dic_Lock)
        {
            Thread.Sleep(600000);
            ExcuteSql sql = new ExcuteSql();
            while (true)
            {
                int result = 10;
                int.TryParse(dr["同步间隔"].ToString(), out result);
                // Unparsable text or a value below 1 gives 10 minutes. Example: "0" gives 600000
                // ms, and "5" gives 300000 ms.
                result = ((result < 1) ? 10 : result) * 1000 * 60;
                try
                {
                    string readErr = null;
                    string[,] array = sql.ReadTradeInfo(dr["主帐号"].ToString(), out readErr);
                    // The result has four columns, so Length / 4 is the row count. Example: 3 rows
                    // give Length 12 and three passes. A null result throws and is caught below.
                    for (int i = 0; i < (array.Length / 4); i++)
                    {
                        string runErr = null;
                        ExcuteSql.RunEndInfo(dr["主帐号"].ToString(), dr["主帐号"].ToString(), "", "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), array[i, 1], array[i, 2], "成功", array[i, 0], array[i, 3], "", "", "", "", "读取订单数据", out runErr);
                        Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), string.Format("{0}:{1}", array[i, 0], array[i, 3]), Application.StartupPath + @"\读取订单数据.log", false);
                    }
                }
                catch (Exception exception)
                {
                    Log.WriteLogs("", "", "", "读取订单数据:" + exception, Application.StartupPath + @"\rundebug.log", false);
                }
                finally
                {
                    // The lock is freed and the sleep happens on every pass, including after an
                    // exception.
                    ZendazoDataCheck.LockFree(dr, dic_Lock);
                    Thread.Sleep(result);
                }
            }
        }

        /// <summary>
        /// Builds a copy in a clone of the source table's schema and adds it there, so Table and
        /// Columns stay usable on the result. Every value is stored as its string form. Any
        /// exception is logged to 新数据行_err.log and null is returned.
        /// </summary>
        public DataRow DataCopy(DataRow tableRow)
        {
            DataTable table = new DataTable();
            table = tableRow.Table;
            DataTable table2 = table.Clone();
            DataRow row = table2.NewRow();
            try
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    string columnName = table.Columns[i].ColumnName;
                    string valueStr = tableRow[table.Columns[i].ColumnName].ToString();
                    if (((columnName == "开始页码") || (columnName == "结束页码")) && valueStr == "")
                    {
                        // Empty 开始页码 or 结束页码, including DBNull, becomes "0" in the copy.
                        valueStr = "0";
                    }
                    row[columnName] = valueStr;
                }
                table2.Rows.Add(row);
                return row;
            }
            catch (Exception exception)
            {
                Log.WriteLogs("DataCopy", "DataCopy", "DataCopy", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}", DateTime.Now, exception.Message), string.Format(@"{0}\{1}.log", Application.StartupPath, "新数据行_err"), false);
                return null;
            }
        }

        /// <summary>
        /// Null or empty values come back as empty text, so an unset key shows as blank. Any other
        /// value becomes six asterisks whatever its length.
        /// </summary>
        private static string MaskSecret(object value)
        {
            string text = (value == null) ? "" : value.ToString();
            return string.IsNullOrEmpty(text) ? text : "******";
        }
    }
}
