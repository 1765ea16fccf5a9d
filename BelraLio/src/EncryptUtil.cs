/*
 * Produces request signatures: Signature sorts the parameters by key, joins each key directly to
 * its value, appends the secret and passes the string to GetStrMd5, which returns the lowercase
 * hex MD5 digest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace BelraLio
{
    public class EncryptUtil
    {
        //签名算法
        public static string Signature(IDictionary<string, string> @params, string secrets, string signName)
        {
            string result = null;
            if (@params == null)
            {
                return result;
            }
            string secret = secrets;
            // The signature entry is removed from the caller's own dictionary so an earlier
            // signature never enters the hash; the passed dictionary stays changed afterwards.
            @params.Remove(signName);
            // SortedList orders keys with the default string comparer, so the result does not
            // depend on the caller's insertion order.
            IDictionary<string, string> sortedParams = new SortedList<string, string>();
            foreach (KeyValuePair<string, string> param in @params)
            {
                sortedParams.Add(param.Key, param.Value);
            }

            IEnumerator<string> iterator = sortedParams.Keys.GetEnumerator();
            StringBuilder sb = new StringBuilder();
            while (iterator.MoveNext())
            {
                string name = iterator.Current;
                string value = sortedParams[name];
                // Example: {b:2, a:1} with secret s yields the string "a1b2s" before hashing.
                sb.Append(name).Append(value);
            }
            sb.Append(secret);
            try
            {
                result = GetStrMd5(sb.ToString());
            }
            catch (Exception)
            {
                // Any failure while hashing is rethrown as a plain exception, and the original
                // exception is not kept.
                throw new Exception("sign error !");
            }
            return result;
        }

        public static string GetStrMd5(string ConvertString)
        {
            string md5Result = "";

            //获取MD5值
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
            //计算指定Byte型数据的哈希值
            string t2 = BitConverter.ToString(md5Hasher.ComputeHash(Encoding.Default.GetBytes(ConvertString)));
            // BitConverter yields uppercase pairs joined by dashes; removing the dashes and
            // lowering the case gives 32 lowercase hex characters, and Encoding.Default makes the
            // bytes for non-ASCII text depend on runtime and system settings.
            t2 = t2.Replace("-", ""); 

            md5Result = t2.ToLower();
            return md5Result;
        }


    }
}
