/*
 * Encrypts and decrypts strings with Rijndael in CBC mode and zero padding, using the UTF-8 bytes
 * of one class-wide key string as both the key and the IV, and returns ciphertext as Base64. The
 * static pair works only when connCode is exactly "sqlconnection" and returns an empty string
 * otherwise; the instance DecryptConnection decrypts without that check, using the same key.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace WFPPublic
{
	public class EncryptConf
	{
		/// <summary>
		/// Its UTF-8 bytes serve as both key and IV; the default 128-bit block needs a 16-byte IV,
		/// so the string must encode to exactly 16 bytes. Changing it makes existing ciphertexts
		/// unreadable.
		/// </summary>
		private static string key = "YOUR-16-CHAR-KEY";

        /// <summary>
        /// The connCode comparison is exact and case-sensitive.
        /// </summary>
        public static string EncryptConnection(string connCode, string original)
        {
            return connCode == "sqlconnection" ? encrypt(original, key, key) : string.Empty;
        }

        public static string DecryptConnection(string connCode, string encrypted)
        {
            return connCode == "sqlconnection" ? decrypt(encrypted, key, key) : string.Empty;
        }

        public string DecryptConnection(string encrypted)
        {
            return decrypt(encrypted);
        }

        private static string encrypt(string toEncrypt, string key, string iv)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] ivArray = Encoding.UTF8.GetBytes(iv);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.IV = ivArray;
            rDel.Mode = CipherMode.CBC;
            // Zero padding fills the last block, so the ciphertext is always a multiple of 16
            // bytes; input already of that length gets no extra block.
            rDel.Padding = PaddingMode.Zeros;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        private static string decrypt(string toDecrypt, string key, string iv)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] ivArray = Encoding.UTF8.GetBytes(iv);
            // Throws FormatException if the text is not valid Base64.
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.IV = ivArray;
            rDel.Mode = CipherMode.CBC;
            rDel.Padding = PaddingMode.Zeros;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            
            return Encoding.UTF8.GetString(resultArray);
        }

        private static string decrypt(string toDecrypt)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] ivArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.IV = ivArray;
            rDel.Mode = CipherMode.CBC;
            rDel.Padding = PaddingMode.Zeros;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Encoding.UTF8.GetString(resultArray);
        }
	}
}
