using System;
using System.Data;
using System.IO;
using TALVENO.Helper;
using TALVENO.Localhost.DAL;

namespace PelnoTix
{
    /// <summary>
    /// 下单程序的运行设置:本地数据更新(自动更新、间隔、次数、大小)和下单选项;
    /// 更新设置保存在用户配置目录的 更新设置.xml
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 是否显示缺货产品(登录取新订单编号时由服务器设置)
        /// </summary>
        public static bool showOutofStock = false;
        /// <summary>
        /// 上次更新本地数据的时间
        /// </summary>
        public static DateTime LastUpdatedTime = DateTime.Now;
        /// <summary>
        /// 本次运行更新本地数据的次数
        /// </summary>
        public static int UpdateDateCount = 0;
        /// <summary>
        /// 更新前本地数据库的大小(字节)
        /// </summary>
        public static long OldDataSize = 0;
        /// <summary>
        /// 累计更新的数据大小(KB)
        /// </summary>
        public static long UpdateDataSize = 0;
        /// <summary>
        /// 是否后台自动更新
        /// </summary>
        public static bool isAutoUpdate = false;
        /// <summary>
        /// 后台自动更新的间隔(分钟)
        /// </summary>
        public static int AutoUpdateNum = 30;
        /// <summary>
        /// 添加产品前是否先更新数据
        /// </summary>
        public static bool isAddinganUpdate = false;
        /// <summary>
        /// 客户资料是否直接从服务器查询(不用本地数据)
        /// </summary>
        public static bool isDownloadCustomerData = false;

        private const string SettingTable = "更新设置";

        static Config()
        {
            LoadSetting();
        }

        private static string SettingFile
        {
            get { return ZendazoPublic.GetConfigPath() + "更新设置.xml"; }
        }

        /// <summary>
        /// 读取更新设置
        /// </summary>
        public static void LoadSetting()
        {
            try
            {
                if (!File.Exists(SettingFile))
                {
                    return;
                }
                DataSet ds = new DataSet();
                ds.ReadXml(SettingFile);
                if (!ds.Tables.Contains(SettingTable) || ds.Tables[SettingTable].Rows.Count == 0)
                {
                    return;
                }
                DataRow dr = ds.Tables[SettingTable].Rows[0];
                isAutoUpdate = dr["自动更新"].ToString() == "True";
                int.TryParse(dr["更新间隔"].ToString(), out AutoUpdateNum);
                isAddinganUpdate = dr["添加产品前更新"].ToString() == "True";
                isDownloadCustomerData = dr["客户从服务器查询"].ToString() == "True";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 保存更新设置
        /// </summary>
        public static void SaveSetting()
        {
            DataTable dt = new DataTable(SettingTable);
            dt.Columns.Add("自动更新");
            dt.Columns.Add("更新间隔");
            dt.Columns.Add("添加产品前更新");
            dt.Columns.Add("客户从服务器查询");
            dt.Rows.Add(isAutoUpdate.ToString(), AutoUpdateNum.ToString(), isAddinganUpdate.ToString(), isDownloadCustomerData.ToString());
            DataSet ds = new DataSet("设置");
            ds.Tables.Add(dt);
            ds.WriteXml(SettingFile);
        }

        /// <summary>
        /// 计算累计更新的数据大小:本地数据库现在的大小减去更新前的大小
        /// </summary>
        public static void ShowUpdateDateSize()
        {
            if (File.Exists(SQLiteDBHelpLocalhostDAL.DBFile))
            {
                long now = new FileInfo(SQLiteDBHelpLocalhostDAL.DBFile).Length;
                UpdateDataSize = Math.Max(0, now - OldDataSize) / 1024;
            }
        }
    }
}
