// Stand-in for the Taobao TOP router as far as 物流宝 (taobao.wlb.*) is concerned: items, orders, cancels, TMS and receipt confirmations.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace WmsPartners
{
    /// <summary>
    /// POST /router/rest (UTF-8 form): method, app_key, session, timestamp, v, format, sign_method=md5, sign =
    /// upper-case MD5(secret + the other parameters sorted by name as name+value + secret), plus the method's fields.
    /// taobao.wlb.item.add (item_id; a repeated item_code gets isv.wlb-error:10002), item.query, tradeorder.get (the
    /// 物流宝 orders of a trade: order_code, order_status, cancel_order_status once cancelled), order.create (every
    /// item_id of order_item_list must be known; orders and receipts alike), order.cancel, tmsorder.query (an order
    /// not cancelled is handed to the courier when first asked for: waybill and company), orderitem.page.get (a
    /// receipt is confirmed in full when first asked for). Answers TOP XML (&lt;..._response&gt;, &lt;error_response&gt;).
    /// </summary>
    public class Wlb : Partner
    {
        public override string Name { get { return "物流宝"; } }

        public class App { public string Secret, Session; }

        public class Order
        {
            public string OrderCode, OutBizCode, Type, Status = "WMS_ACCEPT", WayBill = "", Company = "";
            public bool Cancelled, Confirmed;
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        public readonly Dictionary<string, App> Apps = new Dictionary<string, App>();
        /// <summary>item_code → item_id</summary>
        public readonly Dictionary<string, string> Items = new Dictionary<string, string>();
        public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        int m_Seq = 5000;
        readonly JavaScriptSerializer m_Json = new JavaScriptSerializer();

        public Wlb()
        {
            Apps.Add("WLBAPPKEY01", new App { Secret = "wlbsecret01", Session = "wlbsession01" });
        }

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            NameValueCollection f = Form(body, Encoding.UTF8);
            App app;
            if (!Apps.TryGetValue(f["app_key"] ?? "", out app)) return Error("29", "Invalid app Key", "");
            SortedDictionary<string, string> pars = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string k in f.AllKeys)
            {
                if (k != null && k != "sign") pars[k] = f[k];
            }
            StringBuilder text = new StringBuilder(app.Secret);
            foreach (KeyValuePair<string, string> p in pars) text.Append(p.Key).Append(p.Value);
            text.Append(app.Secret);
            if (f["sign"] != Md5Hex(text.ToString(), Encoding.UTF8, true)) return Error("25", "Invalid signature", "");
            if (f["session"] != app.Session) return Error("27", "Invalid session", "");
            string method = f["method"] ?? "";
            string root = method.Replace("taobao.", "").Replace('.', '_') + "_response";
            switch (method)
            {
                case "taobao.wlb.item.add":
                    {
                        string code = f["item_code"] ?? "";
                        if (code.Length == 0 || string.IsNullOrEmpty(f["name"])) return Error("40", "Missing required arguments", "isv.missing-parameter:name");
                        if (Items.ContainsKey(code)) return Error("15", "Remote service error", "isv.wlb-error:10002", "商品货号重复");
                        Items[code] = (m_Seq++).ToString();
                        return Ok(root, "<item_id>" + Items[code] + "</item_id><create_time>" + Now() + "</create_time>");
                    }
                case "taobao.wlb.item.query":
                    {
                        string code = f["item_code"] ?? "";
                        StringBuilder sb = new StringBuilder("<item_list>");
                        int n = 0;
                        if (Items.ContainsKey(code))
                        {
                            sb.Append("<wlb_item><id>" + Items[code] + "</id><item_code>" + Esc(code) + "</item_code></wlb_item>");
                            n = 1;
                        }
                        sb.Append("</item_list><total_count>" + n + "</total_count>");
                        return Ok(root, sb.ToString());
                    }
                case "taobao.wlb.tradeorder.get":
                    {
                        string trade = f["trade_id"] ?? "";
                        StringBuilder sb = new StringBuilder("<wlb_order_list>");
                        foreach (Order o in Orders.Values)
                        {
                            if (o.OutBizCode != trade) continue;
                            sb.Append("<wlb_order><order_code>" + o.OrderCode + "</order_code><order_status>" + o.Status + "</order_status>");
                            if (o.Cancelled) sb.Append("<cancel_order_status>1</cancel_order_status>");
                            sb.Append("</wlb_order>");
                        }
                        sb.Append("</wlb_order_list>");
                        return Ok(root, sb.ToString());
                    }
                case "taobao.wlb.order.create":
                    {
                        Order o = new Order { OutBizCode = f["out_biz_code"] ?? "", Type = f["order_type"] ?? "" };
                        if (o.OutBizCode.Length == 0) return Error("40", "Missing required arguments", "isv.missing-parameter:out_biz_code");
                        Dictionary<string, object> list = m_Json.DeserializeObject(f["order_item_list"] ?? "{}") as Dictionary<string, object>;
                        object[] items = list != null && list.ContainsKey("order_item_list") ? list["order_item_list"] as object[] : null;
                        if (items == null || items.Length == 0) return Error("15", "Remote service error", "isv.wlb-error:20001", "没有订单明细");
                        foreach (object x in items)
                        {
                            Dictionary<string, object> i = x as Dictionary<string, object>;
                            string id = Convert.ToString(i.ContainsKey("item_id") ? i["item_id"] : "");
                            if (!Items.ContainsValue(id)) return Error("15", "Remote service error", "isv.wlb-error:20002", "商品" + Convert.ToString(i.ContainsKey("item_code") ? i["item_code"] : "") + "未在物流宝创建");
                            int qty;
                            int.TryParse(Convert.ToString(i.ContainsKey("item_quantity") ? i["item_quantity"] : "0"), out qty);
                            o.Lines[id] = (o.Lines.ContainsKey(id) ? o.Lines[id] : 0) + qty;
                        }
                        o.OrderCode = "LBX" + (m_Seq++);
                        Orders[o.OrderCode] = o;
                        return Ok(root, "<order_code>" + o.OrderCode + "</order_code><create_time>" + Now() + "</create_time><is_success>true</is_success>");
                    }
                case "taobao.wlb.order.cancel":
                    {
                        Order o;
                        if (!Orders.TryGetValue(f["wlb_order_code"] ?? "", out o)) return Error("15", "Remote service error", "isv.wlb-error:30001", "物流宝订单不存在");
                        if (o.WayBill.Length > 0) return Error("15", "Remote service error", "isv.wlb-error:30002", "订单已发货，不能取消");
                        o.Cancelled = true;
                        o.Status = "CANCELED";
                        return Ok(root, "<modify_time>" + Now() + "</modify_time>");
                    }
                case "taobao.wlb.tmsorder.query":
                    {
                        Order o;
                        StringBuilder sb = new StringBuilder("<result_list>");
                        int n = 0;
                        if (Orders.TryGetValue(f["order_code"] ?? "", out o) && !o.Cancelled)
                        {
                            if (o.WayBill.Length == 0)
                            {
                                o.WayBill = "SF" + (m_Seq++) + "0001";
                                o.Company = "SF";
                                o.Status = "WMS_CONFIRMED";
                            }
                            sb.Append("<wlb_tms_order><code>" + o.WayBill + "</code><company_code>" + o.Company + "</company_code><order_status>" + o.Status + "</order_status></wlb_tms_order>");
                            n = 1;
                        }
                        sb.Append("</result_list><total_count>" + n + "</total_count>");
                        return Ok(root, sb.ToString());
                    }
                case "taobao.wlb.orderitem.page.get":
                    {
                        Order o;
                        if (!Orders.TryGetValue(f["order_code"] ?? "", out o)) return Error("15", "Remote service error", "isv.wlb-error:30001", "物流宝订单不存在");
                        o.Confirmed = true;
                        StringBuilder sb = new StringBuilder("<order_item_list>");
                        foreach (KeyValuePair<string, int> l in o.Lines)
                        {
                            string code = "";
                            foreach (KeyValuePair<string, string> i in Items) if (i.Value == l.Key) code = i.Key;
                            sb.Append("<wlb_order_item><item_id>" + l.Key + "</item_id><item_code>" + Esc(code) + "</item_code><plan_quantity>" + l.Value
                                + "</plan_quantity><real_quantity>" + l.Value + "</real_quantity><confirm_status>CONFIRMED</confirm_status></wlb_order_item>");
                        }
                        sb.Append("</order_item_list><total_count>" + o.Lines.Count + "</total_count>");
                        return Ok(root, sb.ToString());
                    }
            }
            return Error("22", "Invalid method", "");
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        static Reply Ok(string root, string inner)
        {
            return Reply.Xml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><" + root + ">" + inner + "</" + root + ">", Encoding.UTF8);
        }

        static Reply Error(string code, string msg, string subCode, string subMsg = "")
        {
            return Reply.Xml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><error_response><code>" + code + "</code><msg>" + Esc(msg) + "</msg>"
                + (subCode.Length > 0 ? "<sub_code>" + Esc(subCode) + "</sub_code>" : "") + (subMsg.Length > 0 ? "<sub_msg>" + Esc(subMsg) + "</sub_msg>" : "")
                + "</error_response>", Encoding.UTF8);
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Items.Clear();
                Orders.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> i in Items) sb.AppendFormat("item {0} id={1}\n", i.Key, i.Value);
            foreach (Order o in Orders.Values)
                sb.AppendFormat("order {0} {1} type={2} status={3} cancelled={4} waybill={5} confirmed={6}\n", o.OrderCode, o.OutBizCode, o.Type, o.Status, o.Cancelled, o.WayBill, o.Confirmed);
            return sb.ToString();
        }
    }
}
