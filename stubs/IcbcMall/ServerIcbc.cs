// Stand-in for the ICBC mall (融e购) open router (ops.mall.icbc.com.cn/icbcrouter): keeps the apps, orders, products and
// courier codes it is given, answers the icbcb2c.* calls of plug-in RensaRix from them (XML in req_data, XML reply) and
// applies its order.sendmess and storage.modify. Every call must carry a known app_key with its auth_code and
// sign = Base64(HMAC-SHA256(secret, "app_key=..&auth_code=..&req_data=..")); a wrong one is refused.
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

namespace IcbcMall
{
    /// <summary>What the mall holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts in yuan.</summary>
    public class StateIcbc
    {
        public List<AppIcbc> Apps = new List<AppIcbc>();
        public List<OrderIcbc> Orders = new List<OrderIcbc>();
        public List<ProductIcbc> Products = new List<ProductIcbc>();
        /// <summary>logistics_company codes order.sendmess accepts.</summary>
        public List<string> Companies = new List<string>();
    }

    public class AppIcbc
    {
        public string AppKey, Secret, AuthCode;
    }

    /// <summary>Status: 01 待付款, 02 待发货, 03 已发货, 04 已完成, 05 已取消.</summary>
    public class OrderIcbc
    {
        public string OrderId, Status = "02", Created, Modified, PayTime, BuyerId, BuyerRemark, SellerRemark;
        public decimal CouponAmount, CreditAmount, Freight, PayAmount;
        public string InvoiceType, InvoiceTitle, InvoiceContent;
        public string ConsigneeName, Province, City, District, Zipcode, Address, Mobile, Phone;
        public List<DiscountIcbc> Discounts = new List<DiscountIcbc>();
        public List<OrderProductIcbc> Products = new List<OrderProductIcbc>();
        public string LogisticsCompany, ShippingCode, ShippingTime;
    }

    public class DiscountIcbc
    {
        public string Type;
        public decimal Amount;
    }

    public class OrderProductIcbc
    {
        public string ProductId, SkuId, Code, Name, RefundProcess = "0";
        public int Number = 1;
        public decimal Price;
    }

    /// <summary>Status: 02 审核中, 04 待上架, 05 已上架.</summary>
    public class ProductIcbc
    {
        public string ProductId, Name, Status = "05", Modified, MerchantId, Brand;
        public decimal MarketPrice, EmallPrice;
        public List<SkuIcbc> Skus = new List<SkuIcbc>();
    }

    public class SkuIcbc
    {
        public string SkuId, MerchantId;
        public int Storage;
        public decimal Price;
    }

    public class ServerIcbc
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateIcbc State { get; set; }
        /// <summary>Calls refused for a wrong app_key, auth_code or sign.</summary>
        public int Refused;

