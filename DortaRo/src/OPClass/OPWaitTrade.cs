/*
 * Endlessly syncs pending shipment orders for one shop. Each pass fetches orders and their lines
 * through ExcuteSql.GetWaitTrade, uploads orders that have lines through WaitTradeUpLoad in
 * batches of up to 50, records each order's outcome in its 操作结果 column, and hands the whole set to
 * ImportData. After each pass it sleeps for the shop's interval, then asks RunList.stopRun whether
 * to end, releasing its entry through threadList.Dispose before leaving the loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo.Common;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    public class OPWaitTrade
    {
        public void Execute(DataRow drShop, MethodInfo men1, string opType, Dictionary<string, string> dic_exit, threadList arr, object obj, Type var, bool isGuard)
        {

            int intervalSecond = 10;
            // 同步间隔 is in minutes, as the sleep below shows; a value that does not parse falls back
            // to 10, meaning 10 minutes.
            if (!int.TryParse(drShop["同步间隔"].ToString(), out intervalSecond)) intervalSecond = 10;
            ImportData importData = new ImportData();

            while (true)
            {
                try
                {
                    string errorMessage;
                    DataSet ds = new DataSet();
                    // A new GUID for each pass tags this pass's upload and import.
                    string tradeupLoad = Md5.getGUID();
                    string resultInfo = "";
                    //获取数据
                    ds = ExcuteSql.GetWaitTrade(drShop["主帐号"].ToString(), drShop["主帐号"].ToString(), out errorMessage);
                    int count = 0;
                    // Needs at least two tables, orders in table 0 and order lines in table 1,
                    // plus at least one order; otherwise the pass is logged as having nothing to
                    // run.
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[0].Rows.Count > 0)
                    {
                        count = ds.Tables[0].Rows.Count;
                        WaitTradeUpLoad waitTradeupLoad = new WaitTradeUpLoad();
                        Dictionary<string, int> dic_lastuploadnum = new Dictionary<string, int>();
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string waitTradeReturn = "";
                            DataRow m_drData = ds.Tables[0].Rows[i];
                            string code = m_drData["订单编号"].ToString();
                            // Finds this order's lines by code; quotes are doubled so a code
                            // containing ' does not break the filter expression.
                            DataRow[] drs = ds.Tables[1].Select("订单编号='" + code.Replace("'", "''") + "'");
                            // dic_lastuploadnum maps an order code to its row index in table 0 and
                            // collects orders that have lines. A batch is sent when it reaches 50
                            // entries or at the last row. For example, 120 orders that all have
                            // lines upload as 50, 50 and 20. The last row triggers a send even
                            // when it has no lines of its own.
                            if (drs.Length > 0 || i + 1 == count)
                            {
                                if (drs.Length > 0 && !dic_lastuploadnum.ContainsKey(code))
                                {
                                    dic_lastuploadnum.Add(code, i);
                                }
                                // At the last row the batch may be empty if no collected order had
                                // lines; then nothing is uploaded.
                                if (dic_lastuploadnum.Count != 0)
                                {
                                    if (dic_lastuploadnum.Count % 50 == 0 || i + 1 == count)
                                    {
                                        waitTradeReturn = waitTradeupLoad.WaitTrade(drShop, ds.Tables[0], ds.Tables[1], dic_lastuploadnum, out resultInfo, tradeupLoad);
                                        // Success is detected by the literal
                                        // <success>true</success> substring in the reply; every
                                        // row in the batch then gets 上传成功.
                                        if (waitTradeReturn.Contains("<success>true</success>"))
                                        {
                                            foreach (KeyValuePair<string, int> dic in dic_lastuploadnum)
                                            {
                                                ds.Tables[0].Rows[dic.Value]["操作结果"] = "上传成功";
                                            }
                                        }
                                        else
                                        {
                                            foreach (KeyValuePair<string, int> dic in dic_lastuploadnum)
                                            {
                                                // On failure each batch row gets 失败： followed by the
                                                // reply, unless the reply already contains 失败:, in
                                                // which case each row takes the current row's
                                                // existing 操作结果 value.
                                                ds.Tables[0].Rows[dic.Value]["操作结果"] = waitTradeReturn.Contains("失败:") ? m_drData["操作结果"] : "失败：" + waitTradeReturn;
                                            }
                                        }
                                        // Clearing starts the next batch, so the check against 50
                                        // counts entries per batch.
                                        dic_lastuploadnum.Clear();
                                    }
                                }
                            }
                            if (drs.Length == 0)
                            {
                                // Orders without lines are never uploaded; they are only marked
                                // here.
                                m_drData["操作结果"] = "失败：该订单没有产品";
                            }
                        }
                        // resultInfo holds only the last batch's output, while the dataset carries
                        // each row's 操作结果.
                        importData.ImportWaitTradeData(ds, drShop, null, resultInfo, tradeupLoad, opType, out errorMessage);
                    }
                    else
                    {
                        Log.WriteLogs("", drShop["主帐号"].ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "成功：无可执行数据", Application.StartupPath + "\\同步待发货单.log", false);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", "同步待发货单:" + ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                }
                finally
                {
                    // Converts minutes to milliseconds; for example, 10 × 1000 × 60 = 600,000 ms.
                    // The sleep sits in finally, so the loop also waits after a failure.
                    Thread.Sleep(intervalSecond * 1000 * 60);
                }

                #region ；执行完毕自动退出主线程

                // The stop check runs only after the sleep, so a stop request can wait up to one
                // full interval.
                if (RunList.stopRun(dic_exit, drShop, opType))
                {
                    threadList.Dispose(arr, drShop, opType);
                    Log.WriteLogs("", "", "", string.Format("{0:yyyy-MM-dd HH:mm:ss}:{1}停止执行!", DateTime.Now, opType), string.Format("{0}\\{1}.log", Application.StartupPath, opType), false);
                    break;
                }
                #endregion
            }

        }
    }
}
