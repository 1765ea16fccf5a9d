/*
 * Appends one request record to a text file under ..\UserData\ whose name is today's date followed
 * by the Path argument. Any I/O or encoding error is swallowed, so the caller never sees an
 * exception.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Text;

namespace PelnoTix.Controls
{
    /// <summary>
    /// 直接用文本写日志
    /// </summary>
    class OrderWeihtDataLogs
    {
        private static string path = "..\\UserData\\";
        public static void WriteLogs(string Type, string URL, string DataType, string Data, string Path)
        {
            try
            {
                // The date and Path are joined with no separator, so a Path of "log.txt" gives a
                // name ending in "-ddlog.txt".
                string dateTime = string.Format("..\\UserData\\{0:yyyy-MM-dd}{1}", System.DateTime.Now, Path);
                FileStream fs = new FileStream(dateTime, FileMode.Append);
                StreamWriter sr = new StreamWriter(fs, Encoding.GetEncoding("utf-8"));
                sr.WriteLine(string.Format("{0}请求:{1}\r--{2}:{3}", Type, URL, DataType, Data));
                sr.Close();
                fs.Close();
            }
            catch
            {
            }

        }

    }
}
