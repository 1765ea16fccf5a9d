/*
 * Pushes stock, barcode and listing changes for collected product rows to the Taobao item APIs and
 * writes each call's outcome back into those rows. ItemInit copies shop credentials from a DataRow
 * into fields, and GetReq_parms turns them into a fresh parameter dictionary for each call.
 * UpdateSKU, UpdateOuterid, UpItem and DownItem add method-specific keys, send the request through
 * TaobaoJsonRestClient.RetryApi and parse error codes from the response. UpdateUpDownInfo walks a
 * batch table sorted by item id, handling main products one row at a time and collecting SKU rows
 * of the same item into batched quantity updates sent by execUpDown; the manual methods handle a
 * single row. The fields flag and isGoods are shared state: each row's handling sets them before
 * calling UpdateOuterid and UpdateSKU, which read them to decide whether and how to call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaRo;
using DortaRo.Common;
using System.Data;
using System.Xml;
using System.Windows.Forms;


namespace ElraTec
{
    /// <summary>
    /// filepath, filename and retryMax are not declared here and come from the base class; each
    /// entry method sets retryMax to 5 before making API calls.
    /// </summary>
    public class AutoUpDownFrame : ZendazoDataCheck, IAutoUpDownFrame
    {
        Init init = new Init();
        DataSchemas datas = new DataSchemas();
        /// <summary>
        /// Read by UpdateOuterid, which makes no barcode call while this is false; each row sets it
        /// from 是否更新条形码.
        /// </summary>
        bool flag = true;//判断是否更新条形码
        /// <summary>
        /// Read by UpdateSKU: true sends taobao.item.quantity.update with one quantity, false sends
        /// taobao.skus.quantity.update with an outer_id:quantity list.
        /// </summary>
        bool isGoods = false;//判断是否是产品
        /// <summary>
        /// Credential and connection values that ItemInit fills and GetReq_parms copies into every
        /// request; they stay empty until ItemInit has run on this instance.
        /// </summary>
        string secrets = String.Empty;
        string app_key = String.Empty;
        string seller_nick = String.Empty;
        string session = String.Empty;
        string url_jump = String.Empty;
        /// <summary>
        /// Bound as the out argument of every API call, so each call overwrites it.
        /// </summary>
        string isInvalidKey = String.Empty;
        string centaur_account = String.Empty;
        string centaur_pwd = String.Empty;
        string centaur_server = String.Empty;
        TaobaoJsonRestClient client = new TaobaoJsonRestClient();
        /// <summary>
        /// 获取采集的参数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <returns></returns>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "上下架", runbatch);
            Dictionary<string, string> retDic = Init.InitUpDownList(dr);
            // TryGetValue sets a field to null when its key is absent from the dictionary.
            retDic.TryGetValue("secrets", out secrets);
            retDic.TryGetValue("app_key", out app_key);
            retDic.TryGetValue("seller_nick", out seller_nick);
            retDic.TryGetValue("session", out session);
            retDic.TryGetValue("url_jump", out url_jump);
            retDic.TryGetValue("centaur_account", out centaur_account);
            retDic.TryGetValue("centaur_pwd", out centaur_pwd);
            retDic.TryGetValue("centaur_server", out centaur_server);
            return retDic;
        }
        /// <summary>
        /// 请求参数获取
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetReq_parms()
        {
            // A new dictionary per call lets each API method add its own keys (method, num_iid and
            // so on) without them leaking into the next request.
            Dictionary<string, string> req_parms = new Dictionary<string, string>();
            req_parms.Add("secrets", secrets);
            req_parms.Add("app_key", app_key);
            req_parms.Add("session", session);
            req_parms.Add("centaur_account", centaur_account);
            req_parms.Add("centaur_pwd", centaur_pwd);
            req_parms.Add("centaur_server", centaur_server);
            // url_jump is optional and is sent only when it is non-empty.
            if (!(string.IsNullOrEmpty(url_jump)))
                req_parms.Add("url_jump", url_jump);
            return req_parms;
        }

        /// <summary>
        /// 更新上下架信息
        /// </summary>
        /// <param name="dr">一条记录值</param>
        /// <param name="upData">更新上下架的数据值集(通过调用该类finalSearch方法获得)</param>
        /// <returns></returns>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            // Reloads credentials from dr so every call in this batch uses them; filepath1 hands
            // the base-class filepath back to the caller.
            ItemInit(dr, runbatch);
            filepath1 = filepath;
            errmsg = string.Empty;
            // Retry count that RetryApi uses for every call in this run.
            retryMax = 5;

            string skus = string.Empty;
            // Collects "outer_id:quantity;" pairs for consecutive SKU rows of the same item until
            // the item changes.
            StringBuilder skubuilder = new StringBuilder();

            DataTable dt = new DataTable();
            // isUpDown and IS_TC0200 accumulate over the SKU rows of one item. isUpDown becomes
            // "1" once any row has stock above 0, and IS_TC0200 once any row has 是否启用上下架 "1"; both
            // go back to "0" after the item's batch is sent.
            string isUpDown = "0";//是否上下架
            string updateValue = string.Empty; //记录数字id
            string IS_TC0200 = "0"; //是否启用上下架
            try
            {
                // Null input, a set with no tables or an empty first table skips all work and
                // returns upData unchanged.
                if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
                {
                    //按数字id排序
                    dt = new DataView(upData.Tables[0]) { Sort = "商品数字id DESC" }.ToTable();
                    // Only when the input has a 存在状态 column does UpdateResult mark items that the
                    // API reports as missing.
                    bool hasExistState = false;
                    if (upData.Tables[0].Columns.Contains("存在状态"))
                    {
                        hasExistState = true;
                    }

                    for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                    {
                        DataRow row = dt.Rows[rowIndex];
                        // errmsg and updateValue are reset per row, so a previous row's error or
                        // enable flag does not carry over.
                        errmsg = string.Empty;
                        updateValue = "0";
                        string updateState = string.Empty;
                        string num_iid = row["商品数字id"].ToString();
                        string properties = row["商品属性"].ToString();
                        string quantity = row["图片库存"].ToString();
                        string outer_id = row["条形码"].ToString();

                        // Default-update case: the row is marked 默认更新 and its stock equals the
                        // last pushed amount, so the stock call is skipped and only a message is
                        // recorded. For example, 上次更新数量 "5" with 图片库存 "5" skips, while "5" with
                        // "4" pushes the new stock.
                        if (row["自动上下架状态"].ToString() == "默认更新" && row["上次更新数量"].ToString() == quantity)
                        {
                            updateState = "默认更新";
                        }
                        // "False", "0" or an empty value disables the barcode update; a DBNull
                        // cell turns into an empty string and also disables it.
                        if (row["是否更新条形码"] != null)
                        {
                            if (row["是否更新条形码"].ToString() == "False" || String.IsNullOrEmpty(row["是否更新条形码"].ToString()) || row["是否更新条形码"].ToString() == "0")
                            {
                                flag = false;
                            }
                            else
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                        //获取是否启用上下架字段
                        if (row.Table.Columns.Contains("是否启用上下架"))
                        {
                            updateValue = row["是否启用上下架"].ToString();
                        }
                        //属性无关上下架
                        if (row["是否主产品"].ToString() == "True")
                        {
                            // Main product: stock is set at item level, so isGoods must be true
                            // before UpdateSKU is called.
                            isGoods = true;
                            // 可以上架 pushes the row's stock and, when that succeeds and listing is
                            // enabled, lists the item with that stock.
                            if (row["操作类型"].ToString() == "可以上架")//已上架状态
                            {
                                if (flag)
                                {
                                    string sRetOuter = UpdateOuterid(num_iid, properties, quantity, outer_id, out errmsg);
                                    UpdateResult(upData.Tables[0], num_iid, sRetOuter, errmsg, hasExistState);
                                }
                                string sRetSku = string.Empty;
                                if (updateState != "默认更新")
                                {
                                    sRetSku = UpdateSKU(num_iid, "", quantity, outer_id, out errmsg);
                                    UpdateResult(upData.Tables[0], num_iid, sRetSku, errmsg, hasExistState);
                                }
                                else
                                {
                                    sRetSku = "默认更新,库存没有变化!";
                                    UpdateResult(upData.Tables[0], num_iid, sRetSku, errmsg, hasExistState);
                                }
                                // Matches the 更新库存成功 text that requestInter returns on success;
                                // the default-update message never matches, so skipped rows are
                                // not listed.
                                if (sRetSku.Contains("更新库存成功") && updateValue == "1")//结果判断进行采集数据主产品更新
                                {
                                    string upSkuup = UpItem(num_iid, quantity, out errmsg);
                                    UpdateResult(upData.Tables[0], num_iid, upSkuup, errmsg, hasExistState);
                                }
                            }
                            else if (row["操作类型"].ToString() == "下架")
                            {
                                if (flag)
                                {
                                    string sRetOuter = UpdateOuterid(num_iid, properties, quantity, outer_id, out errmsg);
                                    UpdateResult(upData.Tables[0], num_iid, sRetOuter, errmsg, hasExistState);
                                }
                                string sRetSku = string.Empty;
                                if (updateState != "默认更新")
                                {
                                    sRetSku = UpdateSKU(num_iid, "", "0", outer_id, out errmsg);
                                    UpdateResult(upData.Tables[0], num_iid, sRetSku, errmsg, hasExistState);
                                }
                                else
                                {
                                    sRetSku = "默认更新，库存没有变化!";
                                    UpdateResult(upData.Tables[0], num_iid, sRetSku, errmsg, hasExistState);
                                }
                                // In the default-update case sRetSku holds the skip message, so
                                // this branch is not entered.
                                if (sRetSku.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))//结果判断进行采集数据主产品更新
                                {
                                    string upSkuup = DownItem(num_iid, out errmsg);
                                    // The result of the second stock call is discarded; the
                                    // delisting outcome is what gets recorded.
                                    if (updateState != "默认更新")
                                    {
                                        UpdateSKU(num_iid, properties, "0", outer_id, out errmsg);
                                        UpdateResult(upData.Tables[0], num_iid, upSkuup, errmsg, hasExistState);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // SKU row: stock goes through the batched taobao.skus.quantity.update
                            // call, so isGoods must be false before execUpDown runs.
                            isGoods = false;
                            // Convert.ToInt32 throws on an empty or non-numeric 图片库存; the outer
                            // catch then logs the exception and the remaining rows are not
                            // processed.
                            if (Convert.ToInt32(quantity) > 0)  //SKU更新上下架若库存不为0设置上架
                            {
                                isUpDown = "1";
                            }
                            if (updateValue == "1")
                            {
                                IS_TC0200 = "1";
                            }
                            if (string.IsNullOrEmpty(num_iid))
                            {
                                num_iid = row["商品数字id"].ToString();
                            }
                            if (flag)
                            {
                                string sRetOuter = UpdateOuterid(num_iid, properties, quantity, outer_id, out errmsg);
                                UpdateResult(upData.Tables[0], num_iid, sRetOuter, errmsg, hasExistState);
                            }
                            // A group ends at the last row or where the next row's 商品数字id differs,
                            // and only then is the builder flushed; rows inside a group only
                            // append.
                            if (rowIndex < dt.Rows.Count - 1)
                            {
                                if (num_iid == dt.Rows[rowIndex + 1]["商品数字id"].ToString())
                                {
                                    // The same item follows, so keep accumulating.
                                    skuAppend(updateState, skubuilder, upData.Tables[0], num_iid, outer_id, quantity);
                                }
                                else
                                {
                                    skuAppend(updateState, skubuilder, upData.Tables[0], num_iid, outer_id, quantity);
                                    // The builder is empty when every row of the group was a
                                    // default-update skip, because skuAppend then writes only a
                                    // result message; the flags are still reset.
                                    if (skubuilder.ToString().Length > 0)
                                    {
                                        // Each pair ends in ';', so Split yields one trailing
                                        // empty element. With at least 15 elements the pairs are
                                        // sent in batches of 15, and each batch is built by
                                        // prepending, so its pairs are in reverse order. For
                                        // example, 15 pairs split into 16 elements: the first 15
                                        // form one call, and the trailing empty element leaves an
                                        // empty string that execUpDown ignores because of its
                                        // length check.
                                        string[] da = skubuilder.ToString().Split(';');
                                        int j = 0;
                                        int de = da.Length / 15;
                                        if (de > 0)
                                        {
                                            for (int i = 0; i < da.Length; i++)
                                            {
                                                j = j + 1;
                                                skus = da[i] + ";" + skus;
                                                if (j == 15)
                                                {
                                                    skus = skus.Remove(skus.LastIndexOf(";"), 1);
                                                    execUpDown(upData.Tables[0], skus, num_iid, isUpDown, updateState, quantity, IS_TC0200, hasExistState);
                                                    j = 0;
                                                    skus = "";
                                                }
                                                else if (i == da.Length - 1)
                                                {
                                                    skus = skus.Remove(skus.LastIndexOf(";"), 1);
                                                    execUpDown(upData.Tables[0], skus, num_iid, isUpDown, updateState, quantity, IS_TC0200, hasExistState);
                                                    j = 0;
                                                    skus = "";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Below 15 elements everything goes in one call after
                                            // the final ';' is dropped; for example "A:2;B:0;"
                                            // becomes "A:2;B:0".
                                            skus = skubuilder.ToString().Remove(skubuilder.ToString().LastIndexOf(";"), 1);
                                            execUpDown(upData.Tables[0], skus, num_iid, isUpDown, updateState, quantity, IS_TC0200, hasExistState);
                                            skus = "";
                                        }

                                        // Resets the flags so the next item starts from "0", and
                                        // clears the builder for the next group.
                                        isUpDown = "0";
                                        IS_TC0200 = "0";
                                        skubuilder.Remove(0, skubuilder.Length);
                                    }
                                    else
                                    {
                                        isUpDown = "0";
                                        IS_TC0200 = "0";
                                    }
                                }
                            }
                            else
                            {
                                // Last row of the table: flush whatever the final group collected,
                                // using the same batching as above.
                                skuAppend(updateState, skubuilder, upData.Tables[0], num_iid, outer_id, quantity);
                                if (skubuilder.ToString().Length > 0)
                                {
                                    string[] da = skubuilder.ToString().Split(';');
                                    int de = da.Length / 15;
                                    int j = 0;
                                    if (de > 0)
                                    {
                                        for (int i = 0; i < da.Length; i++)
                                        {
                                            j = j + 1;
                                            skus = da[i] + ";" + skus;
                                            if (j == 15)
                                            {
                                                skus = skus.Remove(skus.LastIndexOf(";"), 1);
                                                execUpDown(upData.Tables[0], skus, num_iid, isUpDown, updateState, quantity, IS_TC0200, hasExistState);
                                                j = 0;
                                                skus = "";
                                            }
                                            else if (i == da.Length - 1)
                                            {
                                                skus = skus.Remove(skus.LastIndexOf(";"), 1);
                                                execUpDown(upData.Tables[0], skus, num_iid, isUpDown, updateState, quantity, IS_TC0200, hasExistState);
                                                j = 0;
                                                skus = "";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        skus = skubuilder.ToString().Remove(skubuilder.ToString().LastIndexOf(";"), 1);
                                        execUpDown(upData.Tables[0], skus, num_iid, isUpDown, updateState, quantity, IS_TC0200, hasExistState);
                                        skus = "";
                                    }
                                    isUpDown = "0";
                                    IS_TC0200 = "0";
                                    skubuilder.Remove(0, skubuilder.Length);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop; rows already processed keep their results, and
                // upData is returned either way.
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝上下架bug.log", false);
            }
            return upData;
        }

        /// <summary>
        /// 更新上下架
        /// </summary>
        /// <param name="dt">采集的数据表</param>
        /// <param name="skus">存储SKU字符串</param>
        /// <param name="num_iid">父节点值</param>
        /// <param name="isUpDown">库存状态 0：下架，1：上架</param>
        /// <param name="strIS_TC0200">默认更新状态</param>
        /// <param name="num">最后库存值</param>
        /// <param name="isUp">是否启用上下架 1：启用 0：不启用</param>
        /// <param name="isstate">是否存在存在状态字段</param>
        public void execUpDown(DataTable dt, string skus, string num_iid, string isUpDown, string strIS_TC0200, string num, string isUp, bool isstate)
        {
            // Sends one batch of outer_id:quantity pairs and records the result on every row of
            // the item. It then lists or delists the whole item based on the batch's outcome.
            string errMsg = string.Empty;
            string sRetOutUp = string.Empty;
            try
            {
                if (skus.Length > 0)
                {
                    sRetOutUp = UpdateSKU(num_iid, "", "", skus, out errMsg);
                    UpdateResult(dt, num_iid, sRetOutUp, errMsg, isstate);
                    // Listing needs all three conditions: some SKU in the group had stock
                    // (isUpDown "1"), the stock call returned 更新库存成功, and listing is enabled (isUp
                    // "1"). num is the stock of the group's last row, and UpItem sends that value.
                    if (isUpDown == "1" && sRetOutUp.Contains("更新库存成功") && isUp == "1")
                    {
                        sRetOutUp = UpItem(num_iid, num, out errMsg);
                        UpdateResult(dt, num_iid, sRetOutUp, errMsg, isstate);
                    }
                    else if (isUpDown == "0" && sRetOutUp.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))
                    {
                        sRetOutUp = DownItem(num_iid, out errMsg);
                        if (strIS_TC0200 != "默认更新")
                        {
                            UpdateSKU(num_iid, "", "", skus, out errMsg);
                            UpdateResult(dt, num_iid, sRetOutUp, errMsg, isstate);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝执行上下架方法bug.log", false);
            }
        }

        /// <summary>
        /// 拼接SKU字符串
        /// </summary>
        /// <param name="strIS_TC0200">默认更新状态</param>
        /// <param name="sb"></param>
        /// <param name="dt"></param>
        /// <param name="num_iid"></param>
        /// <param name="outer_id"></param>
        /// <param name="num"></param>
        private void skuAppend(string strIS_TC0200, StringBuilder sb, DataTable dt, string num_iid, string outer_id, string num)
        {
            // A non-default row adds "outer_id:num;" to the shared builder; for example, barcode A
            // with stock 3 appends "A:3;". A default-update row adds nothing and instead
            // overwrites 操作结果 on the row that matches both id and barcode.
            string result = string.Empty;
            try
            {
                if (strIS_TC0200 != "默认更新")
                {
                    sb.Append(outer_id);
                    sb.Append(":");
                    sb.Append(num);
                    sb.Append(";");
                }
                else
                {
                    result = "默认更新,库存没有变化!";
                    UpdateResultPL(dt, num_iid, outer_id, result, "", true);
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝拼接更新条码库存参数bug.log", false);
            }
        }

        /// <summary>
        /// 更新库存数量
        /// </summary>
        /// <param name="num_iid">商品编号</param>
        /// <param name="properties">商品属性</param>
        /// <param name="quantity">更新数量</param>
        /// <param name="outer_id">条形码</param>
        /// <param name="errMsg">代出错误返回</param>
        /// <returns></returns>
        public string UpdateSKU(string num_iid,string properties,string quantity,string outer_id,out string errMsg)
        {
            // Builds on a fresh GetReq_parms dictionary; the shared isGoods field, not the
            // arguments, chooses the API method.
            string sReturn = string.Empty;
            errMsg = string.Empty;
            Dictionary<string, string> req_parms = GetReq_parms();
            string url = string.Empty;

            string method = string.Empty; 
            try
            {
                // For SKUs, outer_id carries the whole outer_id:quantity list (for example
                // "A:3;B:0") as outerid_quantities and quantity is ignored; for a main product
                // quantity is sent on its own.
                if (!isGoods)
                {
                    method = "taobao.skus.quantity.update";
                    req_parms.Add("type", "1");
                    req_parms.Add("method", method);
                    req_parms.Add("num_iid", num_iid);
                    req_parms.Add("outerid_quantities", outer_id);                    
                }
                else
                {
                    method = "taobao.item.quantity.update";
                    req_parms.Add("quantity", quantity);
                    req_parms.Add("type", "1");
                    req_parms.Add("method", method);
                    req_parms.Add("num_iid", num_iid);
                }
                // The type "更新库存" makes requestInter report success as 更新库存成功, which is the text
                // callers test for.
                sReturn = requestInter(req_parms, method, "更新库存", out url, out isInvalidKey, out errMsg);
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝更新库存bug.log", false);
            }
            return sReturn;
        }

        /// <summary>
        /// 更新操作结果
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="num_id">采集的数字id</param>
        /// <param name="result"></param>
        /// <param name="errmsg"></param>
        /// <param name="isstate">是否存在存在状态字段</param>
        public void UpdateResult(DataTable dt, string num_id, string result, string errmsg, bool isstate)
        {
            // Scans every row, because an item's SKU rows share one 商品数字id and all of them receive
            // the result.
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    string iNum_id = row["商品数字id"].ToString();
                    if (iNum_id == num_id)
                    {
                        // The 无此产品 marker, which the API helpers add when the response matches
                        // Error.DeleteProduct, is stripped here and turned into a 存在状态 note when
                        // that column exists. errmsg is a local copy, so the caller's string is
                        // unchanged.
                        if (errmsg.Contains("无此产品"))
                        {
                            errmsg = errmsg.Replace("无此产品", "");
                            if (isstate)
                            {
                                row["存在状态"] = "软件产品，网店已不存在";
                            }
                        }
                        // New results are prepended with a comma and never repeated, and a cell
                        // holding 默认更新 is left as is. For example, "更新库存成功" plus "上架成功" gives
                        // "上架成功,更新库存成功". An empty result is never added, since every string
                        // contains "".
                        if (!row["操作结果"].ToString().Contains(result) && !row["操作结果"].ToString().Contains("默认更新"))
                        {
                            row["操作结果"] = string.IsNullOrEmpty(row["操作结果"].ToString()) ? result : result + "," + row["操作结果"];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝更新返回结果bug.log", false);
            }
        }

        /// <summary>
        /// 按条形码更新操作结果
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="num_id">采集的数字id</param>
        /// <param name="outer_id">条形码</param>
        /// <param name="result"></param>
        /// <param name="errmsg"></param>
        /// <param name="isstate"></param>
        public void UpdateResultPL(DataTable dt, string num_id, string outer_id, string result, string errmsg, bool isstate)
        {
            try
            {
                // Unlike UpdateResult, this matches id and barcode together and overwrites the
                // cell instead of appending, so only the one SKU row changes.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    string iNum_id = row["商品数字id"].ToString();
                    string iOuter_id = row["条形码"].ToString();
                    if (iNum_id == num_id && iOuter_id == outer_id)
                    {
                        row["操作结果"] = result;
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝更新批量返回结果bug.log", false);
            }
        }

        /// <summary>
        /// 更新产品条形码
        /// </summary>
        /// <param name="num_iid">采集的数字id</param>
        /// <param name="properties">产品属性</param>
        /// <param name="quantity">库存</param>
        /// <param name="outer_id">条形码</param>
        /// <returns></returns>
        public string UpdateOuterid(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            // Returns an empty string without making any call while the shared flag is false.
            string sReturn = string.Empty;
            errMsg = string.Empty;
            Dictionary<string, string> req_parms = GetReq_parms();
            string url = string.Empty;
            string method = string.Empty; 
            try
            {
                if (string.IsNullOrEmpty(errMsg))//如果返回错误,不进行下去
                {
                    if (flag)//如果更新条形码,进行条形码最新设置
                    {
                        // The guards keep existing values if the dictionary already has these
                        // keys; the Remove calls drop stock-update keys so only barcode fields are
                        // sent.
                        if (!req_parms.ContainsKey("num_iid"))
                        {
                            req_parms.Add("num_iid", num_iid);
                        }
                        if (!req_parms.ContainsKey("outer_id"))
                        {
                            req_parms.Add("outer_id", outer_id);
                        }
                        req_parms.Remove("type");
                        req_parms.Remove("quantity");
                        req_parms.Remove("method");
                        req_parms.Remove("outerid_quantities");
                        // Without properties the barcode is set at item level
                        // (taobao.item.update); with properties it is set on that SKU
                        // (taobao.item.sku.update).
                        if (string.IsNullOrEmpty(properties))
                        {
                            method = "taobao.item.update";
                            req_parms.Add("method", method);
                        }
                        else
                        {
                            method = "taobao.item.sku.update";
                            req_parms.Add("method", method);
                            req_parms.Add("properties", properties);
                        }

                        sReturn = requestInter(req_parms, method, "更新条形码", out url, out isInvalidKey, out errMsg);
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝更新条形码bug.log", false);
            }
            return sReturn;
        }

        /// <summary>
        /// 商品上架,默认将商品更新在库中
        /// </summary>
        /// <param name="num_iid">采集的数字Id</param>
        /// <param name="num">商品的库存</param>
        /// <returns></returns>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            // Calls RetryApi directly instead of going through requestInter, so it returns its own
            // success text 上架成功 and does not prefix errMsg to the result.
            string sReturn = string.Empty;
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> req_parms = GetReq_parms();
            string retcont = string.Empty;//请求返回的结果

            string method = "taobao.item.update.listing";
            req_parms.Add("method", method);
            req_parms.Add("num_iid", num_iid);
            req_parms.Add("num", num);

            // num is sent with the listing request as the item's stock.
            sb.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, null, null, out retcont, out isInvalidKey));
            // A response of 10 characters or fewer counts as a failed call, and the same message
            // goes into both the result and errMsg.
            if (sb.Length > 10)
            {
                string strRes = sb.ToString();
                // On error the result is sub_code (or code when there is no sub_code) and errMsg
                // is the matching message.
                if (strRes.Contains("error_response"))
                {
                    if (strRes.Contains("sub_code"))
                    {
                        sReturn = GetXMLNodeValue(strRes, "sub_code");
                        errMsg = GetXMLNodeValue(strRes, "sub_msg");
                    }
                    else
                    {
                        sReturn = GetXMLNodeValue(strRes, "code");
                        errMsg = GetXMLNodeValue(strRes, "msg");
                    }
                    // The lowercased response is checked against each Error.DeleteProduct entry;
                    // the first match prefixes 无此产品 to errMsg, the marker that UpdateResult and
                    // the manual methods look for.
                    foreach (var err in Error.DeleteProduct)
                    {
                        if (strRes.ToLower().Contains(err))
                        {
                            errMsg = "无此产品" + errMsg;
                            break;
                        }
                    }
                }
                else
                {
                    sReturn = "上架成功";
                }
            }
            else
            {
                sReturn = errMsg = "taobao.item.update.listing接口调用错误";
            }
            return sReturn;
        }

        /// <summary>
        ///商品下架，下架需要判断上次更新的库存为0才可以，否则下架失败
        /// </summary>
        /// <param name="num_iid">采集的数字Id</param>
        /// <returns></returns>
        public string DownItem(string num_iid,out string errMsg)
        {
            // Same request and response handling as UpItem, using the delisting method; success
            // returns 下架成功.
            string sReturn = string.Empty;
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> req_parms = GetReq_parms();
            string retcont = string.Empty;//请求返回的结果
            string method = "taobao.item.update.delisting";
            req_parms.Add("method", method);
            req_parms.Add("num_iid", num_iid);
            sb.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, null, null, out retcont, out isInvalidKey));
            if (sb.Length > 10)
            {
                string strRes = sb.ToString();
                if (strRes.Contains("error_response"))
                {
                    if (strRes.Contains("sub_code"))
                    {
                        sReturn = GetXMLNodeValue(strRes, "sub_code");
                        errMsg = GetXMLNodeValue(strRes, "sub_msg");
                    }
                    else
                    {
                        sReturn = GetXMLNodeValue(strRes, "code");
                        errMsg = GetXMLNodeValue(strRes, "msg");
                    }
                    foreach (var err in Error.DeleteProduct)
                    {
                        if (strRes.ToLower().Contains(err))
                        {
                            errMsg = "无此产品" + errMsg;
                            break;
                        }
                    }
                }
                else
                {
                    sReturn = "下架成功";
                }
            }
            else
            {

                sReturn = errMsg = "taobao.item.update.delisting接口调用错误";
            }
            return sReturn;
        }

        /// <summary>
        /// 获取某个节点的值(获取第一个)
        /// </summary>
        /// <param name="responseXML">sourchXML</param>
        /// <param name="nodeName">查找的节点名称</param>
        /// <returns></returns>
        public string GetXMLNodeValue(string responseXML, string nodeName)
        {
            // Only the first match is used; when there is none, the placeholder 没有找到节点 is returned
            // instead of null, so callers can run Contains on the result.
            string yytmp = String.Empty;
            XmlNodeList responseNodeList =DortaRo.ZendazoDataCheck.GetNodeList(responseXML, nodeName);
            if (responseNodeList.Count > 0)
            {
                yytmp = responseNodeList[0].InnerText;
            }
            else
            {
                yytmp = "没有找到节点";
            }
            return yytmp;
        }

        /// <summary>
        /// 手动上架时更新数据
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            // Works on one row using the credentials already in the fields, so they are set only
            // if ItemInit has run on this instance; it sets flag and isGoods itself before each
            // call.
            retryMax = 5;
            string sRe = "";
            string outid = "";
            string skus = "";
            string skuids = "";
            errMsg = "";
            try
            {
                string sNum_iid = dr["商品数字id"].ToString();
                string outeriid = dr["条形码"].ToString(); //最新条码
                string nquantity = dr["图片库存"].ToString();//最新库存数量
                string properties = dr["商品属性"].ToString();
                // A DBNull cell reads as an empty string here, which disables the barcode update.
                if (dr["是否更新条形码"] != null)
                {
                    if (dr["是否更新条形码"].ToString() == "False" || String.IsNullOrEmpty(dr["是否更新条形码"].ToString()) || dr["是否更新条形码"].ToString() == "0")
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                        outid = UpdateOuterid(sNum_iid, properties, nquantity, outeriid, out errMsg);
                        dr["操作结果"] = skus;
                    }
                }
                else
                {
                    flag = false;
                }
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    isGoods = true;
                    skus = UpdateSKU(sNum_iid, "", nquantity, outeriid, out errMsg);
                    // An empty result, as after an exception that was logged, also leads to
                    // listing.
                    if (skus.Contains("更新库存成功") || String.IsNullOrEmpty(skus))//结果判断进行采集数据主产品更新
                    {
                        skus = UpItem(sNum_iid, nquantity, out errMsg);
                    }
                }
                else
                {
                    isGoods = false;
                    // A single SKU is sent as one pair; for example, barcode A with stock 4 gives
                    // "A:4". The SKU result is placed after the listing result.
                    skuids = outeriid + ":" + nquantity;
                    skus = UpdateSKU(sNum_iid, properties, nquantity, skuids, out errMsg);
                    if (skus.Contains("更新库存成功") || String.IsNullOrEmpty(skus))//结果判断进行采集数据主产品更新
                    {
                        skus = UpItem(sNum_iid, nquantity, out errMsg) + "," + skus;
                    }
                }

                // Handles the missing-product marker the same way UpdateResult does, but for this
                // one row.
                if (errMsg.Contains("无此产品"))
                {
                    errMsg = errMsg.Replace("无此产品", "");
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝手动上架bug.log", false);
            }
            // The result is the stock or listing text, followed by the barcode result when there
            // was one.
            sRe = String.IsNullOrEmpty(outid) ? skus : skus + "," + outid;
            return sRe;
        }

        /// <summary>
        /// 手动下架时更新数据
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            // Same flow as ItemInformation, but pushes stock 0 and sets 上次更新数量 to "0" before the
            // call.
            retryMax = 5;
            string outid = "";
            string skus = "";
            string sRe = "";
            errMsg = "";
            string skuids = "";
            try
            {
                string sNum_iid = dr["商品数字id"].ToString();
                string outeriid = dr["条形码"].ToString(); //最新条码
                string nquantity = dr["图片库存"].ToString();//最新库存数量
                string properties = dr["商品属性"].ToString();
                if (dr["是否更新条形码"] != null)
                {
                    if (dr["是否更新条形码"].ToString() == "False" || String.IsNullOrEmpty(dr["是否更新条形码"].ToString()) || dr["是否更新条形码"].ToString() == "0")
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                        outid = UpdateOuterid(sNum_iid, properties, nquantity, outeriid, out errMsg);
                        dr["操作结果"] = outid;
                    }
                }
                else
                {
                    flag = false;
                }
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    isGoods = true;
                    dr["上次更新数量"]="0";
                    skus = UpdateSKU(sNum_iid, "", "0", outeriid, out errMsg);
                    // Delisting requires both a non-empty errMsg and the
                    // FORBIDDEN_QUANTITY_ZERO_ERROR code in the result; zero stock is then sent
                    // again and that result is discarded.
                    if (!String.IsNullOrEmpty(errMsg) && skus.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))//结果判断进行采集数据主产品更新
                    {
                        skus = DownItem(sNum_iid, out errMsg);
                        UpdateSKU(sNum_iid, properties, "0", outeriid, out errMsg);
                    }
                }
                else
                {
                    isGoods = false;
                    dr["上次更新数量"] = "0";
                    // For example, barcode A gives "A:0".
                    skuids = outeriid + ":0";
                    skus = UpdateSKU(sNum_iid, properties, "0", skuids, out errMsg);
                    if (!String.IsNullOrEmpty(errMsg) && skus.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))//结果判断进行采集数据主产品更新
                    {
                        skus = DownItem(sNum_iid, out errMsg);
                        skuids = outeriid + ":0";
                        UpdateSKU(sNum_iid, properties, "0", skuids, out errMsg);
                    }
                }
                
                if (errMsg.Contains("无此产品"))
                {
                    errMsg = errMsg.Replace("无此产品", "");
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝手动下架bug.log", false);
            }
            sRe = String.IsNullOrEmpty(outid) ? skus : skus + "," + outid;
            return sRe;
        }

        /// <summary>
        /// 只同步最新sku的数量,不更新SKU状态
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            string skus = "";
            string outid = "";
            string sRe = "";
            string skuids = "";
            errMsg = "";
            try
            {
                // Stock only: no listing or delisting call follows.
                retryMax = 5;
                string sNum_iid = dr["商品数字id"].ToString();
                string properties = dr["商品属性"].ToString();
                string nquantity = dr["图片库存"].ToString();//最新库存数量
                string outeriid = dr["条形码"].ToString(); //最新条码
                if (dr["是否更新条形码"] != null)
                {
                    if (dr["是否更新条形码"].ToString() == "False" || String.IsNullOrEmpty(dr["是否更新条形码"].ToString()) || dr["是否更新条形码"].ToString() == "0")
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                        outid = UpdateOuterid(sNum_iid, properties, nquantity, outeriid, out errMsg);
                        dr["操作结果"] = outid;
                    }
                }
                else
                {
                    flag = false;
                }
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    isGoods = true;
                    skus = UpdateSKU(sNum_iid, "", nquantity, outeriid, out errMsg);
                }
                else
                {
                    isGoods = false;
                    skuids = outeriid + ":" + nquantity;
                    skus = UpdateSKU(sNum_iid, properties, nquantity, skuids, out errMsg);
                }
                
                if (errMsg.Contains("无此产品"))
                {
                    errMsg = errMsg.Replace("无此产品", "");
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝同步库存bug.log", false);
            }
            // Here the barcode result comes first, the reverse of the order in the two methods
            // above.
            sRe = String.IsNullOrEmpty(outid) ? skus : outid + "," + skus;
            return sRe;
        }

        /// <summary>
        /// 调用接口并解析返回结果
        /// </summary>
        /// <param name="req_parms">请求参数</param>
        /// <param name="method">接口名称</param>
        /// <param name="type">操作类型</param>
        /// <param name="url"></param>
        /// <param name="isInvalidKey"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string requestInter(Dictionary<string, string> req_parms, string method, string type, out string url, out string isInvalidKey, out string errMsg)
        {
            // Used by UpdateSKU and UpdateOuterid; both bind the out isInvalidKey argument to the
            // class field, so each call overwrites it.
            string sReturn = string.Empty;
            StringBuilder sb = new StringBuilder();
            errMsg = string.Empty;
            url = string.Empty;
            isInvalidKey = string.Empty;
            try
            {
                sb.Append(TaobaoJsonRestClient.RetryApi(req_parms, "", method, retryMax, secrets, filename, null, null, out url, out isInvalidKey));
                // A response of 10 characters or fewer counts as a failed call: errMsg becomes the
                // method name plus 接口调用错误 and the result code stays empty.
                if (sb.Length > 10)
                {
                    string strRes = sb.ToString();
                    if (strRes.Contains("error_response"))
                    {
                        if (strRes.Contains("sub_code"))
                        {
                            sReturn = GetXMLNodeValue(strRes, "sub_code");
                            errMsg = GetXMLNodeValue(strRes, "sub_msg");
                        }
                        else
                        {
                            sReturn = GetXMLNodeValue(strRes, "code");
                            errMsg = GetXMLNodeValue(strRes, "msg");
                        }
                        foreach (var err in Error.DeleteProduct)
                        {
                            if (strRes.ToLower().Contains(err))
                            {
                                errMsg = "无此产品" + errMsg;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Only "更新库存" gets the 成功 suffix, giving "更新库存成功"; "更新条形码" gives
                        // "更新条形码完成".
                        if (type.Trim() == "更新库存")
                        {
                            sReturn = type + "成功";
                        }
                        else
                        {
                            sReturn = type + "完成";
                        }
                    }

                }
                else
                {
                    errMsg = method + "接口调用错误";
                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("", "", "", e.ToString(), Application.StartupPath + "\\淘宝同步库存bug.log", false);
            }
            // The error message is placed before the code. For example, a refused zero stock
            // returns sub_msg followed by FORBIDDEN_QUANTITY_ZERO_ERROR, which is why callers test
            // with Contains instead of equality.
            return errMsg + sReturn;
        }
    }
}
