using System.Data;
using System.Linq;
using Xunit;
using FenroLioServer = WmsPartners.FenroLio;

namespace WmsTests
{
    /// <summary>科捷: the three operations of FenroLioWuliuBLL (SOAP through Middleware.WebServiceToHttp).</summary>
    [Collection("backend")]
    public class FenroLioTests
    {
        readonly FenroLioServer m_Kj;

        public FenroLioTests(Backend backend)
        {
            backend.Reset();
            m_Kj = backend.Partner<FenroLioServer>("科捷");
        }

        [Fact]
        public void Product_sync_registers_the_products_by_number()
        {
            using (Wms w = new Wms())
            {
                w.Pick("科捷", "商品信息同步").Query().Tick("条形码", "6909000000019", "6909000000026").Exec();
                Assert.True(m_Kj.Skus.ContainsKey("KJP-001") && m_Kj.Skus.ContainsKey("KJP-002"));
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 产品编号 = 'KJP-002'"));
            }
        }

        [Fact]
        public void Order_sync_sends_orders_cancels_and_refuses_an_address_without_province_and_city()
        {
            m_Kj.Skus["KJP-001"] = "KJ1";
            m_Kj.Skus["KJP-002"] = "KJ2";
            m_Kj.Orders["KJ-SO-0901"] = new FenroLioServer.Doc { Id = "KJ-SO-0901", Flag = "1" };
            using (Wms w = new Wms())
            {
                w.Pick("科捷", "读取发货同步").Query().Tick("订单编码", "KJ-SO-1001", "KJ-SO-1002", "KJ-SO-1003", "KJ-SO-0901").Exec();
                Assert.Equal("江苏省南京市", m_Kj.Orders["KJ-SO-1001"].Province + m_Kj.Orders["KJ-SO-1001"].City);
                Assert.True(m_Kj.Orders.ContainsKey("KJ-SO-1002"));
                Assert.False(m_Kj.Orders.ContainsKey("KJ-SO-1003"));
                Assert.Equal("CANCEL", m_Kj.Orders["KJ-SO-0901"].Status);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'KJ-SO-1002'"));
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'KJ-SO-0901'"));
                Assert.Equal("失败", w.Grid.Rows.Cast<DataRow>().First(r => r["订单编码"].ToString() == "KJ-SO-1003")["操作结果"]);
                Assert.Contains("地址格式不正确", Db.Str("SELECT GROUP_CONCAT(AC0074) FROM wms_errlog WHERE AC0073 = 'KJ-SO-1003'"));
            }
        }

        [Fact]
        public void Order_sync_holds_back_an_order_with_a_line_of_no_quantity()
        {
            m_Kj.Skus["KJP-001"] = "KJ1";
            m_Kj.Skus["KJP-002"] = "KJ2";
            Db.Exec("UPDATE wms_order_item SET 发货数量 = '0' WHERE 订单编码 = 'KJ-SO-1002'");
            Db.Exec("INSERT INTO wms_order_item (订单编码, 商品条形码, 产品名称, 发货数量, 销售单价) VALUES ('KJ-SO-1002', 'KJP-001', '羽绒服 男款', '1', '599.00')");
            using (Wms w = new Wms())
            {
                w.Pick("科捷", "读取发货同步").Query().Tick("订单编码", "KJ-SO-1002").Exec();
                Assert.False(m_Kj.Orders.ContainsKey("KJ-SO-1002"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'KJ-SO-1002'"));
            }
        }

        [Fact]
        public void Stock_sync_sends_receipts_and_issues_with_their_direction()
        {
            m_Kj.Skus["KJP-001"] = "KJ1";
            m_Kj.Skus["KJP-002"] = "KJ2";
            using (Wms w = new Wms())
            {
                w.Pick("科捷", "库存信息同步").Query().Tick("出入库单号", "KJ-IN-2001", "KJ-OUT-2002").Exec();
                Assert.Equal("0", m_Kj.Orders["KJ-IN-2001"].Flag);
                Assert.Equal("5", m_Kj.Orders["KJ-OUT-2002"].Flag);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'KJ-OUT-2002'"));
            }
        }
    }
}
