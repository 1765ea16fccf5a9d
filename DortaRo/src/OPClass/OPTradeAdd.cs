/*
 * Pulls order history in a moving date window and imports it. Each pass calls the reflected method
 * with start and end dates, trimmed to day precision, and stores any data set through ImportData.
 */
using System;
using System.Windows.Forms;
using DortaRo.Common;
using System.Reflection;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Services.Protocols;
namespace DortaRo.OPClass
{
    class OPTradeAdd
    {

        /// <summary>
        /// One importer shared by every pass of this instance's loop.
        /// </summary>
        private ImportData importData = new ImportData();

        public DataRow Dr { get; set; }

        public void Execute(System.Data.DataRow dr, System.Type var, object obj, System.Reflection.MethodInfo men)
        {

            int i = 0;
            DataSet dsHistory = new DataSet();

            string startDate = dr["开始时间"].ToString();
            string endDate = dr["结束时间"].ToString();
            while (true)
            {
                string msg = "";
                try
                {
                    // A bad date string throws here. It is caught and logged, and the window still
                    // advances in the finally block.
                    startDate = Convert.ToDateTime(startDate).ToString("yyyy-MM-dd");
                    endDate = Convert.ToDateTime(endDate).ToString("yyyy-MM-dd");

                    object[] arr = new object[] { startDate, endDate };
                    dsHistory = men.Invoke(obj, arr) as DataSet;
                    if (dsHistory != null)
                    {
                        importData.InsertTradeInfo(dsHistory, dr, out msg);
                    }
                }
                catch (Exception ex)
                { Log.WriteLogs("", "", "", "订单信息同步:" + ex.ToString() + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite, Application.StartupPath + "\\rundebug.log", false); }
                finally
                {
                    i++;

                    Console.WriteLine("订单信息同步：开始时间：" + System.DateTime.Now.ToString() + "同步次数：" + i.ToString());
                    Console.WriteLine("订单信息时间：开始时间：" + startDate + "结束时间：" + endDate);
                    Console.WriteLine("订单信息同步msg+-----------------------------------");
                    // The next window starts where this one ended. After the 10-minute sleep it
                    // ends at the current time, so passes follow each other without gaps.
                    startDate = endDate;
                    Thread.Sleep(60000 * 10);
                    endDate = System.DateTime.Now.ToString();
                }

            }
        }


    }
}
