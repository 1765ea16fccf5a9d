using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Middleware
{
    /// <summary>
    /// 不引用服务代理，直接以 HTTP POST 调用 WebService（SOAP 1.1）：Url 为服务地址（可带 ?wsdl），MethodName 为方法名，
    /// Pars 为参数名和参数值（按文本写入）。服务的命名空间从 WSDL 的 targetNamespace 读取。
    /// 返回同一个 Model：ReturnMsg 为方法的返回值（返回元素的文本；返回元素含子元素时为其内部 XML），
    /// 调用或解析失败时 HasError 为 true、ErrorMsg 为错误信息。
    /// </summary>
    public class WebServiceToHttp
    {
        /// <summary>
        /// 已读过的 WSDL 命名空间（按服务地址）
        /// </summary>
        private static readonly Dictionary<string, string> namespaces = new Dictionary<string, string>();

        public static Model QuerySoapWebService(Model model)
        {
            model.HasError = false;
            model.ErrorMsg = "";
            model.ReturnMsg = "";
            try
            {
                string url = model.Url;
                int q = url.IndexOf("?", StringComparison.Ordinal);
                string serviceUrl = q >= 0 ? url.Substring(0, q) : url;
                string ns = GetNamespace(serviceUrl);

                StringBuilder body = new StringBuilder();
                body.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                body.Append("<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">");
                body.Append("<soap:Body>");
                body.Append("<" + model.MethodName + " xmlns=\"" + SecurityElementEscape(ns) + "\">");
                if (model.Pars != null)
                {
                    foreach (DictionaryEntry par in model.Pars)
                    {
                        string name = par.Key.ToString();
                        body.Append("<" + name + ">" + SecurityElementEscape(par.Value == null ? "" : par.Value.ToString()) + "</" + name + ">");
                    }
                }
                body.Append("</" + model.MethodName + ">");
                body.Append("</soap:Body>");
                body.Append("</soap:Envelope>");
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceUrl);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                request.Headers.Add("SOAPAction", "\"" + ns + (ns.EndsWith("/") ? "" : "/") + model.MethodName + "\"");
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                string reply;
                try
                {
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        reply = reader.ReadToEnd();
                    }
                }
                catch (WebException we)
                {
                    // A SOAP fault comes back with HTTP 500; its faultstring is the error.
                    if (we.Response == null) throw;
                    using (StreamReader reader = new StreamReader(we.Response.GetResponseStream(), Encoding.UTF8))
                    {
                        reply = reader.ReadToEnd();
                    }
                    model.HasError = true;
                    model.ErrorMsg = FaultText(reply) ?? we.Message;
                    model.ReturnMsg = reply;
                    return model;
                }

                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(reply);
                XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
                mgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                XmlNode fault = doc.SelectSingleNode("//soap:Body/soap:Fault", mgr);
                if (fault != null)
                {
                    model.HasError = true;
                    model.ErrorMsg = FaultText(reply);
                    model.ReturnMsg = reply;
                    return model;
                }
                XmlNode result = doc.SelectSingleNode("//soap:Body/*/*", mgr);
                if (result != null)
                {
                    bool hasElements = false;
                    foreach (XmlNode child in result.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element) hasElements = true;
                    }
                    model.ReturnMsg = hasElements ? result.InnerXml : result.InnerText;
                }
            }
            catch (Exception ex)
            {
                model.HasError = true;
                model.ErrorMsg = ex.Message;
            }
            return model;
        }

        /// <summary>
        /// 读取服务 WSDL 的 targetNamespace
        /// </summary>
        private static string GetNamespace(string serviceUrl)
        {
            lock (namespaces)
            {
                string ns;
                if (namespaces.TryGetValue(serviceUrl, out ns)) return ns;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serviceUrl + "?wsdl");
            request.Method = "GET";
            XmlDocument wsdl = new XmlDocument { XmlResolver = null };
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                wsdl.Load(stream);
            }
            string target = wsdl.DocumentElement.GetAttribute("targetNamespace");
            lock (namespaces)
            {
                namespaces[serviceUrl] = target;
            }
            return target;
        }

        private static string FaultText(string reply)
        {
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(reply);
                XmlNode node = doc.SelectSingleNode("//*[local-name()='faultstring']");
                return node == null ? null : node.InnerText;
            }
            catch
            {
                return null;
            }
        }

        private static string SecurityElementEscape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }
    }
}
