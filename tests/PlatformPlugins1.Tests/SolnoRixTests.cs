using System;
using System.IO;
using System.Linq;
using DangdangApi;
using Xunit;

namespace PlatformPlugins1.Tests
{
    /// <summary>SolnoRix (Dangdang) run by the host against stubs/DangdangApi.</summary>
    public class SolnoRixTests
    {
        const string Shop = "DDT";
        const string Platform = "当当";

        public SolnoRixTests()
        {
            Env.Reset();
            Env.Dd.State = State();
        }

        static StateDangdang State()
        {
            StateDangdang s = new StateDangdang();
            s.Shops.Add(new ShopDangdang { AppKey = "DDKEY", Secret = "ddsecret", Session = "ddsession" });
            s.Items.Add(new ItemDangdang { ItemID = "6001", OuterItemID = "BOOK", ItemName = "算法导论", MarketPrice = 128, UnitPrice = 99, StockCount = 40 });
            s.Items.Add(new ItemDangdang
            {
                ItemID = "6002", OuterItemID = "MUG", ItemName = "陶瓷杯", MarketPrice = 39, UnitPrice = 29,
                Skus = { new SkuDangdang { SubItemID = "600201", OuterItemID = "MUG-RED", SpecialAttribute = "颜色:红", StockCount = 12, UnitPrice = 29 },
                         new SkuDangdang { SubItemID = "600202", OuterItemID = "MUG-BLUE", SpecialAttribute = "颜色:蓝", StockCount = 7, UnitPrice = 29 } }
            });
            s.Orders.Add(Order("D1", "101", 20));
            s.Orders.Add(Order("D2", "101", 5));
            s.Orders[1].Items.Add(new OrderItemDangdang { ItemID = "6002", OuterItemID = "MUG-RED", ItemName = "陶瓷杯", MarketPrice = 39, UnitPrice = 29, OrderCount = 2 });
            s.Orders.Add(Order("D3", "300", 4));
            s.Orders.Add(Order("D4", "100", 3));
            s.Orders.Add(Order("OLD", "101", 24 * 6));
            return s;
        }

        static OrderDangdang Order(string id, string state, double hoursAgo)
        {
            return new OrderDangdang
            {
                OrderID = id, OrderState = state, OrderTime = Env.Ago(hoursAgo), PayTime = Env.Ago(hoursAgo), ConsigneeName = "王五",
                Province = "北京", City = "北京市", Area = "海淀区", Addr = "中关村大街1号", Postcode = "100080", Mobile = "13900000001",
                Postage = 5, GoodsMoney = 99,
                Items = { new OrderItemDangdang { ItemID = "6001", OuterItemID = "BOOK", ItemName = "算法导论", MarketPrice = 128, UnitPrice = 99 } }
            };
        }

        static void Row(string op, string cls, string method, string secret = "ddsecret")
        {
            Env.Shop(Platform, Shop, op, "SolnoRix.dll", cls, method, "DDKEY", secret, "ddsession");
        }

        [Fact]
        public void SyncOrders_DownloadsTheWindowsOrdersWithTheirDetail()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            Assert.Equal(new[] { "D1:101", "D2:101", "D3:300", "D4:100" }, Env.Column(
                "SELECT CONCAT(订单编号, ':', JSON_VALUE(数据, '$.订单状态')) FROM T接口_订单中转表 WHERE 主帐号 = @p0 ORDER BY 订单编号", Env.Account));
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'D2'", Env.Account)[0];
            Assert.Equal("104.00", Env.Value(order, "买家实际支付金额"));
            Assert.Equal("2", Env.Value(order, "宝贝种类"));
            Assert.Equal("北京 北京市 海淀区 中关村大街1号(100080)", Env.Value(order, "收货地址"));
            Assert.Equal(new[] { "BOOK", "MUG-RED" }, Env.Column(
                "SELECT JSON_VALUE(数据, '$.外部系统编号') FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'D2' ORDER BY ID", Env.Account));
        }

