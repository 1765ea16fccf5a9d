// Stand-in for Amazon MWS: the state the server keeps (sellers, orders, listings, feeds, reports), loaded from and saved to its data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MwsServer
{
    public class Seller
    {
        [XmlAttribute] public string AccessKeyId;
        [XmlAttribute] public string SecretKey;
        [XmlAttribute] public string SellerId;
        [XmlAttribute] public string MarketplaceId;
    }

    public class Address
    {
        public string Name, AddressLine1, AddressLine2, AddressLine3, City, County, District, StateOrRegion, PostalCode, CountryCode, Phone;
    }

    public class OrderItem
    {
        public string OrderItemId, ASIN, SellerSKU, Title;
        public int QuantityOrdered, QuantityShipped;
        public decimal ItemPrice, ShippingPrice, ShippingDiscount, PromotionDiscount;
    }

    public class Order
    {
        public string AmazonOrderId, SellerId, MarketplaceId;
        public DateTime PurchaseDate, LastUpdateDate;
        /// <summary>Pending, Unshipped, PartiallyShipped, Shipped, InvoiceUnconfirmed, Canceled, Unfulfillable.</summary>
        public string OrderStatus = "Unshipped";
        public string FulfillmentChannel = "MFN", SalesChannel = "Amazon.cn", PaymentMethod = "Other", BuyerName, CurrencyCode = "CNY";
        public Address ShippingAddress = new Address();
        /// <summary>The buyer asked for an invoice: shipping leaves the order InvoiceUnconfirmed until the invoice is confirmed.</summary>
        public bool InvoiceRequired;
        public string InvoiceTitle;
        public List<OrderItem> Items = new List<OrderItem>();
        public string CarrierName, TrackingNumber, ShipDate, InvoiceSentDate;

        public decimal Total()
        {
            decimal t = 0;
            foreach (OrderItem i in Items) t += i.ItemPrice + i.ShippingPrice - i.ShippingDiscount - i.PromotionDiscount;
            return t;
        }
    }

    public class Listing
    {
        public string SellerId, SKU, ASIN, ListingId, Title, Description, ImageUrl, ProductId;
        public decimal Price;
        public int Quantity;
        public DateTime OpenDate;
        /// <summary>DEFAULT: the seller ships; AMAZON_CN: Amazon ships.</summary>
        public string FulfillmentChannel = "DEFAULT";
        public string FulfillmentLatency;
        public bool Available = true;
    }

    public class Feed
    {
        public string FeedSubmissionId, SellerId, FeedType, Status;
        public DateTime SubmittedDate, CompletedDate;
        public string Content, Result;
    }

    public class ReportRequest
    {
        public string ReportRequestId, SellerId, ReportType, Status, GeneratedReportId;
        public DateTime SubmittedDate, CompletedDate;
    }

    public class Report
    {
        public string ReportId, ReportRequestId, ReportType, SellerId;
        public DateTime AvailableDate;
        public string Content;
    }

    /// <summary>
    /// A request quota of one action (as MWS throttles): Max requests, one more every RestoreSeconds. An action
    /// without a quota is not throttled.
    /// </summary>
    public class Quota
    {
        [XmlAttribute] public string Action;
        [XmlAttribute] public int Max;
        [XmlAttribute] public int RestoreSeconds;
        [XmlAttribute] public double Available = -1;
        [XmlAttribute] public DateTime Updated;
    }

    [XmlRoot("MwsState")]
    public class State
    {
        /// <summary>Page size of ListOrderItems (MWS: 100).</summary>
        public int ItemsPerPage = 100;
        public long NextId = 50001;
        public List<Seller> Sellers = new List<Seller>();
        public List<Quota> Quotas = new List<Quota>();
        public List<Order> Orders = new List<Order>();
        public List<Listing> Listings = new List<Listing>();
        public List<Feed> Feeds = new List<Feed>();
        public List<ReportRequest> ReportRequests = new List<ReportRequest>();
        public List<Report> Reports = new List<Report>();

        public string NewId()
        {
            return (NextId++).ToString();
        }

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(State));

        public static State Read(Stream s)
        {
            return (State)Serializer.Deserialize(s);
        }

        public void Write(Stream s)
        {
            Serializer.Serialize(s, this);
        }

        public static State Load(string file)
        {
            using (FileStream fs = File.OpenRead(file)) return Read(fs);
        }

        public void Save(string file)
        {
            string tmp = file + ".tmp";
            using (FileStream fs = File.Create(tmp)) Write(fs);
            if (File.Exists(file)) File.Delete(file);
            File.Move(tmp, file);
        }
    }
}
