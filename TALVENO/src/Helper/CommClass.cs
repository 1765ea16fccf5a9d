/*
 * Helpers for fetching a file over HTTP into a folder, unpacking a zip archive with SharpZipLib,
 * and building a UserData path next to the program's folder. DownLoadFile reports success as a
 * bool, and Decompress runs every entry path through IsUnderFolder before writing.
 */
using System;
using System.Net;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;

namespace TALVENO.Helper
{
    /// <summary>
    /// 共用通用类
    /// </summary>
    public class CommClass
    {
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="strUrlFilePath">下载文件路径</param>
        /// <param name="strLocalDirPath">下载到本地目录</param>
        /// <returns>成功/失败</returns>
        public static bool DownLoadFile(string strUrlFilePath, string strLocalDirPath)
        {
            WebClient objWebClient = new WebClient();
            string fileName = strUrlFilePath.Substring(strUrlFilePath.LastIndexOf("/"));
            string strLocalFilePath = strLocalDirPath + fileName;
            try
            {
                WebRequest wb = null;
                try
                {
                    //设置WebRequest.Create不能识别URI在下载压缩包时报的错
                    wb = WebRequest.Create(strUrlFilePath);
                    //设置超时时间为20小时
                    wb.Timeout = 72000000;
                }
                catch (Exception ers) { }
                // Any exception from the download is caught below and turned into a false return.
                objWebClient.DownloadFile(strUrlFilePath, strLocalFilePath);
                return true;
            }
            catch (Exception er) { return false; }
        }
        /// <summary>
        ///解压Zip文件
        /// </summary>
        /// <param name="GzipFile">待解压的文件</param>
        /// <param name="targetPath">解压后的路径</param>
        public static void Decompress(string GzipFile, string targetPath)
        {
            string tPath = targetPath;
            if (!Directory.Exists(tPath))
                Directory.CreateDirectory(tPath);
            // Entry names are joined by plain concatenation, so targetPath needs a trailing
            // separator for entries to land inside it.
            string newPath = tPath; 
            byte[] data = new byte[2048];
            int size = 2048;

            ZipEntry theEntry = null;
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(GzipFile)))
            {
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Entries whose full path does not resolve strictly inside the target folder
                    // are skipped, for example "..\x.txt".
                    if (!IsUnderFolder(newPath, newPath + theEntry.Name))
                        continue;
                    if (theEntry.IsDirectory)
                    {
                        if (!Directory.Exists(newPath + theEntry.Name))
                            Directory.CreateDirectory(newPath + theEntry.Name);

                    }
                    else
                    {
                        if (theEntry.Name != String.Empty)
                        {
                            // File.Create needs the entry's folder to exist already; only a
                            // directory entry earlier in the archive creates it.
                            using (FileStream streamWriter = File.Create(newPath + theEntry.Name))
                            {
                                while (true)
                                {
                                    // Read returns 0 at the end of the current entry, which ends
                                    // the copy of 2048-byte chunks.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                streamWriter.Close();
                            }
                        }
                    }
                }
                s.Close();
            }
        }

        private static bool IsUnderFolder(string baseDir, string path)
        {
            // Both paths are resolved to full form; an empty base means the current directory. The
            // path must start with the base, ignoring case, and be strictly longer, so the base
            // itself is rejected.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
        /// <summary>
        /// 得到当前程序上一级目录下的UserData目录
        /// </summary>
        /// <returns> 返回UserData目录路径</returns>
        public static string GetConfigPath()
        {
            // Drops the last folder of the startup path. Example: "C:\App\bin" splits into C:, App
            // and bin, rejoins the first two as "C:\App", and returns "C:\App\UserData\".
            string strStartMenu = Application.StartupPath;
            string[] strStartMenus = strStartMenu.Split('\\');
            string s = "";
            for (int i = 0; i < strStartMenus.Length - 1; i++)//只到上一级目录
            {
                if (i == (strStartMenus.Length - 2)) s = s + strStartMenus[i];
                else
                    s += strStartMenus[i] + "\\";
            }
            return s + "\\UserData\\";
        }
    }
}
