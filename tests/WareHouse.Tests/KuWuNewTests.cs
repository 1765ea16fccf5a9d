using System.Data;
using System.Linq;
using Xunit;
using KuWuServer = WmsPartners.KuWuNew;

namespace WmsTests
{
    /// <summary>酷武新: the five operations of KuWuNewBLL / KuWuNew (XML templates, signed form POST to the rows' URL).</summary>
    [Collection("backend")]
    public class KuWuNewTests
    {
        readonly KuWuServer m_KuWu;

        public KuWuNewTests(Backend backend)
        {
            backend.Reset();
            m_KuWu = backend.Partner<KuWuServer>("酷武新");
        }

        void knowProducts()
        {
            m_KuWu.Products["6905000000015"] = "运动水壶";
            m_KuWu.Products["6905000000022"] = "瑜伽垫";
        }

        static string result(Wms w, string key, string value)
        {
            return w.Grid.Rows.Cast<DataRow>().First(r => r[key].ToString() == value)["操作结果"].ToString();
        }

        [Fact]
        public void Product_sync_sends_each_product_with_its_signature()
        {
            using (Wms w = new Wms())
            {
                w.Pick("酷武新", "商品信息同步").Query();
                Assert.False(w.Ui.tsb_WLSelectAll.Enabled);
                w.Tick("条形码", "6905000000015", "6905000000022").Exec();
                Assert.Equal("瑜伽垫", m_KuWu.Products["6905000000022"]);
                Assert.Equal("成功", result(w, "条形码", "6905000000015"));
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6905000000022'"));
            }
        }

        [Fact]
        public void Order_sync_sends_new_orders_and_cancels_and_reports_an_order_the_warehouse_does_not_have()
        {
            knowProducts();
            using (Wms w = new Wms())
            {
                w.Pick("酷武新", "读取发货同步").Query().Tick("订单编码", "KW-SO-1001", "KW-SO-1002", "KW-SO-0901").Exec();
                Assert.Equal(2, m_KuWu.Orders["KW-SO-1001"].Lines["6905000000015"]);
                Assert.True(m_KuWu.Orders.ContainsKey("KW-SO-1002"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'KW-SO-1002'"));
                Assert.Equal("失败", result(w, "订单编码", "KW-SO-0901"));
                Assert.Equal("已取消", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'KW-SO-0901'"));
            }
        }

        [Fact]
        public void Stock_sync_sends_the_receipt_with_its_lines()
        {
            knowProducts();
            using (Wms w = new Wms())
            {
                w.Pick("酷武新", "库存信息同步").Query().Tick("出入库单号", "KW-IN-2001").Exec();
                Assert.Equal(40, m_KuWu.Receipts["KW-IN-2001"].Lines["6905000000022"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'KW-IN-2001'"));
            }
        }

        [Fact]
        public void A_refusal_is_logged_with_the_warehouse_reason_readable()
        {
            using (Wms w = new Wms())
            {
                w.Pick("酷武新", "库存信息同步").Query().Tick("出入库单号", "KW-IN-2001").Exec();
                Assert.Contains("商品6905000000015不存在", Db.Str("SELECT AC0074 FROM wms_errlog WHERE AC0073 = 'KW-IN-2001'"));
            }
        }

        [Fact]
        public void Receipt_cancel_cancels_it_in_the_warehouse()
        {
            KuWuServer.Doc receipt = new KuWuServer.Doc { Id = "KW-IN-1901" };
            receipt.Lines["6905000000022"] = 10;
            m_KuWu.Receipts["KW-IN-1901"] = receipt;
            using (Wms w = new Wms())
            {
                w.Pick("酷武新", "入库取消").Query().Tick("出入库单号", "KW-IN-1901").Exec();
                Assert.Equal("CANCEL", m_KuWu.Receipts["KW-IN-1901"].Status);
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'KW-IN-1901'"));
            }
        }

        [Fact]
        public void Return_receipt_sends_the_return_of_the_order()
        {
            knowProducts();
            using (Wms w = new Wms())
            {
                w.Pick("酷武新", "退货入库单").Query().Tick("出入库单号", "KW-RT-3001").Exec();
                Assert.Equal("KW-SO-1001", m_KuWu.Returns["KW-RT-3001"].Ref);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_return WHERE 退货单号 = 'KW-RT-3001'"));
            }
        }
    }
}
