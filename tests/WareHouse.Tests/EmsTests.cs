using System.Data;
using System.Linq;
using Xunit;
using EmsServer = WmsPartners.Ems;

namespace WmsTests
{
    /// <summary>EMS: the three operations of EMSBusinessLogic / EMSOperation (signed notices, one request per document).</summary>
    [Collection("backend")]
    public class EmsTests
    {
        readonly EmsServer m_Ems;

        public EmsTests(Backend backend)
        {
            backend.Reset();
            m_Ems = backend.Partner<EmsServer>("EMS");
        }

        [Fact]
        public void Order_sync_sends_orders_and_outbound_documents_and_holds_back_a_bad_quantity()
        {
            using (Wms w = new Wms())
            {
                w.Pick("EMS", "读取发货同步").Query().Tick("订单编码", "EMS-SO-1001", "EMS-SO-1002", "EMS-TO-1003", "EMS-SO-1004").Exec();
                Assert.Equal("WmsOrderNotice", m_Ems.Orders["EMS-SO-1002"].Service);
                Assert.Equal("WmsStockOutNotice", m_Ems.Orders["EMS-TO-1003"].Service);
                Assert.Equal("EMS-BJ01", m_Ems.Orders["EMS-SO-1001"].Warehouse);
                Assert.False(m_Ems.Orders.ContainsKey("EMS-SO-1004"));
                Assert.Contains("数量不符合规范", w.Grid.Rows.Cast<DataRow>().First(r => r["订单编码"].ToString() == "EMS-SO-1004")["操作结果"].ToString());
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'EMS-TO-1003'"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'EMS-SO-1004'"));
            }
        }

        [Fact]
        public void Stock_sync_sends_the_receipts()
        {
            using (Wms w = new Wms())
            {
                w.Pick("EMS", "库存信息同步").Query().Tick("出入库单号", "EMS-IN-2001", "EMS-IN-2002").Exec();
                Assert.Equal(200, m_Ems.Asns["EMS-IN-2002"].Lines["6908000000025"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'EMS-IN-2001'"));
            }
        }

        [Fact]
        public void Order_cancel_cancels_and_takes_an_already_cancelled_order_as_done()
        {
            m_Ems.Orders["EMS-SO-1001"] = new EmsServer.Doc { Id = "EMS-SO-1001" };
            m_Ems.Orders["EMS-SO-0901"] = new EmsServer.Doc { Id = "EMS-SO-0901", Status = "CANCEL" };
            Db.Exec("UPDATE wms_order SET 同步标记 = '已取消' WHERE 订单编码 = 'EMS-SO-1001'");
            using (Wms w = new Wms())
            {
                w.Pick("EMS", "订单取消").Query().Tick("订单编码", "EMS-SO-1001", "EMS-SO-0901").Exec();
                Assert.Equal("CANCEL", m_Ems.Orders["EMS-SO-1001"].Status);
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'EMS-SO-1001'"));
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'EMS-SO-0901'"));
            }
        }

        [Fact]
        public void Order_sync_after_an_order_cancel_marks_the_orders_taken()
        {
            m_Ems.Orders["EMS-SO-0901"] = new EmsServer.Doc { Id = "EMS-SO-0901" };
            using (Wms w = new Wms())
            {
                w.Pick("EMS", "订单取消").Query().Tick("订单编码", "EMS-SO-0901").Exec();
                w.Pick("EMS", "读取发货同步").Query().Tick("订单编码", "EMS-SO-1001", "EMS-SO-1002").Exec();
                Assert.True(m_Ems.Orders.ContainsKey("EMS-SO-1002"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'EMS-SO-1001'"));
                Assert.Equal("操作成功", w.Grid.Rows.Cast<DataRow>().First(r => r["订单编码"].ToString() == "EMS-SO-1002")["操作结果"]);
            }
        }
    }
}
