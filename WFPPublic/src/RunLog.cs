using System;
using System.IO;
using System.Windows.Forms;

namespace WFPPublic
{
    /// <summary>
    /// 运行日志(..\UserData\wfprunlog.txt)
    /// </summary>
    public static class RunLog
    {
        private static readonly object m_LockObj = new object();

        /// <summary>
        /// 日志文件
        /// </summary>
        public static string LogFile
        {
            get
            {
                string dir = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, "UserData");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return Path.Combine(dir, "wfprunlog.txt");
            }
        }

        /// <summary>
        /// 写一行日志
        /// </summary>
        public static void WriteLog(string msg)
        {
            try
            {
                lock (m_LockObj)
                {
                    File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss fff}\t{1}{2}", DateTime.Now, msg, Environment.NewLine));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 记录耗时:isWrite 为 true 且耗时不少于 betweenTime 毫秒时写日志
        /// </summary>
        public static void WriteRunTimeLog(string guid, string msg, bool isWrite, string title, DateTime startTime, DateTime endTime, int betweenTime)
        {
            if (!isWrite)
            {
                return;
            }
            double elapsed = (endTime - startTime).TotalMilliseconds;
            if (elapsed >= betweenTime)
            {
                WriteLog(string.Format("{0}\t{1}\t消耗{2}毫秒\t{3}", guid, title, (long)elapsed, msg));
            }
        }
    }
}
