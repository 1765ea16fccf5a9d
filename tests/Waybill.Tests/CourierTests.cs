using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MeldeNix;
using Newtonsoft.Json.Linq;
using TaobaoRouter;
using Xunit;

namespace Waybill.Tests
{
    /// <summary>
    /// The courier plug-ins as the dialog joins them: ExpressFactory creates the plug-in for the chosen courier,
    /// IsValidateCaptcha takes the WT_USR_T2014_02 row, ExecAssignedNum the selected orders (WT_USR_T2014_04).
    /// </summary>
    [Collection("waybill")]
    public class CourierTests
    {
        readonly Backend b;

        public CourierTests(Backend backend)
        {
            b = backend;
            AppConfiger.Type = FormType.ZENDAZO1_PreHandle;
        }

        string Run(ExpressType type, string objname, bool localFirst, string expressType = "1", string logicsType = "1", string payMethod = "1")
        {
            IExpressPreassigned plugin = ExpressFactory.GetTrackingNums(type);
            Assert.NotNull(plugin);
            string err;
            Assert.True(plugin.IsValidateCaptcha(b.CourierRow(objname), out err), err);
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            plugin.ExecAssignedNum(b.SelectedOrders(), expressType, logicsType, payMethod, localFirst, objname, out err);
            return err;
        }

        void Pool(params string[] numbers)
        {
            b.Sql("DELETE FROM yfp_localnum WHERE express = 'ST001'");
            foreach (string n in numbers) b.Sql("INSERT INTO yfp_localnum (express, 单号) VALUES ('ST001', @p0)", n);
        }

        [Fact]
        public void Factory_creates_each_courier_and_its_account_check_refuses_an_incomplete_row()
        {
            var expected = new Dictionary<ExpressType, string>
            {
                { ExpressType.EMS, "CalteNix.EMSPreassignedNum" }, { ExpressType.SF, "BeldeTec.SFPreassignedNum" },
                { ExpressType.ST, "RalviTo.STPreassignedNum" }, { ExpressType.YTO, "LorsaTia.YTOPreassignedNum" },
                { ExpressType.ZJS, "BelteRex.ZJSPreassignedNum" }, { ExpressType.YZ, "WelteRio.YZPreassignedNum" },
            };
            foreach (var e in expected)
            {
                IExpressPreassigned plugin = ExpressFactory.GetTrackingNums(e.Key);
                Assert.Equal(e.Value, plugin.GetType().FullName);
                DataTable t = b.CourierRow("SF001").Table.Clone();
                DataRow empty = t.NewRow();
                foreach (DataColumn c in t.Columns) empty[c] = "";
                string err;
                Assert.False(plugin.IsValidateCaptcha(empty, out err));
                Assert.Contains(e.Key == ExpressType.YZ ? "热敏授权码2" : "请检查配送方式的", err);
                Assert.False(plugin.IsValidateCaptcha(null, out err));
                Assert.EndsWith("请检查物流公司是否配置", err);
            }
        }

        [Fact]
        public void EMS_gets_numbers_uploads_the_print_data_and_saves()
        {
            b.Orders(Backend.Order("T-E1", "EMS"), Backend.Order("T-E2", "EMS", "收货人", "郑收货"));
            Assert.Equal("", Run(ExpressType.EMS, "EMS001", false, "2"));

            Couriers.CourierOrder e1 = b.Ems.FindOrder("T-E1"), e2 = b.Ems.FindOrder("T-E2");
            Assert.Equal(e1.WaybillNo, b.Number("T-E1"));
            Assert.Equal(e2.WaybillNo, b.Number("T-E2"));
            Assert.Matches("^EA[0-9]{9}CN$", e1.WaybillNo);
            Assert.Equal("郑收货", e2.Fields["tcontactor"]);
            Assert.Equal(2, PreassignedNumResult.SuccessCount);
        }

        [Fact]
        public void SF_order_sent_again_takes_its_number_from_the_query()
        {
            b.Orders(Backend.Order("T-F1", "顺丰速运"));
            Assert.Equal("", Run(ExpressType.SF, "SF001", false));
            string first = b.Number("T-F1");
            Assert.False(string.IsNullOrEmpty(first));

            b.Sql("UPDATE yfp_order SET 快递单号 = '' WHERE 订单编号 = 'T-F1'");
            int issued = b.Sf.Issued.Count;
            Assert.Equal("", Run(ExpressType.SF, "SF001", false));
            Assert.Equal(first, b.Number("T-F1"));
            Assert.Equal(issued, b.Sf.Issued.Count);
        }

        [Fact]
        public void SF_mobile_written_with_its_country_code_reaches_the_courier_as_it_is()
        {
            b.Orders(Backend.Order("T-F4", "顺丰速运", "手机", "+8613900000009"));
            Assert.Equal("", Run(ExpressType.SF, "SF001", false));
            Assert.Equal("+8613900000009", b.Sf.FindOrder("T-F4").Fields["d_mobile"]);
            Assert.Equal(b.Sf.FindOrder("T-F4").WaybillNo, b.Number("T-F4"));
        }

