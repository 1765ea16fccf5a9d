// Stand-in for the vendor relay (中转服务器) and the Taobao TOP router: the console host.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace TaobaoRouter
{
    static class Program
    {
        /// <summary>
        /// TaobaoRouter.exe [-port 8750] [-seed file.json]: listens on http://127.0.0.1:port/ until
        /// the process is ended. The seed file holds the shop's state (default TaobaoRouter.seed.json
        /// beside the exe). GET /state shows the state as it is now. In the seed, "{now-26h}" or
        /// "{now+2d}" stands for that time from now.
        /// </summary>
        static void Main(string[] args)
        {
            int port = 8750;
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaobaoRouter.seed.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-port") port = int.Parse(args[i + 1]);
                else if (args[i] == "-seed") seed = args[i + 1];
            }
            string json = Regex.Replace(File.ReadAllText(seed), @"\{now([+-]\d+)([hd])\}", m => DateTime.Now.Add(m.Groups[2].Value == "h"
                ? TimeSpan.FromHours(int.Parse(m.Groups[1].Value)) : TimeSpan.FromDays(int.Parse(m.Groups[1].Value)))
                .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            using (RouterServer server = new RouterServer(port, json))
            {
                Console.WriteLine("Taobao relay/router stand-in on http://127.0.0.1:{0}/ (seed {1})", port, seed);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
