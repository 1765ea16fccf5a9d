using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NPOI.XSSF.UserModel;
using PelnoTix;
using PelnoTix.UserControls;
using PelnoTix.View;
using TALVENO.Controls;
using TALVENO.Helper;
using TALVENO.MODEL;
using Xunit;

namespace PelnoTixOrderEntry.Tests
{
    /// <summary>
    /// The order entry main form (OrderEntryMainForm, the program's start window after the login): its header
    /// (distributor, warehouse, salesperson, data updates), consignee, cart with the product search and Excel import,
    /// and the order it submits.
    /// </summary>
    public class OrderEntryTests : IClassFixture<ServerFixture>
    {
        public OrderEntryTests(ServerFixture f) { }

        static OrderEntryMainForm OpenMain()
        {
            OrderEntryMainForm main = null;
            Ui.WithDialogs(() => { main = new OrderEntryMainForm(); main.Show(); Application.DoEvents(); }, f => f is OrderEntryLodingAidForm);
            return main;
        }

        static WFPUSER_T0404Model Model(OrderEntryMainForm main) { return Ui.Field<WFPUSER_T0404Model>(main, "modelt0404"); }

        /// <summary>Opens 添加产品 and orders the given quantities of the search grid's rows (as typed into 订货数量).</summary>
        static void AddProducts(OrderEntryShoppingCartUserControl cart, params int[] quantities)
        {
            Ui.WithDialogs(() => Ui.Call(cart, "barButtonItem8_ItemClick", cart, null), f =>
            {
                if (!(f is OrderEntrySearchProductAidForm)) return false;
                Ui.Later(f, () =>
                {
                    var gv = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gridView1");
                    if (gv.RowCount == 0) Ui.Call(f, "SearchProduct_Shown", f, EventArgs.Empty);
                    for (int i = 0; i < quantities.Length; i++)
                    {
                        gv.FocusedRowHandle = i;
                        gv.SetRowCellValue(i, "订货数量", quantities[i]);
                    }
                    f.Close();
                });
                return true;
            });
        }

