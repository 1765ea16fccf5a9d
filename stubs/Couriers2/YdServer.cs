// Stand-in for the YD (韵达) order API: partnerid, version, request=data, xmldata = Base64(orders XML), validation =
// lower MD5 hex of xmldata + partnerid + password. Answers <responses> with one <response> per order: its mail_no
// (the same again for an order it already knows) and pdf_info, the label data as JSON ([[{...}]]).
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using Newtonsoft.Json.Linq;

namespace Couriers
{
    public class YdServer : CourierServer
    {
        /// <summary>partnerid -> password.</summary>
        public readonly Dictionary<string, string> Partners = new Dictionary<string, string>();
        /// <summary>Orders of each accepted request, one count per call.</summary>
        public readonly List<int> Batches = new List<int>();

        public YdServer(int port = 8823) : base(port, "", 1200100000001, "")
        {
            Partners["yd_partner"] = "yd_secret";
        }

        public override string Name { get { return "YD"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (!path.StartsWith("/yd/")) return null;
            contentType = "text/xml; charset=UTF-8";
            Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(raw), Encoding.UTF8);
            string password, partner = Get(form, "partnerid") ?? "", xmldata = Get(form, "xmldata") ?? "";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(xmldata)));
            XmlNodeList orders = doc.SelectNodes("orders/order");

            string refusal = null;
            if (!Partners.TryGetValue(partner, out password)) refusal = "partnerid不存在";
            else if (Get(form, "validation") != Md5Hex(xmldata + partner + password, Encoding.UTF8)) refusal = "validation校验失败";
            else if (Get(form, "request") != "data") refusal = "request类型无效";
            if (refusal != null) Refused++;

            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><responses>");
            foreach (XmlNode o in orders)
            {
                string serial = Text(o, "order_serial_no");
                string reason = refusal;
                if (reason == null && (Text(o, "receiver/name") == "" || Text(o, "receiver/address") == "")) reason = "收件人信息不完整";
                sb.Append("<response>");
                Element(sb, "order_serial_no", serial);
                if (reason != null)
                {
                    Element(sb, "mail_no", "");
                    Element(sb, "status", "0");
                    Element(sb, "msg", reason);
                }
                else
                {
                    CourierOrder known = Orders.FindLast(x => x.OrderNo == serial);
                    string mailNo = known != null ? known.WaybillNo : NextNumber();
                    if (known == null)
                    {
                        Dictionary<string, string> fields = new Dictionary<string, string>();
                        foreach (XmlNode n in o.SelectNodes("descendant::*[not(*)]"))
                            fields[n.ParentNode == o ? n.Name : n.ParentNode.Name + "/" + n.Name] = n.InnerText;
                        Record(serial, mailNo, fields);
                    }
                    Element(sb, "mail_no", mailNo);
                    Element(sb, "status", "1");
                    Element(sb, "msg", "成功");
                    Element(sb, "pdf_info", "[" + new JArray(Label(o, mailNo)).ToString(Formatting.None) + "]");
                }
                sb.Append("</response>");
            }
            if (refusal == null) Batches.Add(orders.Count);
            return sb.Append("</responses>").ToString();
        }

        /// <summary>The label data of an order: the receiver's city parts (city = "省,市,县,") give the sorting places.</summary>
        static JObject Label(XmlNode order, string mailNo)
        {
            string[] to = Text(order, "receiver/city").Split(',');
            string[] from = Text(order, "sender/city").Split(',');
            string prov = to.Length > 0 ? to[0] : "", city = to.Length > 1 ? to[1] : "", county = to.Length > 2 ? to[2] : "";
            return new JObject
            {
                { "qrcode", "YD|" + mailNo + "|" + city },
                { "sender_branch_jc", (from.Length > 1 ? from[1] : "") + "分部" },
                { "package_wd", "9" + mailNo.Substring(mailNo.Length - 6) },
                { "mail_type", "0" },
                { "package_wdjc", prov + "分拨中心" },
                { "position_no", Code(city + county) },
                { "position", city + " " + county },
                { "ems_flag", "" },
                { "mailno_barcode", mailNo },
            };
        }

        /// <summary>A sorting code made from a place name (the same name, the same code).</summary>
        static string Code(string place)
        {
            int n = 0;
            foreach (char c in place) n = (n * 31 + c) % 900;
            return (100 + n).ToString();
        }

        static void Element(StringBuilder sb, string name, string value)
        {
            sb.Append('<').Append(name).Append('>').Append(System.Security.SecurityElement.Escape(value)).Append("</").Append(name).Append('>');
        }
    }
}
