// Stand-in for the EMS print-data web service (getPrintDatas, SOAP 1.1): getBillNoBySys hands out waybill numbers,
// updatePrintEMSDatas records the print data of orders, getBillNoByDs records the print data of orders and hands each
// its number (QualeNo's electronic waybills). Requests and replies are Base64 of UTF-8 XML; the account's password travels
// as its lower-case MD5 hex and is checked.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Couriers
{
    public class EmsServer : CourierServer
    {
        const string Ns = "http://service.zkweb";
        /// <summary>sysAccount -> password (as set in the courier row, not hashed).</summary>
        public readonly Dictionary<string, string> Accounts = new Dictionary<string, string>();

        public EmsServer(int port = 8801) : base(port, "EA", 100000001, "CN")
        {
            Accounts["ems_account"] = "ems_secret";
        }

        public override string Name { get { return "EMS"; } }

        protected override string Answer(string path, string query, byte[] raw, ref string contentType)
        {
            if (!path.StartsWith("/zkweb/services/getPrintDatas")) return null;
            contentType = "text/xml; charset=utf-8";
            XmlDocument soap = new XmlDocument();
            soap.LoadXml(Encoding.UTF8.GetString(raw));
            XmlNamespaceManager nm = new XmlNamespaceManager(soap.NameTable);
            nm.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            XmlElement call = soap.SelectSingleNode("/s:Envelope/s:Body/*", nm) as XmlElement;
            XmlNode arg = call == null ? null : call.FirstChild;
            if (call == null || arg == null) return Fault("bad request");
            XmlDocument req = new XmlDocument();
            req.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(arg.InnerText)));
            string result;
            if (call.LocalName == "getBillNoBySys") result = GetBillNo(req.DocumentElement);
            else if (call.LocalName == "updatePrintEMSDatas") result = UpdatePrintDatas(req.DocumentElement);
            else if (call.LocalName == "getBillNoByDs") result = GetBillNoByDs(req.DocumentElement);
            else return Fault("no method " + call.LocalName);
            string reply = Convert.ToBase64String(Encoding.UTF8.GetBytes(result));
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>"
                + "<ns:" + call.LocalName + "Response xmlns:ns=\"" + Ns + "\"><ns:return>" + reply + "</ns:return></ns:" + call.LocalName + "Response>"
                + "</soapenv:Body></soapenv:Envelope>";
        }

        bool CheckAccount(XmlElement info)
        {
            string pwd;
            if (Accounts.TryGetValue(Text(info, "sysAccount"), out pwd) && Md5Hex(pwd, Encoding.UTF8) == Text(info, "passWord")) return true;
            Refused++;
            return false;
        }

        string GetBillNo(XmlElement info)
        {
            if (!CheckAccount(info)) return Error("账号或密码错误");
            int amount;
            if (!int.TryParse(Text(info, "billNoAmount"), out amount) || amount < 1 || amount > 100) return Error("billNoAmount 无效");
            StringBuilder sb = new StringBuilder("<response><result>0</result><errorDesc></errorDesc><assignIds>");
            for (int i = 0; i < amount; i++)
                sb.Append("<assignId><billno>").Append(NextNumber()).Append("</billno></assignId>");
            sb.Append("</assignIds></response>");
            return sb.ToString();
        }

        string UpdatePrintDatas(XmlElement info)
        {
            if (!CheckAccount(info)) return Error("账号或密码错误");
            XmlNodeList datas = info.SelectNodes("printDatas/printData");
            foreach (XmlNode d in datas)
            {
                string billno = Text(d, "billno");
                if (!Issued.Contains(billno)) return Error("运单号 " + billno + " 不是本系统分配的");
            }
            foreach (XmlNode d in datas)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (XmlNode f in d.ChildNodes)
                    if (f.NodeType == XmlNodeType.Element) fields[f.Name] = f.InnerText;
                Record(Text(d, "bigAccountDataId"), Text(d, "billno"), fields);
            }
            return "<response><result>0</result><errorDesc></errorDesc></response>";
        }

        /// <summary>
        /// Each printData (at most 100) gets the next number; the reply pairs it with the order's bigAccountDataId.
        /// Here result 1 is success and 0 a refusal.
        /// </summary>
        string GetBillNoByDs(XmlElement info)
        {
            if (!CheckAccount(info)) return Error("0", "账号或密码错误");
            XmlNodeList datas = info.SelectNodes("printDatas/printData");
            if (datas.Count < 1 || datas.Count > 100) return Error("0", "printData 须为1-100条");
            StringBuilder sb = new StringBuilder("<response><result>1</result><errorDesc></errorDesc><assignIds>");
            foreach (XmlNode d in datas)
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (XmlNode f in d.ChildNodes)
                    if (f.NodeType == XmlNodeType.Element) fields[f.Name] = f.InnerText;
                string order = Text(d, "bigAccountDataId"), billno = NextNumber();
                Record(order, billno, fields);
                sb.Append("<assignId><bigAccountDataId>").Append(System.Security.SecurityElement.Escape(order)).Append("</bigAccountDataId><billno>")
                  .Append(billno).Append("</billno></assignId>");
            }
            return sb.Append("</assignIds></response>").ToString();
        }

        static string Error(string desc)
        {
            return Error("1", desc);
        }

        static string Error(string result, string desc)
        {
            return "<response><result>" + result + "</result><errorDesc>" + System.Security.SecurityElement.Escape(desc) + "</errorDesc></response>";
        }

        static string Fault(string message)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>"
                + "<soapenv:Fault><faultcode>soapenv:Client</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) + "</faultstring></soapenv:Fault>"
                + "</soapenv:Body></soapenv:Envelope>";
        }
    }
}
