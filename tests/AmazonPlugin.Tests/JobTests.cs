using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DortaRo;
using DortaRo.Common;
using IxmeBex;
using MwsServer;
using Xunit;

namespace AmazonPlugin.Tests
{
    /// <summary>
    /// One test per job of the plug-in: run by the DortaRo host from a shop row naming it (or, for the calls only bririTra's
    /// screens make and for 订单守护, whose host pass waits 30 minutes first, called the way those callers call it),
    /// against the MWS stand-in; checked in the engine's tables, the plug-in's files and the stand-in's state.
    /// </summary>
    public class JobTests
    {
        public JobTests()
        {
            Env.Reset();
        }

        static Order StandIn(string id)
        {
            return Env.Get().Orders.Single(o => o.AmazonOrderId == id);
        }

        [Fact]
        public void OrderSync_ImportsTheWindowsUnshippedOrdersWithTheirLines()
        {
            Env.Put(s =>
            {
                var two = Env.Order("C01-0000001-0000001", "Unshipped", 5, Env.Item("I1", "SKU-A", 2, 100), Env.Item("I2", "SKU-B", 1, 30));
                two.Items[1].ShippingPrice = 0;
                s.Orders.Add(two);
                var invoiced = Env.Order("C01-0000001-0000002", "PartiallyShipped", 4, Env.Item("I3", "SKU-A", 1, 50));
                invoiced.InvoiceRequired = true;
                invoiced.InvoiceTitle = "杭州某公司";
                s.Orders.Add(invoiced);
                s.Orders.Add(Env.Order("C01-0000001-0000003", "Shipped", 3, Env.Item("I4", "SKU-C", 1, 20)));
                s.Orders.Add(Env.Order("C01-0000001-0000004", "Unshipped", 100, Env.Item("I5", "SKU-C", 1, 20)));
            });
            Env.Shop("AT1", "同步订单", "Trade", "GetTrade", "Unshipped");

            DataRow run = Env.Run("同步订单", "AT1");

            Assert.Equal("成功", run["是否成功"]);
            DataTable orders = Env.Query("SELECT 订单编号, JSON_VALUE(数据, '$.\"收货人姓名\"') AS 收货人, JSON_VALUE(数据, '$.\"宝贝总数量\"') AS 数量, " +
                "JSON_VALUE(数据, '$.\"发票抬头\"') AS 发票, JSON_VALUE(数据, '$.\"买家应付邮费\"') AS 邮费 FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = 'AT1' ORDER BY 订单编号", Env.Account);
            Assert.Equal(new[] { "C01-0000001-0000001", "C01-0000001-0000002" }, orders.Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]));
            Assert.Equal("收货人01", orders.Rows[0]["收货人"]);
            Assert.Equal("3", orders.Rows[0]["数量"]);
            // the order's postage: 10 on its first line, 0 on its second
            Assert.Equal("10", orders.Rows[0]["邮费"]);
            Assert.Equal("杭州某公司", orders.Rows[1]["发票"]);
            Assert.Equal(3, Env.Query("SELECT * FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 店铺编号 = 'AT1'", Env.Account).Rows.Count);
            Assert.NotEmpty(Directory.GetFiles(Env.Files("AT1", "订单下载"), "*Trade.csv", SearchOption.AllDirectories));
        }

        [Fact]
        public void OrderGuard_ListsTheOrdersWithoutFetchingLines()
        {
            Env.Put(s =>
            {
                s.Orders.Add(Env.Order("C02-0000001-0000001", "Unshipped", 5, Env.Item("I1", "SKU-A", 1, 10)));
                s.Orders.Add(Env.Order("C02-0000001-0000002", "Unshipped", 6, Env.Item("I2", "SKU-A", 1, 10)));
            });
            Env.Shop("AT2", "订单守护", "Trade", "GetTrade", "Unshipped");
            Trade_Result result;

            DataSet ds = Env.New<Trade>().GetTrade(Env.ShopRow("订单守护", "AT2"), out result, Md5.getGUID(), "Unshipped", true);

            Assert.Null(result.errmsg);
            Assert.Equal(new[] { "C02-0000001-0000001", "C02-0000001-0000002" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]).OrderBy(x => x));
            Assert.Equal(0, ds.Tables[1].Rows.Count);
        }

        /// <summary>As bririTra's order screen re-downloads one order (Trade.GetTradeClient, by GetOrder).</summary>
        [Fact]
        public void OrderRedownload_FetchesOneOrderWithItsLines()
        {
            Env.Put(s =>
            {
                s.Orders.Add(Env.Order("C09-0000001-0000001", "Shipped", 200, Env.Item("I1", "SKU-A", 3, 90)));
                s.Orders.Add(Env.Order("C09-0000001-0000002", "Unshipped", 5, Env.Item("I2", "SKU-A", 1, 10)));
            });
            Env.Shop("AT9", "同步订单", "Trade", "GetTrade", "Unshipped");

            DataSet ds = Env.New<Trade>().GetTradeClient(Env.ShopRow("同步订单", "AT9"), Md5.getGUID(), "", "C09-0000001-0000001", "");

            Assert.Equal("C09-0000001-0000001", ds.Tables[0].Rows.Cast<DataRow>().Single()["订单编号"]);
            Assert.Equal("Shipped", ds.Tables[0].Rows[0]["订单状态"]);
            Assert.Equal("30.00", ds.Tables[1].Rows.Cast<DataRow>().Single()["单价"]);
        }

        [Fact]
        public void Delivery_ShipsByFlatFileFeedAndRefusesACanceledOrder()
        {
            Env.Put(s =>
            {
                s.Orders.Add(Env.Order("C03-0000001-0000001", "Unshipped", 5, Env.Item("I1", "SKU-A", 1, 10)));
                s.Orders.Add(Env.Order("C03-0000001-0000002", "Canceled", 5, Env.Item("I2", "SKU-A", 1, 10)));
            });
            Env.Shop("AT3", "批量发货", "Delivery", "DeliveryTrade");
            Env.Waybill("AT3", "S1", "C03-0000001-0000001", "顺丰速运", "SF1001");
            Env.Waybill("AT3", "S2", "C03-0000001-0000002", "顺丰速运", "SF1002");

            DataRow run = Env.Run("批量发货", "AT3");

            Assert.Equal("成功1,失败1", run["执行结果"]);
            DataTable log = Env.Query("SELECT 系统编号, 结果代码, 响应 FROM T接口_发货日志 WHERE 主帐号 = @p0 AND 店铺编号 = 'AT3' ORDER BY 系统编号", Env.Account);
            Assert.Equal("1", log.Rows[0]["结果代码"]);
            Assert.Equal("3", log.Rows[1]["结果代码"]);
            Assert.Contains("Canceled", (string)log.Rows[1]["响应"]);
            Order shipped = StandIn("C03-0000001-0000001");
            Assert.Equal("Shipped", shipped.OrderStatus);
            Assert.Equal("SF1001", shipped.TrackingNumber);
            Assert.Equal("Canceled", StandIn("C03-0000001-0000002").OrderStatus);
            string feed = Directory.GetFiles(Env.Files("AT3", "订单发货"), "amazonDeliveryReport.txt", SearchOption.AllDirectories).Single();
            Assert.Contains("C03-0000001-0000001\t\t\t" + DateTime.Now.ToString("yyyy-MM-dd") + "\t顺丰速运\tSF1001", File.ReadAllText(feed));
        }

        [Fact]
        public void BatchDelivery_ShipsByXmlFeedAndReportsEachOrdersProcessingResult()
        {
            Env.Put(s =>
            {
                var invoiced = Env.Order("C04-0000001-0000001", "Unshipped", 5, Env.Item("I1", "SKU-A", 1, 10));
                invoiced.InvoiceRequired = true;
                s.Orders.Add(invoiced);
                var amazonShips = Env.Order("C04-0000001-0000002", "Unshipped", 5, Env.Item("I2", "SKU-A", 1, 10));
                amazonShips.FulfillmentChannel = "AFN";
                s.Orders.Add(amazonShips);
            });
            Env.Shop("AT4", "批量发货", "DeliveryPiLiang", "DeliveryTradePL", batch: "1");
            Env.Waybill("AT4", "P1", "C04-0000001-0000001", "圆通速递", "YT2001");
            Env.Waybill("AT4", "P2", "C04-0000001-0000002", "圆通速递", "YT2002");

            DataRow run = Env.Run("批量发货", "AT4");

            Assert.Equal("成功1,失败1", run["执行结果"]);
            DataTable waybills = Env.Query("SELECT 系统编号, 发货状态 FROM T接口_待发货快递单 WHERE 主帐号 = @p0 AND 店铺编号 = 'AT4' ORDER BY 系统编号", Env.Account);
            Assert.Equal(new[] { "已发货", "发货失败" }, waybills.Rows.Cast<DataRow>().Select(r => (string)r["发货状态"]));
            Assert.Equal("InvoiceUnconfirmed", StandIn("C04-0000001-0000001").OrderStatus);
            Assert.Equal("YT2001", StandIn("C04-0000001-0000001").TrackingNumber);
            Assert.Equal("Unshipped", StandIn("C04-0000001-0000002").OrderStatus);
            Assert.Contains("<AmazonOrderID>C04-0000001-0000002</AmazonOrderID>", File.ReadAllText(Directory.GetFiles(Env.Files("AT4", "订单发货"), "Message.xml", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void ItemSync_ImportsTheActiveListingsOfTheMerchantListingsReport()
        {
            Env.Put(s =>
            {
                s.Listings.Add(Env.Listing("SKU-A", 10));
                s.Listings.Add(Env.Listing("SKU-B", 5));
                s.Listings.Add(Env.Listing("SKU-C", 0));
                s.Listings.Add(Env.Listing("SKU-D", 7, "AMAZON_CN"));
            });
            Env.Shop("AT5", "同步商品", "Item", "GetItems");

            DataRow run = Env.Run("同步商品", "AT5");

            Assert.Equal("同步产品3条", run["执行结果"]);
            DataTable items = Env.Query("SELECT 条形码, 平台库存, 品名, JSON_VALUE(数据, '$.\"配送渠道\"') AS 渠道 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = 'AT5' ORDER BY 条形码", Env.Account);
            Assert.Equal(new[] { "SKU-A", "SKU-B", "SKU-D" }, items.Rows.Cast<DataRow>().Select(r => (string)r["条形码"]));
            Assert.Equal("10", items.Rows[0]["平台库存"]);
            Assert.Equal("商品SKU-A", items.Rows[0]["品名"]);
            Assert.Equal("AMAZON_CN", items.Rows[2]["渠道"]);
            Assert.NotEmpty(Directory.GetFiles(Env.Files("AT5", "同步商品"), "*GetReportResult.txt", SearchOption.AllDirectories));
        }

        [Fact]
        public void Stock_PushesEachProductsStockByInventoryFeed()
        {
            Env.Put(s =>
            {
                s.Listings.Add(Env.Listing("SKU-A", 10));
                s.Listings.Add(Env.Listing("SKU-B", 5));
            });
            Env.Shop("AT6", "同步商品", "Item", "GetItems");
            Env.Run("同步商品", "AT6");
            Env.Exec("UPDATE T接口_网店产品 SET 图片库存 = IF(条形码 = 'SKU-A', '3', '0') WHERE 主帐号 = @p0 AND 店铺编号 = 'AT6'", Env.Account);
            Env.Shop("AT6", "上下架", "AutoUpDownFrame", "UpdateUpDownInfo");

            DataRow run = Env.Run("上下架", "AT6");

            Assert.Equal("上下架2条", run["执行信息"]);
            Listing a = Env.Get().Listings.Single(l => l.SKU == "SKU-A"), b = Env.Get().Listings.Single(l => l.SKU == "SKU-B");
            Assert.Equal(3, a.Quantity);
            Assert.Equal(0, b.Quantity);
            DataTable items = Env.Query("SELECT 条形码, 上次更新数量, 操作结果 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = 'AT6' ORDER BY 条形码", Env.Account);
            Assert.Equal("3", items.Rows[0]["上次更新数量"]);
            Assert.Equal("更新成功", items.Rows[0]["操作结果"]);
            Assert.StartsWith("更新成功,库存为0默认下架!", (string)items.Rows[1]["操作结果"]);
        }

        /// <summary>UpdateUpDownInfo as the engine calls it, with the product list of pr_T接口_上下架_网店产品_读取 (rows: SKU, stock, channel).</summary>
        static DataTable UpdateStock(string shop, params string[][] rows)
        {
            DataTable goods = new DataTable();
            foreach (string c in new[] { "条形码", "图片库存", "配送渠道", "子产品存在", "商品发货准备时间", "上次更新数量", "上次商品发货准备时间", "操作结果" })
                goods.Columns.Add(c);
            foreach (string[] r in rows) goods.Rows.Add(r[0], r[1], r[2], r[2], "", "", "", "");
            DataSet ds = new DataSet();
            ds.Tables.Add(goods);
            string path, err;
            Env.Shop(shop, "上下架", "AutoUpDownFrame", "UpdateUpDownInfo");
            Env.New<AutoUpDownFrame>().UpdateUpDownInfo(Env.ShopRow("上下架", shop), ds, Md5.getGUID(), out path, out err);
            return goods;
        }

        [Fact]
        public void Stock_ReportsARefusedSkuOnItsOwnRowAfterAProductWithoutChannel()
        {
            Env.Put(s => s.Listings.Add(Env.Listing("SKU-A", 10)));

            DataTable goods = UpdateStock("AT9", new[] { "SKU-N", "3", "" }, new[] { "SKU-A", "4", "DEFAULT" }, new[] { "SKU-GONE", "2", "DEFAULT" });

            Assert.Equal(4, Env.Get().Listings.Single().Quantity);
            Assert.Equal("更新成功", goods.Rows[1]["操作结果"]);
            Assert.StartsWith("错误代码：13013", (string)goods.Rows[2]["操作结果"]);
        }

        [Fact]
        public void Stock_MarksNoRowUpdatedWhenTheFeedIsNotTaken()
        {
            Env.Put(s =>
            {
                s.Listings.Add(Env.Listing("SKU-A", 10));
                s.Quotas.Add(new Quota { Action = "SubmitFeed", Max = 0 });
            });

            DataTable goods = UpdateStock("AT10", new[] { "SKU-A", "4", "DEFAULT" });

            Assert.Equal(10, Env.Get().Listings.Single().Quantity);
            Assert.Equal("", goods.Rows[0]["操作结果"]);
        }

        /// <summary>As bririTra's stock screen calls it: ItemInit, then UpSku_Piliang on the same object with the ticked rows.</summary>
        [Fact]
        public void StockBatch_UpdatesTheTickedSkusAndStopsSaleAtZero()
        {
            Env.Put(s =>
            {
                s.Listings.Add(Env.Listing("SKU-A", 10));
                s.Listings.Add(Env.Listing("SKU-B", 5));
                s.Listings.Add(Env.Listing("SKU-C", 8));
            });
            Env.Shop("AT7", "上下架", "AutoUpDownFrame", "UpdateUpDownInfo");
            DataTable goods = new DataTable();
            foreach (string c in new[] { "选择", "条形码", "图片库存", "子产品存在", "配送渠道", "商品发货准备时间", "上次更新数量", "上次商品发货准备时间", "操作结果" })
                goods.Columns.Add(c);
            goods.Rows.Add("True", "SKU-A", "4", "DEFAULT", "DEFAULT", "2", "", "", "");
            goods.Rows.Add("True", "SKU-B", "0", "DEFAULT", "DEFAULT", "", "", "", "");
            goods.Rows.Add("False", "SKU-C", "1", "DEFAULT", "DEFAULT", "", "", "", "");
            DataSet ds = new DataSet();
            ds.Tables.Add(goods);
            string err;

            AutoUpDownFrame frame = Env.New<AutoUpDownFrame>();
            frame.ItemInit(Env.ShopRow("上下架", "AT7"), Md5.getGUID());
            frame.UpSku_Piliang(ds, out err);

            List<Listing> listings = Env.Get().Listings;
            Assert.Equal(4, listings.Single(l => l.SKU == "SKU-A").Quantity);
            Assert.Equal("2", listings.Single(l => l.SKU == "SKU-A").FulfillmentLatency);
            Assert.False(listings.Single(l => l.SKU == "SKU-B").Available);
            Assert.Equal(8, listings.Single(l => l.SKU == "SKU-C").Quantity);
            Assert.Equal("更新成功", goods.Rows[0]["操作结果"]);
            Assert.Equal("更新成功,库存为0默认下架!:停购成功!", goods.Rows[1]["操作结果"]);
            Assert.Equal("", goods.Rows[2]["操作结果"]);
        }

        /// <summary>As bririTra's invoice screen calls it (OPInvoiceConfirm.ConfirmInvoice) with the ticked orders.</summary>
        [Fact]
        public void InvoiceConfirm_ConfirmsWaitingInvoicesAndReportsOthers()
        {
            Env.Put(s =>
            {
                s.Orders.Add(Env.Order("C08-0000001-0000001", "InvoiceUnconfirmed", 30, Env.Item("I1", "SKU-A", 1, 10)));
                s.Orders.Add(Env.Order("C08-0000001-0000002", "Shipped", 30, Env.Item("I2", "SKU-A", 1, 10)));
                s.Orders.Add(Env.Order("C08-0000001-0000003", "InvoiceUnconfirmed", 30, Env.Item("I3", "SKU-A", 1, 10)));
            });
            Env.Shop("AT8", "上下架", "InvoiceConfirm", "UpInvoiceConfirm");
            DataTable orders = new DataTable();
            foreach (string c in new[] { "选择", "外部平台单号", "发票发送日期", "操作结果" }) orders.Columns.Add(c);
            orders.Rows.Add("True", "C08-0000001-0000001", "", "");
            orders.Rows.Add("True", "C08-0000001-0000002", "", "");
            orders.Rows.Add("False", "C08-0000001-0000003", "", "");
            DataSet ds = new DataSet();
            ds.Tables.Add(orders);
            string path, err;

            Env.New<InvoiceConfirm>().UpInvoiceConfirm(Env.ShopRow("上下架", "AT8"), ds, Md5.getGUID(), out path, out err);

            Assert.Equal("Shipped", StandIn("C08-0000001-0000001").OrderStatus);
            Assert.NotNull(StandIn("C08-0000001-0000001").InvoiceSentDate);
            Assert.Equal("InvoiceUnconfirmed", StandIn("C08-0000001-0000003").OrderStatus);
            Assert.Equal("确认发票成功", orders.Rows[0]["操作结果"]);
            Assert.StartsWith("错误代码：18032", (string)orders.Rows[1]["操作结果"]);
            Assert.Equal("", orders.Rows[2]["操作结果"]);
        }
    }
}
