using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Couriers;
using MeldeNix;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Waybill2.Tests
{
    /// <summary>
    /// The courier plug-ins as the dialog joins them: ExpressFactory creates the plug-in for the chosen courier,
    /// IsValidateCaptcha takes the WT_USR_T2014_02 row, ExecAssignedNum the orders (print flavour, WT_USR_T2014_04).
    /// </summary>
    [Collection("waybill2")]
    public class CourierTests
    {
        readonly Backend b;

        public CourierTests(Backend backend)
        {
            b = backend;
            AppConfiger.Type = FormType.ZENDAZO2_Print;
        }

        string Run(ExpressType type, string objname, bool localFirst, string[] orders)
        {
            IExpressPreassigned plugin = ExpressFactory.GetTrackingNums(type);
            Assert.NotNull(plugin);
            string err;
            Assert.True(plugin.IsValidateCaptcha(b.CourierRow(objname), out err), err);
            PreassignedNumResult.SuccessCount = 0;
            PreassignedNumResult.ResultTable = new DataTable();
            plugin.ExecAssignedNum(b.OrdersFor(orders), "1", "1", "1", localFirst, objname, out err);
            return err;
        }

        /// <summary>Each order has the number the courier recorded for it.</summary>
        void Saved(CourierServer courier, params string[] orders)
        {
            foreach (string o in orders)
            {
                CourierOrder c = courier.FindOrder(o);
                Assert.True(c != null, courier.Name + " has no order " + o);
                Assert.Equal(c.WaybillNo, b.Number(o));
            }
            Assert.Equal(orders.Length, orders.Select(b.Number).Distinct().Count());
        }

        [Fact]
        public void Factory_creates_each_courier_and_its_account_check_needs_every_account_field()
        {
            var couriers = new[]
            {
                new { Type = ExpressType.HTKY, Class = "GallaRa.HTKYPreassignedNum", Row = "HTKY001", Needs = new[] { "name", "pwd" } },
                new { Type = ExpressType.ZTO, Class = "QuariRia.ZTOPreassignedNum", Row = "ZTO001", Needs = new[] { "name", "pwd" } },
                new { Type = ExpressType.YD, Class = "BelsaRa.YDPreassignedNum", Row = "YD001", Needs = new[] { "name", "pwd" } },
                new { Type = ExpressType.JD, Class = "VelsaLio.JDPreassignedNum", Row = "JD001", Needs = new[] { "name", "pwd", "pwd2", "pwd3" } },
                new { Type = ExpressType.TTKDEX, Class = "DraraVan.TTKDEXPreassignedNum", Row = "TTKDEX001", Needs = new[] { "name", "pwd", "name4" } },
            };
            foreach (var c in couriers)
            {
                IExpressPreassigned plugin = ExpressFactory.GetTrackingNums(c.Type);
                Assert.Equal(c.Class, plugin.GetType().FullName);
                string err;
                Assert.True(plugin.IsValidateCaptcha(b.CourierRow(c.Row), out err), err);
                foreach (string field in c.Needs)
                {
                    DataRow row = b.CourierRow(c.Row);
                    row[field] = "";
                    Assert.False(plugin.IsValidateCaptcha(row, out err), c.Row + " without " + field);
                    Assert.Equal("请检查配送方式的热敏账号与授权码设置是否正确", err);
                }
                Assert.False(plugin.IsValidateCaptcha(null, out err));
                Assert.Equal("请检查物流公司是否配置", err);
            }
        }

        [Fact]
        public void HTKY_gets_numbers_with_the_sorting_details_and_saves_them()
        {
            string[] orders = b.Orders("百世汇通", Backend.Order("U-H1"), Backend.Order("U-H2", "收货人", "郑收货", "省", "上海", "市", "上海市", "县", "黄浦区"));
            Assert.Equal("", Run(ExpressType.HTKY, "HTKY001", false, orders));

            Saved(b.Htky, orders);
            Assert.Equal("郑收货", b.Htky.FindOrder("U-H2").Fields["receiveMan"]);
            Assert.Equal("周发货", b.Htky.FindOrder("U-H1").Fields["sendMan"]);
            Assert.Equal(2, PreassignedNumResult.SuccessCount);
        }

        [Fact]
        public void HTKY_sorting_details_and_YD_label_fields_are_saved_and_handed_back()
        {
            string[] orders = b.Orders("百世汇通", Backend.Order("U-L1"));
            Assert.Equal("", Run(ExpressType.HTKY, "HTKY001", false, orders));
            DataRow saved = b.Query("SELECT * FROM yfp_order WHERE 订单编号 = 'U-L1'").Rows[0];
            Assert.Equal(new object[] { "北京市-东城区", "北京集包", "深圳市网点" }, new[] { saved["大头笔"], saved["集包地"], saved["发件地"] });
            Assert.Equal("深圳市网点", PreassignedNumResult.ResultTable.Rows[0]["发件地"]);

            orders = b.Orders("韵达快递", Backend.Order("U-L2"));
            Assert.Equal("", Run(ExpressType.YD, "YD001", false, orders));
            string no = b.Number("U-L2");
            saved = b.Query("SELECT * FROM yfp_order WHERE 订单编号 = 'U-L2'").Rows[0];
            Assert.Equal(new object[] { "YD|" + no + "|北京市", "北京分拨中心", no }, new[] { saved["二维码信息"], saved["集包地"], saved["韵达运单编号"] });
            Assert.Equal("YD|" + no + "|北京市", PreassignedNumResult.ResultTable.Rows[0]["二维码信息"]);
        }

        [Fact]
        public void ZTO_online_applies_the_numbers_and_submits_the_orders_twenty_a_batch()
        {
            string[] orders = b.Orders("中通快递", Backend.Many("Z", 21));
            int issued = b.Zto.Issued.Count, batches = b.Zto.Batches.Count;
            Assert.Equal("", Run(ExpressType.ZTO, "ZTO001", false, orders));

            Assert.Equal(issued + 21, b.Zto.Issued.Count);
            Assert.Equal(new[] { 20, 1 }, b.Zto.Batches.Skip(batches));
            Saved(b.Zto, orders);
            JObject receiver = JObject.Parse(b.Zto.FindOrder("U-Z001").Fields["receiver"]);
            Assert.Equal("吴收货", (string)receiver["name"]);
            Assert.Equal("北京,北京市,东城区", (string)receiver["city"]);
            Assert.Equal(2, JArray.Parse(b.Zto.FindOrder("U-Z021").Fields["items"]).Count);
            Assert.Equal(21, PreassignedNumResult.SuccessCount);
        }

        [Fact]
        public void ZTO_local_pool_first_serves_from_the_pool_when_it_holds_enough()
        {
            b.Pool("ZTO001", "730000000011", "730000000012", "730000000013");
            string[] orders = b.Orders("中通快递", Backend.Order("U-P1"), Backend.Order("U-P2", "买家地址", "长安街\"9号\"院"));
            int issued = b.Zto.Issued.Count;
            Assert.Equal("", Run(ExpressType.ZTO, "ZTO001", true, orders));
            Assert.Equal("长安街\"9号\"院", (string)JObject.Parse(b.Zto.FindOrder("U-P2").Fields["receiver"])["address"]);

            Assert.Equal(issued, b.Zto.Issued.Count);
            Assert.Equal("730000000011", b.Number("U-P1"));
            Assert.Equal("730000000012", b.Number("U-P2"));
            Saved(b.Zto, orders);
            DataTable pool = b.Query("SELECT 状态, 订单编号 FROM yfp_localnum WHERE express = 'ZTO001' ORDER BY 单号");
            Assert.Equal(new[] { "1U-P1", "1U-P2", "0" }, pool.Rows.Cast<DataRow>().Select(r => r[0] + Convert.ToString(r[1])));
        }

        [Fact]
        public void ZTO_local_pool_short_applies_only_the_rest_after_the_last_number()
        {
            b.Pool("ZTO001", "730000000021");
            string[] orders = b.Orders("中通快递", Backend.Order("U-Q1"), Backend.Order("U-Q2"), Backend.Order("U-Q3"));
            int issued = b.Zto.Issued.Count;
            Assert.Equal("", Run(ExpressType.ZTO, "ZTO001", true, orders));

            Assert.Equal(issued + 2, b.Zto.Issued.Count);
            Assert.Equal("730000000021", b.Zto.LastNos.Last());
            Saved(b.Zto, orders);
            Assert.Contains("730000000021", orders.Select(b.Number));
            Assert.Equal(0, b.Query("SELECT * FROM yfp_localnum WHERE express = 'ZTO001' AND 状态 = 0").Rows.Count);
        }

        [Fact]
        public void YD_gets_numbers_and_saves_those_whose_label_data_reads_as_XML()
        {
            string[] orders = b.Orders("韵达快递", Backend.Order("U-D1"), Backend.Order("U-D2", "市", "天津市", "省", "天津"));
            Assert.Equal("", Run(ExpressType.YD, "YD001", false, orders));

            Saved(b.Yd, orders);
            Assert.Equal("天津,天津市,东城区,", b.Yd.FindOrder("U-D2").Fields["receiver/city"]);
            Assert.Equal(2, PreassignedNumResult.SuccessCount);
        }

        [Fact]
        public void YD_sends_a_hundred_orders_a_request()
        {
            string[] orders = b.Orders("韵达快递", Backend.Many("B", 101));
            int batches = b.Yd.Batches.Count;
            Assert.Equal("", Run(ExpressType.YD, "YD001", false, orders));

            Assert.Equal(new[] { 100, 1 }, b.Yd.Batches.Skip(batches));
            Saved(b.Yd, orders);
            Assert.Equal(101, PreassignedNumResult.SuccessCount);
        }

        [Fact]
        public void JD_gets_numbers_sends_each_order_and_saves_the_ones_sent()
        {
            string[] orders = b.Orders("京东快递", Backend.Order("U-J1", "外部平台编号", "8800123|★"),
                Backend.Order("U-J2", "交易状态", "11", "其他备注", "58.00"));
            Assert.Equal("", Run(ExpressType.JD, "JD001", false, orders));

            Saved(b.Jd, orders);
            Assert.Equal("8800123", b.Jd.FindOrder("U-J1").Fields["thrOrderId"]);
            Assert.Equal("0010001", b.Jd.FindOrder("U-J1").Fields["salePlat"]);
            Assert.Equal("0", b.Jd.FindOrder("U-J1").Fields["collectionValue"]);
            Assert.Equal("58.00", b.Jd.FindOrder("U-J2").Fields["collectionMoney"]);
            Assert.Equal("1", b.Jd.FindOrder("U-J2").Fields["collectionValue"]);
        }

        [Fact]
        public void TTKDEX_local_pool_first_takes_the_pool_and_asks_the_courier_only_for_the_rest()
        {
            b.Pool("TTKDEX001", "660000000011", "660000000012");
            string[] orders = b.Orders("天天快递", Backend.Order("U-T1"), Backend.Order("U-T2"));
            int issued = b.Ttkdex.Issued.Count;
            Assert.Equal("", Run(ExpressType.TTKDEX, "TTKDEX001", true, orders));
            Assert.Equal(issued, b.Ttkdex.Issued.Count);
            Assert.Equal(new[] { "660000000011", "660000000012" }, orders.Select(b.Number));
            Saved(b.Ttkdex, orders);

            b.Pool("TTKDEX001", "660000000021");
            orders = b.Orders("天天快递", Backend.Order("U-T3"), Backend.Order("U-T4"), Backend.Order("U-T5"));
            Assert.Equal("", Run(ExpressType.TTKDEX, "TTKDEX001", true, orders));
            Assert.Equal(issued + 2, b.Ttkdex.Issued.Count);
            Saved(b.Ttkdex, orders);
            Assert.Contains("660000000021", orders.Select(b.Number));
        }

        [Fact]
        public void TTKDEX_pool_numbers_it_takes_are_marked_used()
        {
            b.Pool("TTKDEX001", "660000000031", "660000000032", "660000000033");
            string[] orders = b.Orders("天天快递", Backend.Order("U-M1"), Backend.Order("U-M2"));
            Assert.Equal("", Run(ExpressType.TTKDEX, "TTKDEX001", true, orders));
            DataTable pool = b.Query("SELECT 状态, 订单编号 FROM yfp_localnum WHERE express = 'TTKDEX001' ORDER BY 单号");
            Assert.Equal(new[] { "1U-M1", "1U-M2", "0" }, pool.Rows.Cast<DataRow>().Select(r => r[0] + Convert.ToString(r[1])));
        }

        [Fact]
        public void TTKDEX_uploads_an_address_with_an_ampersand_as_it_is_and_saves_the_number()
        {
            string[] orders = b.Orders("天天快递", Backend.Order("U-A1", "买家地址", "长江路8号A&B座", "发件人地址", "黄河路1号<仓库>"));
            Assert.Equal("", Run(ExpressType.TTKDEX, "TTKDEX001", false, orders));

            Saved(b.Ttkdex, orders);
            Assert.Equal("长江路8号A&B座", b.Ttkdex.FindOrder("U-A1").Fields["receiver/address"]);
            Assert.Equal("黄河路1号<仓库>", b.Ttkdex.FindOrder("U-A1").Fields["sender/address"]);
        }

        [Fact]
        public void TTKDEX_an_order_the_courier_refuses_leaves_the_orders_uploaded_before_it_saved()
        {
            // U-R2 takes from the pool a number the courier already gave to U-R0, so the courier refuses it.
            string[] first = b.Orders("天天快递", Backend.Order("U-R0"));
            Assert.Equal("", Run(ExpressType.TTKDEX, "TTKDEX001", false, first));
            b.Pool("TTKDEX001", "660000000041", b.Number("U-R0"), "660000000043");
            try
            {
                string[] orders = b.Orders("天天快递", Backend.Order("U-R1"), Backend.Order("U-R2"), Backend.Order("U-R3", "快递单号", "660000000049"));
                Assert.Equal("", Run(ExpressType.TTKDEX, "TTKDEX001", true, orders));

                Saved(b.Ttkdex, "U-R1");
                Assert.Equal("660000000041", b.Number("U-R1"));
                Assert.Equal("", b.Number("U-R2"));
                Assert.Equal("660000000049", b.Number("U-R3"));
                Assert.Null(b.Ttkdex.FindOrder("U-R2"));
                Assert.Null(b.Ttkdex.FindOrder("U-R3"));
                Assert.Equal(1, PreassignedNumResult.SuccessCount);
            }
            finally
            {
                b.Pool("TTKDEX001");
            }
        }

        [Fact]
        public void A_request_whose_digest_the_courier_refuses_saves_nothing()
        {
            string htkyKey = b.Htky.Partners["htky_partner"], ztoKey = b.Zto.Partners["zto_partner"], ydKey = b.Yd.Partners["yd_partner"];
            string[] jd = b.Jd.Apps["jd_app_key"];
            string ttKey = b.Ttkdex.PartnerKey;
            b.Htky.Partners["htky_partner"] = "other";
            b.Zto.Partners["zto_partner"] = "other";
            b.Yd.Partners["yd_partner"] = "other";
            b.Jd.Apps["jd_app_key"] = new[] { "other", jd[1], jd[2] };
            b.Ttkdex.PartnerKey = "other";
            try
            {
                var runs = new[]
                {
                    new { Type = ExpressType.HTKY, Row = "HTKY001", Name = "百世汇通", Courier = (CourierServer)b.Htky },
                    new { Type = ExpressType.ZTO, Row = "ZTO001", Name = "中通快递", Courier = (CourierServer)b.Zto },
                    new { Type = ExpressType.YD, Row = "YD001", Name = "韵达快递", Courier = (CourierServer)b.Yd },
                    new { Type = ExpressType.JD, Row = "JD001", Name = "京东快递", Courier = (CourierServer)b.Jd },
                    new { Type = ExpressType.TTKDEX, Row = "TTKDEX001", Name = "天天快递", Courier = (CourierServer)b.Ttkdex },
                };
                foreach (var r in runs)
                {
                    string[] orders = b.Orders(r.Name, Backend.Order("U-X1"), Backend.Order("U-X2"));
                    int refused = r.Courier.Refused;
                    Run(r.Type, r.Row, false, orders);
                    Assert.True(r.Courier.Refused > refused, r.Courier.Name + " was not asked with a wrong digest");
                    Assert.Equal(new[] { "", "" }, orders.Select(b.Number));
                    Assert.Null(r.Courier.FindOrder("U-X1"));
                    Assert.Equal(0, PreassignedNumResult.SuccessCount);
                }
            }
            finally
            {
                b.Htky.Partners["htky_partner"] = htkyKey;
                b.Zto.Partners["zto_partner"] = ztoKey;
                b.Yd.Partners["yd_partner"] = ydKey;
                b.Jd.Apps["jd_app_key"] = jd;
                b.Ttkdex.PartnerKey = ttKey;
            }
        }

        [Fact]
        public void Order_fields_a_courier_needs_are_checked_before_any_request()
        {
            string[] orders = b.Orders("中通快递", Backend.Order("U-K1", "寄件人县", ""), Backend.Order("U-K2", "手机", "12345", "电话", ""));
            int issued = b.Zto.Issued.Count;
            string err = Run(ExpressType.ZTO, "ZTO001", false, orders);
            Assert.Contains("订单编号：U-K1请在店铺设置中将【测试店】店铺的发件省市设置为区/县一级!", err);
            Assert.Contains("订单编号：U-K2订单中存在收件人手机格式不正确！", err);
            Assert.Equal(issued, b.Zto.Issued.Count);

            orders = b.Orders("京东快递", Backend.Order("U-K3", "收货人", new string('收', 26)));
            issued = b.Jd.Issued.Count;
            err = Run(ExpressType.JD, "JD001", false, orders);
            Assert.Equal("订单编号：U-K3订单中存在收货人超过25个字符！", err);
            Assert.Equal(issued, b.Jd.Issued.Count);
        }
    }
}
