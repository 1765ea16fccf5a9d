using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace IxmeBex
{
    /// <summary>
    /// Time stamps, AWS signature version 2, user agent and Content-MD5 for the calls JsonRestClient makes.
    /// </summary>
    public class EncryptUtil
    {
        /// <summary>
        /// ISO-8601 in UTC with milliseconds, e.g. 2014-05-01T02:00:00.000Z. A time that is not marked UTC is taken
        /// as local time and converted.
        /// </summary>
        public static string GetFormattedTimestamp(DateTime dt)
        {
            return dt.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds the signing parameters (SignatureVersion 2, SignatureMethod HmacSHA256, a fresh Timestamp, the API
        /// Version) to the request and returns its signature: Base64 of HMAC-SHA256 with the secret over
        /// "POST\n{host}\n{path}\n{parameters}", where the parameters (all but signName) are sorted by name and
        /// percent-encoded as RFC 3986 asks. Host and path are those JsonRestClient posts the Action to.
        /// </summary>
        public static string Signature(IDictionary<string, string> parameters, string secret, string signName)
        {
            string action;
            parameters.TryGetValue("Action", out action);
            bool feed = JsonRestClient.IsFeedAction(action);
            parameters["SignatureVersion"] = "2";
            parameters["SignatureMethod"] = "HmacSHA256";
            parameters["Timestamp"] = GetFormattedTimestamp(DateTime.Now);
            parameters["Version"] = feed ? "2009-01-01" : "2011-01-01";

            Uri uri = new Uri(JsonRestClient.ServiceURL);
            string host = uri.IsDefaultPort ? uri.Host.ToLowerInvariant() : uri.Host.ToLowerInvariant() + ":" + uri.Port;
            string path = feed ? "/" : "/Orders/2011-01-01";
            StringBuilder data = new StringBuilder("POST\n").Append(host).Append("\n").Append(path).Append("\n");
            data.Append(string.Join("&", parameters.Where(p => p.Key != signName)
                .OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => UrlEncode(p.Key) + "=" + UrlEncode(p.Value))));
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret ?? "")))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data.ToString())));
            }
        }

        /// <summary>
        /// Percent-encoding of the UTF-8 bytes; only A-Z a-z 0-9 - _ . ~ stay as they are (hex in upper case).
        /// </summary>
        public static string UrlEncode(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? ""))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
                    sb.Append(c);
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// "AppName/AppVersion (Language=C#; Platform=...; Action=...)", with \ / ( ) in name and version escaped.
        /// </summary>
        public static string ConfigureUserAgentHeader(string applicationName, string applicationVersion, string method)
        {
            return string.Format("{0}/{1} (Language=C#; Platform={2}; Action={3})",
                QuoteApplicationName(applicationName), QuoteApplicationName(applicationVersion), Environment.OSVersion.Platform, method);
        }

        private static string QuoteApplicationName(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("/", "\\/").Replace("(", "\\(").Replace(")", "\\)");
        }

        /// <summary>
        /// Base64 of the MD5 of the stream from its position to the end. A seekable stream is put back where it
        /// was, so the same stream can be sent afterwards.
        /// </summary>
        public static string CalculateContentMD5(Stream content)
        {
            long position = content.CanSeek ? content.Position : 0;
            using (MD5 md5 = MD5.Create())
            {
                string hash = Convert.ToBase64String(md5.ComputeHash(content));
                if (content.CanSeek) content.Position = position;
                return hash;
            }
        }
    }
}
