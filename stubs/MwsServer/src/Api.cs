// Stand-in for Amazon MWS: the Orders API (ListOrders, ListOrderItems with next tokens, GetOrder), the Feeds API (feeds processed against the kept orders and listings) and the Reports API (merchant listings report).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace MwsServer
{
    public static class Xml
    {
        public static readonly XNamespace OrdersNs = "https://mws.amazonservices.com/Orders/2011-01-01";
        public static readonly XNamespace FeedsNs = "http://mws.amazonaws.com/doc/2009-01-01/";

        public static string Date(DateTime d)
        {
            return d.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        }

        public static string Money(decimal d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static Answer Doc(XElement root)
        {
            return new Answer { Body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>\n" + root.ToString(SaveOptions.DisableFormatting)) };
        }

        public static Answer Error(MwsError e)
        {
            XNamespace ns = FeedsNs;
            Answer a = Doc(new XElement(ns + "ErrorResponse",
                new XElement(ns + "Error", new XElement(ns + "Type", e.Type), new XElement(ns + "Code", e.Code), new XElement(ns + "Message", e.Message)),
                new XElement(ns + "RequestID", Guid.NewGuid().ToString())));
            a.Status = e.Status;
            return a;
        }

        /// <summary>An element with its text, or nothing (null) when the text is empty, as MWS leaves such fields out.</summary>
        public static XElement Opt(XName name, string value)
        {
            return string.IsNullOrEmpty(value) ? null : new XElement(name, value);
        }

        public static XElement Meta(XNamespace ns)
        {
            return new XElement(ns + "ResponseMetadata", new XElement(ns + "RequestId", Guid.NewGuid().ToString()));
        }
    }

    public class Api
    {
        private class Token
        {
            public string Kind, SellerId, AmazonOrderId;
            public List<string> Ids;
            public int PageSize;
        }

        private readonly Server server;
        private readonly Dictionary<string, Token> tokens = new Dictionary<string, Token>();

        public Api(Server server)
        {
            this.server = server;
        }

        #region Orders API 2011-01-01

        public Answer Orders(Call c)
        {
            if (c.Get("SellerId") != c.Seller.SellerId)
                throw new MwsError(401, "Sender", "AccessDenied", "Access denied: the SellerId does not belong to the access key");
            switch (c.Action)
            {
                case "ListOrders": return ListOrders(c);
                case "ListOrdersByNextToken": return OrdersPage(c, "ListOrdersByNextToken", TakeToken(c, "orders"));
                case "ListOrderItems": return ListOrderItems(c);
                case "ListOrderItemsByNextToken": return ItemsPage(c, "ListOrderItemsByNextToken", TakeToken(c, "items"));
                case "GetOrder": return GetOrder(c);
                default: throw new MwsError(400, "Sender", "InvalidAction", "The action " + c.Action + " is not valid for this endpoint");
            }
        }

        private static DateTime? Time(Call c, string name)
        {
            string v = c.Get(name);
            if (string.IsNullOrEmpty(v)) return null;
            DateTime d;
            if (!DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out d))
                throw MwsError.Param("Value " + v + " for parameter " + name + " is invalid.");
            return d;
        }

        /// <summary>
        /// Orders of the seller in the marketplaces given, created (or last updated) in the window, in the states
        /// given; oldest first, MaxResultsPerPage (1-100, default 100) a page, the rest behind a NextToken.
        /// </summary>
        private Answer ListOrders(Call c)
        {
            List<string> markets = c.List("MarketplaceId.Id.");
            if (markets.Count == 0) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter MarketplaceId.Id.1");
            DateTime? createdAfter = Time(c, "CreatedAfter"), createdBefore = Time(c, "CreatedBefore");
            DateTime? updatedAfter = Time(c, "LastUpdatedAfter"), updatedBefore = Time(c, "LastUpdatedBefore");
            bool byCreate = createdAfter.HasValue;
            if (byCreate == updatedAfter.HasValue)
                throw MwsError.Param("Exactly one of CreatedAfter and LastUpdatedAfter must be given.");
            if ((byCreate && updatedBefore.HasValue) || (!byCreate && createdBefore.HasValue))
                throw MwsError.Param("CreatedBefore goes with CreatedAfter, LastUpdatedBefore with LastUpdatedAfter.");
            DateTime latest = DateTime.UtcNow.AddMinutes(-2);
            DateTime after = (byCreate ? createdAfter : updatedAfter).Value;
            DateTime before = (byCreate ? createdBefore : updatedBefore) ?? latest;
            if (before > latest)
                throw MwsError.Param((byCreate ? "CreatedBefore" : "LastUpdatedBefore") + " must be at least two minutes before the time of the request.");
            if (after >= before)
                throw MwsError.Param((byCreate ? "CreatedAfter" : "LastUpdatedAfter") + " must be earlier than " + (byCreate ? "CreatedBefore" : "LastUpdatedBefore") + ".");
            List<string> states = c.List("OrderStatus.Status.");
            if (states.Contains("Unshipped") != states.Contains("PartiallyShipped"))
                throw MwsError.Param("OrderStatus Unshipped and PartiallyShipped must be used together.");
            int size = PageSize(c);
            List<string> ids = server.With(s => s.Orders
                .Where(o => o.SellerId == c.Seller.SellerId && markets.Contains(o.MarketplaceId))
                .Where(o => byCreate ? o.PurchaseDate >= after && o.PurchaseDate < before : o.LastUpdateDate >= after && o.LastUpdateDate < before)
                .Where(o => states.Count == 0 || states.Contains(o.OrderStatus))
                .OrderBy(o => byCreate ? o.PurchaseDate : o.LastUpdateDate)
                .Select(o => o.AmazonOrderId).ToList(), false);
            var t = new Token { Kind = "orders", SellerId = c.Seller.SellerId, Ids = ids, PageSize = size };
            return OrdersPage(c, "ListOrders", t, new XElement(Xml.OrdersNs + (byCreate ? "CreatedBefore" : "LastUpdatedBefore"), Xml.Date(before)));
        }

        private static int PageSize(Call c)
        {
            string v = c.Get("MaxResultsPerPage");
            if (string.IsNullOrEmpty(v)) return 100;
            int n;
            if (!int.TryParse(v, out n) || n < 1 || n > 100) throw MwsError.Param("Value " + v + " for parameter MaxResultsPerPage is invalid.");
            return n;
        }

        private Token TakeToken(Call c, string kind)
        {
            string key = c.Get("NextToken");
            if (string.IsNullOrEmpty(key)) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter NextToken");
            lock (tokens)
            {
                Token t;
                if (!tokens.TryGetValue(key, out t) || t.Kind != kind || t.SellerId != c.Seller.SellerId)
                    throw MwsError.Param("Invalid NextToken.");
                tokens.Remove(key);
                return t;
            }
        }

        /// <summary>Puts the ids after the first page behind a new token; returns its element, or null when none are left.</summary>
        private XElement NextToken(Token t, out List<string> page)
        {
            page = t.Ids.Take(t.PageSize).ToList();
            if (t.Ids.Count <= t.PageSize) return null;
            string key = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            lock (tokens)
                tokens[key] = new Token { Kind = t.Kind, SellerId = t.SellerId, AmazonOrderId = t.AmazonOrderId, PageSize = t.PageSize, Ids = t.Ids.Skip(t.PageSize).ToList() };
            return new XElement(Xml.OrdersNs + "NextToken", key);
        }

        private Answer OrdersPage(Call c, string action, Token t, XElement extra = null)
        {
            XNamespace ns = Xml.OrdersNs;
            List<string> page;
            XElement next = NextToken(t, out page);
            List<XElement> orders = server.With(s => page.Select(id => OrderXml(s.Orders.First(o => o.AmazonOrderId == id))).ToList(), false);
            return Xml.Doc(new XElement(ns + (action + "Response"),
                new XElement(ns + (action + "Result"), next, extra, new XElement(ns + "Orders", orders)), Xml.Meta(ns)));
        }

        private static XElement OrderXml(Order o)
        {
            XNamespace ns = Xml.OrdersNs;
            Address a = o.ShippingAddress ?? new Address();
            int shipped = o.Items.Sum(i => i.QuantityShipped), ordered = o.Items.Sum(i => i.QuantityOrdered);
            return new XElement(ns + "Order",
                new XElement(ns + "AmazonOrderId", o.AmazonOrderId),
                new XElement(ns + "PurchaseDate", Xml.Date(o.PurchaseDate)),
                new XElement(ns + "LastUpdateDate", Xml.Date(o.LastUpdateDate)),
                new XElement(ns + "OrderStatus", o.OrderStatus),
                new XElement(ns + "FulfillmentChannel", o.FulfillmentChannel),
                Xml.Opt(ns + "SalesChannel", o.SalesChannel),
                o.OrderStatus == "Pending" ? null : new XElement(ns + "ShippingAddress",
                    Xml.Opt(ns + "Name", a.Name), Xml.Opt(ns + "AddressLine1", a.AddressLine1), Xml.Opt(ns + "AddressLine2", a.AddressLine2),
                    Xml.Opt(ns + "AddressLine3", a.AddressLine3), Xml.Opt(ns + "City", a.City), Xml.Opt(ns + "County", a.County),
                    Xml.Opt(ns + "District", a.District), Xml.Opt(ns + "StateOrRegion", a.StateOrRegion), Xml.Opt(ns + "PostalCode", a.PostalCode),
                    Xml.Opt(ns + "CountryCode", a.CountryCode ?? "CN"), Xml.Opt(ns + "Phone", a.Phone)),
                new XElement(ns + "OrderTotal", new XElement(ns + "CurrencyCode", o.CurrencyCode), new XElement(ns + "Amount", Xml.Money(o.Total()))),
                new XElement(ns + "NumberOfItemsShipped", shipped),
                new XElement(ns + "NumberOfItemsUnshipped", ordered - shipped),
                Xml.Opt(ns + "PaymentMethod", o.PaymentMethod),
                new XElement(ns + "MarketplaceId", o.MarketplaceId),
                Xml.Opt(ns + "BuyerName", o.BuyerName));
        }

        private Answer ListOrderItems(Call c)
        {
            string id = c.Get("AmazonOrderId");
            if (string.IsNullOrEmpty(id)) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain the parameter AmazonOrderId");
            var t = server.With(s =>
            {
                Order o = s.Orders.FirstOrDefault(x => x.AmazonOrderId == id && x.SellerId == c.Seller.SellerId);
                if (o == null) return null;
                return new Token { Kind = "items", SellerId = o.SellerId, AmazonOrderId = id, PageSize = Math.Max(1, s.ItemsPerPage), Ids = o.Items.Select(i => i.OrderItemId).ToList() };
            }, false);
            if (t == null) throw MwsError.Param("Invalid AmazonOrderId: " + id);
            return ItemsPage(c, "ListOrderItems", t);
        }

        private Answer ItemsPage(Call c, string action, Token t)
        {
            XNamespace ns = Xml.OrdersNs;
            List<string> page;
            XElement next = NextToken(t, out page);
            List<XElement> items = server.With(s =>
            {
                Order o = s.Orders.First(x => x.AmazonOrderId == t.AmazonOrderId);
                return page.Select(id => ItemXml(o, o.Items.First(i => i.OrderItemId == id))).ToList();
            }, false);
            return Xml.Doc(new XElement(ns + (action + "Response"),
                new XElement(ns + (action + "Result"), next, new XElement(ns + "AmazonOrderId", t.AmazonOrderId), new XElement(ns + "OrderItems", items)),
                Xml.Meta(ns)));
        }

        private static XElement Money(XName name, string currency, decimal amount)
        {
            XNamespace ns = Xml.OrdersNs;
            return new XElement(name, new XElement(ns + "CurrencyCode", currency), new XElement(ns + "Amount", Xml.Money(amount)));
        }

        private static XElement ItemXml(Order o, OrderItem i)
        {
            XNamespace ns = Xml.OrdersNs;
            return new XElement(ns + "OrderItem",
                new XElement(ns + "ASIN", i.ASIN), new XElement(ns + "SellerSKU", i.SellerSKU), new XElement(ns + "OrderItemId", i.OrderItemId),
                new XElement(ns + "Title", i.Title), new XElement(ns + "QuantityOrdered", i.QuantityOrdered), new XElement(ns + "QuantityShipped", i.QuantityShipped),
                Money(ns + "ItemPrice", o.CurrencyCode, i.ItemPrice), Money(ns + "ShippingPrice", o.CurrencyCode, i.ShippingPrice),
                Money(ns + "ShippingDiscount", o.CurrencyCode, i.ShippingDiscount), Money(ns + "PromotionDiscount", o.CurrencyCode, i.PromotionDiscount),
                new XElement(ns + "InvoiceData",
                    new XElement(ns + "InvoiceRequirement", o.InvoiceRequired ? "Individual" : "NotApplicable"),
                    Xml.Opt(ns + "BuyerSelectedInvoiceCategory", o.InvoiceRequired ? "商品明细" : null),
                    Xml.Opt(ns + "InvoiceTitle", o.InvoiceRequired ? o.InvoiceTitle : null),
                    new XElement(ns + "InvoiceInformation", o.InvoiceRequired ? "BuyerSelectedInvoiceCategory" : "NotApplicable")));
        }

        private Answer GetOrder(Call c)
        {
            XNamespace ns = Xml.OrdersNs;
            List<string> ids = c.List("AmazonOrderId.Id.");
            if (ids.Count == 0 || ids.Count > 50) throw new MwsError(400, "Sender", "MissingParameter", "The request must contain 1 to 50 values of AmazonOrderId.Id.N");
            List<XElement> orders = server.With(s => s.Orders.Where(o => o.SellerId == c.Seller.SellerId && ids.Contains(o.AmazonOrderId)).Select(OrderXml).ToList(), false);
            return Xml.Doc(new XElement(ns + "GetOrderResponse", new XElement(ns + "GetOrderResult", new XElement(ns + "Orders", orders)), Xml.Meta(ns)));
        }
        #endregion

        #region Feeds and Reports 2009-01-01

        private static readonly string[] FeedTypes =
        {
            "_POST_FLAT_FILE_FULFILLMENT_DATA_", "_POST_ORDER_FULFILLMENT_DATA_", "_POST_INVENTORY_AVAILABILITY_DATA_", "_POST_INVOICE_CONFIRMATION_DATA_"
        };

        public Answer FeedsAndReports(Call c)
        {
            if (c.Get("Merchant") != c.Seller.SellerId)
                throw new MwsError(401, "Sender", "AccessDenied", "Access denied: the Merchant does not belong to the access key");
            switch (c.Action)
            {
                case "SubmitFeed": return SubmitFeed(c);
                case "GetFeedSubmissionList": return GetFeedSubmissionList(c);
                case "GetFeedSubmissionResult": return GetFeedSubmissionResult(c);
                case "RequestReport": return RequestReport(c);
                case "GetReportRequestList": return GetReportRequestList(c);
                case "GetReportList": return GetReportList(c);
                case "GetReport": return GetReport(c);
                default: throw new MwsError(400, "Sender", "InvalidAction", "The action " + c.Action + " is not valid for this endpoint");
            }
        }

        private static string Md5(byte[] data)
        {
            using (MD5 md5 = MD5.Create()) return Convert.ToBase64String(md5.ComputeHash(data));
        }

        /// <summary>
        /// The feed (the body, checked against Content-MD5) is kept and processed against the seller's orders and
        /// listings at once; its processing report waits for GetFeedSubmissionResult.
        /// </summary>
        private Answer SubmitFeed(Call c)
        {
            string type = c.Get("FeedType");
            if (!FeedTypes.Contains(type)) throw MwsError.Param("Value " + type + " for parameter FeedType is invalid.");
            string md5 = c.Headers["Content-MD5"];
            if (string.IsNullOrEmpty(md5)) throw new MwsError(400, "Sender", "ContentMD5Missing", "the Content-MD5 HTTP header was not passed");
            if (md5 != Md5(c.Body)) throw new MwsError(400, "Sender", "ContentMD5DoesNotMatch", "the Content-MD5 HTTP header you passed for your feed did not match the Content-MD5 we calculated for your feed");
            if (c.Body.Length == 0) throw MwsError.Param("The feed is empty.");
            Feed f = server.With(s =>
            {
                var feed = new Feed { FeedSubmissionId = s.NewId(), SellerId = c.Seller.SellerId, FeedType = type, SubmittedDate = DateTime.UtcNow };
                feed.Content = type == "_POST_FLAT_FILE_FULFILLMENT_DATA_" ? Encoding.UTF8.GetString(c.Body) : XmlText(c.Body);
                feed.Result = Feeds.Process(s, c.Seller, feed);
                feed.Status = "_DONE_";
                feed.CompletedDate = DateTime.UtcNow;
                s.Feeds.Add(feed);
                return feed;
            }, true);
            XNamespace ns = Xml.FeedsNs;
            return Xml.Doc(new XElement(ns + "SubmitFeedResponse",
                new XElement(ns + "SubmitFeedResult", new XElement(ns + "FeedSubmissionInfo",
                    new XElement(ns + "FeedSubmissionId", f.FeedSubmissionId), new XElement(ns + "FeedType", f.FeedType),
                    new XElement(ns + "SubmittedDate", Xml.Date(f.SubmittedDate)), new XElement(ns + "FeedProcessingStatus", "_SUBMITTED_"))),
                Xml.Meta(ns)));
        }

        /// <summary>The text of an XML feed in the encoding its declaration names (unreadable XML is kept as UTF-8 text).</summary>
        private static string XmlText(byte[] body)
        {
            try
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(new MemoryStream(body));
                return doc.OuterXml;
            }
            catch (XmlException)
            {
                return Encoding.UTF8.GetString(body);
            }
        }

        private Answer GetFeedSubmissionList(Call c)
        {
            XNamespace ns = Xml.FeedsNs;
            List<string> ids = c.List("FeedSubmissionIdList.Id.");
            int max = 10;
            string m = c.Get("MaxCount");
            if (!string.IsNullOrEmpty(m) && (!int.TryParse(m, out max) || max < 1 || max > 100)) throw MwsError.Param("Value " + m + " for parameter MaxCount is invalid.");
            List<XElement> infos = server.With(s => s.Feeds
                .Where(f => f.SellerId == c.Seller.SellerId && (ids.Count == 0 || ids.Contains(f.FeedSubmissionId)))
                .OrderByDescending(f => f.SubmittedDate).Take(max)
                .Select(f => new XElement(ns + "FeedSubmissionInfo",
                    new XElement(ns + "FeedSubmissionId", f.FeedSubmissionId), new XElement(ns + "FeedType", f.FeedType),
                    new XElement(ns + "SubmittedDate", Xml.Date(f.SubmittedDate)), new XElement(ns + "FeedProcessingStatus", f.Status),
                    new XElement(ns + "StartedProcessingDate", Xml.Date(f.SubmittedDate)), new XElement(ns + "CompletedProcessingDate", Xml.Date(f.CompletedDate))))
                .ToList(), false);
            return Xml.Doc(new XElement(ns + "GetFeedSubmissionListResponse",
                new XElement(ns + "GetFeedSubmissionListResult", new XElement(ns + "HasNext", "false"), infos), Xml.Meta(ns)));
        }

        private static Answer Raw(string text, string contentType)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            var a = new Answer { Body = body, ContentType = contentType };
            a.Headers["Content-MD5"] = Md5(body);
            return a;
        }

        private Answer GetFeedSubmissionResult(Call c)
        {
            string id = c.Get("FeedSubmissionId");
            Feed f = server.With(s => s.Feeds.FirstOrDefault(x => x.FeedSubmissionId == id && x.SellerId == c.Seller.SellerId), false);
            if (f == null) throw MwsError.Param("Invalid FeedSubmissionId: " + id);
            if (f.Status != "_DONE_") throw new MwsError(400, "Sender", "FeedProcessingResultNotReady", "Feed Submission Result is not ready for Feed " + id);
            return Raw(f.Result, f.FeedType == "_POST_FLAT_FILE_FULFILLMENT_DATA_" ? "text/plain; charset=utf-8" : "text/xml; charset=utf-8");
        }

        /// <summary>Only the merchant listings report: it is built at once from the seller's active listings.</summary>
        private Answer RequestReport(Call c)
        {
            string type = c.Get("ReportType");
            if (type != "_GET_MERCHANT_LISTINGS_DATA_") throw MwsError.Param("Value " + type + " for parameter ReportType is invalid.");
            ReportRequest r = server.With(s =>
            {
                var req = new ReportRequest { ReportRequestId = s.NewId(), SellerId = c.Seller.SellerId, ReportType = type, SubmittedDate = DateTime.UtcNow };
                var rep = new Report { ReportId = s.NewId(), ReportRequestId = req.ReportRequestId, ReportType = type, SellerId = req.SellerId, AvailableDate = DateTime.UtcNow };
                rep.Content = Feeds.ListingsReport(s, c.Seller);
                s.Reports.Add(rep);
                req.Status = "_DONE_";
                req.GeneratedReportId = rep.ReportId;
                req.CompletedDate = DateTime.UtcNow;
                s.ReportRequests.Add(req);
                return req;
            }, true);
            XNamespace ns = Xml.FeedsNs;
            return Xml.Doc(new XElement(ns + "RequestReportResponse",
                new XElement(ns + "RequestReportResult", new XElement(ns + "ReportRequestInfo",
                    new XElement(ns + "ReportRequestId", r.ReportRequestId), new XElement(ns + "ReportType", r.ReportType),
                    new XElement(ns + "Scheduled", "false"), new XElement(ns + "SubmittedDate", Xml.Date(r.SubmittedDate)),
                    new XElement(ns + "ReportProcessingStatus", "_SUBMITTED_"))),
                Xml.Meta(ns)));
        }

        private Answer GetReportRequestList(Call c)
        {
            XNamespace ns = Xml.FeedsNs;
            List<string> ids = c.List("ReportRequestIdList.Id.");
            List<XElement> infos = server.With(s => s.ReportRequests
                .Where(r => r.SellerId == c.Seller.SellerId && (ids.Count == 0 || ids.Contains(r.ReportRequestId)))
                .OrderByDescending(r => r.SubmittedDate).Take(100)
                .Select(r => new XElement(ns + "ReportRequestInfo",
                    new XElement(ns + "ReportRequestId", r.ReportRequestId), new XElement(ns + "ReportType", r.ReportType),
                    new XElement(ns + "Scheduled", "false"), new XElement(ns + "SubmittedDate", Xml.Date(r.SubmittedDate)),
                    new XElement(ns + "ReportProcessingStatus", r.Status), Xml.Opt(ns + "GeneratedReportId", r.GeneratedReportId),
                    new XElement(ns + "StartedProcessingDate", Xml.Date(r.SubmittedDate)), new XElement(ns + "CompletedDate", Xml.Date(r.CompletedDate))))
                .ToList(), false);
            return Xml.Doc(new XElement(ns + "GetReportRequestListResponse",
                new XElement(ns + "GetReportRequestListResult", new XElement(ns + "HasNext", "false"), infos), Xml.Meta(ns)));
        }

        private Answer GetReportList(Call c)
        {
            XNamespace ns = Xml.FeedsNs;
            List<string> ids = c.List("ReportRequestIdList.Id.");
            List<XElement> infos = server.With(s => s.Reports
                .Where(r => r.SellerId == c.Seller.SellerId && (ids.Count == 0 || ids.Contains(r.ReportRequestId)))
                .OrderByDescending(r => r.AvailableDate).Take(100)
                .Select(r => new XElement(ns + "ReportInfo",
                    new XElement(ns + "ReportId", r.ReportId), new XElement(ns + "ReportType", r.ReportType),
                    new XElement(ns + "ReportRequestId", r.ReportRequestId), new XElement(ns + "AvailableDate", Xml.Date(r.AvailableDate)),
                    new XElement(ns + "Acknowledged", "false")))
                .ToList(), false);
            return Xml.Doc(new XElement(ns + "GetReportListResponse",
                new XElement(ns + "GetReportListResult", new XElement(ns + "HasNext", "false"), infos), Xml.Meta(ns)));
        }

        private Answer GetReport(Call c)
        {
            string id = c.Get("ReportId");
            Report r = server.With(s => s.Reports.FirstOrDefault(x => x.ReportId == id && x.SellerId == c.Seller.SellerId), false);
            if (r == null) throw MwsError.Param("Invalid ReportId: " + id);
            return Raw(r.Content, "text/plain; charset=utf-8");
        }
        #endregion
    }
}
