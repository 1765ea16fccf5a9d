/*
 * Ships one order through the marketplace feed API and reports the outcome in a DeliveryResult.
 * DeliveryTrade loads the shop's credentials on first use through DeliveryInit and checks the
 * order's status with CanDelivery, a GetOrder call. It then writes a tab-separated fulfillment
 * file with GetDataTableFile and submits it with SubmitFeed. After that it polls the submission
 * status and downloads the processing report, which ReadDataToDs scans for an error row keyed by
 * this order. The private feed helpers use the service client that DeliveryTrade creates, so they
 * work only after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Data;
using System.Security.Cryptography;
using DortaRo;
using DortaRo.Common;
using MarketplaceWebService.Model;
using System.Windows.Forms;
using System.Threading;
using MarketplaceWebService;
namespace IxmeBex
{
    public class Delivery: ZendazoDataCheck, IDelivery
    {
        private string AWSAccessKeyId;
        private string AWSSecretAccessKey;
        private string SellerId;
        private string MarketplaceId; 
        /// <summary>
        /// Counts CanDelivery calls for throttling.
        /// </summary>
        int respon_i = 1;
        /// <summary>
        /// Caps both the submit loop and the status-poll loop.
        /// </summary>
        int retrytimes = 5;
        /// <summary>
        /// Comma-separated status lists checked through DataHelper.IsAllowedStatus: the first marks
        /// an order that can ship, the second one that needs no shipment.
        /// </summary>
        string allowedStatus = "Unshipped,PartiallyShipped";
        string notNeesStatus = "InvoiceUnconfirmed,Shipped";
        private MarketplaceWebService.MarketplaceWebService service = null;
        /// <summary>
        /// Request parameters for GetOrder. DeliveryTrade treats an empty dictionary as not yet
        /// initialised.
        /// </summary>
        Dictionary<string, string> req_dic = new Dictionary<string, string>();

        /// <summary>
       /// 方法订单发货初始化
       /// </summary>
        public void DeliveryInit(DataRow drShop, string runbatch, out string errmsg)
        {
            errmsg = "";
            Set(drShop, "订单发货", runbatch);
            Dictionary<string, string> dic = Init.InitDeliveryList(drShop);
            // Keys missing from the dictionary leave the matching field null.
            dic.TryGetValue("AWSAccessKeyId", out AWSAccessKeyId);
            dic.TryGetValue("AWSSecretAccessKey", out AWSSecretAccessKey);
            dic.TryGetValue("SellerId", out SellerId);
            dic.TryGetValue("MarketplaceId.Id.1", out MarketplaceId);
            // The marketplace id is taken out of the parameters sent to GetOrder and is used only
            // in the feed's MarketplaceIdList.
            dic.Remove("MarketplaceId.Id.1");
            req_dic = dic;
        }

        /// <summary>
        /// 判断订单是否能发货
        /// </summary>
        public bool CanDelivery(Dictionary<string,string> req_dic,string tid, DataRow drData, out DeliveryResult result)
        {
            // respon_i starts at 1 and is raised first, so the third, seventh, eleventh call and
            // so on each wait 60 seconds before calling.
            respon_i++;
            if (respon_i % 4 == 0)
            {
                Thread.Sleep(60000);
            }
            bool success=false;
            result = new DeliveryResult();
            string errorLogPath = filepath+"CanDelivery";
            string detailLogPath = filepath+"CanDelivery_detail";
            string request_time;
            string url = "GetOrder";
            try
            {
                // The old id is removed before Add, which would throw on a duplicate key.
                // DeliveryTrade passes the field, so this changes the shared dictionary.
                if (req_dic.ContainsKey("AmazonOrderId.Id.1")) req_dic.Remove("AmazonOrderId.Id.1");
                req_dic.Add("AmazonOrderId.Id.1",tid);
                // The raw reply is kept in responeStr whatever the outcome.
                string retStr=JsonRestClient.RetryApi(req_dic,"",url, retryMax, AWSSecretAccessKey, errorLogPath, detailLogPath, null, out request_time);
                result.responeStr = retStr;
                if (string.IsNullOrEmpty(retStr))
                {
                    result.resultCode = DeliveryResultCode.接口返回错误;
                    result.errMsg = "发货出错:获取订单状态失败";
                }
                else if (retStr.IndexOf("<Error>") >= 0)
                {
                    result.resultCode = DeliveryResultCode.接口返回错误;
                    // Error text comes from operCode/operation when present, otherwise from
                    // orderOperCode/orderOperation.
                    if (retStr.Contains("<operCode>"))
                            result.errMsg = "接口调用错误:" + DataHelper.GetNodeText(retStr, "operCode") + DataHelper.GetNodeText(retStr, "operation");
                    else
                            result.errMsg = "接口调用错误:" + DataHelper.GetNodeText(retStr, "orderOperCode") + DataHelper.GetNodeText(retStr, "orderOperation");
                }
                else {
                    result.orderStatus = DataHelper.GetNodeText(retStr, "OrderStatus");
                    // A missing OrderStatus node is reported as a missing or unknown order.
                    if (result.orderStatus == null)
                    {
                        result.resultCode = DeliveryResultCode.接口返回错误;
                        result.errMsg = "接口调用错误:订单状态为空或者订单不存在";
                    }
                    else if (DataHelper.IsAllowedStatus(allowedStatus, result.orderStatus))
                    {
                        // Only this branch returns true; resultCode is left as the new
                        // DeliveryResult has it.
                        success = true;
                        Log.WriteLogs("", "", "获取CanDelivery数据 ", "原始编号:" + tid + " 订单状态:" + result.orderStatus + " 订单可以发货状态(" + allowedStatus + ")", errorLogPath, false);
                    }
                    else if (DataHelper.IsAllowedStatus(notNeesStatus, result.orderStatus))
                    {
                        // Orders that need no shipment get their own code but still return false,
                        // so DeliveryTrade stops before submitting a feed.
                        result.resultCode =  DeliveryResultCode.无需发货;
                        Log.WriteLogs("", "", "获取CanDelivery数据 ", "原始编号:" + tid + " 订单状态:" + result.orderStatus + " 订单无需发货状态(" + notNeesStatus + ")", errorLogPath, false);
                    }
                    else
                    {
                        result.resultCode = DeliveryResultCode.维护失败;
                        result.errMsg="订单实际状态为"+result.orderStatus;
                        Log.WriteLogs("", "", "获取CanDelivery数据 ", "原始编号:" + tid + " 订单状态:" + result.orderStatus + " 订单状态不能发货", errorLogPath, false);
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                // Any exception returns false with a fixed message in place of the exception text.
                result.errMsg = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "卓越", "发货"  , "SubmitFeed");
                return false;
            }
        }

        /// <summary>
        /// 订单发货方法
        /// </summary>
        public DeliveryResult DeliveryTrade(DataRow drShop, DataRow drData, string runbatch)
        {
            Dictionary<string, string> listDeliveryResult = new Dictionary<string, string>();
            StreamReader reader=null;
            DeliveryResult result = new DeliveryResult();
            // Initialisation runs only while req_dic is empty, so later calls reuse the first
            // shop's credentials.
            if (req_dic.Count == 0) {
                 DeliveryInit(drShop, runbatch,out result.errMsg);
            }
            string tid = drData["原始编号"].ToString();
            // CanDelivery replaces result with a new object, so any errMsg set by DeliveryInit is
            // discarded here.
            if (!CanDelivery(req_dic,tid,drData, out result))
            {
                result.responeStr=result.errMsg;
                return result;
            }
            string feedSubmissionId = "";
            string feedProcessingStatus = ""; 
            FileStream fs2 = null;
            try
            {
                MarketplaceWebServiceConfig config = new MarketplaceWebServiceConfig();
                // Every call builds a fresh client against the service URL (appSettings
                // IxmeBex.ServiceURL); the later private helpers depend on the service field set here.
                config.ServiceURL = JsonRestClient.ServiceURL;
                service = new MarketplaceWebService.MarketplaceWebServiceClient(AWSAccessKeyId, AWSSecretAccessKey, "centaur", "2.0", config);

                // Overwrites amazonDeliveryReport.txt under filepath, which the next line reopens
                // for upload.
                DataTable dt = GetDataTableFile(drData, filepath);    //生成发货文本并保存
                //读取文本上传请求
                fs2 = System.IO.File.Open(filepath + "amazonDeliveryReport.txt", FileMode.Open, FileAccess.Read);
                SubmitFeedRequest request = new SubmitFeedRequest();
                request.Merchant = SellerId;
                request.MarketplaceIdList = new IdList { Id = new List<string> { MarketplaceId} };
                request.FeedContent = fs2;
                // Computing the hash reads the stream, so it is rewound to upload the full
                // content.
                request.ContentMD5 = MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);
                request.FeedContent.Position = 0;      
                request.FeedType = "_POST_FLAT_FILE_FULFILLMENT_DATA_";   
                int i = 0;
                // An empty id means no id was returned. There are up to 5 attempts with 50-second
                // waits, and if all fail the id stays "" and is still used to poll.
                while (feedSubmissionId == "" && i < retrytimes)
                {
                    feedSubmissionId = getSubmitFeedResult(request);
                    Log.WriteLogs("", "", "获取getSubmitFeedResult数据 ", "原始编号"+tid+" Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回发货请求报告编号:" + feedSubmissionId , filepath + "DeliveryTrade", false);
                    if (feedSubmissionId == "")
                    {
                        i++;
                        Thread.Sleep(50000);
                    }
                }
                fs2.Close();  //提交请求获取报告编号
                
                //检测报告
                GetFeedSubmissionListRequest request2 = new GetFeedSubmissionListRequest();
                request2.Merchant = SellerId;
                request2.FeedSubmissionIdList = new IdList { Id = new List<string> { feedSubmissionId } };
                // Allows up to 100 submission records in the reply.
                request2.MaxCount = 100;

                i = 0;
                // getFeedSubmissionList maps "_DONE_" to "done"; otherwise up to 5 polls 50
                // seconds apart, leaving the last status seen.
                while (feedProcessingStatus != "done" && i < retrytimes)
                {
                    feedProcessingStatus = getFeedSubmissionList(request2);  //用报告编号获取报告生成状态
                    Log.WriteLogs("", "", "获取getFeedSubmissionList数据 ", "原始编号"+tid+"Merchant:" + SellerId + " FeedSubmissionIdList:" + feedSubmissionId + " 返回报告返回状态值:" + feedProcessingStatus, filepath + "DeliveryTrade", false);
                    if (feedProcessingStatus != "done")
                    {
                        i++;
                        Thread.Sleep(50000);
                    }
                }
                // Reaching the end of this branch without an error row for tid yields the 成功 code.
                if (feedProcessingStatus == "done")
                {
                    // FileMode.Create overwrites an earlier report for the same submission id; the
                    // download is written here, closed, then reopened for reading.
                    FileStream fs3 = System.IO.File.Open(filepath + feedSubmissionId + "feedSubmissionResult.txt", FileMode.Create, FileAccess.ReadWrite);
                    GetFeedSubmissionResultRequest request3 = new GetFeedSubmissionResultRequest();
                    request3.Merchant = SellerId;
                    request3.FeedSubmissionId = feedSubmissionId;
                    request3.FeedSubmissionResult = fs3;
                    GetFeedSubmissionResultResponse response3 = service.GetFeedSubmissionResult(request3); //生成发货报告
                    request3.FeedSubmissionResult.Close();
                    //读取发货报告
                    FileStream fs4 = System.IO.File.Open(filepath + feedSubmissionId + "feedSubmissionResult.txt", FileMode.Open, FileAccess.Read);
                    reader = new StreamReader(fs4);
                    listDeliveryResult = ReadDataToDs(reader);
                    fs4.Close();
                    fs3.Close();
                    //分析报告记录错误信息
                    if (listDeliveryResult.Count == 0)  
                        result.responeStr = "发货完成";
                    else
                    {
                        // Only the row keyed by this order's id counts; rows for other keys are
                        // ignored and the delivery still counts as complete.
                        foreach (KeyValuePair<string, string> item in listDeliveryResult)  
                        {
                            if (item.Key == tid)
                            {                                
                                result.errMsg = "发货失败:订单编号(" + item.Key + ")" + item.Value;
                                result.responeStr = result.errMsg;
                                Log.WriteLogs("", "", "获取DeliveryTrade数据 ", "原始编号" + tid + "Merchant:" + SellerId + " FeedSubmissionId:" + feedSubmissionId + " 返回responeStr值:" + result.responeStr, filepath + "DeliveryTrade", false);
                                return result;
                            }
                        }
                        result.responeStr="发货完成";
                    }
                    string test = "true"; 
                    result.resultCode = test == "true" ? DeliveryResultCode.成功: DeliveryResultCode.维护失败; 
                }
                else
                {
                    // Known pending or cancelled codes get a short label. Any other value,
                    // including "", gets an empty label.
                    string mess = "";
                    if (feedProcessingStatus == "_SUBMITTED_") mess = "已提交";
                    else if (feedProcessingStatus == "_IN_PROGRESS_") mess = "处理中";
                    else if (feedProcessingStatus == "_CANCELLED_") mess = "已取消";
                    result.errMsg = "获取报告返回值:" + feedProcessingStatus + "(" + mess + ")";
                    result.responeStr = result.errMsg;
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Only the upload stream is closed here; the error code and fixed message replace
                // any partial result.
                if (fs2 != null) fs2.Close();
                result.errMsg = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "卓越", "发货", "DeliveryTrade");
                result.resultCode = DeliveryResultCode.维护失败;
                result.responeStr = result.errMsg;
                
            }
            // Early returns above skip this final log, so only full-report and exception outcomes
            // reach it.
            Log.WriteLogs("", "", "获取DeliveryTrade数据 ", "原始编号" + tid + "Merchant:" + SellerId + " FeedSubmissionId:" + feedSubmissionId + " 返回responeStr值:" + result.responeStr, filepath + "DeliveryTrade", false);
            return result;
        }


        //根据报告编号获取报告生成状态
         private string getFeedSubmissionList(GetFeedSubmissionListRequest request2)
        {

            // Walks every record and keeps the status of the last one that has it. The result is
            // "" if the reply has no result or no record carries a status.
            string feedProcessingStatus = "";
            GetFeedSubmissionListResponse response2 = service.GetFeedSubmissionList(request2);
            if (response2.IsSetGetFeedSubmissionListResult())
            {
                GetFeedSubmissionListResult getFeedSubmissionListResult = response2.GetFeedSubmissionListResult;
                List<FeedSubmissionInfo> feedSubmissionInfoList = getFeedSubmissionListResult.FeedSubmissionInfo;

                foreach (FeedSubmissionInfo feedSubmissionInfo in feedSubmissionInfoList)
                {
                    if (feedSubmissionInfo.IsSetFeedProcessingStatus())
                    {
                        if (feedSubmissionInfo.FeedProcessingStatus == "_DONE_")
                        {
                            feedProcessingStatus = "done";
                        }
                        else feedProcessingStatus = feedSubmissionInfo.FeedProcessingStatus;
                    }
                }
            }
            return feedProcessingStatus;
        }

        //提交请求获取报告编号
         private string getSubmitFeedResult(SubmitFeedRequest request)
        {
            // Returns "" when any level of the reply is missing, and the caller treats that as a
            // failed attempt.
            string feedSubmissionId = "";
            SubmitFeedResponse response = service.SubmitFeed(request);
            if (response.IsSetSubmitFeedResult())
            {
                SubmitFeedResult submitFeedResult = response.SubmitFeedResult;
                if (submitFeedResult.IsSetFeedSubmissionInfo())
                {
                    FeedSubmissionInfo feedSubmissionInfo = submitFeedResult.FeedSubmissionInfo;
                    if (feedSubmissionInfo.IsSetFeedSubmissionId())
                    {
                        feedSubmissionId = feedSubmissionInfo.FeedSubmissionId;
                    }
                }
            }
            return feedSubmissionId;
        }

        /// <summary>
        /// Parses the tab-separated processing report into an order-key to message map. Lines with
        /// fewer than 5 fields are skipped, the key is field 2 and the message is field 5, plus ":"
        /// and field 6 when there are exactly 6 fields. For example "a\tORD-1\tx\ty\tE1\tbad" gives
        /// ORD-1 → "E1:bad".
        /// </summary>
        public static Dictionary<string, string> ReadDataToDs(StreamReader reader)
         {
             Dictionary<string, string> resultList = new Dictionary<string, string>();
             
             try
             {
                 while (!reader.EndOfStream)
                 {
                     string temp = reader.ReadLine();
                     string[] words = temp.Split('\t');
                     if (words.Length < 5) continue;
                     Console.WriteLine(temp);
                     // The first line seen for a key wins; later duplicates are dropped.
                     if (!resultList.ContainsKey(words[1]))
                     {
                         if( words.Length==6)  resultList.Add(words[1], words[4] + ":" + words[5]);
                         else resultList.Add(words[1], words[4]);
                     }
                 }
             }
             catch(Exception e) {
                 
                 // A read failure returns whatever was collected up to that point.
                 return resultList; 
             }
             
             return resultList;
         }

        /// <summary>
        /// Builds the upload file as four rows: a template marker, a Chinese header, the English
        /// field names, and one data row for the order. The data row has empty item id and
        /// quantity, today's date as yyyy-MM-dd, and the carrier and tracking number from drData.
        /// </summary>
        private static DataTable GetDataTableFile(DataRow drData,string path)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = DataSchemas.SetFahuoItemDt();

                DataRow newrow1 = dt.NewRow();
                newrow1["订单编号"] = "TemplateType=OrderFulfillment";
                newrow1["订单商品编号"] = "Version=2.0";
                newrow1["数量"] = "本行内容只供卓越亚马逊使用，请不要对本行进行修改或删除。";
                dt.Rows.Add(newrow1);
                DataRow newrow2 = dt.NewRow();
                newrow2["订单编号"] = "订单编号";
                newrow2["订单商品编号"] = "订单商品编号";
                newrow2["数量"] = "数量";
                newrow2["发货日期"] = "发货日期";
                newrow2["承运人名称"] = "承运人名称";
                newrow2["追踪编码"] = "追踪编码";
                newrow2["配送方式"] = "配送方式";
                dt.Rows.Add(newrow2);

                DataRow newrow3 = dt.NewRow();
                newrow3["订单编号"] = "order-id";
                newrow3["订单商品编号"] = "order-item-id";
                newrow3["数量"] = "quantity";
                newrow3["发货日期"] = "ship-date";
                newrow3["承运人名称"] = "carrier-name";
                newrow3["追踪编码"] = "tracking-number";
                newrow3["配送方式"] = "ship-method";
                dt.Rows.Add(newrow3);

                DataRow newrow4 = dt.NewRow();
                newrow4["订单编号"] = drData["原始编号"].ToString();
                newrow4["订单商品编号"] = "";
                newrow4["数量"] = "";
                newrow4["发货日期"] = DateTime.Now.ToString("yyyy-MM-dd");
                newrow4["承运人名称"] = drData["快递公司名称"].ToString();
                newrow4["追踪编码"] = drData["快递单号"].ToString();
                newrow4["配送方式"] = "加急";
                dt.Rows.Add(newrow4);

                StringBuilder stb = new StringBuilder();
                // Each row becomes seven tab-separated fields ending in a newline, in the column
                // order the header rows declare.
                foreach (DataRow dr in dt.Rows)
                {
                    stb.Append(dr["订单编号"].ToString() + "\t");
                    stb.Append(dr["订单商品编号"].ToString() + "\t");
                    stb.Append(dr["数量"].ToString() + "\t");
                    stb.Append(dr["发货日期"].ToString() + "\t");
                    stb.Append(dr["承运人名称"].ToString() + "\t");
                    stb.Append(dr["追踪编码"].ToString() + "\t");
                    stb.Append(dr["配送方式"].ToString() + System.Environment.NewLine);
                }
                // Encoding.UTF8.GetBytes adds no byte-order mark to the written file.
                Byte[] info = Encoding.UTF8.GetBytes(stb.ToString());
                Log.WriteLogs("", "", "获取DataTable数据 ", stb.ToString(), path + "GetDataTableFile", false);
                FileStream fs = new FileStream(path + "amazonDeliveryReport.txt", FileMode.Create, FileAccess.Write);
                fs.Write(info, 0, info.Length);
                fs.Close();

                return dt;
            }
            catch (Exception ex)
            {
                string temp = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "卓越", "生成发货文本", "GetDataTableFile");
                // The exception is rethrown, so DeliveryTrade's catch handles a failure to build
                // the file.
                throw;
            }
        }    
    }
}
