using System;
using System.Collections.Generic;
using System.Data;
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

namespace WfpClient.Tests
{
    /// <summary>Starts the WFP server stand-in on a free port of 127.0.0.1 with its own file folder.</summary>
    public class ServerFixture : IDisposable
    {
        public readonly ServerHost Host;
        public readonly string Address;
        public readonly string Files;
        readonly List<string> m_Copied = new List<string>();

        public ServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Files = Path.Combine(Path.GetTempPath(), "wfpclient-tests-" + Guid.NewGuid().ToString("N"));
            Console.SetOut(new StreamWriter(Path.Combine(Path.GetTempPath(), "wfpclient-tests-server.log"), true) { AutoFlush = true });
            Host = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", Files }));
            Host.Start();
            Address = "127.0.0.1:" + port;
            // The program loads these by file name from its start folder, which for the test host is the
            // test platform's folder: they are put there for the run and removed afterwards.
            string bin = Path.GetDirectoryName(new Uri(typeof(ServerFixture).Assembly.CodeBase).LocalPath);
            foreach (string name in new[] { "wfp-ClassLibrary.dll", "WFPCSWork.dll" })
            {
                string target = Path.Combine(Application.StartupPath, name);
                if (!File.Exists(target))
                {
                    File.Copy(Path.Combine(bin, name), target);
                    m_Copied.Add(target);
                }
            }
        }

        public void Dispose()
        {
            Host.Stop();
            try { Directory.Delete(Files, true); } catch { }
            foreach (string f in m_Copied)
            {
                try { File.Delete(f); } catch { }
            }
        }
    }

    /// <summary>Helpers: the message pump, modal dialogs answered by a timer, the database.</summary>
    public static class Ui
    {
        public const string Db = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";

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

        public static MDIForm LoginAndOpenMain(string address)
        {
            FormLogin login = new FormLogin();
            login.ServerUrl = address;
            login.UserName = "demo";
            login.Password = "demo123";
            Assert.True(login.Login(), login.Message);
            MDIForm main = new MDIForm();
            main.Show();
            Pump(300);
            return main;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return root.Controls.Find(name, true).OfType<T>().FirstOrDefault();
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (MySqlConnection cn = new MySqlConnection(Db))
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
            using (MySqlConnection cn = new MySqlConnection(Db))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn))
                {
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Raises a control's event the way user input does (its protected On... method).</summary>
        public static void Raise(Control c, string onMethod, EventArgs e)
        {
            System.Reflection.MethodInfo m = null;
            for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethod(onMethod, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            m.Invoke(c, new object[] { e });
        }

        /// <summary>A mouse click on a tool strip item: the strip's ItemClicked, then the item's Click.</summary>
        public static void Click(ToolStripItem item)
        {
            typeof(ToolStrip).GetMethod("OnItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(item.Owner, new object[] { new ToolStripItemClickedEventArgs(item) });
            item.PerformClick();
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
    public class DialogWatcher : IDisposable
    {
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        public readonly List<string> Seen = new List<string>();
        public string FilePath;
        public Func<Form, bool> Handler;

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
                string type = f.GetType().FullName;
                Seen.Add(type + ": " + Ui.AllText(f));
                if (Handler != null && Handler(f)) continue;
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
}
