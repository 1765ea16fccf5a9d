/*
 * Synchronises refund data for one shop row, with the shop's account, keys, dates and states read
 * from named columns. The static Execute runs once: it gets a DataTable from a service method
 * through reflection, creates a per-shop table, bulk-copies the rows into it, runs a receive step
 * and records the result as a RunMsg. The instance Execute is a long-running worker over a private
 * copy of Dr (which must be set first). Each pass fetches and imports refunds for every state,
 * records each result, sleeps and moves the sync window, and it stops on an authorisation error, a
 * changed shop row or an exit flag. Read is a separate endless loop that reads pending trade info
 * for the account and writes end records for it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Data;
using DortaRo.Common;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using DortaRo;
namespace DortaRo.OPClass
{
    /// <summary>
    /// 拍拍退款类sql
    /// </summary>
   public class OPppRefunds
    {
       private static DataTable RefundsDT = new DataTable();
       private static StringBuilder SBWrongMessage = new StringBuilder();
       private static int TOTAL = 0;
       private static Dictionary<string, string> ThreadBase = new Dictionary<string, string>();
       /// <summary>
       /// Folder of the running executable; fileTimeD builds its dated download path under it.
       /// </summary>
       private static string FilePath = System.Windows.Forms.Application.StartupPath;
        /// <summary>
        /// 执行
        /// </summary>
        /// <returns></returns>
        public static void Execute(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, Type var, bool isGuard)
        {
            string filetimeD = fileTimeD();
            StringBuilder RunMsg_SB = new StringBuilder();
            string strRes = string.Empty;
            // One GUID is used as the batch id for the whole call and is stored as runbatch on the
            // recorded RunMsg.
            string product_batch = Common.Md5.getGUID(); RunMsg runmsg = new RunMsg();
            string ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
            string errmsg = string.Empty;

            string filetimeF = "退货信息_" + fileTimeF();
            string account = drShop["主帐号"].ToString();
            string opaccount = drShop["操作帐号"].ToString();
            //取Service层数据转为DataTable临时数据表
            object[] par1 = { drShop, errmsg };
            // The service method is invoked with the shop row and an error string, and its return
            // value is cast to DataTable.
            DataTable tempDataTable = (DataTable)men1.Invoke(obj, par1);
            tempDataTable.TableName = "Refunds";
            //创建表
            StringBuilder strSql = DataHelper.GetCreateTableSql(tempDataTable, account, drShop["店铺编号"].ToString(), "0", null, true);
            //创建表
            try
            {
                // Every database step below sits inside this try, so any exception is added to
                // RunMsg_SB as error 4 and written to rundebug.log instead of leaving the method.
                WFPConnection conn = new WFPConnection();

                // Table name prefix built from the shop code plus "0". With the TableName
                // "Refunds", shop "S1" and account "A" give the target A..[S10Refunds].
                string tablename = drShop["店铺编号"].ToString() + "0" ; //获取当前临时表头
                string obj_err = null;
                // The create-table SQL is run first, and the bulk copy runs only when it reports
                // no error text; otherwise the message is kept as error 2.
                conn.ExecuteDataReader(strSql.ToString(), out obj_err);
                if (string.IsNullOrEmpty(obj_err))
                {
                    string dberr = conn.DataBulkCopy(tempDataTable, string.Format("{2}..[{0}{1}]", tablename, tempDataTable.TableName, drShop["主帐号"].ToString()));
                    if (!string.IsNullOrEmpty(dberr))
                    {
                        RunMsg_SB.Append(string.Format("调用错误1：{0}", dberr));
                    }
                }
                else
                {
                    RunMsg_SB.Append(string.Format("调用错误2：{0}", obj_err));
                }

                DataSet dreceive = null;
                errmsg = string.Empty;
                // The receive step runs even when creation or copy failed; those earlier errors
                // only add to the run message and do not skip it.
                dreceive = ExcuteSql.RefundSreceive(account + ".", account, drShop["店铺编号"].ToString(), string.Format("{2}..[{0}{1}]", tablename, tempDataTable.TableName, account), out errmsg);
                if (dreceive != null && dreceive.Tables.Count > 0 && string.IsNullOrEmpty(errmsg))
                {
                    // The first cell of the first result table is the outcome text. A table with
                    // no rows throws here and is reported through the catch.
                    string DataRE = dreceive.Tables[0].Rows[0][0].ToString();
                    RunMsg_SB.Append(" " + DataRE);
                    runmsg.Success = "成功";
                    runmsg.ExcuteMsg = DataRE;
                }
                else
                {
                    RunMsg_SB.Append(string.Format("调用错误3：{0}",errmsg));
                }
            }
            catch (Exception err)
            {
                RunMsg_SB.Append(string.Format("调用错误4：{0}", err.Message));
                Log.WriteLogs("", "", "错误", account + "\r\n:" + err.ToString(), Application.StartupPath + "\\rundebug.log", false); //记录日志
            }
            string ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff");
            runmsg.EndTime = drShop["开始时间"].ToString();
            runmsg.ExcuteEndTime = ExcuteEndTime;
            runmsg.StartTime = drShop["结束时间"].ToString();
            runmsg.ExcuteStartTime = ExcuteStartTime;
            runmsg.ExcuteRunMsg = RunMsg_SB.ToString();
            runmsg.runbatch = product_batch;
            runmsg.Dr = drShop;
            // Success is set only by the receive branch, so every other path is recorded as "失败".
            if (string.IsNullOrEmpty(runmsg.Success)) runmsg.Success = "失败";
            new ImportData().InsertTradeRunMsg(runmsg, opType, out errmsg);
        }
        /// <summary>
        /// 获取调用方法中使用时间路径 yyyyMMddHHmmssffff
        /// </summary>
        /// <returns></returns>
        public static string fileTimeF()
        {
            // Eighteen digits: date and time down to four fractional-second digits.
            return System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
        }

        /// <summary>
        /// 获取路径时间，如：...\DownPro\20130123\退货订单\uploadfile\ 【yyyyMMdd 年月日】
        /// </summary>
        /// <returns></returns>
        public static string fileTimeD()
        {
            string filetimeD = System.DateTime.Now.ToString("yyyyMMdd");
            // The returned path ends in a backslash, so a file name can be appended directly.
            return FilePath + @"\DownPro\" + filetimeD + @"\退货订单\uploadfile\";
        }
        /// <summary>
        /// Shared row that the caller sets before the instance Execute runs. The worker reads it
        /// once through DataCopy and afterwards only compares against it.
        /// </summary>
        public System.Data.DataRow Dr
        {
            get { return dr; }
            set { dr = value; }
        }
        System.Data.DataRow dr;
        /// <summary>
        /// 退货SERVICE
        /// </summary>
        /// <param name="opType"></param>
        /// <param name="dic_exit"></param>
        /// <param name="var"></param>
        /// <param name="obj"></param>
        /// <param name="arr"></param>
        /// <param name="is_Guard"></param>
        public void Execute(Type var, object obj, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, bool is_Guard, Dictionary<string, bool> dic_Lock, Dictionary<string, ThreadRun> dic_thread, string exprie = "30")
        {
            DataTable tb = new DataTable();
            DataRow dr = tb.NewRow();
            #region 参数

            // The worker uses a detached copy, so the window and mode updates made after each pass
            // change only this copy and never Dr.
            dr = DataCopy(Dr);
            string ShopCode = dr["店铺编号"].ToString();
            string account = dr["主帐号"].ToString();
            string opaccount = dr["操作帐号"].ToString();
            string PlatForm = dr["平台类型"].ToString();
            string key1 = dr["key1"].ToString();
            string key2 = dr["key2"].ToString();
            string key3 = dr["key3"].ToString();
            string key4 = dr["key4"].ToString();
            string interval = dr["同步间隔"].ToString();
            string strState = dr["单据状态"].ToString();
            string isRequiredState = dr["状态必传"].ToString();
            int Times = 0;
            string ds1 = "主账号{0},平台类型{1},操作类型{2},店铺编号{3},";
            string filetimeF = string.Format(ds1, dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"]);
            int ExprieTime = 10;

            // If the interval text does not parse, ExprieTime falls back to 10.
            if (!int.TryParse(interval, out ExprieTime))
                ExprieTime = 10;
            // Becomes false only when the service reports "授权码填写错误". That ends the loop after a
            // failure record is written.
            bool isRun = true;
            int isRun1 = 0;
            ImportData imp = new ImportData();
            // Holds the outcome of the last state that finished importing in a pass, and it
            // decides how the sync window moves.
            bool isSucess = false;
            #endregion
            // Each pass fetches and imports, then waits, then moves the window. It leaves only
            // through the three return statements below.
            while (true)
            {
                Log.WriteLogs_Lock("", "", "OPppRefunds.Execute", string.Format("主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7},执行次数:【{8}】", dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"], dr["key1"], dr["key2"], dr["key3"], dr["key4"], Times), System.Windows.Forms.Application.StartupPath + @"\OP执行记录", true);
                ThreadRun thread = new ThreadRun();
                thread.ThreadType = opType;
                thread.ThreadName = opType + account + ShopCode;
                thread.ThreadRunTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                thread.ThreadExprieTime = exprie;
                // Records this worker's name (opType + account + shop code), type, current time
                // and exprie value in dic_thread at the start of every pass.
                ThreadStateLook.writeState(dic_thread, thread);
                // These fields were read from the copy at the start and are compared with the
                // shared row Dr; on a mismatch the worker is removed from the list, a notice is
                // queued and the loop ends.
                if (account != Dr["主帐号"].ToString() || opaccount != Dr["操作帐号"].ToString() || ShopCode != Dr["店铺编号"].ToString() || key3 != Dr["key3"].ToString())
                {
                    string s_file = "";
                    string s = "dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})";
                    // Detail for the notice compares the shared row with the copied values. It
                    // includes key1 but masks key2 to key4 with asterisks.
                    string ss = string.Format(s, Dr["主帐号"].ToString(), Dr["操作帐号"].ToString(),
                        Dr["店铺编号"].ToString(), Dr["key1"].ToString(),
                        "******", "******",
                        "******", account, opaccount, ShopCode, key1,
                        "******", "******", "******");
                    //删除arr
                    threadList.Dispose(arr, account, ShopCode, opType);
                    // An empty s_file is logged as "邮件已发送"; any other value is logged as returned.
                    Utils.InsertEmail(account, ShopCode, ss, out s_file);
                    if (string.IsNullOrEmpty(s_file))
                        s_file = "邮件已发送";
                    Log.WriteLogs("", "", "OPppRefunds.Execute", ss + s_file, Application.StartupPath + "\\DRChangeItem.log", false);
                    return;
                }
                Times++;
                Log.WriteLogs_Lock("", "", "OPppRefunds.Execute", string.Format("主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7},执行次数:【{8}】", dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"], dr["key1"], dr["key2"], dr["key3"], dr["key4"], Times), System.Windows.Forms.Application.StartupPath + @"\OP执行记录", true);
                //封装状态
                string[] checkstate_ar = strState.Split(',');

                RunMsg runmsg = new RunMsg();
                string tfilename = null;
                string files = null;
                try
                {
                    isSucess = false;
                    // All states in one pass share this batch id.
                    string product_batch = Common.Md5.getGUID();
                    // 单据状态 is split on commas, so "X,Y" gives two service calls. An empty value
                    // still gives one call, with an empty state.
                    foreach (string _state in checkstate_ar)
                    {
                        string _syncType = dr["同步方式"].ToString();
                        string _dataStart = dr["开始时间"].ToString();
                        string _dataEnd = dr["结束时间"].ToString();
                        DataSet ds = new DataSet();
                        //取service层数据
                        try
                        {
                            Refund_Result rs = default(Refund_Result);
                            // Argument order must match the service method. MethodInfo.Invoke
                            // writes out and ref results back into par1, which is why rs is read
                            // from par1[1] and not from the local.
                            object[] par1 = { dr, rs, product_batch, _state.Trim() };
                            string ExcuteStartTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            ds = (DataSet)men1.Invoke(obj, par1);
                            rs = (Refund_Result)par1[1];
                            tfilename = rs.filepath_base;
                            // This exact error text stops the remaining states; the finally below
                            // still disposes ds and releases the lock.
                            if (!string.IsNullOrEmpty(rs.errmsg) && rs.errmsg.Equals("授权码填写错误"))
                            {
                                isRun = false;
                                break;
                            }

                            string starttime = _dataStart;
                            // Any mode other than "增量" is recorded as "普通". For example "全量" gives
                            // "普通".
                            string requiredState = _syncType != "增量" ? "普通" : _syncType;
                            string endtime = _dataEnd;

                            string[] fileNameList;
                            string res = imp.ImportRefundsPpTradeData(ds, null, rs.filepath, PlatForm, ShopCode, account, opaccount, product_batch, opType, is_Guard ? "1" : "0", out rs.errmsg, out fileNameList);
                            string ExcuteEndTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                            runmsg.Dr = dr;
                            runmsg.EndTime = endtime;
                            runmsg.ExcuteEndTime = ExcuteEndTime;
                            runmsg.StartTime = starttime;
                            runmsg.ExcuteStartTime = ExcuteStartTime;
                            runmsg.fileNameList = fileNameList;
                            runmsg.ExcuteRunMsg = isRun ? rs.runmsg : "授权码填写错误,停止同步执行!";
                            runmsg.runbatch = product_batch;
                            runmsg.RunModel = requiredState;
                            string errmsg = null;
                            // && binds tighter than ||, so success needs an empty rs.errmsg
                            // together with "成功" or "下载0" in the import result.
                            if (string.IsNullOrEmpty(rs.errmsg) && res.ToString().Contains("成功") || string.IsNullOrEmpty(rs.errmsg) && res.ToString().Contains("下载0"))
                            {
                                runmsg.ExcuteMsg = res;
                                runmsg.Success = "成功";
                                imp.InsertTradeRunMsg(runmsg, opType, out errmsg);
                                isSucess = true;
                            }
                            else
                            {
                                isSucess = false;
                                runmsg.ExcuteMsg = res + rs.errmsg;
                                runmsg.Success = "失败";
                                imp.InsertTradeRunMsg(runmsg, opType, out errmsg);
                            }
                            if (!string.IsNullOrEmpty(errmsg))
                            {
                                Log.WriteLogs("", "", "", filetimeF + string.Format("同步退款单{0}{1}", rs.errmsg, errmsg), Application.StartupPath + "\\runinsertdebug.log", false);
                            }

                        }
                        finally
                        {
                            if (ds != null)
                                ds.Dispose();
                            // The lock entry for this row in dic_Lock is released after every
                            // state, whether it succeeded, failed or threw.
                            ZendazoDataCheck.LockFree(dr, dic_Lock);
                        }
                    }

                    isRun1++;
                }
                catch (System.Exception ex)
                {
                    // An exception from any state skips the states after it and is only logged, so
                    // the loop keeps running.
                    Log.WriteLogs("", "", "错误", string.Format("{0}\r\n:{1}\r\nSource:{2}\r\nTargetSite:{3}\r\nData:{4}", filetimeF, ex.ToString(), ex.Source, ex.TargetSite, ex.Data), Application.StartupPath + @"\rundebug.log", false);
                }
                finally
                {
                    if (isRun)
                    {
                        // Waits 同步间隔 minutes: "15" gives 15 × 1000 × 60 = 900000 ms. Text that
                        // does not parse falls back to 10 minutes, while "0" parses and gives no
                        // pause.
                        Thread.Sleep(ExprieTime * 1000 * 60);
                        if (isSucess)
                        {
                            // After a successful pass the copy switches to incremental mode and
                            // its start and end dates move by the interval.
                            ZendazoDataCheck.UpdateRowSource(dr, "增量", "同步方式");
                            ZendazoDataCheck.UpdateStartEndDate(dr, ExprieTime);
                        }
                        else if (!isSucess)
                        {
                            // After a failed pass only the end time is moved to now.
                            ZendazoDataCheck.UpdateRowSource(dr, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
                        }
                    }
                }
                // An authorisation error writes one failure record, logs to <opType>.log, removes
                // the worker from arr and ends.
                if (!isRun)
                {
                    
                    runmsg = new RunMsg();
                    runmsg.Dr = dr;
                    runmsg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.RunModel = dr["同步方式"].ToString() != "增量" ? "普通" : dr["同步方式"].ToString();
                    runmsg.runbatch = Md5.getGUID();
                    runmsg.Success = "失败";
                    runmsg.ExcuteMsg = "授权码填写错误,停止同步执行!";
                    runmsg.ExcuteRunMsg = files;
                    runmsg.fileNameList = null;
                    // files is still null here, so the record carries no run text; the same
                    // variable then receives the insert's error message for the log line.
                    imp.InsertTradeRunMsg(runmsg, opType, out files);
                    Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", files, opType, account, PlatForm, ShopCode), string.Format(@"{0}\{1}.log", System.Windows.Forms.Application.StartupPath, opType), false);
                    threadList.Dispose(arr, dr, opType);
                    return;
                }
                // dic_exit is checked only after a full pass and its wait, so a stop request takes
                // effect at most one interval later.
                if (RunList.stopRun(dic_exit, dr, opType))
                {
                    threadList.Dispose(arr, dr, opType);
                    Log.WriteLogs("", "", "", filetimeF + string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", System.DateTime.Now, opType), string.Format(@"{0}\{1}.log", System.Windows.Forms.Application.StartupPath, opType), false);
                    return;
                }

            }

        }
        /// <summary>
        /// 获取即将通知对方系统订单信息
        /// </summary>
        /// <param name="dr"></param>
        public void Read(DataRow dr, Dictionary<string, bool> dic_Lock)
        {
            // Waits ten minutes (600000 ms) before the first read.
            Thread.Sleep(600000);
            ExcuteSql exsql = new ExcuteSql();
            while (true)
            {
                int interval = 10;
                int.TryParse(dr["同步间隔"].ToString(), out interval);
                // A missing or non-numeric interval makes TryParse give 0, and any value below 1
                // becomes 10. Either way the wait is 10 × 1000 × 60 = 600000 ms.
                interval = (interval < 1 ? 10 : interval) * 1000 * 60;

                try
                {
                    string errmsg = null;
                    ///账号，订单号，退货单号
                    string[,] res = exsql.ReadTradeInfo(dr["主帐号"].ToString(), out errmsg);
                    // Length of a two-dimensional array counts every cell, so dividing by the four
                    // columns gives the row count: 3 rows give 12 cells and 3 iterations. A null
                    // result throws and is logged by the catch.
                    for (int i = 0; i < res.Length / 4; i++)
                    {
                        string errm = null;
                        ExcuteSql.RunEndInfo(dr["主帐号"].ToString(), dr["主帐号"].ToString(), "", "", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), res[i, 1], res[i, 2], "成功", res[i, 0], res[i, 3], "", "", "", "", "读取拍拍订单数据", out errm);
                        Log.WriteLogs("", dr["主帐号"].ToString(), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), string.Format("{0}:{1}", res[i, 0], res[i, 3]), Application.StartupPath + @"\读取订单数据.log", false);
                    }
                }
                catch (System.Exception ex)
                {
                    Log.WriteLogs("", "", "", "读取订单数据:" + ex, Application.StartupPath + @"\rundebug.log", false);
                }
                finally
                {
                    // The lock is released and the wait taken after every pass, even one that
                    // threw.
                    ZendazoDataCheck.LockFree(dr, dic_Lock);
                    Thread.Sleep(interval);
                }
            }
        }
        /// <summary>
        /// Builds a standalone copy of a row in a new table with the same schema and returns it, or
        /// logs the error to 新数据行_err.log and returns null.
        /// </summary>
        public DataRow DataCopy(DataRow tableRow)
        {
            DataTable tableBase = new DataTable();
            tableBase = tableRow.Table;
            DataTable tableNew = tableBase.Clone();

            DataRow dr = tableNew.NewRow();

            try
            {
                for (int i = 0; i < tableBase.Columns.Count; i++)
                {
                    string name = tableBase.Columns[i].ColumnName;
                    string value = tableRow[tableBase.Columns[i].ColumnName].ToString();
                    // Each value is copied as its string form, so a DBNull becomes an empty
                    // string. Empty 开始页码 and 结束页码 values are stored as "0" instead.
                    if ((name == "开始页码" || name == "结束页码") && value == "")
                        value = "0";
                    dr[name] = value;
                }
                // The copy is added to its own cloned table, so changes to it never reach the
                // source table.
                tableNew.Rows.Add(dr);
                return dr;
            }
            catch (Exception ex)
            {
                Log.WriteLogs("DataCopy", "DataCopy", "DataCopy", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}", System.DateTime.Now, ex.Message), string.Format(@"{0}\{1}.log", System.Windows.Forms.Application.StartupPath, "新数据行_err"), false);
                dr = null;
                return null;
            }
        }
    }
}
