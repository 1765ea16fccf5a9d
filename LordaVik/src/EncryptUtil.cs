using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace LordaVik
{
    /// <summary>
    /// 京东路由签名: MD5(app_secret + 排好序的 key+value + app_secret), 大写十六进制.
    /// The business text comes in already joined ("360buy_param_json{...}"); its key sorts before
    /// every letter, so it leads the signed text.
    /// </summary>
    public class EncryptUtil
    {
        /// <summary>
        /// 签名 (带 format=json)
        /// </summary>
        public static string Signature(string param_json, string method, string timestamp, string access_token, string app_key, string app_secret)
        {
            return Sign(param_json, method, timestamp, access_token, app_key, app_secret, true);
        }

        /// <summary>
        /// 签名 (不带 format, 用于不传 format 的请求)
        /// </summary>
        public static string SignatureNO(string param_json, string method, string timestamp, string access_token, string app_key, string app_secret)
        {
            return Sign(param_json, method, timestamp, access_token, app_key, app_secret, false);
        }

        private static string Sign(string param_json, string method, string timestamp, string access_token, string app_key, string app_secret, bool withFormat)
        {
            SortedDictionary<string, string> dic = new SortedDictionary<string, string>(StringComparer.Ordinal);
            dic["access_token"] = access_token;
            dic["app_key"] = app_key;
            dic["method"] = method;
            dic["timestamp"] = timestamp;
            dic["v"] = "2.0";
            if (withFormat)
            {
                dic["format"] = "json";
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(app_secret);
            sb.Append(param_json);
            foreach (KeyValuePair<string, string> item in dic)
            {
                sb.Append(item.Key).Append(item.Value);
            }
            sb.Append(app_secret);
            return Md5Hex(sb.ToString());
        }

        private static string Md5Hex(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in bytes)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
