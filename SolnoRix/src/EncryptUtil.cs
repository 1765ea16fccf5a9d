/*
 * Builds a signature for a string dictionary: the secret, then each key followed by its value in
 * sorted key order, then the secret again, hashed with MD5 and returned as uppercase hex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;


namespace SolnoRix
{
    class EncryptUtil
    {

        /**
        * 签名
        * @param params map集合
        * @param secret 秘钥
        * @return 签名
        */
        public static String Signature(IDictionary<String, String> @params, String secrets)
        {
            // Copying into a SortedList orders keys with the default string comparer, so the
            // signature does not depend on the caller's enumeration order.
            IDictionary<String, String> sortMap = new SortedList<String, String>();
            foreach (KeyValuePair<String, String> keyValuePair in @params)
            {
                sortMap.Add(keyValuePair.Key,keyValuePair.Value);
            }


            var iterator = sortMap.Keys.GetEnumerator();//得到迭代器,用于迭代
            StringBuilder sb = new StringBuilder();
            sb.Append(secrets);
            String key;
            while (iterator.MoveNext())
            {
                key = (String)iterator.Current;
                string value = (String)@params[key];
                // For secret s and {b=2, a=1} the hashed text is sa1b2s.
                sb.Append(key).Append(value);
            }
            sb.Append(secrets);
            String md5Hex = null;
            try
            {
                md5Hex = Md5Hex(sb.ToString());
            }
            catch (Exception)
            {
                throw new Exception("validateString error !");
            }

            return md5Hex;
        }


        public static String Md5Hex(String str)
        {
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // Encoding.Default decides the bytes, so both sides must use the same encoding to
            // match.
            byte[] result1 = md5.ComputeHash(Encoding.Default.GetBytes(str));
            StringBuilder strbul = new StringBuilder();
            for (int i = 0; i < result1.Length; i++)
            {
                //x2代表2位十六进制
                strbul.Append(result1[i].ToString("x2"));
            }
            // Sixteen digest bytes give 32 hex characters, uppercased here.
            return strbul.ToString().ToUpper();
        }

    }
}
