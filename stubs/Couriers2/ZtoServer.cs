// Stand-in for the ZTO (中通) partner API: style=json, func=mail.apply ({"number","lastno"}: hands out that many
// waybill numbers) or order.batch_submit (JSON array of orders, each with its mailno: records them), content =
// Base64(JSON), verify = MD5 hex of partner + datetime + content + key. Answers {"result":"true",...} or
// {"result":"false","remark":...}; a batch with one bad order is refused whole.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Couriers
{
    public class ZtoServer : CourierServer
    {
        /// <summary>partner -> key.</summary>
        public readonly Dictionary<string, string> Partners = new Dictionary<string, string>();
        /// <summary>The lastno of each mail.apply, in order.</summary>
        public readonly List<string> LastNos = new List<string>();
        /// <summary>Orders of each accepted order.batch_submit, one count per call.</summary>
        public readonly List<int> Batches = new List<int>();

        public ZtoServer(int port = 8822) : base(port, "", 730100000001, "")
        {
            Partners["zto_partner"] = "zto_key";
        }

        public override string Name { get { return "ZTO"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (!path.StartsWith("/zto/")) return null;
            contentType = "application/json; charset=UTF-8";
            Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(raw), Encoding.UTF8);
            string key;
            string partner = Get(form, "partner") ?? "", content = Get(form, "content") ?? "";
            if (!Partners.TryGetValue(partner, out key)) return Refuse("partner不存在");
            if (!string.Equals(Get(form, "verify"), Md5Hex(partner + Get(form, "datetime") + content + key, Encoding.UTF8), StringComparison.OrdinalIgnoreCase))
                return Refuse("verify校验失败");
            string json = Encoding.UTF8.GetString(Convert.FromBase64String(content));
            string func = Get(form, "func");
            if (func == "mail.apply") return Apply(json);
            if (func == "order.batch_submit") return Submit(json);
            return Reply("未知的接口 " + func);
        }

        string Apply(string json)
        {
            JObject o = JObject.Parse(json);
            int number;
            if (!int.TryParse((string)o["number"], out number) || number < 1 || number > 1000) return Reply("申请数量无效");
            LastNos.Add((string)o["lastno"] ?? "");
            JArray list = new JArray();
            for (int i = 0; i < number; i++) list.Add(NextNumber());
            return new JObject { { "result", "true" }, { "list", list } }.ToString(Formatting.None);
        }

        string Submit(string json)
        {
            JArray orders;
            try { orders = JArray.Parse(json); }
            catch (JsonException ex) { return Reply("订单数据格式错误: " + ex.Message); }
            foreach (JObject o in orders)
            {
                string id = (string)o["id"], mailno = (string)o["mailno"];
                JObject receiver = o["receiver"] as JObject, sender = o["sender"] as JObject;
                if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(mailno)) return Reply("订单号或运单号为空");
                if (receiver == null || sender == null || (string)receiver["name"] == "" || (string)receiver["address"] == "")
                    return Reply("订单" + id + "收发件人信息不完整");
                CourierOrder used = Orders.FindLast(x => x.WaybillNo == mailno);
                if (used != null && used.OrderNo != id) return Reply("运单号" + mailno + "已被订单" + used.OrderNo + "使用");
            }
            JArray keys = new JArray();
            foreach (JObject o in orders)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (JProperty p in o.Properties()) fields[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None);
                Record((string)o["id"], (string)o["mailno"], fields);
                keys.Add(new JObject { { "id", (string)o["id"] }, { "mailno", (string)o["mailno"] } });
            }
            Batches.Add(orders.Count);
            return new JObject { { "result", "true" }, { "keys", keys } }.ToString(Formatting.None);
        }

        static string Reply(string remark)
        {
            return new JObject { { "result", "false" }, { "remark", remark } }.ToString(Formatting.None);
        }

        string Refuse(string remark)
        {
            Refused++;
            return Reply(remark);
        }
    }
}
