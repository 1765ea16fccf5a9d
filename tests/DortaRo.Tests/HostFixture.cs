using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using MySqlConnector;
using Xunit;

namespace DortaRo.Tests
{
    /// <summary>
    /// Runs the engine's host (DortaRoHost.exe, service mode) once for all job types: one shop row per
    /// job of account dortaro_t, served by the test plug-in, with the EEI stand-in up. Once every
    /// worker has started, the rows are switched off (自动执行 0), which the host reads as stop
    /// requests: each worker ends after its first pass and its one-minute 同步间隔.
    /// </summary>
    public class HostFixture : IDisposable
    {
        public const string Account = "dortaro_t";
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";

        /// <summary>The folder the host ran in (its Application.StartupPath).</summary>
        public static readonly string TestAssembly = new Uri(typeof(HostFixture).Assembly.CodeBase).LocalPath;
        public static readonly string HostDir = Path.GetDirectoryName(TestAssembly);
        public static readonly string RepoBin = Path.GetFullPath(Path.Combine(HostDir, "..", "..", "..", "bin"));

        public string HostOutput { get; private set; }

        /// <summary>The orders the EEI stand-in kept (GET /eei/orders), read before it stopped.</summary>
        public string EeiOrders { get; private set; }

        // 店铺编号, 操作类型, 类, 方法
        static readonly string[][] Jobs =
        {
            new[] { "O1", "同步订单", "Trade", "GetTrade" },
            new[] { "L1", "同步经销单", "Trade", "GetTrade" },
            new[] { "D1", "批量发货", "Delivery", "DeliveryTrade" },
            new[] { "D2", "批量发货", "Delivery", "DeliveryTradePL" },
            new[] { "G1", "发货守护", "Delivery", "DeliveryTrade" },
            new[] { "I1", "同步商品", "Item", "GetItems" },
            new[] { "U1", "上下架", "AutoUpDownFrame", "UpdateUpDownInfo" },
            new[] { "U2", "定时上下架", "AutoUpDownFrame", "UpdateUpDownInfo" },
            new[] { "E1", "同步评价", "ExtendedFun", "GetTradeRate" },
            new[] { "R1", "退货备注", "TradeReturn", "ReturnTrade" },
            new[] { "F1", "订单插旗", "FlagRemarks", "FlagRemarksInfo" },
            new[] { "S1", "订单状态同步", "StatusUpdate", "UpdateStatus" },
            new[] { "B1", "批量退款", "TradeRefund", "RefundTrade" },
            new[] { "F2", "同步退款单", "Refunds", "GetTradeRefunds" },
            new[] { "P1", "同步拍拍退款单", "PpRefunds", "GetTradePpRefunds" },
            new[] { "", "同步待发货单", "", "" },
            new[] { "T1", "同步平台信息", "PlateInfo", "GetPlateInfo" },
            new[] { "T2", "同步订单信息", "TradeAdd", "GetTradeInfo" },
            new[] { "T3", "同步销售数据", "SalesInfo", "SendSales" },
            new[] { "C1", "同步创建订单", "CreateTrade", "GetCreateTrade" },
            new[] { "M1", "同步修改订单", "ModifyTrade", "GetModifyTrade" },
            new[] { "X1", "同步订单明细", "DetailedTrade", "GetDetailedTrade" },
            new[] { "A1", "订单全链路", "TradeRelease", "TradeReleaseInfo" },
        };

        public HostFixture()
        {
            PrepareDatabase();
            PrepareFiles();
            Process eei = Start(Path.Combine(RepoBin, "EEIServiceStandIn.exe"), "8710", RepoBin);
            Process host = Start(Path.Combine(HostDir, "DortaRoHost.exe"), "", HostDir);
            try
            {
                DateTime started = DateTime.Now;
                // The host cleans the old logs first (dortaro_clean.txt is moved), then after one second
                // starts the workers, and ten seconds later reads the stop requests.
                WaitFor(() => !File.Exists(Path.Combine(HostDir, "dortaro_clean.txt")), TimeSpan.FromSeconds(60), "the host did not start");
                Thread.Sleep(4000);
                Exec("UPDATE T接口_店铺任务表 SET 自动执行 = '0' WHERE 主帐号 = @a", Account);
                // First pass, one minute's sleep, then the stop; 同步创建订单 stops inside its second pass.
                WaitFor(() => Count("SELECT COUNT(*) FROM T接口_执行结果日志 WHERE 主帐号 = @a AND 功能 = '同步创建订单'", Account) >= 2,
                    TimeSpan.FromSeconds(150), "同步创建订单 did not reach its second pass");
                Thread.Sleep(Math.Max(0, (int)(started.AddSeconds(85) - DateTime.Now).TotalMilliseconds));
            }
            finally
            {
                Stop(host);
                try { EeiOrders = new System.Net.WebClient() { Encoding = System.Text.Encoding.UTF8 }.DownloadString("http://127.0.0.1:8710/eei/orders"); }
                catch (System.Net.WebException) { }
                Stop(eei);
                HostOutput = host.StandardOutput.ReadToEnd();
            }
        }

