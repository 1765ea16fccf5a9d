// Stand-in for the Meilishuo shop API (shopapi.meilishuo.com/order/{list_info,details,deliver}): keeps the shops, orders
// and courier codes it is given, answers the order calls of plug-in BelraLio from them (JSON replies) and applies its
// deliver. The API signs nothing: every call must carry the shop's vcode; an unknown one is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MeilishuoApi
{
    /// <summary>What the platform holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts in yuan.</summary>
    public class StateMeilishuo
    {
        public List<string> Vcodes = new List<string>();
        public List<OrderMeilishuo> Orders = new List<OrderMeilishuo>();
        /// <summary>express_code values deliver accepts.</summary>
        public List<string> ExpressCodes = new List<string>();
    }

    /// <summary>StatusText: 等待付款, 等待发货, 等待确认收货, 交易成功, 交易关闭; RefundStatusText e.g. 退款处理中.</summary>
    public class OrderMeilishuo
    {
        public string Vcode, OrderId, StatusText = "等待发货", RefundStatusText = "", Ctime, PayTime, SendTime, Comment, ExpressId, ExpressCompany;
        public decimal TotalPrice, ExpressPrice;
        public string Nickname, Postcode, Address, Phone, Province, City, District;
        /// <summary>Notes: service_nickname (商家备注 / 客服备注) -> comment.</summary>
        public Dictionary<string, string> Service = new Dictionary<string, string>();
        public List<GoodsMeilishuo> Goods = new List<GoodsMeilishuo>();
    }

    /// <summary>GoodsCode: the seller's code of the goods; GoodNo: of the chosen SKU.</summary>
    public class GoodsMeilishuo
    {
        public string GoodsTitle, GoodsNo, GoodsCode, GoodNo;
        public int Amount = 1;
        public decimal Price;
        /// <summary>Properties: name -> value.</summary>
        public Dictionary<string, string> Prop = new Dictionary<string, string>();
    }

    public class ServerMeilishuo
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateMeilishuo State { get; set; }
        /// <summary>Calls refused for a missing or unknown vcode.</summary>
        public int Refused;

        public ServerMeilishuo(int port, StateMeilishuo state)
        {
            State = state ?? new StateMeilishuo();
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
            JToken reply;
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
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateMeilishuo>(body);
                        reply = JToken.FromObject(State);
                    }
                    else if (path.StartsWith("/order/"))
                    {
                        int q = raw.IndexOf('?');
                        Dictionary<string, string> p = Parse(q < 0 ? "" : raw.Substring(q + 1));
                        foreach (KeyValuePair<string, string> kv in Parse(body)) p[kv.Key] = kv.Value;
                        reply = Api(path.Substring(7), p);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        reply = Fail(40400, "api not found");
                    }
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = Fail(50000, "server error:" + ex.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            try
            {
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.KeepAlive = false;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        static Dictionary<string, string> Parse(string query)
        {
            var nv = HttpUtility.ParseQueryString(query ?? "", Encoding.UTF8);
            return nv.AllKeys.Where(k => k != null).ToDictionary(k => k, k => nv[k]);
        }

        /// <summary>An error carries error_code beside code.</summary>
        static JObject Fail(int code, string message)
        {
            return new JObject { { "code", code }, { "error_code", code }, { "message", message } };
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        JToken Api(string name, Dictionary<string, string> p)
        {
            string vcode = Get(p, "vcode");
            if (string.IsNullOrEmpty(vcode) || !State.Vcodes.Contains(vcode)) { Refused++; return Fail(40001, "vcode is invalid"); }
            switch (name)
            {
                case "list_info": return ListInfo(vcode, p);
                case "details": return Details(vcode, p);
                case "deliver": return Deliver(vcode, p);
            }
            return Fail(40400, "api not found");
        }

        static string Money(decimal d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        static JObject Info(OrderMeilishuo o)
        {
            JObject info = new JObject
            {
                { "order", new JObject { { "order_id", o.OrderId }, { "status_text", o.StatusText }, { "refund_status_text", o.RefundStatusText ?? "" },
                    { "ctime", o.Ctime }, { "pay_time", o.PayTime ?? "" }, { "send_time", o.SendTime ?? "" }, { "comment", o.Comment ?? "" },
                    { "express_id", o.ExpressId ?? "" }, { "express_company", o.ExpressCompany ?? "" },
                    { "total_price", Money(o.TotalPrice) }, { "express_price", Money(o.ExpressPrice) } } },
                { "address", new JObject { { "nickname", o.Nickname }, { "postcode", o.Postcode ?? "" }, { "address", o.Address }, { "phone", o.Phone ?? "" },
                    { "province", o.Province }, { "city", o.City }, { "district", o.District } } },
                { "goods", new JArray(o.Goods.Select(g => new JObject { { "goods_title", g.GoodsTitle }, { "goods_no", g.GoodsNo ?? "" },
                    { "goods_code", g.GoodsCode ?? "" }, { "good_no", g.GoodNo ?? "" }, { "amount", g.Amount }, { "price", Money(g.Price) },
                    { "prop", new JArray(g.Prop.Select(kv => new JObject { { "name", kv.Key }, { "value", kv.Value } })) } })) }
            };
            if (o.Service.Count > 0)
                info["service"] = new JArray(o.Service.Select(kv => new JObject { { "service_nickname", kv.Key }, { "comment", kv.Value } }));
            return info;
        }

        /// <summary>The shop's orders created in [ctime_start, ctime_end]; page from 0, pagesize at most 100 (default 20).</summary>
        JToken ListInfo(string vcode, Dictionary<string, string> p)
        {
            DateTime start = DateTime.MinValue, end = DateTime.MaxValue;
            if (Get(p, "ctime_start") != null && !DateTime.TryParse(Get(p, "ctime_start"), out start)) return Fail(40002, "ctime_start is invalid");
            if (Get(p, "ctime_end") != null && !DateTime.TryParse(Get(p, "ctime_end"), out end)) return Fail(40002, "ctime_end is invalid");
            int page = 0, size = 20;
            if ((Get(p, "page") != null && !int.TryParse(Get(p, "page"), out page)) || (Get(p, "pagesize") != null && !int.TryParse(Get(p, "pagesize"), out size))
                || page < 0 || size < 1 || size > 100)
                return Fail(40002, "page/pagesize is invalid");
            var all = State.Orders.Where(o => o.Vcode == vcode && DateTime.Parse(o.Ctime) >= start && DateTime.Parse(o.Ctime) <= end)
                .OrderBy(o => DateTime.Parse(o.Ctime)).ThenBy(o => o.OrderId, StringComparer.Ordinal).ToList();
            return new JObject { { "code", 0 }, { "total_num", all.Count }, { "info", new JArray(all.Skip(page * size).Take(size).Select(Info)) } };
        }

        JToken Details(string vcode, Dictionary<string, string> p)
        {
            OrderMeilishuo o = State.Orders.FirstOrDefault(x => x.Vcode == vcode && x.OrderId == Get(p, "order_id"));
            if (o == null) return Fail(40004, "order not found");
            return new JObject { { "code", 0 }, { "info", Info(o) } };
        }

        /// <summary>An order waiting for shipment and not being refunded, with a known express_code and an express_id: sent.</summary>
        JToken Deliver(string vcode, Dictionary<string, string> p)
        {
            OrderMeilishuo o = State.Orders.FirstOrDefault(x => x.Vcode == vcode && x.OrderId == Get(p, "order_id"));
            if (o == null) return Fail(40004, "order not found");
            if (!State.ExpressCodes.Contains(Get(p, "express_code") ?? "")) return Fail(40005, "express_code is invalid");
            if (string.IsNullOrEmpty(Get(p, "express_id"))) return Fail(40002, "express_id is required");
            if (o.StatusText != "等待发货" || o.RefundStatusText == "退款处理中") return new JObject { { "code", 0 }, { "affect", 0 } };
            o.StatusText = "等待确认收货";
            o.ExpressId = Get(p, "express_id");
            o.ExpressCompany = Get(p, "express_code");
            o.SendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return new JObject { { "code", 0 }, { "affect", 1 } };
        }
    }
}
