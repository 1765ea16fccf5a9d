// Stand-in for the WFP application server: program start and settings.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace WFPServer
{
    /// <summary>
    /// Settings from WFPServer.exe.config (appSettings), overridden by the command line
    /// (-port N, -files DIR, -host H).
    /// </summary>
    public class ServerConfig
    {
        public string Host = "127.0.0.1";
        public int Port = 8700;
        public string ConnectionString;
        public string FileStore;
        public string BindingName = "WFPWS_DataSourceSoap";
        public string BindingNamespace = "http://centaur.cn/";

        public static ServerConfig Load(string[] args)
        {
            ServerConfig cfg = new ServerConfig();
            var app = ConfigurationManager.AppSettings;
            cfg.Host = app["Host"] ?? cfg.Host;
            if (!string.IsNullOrEmpty(app["Port"])) cfg.Port = int.Parse(app["Port"]);
            cfg.ConnectionString = app["ConnectionString"]
                ?? "Server=127.0.0.1;Port=3306;User ID=erp;Password=erp;Database=wfpserver;SslMode=None;AllowPublicKeyRetrieval=true;CharSet=utf8mb4;AllowUserVariables=true;ConvertZeroDateTime=true";
            cfg.FileStore = app["FileStore"] ?? "wfpfiles";
            cfg.BindingName = app["BindingName"] ?? cfg.BindingName;
            cfg.BindingNamespace = app["BindingNamespace"] ?? cfg.BindingNamespace;
            for (int i = 0; args != null && i + 1 < args.Length; i += 2)
            {
                switch (args[i].TrimStart('-').ToLowerInvariant())
                {
                    case "port": cfg.Port = int.Parse(args[i + 1]); break;
                    case "files": cfg.FileStore = args[i + 1]; break;
                    case "host": cfg.Host = args[i + 1]; break;
                    default: throw new ArgumentException("未知参数：" + args[i]);
                }
            }
            if (!Path.IsPathRooted(cfg.FileStore))
            {
                cfg.FileStore = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cfg.FileStore);
            }
            return cfg;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerConfig cfg;
            try
            {
                cfg = ServerConfig.Load(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: mono WFPServer.exe [-port 8700] [-files DIR] [-host 127.0.0.1]");
                return 2;
            }
            ServerHost host = new ServerHost(cfg);
            host.Start();
            Console.WriteLine("WFPServer listening on http://{0}:{1}/WFPWS_DataSource.asmx, files in {2}", cfg.Host, cfg.Port, cfg.FileStore);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            host.Stop();
            return 0;
        }
    }
}
