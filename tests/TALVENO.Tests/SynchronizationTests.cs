using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using TALVENO.Helper;
using TALVENO.Localhost.BLL;
using TALVENO.Localhost.DAL;
using TALVENO.MODEL;
using TALVENO.Server.BLL;
using Xunit;

namespace TALVENO.Tests
{
    /// <summary>
    /// The sync job (SynchronizationDataServerBLL on its asynchronous runner) from the WFP server stand-in into
    /// the local SQLite file, and the local lookups of the BLLs reading it back.
    /// </summary>
    public class SynchronizationTests : IClassFixture<ServerFixture>
    {
        public SynchronizationTests(ServerFixture server)
        {
        }

        /// <summary>Runs the sync as a program does (CalculatePrimeAsync) and waits for its completed event.</summary>
        static SynchronizationDataServerBLL Sync(List<string> progress)
        {
            SynchronizationDataServerBLL bll = new SynchronizationDataServerBLL();
            bll.Synchronizationdata.Add(SynchronizationDataServerBLL.SynchronizationData.全部);
            ManualResetEvent done = new ManualResetEvent(false);
            Exception error = null;
            bll.ProgressChanged += e => { lock (progress) progress.Add(((AsynchronousServerBLL.CalculatePrimeProgressChangedEventArgs)e).Msg); };
            bll.CalculatePrimeCompleted += (s, e) => { error = e.Error; done.Set(); };
            SynchronizationContext saved = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                bll.CalculatePrimeAsync(Guid.NewGuid());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
            }
            Assert.True(done.WaitOne(120000), "sync did not finish");
            Assert.Null(error);
            return bll;
        }

        static void DeleteLocalDb()
        {
            if (File.Exists(SQLiteDBHelpLocalhostDAL.DBFile))
            {
                File.Delete(SQLiteDBHelpLocalhostDAL.DBFile);
            }
        }

        static WFPUSER_T0404Model Order()
        {
            WFPUSER_T0404Model model = new WFPUSER_T0404Model();
            model.EC0139 = ServerFixture.User;
            model.AC0016 = "WH01";
            model.AD0502 = "L1";
            return model;
        }

        static DataRow Find(DataTable dt, string column, string value)
        {
            foreach (DataRow row in dt.Rows)
            {
                if (row[column].ToString() == value) return row;
            }
            return null;
        }

        [Fact]
        public void First_sync_fills_the_local_cache_and_the_local_lookups_read_it()
        {
            ServerFixture.Reload("TALVENO/sql/talveno.sql");
            DeleteLocalDb();
            List<string> progress = new List<string>();
            SynchronizationDataServerBLL bll = Sync(progress);
            Assert.True(string.IsNullOrEmpty(bll.err), bll.err);
            Assert.Contains(progress, m => m.StartsWith("客户信息整理完成"));
            Assert.True(File.Exists(SQLiteDBHelpLocalhostDAL.DBFile));
            Assert.True(SynchronizationDataServerBLL.IsKeyWordDisplay);

            // CreateLocalTable's own tables, then the synced ones
            SQLiteDBHelpLocalhostDAL db = new SQLiteDBHelpLocalhostDAL();
            Assert.True(db.IsTableExist("WFPUSER_C0110"));
            Assert.True(db.IsTableExist("WFPUSER_T0404"));
            Assert.False(new OperationLocalDataLocalhostBLL().DataIntegrity());

            // distributor and warehouses of the login
            List<WFPUSER_T0102Model> distributors = new WFPUSER_T0102LocalhostBLL().SelectOperatorDistributorInfoModel();
            Assert.Single(distributors);
            Assert.Equal("D001", distributors[0].EC0139);
            Assert.Equal(100m, distributors[0].AM0001);
            DataTable warehouses = new WFPUSER_T0401LocalhostBLL().SelectOperatorWarehouseInfo(ServerFixture.User);
            Assert.Equal(new[] { "WH01", "WH02" }, new[] { warehouses.Rows[0]["仓库编号"].ToString(), warehouses.Rows[1]["仓库编号"].ToString() });
            Assert.Equal(2, new WFPUSER_T0401LocalhostBLL().SelectOperatorWarehouseInfo("edb_a_admin").Rows.Count);

            // parameters, payment, company, carriers
            WFPCODE_TD0504LocalhostBLL parameters = new WFPCODE_TD0504LocalhostBLL();
            Assert.Equal("可销库存", parameters.SelectParameterValue("110504002"));
            Assert.Equal("", parameters.SelectParameterValue("999999999"));
            Assert.Equal(0.02m, new WFPCODE_TD0510LocalhostBLL().SelectPayInfoOne("HDFK").EM0949);
            Assert.Equal(88.5m, new WFPUSER_T0101LocalhostBLL().SelectSMSMoney());
            Assert.Equal(2, new WFPCODE_TD0006LocalhostBLL().SelectLogisticsListByUserName(ServerFixture.User).Rows.Count);
            Assert.Equal(2, new WFPCODE_TD0601LocalhostBLL().SelectInvoiceType().Rows.Count);

            // customers came in two pages (page size 2); search and the per-category permission
            WFPUSER_C1103LocalhostBLL customers = new WFPUSER_C1103LocalhostBLL();
            Assert.Equal(3, customers.SelectCustomerInfoTop("", 100).Rows.Count);
            Assert.Equal("KH002", customers.SelectCustomerInfoTop("赵", 100).Rows[0]["客户编码"].ToString());
            Assert.Equal(2, customers.SelectCustomerInfoTopByUser("", 100).Rows.Count);
            Assert.Equal("1", customers.SelectIsDisplayCustomersByUser().Rows[0]["objjc"].ToString());

            // products: distributor grade price, sellable stock and the custom column of the server
            WFPUSER_T0304LocalhostBLL products = new WFPUSER_T0304LocalhostBLL(Order());
            Assert.Equal(500, products.SelectProductRowCount("", "全部"));
            DataTable list = products.SelectProductInfo(20, 1, true);
            DataRow tshirt = Find(list, "产品明细编号", "P001-01");
            Assert.Equal(2, list.Rows.Count);
            Assert.Equal(50m, Convert.ToDecimal(tshirt["等级价格"]));
            Assert.Equal(95m, Convert.ToDecimal(tshirt["库存数量"]));
            Assert.Equal("red", tshirt["颜色"].ToString());
            Assert.Equal("95", products.GetProductInfo("6900000000011").Rows[0]["库存数量"].ToString());
            Assert.Equal("红色", products.GetProductCustomColumns("6900000000011").Rows[0]["TC0149"].ToString());
        }

