/*
 * Pulls a shop's product listings from the marketplace REST API into a single item DataTable.
 * GetItems loads credentials through ItemInit, may run an authorization check, and then calls
 * GetItemByType once for each requested listing status. Each of those calls pages through a list
 * method that returns only item ids, then calls GetItemSingle for every id not seen yet, and
 * ParseItem turns each detail response into rows of MyItemData, one row per SKU or one row for an
 * item without SKUs. The arr list holds the ids already detailed in the current run, so an item
 * that shows up under several statuses is fetched once. GetItems must create MyItemData before
 * GetItemByType or ParseItem use it, and the isrdsproject flag, set from the shop row, switches
 * every request to the RDS variant.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Collections;
using System.Data.SqlClient;
using System.Text;
using DortaRo;
using EldaDor_TaoBao;
using System.Collections.Generic;
using DortaRo.Common;
using System.Data.Odbc;
using System.Data.OleDb;

namespace ElraTec
{
/// <summary>
///Item 的摘要说明
/// </summary>
public class Item:EdbDataCheck, IItem
{
	public Item()
	{
    }

    #region 成员变量

    private Init init = new Init();
    private DortaRo.Common.DataSchemas datas = new DortaRo.Common.DataSchemas();
    /// <summary>
    /// Accumulates every parsed row for the current GetItems run. GetItems replaces it with a fresh
    /// schema table, ParseItem appends to it, and GetItemByType clones its columns for the id-only
    /// page table.
    /// </summary>
    private DataTable MyItemData;
    //加密串
    private string secrets = null;
    /// <summary>
    /// Credential values are refreshed from Init.InitItemList by both ItemInit and GetReq_parms.
    /// TryGetValue leaves a field null when its key is missing.
    /// </summary>
    private string app_key = null;
    private string seller_nick=null;
    private string session = null;
    private string url_jump = null;

    /// <summary>
    /// Receives the second out value of every RetryApi call and is overwritten by each request.
    /// </summary>
    private string isInvalidKey=string.Empty;

    /// <summary>
    /// 旺旺id
    /// </summary>
    private string nick;
    /// <summary>
    /// 是否启用RDS项目
    /// </summary>
    bool isrdsproject = false;
    /// <summary>
    /// rds 地址
    /// </summary>
    string rds_addserver = "";
    /// <summary>
    /// Together with rds_addserver and nick, these values are sent with requests only while
    /// isrdsproject is true.
    /// </summary>
    string rdsid = "";

    TaobaoJsonRestClient client = new TaobaoJsonRestClient();

    #endregion

    private static readonly Dictionary<string, string> _itemSmall = new Dictionary<string, string>{{"商品数字id", "num_iid"}};

    /// <summary>
    /// Maps target column names to child element names of an item node. Several columns read the
    /// same element: 市场价 and 销售价格 both take price, and 主商家编码 and 条形码 both take outer_id, so each
    /// pair ends up with the same value.
    /// </summary>
    private static readonly Dictionary<string, string> _itemData = new Dictionary<string, string>
                                                                       {                                                                           
                                                                           {"商品类别","cid"}, 
                                                                           {"商品数字id","num_iid"},
                                                                           {"商品id","num_iid"},
                                                                           {"商品属性","props"},
                                                                           {"品名","title"},
                                                                           {"库存数量","num"},
                                                                           {"图片地址","pic_url"},
                                                                           {"市场价","price"},
                                                                           {"销售价格","price"},
                                                                            {"上架日期","list_time"},
                                                                            {"下架日期","delist_time"},
                                                                            {"产品状态","approve_status"},
                                                                            {"主商家编码","outer_id"},
                                                                            {"条形码", "outer_id"},
                                                                            {"产品销售属性","property_alias"},
                                                                            {"销售属性名","props_name"},//在销售属性名里选出红、花色等元素
                                                                            {"修改时间","modified"},
                                                                         };
    /// <summary>
    /// 子产品
    /// </summary>
    private static readonly Dictionary<string, string> _itemSKUData = new Dictionary<string, string>
                                                                      {
                                                                          {"市场价", "price"},
                                                                          {"销售价格", "price"},
                                                                          {"库存数量","quantity"},
                                                                          {"商品属性","properties"},
                                                                          {"条形码","outer_id"},
                                                                      };


    /// <summary>
    /// Holds the item ids already detailed. GetItems clears it at the start and at the end of a
    /// run, so the dedup covers all status passes of one run but does not carry over to the next.
    /// </summary>
    private System.Collections.ArrayList arr = new System.Collections.ArrayList();

    #region IItem 成员
    /// <summary>
    /// 初始化参数
    /// </summary>
    /// <param name="dr">参数行</param>
    /// <param name="runbatch">运行批次</param>
    /// <returns>返回Dic</returns>
    public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
    {
        this.Set(dr, "同步商品", runbatch);
        // Each credential is copied into its field. A key that is missing sets the field to null
        // instead of keeping an older value.
        Dictionary<string, string> dic = Init.InitItemList(dr);
        dic.TryGetValue("secrets", out secrets);
        dic.TryGetValue("app_key", out app_key);
        dic.TryGetValue("seller_nick", out seller_nick);
        dic.TryGetValue("session", out session);
        dic.TryGetValue("url_jump", out url_jump);
        // RDS mode needs both the 旺旺ID and the rdsid columns, a non-empty nick, 是否启用 and 是否激活 both
        // equal to "1", and a non-empty server and rdsid. Nothing here sets isrdsproject back to
        // false, so once an instance enters RDS mode it stays there for later rows.
        if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid"))
        {
            nick = dr["旺旺ID"].ToString().Trim();
            if (!string.IsNullOrEmpty(nick))
            {
                // These columns are read by indexer, so a row table that has 旺旺ID and rdsid must
                // also have RDS服务器, 是否启用 and 是否激活.
                rds_addserver = dr["RDS服务器"].ToString().Trim();
                rdsid = dr["rdsid"].ToString().Trim();
                string isStart = dr["是否启用"].ToString().Trim();
                string IsActive = dr["是否激活"].ToString().Trim();
                if (isStart == "1" && !string.IsNullOrEmpty(rds_addserver) && IsActive == "1" && !string.IsNullOrEmpty(rdsid))
                {
                    isrdsproject = true;
                }
            }
        }
        return dic;
    }
    /// <summary>
    /// 执行类似获取宝贝列表
    /// </summary>
    /// <param name="dr">执行测试的DataRow</param>
    /// <param name="is_Guard">是否启用守护线程</param>
    /// <param name="errmsg">输出错误信息</param>
    /// <param name="filepath1">请求的XML文件路径</param>
    /// <returns></returns>
    public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
    {


        ItemInit(dr, runbatch);
        // The dedup list starts empty so ids from an earlier run are not skipped.
        arr.Clear();


        errmsg = null;
        #region
        // For tables other than Table_AX, GetIsRunCheck with "0" returns a status row. The check
        // applies when no row exists, when 启用建权 is "True", or when 同步方式 does not contain 增量, and
        // it is skipped in RDS mode.
        if (dr.Table.TableName != "Table_AX")
        {
            object[] DRData = dr.ItemArray;
            string is_run = "", next_runtime = "", isstart = "";
            DataTable dt = DortaRo.Common.ExcuteSql.GetIsRunCheck(DRData[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
            if (dt.Rows.Count == 0 || dt.Rows[0]["启用建权"].ToString() == "True" || !dr["同步方式"].ToString().Contains("增量"))
            {
                is_run = "True";
            }
            if (is_run == "True" && !isrdsproject)
            {
                // CheckRight only runs when a status row exists. With no row, errmsg stays null,
                // and since null is not equal to "", the follow-up GetIsRunCheck with "1" is not
                // made.
                if (dt.Rows.Count != 0)
                {
                    DortaRo.Common.Log.WriteLogs("", "", "", "店铺编号: " + dr["店铺编号"].ToString() + "同步方式: " + dr["同步方式"].ToString() + "类名: ElraTec.Item ", filename + "\\建权请求记录", false);
                    Check.CheckRight(app_key, secrets, session,seller_nick,url_jump, out errmsg);
                }
                if (errmsg == "")
                {
                    DortaRo.Common.ExcuteSql.GetIsRunCheck(DRData[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                }              
            }
        }
        else//AX上传使用
        {
             // AX uploads always run the authorization check, whatever the RDS state.
             Check.CheckRight(app_key, secrets, session, seller_nick, url_jump, out errmsg);


        }

        // An empty 单据状态 fetches every status group. 出售中 fetches only on-sale items and 仓库中 fetches
        // only the in-stock groups, while any other value returns an empty table.
        string 单据状态 = dr["单据状态"].ToString();
        DataSet result = new DataSet();
        // A new table each run means rows from a previous GetItems call are not carried into this
        // result.
        MyItemData = DataSchemas.SetItemDt();
        filepath1 = filepath;
        string req_str = null;

        // endCount holds the row total after the previous pass, so beginCount is the number of
        // rows that pass added. For example, 30 rows after on-sale gives 30, and 45 rows after
        // for_shelved gives 45 - 30 = 15. These are row counts, so one item with several SKUs adds
        // several.
        int beginCount = 0;
        int endCount = 0;
        if (string.IsNullOrEmpty(单据状态) || 单据状态 == "出售中")
        {
            // req_str only receives the error text of the pass and is not read afterwards.
            GetItemByType(dr, ItemOPType.Onsale, is_Guard, out req_str);
            beginCount = MyItemData.Rows.Count - endCount;
            endCount = MyItemData.Rows.Count;
            downInfoHandler.PostMsg(downLoaderInfo,"", Operation, string.Format("同步状态为在售的商品,共{0}条", beginCount), "", "");
            downInfoHandler.Progress(downLoaderInfo, 1,1, string.Format("同步状态为在售的商品,共{0}条", beginCount), Operation,"同步在售","","");
        }
        if (string.IsNullOrEmpty(单据状态) || 单据状态 == "仓库中")
        {
            GetItemByType(dr, ItemOPType.instock_for_shelved, is_Guard, out req_str);
            beginCount = MyItemData.Rows.Count - endCount;
            endCount = MyItemData.Rows.Count;
            downInfoHandler.PostMsg(downLoaderInfo,"", Operation, string.Format("同步状态为仓库中(等待所有上架的)商品,共{0}条", beginCount), "", "");
            downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("同步状态为仓库中(等待所有上架的)商品,共{0}条", beginCount), Operation, "同步仓库中(等待所有上架的)", "", "");
            // In RDS mode every in-stock type is sent as approve_status instock, so the sold-out
            // and violation passes would repeat the for_shelved query and are left out.
            if (!isrdsproject)
            {
                GetItemByType(dr, ItemOPType.instock_sold_out, is_Guard, out req_str);
                beginCount = MyItemData.Rows.Count - endCount;
                endCount = MyItemData.Rows.Count;
                downInfoHandler.PostMsg(downLoaderInfo,"", Operation, string.Format("同步状态为仓库中(全部卖完)商品,共{0}条", beginCount), "", "");
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("同步状态为仓库中(全部卖完)商品,共{0}条", beginCount), Operation, "同步仓库中(全部卖完)", "", "");
                GetItemByType(dr, ItemOPType.instock_violation_off_shelf, is_Guard, out req_str);
                beginCount = MyItemData.Rows.Count - endCount;
                endCount = MyItemData.Rows.Count;
                downInfoHandler.PostMsg(downLoaderInfo,"", Operation, string.Format("同步状态为仓库中(违规下架的)商品,共{0}条", beginCount), "", "");
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("同步状态为仓库中(违规下架的)商品,共{0}条", beginCount), Operation, "同步仓库中(违规下架的)", "", "");
            }
        }

        // Clearing again keeps this run's ids from suppressing fetches in a later direct
        // GetItemByType call.
        arr.Clear();
        // The result wraps the same MyItemData table the field still refers to.
        result.Tables.Add(MyItemData);
        return result;
        #endregion

    }
    /// <summary>
    /// 执行类似获取宝贝列表
    /// </summary>
    /// <param name="dr">执行测试的DataRow</param>
    /// <param name="is_Guard">是否启用守护线程</param>
    /// <param name="errmsg">输出错误信息</param>
    /// <returns>执行结果</returns>
    public DataSet GetItemByType(DataRow dr,ItemOPType type, bool is_Guard, out string errmsg)
    {
        // The returned DataSet is never filled; the fetched items are written into MyItemData
        // through GetItemSingle and ParseItem.
        errmsg = null;

        DataSet result = new DataSet();

        Dic();

        // A new parameter dictionary per call means banner and page keys from an earlier type do
        // not leak in. A non-empty msg aborts with null.
        Dictionary<string, string> dic = GetReq_parms(dr,out errmsg);
        if (!String.IsNullOrEmpty(errmsg))
            return null;
        if (!dic.ContainsKey("method"))
            dic.Add("method", "");



        #region
        string method = string.Empty;

        StringBuilder sb = new StringBuilder();
        string isinvalid = string.Empty;


        // RDS mode uses a single method and tells the types apart only by approve_status: onsale
        // for Onsale and instock for the rest. url_jump is pointed at the RDS server address.
        if (isrdsproject)
        {
            //RDS用 
            method = "taobao.items.rds.get";
            if (type == ItemOPType.Onsale)
            {
                dic["approve_status"] = "onsale";
            }
            else
            {
                dic["approve_status"] = "instock";
            }           
            dic["rdsid"] = rdsid;
            dic["url_jump"] = rds_addserver;
        }
        else
        {
            // Each in-stock subtype shares the inventory method and differs only by banner. A type
            // with no case here leaves method empty.
            switch (type)
            {
                case ItemOPType.instock_for_shelved:
                    method = "taobao.items.inventory.get";
                    dic.Add("banner", "for_shelved");
                    break;
                case ItemOPType.instock_never_on_shelf:
                    method = "taobao.items.inventory.get";
                    dic.Add("banner", "never_on_shelf");
                    break;
                case ItemOPType.instock_off_shelf:
                    method = "taobao.items.inventory.get";
                    dic.Add("banner", "off_shelf");
                    break;
                case ItemOPType.instock_regular_shelved:
                    method = "taobao.items.inventory.get";
                    dic.Add("banner", "regular_shelved");
                    break;
                case ItemOPType.instock_sold_out:
                    method = "taobao.items.inventory.get";
                    dic.Add("banner", "sold_out");
                    break;
                case ItemOPType.instock_violation_off_shelf:
                    method = "taobao.items.inventory.get";
                    dic.Add("banner", "violation_off_shelf");
                    break;
                case ItemOPType.Onsale:
                    method = "taobao.items.onsale.get";
                    break;
            }
        }

        // Guard mode limits the list to items modified between 开始时间 and 结束时间 of the row.
        if (is_Guard)
        {
            dic.Add("start_modified", dr["开始时间"].ToString());
            dic.Add("end_modified", dr["结束时间"].ToString());
        }
        // List pages ask only for id and title, because the full fields come from the per-item
        // call later.
        dic["fields"] = "num_iid,title";
        dic["method"] = method;
        int totalResults;
        int pageSize = 40;
        int totalPage = 0;

        dic.Add("page_size", pageSize.ToString());
        dic.Add("page_no", "1");

        // Only 商品数字id is filled into this clone, from num_iid, and its ids then drive the detail
        // fetches.
        DataTable outTable = MyItemData.Clone();
        Dictionary<string, string> MyKeyValue = new Dictionary<string, string>
        {
            {"商品数字id", "num_iid"}
        };

        #region 这里循环获取， 仅仅获取num_id
        // RDS gives no page count up front, so pages are requested until a response holds
        // total_results 0, the page number passes 10000, or a response lacks total_results for the
        // third time. Failed tries are not reset after a success, and a failed page is retried
        // without advancing.
        if (isrdsproject)
        {
            //rds 提前获取总页数功能暂时没有，访问10000页终止更方便

            dic["nick"] = nick;
            int i = 1;
            int err_Count = 1;
            bool ret = true;
            while (ret)
            {
                sb.Remove(0, sb.Length);
                dic["page_no"] = i.ToString();
                sb.Append(TaobaoJsonRestClient.RetryApi(dic,"", method, retryMax, secrets, filename, null, null, out isinvalid,out isInvalidKey));
                // The terminating page also contains total_results, so it still passes through
                // AddList before the loop ends.
                if (sb.ToString().Contains("<total_results>0</total_results>"))
                {
                    ret = false;
                }
                if (sb.ToString().Contains("<total_results>"))
                {                   
                    i++;
                    AddList(outTable, sb.ToString(), "item", MyKeyValue);
                }
                else
                {
                    err_Count ++;//获取不到值就端试几次，否则退出循环
                    if (err_Count > 3)
                    {
                        ret = false;
                    }
                }
                if (i > 10000)
                {
                    ret = false;
                }
            }
        }
        else
        {
            // Page 1 is requested first only to read total_results. A response of 10 characters or
            // fewer leaves totalPage at 0, so no pages are fetched.
            sb.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, null, null, out isinvalid, out isInvalidKey));
            if (sb.Length > 10)
            {
                totalResults = Gettotalcount(sb.ToString(), "total_results");

                // Integer division plus one: 79 results at 40 per page gives 2 pages, 80 gives 3
                // with the last empty, and 0 gives 1.
                totalPage = totalResults / pageSize + 1;
            }
            // page_no is removed before each Add and after each page, because Dictionary.Add
            // throws on a key that already exists.
            dic.Remove("page_no");
            for (int i = 1; i <= totalPage; i++)
            {
                sb.Remove(0, sb.Length);
                dic.Add("page_no", i.ToString());
                sb.Append(TaobaoJsonRestClient.RetryApi(dic, "", method, retryMax, secrets, filename, null, null, out isinvalid, out isInvalidKey));
                if (sb.Length > 10)
                {
                    AddList(outTable, sb.ToString(), "item", MyKeyValue);
                }
                dic.Remove("page_no");
            }
        }
        #endregion

        string isok = "商品数字id";
        if (outTable.Rows.Count > 0)
        {
            DataRowCollection drc = outTable.Rows;
            for (int j = 0; j < drc.Count; j++)
            {
                DataRow singledr = drc[j];


                // Ids already in arr from an earlier status pass of the same run are skipped, so
                // each item is detailed once.
                if (!arr.Contains(singledr[isok].ToString()))
                {
                    GetItemSingle(dr, singledr[isok].ToString(), out errmsg);
                    arr.Add(singledr[isok].ToString());
                }

            }
        }
        #endregion

        // Errors from the detail calls are cleared, so every path that reaches here returns a null
        // message.
        errmsg = null;
        return result;
    }

    /// <summary>
    /// Fetches one item's full record by num_iid and hands a response longer than 10 characters to
    /// ParseItem, which appends rows to MyItemData. In RDS mode no field list is sent. Otherwise
    /// the list includes the sku, props_name, property_alias and seller_cids elements that
    /// ParseItem and UpdateDataRowItem read. The returned DataSet is always empty.
    /// </summary>
    public DataSet GetItemSingle(DataRow dr, string num_iid, out string errmsg)
    {
        errmsg = "";
        // The dictionary is rebuilt for each item, so adding num_iid below never meets an existing
        // key.
        Dictionary<string, string> dic = GetReq_parms(dr,out errmsg);
        if (!String.IsNullOrEmpty(errmsg))
            return null;
        if (!dic.ContainsKey("method"))
            dic.Add("method", "");

        #region

        string method = string.Empty;
        StringBuilder sb = new StringBuilder();
        string isinvalid = string.Empty;

        method = "taobao.item.get";

        dic["method"] = method;
        if (isrdsproject)
        {
            //rds取类使用
            dic["rdsid"] = rdsid;
            dic["url_jump"] = rds_addserver;
            dic["nick"] = nick;
            
        }
        else
        { 
            dic["fields"] = "num_iid,title,nick,type,sku,props_name,property_alias,cid,seller_cids,props,input_pids,input_str,pic_url,num,valid_thru,list_time,delist_time,price,approve_status,outer_id,is_virtual,is_timing,violation,modified";

        }

        dic.Add("num_iid", num_iid);
        sb.Append(TaobaoJsonRestClient.RetryApi(dic,"", method, retryMax, secrets, filename, null, null, out isinvalid, out isInvalidKey));
        if (sb.Length > 10)
        {
            ParseItem(dr, sb.ToString(), "item", "sku");
        }

        #endregion

        return new DataSet();
    }

    public void ParseItem(DataRow drShop, string responeXml, string firstNode, string secondNode)
    {
        // GetElementsByTagName searches all descendants of an item, not only its direct children.
        XmlNodeList nodelist = GetNodeList(responeXml, firstNode);
        foreach (XmlNode itemNode in nodelist)
        {
            XmlElement itemElement = (XmlElement)itemNode;
            XmlNodeList skunodelist = itemElement.GetElementsByTagName(secondNode);
            if (skunodelist.Count > 0) //商品有SKU
            {
                foreach (XmlNode skunode in skunodelist)
                {

                    // Item-level columns are filled first, and then the SKU mapping overwrites the
                    // shared columns. Price, 库存数量 (num, then quantity), 商品属性 (props, then
                    // properties) and 条形码 (outer_id) therefore end up with the SKU's values.
                    DataRow myRow = MyItemData.NewRow();
                    foreach (KeyValuePair<string, string> item in _itemData)
                    {
                        KeyValuePair<string, string> pair = item;

                        UpdateRowSource(itemNode, myRow, pair,false);
                    }
                    //特别处理
                    UpdateDataRowItem(itemNode, myRow);
                    foreach (KeyValuePair<string, string> skudataitem in _itemSKUData)
                    {
                        KeyValuePair<string, string> pair = skudataitem;


                        UpdateRowSource(skunode, myRow, pair, false);
                    }

                    string alias = "";
                    if (itemNode.SelectSingleNode("property_alias") != null)
                        alias = itemNode.SelectSingleNode("property_alias").InnerText;
                    // A missing or empty property_alias builds 规格 from the SKU's own
                    // properties_name. Otherwise the seller's alias text is tried first.
                    if (alias == "")
                        ReplacePropsName(skunode, myRow, "规格", "properties_name", "properties");
                    else
                        ReplacePropsNameNew(itemNode, skunode, myRow, "规格", "property_alias", "properties");

                    myRow["店铺编号"] = drShop["店铺编号"];
                    myRow["平台类型"] = drShop["平台类型"];
                    myRow["是否主产品"] = "0";
                    myRow["子产品存在"] = "存在";
                    MyItemData.Rows.Add(myRow);
                }
            }
            else//没有SKU  也写一个子SKU
            {
                // An item without SKUs still gets one row, marked as the main product with no
                // child products.
                DataRow myRow = MyItemData.NewRow();
                foreach (KeyValuePair<string, string> item in _itemData)
                {
                    KeyValuePair<string, string> pair = item;
                    UpdateRowSource(itemNode, myRow, pair, false);

                }
                myRow["是否主产品"] = "1";
                myRow["子产品存在"] = "不存在";
                UpdateDataRowItem(itemNode, myRow);
                MyItemData.Rows.Add(myRow);
                // Setting the shop columns after Rows.Add still lands in the table, because this
                // is the same row object that was added.
                myRow["店铺编号"] = drShop["店铺编号"];
                myRow["平台类型"] = drShop["平台类型"];
            }
        }

    }

    public void UpdateDataRowItem(XmlNode node, DataRow dr)
    {
        // The props_name and approve_status elements must be present, because their InnerText is
        // read without a null check.
        string[,] name = GetCustomerBrand(node.SelectSingleNode("props_name").InnerText);
        // Length counts every cell, so a matched [1,2] result has Length 2 and takes this branch.
        // Cells GetCustomerBrand could not fill stay null and become <无品牌>.
        if (name != null && name.Length > 1)
        {
            if (name[0, 0] != null)
                dr["品牌id"] = name[0, 0].ToString().Trim();
            else
                dr["品牌id"] = "<无品牌>";
            if (name[0, 1] != null)
                dr["品牌"] = name[0, 1].ToString().Trim();
            else
                dr["品牌"] = "<无品牌>";
        }
        else
        {
            dr["品牌"] = "<无品牌>";
        }
        string temp = string.Empty;
        if (node.SelectSingleNode("seller_cids") != null)
        {
            temp = node.SelectSingleNode("seller_cids").InnerText;
            // More than two commas keeps only the first id after dropping the first character. For
            // example, ",12,34,56," gives "12". Otherwise all commas are stripped, so ",12," gives
            // "12" and "12,34" gives "1234".
            if (temp.Length - temp.Replace(",", "").Length > 2)
            {
                temp = temp.Substring(1, temp.Length - 1);
                temp = temp.Substring(0, temp.IndexOf(","));
                dr["自定义类别"] = temp;
            }
            else
            {
                dr["自定义类别"] = temp.Replace(",", "");
            }
        }

        // 销售属性名 gets props_name with each "prop:" prefix from props removed.
        ReplacePropsName(node, dr, "销售属性名", "props_name", "props");
        // Any status other than onsale is recorded as 仓库中.
        if (node.SelectSingleNode("approve_status").InnerText == "onsale")
            dr["产品所属"] = "出售中";
        else
            dr["产品所属"] = "仓库中";
    }

    public void ReplacePropsNameNew(XmlNode node, XmlNode node2, DataRow dr, string col_name, string props_name, string props)
    {
        string returnvalue = "";

        //[产品销售属性]=山羊皮女仕领带,布料:橄榜绿斜纹三色;[销售属性名]=140008981:140777196;员工:r1:colors;
        //[规格] 橄榜绿斜纹三色

        string props_name_value = node.SelectSingleNode(props_name).InnerText;
        // For each SKU property entry, the first item alias entry that contains it as a substring
        // is used with "entry:" removed and a ';' appended. When no alias entry matches, the SKU's
        // properties_name entries are searched the same way, and an entry with no match anywhere
        // adds nothing.
        string props_value = node2.SelectSingleNode(props).InnerText;
        string props_name_tag = node2.SelectSingleNode("properties_name").InnerText;

        string[] props_name_array = props_name_value.Split(';');
        string[] props_array = props_value.Split(';');
        string[] props_name_array_tag = props_name_tag.Split(';');

        foreach (string props_item in props_array)
        {

            int i = 0;
            foreach (string props_name_item in props_name_array)
            {
                // Contains is a substring test, so "1:2" also matches an entry starting "1:20:",
                // and the first match in order wins.
                if (props_name_item.Contains(props_item))
                {
                    returnvalue = returnvalue + props_name_item.Replace(props_item + ":", "") + ";";
                    i = 1; break;
                }
            }
            if (i == 0)
            {
                foreach (string props_name_item in props_name_array_tag)
                {
                    if (props_name_item.Contains(props_item))
                    {
                        returnvalue = returnvalue + props_name_item.Replace(props_item + ":", "") + ";"; break;
                    }

                }
            }

        }

        dr[col_name] = returnvalue;
    }


    public void ReplacePropsName(XmlNode node, DataRow dr, string col_name, string props_name, string props)
    {
        // Every occurrence of each "prop:" text is removed anywhere in the name string. For
        // example, props "1:2;3:4" and name "1:2:颜色:红;3:4:尺码:L" become "颜色:红;尺码:L".
        string props_name_value = node.SelectSingleNode(props_name).InnerText;
        string props_value = node.SelectSingleNode(props).InnerText;
        string[] props_array = props_value.Split(';');
        foreach (string item in props_array)
        {
            props_name_value = props_name_value.Replace(item + ":", "");
        }
        dr[col_name] = props_name_value;
    }

    /// <summary>
    /// 解析品牌
    /// </summary>
    /// <param name="a">返回的字符</param>
    /// <returns>品牌数组</returns>
    string[,] GetCustomerBrand(string a)
    {
        string[,] s = null;
        // Null is returned unless the text contains both "20000" and 品牌. The text from the first
        // "20000" up to the next ';' is split on ':', and parts 1 and 3 fill the id and name
        // cells. For example, "20000:123:品牌:Acme;x" gives 123 and Acme, while fewer than four
        // parts leave both cells null.
        if (a.Contains("20000") && a.Contains("品牌"))
        {
            s = new string[1, 2];
            string k = a.Substring(a.IndexOf("20000"), a.Length - a.IndexOf("20000"));
            if (k.IndexOf(";") > 0)
                k = k.Substring(0, k.IndexOf(";"));
            string[] k1 = k.Split(':');
            if (k1.Length>3)
            {
                s[0, 0] = k1[1];
                s[0, 1] = k1[3];
                
            }


        }
        return s;
    }

    

    #endregion

    #region 变量
    Dictionary<string, string> ItemDic = new Dictionary<string, string>();
    Dictionary<string, string> SkuDic = new Dictionary<string, string>();

    #endregion

    /// <summary>
    /// Rebuilds the request parameters from the shop row and refreshes the credential fields,
    /// except seller_nick. secrets is taken out of the parameter set and passed to RetryApi
    /// separately. The same RDS detection as in ItemInit runs here, so the fetch methods work even
    /// when called without ItemInit. msg is always null.
    /// </summary>
    public Dictionary<string, string> GetReq_parms(DataRow dr,out string msg)
    {
        msg = null;

        Dictionary<string, string> dic = ElraTec.Init.InitItemList(dr);

        dic.TryGetValue("secrets", out secrets);
        dic.TryGetValue("app_key", out app_key);
        dic.TryGetValue("session", out session);
        dic.TryGetValue("url_jump", out url_jump);
        dic.Remove("secrets");

        if (dr.Table.Columns.Contains("旺旺ID") && dr.Table.Columns.Contains("rdsid"))
        {
            nick = dr["旺旺ID"].ToString().Trim();
            if (!string.IsNullOrEmpty(nick))
            {
                rds_addserver = dr["RDS服务器"].ToString().Trim();
                rdsid = dr["rdsid"].ToString().Trim();
                string isStart = dr["是否启用"].ToString().Trim();
                string IsActive = dr["是否激活"].ToString().Trim();
                if (isStart == "1" && !string.IsNullOrEmpty(rds_addserver) && IsActive == "1" && !string.IsNullOrEmpty(rdsid))
                {
                    isrdsproject = true;
                }
            }
        }
        return dic;

    }

    public DataTable AutoUpDList(DataRow dr, DataRow dr2)
    {
        return null;
    }

    /// <summary>
    /// 名称字典
    /// </summary>
    private void Dic()
    {
        string[] ItemStr = { "buyer_nick", "tid" };
        string[] Itemchstr = { "买家会员名", "订单编号" };
        string[] SkuStr = { "status", "refund_status" };
        string[] Skuchstr = { "订单状态", "退款状态" };
        ItemDic = MakeDic(SkuStr, Skuchstr);
        SkuDic = MakeDic(ItemStr, Itemchstr);
    }
}
}
