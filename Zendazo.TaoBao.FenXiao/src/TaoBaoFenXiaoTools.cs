/*
 * Helpers for a stock and shelf-status sync against the Taobao distribution API: they batch
 * product IDs for requests, prepare result columns, parse item XML into rows, read error codes
 * from responses, and write per-product outcomes back to the source rows. InitHandleTable must run
 * before ParseProduct, because it fills the two mapping dictionaries that ParseProduct reads.
 * CheckExist keeps only the rows found in the fetched details and stamps each kept row with its
 * original position in "index". OperResult later uses that "index" to write results back into the
 * source table. Every method catches its own exceptions, logs them, and returns whatever it has
 * built so far.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using DortaRo;
using DortaRo.Common;

namespace Zendazo.TaoBao.FenXiao
{
    /// <summary>
    /// Shares the log file path, the progress handler and Operation with its base class. It holds
    /// the XML-to-column maps between InitHandleTable and ParseProduct.
    /// </summary>
    internal class TaoBaoFenXiaoTools : ZendazoDataCheck
    {
        /// <summary>
        /// 计算单次请求产品
        /// </summary>
        /// <param name="aloneProduct"></param>
        /// <returns></returns>
        internal string CalReProduct(List<string> aloneProduct)
        {
            // Collects the IDs for one request; on failure the catch still returns whatever was
            // taken before the exception.
            List<string> str = new List<string>();
            try
            {
                // The caller's list is consumed from the front, so repeated calls page through it.
                // For example, 45 IDs give 30 joined IDs, then 15, then an empty string once the
                // list is empty.
                if (aloneProduct.Count >= 30)
                {
                    //如果集合里不少于30个产品，那么取30个
                    for (int i = 0; i < 30; i++)
                    {
                        // Remove finds the first equal element, which is index 0 here, so each
                        // pass shifts the next ID to the front.
                        string elr = aloneProduct[0];
                        str.Add(elr);
                        aloneProduct.Remove(elr);
                    }
                }
                else if (aloneProduct.Count < 30 && aloneProduct.Count > 0)
                {
                    //如果集合里少于30个产品，那么全部取出
                    int c = aloneProduct.Count;
                    // The loop only counts down; it runs exactly c times, always reading index 0.
                    for (int i = c; i >= 1; i--)
                    {
                        string elr = aloneProduct[0].ToString();
                        str.Add(elr);
                        aloneProduct.Remove(elr);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误", "", "淘宝分销上下架_获取每次请求的产品", ex.Message, filepath + "_获取产品Err", false);
            }

            // Joins the taken IDs with commas, for example "a,b,c"; no items yields an empty
            // string.
            string[] array = str.ToArray();
            return string.Join(",", array);
        }

        /// <summary>
        /// 为待处理表预处理结果集
        /// </summary>
        internal List<string> InitHandleTable(DataTable preData, DataTable dtProductDeltail)
        {
            try
            {
                //处理产品状态，库存的相关列
                List<string> orProductNames = new List<string>() { "pid", "status", "quantity", "properties" };
                // This list is positionally paired with orProductNames; the pairs become
                // getProductDic, whose keys are XML element names and whose values are column
                // names for ParseProduct.
                List<string> exProductNames = new List<string>() { "商品数字id", "产品状态", "产品库存", "properties" };
                getProductDic = MakeDic(orProductNames.ToArray(), exProductNames.ToArray());
                //处理SKU状态，库存的列
                List<string> orSkuNames = new List<string>() { "outer_id", "quantity", "properties", "id" };
                // This list is paired by position with orSkuNames. Both maps use the key
                // "properties", but on the product side it targets the column "properties" and on
                // the SKU side "sku属性".
                List<string> exSkuNames = new List<string>() { "sku", "sku库存", "sku属性", "skuid" };
                getSkuDic = MakeDic(orSkuNames.ToArray(), exSkuNames.ToArray());
                //合并以上的列
                List<string> thrNames = new List<string>();
                // The merged list contains "properties" twice; the Contains check below stops the
                // second one from adding a duplicate column.
                thrNames.AddRange(exProductNames);
                thrNames.AddRange(exSkuNames);
                //添加列
                foreach (string ch in thrNames)
                {
                    if (!dtProductDeltail.Columns.Contains(ch))
                    {
                        // Every added column is typed as string, matching the InnerText values
                        // ParseProduct writes into it.
                        dtProductDeltail.Columns.Add(ch, Type.GetType("System.String"));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,初始化结果集时", "", "淘宝分销上下架", ex.Message, filepath, false);
            }
            // Runs even if the column setup threw, so the caller always gets the distinct product
            // IDs from preData.
            return MergeProductList(preData, "商品数字ID");//返回前将重复的产品去掉
        }

        /// <summary>
        /// 响应错误信息说明
        /// </summary>
        /// <param name="responseData">获取的xml数据</param>
        /// <returns></returns>
        internal string ResponseHandle(string responseData,out string errMsg)
        {
            // On success the result is "操作成功". On API errors it is the message followed
            // immediately by the code. A response of 10 characters or fewer gives "接口调用错误". A null
            // response throws, and the exception is logged with both strings still empty.
            string erStr = string.Empty;
            errMsg = string.Empty;
            try
            {
                //当返回文档长度不大于10时，说明调用平台API时产生了错误；否则继续判断
                //包含error_response说明产生了错误；有子错误时取子错误的代码和信息，否则取主错误的代码和信息
                //不包含error_response则为操作成功
                if (responseData.Length > 10)
                {
                    if (responseData.Contains("error_response"))
                    {
                        // A sub_code takes precedence over the top-level code because the sub
                        // error carries the more specific reason.
                        if (responseData.Contains("sub_code"))
                        {
                            erStr = DataHelper.GetNodeText(responseData, "sub_code");
                            // The message is returned twice: through errMsg and as the prefix of
                            // the return value.
                            errMsg = DataHelper.GetNodeText(responseData, "sub_msg");
                        }
                        else
                        {
                            erStr = DataHelper.GetNodeText(responseData, "code");
                            errMsg = DataHelper.GetNodeText(responseData, "msg");
                        }
                    }
                    else
                    {
                        erStr = "操作成功";
                    }
                }
                else
                {
                    erStr = "接口调用错误";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误", "", "淘宝分销上下架", ex.Message, filepath, false);
            }
            return errMsg + erStr;
        }

        /// <summary>
        /// 检查无网店数据的待更新产品,并且将无网店数据的行标记为产品获取失败
        /// </summary>
        /// <param name="productDetailList">淘宝产品详细</param>
        /// <param name="prWaitCheck">资料的待检查产品</param>
        /// <returns>返回沿用列的待处理表</returns>
        internal DataTable CheckExist(DataTable productDetailList, DataTable prWaitCheck)
        {
            // Clone copies only the schema, so waitOper starts empty with the same columns as
            // prWaitCheck.
            DataTable waitOper = prWaitCheck.Clone();
            try
            {
                // The "index" column stores each kept row's position in prWaitCheck, which
                // OperResult uses to find the source row again.
                if (!waitOper.Columns.Contains("index")) { waitOper.Columns.Add("index"); }
                for (int i = 0; i < prWaitCheck.Rows.Count; i++)
                {
                    DataRow dr = prWaitCheck.Rows[i];
                    object[] ox = dr.ItemArray;
                    bool exist = true;
                    string skuid = dr["skuid"].ToString();
                    string pid = dr["商品数字id"].ToString();
                    bool ismain = true;
                    // If the flag does not parse as a bool, only "1" marks the main product; any
                    // other value is matched as a variant on both pid and skuid.
                    if (!bool.TryParse(dr["是否主产品"].ToString(), out ismain))
                        ismain = dr["是否主产品"].ToString() == "1";
                    if (ismain)
                    {
                        // A main product only needs its numeric ID to appear among the fetched
                        // details. A variant row must match both the ID and the skuid.
                        exist = productDetailList.Select(string.Format("商品数字id = '{0}'", pid)).Length > 0 ? true : false;
                    }
                    else
                    {
                        exist = productDetailList.Select(string.Format("商品数字id = '{0}' and skuid='{1}'", pid, skuid)).Length > 0 ? true : false;
                    }
                    if (exist)
                    {
                        waitOper.ImportRow(dr);
                        // ImportRow appends at the end, so the last row is the one just imported.
                        waitOper.Rows[waitOper.Rows.Count - 1]["index"] = i.ToString();
                    }
                    else
                    {
                        // A missing row is marked on the source table itself and never reaches
                        // waitOper. OperResult later skips it because its result is already
                        // filled.
                        dr["操作结果"] = "产品获取失败";
                        if (dr.Table.Columns.Contains("存在状态"))
                        {
                            dr["存在状态"] = "软件产品，网店已不存在";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,提取错误消息时", "", "淘宝分销上下架", ex.Message, filepath, false);
            }
            return waitOper;
        }

        /// <summary>
        /// 合并列表
        /// </summary>
        /// <param name="waitHandle">资料得到的待处理列表</param>
        /// <returns></returns>
        internal List<string> MergeProductList(DataTable waitHandle, string str)
        {
            List<string> waitProduct = new List<string>();
            try
            {
                // If the column is absent, the method returns an empty list instead of throwing.
                if (waitHandle.Columns.Contains(str))
                {
                    //根据商品ID去重
                    DataView dw = new DataView(waitHandle);
                    // ToTable with distinct true already drops duplicate rows. The Contains check
                    // also merges values whose string forms are equal, such as a DBNull and an
                    // empty string, both of which become "".
                    DataTable dt = dw.ToTable(true, new string[] { str });
                    foreach (DataRow dr in dt.Rows)
                    {
                        //添加类型待产品对象
                        if (!waitProduct.Contains(dr[str].ToString()))
                        {
                            waitProduct.Add(dr[str].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,去重列时", "", "淘宝分销上下架", ex.Message, filepath, false);
            }
            return waitProduct;
        }

        /// <summary>
        /// 指定错误信息
        /// </summary>
        /// <param name="msg">错误信息</param>
        internal void ShowMsg(string msg)
        {
            // Reports the message through the progress handler with both counts set to 1 and the
            // current Operation.
            downInfoHandler.Progress(downLoaderInfo, 1, 1, msg, Operation, "", "", "");
        }
        /// <summary>
        /// 为操作结果赋值
        /// </summary> 
        /// <param name="returnStr">从存储过程返回的字符串</param>
        /// <param name="existOper">已经操作的产品</param> 
        /// <param name="waitOper">原操作的产品</param>
        internal void OperResult(string pid, string returnStr, DataTable existOper, DataTable waitOper)
        {
            try
            {
                // An empty or null return string from the stored procedure counts as success.
                string str = string.IsNullOrEmpty(returnStr) ? "操作成功" : returnStr;
                // Several existOper rows can share one product ID, one per SKU, so each is mapped
                // back separately.
                DataRow[] dr = existOper.Select(string.Format("商品数字ID = '{0}'", pid));
                foreach (DataRow r in dr)
                {
                    int index = 0;
                    // "index" is the source-row position written by CheckExist. If parsing fails,
                    // index stays 0.
                    int.TryParse(r["index"].ToString(), out index);
                    DataRow rx = waitOper.Rows[index];
                    // Only empty results are filled, so earlier outcomes such as "产品获取失败" are
                    // kept. A row's own result takes priority over str. For example, an empty row
                    // result with an empty returnStr gives "操作成功".
                    if (string.IsNullOrEmpty(rx["操作结果"].ToString()))
                    {
                        rx["操作结果"] = !string.IsNullOrEmpty(r["操作结果"].ToString()) ? r["操作结果"].ToString() : str;
                        // The last-update quantity is copied only together with the result, inside
                        // the same empty-result check.
                        rx["上次更新数量"] = r["上次更新数量"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,为操作结果赋值时", "", "淘宝分销上下架", ex.Message, filepath, false);
            }
        }

        /*
         * 解析下面的格式如下的产品集合XML节点
         * <item_get_response>
            <items>
                <item>
                    <detail_url>
                      http://item.taobao.com/item.htm?id=9358150429
                    </detail_url>
                    <is_lightning_consignment>false</is_lightning_consignment>
                    <is_timing>false</is_timing>
                    <is_virtual>false</is_virtual>
                    <list_time>2011-03-04 11:54:08</list_time>
                    <location>
                    ............................
                    </location>
                    <approve_status>onsale</approve_status>
                    <num>30</num>
                    <approve_status>onsale</approve_status>
                    <num>2252</num>
                    <skus>
                      <sku>
                        <iid>9358150429</iid>
                        <modified>2011-03-22 11:57:22</modified>
                        <num>30</num>
                        <outer_id>130302156</outer_id>
                        <price>0.10</price>
                        <properties>1627207:28320;20021:805251</properties>
                        <quantity>30</quantity>
                        <sku_id>2999803</sku_id>
                        <sku_spec_id>31570899</sku_spec_id>
                        <status>normal</status>
                      </sku>
                      <sku>
                        <iid>9358150429</iid>
                        <modified>2011-03-22 11:57:22</modified>
                        <num>30</num>
                        <outer_id>130302157</outer_id>
                        <price>0.10</price>
                        <properties>1627207:3232483;20021:805251</properties>
                        <quantity>30</quantity>
                        <sku_id>2999804</sku_id>
                        <sku_spec_id>31570900</sku_spec_id>
                        <status>normal</status>
                      </sku>
                    </skus>
                </item>
            </items>
         </item_get_response>
         */
        internal void ParseProduct(string firstNodeName, string secondNodeName, string threeNodeName, DataTable dt, string response)
        {
            try
            {
                //淘宝产品Dic字典   
                Dictionary<string, string> productDic = getProductDic;
                Dictionary<string, string> secondDic = new Dictionary<string, string>();
                //淘宝SKUDic字典
                Dictionary<string, string> skuDic = getSkuDic;
                XmlNodeList firstNds = GetNodeList(response, firstNodeName);
                foreach (XmlNode firstNd in firstNds)
                {
                    // Each top-level node starts a product row built from the mapped child
                    // elements; it is added to dt only after its SKU rows.
                    DataRow dr = dt.NewRow();
                    DataRow dr2 = null;
                    DataRow dr3 = null;
                    List<XmlNodeList> secondList = new List<XmlNodeList>();
                    List<XmlNodeList> threeList = new List<XmlNodeList>();
                    foreach (XmlNode secondNd in firstNd.ChildNodes)
                    {
                        if (productDic.ContainsKey(secondNd.Name))
                        {
                            dr[productDic[secondNd.Name]] = secondNd.InnerText;
                        }
                        if (secondNd.Name == secondNodeName)
                        {
                            // Child lists of the container element are collected first and
                            // processed after all product fields are set, so every SKU row
                            // inherits the full product data.
                            secondList.Add(secondNd.ChildNodes);
                        }
                    }
                    foreach (XmlNodeList li in secondList)
                    {
                        bool isTrue = false;
                        dr2 = dt.NewRow();
                        // The copy carries the product columns forward; dr3 is later copied from
                        // it.
                        dr2.ItemArray = dr.ItemArray;
                        foreach (XmlNode third in li)
                        {
                            if (secondDic.ContainsKey(third.Name))
                            {
                                dr2[secondDic[third.Name]] = third.InnerText;
                                isTrue = true;
                            }
                            if (isTrue)
                            {
                                dt.Rows.Add(dr2);
                            }
                            if (third.Name == threeNodeName)
                            {
                                // threeList is declared once per top-level node, not per
                                // container, so it accumulates across all containers of that node.
                                threeList.Add(third.ChildNodes);
                            }
                        }
                        foreach (XmlNodeList li2 in threeList)
                        {
                            bool isTrue2 = false;
                            dr3 = dt.NewRow();
                            // Each SKU row starts as a copy of the product values, then SKU fields
                            // are filled in. For an item with two SKU elements, dt gets two SKU
                            // rows followed by the item row.
                            dr3.ItemArray = dr2.ItemArray;
                            foreach (XmlNode n in li2)
                            {
                                if (skuDic.ContainsKey(n.Name))
                                {
                                    dr3[skuDic[n.Name]] = n.InnerText;
                                    isTrue2 = true;
                                }
                            }
                            // A SKU element with none of the mapped names adds no row.
                            if (isTrue2)
                            {
                                dt.Rows.Add(dr3);
                            }
                        }
                    }
                    // The product row is added last, so its SKU rows appear before it in dt.
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() logs the stack trace as well. Rows added before the failure stay
                // in dt.
                Log.WriteLogs("淘宝分销获取产品状态及库存错误", "", "淘宝分销上下架_获取产品_解析XML", ex.ToString(), filepath + "_XML数据解析", false);
            }
        }

        /// <summary>
        /// Maps product-level XML element names to result column names. It is filled by
        /// InitHandleTable and read by ParseProduct.
        /// </summary>
        private Dictionary<string, string> getProductDic = new Dictionary<string, string>();
        /// <summary>
        /// Maps SKU-level XML element names to result column names. Like the product map, it is set
        /// up in InitHandleTable.
        /// </summary>
        private Dictionary<string, string> getSkuDic = new Dictionary<string, string>();
    }
}
