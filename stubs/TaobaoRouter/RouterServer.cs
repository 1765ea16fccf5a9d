// Stand-in for the vendor relay (中转服务器) and the Taobao TOP router: HTTP, relay check, signature, replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TaobaoRouter
{
    /// <summary>
    /// One listener plays both parts the plug-ins reach through 中转服务器:
    /// - the relay: a request carrying centaur_zendazo must carry centaur_sign =
    ///   MD5hex(Base64(AES(pwd + sorted name/value pairs + pwd, key pwd, zero IV))) over the request's
    ///   own pairs (URL-encoded values as the client sent them) plus centaur_zendazo and
    ///   centaur_server, pwd being the relay password of that account (accounts in the state);
    /// - the router: sign = MD5hex(secret + sorted name/value pairs + secret) over every parameter
    ///   but sign and centaur_*, secret being the app_key's; then session -> shop, then the method.
    /// An encrypted body (relay address without ?VMEncryption=NO) is refused: the relay key is not
    /// this stand-in's to hold. Replies are XML (JSON when format=json), computed from the state.
    /// </summary>
    public class RouterServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly Store store;

        public RouterServer(int port, string seedJson)
        {
            store = new Store(JObject.Parse(seedJson));
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "TaobaoRouter" };
            thread.Start();
        }

        /// <summary>The state the replies are computed from (lock it while reading).</summary>
        public JObject State
        {
            get { return store.State; }
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            string reply;
            string contentType = "text/xml; charset=utf-8";
            try
            {
                string raw = RawParameters(ctx.Request);
                if (ctx.Request.HttpMethod == "GET" && ctx.Request.Url.AbsolutePath.TrimEnd('/') == "/state" && raw.Length == 0)
                {
                    lock (store.State) reply = store.State.ToString(Newtonsoft.Json.Formatting.Indented);
                    contentType = "application/json; charset=utf-8";
                }
                else
                {
                    bool json;
                    XmlDocument doc = Handle(raw, out json);
                    if (json)
                    {
                        reply = JsonConvert.SerializeXmlNode(doc.DocumentElement);
                        contentType = "application/json; charset=utf-8";
                    }
                    else
                    {
                        reply = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + doc.DocumentElement.OuterXml;
                    }
                }
            }
            catch (Exception ex)
            {
                reply = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Store.Error("15", "Remote service error", "isp.unknown-error", ex.Message).DocumentElement.OuterXml;
            }
            byte[] data = Encoding.UTF8.GetBytes(reply);
            try
            {
                ctx.Response.ContentType = contentType;
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>The query string of a GET, or the body of a POST, as sent.</summary>
        private static string RawParameters(HttpListenerRequest req)
        {
            string raw = req.RawUrl ?? "";
            int q = raw.IndexOf('?');
            string query = q >= 0 ? raw.Substring(q + 1) : "";
            if (req.HttpMethod == "POST" && req.HasEntityBody)
            {
                using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8))
                {
                    string body = sr.ReadToEnd();
                    return query.Length == 0 ? body : query + "&" + body;
                }
            }
            return query;
        }

        /// <summary>Relay check, router signature, session, then the method's reply.</summary>
        public XmlDocument Handle(string raw, out bool json)
        {
            json = false;
            if (raw.Length > 0 && raw.IndexOf('=') < 0)
            {
                return Store.Error("relay", "中转服务器: 加密请求无法解开, 中转服务器地址请加 ?VMEncryption=NO", "relay.encrypted-request", "encrypted request refused");
            }
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (string part in raw.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq);
                string v = eq < 0 ? "" : part.Substring(eq + 1);
                pairs.Add(new KeyValuePair<string, string>(HttpUtility.UrlDecode(k, Encoding.UTF8), HttpUtility.UrlDecode(v, Encoding.UTF8)));
            }
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kv in pairs) p[kv.Key] = kv.Value;
            json = Get(p, "format") == "json";

            string relayError = CheckRelay(p);
            if (relayError != null)
            {
                return Store.Error("relay", relayError, "relay.invalid-centaur-sign", relayError);
            }

            string appKey = Get(p, "app_key");
            string secret = store.SecretOf(appKey);
            if (secret == null)
            {
                return Store.Error("29", "Invalid app Key", "isv.appkey-not-exists", "app_key " + appKey);
            }
            SortedList<string, string> signed = new SortedList<string, string>();
            foreach (KeyValuePair<string, string> kv in p)
            {
                if (kv.Key == "sign" || kv.Key.StartsWith("centaur_")) continue;
                signed[kv.Key] = kv.Value;
            }
            if (!string.Equals(TopSign(signed, secret), Get(p, "sign"), StringComparison.OrdinalIgnoreCase))
            {
                return Store.Error("25", "Invalid signature", "isv.invalid-signature", "签名错误");
            }
            string method = Get(p, "method");
            string nick = store.NickOf(Get(p, "session"));
            if (nick == null)
            {
                return Store.Error("27", "Invalid session", "invalid-sessionkey", "session-not-exist");
            }
            return store.Call(method, p, nick);
        }

        private string CheckRelay(Dictionary<string, string> p)
        {
            string account = Get(p, "centaur_zendazo");
            if (account == null) return null;
            string pwd = store.RelayPasswordOf(account);
            if (pwd == null) return "中转服务器: 帐号不存在 " + account;
            SortedList<string, string> strs = new SortedList<string, string>();
            foreach (KeyValuePair<string, string> kv in p)
            {
                if (kv.Key.StartsWith("centaur_")) continue;
                strs[kv.Key] = HttpUtility.UrlEncode(kv.Value, Encoding.UTF8);
            }
            strs["centaur_zendazo"] = account;
            strs["centaur_server"] = Get(p, "centaur_server") ?? "";
            StringBuilder sb = new StringBuilder(pwd);
            foreach (KeyValuePair<string, string> kv in strs) sb.Append(kv.Key).Append(kv.Value);
            sb.Append(pwd);
            string expected;
            try
            {
                using (Rijndael aes = Rijndael.Create())
                {
                    aes.Key = Encoding.UTF8.GetBytes(pwd);
                    aes.IV = new byte[16];
                    byte[] plain = Encoding.UTF8.GetBytes(sb.ToString());
                    byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                    expected = Md5Hex(Convert.ToBase64String(cipher));
                }
            }
            catch (CryptographicException)
            {
                return "中转服务器: 帐号密码长度须为16/24/32字节";
            }
            if (!string.Equals(expected, Get(p, "centaur_sign"), StringComparison.OrdinalIgnoreCase))
                return "中转服务器: centaur_sign 验证失败";
            return null;
        }

        private static string TopSign(SortedList<string, string> sorted, string secret)
        {
            StringBuilder sb = new StringBuilder(secret);
            foreach (KeyValuePair<string, string> kv in sorted) sb.Append(kv.Key).Append(kv.Value);
            sb.Append(secret);
            return Md5Hex(sb.ToString());
        }

        private static string Md5Hex(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s))) hex.Append(b.ToString("X2"));
                return hex.ToString();
            }
        }

        internal static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