        public ServerIcbc(int port, StateIcbc state)
        {
            State = state ?? new StateIcbc();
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
                // the router path may come with a doubled slash (//icbcrouter)
                string path = "/" + raw.Split('?')[0].TrimStart('/');
                lock (sync)
                {
                    if (path == "/_state")
                    {
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateIcbc>(body);
                        reply = JsonConvert.SerializeObject(State);
                        type = "application/json; charset=utf-8";
                    }
                    else if (path == "/icbcrouter")
                    {
                        int q = raw.IndexOf('?');
                        reply = Api(Parse(q < 0 ? "" : raw.Substring(q + 1))).ToString(SaveOptions.DisableFormatting);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        reply = Head("1010", "不存在的方法").ToString(SaveOptions.DisableFormatting);
                    }
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = Head("9999", "系统异常:" + ex.Message).ToString(SaveOptions.DisableFormatting);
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
        /// The query as the plug-in sends it: values are not encoded by it (only '+' of the sign as %2B), so each pair is
        /// split at its first '=' and percent-decoded.
        /// </summary>
        static Dictionary<string, string> Parse(string query)
        {
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                p[pair.Substring(0, eq)] = HttpUtility.UrlDecode(pair.Substring(eq + 1), Encoding.UTF8);
            }
            return p;
        }

        static XElement Head(string code, string msg, XElement body = null)
        {
            return new XElement("response", new XElement("head", new XElement("ret_code", code), new XElement("ret_msg", msg)), body ?? new XElement("body"));
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        static string Text(XElement e, string name)
        {
            XElement x = e == null ? null : e.Element(name);
            return x == null ? "" : x.Value.Trim();
        }

        public static string Sign(string appKey, string authCode, string reqData, string secret)
        {
            using (HMACSHA256 h = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
                return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes("app_key=" + appKey + "&auth_code=" + authCode + "&req_data=" + reqData)));
        }

        XElement Api(Dictionary<string, string> p)
        {
            AppIcbc app = State.Apps.FirstOrDefault(a => a.AppKey == Get(p, "app_key"));
            if (app == null) { Refused++; return Head("1001", "app_key不存在"); }
            if (app.AuthCode != Get(p, "auth_code")) { Refused++; return Head("1002", "授权码错误"); }
            string reqData = Get(p, "req_data") ?? "";
            if (Get(p, "sign") != Sign(app.AppKey, app.AuthCode, reqData, app.Secret)) { Refused++; return Head("1003", "签名错误"); }
            XElement body;
            try { body = XElement.Parse(reqData); }
            catch (Exception) { return Head("2001", "req_data格式错误"); }
            switch (Get(p, "method"))
            {
                case "icbcb2c.order.list": return OrderList(body);
                case "icbcb2c.order.detail": return OrderDetail(body);
                case "icbcb2c.order.sendmess": return SendMess(body);
                case "icbcb2c.product.list": return ProductList(body);
                case "icbcb2c.product.detail": return ProductDetail(body);
                case "icbcb2c.storage.modify": return StorageModify(body);
            }
            return Head("1010", "不存在的方法");
        }

        static bool InWindow(string time, string from, string to)
        {
            DateTime t = DateTime.Parse(time), d;
            if (from != "" && DateTime.TryParse(from, out d) && t < d) return false;
            if (to != "" && DateTime.TryParse(to, out d) && t > d) return false;
            return true;
        }

        /// <summary>Orders created in the window (or, without one, modified in it), of one status when given: one order_list.</summary>
        XElement OrderList(XElement q)
        {
            bool byCreate = Text(q, "create_start_time") != "" || Text(q, "create_end_time") != "";
            string status = Text(q, "order_status");
            var list = State.Orders
                .Where(o => byCreate ? InWindow(o.Created, Text(q, "create_start_time"), Text(q, "create_end_time"))
                                     : InWindow(o.Modified ?? o.Created, Text(q, "modify_time_from"), Text(q, "modify_time_to")))
                .Where(o => status == "" || o.Status == status).OrderBy(o => o.Created).ToList();
            return Head("0", "OK", new XElement("body", new XElement("order_list", list.Select(o => new XElement("order",
                new XElement("order_id", o.OrderId), new XElement("order_create_time", o.Created),
                new XElement("order_modify_time", o.Modified ?? o.Created), new XElement("order_status", o.Status))))));
        }

        static string Money(decimal d)
        {
            return d.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }

        static XElement Order(OrderIcbc o)
        {
            return new XElement("order",
                new XElement("order_id", o.OrderId), new XElement("order_create_time", o.Created), new XElement("order_modify_time", o.Modified ?? o.Created),
                new XElement("order_status", o.Status), new XElement("order_buyer_id", o.BuyerId ?? ""),
                new XElement("order_buyer_remark", o.BuyerRemark ?? ""), new XElement("order_seller_remark", o.SellerRemark ?? ""),
                new XElement("order_coupon_amount", Money(o.CouponAmount)), new XElement("order_credit_amount", Money(o.CreditAmount)),
                new XElement("discounts", o.Discounts.Select(d => new XElement("discount", new XElement("discount_type", d.Type), new XElement("discount_amount", Money(d.Amount))))),
                new XElement("invoice", string.IsNullOrEmpty(o.InvoiceTitle) ? null : new object[] {
                    new XElement("invoice_type", o.InvoiceType ?? ""), new XElement("invoice_title", o.InvoiceTitle), new XElement("invoice_content", o.InvoiceContent ?? "") }),
                new XElement("payment", new XElement("order_pay_time", o.PayTime ?? ""), new XElement("order_freight", Money(o.Freight)), new XElement("order_pay_amount", Money(o.PayAmount))),
                new XElement("consignee", new XElement("consignee_name", o.ConsigneeName), new XElement("consignee_province", o.Province),
                    new XElement("consignee_city", o.City), new XElement("consignee_district", o.District), new XElement("consignee_zipcode", o.Zipcode ?? ""),
                    new XElement("consignee_address", o.Address), new XElement("consignee_total_address", o.Province + o.City + o.District + o.Address),
                    new XElement("consignee_mobile", o.Mobile ?? ""), new XElement("consignee_phone", o.Phone ?? "")),
                new XElement("products", o.Products.Select(p => new XElement("product",
                    new XElement("product_id", p.ProductId), new XElement("product_sku_id", p.SkuId), new XElement("product_code", p.Code ?? ""),
                    new XElement("product_name", p.Name), new XElement("product_number", p.Number), new XElement("product_price", Money(p.Price)),
                    new XElement("refund_process", p.RefundProcess), new XElement("giftproducts"), new XElement("tringproducts")))),
                new XElement("logistics", new XElement("logistics_company", o.LogisticsCompany ?? ""), new XElement("shipping_code", o.ShippingCode ?? ""),
                    new XElement("shipping_time", o.ShippingTime ?? "")));
        }

        /// <summary>The orders of order_ids (comma list); none of them known is an error.</summary>
        XElement OrderDetail(XElement q)
        {
            string[] ids = Text(q, "order_ids").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
            if (ids.Length == 0) return Head("2001", "order_ids不能为空");
            var found = State.Orders.Where(o => ids.Contains(o.OrderId)).ToList();
            if (found.Count == 0) return Head("3001", "订单不存在");
            return Head("0", "OK", new XElement("body", new XElement("order_list", found.Select(Order))));
        }

        /// <summary>An order waiting for shipment, a known courier code and a waybill: the order is shipped (03).</summary>
        XElement SendMess(XElement q)
        {
            OrderIcbc o = State.Orders.FirstOrDefault(x => x.OrderId == Text(q, "order_id"));
            if (o == null) return Head("3001", "订单不存在");
            if (!State.Companies.Contains(Text(q, "logistics_company"))) return Head("3003", "物流公司不存在");
            if (Text(q, "shipping_code") == "") return Head("2001", "运单号不能为空");
            if (o.Status != "02") return Head("3002", "订单状态不允许发货");
            o.Status = "03";
            o.LogisticsCompany = Text(q, "logistics_company");
            o.ShippingCode = Text(q, "shipping_code");
            o.ShippingTime = Text(q, "shipping_time");
            o.Modified = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Head("0", "OK", new XElement("body", new XElement("order_id", o.OrderId)));
        }

        /// <summary>Products of one status modified in the window.</summary>
        XElement ProductList(XElement q)
        {
            string status = Text(q, "product_status");
            var list = State.Products.Where(x => InWindow(x.Modified, Text(q, "modify_time_from"), Text(q, "modify_time_to")))
                .Where(x => status == "" || x.Status == status).ToList();
            return Head("0", "OK", new XElement("body", new XElement("products", list.Select(x => new XElement("product",
                new XElement("product_id", x.ProductId), new XElement("product_name", x.Name), new XElement("product_status", x.Status))))));
        }

        XElement ProductDetail(XElement q)
        {
            string[] ids = Text(q, "product_ids").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
            if (ids.Length == 0) return Head("2001", "product_ids不能为空");
            var list = State.Products.Where(x => ids.Contains(x.ProductId)).ToList();
            return Head("0", "OK", new XElement("body", new XElement("products", list.Select(x => new XElement("product",
                new XElement("product_id", x.ProductId), new XElement("product_name", x.Name), new XElement("product_status", x.Status),
                new XElement("product_merchant_id", x.MerchantId ?? ""), new XElement("product_market_price", Money(x.MarketPrice)),
                new XElement("product_emall_price", Money(x.EmallPrice)), new XElement("product_storage", x.Skus.Sum(s => s.Storage)),
                new XElement("product_brand", x.Brand ?? ""),
                new XElement("skuproducts", x.Skus.Select(s => new XElement("skuproduct", new XElement("product_sku_id", s.SkuId),
                    new XElement("product_merchant_id", s.MerchantId ?? ""), new XElement("product_emall_price", Money(s.Price)),
                    new XElement("product_storage", s.Storage)))))))));
        }

        /// <summary>Sets the storage of each SKU given (by product_sku_id); an unknown SKU or a bad number changes nothing.</summary>
        XElement StorageModify(XElement q)
        {
            var items = q.Descendants("product").ToList();
            if (items.Count == 0) return Head("2001", "products不能为空");
            var changes = new List<KeyValuePair<SkuIcbc, int>>();
            foreach (XElement item in items)
            {
                SkuIcbc sku = State.Products.SelectMany(x => x.Skus).FirstOrDefault(s => s.SkuId == Text(item, "product_sku_id"));
                if (sku == null) return Head("4001", "商品不存在:" + Text(item, "product_sku_id"));
                int storage;
                if (!int.TryParse(Text(item, "storage"), out storage) || storage < 0) return Head("2001", "库存数量错误");
                changes.Add(new KeyValuePair<SkuIcbc, int>(sku, storage));
            }
            foreach (var c in changes) c.Key.Storage = c.Value;
            return Head("0", "OK");
        }
    }
}
