using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using DortaRo;
using JDRouter;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using Xunit;

// The host runs and the stand-in share port 8740 and the shop's rows: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JDPlugin.Tests
{
    /// <summary>
    /// MariaDB (loaded by .ci/db), the JD router stand-in on 127.0.0.1:8740 and the DortaRo host copied beside the
    /// tests. The tests run the shipped JD shop rows (LordaVik/sql) under their own account jdtest and software
    /// version JD, which only this host copy runs.
    /// </summary>
    static class Env
    {
        public const string Account = "jdtest";
        public const string Shop = "JD001";
        public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(Env).Assembly.CodeBase).LocalPath);
        const string Conn = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";

        static Env()
        {
            Exec("CREATE DATABASE IF NOT EXISTS " + Account + " DEFAULT CHARSET utf8mb4");
            XmlDocument config = new XmlDocument();
            string file = Path.Combine(Dir, "DortaRoHost.exe.config");
            config.Load(file);
            ((XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='version']")).SetAttribute("value", "JD");
            config.Save(file);
        }

        /// <summary>The stand-in's seed: shop JDAPPKEY0001, orders 9100000001-3, wares 1000001 (on sale) and 1000002 (off sale).</summary>
        public static JObject Seed()
        {
            return RouterServer.Load(Path.Combine(Dir, "JDRouter.seed.json"));
        }

        public static RouterServer StartRouter(JObject store)
        {
            RouterServer server = new RouterServer(8740, store);
            server.Start();
            return server;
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

        /// <summary>Clears what the jobs wrote for the test account and gives it the shipped JD shop rows again.</summary>
        public static void Reset()
        {
            foreach (string t in new[] { "T接口_订单中转表", "T接口_订单明细中转表", "T接口_订单", "T接口_订单明细", "T接口_同步订单", "T接口_网店产品", "T接口_待下载列表" })
                Exec("DELETE FROM " + t + " WHERE 主帐号 = @p0", Account);
            Exec("DELETE FROM T接口_店铺任务表 WHERE 主帐号 = @p0", Account);
            Exec(@"INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法, key1, key2, key3, key4,
                                               同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数, 软件版本)
                   SELECT @p0, @p0, 平台类型, 店铺编号, 店铺名称, 操作类型, 自动执行, 文件, 类, 方法, key1, key2, key3, key4,
                          同步间隔, 同步方式, 开始时间, 结束时间, 单据状态, 分页条数, 'JD'
                     FROM T接口_店铺任务表 WHERE 主帐号 = 'demo' AND 文件 = 'LordaVik.dll'", Account);
        }

        /// <summary>
        /// Starts the host with one job type, as a user does ("DortaRoHost.exe 同步订单"), and ends it once the
        /// engine has written the shop's run summary (T接口_执行结果日志) for that job.
        /// </summary>
        public static DataRow RunHost(string job, string shop = Shop, int seconds = 150)
        {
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
                        DataTable t = Query("SELECT * FROM T接口_执行结果日志 WHERE ID > @p0 AND 主帐号 = @p1 AND 店铺编号 = @p2 AND 功能 = @p3 ORDER BY ID LIMIT 1", last, Account, shop, job);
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

        /// <summary>The shop's task row as the engine reads it (procedure 自动执行店铺列表).</summary>
        public static DataRow TaskRow(string job)
        {
            Reset();
            return Query("CALL pr_T接口_系统_自动执行店铺列表(@p0, @p1, '0', 'JD')", Account, job).Rows.Cast<DataRow>()
                .First(r => (string)r["主帐号"] == Account && (string)r["店铺编号"] == Shop);
        }

        /// <summary>A plug-in Trade writing its files beside the tests.</summary>
        public static LordaVik.Trade Trade()
        {
            return new LordaVik.Trade { path = Dir + "\\UserData\\" };
        }

        public static JObject Json(string text)
        {
            return JObject.Parse(text);
        }
    }

    /// <summary>Each job of the plug-in as the DortaRo host runs it from the shop's task row, against the stand-in.</summary>
    public class HostJobTests
    {
        [Fact]
        public void OrderSync_BringsWaitingOrdersWithTheirLinesPrintDataAndBarcodes()
        {
            Env.Reset();
            RouterServer router = Env.StartRouter(Env.Seed());
            try
            {
                DataRow run = Env.RunHost("同步订单");
                Assert.Equal("成功", run["是否成功"]);
                // 单据状态 WAIT_SELLER_STOCK_OUT: the finished order 9100000003 stays on the platform
                Assert.Equal(new[] { "9100000001", "9100000002" }, Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001' ORDER BY 订单编号"));
                JObject order = Env.Json(Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = '9100000001'")[0]);
                Assert.Equal("张三", (string)order["收货人姓名"]);
                Assert.Equal("北京配送中心", (string)order["配送中心名称"]);
                Assert.Equal("个人", (string)order["发票抬头"]);
                List<JObject> lines = Env.Column("SELECT 数据 FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001'").Select(Env.Json).ToList();
                Assert.Equal(3, lines.Count);
                // the line sent without outer_sku_id got its code from 360buy.ware.sku.get (signed without format)
                Assert.Equal("BAR-T-BLUE-L", (string)lines.Single(l => (string)l["SKU编号"] == "2000102")["外部系统编号"]);
                string day = DateTime.Now.ToString("yyyy-MM-dd");
                string logDir = Path.Combine(Env.Dir, "UserData", Env.Account, "京东", "JD001", "订单下载", day);
                Assert.Contains(Directory.GetFiles(logDir, "*.txt"), f => File.ReadAllText(f).Contains("order_search_response"));
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void CredentialCheck_WrongSecretIsRefusedAndStopsTheShop()
        {
            Env.Reset();
            Env.Exec(@"INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 操作类型, 自动执行, 文件, 类, 方法, key1, key2, key3, key4, 开始时间, 结束时间, 单据状态, 软件版本)
                       VALUES (@p0, @p0, '京东', 'JD002', '同步订单', '1', 'LordaVik.dll', 'Trade', 'GetTrade', 'JDAPPKEY0001', 'not-the-secret', 'jdtoken0001', 'SOP',
                               '2026-12-01 00:00:00', '2026-12-31 23:59:59', 'WAIT_SELLER_STOCK_OUT', 'JD')", Env.Account);
            RouterServer router = Env.StartRouter(Env.Seed());
            try
            {
                DataRow run = Env.RunHost("同步订单", "JD002");
                Assert.Equal("失败", run["是否成功"]);
                Assert.Contains("授权码填写错误", run["执行信息"].ToString());
                Assert.Empty(Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD002'"));
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void ModifiedOrders_EveryOrderChangedInTheWindowWaitsForItsDetail()
        {
            Env.Reset();
            RouterServer router = Env.StartRouter(Env.Seed());
            try
            {
                DataRow run = Env.RunHost("同步修改订单");
                Assert.Equal("成功", run["是否成功"]);
                Assert.Contains("共3条订单", run["执行信息"].ToString());
                DataTable t = Env.Query("SELECT 订单编号, 订单状态, 来源, 明细状态 FROM T接口_同步订单 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001' ORDER BY 订单编号", Env.Account);
                Assert.Equal(new[] { "9100000001", "9100000002", "9100000003" }, t.Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]));
                Assert.Equal("FINISHED_L", t.Rows[2]["订单状态"]);
                Assert.All(t.Rows.Cast<DataRow>(), r => Assert.Equal("待下载", r["明细状态"]));
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void OrderDetails_DownloadsTheWaitingOrdersAndLeavesAnUnknownOneWaiting()
        {
            Env.Reset();
            foreach (string id in new[] { "9100000001", "9100000003", "9199999999" })
                Env.Exec("INSERT INTO T接口_同步订单 (主帐号, 平台类型, 店铺编号, 订单编号, 来源) VALUES (@p0, '京东', 'JD001', @p1, '修改')", Env.Account, id);
            RouterServer router = Env.StartRouter(Env.Seed());
            try
            {
                DataRow run = Env.RunHost("同步订单明细");
                Assert.Equal("成功", run["是否成功"]);
                DataTable orders = Env.Query("SELECT 订单编号, 订单状态, 收货人姓名, 来源 FROM T接口_订单 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001' ORDER BY 订单编号", Env.Account);
                Assert.Equal(new[] { "9100000001", "9100000003" }, orders.Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]));
                Assert.Equal("王五", orders.Rows[1]["收货人姓名"]);
                Assert.Equal("订单明细", orders.Rows[0]["来源"]);
                Assert.Equal(2, Env.Column("SELECT ID FROM T接口_订单明细 WHERE 主帐号 = @p0 AND 订单编号 = '9100000001'").Count);
                Assert.Equal(new[] { "9100000001:已下载", "9100000003:已下载", "9199999999:待下载" },
                    Env.Column("SELECT CONCAT(订单编号, ':', 明细状态) FROM T接口_同步订单 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001' ORDER BY 订单编号"));
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void ItemSync_BringsEverySkuOfTheWaresOnAndOffSale()
        {
            Env.Reset();
            RouterServer router = Env.StartRouter(Env.Seed());
            try
            {
                DataRow run = Env.RunHost("同步商品");
                Assert.Equal("成功", run["是否成功"]);
                Assert.Equal(new[] { "BAR-CUP-01|1000002|2000201|仓库中|0", "BAR-T-BLUE-L|1000001|2000102|出售中|15", "BAR-T-RED-M|1000001|2000101|出售中|20" },
                    Env.Column("SELECT CONCAT_WS('|', 条形码, 商品id, 商品数字id, 产品所属, 平台库存) FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001' ORDER BY 条形码"));
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void ListingAndStock_PushesStockListsWaresOffSaleAndReportsAGoneSku()
        {
            Env.Reset();
            string[,] products = { { "BAR-T-RED-M", "1000001", "2000101", "30" }, { "BAR-T-BLUE-L", "1000001", "2000102", "0" },
                                   { "BAR-CUP-01", "1000002", "2000201", "12" }, { "BAR-GONE", "1000009", "2999999", "5" } };
            for (int i = 0; i < products.GetLength(0); i++)
                Env.Exec("INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 图片库存) VALUES (@p0, '京东', 'JD001', @p1, @p2, @p3, @p4)",
                    Env.Account, products[i, 0], products[i, 1], products[i, 2], products[i, 3]);
            JObject store = Env.Seed();
            RouterServer router = Env.StartRouter(store);
            try
            {
                Env.RunHost("上下架");
                Dictionary<string, string> result = Env.Query("SELECT 条形码, 上次更新数量, 操作结果 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = 'JD001'", Env.Account)
                    .Rows.Cast<DataRow>().ToDictionary(r => (string)r["条形码"], r => r["上次更新数量"] + "|" + r["操作结果"]);
                Assert.Equal("30|更新库存成功,当前状态为上架,无需上架操作", result["BAR-T-RED-M"]);
                Assert.Equal("0|更新成功", result["BAR-T-BLUE-L"]);
                Assert.Equal("12|上架更新成功", result["BAR-CUP-01"]);
                Assert.Contains("SKU已经删除", result["BAR-GONE"]);
                // the failed push records no quantity, so the next pass pushes it again
                Assert.StartsWith("|", result["BAR-GONE"]);
                lock (store)
                {
                    Func<string, string> stock = sku => (string)store.SelectToken("$.wares[*].skus[?(@.sku_id == '" + sku + "')].stock_num");
                    Assert.Equal(new[] { "30", "0", "12" }, new[] { stock("2000101"), stock("2000102"), stock("2000201") });
                    Assert.Equal("ON_SALE", (string)store.SelectToken("$.wares[?(@.ware_id == '1000002')].ware_status"));
                }
            }
            finally { router.Stop(); }
        }
    }

    /// <summary>The plug-in called in process the way the engine and the manual screens join it.</summary>
    public class PluginRuleTests
    {
        public PluginRuleTests()
        {
            // the engine's constructor hands the plug-ins their progress handler
            new BaseExcute();
        }

        [Fact]
        public void SingleOrderRedownload_ReturnsTheOrderAndNullForAnUnknownNumber()
        {
            RouterServer router = Env.StartRouter(Env.Seed());
            try
            {
                DataSet ds = Env.Trade().GetTradeClient(Env.TaskRow("同步订单"), "batch1", "", "9100000003", "");
                Assert.Equal("9100000003", ds.Tables[0].Rows.Cast<DataRow>().Single()["订单编号"]);
                Assert.Equal("FINISHED_L", ds.Tables[0].Rows[0]["订单状态"]);
                Assert.Equal("BAR-T-RED-M", ds.Tables["Tradeitem"].Rows.Cast<DataRow>().Single()["外部系统编号"]);
                Assert.Null(Env.Trade().GetTradeClient(Env.TaskRow("同步订单"), "batch2", "", "9199999999", ""));
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void OrderSearch_ReadsEveryPageOfAWindowLargerThanOnePage()
        {
            JObject store = Env.Seed();
            JObject model = (JObject)store["orders"][1];
            JArray orders = new JArray();
            for (int i = 0; i < 130; i++)
            {
                JObject o = (JObject)model.DeepClone();
                o["order_id"] = (9300000000 + i).ToString();
                o["modified"] = new DateTime(2026, 12, 2).AddMinutes(i * 7).ToString("yyyy-MM-dd HH:mm:ss");
                orders.Add(o);
            }
            store["orders"] = orders;
            RouterServer router = Env.StartRouter(store);
            try
            {
                Trade_Result result;
                DataSet ds = Env.Trade().GetTrade(Env.TaskRow("同步订单"), out result, "batch3", "WAIT_SELLER_STOCK_OUT", false);
                Assert.Equal(130, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]).Distinct().Count());
                Assert.Equal(130, ds.Tables[1].Rows.Count);
            }
            finally { router.Stop(); }
        }

        [Fact]
        public void UnansweredRequest_GoesToTheRetryFileThatGetFailRequestReadsOnce()
        {
            // no stand-in on the router address: every try comes back empty
            LordaVik.Trade trade = Env.Trade();
            Assert.Null(trade.GetTradeClient(Env.TaskRow("同步订单"), "batch4", "", "9100000002", ""));
            string retryFile = trade.filepath_base + "订单明细_use.txt";
            int count;
            DataTable failed = trade.GetFailRequest(retryFile, out count);
            Assert.Equal(1, count);
            Assert.Equal("9100000002", failed.Rows[0]["请求"]);
            trade.GetFailRequest(retryFile, out count);
            Assert.Equal(0, count);
        }
    }
}
