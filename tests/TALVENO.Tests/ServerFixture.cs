using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MySqlConnector;
using wfp.classlibrary;
using wfp.Server;
using WFPServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALVENO.Tests
{
    /// <summary>
    /// Starts the WFP server stand-in on a free port of 127.0.0.1 and logs in as the distributor edb_c001 (business database
    /// demo000001), as a TALVENO host program does before it syncs.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string User = "edb_c001";
        public const string Db = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=demo000001;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
        readonly ServerHost m_Host;
        readonly string m_Files;

        public ServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Files = Path.Combine(Path.GetTempPath(), "talveno-tests-" + Guid.NewGuid().ToString("N"));
            m_Host = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", m_Files }));
            m_Host.Start();

            WFPWS_DataSource.setServerUrl("127.0.0.1:" + port, 0);
            string err;
            DataSet ds = WFPWS_DataSource.WFP_SYS_UserLogin(User, "demo123", "WFP", "1.0", out err);
            Assert.True(string.IsNullOrEmpty(err) && ds != null, err);
            WFPWS_DataSource.Login_Usr = User;
            WFPConfig.Login_Usr = User;
            WFPConfig.DBSwitch = WFPWS_DataSource.DBSwitch;
            TALVENO.Helper.ZendazoPublic.UserDataPath = Path.Combine(m_Files, "UserData");
        }

        /// <summary>Runs SQL on the business database (test set-up and reset).</summary>
        public static void Exec(string sql)
        {
            using (MySqlConnection cn = new MySqlConnection(Db))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Reloads a part's .sql file (its tables, demo rows and catalog rows).</summary>
        public static void Reload(string relativeSqlFile)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            Exec(File.ReadAllText(Path.Combine(dir, relativeSqlFile)));
        }

        public void Dispose()
        {
            m_Host.Stop();
            try { Directory.Delete(m_Files, true); } catch { }
        }
    }
}
