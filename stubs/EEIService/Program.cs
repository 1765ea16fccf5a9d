// Stand-in for the EEI express SOAP service (http://tempuri.org/ ImportOrderToExp) that DortaRo's 同步待发货单 calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace EEIServiceStandIn
{
    /// <summary>
    /// Listens on http://127.0.0.1:8710/ (or the port given as first argument). POST
    /// /eei/EEIService.asmx with SOAP action ImportOrderToExp(captcha, context) takes the orders of
    /// the XmlInfo/Orders/OrderInfo document and keeps them by OrderId; the answer says whether they
    /// were taken and how many orders are kept. GET /eei/orders lists the kept orders.
    /// </summary>
    class Program
    {
        class Order
        {
            public string OrderId, ExpressId, TrackingNum, ReceiverName, ReceiverAddress;
            public List<string> Goods = new List<string>();
            public DateTime Received;
        }

        static readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8710;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Console.WriteLine("EEI stand-in listening on http://127.0.0.1:{0}/eei/EEIService.asmx", port);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    try { Reply(ctx, 500, "text/plain", ex.Message); } catch { }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            if (ctx.Request.HttpMethod == "GET" && path == "/eei/orders")
            {
                Reply(ctx, 200, "text/xml; charset=utf-8", ListOrders());
                return;
            }
            if (ctx.Request.HttpMethod != "POST" || path != "/eei/eeiservice.asmx")
            {
                Reply(ctx, 404, "text/plain", "not found");
                return;
            }
            string body;
            using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = sr.ReadToEnd();
            XmlDocument soap = new XmlDocument();
            soap.LoadXml(body);
            XmlElement call = Find(soap.DocumentElement, "ImportOrderToExp");
            if (call == null)
            {
                Reply(ctx, 500, "text/xml; charset=utf-8", Fault("unknown operation"));
                return;
            }
            string result = ImportOrderToExp(Text(call, "captcha"), Text(call, "context"));
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                "<soap:Body><ImportOrderToExpResponse xmlns=\"http://tempuri.org/\"><ImportOrderToExpResult>" +
                SecurityElement.Escape(result) + "</ImportOrderToExpResult></ImportOrderToExpResponse></soap:Body></soap:Envelope>";
            Reply(ctx, 200, "text/xml; charset=utf-8", envelope);
        }

        /// <summary>
        /// Every OrderInfo needs OrderId and TrackingNum; otherwise nothing of the batch is kept.
        /// An order sent again replaces the kept one.
        /// </summary>
        static string ImportOrderToExp(string captcha, string context)
        {
            if (captcha != "EDB")
                return Result(false, 0, "验证码错误");
            List<Order> batch = new List<Order>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(context);
                foreach (XmlElement info in doc.GetElementsByTagName("OrderInfo"))
                {
                    Order o = new Order()
                    {
                        OrderId = Text(info, "OrderId"),
                        ExpressId = Text(info, "ExpressId"),
                        TrackingNum = Text(info, "TrackingNum"),
                        ReceiverName = Text(info, "ReceiverName"),
                        ReceiverAddress = Text(info, "ReceiverAddress"),
                        Received = DateTime.Now
                    };
                    foreach (XmlElement pro in info.GetElementsByTagName("ProInfo"))
                        o.Goods.Add(Text(pro, "ProName") + "*" + Text(pro, "ProNum"));
                    if (string.IsNullOrEmpty(o.OrderId) || string.IsNullOrEmpty(o.TrackingNum))
                        return Result(false, 0, string.Format("订单{0}缺少订单号或运单号", o.OrderId));
                    batch.Add(o);
                }
            }
            catch (XmlException ex)
            {
                return Result(false, 0, "数据格式错误:" + ex.Message);
            }
            if (batch.Count == 0)
                return Result(false, 0, "没有订单");
            int replaced = 0;
            lock (Orders)
            {
                foreach (Order o in batch)
                {
                    if (Orders.ContainsKey(o.OrderId)) replaced++;
                    Orders[o.OrderId] = o;
                }
                Console.WriteLine("{0:HH:mm:ss} 接收{1}单, 共{2}单", DateTime.Now, batch.Count, Orders.Count);
                return Result(true, batch.Count, string.Format("接收{0}单,更新{1}单,共{2}单", batch.Count, replaced, Orders.Count));
            }
        }

        static string Result(bool success, int count, string message)
        {
            return string.Format("<Result><success>{0}</success><count>{1}</count><message>{2}</message></Result>",
                success ? "true" : "false", count, SecurityElement.Escape(message));
        }

        static string ListOrders()
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><Orders>");
            lock (Orders)
            {
                foreach (Order o in Orders.Values)
                {
                    sb.AppendFormat("<Order><OrderId>{0}</OrderId><ExpressId>{1}</ExpressId><TrackingNum>{2}</TrackingNum><ReceiverName>{3}</ReceiverName><ReceiverAddress>{4}</ReceiverAddress><Goods>{5}</Goods><Received>{6:yyyy-MM-dd HH:mm:ss}</Received></Order>",
                        SecurityElement.Escape(o.OrderId), SecurityElement.Escape(o.ExpressId), SecurityElement.Escape(o.TrackingNum),
                        SecurityElement.Escape(o.ReceiverName), SecurityElement.Escape(o.ReceiverAddress),
                        SecurityElement.Escape(string.Join(";", o.Goods)), o.Received);
                }
            }
            return sb.Append("</Orders>").ToString();
        }

        static XmlElement Find(XmlElement e, string localName)
        {
            if (e.LocalName == localName) return e;
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement c = n as XmlElement;
                XmlElement found = c == null ? null : Find(c, localName);
                if (found != null) return found;
            }
            return null;
        }

        static string Text(XmlElement parent, string localName)
        {
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement && n.LocalName == localName) return n.InnerText;
            return "";
        }

        static string Fault(string message)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>" +
                SecurityElement.Escape(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
        }

        static void Reply(HttpListenerContext ctx, int status, string contentType, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
