using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PelnoTix;
using PelnoTix.View;
using PelnoTix.ZENDAZOUserControl;
using TALVENO.Controls;
using TALVENO.MODEL;
using Xunit;

namespace PelnoTixOrderEntry.Tests
{
    /// <summary>
    /// The POS window (PosOrder, as the order entry main form's 【Pos管理】 opens it) and what it opens: scanning, the
    /// customer lookup, checkout, cart operations and held orders, reprint, receipt templates, settings, reload.
    /// </summary>
    public class PosTests : IClassFixture<ServerFixture>
    {
        public PosTests(ServerFixture f) { }

        /// <summary>Opens the POS as the main form does (its constructor loads the local data first) and shows it.</summary>
        static PosOrder OpenPos()
        {
            PosOrder pos = null;
            Ui.WithDialogs(() => { pos = new PosOrder(); pos.Show(); Application.DoEvents(); }, f => f is OrderEntryLodingAidForm);
            return pos;
        }

        static WFPUSER_T0404Model Model(PosOrder pos) { return Ui.Field<WFPUSER_T0404Model>(pos, "modelt0404"); }

        static List<string> Scan(PosOrder pos, params string[] codes)
        {
            TextEdit kw = Ui.Field<TextEdit>(pos, "txtKeyWord");
            return Ui.WithDialogs(() =>
            {
                foreach (string code in codes)
                {
                    kw.Text = code;
                    Ui.Call(pos, "txtKeyWord_KeyPress_1", kw, new KeyPressEventArgs('\r'));
                }
            }, f => { if (f is OrderEntrySearchProductAidForm) { f.Close(); return true; } return false; });
        }

        /// <summary>Chooses the first shop and presses 收款; the pay dialog gets the given cash (and discount) and 确定.</summary>
        static List<string> Pay(PosOrder pos, params string[] cash)
        {
            ComboBox shop = Ui.Field<ComboBox>(pos, "Txt_shrssdp");
            if (shop.Items.Count > 0) shop.SelectedIndex = 0;
            int attempt = 0;
            return Ui.WithDialogs(() => Ui.Call(pos, "btnGetPay_Click", pos, EventArgs.Empty), f =>
            {
                if (!(f is ZendazoPayCash)) return false;
                Ui.Later(f, () =>
                {
                    foreach (string c in cash)
                    {
                        Ui.Field<TextEdit>(f, "txtPayCash").Text = c;
                        Ui.Call(f, "btnSure_Click", f, EventArgs.Empty);
                        attempt++;
                        if (!f.Visible) return;
                    }
                    f.Close();
                });
                return true;
            });
        }

        static int Lines(PosOrder pos)
        {
            int n = 0;
            foreach (TALVENO.MODEL.WFPUSER_T0408Model m in Model(pos).T0408) if (m.TD0502 != "合计") n++;
            return n;
        }

        [Fact]
        public void Start_loads_warehouse_shop_salespeople_and_a_new_order_number()
        {
            PosOrder pos = OpenPos();
            Assert.Equal("WH01", Ui.Field<C_GridLookUpEdit>(pos, "Ddl_kxc").SelectRow["仓库编号"]);
            Assert.Equal(1, Ui.Field<ComboBox>(pos, "Txt_shrssdp").Items.Count);
            Assert.Equal(3, Ui.Field<ComboBox>(pos, "ddlYWY").Items.Count);
            Assert.Matches("^POS\\d{6}S\\d+$", Model(pos).AC0018);
            Assert.Equal(ServerFixture.User, Model(pos).TC0359);
            pos.Close();
        }

        [Fact]
        public void Scanning_adds_products_and_sets_and_an_unknown_code_opens_the_search()
        {
            PosOrder pos = OpenPos();
            bool searched = false;
            Ui.WithDialogs(() =>
            {
                TextEdit kw = Ui.Field<TextEdit>(pos, "txtKeyWord");
                foreach (string code in new[] { "6900000000011", "6900000000011", "6900000000035", "nosuchcode" })
                {
                    kw.Text = code;
                    Ui.Call(pos, "txtKeyWord_KeyPress_1", kw, new KeyPressEventArgs('\r'));
                }
            }, f => { if (f is OrderEntrySearchProductAidForm) { searched = true; f.Close(); return true; } return false; });
            Assert.True(searched);
            WFPUSER_T0404Model m = Model(pos);
            Assert.Equal(2, m.T0408["P001-01"].EI0734);
            Assert.Equal(1, m.T0408["P003-01"].AI0520);
            Assert.Equal(2 * 59 + 149, m.AM0030);
            pos.Close();
        }

