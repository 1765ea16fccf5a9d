using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using wfp.Server;

namespace TALVENO.Helper
{
    /// <summary>
    /// 提示框与本机地址信息
    /// </summary>
    public class MyHelper
    {
        /// <summary>
        /// 提示框:type 为"提示""错误""停止""问号",决定图标
        /// </summary>
        public static void ShowMessage(string title, string text, string type)
        {
            MessageBoxIcon icon;
            switch (type)
            {
                case "错误":
                case "停止":
                    icon = MessageBoxIcon.Hand;
                    break;
                case "问号":
                    icon = MessageBoxIcon.Question;
                    break;
                default:
                    icon = MessageBoxIcon.Asterisk;
                    break;
            }
            MessageBox.Show(text, title, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// 本机第一个IPv4地址(没有则为空)
        /// </summary>
        public static string SelectLocalIP()
        {
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip))
                {
                    return ip.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// 本机全部地址
        /// </summary>
        public static string SelectPublicIp()
        {
            return WFPWS_DataSource.GetAddressList();
        }

        public static string SelectHostName()
        {
            return Dns.GetHostName();
        }
    }
}
