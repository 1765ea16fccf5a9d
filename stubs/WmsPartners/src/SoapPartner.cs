// Stand-in for the SOAP partner services of WareHouse's WMS form: the SOAP 1.1 envelope and WSDL shared by the SOAP stand-ins.
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml;

namespace WmsPartners
{
    /// <summary>
    /// GET ...?wsdl answers a WSDL naming the service's target namespace; POST takes a SOAP 1.1 call whose body element
    /// is the method and whose child elements are the (string) parameters, and answers
    /// &lt;methodResponse xmlns="ns"&gt;&lt;result&gt;text&lt;/result&gt;&lt;/methodResponse&gt;, or a soap:Fault.
    /// </summary>
    public abstract class SoapPartner : Partner
    {
        protected abstract string Namespace { get; }

        /// <summary>The element the result string goes in.</summary>
        protected virtual string ResultName(string method)
        {
            return "return";
        }

        /// <summary>Runs one call; a SoapFault exception becomes a soap:Fault.</summary>
        protected abstract string Call(string path, string method, Dictionary<string, string> pars);

        protected override Reply Handle(HttpListenerRequest request, byte[] body)
        {
            if (request.HttpMethod == "GET")
            {
                return Reply.Xml("<?xml version=\"1.0\" encoding=\"utf-8\"?><definitions xmlns=\"http://schemas.xmlsoap.org/wsdl/\" targetNamespace=\""
                    + Esc(Namespace) + "\" name=\"" + Esc(Name) + "\"></definitions>", Encoding.UTF8);
            }
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(Encoding.UTF8.GetString(body));
            XmlElement call = null;
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.LocalName != "Body") continue;
                foreach (XmlNode c in n.ChildNodes)
                {
                    if (c.NodeType == XmlNodeType.Element) { call = (XmlElement)c; break; }
                }
            }
            if (call == null) return Fault("没有调用的方法");
            Dictionary<string, string> pars = new Dictionary<string, string>();
            foreach (XmlNode c in call.ChildNodes)
            {
                if (c.NodeType == XmlNodeType.Element) pars[c.LocalName] = c.InnerText;
            }
            string result;
            try
            {
                result = Call(request.Url.AbsolutePath, call.LocalName, pars);
            }
            catch (SoapFault f)
            {
                return Fault(f.Message);
            }
            string method = call.LocalName;
            return Reply.Xml("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                + method + "Response xmlns=\"" + Esc(Namespace) + "\"><" + ResultName(method) + ">" + Esc(result) + "</" + ResultName(method) + "></"
                + method + "Response></soap:Body></soap:Envelope>", Encoding.UTF8);
        }

        static Reply Fault(string message)
        {
            Reply r = Reply.Xml("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
                + "<faultcode>soap:Client</faultcode><faultstring>" + Esc(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>", Encoding.UTF8);
            r.Status = 500;
            return r;
        }

        protected static string Text(XmlNode node, string name)
        {
            XmlNode n = node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText.Trim();
        }

        protected static int Int(string text)
        {
            int n;
            return int.TryParse(text, out n) ? n : 0;
        }

        /// <summary>Parses an XML parameter (the declaration may name utf-16; the text is already decoded).</summary>
        protected static XmlDocument Load(string xml)
        {
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(xml ?? "");
            }
            catch (XmlException e)
            {
                throw new SoapFault("XML格式错误：" + e.Message);
            }
            return doc;
        }
    }

    public class SoapFault : System.Exception
    {
        public SoapFault(string message) : base(message)
        {
        }
    }
}
