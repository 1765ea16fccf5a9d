// Stand-in for the Amazon MWS client library, namespace MarketplaceWebService: the service interface, its HTTP client (AWS signature version 2), config and exception.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using MarketplaceWebService.Model;

namespace MarketplaceWebService
{
    public interface MarketplaceWebService
    {
        SubmitFeedResponse SubmitFeed(SubmitFeedRequest request);
        GetFeedSubmissionListResponse GetFeedSubmissionList(GetFeedSubmissionListRequest request);
        GetFeedSubmissionResultResponse GetFeedSubmissionResult(GetFeedSubmissionResultRequest request);
        RequestReportResponse RequestReport(RequestReportRequest request);
        GetReportRequestListResponse GetReportRequestList(GetReportRequestListRequest request);
        GetReportListResponse GetReportList(GetReportListRequest request);
        GetReportResponse GetReport(GetReportRequest request);
    }

    public class MarketplaceWebServiceConfig
    {
        private string serviceURL = "https://mws.amazonservices.com";
        public string ServiceURL { get { return serviceURL; } set { serviceURL = value; } }
        public string SignatureVersion { get; set; } = "2";
        public string SignatureMethod { get; set; } = "HmacSHA256";
        public int MaxErrorRetry { get; set; } = 3;
        public string UserAgent { get; set; }
    }

    /// <summary>
    /// An error answer of the service: Message, StatusCode, ErrorCode and ErrorType come from its ErrorResponse.
    /// </summary>
    public class MarketplaceWebServiceException : Exception
    {
        public MarketplaceWebServiceException(string message, HttpStatusCode statusCode, string errorCode, string errorType, string requestId, string xml)
            : base(message)
        {
            StatusCode = statusCode; ErrorCode = errorCode; ErrorType = errorType; RequestId = requestId; XML = xml;
        }
        public MarketplaceWebServiceException(string message, Exception inner) : base(message, inner) { }
        public HttpStatusCode StatusCode { get; private set; }
        public string ErrorCode { get; private set; }
        public string ErrorType { get; private set; }
        public string RequestId { get; private set; }
        public string XML { get; private set; }
    }

    /// <summary>
    /// Each call is a POST to ServiceURL signed with AWS signature version 2 (HmacSHA256). SubmitFeed sends its
    /// parameters in the query string and the feed as the body (with Content-MD5); the other calls send them as a
    /// form. Reports and processing results are copied into the stream the request names and checked against the
    /// Content-MD5 the service sends.
    /// </summary>
    public class MarketplaceWebServiceClient : MarketplaceWebService
    {
        private const string Version = "2009-01-01";
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly MarketplaceWebServiceConfig config;

        public MarketplaceWebServiceClient(string awsAccessKeyId, string awsSecretAccessKey, string applicationName, string applicationVersion, MarketplaceWebServiceConfig config)
        {
            accessKey = awsAccessKeyId;
            secretKey = awsSecretAccessKey;
            this.config = config;
            if (config.UserAgent == null)
                config.UserAgent = string.Format("{0}/{1} (Language=C#; Platform={2}; MWSClientVersion={3})",
                    Quote(applicationName), Quote(applicationVersion), Environment.OSVersion.Platform, Version);
        }

        private static string Quote(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("/", "\\/").Replace("(", "\\(").Replace(")", "\\)");
        }

        /// <summary>
        /// Base64 of the MD5 of the stream from its position to its end (the position is left at the end).
        /// </summary>
        public static string CalculateContentMD5(Stream content)
        {
            using (MD5 md5 = MD5.Create())
                return Convert.ToBase64String(md5.ComputeHash(content));
        }

        public SubmitFeedResponse SubmitFeed(SubmitFeedRequest request)
        {
            var p = Params("SubmitFeed", request.Merchant);
            AddList(p, "MarketplaceIdList.Id.", request.MarketplaceIdList);
            p["FeedType"] = request.FeedType;
            if (request.PurgeAndReplace.HasValue) p["PurgeAndReplace"] = request.PurgeAndReplace.Value ? "true" : "false";
            XmlElement r = Call(p, request.FeedContent, request.ContentMD5, null);
            return new SubmitFeedResponse
            {
                SubmitFeedResult = new SubmitFeedResult { FeedSubmissionInfo = Feed(Child(Child(r, "SubmitFeedResult"), "FeedSubmissionInfo")) },
                ResponseMetadata = Meta(r)
            };
        }

        public GetFeedSubmissionListResponse GetFeedSubmissionList(GetFeedSubmissionListRequest request)
        {
            var p = Params("GetFeedSubmissionList", request.Merchant);
            AddList(p, "FeedSubmissionIdList.Id.", request.FeedSubmissionIdList);
            if (request.MaxCount.HasValue) p["MaxCount"] = request.MaxCount.Value.ToString(CultureInfo.InvariantCulture);
            XmlElement r = Call(p, null, null, null);
            XmlElement res = Child(r, "GetFeedSubmissionListResult");
            var result = new GetFeedSubmissionListResult { NextToken = Text(res, "NextToken"), HasNext = Text(res, "HasNext") == "true" };
            foreach (XmlElement e in Children(res, "FeedSubmissionInfo")) result.FeedSubmissionInfo.Add(Feed(e));
            return new GetFeedSubmissionListResponse { GetFeedSubmissionListResult = result, ResponseMetadata = Meta(r) };
        }

