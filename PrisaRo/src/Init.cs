/*
 * Builds request parameter dictionaries for each API action. Each builder starts from a fresh name
 * map from InitSystemList and adds time-window fields where the action pages by modification time.
 * It then passes the map and the DataRow to EdbInit.Init. The fixed act and api_version entries
 * are added to the result.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DortaRo;
using DortaRo.Common;

namespace PrisaRo
{
    class Init:EdbInit
    {
        /// <summary>
        /// Keys are the request parameter names Check.CheckRight also sends. Values are the names
        /// used to look them up for EdbInit.Init.
        /// </summary>
        public static Dictionary<string, string> InitSystemList()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("username", "key4");
            dic.Add("password", "key2");
            dic.Add("token", "key3");
            dic.Add("url", "key1");
            return dic;
        }
        //分页循环的信息
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            // InitSystemList returns a new dictionary on every call. Adding the time fields here
            // therefore never changes the map another builder receives.
            Dictionary<string, string> dic = InitSystemList();
            Dictionary<string, string> reqDic = new Dictionary<string, string>();
            // The time-window entries are labelled start time and end time. They go through
            // EdbInit.Init together with the credential entries.
            dic.Add("last_modify_st_time", "开始时间");
            dic.Add("last_modify_en_time", "结束时间");
            reqDic = EdbInit.Init(dic, dr);
            EdbInit.DicAdd(reqDic, "act", "search_order_list");
            EdbInit.DicAdd(reqDic, "api_version", "1.0");
            return reqDic;
        }

        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> dic = InitSystemList();
            Dictionary<string, string> reqDic = new Dictionary<string, string>();
            reqDic = EdbInit.Init(dic, dr);
            // The delivery request has no time window. It carries only credentials plus the
            // set_order_status_center action.
            EdbInit.DicAdd(reqDic, "act", "set_order_status_center");
            EdbInit.DicAdd(reqDic, "api_version", "1.0");
            return reqDic;
        }

        //分页循环的信息
        public static Dictionary<string, string> InitItemList(DataRow dr)
        {
            Dictionary<string, string> dic = InitSystemList();
            Dictionary<string, string> reqDic = new Dictionary<string, string>();
            dic.Add("last_modify_st_time", "开始时间");
            dic.Add("last_modify_en_time", "结束时间");
            reqDic = EdbInit.Init(dic, dr);
            // This builder matches InitTradeList except for the action, which lists goods instead
            // of orders.
            EdbInit.DicAdd(reqDic, "act", "search_goods_list");
            EdbInit.DicAdd(reqDic, "api_version", "1.0");
            return reqDic;
        }
        //单商品下载的信息
        public static Dictionary<string, string> InitUpDownList(DataRow dr)
        {
            return null;
        }

    }
}
