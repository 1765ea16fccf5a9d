// Stand-in for the Dangdang open API (api.open.dangdang.com/openapi/rest): keeps the shops, orders and items it is
// given, answers the calls of plug-in SolnoRix from them (XML in GBK) and applies its goods.send (multipart
// deliveryReport.xml) and stock updates. A call whose md5 sign over the system parameters is wrong is refused.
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
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace DangdangApi
{
    /// <summary>What the platform holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts in yuan.</summary>
    public class StateDangdang
    {
        public List<ShopDangdang> Shops = new List<ShopDangdang>();
        public List<OrderDangdang> Orders = new List<OrderDangdang>();
        public List<ItemDangdang> Items = new List<ItemDangdang>();
    }

    public class ShopDangdang
    {
        public string AppKey, Secret, Session;
    }

    /// <summary>OrderState: 100 等待到款, 101 等待发货, 300 已发货, 400 已送达, 1000 交易成功, -100 取消.</summary>
    public class OrderDangdang
    {
        public string OrderID, OrderState = "101", OrderTime, PayTime, LastModifyTime, BuyerPayMode = "网上支付";
        public string ConsigneeName, Province, City, Area, Addr, Postcode, Tel, Mobile, Remark, Message, Label;
        public decimal Postage, GoodsMoney, GiftCardMoney, AccountBalance;
        public string SendCompany, SendOrderID, SendDate;
        public List<OrderItemDangdang> Items = new List<OrderItemDangdang>();
    }

    public class OrderItemDangdang
    {
        public string ItemID, OuterItemID, ItemName, SpecialAttribute;
        public decimal MarketPrice, UnitPrice;
        public int OrderCount = 1;
    }

    /// <summary>ItemState 上架 (its 9997, 出售中) or 下架 (its 9998, 仓库中). Without Skus the item has its own stock.</summary>
    public class ItemDangdang
    {
        public string ItemID, OuterItemID, ItemName, Brand, ItemState = "上架";
        public decimal MarketPrice, UnitPrice;
        public int StockCount;
        public List<SkuDangdang> Skus = new List<SkuDangdang>();
    }

    public class SkuDangdang
    {
        public string SubItemID, OuterItemID, SpecialAttribute;
        public decimal UnitPrice;
        public int StockCount;
    }

    public class ServerDangdang
    {
        static readonly Encoding Gbk = Encoding.GetEncoding("gb2312");
        static readonly string[] SystemParams = { "app_key", "session", "sign_method", "timestamp", "format", "v", "method" };
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateDangdang State { get; set; }
        /// <summary>Calls refused for unknown credentials or a wrong sign.</summary>
        public int Refused;

        public ServerDangdang(int port, StateDangdang state)
        {
            State = state ?? new StateDangdang();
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
            int code = 200;
            byte[] bytes;
            string type = "text/xml; charset=GBK";
            try
            {
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                string raw = ctx.Request.RawUrl;
                string path = raw.Split('?')[0];
                lock (sync)
                {
                    if (path == "/_state")
                    {
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateDangdang>(Encoding.UTF8.GetString(body));
                        bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(State, Newtonsoft.Json.Formatting.Indented));
                        type = "application/json; charset=utf-8";
                    }
                    else if (path == "/openapi/rest")
                    {
                        int q = raw.IndexOf('?');
                        var query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
                        Dictionary<string, string> p = query.AllKeys.Where(k => k != null).ToDictionary(k => k, k => query[k]);
                        bytes = Xml(Api(p, body, ctx.Request.ContentType));
                    }
                    else
                    {
                        code = 404;
                        bytes = Xml(Fail("", "404", "not found"));
                    }
                }
            }
            catch (Exception ex)
            {
                code = 500;
                bytes = Xml(Fail("", "500", "系统异常:" + ex.Message));
            }
            // The listener itself may already have answered (411 for a post without a length) and closed it.
            try
            {
                ctx.Response.StatusCode = code;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        static byte[] Xml(XElement root)
        {
            return Gbk.GetBytes("<?xml version=\"1.0\" encoding=\"GBK\"?>" + root.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>The platform's refusal: &lt;Error&gt; with operation, operCode and desc.</summary>
        static XElement Fail(string method, string code, string desc)
        {
            return new XElement("response", new XElement("Error", new XElement("operation", method), new XElement("operCode", code), new XElement("desc", desc)));
        }

        static XElement Head(string method, params object[] content)
        {
            return new XElement("response", new XElement("functionID", method), new XElement("time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), content);
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        static int Int(string s, int def)
        {
            int v;
            return int.TryParse(s, out v) && v > 0 ? v : def;
        }

        static string Money(decimal d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>MD5(secret + system parameters sorted by name, name and value joined + secret), uppercase hex.</summary>
        static string Sign(Dictionary<string, string> p, string secret)
        {
            SortedList<string, string> sorted = new SortedList<string, string>();
            foreach (string k in SystemParams) if (p.ContainsKey(k)) sorted.Add(k, p[k]);
            StringBuilder sb = new StringBuilder(secret);
            foreach (KeyValuePair<string, string> kv in sorted) sb.Append(kv.Key).Append(kv.Value);
            sb.Append(secret);
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()))).Replace("-", "");
        }


        XElement Api(Dictionary<string, string> p, byte[] body, string contentType)
        {
            string method = Get(p, "method") ?? "";
            if (string.IsNullOrEmpty(Get(p, "app_key"))) { Refused++; return Fail(method, "410", "身份验证错误: 店铺ID为空"); }
            ShopDangdang shop = State.Shops.FirstOrDefault(s => s.AppKey == Get(p, "app_key"));
            if (shop == null) { Refused++; return Fail(method, "411", "身份验证错误: 店铺ID不存在"); }
            if (string.IsNullOrEmpty(Get(p, "sign"))) { Refused++; return Fail(method, "412", "身份验证错误: Key值为空"); }
            if (Get(p, "session") != shop.Session || Get(p, "sign") != Sign(p, shop.Secret)) { Refused++; return Fail(method, "413", "身份验证错误: Key值错误"); }
            switch (method)
            {
                case "dangdang.orders.list.get": return OrderList(p);
                case "dangdang.order.details.get": return OrderDetail(p);
                case "dangdang.order.goods.send": return GoodsSend(body, contentType);
                case "dangdang.items.list.get": return ItemList(p);
                case "dangdang.item.get": return ItemGet(p);
                case "dangdang.item.stock.update": return StockUpdate(p);
            }
            return Fail(method, "500", "方法不存在");
        }

        static string Addr(OrderDangdang o)
        {
            return string.Join(" ", new[] { o.Province, o.City, o.Area, o.Addr }.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>Orders created between osd and oed (dates), or changed between lastModifyTime_start and _end; os = state.</summary>
        XElement OrderList(Dictionary<string, string> p)
        {
            IEnumerable<OrderDangdang> q = State.Orders;
            DateTime osd, oed, ms, me;
            if (DateTime.TryParse(Get(p, "osd"), out osd)) q = q.Where(o => DateTime.Parse(o.OrderTime).Date >= osd.Date);
            if (DateTime.TryParse(Get(p, "oed"), out oed)) q = q.Where(o => DateTime.Parse(o.OrderTime).Date <= oed.Date);
            if (DateTime.TryParse(Get(p, "lastModifyTime_start"), out ms)) q = q.Where(o => DateTime.Parse(o.LastModifyTime ?? o.OrderTime) >= ms);
            if (DateTime.TryParse(Get(p, "lastModifyTime_end"), out me)) q = q.Where(o => DateTime.Parse(o.LastModifyTime ?? o.OrderTime) <= me);
            string os = Get(p, "os");
            if (!string.IsNullOrEmpty(os)) q = q.Where(o => o.OrderState == os);
            List<OrderDangdang> all = q.OrderBy(o => DateTime.Parse(o.OrderTime)).ThenBy(o => o.OrderID, StringComparer.Ordinal).ToList();
            int page = Int(Get(p, "p"), 1), size = Int(Get(p, "pageSize"), 20);
            return Head("dangdang.orders.list.get",
                new XElement("totalInfo", new XElement("orderCount", all.Count), new XElement("pageSize", size),
                    new XElement("pageTotal", (all.Count + size - 1) / size), new XElement("currentPage", page)),
                new XElement("OrdersList", all.Skip((page - 1) * size).Take(size).Select(o => new XElement("OrderInfo",
                    new XElement("orderID", o.OrderID), new XElement("orderState", o.OrderState),
                    new XElement("consigneeName", o.ConsigneeName), new XElement("consigneeAddr", Addr(o)),
                    new XElement("consigneeTel", o.Tel), new XElement("consigneeMobileTel", o.Mobile),
                    new XElement("sendGoodsMode", "送货上门"), new XElement("orderMoney", Money(o.GoodsMoney + o.Postage)),
                    new XElement("remark", o.Remark), new XElement("orderTimeStart", o.OrderTime),
                    new XElement("lastModifyTime", o.LastModifyTime ?? o.OrderTime), new XElement("label", o.Label),
                    new XElement("sendDate", o.SendDate)))));
        }

        XElement OrderDetail(Dictionary<string, string> p)
        {
            OrderDangdang o = State.Orders.FirstOrDefault(x => x.OrderID == Get(p, "o"));
            if (o == null) return Fail("dangdang.order.details.get", "1001", "订单不存在");
            XElement ops = new XElement("OrderOperateList",
                new XElement("OperateInfo", new XElement("operateTime", o.OrderTime), new XElement("operateDetails", "顾客下单")));
            if (!string.IsNullOrEmpty(o.PayTime))
                ops.Add(new XElement("OperateInfo", new XElement("operateTime", o.PayTime), new XElement("operateDetails", "顾客已付款")));
            return Head("dangdang.order.details.get",
                new XElement("orderID", o.OrderID), new XElement("orderState", o.OrderState),
                new XElement("message", o.Message), new XElement("remark", o.Remark), new XElement("label", o.Label),
                new XElement("lastModifyTime", o.LastModifyTime ?? o.OrderTime), new XElement("sendDate", o.SendDate),
                new XElement("buyerInfo", new XElement("buyerPayMode", o.BuyerPayMode), new XElement("goodsMoney", Money(o.GoodsMoney)),
                    new XElement("postage", Money(o.Postage)), new XElement("giftCardMoney", Money(o.GiftCardMoney)),
                    new XElement("accountBalance", Money(o.AccountBalance)),
                    new XElement("totalBarginPrice", Money(o.GoodsMoney + o.Postage - o.GiftCardMoney - o.AccountBalance))),
                new XElement("sendGoodsInfo", new XElement("consigneeName", o.ConsigneeName), new XElement("consigneeAddr", Addr(o)),
                    new XElement("consigneePostcode", o.Postcode), new XElement("consigneeAddr_State", "中国"),
                    new XElement("consigneeAddr_Province", o.Province), new XElement("consigneeAddr_City", o.City),
                    new XElement("consigneeAddr_Area", o.Area), new XElement("consigneeTel", o.Tel),
                    new XElement("consigneeMobileTel", o.Mobile), new XElement("sendGoodsMode", "送货上门"),
                    new XElement("sendCompany", o.SendCompany), new XElement("sendOrderID", o.SendOrderID)),
                new XElement("ItemsList", o.Items.Select(i => new XElement("ItemInfo",
                    new XElement("itemID", i.ItemID), new XElement("outerItemID", i.OuterItemID), new XElement("itemName", i.ItemName),
                    new XElement("specialAttribute", i.SpecialAttribute), new XElement("marketPrice", Money(i.MarketPrice)),
                    new XElement("unitPrice", Money(i.UnitPrice)), new XElement("orderCount", i.OrderCount)))),
                ops);
        }

        /// <summary>
        /// The multipart file sendGoods (deliveryReport.xml): each OrderInfo of an order waiting for shipment (101)
        /// with a courier and waybill becomes shipped (300).
        /// </summary>
        XElement GoodsSend(byte[] body, string contentType)
        {
            const string method = "dangdang.order.goods.send";
            int b = (contentType ?? "").IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0) return Fail(method, "500", "没有发货文件");
            byte[] end = Encoding.ASCII.GetBytes("\r\n--" + contentType.Substring(b + 9).Trim());
            int start = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
            int stop = start < 0 ? -1 : IndexOf(body, end, start + 4);
            if (start < 0 || stop < 0) return Fail(method, "500", "发货文件不完整");
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(body, start + 4, stop - start - 4));
            XElement list = new XElement("OrdersList");
            foreach (XmlNode info in doc.SelectNodes("request/OrdersList/OrderInfo"))
            {
                string id = Text(info, "orderID"), company = Text(info, "logisticsName"), waybill = Text(info, "logisticsOrderID");
                OrderDangdang o = State.Orders.FirstOrDefault(x => x.OrderID == id);
                string code = "0", text = "发货成功";
                if (o == null) { code = "1001"; text = "订单不存在"; }
                else if (o.OrderState != "101") { code = "1002"; text = "订单状态不允许发货:" + o.OrderState; }
                else if (string.IsNullOrEmpty(company) || string.IsNullOrEmpty(waybill)) { code = "1003"; text = "物流公司或物流单号为空"; }
                else
                {
                    o.OrderState = "300";
                    o.SendCompany = company;
                    o.SendOrderID = waybill;
                    o.SendDate = o.LastModifyTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                list.Add(new XElement("OrderInfo", new XElement("orderID", id), new XElement("orderOperCode", code), new XElement("orderOperation", text)));
            }
            return Head(method, new XElement("Result", list));
        }

        static string Text(XmlNode n, string name)
        {
            XmlNode c = n.SelectSingleNode(name);
            return c == null ? "" : c.InnerText;
        }

        static int IndexOf(byte[] data, byte[] what, int from)
        {
            for (int i = from; i <= data.Length - what.Length; i++)
            {
                int j = 0;
                while (j < what.Length && data[i + j] == what[j]) j++;
                if (j == what.Length) return i;
            }
            return -1;
        }

        static int Stock(ItemDangdang i)
        {
            return i.Skus.Count > 0 ? i.Skus.Sum(s => s.StockCount) : i.StockCount;
        }

        XElement ItemList(Dictionary<string, string> p)
        {
            IEnumerable<ItemDangdang> q = State.Items;
            string its = Get(p, "its");
            if (its == "9997") q = q.Where(i => i.ItemState == "上架");
            else if (its == "9998") q = q.Where(i => i.ItemState != "上架");
            List<ItemDangdang> all = q.OrderBy(i => i.ItemID, StringComparer.Ordinal).ToList();
            int page = Int(Get(p, "p"), 1), size = Int(Get(p, "pageSize"), 20);
            return Head("dangdang.items.list.get",
                new XElement("totalInfo", new XElement("itemsCount", all.Count), new XElement("pageSize", size),
                    new XElement("pageTotal", (all.Count + size - 1) / size), new XElement("currentPage", page)),
                new XElement("ItemsList", all.Skip((page - 1) * size).Take(size).Select(i => new XElement("ItemInfo",
                    new XElement("itemID", i.ItemID), new XElement("itemName", i.ItemName), new XElement("outerItemID", i.OuterItemID),
                    new XElement("itemState", i.ItemState), new XElement("stockCount", Stock(i)), new XElement("unitPrice", Money(i.UnitPrice))))));
        }

        XElement ItemGet(Dictionary<string, string> p)
        {
            ItemDangdang i = State.Items.FirstOrDefault(x => x.ItemID == Get(p, "it"));
            if (i == null) return Fail("dangdang.item.get", "2001", "商品不存在");
            return Head("dangdang.item.get", new XElement("ItemDetail",
                new XElement("itemID", i.ItemID), new XElement("itemName", i.ItemName), new XElement("brand", i.Brand),
                new XElement("marketPrice", Money(i.MarketPrice)), new XElement("outerItemID", i.OuterItemID),
                new XElement("itemState", i.ItemState), new XElement("unitPrice", Money(i.UnitPrice)), new XElement("stockCount", Stock(i)),
                i.Skus.Select(s => new XElement("SpecilaItemInfo", new XElement("subItemID", s.SubItemID),
                    new XElement("outerItemID", s.OuterItemID), new XElement("specialAttribute", s.SpecialAttribute),
                    new XElement("stockCount", s.StockCount), new XElement("unitPrice", Money(s.UnitPrice))))));
        }

        /// <summary>oit = the outer id of a SKU (or of an item without SKUs), stk = its new stock.</summary>
        XElement StockUpdate(Dictionary<string, string> p)
        {
            const string method = "dangdang.item.stock.update";
            string oit = Get(p, "oit");
            int stk;
            string code = "0", text = "更新库存成功";
            SkuDangdang sku = State.Items.SelectMany(i => i.Skus).FirstOrDefault(s => s.OuterItemID == oit);
            ItemDangdang item = sku != null ? null : State.Items.FirstOrDefault(i => i.Skus.Count == 0 && i.OuterItemID == oit);
            if (string.IsNullOrEmpty(oit) || (sku == null && item == null)) { code = "2001"; text = "商品不存在"; }
            else if (!int.TryParse(Get(p, "stk"), out stk) || stk < 0) { code = "2002"; text = "库存数量不正确"; }
            else
            {
                if (sku != null) sku.StockCount = stk; else item.StockCount = stk;
                }
            return Head(method, new XElement("Result", new XElement("outerItemID", oit), new XElement("operCode", code), new XElement("operation", text)));
        }
    }
}
