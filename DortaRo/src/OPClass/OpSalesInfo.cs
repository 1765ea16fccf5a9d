/*
 * Polls sales data without end for the shop row dr. Each pass builds a request DataSet from the
 * row, sends it through the reflected method men on obj, and stores the returned DataSet through
 * ImportData. The row's 开始时间 and 结束时间 columns hold the time window and are changed in place
 * between passes, so the caller's row sees the changes.
 */
using System;
using System.Reflection;
using System.Data;
using System.Windows.Forms;

using DortaRo.Common;

namespace DortaRo.OPClass
{
    class OpSalesInfo
    {
        public DataRow Dr
        {
            get;
            set;
        }

        ImportData importData = new ImportData();

        public void Execute(DataRow dr, Type var, object obj, MethodInfo men)
        {

            string err = "";
            string shopid = "";
            int num = 0;
            while (true)
            {
                DataSet ds = new DataSet();
                bool ok = false;
                try
                {
                    // Built from dr, so the request covers the window left by the previous pass.
                    DataSet reqDs = importData.GetSalesInfo(dr, out shopid);
                    object ret = men.Invoke(obj, new object[] { reqDs });
                    // A result that is not a DataSet throws here and counts as a failed pass.
                    ds = (DataSet)ret;
                    importData.InsertSalesRet(ds, dr, out err);
                    // Reached only when the request, the call, the cast and the insert all finish
                    // without throwing.
                    ok = true;
                }
                catch (Exception ex)
                {
                    Log.WriteLogs("", "", "", "销售数据同步:" + ex.ToString() + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite, Application.StartupPath + "\\rundebug.log");
                }
                finally
                {
                    num = num + 1;
                    Console.WriteLine("销售数据同步：开始时间：" + DateTime.Now.ToString() + "同步次数：" + num);
                    Console.WriteLine(("销售数据时间：开始时间：" + dr["开始时间"]+ "结束时间：" + dr["结束时间"] ));

                    Console.WriteLine(("订单信息同步msg+-----------------------------------" ));
                    // The window start is moved only when the pass succeeded, so a failed range is retried.
                    if (ok)
                        dr["开始时间"] = dr["结束时间"].ToString();
                    // Waits 10 minutes (600000 ms) and then moves the window end to now. Example:
                    // a window of 08:00 to 08:10 becomes 08:10 to about 08:20 after a success.
                    // After a failure it widens to 08:00 to about 08:20.
                    System.Threading.Thread.Sleep(60 * 1000 * 10);
                    dr["结束时间"] = System.DateTime.Now.ToString();
                }
            }
        }
        
    }
}
