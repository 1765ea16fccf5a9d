using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Couriers;
using MeldeNix;
using MySqlConnector;
using wfp.Server;
using WFPServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Waybill2.Tests
{
    [CollectionDefinition("waybill2")]
    public class WaybillCollection : ICollectionFixture<Backend> { }

    /// <summary>
    /// What the program has when a courier plug-in runs: the WFP server stand-in (in-process, free port) with user
    /// demo logged in, the courier stand-ins of HTKY, ZTO, YD, JD and TTKDEX on their ports, and a program folder
    /// (AppConfiger.RootDir) with UserData_YFPDH beside it. The orders of these tests are numbered "U-..." and left
    /// unselected (选中 = 0): they reach the plug-ins as the print flavour sends them, by their 订单编号.
    /// </summary>
    public class Backend : IDisposable
    {
        public const string Db = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=demo000001;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
        public readonly ServerHost Server;
        public readonly HtkyServer Htky = new HtkyServer();
        public readonly ZtoServer Zto = new ZtoServer();
        public readonly YdServer Yd = new YdServer();
        public readonly JdServer Jd = new JdServer();
        public readonly TtkdexServer Ttkdex = new TtkdexServer();
        public readonly string Root;

        CourierServer[] All { get { return new CourierServer[] { Htky, Zto, Yd, Jd, Ttkdex }; } }

        public Backend()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = Path.Combine(Path.GetTempPath(), "waybill2-tests-" + Guid.NewGuid().ToString("N"));
            Server = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", Path.Combine(Root, "wfpfiles") }));
            Server.Start();
            foreach (CourierServer c in All) c.Start();

            // In this test host Mono's System.Web takes over the configuration system during the first SOAP call;
            // the host's own one is put back after the login (as in tests/Waybill.Tests).
            FieldInfo configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfig = configSystem == null ? null : configSystem.GetValue(null);
            WFPWS_DataSource.setServerUrl("127.0.0.1:" + port, 0);
            string err;
            DataSet login = WFPWS_DataSource.WFP_SYS_UserLogin("demo", "demo123", "WFP", "1.0", out err);
            Assert.True(login != null, err);
            if (configSystem != null) configSystem.SetValue(null, clientConfig);
            WFPWS_DataSource.Login_Usr = "demo";
            wfp.classlibrary.WFPConfig.Login_Usr = "demo";

            string programDir = Path.Combine(Root, "bin");
            Directory.CreateDirectory(programDir);
            typeof(AppConfiger).GetField("_RootDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, programDir);
        }

        public void Dispose()
        {
            WFPPublic.IOctrl.Busy_Stop();
            foreach (CourierServer c in All) c.Stop();
            Server.Stop();
            Sql("DELETE FROM yfp_order WHERE 订单编号 LIKE 'U-%'");
            try { Directory.Delete(Root, true); } catch { }
        }

        public void Sql(string sql, params object[] args)
        {
            using (MySqlConnection cn = new MySqlConnection(Db))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public DataTable Query(string sql, params object[] args)
        {
            using (MySqlConnection cn = new MySqlConnection(Db))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    DataTable t = new DataTable();
                    using (MySqlDataReader r = cmd.ExecuteReader()) t.Load(r);
                    return t;
                }
            }
        }

        public string Number(string orderNo)
        {
            DataTable t = Query("SELECT 快递单号 FROM yfp_order WHERE 订单编号 = @p0", orderNo);
            return t.Rows.Count == 0 ? null : Convert.ToString(t.Rows[0][0]);
        }

        static readonly Dictionary<string, string> Template = new Dictionary<string, string>
        {
            { "来源", "预处理" }, { "选中", "0" }, { "店名", "测试店" }, { "平台名称", "京东" }, { "平台", "0010001" }, { "淘系", "0" },
            { "子订单编号", "" }, { "外部平台编号", "" }, { "流水号", "L1" }, { "快递单号", "" }, { "处理状态", "3" }, { "交易状态", "1" },
            { "发件人姓名", "周发货" }, { "发件人手机", "13800000009" }, { "发件人电话", "" }, { "发件人邮编", "518000" },
            { "发件人地址", "科技园九路9号" }, { "寄件人省", "广东省" }, { "寄件人市", "深圳市" }, { "寄件人县", "南山区" },
            { "收货人", "吴收货" }, { "手机", "13900000009" }, { "电话", "" }, { "邮政编码", "100000" },
            { "买家地址", "长安街9号" }, { "省", "北京" }, { "市", "北京市" }, { "县", "东城区" },
            { "商品名称", "雨伞" }, { "重量", "0.8" }, { "成交价格", "36.00" }, { "运费", "0" }, { "订单总金额", "36.00" }, { "代收货款", "0" }, { "其他备注", "" }
        };

        /// <summary>
        /// Makes the given orders the only "U-..." ones (the template above with the given fields changed) and returns
        /// their 订单编号. The courier is the 物流公司 field (default: the one named).
        /// </summary>
        public string[] Orders(string courier, params Dictionary<string, string>[] orders)
        {
            Sql("DELETE FROM yfp_order WHERE 订单编号 LIKE 'U-%'");
            foreach (Dictionary<string, string> o in orders)
            {
                Dictionary<string, string> row = new Dictionary<string, string>(Template);
                row["物流公司"] = courier;
                foreach (KeyValuePair<string, string> kv in o) row[kv.Key] = kv.Value;
                List<string> names = row.Keys.ToList();
                string sql = "INSERT INTO yfp_order (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", names.Select((n, i) => "@p" + i)) + ")";
                Sql(sql, names.Select(n => (object)row[n]).ToArray());
            }
            return orders.Select(o => o["订单编号"]).ToArray();
        }

        public static Dictionary<string, string> Order(string no, params string[] more)
        {
            Dictionary<string, string> d = new Dictionary<string, string> { { "订单编号", no } };
            for (int i = 0; i + 1 < more.Length; i += 2) d[more[i]] = more[i + 1];
            return d;
        }

        /// <summary>n orders U-{prefix}001 ... with the template's fields.</summary>
        public static Dictionary<string, string>[] Many(string prefix, int n)
        {
            return Enumerable.Range(1, n).Select(i => Order("U-" + prefix + i.ToString("000"))).ToArray();
        }

        /// <summary>The courier row of WT_USR_T2014_02 whose objname is given, as the dialog passes it.</summary>
        public DataRow CourierRow(string objname)
        {
            string err;
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_USR_T2014_02", 0, "[##]'WFPUSER','demo'", "demo", out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            return ds.Tables[1].Select("objname = '" + objname + "'")[0];
        }

        /// <summary>The orders of the print flavour (WT_USR_T2014_04 with the chosen 订单编号 uploaded), as the dialog reads them.</summary>
        public DataTable OrdersFor(string[] orderNos)
        {
            DataTable picked = new DataTable();
            picked.Columns.Add("订单编号");
            foreach (string no in orderNos) picked.Rows.Add(no);
            DataSet up = new DataSet();
            up.Tables.Add(picked);
            string err;
            DataSet ds = new MeldeNix.Server.BLL.PreHandlePreassignedNumBLL().GetWT_USR_T2014_04("[##]'WFPUSER','demo'", up, out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            return ds.Tables[1];
        }

        /// <summary>Free numbers of a courier's local pool are exactly these.</summary>
        public void Pool(string lupExpress, params string[] numbers)
        {
            Sql("DELETE FROM yfp_localnum WHERE express = @p0", lupExpress);
            foreach (string n in numbers) Sql("INSERT INTO yfp_localnum (express, 单号) VALUES (@p0, @p1)", lupExpress, n);
        }
    }
}
