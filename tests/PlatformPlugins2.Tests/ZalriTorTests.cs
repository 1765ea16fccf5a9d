using System.Collections.Generic;
using System.Linq;
using VipshopApi;
using Xunit;

namespace PlatformPlugins2.Tests
{
    /// <summary>ZalriTor (Vipshop JIT) run by the host against stubs/VipshopApi.</summary>
    public class ZalriTorTests
    {
        const string Shop = "VPT";
        const string Platform = "唯品会";

        public ZalriTorTests()
        {
            Env.Reset();
            Env.Vip.State = State();
        }

        static StateVipshop State()
        {
            StateVipshop s = new StateVipshop();
            s.Suppliers.Add(new SupplierVipshop { Sid = "VIPSID", Source = "vipsource" });
            s.Carriers.Add(new CarrierVipshop { Code = "1200000588", Name = "顺丰速运有限公司", ShortName = "顺丰速运" });
            s.Carriers.Add(new CarrierVipshop { Code = "1200000595", Name = "中通快递股份有限公司", ShortName = "中通快递" });
            s.Orders.Add(Order("V1", 5, new GoodVipshop { GoodSn = "TEE-M", GoodNo = "G100", GoodName = "T恤 M&L", Size = "M", Amount = 2, Price = 59m }));
            s.Orders.Add(Order("V2", 4, new GoodVipshop { GoodSn = "CAP", GoodNo = "G200", GoodName = "棒球帽", Amount = 1, Price = 39m },
                new GoodVipshop { GoodSn = "SOCK", GoodNo = "G300", GoodName = "袜子", Amount = 3, Price = 9.9m }));
            s.Orders.Add(Order("V3", 3, new GoodVipshop { GoodSn = "CAP", GoodNo = "G200", GoodName = "棒球帽", Price = 39m }));
            s.Orders[2].Stat = "22";
            s.Orders.Add(Order("V4", 2, new GoodVipshop { GoodSn = "CAP", GoodNo = "G200", GoodName = "棒球帽", Price = 39m }));
            s.Orders[3].Stat = "1";
            s.Orders.Add(Order("VOLD", 24 * 5, new GoodVipshop { GoodSn = "CAP", GoodNo = "G200", GoodName = "棒球帽", Price = 39m }));
            return s;
        }

        static OrderVipshop Order(string sn, double hoursAgo, params GoodVipshop[] goods)
        {
            OrderVipshop o = new OrderVipshop
            {
                OrderSn = sn, AddTime = Env.Ago(hoursAgo), Buyer = "王五 Wang", State = "广东省", City = "广州市", Address = "广东省.广州市.天河区.体育西路1号",
                Postcode = "510620", Mobile = "13600000003", Carriage = 10m, FavourableMoney = 5m, ExFavMoney = 2m
            };
            o.Goods.AddRange(goods);
            o.GoodsMoney = goods.Sum(g => g.Price * g.Amount);
            return o;
        }

        static void Row(string op, string cls, string method, string source = "vipsource", string batch = "0")
        {
            Env.Shop(Platform, Shop, op, "ZalriTor.dll", cls, method, new[] { "VIPSID", source }, batch);
        }

