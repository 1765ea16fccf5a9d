// Stand-in for the 1688 open platform gateway: command line start of Server1688.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;

namespace Api1688
{
    static class Program
    {
        /// <summary>
        /// Api1688.exe [-port 8721] [-data seed.json]: serves http://127.0.0.1:port/openapi/ until Ctrl+C, holding the
        /// state of the seed file (apps, orders, offers, logistics companies) in memory; GET /_state shows it, PUT /_state replaces it.
        /// In the seed, "{now-26h}" or "{now+2d}" stands for that time from now.
        /// </summary>
        static void Main(string[] args)
        {
            int port = 8721;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-port") port = int.Parse(args[i + 1]);
                else if (args[i] == "-data") data = args[i + 1];
            }
            State1688 state = data == null ? new State1688() : JsonConvert.DeserializeObject<State1688>(Regex.Replace(File.ReadAllText(data),
                @"\{now([+-]\d+)([hd])\}", m => DateTime.Now.Add(m.Groups[2].Value == "h" ? TimeSpan.FromHours(int.Parse(m.Groups[1].Value)) : TimeSpan.FromDays(int.Parse(m.Groups[1].Value)))
                    .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
            Server1688 server = new Server1688(port, state);
            server.Start();
            Console.WriteLine("1688 stand-in on http://127.0.0.1:{0}/openapi/ (GET/PUT /_state)", port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
