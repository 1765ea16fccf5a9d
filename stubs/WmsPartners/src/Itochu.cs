// Stand-in for the 伊藤忠 (Itochu) warehouse file exchange: a small FTP server with the E_U (to the warehouse) and Y_U (from the warehouse) folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WmsPartners
{
    /// <summary>
    /// FTP on 127.0.0.1:&lt;port&gt; (USER/PASS of a known account; PASV/EPSV, LIST/NLST, RETR, STOR, DELE, SIZE, CWD, PWD,
    /// TYPE, MKD). The warehouse reads every file put into E_U (UTF-8 lines, fields separated by \b): Item_*.im creates
    /// items; Deliver_*.sh ships orders (records SHHDRDN.../SHDTLDN...) and writes SHIP-*.shupl, or returns goods to
    /// the factory (SHHDRRT.../SHDTLRT...) and writes SHIPF-*.shupl; Deliver_*.rc receives returns and writes
    /// RECV-*.rcupl. Lines that name an unknown item are not shipped or received. After each file the day's stock
    /// file IBAL-yy-MM-dd.upl is written again. GET-less: the state is in State().
    /// </summary>
    public class Itochu : IStoppable
    {
        public string Name { get { return "伊藤忠"; } }
        public int Port { get; private set; }

        /// <summary>user → password</summary>
        public readonly Dictionary<string, string> Accounts = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Items = new Dictionary<string, string>();
        public readonly Dictionary<string, int> OnHand = new Dictionary<string, int>();
        public readonly List<string> Shipped = new List<string>();
        public readonly List<string> Received = new List<string>();
        public readonly List<string> Log = new List<string>();
        public readonly string Root;
        readonly object m_Sync = new object();
        TcpListener m_Listener;
        int m_Waybill = 880000;

        static readonly string Sep = "\b";

        public Itochu()
        {
            Accounts.Add("itcftp", "itcpass");
            Root = Path.Combine(Path.GetTempPath(), "itochu-ftp-" + Guid.NewGuid().ToString("N"));
            Reset();
        }

        public void Reset()
        {
            lock (m_Sync)
            {
                Items.Clear();
                OnHand.Clear();
                Shipped.Clear();
                Received.Clear();
                Log.Clear();
                // Opening stock of the demo items (WareHouse's demo rows); an item still has to be created by an Item file.
                OnHand["6903000000013"] = 100;
                OnHand["6903000000020"] = 50;
                if (Directory.Exists(Root)) Directory.Delete(Root, true);
                Directory.CreateDirectory(Path.Combine(Root, "E_U"));
                Directory.CreateDirectory(Path.Combine(Root, "Y_U"));
            }
        }

        public void Start(int port)
        {
            Port = port;
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = m_Listener.AcceptTcpClient(); }
                    catch { return; }
                    new Thread(() => Session(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true, Name = Name }.Start();
        }

        public void Stop()
        {
            try { m_Listener.Stop(); } catch { }
        }

        void Session(TcpClient client)
        {
            using (client)
            {
                NetworkStream ns = client.GetStream();
                StreamReader r = new StreamReader(ns, new UTF8Encoding(false));
                StreamWriter w = new StreamWriter(ns, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
                w.WriteLine("220 itochu warehouse ftp");
                string user = null, cwd = "/";
                bool logged = false;
                TcpListener pasv = null;
                string line;
                try
                {
                    while ((line = r.ReadLine()) != null)
                    {
                        int sp = line.IndexOf(' ');
                        string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToUpperInvariant();
                        string arg = sp < 0 ? "" : line.Substring(sp + 1);
                        lock (m_Sync) Log.Add(cmd == "PASS" ? "PASS ***" : line);
                        if (!logged && cmd != "USER" && cmd != "PASS" && cmd != "QUIT" && cmd != "FEAT" && cmd != "SYST" && cmd != "OPTS")
                        {
                            w.WriteLine("530 Not logged in");
                            continue;
                        }
                        switch (cmd)
                        {
                            case "USER": user = arg; w.WriteLine("331 Password required"); break;
                            case "PASS":
                                string pwd;
                                if (user != null && Accounts.TryGetValue(user, out pwd) && pwd == arg) { logged = true; w.WriteLine("230 Logged in"); }
                                else w.WriteLine("530 Login incorrect");
                                break;
                            case "SYST": w.WriteLine("215 UNIX Type: L8"); break;
                            case "FEAT": w.WriteLine("211 no features"); break;
                            case "OPTS": w.WriteLine("200 OK"); break;
                            case "NOOP": w.WriteLine("200 OK"); break;
                            case "TYPE": w.WriteLine("200 Type set"); break;
                            case "PWD": w.WriteLine("257 \"" + cwd + "\""); break;
                            case "CWD":
                                {
                                    string p = Combine(cwd, arg);
                                    if (Directory.Exists(Local(p))) { cwd = p; w.WriteLine("250 OK"); }
                                    else w.WriteLine("550 No such directory");
                                    break;
                                }
                            case "CDUP": cwd = "/"; w.WriteLine("250 OK"); break;
                            case "MKD": Directory.CreateDirectory(Local(Combine(cwd, arg))); w.WriteLine("257 Created"); break;
                            case "PASV":
                            case "EPSV":
                                {
                                    if (pasv != null) pasv.Stop();
                                    pasv = new TcpListener(IPAddress.Loopback, 0);
                                    pasv.Start();
                                    int p = ((IPEndPoint)pasv.LocalEndpoint).Port;
                                    if (cmd == "EPSV") w.WriteLine("229 Entering Extended Passive Mode (|||" + p + "|)");
                                    else w.WriteLine("227 Entering Passive Mode (127,0,0,1," + (p / 256) + "," + (p % 256) + ")");
                                    break;
                                }
                            case "SIZE":
                                {
                                    string f = Local(Combine(cwd, arg));
                                    if (File.Exists(f)) w.WriteLine("213 " + new FileInfo(f).Length);
                                    else w.WriteLine("550 No such file");
                                    break;
                                }
                            case "DELE":
                                {
                                    string f = Local(Combine(cwd, arg));
                                    if (File.Exists(f)) { File.Delete(f); w.WriteLine("250 Deleted"); }
                                    else w.WriteLine("550 No such file");
                                    break;
                                }
                            case "NLST":
                            case "LIST":
                                {
                                    string dir = Local(Combine(cwd, arg.StartsWith("-") ? "" : arg));
                                    if (!Directory.Exists(dir)) { w.WriteLine("550 No such directory"); break; }
                                    w.WriteLine("150 Listing");
                                    using (TcpClient data = pasv.AcceptTcpClient())
                                    using (StreamWriter dw = new StreamWriter(data.GetStream(), new UTF8Encoding(false)) { NewLine = "\r\n" })
                                    {
                                        foreach (string f in Directory.GetFiles(dir))
                                        {
                                            string n = Path.GetFileName(f);
                                            if (cmd == "NLST") dw.WriteLine(n);
                                            else dw.WriteLine("-rw-r--r-- 1 ftp ftp " + new FileInfo(f).Length + " " + DateTime.Now.ToString("MMM dd HH:mm", CultureInfo.InvariantCulture) + " " + n);
                                        }
                                    }
                                    pasv.Stop(); pasv = null;
                                    w.WriteLine("226 Done");
                                    break;
                                }
                            case "RETR":
                                {
                                    string f = Local(Combine(cwd, arg));
                                    if (!File.Exists(f)) { w.WriteLine("550 No such file"); break; }
                                    w.WriteLine("150 Sending");
                                    using (TcpClient data = pasv.AcceptTcpClient())
                                    {
                                        byte[] bytes = File.ReadAllBytes(f);
                                        data.GetStream().Write(bytes, 0, bytes.Length);
                                    }
                                    pasv.Stop(); pasv = null;
                                    w.WriteLine("226 Done");
                                    break;
                                }
                            case "STOR":
                                {
                                    string remote = Combine(cwd, arg);
                                    string f = Local(remote);
                                    if (!Directory.Exists(Path.GetDirectoryName(f))) { w.WriteLine("553 No such directory"); break; }
                                    w.WriteLine("150 Receiving");
                                    using (TcpClient data = pasv.AcceptTcpClient())
                                    using (FileStream fs = new FileStream(f, FileMode.Create))
                                    {
                                        data.GetStream().CopyTo(fs);
                                    }
                                    pasv.Stop(); pasv = null;
                                    w.WriteLine("226 Stored");
                                    if (remote.StartsWith("/E_U/", StringComparison.OrdinalIgnoreCase))
                                    {
                                        lock (m_Sync) Take(f);
                                    }
                                    break;
                                }
                            case "QUIT": w.WriteLine("221 Bye"); return;
                            default: w.WriteLine("502 Not implemented"); break;
                        }
                    }
                }
                catch (IOException)
                {
                }
                finally
                {
                    if (pasv != null) pasv.Stop();
                }
            }
        }

        static string Combine(string cwd, string path)
        {
            path = (path ?? "").Replace('\\', '/');
            string p = path.StartsWith("/") ? path : cwd.TrimEnd('/') + "/" + path;
            List<string> parts = new List<string>();
            foreach (string s in p.Split('/'))
            {
                if (s.Length == 0 || s == ".") continue;
                if (s == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); continue; }
                parts.Add(s);
            }
            return "/" + string.Join("/", parts.ToArray());
        }

        string Local(string remote)
        {
            return Path.Combine(Root, remote.TrimStart('/'));
        }

        /// <summary>The warehouse works through one instruction file.</summary>
        void Take(string file)
        {
            string name = Path.GetFileName(file);
            List<string[]> records = new List<string[]>();
            foreach (string l in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (l.Length > 0) records.Add(l.Split(new[] { Sep }, StringSplitOptions.None));
            }
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            StringBuilder result = new StringBuilder();
            string resultName = null;
            if (name.EndsWith(".im", StringComparison.OrdinalIgnoreCase))
            {
                // IMDN, Interface Record ID, Company, Item, Description, ...
                foreach (string[] f in records)
                {
                    if (f.Length < 5 || f[3].Length == 0) continue;
                    Items[f[3]] = f[4];
                    if (!OnHand.ContainsKey(f[3])) OnHand[f[3]] = 0;
                }
            }
            else if (name.EndsWith(".sh", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, string[]> heads = new Dictionary<string, string[]>();
                foreach (string[] f in records)
                {
                    if (f[0].StartsWith("SHHDR")) heads[f[2]] = f;
                }
                bool factory = false;
                HashSet<string> shipped = new HashSet<string>();
                foreach (string[] f in records)
                {
                    if (!f[0].StartsWith("SHDTL")) continue;
                    // order line: SHDTLDN, link, record, line, company, item, price, qty, ...; return-to-factory line: the same
                    string link = f[1], item = f[5];
                    int qty;
                    int.TryParse(f[7], out qty);
                    if (!Items.ContainsKey(item) || Have(item) < qty) continue;
                    OnHand[item] = Have(item) - qty;
                    string[] head;
                    heads.TryGetValue(link, out head);
                    if (f[0].StartsWith("SHDTLRT"))
                    {
                        factory = true;
                        // SHDTLUP, COMPANY, shipmentID, Item, shipped_qty, User_def1, Order_type, User_def3
                        result.Append(string.Join(Sep, new[] { "SHDTLUP", f[4], link, item, qty.ToString(), "", head == null ? "" : head[head.Length - 1], f[f.Length - 1] })).Append("\r\n");
                        Shipped.Add("RT " + link + " " + item + "x" + qty);
                    }
                    else if (shipped.Add(link) && head != null)
                    {
                        // SHHDRUP, Warehouse, ShipmentID, Company, ACTUAL_SHIP_DATE_TIME, Carrier, User_def2 (waybill), User_def7, Customer_Address1, User_def1, Order_type
                        string waybill = "ITC" + (m_Waybill++);
                        result.Append(string.Join(Sep, new[] { "SHHDRUP", head[1], link, head[4], DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), head[19], waybill, "", head[14], "", head[head.Length - 1] })).Append("\r\n");
                        Shipped.Add("SO " + link + " " + waybill);
                    }
                }
                if (result.Length > 0) resultName = (factory ? "SHIPF-" : "SHIP-") + stamp + ".shupl";
            }
            else if (name.EndsWith(".rc", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string[] f in records)
                {
                    if (!f[0].StartsWith("RCDTL")) continue;
                    // RCDTLDN, link, record, company, item, price, qty, color, size, user_def1, line, order type, user_def3
                    string item = f[4];
                    int qty;
                    int.TryParse(f[6], out qty);
                    if (!Items.ContainsKey(item)) continue;
                    OnHand[item] = Have(item) + qty;
                    // RCDTLUP, Receipt_ID, ERP_Order_Line_Num, ORDER_TYPE, Company, Item, Total_qty, User_def4
                    result.Append(string.Join(Sep, new[] { "RCDTLUP", f[1], f[10], f[11], f[3], item, qty.ToString(), "" })).Append("\r\n");
                    Received.Add(f[1] + " " + item + "x" + qty);
                }
                if (result.Length > 0) resultName = "RECV-" + stamp + ".rcupl";
            }
            if (resultName != null)
            {
                File.WriteAllText(Path.Combine(Root, "Y_U", resultName), result.ToString(), new UTF8Encoding(false));
            }
            WriteStock();
        }

        int Have(string item)
        {
            int n;
            return OnHand.TryGetValue(item, out n) ? n : 0;
        }

        /// <summary>The day's stock file: INVUP, Warehouse, Company, Item, On_hand_qty, Inventory_Status.</summary>
        void WriteStock()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> s in OnHand)
            {
                sb.Append(string.Join(Sep, new[] { "INVUP", "ITC-SH", "ITC", s.Key, s.Value.ToString(), "GOOD" })).Append("\r\n");
            }
            File.WriteAllText(Path.Combine(Root, "Y_U", "IBAL-" + DateTime.Now.ToString("yy-MM-dd") + ".upl"), sb.ToString(), new UTF8Encoding(false));
        }

        public string State()
        {
            lock (m_Sync)
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> i in Items) sb.AppendFormat("item {0} {1} onhand={2}\n", i.Key, i.Value, Have(i.Key));
                foreach (string s in Shipped) sb.AppendLine("shipped " + s);
                foreach (string s in Received) sb.AppendLine("received " + s);
                foreach (string f in Directory.GetFiles(Path.Combine(Root, "Y_U"))) sb.AppendLine("Y_U/" + Path.GetFileName(f));
                return sb.ToString();
            }
        }
    }
}
