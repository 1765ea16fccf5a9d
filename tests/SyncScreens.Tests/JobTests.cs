using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using bririTra;
using wfp;
using wfp.classlibrary;
using Xunit;

namespace SyncScreens.Tests
{
    /// <summary>
    /// One test per job of the 数据同步平台 screens, each opened from the main window (work 数据同步平台, link 打开) and
    /// driven as a user drives it; the results are read from the business tables (demo000001.sync_*), the screen and
    /// the platform stand-ins. Shops and input: bririTra/sql/50_sync_screens.sql, the stand-ins' seeds in bririTra/data.
    /// </summary>
    public class JobTests : ScreenTest
    {
        public JobTests(ServerFixture server) : base(server) { }

        const string Stage = "SELECT COUNT(*) FROM demo000001.sync_trade_stage WHERE 店铺编号 = @p0";

        [Fact]
        public void Order_sync_downloads_the_shops_orders_into_the_staging_tables_and_logs_the_pass()
        {
            GetOrder f = Open<GetOrder>("GetOrder");
            Ui.Field<ToolStripComboBox>(f, "tool3_ddl_SelDaytime").SelectedIndex = 3;
            Tick(f, "ShopInfo_TV", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool3_btn_LoadOrder");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'") == 1), TabText(f, "TB1"));
            }
            Assert.Equal(3, Db.Count(Stage, "TB1"));
            Assert.Equal(4, Db.Count("SELECT COUNT(*) FROM demo000001.sync_trade_stage_item WHERE 店铺编号 = 'TB1'"));
            Assert.Equal("张三", Db.Scalar("SELECT 收货人姓名 FROM demo000001.sync_trade_stage WHERE 订单编号 = '3001001'"));
            Assert.Equal("成功:下载3,导入3,更新0", Db.Scalar("SELECT 执行结果 FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'"));
            Assert.True(Ui.Pump(() => TabText(f, "TB1").Contains("成功:下载3,导入3,更新0")), TabText(f, "TB1"));
        }

        [Fact]
        public void The_staging_import_moves_the_downloaded_orders_into_the_business_tables()
        {
            GetOrder f = Open<GetOrder>("GetOrder");
            Ui.Field<ToolStripComboBox>(f, "tool3_ddl_SelDaytime").SelectedIndex = 3;
            Tick(f, "ShopInfo_TV", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool3_btn_LoadOrder");
                Assert.True(Ui.Pump(() => Db.Count(Stage, "TB1") == 3), TabText(f, "TB1"));
            }
            // The first sync started the import timer (every 10 minutes); its tick is run here instead of waited for.
            Type trade = typeof(GetOrder).Assembly.GetType("bririTra.BLL.OPTrade");
            Assert.True(Ui.Pump(() => trade.GetProperty("TimerBus", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) != null), "导入业务表的定时器没有启动");
            trade.GetMethod("TimerBus_Elapsed", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, null });
            Assert.Equal(0, Db.Count(Stage, "TB1"));
            Assert.Equal(3, Db.Count("SELECT COUNT(*) FROM demo000001.sync_order WHERE 店铺编号 = 'TB1'"));
            Assert.Equal(4, Db.Count("SELECT COUNT(*) FROM demo000001.sync_order_item WHERE 店铺编号 = 'TB1'"));
            Assert.Equal("TRADE_FINISHED", Db.Scalar("SELECT 订单状态 FROM demo000001.sync_order WHERE 订单编号 = '3001003'"));
        }

        [Fact]
        public void Dealer_order_sync_downloads_the_distribution_shops_requisition_orders()
        {
            GetDelersOrders f = Open<GetDelersOrders>("GetDelersOrders");
            Ui.Field<ToolStripComboBox>(f, "tool3_ddl_SelDaytime").SelectedIndex = 3;
            Tick(f, "ShopInfo_TV", "FX1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool3_btn_LoadOrder");
                // one pass per dealer-order state (5, 7, 8, 9, 10)
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 店铺编号 = 'FX1'") == 5), TabText(f, "FX1"));
            }
            Assert.Equal("WAIT_FOR_SUPPLIER_DELIVER", Db.Scalar("SELECT 订单状态 FROM demo000001.sync_trade_stage WHERE 店铺编号 = 'FX1' AND 订单编号 = '7501001'"));
            Assert.Equal(1, Db.Count(Stage, "FX1"));
        }

        [Fact]
        public void Batch_delivery_reports_the_waybills_and_logs_each_result()
        {
            Delivery f = Open<Delivery>("Delivery");
            Tick(f, "ShopInfo_TV", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool4_btn_LoadOrder");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'") == 1), TabText(f, "TB1"));
            }
            Assert.Equal("已发货", Db.Scalar("SELECT 发货状态 FROM demo000001.sync_waybill WHERE 系统编号 = 'S0001'"));
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", (string)Trade("3001001")["status"]);
            // 3001002 waits for the seller's refund consent; 3009999 the platform does not know.
            Assert.Equal("发货失败", Db.Scalar("SELECT 发货状态 FROM demo000001.sync_waybill WHERE 系统编号 = 'S0002'"));
            Assert.Equal("WAIT_SELLER_SEND_GOODS", (string)Trade("3001002")["status"]);
            Assert.Equal("发货失败", Db.Scalar("SELECT 发货状态 FROM demo000001.sync_waybill WHERE 系统编号 = 'S0009'"));
            Assert.Contains("没有找到 3009999", (string)Db.Scalar("SELECT 响应 FROM demo000001.sync_delivery_log WHERE 系统编号 = 'S0009'"));
            Assert.Equal(3, Db.Count("SELECT COUNT(*) FROM demo000001.sync_delivery_log WHERE 店铺编号 = 'TB1'"));
            Assert.Equal("成功1,失败2", Db.Scalar("SELECT 执行结果 FROM demo000001.sync_runlog WHERE 店铺编号 = 'TB1'"));
            Assert.Contains("没有找到 3009999", TabText(f, "TB1"));
        }

        [Fact]
        public void Batch_delivery_in_one_call_logs_the_platforms_answer_of_each_refused_waybill()
        {
            Db.Exec("UPDATE demo000001.sync_shop SET 是否批量发货 = '1' WHERE 店铺编号 = 'AMZ1'");
            Db.Exec("INSERT INTO demo000001.sync_waybill (店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号) VALUES " +
                    "('AMZ1', 'A0003', 'C01-1000003-0000003', 'C01-1000003-0000003', '圆通速递', '圆通速递', 'YTO', 'YT1000003'), " +
                    "('AMZ1', 'A0005', 'C01-1000005-0000005', 'C01-1000005-0000005', '圆通速递', '圆通速递', 'YTO', 'YT1000005')");
            Delivery f = Open<Delivery>("Delivery");
            Tick(f, "ShopInfo_TV", "AMZ1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool4_btn_LoadOrder");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 店铺编号 = 'AMZ1'") == 1), TabText(f, "AMZ1"));
            }
            // C01-1000003-0000003 is canceled on the platform, C01-1000005-0000005 it does not know
            Assert.Equal("发货失败|订单实际状态为Canceled", Db.Scalar("SELECT CONCAT(发货状态, '|', 发货结果) FROM demo000001.sync_waybill WHERE 系统编号 = 'A0003'"));
            Assert.Equal("|订单实际状态为Canceled", Db.Scalar("SELECT CONCAT(请求, '|', 响应) FROM demo000001.sync_delivery_log WHERE 系统编号 = 'A0003'"));
        }

        [Fact]
        public void The_failure_log_button_opens_the_delivery_failure_work()
        {
            Db.Exec("INSERT INTO demo000001.sync_delivery_log (店铺编号, 原始编号, 快递公司, 快递单号, 结果代码, 响应) VALUES " +
                    "('TB1', '3009999', '圆通速递', 'YT3009999', '4', ''), ('TB1', '3009999', '圆通速递', 'YT3009999', '4', ''), " +
                    "('TB1', '3001001', '圆通速递', 'YT3001001', '1', 'ok')");
            Delivery f = Open<Delivery>("Delivery");
            Ui.Click(f, "toolStripButton1");
            FormWork log = null;
            Assert.True(Ui.Pump(() => (log = Main.MdiChildren.OfType<FormWork>().FirstOrDefault(w => w.Name == "WF_USR_T2007")) != null
                && Ui.Find<WFPDataGridView>(log, "DG_WF_USR_T2007") != null), "失败日志没有打开");
            WFPDataGridView grid = Ui.Find<WFPDataGridView>(log, "DG_WF_USR_T2007");
            // an order that failed twice is listed twice
            Assert.True(Ui.Pump(() => grid.ViewSource.Count == 2));
            Assert.Equal("3009999", grid.ViewSource[1]["原始编号"]);
        }

        [Fact]
        public void Flags_and_memos_of_the_chosen_orders_are_set_on_the_platform()
        {
            FlagRemarks f = Open<FlagRemarks>("FlagRemarks");
            DataGridView grid = Ui.Field<DataGridView>(f, "tool5_gridview_remakslist");
            Tick(f, "ShopInfo_TV", "TB1");
            Assert.True(Ui.Pump(() => Ui.Rows(grid).Count == 2), "待插旗的订单没有读出");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Click(f, "tool2_toolStripButton_SelectAll");
                Ui.Click(f, "tool2_btn_Send");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_runlog WHERE 功能 = '[数据]插旗备注'") == 1), string.Join(" | ", dialogs.Seen));
            }
            Assert.Equal("已核对地址", (string)Trade("3001001")["seller_memo"]);
            Assert.Equal("2", (string)Trade("3001001")["seller_flag"]);
            Assert.Equal("4", (string)Trade("3001002")["seller_flag"]);
            Assert.Equal(2, Db.Count("SELECT COUNT(*) FROM demo000001.sync_flag WHERE 插旗状态 = '已插旗'"));
            Assert.Equal("成功2,失败0", Db.Scalar("SELECT 执行结果 FROM demo000001.sync_runlog WHERE 功能 = '[数据]插旗备注'"));
        }

        OrderMonitor search()
        {
            OrderMonitor f = Open<OrderMonitor>("OrderMonitor");
            Tick(f, "TV_ShopInfo", "TB1");
            Ui.Field<DateTimePicker>(f, "Starttime").Value = DateTime.Now.AddDays(-3);
            Ui.Field<DateTimePicker>(f, "EndTime").Value = DateTime.Now.AddMinutes(-1);
            Ui.Field<ComboBox>(f, "StateCombox").SelectedIndex = 0;
            Ui.Field<Button>(f, "Serachbtn").PerformClick();
            return f;
        }

        [Fact]
        public void The_order_monitor_lists_the_platforms_orders_the_software_lacks()
        {
            Db.Exec("INSERT INTO demo000001.sync_order (店铺编号, 订单编号, 订单状态, 订单创建时间, 软件状态) VALUES ('TB1', '3001003', 'TRADE_FINISHED', @p0, '已发货')",
                DateTime.Now.AddHours(-50).ToString("yyyy-MM-dd HH:mm:ss"));
            OrderMonitor f = search();
            DataGridView grid = Ui.Field<DataGridView>(f, "tool2_gridview_orderslist");
            Assert.True(Ui.Pump(() => Ui.Rows(grid).Count == 2), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            Assert.Equal(new[] { "3001001", "3001002" }, Ui.Rows(grid).Select(r => (string)r["订单编号"]).OrderBy(s => s).ToArray());
            Assert.Contains("软件总获取 1个订单,其中已审核1个,已打印1个,已验货1个,已发货1个", Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
        }

        [Fact]
        public void Importing_the_missing_orders_brings_them_into_the_staging_tables()
        {
            OrderMonitor f = search();
            DataGridView grid = Ui.Field<DataGridView>(f, "tool2_gridview_orderslist");
            Assert.True(Ui.Pump(() => Ui.Rows(grid).Count == 3 && Ui.Field<Button>(f, "Serachbtn").Enabled), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "3001003").Cells[0].Value = true;
            grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "3001001").Cells[0].Value = true;
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool2_btn_downOrders");
                Assert.True(Ui.Pump(() => Db.Count(Stage, "TB1") == 2), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            Assert.Equal("王五", Db.Scalar("SELECT 收货人姓名 FROM demo000001.sync_trade_stage WHERE 订单编号 = '3001003'"));
            Assert.Equal(0, Db.Count("SELECT COUNT(*) FROM demo000001.sync_trade_stage WHERE 订单编号 = '3001002'"));
        }

        UpdateGoods download()
        {
            UpdateGoods f = Open<UpdateGoods>("UpdateGoods");
            Tick(f, "TV_ShopInfo", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "toolStripButton2");
                Assert.True(Ui.Pump(() => Ui.Rows(Ui.Field<DataGridView>(f, "tool2_gridview_goodslist")).Count == 4), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            return f;
        }

        static DataGridView goods(UpdateGoods f)
        {
            return Ui.Field<DataGridView>(f, "tool2_gridview_goodslist");
        }

        static void choose(UpdateGoods f, params string[] barcodes)
        {
            DataGridView grid = goods(f);
            foreach (DataGridViewRow r in grid.Rows)
                r.Cells[0].Value = barcodes.Contains(r.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "条形码").Index].Value as string);
        }

        [Fact]
        public void Reading_products_shows_the_shops_products_with_their_stock_to_publish()
        {
            Db.Exec("INSERT INTO demo000001.sync_goods (店铺编号, 条形码, 商品id, 商品数字id, 品名, 库存数量, 产品所属, 是否主产品) VALUES " +
                    "('TB1', 'BAG-01', '5202', '5202', '帆布包', '8', '出售中', '1'), ('TB1', 'TS-001-M', '5201', '5201', '纯棉T恤', '10', '出售中', '0')");
            UpdateGoods f = Open<UpdateGoods>("UpdateGoods");
            Tick(f, "TV_ShopInfo", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool2_btn_ReadEdbGood");
                Assert.True(Ui.Pump(() => Ui.Rows(goods(f)).Count == 2), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            DataRowView bag = Ui.Rows(goods(f)).First(r => (string)r["条形码"] == "BAG-01");
            Assert.Equal("6", bag["图片库存"]);
            Assert.Equal("8", bag["网店库存"]);
        }

        [Fact]
        public void Downloading_items_keeps_them_and_matches_them_with_the_softwares_products()
        {
            UpdateGoods f = download();
            Assert.Equal(4, Db.Count("SELECT COUNT(*) FROM demo000001.sync_goods WHERE 店铺编号 = 'TB1'"));
            DataRowView m = Ui.Rows(goods(f)).First(r => (string)r["条形码"] == "TS-001-M");
            Assert.Equal("15", m["图片库存"]);
            Assert.Equal("10", m["网店库存"]);
            Assert.Equal("5201", m["商品数字id"]);
        }

        [Fact]
        public void Updating_items_pushes_the_stock_to_publish_to_the_platform()
        {
            UpdateGoods f = download();
            choose(f, "TS-001-M", "TS-001-L", "BAG-01");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool2_btn_updateGood");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_goods_log") == 3), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            Assert.Equal("15", (string)Item("5201")["skus"]["sku"].First(s => (string)s["outer_id"] == "TS-001-M")["quantity"]);
            Assert.Equal("25", (string)Item("5201")["skus"]["sku"].First(s => (string)s["outer_id"] == "TS-001-L")["quantity"]);
            Assert.Equal("6", (string)Item("5202")["num"]);
            Assert.Equal("更新成功", Db.Scalar("SELECT 操作结果 FROM demo000001.sync_goods WHERE 条形码 = 'BAG-01'"));
        }

        [Fact]
        public void Listing_and_delisting_put_items_on_sale_and_take_them_off()
        {
            UpdateGoods f = download();
            choose(f, "HAT-01");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool2_btn_listing");
                Assert.True(Ui.Pump(() => (string)Item("5203")["approve_status"] == "onsale"), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            Assert.Equal("3", (string)Item("5203")["num"]);
            // The listing ends by logging and showing the goods again: the next choice waits for the list.
            Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_goods_log WHERE 操作结果 LIKE '%成功'") == 1 && goods(f).Columns.Count > 0 && goods(f).Rows.Count > 0));
            Ui.Pump(500);
            choose(f, "BAG-01");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool2_btn_delisting");
                Assert.True(Ui.Pump(() => (string)Item("5202")["approve_status"] == "instock"), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_goods_log WHERE 操作结果 LIKE '%成功'") == 2), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
        }

        [Fact]
        public void Auto_up_down_pushes_every_products_stock_at_once_and_logs_it()
        {
            Db.Exec("INSERT INTO demo000001.sync_goods (店铺编号, 条形码, 商品id, 商品数字id, 品名, 库存数量, 产品所属, 是否主产品, 商品属性) VALUES " +
                    "('TB1', 'BAG-01', '5202', '5202', '帆布包', '8', '出售中', '1', ''), ('TB1', 'HAT-01', '5203', '5203', '旧款帽子', '0', '仓库中', '1', '')");
            UpdateGoods f = Open<UpdateGoods>("UpdateGoods");
            Tick(f, "TV_ShopInfo", "TB1");
            try
            {
                Ui.Click(f, "tool2_btn_AutoUpDown");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_goods_log") == 2), Ui.Field<RichTextBox>(f, "com_richTB_Mess").Text);
            }
            finally
            {
                // The thread sleeps its interval (5 minutes and more) inside a finally block, where an abort waits;
                // the program's process ends it on exit. Here it is aborted and woken, or the test domain could
                // not unload.
                Thread auto = (Thread)typeof(UpdateGoods).GetField("t", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                auto.Abort();
                Assert.True(Ui.Pump(() => { if (auto.IsAlive) auto.Interrupt(); return !auto.IsAlive; }, 10000), "自动上下架线程没有结束");
            }
            Assert.Equal("6", (string)Item("5202")["num"]);
            Assert.Equal("onsale", (string)Item("5203")["approve_status"]);
        }

        [Fact]
        public void The_goods_search_filters_the_grid_by_state_and_bar_code()
        {
            UpdateGoods f = download();
            Ui.Field<ToolStripComboBox>(f, "tool2_ddl_GoodState").Text = "仓库中";
            Ui.Click(f, "tool2_btn_Search");
            Assert.Equal(new[] { "HAT-01" }, Ui.Rows(goods(f)).Select(r => (string)r["条形码"]).ToArray());
            Ui.Field<ToolStripComboBox>(f, "tool2_ddl_GoodState").Text = "全部";
            Ui.Field<ToolStripTextBox>(f, "tool2_txt_Sku").Text = "ts-001";
            Ui.Click(f, "tool2_btn_Search");
            Assert.Equal(new[] { "TS-001-L", "TS-001-M" }, Ui.Rows(goods(f)).Select(r => (string)r["条形码"]).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void Seller_categories_are_downloaded_and_switched_off_and_on()
        {
            CategoryRun f = Open<CategoryRun>("CategoryRun");
            DataGridView grid = Ui.Field<DataGridView>(f, "tool2_gridview_Categorylist");
            Tick(f, "TV_ShopInfo", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool1_btn_Down");
                Assert.True(Ui.Pump(() => grid.Rows.Count == 3), Ui.Field<TextBox>(f, "com_richTB_Mess").Text);
                Assert.Equal(3, Db.Count("SELECT COUNT(*) FROM demo000001.sync_category WHERE 店铺编号 = 'TB1' AND 选择 = 1"));
                grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "102").Cells[0].Value = false;
                Ui.Click(f, "tool1_btn_Save");
                Assert.True(Ui.Pump(() => Ui.Field<TextBox>(f, "com_richTB_Mess").Text.Contains("保存成功")), Ui.Field<TextBox>(f, "com_richTB_Mess").Text);
            }
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT 选择 FROM demo000001.sync_category WHERE 类目编号 = '102'")));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT 选择 FROM demo000001.sync_category WHERE 类目编号 = '101'")));
        }

        [Fact]
        public void Categories_are_saved_for_the_shop_whose_list_is_shown()
        {
            Db.Exec("UPDATE demo000001.sync_shop SET 平台类型 = '淘宝' WHERE 店铺编号 = 'FX1'");   // a second Taobao shop
            CategoryRun f = Open<CategoryRun>("CategoryRun");
            DataGridView grid = Ui.Field<DataGridView>(f, "tool2_gridview_Categorylist");
            Tick(f, "TV_ShopInfo", "TB1");
            using (new DialogWatcher())
            {
                Ui.Click(f, "tool1_btn_Down");
                Assert.True(Ui.Pump(() => Ui.Field<TextBox>(f, "com_richTB_Mess").Text.Contains("可以进行类目勾选")), Ui.Field<TextBox>(f, "com_richTB_Mess").Text);
                // Another shop ticked after the list was read: the list shown is still TB1's.
                Tick(f, "TV_ShopInfo", "FX1");
                grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == "102").Cells[0].Value = false;
                Ui.Click(f, "tool1_btn_Save");
                Assert.True(Ui.Pump(() => Ui.Field<TextBox>(f, "com_richTB_Mess").Text.Contains("保存成功")), Ui.Field<TextBox>(f, "com_richTB_Mess").Text);
            }
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT 选择 FROM demo000001.sync_category WHERE 店铺编号 = 'TB1' AND 类目编号 = '102'")));
        }

        [Fact]
        public void Invoice_confirmation_confirms_the_chosen_amazon_orders()
        {
            InvoiceConfirm f = Open<InvoiceConfirm>("InvoiceConfirm");
            DataGridView grid = Ui.Field<DataGridView>(f, "deF_DataGridView1");
            Tick(f, "TV_ShopInfo", "AMZ1");
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                Ui.Click(f, "toolStripButton1");
                Assert.True(Ui.Pump(() => grid.Rows.Count == 3), string.Join(" | ", dialogs.Seen));
                Ui.Click(f, "toolStripButton3");
                Ui.Click(f, "toolStripButton2");
                Assert.True(Ui.Pump(() => Db.Count("SELECT COUNT(*) FROM demo000001.sync_invoice_log") == 3, 90000), Ui.Field<RichTextBox>(f, "richTextBox1").Text);
            }
            Assert.Equal("Shipped", Mws.With(s => s.Orders.First(o => o.AmazonOrderId == "C01-1000001-0000001").OrderStatus, false));
            Assert.Equal("Shipped", Mws.With(s => s.Orders.First(o => o.AmazonOrderId == "C01-1000002-0000002").OrderStatus, false));
            Assert.Equal(2, Db.Count("SELECT COUNT(*) FROM demo000001.sync_invoice WHERE 发票状态 = '已确认'"));
            // C01-1000004-0000004 is not shipped yet: refused, it stays on the list.
            Assert.Equal("待确认", Db.Scalar("SELECT 发票状态 FROM demo000001.sync_invoice WHERE 外部平台单号 = 'C01-1000004-0000004'"));
        }

        [Fact]
        public void A_JD_shops_old_token_is_renewed_with_the_sellers_account_before_the_sync()
        {
            GetOrder f = Open<GetOrder>("GetOrder");
            Tick(f, "ShopInfo_TV", "JD1");
            string[] tries = { "wrongpass", "jdpass0001" };
            int attempt = 0;
            using (DialogWatcher dialogs = new DialogWatcher())
            {
                dialogs.Handler = d =>
                {
                    if (!(d is JDOauth)) return false;
                    RichTextBox msg = Ui.Field<RichTextBox>(d, "rtxt_Msg");
                    if (msg.Text.Contains("已更新")) { d.Close(); return true; }
                    if (attempt < tries.Length && (attempt == 0 || msg.Text.Contains("失败")))
                    {
                        Ui.Field<TextBox>(d, "txt_User").Text = "jdseller01";
                        Ui.Field<TextBox>(d, "txt_Pwd").Text = tries[attempt++];
                        Ui.Field<Button>(d, "btn_GetToken").PerformClick();
                    }
                    return true;
                };
                Ui.Click(f, "tool3_btn_LoadOrder");
                Assert.True(Ui.Pump(() => attempt == 2 && !Application.OpenForms.OfType<JDOauth>().Any()), string.Join(" | ", dialogs.Seen));
            }
            string token = (string)Db.Scalar("SELECT key3 FROM demo000001.sync_shop WHERE 店铺编号 = 'JD1'");
            Assert.StartsWith("jdtoken", token);
            Assert.NotEqual("jdtoken0001", token);
            lock (JD.Store) Assert.Equal(token, (string)JD.Store["shops"][0]["access_token"]);
            Assert.True(DateTime.Parse((string)Db.Scalar("SELECT key6 FROM demo000001.sync_shop WHERE 店铺编号 = 'JD1'")) > DateTime.Now.AddMinutes(-5));
        }
    }
}
