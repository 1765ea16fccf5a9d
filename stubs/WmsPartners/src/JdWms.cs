// Stand-in for the JD (京东) warehouse API on the JD open-platform router (routerjson, jingdong.eclp.* methods).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace WmsPartners
{
    /// <summary>
    /// POST /routerjson (UTF-8 form): method, app_key, access_token, timestamp, v, 360buy_param_json and sign =
    /// upper-case MD5(secret + the other parameters sorted by name as name+value + secret). An unknown app, a wrong
    /// sign or token gets error_response. Methods: goods.transportGoodsInfo (goodsNo), order.addOrder (eclpSoNo;
    /// every goodsNo must be a known isvGoodsNo), order.queryOrder (an order not cancelled is shipped when first asked
    /// for: waybill and shipper), order.cancelOrder (code 1 cancelled, 2 refused: unknown or shipped),
    /// po.addPoOrder (poOrderNo), po.queryPoOrder (a PO is received in full when first asked for: status 70, real
    /// quantities). Answers {"jingdong_eclp_..._responce": {...}}.
    /// </summary>
    public class JdWms : Partner
    {
        public override string Name { get { return "京东"; } }

        public class Account { public string Secret, Token; }

        public class Order
        {
            public string EclpSoNo, IsvUUID, Status = "10001", WayBill = "", Shipper = "";
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        public readonly Dictionary<string, Account> Apps = new Dictionary<string, Account>();
        /// <summary>isvGoodsNo → goodsNo</summary>
        public readonly Dictionary<string, string> Goods = new Dictionary<string, string>();
        public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        public readonly Dictionary<string, Order> Pos = new Dictionary<string, Order>();
        public readonly Dictionary<string, int> OnHand = new Dictionary<string, int>();
        int m_Seq = 1000;
        readonly JavaScriptSerializer m_Json = new JavaScriptSerializer();

        public JdWms()
        {
            Apps.Add("JDAPPKEY01", new Account { Secret = "jdsecret01", Token = "jdtoken01" });
        }

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            NameValueCollection form = Form(body, Encoding.UTF8);
            Account app;
            if (!Apps.TryGetValue(form["app_key"] ?? "", out app)) return Error("19", "app_key无效");
            SortedDictionary<string, string> pars = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string k in form.AllKeys)
            {
                if (k != null && k != "sign") pars[k] = form[k];
            }
            StringBuilder text = new StringBuilder(app.Secret);
            foreach (KeyValuePair<string, string> p in pars) text.Append(p.Key).Append(p.Value);
            text.Append(app.Secret);
            if (form["sign"] != Md5Hex(text.ToString(), Encoding.UTF8, true)) return Error("19", "签名无效");
            if (form["access_token"] != app.Token) return Error("67", "access_token无效");
            Dictionary<string, object> p0 = m_Json.DeserializeObject(form["360buy_param_json"] ?? "{}") as Dictionary<string, object> ?? new Dictionary<string, object>();
            string method = form["method"] ?? "";
            Dictionary<string, object> r = new Dictionary<string, object>();
            switch (method)
            {
                case "jingdong.eclp.goods.transportGoodsInfo":
                    {
                        string isv = Str(p0, "isvGoodsNo");
                        if (isv.Length == 0 || Str(p0, "goodsName").Length == 0) return Refuse(method, "1", "商品编码和名称不能为空");
                        if (!Goods.ContainsKey(isv)) Goods[isv] = "EMG" + (m_Seq++);
                        r["code"] = "0";
                        r["goodsNo"] = Goods[isv];
                        break;
                    }
                case "jingdong.eclp.order.addOrder":
                    {
                        Order o = new Order { IsvUUID = Str(p0, "isvUUID") };
                        string refuse = Lines(p0, "goodsNo", "quantity", o);
                        if (refuse != null) return Refuse(method, "1", refuse);
                        foreach (Order old in Orders.Values)
                        {
                            if (old.IsvUUID == o.IsvUUID && old.Status != "10009") return Refuse(method, "1", "订单已存在：" + old.EclpSoNo);
                        }
                        o.EclpSoNo = "ESL" + (m_Seq++);
                        Orders[o.EclpSoNo] = o;
                        r["code"] = "0";
                        r["eclpSoNo"] = o.EclpSoNo;
                        break;
                    }
                case "jingdong.eclp.order.queryOrder":
                    {
                        Order o;
                        if (!Orders.TryGetValue(Str(p0, "eclpSoNo"), out o)) return Refuse(method, "1", "订单不存在");
                        if (o.Status == "10001")
                        {
                            o.Status = "10034";
                            o.WayBill = "JDV" + (m_Seq++);
                            o.Shipper = "京东快递";
                            foreach (KeyValuePair<string, int> l in o.Lines) OnHand[l.Key] = Have(l.Key) - l.Value;
                        }
                        r["code"] = "0";
                        r["eclpSoNo"] = o.EclpSoNo;
                        r["currentStatus"] = o.Status;
                        r["wayBill"] = o.WayBill;
                        r["shipperName"] = o.Shipper;
                        break;
                    }
                case "jingdong.eclp.order.cancelOrder":
                    {
                        Order o;
                        if (!Orders.TryGetValue(Str(p0, "eclpSoNo"), out o)) return Refuse(method, "2", "订单不存在");
                        if (o.Status != "10001") return Refuse(method, "2", o.Status == "10009" ? "订单已取消" : "订单已发货，不能取消");
                        o.Status = "10009";
                        r["code"] = "1";
                        r["msg"] = "取消成功";
                        break;
                    }
                case "jingdong.eclp.po.addPoOrder":
                    {
                        Order o = new Order { IsvUUID = Str(p0, "spPoOrderNo") };
                        string refuse = Lines(p0, "deptGoodsNo", "numApplication", o);
                        if (refuse != null) return Refuse(method, "1", refuse);
                        o.EclpSoNo = "EPL" + (m_Seq++);
                        o.Status = "10";
                        Pos[o.EclpSoNo] = o;
                        r["code"] = "0";
                        r["poOrderNo"] = o.EclpSoNo;
                        break;
                    }
                case "jingdong.eclp.po.queryPoOrder":
                    {
                        Order o;
                        if (!Pos.TryGetValue(Str(p0, "poOrderNo"), out o)) return Refuse(method, "1", "采购单不存在");
                        if (o.Status == "10")
                        {
                            o.Status = "70";
                            foreach (KeyValuePair<string, int> l in o.Lines) OnHand[l.Key] = Have(l.Key) + l.Value;
                        }
                        List<object> items = new List<object>();
                        foreach (KeyValuePair<string, int> l in o.Lines)
                        {
                            items.Add(new Dictionary<string, object> { { "deptGoodsNo", l.Key }, { "numApplication", l.Value }, { "realInstoreQty", l.Value } });
                        }
                        r["code"] = "0";
                        r["poOrderNo"] = o.EclpSoNo;
                        r["poOrderStatus"] = o.Status;
                        r["poItemList"] = items;
                        break;
                    }
                default:
                    return Error("22", "方法不存在");
            }
            return Ok(method, r);
        }

        /// <summary>Reads comma lists of goods and quantities into the lines; every goods must be known.</summary>
        string Lines(Dictionary<string, object> p, string goodsName, string qtyName, Order o)
        {
            string[] goods = Str(p, goodsName).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] qty = Str(p, qtyName).Split(',');
            if (goods.Length == 0) return "没有商品明细";
            for (int i = 0; i < goods.Length; i++)
            {
                if (!Goods.ContainsKey(goods[i])) return "商品" + goods[i] + "未在京东仓储备案";
                int n;
                if (i >= qty.Length || !int.TryParse(qty[i], out n) || n <= 0) return "商品" + goods[i] + "数量无效";
                o.Lines[goods[i]] = (o.Lines.ContainsKey(goods[i]) ? o.Lines[goods[i]] : 0) + n;
            }
            return null;
        }

        int Have(string goods)
        {
            int n;
            return OnHand.TryGetValue(goods, out n) ? n : 0;
        }

        static string Str(Dictionary<string, object> p, string name)
        {
            object v;
            return p.TryGetValue(name, out v) && v != null ? Convert.ToString(v) : "";
        }

        Reply Ok(string method, Dictionary<string, object> r)
        {
            Dictionary<string, object> o = new Dictionary<string, object>();
            o[method.Replace('.', '_') + "_responce"] = r;
            return new Reply { Body = m_Json.Serialize(o), ContentType = "application/json; charset=utf-8" };
        }

        Reply Refuse(string method, string code, string message)
        {
            return Ok(method, new Dictionary<string, object> { { "code", code }, { "message", message } });
        }

        Reply Error(string code, string message)
        {
            Dictionary<string, object> o = new Dictionary<string, object>();
            o["error_response"] = new Dictionary<string, object> { { "code", code }, { "zh_desc", message }, { "en_desc", message } };
            return new Reply { Body = m_Json.Serialize(o), ContentType = "application/json; charset=utf-8" };
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Goods.Clear();
                Orders.Clear();
                Pos.Clear();
                OnHand.Clear();
                Requests.Clear();
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> g in Goods) sb.AppendFormat("goods {0} {1} onhand={2}\n", g.Key, g.Value, Have(g.Key));
            foreach (Order o in Orders.Values) sb.AppendFormat("order {0} {1} status={2} waybill={3}\n", o.EclpSoNo, o.IsvUUID, o.Status, o.WayBill);
            foreach (Order o in Pos.Values) sb.AppendFormat("po {0} {1} status={2}\n", o.EclpSoNo, o.IsvUUID, o.Status);
            return sb.ToString();
        }
    }
}
