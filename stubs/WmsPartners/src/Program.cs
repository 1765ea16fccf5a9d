// Stand-in for the warehouse/logistics partners of WareHouse's WMS form: starts every partner stand-in.
using System;
using System.Collections.Generic;
using System.Threading;

namespace WmsPartners
{
    /// <summary>
    /// mono WmsPartners.exe [-base 8901]: starts every partner stand-in on its port (base + offset, see Ports)
    /// and runs until killed. GET http://127.0.0.1:&lt;port&gt;/_state shows a partner's state.
    /// </summary>
    public static class Program
    {
        /// <summary>Partner name → port offset from the base port 8901.</summary>
        public static readonly string[] Ports = { "发网", "京东", "物流宝", "科捷", "富勒", "伊藤忠", "厚德宝", "酷武新", "EMS", "标杆物流", "百世" };

        public static int Main(string[] args)
        {
            int basePort = 8901;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "-base") basePort = int.Parse(args[i + 1]);
            }
            foreach (IStoppable p in StartAll(basePort))
            {
            }
            Console.WriteLine("warehouse partner stand-ins running on 127.0.0.1:{0}-{1}", basePort, basePort + Ports.Length - 1);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>Creates and starts every partner stand-in.</summary>
        public static List<IStoppable> StartAll(int basePort)
        {
            List<IStoppable> all = new List<IStoppable>();
            foreach (string name in Ports)
            {
                IStoppable p = Create(name);
                if (p == null) continue;
                p.Start(basePort + Array.IndexOf(Ports, name));
                Console.WriteLine("{0} on port {1}", name, basePort + Array.IndexOf(Ports, name));
                all.Add(p);
            }
            return all;
        }

        public static IStoppable Create(string name)
        {
            switch (name)
            {
                case "发网": return new FaWang();
                case "富勒": return new MivoRa();
                case "伊藤忠": return new Itochu();
                case "京东": return new JdWms();
                case "酷武新": return new KuWuNew();
                case "物流宝": return new Wlb();
                case "厚德宝": return new Renvivo();
                case "EMS": return new Ems();
                case "科捷": return new FenroLio();
                case "标杆物流": return new BmlQuery();
                case "百世": return new Baishi();
            }
            return null;
        }
    }

    public interface IStoppable
    {
        string Name { get; }
        int Port { get; }
        void Start(int port);
        void Stop();
        void Reset();
    }
}