        static void PickCustomer(OrderEntryConsigneeUserControl consignee, string key)
        {
            C_GridLookUpEdit kw = Ui.Field<C_GridLookUpEdit>(consignee, "txtKeyWord");
            ComboBox combo = Ui.Field<ComboBox>(kw, "Inner");
            Ui.WithDialogs(() =>
            {
                typeof(C_GridLookUpEdit).GetField("typed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(kw, true);
                combo.Text = key;
                combo.SelectedIndex = 0;
            });
        }

        [Fact]
        public void Header_shows_distributor_warehouse_salespeople_and_runs_the_data_updates()
        {
            OrderEntryMainForm main = OpenMain();
            OrderEntryPeopleUserControl people = Ui.Field<OrderEntryPeopleUserControl>(main, "peopleUserControl");
            Assert.Equal("edb_c001", Ui.Field<C_GridLookUpEdit>(people, "Ddl_xdz").Text);
            Assert.Equal("WH01", Model(main).AC0016);
            Assert.Equal("L1", Model(main).AD0502);
            Assert.Equal(3, Ui.Field<ComboBox>(people, "boxYwy").Items.Count);

            // 更新设置 keeps the choices in the user's settings file
            Ui.WithDialogs(() => Ui.Call(people, "simpleButton4_Click", people, EventArgs.Empty), f =>
            {
                if (!(f is UpdateSettingsAidForm)) return false;
                Ui.Later(f, () => { Ui.Field<CheckBox>(f, "chkAdding").Checked = true; Ui.Call(f, "btnOK_Click", f, EventArgs.Empty); });
                return true;
            });
            Assert.True(Config.isAddinganUpdate);
            Assert.Contains("<添加产品前更新>True", File.ReadAllText(ZendazoPublic.GetConfigPath() + "更新设置.xml"));
            Config.isAddinganUpdate = false;
            Config.SaveSetting();

            // 更新数据源 syncs again; 初始化数据 deletes the local database and loads it anew
            int loads = 0;
            Ui.WithDialogs(() =>
            {
                Ui.Call(people, "simpleButton1_Click", people, EventArgs.Empty);
                Ui.Call(people, "simpleButton3_Click", people, EventArgs.Empty);
            }, f => { if (f is OrderEntryLodingAidForm) { loads++; return true; } return false; });
            Assert.Equal(2, loads);
            Assert.True(File.Exists(TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL.DBFile));
            main.Close();
        }

        [Fact]
        public void Consignee_from_customer_pasted_address_order_number_and_invoice()
        {
            OrderEntryMainForm main = OpenMain();
            OrderEntryConsigneeUserControl c = Ui.Field<OrderEntryConsigneeUserControl>(main, "consigneeUserControl");
            PickCustomer(c, "M0001");
            Assert.Equal("王五", Ui.Field<TextEdit>(c, "Txt_shrshr").Text);
            Assert.Equal("KH001", Model(main).EC0151);

            ComboBox type = Ui.Field<ComboBox>(c, "boxSearchType");
            TextEdit input = Ui.Field<TextEdit>(c, "Txt_shrsjfx");
            type.Text = "数据分析";
            input.Text = "李雷，13811112222，010-88886666，北京北京市朝阳区建国路88号，100022";
            Ui.WithDialogs(() => Ui.Call(c, "simpleButton2_Click", c, EventArgs.Empty));
            Assert.Equal("李雷", Ui.Field<TextEdit>(c, "Txt_shrshr").Text);
            Assert.Equal("北京", Ui.Field<ComboBox>(c, "cmbsheng").Text);
            Assert.Equal("北京市", Ui.Field<ComboBox>(c, "cmbshi").Text);
            Assert.Equal("朝阳区", Ui.Field<ComboBox>(c, "cmbqu").Text);
            input.Text = "李雷，13811112222";
            List<string> seen = Ui.WithDialogs(() => Ui.Call(c, "simpleButton2_Click", c, EventArgs.Empty));
            Assert.Contains(seen, s => s.StartsWith("输入格式必须如下"));

            type.Text = "快递单号";
            input.Text = "YT2000000099";
            Ui.WithDialogs(() => Ui.Call(c, "simpleButton2_Click", c, EventArgs.Empty));
            Assert.Equal("孙七", Ui.Field<TextEdit>(c, "Txt_shrshr").Text);
            Assert.Equal("海淀区", Ui.Field<ComboBox>(c, "cmbqu").Text);

            Ui.WithDialogs(() => Ui.Field<CheckEdit>(c, "Chk_shrkfp").Checked = true, f =>
            {
                if (!(f is OrderEntryInvoiceSettingAidForm)) return false;
                Ui.Later(f, () => { Ui.Field<TextBox>(f, "txtTitle").Text = "某某公司"; Ui.Call(f, "btnOK_Click", f, EventArgs.Empty); });
                return true;
            });
            Assert.True(Model(main).AB0003);
            Assert.Equal("某某公司", Model(main).TC0262);
            main.Close();
        }

        [Fact]
        public void Cart_search_excel_import_delete_and_submit()
        {
            OrderEntryMainForm main = OpenMain();
            OrderEntryShoppingCartUserControl cart = Ui.Field<OrderEntryShoppingCartUserControl>(main, "shoppingCartUserControl");
            OrderEntryConsigneeUserControl c = Ui.Field<OrderEntryConsigneeUserControl>(main, "consigneeUserControl");
            WFPUSER_T0404Model m = Model(main);
            AddProducts(cart, 2, 1);
            Assert.Equal(2, m.T0408["P001-01"].EI0734);
            Assert.Equal(50m, m.T0408["P001-01"].AM0024);

            string xlsx = Path.Combine(Path.GetTempPath(), "poe-import-" + Guid.NewGuid().ToString("N") + ".xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            string[][] rows = { new[] { "条形码", "订货数量" }, new[] { "6900000000028", "3" }, new[] { "6900000000035", "1" }, new[] { "6999999999999", "2" } };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                row.CreateCell(0).SetCellValue(rows[r][0]);
                row.CreateCell(1).SetCellValue(rows[r][1]);
            }
            using (FileStream fs = File.Create(xlsx)) book.Write(fs);
            string result = null;
            Ui.WithDialogs(() => Ui.Call(cart, "barButtonItem5_ItemClick", cart, null), f =>
            {
                if (!(f is ExcelImportCart)) return false;
                Ui.Later(f, () =>
                {
                    ((ExcelImportCart)f).FileName = xlsx;
                    Ui.Call(f, "btnImport_Click", f, EventArgs.Empty);
                    result = Ui.Field<Label>(f, "lblResult").Text;
                    f.Close();
                });
                return true;
            });
            File.Delete(xlsx);
            Assert.StartsWith("导入2行", result);
            Assert.Contains("6999999999999", result);
            Assert.Equal(4, m.T0408["P002-01"].EI0734);
            Assert.Equal(1, m.T0408["P003-01"].AI0520);

            var gv = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(cart, "gvShoppingCar");
            for (int i = 0; i < gv.RowCount; i++) if (gv.GetRowCellValue(i, "产品明细编号").ToString() == "P003-01") gv.FocusedRowHandle = i;
            Ui.WithDialogs(() => Ui.Call(cart, "barButtonItem6_ItemClick", cart, null));
            Assert.Null(m.T0408["P003-01"]);

            PickCustomer(c, "M0003");
            List<string> seen = Ui.WithDialogs(() => Ui.Call(main, "shoppingCartUserControl_CreateOrdering", main, EventArgs.Empty), f =>
            {
                if (!(f is ZendazoPayCash)) return false;
                Ui.Later(f, () => { Ui.Field<TextEdit>(f, "txtPayCash").Text = "500"; Ui.Call(f, "btnSure_Click", f, EventArgs.Empty); });
                return true;
            });
            Assert.Contains("付款成功", seen);
            Assert.Equal(0, m.T0408.Count);
            string no = Ui.Field<TextBox>(cart, "txtLastOrderNum").Text;
            Assert.Equal("孙七", ServerFixture.Scalar("SELECT 收货人 FROM poe_order WHERE 订单编号 = @p0", no));
            Assert.Equal(2 * 50m + 4 * 90m, ServerFixture.Scalar("SELECT 应收金额 FROM poe_order WHERE 订单编号 = @p0", no));
            main.Close();
        }

        [Fact]
        public void Product_with_decimal_prices_keeps_them_on_the_order_line()
        {
            OrderEntryMainForm main = OpenMain();
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL db = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();
            DataRow old = db.ExecuteDataTable("SELECT AM0025, AM0010 FROM wfpuser_t0304 WHERE TC0013 = 'P001-01'").Rows[0];
            db.ExecuteNonQuery("UPDATE wfpuser_t0304 SET AM0025 = '30.5', AM0010 = '59.5' WHERE TC0013 = 'P001-01'");
            try
            {
                AddProducts(Ui.Field<OrderEntryShoppingCartUserControl>(main, "shoppingCartUserControl"), 1);
                Assert.Equal(30.5m, Model(main).T0408["P001-01"].AM0025);
                Assert.Equal(59.5m, Model(main).T0408["P001-01"].AM0040);
            }
            finally
            {
                db.ExecuteNonQuery("UPDATE wfpuser_t0304 SET AM0025 = @a, AM0010 = @b WHERE TC0013 = 'P001-01'",
                    new System.Data.SQLite.SQLiteParameter("@a", old[0]), new System.Data.SQLite.SQLiteParameter("@b", old[1]));
                main.Close();
            }
        }

        [Fact]
        public void Zero_quantity_removes_a_line_whose_stock_ran_out_meanwhile()
        {
            OrderEntryMainForm main = OpenMain();
            OrderEntryShoppingCartUserControl cart = Ui.Field<OrderEntryShoppingCartUserControl>(main, "shoppingCartUserControl");
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL db = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();
            // 库存状态 shows stock bands, so each quantity edit reads the stock anew
            db.ExecuteNonQuery("UPDATE wfpcode_td0504 SET Objjc = '库存状态' WHERE Objname = '110504001'");
            try
            {
                Ui.WithDialogs(() => Ui.Call(cart, "barButtonItem8_ItemClick", cart, null), f =>
                {
                    if (!(f is OrderEntrySearchProductAidForm)) return false;
                    Ui.Later(f, () =>
                    {
                        var gv = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gridView1");
                        if (gv.RowCount == 0) Ui.Call(f, "SearchProduct_Shown", f, EventArgs.Empty);
                        gv.FocusedRowHandle = 0;
                        gv.SetRowCellValue(0, "订货数量", 1);
                        db.ExecuteNonQuery("UPDATE wfpuser_t0310 SET TI0085 = TN0010 - AI0018 WHERE TC0013 = 'P001-01'");
                        gv.SetRowCellValue(0, "订货数量", 0);
                        f.Close();
                    });
                    return true;
                });
                Assert.Null(Model(main).T0408["P001-01"]);
            }
            finally
            {
                db.ExecuteNonQuery("UPDATE wfpuser_t0310 SET TI0085 = 0 WHERE TC0013 = 'P001-01'");
                db.ExecuteNonQuery("UPDATE wfpcode_td0504 SET Objjc = '实际数量' WHERE Objname = '110504001'");
                main.Close();
            }
        }

        [Fact]
        public void Closed_main_form_no_longer_runs_the_auto_update()
        {
            // the panel's update thread checks once a minute; after the form is closed it must not sync any more
            OpenMain().Close();
            DateTime last = Config.LastUpdatedTime = DateTime.Now.AddHours(-1);
            int every = Config.AutoUpdateNum;
            Config.AutoUpdateNum = 1;
            Config.isAutoUpdate = true;
            try
            {
                System.Threading.Thread.Sleep(65000);
                Assert.Equal(last, Config.LastUpdatedTime);
            }
            finally
            {
                Config.isAutoUpdate = false;
                Config.AutoUpdateNum = every;
            }
        }

        [Fact]
        public void Product_search_has_categories_suits_and_keeps_the_layout()
        {
            OrderEntryMainForm main = OpenMain();
            OrderEntrySearchProductAidForm search = new OrderEntrySearchProductAidForm(Model(main), "休闲");
            search.Show();
            Ui.Call(search, "SearchProduct_Shown", search, EventArgs.Empty);
            Assert.Equal(2, Ui.Field<C_TreeList>(search, "Tree_cpfl").Nodes.Count);
            var gv = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(search, "gridView1");
            Assert.Equal(1, gv.RowCount);
            Assert.Equal("休闲裤", gv.GetRowCellValue(0, "产品名称"));
            Ui.Field<DevExpress.XtraTab.XtraTabControl>(search, "xtraTabControl1").SelectedTabPageIndex = 1;
            Ui.Call(search, "xtraTabControl1_SelectedPageChanged", search, null);
            var gv2 = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(search, "gridView2");
            Assert.Equal("夏季套装", gv2.GetRowCellValue(0, "产品名称"));
            Ui.Call(search, "ProcessDialogKey", Keys.Escape);
            Assert.True(File.Exists(ZendazoPublic.GetConfigPath() + "lrddStyle" + "\\" + ZendazoPublic.GetLoginUser() + "_普通产品样式.xml")
                || File.Exists(Path.Combine(ZendazoPublic.GetConfigPath() + "lrddStyle", ZendazoPublic.GetLoginUser() + "_普通产品样式.xml")));
            main.Close();
        }
    }
}
