// Stand-in for the courier waybill APIs: command line start of the courier servers.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Couriers
{
    static class Program
    {
        /// <summary>Every courier server this program can start, by name (Couriers2's couriers add theirs here).</summary>
        public static readonly Dictionary<string, Func<CourierServer>> All = new Dictionary<string, Func<CourierServer>>(StringComparer.OrdinalIgnoreCase)
        {
            { "EMS", () => new EmsServer() },
            { "SF", () => new SfServer() },
            { "STO", () => new StoServer() },
            { "YTO", () => new YtoServer() },
            { "ZJS", () => new ZjsServer() },
        };

        /// <summary>
        /// Couriers.exe [NAME ...]: starts the named courier servers (all when none is named) on 127.0.0.1 and runs
        /// until Ctrl+C. GET http://127.0.0.1:port/ shows a server's numbers handed out and orders recorded.
        /// </summary>
        static int Main(string[] args)
        {
            List<CourierServer> servers = new List<CourierServer>();
            foreach (string name in args.Length > 0 ? args : new List<string>(All.Keys).ToArray())
            {
                Func<CourierServer> make;
                if (!All.TryGetValue(name, out make))
                {
                    Console.Error.WriteLine("unknown courier {0}; known: {1}", name, string.Join(", ", All.Keys));
                    return 1;
                }
                CourierServer s = make();
                s.Start();
                servers.Add(s);
                Console.WriteLine("{0} stand-in on http://127.0.0.1:{1}/", s.Name, s.Port);
            }
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            foreach (CourierServer s in servers) s.Stop();
            return 0;
        }
    }
}
