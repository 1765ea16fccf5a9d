using System.Net;
using System.Net.Sockets;
using wfp.Server;

namespace QualeNo
{
    /// <summary>
    /// 本机地址信息:随打印标记一起上传,标明是哪台电脑操作的
    /// </summary>
    public class GetPublicIP
    {
        /// <summary>
        /// 本机第一个IPv4地址(没有则为空)
        /// </summary>
        public string SelectHostIP()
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
        public static string SelectNetIP()
        {
            return WFPWS_DataSource.GetAddressList();
        }
    }
}
