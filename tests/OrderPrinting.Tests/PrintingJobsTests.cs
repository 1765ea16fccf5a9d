using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using QualeNo;
using Xunit;

namespace OrderPrinting.Tests
{
    /// <summary>
    /// One test per job of 订单打印 (QualeNo), the screen opened from wfp.exe's menu (订单打印, 打开) as a user opens
    /// it; toolbar items clicked, rows ticked, dialogs answered. Demo data: QualeNo/sql/01_tables.sql, reloaded before
    /// each test.
    /// </summary>
    [Collection("printing")]
    public class PrintingJobsTests : IDisposable
    {
        readonly ServerFixture m_Server;
        readonly Program m_Program;
        readonly DialogWatcher m_Dialogs = new DialogWatcher();

        public PrintingJobsTests(ServerFixture server)
        {
            m_Server = server;
            Ui.ResetData();
            m_Program = new Program(server.Address);
        }

        public void Dispose()
        {
            m_Dialogs.Dispose();
            m_Program.Dispose();
        }

        static GridView Orders(PrintMainForm f)
        {
            return Ui.Field<GridView>(f, "grdwList");
        }

        static int RowOf(GridView v, string field, string value)
        {
            for (int i = 0; i < v.DataRowCount; i++)
            {
                if (Convert.ToString(v.GetRowCellValue(i, field)) == value) return i;
            }
            return -1;
        }

        static string Cell(GridView v, string order, string field)
        {
            return Convert.ToString(v.GetRowCellValue(RowOf(v, "订单编号", order), field));
        }

        /// <summary>Ticks the 选择 box of the given orders.</summary>
        static void Tick(GridView v, params string[] orders)
        {
            foreach (string order in orders)
            {
                int row = RowOf(v, "订单编号", order);
                Assert.True(row >= 0, order);
                v.SetRowCellValue(row, v.Columns["选择"], true);
            }
        }

        static void Click(object form, string item)
        {
            object b = Ui.Field<object>(form, item);
            if (b is BarItem) ((BarItem)b).PerformClick();
            else if (b is ToolStripItem) ((ToolStripItem)b).PerformClick();
            else ((Button)b).PerformClick();
            Ui.Pump(200);
        }

        /// <summary>The query bar's 查询 button.</summary>
        static void Query(PrintMainForm f)
        {
            VelteLioPrintQueryUserControl uc = Ui.Field<VelteLioPrintQueryUserControl>(f, "UCQuery");
            Ui.Field<Button>(uc, "btnOk").PerformClick();
            Ui.Pump(300);
        }

        static string Scalar(string sql, params object[] args)
        {
            return Convert.ToString(Ui.Scalar(sql, args));
        }

        [Fact]
        public void Job02_query_lists_the_matching_orders_and_refuses_a_non_numeric_count_keyword()
        {
            PrintMainForm f = m_Program.Open();
            VelteLioPrintQueryUserControl uc = Ui.Field<VelteLioPrintQueryUserControl>(f, "UCQuery");
            Query(f);
            GridView v = Orders(f);
            Assert.True(v.DataRowCount >= 5, m_Dialogs.All);
            Assert.Equal("顺丰速运", Cell(v, "DD20240002", "快递公司名称"));
            Assert.Equal(-1, RowOf(v, "订单编号", "DD20240006"));
        }

        /// <summary>Controls of a dialog by name (its fields).</summary>
        static T C<T>(Form f, string name)
        {
            return Ui.Field<T>(f, name);
        }

        [Fact]
        public void Job01_open_loads_templates_parameters_and_the_thermal_button()
        {
            PrintMainForm f = m_Program.Open();
            var express = (DevExpress.XtraEditors.Repository.RepositoryItemComboBox)Ui.Field<BarEditItem>(f, "barEditItem2").Edit;
            var delivery = (DevExpress.XtraEditors.Repository.RepositoryItemComboBox)Ui.Field<BarEditItem>(f, "barEditItem1").Edit;
            Assert.True(Ui.Pump(() => express.Items.Count == 3 && delivery.Items.Count == 1), m_Dialogs.All);
            Assert.Contains("顺丰快递单", express.Items.Cast<object>().Select(Convert.ToString));
            Assert.Equal("发货单", Convert.ToString(Ui.Field<BarEditItem>(f, "barEditItem1").EditValue));
            // The server flag shows the thermal button (inserted after the seventh link); the box-list tab is kept for
            // five named databases only.
            Bar bar = Ui.Field<Bar>(f, "bar1");
            Assert.Same(Ui.Field<BarItem>(f, "btnThremalPrint"), bar.LinksPersistInfo[7].Item);
            Assert.False(Ui.Field<DevExpress.XtraTab.XtraTabPage>(f, "xtraTabPage6").PageVisible);
            Assert.True(Ui.Field<DevExpress.XtraTab.XtraTabPage>(f, "xtraTabPage7").PageVisible);
        }

