/*
 * Pushes stock levels, barcodes and listing state for shop items to Taobao, one DataRow per item.
 * ItemInit copies the shop credentials from a configuration row into instance fields. GetReq_parms
 * then builds a fresh base parameter dictionary from those fields for each API call, so ItemInit
 * has to run before UpdateSKU, UpItem or DownItem are used. UpdateUpDownInfo is the batch path:
 * for each row it chooses a stock update, a listing or a delisting, and writes the outcome back
 * into the row. ItemInformation, DownItemInformation and UpItemSku are single-row variants that
 * reuse whatever credentials the last ItemInit call stored. Every API result comes back as a flag
 * string plus an error message, and "无此产品" is prefixed to the message when the response matches an
 * Error.DeleteProduct entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DortaRo.Common;
using System.Windows.Forms;
using DortaRo;
using System.Xml;

namespace EldaDor_TaoBao
{
    public class AutoUpDownFrame : EdbDataCheck, IAutoUpDownFrame
    {
        #region 公共变量

        Init init = new Init();
        DataSchemas datas = new DataSchemas();

        /// <summary>
        /// 授权码
        /// </summary>
        string secrets = String.Empty;
        /// <summary>
        /// appkey
        /// </summary>
        string app_key = String.Empty;
        /// <summary>
        /// 店铺编号
        /// </summary>
        string seller_nick = String.Empty;
        /// <summary>
        /// 用户临时授权码
        /// </summary>
        string session = String.Empty;
        /// <summary>
        /// 转跳URL,使用linux、Mac部署时使用
        /// </summary>
        string url_jump = string.Empty;

        /// <summary>
        /// Receives the last out value of each RetryApi call made by UpdateSKU, UpItem and
        /// DownItem.
        /// </summary>
        string isInvalidKey = string.Empty;

        TaobaoJsonRestClient client = new TaobaoJsonRestClient();
        #endregion
        /// <summary>
        /// 整理从发货传入的请求，把定义的字段对应起来
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            // Registers the row and batch with the base class under the "上下架" operation before the
            // credentials are read.
            base.Set(dr, "上下架", runbatch);

            Dictionary<string, string> dix = Init.InitUpDownList(dr);
            // TryGetValue writes null to the field when a key is missing, so an absent key becomes
            // a null value in GetReq_parms rather than keeping an older value.
            dix.TryGetValue("secrets", out secrets);
            dix.TryGetValue("app_key", out app_key);
            dix.TryGetValue("seller_nick", out seller_nick);
            dix.TryGetValue("session", out session);
            dix.TryGetValue("url_jump", out url_jump);

            return dix;
        }

        /// <summary>
        /// 初始化请求参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetReq_parms()
        {

            // A new dictionary per call lets UpdateSKU, UpItem and DownItem add their own keys
            // without clashing with an earlier request, since Dictionary.Add throws on a duplicate
            // key.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("secrets", secrets);
            dic.Add("app_key", app_key);
            dic.Add("session", session);
            // url_jump is optional and is left out when it is null or empty, which also covers a
            // key missing in ItemInit.
            if (!string.IsNullOrEmpty(url_jump))
                dic.Add("url_jump", url_jump);

            return dic;
        }
        /// <summary>
        /// 设罝商品上下架
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="upData"></param>
        /// <param name="runbatch"></param>
        /// <param name="filepath1"></param>
        /// <param name="errmsg"></param>
        /// <returns></returns>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            // Reloads credentials from dr so every API call below uses this shop's keys.
            ItemInit(dr, runbatch);  //工具数据和平台数据映射
            filepath1 = filepath;
            errmsg = string.Empty;
            string flag = string.Empty;

            // A null DataSet, a DataSet with no tables or an empty first table skips all work, and
            // upData is returned unchanged.
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                // Checked once, so the loop only writes 存在状态 when the table has that column.
                bool hasExistState = false;
                if (upData.Tables[0].Columns.Contains("存在状态"))
                {
                    hasExistState = true;
                }
                for (int i = 0; i < upData.Tables[0].Rows.Count; i++)
                {
                    // flag and errmsg are reset for each row, so a result from the previous row
                    // never reaches this row's 操作结果 or its FORBIDDEN_QUANTITY_ZERO_ERROR checks.
                    flag = "";
                    errmsg = string.Empty;
                    System.Data.DataRow Updr = upData.Tables[0].Rows[i];
                    //num_iid、properties，quantity， outer_id
                    string num_iid = Updr["商品数字id"].ToString();
                    string properties = Updr["商品属性"].ToString();
                    string quantity = Updr["图片库存"].ToString(); //工具库存
                    string outer_id = Updr["条形码"].ToString();

                    //设置是否更新条码
                    if (Updr["是否更新条形码"].ToString() == "False")
                        outer_id = "";
                    // Marks rows whose stock has not changed since the last push. For example,
                    // with 自动上下架状态 "默认更新", 上次更新数量 "5" and 图片库存 "5", the stock update is skipped
                    // and flag stays empty, so a 可以上架 row goes straight to UpItem with 5.
                    string defaultUpdate = "";
                    if (Updr["自动上下架状态"].ToString() == "默认更新" && Updr["上次更新数量"].ToString() == quantity)
                    {
                        defaultUpdate = "默认更新";
                    }
                    // Stored after the comparison above, so the next run compares against the
                    // quantity handled now.
                    Updr["上次更新数量"] = quantity;
                    // Without a 是否启用上下架 column, every row is treated as enabled for listing and
                    // delisting.
                    string enableUpDown = "1";
                    if (Updr.Table.Columns.Contains("是否启用上下架"))
                        enableUpDown = Updr["是否启用上下架"].ToString();

                    // Only the exact string "True" counts as a main product here, while the
                    // single-row methods also accept "1". Passing empty properties makes UpdateSKU
                    // use taobao.item.update instead of the SKU call.
                    if (Updr["是否主产品"].ToString() == "True")
                    {
                        //主产品也是SKU，单品没有属性值，属于单品的商品属性为空
                        if (Updr["操作类型"].ToString() == "可以上架" && enableUpDown == "1")
                        {
                            if (defaultUpdate != "默认更新")
                                flag = UpdateSKU(num_iid, "", quantity, outer_id, out errmsg);
                            // UpItem runs only after a successful stock update or when the update
                            // was skipped; an error flag from UpdateSKU leaves the item unlisted
                            // and keeps that flag.
                            if (flag.Contains("更新成功") || string.IsNullOrEmpty(flag))
                            {
                                flag = UpItem(num_iid, quantity, out errmsg);
                            }
                        }
                        else if (Updr["操作类型"].ToString() == "下架" && enableUpDown == "1")
                        {
                            //将上次更新数量改为0，不然工具会扔出已经是下架的信息
                            Updr["上次更新数量"] = "0";
                            if (defaultUpdate != "默认更新")
                            {
                                // Setting stock to 0 is tried first. A
                                // FORBIDDEN_QUANTITY_ZERO_ERROR rejection of zero stock is the cue
                                // to delist instead.
                                flag = UpdateSKU(num_iid, "", "0", outer_id, out errmsg);
                            }
                            else
                            {
                                flag = "默认更新，无下架操作！";
                            }
                            // errmsg is still empty in the default-update branch, so a row with
                            // unchanged stock never reaches DownItem.
                            if (!string.IsNullOrEmpty(errmsg) && flag.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))
                            {
                                // After delisting, stock is written as 0 again. This second call
                                // passes properties, which for a main product is the row's 商品属性
                                // value rather than the empty string used above, and its result
                                // only changes errmsg.
                                flag = DownItem(num_iid, out errmsg);
                                if (defaultUpdate != "默认更新")
                                    UpdateSKU(num_iid, properties, "0", outer_id, out errmsg);
                            }
                        }
                        else if (enableUpDown == "0")
                        {
                            // With listing disabled, only stock is synced and the item's listing
                            // state is left as it is.
                            if (defaultUpdate == "默认更新")
                                flag = "默认更新,库存没有变化";
                            else
                            {
                                flag = UpdateSKU(num_iid, "", quantity, outer_id, out errmsg);
                                // For a main product whose zero-stock update is rejected, the
                                // update is retried with properties instead of an empty string,
                                // and the first call's flag is kept.
                                if (quantity == "0" && !string.IsNullOrEmpty(errmsg) && flag.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))
                                    UpdateSKU(num_iid, properties, "0", outer_id, out errmsg);
                            }
                        }
                    }
                    else
                    {
                        // SKU rows pass properties, so UpdateSKU uses taobao.item.sku.update. The
                        // branches otherwise follow the main-product ones, except that the
                        // disabled case has no zero-stock retry.
                        if (Updr["操作类型"].ToString() == "可以上架" && enableUpDown == "1")
                        {
                            if (defaultUpdate != "默认更新")
                                flag = UpdateSKU(num_iid, properties, quantity, outer_id, out errmsg);
                            if (flag.Contains("更新成功") || string.IsNullOrEmpty(flag))
                            {
                                flag = UpItem(num_iid, quantity, out errmsg);
                            }
                        }
                        else if (Updr["操作类型"].ToString() == "下架" && enableUpDown == "1")
                        {
                            //将上次更新数量改为0，不然工具会扔出已经是下架的信息
                            Updr["上次更新数量"] = "0";
                            if (defaultUpdate != "默认更新")
                            {
                                flag = UpdateSKU(num_iid, properties, "0", outer_id, out errmsg);
                            }
                            else
                            {
                                flag = "默认更新，无下架操作！";
                            }
                            if (!string.IsNullOrEmpty(errmsg) && flag.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))
                            {
                                flag = DownItem(num_iid, out errmsg);
                                if (defaultUpdate != "默认更新")
                                    UpdateSKU(num_iid, properties, "0", outer_id, out errmsg);
                            }
                        }
                        else if (enableUpDown == "0")
                        {
                            if (defaultUpdate == "默认更新")
                                flag = "默认更新,库存没有变化";
                            else
                                flag = UpdateSKU(num_iid, properties, quantity, outer_id, out errmsg);
                        }
                    }
                    // The result is written before the "无此产品" marker is stripped, so 操作结果 keeps
                    // it. An enabled row whose 操作类型 is neither value gets just "[]".
                    Updr["操作结果"] = "[" + errmsg + "]" + flag;
                    // The marker comes from UpdateSKU, UpItem or DownItem matching an
                    // Error.DeleteProduct entry. It is removed from errmsg and, when the column
                    // exists, 存在状态 records that the item no longer exists in the shop.
                    if (errmsg.Contains ("无此产品"))
                    { 
                        errmsg = errmsg.Replace("无此产品", "");
                        if (hasExistState)
                        {
                            Updr["存在状态"] = "软件产品，网店已不存在";

                        }

                    }
                    // One progress message per row, built from the barcode as possibly blanked by
                    // 是否更新条形码, the operation type, the quantity and the final flag.
                    downInfoHandler.PostMsg(downLoaderInfo, "", Operation, string.Format("条形码{0}类型{1}数量{2}结果{3}", outer_id, Updr["操作类型"].ToString(), quantity, flag), "", "");
                }
            }
            // The same DataSet is returned, with 上次更新数量, 操作结果 and possibly 存在状态 changed in place.
            return upData;
        }

        /// <summary>
        /// 更新产品库存
        /// </summary>
        public string UpdateSKU(string num_iid,string properties,string quantity,string outer_id,out string errMsg)
        {
            string flag = string.Empty;
            errMsg = string.Empty;

            StringBuilder sbData = new StringBuilder(); //用来保存返回的数据

            Dictionary<string, string> parms = GetReq_parms();  //请求的字典集合
            string retryInfo = string.Empty;
            /*
             *  如果SKU属性为空，那么更新的方法是taobao.item.update
             *  而且只能修改：“orice”,“outer_id”,“freight_payer”,“postage_id”,“location_state”,“location_city”,“title”,"note","property_alias"
             *                 "num"   //商品数量
             *              
             * **********************************  */
            string method;
            // Without SKU properties the whole item's stock is set through taobao.item.update with
            // num; with properties, only that SKU's quantity changes through
            // taobao.item.sku.update.
            if (string.IsNullOrEmpty(properties))
            {
                method = "taobao.item.update";
                parms.Add("num", quantity);//num 这个值是用来修改库存的，
            }
            else
            {
                method = "taobao.item.sku.update";
                parms.Add("properties", properties);
                parms.Add("quantity", quantity);
            }

            parms.Add("method", method);
            parms.Add("num_iid", num_iid);
            // An empty outer_id is left out so no barcode is sent; UpdateUpDownInfo blanks it when
            // 是否更新条形码 is "False".
            if (!string.IsNullOrEmpty(outer_id))
                parms.Add("outer_id", outer_id); //商家外部编码


            // The secret is passed to RetryApi separately from parms, and the out values land in
            // retryInfo and the isInvalidKey field.
            sbData.Append(ElraTec.TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, filename, null, null, out retryInfo, out isInvalidKey));


            // A response of 10 characters or fewer is treated as a failed call and reported with
            // the method name in both flag and errMsg. Otherwise, any response without
            // error_response counts as success.
            if (sbData.Length > 10)  //返回xml数据长度大于10的情况下
            {
                string strData = sbData.ToString();

                if (strData.Contains("error_response"))
                {
                    // sub_code and sub_msg are preferred, with code and msg as the fallback.
                    // UpdateUpDownInfo tests the returned flag for FORBIDDEN_QUANTITY_ZERO_ERROR.
                    if (strData.Contains("sub_code"))
                    {
                        flag = GetXMLNodeValue(strData, "sub_code");
                        errMsg = GetXMLNodeValue(strData, "sub_msg");
                    }
                    else
                    {
                        flag = GetXMLNodeValue(strData, "code");
                        errMsg = GetXMLNodeValue(strData, "msg");
                    }

                    // The response is lowercased before matching, so an entry only matches when it
                    // is written in lower case. The first match adds the "无此产品" marker, which
                    // callers strip and turn into a 存在状态 update.
                    foreach (string item in Error.DeleteProduct)
                    {
                        if (strData.ToLower().Contains(item))
                        {
                            errMsg = "无此产品" + errMsg;
                            break;
                        }
                    }
                }
                else
                {
                    flag = "更新成功";  //判断数据是否是更新成功的
                }
            }
            else
            {
                flag = errMsg = method + "接口调用错误";  //判断数据是否是更新成功的,access_token失败或者过期在这里可以过滤，请求参数缺少在这里可以用于过滤
            }
            return flag;

        }

        /// <summary>
        /// 上架产品
        /// </summary>
        public string UpItem(string num_iid, string num,out string errMsg)
        {
            string flag = string.Empty;
            errMsg = string.Empty;

            StringBuilder sbData = new StringBuilder(); //用来保存返回的数据

            Dictionary<string, string> parms = GetReq_parms();  //请求的字典集合
            string retryInfo = string.Empty;


            // Lists the item with num as its quantity. Response handling matches UpdateSKU, with
            // this fixed method name in the failure message.
            string method = "taobao.item.update.listing";

            parms.Add("method", method);
            parms.Add("num_iid", num_iid);
            parms.Add("num", num);

            sbData.Append(ElraTec.TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, filename, null, null, out retryInfo, out isInvalidKey));


            if (sbData.Length > 10)  //返回xml数据长度大于10的情况下
            {
                string strData = sbData.ToString();

                if (strData.Contains("error_response"))
                {
                    if (strData.Contains("sub_code"))
                    {
                        flag = GetXMLNodeValue(strData, "sub_code");
                        errMsg = GetXMLNodeValue(strData, "sub_msg");
                    }
                    else
                    {
                        flag = GetXMLNodeValue(strData, "code");
                        errMsg = GetXMLNodeValue(strData, "msg");
                    }

                    foreach (string item in Error.DeleteProduct)
                    {
                        if (strData.ToLower().Contains(item))
                        {
                            errMsg = "无此产品" + errMsg;
                            break;
                        }
                    }
                }
                else
                {
                    flag = "上架成功";  //判断数据是否是更新成功的
                }
            }
            else
            {
                flag = errMsg = "taobao.item.update.listing接口调用错误";  //判断数据是否是更新成功的,access_token失败或者过期在这里可以过滤，请求参数缺少在这里可以用于过滤
            }
            return flag;
        }

        /// <summary>
        /// 下架产品
        /// </summary>
        public string DownItem(string num_iid, out string errMsg)
        {
            string flag = string.Empty;
            errMsg = string.Empty;

            StringBuilder sbData = new StringBuilder(); //用来保存返回的数据

            Dictionary<string, string> parms = GetReq_parms();  //请求的字典集合
            string retryInfo = string.Empty;


            // Delists by num_iid alone; no quantity is sent, so callers reset stock with a
            // separate UpdateSKU call.
            string method = "taobao.item.update.delisting";
             

            parms.Add("method", method);
            parms.Add("num_iid", num_iid);

            sbData.Append(ElraTec.TaobaoJsonRestClient.RetryApi(parms, "", method, retryMax, secrets, filename, null, null, out retryInfo, out isInvalidKey));


            if (sbData.Length > 10)  //返回xml数据长度大于10的情况下
            {
                string strData = sbData.ToString();

                if (strData.Contains("error_response"))
                {
                    if (strData.Contains("sub_code"))
                    {
                        flag = GetXMLNodeValue(strData, "sub_code");
                        errMsg = GetXMLNodeValue(strData, "sub_msg");
                    }
                    else
                    {
                        flag = GetXMLNodeValue(strData, "code");
                        errMsg = GetXMLNodeValue(strData, "msg");
                    }

                    foreach (string item in Error.DeleteProduct)
                    {
                        if (strData.ToLower().Contains(item))
                        {
                            errMsg = "无此产品" + errMsg;
                            break;
                        }
                    }
                }
                else
                {
                    flag = "下架成功";  //判断数据是否是更新成功的
                }
            }
            else
            {
                flag = errMsg = "taobao.item.update.delisting接口调用错误";  //判断数据是否是更新成功的,access_token失败或者过期在这里可以过滤，请求参数缺少在这里可以用于过滤
            }
            return flag;
        }

        /// <summary>
        /// Returns the inner text of the first node named nodeName found by GetNodeList, or
        /// "没有找到节点" when there is none. Callers can therefore receive that placeholder as a flag or
        /// message instead of an empty string.
        /// </summary>
        public string GetXMLNodeValue(string responseXML, string nodeName)
        {
            string responseValue = string.Empty;

            XmlNodeList xtNlist = GetNodeList(responseXML, nodeName);  //获取节点的属性值
            if (xtNlist.Count > 0)
                responseValue = xtNlist[0].InnerText;  //获取属性节点的值
            else
                responseValue = "没有找到节点";
            return responseValue;
        }

        /// <summary>
        /// 设置单个商品信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string returnValue = "";
            errMsg = "";
            try
            {
                string num_iid = dr["商品数字id"].ToString();
                string outer_id = dr["条形码"].ToString();
                string quantity = dr["图片库存"].ToString();
                string properties = dr["商品属性"].ToString();

                // Accepts "True" or "1" for a main product. The stock update runs first and its
                // result is replaced by UpItem's, so the returned flag and errMsg describe only
                // the listing call.
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    UpdateSKU(num_iid, "", quantity, outer_id, out errMsg);
                    returnValue = UpItem(num_iid, quantity, out errMsg);//上架

                }
                else
                {
                    UpdateSKU(num_iid, properties, quantity, outer_id, out errMsg);
                    returnValue = UpItem(num_iid, quantity, out errMsg);//上架

                }
                // This check sees only the message left by UpItem.
                if (errMsg.Contains("无此产品"))
                { 
                    errMsg = errMsg.Replace("无此产品", "");
                    if (dr.Table.Columns.Contains("存在状态"))
                    {
                        dr["存在状态"] = "软件产品，网店已不存在";

                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as a column missing from dr, are logged to a file beside the
                // executable and swallowed, and the method then returns an empty string.
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\" + "淘宝手动上架bug.log", false);
            }
            return returnValue;
        }
        /// <summary>
        /// Delists one row without the default-update check used by UpdateUpDownInfo. Stock goes to
        /// 0 first, and only a FORBIDDEN_QUANTITY_ZERO_ERROR rejection leads to DownItem and a
        /// second zero-stock update with properties.
        /// </summary>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string returnValue = "";
            errMsg = "";
            try
            {
                string num_iid = dr["商品数字id"].ToString();
                string outer_id = dr["条形码"].ToString();
                string quantity = dr["图片库存"].ToString();
                string properties = dr["商品属性"].ToString();

                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    // Resetting 上次更新数量 to 0 means a later default-update comparison treats the
                    // next nonzero stock as a change.
                    dr["上次更新数量"] = "0";
                    returnValue = UpdateSKU(num_iid, "", "0", outer_id, out errMsg);//更新产品信息
                    if (!string.IsNullOrEmpty(errMsg) && returnValue.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))
                    {
                        // returnValue becomes the delisting result, while errMsg ends up holding
                        // the follow-up UpdateSKU message.
                        returnValue = DownItem(num_iid, out errMsg);
                        UpdateSKU(num_iid, properties, "0", outer_id, out errMsg);
                    }
                    

                }
                else
                {
                    dr["上次更新数量"] = "0";
                    returnValue = UpdateSKU(num_iid, properties, "0", outer_id, out errMsg);//更新产品信息
                    if (!string.IsNullOrEmpty(errMsg) && returnValue.Contains("FORBIDDEN_QUANTITY_ZERO_ERROR"))
                    {
                        returnValue = DownItem(num_iid, out errMsg);
                        UpdateSKU(num_iid, properties, "0", outer_id, out errMsg);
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
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\" + "淘宝手动下架bug.log", false);
            }
            return returnValue;
        }

        /// <summary>
        /// 同步产品库存
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            string returnValue = "";
            errMsg = "";
            try
            {
                string num_iid = dr["商品数字id"].ToString();
                string properties = dr["商品属性"].ToString();
                string quantity = dr["图片库存"].ToString();
                string outer_id = dr["条形码"].ToString();

                // Only the stock is pushed and the listing state is not touched; the returned
                // value is UpdateSKU's flag.
                if (dr["是否主产品"].ToString() == "True" || dr["是否主产品"].ToString() == "1")
                {
                    returnValue = UpdateSKU(num_iid, "", quantity, outer_id, out errMsg);
                }
                else
                {
                    returnValue = UpdateSKU(num_iid, properties, quantity, outer_id, out errMsg);
                }
                if (errMsg.Contains("无此产品"))
                {
                    errMsg = errMsg.Replace("无此产品", "");
                    if (dr.Table.Columns.Contains("存在状态"))
                        dr["存在状态"] = "软件产品，网店已不存在";

                }

            }
            catch (Exception ex)
            {
                Log.WriteLogs("", "", "", ex.ToString(), Application.StartupPath + "\\" + "淘宝同步库存bug.log", false);
            }
            return returnValue;
        }
    }
}
