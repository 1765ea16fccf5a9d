using System;
using System.IO;
using System.Text;
using TALVENO.Helper;

namespace PelnoTix
{
    /// <summary>
    /// 验货设置文件、业务开关和本地日志(当前账套、当前用户的配置目录下)
    /// </summary>
    public class config
    {
        /// <summary>
        /// 是否开启财务审核(参数110502015):开启时只有【已财务审核】的订单可验货
        /// </summary>
        public static bool isChoiTrial = false;

        /// <summary>
        /// 同一开关的另一名称(订单处理状态判断处读取)
        /// </summary>
        public static bool isZalsavelTrial
        {
            get { return isChoiTrial; }
            set { isChoiTrial = value; }
        }

        /// <summary>
        /// 上传失败时是否询问再次上传(否则每秒自动重试)
        /// </summary>
        public static bool isErrNextMsg = true;

        /// <summary>
        /// 验货设置文件
        /// </summary>
        public static string PathConfig1
        {
            get { return ZendazoPublic.GetConfigPath() + "验货设置.xml"; }
        }

        public string PathConfig
        {
            get { return PathConfig1; }
        }

        /// <summary>
        /// 日志目录
        /// </summary>
        public static string LogPath
        {
            get
            {
                string path = ZendazoPublic.GetConfigPath() + "YH" + Path.DirectorySeparatorChar + "Log" + Path.DirectorySeparatorChar;
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// 某天某类日志的文件:验货日志、验货错误日志、扫描日志
        /// </summary>
        public static string LogFile(string kind, DateTime day)
        {
            return LogPath + day.ToString("yyyy-MM-dd") + kind + ".txt";
        }

        public void WriteLogs(string log)
        {
            Write("验货日志", log);
        }

        public void WriteErrLogs(string log)
        {
            Write("验货错误日志", log);
        }

        public void WriteScanLogs(string log)
        {
            Write("扫描日志", log);
        }

        private static readonly object lockLog = new object();

        private static void Write(string kind, string log)
        {
            lock (lockLog)
            {
                File.AppendAllText(LogFile(kind, DateTime.Now), log + Environment.NewLine, Encoding.UTF8);
            }
        }
    }
}