        [Fact]
        public void Next_sync_takes_the_changed_rows_and_drops_rows_deleted_on_the_server()
        {
            ServerFixture.Reload("TALVENO/sql/talveno.sql");
            DeleteLocalDb();
            Sync(new List<string>());
            try
            {
                ServerFixture.Exec(
                    "UPDATE tv_wfpuser_c1103 SET 客户收货人 = '赵六六', rowver = 10 WHERE objid = 2;" +
                    "INSERT INTO tv_wfpuser_c1103 (objid, rowver, 会员卡号, 客户收货人, 客户编码, 客户类别, 客户等级, 所属经销商) VALUES (4, 11, 'M0004', '钱八', 'KH004', 'K02', 'PT', 'edb_c001');" +
                    "UPDATE tv_wfpcode_td0504 SET Objjc = '实物库存', rowver = 12 WHERE Objname = '110504002';" +
                    "DELETE FROM tv_wfpuser_t0304 WHERE objid = 2; DELETE FROM tv_wfpuser_t0301 WHERE objid = 2; DELETE FROM tv_wfpuser_t0310 WHERE objid = 2;");
                SynchronizationDataServerBLL bll = Sync(new List<string>());
                Assert.True(string.IsNullOrEmpty(bll.err), bll.err);

                DataTable customers = new WFPUSER_C1103LocalhostBLL().SelectCustomerInfoTop("", 100);
                Assert.Equal(4, customers.Rows.Count);
                Assert.Equal("赵六六", Find(customers, "客户编码", "KH002")["客户收货人"].ToString());
                Assert.Equal("实物库存", new WFPCODE_TD0504LocalhostBLL().SelectParameterValue("110504002"));

                WFPUSER_T0304LocalhostBLL products = new WFPUSER_T0304LocalhostBLL(Order());
                Assert.Equal(2, products.GetProductDetailNumber().Rows.Count);
                Assert.Equal(2, products.SelectProductObjid().Rows.Count);
                Assert.Equal(0, products.GetProductInfo("6900000000028").Rows.Count);
            }
            finally
            {
                ServerFixture.Reload("TALVENO/sql/talveno.sql");
            }
        }

        [Fact]
        public void Client_switches_come_from_the_server()
        {
            try
            {
                ServerFixture.Exec("UPDATE tv_wfpcode_td0504 SET Objjc = '0' WHERE Objname IN ('110904109', '110904110')");
                SynchronizationDataServerBLL.UpdateClientInfo();
                Assert.False(SynchronizationDataServerBLL.IsKeyWordDisplay);
                Assert.False(SynchronizationDataServerBLL.IsKhqx);
            }
            finally
            {
                ServerFixture.Exec("UPDATE tv_wfpcode_td0504 SET Objjc = '1' WHERE Objname IN ('110904109', '110904110')");
            }
            SynchronizationDataServerBLL.UpdateClientInfo();
            Assert.True(SynchronizationDataServerBLL.IsKeyWordDisplay);
            Assert.True(SynchronizationDataServerBLL.IsKhqx);
        }
    }
}
