/*
 * Hashes text with MD5 and returns the 16-byte digest in one of several text forms: Base64, Base64
 * with plus signs percent-escaped, 32-character lowercase hex, or a 29-character token cut from
 * the hex digest of a joined string. Every method is static, builds its own MD5 provider per call,
 * and none calls another.
 */
using System;

namespace MeldeNix
{
    /// <summary>
    /// 信息加密类
    /// </summary>
    public class Encryption
    {
        /// <summary>
        /// 进行base64_md5加密　
        /// </summary>
        /// <param name="toVerifyText"></param>
        /// <returns></returns>
        public static string Md5Base64(string toVerifyText, string encode)
        {
            // Stays empty when the encoding name is unknown or the text is null, because the catch
            // below swallows the exception and this initial value is returned.
            string md5_base64_Result = "";
            System.Security.Cryptography.MD5 md5 = null;
            try
            {
                md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] md5_result = md5.ComputeHash(System.Text.Encoding.GetEncoding(encode).GetBytes(toVerifyText));
                // The 16-byte digest becomes 24 Base64 characters, the last two being '=' padding.
                md5_base64_Result = Convert.ToBase64String(md5_result);
                // Percent-escapes each '+' as '%2B', as in URL encoding, which lengthens the
                // result by two characters per plus sign.
                md5_base64_Result = md5_base64_Result.Replace("+", "%2B");
                md5_base64_Result = md5_base64_Result.Replace("&", "%26");
            }
            catch
            {
            }
            return md5_base64_Result;
        }
        /// <summary>
        /// 进行base64_md5加密　
        /// </summary>
        /// <param name="toVerifyText"></param>
        /// <returns></returns>
        public static string Md5Base64_HTKY(string toVerifyText, string encode)
        {
            string md5_base64_Result = "";
            System.Security.Cryptography.MD5 md5 = null;
            try
            {
                md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] md5_result = md5.ComputeHash(System.Text.Encoding.GetEncoding(encode).GetBytes(toVerifyText));
                // Same steps as Md5Base64 but the plain 24-character Base64 digest is returned
                // without escaping.
                md5_base64_Result = Convert.ToBase64String(md5_result);
            }
            catch
            {
            }
            return md5_base64_Result;
        }

        public static string MD5Encrypt(string pass)
        {
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Hashes the bytes of Encoding.Default, while MD5 below uses UTF-8, so the two agree
            // on ASCII text but can differ on other characters where Default is not UTF-8.
            byte[] md5Data = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(pass));
            // BitConverter gives dash-separated uppercase pairs such as 'AB-CD-...'; removing the
            // dashes and lowering the case yields 32 lowercase hex characters.
            return System.BitConverter.ToString(md5Data).Replace("-", "").ToLower();
        }

        public static string MD5(string context)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] md5data = System.Text.Encoding.UTF8.GetBytes(context);
            return System.BitConverter.ToString(md5.ComputeHash(md5data)).Replace("-", string.Empty).ToLower();
        }
        /// <summary>
        /// 根据系统要求返回标准Token验证
        /// </summary>
        /// <param name="clientFlag">客户端标识</param>
        /// <param name="password">授权码</param>
        /// <param name="signature">数字签名</param>
        /// <param name="context">报文体内容（不含Body标签）</param>
        /// <returns></returns>
        public static string GetVerifyData(string clientFlag, string password, string signature, string context)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            string prefix_code = "0000";
            string suffix_code = "0000";

            // The fields are joined in this fixed order; changing the order or the padding changes
            // the digest and so the token.
            string strVerifyContext = prefix_code + clientFlag + context + password + signature + suffix_code;
            byte[] md5data = System.Text.Encoding.UTF8.GetBytes(strVerifyContext);
            string md5val = System.BitConverter.ToString(md5.ComputeHash(md5data)).Replace("-", string.Empty).ToLower(); 
            

            // Keeps hex characters 7 through 27 of the 32-character digest, so the token is always
            // 4 + 21 + 4 = 29 characters long.
            string str = prefix_code + md5val.Substring(7, 21) + suffix_code;

            return str;
        }
    }
}
