/*
 * Runs a repeating order-sync loop for one shop. Execute works on a copy of the configured row.
 * Each round it asks a reflected GetPageSplit method for page ranges per order status, calls the
 * reflected fetch method once per range, imports the returned DataSet and records a run message
 * marked success or failure. Between rounds it sleeps for the sync interval, then moves the time
 * window forward or stamps the end time. It stops on an authorization error, on a mismatch between
 * account or shop values, or on an external stop request. Read is a separate endless loop;
 * DataCopy and HideSecret are helpers.
 */
using DortaRo;
using DortaRo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    /// <summary>
    /// 分销管理
    /// </summary>
    public class OPTrade_Delers
    {
        /// <summary>
        /// Backing row for Dr; Execute never writes to it, because it works on the copy returned by
        /// DataCopy.
        /// </summary>
        DataRow dr;
        /// <summary>
        /// Configuration row read by Execute; it must carry the account, shop, platform, key1–key4,
        /// interval, status, sync-mode and time-window columns that Execute indexes.
        /// </summary>
        public DataRow Dr
        {
            get { return dr; }
            set { dr = value; }
        }

        /// <summary>
        /// 执行分销管理
        /// </summary>
        public void Execute(Type var, object obj, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, bool is_Guard, Dictionary<string, bool> dic_Lock, Dictionary<string, ThreadRun> dic_thread, string exprie = "30")
        {
            DataTable dt = new DataTable();
            DataRow dri = dt.NewRow();
            // Later writes, such as page numbers and the sync mode, go to this detached copy, so
            // the shared Dr row is not changed by this thread.
            dri = DataCopy(Dr);
            #region --基础参数--
            string dpbh = dri["店铺编号"].ToString();
            string zhh = dri["主帐号"].ToString();
            string czzh = dri["操作帐号"].ToString();
            string ptlx = dri["平台类型"].ToString();
            string key1 = dri["key1"].ToString();
            string key2 = dri["key2"].ToString();
            string key3 = dri["key3"].ToString();
            string key4 = dri["key4"].ToString();
            string split_space = dri["同步间隔"].ToString();
            string status_string = dri["单据状态"].ToString();
            // An empty value here is not used when the column is absent, because the check before
            // the switch skips the status override in that case.
            string status_must = dri.Table.Columns.Contains("状态必传") ? dri["状态必传"].ToString() : "";
            int iMax = 0;
            string message1 = string.Format("主账号{0},平台类型{1},操作类型{2},店铺编号{3},", dri["主帐号"], dri["平台类型"], opType, dri["店铺编号"]);
            #endregion

            #region --循环读单--
            string[] stypeH = new string[2] { "订单备注", "买家留言" };
            int splitTime = 10;
            // TryParse leaves 0 on failure, so a missing or non-numeric interval also falls back
            // to 10 minutes through the check below.
            int.TryParse(split_space, out splitTime);
            if (splitTime < 1) splitTime = 10;
            if (is_Guard)
            {
                // Guard mode ignores the configured interval; the value is in minutes, as the
                // later Sleep multiplies it by 60000.
                splitTime = 60;
            }
            bool isok = true;
            int run_cishu = 0;

            ImportData importData = new ImportData();
            string status_cur = status_string;
            bool b_ok = false;
            do
            {
                iMax++;
                // Keys 2–4 go through HideSecret so that only their last four characters reach the
                // log file.
                Log.WriteLogs_Lock("", "", "OPTrade.Execute", string.Format("主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7},执行次数:【{8}】", dri["主帐号"], dri["平台类型"], opType, dri["店铺编号"], dri["key1"], HideSecret(dri["key2"]), HideSecret(dri["key3"]), HideSecret(dri["key4"]), iMax), Application.StartupPath + "\\OP执行记录", true);

                ThreadRun tr = new ThreadRun();
                tr.ThreadType = opType;
                tr.ThreadName = opType + zhh + dpbh;
                tr.ThreadRunTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                tr.ThreadExprieTime = exprie;
                // Publishes the thread name (type, account, shop) and the run time so the UI can
                // show this worker as alive.
                ThreadStateLook.writeState(dic_thread, tr);//写入界面信息

                #region --必传订单状态处理--
                if (dri.Table.Columns.Contains("状态必传"))//检测是否存在状态必传字段
                {
                    // A value of "1" forces the full status list every round. Otherwise,
                    // incremental mode uses an empty status, which Split turns into a single empty
                    // entry, so one pass runs with no status filter.
                    switch (status_must)
                    {
                        case "1":
                            status_cur = status_string;
                            break;
                        default:
                            if (dri["同步方式"].ToString() == "增量")
                            {
                                status_cur = "";
                            }
                            else
                            {
                                status_cur = status_string;
                            }
                            break;
                    }
                }
                #endregion
                // For example, "1,2" gives two passes of the status loop below, each trimmed
                // before use.
                string[] strArr = status_cur.Split(new char[] { ',' });
                int iMaxPage = 10;
                // The maximum page count is handed to GetPageSplit as its fifth argument.
                if (is_Guard) iMaxPage = 240;
                RunMsg rmg = new RunMsg();
                string filepath = null;
                string errmsg = null;
                try
                {
                    #region --检查串货--
                    var char_zhh = "";
                    string mail_msg = "";
                    //检查并调整订单同步参数
                    if (zhh != dri["主帐号"].ToString() ||
                        czzh != dri["操作帐号"].ToString() ||
                        dpbh != dri["店铺编号"].ToString())
                    {
                        char_zhh = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})", dri["主帐号"].ToString(), dri["操作帐号"].ToString(), dri["店铺编号"].ToString(), dri["key1"].ToString(), HideSecret(dri["key2"]), HideSecret(dri["key3"]), HideSecret(dri["key4"]), zhh, czzh, dpbh, key1, HideSecret(key2), HideSecret(key3), HideSecret(key4));
                        threadList.Dispose(arr, zhh, dpbh, opType);
                        Utils.InsertEmail(zhh, dpbh, char_zhh, out mail_msg);
                        if (string.IsNullOrEmpty(mail_msg))
                        {
                            mail_msg = "邮件已发送";
                        }
                        Log.WriteLogs("", "", "OPTrade.Execute", char_zhh + mail_msg, Application.StartupPath + "\\DRChange.log", false);
                        // This break leaves the do loop; the finally block below still runs first,
                        // including the interval sleep when isok is true.
                        break;
                    }
                    #endregion

                    #region --订单读取批次，并循环遍历执行--
                    b_ok = false;
                    bool b_fail = false;
                    // One batch id per round. Outside guard mode it is replaced for each page
                    // range, so only guard runs share one id across all pages and statuses.
                    string runbattch = Md5.getGUID();
                    foreach (string arrStr in strArr)
                    {
                        #region --参数赋值--
                        var dic_param = new Dictionary<int, int>();

                        DataTable dtTmp = new DataTable();
                        DataRow dr = dtTmp.NewRow();
                        // dr is a local that aliases dri, not a copy, so the page numbers and
                        // locks set below apply to the working row itself.
                        dr = dri;
                        var strDpbh_100 = dr["店铺编号"].ToString();
                        var strZhh_100 = dr["主帐号"].ToString();
                        var strCzzh_100 = dr["操作帐号"].ToString();
                        var strPtlx_100 = dr["平台类型"].ToString();
                        var appkey_100 = dr["key1"].ToString();
                        var appsecret_100 = dr["key2"].ToString();
                        var refreshToken_100 = dr["key3"].ToString();
                        var token_100 = dr["key4"].ToString();
                        var status_100 = dr["同步方式"].ToString();
                        var StartTime_100 = dr["开始时间"].ToString();
                        var EndTime_100 = dr["结束时间"].ToString();

                        int iStatus = 2;
                        #endregion

                        #region --订单进度条--
                        try
                        {
                            // The slots are read back after Invoke: slot 1 as the error message
                            // and slot 3 as the status code. Reflection copies ref/out results
                            // into this array.
                            object[] param_obj = new object[5] { dr, errmsg, arrStr.Trim(), iStatus, iMaxPage };
                            try
                            {
                                //分页信息的页码，在这个最大页码之前生成，若未获取到最大页码，则默认监控从1-1
                                MethodInfo dd = var.GetMethod("GetPageSplit");
                                // The result maps a start page to an end page; each entry becomes
                                // one fetch call below.
                                dic_param = (Dictionary<int, int>)dd.Invoke(obj, param_obj);
                            }
                            catch (Exception ex)
                            {
                                Log.WriteLogs("", "", "GetPageSplit", message1 + ex + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\rundebug.log", false);
                            }
                            int.TryParse(param_obj[3].ToString(), out iStatus);
                            if (param_obj[1] != null)
                            {
                                errmsg = param_obj[1].ToString();
                            }

                            // An authorization error clears isok, leaves the status loop, and
                            // later ends the whole do loop through the block after the finally.
                            if (!string.IsNullOrEmpty(errmsg) && errmsg.Contains("授权码填写错误"))
                            {
                                isok = false;
                                break;
                            }

                        }
                        catch (Exception ex)
                        {
                            Log.WriteLogs("", "", "GetPageSplit", message1 + ex + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\rundebug.log", false);
                        }
                        #endregion
                        // With no ranges returned, for example after an exception above, one range
                        // from page 1 to page 1 is still fetched.
                        if (dic_param.Count == 0)
                            dic_param.Add(1, 1);
                        bool isGoOn = true;
                        foreach (KeyValuePair<int, int> item in dic_param)
                        {
                            // This compares the values captured when Execute started with those
                            // read at the top of this status pass, including key3. On a mismatch,
                            // the worker threads for both account/shop pairs are disposed and a
                            // notice is queued, and the page loop is left.
                            if (zhh != strZhh_100 ||
                                czzh != strCzzh_100 ||
                                dpbh != strDpbh_100 ||
                                key3 != refreshToken_100)
                            {
                                char_zhh = string.Format("dr_New(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})",
                                    strZhh_100,
                                strCzzh_100, strDpbh_100, appkey_100, HideSecret(appsecret_100), HideSecret(refreshToken_100), HideSecret(token_100), zhh, czzh, dpbh, key1, HideSecret(key2), HideSecret(key3), HideSecret(key4));
                                threadList.Dispose(arr, zhh, dpbh, opType);
                                threadList.Dispose(arr, strZhh_100, strDpbh_100, opType);
                                Utils.InsertEmail(strZhh_100, strDpbh_100, char_zhh, out mail_msg);
                                if (string.IsNullOrEmpty(mail_msg))
                                {
                                    mail_msg = "邮件已发送";
                                }
                                Log.WriteLogs("", "", "OPTrade.Execute", char_zhh + mail_msg, Application.StartupPath + "\\DRChange.log", false);
                                break;
                            }

                            DataSet dsoD = new DataSet();
                            try
                            {
                                // The page range is written into the row so that the fetch method
                                // reads it from its first argument.
                                ZendazoDataCheck.UpdateRowSource(dr, item.Key.ToString(), "开始页码");
                                ZendazoDataCheck.UpdateRowSource(dr, item.Value.ToString(), "结束页码");

                                if (!is_Guard)
                                    runbattch = Md5.getGUID();
                                var _obj = default(Trade_Result);
                                object[] oj1 = new object[5] { dr, _obj, runbattch, arrStr.Trim(), is_Guard };
                                object[] o = oj1;
                                string tore_sj = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                                dsoD = (DataSet)men1.Invoke(obj, o);
                                // The fetch method returns its Trade_Result through the second
                                // slot, read back from the argument array after the call.
                                _obj = (Trade_Result)o[1];
                                /// 获取包返回文件地址
                                filepath = _obj.filepath_base;
                                if (!string.IsNullOrEmpty(_obj.errmsg) && _obj.errmsg.Equals("授权码填写错误"))
                                {
                                    isok = false;
                                    break;
                                }
                                // A stop flag from the fetch finishes the current page, then
                                // leaves the page loop through isGoOn; the next status is still
                                // processed.
                                if (!string.IsNullOrEmpty(_obj.IsStopRds) && _obj.IsStopRds.Equals("停止同步订单"))
                                {
                                    isGoOn = false;
                                }

                                var start = StartTime_100;
                                var run_model = (status_100 == "增量" ? "增量" : "普通");
                                var end = EndTime_100;
                                if (!is_Guard)
                                    ZendazoDataCheck.Lock_IsLock(dr, dic_Lock);
                                string[] _fileNameList;
                                // The importer overwrites _obj.errmsg with its own error output,
                                // which the success test below then checks.
                                string success = importData.ImportTradeData(dsoD, stypeH, _obj.filepath, ptlx, dpbh, zhh, czzh, runbattch, opType, is_Guard ? "1" : "0", out _obj.errmsg, out _fileNameList);
                                string end_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                                //记录主表日志
                                rmg.Dr = dr;
                                rmg.EndTime = end;
                                rmg.ExcuteEndTime = end_time;
                                rmg.StartTime = start;
                                rmg.ExcuteStartTime = tore_sj;
                                rmg.fileNameList = _fileNameList;
                                rmg.ExcuteRunMsg = (isok ? _obj.runmsg : "授权码填写错误,停止同步执行!");
                                rmg.runbatch = runbattch;
                                rmg.RunModel = run_model;

                                string refuse = null;
                                // A page counts as successful when there is no error and the
                                // import text contains "成功", or "下载0" (nothing downloaded).
                                if ((string.IsNullOrEmpty(_obj.errmsg) && success.ToString().Contains("成功")) || (string.IsNullOrEmpty(_obj.errmsg) && success.ToString().Contains("下载0")))
                                {
                                    rmg.ExcuteMsg = success;
                                    rmg.Success = "成功";
                                    importData.InsertTradeRunMsg(rmg, opType, out refuse);
                                    // b_fail latches: once any page of this round fails, b_ok
                                    // stays false for the rest of the round even if later pages
                                    // succeed.
                                    b_ok = !b_fail;
                                }
                                else
                                {
                                    b_ok = false;
                                    b_fail = true;
                                    rmg.ExcuteMsg = success + _obj.errmsg;
                                    rmg.Success = "失败";
                                    importData.InsertTradeRunMsg(rmg, opType, out refuse);
                                }
                                // refuse carries any error from writing the run message, which is
                                // only logged.
                                if (!string.IsNullOrEmpty(refuse))
                                {
                                    Log.WriteLogs("", "", "", message1 + string.Format("同步订单{0}{1}", _obj.errmsg, refuse), Application.StartupPath + "\\runinsertdebug.log");
                                }
                            }
                            finally
                            {
                                // The lock is freed after every page, whether the import succeeded
                                // or threw.
                                if (dsoD != null) dsoD.Dispose();
                                //解锁
                                ZendazoDataCheck.LockFree(dr, dic_Lock);
                            }
                            if (!isGoOn)
                            {
                                break;
                            }
                        }
                        if (!isok)
                        {
                            break;
                        }
                    }
                    #endregion
                    #region 清理权限
                    // After a round without authorization failure and outside guard mode, reads
                    // pending deleted-trade rows for the account and shop. It writes them under
                    // the last page's file path and then deletes them by the first row's batch id,
                    // which stays empty if no rows were read.
                    if (isok && !is_Guard)
                    {
                        string errmsg_100 = null;
                        var dset = ExcuteSql.GetDelTradeList(zhh, dpbh, "读取", "", out errmsg_100);

                        var runbattch_drop = "";
                        if (dset != null && dset.Tables.Count > 0)
                        {
                            foreach (DataRow item in dset.Tables[0].Rows)
                            {
                                runbattch_drop = item["runbattch"].ToString();
                                break;
                            }
                            BaseExcute.WriteDelTradeList(dset.Tables[0], filepath + "订单明细", out errmsg_100);
                        }
                        ExcuteSql.GetDelTradeList(zhh, dpbh, "删除", runbattch_drop, out errmsg_100);
                    }
                    #endregion

                    // Counts rounds that finished without an authorization failure.
                    if (isok) run_cishu++;
                }
                catch (Exception ex)
                {
                    // Any exception ends only this round; isok is unchanged, so the loop sleeps
                    // and tries again.
                    Log.WriteLogs("", "", "错误", message1 + "\r\n:" + ex.ToString() + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite + "\r\nData:" + ex.Data, Application.StartupPath + "\\rundebug.log");
                }
                finally
                {
                    try
                    {
                        // Guard mode moves its time window here instead of in the success branch
                        // below.
                        if (is_Guard) ZendazoDataCheck.UpdateStartEndDate(dri, is_Guard);//策略单要处理时间
                    }
                    catch (Exception ex)
                    {
                        Log.WriteLogs("", "", "UpdateStartEndDate", message1 + ex.ToString() + ex.Source + ex.TargetSite, Application.StartupPath + "\\rundebug.log", false);
                    }
                    finally
                    {
                        //释放锁
                        ZendazoDataCheck.LockFree(dri, dic_Lock);
                    }
                    if (isok)
                    {
                        // For example, the default of 10 gives 600000 ms. The stop check after the
                        // finally is reached only after this sleep.
                        Thread.Sleep(splitTime * 1000 * 60);
                        if (b_ok && !is_Guard)
                        {
                            // A fully successful round switches the row to incremental mode and
                            // moves the start/end window on by the interval.
                            ZendazoDataCheck.UpdateRowSource(dri, "增量", "同步方式");
                            ZendazoDataCheck.UpdateStartEndDate(dri, splitTime);
                        }
                        else if (!b_ok && !is_Guard)
                        {
                            // After a failed round, only the end time is moved to now, so the next
                            // round retries from the same start.
                            ZendazoDataCheck.UpdateRowSource(dri, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
                        }
                    }
                }
                // Records a final failed run message with the last GetPageSplit error, disposes
                // this worker and leaves the loop.
                if (!isok)//授权失败停止
                {
                    rmg = new RunMsg();
                    rmg.Dr = dri;
                    rmg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    rmg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    rmg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    rmg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    rmg.RunModel = (dri["同步方式"].ToString() == "增量" ? "增量" : "普通");
                    rmg.runbatch = Md5.getGUID();
                    rmg.Success = "失败";
                    rmg.ExcuteMsg = "授权码填写错误,停止同步执行!";
                    rmg.ExcuteRunMsg = errmsg;
                    rmg.fileNameList = null;
                    importData.InsertTradeRunMsg(rmg, opType, out errmsg);
                    Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", errmsg, opType, zhh, ptlx, dpbh), string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    threadList.Dispose(arr, dri, opType);
                    break;
                }
                else if (RunList.stopRun(dic_exit, dri, opType))
                {
                    threadList.Dispose(arr, dri, opType);
                    Log.WriteLogs("", "", "", message1 + string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    break;
                }
            }
            while (isok);

            #endregion
        }

        /// <summary>
        /// Masks a value for logging: null and empty give "", up to four characters give "****",
        /// and longer values keep their last four, so "abcdef12" becomes "****ef12".
        /// </summary>
        private static string HideSecret(object value)
        {
            string s = value == null ? "" : value.ToString();
            if (s.Length == 0) return s;
            if (s.Length <= 4) return "****";
            return "****" + s.Substring(s.Length - 4);
        }

        /// <summary>
        /// Endless loop that never returns. After a first 10-minute delay, it reads trade info for
        /// the row's main account every interval and records one "成功" run entry and one log line
        /// per row. Each cycle frees the lock and sleeps.
        /// </summary>
        public void Read(DataRow dr, Dictionary<string, bool> dic_Lock)
        {
            Thread.Sleep(60 * 1000 * 10);
            ExcuteSql ecs = new ExcuteSql();
            do
            {

                int splitTime = 10;

                int.TryParse(dr["同步间隔"].ToString(), out splitTime);
                // Converts the interval from minutes to milliseconds, falling back to 10 minutes
                // when it is missing or below 1.
                splitTime = (splitTime < 1 ? 10 : splitTime) * 1000 * 60;
                try
                {
                    string errmsg = null;
                    string[,] tradeInfo = ecs.ReadTradeInfo(dr["主帐号"].ToString(), out errmsg);
                    // Length counts every cell, so dividing by 4 gives the number of rows, on the
                    // basis that each row has four columns.
                    for (int i = 0; i < tradeInfo.Length / 4; i++)
                    {
                        string runmsg = null;
                        ExcuteSql.RunEndInfo(dr["主帐号"].ToString(),
                            dr["主帐号"].ToString(),
                            "",
                            "",
                            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            tradeInfo[i, 1],
                            tradeInfo[i, 2],
                            "成功",
                            tradeInfo[i, 0],
                            tradeInfo[i, 3],
                            "",
                            "",
                            "",
                            "",
                            "读取订单数据",
                            out runmsg);
                        Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), string.Format("{0}:{1}", tradeInfo[i, 0], tradeInfo[i, 3]), Application.StartupPath + "\\读取订单数据.log");
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", "读取订单数据:" + ex, Application.StartupPath + "\\rundebug.log");
                }
                finally
                {
                    //释放锁
                    ZendazoDataCheck.LockFree(dr, dic_Lock);
                    // The sleep sits in finally so a failing read still waits a full interval
                    // before retrying.
                    Thread.Sleep(splitTime);
                }
            }
            while (true);
        }

        /// <summary>
        /// Copies a row into a new table with the same schema, converting every value with
        /// ToString. It adds the copy to that table so that its Table and Columns can be used. It
        /// returns null after logging if any column assignment throws.
        /// </summary>
        public DataRow DataCopy(DataRow tableRow)
        {
            DataTable tb = new DataTable();
            tb = tableRow.Table;
            DataTable tbNew = tb.Clone();//复制原表结构
            DataRow newDr = tbNew.NewRow();
            try
            {
                for (int i = 0; i < tb.Columns.Count; i++)
                {
                    string colName = tb.Columns[i].ColumnName;
                    string value = tableRow[tb.Columns[i].ColumnName].ToString();
                    // Empty page-number values become "0", so for example "" in 开始页码 is stored as
                    // "0" in the copy.
                    if ((colName == "开始页码" || colName == "结束页码") && value == "") value = "0";
                    newDr[colName] = value;
                }
                // Attaching the row means callers such as Execute can call Table.Columns.Contains
                // on the copy.
                tbNew.Rows.Add(newDr);
                return newDr;
            }
            catch (Exception ex)
            {
                Log.WriteLogs("DataCopy", "DataCopy", "DataCopy", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}", DateTime.Now, ex.Message), string.Format("{0}\\{1}.log", Application.StartupPath, "新数据行_err"));
                newDr = null;
                return null;
            }
        }
    }
}
