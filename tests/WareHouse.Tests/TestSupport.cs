using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Middleware;
using WareHouse.WareHouseForm;
using WFPServer;
using WfpTestSupport;
using WmsPartners;
using Xunit;

namespace WmsTests
{
    /// <summary>
    /// The back end of the WMS jobs: the 045 schema reloaded, the WFP server stand-in on a free port (logged in as
    /// demo), the partner stand-ins on 127.0.0.1:8901-8911 (the ports App.config and the warehouse rows name), and a
    /// working folder for the files the adapters write (UserData).
    /// </summary>
    public class Backend : IDisposable
    {
        public readonly ServerHost Host;
        public readonly Dictionary<string, IStoppable> Partners = new Dictionary<string, IStoppable>();
        public readonly string WorkDir;
        /// <summary>host:port of the WFP server stand-in</summary>
        public readonly string Address;
        readonly string m_CountryXml;

        /// <summary>The running back end (the Wms helper writes the partners' requests to the temp folder after each test).</summary>
        public static Backend Current;

        public Backend()
        {
            Current = this;
            Reset();

            WorkDir = Path.Combine(Path.GetTempPath(), "warehouse-tests-" + Guid.NewGuid().ToString("N"), "run");
            Directory.CreateDirectory(WorkDir);
            Directory.SetCurrentDirectory(WorkDir);
            Host = ServerFixtureBase.Start("warehouse", Path.Combine(WorkDir, "files"), out Address);
            // 科捷 reads AppDomain.BaseDirectory + "country.xml"; the test host's base folder has no trailing separator,
            // so the file is put where that name points for the run (and removed afterwards).
            m_CountryXml = AppDomain.CurrentDomain.BaseDirectory + "country.xml";
            if (!File.Exists(m_CountryXml))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "country.xml"), m_CountryXml);
            }
            else
            {
                m_CountryXml = null;
            }
            foreach (IStoppable partner in WmsPartners.Program.StartAll(8901))
            {
                Partners[partner.Name] = partner;
            }
            // In this test host (not in the program) Mono's System.Web takes over the configuration system during the
            // first SOAP call, after which appSettings read empty; the host's own one is put back after the login.
            FieldInfo configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfig = configSystem == null ? null : configSystem.GetValue(null);
            wfp.Server.WFPWS_DataSource.setServerUrl(Address, 0);
            string loginErr;
            DataSet ds = wfp.Server.WFPWS_DataSource.WFP_SYS_UserLogin("demo", "demo123", "WFP", "1.0", out loginErr);
            Assert.True(ds != null && string.IsNullOrEmpty(loginErr), loginErr);
            if (configSystem != null) configSystem.SetValue(null, clientConfig);
            wfp.Server.WFPWS_DataSource.Login_Usr = "demo";
        }

        /// <summary>Reloads the 045 schema and its demo rows and empties the partner stand-ins (each test starts from them).</summary>
        public void Reset()
        {
            foreach (IStoppable partner in Partners.Values) partner.Reset();
            Process p = Process.Start(new ProcessStartInfo("bash", "-c \"mysql --default-character-set=utf8mb4 < '" + Path.Combine(FindRoot(), "WareHouse/sql/60_warehouse.sql") + "'\"")
            { UseShellExecute = false, RedirectStandardError = true });
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, err);
        }

        public T Partner<T>(string name) where T : class
        {
            return Partners[name] as T;
        }

        static string FindRoot()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Backend).Assembly.CodeBase).LocalPath);
            while (dir != null && !File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            foreach (IStoppable p in Partners.Values) p.Stop();
            Host.Stop();
            try { Directory.Delete(Path.GetDirectoryName(WorkDir), true); } catch { }
            if (m_CountryXml != null) File.Delete(m_CountryXml);
        }
    }

    [CollectionDefinition("backend")]
    public class BackendCollection : ICollectionFixture<Backend>
    {
    }

    /// <summary>
    /// The WMS form as a user works it: opened the way wfp.exe opens it (WMSAction, the plug-in of the 第三方物流 work),
    /// partner / warehouse / operation picked, 查询, rows ticked, 执行, then the grid and status read. Its message pump
    /// is UiBase's (../Shared/WfpTestSupport.cs).
    /// </summary>
    public class Wms : UiBase, IDisposable
    {
        public readonly WMS Form;
        public readonly StoreUI Ui;
        public readonly DialogWatcher Dialogs = new DialogWatcher();

        public Wms()
        {
            WMSAction action = new WMSAction();
            action.UserName = "demo";
            action.DBSwitch = "demo000001";
            action.WFPWorkTableName = "WT_WMS_Form";
            Assert.True(action.Initialize());
            Assert.True(action.DoAction());
            Form = action.Form;
            Ui = (StoreUI)typeof(WMS).GetField("storeUI1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            Pump(() => Ui.tscb_StoreType.Items.Count > 0);
        }

        /// <summary>Picks the partner, its warehouse and the operation as the user does in the three combos.</summary>
        public Wms Pick(string partner, string operation)
        {
            choose(Ui.tscb_StoreType, partner, "objjc");
            Assert.True(Ui.tscb_WareType.Items.Count > 0, partner + "没有库房");
            choose(Ui.tscb_WareType, null, "库房");
            choose(Ui.tscb_OperateType, operation, "AC0072");
            return this;
        }

        void choose(ToolStripComboBox combo, string text, string member)
        {
            int index = 0;
            if (text != null)
            {
                index = -1;
                for (int i = 0; i < combo.Items.Count; i++)
                {
                    if (((DataRowView)combo.Items[i])[member].ToString() == text) index = i;
                }
                Assert.True(index >= 0, text + " 不在下拉列表中");
            }
            combo.ComboBox.SelectedIndex = -1;
            combo.ComboBox.SelectedIndex = index;
            Pump(50);
        }

        public DataTable Grid
        {
            get { return Ui.dgv_Data.DataSource as DataTable; }
        }

        public Wms Query()
        {
            Click(Ui.tsbt_select);
            Pump(100);
            return this;
        }

        /// <summary>Ticks the rows whose key column holds one of the values.</summary>
        public Wms Tick(string keyColumn, params string[] keys)
        {
            DataTable dt = Grid;
            Assert.NotNull(dt);
            int n = 0;
            foreach (DataRow r in dt.Rows)
            {
                if (keys.Contains(r[keyColumn].ToString()))
                {
                    r["选择"] = true;
                    n++;
                }
            }
            Assert.True(n == keys.Length, "表格中找不到要勾选的行：" + string.Join(",", keys) + " 现有：" + string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[keyColumn].ToString())));
            return this;
        }

        /// <summary>执行, then waits until the worker is done (the button comes back).</summary>
        public Wms Exec()
        {
            Click(Ui.tsb_Exec);
            Pump(() => Ui.tsb_Exec.Enabled, 60000);
            Pump(300);
            return this;
        }

        public string Status
        {
            get { return Ui.toolStripStatusLabel.Text; }
        }

        public string Log
        {
            get { return Ui.Autouplogs_txt.Text; }
        }

        public static void Click(ToolStripItem item)
        {
            item.PerformClick();
        }

        public void Dispose()
        {
            Dialogs.Dispose();
            Form.Dispose();
            // What the partners were sent and answered, for reading a failure.
            using (StreamWriter log = new StreamWriter(Path.Combine(Path.GetTempPath(), "warehouse-tests-partners.log"), false))
            {
                foreach (IStoppable p in Backend.Current.Partners.Values)
                {
                    if (p is Partner) foreach (string r in ((Partner)p).Requests) log.WriteLine(p.Name + ": " + r);
                    if (p is Itochu) log.WriteLine(p.Name + ": " + string.Join(" / ", ((Itochu)p).Log) + "\n" + ((Itochu)p).State());
                }
                log.WriteLine("status: " + Status);
                log.WriteLine("dialogs: " + string.Join(" | ", Dialogs.Seen));
            }
        }
    }

    /// <summary>The database, demo000001 the default one (UiBase.ScalarOn / ExecOn of ../Shared/WfpTestSupport.cs).
    /// </summary>
    public static class Db
    {
        public const string Cs = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=demo000001;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";

        public static object Scalar(string sql, params object[] args)
        {
            return UiBase.ScalarOn(Cs, sql, args);
        }

        public static string Str(string sql, params object[] args)
        {
            return Convert.ToString(Scalar(sql, args));
        }

        public static void Exec(string sql, params object[] args)
        {
            UiBase.ExecOn(Cs, sql, args);
        }
    }

    /// <summary>Answers modal windows (message boxes) while a test runs and records what they said.</summary>
    public class DialogWatcher : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        public readonly List<string> Seen = new List<string>();
        /// <summary>The button texts to press, separated by | (default: 是|Yes|确定|OK).</summary>
        public string Answer;

        public DialogWatcher()
        {
            m_Timer.Interval = 150;
            m_Timer.Tick += tick;
            m_Timer.Start();
        }

        void tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal) continue;
                Seen.Add(UiBase.AllText(f));
                string[] answers = (Answer ?? "是|Yes|确定|OK").Split('|');
                Button b = all(f).OfType<Button>().FirstOrDefault(x => answers.Any(a => x.Text.Replace("&", "").Contains(a)));
                if (b != null) b.PerformClick();
                else f.Close();
            }
        }

        static IEnumerable<Control> all(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in all(child)) yield return g;
            }
        }

        public void Dispose()
        {
            m_Timer.Stop();
            m_Timer.Dispose();
        }
    }
}
