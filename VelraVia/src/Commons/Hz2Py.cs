using System.Text;

namespace VelraVia.Commons
{
    /// <summary>
    /// 汉字转拼音首字母(简拼),按 GB2312 一级汉字的拼音分区取首字母
    /// </summary>
    public class Hz2Py
    {
        // GB2312 一级汉字各首字母区的起始区位码(I、U、V 没有汉字,与下一区相同),最后一个是一级汉字的结束
        private static readonly int[] areaCode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896,
            50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481, 55290 };

        /// <summary>
        /// 取字符串的简拼:汉字取拼音首字母(大写),字母转大写,其他字符原样保留
        /// </summary>
        public static string GetStringSpellCode(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            StringBuilder result = new StringBuilder();
            foreach (char c in text)
            {
                result.Append(GetCharSpellCode(c));
            }
            return result.ToString();
        }

        private static char GetCharSpellCode(char c)
        {
            if (c < 0x80)
                return char.ToUpperInvariant(c);
            byte[] bytes = Encoding.GetEncoding("gb2312").GetBytes(c.ToString());
            if (bytes.Length < 2)
                return c;
            int code = bytes[0] * 256 + bytes[1];
            for (int i = 0; i < 26; i++)
            {
                if (code >= areaCode[i] && code < areaCode[i + 1])
                    return (char)('A' + i);
            }
            return c;
        }
    }
}
