/*
 * Ships marketplace orders in bulk through the marketplace web service: each chunk of up to 1000
 * rows is first filtered by a per-order GetOrder status check, then written as an
 * order-fulfillment XML feed, submitted, polled until processed, and its processing report parsed
 * into per-order results. DeliveryTradePL drives the flow and calls DeliveryInit lazily when
 * req_dic is empty, then CanDelivery, GetDataTableFileXML, the SubmitFeed and poll helpers, and
 * ReturnDataHandle in that order. Results are collected in one dictionary keyed by 系统编号, and later
 * entries overwrite earlier ones for the same order. dic_pingjie is shared state:
 * GetDataTableFileXML fills it with feed MessageID to 系统编号 pairs, and ReturnDataHandle and
 * ReadDataToDs read it back, so it must be cleared before each batch is written. The service field
 * must be built before the submit and poll helpers run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using MarketplaceWebService;
using MarketplaceWebService.Model;
using System.Xml;

namespace IxmeBex
{
    /// <summary>
    /// 亚马逊订单批量发货类
    /// </summary>
    public class DeliveryPiLiang : ZendazoDataCheck, IDeliveryPiLiang
    {
        /// <summary>
        /// Field counter, so it carries across orders, batches and calls. It is incremented before
        /// each GetOrder call and sleeps when it hits a multiple of 4: from 1 the first order makes
        /// it 2, the third makes it 4 and sleeps, and after that every fourth call pauses a minute.
        /// </summary>
        int respon_i = 1;//调用API次数，每4次必须停顿1分钟

        /// <summary>
        /// Caps both the SubmitFeed retry loop and the status polling loop at 5 attempts each, with
        /// 50 seconds between attempts.
        /// </summary>
        int retrytimes = 5;//获取数据最大尝试次数

        /// <summary>
        /// 亚马逊API AWSAccessKeyId
        /// </summary>
        private string AWSAccessKeyId;

        /// <summary>
        /// 亚马逊API AWSSecretAccessKey
        /// </summary>
        private string AWSSecretAccessKey;

        /// <summary>
        /// 亚马逊卖家ID
        /// </summary>
        private string SellerId;

        /// <summary>
        /// 亚马逊市场ID
        /// </summary>
        private string MarketplaceId;
        /// <summary>
        /// 批次号
        /// </summary>
        Dictionary<string, string> dic_pingjie = new Dictionary<string, string>();//批次号与系统编号的绑定关系

        /// <summary>
        /// API调用状态变量，可以调用?表示：Unshipped,PartiallyShipped  订单状态只有处于 未发货 和 部分发货 ，该订单才允许发货
        /// </summary>
        private string allowedStatus = "Unshipped,PartiallyShipped";
        /// <summary>
        /// API调用状态变量，不能调用?表示：InvoiceUnconfirmed,Shipped   该状态用于直接将发货状态改为 已发货 ，用于平台数据拉取
        /// </summary>
        private string notNeesStatus = "InvoiceUnconfirmed,Shipped";

        /// <summary>
        /// 亚马逊MWS服务客户端
        /// </summary>
        private MarketplaceWebService.MarketplaceWebService service = null;

        /// <summary>
        /// 初始化API调用的参数
        /// </summary>
        /// <param name="drShop">所有卖家授权账号信息，从中找需要的值;少量初始化参数写入Plateform_Common</param>
        /// <param name="runbatch">本次业务线程跑批次号</param>
        public void DeliveryInit(DataRow drShop, string runbatch, out string res)
        {
            Set(drShop, "订单发货", runbatch);
            res = "";
            // Missing keys leave the corresponding credential field null because TryGetValue
            // writes default on a miss; res is always returned empty.
            Dictionary<string, string> shopInfo = Init.InitDeliveryList(drShop);//用抽离出来的方法初始化订单发货API参数
            //从初始化后的参数列表中获取API调用必须参数
            shopInfo.TryGetValue("AWSAccessKeyId", out AWSAccessKeyId);
            shopInfo.TryGetValue("AWSSecretAccessKey", out AWSSecretAccessKey);
            shopInfo.TryGetValue("SellerId", out SellerId);
            shopInfo.TryGetValue("MarketplaceId.Id.1", out MarketplaceId);
            // Taken out of the dictionary so the parameters later handed to RetryApi no longer
            // carry it; the value survives only in the MarketplaceId field used by SubmitFeed and
            // its polling.
            shopInfo.Remove("MarketplaceId.Id.1");
            // Stores the same dictionary instance, so req_dic.Count is non-zero from here on and
            // DeliveryTradePL will not initialise again.
            req_dic = shopInfo;//将字典赋值给api调用字典参数
            
        }

        /// <summary>
        /// Empty until DeliveryInit runs; DeliveryTradePL uses Count == 0 as its "not initialised"
        /// test.
        /// </summary>
        private Dictionary<string, string> req_dic = new Dictionary<string, string>();
        /// <summary>
        /// 批量判断订单状态是否能发货
        /// </summary>
        /// <param name="req_dic">API调用参数</param>
        /// <param name="dtReqtid">输入参与订单数组，输出是参数发货的订单数组</param>
        /// <param name="resultDic">判断后允许发货则返回不允许发货信息，可以发货则需要等批量发货回来结果再返回状态</param>
        public void CanDelivery(Dictionary<string, string> req_dic, DataTable dtReqtid, Dictionary<string, DeliveryResultPiLiang> resultDic)
        {
            // Rows to drop are gathered here and removed in finally, because removing rows from
            // dtReqtid.Rows inside its foreach would invalidate the enumeration.
            List<DataRow> delRows = new List<DataRow>();
            DeliveryResultPiLiang result = new DeliveryResultPiLiang();
            try
            {
                foreach (DataRow drOrder in dtReqtid.Rows)
                {
                    result = new DeliveryResultPiLiang();
                    string tid = drOrder["原始编号"].ToString();//获取订单原始编号
                    string sysid = drOrder["系统编号"].ToString();//获取订单系统编号

                    // Throttle step shared with every earlier call on this instance; see respon_i.
                    respon_i++;
                    if (respon_i % 4 == 0) //4次调用1分钟休息
                    {
                        System.Threading.Thread.Sleep(60000);
                    }
                    //生成调用日志，用于找Bug
                    string errFilePath = filepath + "CanDelivery";
                    string writeLogFilePath = filepath + "CanDelivery_detail";
                    string next = null;
                    string strAction = "GetOrder";
                    // The same dictionary is reused for every order, so the previous order id is
                    // removed before Add, which would otherwise throw on the duplicate key; after
                    // the loop the dictionary still holds the last order id.
                    if (req_dic.ContainsKey("AmazonOrderId.Id.1"))
                        req_dic.Remove("AmazonOrderId.Id.1");
                    req_dic.Add("AmazonOrderId.Id.1", tid);
                    //调用API函数
                    string responeStr = JsonRestClient.RetryApi(req_dic, "", strAction, retryMax, AWSSecretAccessKey, errFilePath, writeLogFilePath, null, out next);
                    //返回数据处理
                    result.responeStr = responeStr;
                    // An empty response means the status could not be read; the order is recorded
                    // as 未发货 and dropped from the batch rather than shipped blind.
                    if (string.IsNullOrEmpty(responeStr)) //结果为空，获取当前订单状态失败
                    {
                        result.resultCode = DeliveryResultCodePiLiang.未发货;
                        result.errMsg = "发货出错:获取订单状态失败";
                        result.responeStr = result.errMsg;
                        delRows.Add(drOrder);
                        resultDic[sysid] = result;//该方法会干掉字典中同名的Key
                        continue;
                    }
                    else if (responeStr.IndexOf("<Error>") >= 0) //结果不正常，获取当前订单状态失败
                    {
                        // Error replies are classified the same way as an empty reply; the message
                        // uses operCode/operation when present, otherwise
                        // orderOperCode/orderOperation.
                        result.resultCode = DeliveryResultCodePiLiang.未发货;
                        //处理部分明确错误，提示清晰一些
                        if (responeStr.Contains("<operCode>"))
                            result.errMsg = "接口调用错误:" + DataHelper.GetNodeText(responeStr, "operCode") + DataHelper.GetNodeText(responeStr, "operation");
                        else
                            result.errMsg = "接口调用错误:" + DataHelper.GetNodeText(responeStr, "orderOperCode") + DataHelper.GetNodeText(responeStr, "orderOperation");
                        result.responeStr = result.errMsg;
                        delRows.Add(drOrder);
                        resultDic[sysid] = result;//该方法会干掉字典中同名的Key
                        continue;
                    }
                    // A null status is treated as a failed lookup and the row is dropped; a
                    // non-null status goes on to the two comma-separated status lists.
                    result.orderStatus = DataHelper.GetNodeText(responeStr, "OrderStatus");//订单状况OrderStatus
                    if (result.orderStatus == null) //结果取回错误，获取当前订单状态失败
                    {
                        result.resultCode = DeliveryResultCodePiLiang.未发货;
                        result.errMsg = "接口调用错误:订单状态为空";
                        delRows.Add(drOrder);
                        resultDic[sysid] = result;
                        result.responeStr = result.errMsg;
                        continue;
                    }

                    bool allowDeliver = false;//批量发货EXCEL数据中订单状态是未发货或部分发货时为真
                    // Three outcomes: a status in allowedStatus keeps the row in the batch with no
                    // result yet, because its result comes from the feed report; a status in
                    // notNeesStatus records 无需发货; anything else records 失败. Only the first case
                    // keeps the row.
                    if (DataHelper.IsAllowedStatus(allowedStatus, result.orderStatus))//订单状态为未发货或部分发货
                    {
                        allowDeliver = true;

                        Log.WriteLogs("", "", "获取CanDelivery数据 ", "原始编号:" + tid + " 订单状态:" + result.orderStatus + " 订单可以发货状态(" + allowedStatus + ")", errFilePath, false);
                    }
                    else if (DataHelper.IsAllowedStatus(notNeesStatus, result.orderStatus))//订单状态为已开发票或已发货
                    {
                        // The result object is stored before errMsg is filled in, but the
                        // dictionary holds the same reference, so the stored entry still ends up
                        // with the message.
                        result.resultCode = DeliveryResultCodePiLiang.无需发货;
                        delRows.Add(drOrder);
                        resultDic[sysid] = result;
                        result.errMsg = "订单状态为" + result.orderStatus + ",无需发货!";
                        result.responeStr = result.errMsg;
                        Log.WriteLogs("", "", "获取CanDelivery数据 ", "原始编号:" + tid + " 订单状态:" + result.orderStatus + " 订单无需发货状态(" + notNeesStatus + ")", errFilePath, false);
                    }
                    else//订单状态不需要发货
                    {
                        // Covers any status that is in neither list; the actual status is echoed
                        // in errMsg so the caller can see why it was refused.
                        result.resultCode = DeliveryResultCodePiLiang.失败;
                        result.errMsg = "订单实际状态为" + result.orderStatus;
                        result.responeStr = result.errMsg;
                        delRows.Add(drOrder);
                        resultDic[sysid] = result;
                        Log.WriteLogs("", "", "获取CanDelivery数据 ", "原始编号:" + tid + " 订单状态:" + result.orderStatus + " 订单状态不能发货", errFilePath, false);
                    }

                }
                // Returning still runs finally, so the collected rows are removed on the normal
                // path too.
                return;
            }
            catch (Exception e)
            {
                // On an exception the loop stops early; rows checked so far that were marked for
                // removal are still removed by finally.
                string xmlres = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "卓越", "发货", "SubmitFeed");
                result.errMsg = xmlres;
                result.responeStr = xmlres;
            }
            finally
            {
                // After this, dtReqtid holds only rows whose status allowed delivery, and it is
                // this pruned table that GetDataTableFileXML turns into the feed.
                foreach (DataRow dr in delRows)
                {
                    dtReqtid.Rows.Remove(dr);
                }
            }
        }
        /// <summary>
        /// 亚马逊订单批量发货
        /// </summary>
        public Dictionary<string, DeliveryResultPiLiang> DeliveryTradePL(DataRow drShop, DataTable drData, string runbatch)
        {
            
            ///初始化所需参数
            DeliveryResultPiLiang result = new DeliveryResultPiLiang();
            // Keyed by 系统编号; filled first by CanDelivery for rejected orders, then by
            // ReturnDataHandle for submitted ones.
            Dictionary<string, DeliveryResultPiLiang> dicReturn = new Dictionary<string, DeliveryResultPiLiang>();
            StreamReader sr = null;
            string errmsg = "";
            // Lazy initialisation: credentials and request parameters are loaded only on the first
            // call with this instance.
            if (req_dic.Count == 0)
            {
                DeliveryInit(drShop, runbatch, out errmsg);
            }

            // Ceiling division into 1000-row chunks, for example 2500 rows gives 2 whole chunks
            // plus remainder 500, so count becomes 3; 1000 rows gives exactly 1 and 0 rows gives 0
            // iterations.
            int count = drData.Rows.Count / 1000;//批量SubmitFeed请求每1000个要分开发送一次,计算整批次数
            int count_per_1000 = drData.Rows.Count % 1000;//除去整除1000外的余数
            count = count_per_1000 > 0 ? count + 1 : count;

            for (int ii = 0; ii < count; ii++)//循环多少批次
            {
                // Feed MessageIDs restart at "1" for every batch and GetDataTableFileXML uses Add,
                // so stale keys from a previous batch would throw on the duplicate.
                dic_pingjie.Clear();//每一次循环都要将字典清空，用于存储发送请求的订单号Key，和当次批次号Value
                // Moves up to 1000 rows out of drData into a new table with the same columns.
                DataTable dt_request = GetReqTable(drData);//获取每1000条订单数据，用于封装xml
                CanDelivery(req_dic, dt_request, dicReturn);
                // If every order in this chunk was rejected by the status check, nothing is
                // submitted and the results gathered so far are returned.
                if (dt_request.Rows.Count == 0)
                    return dicReturn;
                // Writes Message.xml under filepath and fills dic_pingjie; the FileStream opened
                // below reads that file.
                GetDataTableFileXML(dt_request);//将订单数据写入XML

                string id = "";//返回的requestID；
                string status = "";//返回的报告状态；
                string reqToid = string.Empty;//记录报告ID对应的订单号；
                try
                {

                    MarketplaceWebServiceConfig ws = new MarketplaceWebServiceConfig();
                    ws.ServiceURL = JsonRestClient.ServiceURL;
                    // The client is stored in the service field because getSubmitFeedResult and
                    // getFeedSubmissionList use that field rather than a parameter.
                    service = new MarketplaceWebServiceClient(AWSAccessKeyId, AWSSecretAccessKey, "centaur", "2.0", ws);
                    FileStream fs = System.IO.File.Open(filepath + "Message.xml", FileMode.Open, FileAccess.Read);

                    SubmitFeedRequest request = new SubmitFeedRequest();
                    request.Merchant = SellerId;

                    request.MarketplaceIdList = new IdList { Id = new List<string>(new string[] { MarketplaceId }) };
                    request.FeedContent = fs;
                    // The MD5 is computed by reading through the stream, so the position is set
                    // back to 0 so the upload sends the whole file.
                    request.ContentMD5 = MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);
                    request.FeedContent.Position = 0;
                    request.FeedType = "_POST_ORDER_FULFILLMENT_DATA_";

                    int n = 0;
                    // An empty id means SubmitFeed gave no submission id; the loop makes at most 5
                    // attempts, sleeping 50 seconds after each miss, so up to about 250 seconds of
                    // waiting.
                    while (id == "" && n < retrytimes)
                    {
                        id = getSubmitFeedResult(request);//获取报告ID
                        Log.WriteLogs("", "", "获取getSubmitFeedResult数据 ", "原始编号" + reqToid + " Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回发货请求报告编号:" + id, filepath + "DeliveryTrade", false);
                        if (id == "")
                        {
                            n++;
                            System.Threading.Thread.Sleep(50000);
                        }
                    }
                    // The feed file stays open through all submit attempts because each retry
                    // resends the same request and stream.
                    fs.Close();
                    //获取报告提交状态
                    GetFeedSubmissionListRequest request2 = new GetFeedSubmissionListRequest();
                    request2.Merchant = SellerId;
                    // The submission id from the loop above is used even if it is still empty
                    // after all retries.
                    request2.FeedSubmissionIdList = new IdList { Id = new List<string>(new string[] { id }) };
                    request2.MaxCount = 100;
                    n = 0;
                    // Polls until getFeedSubmissionList reports "done" (its mapping of _DONE_),
                    // with the same 5-attempt, 50-second limit as the submit loop.
                    while (status != "done" && n < retrytimes)
                    {
                        status = getFeedSubmissionList(request2);//根据报告ID获取状态
                        Log.WriteLogs("", "", "获取getFeedSubmissionList数据 ", "原始编号" + reqToid + "Merchant:" + SellerId + " FeedSubmissionIdList:" + id + " 返回报告返回状态值:" + status, filepath + "DeliveryTrade", false);
                        if (status != "done")
                        {
                            n++;
                            System.Threading.Thread.Sleep(50000);
                        }
                    }

                    // The report is read only after processing finished; otherwise submitted
                    // orders get no entry from this step and only CanDelivery's results remain.
                    if (status == "done")//根据状态获取报告数据
                    {
                        // FileMode.Create truncates any earlier report file with the same
                        // submission id; the client writes the report into this stream.
                        FileStream fileResult = System.IO.File.Open(filepath + id + "feedSubmissionResult.txt", FileMode.Create,
                        FileAccess.ReadWrite);

                        GetFeedSubmissionResultRequest request3 = new GetFeedSubmissionResultRequest();
                        request3.Merchant = SellerId;
                        request3.FeedSubmissionId = id;
                        request3.FeedSubmissionResult = fileResult;

                        GetFeedSubmissionResultResponse response = service.GetFeedSubmissionResult(request3);

                        // The write stream is closed before the file is reopened for reading so
                        // the reader sees the complete report.
                        request3.FeedSubmissionResult.Close();
                        Stream str2 = System.IO.File.Open(filepath + id + "feedSubmissionResult.txt", FileMode.Open,
                        FileAccess.Read);
                        sr = new StreamReader(str2);
                        string responseData = sr.ReadToEnd();//读取发货结果报告
                        str2.Close();
                        fileResult.Close();
                        // Turns the raw report into per-order results using the MessageID map
                        // built for this batch.
                        ReturnDataHandle(responseData, dicReturn);//处理发货结果
                    }

                    return dicReturn;
                }
                catch (Exception ex)
                {
                    // The exception text is kept only in result and then written to the log below;
                    // result is not added to dicReturn.
                    result.errMsg = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n {3}", "卓越", "发货", "DeliveryTrade", ex.Message);
                    result.resultCode = DeliveryResultCodePiLiang.失败;
                    result.responeStr = result.errMsg;
                }

                // Logs the outcome of a batch that ended in an exception, keyed by the submission
                // id if one was obtained.
                Log.WriteLogs("", "", "获取DeliveryTrade数据 ", "原始编号" + reqToid + "Merchant:" + SellerId + " FeedSubmissionId:" + id + " 返回responeStr值:" + result.responeStr, filepath + "DeliveryTrade", false);
            }
            return dicReturn;
        }
        /// <summary>
        /// #9B解析发货报告数据，处理返回结果
        /// </summary>
        /// <param name="responseData">发货报告XML数据</param>
        /// <param name="reqTableDic">批量发货对象返回信息</param>
        private void ReturnDataHandle(string responseData, Dictionary<string, DeliveryResultPiLiang> reqTableDic)//解析数据
        {
            // Walks every order sent in this batch (MessageID to 系统编号), so each submitted order
            // gets exactly one result, success or failure.
            foreach (KeyValuePair<string, string> kv in dic_pingjie)
            {
                string tid = kv.Key;
                string drOriginal = kv.Value;
                string message = string.Empty;
                DeliveryResultPiLiang result = new DeliveryResultPiLiang();
                // Success means the report holds no Result entry for this MessageID; the full
                // report text is kept as responeStr either way.
                if (ReadDataToDs(responseData, tid, out message))
                {
                    result.responeStr = responseData;
                    result.resultCode = DeliveryResultCodePiLiang.成功;
                    reqTableDic[drOriginal] = result;
                }
                else
                {
                    result.errMsg = message;
                    result.responeStr = responseData;
                    result.resultCode = DeliveryResultCodePiLiang.失败;
                    reqTableDic[drOriginal] = result;
                }


            }
        }
        /// <summary>
        /// #5A 从订单表中取出1000条数据
        /// </summary>
        /// <param name="drData"></param>
        /// <returns></returns>
        private DataTable GetReqTable(DataTable drData)//对取出数据进行分析
        {
            // Clone copies the column schema only, so the rows below are imported into an empty
            // table of the same shape.
            DataTable reqTable = new DataTable();
            reqTable = drData.Clone();
            try
            {
                // Takes exactly the first 1000 rows by index, importing each copy and marking the
                // source row with Delete.
                if (drData.Rows.Count >= 1000)//不小于1000时取前1000条
                {
                    for (int j = 0; j < 1000; j++)
                    {
                        reqTable.ImportRow(drData.Rows[j]);
                        drData.Rows[j].Delete();
                    }
                }
                else if (drData.Rows.Count < 1000 && drData.Rows.Count > 0)
                {
                    // For a short remainder all rows are taken, walking from the last row down, so
                    // the request table holds them in reverse order.
                    for (int j = drData.Rows.Count - 1; j >= 0; j--)
                    {
                        reqTable.ImportRow(drData.Rows[j]);
                        drData.Rows[j].Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; whatever rows were already imported are still returned.
                Log.WriteLogs("亚马逊批量发货错误,GetReqTable方法", "", "亚马逊批量发货", ex.Message, filepath, false);
            }
            return reqTable;
        }
        /// <summary>
        /// 根据报告ID获取response状态值
        /// </summary>
        /// <param name="request2"></param>
        /// <returns></returns>
        private string getFeedSubmissionList(GetFeedSubmissionListRequest request2)
        {
            // Returns "" when the response has no result or no entry carries a processing status;
            // with several entries, the last one with a status wins.
            string s1 = "";
            GetFeedSubmissionListResponse response2 = service.GetFeedSubmissionList(request2);
            if (response2.IsSetGetFeedSubmissionListResult())
            {
                GetFeedSubmissionListResult subResult = response2.GetFeedSubmissionListResult;
                List<FeedSubmissionInfo> attr = subResult.FeedSubmissionInfo;
                foreach (FeedSubmissionInfo info in attr)
                {
                    if (info.IsSetFeedProcessingStatus())
                    {
                        // _DONE_ is mapped to "done", which is the value DeliveryTradePL waits
                        // for; any other status is returned unchanged.
                        if (info.FeedProcessingStatus == "_DONE_")
                        { s1 = "done"; }
                        else
                            s1 = info.FeedProcessingStatus;
                    }

                }
            }
            return s1;
        }
        /// <summary>
        /// 获取 response报告ID
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private string getSubmitFeedResult(SubmitFeedRequest request)
        {
            // Drills through result, submission info and submission id, returning "" if any level
            // is absent; the caller treats "" as a failed attempt and retries.
            string id = "";
            SubmitFeedResponse response = service.SubmitFeed(request);
            if (response.IsSetSubmitFeedResult())
            {
                SubmitFeedResult subResult = response.SubmitFeedResult;

                if (subResult.IsSetFeedSubmissionInfo())
                {
                    FeedSubmissionInfo feedInfo = subResult.FeedSubmissionInfo;

                    if (feedInfo.IsSetFeedSubmissionId())
                    {
                        id = feedInfo.FeedSubmissionId;
                    }
                }

            }
            return id;
        }
        /// <summary>
        /// 读取返回的发货结果报告数据
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="MessageID"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool ReadDataToDs(string xml, string MessageID, out string message)
        {
            // Returns false as soon as a Result for this MessageID is found, true if the whole
            // report is scanned without one; success is inferred from the absence of a Result
            // entry.
            message = string.Empty;
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xml);
                // Each ProcessingReport element is checked; only those with a direct Result child
                // are searched further.
                XmlNodeList elemMessage = xd.GetElementsByTagName("ProcessingReport");
               
                foreach (XmlNode node in elemMessage)
                {
                    if (node.SelectSingleNode("Result") != null)
                    {
                       

                        XmlElement xe = (XmlElement)node;

                        XmlNodeList reps = xe.GetElementsByTagName("Result");
                        foreach (XmlNode xns in reps)
                        {
                            // Each Result in the report is matched by its MessageID against the
                            // MessageID asked for, one of the current batch.
                            if (xns.SelectSingleNode("MessageID") != null)
                            {
                                string resultMessageID = xns.SelectSingleNode("MessageID").InnerText;
                                foreach (KeyValuePair<string, string> kv in dic_pingjie)
                                {//根据批次号从结果集中找发货状态
                                    // Matches when the report's MessageID equals the requested one
                                    // and that id is one of the keys in dic_pingjie for the
                                    // current batch.
                                    if (resultMessageID == MessageID && MessageID == kv.Key)
                                    {
                                        if (xns.SelectSingleNode("ResultCode") != null)
                                        {
                                            // Message is built as ResultCode, ResultMessageCode
                                            // and ResultDescription joined by commas; if
                                            // ResultCode is missing the text starts with a comma.
                                            message = xns.SelectSingleNode("ResultCode").InnerText;
                                        }
                                        if (xns.SelectSingleNode("ResultMessageCode")!=null)
                                        {
                                            message = message +","+ xns.SelectSingleNode("ResultMessageCode").InnerText;
                                        }
                                        if (xns.SelectSingleNode("ResultDescription") != null)
                                        {
                                            message = message +","+ xns.SelectSingleNode("ResultDescription").InnerText;
                                        }
                                        // Any matching Result counts as a failure, whatever its
                                        // ResultCode says.
                                        return false;//有失败的ResultDescription
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                return true;//未找到失败的结果记录
            }
            catch (Exception ex)
            {
                // Unparseable report XML fails every order with the exception text as the message.
                message = string.Format("订单解析异常{0}", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// #6A-1将源DataTable数据转换成XML文件
        /// </summary>
        /// <param name="dt"></param>
        public void GetDataTableFileXML(DataTable dt)
        {
            try
            {
                // Builds the OrderFulfillment feed envelope with a Header and MessageType, one
                // Message per row, and saves it to filepath + "Message.xml", overwriting the
                // previous batch's file.
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode xmlNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.AppendChild(xmlNode);
                XmlElement Envelope = xmlDoc.CreateElement("AmazonEnvelope");
                Envelope.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // Creating the attribute with the xsi prefix and namespace makes it serialise as
                // xsi:noNamespaceSchemaLocation alongside the xmlns:xsi declaration set above.
                XmlAttribute xmlAttribute = xmlDoc.CreateAttribute("xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
                xmlAttribute.Value = "amzn-envelope.xsd";
                Envelope.SetAttributeNode(xmlAttribute);
                XmlElement Header = xmlDoc.CreateElement("Header");
                XmlElement DocumentVersion = xmlDoc.CreateElement("DocumentVersion");
                DocumentVersion.InnerText = "1.01";
                XmlElement MerchantIdentifier = xmlDoc.CreateElement("MerchantIdentifier");
                MerchantIdentifier.InnerText = "ListingsContentHandler";
                Header.AppendChild(DocumentVersion);
                Header.AppendChild(MerchantIdentifier);
                Envelope.AppendChild(Header);
                XmlElement MessageType = xmlDoc.CreateElement("MessageType");
                MessageType.InnerText = "OrderFulfillment";
                Envelope.AppendChild(MessageType);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    XmlElement Message = xmlDoc.CreateElement("Message");
                    XmlElement MessageID = xmlDoc.CreateElement("MessageID");
                    // MessageIDs are 1-based row positions, for example the third row gets "3";
                    // the report's Result entries refer back to these numbers.
                    MessageID.InnerText = (i + 1).ToString();
                    Message.AppendChild(MessageID);
                    XmlElement OperationType = xmlDoc.CreateElement("OperationType");
                    OperationType.InnerText = "Update";
                    Message.AppendChild(OperationType);
                    XmlElement OrderFulfillment = xmlDoc.CreateElement("OrderFulfillment");
                    Message.AppendChild(OrderFulfillment);

                    XmlElement AmazonOrderID = xmlDoc.CreateElement("AmazonOrderID");
                    AmazonOrderID.InnerText = dt.Rows[i]["原始编号"].ToString();

                    // Links MessageID to 系统编号 so report results can be mapped back to system
                    // orders; Add throws if the same id is already present.
                    dic_pingjie.Add((i + 1).ToString(), dt.Rows[i]["系统编号"].ToString());


                    OrderFulfillment.AppendChild(AmazonOrderID);
                    XmlElement FulfillmentDate = xmlDoc.CreateElement("FulfillmentDate");
                    // Uses local time minus 10 minutes with a fixed "+08:00" suffix appended, for
                    // example a clock of 14:30:05.123 gives "T14:20:05.123+08:00" after the date.
                    FulfillmentDate.InnerText = DateTime.Now.AddMinutes(-10).ToString("yyyy-MM-ddTHH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "+08:00";
                    OrderFulfillment.AppendChild(FulfillmentDate);
                    XmlElement FulfillmentData = xmlDoc.CreateElement("FulfillmentData");

                    OrderFulfillment.AppendChild(FulfillmentData);
                    XmlElement CarrierName = xmlDoc.CreateElement("CarrierName");


                    // Carrier name and tracking number are copied straight from the row's 快递公司名称
                    // and 快递单号 columns.
                    CarrierName.InnerText = dt.Rows[i]["快递公司名称"].ToString();

                    FulfillmentData.AppendChild(CarrierName);
                    XmlElement ShipperTrackingNumber = xmlDoc.CreateElement("ShipperTrackingNumber");
                    ShipperTrackingNumber.InnerText = dt.Rows[i]["快递单号"].ToString();
                    FulfillmentData.AppendChild(ShipperTrackingNumber);
                    Envelope.AppendChild(Message);
                }
                xmlDoc.AppendChild(Envelope);
                // Saves under filepath; DeliveryTradePL opens this same path for the SubmitFeed
                // upload.
                xmlDoc.Save(filepath + "Message.xml");
            }
            catch (Exception e)
            {
                // The formatted text is not stored or logged, so an exception while building the
                // feed does not reach the caller.
                string xmlres = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "亚马逊", "生成库存更新文本", "Message");
            }

        }
        /// <summary>
        /// 判断tid是否存在Dic的KEY中
        /// </summary>
        /// <param name="dic_jx"></param>
        /// <param name="tid"></param>
        /// <returns></returns>
        private bool GetDictionaryData(Dictionary<string, DeliveryResultPiLiang> dic_jx, string tid)
        {
            // Linear scan that yields true if any key equals tid, the same answer ContainsKey
            // would give.
            bool flag = false;
            foreach (KeyValuePair<string, DeliveryResultPiLiang> kv in dic_jx)
            {
                if (kv.Key == tid)
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
