// Stand-in for the Mogujie xiaodian open API (www.mogujie.com/openapi/api_v1_api/index): keeps the apps, trades and
// courier codes it is given, answers the youdian.* calls of plug-in IxlaRex from them and applies its
// logistics.send. The API has no signature: a call whose app_key, app_secret or access_token is wrong is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MogujieApi
{
    /// <summary>What the platform holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts in fen.</summary>
    public class StateMogujie
    {
        public List<AppMogujie> Apps = new List<AppMogujie>();
        public List<TradeMogujie> Trades = new List<TradeMogujie>();
        /// <summary>company_code values logistics.send accepts.</summary>
        public List<string> ExpressCodes = new List<string> { "shunfeng", "yunda", "yuantong", "shentong", "zhongtong", "tiantian", "huitongkuaidi", "ems", "zhaijisong" };
    }

    public class AppMogujie
    {
        public string AppKey, AppSecret, AccessToken;
    }

    /// <summary>
    /// TradeStatus TRADE_ACTIVE / TRADE_CLOSED; PayStatus PAY_NO / PAY_FINISH / REFUNDING / REFUND_PART / REFUND_ALL;
    /// ShipStatus SHIP_NO / SHIP_PREPARE / SHIP_RECEIVED.
    /// </summary>
    public class TradeMogujie
    {
        public string Tid, BuyerId, Created, PayTime, ConsignTime, TradeStatus = "TRADE_ACTIVE", PayStatus = "PAY_FINISH", ShipStatus = "SHIP_NO";
        public long TotalTradeFee, GoodsDiscountFee;
        public string ShippingType = "express", PaymentType = "online";
        public string ReceiverName, ReceiverMobile, ReceiverPhone, ReceiverZip, ReceiverState, ReceiverCity, ReceiverDistrict, ReceiverAddress;
        public string TradeMemo, BuyerMemo, LogisticsNo, LogisticsName;
        public List<OrderMogujie> Orders = new List<OrderMogujie>();
    }

    public class OrderMogujie
    {
        public string Oid, Title, SkuBn, SkuProperties;
        public int ItemsNum = 1;
        public long SalePrice, DiscountFee;
    }

    public class ServerMogujie
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public StateMogujie State { get; set; }
        /// <summary>Calls refused for wrong credentials.</summary>
        public int Refused;

        public ServerMogujie(int port, StateMogujie state)
        {
            State = state ?? new StateMogujie();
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
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<StateMogujie>(body);
                        reply = JToken.FromObject(State);
                    }
                    else if (path == "/openapi/api_v1_api/index")
                    {
                        int q = raw.IndexOf('?');
                        var query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1), Encoding.UTF8);
                        reply = Api(query.AllKeys.Where(k => k != null).ToDictionary(k => k, k => query[k]));
                    }
                    else
                    {
                        code = 404;
                        reply = Fail("10016", "此方法不存在！");
                    }
                }
            }
            catch (Exception ex)
            {
                code = 500;
                reply = Fail("10008", "服务器内部错误:" + ex.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            // The listener itself may already have answered (411 for a post without a length) and closed it.
            try
            {
                ctx.Response.StatusCode = code;
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>A refusal carries only status code and msg, never a result.</summary>
        static JObject Fail(string code, string msg)
        {
            return new JObject { { "status", new JObject { { "code", code }, { "msg", msg } } } };
        }

        static JObject Ok(JToken data)
        {
            return new JObject { { "status", new JObject { { "code", "10001" }, { "msg", "成功" } } }, { "result", new JObject { { "data", data } } } };
        }

        static string Get(Dictionary<string, string> p, string key)
        {
            string v;
            return p.TryGetValue(key, out v) ? v : null;
        }


        JToken Api(Dictionary<string, string> p)
        {
            AppMogujie app = State.Apps.FirstOrDefault(a => a.AppKey == Get(p, "app_key"));
            if (string.IsNullOrEmpty(Get(p, "app_key")) || string.IsNullOrEmpty(Get(p, "access_token"))) { Refused++; return Fail("10006", "必要参数缺失！"); }
            if (app == null || app.AppSecret != Get(p, "app_secret")) { Refused++; return Fail("10021", "开发者信息效验失败！"); }
            if (app.AccessToken != Get(p, "access_token")) { Refused++; return Fail("10007", "授权信息错误，请重新授权！"); }
            switch (Get(p, "method"))
            {
                case "youdian.trade.sold.get": return SoldGet(p);
                case "youdian.trade.get": return TradeGet(p);
                case "youdian.logistics.send": return Send(p);
            }
            return Fail("10016", "此方法不存在！");
        }

        static JObject Trade(TradeMogujie t)
        {
            return new JObject
            {
                { "tid", t.Tid }, { "buyer_id", t.BuyerId }, { "created", t.Created }, { "pay_time", t.PayTime ?? "" }, { "consign_time", t.ConsignTime ?? "" },
                { "trade_status", t.TradeStatus }, { "pay_status", t.PayStatus }, { "ship_status", t.ShipStatus },
                { "total_trade_fee", t.TotalTradeFee }, { "goods_discount_fee", t.GoodsDiscountFee },
                { "shipping_type", t.ShippingType }, { "payment_type", t.PaymentType },
                { "receiver_name", t.ReceiverName }, { "receiver_mobile", t.ReceiverMobile }, { "receiver_phone", t.ReceiverPhone ?? "" },
                { "receiver_zip", t.ReceiverZip ?? "" }, { "receiver_state", t.ReceiverState }, { "receiver_city", t.ReceiverCity },
                { "receiver_district", t.ReceiverDistrict }, { "receiver_address", t.ReceiverAddress },
                { "trade_memo", t.TradeMemo ?? "" }, { "buyer_memo", t.BuyerMemo ?? "" },
                { "logistics_no", t.LogisticsNo ?? "" }, { "logistics_name", t.LogisticsName ?? "" },
                { "orders", new JArray(t.Orders.Select(o => new JObject
                    {
                        { "oid", o.Oid }, { "title", o.Title }, { "sku_bn", o.SkuBn }, { "sku_properties", o.SkuProperties ?? "" },
                        { "items_num", o.ItemsNum }, { "sale_price", o.SalePrice }, { "discount_fee", o.DiscountFee }
                    })) }
            };
        }

        /// <summary>
        /// Trades created in [start_created, end_created] (at most 7 days, at most 50 a page). has_next is read by the
        /// plug-in as 0 while later pages follow and 1 on the last page.
        /// </summary>
        JToken SoldGet(Dictionary<string, string> p)
        {
            DateTime start, end;
            int page, size;
            if (!DateTime.TryParse(Get(p, "start_created"), out start) || !DateTime.TryParse(Get(p, "end_created"), out end)
                || !int.TryParse(Get(p, "page_no"), out page) || !int.TryParse(Get(p, "page_size"), out size) || page < 1 || size < 1)
                return Fail("13205", "确实必要参数！");
            if (size > 50) return Fail("13209", "每页数量不能超过50！");
            if (start > end) return Fail("13210", "开始时间不能大于结束时间！");
            if ((end - start).TotalDays > 7) return Fail("13211", "时间不能大于7天！");
            string status = Get(p, "status");
            List<TradeMogujie> all = State.Trades
                .Where(t => DateTime.Parse(t.Created) >= start && DateTime.Parse(t.Created) <= end)
                .Where(t => string.IsNullOrEmpty(status) || t.TradeStatus == status || t.PayStatus == status || t.ShipStatus == status)
                .OrderBy(t => DateTime.Parse(t.Created)).ThenBy(t => t.Tid, StringComparer.Ordinal).ToList();
            bool more = page * size < all.Count;
            return Ok(new JObject { { "has_next", more ? 0 : 1 }, { "trades", new JArray(all.Skip((page - 1) * size).Take(size).Select(Trade)) } });
        }

        JToken TradeGet(Dictionary<string, string> p)
        {
            TradeMogujie t = State.Trades.FirstOrDefault(x => x.Tid == Get(p, "tid"));
            if (t == null) return Fail("13208", "无法获取此订单信息，原因：非此卖家订单！");
            return Ok(Trade(t));
        }

        /// <summary>A paid, active, unshipped trade with a known courier code and a waybill becomes SHIP_PREPARE.</summary>
        JToken Send(Dictionary<string, string> p)
        {
            TradeMogujie t = State.Trades.FirstOrDefault(x => x.Tid == Get(p, "tid"));
            if (t == null) return Fail("13208", "无法获取此订单信息，原因：非此卖家订单！");
            string code = Get(p, "company_code"), waybill = Get(p, "out_sid");
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(waybill) || !State.ExpressCodes.Contains(code))
                return Fail("13207", "快递单号或物流公司名称错误，请核对蘑菇街支持的快递公司！");
            if (t.TradeStatus != "TRADE_ACTIVE" || t.ShipStatus != "SHIP_NO" || (t.PayStatus != "PAY_FINISH" && t.PayStatus != "REFUND_PART"))
                return Fail("13204", "订单状态不允许发货！");
            t.ShipStatus = "SHIP_PREPARE";
            t.LogisticsName = code;
            t.LogisticsNo = waybill;
            t.ConsignTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return Ok(new JObject { { "status", 0 }, { "tid", t.Tid } });
        }
    }
}
