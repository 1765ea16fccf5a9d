// Stand-in for the JD open-platform router (routerjson) for JD express: every parameter in the query string (app_key,
// access_token, timestamp, v, format, method, sign, 360buy_param_json). sign = upper MD5 hex of secret + the
// parameters other than sign as name + value in name order + secret. jingdong.etms.waybillcode.get (preNum,
// customerCode) hands out preNum waybill numbers; jingdong.etms.waybill.send records an order on a number it handed
// out. Answers {"<method>_responce":{"code":"0","resultInfo":{"code":100,...}}}, or error_response.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Couriers
{
    public class JdServer : CourierServer
    {
        /// <summary>app_key -> { secret, access_token, customerCode }.</summary>
        public readonly Dictionary<string, string[]> Apps = new Dictionary<string, string[]>();

        public JdServer(int port = 8824) : base(port, "VA", 10100000001, "")
        {
            Apps["jd_app_key"] = new[] { "jd_app_secret", "jd_access_token", "010K000001" };
        }

        public override string Name { get { return "JD"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (!path.StartsWith("/routerjson")) return null;
            contentType = "application/json; charset=UTF-8";
            Dictionary<string, string> p = ParseForm((query ?? "").TrimStart('?'), Encoding.UTF8);
            string[] app;
            if (!Apps.TryGetValue(Get(p, "app_key") ?? "", out app)) return Error("15", "app_key不存在");
            if (Get(p, "access_token") != app[1]) return Error("19", "access_token无效");
            StringBuilder signed = new StringBuilder(app[0]);
            foreach (string k in p.Keys.Where(k => k != "sign").OrderBy(k => k, StringComparer.Ordinal)) signed.Append(k).Append(p[k]);
            signed.Append(app[0]);
            if (Get(p, "sign") != Md5Hex(signed.ToString(), Encoding.UTF8).ToUpper()) return Error("20", "sign签名无效");

            string method = Get(p, "method");
            JObject json = JObject.Parse(Get(p, "360buy_param_json") ?? "{}");
            JObject info;
            if ((string)json["customerCode"] != app[2]) info = Info(102, "商家编码不存在");
            else if (method == "jingdong.etms.waybillcode.get") info = Numbers(json);
            else if (method == "jingdong.etms.waybill.send") info = Send(json);
            else return Error("22", "不存在的方法 " + method);
            return new JObject { { method.Replace('.', '_') + "_responce", new JObject { { "code", "0" }, { "resultInfo", info } } } }.ToString(Formatting.None);
        }

        JObject Numbers(JObject json)
        {
            int preNum;
            if (!int.TryParse((string)json["preNum"], out preNum) || preNum < 1 || preNum > 100) return Info(103, "preNum须在1-100之间");
            JArray list = new JArray();
            for (int i = 0; i < preNum; i++) list.Add(NextNumber());
            JObject info = Info(100, "成功");
            info["deliveryIdList"] = list;
            return info;
        }

        JObject Send(JObject json)
        {
            string deliveryId = (string)json["deliveryId"], orderId = (string)json["orderId"];
            if (!Issued.Contains(deliveryId)) return Info(104, "运单号" + deliveryId + "不是本商家申请的运单号");
            CourierOrder used = Orders.FindLast(o => o.WaybillNo == deliveryId);
            if (used != null && used.OrderNo != orderId) return Info(105, "运单号" + deliveryId + "已被订单" + used.OrderNo + "使用");
            if (string.IsNullOrEmpty((string)json["receiveName"]) || string.IsNullOrEmpty((string)json["receiveAddress"])) return Info(106, "收件人信息不完整");
            if (used == null)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (JProperty f in json.Properties()) fields[f.Name] = (string)f.Value;
                Record(orderId, deliveryId, fields);
            }
            JObject info = Info(100, "成功");
            info["orderId"] = orderId;
            info["deliveryId"] = deliveryId;
            return info;
        }

        static JObject Info(int code, string message)
        {
            return new JObject { { "code", code }, { "message", message } };
        }

        string Error(string code, string message)
        {
            Refused++;
            return new JObject { { "error_response", new JObject { { "code", code }, { "zh_desc", message }, { "en_desc", message } } } }.ToString(Formatting.None);
        }
    }
}
