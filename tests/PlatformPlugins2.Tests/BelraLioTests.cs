using System.Collections.Generic;
using System.Linq;
using MeilishuoApi;
using Xunit;

namespace PlatformPlugins2.Tests
{
    /// <summary>BelraLio (Meilishuo) run by the host against stubs/MeilishuoApi.</summary>
    public class BelraLioTests
    {
        const string Shop = "MLT";
        const string Platform = "美丽说";

        public BelraLioTests()
        {
            Env.Reset();
            Env.Mls.State = State();
        }

        static StateMeilishuo State()
        {
            StateMeilishuo s = new StateMeilishuo();
            s.Vcodes.Add("MLSVCODE");
            s.Vcodes.Add("OTHERSHOP");
            s.ExpressCodes.AddRange(new[] { "shunfeng", "zhongtong" });
            // 83 orders of the last hours (two pages of 80), one of another shop
            for (int i = 1; i <= 83; i++)
                s.Orders.Add(Order("MLSVCODE", "M" + i.ToString("00"), 1 + i * 0.3));
            s.Orders[1].Goods.Add(new GoodsMeilishuo { GoodsTitle = "发夹", GoodsNo = "G2", GoodsCode = "CLIP", GoodNo = "CLIP-BK", Price = 5m, Prop = { { "颜色", "黑" } } });
            s.Orders[1].Service.Add("商家备注", "送小礼物");
            s.Orders[2].StatusText = "等待确认收货";
            s.Orders[3].RefundStatusText = "退款处理中";
            s.Orders.Add(Order("OTHERSHOP", "X01", 2));
            return s;
        }

        static OrderMeilishuo Order(string vcode, string id, double hoursAgo)
        {
            return new OrderMeilishuo
            {
                Vcode = vcode, OrderId = id, Ctime = Env.Ago(hoursAgo), PayTime = Env.Ago(hoursAgo), TotalPrice = 129m, ExpressPrice = 8m, Comment = "周末送",
                Nickname = "赵六", Postcode = "200030", Address = "上海市徐汇区漕溪北路1号", Phone = "13500000004", Province = "上海", City = "上海市", District = "徐汇区",
                Goods = { new GoodsMeilishuo { GoodsTitle = "连衣裙", GoodsNo = "G1", GoodsCode = "DRESS", GoodNo = "DRESS-S", Price = 121m, Prop = { { "颜色", "红" }, { "尺码", "S" } } } }
            };
        }

        static void Row(string op, string cls, string method, string vcode = "MLSVCODE")
        {
            Env.Shop(Platform, Shop, op, "BelraLio.dll", cls, method, new[] { "", vcode });
        }

        [Fact]
        public void SyncOrders_ReadsEveryPageFromPageZero()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            List<string> orders = Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Shop);
            Assert.Equal(Enumerable.Range(1, 83).Select(i => "M" + i.ToString("00")), orders);
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'M02'", Env.Account)[0];
            Assert.Equal("商家备注：送小礼物；客服备注：", Env.Value(order, "订单备注"));
            Assert.Equal("上海市徐汇区漕溪北路1号 (200030)", Env.Value(order, "收货地址"));
            Assert.Equal(new[] { "DRESS-S:DRESS:红;S", "CLIP-BK:CLIP:黑" }, Env.Column("SELECT CONCAT(JSON_VALUE(数据, '$.外部系统编号'), ':', JSON_VALUE(数据, '$.主编码'), ':', JSON_VALUE(数据, '$.商品属性')) " +
                "FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'M02' ORDER BY ID", Env.Account));
        }

        [Fact]
        public void Delivery_ShipsOrdersWaitingAndNotBeingRefunded()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "M01", "顺丰速运", "SF001", mlsCode: "shunfeng");
            Env.Waybill(Platform, Shop, "W3", "M03", "顺丰速运", "SF003", mlsCode: "shunfeng");
            Env.Waybill(Platform, Shop, "W4", "M04", "顺丰速运", "SF004", mlsCode: "shunfeng");
            Env.Waybill(Platform, Shop, "W9", "X01", "中通快递", "ZT009", mlsCode: "zhongtong");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W3:已发货:2", "W4:发货失败:3", "W9:发货失败:4" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            OrderMeilishuo shipped = Env.Mls.State.Orders.Single(o => o.OrderId == "M01");
            Assert.Equal("等待确认收货", shipped.StatusText);
            Assert.Equal("SF001", shipped.ExpressId);
            Assert.Equal("shunfeng", shipped.ExpressCompany);
            Assert.Equal("等待发货", Env.Mls.State.Orders.Single(o => o.OrderId == "M04").StatusText);
            Assert.Equal("等待发货", Env.Mls.State.Orders.Single(o => o.OrderId == "X01").StatusText);
        }

        [Fact]
        public void WrongVcode_IsRefused()
        {
            int refused = Env.Mls.Refused;
            Row("同步订单", "Trade", "GetTrade", "WRONG");
            Env.Run("同步订单", Shop);

            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Mls.Refused > refused);
        }
    }
}
