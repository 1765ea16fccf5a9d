/*
 * Appends lines tagged with a timestamp and module name to a daily log file. WriteRunLog writes
 * only when the app setting isrunlog is exactly "1". WriteLog writes unconditionally to the
 * directory named by runlogpath, or to the application base directory when that setting is missing
 * or empty. A static lock serializes writes between threads. If a write throws, the entry and the
 * exception message go to a same-day file prefixed "io_run".
 */
using System;
using System.IO;
using System.Configuration;
namespace VelraVia.Commons
{
     /// <summary>
    /// 日志类
    /// </summary>
    public class runlogs
    {
        /// <summary>
        /// The lock is static and shared by every call in the process, so threads append one whole
        /// entry at a time.
        /// </summary>
        private static object m_LockObject = new object();
        /// <summary>
        /// 错误日志记录
        /// </summary>
        /// <param name="strerr">错误日志记录</param>
        /// <param name="modename">程序名称</param>
        public static void WriteRunLog(string strerr, string modename)
        {
            // A missing setting reads as null, and null or any value other than "1" skips logging.
            if (ConfigurationManager.AppSettings["isrunlog"] == "1")
            {
                WriteLog(strerr, modename);
            }
        }
        /// <summary>
        /// 日志记录
        /// </summary>
        /// <param name="strerr">内容</param>
        /// <param name="modename">模块名称</param>
        public static void WriteLog(string strerr, string modename)
        {
            string strpath = ConfigurationManager.AppSettings["runlogpath"];
            if (String.IsNullOrEmpty(strpath)) strpath = AppDomain.CurrentDomain.BaseDirectory;

            // 锁定LogMeesage关键代码，避免多个线程争用写日志文件造成的异常
            #region 
            try
            {
                lock (m_LockObject)
                {
                    // The name is "run" followed by today's date in yyyyMMdd format, giving one
                    // file per day. AppendText creates the file if it is absent.
                    string strFileName = Path.Combine(Path.GetFullPath(strpath), String.Format("run{0:yyyyMMdd}.log", System.DateTime.Today));
                    using (StreamWriter sw = File.AppendText(strFileName))
                    {
                        // Each entry is DateTime.Now in the current culture's format, the module
                        // name in parentheses, a colon, then the message on the same line.
                        string rvalue = string.Format("{0}({1}):", DateTime.Now, modename);
                        sw.Write(rvalue);
                        rvalue = strerr;
                        sw.WriteLine(rvalue);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception ex1)
            {
                // The fallback write has no catch, so if it also fails, the exception reaches the
                // caller.
                string strFileName = Path.Combine(Path.GetFullPath(strpath), String.Format("io_run{0:yyyyMMdd}.log", System.DateTime.Today));
                lock (m_LockObject)
                {
                    using (StreamWriter sw = File.AppendText(strFileName))
                    {
                        string rvalue = string.Format("{0}({1}):", DateTime.Now, modename);
                        sw.Write(rvalue);
                        rvalue = strerr + "\r\n" + ex1.Message;
                        sw.WriteLine(rvalue);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            #endregion
        }
    }
}
