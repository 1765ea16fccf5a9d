using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using WFPPublic;
using wfp.Server;
using Xunit;

namespace WFPServer.Tests
{
    /// <summary>Starts the WFP server stand-in on a free port of 127.0.0.1 with its own file folder.</summary>
    public class ServerFixture : IDisposable
    {
        public readonly ServerHost Host;
        public readonly string Address;
        readonly string m_Files;

        public ServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Files = Path.Combine(Path.GetTempPath(), "wfpserver-tests-" + Guid.NewGuid().ToString("N"));
            Host = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", m_Files }));
            Host.Start();
            Address = "127.0.0.1:" + port;
        }

        public void Dispose()
        {
            Host.Stop();
            try { Directory.Delete(m_Files, true); } catch { }
        }
    }

    /// <summary>
    /// The jobs of the server through the client's own facade: login, catalog selects and inserts with bound
    /// parameters, session checks, the link alert and the file store. Needs MariaDB loaded by .ci/db.
    /// </summary>
    public class WFPServerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public WFPServerTests(ServerFixture server)
        {
            m_Server = server;
            WFPWS_DataSource.setServerUrl(server.Address, 0);
        }

        void Login()
        {
            string err;
            DataSet ds = WFPWS_DataSource.WFP_SYS_UserLogin("demo", "demo123", "WFP", "1.0", out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            Assert.NotNull(ds);
            WFPWS_DataSource.Login_Usr = "demo";
        }

        [Fact]
        public void Login_with_right_password_gives_session_and_database_wrong_one_is_refused()
        {
            string err;
            DataSet bad = WFPWS_DataSource.WFP_SYS_UserLogin("demo", "wrong", "WFP", "1.0", out err);
            Assert.Null(bad);
            Assert.Contains("密码错误", err);

            Login();
            Assert.Equal(32, WFPWS_DataSource.Sessionkey.Length);
            Assert.Equal("demo000001", WFPWS_DataSource.DBSwitch);
        }

        [Fact]
        public void Select_binds_the_request_parameter()
        {
            Login();
            string err;
            DataTable dt = WFPWS_DataSource.WTSelectDataTable("WT_DEMO_Item", "'ItemName','扳'[##]", out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            Assert.Single(dt.Rows);
            Assert.Equal("扳手", dt.Rows[0]["ItemName"]);
        }

        [Fact]
        public void Insert_then_select_sees_the_row_with_quotes_kept_as_data()
        {
            Login();
            string name = "it'em " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string err;
            DataTable inserted = WFPWS_DataSource.WTInsertDataTable("WT_DEMO_Item", string.Format("'ItemName','{0}'[##]'Qty','7'[##]", name), out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            Assert.Equal(name, inserted.Rows[0]["ItemName"]);

            DataTable found = WFPWS_DataSource.WTSelectDataTable("WT_DEMO_Item", string.Format("'ItemName','{0}'[##]", name), out err);
            Assert.Single(found.Rows);
            Assert.Equal(7, found.Rows[0]["Qty"]);
        }

        [Fact]
        public void Wrong_session_key_and_logged_out_session_are_refused_with_relogin()
        {
            Login();
            string key = WFPWS_DataSource.Sessionkey;
            string err;
            WFPWS_DataSource.Sessionkey = "not-a-session";
            Assert.Null(WFPWS_DataSource.WTSelectDataTable("WT_DEMO_Item", "", out err));
            Assert.Contains(",请重新登录！", err);

            WFPWS_DataSource.Sessionkey = key;
            WFPWS_DataSource.WFP_SYS_UserLogout("demo", "1.0", "WFP", out err);
            Assert.Null(WFPWS_DataSource.WTSelectDataTable("WT_DEMO_Item", "", out err));
            Assert.Contains(",请重新登录！", err);
        }

        [Fact]
        public void Unknown_object_reports_the_missing_catalog_row()
        {
            Login();
            string err;
            Assert.Null(WFPWS_DataSource.WTSelectDataTable("WT_USR_NO_SUCH", "", out err));
            Assert.Contains("WT_USR_NO_SUCH", err);
        }

        [Fact]
        public void Link_alert_text_comes_from_the_link()
        {
            Login();
            string err;
            Assert.Equal("确定打开物品清单吗？", WFPWS_DataSource.WFP_Get_LinkAlert("L_DEMO_Item", "demo", "", out err));
        }

        [Fact]
        public void Upload_then_download_returns_the_same_bytes()
        {
            Login();
            byte[] content = System.Text.Encoding.UTF8.GetBytes("运单模板 " + Guid.NewGuid());
            string err;
            string stored = WFPWS_DataSource.WFP_SYS_Upload(DataCtrl.ZipByte(content), "", "txt", out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            Assert.Equal(content, WFPWS_DataSource.WFP_SYS_Download(stored, out err));
            Assert.Equal(content, WFPWS_DataSource.WFP_SYS_DownloadNZ(stored, out err));
        }

        [Fact]
        public void Report_template_goes_into_its_database_field_and_back_to_a_file()
        {
            Login();
            string err;
            WFPPublic.BytesQuery.ParaList list = new WFPPublic.BytesQuery.ParaList();
            list.AddParameter("WorkName", "W_DEMO");
            DataSet apps = WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.sql_name, WorkType.wt_SYS_Work, "WT_SYS_GetWorkApp", 0, list, "demo", out err);
            int fileID = Convert.ToInt32(apps.Tables[1].Rows[0]["FileID"]);
            byte[] template = System.Text.Encoding.UTF8.GetBytes("template " + Guid.NewGuid());
            string stored = WFPWS_DataSource.WFP_SYS_UploadNZ(template, "", "xls", out err);

            WFPWS_DataSource.WFP_SYS_FileToDBStream(stored, "WFPSYS_File", "FileData", fileID, "demo", out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            string back = WFPWS_DataSource.WFP_SYS_DBStreamToFile("WFPSYS_File", "FileData", "copy_" + stored, fileID, "demo", null, out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            Assert.Equal(template, WFPWS_DataSource.WFP_SYS_DownloadNZ(back, out err));
        }

        [Fact]
        public void Saved_record_stream_is_given_back_for_its_task_and_table()
        {
            Login();
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("WT_DEMO_Item");
            dt.Columns.Add("ItemName", typeof(string));
            dt.Rows.Add("垫片");
            int task = new Random().Next(100000, 900000);
            string err;
            WFPWS_DataSource.WFP_SYS_SaveRecordStream("demo", task, "WT_DEMO_Item", DataCtrl.ZipDataset(ds), out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            DataSet back = WFPWS_DataSource.WFP_SYS_GetRecordStream(task, "WT_DEMO_Item", out err);
            Assert.Equal("垫片", back.Tables[0].Rows[0]["ItemName"]);
        }

        [Fact]
        public void Uploaded_image_is_served_at_uploadimage()
        {
            Login();
            byte[] image = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            string err;
            string stored = WFPWS_DataSource.WFP_SYS_UploadImage(DataCtrl.ZipByte(image), "", "png", out err);
            Assert.True(string.IsNullOrEmpty(err), err);
            using (WebClient web = new WebClient())
            {
                Assert.Equal(image, web.DownloadData("http://" + m_Server.Address + "/uploadimage/" + stored));
            }
        }
    }
}
