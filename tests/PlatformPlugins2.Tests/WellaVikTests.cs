using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DortaRo;
using Xunit;
using YouzanApi;

namespace PlatformPlugins2.Tests
{
    /// <summary>WellaVik (Youzan) run by the host against stubs/YouzanApi.</summary>
    public class WellaVikTests
    {
        const string Shop = "YZT";
        const string Platform = "有赞";

        public WellaVikTests()
        {
            Env.Reset();
            Env.Yz.State = State();
        }

        static StateYouzan State()
        {
            StateYouzan s = new StateYouzan();
            s.Apps.Add(new AppYouzan { AppId = "YZAPP", Secret = "yzsecret" });
            s.Express.Add(new ExpressYouzan { Id = 7, Name = "顺丰速运" });
            s.Express.Add(new ExpressYouzan { Id = 3, Name = "中通速递" });
            // 53 trades of the last hours (two pages of 50), one of last week.
            for (int i = 1; i <= 53; i++)
                s.Trades.Add(Trade("Y" + i.ToString("00"), 1 + i * 0.5, new OrderYouzan { SkuId = "88", NumIid = "5001", Title = "帆布鞋", Num = 2, Price = 99.5m, OuterSkuId = "SHOE-40" }));
            s.Trades[1].Orders.Add(new OrderYouzan { NumIid = "5002", Title = "鞋垫", Price = 10m, OuterItemId = "PAD" });
            s.Trades[2].Status = "WAIT_BUYER_CONFIRM_GOODS";
            s.Trades[3].Status = "WAIT_BUYER_PAY";
            s.Trades.Add(Trade("OLD", 24 * 7, new OrderYouzan { SkuId = "88", NumIid = "5001", Title = "帆布鞋", Price = 99.5m }));
            return s;
        }

        static TradeYouzan Trade(string tid, double hoursAgo, OrderYouzan order)
        {
            return new TradeYouzan
            {
                Tid = tid, Created = Env.Ago(hoursAgo), PayTime = Env.Ago(hoursAgo), Payment = 209m, PostFee = 10m, BuyerMessage = "尽快发货",
                ReceiverName = "李四", ReceiverMobile = "13900000002", ReceiverState = "浙江省", ReceiverCity = "杭州市", ReceiverDistrict = "西湖区",
                ReceiverAddress = "文三路100号", ReceiverZip = "310012", Orders = { order }
            };
        }

        static void Row(string op, string cls, string method, string secret = "yzsecret")
        {
            Env.Shop(Platform, Shop, op, "WellaVik.dll", cls, method, new[] { "YZAPP", secret });
        }

        [Fact]
        public void SyncOrders_ReadsEveryPageOfTheWindowWithItems()
        {
            Row("同步订单", "Trade", "GetTrade");
            Env.Run("同步订单", Shop);

            List<string> orders = Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Shop);
            Assert.Equal(Enumerable.Range(1, 53).Select(i => "Y" + i.ToString("00")), orders);
            string order = Env.Column("SELECT 数据 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'Y02'", Env.Account)[0];
            Assert.Equal("219.00", Env.Value(order, "总金额"));
            Assert.Equal("浙江省 杭州市 西湖区 文三路100号(310012)", Env.Value(order, "收货地址"));
            // the SKU's outer id, or the item's when the SKU has none
            Assert.Equal(new[] { "SHOE-40", "PAD" }, Env.Column("SELECT JSON_VALUE(数据, '$.外部系统编号') FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = 'Y02' ORDER BY ID", Env.Account));
            Assert.StartsWith("成功", Env.Column("SELECT 是否成功 FROM T接口_执行结果日志 WHERE 主帐号 = @p0 AND 功能 = '同步订单'", Env.Account)[0]);
        }

