using System.Collections.Generic;
using System.Linq;
using EcshopApi;
using Xunit;

namespace PlatformPlugins2.Tests
{
    /// <summary>PrisaRo (ECShop) run by the host against stubs/EcshopApi (the shop's URL is its key1).</summary>
    public class PrisaRoTests
    {
        const string Shop = "ECT";
        const string Platform = "ECShop";
        const string Url = "http://127.0.0.1:8764/api.php";

        public PrisaRoTests()
        {
            Env.Reset();
            Env.Ec.State = State();
        }

        static StateEcshop State()
        {
            StateEcshop s = new StateEcshop();
            s.Accounts.Add(new AccountEcshop { UserName = "ecuser", Password = "ecpass", Token = "ectoken" });
            // 23 orders of the last hours (two pages of 20), one of last week
            for (int i = 1; i <= 23; i++)
                s.Orders.Add(Order("E" + i.ToString("00"), 1 + i * 0.5, new OrderGoodsEcshop { GoodsId = "31", GoodsName = "羊毛围巾", GoodsSn = "SCARF", ProductId = "301", ProductSn = "SCARF-RED", GoodsAttr = "颜色:红", GoodsNumber = 2, GoodsPrice = 60m }));
            s.Orders[1].Goods.Add(new OrderGoodsEcshop { GoodsId = "32", GoodsName = "手套", GoodsSn = "GLOVE", GoodsPrice = 30m });
            s.Orders[2].ShippingStatus = "1";
            s.Orders[3].PayStatus = "0";
            s.Orders.Add(Order("EOLD", 24 * 7, new OrderGoodsEcshop { GoodsId = "32", GoodsName = "手套", GoodsSn = "GLOVE", GoodsPrice = 30m }));
            s.Goods.Add(new GoodsEcshop { GoodsId = "31", GoodsSn = "SCARF", GoodsName = "羊毛围巾", ShopPrice = 60m, MarketPrice = 80m, LastUpdate = Env.Ago(5), GoodsNumber = 12,
                Products = { new ProductEcshop { ProductId = "301", ProductSn = "SCARF-RED", GoodsAttr = "颜色:红", ProductNumber = 7 }, new ProductEcshop { ProductId = "302", ProductSn = "SCARF-BLU", GoodsAttr = "颜色:蓝", ProductNumber = 5 } } });
            s.Goods.Add(new GoodsEcshop { GoodsId = "32", GoodsSn = "GLOVE", GoodsName = "手套", ShopPrice = 30m, LastUpdate = Env.Ago(6), GoodsNumber = 20 });
            s.Goods.Add(new GoodsEcshop { GoodsId = "33", GoodsSn = "HAT", GoodsName = "帽子", ShopPrice = 40m, LastUpdate = Env.Ago(24 * 30), GoodsNumber = 3 });
            return s;
        }

        static OrderEcshop Order(string sn, double hoursAgo, OrderGoodsEcshop goods)
        {
            OrderEcshop o = new OrderEcshop
            {
                OrderSn = sn, UserName = "ecbuyer", Consignee = "孙八", Province = "江苏省", City = "南京市", District = "玄武区", Address = "中山路1号", Zipcode = "210000",
                Mobile = "13300000008", Postscript = "放门卫", BestTime = "工作日", ShippingName = "顺丰速运", AddTime = Env.Ago(hoursAgo), ConfirmTime = Env.Ago(hoursAgo),
                PayTime = Env.Ago(hoursAgo), ShippingFee = 8m, Preferential = 3m, Goods = { goods }
            };
            o.GoodsAmount = goods.GoodsPrice * goods.GoodsNumber;
            return o;
        }

        static void Row(string op, string cls, string method, string token = "ectoken")
        {
            Env.Shop(Platform, Shop, op, "PrisaRo.dll", cls, method, new[] { Url, "ecpass", token, "ecuser" });
        }