        [Fact]
        public void SF_third_party_payment_bills_the_third_account()
        {
            b.Orders(Backend.Order("T-F3", "顺丰速运"));
            Assert.Equal("", Run(ExpressType.SF, "SF001", false, payMethod: "3"));
            Assert.Equal("7550000099", b.Sf.FindOrder("T-F3").Fields["j_custid"]);
            Assert.Equal("3", b.Sf.FindOrder("T-F3").Fields["pay_method"]);
        }

        [Fact]
        public void SF_order_whose_receiver_name_holds_an_ampersand_gets_its_number()
        {
            b.Orders(Backend.Order("T-F5", "顺丰速运", "收货人", "张三&李四"));
            Assert.Equal("", Run(ExpressType.SF, "SF001", false));
            Assert.Equal(b.Sf.FindOrder("T-F5").WaybillNo, b.Number("T-F5"));
        }

        [Fact]
        public void STO_online_applies_a_number_per_order_and_creates_the_orders()
        {
            Pool("368900000001");
            b.Orders(Backend.Order("T-O1", "申通快递"), Backend.Order("T-O2", "申通快递"));
            int issued = b.Sto.Issued.Count;
            Assert.Equal("", Run(ExpressType.ST, "ST001", false));

            Assert.Equal(issued + 2, b.Sto.Issued.Count);
            Assert.Equal(b.Sto.FindOrder("T-O1").WaybillNo, b.Number("T-O1"));
            Assert.Equal(b.Sto.FindOrder("T-O2").WaybillNo, b.Number("T-O2"));
            Assert.Equal("sto_site", b.Sto.FindOrder("T-O1").Fields["sendsite"]);
            Assert.Equal(0, Convert.ToInt32(b.Query("SELECT 状态 FROM yfp_localnum WHERE 单号 = '368900000001'").Rows[0][0]));
        }

