// Stand-in for the JD (京东) open-platform router (routerjson): keeps shops, orders and wares with their SKUs and stock, answers the calls of the LordaVik plug-in from them and refuses a bad signature.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JDRouter
{
    /// <summary>
    /// HTTP server on 127.0.0.1. POST .../routerjson?app_key=..&amp;access_token=..&amp;method=..&amp;timestamp=..&amp;v=2.0[&amp;format=json]&amp;sign=..
    /// with the body 360buy_param_json={...}; GET /state shows the whole store.
    /// POST .../oauth/token (grant_type=password) issues a shop's new access_token (see Token).
    /// Store: { "shops": [ {app_key, app_secret, access_token, vender_id, shop_name, seller_pin, seller_password} ],
    ///          "orders": [ order as the router shows it, with vender_id; "_print": print-data fields ],
    ///          "wares": [ ware with vender_id, ware_status and "skus": [ {sku_id, outer_id, stock_num, ...} ] ] }.
    /// </summary>
    public class RouterServer
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly JObject m_Store;
        Thread m_Thread;

        public RouterServer(int port, JObject store)
        {
            m_Store = store;
            foreach (string name in new[] { "shops", "orders", "wares" })
                if (m_Store[name] == null) m_Store[name] = new JArray();
            m_Listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        /// <summary>The live store (orders, wares, stock); lock on it while reading it from another thread.</summary>
        public JObject Store { get { return m_Store; } }

        public static JObject Load(string file)
        {
            return JObject.Parse(File.ReadAllText(file, Encoding.UTF8));
        }

        public void Start()
        {
            m_Listener.Start();
            m_Thread = new Thread(Listen) { IsBackground = true, Name = "JDRouter" };
            m_Thread.Start();
        }

        public void Stop()
        {
            try { m_Listener.Stop(); m_Listener.Close(); } catch (Exception) { }
        }

        void Listen()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_Listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(o => Handle((HttpListenerContext)o), ctx);
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                string answer;
                if (ctx.Request.HttpMethod == "GET" && ctx.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/state"))
                {
                    lock (m_Store) answer = m_Store.ToString(Formatting.Indented);
                }
                else if (ctx.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/oauth/token"))
                {
                    string body;
                    using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        body = sr.ReadToEnd();
                    NameValueCollection form = HttpUtility.ParseQueryString(body);
                    form.Add(ctx.Request.QueryString);
                    answer = Token(form);
                }
                else
                {
                    string body;
                    using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        body = sr.ReadToEnd();
                    answer = Answer(ctx.Request.QueryString, body);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.ContentType = "application/json;charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.OutputStream.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("JDRouter: " + ex.Message);
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// The OAuth token service (/oauth/token, grant_type=password): the shop of client_id, its app_secret as
        /// client_secret and the seller's account (seller_pin, seller_password) get a new access_token, which from
        /// then on is the only one the router accepts for the shop.
        /// </summary>
        public string Token(NameValueCollection p)
        {
            lock (m_Store)
            {
                if (p["grant_type"] != "password")
                    return new JObject(new JProperty("code", "301"), new JProperty("error_description", "不支持的grant_type")).ToString(Formatting.None);
                JObject shop = m_Store["shops"].Children<JObject>().FirstOrDefault(s => (string)s["app_key"] == p["client_id"]);
                if (shop == null || (string)shop["app_secret"] != p["client_secret"])
                    return new JObject(new JProperty("code", "302"), new JProperty("error_description", "client_id或client_secret错误")).ToString(Formatting.None);
                if (string.IsNullOrEmpty(p["username"]) || (string)shop["seller_pin"] != p["username"] || (string)shop["seller_password"] != p["password"])
                    return new JObject(new JProperty("code", "303"), new JProperty("error_description", "用户名或密码错误")).ToString(Formatting.None);
                string token = "jdtoken" + Guid.NewGuid().ToString("N").Substring(0, 12);
                shop["access_token"] = token;
                return new JObject(new JProperty("access_token", token), new JProperty("code", 0), new JProperty("expires_in", 2592000),
                    new JProperty("refresh_token", Guid.NewGuid().ToString("N")), new JProperty("time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                    new JProperty("token_type", "bearer"), new JProperty("uid", (string)shop["vender_id"]), new JProperty("user_nick", p["username"])).ToString(Formatting.None);
            }
        }

        /// <summary>One router call: the system parameters (query) and the post body.</summary>
        public string Answer(NameValueCollection query, string body)
        {
            string paramJson = ParamJson(body);
            string method = query["method"] ?? "";
            lock (m_Store)
            {
                JObject shop = m_Store["shops"].Children<JObject>().FirstOrDefault(s => (string)s["app_key"] == query["app_key"]);
                if (shop == null)
                    return Error("15", "app_key不存在", "Invalid app_key");
                if ((string)shop["access_token"] != query["access_token"])
                    return Error("11", "access_token无效", "Invalid access_token");
                if (!string.Equals(Sign(query, paramJson, (string)shop["app_secret"]), query["sign"], StringComparison.OrdinalIgnoreCase))
                    return Error("19", "签名无效", "Invalid signature");
                JObject p;
                try { p = string.IsNullOrEmpty(paramJson) ? new JObject() : JObject.Parse(paramJson); }
                catch (JsonException) { return Error("61", "360buy_param_json格式错误", "Invalid param json"); }
                string vender = (string)shop["vender_id"];
                switch (method)
                {
                    case "jingdong.seller.vender.info.get":
                        return Ok("jingdong_seller_vender_info_get_response", new JObject(
                            new JProperty("vender_info_result", new JObject(new JProperty("vender_id", vender), new JProperty("shop_name", shop["shop_name"])))));
                    case "360buy.order.search": return OrderSearch(vender, p);
                    case "360buy.order.get": return OrderGet(vender, p);
                    case "360buy.order.print.data.get": return PrintData(vender, p);
                    case "360buy.ware.listing.get": return WareList(vender, p, true, "ware_listing_get_response");
                    case "360buy.ware.delisting.get": return WareList(vender, p, false, "ware_delisting_get_response");
                    case "360buy.ware.get": return WareGet(vender, p);
                    case "360buy.wares.list.get": return WaresList(vender, p);
                    case "360buy.ware.sku.get": return SkuGet(vender, p);
                    case "360buy.sku.stock.update": return StockUpdate(vender, p);
                    case "360buy.ware.update.listing": return Listing(vender, p, true);
                    case "360buy.ware.update.delisting": return Listing(vender, p, false);
                    default: return Error("22", "不存在的方法名", "Invalid method");
                }
            }
        }

        /// <summary>The text after "360buy_param_json=" (url-decoded when it was sent encoded).</summary>
        static string ParamJson(string body)
        {
            const string name = "360buy_param_json=";
            if (string.IsNullOrEmpty(body)) return null;
            int pos = body.IndexOf(name, StringComparison.Ordinal);
            if (pos < 0) return null;
            string value = body.Substring(pos + name.Length);
            if (value.StartsWith("%")) value = HttpUtility.UrlDecode(value.Split('&')[0]);
            else if (value.LastIndexOf('}') >= 0) value = value.Substring(0, value.LastIndexOf('}') + 1);
            return value;
        }

        /// <summary>MD5(secret + sorted key+value of every parameter but sign, the body's 360buy_param_json included + secret), upper case.</summary>
        public static string Sign(NameValueCollection query, string paramJson, string secret)
        {
            SortedDictionary<string, string> all = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string key in query.AllKeys)
                if (key != null && key != "sign") all[key] = query[key];
            if (paramJson != null) all["360buy_param_json"] = paramJson;
            StringBuilder sb = new StringBuilder(secret);
            foreach (KeyValuePair<string, string> kv in all) sb.Append(kv.Key).Append(kv.Value);
            sb.Append(secret);
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString())).Select(b => b.ToString("X2")));
        }

        static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }

        static string Ok(string responseName, JObject content)
        {
            content.AddFirst(new JProperty("code", "0"));
            return new JObject(new JProperty(responseName, content)).ToString(Formatting.None);
        }

        static string Error(string code, string zh, string en)
        {
            return new JObject(new JProperty("error_response", new JObject(
                new JProperty("code", code), new JProperty("zh_desc", zh), new JProperty("en_desc", en)))).ToString(Formatting.None);
        }

        static int Int(JObject p, string name, int dflt)
        {
            int n;
            return int.TryParse((string)p[name], out n) && n > 0 ? n : dflt;
        }

        static DateTime? Time(string text)
        {
            DateTime t;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? t : (DateTime?)null;
        }

        static List<string> List(string text)
        {
            return (text ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }

        /// <summary>A copy without the store's own fields ("_..."), cut to the asked fields when there are any.</summary>
        static JObject View(JObject item, string fields)
        {
            List<string> wanted = List(fields);
            JObject copy = new JObject();
            foreach (JProperty prop in item.Properties())
                if (!prop.Name.StartsWith("_") && (wanted.Count == 0 || wanted.Contains(prop.Name)))
                    copy.Add(prop.Name, prop.Value.DeepClone());
            return copy;
        }

        IEnumerable<JObject> Orders(string vender)
        {
            return m_Store["orders"].Children<JObject>().Where(o => (string)o["vender_id"] == vender);
        }

        IEnumerable<JObject> Wares(string vender)
        {
            return m_Store["wares"].Children<JObject>().Where(w => (string)w["vender_id"] == vender && (string)w["ware_status"] != "DELETE");
        }

        /// <summary>dateType 0: modified, 1: order_start_time, 2: payment_confirm_time; states and window filter, then one page.</summary>
        string OrderSearch(string vender, JObject p)
        {
            string dateField = (string)p["dateType"] == "1" ? "order_start_time" : (string)p["dateType"] == "2" ? "payment_confirm_time" : "modified";
            DateTime? start = Time((string)p["start_date"]);
            DateTime? end = Time((string)p["end_date"]);
            List<string> states = List((string)p["order_state"]);
            List<JObject> found = Orders(vender).Where(o =>
            {
                DateTime? t = Time((string)o[dateField]);
                return (states.Count == 0 || states.Contains((string)o["order_state"]))
                    && (start == null || (t != null && t >= start)) && (end == null || (t != null && t <= end));
            }).OrderBy(o => Time((string)o[dateField])).ThenBy(o => (string)o["order_id"], StringComparer.Ordinal).ToList();
            int page = Int(p, "page", 1), size = Int(p, "page_size", 100);
            JArray list = new JArray(found.Skip((page - 1) * size).Take(size).Select(o => View(o, (string)p["optional_fields"])));
            return Ok("order_search_response", new JObject(new JProperty("order_search", new JObject(
                new JProperty("order_total", found.Count), new JProperty("order_info_list", list)))));
        }

        string OrderGet(string vender, JObject p)
        {
            JObject order = Orders(vender).FirstOrDefault(o => (string)o["order_id"] == (string)p["order_id"]);
            List<string> states = List((string)p["order_state"]);
            if (order == null || (states.Count > 0 && !states.Contains((string)order["order_state"])))
                return Error("10400001", "订单不存在", "Order not found");
            return Ok("order_get_response", new JObject(new JProperty("order", new JObject(
                new JProperty("orderInfo", View(order, (string)p["optional_fields"]))))));
        }

        /// <summary>Print data: the order's own print fields, its item count and amount to collect.</summary>
        string PrintData(string vender, JObject p)
        {
            JObject order = Orders(vender).FirstOrDefault(o => (string)o["order_id"] == (string)p["order_id"]);
            if (order == null)
                return Error("10400001", "订单不存在", "Order not found");
            JObject print = order["_print"] is JObject own ? (JObject)own.DeepClone() : new JObject();
            int count = order["item_info_list"] is JArray items ? items.Sum(i => Int((JObject)i, "item_total", 0)) : 0;
            print["items_count"] = count.ToString();
            print["should_pay"] = ((string)order["pay_type"] ?? "").Contains("货到付款") ? (string)order["order_payment"] : "0.00";
            return Ok("order_print_data_get_response", new JObject(new JProperty("order_printdata", print)));
        }

        /// <summary>On sale (listing) or in store (delisting) wares, optionally by modified window, one page.</summary>
        string WareList(string vender, JObject p, bool onSale, string responseName)
        {
            DateTime? start = Time((string)p["start_modified"]);
            DateTime? end = Time((string)p["end_modified"]);
            List<JObject> found = Wares(vender).Where(w => ((string)w["ware_status"] == "ON_SALE") == onSale
                && (start == null || Time((string)w["modified"]) >= start) && (end == null || Time((string)w["modified"]) <= end))
                .OrderBy(w => (string)w["ware_id"], StringComparer.Ordinal).ToList();
            int page = Int(p, "page", 1), size = Int(p, "page_size", 100);
            JArray list = new JArray(found.Skip((page - 1) * size).Take(size).Select(w => View(w, "ware_id,title,ware_status,item_num,modified")));
            return Ok(responseName, new JObject(new JProperty("total", found.Count), new JProperty("ware_infos", list)));
        }

        string WareGet(string vender, JObject p)
        {
            JObject ware = Wares(vender).FirstOrDefault(w => (string)w["ware_id"] == (string)p["ware_id"]);
            if (ware == null)
                return Error("12400003", "商品已经删除", "Ware not found");
            return Ok("ware_get_response", new JObject(new JProperty("ware", View(ware, (string)p["fields"]))));
        }

        string WaresList(string vender, JObject p)
        {
            List<string> ids = List((string)p["ware_ids"]);
            JArray list = new JArray(Wares(vender).Where(w => ids.Contains((string)w["ware_id"])).Select(w => View(w, (string)p["fields"])));
            return Ok("ware_list_response", new JObject(new JProperty("wares", list)));
        }

        JObject FindSku(string vender, string skuId, out JObject ware)
        {
            foreach (JObject w in Wares(vender))
                foreach (JObject sku in w["skus"] ?? new JArray())
                    if ((string)sku["sku_id"] == skuId) { ware = w; return sku; }
            ware = null;
            return null;
        }

        string SkuGet(string vender, JObject p)
        {
            JObject ware;
            JObject sku = FindSku(vender, (string)p["sku_id"], out ware);
            if (sku == null)
                return Error("12400004", "SKU已经删除", "Sku not found");
            JObject view = View(sku, (string)p["fields"]);
            view["sku_id"] = sku["sku_id"];
            return Ok("ware_sku_get_response", new JObject(new JProperty("sku", view)));
        }

        string StockUpdate(string vender, JObject p)
        {
            JObject ware;
            JObject sku = FindSku(vender, (string)p["sku_id"], out ware);
            if (sku == null)
                return Error("12400004", "SKU已经删除", "Sku not found");
            int quantity;
            if (!int.TryParse((string)p["quantity"], out quantity) || quantity < 0)
                return Error("12400005", "库存数量错误", "Invalid quantity");
            string now = Now();
            sku["stock_num"] = quantity.ToString();
            sku["modified"] = now;
            ware["modified"] = now;
            return Ok("sku_stock_update_response", new JObject(new JProperty("sku", new JObject(
                new JProperty("sku_id", sku["sku_id"]), new JProperty("outer_id", sku["outer_id"]), new JProperty("ware_id", ware["ware_id"]),
                new JProperty("stock_num", sku["stock_num"]), new JProperty("modified", now)))));
        }

        string Listing(string vender, JObject p, bool up)
        {
            JObject ware = Wares(vender).FirstOrDefault(w => (string)w["ware_id"] == (string)p["ware_id"]);
            if (ware == null)
                return Error("12400003", "商品已经删除", "Ware not found");
            if (((string)ware["ware_status"] == "ON_SALE") == up)
                return Error("12400006", up ? "商品已经是上架状态" : "商品已经是下架状态", "Ware already in that state");
            string now = Now();
            ware["ware_status"] = up ? "ON_SALE" : "CUSTORMER_DOWN";
            ware[up ? "online_time" : "offline_time"] = now;
            ware["modified"] = now;
            return Ok(up ? "ware_update_listing_response" : "ware_update_delisting_response", new JObject(new JProperty("modified", now)));
        }
    }
}
