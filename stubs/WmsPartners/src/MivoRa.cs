// Stand-in for the 富勒 (Flux WMS datahub) ERP web services: putSKUData / putSOData / putASNData on .../ERP and processSP on .../ERP/Service3.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// SOAP services at /datahubWeb/WMSSOAP2/WSERPService/ERP (putSKUData, putSOData, putASNData) and .../ERP/Service3
    /// (processSP). Each call carries wmsSecurityInfo (username, password: must be a known account) and wmsParam
    /// (customerid, warehouseid); the data parameter is the wmsSkuInfo / wmsSOInfo / wmsASNInfo document. A batch is
    /// taken whole or not at all: a product without SKU or name, an order or ASN without lines or with an unknown SKU
    /// refuses it. processSP with messageid 106_CANCEL cancels the orders listed in &lt;param&gt; (all must be known and not
    /// cancelled). The answer is a wmsResultInfo document (returnFlag 1 = taken).
    /// </summary>
    public class MivoRa : SoapPartner
    {
        public override string Name { get { return "富勒"; } }
        protected override string Namespace { get { return "http://ws.webservices.services.adapter.datahub/"; } }

        /// <summary>username → password</summary>
        public readonly Dictionary<string, string> Accounts = new Dictionary<string, string>();
        public readonly Dictionary<string, string> Skus = new Dictionary<string, string>();
        /// <summary>order number → status (NEW / CANCEL) and lines</summary>
        public readonly Dictionary<string, Doc> Orders = new Dictionary<string, Doc>();
        public readonly Dictionary<string, Doc> Asns = new Dictionary<string, Doc>();

        public class Doc
        {
            public string Id, Type, Customer, Warehouse, Status = "NEW";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        public MivoRa()
        {
            Accounts.Add("FLUSER01", "flpass01");
        }

        protected override string Call(string path, string method, Dictionary<string, string> pars)
        {
            string user, pwd;
            XmlDocument security = Load(Get(pars, "wmsSecurityInfo"));
            user = Text(security.DocumentElement, "username");
            pwd = Text(security.DocumentElement, "password");
            string known;
            if (!Accounts.TryGetValue(user, out known) || known != pwd) return Result("0", "0001", "用户名或密码错误");
            XmlDocument param = Load(Get(pars, "wmsParam"));
            string customer = Text(param.DocumentElement, "customerid");
            string warehouse = Text(param.DocumentElement, "warehouseid");
            switch (method)
            {
                case "putSKUData":
                    {
                        XmlDocument info = Load(Get(pars, "skuInfo"));
                        List<KeyValuePair<string, string>> skus = new List<KeyValuePair<string, string>>();
                        foreach (XmlElement h in info.DocumentElement.SelectNodes("wmsSkuHeaders"))
                        {
                            string sku = Text(h, "SKU"), descr = Text(h, "DESCR_C");
                            if (sku.Length == 0 || descr.Length == 0) return Result("0", "0100", "商品缺少SKU或名称");
                            skus.Add(new KeyValuePair<string, string>(sku, descr));
                        }
                        if (skus.Count == 0) return Result("0", "0101", "没有商品");
                        foreach (KeyValuePair<string, string> s in skus) Skus[s.Key] = s.Value;
                        return Result("1", "0000", "成功导入" + skus.Count + "个商品");
                    }
                case "putSOData":
                    {
                        XmlDocument info = Load(Get(pars, "soInfo"));
                        List<Doc> docs = new List<Doc>();
                        foreach (XmlElement h in info.DocumentElement.SelectNodes("wmsSOHeaders"))
                        {
                            Doc d = new Doc { Id = Text(h, "ORDERNO"), Type = Text(h, "ORDERTYPE"), Customer = customer, Warehouse = warehouse };
                            string refuse = Lines(h, d, "QTYORDERED");
                            if (refuse != null) return Result("0", "0200", d.Id + refuse);
                            Doc old;
                            if (Orders.TryGetValue(d.Id, out old) && old.Status == "CANCEL") return Result("0", "0201", d.Id + "已取消");
                            docs.Add(d);
                        }
                        if (docs.Count == 0) return Result("0", "0202", "没有订单");
                        foreach (Doc d in docs) Orders[d.Id] = d;
                        return Result("1", "0000", "成功导入" + docs.Count + "个订单");
                    }
                case "putASNData":
                    {
                        XmlDocument info = Load(Get(pars, "asnInfo"));
                        List<Doc> docs = new List<Doc>();
                        foreach (XmlElement h in info.DocumentElement.SelectNodes("wmsASNHeaders"))
                        {
                            Doc d = new Doc { Id = Text(h, "ASNNO"), Type = Text(h, "ASNTYPE"), Customer = customer, Warehouse = warehouse };
                            string refuse = Lines(h, d, "EXPECTEDQTY");
                            if (refuse != null) return Result("0", "0300", d.Id + refuse);
                            docs.Add(d);
                        }
                        if (docs.Count == 0) return Result("0", "0302", "没有入库单");
                        foreach (Doc d in docs) Asns[d.Id] = d;
                        return Result("1", "0000", "成功导入" + docs.Count + "个入库单");
                    }
                case "processSP":
                    {
                        if (Text(param.DocumentElement, "messageid") != "106_CANCEL") return Result("0", "0400", "不支持的消息");
                        List<Doc> docs = new List<Doc>();
                        foreach (XmlElement p in param.DocumentElement.SelectNodes("param"))
                        {
                            Doc d;
                            if (!Orders.TryGetValue(p.InnerText.Trim(), out d)) return Result("0", "0401", p.InnerText + "订单不存在");
                            if (d.Status == "CANCEL") return Result("0", "0402", p.InnerText + "已取消");
                            docs.Add(d);
                        }
                        foreach (Doc d in docs) d.Status = "CANCEL";
                        return Result("1", "0000", "成功取消" + docs.Count + "个订单");
                    }
            }
            throw new SoapFault("未知的方法：" + method);
        }

        /// <summary>Reads the detailsItem lines into d; gives the reason of a refusal, or null.</summary>
        string Lines(XmlElement header, Doc d, string qtyName)
        {
            if (d.Id.Length == 0) return "单号为空";
            foreach (XmlElement l in header.SelectNodes("detailsItem"))
            {
                string sku = Text(l, "SKU");
                if (!Skus.ContainsKey(sku)) return "商品" + sku + "不存在";
                d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + Int(Text(l, qtyName));
            }
            return d.Lines.Count == 0 ? "没有明细" : null;
        }

        static string Get(Dictionary<string, string> pars, string name)
        {
            string v;
            return pars.TryGetValue(name, out v) ? v : "";
        }

        string Result(string flag, string code, string desc)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-16\"?><wmsResultInfo><returnCode>" + code + "</returnCode><returnDesc>"
                + Esc(desc) + "</returnDesc><returnFlag>" + flag + "</returnFlag></wmsResultInfo>";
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
            foreach (KeyValuePair<string, string> s in Skus) sb.AppendFormat("sku {0} {1}\n", s.Key, s.Value);
            foreach (Doc d in Orders.Values) sb.AppendFormat("so {0} {1} {2} {3}\n", d.Id, d.Type, d.Status, Lines(d));
            foreach (Doc d in Asns.Values) sb.AppendFormat("asn {0} {1} {2}\n", d.Id, d.Type, Lines(d));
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
