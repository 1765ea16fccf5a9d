/*
 * Pulls product data from a remote mall API into one DataTable and returns it in a DataSet.
 * ItemInit loads the shop's parameters into the shared req_parms dictionary, CheckRight adds the
 * fixed request fields and signs a probe request, and GetItems then re-signs and sends one list
 * request for status "04" and one for "05". After each list call that returns products,
 * GetProductDetails asks for details in batches of 20 ids and fills extra columns on the rows
 * already in MyItemData. XML replies go through ConvertXmlToDt and GetNodeValue, which map element
 * names to column names through the two dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DortaRo;
using RensaRix;
using System.Xml;
using DortaRo.Common;
using Common = DortaRo.Common;

namespace RensaRix
{
    class Item:EdbDataCheck, IItem
    {
        /// <summary>
        /// Query parameters shared by CheckRight, GetItems and GetAPI; every entry is sent in the
        /// URL, and keys are added with Add, so a key must be removed before it is set again.
        /// </summary>
        private Dictionary<string, string> req_parms = new Dictionary<string, string>();

        /// <summary>
        /// Credentials read from req_parms in ItemInit and used to sign every request; auth_secret
        /// is also passed to RetryApi.
        /// </summary>
        private string app_key;
        private string auth_secret;
        private string auth_code;
        /// <summary>
        /// Result table; list replies add rows to it and detail replies fill columns on those rows,
        /// matched by the "商品id" column.
        /// </summary>
        private DataTable MyItemData;

       #region 商品明细节点

        /// <summary>
        /// Column name to XML element name for the list reply; these three fields create each row.
        /// </summary>
        Dictionary<string, string> _itemList = new Dictionary<string, string>()
        {
            {"商品id","product_id"},
            {"网店名称","product_name"},
            {"产品状态","product_status"}
        };

        /// <summary>
        /// Column name to XML element name for the detail reply; read from the product node and
        /// from each of its skuproduct nodes.
        /// </summary>
        Dictionary<string, string> _itemInfo = new Dictionary<string, string>()
        {
            {"商品数字id","product_sku_id"},
            {"条形码", "product_merchant_id"},
            {"市场价", "product_market_price"},
            {"销售价格", "product_emall_price"},
            {"库存数量","product_storage"},
            {"品牌","product_brand"}
        };

        #endregion

        /// <summary>
        /// Must run before CheckRight and GetItems' requests, because it replaces req_parms and the
        /// credentials they sign with.
        /// </summary>
        public void ItemInit(DataRow dr, string runbatch, out string errmsg)
        {
            errmsg = "";
            base.Set(dr, "同步商品", runbatch);

            // Replaces the whole dictionary, so fields left by an earlier run are dropped and
            // CheckRight can Add its keys again.
            req_parms = Init.InitItemList(dr);

            req_parms.TryGetValue("app_key",out app_key);
            req_parms.TryGetValue("auth_secret", out auth_secret);
            req_parms.TryGetValue("auth_code", out auth_code);
        }

        /// <summary>
        /// Adds the fixed request fields to req_parms and signs a list request built with an empty
        /// type, then hands the parameters to Check.CheckRight, which reports failure through
        /// errmsg. The three optional values are used for signing only when all are non-empty;
        /// otherwise the stored credentials are used.
        /// </summary>
        public void CheckRight(out string errmsg, string key="", string code="", string secret="")
        {
            string method = "icbcb2c.product.list";
            // The secret is only the signing key; GetParams would otherwise put it into the
            // request URL.
            req_parms.Remove("auth_secret");
            req_parms.Add("method", method);
            req_parms.Add("req_sid", GetRadom());
            req_parms.Add("version", "1.0");
            req_parms.Add("format", "xml");
            // SHA256 returns its input unchanged after a UTF-8 round trip, so the timestamp is the
            // plain local time in "yyyy-MM-dd HH:mm:ss" form.
            req_parms.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

            // An empty type makes GetXml build its fixed probe body with status "04".
            string req_data = GetXml(null, "", "04", "");
            if (key!=string.Empty&&code!=string.Empty && secret!= string.Empty)
            {
                req_parms.Add("app_key",key);
                req_parms.Add("auth_code", code);
                // The signed text is always "app_key=K&auth_code=C&req_data=<xml>", whatever order
                // the parameters take in the URL.
                req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + key + "&auth_code=" + code + "&req_data=" + req_data, secret));
            }
            else
            {
                req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
            }
            req_parms.Add("req_data", req_data);
            Check.CheckRight(req_parms, app_key, filename, out errmsg);
        }

        /// <summary>
        /// Returns null when the rights check fails. Otherwise returns the DataSet, which holds
        /// MyItemData only if both list calls finish without throwing; an exception is reported
        /// through downInfoHandler and an empty DataSet is returned.
        /// </summary>
        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            DataSet ds = new DataSet();

            filepath1 = "";
            errmsg = "";

            try
            {
                ItemInit(dr, runbatch, out  errmsg);
                // filepath is set by base.Set inside ItemInit, so it is read only after ItemInit.
                filepath1 = filepath;

                CheckRight(out errmsg, "", "", "");
                if (!string.IsNullOrEmpty(errmsg))
                {
                    Common.Log.WriteLogs("工商银行权限检查", "", "工商银行权限检查", "错误信息：" + errmsg, filename + @"\工商银行权限检查", false);
                    return null;
                }

                // The table is created after the rights check, so each GetItems call starts from
                // an empty result.
                MyItemData = Common.DataSchemas.SetItemDt();

                // GetNodeValue writes only to existing columns, so without this column the shop
                // name from the list reply would be dropped.
                if (!MyItemData.Columns.Contains("网店名称"))
                {
                    DataColumn dc = new DataColumn("网店名称");
                    MyItemData.Columns.Add(dc);
                }

                string req_data = GetXml(dr, "list", "04", "");
                // timestamp, sign and req_data change per request and must be removed first
                // because Dictionary.Add throws on an existing key; the sign is recomputed since
                // it covers req_data.
                req_parms.Remove("timestamp");
                req_parms.Remove("sign");
                req_parms.Remove("req_data");
                req_parms.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
                req_parms.Add("req_data", req_data);

                // The state text only labels the progress messages; the status filter itself is
                // inside req_data.
                GetAPI("待上架");

                req_data = GetXml(dr, "list", "05", "");
                req_parms.Remove("timestamp");
                req_parms.Remove("sign");
                req_parms.Remove("req_data");
                req_parms.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
                req_parms.Add("req_data", req_data);

                GetAPI("已上架");

                ds.Tables.Add(MyItemData);
        
            }
            catch (Exception ex)
            {
                downInfoHandler.PostMsg(downLoaderInfo, "",Operation, string.Format("同步商品失败，错误信息：{0}", ex.Message), "", "");
            }

            return ds;
        }

        /// <summary>
        /// Sends the list request prepared in req_parms, appends matching products to MyItemData
        /// and reports how many rows this call added. Success is a substring test for
        /// "&lt;ret_code&gt;0&lt;/ret_code&gt;"; otherwise ret_msg from the reply head is logged.
        /// </summary>
        private void GetAPI(string state)
        {
            string requrl = string.Empty;
            string res = JsonRestClient.RetryApi(req_parms, "GET", "icbcb2c.product.list", retryMax, auth_secret, filename, out requrl);

            // Row count before this call; for example 30 rows before and 42 after reports 12
            // products for this state.
            int getcount = MyItemData.Rows.Count;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(res);
            if (res.Contains("<ret_code>0</ret_code>"))
            {
                ConvertXmlToDt(res, "list");

                // Details are requested only when the reply lists at least one product element.
                if (xmlDoc.SelectNodes("response/body/products/product").Count>0)
                    GetProductDetails();

                downInfoHandler.PostMsg(downLoaderInfo, "", Operation, string.Format("同步{1}商品,共{0}条", MyItemData.Rows.Count - getcount, state), "", "");
                downInfoHandler.Progress(downLoaderInfo, 1, 1, string.Format("同步{1}商品,共{0}条", MyItemData.Rows.Count - getcount,state), Operation, "", "", "");
            }
            else
            {
                Common.Log.WriteLogs("工商银行同步商品异常", requrl, "工商银行同步商品异常", "工商银行同步商品异常,错误信息：" + xmlDoc.SelectSingleNode("response/head/ret_msg").InnerText, filename + @"\同步商品异常.log", false);
                downInfoHandler.PostMsg(downLoaderInfo, "", Operation, "同步商品失败！", "", "");
                downInfoHandler.Progress(downLoaderInfo, 1, 1, "同步商品失败！", Operation, "", "", "");
            }
        }

        /// <summary>
        /// Requests details for every row currently in MyItemData, so after the second list call
        /// rows from the first are asked for again; GetNodeValue leaves already filled cells as
        /// they are. Exceptions are logged and end the remaining batches.
        /// </summary>
        private void GetProductDetails()
        {
            try
            {
                // A local dictionary, separate from the field, so the list-call parameters are not
                // changed here.
                Dictionary<string, string> req_parms = new Dictionary<string, string>();

                req_parms.Add("app_key", app_key);
                req_parms.Add("auth_code", auth_code);

                string method = "icbcb2c.product.detail";
                req_parms.Add("method", method);
                req_parms.Add("req_sid", GetRadom());
                req_parms.Add("version", "1.0");
                req_parms.Add("format", "xml");
                // One timestamp is used for all batches of this call.
                req_parms.Add("timestamp", SHA256(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                
                StringBuilder productid = new StringBuilder();
                int index = 1;

                // Builds ids joined by ',' with '|' after every 20th, and nothing after the last.
                // With 45 rows this gives groups of 20, 20 and 5; with 40 rows the 40th id is the
                // last one, so there are two groups and no empty group.
                foreach (DataRow dr in MyItemData.Rows)
                {
                    if (index==MyItemData.Rows.Count)
                        productid.Append(dr["商品id"].ToString());
                    else
                    {
                        if (index % 20==0)
                            productid.Append(dr["商品id"].ToString() + "|");
                        else
                            productid.Append(dr["商品id"].ToString() + ",");
                    }
                        
                    index++;
                }

                string[] productArr = productid.ToString().Split('|');

                for (int i = 0; i < productArr.Length; i++)
                {
                    // Each group becomes one details request whose product_ids holds up to 20
                    // comma-separated ids.
                    string req_data = GetXml(null, "details", "0", productArr[i]);

                    req_parms.Remove("req_data");
                    req_parms.Remove("sign");
                    req_parms.Add("sign", Hmac_Sha1AndBase64("app_key=" + app_key + "&auth_code=" + auth_code + "&req_data=" + req_data, auth_secret));
                    req_parms.Add("req_data", req_data);

                    string requrl = string.Empty;
                    string res = JsonRestClient.RetryApi(req_parms, "GET", method, retryMax, auth_secret, filename, out requrl);

                    if (res.Contains("<ret_code>0</ret_code>"))
                    {
                        ConvertXmlToDt(res,"details");
                    }
                    else
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(res);
                        Common.Log.WriteLogs("工商银行同步商品明细异常", requrl, "工商银行同步商品明细异常", "工商银行同步商品明细异常,错误信息：" + xmlDoc.SelectSingleNode("response/head/ret_msg").InnerText, filename + @"\同步商品异常.log", false);
                        downInfoHandler.PostMsg(downLoaderInfo, "", Operation, "同步商品明细失败！", "", "");
                        downInfoHandler.Progress(downLoaderInfo, 1, 1, "同步商品明细失败！", Operation, "", "", "");
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.WriteLogs("工商银行获取明细", "", "工商银行获取明细", "错误信息：" + ex.Message, filename + @"\工商银行权限检查", false);
            }
        }

        /// <summary>
        /// 生成请求的Xml字符串
        /// </summary>
        /// <param name="dr">dr参数为null时获取所有，不为null时获取指定的</param>
        /// <param name="type">list为商品列表，details为商品明细</param>
        /// <param name="status">商品状态</param>
        /// <param name="product_ids">商品id</param>
        /// <returns></returns>
        public string GetXml(DataRow dr, string type, string status, string product_ids="")
        {
            StringBuilder strBod = new StringBuilder();
            try
            {
                //获取指定时间内的数据
                string beginTime = string.Empty;
                string endTime = string.Empty;
                if (dr != null)
                {
                    beginTime = dr["开始时间"].ToString();
                    endTime = dr["结束时间"].ToString();
                }
                strBod.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                strBod.Append("<body>");
                if (type=="list")
                {
                    strBod.Append("<create_start_time></create_start_time>");
                    strBod.Append("<create_end_time></create_end_time>");
                    strBod.Append("<modify_time_from>" + beginTime + "</modify_time_from>");
                    strBod.Append("<modify_time_to>" + endTime + "</modify_time_to>");
                    strBod.Append("<put_time_from></put_time_from>");
                    strBod.Append("<put_time_to></put_time_to>");
                    strBod.Append("<product_status>" + status + "</product_status>");
                }
                else
                {
                    //获取商品明细，只取产品id
                    if(type == "details")
                    {
                        strBod.Append("<product_ids>" + product_ids + "</product_ids>");
                    }
                    else
                    {
                        strBod.Append("<create_start_time></create_start_time>");
                        strBod.Append("<create_end_time></create_end_time>");
                        strBod.Append("<modify_time_from>1900-01-01 00:00:00</modify_time_from>");
                        strBod.Append("<modify_time_to>1900-01-07 00:00:00</modify_time_to>");
                        strBod.Append("<put_time_from></put_time_from>");
                        strBod.Append("<put_time_to></put_time_to>");
                        strBod.Append("<product_status>04</product_status>");
                    }
                }
                strBod.Append("</body>");
            }
            catch (Exception ex)
            {
                Common.Log.WriteLogs("工商银行生成xml文件", "", "工商银行生成xml文件", "错误信息：" + ex.Message, filename + @"\工商银行权限检查", false);
            }
            return strBod.ToString();
        }

        #region Xml转数据表
        /// <summary>
        /// Parses a reply and walks response/body/products/product. For "list", adds one row per
        /// product whose status is "04" or "05". For "details", finds the existing row by id and
        /// fills it from the product node and then its skuproduct nodes. An exception is logged and
        /// stops the rest of that reply.
        /// </summary>
        public void ConvertXmlToDt(string xmlstring,string type)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlstring);

                XmlNodeList nodeList = doc.SelectNodes("response/body/products/product");

                foreach (XmlNode node in nodeList)
                {
                    if (type == "list")
                    {
                        if (node.SelectSingleNode("product_status").InnerText.Trim() == "04"
                            || node.SelectSingleNode("product_status").InnerText.Trim() == "05")
                        {
                            DataRow dr = MyItemData.NewRow();
                            GetNodeValue(node, _itemList, dr);
                            MyItemData.Rows.Add(dr);
                        }
                    }
                    else if (type == "details")
                    {
                        // The id is put into the filter expression unquoted; if no row matches,
                        // indexing [0] throws and the catch below ends this reply's loop.
                        DataRow dr = MyItemData.Select("商品id=" + node.SelectSingleNode("product_id").InnerText.Trim())[0];
                        GetNodeValue(node, _itemInfo, dr);

                        XmlNodeList nodes = node.SelectNodes("skuproducts/skuproduct");
                        foreach (XmlNode node2 in nodes)
                        {
                            GetNodeValue(node2, _itemInfo, dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.WriteLogs("工商银行xmlToDataTable", "", "工商银行xmlToDataTable", "错误信息：" + ex.Message, filename + @"\工商银行权限检查", false);
            }
        }

        /// <summary>
        /// For each mapping, finds the first child element with the mapped name and writes it into
        /// dr. "product_status" is translated: "04" to "待上架", "05" to "已上架", "02" to "审核中"; any
        /// other code leaves the cell as it was. Other fields are written only when the column
        /// exists and the cell is still empty, so the first value found wins, e.g. a product's own
        /// price is kept over its sku's. An exception on one child is logged and the scan goes on.
        /// </summary>
        public void GetNodeValue(XmlNode node,Dictionary<string,string> dic, DataRow dr)
        {
            foreach (var dd in dic)
            {
                foreach (XmlNode chidnode in node)
                {
                    try
                    {
                        if (chidnode.Name == dd.Value)
                        {
                            if(dd.Value=="product_status")
                            {
                                switch(chidnode.InnerText.ToUpper())
                                {
                                    case "04":
                                        dr[dd.Key] = "待上架";
                                        break;
                                    case "05":
                                        dr[dd.Key] = "已上架";
                                        break;
                                    case "02":
                                        dr[dd.Key] = "审核中";
                                        break;
                                }
                            }
                            else
                            {
                                if (dr.Table.Columns.Contains(dd.Key) && string.IsNullOrEmpty(dr[dd.Key].ToString()))
                                {
                                    dr[dd.Key] = chidnode.InnerText;
                                }
                            }
                            // Only the first child with the matching name is used for each
                            // mapping.
                            break;
                        }
                    }
                    catch(Exception ex)
                    {
                        Common.Log.WriteLogs("工商银行获取节点值", "", "工商银行获取节点值", "错误信息：" + ex.Message, filename + @"\工商银行权限检查", false);
                    }
                }
            }
        }
        #endregion

        #region 加密方法

        /// <summary>
        /// 将字符串按UTF-8编码后再解码返回
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <returns></returns>
        public static string SHA256(string str)
        {
            byte[] SHA256Data = Encoding.UTF8.GetBytes(str);
            return Encoding.UTF8.GetString(SHA256Data);
        }

        /// <summary>
        /// sha256加密
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="SecretKey"></param>
        /// <returns></returns>
        public static string Hmac_Sha1AndBase64(string Source, string SecretKey)
        {
            string encode = "utf-8";
            HMACSHA256 hmaSha256 = new HMACSHA256();
            hmaSha256.Key = Encoding.GetEncoding(encode).GetBytes(SecretKey);
            byte[] dataBuffer = Encoding.GetEncoding(encode).GetBytes(Source);
            byte[] hashBytes = hmaSha256.ComputeHash(dataBuffer);

            return Convert.ToBase64String(hashBytes).Replace("+", "%2B");
        }

        /// <summary>
        /// 获取流水随机号
        /// </summary>
        /// <returns></returns>
        public static string GetRadom()
        {
            Random rd = new Random();
            TimeSpan ts = System.DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return DateTime.Now.ToString("yyyyMMddHH") + rd.Next(100000000);
        }
        #endregion
    }
}
