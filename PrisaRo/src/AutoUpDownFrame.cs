/*
 * Pushes stock quantities and on-sale or off-sale switches for shop products to a remote API, one
 * DataRow at a time. ItemInit must run first: it loads url and token into fields that UpItem_Zhu,
 * UpItem_Zi and DownorUpItem read when they sign and send each request. UpdateUpDownInfo walks a
 * table of rows, chooses a main-product or sub-product stock call and a toggle call for each row,
 * and writes the outcome back into that row. The single-row helpers ItemInformation,
 * DownItemInformation and UpItemSku reuse the same calls, and they write exceptions to log files
 * under the application's startup folder instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using DortaRo;
using DortaRo.Common;

namespace PrisaRo
{
    public  class AutoUpDownFrame:EdbDataCheck, IAutoUpDownFrame
    {
        /// <summary>
        /// Set by ItemInit; every request method passes this value to RetryApi as the endpoint.
        /// </summary>
        private String url;
        /// <summary>
        /// Set by ItemInit; sent as a request field and also used as the signing key for the ac
        /// value.
        /// </summary>
        private String token;
        private String act, api_version;
        private String username, pwd;
       


        /// <summary>
        /// Registers the run with the base class under the 上下架 operation and copies the
        /// credentials, url, token and api_version from the shop row's settings into fields. A key
        /// missing from the dictionary leaves its field null, because TryGetValue writes the
        /// default value when it fails.
        /// </summary>
        public Dictionary<string, string> ItemInit(System.Data.DataRow dr, string runbatch)
        {
            this.Set(dr, "上下架", runbatch);
            Dictionary<string, string> dic = Init.InitItemList(dr);
            dic.TryGetValue("username", out username);
            dic.TryGetValue("password", out pwd);
            dic.TryGetValue("url", out url);
            dic.TryGetValue("token", out token);
            dic.TryGetValue("api_version", out api_version);
            return dic;
        }

        /// <summary>
        /// Processes every row of the first table in upData in place and returns the same DataSet.
        /// Null input, a DataSet with no tables, or an empty first table is returned unchanged.
        /// filepath1 passes out the base class filepath value.
        /// </summary>
        public DataSet UpdateUpDownInfo(DataRow dr, DataSet upData, string runbatch, out string filepath1, out string errmsg)
        {
            
            ItemInit(dr, runbatch );
            filepath1 = filepath;
            errmsg = null;
            string result = string.Empty;
            if (upData != null && upData.Tables.Count > 0 && upData.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < upData.Tables[0].Rows.Count; i++)
                {
                    result = "";
                    string stockErr = null;
                    DataRow dr1 = upData.Tables[0].Rows[i];
                    string goods_id = dr1["商品id"].ToString();
                    string properties = dr1["商品属性"].ToString();
                    string quantity = dr1["图片库存"].ToString();
                    string zi_num_iid = dr1["条形码"].ToString();
                    string time = ConvertToPHPDateTime(DateTime.Now.ToString());
                    string status_value = "";

                    // A row counts as unchanged when its auto status is 默认更新 and the last pushed
                    // quantity equals the current one. For example, last 5 and now 5 gives 默认更新,
                    // so the stock call below is skipped and only the toggle call, or the
                    // no-change text, runs.
                    if (dr1["自动上下架状态"].ToString() == "默认更新" && dr1["上次更新数量"].ToString()== quantity)
                    {
                        status_value = "默认更新";
                    }
                    // The current quantity is stored before any call, so the next run compares
                    // against it even if this push fails. The 下架 branches then overwrite it with
                    // 0.
                    dr1["上次更新数量"] = quantity.ToString();
                    // Switching is on by default when the table has no 是否启用上下架 column. Only the
                    // exact text 1 or 0 leads into a branch below; any other value leaves result
                    // empty.
                    String userStatus = "1";
                    if (dr1.Table.Columns.Contains("是否启用上下架"))
                        userStatus = dr1["是否启用上下架"].ToString();


                    // A main product is flagged by either 1 or True, so both string and boolean
                    // column values are accepted.
                    if (dr1["是否主产品"].ToString() == "1" || dr1["是否主产品"].ToString() == "True")
                    {
                        // The toggle result replaces the stock result. A stock failure survives
                        // only through stockErr, which is merged in after the branches.
                        if (dr1["操作类型"].ToString() == "可以上架" && userStatus == "1")
                        {
                            if (status_value != "默认更新")
                                result = UpItem_Zhu(zi_num_iid, quantity, out stockErr);//调用更新主产品接口更数量
                            result = DownorUpItem(goods_id, "1", time, out errmsg);//调用是否上架还是下架接口进行上架
                        }
                        else if (dr1["操作类型"].ToString() == "下架" && userStatus == "1")
                        {
                            dr1["上次更新数量"] = "0";
                            if (status_value != "默认更新")
                                result = UpItem_Zhu(zi_num_iid, "0", out stockErr);//调用更新主产品接口更数量
                            result = DownorUpItem(goods_id, "0", time, out errmsg);//调用是否上架还是下架接口进行下架
                        }
                        else if (userStatus == "0")
                        {
                            if (status_value == "默认更新")
                                result = "默认更新,库存没有变化";
                            else
                            {
                                result = UpItem_Zhu(zi_num_iid, quantity, out errmsg);//调用更新主产品接口更数量
                            }
                        }
                    }
                    else
                    {
                        if (dr1["操作类型"].ToString() == "可以上架" && userStatus == "1")
                        {
                            if (status_value != "默认更新")
                                result = UpItem_Zi(zi_num_iid, quantity, out stockErr);//调用更新子产品接口更数量
                                dr1["上次更新数量"] = "0";
                            result = DownorUpItem(goods_id, "1", time, out errmsg);
                        }
                        else if (dr1["操作类型"].ToString() == "下架" && userStatus == "1")
                        {
                            dr1["上次更新数量"] = "0";
                            if (status_value != "默认更新")
                                result = UpItem_Zi(zi_num_iid, "0", out stockErr);//调用更新子产品接口更数量
                            result = DownorUpItem(goods_id, "0", time, out errmsg);
                        }
                        else if (userStatus == "0")
                        {

                            // UpdateSKU uses the sub-product call only when 商品属性 is exactly 子产品;
                            // any other value uses the main-product call.
                            if (status_value == "默认更新")
                                result = "默认更新,库存没有变化";
                            else
                                result = UpdateSKU(goods_id, properties, quantity, zi_num_iid, out errmsg);
                        }
                    }

                    // A failed stock update is kept in front of the on/off sale result.
                    if (!string.IsNullOrEmpty(stockErr))
                    {
                        // For example, a stockErr of 更新子商品出错… and a toggle result of 产品上架成功 become
                        // 更新子商品出错…;产品上架成功.
                        result = stockErr + ";" + result;
                        errmsg = string.IsNullOrEmpty(errmsg) ? stockErr : stockErr + ";" + errmsg;
                    }
                    dr1["操作结果"] = result;
                    // Each row posts one progress message that carries the barcode, the operation
                    // type, the quantity and the result.
                    downInfoHandler.PostMsg(this.downLoaderInfo, "", Operation, string.Format("条形码{0}类型{1}数量{2}结果{3}", zi_num_iid, dr1["操作类型"].ToString(), quantity, result), "", "");
                }
            }
            return upData;
        }

        /// <summary>
        /// Sends update_goods_number with the barcode as goods_sn and num as store. The request is
        /// signed by EncryptUtil.Signature over the fields present before ac is added, so ac is set
        /// last. Any response text that contains true counts as success; otherwise result and
        /// errMsg both get the same fixed message.
        /// </summary>
        public string UpItem_Zhu(string out_id, string num, out string errMsg)
        {
            string result = string.Empty;
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic["act"] = "update_goods_number";
            req_dic["api_version"] = "1.0";
            req_dic["goods_sn"] = out_id;
            req_dic["store"] = num;
            req_dic["token"] = token;
            string ac = EncryptUtil.Signature(req_dic, token, "ac");
            req_dic["ac"] = ac;
            string returninfo = string.Empty;
            sb.Append(JsonRestClient.RetryApi(req_dic, "post", "更新主产品的数量", retryMax, "", filename, filename_list, "info", out returninfo, url));
            if (sb.ToString().Contains("true"))
            {
                result = "更新成功";
            }
            else
            {
                result = errMsg = "更新主商品出错： update_goods_number 接口方法";
            }
            return result;
        }

        /// <summary>
        /// Builds the same signed request as UpItem_Zhu, but for update_products_number keyed by
        /// product_id. Success also requires a response longer than 10 characters, and the failure
        /// text has the raw response appended.
        /// </summary>
        public string UpItem_Zi(string out_id, string num, out string errMsg)
        {
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            string result = string.Empty;
            errMsg = string.Empty;
            req_dic["act"] = "update_products_number";
            req_dic["api_version"] = "1.0";
            req_dic["product_id"] = out_id;
            req_dic["store"] = num;
            req_dic["token"] = token;
            string ac = EncryptUtil.Signature(req_dic, token, "ac");
            req_dic.Add("ac", ac);
            string returninfo = string.Empty;
            sb.Append(JsonRestClient.RetryApi(req_dic, "post", "更新主产品的数量", retryMax, "", filename, filename_list, "info", out returninfo, url));
            if (sb.Length > 10&& sb.ToString().Contains("true"))
            {
                result = "更新成功";
            }
            else
            {
                result = errMsg = "更新子商品出错： update_products_number 接口方法.错误信息：" + sb.ToString();
            }
            return result;
        }

        /// <summary>
        /// Sends toggle_on_sale with good_status 1 to put a product on sale or 0 to take it off
        /// sale, together with a date. A response over 10 characters that contains true is a
        /// success. One that contains false is a reported failure and leaves errMsg empty. Anything
        /// else is a call error, which sets errMsg to a message that includes the raw response.
        /// </summary>
        public string DownorUpItem(string good_id, string good_status,string date, out string errMsg)
        {
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            errMsg = string.Empty;
            StringBuilder sb = new StringBuilder();
            string result = string.Empty;
            string returninfo = string.Empty;
            req_dic["act"] = "toggle_on_sale";
            req_dic["api_version"] = "1.0";
            req_dic["good_id"] = good_id;
            req_dic["good_status"] = good_status;
            req_dic["token"] = token;
            req_dic["date"] = date;
            string ac = EncryptUtil.Signature(req_dic, token, "ac");
            req_dic["ac"] = ac;
            sb.Append(JsonRestClient.RetryApi(req_dic, "post", "更新主产品的数量", retryMax, "", filename, filename_list, "info", out returninfo, url));

            // true is tested before false, so a response that holds both words counts as success.
            if (sb.Length > 10 && sb.ToString().Contains("true"))
            {
                if (good_status == "1")
                {
                    result = "产品上架成功";
                }
                else
                {
                    result = "产品下架成功";
                }
            }
            else if (sb.Length > 10 && sb.ToString().Contains("false"))
            {
                if (good_status == "1")
                {
                    result = "产品上架失败";
                }
                else
                {
                    result = "产品下架失败";
                }

            }
            else
            {
                result = errMsg = "上下架 方法接口：toggle_on_sale 调用错误。错误信息：" + sb.ToString();
            }

            return result;
        }

        /// <summary>
        /// Routes on 商品属性: only the exact value 子产品 goes to UpItem_Zi. outer_id is sent as the
        /// identifier in both cases.
        /// </summary>
        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            if (properties == "子产品")
            {
                return UpItem_Zi(outer_id, quantity, out errMsg);
            }
            else
            {
                return UpItem_Zhu(outer_id, quantity, out errMsg);
            }
        }

        /// <summary>
        /// Puts one product on sale by its goods id, stamped with the current time. Token and url
        /// come from an earlier ItemInit call.
        /// </summary>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            string time = ConvertToPHPDateTime(DateTime.Now.ToString());
            return DownorUpItem(num_iid, "1", time, out errMsg);
        }

        /// <summary>
        /// Takes one product off sale by its goods id, stamped with the current time. It relies on
        /// fields that ItemInit loaded earlier.
        /// </summary>
        public string DownItem(string num_iid, out string errMsg)
        {
            string time = ConvertToPHPDateTime(DateTime.Now.ToString());
            return DownorUpItem(num_iid, "0", time, out errMsg);
        }

        /// <summary>
        /// Lists a single row by hand: it pushes the row's stock, then switches the product on
        /// sale, and puts any stock error in front of the toggle result as UpdateUpDownInfo does.
        /// Token and url must already be loaded by ItemInit. An exception is written to a log file
        /// under the startup folder, and the method returns whatever result held at that point.
        /// </summary>
        public string ItemInformation(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            string stockErr = null;
            try
            {
                string time = ConvertToPHPDateTime(DateTime.Now.ToString());

                string goods_id = dr["商品id"].ToString();
                string out_id = dr["条形码"].ToString();
                string num = dr["图片库存"].ToString();
                string properties = dr["商品属性"].ToString();

                if (dr["是否主产品"].ToString() == "1" || dr["是否主产品"].ToString() == "True")
                {
                    result = UpItem_Zhu(out_id, num, out stockErr);
                    result = DownorUpItem(goods_id, "1", time, out errMsg);
                }
                else
                {
                    result = UpItem_Zi(out_id, num, out stockErr);
                    result = DownorUpItem(goods_id, "1", time, out errMsg);
                }
                if (!string.IsNullOrEmpty(stockErr))
                {
                    result = stockErr + ";" + result;
                    errMsg = string.IsNullOrEmpty(errMsg) ? stockErr : stockErr + ";" + errMsg;
                }
            }
            catch (Exception er )
            {
                // The exception is written to the log, so the caller gets the partial or empty
                // result and no exception.
                DortaRo.Common.Log.WriteLogs("", "", "",er .ToString(), System.Windows.Forms.Application.StartupPath + "\\Ecshop手动上架bug.log", false);
            }
            return result;
        }

        /// <summary>
        /// Mirrors ItemInformation for taking a row off sale: stock is set to 0 before the toggle,
        /// and exceptions go to a separate log file.
        /// </summary>
        public string DownItemInformation(DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            string stockErr = null;
            try
            {
                string time = ConvertToPHPDateTime(DateTime.Now.ToString());

                string goods_id = dr["商品id"].ToString();
                string out_id = dr["条形码"].ToString();
                string num = dr["图片库存"].ToString();
                string properties = dr["商品属性"].ToString();
                if (dr["是否主产品"].ToString() == "1" || dr["是否主产品"].ToString() == "True")
                {
                    result = UpItem_Zhu(out_id, "0", out stockErr);
                    result = DownorUpItem(goods_id, "0", time, out errMsg);
                }
                else
                {
                    result = UpItem_Zi(out_id, "0", out stockErr);
                    result = DownorUpItem(goods_id, "0", time, out errMsg);
                }
                if (!string.IsNullOrEmpty(stockErr))
                {
                    result = stockErr + ";" + result;
                    errMsg = string.IsNullOrEmpty(errMsg) ? stockErr : stockErr + ";" + errMsg;
                }
            }
            catch (Exception er)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", er.ToString(), System.Windows.Forms.Application.StartupPath + "\\Ecshop手动下架bug.log", false);
            }
            return result;
        }

        /// <summary>
        /// Syncs only the stock for one row, choosing the main-product or sub-product call from
        /// 是否主产品. No toggle is sent, and errMsg is whatever that call reports.
        /// </summary>
        public string UpItemSku(System.Data.DataRow dr, out string errMsg)
        {
            string result = "";
            errMsg = "";
            try
            {
                string good_id = dr["商品数字id"].ToString();
                string properties = dr["商品属性"].ToString();
                string quantity = dr["图片库存"].ToString();
                string out_id = dr["条形码"].ToString();
                if (dr["是否主产品"].ToString()=="1"|| dr["是否主产品"].ToString()=="True")
                {
                    result = UpItem_Zhu(out_id, quantity, out errMsg);
                }
                else
                {
                    result = UpItem_Zi(out_id, quantity, out errMsg);
                }
            }
            catch (Exception er)
            {
                DortaRo.Common.Log.WriteLogs("", "", "", er.ToString(), System.Windows.Forms.Application.StartupPath + "\\Ecshop同步库存bug.log", false);
            }
            return result;
        }
    }
}
