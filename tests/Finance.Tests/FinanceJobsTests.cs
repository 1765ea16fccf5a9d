using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BravaRio;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// One test per job of the finance forms (BravaRio), each form opened from wfp.exe's menu (财务管理, 打开) as a
    /// user opens it; buttons are clicked, rows ticked, dialogs answered. Demo data: BravaRio/sql/01_tables.sql,
    /// reloaded before each test.
    /// </summary>
    [Collection("finance")]
    public class FinanceJobsTests : IDisposable
    {
        readonly ServerFixture m_Server;
        readonly Program m_Program;
        readonly DialogWatcher m_Dialogs = new DialogWatcher();

        public FinanceJobsTests(ServerFixture server)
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

        static GridView View(Form f, string name)
        {
            return Ui.Field<GridView>(f, name);
        }

        static int RowOf(GridView v, string field, string value)
        {
            for (int i = 0; i < v.DataRowCount; i++)
            {
                if (Convert.ToString(v.GetRowCellValue(i, field)) == value) return i;
            }
            return -1;
        }

        static string Cell(GridView v, string keyField, string key, string field)
        {
            return Convert.ToString(v.GetRowCellValue(RowOf(v, keyField, key), field));
        }

        /// <summary>Ticks the 选择 box of the rows whose keyField is one of keys.</summary>
        static void Tick(GridView v, string keyField, params string[] keys)
        {
            foreach (string key in keys)
            {
                int row = RowOf(v, keyField, key);
                Assert.True(row >= 0, key);
                v.SetRowCellValue(row, v.Columns["选择"], true);
            }
        }

        static void Click(Form f, string button)
        {
            object b = Ui.Field<object>(f, button);
            if (b is BarItem) ((BarItem)b).PerformClick();
            else ((Button)b).PerformClick();
            Ui.Pump(100);
        }

        /// <summary>Brings a tab page to the front, as a click on its tab does.</summary>
        static void Tab(Form f, string tabControl, string page)
        {
            Ui.Field<DevExpress.XtraTab.XtraTabControl>(f, tabControl).SelectedTabPage = Ui.Field<DevExpress.XtraTab.XtraTabPage>(f, page);
            Ui.Pump(100);
        }

        static string Db(string sql, params object[] args)
        {
            return Convert.ToString(Ui.Scalar(sql, args));
        }

        bool Said(string text)
        {
            return Ui.Pump(() => m_Dialogs.Said(text));
        }

        [Fact]
        public void Each_form_opens_with_its_filter_lists_and_saved_values()
        {
            FrmRecon recon = m_Program.Open<FrmRecon>("零售收款单");
            Assert.Equal("零售收款单", recon.Text);
            Assert.Equal(3, Ui.Field<ComboBox>(recon, "cmbShopList").Items.Count);
            Assert.Equal("收款日期", Ui.Field<ComboBox>(recon, "cmbDateType").SelectedValue);
            Assert.Equal(DateTime.Today.AddDays(-30), Ui.Field<DateTimePicker>(recon, "dtpBegin").Value);
            Assert.Equal(3, Ui.Field<ComboBox>(recon, "cmbGatheringType").Items.Count);

            Form recon1 = m_Program.Open<FrmRecon1>("分销核销对账单");
            Assert.Equal("分销核销对账单", recon1.Text);
            Assert.Equal("支付宝退款单", ((DataRowView)Ui.Field<ComboBox>(recon1, "cmbBillType").Items[2])["objname"]);
            Assert.Equal(3, Ui.Field<ComboBox>(recon1, "cmbCanal").Items.Count);
            Assert.Equal("华东分销商", ((DataRowView)Ui.Field<ComboBox>(recon1, "cmbCanal").Items[1])["objjc"]);

            Form accounting = m_Program.Open<FrmAccounting1>("线下分销记账");
            Assert.Equal("线下分销记账", accounting.Text);
            Assert.True(Ui.Field<ComboBox>(accounting, "cmbDistributor").Visible);
            Assert.Equal("500", Ui.Field<TextEdit>(accounting, "txtDisplayCount").Text);

            Form ver = m_Program.Open<FrmVerification>("货到付款核销单");
            Assert.Equal("货到付款核销单", ver.Text);
            Assert.Equal(3, Ui.Field<ComboBox>(ver, "cmbDelivery").Items.Count);

            FrmImportCsv csv = m_Program.Open<FrmImportCsv>("货到付款收款导入");
            Assert.Equal("货到付款", csv.FrmType);
            Assert.True(Ui.Field<ComboBox>(csv, "cmbDelivery").Visible);
            Assert.Equal(3, Ui.Field<ComboBox>(csv, "cmbBank").Items.Count);
        }

        [Fact]
        public void Receipts_are_queried_with_their_detail_and_write_off_history()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            Click(form, "btnSearch");
            GridView receipts = View(form, "gvGatheringList");
            Assert.Equal(new[] { "SK0001", "SK0002", "SK0004" }, Enumerable.Range(0, receipts.DataRowCount)
                .Select(i => Convert.ToString(receipts.GetRowCellValue(i, "收款单编号"))).OrderBy(x => x).ToArray());

            receipts.FocusedRowHandle = RowOf(receipts, "收款单编号", "SK0004");
            GridView history = View(form, "gvVerDe");
            Assert.True(Ui.Pump(() => history.DataRowCount == 1 && Convert.ToString(history.GetRowCellValue(0, "核销单号")) == "HX0001"));
            Assert.Equal("SK0004", Convert.ToString(View(form, "gvDetailList").GetRowCellValue(0, "收款单编号")));

            Ui.Field<ComboBox>(form, "cmbShopList").SelectedValue = "京东专营店";
            Click(form, "btnSearch");
            Assert.Equal(1, receipts.DataRowCount);
            Assert.Equal("SK0002", Convert.ToString(receipts.GetRowCellValue(0, "收款单编号")));
        }

        [Fact]
        public void Receivables_are_queried_for_the_receipt_window_and_the_unmatched_bills_tab()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            Tab(form, "xtraTabControl1", "xtraTabPage3");
            Click(form, "simpleButton1");
            GridView receivables = View(form, "gvReceivableList");
            Assert.Equal(3, receivables.DataRowCount);
            Assert.Equal("320.00", Cell(receivables, "应收单编号", "YSDJ0003", "应收金额"));

            Ui.Field<ComboBox>(form, "cmbKeyType").SelectedValue = "买家ID";
            Ui.Field<TextEdit>(form, "txtKey").Text = "dave";
            Click(form, "simpleButton1");
            Assert.Equal(1, receivables.DataRowCount);
            Assert.Equal("YSDJ0006", Convert.ToString(receivables.GetRowCellValue(0, "应收单编号")));

            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            Tab(bills, "xtraTabControl1", "xtraTabPage3");
            Click(bills, "btnDiffSearch");
            GridView open = View(bills, "gvReceivableList");
            // YSDJ0003 is reconciled already; the retail (and COD) receivables not reconciled remain.
            Assert.Equal(new[] { "YSDJ0006", "YSDJ0007", "YSDJ0008" }, Enumerable.Range(0, open.DataRowCount)
                .Select(i => Convert.ToString(open.GetRowCellValue(i, "应收单编号"))).OrderBy(x => x).ToArray());
        }

        [Fact]
        public void A_receipt_is_added_after_a_wrong_amount_is_refused()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            int step = 0;
            m_Dialogs.Handler = f =>
            {
                if (!(f is FrmAddRecon)) return false;
                if (step == 0)
                {
                    Ui.Field<ComboBox>(f, "cmbShopList").SelectedValue = "天猫旗舰店";
                    Ui.Field<TextEdit>(f, "txtClientid").Text = "tb_bob";
                    Ui.Field<TextEdit>(f, "txtReconM").Text = "八十八";
                    step = 1;
                    f.BeginInvoke((Action)(() => Ui.Field<SimpleButton>(f, "btnAdd").PerformClick()));
                }
                else if (step == 1 && m_Dialogs.Said("浮点型"))
                {
                    Ui.Field<TextEdit>(f, "txtReconM").Text = "88.50";
                    Ui.Field<TextEdit>(f, "txtMemo").Text = "毛巾货款";
                    step = 2;
                    f.BeginInvoke((Action)(() => Ui.Field<SimpleButton>(f, "btnAdd").PerformClick()));
                }
                else if (step == 2 && m_Dialogs.Said("新增成功"))
                {
                    step = 3;
                    f.Close();
                }
                return true;
            };
            Click(form, "btnItemAdd");
            Assert.Equal(3, step);
            Assert.Equal("88.50", Db("SELECT 收款金额 FROM demo000001.fin_receipt WHERE 买家ID = 'tb_bob'"));
            Assert.Equal("零售买家", Db("SELECT 收款类型 FROM demo000001.fin_receipt WHERE 买家ID = 'tb_bob'"));
            // The list is searched again when the dialog closes.
            Assert.Equal(4, View(form, "gvGatheringList").DataRowCount);
        }

        [Fact]
        public void Receipts_not_written_off_are_deleted_and_a_written_off_one_is_refused()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            Click(form, "btnSearch");
            GridView receipts = View(form, "gvGatheringList");
            Tick(receipts, "收款单编号", "SK0004");
            Click(form, "btnItemDelete");
            Assert.True(Said("存在已核销列"), m_Dialogs.All);

            Click(form, "btnSearch");
            Tick(receipts, "收款单编号", "SK0001", "SK0002");
            Click(form, "btnItemDelete");
            Assert.True(Said("成功删除2张收款单"), m_Dialogs.All);
            Assert.Equal("0", Db("SELECT COUNT(*) FROM demo000001.fin_receipt WHERE 收款单编号 IN ('SK0001', 'SK0002')"));
            Assert.Equal(1, receipts.DataRowCount);
        }

        [Fact]
        public void A_receipt_is_written_off_by_hand_against_a_receivable()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            Click(form, "btnSearch");
            Tab(form, "xtraTabControl1", "xtraTabPage3");
            Click(form, "simpleButton1");
            GridView receipts = View(form, "gvGatheringList");
            Tick(receipts, "收款单编号", "SK0001", "SK0002");
            Click(form, "btnVer");
            Assert.True(Said("仅支持勾选单条收款单"), m_Dialogs.All);

            Click(form, "btnSearch");
            Tick(receipts, "收款单编号", "SK0002");
            Tick(View(form, "gvReceivableList"), "应收单编号", "YSDJ0003");
            Click(form, "btnVer");
            Assert.True(Said("核销成功"), m_Dialogs.All);
            Assert.Equal("已核销", Db("SELECT 核销状态 FROM demo000001.fin_receipt WHERE 收款单编号 = 'SK0002'"));
            Assert.Equal("部分核销 300.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0003'"));
            Assert.Equal("已核销", Cell(receipts, "收款单编号", "SK0002", "核销状态"));
        }

        [Fact]
        public void Automatic_write_off_matches_receipts_and_automatic_reconciliation_matches_statements()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            Click(form, "btnSearch");
            Tick(View(form, "gvGatheringList"), "收款单编号", "SK0001", "SK0002");
            Click(form, "btnItemVerificate");
            Assert.True(Said("自动核销完成：处理收款单2张，核销应收单2张，金额450.00元"), m_Dialogs.All);
            Assert.Equal("已核销", Db("SELECT 核销状态 FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0006'"));
            Assert.Equal("自动", Db("SELECT 核销方式 FROM demo000001.fin_verification WHERE 收款单号 = 'SK0001'"));

            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            Click(bills, "btnSearch");
            Tick(View(bills, "gvGatheringList"), "财务对账号", "5101006", "5101001");
            Click(bills, "btnItemVerificate");
            Assert.True(Said("自动对账完成：已对账1张，存在差异0张，未找到应收单1张"), m_Dialogs.All);
            Assert.Equal("已对账", Db("SELECT 对账状态 FROM demo000001.fin_bill WHERE 财务对账号 = '5101006'"));
            Assert.Equal("已对账", Db("SELECT 对账状态 FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0006'"));
        }

        [Fact]
        public void A_statement_line_is_reconciled_by_hand_with_a_difference()
        {
            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            Click(bills, "btnSearch");
            Tab(bills, "xtraTabControl1", "xtraTabPage3");
            Click(bills, "btnDiffSearch");
            GridView lines = View(bills, "gvGatheringList");
            lines.SetRowCellValue(RowOf(lines, "财务对账号", "5101006"), "实收金额", "140");
            Tick(lines, "财务对账号", "5101006");
            Tick(View(bills, "gvReceivableList"), "应收单编号", "YSDJ0006");
            Click(bills, "btnVer");
            Assert.True(Said("存在差异：账单实收140.00元，应收合计150.00元"), m_Dialogs.All);
            Assert.Equal("存在差异", Db("SELECT 对账状态 FROM demo000001.fin_bill WHERE 财务对账号 = '5101006'"));
            Assert.Equal("存在差异", Db("SELECT 对账状态 FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0006'"));
        }

        [Fact]
        public void Reconciliation_is_cancelled_and_an_unreconciled_line_is_refused()
        {
            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            Ui.Field<CheckedComboBoxEdit>(bills, "checkCmbDUIZ").CheckAll();
            Click(bills, "btnSearch");
            GridView lines = View(bills, "gvGatheringList");
            Tick(lines, "财务对账号", "5101006");
            Click(bills, "btnItemCancle");
            Assert.True(Said("存在未对账状态"), m_Dialogs.All);

            Click(bills, "btnSearch");
            Tick(lines, "财务对账号", "JD3003");
            Click(bills, "btnItemCancle");
            Assert.True(Said("取消对账成功：1张账单"), m_Dialogs.All);
            Assert.Equal("未对账", Db("SELECT 对账状态 FROM demo000001.fin_bill WHERE 财务对账号 = 'JD3003'"));
            Assert.Equal("未对账", Db("SELECT 对账状态 FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0003'"));
            Assert.Equal("0", Db("SELECT COUNT(*) FROM demo000001.fin_bill_link"));
        }

        [Fact]
        public void Statement_lines_are_queried_by_state_with_their_order_and_bill_details()
        {
            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            Click(bills, "btnSearch");
            GridView lines = View(bills, "gvGatheringList");
            // The state list starts on 未对账 and 存在差异, so the reconciled JD3003 is not listed.
            Assert.Equal(new[] { "5101001", "5101006" }, Enumerable.Range(0, lines.DataRowCount)
                .Select(i => Convert.ToString(lines.GetRowCellValue(i, "财务对账号"))).OrderBy(x => x).ToArray());
            lines.FocusedRowHandle = RowOf(lines, "财务对账号", "5101006");
            Assert.True(Ui.Pump(() => View(bills, "gvDetailList").DataRowCount == 1
                && Convert.ToString(View(bills, "gvDetailList").GetRowCellValue(0, "应收单编号")) == "YSDJ0006"));
            Assert.Equal("ZFB0001", Convert.ToString(View(bills, "gvVerDe").GetRowCellValue(0, "业务流水号")));
        }

        [Fact]
        public void Orders_are_posted_and_an_already_posted_one_is_refused()
        {
            FrmAccounting1 form = m_Program.Open<FrmAccounting1>("平台记账");
            Click(form, "btnSearch");
            GridView orders = View(form, "gvOrderList");
            Assert.Equal(6, orders.DataRowCount);
            // The newest order's lines (DJ0002) are shown with the list.
            Assert.Equal("毛巾", Convert.ToString(View(form, "gvDetailList").GetRowCellValue(0, "商品名称")));
            Tick(orders, "单据编号", "DJ0003");
            Click(form, "btnItemAccount");
            Assert.True(Said("存在已记账状态"), m_Dialogs.All);

            Click(form, "btnSearch");
            Tick(orders, "单据编号", "DJ0001", "DJ0002");
            Click(form, "btnItemAccount");
            Assert.True(Said("记账成功：2张订单，应收金额合计287.50元"), m_Dialogs.All);
            Assert.Equal("已记账", Cell(orders, "单据编号", "DJ0001", "记账状态"));
            Assert.Equal("199.00 零售买家", Db("SELECT CONCAT(应收金额, ' ', 客户类型) FROM demo000001.fin_receivable WHERE 来源单据编号 = 'DJ0001'"));
        }

        [Fact]
        public void Refunds_are_posted_as_negative_receivables()
        {
            FrmAccounting1 form = m_Program.Open<FrmAccounting1>("线下分销记账");
            Tab(form, "xtraTabControl1", "tptuikuandan");
            Click(form, "btntkSearch");
            GridView refunds = View(form, "ReGvOrderList");
            Assert.Equal(1, refunds.DataRowCount);
            Assert.Equal("TK0002", Convert.ToString(refunds.GetRowCellValue(0, "单据编号")));
            Assert.Equal("保温杯", Convert.ToString(View(form, "ReGvDetailList").GetRowCellValue(0, "商品名称")));
            Tick(refunds, "单据编号", "TK0002");
            Click(form, "btnkShBill");
            Assert.True(Said("记账成功：1张退款单，冲减应收100.00元"), m_Dialogs.All);
            Assert.Equal("-100.00 分销商 退款单", Db("SELECT CONCAT(应收金额, ' ', 客户类型, ' ', 单据类型) FROM demo000001.fin_receivable WHERE 来源单据编号 = 'TK0002'"));
            Assert.Equal("已记账", Cell(refunds, "单据编号", "TK0002", "记账状态"));
        }

        [Fact]
        public void Posting_is_cancelled_for_an_open_receivable_and_refused_for_a_reconciled_one()
        {
            FrmAccounting1 form = m_Program.Open<FrmAccounting1>("平台记账");
            Tab(form, "xtraTabControl1", "tpyingshou");
            Click(form, "btnOrderSearch");
            GridView receivables = View(form, "gridView1");
            Assert.Equal(4, receivables.DataRowCount);
            Tick(receivables, "应收单编号", "YSDJ0003");
            Click(form, "btnDeleteOrder");
            Assert.True(Said("存在已对账状态"), m_Dialogs.All);

            Click(form, "btnOrderSearch");
            Tick(receivables, "应收单编号", "YSDJ0006");
            Click(form, "btnDeleteOrder");
            Assert.True(Said("取消记账成功：1张应收单"), m_Dialogs.All);
            Assert.Equal("0", Db("SELECT COUNT(*) FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0006'"));
            Assert.Equal("未记账", Db("SELECT 记账状态 FROM demo000001.fin_order WHERE 单据编号 = 'DJ0006'"));
            Assert.Equal(3, receivables.DataRowCount);
        }

        [Fact]
        public void Write_off_slips_are_listed_with_detail_and_deleted()
        {
            FrmVerification form = m_Program.Open<FrmVerification>("零售核销单");
            Click(form, "btnSearch");
            GridView slips = View(form, "gvVerificationList");
            Assert.Equal(1, slips.DataRowCount);
            slips.FocusedRowHandle = 0;
            Assert.True(Ui.Pump(() => View(form, "gvVoucherList").DataRowCount == 1));
            Assert.Equal("SK0004", Convert.ToString(View(form, "gvVoucherList").GetRowCellValue(0, "收款单编号")));
            Assert.Equal("YSDJ0008", Convert.ToString(View(form, "gvReceivableList").GetRowCellValue(0, "应收单编号")));

            Tick(slips, "核销单号", "HX0001");
            Click(form, "btnDelete");
            Assert.True(Said("成功删除1张核销单"), m_Dialogs.All);
            Assert.Equal("未核销 0.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receipt WHERE 收款单编号 = 'SK0004'"));
            Assert.Equal("未核销", Db("SELECT 核销状态 FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0008'"));
            Assert.Equal(0, slips.DataRowCount);
        }

        static string WriteXls(string name, string[] header, params string[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow h = sheet.CreateRow(0);
            for (int i = 0; i < header.Length; i++) h.CreateCell(i).SetCellValue(header[i]);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < rows[r].Length; i++) row.CreateCell(i).SetCellValue(rows[r][i]);
            }
            using (FileStream fs = File.Create(path)) book.Write(fs);
            return path;
        }

        [Fact]
        public void An_alipay_statement_is_previewed_checked_and_imported()
        {
            string[] head = { "业务流水号", "商户订单号", "账务流水号", "商品名称", "业务类型", "交易渠道", "收入金额（+元）", "支出金额（-元）", "账户余额（元）", "发生时间", "对方账号", "备注" };
            string file = WriteXls("finance-alipay.xls", head,
                new[] { "ZFB1002", "T200P5101002", "CW1002", "毛巾", "交易付款", "淘宝", "88.50", "", "1000.00", "2026-12-10 10:00:00", "tb_bob@example.com", "" },
                new[] { "ZFB1003", "T200P2001", "CW1003", "", "提现", "", "", "500.00", "500.00", "2026-12-10 12:00:00", "", "提现" },
                new[] { "ZFB1004", "T200P5101001", "CW1004", "保温杯", "退款", "淘宝", "", "10.00", "490.00", "2026-12-10 13:00:00", "", "" });
            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            int step = 0;
            m_Dialogs.Handler = f =>
            {
                if (!(f is FrmImportBill)) return false;
                if (step == 0)
                {
                    Ui.Field<ComboBox>(f, "cmbImportType").SelectedValue = "财付通";
                    Ui.Field<TextEdit>(f, "txtFilePath").Text = file;
                    step = 1;
                    f.BeginInvoke((Action)(() => Ui.Field<SimpleButton>(f, "btnImportandpreview").PerformClick()));
                }
                else if (step == 1 && m_Dialogs.Said("财付通订单号"))
                {
                    Ui.Field<ComboBox>(f, "cmbImportType").SelectedValue = "支付宝";
                    Ui.Field<ComboBox>(f, "cmbShopList").SelectedValue = "天猫旗舰店";
                    step = 2;
                    f.BeginInvoke((Action)(() =>
                    {
                        Ui.Field<SimpleButton>(f, "btnImportandpreview").PerformClick();
                        // Only 交易付款 and 提现 lines are kept for the import.
                        Assert.Equal(2, ((DataTable)Ui.Field<DevExpress.XtraGrid.GridControl>(f, "grdList").DataSource).Rows.Count);
                        Ui.Field<SimpleButton>(f, "btnImport").PerformClick();
                    }));
                }
                else if (step == 2 && m_Dialogs.Said("成功导入：2条"))
                {
                    step = 3;
                    f.Close();
                }
                return true;
            };
            Click(bills, "btnItemImport");
            Assert.Equal(3, step);
            Assert.Equal("88.50 天猫旗舰店 平台订单", Db("SELECT CONCAT(实收金额, ' ', 所属店铺, ' ', 窗口类型) FROM demo000001.fin_bill WHERE 财务对账号 = '5101002'"));
            Assert.Equal("-500.00", Db("SELECT 实收金额 FROM demo000001.fin_bill WHERE 财务对账号 = '2001'"));
            Assert.Equal("0", Db("SELECT COUNT(*) FROM demo000001.fin_bill WHERE 业务流水号 = 'ZFB1004'"));
        }

        [Fact]
        public void Cash_on_delivery_receipts_are_previewed_by_the_server_and_imported()
        {
            string[] head = { "快递单号", "付款凭证号", "收入金额", "收款日期", "备注" };
            string file = WriteXls("finance-cod.xls", head,
                new[] { "SF100007", "COD1001", "120.00", "2026-12-11", "顺丰代收" },
                new[] { "SF999999", "COD1002", "35.00", "2026-12-11", "" });
            FrmImportCsv form = m_Program.Open<FrmImportCsv>("货到付款收款导入");
            // A header ending in a space is a column name the server refuses; the preview can be run again.
            Ui.Field<TextEdit>(form, "txtFilePath").Text = WriteXls("finance-cod-bad.xls", head.Concat(new[] { "摘要 " }).ToArray(), new[] { "SF100007", "COD1001", "120.00", "2026-12-11", "" });
            Click(form, "btnImportandpreview");
            Assert.True(Said("Incorrect column name"), m_Dialogs.All);
            Assert.True(Ui.Field<SimpleButton>(form, "btnImportandpreview").Enabled);
            Ui.Field<TextEdit>(form, "txtFilePath").Text = file;
            Click(form, "btnImportandpreview");
            DevExpress.XtraGrid.GridControl grid = Ui.Field<DevExpress.XtraGrid.GridControl>(form, "grdList");
            DataTable preview = (DataTable)grid.DataSource;
            Assert.Equal(2, preview.Rows.Count);
            Assert.Equal("已匹配订单 SO0007", preview.Select("快递单号 = 'SF100007'")[0]["匹配结果"] + " " + preview.Select("快递单号 = 'SF100007'")[0]["订单编号"]);

            Click(form, "btnImport");
            Assert.True(Said("结算方式为全部"), m_Dialogs.All);
            Ui.Field<ComboBox>(form, "cmbClearForm").SelectedValue = "现金";
            Ui.Field<ComboBox>(form, "cmbShopList").SelectedValue = "天猫旗舰店";
            Ui.Field<ComboBox>(form, "cmbStorage").SelectedValue = "上海仓";
            Ui.Field<ComboBox>(form, "cmbBank").SelectedValue = "工商银行6222";
            Ui.Field<ComboBox>(form, "cmbDelivery").SelectedValue = "顺丰速运";
            Click(form, "btnImport");
            Assert.True(Said("成功导入：2条"), m_Dialogs.All);
            Assert.Equal("货到付款 导入 SO0007 120.00", Db("SELECT CONCAT(收款类型, ' ', 收款来源, ' ', 订单编号, ' ', 收款金额) FROM demo000001.fin_receipt WHERE 付款凭证号 = 'COD1001'"));
        }

        [Fact]
        public void A_tenpay_statement_is_imported_for_the_shop_the_form_starts_with()
        {
            // The shop list is hidden: the user picks only the import type and the file.
            string[] head = { "商家订单号", "财付通订单号", "类型", "交易对方", "交易对方名称", "收入", "支出", "账户金额", "交易信息", "交易时间" };
            string file = WriteXls("finance-tenpay.xls", head,
                new[] { "JD3101", "CFT3101", "收款", "jd_erin", "Erin", "66.00", "", "66.00", "毛巾", "2026-12-10 10:00:00" },
                new[] { "JD3102", "CFT3102", "收款", "jd_finn", "Finn", "12.50", "", "78.50", "杯垫", "2026-12-10 11:00:00" });
            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            bool started = false, done = false;
            m_Dialogs.Handler = f =>
            {
                if (!(f is FrmImportBill)) return false;
                if (!started)
                {
                    started = true;
                    Ui.Field<ComboBox>(f, "cmbImportType").SelectedValue = "财付通";
                    Ui.Field<TextEdit>(f, "txtFilePath").Text = file;
                    f.BeginInvoke((Action)(() =>
                    {
                        Ui.Field<SimpleButton>(f, "btnImportandpreview").PerformClick();
                        Ui.Field<SimpleButton>(f, "btnImport").PerformClick();
                    }));
                }
                else if (!done && (m_Dialogs.Said("成功导入") || m_Dialogs.Said("请选择所属店铺")))
                {
                    done = true;
                    f.Close();
                }
                return true;
            };
            Click(bills, "btnItemImport");
            Assert.True(Said("成功导入：2条"), m_Dialogs.All);
            Assert.Equal("2 天猫旗舰店", Db("SELECT CONCAT(COUNT(*), ' ', MIN(所属店铺)) FROM demo000001.fin_bill WHERE 单据类型 = '财付通' AND 业务流水号 LIKE 'CFT31%'"));
        }

        [Fact]
        public void Retail_receipts_are_previewed_by_the_server_and_imported()
        {
            string[] head = { "业务流水号", "商户订单号", "账务流水号", "业务类型", "交易渠道", "收入金额", "支出金额", "账户余额", "发生时间", "对方账号", "备注" };
            string file = WriteXls("finance-retail.xls", head,
                new[] { "ZFB3001", "T200P5101002", "CW3001", "交易付款", "淘宝", "88.50", "", "1000.00", "2026-12-10 10:00:00", "tb_bob@example.com", "" },
                new[] { "ZFB3002", "T200P5109999", "CW3002", "交易付款", "淘宝", "20.00", "", "1020.00", "2026-12-10 11:00:00", "", "" });
            FrmImportCsv form = m_Program.Open<FrmImportCsv>("零售收款导入");
            Ui.Field<TextEdit>(form, "txtFilePath").Text = file;
            Click(form, "btnImportandpreview");
            Assert.Equal(2, ((DataTable)Ui.Field<DevExpress.XtraGrid.GridControl>(form, "grdList").DataSource).Rows.Count);
            // The preview shows the server's columns, not the sheet's.
            Assert.NotNull(((DevExpress.XtraGrid.Views.Grid.GridView)Ui.Field<DevExpress.XtraGrid.GridControl>(form, "grdList").MainView).Columns["匹配结果"]);
            Ui.Field<ComboBox>(form, "cmbClearForm").SelectedValue = "支付宝";
            Ui.Field<ComboBox>(form, "cmbShopList").SelectedValue = "天猫旗舰店";
            Ui.Field<ComboBox>(form, "cmbStorage").SelectedValue = "上海仓";
            Ui.Field<ComboBox>(form, "cmbBank").SelectedValue = "支付宝账户";
            Click(form, "btnImport");
            Assert.True(Said("成功导入：2条"), m_Dialogs.All);
            Assert.Equal("零售买家 导入 SO0002 88.50", Db("SELECT CONCAT(收款类型, ' ', 收款来源, ' ', 订单编号, ' ', 收款金额) FROM demo000001.fin_receipt WHERE 付款凭证号 = 'ZFB3001'"));
        }

        [Fact]
        public void The_forms_buttons_draw_their_captions()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            SimpleButton search = Ui.Field<SimpleButton>(form, "btnSearch");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(search.Width, search.Height))
            {
                search.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, search.Width, search.Height));
                // Dark pixels inside the border are the caption 查询.
                int dark = 0;
                for (int x = 4; x < search.Width - 4; x++)
                    for (int y = 4; y < search.Height - 4; y++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5) dark++;
                Assert.True(dark > 20, "dark pixels: " + dark);
            }
        }

        [Fact]
        public void The_forms_list_shows_each_column_once()
        {
            m_Program.Open<FrmRecon>("零售收款单");
            DevExpress.XtraGrid.GridControl list = Ui.Find<DevExpress.XtraGrid.GridControl>(m_Program.Main, "DG_WT_BRAVARIO_Form");
            GridView view = (GridView)list.MainView;
            Assert.Equal("编号 名称 窗体 类型", string.Join(" ", view.VisibleColumns.Select(c => c.Caption)));
        }

        [Fact]
        public void The_empty_template_workbook_is_written_with_the_statement_headers()
        {
            string path = Path.Combine(Path.GetTempPath(), "finance-template-" + Guid.NewGuid().ToString("N") + ".xls");
            m_Dialogs.FilePath = path;
            FrmRecon1 bills = m_Program.Open<FrmRecon1>("平台核销对账单");
            bool exported = false;
            m_Dialogs.Handler = f =>
            {
                if (!(f is FrmImportBill)) return false;
                if (!exported)
                {
                    exported = true;
                    Ui.Field<ComboBox>(f, "cmbImportType").SelectedValue = "支付宝退款单";
                    f.BeginInvoke((Action)(() => Ui.Invoke(f, "liklblExample_LinkClicked", null, null)));
                }
                else if (m_Dialogs.Said("导出表格成功"))
                {
                    f.Close();
                }
                return true;
            };
            Click(bills, "btnItemImport");
            Assert.True(File.Exists(path), m_Dialogs.All);
            using (FileStream fs = File.OpenRead(path))
            {
                HSSFWorkbook book = new HSSFWorkbook(fs);
                IRow header = book.GetSheetAt(0).GetRow(0);
                Assert.Equal("交易号", header.GetCell(0).StringCellValue);
                Assert.Equal("备注", header.GetCell(14).StringCellValue);
                Assert.True(header.GetCell(0).CellStyle.GetFont(book).IsBold);
            }
            File.Delete(path);
        }

        [Fact]
        public void Select_all_ticks_every_receipt_and_a_second_click_clears_them()
        {
            FrmRecon form = m_Program.Open<FrmRecon>("零售收款单");
            Click(form, "btnSearch");
            Click(form, "btnItemSelectAll");
            GridView receipts = View(form, "gvGatheringList");
            Assert.Equal(3, Enumerable.Range(0, receipts.DataRowCount).Count(i => Convert.ToBoolean(receipts.GetRowCellValue(i, "选择"))));
            Assert.Equal("取消全选(&A)", Ui.Field<BarButtonItem>(form, "btnItemSelectAll").Caption);
            Click(form, "btnItemSelectAll");
            Assert.Equal(0, Enumerable.Range(0, receipts.DataRowCount).Count(i => Convert.ToBoolean(receipts.GetRowCellValue(i, "选择"))));
        }
    }
}
