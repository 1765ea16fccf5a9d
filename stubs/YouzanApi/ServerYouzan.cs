// Stand-in for the Youzan (Koudaitong) open API (open.koudaitong.com/api/entry): keeps the apps, trades and couriers it is
// given, answers the kdt.* calls of plug-in WellaVik from them and applies its kdt.logistics.online.confirm. Every
// call must carry a known app_id and sign = md5(secret + sorted key+value pairs + secret); a wrong one is refused.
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
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace YouzanApi
{
    /// <summary>What the platform holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts in yuan.</summary>
    public class StateYouzan
    {
        public List<AppYouzan> Apps = new List<AppYouzan>();
        public List<TradeYouzan> Trades = new List<TradeYouzan>();
        /// <summary>out_stype ids kdt.logistics.online.confirm accepts, with their names.</summary>
        public List<ExpressYouzan> Express = new List<ExpressYouzan>();
    }

    public class AppYouzan
    {
        public string AppId, Secret;
    }

    public class ExpressYouzan
    {
        public int Id;
        public string Name;
    }

    /// <summary>Status: WAIT_BUYER_PAY, WAIT_SELLER_SEND_GOODS, WAIT_BUYER_CONFIRM_GOODS, TRADE_BUYER_SIGNED, TRADE_CLOSED.</summary>
    public class TradeYouzan
    {
        public string Tid, Status = "WAIT_SELLER_SEND_GOODS", Created, Updated, PayTime, ConsignTime;
        public string BuyerNick, BuyerMessage, TradeMemo, ShippingType = "express";
        public decimal Payment, PostFee;
        public string ReceiverName, ReceiverMobile, ReceiverZip, ReceiverState, ReceiverCity, ReceiverDistrict, ReceiverAddress;
        public string OutSid, OutStype;
        public List<OrderYouzan> Orders = new List<OrderYouzan>();
    }

    public class OrderYouzan
    {
        public string SkuId, NumIid, Title, SkuPropertiesName, OuterSkuId, OuterItemId;
        public int Num = 1;
        public decimal Price, DiscountFee;
    }

    public class ServerYouzan
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateYouzan State { get; set; }
        /// <summary>Calls refused for a missing or wrong app_id or sign.</summary>
        public int Refused;

        public ServerYouzan(int port, StateYouzan state)
        {
            State = state ?? new StateYouzan();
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
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateYouzan>(body);
                        reply = JToken.FromObject(State);
                    }
                    else if (path == "/api/entry")
                    {
                        int q = raw.IndexOf('?');
                        Dictionary<string, string> p = Parse(q < 0 ? "" : raw.Substring(q + 1));
                        foreach (KeyValuePair<string, string> kv in Parse(body)) p[kv.Key] = kv.Value;
                        reply = Api(p);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        reply = Fail(40006, "请求非法的 Api 方法");
                    }
                }
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                reply = Fail(50000, "服务器内部错误:" + ex.Message);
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

        static JObject Fail(int code, string msg)
        {
            return new JObject { { "error_response", new JObject { { "code", code }, { "msg", msg } } } };
        }

        static JObject Ok(JObject response)
        {
            return new JObject { { "response", response } };
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }

        /// <summary>md5(secret + key1value1key2value2... + secret), keys in ordinal order, sign left out; lowercase hex.</summary>
        public static string Sign(Dictionary<string, string> p, string secret)
        {
            StringBuilder sb = new StringBuilder(secret);
            foreach (string k in p.Keys.Where(k => k != "sign").OrderBy(k => k, StringComparer.Ordinal)) sb.Append(k).Append(p[k]);
            sb.Append(secret);
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString())).Select(b => b.ToString("x2")));
        }

        JToken Api(Dictionary<string, string> p)
        {
            if (string.IsNullOrEmpty(Get(p, "app_id"))) { Refused++; return Fail(40001, "未指定 AppId"); }
            AppYouzan app = State.Apps.FirstOrDefault(a => a.AppId == Get(p, "app_id"));
            if (app == null) { Refused++; return Fail(40002, "不合法的 AppId"); }
            if (string.IsNullOrEmpty(Get(p, "sign"))) { Refused++; return Fail(40003, "未指定签名"); }
            if (Get(p, "sign") != Sign(p, app.Secret)) { Refused++; return Fail(40004, "签名校验失败"); }
            if (string.IsNullOrEmpty(Get(p, "method"))) return Fail(40005, "未指定请求的 Api 方法");
            DateTime ts;
            if (!DateTime.TryParseExact(Get(p, "timestamp"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out ts))
                return Fail(40007, "时间戳格式错误");
            switch (Get(p, "method"))
            {
                case "kdt.itemcategories.tags.get": return Ok(new JObject { { "tags", new JArray() } });
                case "kdt.trades.sold.get": return SoldGet(p);
                case "kdt.trade.get": return TradeGet(p);
                case "kdt.logistics.online.confirm": return Confirm(p);
            }
            return Fail(40006, "请求非法的 Api 方法");
        }

        static JObject Trade(TradeYouzan t)
        {
            return new JObject
            {
                { "tid", t.Tid }, { "status", t.Status }, { "num", t.Orders.Sum(o => o.Num) }, { "buyer_nick", t.BuyerNick ?? "" },
                { "buyer_message", t.BuyerMessage ?? "" }, { "trade_memo", t.TradeMemo ?? "" },
                { "payment", t.Payment.ToString("0.00", CultureInfo.InvariantCulture) }, { "post_fee", t.PostFee.ToString("0.00", CultureInfo.InvariantCulture) },
                { "created", t.Created }, { "order_change_time", t.Updated ?? t.Created }, { "pay_time", t.PayTime ?? "" }, { "consign_time", t.ConsignTime ?? "" },
                { "shipping_type", t.ShippingType }, { "receiver_name", t.ReceiverName }, { "receiver_mobile", t.ReceiverMobile },
                { "receiver_zip", t.ReceiverZip ?? "" }, { "receiver_state", t.ReceiverState }, { "receiver_city", t.ReceiverCity },
                { "receiver_district", t.ReceiverDistrict }, { "receiver_address", t.ReceiverAddress },
                { "orders", new JArray(t.Orders.Select(o => new JObject
                    {
                        { "sku_id", o.SkuId ?? "" }, { "num_iid", o.NumIid }, { "title", o.Title }, { "num", o.Num },
                        { "price", o.Price.ToString("0.00", CultureInfo.InvariantCulture) }, { "discount_fee", o.DiscountFee.ToString("0.00", CultureInfo.InvariantCulture) },
                        { "sku_properties_name", o.SkuPropertiesName ?? "" }, { "outer_sku_id", o.OuterSkuId ?? "" }, { "outer_item_id", o.OuterItemId ?? "" }
                    })) }
            };
        }

        /// <summary>
        /// Trades of the window (start_created/end_created, or start_update/end_update), of one status when given,
        /// newest first; page_no from 1, page_size at most 100 (default 40).
        /// </summary>
        JToken SoldGet(Dictionary<string, string> p)
        {
            int page = 1, size = 40;
            if ((Get(p, "page_no") != null && !int.TryParse(Get(p, "page_no"), out page)) || (Get(p, "page_size") != null && !int.TryParse(Get(p, "page_size"), out size))
                || page < 1 || size < 1 || size > 100)
                return Fail(40009, "参数格式错误:page_no/page_size");
            bool byUpdate = Get(p, "start_created") == null && Get(p, "start_update") != null;
            DateTime start = DateTime.MinValue, end = DateTime.MaxValue, d;
            foreach (string key in byUpdate ? new[] { "start_update", "end_update" } : new[] { "start_created", "end_created" })
            {
                if (Get(p, key) == null) continue;
                if (!DateTime.TryParse(Get(p, key), out d)) return Fail(40009, "参数格式错误:" + key);
                if (key.StartsWith("start")) start = d; else end = d;
            }
            string status = Get(p, "status");
            List<TradeYouzan> all = State.Trades
                .Where(t => { DateTime x = DateTime.Parse(byUpdate ? t.Updated ?? t.Created : t.Created); return x >= start && x <= end; })
                .Where(t => string.IsNullOrEmpty(status) || t.Status == status)
                .OrderByDescending(t => DateTime.Parse(t.Created)).ThenBy(t => t.Tid, StringComparer.Ordinal).ToList();
            return Ok(new JObject { { "total_results", all.Count }, { "trades", new JArray(all.Skip((page - 1) * size).Take(size).Select(Trade)) } });
        }

        JToken TradeGet(Dictionary<string, string> p)
        {
            if (string.IsNullOrEmpty(Get(p, "tid"))) return Fail(40008, "缺少必选参数:tid");
            TradeYouzan t = State.Trades.FirstOrDefault(x => x.Tid == Get(p, "tid"));
            if (t == null) return Fail(50001, "订单不存在");
            return Ok(new JObject { { "trade", Trade(t) } });
        }

        /// <summary>A trade waiting for shipment, a known out_stype and a waybill: the trade waits for the buyer's confirmation.</summary>
        JToken Confirm(Dictionary<string, string> p)
        {
            TradeYouzan t = State.Trades.FirstOrDefault(x => x.Tid == Get(p, "tid"));
            if (t == null) return Fail(50001, "订单不存在");
            int stype;
            if (!int.TryParse(Get(p, "out_stype"), out stype) || !State.Express.Any(e => e.Id == stype)) return Fail(50003, "物流公司不存在");
            if (string.IsNullOrEmpty(Get(p, "out_sid"))) return Fail(50004, "快递单号为空");
            if (t.Status != "WAIT_SELLER_SEND_GOODS") return Fail(50002, "订单状态不允许发货");
            t.Status = "WAIT_BUYER_CONFIRM_GOODS";
            t.OutSid = Get(p, "out_sid");
            t.OutStype = stype.ToString();
            t.ConsignTime = t.Updated = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok(new JObject { { "shipping", new JObject { { "is_success", true } } } });
        }
    }
}
