using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using DortaRo;

namespace DortaRoHost
{
    /// <summary>
    /// Host of the order-sync engine. Without arguments it runs as the service: every job type of
    /// 主体功能表 for every shop set to run, with a message loop for the engine's guard timer.
    /// "DortaRoHost.exe 同步订单" runs that one job type at a console until the process is ended.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string version = ConfigurationManager.AppSettings["version"] ?? "0";
            BaseExcute excute = new BaseExcute();
            excute.EventLog = new EventLog("Application", ".", "DortaRo");
            excute.ConfigPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            SysInfo.Version = version;

            if (args.Length > 0)
            {
                Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} 开始执行 (Ctrl+C 结束)", DateTime.Now, args[0]);
                excute.ExcuteSingleOp(args[0], "1", "0", version);
                return;
            }

            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} 服务启动", DateTime.Now);
            excute.ExcuteAllOp("1", "1", version);
            Application.Run();
        }
    }
}
