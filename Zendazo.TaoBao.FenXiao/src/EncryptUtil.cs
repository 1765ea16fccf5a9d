/*
 * Provides three independent helpers: signing of API request parameters, AES encryption and
 * decryption of text with a key string, and uppercase MD5 hex hashing. Signature adds fixed
 * protocol parameters to the caller's dictionary, orders all pairs by key and hashes the
 * secret-wrapped concatenation through Md5Hex. AESEncrypt and AESDecrypt share the static IV in
 * _key1, so bytes produced by one can only be read back by the other with the same key string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Zendazo.TaoBao.FenXiao
{
    public class EncryptUtil
    {
        /// <summary>
        /// Static 16-byte IV shared by both AES methods; 16 bytes matches the Rijndael default
        /// block size, and changing it would make earlier ciphertext unreadable.
        /// </summary>
        static byte[] _key1 = new byte[16];

        /// <summary>
        /// api调用参数加密
        /// </summary>
        /// <param name="params"></param>
        /// <param name="secrets"></param>
        /// <param name="signName"></param>
        /// <returns></returns>
        public static string Signature(IDictionary<string, string> @params, string secrets, string signName)
        {
            if (@params == null)
                return null;

            // The caller's dictionary is changed in place: these four keys overwrite any existing
            // values, stay in it after the call, and are part of the signed text.
            @params["v"] = "2.0";
            @params["format"] = "xml";
            // Local clock time, so two otherwise equal calls made in different seconds give
            // different signs.
            @params["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            @params["sign_method"] = "md5";

            // SortedList orders keys with the default string comparer, and the sign depends on
            // that order. Example with secret S and one extra pair a=1: S a1 formatxml
            // sign_methodmd5 timestamp<now> v2.0 S, joined without spaces.
            IDictionary<string, string> sortedParams = new SortedList<string, string>(@params);
            StringBuilder sb = new StringBuilder(secrets);
            foreach (string key in sortedParams.Keys)
            {
                string value = sortedParams[key];
                sb.Append(key).Append(value);
            }

            sb.Append(secrets);

            try
            {
                return Md5Hex(sb.ToString());
            }
            catch
            {
                throw new Exception("sign error !");
            }
        }

        /// <summary>
        /// AES随机加密 strKey为密钥
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public static byte[] AESEncrypt(string plainText, string strKey)
        {
            SymmetricAlgorithm aes = Rijndael.Create();
            byte[] inputByteArray = Encoding.UTF8.GetBytes(plainText);
            // The key is the UTF-8 bytes of strKey, so their count must be a valid AES key size
            // (16, 24 or 32); a 16-character ASCII string gives a 128-bit key, while other lengths
            // make this setter throw.
            aes.Key = Encoding.UTF8.GetBytes(strKey);
            aes.IV = _key1;
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block, so ms.ToArray must come after it or
            // that block would be missing.
            cs.FlushFinalBlock();
            byte[] cipherBytes = ms.ToArray();
            cs.Close();
            ms.Close();
            return cipherBytes;
        }

        /// <summary>
        /// AES随机解密
        /// </summary>
        /// <param name="cipherText"></param>
        /// <param name="strKey"></param>
        /// <returns></returns>
        public static byte[] AESDecrypt(byte[] cipherText, string strKey)
        {
            SymmetricAlgorithm aes = Rijndael.Create();
            aes.Key = Encoding.UTF8.GetBytes(strKey);
            aes.IV = _key1;
            // Plaintext after padding is removed is never longer than the ciphertext, so a buffer
            // of the ciphertext's length always fits it.
            byte[] cipherBytes = new byte[cipherText.Length];
            MemoryStream ms = new MemoryStream(cipherText);
            CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read);
            // Read until the stream ends, then trim the buffer to the plaintext length.
            int total = 0, read;
            while ((read = cs.Read(cipherBytes, total, cipherBytes.Length - total)) > 0)
                total += read;
            Array.Resize(ref cipherBytes, total);
            cs.Close();
            ms.Close();
            return cipherBytes;
        }

        /// <summary>
        /// 加密方法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Md5Hex(string str)
        {
            string result = "";
            MD5 md5 = MD5.Create();
            byte[] retVal = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            for (int i = 0; i < retVal.Length; i++)
            {
                // Bytes below 16 get a leading zero so every byte takes two characters: 0x0A gives
                // 0A, 0xAB gives AB, and the 16-byte digest becomes 32 uppercase hex characters.
                if (retVal[i] <16)
                {
                    result = string.Format("{0}0{1:X}", result, retVal[i]);
                }
                else
                {
                    result += retVal[i].ToString("X");
                }
            }
            return result;
        }
    }

}
