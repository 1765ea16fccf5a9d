/*
 * Runs an endless synchronization loop for modified orders of one shop, driven by reflection.
 * ExecuteModify works on a copy of the configured row and calls the platform class's
 * ModifyTradeInit to fill parameters. It then invokes the given method once per configured status
 * and hands each returned DataSet to ModifyRun. ModifyRun imports the data, writes a success or
 * failure run record, and returns false when the thread has to stop, after which ExecuteModify
 * returns. Between passes the loop sleeps 同步间隔 minutes, and after a good pass it switches the row
 * to 增量 with a new start time.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DortaRo.Common;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using DortaRo.Interface;



namespace DortaRo.OPClass
{
    class OPModifyTrade
    {
        #region 修改订单
        #region 属性

        /// <summary>
        /// Configuration row set by the caller; ExecuteModify does not work on it directly but on a
        /// copy made by DataCopy.
        /// </summary>
        private DataRow _dr;
        /// <summary>
        /// Starts true; ModifyRun sets it to false on an authorization or page-count error and then
        /// takes its stop path.
        /// </summary>
        private bool right = true;
        /// <summary>
        /// Holds the platform error message, or the error output of ImportTradeData.
        /// </summary>
        private string err = null;

        public DataRow Dr
        {
            get { return _dr; }
            set { _dr = value; }
        }

        #endregion

        /// <summary>
        /// 执行对象方法
        /// </summary>
        /// <param name="var">类型</param>
        /// <param name="obj">类</param>
        /// <param name="men1">方法名</param>
        /// <param name="opType">同步类型</param>
        public void ExecuteModify(Type var, object obj, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, Dictionary<string, bool> dic_Lock, Dictionary<string, ThreadRun> dic_thread)
        {
            DataTable dt = new DataTable();
            DataRow dr = dt.NewRow();
            // The thread works on its own detached copy, so ModifyTradeInit and the row updates
            // below do not write into Dr. DataCopy leaves 开始页码 and 结束页码 unset.
            dr = DataCopy(this.Dr);
            string shopID = dr["店铺编号"].ToString();
            string zm = dr["主帐号"].ToString();
            string cz = dr["操作帐号"].ToString();
            string flatFrom = dr["平台类型"].ToString();
            string key1 = dr["key1"].ToString();
            string key2 = dr["key2"].ToString();
            string key3 = dr["key3"].ToString();
            string key4 = dr["key4"].ToString();
            // dates, intelRun and rowStatus are read once, so later writes to these columns in the
            // copy do not change the loop's behaviour.
            string dates = dr["同步时间段"].ToString();
            string SyncFow = dr["同步方式"].ToString();
            string intelRun = dr["同步间隔"].ToString();
            string rowStatus = dr["单据状态"].ToString();
            string requeststatus = dr["状态必传"].ToString();
            // 备注 等类不插入
            string[] notInsertCol = new string[] { "订单备注", "买家留言" };
            string err_Fix = string.Format("主账号{0},平台类型{1},操作类型{2},店铺编号{3},", dr["主帐号"], dr["平台类型"], opType, dr["店铺编号"]);
            string err_msg = null;
            bool isBreak = true;
            // The pause defaults to 15 minutes, and runMin keeps that default whenever 同步间隔 is
            // not an integer.
            int runMin = 15;
            while (true)
            {
                // The row is handed to ModifyTradeInit and to the platform method on every pass.
                // If its account, operator account or shop no longer match the values read at the
                // start, the thread removes its entries from arr, sends a mail, logs with key2 to
                // key4 masked, and ends.
                if (zm != dr["主帐号"].ToString() || cz != dr["操作帐号"].ToString() || shopID != dr["店铺编号"].ToString())
                {
                    string err_msg1 = "";
                    string logErrMsg = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})", dr["主帐号"].ToString(), dr["操作帐号"].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), "******", "******", "******", zm, cz, shopID, key1, "******", "******", "******");
                    string keyRemove = string.Format("dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6})", dr["主帐号"].ToString(), dr["操作帐号"].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), "******", "******", "******");
                    threadList.DisposeTrade(arr, dr["主帐号"].ToString(), dr["店铺编号"].ToString(), dr["类"].ToString(),opType, keyRemove);
                    threadList.Dispose(arr, zm, shopID, opType);
                    Utils.InsertEmail(zm, shopID, logErrMsg, out err_msg1);
                    if (string.IsNullOrEmpty(err_msg1))
                    {
                        err_msg1 = "邮件已发送";
                    }
                    Log.WriteLogs("", "", "OPDetailedTrade.ModifyTrade", logErrMsg + err_msg1, Application.StartupPath + "\\DRChange_ModifyTrade.log",false);
                    return;
                }
                string s_init_start_date = dr["开始时间"].ToString();
                string s_init_end_date = dr["结束时间"].ToString();
                string modifyRunWay = dr["同步方式"].ToString();
                string ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                if (!int.TryParse(intelRun, out runMin)) runMin = 15;

                string guid = Md5.getGUID();
            #region 多状态修改
                // 单据状态 "WAIT,PAID" yields two statuses and so two calls below. An empty value
                // yields one empty entry, but the rowStatus != "" test then sends it through the
                // single-call branch.
                string[] arrayStatus = rowStatus.Split(new char[] { ',' });
                // Reset to true on each pass. ModifyRun overwrites it per status, so with several
                // statuses the last call decides whether the row is advanced.
                bool runUpdateTradeStart = true;
                List<string> arrayOrderStatus = new List<string>();
                foreach (var status in arrayStatus)
                {
                    arrayOrderStatus.Add(status);
                }
            #endregion
                RunMsg runMsg = new RunMsg();
                string mapRules = "";
                #region 获取修改订单所需参数
                try
                {
                    MethodInfo meninit = var.GetMethod("ModifyTradeInit");
                    // Invoke writes the by-ref third argument back into modelPram, which is why
                    // mapRules is read from modelPram[2] after the call.
                    object[] modelPram = { dr, guid, mapRules };
                    meninit.Invoke(obj, modelPram);//获取特殊参数并填充到dr中
                    mapRules = modelPram[2].ToString();
                    if (!string.IsNullOrEmpty(mapRules) && mapRules.Contains("授权码填写错误"))
                    {
                        err_msg = mapRules;
                        // An authorization error skips the platform call. isBreak is not reset, so
                        // the failure branch below records it and ends the thread.
                        isBreak = false;
                    }
                }
                catch (Exception ex)
                {
                    // An exception here is only logged; the pass goes on to the platform call with
                    // whatever was filled.
                    Log.WriteLogs("", "", "ModifyTradeInit", ex.ToString() + ex.Source + ex.TargetSite + ex.Data, Application.StartupPath + "\\rundebug_Modify.log",false);
                }
                #endregion
                #region 调用接口修改时间
                if (isBreak)
                {
                    try
                    {
                        // A fresh batch id is used for this pass's import and run records.
                        guid = Md5.getGUID();
                        ModifyTrade_Result result = new ModifyTrade_Result();
                        DataSet ds = new DataSet();
                        // 多状态修改(一个状态一个状态的修改)
                        if (rowStatus != "" && arrayOrderStatus.Count > 0)
                        {
                            for (int i = 0; i < arrayOrderStatus.Count; i++)
                            {
                                // The same result object is passed in and read back, so each
                                // status call sees what the previous one left in it.
                                object[] modelPram = { dr, result, guid, arrayOrderStatus[i] };
                                ds = (DataSet)men1.Invoke(obj, modelPram);
                                result = (ModifyTrade_Result)modelPram[1];
                                if (!ModifyRun(ds, result, s_init_start_date, ExcuteStartTime,
                                s_init_end_date, modifyRunWay, flatFrom, shopID, zm, cz, guid, opType, dr, ref runUpdateTradeStart,arr,dic_exit))
                                {
                                    // Returning from inside try still runs the finally block, so
                                    // the thread sleeps runMin minutes and may update the row
                                    // before it actually exits.
                                    return;// 退出当前线程
                                }
                            }
                        }
                        else
                        {
                            object[] modelPram = { dr, result, guid, rowStatus };
                            ds = (DataSet)men1.Invoke(obj, modelPram);
                            result = (ModifyTrade_Result)modelPram[1];
                            if (!ModifyRun(ds, result, s_init_start_date, ExcuteStartTime,
                            s_init_end_date, modifyRunWay, flatFrom, shopID, zm, cz, guid, opType, dr, ref runUpdateTradeStart,arr,dic_exit))
                            {
                                return;// 退出当前线程
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception keeps the row from advancing, so the same time window is
                        // tried again on the next pass.
                        runUpdateTradeStart = false;
                        Log.WriteLogs("", "", "错误", err_Fix + "\r\n:" + ex.ToString() + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite + "\r\nData:" + ex.Data, Application.StartupPath + "\\rundebug_Modify.log",false);
                    }
                    finally
                    {//无论成功失败均执行
                        if (isBreak)//判断是否平台授权码失败
                        {
                            // 同步间隔 is in minutes: 15 gives 15 * 1000 * 60 = 900000 ms.
                            Thread.Sleep(runMin * 1000 * 60);

                            // ModifyRun sets runUpdateTradeStart by ref (false when the import
                            // failed) and the catch clears it, so only a pass that went through
                            // switches the row to 增量 and gives it this pass's start time.
                            if (runUpdateTradeStart)
                            {
                                ZendazoDataCheck.UpdateRowSource(dr, "增量", "同步方式");
                                ZendazoDataCheck.UpdateStartEndDate(dr, dates, "同步修改时间", ExcuteStartTime);
                            }
                        }
                    }
                }
                #endregion
                if (!isBreak)
                {
                    runMsg = new RunMsg();
                    runMsg.Dr = dr;
                    runMsg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runMsg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runMsg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    runMsg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // Any mode other than 增量 is recorded as 普通.
                    runMsg.RunModel = dr["同步方式"].ToString() != "增量" ? "普通" : dr["同步方式"].ToString();
                    runMsg.runbatch = Md5.getGUID();
                    runMsg.Success = "失败";
                    runMsg.ExcuteMsg ="授权码填写错误,停止同步执行!";
                    runMsg.ExcuteRunMsg = "";
                    runMsg.fileNameList = null;

                    string errMod1 = "";
                    InsertData insert = new InsertData();
                    insert.InsertTradeRunMsg(runMsg, opType, out errMod1);
                    if (!string.IsNullOrEmpty(errMod1))
                    {
                        Log.WriteLogs("", "", "", dr + string.Format("同步修改时间订单{0}{1}", runMsg.ExcuteMsg, errMod1), Application.StartupPath + "\\runinsertdebug_Modify.log",false);
                    }
                    // 退出次同步批次 主要针对一账号下不同店铺的同步
                    threadList.Dispose(arr,zm, shopID, opType);
                    return;
                }
                else if (RunList.stopRun(dic_exit, dr, opType))// 退出再执行有没延时，直接退出
                {
                    // A stop request found by RunList.stopRun in dic_exit is only seen here after
                    // this pass's sleep has finished.
                    threadList.Dispose(arr,dr, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                    return;
                }
            }
        }
        #region 一个订单现在多状态时也许使用
        /// <summary>
        /// Imports one status's DataSet and writes its run record. Returns false when the thread
        /// should stop (authorization or page-count error, or a stop request), and the caller then
        /// ends its thread.
        /// </summary>
        public bool ModifyRun(DataSet ds, ModifyTrade_Result result, string startTime_New, string ExcuteStartTime,
        string endTime_New, string orderWay_New, string platForm, string shopID, string dbName,
        string wfpUser, string runbatch, string opType, DataRow dr_New, ref bool Update_Start_end, threadList arr, Dictionary<string, string> dic_exit)
        {
            // The caller passes 主帐号 as dbName and 操作帐号 as wfpUser.
            RunMsg runMsg = new RunMsg();
            string err_Fix = string.Format("主账号{0},平台类型{1},操作类型{2},店铺编号{3},", dr_New["主帐号"], dr_New["平台类型"], opType, dr_New["店铺编号"]);
            string[] notInsertCol = new string[] { "订单备注", "买家留言" };
            // Either error text skips the import entirely and leads to the stop path further down.
            if ((!string.IsNullOrEmpty(result.errmsg) && result.errmsg.Contains("授权码填写错误")) || (!string.IsNullOrEmpty(result.errmsg) && result.errmsg.Contains("订单页码计算错误")))
            {
                err = result.errmsg;
                right = false;
            }
            else
            {
                string s_init_start_date = startTime_New;
                string s_init_end_date = endTime_New;
                string modifyRunWay = orderWay_New != "增量" ? "普通" : orderWay_New;
                string[] ImportColumn = null;
                // 获取订单字典
                InsertData ImportInData = new InsertData();
                string msgColumn;
                if (ds != null)
                {
                    // ImportTradeData returns a summary text and fills the shared err field and
                    // ImportColumn, which becomes the record's file list.
                    msgColumn = ImportInData.ImportTradeData(ds, notInsertCol, result.filepath, platForm, shopID, dbName, wfpUser, runbatch, opType, out err, out ImportColumn, "Modify");
                }
                else
                {
                    // With a null DataSet nothing is imported, and the summary carries the
                    // platform error text instead.
                    msgColumn = "[获取异常] " + dr_New["平台类型"] + "平台返回NULL数据,请联系Fabrikam技术人员处理！" + result.errmsg;
                    Log.WriteLogs("", "", "", err_Fix + string.Format("同步修改订单{0}{1}", result.errmsg, msgColumn), Application.StartupPath + "\\runinsertdebug_Modify.log", false);
                }

                string excuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                runMsg.Dr = dr_New;
                runMsg.EndTime = endTime_New;
                runMsg.ExcuteEndTime = excuteEndTime;
                runMsg.StartTime = startTime_New;
                runMsg.ExcuteStartTime = ExcuteStartTime;
                runMsg.fileNameList = ImportColumn;
                runMsg.ExcuteRunMsg = right == true ? result.runmsg : "授权码填写错误,停止同步执行!";
                runMsg.runbatch = runbatch;
                runMsg.RunModel = modifyRunWay;
                string err_msg1 = null;
                int type = 0;// 1成功记录 0 失败记录（根据部分成功就算成功）
                // Success is judged on the summary text. With no platform error, a summary
                // containing 成功 or 下载0, or an empty one, counts as success. 共导入 counts even with a
                // platform error, so errmsg "timeout" with summary "共导入3" gives type 1.
                if (
                (string.IsNullOrEmpty(result.errmsg) && (msgColumn.ToString().Contains("成功")
                    || string.IsNullOrEmpty(msgColumn)))
                    || msgColumn.ToString().Contains("共导入")
                    || (string.IsNullOrEmpty(result.errmsg) && msgColumn.ToString().Contains("下载0"))
                )
                {
                    type = 1;
                }
                //新增逻辑: 如果没错误 但是下载0 导入0更新0且throw返回要错误,则标记为异常
                if (!string.IsNullOrEmpty(runMsg.ExcuteRunMsg)&&runMsg.ExcuteRunMsg.Contains("条订单") && !runMsg.ExcuteRunMsg.Contains("共0条订单") && msgColumn.ToString().Contains("下载0,导入0,更新0!"))
                {
                    // Reached when the platform reported a nonzero order count, such as runmsg
                    // "共12条订单", while the summary says 下载0,导入0,更新0!; the pass then counts as
                    // failed.
                    type = 0;
                }



                if (type == 1)
                {
                    runMsg.ExcuteMsg = msgColumn;
                    runMsg.Success = "成功";
                    InsertData insert = new InsertData();
                    insert.InsertTradeRunMessage(runMsg, opType, out err_msg1);
                    // Tells ExecuteModify to advance the row's mode and start time after its
                    // sleep.
                    Update_Start_end = true;
                }
                else
                {
                    runMsg.ExcuteMsg = msgColumn + result.errmsg;
                    runMsg.Success = "失败";
                    // Failure records go through the importData field rather than a new
                    // InsertData.
                    importData.InsertTradeRunMsg(runMsg, opType, out err_msg1);
                    Update_Start_end = false;
                }
                if (!string.IsNullOrEmpty(err_msg1))
                {
                    Log.WriteLogs("", "", "", err_Fix + string.Format("同步订单{0}{1}", result.errmsg, err_msg1), Application.StartupPath + "\\runinsertdebug.log", false);
                }
            }
            // Writes a failure record stamped with the current time and a new batch id, and
            // removes this thread's entries for the account and shop. It then returns false so the
            // caller ends.
            if (!right)
            {
                runMsg = new RunMsg();
                runMsg.Dr = dr_New;
                runMsg.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                runMsg.ExcuteEndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                runMsg.ExcuteStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                runMsg.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                runMsg.RunModel = dr_New["同步方式"].ToString() != "增量" ? "普通" : dr_New["同步方式"].ToString();
                runMsg.runbatch = Md5.getGUID();
                runMsg.Success = "失败";
                runMsg.ExcuteMsg = "授权码填写错误,停止同步执行!";
                runMsg.ExcuteRunMsg = "";
                runMsg.fileNameList = null;

                string err_msg1 = "";
                InsertData insert = new InsertData();
                insert.InsertTradeRunMsg(runMsg, opType, out err_msg1);
                if (!string.IsNullOrEmpty(err_msg1))
                {
                    Log.WriteLogs("", "", "", dr_New + string.Format("同步修改时间订单{0}{1}", runMsg.ExcuteMsg, err_msg1), Application.StartupPath + "\\runinsertdebug_Modify.log",false);
                }
                // 退出次同步批次
                threadList.Dispose(arr,dbName, shopID, opType);
                return false;//终止执行
            }
            // Checked after each status, so a stop request can interrupt a multi-status pass
            // between calls.
            if (RunList.stopRun(dic_exit, dr_New, opType))// 退出再执行有没延时，直接退出
            {
                threadList.Dispose(arr,dr_New, opType);
                Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                return false;//终止执行
            }

            return true;
        }
        #endregion
        #endregion
        /// <summary>
        /// Used by ModifyRun only to write failure records.
        /// </summary>
        ImportData importData = new ImportData();
        /// <summary>
        /// Copies every value as text into a new row of a cloned schema and adds it to that clone,
        /// so the copy lives apart from the source table. On any failure, such as a typed column
        /// rejecting a text value, it logs and returns null.
        /// </summary>
        public DataRow DataCopy(DataRow tableRow)
        {
            DataTable dtable = new DataTable();
            dtable = tableRow.Table;
            DataTable tableCow = dtable.Clone();
            DataRow drCow = tableCow.NewRow();
            try
            {
                for (int j = 0; j < dtable.Columns.Count; j++)
                {
                    // The page-range columns keep their default value in the copy.
                    if (dtable.Columns[j].ColumnName != "开始页码" && dtable.Columns[j].ColumnName != "结束页码")
                    {
                        string columnName = dtable.Columns[j].ColumnName;
                        string columnValue = tableRow[dtable.Columns[j].ColumnName].ToString();
                        drCow[columnName] = columnValue;//设置进rd拷贝的行的每一列 值
                    }
                }
                tableCow.Rows.Add(drCow);
                return drCow;
            }
            catch (Exception ex)
            {
                Log.WriteLogs("DataCopy", "DataCopy", "DataCopy", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}", DateTime.Now, ex.Message), string.Format("{0}\\{1}.log", Application.StartupPath, "新数据行_err"), false);
                drCow = null;
                return null;
            }
        }
    }
}