        [Fact]
        public void SyncOrders_ReadsTheWindowWithDecodedNamesAndGoods()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            Assert.Equal(new[] { "V1", "V2", "V3", "V4" }, Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Shop));
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'V2'", Env.Account)[0];
            Assert.Equal("王五 Wang", Env.Value(order, "收货人姓名"));
            Assert.Equal("天河区", Env.Value(order, "收货人地区"));
            // goods 68.7 + carriage 10 - 5 - 2
            Assert.Equal("71.700", Env.Value(order, "买家实际支付金额"));
            Assert.Equal(new[] { "CAP:1", "SOCK:3" }, Env.Column("SELECT CONCAT(JSON_VALUE(数据, '$.外部系统编号'), ':', JSON_VALUE(数据, '$.购买数量')) " +
                "FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'V2' ORDER BY 1", Env.Account));
            Assert.Equal("T恤 M&L", Env.Column("SELECT JSON_VALUE(数据, '$.标题') FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'V1'", Env.Account).Single());
        }

        [Fact]
        public void Delivery_ChecksTheStatBeforeShipping()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "V1", "顺丰速运", "SF001");
            Env.Waybill(Platform, Shop, "W3", "V3", "顺丰速运", "SF003");
            Env.Waybill(Platform, Shop, "W4", "V4", "顺丰速运", "SF004");
            Env.Waybill(Platform, Shop, "W5", "V2", "不存在快递", "XX005");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W3:已发货:2", "W4:发货失败:3", "W5:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            OrderVipshop shipped = Env.Vip.State.Orders.Single(o => o.OrderSn == "V1");
            Assert.Equal("22", shipped.Stat);
            Assert.Equal("1200000588", shipped.CarriersCode);
            Assert.Equal("SF001", shipped.Packages.Single().TransportNo);
            Assert.Equal("10", Env.Vip.State.Orders.Single(o => o.OrderSn == "V2").Stat);
        }

        [Fact]
        public void BatchDelivery_SplitsTheGoodsOverThePackagesOfAnOrder()
        {
            Row("批量发货", "DeliveryPiLiang", "DeliveryTradePL", batch: "1");
            // V2 in two packages, each with its own waybill (both rows ship it in one request), V1 with one of its two packages not ready
            Env.Waybill(Platform, Shop, "P1", "V2", "中通快递", "ZT001", subOrders: "CAP,1;SOCK,1", packages: "2", canPackages: "2");
            Env.Waybill(Platform, Shop, "P2", "V2", "中通快递", "ZT002", subOrders: "SOCK,2", packages: "2", canPackages: "2");
            Env.Waybill(Platform, Shop, "P3", "V1", "中通快递", "ZT003", subOrders: "TEE-M,1", packages: "2", canPackages: "1");
            Env.Run("批量发货", Shop);

            // P2 is checked after its order went out with P1: already shipped
            Assert.Equal(new[] { "P1:已发货:1", "P2:已发货:2", "P3:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            OrderVipshop shipped = Env.Vip.State.Orders.Single(o => o.OrderSn == "V2");
            Assert.Equal("22", shipped.Stat);
            Assert.Equal(new[] { "ZT001 CAP:1,SOCK:1", "ZT002 SOCK:2" }, shipped.Packages.Select(p => p.TransportNo + " " + string.Join(",", p.Goods.Select(g => g.Key + ":" + g.Value))));
            Assert.Equal("10", Env.Vip.State.Orders.Single(o => o.OrderSn == "V1").Stat);
        }

        [Fact]
        public void BatchDelivery_ShipsWhenTwoCarriersMatchTheName()
        {
            // two short names contain 中通快递: the order list is built once, for the last of them
            Env.Vip.State.Carriers.Add(new CarrierVipshop { Code = "1200000596", Name = "中通快运有限公司", ShortName = "中通快递大件" });
            Row("批量发货", "DeliveryPiLiang", "DeliveryTradePL", batch: "1");
            Env.Waybill(Platform, Shop, "P1", "V2", "中通快递", "ZT001", subOrders: "CAP,1;SOCK,1", packages: "2", canPackages: "2");
            Env.Waybill(Platform, Shop, "P2", "V2", "中通快递", "ZT002", subOrders: "SOCK,2", packages: "2", canPackages: "2");
            Env.Run("批量发货", Shop);

            OrderVipshop shipped = Env.Vip.State.Orders.Single(o => o.OrderSn == "V2");
            Assert.Equal("22", shipped.Stat);
            Assert.Equal(new[] { "ZT001", "ZT002" }, shipped.Packages.Select(p => p.TransportNo));
        }

        [Fact]
        public void WrongSource_IsRefusedAndStopsTheWorker()
        {
            int refused = Env.Vip.Refused;
            Row("同步订单", "Trade", "GetTrade", "wrongsource");
            Env.Run("同步订单", Shop);

            Assert.Equal("失败|授权码填写错误,停止同步执行!", Env.Column("SELECT CONCAT(是否成功, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @p0", Env.Account)[0]);
            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Vip.Refused > refused);
        }
    }
}
