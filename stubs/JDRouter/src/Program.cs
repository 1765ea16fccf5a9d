// Stand-in for the JD (京东) open-platform router: command line of the server (see RouterServer).
using System;
using System.IO;
using System.Threading;

namespace JDRouter
{
    static class Program
    {
        /// <summary>JDRouter.exe [-port 8740] [-data JDRouter.seed.json]: serves until ended (Ctrl+C).</summary>
        static void Main(string[] args)
        {
            int port = 8740;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JDRouter.seed.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-port") port = int.Parse(args[i + 1]);
                else if (args[i] == "-data") data = args[i + 1];
            }
            RouterServer server = new RouterServer(port, RouterServer.Load(data));
            server.Start();
            Console.WriteLine("JD router stand-in: http://127.0.0.1:{0}/routerjson (state: GET /state), data {1}", port, data);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
