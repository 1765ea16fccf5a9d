/*
 * Shows a login dialog and runs the main form only if the dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace PelnoTix
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both rendering settings must come before the first window is created, which here is
            // the login dialog.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // 先登录(服务器地址取配置文件 appSettings WFPServerUrl),成功后打开主窗体
            if (new TALVENO.Helper.UserLoginForm("订单验货").ShowDialog() != DialogResult.OK) return;
            Application.Run(new OrderInspectionMainForm());
        }
    }
}