        public void Dispose()
        {
        }

        void PrepareFiles()
        {
            // The host's own config, for software version T: only rows of version T are run by it.
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(RepoBin, "DortaRoHost.exe.config"));
            ((XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='version']")).SetAttribute("value", "T");
            config.Save(Path.Combine(HostDir, "DortaRoHost.exe.config"));

            foreach (string f in Directory.GetFiles(HostDir, "*.txt")) File.Delete(f);
            foreach (string f in Directory.GetFiles(HostDir, "*.log*")) File.Delete(f);
            string userData = Path.Combine(HostDir, "UserData", Account);
            if (Directory.Exists(userData)) Directory.Delete(userData, true);
            string moved = Path.Combine(HostDir, "Log", "dortaro_clean.txt");
            if (File.Exists(moved)) File.Delete(moved);
            File.WriteAllText(Path.Combine(HostDir, "dortaro_clean.txt"), "old log");
        }

        void PrepareDatabase()
        {
            Exec("DROP DATABASE IF EXISTS " + Account);
            Exec("CREATE DATABASE " + Account + " DEFAULT CHARSET utf8mb4");
            foreach (string table in new[] { "T接口_店铺任务表", "T接口_执行日志", "T接口_执行结果日志", "T接口_订单中转表", "T接口_订单明细中转表",
                "T接口_订单", "T接口_订单明细", "T接口_待下载列表", "T接口_待发货快递单", "T接口_发货日志", "T接口_待退款单", "T接口_退款日志",
                "T接口_网店产品", "T接口_评价", "T接口_退货备注", "T接口_订单插旗", "T接口_插旗日志", "T接口_退款订单", "T接口_退款订单明细",
                "T接口_快递对接待发货单", "T接口_快递对接待发货单明细", "T接口_平台信息", "T接口_订单信息", "T接口_销售数据", "T接口_同步订单",
                "T接口_订单全链路" })
                Exec("DELETE FROM " + table + " WHERE 主帐号 = @a", Account);

            string plugin = TestAssembly;
            string timed = DateTime.Now.AddMinutes(1).ToString("HHmm");
            foreach (string[] job in Jobs)
            {
                Exec("INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 操作类型, 文件, 类, 方法, key1, 同步间隔, 软件版本, 是否批量发货) " +
                     "VALUES (@a, @a, '测试平台', @s, @op, @f, @c, @m, 'appkey', @i, 'T', @pl)",
                    Account, job[0], job[1], job[2] == "" ? "" : plugin, job[2], job[3], job[1] == "定时上下架" ? timed : "1",
                    job[3] == "DeliveryTradePL" ? "1" : "0");
            }

            // 同步订单: one order queued for a fresh download (goes to the plug-in's retry file).
            Exec("INSERT INTO T接口_待下载列表 (主帐号, 店铺编号, 订单编号) VALUES (@a, 'O1', 'O1-0999')", Account);
            // 读取订单数据: a business order of the same buyer and address as O1-1001, one without lines.
            Exec("INSERT INTO T接口_订单 (主帐号, 平台类型, 店铺编号, 订单编号, 订单状态, 收货人姓名, 收货地址) VALUES " +
                 "(@a, '测试平台', 'O1', 'O1-0777', '已付款等待卖家发货', '张三', '广东省 深圳市 南山区 科技园1号'), (@a, '测试平台', 'O1', 'O1-0888', '已付款等待卖家发货', '赵六', '天津')", Account);
            Exec("INSERT INTO T接口_订单明细 (主帐号, 店铺编号, 订单编号, 数据) VALUES (@a, 'O1', 'O1-0777', '{}')", Account);
            // 批量发货 / 发货守护: waybills; DS-3 has no waybill number, DS-2 was shipped already.
            Exec("INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递单号, 发货状态) VALUES " +
                 "(@a, '测试平台', 'D1', 'DS-1', 'TD-1', '', 'SF', 'SF001', '待发货'), (@a, '测试平台', 'D1', 'DS-2', 'TD-2', '已发货', 'SF', 'SF002', '待发货'), " +
                 "(@a, '测试平台', 'D1', 'DS-3', 'TD-3', '', 'SF', '', '待发货'), (@a, '测试平台', 'D2', 'DP-1', 'TP-1', '', 'YTO', 'YT001', '待发货'), " +
                 "(@a, '测试平台', 'D2', 'DP-2', 'TP-2', '', 'YTO', '', '待发货'), (@a, '测试平台', 'G1', 'DG-1', 'TG-1', '', 'ZTO', 'ZT001', '发货失败')", Account);
            // 上下架 / 定时上下架: stock to publish.
            Exec("INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 图片库存) VALUES " +
                 "(@a, '测试平台', 'U1', 'UB-1', 'UG-1', '5'), (@a, '测试平台', 'U1', 'UB-2', 'UG-2', '0'), (@a, '测试平台', 'U1', 'UB-3', 'UG-3', NULL), " +
                 "(@a, '测试平台', 'U2', 'UB-4', 'UG-4', '9')", Account);
            Exec("INSERT INTO T接口_退货备注 (主帐号, 店铺编号, 原始编号, 备注内容) VALUES (@a, 'R1', 'RT-1', '退货已收到'), (@a, 'R1', 'RT-2', '退货待检')", Account);
            Exec("INSERT INTO T接口_订单插旗 (主帐号, 平台类型, 店铺编号, 原始编号, 旗帜代码, 备注内容) VALUES (@a, '测试平台', 'F1', 'FG-1', '1', '加急'), (@a, '测试平台', 'F1', 'FG-2', '', '无旗')", Account);
            Exec("INSERT INTO T接口_待退款单 (主帐号, 店铺编号, 原始编号, 退款单号, 退款金额) VALUES (@a, 'B1', 'BT-1', 'BR-1', '12.00'), (@a, 'B1', 'BT-2', 'BR-2', '')", Account);
            Exec("INSERT INTO T接口_订单全链路 (主帐号, 平台类型, 店铺编号, 原始编号, 快递公司, 快递单号) VALUES (@a, '测试平台', 'A1', 'AT-1', 'SF', 'SFA1'), (@a, '测试平台', 'A1', 'AT-2', 'SF', 'SFA2')", Account);
            Exec("INSERT INTO T接口_同步订单 (主帐号, 平台类型, 店铺编号, 订单编号, 来源) VALUES (@a, '测试平台', 'X1', 'X-1', '创建'), (@a, '测试平台', 'X1', 'X-2', '创建')", Account);
            Exec("INSERT INTO T接口_销售数据 (主帐号, imei, 销售时间) VALUES (@a, 'IMEI-1', @t), (@a, 'IMEI-2', @t)", Account, DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            // 同步待发货单: EW-3 has no goods; the others go to the EEI service.
            Exec("INSERT INTO T接口_快递对接待发货单 (主帐号, 订单编号, 平台编号, 快递公司编号, 快递单号, 收货人姓名, 收货人地址) VALUES " +
                 "(@a, 'EW-1', 'DORTARO-E1', 'SF', 'SFE1', '张三', '深圳'), (@a, 'EW-2', 'DORTARO-E2', 'YTO', 'YTE2', '李四', '上海'), (@a, 'EW-3', 'DORTARO-E3', 'ZTO', 'ZTE3', '王五', '北京')", Account);
            Exec("INSERT INTO T接口_快递对接待发货单明细 (主帐号, 订单编号, 物品名称, 物品数量) VALUES (@a, 'EW-1', '商品一', '2'), (@a, 'EW-2', '商品二', '1')", Account);
        }

        static Process Start(string exe, string args, string dir)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = false,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process p = Process.Start(psi);
            Thread.Sleep(1000);
            return p;
        }

