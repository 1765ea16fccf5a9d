// Stand-in for the Taobao TOP SDK (Top.Api): the client, request and response types its callers use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Top.Api
{
    /// <summary>A TOP call: its method name and its business parameters.</summary>
    public abstract class TopRequest<T> where T : TopResponse
    {
        public abstract string GetApiName();

        public abstract IDictionary<string, string> GetParameters();
    }

    /// <summary>The reply of a TOP call; Body is the text the router sent back.</summary>
    public abstract class TopResponse
    {
        public string Body { get; set; }

        public bool IsError
        {
            get { return Body != null && Body.Contains("error_response"); }
        }
    }

    public interface ITopClient
    {
        T Execute<T>(TopRequest<T> request, string session) where T : TopResponse, new();
    }

    /// <summary>
    /// Posts the request to the router as a form: the system parameters (method, app_key, session,
    /// timestamp, format, v, sign_method) and the request's own, signed with MD5 over
    /// secret + sorted name/value pairs + secret (upper-case hex).
    /// </summary>
    public class DefaultTopClient : ITopClient
    {
        private readonly string serverUrl;
        private readonly string appKey;
        private readonly string appSecret;
        private readonly string format;

        public DefaultTopClient(string serverUrl, string appKey, string appSecret)
            : this(serverUrl, appKey, appSecret, "xml")
        {
        }

        public DefaultTopClient(string serverUrl, string appKey, string appSecret, string format)
        {
            this.serverUrl = serverUrl;
            this.appKey = appKey;
            this.appSecret = appSecret;
            this.format = format;
        }

        public T Execute<T>(TopRequest<T> request, string session) where T : TopResponse, new()
        {
            SortedDictionary<string, string> p = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> kv in request.GetParameters())
            {
                if (kv.Value != null) p[kv.Key] = kv.Value;
            }
            p["method"] = request.GetApiName();
            p["app_key"] = appKey;
            if (!string.IsNullOrEmpty(session)) p["session"] = session;
            p["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            p["format"] = format;
            p["v"] = "2.0";
            p["sign_method"] = "md5";
            p["sign"] = Sign(p, appSecret);

            StringBuilder form = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in p)
            {
                if (form.Length > 0) form.Append('&');
                form.Append(kv.Key).Append('=').Append(HttpUtility.UrlEncode(kv.Value, Encoding.UTF8));
            }
            byte[] data = Encoding.UTF8.GetBytes(form.ToString());
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(serverUrl);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            req.ContentLength = data.Length;
            req.Timeout = 30000;
            using (Stream s = req.GetRequestStream())
            {
                s.Write(data, 0, data.Length);
            }
            string body;
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                body = sr.ReadToEnd();
            }
            return new T { Body = body };
        }

        internal static string Sign(IDictionary<string, string> sorted, string secret)
        {
            StringBuilder sb = new StringBuilder(secret);
            foreach (KeyValuePair<string, string> kv in sorted)
            {
                sb.Append(kv.Key).Append(kv.Value);
            }
            sb.Append(secret);
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
                StringBuilder hex = new StringBuilder();
                foreach (byte b in hash) hex.Append(b.ToString("X2"));
                return hex.ToString();
            }
        }
    }
}
