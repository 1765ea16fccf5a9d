// Stand-in for the EMS warehouse gateway: appkey, notify_time, service, sign and content (XML) posted as one form body.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// POST /ems/wms, body appkey=…&amp;notify_time=…&amp;service=…&amp;sign=…&amp;content=&lt;XML&gt; (UTF-8, not percent-encoded;
    /// content is the rest of the body). appkey must be known; sign = Base64 of the GBK bytes of the lower-case hex MD5
    /// of the GBK bytes of content + the app's key. Services: WmsOrderNotice and WmsStockOutNotice (RequestOrder),
    /// WmsStockInNotice (RequestASN), WmsOrderCancelNotice (RequestCancelOrder). Documents need lines and a known
    /// warehouse/owner; a repeated one is refused, cancelling a cancelled order answers 已经被撤销. Answers
    /// &lt;response&gt;&lt;success&gt;t|f&lt;/success&gt;&lt;reason&gt;…&lt;/reason&gt;&lt;/response&gt;.
    /// </summary>
    public class Ems : Partner
    {
        public override string Name { get { return "EMS"; } }

        /// <summary>appkey → sign key</summary>
        public readonly Dictionary<string, string> Apps = new Dictionary<string, string>();
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Asns = new Dictionary<string, Doc>();

        public class Doc
        {
            public string Id, Service, Warehouse, Owner, Status = "NEW";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        static readonly Encoding Gbk = Encoding.GetEncoding("GBK");

        public Ems()
        {
            Apps.Add("EMSAPPKEY01", "emskey01");
        }

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            string text = Encoding.UTF8.GetString(body);
            int c = text.IndexOf("&content=", StringComparison.Ordinal);
            if (c < 0) return Fail("缺少content");
            string content = text.Substring(c + "&content=".Length);
            Dictionary<string, string> head = new Dictionary<string, string>();
            foreach (string pair in text.Substring(0, c).Split('&'))
            {
                int e = pair.IndexOf('=');
                if (e > 0) head[pair.Substring(0, e)] = pair.Substring(e + 1);
            }
            string key;
            if (!Apps.TryGetValue(Get(head, "appkey"), out key)) return Fail("appkey无效");
            string sign;
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Gbk.GetBytes(content + key))) hex.Append(b.ToString("x2"));
                sign = Convert.ToBase64String(Gbk.GetBytes(hex.ToString()));
            }
            if (Get(head, "sign") != sign) return Fail("签名验证失败");
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try { doc.LoadXml(content); }
            catch { return Fail("报文格式错误"); }
            XmlElement root = doc.DocumentElement;
            string service = Get(head, "service");
            switch (service)
            {
                case "WmsOrderNotice":
                case "WmsStockOutNotice":
                    return Take(root, "order_id", Orders, service);
                case "WmsStockInNotice":
                    return Take(root, "asn_id", Asns, service);
                case "WmsOrderCancelNotice":
                    {
                        Doc d;
                        string id = Text(root, "order_id");
                        if (!Orders.TryGetValue(id, out d)) return Fail("订单" + id + "不存在");
                        if (d.Status == "CANCEL") return Fail("订单" + id + "已经被撤销");
                        d.Status = "CANCEL";
                        return Ok();
                    }
            }
            return Fail("不支持的服务：" + service);
        }

        Reply Take(XmlElement root, string idName, Dictionary<string, Doc> docs, string service)
        {
            Doc d = new Doc { Id = Text(root, idName), Service = service, Warehouse = Text(root, "warehouse_code"), Owner = Text(root, "owner_code") };
            if (d.Id.Length == 0) return Fail("单号不能为空");
            if (d.Warehouse.Length == 0 || d.Owner.Length == 0) return Fail("仓库或货主为空");
            if (docs.ContainsKey(d.Id) && docs[d.Id].Status != "CANCEL") return Fail(d.Id + "已存在");
            foreach (XmlElement l in root.SelectNodes("details/detail"))
            {
                string sku = Text(l, "sku_code");
                int qty;
                if (!int.TryParse(Text(l, l.SelectSingleNode("plan_count") != null ? "plan_count" : "count"), out qty) || qty <= 0) return Fail(sku + "数量无效");
                d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + qty;
            }
            if (d.Lines.Count == 0) return Fail(d.Id + "没有明细");
            docs[d.Id] = d;
            return Ok();
        }

        static string Get(Dictionary<string, string> d, string k)
        {
            string v;
            return d.TryGetValue(k, out v) ? v : "";
        }

        static string Text(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText.Trim();
        }

        static Reply Ok()
        {
            return Reply.Xml("<response><success>t</success></response>", Encoding.UTF8);
        }

        static Reply Fail(string reason)
        {
            return Reply.Xml("<response><success>f</success><reason>" + Esc(reason) + "</reason></response>", Encoding.UTF8);
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Orders.Clear();
                Asns.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Doc d in Orders.Values) sb.AppendFormat("order {0} {1} {2} lines={3}\n", d.Id, d.Service, d.Status, d.Lines.Count);
            foreach (Doc d in Asns.Values) sb.AppendFormat("asn {0} lines={1}\n", d.Id, d.Lines.Count);
            return sb.ToString();
        }
    }
}