        [Fact]
        public void Customer_lookup_fills_the_member_fields()
        {
            PosOrder pos = OpenPos();
            C_GridLookUpEdit key = Ui.Field<C_GridLookUpEdit>(pos, "Txt_shrgjz");
            ComboBox combo = Ui.Field<ComboBox>(key, "Inner");
            Ui.WithDialogs(() =>
            {
                typeof(C_GridLookUpEdit).GetField("typed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(key, true);
                combo.Text = "M0001";
                Assert.Equal(1, combo.Items.Count);
                combo.SelectedIndex = 0;
            });
            Assert.Equal("王五", Ui.Field<LabelControl>(pos, "lblEC0150").Text);
            Assert.Equal("KH001", Model(pos).EC0151);
            Assert.Equal("200.00", Model(pos).AM0002);
            pos.Close();
        }

        [Fact]
        public void Checkout_stores_the_order_refusing_too_little_cash_first()
        {
            PosOrder pos = OpenPos();
            Scan(pos, "6900000000028", "6900000000028");
            List<string> seen = Pay(pos, "100", "300");
            Assert.Contains("找零不能为负数！", seen);
            Assert.Contains("付款成功", seen);
            Assert.Equal(0, Lines(pos));
            string no = Ui.Field<TextBox>(pos, "txtLastOrder").Text;
            Assert.Equal(198m, ServerFixture.Scalar("SELECT 实收金额 FROM poe_order WHERE 订单编号 = @p0", no));
            Assert.Equal(2L, Convert.ToInt64(ServerFixture.Scalar("SELECT SUM(数量) FROM poe_order_line WHERE 订单编号 = @p0", no)));
            pos.Close();
        }

        [Fact]
        public void Prepaid_payment_checks_the_password_and_takes_the_balance()
        {
            PosOrder pos = OpenPos();
            C_GridLookUpEdit key = Ui.Field<C_GridLookUpEdit>(pos, "Txt_shrgjz");
            ComboBox combo = Ui.Field<ComboBox>(key, "Inner");
            Ui.WithDialogs(() =>
            {
                typeof(C_GridLookUpEdit).GetField("typed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(key, true);
                combo.Text = "M0001";
                combo.SelectedIndex = 0;
            });
            Scan(pos, "6900000000011");
            decimal before = (decimal)ServerFixture.Scalar("SELECT AM0002 FROM poe_balance WHERE 编号 = 'edb_c001'");
            ComboBox shop = Ui.Field<ComboBox>(pos, "Txt_shrssdp");
            shop.SelectedIndex = 0;
            List<string> seen = Ui.WithDialogs(() => Ui.Call(pos, "btnGetPay_Click", pos, EventArgs.Empty), f =>
            {
                if (!(f is ZendazoPayCash)) return false;
                Ui.Later(f, () =>
                {
                    ComboBox way = Ui.Field<ComboBox>(f, "ddlPayWay");
                    way.Text = "预付款";
                    Ui.Call(f, "ddlPayWay_SelectionChangeCommitted", way, EventArgs.Empty);
                    Ui.Field<TextBox>(f, "txtPwd").Text = "wrong";
                    Ui.Call(f, "btnSure_Click", f, EventArgs.Empty);
                    Ui.Field<TextBox>(f, "txtPwd").Text = "123456";
                    Ui.Call(f, "btnSure_Click", f, EventArgs.Empty);
                    if (f.Visible) f.Close();
                });
                return true;
            });
            Assert.Contains("密码错误", seen);
            Assert.Contains("付款成功", seen);
            Assert.Equal(before - 59m, (decimal)ServerFixture.Scalar("SELECT AM0002 FROM poe_balance WHERE 编号 = 'edb_c001'"));
            pos.Close();
        }

        [Fact]
        public void Cart_delete_quantity_cancel_and_held_orders_by_hotkey()
        {
            PosOrder pos = OpenPos();
            PosShoppingCar car = Ui.Field<PosShoppingCar>(pos, "posShoppingCar1");
            var gv = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(car, "gvShoppingCar");
            Scan(pos, "6900000000011", "6900000000028");
            gv.FocusedRowHandle = 0;
            Ui.WithDialogs(() => Ui.Call(car, "btnDeleteRow_ItemClick", car, null));
            Assert.Equal(1, Lines(pos));
            Assert.Null(Model(pos).T0408["P001-01"]);
            gv.SetRowCellValue(0, "订货数量", "3");
            Assert.Equal(3, Model(pos).TI0110);

            // F1 (挂单, from the server's hotkeys) parks the cart in the local order tables, F2 (取单) brings it back
            Message msg = new Message();
            List<string> seen = Ui.WithDialogs(() => Ui.Call(pos, "ProcessCmdKey", msg, Keys.F1));
            Assert.Contains(seen, s => s.StartsWith("挂单成功"));
            Assert.Equal("3", new PelnoTix.Localhost.BLL.WFPUSER_T0404LocalhostBLL().GetOrdersT0404("", "2000-01-01", "2999-01-01").Rows[0]["产品总条数"].ToString());
            Assert.Equal(0, Lines(pos));
            Ui.WithDialogs(() => Ui.Call(pos, "ProcessCmdKey", msg, Keys.F2), f =>
            {
                if (!(f is PosGetOrder)) return false;
                Ui.Later(f, () =>
                {
                    Ui.WaitFor(() => Ui.Field<DataGridView>(f, "gvOrders").Rows.Count > 0);
                    Ui.Call(f, "btnTake_Click", f, EventArgs.Empty);
                });
                return true;
            });
            Assert.Equal(3, Model(pos).T0408["P002-01"].EI0734);
            Assert.Equal(0, new PelnoTix.Localhost.BLL.WFPUSER_T0404LocalhostBLL().GetOrdersT0404("", "2000-01-01", "2999-01-01").Rows.Count);

            List<string> cancel = Ui.WithDialogs(() => Ui.Call(car, "btnCancelBill_ItemClick", car, null));
            Assert.Contains("是否确定整单撤销？", cancel);
            Assert.Equal(0, Lines(pos));
            pos.Close();
        }

        [Fact]
        public void Reprint_finds_the_order_and_its_lines()
        {
            PosOrder pos = OpenPos();
            Scan(pos, "6900000000011");
            Pay(pos, "100");
            string no = Ui.Field<TextBox>(pos, "txtLastOrder").Text;
            PrintOrder print = new PrintOrder();
            print.Show();
            Ui.Field<TextEdit>(print, "txtAc0018").Text = no;
            Ui.Call(print, "btnSearch_Click", print, EventArgs.Empty);
            var gv = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(print, "gvT0404");
            Assert.Equal(1, gv.RowCount);
            gv.FocusedRowHandle = 0;
            Ui.Call(print, "gvT0404_RowCellClick", gv, null);
            DataTable lines = (DataTable)Ui.Field<DevExpress.XtraGrid.GridControl>(print, "gcT0408").DataSource;
            Assert.Equal("T恤", lines.Rows[0]["产品名称"]);
            Ui.Call(print, "btnPrint_Click", print, EventArgs.Empty);
            print.Close();
            pos.Close();
        }

        [Fact]
        public void Receipt_templates_download_edit_upload_and_preview()
        {
            PosOrder pos = OpenPos();
            PosShoppingCar car = Ui.Field<PosShoppingCar>(pos, "posShoppingCar1");
            string file = Path.Combine(Application.StartupPath, "打印模板", "pos.repx");
            // 【是】 downloads the public template
            Ui.WithDialogs(() => Ui.Call(car, "btnDownloadModel_ItemClick", car, null), null, t => t.StartsWith("是否下载") ? DialogResult.Yes : DialogResult.OK);
            Assert.Contains("XtraReportsLayout", File.ReadAllText(file));
            // the designer's save writes the local file; upload stores it as the user's template
            File.WriteAllText(file, "<XtraReportsLayout Name=\"mine\" />");
            Ui.WithDialogs(() => Ui.Call(car, "btnEdit_ItemClick", car, null), f =>
            {
                if (!(f is DevExpress.XtraReports.UserDesigner.XRDesignForm)) return false;
                Ui.Later(f, () => { ((DevExpress.XtraReports.UserDesigner.XRDesignForm)f).DesignPanel.ExecCommand(DevExpress.XtraReports.UserDesigner.ReportCommand.SaveFile); f.Close(); });
                return true;
            });
            List<string> up = Ui.WithDialogs(() => Ui.Call(car, "btnUpload_ItemClick", car, null));
            Assert.Contains("上传模板成功", up);
            Assert.Equal(1L, Convert.ToInt64(ServerFixture.Scalar("SELECT COUNT(*) FROM poe_template WHERE 操作员 = @p0 AND 模板文件 LIKE '%mine%'", ServerFixture.User)));
            // 【否】 downloads the user's own one again
            File.WriteAllText(file, "changed");
            Ui.WithDialogs(() => Ui.Call(car, "btnDownloadModel_ItemClick", car, null), null, t => t.StartsWith("是否下载") ? DialogResult.No : DialogResult.OK);
            Assert.Contains("mine", File.ReadAllText(file));
            // preview lists the cart's receipt lines
            Scan(pos, "6900000000028");
            Ui.Call(car, "barButtonItem2_ItemClick", car, null);
            Form preview = null;
            foreach (Form f in Application.OpenForms) if (f.Text == "pos机小票" || Ui.Texts(f).Contains("休闲裤")) preview = f;
            Assert.NotNull(preview);
            preview.Close();
            pos.Close();
        }

        [Fact]
        public void Settings_save_parameters_and_hotkeys()
        {
            PosOrder pos = OpenPos();
            PosParameterSetting set = null;
            Ui.WithDialogs(() => { set = new PosParameterSetting(); set.Show(); Application.DoEvents(); });
            Assert.True(Ui.Field<CheckBox>(set, "CB_Dy").Checked);
            Ui.Field<CheckBox>(set, "CB_Gj").Checked = true;
            List<string> seen = Ui.WithDialogs(() => Ui.Call(set, "button1_Click", set, EventArgs.Empty));
            Assert.Contains("更新成功！", seen);
            Assert.Equal("1", ServerFixture.Scalar("SELECT 参数值 FROM poe_param WHERE 参数 = '改价小于原价'"));
            Assert.True(File.Exists("../UserData/pos参数设置.xml"));
            set.Close();

            PosShoppingCar car = Ui.Field<PosShoppingCar>(pos, "posShoppingCar1");
            PosShortCutSetting keys = new PosShortCutSetting(car.ShortCutSetting);
            keys.Show();
            Application.DoEvents();
            DataGridView grid = Ui.Field<DataGridView>(keys, "gvShortCutSetting");
            grid.CurrentCell = grid.Rows[0].Cells["热键"];
            Ui.Call(keys, "gvShortCutSetting_KeyDown", grid, new KeyEventArgs(Keys.F11));
            keys.Close();
            DataSet saved = new DataSet();
            saved.ReadXml("../UserData/pos快捷键设置.xml");
            Assert.Equal(((int)Keys.F11).ToString(), saved.Tables[0].Rows[0]["键值"].ToString());
            File.Delete("../UserData/pos快捷键设置.xml");
            pos.Close();
        }

        [Fact]
        public void Reload_runs_the_data_update_again()
        {
            PosOrder pos = OpenPos();
            bool loaded = false;
            Ui.WithDialogs(() => Ui.Call(pos, "simpleButton2_Click", pos, EventArgs.Empty), f => { if (f is OrderEntryLodingAidForm) { loaded = true; return true; } return false; });
            Assert.True(loaded);
            Assert.True(Ui.Field<C_GridLookUpEdit>(pos, "Txt_shrgjz").Enabled);
            pos.Close();
        }
    }
}
