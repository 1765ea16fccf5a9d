// Stand-in for the courier waybill APIs: the HTTP frame every courier server here shares (listener on 127.0.0.1,
// form parsing, the number range it hands out, the orders it was sent, GET / with its state).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Couriers
{
    /// <summary>One order the courier was told of, as the request carried it (field name -> value).</summary>
    public class CourierOrder
    {
        public string OrderNo;
        public string WaybillNo;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
    }

    /// <summary>
    /// A courier API on http://127.0.0.1:port/. Subclasses answer POSTs in their company's format (Answer); the
    /// frame keeps the waybill numbers handed out (never one twice) and the orders recorded, and answers GET / with
    /// both as JSON. Calls are handled one at a time.
    /// </summary>
    public abstract class CourierServer
    {
        readonly HttpListener listener = new HttpListener();
        protected readonly object sync = new object();
        long next;
        readonly string prefix;
        readonly string suffix;

        /// <summary>Numbers handed out, in order.</summary>
        public readonly List<string> Issued = new List<string>();
        /// <summary>Orders the courier was sent (created, uploaded print data), in order.</summary>
        public readonly List<CourierOrder> Orders = new List<CourierOrder>();
        /// <summary>Calls refused because the account, password or digest did not check.</summary>
        public int Refused;

        public readonly int Port;
        public abstract string Name { get; }

        protected CourierServer(int port, string numberPrefix, long firstNumber, string numberSuffix)
        {
            Port = port;
            prefix = numberPrefix ?? "";
            suffix = numberSuffix ?? "";
            next = firstNumber;
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Start()
        {
            listener.Start();
            Thread t = new Thread(Loop) { IsBackground = true, Name = Name };
            t.Start();
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch { }
        }

        /// <summary>The next waybill number of the range (prefix + number + suffix).</summary>
        protected string NextNumber()
        {
            string no = prefix + (next++).ToString() + suffix;
            Issued.Add(no);
            return no;
        }

        protected CourierOrder Record(string orderNo, string waybillNo, Dictionary<string, string> fields)
        {
            CourierOrder o = new CourierOrder { OrderNo = orderNo, WaybillNo = waybillNo };
            if (fields != null) o.Fields = fields;
            Orders.Add(o);
            return o;
        }

        public CourierOrder FindOrder(string orderNo)
        {
            lock (sync)
            {
                return Orders.FindLast(o => o.OrderNo == orderNo);
            }
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            int code = 200;
            string contentType = "text/plain; charset=UTF-8";
            string reply;
            try
            {
                byte[] raw;
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    raw = ms.ToArray();
                }
                lock (sync)
                {
                    if (ctx.Request.HttpMethod == "GET")
                    {
                        contentType = "application/json; charset=UTF-8";
                        reply = JsonConvert.SerializeObject(new { Name, Issued, Orders, Refused }, Formatting.Indented);
                    }
                    else
                    {
                        reply = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.Url.Query, raw, ref contentType);
                        if (reply == null)
                        {
                            code = 404;
                            reply = "no such path: " + ctx.Request.Url.AbsolutePath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                code = 500;
                reply = ex.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            try
            {
                ctx.Response.StatusCode = code;
                ctx.Response.ContentType = contentType;
                ctx.Response.KeepAlive = false;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// The answer to a POST of path with body raw (runs under the lock), or null for an unknown path.
        /// contentType may be changed.
        /// </summary>
        protected abstract string Answer(string path, string query, byte[] raw, ref string contentType);

        /// <summary>key=value pairs joined by '&amp;', each decoded as a form field (in the given encoding).</summary>
        public static Dictionary<string, string> ParseForm(string body, Encoding encoding)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                form[System.Web.HttpUtility.UrlDecode(key, encoding)] = eq < 0 ? "" : System.Web.HttpUtility.UrlDecode(pair.Substring(eq + 1), encoding);
            }
            return form;
        }

        public static string Get(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : null;
        }

        public static string Md5Hex(string text, Encoding encoding)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(encoding.GetBytes(text))).Replace("-", "").ToLower();
            }
        }

        public static string Md5Base64(string text, Encoding encoding)
        {
            using (MD5 md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(encoding.GetBytes(text)));
            }
        }

        /// <summary>The text of the first element of that name, or "".</summary>
        public static string Text(System.Xml.XmlNode node, string name)
        {
            System.Xml.XmlNode n = node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText;
        }
    }
}
