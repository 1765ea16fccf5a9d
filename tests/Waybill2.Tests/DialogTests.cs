using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MeldeNix;
using TelraVo.UI;
using TelraVo.UserControls;
using Waybill.Tests;
using Xunit;

namespace Waybill2.Tests
{
    /// <summary>The pre-assignment dialog as QualeNo's print screen opens it, with the orders it hands over.</summary>
    [Collection("waybill2")]
    public class DialogTests
    {
        readonly Backend b;

        public DialogTests(Backend backend)
        {
            b = backend;
            b.Sql("UPDATE yfp_version SET 版本号 = '1.0.0.0'");
        }

        [Fact]
        public void Print_dialog_chooses_TTKDEX_for_its_orders_gets_numbers_uploads_the_GBK_form_and_saves()
        {
            string[] orders = b.Orders("天天快递", Backend.Order("U-G1"), Backend.Order("U-G2", "收货人", "郑收货", "买家地址", "长江路8号"));
            DataTable picked = new DataTable();
            picked.Columns.Add("订单编号");
            picked.Columns.Add("快递公司名称");
            picked.Columns.Add("快递单号");
            foreach (string o in orders) picked.Rows.Add(o, "天天快递", "");
            int issued = b.Ttkdex.Issued.Count;
            List<string> lines = null;
            string shown = null;
            PreassignedNumForm form = new PreassignedNumForm(picked);
            Func<PreassignedNumControl> control = () => Ui.Field<PreassignedNumControl>(form, "preassignedNumControl");
            Func<List<string>> listed = () => Ui.Field<ListBoxControl>(control(), "listBox_message").Items.Cast<object>().Select(Convert.ToString).ToList();
            Ui.Run(() => form.ShowDialog(),
                () =>
                {
                    if (!form.Visible) return false;
                    shown = Ui.Field<LookUpEdit>(control(), "lup_express").Text;
                    Ui.Click(Ui.Field<SimpleButton>(control(), "btn_Confirm"));
                    return true;
                },
                () => !control().isActive && listed().Contains("已预分配完毕"),
                () => { lines = listed(); form.Close(); return true; });

            Assert.Equal("天天快递", shown);
            Assert.Contains("共请求了2条,成功分配了:2条", lines);
            Assert.Equal(issued + 2, b.Ttkdex.Issued.Count);
            Assert.Equal(b.Ttkdex.FindOrder("U-G1").WaybillNo, b.Number("U-G1"));
            Assert.Equal(b.Ttkdex.FindOrder("U-G2").WaybillNo, b.Number("U-G2"));
            Assert.Equal("郑收货", b.Ttkdex.FindOrder("U-G2").Fields["receiver/name"]);
            Assert.Equal("长江路8号", b.Ttkdex.FindOrder("U-G2").Fields["receiver/address"]);
            Assert.Equal(new[] { "U-G1", "U-G2" }, PreassignedNumResult.ResultTable.Rows.Cast<DataRow>().Select(r => r["订单编号"].ToString()).OrderBy(x => x));
        }
    }
}
