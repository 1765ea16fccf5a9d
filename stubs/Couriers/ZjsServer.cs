// Stand-in for the ZJS electronic waybill API. Get address: logistics_interface=<RequestElectronicInfo>&data_digest=
// md5hex(xml) hands out a mailNo (with postCode, shipmentWay, unitCode) per <ei>; the reply is a web-service string
// holding escaped <Response>. Upload address: clientFlag=&xmls=<RequestOrder>...&xmls=...&verifyData= (the client's
// token: "0000" + 21 hex of md5("0000" + clientFlag + orders + password + signature + "0000") from index 7 + "0000")
// records the orders; the reply is an ArrayOfString of escaped <Response> per order. The form is sent unencoded.
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;

namespace Couriers
{
    public class ZjsServer : CourierServer
    {
        /// <summary>clientFlag -> password and signature.</summary>
        public readonly Dictionary<string, string[]> Clients = new Dictionary<string, string[]>();

        public ZjsServer(int port = 8805) : base(port, "A", 100000001, "")
        {
            Clients["zjs_client"] = new[] { "zjs_secret", "zjs_signature" };
        }

        public override string Name { get { return "ZJS"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            contentType = "text/xml; charset=utf-8";
            string body = Encoding.UTF8.GetString(raw);
            if (path == "/zjs/get") return GetNumbers(body);
            if (path == "/zjs/upload") return Upload(body);
            return null;
        }

        string GetNumbers(string body)
        {
            int at = body.LastIndexOf("&data_digest=");
            string xml = at < 0 ? "" : body.Substring("logistics_interface=".Length, at - "logistics_interface=".Length);
            string digest = at < 0 ? "" : body.Substring(at + "&data_digest=".Length);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            if (!body.StartsWith("logistics_interface=") || Md5Hex(xml, Encoding.UTF8) != digest || !Clients.ContainsKey(Text(doc.DocumentElement, "clientFlag")))
            {
                Refused++;
                return WsString("<Response><success>false</success><reason>签名错误</reason></Response>");
            }
            StringBuilder sb = new StringBuilder("<Response><success>true</success>");
            foreach (XmlNode ei in doc.DocumentElement.SelectNodes("ei"))
            {
                string to = Text(ei, "rAddress");
                sb.Append("<result><orderCode>").Append(SecurityElement.Escape(Text(ei, "orderCode"))).Append("</orderCode>")
                  .Append("<mailNo>").Append(NextNumber()).Append("</mailNo>")
                  .Append("<postCode>").Append(to.Length > 0 ? "0" + (10 + to[0] % 90) : "010").Append("</postCode>")
                  .Append("<shipmentWay>陆运</shipmentWay><unitCode>").Append(to.Length > 0 ? SecurityElement.Escape(to.Substring(0, 1)) + "01" : "01")
                  .Append("</unitCode></result>");
            }
            return WsString(sb.Append("</Response>").ToString());
        }

        string Upload(string body)
        {
            int v = body.LastIndexOf("&verifyData=");
            int x = body.IndexOf("&xmls=");
            if (!body.StartsWith("clientFlag=") || v < 0 || x < 0 || x > v)
            {
                Refused++;
                return ArrayOfString(new[] { "<Response><success>false</success><reason>请求格式错误</reason></Response>" });
            }
            string clientFlag = body.Substring("clientFlag=".Length, x - "clientFlag=".Length);
            string verifyData = body.Substring(v + "&verifyData=".Length);
            string[] xmls = body.Substring(x + "&xmls=".Length, v - x - "&xmls=".Length).Split(new[] { "&xmls=" }, StringSplitOptions.None);
            string[] client;
            string token = null;
            if (Clients.TryGetValue(clientFlag, out client))
            {
                string md5 = Md5Hex("0000" + clientFlag + string.Concat(xmls) + client[0] + client[1] + "0000", Encoding.UTF8);
                token = "0000" + md5.Substring(7, 21) + "0000";
            }
            if (token == null || token != verifyData)
            {
                Refused++;
                return ArrayOfString(new[] { "<Response><success>false</success><reason>verifyData 校验失败</reason></Response>" });
            }
            List<string> replies = new List<string>();
            foreach (string one in xmls)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(one);
                string orderNo = Text(doc.DocumentElement, "orderNo");
                string mailNo = Text(doc.DocumentElement, "mailNo");
                bool ok = Issued.Contains(mailNo) && Orders.FindLast(o => o.WaybillNo == mailNo && o.OrderNo != orderNo) == null;
                if (ok && FindOrderNoLock(orderNo, mailNo) == null)
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (XmlNode f in doc.DocumentElement.SelectNodes("descendant::*"))
                        if (!f.HasChildNodes || f.FirstChild.NodeType == XmlNodeType.Text) fields[f.ParentNode == doc.DocumentElement ? f.Name : f.ParentNode.Name + "." + f.Name] = f.InnerText;
                    Record(orderNo, mailNo, fields);
                }
                replies.Add("<Response><orderNo>" + SecurityElement.Escape(orderNo) + "</orderNo><success>" + (ok ? "true" : "false") + "</success></Response>");
            }
            return ArrayOfString(replies.ToArray());
        }

        CourierOrder FindOrderNoLock(string orderNo, string mailNo)
        {
            return Orders.FindLast(o => o.OrderNo == orderNo && o.WaybillNo == mailNo);
        }

        static string WsString(string inner)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<string xmlns=\"http://tempuri.org/\">" + SecurityElement.Escape(inner) + "</string>";
        }

        static string ArrayOfString(string[] items)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://edi.zjs.com.cn/\">");
            foreach (string s in items) sb.Append("<string>").Append(SecurityElement.Escape(s)).Append("</string>");
            return sb.Append("</ArrayOfString>").ToString();
        }
    }
}
