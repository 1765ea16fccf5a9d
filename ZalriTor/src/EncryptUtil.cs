/*
 * Signs platform requests and translates order status codes. GetToken writes the current time into
 * the caller's request dictionary as call_time. It then returns the MD5 of the source value, the
 * method name and that same time string, using SignMd5 to produce lowercase hex. GetStatus is
 * independent of signing: it maps a status code string to a Chinese description and falls back to
 * a fixed no-match text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace ZalriTor
{
    /// <summary>
    /// API文档继续加密算法和公共参数具体请查看 http://open.vip.com->申请指南->加密算法
    /// </summary>
    public class EncryptUtil
    {
    /// <summary>
    /// 获取Token值
    /// </summary>
    /// <param name="req_params">请求参数</param>
    /// <param name="method">调用方法名称</param>
    /// <returns></returns>
    public static string GetToken(System.Collections.Generic.Dictionary<string, string> req_params, string method)
    {
        string sign = "";
        // The timestamp is taken once and used both in the dictionary and in the signed string.
        // Reading the clock twice could let them differ across a second boundary.
        string value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        // The indexer overwrites any call_time already present, such as the one
        // Init.InitSystemPara adds, whereas Add would throw on the duplicate key.
        req_params["call_time"] = value;
        // If the dictionary has no "source" key, sign becomes null, and string concatenation
        // treats null as empty, so only the method and time are hashed.
        req_params.TryGetValue("source", out sign);
        // For example, source "s1" and method "pop/ship" give "s1pop/ship" immediately followed by
        // the timestamp, with no separators.
        string reqsign = sign + method + value;
        return SignMd5(reqsign);

    }
    /// <summary>
    /// 得到md5的方法
    /// </summary>
    /// <param name="sign"></param>
    /// <returns></returns>
    public static string SignMd5(String sign)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] mdBytes = System.Text.Encoding.UTF8.GetBytes(sign);
        mdBytes = md5.ComputeHash(mdBytes);
        md5.Clear();
        String rst = "";
        for (int i = 0; i < mdBytes.Length; i++)
        {
            // Convert.ToString(byte, 16) gives lowercase hex with no leading zero: 0x0A becomes
            // "a" and is padded to "0a". The 16-byte MD5 hash therefore always yields exactly 32
            // characters, so the final PadLeft never adds anything.
            rst += Convert.ToString(mdBytes[i], 16).PadLeft(2, '0');
        }
        return rst.PadLeft(32, '0');
    }
    /// <summary>
    /// 获取订单状态
    /// </summary>
    /// <param name="stat"></param>
    /// <returns></returns>
    public static string GetStatus(string stat)
    {
        // Matching is exact and case-sensitive, and a null input falls through to default. Codes
        // 11, 24, 30 and 31 share one description, so a description cannot be mapped back to a
        // single code.
        switch (stat)
        {
            case "0":
                stat = "未支付订单";
                break;
            case "1":
                stat = "待审核订单";
                break;
            case "10":
                stat = "订单已审核";
                break;
            case "11":
                stat = "未处理";
                break;
            case "12":
                stat = "商品调拨中";
                break;
            case "13":
                stat = "缺货";
                break;
            case "14":
                stat = "订单发货失败";
                break;
            case "20":
                stat = "拣货中";
                break;
            case "21":
                stat = "已打包";
                break;
            case "22":
                stat = "已发货";
                break;
            case "23":
                stat = "售后处理";
                break;
            case "24":
                stat = "未处理";
                break;
            case "25":
                stat = "已签收";
                break;
            case "28":
                stat = "订单重发";
                break;
            case "30":
                stat = "未处理";
                break;
            case "31":
                stat = "未处理";
                break;
            case "40":
                stat = "货品回寄中";
                break;
            case "41":
                stat = "退换货服务不受理";
                break;
            case "42":
                stat = "无效换货";
                break;
            case "45":
                stat = "退款处理中";
                break;
            case "46":
                stat = "退换货未处理";
                break;
            case "47":
                stat = "修改退款资料";
                break;
            case "48":
                stat = "无效退货";
                break;
            case "49":
                stat = "已退款";
                break;
            case "51":
                stat = "退货异常处理中";
                break;
            case "52":
                stat = "退款异常处理中";
                break;
            case "53":
                stat = "退货未审核";
                break;
            case "54":
                stat = "退货已审核";
                break;
            case "55":
                stat = "拒收回访";
                break;
            case "56":
                stat = "售后异常";
                break;
            case "57":
                stat = "上门取件";
                break;
            case "58":
                stat = "退货已返仓";
                break;
            case "59":
                stat = "已退货";
                break;
            case "60":
                stat = "已完成";
                break;
            case "61":
                stat = "已换货";
                break;
            case "70":
                stat = "用户已拒收";
                break;
            case "71":
                stat = "超区返仓中";
                break;
            case "72":
                stat = "拒收返仓中";
                break;
            case "96":
                stat = "订单已修改";
                break;
            case "97":
                stat = "订单已取消";
                break;
            case "98":
                stat = "已合并";
                break;
            case "99":
                stat = "已删除";
                break;
            case "100":
                stat = "退货失败";
                break;
            // This is the only non-numeric key, and it returns a full sentence instead of a short
            // label.
            case "refuse_unnormal":
                stat = "客退申请中的商品数量与供应商拒收商品 数量/品种 不一致";
                break;
            default:
                stat = "无匹配订单状态";
                break;
        }
        return stat;
    }
    }
}
