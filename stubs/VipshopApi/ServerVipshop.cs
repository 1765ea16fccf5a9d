// Stand-in for the Vipshop JIT supplier API (visopen.vipshop.com/api/scm/<method>.php): keeps the suppliers, orders and
// carriers it is given, answers the pop/* and carriers/* calls of plug-in ZalriTor from them (XML replies) and
// applies its pop/ship, single package or goods split over several packages. Every call must carry a known sid with
// its source and token = md5(source + method + call_time); a wrong one is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace VipshopApi
{
    /// <summary>What the platform holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts in yuan.</summary>
    public class StateVipshop
    {
        public List<SupplierVipshop> Suppliers = new List<SupplierVipshop>();
        public List<OrderVipshop> Orders = new List<OrderVipshop>();
        public List<CarrierVipshop> Carriers = new List<CarrierVipshop>();
    }

    public class SupplierVipshop
    {
        public string Sid, Source;
    }

    public class CarrierVipshop
    {
        public string Code, Name, ShortName;
    }

    /// <summary>Stat: 1 待审核, 10 订单已审核 (may be shipped), 22 已发货, 97 订单已取消 (see the plug-in's GetStatus).</summary>
    public class OrderVipshop
    {
        public string OrderSn, Stat = "10", AddTime, Buyer, State, City, Address, Postcode, Mobile, Tel, BuyerMessage, Remark, Invoice, TransportDay;
        public decimal GoodsMoney, Carriage, FavourableMoney, ExFavMoney;
        public List<GoodVipshop> Goods = new List<GoodVipshop>();
        /// <summary>Set by pop/ship.</summary>
        public string CarriersCode;
        public List<PackageVipshop> Packages = new List<PackageVipshop>();
    }

    public class GoodVipshop
    {
        public string GoodSn, GoodNo, GoodName, Size;
        public int Amount = 1;
        public decimal Price;
    }

    public class PackageVipshop
    {
        public string TransportNo;
        /// <summary>good_sn -> amount in this package.</summary>
        public Dictionary<string, int> Goods = new Dictionary<string, int>();
    }

    public class ServerVipshop
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateVipshop State { get; set; }
        /// <summary>Calls refused for a wrong sid, source or token.</summary>
        public int Refused;

        public ServerVipshop(int port, StateVipshop state)
        {
            State = state ?? new StateVipshop();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public void Start()
        {
            listener.Start();
            Thread t = new Thread(Loop) { IsBackground = true };
            t.Start();
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch { }
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string reply;
            string type = "text/xml; charset=utf-8";
            try
            {
                string body;
                using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = sr.ReadToEnd();
                string raw = ctx.Request.RawUrl;
                string path = raw.Split('?')[0];
                lock (sync)
                {
                    if (path == "/_state")
                    {
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateVipshop>(body);
                        reply = JsonConvert.SerializeObject(State);
                        type = "application/json; charset=utf-8";
                    }
                    else if (path.StartsWith("/api/scm/") && path.EndsWith(".php"))
                    {
                        int q = raw.IndexOf('?');
                        Dictionary<string, string> p = Parse(q < 0 ? "" : raw.Substring(q + 1));
                        foreach (KeyValuePair<string, string> kv in Parse(body)) p[kv.Key] = kv.Value;
                        reply = Api(path.Substring(9, path.Length - 13), p).ToString(SaveOptions.DisableFormatting);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        reply = Fail("404", "method not found").ToString(SaveOptions.DisableFormatting);
                    }
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = Fail("500", "server error:" + ex.Message).ToString(SaveOptions.DisableFormatting);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            try
            {
                ctx.Response.ContentType = type;
                ctx.Response.KeepAlive = false;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// The plug-in puts its values into the query unencoded (dates with a space, the order_list XML), so each pair is
        /// split at its first '=' and percent-decoded.
        /// </summary>
        static Dictionary<string, string> Parse(string query)
        {
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string pair in (query ?? "").Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                p[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return p;
        }

        static XElement Fail(string code, string msg)
        {
            return new XElement("root", new XElement("error_code", code), new XElement("error_msg", msg));
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        public static string Token(string source, string method, string callTime)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(source + method + callTime)).Select(b => b.ToString("x2")));
        }

        XElement Api(string method, Dictionary<string, string> p)
        {
            SupplierVipshop s = State.Suppliers.FirstOrDefault(x => x.Sid == Get(p, "sid"));
            if (s == null) { Refused++; return Fail("10001", "sid is not exists"); }
            if (s.Source != Get(p, "source") || Get(p, "token") != Token(s.Source, method, Get(p, "call_time") ?? ""))
            {
                Refused++;
                return Fail("10002", "not correct sign. please check secret is correct");
            }
            bool encode = Get(p, "xml_urlencode") == "1";
            switch (method)
            {
                case "carriers/get_carriers_list": return new XElement("root", new XElement("list", State.Carriers.Select(c => new XElement("item",
                    new XElement("carriers_code", c.Code), new XElement("carriers_name", c.Name), new XElement("carriers_shortname", c.ShortName)))));
                case "pop/order_list": return OrderList(p, encode);
                case "pop/get_pop_order_goods_list": return GoodsList(p, encode);
                case "pop/export": return Export(p);
                case "pop/ship": return Ship(p);
            }
            return Fail("404", "method not found");
        }

        static string Money(decimal d)
        {
            return d.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>xml_urlencode=1: buyer, address and goods names come URL-encoded.</summary>
        static string Enc(string s, bool encode)
        {
            return encode ? HttpUtility.UrlEncode(s ?? "", Encoding.UTF8) : s ?? "";
        }

        static XElement Order(OrderVipshop o, bool encode)
        {
            return new XElement("item",
                new XElement("order_sn", o.OrderSn), new XElement("stat", o.Stat), new XElement("num", o.Goods.Sum(g => g.Amount)),
                new XElement("goods_money", Money(o.GoodsMoney)), new XElement("carriage", Money(o.Carriage)),
                new XElement("favourable_money", Money(o.FavourableMoney)), new XElement("ex_fav_money", Money(o.ExFavMoney)),
                new XElement("buyer", Enc(o.Buyer, encode)), new XElement("state", o.State), new XElement("city", o.City),
                new XElement("address", Enc(o.Address, encode)), new XElement("postcode", o.Postcode ?? ""),
                new XElement("mobile", o.Mobile ?? ""), new XElement("tel", o.Tel ?? ""), new XElement("add_time", o.AddTime),
                new XElement("buyer_message", o.BuyerMessage ?? ""), new XElement("remark", o.Remark ?? ""),
                new XElement("invoice", o.Invoice ?? ""), new XElement("transport_day", o.TransportDay ?? ""));
        }

        /// <summary>
        /// Orders added in [st_add_time, et_add_time] (or the one order_sn), of one stat when given; p from 1, l at most 100
        /// (default 50). total counts the whole window.
        /// </summary>
        XElement OrderList(Dictionary<string, string> p, bool encode)
        {
            DateTime st, et;
            if (!DateTime.TryParse(Get(p, "st_add_time"), out st) || !DateTime.TryParse(Get(p, "et_add_time"), out et))
                return Fail("20001", "st_add_time/et_add_time is required");
            int page = 1, size = 50;
            if ((Get(p, "p") != null && !int.TryParse(Get(p, "p"), out page)) || (Get(p, "l") != null && !int.TryParse(Get(p, "l"), out size)) || page < 1 || size < 1 || size > 100)
                return Fail("20002", "p/l is not correct");
            string stat = Get(p, "stat"), sn = Get(p, "order_sn");
            var all = State.Orders.Where(o => DateTime.Parse(o.AddTime) >= st && DateTime.Parse(o.AddTime) <= et)
                .Where(o => string.IsNullOrEmpty(stat) || o.Stat == stat).Where(o => string.IsNullOrEmpty(sn) || o.OrderSn == sn)
                .OrderBy(o => DateTime.Parse(o.AddTime)).ThenBy(o => o.OrderSn, StringComparer.Ordinal).ToList();
            return new XElement("root", new XElement("total", all.Count),
                new XElement("list", all.Skip((page - 1) * size).Take(size).Select(o => Order(o, encode))));
        }

        XElement GoodsList(Dictionary<string, string> p, bool encode)
        {
            OrderVipshop o = State.Orders.FirstOrDefault(x => x.OrderSn == Get(p, "order_sn"));
            if (o == null) return Fail("30001", "order is not exists");
            return new XElement("root", new XElement("list", o.Goods.Select(g => new XElement("item",
                new XElement("good_sn", g.GoodSn), new XElement("good_no", g.GoodNo ?? ""), new XElement("good_name", Enc(g.GoodName, encode)),
                new XElement("size", g.Size ?? ""), new XElement("amount", g.Amount), new XElement("price", Money(g.Price))))));
        }

        XElement Export(Dictionary<string, string> p)
        {
            OrderVipshop o = State.Orders.FirstOrDefault(x => x.OrderSn == Get(p, "order_sn"));
            if (o == null) return Fail("30001", "order is not exists");
            return new XElement("root", new XElement("list", Order(o, false)));
        }

        /// <summary>
        /// order_list: root/item per order with order_sn, carriers_code and either transport_no (one package holding all
        /// goods) or packages/item, each with its goods (item: good_sn, amount) and transport_no. The packages together
        /// must hold exactly the order's goods; an audited order (10) becomes shipped (22).
        /// </summary>
        XElement Ship(Dictionary<string, string> p)
        {
            if (string.IsNullOrEmpty(Get(p, "order_list"))) return Fail("20001", "order_list is required");
            XElement list;
            try { list = XElement.Parse(Get(p, "order_list").Trim()); }
            catch (Exception) { return Fail("20003", "order_list is not correct xml"); }
            var done = new List<KeyValuePair<OrderVipshop, List<PackageVipshop>>>();
            foreach (XElement item in list.Elements("item"))
            {
                OrderVipshop o = State.Orders.FirstOrDefault(x => x.OrderSn == (string)item.Element("order_sn"));
                if (o == null) return Fail("30001", "order is not exists:" + (string)item.Element("order_sn"));
                if (!State.Carriers.Any(c => c.Code == (string)item.Element("carriers_code"))) return Fail("30003", "carriers_code is not correct");
                if (o.Stat != "10") return Fail("30002", "order stat is not allowed to ship:" + o.Stat);
                List<PackageVipshop> packages = new List<PackageVipshop>();
                if (item.Element("packages") == null)
                {
                    if (string.IsNullOrEmpty((string)item.Element("transport_no"))) return Fail("20001", "transport_no is required");
                    packages.Add(new PackageVipshop { TransportNo = (string)item.Element("transport_no"), Goods = o.Goods.ToDictionary(g => g.GoodSn, g => g.Amount) });
                }
                else
                {
                    foreach (XElement pack in item.Element("packages").Elements("item"))
                    {
                        PackageVipshop pk = new PackageVipshop { TransportNo = (string)pack.Element("transport_no") };
                        if (string.IsNullOrEmpty(pk.TransportNo)) return Fail("20001", "transport_no is required");
                        foreach (XElement g in pack.Elements("item"))
                        {
                            int amount;
                            if (!int.TryParse((string)g.Element("amount"), out amount) || amount < 1) return Fail("30004", "amount is not correct");
                            string goodSn = (string)g.Element("good_sn") ?? "";
                            pk.Goods[goodSn] = (pk.Goods.ContainsKey(goodSn) ? pk.Goods[goodSn] : 0) + amount;
                        }
                        packages.Add(pk);
                    }
                    foreach (string goodSn in packages.SelectMany(x => x.Goods.Keys).Distinct())
                        if (!o.Goods.Any(g => g.GoodSn == goodSn)) return Fail("30005", "good_sn is not in the order:" + goodSn);
                    foreach (GoodVipshop g in o.Goods)
                        if (packages.Sum(x => x.Goods.ContainsKey(g.GoodSn) ? x.Goods[g.GoodSn] : 0) != g.Amount)
                            return Fail("30006", "packages do not hold the order's goods:" + g.GoodSn);
                }
                done.Add(new KeyValuePair<OrderVipshop, List<PackageVipshop>>(o, packages));
            }
            if (done.Count == 0) return Fail("20003", "order_list is empty");
            foreach (var d in done)
            {
                d.Key.CarriersCode = (string)list.Elements("item").First(i => (string)i.Element("order_sn") == d.Key.OrderSn).Element("carriers_code");
                d.Key.Stat = "22";
                d.Key.Packages = d.Value;
            }
            return new XElement("root", new XElement("list", done.Select(d => new XElement("item",
                new XElement("order_sn", d.Key.OrderSn), new XElement("result", "ok")))));
        }
    }
}