        [Fact]
        public void STO_local_pool_first_serves_from_the_pool_when_it_holds_enough()
        {
            Pool("368900000011", "368900000012", "368900000013");
            b.Orders(Backend.Order("T-P1", "申通快递"), Backend.Order("T-P2", "申通快递"));
            int issued = b.Sto.Issued.Count;
            Assert.Equal("", Run(ExpressType.ST, "ST001", true));

            Assert.Equal(issued, b.Sto.Issued.Count);
            Assert.Equal("368900000011", b.Number("T-P1"));
            Assert.Equal("368900000012", b.Number("T-P2"));
            Assert.Equal("368900000011", b.Sto.FindOrder("T-P1").WaybillNo);
            DataTable pool = b.Query("SELECT 单号, 状态, 订单编号 FROM yfp_localnum WHERE express = 'ST001' ORDER BY 单号");
            Assert.Equal(new[] { "T-P1", "T-P2", "" }, pool.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["订单编号"])));
        }

        [Fact]
        public void STO_local_pool_short_applies_only_the_rest()
        {
            Pool("368900000021");
            b.Orders(Backend.Order("T-Q1", "申通快递"), Backend.Order("T-Q2", "申通快递"), Backend.Order("T-Q3", "申通快递"));
            int issued = b.Sto.Issued.Count;
            Assert.Equal("", Run(ExpressType.ST, "ST001", true));

            Assert.Equal(issued + 2, b.Sto.Issued.Count);
            string[] numbers = { b.Number("T-Q1"), b.Number("T-Q2"), b.Number("T-Q3") };
            Assert.Equal(3, numbers.Distinct().Count(n => !string.IsNullOrEmpty(n)));
            Assert.Contains("368900000021", numbers);
            Assert.All(numbers, n => Assert.Contains(n, b.Sto.Orders.Select(o => o.WaybillNo)));
            Assert.Equal(0, b.Query("SELECT * FROM yfp_localnum WHERE express = 'ST001' AND 状态 = 0").Rows.Count);
        }

        /// <summary>
        /// The Taobao gateway of YZ (【云栈】): the Taobao stand-in where appSettings TaobaoRouterUrl points, with its seed's
        /// app, whose keys the YZ001 row holds.
        /// </summary>
        static RouterServer Taobao()
        {
            int port = new Uri(System.Configuration.ConfigurationManager.AppSettings["TaobaoRouterUrl"]).Port;
            return new RouterServer(port, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaobaoRouter.seed.json")));
        }

        /// <summary>The waybill number the gateway holds for an order code (trade_order_list).</summary>
        static string Waybill(RouterServer taobao, string code)
        {
            lock (taobao.State)
                return taobao.State["waybills"].Cast<JObject>().Where(w => JArray.Parse((string)w["trade_id"]).Any(c => (string)c == code))
                    .Select(w => (string)w["waybill_code"]).Single();
        }

        [Fact]
        public void YZ_online_gets_a_waybill_per_order_from_the_gateway_and_saves_it_with_its_short_address()
        {
            b.Orders(Backend.Order("T-Y1", "【云栈】中通快递", "子订单编号", "S-Y1"), Backend.Order("T-Y2", "【云栈】中通快递", "淘系", "0", "县", "朝阳区"));
            using (RouterServer taobao = Taobao())
            {
                Assert.Equal("", Run(ExpressType.YZ, "YZ001", false));
                Assert.Matches("^ZTO[0-9]+$", b.Number("T-Y1"));
                Assert.Equal(Waybill(taobao, "S-Y1"), b.Number("T-Y1"));
                Assert.Equal(Waybill(taobao, "T-Y2"), b.Number("T-Y2"));
            }
            Assert.Equal(new[] { "北京市 东城区", "北京市 朝阳区" }, b.Query("SELECT 大头笔 FROM yfp_order WHERE 订单编号 IN ('T-Y1', 'T-Y2') ORDER BY 订单编号").Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal(2, PreassignedNumResult.SuccessCount);
        }

        [Fact]
        public void YZ_local_pool_first_reports_the_pool_numbers_to_the_gateway_and_marks_them_used()
        {
            b.Sql("DELETE FROM yfp_localnum WHERE express = 'YZ001'");
            foreach (string n in new[] { "530000000091", "530000000092", "530000000093" }) b.Sql("INSERT INTO yfp_localnum (express, 单号) VALUES ('YZ001', @p0)", n);
            b.Orders(Backend.Order("T-Z1", "【云栈】中通快递", "子订单编号", "S-Z1"), Backend.Order("T-Z2", "【云栈】中通快递", "淘系", "0"));
            using (RouterServer taobao = Taobao())
            {
                Assert.Equal("", Run(ExpressType.YZ, "YZ001", true));
                Assert.Equal("530000000091", Waybill(taobao, "S-Z1"));
                Assert.Equal("530000000092", Waybill(taobao, "T-Z2"));
            }
            Assert.Equal("530000000091", b.Number("T-Z1"));
            Assert.Equal("530000000092", b.Number("T-Z2"));
            DataTable pool = b.Query("SELECT 订单编号 FROM yfp_localnum WHERE express = 'YZ001' ORDER BY 单号");
            Assert.Equal(new[] { "T-Z1", "T-Z2", "" }, pool.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])));
        }

        [Fact]
        public void ZJS_rows_the_courier_refuses_are_not_saved()
        {
            b.Orders(Backend.Order("T-J1", "宅急送"), Backend.Order("T-J2", "宅急送"));
            b.Zjs.Clients["zjs_client"] = new[] { "zjs_secret", "another_signature" };
            try
            {
                Assert.Equal("", Run(ExpressType.ZJS, "ZJS001", false));
            }
            finally
            {
                b.Zjs.Clients["zjs_client"] = new[] { "zjs_secret", "zjs_signature" };
            }
            Assert.Equal("", b.Number("T-J1"));
            Assert.Null(b.Zjs.FindOrder("T-J1"));
        }

        [Fact]
        public void Order_fields_the_courier_needs_are_checked_before_any_request()
        {
            b.Orders(Backend.Order("T-K1", "圆通速递", "手机", "12345", "电话", ""), Backend.Order("T-K2", "圆通速递", "收货人", ""));
            int issued = b.Yto.Issued.Count;
            string err = Run(ExpressType.YTO, "YTO001", false);
            Assert.Contains("订单编号：T-K1订单中存在收件人手机格式不正确！", err);
            Assert.Contains("订单编号：T-K2订单中存在收货人为空！", err);
            Assert.Equal(issued, b.Yto.Issued.Count);
        }

        [Fact]
        public void Sql_keyword_check_sees_capitals_and_keywords_beside_punctuation_but_not_inside_words()
        {
            RegexParameterHelper helper = new RegexParameterHelper();
            Assert.True(helper.CheckSqlInjection("1 OR 1=1"));
            Assert.True(helper.CheckSqlInjection("1/**/or/**/1=1"));
            Assert.False(helper.CheckSqlInjection("Order 12 brandname"));
        }

        [Fact]
        public void Digests_are_the_couriers_formats()
        {
            string xml = "<tporder><orderid>X1</orderid></tporder>";
            byte[] md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(xml + "key"));
            string hex = BitConverter.ToString(md5).Replace("-", "").ToLower();
            Assert.Equal(Convert.ToBase64String(md5).Replace("+", "%2B"), Encryption.Md5Base64(xml + "key", "UTF-8"));
            Assert.Equal(Convert.ToBase64String(md5), Encryption.Md5Base64_HTKY(xml + "key", "utf-8"));

            string token = Encryption.GetVerifyData("flag", "pwd", "sign", "<RequestOrder/>");
            string whole = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("0000flag<RequestOrder/>pwdsign0000"))).Replace("-", "").ToLower();
            Assert.Equal("0000" + whole.Substring(7, 21) + "0000", token);
            Assert.Equal(29, token.Length);
            Assert.Equal(hex, Encryption.MD5(xml + "key"));
        }
    }
}
