using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using WFPServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelnoTix.Tests
{
    /// <summary>
    /// Starts the WFP server stand-in on a free port, reloads PelnoTix.OrderInspection's and PelnoTix.OrderWeight's data and logs in as edb_c001 the way both
    /// programs do (TALVENO's login window); keeps the programs' local files in a temporary folder.
    /// </summary>
    public class PelnoTixFixture : IDisposable
    {
        public const string User = "edb_c001";
        public const string Db = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=demo000001;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
        readonly ServerHost m_Host;
        public readonly string Files;

        public PelnoTixFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Files = Path.Combine(Path.GetTempPath(), "pelnotix-tests-" + Guid.NewGuid().ToString("N"));
            m_Host = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", Files }));
            m_Host.Start();
            Reload();
            string err;
            Assert.True(TALVENO.Helper.UserLoginForm.Login("127.0.0.1:" + port, User, "demo123", out err), err);
            TALVENO.Helper.ZendazoPublic.UserDataPath = Path.Combine(Files, "UserData");
        }

        /// <summary>Reloads both parts' tables and catalog rows.</summary>
        public static void Reload()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            foreach (string f in new[] { "PelnoTix.OrderInspection/sql/pelnotix_inspection.sql", "PelnoTix.OrderWeight/sql/pelnotix_weight.sql" })
            {
                // The mysql client's DELIMITER lines are not SQL: run the file's parts one by one.
                string text = File.ReadAllText(Path.Combine(dir, f));
                string delimiter = ";";
                System.Text.StringBuilder part = new System.Text.StringBuilder();
                foreach (string line in text.Split('\n'))
                {
                    if (line.StartsWith("DELIMITER "))
                    {
                        Exec(part.ToString());
                        part.Clear();
                        delimiter = line.Substring(10).Trim();
                        continue;
                    }
                    if (delimiter != ";" && line.TrimEnd().EndsWith(delimiter))
                    {
                        part.AppendLine(line.TrimEnd().Substring(0, line.TrimEnd().Length - delimiter.Length));
                        Exec(part.ToString());
                        part.Clear();
                        continue;
                    }
                    part.AppendLine(line);
                }
                Exec(part.ToString());
            }
        }

        public static void Exec(string sql)
        {
            if (sql.Trim().Length == 0) return;
            using (MySqlConnection cn = new MySqlConnection(Db))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (MySqlConnection cn = new MySqlConnection(Db))
            {
                cn.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, cn)) return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            m_Host.Stop();
            try { Directory.Delete(Files, true); } catch { }
        }
    }

    [CollectionDefinition("PelnoTix")]
    public class PelnoTixCollection : ICollectionFixture<PelnoTixFixture>
    {
    }

    /// <summary>
    /// The programs show message boxes and dialogs on the UI thread; while a test runs, this closes each one shortly
    /// after it opens (Cancel) and keeps its text, so a test can assert what the user would have seen.
    /// </summary>
    public class DialogCloser : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        /// <summary>How a dialog is closed (a message box ignores it).</summary>
        public DialogResult Answer = DialogResult.Cancel;
        readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        readonly Form m_Main;

        public DialogCloser(Form main)
        {
            m_Main = main;
            m_Timer.Interval = 100;
            m_Timer.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(OpenForms()))
                {
                    if (f == m_Main || !f.Modal) continue;
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = fi != null ? (string)fi.GetValue(f) : f.Text;
                    foreach (Control c in f.Controls) if (c is TextBox) text += ((TextBox)c).Text;
                    foreach (Control c in f.Controls) foreach (Control cc in c.Controls) if (cc is TextBox) text += ((TextBox)cc).Text;
                    lock (Texts) Texts.Add(text);
                    f.DialogResult = Answer;
                    f.Close();
                }
            };
            m_Timer.Start();
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public string All
        {
            get { lock (Texts) return string.Join(" | ", Texts.ToArray()); }
        }

        public void Dispose()
        {
            m_Timer.Stop();
            m_Timer.Dispose();
        }
    }

    /// <summary>Reflection access to the forms' private controls and handlers, as the designer wires them.</summary>
    public static class Ui
    {
        const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object form, string name)
        {
            FieldInfo f = form.GetType().GetField(name, Flags);
            return (T)f.GetValue(form);
        }

        public static void Set(object form, string name, object value)
        {
            form.GetType().GetField(name, Flags).SetValue(form, value);
        }

        public static object Call(object form, string name, params object[] args)
        {
            foreach (MethodInfo m in form.GetType().GetMethods(Flags))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(form, args);
            }
            throw new MissingMethodException(form.GetType().Name, name);
        }

        /// <summary>Types text into a box and presses Enter the way the box's KeyDown handler receives it.</summary>
        public static void Enter(object form, string box, string text, string handler)
        {
            Control c = Get<Control>(form, box);
            c.Text = text;
            Call(form, handler, c, new KeyEventArgs(Keys.Enter));
            Pump(200);
        }

        /// <summary>Lets the message loop run (dialogs open and are closed, Invoke'd work is done).</summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
