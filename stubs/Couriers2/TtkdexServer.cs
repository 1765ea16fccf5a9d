// Stand-in for the TTKDEX (天天快递) APIs. Numbers: POST .../billno?param={"site","cus","password","getcount"} (JSON in
// the query, no body) hands out getcount consecutive numbers, answered as {"resultcode":"0","data":"first-last"}.
// Orders: a GBK form logistics_interface = GBK-url-encoded <RequestOrder> XML, data_digest = Base64(MD5(that
// encoded text + partner key)) sent as it is, msg_type=ORDERCREATE; answered <responses><responseItems><response>
// with success true/false (reasons in ASCII, so the answer reads the same in GBK).
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using Newtonsoft.Json.Linq;

namespace Couriers
{
    public class TtkdexServer : CourierServer
    {
        static readonly Encoding Gbk = Encoding.GetEncoding("GBK");
        /// <summary>cus -> { password, site }.</summary>
        public readonly Dictionary<string, string[]> Customers = new Dictionary<string, string[]>();
        /// <summary>The partner key the order digest is made with (the client sends the placeholder it holds).</summary>
        public string PartnerKey = "YOUR_PARTNER_KEY";

        public TtkdexServer(int port = 8825) : base(port, "", 660100000001, "")
        {
            Customers["tt_customer"] = new[] { "tt_password", "tt_site" };
        }

        public override string Name { get { return "TTKDEX"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (path == "/ttkdex/billno")
            {
                contentType = "application/json; charset=UTF-8";
                return Numbers(ParseForm((query ?? "").TrimStart('?'), Encoding.UTF8));
            }
            if (path == "/ttkdex/order")
            {
                contentType = "text/xml; charset=GBK";
                return Order(Encoding.ASCII.GetString(raw));
            }
            return null;
        }

        string Numbers(Dictionary<string, string> query)
        {
            JObject o = JObject.Parse(Get(query, "param") ?? "{}");
            string[] cus;
            int count;
            if (!Customers.TryGetValue((string)o["cus"] ?? "", out cus) || cus[0] != (string)o["password"] || cus[1] != (string)o["site"])
            {
                Refused++;
                return new JObject { { "resultcode", "1" }, { "data", "" }, { "reason", "客户、密码或网点不正确" } }.ToString(Formatting.None);
            }
            if (!int.TryParse((string)o["getcount"], out count) || count < 1 || count > 1000)
                return new JObject { { "resultcode", "2" }, { "data", "" }, { "reason", "获取数量无效" } }.ToString(Formatting.None);
            string first = NextNumber(), last = first;
            for (int i = 1; i < count; i++) last = NextNumber();
            return new JObject { { "resultcode", "0" }, { "data", first + "-" + last }, { "reason", "" } }.ToString(Formatting.None);
        }

        /// <summary>The form is read raw: the digest is made over the encoded text and is itself sent unencoded.</summary>
        string Order(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) form[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            string encoded = Get(form, "logistics_interface") ?? "";
            if (Get(form, "msg_type") != "ORDERCREATE") return Response("", "false", "S01 unknown msg_type");
            if (Get(form, "data_digest") != Md5Base64(encoded + PartnerKey, Gbk))
            {
                Refused++;
                return Response("", "false", "S02 data_digest error");
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(System.Web.HttpUtility.UrlDecode(encoded, Gbk));
            XmlNode r = doc.SelectSingleNode("RequestOrder");
            string order = Text(r, "txLogisticID"), mailNo = Text(r, "mailNo");
            if (Text(r, "logisticProviderID") != "TTKDEX" || !Customers.ContainsKey(Text(r, "customerId"))) return Response(order, "false", "S03 unknown customer");
            if (order == "" || mailNo == "") return Response(order, "false", "B01 txLogisticID or mailNo empty");
            if (Text(r, "receiver/name") == "" || Text(r, "receiver/address") == "") return Response(order, "false", "B02 receiver incomplete");
            CourierOrder used = Orders.FindLast(o => o.WaybillNo == mailNo);
            if (used != null && used.OrderNo != order) return Response(order, "false", "B03 mailNo " + mailNo + " used by another order");
            if (used == null)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (XmlNode n in r.SelectNodes("descendant::*[not(*)]"))
                    fields[n.ParentNode == r ? n.Name : n.ParentNode.Name + "/" + n.Name] = n.InnerText;
                Record(order, mailNo, fields);
            }
            return Response(order, "true", "");
        }

        static string Response(string order, string success, string reason)
        {
            return "<responses><responseItems><response><txLogisticID>" + System.Security.SecurityElement.Escape(order) + "</txLogisticID>"
                + "<logisticProviderID>TTKDEX</logisticProviderID><success>" + success + "</success><reason>" + reason + "</reason></response></responseItems></responses>";
        }
    }
}
