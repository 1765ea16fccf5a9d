/*
 * Syncs variant stock levels from input rows to remote offers through the offer.get and
 * offer.modify.stock API calls. ItemInit loads the API credentials from a config row into fields
 * that every later call uses. UpdateUpDownInfo calls ItemInit itself, but UpItemSku does not, so
 * UpItemSku depends on an earlier ItemInit call. The batch path groups input rows by "商品id" with
 * CreateDicForSearch, fetches each offer, and keeps variants with changeData. It then sends the
 * difference between the wanted stock and the current stock for each matched variant, and writes
 * the outcome into "操作结果". The listing and delisting entry points only report that they are
 * unsupported.
 */
using DortaRo;
using DortaRo.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace TorroTor
{
    public class AutoUpDownFrame : EdbDataCheck, IAutoUpDownFrame
    {
        /// <summary>
        /// The four credential fields are filled by ItemInit. A key missing from the config
        /// dictionary leaves its field null, because TryGetValue writes the default value.
        /// </summary>
        string appKey;
        string secretKey;
        string refreshToken;
        string userId;

        /// <summary>
        /// Stores the credential entries in fields and then strips them from the dictionary. The
        /// caller gets back only the remaining settings.
        /// </summary>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "上下架", runbatch);
            filename_detail = filepath + "错误信息";
            Dictionary<string, string> dic = Init.InitUpDownList(dr);
            dic.TryGetValue("appKey", out appKey);
            dic.TryGetValue("secretKey", out secretKey);
            dic.TryGetValue("refreshToken", out refreshToken);
            dic.TryGetValue("userId", out userId);
            DicOper.RemoveDicKey(dic, "appKey,secretKey,refreshToken,userId");
            return dic;
        }

        /// <summary>
        /// 创建字典
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public Dictionary<string, RowIndex> CreateDicForSearch(DataTable dt, string key)
        {
            // Maps each distinct value of the key column to a half-open row range [StartIndex,
            // EndIndex). For example, values A,A,B give A→{0,2} and B→{2,3}. The ranges are exact
            // only when equal values sit next to each other. For A,B,A, the entry for A becomes
            // {0,3}, which covers B's row as well.
            Dictionary<string, RowIndex> dic = new Dictionary<string, RowIndex>();
            string value = "";
            RowIndex row = null;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                row = null;
                // A DBNull cell gives "", so rows with an empty key are grouped together under "".
                value = dt.Rows[i][key].ToString();
                dic.TryGetValue(value, out row);
                if (row == null)
                {
                    row = new RowIndex();
                    row.StartIndex = i;
                    row.EndIndex = i + 1;
                }
                else
                {
                    // The existing entry is removed so that the Add below does not fail on a
                    // duplicate key. The same RowIndex object is re-added with a wider EndIndex.
                    dic.Remove(value);
                    row.EndIndex = i + 1;
                }
                try
                {
                    dic.Add(value, row);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return dic;
        }
        /// <summary>
        /// 批量更新信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="upData"></param>
        /// <param name="runbatch"></param>
        /// <param name="filepath1"></param>
        /// <param name="errmsg"></param>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            #region 验证
            errmsg = "";
            // ItemInit must run before the credential check and the API calls, because it sets the
            // credential fields they read.
            ItemInit(dr, runbatch);
            FileIO.CreateFilePath(filepath);
            filepath1 = filepath;
            Check.CheckRight(appKey, secretKey, refreshToken, out errmsg);
            #endregion
            // A non-empty errmsg from the credential check returns the input untouched, before any
            // API call.
            if (!string.IsNullOrEmpty(errmsg)) return upData;
            Dictionary<string, int> dicUpDate = new Dictionary<string, int>();
            Dictionary<string, string> skulst = new Dictionary<string, string>();
            DataTable dtResult = new DataTable();
            Item _goodsService = new Item();
            _goodsService.MyItemData = DataSchemas.SetItemDt();
            Dictionary<string, RowIndex> dicUpdoun = new Dictionary<string, RowIndex>();
            // A null or empty first table is only logged, and upData is returned as it came.
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                StringBuilder result = new StringBuilder();
                string amount = string.Empty;
                Dictionary<string, string> dic = new Dictionary<string, string>();
                string modified = null;
                // Each group key is sent as the offerId, so one offer.get call serves all input
                // rows that share that "商品id".
                dicUpdoun = CreateDicForSearch(upData.Tables[0], "商品id");
                Dictionary<string, string> jarr = new Dictionary<string, string>();
                string matk_amount = "";
                string outer_id = "";
                StringBuilder sku_arr = new StringBuilder("");
                int offer_buf_amount = 0;
                Dictionary<string, string> matkdic = new Dictionary<string, string>();
                string oper_msg = "";
                foreach (KeyValuePair<string, RowIndex> kvUpdown in dicUpdoun)
                {
                    // These buffers are reused across offers and are cleared here so no payload,
                    // total or parsed variant carries over from the previous offer.
                    jarr.Clear();
                    dic.Clear();
                    sku_arr.Remove(0, sku_arr.Length);
                    result.Remove(0, result.Length);
                    offer_buf_amount = 0;
                    dtResult.Clear();
                    _goodsService.MyItemData.Clear();
                    dic.Add("offerId", kvUpdown.Key);
                    dic.Add("returnFields", "offerId,memberId,postCategryId,type,offerStatus,detailsUrl,subject,details,imageList,productFeatureList,unit,amountOnSale,retailPrice,unitPrice,isSkuOffer,skuArray,gmtCreate,gmtModified");
                    // The fetch uses a fixed 3 retries. A reply counts as usable only if it is
                    // longer than 10 characters and contains "success".
                    result.Append(RestClient.RetryApi(dic, "1/cn.alibaba.open/offer.get/" + appKey, appKey, secretKey, refreshToken, 3, this.filename, filename_list, null, out modified));
                    if (result.Length > 10 && result.ToString().Contains("success"))
                    {
                        // The JSON reply is converted to an XmlDocument because ParseDetailItem
                        // reads XML.
                        XmlDocument oResult = JsonConvert.DeserializeXmlNode(result.ToString());
                        _goodsService.ParseDetailItem(oResult);
                        dtResult = changeData(_goodsService.MyItemData);
                    }
                    else
                    {
                        Log.WriteLogs("阿里巴巴操作日志", "", "操作日志", result.ToString(), this.filename + "\\上下架获取商品失败日志记录");
                        // A failed fetch skips this offer; later offers are still processed.
                        continue;
                    }
                    result.Remove(0, result.Length);
                    sku_arr.Append("{");
                    // Each input row in the group's range is matched by substring against the
                    // fetched variants' "商品属性". One input row can therefore match several
                    // variants, and an empty input value matches every kept variant.
                    for (int icount = kvUpdown.Value.StartIndex; icount < kvUpdown.Value.EndIndex; icount++)
                    {
                        matk_amount = upData.Tables[0].Rows[icount]["图片库存"].ToString();
                        string barcode = upData.Tables[0].Rows[icount]["商品属性"].ToString();
                        // outer_id is overwritten on each row, so the offerId sent below comes
                        // from the group's last row.
                        outer_id = upData.Tables[0].Rows[icount]["商品Id"].ToString();
                        foreach (DataRow dr1 in dtResult.Rows)
                        {
                            if (!string.IsNullOrEmpty(dr1["商品属性"].ToString()) && dr1["商品属性"].ToString().Contains(barcode))
                            {
                                // A non-numeric "库存数量" or "图片库存" makes Convert.ToInt32 throw.
                                // Nothing in this method catches it.
                                int skuamount = Convert.ToInt32(dr1["库存数量"].ToString());
                                int matkamount = Convert.ToInt32(matk_amount);
                                // The change is the wanted stock minus the current stock. For
                                // example, wanted 50 and current 30 give "20", and wanted 50 and
                                // current 60 give "-10".
                                string change = (matkamount - skuamount).ToString();
                                // Builds a JSON object of attribute→change string pairs. Each pair
                                // is followed by a comma, which is trimmed after the loop.
                                sku_arr.Append("\"").Append(barcode).Append("\"").Append(":").Append("\"").Append(change).Append("\"");
                                sku_arr.Append(",");
                                // Sums the stock difference of every matched variant.
                                offer_buf_amount = offer_buf_amount + int.Parse(change);
                            }
                        }
                    }
                    Log.WriteLogs("阿里巴巴操作日志", "", "更新库存产品", outer_id + ":" + sku_arr.ToString(), this.filename + "\\上下架更新记录");
                    // Removes the final character before closing the object. With no match, that
                    // character is the opening brace, leaving just "}", which then fails the
                    // length check.
                    sku_arr.Remove(sku_arr.Length - 1, 1);
                    sku_arr.Append("}");
                    // Payloads of 10 characters or fewer are logged instead of sent. A single
                    // short pair such as {"red":"5"} is 11 characters and passes.
                    if (sku_arr.Length > 10)
                    {
                        jarr.Add("skuAmountChange", sku_arr.ToString());
                        jarr.Add("offerId", outer_id);
                        jarr.Add("offerAmountChange", offer_buf_amount.ToString());
                        result.Append(RestClient.RetryApi(jarr, "1/cn.alibaba.open/offer.modify.stock/" + appKey, appKey, secretKey, refreshToken, retryMax, this.filename, filename_list, null, out modified));
                        // Success is judged only by the literal text "success":true in the reply.
                        // Any other reply text is stored with the failure message.
                        if (!result.ToString().Contains("\"success\":true"))
                        {
                            oper_msg = "库存更新失败:" + result.ToString();
                        }
                        else
                        {
                            oper_msg = "库存更新成功";
                        }
                        // The same outcome message is written into every input row of the group.
                        for (int ii = kvUpdown.Value.StartIndex; ii < kvUpdown.Value.EndIndex; ii++)
                        {
                            upData.Tables[0].Rows[ii]["操作结果"] = oper_msg;
                        }
                        result.Append(oper_msg);
                    }
                    else
                    {
                        Log.WriteLogs("阿里巴巴操作日志", "", "操作日志", sku_arr.ToString(), this.filename + "\\上下架操作日志记录");
                    }
                }
            }
            else
            {
                Log.WriteLogs("阿里巴巴自动上下架无记录", "", "阿里巴巴自动上下架无记录", "upData数据为null或者为空", this.filename + "\\阿里巴巴自动上下架无记录");
            }
            // The DataSet is returned with its first table updated in place.
            return upData;


        }

        /// <summary>
        /// 过滤商品属性或条形码为空的数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable changeData(DataTable dt)
        {
            // Copies only variants whose "商品属性" and "条形码" are both non-empty into a fresh table
            // with the SetItemDt schema. Only the listed columns are copied.
            DataTable dtNew = DataSchemas.SetItemDt();
            try
            {
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(dt.Rows[i]["商品属性"].ToString()) && !string.IsNullOrEmpty(dt.Rows[i]["条形码"].ToString()))
                        {
                            DataRow dr = dt.Rows[i];
                            DataRow dr1 = dtNew.NewRow();
                            dr1["库存数量"] = dr["库存数量"];
                            dr1["条形码"] = dr["条形码"];
                            dr1["商品属性"] = dr["商品属性"];
                            dr1["销售价格"] = dr["销售价格"];
                            dr1["子产品存在"] = dr["子产品存在"];
                            dr1["商品id"] = dr["商品id"];
                            dr1["商品数字id"] = dr["商品数字id"];
                            dr1["品名"] = dr["品名"];
                            dr1["主商家编码"] = dr["主商家编码"];
                            dr1["宝贝地址"] = dr["宝贝地址"];
                            dr1["商品类别"] = dr["商品类别"];
                            dr1["是否主产品"] = dr["是否主产品"];
                            dr1["规格"] = dr["规格"];
                            dtNew.Rows.Add(dr1);
                        }

                    }

                }
            }
            catch (Exception e)
            {
                Log.WriteLogs("阿里巴巴操作日志", "", "过滤产品", e.ToString(), this.filename + "\\上下架操作日志记录");
            }
            return dtNew;
        }

        /// <summary>
        /// URL编码转换字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UrlEncode(string str)
        {
            // Percent-encodes every UTF-8 byte, letters included, as lowercase hex. For example,
            // "A" becomes "%41" and "é" (bytes C3 A9) becomes "%c3%a9".
            StringBuilder builder = new StringBuilder();
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append("%" + Convert.ToString(bytes[i], 16));
            }
            return builder.ToString();
        }

        /// <summary>
        /// 根据产品唯一id和产品属性更新SKU库存
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public string UpItemSku(DataRow dr, out string errMsg)
        {
            // Single-row version of the batch update. It takes the offerId from "商品数字id" and the
            // wanted stock from "图片库存", and matches variants on "商品属性". It uses the credential
            // fields set by an earlier ItemInit.
            string result = "";
            errMsg = "";
            try
            {
                string img_amount = string.Empty;
                int offer_amount = 0;
                StringBuilder result1 = new StringBuilder();
                StringBuilder sku_arr = new StringBuilder("");
                string modified = string.Empty;
                String oid = dr["商品数字id"].ToString();
                String img_stock = dr["图片库存"].ToString();
                String attributes = dr["商品属性"].ToString();
                String barcode = dr["条形码"].ToString();
                string redundant = "";
                Dictionary<string, string> jarr = new Dictionary<string, string>();
                Dictionary<string, string> dic = new Dictionary<string, string>();
                DataTable dtResult = new DataTable();
                dic.Clear();
                dic.Clear();
                dtResult.Clear();
                Item _goodsService = new Item();
                _goodsService.MyItemData = DataSchemas.SetItemDt();
                dic.Add("offerId", oid);
                dic.Add("returnFields", "offerId,memberId,postCategryId,type,offerStatus,detailsUrl,subject,details,imageList,productFeatureList,unit,amountOnSale,retailPrice,unitPrice,isSkuOffer,skuArray,gmtCreate,gmtModified");
                result1.Append(RestClient.RetryApi(dic, "1/cn.alibaba.open/offer.get/" + appKey, appKey, secretKey, refreshToken, 3, this.filename,filename_list ,null, out redundant));
                // Here only the length of the reply is checked before parsing, not the presence of
                // "success".
                if (result1.Length > 10)
                {
                    XmlDocument oResult = JsonConvert.DeserializeXmlNode(result1.ToString());
                    _goodsService.ParseDetailItem(oResult);
                    dtResult = changeData(_goodsService.MyItemData);
                }
                sku_arr.Append("{");
                foreach (DataRow dr1 in dtResult.Rows)
                {
                    if (!string.IsNullOrEmpty(dr1["商品属性"].ToString()) && dr1["商品属性"].ToString().Contains(attributes))
                    {
                        int skuamount = Convert.ToInt32(dr1["库存数量"].ToString());
                        int matkamount = Convert.ToInt32(img_stock);
                        string change = (matkamount - skuamount).ToString();
                        // A comma is written before every pair after the first, so no trailing
                        // comma needs trimming.
                        if (sku_arr.Length > 1)
                            sku_arr.Append(",");
                        sku_arr.Append("\"").Append(attributes).Append("\"").Append(":").Append("\"").Append(change).Append("\"");
                        // offerAmountChange sums the stock difference of every matched variant.
                        offer_amount = offer_amount + int.Parse(change);
                    }
                }
                sku_arr.Append("}");
                Log.WriteLogs("阿里巴巴操作日志", "", "更新库存产品", oid + ":" + sku_arr.ToString(), this.filename + "\\上下架更新记录");
                // The same 10-character threshold as in the batch path decides whether the stock
                // call is made.
                if (sku_arr.Length > 10)
                {
                    jarr.Add("skuAmountChange", sku_arr.ToString());
                    jarr.Add("offerId", oid);
                    jarr.Add("offerAmountChange", offer_amount.ToString());
                    result1.Remove(0, result1.Length);
                    result1.Append(RestClient.RetryApi(jarr, "1/cn.alibaba.open/offer.modify.stock/" + appKey, appKey, secretKey, refreshToken, retryMax, this.filename,filename_list ,null, out modified));
                    // result1 holds only the stock call's response here.
                    if (result1.ToString().Contains("\"success\":true"))
                        result = "库存更新成功";
                    else
                        result = "库存更新失败";
                    return result;
                }
                else
                {
                    Log.WriteLogs("阿里巴巴操作日志", "", "操作日志", sku_arr.ToString(), Application.StartupPath + "\\阿里巴巴手动上架bug.log");
                }
            }
            catch (Exception e)
            {
                // On an exception, the error is logged to a file under the application folder. The
                // method then returns "", and errMsg stays "".
                Log.WriteLogs("阿里巴巴操作日志", "", "操作日志", e.ToString(), Application.StartupPath + "\\阿里巴巴手动上架bug.log");
            }
            // An empty result means no stock call was made.
            return result;
        }

        /// <summary>
        /// Ignores dr and forwards to UpItem, which only reports that listing is unsupported.
        /// </summary>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string Msg = "";
            errMsg = "";

            Msg = UpItem("", "", out errMsg);


            return Msg;
        }

        /// <summary>
        /// Ignores dr and forwards to DownItem, which only reports that delisting is unsupported.
        /// </summary>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string Msg = "";
            errMsg = "";

            Msg = DownItem("", out errMsg);


            return Msg;
        }

        /// <summary>
        /// Always fails. It sends a single 1-of-1 progress message and returns the same error text
        /// it writes to errMsg.
        /// </summary>
        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            errMsg = "调用错误,更新库存不支持单独调用";
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "更新宝贝功能不支持", "", "", "", "");
            return "调用错误,更新库存不支持单独调用";

        }

        /// <summary>
        /// Always fails, reporting through downInfoHandler and returning the same text it puts in
        /// errMsg.
        /// </summary>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            errMsg = "调用错误,上架不支持";
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "上架功能不支持！", "", "", "", "");
            return "调用错误,上架不支持";

        }

        /// <summary>
        /// Always fails, with the same message sent to progress, errMsg and the return value.
        /// </summary>
        public string DownItem(string num_iid, out string errMsg)
        {
            errMsg = "调用错误,下架不支持";
            downInfoHandler.Progress(downLoaderInfo, 1, 1, "调用错误,下架不支持", "", "", "", "");
            return "调用错误,下架不支持";
        }
    }
}
