/*
 * Builds request parameter dictionaries for seller-side Taobao open-platform calls (sold trades,
 * items, seller categories, message produce) from a settings DataRow. Each builder starts from a
 * fresh copy of the shared system keys returned by InitSystemList and adds its own pairs of
 * request key and label. It passes that map with the row to the inherited Init, then sets fixed
 * values such as method, type and fields through DicAdd. Every builder ends with
 * insertCentaurParam, which copies three account and server columns from the row into the result,
 * so the row must carry those columns. Several builders set no method key at all.
 */
using System;
using System.Collections.Generic;
using DortaRo;
using System.Web;
using System.Security.Cryptography;
using bririTra;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ElraTec
{
    public class Init : EdbInit
    {
        /// <summary>
        /// 初始化销售订单获取参数
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            // InitSystemList returns a new dictionary on each call, so the keys added here never
            // leak into other builders' maps, and Add cannot hit a duplicate on these fresh keys.
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            initFieldFailiy.Add("buyer_nick", "买家id");
            //添加增量、正常获取添加'buyer_nick',各自获取不同的参数
            if (dr.Table.Columns.Contains("同步方式"))
            {
                // An empty 同步方式 value, or 正常, selects the creation-time window with
                // taobao.trades.sold.get. Any other value, such as 增量, selects the
                // modification-time window with the incremental method. A DBNull cell counts as
                // empty because its ToString is an empty string.
                if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常")
                {
                    initFieldFailiy.Add("start_created", "开始时间");
                    initFieldFailiy.Add("end_created", "结束时间");
                    result = Init(initFieldFailiy, dr);
                    DicAdd(result, "method", "taobao.trades.sold.get");
                }
                else
                {
                    initFieldFailiy.Add("start_modified", "开始时间");
                    initFieldFailiy.Add("end_modified", "结束时间");
                    result = Init(initFieldFailiy, dr);
                    DicAdd(result, "method", "taobao.trades.sold.increment.get");
                }
            }
            else
            {
                // Rows without a 同步方式 column fall back to the same creation-time query as the 正常
                // mode.
                initFieldFailiy.Add("start_created", "开始时间");
                initFieldFailiy.Add("end_created", "结束时间");
                result = Init(initFieldFailiy, dr);
                DicAdd(result, "method", "taobao.trades.sold.get");
            }

            // The same trade-type list is sent by all three trade builders. Only tid is requested
            // here, so this call yields order numbers and not order details.
            DicAdd(result, "type", "fixed,auction,guarantee_trade,step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n,cycle_purchase,insurance_plus,finance");
            DicAdd(result, "fields", "tid");
            // A non-empty buyer id overrides the sync mode: the method is reset to sold.get and
            // any modification-time bounds move to the creation-time keys. Example: with 同步方式 set
            // to 增量 and a buyer id, the earlier branch sets start_modified/end_modified and
            // increment.get, and this block leaves start_created/end_created and sold.get instead.
            if (dr.Table.Columns.Contains("买家id"))
            {
                if (!string.IsNullOrEmpty(dr["买家id"].ToString()))
                {
                    // The old method entry is removed before DicAdd, so only the sold.get value
                    // remains under that key.
                    result.Remove("method");
                    DicAdd(result, "method", "taobao.trades.sold.get");
                    // These keys exist only if the incremental branch ran and Init produced them,
                    // hence the ContainsKey guard. The indexer assignment then creates or replaces
                    // the creation-time key before the old key is removed.
                    if (result.ContainsKey("start_modified"))
                    {
                        result["start_created"] = result["start_modified"];
                        result.Remove("start_modified");
                    }
                    if (result.ContainsKey("end_modified"))
                    {
                        result["end_created"] = result["end_modified"];
                        result.Remove("end_modified");
                    }
                    DicAdd(result, "buyer_nick", dr["买家id"].ToString());
                }
            }
            // Called last; its indexer assignments replace any entries with the same three names
            // added earlier.
            insertCentaurParam(result, dr);
            return result;
        }

        /// <summary>
        /// Always uses the incremental modification-time query, whatever the row's 同步方式 says, and
        /// asks for status and timestamps in addition to tid.
        /// </summary>
        public static Dictionary<string, string> InitModifyTradeList(DataRow dr)
        {
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            initFieldFailiy.Add("buyer_nick", "买家id");
            initFieldFailiy.Add("start_modified", "开始时间");
            initFieldFailiy.Add("end_modified", "结束时间");
            result = Init(initFieldFailiy, dr);
            DicAdd(result, "method", "taobao.trades.sold.increment.get");
            DicAdd(result, "type", "fixed,auction,guarantee_trade,step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n,cycle_purchase,insurance_plus,finance");
            DicAdd(result, "fields", "tid,status,created,modified,pay_time,consign_time");
            insertCentaurParam(result, dr);
            return result;
        }

        /// <summary>
        /// Creation-time counterpart of InitModifyTradeList, with the same type list and fields but
        /// taobao.trades.sold.get.
        /// </summary>
        public static Dictionary<string, string> InitCreateTradeList(DataRow dr)
        {
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            initFieldFailiy.Add("buyer_nick", "买家id");
            initFieldFailiy.Add("start_created", "开始时间");
            initFieldFailiy.Add("end_created", "结束时间");
            result = Init(initFieldFailiy, dr);
            DicAdd(result, "method", "taobao.trades.sold.get");
            DicAdd(result, "type", "fixed,auction,guarantee_trade,step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n,cycle_purchase,insurance_plus,finance");
            DicAdd(result, "fields", "tid,status,created,modified,pay_time,consign_time");
            insertCentaurParam(result, dr);
            return result;
        }
        /// <summary>
        /// 初始化物流同步下载参数
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            // Only the shared system keys are mapped and no method or fields are added, the same
            // as in InitRemark and the InitSystemList overload that takes a row.
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();

            result = Init(initFieldFailiy, dr);
            insertCentaurParam(result, dr);
            return result;
        }

        /// <summary>
        /// Keys are request parameter names and values are the labels Init pairs them with. A new
        /// instance is returned on every call, so each builder can Add to it without affecting the
        /// others.
        /// </summary>
        public static Dictionary<string, string> InitSystemList()
        {
            return new Dictionary<string, string>() {
                { "app_key", "key1" },
                { "secrets","key2" },
                { "seller_nick","key4" },
                { "session","key3" },
                { "url_jump","中转服务器" }
            };

        }
        /// <summary>
        /// Row-taking overload: maps just the shared system keys and attaches the account
        /// parameters.
        /// </summary>
        public static Dictionary<string, string> InitSystemList(DataRow dr)
        {
            Dictionary<string, string> tempSystemList = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();

            result = Init(tempSystemList, dr);
            insertCentaurParam(result, dr);
            return result;
        }
        public static Dictionary<string, string> InitItemList(DataRow dr)
        {
            Dictionary<string, string> tempSystemList = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();

            result = Init(tempSystemList, dr);
            DicAdd(result, "method", "taobao.items.get");
            // Requests SKU, price, listing and sales fields for each item, which InitUpDownList
            // does not ask for.
            DicAdd(result, "fields", "skus,num_iid,title,nick,pic_url,cid,price,type,delist_time,post_fee,score,volume");
            insertCentaurParam(result, dr);
            return result;
        }

        public static Dictionary<string, string> InitCategoryList(DataRow dr)
        {
            Dictionary<string, string> tempSystemList = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            result = Init(tempSystemList, dr);
            DicAdd(result, "method", "taobao.sellercats.list.get");
            insertCentaurParam(result, dr);
            return result;
        }
        public static Dictionary<string, string> InitTradeReleaseList(DataRow dr)
        {
            Dictionary<string, string> tempSystemList = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            result = Init(tempSystemList, dr);
            // Only the method is set for message production; no message content or topic is added
            // here.
            DicAdd(result, "method", "taobao.tmc.message.produce");
            insertCentaurParam(result, dr);
            return result;
        }
        public static Dictionary<string, string> InitUpDownList(DataRow dr)
        {
            Dictionary<string, string> tempSystemList = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();

            result = Init(tempSystemList, dr);
            // Same method as InitItemList but with no fields entry.
            DicAdd(result, "method", "taobao.items.get");
            insertCentaurParam(result, dr);
            return result;
        }
        public static Dictionary<string, string> InitRefundList(DataRow dr)
        {
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Refund requests use a modification-time window and get no method key from this
            // builder.
            initFieldFailiy.Add("start_modified", "开始时间");
            initFieldFailiy.Add("end_modified", "结束时间");
            result = Init(initFieldFailiy, dr);
            insertCentaurParam(result, dr);
            return result;
        }
        public static Dictionary<string, string> InitAmountList(DataRow dr)
        {
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Uses camelCase keys (startTime, endTime) and adds shop number and document status
            // labels, unlike the Taobao trade builders.
            initFieldFailiy.Add("shopid", "店铺编号");
            initFieldFailiy.Add("startTime", "开始时间");
            initFieldFailiy.Add("endTime", "结束时间");
            initFieldFailiy.Add("orderStatus", "单据状态");
            result = Init(initFieldFailiy, dr);
            insertCentaurParam(result, dr);
            return result;
        }
        public static Dictionary<string, string> InitRemark(DataRow dr)
        {
            Dictionary<string, string> tempSystemList = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();

            result = Init(tempSystemList, dr);
            insertCentaurParam(result, dr);
            return result;
        }
        /// <summary>
        /// 初始化订单单号获取参数
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static Dictionary<string, string> InitOrderList(DataRow dr)
        {
            Dictionary<string, string> initFieldFailiy = InitSystemList();
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Matches the 正常 path of InitTradeList without the buyer filter or the trade-type
            // list.
            initFieldFailiy.Add("start_created", "开始时间");
            initFieldFailiy.Add("end_created", "结束时间");
            result = Init(initFieldFailiy, dr);
            DicAdd(result, "method", "taobao.trades.sold.get");
            DicAdd(result, "fields", "tid");
            insertCentaurParam(result, dr);
            return result;
        }

        public static void insertCentaurParam(Dictionary<string, string> req_dic ,DataRow dr)
        {
            // The DataRow string indexer throws ArgumentException if 主帐号密码, 主帐号 or 服务器 is not a
            // column, so every builder needs rows with all three. DBNull cells become empty
            // strings.
            req_dic["centaur_pwd"] = dr["主帐号密码"].ToString();
            req_dic["centaur_account"] = dr["主帐号"].ToString();
            req_dic["centaur_server"] = dr["服务器"].ToString();
        }
    }
}
