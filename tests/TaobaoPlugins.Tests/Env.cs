using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using TaobaoRouter;
using Xunit;

// The host runs and the stand-in share port 8750 and the shops' rows: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaobaoPlugins.Tests
{
    /// <summary>
    /// MariaDB (loaded by .ci/db), the relay/router stand-in on 127.0.0.1:8750 and the DortaRo host copied beside the
    /// tests. The tests run the shipped Taobao shop rows (010/011/014 sql, account tbshop) under their own account
    /// tbtest and software version TB, which only this host copy is set to.
    /// </summary>
    static class Env
    {
        public const string Account = "tbtest";
        public const string Taobao = "TB01";
        public const string FenXiao = "FX01";
        public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(Env).Assembly.CodeBase).LocalPath);
        const string Conn = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";

        static readonly string[] Tables =
        {
            "T接口_订单中转表", "T接口_订单明细中转表", "T接口_订单", "T接口_订单明细", "T接口_同步订单", "T接口_网店产品", "T接口_待下载列表",
            "T接口_待发货快递单", "T接口_发货日志", "T接口_评价", "T接口_退款订单", "T接口_订单插旗", "T接口_插旗日志", "T接口_订单全链路",
            "T接口_建权", "T接口_执行结果日志"
        };

        static Env()
        {
            Exec("CREATE DATABASE IF NOT EXISTS " + Account + " DEFAULT CHARSET utf8mb4");
            XmlDocument config = new XmlDocument();
            string file = Path.Combine(Dir, "DortaRoHost.exe.config");
            config.Load(file);
            ((XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='version']")).SetAttribute("value", "TB");
            config.Save(file);
        }

        /// <summary>The stand-in's seed (stubs/TaobaoRouter/seed.json): shop 测试淘宝店, its trades, items, rates, refunds,
        /// distribution orders, dealer orders and products.</summary>
        public static JObject Seed()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(Dir, "TaobaoRouter.seed.json")));
        }

        public static RouterServer StartRouter(JObject state = null)
        {
            return new RouterServer(8750, (state ?? Seed()).ToString());
        }

        /// <summary>Clears what the jobs wrote for the test account, and gives it the shipped Taobao shop rows again.</summary>
        public static void Reset()
        {
            foreach (string t in Tables) Exec("DELETE FROM " + t + " WHERE 主帐号 = @p0", Account);
            Exec("DELETE FROM T接口_店铺任务表 WHERE 主帐号 = @p0", Account);
            Exec(@"INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法, key1, key2, key3, key4,
                                               同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数, 中转服务器, 主帐号密码, 服务器, 软件版本)
                   SELECT @p0, @p0, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法, key1, key2, key3, key4,
                          同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数, 中转服务器, 主帐号密码, 服务器, 'TB'
                     FROM T接口_店铺任务表 WHERE 主帐号 = 'tbshop'", Account);
            string userData = Path.Combine(Dir, "UserData", Account);
            if (Directory.Exists(userData)) Directory.Delete(userData, true);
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
            using (MySqlConnection con = new MySqlConnection(Conn))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                con.Open();
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The first column of a query on the test account (@p0), further values @p1...</summary>
        public static List<string> Column(string sql, params object[] args)
        {
            return Query(sql, new object[] { Account }.Concat(args).ToArray()).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }

        /// <summary>The value of one column of a row kept as JSON (数据) by the engine's tables.</summary>
        public static string Field(DataRow row, string name)
        {
            return JObject.Parse(row["数据"].ToString()).Value<string>(name);
        }

        /// <summary>Changes one column of the shop's task row of a job.</summary>
        public static void SetTask(string shop, string job, string column, string value)
        {
            Exec("UPDATE T接口_店铺任务表 SET `" + column + "` = @p3 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 AND 操作类型 = @p2", Account, shop, job, value);
        }

        /// <summary>
        /// Starts the host with one job type, as a user does ("DortaRoHost.exe 同步订单"), and ends it once the
        /// engine has written the shop's run summary (T接口_执行结果日志) for that job (功能 = summary, when the engine
        /// files it under another name).
        /// </summary>
        public static DataRow RunHost(string job, string shop, int seconds = 150, string summary = null)
        {
            // Only this shop's row of the job runs; the test account's other shop waits.
            Exec("UPDATE T接口_店铺任务表 SET 自动执行 = IF(店铺编号 = @p2, '1', '0') WHERE 主帐号 = @p0 AND 操作类型 = @p1", Account, job, shop);
            long last = Convert.ToInt64(Query("SELECT IFNULL(MAX(ID), 0) FROM T接口_执行结果日志").Rows[0][0]);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "DortaRoHost.exe " + job)
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process host = Process.Start(psi))
            {
                host.OutputDataReceived += (s, e) => { };
                host.ErrorDataReceived += (s, e) => { };
                host.BeginOutputReadLine();
                host.BeginErrorReadLine();
                try
                {
                    DateTime until = DateTime.Now.AddSeconds(seconds);
                    while (DateTime.Now < until)
                    {
                        DataTable t = Query("SELECT * FROM T接口_执行结果日志 WHERE ID > @p0 AND 主帐号 = @p1 AND 店铺编号 = @p2 AND 功能 = @p3 ORDER BY ID LIMIT 1", last, Account, shop, summary ?? job);
                        if (t.Rows.Count > 0) return t.Rows[0];
                        Assert.False(host.HasExited, "DortaRoHost ended");
                        Thread.Sleep(1000);
                    }
                    throw new TimeoutException(job + ": no run summary for " + shop);
                }
                finally
                {
                    try { host.Kill(); } catch (Exception) { }
                    host.WaitForExit(10000);
                }
            }
        }

        /// <summary>The folder a plug-in writes its logs and retry files for one shop and operation.</summary>
        public static string UserData(string platform, string shop, string operation)
        {
            return Path.Combine(Dir, "UserData", Account, platform, shop, operation);
        }

        /// <summary>Every log line the plug-in wrote under a shop's operation folder (today's files, all days).</summary>
        public static string Logs(string platform, string shop, string operation)
        {
            string dir = UserData(platform, shop, operation);
            if (!Directory.Exists(dir)) return "";
            return string.Join("\n", Directory.GetFiles(dir, "*.txt", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        /// <summary>The list of one kind in the stand-in's state, as a copy.</summary>
        public static List<JObject> StateOf(RouterServer router, string name)
        {
            lock (router.State) return router.State[name].Children<JObject>().Select(o => (JObject)o.DeepClone()).ToList();
        }
    }
}
