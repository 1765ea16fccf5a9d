/*
 * Runs an endless loop for one shop that fetches order full-link rows from the database, with
 * retries. When rows exist, they go to a plug-in method called by reflection. The plug-in's output
 * is imported, and every pass records one run-message row. Each pass starts with a staggered delay
 * based on the shop's position in autoList. It ends with disposal of the data sets and a sleep of
 * the configured minutes. Errors are logged together with a dump of the shop row, and the loop
 * goes on until RunList.stopRun reports a stop request.
 */
#region 命名空间
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DortaRo.Common;
using DortaRo;

#endregion
/****************************************
 * 订单全链路
 * ****************************************/
namespace DortaRo.OPClass
{
    class OPTradeRelease
    {
        /// <summary>
        /// Maps each shop number to its order of first appearance on this instance. For example,
        /// the third distinct shop is given index 2.
        /// </summary>
        Dictionary<string, int> autoList = new Dictionary<string, int>();

        //运行时间重新分配
        public void TradeReleaseInfo(DataRow drShop, MethodInfo men1, string opType,
            Dictionary<string, string> dic_exit, threadList arr, object obj)
        {
           
            // The interval is in minutes. A non-numeric 同步间隔 falls back to 30, which gives a sleep
            // of 1800000 ms.
            int time = 30;
            if (!int.TryParse(drShop["同步间隔"].ToString(), out time))
                time = 30;
            ImportData import = new ImportData();
            while (true)
            {
                DataSet data_set = new DataSet();
                DataSet data = new DataSet();
                try
                {
                    // 商品全链路

                    string key = drShop["店铺编号"].ToString();
                    // An index is assigned once per shop and never removed, so later shops get
                    // larger delays.
                    if (!autoList.ContainsKey(key))
                    {
                        autoList.Add(key, autoList.Count);
                    }
                    // This delay comes before the database query on every pass, not only the
                    // first. For example, index 2 gives 2*1000*60*2 = 240000 ms.
                    System.Threading.Thread.Sleep(autoList[key] * 1000 * 60 * 2);


                    string ex = "";
                    string runmsg = string.Empty;
                    // Up to three attempts. A 120000 ms (2 minute) wait follows every failure,
                    // including the last. If every attempt fails, the error goes to the catch log.
                    for (int i = 3; i > 0; i--)
                    {
                        data_set = ExcuteSql.TradeReleaseList(drShop["主帐号"].ToString() + ".",
                            drShop["主帐号"].ToString(),
                            drShop["店铺编号"].ToString(),
                            drShop["平台类型"].ToString(), out ex);
                        if (string.IsNullOrEmpty(ex))
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(120000);
                    }
                    // The exception carries the last database error text, so the catch below logs
                    // it and this pass records no run message.
                    if (!string.IsNullOrEmpty(ex))
                        throw new Exception(ex);
                    // A new batch id and start time are made on every pass.
                    string runbatch = Md5.getGUID();
                    RunMsg runmsg_des = new RunMsg();
                    string runStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    string qn=string.Empty ;
                    if (data_set != null && data_set.Tables.Count > 0 && data_set.Tables[0].Rows.Count > 0)
                    {
                        // The target method is expected to take runmsg and ex as out or ref
                        // parameters, because slots 3 and 4 are read back after the call. A null
                        // at slot 3 makes ToString throw.
                        object[] invokeArgs = new object[] { drShop, data_set, runbatch, runmsg, ex };
                        data = (DataSet)men1.Invoke(obj, invokeArgs);

                        runmsg = invokeArgs[3].ToString();
                        if (invokeArgs[4] != null)
                            ex = invokeArgs[4].ToString();
                        //导入聚石塔
                        qn = import.ImportTradeReleaseData(data, drShop, null, runmsg, runbatch, opType, out ex);
                    }
                    else
                    {
                        qn = "没有订单全链路商品数据";
                    }

                    // The run message is marked 成功 whenever this point is reached, whatever the
                    // plug-in or the import reported.
                    runmsg_des.Success = "成功";

                    string runEnd = DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                    runmsg_des.Dr = drShop;
                    runmsg_des.ExcuteEndTime = runmsg_des.EndTime = runEnd;
                    runmsg_des.ExcuteStartTime = runmsg_des.StartTime = runStart;
                    // "-1" is recorded when the query returned no table at all, to tell it apart
                    // from an empty table, which gives 0.
                    runmsg_des.ExcuteRunMsg = String.Format("订单全链路{0}条",
                        (data_set != null && data_set.Tables.Count > 0) ? data_set.Tables[0].Rows.Count.ToString() : "-1");
                    runmsg_des.ExcuteMsg = qn;
                    runmsg_des.runbatch = runbatch;
                    runmsg_des.RunModel = opType;
                    if (string.IsNullOrEmpty(runmsg_des.ExcuteMsg))
                    {
                        runmsg_des.ExcuteMsg = "";
                    }

                    import.InsertTradeRunMsg(runmsg_des, opType, out ex);
                }
                catch (Exception ex)
                {

                    // Writes every column of the shop row as name:value pairs, so the log shows
                    // which shop's settings the failing pass used.
                    StringBuilder strdr = new StringBuilder("");
                    foreach (DataColumn dc in drShop.Table.Columns)
                    {
                        strdr.Append(dc.ColumnName).Append(":").Append(drShop[dc.ColumnName].ToString()).Append(",");
                    }
                    Log.WriteLogs("", "", "", "订单全链路q:" + ex + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite + "\r\n原始数据：" + strdr.ToString(), Application.StartupPath + "\\rundebug.log", false);
                }
                finally
                {
                    if (data_set != null)
                        data_set.Dispose();
                    if (data != null)
                        data.Dispose();
                    // The data sets are disposed before the sleep, so a failed pass does not hold
                    // them for the whole interval.
                    System.Threading.Thread.Sleep(time * 1000 * 60); //时间间隔单位为:分,间隔线程的时间
                }
                // The stop request is checked only after the full sleep, so stopping can take up
                // to one interval plus the stagger delay.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", String.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), Application.StartupPath + "\\" + opType + ".log", false);
                    break; //停止循环
                }
            }
        }

    }
}
