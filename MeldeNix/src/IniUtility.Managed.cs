// Also built into VelraVia.dll (VelraVia.csproj links this file and defines VELRAVIA): the same reader completes
// each folder's own partial IniUtility.
#if VELRAVIA
namespace VelraVia.Commons
#else
namespace MeldeNix
#endif
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// 托管实现的 INI 读写(与 kernel32 的 WritePrivateProfileString/GetPrivateProfileString 同样的参数与返回)
    /// </summary>
    public partial class IniUtility
    {
        private static bool WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            try
            {
                List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath, Encoding.Default)) : new List<string>();
                int start = FindSection(lines, section);
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + val);
                }
                else
                {
                    int end = start + 1;
                    while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                        end++;
                    int at = FindKey(lines, start + 1, end, key);
                    if (at >= 0)
                        lines[at] = key + "=" + val;
                    else
                        lines.Insert(end, key + "=" + val);
                }
                File.WriteAllLines(filePath, lines.ToArray(), Encoding.Default);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string value = def ?? "";
            try
            {
                if (File.Exists(filePath))
                {
                    List<string> lines = new List<string>(File.ReadAllLines(filePath, Encoding.Default));
                    int start = FindSection(lines, section);
                    if (start >= 0)
                    {
                        int end = start + 1;
                        while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                            end++;
                        int at = FindKey(lines, start + 1, end, key);
                        if (at >= 0)
                            value = lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
                    }
                }
            }
            catch
            {
            }
            if (value.Length > size - 1)
                value = value.Substring(0, size - 1);
            retVal.Length = 0;
            retVal.Append(value);
            return value.Length;
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (string.Equals(lines[i].Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static int FindKey(List<string> lines, int from, int to, string key)
        {
            for (int i = from; i < to; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
