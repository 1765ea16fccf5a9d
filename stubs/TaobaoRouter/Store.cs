// Stand-in for the Taobao TOP router: the shop's state and the taobao.* methods computed from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace TaobaoRouter
{
    /// <summary>
    /// The state is one JSON object in the shape of the router's XML (an array under a name gives
    /// repeated elements of that name): apps, sessions, relay accounts, trades, items, seller
    /// categories, trade rates, refunds, distribution (fenxiao) purchase orders, dealer orders and
    /// products, and what the plug-ins did: shippings, tmc messages, waybills.
    /// </summary>
    public class Store
    {
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        public Store(JObject state)
        {
            State = state;
            foreach (string name in new[] { "shippings", "tmc_messages", "waybills" })
            {
                if (State[name] == null) State[name] = new JArray();
            }
        }

        public JObject State { get; private set; }

        public string SecretOf(string appKey)
        {
            lock (State) return Find(State["apps"], "app_key", appKey)?.Value<string>("secret");
        }

        public string NickOf(string session)
        {
            lock (State) return Find(State["sessions"], "session", session)?.Value<string>("nick");
        }

        public string RelayPasswordOf(string account)
        {
            lock (State) return Find(State["relay_accounts"], "account", account)?.Value<string>("password");
        }

        public XmlDocument Call(string method, Dictionary<string, string> p, string nick)
        {
            lock (State)
            {
                switch (method)
                {
                    case "taobao.user.seller.get":
                        return Reply(method, new JObject { ["user"] = new JObject { ["nick"] = nick, ["user_id"] = Math.Abs(nick.GetHashCode()).ToString() } });
                    case "taobao.fenxiao.login.user.get":
                        return Reply(method, new JObject { ["login_user"] = new JObject { ["nick"] = nick, ["user_id"] = Math.Abs(nick.GetHashCode()).ToString(), ["user_type"] = "1" } });
                    case "taobao.trades.sold.get":
                        return List(method, p, Arr("trades"), "trades", "trade", "created", "start_created", "end_created", "status", "status");
                    case "taobao.trades.sold.increment.get":
                        return List(method, p, Arr("trades"), "trades", "trade", "modified", "start_modified", "end_modified", "status", "status");
                    case "taobao.trade.fullinfo.get":
                    case "taobao.trade.get":
                        return Single(method, p, Arr("trades"), "tid", "tid", "trade", "isv.trade-not-exist");
                    case "taobao.trade.amount.get":
                        return TradeAmount(method, p);
                    case "taobao.trade.memo.update":
                        return MemoUpdate(method, p);
                    case "taobao.logistics.offline.send":
                    case "taobao.logistics.online.send":
                    case "taobao.logistics.dummy.send":
                        return Send(method, p);
                    case "taobao.items.onsale.get":
                        return List(method, Where(p, "approve_status", "onsale"), Arr("items"), "items", "item", "modified", "start_modified", "end_modified", "approve_status", "approve_status");
                    case "taobao.items.inventory.get":
                        return List(method, Where(p, "approve_status", "instock"), Banner(Get(p, "banner")), "items", "item", "modified", "start_modified", "end_modified", "approve_status", "approve_status");
                    case "taobao.items.get":
                        return List(method, p, Arr("items"), "items", "item", "modified", "start_modified", "end_modified", null, null);
                    case "taobao.item.get":
                        return Single(method, p, Arr("items"), "num_iid", "num_iid", "item", "isv.item-get-service-error:ITEM_NOT_FOUND");
                    case "taobao.item.quantity.update":
                        return ItemQuantity(method, p);
                    case "taobao.skus.quantity.update":
                        return SkusQuantity(method, p);
                    case "taobao.item.sku.update":
                        return SkuUpdate(method, p);
                    case "taobao.item.update":
                        return ItemUpdate(method, p);
                    case "taobao.item.update.listing":
                    case "taobao.item.update.delisting":
                        return Listing(method, p, method.EndsWith(".listing"));
                    case "taobao.sellercats.list.get":
                        {
                            // TOP marks a list's container list="true" (EldaDor_TaoBao's Category reads the reply only then).
                            XmlDocument cats = Reply(method, new JObject { ["seller_cats"] = new JObject { ["seller_cat"] = Arr("seller_cats") } });
                            ((XmlElement)cats.DocumentElement.FirstChild).SetAttribute("list", "true");
                            return cats;
                        }
                    case "taobao.traderates.get":
                        return List(method, p, Rates(Get(p, "rate_type"), Get(p, "role"), nick), "trade_rates", "trade_rate", "created", "start_date", "end_date", "result", "result");
                    case "taobao.refunds.receive.get":
                        return List(method, p, Arr("refunds"), "refunds", "refund", "modified", "start_modified", "end_modified", "status", "status");
                    case "taobao.refund.get":
                        return Single(method, p, Arr("refunds"), "refund_id", "refund_id", "refund", "isv.refund-not-exist");
                    case "taobao.tmc.message.produce":
                        return TmcProduce(method, p);
                    case "taobao.fenxiao.orders.get":
                        return FenxiaoOrders(method, p);
                    case "taobao.fenxiao.dealer.requisitionorder.get":
                        return List(method, DealerStatus(p), Arr("dealer_orders"), "dealer_orders", "dealer_order", "applied_time", "start_date", "end_date", "order_status", "order_status");
                    case "taobao.fenxiao.dealer.requisitionorder.query":
                        return DealerQuery(method, p);
                    case "taobao.fenxiao.products.get":
                        return FenxiaoProducts(method, p);
                    case "taobao.fenxiao.product.update":
                        return FenxiaoProductUpdate(method, p);
                    case "taobao.wlb.order.page.get":
                        return Error("15", "Remote service error", "isv.wlb-not-user", "对不起,不是仓储用户,没有权限");
                    case "taobao.wlb.waybill.get":
                        return Waybill(method, p);
                    case "taobao.wlb.waybill.update":
                        return WaybillUpdate(method, p);
                    default:
                        return Error("22", "Invalid method", "isv.invalid-method", "Invalid method: " + method);
                }
            }
        }

        // ---------------------------------------------------------------- lists and details

        /// <summary>
        /// Rows in the time window (when given) and with the status (when given), newest first,
        /// one page (page_no, page_size) with total_results and has_next, filtered by fields.
        /// </summary>
        private XmlDocument List(string method, Dictionary<string, string> p, JArray rows, string wrapper, string element,
            string timeField, string startParam, string endParam, string statusParam, string statusField)
        {
            IEnumerable<JObject> q = rows.Cast<JObject>();
            DateTime start, end;
            if (startParam != null && TryTime(Get(p, startParam), out start))
                q = q.Where(r => { DateTime t; return TryTime(r.Value<string>(timeField), out t) && t >= start; });
            if (endParam != null && TryTime(Get(p, endParam), out end))
                q = q.Where(r => { DateTime t; return TryTime(r.Value<string>(timeField), out t) && t <= end; });
            string status = statusParam == null ? null : Get(p, statusParam);
            if (!string.IsNullOrEmpty(status))
            {
                HashSet<string> allowed = new HashSet<string>(status.Split(','));
                q = q.Where(r => allowed.Contains(r.Value<string>(statusField) ?? ""));
            }
            List<JObject> all = q.OrderByDescending(r => r.Value<string>(timeField) ?? "").ToList();
            int pageNo = Math.Max(1, ToInt(Get(p, "page_no"), 1));
            int pageSize = Math.Max(1, ToInt(Get(p, "page_size"), 40));
            List<JObject> page = all.Skip((pageNo - 1) * pageSize).Take(pageSize).ToList();
            JObject body = new JObject();
            body["total_results"] = all.Count.ToString();
            body["has_next"] = (pageNo * pageSize < all.Count) ? "true" : "false";
            if (page.Count > 0)
            {
                body[wrapper] = new JObject { [element] = new JArray(page.Select(r => Fields(r, Get(p, "fields")))) };
            }
            return Reply(method, body);
        }

        private XmlDocument Single(string method, Dictionary<string, string> p, JArray rows, string param, string key, string element, string notFound)
        {
            JObject row = Find(rows, key, Get(p, param));
            if (row == null) return Error("15", "Remote service error", notFound, "没有找到 " + Get(p, param));
            return Reply(method, new JObject { [element] = Fields(row, Get(p, "fields")) });
        }

        /// <summary>
        /// Items of one warehouse banner: an item's own banner, else sold_out with no stock left and
        /// for_shelved with stock; no banner asked keeps them all.
        /// </summary>
        private JArray Banner(string banner)
        {
            return new JArray(Arr("items").Cast<JObject>().Where(r => string.IsNullOrEmpty(banner) ||
                (r.Value<string>("banner") ?? (ToInt(r.Value<string>("num"), 0) == 0 ? "sold_out" : "for_shelved")) == banner));
        }

        /// <summary>Rates received (rate_type get) or given (give) by the shop, made by role.</summary>
        private JArray Rates(string rateType, string role, string nick)
        {
            return new JArray(Arr("trade_rates").Cast<JObject>().Where(r =>
                (string.IsNullOrEmpty(role) || r.Value<string>("role") == role) &&
                (rateType == "give" ? r.Value<string>("nick") == nick : r.Value<string>("rated_nick") == nick)));
        }

        private XmlDocument FenxiaoOrders(string method, Dictionary<string, string> p)
        {
            string id = Get(p, "purchase_order_id");
            if (!string.IsNullOrEmpty(id))
            {
                JObject row = Find(Arr("fenxiao_orders"), "id", id);
                JObject body = new JObject { ["total_results"] = row == null ? "0" : "1" };
                if (row != null) body["purchase_orders"] = new JObject { ["purchase_order"] = new JArray(Fields(row, Get(p, "fields"))) };
                return Reply(method, body);
            }
            string timeField = Get(p, "time_type") == "update_time_type" ? "modified" : "created";
            return List(method, p, Arr("fenxiao_orders"), "purchase_orders", "purchase_order", timeField, "start_created", "end_created", "status", "status");
        }

        private XmlDocument DealerQuery(string method, Dictionary<string, string> p)
        {
            HashSet<string> ids = new HashSet<string>((Get(p, "dealer_order_ids") ?? "").Split(','));
            JArray rows = new JArray(Arr("dealer_orders").Cast<JObject>().Where(r => ids.Contains(r.Value<string>("dealer_order_id"))).Select(r => Fields(r, Get(p, "fields"))));
            JObject body = new JObject { ["total_results"] = rows.Count.ToString() };
            if (rows.Count > 0) body["dealer_orders"] = new JObject { ["dealer_order"] = rows };
            return Reply(method, body);
        }

        private XmlDocument FenxiaoProducts(string method, Dictionary<string, string> p)
        {
            string pids = Get(p, "pids");
            if (!string.IsNullOrEmpty(pids))
            {
                HashSet<string> ids = new HashSet<string>(pids.Split(','));
                JArray rows = new JArray(Arr("fenxiao_products").Cast<JObject>().Where(r => ids.Contains(r.Value<string>("pid"))).Select(r => (JObject)r.DeepClone()));
                JObject body = new JObject { ["total_results"] = rows.Count.ToString() };
                if (rows.Count > 0) body["products"] = new JObject { ["fenxiao_product"] = rows };
                return Reply(method, body);
            }
            Dictionary<string, string> all = new Dictionary<string, string>(p);
            all.Remove("fields");
            return List(method, all, Arr("fenxiao_products"), "products", "fenxiao_product", "modified", "start_modified", "end_modified", "status", "status");
        }

        private XmlDocument TradeAmount(string method, Dictionary<string, string> p)
        {
            JObject trade = Find(Arr("trades"), "tid", Get(p, "tid"));
            if (trade == null) return Error("15", "Remote service error", "isv.trade-not-exist", "没有找到 " + Get(p, "tid"));
            JArray orders = new JArray();
            decimal total = 0;
            foreach (JObject o in Children(trade, "orders", "order"))
            {
                decimal price = ToDecimal(o.Value<string>("price"));
                int num = ToInt(o.Value<string>("num"), 1);
                decimal payment = o["payment"] != null ? ToDecimal(o.Value<string>("payment")) : price * num;
                total += payment;
                orders.Add(new JObject
                {
                    ["oid"] = o.Value<string>("oid"),
                    ["title"] = o.Value<string>("title"),
                    ["num_iid"] = o.Value<string>("num_iid"),
                    ["sku_id"] = o.Value<string>("sku_id") ?? "",
                    ["price"] = Money(price),
                    ["num"] = num.ToString(),
                    ["payment"] = Money(payment),
                    ["discount_fee"] = Money(price * num - payment),
                    ["adjust_fee"] = "0.00",
                    ["promotion_name"] = ""
                });
            }
            decimal postFee = ToDecimal(trade.Value<string>("post_fee"));
            JObject amount = new JObject
            {
                ["tid"] = trade.Value<string>("tid"),
                ["alipay_no"] = trade.Value<string>("alipay_no") ?? "",
                ["created"] = trade.Value<string>("created"),
                ["pay_time"] = trade.Value<string>("pay_time") ?? "",
                ["end_time"] = trade.Value<string>("end_time") ?? "",
                ["buyer_nick"] = trade.Value<string>("buyer_nick"),
                ["post_fee"] = Money(postFee),
                ["total_fee"] = Money(total),
                ["payment"] = Money(total + postFee),
                ["cod_fee"] = "0.00",
                ["commission_fee"] = "0.00",
                ["buyer_obtain_point_fee"] = "0",
                ["express_agency_fee"] = "0.00",
                ["order_amounts"] = new JObject { ["order_amount"] = orders },
                ["promotion_details"] = new JObject { ["promotion_detail"] = new JArray() }
            };
            return Reply(method, new JObject { ["trade_amount"] = amount });
        }

        // ---------------------------------------------------------------- changes

        private XmlDocument MemoUpdate(string method, Dictionary<string, string> p)
        {
            JObject trade = Find(Arr("trades"), "tid", Get(p, "tid"));
            if (trade == null) return Error("15", "Remote service error", "isv.trade-not-exist", "没有找到 " + Get(p, "tid"));
            if (Get(p, "memo") != null) trade["seller_memo"] = Get(p, "memo");
            if (!string.IsNullOrEmpty(Get(p, "flag"))) trade["seller_flag"] = Get(p, "flag");
            trade["modified"] = Now();
            return Reply(method, new JObject { ["trade"] = new JObject { ["tid"] = trade.Value<string>("tid"), ["modified"] = trade.Value<string>("modified") } });
        }

        /// <summary>
        /// A trade, distribution order or dealer order waiting for the seller is marked sent and
        /// the shipping is recorded; any other state is refused.
        /// </summary>
        private XmlDocument Send(string method, Dictionary<string, string> p)
        {
            string tid = Get(p, "tid");
            bool dummy = method.EndsWith(".dummy.send");
            if (!dummy && (string.IsNullOrEmpty(Get(p, "out_sid")) || string.IsNullOrEmpty(Get(p, "company_code"))))
                return Error("40", "Missing required arguments:" + (string.IsNullOrEmpty(Get(p, "out_sid")) ? "out_sid" : "company_code"), null, null);
            JObject order = Find(Arr("trades"), "tid", tid);
            string statusField = "status", waiting = "WAIT_SELLER_SEND_GOODS", sent = "WAIT_BUYER_CONFIRM_GOODS";
            if (order == null && (order = Find(Arr("fenxiao_orders"), "id", tid)) == null)
            {
                order = Find(Arr("dealer_orders"), "dealer_order_id", tid);
                statusField = "order_status";
                waiting = "WAIT_FOR_SUPPLIER_DELIVER";
                sent = "WAIT_FOR_APPLIER_STORAGE";
            }
            if (order == null) return Error("15", "Remote service error", "isv.logistics-offline-service-error:B01", "订单不存在 " + tid);
            if (order.Value<string>(statusField) != waiting)
                return Error("15", "Remote service error", "isv.logistics-offline-service-error:B04", "订单状态不允许发货: " + order.Value<string>(statusField));
            order[statusField] = sent;
            order["consign_time"] = Now();
            order["modified"] = Now();
            Arr("shippings").Add(new JObject
            {
                ["tid"] = tid,
                ["method"] = method,
                ["company_code"] = Get(p, "company_code") ?? "",
                ["out_sid"] = Get(p, "out_sid") ?? "",
                ["time"] = Now()
            });
            return Reply(method, new JObject { ["shipping"] = new JObject { ["is_success"] = "true" } });
        }

        private XmlDocument ItemQuantity(string method, Dictionary<string, string> p)
        {
            JObject item = Find(Arr("items"), "num_iid", Get(p, "num_iid"));
            if (item == null) return Error("15", "Remote service error", "isv.item-is-delete:invalid-numIid-or-iid", "商品不存在或已删除");
            int qty = ToInt(Get(p, "quantity"), -1);
            if (qty < 0) return Error("41", "Invalid arguments:quantity", null, null);
            bool incremental = Get(p, "type") == "2";
            string skuId = Get(p, "sku_id"), outerId = Get(p, "outer_id");
            List<JObject> skus = Children(item, "skus", "sku").ToList();
            JObject sku = null;
            if (!string.IsNullOrEmpty(skuId)) sku = skus.FirstOrDefault(s => s.Value<string>("sku_id") == skuId);
            else if (!string.IsNullOrEmpty(outerId) && skus.Count > 0) sku = skus.FirstOrDefault(s => s.Value<string>("outer_id") == outerId);
            if ((!string.IsNullOrEmpty(skuId) || (!string.IsNullOrEmpty(outerId) && skus.Count > 0)) && sku == null)
                return Error("15", "Remote service error", "isv.invalid-parameter:sku-id", "属性出错");
            int newQty = (incremental ? ToInt((sku ?? item).Value<string>(sku == null ? "num" : "quantity"), 0) : 0) + qty;
            int total = sku == null ? newQty : skus.Sum(s => s == sku ? newQty : ToInt(s.Value<string>("quantity"), 0));
            if (total <= 0 && item.Value<string>("approve_status") == "onsale")
                return Error("15", "Remote service error", "isv.item-quantity-item-update-service-error:FORBIDDEN_QUANTITY_ZERO_ERROR", "在售商品的库存不能为0");
            if (sku != null) sku["quantity"] = newQty.ToString();
            item["num"] = total.ToString();
            item["modified"] = Now();
            return Reply(method, new JObject { ["item"] = new JObject { ["num_iid"] = item.Value<string>("num_iid"), ["num"] = item.Value<string>("num"), ["modified"] = item.Value<string>("modified") } });
        }

        private XmlDocument SkusQuantity(string method, Dictionary<string, string> p)
        {
            JObject item = Find(Arr("items"), "num_iid", Get(p, "num_iid"));
            if (item == null) return Error("15", "Remote service error", "isv.item-is-delete:invalid-numIid-or-iid", "商品不存在或已删除");
            List<JObject> skus = Children(item, "skus", "sku").ToList();
            bool byOuter = string.IsNullOrEmpty(Get(p, "skuid_quantities"));
            string list = byOuter ? Get(p, "outerid_quantities") : Get(p, "skuid_quantities");
            Dictionary<JObject, int> changes = new Dictionary<JObject, int>();
            foreach (string part in (list ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = part.Split(':');
                JObject sku = skus.FirstOrDefault(s => s.Value<string>(byOuter ? "outer_id" : "sku_id") == kv[0]);
                if (sku == null || kv.Length < 2) return Error("15", "Remote service error", "isv.invalid-parameter:sku-id", "属性出错: " + part);
                changes[sku] = (Get(p, "type") == "2" ? ToInt(sku.Value<string>("quantity"), 0) : 0) + ToInt(kv[1], 0);
            }
            int total = skus.Sum(s => changes.ContainsKey(s) ? changes[s] : ToInt(s.Value<string>("quantity"), 0));
            if (total <= 0 && item.Value<string>("approve_status") == "onsale")
                return Error("15", "Remote service error", "isv.item-quantity-item-update-service-error:FORBIDDEN_QUANTITY_ZERO_ERROR", "在售商品的库存不能为0");
            foreach (KeyValuePair<JObject, int> c in changes) c.Key["quantity"] = c.Value.ToString();
            item["num"] = total.ToString();
            item["modified"] = Now();
            return Reply(method, new JObject { ["item"] = new JObject { ["num_iid"] = item.Value<string>("num_iid"), ["num"] = item.Value<string>("num"), ["modified"] = item.Value<string>("modified") } });
        }

        private XmlDocument SkuUpdate(string method, Dictionary<string, string> p)
        {
            JObject item = Find(Arr("items"), "num_iid", Get(p, "num_iid"));
            if (item == null) return Error("15", "Remote service error", "isv.item-is-delete:invalid-numIid-or-iid", "商品不存在或已删除");
            List<JObject> skus = Children(item, "skus", "sku").ToList();
            JObject sku = skus.FirstOrDefault(s => s.Value<string>("properties") == Get(p, "properties"));
            if (sku == null) return Error("15", "Remote service error", "isv.invalid-parameter:sku-properties", "属性出错");
            if (Get(p, "quantity") != null)
            {
                int total = skus.Sum(s => s == sku ? ToInt(Get(p, "quantity"), 0) : ToInt(s.Value<string>("quantity"), 0));
                if (total <= 0 && item.Value<string>("approve_status") == "onsale")
                    return Error("15", "Remote service error", "isv.item-quantity-item-update-service-error:FORBIDDEN_QUANTITY_ZERO_ERROR", "在售商品的库存不能为0");
                sku["quantity"] = ToInt(Get(p, "quantity"), 0).ToString();
                item["num"] = total.ToString();
            }
            if (Get(p, "outer_id") != null) sku["outer_id"] = Get(p, "outer_id");
            if (Get(p, "price") != null) sku["price"] = Get(p, "price");
            item["modified"] = Now();
            return Reply(method, new JObject { ["sku"] = new JObject { ["sku_id"] = sku.Value<string>("sku_id"), ["num_iid"] = item.Value<string>("num_iid"), ["quantity"] = sku.Value<string>("quantity"), ["modified"] = item.Value<string>("modified") } });
        }

        private XmlDocument ItemUpdate(string method, Dictionary<string, string> p)
        {
            JObject item = Find(Arr("items"), "num_iid", Get(p, "num_iid"));
            if (item == null) return Error("15", "Remote service error", "isv.item-is-delete:invalid-numIid-or-iid", "商品不存在或已删除");
            if (Get(p, "num") != null && ToInt(Get(p, "num"), 0) <= 0 && item.Value<string>("approve_status") == "onsale")
                return Error("15", "Remote service error", "isv.item-update-service-error:FORBIDDEN_QUANTITY_ZERO_ERROR", "在售商品的库存不能为0");
            foreach (string f in new[] { "outer_id", "title", "price", "num", "seller_cids" })
            {
                if (Get(p, f) != null) item[f] = Get(p, f);
            }
            item["modified"] = Now();
            return Reply(method, new JObject { ["item"] = new JObject { ["num_iid"] = item.Value<string>("num_iid"), ["modified"] = item.Value<string>("modified") } });
        }

        private XmlDocument Listing(string method, Dictionary<string, string> p, bool list)
        {
            JObject item = Find(Arr("items"), "num_iid", Get(p, "num_iid"));
            if (item == null) return Error("15", "Remote service error", "isv.item-is-delete:invalid-numIid-or-iid", "商品不存在或已删除");
            if (list)
            {
                int num = ToInt(Get(p, "num"), 0);
                if (num <= 0) return Error("15", "Remote service error", "isv.item-listing-service-error:FORBIDDEN_QUANTITY_ZERO_ERROR", "上架数量须大于0");
                if (Children(item, "skus", "sku").Any() == false) item["num"] = num.ToString();
                item["approve_status"] = "onsale";
            }
            else
            {
                item["approve_status"] = "instock";
            }
            item["modified"] = Now();
            return Reply(method, new JObject { ["item"] = new JObject { ["num_iid"] = item.Value<string>("num_iid"), ["modified"] = item.Value<string>("modified") } });
        }

        private XmlDocument TmcProduce(string method, Dictionary<string, string> p)
        {
            if (string.IsNullOrEmpty(Get(p, "topic"))) return Error("40", "Missing required arguments:topic", null, null);
            JObject content;
            try
            {
                content = JObject.Parse(Get(p, "content") ?? "");
            }
            catch (Exception)
            {
                return Error("41", "Invalid arguments:content", "isv.invalid-parameter:content", "content 须为 JSON");
            }
            bool known = Find(Arr("trades"), "tid", content.Value<string>("tid")) != null;
            if (known)
            {
                Arr("tmc_messages").Add(new JObject { ["topic"] = Get(p, "topic"), ["content"] = content, ["time"] = Now() });
            }
            return Reply(method, new JObject { ["is_success"] = known ? "true" : "false" });
        }

        private XmlDocument FenxiaoProductUpdate(string method, Dictionary<string, string> p)
        {
            if (string.IsNullOrEmpty(Get(p, "pid"))) return Error("40", "Missing required arguments:pid", null, null);
            JObject product = Find(Arr("fenxiao_products"), "pid", Get(p, "pid"));
            if (product == null) return Error("15", "Remote service error", "isv.product-not-exist", "产品不存在");
            List<JObject> skus = Children(product, "skus", "fenxiao_sku").ToList();
            string[] keys = (Get(p, "sku_ids") ?? Get(p, "sku_properties") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] qtys = (Get(p, "sku_quantitys") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string keyField = Get(p, "sku_ids") != null ? "id" : "properties";
            for (int i = 0; i < keys.Length; i++)
            {
                JObject sku = skus.FirstOrDefault(s => s.Value<string>(keyField) == keys[i]);
                if (sku == null || i >= qtys.Length) return Error("15", "Remote service error", "isv.invalid-parameter:sku", "属性出错: " + keys[i]);
                sku["quantity"] = ToInt(qtys[i], 0).ToString();
            }
            if (Get(p, "quantity") != null) product["quantity"] = ToInt(Get(p, "quantity"), 0).ToString();
            else if (skus.Count > 0 && keys.Length > 0) product["quantity"] = skus.Sum(s => ToInt(s.Value<string>("quantity"), 0)).ToString();
            string status = Get(p, "status");
            if (status == "up" || status == "down") product["status"] = status;
            product["modified"] = Now();
            return Reply(method, new JObject { ["pid"] = product.Value<string>("pid"), ["modified"] = product.Value<string>("modified") });
        }

        /// <summary>
        /// taobao.wlb.waybill.get: one new waybill number per order of trade_order_info_cols, answered as
        /// results.waybill_apply_new_info[] {waybill_code, short_address, trade_order_info: the order as sent with
        /// ali_order, its trade_order_list last as {string:[...]}}.
        /// </summary>
        private XmlDocument Waybill(string method, Dictionary<string, string> p)
        {
            string cp = Get(p, "cp_code");
            if (string.IsNullOrEmpty(cp)) return Error("40", "Missing required arguments:cp_code", null, null);
            JArray orders;
            try
            {
                orders = JArray.Parse(Get(p, "trade_order_info_cols") ?? "");
            }
            catch (Exception)
            {
                return Error("41", "Invalid arguments:trade_order_info_cols", "isv.invalid-parameter", "trade_order_info_cols 须为 JSON 数组");
            }
            JArray issued = new JArray();
            foreach (JToken o in orders)
            {
                string code = cp + (100000000 + Arr("waybills").Count + 1).ToString(CultureInfo.InvariantCulture);
                JObject w = new JObject { ["waybill_code"] = code, ["trade_id"] = o.SelectToken("trade_order_list")?.ToString() ?? o.Value<string>("trade_id") ?? "", ["cp_code"] = cp };
                Arr("waybills").Add(w);
                JObject info = OrderInfo(o);
                info["ali_order"] = "false";
                issued.Add(new JObject { ["waybill_code"] = code, ["short_address"] = ShortAddress(o), ["trade_order_info"] = Last(info, "trade_order_list") });
            }
            return Lists(Reply(method, new JObject { ["results"] = new JObject { ["waybill_apply_new_info"] = issued } }), "waybill_apply_new_info", "string");
        }

        /// <summary>
        /// taobao.wlb.waybill.update: the order of trade_order_info now travels with its waybill_code (a number of the
        /// seller's own pool or one handed out before); kept with the waybills, answered as
        /// results.waybill_apply_update_info[] {waybill_code, trade_order_info with short_address}.
        /// </summary>
        private XmlDocument WaybillUpdate(string method, Dictionary<string, string> p)
        {
            string cp = Get(p, "cp_code");
            if (string.IsNullOrEmpty(cp)) return Error("40", "Missing required arguments:cp_code", null, null);
            JObject o;
            try
            {
                o = JObject.Parse(Get(p, "trade_order_info") ?? "");
            }
            catch (Exception)
            {
                return Error("41", "Invalid arguments:trade_order_info", "isv.invalid-parameter", "trade_order_info 须为 JSON 对象");
            }
            string code = o.Value<string>("waybill_code");
            if (string.IsNullOrEmpty(code)) return Error("41", "Invalid arguments:trade_order_info", "isv.invalid-parameter", "waybill_code 不能为空");
            JObject w = Arr("waybills").Cast<JObject>().FirstOrDefault(x => x.Value<string>("waybill_code") == code && x.Value<string>("cp_code") == cp);
            if (w == null) Arr("waybills").Add(w = new JObject { ["waybill_code"] = code, ["cp_code"] = cp });
            w["trade_id"] = o.SelectToken("trade_order_list")?.ToString() ?? "";
            JObject info = OrderInfo(o);
            info["short_address"] = ShortAddress(o);
            JObject updated = new JObject { ["waybill_code"] = code, ["trade_order_info"] = Last(info, "trade_order_list") };
            return Lists(Reply(method, new JObject { ["results"] = new JObject { ["waybill_apply_update_info"] = new JArray(updated) } }), "waybill_apply_update_info", "string");
        }

        /// <summary>The order as sent, its trade_order_list as TOP writes a list of strings: {string:[...]}.</summary>
        private static JObject OrderInfo(JToken order)
        {
            JObject info = order is JObject ? (JObject)order.DeepClone() : new JObject();
            JArray codes = info["trade_order_list"] as JArray;
            if (codes != null) info["trade_order_list"] = new JObject { ["string"] = codes };
            return info;
        }

        private static JObject Last(JObject o, string name)
        {
            JToken v = o[name];
            if (v == null) return o;
            o.Remove(name);
            o.Add(name, v);
            return o;
        }

        /// <summary>The sorting text printed large on the label (大头笔): the consignee's city and district.</summary>
        private static string ShortAddress(JToken order)
        {
            return ((string)order.SelectToken("consignee_address.city") + " " + (string)order.SelectToken("consignee_address.area")).Trim();
        }

        /// <summary>
        /// Elements of these names stay lists in a JSON reply even when they hold one entry (as TOP's JSON does);
        /// json:Array is Json.NET's mark for that and is not written out.
        /// </summary>
        private static XmlDocument Lists(XmlDocument doc, params string[] names)
        {
            foreach (string name in names)
            {
                foreach (XmlElement e in doc.GetElementsByTagName(name))
                    e.SetAttribute("Array", "http://james.newtonking.com/projects/json", "true");
            }
            return doc;
        }

        // ---------------------------------------------------------------- helpers

        private JArray Arr(string name)
        {
            JArray a = State[name] as JArray;
            if (a == null) State[name] = a = new JArray();
            return a;
        }

        /// <summary>
        /// The API takes a dealer order's order_status as its number (5 双方已确认待付款, 7 已付款待发货, 8 已发货待收货,
        /// 9 交易成功, 10 交易关闭); the state keeps the names.
        /// </summary>
        private static Dictionary<string, string> DealerStatus(Dictionary<string, string> p)
        {
            string name;
            switch (Get(p, "order_status"))
            {
                case "5": name = "BOTH_AGREE_WAIT_PAY"; break;
                case "7": name = "WAIT_FOR_SUPPLIER_DELIVER"; break;
                case "8": name = "WAIT_FOR_APPLIER_STORAGE"; break;
                case "9": name = "TRADE_FINISHED"; break;
                case "10": name = "TRADE_CLOSED"; break;
                default: return p;
            }
            return Where(p, "order_status", name);
        }

        private static Dictionary<string, string> Where(Dictionary<string, string> p, string key, string value)
        {
            Dictionary<string, string> d = new Dictionary<string, string>(p);
            d[key] = value;
            return d;
        }

        private static IEnumerable<JObject> Children(JObject row, string wrapper, string element)
        {
            JObject w = row[wrapper] as JObject;
            JArray a = w == null ? null : w[element] as JArray;
            return a == null ? Enumerable.Empty<JObject>() : a.Cast<JObject>();
        }

        private static JObject Find(JToken rows, string key, string value)
        {
            if (rows == null || value == null) return null;
            return rows.Children<JObject>().FirstOrDefault(r => r.Value<string>(key) == value);
        }

        /// <summary>
        /// The row with only the fields asked for ("a" keeps a; "a.b" keeps a with only b in each
        /// element of its list); no fields keeps everything.
        /// </summary>
        private static JObject Fields(JObject row, string fields)
        {
            if (string.IsNullOrEmpty(fields)) return (JObject)row.DeepClone();
            Dictionary<string, HashSet<string>> want = new Dictionary<string, HashSet<string>>();
            foreach (string f in fields.Split(','))
            {
                string name = f.Trim();
                if (name.Length == 0) continue;
                int dot = name.IndexOf('.');
                string head = dot < 0 ? name : name.Substring(0, dot);
                HashSet<string> sub;
                if (!want.TryGetValue(head, out sub)) want[head] = sub = new HashSet<string>();
                if (dot >= 0) sub.Add(name.Substring(dot + 1));
                else sub.Add("*");
            }
            JObject result = new JObject();
            foreach (JProperty prop in row.Properties())
            {
                HashSet<string> sub;
                // "sku" asks for the skus list, as the router has it.
                if (!want.TryGetValue(prop.Name, out sub) && !(prop.Name.EndsWith("s") && want.TryGetValue(prop.Name.TrimEnd('s'), out sub))) continue;
                JObject wrapper = prop.Value as JObject;
                if (sub.Contains("*") || wrapper == null)
                {
                    result[prop.Name] = prop.Value.DeepClone();
                    continue;
                }
                JObject copy = new JObject();
                foreach (JProperty list in wrapper.Properties())
                {
                    JArray items = list.Value as JArray;
                    copy[list.Name] = items == null ? list.Value.DeepClone() :
                        new JArray(items.Children<JObject>().Select(o => new JObject(o.Properties().Where(x => sub.Contains(x.Name)).Select(x => new JProperty(x.Name, x.Value.DeepClone())))));
                }
                result[prop.Name] = copy;
            }
            return result;
        }

        private static XmlDocument Reply(string method, JObject body)
        {
            string root = method.StartsWith("taobao.") ? method.Substring(7) : method;
            XmlDocument doc = new XmlDocument();
            XmlElement e = doc.CreateElement(root.Replace('.', '_') + "_response");
            doc.AppendChild(e);
            Write(doc, e, body);
            return doc;
        }

        public static XmlDocument Error(string code, string msg, string subCode, string subMsg)
        {
            JObject body = new JObject { ["code"] = code, ["msg"] = msg };
            if (subCode != null) body["sub_code"] = subCode;
            if (subMsg != null) body["sub_msg"] = subMsg;
            XmlDocument doc = new XmlDocument();
            XmlElement e = doc.CreateElement("error_response");
            doc.AppendChild(e);
            Write(doc, e, body);
            return doc;
        }

        private static void Write(XmlDocument doc, XmlElement parent, JObject obj)
        {
            foreach (JProperty prop in obj.Properties())
            {
                JArray list = prop.Value as JArray;
                IEnumerable<JToken> values = list != null ? (IEnumerable<JToken>)list : new[] { prop.Value };
                foreach (JToken v in values)
                {
                    XmlElement child = doc.CreateElement(prop.Name);
                    if (v is JObject) Write(doc, child, (JObject)v);
                    else child.InnerText = v.Type == JTokenType.Null ? "" : v.ToString();
                    parent.AppendChild(child);
                }
            }
        }

        private static string Get(Dictionary<string, string> p, string key)
        {
            return RouterServer.Get(p, key);
        }

        private static bool TryTime(string s, out DateTime t)
        {
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
        }

        private static int ToInt(string s, int def)
        {
            int v;
            return int.TryParse(s, out v) ? v : def;
        }

        private static decimal ToDecimal(string s)
        {
            decimal v;
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out v) ? v : 0m;
        }

        private static string Money(decimal d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static string Now()
        {
            return DateTime.Now.ToString(TimeFormat);
        }
    }
}
