using System;
using System.Data;
using System.Linq;
using WareHouse;
using Xunit;
using FaWangServer = WmsPartners.FaWang;

namespace WmsTests
{
    /// <summary>发网: the seven operations of FaWangBusinessLogic against the 发网 stand-in, its signature and the
    /// 10-minute rule of 读取发货同步.</summary>
    [Collection("backend")]
    public class FaWangTests
    {
        readonly FaWangServer m_FaWang;

        public FaWangTests(Backend backend)
        {
            backend.Reset();
            m_FaWang = backend.Partner<FaWangServer>("发网");
            foreach (string sku in new[] { "6901000000011", "6901000000028", "6901000000035" }) m_FaWang.Products[sku] = sku;
        }

        static string Result(Wms w, string key, string value)
        {
            return w.Grid.Rows.Cast<DataRow>().First(r => r[key].ToString() == value)["操作结果"].ToString();
        }

        [Fact]
        public void Product_sync_sends_the_ticked_products_and_marks_them_synced()
        {
            m_FaWang.Products.Clear();
            using (Wms w = new Wms())
            {
                w.Pick("发网", "商品信息同步").Query().Tick("条形码", "6901000000011", "6901000000028").Exec();
                Assert.True(m_FaWang.Products.ContainsKey("6901000000011") && m_FaWang.Products.ContainsKey("6901000000028"));
                Assert.False(m_FaWang.Products.ContainsKey("6901000000035"));
                Assert.Equal("操作成功", Result(w, "条形码", "6901000000028"));
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 仓储类型 = '发网' AND 条形码 = '6901000000028'"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_product WHERE 仓储类型 = '发网' AND 条形码 = '6901000000035'"));
            }
        }

        [Fact]
        public void Order_sync_sends_the_orders_with_their_lines_and_marks_them_imported()
        {
            PublicCls.LastTime = DateTime.Now.AddMinutes(-11);
            using (Wms w = new Wms())
            {
                w.Pick("发网", "读取发货同步").Query().Tick("订单编码", "FW-SO-1001", "FW-SO-1002").Exec();
                Assert.True(m_FaWang.Orders.ContainsKey("FW-SO-1001"), w.Status + string.Join("\n", m_FaWang.Requests) + string.Join("|", w.Dialogs.Seen));
                Assert.Equal(2, m_FaWang.Orders["FW-SO-1001"].Lines["6901000000011"]);
                Assert.Equal(1, m_FaWang.Orders["FW-SO-1002"].Lines["6901000000028"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FW-SO-1001'"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FW-SO-1002'"));
            }
        }

        [Fact]
        public void Order_sync_runs_at_most_once_in_ten_minutes()
        {
            PublicCls.LastTime = DateTime.Now.AddMinutes(-3);
            using (Wms w = new Wms())
            {
                w.Pick("发网", "读取发货同步").Query().Tick("订单编码", "FW-SO-1001");
                Wms.Click(w.Ui.tsb_Exec);
                Assert.True(Wms.Pump(() => w.Dialogs.Seen.Any(s => s.Contains("不要提交太勤"))), string.Join("|", w.Dialogs.Seen));
                Wms.Pump(500);
                Assert.False(m_FaWang.Orders.ContainsKey("FW-SO-1001"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FW-SO-1001'"));
            }
        }

        [Fact]
        public void A_wrong_key_is_refused_by_the_warehouse_and_nothing_is_marked()
        {
            Db.Exec("UPDATE wms_store SET appKey = 'wrong-key' WHERE 仓储 = '发网'");
            m_FaWang.Products.Clear();
            using (Wms w = new Wms())
            {
                w.Pick("发网", "商品信息同步").Query().Tick("条形码", "6901000000035").Exec();
                Assert.Empty(m_FaWang.Products);
                Assert.Equal("非法的数字签名", Result(w, "条形码", "6901000000035"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_product WHERE 仓储类型 = '发网' AND 条形码 = '6901000000035'"));
            }
        }

        [Fact]
        public void Stock_sync_sends_in_and_out_documents_and_the_warehouse_counts_them()
        {
            using (Wms w = new Wms())
            {
                w.Pick("发网", "库存信息同步").Query().Tick("出入库单号", "FW-IN-2001", "FW-OUT-2002").Exec();
                Assert.Equal("IN", m_FaWang.Stocks["FW-IN-2001"].Type);
                Assert.Equal(45, m_FaWang.OnHand("6901000000011"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'FW-OUT-2002'"));
            }
        }

        [Fact]
        public void Order_cancel_cancels_known_orders_and_reports_unknown_ones()
        {
            m_FaWang.Orders["FW-SO-1002"] = new FaWangServer.Doc { Id = "FW-SO-1002", Member = "FWMEMBER01" };
            Db.Exec("UPDATE wms_order SET 同步标记 = '已取消' WHERE 订单编码 = 'FW-SO-1002'");
            using (Wms w = new Wms())
            {
                w.Pick("发网", "订单取消").Query().Tick("订单编码", "FW-SO-1002", "FW-SO-0901").Exec();
                Assert.Equal("CANCEL", m_FaWang.Orders["FW-SO-1002"].Status);
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FW-SO-1002'"));
                Assert.Equal("订单不存在", Result(w, "订单编码", "FW-SO-0901"));
                Assert.Equal("已取消", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'FW-SO-0901'"));
            }
        }

        [Fact]
        public void Stock_document_cancel_cancels_it_in_the_warehouse()
        {
            FaWangServer.Doc doc = new FaWangServer.Doc { Id = "FW-IN-1901", Member = "FWMEMBER01", Type = "IN" };
            doc.Lines["6901000000035"] = 10;
            m_FaWang.Stocks["FW-IN-1901"] = doc;
            using (Wms w = new Wms())
            {
                w.Pick("发网", "出入库单取消").Query().Tick("出入库单号", "FW-IN-1901").Exec();
                Assert.Equal("CANCEL", m_FaWang.Stocks["FW-IN-1901"].Status);
                Assert.Equal(0, m_FaWang.OnHand("6901000000035"));
                Assert.Equal("已处理", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'FW-IN-1901'"));
            }
        }

        [Fact]
        public void Return_sync_sends_the_return_of_a_known_order()
        {
            m_FaWang.Orders["FW-SO-1001"] = new FaWangServer.Doc { Id = "FW-SO-1001", Member = "FWMEMBER01" };
            using (Wms w = new Wms())
            {
                w.Pick("发网", "退货单同步").Query().Tick("退货单号", "FW-RT-3001").Exec();
                Assert.Equal(1, m_FaWang.Returns["FW-RT-3001"].Lines["6901000000011"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_return WHERE 退货单号 = 'FW-RT-3001'"));
            }
        }

        [Fact]
        public void Stock_query_shows_what_the_warehouse_holds()
        {
            FaWangServer.Doc doc = new FaWangServer.Doc { Id = "FW-IN-9", Member = "FWMEMBER01", Type = "IN" };
            doc.Lines["6901000000011"] = 12;
            m_FaWang.Stocks["FW-IN-9"] = doc;
            FaWangServer.Doc order = new FaWangServer.Doc { Id = "FW-SO-9", Member = "FWMEMBER01" };
            order.Lines["6901000000011"] = 2;
            m_FaWang.Orders["FW-SO-9"] = order;
            Db.Exec("UPDATE wms_product SET 同步标记 = '已同步' WHERE 仓储类型 = '发网'");
            using (Wms w = new Wms())
            {
                w.Pick("发网", "库存信息查询").Query().Tick("条形码", "6901000000011", "6901000000028").Exec();
                DataRow r = w.Grid.Rows.Cast<DataRow>().First(x => x["条形码"].ToString() == "6901000000011");
                Assert.Equal("12", r["库存数"]);
                Assert.Equal("10", r["可销售库存数"]);
                Assert.Equal("0", w.Grid.Rows.Cast<DataRow>().First(x => x["条形码"].ToString() == "6901000000028")["库存数"]);
            }
        }
    }
}
