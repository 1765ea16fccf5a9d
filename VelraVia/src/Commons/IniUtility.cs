using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VelraVia.Commons
{
    /// <summary>
    /// The instance methods use the path passed to the constructor; the static Read and Write take
    /// the path on each call.
    /// </summary>
    public partial class IniUtility
    {
        public string filePath;
        public IniUtility(string iniPath)
        {
            filePath = iniPath;
        }
        /// <summary>
        /// 设置INI文件的内容
        /// </summary>
        /// <param name="section">欲设置的片段段名</param>
        /// <param name="key">欲设置的键名</param>
        /// <param name="val">写入的字符串</param>
        // WritePrivateProfileString: managed in IniUtility.Managed.cs (kernel32 is not there under Mono) //写INI
        public void WriteInivalue(string Section, string Key, string value)
        {
            WritePrivateProfileString(Section, Key, value, this.filePath);
        }
        //从INI文件读取值
        /// <summary>
        /// 读取INI文件的内容
        /// </summary>
        /// <param name="section">片段名</param>
        /// <param name="key">键名</param>
        /// <param name="retVal">读取返回的文本信息</param>
        /// <param name="size">文本信息的大小</param>
        /// <param name="filePath">文件名，相对路径</param>
        /// <returns>返回值为0，则操作失败，否则为成功</returns>
        // GetPrivateProfileString: managed in IniUtility.Managed.cs //读INI
        public string ReadInivalue(string Section, string Key)
        {
            // Values longer than 254 characters are cut off, since the buffer size passed is 255
            // including the terminator.
            StringBuilder temp = new StringBuilder(255);
            // The return value, the number of characters copied, is ignored. A missing key and an
            // empty value both give "".
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.filePath);
            return temp.ToString();
        }
        public static bool Write(string Section,string Key,string value,string filePath)
        {
            return WritePrivateProfileString(Section, Key, value, filePath);
        }
        public static string Read(string section, string key,string filePath)
        {
            StringBuilder temp = new StringBuilder(1000);
            // The buffer holds 1000 characters, but only 250 are declared to the API, so reads
            // stop at 249 characters.
            int i = GetPrivateProfileString(section, key, "", temp, 250, filePath);
            return temp.ToString();
        }
    }


}
