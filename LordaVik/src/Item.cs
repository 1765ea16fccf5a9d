/*
 * Pulls a shop's product catalogue from a remote JSON router API and flattens it into a DataTable
 * of Chinese-named columns. GetItems first calls ItemInit for credentials. It then has
 * GetItemByType page through the listing and/or delisting method, collecting bare product ids into
 * MyItemData_temp. For each id it calls GetItemSingle, which fetches full product and SKU data and
 * copies the resulting rows into MyItemData. Responses are turned from JSON into XML with Json.NET
 * and mapped through the static dictionaries, whose keys are column names and whose values are
 * child element names. GetItemSingle clones MyItemData, so GetItems must have created both tables
 * before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using DortaRo;
using DortaRo.Json;
using DortaRo.Common;
using Newtonsoft.Json;
using LordaVik;

namespace LordaVik
{
    /// <summary>
    ///  同步商品类
    /// </summary>
    public class Item : ZendazoDataCheck, IItem
    {
        /// <summary>
        /// 接口地址
        /// </summary>
        private string URL = @"http://gw.api.360buy.com/routerjson?";

        /// <summary>
        /// API版本号
        /// </summary>
        private string V = "2.0";

        /// <summary>
        /// Filled by ItemInit and used to sign and send every request; startTime and endTime are
        /// read only on the is_Guard path of GetItemByType.
        /// </summary>
        private string app_key = "";
        private string access_token = "";
        private string app_secret = "";
        private string sellerType = "";
        private string startTime = "";
        private string endTime = "";
        /// <summary>
        /// 获取的所有商品的列表
        /// </summary>
        DataTable MyItemData;

        /// <summary>
        /// 获取中转数据
        /// </summary>
        DataTable MyItemData_temp;

        /// <summary>
        /// 需要保存在数据集的数据
        /// </summary>
        private static readonly Dictionary<string, string> smallDic = new Dictionary<string, string>()
        {
            {"商品id","ware_id"},
        };
        #region 需要保存在数据集的数据
        /// <summary>
        /// Keys are target columns and values are response element names. An empty value means
        /// Add_Info skips the key: 平台类型, 店铺编号, 子产品存在 and 是否主产品 are set afterwards through
        /// UpdateRowSource, and 产品简介 is not filled here. Several columns read the same element; for
        /// example cid feeds 商品类别, 分类 and 产品类别.
        /// </summary>
        private static readonly Dictionary<string, string> itemDic = new Dictionary<string, string>()
        {
            {"店铺编号",""},
            {"商品类别","cid"},
            {"分类","cid"},
            {"厂家货号","item_num"},
            {"品名","title"},
            {"图片地址","logo"},
            {"平台类型",""},
            {"子产品存在",""},
            {"产品类别","cid"},
            {"上架日期","online_time"},
            {"下架日期","offline_time"},
            {"产品状态","ware_status"},
            {"重量","weight"},
            {"产品简介",""},
            {"品牌id","producter"},
            {"规格","wrap"},
            {"货号","item_num"},
            {"是否主产品",""}
        };
       
        //创建存储子产品的字典
        private static readonly Dictionary<string, string> sKUDic = new Dictionary<string, string>()
        {
            {"商品属性","attributes"},
            {"库存数量","stock_num"},
            {"市场价","market_price"},
            {"销售价格","jd_price"},
            {"主商家编码","ware_id"},
            {"条形码","outer_id"},
            {"进货价","cost_price"},
            {"产品销售属性","attributes"},
            {"销售属性名","attributes"},
            {"修改时间","modified"},
            {"商品数字id","sku_id"},//京东SKU-ID
            {"商品类别","cid"},
            {"商品id","ware_id"}
        };


        #endregion

        /// <summary>
        /// Returns the shop's parameter dictionary minus the entries that are kept in fields and
        /// are not request parameters.
        /// </summary>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            // Hands the shop row, the task label and the batch to the base class before any
            // request is made.
            base.Set(dr, "同步商品", runbatch);
            Dictionary<string, string> myPara = LordaVik.Init.InitItemList(dr);
            myPara.TryGetValue("access_token", out this.access_token);
            myPara.TryGetValue("app_key", out this.app_key);
            myPara.TryGetValue("sellerType", out this.sellerType);
            myPara.TryGetValue("app_secret", out this.app_secret);
            myPara.TryGetValue("start_time", out this.startTime);
            myPara.TryGetValue("end_time", out this.endTime);

            // When a key is missing, TryGetValue writes null, so a list without v or url replaces
            // the defaults above with null; the same holds for the credential fields.
            myPara.TryGetValue("v", out this.V);
            myPara.TryGetValue("url", out this.URL);
            myPara.Remove("sellerType");
            myPara.Remove("start_time");
            myPara.Remove("end_time");
            myPara.Remove("url");
            return myPara;
        }
        /// <summary>
        /// 取得所有商品的列表（主接口）
        /// </summary>
        /// <param name="dr">店铺参数</param>
        /// <param name="runbatch">运行批次</param>
        /// <param name="errmsg">错误描叙信息</param>
        /// <returns></returns>
        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            // Must run first, because every request below is signed with the app_key, app_secret
            // and access_token it stores.
            Dictionary<string, string> myPara = ItemInit(dr, runbatch);
            #region 公共参数

            //文件路径变量
            filepath1 = filepath;
            // The errmsg values written by the helper calls below are overwritten call by call, so
            // the caller receives only the last one.
            errmsg = "";



            #endregion

            #region 运单列表

            //定义数据
            MyItemData = DataSchemas.SetItemDt();

            // The id table shares MyItemData's schema, but only 商品id and the shop fields are
            // filled in it; detailed rows go to MyItemData.
            MyItemData_temp = MyItemData.Clone();

            DataSet DsItem = new DataSet();

            // Any exception in the listing or detail phase is logged here. The method still
            // returns the DataSet with whatever rows MyItemData holds by then.
            try//捕获获取数据异常
            {
                //服务参数赋值
                string status = dr["单据状态"].ToString();
                // Timestamps use a 24-hour yyyy-MM-dd HH:mm:ss form, the same form every request
                // in this class signs.
                string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").ToString(System.Globalization.CultureInfo.InvariantCulture);

                myPara.Add("timestamp", timestamp);

                myPara.Add("method", "360buy.wares.search");

                Dictionary<string, string> dic_post = new Dictionary<string, string>();//post提交的请求串

                //操作类型参数固定写法
                string method = "";

                string param_data = string.Format(@"360buy_param_json{{""page"":""{0}"",""page_size"":""{1}""}}", "1", "20");
                string param_data_post = string.Format(@"360buy_param_json={{""page"":""{0}"",""page_size"":""{1}""}}", "1", "20");

                // Both counts come from the growing id table. Example: if the listing method adds
                // 30 rows and the delisting method adds 12 more, CHANGE_num is 30 and DESELATE_num
                // is 42 - 30 = 12.
                int CHANGE_num = 0;                 //判断是否为在售商品
                int DESELATE_num = 0;               //判断是否为下架商品

                //status为空获取出售中以及草稿箱，status不为空时获取单据状态内容
                if (string.IsNullOrEmpty(status) || status == "出售中")
                {
                    // An empty 单据状态 runs both branches. 出售中 runs only this one, 仓库中 runs only the
                    // next, and any other status fetches nothing, which returns an empty table.
                    method = @"360buy.ware.listing.get";
                    GetItemByType(dr, method, false, out errmsg);
                    CHANGE_num = MyItemData_temp.Rows.Count;
                }
                if (string.IsNullOrEmpty(status) || status == "仓库中")
                {
                    method = @"360buy.ware.delisting.get";
                    GetItemByType(dr, method, false, out errmsg);
                    DESELATE_num = MyItemData_temp.Rows.Count - CHANGE_num;
                }
                // Detail requests are made one at a time, one per collected id, in the order the
                // listing pages returned them.
                foreach (DataRow itemData1 in MyItemData_temp.Rows)
                {
                    GetItemSingle(dr, itemData1["商品id"].ToString(), out errmsg);
                }
            }
            catch (Exception ex)
            {
                // The log goes to the 京东同步商品异常 subfolder under the base class's filename path.
                Log.WriteLogs("京东同步商品", "", "同步商品", "同步商品异常：" + ex.Message, filename + "\\京东同步商品异常", false);
            }
            // Empties the id table once details are fetched; only MyItemData is put into the
            // returned DataSet.
            MyItemData_temp.Clear();

            DsItem.Tables.Add(MyItemData);
            return DsItem;

            #endregion

        }

        /// <summary>
        /// 取得商品的列表
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="IMethod"></param>
        /// <param name="is_Guard"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public DataSet GetItemByType(DataRow dr, string IMethod, bool is_Guard, out string errmsg)
        {

            // First sends page 1 only to read the total count, then loops from page 1 to
            // page_total, adding one id row per ware_infos element to MyItemData_temp. Page 1 is
            // therefore requested twice.
            Dictionary<string, string> dic_post = new Dictionary<string, string>();//post提交的请求串
            errmsg = "";
            StringBuilder sb = new StringBuilder();
            string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").ToString(System.Globalization.CultureInfo.InvariantCulture);

            int page_total = 0;
            int page_size = 100;
            int page_num = 1;

            string page_data = "";
            string postData = "";

            // With is_Guard the query is narrowed to the startTime–endTime modification window;
            // GetItems always passes false.
            if (is_Guard)
            {
                page_data = string.Format(@"360buy_param_json{{""end_modified"":""{0}"",""page"":""{1}"",""page_size"":""{2}"",""start_modified"":""{3}""}}", endTime, page_num.ToString(), page_size, startTime);
                postData = string.Format(@"360buy_param_json={{""end_modified"":""{0}"",""page"":""{1}"",""page_size"":""{2}"",""start_modified"":""{3}""}}", endTime, page_num.ToString(), page_size, startTime);
            }
            else
            {
                page_data = string.Format(@"360buy_param_json{{""page"":""{0}"",""page_size"":""{1}""}}", page_num.ToString(), page_size.ToString());
                postData = string.Format(@"360buy_param_json={{""page"":""{0}"",""page_size"":""{1}""}}", page_num.ToString(), page_size.ToString());
            }

            // The signature covers page_data, which holds the same parameter JSON as postData but
            // without the equals sign, so both strings must be kept in step.
            string sign = EncryptUtil.Signature(page_data, IMethod, timestamp, access_token, app_key, app_secret);

            dic_post["v"] = this.V;
            dic_post["app_key"] = app_key;
            dic_post["sign"] = sign;
            dic_post["method"] = IMethod;
            dic_post["timestamp"] = timestamp;
            dic_post["access_token"] = access_token;
            dic_post["format"] = "json";

            string returnStr = string.Empty;

            // RetryApi sends the request up to retryMax times, a limit held by the base class, and
            // its response text is appended to sb.
            sb.Append(JsonRestClient.RetryApi(dic_post, URL, postData, retryMax, filename, filename_detail, "", out returnStr));
            // A response without the substring total is treated as a failed call: it is logged and
            // nothing is added to the id table.
            if (!sb.ToString().Contains("total"))////返回错误，表示发送有问题，写日志文件
            {
                Log.WriteLogs("京东同步商品", "", "同步商品", "同步商品异常：" + sb.ToString(), filename + "\\京东同步商品异常", false);
                return null;
            }


            int resultsCount = 0;
            // Json.NET turns the JSON into XML so elements can be found by name. If several total
            // elements exist, the last one parsed wins, and text that does not parse leaves the
            // count at 0.
            XmlDocument xm = JsonConvert.DeserializeXmlNode(sb.ToString());
            XmlNodeList xml = xm.GetElementsByTagName("total");
            foreach (XmlNode xnode in xml)
            {
                int.TryParse(xnode.InnerText, out resultsCount);
            }

            // Integer division plus one. Example: total 250 with page_size 100 gives 2 + 1 = 3
            // pages. Total 200 also gives 3, the last page being empty, and total 0 gives 1.
            page_total = resultsCount / page_size + 1;

            // Cleared so the first response does not mix with the page responses appended to the
            // same builder.
            sb.Remove(0, sb.Length);


            for (; page_num <= page_total; page_num++)
            {
                // Each page gets a fresh timestamp and signature; the other dic_post entries are
                // reused from the count request.
                timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (is_Guard)
                {
                    page_data = string.Format(@"360buy_param_json{{""end_modified"":""{0}"",""page"":""{1}"",""page_size"":""{2}"",""start_modified"":""{3}""}}", endTime, page_num.ToString(), page_size.ToString(), startTime);
                    postData = string.Format(@"360buy_param_json={{""end_modified"":""{0}"",""page"":""{1}"",""page_size"":""{2}"",""start_modified"":""{3}""}}", endTime, page_num.ToString(), page_size.ToString(), startTime);
                }
                else
                {
                    page_data = string.Format(@"360buy_param_json{{""page"":""{0}"",""page_size"":""{1}""}}", page_num.ToString(), page_size);
                    postData = string.Format(@"360buy_param_json={{""page"":""{0}"",""page_size"":""{1}""}}", page_num.ToString(), page_size);
                }

                sign = EncryptUtil.Signature(page_data, IMethod, timestamp, access_token, app_key, app_secret);

                dic_post["sign"] = sign;
                dic_post["timestamp"] = timestamp;


                sb.Append(JsonRestClient.RetryApi(dic_post, URL, postData, retryMax, filename, filename_detail, "", out returnStr));

                // A page without ware_infos, such as an error or an empty page, is skipped without
                // logging.
                if (sb.ToString().Contains("ware_infos"))
                {
                    XmlDocument xm_1 = JsonConvert.DeserializeXmlNode(sb.ToString());
                    XmlNodeList xml_1 = xm_1.GetElementsByTagName("ware_infos");

                    if (xml_1 != null)
                    {
                        // smallDic maps only 商品id, so each listed product contributes a row with
                        // just its id and the shop fields that AddTableInfo stamps.
                        this.AddTableInfo(this.MyItemData_temp, xml_1, smallDic, dr);

                    }
                }

                sb.Remove(0, sb.Length);

            }

            // Returns null on every path; callers get the results through MyItemData_temp.
            return null;
        }

        /// <summary>
        /// 取得单个商品的信息（360buy.ware.get）
        /// </summary>
        /// <param name="num_iid">要查询的商品id</param>
        /// <returns></returns>
        public DataSet GetItemSingle(DataRow dr, string num_iid, out string errmsg)
        {
            // Builds rows for one product in a local clone of MyItemData, then copies them into
            // MyItemData in the finally block.
            errmsg = "";
            DataTable dtGetItemsingle = MyItemData.Clone();

            //服务参数赋值
            string method = "360buy.ware.get";
            Dictionary<string, string> dic_post = new Dictionary<string, string>();//post提交的请求串

            string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").ToString(System.Globalization.CultureInfo.InvariantCulture);

            // The fields parameter is sent empty, so the signed JSON carries "fields":"".
            string fields = "";

            string param_data = @"360buy_param_json{""fields"":""" + fields + @""",""ware_id"":""" + num_iid + @"""}";
            string param_data_post = @"360buy_param_json={""fields"":""" + fields + @""",""ware_id"":""" + num_iid + @"""}";


            string sign = EncryptUtil.Signature(param_data, method, timestamp, access_token, app_key, app_secret);

            dic_post["v"] = this.V;
            dic_post["app_key"] = app_key;
            dic_post["sign"] = sign;
            dic_post["method"] = method;
            dic_post["timestamp"] = timestamp;
            dic_post["access_token"] = access_token;
            dic_post["format"] = "json";

            StringBuilder sb = new StringBuilder();
            //返回请求获得的字符串
            string returnStr = string.Empty;
            //发送请求获得返回数据
            sb.Append(JsonRestClient.RetryApi(dic_post, URL, param_data_post, retryMax, filename, filename_detail, "", out returnStr));

            try
            {
                //若商品存在则解析数据；若数据为非json格式则无法加入datatable；若不存在则取后一条数据
                if (sb.ToString().Contains("ware"))
                {
                    // The check is a plain substring test on the whole response. Add_Info makes
                    // one row per skus element and fills product columns from the ware element.
                    Add_Info(dtGetItemsingle, sb.ToString(), "ware", itemDic, "skus", sKUDic, dr);
                }

            }
            catch (Exception ex)
            {
                Log.WriteLogs("同步商品", "", "", ex.ToString(), filepath_base + "\\运行错误", false);
            }
            finally
            {
                // Runs even when parsing throws, so rows already added to the local table are
                // still copied.
                string LOCK;
                lock (LOCK = "LOCK")
                {
                    // The copy happens only while the id table has rows, which holds when GetItems
                    // calls this from its loop over that table.
                    if (MyItemData_temp.Rows.Count > 0)
                    {
                        foreach (DataRow drGetItemsingle in dtGetItemsingle.Rows)
                        {
                            MyItemData.ImportRow(drGetItemsingle);
                        }
                    }
                }
                sb.Remove(0, sb.Length);
            }
            return null;
        }

        #region
        /// <summary>
        /// 取得SKU的列表信息（SKU）
        /// </summary>
        /// <param name="num_iid">要查询的商品编号的数组，以逗号分割</param>
        /// <param name="errmsg">错误描述</param>
        /// <returns></returns>
        public DataSet GetSKUSingle(DataRow dr, string num_iid, out string errmsg)
        {
            // Requests the SKUs for the comma-separated ware ids in num_iid and parses the skus
            // elements; null is returned on every path.
            errmsg = "";

            #region SKU通用变量
            string method = "360buy.ware.skus.get";     //调用服务类型
            //SKU请求的公共参数信息赋值
            Dictionary<string, string> dic_post = new Dictionary<string, string>();//post提交的请求串


            #endregion

            #region SKU获取每个运单的基本数据
            //SKU请求的公共参数信息赋值
            errmsg = null;

            string ware_ids = num_iid;

            string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").ToString(System.Globalization.CultureInfo.InvariantCulture);

            // The optional fields are fixed; both the signed string and the posted string embed
            // the same list and ids.
            string fields = "attributes,cost_price,created,jd_price,market_price,modified,outer_id,status,shop_id,sku_id,stock_num,ware_id";
            string param_data = string.Format(@"360buy_param_json{{""optional_fields"":""{0}"",""ware_ids"":""{1}""}}", fields, ware_ids);
            string param_data_post = string.Format(@"360buy_param_json={{""optional_fields"":""{0}"",""ware_ids"":""{1}""}}", fields, ware_ids);
            string sign = EncryptUtil.Signature(param_data, method, timestamp, access_token, app_key, app_secret);

            dic_post["v"] = this.V;
            dic_post["app_key"] = app_key;
            dic_post["sign"] = sign;
            dic_post["method"] = method;
            dic_post["timestamp"] = timestamp;
            dic_post["access_token"] = access_token;
            StringBuilder sb = new StringBuilder();

            //返回请求获得的字符串
            string returnStr = string.Empty;
            //发送请求获取数据
            sb.Append(JsonRestClient.RetryApi(dic_post, URL, param_data_post, retryMax, filename, filename_detail, "", out returnStr));

            // A response lacking the substring skus is treated as an error and returns at once,
            // without logging.
            if (!sb.ToString().Contains("skus"))//返回错误，表示发送有问题
            {
                return null;
            }
            XmlDocument xm = JsonConvert.DeserializeXmlNode(sb.ToString());
            XmlNodeList skus = xm.GetElementsByTagName("skus");

            sb.Remove(0, sb.Length);



            #endregion

            return null;
        }
        #endregion

        /// <summary>
        /// Parses the response and first appends one row per SKU element via AddTableInfo. It then
        /// writes the product-level values from every itemNode element onto each of those rows, so
        /// later elements overwrite earlier ones. A product with no SKU elements gets no rows,
        /// because the table starts empty and the loop has nothing to visit.
        /// </summary>
        public void Add_Info(DataTable myItemData, string xmlNodeList, string itemNode, Dictionary<string, string> dic_1, string skuName,
        Dictionary<string, string> dic_2, DataRow dataRow)
        {
            // Only a null string returns here; text that is not JSON throws from
            // DeserializeXmlNode, and GetItemSingle logs it.
            if (xmlNodeList == null)
                return;

            var xm = JsonConvert.DeserializeXmlNode(xmlNodeList);

            var xmlItemList = xm.GetElementsByTagName(itemNode);
            var xmlSKUList = xm.GetElementsByTagName(skuName);

            #region 获取一件商品下多SKU列表信息
            if (xmlSKUList != null)
            {
                AddTableInfo(myItemData, xmlSKUList, dic_2, dataRow);
            }
            #endregion

            #region 将获取的商品信息入表
            foreach (DataRow rowitem in myItemData.Rows)
            {
                foreach (XmlNode xmlItem in xmlItemList)
                {
                    // A failure while mapping one element is logged, and the next element is still
                    // tried.
                    try
                    {
                        ////获取商品详细信息入表
                        foreach (var item in dic_1)
                        {
                            // Empty mapping values mark columns that are filled later in this
                            // method or not at all.
                            if (string.IsNullOrEmpty(item.Value))
                            {
                                continue;
                            }

                            XmlNode temp = xmlItem.SelectSingleNode(item.Value);
                            if (temp == null)
                            {
                                continue;
                            }

                            if (!myItemData.Columns.Contains(item.Key))
                            {
                                continue;
                            }

                            // The value is stored through the base class helper by column name;
                            // the column's existence was checked just above.
                            UpdateRowSource(rowitem, temp.InnerText, item.Key);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.Write(ex.Message);
                        Log.WriteLogs("解析数据异常", "", "解析数据异常", "异常信息：" + ex.Message, filename + "\\数据解析异常", false);
                    }
                }
                //遍历数据表修改数据源
                if (myItemData != null)
                    if (myItemData.Rows.Count > 0)
                        if (rowitem["产品状态"] != null && rowitem["产品状态"].ToString().ToUpper() == "ON_SALE")
                        {
                            // The status is upper-cased first, so ON_SALE matches in any case;
                            // every other value, including an empty one, maps to 仓库中.
                            UpdateRowSource(rowitem, "出售中", "产品所属");
                        }
                        else
                        {
                            UpdateRowSource(rowitem, "仓库中", "产品所属");
                        }
                //判断商品是否为主产品
                if (myItemData != null)
                    if (myItemData.Rows.Count != 1)
                    {
                        // Inside this loop the table has at least one row, so this branch means
                        // several SKU rows. Example: a product with 3 SKUs gives 3 rows, each
                        // marked 0 and 存在.
                        UpdateRowSource(rowitem, "0", "是否主产品");
                        UpdateRowSource(rowitem, "存在", "子产品存在");
                        UpdateRowSource(rowitem, dataRow["平台类型"].ToString(), "平台类型");
                        UpdateRowSource(rowitem, dataRow["店铺编号"].ToString(), "店铺编号");

                    }
                    else if (myItemData != null)
                        if (myItemData.Rows.Count == 1)
                        {
                            // A single row is marked as the main product with no sub-products,
                            // overwriting the 0 and 1 that AddTableInfo set.
                            UpdateRowSource(rowitem, "1", "是否主产品");
                            UpdateRowSource(rowitem, "不存在", "子产品存在");
                            UpdateRowSource(rowitem, dataRow["平台类型"].ToString(), "平台类型");
                            UpdateRowSource(rowitem, dataRow["店铺编号"].ToString(), "店铺编号");
                        }
            }
            #endregion
        }

        /// <summary>
        /// Makes one new row per XML node, copies the mapped child texts into it, stamps the
        /// main-product flags and the shop's platform type and shop number, and appends it.
        /// </summary>
        public void AddTableInfo(DataTable dt, XmlNodeList xml, Dictionary<string, string> dic, DataRow drData)
        {
            // A null table, node list or mapping adds nothing.
            if (dt == null || xml == null || dic == null)
                return;

            //真实商品中获取想要的数据
            foreach (XmlNode item in xml)
            {
                DataRow newRow = dt.NewRow();

                foreach (var nodeItem in dic)
                {
                    // Entries with an empty key or value, and columns the table lacks, are
                    // skipped, so dictionaries can list keys that not every schema has.
                    if (string.IsNullOrEmpty(nodeItem.Key) || string.IsNullOrEmpty(nodeItem.Value))
                        continue;

                    if (dt.Columns.Contains(nodeItem.Key) == false)
                        continue;

                    if (item.SelectSingleNode(nodeItem.Value) == null)
                        continue;

                    // The text is assigned as a string. A value the column type cannot take makes
                    // DataRow throw, and the exception reaches the caller's catch.
                    newRow[nodeItem.Key] = item.SelectSingleNode(nodeItem.Value).InnerText;
                }
                if (newRow == null)
                { continue; }

                // These defaults mark every new row as a sub-product; for detail rows Add_Info
                // later replaces them according to the row count.
                UpdateRowSource(newRow, "0", "是否主产品");
                UpdateRowSource(newRow, "1", "子产品存在");
                // The shop row must have 平台类型 and 店铺编号 columns, or this indexer throws.
                UpdateRowSource(newRow, drData["平台类型"].ToString(), "平台类型");
                UpdateRowSource(newRow, drData["店铺编号"].ToString(), "店铺编号");

                dt.Rows.Add(newRow);
            }
        }

    }
}
