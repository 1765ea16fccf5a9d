// Stand-in for the 1688 open platform gateway (gw.open.china.alibaba.com/openapi): keeps the apps, orders, offers and
// logistics companies it is given, answers the calls of plug-in TorroTor from them and applies its ship and stock
// calls. A call without a token it issued or with a wrong _aop_signature is refused with HTTP 401.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Api1688
{
    /// <summary>What the platform holds. Times are "yyyy-MM-dd HH:mm:ss"; amounts are in fen.</summary>
    public class State1688
    {
        public List<App1688> Apps = new List<App1688>();
        public List<Order1688> Orders = new List<Order1688>();
        public List<Offer1688> Offers = new List<Offer1688>();
        public List<Company1688> Companies = new List<Company1688>();
    }

    public class App1688
    {
        public string AppKey, AppSecret, RefreshToken, MemberId;
    }

    /// <summary>Status and EntryStatus: waitbuyerpay, waitsellersend, waitbuyerreceive, success, cancel.</summary>
    public class Order1688
    {
        public string Id, Status = "waitsellersend", GmtCreate, GmtModified, GmtPayment, GmtGoodsSend;
        public string BuyerMemberId, ToFullName, ToArea, ToPost, ToPhone, ToMobile, BuyerFeedback, Memo;
        public long SumPayment, SumProductPayment, Carriage, Discount;
        public string LogisticsCompanyId, LogisticsBillNo;
        public List<Entry1688> Entries = new List<Entry1688>();
    }

    public class Entry1688
    {
        public string Id, SourceId, SpecId, ProductName, EntryStatus = "waitsellersend";
        public long Price, EntryDiscount;
        public int Quantity = 1;
    }

    /// <summary>An offer; Barcode is the product-level 条形码 feature (empty: the SKUs carry cargo numbers).</summary>
    public class Offer1688
    {
        public string OfferId, Subject, MemberId, DetailsUrl, PostCategryId, Barcode;
        public List<SkuGroup1688> Skus = new List<SkuGroup1688>();
    }

    public class SkuGroup1688
    {
        public string Fid, Value;
        public List<Sku1688> Children = new List<Sku1688>();
    }

    public class Sku1688
    {
        public string SpecId, CargoNumber, Fid, Value;
        public long Price;
        public int CanBookCount;
    }

    public class Company1688
    {
        public string Id, Name;
    }

    public class Server1688
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>access token -> appKey of every token handed out.</summary>
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        readonly object sync = new object();

        public State1688 State { get; set; }
        /// <summary>Calls refused for an unknown token or a wrong signature.</summary>
        public int Refused;

        public Server1688(int port, State1688 state)
        {
            State = state ?? new State1688();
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
                string path = ctx.Request.Url.AbsolutePath;
                lock (sync)
                {
                    if (path == "/_state")
                    {
                        if (ctx.Request.HttpMethod == "PUT") State = JsonConvert.DeserializeObject<State1688>(body);
                        reply = JToken.FromObject(State);
                    }
                    else if (path.StartsWith("/openapi/"))
                    {
                        reply = Api(path.Substring("/openapi/".Length), ParseForm(body), out code);
                    }
                    else
                    {
                        code = 404;
                        reply = Error("gw.NotFound", path);
                    }
                }
            }
            catch (Exception ex)
            {
                code = 500;
                reply = Error("gw.InternalError", ex.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            // The listener itself may already have answered (411 for a post without a length) and closed it.
            try
            {
                ctx.Response.StatusCode = code;
                ctx.Response.ContentType = "application/json;charset=UTF-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>The form body as the plug-in sends it: key=value pairs joined by '&amp;'.</summary>
        static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                form[Uri.UnescapeDataString(key)] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return form;
        }

        static JObject Error(string code, string message)
        {
            return new JObject { { "error_code", code }, { "error_message", message } };
        }

        static string Get(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : null;
        }

        /// <summary>apiPath: param2/1/namespace/name/appKey.</summary>
        JToken Api(string apiPath, Dictionary<string, string> form, out int code)
        {
            code = 200;
            string[] seg = apiPath.Split('/');
            if (seg.Length < 5 || seg[0] != "param2")
            {
                code = 404;
                return Error("gw.ApiNotFound", apiPath);
            }
            string appKey = seg[4];
            App1688 app = State.Apps.FirstOrDefault(a => a.AppKey == appKey);
            if (seg[2] == "system.oauth2" && seg[3] == "getToken")
            {
                if (app == null || Get(form, "client_id") != appKey || Get(form, "client_secret") != app.AppSecret
                    || Get(form, "grant_type") != "refresh_token" || Get(form, "refresh_token") != app.RefreshToken)
                {
                    code = 401;
                    Refused++;
                    return new JObject { { "error", "invalid_grant" }, { "error_description", "refresh_token or client invalid" } };
                }
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = appKey;
                return new JObject { { "access_token", token }, { "aliId", app.MemberId }, { "resource_owner", app.MemberId }, { "memberId", app.MemberId }, { "expires_in", "36000" } };
            }
            string owner;
            if (app == null || Get(form, "_aop_appKey") != appKey || !tokens.TryGetValue(Get(form, "access_token") ?? "", out owner) || owner != appKey)
            {
                code = 401;
                Refused++;
                return Error("gw.AccessTokenInvalid", "app key or access_token invalid");
            }
            if (Get(form, "_aop_signature") != Sign(apiPath, form, app.AppSecret))
            {
                code = 401;
                Refused++;
                return Error("gw.SignatureInvalid", "request signature invalid");
            }
            if (seg[2] != "cn.alibaba.open")
            {
                code = 404;
                return Error("gw.ApiNotFound", apiPath);
            }
            switch (seg[3])
            {
                case "trade.order.orderList.get": return OrderList(form);
                case "trade.order.orderDetail.get": return OrderDetail(form);
                case "offer.getAllOfferList":
                case "offer.getPublishOfferList": return OfferList(form);
                case "offer.get": return OfferGet(form);
                case "offer.modify.stock": return ModifyStock(form);
                case "e56.logistics.companies.get": return Companies();
                case "e56.logistics.offline.send": return Send(form, false);
                case "e56.logistics.dummy.send": return Send(form, true);
            }
            code = 404;
            return Error("gw.ApiNotFound", apiPath);
        }

        /// <summary>HMAC-SHA1 over the api path and every parameter but the signature, sorted by key, uppercase hex.</summary>
        static string Sign(string apiPath, Dictionary<string, string> form, string secret)
        {
            StringBuilder sb = new StringBuilder(apiPath);
            foreach (KeyValuePair<string, string> kv in form.Where(p => p.Key != "_aop_signature").OrderBy(p => p.Key, StringComparer.Ordinal))
                sb.Append(kv.Key).Append(kv.Value);
            using (HMACSHA1 h = new HMACSHA1(Encoding.UTF8.GetBytes(secret)))
                return BitConverter.ToString(h.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()))).Replace("-", "");
        }

        /// <summary>"yyyy-MM-dd HH:mm:ss" as the platform writes times: yyyyMMddHHmmssfff+0800.</summary>
        static string T(string time)
        {
            DateTime d;
            return DateTime.TryParse(time, out d) ? d.ToString("yyyyMMddHHmmss") + "000+0800" : "";
        }

        static int Int(string s, int def)
        {
            int v;
            return int.TryParse(s, out v) && v > 0 ? v : def;
        }


        static JObject Summary(Order1688 o)
        {
            return new JObject
            {
                { "id", o.Id }, { "status", o.Status }, { "gmtCreate", T(o.GmtCreate) }, { "gmtModified", T(o.GmtModified ?? o.GmtCreate) },
                { "buyerMemberId", o.BuyerMemberId }, { "toFullName", o.ToFullName }, { "toArea", o.ToArea }, { "toPost", o.ToPost },
                { "toPhone", o.ToPhone }, { "toMobile", o.ToMobile }, { "sumPayment", o.SumPayment }
            };
        }

        /// <summary>Orders by id, or created in [createStartTime, createEndTime] (and of orderStatus), one page.</summary>
        JToken OrderList(Dictionary<string, string> form)
        {
            IEnumerable<Order1688> q = State.Orders;
            string id = Get(form, "orderId");
            if (!string.IsNullOrEmpty(id))
                q = q.Where(o => o.Id == id);
            else
            {
                DateTime start, end;
                if (DateTime.TryParse(Get(form, "createStartTime"), out start)) q = q.Where(o => DateTime.Parse(o.GmtCreate) >= start);
                if (DateTime.TryParse(Get(form, "createEndTime"), out end)) q = q.Where(o => DateTime.Parse(o.GmtCreate) <= end);
                string status = Get(form, "orderStatus");
                if (!string.IsNullOrEmpty(status)) q = q.Where(o => o.Status == status);
            }
            List<Order1688> all = q.OrderBy(o => DateTime.Parse(o.GmtCreate)).ThenBy(o => o.Id, StringComparer.Ordinal).ToList();
            int page = Int(Get(form, "pageNO"), 1), size = Int(Get(form, "pageSize"), 20);
            JArray list = new JArray(all.Skip((page - 1) * size).Take(size).Select(Summary));
            return new JObject { { "result", new JObject { { "success", true }, { "total", all.Count }, { "toReturn", list } } } };
        }

        JToken OrderDetail(Dictionary<string, string> form)
        {
            Order1688 o = State.Orders.FirstOrDefault(x => x.Id == Get(form, "orderId"));
            if (o == null)
                return new JObject { { "result", new JObject { { "success", false }, { "message", "订单不存在" }, { "toReturn", new JArray() } } } };
            JObject d = Summary(o);
            d["gmtPayment"] = T(o.GmtPayment);
            d["gmtGoodsSend"] = T(o.GmtGoodsSend);
            d["sumProductPayment"] = o.SumProductPayment;
            d["carriage"] = o.Carriage;
            d["discount"] = o.Discount;
            d["buyerFeedback"] = o.BuyerFeedback ?? "";
            d["orderEntries"] = new JArray(o.Entries.Select(e => new JObject
            {
                { "id", e.Id }, { "sourceId", e.SourceId }, { "specId", e.SpecId }, { "productName", e.ProductName }, { "price", e.Price },
                { "entryDiscount", e.EntryDiscount }, { "quantity", e.Quantity }, { "entryStatus", e.EntryStatus }
            }));
            if (!string.IsNullOrEmpty(o.LogisticsBillNo))
                d["logistics"] = new JArray(new JObject { { "logisticsBillNo", o.LogisticsBillNo }, { "logisticsCompanyId", o.LogisticsCompanyId ?? "" } });
            if (!string.IsNullOrEmpty(o.Memo))
                d["memos"] = new JArray(new JObject { { "remark", o.Memo } });
            return new JObject { { "result", new JObject { { "success", true }, { "toReturn", new JArray(d) } } } };
        }

        JToken OfferList(Dictionary<string, string> form)
        {
            int page = Int(Get(form, "pageNo"), 1), size = Int(Get(form, "pageSize"), 20);
            List<Offer1688> all = State.Offers.OrderBy(o => o.OfferId, StringComparer.Ordinal).ToList();
            JArray list = new JArray(all.Skip((page - 1) * size).Take(size).Select(o => new JObject { { "offerId", o.OfferId } }));
            return new JObject { { "result", new JObject { { "success", true }, { "total", all.Count }, { "toReturn", list } } } };
        }

        JToken OfferGet(Dictionary<string, string> form)
        {
            Offer1688 o = State.Offers.FirstOrDefault(x => x.OfferId == Get(form, "offerId"));
            if (o == null)
                return new JObject { { "result", new JObject { { "success", false }, { "total", 0 }, { "message", "offer不存在" }, { "toReturn", new JArray() } } } };
            JObject d = new JObject
            {
                { "offerId", o.OfferId }, { "subject", o.Subject }, { "memberId", o.MemberId }, { "detailsUrl", o.DetailsUrl ?? "" },
                { "postCategryId", o.PostCategryId ?? "" }, { "offerStatus", "published" },
                { "amountOnSale", o.Skus.SelectMany(s => s.Children).Sum(c => c.CanBookCount) }
            };
            if (!string.IsNullOrEmpty(o.Barcode))
                d["productFeatureList"] = new JArray(new JObject { { "fid", "1398" }, { "name", "条形码" }, { "value", o.Barcode } });
            d["skuArray"] = new JArray(o.Skus.Select(g => new JObject
            {
                { "fid", g.Fid }, { "value", g.Value },
                { "children", new JArray(g.Children.Select(c => new JObject
                    {
                        { "specId", c.SpecId }, { "cargoNumber", c.CargoNumber }, { "canBookCount", c.CanBookCount },
                        { "price", c.Price }, { "fid", c.Fid }, { "value", c.Value }
                    })) }
            }));
            return new JObject { { "result", new JObject { { "success", true }, { "total", 1 }, { "toReturn", new JArray(d) } } } };
        }

        /// <summary>skuAmountChange {"specId":"change"} is added to each SKU's stock; nothing changes when one fails.</summary>
        JToken ModifyStock(Dictionary<string, string> form)
        {
            Offer1688 o = State.Offers.FirstOrDefault(x => x.OfferId == Get(form, "offerId"));
            JObject changes;
            try { changes = JObject.Parse(Get(form, "skuAmountChange") ?? ""); }
            catch { changes = null; }
            if (o == null || changes == null)
                return new JObject { { "result", new JObject { { "success", false }, { "message", o == null ? "offer不存在" : "skuAmountChange格式错误" } } } };
            Dictionary<Sku1688, int> next = new Dictionary<Sku1688, int>();
            foreach (JProperty p in changes.Properties())
            {
                Sku1688 sku = o.Skus.SelectMany(s => s.Children).FirstOrDefault(c => c.SpecId == p.Name);
                int change;
                if (sku == null || !int.TryParse(p.Value.ToString(), out change) || sku.CanBookCount + change < 0)
                    return new JObject { { "result", new JObject { { "success", false }, { "message", "规格" + p.Name + "库存不能修改" } } } };
                next[sku] = sku.CanBookCount + change;
            }
            foreach (KeyValuePair<Sku1688, int> kv in next) kv.Key.CanBookCount = kv.Value;
            return new JObject { { "result", new JObject { { "success", true }, { "offerId", o.OfferId } } } };
        }

        JToken Companies()
        {
            return new JObject
            {
                { "success", true },
                { "dataList", new JArray(State.Companies.Select(c => new JObject { { "logisticsCompanyId", c.Id }, { "logisticsCompanyName", c.Name } })) }
            };
        }

        static JObject SendError(string code, string msg)
        {
            return new JObject { { "success", false }, { "resultCode", code }, { "resultMsg", msg } };
        }

        /// <summary>Ships the listed entries of an order waiting for shipment; the order is shipped when no entry waits.</summary>
        JToken Send(Dictionary<string, string> form, bool dummy)
        {
            Order1688 o = State.Orders.FirstOrDefault(x => x.Id == Get(form, "orderId"));
            if (o == null) return SendError("ORDER_NOT_EXIST", "订单不存在");
            if (o.Status != "waitsellersend") return SendError("ORDER_STATUS_ERROR", "订单状态不允许发货:" + o.Status);
            string companyId = Get(form, "logisticsCompanyId");
            if (!dummy && (string.IsNullOrEmpty(Get(form, "logisticsBillNo")) || !State.Companies.Any(c => c.Id == companyId)))
                return SendError("LOGISTICS_ERROR", "物流公司或运单号错误");
            List<Entry1688> entries = new List<Entry1688>();
            foreach (string id in (Get(form, "orderEntryIds") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Entry1688 e = o.Entries.FirstOrDefault(x => x.Id == id);
                if (e == null || e.EntryStatus != "waitsellersend") return SendError("ENTRY_ERROR", "子订单不可发货:" + id);
                entries.Add(e);
            }
            if (entries.Count == 0) return SendError("ENTRY_ERROR", "没有要发货的子订单");
            foreach (Entry1688 e in entries) e.EntryStatus = "waitbuyerreceive";
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (!dummy)
            {
                o.LogisticsCompanyId = companyId;
                o.LogisticsBillNo = Get(form, "logisticsBillNo");
            }
            o.GmtModified = now;
            if (o.Entries.All(e => e.EntryStatus != "waitsellersend"))
            {
                o.Status = "waitbuyerreceive";
                o.GmtGoodsSend = now;
            }
            return new JObject { { "success", true }, { "result", new JObject { { "orderId", o.Id } } } };
        }
    }
}
