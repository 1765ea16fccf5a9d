// Stand-in for the YTO waybill API: form logistics_interface=urlencode(xml)&data_digest=Base64(MD5(xml + key))
// &type=online&clientId=. On the number address a <MailNoRequest> with quantity reserves numbers under a sequence,
// one with that sequence confirms them; on the order address a <RequestOrder> with a confirmed mailNo is recorded.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Couriers
{
    public class YtoServer : CourierServer
    {
        /// <summary>clientId -> partner key.</summary>
        public readonly Dictionary<string, string> Clients = new Dictionary<string, string>();
        readonly Dictionary<string, List<string>> sequences = new Dictionary<string, List<string>>();
        readonly HashSet<string> confirmed = new HashSet<string>();
        int nextSequence = 1;

        public YtoServer(int port = 8804) : base(port, "", 880000000001, "")
        {
            Clients["K10101010"] = "yto_partner_key";
        }

        public override string Name { get { return "YTO"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (path != "/yto/mailno" && path != "/yto/order") return null;
            contentType = "text/xml; charset=UTF-8";
            Dictionary<string, string> form = ParseForm(Encoding.UTF8.GetString(raw), Encoding.UTF8);
            string xml = Get(form, "logistics_interface") ?? "";
            string key;
            if (!Clients.TryGetValue(Get(form, "clientId") ?? "", out key) || Md5Base64(xml + key, Encoding.UTF8) != Get(form, "data_digest"))
            {
                Refused++;
                return path == "/yto/order" ? "<Response><success>false</success><reason>S01 签名错误</reason></Response>"
                                            : "<MailNoResponse><success>false</success><reason>S01 签名错误</reason></MailNoResponse>";
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return path == "/yto/order" ? Order(doc.DocumentElement) : MailNo(doc.DocumentElement);
        }

        string MailNo(XmlElement req)
        {
            string sequence = Text(req, "sequence");
            if (sequence.Length > 0)
            {
                if (!sequences.ContainsKey(sequence))
                    return "<MailNoResponse><success>false</success><reason>批次号不存在</reason></MailNoResponse>";
                foreach (string no in sequences[sequence]) confirmed.Add(no);
                return "<MailNoResponse><success>true</success><sequence>" + sequence + "</sequence></MailNoResponse>";
            }
            int quantity;
            if (!int.TryParse(Text(req, "quantity"), out quantity) || quantity < 1 || quantity > 100)
                return "<MailNoResponse><success>false</success><reason>数量无效</reason></MailNoResponse>";
            string seq = "S" + (nextSequence++).ToString("D6");
            List<string> nos = new List<string>();
            StringBuilder sb = new StringBuilder("<MailNoResponse><success>true</success><sequence>" + seq + "</sequence><mailNoList>");
            for (int i = 0; i < quantity; i++)
            {
                string no = NextNumber();
                nos.Add(no);
                sb.Append("<mailNo>").Append(no).Append("</mailNo>");
            }
            sequences[seq] = nos;
            return sb.Append("</mailNoList></MailNoResponse>").ToString();
        }

        string Order(XmlElement req)
        {
            string mailNo = Text(req, "mailNo");
            string txLogisticID = Text(req, "txLogisticID");
            if (!confirmed.Contains(mailNo))
                return "<Response><txLogisticID>" + txLogisticID + "</txLogisticID><success>false</success><reason>运单号未确认</reason></Response>";
            CourierOrder used = Orders.FindLast(x => x.WaybillNo == mailNo);
            if (used != null && used.OrderNo != txLogisticID)
                return "<Response><txLogisticID>" + txLogisticID + "</txLogisticID><success>false</success><reason>运单号已使用</reason></Response>";
            if (used == null)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (XmlNode f in req.SelectNodes("descendant::*"))
                    if (!f.HasChildNodes || f.FirstChild.NodeType == XmlNodeType.Text) fields[f.ParentNode == req ? f.Name : f.ParentNode.Name + "." + f.Name] = f.InnerText;
                Record(txLogisticID, mailNo, fields);
            }
            return "<Response><txLogisticID>" + txLogisticID + "</txLogisticID><mailNo>" + mailNo + "</mailNo><success>true</success></Response>";
        }
    }
}
