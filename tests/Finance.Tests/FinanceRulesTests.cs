using System;
using System.Data;
using BravaRio.Server.BLL;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// The rules the finance jobs rest on, through the forms' own server layer (BLL -> DAL -> WFP server stand-in ->
    /// BravaRio/sql): write-off allocation and refusals, posting and its cancelling, imports.
    /// </summary>
    [Collection("finance")]
    public class FinanceRulesTests : IDisposable
    {
        readonly Program m_Program;

        public FinanceRulesTests(ServerFixture server)
        {
            Ui.ResetData();
            m_Program = new Program(server.Address);
            WFPPublic.Utility.LoginUser = "demo";
        }

        public void Dispose()
        {
            m_Program.Dispose();
        }

        static DataSet Upload(params DataTable[] tables)
        {
            DataSet ds = new DataSet();
            foreach (DataTable t in tables) ds.Tables.Add(t);
            return ds;
        }

        static DataTable Keys(string column, params string[] values)
        {
            DataTable t = new DataTable();
            t.Columns.Add(column);
            foreach (string v in values) t.Rows.Add(v);
            return t;
        }

        static string Message(DataSet ds, ServerBLLBase bll)
        {
            Assert.True(string.IsNullOrEmpty(bll.Err), bll.Err);
            return Convert.ToString(ds.Tables[1].Rows[0][0]);
        }

        static string Db(string sql)
        {
            return Convert.ToString(Ui.Scalar(sql));
        }

        [Fact]
        public void Write_off_refuses_other_kinds_and_empty_receipts_and_fills_receivables_oldest_first()
        {
            WFPUSER_T0802ServerBLL bll = new WFPUSER_T0802ServerBLL();
            // A retail receipt against a cash-on-delivery receivable.
            Assert.Contains("客户类型[零售买家]不一致", Message(bll.VerificateRecon(Upload(Keys("收款单编号", "SK0002"), Keys("应收单编号", "YSDJ0007")), "零售买家"), bll));
            // A receipt already written off has nothing left.
            Assert.Contains("没有可核销的余额", Message(bll.VerificateRecon(Upload(Keys("收款单编号", "SK0004"), Keys("应收单编号", "YSDJ0006")), "零售买家"), bll));

            // 300.00 over YSDJ0006 (150.00, posted first) and YSDJ0003 (320.00): the older one is filled first.
            Assert.Contains("核销2张应收单，金额300.00元，余额0.00元", Message(bll.VerificateRecon(Upload(Keys("收款单编号", "SK0002"), Keys("应收单编号", "YSDJ0003", "YSDJ0006")), "零售买家"), bll));
            Assert.Equal("已核销 150.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0006'"));
            Assert.Equal("部分核销 150.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0003'"));

            // YSDJ0006 has nothing left: 150.00 goes to YSDJ0003 only.
            Assert.Contains("核销1张应收单，金额150.00元，余额0.00元", Message(bll.VerificateRecon(Upload(Keys("收款单编号", "SK0001"), Keys("应收单编号", "YSDJ0003", "YSDJ0006")), "零售买家"), bll));
            Assert.Equal("部分核销 300.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0003'"));

            // Deleting that write-off gives back exactly its 150.00 on both sides.
            WFPUSER_T0803ServerBLL ver = new WFPUSER_T0803ServerBLL();
            string hx = Db("SELECT 核销单号 FROM demo000001.fin_verification WHERE 收款单号 = 'SK0001'");
            Assert.Contains("成功删除1张核销单", Message(ver.DeleteVerList(Upload(Keys("核销单号", hx)), "零售买家"), ver));
            Assert.Equal("部分核销 150.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receivable WHERE 应收单编号 = 'YSDJ0003'"));
            Assert.Equal("未核销 0.00", Db("SELECT CONCAT(核销状态, ' ', 已核销金额) FROM demo000001.fin_receipt WHERE 收款单编号 = 'SK0001'"));
        }

        [Fact]
        public void Receipts_need_a_positive_amount_and_only_unwritten_receipts_of_the_window_are_deleted()
        {
            WFPUSER_T0802ServerBLL bll = new WFPUSER_T0802ServerBLL();
            // "-5" passes the form's number and length checks; the server refuses it.
            Assert.Contains("收款金额必须大于0", Message(bll.AddRecon("2026-12-01", "10", "00", "00", "", "天猫旗舰店", "tb_x", "", "", "", "", "-5", "", "零售买家"), bll));
            Assert.Equal("0", Db("SELECT COUNT(*) FROM demo000001.fin_receipt WHERE 买家ID = 'tb_x'"));

            // SK0003 is a cash-on-delivery receipt, SK0004 is written off: only SK0001 goes.
            Assert.Contains("删除1张收款单，2张已核销或类型不符", Message(bll.DeleteRecon(Upload(Keys("收款单编号", "SK0001", "SK0003", "SK0004")), "零售买家"), bll));
            Assert.Equal("SK0002,SK0003,SK0004,SK0005", Db("SELECT GROUP_CONCAT(收款单编号 ORDER BY 收款单编号) FROM demo000001.fin_receipt"));
        }

        [Fact]
        public void Posting_keeps_to_its_window_and_cancelling_refuses_written_off_receivables()
        {
            WFPUSER_T0404ServerBLL post = new WFPUSER_T0404ServerBLL();
            // A distributor's order is not posted from the platform window.
            Assert.Contains("记账失败", Message(post.OrderAccount("平台订单", Upload(Keys("单据编号", "DJ0004"))), post));
            Assert.Equal("未记账", Db("SELECT 记账状态 FROM demo000001.fin_order WHERE 单据编号 = 'DJ0004'"));
            // A refund of a platform order posted from the platform window: a negative receivable of its buyer.
            Assert.Contains("记账成功：1张退款单", Message(post.ReOrderAccount("平台订单", Upload(Keys("单据编号", "TK0001"))), post));
            Assert.Equal("-50.00 零售买家 jd_carol", Db("SELECT CONCAT(应收金额, ' ', 客户类型, ' ', 买家ID) FROM demo000001.fin_receivable WHERE 来源单据编号 = 'TK0001'"));

            WFPUSER_T0801ServerBLL account = new WFPUSER_T0801ServerBLL();
            // YSDJ0008 is written off (not reconciled): its posting stays.
            Assert.Contains("1张已对账或已核销", Message(account.DeleteAccount(Upload(Keys("应收单编号", "YSDJ0008", "YSTK0001"))), account));
            Assert.Equal("已记账 未记账", Db("SELECT CONCAT((SELECT 记账状态 FROM demo000001.fin_order WHERE 单据编号 = 'DJ0008'), ' ', (SELECT 记账状态 FROM demo000001.fin_refund WHERE 单据编号 = 'TK0001'))"));
        }

        [Fact]
        public void Statement_imports_skip_lines_already_in_and_need_a_shop()
        {
            DataTable lines = new DataTable();
            foreach (string c in new[] { "业务流水号", "商家订单号", "财务流水号", "业务类型", "交易渠道", "收款金额", "支出金额", "账户余额", "交易日期", "对方账号", "对方名称", "商品名称", "备注", "核销状态", "导入时间", "对账核销时间", "账单类型", "所属店铺", "财务对账号" })
                lines.Columns.Add(c);
            lines.Rows.Add("ZFB0001", "T200P5101006", "CW0001", "交易付款", "淘宝", "150.00", "", "1150.00", "2026/12/09 10:00:00", "", "", "台灯", "", "", "", "", null, null, "5101006");
            lines.Rows.Add("ZFB2001", "T200P5101002", "CW2001", "交易付款", "淘宝", "1,088.50", "", "", "2026/12/10", "", "", "毛巾", "", "", "", "", null, null, "5101002");
            WFPUSER_T0802ServerBLL bll = new WFPUSER_T0802ServerBLL();
            DataSet refused = bll.ImportData(Upload(lines.Copy()), "", "支付宝", "平台订单");
            Assert.Equal("请选择所属店铺，不能为 全部。", Convert.ToString(refused.Tables[1].Rows[0]["错误信息"]));

            DataSet done = bll.ImportData(Upload(lines), "天猫旗舰店", "支付宝", "平台订单");
            Assert.Equal("", Convert.ToString(done.Tables[1].Rows[0]["错误信息"]));
            // ZFB0001 was imported before.
            Assert.Equal(1, Convert.ToInt32(done.Tables[1].Rows[0]["导入条数"]));
            Assert.Equal("1088.50 2026-12-10", Db("SELECT CONCAT(实收金额, ' ', DATE(交易日期)) FROM demo000001.fin_bill WHERE 业务流水号 = 'ZFB2001'"));
        }

        [Fact]
        public void A_receipt_sheet_with_a_wrong_amount_is_refused_by_preview_and_by_import()
        {
            DataTable sheet = new DataTable();
            foreach (string c in new[] { "商家订单号", "付款凭证号", "收入金额", "收款日期", "备注" }) sheet.Columns.Add(c);
            sheet.Rows.Add("5101002", "PZ001", "88.50", "2026-12-10", "");
            sheet.Rows.Add("5101001", "PZ002", "一百", "2026-12-10", "");
            WFPUSER_T0802ServerBLL bll = new WFPUSER_T0802ServerBLL();
            DataSet preview = bll.ExcelPreview(Upload(sheet.Copy()), "其他", "零售买家");
            Assert.Equal("凭证号PZ002的收入金额[一百]不是数字", Convert.ToString(preview.Tables[1].Rows[0][0]));
            Assert.Equal(2, preview.Tables.Count);

            // The sheet as loaded (not the previewed rows) is refused too.
            DataSet import = bll.ExcelImport(Upload(sheet), "支付宝", "其他", "上海仓", "天猫旗舰店", "支付宝账户", "", "零售买家");
            Assert.NotEqual("", Convert.ToString(import.Tables[1].Rows[0]["错误信息"]));
            Assert.Equal("0", Db("SELECT COUNT(*) FROM demo000001.fin_receipt WHERE 付款凭证号 LIKE 'PZ%'"));

            sheet = sheet.Copy();
            sheet.Rows[1]["收入金额"] = "100";
            preview = bll.ExcelPreview(Upload(sheet), "其他", "零售买家");
            Assert.Equal("", Convert.ToString(preview.Tables[1].Rows[0][0]));
            DataTable rows = preview.Tables[2].Copy();
            Assert.Equal("SO0002 tb_bob", rows.Rows[0]["订单编号"] + " " + rows.Rows[0]["买家ID"]);
            import = bll.ExcelImport(Upload(rows), "支付宝", "其他", "上海仓", "天猫旗舰店", "支付宝账户", "", "零售买家");
            Assert.Equal("2", Convert.ToString(import.Tables[2].Rows[0][0]));
            // Imported once only.
            import = bll.ExcelImport(Upload(rows.Copy()), "支付宝", "其他", "上海仓", "天猫旗舰店", "支付宝账户", "", "零售买家");
            Assert.Equal("0", Convert.ToString(import.Tables[2].Rows[0][0]));
        }
    }
}
