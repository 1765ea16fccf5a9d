using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml;
using DortaRo;
using DortaRo.Common;
using MwsServer;
using MySqlConnector;
using Xunit;

// The host runs share the stand-in's port, the test account and the host folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AmazonPlugin.Tests
{
    /// <summary>
    /// MariaDB (loaded by .ci/db), the MWS stand-in (in this process on 127.0.0.1:8730) and the DortaRo host copied beside
    /// the tests with version amztest: each test writes shop rows of account amztest with that 软件版本, which only this
    /// host copy runs, and gives the stand-in its seller, orders and listings.
    /// </summary>
    static class Env
    {
        public const string Account = "amztest";
        public const string Version = "amztest";
        public const string Url = "http://127.0.0.1:8730";
        const string Conn = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
        public static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(Env).Assembly.CodeBase).LocalPath);
        public static readonly string Plugin = Path.Combine(Dir, "IxmeBex.dll");
        public static readonly Seller Seller = new Seller { AccessKeyId = "AKIATEST0001", SecretKey = "test-secret-0001", SellerId = "A2TESTSELLER", MarketplaceId = "AAHKV2X7AFYLW" };
        static readonly Server Mws;

        static Env()
        {
            Exec("CREATE DATABASE IF NOT EXISTS " + Account + " DEFAULT CHARSET utf8mb4");
            string file = Path.Combine(Dir, "DortaRoHost.exe.config");
            XmlDocument config = new XmlDocument();
            config.Load(file);
            XmlElement settings = (XmlElement)config.SelectSingleNode("/configuration/appSettings");
            Set(settings, "version", Version);
            Set(settings, "IxmeBex.ServiceURL", Url);
            config.Save(file);
            Mws = new Server("127.0.0.1", 8730, null, new State());
            Mws.Start();
            // Calls made in this process (as bririTra's screens make them) log their steps through the engine's handler.
            ZendazoDataCheck.downInfoHandler = new DownInfoHandler();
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

        #region stand-in
        /// <summary>Gives the stand-in a new state (PUT /_admin/state): the test seller and what the test adds.</summary>
        public static State Put(Action<State> fill)
        {
            var s = new State();
            s.Sellers.Add(Seller);
            fill(s);
            var ms = new MemoryStream();
            s.Write(ms);
            using (var wc = new WebClient()) wc.UploadData(Url + "/_admin/state", "PUT", ms.ToArray());
            return s;
        }

        /// <summary>The stand-in's state (GET /_admin/state).</summary>
        public static State Get()
        {
            using (var wc = new WebClient()) return State.Read(new MemoryStream(wc.DownloadData(Url + "/_admin/state")));
        }

        public static Order Order(string id, string status, double hoursAgo, params OrderItem[] items)
        {
            DateTime created = DateTime.UtcNow.AddHours(-hoursAgo);
            var o = new Order
            {
                AmazonOrderId = id, SellerId = Seller.SellerId, MarketplaceId = Seller.MarketplaceId, PurchaseDate = created, LastUpdateDate = created,
                OrderStatus = status, BuyerName = "买家" + id.Substring(id.Length - 2),
                ShippingAddress = new Address { Name = "收货人" + id.Substring(id.Length - 2), AddressLine1 = "中山路1号", City = "杭州市", County = "西湖区", StateOrRegion = "浙江省", PostalCode = "310000", Phone = "13800000000" }
            };
            o.Items.AddRange(items);
            return o;
        }

        /// <summary>An order line; price is the line's total, as MWS gives ItemPrice.</summary>
        public static OrderItem Item(string id, string sku, int qty, decimal price)
        {
            return new OrderItem { OrderItemId = id, ASIN = "B0" + sku, SellerSKU = sku, Title = "商品" + sku, QuantityOrdered = qty, ItemPrice = price, ShippingPrice = 10 };
        }

        public static Listing Listing(string sku, int qty, string channel = "DEFAULT")
        {
            return new Listing { SellerId = Seller.SellerId, SKU = sku, ASIN = "B0" + sku, ListingId = "L" + sku, Title = "商品" + sku, Description = "说明" + sku, Price = 99.5m, Quantity = qty, OpenDate = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc), FulfillmentChannel = channel };
        }
        #endregion

        #region database
        public static void Exec(string sql, params object[] args)
        {
            using (var con = new MySqlConnection(Conn))
            {
                con.Open();
                using (var cmd = Cmd(con, sql, args)) cmd.ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql, params object[] args)
        {
            using (var con = new MySqlConnection(Conn))
            {
                con.Open();
                using (var cmd = Cmd(con, sql, args))
                using (var r = cmd.ExecuteReader())
                {
                    var t = new DataTable();
                    t.Load(r);
                    return t;
                }
            }
        }

        static MySqlCommand Cmd(MySqlConnection con, string sql, object[] args)
        {
            var cmd = new MySqlCommand(sql, con);
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Removes the account's rows and files of earlier tests.</summary>
        public static void Reset()
        {
            foreach (string table in new[] { "T接口_店铺任务表", "T接口_执行日志", "T接口_执行结果日志", "T接口_订单中转表", "T接口_订单明细中转表",
                "T接口_待发货快递单", "T接口_发货日志", "T接口_网店产品" })
                Exec("DELETE FROM " + table + " WHERE 主帐号 = @p0", Account);
            string data = Path.Combine(Dir, "UserData", Account);
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }

        /// <summary>A task row of the account naming the plug-in; key1..key4 are the test seller's unless a secret is given.</summary>
        public static void Shop(string shop, string op, string cls, string method, string states = "", string batch = "0", string secret = null)
        {
            Exec("INSERT INTO T接口_店铺任务表 (主帐号, 操作帐号, 平台类型, 店铺编号, 操作类型, 文件, 类, 方法, key1, key2, key3, key4, " +
                 "同步间隔, 同步时间段, 单据状态, 是否批量发货, 失败重试次数, 线程数, 软件版本) " +
                 "VALUES (@p0, @p0, '亚马逊', @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, '10', '48', @p10, @p11, '1', '1', @p12)",
                Account, shop, op, Plugin, cls, method, Seller.AccessKeyId, secret ?? Seller.SecretKey, Seller.SellerId, Seller.MarketplaceId, states, batch, Version);
        }

        /// <summary>A waybill waiting for 批量发货.</summary>
        public static void Waybill(string shop, string sysId, string tid, string company, string waybill)
        {
            Exec("INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, 快递单号) " +
                 "VALUES (@p0, '亚马逊', @p1, @p2, @p3, @p3, @p4, @p4, @p5)", Account, shop, sysId, tid, company, waybill);
        }
        #endregion

        #region host and plug-in
        /// <summary>Starts the host for one job type and ends it once the shop has written its run log, which it returns.</summary>
        public static DataRow Run(string op, string shop)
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
                try
                {
                    DateTime end = DateTime.Now.AddSeconds(120);
                    while (true)
                    {
                        DataTable t = Query("SELECT * FROM T接口_执行结果日志 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 AND 功能 = @p2", Account, shop, op);
                        if (t.Rows.Count > 0) return t.Rows[0];
                        if (DateTime.Now > end) throw new TimeoutException(op + " of " + shop + " wrote no run log");
                        Thread.Sleep(300);
                    }
                }
                finally
                {
                    if (!host.HasExited) host.Kill();
                    host.WaitForExit(10000);
                }
            }
        }

        /// <summary>The shop row as the engine's procedure hands it to a job.</summary>
        public static DataRow ShopRow(string op, string shop)
        {
            string err;
            DataSet ds = ExcuteSql.GetAutoList(op, "1", "0", Version, out err);
            return ds.Tables[0].Select(string.Format("主帐号 = '{0}' AND 店铺编号 = '{1}'", Account, shop)).Single();
        }

        /// <summary>A plug-in object whose UserData folder is the one beside the tests (not the test runner's).</summary>
        public static T New<T>() where T : EdbDataCheck, new()
        {
            return new T { path = Path.Combine(Dir, "UserData") + "\\" };
        }

        /// <summary>The folder of one job's files: UserData\主帐号\亚马逊\店铺\op\.</summary>
        public static string Files(string shop, string op)
        {
            return Path.Combine(Dir, "UserData", Account, "亚马逊", shop, op);
        }
        #endregion
    }
}