        [Fact]
        public void Delivery_ShipsOnlyTradesWaitingForIt()
        {
            Row("批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill(Platform, Shop, "W1", "Y01", "顺丰速运", "SF001");
            Env.Waybill(Platform, Shop, "W2", "Y02", "不存在快递", "XX002");
            Env.Waybill(Platform, Shop, "W3", "Y03", "顺丰速运", "SF003");
            Env.Waybill(Platform, Shop, "W4", "Y04", "中通快递", "ZT004");
            Env.Run("批量发货", Shop);

            Assert.Equal(new[] { "W1:已发货:1", "W2:发货失败:3", "W3:已发货:2", "W4:发货失败:3" }, Env.Column(
                "SELECT CONCAT(w.系统编号, ':', w.发货状态, ':', l.结果代码) FROM T接口_待发货快递单 w JOIN T接口_发货日志 l ON l.主帐号 = w.主帐号 AND l.系统编号 = w.系统编号 " +
                "WHERE w.主帐号 = @p0 ORDER BY w.系统编号", Env.Account));
            TradeYouzan shipped = Env.Yz.State.Trades.Single(t => t.Tid == "Y01");
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", shipped.Status);
            Assert.Equal("7", shipped.OutStype);
            Assert.Equal("SF001", shipped.OutSid);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", Env.Yz.State.Trades.Single(t => t.Tid == "Y02").Status);
            Assert.Equal("WAIT_BUYER_PAY", Env.Yz.State.Trades.Single(t => t.Tid == "Y04").Status);
        }

        [Fact]
        public void WrongSecret_IsRefusedAndStopsTheWorker()
        {
            int refused = Env.Yz.Refused;
            Row("同步订单", "Trade", "GetTrade", "wrongsecret");
            Env.Run("同步订单", Shop);

            Assert.Equal("失败|授权码填写错误,停止同步执行!", Env.Column("SELECT CONCAT(是否成功, '|', 执行结果) FROM T接口_执行结果日志 WHERE 主帐号 = @p0", Env.Account)[0]);
            Assert.Equal(0, Env.Count("SELECT COUNT(*) FROM T接口_订单中转表 WHERE 主帐号 = @p0", Env.Account));
            Assert.True(Env.Yz.Refused > refused);
        }

        /// <summary>The trade download called in process, as the engine (订单守护) and the manual screens join it.</summary>
        static WellaVik.Trade Trade()
        {
            return new WellaVik.Trade { path = Env.Dir + "\\UserData\\" };
        }

        [Fact]
        public void GuardAndSingleOrder_ListOnlyOrOneTradeWithItems()
        {
            Row("订单守护", "Trade", "GetTrade");
            // the engine writes the page range of each split into the row before the call
            DataRow row = Env.TaskRow(Shop, "订单守护");
            row["开始页码"] = "1";
            row["结束页码"] = "2";
            Trade_Result result;
            DataSet guard = Trade().GetTrade(row, out result, "g1", "WAIT_SELLER_SEND_GOODS", true);
            Assert.True(string.IsNullOrEmpty(result.errmsg));
            Assert.Equal(51, guard.Tables[0].Rows.Count);
            Assert.Empty(guard.Tables[1].Rows.Cast<DataRow>());

            DataSet one = Trade().GetTradeClient(Env.TaskRow(Shop, "订单守护"), "c1", "", "Y02", "");
            Assert.Equal("Y02", one.Tables[0].Rows.Cast<DataRow>().Single()["订单编号"]);
            Assert.Equal(new[] { "帆布鞋", "鞋垫" }, one.Tables[1].Rows.Cast<DataRow>().Select(r => r["标题"].ToString()));
            Assert.Empty(Trade().GetTradeClient(Env.TaskRow(Shop, "订单守护"), "c2", "", "NOPE", "").Tables[0].Rows.Cast<DataRow>());
        }

        [Fact]
        public void UnansweredDetail_GoesToTheRetryFileAndIsFetchedOnTheNextRun()
        {
            Row("订单守护", "Trade", "GetTrade");
            DataRow row = Env.TaskRow(Shop, "订单守护");
            WellaVik.Trade trade = Trade();
            trade.Set(row, "订单下载", "r1");
            string retry = trade.filepath_base + "订单明细";
            StateYouzan state = Env.Yz.State;
            Env.Yz.Stop();
            try
            {
                // the detail call as GetSingleTrade makes it, with no platform answering
                Dictionary<string, string> req = WellaVik.Init.InitSystemPara(new Dictionary<string, string> { { "app_id", "YZAPP" }, { "method", "kdt.trade.get" }, { "tid", "Y05" } });
                string url;
                Assert.Contains("超时", WellaVik.JsonRestClient.RetryApi(req, "", "kdt.trade.get", 2, "yzsecret", trade.filename, retry, "tid", out url));
            }
            finally
            {
                Env.Yz = new ServerYouzan(8761, state);
                Env.Yz.Start();
            }
            Assert.Equal("Y05", File.ReadAllText((retry + "_use.txt").Replace('\\', '/')).Trim());

            // the next run reads the file (and empties it) before its own list: Y05 comes with the window's trades
            Trade_Result result;
            DataSet ds = Trade().GetTrade(row, out result, "r2", "WAIT_BUYER_PAY", false);
            Assert.Equal(new[] { "Y04", "Y05" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["订单编号"].ToString()).OrderBy(t => t));
            Assert.Equal("", File.ReadAllText((retry + "_use.txt").Replace('\\', '/')));
        }
    }
}
