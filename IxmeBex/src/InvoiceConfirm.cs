/*
 * Confirms invoices for the checked order rows of a DataSet through the Marketplace Web Service
 * feed API, and writes each row's outcome back into the table. UpInvoiceConfirm loads the account
 * credentials through InvoiceConfirmInit, then copies the checked rows into pages of at most 1000
 * and hands each page to SendItem. SendItem writes the page as an XML envelope with
 * GetDataTableFile, submits it, polls its status, downloads the processing report and turns it
 * into a MessageID-to-error map with ReadDataToDs. UpdateMode carries that map back to the
 * original rows through a MessageID-to-row-index dictionary. The credential fields, the service
 * client and the AccessKey flag are instance state shared by these steps, so InvoiceConfirmInit
 * must run before SendItem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using DortaRo;
using DortaRo.Common;
using System.Threading;
using MarketplaceWebService;
using MarketplaceWebService.Model;
using MarketplaceWebServiceConfig = MarketplaceWebService.MarketplaceWebServiceConfig;

namespace IxmeBex
{
    public class InvoiceConfirm : EdbDataCheck
    {
        /// <summary>
        /// These four are filled by InvoiceConfirmInit from the account row, and TryGetValue leaves
        /// a field null when its key is absent.
        /// </summary>
        private string AWSAccessKeyId;
        private string AWSSecretAccessKey;
        private string SellerId;
        private string MarketplaceId;

        /// <summary>
        /// A new client is created in each SendItem call and then used by getSubmitFeedResult and
        /// getFeedSubmissionList, so those two must not run before SendItem has built it.
        /// </summary>
        MarketplaceWebService.MarketplaceWebService service=null;

        Init init = new Init();  //调用init类获得账号的数据
        int retrytimes = 5;//获得报告的次数
        /// <summary>
        /// Only getSubmitFeedResult sets this, to false, when the service reports an unknown key
        /// id. Nothing in this class sets it back, so once it is false every later page of this
        /// instance stops at once.
        /// </summary>
        bool AccessKey = true;   //判断验证的状态
        /// <summary>
        /// 发票确认初始化
        /// </summary>
        /// <param name="dr">账号数据</param>
        /// <param name="runbatch">批次</param>
        /// <returns>关键账号数据</returns>
        public Dictionary<string, string> InvoiceConfirmInit(DataRow dr, string runbatch)
        {
            //表示参数集合
            base.Set(dr, "发票确认", runbatch);

            // The full parameter set is returned, but only four entries are kept in fields;
            // MarketplaceId is read from the MarketplaceId.Id.1 key.
            Dictionary<string, string> req_params = Init.InitItemList(dr);
            req_params.TryGetValue("AWSAccessKeyId", out AWSAccessKeyId);
            req_params.TryGetValue("AWSSecretAccessKey", out AWSSecretAccessKey);
            req_params.TryGetValue("SellerId", out SellerId);
            req_params.TryGetValue("MarketplaceId.Id.1", out MarketplaceId);
            return req_params;
        }

        /// <summary>
        /// 发票确认上传处理
        /// </summary>
        /// <param name="dr">账号数据</param>
        /// <param name="upData">表格数据</param>
        /// <param name="runbatch">序列号</param>
        /// <returns>返回表格数据</returns>
        public DataSet UpInvoiceConfirm(DataRow dr, DataSet upData, string runbatch, out string filepath1,out string errmsg)
        {
            //返回错误
            errmsg = "";
            filepath1 = string.Empty;
            //每上传订单分页
            int intCount = 1;
            // intCount is the page total shown in progress text, and pageCount is the 1-based
            // number of the page being sent.
            int pageCount = 1;

            // Credentials are reloaded on every call, so one instance can serve different account
            // rows in turn.
            InvoiceConfirmInit(dr, runbatch);
            FileIO.CreateFilePath(filepath);
            // With no table or no rows, nothing is sent and upData comes back unchanged.
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                try
                {
                    DataTable orgDt = upData.Tables[0];
                    DataTable dt = new DataTable();
                    Dictionary <string, int>  rowNumDic = new Dictionary<string, int>();
                    // Clone copies only the schema, so dt starts empty but has the same columns,
                    // including 外部平台单号 and 发票发送日期.
                    dt = orgDt.Clone();
                    int OrgCount = orgDt.Rows.Count;
                    // This is the ceiling of all rows over 1000, counted before the 选择 filter:
                    // 2500 rows give (2500+999)/1000 = 3 pages even if fewer rows are checked.
                    intCount =( OrgCount + 1000 - 1) / 1000;
                    for (int i = 0; i < OrgCount ; i++)
                    {
                        //表格数据是否选中
                        if (orgDt.Rows[i]["选择"].ToString() == "True")
                        {
                            //取外部平台单号
                            string XMLDataStrTest = orgDt.Rows[i]["外部平台单号"].ToString();
                            // The s format gives yyyy-MM-ddTHH:mm:ss in local time, and a fixed
                            // +08:00 offset is appended to it.
                            string sentDate = string.Format("{0:s}", System.DateTime.Now) + "+08:00";
                            DataRow row = dt.NewRow();
                            row["外部平台单号"] = XMLDataStrTest;
                            row["发票发送日期"] = sentDate;
                            dt.Rows.Add(row);
                            // The key is the row's 1-based position in the current page, the same
                            // number GetDataTableFile writes as MessageID, so report entries keyed
                            // by MessageID lead back to row i of orgDt.
                            rowNumDic.Add(dt.Rows.Count.ToString(), i);
                        }
                        int valueCount = dt.Rows.Count;
                        // A page is sent when it reaches 1000 rows or when the last source row has
                        // been seen; with 2500 checked rows this fires at 1000, at 2000 and at the
                        // end with 500. The valueCount check skips sending when no row has been
                        // picked since the last page.
                        if (valueCount != 0 && ((valueCount % 1000 == 0) || (i + 1 == OrgCount)))
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            // The total in this message counts only the checked rows, while
                            // intCount counts all of them.
                            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("开始构造   第{0}页订单报文,共{1}页,每页1000条,共{2}条", pageCount, intCount, upData.Tables[0].Compute("Count([选择])", " 选择='True'")), "发票确认", "发票确认", "", "");
                            dic = SendItem(dt, "InvoiceConfirm");

                            // An unknown key stops the whole run, and the rows of this page and
                            // all later pages keep their 操作结果 unchanged.
                            if (!AccessKey)
                            {
                                return upData;
                            }
                            // A null map means the page never got a parsed report (submit,
                            // polling, download or parsing failed), so every row of the page is
                            // marked as failed.
                            if (dic == null)
                            {
                                foreach (int x in rowNumDic.Values)
                                {
                                    orgDt.Rows[x]["操作结果"] = "确认发票失败";
                                }
                            }
                            else
                            {
                                UpdateMode(orgDt, dic, rowNumDic);
                            }
                            // Clearing both restarts numbering at 1 for the next page, which
                            // matches the MessageIDs that restart in each newly written file.
                            dt.Clear();
                            rowNumDic.Clear();
                            pageCount++;
                        }
                    }
                }
                catch
                {
                    // Any exception, such as a missing column, ends processing; results already
                    // written into orgDt for earlier pages stay in upData.
                    return upData;
                }
            }
            return upData;
        }

        #region 相关方法处理

        /// <summary>
        /// 发票确认报告生成文件
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private Dictionary<string, string> SendItem(DataTable dt, string type)
        {
            //存储返回的错误信息
            string filepahtName = string.Empty;
            string returnName = string.Empty;
            string submitNo = string.Empty;
            string resultName = string.Empty;
            // dic stays null unless a report is downloaded and parsed, and null is the caller's
            // signal that the page failed.
            Dictionary<string, string> dic = null;
            try
            {
                // Only this type generates the XML and sets the file names used below.
                if (type == "InvoiceConfirm")
                {
                    GetDataTableFile(dt, MarketplaceId, filepath);  //生成XML文档
                    filepahtName = "InvoiceConfirmationReport.xml";
                    returnName = "InvoiceConfirmation_Order";
                    resultName = "InvoiceConfirmationResult_Order.txt";
                }
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "构造完成   开始上传报文", "发票确认", "发票确认", "", "");
                string submitno = "";   //提交反馈编码
                string tempStr = "";  //主要存储获得报告状态
                MarketplaceWebServiceConfig config = new MarketplaceWebServiceConfig();
                config.ServiceURL = JsonRestClient.ServiceURL;

                // The client is built from the credential fields set by InvoiceConfirmInit and the
                // host given in JsonRestClient.ServiceURL.
                service =new MarketplaceWebService.MarketplaceWebServiceClient(
                    AWSAccessKeyId,
                    AWSSecretAccessKey,
                    "centaur",
                    "2.0",
                    config);
                FileStream fs = File.Open(filepath + filepahtName, FileMode.Open, FileAccess.Read);
                SubmitFeedRequest request = new SubmitFeedRequest();
                request.Merchant = SellerId;
                request.MarketplaceIdList = new IdList { Id = new List<string>() { MarketplaceId } };
                request.FeedContent = fs;
                // Computing the MD5 reads the stream, so its position is set back to 0 before the
                // request is sent; otherwise the body would start at the end of the file.
                request.ContentMD5 =
                    MarketplaceWebService.MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);
                request.FeedContent.Position = 0;
                request.FeedType = "_POST_INVOICE_CONFIRMATION_DATA_";
                int it = 0;
                // Up to retrytimes (5) attempts are made, 50 s apart, about four minutes at worst.
                // A rejected key ends the page at once with no result.
                while (submitno == "" && it < retrytimes)
                {
                    //获取SubmitFeedResult数据 ##---发送提交请求---##
                    submitno = getSubmitFeedResult(request);
                    Log.WriteLogs("", "", "获取getSubmitFeedResult数据 ", "Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回发票确认请求报告编号:" + submitno, (filepath + returnName), false);
                    if (submitno == "" && !AccessKey)
                    {
                        return dic;
                    }
                    if (submitno == "")
                    {
                        it++;
                        Thread.Sleep(50000);
                    }
                }
                fs.Close();
                // If five attempts bring no id, the page ends with a null result.
                if (submitno == "")
                {
                    return dic;
                }

                GetFeedSubmissionListRequest request2 = new GetFeedSubmissionListRequest();
                request2.Merchant = SellerId;
                request2.FeedSubmissionIdList = new IdList { Id = new List<string>() { submitno } };
                request2.MaxCount = 100;
                it = 0;
                // Status is polled up to 10 times with 50 s pauses, so a slow submission can take
                // over eight minutes (10 × 50 s = 500 s) before the page is given up.
                while (tempStr != "done" && it < 10)
                {
                    //获取FeedSubmissionListResult数据
                    tempStr = getFeedSubmissionList(request2);
                    Log.WriteLogs("", "", "获取getFeedSubmissionList数据 ", "Merchant:" + SellerId + " FeedSubmissionIdList:" + submitno + " 返回报告返回状态值:" + tempStr, (filepath + returnName), false);
                    if (tempStr != "done")
                    {
                        it++;
                        downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("正在处理   处理状态：{0} 请耐心等待50s(亚马逊接口访问限制)", tempStr), "发票确认", "发票确认", "", "");
                        //亚马逊接口访问有限制，是每分钟2次
                        Thread.Sleep(50000);
                    }
                }
                // If processing never reaches done, dic stays null and the rows of the page are
                // marked as failed.
                if (tempStr == "done")
                {
                    //获取SubmitFeedResult数据
                    FileStream stream = File.Open(filepath + submitno + resultName, FileMode.Create, FileAccess.ReadWrite);
                    var request3 = new GetFeedSubmissionResultRequest();
                    request3.Merchant = SellerId;
                    request3.FeedSubmissionId = submitno;
                    request3.FeedSubmissionResult = stream;
                    var response = service.GetFeedSubmissionResult(request3);
                    //获取ResultData数据
                    request3.FeedSubmissionResult.Close();
                    FileStream stream2 = File.Open(filepath + submitno + resultName, FileMode.Open, FileAccess.Read);
                    var responseResult = new StreamReader(stream2);
                    // Only messages listed in the report end up in dic, and UpdateMode treats
                    // every other row of the page as confirmed.
                    dic = ReadDataToDs(responseResult);
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("处理完成   处理状态：{0}", tempStr), "发票确认", "发票确认", "", "");
                    stream2.Close();
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here, and dic is returned as filled so far,
                // usually null.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\" + "亚马逊上传库存文件bug.log", false);
            }
            return dic;
        }

        /// <summary>
        /// 生成发票确认报告XML文档
        /// </summary>
        /// <param name="dt">订单数据表</param>
        /// <param name="MerchantID">卖家ID</param>
        /// <param name="filepath">XML文件所在目录</param>
        private void GetDataTableFile(DataTable dt, string MerchantID, string filepath)
        {
            // This writes one Message per row of dt, with MessageID counting from 1 in row order,
            // and saves it as InvoiceConfirmationReport.xml in filepath, replacing the previous
            // page's file; SendItem then opens the same name.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();  //实例化一个XML文档对象
                //添加XML文档声明
                XmlNode xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

                xmlDoc.AppendChild(xmldecl);

                //向XML文档中添加一个根元素 验证文件
                XmlElement xmlEnv = xmlDoc.CreateElement("AmazonEnvelope");
                xmlEnv.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // CreateAttribute with the xsi prefix and that namespace produces
                // xsi:noNamespaceSchemaLocation on the envelope.
                XmlAttribute xmlAtr = xmlDoc.CreateAttribute("xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
                xmlAtr.Value = "amzn-envelope.xsd";
                xmlEnv.SetAttributeNode(xmlAtr);

                //添加主体Header
                XmlElement xmlHeader = xmlDoc.CreateElement("Header");
                XmlElement xmlVer = xmlDoc.CreateElement("DocumentVersion");
                xmlVer.InnerText = "1.01";
                XmlElement xmlMID = xmlDoc.CreateElement("MerchantIdentifier");
                // The header text comes from the second argument, and SendItem passes
                // MarketplaceId here.
                xmlMID.InnerText = MerchantID;
                //在根节点下添加一个子节点
                xmlHeader.AppendChild(xmlVer);
                xmlHeader.AppendChild(xmlMID);
                xmlEnv.AppendChild(xmlHeader);

                //添加MessageType
                XmlElement xmlMT = xmlDoc.CreateElement("MessageType");
                xmlMT.InnerText = "InvoiceConfirmation";
                xmlEnv.AppendChild(xmlMT);


                //添加操作节点和上传订单节点
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    string XMLDataStrTest = dr["外部平台单号"].ToString();
                    string sentDate = dr["发票发送日期"].ToString();
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("单号{0}共{1}/{2}条",XMLDataStrTest,i +1,dt.Rows.Count), "发票确认", "发票确认", "", "");


                    XmlElement xmlMes = xmlDoc.CreateElement("Message");       /** 创建节点 **/
                    XmlElement xmlMesID = xmlDoc.CreateElement("MessageID");
                    // This number must match the rowNumDic key built in UpInvoiceConfirm for the
                    // same row; both are the row's 1-based index in dt.
                    xmlMesID.InnerText = (i + 1).ToString();
                    //操作类型设置为Update
                    XmlElement xmlOpe = xmlDoc.CreateElement("OperationType");
                    xmlOpe.InnerText = "Update";
                    xmlMes.AppendChild(xmlMesID);
                    xmlMes.AppendChild(xmlOpe);

                    //亚马逊语句处理
                    XmlElement xmlTra = xmlDoc.CreateElement("InvoiceConfirmation");
                    XmlElement xmlReq = xmlDoc.CreateElement("AmazonOrderID");
                    xmlReq.InnerText = XMLDataStrTest;
                    XmlElement xmlSentDate = xmlDoc.CreateElement("InvoiceSentDate");
                    xmlSentDate.InnerText = sentDate;
                    xmlTra.AppendChild(xmlReq);
                    xmlTra.AppendChild(xmlSentDate);
                    xmlMes.AppendChild(xmlTra);

                    //添加元素
                    xmlEnv.AppendChild(xmlMes);
                }
                // The envelope is attached only after all messages are built, and the XML
                // declaration stays first because it was appended earlier.
                xmlDoc.AppendChild(xmlEnv);
                xmlDoc.Save(filepath + "InvoiceConfirmationReport.xml");
            }
            catch (Exception ex)
            {
                string mess = string.Format("平台类型：{0}", "亚马逊") + " " + string.Format("操作类型：{0}", "生成发票确认文本") + " " + string.Format("调用方法：{0}", "GetDataTableFile") + " " + "失败" + "\n";
                // The exception is rethrown, so SendItem's catch logs it and returns null for the
                // page.
                throw;
            }
        }

        /// <summary>
        /// 模式2返回结果操作**包含错误描述信息
        /// </summary>
        /// <param name="productItem">数据表</param>
        /// <param name="dic">错误集合</param>
        /// <param name="rowNumDic">行数和检查结果</param>
        public void UpdateMode(DataTable productItem, Dictionary<string, string> dic, Dictionary<string, int> rowNumDic)
        {
            // dic must not be null here. A MessageID found in dic stores its error text as the
            // row's result; a MessageID not found counts as success and stamps today's date, as
            // yyyy-MM-dd, into 发票发送日期.
            foreach (KeyValuePair<string, int> dicPairs in rowNumDic)
            {
                string messageID = dicPairs.Key;
                int x = dicPairs.Value;
                if (dic.ContainsKey(messageID))
                {
                    productItem.Rows[x]["操作结果"] = dic[messageID];
                }
                else 
                {
                    string successSTR = "确认发票成功";
                    productItem.Rows[x]["发票发送日期"] = System.DateTime.Now.ToString("yyyy-MM-dd");
                    productItem.Rows[x]["操作结果"] = successSTR;
                }
            }
        }

        /// <summary>
        /// 模式2返回结果操作**不包含错误描述信息
        /// </summary>
        /// <param name="productItem">数据表</param>
        /// <param name="dic">错误集合</param>
        /// <param name="rowNumDic">行数和检查结果</param>
        public void UpdateModeAvailable(DataTable productItem, Dictionary<string, string> dic, Dictionary<string, int> rowNumDic)
        {
            string errorMessage = string.Empty;
            string oldresult = string.Empty;
            // This appends to the row's current 操作结果 after a colon: the report text when the
            // MessageID is in dic, otherwise errorMessage, which stays empty here. For example, a
            // result A with report text E becomes A:E.
            foreach (KeyValuePair<string, int> dicPairs in rowNumDic)
            {
                string messageID = dicPairs.Key;
                int x = dicPairs.Value;
                oldresult = productItem.Rows[x]["操作结果"].ToString();
                //处理返回结果信息
                if (dic.ContainsKey(messageID))
                {
                    productItem.Rows[x]["操作结果"] = oldresult+":"+dic[messageID];
                }
                else 
                {
                    productItem.Rows[x]["操作结果"] = oldresult + ":" + errorMessage;
                }
            }
        }

        /// <summary>
        /// 返回报告的数据 这个方法运行时长最长 
        /// </summary>
        /// <param name="request2">数据</param>
        /// <returns>报告返回的状态标记</returns>
        private string getFeedSubmissionList(GetFeedSubmissionListRequest request2)
        {
            string marks = "";
            // This call has no try, so a failure propagates to SendItem's catch and ends the page
            // with a null result.
            GetFeedSubmissionListResponse response = service.GetFeedSubmissionList(request2);
            if (response.IsSetGetFeedSubmissionListResult())
            {
                GetFeedSubmissionListResult getFeedSubmissionListResult = response.GetFeedSubmissionListResult;
                List<FeedSubmissionInfo> feedSubmissionInfoList = getFeedSubmissionListResult.FeedSubmissionInfo;

                // Each entry overwrites marks, so with several entries the last one that has a
                // status decides. _DONE_ maps to done, any other status is returned as it is, and
                // no status gives an empty string, which keeps the polling loop going.
                foreach (FeedSubmissionInfo feedSubmissionInfo in feedSubmissionInfoList)
                {
                    if (feedSubmissionInfo.IsSetFeedProcessingStatus())
                    {
                        if (feedSubmissionInfo.FeedProcessingStatus == "_DONE_")
                        {
                            marks = "done";
                        }
                        else
                            marks = feedSubmissionInfo.FeedProcessingStatus;
                    }
                }
            }
            return marks;
        }

        /// <summary>
        /// 发送并获取提交编码
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private string getSubmitFeedResult(SubmitFeedRequest request)
        {
            string submitFeedID = "";
            // An empty string comes back whenever no submission id is returned, and SendItem
            // treats that as a reason to retry.
            try
            {
                SubmitFeedResponse response = service.SubmitFeed(request);
                if (response.IsSetSubmitFeedResult())
                {
                    SubmitFeedResult submitFeedResult = response.SubmitFeedResult;

                    if (submitFeedResult.IsSetFeedSubmissionInfo())
                    {
                        FeedSubmissionInfo feedSubmissionInfo = submitFeedResult.FeedSubmissionInfo;

                        if (feedSubmissionInfo.IsSetFeedSubmissionId())
                        {
                            submitFeedID = feedSubmissionInfo.FeedSubmissionId;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only this message text sets AccessKey to false; every other failure is swallowed
                // and left to the retry loop.
                if (ex.Message.ToString().Contains(" Key Id you provided does not exist"))
                {
                    AccessKey = false;
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, "授权码填写错误 请检查appkey！", "发票确认", "发票确认", "", "");
                }
            }

            return submitFeedID;
        }

        /// <summary>
        /// 读取返回文件并且把数据转化成字典
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ReadDataToDs(StreamReader reader)
        {
            string responseResult = "";
            Dictionary<string, string> dicReturn = new Dictionary<string, string>();
            try
            {
                responseResult = reader.ReadToEnd();

                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps LoadXml from fetching any external DTD or entity that the
                // text refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(responseResult);
                //提取服务器返回数据
                XmlNodeList nodelist;
                // Every Result element anywhere in the document is read, whatever its parent.
                nodelist = xmlDoc.GetElementsByTagName("Result");
                string messageID;
                string resultMessageCode;
                string resultDescription;
                string sku;
                foreach (XmlNode xn in nodelist)
                {
                    messageID = "";
                    resultMessageCode = "";
                    resultDescription = "";
                    sku = "";
                    // A missing child element leaves its value empty, so a Result without a
                    // MessageID is filed under the empty key.
                    if (xn.SelectSingleNode("MessageID") != null)
                    {
                        messageID = xn.SelectSingleNode("MessageID").InnerText;
                    }
                    if (xn.SelectSingleNode("ResultMessageCode") != null)
                    {
                        resultMessageCode = xn.SelectSingleNode("ResultMessageCode").InnerText;
                    }
                    if (xn.SelectSingleNode("ResultDescription") != null)
                    {
                        resultDescription = xn.SelectSingleNode("ResultDescription").InnerText;
                    }
                    if (xn.SelectSingleNode("AdditionalInfo") != null)
                    {
                        XmlElement xe = (XmlElement)xn.SelectSingleNode("AdditionalInfo");
                        if (xe.SelectSingleNode("SKU") != null)
                        {
                            sku = xe.SelectSingleNode("SKU").InnerText;
                        }
                    }
                    // A repeated MessageID appends its text to the existing entry.
                    string text = "错误代码：" + resultMessageCode + "," + resultDescription;
                    if (dicReturn.ContainsKey(messageID))
                    {
                        dicReturn[messageID] += ";" + text;
                    }
                    else
                    {
                        dicReturn.Add(messageID, text);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unreadable XML propagates to SendItem's catch, which gives a null result for the
                // page.
                throw;
            }
            return dicReturn;
        }

        #endregion
    }
}
