using System.Data;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TaobaoPlugins.Tests
{
    /// <summary>The rules the jobs rest on: signatures, the credential check, paging, retry files, status checks before shipping.</summary>
    public class RuleTests
    {
        public RuleTests()
        {
            Env.Reset();
        }

        /// <summary>A wrong app secret breaks the router's MD5 signature, a wrong relay password the relay's centaur_sign:
        /// either way the request is refused and nothing is imported.</summary>
        [Theory]
        [InlineData("key2", "tbsecret-wrong-0123456789abcdef0", "Invalid signature")]
        [InlineData("主帐号密码", "wrongRelayPass16", "centaur_sign")]
        public void BadSignaturesAreRefused(string column, string value, string refusal)
        {
            Env.SetTask(Env.FenXiao, "同步订单", column, value);
            using (Env.StartRouter())
            {
                Env.RunHost("同步订单", Env.FenXiao);
            }
            Assert.Empty(Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0"));
            Assert.Contains(refusal, Env.Logs("淘宝分销", Env.FenXiao, "订单下载"));
        }

        /// <summary>
        /// With the shop's 建权 (permission) row switched on, the credentials are checked first: a valid session passes
        /// and switches the check off for these keys; an invalid one stops the job with 授权码填写错误.
        /// </summary>
        [Theory]
        [InlineData("6100a1b2c3d4e5f6session", true)]
        [InlineData("expired-session-0001", false)]
        public void TheCredentialCheckGuardsTheJob(string session, bool valid)
        {
            Env.SetTask(Env.FenXiao, "同步订单", "key3", session);
            Env.Exec(@"INSERT INTO T接口_建权 (主帐号, 对象, key1, key2, key3, 启用建权)
                       SELECT 主帐号, 店铺编号, key1, key2, key3, 1 FROM T接口_店铺任务表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 AND 操作类型 = '同步订单'",
                Env.Account, Env.FenXiao);
            DataRow run;
            using (Env.StartRouter())
            {
                run = Env.RunHost("同步订单", Env.FenXiao);
            }
            Assert.Equal(valid ? "0" : "1", Env.Column("SELECT 启用建权 FROM T接口_建权 WHERE 主帐号 = @p0").Single() == "True" ? "1" : "0");
            Assert.Equal(valid ? 2 : 0, Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0").Count);
            if (!valid) Assert.Contains("授权码填写错误", run["执行信息"].ToString() + run["执行结果"]);
        }

        /// <summary>45 more distribution orders make three pages of 20: every page is fetched, none twice.</summary>
        [Fact]
        public void EveryPageOfOrdersIsFetched()
        {
            JObject state = Env.Seed();
            JObject template = (JObject)state["fenxiao_orders"][0];
            for (int i = 0; i < 45; i++)
            {
                JObject order = (JObject)template.DeepClone();
                order["id"] = (7100000 + i).ToString();
                order["created"] = "2025-06-01 " + (12 + i / 60).ToString("00") + ":" + (i % 60).ToString("00") + ":00";
                ((JArray)state["fenxiao_orders"]).Add(order);
            }
            using (Env.StartRouter(state))
            {
                Env.RunHost("同步订单", Env.FenXiao);
            }
            Assert.Equal(47, Env.Column("SELECT DISTINCT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0").Count);
            Assert.Equal(47, Env.Column("SELECT 订单编号 FROM T接口_订单明细中转表 WHERE 主帐号 = @p0").Count);
        }

        /// <summary>
        /// An order whose detail failed before is named in the retry file 订单明细_use.txt: the next run fetches it even
        /// though it lies outside the window, and empties the file.
        /// </summary>
        [Fact]
        public void FailedOrdersInTheRetryFileAreFetchedAgain()
        {
            JObject state = Env.Seed();
            JObject old = (JObject)state["fenxiao_orders"][0].DeepClone();
            old["id"] = "7000999";
            old["created"] = "2025-05-20 10:00:00";
            ((JArray)state["fenxiao_orders"]).Add(old);
            string dir = Env.UserData("淘宝分销", Env.FenXiao, "订单下载");
            Directory.CreateDirectory(dir);
            string retry = Path.Combine(dir, "订单明细_use.txt");
            File.WriteAllText(retry, "7000999\r\n");
            using (Env.StartRouter(state))
            {
                Env.RunHost("同步订单", Env.FenXiao);
            }
            Assert.Contains("7000999", Env.Column("SELECT 订单编号 FROM T接口_订单中转表 WHERE 主帐号 = @p0"));
            Assert.Equal("", File.ReadAllText(retry).Trim());
        }
        /// <summary>
        /// Before shipping, the order's state is read from the platform: a line waiting for the seller's refund
        /// consent blocks the order unless 子订单退款 allows it; a finished order needs no shipping; neither reaches the
        /// send call.
        /// </summary>
        [Fact]
        public void OrderStateIsCheckedBeforeShipping()
        {
            JobTests.Pending(Env.Taobao, "S2", "3001002", "圆通速递", "YTO", "YT3002", "", "");
            JobTests.Pending(Env.Taobao, "S3", "3001003", "圆通速递", "YTO", "YT3003", "", "");
            using (TaobaoRouter.RouterServer router = Env.StartRouter())
            {
                Env.RunHost("批量发货", Env.Taobao);
                Assert.Empty(Env.StateOf(router, "shippings"));
            }
            Assert.Equal(new[] { "S2|发货失败|3", "S3|已发货|2" },
                Env.Column(@"SELECT CONCAT_WS('|', k.系统编号, k.发货状态, l.结果代码) FROM T接口_待发货快递单 k
                             JOIN T接口_发货日志 l ON l.主帐号 = k.主帐号 AND l.系统编号 = k.系统编号 WHERE k.主帐号 = @p0 ORDER BY k.系统编号"));

            Env.Exec("UPDATE T接口_待发货快递单 SET 发货状态 = '待发货', 子订单退款 = '1' WHERE 主帐号 = @p0 AND 系统编号 = 'S2'", Env.Account);
            using (TaobaoRouter.RouterServer router = Env.StartRouter())
            {
                Env.RunHost("批量发货", Env.Taobao);
                Assert.Equal("3001002", Env.StateOf(router, "shippings").Single().Value<string>("tid"));
            }
        }
    }
}
