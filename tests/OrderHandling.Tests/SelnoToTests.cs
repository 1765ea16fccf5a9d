using System;
using System.Data;
using System.IO;
using System.Linq;
using SelnoTo.Helper;
using SelnoTo.Server.BLL;
using wfp.classlibrary;
using wfp.Server;
using Xunit;

namespace OrderHandling.Tests
{
    /// <summary>
    /// SelnoTo's library jobs (waybill reconciliation): the code lists and the waybill query through the WFP server
    /// stand-in (waybills of SelnoTo/sql/50_selnoto.sql), and the .xls export read back with the .csv reader.
    /// </summary>
    [Collection("Server")]
    public class SelnoToTests
    {
        public SelnoToTests(ServerFixture server)
        {
            WFPWS_DataSource.setServerUrl(server.Address, 0);
            string err;
            DataSet ds = WFPWS_DataSource.WFP_SYS_UserLogin("demo", "demo123", "WFP", "1.0", out err);
            Assert.True(string.IsNullOrEmpty(err) && ds != null, err);
            WFPWS_DataSource.Login_Usr = "demo";
            WFPConfig.Login_Usr = "demo";
            WFPPublic.Utility.LoginUser = "demo";
        }

        [Fact]
        public void Waybills_are_listed_by_date_range_courier_and_state()
        {
            SystemShowServerBLL menu = new SystemShowServerBLL();
            DataSet codes = menu.SelectMenuList();
            Assert.Equal("", menu.Err ?? "");
            // Field settings first, then one table per list: 日期类型, 快递公司, 对账状态, 记账状态.
            Assert.Equal(5, codes.Tables.Count);
            Assert.Contains(codes.Tables[2].Rows.Cast<DataRow>(), r => Convert.ToString(r["objjc"]) == "顺丰速运");

            string from = DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd");
            string to = DateTime.Today.ToString("yyyy-MM-dd");
            WFPUSER_T0404ServerBLL bll = new WFPUSER_T0404ServerBLL();
            DataSet all = bll.SelectOrderListBys("发货日期", from, "0", "0", "0", to, "23", "59", "59", "500", "", "", "", "");
            Assert.Equal("", bll.Err ?? "");
            // SF1000000105 was shipped 40 days ago.
            Assert.Equal(4, all.Tables[1].Rows.Count);
            DataSet sf = bll.SelectOrderListBys("发货日期", from, "0", "0", "0", to, "23", "59", "59", "500", "", "SF", "未对账", "");
            Assert.Equal(0, sf.Tables[1].Rows.Count);
            DataSet open = bll.SelectOrderListBys("发货日期", from, "0", "0", "0", to, "23", "59", "59", "1", "", "", "未对账", "未记账");
            Assert.Equal("ZTO100000104", open.Tables[1].Rows[0]["快递单号"]);
            Assert.Equal(1, open.Tables[1].Rows.Count);
        }

        [Fact]
        public void A_table_exported_to_xls_reads_back_and_a_csv_is_read()
        {
            string dir = Path.Combine(Path.GetTempPath(), "selnoto-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                DataTable table = new DataTable();
                table.Columns.Add("快递单号");
                table.Columns.Add("运费");
                table.Rows.Add("SF1000000101", "12.00");
                table.Rows.Add("YTO100000103", "8.00");
                ExcelOperatingHelper helper = new ExcelOperatingHelper();
                string xls = Path.Combine(dir, "对账.xls");
                using (DialogWatcher dialogs = new DialogWatcher())
                {
                    dialogs.FilePath = xls;
                    Assert.True(helper.ExportDataTableToExcel(table));
                }
                string err = null;
                DataTable back = helper.ReadExcelIntoDataTable(xls, 0, true, ref err);
                Assert.Null(err);
                Assert.Equal("快递单号", back.Columns[0].ColumnName);
                Assert.Equal(2, back.Rows.Count);
                Assert.Equal("8.00", back.Rows[1]["运费"]);

                string csv = Path.Combine(dir, "对账.csv");
                File.WriteAllText(csv, "快递单号,对账运费\nSF1000000102,14.00\n");
                DataTable read = helper.ReadExcelIntoDataTable(csv, 0, true, ref err);
                Assert.Equal("SF1000000102", read.Rows[0]["快递单号"]);
                Assert.Equal("14.00", read.Rows[0]["对账运费"]);

                Assert.Null(helper.ReadExcelIntoDataTable(Path.Combine(dir, "对账.txt"), 0, true, ref err));
                Assert.Equal("请选择正确的文件格式", err);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
