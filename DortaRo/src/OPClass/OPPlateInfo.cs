/*
 * Runs an endless loop that, every 15 minutes, invokes a method through reflection to get platform
 * information as a string dictionary and passes it with the given row to
 * ImportData.InsertPlateInfo. Exceptions from either step are logged together with the returned
 * data, and the loop continues.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DortaRo.Common;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DortaRo.OPClass
{
    /// <summary>
    /// 平台信息
    /// </summary>
    class OPPlateInfo
    {

        /// <summary>
        /// Execute works from its own dr parameter, not from this field.
        /// </summary>
        private DataRow dr;

        public DataRow Dr
        {
            get { return dr; }
            set { dr = value; }
        }
        ImportData importData = new ImportData();
        /// <summary>
        /// Never returns, so it blocks the calling thread; men must take no parameters when invoked
        /// on obj and must return Dictionary&lt;string, string&gt;.
        /// </summary>
        public void Execute(DataRow dr, Type var, object obj, MethodInfo men)
        {
            string tradeupLoad = "";
            int i = 0;
            while (true)
            {
                // Recreated on each pass, so if Invoke throws it is still empty and the log
                // records that no platform information was found.
                Dictionary<string, string> results = new Dictionary<string, string>();
                try
                {

                    results = (Dictionary<string, string>)men.Invoke(obj, null);
                    importData.InsertPlateInfo(results, dr, out tradeupLoad);
                }

                catch (Exception ex)
                {
                    StringBuilder str = new StringBuilder();
                    if (results.Count == 0)
                    {
                        str.Append("调用平台信息接口异常，未查询到相应平台信息！");
                    }
                    foreach (KeyValuePair<string, string> d in results)
                    {
                        string tn = d.Key + "=" + d.Value;
                        str.Append(tn);

                    }
                    Log.WriteLogs("", "", "", "平台信息同步:" + ex.ToString() + "\r\nSource:" + ex.Source + "\r\nTargetSite:" + ex.TargetSite + "\r\n原始数据：" + str.ToString(), Application.StartupPath + "\\rundebug.log", false);

                }
                finally
                {
                    i++;
                    Console.WriteLine("平台信息同步：" + "开始时间：" + DateTime.Now.ToString() + "同步次数：" + i.ToString());
                    Console.WriteLine("平台信息同步msg+-----------------------------------");
                    // 1000 ms × 60 × 15 = 900,000 ms, or 15 minutes; the sleep sits in finally, so
                    // the loop also waits after a failure.
                    Thread.Sleep(1000 * 60 * 15);
                }
            }
        }
    }
}
