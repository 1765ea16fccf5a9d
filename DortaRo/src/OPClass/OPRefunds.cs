/*
 * Syncs refund orders for one shop, driven by a shop settings row. The static Execute makes a
 * single pass. It gets a DataTable from a reflected method, creates a table from that schema,
 * bulk-copies the rows into it, calls RefundSreceive and records the outcome with
 * InsertTradeRunMsg. The instance Execute is an endless loop over a copy of the shared Dr row. For
 * each status in 单据状态 it invokes the reflected method, imports the returned DataSet and records a
 * run message, then sleeps for the sync interval and moves the copy's time window. It exits when
 * Dr's key fields change, when the authorization error appears, or when stopRun says so; Read is a
 * separate endless loop that logs trade info.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using DortaRo.Common;

namespace DortaRo.OPClass
{
    /// <summary>
    /// 退款訂單類
    /// </summary>
    public class OPRefunds
    {
        static DataTable RefundsDT = new DataTable();
        /// <summary>
        /// Backing field for Dr; the instance Execute reads it at its start and again on every
        /// pass.
        /// </summary>
        private DataRow k;
        private static StringBuilder SBWrongMessage = new StringBuilder();
        private static int TOTAL = 0;
        private static Dictionary<string, string> ThreadBase = new Dictionary<string, string>();

        /// <summary>
        /// Read once when the class is initialized; fileTimeD builds its paths from this value.
        /// </summary>
        private static string FilePath = Application.StartupPath;

        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="drShop"></param>
        public static void Execute(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, System.Type var, bool isGuard)
        {
            #region
            string dt = fileTimeD();//得到要读取上传文件的路径
            StringBuilder RunMsg = new StringBuilder();
            string fileName = string.Empty;

            // GUID that identifies this single run; it is stored as runbatch on the run record at
            // the end.
            string Runebatch = Md5.getGUID();
            DortaRo.Common.RunMsg ExRunMsg = new DortaRo.Common.RunMsg();
            string Exceutetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

            string runmsg = string.Empty;
            string errmsg = string.Empty;
            string Couttime = "退货信息_" + fileTimeF();                   //得到文件名
            string ShopSel = drShop["主帐号"].ToString();
            string OpUser = drShop["操作帐号"].ToString();
            #region 实抛
            object[] param = new object[] { drShop, runmsg };
            DataTable dtos = (DataTable)men1.Invoke(obj, param);              //实抛方法调用
            // The table name becomes part of the target name. With shop number S01 the table name
            // is S010, and the final name is S010Refunds.
            dtos.TableName = "Refunds";
            #endregion
            StringBuilder sqlCreat = DataHelper.GetCreateTableSql(dtos, ShopSel, drShop["店铺编号"].ToString(), "0", null, true);//表生成
            try
            {
                DortaRo.Common.WFPConnection wfpCon = new WFPConnection();            //新建本地连接
                string tablename = drShop["店铺编号"].ToString() + "0";
                string res_creat = null;

                // res_creat carries the creation error text; an empty value means the table was
                // created.
                wfpCon.ExecuteDataReader(sqlCreat.ToString(), out res_creat);      //创建表

                if (string.IsNullOrEmpty(res_creat))
                {
                    // Rows are bulk-copied only after a clean create. The format gives main
                    // account A and shop S01 the name A..[S010Refunds], a three-part name that
                    // uses the default schema.
                    string strMsg = wfpCon.DataBulkCopy(dtos, string.Format("{2}..[{0}{1}]", tablename, dtos.TableName, drShop["主帐号"].ToString()));   //数据导入
                    if (!string.IsNullOrEmpty(strMsg))
                    {
                        RunMsg.Append(string.Format("调用错误1：{0}", strMsg));
                    }
                }
                else if (!string.IsNullOrEmpty(res_creat))
                {
                    RunMsg.Append(string.Format("调用错误2：{0}", res_creat));
                }
                DataSet dts = null;
                runmsg = string.Empty;                                                            //参数初始化
                // The stored procedure wrapper runs whether or not the bulk copy reported an
                // error. It reads from the same three-part table name built above.
                dts = ExcuteSql.RefundSreceive(ShopSel + ".", ShopSel, drShop["店铺编号"].ToString(), string.Format("{2}..[{0}{1}]", tablename, dtos.TableName, ShopSel), out runmsg);   //调用存储过程

                // Success needs a returned table and an empty runmsg. The first cell of the first
                // row is read; if the table has no rows this throws, and the catch records it as
                // error 4.
                if (dts != null && dts.Tables.Count > 0 && string.IsNullOrEmpty(runmsg))                                   //取得输出参数
                {
                    string info = dts.Tables[0].Rows[0][0].ToString();
                    RunMsg.Append(" " + info);        //将结果拼接到RunMsg
                    ExRunMsg.Success = "成功";
                    ExRunMsg.ExcuteMsg = info;
                }
                else
                {
                    RunMsg.Append(string.Format("调用错误3：{0}", runmsg));
                }
            }
            catch (Exception err)
            {
                RunMsg.Append(string.Format("调用错误4：{0}", err.Message));
                DortaRo.Common.Log.WriteLogs("", "", "错误", ShopSel + "\r\n:" + err.ToString(), System.Windows.Forms.Application.StartupPath + "\\rundebug.log", false); //记录日志
            }
            string Excutetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff");

            ExRunMsg.EndTime = drShop["开始时间"].ToString();
            ExRunMsg.ExcuteEndTime = Excutetime;
            ExRunMsg.StartTime = drShop["结束时间"].ToString();
            ExRunMsg.ExcuteStartTime = Exceutetime;
            ExRunMsg.ExcuteRunMsg = RunMsg.ToString();
            ExRunMsg.runbatch = Runebatch;
            ExRunMsg.Dr = drShop;
            if (string.IsNullOrEmpty(ExRunMsg.Success)) ExRunMsg.Success = "失败";
            string exInsertMsg = null;
            // The run is recorded on both success and failure, carrying the accumulated RunMsg
            // text.
            new ImportData().InsertTradeRunMsg(ExRunMsg, opType, out exInsertMsg);
            #endregion
        }

        /// <summary>
        /// 文件 文件名的获取
        /// </summary>
        public static string fileTimeD()
        {
            string dt = DateTime.Now.ToString("yyyyMMdd");
            return @FilePath + "\\DownPro\\" + dt + @"\退货订单\uploadfile\";//生成的文件存储路径 
        }
        /// <summary>
        /// 文件 文件名的获取
        /// </summary>
        public static string fileTimeF()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssffff");
        }

        /// <summary>
        /// The shared settings row; set it before calling the instance Execute, because
        /// DataCopy(Dr) reads it immediately.
        /// </summary>
        public DataRow Dr
        {
            get { return k; }
            set { k = value; }
        }

        public void Execute(Type var, object obj, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, DortaRo.Common.threadList arr, bool is_Guard, Dictionary<string, bool> dic_Lock, Dictionary<string, DortaRo.Common.ThreadRun> dic_thread, string exprie = "30")
        {
            DataTable dt = new DataTable();
            DataRow dr = dt.NewRow();
            // The loop works on a detached copy, so time-window updates change dr while Dr stays
            // available for comparison. If DataCopy returns null, the next line throws before the
            // loop starts.
            dr = DataCopy(Dr);

            string ShopSel = dr["店铺编号"].ToString();
            string ZendazoMall = dr["主帐号"].ToString();
            string OpUser = dr["操作帐号"].ToString();
            string Platform_Type = dr["平台类型"].ToString();
            string key1 = dr["key1"].ToString();
            string key2 = dr["key2"].ToString();
            string key3 = dr["key3"].ToString();
            string key4 = dr["key4"].ToString();
            string AppSpan = dr["同步间隔"].ToString();
            string BillStatus = dr["单据状态"].ToString();
            string IsQueryNecessary = dr["状态必传"].ToString();
            int Run_Count = 0;
            string Base = "主账号{0},平台类型{1},操作类型{2},店铺编号{3},";
            // Prefix for log lines that identifies the main account, platform, operation and shop.
            Base = string.Format(Base, dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"]);
            int Hour;
            // If the sync interval is empty or not a number, Hour falls back to 10 minutes.
            if (!Int32.TryParse(AppSpan, out Hour)) Hour = 10;
            // Stays true until a Refund_Result reports 授权码填写错误; nothing sets it back to true.
            bool IsAuthorization = true;
            #region
            int SuccessCount = 0;
            ImportData datato = new ImportData();
            bool IsSuccess = false;
            while (true)
            {
                // Logged before the change check, so the count shown is the value from before this
                // pass; key2 to key4 are masked.
                DortaRo.Common.Log.WriteLogs_Lock("", "", "OPRefunds.Execute", string.Format("主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7},执行次数:【{8}】", dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"], dr["key1"], "***", "***", "***", Run_Count), Application.StartupPath + "\\OP执行记录", true);

                #region
                // Heartbeat for the thread monitor. With opType R, main account M and shop S the
                // name is RMS, with expiry exprie, which defaults to "30".
                DortaRo.Common.ThreadRun Thread = new ThreadRun();
                Thread.ThreadType = opType;
                Thread.ThreadName = opType + ZendazoMall + ShopSel;
                Thread.ThreadRunTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Thread.ThreadExprieTime = exprie;
                ThreadStateLook.writeState(dic_thread, Thread);
                #endregion
                // The loop compares the fields captured before the loop with the shared row Dr;
                // a change there means the row was rewritten externally, and the thread disposes
                // itself and exits instead of syncing with stale settings.
                if (ZendazoMall != Dr["主帐号"].ToString() ||
                    OpUser != Dr["操作帐号"].ToString() ||
                    ShopSel != Dr["店铺编号"].ToString() ||
                    key3 != Dr["key3"].ToString())                          //只要初始化参数里有任何值发生改变则直接停止启动线程
                {
                    #region
                    string emailMsg = "", emailSuccess = "";
                    emailMsg = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})", Dr["主帐号"].ToString(), Dr["操作帐号"].ToString(), Dr["店铺编号"].ToString(), Dr["key1"].ToString(), "******", "******", "******", ZendazoMall, OpUser, ShopSel, key1, "******", "******", "******");
                    // The thread entry is removed by main account, shop and operation, using the
                    // captured values rather than the changed ones.
                    threadList.Dispose(arr, ZendazoMall, ShopSel, opType);

                    Utils.InsertEmail(ZendazoMall, ShopSel, emailMsg, out emailSuccess);
                    if (string.IsNullOrEmpty(emailSuccess))
                        emailSuccess = "邮件已发送";
                    #endregion
                    DortaRo.Common.Log.WriteLogs("", "", "OPRefunds.Execute", emailMsg + emailSuccess, Application.StartupPath + "\\DRChangeItem.log", false);
                    return;                                                                   //线程结束
                }
                // Counts only passes that got past the change check.
                Run_Count++;
                DortaRo.Common.Log.WriteLogs_Lock("", "", "OPRefunds.Execute", string.Format("主账号:{0},平台类型:{1},操作类型:{2},店铺编号:{3},appkey:{4},key2:{5},key3:{6},key4:{7},执行次数:【{8}】", dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"], dr["key1"], "***", "***", "***", Run_Count), Application.StartupPath + "\\OP执行记录", true);

                string[] BillStatusKeys = BillStatus.Split(',');                          //将订单状态拆分
                DortaRo.Common.RunMsg RunMssg = new DortaRo.Common.RunMsg();
                string fileBase = null, ErrMsgStr = null;
                try
                {
                    IsSuccess = false;
                    // One GUID is shared by every status key in this pass, so all their run
                    // records carry the same runbatch.
                    string GUID = Md5.getGUID();
                    foreach (string keyStr in BillStatusKeys)
                    {
                        string type = dr["同步方式"].ToString();
                        string startTime = dr["开始时间"].ToString();
                        string endTime = dr["结束时间"].ToString();
                        DataSet ds = new DataSet();

                        try
                        {
                            Refund_Result ReResult = new Refund_Result();            //初始化
                            // Reflection writes ref and out arguments back into this array, which
                            // is why ReResult is read back from param[1] after the call.
                            object[] param = new object[] { dr, ReResult, GUID, keyStr.Trim() };

                            string Exceutetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

                            ds = (DataSet)men1.Invoke(obj, param);

                            ReResult = (Refund_Result)param[1];

                            fileBase = ReResult.filepath_base;
                            if (!string.IsNullOrEmpty(ReResult.errmsg) && ReResult.errmsg.Equals("授权码填写错误"))
                            {
                                IsAuthorization = false;
                                break;
                            }

                            string startime = startTime;
                            // Any sync mode other than 增量 is recorded as 普通.
                            string type1 = type != "增量" ? "普通" : type;
                            string endTime1 = endTime;
                            string[] fileNameList;

                            // The import writes its error straight into ReResult.errmsg and
                            // returns the names of the files it handled.
                            string msg = datato.ImportRefundsTradeData(ds, null, ReResult.filepath, Platform_Type, ShopSel, ZendazoMall, OpUser, GUID, opType, is_Guard ? "1" : "0", out ReResult.errmsg, out fileNameList);

                            string Exceutetime1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");

                            #region 写入运行结果
                            RunMssg.Dr = dr;
                            RunMssg.EndTime = endTime1;
                            RunMssg.ExcuteEndTime = Exceutetime1;
                            RunMssg.ExcuteStartTime = Exceutetime;
                            RunMssg.StartTime = startime;
                            RunMssg.fileNameList = fileNameList;
                            RunMssg.ExcuteRunMsg = IsAuthorization ? ReResult.runmsg : "授权码填写错误,停止同步执行!";
                            RunMssg.runbatch = GUID;
                            RunMssg.RunModel = type1;
                            #endregion
                            string exmsg = null;
                            #region
                            // Because && binds tighter than ||, this reads as (no error and 成功) or
                            // (no error and 下载0). A null msg would throw here.
                            if (string.IsNullOrEmpty(ReResult.errmsg) && msg.ToString().Contains("成功") ||
                                string.IsNullOrEmpty(ReResult.errmsg) && msg.ToString().Contains("下载0"))
                            {
                                RunMssg.ExcuteMsg = msg;
                                RunMssg.Success = "成功";
                                datato.InsertTradeRunMsg(RunMssg, opType, out exmsg);
                                // Each key overwrites IsSuccess, so after the foreach it reflects
                                // only the last status key processed.
                                IsSuccess = true;
                            }
                            else
                            {
                                IsSuccess = false;
                                RunMssg.ExcuteMsg = msg + ReResult.errmsg;
                                RunMssg.Success = "失败";
                                datato.InsertTradeRunMsg(RunMssg, opType, out exmsg);
                            }
                            #endregion

                            #region
                            // A non-empty exmsg means the run record could not be inserted; the
                            // import error and the insert error are logged together.
                            if (!string.IsNullOrEmpty(exmsg))
                            {
                                DortaRo.Common.Log.WriteLogs("", "", "", Base + string.Format("同步退款单{0}{1}", ReResult.errmsg, exmsg), System.Windows.Forms.Application.StartupPath + "\\runinsertdebug.log", false);
                            }
                            #endregion
                        }
                        finally
                        {
                            if (ds != null) ds.Dispose();
                            // Runs for every key, including after a break or an exception, so the
                            // row's lock is released once per status.
                            ZendazoDataCheck.LockFree(dr, dic_Lock);
                        }
                    }
                    // Counts passes that finished without an exception, whatever IsSuccess ended
                    // up as.
                    SuccessCount++;
                }
                catch (Exception err)
                {
                    // The exception is only logged; the finally below still sleeps and adjusts the
                    // window, and the loop continues.
                    DortaRo.Common.Log.WriteLogs("", "", "错误", Base + "\r\n:" + err.ToString() + "\r\nSource:" + err.Source + "\r\nTargetSite:" + err.TargetSite + "\r\nData:" + err.Data, System.Windows.Forms.Application.StartupPath + "\\rundebug.log", false); //记录日志
                }
                finally
                {
                    if (IsAuthorization)
                    {
                        // Hour is in minutes. A 同步间隔 of 15 gives 15*1000*60 = 900000 ms.
                        System.Threading.Thread.Sleep(Hour * 1000 * 60);
                        if (IsSuccess)
                        {
                            // After a successful pass the row switches to 增量, and
                            // UpdateStartEndDate is given Hour to move the window.
                            ZendazoDataCheck.UpdateRowSource(dr, "增量", "同步方式");
                            ZendazoDataCheck.UpdateStartEndDate(dr, Hour);
                        }
                        else if (!IsSuccess)
                        {
                            // After a failed pass only 结束时间 is set to now; 开始时间 stays, so the next
                            // pass starts from the same point.
                            ZendazoDataCheck.UpdateRowSource(dr, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "结束时间");
                        }
                    }
                }
                // Authorization failure writes a 失败 record with every time set to now. ErrMsgStr
                // is still null at this point, and the insert then fills it with its own message
                // for the log line.
                if (!IsAuthorization)
                {
                    DortaRo.Common.RunMsg runmsg = new DortaRo.Common.RunMsg();

                    #region 写入运行结果
                    runmsg.Dr = dr;
                    runmsg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runmsg.RunModel = dr["同步方式"].ToString() != "增量" ? "普通" : dr["同步方式"].ToString();
                    runmsg.runbatch = Md5.getGUID();
                    runmsg.Success = "失败";
                    runmsg.ExcuteMsg = "授权码填写错误,停止同步执行!";
                    runmsg.ExcuteRunMsg = ErrMsgStr;
                    runmsg.fileNameList = null;
                    #endregion
                    datato.InsertTradeRunMsg(runmsg, opType, out ErrMsgStr);


                    DortaRo.Common.Log.WriteLogs("", "", "", string.Format("授权错误!停止执行{0}{1} 主账号:{2} 平台类型:{3} 店铺编码:{4}", ErrMsgStr, opType, ZendazoMall, Platform_Type, ShopSel), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false); //记录日志
                    threadList.Dispose(arr, dr, opType);
                    break;
                }
                // Checked only after the sleep, so a stop request takes effect up to one interval
                // late.
                if (DortaRo.Common.RunList.stopRun(dic_exit, dr, opType))     //线程终止
                {
                    threadList.Dispose(arr, dr, opType);
                    DortaRo.Common.Log.WriteLogs("", "", "", Base + string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format(@"{0}\{1}.log", Application.StartupPath, opType), false); //记录日志
                    break;
                }
            }
            #endregion
        }

        public void Read(DataRow dr, Dictionary<string, bool> dic_Lock)
        {

            // Waits 10 minutes before the first read.
            Thread.Sleep(600000);//10分钟
            DortaRo.Common.ExcuteSql Excute = new DortaRo.Common.ExcuteSql();
            while (true)
            {
                int Hour = 10;
                // TryParse sets Hour to 0 when parsing fails, so the starting value of 10 does not
                // survive a bad value.
                Int32.TryParse(dr["同步间隔"].ToString(), out Hour);
                // Any value below 1, including a failed parse, becomes 10 minutes; the result is
                // in milliseconds. For example, 5 gives 300000.
                Hour = (Hour < 1 ? 10 : Hour) * 1000 * 60;
                try
                {
                    string errMsg = null;
                    string[,] de = Excute.ReadTradeInfo(dr["主帐号"].ToString(), out errMsg);
                    // The array holds four columns per row, so Length / 4 is the row count; 3 rows
                    // give 12 / 4 = 3.
                    for (int i = 0; i < de.Length / 4; i++)
                    {
                        string sql = null;
                        // Each returned row is recorded as 成功 under 读取订单数据, using its four cells.
                        DortaRo.Common.ExcuteSql.RunEndInfo(dr["主帐号"].ToString(), dr["主帐号"].ToString(), "", "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), de[i, 1], de[i, 2], "成功", de[i, 0], de[i, 3], "", "", "", "", "读取订单数据", out sql);
                        Log.WriteLogs("", dr["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), string.Format("{0}:{1}", de[i, 0], de[i, 3]), System.Windows.Forms.Application.StartupPath + "\\读取订单数据.log", false);
                    }
                }
                catch (Exception a)
                {
                    Log.WriteLogs("", "", "", "读取订单数据:" + a, System.Windows.Forms.Application.StartupPath + "\\rundebug.log", false);//记录日志
                }
                finally
                {
                    // The lock is released and the sleep happens on every pass, even after an
                    // exception.
                    ZendazoDataCheck.LockFree(dr, dic_Lock);
                    Thread.Sleep(Hour);
                }
            }
        }

        public DataRow DataCopy(DataRow tableRow)
        {
            DataTable dtTableNew = new DataTable();
            // The new table is discarded at once; the source row's own table is used so that Clone
            // copies its schema.
            dtTableNew = tableRow.Table;
            // Clone copies the columns without any rows, so the new row is detached from Dr's
            // table.
            DataTable dtSend = dtTableNew.Clone();

            DataRow se = dtSend.NewRow();

            try
            {
                for (int i = 0; i < dtTableNew.Columns.Count; i++)
                {
                    string key = dtTableNew.Columns[i].ColumnName;
                    // Each value is copied in its string form, so DBNull becomes an empty string.
                    string val = tableRow[dtTableNew.Columns[i].ColumnName].ToString();

                    // Empty 开始页码 and 结束页码 become "0". Any value that the column type cannot
                    // convert from its string form throws, and the catch then returns null.
                    if ((key == "开始页码" || key == "结束页码") && val == "") val = "0";
                    se[key] = val;
                }

                // The row is added to the cloned table, so it belongs to a table of its own and
                // can be indexed by column name.
                dtSend.Rows.Add(se);
                return se;
            }
            catch (Exception err)
            {
                DortaRo.Common.Log.WriteLogs("DataCopy", "DataCopy", "DataCopy", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}", DateTime.Now, err.Message), string.Format(@"{0}\{1}.log", Application.StartupPath, "新数据行_err"), false);
                se = null;
                return null;
            }
        }
    }
}
