using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

namespace TALVENO.Helper
{
    /// <summary>
    /// 需要下载的组件文件
    /// </summary>
    public class ComponentFile
    {
        public string FileName;
        public string Url;
        public bool Overwrite;
        public string LocalDir;

        public ComponentFile(string fileName, string url, bool overwrite, string localDir)
        {
            FileName = fileName;
            Url = url;
            Overwrite = overwrite;
            LocalDir = localDir;
        }
    }

    /// <summary>
    /// 运行前提组件的检查、下载和注册
    /// </summary>
    public class PrerequisitesHelper
    {
        /// <summary>
        /// 程序集能否按全名加载
        /// </summary>
        public bool isexistsassembly(string assemblyName)
        {
            try
            {
                Assembly.Load(assemblyName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 下载组件到本地目录,返回错误信息(成功为空)
        /// </summary>
        public string DownloadFile(ComponentFile file)
        {
            string localFile = Path.Combine(file.LocalDir, file.FileName);
            if (File.Exists(localFile) && !file.Overwrite)
            {
                return "";
            }
            try
            {
                new WebClient().DownloadFile(file.Url + file.FileName, localFile);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 依次执行命令行
        /// </summary>
        public void Cmd(string[] commands)
        {
            foreach (string command in commands)
            {
                ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c " + command);
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (Process p = Process.Start(info))
                {
                    p.WaitForExit();
                }
            }
        }
    }
}
