using System;
using System.Linq;
using System.Windows.Forms;
using bririTra;
using Xunit;

namespace SyncScreens.Tests
{
    /// <summary>The rules the sync jobs rest on: who may sync, which shops the server runs itself, refused keys, token age.</summary>
    public class RuleTests : ScreenTest
    {
        public RuleTests(ServerFixture server) : base(server) { }

        [Fact]
        public void A_user_without_the_order_sync_post_gets_no_shops()
        {
            Db.Exec("DELETE FROM demo000001.sync_right WHERE 用户 = 'demo'");
            GetOrder f = Open<GetOrder>("GetOrder");
            Assert.Equal("您没有 订单同步员 权限，不能执行同步订单操作！", Ui.Field<ToolStripLabel>(f, "tool3_lb_ShowMsg").Text);
            TreeView tv = Ui.Field<TreeView>(f, "ShopInfo_TV");
            Assert.True(tv.Nodes.Count == 0 || tv.Nodes[0].Nodes.Count == 0);
        }

        [Fact]
        public void A_shop_the_servers_engine_runs_itself_is_not_synced_from_the_screen()
        {
            // DortaRo's task row of this account and shop for this software version (2, wfp.exe's "version").
            Db.Exec("INSERT INTO wfp.T接口_店铺任务表 (主帐号, 平台类型, 店铺编号, 操作类型, 自动执行, 软件版本) VALUES ('demo00000', '淘宝', 'TB1', '同步订单', '1', '2')");
            try
            {
                GetOrder f = Open<GetOrder>("GetOrder");
                Tick(f, "ShopInfo_TV", "TB1");
                Ui.Click(f, "tool3_btn_LoadOrder");
                Assert.True(Ui.Pump(() => TabText(f, "TB1").Contains("服务器端正在执行同步订单")), TabText(f, "TB1"));
                Ui.Pump(2000);
                Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM demo000001.sync_trade_stage"));
            }
            finally
            {
                Db.Exec("DELETE FROM wfp.T接口_店铺任务表 WHERE 主帐号 = 'demo00000' AND 店铺编号 = 'TB1'");
            }
        }

        [Fact]
        public void A_refused_session_stops_the_shops_sync_and_is_logged()
        {
            Db.Exec("UPDATE demo000001.sync_shop SET key3 = 'expired-session' WHERE 店铺编号 = 'TB1'");
            GetOrder f = Open<GetOrder>("GetOrder");
            Tick(f, "ShopInfo_TV", "TB1");
            Ui.Click(f, "tool3_btn_LoadOrder");
            Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'") == 1), TabText(f, "TB1"));
            Assert.Equal("失败", Db.Scalar("SELECT 是否成功 FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'"));
            Assert.Equal("授权码填写错误,停止同步执行!", Db.Scalar("SELECT 执行结果 FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'"));
            Assert.True(Ui.Pump(() => !Ui.Field<TreeView>(f, "ShopInfo_TV").Nodes[0].Nodes["TB1"].Checked), "店铺没有停止");
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM demo000001.sync_trade_stage"));
        }

        [Fact]
        public void A_JD_token_younger_than_28_days_syncs_without_asking_for_the_account()
        {
            Db.Exec("UPDATE demo000001.sync_shop SET key6 = @p0 WHERE 店铺编号 = 'JD1'", DateTime.Now.AddDays(-27).ToString("yyyy-MM-dd HH:mm:ss"));
            GetOrder f = Open<GetOrder>("GetOrder");
            Tick(f, "ShopInfo_TV", "JD1");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Click(f, "tool3_btn_LoadOrder");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 店铺编号 = 'JD1'") >= 1), TabText(f, "JD1"));
                Assert.DoesNotContain(dialogs.Seen, s => s.Contains("JDOauth"));
            }
            Assert.Equal("jdtoken0001", Db.Scalar("SELECT key3 FROM demo000001.sync_shop WHERE 店铺编号 = 'JD1'"));
        }
    }
}