        public GetFeedSubmissionResultResponse GetFeedSubmissionResult(GetFeedSubmissionResultRequest request)
        {
            var p = Params("GetFeedSubmissionResult", request.Merchant);
            p["FeedSubmissionId"] = request.FeedSubmissionId;
            string md5;
            Call(p, null, null, request.FeedSubmissionResult, out md5);
            return new GetFeedSubmissionResultResponse { GetFeedSubmissionResultResult = new GetFeedSubmissionResultResult { ContentMD5 = md5 } };
        }

        public RequestReportResponse RequestReport(RequestReportRequest request)
        {
            var p = Params("RequestReport", request.Merchant);
            p["ReportType"] = request.ReportType;
            AddList(p, "MarketplaceIdList.Id.", request.MarketplaceIdList);
            XmlElement r = Call(p, null, null, null);
            return new RequestReportResponse
            {
                RequestReportResult = new RequestReportResult { ReportRequestInfo = ReportRequest(Child(Child(r, "RequestReportResult"), "ReportRequestInfo")) },
                ResponseMetadata = Meta(r)
            };
        }

        public GetReportRequestListResponse GetReportRequestList(GetReportRequestListRequest request)
        {
            var p = Params("GetReportRequestList", request.Merchant);
            AddList(p, "ReportRequestIdList.Id.", request.ReportRequestIdList);
            XmlElement r = Call(p, null, null, null);
            XmlElement res = Child(r, "GetReportRequestListResult");
            var result = new GetReportRequestListResult { NextToken = Text(res, "NextToken"), HasNext = Text(res, "HasNext") == "true" };
            foreach (XmlElement e in Children(res, "ReportRequestInfo")) result.ReportRequestInfo.Add(ReportRequest(e));
            return new GetReportRequestListResponse { GetReportRequestListResult = result, ResponseMetadata = Meta(r) };
        }

        public GetReportListResponse GetReportList(GetReportListRequest request)
        {
            var p = Params("GetReportList", request.Merchant);
            AddList(p, "ReportRequestIdList.Id.", request.ReportRequestIdList);
            XmlElement r = Call(p, null, null, null);
            XmlElement res = Child(r, "GetReportListResult");
            var result = new GetReportListResult { NextToken = Text(res, "NextToken"), HasNext = Text(res, "HasNext") == "true" };
            foreach (XmlElement e in Children(res, "ReportInfo"))
                result.ReportInfo.Add(new ReportInfo { ReportId = Text(e, "ReportId"), ReportType = Text(e, "ReportType"), ReportRequestId = Text(e, "ReportRequestId"), AvailableDate = Text(e, "AvailableDate") });
            return new GetReportListResponse { GetReportListResult = result, ResponseMetadata = Meta(r) };
        }

        public GetReportResponse GetReport(GetReportRequest request)
        {
            var p = Params("GetReport", request.Merchant);
            p["ReportId"] = request.ReportId;
            string md5;
            Call(p, null, null, request.Report, out md5);
            return new GetReportResponse { GetReportResult = new GetReportResult { ContentMD5 = md5 } };
        }

        #region request, signature, answer

