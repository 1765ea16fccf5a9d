// Stand-in for the 发网 (fineex) warehouse interface (Receive.aspx): GBK form POST of logistics_interface + data_digest.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// POST .../Receive.aspx with logistics_interface (the request XML), data_digest (upper-case hex
    /// MD5 of the UTF-8 bytes of XML + the member's key) and data_Isdigest=Y, GBK form encoding. The
    /// member (MemberNO in the XML) must be known and the digest must match (else reason S03 / S02).
    /// Keeps products, orders, stock documents and returns per member; stock per SKU is the sum of
    /// IN documents and returns minus OUT documents and orders not cancelled; RequestRemainAmount
    /// answers it. Answers &lt;Response&gt;&lt;success&gt;true|false&lt;/success&gt;&lt;reason&gt;code&lt;/reason&gt;&lt;/Response&gt;.
    /// </summary>
    public class FaWang : Partner
    {
        public override string Name { get { return "发网"; } }

        /// <summary>MemberNO → signing key</summary>
        public readonly Dictionary<string, string> Members = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Products = new Dictionary<string, string>();
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Stocks = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Returns = new Dictionary<string, Doc>();

        public class Doc
        {
            public string Id, Member, WareHouse, Type, Status = "NEW";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        static readonly Encoding Gbk = Encoding.GetEncoding("GBK");

        public FaWang()
        {
            Members.Add("FWMEMBER01", "fwkey001");
        }

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            NameValueCollection form = Form(body, Gbk);
            string xml = form["logistics_interface"] ?? "";
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try { doc.LoadXml(xml); }
            catch { return Fail("S01"); }
            XmlElement root = doc.DocumentElement;
            string member = Text(root, ".//MemberNO");
            string key;
            if (!Members.TryGetValue(member, out key)) return Fail("S03");
            if (form["data_Isdigest"] == "Y" && !string.Equals(form["data_digest"], Md5Hex(xml + key, Encoding.UTF8, true), StringComparison.Ordinal))
                return Fail("S02");
            switch (root.Name)
            {
                case "RequestProductInfo":
                    foreach (XmlElement p in root.SelectNodes("Products/product"))
                    {
                        string spu = Text(p, "spuCode");
                        if (spu.Length == 0 || Text(p, "name").Length == 0) return Fail("S12");
                        Products[spu] = Text(p, "name");
                    }
                    return Ok("");
                case "RequestOrdersPaging":
                    {
                        XmlElement o = (XmlElement)root.SelectSingleNode("RequestOrder");
                        if (o == null) return Fail("S05");
                        string id = Text(o, "SaleOrderCode");
                        if (id.Length == 0) return Fail("S09");
                        if (Text(o, "ExpressCode").Length == 0) return Fail("S10");
                        Doc d = new Doc { Id = id, Member = member, WareHouse = Text(o, "WareHouseCode") };
                        foreach (XmlElement i in o.SelectNodes("Items/Item"))
                        {
                            string spu = Text(i, "SpuCode");
                            if (!Products.ContainsKey(spu)) return Fail("S12");
                            d.Lines[spu] = (d.Lines.ContainsKey(spu) ? d.Lines[spu] : 0) + Int(Text(i, "ItemCount"));
                        }
                        if (d.Lines.Count == 0) return Fail("S05");
                        Doc old;
                        if (Orders.TryGetValue(id, out old) && old.Status != "NEW") return Fail("B11");
                        Orders[id] = d;
                        return Ok("");
                    }
                case "RequestRemainAmount":
                    {
                        StringBuilder sb = new StringBuilder("<products>");
                        foreach (XmlElement p in root.SelectNodes("products/product"))
                        {
                            string spu = Text(p, "spuCode");
                            if (!Products.ContainsKey(spu)) return Fail("S12");
                            int amount = OnHand(spu);
                            sb.Append("<product><spuCode>" + Esc(spu) + "</spuCode><Amount>" + amount + "</Amount><RemainAmount>" + (amount - Allocated(spu))
                                + "</RemainAmount><Remark>" + Esc(Products[spu]) + "</Remark></product>");
                        }
                        sb.Append("</products>");
                        return Ok(sb.ToString());
                    }
                case "RequestStocksInfoPaging":
                    {
                        string id = Text(root, "SyncId");
                        string type = Text(root, "ActionType").ToUpperInvariant();
                        if (type != "IN" && type != "OUT") return Fail("S04");
                        if (Stocks.ContainsKey(id) && Stocks[id].Status != "CANCEL") return Fail("S13");
                        Doc d = new Doc { Id = id, Member = member, WareHouse = Text(root, "WareHouseCode"), Type = type };
                        foreach (XmlElement p in root.SelectNodes("Products/Product"))
                        {
                            string spu = Text(p, "spuCode");
                            if (!Products.ContainsKey(spu)) return Fail("S12");
                            d.Lines[spu] = (d.Lines.ContainsKey(spu) ? d.Lines[spu] : 0) + Int(Text(p, "count"));
                        }
                        if (d.Lines.Count == 0) return Fail("S05");
                        Stocks[id] = d;
                        return Ok("");
                    }
                case "CancelOrder":
                    {
                        Doc d;
                        if (!Orders.TryGetValue(Text(root, "SaleOrderCode"), out d)) return Fail("B13");
                        if (d.Status == "CANCEL") return Fail("B11");
                        d.Status = "CANCEL";
                        return Ok("");
                    }
                case "CancelStock":
                    {
                        Doc d;
                        if (!Stocks.TryGetValue(Text(root, "syncId"), out d)) return Fail("B13");
                        if (d.Status == "CANCEL") return Fail("B14");
                        d.Status = "CANCEL";
                        return Ok("");
                    }
                case "RequestReturnOrderInfoPaging":
                    {
                        string id = Text(root, "ReturnId");
                        if (!Orders.ContainsKey(Text(root, "SaleOrderCode"))) return Fail("B13");
                        if (Returns.ContainsKey(id)) return Fail("S13");
                        Doc d = new Doc { Id = id, Member = member, WareHouse = Text(root, "WareHouseCode"), Type = Text(root, "SaleOrderCode") };
                        foreach (XmlElement i in root.SelectNodes("items/item"))
                        {
                            string spu = Text(i, "SpuCode");
                            if (!Products.ContainsKey(spu)) return Fail("S12");
                            d.Lines[spu] = (d.Lines.ContainsKey(spu) ? d.Lines[spu] : 0) + Int(Text(i, "ItemCount"));
                        }
                        Returns[id] = d;
                        return Ok("");
                    }
            }
            return Fail("S04");
        }

        /// <summary>IN documents and returns minus OUT documents, for documents not cancelled.</summary>
        public int OnHand(string spu)
        {
            int n = 0;
            foreach (Doc d in Stocks.Values)
            {
                if (d.Status == "CANCEL" || !d.Lines.ContainsKey(spu)) continue;
                n += d.Type == "IN" ? d.Lines[spu] : -d.Lines[spu];
            }
            foreach (Doc d in Returns.Values)
            {
                if (d.Lines.ContainsKey(spu)) n += d.Lines[spu];
            }
            return n;
        }

        /// <summary>Quantity held by orders that are not cancelled.</summary>
        public int Allocated(string spu)
        {
            int n = 0;
            foreach (Doc d in Orders.Values)
            {
                if (d.Status != "CANCEL" && d.Lines.ContainsKey(spu)) n += d.Lines[spu];
            }
            return n;
        }

        static Reply Ok(string extra)
        {
            return Reply.Xml("<Response><success>true</success>" + extra + "</Response>", Gbk);
        }

        static Reply Fail(string reason)
        {
            return Reply.Xml("<Response><success>false</success><reason>" + reason + "</reason></Response>", Gbk);
        }

        static string Text(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText.Trim();
        }

        static int Int(string text)
        {
            int n;
            return int.TryParse(text, out n) ? n : 0;
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Products.Clear();
                Orders.Clear();
                Stocks.Clear();
                Returns.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in Products) sb.AppendFormat("product {0} {1} onhand={2} allocated={3}\n", p.Key, p.Value, OnHand(p.Key), Allocated(p.Key));
            foreach (Doc d in Orders.Values) sb.AppendFormat("order {0} {1} {2}\n", d.Id, d.Status, Lines(d));
            foreach (Doc d in Stocks.Values) sb.AppendFormat("stock {0} {1} {2} {3}\n", d.Id, d.Type, d.Status, Lines(d));
            foreach (Doc d in Returns.Values) sb.AppendFormat("return {0} order={1} {2}\n", d.Id, d.Type, Lines(d));
            return sb.ToString();
        }

        static string Lines(Doc d)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> l in d.Lines) sb.Append(l.Key).Append('x').Append(l.Value).Append(' ');
            return sb.ToString().Trim();
        }
    }
}
