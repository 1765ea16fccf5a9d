/*
 * Appends text entries to log files and reads request logs back into a table. WriteLogs opens the
 * target file with an ordinary stream and writes one line: either the raw data, or a timestamped
 * line holding the request, the method and the result. WriteLogs_Lock writes the same kind of
 * entry through a shared stream. It locks the byte range at the current end of the file, tracks
 * that range in the static lockDic, and reports its own failures through WriteLogs. ReadLog
 * collects the distinct request keys from a file and then empties it with ClearTxt, so each call
 * consumes what was logged since the previous call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;

namespace DortaRo.Common
{
    public class Log
    {
        /// <summary>
        /// Holds offset and length of regions currently locked by WriteLogs_Lock, shared by all callers.
        /// </summary>
        static Dictionary<long, long> lockDic = new Dictionary<long, long>();

        /// <summary>
        /// 写入日志
        /// </summary>
        public static void WriteLogs(string Type, string Url, string DataType, string Data, string Path, bool IsUseful = false)
        {
            if (string.IsNullOrEmpty(Path))
            {
                // With an empty path the file name starts from the application folder text itself,
                // and no separator is added, so the date is appended straight to the folder path.
                Path = Application.StartupPath;
            }

            //不能写到C盘
            if (Path.Contains("C:\\") || Path.Contains("c:\\"))
            {
                // The first backslash-separated segment is the drive, so "C:\Logs\app" gives "C:"
                // and becomes "D:\Logs\app"; Replace swaps every occurrence of that segment text.
                string[] StrArr = Path.Split('\\');
                string srtDisk = StrArr[0];
                Path=Path.Replace(srtDisk, "D:");
            }

            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                string FilePath = null;
                if (IsUseful)
                {
                    FilePath = Path + "_use.txt";
                }
                else
                {
                    // Non-useful entries go to one file per day, named from the path text plus the
                    // current date as yyyy-MM-dd and ".txt".
                    FilePath = string.Format("{0}{1:yyyy-MM-dd}.txt", Path, DateTime.Now);
                }

                #region 文件分割
                // FileIO.NextFileName may return a name different from the one built above; its
                // result is the path opened below.
                FilePath = FileIO.NextFileName(FilePath, "txt");
                #endregion

                //文件追加
                if (FileIO.FileExists(FilePath))
                    fs = new FileStream(FilePath, FileMode.Append);
                else
                    fs = new FileStream(FilePath, FileMode.OpenOrCreate);

                // An existing file was opened in Append mode, so the line lands after its current
                // content; a missing file was created by OpenOrCreate.
                sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding("utf-8"));//创建写入流

                if (IsUseful)
                {
                    sw.WriteLine(Data);
                }
                else
                {
                    // Placeholder 4 is the current time and comes first in brackets, followed by
                    // type, URL, data type and data, labelled as request, method and result.
                    sw.WriteLine(string.Format("[{4}]{0}请求:{1}方法:{2}结果:{3}", Type, Url, DataType, Data, DateTime.Now.ToString()));//写入流
                }

                sw.Close();//关闭流
                fs.Close();//关闭流
            }
            catch
            {
                // Any failure while opening or writing is swallowed, so logging never throws to
                // the caller and the entry is simply lost.
                if (fs != null)
                    fs.Dispose();

                if (sw != null)
                    sw.Dispose();
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();

                if (sw != null)
                    sw.Dispose();
            }
        }

        /// <summary>
        /// 加锁，写入日志
        /// </summary>
        public static void WriteLogs_Lock(string Type, string Url, string DataType, string Data, string Path, bool IsUseful = false)
        {
            // Unlike WriteLogs, this method does not replace an empty Path or redirect C: paths;
            // the path is used exactly as given.
            try
            {
                string FilePath;
                if (IsUseful)
                {
                    FilePath = Path + "_use.txt";
                }
                else
                {
                    FilePath = string.Format("{0}{1:yyyy-MM-dd}.txt", Path, DateTime.Now);
                }

                #region 文件分割
                FilePath = FileIO.NextFileName(FilePath, "txt");
                #endregion

                // Each entry carries its own trailing newline, and {6} appends the millisecond
                // count after the timestamp (for example ".42" for 42 ms), so entries written in
                // the same second can still be told apart.
                string Info = string.Format("[{4}.{6}]{0}请求:{1}方法:{2}结果:{3}{5}", Type, Url, DataType, Data, DateTime.Now.ToString(), Environment.NewLine, DateTime.Now.Millisecond);
                // FileShare.ReadWrite lets other handles write the same file at the same time;
                // ordering among them relies on the range locks below rather than on exclusive
                // access.
                using (FileStream fs = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, 8, FileOptions.Asynchronous))
                {
                    byte[] info = System.Text.Encoding.UTF8.GetBytes(Info);
                    bool Lock = true;
                    long length = info.Length;
                    // The offset starts at 0 and is moved to the current end of the file until a
                    // lock is obtained there.
                    long offset = 0;

                    // On each pass the loop does one of two things. If offset has reached the end
                    // of the file, it locks length bytes starting at offset. Otherwise it moves
                    // offset to the end of the file and tries again. A Lock call that throws, for
                    // example because another handle holds that range, is ignored, so the loop
                    // keeps spinning until a lock succeeds.
                    while (Lock)
                    {
                        try
                        {
                            if (offset >= fs.Length)//不会覆盖已写入文件的内容
                            {
                                fs.Lock(offset, length);//为新写入的上锁,且锁不会重复
                                // Many workers write at once; unguarded, the shared dictionary gets
                                // corrupted and every later write spins in this loop.
                                lock (lockDic)
                                    lockDic[offset] = length;
                                Lock = false;
                            }
                            else
                            {
                                offset = fs.Length;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Writing at the locked offset extends the file, so a writer that is still
                    // looping sees the larger Length and moves past this entry.
                    fs.Seek(offset, SeekOrigin.Begin);
                    fs.Write(info, 0, info.Length);
                    lock (lockDic)
                    {
                        // The offset key is removed once its bytes are written, so lockDic holds
                        // only the ranges being written right now.
                        lockDic.Remove(offset);
                    }
                    fs.Close();//关闭流
                }
            }
            catch (Exception ex)
            {
                // Errors from this method are written through WriteLogs to a date-stamped file
                // whose name is built from rundebug.log in the application folder.
                Log.WriteLogs("", "", "", "WriteLogs_Lock-" + ex.ToString() + ex.Source + ex.StackTrace + ex.TargetSite, Application.StartupPath + "\\rundebug.log", false);
            }
            finally
            {
            }
        }

        #region 读取日志文件
        /// <summary>
        /// Builds a one-column table of distinct requests from the file, and count ends equal to
        /// the number of rows. A missing file gives an empty table and a count of 0.
        /// </summary>
        public static DataTable ReadLog(string file,out int count)
        {
            StreamReader sr = null;
            DataTable myTable = new DataTable("requestLog");
            DataColumn myDataColumn;
            myDataColumn = new DataColumn("请求", System.Type.GetType("System.String"));
            myTable.Columns.Add(myDataColumn);
            count = 0;
            Dictionary<string, string> dicLog = new Dictionary<string, string>();
            if (FileIO.FileExists(file))
            {
                sr = new StreamReader(file);
                string line = string.Empty;
                sr.BaseStream.Seek(0, SeekOrigin.End);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);

                while ((line = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        string request;
                        // The request key is the trimmed text before the first '|'. For example,
                        // the lines "a | x", "a|y" and "b" yield rows a and b, with count 2.
                        if (line.Contains("|"))
                        {
                            request = line.Split('|')[0].Trim();
                        }
                        else
                            request = line.Trim();

                        // The dictionary admits only the first occurrence of each key, so the
                        // table keeps file order without duplicates.
                        if (!dicLog.ContainsKey(request))
                        {
                            count++;
                            dicLog.Add(request, request);
                            DataRow myRow = myTable.NewRow();
                            myRow["请求"] = request;
                            myTable.Rows.Add(myRow);
                        }
                    }
                }
            }

            if (sr != null)
            {
                sr.Close();
                sr.Dispose();
            }

            // The file is emptied after reading, even when it held nothing, so each logged request
            // is returned only once.
            ClearTxt(file);

            return myTable;
        }
        #endregion

        #region 清空日志内容
        /// <summary>
        /// Only an existing file is truncated to zero length; the file itself is kept, and a
        /// missing file is not created.
        /// </summary>
        public static void ClearTxt(string file)
        {
            if (FileIO.FileExists(file))
            {
                System.IO.File.WriteAllText(file, "");
            }
        }
        #endregion
    }
}
