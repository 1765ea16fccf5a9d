/*
 * Builds the request parameter dictionaries for each sync task from a store row. Each builder
 * starts from a fresh InitSystemList() map and adds its own parameter-to-name pairs. It passes
 * that map with the row to the inherited Init, then adds fixed values such as method, type and
 * fields with DicAdd. Trade listing picks the created-time or modified-time API from the 同步方式
 * column, and a buyer id forces the created-time method.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DortaRo;
using DortaRo.Common;
using bririTra;

namespace EldaDor_TaoBao
{
    public class Init : EdbInit
    {
        /// <summary>
        /// With no 同步方式 column, or an empty or 正常 value, the request uses start_created/end_created
        /// with taobao.trades.sold.get. Any other value uses start_modified/end_modified with
        /// taobao.trades.sold.increment.get.
        /// </summary>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d.Add("buyer_nick", "买家id");
            if (dr.Table.Columns.Contains("同步方式"))
            {
                if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常")
                {
                    d.Add("start_created", "开始时间");
                    d.Add("end_created", "结束时间");
                    d2 = Init(d, dr);
                    DicAdd(d2, "method", "taobao.trades.sold.get");  
                }
                else
                {
                    d.Add("start_modified", "开始时间");
                    d.Add("end_modified", "结束时间");
                    d2 = Init(d, dr);
                    DicAdd(d2, "method", "taobao.trades.sold.increment.get");
                }
            }
            else
            {
                d.Add("start_created", "开始时间");
                d.Add("end_created", "结束时间");
                d2 = Init(d, dr);
                DicAdd(d2, "method", "taobao.trades.sold.get");
            }
            
            // Only tid is requested in fields, so this listing returns trade ids alone for every
            // listed type.
            DicAdd(d2, "type", "fixed,auction,guarantee_trade,step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n,cycle_purchase,insurance_plus,finance");
            DicAdd(d2, "fields", "tid");

            // A non-empty 买家id switches the method back to taobao.trades.sold.get even on the
            // modified-time path. A row with another 同步方式 value and a buyer id therefore sends
            // start_modified/end_modified under sold.get. Remove runs first so the new value is
            // the only method entry.
            if (dr.Table.Columns.Contains("买家id"))
            {
                if (!string.IsNullOrEmpty(dr["买家id"].ToString()))
                {
                    d2.Remove("method");
                    DicAdd(d2, "method", "taobao.trades.sold.get");
                    DicAdd(d2, "buyer_nick", dr["买家id"].ToString());
                }
             }
              return d2;
        }
       
		///交易更新
        public static Dictionary<string,string> InitModifyTradeList(DataRow dr)
        {
            // Always uses the modified-time window and increment method, whatever 同步方式 holds, and
            // asks for status and time fields besides tid.
            Dictionary<string, string> d =  InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d.Add("buyer_nick", "买家id");
            d.Add("start_modified", "开始时间");
            d.Add("end_modified", "结束时间");
			d2 = Init(d, dr);
            DicAdd(d2, "method", "taobao.trades.sold.increment.get");
            DicAdd(d2, "type", "fixed,auction,guarantee_trade,step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n,cycle_purchase,insurance_plus,finance");
            DicAdd(d2, "fields", "tid,status,created,modified,pay_time,consign_time");
            return d2;
        }

        ///创建交易（增量）
        public static Dictionary<string, string> InitCreateTradeList(DataRow dr)
        {
            // Same fields and type list as InitModifyTradeList, but with the created-time window
            // and taobao.trades.sold.get.
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>(); 

            d.Add("buyer_nick", "买家id");

            d.Add("start_created", "开始时间");
            d.Add("end_created", "结束时间");
            d2 = Init(d, dr);
            DicAdd(d2, "method", "taobao.trades.sold.get");
            DicAdd(d2, "type", "fixed,auction,guarantee_trade,step,independent_simple_trade,independent_shop_trade,auto_delivery,ec,cod,game_equipment,shopex_trade,netcn_trade,external_trade,instant_trade,b2c_cod,hotel_trade,super_market_trade,super_market_cod_trade,taohua,waimai,nopaid,step,eticket,tmall_i18n,cycle_purchase,insurance_plus,finance");            
            DicAdd(d2, "fields", "tid,status,created,modified,pay_time,consign_time");
            return d2;
        }

        /// <summary>
        /// Like InitSystemList(dr) and InitRemark, this returns only what Init builds from the
        /// credential pairs; no method is added.
        /// </summary>
        public static Dictionary<string,string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d2 = Init(d, dr);
            return d2;
        }
        public static Dictionary<string,string> InitSystemList()
        {
            // A new dictionary on each call, so builders can Add their own keys without affecting
            // later calls. session is paired with key3 and seller_nick with key4.
            return new Dictionary<string, string>
            {
                {"app_key", "key1" }, 
                {"secrets", "key2"},
                {"seller_nick","key4" }, 
                {"session", "key3"},
                {"url_jump","中转服务器" }
            };
        }

        public static Dictionary<string,string> InitSystemList(DataRow dr)
        {
            // ExtendedFun.ExtFunInit reads the five credential keys back from this result.
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d2 = Init(d, dr);
            return d2;
        }
        public static Dictionary<string,string> InitItemList(DataRow dr)
        {
            // Requests taobao.items.get with SKU, price and listing fields; InitUpDownList uses
            // the same method without a fields list.
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d2 = Init(d, dr);
            DicAdd(d2, "method", "taobao.items.get");
            DicAdd(d2, "fields", "skus,num_iid,title,nick,pic_url,cid,price,type,delist_time,post_fee,score,volume");
            return d2;
        }
        public static Dictionary<string, string> InitCategoryList(DataRow dr)
        {
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d2 = Init(d, dr);
            DicAdd(d2, "method", "taobao.sellercats.list.get");
            return d2;
        }
        public static Dictionary<string, string> InitUpDownList(DataRow dr)
        {
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d2 = Init(d, dr);
            DicAdd(d2, "method", "taobao.items.get");
            return d2;
        }
        public static Dictionary<string, string> InitRefundList(DataRow dr)
        {
            // Sets only the modified-time window; no method is added here.
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d.Add("start_modified", "开始时间");
            d.Add("end_modified", "结束时间");
            d2 = Init(d, dr);
            return d2;

        }
        public static Dictionary<string, string> InitAmountList(DataRow dr)
        {
            // Uses the camelCase names shopid, startTime, endTime and orderStatus, with no method
            // added.
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d.Add("shopid", "店铺编号");
            d.Add("startTime", "开始时间"); 
            d.Add("endTime", "结束时间");
            d.Add("orderStatus", "单据状态");
            d2 = Init(d, dr);
            return d2;
        }

        public static Dictionary<string, string> InitRemark(DataRow dr)
        {
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d2 = Init(d, dr);
            return d2;
        }

        public static Dictionary<string, string> InitOrderList(DataRow dr)
        {
            // Matches the created-time path of InitTradeList, without the type list or buyer id
            // handling.
            Dictionary<string, string> d = InitSystemList();
            Dictionary<string, string> d2 = new Dictionary<string, string>();
            d.Add("start_created", "开始时间");
            d.Add("end_created", "结束时间");
            d2 = Init(d, dr);
            DicAdd(d2, "method", "taobao.trades.sold.get");
            DicAdd(d2, "fields", "tid");
            return d2;
        }
    }
}