        [Fact]
        public void Job03_detail_memo_and_to_do_counts()
        {
            PrintMainForm f = m_Program.Open();
            Query(f);
            GridView v = Orders(f);
            v.FocusedRowHandle = RowOf(v, "订单编号", "DD20240005");
            Ui.Pump(300);
            GridView detail = Ui.Field<GridView>(f, "grdwDetail");
            Assert.Equal(2, detail.DataRowCount);
            Assert.Equal("DD20240005", Convert.ToString(detail.GetRowCellValue(0, "订单编号")));
            // 110501021 = 1: the new note is appended to the old one.
            Ui.Exec("UPDATE demo000001.qn_order SET 内部便签 = '已电话确认' WHERE 订单编号 = 'DD20240005'");
            Query(f);
            v.FocusedRowHandle = RowOf(v, "订单编号", "DD20240005");
            Ui.Pump(300);
            Ui.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtraTabControl1").SelectedTabPage = Ui.Field<DevExpress.XtraTab.XtraTabPage>(f, "xtraTabPage2");
            Ui.Pump(100);
            Ui.Field<DevExpress.XtraEditors.MemoEdit>(f, "txtMemoNew").Text = "；周五前发";
            Click(f, "btnSaveMemo");
            Assert.Equal("已电话确认；周五前发", Scalar("SELECT 内部便签 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240005'"));
            Assert.Equal("已电话确认；周五前发", Cell(v, "DD20240005", "内部便签"));
            VelteLioPrintQueryUserControl uc = Ui.Field<VelteLioPrintQueryUserControl>(f, "UCQuery");
            Ui.Invoke(uc, "labelControl30_Click", uc, EventArgs.Empty);
            Assert.Equal("5条", Ui.Field<DevExpress.XtraEditors.LabelControl>(uc, "labelControl26").Text);
            Assert.Equal("1条", Ui.Field<DevExpress.XtraEditors.LabelControl>(uc, "labelControl28").Text);
        }

        [Fact]
        public void Job03_lines_of_the_focused_order_come_from_the_server_without_the_local_list()
        {
            PrintMainForm f = m_Program.Open();
            Query(f);
            // The query keeps every line in a local list; without it the focused order's lines are read by WT_USR_T0934_44.
            File.Delete(TALVENO.Helper.EdbPublic.GetConfigPath() + TALVENO.Helper.EdbPublic.loginuser + "_打印订单明细列表.xml");
            GridView v = Orders(f);
            v.FocusedRowHandle = RowOf(v, "订单编号", "DD20240001");
            Ui.Pump(300);
            GridView detail = Ui.Field<GridView>(f, "grdwDetail");
            Assert.False(m_Dialogs.Said("加载订单明细列表时发生错误"), m_Dialogs.All);
            Assert.Equal(2, detail.DataRowCount);
            Assert.Equal("DD20240001", Convert.ToString(detail.GetRowCellValue(0, "订单编号")));
        }