        [Fact]
        public void SyncOrders_ReadsEveryPageOfTheWindow()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            Assert.Equal(Enumerable.Range(1, 23).Select(i => "E" + i.ToString("00")), Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Shop));
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'E02'", Env.Account)[0];
            // goods 120 + fee 8 - preferential 3
            Assert.Equal("125.00", Env.Value(order, "买家实际支付金额"));
            Assert.Equal("已确认已付款", Env.Value(order, "订单状态"));
            Assert.Equal("已发货", Env.Value(Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'E03'", Env.Account)[0], "订单状态"));
            // a product's code, or the goods' own without products
            Assert.Equal(new[] { "SCARF-RED:2", "GLOVE:1" }, Env.Column("SELECT CONCAT(JSON_VALUE(数据, '$.外部系统编号'), ':', JSON_VALUE(数据, '$.购买数量')) " +
                "FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'E02' ORDER BY ID", Env.Account));
        }

        [Fact]
        public void SyncOrders_CountsTheGoodsOfAllLines()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            // E02: 2 scarves and 1 pair of gloves
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'E02'", Env.Account)[0];
            Assert.Equal(new[] { "3", "2" }, new[] { Env.Value(order, "宝贝总数量"), Env.Value(order, "宝贝种类") });
        }

        [Fact]
        public void Delivery_ShipsPaidOrders()
        {
            int refused = Env.Ec.Refused;
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "E01", "顺丰速运", "SF001");
            Env.Waybill(Platform, Shop, "W3", "E03", "顺丰速运", "SF003");
            Env.Waybill(Platform, Shop, "W4", "E04", "顺丰速运", "SF004");
            Env.Waybill(Platform, Shop, "W9", "E99", "顺丰速运", "SF009");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W3:发货失败:3", "W4:发货失败:3", "W9:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            OrderEcshop shipped = Env.Ec.State.Orders.Single(o => o.OrderSn == "E01");
            Assert.Equal("1", shipped.ShippingStatus);
            Assert.Equal("SF001", shipped.InvoiceNo);
            Assert.Equal("0", Env.Ec.State.Orders.Single(o => o.OrderSn == "E04").ShippingStatus);
            // the credential check before each waybill passes (it sends the shop's password)
            Assert.Equal(refused, Env.Ec.Refused);
        }

        [Fact]
        public void ItemSync_KeepsOneProductPerProductOrGoods()
        {
            Row("同步商品", "Item", "GetItems");
            Env.Run("同步商品", Shop);

            Assert.Equal(new[] { "GLOVE:32:1:20", "SCARF-BLU:31:0:5", "SCARF-RED:31:0:7" }, Env.Column(
                "SELECT CONCAT(条形码, ':', 商品id, ':', 是否主产品, ':', 平台库存) FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 条形码", Env.Account, Shop));
        }

        [Fact]
        public void UpDown_SetsTheStockAndTheSaleState()
        {
            Row("上下架", "AutoUpDownFrame", "UpdateUpDownInfo");
            Env.Exec("INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 是否主产品, 图片库存) VALUES " +
                     "(@p0, @p1, @p2, 'GLOVE', '32', 'GLOVE', '1', '0'), (@p0, @p1, @p2, 'SCARF-BLU', '31', 'SCARF', '0', '9'), (@p0, @p1, @p2, 'NOPE', '99', 'NOPE', '1', '4')",
                     Env.Account, Platform, Shop);
            Env.Run("上下架", Shop);

            GoodsEcshop glove = Env.Ec.State.Goods.Single(g => g.GoodsId == "32"), scarf = Env.Ec.State.Goods.Single(g => g.GoodsId == "31");
            Assert.Equal(new[] { 0, 0 }, new[] { glove.GoodsNumber, glove.IsOnSale });
            Assert.Equal(new[] { 9, 1 }, new[] { scarf.Products[1].ProductNumber, scarf.IsOnSale });
            Assert.Equal(new[] { "GLOVE:产品下架成功", "NOPE:更新主商品出错： update_goods_number 接口方法;产品上架失败", "SCARF-BLU:产品上架成功" }, Env.Column(
                "SELECT CONCAT(条形码, ':', 操作结果) FROM T接口_网店产品 WHERE 主帐号 = @p0 ORDER BY 条形码", Env.Account));
        }

        [Fact]
        public void WrongToken_IsRefused()
        {
            int refused = Env.Ec.Refused;
            Row("同步订单", "Trade", "GetTrade", "wrongtoken");
            Env.Run("同步订单", Shop);

            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Ec.Refused > refused);
        }
    }
}
