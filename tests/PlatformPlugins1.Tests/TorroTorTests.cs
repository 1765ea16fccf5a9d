using System.Collections.Generic;
using System.Linq;
using Api1688;
using Xunit;

namespace PlatformPlugins1.Tests
{
    /// <summary>TorroTor (1688) run by the host against stubs/Api1688.</summary>
    public class TorroTorTests
    {
        const string Shop = "ALT";
        const string Platform = "阿里巴巴";

        public TorroTorTests()
        {
            Env.Reset();
            Env.Ali.State = State();
        }

        static State1688 State()
        {
            State1688 s = new State1688();
            s.Apps.Add(new App1688 { AppKey = "ALIKEY", AppSecret = "alisecret", RefreshToken = "alirefresh", MemberId = "seller-t" });
            s.Companies.Add(new Company1688 { Id = "1", Name = "顺丰速运" });
            s.Companies.Add(new Company1688 { Id = "3", Name = "中通快递" });
            s.Offers.Add(new Offer1688
            {
                OfferId = "5101", Subject = "纯棉T恤", MemberId = "seller-t",
                Skus = { new SkuGroup1688 { Fid = "3216", Value = "白色", Children = {
                    new Sku1688 { SpecId = "sp-m", CargoNumber = "TS-M", Fid = "450", Value = "M", Price = 2900, CanBookCount = 120 },
                    new Sku1688 { SpecId = "sp-l", CargoNumber = "TS-L", Fid = "450", Value = "L", Price = 2900, CanBookCount = 80 } } } }
            });
            s.Offers.Add(new Offer1688
            {
                OfferId = "5102", Subject = "帆布包", MemberId = "seller-t", Barcode = "6901234567892",
                Skus = { new SkuGroup1688 { Fid = "3216", Value = "米色", Children = { new Sku1688 { SpecId = "sp-bag", CargoNumber = "BAG", Price = 4500, CanBookCount = 35 } } } }
            });
            // 22 orders of the last hours (two pages of 20), one of last week.
            for (int i = 1; i <= 22; i++)
                s.Orders.Add(Order("A" + i.ToString("00"), 1 + i * 0.5, new Entry1688 { Id = "A" + i + "-1", SourceId = "5101", SpecId = "sp-m", ProductName = "纯棉T恤 M", Price = 2900, Quantity = 2 }));
            s.Orders[1].Entries.Add(new Entry1688 { Id = "A2-2", SourceId = "5102", SpecId = "sp-bag", ProductName = "帆布包", Price = 4500 });
            s.Orders[2].Status = s.Orders[2].Entries[0].EntryStatus = "waitbuyerreceive";
            s.Orders.Add(Order("OLD", 24 * 7, new Entry1688 { Id = "OLD-1", SourceId = "5101", SpecId = "sp-l", Price = 2900 }));
            return s;
        }

        static Order1688 Order(string id, double hoursAgo, Entry1688 entry)
        {
            return new Order1688
            {
                Id = id, GmtCreate = Env.Ago(hoursAgo), GmtPayment = Env.Ago(hoursAgo), BuyerMemberId = "buyer-" + id, ToFullName = "张三",
                ToArea = "浙江省 杭州市 西湖区 文三路100号", ToPost = "310012", ToMobile = "13800000001", SumPayment = 5800, SumProductPayment = 5800,
                Entries = { entry }
            };
        }

        static void Row(string op, string cls, string method, string secret = "alisecret")
        {
            Env.Shop(Platform, Shop, op, "TorroTor.dll", cls, method, "ALIKEY", secret, "alirefresh", "seller-t");
        }

