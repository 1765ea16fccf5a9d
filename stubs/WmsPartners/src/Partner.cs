// Stand-in for the partner servers of WareHouse's WMS form: the shared HTTP listener every HTTP partner stand-in runs on.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace WmsPartners
{
    /// <summary>
    /// One partner server on http://127.0.0.1:&lt;port&gt;/. Requests are handled one at a time (the state is
    /// plain collections); GET /_state answers the partner's state as text. Handle returns the reply body.
    /// </summary>
    public abstract class Partner : IStoppable
    {
        readonly HttpListener m_Listener = new HttpListener();
        Thread m_Thread;
        protected readonly object Sync = new object();

        public int Port { get; private set; }
        public abstract string Name { get; }

        /// <summary>Every request the partner took (method, path, body), newest last.</summary>
        public readonly List<string> Requests = new List<string>();

        public void Start(int port)
        {
            Port = port;
            m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            m_Listener.Start();
            m_Thread = new Thread(Loop) { IsBackground = true, Name = Name };
            m_Thread.Start();
        }

        public virtual void Stop()
        {
            try { m_Listener.Stop(); m_Listener.Close(); } catch { }
        }

        void Loop()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_Listener.GetContext(); }
                catch { return; }
                try
                {
                    byte[] body;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ctx.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    string path = ctx.Request.Url.AbsolutePath;
                    if (ctx.Request.HttpMethod == "GET" && path.TrimEnd('/') == "/_state")
                    {
                        string state;
                        lock (Sync) state = State();
                        Reply(ctx, 200, "text/plain; charset=utf-8", Encoding.UTF8, state);
                        continue;
                    }
                    Reply reply;
                    lock (Sync)
                    {
                        Requests.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " " + Encoding.UTF8.GetString(body));
                        reply = Handle(ctx.Request, body);
                        Requests.Add("  -> " + reply.Status + " " + reply.Body);
                    }
                    Reply(ctx, reply.Status, reply.ContentType, reply.Encoding, reply.Body);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: {1}", Name, ex);
                    try { Reply(ctx, 500, "text/plain; charset=utf-8", Encoding.UTF8, ex.Message); } catch { }
                }
            }
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, Encoding encoding, string text)
        {
            byte[] data = encoding.GetBytes(text ?? "");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }

        protected abstract Reply Handle(HttpListenerRequest request, byte[] body);

        protected abstract string State();

        /// <summary>Forgets everything the partner was given (tests start from an empty warehouse).</summary>
        public abstract void Reset();

        /// <summary>Form fields of a url-encoded body in the given encoding.</summary>
        protected static NameValueCollection Form(byte[] body, Encoding encoding)
        {
            return HttpUtility.ParseQueryString(encoding.GetString(body), encoding);
        }

        protected static string Md5Hex(string text, Encoding encoding, bool upper)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(encoding.GetBytes(text));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString(upper ? "X2" : "x2"));
                return sb.ToString();
            }
        }

        protected static string Esc(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }
    }

    public class Reply
    {
        public int Status = 200;
        public string ContentType = "text/xml; charset=utf-8";
        public Encoding Encoding = Encoding.UTF8;
        public string Body;

        public static Reply Xml(string body, Encoding encoding)
        {
            return new Reply { Body = body, Encoding = encoding, ContentType = "text/xml; charset=" + encoding.WebName };
        }
    }
}
