/*
 * Builds the parameter dictionaries for the order list and order delivery requests from a row that
 * describes what to fetch. InitSystemList pairs the three credential parameter names with the
 * fixed column names key1 to key3. Both request builders pass that dictionary and the row to the
 * inherited Init, and the order list builder then adds a creation time range.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace IxlaRex
{
    using DortaRo.Common;
    using System.Data;
   public class Init: DortaRo.ZendazoInit
    {

        /// <summary>
        /// 订单
        /// </summary>
        /// <param name="dr">抓取单的系统信息</param>
        /// <returns>返回该表的字典</returns>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> dict = InitSystemList();

         
            Dictionary<string, string> SellerCats = new Dictionary<string, string>();
            SellerCats = Init(dict, dr);

            string key1 = dr["key1"].ToString();
            // Without the 同步方式 column, no time range is added. Add throws if the dictionary
            // already holds either key.
            if (dr.Table.Columns.Contains("同步方式"))
            {
                // An empty, 正常 or 普通 mode starts at 开始时间 itself. Any other mode starts one day
                // earlier, so a start at 08:00 becomes 08:00 on the previous day.
                if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常" || dr["同步方式"].ToString() == "普通")
                {
                    SellerCats.Add("start_created", Convert.ToDateTime(dr["开始时间"]).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    SellerCats.Add("start_created", Convert.ToDateTime(dr["开始时间"]).AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                // The range always ends at the local time of the call, in the same yyyy-MM-dd
                // HH:mm:ss form as the start.
                SellerCats.Add("end_created", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
     

            return SellerCats;
        }

        /// <summary>
        /// 订单发货
        /// </summary>
        /// <param name="dr">抓取单的系统信息</param>
        /// <returns>返回该表的字典</returns>
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> dict = InitSystemList();
            Dictionary<string, string> SellerCats = new Dictionary<string, string>();
            SellerCats = Init(dict, dr);
            return SellerCats;
        }




        #region 系统参数初始化
        /// <summary>
        /// 系统参数初始化
        /// </summary>
        /// <returns>返回字典列表</returns>
        public static Dictionary<string, string> InitSystemList()
        {
           
            //接口三个重要key，固定用key1,2,3分别对应此3类。
            Dictionary<string, string> SellerCats = new Dictionary<string, string>();
            // These values are the column names key1 to key3, not the credentials themselves.
            SellerCats.Add("app_key", "key1");
            SellerCats.Add("app_secret", "key2");
            SellerCats.Add("access_token", "key3");

            return SellerCats;
        }
        #endregion

    }
}
