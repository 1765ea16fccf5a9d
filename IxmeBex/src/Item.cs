/*
 * Downloads a seller's merchant-listings report through the Marketplace Web Service client and
 * turns its tab-separated lines into rows of an item DataTable. GetItems first has ItemInit copy
 * credentials into fields. It then requests the report and polls for the matching generated report
 * id, falling back to the report list when that yields none. Next it downloads the report to a
 * file under filepath and reads it back through productInfo. Each polling stage runs at most
 * retrytimes attempts with a sleep after each empty result. MyItemData is shared state: GetItems
 * replaces it before parsing, productInfo appends to it, and GetItems returns it in a new DataSet,
 * or null if anything throws.
 */
using DortaRo;
using DortaRo.Common;
using MarketplaceWebService;
using MarketplaceWebService.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace IxmeBex
{
    public class Item : EdbDataCheck, IItem
    {
        private Init init = new Init();
        private DataSchemas datas = new DataSchemas();
        /// <summary>
        /// Attempt limit for each of the three polling loops in GetItems; with 5 attempts, a loop
        /// that sleeps 50 000 ms after every empty result can wait 250 seconds before moving on.
        /// </summary>
        private int retrytimes = 5;

        /// <summary>
        /// Rebuilt on every GetItems call from the credential fields, so ItemInit has to run first.
        /// </summary>
        MarketplaceWebService.MarketplaceWebService service = null;
        private String AWSAccessKeyId;
        private String AWSSecretAccessKey;
        private String SellerId;
        private String MarketplaceId;
        /// <summary>
        /// Receives the rows parsed by productInfo; GetItems swaps in a fresh table each call, so
        /// rows from an earlier call are not carried over.
        /// </summary>
        private DataTable MyItemData;
        /// <summary>
        /// Calls the inherited Set with the row and batch, then copies four entries from the
        /// dictionary that Init.InitItemList builds into the credential fields. TryGetValue assigns
        /// null when a key is missing.
        /// </summary>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {

            Set(dr, "同步商品", runbatch);

            Dictionary<string, string> dictionay = Init.InitItemList(dr);

            dictionay.TryGetValue("AWSAccessKeyId", out AWSAccessKeyId);
            dictionay.TryGetValue("AWSSecretAccessKey", out AWSSecretAccessKey);
            dictionay.TryGetValue("SellerId", out SellerId);
            dictionay.TryGetValue("MarketplaceId.Id.1", out MarketplaceId);

            return dictionay;
        }

        /// <summary>
        /// On success it returns one table of parsed listings, with errmsg empty and filepath1 set
        /// to the inherited filepath. On any exception it logs to rundebug.log in the startup
        /// folder and returns null, with errmsg null and filepath1 set to filename_list.
        /// </summary>
        public DataSet GetItems(DataRow dr, string runbatch, Boolean is_Guard, out string filepath1, out string errmsg)
        {
            try
            {
                String requestid = "";
                String ReportRequestId = "";
                String GeneratedReportId = "";
                DataSet Homeds = new DataSet();

                // Has to happen before productInfo runs, since productInfo adds its rows to this
                // field.
                MyItemData = DataSchemas.SetItemDt();

                //获取配置文件        
                Dictionary<string, string>dictionary = ItemInit(dr, runbatch);

                errmsg = "";
                filepath1 = filepath;

                MarketplaceWebServiceConfig config = new MarketplaceWebServiceConfig();
                config.ServiceURL = JsonRestClient.ServiceURL;
                // The key and secret used here are the fields ItemInit has just filled.
                service = new MarketplaceWebServiceClient(AWSAccessKeyId, AWSSecretAccessKey, "centaur", "2.0", config);

                MarketplaceWebService.Model.RequestReportRequest request = new MarketplaceWebService.Model.RequestReportRequest();
                request.ReportType = "_GET_MERCHANT_LISTINGS_DATA_";
                request.Merchant = SellerId; // 基本KEY

                int retrynums = 0;
                // Repeats the report request until an id comes back; every empty result is
                // followed by a 50 000 ms sleep.
                while (requestid == "" && retrynums < retrytimes)
                {
                    RequestReportResponse response = service.RequestReport(request);
                    requestid = getRequestReport(response);
                    
                    Log.WriteLogs("", "", "获取RequestReport数据 ", " Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回获取商品请求报告编号:" + requestid, filepath + "GetItems", false);
                    if (requestid == "")
                    {
                        retrynums++;
                        System.Threading.Thread.Sleep(50000);
                    }
                }

                MarketplaceWebService.Model.GetReportRequestListRequest request1 = new MarketplaceWebService.Model.GetReportRequestListRequest();
                request1.Merchant = SellerId;
                request1.ReportRequestIdList = new IdList { Id = new List<string> { requestid } };
                retrynums = 0;
                // Polls the request list with a shorter 5 000 ms pause. The value kept here is the
                // generated report id from getReportRequestList, which stays empty while no entry
                // for this request carries one.
                while (ReportRequestId == "" && retrynums < retrytimes)
                {
                    GetReportRequestListResponse response1 = service.GetReportRequestList(request1);
                    ReportRequestId = getReportRequestList(response1, requestid);

                    Log.WriteLogs("", "", "获取GetReportRequestList数据 ", " Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回获取商品请求报告编号:" + ReportRequestId, filepath + "GetItems", false);
                    if (ReportRequestId == "")
                    {
                        retrynums++;
                        System.Threading.Thread.Sleep(5000);
                    }
                }

                // If all attempts on the request list leave the id empty, the report list is
                // searched for a report built from the same request id, and that ReportId is
                // downloaded instead.
                if (ReportRequestId == "")
                {
                    MarketplaceWebService.Model.GetReportListRequest request2 = new MarketplaceWebService.Model.GetReportListRequest();
                    request2.Merchant = SellerId;
                    request2.ReportRequestIdList = new IdList { Id = new List<string> { requestid } };
                    retrynums = 0;
                    while (GeneratedReportId == "" && retrynums < retrytimes)
                    {
                        GetReportListResponse response2 = service.GetReportList(request2);
                        GeneratedReportId = getReportList(response2, requestid);

                        Log.WriteLogs("", "", "获取GetReportList数据 ", " Merchant:" + SellerId + " MarketplaceIdList:" + MarketplaceId + " 返回获取商品请求报告编号:" + GeneratedReportId, filepath + "GetItems", false);
                        if (GeneratedReportId == "")
                        {
                            retrynums++;
                            System.Threading.Thread.Sleep(50000);
                        }
                    }

                    // The client writes the report body into this stream. Closing it before
                    // reopening the same path for reading puts the written content in the file,
                    // named for example filepath + "123GetReportResult.txt" for id 123.
                    FileStream stream = File.Open(filepath + GeneratedReportId + "GetReportResult.txt", FileMode.Create, FileAccess.ReadWrite);
                    MarketplaceWebService.Model.GetReportRequest request3 = new MarketplaceWebService.Model.GetReportRequest();
                    request3.Merchant = SellerId;
                    request3.ReportId = GeneratedReportId;
                    request3.Report = stream;
                    GetReportResponse response3 = service.GetReport(request3);
                    stream.Close();


                    Stream myStream = File.Open(filepath + GeneratedReportId + "GetReportResult.txt", FileMode.Open, FileAccess.Read);
                    StreamReader reader = new StreamReader(myStream);

                    // Fills MyItemData from the downloaded lines.
                    productInfo(reader, dr);
                }
                else
                {
                    // Same download-then-reread path, keyed by the generated report id found in
                    // the request list.
                    FileStream stream = File.Open(filepath + ReportRequestId + "GetReportResult.txt", FileMode.Create, FileAccess.ReadWrite);
                    MarketplaceWebService.Model.GetReportRequest request3 = new MarketplaceWebService.Model.GetReportRequest();
                    request3.Merchant = SellerId;
                    request3.ReportId = ReportRequestId;
                    request3.Report = stream;
                    GetReportResponse response3 = service.GetReport(request3);
                    stream.Close();

                    Stream myStream = File.Open(filepath + ReportRequestId + "GetReportResult.txt", FileMode.Open, FileAccess.Read);
                    StreamReader reader = new StreamReader(myStream);
                    productInfo(reader, dr);
                }

                Homeds.Tables.Add(MyItemData);
                return Homeds;
            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                // Callers can tell failure from success by the null return; errmsg holds no
                // message text here.
                errmsg = null; filepath1 = filename_list;
                return null;
            }
        }

        /// <summary>
        /// Walks the nested result, checking each level with its IsSet method, and returns the
        /// ReportRequestId. It returns an empty string when any level is absent, which the retry
        /// loop in GetItems treats as not yet available.
        /// </summary>
        public string getRequestReport(RequestReportResponse response)
        {
            string ReportRequestId = "";//获取报告编号
            if (response.IsSetRequestReportResult())
            {
                RequestReportResult rresult = response.RequestReportResult;
                if (rresult.IsSetReportRequestInfo())
                {
                    ReportRequestInfo reportinfo = rresult.ReportRequestInfo;
                    if (reportinfo.IsSetReportRequestId())
                    {
                        ReportRequestId = reportinfo.ReportRequestId;
                    }
                }
            }
            return ReportRequestId;
        }

        /// <summary>
        /// Scans every entry and keeps the GeneratedReportId of the last one that has both ids set
        /// and whose ReportRequestId equals the argument. It returns an empty string when no entry
        /// qualifies, including entries that have no generated id yet.
        /// </summary>
        public string getReportRequestList(GetReportRequestListResponse response, string ReportRequestId)
        {
            string GeneratedReportId = ""; //报告返回的编号
            if (response.IsSetGetReportRequestListResult())
            {
                GetReportRequestListResult rresult = response.GetReportRequestListResult;
                if (rresult.IsSetReportRequestInfo())
                {
                    List<ReportRequestInfo> reportinfos = rresult.ReportRequestInfo;
                    foreach (ReportRequestInfo reportinfo in reportinfos)
                    {
                        if (reportinfo.IsSetReportRequestId())
                        {
                            if (reportinfo.IsSetGeneratedReportId())
                            {
                                if (reportinfo.ReportRequestId == ReportRequestId)
                                {
                                    GeneratedReportId = reportinfo.GeneratedReportId;
                                }
                            }
                        }
                    }
                }
            }
            return GeneratedReportId;
        }

        /// <summary>
        /// Works like getReportRequestList but over the report list: it returns the ReportId of the
        /// last entry with both ids set that was made from the given request id, or an empty
        /// string.
        /// </summary>
        public string getReportList(GetReportListResponse response, string ReportRequestId)
        {
            string ReportId = "";//获取报告编号
            if (response.IsSetGetReportListResult())
            {
                GetReportListResult rresult = response.GetReportListResult;
                if (rresult.IsSetReportInfo())
                {
                    List<ReportInfo> reportinfos = rresult.ReportInfo;
                    foreach (ReportInfo reportinfo in reportinfos)
                    {
                        if (reportinfo.IsSetReportRequestId())
                        {
                            if (reportinfo.IsSetReportId())
                            {
                                if (reportinfo.ReportRequestId == ReportRequestId)
                                {
                                    ReportId = reportinfo.ReportId;
                                }
                            }
                        }
                    }
                }
            }
            return ReportId;
        }

        /// <summary>
        /// Parses the report line by line into MyItemData, which must already hold the item schema.
        /// Any exception ends parsing and is logged, and rows added before it stay in the table.
        /// </summary>
        public void productInfo(StreamReader reader, DataRow dr)
        {
            try
            {
                // Counts every line read, short or long, so id 1 is always the first line of the
                // file, and that line never becomes a row.
                int id = 1;
                while (!reader.EndOfStream)
                {
                    string str = reader.ReadLine();


                    string[] array = str.Split('\t');

                    // Lines with fewer than 14 tab-separated fields are skipped; with at least 14,
                    // indexes 0 to 13 are all in range.
                    if (array.Length >= 14)
                    {
                        Console.WriteLine(str);
                        if (id != 1)
                        {
                            if (array.Length >= 14)
                            {
                                DataRow dtRow = MyItemData.NewRow();
                                dtRow["品名"] = array[0];
                                dtRow["产品简介"] = array[1];
                                dtRow["产品编号"] = array[2];
                                dtRow["条形码"] = array[3];
                                // Field 4 fills both price columns; a value of 19.99 becomes both
                                // the market price and the sale price.
                                dtRow["市场价"] = array[4];
                                dtRow["销售价格"] = array[4];
                                dtRow["库存数量"] = array[5];
                                dtRow["宝贝地址"] = array[7];
                                dtRow["产品所属"] = "出售中";
                                dtRow["产品状态"] = array[10];
                                // Field 11 fills both id columns.
                                dtRow["商品id"] = array[11];
                                dtRow["商品数字id"] = array[11];
                                dtRow["是否主产品"] = "0";
                                // Field 13 feeds two columns: it is stored raw here and trimmed
                                // below.
                                dtRow["子产品存在"] = array[13];

                                // The DataRow indexer gives DBNull.Value for an unset field, so
                                // this test passes whenever the column exists; a missing column
                                // throws, and the catch below then logs it.
                                if (dtRow["配送渠道"] != null)
                                {
                                    dtRow["配送渠道"] = array[13].Trim();
                                }

                                // Passes the source row's 平台类型 and 店铺编号 values, with each column
                                // name, to UpdateRowSource for every parsed row.
                                EdbDataCheck.UpdateRowSource(dtRow, dr["平台类型"].ToString(), "平台类型");
                                EdbDataCheck.UpdateRowSource(dtRow, dr["店铺编号"].ToString(), "店铺编号");

                                MyItemData.Rows.Add(dtRow);
                            }
                        }
                    }

                    id++;

                }
            }
            catch (Exception ex)
            {
                // Logs only the exception message, not the stack trace, to a file under the
                // inherited filename path.
                Log.WriteLogs("趣天麦网同步商品", "", "同步商品", "商品解析异常：" + ex.Message, filename + "\\趣天麦网同步商品异常", false);
            }
        }
    }
}
