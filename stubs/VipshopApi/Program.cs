// Stand-in for the Vipshop JIT supplier API: command line start of ServerVipshop.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;

namespace VipshopApi
{
    static class Program
    {
        /// <summary>
        /// VipshopApi.exe [-port 8763] [-data seed.json]: serves http://127.0.0.1:port/api/scm/<method>.php until Ctrl+C, holding the
        /// state of the seed file (suppliers, orders, carriers) in memory; GET /_state shows it, PUT /_state replaces it.
        /// In the seed, "{now-26h}" or "{now+2d}" stands for that time from now.
        /// </summary>
        static void Main(string[] args)
        {
            int port = 8763;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-port") port = int.Parse(args[i + 1]);
                else if (args[i] == "-data") data = args[i + 1];
            }
            StateVipshop state = data == null ? new StateVipshop() : JsonConvert.DeserializeObject<StateVipshop>(Regex.Replace(File.ReadAllText(data),
                @"\{now([+-]\d+)([hd])\}", m => DateTime.Now.Add(m.Groups[2].Value == "h" ? TimeSpan.FromHours(int.Parse(m.Groups[1].Value)) : TimeSpan.FromDays(int.Parse(m.Groups[1].Value)))
                    .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
            ServerVipshop server = new ServerVipshop(port, state);
            server.Start();
            Console.WriteLine("Vipshop stand-in on http://127.0.0.1:{0}/api/scm/<method>.php (GET/PUT /_state)", port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
