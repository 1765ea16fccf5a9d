/*
 * Synchronises shop stock quantities and listing state with a remote JSON router API, one
 * DataTable row at a time. UpDownInit (or ItemInit) loads credentials from Init.InitUporDown into
 * instance fields, which GetReq_parms and every request method then read, so one of them must run
 * before any API call. UpdateUpDownInfo is the batch path. It first fetches the current status of
 * every item in batches of ten through NnmidGet and getsta. Then, for each row, it pushes stock
 * through Updatestock, lists through DownorUpItem when needed, and writes the outcome back into
 * the row. The single-row entry points ItemInformation, DownItemInformation and UpItemSku go
 * through UpdateSKU, UpItem and DownItem; UpItem and DownItem resolve the item id with GetWare_id
 * first. Most methods sign a hand-built JSON parameter string, make up to three outer attempts,
 * and report outcomes as status text instead of throwing.
 */
using DortaRo;
using DortaRo.Json;
using Common = DortaRo.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;

namespace LordaVik
{
    /// <summary>
    /// Fields such as filepath, filename, retryMax, downInfoHandler, downLoaderInfo and Operation
    /// are not declared here and come from the EdbDataCheck base.
    /// </summary>
    public class AutoUpDownFrame : EdbDataCheck, IAutoUpDownFrame
    {
        /// <summary>
        /// 京东路由地址
        /// </summary>
        string URL = "http://gw.api.360buy.com/routerjson?";
        /// <summary>
        /// 协议版本
        /// </summary>
        string V = "2.0";
        /// <summary>
        /// access_token
        /// </summary>
        string access_token;
        /// <summary>
        /// app_key
        /// </summary>
        string app_key ;
        /// <summary>
        /// sellerType
        /// </summary>
        string sellerType ;
        /// <summary>
        /// filepathLog
        /// </summary>
        string filepathLog;
        /// <summary>
        /// app_secret
        /// </summary>
        string app_secret;
        /// <summary>
        /// 上下架初始化
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public Dictionary<string, string> UpDownInit(DataRow dr, string runbatch)
        {
            // Hands the row, the operation label and the run batch to the base class first; the
            // per-shop parameter dictionary then comes from Init.InitUporDown.
            base.Set(dr, "上下架", runbatch);
            Dictionary<string, string> parm = Init.InitUporDown(dr);

            // TryGetValue leaves a field null when its key is missing, and these four fields are
            // the only credentials GetReq_parms and the signing calls use, so a missing key is not
            // reported here.
            parm.TryGetValue("app_key", out app_key);
            parm.TryGetValue("access_token", out access_token);
            parm.TryGetValue("sellerType", out sellerType);
            parm.TryGetValue("app_secret", out app_secret);
            // sellerType and url are removed from the dictionary handed back to the caller only
            // after their values have been read.
            parm.Remove("sellerType");
            parm.Remove("url");

            return parm;
        }
       /// <summary>
        /// 上下架
       /// </summary>
       /// <param name="dr"></param>
       /// <param name="upData"></param>
        /// <returns></returns>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            // Re-running initialisation on each call overwrites the credential fields from this
            // row, so one instance can serve different shops across calls.
            UpDownInit(dr, runbatch);
            filepath1 = filepath;
            errmsg = "";
            string result = "";
            // Only Tables[0] is processed; an empty or missing table returns the input unchanged
            // with an empty file path and a "no data" message.
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                bool bl = false;
                // bl records whether the optional "存在状态" column exists, so a deleted item can be
                // flagged further down without indexing a missing column.
                if (upData.Tables[0].Columns.Contains("存在状态"))
                {
                    bl = true;
                }
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // NnmidGet maps each distinct "商品id" to its remote status ("" when none came
                // back), fetched once before the loop so rows don't each make a status call.
                dic = NnmidGet(upData.Tables[0]);

