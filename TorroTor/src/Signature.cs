/*
 * Builds a request signature: the URL path is followed by each parameter name and value, sorted by
 * SignComparer, and the whole string is HMAC-SHA1 signed with the secret key and returned as
 * uppercase hex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Collections;

namespace TorroTor {
    public class Signature {
        //1 根据请求url、props以及secretKey计算签名
        public static string GetSignature(string urlPath, Dictionary<string, string> @params, string secretKey, string encoding) {
            return HMAC_SHA1(urlPath + GetParamStr(@params), secretKey, encoding);
        }

        //2 把参数值的所有键值对 name 和 value拼接成字符串 A
        public static string GetParamStr(Dictionary<string, string> @params) {
            // Pairs are joined with no separator, so {b:2, a:1} becomes "a1b2" when the comparer
            // puts a first.
            SortedDictionary<string, string> dic = GetSortDic(@params);
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in dic) {
                query.Append(kv.Key)
                     .Append(kv.Value);
            }
            return query.ToString();
        }
        
        public static SortedDictionary<string, string> GetSortDic(IDictionary<string, string> @params) {
            SortedDictionary<string, string> dic = new SortedDictionary<string, string>(SignComparer.Instance);
            foreach (KeyValuePair<string, string> kv in @params) {
                // SortedDictionary.Add throws when two keys compare equal under SignComparer, so
                // duplicates fail instead of overwriting.
                dic.Add(kv.Key, kv.Value);
            }
            return dic;
        }

        //3 使用HMAC_SHA1
        public static string HMAC_SHA1(string source, string secretKey, string encoding) {
            if (string.IsNullOrEmpty(encoding))
                encoding = "utf-8";
            HMACSHA1 hmac = new HMACSHA1();
            hmac.Key = Encoding.GetEncoding(encoding).GetBytes(secretKey);
            byte[] rusult = hmac.ComputeHash(Encoding.GetEncoding(encoding).GetBytes(source));
            // Dashes are removed and the text uppercased, so bytes 0x0A,0xFF give "0AFF", and a
            // 20-byte MAC gives 40 characters.
            return BitConverter.ToString(rusult).Replace("-", string.Empty).ToUpper();
        }
    }
}
