using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace WellaVik
{
    /// <summary>
    /// Signature of the open API, and the texts of its error codes and the ids of its couriers.
    /// </summary>
    public class EncryptUtil
    {
        /// <summary>
        /// MD5(secret + key1value1key2value2... + secret) over the parameters in SignComparer order (sign itself left
        /// out), as 32 lowercase hex digits.
        /// </summary>
        public static string Signature(IDictionary<string, string> @params, string secret)
        {
            SortedDictionary<string, string> sorted = new SortedDictionary<string, string>(SignComparer.Instance);
            foreach (KeyValuePair<string, string> kv in @params)
            {
                if (kv.Key != "sign") sorted[kv.Key] = kv.Value ?? "";
            }
            StringBuilder sb = new StringBuilder(secret);
            foreach (KeyValuePair<string, string> kv in sorted)
            {
                sb.Append(kv.Key).Append(kv.Value);
            }
            sb.Append(secret);
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
                StringBuilder hex = new StringBuilder();
                foreach (byte b in hash) hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        /// <summary>
        /// 错误代码说明 (code of error_response); an unknown code is returned with its number.
        /// </summary>
        public static string GetErrmsg(string code)
        {
            switch (code)
            {
                case "40001": return "未指定 AppId";
                case "40002": return "不合法的 AppId";
                case "40003": return "未指定签名";
                case "40004": return "签名校验失败";
                case "40005": return "未指定请求的 Api 方法";
                case "40006": return "请求非法的 Api 方法";
                case "40007": return "时间戳格式错误";
                case "40008": return "缺少必选参数";
                case "40009": return "参数格式错误";
                case "50000": return "服务器内部错误";
                case "50001": return "订单不存在";
                case "50002": return "订单状态不允许发货";
                case "50003": return "物流公司不存在";
                case "50004": return "快递单号为空";
                default: return "错误代码:" + code;
            }
        }

        /// <summary>
        /// 快递公司 -> out_stype: the id of the first courier whose name contains the given one or is contained in it;
        /// 0 when none matches (the platform refuses it).
        /// </summary>
        public static int GetStype(string expressName)
        {
            string name = (expressName ?? "").Trim();
            if (name == "") return 0;
            foreach (KeyValuePair<int, string> kv in Express)
            {
                if (kv.Value.Contains(name) || name.Contains(kv.Value)) return kv.Key;
            }
            return 0;
        }

        /// <summary>
        /// 物流公司编号 of the platform.
        /// </summary>
        static readonly Dictionary<int, string> Express = new Dictionary<int, string>()
        {
            {1, "申通"}, {2, "圆通"}, {3, "中通"}, {4, "韵达"}, {5, "天天"}, {6, "百世汇通"}, {7, "顺丰"}, {8, "邮政国内小包"},
            {9, "EMS经济快递"}, {10, "EMS"}, {11, "邮政平邮"}, {12, "德邦"}, {13, "联昊通"}, {14, "全峰"}, {15, "全一"},
            {16, "城市100"}, {17, "汇强"}, {18, "宅急送"}, {19, "速尔"}, {20, "优速"}, {21, "国通"}, {22, "快捷"}
        };
    }
}
