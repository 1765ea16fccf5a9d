/*
 * Starts the application by showing the login form and opens the main MDI window only once login
 * has succeeded.
 */
namespace wfp
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // 先登录（服务器地址取配置文件 appSettings WFPServerUrl），登录成功后打开主窗口。
            FormLogin login = new FormLogin();
            Application.Run(login);
            // Any other way of closing the login form ends the program without opening the main
            // window.
            if (login.DialogResult == DialogResult.OK)
            {
                Application.Run(new MDIForm());
            }
        }
    }
}
