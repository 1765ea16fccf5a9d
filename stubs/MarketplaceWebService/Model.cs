// Stand-in for the Amazon MWS client library, namespace MarketplaceWebService.Model: the requests, responses and infos IxmeBex uses.
using System.Collections.Generic;
using System.IO;

namespace MarketplaceWebService.Model
{
    public class IdList
    {
        private List<string> id = new List<string>();
        public List<string> Id { get { return id; } set { id = value ?? new List<string>(); } }
        public bool IsSetId() { return id.Count > 0; }
    }

    public class FeedSubmissionInfo
    {
        public string FeedSubmissionId { get; set; }
        public string FeedType { get; set; }
        public string SubmittedDate { get; set; }
        public string FeedProcessingStatus { get; set; }
        public string StartedProcessingDate { get; set; }
        public string CompletedProcessingDate { get; set; }
        public bool IsSetFeedSubmissionId() { return FeedSubmissionId != null; }
        public bool IsSetFeedProcessingStatus() { return FeedProcessingStatus != null; }
    }

    public class ReportRequestInfo
    {
        public string ReportRequestId { get; set; }
        public string ReportType { get; set; }
        public string SubmittedDate { get; set; }
        public string ReportProcessingStatus { get; set; }
        public string GeneratedReportId { get; set; }
        public bool IsSetReportRequestId() { return ReportRequestId != null; }
        public bool IsSetGeneratedReportId() { return GeneratedReportId != null; }
    }

    public class ReportInfo
    {
        public string ReportId { get; set; }
        public string ReportType { get; set; }
        public string ReportRequestId { get; set; }
        public string AvailableDate { get; set; }
        public bool IsSetReportId() { return ReportId != null; }
        public bool IsSetReportRequestId() { return ReportRequestId != null; }
    }

    public class ResponseMetadata
    {
        public string RequestId { get; set; }
    }

    public class SubmitFeedRequest
    {
        public string Merchant { get; set; }
        public IdList MarketplaceIdList { get; set; }
        public Stream FeedContent { get; set; }
        public string FeedType { get; set; }
        public string ContentMD5 { get; set; }
        public bool? PurgeAndReplace { get; set; }
    }

    public class SubmitFeedResult
    {
        public FeedSubmissionInfo FeedSubmissionInfo { get; set; }
        public bool IsSetFeedSubmissionInfo() { return FeedSubmissionInfo != null; }
    }

    public class SubmitFeedResponse
    {
        public SubmitFeedResult SubmitFeedResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
        public bool IsSetSubmitFeedResult() { return SubmitFeedResult != null; }
    }

    public class GetFeedSubmissionListRequest
    {
        public string Merchant { get; set; }
        public IdList FeedSubmissionIdList { get; set; }
        public decimal? MaxCount { get; set; }
    }

    public class GetFeedSubmissionListResult
    {
        private List<FeedSubmissionInfo> feedSubmissionInfo = new List<FeedSubmissionInfo>();
        public string NextToken { get; set; }
        public bool HasNext { get; set; }
        public List<FeedSubmissionInfo> FeedSubmissionInfo { get { return feedSubmissionInfo; } set { feedSubmissionInfo = value; } }
        public bool IsSetFeedSubmissionInfo() { return feedSubmissionInfo.Count > 0; }
    }

    public class GetFeedSubmissionListResponse
    {
        public GetFeedSubmissionListResult GetFeedSubmissionListResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
        public bool IsSetGetFeedSubmissionListResult() { return GetFeedSubmissionListResult != null; }
    }

    /// <summary>
    /// The processing report is written into FeedSubmissionResult, a stream the caller opens.
    /// </summary>
    public class GetFeedSubmissionResultRequest
    {
        public string Merchant { get; set; }
        public string FeedSubmissionId { get; set; }
        public Stream FeedSubmissionResult { get; set; }
    }

    public class GetFeedSubmissionResultResult
    {
        public string ContentMD5 { get; set; }
    }

    public class GetFeedSubmissionResultResponse
    {
        public GetFeedSubmissionResultResult GetFeedSubmissionResultResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
    }

    public class RequestReportRequest
    {
        public string Merchant { get; set; }
        public string ReportType { get; set; }
        public IdList MarketplaceIdList { get; set; }
    }

    public class RequestReportResult
    {
        public ReportRequestInfo ReportRequestInfo { get; set; }
        public bool IsSetReportRequestInfo() { return ReportRequestInfo != null; }
    }

    public class RequestReportResponse
    {
        public RequestReportResult RequestReportResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
        public bool IsSetRequestReportResult() { return RequestReportResult != null; }
    }

    public class GetReportRequestListRequest
    {
        public string Merchant { get; set; }
        public IdList ReportRequestIdList { get; set; }
    }

    public class GetReportRequestListResult
    {
        private List<ReportRequestInfo> reportRequestInfo = new List<ReportRequestInfo>();
        public string NextToken { get; set; }
        public bool HasNext { get; set; }
        public List<ReportRequestInfo> ReportRequestInfo { get { return reportRequestInfo; } set { reportRequestInfo = value; } }
        public bool IsSetReportRequestInfo() { return reportRequestInfo.Count > 0; }
    }

    public class GetReportRequestListResponse
    {
        public GetReportRequestListResult GetReportRequestListResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
        public bool IsSetGetReportRequestListResult() { return GetReportRequestListResult != null; }
    }

    public class GetReportListRequest
    {
        public string Merchant { get; set; }
        public IdList ReportRequestIdList { get; set; }
    }

    public class GetReportListResult
    {
        private List<ReportInfo> reportInfo = new List<ReportInfo>();
        public string NextToken { get; set; }
        public bool HasNext { get; set; }
        public List<ReportInfo> ReportInfo { get { return reportInfo; } set { reportInfo = value; } }
        public bool IsSetReportInfo() { return reportInfo.Count > 0; }
    }

    public class GetReportListResponse
    {
        public GetReportListResult GetReportListResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
        public bool IsSetGetReportListResult() { return GetReportListResult != null; }
    }

    /// <summary>
    /// The report body is written into Report, a stream the caller opens.
    /// </summary>
    public class GetReportRequest
    {
        public string Merchant { get; set; }
        public string ReportId { get; set; }
        public Stream Report { get; set; }
    }

    public class GetReportResult
    {
        public string ContentMD5 { get; set; }
    }

    public class GetReportResponse
    {
        public GetReportResult GetReportResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
    }
}
