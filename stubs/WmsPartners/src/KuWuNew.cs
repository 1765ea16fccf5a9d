// Stand-in for the 酷武新 warehouse interface: form POST of warehouse_interface (XML), data_digest and user_id.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// POST /kuwu/warehouse (form, GBK percent-encoding): warehouse_interface = the request XML, user_id = the signing id,
    /// data_digest = Base64 of the lower-case hex MD5 of the UTF-8 bytes of XML + signing id. The root element names the
    /// request: RequestProductInfo, RequestPurchaseOrderInfo, RequestCancelPurchaseOrderInfo, RequestOrderInfo,
    /// RequestCancelOrderInfo, RequestReturnOrderInfo. Orders and receipts must name known SKUs, cancels and returns known
    /// documents. Answers &lt;response&gt;&lt;success&gt;true&lt;/success&gt;&lt;/response&gt; or success false with a reason.
    /// </summary>
    public class KuWuNew : Partner
    {
        public override string Name { get { return "酷武新"; } }

        public readonly HashSet<string> SignIds = new HashSet<string> { "kwsign01" };
        public readonly Dictionary<string, string> Products = new Dictionary<string, string>();
        /// <summary>document number → status (NEW / CANCEL) and lines, per kind</summary>
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Receipts = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Returns = new Dictionary<string, Doc>();

        public class Doc
        {
            public string Id, Status = "NEW", Ref = "";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        static readonly Encoding Gbk = Encoding.GetEncoding("GBK");

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            NameValueCollection form = Form(body, Gbk);
            string xml = form["warehouse_interface"] ?? "";
            string id = form["user_id"] ?? "";
            if (!SignIds.Contains(id)) return Fail("用户不存在");
            string digest = Convert.ToBase64String(Encoding.ASCII.GetBytes(Md5Hex(xml + id, Encoding.UTF8, false)));
            if (form["data_digest"] != digest) return Fail("签名错误");
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try { doc.LoadXml(xml); }
            catch { return Fail("报文格式错误"); }
            XmlElement root = doc.DocumentElement;
            switch (root.Name)
            {
                case "RequestProductInfo":
                    {
                        string sku = Text(root, "SkuCode"), name = Text(root, "SkuName");
                        if (sku.Length == 0 || name.Length == 0) return Fail("商品编码和名称不能为空");
                        Products[sku] = name;
                        return Ok();
                    }
                case "RequestPurchaseOrderInfo":
                    return Take(root, "OrderCode", Receipts, "入库单");
                case "RequestOrderInfo":
                    return Take(root, "OrderCode", Orders, "发货单");
                case "RequestReturnOrderInfo":
                    return Take(root, "ReturnCode", Returns, "退货单");
                case "RequestCancelPurchaseOrderInfo":
                    return Cancel(Receipts, Text(root, "OrderCode"), "入库单");
                case "RequestCancelOrderInfo":
                    return Cancel(Orders, Text(root, "OrderCode"), "发货单");
            }
            return Fail("不支持的请求：" + root.Name);
        }

        Reply Take(XmlElement root, string idName, Dictionary<string, Doc> docs, string kind)
        {
            Doc d = new Doc { Id = Text(root, idName), Ref = Text(root, "OrderCode") };
            if (d.Id.Length == 0) return Fail(kind + "号不能为空");
            Doc old;
            if (docs.TryGetValue(d.Id, out old) && old.Status != "CANCEL") return Fail(kind + d.Id + "已存在");
            foreach (XmlElement i in root.SelectNodes("Items/Item"))
            {
                string sku = Text(i, "SkuCode");
                int qty;
                if (!Products.ContainsKey(sku)) return Fail("商品" + sku + "不存在");
                if (!int.TryParse(Text(i, "Qty"), out qty) || qty <= 0) return Fail("商品" + sku + "数量无效");
                d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + qty;
            }
            if (d.Lines.Count == 0) return Fail(kind + d.Id + "没有明细");
            docs[d.Id] = d;
            return Ok();
        }

        Reply Cancel(Dictionary<string, Doc> docs, string id, string kind)
        {
            Doc d;
            if (!docs.TryGetValue(id, out d)) return Fail(kind + id + "不存在");
            if (d.Status == "CANCEL") return Fail(kind + id + "已取消");
            d.Status = "CANCEL";
            return Ok();
        }

        static Reply Ok()
        {
            return Reply.Xml("<response><success>true</success></response>", Gbk);
        }

        static Reply Fail(string reason)
        {
            return Reply.Xml("<response><success>false</success><reason>" + Esc(reason) + "</reason></response>", Gbk);
        }

        static string Text(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText.Trim();
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Products.Clear();
                Orders.Clear();
                Receipts.Clear();
                Returns.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in Products) sb.AppendFormat("product {0} {1}\n", p.Key, p.Value);
            foreach (Doc d in Orders.Values) sb.AppendFormat("order {0} {1} {2}\n", d.Id, d.Status, d.Lines.Count);
            foreach (Doc d in Receipts.Values) sb.AppendFormat("receipt {0} {1} {2}\n", d.Id, d.Status, d.Lines.Count);
            foreach (Doc d in Returns.Values) sb.AppendFormat("return {0} order={1} {2}\n", d.Id, d.Ref, d.Lines.Count);
            return sb.ToString();
        }
    }
}
