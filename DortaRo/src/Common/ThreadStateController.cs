/*
 * Keeps a shared dictionary of the latest ThreadRun per thread name and computes each thread's
 * expiry value. The value is the minutes elapsed since that thread's previous recorded run, plus
 * an allowance that depends on the thread type. Writers are serialized by a lock on one static
 * object. ThreadRun only carries the strings; all times stay as text until getExprieTimeInt parses
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DortaRo.Common
{
    public class ThreadStateLook
    {
        /// <summary>
        /// A single static lock object, so every writeState call in the process is serialized no
        /// matter which dictionary is passed in.
        /// </summary>
        static string fileLock = "LOCK";
        /// <summary>
        /// The first record for a name is added as given, with no expiry computed. A later record
        /// replaces the stored one after its expiry is set from the stored run time. Exceptions are
        /// caught and written to a log file under the startup path.
        /// </summary>
        public static void writeState(Dictionary<string, ThreadRun> threadState, ThreadRun tr)
        {
            int exprieTimeInt = 30;
            Dictionary<string, int> exprieDic = new Dictionary<string, int>();
            exprieDic.Add("同步订单", 30);
            exprieDic.Add("订单守护", 240);

            try
            {
                lock (fileLock)
                {
                    if (threadState.ContainsKey(tr.ThreadName))
                    {
                        ThreadRun tr2 = new ThreadRun();
                        // Thread types that are not in the table keep the 30-minute default
                        // allowance.
                        if (exprieDic.ContainsKey(tr.ThreadType))
                        {
                            exprieDic.TryGetValue(tr.ThreadType, out exprieTimeInt);
                        }
                        threadState.TryGetValue(tr.ThreadName, out tr2);

                        Log.WriteLogs("", "", "ThreadStateLook.threadStr2", tr2.ThreadRunTime + "||" + tr.ThreadRunTime, Application.StartupPath + "\\ThreadStateLookxx.log", false);

                        // Example: previous run at 10:00, this run at 10:45, allowance 30 gives
                        // "75".
                        tr.ThreadExprieTime = getExprieTime(tr2.ThreadRunTime, tr.ThreadRunTime, exprieTimeInt);
                        threadState.Remove(tr.ThreadName);
                        threadState.Add(tr.ThreadName, tr);
                    }
                    else
                    {
                        threadState.Add(tr.ThreadName, tr);
                    }
                }
            }
            catch (Exception ex)
            { Log.WriteLogs("", "", "ThreadStateLook.threadStr2", ex.ToString(), Application.StartupPath + "\\ThreadStateLook.log", false); }
        }
        public static string getExprieTime(string lastExcuteTime, string nowExcuteTime, int Exprie)
        {
            int exprieTimeInt = getExprieTimeInt(lastExcuteTime, nowExcuteTime);
            return (exprieTimeInt + Exprie).ToString();

        }

        /// <summary>
        /// Returns the minutes from lastExcuteTime to nowExcuteTime, truncated toward zero. It is
        /// negative when the "last" time is later than the "now" time.
        /// </summary>
        public static int getExprieTimeInt(string lastExcuteTime, string nowExcuteTime)
        {
            //lastExcuteTime 采用时间
            DateTime LastTime = DateTime.Now.AddDays(-2);

            //nowExcuteTime 实际时间
            DateTime NowTime = DateTime.Now.AddDays(-2);
            DateTime.TryParse(lastExcuteTime, out LastTime);
            DateTime.TryParse(nowExcuteTime, out NowTime);
            int exprieTimeInt = (int)(NowTime - LastTime).TotalMinutes;

            return exprieTimeInt;
        }


    }

    /// <summary>
    /// A plain record of one thread's type, name, last run time and expiry value, all stored as
    /// strings.
    /// </summary>
    public class ThreadRun
    {
        private string threadType;
        public string ThreadType
        {
            get { return threadType; }
            set { threadType = value; }
        }
        private string threadName;
        /// <summary>
        /// 线程名称
        /// </summary>
        public string ThreadName
        {
            get { return threadName; }
            set { threadName = value; }
        }
        private string threadRunTime;
        /// <summary>
        /// 线程运行时间
        /// </summary>
        public string ThreadRunTime
        {
            get { return threadRunTime; }
            set { threadRunTime = value; }
        }

        private string threadExprieTime;
        /// <summary>
        /// 线程运行过时时间
        /// </summary>
        public string ThreadExprieTime
        {
            get { return threadExprieTime; }
            set { threadExprieTime = value; }
        }





    }
}
