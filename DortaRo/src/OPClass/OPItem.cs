/*
 * Runs long-lived per-shop worker loops: one pulls product data through a reflected method and
 * imports it, the other refreshes which products are listed or delisted. GetItems repeats a cycle
 * until the shop row's identity changes or RunList.stopRun asks it to stop. Each cycle is gated by
 * JudgeOperItem, calls men1 by reflection, imports the result through ImportData, advances the
 * sync window via SelectUpDateWay, records a RunMsg and then sleeps. UpdateUpDownInfo works either
 * on a fixed interval or once at a daily HHmm time, staggers shops through autoList, retries the
 * source read and records its own RunMsg. Each break out of either loop is preceded by
 * threadList.Dispose on arr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Threading;
using DortaRo.Common;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    /// <summary>
    /// 商品执行状态表(OperationType:ChangeItem)
    /// </summary>
    class OPItem
    {
        //遍历店铺
        System.Collections.Generic.Dictionary<string, int> autoList = new Dictionary<string, int>();

        /// <summary>
        /// 商品,获取商品并入库
        /// </summary>
        /// <param name="drShop"></param>
        /// <param name="men1"></param>
        /// <param name="opType"></param>
        /// <param name="dic_exit"></param>
        /// <param name="arr"></param>
        /// <param name="obj"></param>
        /// <param name="isGuard"></param>
        public void GetItems(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, bool isGuard)
        {   
            
            // These identifying columns are captured once. The loop compares the live row against
            // them to notice that the shared row's values changed while this thread runs.
            string shopNo = drShop["店铺编号"].ToString();
            string parentAccount = drShop["主帐号"].ToString();
            string subAccount = drShop["操作帐号"].ToString();
            string platFormType = drShop["平台类型"].ToString();
            string key1 = drShop["key1"].ToString();
            string key2 = drShop["key2"].ToString();
            string key3 = drShop["key3"].ToString();
            string key4 = drShop["key4"].ToString();
            int spliteTime = 10;
            // If the sync interval column does not parse, the default of 10 minutes is kept.
            if (!int.TryParse(drShop["同步间隔"].ToString(), out spliteTime))
                spliteTime = 10;

            ImportData importData = new ImportData();
            while (true)
            {
                // Only main account, operator account, shop number and key3 are compared. A change
                // in any of them mails a notice and ends this worker; changes to key1, key2 or
                // key4 alone do not.
                if (parentAccount != drShop["主帐号"].ToString()
                   || subAccount != drShop["操作帐号"].ToString()
                   || shopNo != drShop["店铺编号"].ToString()
                    || key3 != drShop["key3"].ToString()  )
                {
                    string msgRe = "";
                    string msgStr = "dr(主帐号:{0},操作帐号:{1},店铺编号:{2},key1:{3},key2:{4},key3:{5},key4:{6}),变量(主帐号:{7},操作帐号:{8},店铺编号:{9},key1:{10}:key2:{11},key3:{12},key4:{13})";
                    // The first group holds the row's current values and the second the snapshot.
                    // key2 to key4 are masked with asterisks in both groups, so only key1 appears
                    // in clear.
                    string msg = string.Format(msgStr, drShop["主帐号"].ToString(), drShop["操作帐号"].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(),
                        "******", "******", "******", parentAccount, subAccount, shopNo, key1, "******", "******", "******");
                    // Removal from arr uses the snapshot values, because the row no longer carries
                    // them.
                    threadList.Dispose(arr, parentAccount, shopNo, opType);
                    Utils.InsertEmail(parentAccount, shopNo, msg, out msgRe);
                    // An empty msgRe from InsertEmail counts as success and is replaced with an
                    // email-sent text, so the log line always ends with an outcome.
                    if (string.IsNullOrEmpty(msgRe))
                    {
                        msgRe = "邮件已发送";
                    }
                    Log.WriteLogs("", "", "OPTrade.Execute", msg+ msgRe, Application.StartupPath + "\\DRChangeItem.log");
                    break;
                }
                DataSet ds = new DataSet();
                try
                {
                    string msg = string.Empty;
                    string tradeList = string.Empty;
                    string path = string.Empty;
                    // A fresh GUID each pass ties the reflected call, the import and the run
                    // record together.
                    string batch = Md5.getGUID();
                    RunMsg rm = new RunMsg();
                    string startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    // The order must match the reflected method's parameters: row, batch, guard
                    // flag, path, trade list. Slot 3 is read back after Invoke, because reflection
                    // copies ref/out results into this array.
                    object[] objs = new object[5] { drShop, batch, isGuard,path,tradeList};
                    
                    // mam receives JudgeOperItem's refusal text or, after an import,
                    // ImportTradeData's result. Either way it becomes the run record's message.
                    string mam = string.Empty;
                    //流程执行前控制
                    if (JudgeOperItem(drShop, isGuard, platFormType, spliteTime, out mam))
                    {
                        ds = (DataSet)men1.Invoke(obj, objs);//抽象方法 
                        // A null slot falls back to the application folder as the import path.
                        path = (objs[3] != null) ? objs[3].ToString() : Application.StartupPath;
                        string[] oTbIsNew = new string[] { "产品简介" };
                        mam = importData.ImportTradeData(ds, drShop, oTbIsNew, path, batch, opType, isGuard ? "1" : "0", out msg);
                    }
                  
                    // msg is set only by ImportTradeData, so it is also empty when the gate
                    // refused the pass. In both cases the sync window is advanced and isGuard
                    // becomes true, so later passes for 淘宝分销 shops go through the daily time gate.
                    if (string.IsNullOrEmpty(msg))
                    {
                        isGuard = true;
                        SelectUpDateWay(drShop, platFormType, spliteTime);
                    }
                    rm.Dr = drShop;
                    rm.Success = "成功";
                    rm.RunModel = opType;
                    rm.runbatch = batch;
                    rm.ExcuteRunMsg = mam;
                    rm.ExcuteStartTime = rm.StartTime = startTime;
                    rm.ExcuteEndTime = rm.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    // When nothing was invoked, ds is still the empty new DataSet, so the count
                    // message is empty.
                    rm.ExcuteMsg = ds.Tables.Count > 0 ? string.Format("同步产品{0}条", ds.Tables[0].Rows.Count) : string.Empty;
                    importData.InsertTradeRunMsg(rm, opType, out msg);
                                       
                    
                }
                catch(Exception ex)
                {
                    StringBuilder str = new StringBuilder("");
                    // Every column of the shop row is written out so the failing input can be seen
                    // in the log.
                    foreach (DataColumn dc in drShop.Table.Columns)
                    {
                        str.Append(dc.ColumnName).Append(":").Append(drShop[dc.ColumnName].ToString()).Append(",");
                    }
                    Log.WriteLogs("", "", "", "同步商品:" + ex.ToString() + "原始数据为：" + str.ToString(), Application.StartupPath + "\\rundebug.log");
                }
                finally
                {
                    if (ds != null)
                        ds.Dispose();
                    // This sleep runs after success or failure. With the default of 10 it waits
                    // 600000 ms before the stop check and the next pass.
                    Thread.Sleep(spliteTime * 1000 * 60);
                }
                #region 判断是否终止线程
                // The stop check comes after the sleep, so a stop request can take up to one full
                // interval to be noticed.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    break;
                }
                #endregion
            }
        }
        /// <summary>
        /// 产品上下架情况更新
        /// </summary>
        /// <param name="drShop"></param>
        /// <param name="men1"></param>
        /// <param name="opType"></param>
        /// <param name="dic_exit"></param>
        /// <param name="arr"></param>
        /// <param name="obj"></param>
        /// <param name="isInterval">是否循环执行</param>
        public void UpdateUpDownInfo(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, bool isInterval)
        {
            // In interval mode this is the number of minutes between passes. Otherwise it is read
            // as a clock time in HHmm form, e.g. 2230 for 22:30, and the default 10 means 00:10.
            int splitTime = 10;
            if (!int.TryParse(drShop["同步间隔"].ToString(), out splitTime)) splitTime = 10;
            // Holds the yyyyMMddHH of the last scheduled run, so the same minute cannot trigger
            // twice within that hour.
            string ExecuteHour = string.Empty; //额外执行一次
            ImportData importData = new ImportData();
            while (true)
            {
                #region 执行主体
                DataSet ds = new DataSet();
                DataSet dsRe = new DataSet();
                try
                {
                    int isContinue = 0;
                    // Scheduled mode only, with splitTime 2230. At 22:29 it sleeps 10 s and
                    // rechecks; at 22:30 it runs once; at 22:31, or at 22:30 after already
                    // running, it sets isContinue and the worker ends.
                    while (!isInterval)//isInterval表示 循环执行此段
                    {
                        //当前时间和配置的执行时间相同则执行(晚间)
                        if (splitTime == Convert.ToInt32(DateTime.Now.ToString("HHmm")) && ExecuteHour != DateTime.Now.ToString("yyyyMMddHH"))
                        {
                            ExecuteHour = DateTime.Now.ToString("yyyyMMddHH");
                            break;
                        }
                        //晚间之前等10秒
                        else if (splitTime > Convert.ToInt32(DateTime.Now.ToString("HHmm")))
                        {
                            Thread.Sleep(10000);
                        }
                        else
                        {
                            isContinue = 1;
                            ExecuteHour = string.Empty;
                            break;
                        }
                    }

                    //if这段逻辑消失时，线程会重复跑，导致商品上下架重复连接数据库，超时
                    if (isContinue == 1)
                    {
                        // A scheduled worker ends here once its time has passed, rather than
                        // waiting for the next day.
                        threadList.Dispose(arr, drShop, opType);
                        string ComputerName = ""; string IPAddress = ""; string Place = "";
                        string msgStr = "{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!splitTime:{2},ExecuteHour:{3},Now:{4},店铺编号:{5}";
                        Log.WriteLogs(ComputerName, IPAddress, Place, string.Format(msgStr, DateTime.Now, opType, splitTime, ExecuteHour, DateTime.Now.ToString("yyyyMMddHH"), drShop["店铺编号"].ToString()), string.Format("{0}\\{1}－定时.log", Application.StartupPath, opType));//windows服务启动目录
                        break;
                    }
                    
                    string shopNo = drShop["店铺编号"].ToString();
                    // A shop seen for the first time gets the next index, so shops on this
                    // instance start 0, 2, 4, ... minutes apart.
                    if (!autoList.ContainsKey(shopNo))
                    {
                        autoList.Add(shopNo, autoList.Count);
                    }
                    Thread.Sleep(autoList[shopNo] * 1000 * 60*2);
                    //如果执行失败则循环执行三次
                    string result = "";
                    string path = string.Empty;
                    // Makes up to three reads, treating a non-empty result as error text. The
                    // 2-minute wait also follows the third failure, so a shop that fails every
                    // time spends 6 minutes here.
                    for (int i = 3; i > 0; i--)
                    {
                        ds = ExcuteSql.GetUpDownList(drShop["主帐号"].ToString() + ".", drShop["主帐号"].ToString(), "读取", drShop["店铺编号"].ToString(),drShop["平台类型"].ToString(), out result);
                        if (string.IsNullOrEmpty(result))
                        {
                            break;
                        }
                        Thread.Sleep(120000);
                    }
                    //接口执行完后操作
                    string batch = Md5.getGUID();
                    RunMsg rm = new RunMsg();
                    string startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    string msg = string.Empty;
                    // An empty msg in the first row means data is ready for the reflected method.
                    // A non-empty msg is reported as it is. No table or no rows gives the no-data
                    // text.
                    if (ds != null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Columns.Contains("msg") && string.IsNullOrEmpty(ds.Tables[0].Rows[0]["msg"].ToString()))
                    {
                        // The order must match the reflected method: row, source data, batch,
                        // path, result. Slots 3 and 4 are read back after the call.
                        object[] objs = new object[5] { drShop, ds, batch,path,result };
                        dsRe = (DataSet)men1.Invoke(obj, objs);//抽象方法
                        path = objs[3].ToString();
                        if(objs[4]!=null)
                            result = objs[4].ToString();
                        msg = importData.ImportUpDownData(dsRe, drShop, null, path, batch, opType, out result);//入库
                    }
                    else if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Columns.Contains("msg") && !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["msg"].ToString()))
                    {
                        msg = ds.Tables[0].Rows[0]["msg"].ToString();
                    }
                    else
                    {
                        msg = "没有上下架商品数据";
                    }
                    rm.Success = "成功";
                    string endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    rm.Dr = drShop;
                    rm.ExcuteEndTime = rm.EndTime = endTime;
                    rm.ExcuteStartTime = rm.StartTime = startTime;
                    // Counts rows of the source read, not of the imported result; -1 marks that no
                    // table came back.
                    rm.ExcuteRunMsg = string.Format("上下架{0}条", ds != null && ds.Tables.Count > 0 ? ds.Tables[0].Rows.Count.ToString() : "-1");
                    rm.ExcuteMsg = msg;
                    rm.runbatch = batch;
                    rm.RunModel = opType;
                    if(string.IsNullOrEmpty(rm.ExcuteMsg))
                    {
                        rm.ExcuteMsg = "";
                    }
                    //插入运行日志
                    importData.InsertTradeRunMsg(rm, opType, out result);
                    
                  
                }
                catch (Exception ex)
                {
                    StringBuilder str = new StringBuilder("");
                    foreach (DataColumn dc in drShop.Table.Columns)
                    {
                        str.Append(dc.ColumnName).Append(":").Append(drShop[dc.ColumnName].ToString()).Append(",");
                    }
                    string ComputerName = ""; string IPAddress = ""; string Place = "";
                    Log.WriteLogs(ComputerName, IPAddress, Place, "上下架q:" + ex.ToString() + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite + "\r\n原始数据：" + str.ToString(), Application.StartupPath + "\\rundebug.log");
                }
                finally
                {

                    if (ds != null)
                        ds.Dispose();
                    if (dsRe != null)
                        dsRe.Dispose();
                    // Only interval mode sleeps here. Scheduled mode goes straight back to the
                    // clock check, which ends the worker once its minute is used.
                    if (isInterval)
                    {
                        Thread.Sleep(splitTime * 1000 * 60);
                    }
                }
                #endregion
                #region 判断是否终止线程
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType));
                    break;
                }
                #endregion
            }
        }

        /// <summary>
        /// 流程执行前控制-商品新增同步
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="isGuard"></param>
        /// <param name="platType"></param>
        /// <param name="splitTime"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool JudgeOperItem(DataRow dr, bool isGuard, string platType, int splitTime, out string msg)
        {
            msg = string.Empty;
            // Defaults to allowed. Every platform other than 淘宝分销, an unguarded pass and any
            // exception all let the pass run.
            bool result = true;
            try
            {
                string syncTime = string.Empty;
                // 捷单 & 淘分 存在间隔时间，在系统管理中配置(初始为12:00)，每天执行第一次后，在间隔时间被同步采集入库；在软件管理--存在同步采集修改按钮，可以按时同步
                if (isGuard && platType.Equals("淘宝分销"))
                {
                    // Only the out value is used; the return value, with its "12:00" fallback, is
                    // ignored.
                    this.GetSyncTime(dr, out syncTime);

                    int timer = 12 * 60; int h = 0; int s = 0;//时分
                    int timeNow = DateTime.Now.Hour * 60 + DateTime.Now.Minute;//现在时间
                    // Only a four-character HHmm value is parsed. Anything else, including the
                    // five-character "12:00", leaves h and s at 0, so the window starts at minute
                    // 0.
                    if (syncTime.Length == 4)
                    {
                        int.TryParse(syncTime.Substring(0, 2), out h);
                        int.TryParse(syncTime.Substring(2, 2), out s);
                    }
                    timer = (h * 60) + s;
                    // The window is inclusive and lasts splitTime minutes from the configured
                    // time. For 1330 and splitTime 10, timer is 810 and passes may run from 13:30
                    // through 13:40.
                    result = ((timeNow >= timer && timeNow <= timer + splitTime) ? true : false);
                    msg = result ? string.Empty : string.Format("同步商品时间未到！");
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", "同步商品:" + ex.ToString() + "判断是否允许执行更新", Application.StartupPath + "\\rundebug.log");
            }

            return result;
        }

        /// <summary>
        /// 获取本次同步执行的时间（天）
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="syncTime"></param>
        /// <returns></returns>
        private string GetSyncTime(DataRow dr, out string syncTime)
        {
            DataSet ds = new DataSet();
            syncTime = string.Empty;
            try
            {
                string result = string.Empty;
                // Looks up the configured product sync time by main account and software version.
                ds = ExcuteSql.GetSyncProcuctTime(dr["主帐号"].ToString(), dr["软件版本"].ToString(), out result);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    // An empty table gives "12:00". No table at all leaves syncTime empty and logs
                    // the returned error text.
                    syncTime = (dt.Rows.Count > 0 ? dt.Rows[0]["同步商品时间"].ToString() : "12:00");
                }
                else
                {
                    Log.WriteLogs("", "", "", string.Format("执行 GetSyncTime 失败，msg：{0}", result), Application.StartupPath + "\\rundebug.log");
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", string.Format("GetSyncTime，异常信息:{0}", ex.ToString()), Application.StartupPath + "\\rundebug.log");
            }
            ds.Dispose();
            // The return value maps an empty syncTime to "12:00", but the out parameter keeps the
            // empty string.
            return (string.IsNullOrEmpty(syncTime) ? "12:00" : syncTime);
        }
        /// <summary>
        /// 选择不同的更新调用 商品
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="platForm"></param>
        /// <param name="splitTime"></param>
        private static void SelectUpDateWay(DataRow dr, string platForm, int splitTime)
        {
            // 淘宝分销 shops pass today's midnight and the interval to the three-argument overload;
            // all other platforms pass the row alone.
            if (platForm.Equals("淘宝分销"))
            {
                ZendazoDataCheck.UpdateStartEndDate(dr, DateTime.Now.ToString("yyyy-MM-dd 00:00:00"), splitTime);
            }
            else
            {
                ZendazoDataCheck.UpdateStartEndDate(dr);
            }
        }

    }
}
