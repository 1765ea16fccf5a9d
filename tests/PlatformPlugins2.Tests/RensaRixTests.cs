using System.Data;
using System.Linq;
using System.Reflection;
using DortaRo;
using IcbcMall;
using Xunit;

namespace PlatformPlugins2.Tests
{
    /// <summary>
    /// RensaRix (ICBC mall) run by the host against stubs/IcbcMall. The plug-in waits 30 s before each call it makes,
    /// so these runs take minutes.
    /// </summary>
    public class RensaRixTests
    {
        const string Shop = "ICT";
        const string Platform = "工商银行";

        public RensaRixTests()
        {
            Env.Reset();
            Env.Icbc.State = State();
        }

        static StateIcbc State()
        {
            StateIcbc s = new StateIcbc();
            s.Apps.Add(new AppIcbc { AppKey = "ICBCKEY", Secret = "icbcsecret+/=", AuthCode = "ICBCAUTH" });
            s.Companies.AddRange(new[] { "0000000605", "0000000612" });
            s.Orders.Add(Order("20001", 5, "02"));
            s.Orders[0].Discounts.Add(new DiscountIcbc { Type = "03", Amount = 6m });
            s.Orders[0].Products.Add(new OrderProductIcbc { ProductId = "10002", SkuId = "S2001", Code = "MUG", Name = "马克杯", Number = 2, Price = 25m });
            s.Orders.Add(Order("20002", 4, "03"));
            s.Orders.Add(Order("20003", 3, "02"));
            s.Orders.Add(Order("20009", 24 * 10, "02"));
            s.Products.Add(new ProductIcbc { ProductId = "10001", Name = "保温杯", Status = "05", Modified = Env.Ago(2), MerchantId = "CUP", MarketPrice = 99m, EmallPrice = 79m, Brand = "工银",
                Skus = { new SkuIcbc { SkuId = "S1001", MerchantId = "CUP-500", Storage = 40, Price = 79m }, new SkuIcbc { SkuId = "S1002", MerchantId = "CUP-750", Storage = 15, Price = 89m } } });
            s.Products.Add(new ProductIcbc { ProductId = "10002", Name = "马克杯", Status = "04", Modified = Env.Ago(3), MerchantId = "MUG", MarketPrice = 39m, EmallPrice = 25m,
                Skus = { new SkuIcbc { SkuId = "S2001", MerchantId = "MUG", Storage = 8, Price = 25m } } });
            s.Products.Add(new ProductIcbc { ProductId = "10003", Name = "旧款杯", Status = "05", Modified = Env.Ago(24 * 30), MerchantId = "OLD",
                Skus = { new SkuIcbc { SkuId = "S3001", MerchantId = "OLD", Storage = 1 } } });
            return s;
        }

        static OrderIcbc Order(string id, double hoursAgo, string status)
        {
            return new OrderIcbc
            {
                OrderId = id, Status = status, Created = Env.Ago(hoursAgo), PayTime = Env.Ago(hoursAgo), BuyerId = "icbcbuyer", BuyerRemark = "工作日送",
                CouponAmount = 5m, CreditAmount = 2m, Freight = 10m, PayAmount = 120m, ConsigneeName = "钱七", Province = "北京", City = "北京市", District = "西城区",
                Zipcode = "100032", Address = "复兴门内大街55号", Mobile = "13800000007",
                Products = { new OrderProductIcbc { ProductId = "10001", SkuId = "S1001", Code = "CUP-500", Name = "保温杯", Number = 1, Price = 79m } }
            };
        }

        static void Row(string op, string cls, string method)
        {
            Env.Shop(Platform, Shop, op, "RensaRix.dll", cls, method, new[] { "ICBCKEY", "icbcsecret+/=", "ICBCAUTH" });
        }

        [Fact]
        public void SyncOrders_ReadsTheWindowInOneListAndOneDetailCall()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop, 400);

            Assert.Equal(new[] { "20001", "20002", "20003" }, Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Shop));
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = '20001'", Env.Account)[0];
            // paid 120 + credit 2; coupon 5 + credit 2 borne by the platform; merchant discount (type 03) 6
            Assert.Equal("122", Env.Value(order, "买家实际支付金额"));
            Assert.Equal("7", Env.Value(order, "平台承担优惠"));
            Assert.Equal("6", Env.Value(order, "整单优惠"));
            Assert.Equal(new[] { "CUP-500:1", "MUG:2" }, Env.Column("SELECT CONCAT(JSON_VALUE(数据, '$.外部系统编号'), ':', JSON_VALUE(数据, '$.购买数量')) " +
                "FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = '20001' ORDER BY 1", Env.Account));
        }

        [Fact]
        public void Delivery_ShipsOrdersWaitingWithAKnownCourier()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "20001", "顺丰快递", "SF001");
            Env.Waybill(Platform, Shop, "W2", "20002", "顺丰快递", "SF002");
            Env.Waybill(Platform, Shop, "W3", "20003", "顺丰速运", "SF003");
            Env.Run("批量发货", Shop, 400);

            Assert.Equal(new[] { "W1:已发货:1", "W2:已发货:2", "W3:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            OrderIcbc shipped = Env.Icbc.State.Orders.Single(o => o.OrderId == "20001");
            Assert.Equal("03", shipped.Status);
            Assert.Equal("0000000605", shipped.LogisticsCompany);
            Assert.Equal("SF001", shipped.ShippingCode);
            Assert.Equal("02", Env.Icbc.State.Orders.Single(o => o.OrderId == "20003").Status);
        }

        [Fact]
        public void ItemSync_KeepsTheProductsWaitingAndListed()
        {
            Row("同步商品", "Item", "GetItems");
            Env.Run("同步商品", Shop, 400);

            Assert.Equal(new[] { "CUP:10001:S1001:55:已上架", "MUG:10002:S2001:8:待上架" }, Env.Column(
                "SELECT CONCAT(条形码, ':', 商品id, ':', 商品数字id, ':', 平台库存, ':', 产品状态) FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 条形码", Env.Account, Shop));
        }

        [Fact]
        public void SkuStock_SetsTheStockAndRefusesAWrongSecret()
        {
            // as the manual stock screen calls it: ItemInit, then UpItemSku per product row
            Row("同步商品", "Item", "GetItems");
            DataRow shop = Env.TaskRow(Shop, "同步商品");
            DataTable goods = new DataTable();
            foreach (string c in new[] { "商品数字id", "条形码", "图片库存" }) goods.Columns.Add(c);
            goods.Rows.Add("S1002", "CUP-750", "33");
            EdbDataCheck frame = Env.Plugin("RensaRix.dll", "AutoUpDownFrame");
            frame.GetType().GetMethod("ItemInit").Invoke(frame, new object[] { shop, "s1" });
            MethodInfo upItemSku = frame.GetType().GetMethod("UpItemSku");
            Assert.Equal("库存更新成功！", upItemSku.Invoke(frame, new object[] { goods.Rows[0], "" }));
            Assert.Equal(33, Env.Icbc.State.Products[0].Skus[1].Storage);

            int refused = Env.Icbc.Refused;
            shop["key2"] = "wrong";
            frame.GetType().GetMethod("ItemInit").Invoke(frame, new object[] { shop, "s2" });
            goods.Rows[0]["图片库存"] = "0";
            Assert.StartsWith("工商银行权限检查异常:授权码填写错误", (string)upItemSku.Invoke(frame, new object[] { goods.Rows[0], "" }));
            Assert.Equal(33, Env.Icbc.State.Products[0].Skus[1].Storage);
            Assert.True(Env.Icbc.Refused > refused);
        }
    }
}