        [Fact]
        public void SyncOrders_SendsTheRequestsOfTheRetryFileAgain()
        {
            // A list request that failed in an earlier run: the week of order OLD.
            string old = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");
            string retry = Path.Combine(Env.Files(Platform, Shop, "订单下载"), "订单下载_use.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(retry));
            File.WriteAllText(retry, "app_key=DDKEY&secrets=ddsecret&session=ddsession&method=dangdang.orders.list.get&osd=" + old + "&oed=" + old + "&pageSize=20&p=1\r\n");
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            Assert.Contains("OLD", Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.Equal("", File.ReadAllText(retry));
        }

        [Fact]
        public void Delivery_ReportsTheWaybillOfOrdersWaitingForShipment()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "D1", "顺丰速运", "SF001");
            Env.Waybill(Platform, Shop, "W2", "D3", "顺丰速运", "SF003");
            Env.Waybill(Platform, Shop, "W3", "D4", "顺丰速运", "SF004");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W2:已发货:2", "W3:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            OrderDangdang shipped = Env.Dd.State.Orders.Single(o => o.OrderID == "D1");
            Assert.Equal("300", shipped.OrderState);
            Assert.Equal("SF001", shipped.SendOrderID);
            Assert.Equal("100", Env.Dd.State.Orders.Single(o => o.OrderID == "D4").OrderState);
            string report = Directory.GetFiles(Env.Files(Platform, Shop, "订单发货"), "deliveryReport.xml", SearchOption.AllDirectories).Single();
            Assert.Contains("<logisticsOrderID>SF001</logisticsOrderID>", File.ReadAllText(report, System.Text.Encoding.GetEncoding("gb2312")));
        }

        [Fact]
        public void ItemSync_KeepsItemsAndTheirSkus()
        {
            Row("同步商品", "Item", "GetItems");
            Env.Run("同步商品", Shop);

            Assert.Equal(new[] { "BOOK:1:40", "MUG-BLUE:0:7", "MUG-RED:0:12" }, Env.Column(
                "SELECT CONCAT(条形码, ':', 是否主产品, ':', 平台库存) FROM T接口_网店产品 WHERE 主帐号 = @p0 ORDER BY 条形码", Env.Account));
        }

        [Fact]
        public void StockSync_PublishesStockAndZeroForItemsTakenOffSale()
        {
            Row("上下架", "AutoUpDownFrame", "UpdateUpDownInfo");
            Env.Exec("INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 图片库存) VALUES " +
                     "(@p0, @p1, @p2, 'BOOK', '6001', '6001', '25'), (@p0, @p1, @p2, 'MUG-RED', '6002', '6002', '0')", Env.Account, Platform, Shop);
            Env.Run("上下架", Shop);

            Assert.Equal(25, Env.Dd.State.Items[0].StockCount);
            Assert.Equal(0, Env.Dd.State.Items[1].Skus[0].StockCount);
            Assert.Equal(new[] { "25:更新成功", "0:更新成功" }, Env.Column("SELECT CONCAT(上次更新数量, ':', 操作结果) FROM T接口_网店产品 WHERE 主帐号 = @p0 ORDER BY ID", Env.Account));
        }

        [Fact]
        public void StockSync_AFailedPushKeepsTheLastPushedQuantity()
        {
            Row("上下架", "AutoUpDownFrame", "UpdateUpDownInfo");
            // MUG-GREEN is not on the shop yet: the push fails, and the next pass must push 8 again.
            Env.Exec("INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 图片库存, 上次更新数量) VALUES " +
                     "(@p0, @p1, @p2, 'MUG-GREEN', '6002', '6002', '8', '5')", Env.Account, Platform, Shop);
            Env.Run("上下架", Shop);

            Assert.Equal("5:软件产品，网店已不存在", Env.Column("SELECT CONCAT(上次更新数量, ':', 操作结果) FROM T接口_网店产品 WHERE 主帐号 = @p0", Env.Account)[0]);
        }

        [Fact]
        public void WrongSecret_SignIsRefusedAndStopsTheWorker()
        {
            int refused = Env.Dd.Refused;
            Row("同步订单", "Trade", "GetTrade", "wrongsecret");
            Env.Run("同步订单", Shop);

            Assert.Equal("失败|授权码填写错误,停止同步执行!", Env.Column("SELECT CONCAT(是否成功, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @p0", Env.Account)[0]);
            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Dd.Refused > refused);
        }
    }
}
