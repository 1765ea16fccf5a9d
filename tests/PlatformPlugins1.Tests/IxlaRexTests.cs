using System.IO;
using System.Linq;
using MogujieApi;
using Xunit;

namespace PlatformPlugins1.Tests
{
    /// <summary>IxlaRex (Mogujie) run by the host against stubs/MogujieApi.</summary>
    public class IxlaRexTests
    {
        const string Shop = "MGT";
        const string Platform = "蘑菇街";

        public IxlaRexTests()
        {
            Env.Reset();
            Env.Mgj.State = State();
        }

        static StateMogujie State()
        {
            StateMogujie s = new StateMogujie();
            s.Apps.Add(new AppMogujie { AppKey = "MGKEY", AppSecret = "mgsecret", AccessToken = "mgtoken" });
            // 12 trades of the last hours (two pages of 10), one of three days ago.
            for (int i = 1; i <= 12; i++)
                s.Trades.Add(Trade("T" + i.ToString("00"), i));
            s.Trades[3].ShipStatus = "SHIP_PREPARE";
            s.Trades.Add(Trade("OLD", 72));
            return s;
        }

        static TradeMogujie Trade(string tid, double hoursAgo)
        {
            return new TradeMogujie
            {
                Tid = tid, BuyerId = "buyer-" + tid, Created = Env.Ago(hoursAgo), PayTime = Env.Ago(hoursAgo), TotalTradeFee = 15900, GoodsDiscountFee = 1000,
                ReceiverName = "孙七", ReceiverMobile = "13700000001", ReceiverState = "湖北省", ReceiverCity = "武汉市", ReceiverDistrict = "洪山区", ReceiverAddress = "珞喻路1号",
                Orders = { new OrderMogujie { Oid = tid + "-1", Title = "连衣裙", SkuBn = "DRESS-RED-S", SkuProperties = "颜色:红色;尺码:S", SalePrice = 16900, DiscountFee = 1000 } }
            };
        }

        static void Row(string op, string cls, string method, string token = "mgtoken")
        {
            Env.Shop(Platform, Shop, op, "IxlaRex.dll", cls, method, "MGKEY", "mgsecret", token);
        }

        [Fact]
        public void SyncOrders_FollowsHasNextOverEveryPage()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            Assert.Equal(Enumerable.Range(1, 12).Select(i => "T" + i.ToString("00")), Env.Column(
                "SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 ORDER BY 订单编号", Env.Account));
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'T01'", Env.Account)[0];
            Assert.Equal("已付款", Env.Value(order, "订单状态"));
            Assert.Equal("159", Env.Value(order, "买家实际支付金额"));
            Assert.Equal("湖北省 武汉市 洪山区 珞喻路1号", Env.Value(order, "收货地址"));
            Assert.Equal("已发货", Env.Value(Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'T04'", Env.Account)[0], "订单状态"));
            Assert.Equal("DRESS-RED-S", Env.Column("SELECT JSON_VALUE(数据, '$.外部系统编号') FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'T01'", Env.Account)[0]);
        }

        [Fact]
        public void Delivery_SendsKnownCouriersOfUnshippedTradesOnly()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "T01", "顺丰速运", "SF001");
            Env.Waybill(Platform, Shop, "W2", "T02", "不存在快递", "XX002");
            Env.Waybill(Platform, Shop, "W3", "T03", "虚拟发货", "");
            Env.Waybill(Platform, Shop, "W4", "T04", "顺丰速运", "SF004");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W2:发货失败:3", "W3:发货失败:3", "W4:已发货:2" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            TradeMogujie shipped = Env.Mgj.State.Trades.Single(t => t.Tid == "T01");
            Assert.Equal("SHIP_PREPARE", shipped.ShipStatus);
            Assert.Equal("shunfeng", shipped.LogisticsName);
            Assert.Equal("SF001", shipped.LogisticsNo);
            Assert.Equal(new[] { "SHIP_NO", "SHIP_NO" }, Env.Mgj.State.Trades.Where(t => t.Tid == "T02" || t.Tid == "T03").Select(t => t.ShipStatus));
        }

        [Fact]
        public void Delivery_SendsEmsAsTheDomesticCourierNotEmsInternational()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "T01", "EMS", "EMS001");
            Env.Run("批量发货", Shop);

            Assert.Equal("已发货", Env.Column("SELECT 发货状态 FROM T接口_待发货快递单 WHERE 主帐号 = @p0 AND 系统编号 = 'W1'", Env.Account)[0]);
            Assert.Equal("ems", Env.Mgj.State.Trades.Single(t => t.Tid == "T01").LogisticsName);
        }

        [Fact]
        public void WrongToken_IsRefusedAndNothingIsDownloaded()
        {
            int refused = Env.Mgj.Refused;
            Row("同步订单", "Trade", "GetTrade", "expiredtoken");
            Env.Run("同步订单", Shop);

            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Mgj.Refused > refused);
            // The plug-in keeps the refusal (code 10007) in the job's *_use.txt file.
            string kept = Directory.GetFiles(Env.Files(Platform, Shop, "订单下载"), "*_use.txt", SearchOption.AllDirectories).Single();
            Assert.Contains("<code>10007</code>", File.ReadAllText(kept));
        }
    }
}
