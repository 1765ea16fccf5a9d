// Stand-in for the SF waybill API: POST logistics_interface=<tporder .../>&data_digest=Base64(MD5(xml + checkword))
// creates an order and hands out its mailno (an order id sent twice is refused, as the real service does);
// POST checkword=&orderid= (the query address) gives the mailno of an order already created.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Couriers
{
    public class SfServer : CourierServer
    {
        /// <summary>Monthly account (j_custid) -> checkword.</summary>
        public readonly Dictionary<string, string> Accounts = new Dictionary<string, string>();
        /// <summary>The checkword of the account that pays a third-party order (its j_custid has no checkword of its own).</summary>
        public readonly Dictionary<string, string> ThirdParty = new Dictionary<string, string>();

        public SfServer(int port = 8802) : base(port, "", 755100000001, "")
        {
            Accounts["7550000001"] = "sf_checkword";
            ThirdParty["7550000099"] = "sf_checkword";
        }

        public override string Name { get { return "SF"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            contentType = "text/xml; charset=UTF-8";
            Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(raw), Encoding.UTF8);
            if (path == "/sf/order") return Order(form);
            if (path == "/sf/query") return Query(form);
            return null;
        }

        string Order(Dictionary<string, string> form)
        {
            string xml = Get(form, "logistics_interface") ?? "";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement o = doc.DocumentElement;
            string custid = Text(o, "j_custid");
            string checkword;
            if (!Accounts.TryGetValue(custid, out checkword) && !ThirdParty.TryGetValue(custid, out checkword))
                return Refuse("月结账号不存在");
            if (Text(o, "checkword") != checkword || Md5Base64(xml + checkword, Encoding.UTF8) != Get(form, "data_digest"))
                return Refuse("校验码或报文签名错误");
            string orderid = Text(o, "orderid");
            if (FindOrderNoLock(orderid) != null)
                return "<orderResponse><result>0</result><remark>订单号重复</remark></orderResponse>";
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (XmlNode f in o.ChildNodes)
                if (f.NodeType == XmlNodeType.Element && f.Name != "checkword") fields[f.Name] = f.InnerXml;
            CourierOrder order = Record(orderid, NextNumber(), fields);
            return Response(order);
        }

        string Query(Dictionary<string, string> form)
        {
            string checkword = Get(form, "checkword");
            if (!Accounts.ContainsValue(checkword ?? "")) return Refuse("校验码错误");
            CourierOrder order = FindOrderNoLock(Get(form, "orderid"));
            if (order == null) return "<orderResponse><result>0</result><remark>订单不存在</remark></orderResponse>";
            return Response(order);
        }

        static string Response(CourierOrder order)
        {
            return "<orderResponse><result>1</result><orderid>" + System.Security.SecurityElement.Escape(order.OrderNo) + "</orderid><mailno>" + order.WaybillNo
                + "</mailno><originCode>" + AreaCode(order, "j_city") + "</originCode><destCode>" + AreaCode(order, "d_city") + "</destCode></orderResponse>";
        }

        /// <summary>A three-digit area code of the city, the same for the same city.</summary>
        static string AreaCode(CourierOrder order, string field)
        {
            string city;
            order.Fields.TryGetValue(field, out city);
            int h = 0;
            foreach (char c in city ?? "") h = (h * 31 + c) % 900;
            return (100 + h).ToString();
        }

        CourierOrder FindOrderNoLock(string orderid)
        {
            return Orders.FindLast(x => x.OrderNo == orderid);
        }

        string Refuse(string remark)
        {
            Refused++;
            return "<orderResponse><result>0</result><remark>" + remark + "</remark></orderResponse>";
        }
    }
}
