/*
 * Pushes stock levels from a local product table to Amazon Marketplace Web Service as inventory
 * feeds, in batches of up to 1000 rows, and writes each row's outcome into its 操作结果 column.
 * UpdateUpDownInfo and UpSku_Piliang collect eligible rows into a batch table plus a map from feed
 * MessageID to source row. At each flush, SendItem has GetDataTableFile write the feed XML,
 * submits it, polls until processing is done, and parses the downloaded report with ReadDataToDs;
 * UpdateMode then writes per-row results. Zero-stock rows on a DEFAULT channel are also queued in
 * the static dtSKU table, which triggers a second feed marking them unavailable; MapAvailableRows
 * and UpdateModeAvailable match that feed back to rows. The credential fields must be filled by
 * ItemInit before any feed is sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Xml;

using DortaRo;
using DortaRo.Common;

using MarketplaceWebService;
using MarketplaceWebService.Model;
using System.Windows.Forms;
using System.IO;
using System.Threading;


//自动上下架插件亚马逊，需实现AutoUpDownFrame类和ItemInit方法
// 该类拥有接口IAutoUpDownFrame，接口包含多个自动上下架方法，具体功能及参数请参考方法注释。
namespace IxmeBex
{
    public class AutoUpDownFrame : EdbDataCheck, IAutoUpDownFrame
    {

        Init init = new Init();
        /// <summary>
        /// Caps both loops in SendItem: at most this many submit attempts and this many status
        /// polls. Each unsuccessful try is followed by a 50-second sleep, so each loop can wait
        /// about 5 × 50 = 250 seconds.
        /// </summary>
        Int32 retrytimes = 5;
        #region  获取实例，不要动，动了接口失效
        /// <summary>
        /// 插件初使化
        /// </summary>
        /// <param name="dr">插件参数</param>
        /// <returns>插件参数字典</returns>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            Set(dr, "上下架", runbatch);
            // The four keys read below fill the credential fields that SendItem uses. A missing
            // key leaves its field null, because TryGetValue writes the default value when the
            // lookup fails.
            Dictionary<string, string> dic = Init.InitItemList(dr);
            dic.TryGetValue("AWSAccessKeyId", out AWSAccessKeyId);
            dic.TryGetValue("AWSSecretAccessKey", out AWSSecretAccessKey);
            dic.TryGetValue("SellerId", out SellerId);
            dic.TryGetValue("MarketplaceId.Id.1", out MarketplaceId);            
            return dic;
        }
        
        #endregion

        #region  实现上下架功能

        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData,string runbatch, out string filepath1, out string errmsg)
        {
            // Loads credentials from dr before any batch is sent, so each call works with the
            // parameters of the row it is given.
            ItemInit(dr,runbatch);
            FileIO.CreateFilePath(filepath);
            errmsg = null;
            // Hands the working folder back to the caller; the feed files and result files for
            // every batch are written there.
            filepath1 = filepath;
            // A null DataSet, a DataSet with no table, or a first table with no rows skips all
            // work and returns upData unchanged with errmsg null.
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                try
                {
                    DataTable dt = upData.Tables[0];
                    DataTable productItem = new DataTable();
                    Dictionary<string, Int32> dicrowNum = new Dictionary<string, Int32>();
                    Dictionary<string, Int32> dicrowNum_Available = new Dictionary<string, Int32>();

                    // Clone copies the columns but no rows, so the batch table shares the source
                    // schema that GetDataTableFile reads.
                    productItem = dt.Clone();

                    // i holds the row count fixed before the loop while j walks the rows; the
                    // flush test below compares j + 1 against i.
                    for (int i = dt.Rows.Count, j = 0; j < i; j++)
                    {
                        string num = dt.Rows[j]["图片库存"].ToString();
                        string sku = dt.Rows[j]["条形码"].ToString();
                        string hassku = dt.Rows[j]["子产品存在"].ToString();
                        string psqd = dt.Rows[j]["配送渠道"].ToString();
                        string dn = dt.Rows[j]["商品发货准备时间"].ToString();
                        DataRow datarow = productItem.NewRow();
                        datarow["图片库存"] = num;
                        // The source row records the stock and lead time being sent even when the
                        // row is then skipped for having no channel.
                        dt.Rows[j]["上次更新数量"] = num; //将此数量保存到DataT中	
                        dt.Rows[j]["上次商品发货准备时间"] = dn;

                        datarow["条形码"] = sku;
                        datarow["子产品存在"] = hassku;
                        datarow["配送渠道"] = psqd;
                        datarow["商品发货准备时间"] = dn;
                        datarow["上次商品发货准备时间"] = dn;
                        
                        // A row without a channel is marked and kept out of the batch, so it gets
                        // no MessageID and UpdateMode never touches it.
                        if (string.IsNullOrEmpty(psqd))
                        {
                            dt.Rows[j]["操作结果"] = "[产品在平台可能已不存在]或[网店产品信息未更新,请重新下载商品]";
                        }
                        else
                        {
                            productItem.Rows.Add(datarow);
                            // The key is the 1-based position of the row in the current batch, and
                            // the value is its 0-based index in the source table. UpdateMode matches these keys
                            // against the MessageID values in the report.
                            dicrowNum.Add(productItem.Rows.Count.ToString(), j);
                        }


                        int count = productItem.Rows.Count;
                        // Flushes when the batch reaches 1000 rows, or at the last source row if
                        // anything is queued. Example: 2500 eligible rows flush at 1000, at 2000,
                        // and with the remaining 500 at the end. A skipped last row still flushes
                        // what is queued.
                        if (count != 0 && (count % 1000 == 0 || ((j + 1) == i)))
                        {
                            Dictionary<string, string> dicResult = new Dictionary<string, string>();
                            // SendItem returns the report's messages keyed by MessageID, or throws
                            // if processing never finished. A throw aborts all later batches.
                            dicResult = SendItem(productItem, "UpItem");
                            UpdateMode(dt,dicResult, dicrowNum);
                            // dtSKU was filled during the SendItem call above, with the zero-stock
                            // rows of this batch only.
                            if (dtSKU != null && dtSKU.Rows.Count > 0)
                            {
                                dicResult.Clear();
                                dicResult = SendItem(dtSKU, "Available");

                                // The availability feed numbers its messages from 1 over dtSKU, so
                                // its MessageIDs must be remapped to source rows before
                                // UpdateModeAvailable appends results.
                                MapAvailableRows(dt, dicrowNum, dicrowNum_Available);
                                UpdateModeAvailable(dt, dicResult, dicrowNum_Available);
                                dicrowNum_Available.Clear();
                                // Emptying dtSKU and both maps here keeps the next batch from
                                // reusing this batch's rows.
                                dtSKU.Clear();
                            }
                            productItem.Clear();
                            dicrowNum.Clear();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Results already written for earlier batches stay in upData; only the
                    // exception message tells the caller that the run stopped.
                    errmsg = e.Message;
                    return upData;
                }
            }
            return upData;
        }
        /// <summary>
        /// 上下架亚马逊
        /// </summary>
        /// <param name="dt"></param>
        private  Dictionary<string, string> SendItem(DataTable dt, string type)
        {
            string flieName = string.Empty;
            string LoogName = string.Empty;
            string resultFileName = string.Empty;
            string resultlog = string.Empty;
            Dictionary<string, string> feedSubmitResult = new Dictionary<string, string>();
            try
            {
                // type chooses which XML builder runs and which feed file, log name and
                // result-file suffix are used.
                if (type == "UpItem")
                {
                    GetDataTableFile(dt, MarketplaceId, filepath);
                    flieName = "InventoryReport.xml";
                    LoogName = "InventoryProduct";
                    resultlog = "feedSubmissionResult_Item.txt";
                }
                else if (type == "Available")
                {
                    GetDataTableFileAvailable(dt, MarketplaceId, filepath);
                    flieName = "InventoryReportAvailable.xml";
                    LoogName = "InventoryProductAvailable";

                    resultlog = "feedSubmissionResult_ItemAvailable.txt";
                }

                string FeedsubmissionId = "";
                string FeedsubmissionList = "";

                // The client is rebuilt on each call with the endpoint from JsonRestClient and the
                // credentials from ItemInit. getSubmitFeedResult, getFeedSubmissionList and the
                // result download all go through this service field.
                MarketplaceWebServiceConfig config = new MarketplaceWebServiceConfig();
                config.ServiceURL = JsonRestClient.ServiceURL;



                service = new
MarketplaceWebServiceClient(AWSAccessKeyId, AWSSecretAccessKey, "centaur", "2.0", config);
                FileStream fs = File.Open(filepath+flieName, FileMode.Open, FileAccess.Read);
                // Both the stock feed and the availability feed are sent with the same inventory
                // availability feed type. The request carries the open file stream, its MD5 and
                // the single marketplace id.
                SubmitFeedRequest request = new SubmitFeedRequest
                {
                    Merchant = SellerId,
                    MarketplaceIdList = new IdList
                    {
                        Id = new List<string> { MarketplaceId }
                    },              
                    FeedContent = fs,
                    ContentMD5 = MarketplaceWebServiceClient.CalculateContentMD5(fs),
                    FeedType = "_POST_INVENTORY_AVAILABILITY_DATA_"
                };
                // CalculateContentMD5 reads through the stream, so it is rewound here to make the
                // upload send the file from its first byte.
                request.FeedContent.Position = 0;

                int i = 0;
                // Retries only when the reply carries no submission id. An exception from
                // SubmitFeed leaves the loop at once and reaches the catch below. After the fifth
                // empty reply the id stays "" and polling proceeds with it.
                while (FeedsubmissionId == "" && i < this.retrytimes)
                {
                    FeedsubmissionId = getSubmitFeedResult(request);
                    Log.WriteLogs("", "", "获取getSubmitFeedResult数据 ", "Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回发货请求报告编号:" + FeedsubmissionId, filepath + LoogName, false);

                    if (FeedsubmissionId == "")
                    {
                        i++;
                        // 50000 ms is 50 seconds; the sleep also follows the last failed attempt.
                        Thread.Sleep(50000);
                    }
                }
                fs.Close();
                // Asks for the status of the one submission id; getFeedSubmissionList reduces the
                // answer to "done" or the raw status text.
                GetFeedSubmissionListRequest request2 = new GetFeedSubmissionListRequest
                {
                    Merchant = SellerId,
                    FeedSubmissionIdList = new IdList
                    {
                        Id = new List<string> { FeedsubmissionId }
                    },
                    MaxCount = 100
                };

                i = 0;

                // Polls the processing status until it reads "done", under the same 5-attempt,
                // 50-second rule. A feed still being processed after that is reported to the
                // caller as a failure.
                while (FeedsubmissionList != "done" && i < this.retrytimes)
                {
                    FeedsubmissionList = getFeedSubmissionList(request2);
                    Log.WriteLogs("", "", "获取getFeedSubmissionList数据 ", "Merchant:" + SellerId + " FeedSubmissionIdList:" + FeedsubmissionId + " 返回报告返回状态值:" + FeedsubmissionList, filepath + LoogName, false);

                    if (FeedsubmissionList != "done")
                    {
                        i++;
                        Thread.Sleep(50000);
                    }
                }
                // The result report is only fetched once processing is done. In every other case
                // an exception is raised.
                if (FeedsubmissionList == "done")
                {


                    // The report file is named from the folder, the submission id and the type's
                    // suffix, so each batch keeps its own file. Example: id 123 with type UpItem
                    // gives filepath + "123feedSubmissionResult_Item.txt".
                    FileStream out_fs = File.Open(filepath+ FeedsubmissionId + resultlog, FileMode.Create, FileAccess.ReadWrite);

                    GetFeedSubmissionResultRequest request3 = new GetFeedSubmissionResultRequest
                    {
                        Merchant = SellerId,
                        FeedSubmissionId = FeedsubmissionId,
                        FeedSubmissionResult = out_fs
                    };

                    GetFeedSubmissionResultResponse response = service.GetFeedSubmissionResult(request3);
                    // Closes the download stream so the file can be reopened for reading just
                    // below.
                    request3.FeedSubmissionResult.Close();


                    FileStream fs1 = File.Open(filepath+ FeedsubmissionId + resultlog, FileMode.Open, FileAccess.Read);
                    StreamReader reader = new StreamReader(fs1);

                    // Result keys are the feed's MessageIDs, which the callers map back to source
                    // rows.
                    feedSubmitResult = ReadDataToDs(reader);

                    fs1.Close();
                    out_fs.Close();
                }
                else
                {
                    throw new Exception("亚马逊反馈处理未完成:" + FeedsubmissionId);
                }
            }
            catch (Exception e)
            {
                // Any failure in submit, poll or download is logged here and passed on to the
                // caller.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + @"\亚马逊上传库存文件bug.log", false);
                // A bare throw keeps the original stack trace for the caller's catch.
                throw;
            }
            return feedSubmitResult;
        }
        /// <summary>
        /// 生成库存更新文本
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static void GetDataTableFile(DataTable dt, string MerchantID, string filepath)
        {
            try
            {

                XmlDocument xmlDoc = null;    //声明一个XmlDocument实例对象
                XmlNode dec = null;          //声明代表xml声明的节点对象xml
                xmlDoc = new XmlDocument();   //实例化XmlDocument
                dec = xmlDoc.CreateXmlDeclaration("1.0", "GBK", null);//创建代表xml声明的节点对象
                xmlDoc.AppendChild(dec);    //给XmlDocument追加节点对象

                // The root holds a Header, a MessageType of Inventory, and one Message per row of
                // dt.
                XmlElement élement0 = xmlDoc.CreateElement("AmazonEnvelope");//创建一个元素

                #region 创建一个Header元素，并将其作为元素的子节点对象
                XmlElement élement0_1 = xmlDoc.CreateElement("Header");


                XmlElement élement0_1_1 = xmlDoc.CreateElement("DocumentVersion");
                élement0_1_1.InnerText = "1.01";



                XmlElement élement0_1_2 = xmlDoc.CreateElement("MerchantIdentifier");
                // The header identifier is whatever id the caller passes in.
                élement0_1_2.InnerText = MerchantID;


                élement0_1.AppendChild(élement0_1_1);
                élement0_1.AppendChild(élement0_1_2);

                élement0.AppendChild(élement0_1);
                #endregion

                #region 创建一个元素，并将其作为元素的子节点对象


                XmlElement élement0_2 = xmlDoc.CreateElement("MessageType");
                élement0_2.InnerText = "Inventory";

                élement0.AppendChild(élement0_2);

                #endregion

                // Resets the shared zero-stock list at the start of each feed, so it only ever
                // holds SKUs from this dt.
                dtSKU = null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];

                    string num = dr["图片库存"].ToString();
                    string sku = dr["条形码"].ToString();
                    string hassku = dr["子产品存在"].ToString();  //防止更改产品的条码
                    string psqd = dr["配送渠道"].ToString(); //配送渠道
                    string dn = dr["商品发货准备时间"].ToString();
                    string old_dn = dr["上次商品发货准备时间"].ToString();

                    XmlElement élement1 = xmlDoc.CreateElement("Message");

                    XmlElement élement1_1 = xmlDoc.CreateElement("MessageID");
                    // MessageID is the row's 1-based position in dt, which matches the dicrowNum
                    // keys built by the callers. Every row gets a Message, even one with an empty
                    // Inventory element, so the numbering never shifts.
                    élement1_1.InnerText = (i + 1).ToString();
                    XmlElement élement2_1_2 = xmlDoc.CreateElement("OperationType");
                    élement2_1_2.InnerText = "Update";


                    élement1.AppendChild(élement1_1);
                    élement1.AppendChild(élement2_1_2);


                    #region 创建一个元素，并将其作为元素的子节点对象
                    XmlElement élement3 = xmlDoc.CreateElement("Inventory");

                    //仅标准包含发货 时再执行更新发货
                    //本土卖家可直接更新
                    if (psqd == "一代" || SysInfo.Version == "1")
                    {
                        if (hassku.ToUpper().Contains("DEFAULT"))
                        {
                            XmlElement élement3_1 = xmlDoc.CreateElement("SKU");
                            élement3_1.InnerText = sku;
                            XmlElement élement3_2 = xmlDoc.CreateElement("Quantity");
                            élement3_2.InnerText = num;
                            élement3.AppendChild(élement3_1);
                            élement3.AppendChild(élement3_2);
                        }
                    }
                    else
                    {
                        // Otherwise the channel text must contain DEFAULT. Stock of exactly "0"
                        // sends quantity 0 and queues the SKU for the availability feed. A value
                        // such as "00" does not match and falls to the next branch.
                        if (psqd.ToUpper().Contains("DEFAULT") && num == "0")
                        {
                            XmlElement élement3_1 = xmlDoc.CreateElement("SKU");
                            élement3_1.InnerText = sku;
                            XmlElement élement3_2 = xmlDoc.CreateElement("Quantity");
                            élement3_2.InnerText = "0";
                            élement3.AppendChild(élement3_1);
                            élement3.AppendChild(élement3_2);
                            if (dtSKU == null)
                                dtSKU = SetSKU();
                            DataRow dataRows = dtSKU.NewRow();
                            dataRows["SKU"] = sku;
                            dtSKU.Rows.Add(dataRows);
                        }
                        else if (psqd.ToUpper().Contains("DEFAULT"))
                        {
                            XmlElement élement3_1 = xmlDoc.CreateElement("SKU");
                            élement3_1.InnerText = sku;
                            XmlElement élement3_2 = xmlDoc.CreateElement("Quantity");
                            élement3_2.InnerText = num;
                            élement3.AppendChild(élement3_1);
                            élement3.AppendChild(élement3_2);

                            if (!string.IsNullOrEmpty(dn))
                            {
                                XmlElement élement3_3 = xmlDoc.CreateElement("FulfillmentLatency");
                                élement3_3.InnerText = dn;
                                élement3.AppendChild(élement3_3);
                            }
                        }
                    }

                    élement1.AppendChild(élement3);
                    #endregion

                    élement0.AppendChild(élement1);

                }

                xmlDoc.AppendChild(élement0);//给xmlDoc(XmlDocument实例对象)追加节点元素
                // SendItem opens this fixed file name for type UpItem, so each batch overwrites
                // the previous batch's feed.
                xmlDoc.Save(filepath+"InventoryReport.xml");//保存xmlDoc实例对象中的数据到xml文件中

            }
            catch (Exception)
            {
                string str= string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "亚马逊", "生成库存更新文本", "GetDataTableFile");

                
                // The exception goes up to SendItem, which logs it and rethrows it.
                throw;

            }
        }

        /// <summary>
        /// 获取提交结果
        /// </summary>
        /// <param name="request2"></param>
        /// <returns></returns>
        private string getFeedSubmissionList(GetFeedSubmissionListRequest request2)
        {
            // Stays "" when the response has no result or no entry with a processing status.
            string FeedsubmissionList = "";
            GetFeedSubmissionListResponse response = service.GetFeedSubmissionList(request2);
            if (response.IsSetGetFeedSubmissionListResult())
            {

                GetFeedSubmissionListResult GetFeedSubmissionListResult = response.GetFeedSubmissionListResult;
                List<FeedSubmissionInfo> feedSubmissionInfoList = GetFeedSubmissionListResult.FeedSubmissionInfo;
                // When there are several entries, the last one that carries a status decides the
                // value.
                foreach (FeedSubmissionInfo feedSubmissionInfo in feedSubmissionInfoList)
                {
                    if (feedSubmissionInfo.IsSetFeedProcessingStatus())
                    {
                        // Only "_DONE_" becomes "done", the value SendItem waits for; any other
                        // status is returned as received.
                        if (feedSubmissionInfo.FeedProcessingStatus == "_DONE_")
                        {
                            FeedsubmissionList = "done";
                        }
                        else
                            FeedsubmissionList = feedSubmissionInfo.FeedProcessingStatus;
                    }
                }
            }
            return FeedsubmissionList;
        }
        /// <summary>
        ///   获取提交结果
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private string getSubmitFeedResult(SubmitFeedRequest request)
        {
            // "" makes SendItem retry; a missing layer anywhere in the response gives "".
            string submitresult = "";
            SubmitFeedResponse response = service.SubmitFeed(request);

            if (response.IsSetSubmitFeedResult())
            {
                SubmitFeedResult SubmitFeedResult = response.SubmitFeedResult;
                if (SubmitFeedResult.IsSetFeedSubmissionInfo())
                {
                    FeedSubmissionInfo feedSubmissionInfo = SubmitFeedResult.FeedSubmissionInfo;
                    if (feedSubmissionInfo.IsSetFeedSubmissionId())
                    {
                        submitresult = feedSubmissionInfo.FeedSubmissionId;
                    }
                }
            }
            return submitresult;
        }

        /// <summary>
        /// Parses the downloaded processing report into result texts, one per MessageID, for
        /// UpdateMode and UpdateModeAvailable.
        /// </summary>
        public static Dictionary<string, string> ReadDataToDs(StreamReader reader)
        {
            String rtnString = "";
            Dictionary<string, string> feedSubmitResult = new Dictionary<string, string>();
            try
            {

                // Reads the whole report before parsing, so the caller can close the file right
                // after this returns.
                rtnString = reader.ReadToEnd();
                XmlDocument xdoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // report.
                xdoc.XmlResolver = null;

                xdoc.LoadXml(rtnString);

                XmlNodeList nodeList = xdoc.GetElementsByTagName("Result");
                // Each Result node becomes one entry keyed by MessageID. A missing MessageID gives
                // the key "", and texts for a repeated key are joined with ";".
                foreach (XmlNode xNode in nodeList)
                {


                    String MessageID = "", ResultMessageCode = "", ResultDescription = "", SKU = "";
                    if (xNode.SelectSingleNode("MessageID") != null)
                    {
                        MessageID = xNode.SelectSingleNode("MessageID").InnerText;
                    }
                    if (xNode.SelectSingleNode("ResultMessageCode") != null)
                    {
                        ResultMessageCode = xNode.SelectSingleNode("ResultMessageCode").InnerText;
                    }
                    if (xNode.SelectSingleNode("ResultDescription") != null)
                    {
                        ResultDescription = xNode.SelectSingleNode("ResultDescription").InnerText;
                    }
                    if (xNode.SelectSingleNode("AdditionalInfo") != null)
                    {
                        XmlElement xe = (XmlElement)xNode.SelectSingleNode("AdditionalInfo");
                        if (xe.SelectSingleNode("SKU") != null)
                        {
                            SKU = xe.SelectSingleNode("SKU").InnerText;
                        }
                    }
                    // Example: code C, SKU S and description D give "错误代码：C,条形码：S,D".
                    string resultText = "错误代码：" + ResultMessageCode + ",条形码：" + SKU + "," + ResultDescription;
                    if (feedSubmitResult.ContainsKey(MessageID))
                        feedSubmitResult[MessageID] += ";" + resultText;
                    else
                        feedSubmitResult.Add(MessageID, resultText);

                }


            }

            catch (Exception)
            {
                // Parse errors reach SendItem unchanged, where they are logged and rethrown.
                throw;

            }
            return feedSubmitResult;
        }
        #endregion
        #region 实现上下架接口

        /// <summary>
        /// 单条上传
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string res = "";
            errMsg = "";

            // dr is ignored. The call ends in UpItem, which shows a message box and reports the
            // action as unsupported through errMsg and the return value.
            res = UpItem("", "", out errMsg);
            return res;
        }


        /// <summary>
        /// 单条下架
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string res = "";
            errMsg = "";
            // dr is ignored. DownItem shows a message box and returns the unsupported text, which
            // also lands in errMsg.
            res = DownItem("", out errMsg);
            return res;
        }

        /// <summary>
        /// 批量更新数量
        /// </summary>
        /// <param name="ds">系统更新出来的dataset</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns></returns>
        /// 
        public override string UpSku_Piliang(DataSet ds, out string errMsg)
        {
            errMsg = "";
            // The return value stays "执行完毕" even on failure; only errMsg shows that an exception
            // stopped the run.
            string res = "执行完毕";
            // Unlike UpdateUpDownInfo, this method does not call ItemInit, so the credential
            // fields hold whatever ItemInit last stored.
            FileIO.CreateFilePath(filepath);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    DataTable dt = ds.Tables[0];
                    DataTable productItem = new DataTable();
                    Dictionary<string, Int32> dicrowNum = new Dictionary<string, Int32>();
                    Dictionary<string, Int32> dicrowNum_Available = new Dictionary<string, Int32>();
                    productItem = dt.Clone();

                    for (int i = dt.Rows.Count, j = 0; j < i; j++)
                    {
                        // Only rows whose 选择 value reads "True" are considered; other rows get no
                        // result and no batch slot.
                        if (dt.Rows[j]["选择"].ToString() == "True")
                        {
                            string num = dt.Rows[j]["图片库存"].ToString();
                            string sku = dt.Rows[j]["条形码"].ToString();
                            string hassku = dt.Rows[j]["子产品存在"].ToString();
                            string psqd = dt.Rows[j]["配送渠道"].ToString();
                            string dn = dt.Rows[j]["商品发货准备时间"].ToString();
                            dt.Rows[j]["上次更新数量"] = num;  //将此数量保存到DataT中	
                            dt.Rows[j]["上次商品发货准备时间"] = dn;
                            DataRow datarow = productItem.NewRow();
                            // An empty stock value is reported on the row and kept out of the
                            // batch. The 上次 columns have already been overwritten at that point.
                            if (!string.IsNullOrEmpty(num))
                            {
                                datarow["图片库存"] = num;

                                datarow["条形码"] = sku;
                                datarow["子产品存在"] = hassku;
                                datarow["配送渠道"] = psqd;
                                datarow["商品发货准备时间"] = dn;
                                datarow["上次商品发货准备时间"] = dn;
                                if (string.IsNullOrEmpty(psqd))
                                {
                                    dt.Rows[j]["操作结果"] = "[产品在平台可能已不存在]或[网店产品信息未更新,请重新下载商品]";
                                }
                                else
                                {
                                    productItem.Rows.Add(datarow);
                                    dicrowNum.Add(productItem.Rows.Count.ToString(), j);
                                }
                            }
                            else
                            {
                                dt.Rows[j]["操作结果"] = "图片库存不能为空!";
                            }

                        }
                        // The flush check runs for every row, selected or not, so an unselected
                        // last row still sends whatever is queued.
                        int count = productItem.Rows.Count;
                        if (count != 0 && (count % 1000 == 0 || ((j + 1) == i)))
                        {
                            Dictionary<string, string> dicResult = new Dictionary<string, string>();
                            dicResult = SendItem(productItem, "UpItem");
                            UpdateMode(dt, dicResult, dicrowNum);
                            if (dtSKU != null && dtSKU.Rows.Count > 0)
                            {
                                dicResult.Clear();
                                dicResult = SendItem(dtSKU, "Available");
                                MapAvailableRows(dt, dicrowNum, dicrowNum_Available);
                                UpdateModeAvailable(dt, dicResult, dicrowNum_Available);
                                dicrowNum_Available.Clear();
                                dtSKU.Clear();
                            }
                            productItem.Clear();
                            dicrowNum.Clear();
                        }
                    }
                }
                catch (Exception e)
                {
                    errMsg = e.Message;
                    return res;

                }
            }
            return res;
        }

        /// <summary>
        /// 批量更新sku
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg">错误信息</param>
        /// <returns></returns>
        public string UpItemSku(DataRow dr, out string errMsg)
        { errMsg = ""; return ""; }

        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            errMsg = "更新库存不支持";
            // Shows a modal message box and returns the unsupported text; no request is sent.
            MessageBox.Show("更新宝贝不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "更新库存不支持";
        }

        /// <summary>
        /// 上架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            errMsg = "上架功能不支持";
            MessageBox.Show("上架功能不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "上架功能不支持";
        }

        /// <summary>
        /// 下架商品
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string DownItem(string num_iid, out string errMsg)
        {
            errMsg = "下架功能不支持";
            MessageBox.Show("下架功能不支持！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "下架功能不支持";
        }

        #endregion

        #region 更新数据
        /// <summary>
        /// 更新数据：销售状态，更新数量，子产品状态
        /// </summary>
        /// <param name="productItem">上下架产品表</param>
        /// <param name="dic">操作结果集合</param>
        /// <param name="rowNumDic">数据行数字典</param>
        public void UpdateMode(DataTable productItem, Dictionary<string, string> dic, Dictionary<string, Int32> rowNumDic)
        {
            // Each key is a MessageID and each value a source row index. A MessageID listed in the
            // report gets the report text. Any other counts as success, with the zero-stock
            // wording when 图片库存 is "0". Example: map "3"→42 with a report holding only "7" gives
            // row 42 "更新成功".
            foreach (KeyValuePair<string, Int32> kvp in rowNumDic)
            {
                string msgID = kvp.Key;
                Int32 rowNum = kvp.Value;
                if (dic.ContainsKey(msgID))
                {
                    productItem.Rows[rowNum]["操作结果"] = dic[msgID];
                }
                else
                {
                    string result = "更新成功";
                    if (productItem.Rows[rowNum]["图片库存"].ToString() == "0")
                        result = "更新成功,库存为0默认下架!";
                    productItem.Rows[rowNum]["操作结果"] = result;
                }
            }
        }
        /// <summary>
        /// 更新可售状态
        /// </summary>
        /// <param name="productItem">上下架产品表</param>
        /// <param name="dic">操作结果集合</param>
        /// <param name="rowNumDic">数据行数字典</param>
        /// <summary>
        /// dtSKU lists this batch's zero-stock DEFAULT rows in feed order, so each of its MessageIDs is
        /// matched to the next such queued row of rowNumDic.
        /// </summary>
        private static void MapAvailableRows(DataTable dt, Dictionary<string, Int32> rowNumDic, Dictionary<string, Int32> availableDic)
        {
            // The batch row indexes are taken in the order Values yields them.
            List<Int32> batchRows = new List<Int32>(rowNumDic.Values);
            int p = 0;
            // dtSKU and the batch rows come from the same batch in the same order, so one forward
            // pass is enough and p only moves ahead.
            for (int k = 0; k < dtSKU.Rows.Count; k++)
            {
                // Skips batch rows that are not at stock "0", or whose barcode differs from this
                // SKU.
                while (p < batchRows.Count && (dt.Rows[batchRows[p]]["图片库存"].ToString() != "0"
                    || dt.Rows[batchRows[p]]["条形码"].ToString() != dtSKU.Rows[k]["SKU"].ToString()))
                    p++;
                // A SKU with no matching batch row gets no entry, and its report line is dropped.
                // Example: batch rows 4, 7, 9, where rows 7 and 9 are at stock "0" with barcodes A
                // and B, and dtSKU holds A, B, give "1"→7 and "2"→9.
                if (p < batchRows.Count)
                    availableDic.Add((k + 1).ToString(), batchRows[p++]);
            }
        }
        public void UpdateModeAvailable(DataTable productItem, Dictionary<string, string> dic, Dictionary<string, Int32> rowNumDic)
        {
            // result starts empty and keeps its value across loop iterations.
            string result = string.Empty;
            string hyResutl = string.Empty;
            foreach (KeyValuePair<string, Int32> kvp in rowNumDic)
            {
                string msgID = kvp.Key;
                Int32 rowNum = kvp.Value;
                // Appends to the text UpdateMode already wrote, joined with ":".
                hyResutl = productItem.Rows[rowNum]["操作结果"].ToString();
                if (dic.ContainsKey(msgID))
                {
                    productItem.Rows[rowNum]["操作结果"] = hyResutl + ":" + dic[msgID];
                }
                else
                {
                    // Every row mapped by MapAvailableRows is at stock "0", so this branch writes
                    // 停购成功!. The combined text then reads, for example, "更新成功,库存为0默认下架!:停购成功!".
                    if (productItem.Rows[rowNum]["图片库存"].ToString() == "0")
                        result = "停购成功!";
                    productItem.Rows[rowNum]["操作结果"] = hyResutl + ":" + result;
                }
            }
        }
        #endregion


        /// <summary>
        /// 生成库存更新文本(可售时间)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static void GetDataTableFileAvailable(DataTable dt, string MerchantID, string filepath)
        {
            try
            {

                XmlDocument xmlDoc = null;    //声明一个XmlDocument实例对象
                XmlNode dec = null;          //声明代表xml声明的节点对象xml
                xmlDoc = new XmlDocument();   //实例化XmlDocument
                dec = xmlDoc.CreateXmlDeclaration("1.0", "GBK", null);//创建代表xml声明的节点对象
                xmlDoc.AppendChild(dec);    //给XmlDocument追加节点对象

                XmlElement élement0 = xmlDoc.CreateElement("AmazonEnvelope");//创建一个元素

                #region 创建一个Header元素，并将其作为元素的子节点对象
                XmlElement élement0_1 = xmlDoc.CreateElement("Header");


                XmlElement élement0_1_1 = xmlDoc.CreateElement("DocumentVersion");
                élement0_1_1.InnerText = "1.01";



                XmlElement élement0_1_2 = xmlDoc.CreateElement("MerchantIdentifier");
                élement0_1_2.InnerText = MerchantID;


                élement0_1.AppendChild(élement0_1_1);
                élement0_1.AppendChild(élement0_1_2);

                élement0.AppendChild(élement0_1);
                #endregion

                #region 创建一个元素，并将其作为元素的子节点对象


                XmlElement élement0_2 = xmlDoc.CreateElement("MessageType");
                élement0_2.InnerText = "Inventory";

                élement0.AppendChild(élement0_2);

                #endregion

                // One Message per queued SKU with MessageID i + 1, which MapAvailableRows
                // reproduces as k + 1. It carries Available false and no quantity.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    string sku = dr["SKU"].ToString();


                    XmlElement élement1 = xmlDoc.CreateElement("Message");

                    XmlElement élement1_1 = xmlDoc.CreateElement("MessageID");
                    élement1_1.InnerText = (i + 1).ToString();
                    XmlElement élement2_1_2 = xmlDoc.CreateElement("OperationType");
                    élement2_1_2.InnerText = "Update";


                    élement1.AppendChild(élement1_1);
                    élement1.AppendChild(élement2_1_2);


                    #region 创建一个元素，并将其作为元素的子节点对象
                    XmlElement élement3 = xmlDoc.CreateElement("Inventory");

                    XmlElement élement3_1 = xmlDoc.CreateElement("SKU");
                    élement3_1.InnerText = sku;
                    
                    XmlElement élement3_2 = xmlDoc.CreateElement("Available");
                    élement3_2.InnerText = "false";

                    élement3.AppendChild(élement3_1);
                    élement3.AppendChild(élement3_2);

                    élement1.AppendChild(élement3);
                    #endregion

                    élement0.AppendChild(élement1);

                }

                xmlDoc.AppendChild(élement0);//给xmlDoc(XmlDocument实例对象)追加节点元素
                // SendItem opens this fixed file name for type Available.
                xmlDoc.Save(filepath+"InventoryReportAvailable.xml");//保存xmlDoc实例对象中的数据到xml文件中

            }
            catch (Exception)
            {
                string str = string.Format("平台类型：{0} 操作类型：{1} 调用方法：{2} 失败\n", "亚马逊", "生成库存更新文本", "GetDataTableFileAvailable");

                throw;
            }
        }

        /// <summary>
        /// Builds the one-column schema that GetDataTableFile fills and GetDataTableFileAvailable
        /// reads.
        /// </summary>
        public static DataTable SetSKU()
        {
            DataTable SKUDT = new DataTable("SKUTable");
            DataColumn SKUDC = new DataColumn("SKU", Type.GetType("System.String"));

            SKUDT.Columns.Add(SKUDC);

            return SKUDT;
        }

        /// <summary>
        /// Assigned anew by each SendItem call; getSubmitFeedResult and getFeedSubmissionList read
        /// it, so they only work after SendItem has set it.
        /// </summary>
        MarketplaceWebService.MarketplaceWebService service = null;
        DataTable dt = new DataTable();
        /// <summary>
        /// Filled by ItemInit from the plugin parameters; null when the key is absent.
        /// </summary>
        string AWSAccessKeyId;
        string AWSSecretAccessKey;
        string SellerId;
        string MarketplaceId;
        /// <summary>
        /// Static, so one table is shared by every instance. GetDataTableFile writes it, the flush
        /// code, MapAvailableRows and the availability builder read it, and it is cleared after
        /// each batch.
        /// </summary>
        static DataTable dtSKU = null;
    }
}
