using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Windows.Forms;
using devregic;

namespace wfp.classlibrary.Common
{
    /// <summary>
    /// 客户端公用：本次运行的数据缓存（代码表、工作、工作表等不常变的查询结果）和本机文件夹
    /// </summary>
    public static class WFPPublic
    {
        private static readonly Dictionary<string, DataSet> m_Cache = new Dictionary<string, DataSet>();
        private static RequestServerFile m_RequestServerFile;

        /// <summary>
        /// 取缓存的结果，没有时返回 null。cacheType 1 为本次运行的内存缓存。
        /// 返回副本，调用者改动它不影响缓存。
        /// </summary>
        public static DataSet GetCacheDataset(string key, int cacheType)
        {
            lock (m_Cache)
            {
                DataSet ds;
                if (key != null && m_Cache.TryGetValue(key, out ds))
                {
                    return ds.Copy();
                }
                return null;
            }
        }

        /// <summary>
        /// 缓存结果（null 去掉该项，下次重新查询）
        /// </summary>
        public static void SetCacheDataset(DataSet ds, string key)
        {
            if (key == null) return;
            lock (m_Cache)
            {
                if (ds == null) m_Cache.Remove(key);
                else m_Cache[key] = ds.Copy();
            }
        }

        /// <summary>
        /// 生成打印、导出文件的文件夹：..\UserData\Excel
        /// </summary>
        public static string GetExcelPath()
        {
            return userDataFolder("Excel");
        }

        /// <summary>
        /// 图片文件夹：..\UserData\images
        /// </summary>
        public static string GetImagesPath()
        {
            return userDataFolder("images");
        }

        /// <summary>
        /// 配置与日志文件夹：..\UserData
        /// </summary>
        public static string GetConFigFilePath()
        {
            return userDataFolder(null);
        }

        private static string userDataFolder(string name)
        {
            string path = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, "UserData");
            if (!string.IsNullOrEmpty(name))
            {
                path = Path.Combine(path, name);
            }
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// 报表设计器运行库的下载（地址：appSettings DevExpressSetupUrl）
        /// </summary>
        public static RequestServerFile requestserverfile
        {
            get
            {
                if (m_RequestServerFile == null)
                {
                    m_RequestServerFile = new RequestServerFile(ConfigurationManager.AppSettings["DevExpressSetupUrl"] ?? "", true);
                }
                return m_RequestServerFile;
            }
        }
    }
}