        private SortedDictionary<string, string> Params(string action, string merchant)
        {
            var p = new SortedDictionary<string, string>(StringComparer.Ordinal);
            p["Action"] = action;
            p["AWSAccessKeyId"] = accessKey;
            if (merchant != null) p["Merchant"] = merchant;
            p["Version"] = Version;
            p["SignatureVersion"] = config.SignatureVersion;
            p["SignatureMethod"] = config.SignatureMethod;
            p["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
            return p;
        }

        private static void AddList(IDictionary<string, string> p, string prefix, IdList list)
        {
            if (list == null) return;
            for (int i = 0; i < list.Id.Count; i++) p[prefix + (i + 1)] = list.Id[i];
        }

        /// <summary>RFC 3986 percent-encoding of UTF-8 (unreserved characters stay).</summary>
        public static string UrlEncode(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s ?? ""))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '~')
                    sb.Append(c);
                else
                    sb.Append('%').Append(((int)b).ToString("X2"));
            }
            return sb.ToString();
        }

        private static string Query(IEnumerable<KeyValuePair<string, string>> p)
        {
            return string.Join("&", p.Where(kv => kv.Value != null).Select(kv => UrlEncode(kv.Key) + "=" + UrlEncode(kv.Value)));
        }

        private string Sign(SortedDictionary<string, string> p, Uri uri)
        {
            string host = uri.IsDefaultPort ? uri.Host.ToLowerInvariant() : uri.Host.ToLowerInvariant() + ":" + uri.Port;
            string path = string.IsNullOrEmpty(uri.AbsolutePath) ? "/" : uri.AbsolutePath;
            string toSign = "POST\n" + host + "\n" + path + "\n" + Query(p);
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey ?? "")))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
        }

        private XmlElement Call(SortedDictionary<string, string> p, Stream body, string contentMD5, Stream target)
        {
            string md5;
            return Call(p, body, contentMD5, target, out md5);
        }

        /// <summary>
        /// Sends one signed call. With a target stream the answer body is copied into it and its MD5 checked;
        /// otherwise the answer XML is returned. An error answer throws MarketplaceWebServiceException.
        /// </summary>
        private XmlElement Call(SortedDictionary<string, string> p, Stream body, string contentMD5, Stream target, out string md5)
        {
            md5 = null;
            var uri = new Uri(config.ServiceURL.TrimEnd('/') + "/");
            p["Signature"] = Sign(p, uri);
            string query = Query(p);
            HttpWebRequest req;
            byte[] data;
            if (body != null)
            {
                req = (HttpWebRequest)WebRequest.Create(uri + "?" + query);
                var ms = new MemoryStream();
                body.CopyTo(ms);
                data = ms.ToArray();
                req.ContentType = "application/octet-stream";
                if (contentMD5 != null) req.Headers.Add("Content-MD5", contentMD5);
            }
            else
            {
                req = (HttpWebRequest)WebRequest.Create(uri);
                data = Encoding.UTF8.GetBytes(query);
                req.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
            }
            req.Method = "POST";
            req.UserAgent = config.UserAgent;
            req.ServicePoint.Expect100Continue = false;
            req.Timeout = 50000;
            req.ContentLength = data.Length;
            using (Stream rs = req.GetRequestStream()) rs.Write(data, 0, data.Length);

            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                resp = ex.Response as HttpWebResponse;
                if (resp == null) throw new MarketplaceWebServiceException(ex.Message, ex);
            }
            using (resp)
            {
                byte[] answer;
                using (Stream s = resp.GetResponseStream())
                {
                    var ms = new MemoryStream();
                    s.CopyTo(ms);
                    answer = ms.ToArray();
                }
                if ((int)resp.StatusCode >= 300)
                    throw Error(resp.StatusCode, Encoding.UTF8.GetString(answer));
                if (target != null)
                {
                    md5 = resp.Headers["Content-MD5"];
                    using (MD5 h = MD5.Create())
                    {
                        if (md5 != null && md5 != Convert.ToBase64String(h.ComputeHash(answer)))
                            throw new MarketplaceWebServiceException("Content-MD5 of the received data does not match", resp.StatusCode, "ContentMD5DoesNotMatch", "Receiver", null, null);
                    }
                    target.Write(answer, 0, answer.Length);
                    target.Flush();
                    return null;
                }
                var doc = new XmlDocument();
                doc.LoadXml(Encoding.UTF8.GetString(answer));
                return doc.DocumentElement;
            }
        }

        private static MarketplaceWebServiceException Error(HttpStatusCode status, string xml)
        {
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlElement err = Child(doc.DocumentElement, "Error");
                return new MarketplaceWebServiceException(Text(err, "Message"), status, Text(err, "Code"), Text(err, "Type"), Text(doc.DocumentElement, "RequestID"), xml);
            }
            catch (XmlException)
            {
                return new MarketplaceWebServiceException("Internal Error: " + status, status, null, null, null, xml);
            }
        }

        private static IEnumerable<XmlElement> Children(XmlElement e, string name)
        {
            if (e == null) yield break;
            foreach (XmlNode n in e.ChildNodes)
                if (n is XmlElement && n.LocalName == name) yield return (XmlElement)n;
        }

        private static XmlElement Child(XmlElement e, string name)
        {
            return Children(e, name).FirstOrDefault();
        }

        private static string Text(XmlElement e, string name)
        {
            XmlElement c = Child(e, name);
            return c == null ? null : c.InnerText;
        }

        private static ResponseMetadata Meta(XmlElement r)
        {
            return new ResponseMetadata { RequestId = Text(Child(r, "ResponseMetadata"), "RequestId") };
        }

        private static FeedSubmissionInfo Feed(XmlElement e)
        {
            if (e == null) return null;
            return new FeedSubmissionInfo
            {
                FeedSubmissionId = Text(e, "FeedSubmissionId"), FeedType = Text(e, "FeedType"), SubmittedDate = Text(e, "SubmittedDate"),
                FeedProcessingStatus = Text(e, "FeedProcessingStatus"), StartedProcessingDate = Text(e, "StartedProcessingDate"),
                CompletedProcessingDate = Text(e, "CompletedProcessingDate")
            };
        }

        private static ReportRequestInfo ReportRequest(XmlElement e)
        {
            if (e == null) return null;
            return new ReportRequestInfo
            {
                ReportRequestId = Text(e, "ReportRequestId"), ReportType = Text(e, "ReportType"), SubmittedDate = Text(e, "SubmittedDate"),
                ReportProcessingStatus = Text(e, "ReportProcessingStatus"), GeneratedReportId = Text(e, "GeneratedReportId")
            };
        }
        #endregion
    }
}
