/*
 * Downloads distribution products for one shop and turns each product or SKU into a row of an item
 * table. GetItems drives a run: depending on 单据状态 it calls GetItemByType for the up and/or down
 * status, and each call builds parameters through GetReq_parms (which reloads credentials via
 * ItemInit and may run a permission check), requests a first page to learn the total, then fetches
 * every page and hands each response to ParseItem. ParseItem appends to the shared MyItemData
 * field using the _itemData and _itemSKUData column maps, so rows accumulate across both passes
 * until GetItems returns them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using System.Windows.Forms;

using System.Security.Cryptography;

using System.Web;


using DortaRo;
using DortaRo.Common;

namespace Zendazo.TaoBao.FenXiao
{
    public class Item : ZendazoDataCheck, IItem
    {
        /// <summary>
        /// Cached by ItemInit; TryGetValue writes null when a key is absent, replacing the
        /// empty-string start value.
        /// </summary>
        string centaur_account = string.Empty;
        string centaur_pwd = string.Empty;
        string centaur_server = string.Empty;

        Init init = new Init();

        /// <summary>
        /// Sent as page_size and used to compute the page count in GetItemByType.
        /// </summary>
        int pageSize = 20;

        DataSchemas datas = new DataSchemas();
        /// <summary>
        /// Accumulates parsed rows across GetItemByType calls; GetItems replaces it with a fresh
        /// table at the start of each run.
        /// </summary>
        DataTable MyItemData;
        DataTable MyTradeList_temp;

        /// <summary>
        /// Cached by ItemInit; secrets is passed to RetryApi as a separate argument because
        /// GetReq_parms removes it from the request parameters.
        /// </summary>
        string secrets = null;
        string app_key = null;
        string session =null;
        string url_jump = null;

        TaobaoJsonRestClient client = new TaobaoJsonRestClient();

        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            // Runs on every ItemInit call, including the one inside GetReq_parms with an empty
            // runbatch.
            base.Set(dr, "同步商品", runbatch);
            Dictionary<string, string> KeyValueList = Init.InitSystemList(dr);
            KeyValueList.TryGetValue("secrets", out secrets);
            KeyValueList.TryGetValue("app_key", out app_key);
            KeyValueList.TryGetValue("session", out session);
            KeyValueList.TryGetValue("url_jump", out url_jump);
            KeyValueList.TryGetValue("centaur_account", out centaur_account);
            KeyValueList.TryGetValue("centaur_pwd", out centaur_pwd);
            KeyValueList.TryGetValue("centaur_server", out centaur_server);

            return KeyValueList;
        }

        /// <summary>
        /// 获取商品
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            ItemInit(dr, runbatch);
            // filepath is copied only after ItemInit has called base.Set.
            filepath1 = filepath; 
            
            DataSet dataSet = new DataSet();
            MyItemData = DataSchemas.SetItemDt();
            MyTradeList_temp = DataSchemas.SetItemDt();

            errmsg = null;

            int currNum = 0;
            int preNum = 0;

            string state = dr["单据状态"].ToString();
            try
            {
                // Empty 单据状态 runs both passes, 出售中 only up, 仓库中 only down; any other value runs
                // neither and the returned table is empty.
                if (string.IsNullOrEmpty(state) || state == "出售中")
                {
                    GetItemByType(dr, "up", is_Guard, out errmsg);

                    if (MyItemData.Rows.Count > 0)
                    {
                        // MyItemData holds rows from both passes, so the count is a difference: 30
                        // rows after up and 45 after down reports 30, then 15.
                        currNum = MyItemData.Rows.Count - preNum;
                    }
                    preNum = MyItemData.Rows.Count;

                    downInfoHandler.PostMsg(downLoaderInfo, "", Operation, string.Format("同步状态为在售的商品,共{0}条", currNum), "", "");
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("同步状态为在售的商品,共{0}条", currNum), Operation, "同步在售", "", "");
                }
                if (string.IsNullOrEmpty(state) || state == "仓库中")
                {
                    GetItemByType(dr, "down", is_Guard, out errmsg);

                    if (MyItemData.Rows.Count > 0)
                    {
                        currNum = MyItemData.Rows.Count - preNum;
                    }
                    preNum = MyItemData.Rows.Count;

                    downInfoHandler.PostMsg(downLoaderInfo, "", Operation, string.Format("同步状态为仓库中商品,共{0}条", currNum), "", "");
                    downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("同步状态为仓库中商品,共{0}条", currNum), Operation, "同步仓库中", "", "");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; rows parsed before the failure are still
                // returned, and errmsg keeps whatever the last pass set.
                Log.WriteLogs("分销同步商品", "", "分销获取商品", "同步商品出错:" + ex.Message, filepath, false);
            }
            
            dataSet.Tables.Add(MyItemData);
            return dataSet;
        }

        /// <summary>
        /// 根据产品状态获取商品
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="type"></param>
        public void GetItemByType(DataRow dr, string type, bool is_Guard, out string errmsg)
        {
            // Parameters are rebuilt on every call, so the later Add calls for status and page_no
            // do not collide with values from an earlier pass.
            Dictionary<string, string> req_parms = GetReq_parms(dr, out errmsg);
            string errString = string.Empty;
            string methodName = string.Empty;

            methodName = "taobao.fenxiao.products.get";
            req_parms["method"] = methodName;
            // Resets errmsg, so a permission-check message from GetReq_parms is dropped and only
            // parse errors from the page loop reach the caller.
            errmsg = null;

            req_parms["fields"] = "skus";

            // centaur_ values come from the row only when the dictionary does not already hold
            // them.
            if (!req_parms.ContainsKey("centaur_account"))
            {
                req_parms["centaur_account"] = dr["主帐号"].ToString();
            }
            if (!req_parms.ContainsKey("centaur_pwd"))
            {
                req_parms["centaur_pwd"] = dr["主帐号密码"].ToString();
            }
            if (!req_parms.ContainsKey("centaur_server"))
            {
                req_parms["centaur_server"] = dr["服务器"].ToString();
            }

            if (!string.IsNullOrEmpty(type))
            {
                req_parms.Add("status", type);
            }

            if (is_Guard)
            {
                // Guard mode adds the row's 开始时间 and 结束时间 as start_modified and end_modified.
                req_parms.Add("start_modified", dr["开始时间"].ToString());
                req_parms.Add("end_modified", dr["结束时间"].ToString());
            }

            req_parms.Add("page_size", pageSize.ToString());
            req_parms.Add("page_no", "1");

            Dictionary<string, string> dic = new Dictionary<string, string>() {
                { "商品数字id", "pid" }
            };

            int total = 0;
            int pageno_cn = 0;            

            StringBuilder sbret = new StringBuilder();

            // This first request fetches page 1 only to read total_results; its products are not
            // parsed, and page 1 is requested again in the loop.
            sbret.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", methodName, retryMax, secrets, filename, filename, null, out errString));

            if (sbret.Length > 10)
            {
                total = Gettotalcount(sbret.ToString(), "total_results");
                // Ceiling division: total 45 with pageSize 20 gives (45 + 19) / 20 = 3 pages;
                // total 0, or a response of 10 characters or fewer, gives 0 pages and no loop.
                pageno_cn = (total + pageSize - 1) / pageSize;
            }

            // page_no is removed before each Add in the loop because Dictionary.Add throws on an
            // existing key.
            req_parms.Remove("page_no");
            for (int i = 1; i <= pageno_cn; i++)
            {
                sbret.Remove(0, sbret.Length);
                req_parms.Add("page_no", i.ToString());
                sbret.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", methodName, retryMax, secrets, filename, filename, null, out errString));
                if (sbret.Length > 10 && sbret.ToString().Contains("fenxiao_product"))
                {
                    // Each page's parse overwrites errmsg, so only the last parsed page's result
                    // survives.
                    ParseItem(dr, sbret.ToString(), "fenxiao_product", "fenxiao_sku", out errmsg);
                }
                req_parms.Remove("page_no");
            }
        }

        /// <summary>
        /// 通过PID从PID接口获取商品详情
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="num_iid"></param>
        /// <param name="errmsg"></param>
        public string GetItemSingle(DataRow dr, string num_iid, out string errmsg)
        {
            errmsg = null;
            Dictionary<string, string> req_parms = GetReq_parms(dr, out errmsg);

            string methodName = string.Empty;
            string errString = string.Empty;
            StringBuilder responseXml = new StringBuilder();

            methodName = "taobao.fenxiao.products.get";
            req_parms["method"] = methodName;
            req_parms["fields"] = "skus";
            // Fetches only the products named in pids, with no paging; the raw response is
            // returned unparsed, and errmsg carries the permission-check message from
            // GetReq_parms.
            req_parms.Add("pids", num_iid);

            responseXml.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", methodName, retryMax, secrets, null, null, null, out errString));

            return responseXml.ToString();
        }

        /// <summary>
        /// 获取请求参数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetReq_parms(DataRow dr, out string msg)
        {
            msg = null;

            // ItemInit refreshes the cached credentials used by CheckRight below; secrets is then
            // removed so it is not sent as a request parameter.
            Dictionary<string, string> req_dic = ItemInit(dr, "");

            req_dic.Remove("secrets");

            // Rows from tables other than Table_AX go through a stored check state; Table_AX rows
            // always run CheckRight.
            if (dr.Table.TableName != "Table_AX")
            {
                object[] str = dr.ItemArray;

                string isCheckVerify = "";
                // Mode "0" reads the check state for this shop using the row's first column, 店铺编号
                // and key1 to key3.
                DataTable dt_ischeck = ExcuteSql.GetIsRunCheck(str[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                // Verification is wanted when no state row exists or 启用建权 reads True.
                if (dt_ischeck.Rows.Count == 0 || dt_ischeck.Rows[0]["启用建权"].ToString() == "True")
                {
                    isCheckVerify = "True";
                }
                if (isCheckVerify == "True")//如果要获取新密钥
                {
                    // With no state row CheckRight is skipped and msg stays null, so the msg == ""
                    // test fails and mode "1" is not called; mode "1" only follows a CheckRight
                    // that left msg empty.
                    if (dt_ischeck.Rows.Count != 0)
                    {
                        Check.CheckRight(dr, app_key, secrets, session, "", url_jump, out msg);
                    }
                    if (msg == "")//如果没报错
                    {
                        ExcuteSql.GetIsRunCheck(str[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                Check.CheckRight(dr, app_key, secrets, session, "", url_jump, out msg);
            }
            return req_dic;
        }

        /// <summary>
        /// 更新datarow中的列值
        /// </summary>
        /// <param name="node">父节点xml</param>
        /// <param name="dr">DataRow</param>

        public void UpdateDataRowItem(XmlNode node, DataRow dr)
        {
            // Status up maps to 出售中 and any other value to 仓库中; a node without a status child
            // makes SelectSingleNode return null and this line throw.
            if (node.SelectSingleNode("status").InnerText == "up") dr["产品所属"] = "出售中";
            else dr["产品所属"] = "仓库中";
        }

        /// <summary>
        /// 解析出产品信息
        /// </summary>
        /// <param name="drShop"></param>
        /// <param name="responeXml"></param>
        /// <param name="firstNode"></param>
        /// <param name="secondNode"></param>

        public  void ParseItem(DataRow drShop, String responeXml, String firstNode, String secondNode, out string errmsg)
        {
            errmsg = "";
            // A response whose text lacks firstNode is rejected without parsing; rows already in
            // MyItemData are kept.
            if (!responeXml.Contains(firstNode))
            {
                errmsg = "返回数据格式有误！";
            }
            else
            {
                try
                {
                    XmlNodeList newNodelist = GetNodeList(responeXml, firstNode);

                    foreach (XmlNode parent_node in newNodelist)
                    {
                        XmlElement xe = (XmlElement)parent_node;
                        XmlNodeList sku_nodelist = xe.GetElementsByTagName(secondNode);
                        // A product with SKUs gives one row per SKU with 是否主产品 0; without SKUs it
                        // gives a single row with 是否主产品 1. A product with 3 SKUs adds 3 rows.
                        if (sku_nodelist.Count > 0)
                        {
                            foreach (XmlNode node in sku_nodelist)
                            {
                                DataRow newdr = MyItemData.NewRow();
                                foreach (var item in _itemData) //商品信息
                                {
                                    DortaRo.ZendazoDataCheck.UpdateRowSource(parent_node, newdr, item, false);
                                }
                                UpdateDataRowItem(parent_node, newdr);
                                // SKU fields are applied after product fields, so shared columns
                                // such as 库存数量, 销售价格, 条形码, 主商家编码 and 商品属性 end up holding the SKU
                                // values.
                                foreach (var item in _itemSKUData)//单品信息
                                {
                                    DortaRo.ZendazoDataCheck.UpdateRowSource(node, newdr, item, false);
                                    newdr["店铺编号"] = drShop["店铺编号"];
                                    newdr["平台类型"] = drShop["平台类型"];
                                }

                                newdr["是否主产品"] = "0";
                                newdr["子产品存在"] = "存在";

                                MyItemData.Rows.Add(newdr);
                            }
                        }
                        else
                        { //取出item_node，更新Mydatatable
                            DataRow newdr = MyItemData.NewRow();
                            foreach (var item in _itemData) //商品
                            {
                                DortaRo.ZendazoDataCheck.UpdateRowSource(parent_node, newdr, item, false);
                            }
                            newdr["是否主产品"] = "1";
                            newdr["子产品存在"] = "不存在";
                            UpdateDataRowItem(parent_node, newdr);

                            MyItemData.Rows.Add(newdr);
                            // The row is already in the table, so setting the shop columns after
                            // Rows.Add still updates the stored row.
                            newdr["店铺编号"] = drShop["店铺编号"];
                            newdr["平台类型"] = drShop["平台类型"];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rows added before the exception remain in MyItemData.
                    errmsg = "解析xml数据出错：" + ex.Message;
                }
            }
        }

        /// <summary>
        /// 商品基本信息“未”匹配字段：销售品名, 采购状态, 销售状态, 是否主产品,来源, 记录数, 备注, 备用1~9,退货说明
        /// </summary>
        private static readonly Dictionary<string, string> _itemData = new Dictionary<string, string>{
                 { "商品id", "pid" }, 
                 { "商品数字id", "pid" }, 
                 {"品名","name"},
                 {"图片地址","pictures"},
                 { "采购次数", "orders_count" }, 
                 { "修改时间", "modified" }, 
                 { "商品类别", "productcat_id" }, 
                 { "主商家编码", "outer_id" }, 
                 { "销售价格", "standard_price" }, 
                 { "条形码", "outer_id" }, 
                 { "库存数量", "quantity" },
                 { "商品属性", "properties" },
                 { "产品状态", "status" }
        };
        /// <summary>
        /// 单品信息字段对照
        /// </summary>
        private static readonly Dictionary<string,string> _itemSKUData = new Dictionary<string, string>{
                 { "库存数量", "quantity" }, 
                 { "销售价格", "cost_price" }, 
                 { "条形码", "outer_id" }, 
                 { "规格", "name" }, 
                 { "单品销售属性", "properties" },
                 { "商品属性", "properties" },
                 { "主商家编码", "outer_id" },
                  { "skuid", "id" }
        };

        /// <summary>
        /// 写入采购系统帐号参数
        /// </summary>
        /// <param name="dic"></param>
        private void GetReq_parms(Dictionary<string, string> dic)
        {
            // Copies the centaur_ values cached by ItemInit, so ItemInit must have run first; keys
            // that were absent from its dictionary are written as null.
            dic["centaur_pwd"] = centaur_pwd;
            dic["centaur_account"] = centaur_account;
            dic["centaur_server"] = centaur_server;
        }
    }
}
