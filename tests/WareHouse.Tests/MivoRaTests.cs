using System.Data;
using System.Linq;
using Xunit;
using MivoRaServer = WmsPartners.MivoRa;

namespace WmsTests
{
    /// <summary>富勒: the five operations of MivoRaBusinessLogic against the datahub stand-in (SOAP).</summary>
    [Collection("backend")]
    public class MivoRaTests
    {
        readonly MivoRaServer m_MivoRa;

        public MivoRaTests(Backend backend)
        {
            backend.Reset();
            m_MivoRa = backend.Partner<MivoRaServer>("富勒");
        }

        void knowSkus()
        {
            m_MivoRa.Skus["6902000000012"] = "保温杯 500ml";
            m_MivoRa.Skus["6902000000029"] = "保温杯 350ml";
        }

        [Fact]
        public void Product_sync_resends_a_refused_batch_one_by_one_and_logs_the_product_without_a_name()
        {
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "商品信息同步").Query().Tick("条形码", "6902000000012", "6902000000029", "6902000000036").Exec();
                Assert.Equal(new[] { "6902000000012", "6902000000029" }, m_MivoRa.Skus.Keys.OrderBy(k => k).ToArray());
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6902000000029'"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6902000000036'"));
                Assert.Contains("商品缺少SKU或名称", Db.Str("SELECT GROUP_CONCAT(AC0074) FROM wms_errlog WHERE AC0070 = '富勒' AND AC0073 = '6902000000036'"));
                Assert.Contains("成功2条,失败1条", w.Status);
            }
        }

        [Fact]
        public void Order_sync_sends_new_orders_and_cancels_the_cancelled_ones()
        {
            knowSkus();
            m_MivoRa.Orders["FL-SO-0901"] = new MivoRaServer.Doc { Id = "FL-SO-0901" };
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "读取发货同步").Query().Tick("订单编码", "FL-SO-1001", "FL-SO-1002", "FL-SO-0901").Exec();
                Assert.Equal(2, m_MivoRa.Orders["FL-SO-1001"].Lines["6902000000029"]);
                Assert.Equal("NEW", m_MivoRa.Orders["FL-SO-1002"].Status);
                Assert.Equal("CANCEL", m_MivoRa.Orders["FL-SO-0901"].Status);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FL-SO-1001'"));
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FL-SO-0901'"));
            }
        }

        [Fact]
        public void Order_sync_sends_the_orders_before_a_last_order_without_lines()
        {
            knowSkus();
            Db.Exec("DELETE FROM wms_order_item WHERE 订单编码 = 'FL-SO-1002'");
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "读取发货同步").Query().Tick("订单编码", "FL-SO-1001", "FL-SO-1002").Exec();
                Assert.Equal(2, m_MivoRa.Orders["FL-SO-1001"].Lines["6902000000029"]);
                Assert.False(m_MivoRa.Orders.ContainsKey("FL-SO-1002"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FL-SO-1001'"));
            }
        }

        [Fact]
        public void Stock_sync_sends_receipts_as_asns_and_issues_as_outbound_orders()
        {
            knowSkus();
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "库存信息同步").Query().Tick("出入库单号", "FL-IN-2001", "FL-OUT-2002").Exec();
                Assert.Equal(100, m_MivoRa.Asns["FL-IN-2001"].Lines["6902000000012"]);
                Assert.Equal("TO", m_MivoRa.Orders["FL-OUT-2002"].Type);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'FL-IN-2001'"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'FL-OUT-2002'"));
            }
        }

        [Fact]
        public void Return_sync_sends_the_return_as_an_asn()
        {
            knowSkus();
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "退货单同步").Query().Tick("订单编码", "FL-RT-3001").Exec();
                Assert.Equal("RT", m_MivoRa.Asns["FL-RT-3001"].Type);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_return WHERE 退货单号 = 'FL-RT-3001'"));
            }
        }

        [Fact]
        public void Other_receipt_lists_only_inbound_documents_and_sends_them_as_asns()
        {
            knowSkus();
            Db.Exec("INSERT INTO wms_operation (objjc, AC0072, sortno) VALUES ('富勒', '其他入库单', 6)");
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "其他入库单").Query();
                Assert.Equal(new[] { "FL-IN-2001" }, w.Grid.Rows.Cast<DataRow>().Select(r => r["出入库单号"].ToString()).ToArray());
                w.Tick("出入库单号", "FL-IN-2001").Exec();
                Assert.Equal(100, m_MivoRa.Asns["FL-IN-2001"].Lines["6902000000012"]);
                Assert.False(m_MivoRa.Orders.ContainsKey("FL-OUT-2002"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'FL-IN-2001'"));
            }
        }

        [Fact]
        public void Other_issue_lists_only_outbound_documents_and_sends_them()
        {
            knowSkus();
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "其他出库单").Query();
                Assert.Equal(new[] { "FL-OUT-2002" }, w.Grid.Rows.Cast<DataRow>().Select(r => r["出入库单号"].ToString()).ToArray());
                w.Tick("出入库单号", "FL-OUT-2002").Exec();
                Assert.Equal(5, m_MivoRa.Orders["FL-OUT-2002"].Lines["6902000000029"]);
                Assert.False(m_MivoRa.Asns.ContainsKey("FL-IN-2001"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'FL-OUT-2002'"));
            }
        }
    }
}
