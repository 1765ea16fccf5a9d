// Stand-in for Amazon MWS: program start, settings, HTTP server, AWS signature version 2 check, throttling and the admin calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace MwsServer
{
    /// <summary>An error answer: HTTP status, MWS error type and code, message.</summary>
    public class MwsError : Exception
    {
        public readonly int Status;
        public readonly string Type, Code;
        public MwsError(int status, string type, string code, string message) : base(message)
        {
            Status = status; Type = type; Code = code;
        }
        public static MwsError Param(string message)
        {
            return new MwsError(400, "Sender", "InvalidParameterValue", message);
        }
    }

    /// <summary>One call: its parameters (query string and form body), raw body, headers, host and path.</summary>
    public class Call
    {
        public readonly Dictionary<string, string> Params = new Dictionary<string, string>(StringComparer.Ordinal);
        public byte[] Body;
        public NameValueCollection Headers;
        public string Host, Path, Action;
        public Seller Seller;

        public string Get(string name)
        {
            string v;
            return Params.TryGetValue(name, out v) ? v : null;
        }

        /// <summary>Values of name.1, name.2, ... (empty values left out).</summary>
        public List<string> List(string prefix)
        {
            var list = new List<string>();
            for (int i = 1; ; i++)
            {
                string v = Get(prefix + i);
                if (v == null) break;
                if (v != "") list.Add(v);
            }
            return list;
        }
    }

    /// <summary>The answer: body, content type, extra headers, status.</summary>
    public class Answer
    {
        public int Status = 200;
        public string ContentType = "text/xml; charset=utf-8";
        public byte[] Body;
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
    }

    /// <summary>One HTTP request as read from the connection.</summary>
    public class Request
    {
        public string Method, RawUrl, Path, ContentType;
        public NameValueCollection Headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
        public byte[] Body;
    }

    /// <summary>
    /// A plain HTTP/1.1 server on a TcpListener (keep-alive, Content-Length or chunked bodies, a POST without a body
    /// taken as empty, as the plug-in's client sends it).
    /// </summary>
    public class Server
    {
        private readonly TcpListener listener;
        private readonly string dataFile;
        private readonly object sync = new object();
        private State state;
        private readonly Api api;
        private volatile bool running;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public Server(string host, int port, string dataFile, State initial)
        {
            this.dataFile = dataFile;
            state = initial;
            api = new Api(this);
            listener = new TcpListener(IPAddress.Parse(host), port);
        }

        /// <summary>Runs f on the state under the lock; saves the state afterwards when f changed it.</summary>
        public T With<T>(Func<State, T> f, bool change)
        {
            lock (sync)
            {
                T r = f(state);
                if (change && dataFile != null) state.Save(dataFile);
                return r;
            }
        }

        public void Start()
        {
            listener.Start();
            running = true;
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            running = false;
            listener.Stop();
            // A kept-alive connection would otherwise go on answering from this (old) state.
            lock (clients) foreach (TcpClient c in clients) c.Close();
        }

        private void Loop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    while (running)
                    {
                        Request req = Read(stream);
                        if (req == null) return;
                        Answer a = Handle(req);
                        bool close = string.Equals(req.Headers["Connection"], "close", StringComparison.OrdinalIgnoreCase);
                        var head = new StringBuilder();
                        head.AppendFormat("HTTP/1.1 {0} {1}\r\n", a.Status, Reason(a.Status));
                        head.AppendFormat("Content-Type: {0}\r\nContent-Length: {1}\r\n", a.ContentType, a.Body.Length);
                        foreach (var h in a.Headers) head.AppendFormat("{0}: {1}\r\n", h.Key, h.Value);
                        head.Append(close ? "Connection: close\r\n\r\n" : "\r\n");
                        byte[] hb = Encoding.ASCII.GetBytes(head.ToString());
                        stream.Write(hb, 0, hb.Length);
                        stream.Write(a.Body, 0, a.Body.Length);
                        stream.Flush();
                        if (close) return;
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
            lock (clients) clients.Remove(client);
        }

        private static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 503: return "Service Unavailable";
                default: return "Internal Server Error";
            }
        }

        private static string ReadLine(Stream s)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                if (b == '\n') break;
                if (b != '\r') bytes.Add((byte)b);
            }
            if (b < 0 && bytes.Count == 0) return null;
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static byte[] ReadBytes(Stream s, int n)
        {
            byte[] buf = new byte[n];
            int off = 0;
            while (off < n)
            {
                int r = s.Read(buf, off, n - off);
                if (r <= 0) throw new IOException("connection closed");
                off += r;
            }
            return buf;
        }

        /// <summary>Reads the request line, the headers and the body; null when the client closed the connection.</summary>
        private static Request Read(Stream s)
        {
            string line = ReadLine(s);
            while (line == "") line = ReadLine(s);
            if (line == null) return null;
            string[] parts = line.Split(' ');
            if (parts.Length < 2) throw new IOException("bad request line");
            var req = new Request { Method = parts[0].ToUpperInvariant(), RawUrl = parts[1] };
            while (!string.IsNullOrEmpty(line = ReadLine(s)))
            {
                int c = line.IndexOf(':');
                if (c > 0) req.Headers[line.Substring(0, c).Trim()] = line.Substring(c + 1).Trim();
            }
            if (string.Equals(req.Headers["Expect"], "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                s.Write(cont, 0, cont.Length);
            }
            var body = new MemoryStream();
            if (string.Equals(req.Headers["Transfer-Encoding"], "chunked", StringComparison.OrdinalIgnoreCase))
            {
                int size;
                while ((size = Convert.ToInt32((ReadLine(s) ?? "0").Split(';')[0].Trim(), 16)) > 0)
                {
                    byte[] chunk = ReadBytes(s, size);
                    body.Write(chunk, 0, size);
                    ReadLine(s);
                }
                while (!string.IsNullOrEmpty(ReadLine(s))) { }
            }
            else if (!string.IsNullOrEmpty(req.Headers["Content-Length"]))
            {
                byte[] b = ReadBytes(s, int.Parse(req.Headers["Content-Length"]));
                body.Write(b, 0, b.Length);
            }
            req.Body = body.ToArray();
            req.ContentType = req.Headers["Content-Type"];
            int q = req.RawUrl.IndexOf('?');
            req.Path = Uri.UnescapeDataString(q >= 0 ? req.RawUrl.Substring(0, q) : req.RawUrl);
            return req;
        }

        private Answer Handle(Request req)
        {
            try
            {
                return Dispatch(req);
            }
            catch (MwsError e)
            {
                return Xml.Error(e);
            }
            catch (Exception e)
            {
                return Xml.Error(new MwsError(500, "Receiver", "InternalError", e.Message));
            }
        }

        private Answer Dispatch(Request req)
        {
            byte[] body = req.Body;
            string path = req.Path;

            if (path.StartsWith("/_admin/state", StringComparison.OrdinalIgnoreCase))
                return Admin(req.Method, body);

            var call = new Call { Body = body, Headers = req.Headers, Path = path, Host = (req.Headers["Host"] ?? "").ToLowerInvariant() };
            string raw = req.RawUrl;
            int q = raw.IndexOf('?');
            if (q >= 0) Add(call, raw.Substring(q + 1));
            if ((req.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                Add(call, Encoding.UTF8.GetString(body));
            if (req.Method != "POST") throw new MwsError(400, "Sender", "InvalidHttpMethod", "Only POST is accepted");
            call.Action = call.Get("Action");
            if (string.IsNullOrEmpty(call.Action)) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter Action");

            Verify(call);
            Throttle(call.Action);

            bool orders = path.TrimEnd('/').Equals("/Orders/2011-01-01", StringComparison.OrdinalIgnoreCase);
            if (orders) return api.Orders(call);
            if (path == "/" || path == "") return api.FeedsAndReports(call);
            throw new MwsError(404, "Sender", "InvalidAddress", "The address " + path + " is not valid for this endpoint");
        }

        /// <summary>Adds the pairs of a query string or form body ('+' is a space, %XX a UTF-8 byte).</summary>
        private static void Add(Call call, string query)
        {
            foreach (string pair in query.Split('&'))
            {
                if (pair == "") continue;
                int e = pair.IndexOf('=');
                string k = e < 0 ? pair : pair.Substring(0, e), v = e < 0 ? "" : pair.Substring(e + 1);
                call.Params[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
        }

        /// <summary>
        /// AWS signature version 2: the access key names the seller, whose secret signs
        /// "POST\n{host}\n{path}\n{sorted, RFC 3986 encoded parameters without Signature}" with HmacSHA256 (or
        /// HmacSHA1); Base64 of it must equal Signature.
        /// </summary>
        private void Verify(Call call)
        {
            string key = call.Get("AWSAccessKeyId");
            if (string.IsNullOrEmpty(key)) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter AWSAccessKeyId");
            call.Seller = With(s => s.Sellers.FirstOrDefault(x => x.AccessKeyId == key), false);
            if (call.Seller == null)
                throw new MwsError(401, "Sender", "InvalidAccessKeyId", "The AWS Access Key Id you provided does not exist in our records.");
            string version = call.Get("SignatureVersion"), method = call.Get("SignatureMethod"), signature = call.Get("Signature");
            if (version != "2") throw new MwsError(400, "Sender", "InvalidParameterValue", "Value " + version + " for parameter SignatureVersion is invalid.");
            if (string.IsNullOrEmpty(call.Get("Timestamp"))) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter Timestamp");
            if (string.IsNullOrEmpty(signature)) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter Signature");
            string toSign = "POST\n" + call.Host + "\n" + (call.Path == "" ? "/" : call.Path) + "\n" +
                string.Join("&", call.Params.Where(p => p.Key != "Signature").OrderBy(p => p.Key, StringComparer.Ordinal)
                    .Select(p => Encode(p.Key) + "=" + Encode(p.Value)));
            KeyedHashAlgorithm hmac;
            if (method == "HmacSHA256") hmac = new HMACSHA256(Encoding.UTF8.GetBytes(call.Seller.SecretKey));
            else if (method == "HmacSHA1") hmac = new HMACSHA1(Encoding.UTF8.GetBytes(call.Seller.SecretKey));
            else throw new MwsError(400, "Sender", "InvalidParameterValue", "Value " + method + " for parameter SignatureMethod is invalid.");
            string expected;
            using (hmac) expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            if (expected != signature)
                throw new MwsError(403, "Sender", "SignatureDoesNotMatch",
                    "The request signature we calculated does not match the signature you provided. Check your AWS Secret Access Key and signing method. Consult the service documentation for details.");
        }

        private static string Encode(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~') sb.Append(c);
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>Takes one request from the action's quota; none left answers 503 RequestThrottled.</summary>
        private void Throttle(string action)
        {
            if (!With(s => s.Quotas.Any(x => x.Action == action), false)) return;
            bool ok = With(s =>
            {
                Quota q = s.Quotas.FirstOrDefault(x => x.Action == action);
                if (q == null) return true;
                DateTime now = DateTime.UtcNow;
                if (q.Available < 0) q.Available = q.Max;
                else if (q.RestoreSeconds > 0) q.Available = Math.Min(q.Max, q.Available + (now - q.Updated).TotalSeconds / q.RestoreSeconds);
                q.Updated = now;
                if (q.Available < 1) return false;
                q.Available -= 1;
                return true;
            }, true);
            if (!ok) throw new MwsError(503, "Sender", "RequestThrottled", "Request is throttled");
        }

        /// <summary>GET /_admin/state: the whole state as XML; PUT or POST /_admin/state: replace it.</summary>
        private Answer Admin(string method, byte[] body)
        {
            if (method == "GET")
            {
                var ms = new MemoryStream();
                With(s => { s.Write(ms); return 0; }, false);
                return new Answer { Body = ms.ToArray() };
            }
            State next = State.Read(new MemoryStream(body));
            With(s => { state = next; return 0; }, true);
            return new Answer { Body = Encoding.UTF8.GetBytes("<ok/>") };
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var app = ConfigurationManager.AppSettings;
            string host = app["Host"] ?? "127.0.0.1";
            int port = string.IsNullOrEmpty(app["Port"]) ? 8730 : int.Parse(app["Port"]);
            string data = app["DataFile"] ?? "mws-data.xml", seed = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i].TrimStart('-').ToLowerInvariant())
                {
                    case "port": port = int.Parse(args[i + 1]); break;
                    case "host": host = args[i + 1]; break;
                    case "data": data = args[i + 1]; break;
                    case "seed": seed = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: mono MwsServer.exe [-port 8730] [-host 127.0.0.1] [-data FILE] [-seed FILE]");
                        return 2;
                }
            }
            if (!Path.IsPathRooted(data)) data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, data);
            // The data file holds the state between runs; a seed file (or an empty state) starts a new one.
            State state = File.Exists(data) && seed == null ? State.Load(data) : seed != null ? State.Load(seed) : new State();
            state.Save(data);
            var server = new Server(host, port, data, state);
            server.Start();
            Console.WriteLine("MwsServer listening on http://{0}:{1}/ (Orders at /Orders/2011-01-01), state in {2}", host, port, data);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
