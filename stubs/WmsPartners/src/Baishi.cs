// Stand-in for the 百世 warehouse interface: form POST of partnerId, serviceType, serviceVersion, msgType, msgId, bizData (JSON) and sign.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;

namespace WmsPartners
{
    /// <summary>
    /// POST /eoms/api/process (UTF-8 form): partnerId (a known partner), serviceType, serviceVersion, msgType, msgId,
    /// bizData (JSON) and sign = Base64 of the MD5 of the UTF-8 bytes of bizData + the partner's key. Services:
    /// STOCK_IN_CREATE and STOCK_OUT_CREATE, bizData {warehouseCode, customerCode, shopName, orderCode, remark,
    /// items: [{skuCode, quantity}]}. A document needs warehouse, customer, shop and lines of SKUs the customer has on
    /// record in the warehouse (Skus); a repeated document number is refused with "…已存在". Answers JSON
    /// {"flag":"SUCCESS","orderCode":…,"wmsOrderCode":…} or {"flag":"FAILURE","errorCode":…,"errorMsg":…}.
    /// </summary>
    public class Baishi : Partner
    {
        public override string Name { get { return "百世"; } }

        /// <summary>partnerId → partnerKey</summary>
        public readonly Dictionary<string, string> Partners = new Dictionary<string, string>();
        /// <summary>the goods the customer has on record in the warehouse: SKU → name</summary>
        public readonly Dictionary<string, string> Skus = new Dictionary<string, string>();
        /// <summary>the stock documents taken, by document number</summary>
        public readonly Dictionary<string, Doc> Docs = new Dictionary<string, Doc>();
        int m_Seq;

        public class Doc
        {
            public string Id, Service, WmsCode, Warehouse, Customer, Shop;
            public Dictionary<string, int> Lines = new Dictionary<string, int>();
        }

        public Baishi()
        {
            Partners.Add("BSPARTNER01", "bskey01");
            Skus.Add("6911000000011", "收纳箱");
            Skus.Add("6911000000028", "晾衣架");
        }

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            NameValueCollection f = Form(body, Encoding.UTF8);
            string key;
            if (!Partners.TryGetValue(f["partnerId"] ?? "", out key)) return Fail("PARTNER_NOT_EXIST", "帐户不存在");
            string bizData = f["bizData"] ?? "";
            string sign;
            using (MD5 md5 = MD5.Create()) sign = Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(bizData + key)));
            if (f["sign"] != sign) return Fail("SIGN_ERROR", "签名错误");
            if (string.IsNullOrEmpty(f["msgId"])) return Fail("PARAM_ERROR", "msgId不能为空");
            Dictionary<string, object> biz;
            try { biz = new JavaScriptSerializer().DeserializeObject(bizData) as Dictionary<string, object>; }
            catch { biz = null; }
            if (biz == null) return Fail("PARAM_ERROR", "bizData格式错误");
            string service = f["serviceType"] ?? "";
            if (service != "STOCK_IN_CREATE" && service != "STOCK_OUT_CREATE") return Fail("SERVICE_NOT_EXIST", "不支持的接口类型：" + service);

            Doc d = new Doc { Id = Get(biz, "orderCode"), Service = service, Warehouse = Get(biz, "warehouseCode"), Customer = Get(biz, "customerCode"), Shop = Get(biz, "shopName") };
            if (d.Id.Length == 0) return Fail("PARAM_ERROR", "单号不能为空");
            if (d.Warehouse.Length == 0 || d.Customer.Length == 0 || d.Shop.Length == 0) return Fail("PARAM_ERROR", "仓库、客户或店铺为空");
            if (Docs.ContainsKey(d.Id)) return Fail("ORDER_EXIST", "单据" + d.Id + "已存在");
            foreach (object o in (biz.ContainsKey("items") ? biz["items"] as IEnumerable : null) ?? new object[0])
            {
                Dictionary<string, object> line = o as Dictionary<string, object>;
                string sku = Get(line, "skuCode");
                int qty;
                if (!Skus.ContainsKey(sku)) return Fail("SKU_NOT_EXIST", "商品" + sku + "不存在");
                if (!int.TryParse(Get(line, "quantity"), out qty) || qty <= 0) return Fail("PARAM_ERROR", "商品" + sku + "数量无效");
                d.Lines[sku] = (d.Lines.ContainsKey(sku) ? d.Lines[sku] : 0) + qty;
            }
            if (d.Lines.Count == 0) return Fail("PARAM_ERROR", "单据" + d.Id + "没有明细");
            d.WmsCode = (service == "STOCK_IN_CREATE" ? "BSIN" : "BSOUT") + (++m_Seq).ToString("000000");
            Docs[d.Id] = d;
            return Json(new Dictionary<string, object> { { "flag", "SUCCESS" }, { "orderCode", d.Id }, { "wmsOrderCode", d.WmsCode } });
        }

        static string Get(Dictionary<string, object> d, string name)
        {
            object v;
            return d != null && d.TryGetValue(name, out v) && v != null ? v.ToString().Trim() : "";
        }

        static Reply Fail(string code, string msg)
        {
            return Json(new Dictionary<string, object> { { "flag", "FAILURE" }, { "errorCode", code }, { "errorMsg", msg } });
        }

        static Reply Json(Dictionary<string, object> reply)
        {
            return new Reply { Body = new JavaScriptSerializer().Serialize(reply), ContentType = "application/json; charset=utf-8" };
        }

        public override void Reset()
        {
            lock (Sync)
            {
                Docs.Clear();
                Requests.Clear();
                m_Seq = 0;
            }
        }

        protected override string State()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> s in Skus) sb.AppendFormat("sku {0} {1}\n", s.Key, s.Value);
            foreach (Doc d in Docs.Values)
            {
                sb.AppendFormat("{0} {1} {2} warehouse={3} customer={4} shop={5}", d.Service, d.Id, d.WmsCode, d.Warehouse, d.Customer, d.Shop);
                foreach (KeyValuePair<string, int> l in d.Lines) sb.AppendFormat(" {0}x{1}", l.Key, l.Value);
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }
}
