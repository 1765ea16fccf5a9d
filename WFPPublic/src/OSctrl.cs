using System;
using System.Management;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace WFPPublic
{
    /// <summary>
    /// 本机信息(IP、硬盘、CPU、内存、插件版本)。取不到时返回空串。
    /// </summary>
    public static class OSctrl
    {
        /// <summary>
        /// 本机对外的 IPv4 地址(第一个非回环地址)
        /// </summary>
        public static string GetWebIPaddress()
        {
            try
            {
                foreach (IPAddress address in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address))
                    {
                        return address.ToString();
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// 第一块硬盘的序列号
        /// </summary>
        public static string GetHardDiskID()
        {
            return wmiValue("SELECT SerialNumber FROM Win32_PhysicalMedia", "SerialNumber");
        }

        /// <summary>
        /// CPU 名称
        /// </summary>
        public static string GetCpuName()
        {
            return wmiValue("SELECT Name FROM Win32_Processor", "Name");
        }

        /// <summary>
        /// 物理内存大小(MB)
        /// </summary>
        public static string GetMemorySize()
        {
            string bytes = wmiValue("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem", "TotalPhysicalMemory");
            long size;
            if (long.TryParse(bytes, out size))
            {
                return (size / 1024 / 1024).ToString() + "MB";
            }
            return bytes;
        }

        /// <summary>
        /// Flash 插件版本
        /// </summary>
        public static string GetFlashVer()
        {
            return registryValue(@"SOFTWARE\Macromedia\FlashPlayer", "CurrentVersion");
        }

        /// <summary>
        /// IE 版本
        /// </summary>
        public static string GetIExplorerVer()
        {
            string ver = registryValue(@"SOFTWARE\Microsoft\Internet Explorer", "svcVersion");
            if (string.IsNullOrEmpty(ver))
            {
                ver = registryValue(@"SOFTWARE\Microsoft\Internet Explorer", "Version");
            }
            return ver;
        }

        private static string wmiValue(string query, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        object value = mo[property];
                        if (value != null && !string.IsNullOrEmpty(value.ToString().Trim()))
                        {
                            return value.ToString().Trim();
                        }
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        private static string registryValue(string keyName, string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        object value = key.GetValue(valueName);
                        if (value != null)
                        {
                            return value.ToString();
                        }
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
