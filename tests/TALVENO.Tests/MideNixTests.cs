using System;
using System.Data;
using System.Reflection;
using MideNix.Server.BLL;
using Xunit;

namespace TALVENO.Tests
{
    /// <summary>MideNix's scan-check data calls (WT_USR_T1004_xx, WT_USR_T1007_xx) against the WFP server stand-in.</summary>
    public class MideNixTests : IClassFixture<ServerFixture>
    {
        public MideNixTests(ServerFixture server)
        {
            ServerFixture.Reload("MideNix/sql/midenix.sql");
        }

        /// <summary>WT_USR_T1005ServerBLL is internal to MideNix.dll; its methods are called as its callers would.</summary>
        static object T1005(string method, params object[] args)
        {
            Type type = typeof(WT_USR_T1004_02ServerBLL).Assembly.GetType("MideNix.Server.BLL.WT_USR_T1005ServerBLL");
            object bll = Activator.CreateInstance(type, true);
            object result = type.GetMethod(method).Invoke(bll, args);
            Assert.Equal("", type.GetProperty("Err").GetValue(bll));
            return result;
        }

        [Fact]
        public void Picking_scan_is_recorded_once_and_found_by_query_and_sorting_number()
        {
            WT_USR_T1004_02ServerBLL bll = new WT_USR_T1004_02ServerBLL();
            Assert.Equal("扫描成功", bll.InsertWT_USR_T1004_02("SF1000000001", "PH001").Rows[0]["结果"].ToString());
            Assert.True(string.IsNullOrEmpty(bll.Err), bll.Err);
            Assert.Equal("重复扫描:PH001", bll.InsertWT_USR_T1004_02("SF1000000001", "PH002").Rows[0]["结果"].ToString());
            Assert.Equal("快递单号不存在", bll.InsertWT_USR_T1004_02("XX0000000000", "PH001").Rows[0]["结果"].ToString());
            Assert.Equal("配货员无效", bll.InsertWT_USR_T1004_02("YT2000000002", "PH009").Rows[0]["结果"].ToString());
            Assert.Equal("扫描成功", bll.InsertWT_USR_T1004_08("SF1000000001", "PH002").Rows[0]["结果"].ToString());

            string today = DateTime.Today.ToString("yyyy-MM-dd");
            DataTable found = bll.SelectWT_USR_T1004("", today, today, "PH001", "", "");
            Assert.Single(found.Rows);
            Assert.Equal("DD0001", found.Rows[0]["订单编号"].ToString());
            Assert.Equal(2, bll.SelectWT_USR_T1004("SF1000000001", today, today, "", "全部", "").Rows.Count);
            Assert.Null(bll.SelectWT_USR_T1004("", "2020-01-01", "2020-01-02", "", "", ""));

            DataTable sorting = bll.selectWT_USR_T1004_06("FJ001");
            Assert.Equal(2, sorting.Rows.Count);
            Assert.Equal("PH001", sorting.Rows[0]["配货员"].ToString());
            Assert.Null(bll.selectWT_USR_T1004_06("FJ999"));
        }

        [Fact]
        public void Inspection_scan_packer_list_and_authority()
        {
            DataTable scan = (DataTable)T1005("AddScanResult", "PH002", "YT2000000002");
            Assert.Equal("扫描成功", scan.Rows[0]["结果"].ToString());
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Single(((DataTable)T1005("SelectkdNum", "", today, today, "PH002", "", "")).Rows);

            DataSet packers = (DataSet)T1005("SelectPaceker");
            Assert.Equal(3, packers.Tables[1].Rows.Count);
            DataSet authority = (DataSet)T1005("SelectAuthority");
            Assert.Equal(ServerFixture.User, authority.Tables[1].Rows[0]["工号"].ToString());
            Assert.Single(authority.Tables[1].Rows);

            Assert.Single(new WT_USR_T1004_02ServerBLL().SelectAuthority().Tables[1].Rows);
        }
    }
}
