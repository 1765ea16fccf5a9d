/*
 * Downloads the shop's product list from a remote API page by page and flattens the XML replies
 * into rows of the shared item table schema. GetItems first calls ItemInit to load the credentials
 * and a time window into fields, runs a rights check, asks once for the total count, then requests
 * each page of 100 and hands every successful reply to getItemInfo. getItemInfo turns each item
 * node into one row, using product_sn to decide whether it is a main product or a sub product and
 * which code becomes its barcode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using DortaRo;
using DortaRo.Common;

namespace PrisaRo
{
    public class Item : EdbDataCheck, IItem
    {
        private static readonly Dictionary<string, string> itemSmall = new Dictionary<string, string>() { { "商品数字id", "num_iid" } };

        //库存表
        private static readonly Dictionary<string, string> _itemData = new Dictionary<string, string>() { {"商品id","goods_id" },{"商品类别","cat_id" },{"商品数字id","goods_sn" },{"主商家编码","goods_sn" },
                                                {"商品属性","goods_attr" },{"品名","goods_name" },{"库存数量","product_number" },{"图片地址","goods_img" },
                                                {"市场价","market_price" },{"销售价格","shop_price" },{"修改时间","last_update" },{"产品所属","goods_type" },{"产品状态","is_on_sale" },
                                                {"条形码","product_sn" },{"品牌id","brand_id" },{"重量","goods_weight" },{"规格","goods_attr" },{"产品销售属性","goods_attr" },
                                                { "是否主产品", ""},{"平台类型", "" },{ "店铺编号",""}
        };
        //每次请求下载的数量
        private const int page_size = 100;

        //配置文件
        private String last_modify_st_time, last_modify_en_time, url;
        private String token;
        private String act, api_version;
        private String username, pwd;
        /// <summary>
        /// Holds the schema from DataSchemas.SetItemDt; GetItems clones it to get an empty table
        /// with the same columns.
        /// </summary>
        private DataTable MyItemData;
        /// <summary>
        /// 初始化，读取所需配置到字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> ItemInit(DataRow dr, string runbatch)
        {
            // Along with the credentials, loads the last-modified window bounds that GetItems
            // converts and sends. A missing key leaves its field null.
            this.Set(dr, "同步商品", runbatch);
            Dictionary<string, string> dic = Init.InitItemList(dr);
            dic.TryGetValue("username", out username);
            dic.TryGetValue("password", out pwd);
            dic.TryGetValue("last_modify_st_time", out last_modify_st_time);
            dic.TryGetValue("last_modify_en_time", out last_modify_en_time);
            dic.TryGetValue("url", out url);
            dic.TryGetValue("token", out token);
            dic.TryGetValue("act", out act);
            dic.TryGetValue("api_version", out api_version);
            return dic;

        }

        public DataSet GetItems(DataRow dr, string runbatch, bool is_Guard, out string filepath1, out string errmsg)
        {
            Dictionary<string, string> dic = ItemInit(dr, runbatch);
            DataSet ds = new DataSet();
            MyItemData = DortaRo.Common.DataSchemas.SetItemDt();
            DataTable MyData = MyItemData.Clone();
            int pages = 0;
            filepath1 = filepath;
            int total = 0;
            //获取鉴权所需要的信息
            StringBuilder sb = new StringBuilder();
            string returninfo = string.Empty;
            string s1 = string.Empty;
            // url is dropped from the request fields so that it is not part of the signed set; it
            // is passed to RetryApi on its own.
            dic.Remove("url");
            dic["last_modify_st_time"] = EdbDataCheck.ConvertToPHPDateTime(last_modify_st_time);
            dic["last_modify_en_time"] = EdbDataCheck.ConvertToPHPDateTime(last_modify_en_time);
            // The first call asks only for the count. The reply must contain a <counts> tag, or
            // the method returns null.
            dic["count"] = "1";
            string ac = EncryptUtil.Signature(dic, token, "ac");
            dic["ac"] = ac;
            //鉴权
            Check.CheckRight(username, pwd, token, url,out errmsg);
            if (!string.IsNullOrEmpty(errmsg))
            {
                errmsg = errmsg + " 鉴权错误！";
                return null;
            }
            sb.Append(JsonRestClient.RetryApi(dic, "post", "获取商店产品", retryMax, "", filename, filename_list, "info",out returninfo ,url));
            if (sb.Length > 10 && sb.ToString().Contains("<counts>"))
            {
                total = EdbDataCheck.Gettotalcount(sb.ToString().Trim(), "counts");
                // The page count adds one to the integer division. For example, 250 items give
                // 250/100+1 = 3 pages, and 0 items still give 1 page request.
                pages = total / page_size + 1;
            }
            else
            {
                errmsg = errmsg + " 获取商品信息出错！";
                return null;
            }
            // The buffer is cleared so that each page's reply is parsed on its own; it is cleared
            // again after every page.
            sb.Remove(0, sb.Length);
            for (int i = 1; i < pages + 1; i++)
            {
                dic["counts"] = page_size.ToString();
                dic.Remove("pages");
                dic["pages"] = i.ToString();
                // The signature is computed again for each page because the pages field changes.
                dic["ac"] = EncryptUtil.Signature(dic, token, "ac");

                sb.Append(JsonRestClient.RetryApi(dic, "post", "获取商店产品", retryMax, "", filename, filename_list, "info", out returninfo,url));

                // A page whose reply lacks [success] is skipped without an error, so the table can
                // end up with fewer rows than total.
                if (sb.Length > 10 && sb.ToString().Contains("[success]"))
                {
                    getItemInfo(MyData, sb.ToString().Trim() ,dr);

                }
                sb.Remove(0, sb.Length);
            }
            // The message reports the count from the first call, not the number of rows that were
            // parsed.
            downInfoHandler.PostMsg(this.downLoaderInfo, "", Operation, string.Format("同步状态为在售的商品,共{0}条", total.ToString()), "", "");
            ds.Tables.Add(MyData);
            return ds;
        }

        public DataSet GetItemSingle(DataRow dr, string num_iid, out string errmsg)
        {
            DataSet ds = null;
            errmsg = "";
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic.Add("act", "search_products_list");
            req_dic.Add("api_version", api_version);
            req_dic.Add("product_id", num_iid);
            req_dic.Add("tolken", token);
            string ac = EncryptUtil.Signature(req_dic, token, "ac");
            req_dic.Add("ac", ac);
            string returninfo = string.Empty;
            sb.Append(JsonRestClient.RetryApi(req_dic, "post", "获取商店产品", retryMax, "", filename, filename_list, "info", out returninfo,url));
            if (sb.ToString().Contains("[success]"))
            {
            }
            return ds;
        }
        /// <summary>
        /// Appends one row to dt for every item element in the XML, but fills its columns only when
        /// the item sits directly under data_info; fields missing from a node stay unset. An error
        /// inside the loop is logged along with the whole XML and stops the loop, and the rows
        /// already added are kept.
        /// </summary>
        public void getItemInfo(DataTable dt, string xml,DataRow shopDr)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(xml);
            XmlNodeList list = xmldoc.GetElementsByTagName("item");

            String goods_sn = string.Empty;
            String qua = string.Empty;
            String productsn = string.Empty;
            try
            {
                foreach (XmlNode node in list)
                {
                    DataRow datarow = dt.NewRow();
                    // These are reset for each node so that values from the previous item never
                    // carry into this row.
                    goods_sn = string.Empty;
                    qua = string.Empty;
                    productsn = string.Empty;
                    if (node.ParentNode.Name == "data_info")
                    {

                        if (node.SelectSingleNode("goods_id") != null)
                        {
                            datarow["商品id"] = node.SelectSingleNode("goods_id").InnerText;
                        }
                        if (node.SelectSingleNode("last_modify") != null)
                        {
                            datarow["修改时间"] = EdbDataCheck.ConvertToWin(node.SelectSingleNode("last_modify").InnerText);
                        }
                        if (node.SelectSingleNode("cat_id") != null)
                        {
                            datarow["商品类别"] = node.SelectSingleNode("cat_id").InnerText;
                        }
                        if (node.SelectSingleNode("goods_sn") != null)
                        {
                            // goods_sn fills both 主商家编码 and 商品数字id, and it is kept for use as the
                            // barcode of a main product.
                            goods_sn = node.SelectSingleNode("goods_sn").InnerText;
                            datarow["主商家编码"] = node.SelectSingleNode("goods_sn").InnerText;
                            datarow["商品数字id"] = node.SelectSingleNode("goods_sn").InnerText;
                        }
                        if (node.SelectSingleNode("market_price") != null)
                        {
                            datarow["市场价"] = node.SelectSingleNode("market_price").InnerText;
                        }
                        if (node.SelectSingleNode("goods_name") != null)
                        {
                            datarow["品名"] = node.SelectSingleNode("goods_name").InnerText;
                        }
                        if (node.SelectSingleNode("brand_id") != null)
                        {
                            datarow["品牌id"] = node.SelectSingleNode("brand_id").InnerText;
                        }
                        if (node.SelectSingleNode("goods_weight") != null)
                        {
                            datarow["重量"] = node.SelectSingleNode("goods_weight").InnerText;
                        }
                        if (node.SelectSingleNode("shop_price") != null)
                        {
                            datarow["销售价格"] = node.SelectSingleNode("shop_price").InnerText;
                        }

                        if (node.SelectSingleNode("goods_type") != null)
                        {
                            datarow["分类"] = node.SelectSingleNode("goods_type").InnerText;
                        }
                        if (node.SelectSingleNode("product_id") != null)
                        {
                            datarow["产品编号"] = node.SelectSingleNode("product_id").InnerText;
                        }
                        if (node.SelectSingleNode("product_sn") != null)
                        {
                            productsn = node.SelectSingleNode("product_sn").InnerText;
                        }
                        // goods_number is used only when product_number is present but empty. If
                        // product_number is missing, the quantity stays empty.
                        if (node.SelectSingleNode("product_number") != null)
                        {
                            qua = node.SelectSingleNode("product_number").InnerText;
                            if (qua == "" && node.SelectSingleNode("goods_number") != null)
                            {
                                qua = node.SelectSingleNode("goods_number").InnerText;
                            }
                               
                        }
                        if (node.SelectSingleNode("goods_img") != null)
                        {
                            datarow["图片地址"] = node.SelectSingleNode("goods_img").InnerText;
                        }
                        if (node.SelectSingleNode("goods_attr") != null)
                        {
                            datarow["规格"] = node.SelectSingleNode("goods_attr").InnerText;
                        }
                        if (node.SelectSingleNode("is_on_sale") != null)
                        {
                            datarow["产品状态"] = node.SelectSingleNode("is_on_sale").InnerText;
                        }
                        // An empty product_sn marks a main product, whose barcode is goods_sn.
                        // Otherwise the row is a sub product keyed by product_sn; for example,
                        // product_sn A-1 gives 是否主产品 0 and 条形码 A-1.
                        if (productsn == "")
                        {
                            datarow["是否主产品"] = "1";
                            datarow["库存数量"] = qua;
                            datarow["条形码"] = goods_sn;
                        }
                        else
                        {
                            datarow["库存数量"] = qua;
                            datarow["是否主产品"] = "0";
                            datarow["条形码"] = productsn;
                        }
                        
                        // is_on_sale 0 puts the row in 仓库中; any other value, or a missing node,
                        // puts it in 出售中.
                        if (node.SelectSingleNode("is_on_sale") != null && node.SelectSingleNode("is_on_sale").InnerText == "0")
                            datarow["产品所属"] = "仓库中";
                        else
                            datarow["产品所属"] = "出售中";

                        // The shop number and platform type come from the shop row, not from the
                        // XML.
                        datarow["店铺编号"] = shopDr["店铺编号"].ToString();
                        datarow["平台类型"] = shopDr["平台类型"].ToString();

                    }
                    dt.Rows.Add(datarow);
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("分页解析商品信息时出错，错误信息: " + ex.Message, url, "同步商品", xml, filepath, true);
            }
        }


    }
}
