using System;
using System.Data;
using System.Linq;
using Xunit;

namespace WmsTests
{
    /// <summary>The WMS form's own rules: 执行 needs a 查询 first, and the 操作日志 tab's log query.</summary>
    [Collection("backend")]
    public class WmsFormTests
    {
        public WmsFormTests(Backend backend)
        {
            backend.Reset();
        }

        [Fact]
        public void Exec_without_a_query_is_refused_and_sends_nothing()
        {
            using (Wms w = new Wms())
            {
                w.Pick("富勒", "商品信息同步");
                Wms.Click(w.Ui.tsb_Exec);
                Assert.True(Wms.Pump(() => w.Dialogs.Seen.Any(s => s.Contains("请点击查询按钮"))), string.Join("|", w.Dialogs.Seen));
                Assert.True(w.Ui.tsb_Exec.Enabled);
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM wms_httplog")));
            }
        }

        [Fact]
        public void Log_query_lists_a_partners_entries_of_the_operation_between_the_dates()
        {
            Db.Exec(@"INSERT INTO wms_errlog (AC0070, AC0073, EC0104, AC0071, AC0077, AC0074, AC0075, AC0072, 时间) VALUES
                ('富勒', 'SKU-A', '', 'putSKUData', '', '商品缺少SKU或名称', '', '商品信息同步', NOW()),
                ('富勒', 'SKU-B', '', 'putSKUData', '', '旧的记录', '', '商品信息同步', NOW() - INTERVAL 3 DAY),
                ('富勒', 'SO-C', '', 'putSOData', '', '订单', '', '读取发货同步', NOW()),
                ('发网', 'SKU-D', '', 'RequestProductInfo', '', '别的仓储', '', '商品信息同步', NOW())");
            using (Wms w = new Wms())
            {
                ((System.Windows.Forms.TabControl)w.Ui.Controls.Find("tabmain", true)[0]).SelectedIndex = 1;
                Wms.Pump(100);
                w.Ui.cboWType.SelectedIndex = w.Ui.cboWType.Items.Cast<DataRowView>().ToList().FindIndex(r => r["objjc"].ToString() == "富勒");
                w.Ui.cboOtype.SelectedIndex = w.Ui.cboOtype.Items.Cast<DataRowView>().ToList().FindIndex(r => r["AC0072"].ToString() == "商品信息同步");
                w.Ui.dtpstime.Value = DateTime.Today.AddDays(-1);
                w.Ui.dtpetime.Value = DateTime.Today;
                w.Ui.btnshow.PerformClick();
                Wms.Pump(200);
                DataTable logs = (DataTable)w.Ui.dgvlogs.DataSource;
                Assert.Equal(new[] { "SKU-A" }, logs.Rows.Cast<DataRow>().Select(r => r["单号"].ToString()).ToArray());
                Assert.Equal("商品缺少SKU或名称", logs.Rows[0]["信息"]);
            }
        }
    }
}
