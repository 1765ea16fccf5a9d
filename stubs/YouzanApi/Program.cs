// Stand-in for the Youzan open API: command line start of ServerYouzan.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;

namespace YouzanApi
{
    static class Program
    {
        /// <summary>
        /// YouzanApi.exe [-port 8761] [-data seed.json]: serves http://127.0.0.1:port/api/entry until Ctrl+C, holding the
        /// state of the seed file (apps, trades, couriers) in memory; GET /_state shows it, PUT /_state replaces it.
        /// In the seed, "{now-26h}" or "{now+2d}" stands for that time from now.
        /// </summary>
        static void Main(string[] args)
        {
            int port = 8761;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-port") port = int.Parse(args[i + 1]);
                else if (args[i] == "-data") data = args[i + 1];
            }
            StateYouzan state = data == null ? new StateYouzan() : JsonConvert.DeserializeObject<StateYouzan>(Regex.Replace(File.ReadAllText(data),
                @"\{now([+-]\d+)([hd])\}", m => DateTime.Now.Add(m.Groups[2].Value == "h" ? TimeSpan.FromHours(int.Parse(m.Groups[1].Value)) : TimeSpan.FromDays(int.Parse(m.Groups[1].Value)))
                    .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
            ServerYouzan server = new ServerYouzan(port, state);
            server.Start();
            Console.WriteLine("Youzan stand-in on http://127.0.0.1:{0}/api/entry (GET/PUT /_state)", port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
