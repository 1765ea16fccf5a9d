// Stand-in for Amazon MWS: feed processing (order fulfilment flat file and XML, inventory, invoice confirmation) against the kept orders and listings, their processing reports, and the merchant listings report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace MwsServer
{
    public static class Feeds
    {
        public static string Process(State s, Seller seller, Feed feed)
        {
            if (feed.FeedType == "_POST_FLAT_FILE_FULFILLMENT_DATA_") return FlatFulfillment(s, seller, feed.Content);
            return XmlFeed(s, seller, feed);
        }

        /// <summary>
        /// Ships the order: only an Unshipped or PartiallyShipped order the seller ships itself can be confirmed.
        /// An order whose buyer asked for an invoice waits in InvoiceUnconfirmed. Returns the error, or null.
        /// </summary>
        private static string Ship(State s, Seller seller, string orderId, string carrier, string tracking, string date, out string code)
        {
            code = null;
            Order o = s.Orders.FirstOrDefault(x => x.AmazonOrderId == orderId && x.SellerId == seller.SellerId);
            if (o == null) { code = "18028"; return "The order id " + orderId + " was not found in our system."; }
            if (o.FulfillmentChannel == "AFN") { code = "18040"; return "Order " + orderId + " is fulfilled by Amazon and cannot be confirmed by the seller."; }
            if (o.OrderStatus != "Unshipped" && o.OrderStatus != "PartiallyShipped")
            {
                code = "18032";
                return "Order " + orderId + " has the status " + o.OrderStatus + " and cannot be shipped.";
            }
            foreach (OrderItem i in o.Items) i.QuantityShipped = i.QuantityOrdered;
            o.OrderStatus = o.InvoiceRequired ? "InvoiceUnconfirmed" : "Shipped";
            o.CarrierName = carrier;
            o.TrackingNumber = tracking;
            o.ShipDate = date;
            o.LastUpdateDate = DateTime.UtcNow;
            return null;
        }

        private static string Clean(string v)
        {
            return (v ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// The tab-separated fulfilment file: an optional TemplateType line, display names, the field keys
        /// (order-id, ..., carrier-name, tracking-number), then one order per line. The report counts the records
        /// and lists each failed one (original-record-number, order-id, order-item-id, error-code, error-type,
        /// error-message).
        /// </summary>
        private static string FlatFulfillment(State s, Seller seller, string text)
        {
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            string[] keys = null;
            int processed = 0, ok = 0;
            var errors = new StringBuilder();
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                if (line.Trim() == "") continue;
                string[] f = line.Split('\t');
                if (keys == null)
                {
                    if (f[0].Trim() == "order-id") keys = f.Select(k => k.Trim()).ToArray();
                    continue;
                }
                Func<string, string> get = k => { int i = Array.IndexOf(keys, k); return i >= 0 && i < f.Length ? f[i].Trim() : ""; };
                processed++;
                string code, err;
                if (get("order-id") == "") { code = "8001"; err = "The field order-id is required."; }
                else err = Ship(s, seller, get("order-id"), get("carrier-name"), get("tracking-number"), get("ship-date"), out code);
                if (err == null) ok++;
                else errors.AppendFormat("{0}\t{1}\t{2}\t{3}\tError\t{4}\n", n + 1, Clean(get("order-id")), Clean(get("order-item-id")), code, Clean(err));
            }
            var r = new StringBuilder();
            r.Append("Feed Processing Summary:\n");
            r.AppendFormat("\tNumber of records processed\t\t{0}\n", processed);
            r.AppendFormat("\tNumber of records successful\t\t{0}\n\n", ok);
            if (keys == null) r.Append("original-record-number\torder-id\torder-item-id\terror-code\terror-type\terror-message\n0\t\t\t5001\tError\tThe file has no header line with the field keys.\n");
            else if (errors.Length > 0) r.Append("original-record-number\torder-id\torder-item-id\terror-code\terror-type\terror-message\n").Append(errors);
            return r.ToString();
        }

        private class Result
        {
            public string MessageId, Code, Description, OrderId, Sku;
        }

        private static string Child(XmlElement e, string name)
        {
            XmlNode n = e == null ? null : e.SelectSingleNode(name);
            return n == null ? null : n.InnerText.Trim();
        }

        /// <summary>
        /// An AmazonEnvelope feed: each Message is applied on its own (OrderFulfillment ships the order, Inventory
        /// sets a listing's quantity, lead time and availability, InvoiceConfirmation confirms an order's invoice);
        /// the processing report lists a Result for each failed message.
        /// </summary>
        private static string XmlFeed(State s, Seller seller, Feed feed)
        {
            string expected = feed.FeedType == "_POST_ORDER_FULFILLMENT_DATA_" ? "OrderFulfillment"
                : feed.FeedType == "_POST_INVENTORY_AVAILABILITY_DATA_" ? "Inventory" : "InvoiceConfirmation";
            var results = new List<Result>();
            int processed = 0;
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(feed.Content);
            }
            catch (XmlException e)
            {
                results.Add(new Result { MessageId = "0", Code = "5000", Description = "XML Parsing Error: " + e.Message });
                return Report(seller, feed, 0, results);
            }
            string type = Child(doc.DocumentElement, "MessageType");
            if (type != expected)
            {
                results.Add(new Result { MessageId = "0", Code = "5001", Description = "The MessageType " + type + " does not belong to the feed type " + feed.FeedType + "." });
                return Report(seller, feed, 0, results);
            }
            foreach (XmlElement m in doc.DocumentElement.SelectNodes("Message"))
            {
                processed++;
                var r = new Result { MessageId = Child(m, "MessageID") ?? "" };
                XmlElement body = m.SelectSingleNode(expected) as XmlElement;
                if (body == null) { r.Code = "8001"; r.Description = "The message has no " + expected + " element."; }
                else if (expected == "OrderFulfillment")
                {
                    r.OrderId = Child(body, "AmazonOrderID");
                    XmlElement data = body.SelectSingleNode("FulfillmentData") as XmlElement;
                    r.Description = string.IsNullOrEmpty(r.OrderId) ? "The field AmazonOrderID is required."
                        : Ship(s, seller, r.OrderId, Child(data, "CarrierName") ?? Child(data, "CarrierCode"), Child(data, "ShipperTrackingNumber"), Child(body, "FulfillmentDate"), out r.Code);
                    if (string.IsNullOrEmpty(r.OrderId)) r.Code = "8001";
                }
                else if (expected == "Inventory") Inventory(s, seller, body, r);
                else Invoice(s, seller, body, r);
                if (r.Description != null) results.Add(r);
            }
            return Report(seller, feed, processed, results);
        }

        private static void Inventory(State s, Seller seller, XmlElement body, Result r)
        {
            r.Sku = Child(body, "SKU");
            if (string.IsNullOrEmpty(r.Sku)) { r.Code = "8001"; r.Description = "The field SKU is required."; return; }
            Listing l = s.Listings.FirstOrDefault(x => x.SKU == r.Sku && x.SellerId == seller.SellerId);
            if (l == null) { r.Code = "13013"; r.Description = "The SKU " + r.Sku + " does not match any listing of this seller."; return; }
            string qty = Child(body, "Quantity"), latency = Child(body, "FulfillmentLatency"), available = Child(body, "Available");
            int q = 0, lat = 0;
            if (qty != null && (!int.TryParse(qty, out q) || q < 0)) { r.Code = "8560"; r.Description = "The value " + qty + " of Quantity is not a whole number of 0 or more."; return; }
            if (!string.IsNullOrEmpty(latency) && (!int.TryParse(latency, out lat) || lat < 1 || lat > 30)) { r.Code = "8560"; r.Description = "The value " + latency + " of FulfillmentLatency must be 1 to 30."; return; }
            if (available != null && available != "true" && available != "false") { r.Code = "8560"; r.Description = "The value " + available + " of Available must be true or false."; return; }
            if (qty != null) l.Quantity = q;
            if (!string.IsNullOrEmpty(latency)) l.FulfillmentLatency = latency;
            if (available != null) l.Available = available == "true";
            else if (qty != null && q > 0) l.Available = true;
        }

        private static void Invoice(State s, Seller seller, XmlElement body, Result r)
        {
            r.OrderId = Child(body, "AmazonOrderID");
            Order o = s.Orders.FirstOrDefault(x => x.AmazonOrderId == r.OrderId && x.SellerId == seller.SellerId);
            if (o == null) { r.Code = "18028"; r.Description = "The order id " + r.OrderId + " was not found in our system."; return; }
            if (o.OrderStatus != "InvoiceUnconfirmed")
            {
                r.Code = "18032";
                r.Description = "Order " + r.OrderId + " has the status " + o.OrderStatus + " and waits for no invoice confirmation.";
                return;
            }
            o.InvoiceSentDate = Child(body, "InvoiceSentDate");
            o.OrderStatus = "Shipped";
            o.LastUpdateDate = DateTime.UtcNow;
        }

        private static string Report(Seller seller, Feed feed, int processed, List<Result> results)
        {
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            var report = new XElement("ProcessingReport",
                new XElement("DocumentTransactionID", feed.FeedSubmissionId),
                new XElement("StatusCode", "Complete"),
                new XElement("ProcessingSummary",
                    new XElement("MessagesProcessed", processed),
                    new XElement("MessagesSuccessful", Math.Max(0, processed - results.Count)),
                    new XElement("MessagesWithError", results.Count),
                    new XElement("MessagesWithWarning", 0)),
                results.Select(r => new XElement("Result",
                    new XElement("MessageID", r.MessageId), new XElement("ResultCode", "Error"),
                    new XElement("ResultMessageCode", r.Code), new XElement("ResultDescription", r.Description),
                    r.OrderId == null && r.Sku == null ? null : new XElement("AdditionalInfo", Xml.Opt("AmazonOrderID", r.OrderId), Xml.Opt("SKU", r.Sku)))));
            var env = new XElement("AmazonEnvelope",
                new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(xsi + "noNamespaceSchemaLocation", "amzn-envelope.xsd"),
                new XElement("Header", new XElement("DocumentVersion", "1.02"), new XElement("MerchantIdentifier", seller.SellerId)),
                new XElement("MessageType", "ProcessingReport"),
                new XElement("Message", new XElement("MessageID", 1), report));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + env.ToString();
        }

        /// <summary>
        /// Active listings (available, quantity above 0) as a tab-separated file with a header line: item-name,
        /// item-description, listing-id, seller-sku, price, quantity, open-date, image-url, item-is-marketplace,
        /// product-id-type, status, asin1, product-id, fulfillment-channel.
        /// </summary>
        public static string ListingsReport(State s, Seller seller)
        {
            var sb = new StringBuilder("item-name\titem-description\tlisting-id\tseller-sku\tprice\tquantity\topen-date\timage-url\titem-is-marketplace\tproduct-id-type\tstatus\tasin1\tproduct-id\tfulfillment-channel\n");
            foreach (Listing l in s.Listings.Where(x => x.SellerId == seller.SellerId && x.Available && x.Quantity > 0).OrderBy(x => x.SKU, StringComparer.Ordinal))
            {
                sb.Append(string.Join("\t", new[]
                {
                    Clean(l.Title), Clean(l.Description), Clean(l.ListingId), Clean(l.SKU), l.Price.ToString("0.00", CultureInfo.InvariantCulture),
                    l.Quantity.ToString(CultureInfo.InvariantCulture), l.OpenDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), Clean(l.ImageUrl),
                    "y", "1", "Active", Clean(l.ASIN), Clean(l.ProductId ?? l.ASIN), Clean(l.FulfillmentChannel)
                })).Append('\n');
            }
            return sb.ToString();
        }
    }
}
