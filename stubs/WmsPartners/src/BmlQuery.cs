// Stand-in for the 标杆物流 BMLQuery web service (/order/BMLservices/BMLQuery): SKUs, orders, receipts, cancels and the warehouse's reports.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// SOAP 1.1 document/literal at /order/BMLservices/BMLQuery (namespace http://bmlservices.order.gardanor.com). Every
    /// method starts with logName and pwd (a known login, else success false). singleSkuToWms registers the SKUs;
    /// soToWms takes a batch of orders whole (an unknown SKU refuses the batch, code 001; an order already held answers
    /// code 005), and the warehouse ships them the same day; ansToWms takes a receipt, received in full the same day;
    /// cancelOrderRX cancels an order not yet shipped (000), else 005 (unknown or cancelled) or 002 (shipped).
    /// searchOrderStatus, StockQuery(BySku), OrderCollection(Today|Yesterday), NoticeOfArrivalQuery(Today|Yesterday|ById)
    /// and OrderDetailQuery(Today|Yesterday|ById) answer from what the warehouse holds.
    /// </summary>
    public class BmlQuery : SoapPartner
    {
        public override string Name { get { return "标杆物流"; } }
        protected override string Namespace { get { return "http://bmlservices.order.gardanor.com"; } }

        public readonly Dictionary<string, string> Logins = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Skus = new Dictionary<string, string>();
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Asns = new Dictionary<string, Doc>();
        int m_Seq = 9000;

        public class Doc
        {
            public string Id, WmsNo, Status = "00", Carrier = "", Value = "";
            public DateTime Created = DateTime.Now, Done = DateTime.MinValue;
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
            public Dictionary<string, string> Prices = new Dictionary<string, string>();
        }

        public BmlQuery()
        {
            Logins.Add("BGLOGIN01", "bgpwd01");
        }

        protected override string ResultName(string method)
        {
            return "out";
        }

        protected override string Call(string path, string method, Dictionary<string, string> pars)
        {
            string pwd;
            if (!Logins.TryGetValue(Get(pars, "logName"), out pwd) || pwd != Get(pars, "pwd")) return Fail("100", "用户名或密码错误");
            switch (method)
            {
                case "singleSkuToWms":
                    {
                        XmlDocument doc = Load(Get(pars, "xml"));
                        foreach (XmlElement s in doc.DocumentElement.SelectNodes("sku"))
                        {
                            string code = Text(s, "skucode");
                            if (code.Length == 0 || Text(s, "name").Length == 0) return Fail("001", "商品编码和名称不能为空");
                            Skus[code] = Text(s, "name");
                        }
                        return Ok("000", "成功");
                    }
                case "soToWms":
                    {
                        XmlDocument doc = Load(Get(pars, "xml"));
                        List<Doc> docs = new List<Doc>();
                        foreach (XmlElement o in doc.DocumentElement.SelectNodes("RequestOrderInfo"))
                        {
                            Doc d = new Doc { Id = Text(o, "systemId"), Carrier = Text(o, "shipping"), Value = Text(o, "itemsValue") };
                            if (Orders.ContainsKey(d.Id)) return Fail("005", "订单" + d.Id + "已存在");
                            foreach (XmlElement i in o.SelectNodes("items/item"))
                            {
                                string sku = Text(i, "spuCode").ToUpperInvariant();
                                if (!Skus.ContainsKey(sku)) return Fail("001", "商品" + sku + "不存在");
                                d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + Int(Text(i, "itemCount"));
                                d.Prices[sku] = Text(i, "itemValue");
                            }
                            if (d.Lines.Count == 0) return Fail("001", "订单" + d.Id + "没有明细");
                            docs.Add(d);
                        }
                        foreach (Doc d in docs)
                        {
                            d.WmsNo = "SO" + (m_Seq++);
                            d.Status = "80";
                            d.Done = DateTime.Now;
                            Orders[d.Id] = d;
                        }
                        return Ok("000", "成功导入" + docs.Count + "个订单");
                    }
                case "ansToWms":
                    {
                        XmlElement r = Load(Get(pars, "xml")).DocumentElement;
                        Doc d = new Doc { Id = Text(r, "orderCode") };
                        if (Asns.ContainsKey(d.Id)) return Fail("005", "入库单" + d.Id + "已存在");
                        foreach (XmlElement p in r.SelectNodes("products/productInfo"))
                        {
                            string sku = Text(p, "spuCode");
                            if (!Skus.ContainsKey(sku)) return Fail("001", "商品" + sku + "不存在");
                            d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + Int(Text(p, "itemCount"));
                        }
                        if (d.Lines.Count == 0) return Fail("001", "入库单" + d.Id + "没有明细");
                        d.WmsNo = "ASN" + (m_Seq++);
                        d.Status = "40";
                        d.Done = DateTime.Now;
                        Asns[d.Id] = d;
                        return "<Response><success>true</success><desc>入库单" + Esc(d.Id) + "已接收</desc></Response>";
                    }
                case "cancelOrderRX":
                    {
                        Doc d;
                        if (!Orders.TryGetValue(Get(pars, "orderNo"), out d) || d.Status == "90") return Fail("005", "不存在或者已取消");
                        if (d.Status == "80") return Fail("002", "已发运，取消失败");
                        d.Status = "90";
                        return Ok("000", "取消成功");
                    }
                case "searchOrderStatus":
                    {
                        Doc d;
                        if (!Orders.TryGetValue(Get(pars, "orderNo"), out d)) return "<Response><error>订单" + Esc(Get(pars, "orderNo")) + "不存在</error></Response>";
                        return Ok(d.Status, "仓库单号" + d.WmsNo);
                    }
                case "StockQuery":
                case "StockQueryBySku":
                    {
                        string only = method == "StockQueryBySku" ? Get(pars, "skuId") : null;
                        StringBuilder sb = new StringBuilder("<StockQuery>");
                        foreach (string sku in Skus.Keys)
                        {
                            if (only != null && sku != only) continue;
                            sb.Append("<Stock><SKU>" + Esc(sku) + "</SKU><LotNumber>L0001</LotNumber><Qty>" + OnHand(sku) + "</Qty><QtyAllocated>0</QtyAllocated><QtyOnHold>0</QtyOnHold></Stock>");
                        }
                        return sb.Append("</StockQuery>").ToString();
                    }
                case "OrderCollectionToday":
                case "OrderCollectionYesterday":
                    {
                        DateTime day = method.EndsWith("Today") ? DateTime.Today : DateTime.Today.AddDays(-1);
                        Dictionary<string, int> sum = new Dictionary<string, int>();
                        foreach (Doc d in Orders.Values)
                        {
                            if (d.Status != "80" || d.Done.Date != day) continue;
                            foreach (KeyValuePair<string, int> l in d.Lines) sum[l.Key] = (sum.ContainsKey(l.Key) ? sum[l.Key] : 0) + l.Value;
                        }
                        StringBuilder sb = new StringBuilder("<OrderCollection>");
                        foreach (KeyValuePair<string, int> s in sum) sb.Append("<SKUS><SKU>" + Esc(s.Key) + "</SKU><Qty>" + s.Value + "</Qty></SKUS>");
                        return sb.Append("</OrderCollection>").ToString();
                    }
                case "NoticeOfArrivalQueryToday":
                case "NoticeOfArrivalQueryYesterday":
                case "NoticeOfArrivalQueryById":
                    {
                        StringBuilder sb = new StringBuilder("<ASNDetails>");
                        foreach (Doc d in Asns.Values)
                        {
                            if (!Pick(method, d, Get(pars, "orderId"))) continue;
                            sb.Append("<ASNs><ASNNo>" + d.WmsNo + "</ASNNo><CustmorOrderNo>" + Esc(d.Id) + "</CustmorOrderNo><ExpectedArriveTime>" + d.Created.ToString("yyyy-MM-dd HH:mm:ss") + "</ExpectedArriveTime>");
                            foreach (KeyValuePair<string, int> l in d.Lines)
                            {
                                sb.Append("<Detail><SkuCode>" + Esc(l.Key) + "</SkuCode><ReceivedTime>" + d.Done.ToString("yyyy-MM-dd HH:mm:ss") + "</ReceivedTime><ExpectedQty>" + l.Value
                                    + "</ExpectedQty><ReceivedQty>" + l.Value + "</ReceivedQty></Detail>");
                            }
                            sb.Append("</ASNs>");
                        }
                        return sb.Append("</ASNDetails>").ToString();
                    }
                case "OrderDetailQueryToday":
                case "OrderDetailQueryYesterday":
                case "OrderDetailQueryById":
                    {
                        StringBuilder sb = new StringBuilder("<OrderDetails>");
                        foreach (Doc d in Orders.Values)
                        {
                            if (d.Status != "80" || !Pick(method, d, Get(pars, "orderId"))) continue;
                            sb.Append("<Orders><OrderNo>" + d.WmsNo + "</OrderNo><SONo>" + d.WmsNo + "</SONo><CustmorOrderNo1>" + Esc(d.Id) + "</CustmorOrderNo1><CustmorOrderNo2></CustmorOrderNo2><OrderPrice>"
                                + Esc(d.Value) + "</OrderPrice><CarrierID>" + Esc(d.Carrier) + "</CarrierID><WebSite></WebSite>");
                            foreach (KeyValuePair<string, int> l in d.Lines)
                            {
                                sb.Append("<Deatil><SkuCode>" + Esc(l.Key) + "</SkuCode><QtyShipped>" + l.Value + "</QtyShipped><Price>" + Esc(d.Prices[l.Key]) + "</Price></Deatil>");
                            }
                            sb.Append("</Orders>");
                        }
                        return sb.Append("</OrderDetails>").ToString();
                    }
            }
            throw new SoapFault("未知的方法：" + method);
        }

        static bool Pick(string method, Doc d, string id)
        {
            if (method.EndsWith("ById")) return d.Id == id;
            return d.Done.Date == (method.EndsWith("Today") ? DateTime.Today : DateTime.Today.AddDays(-1));
        }

        public int OnHand(string sku)
        {
            int n = 0;
            foreach (Doc d in Asns.Values) if (d.Lines.ContainsKey(sku)) n += d.Lines[sku];
            foreach (Doc d in Orders.Values) if (d.Status == "80" && d.Lines.ContainsKey(sku)) n -= d.Lines[sku];
            return n;
        }

        static string Get(Dictionary<string, string> pars, string name)
        {
            string v;
            return pars.TryGetValue(name, out v) ? v : "";
        }

        static string Ok(string code, string desc)
        {
            return "<Response><success>true</success><code>" + code + "</code><desc>" + Esc(desc) + "</desc></Response>";
        }

        static string Fail(string code, string desc)
        {
            return "<Response><success>false</success><code>" + code + "</code><desc>" + Esc(desc) + "</desc></Response>";
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Skus.Clear();
                Orders.Clear();
                Asns.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> s in Skus) sb.AppendFormat("sku {0} {1} onhand={2}\n", s.Key, s.Value, OnHand(s.Key));
            foreach (Doc d in Orders.Values) sb.AppendFormat("order {0} {1} status={2} shipped={3:yyyy-MM-dd}\n", d.Id, d.WmsNo, d.Status, d.Done);
            foreach (Doc d in Asns.Values) sb.AppendFormat("asn {0} {1} status={2}\n", d.Id, d.WmsNo, d.Status);
            return sb.ToString();
        }
    }
}
