using System.Data;
using System.Linq;
using Xunit;
using BaishiServer = WmsPartners.Baishi;

namespace WmsTests
{
    /// <summary>百世: the operation of ClsBaishiWuliuBLL (JSON bizData, signed form POST to BaishiUrl).</summary>
    [Collection("backend")]
    public class BaishiTests
    {
        readonly BaishiServer m_Bs;

        public BaishiTests(Backend backend)
        {
            backend.Reset();
            m_Bs = backend.Partner<BaishiServer>("百世");
        }

        [Fact]
        public void Stock_sync_sends_the_documents_of_the_shop_and_logs_an_unknown_item()
        {
            BaishiServer.Doc sent = new BaishiServer.Doc { Id = "BS-IN-2002", WmsCode = "BSIN000900" };
            m_Bs.Docs["BS-IN-2002"] = sent;
            using (Wms w = new Wms())
            {
                w.Pick("百世", "库存信息同步");
                w.Ui.tsc_shop.ComboBox.SelectedIndex = 0;
                w.Query().Tick("出入库单号", "BS-IN-2001", "BS-IN-2002", "BS-OUT-2003", "BS-IN-2004").Exec();
                Assert.Equal(50, m_Bs.Docs["BS-IN-2001"].Lines["6911000000028"]);
                Assert.Equal("淘宝旗舰店", m_Bs.Docs["BS-IN-2001"].Shop);
                Assert.Equal("STOCK_OUT_CREATE", m_Bs.Docs["BS-OUT-2003"].Service);
                Assert.Equal(m_Bs.Docs["BS-OUT-2003"].WmsCode, Db.Str("SELECT 仓储订单编号 FROM wms_stock WHERE 出入库单号 = 'BS-OUT-2003'"));
                Assert.Equal("已导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'BS-IN-2002'"));
                Assert.False(m_Bs.Docs.ContainsKey("BS-IN-2004"));
                Assert.Equal("未导入", Db.Str("SELECT 同步标记 FROM wms_stock WHERE 出入库单号 = 'BS-IN-2004'"));
                Assert.Equal("失败：商品6911000000099不存在", w.Grid.Rows.Cast<DataRow>().First(r => r["出入库单号"].ToString() == "BS-IN-2004")["操作结果"]);
                Assert.Equal("商品6911000000099不存在", Db.Str("SELECT AC0075 FROM wms_errlog WHERE AC0073 = 'BS-IN-2004'"));
            }
        }
    }
}