        [Fact]
        public void SyncOrders_ReadsEveryPageOfTheWindowWithSkuCodes()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            List<string> orders = Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Shop);
            Assert.Equal(Enumerable.Range(1, 22).Select(i => "A" + i.ToString("00")), orders);
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'A02'", Env.Account)[0];
            Assert.Equal("58.0000", Env.Value(order, "买家实际支付金额"));
            Assert.Equal("浙江省", Env.Value(order, "收货人省份"));
            // The SKU's cargo number, or the offer's barcode when it has one.
            Assert.Equal(new[] { "TS-M", "6901234567892" }, Env.Column("SELECT JSON_VALUE(数据, '$.外部系统编号') FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'A02' ORDER BY ID", Env.Account));
            Assert.StartsWith("成功", Env.Column("SELECT 是否成功 FROM T接口_执行结果日志 WHERE 主帐号 = @p0 AND 功能 = '同步订单'", Env.Account)[0]);
        }

        [Fact]
        public void Delivery_ShipsWaitingOrdersOfflineOrWithoutLogistics()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "A01", "顺丰速运", "SF001");
            Env.Waybill(Platform, Shop, "W2", "A02", "不存在快递", "XX002");
            Env.Waybill(Platform, Shop, "W3", "A03", "顺丰速运", "SF003");
            Env.Waybill(Platform, Shop, "W4", "A04", "虚拟发货", "");
            // an order the platform does not know
            Env.Waybill(Platform, Shop, "W5", "A99", "顺丰速运", "SF099");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W2:发货失败:3", "W3:已发货:2", "W4:已发货:1", "W5:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            Order1688 shipped = Env.Ali.State.Orders.Single(o => o.Id == "A01");
            Assert.Equal("waitbuyerreceive", shipped.Status);
            Assert.Equal("1", shipped.LogisticsCompanyId);
            Assert.Equal("SF001", shipped.LogisticsBillNo);
            Assert.Equal("waitsellersend", Env.Ali.State.Orders.Single(o => o.Id == "A02").Status);
            Order1688 dummy = Env.Ali.State.Orders.Single(o => o.Id == "A04");
            Assert.Equal("waitbuyerreceive", dummy.Status);
            Assert.Null(dummy.LogisticsBillNo);
        }

        [Fact]
        public void Delivery_FailsAPartialShipmentOfASubOrderTheOrderLacksAndShipsTheNext()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "A01", "顺丰速运", "SF001");
            Env.Exec("UPDATE T接口_待发货快递单 SET 是否子订单发货 = '是', 子订单列表 = 'A2-1' WHERE 主帐号 = @p0 AND 系统编号 = 'W1'", Env.Account);
            Env.Waybill(Platform, Shop, "W2", "A05", "顺丰速运", "SF005");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:发货失败", "W2:已发货" }, Env.Column(
                "SELECT CONCAT(系统编号, ':', 发货状态) FROM T接口_待发货快递单 WHERE 主帐号 = @p0 ORDER BY 系统编号", Env.Account));
            Assert.Equal("waitsellersend", Env.Ali.State.Orders.Single(o => o.Id == "A01").Status);
        }

        [Fact]
        public void DeliveryGuard_ShipsAFailedWaybillAgain()
        {
            Row("发货守护", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W2", "A02", "中通快递", "ZT002", "发货失败");
            Env.Run("发货守护", Shop);

            Assert.Equal("已发货", Env.Column("SELECT 发货状态 FROM T接口_待发货快递单 WHERE 主帐号 = @p0 AND 系统编号 = 'W2'", Env.Account)[0]);
            Order1688 order = Env.Ali.State.Orders.Single(o => o.Id == "A02");
            Assert.Equal("waitbuyerreceive", order.Status);
            Assert.Equal("ZT002", order.LogisticsBillNo);
            Assert.All(order.Entries, e => Assert.Equal("waitbuyerreceive", e.EntryStatus));
        }

        [Fact]
        public void ItemSync_KeepsOneProductPerSku()
        {
            Row("同步商品", "Item", "GetItems");
            Env.Run("同步商品", Shop);

            Assert.Equal(new[] { "BAG:5102:sp-bag:35", "TS-L:5101:sp-l:80", "TS-M:5101:sp-m:120" }, Env.Column(
                "SELECT CONCAT(条形码, ':', 商品id, ':', 商品属性, ':', 平台库存) FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 条形码", Env.Account, Shop));
        }

        [Fact]
        public void StockSync_SetsTheStockToPublish()
        {
            Row("上下架", "AutoUpDownFrame", "UpdateUpDownInfo");
            Env.Exec("INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 商品属性, 图片库存) VALUES " +
                     "(@p0, @p1, @p2, 'TS-M', '5101', '5101', 'sp-m', '100'), (@p0, @p1, @p2, 'TS-L', '5101', '5101', 'sp-l', '95')", Env.Account, Platform, Shop);
            Env.Run("上下架", Shop);

            Assert.Equal(new[] { 100, 95 }, Env.Ali.State.Offers[0].Skus[0].Children.Select(c => c.CanBookCount));
            Assert.Equal(new[] { "库存更新成功", "库存更新成功" }, Env.Column("SELECT 操作结果 FROM T接口_网店产品 WHERE 主帐号 = @p0 ORDER BY ID", Env.Account));
        }

        [Fact]
        public void WrongSecret_IsRefusedAndStopsTheWorker()
        {
            int refused = Env.Ali.Refused;
            Row("同步订单", "Trade", "GetTrade", "wrongsecret");
            Env.Run("同步订单", Shop);

            Assert.Equal("失败|授权码填写错误,停止同步执行!", Env.Column("SELECT CONCAT(是否成功, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @p0", Env.Account)[0]);
            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Ali.Refused > refused);
        }
    }
}
