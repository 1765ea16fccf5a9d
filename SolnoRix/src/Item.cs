/*
 * Downloads a shop's product list page by page from dangdang.items.list.get, then fetches each
 * product's detail with dangdang.item.get and flattens it into rows of the table built by
 * DataSchemas.SetItemDt. GetItems drives this: TradeInit loads the credentials, a first list call
 * gives itemsCount and so the page count, and pages are fetched from the end page down to the
 * start page. Those pages fill a temporary table holding only item ids, and each id is then
 * fetched and handed to ParseItem. ParseItem writes one row per SKU node, or one row for an item
 * without SKUs, through the two static column-to-node maps. MyPPItemDt and MyItemData_temp are
 * instance state, rebuilt on each GetItems call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DortaRo;
using DortaRo.Common;

namespace SolnoRix
{
    public class Item : EdbDataCheck
    {
        #region 初始化    
        
        /// <summary>
        /// Items per page; also the divisor in the page-count calculation.
        /// </summary>
        const int page_size = 20;
       
        /// <summary>
        /// End page; 999999 is the default, GetItems overwrites it from 结束页码, and the value stays
        /// on the instance between calls.
        /// </summary>
        int page_Max_do = 999999;    
        /// <summary>
        /// Sent only in the first list request, which is used to read the total count.
        /// </summary>
        int page_now = 1;
        int page_Max = 999999;
       
        const string step1 = "商品列表下载中";
        string app_key = string.Empty;
        string secrets = string.Empty;
        string session = string.Empty;

        /// <summary>
        /// MyPPItemDt collects the parsed rows that are returned; MyItemData_temp holds the item
        /// ids gathered from the list pages.
        /// </summary>
        DataTable MyPPItemDt;
        DataTable MyItemData_temp;

        #endregion

        #region 商品数据   

        /// <summary>
        /// 初始化商品参数
        /// </summary>
        /// <param name="dr">数据源</param>
        /// <param name="runbatch">批次</param>
        /// <returns></returns>
        public Dictionary<string, string> TradeInit(DataRow dr, string runbatch)
        {
            // Set is inherited and receives the shop row, the label 商品下载 and the batch; the
            // credential fields are filled for the detail requests.
            Set(dr, "商品下载", runbatch);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic = Init.InitDefaultList(dr);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("session", out session);
            return dic;
        }
        /// <summary>
        /// 获取商品列表数据
        /// </summary>
        /// <param name="dr">数据源</param>
        /// <param name="is_Guard">是否监听模式</param>
        /// <param name="filepath1">Xml文件名</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns></returns>
        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            // Returned from both paths, so after an exception the caller gets this DataSet,
            // possibly with no tables.
            DataSet MyDataSet_temp = new DataSet();
            try
            {
                //初始化数据参数
                Dictionary<string, string> req_dic = new Dictionary<string, string>();
                req_dic = TradeInit(dr, runbatch);
                //创建要返回过去的商品列表数据模型
                MyPPItemDt = DataSchemas.SetItemDt();
                // Clone copies only the schema, so the id table starts empty with the same
                // columns.
                MyItemData_temp = MyPPItemDt.Clone();
                errmsg = "";
                filepath1 = filepath;

                string its = dr["单据状态"].ToString();
                 int pagestart = 0;
                 // A failed TryParse yields 0, so a blank start page becomes 1 and a blank or zero
                 // end page becomes 999999; a start of blank with an end of 3 fetches pages 3, 2
                 // and 1.
                 int.TryParse(getRowColValue(dr, "开始页码"), out pagestart);
                 int.TryParse(getRowColValue(dr, "结束页码"), out  page_Max_do);
                 if (page_Max_do == 0) page_Max_do = 999999;
                 if (pagestart == 0) pagestart = 1;

                req_dic["p"] = page_now.ToString();
                req_dic["pageSize"] = page_size.ToString();

                // 出售中 sends its=9997, 仓库中 sends its=9998, and any other status sends no its
                // filter.
                if (!string.IsNullOrEmpty(its) && its == "出售中")
                {
                    req_dic["its"] = "9997";
                }
                else if (!string.IsNullOrEmpty(its) && its == "仓库中")
                {
                    req_dic["its"] = "9998";
                }

                string error = "";
                StringBuilder responsexml = new StringBuilder();
                int totalCount = 0;//记录数
                int itemPage = 0;//个数

                #region 获取分页数
                string method = "dangdang.items.list.get";
                req_dic["method"] = method;

                // This first call only reads itemsCount; its items are not added to any table.
                responsexml.Append(JsonRestClient.RetryApi(req_dic, "GET", method, retryMax, filename, filename_list, null, out error));

                //检查API返回的标识
                string check_str = Check.CheckResponseError(responsexml.ToString());
                if (!string.IsNullOrEmpty(check_str))
                {
                    // On failure itemPage stays 0, so the end page is not clamped and the loop
                    // runs up to the configured end page; with no end page set, no page is fetched.
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("获取产品分页失败，其{0}", check_str), Operation, step1, error, responsexml.ToString());
                    if (page_Max_do == 999999) { page_Max_do = 0; errmsg = check_str; }
                }
                else
                {

                    // itemPage uses integer division plus one: 45 items give 45/20+1 = 3 pages,
                    // and exactly 40 give 3 as well, one page past the data.
                    totalCount = Gettotalcount(responsexml.ToString(), "itemsCount");
                    //一页出20条记录，多除去的一页

                    itemPage = totalCount / page_size + 1;


                }
                // p must be removed because the loop adds it with Dictionary.Add, which throws on
                // a key that is already present.
                responsexml.Remove(0, responsexml.Length);//清空responsexml
                req_dic.Remove("p");
                #endregion

                #region 循环输出商品基本信息列表
                // The end page is capped at the real page count; with itemPage 3, an end of 999999
                // becomes 3, while an end of 2 stays 2.
                if (itemPage > 0 && page_Max_do > itemPage) page_Max_do = itemPage;
                int pageS = page_Max_do;
                Dictionary<string, string> informationonly = new Dictionary<string, string>
                {
                     {"商品数字id", "itemID"}                    
                };

                // Pages are fetched in descending order; a start of 2 and an end of 5 fetches 5,
                // 4, 3 and 2, and pageS > 0 stops the loop at once when a failed count set the end
                // page to 0.
                while (pageS > pagestart - 1 && pageS > 0)
                {
                    error = "";
                    req_dic.Add("p", pageS.ToString());
                    method = "dangdang.items.list.get";
                    req_dic["method"] = method;

                    responsexml.Append(JsonRestClient.RetryApi(req_dic, "GET", method, retryMax, filename, filename_list, null, out error));

                    //检查API返回的标识
                    check_str = Check.CheckResponseError(responsexml.ToString());
                    if (!string.IsNullOrEmpty(check_str))
                    {
                        downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("页码【{0}】产品获取失败，其{1}", pageS.ToString(), check_str), Operation, step1, error, responsexml.ToString());
                    }
                    else
                    {                     
                        downInfoHandler.Progress(downLoaderInfo, pagestart, pageS,
                     string.Format("单据状态:{0}{1}", its, string.Format("共{0}条商品,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, pagestart, page_Max_do, itemPage, pageS)),
                     Operation, step1, error, responsexml.ToString());
                        downInfoHandler.PostMsg(downLoaderInfo, string.Format("单据状态:{0}{1}", its, string.Format("共{0}条商品,开始页码{1},结束页码{2},时间段内共{3}页，第{4}页。", totalCount, pagestart, page_Max_do, itemPage, pageS)),
                     Operation, step1, error, responsexml.ToString());
                        // AddList, which is inherited, takes each ItemInfo node and keeps only
                        // itemID as 商品数字id.
                        AddList(MyItemData_temp, responsexml.ToString(), "ItemInfo", informationonly);
                    }

                    responsexml.Remove(0, responsexml.Length);//清空responsexml
                    req_dic.Remove("p");
                    pageS--;
                }
                #endregion

                #region 依次输出每个商品的货品
                // Each detail request is a fresh dictionary built from the credential fields
                // TradeInit filled, not from req_dic.
                foreach (DataRow row in MyItemData_temp.Rows)
                {
                    error = "";
                    Dictionary<string, string> requestNode = new Dictionary<string, string>();
                    method = "dangdang.item.get";
                    requestNode["method"] = method;

                    requestNode["it"] = row["商品数字id"].ToString();
                    requestNode["app_key"] = app_key;
                    requestNode["secrets"] = secrets;
                    requestNode["session"] = session;

                    responsexml.Append(JsonRestClient.RetryApi(requestNode, "GET", method, retryMax, filename, filename_list, null, out error));

                    //检查API返回的标识
                    check_str = Check.CheckResponseError(responsexml.ToString());
                    // A failed detail call skips only that item; the buffer is cleared so its text
                    // does not leak into the next response.
                    if (!string.IsNullOrEmpty(check_str))
                    {
                        downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("获取【{0}】产品详情失败，其{1}", row["商品数字id"].ToString(), check_str), Operation, step1, error, responsexml.ToString());
                        responsexml.Remove(0, responsexml.Length);//清空responsexml
                        continue;//只跳过有问题的产品数据
                    }
                    // The shop row passes 店铺编号 and 平台类型 into every parsed row.
                    ParseItem(dr, responsexml.ToString(), "ItemDetail", "SpecilaItemInfo");//dangdang.item.get
                    responsexml.Remove(0, responsexml.Length);//清空responsexml
                }
                // The id table is emptied once all details are fetched; only MyPPItemDt is
                // returned.
                MyItemData_temp.Clear();//清空
                #endregion

                MyDataSet_temp.Tables.Add(MyPPItemDt);
                return MyDataSet_temp;

            }
            catch (Exception ex)
            {
                // Both out values are assigned here, since the exception may occur before they
                // were set in the try block.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\rundebug.log", false);
                errmsg = ex.Message;
                filepath1 = filename_list;
                return MyDataSet_temp;
            }
        }
        /// <summary>
        /// 解析节点中的商品信息
        /// </summary>
        /// <param name="responeXml"></param>
        /// <param name="firstNode"></param>
        /// <param name="secondNode"></param>
        public void ParseItem(DataRow drShop, string responeXml, string firstNode, string secondNode)
        {
            try
            {
                // Each firstNode element yields one row per secondNode descendant, or a single
                // main-product row when it has none.
                XmlNodeList ndl = GetNodeList(responeXml, firstNode);
                XmlElement xe;
                XmlNodeList xdl;

                foreach (XmlNode node in ndl)
                {

                    xe = (XmlElement)node;
                    // GetElementsByTagName searches all descendants, not only direct children.
                    xdl = xe.GetElementsByTagName(secondNode);
                    DataRow row;
                    if (xdl.Count > 0)
                    {
                        foreach (XmlNode xde in xdl)
                        {
                            row = MyPPItemDt.NewRow();
                            #region 商品主标题数据
                            foreach (KeyValuePair<string, string> kvp in _itemData)
                            {
                                UpdateRowSource(node as XmlElement, row, kvp, false);
                            }
                            #endregion
                            #region 商品SKU数据
                            foreach (KeyValuePair<string, string> kvp in _itemSKUData)
                            {
                                // The SKU map is applied after the main map, so for a column
                                // present in both, such as 条形码, 库存数量 or 销售价格, the SKU node's value
                                // is written last.
                                UpdateRowSource(xde as XmlElement, row, kvp, false);
                                row["店铺编号"] = drShop["店铺编号"];
                                row["平台类型"] = drShop["平台类型"];
                            }

                            #endregion  

                            // Only 产品状态 上架 maps to 出售中; any other value, including empty, maps to
                            // 仓库中.
                            if (row["产品状态"].ToString() == "上架")
                            {
                                row["产品所属"] = "出售中";
                            }
                            else
                            {
                                row["产品所属"] = "仓库中";
                            }

                            //添加一行数据
                            //标识出这个数据是属于哪个表
                            row["是否主产品"] = "0";
                            // SKU rows are marked 是否主产品 0 with 子产品存在 存在; items without SKU nodes
                            // get 1 and 不存在 below.
                            row["子产品存在"] = "存在";
                            MyPPItemDt.Rows.Add(row);
                        }
                    }
                    else
                    {
                        row = MyPPItemDt.NewRow();
                        #region 商品主标题数据
                        foreach (KeyValuePair<string, string> kvp in _itemData)
                        {
                            UpdateRowSource(node as XmlElement, row, kvp, false);
                        }
                        #endregion
                        if (row["产品状态"].ToString() == "上架")
                        {
                            row["产品所属"] = "出售中";
                        }
                        else
                        {
                            row["产品所属"] = "仓库中";
                        }                        

                        //添加一行数据
                        //标识出这个数据是属于哪个表
                        row["是否主产品"] = "1";
                        row["子产品存在"] = "不存在";

                        row["店铺编号"] = drShop["店铺编号"];
                        row["平台类型"] = drShop["平台类型"];
                        MyPPItemDt.Rows.Add(row);
                    }
                }

            }
            catch (Exception ee)
            {
                // An exception stops parsing of this response, but rows already added stay in
                // MyPPItemDt; the message and raw XML are logged.
                Log.WriteLogs("当当解析商品数据", "", "解析商品数据", "异常信息：" + ee.Message + "原始数据:" + responeXml, this.filename + "同步商品解析异常", false);
            }
        }
        #region 商品属性映射表
        /// <summary>
        /// 商品主标题数据
        /// </summary>
        static readonly Dictionary<string, string> _itemData = new Dictionary<string, string>
        {
            {  "商品id","itemID"},
            {  "商品数字id","itemID"},
            {  "品名","itemName"},
            {  "品牌","brand"},
            {  "进货价","stockPrice"},
            {  "市场价","marketPrice"},
            {  "条形码","outerItemID"},
            {  "商品属性","attribute"},          
            {  "商品类别","classificationCode1"},
            {  "产品状态","itemState"},
            {  "主商家编码","itemLocalCode"},
            {  "保修类型","guaranteeRepairType"},
            {  "包退类型","guaranteeReturnType"},
            {  "销售价格","unitPrice"},
            {  "是否支持COD","is_cod"},
            {  "库存数量","stockCount"},
           
        };

        /// <summary>
        /// 商品SKU表数据
        /// </summary>
        static readonly Dictionary<string, string> _itemSKUData = new Dictionary<string, string>
        {
            { "条形码","outerItemID"},
            { "商品属性","specialAttribute"},
            { "规格","specialAttribute"},
            { "销售属性值类","specialAttributeClass"},
            { "销售属性","specialAttribute"},
            { "销售属性值顺序","specialAttributeSeq"},
            {   "库存数量","stockCount"},
            {   "销售价格","unitPrice"},
            {  "产品编号","subItemID"}
        };

        #endregion
        #endregion
    }
}
