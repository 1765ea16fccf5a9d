/*
 * Builds an MD5 request signature. The parameter values are concatenated in key order and the sign
 * name is appended. The result is hashed into a 32-character uppercase hex string, which Check
 * adds back to the request under that same sign name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PrisaRo
{
    class EncryptUtil
    {
        /// <summary>
        /// MD5签名算法
        /// </summary>
        /// <param name="params"></param>
        /// <param name="token"></param>
        /// <param name="signName"></param>
        /// <returns></returns>
        public static string Signature(IDictionary<string, string> @params, string token, String signName)
        {
            string result = null;
            if (@params == null)
            {
                // A null dictionary gives a null signature instead of an exception.
                return result;
            }
            // Removing the sign entry from the caller's own dictionary keeps a previous signature
            // out of the new hash. Signing the same dictionary again therefore gives the same
            // value.
            if (!string.IsNullOrEmpty(signName))
                @params.Remove(signName);
            // The sorted copy fixes the order of the values, whatever the input dictionary's order
            // is.
            IDictionary<String, String> sortedParams = new SortedList<String, String>();
            foreach (KeyValuePair<String, String> kp in @params)
            {
                sortedParams.Add(kp.Key, kp.Value);
            }
            IEnumerator<String> iter = sortedParams.Keys.GetEnumerator();
            StringBuilder query = new StringBuilder();
            while (iter.MoveNext())
            {
                String key = (String)iter.Current;
                String value = sortedParams[key];
                // Only values are joined; keys add nothing. For example, {b:"2", a:"1"} with sign
                // name "ac" hashes the string "12ac".
                query.Append(value);
            }
            try
            {
                query.Append(signName);
                result = Md5Hex(query.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("sign error !");
            }
            return result;
        }

        public static string Md5Hex(String str)
        {
            string sign = "";
            MD5 md5 = MD5.Create();
            byte[] encryptStr = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            for(int i = 0; i < encryptStr.Length; i++)
            {
                // ToString("X") on a byte gives no leading zero, so 10 would become "A". Padding
                // it to "0A" keeps every byte at two characters, which makes the result 32
                // characters long.
                if (encryptStr[i]<16)//小于16转为16进制只有一位，所以前面加0
                {
                    sign = sign + "0"+ encryptStr[i].ToString("X");//转为16进制
                }
                else
                {
                    sign = sign + encryptStr[i].ToString("X");//转为16进制
                }
               
            }
            return sign;
        }
    }
}
