using System.Data;
using System.Linq;
using Xunit;
using WlbServer = WmsPartners.Wlb;

namespace WmsTests
{
    /// <summary>物流宝: the five operations of ClsWuliubaoWuliuBLL against the TOP (taobao.wlb.*) stand-in.</summary>
    [Collection("backend")]
    public class WlbTests
    {
        readonly WlbServer m_Wlb;

        public WlbTests(Backend backend)
        {
            backend.Reset();
            m_Wlb = backend.Partner<WlbServer>("物流宝");
        }

        void knowItems()
        {
            m_Wlb.Items["6906000000016"] = "5001";
            m_Wlb.Items["6906000000023"] = "5002";
            Db.Exec("UPDATE wms_product SET 仓储产品序号 = IF(条形码 = '6906000000016', '5001', '5002'), 同步标记 = '已同步' WHERE 仓储类型 = '物流宝'");
        }

        static DataRow row(Wms w, string key, string value)
        {
            return w.Grid.Rows.Cast<DataRow>().First(r => r[key].ToString() == value);
        }

        [Fact]
        public void Product_sync_adds_new_items_and_looks_up_the_id_of_an_item_already_there()
        {
            m_Wlb.Items["6906000000023"] = "4999";
            using (Wms w = new Wms())
            {
                w.Pick("物流宝", "商品信息同步").Query().Tick("条形码", "6906000000016", "6906000000023").Exec();
                Assert.Equal(m_Wlb.Items["6906000000016"], Db.Str("SELECT 仓储产品序号 FROM wms_product WHERE 条形码 = '6906000000016'"));
                Assert.Equal("4999", Db.Str("SELECT 仓储产品序号 FROM wms_product WHERE 条形码 = '6906000000023'"));
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6906000000023'"));
            }
        }

        [Fact]
        public void Order_sync_creates_orders_and_cancels_the_cancelled_one()
        {
            knowItems();
            WlbServer.Order old = new WlbServer.Order { OrderCode = "LBX1", OutBizCode = "WLB-SO-0901" };
            m_Wlb.Orders["LBX1"] = old;
            using (Wms w = new Wms())
            {
                w.Pick("物流宝", "读取发货同步").Query().Tick("订单编码", "WLB-SO-1001", "WLB-SO-1002", "WLB-SO-0901").Exec();
                WlbServer.Order created = m_Wlb.Orders.Values.First(o => o.OutBizCode == "WLB-SO-1002");
                Assert.Equal(3, created.Lines["5002"]);
                Assert.True(old.Cancelled);
                Assert.Equal(created.OrderCode, Db.Str("SELECT 仓储订单编号 FROM wms_order WHERE 订单编码 = 'WLB-SO-1002'"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'WLB-SO-1001'"));
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'WLB-SO-0901'"));
            }
        }

        [Fact]
        public void Shipment_query_takes_courier_and_waybill_and_reports_an_order_without_one()
        {
            m_Wlb.Orders["LBX1"] = new WlbServer.Order { OrderCode = "LBX1", OutBizCode = "WLB-SO-1001" };
            Db.Exec("UPDATE wms_order SET 同步标记 = '已导入', 仓储订单编号 = IF(订单编码 = 'WLB-SO-1001', 'LBX1', 'LBX404') WHERE 订单编码 IN ('WLB-SO-1001', 'WLB-SO-1002')");
            using (Wms w = new Wms())
            {
                w.Pick("物流宝", "获取发货订单").Query().Tick("订单编码", "WLB-SO-1001", "WLB-SO-1002").Exec();
                Assert.Equal("已发货", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'WLB-SO-1001'"));
                Assert.Equal(m_Wlb.Orders["LBX1"].WayBill, Db.Str("SELECT 物流单号 FROM wms_order WHERE 订单编码 = 'WLB-SO-1001'"));
                Assert.Equal("顺丰速运", row(w, "订单编码", "WLB-SO-1001")["快递公司"]);
                Assert.Equal("失败", row(w, "订单编码", "WLB-SO-1002")["操作结果"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'WLB-SO-1002'"));
            }
        }

        [Fact]
        public void Stock_sync_creates_the_receipt_order()
        {
            knowItems();
            using (Wms w = new Wms())
            {
                w.Pick("物流宝", "库存信息同步").Query().Tick("出入库单号", "WLB-IN-2001").Exec();
                WlbServer.Order receipt = m_Wlb.Orders.Values.Single(o => o.OutBizCode == "WLB-IN-2001");
                Assert.Equal("PURCHASE_IN", receipt.Type);
                Assert.Equal(90, receipt.Lines["5002"]);
                Assert.Equal(receipt.OrderCode, Db.Str("SELECT 仓储订单编号 FROM wms_stock WHERE 出入库单号 = 'WLB-IN-2001'"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'WLB-IN-2001'"));
            }
        }

        [Fact]
        public void Receipt_confirmation_completes_confirmed_receipts()
        {
            knowItems();
            WlbServer.Order receipt = new WlbServer.Order { OrderCode = "LBX2", OutBizCode = "WLB-IN-2001", Type = "PURCHASE_IN" };
            receipt.Lines["5001"] = 120;
            m_Wlb.Orders["LBX2"] = receipt;
            Db.Exec("UPDATE wms_stock SET 同步标记 = '已导入', 仓储订单编号 = 'LBX2' WHERE 出入库单号 = 'WLB-IN-2001'");
            using (Wms w = new Wms())
            {
                w.Pick("物流宝", "获取库存同步").Query().Tick("出入库单号", "WLB-IN-2001").Exec();
                Assert.True(receipt.Confirmed);
                Assert.Equal("已完成", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'WLB-IN-2001'"));
            }
        }
    }
}
