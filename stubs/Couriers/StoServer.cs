// Stand-in for the STO waybill API: code=vip0009 (cusname, cusite, len) hands out len waybill numbers,
// code=vip0007 (data = JSON array of orders with billno) creates the orders. Every call carries data_digest,
// which must equal the digest this stand-in is given (the client sends the placeholder it holds).
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Couriers
{
    public class StoServer : CourierServer
    {
        /// <summary>Customer name (cusname) -> site (cusite).</summary>
        public readonly Dictionary<string, string> Customers = new Dictionary<string, string>();
        public string DataDigest = "YOUR_DATA_DIGEST";

        public StoServer(int port = 8803) : base(port, "", 268000000001, "")
        {
            Customers["sto_customer"] = "sto_site";
        }

        public override string Name { get { return "STO"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (!path.StartsWith("/sto/")) return null;
            contentType = "application/json; charset=UTF-8";
            Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(raw), Encoding.UTF8);
            if (Get(form, "data_digest") != DataDigest) return Refuse("data_digest 校验失败");
            string code = Get(form, "code");
            if (code == "vip0009") return Apply(form);
            if (code == "vip0007") return Create(form);
            return Reply("false", "未知的接口编码 " + code, "");
        }

        string Apply(Dictionary<string, string> form)
        {
            string site;
            if (!Customers.TryGetValue(Get(form, "cusname") ?? "", out site) || site != Get(form, "cusite"))
                return Refuse("客户名称或网点不存在");
            int len;
            if (!int.TryParse(Get(form, "len"), out len) || len < 1 || len > 1000) return Reply("false", "申请数量无效", "");
            List<string> nos = new List<string>();
            for (int i = 0; i < len; i++) nos.Add(NextNumber());
            return Reply("true", "", string.Join(",", nos.ToArray()));
        }

        string Create(Dictionary<string, string> form)
        {
            JArray orders = JArray.Parse(Get(form, "data") ?? "[]");
            JArray results = new JArray();
            foreach (JObject o in orders)
            {
                string site;
                string billno = (string)o["billno"];
                string orderno = (string)o["orderno"];
                if (!Customers.TryGetValue((string)o["sendcus"] ?? "", out site) || site != (string)o["sendsite"])
                    return Refuse("寄件客户或网点不存在");
                CourierOrder used = Orders.FindLast(x => x.WaybillNo == billno);
                bool ok = !string.IsNullOrEmpty(billno) && (used == null || used.OrderNo == orderno);
                if (ok && used == null)
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (JProperty p in o.Properties()) fields[p.Name] = (string)p.Value;
                    Record(orderno, billno, fields);
                }
                results.Add(new JObject { { "orderno", orderno }, { "billno", ok ? billno : "" }, { "result", ok ? "true" : "false" } });
            }
            return new JObject { { "success", "true" }, { "message", "" }, { "data", results } }.ToString(Formatting.None);
        }

        static string Reply(string success, string message, string data)
        {
            return new JObject { { "success", success }, { "message", message }, { "data", data } }.ToString(Formatting.None);
        }

        string Refuse(string message)
        {
            Refused++;
            return Reply("false", message, "");
        }
    }
}
