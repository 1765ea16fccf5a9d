using System;
using System.Data;
using System.Linq;
using Xunit;
using BmlServer = WmsPartners.BmlQuery;

namespace WmsTests
{
    /// <summary>标杆物流: the four 执行 operations and the five queries of BiaoGanLogic / BiaoGan against the BMLQuery stand-in.</summary>
    [Collection("backend")]
    public class BiaoGanTests
    {
        readonly BmlServer m_Bml;

        public BiaoGanTests(Backend backend)
        {
            backend.Reset();
            m_Bml = backend.Partner<BmlServer>("标杆物流");
        }

        void stock()
        {
            m_Bml.Skus["6910000000015"] = "儿童积木";
            BmlServer.Doc asn = new BmlServer.Doc { Id = "BG-IN-1", WmsNo = "ASN1", Status = "40", Done = DateTime.Now.AddDays(-1) };
            asn.Lines["6910000000015"] = 100;
            m_Bml.Asns[asn.Id] = asn;
            BmlServer.Doc order = new BmlServer.Doc { Id = "BG-SO-1001", WmsNo = "SO1", Status = "80", Done = DateTime.Now, Carrier = "YTO", Value = "128.00" };
            order.Lines["6910000000015"] = 2;
            order.Prices["6910000000015"] = "64.00";
            m_Bml.Orders[order.Id] = order;
        }

        /// <summary>The queries have no 查询 step: the login is the one the last 查询 of 标杆物流 read.</summary>
        static Wms query(string operation, string typed)
        {
            Wms w = new Wms();
            w.Pick("标杆物流", "商品信息同步").Query();
            w.Pick("标杆物流", operation);
            Assert.False(w.Ui.tsbt_select.Visible);
            if (typed != null) w.Ui.tstb_Qcondition.Text = typed;
            return w;
        }

        static DataRow first(Wms w)
        {
            Assert.NotNull(w.Grid);
            Assert.True(w.Grid.Rows.Count > 0, "没有结果行");
            return w.Grid.Rows[0];
        }

        [Fact]
        public void Product_sync_sends_each_sku()
        {
            using (Wms w = new Wms())
            {
                w.Pick("标杆物流", "商品信息同步").Query().Tick("条形码", "6910000000015", "6910000000022").Exec();
                Assert.Equal("拼图", m_Bml.Skus["6910000000022"]);
                Assert.Equal("同步成功", w.Grid.Rows.Cast<DataRow>().First(r => r["条形码"].ToString() == "6910000000015")["操作结果"]);
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6910000000022'"));
            }
        }

        [Fact]
        public void Product_sync_sends_a_name_with_an_ampersand()
        {
            Db.Exec("UPDATE wms_product SET 产品名称 = '拼图&积木' WHERE 条形码 = '6910000000022'");
            using (Wms w = new Wms())
            {
                w.Pick("标杆物流", "商品信息同步").Query().Tick("条形码", "6910000000022").Exec();
                Assert.Equal("拼图&积木", m_Bml.Skus["6910000000022"]);
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6910000000022'"));
            }
        }

        [Fact]
        public void Order_sync_sends_the_batch_and_marks_the_orders_taken()
        {
            m_Bml.Skus["6910000000015"] = "儿童积木";
            m_Bml.Skus["6910000000022"] = "拼图";
            using (Wms w = new Wms())
            {
                w.Pick("标杆物流", "读取发货同步").Query().Tick("订单编码", "BG-SO-1001", "BG-SO-1002").Exec();
                Assert.Equal(5, m_Bml.Orders["BG-SO-1002"].Lines["6910000000022"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'BG-SO-1001'"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'BG-SO-1002'"));
                Assert.Equal("导入成功", w.Grid.Rows.Cast<DataRow>().First(r => r["订单编码"].ToString() == "BG-SO-1002")["操作结果"]);
            }
        }

        [Fact]
        public void Stock_sync_sends_the_receipts()
        {
            m_Bml.Skus["6910000000015"] = "儿童积木";
            m_Bml.Skus["6910000000022"] = "拼图";
            using (Wms w = new Wms())
            {
                w.Pick("标杆物流", "库存信息同步").Query().Tick("出入库单号", "BG-IN-2001", "BG-IN-2002").Exec();
                Assert.Equal(60, m_Bml.Asns["BG-IN-2002"].Lines["6910000000022"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'BG-IN-2001'"));
            }
        }

        [Fact]
        public void Order_cancel_cancels_an_order_not_shipped_and_not_a_shipped_one()
        {
            m_Bml.Orders["BG-SO-0901"] = new BmlServer.Doc { Id = "BG-SO-0901", WmsNo = "SO9" };
            m_Bml.Orders["BG-SO-0902"] = new BmlServer.Doc { Id = "BG-SO-0902", WmsNo = "SO8", Status = "80" };
            using (Wms w = new Wms())
            {
                w.Pick("标杆物流", "订单取消").Query().Tick("订单编码", "BG-SO-0901", "BG-SO-0902").Exec();
                Assert.Equal("90", m_Bml.Orders["BG-SO-0901"].Status);
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'BG-SO-0901'"));
                Assert.Equal("取消失败", w.Grid.Rows.Cast<DataRow>().First(r => r["订单编码"].ToString() == "BG-SO-0902")["操作结果"]);
                Assert.Equal("已取消", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'BG-SO-0902'"));
            }
        }

        [Fact]
        public void Order_status_query_asks_for_a_number_and_shows_the_status()
        {
            stock();
            using (Wms w = query("查询订单状态", null))
            {
                Assert.Equal("在此输入订单号", w.Ui.tstb_Qcondition.Text);
                w.Exec();
                Assert.Equal("请输入订单号", first(w)["错误"]);
                w.Ui.tstb_Qcondition.Text = "BG-SO-1001";
                w.Exec();
                Assert.Equal("完全发运&仓库单号SO1", first(w)["订单状态"]);
            }
        }

        [Fact]
        public void Stock_query_shows_the_stock_of_the_typed_sku()
        {
            stock();
            using (Wms w = query("查询库存状态", "6910000000015").Exec())
            {
                Assert.Equal("98", first(w)["库存总数"]);
            }
        }

        [Fact]
        public void Outbound_summary_of_today_sums_the_shipped_quantities()
        {
            stock();
            using (Wms w = query("查询出库汇总", null).Exec())
            {
                Assert.Contains(w.Dialogs.Seen, s => s.Contains("是否查询当天的数据"));
                Assert.Equal("2", first(w)["库存总数"]);
            }
        }

        [Fact]
        public void Receipt_details_of_yesterday_list_the_receipts_received_then()
        {
            stock();
            using (Wms w = query("查询入库明细", null))
            {
                w.Dialogs.Answer = "否|No";
                w.Exec();
                Assert.Equal("BG-IN-1", first(w)["客户入库单号"]);
            }
        }

        [Fact]
        public void Outbound_details_by_number_show_the_shipped_order()
        {
            stock();
            using (Wms w = query("查询出库明细", "BG-SO-1001").Exec())
            {
                Assert.Equal("SO1", first(w)["仓库SO编号"]);
                Assert.Equal("YTO", first(w)["承运人ID"]);
            }
        }
    }
}
