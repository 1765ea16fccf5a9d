// Stand-in for the JD and TTKDEX courier APIs, their transport: their clients POST with everything in the URL and no
// body, and Mono's HttpWebRequest then sends no Content-Length, which Mono's HttpListener (the CourierServer frame)
// refuses with 411. This relay takes the courier's public port, adds "Content-Length: 0" to such a request and passes
// the connection on to the courier server's own (inner) port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Couriers
{
    public class LengthRelay
    {
        readonly TcpListener listener;
        readonly int inner;

        /// <summary>Listens on 127.0.0.1:port from now on (for the life of the process) and relays to innerPort.</summary>
        public LengthRelay(int port, int innerPort)
        {
            inner = innerPort;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "relay " + port }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Relay(client));
            }
        }

        void Relay(TcpClient client)
        {
            using (client)
            using (TcpClient server = new TcpClient())
            {
                try
                {
                    server.Connect(IPAddress.Loopback, inner);
                    NetworkStream from = client.GetStream(), to = server.GetStream();
                    // The request head, byte by byte up to the blank line.
                    MemoryStream head = new MemoryStream();
                    while (!EndsWithBlankLine(head))
                    {
                        int c = from.ReadByte();
                        if (c < 0) return;
                        head.WriteByte((byte)c);
                    }
                    string text = Encoding.ASCII.GetString(head.ToArray());
                    string lower = text.ToLowerInvariant();
                    if (lower.StartsWith("post ") && !lower.Contains("\r\ncontent-length:") && !lower.Contains("\r\ntransfer-encoding:"))
                        text = text.Substring(0, text.Length - 2) + "Content-Length: 0\r\n\r\n";
                    byte[] bytes = Encoding.ASCII.GetBytes(text);
                    to.Write(bytes, 0, bytes.Length);
                    Thread up = new Thread(() => { try { from.CopyTo(to); } catch { } }) { IsBackground = true };
                    up.Start();
                    to.CopyTo(from);
                }
                catch
                {
                }
            }
        }

        static bool EndsWithBlankLine(MemoryStream ms)
        {
            byte[] b = ms.GetBuffer();
            long n = ms.Length;
            return n >= 4 && b[n - 4] == '\r' && b[n - 3] == '\n' && b[n - 2] == '\r' && b[n - 1] == '\n';
        }
    }
}
