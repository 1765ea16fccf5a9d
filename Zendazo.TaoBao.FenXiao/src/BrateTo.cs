/*
 * Keeps Taobao distribution products and orders in step with local data rows, through two classes
 * that share the same credential setup and authorization check. AutoUpDownFrame.UpdateUpDownInfo
 * loads credentials, checks authorization, downloads live product and SKU data in batches,
 * compares it with the local stock rows, then sends one taobao.fenxiao.product.update per product
 * that needs a status or quantity change and writes the outcome back into the rows. Its manual
 * methods push one row's stock or status directly. Delivery.DeliveryTrade loads credentials the
 * same way, confirms the order's current status allows shipping, then calls the logistics send
 * method chosen from the row. Both classes must be initialised by their Init method before any
 * request, because each request reads the credential fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Reflection;
using Zendazo.TaoBao.FenXiao;
using System.Windows.Forms;
using DortaRo.Common;

namespace Zendazo.TaoBao.FenXiao
{
    /// <summary>
    /// Batch listing-status and stock synchronisation for distribution products, plus single-row
    /// manual operations. The credential fields at the bottom are written only by ItemInit, which
    /// UpdateUpDownInfo calls first; the manual methods (ItemInformation, DownItemInformation,
    /// UpItemSku) send requests with whatever those fields hold, so ItemInit must already have run
    /// on this instance.
    /// </summary>
    public class AutoUpDownFrame : DortaRo.ZendazoDataCheck, DortaRo.IAutoUpDownFrame
    {
        /// <summary>
        /// Registers the operation name and run batch with the inherited Set, then copies
        /// credentials out of the shop row's settings into fields. TryGetValue writes null when a
        /// key is absent, so a missing key replaces the string.Empty default with null rather than
        /// leaving it unchanged.
        /// </summary>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            Set(dr, "上下架", runbatch);
            Dictionary<string, string> dic = Init.InitAutoUpDownList(dr);
            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            dic.TryGetValue("centaur_account", out centaur_account);
            dic.TryGetValue("centaur_pwd", out centaur_pwd);
            dic.TryGetValue("centaur_server", out centaur_server);
            return dic;
        }
        /// <summary>
        /// Returns a fresh dictionary on each call, so callers can Add their own method-specific
        /// keys without the entries leaking into later requests. url_jump is included only when it
        /// is non-empty; the other credential keys are always present, even when their value is
        /// null.
        /// </summary>
        public Dictionary<string, string> GetReq_parms()
        {
            Dictionary<string, string> dicParms = new Dictionary<string, string>();
            dicParms.Add("secrets", secrets);
            dicParms.Add("app_key", app_key);
            dicParms.Add("session", session);
            dicParms.Add("centaur_account", centaur_account);
            dicParms.Add("centaur_pwd", centaur_pwd);
            dicParms.Add("centaur_server", centaur_server);
            if (!string.IsNullOrEmpty(url_jump))
                dicParms.Add("url_jump", url_jump);
            return dicParms;
        }
        #region 淘宝分销自动上下架

        #region 自动上下架主接口
        /// <summary>
        /// The batch entry point. It returns the same upData it received; per-row results are
        /// written into that table's rows by CompareQuan and tools.OperResult rather than into a
        /// new table. filepath1 is copied from the inherited filepath after ItemInit has run.
        /// </summary>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            errmsg = string.Empty;
            ItemInit(dr, runbatch);
            filepath1 = this.filepath;
            if (upData.Tables[0].Rows.Count > 0)
            {
                try
                {
                    string errMsg = string.Empty;
                    #region 授权判断
                    // Rows from a table named "Table_AX" always go through CheckRight. Any other
                    // row first queries the run check with flag "0". Example: when that query
                    // returns no rows, jiaoyan becomes "True" but CheckRight is skipped, so errMsg
                    // stays empty and the run check is called again with flag "1". When a row
                    // exists and 启用建权 is not "True", no check runs at all.
                    if (dr.Table.TableName != "Table_AX")
                    {
                        object[] objArray = dr.ItemArray;
                        string jiaoyan = "";
                        DataTable dt = DortaRo.Common.ExcuteSql.GetIsRunCheck(objArray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "0");
                        if (dt.Rows.Count == 0 || dt.Rows[0]["启用建权"].ToString() == "True")
                        {
                            jiaoyan = "True";
                        }
                        if (jiaoyan == "True")
                        {
                            if (dt.Rows.Count != 0)
                            {
                                Check.CheckRight(dr, this.app_key, this.secrets, this.session, null, null, out errMsg);
                            }
                            if (errMsg == "")
                            {
                                DortaRo.Common.ExcuteSql.GetIsRunCheck(objArray[0].ToString(), dr["店铺编号"].ToString(), dr["key1"].ToString(), dr["key2"].ToString(), dr["key3"].ToString(), "1");
                            }
                        }
                    }
                    else
                    {
                        Check.CheckRight(dr, this.app_key, this.secrets, this.session, null, null, out errMsg);
                    }
                    #endregion

                    // Any authorization message stops the run before a single product request, and
                    // the rows come back untouched.
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        tools.ShowMsg("授权码填写错误，自动上下架停止");
                        return upData;
                    }

                    DataTable productDetail = upData.Tables[0];

                    // Builds the live product table (main products and their SKUs) from the API,
                    // using the product IDs found in the local rows.
                    DataTable dtProduct = GetProductList(productDetail); //获取现在所有的产品；

                    tools.ShowMsg("执行上下架操作中......");

                    // The rows returned here are the ones StartUpdateUpDown processes; products
                    // missing from this table are never sent an update.
                    DataTable existOper = tools.CheckExist(dtProduct, productDetail);

                    StartUpdateUpDown(dtProduct, existOper, productDetail);
                }
                catch (Exception ex)
                {
                    // Failures anywhere in the batch are logged to the shop's file and swallowed;
                    // the caller still receives upData.
                    Log.WriteLogs("淘宝分销上下架错误", "", "淘宝分销上下架", ex.Message, filepath1, false);
                }
            }
            return upData;
        }


        #endregion

        #region 主操作流程

        /// <summary>
        /// For each product ID in existOper, this derives the new main quantity, the SKU quantities
        /// and the status, and sends one update only when at least one of them is non-empty.
        /// tools.OperResult runs for every product, including those for which no request was sent;
        /// in that case result is still empty.
        /// </summary>
        private void StartUpdateUpDown(DataTable pidDetail, DataTable existOper, DataTable waitOper)
        {
            try
            {
                if (existOper.Rows.Count > 0)
                {
                    List<string> proList = tools.MergeProductList(existOper, "商品数字ID");

                    foreach (string pid in proList)
                    {
                        string updateStatus = string.Empty;
                        string result = string.Empty;
                        string returnStr = string.Empty;
                        string pidQuanPm = string.Empty;
                        Dictionary<string, string> skuQuanPm = new Dictionary<string, string>();
                        skuQuanPm = CompareQuan(pid, existOper, pidDetail, out pidQuanPm);

                        updateStatus = JudgeUpOrDown(pid, pidQuanPm, skuQuanPm, pidDetail);   // 产品的上架或下架操作 up /down

                        if (!string.IsNullOrEmpty(updateStatus) || !string.IsNullOrEmpty(pidQuanPm) || skuQuanPm.Count > 0)
                        {
                            returnStr = ReqUpdate(pid, updateStatus, pidQuanPm, skuQuanPm, "sku_ids");
                            // The value returned by ResponseHandle is what ends up in result,
                            // replacing anything it wrote through its out parameter.
                            result = tools.ResponseHandle(returnStr, out result);
                        }

                        tools.OperResult(pid, result, existOper, waitOper);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,开始执行上下架操作 StartUpdateUpDown方法", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
        }

        /// <summary>
        /// Compares local stock (图片库存) with live stock for one product. It returns the SKU
        /// quantities to send and, through pidQuanPm, the main-product quantity to send. Values are
        /// compared as strings, so "5" and "05" count as different.
        /// </summary>
        private Dictionary<string, string> CompareQuan(string pid, DataTable existOper, DataTable pidDetail, out string pidQuanPm)
        {
            pidQuanPm = string.Empty;
            Dictionary<string, string> skuPm = new Dictionary<string, string>();
            try
            {
                // Takes the first live row for the product as the source of the main-product
                // stock. If none exists, indexing [0] throws and the catch returns the SKU changes
                // gathered so far, with pidQuanPm left empty.
                DataRow drTem = pidDetail.Select(string.Format("商品数字ID = '{0}'", pid))[0];
                string qtyQuest = drTem["产品库存"].ToString();

                DataRow[] drs = existOper.Select(string.Format("商品数字ID = '{0}'", pid));
                foreach (DataRow dr in drs)
                {
                    string qtyPm = dr["图片库存"].ToString();
                    string operStatus = dr["操作类型"].ToString();
                    string skuId = dr["skuid"].ToString();

                    bool isParent = true;
                    // If 是否主产品 does not parse as a bool, only "1" marks the main product; any
                    // other value is treated as a variant.
                    if (!bool.TryParse(dr["是否主产品"].ToString(), out isParent))
                        isParent = dr["是否主产品"].ToString() == "1";
                    // Main-product row example: with 操作类型 "可以上架", 图片库存 "8" and live 产品库存 "5",
                    // pidQuanPm becomes "8"; with equal values it becomes empty. With "下架" and
                    // live stock "3" it becomes "0". Any other 操作类型 leaves pidQuanPm and 上次更新数量 as
                    // they were, and the last main row processed wins.
                    if (isParent)
                    {
                        if (operStatus == "可以上架")
                        {
                            dr["上次更新数量"] = qtyPm;
                            pidQuanPm = qtyPm != qtyQuest ? qtyPm : string.Empty;
                        }
                        else if (operStatus == "下架")
                        {
                            dr["上次更新数量"] = "0";
                            pidQuanPm = qtyQuest != "0" ? "0" : string.Empty;
                        }
                        // A row that needs no change is marked as succeeded immediately; a row
                        // that needs a change keeps an empty result for now.
                        dr["操作结果"] = string.IsNullOrEmpty(pidQuanPm) ? "操作成功" : string.Empty;
                    }
                    else
                    {
                        // A variant row is matched to its own live SKU row by both product ID and
                        // skuid, and it is compared against that SKU's stock, not the product
                        // total.
                        DataRow newDr = pidDetail.Select(string.Format("商品数字ID = '{0}' and skuid = '{1}'", pid, skuId))[0];
                        string skuQuanQuest = newDr["sku库存"].ToString();

                        if (operStatus == "可以上架")
                        {
                            dr["上次更新数量"] = qtyPm;
                            string qtyTem = skuQuanQuest != qtyPm ? qtyPm : string.Empty;
                            if (!string.IsNullOrEmpty(qtyTem))
                            {
                                skuPm[skuId] = qtyPm;
                            }
                        }
                        else if (operStatus == "下架")
                        {
                            dr["上次更新数量"] = "0";
                            string qtyTem = skuQuanQuest != "0" ? "0" : string.Empty;
                            if (!string.IsNullOrEmpty(qtyTem))
                            {
                                skuPm[skuId] = "0";
                            }
                        }
                        // The row counts as done exactly when its skuid was not added to the
                        // change set.
                        dr["操作结果"] = !skuPm.ContainsKey(skuId) ? "操作成功" : string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,开始执行上下架操作 CompareQuan方法", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
            return skuPm;
        }

        /// <summary>
        /// Decides whether an "up" status should accompany the update. A non-empty main quantity
        /// overrides the SKU-based decision. Quantities that do not parse count as 0. Because
        /// status is only ever "up" or empty, the method returns "up" only when the live 产品状态 is
        /// not already "up"; every other case yields empty.
        /// </summary>
        private string JudgeUpOrDown(string pid, string quantityPm, Dictionary<string, string> skuPm, DataTable pidDetail)
        {
            string status = string.Empty;
            string productStatus = string.Empty;
            try
            {
                bool isProChange = string.IsNullOrEmpty(quantityPm) ? false : true;   // 产品库存发生了变化
                DataRow dr = pidDetail.Select(string.Format("商品数字ID = '{0}'", pid))[0];
                productStatus = dr["产品状态"].ToString();

                // Example: SKU changes {"A":"0","B":"2"} sum to 2, so status becomes "up"; changes
                // that are all zeros leave it empty.
                if (skuPm.Count > 0)
                {
                    int skuSum = 0;
                    foreach (KeyValuePair<string, string> kp in skuPm)
                    {
                        int skuQty = 0;
                        int.TryParse(kp.Value, out skuQty);
                        skuSum += skuQty;
                    }
                    status = skuSum > 0 ? "up" : string.Empty;
                }

                if (isProChange)
                {
                    int qty = 0;
                    int.TryParse(quantityPm, out qty);
                    status = qty > 0 ? "up" : string.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
            return status != productStatus ? status : string.Empty;                   // 要执行的操作
        }

        #region 单条产品手动上下架
        /// <summary>
        /// Manually pushes one row's local stock and sets the listing status to up. A main product
        /// sends the product-level quantity. A variant sends its 商品属性 value as the single
        /// sku_properties entry with that quantity. 上次更新数量 is recorded before the request, whatever
        /// the outcome.
        /// </summary>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                string returnStr = string.Empty;
                string pid = dr["商品数字id"].ToString();
                string pidQuanPm = dr["图片库存"].ToString();
                string pidSkuPm = dr["商品属性"].ToString();
                dr["上次更新数量"] = pidQuanPm.ToString();
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    returnStr = ReqUpdate(pid, "up", pidQuanPm, null, "sku_properties");
                    result = tools.ResponseHandle(returnStr, out errMsg);
                }
                else
                {
                    Dictionary<string, string> skuQuanPm = new Dictionary<string, string>();
                    skuQuanPm[pidSkuPm] = pidQuanPm;
                    returnStr = ReqUpdate(pid, "up", null, skuQuanPm, "sku_properties");
                    result = tools.ResponseHandle(returnStr, out errMsg);
                }

                // This error text in the response is turned into a readable "no longer exists"
                // message, and 存在状态 is flagged when the table has that column.
                if (result.Contains("Missing required arguments:pid"))
                {
                    result = "该产品在后台已经不存在了";
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions go to a fixed log file under the application folder, and the caller
                // gets an empty result.
                Log.WriteLogs(String.Empty, String.Empty, String.Empty, ex.ToString(), Application.StartupPath + "\\淘宝分销手动上架bug.log", false);
            }
            return result;
        }

        /// <summary>
        /// Manual take-down. A main product is sent status "down" with quantity "0". A variant
        /// sends only its SKU quantity as "0", with no status, so the product itself stays in its
        /// current state.
        /// </summary>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                string returnStr = string.Empty;
                string pid = dr["商品数字id"].ToString();
                string pidSkuPm = dr["商品属性"].ToString();
                dr["上次更新数量"] = "0";
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    returnStr = ReqUpdate(pid, "down", "0", null, "sku_properties");
                    result = tools.ResponseHandle(returnStr, out errMsg);
                }
                else
                {
                    Dictionary<string, string> skuQuanPm = new Dictionary<string, string>();
                    skuQuanPm[pidSkuPm] = "0";
                    returnStr = ReqUpdate(pid, null, null, skuQuanPm, "sku_properties");
                    result = tools.ResponseHandle(returnStr, out errMsg);
                }

                if (result.Contains("Missing required arguments:pid"))
                {
                    result = "该产品在后台已经不存在了";
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs(String.Empty, String.Empty, String.Empty, ex.ToString(), Application.StartupPath + "\\淘宝分销手动下架bug.log", false);
            }
            return result;
        }

        /// <summary>
        /// Stock-only sync for one row. No status is sent, and unlike the up and down methods it
        /// leaves 上次更新数量 untouched.
        /// </summary>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                string returnStr = string.Empty;
                string pid = dr["商品数字id"].ToString();
                string pidQuanPm = dr["图片库存"].ToString();
                string pidSkuPm = dr["商品属性"].ToString();
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    returnStr = ReqUpdate(pid, null, pidQuanPm, null, "sku_properties");
                    result = tools.ResponseHandle(returnStr, out errMsg);
                }
                else
                {
                    Dictionary<string, string> skuQuanPm = new Dictionary<string, string>();
                    skuQuanPm[pidSkuPm] = pidQuanPm;
                    returnStr = ReqUpdate(pid, null, null, skuQuanPm, "sku_properties");
                    result = tools.ResponseHandle(returnStr, out errMsg);
                }

                if (result.Contains("Missing required arguments:pid"))
                {
                    result = "该产品在后台已经不存在了";
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs(String.Empty, String.Empty, String.Empty, ex.ToString(), Application.StartupPath + "\\淘宝分销同步库存bug.log", false);
            }
            return result;
        }
        #endregion
        #endregion

        #region 获取产品列表
        /// <summary>
        /// Downloads live product details in batches. The loop count is num / 30 + 1: 65 IDs give 3
        /// passes, 60 IDs also give 3, and 0 IDs give 1. The loop does not advance any index
        /// itself, so it depends on CalReProduct handing out the next comma-separated batch from
        /// products on each call.
        /// </summary>
        private DataTable GetProductList(DataTable upData)
        {
            string url = string.Empty;
            DataTable dtProductDeltail = new DataTable();

            try
            {
                List<string> products = tools.InitHandleTable(upData, dtProductDeltail);
                int num = products.Count;
                int xunhuan_num = 1;
                xunhuan_num = (num / 30) + 1;

                for (int i = 0; i < xunhuan_num; i++)
                {
                    downInfoHandler.Progress(this.downLoaderInfo, 1, 1, string.Format("正在获取待操作产品明细，共需获取{0}次，当前第{1}次获取", xunhuan_num, (i + 1).ToString()), Operation, "", "", "");

                    string requestProduct = tools.CalReProduct(products);
                    #region 使用当前批次获取当前批次的产品
                    // An empty batch string makes GetProductClient return an empty response
                    // without sending a request.
                    string responseData = GetProductClient(requestProduct, out url);
                    PorductHandle(requestProduct, responseData, dtProductDeltail);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,GetProductList方法", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
            return dtProductDeltail;
        }

        /// <summary>
        /// Fetches one product by ID and treats a zero result count, an API error body or an empty
        /// response as a failure. A failure is shown to the user and logged with the request URL;
        /// anything else is parsed into the shared table.
        /// </summary>
        private void GetSingleProduct(string productId, DataTable dtProductDeltail)
        {
            try
            {
                string url = string.Empty;
                string getProductStr = GetProductClient(productId, out url);
                if (getProductStr.Contains("<total_results>0</total_results>") || getProductStr.Contains("error_response") || string.IsNullOrEmpty(getProductStr))
                {
                    tools.ShowMsg(string.Format("产品：{0} 获取失败，请确认产品是否属于该店铺或稍后重试！", productId));
                    Log.WriteLogs("淘宝分销", "", "淘宝分销上下架", string.Format("请求url：{0}，返回结果：{1}", url, getProductStr), filename + "产品获取失败_单条获取", false);
                }
                else
                {
                    tools.ParseProduct("fenxiao_product", "skus", "fenxiao_sku", dtProductDeltail, getProductStr);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,GetSingleProduct方法", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
        }

        /// <summary>
        /// Parses the batch response into the table when it contains product nodes. It then
        /// refetches individually every requested ID that still has no row, so products the batch
        /// call missed get a second attempt.
        /// </summary>
        public void PorductHandle(string requestProduct, string responseData, DataTable dtProductDeltail)
        {
            try
            {
                string[] proIds = requestProduct.Split(',');
                if (responseData.Contains("<fenxiao_product>"))
                {
                    tools.ParseProduct("fenxiao_product", "skus", "fenxiao_sku", dtProductDeltail, responseData);
                }
                foreach (string id in proIds)
                {
                    DataRow[] drPro = dtProductDeltail.Select(string.Format("商品数字id = '{0}'", id));
                    if (drPro.Length == 0)
                    {
                        GetSingleProduct(id, dtProductDeltail);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
        }

        /// <summary>
        /// Calls taobao.fenxiao.products.get for a comma-separated ID list, asking for SKUs and
        /// retrying up to retryMax times. The return value is never null: it is empty when the ID
        /// list is empty or the call throws. Errors from the call itself go to the filename log,
        /// and other errors go to the filepath log.
        /// </summary>
        public string GetProductClient(string requestProduct, out string url)
        {
            url = string.Empty;
            StringBuilder responseData = new StringBuilder();
            try
            {
                if (!string.IsNullOrEmpty(requestProduct))
                {
                    string method = "taobao.fenxiao.products.get";
                    Dictionary<string, string> dicParms = this.GetReq_parms();
                    dicParms.Add("method", method);
                    dicParms.Add("pids", requestProduct);
                    dicParms.Add("fields", "skus");
                    try
                    {
                        responseData.Append(TaobaoJsonRestClient.RetryApi(dicParms, "", method, this.retryMax, secrets, filename + "_获取产品", null, null, out url));
                    }
                    catch (Exception exp)
                    {
                        Log.WriteLogs("淘宝分销获取产品状态及库存错误", "", "淘宝分销上下架", exp.Message, this.filename, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,GetProductClient方法", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
            return responseData.ToString();
        }
        #endregion

        #region 执行上下架操作
        /// <summary>
        /// Builds and sends taobao.fenxiao.product.update for one product. skuParamType picks
        /// whether the SKU keys are sent as sku_ids or sku_properties. Both SKU lists are filled in
        /// the same loop, so key and quantity positions always match. Example:
        /// {"101":"3","102":"0"} becomes "101,102" and "3,0".
        /// </summary>
        private string ReqUpdate(string pid, string statuPm, string quantityPm, Dictionary<string, string> skuPm, string skuParamType)  // 跟新产品状态及库存
        {
            string responseData = string.Empty;
            try
            {
                string url = string.Empty;
                List<string> skuIds = new List<string>();  // skuid集合
                List<string> skuQuanNums = new List<string>();             // sku库存集合
                skuPm = skuPm == null ? new Dictionary<string, string>() : skuPm;
                foreach (KeyValuePair<string, string> kp in skuPm)
                {
                    skuIds.Add(kp.Key);
                    skuQuanNums.Add(kp.Value);
                }
                // postName and postValue are paired by index and must stay the same length and
                // order.
                List<string> postName = new List<string>() { "method", "pid", "status", "quantity", skuParamType, "sku_quantitys" };
                List<string> postValue = new List<string>()
                {
                    "taobao.fenxiao.product.update",
                    pid,
                    statuPm,
                    quantityPm,
                    string.Join(",", skuIds.ToArray()),
                    string.Join(",", skuQuanNums.ToArray())
                };
                Dictionary<string, string> dicParms = this.GetReq_parms();
                for (int i = 0; i < postValue.Count; i++)
                {
                    // Null or empty values are left out, so a call with no status, no quantity or
                    // no SKUs sends only the parameters it has. An empty SKU dictionary therefore
                    // sends no SKU keys at all.
                    if (!string.IsNullOrEmpty(postValue[i]))
                    {
                        dicParms[postName[i]] = postValue[i];
                    }
                }
                // The retry count here is fixed at 5 rather than taken from retryMax. An exception
                // yields an empty response, which callers pass to ResponseHandle as is.
                responseData = TaobaoJsonRestClient.RetryApi(dicParms, "", "taobao.fenxiao.product.update", 5, secrets, filename + "_更新产品", null, null, out url);
            }
            catch (Exception ex)
            {
                Log.WriteLogs("淘宝分销上下架错误,ReqUpdate方法", "", "淘宝分销上下架", ex.Message, this.filepath, false);
            }
            return responseData;
        }

        #endregion
        #endregion

        #region 库存同步

        #region 淘宝接口的垃圾方法
        /// <summary>
        /// These three members do nothing: each returns null and an empty errMsg without contacting
        /// the API.
        /// </summary>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            errMsg = string.Empty;
            return null;
        }
        public string DownItem(string num_iid, out string errMsg)
        {
            errMsg = string.Empty;
            return null;
        }
        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            errMsg = string.Empty;
            return null;
        }
        #endregion
        #endregion

        /// <summary>
        /// Credential fields start empty, are overwritten by ItemInit and are then read by
        /// GetReq_parms and the authorization check.
        /// </summary>
        private string centaur_account = string.Empty;
        private string centaur_pwd = string.Empty;
        private string centaur_server = string.Empty;
        /// <summary>
        /// Shared helper used for row merging, response parsing, messages and result write-back
        /// throughout the batch flow.
        /// </summary>
        private TaoBaoFenXiaoTools tools = new TaoBaoFenXiaoTools();
        private DataSchemas datas = new DataSchemas();
        private string secrets = string.Empty;
        private string app_key = string.Empty;
        private string session = string.Empty;
        private string url_jump = string.Empty;
    }
}

namespace Zendazo.TaoBao.FenXiao
{
    /// <summary>
    /// Ships a single order: it initialises credentials, verifies the order status allows shipping,
    /// then calls the chosen logistics send method. Dealer requisition orders and ordinary
    /// distribution orders take different status queries.
    /// </summary>
    public class Delivery : DortaRo.ZendazoDataCheck
    {
        const string colName_s = "状态";
        const string colName_c = "check";
        private readonly Init init = new Init();
        /// <summary>
        /// td queries ordinary distribution orders; tdd queries dealer requisition orders.
        /// </summary>
        private Trade td = new Trade();
        private Trade_Dealers tdd = new Trade_Dealers();

        #region 路径

        private string secrets;
        private string app_key;
        private string session;
        private string url_jump;
        #endregion

        /// <summary>
        /// Same credential loading and authorization flow as AutoUpDownFrame.UpdateUpDownInfo, but
        /// any CheckRight message is returned through errmsg for the caller to act on. The returned
        /// dictionary is reused as the request dictionary for the status check.
        /// </summary>
        public Dictionary<string, string> DeliveryInit(System.Data.DataRow drShop, string runbatch, out string errmsg)
        {
            errmsg = "";
            this.Set(drShop, "订单发货", runbatch);
            Dictionary<string, string> dic = Init.InitDeliveryList(drShop);

            dic.TryGetValue("secrets", out secrets);
            dic.TryGetValue("app_key", out app_key);
            dic.TryGetValue("session", out session);
            dic.TryGetValue("url_jump", out url_jump);
            dic.TryGetValue("centaur_account", out centaur_account);
            dic.TryGetValue("centaur_pwd", out centaur_pwd);
            dic.TryGetValue("centaur_server", out centaur_server);
            if (drShop.Table.TableName != "Table_AX")
            {
                object[] objArray = drShop.ItemArray;
                string jiaoyan = "";
                DataTable dt = DortaRo.Common.ExcuteSql.GetIsRunCheck(objArray[0].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(), drShop["key2"].ToString(), drShop["key3"].ToString(), "0");
                if (dt.Rows.Count == 0 || dt.Rows[0]["启用建权"].ToString() == "True")
                {
                    jiaoyan = "True";
                }
                if (jiaoyan == "True")
                {
                    if (dt.Rows.Count != 0)
                    {
                        Check.CheckRight(drShop, this.app_key, this.secrets, this.session, "", this.url_jump, out errmsg);
                    }
                    if (errmsg == "")
                    {
                        DortaRo.Common.ExcuteSql.GetIsRunCheck(objArray[0].ToString(), drShop["店铺编号"].ToString(), drShop["key1"].ToString(), drShop["key2"].ToString(), drShop["key3"].ToString(), "1");
                    }
                }
            }
            else
            {
                Check.CheckRight(drShop, this.app_key, this.secrets, this.session, "", this.url_jump, out errmsg);
            }
            return dic;
        }

        private string centaur_account = string.Empty;
        private string centaur_pwd = string.Empty;
        private string centaur_server = string.Empty;

        #region 检查是否允许发货
        /// <summary>
        /// Queries the order's status through taobao.fenxiao.orders.get. When allowedStatuses is
        /// empty it defaults to WAIT_SELLER_SEND_GOODS. It writes secrets, method and fields into
        /// the caller's dictionary. It returns true only when a status node is present and allowed.
        /// An empty response, an API error or a missing node yield WrongOccurs, and a disallowed
        /// status yields StatusNoAllowed.
        /// </summary>
        public bool CanDelivery(Dictionary<string, string> req_dic, string tid, string allowedStatuses, out DortaRo.DeliveryResult result)
        {
            if (string.IsNullOrEmpty(allowedStatuses))
            {
                allowedStatuses = "WAIT_SELLER_SEND_GOODS";
            }
            bool ok = false;
            result = new DortaRo.DeliveryResult();


            req_dic["secrets"] = this.secrets;
            req_dic["method"] = "taobao.fenxiao.orders.get";
            req_dic["fields"] = "status";

            string responStr = td.GetSingleTrade("taobao.fenxiao.orders.get", req_dic, tid, false);

            if (string.IsNullOrEmpty(responStr))
            {
                result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                result.errMsg = "发货出错:获取订单状态失败";
            }
            else if (responStr.IndexOf("<error_response>") >= 0)
            {
                result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                result.errMsg = responStr;
            }
            else
            {
                result.orderStatus = DortaRo.Common.DataHelper.GetNodeText(responStr, "status");
                if (result.orderStatus == null)
                {
                    result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                    result.errMsg = responStr;
                }
                else
                {
                    bool isAllowStatus = DortaRo.Common.DataHelper.IsAllowedStatus(allowedStatuses, result.orderStatus);
                    if (!isAllowStatus)
                    {
                        result.resultCode = DortaRo.DeliveryResultCode.StatusNoAllowed;
                        result.errMsg = responStr;
                    }
                    else
                    {
                        ok = true;
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Dealer variant that queries order_status through the requisition order API. When
        /// allowedStatuses is empty it defaults to WAIT_FOR_SUPPLIER_DELIVER. purchase_order_id is
        /// removed from the request first so it is not sent. Disallowed statuses are mapped to
        /// specific messages; only WAIT_FOR_APPLIER_STORAGE gets StatusNoAllowed, and every other
        /// disallowed status gets IsDeliveryed.
        /// </summary>
        public bool CanDeliveryDeler(Dictionary<string, string> req_dic, string tid, string allowedStatuses, out DortaRo.DeliveryResult result)
        {
            if (string.IsNullOrEmpty(allowedStatuses))
            {
                allowedStatuses = "WAIT_FOR_SUPPLIER_DELIVER";
            }
            bool ok = false;
            result = new DortaRo.DeliveryResult();

            req_dic.Remove("purchase_order_id");
            req_dic["secrets"] = this.secrets;
            req_dic["method"] = "taobao.fenxiao.dealer.requisitionorder.query";
            req_dic["fields"] = "order_status";

            string responStr = tdd.GetSingleTrade("taobao.fenxiao.dealer.requisitionorder.query", req_dic, tid, false);

            if (string.IsNullOrEmpty(responStr))
            {
                result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                result.errMsg = "发货出错:获取订单状态失败";
            }
            else if (responStr.IndexOf("<error_response>") >= 0)
            {
                result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                result.errMsg = responStr;
            }
            else
            {
                result.orderStatus = DortaRo.Common.DataHelper.GetNodeText(responStr, "order_status");
                if (result.orderStatus == null)
                {
                    result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                    result.errMsg = responStr;
                }
                else
                {
                    bool isAllowStatus = DortaRo.Common.DataHelper.IsAllowedStatus(allowedStatuses, result.orderStatus);
                    if (!isAllowStatus)
                    {
                        if (result.orderStatus == "WAIT_FOR_APPLIER_STORAGE")
                        {
                            result.resultCode = DortaRo.DeliveryResultCode.StatusNoAllowed;
                            result.errMsg = responStr + "已发货";
                        }
                        else if (result.orderStatus == "BOTH_AGREE_WAIT_PAY")
                        {
                            result.resultCode = DortaRo.DeliveryResultCode.IsDeliveryed;
                            result.errMsg = "未付款的订单不能发货";
                        }
                        else if (result.orderStatus == "TRADE_FINISHED")
                        {
                            result.resultCode = DortaRo.DeliveryResultCode.IsDeliveryed;
                            result.errMsg = "交易成功的订单不能再次发货";

                        }
                        else if (result.orderStatus == "TRADE_CLOSED")
                        {
                            result.resultCode = DortaRo.DeliveryResultCode.IsDeliveryed;
                            result.errMsg = "交易关闭的订单不能发货";
                        }
                        else
                        {
                            result.resultCode = DortaRo.DeliveryResultCode.IsDeliveryed;
                            result.errMsg = responStr;
                        }
                    }
                    else
                    {
                        ok = true;
                    }
                }
            }
            return ok;
        }
        #endregion

        //单个订单发货   taobao.logistics.offline.send
        public DortaRo.DeliveryResult DeliveryTrade(System.Data.DataRow drShop, System.Data.DataRow drData, string runbatch)
        {
            // DeliveryInit writes straight into result.errMsg, so any authorization message ends
            // the call with WrongOccurs before the order is touched.
            DortaRo.DeliveryResult result = new DortaRo.DeliveryResult();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic = this.DeliveryInit(drShop, runbatch, out result.errMsg);
            if (!string.IsNullOrEmpty(result.errMsg))
            {
                result.resultCode = DortaRo.DeliveryResultCode.WrongOccurs;
                result.responeStr = result.errMsg;
                return result;
            }
            string tid = drData["原始编号"].ToString();
            // The dealer status check is used only when the data row has 是否经销单 and its value is
            // "True". The allowed statuses come from the shop row's 单据状态, and an empty value there
            // falls back to each check's default. The status checks replace result with a new
            // object.
            if (drData.Table.Columns.Contains("是否经销单") && drData["是否经销单"].ToString() == "True")
            {
                if (!CanDeliveryDeler(req_dic, tid, drShop["单据状态"].ToString(), out result))
                {
                    result.responeStr = result.errMsg;
                    DortaRo.Common.Log.WriteLogs("", "", "", result.responeStr, filename + "\\淘宝分销_经销状态判断.log", false);
                    return result;
                }
            }
            else
            {
                if (!CanDelivery(req_dic, tid, drShop["单据状态"].ToString(), out result))
                {
                    result.responeStr = result.errMsg;
                    DortaRo.Common.Log.WriteLogs("", "", "", result.responeStr, filename + "\\淘宝分销状态判断.log", false);
                    return result;
                }
            }
            // Virtual shipping takes priority over online shipping. When neither 快递公司 "虚拟发货" nor
            // mailType "在线下单" matches, the offline method is used.
            string method = "taobao.logistics.offline.send";     //线下物流
            if (drData["快递公司"].ToString() == "虚拟发货")
            {
                method = "taobao.logistics.dummy.send";     //虚拟物流
            }
            else if (drData["mailType"].ToString() == "在线下单")
            {
                method = "taobao.logistics.online.send";      //线上物流
            }
            // The keys left over from the status query are cleared, then the dictionary is rebuilt
            // with the credentials and the shipping fields only.
            req_dic.Clear();
            req_dic["app_key"] = this.app_key;
            req_dic["secrets"] = this.secrets;
            req_dic["session"] = this.session;
            req_dic["url_jump"] = this.url_jump;
            req_dic["centaur_pwd"] = this.centaur_pwd;
            req_dic["centaur_account"] = this.centaur_account;
            req_dic["centaur_server"] = this.centaur_server;
            req_dic["tid"] = tid;
            req_dic["out_sid"] = drData["快递单号"].ToString();
            req_dic["company_code"] = drData["btnid"].ToString();
            req_dic["method"] = method;
            string responStr = TaobaoJsonRestClient.Invoke(req_dic,string.Empty, method, secrets,this.filename, out result.requestUrl);
            result.responeStr = responStr;
            // An API error body is reported as IsDeliveryed, with the raw response kept in errMsg.
            if (responStr.IndexOf("<error_response>") >= 0)
            {
                result.resultCode = DortaRo.DeliveryResultCode.IsDeliveryed;
                result.errMsg = responStr;
                return result;
            }
            string is_success = DortaRo.Common.DataHelper.GetNodeText(responStr, "is_success");
            // Only an is_success value of exactly "true" counts as OK; any other value, including
            // a missing node, is reported as IsDeliveryed.
            result.resultCode = is_success == "true" ? DortaRo.DeliveryResultCode.OK : DortaRo.DeliveryResultCode.IsDeliveryed;
            return result;
        }
    }
}
