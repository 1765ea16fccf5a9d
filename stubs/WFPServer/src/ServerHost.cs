// Stand-in for the WFP application server: HTTP listener, SOAP 1.1 envelopes, the disco answer and GET /uploadimage/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace WFPServer
{
    /// <summary>A SOAP fault: the client's proxy throws it as a SoapException carrying Message.</summary>
    public class SoapFault : Exception
    {
        public SoapFault(string message) : base(message) { }
    }

    /// <summary>
    /// One SOAP call: the method (first element of the Body) and its parameters by element name.
    /// A parameter the client sent as null is missing from the message and reads as null.
    /// </summary>
    public class SoapCall
    {
        public string Method;
        public string Namespace;
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Str(string name)
        {
            string value;
            return m_Values.TryGetValue(name, out value) ? value : null;
        }
        public int Int(string name)
        {
            string value = Str(name);
            return string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
        }
        public byte[] Bytes(string name)
        {
            string value = Str(name);
            return value == null ? null : Convert.FromBase64String(value);
        }

        public static SoapCall Parse(Stream body)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(body);
            XmlElement bodyEl = null;
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Element && n.LocalName == "Body") bodyEl = (XmlElement)n;
            }
            if (bodyEl == null) throw new SoapFault("SOAP Body 缺失");
            XmlElement methodEl = null;
            foreach (XmlNode n in bodyEl.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Element) { methodEl = (XmlElement)n; break; }
            }
            if (methodEl == null) throw new SoapFault("SOAP 方法缺失");
            SoapCall call = new SoapCall { Method = methodEl.LocalName, Namespace = methodEl.NamespaceURI };
            foreach (XmlNode n in methodEl.ChildNodes)
            {
                if (n.NodeType != XmlNodeType.Element) continue;
                XmlElement el = (XmlElement)n;
                if (el.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true") continue;
                call.m_Values[el.LocalName] = el.InnerText;
            }
            return call;
        }
    }

    /// <summary>
    /// The HTTP side: POST /WFPWS_DataSource.asmx (SOAP), GET of the same path (disco document, what
    /// SoapHttpClientProtocol.Discover() fetches under Mono), GET /uploadimage/&lt;name&gt;.
    /// </summary>
    public class ServerHost
    {
        const string SoapEnv = "http://schemas.xmlsoap.org/soap/envelope/";
        readonly ServerConfig m_Config;
        readonly HttpListener m_Listener = new HttpListener();
        readonly DataService m_Data;
        readonly FileService m_Files;
        Thread m_Thread;
        volatile bool m_Running;

        public ServerHost(ServerConfig config)
        {
            m_Config = config;
            Sessions sessions = new Sessions(config.ConnectionString);
            m_Data = new DataService(sessions);
            m_Files = new FileService(config, sessions);
            m_Listener.Prefixes.Add(string.Format("http://{0}:{1}/", config.Host, config.Port));
        }

        public string Url
        {
            get { return string.Format("http://{0}:{1}/WFPWS_DataSource.asmx", m_Config.Host, m_Config.Port); }
        }

        public void Start()
        {
            m_Files.EnsureFolders();
            m_Listener.Start();
            m_Running = true;
            m_Thread = new Thread(Loop) { IsBackground = true, Name = "WFPServer" };
            m_Thread.Start();
        }

        public void Stop()
        {
            m_Running = false;
            try { m_Listener.Stop(); m_Listener.Close(); } catch { }
        }

        void Loop()
        {
            while (m_Running)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = m_Listener.GetContext();
                }
                catch
                {
                    if (!m_Running) return;
                    continue;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                if (path.StartsWith("/uploadimage/", StringComparison.OrdinalIgnoreCase) && ctx.Request.HttpMethod == "GET")
                {
                    string name = Uri.UnescapeDataString(path.Substring("/uploadimage/".Length));
                    byte[] image = m_Files.ReadImage(name);
                    if (image == null)
                    {
                        Reply(ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
                    }
                    else
                    {
                        Reply(ctx, 200, FileService.ContentType(name), image);
                    }
                    return;
                }
                if (!path.EndsWith("/WFPWS_DataSource.asmx", StringComparison.OrdinalIgnoreCase))
                {
                    Reply(ctx, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
                    return;
                }
                if (ctx.Request.HttpMethod == "GET")
                {
                    Reply(ctx, 200, "text/xml; charset=utf-8", Disco(ctx.Request));
                    return;
                }
                if (ctx.Request.HttpMethod != "POST")
                {
                    Reply(ctx, 405, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("method not allowed"));
                    return;
                }
                SoapCall call;
                try
                {
                    call = SoapCall.Parse(ctx.Request.InputStream);
                }
                catch (Exception e)
                {
                    Reply(ctx, 500, "text/xml; charset=utf-8", Fault("SOAP 请求无法解析：" + e.Message));
                    return;
                }
                try
                {
                    object result = Dispatch(call);
                    Reply(ctx, 200, "text/xml; charset=utf-8", Response(call, result));
                }
                catch (Exception e)
                {
                    Exception inner = e is SoapFault ? e : e.GetBaseException();
                    Log("{0} fault: {1}", call.Method, inner.Message);
                    Reply(ctx, 500, "text/xml; charset=utf-8", Fault(inner.Message));
                }
            }
            catch (Exception e)
            {
                Log("request failed: {0}", e);
                try { ctx.Response.Abort(); } catch { }
            }
        }

        /// <summary>The web methods the client calls; the result is byte[], string or null (void).</summary>
        object Dispatch(SoapCall c)
        {
            switch (c.Method)
            {
                case "WFP_SYS_BytesCA":
                    return m_Data.BytesCA(c.Bytes("argsBts"));
                case "WFP_SYS_ExeWTRunCA":
                    return m_Data.ExeWTRunCA(c.Str("SqlType"), c.Str("Param"), c.Str("EWordKey1"), c.Str("EWordKey2"), c.Str("EWordKey3"), c.Str("EUserName"), c.Str("encryptKey2"));
                case "WFP_SYS_UploadCA":
                    return m_Files.Upload(c.Bytes("ZipFileStream"), c.Str("FileName"), c.Str("FileExt"), c.Str("Param"), c.Str("encryptSign"), true, false);
                case "WFP_SYS_UploadNZCA":
                    return m_Files.Upload(c.Bytes("FileStream"), c.Str("FileName"), c.Str("FileExt"), c.Str("Param"), c.Str("encryptSign"), false, false);
                case "WFP_SYS_UploadImageCA":
                    return m_Files.Upload(c.Bytes("ZipFileStream"), c.Str("FileName"), c.Str("FileExt"), c.Str("Param"), c.Str("encryptSign"), true, true);
                case "WFP_SYS_UploadTableCA":
                    return m_Files.Upload(c.Bytes("ZipFileStream"), c.Str("FileName"), c.Str("FileExt"), c.Str("Param"), c.Str("encryptSign"), true, false);
                case "WFP_SYS_DownloadCA":
                    return m_Files.Download(c.Str("FileName"), c.Str("Param"), c.Str("encryptSign"), true);
                case "WFP_SYS_DownloadNZCA":
                    return m_Files.Download(c.Str("FileName"), c.Str("Param"), c.Str("encryptSign"), false);
                case "WFP_SYS_FileToDBStreamCA":
                    m_Files.FileToDBStream(c.Str("FileName"), c.Str("TableName"), c.Str("FieldName"), c.Int("Objid"), c.Str("UserName"), c.Str("Param"), c.Str("encryptSign"));
                    return null;
                case "WFP_SYS_DBStreamToFileCA":
                    return m_Files.DBStreamToFile(c.Str("TableName"), c.Str("FieldName"), c.Str("FileName"), c.Int("Objid"), c.Str("UserName"), c.Str("Param"), c.Str("encryptSign"));
                case "WFP_SYS_SaveRecordStreamCA":
                    m_Files.SaveRecordStream(c.Str("UserName"), c.Int("TaskID"), c.Str("Worktable"), c.Str("Param"), c.Bytes("MydsByte"), c.Str("encryptSign"));
                    return null;
                case "WFP_SYS_GetRecordStreamCA":
                    return m_Files.GetRecordStream(c.Int("TaskID"), c.Str("Worktable"), c.Str("Param"), c.Str("encryptSign"));
                default:
                    throw new SoapFault("服务器不支持此方法：" + c.Method);
            }
        }

        static byte[] Response(SoapCall call, object result)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.Append("<soap:Envelope xmlns:soap=\"").Append(SoapEnv).Append("\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>");
            sb.Append('<').Append(call.Method).Append("Response xmlns=\"").Append(SecurityElementEscape(call.Namespace)).Append("\">");
            if (result is byte[])
            {
                sb.Append('<').Append(call.Method).Append("Result>").Append(Convert.ToBase64String((byte[])result)).Append("</").Append(call.Method).Append("Result>");
            }
            else if (result is string)
            {
                sb.Append('<').Append(call.Method).Append("Result>").Append(SecurityElementEscape((string)result)).Append("</").Append(call.Method).Append("Result>");
            }
            sb.Append("</").Append(call.Method).Append("Response></soap:Body></soap:Envelope>");
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        static byte[] Fault(string message)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapEnv + "\"><soap:Body><soap:Fault>"
                + "<faultcode>soap:Server</faultcode><faultstring>" + SecurityElementEscape(message) + "</faultstring><detail /></soap:Fault></soap:Body></soap:Envelope>";
            return Encoding.UTF8.GetBytes(xml);
        }

        /// <summary>
        /// The disco document: one SOAP binding entry (the proxy's binding name and namespace) whose
        /// address is this service, so Discover() keeps the URL it was given.
        /// </summary>
        byte[] Disco(HttpListenerRequest request)
        {
            string self = string.Format("http://{0}{1}", request.Headers["Host"] ?? (m_Config.Host + ":" + m_Config.Port), request.Url.AbsolutePath);
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<discovery xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http://schemas.xmlsoap.org/disco/\">"
                + "<soap address=\"" + SecurityElementEscape(self) + "\" xmlns:q1=\"" + SecurityElementEscape(m_Config.BindingNamespace) + "\" binding=\"q1:"
                + SecurityElementEscape(m_Config.BindingName) + "\" xmlns=\"http://schemas.xmlsoap.org/disco/soap/\" />"
                + "</discovery>";
            return Encoding.UTF8.GetBytes(xml);
        }

        static string SecurityElementEscape(string s)
        {
            return s == null ? "" : System.Security.SecurityElement.Escape(s);
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.OutputStream.Close();
        }

        internal static void Log(string format, params object[] args)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + string.Format(format, args));
        }
    }
}
