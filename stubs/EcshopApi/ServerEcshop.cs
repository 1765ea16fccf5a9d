// Stand-in for the API page of an ECShop shop site (the URL of the shop's key1, e.g. http://shop/api.php): keeps the
// accounts, orders and goods (with their products) it is given, answers the act=... calls of plug-in PrisaRo from them
// (XML replies) and applies its shipping, stock and on/off-sale calls. Every call must carry the account's token and
// ac = MD5(the other values in key order + "ac"); the list and shipping calls also its username and password. A wrong
// one is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace EcshopApi
{
    /// <summary>What the shop site holds. Times are "yyyy-MM-dd HH:mm:ss" (sent as Unix seconds); amounts in yuan.</summary>
    public class StateEcshop
    {
        public List<AccountEcshop> Accounts = new List<AccountEcshop>();
        public List<OrderEcshop> Orders = new List<OrderEcshop>();
        public List<GoodsEcshop> Goods = new List<GoodsEcshop>();
    }

    public class AccountEcshop
    {
        public string UserName, Password, Token;
    }

    /// <summary>
    /// order_status 0 未确认, 1 已确认, 2 取消, 3 无效; pay_status 0 未付款, 2 已付款, 4 货到付款 (the plug-in's reading);
    /// shipping_status 0 未发货, 1 已发货, 2 已收货.
    /// </summary>
    public class OrderEcshop
    {
        public string OrderSn, UserName, Consignee, Email, Province, City, District, Address, Zipcode, Tel, Mobile, Postscript, BestTime, ToBuyer;
        public string OrderStatus = "1", PayStatus = "2", ShippingStatus = "0", ShippingName, InvPayee, InvContent;
        public string AddTime, ConfirmTime, PayTime, ShippingTime, LastModify;
        public decimal GoodsAmount, ShippingFee, Preferential, MoneyPaid, OrderAmount;
        /// <summary>Set by set_order_status_center.</summary>
        public string InvoiceNo;
        public List<OrderGoodsEcshop> Goods = new List<OrderGoodsEcshop>();
    }

    public class OrderGoodsEcshop
    {
        public string GoodsId, GoodsName, GoodsSn, ProductId = "0", ProductSn = "", GoodsAttr = "";
        public int GoodsNumber = 1;
        public decimal GoodsPrice, MarketPrice;
    }

    /// <summary>Goods; with products (one per attribute combination) the stock is theirs, else goods_number.</summary>
    public class GoodsEcshop
    {
        public string GoodsId, GoodsSn, GoodsName, CatId = "1", BrandId = "0", GoodsType = "0", GoodsImg = "", LastUpdate;
        public int GoodsNumber, IsOnSale = 1;
        public decimal ShopPrice, MarketPrice, GoodsWeight;
        public List<ProductEcshop> Products = new List<ProductEcshop>();
    }

    public class ProductEcshop
    {
        public string ProductId, ProductSn, GoodsAttr;
        public int ProductNumber;
    }

    public class ServerEcshop
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateEcshop State { get; set; }
        /// <summary>Calls refused for a wrong account, token or ac.</summary>
        public int Refused;

        public ServerEcshop(int port, StateEcshop state)
        {
            State = state ?? new StateEcshop();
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
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateEcshop>(body);
                        reply = JsonConvert.SerializeObject(State);
                        type = "application/json; charset=utf-8";
                    }
                    else if (path == "/api.php")
                    {
                        int q = raw.IndexOf('?');
                        var nv = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
                        nv.Add(HttpUtility.ParseQueryString(body, Encoding.UTF8));
                        reply = Api(nv.AllKeys.Where(k => k != null).ToDictionary(k => k, k => nv[k])).ToString();
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        reply = Fail("0x404 not found", false).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = Fail("0x500 " + ex.Message, false).ToString();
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

        /// <summary>A refusal: result [fail] and a message; data false where the call was understood but not done.</summary>
        static XElement Fail(string msg, bool understood)
        {
            return new XElement("ecshop", new XElement("result", "[fail]"), understood ? new XElement("data", "false") : null, new XElement("msg", msg));
        }

        static XElement Ok(params object[] content)
        {
            return new XElement("ecshop", new XElement("result", "[success]"), content);
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        /// <summary>The values (ac left out) in key order, then "ac"; MD5 as uppercase hex.</summary>
        public static string Ac(Dictionary<string, string> p)
        {
            SortedList<string, string> sorted = new SortedList<string, string>();
            foreach (KeyValuePair<string, string> kv in p) if (kv.Key != "ac") sorted.Add(kv.Key, kv.Value);
            StringBuilder sb = new StringBuilder();
            foreach (string v in sorted.Values) sb.Append(v);
            sb.Append("ac");
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString())).Select(b => b.ToString("X2")));
        }

        static readonly DateTime Epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        /// <summary>Unix seconds as the plug-in counts them (local time since 1970-01-01 UTC in local time).</summary>
        public static string Stamp(string time)
        {
            return string.IsNullOrEmpty(time) ? "0" : ((long)(DateTime.Parse(time) - Epoch).TotalSeconds).ToString();
        }

        static DateTime? FromStamp(string s)
        {
            long v;
            return long.TryParse(s, out v) ? Epoch.AddSeconds(v) : (DateTime?)null;
        }

        XElement Api(Dictionary<string, string> p)
        {
            string act = Get(p, "act");
            bool withAccount = act == "search_order_list" || act == "search_goods_list" || act == "set_order_status_center";
            AccountEcshop account = State.Accounts.FirstOrDefault(a => a.Token == Get(p, "token")
                && (!withAccount || (a.UserName == Get(p, "username") && a.Password == Get(p, "password"))));
            if (account == null) { Refused++; return Fail("0x001 用户名、密码或token错误", false); }
            if (Get(p, "ac") != Ac(p)) { Refused++; return Fail("0x002 ac校验失败", false); }
            switch (act)
            {
                case "search_order_list": return OrderList(p);
                case "search_goods_list": return GoodsList(p);
                case "set_order_status_center": return Ship(p);
                case "update_goods_number": return GoodsNumber(p);
                case "update_products_number": return ProductNumber(p);
                case "toggle_on_sale": return ToggleOnSale(p);
            }
            return Fail("0x004 act不存在", false);
        }

        static bool InWindow(string time, Dictionary<string, string> p)
        {
            DateTime t = DateTime.Parse(time);
            DateTime? st = FromStamp(Get(p, "last_modify_st_time")), en = FromStamp(Get(p, "last_modify_en_time"));
            return (st == null || t >= st.Value) && (en == null || t <= en.Value);
        }

        /// <summary>pages from 1, counts rows a page (default 20).</summary>
        static IEnumerable<T> Page<T>(List<T> all, Dictionary<string, string> p)
        {
            int page, size;
            if (!int.TryParse(Get(p, "pages"), out page) || page < 1) page = 1;
            if (!int.TryParse(Get(p, "counts"), out size) || size < 1) size = 20;
            return all.Skip((page - 1) * size).Take(size);
        }

        static string Money(decimal d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Orders modified in the window, filtered by the status fields given; counts = all of the window.</summary>
        XElement OrderList(Dictionary<string, string> p)
        {
            var all = State.Orders.Where(o => InWindow(o.LastModify ?? o.AddTime, p))
                .Where(o => string.IsNullOrEmpty(Get(p, "order_status")) || o.OrderStatus == Get(p, "order_status"))
                .Where(o => string.IsNullOrEmpty(Get(p, "pay_status")) || o.PayStatus == Get(p, "pay_status"))
                .Where(o => string.IsNullOrEmpty(Get(p, "shipping_status")) || o.ShippingStatus == Get(p, "shipping_status"))
                .OrderBy(o => DateTime.Parse(o.AddTime)).ThenBy(o => o.OrderSn, StringComparer.Ordinal).ToList();
            if (all.Count == 0) return Fail("0x003 no data to back", false);
            return Ok(new XElement("info", new XElement("counts", all.Count), new XElement("data_info", Page(all, p).Select(o => new XElement("item",
                new XElement("order_sn", o.OrderSn), new XElement("user_name", o.UserName ?? ""), new XElement("consignee", o.Consignee),
                new XElement("email", o.Email ?? ""), new XElement("province", o.Province), new XElement("city", o.City),
                new XElement("district", o.District), new XElement("address", o.Address), new XElement("zipcode", o.Zipcode ?? ""),
                new XElement("tel", o.Tel ?? ""), new XElement("mobile", o.Mobile ?? ""), new XElement("postscript", o.Postscript ?? ""),
                new XElement("best_time", o.BestTime ?? ""), new XElement("to_buyer", o.ToBuyer ?? ""),
                new XElement("order_status", o.OrderStatus), new XElement("pay_status", o.PayStatus), new XElement("shipping_status", o.ShippingStatus),
                new XElement("shipping_name", o.ShippingName ?? ""), new XElement("invoice_no", o.InvoiceNo ?? ""),
                new XElement("inv_payee", o.InvPayee ?? ""), new XElement("inv_content", o.InvContent ?? ""),
                new XElement("goods_amount", Money(o.GoodsAmount)), new XElement("fee", Money(o.ShippingFee)), new XElement("preferential", Money(o.Preferential)),
                new XElement("money_paid", Money(o.MoneyPaid)), new XElement("order_amount", Money(o.OrderAmount)),
                new XElement("add_time", Stamp(o.AddTime)), new XElement("confirm_time", Stamp(o.ConfirmTime)), new XElement("pay_time", Stamp(o.PayTime)),
                new XElement("shipping_time", Stamp(o.ShippingTime)),
                new XElement("goods", o.Goods.Select(g => new XElement("item",
                    new XElement("goods_id", g.GoodsId), new XElement("goods_name", g.GoodsName), new XElement("goods_sn", g.GoodsSn),
                    new XElement("product_id", g.ProductId), new XElement("product_sn", g.ProductSn ?? ""), new XElement("goods_attr", g.GoodsAttr ?? ""),
                    new XElement("goods_number", g.GoodsNumber), new XElement("goods_price", Money(g.GoodsPrice)),
                    new XElement("market_price", Money(g.MarketPrice))))))))));
        }

        /// <summary>Goods modified in the window: one row per product, or one for goods without products.</summary>
        XElement GoodsList(Dictionary<string, string> p)
        {
            var rows = new List<XElement>();
            foreach (GoodsEcshop g in State.Goods.Where(x => InWindow(x.LastUpdate, p)).OrderBy(x => x.GoodsId, StringComparer.Ordinal))
            {
                Func<ProductEcshop, XElement> row = pr => new XElement("item",
                    new XElement("goods_id", g.GoodsId), new XElement("cat_id", g.CatId), new XElement("goods_sn", g.GoodsSn),
                    new XElement("goods_name", g.GoodsName), new XElement("brand_id", g.BrandId), new XElement("goods_weight", g.GoodsWeight),
                    new XElement("market_price", Money(g.MarketPrice)), new XElement("shop_price", Money(g.ShopPrice)), new XElement("goods_type", g.GoodsType),
                    new XElement("goods_img", g.GoodsImg), new XElement("is_on_sale", g.IsOnSale), new XElement("last_modify", Stamp(g.LastUpdate)),
                    new XElement("goods_number", g.GoodsNumber),
                    new XElement("product_id", pr == null ? "0" : pr.ProductId), new XElement("product_sn", pr == null ? "" : pr.ProductSn),
                    new XElement("product_number", pr == null ? g.GoodsNumber : pr.ProductNumber), new XElement("goods_attr", pr == null ? "" : pr.GoodsAttr));
                if (g.Products.Count == 0) rows.Add(row(null));
                else rows.AddRange(g.Products.Select(row));
            }
            if (rows.Count == 0) return Fail("0x003 no data to back", false);
            return Ok(new XElement("info", new XElement("counts", rows.Count), new XElement("data_info", Page(rows, p))));
        }

        /// <summary>order_status 1 with an invoice number (outid): a paid (or cash on delivery) order not yet shipped is shipped.</summary>
        XElement Ship(Dictionary<string, string> p)
        {
            OrderEcshop o = State.Orders.FirstOrDefault(x => x.OrderSn == Get(p, "order_id"));
            if (o == null) return Fail("订单号不对:" + Get(p, "order_id"), true);
            if (Get(p, "order_status") != "1" || string.IsNullOrEmpty(Get(p, "outid"))) return Fail("0x004 缺少发货单号", true);
            if ((o.PayStatus != "2" && o.PayStatus != "4") || o.ShippingStatus != "0" || o.OrderStatus == "2" || o.OrderStatus == "3")
                return Fail("0x005 订单状态不允许发货", true);
            o.ShippingStatus = "1";
            o.InvoiceNo = Get(p, "outid");
            o.ShippingTime = o.LastModify = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok(new XElement("data", "true"));
        }

        static bool Number(Dictionary<string, string> p, out int n)
        {
            return int.TryParse(Get(p, "store"), out n) && n >= 0;
        }

        /// <summary>Stock of goods without products, by goods_sn.</summary>
        XElement GoodsNumber(Dictionary<string, string> p)
        {
            GoodsEcshop g = State.Goods.FirstOrDefault(x => x.GoodsSn == Get(p, "goods_sn"));
            int n;
            if (g == null) return Fail("0x006 商品不存在", true);
            if (!Number(p, out n)) return Fail("0x004 库存数量错误", true);
            g.GoodsNumber = n;
            g.LastUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok(new XElement("data", "true"));
        }

        /// <summary>Stock of one product, named by its product_id or its product_sn.</summary>
        XElement ProductNumber(Dictionary<string, string> p)
        {
            string id = Get(p, "product_id");
            GoodsEcshop g = State.Goods.FirstOrDefault(x => x.Products.Any(pr => pr.ProductId == id || pr.ProductSn == id));
            int n;
            if (g == null) return Fail("0x006 货品不存在", true);
            if (!Number(p, out n)) return Fail("0x004 库存数量错误", true);
            g.Products.First(pr => pr.ProductId == id || pr.ProductSn == id).ProductNumber = n;
            g.GoodsNumber = g.Products.Sum(pr => pr.ProductNumber);
            g.LastUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok(new XElement("data", "true"));
        }

        /// <summary>good_status 1 puts the goods on sale, 0 takes them off.</summary>
        XElement ToggleOnSale(Dictionary<string, string> p)
        {
            GoodsEcshop g = State.Goods.FirstOrDefault(x => x.GoodsId == Get(p, "good_id"));
            if (g == null) return Fail("0x006 商品不存在", true);
            if (Get(p, "good_status") != "0" && Get(p, "good_status") != "1") return Fail("0x004 good_status错误", true);
            g.IsOnSale = int.Parse(Get(p, "good_status"));
            g.LastUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok(new XElement("data", "true"));
        }
    }
}
