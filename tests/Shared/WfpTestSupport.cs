// Linked into the test projects that run wfp.exe against the WFP server stand-in (Finance.Tests, OrderPrinting.Tests,
// WfpClient.Tests, OrderHandling.Tests, SyncScreens.Tests, WareHouse.Tests). Each project's TestSupport.cs derives
// its ServerFixture, Ui (and Program, DialogWatcher) from these with its part folder, the dlls it copies and the work
// it opens.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using wfp;
using WFPServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WfpTestSupport
{
    /// <summary>Starts the WFP server stand-in on a free port of 127.0.0.1 with its own file folder.</summary>
    public abstract class ServerFixtureBase : IDisposable
    {
        public readonly ServerHost Host;
        public readonly string Address;
        public readonly string Files;
        readonly List<string> m_Copied = new List<string>();

        /// <summary>prefix names the file folder and the log in the temp folder; parts are the dlls copied besides
        /// wfp-ClassLibrary.dll and WFPCSWork.dll.</summary>
        protected ServerFixtureBase(string prefix, params string[] parts)
            : this(prefix, false, parts)
        {
        }

        /// <summary>As above; with replace, a dll already there that differs from this build's is replaced by it for
        /// the run (and left there afterwards).</summary>
        protected ServerFixtureBase(string prefix, bool replace, params string[] parts)
        {
            Files = Path.Combine(Path.GetTempPath(), prefix + "-tests-" + Guid.NewGuid().ToString("N"));
            Host = Start(prefix, Files, out Address);
            // The program loads these by file name from its start folder, which for the test host is the
            // test platform's folder: they are put there for the run and the ones this run added are removed
            // afterwards.
            string bin = Path.GetDirectoryName(new Uri(typeof(ServerFixtureBase).Assembly.CodeBase).LocalPath);
            foreach (string name in new[] { "wfp-ClassLibrary.dll", "WFPCSWork.dll" }.Concat(parts))
            {
                string source = Path.Combine(bin, name);
                string target = Path.Combine(Application.StartupPath, name);
                if (File.Exists(target))
                {
                    if (!replace || File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(source))) continue;
                    File.Delete(target);
                }
                else
                {
                    m_Copied.Add(target);
                }
                File.Copy(source, target);
            }
        }

        /// <summary>Starts the server stand-in on a free port of 127.0.0.1 with the file folder files, its output to
        /// prefix-tests-server.log in the temp folder; address is its host:port.</summary>
        public static ServerHost Start(string prefix, string files, out string address)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Console.SetOut(new StreamWriter(Path.Combine(Path.GetTempPath(), prefix + "-tests-server.log"), true) { AutoFlush = true });
            ServerHost host = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", files }));
            host.Start();
            address = "127.0.0.1:" + port;
            return host;
        }

        public virtual void Dispose()
        {
            Host.Stop();
            try { Directory.Delete(Files, true); } catch { }
            foreach (string f in m_Copied)
            {
                try { File.Delete(f); } catch { }
            }
        }
    }

    /// <summary>Helpers: the message pump, the database, controls.</summary>
    public abstract class UiBase
    {
        public const string Db = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";

        /// <summary>Reloads a part's tables and demo rows (part/sql/01_tables.sql) with the mysql client.</summary>
        protected static void Reload(string part)
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(UiBase).Assembly.CodeBase).LocalPath);
            while (dir != null && !Directory.Exists(Path.Combine(dir, part))) dir = Path.GetDirectoryName(dir);
            string sql = Path.Combine(dir, part, "sql", "01_tables.sql");
            ProcessStartInfo psi = new ProcessStartInfo("mysql", "-h 127.0.0.1 -u erp -perp --default-character-set=utf8mb4")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(File.ReadAllText(sql));
                p.StandardInput.Close();
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "01_tables.sql: " + err);
            }
        }

        /// <summary>Pumps window messages until the condition holds (false after the timeout).</summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 20000)
        {
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until()) return true;
                Thread.Sleep(20);
            }
            return until();
        }

        public static void Pump(int ms)
        {
            Pump(() => false, ms);
        }

        /// <summary>Logs in as demo and shows the main window of wfp.exe, then pumps its messages for settleMs (0: the
        /// caller waits for what it needs itself).</summary>
        public static MDIForm LoginAndOpenMain(string address, int settleMs = 300)
        {
            FormLogin login = new FormLogin();
            login.ServerUrl = address;
            login.UserName = "demo";
            login.Password = "demo123";
            Assert.True(login.Login(), login.Message);
            MDIForm main = new MDIForm();
            main.Show();
            if (settleMs > 0) Pump(settleMs);
            return main;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().FirstOrDefault();
        }

        public static object Scalar(string sql, params object[] args)
        {
            return ScalarOn(Db, sql, args);
        }

        /// <summary>Scalar on another connection string (one that names a default database, say).</summary>
        public static object ScalarOn(string connection, string sql, params object[] args)
        {
            using (MySqlConnection cn = new MySqlConnection(connection))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        public static void Exec(string sql, params object[] args)
        {
            ExecOn(Db, sql, args);
        }

        /// <summary>Exec on another connection string.</summary>
        public static void ExecOn(string connection, string sql, params object[] args)
        {
            using (MySqlConnection cn = new MySqlConnection(connection))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Calls a private member of a form (an event handler a click runs).</summary>
        public static void Invoke(object target, string method, params object[] args)
        {
            System.Reflection.MethodInfo m = null;
            for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            m.Invoke(target, args);
        }

        /// <summary>A private field of a form (a designer control).</summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new ArgumentException(name);
        }

        /// <summary>Texts of every control of a form, for reading what a dialog said.</summary>
        public static string AllText(Control c)
        {
            string text = c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(AllText));
            // Mono's message box draws its text; it is kept in a private field.
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
            {
                if (f.FieldType == typeof(string) && f.DeclaringType == c.GetType()) text += " " + f.GetValue(c);
            }
            return text;
        }
    }

    /// <summary>
    /// Answers modal windows while a test runs: message boxes with Yes/OK, file dialogs with the given path, other
    /// modal forms through a test's handler. Records what each window said.
    /// </summary>
    public abstract class DialogWatcherBase : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        public readonly List<string> Seen = new List<string>();
        public string FilePath;
        public Func<Form, bool> Handler;

        protected DialogWatcherBase()
        {
            m_Timer.Interval = 150;
            m_Timer.Tick += tick;
            m_Timer.Start();
        }

        public bool Said(string text)
        {
            return Seen.Any(s => s.Contains(text));
        }

        public string All
        {
            get { return string.Join(" | ", Seen); }
        }

        void tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal) continue;
                string type = f.GetType().FullName;
                if (Handler != null && Handler(f)) continue;
                Seen.Add(type + ": " + UiBase.AllText(f));
                if (type.Contains("FileDialog") || type.Contains("CommonDialog"))
                {
                    ComboBox name = all(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name != null && FilePath != null) name.Text = FilePath;
                    Button ok = all(f).OfType<Button>().FirstOrDefault(b => b.Text.Contains("打开") || b.Text.Contains("Open") || b.Text.Contains("保存") || b.Text.Contains("Save"));
                    if (ok != null) ok.PerformClick();
                    continue;
                }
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

    /// <summary>wfp.exe as a user runs it: logged in, its main window shown; each project opens its own work.</summary>
    public abstract class ProgramBase : IDisposable
    {
        public MDIForm Main;

        protected ProgramBase(string address)
        {
            Main = UiBase.LoginAndOpenMain(address);
        }

        public void Dispose()
        {
            if (Main != null && !Main.IsDisposed)
            {
                foreach (Form f in Main.MdiChildren) f.Dispose();
                Main.Dispose();
            }
        }
    }
}
