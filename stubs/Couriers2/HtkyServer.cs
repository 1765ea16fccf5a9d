// Stand-in for the HTKY (百世汇通) print-waybill API: serviceType=BillPrintRequest with bizData (PrintRequest XML of
// EDIPrintDetailList orders), parternID and digest = Base64(MD5(bizData + partner key)); answers a PrintResponse with
// a waybill number and the sorting details for each order (the same number again for an order it already knows).
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Couriers
{
    public class HtkyServer : CourierServer
    {
        /// <summary>parternID -> partner key.</summary>
        public readonly Dictionary<string, string> Partners = new Dictionary<string, string>();

        public HtkyServer(int port = 8821) : base(port, "", 500100000001, "")
        {
            Partners["htky_partner"] = "htky_key";
        }

        public override string Name { get { return "HTKY"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (!path.StartsWith("/htky/")) return null;
            contentType = "text/xml; charset=UTF-8";
            Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(raw), Encoding.UTF8);
            string key;
            if (Get(form, "serviceType") != "BillPrintRequest") return Failure("S01", "不支持的服务类型");
            if (!Partners.TryGetValue(Get(form, "parternID") ?? "", out key)) return Refuse("S02", "合作伙伴不存在");
            string bizData = Get(form, "bizData") ?? "";
            if (Get(form, "digest") != Md5Base64(bizData + key, Encoding.UTF8)) return Refuse("S03", "签名校验失败");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(bizData);
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><PrintResponse xmlns:ems=\"http://express.800best.com\"><result>SUCCESS</result>");
            foreach (XmlNode d in doc.SelectNodes("PrintRequest/EDIPrintDetailList"))
            {
                string order = Text(d, "txLogisticID");
                if (order == "" || Text(d, "receiveMan") == "" || Text(d, "receiveManAddress") == "" || Text(d, "receiveCity") == "")
                    return Failure("B01", "订单" + order + "收件信息不完整");
            }
            foreach (XmlNode d in doc.SelectNodes("PrintRequest/EDIPrintDetailList"))
            {
                string order = Text(d, "txLogisticID");
                CourierOrder known = Orders.FindLast(o => o.OrderNo == order);
                string mailNo = known != null ? known.WaybillNo : NextNumber();
                if (known == null)
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (XmlNode f in d.ChildNodes) fields[f.Name] = f.InnerText;
                    Record(order, mailNo, fields);
                }
                string prov = Text(d, "receiveProvince"), city = Text(d, "receiveCity"), county = Text(d, "receiveCounty");
                sb.Append("<EDIPrintDetailList>");
                Element(sb, "txLogisticID", order);
                Element(sb, "mailNo", mailNo);
                Element(sb, "markDestination", city + "-" + county);
                Element(sb, "sortingSiteName", city + "转运中心");
                Element(sb, "sortingSiteCode", Code(city));
                Element(sb, "sortingCode", Code(city + county));
                Element(sb, "pkgCode", prov + "集包");
                Element(sb, "billProvideSiteName", Text(d, "sendCity") + "网点");
                Element(sb, "billProvideSiteCode", Code(Text(d, "sendCity")));
                sb.Append("</EDIPrintDetailList>");
            }
            return sb.Append("</PrintResponse>").ToString();
        }

        /// <summary>A site code made from a place name (the same name, the same code).</summary>
        static string Code(string place)
        {
            int n = 0;
            foreach (char c in place) n = (n * 31 + c) % 9000;
            return (1000 + n).ToString();
        }

        static void Element(StringBuilder sb, string name, string value)
        {
            sb.Append('<').Append(name).Append('>').Append(System.Security.SecurityElement.Escape(value)).Append("</").Append(name).Append('>');
        }

        static string Failure(string code, string description)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><PrintResponse><result>FAILURE</result>");
            Element(sb, "errorCode", code);
            Element(sb, "errorDescription", description);
            return sb.Append("</PrintResponse>").ToString();
        }

        string Refuse(string code, string description)
        {
            Refused++;
            return Failure(code, description);
        }
    }
}
