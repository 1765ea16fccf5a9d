using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Management;

namespace QualeNo
{
    /// <summary>
    /// 本机打印机:列表与设置默认打印机
    /// </summary>
    public class LocalPrinter
    {
        /// <summary>
        /// 本机安装的打印机名称
        /// </summary>
        public static List<string> SelectLocalPrinters()
        {
            List<string> printers = new List<string>();
            try
            {
                foreach (string name in PrinterSettings.InstalledPrinters)
                {
                    printers.Add(name);
                }
            }
            catch (Exception)
            {
            }
            return printers;
        }

        /// <summary>
        /// 把名称相同(不区分大小写)的打印机设为系统默认打印机;找不到或系统不支持时不做任何事
        /// </summary>
        public static bool SetDefaultPrinter(string printerName)
        {
            if (string.IsNullOrEmpty(printerName))
            {
                return false;
            }
            try
            {
                ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");
                foreach (ManagementObject printer in search.Get())
                {
                    if (String.Compare(printer["Name"].ToString(), printerName, true) == 0)
                    {
                        printer.InvokeMethod("SetDefaultPrinter", null);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
