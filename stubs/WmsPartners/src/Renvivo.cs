// Stand-in for the 厚德宝 cloud warehouse interface: POST .../Interface/out-wareHouse-*.do with storerId, content (XML) and sign.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// POST /Interface/&lt;service&gt;.do (UTF-8 form): storerId (a known storer), content (the XML) and sign = Base64 of the
    /// MD5 of the UTF-8 bytes of content + the storer's key. Services: out-wareHouse-item-push (itemPush),
    /// -deliverInfo-push (deliveryOrder), -deliverInfo-cancel (deliveryOrderCancel), -receipt-push (entryOrder),
    /// -returnInfo-push (returnOrder). Documents must name known SKUs; a repeated item or order is refused with
    /// "已经存在", a cancel of an unknown or cancelled order is refused. Answers
    /// &lt;response&gt;&lt;success&gt;true|false&lt;/success&gt;&lt;reason&gt;…&lt;/reason&gt;&lt;/response&gt;.
    /// </summary>
    public class Renvivo : Partner
    {
        public override string Name { get { return "厚德宝"; } }

        /// <summary>storerId → sign key</summary>
        public readonly Dictionary<string, string> Storers = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Items = new Dictionary<string, string>();
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Entries = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Returns = new Dictionary<string, Doc>();

        public class Doc
        {
            public string Id, Warehouse, Ref = "", Status = "NEW";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        public Renvivo()
        {
            Storers.Add("HDBSTORER01", "hdbkey01");
        }

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            NameValueCollection f = Form(body, Encoding.UTF8);
            string key;
            if (!Storers.TryGetValue(f["storerId"] ?? "", out key)) return Fail("货主不存在");
            string content = f["content"] ?? "";
            string sign;
            using (MD5 md5 = MD5.Create()) sign = Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(content + key)));
            if (f["sign"] != sign) return Fail("签名错误");
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try { doc.LoadXml(content); }
            catch { return Fail("报文格式错误"); }
            XmlElement root = doc.DocumentElement;
            string service = request.Url.AbsolutePath;
            service = service.Substring(service.LastIndexOf('/') + 1);
            switch (service)
            {
                case "out-wareHouse-item-push.do":
                    {
                        string sku = Text(root, "skuCode");
                        if (sku.Length == 0 || Text(root, "name").Length == 0) return Fail("商品编码和名称不能为空");
                        if (Items.ContainsKey(sku)) return Fail("商品" + sku + "已经存在");
                        Items[sku] = Text(root, "name");
                        return Ok();
                    }
                case "out-wareHouse-deliverInfo-push.do":
                    return Take(root, "orderCode", "planQty|quantity", Orders, "发货单");
                case "out-wareHouse-receipt-push.do":
                    return Take(root, "entryOrderCode", "planQty", Entries, "入库单");
                case "out-wareHouse-returnInfo-push.do":
                    return Take(root, "returnOrderCode", "planQty", Returns, "退货单");
                case "out-wareHouse-deliverInfo-cancel.do":
                    {
                        Doc d;
                        string id = Text(root, "orderCode");
                        if (!Orders.TryGetValue(id, out d)) return Fail("发货单" + id + "不存在");
                        if (d.Status == "CANCEL") return Fail("发货单" + id + "已取消");
                        d.Status = "CANCEL";
                        return Ok();
                    }
            }
            return Fail("不支持的服务：" + service);
        }

        Reply Take(XmlElement root, string idName, string qtyNames, Dictionary<string, Doc> docs, string kind)
        {
            Doc d = new Doc { Id = Text(root, idName), Warehouse = Text(root, "warehouseCode"), Ref = Text(root, "preDeliveryOrderCode") };
            if (d.Id.Length == 0) return Fail(kind + "号不能为空");
            if (docs.ContainsKey(d.Id)) return Fail(kind + d.Id + "已经存在");
            foreach (XmlElement i in root.SelectNodes("items/item"))
            {
                string sku = Text(i, "skuCode");
                if (!Items.ContainsKey(sku)) return Fail("商品" + sku + "不存在");
                int qty = 0;
                foreach (string q in qtyNames.Split('|'))
                {
                    if (qty == 0) int.TryParse(Text(i, q), out qty);
                }
                if (qty <= 0) return Fail("商品" + sku + "数量无效");
                d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + qty;
            }
            if (d.Lines.Count == 0) return Fail(kind + d.Id + "没有明细");
            docs[d.Id] = d;
            return Ok();
        }

        static string Text(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText.Trim();
        }

        static Reply Ok()
        {
            return Reply.Xml("<response><success>true</success></response>", Encoding.UTF8);
        }

        static Reply Fail(string reason)
        {
            return Reply.Xml("<response><success>false</success><reason>" + Esc(reason) + "</reason></response>", Encoding.UTF8);
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Items.Clear();
                Orders.Clear();
                Entries.Clear();
                Returns.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> i in Items) sb.AppendFormat("item {0} {1}\n", i.Key, i.Value);
            foreach (Doc d in Orders.Values) sb.AppendFormat("order {0} {1} lines={2}\n", d.Id, d.Status, d.Lines.Count);
            foreach (Doc d in Entries.Values) sb.AppendFormat("entry {0} lines={1}\n", d.Id, d.Lines.Count);
            foreach (Doc d in Returns.Values) sb.AppendFormat("return {0} order={1} lines={2}\n", d.Id, d.Ref, d.Lines.Count);
            return sb.ToString();
        }
    }
}
