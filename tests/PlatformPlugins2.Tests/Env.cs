using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using EcshopApi;
using IcbcMall;
using MeilishuoApi;
using MySqlConnector;
using VipshopApi;
using YouzanApi;
using Xunit;

// The host runs share the stand-ins' ports, the test account and the host folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PlatformPlugins2.Tests
{
    /// <summary>
    /// MariaDB (loaded by .ci/db), the five platform stand-ins (in this process, on 127.0.0.1:8761-8765) and the DortaRo
    /// host copied beside the tests. Each test writes its shop rows for account p11test with software version P11, which
    /// only this host copy runs, and starts the host for one job type until the job has written its run log.
    /// </summary>
    static class Env
    {
        public const string Account = "p11test";
        const string Conn = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
        public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(Env).Assembly.CodeBase).LocalPath);

        public static ServerYouzan Yz = new ServerYouzan(8761, null);
        public static readonly ServerIcbc Icbc = new ServerIcbc(8762, null);
        public static readonly ServerVipshop Vip = new ServerVipshop(8763, null);
        public static readonly ServerEcshop Ec = new ServerEcshop(8764, null);
        public static readonly ServerMeilishuo Mls = new ServerMeilishuo(8765, null);

        static Env()
        {
            Exec("CREATE DATABASE IF NOT EXISTS " + Account + " DEFAULT CHARSET utf8mb4");
            string file = Path.Combine(Dir, "DortaRoHost.exe.config");
            if (!File.Exists(file)) File.Copy(Path.Combine(Dir, "..", "..", "..", "bin", "DortaRoHost.exe.config"), file);
            XmlDocument config = new XmlDocument();
            config.Load(file);
            XmlElement settings = (XmlElement)config.SelectSingleNode("/configuration/appSettings");
            Set(settings, "version", "P11");
            Set(settings, "WellaVik.ApiUrl", "http://127.0.0.1:8761/api/entry");
            Set(settings, "RensaRix.ApiUrl", "http://127.0.0.1:8762/icbcrouter?");
            Set(settings, "ZalriTor.ApiUrl", "http://127.0.0.1:8763/api/scm/");
            Set(settings, "BelraLio.ApiUrl", "http://127.0.0.1:8765/");
            config.Save(file);
            // Under Mono, the first use of System.Web's HttpUtility in this (test) AppDomain swaps the configuration
            // system, after which appSettings read empty: the plug-ins read their API addresses (App.config) now.
            foreach (Type client in new[] { typeof(WellaVik.JsonRestClient), typeof(RensaRix.JsonRestClient), typeof(ZalriTor.JsonRestClient), typeof(BelraLio.MeiLishuoJsonRestClient) })
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(client.TypeHandle);
            Yz.Start();
            Icbc.Start();
            Vip.Start();
            Ec.Start();
            Mls.Start();
            // the engine's constructor hands the plug-ins called in process their progress handler
            new DortaRo.BaseExcute();
        }

        static void Set(XmlElement settings, string key, string value)
        {
            XmlElement add = (XmlElement)settings.SelectSingleNode("add[@key='" + key + "']");
            if (add == null)
            {
                add = settings.OwnerDocument.CreateElement("add");
                add.SetAttribute("key", key);
                settings.AppendChild(add);
            }
            add.SetAttribute("value", value);
        }

        /// <summary>Removes the account's rows and files of earlier tests.</summary>
        public static void Reset()
        {
            foreach (string table in new[] { "T接口_店铺任务表", "T接口_执行日志", "T接口_执行结果日志", "T接口_订单中转表", "T接口_订单明细中转表",
                "T接口_待下载列表", "T接口_待发货快递单", "T接口_发货日志", "T接口_网店产品" })
                Exec("DELETE FROM " + table + " WHERE 主帐号 = @p0", Account);
            string data = Path.Combine(Dir, "UserData", Account);
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }

        /// <summary>A task row of the account: the plug-in in this folder, a window of the last 48 hours.</summary>
        public static void Shop(string platform, string shop, string op, string dll, string cls, string method, string[] keys, string batch = "0", string states = "")
        {
            Exec("INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 操作类型, 文件, 类, 方法, key1, key2, key3, key4, " +
                 "同步间隔, 同步时间段, 单据状态, 是否批量发货, 失败重试次数, 线程数, 软件版本) " +
                 "VALUES (@p0, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, '10', '48', @p11, @p12, '2', '2', 'P11')",
                Account, platform, shop, op, Path.Combine(Dir, dll), cls, method, keys[0], keys.Length > 1 ? keys[1] : "",
                keys.Length > 2 ? keys[2] : "", keys.Length > 3 ? keys[3] : "", states, batch);
        }

        /// <summary>The shop's task row as the engine reads it (procedure 自动执行店铺列表).</summary>
        public static DataRow TaskRow(string shop, string op)
        {
            return Query("CALL pr_T接口_系统_自动执行店铺列表(@p0, @p1, '1', 'P11')", Account, op).Rows.Cast<DataRow>()
                .First(r => (string)r["主帐号"] == Account && (string)r["店铺编号"] == shop);
        }

        /// <summary>
        /// A plug-in class found by its name in the DLL beside the tests, as the manual screens find it (it may be
        /// internal), writing its files beside the tests.
        /// </summary>
        public static DortaRo.EdbDataCheck Plugin(string dll, string cls)
        {
            Type type = System.Reflection.Assembly.LoadFrom(Path.Combine(Dir, dll)).GetTypes().First(t => t.Name == cls);
            DortaRo.EdbDataCheck plugin = (DortaRo.EdbDataCheck)Activator.CreateInstance(type);
            plugin.path = Dir + "\\UserData\\";
            return plugin;
        }

        /// <summary>A waybill waiting for 批量发货 (状态 待发货) or for 发货守护 (状态 发货失败).</summary>
        public static void Waybill(string platform, string shop, string sysId, string tid, string company, string waybill, string state = "待发货",
            string subOrders = "", string packages = "", string canPackages = "", string mlsCode = "")
        {
            Exec("INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, 快递单号, 发货状态, " +
                 "子订单列表, 订单包裹数量, 订单可发包裹数量, 美丽说编号) VALUES (@p0, @p1, @p2, @p3, @p4, @p4, @p5, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                Account, platform, shop, sysId, tid, company, waybill, state, subOrders, packages, canPackages, mlsCode);
        }

        /// <summary>Starts the host for one job type and ends it once the shop has written that many run logs.</summary>
        public static void Run(string op, string shop, int seconds = 120, int runs = 1)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "DortaRoHost.exe") + "\" " + op)
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process host = Process.Start(psi))
            {
                host.OutputDataReceived += (s, e) => { };
                host.BeginOutputReadLine();
                try
                {
                    DateTime end = DateTime.Now.AddSeconds(seconds);
                    while (Count("SELECT COUNT(*) FROM T接口_执行结果日志 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 AND 功能 = @p2", Account, shop, op) < runs)
                    {
                        if (DateTime.Now > end) throw new TimeoutException(op + " of " + shop + " wrote no run log");
                        Thread.Sleep(300);
                    }
                    // The pass ends with the to-download list and its retry file.
                    Thread.Sleep(1500);
                }
                finally
                {
                    if (!host.HasExited) host.Kill();
                    host.WaitForExit(10000);
                }
            }
        }

        /// <summary>The folder of one job's files: UserData\主帐号\平台\店铺\op\.</summary>
        public static string Files(string platform, string shop, string op)
        {
            return Path.Combine(Dir, "UserData", Account, platform, shop, op);
        }

        public static DataTable Query(string sql, params object[] args)
        {
            using (MySqlConnection con = new MySqlConnection(Conn))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                con.Open();
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                DataTable dt = new DataTable();
                using (MySqlDataReader r = cmd.ExecuteReader()) dt.Load(r);
                return dt;
            }
        }

        public static void Exec(string sql, params object[] args)
        {
            Query(sql, args);
        }

        public static int Count(string sql, params object[] args)
        {
            return Convert.ToInt32(Query(sql, args).Rows[0][0]);
        }

        /// <summary>The first column of a query, as text (NULL as "").</summary>
        public static List<string> Column(string sql, params object[] args)
        {
            List<string> list = new List<string>();
            foreach (DataRow r in Query(sql, args).Rows) list.Add(r[0].ToString());
            return list;
        }

        /// <summary>One value of the JSON row 数据 kept by the engine's transfer tables.</summary>
        public static string Value(string json, string key)
        {
            return (string)Newtonsoft.Json.Linq.JObject.Parse(json)[key];
        }

        public static string Ago(double hours)
        {
            return DateTime.Now.AddHours(-hours).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
