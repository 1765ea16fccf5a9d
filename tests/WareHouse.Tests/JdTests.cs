using System.Data;
using System.Linq;
using Xunit;
using JdServer = WmsPartners.JdWms;

namespace WmsTests
{
    /// <summary>京东: the six operations of JDBusinessLogic / JDOperation against the JD warehouse stand-in.</summary>
    [Collection("backend")]
    public class JdTests
    {
        readonly JdServer m_Jd;

        public JdTests(Backend backend)
        {
            backend.Reset();
            m_Jd = backend.Partner<JdServer>("京东");
        }

        void knowGoods()
        {
            m_Jd.Goods["6904000000014"] = "EMG1";
            m_Jd.Goods["6904000000021"] = "EMG2";
        }

        static string result(Wms w, string key, string value)
        {
            return w.Grid.Rows.Cast<DataRow>().First(r => r[key].ToString() == value)["操作结果"].ToString();
        }

        [Fact]
        public void Product_sync_registers_the_goods_and_keeps_their_jd_numbers()
        {
            using (Wms w = new Wms())
            {
                w.Pick("京东", "商品信息同步").Query().Tick("条形码", "6904000000014", "6904000000021").Exec();
                Assert.Equal(2, m_Jd.Goods.Count);
                Assert.Equal(m_Jd.Goods["6904000000021"], Db.Str("SELECT 仓储产品序号 FROM wms_product WHERE 条形码 = '6904000000021'"));
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6904000000014'"));
            }
        }

        [Fact]
        public void Order_sync_creates_outbound_orders_and_refuses_unregistered_goods()
        {
            knowGoods();
            using (Wms w = new Wms())
            {
                w.Pick("京东", "读取发货同步").Query().Tick("订单编码", "JD-SO-1001", "JD-SO-1002", "JD-SO-1003").Exec();
                Assert.Equal(2, m_Jd.Orders.Count);
                string so = Db.Str("SELECT 仓储订单编号 FROM wms_order WHERE 订单编码 = 'JD-SO-1002'");
                Assert.Equal(2, m_Jd.Orders[so].Lines["6904000000021"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'JD-SO-1001'"));
                Assert.Contains("未在京东仓储备案", result(w, "订单编码", "JD-SO-1003"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'JD-SO-1003'"));
            }
        }

        [Fact]
        public void Shipment_query_takes_the_waybill_of_shipped_orders()
        {
            knowGoods();
            m_Jd.Orders["ESL1"] = new JdServer.Order { EclpSoNo = "ESL1", IsvUUID = "JD-SO-1001" };
            Db.Exec("UPDATE wms_order SET 同步标记 = '已导入', 仓储订单编号 = 'ESL1' WHERE 订单编码 = 'JD-SO-1001'");
            using (Wms w = new Wms())
            {
                w.Pick("京东", "获取发货订单").Query().Tick("订单编码", "JD-SO-1001").Exec();
                Assert.Equal("已发货", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'JD-SO-1001'"));
                Assert.Equal(m_Jd.Orders["ESL1"].WayBill, Db.Str("SELECT 物流单号 FROM wms_order WHERE 订单编码 = 'JD-SO-1001'"));
                Assert.Equal("京东快递", Db.Str("SELECT 物流公司 FROM wms_order WHERE 订单编码 = 'JD-SO-1001'"));
            }
        }

        [Fact]
        public void Stock_sync_creates_a_purchase_order_for_the_receipt()
        {
            knowGoods();
            using (Wms w = new Wms())
            {
                w.Pick("京东", "库存信息同步").Query().Tick("出入库单号", "JD-IN-2001").Exec();
                string po = Db.Str("SELECT 仓储订单编号 FROM wms_stock WHERE 出入库单号 = 'JD-IN-2001'");
                Assert.Equal(150, m_Jd.Pos[po].Lines["6904000000021"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'JD-IN-2001'"));
            }
        }

        [Fact]
        public void Receipt_query_completes_received_documents()
        {
            knowGoods();
            JdServer.Order po = new JdServer.Order { EclpSoNo = "EPL1", IsvUUID = "JD-IN-2001", Status = "10" };
            po.Lines["6904000000014"] = 200;
            m_Jd.Pos["EPL1"] = po;
            Db.Exec("UPDATE wms_stock SET 同步标记 = '已导入', 仓储订单编号 = 'EPL1' WHERE 出入库单号 = 'JD-IN-2001'");
            using (Wms w = new Wms())
            {
                w.Pick("京东", "获取库存同步").Query().Tick("出入库单号", "JD-IN-2001").Exec();
                Assert.Equal("已完成", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'JD-IN-2001'"));
                Assert.Equal(200, m_Jd.OnHand["6904000000014"]);
            }
        }

        [Fact]
        public void Order_cancel_cancels_waiting_orders_and_not_shipped_ones()
        {
            m_Jd.Orders["ESL1"] = new JdServer.Order { EclpSoNo = "ESL1", IsvUUID = "JD-SO-1001" };
            m_Jd.Orders["ESL2"] = new JdServer.Order { EclpSoNo = "ESL2", IsvUUID = "JD-SO-1002", Status = "10034" };
            Db.Exec("UPDATE wms_order SET 同步标记 = '已取消', 仓储订单编号 = CASE 订单编码 WHEN 'JD-SO-1001' THEN 'ESL1' ELSE 'ESL2' END WHERE 订单编码 IN ('JD-SO-1001', 'JD-SO-1002')");
            using (Wms w = new Wms())
            {
                w.Pick("京东", "订单取消").Query().Tick("订单编码", "JD-SO-1001", "JD-SO-1002").Exec();
                Assert.Equal("10009", m_Jd.Orders["ESL1"].Status);
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'JD-SO-1001'"));
                Assert.Contains("已发货", result(w, "订单编码", "JD-SO-1002"));
                Assert.Equal("已取消", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'JD-SO-1002'"));
            }
        }
    }
}
