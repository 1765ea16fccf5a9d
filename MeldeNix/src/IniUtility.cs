/*
 * Reads and writes keyed values in sections of an INI-style file. An instance is bound to one file
 * path, while the static overloads either take a path or fall back to the shared DefaultPath. Each
 * read passes an empty default and a fixed buffer size to GetPrivateProfileString and returns the
 * buffer's text. Each write forwards to WritePrivateProfileString.
 */
namespace MeldeNix
{
    using System.Runtime.InteropServices;
    using System.Text;

    public partial class IniUtility
    {
        /// <summary>
        /// Shared by the path-less static Read and Write overloads. It stays null until assigned,
        /// and nothing here checks it before use.
        /// </summary>
        private static string _DefaultPath;
        /// <summary>
        /// Set only by the constructor and used by WriteValue and ReadValue, independent of
        /// DefaultPath.
        /// </summary>
        private string _FilePath;

        // WritePrivateProfileString/GetPrivateProfileString: managed in IniUtility.Managed.cs (kernel32 is not there under Mono)
     

        public static string DefaultPath
        {
            get
            {
                return _DefaultPath;
            }
            set
            {
                _DefaultPath = value;
            }
        }

        public IniUtility(string iniPath)
        {
            this._FilePath = iniPath;
        }

        public void WriteValue(string Section, string Key, string value)
        {
            WritePrivateProfileString(Section, Key, value, this._FilePath);
        }

        public string ReadValue(string section, string key)
        {
            // Capacity 0xff (255) matches the size passed on the next line as the read limit; the
            // static reads use 250 instead.
            StringBuilder builder = new StringBuilder(0xff);
            // The empty default makes a missing key come back as an empty string.
            int num = GetPrivateProfileString(section, key, "", builder, 0xff, this._FilePath);
            return builder.ToString();
        }

        public static bool Write(string Section, string Key, string value, string filePath)
        {
            return WritePrivateProfileString(Section, Key, value, filePath);
        }

        public static string Read(string section, string key, string filePath)
        {
            StringBuilder builder = new StringBuilder(250);
            int num = GetPrivateProfileString(section, key, "", builder, 250, filePath);
            return builder.ToString();
        }

        /// <summary>
        /// 使用默认路径取值
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Read(string section, string key)
        {
            StringBuilder builder = new StringBuilder(250);
            // Uses whatever DefaultPath was last assigned, so two calls can read different files.
            int num = GetPrivateProfileString(section, key, "", builder, 250, DefaultPath);
            return builder.ToString();
        }


        /// <summary>
        /// 使用默认路径赋值
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Write(string Section, string Key, string value)
        {
            // The result from WritePrivateProfileString is passed through unchanged, unlike
            // WriteValue, which discards it.
            return WritePrivateProfileString(Section, Key, value, DefaultPath);
        }
    }
}
