using System.Data;
using System.Linq;
using Xunit;
using RenvivoServer = WmsPartners.Renvivo;

namespace WmsTests
{
    /// <summary>厚德宝: the four operations of ClsRenvivoBLL (XML templates, signed form POST to SetKey4 + service).</summary>
    [Collection("backend")]
    public class RenvivoTests
    {
        readonly RenvivoServer m_Hdb;

        public RenvivoTests(Backend backend)
        {
            backend.Reset();
            m_Hdb = backend.Partner<RenvivoServer>("厚德宝");
        }

        [Fact]
        public void Product_sync_pushes_items_and_takes_an_existing_one_as_done()
        {
            m_Hdb.Items["6907000000024"] = "不锈钢汤锅";
            using (Wms w = new Wms())
            {
                w.Pick("厚德宝", "商品信息同步").Query().Tick("条形码", "6907000000017", "6907000000024").Exec();
                Assert.Equal("竹制砧板", m_Hdb.Items["6907000000017"]);
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6907000000017'"));
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6907000000024'"));
            }
        }

        [Fact]
        public void Order_sync_pushes_orders_cancels_the_cancelled_and_reports_an_unknown_item()
        {
            m_Hdb.Items["6907000000017"] = "竹制砧板";
            m_Hdb.Orders["HDB-SO-0901"] = new RenvivoServer.Doc { Id = "HDB-SO-0901" };
            using (Wms w = new Wms())
            {
                w.Pick("厚德宝", "读取发货同步").Query().Tick("订单编码", "HDB-SO-1001", "HDB-SO-1002", "HDB-SO-0901").Exec();
                Assert.Equal("HDB-WH01", m_Hdb.Orders["HDB-SO-1001"].Warehouse);
                Assert.Equal("CANCEL", m_Hdb.Orders["HDB-SO-0901"].Status);
                Assert.False(m_Hdb.Orders.ContainsKey("HDB-SO-1002"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'HDB-SO-1001'"));
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'HDB-SO-0901'"));
                Assert.Equal("同步发货操作失败", w.Grid.Rows.Cast<DataRow>().First(r => r["订单编码"].ToString() == "HDB-SO-1002")["操作结果"]);
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'HDB-SO-1002'"));
            }
        }

        [Fact]
        public void Stock_sync_pushes_receipts_only()
        {
            m_Hdb.Items["6907000000017"] = "竹制砧板";
            m_Hdb.Items["6907000000024"] = "不锈钢汤锅";
            using (Wms w = new Wms())
            {
                w.Pick("厚德宝", "库存信息同步").Query().Tick("出入库单号", "HDB-IN-2001", "HDB-OUT-2002").Exec();
                Assert.Equal(80, m_Hdb.Entries["HDB-IN-2001"].Lines["6907000000017"]);
                Assert.False(m_Hdb.Entries.ContainsKey("HDB-OUT-2002"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'HDB-IN-2001'"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'HDB-OUT-2002'"));
            }
        }

        [Fact]
        public void Return_sync_pushes_the_return_of_the_order()
        {
            m_Hdb.Items["6907000000017"] = "竹制砧板";
            using (Wms w = new Wms())
            {
                w.Pick("厚德宝", "退货单同步").Query().Tick("出入库单号", "HDB-RT-3001").Exec();
                Assert.Equal("HDB-SO-1001", m_Hdb.Returns["HDB-RT-3001"].Ref);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_return WHERE 退货单号 = 'HDB-RT-3001'"));
            }
        }
    }
}
