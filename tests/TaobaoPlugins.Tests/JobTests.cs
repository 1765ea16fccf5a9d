using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using TaobaoRouter;
using Xunit;

namespace TaobaoPlugins.Tests
{
    /// <summary>One test per job: the shipped shop row run by the DortaRo host against the relay/router stand-in.</summary>
    public class JobTests
    {
        public JobTests()
        {
            Env.Reset();
        }

        // ---------------------------------------------------------------- 011 淘宝分销 (FX01)

        [Fact]
        public void DistributionOrdersReachTheTransferTables()
        {
            using (Env.StartRouter())
            {
                DataRow run = Env.RunHost("同步订单", Env.FenXiao);
                Assert.Equal("成功", run["是否成功"]);
            }
            DataTable orders = Env.Query("SELECT * FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Env.FenXiao);
            Assert.Equal(new[] { "7001001", "7001002" }, orders.Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]));
            Assert.Equal("赵六", Env.Field(orders.Rows[0], "收货人姓名"));
            Assert.Equal("广东省 广州市 天河区 体育西路4号 510620", Env.Field(orders.Rows[0], "收货地址").Trim());
            DataRow line = Env.Query("SELECT * FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = '7001001'", Env.Account).Rows[0];
            Assert.Equal("CUP-01-R", Env.Field(line, "商家编码"));
            Assert.Equal("2", Env.Field(line, "购买数量"));
            Assert.Contains("taobao.fenxiao.orders.get", Env.Logs("淘宝分销", Env.FenXiao, "订单下载"));
        }

