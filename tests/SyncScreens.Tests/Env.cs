using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using wfp;
using wfp.classlibrary;
using WfpTestSupport;
using Xunit;

namespace SyncScreens.Tests
{
    /// <summary>
    /// The WFP server stand-in on a free port (once, ../Shared/WfpTestSupport.cs), the plug-ins put beside the program
    /// for the run (an older copy there is replaced), and per test: the data of bririTra/sql reloaded and the
    /// platform stand-ins started on their ports with fresh seeds.
    /// </summary>
    public class ServerFixture : ServerFixtureBase
    {
        public static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(ServerFixture).Assembly.CodeBase).LocalPath);
        public static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "..", "..", ".."));

        public ServerFixture()
            : base("syncscreens", true, "bririTra.dll", "EldaDor_TaoBao.dll", "ElraTec.dll", "Zendazo.TaoBao.FenXiao.dll",
                "Top.Api.dll", "IxmeBex.dll", "MarketplaceWebService.dll", "LordaVik.dll")
        {
        }

        /// <summary>This run's user settings folder (userData/&lt;server&gt; beside the test platform's folder).</summary>
        public static string UserData;

        public override void Dispose()
        {
            base.Dispose();
            if (UserData != null) try { Directory.Delete(UserData, true); } catch { }
        }
    }

    [CollectionDefinition("screens")]
    public class ScreensCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>One test's world: data reloaded, stand-ins up, the main window logged in.</summary>
    [Collection("screens")]
    public abstract class ScreenTest : IDisposable
    {
        protected readonly ServerFixture Server;
        protected readonly TaobaoRouter.RouterServer Taobao;
        protected readonly MwsServer.Server Mws;
        protected readonly JDRouter.RouterServer JD;
        protected MDIForm Main;

        protected ScreenTest(ServerFixture server)
        {
            Server = server;
            Settings();
            Db.Script(Path.Combine(ServerFixture.Root, "bririTra", "sql", "50_sync_screens.sql"));
            Taobao = new TaobaoRouter.RouterServer(8750, Relative(File.ReadAllText(Path.Combine(ServerFixture.Root, "bririTra", "data", "TaobaoRouter.seed.json"))));
            Mws = new MwsServer.Server("127.0.0.1", 8730, null, MwsServer.State.Load(Path.Combine(ServerFixture.Root, "bririTra", "data", "mws-seed.xml")));
            Mws.Start();
            JD = new JDRouter.RouterServer(8740, JDRouter.RouterServer.Load(Path.Combine(ServerFixture.Root, "stubs", "JDRouter", "data", "JDRouter.seed.json")));
            JD.Start();
            Main = Ui.LoginAndOpenMain(server.Address);
            Settings();
            FreshUserSettings();
            m_Stuck = new DialogWatcher(15000);
        }

        readonly DialogWatcher m_Stuck;

        /// <summary>
        /// Each test is a user's first session: the screens remember the ticked shops (and layouts) in the user's
        /// wfpuistyle.xml (WFPConfig.UIStyleFile), which would carry one test's shops into the next test's sync.
        /// </summary>
        static void FreshUserSettings()
        {
            string file = WFPConfig.UIStyleFile;
            if (File.Exists(file)) File.Delete(file);
            typeof(WFPConfig).GetField("m_UIStyle", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ServerFixture.UserData = Path.GetDirectoryName(Path.GetDirectoryName(file));
        }

        /// <summary>
        /// The program's settings (wfp.exe's appSettings: version, the platform addresses) are this assembly's config
        /// (the test AppDomain's). Under Mono the first HttpUtility call of the process (the WFP client's) makes
        /// ConfigurationManager read a web.config instead; its client configuration is put back.
        /// </summary>
        static void Settings()
        {
            FieldInfo system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (system == null) return;
            if (s_ClientConfig == null) s_ClientConfig = system.GetValue(null);
            else if (s_ClientConfig.GetType().Name == "ClientConfigurationSystem") system.SetValue(null, s_ClientConfig);
        }

        static object s_ClientConfig;

        public virtual void Dispose()
        {
            m_Stuck.Dispose();
            if (Main != null && !Main.IsDisposed)
            {
                foreach (Form f in Main.MdiChildren) f.Dispose();
                Main.Dispose();
            }
            Taobao.Dispose();
            Mws.Stop();
            JD.Stop();
        }

        /// <summary>"{now-15h}" in a seed: that time from now (as TaobaoRouter.exe reads its seed).</summary>
        static string Relative(string json)
        {
            return Regex.Replace(json, @"\{now([+-]\d+)([hd])\}", m => DateTime.Now.Add(m.Groups[2].Value == "h"
                ? TimeSpan.FromHours(int.Parse(m.Groups[1].Value)) : TimeSpan.FromDays(int.Parse(m.Groups[1].Value)))
                .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// As a user opens a screen: the work 数据同步平台 from the menu, its row, the link 打开 (the plug-in
        /// bririTra.SyncScreens); returns the screen shown in the main window.
        /// </summary>
        protected T Open<T>(string screen) where T : Form
        {
            FormWork fw = Main.StartWFPForm(Main.FindMenuNode("WK_USR_T2018"), "WK_USR_T2018", "数据同步平台");
            Func<WFPDataGridView> grid = () => Ui.Find<WFPDataGridView>(fw, "DG_WT_USR_T2018_00");
            Assert.True(Ui.Pump(() => grid() != null && grid().Rows.Count >= 8), "数据同步平台没有打开");
            WFPDataGridView g = grid();
            int row = Enumerable.Range(0, g.Rows.Count).First(i => (g.Rows[i].Cells["窗体"].Value as string) == screen);
            g.CurrentCell = g.Rows[row].Cells["窗体"];
            ToolStrip strip = Ui.Find<ToolStrip>(fw, "ToolStrip_WT_USR_T2018_00");
            strip.Items["Btn_WT_USR_T2018_Open"].PerformClick();
            T form = null;
            Assert.True(Ui.Pump(() => (form = Main.MdiChildren.OfType<T>().FirstOrDefault()) != null && form.Visible), screen + " 没有打开");
            Ui.Pump(300);
            return form;
        }

        /// <summary>Ticks a shop in a screen's shop tree.</summary>
        protected static void Tick(Form form, string tree, string shopId)
        {
            TreeView tv = Ui.Field<TreeView>(form, tree);
            tv.Nodes[0].Nodes[shopId].Checked = true;
        }

        /// <summary>The shop's log text on a screen's tab page (GetOrder, Delivery, GetDelersOrders).</summary>
        protected static string TabText(Form form, string shopId)
        {
            TabControl tabs = Ui.Field<TabControl>(form, "tabControl1");
            TabPage page = tabs.TabPages[shopId];
            return page == null ? "" : string.Join("\n", page.Controls.OfType<RichTextBox>().Select(r => r.Text));
        }

        /// <summary>The Taobao stand-in's state of one trade / item.</summary>
        protected JObject Trade(string tid)
        {
            lock (Taobao.State) return (JObject)Taobao.State["trades"].First(t => (string)t["tid"] == tid).DeepClone();
        }

        protected JObject Item(string numIid)
        {
            lock (Taobao.State) return (JObject)Taobao.State["items"].First(t => (string)t["num_iid"] == numIid).DeepClone();
        }
    }

    /// <summary>The database; Scalar and Exec are the shared ones (../Shared/WfpTestSupport.cs).</summary>
    public static class Db
    {
        public const string Conn = UiBase.Db;

        public static void Script(string file)
        {
            using (MySqlConnection cn = new MySqlConnection(Conn))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(File.ReadAllText(file), cn)) cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            return UiBase.Scalar(sql, args);
        }

        public static long Count(string sql, params object[] args)
        {
            return Convert.ToInt64(Scalar(sql, args));
        }

        public static void Exec(string sql, params object[] args)
        {
            UiBase.Exec(sql, args);
        }
    }

    /// <summary>Helpers: the message pump, the login, fields (../Shared/WfpTestSupport.cs), a screen's controls.
    /// </summary>
    public abstract class Ui : UiBase
    {
        /// <summary>Pumps window messages until the condition holds (false after the timeout, longer here: a screen's
        /// sync takes its time).</summary>
        public static new bool Pump(Func<bool> until, int timeoutMs = 30000)
        {
            return UiBase.Pump(until, timeoutMs);
        }

        /// <summary>A click on a tool strip button.</summary>
        public static void Click(object form, string button)
        {
            Field<ToolStripItem>(form, button).PerformClick();
        }

        /// <summary>The rows a grid shows (its bound view).</summary>
        public static List<DataRowView> Rows(DataGridView grid)
        {
            DataView view = grid.DataSource as DataView;
            return view == null ? new List<DataRowView>() : view.Cast<DataRowView>().ToList();
        }
    }

    /// <summary>
    /// Answers modal windows while a test runs: message boxes with Yes/OK, other modal forms through a test's handler.
    /// Records what each window said. With a patience, only windows left open that long are answered (every test
    /// has one such watcher, so that no window a test did not expect blocks the run).
    /// </summary>
    public class DialogWatcher : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        readonly Dictionary<Form, DateTime> m_Opened = new Dictionary<Form, DateTime>();
        readonly int m_Patience;
        public readonly List<string> Seen = new List<string>();
        public Func<Form, bool> Handler;

        public DialogWatcher() : this(0) { }

        public DialogWatcher(int patienceMs)
        {
            m_Patience = patienceMs;
            m_Timer.Interval = 150;
            m_Timer.Tick += tick;
            m_Timer.Start();
        }

        void tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal) continue;
                if (m_Patience > 0)
                {
                    if (!m_Opened.ContainsKey(f)) m_Opened[f] = DateTime.Now;
                    if ((DateTime.Now - m_Opened[f]).TotalMilliseconds < m_Patience) continue;
                    Console.Error.WriteLine("modal window left open: " + f.GetType().FullName + ": " + Ui.AllText(f));
                }
                string text = f.GetType().FullName + ": " + Ui.AllText(f);
                if (Seen.Count == 0 || Seen[Seen.Count - 1] != text) Seen.Add(text);
                if (Handler != null && Handler(f)) continue;
                Button yes = all(f).OfType<Button>().FirstOrDefault(b => b.Text.Contains("是") || b.Text.Contains("Yes") || b.Text.Contains("确定") || b.Text.Contains("OK"));
                if (yes != null) yes.PerformClick();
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