        static void Stop(Process p)
        {
            try
            {
                if (!p.HasExited) p.Kill();
                p.WaitForExit(10000);
            }
            catch (InvalidOperationException)
            {
            }
        }

        static void WaitFor(Func<bool> done, TimeSpan timeout, string what)
        {
            DateTime end = DateTime.Now + timeout;
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException(what);
                Thread.Sleep(500);
            }
        }

        public static void Exec(string sql, params object[] values)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = Command(con, sql, values))
                cmd.ExecuteNonQuery();
        }

        public static int Count(string sql, params object[] values)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = Command(con, sql, values))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        public static DataTable Query(string sql, params object[] values)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = Command(con, sql, values))
            {
                DataTable dt = new DataTable();
                using (MySqlDataReader rd = cmd.ExecuteReader()) dt.Load(rd);
                return dt;
            }
        }

        /// <summary>Values bind in order to @a (the account) and then to the other @names of sql.</summary>
        static MySqlCommand Command(MySqlConnection con, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            List<string> names = new List<string>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(sql, @"@\w+"))
                if (!names.Contains(m.Value)) names.Add(m.Value);
            for (int i = 0; i < values.Length && i < names.Count; i++)
                cmd.Parameters.AddWithValue(names[i], values[i]);
            return cmd;
        }

        static MySqlConnection Open()
        {
            MySqlConnection con = new MySqlConnection(ConnectionString);
            con.Open();
            return con;
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
