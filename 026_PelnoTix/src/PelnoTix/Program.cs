using System;
using System.Windows.Forms;

namespace PelnoTix
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ProductWeihtMainForm());
        }
    }
}
