/*
 * Updates stock for one SKU on the platform through the icbcb2c.storage.modify call, and refuses
 * listing and delisting without sending anything. ItemInit must run first, because it registers
 * the run with the base class and caches app_key, auth_secret and auth_code in fields that every
 * later request reads. UpItemSku takes values from a data row and passes them to the four-argument
 * UpdateSKU. That overload checks rights, builds the XML body with GetXml, signs it and sends it
 * through JsonRestClient.RetryApi. Results come back as a message string plus an errMsg that is
 * empty on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo.Common;
using System.Xml;
using DortaRo;

namespace RensaRix
{
    class AutoUpDownFrame : EdbDataCheck, IAutoUpDownFrame
    {
        #region 变量
        /// <summary>
        /// Only ItemInit fills these; TryGetValue leaves a field null when its key is absent.
        /// </summary>
        private string app_key, auth_secret, auth_code;
        #endregion
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            base.Set(dr, "更新库存", runbatch);
            var parm = Init.InitItemList(dr);
            parm.TryGetValue("app_key", out app_key);
            parm.TryGetValue("auth_secret", out auth_secret);
            parm.TryGetValue("auth_code", out auth_code);
            return parm;
        }

        public string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg)
        {
            errMsg = "";
            return "";
        }

        public string UpItemSku(DataRow dr, out string errMsg)
        {
            string strMsg = "";
            errMsg = "";
            try
            {
                string properties = dr["图片库存"].ToString();
                string quantity = dr["条形码"].ToString();
                string sku_id = dr["商品数字id"].ToString();
                // With four arguments this resolves to the UpdateSKU(num_iid, quantity, outer_id,
                // out) overload, not the five-parameter one.
                strMsg = UpdateSKU(sku_id, properties, quantity, out errMsg);
            }
            catch (Exception e)
            {
                // An exception here, such as a missing column, is only logged, and the method
                // returns an empty string with an empty errMsg.
                Log.WriteLogs("工商银行更新库存", "", "工商银行更新库存", "错误信息：" + e.Message, filename + "\\工商银行更新库存");
            }
            return strMsg;
        }
        public string UpdateSKU(string num_iid, string quantity, string outer_id, out string errMsg)
        {
            errMsg = "";
            string strMsg = string.Empty;
            try
            {
                Item ss = new Item();
                // A non-empty errMsg from this check stops the request before anything is sent.
                ss.CheckRight(out errMsg, app_key, auth_code, auth_secret);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    Log.WriteLogs("工商银行权限检查", "", "工商银行权限检查", "错误信息：" + errMsg, filename + "\\工商银行权限检查");
                    return "工商银行权限检查异常:" + errMsg;
                }
                if (string.IsNullOrEmpty(num_iid))
                {
                    errMsg = strMsg = "商品数字id不能为空！";
                    return strMsg;
                }
                if (string.IsNullOrEmpty(quantity))
                {
                    errMsg = strMsg = "商品数量不能为空！";
                    return strMsg;
                }

                string req_data = GetXml(num_iid, quantity);
                var req_parms = new Dictionary<string, string>();
                var methos = "icbcb2c.storage.modify";
                req_parms.Add("app_key", app_key);
                req_parms.Add("auth_code", auth_code);
                req_parms.Add("method", methos);
                req_parms.Add("req_sid", Item.GetRadom());
                req_parms.Add("version", "1.0");
                req_parms.Add("format", "xml");
                req_parms.Add("timestamp", Item.SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                // Only app_key, auth_code and req_data are covered by the signature, which is
                // keyed with auth_secret; the secret itself is not added as a parameter.
                req_parms.Add("sign", Item.Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
                req_parms.Add("req_data", req_data);
                string req_url = string.Empty;
                string result = JsonRestClient.RetryApi(req_parms, "GET", methos, retryMax, auth_secret, filename, out req_url);
                // Success is decided by a plain text search for a zero ret_code, not by parsing
                // the response.
                if (result.Contains("<ret_code>0</ret_code>"))
                {
                    strMsg = string.Format("库存更新成功！");
                    errMsg = "";
                }
                else//异常
                {
                    var xp = new XmlDocument();
                    // A response that is not well-formed XML throws here and goes to the catch
                    // below, so strMsg stays empty.
                    xp.LoadXml(result);
                    Log.WriteLogs("工商银行库存更新异常", req_url, "工商银行库存更新异常", "工商银行库存更新异常,错误信息：" + xp.SelectSingleNode("response/head/ret_msg").InnerText, filename + "\\库存更新异常.log");
                    strMsg = "库存更新失败！";
                    errMsg = "工商银行库存更新异常,错误信息：" + xp.SelectSingleNode("response/head/ret_msg").InnerText;
                }
            }
            catch (Exception e)
            {
                // On an exception strMsg is still empty, so only errMsg tells the caller what went
                // wrong.
                Log.WriteLogs("工商银行更新库存", "", "工商银行更新库存", "错误信息：" + e.Message, filename + "\\工商银行更新库存");
                errMsg = "工商银行更新库存异常,错误信息：" + e.Message;
            }
            return strMsg;
        }

        /// <summary>
        /// 上架商品: the mall's router offers no listing call to this plug-in, so nothing is sent.
        /// </summary>
        public string UpItem(string num_iid, string num, out string errMsg)
        {
            // The same text goes to errMsg and to the return value, so callers see a failure
            // either way.
            errMsg = "工商银行不支持上架操作！";
            return errMsg;
        }

        /// <summary>
        /// 下架商品: as UpItem, not offered.
        /// </summary>
        public string DownItem(string num_iid, out string errMsg)
        {
            errMsg = "工商银行不支持下架操作！";
            return errMsg;
        }

        public string GetXml(string numid, string storeNum)
        {
            var sb = new System.Text.StringBuilder();
            try
            {
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                sb.Append("<body><products><product><product_id></product_id>");
                sb.Append("<product_sku_id>" + numid + "</product_sku_id><product_code></product_code>");
                sb.Append("<storage>" + storeNum + "</storage></product></products></body>");
            }
            catch(Exception e)
            {
                // If appending does throw, whatever was appended so far is still returned.
                Log.WriteLogs("工商银行生成xml文件", "", "工商银行生成xml文件", "错误信息：" + e.Message, filename + "\\工商银行权限检查");
            }
            return sb.ToString(); 
        }
    }
}
