/*
 * Runs an endless per-shop loop that fetches return-trade data, passes it through a handler called
 * by reflection, imports the result and records a run log. Each cycle first waits a shop-specific
 * stagger, then tries the fetch up to three times. It invokes men1 on obj with a parameter array
 * whose slots 3 and 4 are read back afterward, then imports through ImportData and writes a
 * RunMsg. Exceptions are logged along with every column of the shop row, and each cycle ends by
 * sleeping for the configured interval. The loop exits only when RunList.stopRun reports a stop.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using DortaRo.Common;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Reflection;

namespace DortaRo.OPClass
{
    internal class OPTradeReturn
    {
        /// <summary>
        /// Maps each shop number to the order in which this instance first saw it; that index sets
        /// the stagger delay.
        /// </summary>
        Dictionary<string,int> autoList=new Dictionary<string,int>();
        public void Execute(DataRow drShop, MethodInfo men1, string opType, System.Collections.Generic.Dictionary<string, string> dic_exit, threadList arr, object obj)
        {
           int time = 10;
            // The interval is in minutes and defaults to 10 when the column is not an integer;
            // finally uses it for the sleep at the end of each cycle.
            if (!int.TryParse(drShop["同步间隔"].ToString(), out time)) time = 10;
            var sendmsg = string.Empty;
            var cmn = new ImportData();
            while (true)
            {
                var dsResult = new DataSet();
                var ds = new DataSet();
                        try
                        {
                            var shopid = drShop["店铺编号"].ToString();
                            if (!autoList.ContainsKey(shopid))
                            {
                                autoList.Add(shopid, autoList.Count);
                            }
                            // The stagger is index × 2 minutes and applies on every cycle, e.g.
                            // index 3 sleeps 3 × 1000 × 60 × 2 = 360000 ms, or 6 minutes.
                            System.Threading.Thread.Sleep(autoList[shopid] * 1000*60*2);
                    var err = "";
                    var resultmsg = string.Empty;
                    // Stops at the first attempt with empty err; each failed attempt, including
                    // the third, is followed by a two-minute wait, and err keeps the last
                    // attempt's text.
                    for (int i = 3; i > 0; i--)
                    {
                        dsResult = ExcuteSql.GetReturnTrade(drShop["主帐号"].ToString(), drShop["主帐号"].ToString(),drShop["店铺编号"].ToString(), out err);
                        if (string.IsNullOrEmpty(err))
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(2 * 60 * 1000);
                    }
                    var runbatch = Md5.getGUID();
                    RunMsg runmsg = new RunMsg();
                    var beginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                        var exmsg = string.Empty;
                        if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                        {
                            // Slots 3 and 4 hold sendmsg and err so the reflected method can write
                            // back through ref or out parameters, which are read from the array
                            // after the call.
                            var pa = new object[] { drShop, dsResult, runbatch, sendmsg, err };
                            ds = (DataSet)men1.Invoke(obj, pa);
                        sendmsg = pa[3].ToString();
                        if (pa[4] != null) err = pa[4].ToString();
                            // err is reassigned from the import's out parameter here, so that
                            // value decides the success flag below.
                            exmsg = cmn.ImportTradeReturnData(ds, drShop, null, sendmsg, runbatch, opType, out err);
                        }
                        else
                        {
                            exmsg = "没有退货备注数据";
                        }
                        // A run that reaches here is marked successful only if the fetch and import
                        // returned no error text.
                        if (!string.IsNullOrEmpty(err)) exmsg = exmsg + "；" + err;
                        runmsg.Success = string.IsNullOrEmpty(err) ? "成功" : "失败";
                        var endTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss");
                        runmsg.Dr = drShop;
                        runmsg.ExcuteEndTime = runmsg.EndTime = endTime;
                        runmsg.ExcuteStartTime = runmsg.StartTime = beginTime;
                        // Reports the fetched row count, or -1 when no table came back.
                        runmsg.ExcuteRunMsg =string.Format("退货备注{0}条",(dsResult != null && dsResult.Tables.Count > 0) ? dsResult.Tables[0].Rows.Count.ToString() : "-1");
                        runmsg.ExcuteMsg = exmsg;
                        runmsg.runbatch = runbatch;
                        runmsg.RunModel = opType;
                        if (string.IsNullOrEmpty(runmsg.ExcuteMsg))
                        {
                            runmsg.ExcuteMsg = "";
                        }
                        //插入明细
                        cmn.InsertTradeRunMsg(runmsg, opType, out err);
                    }
                    catch (Exception ex)
                    {
                        var sb = new StringBuilder("");
                        foreach (DataColumn dc in drShop.Table.Columns)
                        {
                            // Builds "column:value," for every column of the shop row so the log
                            // shows which shop failed.
                            sb.Append(dc.ColumnName).Append(":").Append(drShop[dc.ColumnName].ToString()).Append(",");
                        }
                        Log.WriteLogs("", "", "", "退货备注q:" + ex.ToString()+"\r\nSource:"+ex.Source+"\r\nTargetSite:"+ex.TargetSite+"\r\n原始数据：" + sb.ToString(), Application.StartupPath + @"\rundebug.log", false);
                    }
                    finally
                    {
                        if (dsResult != null) dsResult.Dispose();
                        if (ds != null) ds.Dispose();
                        // finally runs on success and on exception, so both datasets are disposed
                        // and the interval sleep always happens; interval 10 waits 600000 ms.
                        System.Threading.Thread.Sleep(time * 1000 * 60);
                    }
                // The stop flag is checked only after a full cycle, including both sleeps, so
                // stopping can lag by the stagger plus the interval.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!",System.DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                    break;
                }
            }
        }
    }
}