                for (int i = 0; i < upData.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        result = "";
                        DataRow upDownRow = upData.Tables[0].Rows[i];
                        // "商品id" is the id used for listing and status lookups, while "商品数字id" is
                        // sent as the sku_id for stock updates.
                        string num_iid = upDownRow["商品id"].ToString();
                        if (string.IsNullOrEmpty(num_iid))
                        {
                            continue;//如果商品id为空，则跳过
                        }
                        string num_iid_id = upDownRow["商品数字id"].ToString(); //商品数字id
                        string properties = upDownRow["商品属性"].ToString();
                        string num = upDownRow["图片库存"].ToString();
                        string outer_id = upDownRow["条形码"].ToString();

                        string sta = "";
                        // A row counts as unchanged only when its status is "默认更新" and the last
                        // pushed quantity equals the current one as text; for example "5" and "5"
                        // skips every API call, while "5" and "05" does not.
                        if (upDownRow["自动上下架状态"].ToString() == "默认更新" && upDownRow["上次更新数量"].ToString() == num)
                        {
                            sta = "默认更新";
                        }
                        // The new quantity is recorded before any call is made, and the previous
                        // value is put back if the stock push fails.
                        object lastNum = upDownRow["上次更新数量"];
                        upDownRow["上次更新数量"] = num.ToString();
                        string is_Update = "1";
                        if (upDownRow.Table.Columns.Contains("是否启用上下架"))
                            is_Update = upDownRow["是否启用上下架"].ToString();
                        // Listing happens only after the stock push succeeds; an item already
                        // "ON_SALE" in the status map is not relisted, and an id missing from the
                        // map is treated as not on sale.
                        if (upDownRow["操作类型"].ToString() == "可以上架" && is_Update == "1")
                        {
                            if (sta != "默认更新")
                            {
                                // Success is detected by the "更新成功" text, which Updatestock
                                // returns only when the reply carries both "sku_id" and
                                // "outer_id".
                                result = Updatestock(num_iid_id, num, out errmsg);
                                if (!result.Contains("更新成功"))
                                    upDownRow["上次更新数量"] = lastNum;
                                if (result.Contains("更新成功"))
                                {
                                        if (!dic.ContainsKey(num_iid) || dic[num_iid] != "ON_SALE")
                                        {
                                            result = DownorUpItem(num_iid, "360buy.ware.update.listing", "ware_update_listing_response", out  errmsg);
                                        }
                                        else
                                        {
                                            result = "更新库存成功,当前状态为上架,无需上架操作";
                                        }
                                }
                            }
                            else
                            {
                                result = "默认更新，库存没有变化,无上架操作";
                            }
                        }
                        else if (upDownRow["操作类型"].ToString() == "下架" && is_Update == "1")
                        {
                            // Delisting is done by pushing a quantity of zero, not by calling the
                            // delisting method; the recorded quantity is set to "0" up front and
                            // restored if that push fails.
                            upDownRow["上次更新数量"] = "0";
                            if (sta != "默认更新")
                            {
                                result = Updatestock(num_iid_id, "0", out errmsg);
                                if (!result.Contains("更新成功"))
                                    upDownRow["上次更新数量"] = lastNum;
                            }
                            else if (sta == "默认更新")
                                result = "默认更新，库存没有变化, 无下架功能";
                        }
                        // With the feature switched off ("0"), only stock is synced. A row with
                        // any other value that is neither "可以上架" nor "下架" gets an empty result.
                        if (is_Update == "0")
                        {
                            if (sta == "默认更新")
                            {
                                result = "默认更新，库存没有变化！";
                            }
                            else
                            {
                                result = Updatestock(num_iid_id, num, out errmsg);
                                if (!result.Contains("更新成功"))
                                    upDownRow["上次更新数量"] = lastNum;
                            }
                        }
                        upDownRow["操作结果"] = result;
                        // The callees append the marker "SKU已经删除" to their error text when the
                        // remote reports a deleted item; here it is stripped and, if the column
                        // exists, the row is flagged as no longer present in the shop.
                        if (errmsg.Contains("SKU已经删除"))
                        {
                            errmsg = errmsg.Replace("SKU已经删除", "");
                            if (bl)
                            {
                                upDownRow["存在状态"] = "软件产品，网店已不存在";
                            }
                        }

                        // One progress message per processed row carries the barcode, operation
                        // type, quantity and result; rows skipped for an empty "商品id" produce
                        // none.
                        downInfoHandler.PostMsg(downLoaderInfo, "", Operation, "条形码{" + outer_id + "}类型{" + upDownRow["操作类型"].ToString() + "}数量{" + num + "}结果{" + result + "}", result, result);
                    }
                    catch (Exception ex)
                    {
                        // An exception ends only the current row; it is logged with that row's
                        // "商品数字id" and the loop moves on, leaving the row's result column as it
                        // was.
                        Common.Log.WriteLogs("京东上下架", "", "京东上下架异常", "异常信息：" + ex.Message + ". 商品数字id=" + upData.Tables[0].Rows[i]["商品数字id"].ToString(), filename + "\\上下架异常", false);
                    }
                }
            }
            else
            {
                filepath1 = "";
                errmsg = "没有要上下架数据！";
            }

            // The same DataSet is returned, with its rows updated in place.
            return upData;
        }

        /// <summary>
        /// 商品上下架
        /// </summary>
        /// <param name="ware_id"></param>
        /// <param name="iMethod"></param>
        /// <returns></returns>
        public string DownorUpItem(string ware_id, string iMethod,string returnStr, out string errMessage)
        {
            #region 商品上下架
            // An empty method name returns "" with an error before any request is built.
            if (string.IsNullOrEmpty(iMethod))
            {
                errMessage = "传入接口名称错误！";
                return "";
            }
            // ok is the state word used both to match the remote "already in this state" reply and
            // to build the result text; any method other than the listing one is treated as
            // delisting.
            string ok = "下架";
            if (iMethod=="360buy.ware.update.listing") ok = "上架";
            errMessage = "";
            Dictionary<string, string> parm_req = GetReq_parms();
            #region 请求初始化参数
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parm_req["timestamp"] = timestamp;
            //商品更新库存返回的outer_id
            string out_id = string.Empty;
            string stock_msg = string.Empty;
            parm_req["format"] = "json";
            //设置调用接口名称
            parm_req["method"] = iMethod;
            //设置交易单号
            string tradeno = GetSN();
            // product (without "=") is what gets signed, and sign_product (with "=") is the form
            // passed to RetryApi.
            string product = "360buy_param_json" + "{" + "\"trade_no\":\"" + tradeno + "\"" + "," + "\"ware_id\":\"" + ware_id + "\"" + "}";
            string sign_product = "360buy_param_json" + "=" + "{" + "\"trade_no\":\"" + tradeno + "\"" + "," + "\"ware_id\":\"" + ware_id + "\"" + "}";
            // The trade number, timestamp and signature are made once, so every attempt resends
            // identical values.
            string sign = EncryptUtil.Signature(product, iMethod, timestamp, access_token, app_key, app_secret);
            parm_req["sign"] = sign;
            #endregion
            string apiErr;
            // The counter doubles as the exit flag: a success sets it to 6, and a failed or thrown
            // attempt adds one. That allows at most three outer attempts, each passing retryMax on
            // to RetryApi.
            for (int reTimes = 0; reTimes < 3; )
            {
                StringBuilder reStr = new StringBuilder();
                try
                {
                    reStr.Append(JsonRestClient.RetryApi(parm_req, URL, sign_product, retryMax, filename, filename,returnStr, out apiErr));
                    // A reply saying the item is already in the wanted state counts as success, so
                    // repeating a listing or delisting is harmless.
                    if (reStr.ToString().Contains("已经是" + ok + "状态"))
                    {
                        stock_msg = ok + "更新成功";
                        reStr.Remove(0, reStr.Length);
                        reTimes = 6;
                    }
                    
                    else if (reStr.ToString().Contains("modified"))
                    {
                        // Newtonsoft.Json turns the reply into XML so the "modified" value can be
                        // read from the elements named by returnStr; stock_msg is set per matched
                        // element, so the last one decides.
                        XmlDocument ware_sku_set = JsonConvert.DeserializeXmlNode(reStr.ToString());
                        XmlNodeList node_resource = ware_sku_set.GetElementsByTagName(returnStr);
                        foreach (XmlNode node in node_resource)
                        {
                            if (node.SelectSingleNode("modified") != null)
                            {
                                out_id = node.SelectSingleNode("modified").InnerText;
                                stock_msg = ok + "更新成功";
                            }
                            else
                            {
                                stock_msg = "返回数据成功，但有问题！";
                                Common.Log.WriteLogs("商品" + ok + "返回数据问题", "", "京东上下架", "京东上下架返回数据：" + reStr.ToString(), filename + "\\上下架返回数据异常", false);
                            }

                        }
                        // Deleted-item markers end retrying at once and add "SKU已经删除" to
                        // errMessage, which UpdateUpDownInfo checks for.
                        if (reStr.ToString().Contains("商品已经删除") || reStr.ToString().Contains("SKU已经删除"))
                        {
                            errMessage = errMessage + "SKU已经删除"; stock_msg += "商品已经删除";
                            break;
                        }
                        reStr.Remove(0, reStr.Length);
                        reTimes = 6;
                    }
                    else
                    {
                        // Only the third unrecognised reply sets the error text and logs the raw
                        // response; earlier ones retry silently.
                        reTimes++;
                        if (reTimes > 2)
                        {
                            errMessage = "商品执行" + ok + "出错！";
                            stock_msg = errMessage;
                            Common.Log.WriteLogs("商品" + ok + "出错", "", "京东上下架", "京东上下架出错：" + reStr.ToString(), filename + "\\上下架错误", false);
                        }
                        if (reStr.ToString().Contains("商品已经删除") || reStr.ToString().Contains("SKU已经删除"))
                        {
                            errMessage = errMessage + "SKU已经删除"; stock_msg += "商品已经删除";
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception counts as an attempt and is logged with whatever text arrived;
                    // if every attempt throws, stock_msg stays empty.
                    reTimes++;
                    Common.Log.WriteLogs("上下架异常", "", "京东上下架", "异常信息：" + ex.Message + "京东上下架异常：" + reStr.ToString(), filename + "\\上下架异常", false);
                }
            }

            return stock_msg;
            #endregion
        }

        /// <summary>
        /// 更新商品SKU
        /// </summary>
        /// <param name="sku_id"></param>
        /// <param name="outer_id"></param>
        /// <param name="ware_id"></param>
        /// <param name="num"></param>
        /// <param name="price"></param>
        /// <param name="errmessage"></param>
        /// <returns></returns>
        public string UpdateSku_id(string sku_id, string outer_id, string ware_id, string num, string price, out string errmessage)
        {
            // Pushes a quantity with the same stock method as Updatestock, but treats any reply
            // containing "sku_id" as success; on failure the message comes from "zh_desc" under
            // "error_response".
            errmessage = null;
            //商品sku，传入参数
            Dictionary<string, string> parm_req = GetReq_parms();
            #region 请求初始化参数
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parm_req["timestamp"] = timestamp;
            string stock_msg = string.Empty;
            //设置调用接口名称
            string method = "360buy.sku.stock.update";
            parm_req["method"] = method;
            string tradeno = GetSN();
            string product = "360buy_param_json" + "{" + "\"sku_id\":\"" + sku_id + "\"" + "," + "\"quantity\":\"" + num + "\"" + "," + "\"trade_no\":\"" + tradeno + "\"" + "}";
            string sign_product = "360buy_param_json" + "=" + "{" + "\"sku_id\":\"" + sku_id + "\"" + "," + "\"quantity\":\"" + num + "\"" + "," + "\"trade_no\":\"" + tradeno + "\"" + "}";
            string sign = EncryptUtil.Signature(product, method, timestamp, access_token, app_key, app_secret);
            parm_req["sign"] = sign;

            #endregion
            #region 创建请求客户端
            StringBuilder reStr = new StringBuilder();
            #endregion
            string apiErr;
            for (int reTimes = 0; reTimes < 3; )
            {
                try
                {

                    reStr.Append(JsonRestClient.RetryApi(parm_req, URL, sign_product, retryMax, filename, filename,"ware_sku_update_response", out apiErr));
                    if (reStr.ToString().Contains("sku_id"))
                    {

                        stock_msg = "更新成功";

                        reTimes = 6;
                    }
                    else
                    {
                        // GetXMLCode returns "" when that node is absent, so the message can end
                        // with an empty description.
                        string zhDesc = GetXMLCode(reStr.ToString(), "error_response", "zh_desc");
                        errmessage = "更新：条形码出错！ 错误信息：" + zhDesc;
                        stock_msg = errmessage;
                        reTimes++;
                    }

                }
                catch (Exception ex)
                {
                    reTimes++;
                    Common.Log.WriteLogs("京东更新条码出错", "", "条码更新", ex.Message, filename + "\\条码更新异常", false);
                }
            }

            return stock_msg;
        }

        /// <summary>
        /// 上架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <returns></returns>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            // Lists an item given a sku id: GetWare_id resolves the item id first, and an empty
            // result returns a fixed failure text without calling DownorUpItem.
            errMsg = "";
            StringBuilder stock_msg = new StringBuilder();

            try
            {
                //这里需要转换ware_id实现商品上架
                string ware_id = GetWare_id(num_iid, out errMsg);
                if (string.IsNullOrEmpty(ware_id))
                {
                    errMsg = "获取商品id出错：" + errMsg;
                    return "上下架操作出错！上架失败！";
                }
                //iMethod 上下架商品接口
                stock_msg.Append(DownorUpItem(ware_id, "360buy.ware.update.listing", "ware_update_listing_response", out errMsg));
            }
            catch (Exception ex)
            {
                // After an exception, the returned text is whatever had been appended before it
                // was thrown.
                errMsg = ex.Message;
                Common.Log.WriteLogs("手动上架异常", "", "京东手动上架异常", "商品sku_id：" + num_iid + "异常信息：" + ex.Message + "." + stock_msg.ToString(), filename + "\\手动上下架异常", false);
            }
            return stock_msg.ToString();
        }

        /// <summary>
        /// 下架
        /// </summary>
        /// <param name="num_iid"></param>
        /// <returns></returns>
        public string DownItem(string num_iid, out string errMsg)
        {
            // Mirror of UpItem, using the delisting method and its response name.
            errMsg = "";
            StringBuilder stock_msg = new StringBuilder();

            try
            {
                //这里需要转换ware_id实现商品下架
                string ware_id = GetWare_id(num_iid, out errMsg);
                if (string.IsNullOrEmpty(ware_id))
                {
                    errMsg = "获取商品id出错：" + errMsg;
                    return "下架操作出错！下架失败！";
                }
                stock_msg.Append(DownorUpItem(ware_id, "360buy.ware.update.delisting", "ware_update_delisting_response", out errMsg));
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                Common.Log.WriteLogs("手动下架异常", "", "京东手动下架异常", "商品sku_id：" + num_iid + "异常信息：" + ex.Message + "." + stock_msg.ToString(), filename + "\\手动上下架异常", false);
            }
            return stock_msg.ToString();
        }
        /// <summary>
        /// 组合请求参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetReq_parms()
        {
            // A new dictionary per call holds the common fields, and each caller adds timestamp,
            // method and sign, so parameters from one request never carry into another; values are
            // null until UpDownInit has run.
            Dictionary<string, string> GanReq_parms = new Dictionary<string, string>();
            GanReq_parms["app_key"] = app_key;
            GanReq_parms["access_token"] = access_token;
            GanReq_parms["v"] = V;
            GanReq_parms["format"] = "json";
            return GanReq_parms;
        }

        /// <summary>
        /// 更新SKU库存
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="properties"></param>
        /// <param name="quantity"></param>
        /// <param name="outer_id"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            // An empty quantity returns a message while errMsg stays empty; an exception from
            // Updatestock yields "" with the exception message in errMsg.
            string num = "";
            errMsg = "";
            if (string.IsNullOrEmpty(num_iid))
            {
                errMsg = "商品数字id不能为空！";
                return "商品数字id不能为空！";
            }
            if (string.IsNullOrEmpty(quantity))
            {
                return "商品数量不能为空！";
            }
            try
            {
                num = Updatestock(num_iid, quantity, out errMsg);
              
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                Common.Log.WriteLogs("手动上架异常", "", "京东手动上架异常", "商品sku_id：" + num_iid + "异常信息：" + ex.Message + "." + num, filename + "\\手动上下架异常", false);
            }

            return num;
        }

        /// <summary>
        /// 通过sku_id获取ware_id
        /// </summary>
        /// <param name="sku_id"></param>
        /// <returns></returns>
        public string GetWare_id(string sku_id, out string errMsg)
        {
            // Looks up the item id for a sku by requesting the "ware_id,sku_id" fields; returns ""
            // when sku_id is empty or when three attempts bring no reply containing "ware_id".
            errMsg = "";
            string ware_id = "";
            if (string.IsNullOrEmpty(sku_id))
            {
                errMsg = "sku_id不能为空！";
                return "";
            }

            Dictionary<string, string> parm_req = GetReq_parms();
            #region 请求初始化参数
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parm_req["timestamp"] = timestamp;

            string out_id = string.Empty;
            string ware = "ware_id,sku_id";
            //设置调用接口名称
            string method = "360buy.ware.sku.get";
            parm_req["method"] = method;
            string product = "360buy_param_json" + "{" + "\"sku_id\":\"" + sku_id + "\"" + "," + "\"fields\":\"" + ware + "\"" + "}";
            string sign_product = "360buy_param_json" + "=" + "{" + "\"sku_id\":\"" + sku_id + "\"" + "," + "\"fields\":\"" + ware + "\"" + "}";
            string sign = EncryptUtil.Signature(product, method, timestamp, access_token, app_key, app_secret);
            parm_req["sign"] = sign;
            #endregion
            StringBuilder reStr = new StringBuilder();
            string apiErr;
            //重试次数
            for (int reTimes = 0; reTimes < 3; )
            {
                try
                {
                    reStr.Append(JsonRestClient.RetryApi(parm_req, URL, sign_product, retryMax, filename, filename,"ware_sku_update_response", out apiErr));
                    if (reStr.ToString().Contains("ware_id"))
                    {
                        // If several "sku" elements carry a ware_id, the last one wins.
                        XmlDocument ware_sku_set = JsonConvert.DeserializeXmlNode(reStr.ToString());
                        XmlNodeList node_resource = ware_sku_set.GetElementsByTagName("sku");
                        foreach (XmlNode node in node_resource)
                        {
                            if (node.SelectSingleNode("ware_id") != null)
                            {
                                ware_id = node.SelectSingleNode("ware_id").InnerText;
                            }

                        }
                        reTimes = 6;
                    }
                    else
                    {
                        reTimes++;
                    }
                }
                catch (Exception ex)
                {
                    reTimes++;
                    Common.Log.WriteLogs("京东获取sku_id异常", "", "京东获取sku_id异常", ex.Message, filename + "\\获取sku_id异常", false);
                }
            }
            return ware_id;
        }

        /// <summary>
        /// 修改商品库存
        /// </summary>
        /// <param name="sku_id"></param>
        /// <returns></returns>
        public string Updatestock(string sku_id, string num, out string errmessage)
        {
            // Sets an absolute quantity for one sku; UpdateUpDownInfo and UpdateSKU rely on its
            // "更新成功" result as their success signal.
            errmessage = "";
            //商品sku，传入参数
            Dictionary<string, string> parm_req = GetReq_parms();
            #region 请求初始化参数
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parm_req["timestamp"] = timestamp;
            parm_req["format"] = "json";
            string stock_msg = string.Empty;
            //设置调用接口名称
            string method = "360buy.sku.stock.update";
            parm_req["method"] = method;
            string tradeno = GetSN();
            string product = "360buy_param_json" + "{" + "\"sku_id\":\"" + sku_id + "\"" + "," + "\"quantity\":\"" + num + "\"" + "," + "\"trade_no\":\"" + tradeno + "\"" + "}";
            string sign_product = "360buy_param_json" + "=" + "{" + "\"sku_id\":\"" + sku_id + "\"" + "," + "\"quantity\":\"" + num + "\"" + "," + "\"trade_no\":\"" + tradeno + "\"" + "}";
            string sign = EncryptUtil.Signature(product, method, timestamp, access_token, app_key, app_secret);
            parm_req["sign"] = sign;

            #endregion
            string apiErr;
            for (int reTimes = 0; reTimes < 3; )
            {
                // The reply buffer is created per attempt, so each check and log line sees only
                // the latest response.
                StringBuilder reStr = new StringBuilder();
                try
                {

                    reStr.Append(JsonRestClient.RetryApi(parm_req, URL, sign_product, retryMax, filename, filename, "ware_sku_stock_update_response", out apiErr));
                    // Success needs both "sku_id" and "outer_id" in the reply text; a reply with
                    // only an error code fails all three attempts and returns "更新库存出错！ ".
                    if (reStr.ToString().Contains("sku_id") && reStr.ToString().Contains("outer_id"))
                    {
                        stock_msg = "更新成功";

                        reTimes = 6;
                    }

                    //开始异常返回信息
                    else
                    {
                        reTimes++;
                        if (reTimes > 2)
                        {
                            errmessage = "更新库存出错！ ";
                            stock_msg = errmessage;
                            Common.Log.WriteLogs("更新库存出错", "", "京东更新库存错误", "更新库存出错：" + reStr.ToString(), filename + "\\更新库存失败", false);
                        }
                    }
                    // The deleted-item check runs after every attempt, including a successful one,
                    // and stops the loop with "SKU已经删除" appended to both messages.
                    if (reStr.ToString().Contains("SKU已经删除") || reStr.ToString().Contains("商品已经删除"))
                    {
                        errmessage = errmessage + "SKU已经删除"; stock_msg += "SKU已经删除";
                        break;
                    }
                }
                catch (Exception ex)
                {
                    reTimes++;
                    // An exception makes its message the result, so a caller testing for "更新成功"
                    // sees a failure.
                    stock_msg = ex.Message;
                    Common.Log.WriteLogs("更新库存异常", "", "京东更新库存异常", "更新库存异常：" + ex.Message + "返回信息:" + reStr.ToString(), filename + "\\更新库存异常", false);
                }
            }

            return stock_msg;
        }

        /// <summary>
        /// Alias for UpDownInit, used by the single-item paths.
        /// </summary>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            return UpDownInit(dr, runbatch);
        }
        /// <summary>
        /// Builds a trade number from the current time as yyyyMMddHHmmss followed by a random value
        /// from 1000 to 9998 (Next's upper bound is exclusive), giving 18 characters.
        /// </summary>
        public string GetSN()
        {
            //年月日时分秒4+
            string time = DateTime.Now.ToString("yyyyMMddHHmmss");
            Random rd = new Random();
            int stock_num = rd.Next(1000, 9999);
            return time + stock_num.ToString();
        }

        /// <summary>
        /// Json节点查询方法
        /// </summary>
        /// <param name="strJson">json数据包</param>
        /// <param name="strResponse">节点头</param>
        /// <param name="strNodeDesc">要查找的节点</param>
        /// <returns></returns>
        public string GetXMLCode(string strJson, string strResponse, string strNodeDesc)
        {
            // Converts the JSON to XML with Newtonsoft.Json and returns the text of the first
            // strNodeDesc child found under any element named strResponse, or "" when the input is
            // empty or nothing matches.
            string strNode = "";
            if (!string.IsNullOrEmpty(strJson))
            {
                XmlDocument xmlJsonNode = JsonConvert.DeserializeXmlNode(strJson);
                XmlNodeList xmlNodeList = xmlJsonNode.GetElementsByTagName(strResponse);
                foreach (XmlNode xnNode in xmlNodeList)
                {
                    if (xnNode.SelectSingleNode(strNodeDesc) != null)
                    {
                        strNode = xnNode.SelectSingleNode(strNodeDesc).InnerText;
                        break;
                    }
                }
            }
            return strNode;
        }
        /// <summary>
        /// Manual listing: pushes the row's "图片库存" as stock, then lists the item; the stock result
        /// is discarded, and errMsg ends up holding only UpItem's error.
        /// </summary>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                // "商品数字id" is passed to UpItem as a sku id, which GetWare_id turns into the item
                // id.
                string Numiid = dr["商品数字id"].ToString();
                string outerid = dr["条形码"].ToString();
                string qty = dr["图片库存"].ToString();
                string pr = dr["商品属性"].ToString();
                UpdateSKU(Numiid, "", qty, outerid, out errMsg);
                result = UpItem(Numiid, string.Empty, out errMsg);
            }
            catch (Exception ex)
            {
                // Exceptions are written to a log file beside the executable, and the method
                // returns "".
                DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\京东手动上架bug.log", false);
            }
            return result;
        }

        /// <summary>
        /// Manual delisting: sets stock to zero, then delists; the returned text is DownItem's,
        /// which replaces the stock result.
        /// </summary>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                string Numiid = dr["商品数字id"].ToString();
                string outerid = dr["条形码"].ToString();
                string qty = dr["图片库存"].ToString();
                string pr = dr["商品属性"].ToString();
                result = UpdateSKU(Numiid, "", "0", outerid, out errMsg);
                    result = DownItem(Numiid, out errMsg);
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\京东手动下架bug.log", false);
            }
            return result;
        }
        /// <summary>
        /// Stock sync only, for one row, returning Updatestock's message.
        /// </summary>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                string Numiid = dr["商品数字id"].ToString();
                string pr = dr["商品属性"].ToString();
                string qty = dr["图片库存"].ToString();
                string outerid = dr["条形码"].ToString();
                result = UpdateSKU(Numiid, "", qty, outerid, out errMsg);
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\京东同步库存bug.log", false);
            }
            return result;
        }
        /// <summary>
        /// 获取存在状态 
        /// </summary>
        /// <param name="Numdt"></param>
        /// <returns></returns>
        public Dictionary<string, string> NnmidGet(DataTable Numdt)
        {
            // Collects the distinct "商品id" values into req with "" as a placeholder status, then
            // queries them in batches of ten from the end of the list backward; getsta replaces
            // each placeholder with the remote status.
            DataTable Numiid_dt = Numdt;
            string ware_ids = "";
            Dictionary<string, string> req = new Dictionary<string, string>();
            Dictionary<string, string> dtnum = new Dictionary<string, string>();

            try
            {
                List<string> dtlist = new List<string>();
                for (int i = 0; i < Numiid_dt.Rows.Count; i++)
                {
                    if (!req.ContainsKey(Numiid_dt.Rows[i]["商品id"].ToString()))
                    {
                        req[Numiid_dt.Rows[i]["商品id"].ToString()] = "";
                        dtlist.Add(Numiid_dt.Rows[i]["商品id"].ToString());
                    }
                }
                int k = 0;
                // When k reaches 10, the next pass takes the else branch, sends the batch and adds
                // one to j, so the same index is taken again after the loop's decrement; reaching
                // j == 0 sends the final partial batch. For 23 ids this gives batches of 10, 10
                // and 3, and an empty table makes no call.
                for (int j = dtlist.Count - 1; j >= 0; j--)
                {
                    if (k < 10)
                    {
                        ware_ids = ware_ids + dtlist[j].ToString() + ",";
                        k = k + 1;

                    }
                    else
                    {
                        ware_ids = ware_ids.TrimEnd(',');
                        getsta(ware_ids, req);
                        ware_ids = "";
                        k = 0;
                        j = j + 1;
                    }
                    if (j == 0)
                    {
                        ware_ids = ware_ids.TrimEnd(',');
                        getsta(ware_ids, req);
                        ware_ids = "";
                        break;
                    }
                }
            }

            catch (Exception ex)
            {
                // An exception stops the remaining batches; the map comes back with the statuses
                // fetched so far and "" for the rest.
                DortaRo.Common.Log.WriteLogs("更新库存异常", "", "京东更新库存批量获取商品状态异常", "更新库存异常：" + ex.Message, filename + "\\更新库存批量获取商品状态异常", false);
                return req;
            }
            return req;


        }

        public void getsta(string ware_ids1, Dictionary<string, string> req1)
        {
            // Status query for up to ten comma-separated ids; it signs with
            // EncryptUtil.SignatureNO instead of Signature, and the request carries no "format"
            // field.
            Dictionary<string, string> parm_req = GetReq_parms();
            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string method = "360buy.wares.list.get";
            string product = string.Format("360buy_param_json{{\"fields\":\"{0}\",\"ware_ids\":\"{1}\"}}", "ware_id,ware_status", ware_ids1);
            string sign_product = string.Format("360buy_param_json={{\"fields\":\"{0}\",\"ware_ids\":\"{1}\"}}", "ware_id,ware_status", ware_ids1);
            string signs = EncryptUtil.SignatureNO(product, method, timestamp, access_token, app_key, app_secret);
            parm_req.Remove("start_date");
            parm_req.Remove("end_date");
            parm_req.Remove("app_secret");
            parm_req.Remove("format");
            parm_req["v"] = V;
            parm_req["app_key"] = app_key;
            parm_req["access_token"] = access_token;
            parm_req["timestamp"] = timestamp;
            parm_req["method"] = method;
            parm_req["sign"] = signs;
            string order_stock_res = null;
            StringBuilder stock_los = new StringBuilder();
            // No response element name is passed, and this method makes a single call with no
            // outer retry loop or exception handling, so any failure reaches NnmidGet.
            stock_los.Append(JsonRestClient.RetryApi(parm_req, URL, sign_product, retryMax, filename + "\\批量获取商品状态", filename + "\\批量获取商品状态", null, out order_stock_res));
           
            Dictionary<string, string> dichargs = new Dictionary<string, string>();
            string xml = string.Empty;
            xml = jsontoxml(stock_los.ToString());
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);
            // Newtonsoft.Json maps a JSON array to repeated elements, so each "wares" entry under
            // the root becomes one node; ids the reply omits keep their "" placeholder.
            XmlNodeList list = xd.SelectNodes("ware_list_response/wares");
            foreach (XmlNode element in list)
            {
                XmlElement e = (XmlElement)element;
                string Ware_id = e.GetElementsByTagName("ware_id").Item(0).InnerText;
                string Ware_stutas = e.GetElementsByTagName("ware_status").Item(0).InnerText;
                req1[Ware_id] = Ware_stutas;
            }
        }
        /// <summary>
        /// Returns the XML text of Newtonsoft.Json's conversion of the JSON string.
        /// </summary>
        public string jsontoxml(string sb)
        {
            string strs = sb.ToString();
            string result = string.Empty;
            result = JsonConvert.DeserializeXmlNode(strs.ToString()).OuterXml;
            return result;
        }
      
    }
}
