/*
 * Downloads a shop's product list page by page and expands each product into rows of the
 * MyItemData table. GetItems first calls ItemInit, which resets MyItemData and moves the
 * credentials out of the request dictionary into fields. It then requests page 1 to learn the
 * total and fetches the chosen page range into MyItemData_temp, last page first. GetItemsInfo next
 * starts ThreadNum worker threads; each fetches the details of every ThreadNum-th product id and
 * passes them to ParseDetailItem, which adds one row per SKU child under a lock. ParseItem and
 * ToUnicode form a second parse path that writes JSON-like spec strings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using DortaRo;
using DortaRo.Common;
using System.Web;
using System.Threading;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TorroTor
{
    public class Item : EdbDataCheck
    {
        /// <summary>
        /// Last page to fetch. GetItems reads it from 结束页码, turns 0 or an unparsable value into
        /// 999999, and then caps it at page_Max.
        /// </summary>
        int page_Max_do = 999999;
        int page_now = 1;
        /// <summary>
        /// Page count computed from the first response's total; it keeps its earlier value when
        /// that response is too short to parse.
        /// </summary>
        int page_Max = 999999;
        const string step1 = "商品列表下载中";
        /// <summary>
        /// Credentials filled by ItemInit; every API call in this class passes them, so ItemInit
        /// must run first.
        /// </summary>
        string appKey;
        string secretKey;
        string refreshToken;
        string userId;
        /// <summary>
        /// Result table, recreated by each ItemInit and filled by ParseDetailItem or ParseItem.
        /// </summary>
        public DataTable MyItemData;
        /// <summary>
        /// Copy of MyItemData's columns that holds the product ids gathered from the list pages;
        /// the worker threads read it by row index.
        /// </summary>
        DataTable MyItemData_temp;
        /// <summary>
        /// Maps the 商品Id column to the offerId field for AddList; it is created once and reused
        /// across calls.
        /// </summary>
        Dictionary<string, string> OfferDic;
        /// <summary>
        /// 初始化,获取特定列
        /// 每运行一个方法首先要进行初试化
        /// 初试化时，要同步产品数据集
        /// </summary>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            // Must run before any API call. It resets MyItemData, dropping rows from an earlier
            // run, and builds the request from the row. It then copies the four credentials into
            // fields and removes them from the dictionary, because RetryApi takes them as separate
            // arguments.
            MyItemData = DataSchemas.SetItemDt();
            Set(dr, "同步商品", runbatch);
            Dictionary<string, string> req_dic = Init.InitItemList(dr);
            req_dic.TryGetValue("appKey", out appKey);
            req_dic.TryGetValue("secretKey", out secretKey);
            req_dic.TryGetValue("refreshToken", out refreshToken);
            req_dic.TryGetValue("userId", out userId);
            DicOper.RemoveDicKey(req_dic, "appKey,secretKey,refreshToken,userId");
            return req_dic;
        }
        /// <summary>
        /// 获取商品数据和同步商品数据
        /// </summary>
        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            // Returns a DataSet holding MyItemData. filepath1 reports the output path, or
            // filename_list when an exception is caught, and errmsg stays empty on both paths.
            errmsg = "";
            Dictionary<string, string> req_dic = ItemInit(dr, runbatch);
            filepath1 = filepath;
            FileIO.CreateFilePath(filepath);
            // Clone copies the columns only, so the temp table starts empty on each call.
            MyItemData_temp = MyItemData.Clone();
            DataSet ds = new DataSet();
            int totalcount = 0; //总数
            int pagenosize = 20; //当前页表中记录数
            if (OfferDic == null)
            {
                OfferDic = new Dictionary<string, string>();
                OfferDic.Add("商品Id", "offerId");
            }
            try
            {
                string api = string.Empty;
                api = "offer.getAllOfferList";
                StringBuilder rep_sb = new StringBuilder();
                string hadErr = null;
                int page_Start = 0;
                // TryParse leaves 0 for a missing or bad value; just below, 0 becomes page 1 for
                // the start and 999999 for the end.
                int.TryParse(EdbDataCheck.getRowColValue(dr, "开始页码"), out page_Start);
                int.TryParse(EdbDataCheck.getRowColValue(dr, "结束页码"), out page_Max_do);
                if (page_Max_do == 0)
                    page_Max_do = 999999;

                if (page_Start == 0)
                    page_Start = 1;
                // These paging keys go into the fresh dictionary ItemInit returned, so Add meets
                // no duplicates; only pageNo changes after this.
                req_dic.Add("type", "ALL");
                req_dic.Add("returnFields", "offerId");
                req_dic.Add("pageNo", "1");
                req_dic.Add("pageSize", pagenosize.ToString());
                // This first request only fetches page 1 to read the total count; its items are
                // not kept.
                rep_sb.Append(RestClient.RetryApi(req_dic, "1/cn.alibaba.open/offer.getAllOfferList/" + appKey, appKey, secretKey, refreshToken, retryMax, filename, filename_list, null, out hadErr));
                // A body of 10 characters or fewer counts as having no data, and totalcount then
                // stays 0.
                if (rep_sb.Length > 10)
                {
                    string itemStr = JsonConvert.DeserializeXmlNode(rep_sb.ToString()).OuterXml;
                    totalcount = Gettotalcount(itemStr, "total"); //总数
                    // Example: 45 products at 20 per page give 45 / 20 + 1 = 3 pages.
                    page_Max = totalcount / pagenosize + 1; //商品总页数
                    rep_sb.Remove(0, rep_sb.Length);
                }

                // Example: an empty 结束页码 gives 999999, which is cut to 3 here; a 结束页码 of 2 stays
                // 2.
                if (page_Max < page_Max_do)
                    page_Max_do = page_Max; //修改当前页码范围

                // Walks down from page_Max_do to page_Start and never goes below page 1; with
                // start 1 and end 3 it fetches pages 3, 2, 1. When page_Start is above
                // page_Max_do, no page is fetched.
                for (int page = page_Max_do; page > page_Start - 1 && page > 0; page--)
                {
                    req_dic["pageNo"] = page.ToString();
                    rep_sb.Append(RestClient.RetryApi(req_dic, "1/cn.alibaba.open/offer.getPublishOfferList/" + appKey, appKey, secretKey, refreshToken, retryMax, filename, filename_list, null, out hadErr));

                    // Progress and PostMsg both get the same status text plus the raw response,
                    // before the response is cleared.
                    downInfoHandler.Progress(downLoaderInfo, page_Start, page, string.Format("单据状态:{0}{1}", "", string.Format("共{0}条商品,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalcount, page_Start, page_Max_do, page_Max, page)), Operation, step1, hadErr, rep_sb.ToString());
                    downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}", "", string.Format("共{0}条商品,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalcount, page_Start, page_Max_do, page_Max, page)), Operation, step1, hadErr, rep_sb.ToString());
                    if (rep_sb.Length > 10)
                    {
                        string itemStr = JsonConvert.DeserializeXmlNode(rep_sb.ToString()).OuterXml;
                        // GetItemsInfo later reads 商品Id from the rows of MyItemData_temp, and this
                        // call is the only place in this class that feeds them.
                        AddList(MyItemData_temp, itemStr, "toReturn", OfferDic);
                    }
                    // Cleared after each page so the next page's response is not appended to this
                    // one.
                    rep_sb.Remove(0, rep_sb.Length);
                }
                // Runs only after every list page is in, because the workers split MyItemData_temp
                // by row index.
                GetItemsInfo();
                MyItemData_temp.Clear();
                ds.Tables.Add(MyItemData);
                return ds;
            }
            catch (Exception ex)
            {
                // Logs the full exception to rundebug.log in the startup folder; the returned
                // DataSet may then be empty.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                errmsg = "";
                filepath1 = filename_list;
                return ds;
            }
        }

        /// <summary>
        /// Starts ThreadNum background threads, giving each its index as the first row for
        /// GetTradeInfo. It then joins every live thread, so it returns only after all detail
        /// fetches end. An exception here is logged under filepath_base and not rethrown.
        /// </summary>
        private void GetItemsInfo()
        {
            try
            {
                //细单下载
                ParameterizedThreadStart[] tPstart = new ParameterizedThreadStart[ThreadNum];
                Thread[] t = new Thread[ThreadNum];
                for (int i = 0; i < ThreadNum; i++)
                {
                    tPstart[i] = new ParameterizedThreadStart(GetTradeInfo);
                    t[i] = new Thread(tPstart[i]);
                    t[i].IsBackground = true;
                    t[i].Start(i);
                }
                //等待所有线程运行结束
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (t[i].IsAlive)
                    {
                        t[i].Join();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("阿里巴巴同步产品", "", "同步产品", ex.ToString(), filepath_base + "\\运行错误", false);
            }
        }

        /// <summary>
        /// Worker body. add is the thread index, and the thread handles rows index, index +
        /// ThreadNum, index + 2·ThreadNum and so on. With ThreadNum 3 and 7 rows, thread 0 takes
        /// rows 0, 3 and 6, thread 1 takes 1 and 4, and thread 2 takes 2 and 5, so each row goes to
        /// exactly one thread.
        /// </summary>
        private void GetTradeInfo(object add)
        {
            StringBuilder rep_sb = new StringBuilder();
            // Records the offer ids this thread has already requested, so an id repeated among its
            // own rows is fetched once; ids that other threads handle are not checked.
            Dictionary<string, string> req_dic2 = new Dictionary<string, string>();
            Dictionary<string, string> instOffer = new Dictionary<string, string>();
            // instOffer belongs to this thread alone; only offerId changes per row, while
            // returnFields stays fixed.
            DicOper.InsOrModDicKey(instOffer, "returnFields", "offerId,memberId,postCategryId,type,offerStatus,detailsUrl,subject,details,imageList,productFeatureList,unit,amountOnSale,retailPrice,unitPrice,isSkuOffer,skuArray,gmtCreate,gmtModified");

            int j = int.Parse(add.ToString());
            for (; j < MyItemData_temp.Rows.Count; j += ThreadNum)
            {
                string offer_id = MyItemData_temp.Rows[j]["商品Id"].ToString();
                if (!req_dic2.ContainsKey(offer_id))
                {
                    string hadErr = "";
                    DicOper.InsOrModDicKey(instOffer, "offerId", offer_id);
                    // Detail calls use a fixed retry count of 3 rather than retryMax.
                    rep_sb.Append(RestClient.RetryApi(instOffer, "1/cn.alibaba.open/offer.get/" + appKey, appKey, secretKey, refreshToken, 3, filename, filename_list, null, out hadErr));
                    if (rep_sb.Length > 10)
                    {
                        // The response is parsed into XML outside the lock; only the table update
                        // is serialized.
                        XmlDocument doc2 = JsonConvert.DeserializeXmlNode(rep_sb.ToString());
                        // The workers add to the one MyItemData, one at a time.
                        lock (MyItemData) ParseDetailItem(doc2);
                        rep_sb.Remove(0, rep_sb.Length);
                    }
                    req_dic2.Add(offer_id, j.ToString());
                }
            }
        }

        /// <summary>
        /// 商品详细解析，生成详细同步Edb用的格式
        /// </summary>
        /// <param name="doc"></param>
        public void ParseDetailItem(XmlDocument doc)
        {
            // Reads the product fields from each toReturn node, then adds one MyItemData row for
            // every children node under every skuArray entry. When threads share the table, the
            // caller must hold the lock on MyItemData, as GetTradeInfo does. Any exception is
            // logged under filepath, and rows added before it stay in the table.
            string outer_id = string.Empty;
            string canBookCount = string.Empty;
            string cargoNumber = string.Empty;
            string specId = string.Empty;
            string fid = string.Empty;
            string price = string.Empty;
            string name2 = string.Empty;
            string detailsUrl = string.Empty;
            string postCategryId = string.Empty;
            string memberId = string.Empty;

            try
            {
                // GetElementsByTagName matches at any depth, while the SelectSingleNode calls
                // below look only at direct children.
                XmlNodeList xnl = doc.GetElementsByTagName("toReturn");
                foreach (XmlNode item in xnl)
                {
                    // These product-level values are not reset between toReturn nodes, so a field
                    // missing from a later node keeps the earlier node's value.
                    if (item.SelectSingleNode("offerId") != null)
                        outer_id = item.SelectSingleNode("offerId").InnerText;
                    if (item.SelectSingleNode("subject") != null)
                        name2 = item.SelectSingleNode("subject").InnerText;
                    if (item.SelectSingleNode("detailsUrl") != null)
                        detailsUrl = item.SelectSingleNode("detailsUrl").InnerText;
                    if (item.SelectSingleNode("postCategryId") != null)
                        postCategryId = item.SelectSingleNode("postCategryId").InnerText;
                    if (item.SelectSingleNode("memberId") != null)
                        memberId = item.SelectSingleNode("memberId").InnerText;
                    XmlElement xe = (XmlElement)item;
                    XmlNodeList xnl_skuArray = xe.GetElementsByTagName("skuArray");
                    if (xnl_skuArray.Count < 0)
                        continue;
                    foreach (XmlNode item3 in xnl_skuArray)
                    {
                        // spec_Str is the skuArray entry's own value and is shared by all of that
                        // entry's children.
                        string spec_Str = string.Empty;
                        if (item3.SelectSingleNode("value") != null)
                            spec_Str = item3.SelectSingleNode("value").InnerText;
                        XmlElement xe3 = (XmlElement)item3;
                        XmlNodeList xnl_Filtrate3 = xe3.GetElementsByTagName("children");
                        foreach (XmlNode item5 in xnl_Filtrate3)
                        {
                            DataRow dr = MyItemData.NewRow();
                            string tmp = string.Empty;
                            if (item5.SelectSingleNode("canBookCount") != null)
                                canBookCount = item5.SelectSingleNode("canBookCount").InnerText;
                            if (item5.SelectSingleNode("cargoNumber") != null)
                                cargoNumber = item5.SelectSingleNode("cargoNumber").InnerText;
                            if (item5.SelectSingleNode("specId") != null)
                                specId = item5.SelectSingleNode("specId").InnerText;
                            if (item5.SelectSingleNode("price") != null)
                                price = item5.SelectSingleNode("price").InnerText;
                            if (item5.SelectSingleNode("fid") != null)
                                fid = item5.SelectSingleNode("fid").InnerText;
                            if (item5.SelectSingleNode("value") != null)
                                tmp = item5.SelectSingleNode("value").InnerText;

                            // The child fields are cleared after each row, so a child that lacks
                            // one of them writes an empty value instead of its sibling's.
                            dr["库存数量"] = canBookCount;
                            dr["条形码"] = cargoNumber;
                            dr["商品属性"] = specId;
                            dr["销售价格"] = price;
                            dr["子产品存在"] = "存在";
                            dr["商品id"] = outer_id;
                            dr["商品数字id"] = outer_id;
                            dr["品名"] = name2;
                            dr["主商家编码"] = memberId;
                            dr["宝贝地址"] = detailsUrl;
                            dr["商品类别"] = postCategryId;
                            dr["是否主产品"] = "0";
                            // Example: a child fid of 450, a skuArray value of 红 and a child value
                            // of L give 450:红:L.
                            string Specs = fid + ":" + spec_Str + ":" + tmp;
                            dr["规格"] = Specs;
                            canBookCount = "";
                            cargoNumber = "";
                            specId = "";
                            price = "";
                            fid = "";
                            MyItemData.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("阿里巴巴同步商品", "", "阿里巴巴获取商品详细", "商品详细解析出错:" + ex.Message, filepath + "\\解析商品详细_err", false);
            }
        }

        /// <summary>
        /// 商品解析
        /// 获取特定属性列的值
        /// 或将单属性转化为多属性
        /// 无属性的则为单产品
        /// </summary>
        public void ParseItem(XmlDocument doc)
        {
            // Turns each toReturn node into rows. It adds one 单规格 row when a barcode feature is
            // found, one 多规格 row for each skuArray entry that has its own cargoNumber, and one for
            // each children node that has a cargoNumber. The dr built here only collects the
            // mapped values and is never added, so a node with none of these adds no row. Each tag
            // entry maps a column to the direct child element copied into it.
            Dictionary<string, string> tag = new Dictionary<string, string>()
            {
                {"商品id","offerId"},
                {"商品数字id","offerId"},
                {"品名","subject"}, 
                {"主商家编码","memberId"},
                {"宝贝地址","detailsUrl"},
                {"商品类别","postCategryId"},
            };
            // Declared outside the loop, so a price read for one node is reused by later nodes and
            // SKUs that lack it.
            string retailPrice_amount = "";     //建议零售
            string unitPrice_amount = "";       //销售价

            XmlNodeList xnl = doc.GetElementsByTagName("toReturn");
            foreach (XmlNode item in xnl)
            {
                bool tagged = false;
                DataRow dr = MyItemData.NewRow();
                foreach (var tag_item in tag)
                {
                    if (item.SelectSingleNode(tag_item.Value) != null)
                    {
                        dr[tag_item.Key] = item.SelectSingleNode(tag_item.Value).InnerText;
                    }
                }

                if (item.SelectSingleNode("retailPrice") != null)
                {
                    XmlElement xe2 = (XmlElement)item.SelectSingleNode("retailPrice");
                    if (xe2.SelectSingleNode("amount") != null)
                    {
                        retailPrice_amount = xe2.SelectSingleNode("amount").InnerText;
                    }
                }

                if (item.SelectSingleNode("unitPrice") != null)
                {
                    XmlElement xe2 = (XmlElement)item.SelectSingleNode("unitPrice");
                    if (xe2.SelectSingleNode("amount") != null)
                    {
                        unitPrice_amount = xe2.SelectSingleNode("amount").InnerText;
                    }
                }

                string outer_id = dr["商品id"].ToString();
                string name2 = dr["品名"].ToString();
                string memberId = dr["主商家编码"].ToString();
                string detailsUrl = dr["宝贝地址"].ToString();
                string postCategryId = dr["商品类别"].ToString();
                string cargoNumber_temp2 = "";
                string cargoNumber_temp1 = "";
                // Barcode lookup: the feature with fid 1398 supplies values, and any feature whose
                // name contains 条形码 supplies value; when both are present, the fid 1398 value is
                // used.
                if (item.SelectSingleNode("productFeatureList") != null)
                {
                    XmlNodeList xnl2 = item.SelectNodes("productFeatureList");
                    foreach (XmlNode item2 in xnl2)
                    {
                        if (item2.SelectSingleNode("fid") != null)
                        {
                            string fid = item2.SelectSingleNode("fid").InnerText;
                            if (fid == "1398")
                            {
                                if (item2.SelectSingleNode("values") != null)
                                {
                                    cargoNumber_temp2 = item2.SelectSingleNode("values").InnerText;
                                }
                            }
                        }
                        if (item2.SelectSingleNode("name") != null)
                        {
                            if (item2.SelectSingleNode("name").InnerText.Contains("条形码"))
                            {
                                if (item2.SelectSingleNode("value") != null)
                                {
                                    cargoNumber_temp1 = item2.SelectSingleNode("value").InnerText;
                                }
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(cargoNumber_temp2) || !string.IsNullOrEmpty(cargoNumber_temp1))
                {
                    DataRow dr_copy = MyItemData.NewRow();
                    dr_copy["商品id"] = outer_id;
                    dr_copy["商品数字id"] = outer_id;
                    dr_copy["品名"] = name2;
                    dr_copy["主商家编码"] = memberId;
                    dr_copy["宝贝地址"] = detailsUrl;
                    dr_copy["商品类别"] = postCategryId;
                    dr_copy["建议零售价格"] = retailPrice_amount;
                    dr_copy["销售价格"] = unitPrice_amount;
                    dr_copy["子产品存在"] = "单规格";
                    dr_copy["条形码"] = !string.IsNullOrEmpty(cargoNumber_temp2) ? cargoNumber_temp2 : cargoNumber_temp1;
                    MyItemData.Rows.Add(dr_copy);
                    tagged = true;
                }
                //对skuArray等多属性的解析
                if (item.SelectSingleNode("skuArray") != null)
                {
                    XmlNodeList xnl_2 = item.SelectNodes("skuArray");
                    foreach (XmlNode item2 in xnl_2)
                    {
                        string cargoNumber = "";
                        string fid = "";
                        string value = "";
                        string value_fid = "";
                        string child_value = "";
                        string factory_No = "";
                        string amountOnSale = "";
                        if (item2.SelectSingleNode("fid") != null)
                        {
                            fid = item2.SelectSingleNode("fid").InnerText;
                        }
                        if (item2.SelectSingleNode("value") != null)
                        {
                            value = item2.SelectSingleNode("value").InnerText;
                        }

                        //item2下子存在产品,skuArray/children
                        if (item2.SelectSingleNode("cargoNumber") != null)
                        {
                            if (item2.SelectSingleNode("price") != null)
                            {
                                unitPrice_amount = item2.SelectSingleNode("price").InnerText;
                            }
                            if (item2.SelectSingleNode("retailPrice") != null)
                            {
                                retailPrice_amount = item2.SelectSingleNode("retailPrice").InnerText;
                            }
                            if (item2.SelectSingleNode("specId") != null)
                            {
                                factory_No = item2.SelectSingleNode("specId").InnerText;
                            }
                            if (item2.SelectSingleNode("amountOnSale") != null)
                            {
                                amountOnSale = item2.SelectSingleNode("amountOnSale").InnerText;
                            }

                            DataRow dr_copy = MyItemData.NewRow();
                            dr_copy["商品id"] = outer_id;
                            dr_copy["商品数字id"] = outer_id;
                            dr_copy["品名"] = name2;
                            dr_copy["主商家编码"] = memberId;
                            dr_copy["宝贝地址"] = detailsUrl;
                            dr_copy["商品类别"] = postCategryId;
                            dr_copy["建议零售价格"] = retailPrice_amount;
                            dr_copy["销售价格"] = unitPrice_amount;
                            dr_copy["货号"] = factory_No;
                            dr_copy["库存数量"] = amountOnSale;
                            dr_copy["子产品存在"] = "多规格";
                            cargoNumber = item2.SelectSingleNode("cargoNumber").InnerText;
                            dr_copy["条形码"] = cargoNumber;
                            string pvs = "";
                            pvs = "{\"" + fid + "\": \"" + ToUnicode(value) + "\"}";
                            dr_copy["规格"] = pvs;
                            MyItemData.Rows.Add(dr_copy);
                            tagged = true;
                        }

                        // Each children node with a cargoNumber adds its own row. value_fid,
                        // child_value, factory_No and the prices are shared across the children of
                        // one entry, so a child missing one of them keeps the previous child's
                        // value.
                        if (item2.SelectSingleNode("children") != null)
                        {
                            XmlNodeList xnl_3 = item2.SelectNodes("children");
                            foreach (XmlNode item3 in xnl_3)
                            {
                                if (item3.SelectSingleNode("cargoNumber") != null)
                                {
                                    if (item3.SelectSingleNode("cargoNumber") != null)
                                    {
                                        cargoNumber = item3.SelectSingleNode("cargoNumber").InnerText;
                                    }
                                    if (item3.SelectSingleNode("fid") != null)
                                    {
                                        value_fid = item3.SelectSingleNode("fid").InnerText;
                                    }
                                    if (item3.SelectSingleNode("value") != null)
                                    {
                                        child_value = item3.SelectSingleNode("value").InnerText;
                                    }
                                    if (item3.SelectSingleNode("price") != null)
                                    {
                                        unitPrice_amount = item3.SelectSingleNode("price").InnerText;
                                    }
                                    if (item3.SelectSingleNode("retailPrice") != null)
                                    {
                                        retailPrice_amount = item3.SelectSingleNode("retailPrice").InnerText;
                                    }
                                    if (item3.SelectSingleNode("specId") != null)
                                    {
                                        factory_No = item3.SelectSingleNode("specId").InnerText;
                                    }

                                    DataRow dr_copy = MyItemData.NewRow();
                                    dr_copy["商品id"] = outer_id;
                                    dr_copy["商品数字id"] = outer_id;
                                    dr_copy["品名"] = name2;
                                    dr_copy["主商家编码"] = memberId;
                                    dr_copy["宝贝地址"] = detailsUrl;
                                    dr_copy["商品类别"] = postCategryId;
                                    dr_copy["建议零售价格"] = retailPrice_amount;
                                    dr_copy["销售价格"] = unitPrice_amount;
                                    dr_copy["货号"] = factory_No;
                                    dr_copy["子产品存在"] = "多规格";

                                    string pvs = "";
                                    if (!string.IsNullOrEmpty(value_fid) && !string.IsNullOrEmpty(child_value))
                                    {
                                        pvs = "\\\"" + fid + "\\\": \\\"" + ToUnicode(value).Replace("\\", "\\\\") + "\\\",\\\"" + value_fid + "\\\": \\\"" + child_value + "\\\"";
                                    }
                                    else
                                    {
                                        pvs = "\\\"" + fid + "\\\": \\\"" + ToUnicode(value) + "\\\"";
                                    }
                                    dr_copy["规格"] = pvs;
                                    dr_copy["条形码"] = cargoNumber;
                                    MyItemData.Rows.Add(dr_copy);
                                    tagged = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary> 
        /// 字符串转Unicode 
        /// </summary> 
        /// <param name="str"></param> 
        /// <returns></returns> 
        public static string ToUnicode(string str)
        {
            byte[] bts = Encoding.Unicode.GetBytes(str);
            string r = "";
            for (int i = 0; i < bts.Length; i += 2) r += "\\u"
                + bts[i + 1].ToString("x").PadLeft(2, '0')
                + bts[i + 0].ToString("x").PadLeft(2, '0');
            return r;
        }
    }
}
