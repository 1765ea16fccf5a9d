/*
 * Builds request-parameter dictionaries from a shop's data row. Each builder starts from
 * InitSystemList's name map and resolves values through ZendazoInit.Init. InitTradeList also adds
 * an order time window whose keys depend on the sync mode. InitDeliveryList and InitItemList
 * return the resolved parameters without a window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo;
using DortaRo.Common;

namespace IxmeBex
{
    public class Init : ZendazoInit
    {
        /// <summary>
        /// Maps each request parameter name to the key that ZendazoInit.Init uses to look up its
        /// value for the shop.
        /// </summary>
        public static Dictionary<string, string> InitSystemList()
        {
            return new Dictionary<string, string>()
            {
                {"AWSAccessKeyId","key1"},
                
                {"AWSSecretAccessKey","key2"},

                {"SellerId","key3"},

                {"MarketplaceId.Id.1","key4"}

            };
        }

        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> InputDic = InitSystemList();
            Dictionary<string, string> listRetry = new Dictionary<string, string>();
            listRetry = ZendazoInit.Init(InputDic, dr);
            // The window start is moved back 8 hours and the end back 5 minutes, so 10:00 to 10:00
            // becomes 02:00 to 09:55.
            string start_time = EncryptUtil.GetFormattedTimestamp(Convert.ToDateTime(dr["开始时间"].ToString()).AddHours(-8));
            string end_time = EncryptUtil.GetFormattedTimestamp(Convert.ToDateTime(dr["结束时间"].ToString()).AddMinutes(-5));
            // An empty or "正常" sync mode filters by creation time; any other value filters by last
            // update time.
            if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常")
            {
                listRetry.Add("CreatedAfter", start_time);
                listRetry.Add("CreatedBefore", end_time);
            }
            else
            {
                listRetry.Add("LastUpdatedAfter", start_time);
                listRetry.Add("LastUpdatedBefore", end_time);
            }
            return listRetry;
        }

        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> InputDic = InitSystemList();
            Dictionary<string, string> listRetry = new Dictionary<string, string>();
            listRetry = ZendazoInit.Init(InputDic, dr);
            return listRetry;
        }

        public static Dictionary<string, string> InitItemList(DataRow dr)
        {
            Dictionary<string, string> InputDic = InitSystemList();
            Dictionary<string, string> listRetry = new Dictionary<string, string>();
            listRetry = ZendazoInit.Init(InputDic, dr);
            return listRetry;
        }   
    }
}