        [Fact]
        public void DealerOrdersAreImportedAsDealerOrders()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步经销单", Env.FenXiao);
            }
            DataRow order = Env.Query("SELECT * FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 订单编号 = '7501001'", Env.Account).Rows[0];
            Assert.Equal("经销单", Env.Field(order, "交易备注"));
            Assert.Equal("经销商甲", Env.Field(order, "买家会员名"));
            DataRow line = Env.Query("SELECT * FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = '7501001'", Env.Account).Rows[0];
            Assert.Equal("10", Env.Field(line, "购买数量"));
        }

        [Fact]
        public void DistributionProductsBecomeShopProducts()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步商品", Env.FenXiao);
            }
            DataTable products = Env.Query("SELECT 条形码, 商品数字id, 平台库存, 产品所属 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 条形码", Env.Account, Env.FenXiao);
            Assert.Equal(new[] { "CUP-01-B|6101|20|出售中", "CUP-01-R|6101|30|出售中", "MAT-01|6102|0|仓库中" },
                products.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        /// <summary>Offline, online (mailType 在线下单, here a dealer order) and no-logistics (快递公司 虚拟发货) sends.</summary>
        [Fact]
        public void DistributionOrdersAreShippedByTheirMailType()
        {
            JObject state = Env.Seed();
            JObject third = (JObject)state["fenxiao_orders"][0].DeepClone();
            third["id"] = "7001003";
            ((JArray)state["fenxiao_orders"]).Add(third);
            Pending(Env.FenXiao, "F1", "7001001", "圆通速递", "YTO", "YT7001", "", "");
            Pending(Env.FenXiao, "F2", "7501001", "顺丰速运", "SF", "SF7501", "在线下单", "True");
            Pending(Env.FenXiao, "F3", "7001003", "虚拟发货", "", "", "", "");
            using (RouterServer router = Env.StartRouter(state))
            {
                Env.RunHost("批量发货", Env.FenXiao);
                Assert.Equal(new[] { "7001001|taobao.logistics.offline.send|YTO|YT7001", "7501001|taobao.logistics.online.send|SF|SF7501", "7001003|taobao.logistics.dummy.send||" },
                    Env.StateOf(router, "shippings").Select(x => string.Join("|", x.Value<string>("tid"), x.Value<string>("method"), x.Value<string>("company_code"), x.Value<string>("out_sid"))));
                Assert.Equal("WAIT_FOR_APPLIER_STORAGE", Env.StateOf(router, "dealer_orders")[0].Value<string>("order_status"));
            }
            Assert.Equal(new[] { "F1|已发货", "F2|已发货", "F3|已发货" },
                Env.Column("SELECT CONCAT_WS('|', 系统编号, 发货状态) FROM T接口_待发货快递单 WHERE 主帐号 = @p0 ORDER BY 系统编号"));
        }

        /// <summary>The products' stock to publish (图片库存) goes to the platform: one SKU's quantity, and a listing.</summary>
        [Fact]
        public void DistributionStockIsPublished()
        {
            Product(Env.FenXiao, "CUP-01-R", "6101", "1627207:28320", "0", "25", "{\"skuid\":\"61011\"}");
            Product(Env.FenXiao, "MAT-01", "6102", "", "1", "5", "{}");
            using (RouterServer router = Env.StartRouter())
            {
                Env.RunHost("上下架", Env.FenXiao);
                JObject cup = Env.StateOf(router, "fenxiao_products").First(x => x.Value<string>("pid") == "6101");
                Assert.Equal("25", cup["skus"]["fenxiao_sku"].First(x => x.Value<string>("id") == "61011").Value<string>("quantity"));
                JObject mat = Env.StateOf(router, "fenxiao_products").First(x => x.Value<string>("pid") == "6102");
                Assert.Equal("5|up", mat.Value<string>("quantity") + "|" + mat.Value<string>("status"));
            }
            Assert.Equal(new[] { "CUP-01-R|25", "MAT-01|5" },
                Env.Column("SELECT CONCAT_WS('|', 条形码, 上次更新数量) FROM T接口_网店产品 WHERE 主帐号 = @p0 ORDER BY 条形码"));
        }

        // ---------------------------------------------------------------- 010/014 淘宝 (TB01)

        [Fact]
        public void TaobaoOrdersAreFetchedInFull()
        {
            using (Env.StartRouter())
            {
                DataRow run = Env.RunHost("同步订单", Env.Taobao);
                Assert.Equal("成功", run["是否成功"]);
            }
            DataTable orders = Env.Query("SELECT * FROM T接口_订单中转表 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 订单编号", Env.Account, Env.Taobao);
            Assert.Equal(new[] { "3001001", "3001002" }, orders.Rows.Cast<DataRow>().Select(r => (string)r["订单编号"]));
            Assert.Equal("张三", Env.Field(orders.Rows[0], "收货人姓名"));
            Assert.Equal("尽快发货", Env.Field(orders.Rows[0], "买家留言"));
            Assert.Equal(new[] { "BAG-01|", "TS-001|TS-001-M" },
                Env.Query("SELECT * FROM T接口_订单明细中转表 WHERE 主帐号 = @p0 AND 订单编号 = '3001001'", Env.Account).Rows.Cast<DataRow>()
                    .Select(r => Env.Field(r, "主编码") + "|" + Env.Field(r, "商家编码").Trim()).OrderBy(s => s));
        }

        [Fact]
        public void TaobaoItemsAreListedOnePerSku()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步商品", Env.Taobao);
            }
            DataTable products = Env.Query("SELECT 条形码, 商品数字id, 商品属性, 平台库存, 产品所属 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 店铺编号 = @p1 ORDER BY 条形码", Env.Account, Env.Taobao);
            Assert.Equal(new[] { "BAG-01|5202|20000:3275069|8|出售中", "HAT-01|5203|20000:3275070|0|仓库中", "TS-001-L|5201|20509:28315|20|出售中", "TS-001-M|5201|20509:28314|10|出售中" },
                products.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void ReviewsReceivedFromBuyersAreStored()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步评价", Env.Taobao);
            }
            DataRow rate = Env.Query("SELECT * FROM T接口_评价 WHERE 主帐号 = @p0", Env.Account).Rows.Cast<DataRow>().Single();
            Assert.Equal("3001003", rate["订单编号"]);
            Assert.Equal("质量很好", Env.Field(rate, "评价内容"));
        }

        [Fact]
        public void CreatedOrdersWaitForTheirDetail()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步创建订单", Env.Taobao);
            }
            Assert.Equal(new[] { "3001001|创建|待下载", "3001002|创建|待下载" },
                Env.Column("SELECT CONCAT_WS('|', 订单编号, 来源, 明细状态) FROM T接口_同步订单 WHERE 主帐号 = @p0 ORDER BY 订单编号"));
        }

        [Fact]
        public void ModifiedOrdersAreQueuedAgain()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步修改订单", Env.Taobao);
            }
            Assert.Equal(new[] { "3001001|WAIT_SELLER_SEND_GOODS", "3001002|WAIT_SELLER_SEND_GOODS", "3001003|TRADE_FINISHED" },
                Env.Column("SELECT CONCAT_WS('|', 订单编号, 订单状态) FROM T接口_同步订单 WHERE 主帐号 = @p0 AND 来源 = '修改' ORDER BY 订单编号"));
        }

        [Fact]
        public void DetailedOrdersReachTheBusinessTables()
        {
            foreach (string tid in new[] { "3001001", "3001002", "3001003" })
                Env.Exec("INSERT INTO T接口_同步订单 (主帐号, 平台类型, 店铺编号, 订单编号, 来源) VALUES (@p0, '淘宝', @p1, @p2, '修改')", Env.Account, Env.Taobao, tid);
            using (Env.StartRouter())
            {
                Env.RunHost("同步订单明细", Env.Taobao);
            }
            Assert.Equal(new[] { "3001001|WAIT_SELLER_SEND_GOODS", "3001002|WAIT_SELLER_SEND_GOODS", "3001003|TRADE_FINISHED" },
                Env.Column("SELECT CONCAT_WS('|', 订单编号, 订单状态) FROM T接口_订单 WHERE 主帐号 = @p0 ORDER BY 订单编号"));
            Assert.Empty(Env.Column("SELECT 订单编号 FROM T接口_同步订单 WHERE 主帐号 = @p0 AND 明细状态 = '待下载'"));
        }

        [Fact]
        public void RefundsAreDownloadedWithTheirTrade()
        {
            using (Env.StartRouter())
            {
                Env.RunHost("同步退款单", Env.Taobao);
            }
            DataRow refund = Env.Query("SELECT * FROM T接口_退款订单 WHERE 主帐号 = @p0", Env.Account).Rows.Cast<DataRow>().Single();
            Assert.Equal("8001", refund["退款单号"]);
            Assert.Equal("3001002", Env.Field(refund, "淘宝交易单号"));
            Assert.Equal("WAIT_SELLER_AGREE", Env.Field(refund, "退款状态"));
        }
        [Fact]
        public void TaobaoOrderIsShippedOffline()
        {
            Pending(Env.Taobao, "S1", "3001001", "圆通速递", "YTO", "YT3001", "", "");
            using (RouterServer router = Env.StartRouter())
            {
                Env.RunHost("批量发货", Env.Taobao);
                Assert.Equal(new[] { "3001001|taobao.logistics.offline.send|YTO|YT3001" },
                    Env.StateOf(router, "shippings").Select(x => string.Join("|", x.Value<string>("tid"), x.Value<string>("method"), x.Value<string>("company_code"), x.Value<string>("out_sid"))));
                Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", Env.StateOf(router, "trades").First(x => x.Value<string>("tid") == "3001001").Value<string>("status"));
            }
            Assert.Equal("已发货", Env.Column("SELECT 发货状态 FROM T接口_待发货快递单 WHERE 主帐号 = @p0").Single());
            Assert.Equal("1", Env.Column("SELECT 结果代码 FROM T接口_发货日志 WHERE 主帐号 = @p0").Single());
        }

        /// <summary>
        /// 图片库存 to publish: a SKU's stock is set; a product without SKUs going to 0 is refused on sale
        /// (FORBIDDEN_QUANTITY_ZERO_ERROR), so it is taken off sale and then set to 0.
        /// </summary>
        [Fact]
        public void TaobaoStockIsPublishedAndEmptyItemsDelisted()
        {
            Product(Env.Taobao, "TS-001-M", "5201", "20509:28314", "0", "15", "{}");
            Product(Env.Taobao, "BAG-01", "5202", "20000:3275069", "1", "0", "{}");
            using (RouterServer router = Env.StartRouter())
            {
                Env.RunHost("上下架", Env.Taobao);
                JObject shirt = Env.StateOf(router, "items").First(x => x.Value<string>("num_iid") == "5201");
                Assert.Equal("15", shirt["skus"]["sku"].First(x => x.Value<string>("sku_id") == "52011").Value<string>("quantity"));
                JObject bag = Env.StateOf(router, "items").First(x => x.Value<string>("num_iid") == "5202");
                Assert.Equal("0|instock", bag.Value<string>("num") + "|" + bag.Value<string>("approve_status"));
            }
            // ElraTec's AutoUpDownFrame writes the outcome (操作结果), not 上次更新数量.
            Assert.StartsWith("下架成功", Env.Column("SELECT 操作结果 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 条形码 = 'BAG-01'").Single());
            Assert.Contains("更新库存成功", Env.Column("SELECT 操作结果 FROM T接口_网店产品 WHERE 主帐号 = @p0 AND 条形码 = 'TS-001-M'").Single());
        }

        /// <summary>Full-link states are sent as tmc messages; an order the platform does not know is marked failed.</summary>
        [Fact]
        public void FullLinkStatesAreReported()
        {
            Env.Exec(@"INSERT INTO T接口_订单全链路 (主帐号, 平台类型, 店铺编号, 原始编号, 外部平台子单号, 平台状态, 操作时间, 客服ID) VALUES
                       (@p0, '淘宝', @p1, '3001001', '300100101,300100102', 'X_SEND_GOODS', '2025-06-01 15:00:00', 'kf01'),
                       (@p0, '淘宝', @p1, '3999999', '399999901', 'X_SEND_GOODS', '2025-06-01 15:00:00', 'kf01')", Env.Account, Env.Taobao);
            using (RouterServer router = Env.StartRouter())
            {
                Env.RunHost("订单全链路", Env.Taobao);
                JObject message = Env.StateOf(router, "tmc_messages").Single();
                Assert.Equal("taobao_jds_TradeTrace", message.Value<string>("topic"));
                Assert.Equal("3001001|300100101,300100102|X_SEND_GOODS", string.Join("|", message["content"].Value<string>("tid"), message["content"].Value<string>("order_ids"), message["content"].Value<string>("status")));
            }
            Assert.Equal(new[] { "3001001|订单全链路成功", "3999999|订单全链路失败" },
                Env.Column("SELECT CONCAT_WS('|', 原始编号, 操作结果) FROM T接口_订单全链路 WHERE 主帐号 = @p0 ORDER BY 原始编号"));
        }

        /// <summary>A flag and memo land on the platform order; an order number the shop does not have fails.</summary>
        [Fact]
        public void OrdersAreFlaggedWithAMemo()
        {
            Env.Exec(@"INSERT INTO T接口_订单插旗 (主帐号, 平台类型, 店铺编号, 原始编号, 订单编号, 旗帜代码, 备注内容) VALUES
                       (@p0, '淘宝', @p1, '3001001', 'D001', '2', '已核对地址'), (@p0, '淘宝', @p1, '3999999', 'D002', '1', '查无此单')", Env.Account, Env.Taobao);
            using (RouterServer router = Env.StartRouter())
            {
                Env.RunHost("订单插旗", Env.Taobao, summary: "插旗备注");
                JObject trade = Env.StateOf(router, "trades").First(x => x.Value<string>("tid") == "3001001");
                Assert.Equal("已核对地址|2", trade.Value<string>("seller_memo") + "|" + trade.Value<string>("seller_flag"));
            }
            Assert.Equal(new[] { "3001001|已插旗", "3999999|插旗失败" },
                Env.Column("SELECT CONCAT_WS('|', 原始编号, 插旗状态) FROM T接口_订单插旗 WHERE 主帐号 = @p0 ORDER BY 原始编号"));
        }

        // ---------------------------------------------------------------- input rows a person (or the ERP) supplies

        /// <summary>A waybill waiting to be reported to the platform (批量发货).</summary>
        internal static void Pending(string shop, string sysNo, string tid, string company, string code, string waybill, string mailType, string dealer)
        {
            Env.Exec(@"INSERT INTO T接口_待发货快递单 (主帐号, 平台类型, 店铺编号, 系统编号, 原始编号, 交易编号, 快递公司, 快递公司名称, btnid, 快递单号, mailType, 是否经销单)
                       VALUES (@p0, '淘宝', @p1, @p2, @p3, @p3, @p4, @p4, @p5, @p6, @p7, @p8)", Env.Account, shop, sysNo, tid, company, code, waybill, mailType, dealer);
        }

        /// <summary>A shop product with the stock to publish (图片库存), as 同步商品 and the ERP leave it.</summary>
        internal static void Product(string shop, string barcode, string numIid, string properties, string main, string stock, string data)
        {
            Env.Exec(@"INSERT INTO T接口_网店产品 (主帐号, 平台类型, 店铺编号, 条形码, 商品id, 商品数字id, 商品属性, 是否主产品, 图片库存, 数据)
                       VALUES (@p0, '淘宝', @p1, @p2, @p3, @p3, @p4, @p5, @p6, @p7)", Env.Account, shop, barcode, numIid, properties, main, stock, data);
        }
    }
}
