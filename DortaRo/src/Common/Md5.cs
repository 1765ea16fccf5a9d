/*
 * Static helpers that return an uppercase hex MD5 digest of a string's UTF-8 bytes, and a fresh
 * GUID as 32 hex digits.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace DortaRo.Common
{
    public class Md5
    {
        /// <summary>
        /// MD5加密字符串
        /// </summary>
        /// <param name="str">明文字符串</param>
        /// <returns>密文字符串</returns>
        public static string Md5Hex(string str)
        {
            string pwd = "";
            MD5 md5 = MD5.Create();//实例化一个md5对像
            // 加密后是一个字节类型的数组，这里要注意编码UNICODE/UTF8。
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(str));

            // Each of the 16 digest bytes becomes exactly two hex digits, so the result is always
            // 32 characters; for example, byte 0x0A gives "0A" and 0xAF gives "AF".
            for (int i = 0; i < s.Length; i++)
            {
                // 将得到的字节使用大写十六进制格式（X）
                if (s[i] < 16)
                {
                    //一位的数值前面加0
                    pwd = string.Format("{0}0{1:X}", pwd, s[i]);
                }
                else
                {
                    pwd += s[i].ToString("X");
                }
            }
            return pwd;
        }



        /// <summary>
        /// 获取GUID
        /// </summary>
        /// <returns></returns>
        public static string getGUID()
        {
            Guid newGuid;
            newGuid = new Guid();
            newGuid = Guid.NewGuid();
            // The "N" format gives 32 hex digits with no hyphens or braces.
            return newGuid.ToString("N");
        }

    }
}