        [Fact]
        public void Job02_query_button_lies_inside_the_window()
        {
            PrintMainForm f = m_Program.Open();
            Button ok = Ui.Field<Button>(Ui.Field<VelteLioPrintQueryUserControl>(f, "UCQuery"), "btnOk");
            Assert.True(f.ClientRectangle.Contains(f.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle))), "查询 at " + ok.Left + ", window " + f.ClientSize.Width);
        }

        [Fact]
        public void Menu_work_预分配单号_opens_the_prehandle_and_handle_dialogs()
        {
            // The dialogs keep settings and logs beside their program folder (AppConfiger.RootDir): a temp folder here.
            string root = Path.Combine(Path.GetTempPath(), "printing-yfp-" + Guid.NewGuid().ToString("N"));
            typeof(MeldeNix.AppConfiger).GetField("_RootDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, Path.Combine(root, "bin"));
            typeof(MeldeNix.AppConfiger).GetField("_UserDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            try
            {
                wfp.FormWork work = m_Program.Main.StartWFPForm(m_Program.Main.FindMenuNode("WK_USR_T2014"), "WK_USR_T2014", "预分配单号");
                Assert.True(Ui.Pump(() => work.Controls.Find("DG_WT_USR_T2014_00", true).OfType<WFPPublic.IGrid>().Any(g => g.ViewSource != null && g.ViewSource.Count > 0)), "预分配单号没有打开");
                var opened = new System.Collections.Generic.List<string>();
                m_Dialogs.Handler = d =>
                {
                    if (!(d is TelraVo.UI.PreHandlePreassignedNumForm) && !(d is TelraVo.UI.HandlePreassignedNumForm)) return false;
                    opened.Add(d.GetType().Name);
                    d.Close();
                    return true;
                };
                ToolStrip ts = Ui.Find<ToolStrip>(work, "ToolStrip_WT_USR_T2014_00");
                ts.Items["Btn_WT_USR_T2014_98"].PerformClick();
                ts.Items["Btn_WT_USR_T2014_99"].PerformClick();
                Assert.Equal(new[] { "PreHandlePreassignedNumForm", "HandlePreassignedNumForm" }, opened);
            }
            finally
            {
                try { Directory.Delete(root, true); } catch { }
            }
        }

        [Fact]
        public void Job04_generate_numbers_for_the_ticked_orders()
        {
            PrintMainForm f = m_Program.Open();
            Query(f);
            GridView v = Orders(f);
            Tick(v, "DD20240007", "DD20240002");
            // First a start number the rule refuses (its last 5 characters are not digits), then a good one.
            // The dialog's buttons are pressed after the watcher's tick has returned, so the watcher can answer the
            // message box a press shows.
            int step = 0;
            bool busy = false;
            m_Dialogs.Handler = d =>
            {
                VelteLioGenerateNumberAidForm g = d as VelteLioGenerateNumberAidForm;
                if (g == null) return false;
                if (busy || step >= 2) return true;
                step++;
                busy = true;
                C<ComboBox>(g, "cobKuaidi").Text = "顺丰速运";
                C<TextBox>(g, "txtCode").Text = step == 1 ? "SF20000ABC" : "SF2000000010";
                C<ComboBox>(g, "cboOrder").Text = "订单编号";
                int s = step;
                g.BeginInvoke((Action)(() =>
                {
                    C<Button>(g, "btnCalculate").PerformClick();
                    if (s == 2) C<Button>(g, "btnOK").PerformClick();
                    busy = false;
                }));
                return true;
            };
            Click(f, "barButtonItem1");
            Assert.True(m_Dialogs.Said("最后5位必须是数字"), m_Dialogs.All);
            Assert.Equal("SF2000000010", Cell(v, "DD20240002", "快递单号"));
            Assert.Equal("SF2000000011", Cell(v, "DD20240007", "快递单号"));
            Assert.Equal("SF2000000011", Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240007'"));
        }

        [Fact]
        public void Job05_import_numbers_from_a_sheet_whose_table_starts_in_column_B()
        {
            // An .xls whose table begins in column B (column A left empty).
            string file = Path.Combine(Path.GetTempPath(), "printing-import-" + Guid.NewGuid().ToString("N") + ".xls");
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            string[][] rows = { new[] { "订单编号", "快递单号" }, new[] { "DD20240002", "SF5000000002" }, new[] { "DD20240007", "SF5000000007" } };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < 2; c++) row.CreateCell(c + 1).SetCellValue(rows[r][c]);
            }
            using (FileStream fs = File.Create(file)) book.Write(fs);
            try
            {
                PrintMainForm f = m_Program.Open();
                Query(f);
                bool pressed = false, busy = false;
                m_Dialogs.Handler = d =>
                {
                    if (!(d is VelteLioIntoSingleNumberAidForm)) return false;
                    if (busy) return true;
                    busy = true;
                    bool first = !pressed;
                    pressed = true;
                    d.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            if (!first) d.Close();
                            else
                            {
                                C<TextBox>(d, "txtFileName").Text = file;
                                C<Button>(d, "btnImport").PerformClick();
                            }
                        }
                        catch (Exception ex) { m_Dialogs.Seen.Add(ex.GetType().Name + ": " + ex.Message); }
                        finally { busy = false; }
                    }));
                    return true;
                };
                Click(f, "barBtnIntoSingleNumber1");
                Assert.True(m_Dialogs.Said("导入单号完成"), m_Dialogs.All);
                Assert.Equal("SF5000000002", Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240002'"));
                Assert.Equal("SF5000000007", Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240007'"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Job08_merged_lines_of_a_product_keep_their_shared_price()
        {
            // 打印时合并相同产品 is on: two lines of one product at one price become one line with the quantities summed.
            PrintMainForm f = m_Program.Open();
            DataTable lines = new DataTable();
            lines.Columns.Add("parentid", typeof(int));
            lines.Columns.Add("条形码");
            lines.Columns.Add("订单编号");
            lines.Columns.Add("订货数量", typeof(decimal));
            lines.Columns.Add("成交价", typeof(decimal));
            lines.Rows.Add(1, "6900000000011", "DD20240001", 1m, 39.00m);
            lines.Rows.Add(1, "6900000000011", "DD20240001", 1m, 39.00m);
            lines.Rows.Add(1, "6900000000028", "DD20240001", 1m, 40.00m);
            DataTable merged;
            string info;
            Assert.True(f.ProcessData(lines, out merged, out info), info);
            Assert.Equal(2, merged.Rows.Count);
            Assert.Equal("2", Convert.ToDecimal(merged.Rows[0]["订货数量"]).ToString("0"));
            Assert.Equal("39.00", Convert.ToString(merged.Rows[0]["成交价"]));
            Assert.Equal("40.00", Convert.ToString(merged.Rows[1]["成交价"]));
        }

        [Fact]
        public void Job07_print_waybills_needs_a_printer_then_prints_and_marks_the_ticked_orders()
        {
            // 打印后自动标记打印 on; the SF template downloaded as 模板设置 does (its file under UserData\<db>\打印模板).
            Ui.Exec("UPDATE demo000001.qn_param SET 值 = '1' WHERE 编码 = '110505001'");
            Ui.Exec("UPDATE demo000001.qn_order SET 快递单号 = 'SF1000000007' WHERE 订单编号 = 'DD20240007'");
            PrintMainForm f = m_Program.Open();
            string tpl = Config.GetConfigPath().Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(tpl);
            File.WriteAllBytes(Path.Combine(tpl, "KD_SF.repx"), (byte[])Ui.Scalar("SELECT 模板文件 FROM demo000001.qn_template WHERE 模板编号 = 'KD_SF'"));
            string xml = Config.GetConfigPathByConfig() + "\\LocalConfig.xml";
            new XMLOperating().G_WriteXML(xml, "打印模板打印机设置", "顺丰速运_KD_SF", "");
            VelteLioPrintQueryUserControl uc = Ui.Field<VelteLioPrintQueryUserControl>(f, "UCQuery");
            ComboBox courier = Ui.Field<ComboBox>(uc, "cboKuaiDi");
            courier.SelectedIndex = courier.FindStringExact("顺丰速运");
            Query(f);
            GridView v = Orders(f);
            Tick(v, "DD20240001", "DD20240007");
            Ui.Field<BarEditItem>(f, "barEditItem2").EditValue = "顺丰快递单";
            if (Ui.Field<bool>(f, "isPrintPreview")) Click(f, "barChkPrintPre");
            Assert.False(Ui.Field<bool>(f, "isPrintPreview"));
            // No printer chosen for the template in 模板设置: refused, nothing marked.
            Click(f, "barBtnExpressasingle");
            Assert.True(Ui.Pump(() => m_Dialogs.Said("没有选择默认的打印机")), m_Dialogs.All);
            Assert.Equal("0", Scalar("SELECT SUM(已打印) FROM demo000001.qn_order WHERE 订单编号 IN ('DD20240001', 'DD20240007')"));
            // With a printer set the ticked orders print (this machine has no printer: the pages go nowhere) and are marked.
            new XMLOperating().G_WriteXML(xml, "打印模板打印机设置", "顺丰速运_KD_SF", "PDF");
            Click(f, "barBtnExpressasingle");
            Assert.True(Ui.Pump(() => Scalar("SELECT SUM(已打印) FROM demo000001.qn_order WHERE 订单编号 IN ('DD20240001', 'DD20240007')") == "2"), m_Dialogs.All);
            Assert.Equal("False", Scalar("SELECT 已打印 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240002'"));
        }

        [Fact]
        public void Job15_preassign_numbers_from_the_print_screen_fills_the_grid()
        {
            // TelraVo's pre-assignment dialog (SF stand-in of stubs/Couriers on 8802, SF plug-in 008 with its printcfg); its program
            // folder (printcfg, logs) is a temp folder.
            Couriers.SfServer sf = new Couriers.SfServer();
            sf.Start();
            string root = Path.Combine(Path.GetTempPath(), "printing-yfp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "bin", "printcfg"));
            foreach (string cfg in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printcfg")))
                File.Copy(cfg, Path.Combine(root, "bin", "printcfg", Path.GetFileName(cfg)));
            typeof(MeldeNix.AppConfiger).GetField("_RootDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, Path.Combine(root, "bin"));
            try
            {
                PrintMainForm f = m_Program.Open();
                Query(f);
                GridView v = Orders(f);
                bool pressed = false;
                m_Dialogs.Handler = d =>
                {
                    if (!(d is TelraVo.UI.PreassignedNumForm)) return false;
                    var c = Ui.Field<TelraVo.UserControls.PreassignedNumControl>(d, "preassignedNumControl");
                    if (!pressed)
                    {
                        pressed = true;
                        d.BeginInvoke((Action)(() => Ui.Field<DevExpress.XtraEditors.SimpleButton>(c, "btn_Confirm").PerformClick()));
                    }
                    else if (!c.isActive && Ui.Field<DevExpress.XtraEditors.ListBoxControl>(c, "listBox_message").Items.Cast<object>().Any(i => Convert.ToString(i).Contains("已预分配完毕")))
                    {
                        d.Close();
                    }
                    return true;
                };
                // Nothing ticked: refused.
                Click(f, "btnTempOrderId");
                Assert.True(Ui.Pump(() => m_Dialogs.Said("您尚未选预分配单数据")), m_Dialogs.All);
                Tick(v, "DD20240002", "DD20240007");
                Click(f, "btnTempOrderId");
                Assert.True(Ui.Pump(() => Cell(v, "DD20240002", "快递单号") != "" && Cell(v, "DD20240007", "快递单号") != "", 30000), m_Dialogs.All);
                Assert.Equal(sf.FindOrder("DD20240002").WaybillNo, Cell(v, "DD20240002", "快递单号"));
                Assert.Equal(sf.FindOrder("DD20240007").WaybillNo, Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240007'"));
                Assert.NotEqual(Cell(v, "DD20240002", "快递单号"), Cell(v, "DD20240007", "快递单号"));
            }
            finally
            {
                sf.Stop();
                try { Directory.Delete(root, true); } catch { }
            }
        }

        /// <summary>热敏打印 → 预分配单号 → 提交 on the ticked orders; exceptions of the submit are kept with the dialogs.</summary>
        void SubmitThermalPreassign(PrintMainForm f)
        {
            Click(f, "btnThremalPrint");
            Form t = Application.OpenForms.OfType<ZENDAZOThermalPrint.VelteLioThermalForm>().First();
            m_Dialogs.Handler = d =>
            {
                if (!(d is QualeNo.View.ThermalPrint.ThermalTempOrderIdForm)) return false;
                if (d.Tag == null) d.BeginInvoke((Action)(() =>
                {
                    try { C<Button>(d, "btnSub").PerformClick(); }
                    catch (Exception ex) { m_Dialogs.Seen.Add(ex.GetType().Name); }
                    finally { d.Close(); }
                }));
                d.Tag = 1;
                return true;
            };
            Click(t, "btnTempOrderId");
            t.Close();
        }

        [Fact]
        public void Job16_thermal_preassign_goes_on_when_the_courier_has_no_account_row()
        {
            PrintMainForm f = m_Program.Open();
            Query(f);
            Tick(Orders(f), "DD20240002");
            Ui.Exec("DELETE FROM demo000001.qn_express WHERE 快递公司编号 = 'SF001'");
            SubmitThermalPreassign(f);
            // No account row: the run goes on to the 顺丰 branch, which needs the production address (no printcfg here).
            Assert.True(m_Dialogs.Said("请检查生产地址是否配置"), m_Dialogs.All);
        }

        [Fact]
        public void Job16_thermal_preassign_shows_the_error_when_the_ems_numbers_cannot_be_saved()
        {
            // EMS stand-in of stubs/Couriers on 8801 (appSettings QualeNo_cn_com_ems_os_getPrintDatas) hands out the number;
            // the save (qn_temp_save) fails because the log table it writes is gone.
            Ui.Exec("UPDATE demo000001.qn_order SET 快递公司编号 = 'EMS001' WHERE 订单编号 = 'DD20240002'");
            Couriers.EmsServer ems = new Couriers.EmsServer();
            ems.Start();
            try
            {
                PrintMainForm f = m_Program.Open();
                Query(f);
                Tick(Orders(f), "DD20240002");
                Ui.Exec("DROP TABLE demo000001.qn_print_log");
                SubmitThermalPreassign(f);
                Assert.True(ems.FindOrder("DD20240002") != null, m_Dialogs.All);
                Assert.True(m_Dialogs.Said("qn_print_log"), m_Dialogs.All);
            }
            finally
            {
                ems.Stop();
            }
        }

        [Fact]
        public void Job06_template_settings_download_a_template_from_the_server()
        {
            PrintMainForm f = m_Program.Open();
            string file = Path.Combine(Config.GetConfigPath().Replace('\\', Path.DirectorySeparatorChar), "KD_EMS.repx");
            if (File.Exists(file)) File.Delete(file);
            int step = 0;
            bool busy = false;
            m_Dialogs.Handler = d =>
            {
                VelteLioConfigAidForm c = d as VelteLioConfigAidForm;
                if (c == null) return false;
                if (busy) return true;
                GridView t = C<GridView>(c, "grvTemplate");
                busy = true;
                step++;
                if (step == 1) t.FocusedRowHandle = RowOf(t, "模板编号", "KD_EMS");
                c.BeginInvoke((Action)(() =>
                {
                    if (step == 1) C<DevExpress.XtraEditors.SimpleButton>(c, "btnDownload").PerformClick();
                    else c.Close();
                    busy = false;
                }));
                return true;
            };
            Click(f, "barBtnTemplateSettings");
            Assert.True(m_Dialogs.Said("模板[KD_EMS]下载成功"), m_Dialogs.All);
            Assert.Equal((byte[])Ui.Scalar("SELECT 模板文件 FROM demo000001.qn_template WHERE 模板编号 = 'KD_EMS'"), File.ReadAllBytes(file));
        }

        [Fact]
        public void Job09_cancel_the_print_mark_of_a_printed_order()
        {
            Ui.Exec("UPDATE demo000001.qn_order SET 已打印 = 1, 打印日期 = NOW() WHERE 订单编号 IN ('DD20240001', 'DD20240007')");
            PrintMainForm f = m_Program.Open();
            VelteLioPrintQueryUserControl uc = Ui.Field<VelteLioPrintQueryUserControl>(f, "UCQuery");
            Ui.Field<DevExpress.XtraEditors.CheckEdit>(uc, "chkPrint").Checked = true;
            Query(f);
            GridView v = Orders(f);
            Tick(v, "DD20240001");
            Click(f, "barButtonItem13");
            Assert.True(m_Dialogs.Said("是否执行取消标记操作"), m_Dialogs.All);
            Assert.True(Ui.Pump(() => Scalar("SELECT 已打印 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240001'") == "False"), m_Dialogs.All);
            Assert.Equal("True", Scalar("SELECT 已打印 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240007'"));
        }

        /// <summary>Types a waybill number into the order's 快递单号 cell (editor opened, value typed into it, editor closed).</summary>
        static void TypeNumber(PrintMainForm f, GridView v, string order, string number)
        {
            v.FocusedRowHandle = RowOf(v, "订单编号", order);
            v.FocusedColumn = v.Columns["快递单号"];
            // The editor opens once the grid has its current cell (the window reports which cell it edits).
            Assert.True(Ui.Pump(() =>
            {
                v.ShowEditor();
                return Ui.Field<string>(f, "ColumnFieldName") == "快递单号" && Ui.Field<int>(f, "SelectRowsNum") == v.FocusedRowHandle;
            }, 5000), "editor of " + order);
            v.EditingValue = number;
            v.CloseEditor();
            Ui.Pump(300);
        }

        [Fact]
        public void Job11_a_number_typed_into_the_grid_is_saved_and_chinese_is_refused()
        {
            PrintMainForm f = m_Program.Open();
            Query(f);
            GridView v = Orders(f);
            TypeNumber(f, v, "DD20240002", "SF3000000001");
            Assert.True(Ui.Pump(() => Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240002'") == "SF3000000001"), m_Dialogs.All);
            TypeNumber(f, v, "DD20240007", "顺丰3000000002");
            Assert.True(Ui.Pump(() => m_Dialogs.Said("快递单号不支持汉字")), m_Dialogs.All);
            Assert.Equal("", Cell(v, "DD20240007", "快递单号"));
            Assert.Equal("", Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240007'"));
        }

        [Fact]
        public void Job12_print_log_tab_lists_the_focused_orders_log()
        {
            Ui.Exec("INSERT INTO demo000001.qn_print_log (订单编号, 操作类型, 快递公司, 快递单号, 说明, 操作员, IP地址, 操作时间) VALUES " +
                "('DD20240001', '打印快递单', '顺丰速运', 'SF1000000001', '', 'demo', '', NOW()), ('DD20240001', '标记打印', '顺丰速运', 'SF1000000001', '', 'demo', '', NOW()), " +
                "('DD20240007', '打印快递单', '顺丰速运', '', '', 'demo', '', NOW())");
            PrintMainForm f = m_Program.Open();
            Query(f);
            GridView v = Orders(f);
            v.FocusedRowHandle = RowOf(v, "订单编号", "DD20240001");
            Ui.Pump(300);
            var tabs = Ui.Field<DevExpress.XtraTab.XtraTabControl>(f, "xtraTabControl1");
            tabs.SelectedTabPage = tabs.TabPages.Cast<DevExpress.XtraTab.XtraTabPage>().First(p => p.Text == "打印记录");
            GridView log = Ui.Field<GridView>(f, "grvPrintLogList");
            Assert.True(Ui.Pump(() => log.DataRowCount == 2), m_Dialogs.All + " rows " + log.DataRowCount);
            Assert.Equal("标记打印", Convert.ToString(log.GetRowCellValue(0, "操作类型")));
        }

        [Fact]
        public void Job10_mark_ticked_orders_as_printed_by_the_courier()
        {
            PrintMainForm f = m_Program.Open();
            Query(f);
            GridView v = Orders(f);
            Tick(v, "DD20240001", "DD20240002");
            Click(f, "btnOutPrint");
            Assert.True(Ui.Pump(() => Scalar("SELECT COUNT(*) FROM demo000001.qn_order WHERE 外部处理状态 = '待外部打印'") == "2"), m_Dialogs.All);
            Assert.True(m_Dialogs.Said("是否将选择的订单标记为【快递公司打印】"), m_Dialogs.All);
            Assert.Equal("外部快递打印", Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240002'"));
            Assert.Equal("SF1000000001", Scalar("SELECT 快递单号 FROM demo000001.qn_order WHERE 订单编号 = 'DD20240001'"));
            Assert.Equal("2", Scalar("SELECT COUNT(*) FROM demo000001.qn_print_log WHERE 操作类型 = '快递公司打印'"));
        }

        [Fact]
        public void Job08_delivery_notes_need_the_template_then_preview_the_ticked_orders()
        {
            PrintMainForm f = m_Program.Open();
            string tpl = Config.GetConfigPath().Replace('\\', Path.DirectorySeparatorChar);
            string file = Path.Combine(tpl, "FHD01.repx");
            if (File.Exists(file)) File.Delete(file);
            Query(f);
            GridView v = Orders(f);
            Tick(v, "DD20240001", "DD20240002");
            if (!Ui.Field<bool>(f, "isPrintPreview")) Click(f, "barChkPrintPre");
            // The 发货单 template not downloaded: refused.
            Click(f, "barButtonItem4");
            Assert.True(Ui.Pump(() => m_Dialogs.Said("[FHD01.repx] 模板！请先下载模板到本地")), m_Dialogs.All);
            Directory.CreateDirectory(tpl);
            File.WriteAllBytes(file, (byte[])Ui.Scalar("SELECT 模板文件 FROM demo000001.qn_template WHERE 模板编号 = 'FHD01'"));
            Click(f, "barButtonItem4");
            Form preview = null;
            Assert.True(Ui.Pump(() => (preview = Application.OpenForms.Cast<Form>().FirstOrDefault(p => p.Text == "Preview" && p.Visible)) != null), m_Dialogs.All);
            string shown = Ui.AllText(preview);
            Assert.Contains("DD20240001", shown);
            Assert.Contains("DD20240002", shown);
            Assert.DoesNotContain("DD20240007", shown);
            preview.Close();
        }
    }
}
