using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using ItochuServer = WmsPartners.Itochu;

namespace WmsTests
{
    /// <summary>伊藤忠: the four instruction files sent by FTP and the four result files taken back (ItochuBusinessLogic).</summary>
    [Collection("backend")]
    public class ItochuTests
    {
        readonly ItochuServer m_Itochu;

        public ItochuTests(Backend backend)
        {
            backend.Reset();
            m_Itochu = backend.Partner<ItochuServer>("伊藤忠");
        }

        string outbox(string name, params string[][] lines)
        {
            string path = Path.Combine(m_Itochu.Root, "Y_U", name);
            File.WriteAllText(path, string.Concat(lines.Select(l => string.Join("\b", l) + "\r\n")), new UTF8Encoding(false));
            return path;
        }

        /// <summary>The 回传 operations have no 查询: the FTP account is the one the last 查询 of 伊藤忠 read.</summary>
        static Wms openAfterAQuery()
        {
            Wms w = new Wms();
            w.Pick("伊藤忠", "商品信息同步").Query();
            return w;
        }

        [Fact]
        public void Product_sync_uploads_an_item_file_the_warehouse_takes()
        {
            using (Wms w = new Wms())
            {
                w.Pick("伊藤忠", "商品信息同步").Query().Tick("条形码", "6903000000013", "6903000000020").Exec();
                Assert.Equal("纯棉浴巾", m_Itochu.Items["6903000000020"]);
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_product WHERE 条形码 = '6903000000013'"));
                Assert.Contains("成功2条", w.Status);
            }
        }

        [Fact]
        public void Order_sync_uploads_shipping_instructions_and_only_known_items_ship()
        {
            m_Itochu.Items["6903000000013"] = "纯棉毛巾";
            using (Wms w = new Wms())
            {
                w.Pick("伊藤忠", "读取发货同步").Query().Tick("订单编码", "ITC-SO-1001", "ITC-SO-1002").Exec();
                Assert.Contains(m_Itochu.Shipped, s => s.StartsWith("SO ITC-SO-1001"));
                Assert.DoesNotContain(m_Itochu.Shipped, s => s.Contains("ITC-SO-1002"));
                Assert.Equal(98, m_Itochu.OnHand["6903000000013"]);
                Assert.Equal("已同步", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'ITC-SO-1002'"));
            }
        }

        [Fact]
        public void Shipment_return_takes_the_waybills_and_removes_the_file()
        {
            Db.Exec("UPDATE wms_order SET 同步标记 = '已同步' WHERE 仓储类型 = '伊藤忠'");
            string file = outbox("SHIP-20261213100000000.shupl",
                new[] { "SHHDRUP", "ITC-SH", "ITC-SO-1001", "ITC", "2026-12-13 10:00:00", "EMS", "ITC880001", "", "黄浦区", "", "SO" },
                new[] { "SHHDRUP", "ITC-SH", "ITC-SO-1002", "ITC", "2026-12-13 10:00:00", "快递", "ITC880002", "", "徐汇区", "", "SO" });
            using (Wms w = openAfterAQuery())
            {
                w.Pick("伊藤忠", "发货回传");
                Assert.False(w.Ui.tsbt_select.Visible);
                w.Exec();
                Assert.Equal("已发货", Db.Str("SELECT 同步标记 FROM wms_order WHERE 订单编码 = 'ITC-SO-1002'"));
                Assert.Equal("ITC880001", Db.Str("SELECT 物流单号 FROM wms_order WHERE 订单编码 = 'ITC-SO-1001'"));
                Assert.False(File.Exists(file));
                Assert.Equal(2, w.Grid.Rows.Count);
            }
        }

        [Fact]
        public void Factory_return_result_completes_the_outbound_document()
        {
            Db.Exec("UPDATE wms_stock SET 同步标记 = '已导入' WHERE 出入库单号 = 'ITC-OUT-2002'");
            outbox("SHIPF-20261213100000000.shupl", new[] { "SHDTLUP", "ITC", "ITC-OUT-2002", "6903000000020", "3", "", "RT", "1" });
            using (Wms w = openAfterAQuery())
            {
                w.Pick("伊藤忠", "返厂回传").Exec();
                Assert.Equal("已完成", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'ITC-OUT-2002'"));
            }
        }

        [Fact]
        public void Return_receipt_result_completes_the_return()
        {
            Db.Exec("UPDATE wms_return SET 同步标记 = '已导入' WHERE 退货单号 = 'ITC-RT-3001'");
            outbox("RECV-20261213100000000.rcupl", new[] { "RCDTLUP", "ITC-RT-3001", "3", "1", "ITC", "6903000000013", "1", "" });
            using (Wms w = openAfterAQuery())
            {
                w.Pick("伊藤忠", "退货回传").Exec();
                Assert.Equal("已完成", Db.Str("SELECT 同步标记 FROM wms_return WHERE 退货单号 = 'ITC-RT-3001'"));
            }
        }

        [Fact]
        public void Daily_stock_shows_the_warehouse_stock_file()
        {
            outbox("IBAL-" + DateTime.Now.ToString("yy-MM-dd") + ".upl",
                new[] { "INVUP", "ITC-SH", "ITC", "6903000000013", "98", "GOOD" },
                new[] { "INVUP", "ITC-SH", "ITC", "6903000000020", "47", "GOOD" });
            using (Wms w = openAfterAQuery())
            {
                w.Pick("伊藤忠", "日在库实绩").Exec();
                Assert.Equal("47", w.Grid.Rows.Cast<DataRow>().First(r => r["Item"].ToString() == "6903000000020")["On_hand_qty"]);
            }
        }

        [Fact]
        public void Return_sync_uploads_receipt_instructions_the_warehouse_receives()
        {
            m_Itochu.Items["6903000000013"] = "纯棉毛巾";
            using (Wms w = new Wms())
            {
                w.Pick("伊藤忠", "退货单同步").Query().Tick("退货单号", "ITC-RT-3001").Exec();
                Assert.Contains("ITC-RT-3001 6903000000013x1", m_Itochu.Received);
                Assert.Equal(101, m_Itochu.OnHand["6903000000013"]);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_return WHERE 退货单号 = 'ITC-RT-3001'"));
            }
        }

        [Fact]
        public void Other_issue_uploads_a_return_to_factory_instruction()
        {
            m_Itochu.Items["6903000000020"] = "纯棉浴巾";
            using (Wms w = new Wms())
            {
                w.Pick("伊藤忠", "其他出库单").Query().Tick("出入库单号", "ITC-OUT-2002").Exec();
                Assert.Contains("RT ITC-OUT-2002 6903000000020x3", m_Itochu.Shipped);
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'ITC-OUT-2002'"));
            }
        }
    }
}
