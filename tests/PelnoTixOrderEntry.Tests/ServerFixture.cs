using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySqlConnector;
using TALVENO.Helper;
using WFPServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelnoTixOrderEntry.Tests
{
    /// <summary>
    /// Starts the WFP server stand-in on a free port, reloads TALVENO's and PelnoTix.OrderEntry's data, logs in as edb_c001 through the login
    /// the program uses (UserLoginForm.Login) and keeps the local cache in a folder of its own.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string User = "edb_c001";
        public const string Db = "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=demo000001;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4";
        readonly ServerHost m_Host;
        public readonly string Files;

        public ServerFixture()
        {
            Reload("TALVENO/sql/talveno.sql");
            Reload("PelnoTix.OrderEntry/sql/pelnotix_pos.sql");
            Reload("PelnoTix.OrderEntry/sql/pelnotix_order_entry.sql");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Files = Path.Combine(Path.GetTempPath(), "poe-tests-" + Guid.NewGuid().ToString("N"));
            m_Host = new ServerHost(ServerConfig.Load(new[] { "-port", port.ToString(), "-files", Files }));
            m_Host.Start();
            string err;
            Assert.True(UserLoginForm.Login("127.0.0.1:" + port, User, "demo123", out err), err);
            ZendazoPublic.UserDataPath = Path.Combine(Files, "UserData");
            Directory.CreateDirectory(Path.Combine(Files, "bin"));
            // the code's "../UserData/..." paths are relative to the working folder
            Environment.CurrentDirectory = Path.Combine(Files, "bin");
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

        public static void Reload(string relativeSqlFile)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            using (MySqlConnection cn = new MySqlConnection(Db + ";AllowUserVariables=true"))
            {
                cn.Open();
                string text = File.ReadAllText(Path.Combine(dir, relativeSqlFile));
                foreach (string part in SplitDelimiters(text))
                {
                    using (MySqlCommand cmd = new MySqlCommand(part, cn)) cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Splits a script on its DELIMITER changes (the procedures use //).</summary>
        static IEnumerable<string> SplitDelimiters(string text)
        {
            string delimiter = ";";
            var current = new System.Text.StringBuilder();
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                if (line.StartsWith("DELIMITER "))
                {
                    if (current.ToString().Trim().Length > 0) yield return current.ToString();
                    current.Clear();
                    delimiter = line.Substring(10).Trim();
                    continue;
                }
                if (delimiter != ";" && line.TrimEnd().EndsWith(delimiter))
                {
                    current.AppendLine(line.TrimEnd().Substring(0, line.TrimEnd().Length - delimiter.Length));
                    yield return current.ToString();
                    current.Clear();
                    continue;
                }
                current.AppendLine(line);
            }
            if (current.ToString().Trim().Length > 0) yield return current.ToString();
        }

        public void Dispose()
        {
            m_Host.Stop();
            try { Directory.Delete(Files, true); } catch { }
        }
    }

    /// <summary>Reads and calls the private members of the program's forms (their controls and handlers).</summary>
    public static class Ui
    {
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>
        /// Runs action while answering the modal windows the code opens: each new modal form goes to handler first
        /// (which acts on it and returns true); any other is closed with answer(text) (default OK). Returns the texts
        /// of the message boxes seen, in order.
        /// </summary>
        public static List<string> WithDialogs(Action action, Func<Form, bool> handler = null, Func<string, DialogResult> answer = null)
        {
            List<string> seen = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 };
            HashSet<Form> known = new HashSet<Form>();
            foreach (Form f in Application.OpenForms) known.Add(f);
            timer.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumerateForms()))
                {
                    if (known.Contains(f) || !f.Visible || !f.Modal) continue;
                    known.Add(f);
                    if (handler != null && handler(f)) continue;
                    string text = MessageText(f);
                    seen.Add(text);
                    f.DialogResult = answer == null ? DialogResult.OK : answer(text);
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in msgbox_text), else the form's title.</summary>
        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi != null ? (string)fi.GetValue(f) : f.Text;
        }

        /// <summary>Runs code on the form's message loop (after the handler returns), so that what it opens is answered too.</summary>
        public static void Later(Form f, Action a)
        {
            f.BeginInvoke(a);
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>Lets the form's pending events (Load, Shown) run until ready() or 10 s.</summary>
        public static void WaitFor(Func<bool> ready)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!ready() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static string Texts(Control c)
        {
            string s = "";
            foreach (Control child in c.Controls) s += child.Text + "|" + Texts(child);
            return s;
        }
    }
}
