using System.Collections.Generic;
using System.Data;
using TALVENO.Server.BLL;
using Xunit;

namespace TALVENO.Tests
{
    /// <summary>The express outer-print helper (ExpressOuterPrintBLL) against the WFP server stand-in.</summary>
    public class ExpressOuterPrintTests : IClassFixture<ServerFixture>
    {
        public ExpressOuterPrintTests(ServerFixture server)
        {
        }

        [Fact]
        public void Lists_the_users_unprinted_waybills_and_marks_the_uploaded_ones_printed()
        {
            ServerFixture.Reload("TALVENO/sql/talveno.sql");
            ExpressOuterPrintBLL bll = new ExpressOuterPrintBLL();
            DataSet list = bll.SelectDataByObjName("WT_USR_T0935_01");
            Assert.True(string.IsNullOrEmpty(bll.Err), bll.Err);
            Assert.Equal(2, list.Tables[1].Rows.Count);

            DataSet upload = new DataSet();
            DataTable orders = upload.Tables.Add("orders");
            orders.Columns.Add("订单编号", typeof(string));
            orders.Rows.Add("DD0001");
            orders.Rows.Add("DD9999");
            Dictionary<string, string> parma = new Dictionary<string, string>();
            parma.Add("WFPUSER", ServerFixture.User);
            parma.Add("标记类型", "标记打印");
            DataSet marked = bll.CommonMethodForSelectOrUpdate("WT_USR_T0935_02", parma, upload);
            Assert.True(string.IsNullOrEmpty(bll.Err), bll.Err);
            Assert.Single(marked.Tables[1].Rows);
            Assert.Equal("已打印", marked.Tables[1].Rows[0]["打印状态"].ToString());
            Assert.Equal(ServerFixture.User, marked.Tables[1].Rows[0]["打印人"].ToString());

            list = bll.SelectDataByObjName("WT_USR_T0935_01");
            Assert.Equal("DD0002", list.Tables[1].Rows[0]["订单编号"].ToString());
            Assert.Single(list.Tables[1].Rows);

            bll.SelectDataByObjName("WT_USR_T0935_99");
            Assert.False(string.IsNullOrEmpty(bll.Err));
            ServerFixture.Reload("TALVENO/sql/talveno.sql");
        }
    }
}
