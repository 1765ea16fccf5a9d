/*
 * Builds request parameter dictionaries for the distribution API from a configuration DataRow.
 * Each Init* method hands a table of request keys paired with row column names to the inherited
 * Init, then adds the API method name and, for most lists, the account, password and server read
 * straight from the row by insertCentaurParam. InitSystemList is the shared starting point for the
 * delivery and auto up/down lists and for Item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Zendazo.TaoBao.FenXiao
{
    public class Init : DortaRo.ZendazoInit
    {
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            // Values such as key1 and 开始时间 are names of columns of the row (Item reads dr["key1"]
            // and dr["开始时间"] from the same kind of row); the keys are request parameter names.
            Dictionary<string, string> KeyValueList = new Dictionary<string, string>{
                {"app_key","key1"},
                {"secrets","key2"},
                {"session","key3"},
                {"start_created","开始时间"},
                {"end_created","结束时间"},
                {"url_jump","中转服务器"}
            };
            Dictionary<string, string> req_dic = Init(KeyValueList, dr);
            // time_type is added only when the row has a 同步方式 column: empty or 正常 selects
            // trade_time_type, any other value update_time_type; without the column no time_type
            // is set.
            if (dr.Table.Columns.Contains("同步方式"))
            {
                if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常")
                {
                    req_dic.Add("time_type", "trade_time_type");
                }
                else
                {
                    req_dic.Add("time_type", "update_time_type");
                }
            }
            DicAdd(req_dic, "method", "taobao.fenxiao.orders.get");
            insertCentaurParam(req_dic, dr);
            return req_dic;
        }

        /// <summary>
        /// Delivery and auto up/down lists are built the same way: system credentials plus the
        /// three centaur_ parameters.
        /// </summary>
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> KeyValueList = InitSystemList(dr);
            insertCentaurParam(KeyValueList, dr);

            return KeyValueList;
        }

        /// <summary>
        /// Holds only credential and relay keys, with no method or centaur_ entries; callers add
        /// those.
        /// </summary>
        public static Dictionary<string, string> InitSystemList(DataRow dr)
        {
            Dictionary<string, string> KeyValueList = new Dictionary<string, string>{
                {"app_key","key1"},
                {"secrets","key2"},
                {"session","key3"},
                {"url_jump","中转服务器"}
            };

            return Init(KeyValueList, dr);
        }

        public static Dictionary<string, string> InitTrade_Dealers_List(DataRow dr)
        {
            // Same shape as InitTradeList but with start_date/end_date keys and no time_type
            // handling.
            Dictionary<string, string> KeyValueList = new Dictionary<string, string>{
                {"app_key","key1"},
                {"secrets","key2"},
                {"session","key3"},
                 {"start_date","开始时间"},
                {"end_date","结束时间"},
                {"url_jump","中转服务器"}
            };
            Dictionary<string, string> req_dic = Init(KeyValueList, dr);

            DicAdd(req_dic, "method", "taobao.fenxiao.dealer.requisitionorder.get");

            insertCentaurParam(req_dic, dr);

            return req_dic;
        }

        /// <summary>
        /// Uses the indexer, so existing centaur_ values are overwritten; the row must have 主帐号密码,
        /// 主帐号 and 服务器 columns or the DataRow indexer throws.
        /// </summary>
        public static void insertCentaurParam(Dictionary<string, string> req_dic, DataRow dr)
        {
            req_dic["centaur_pwd"] = dr["主帐号密码"].ToString();
            req_dic["centaur_account"] = dr["主帐号"].ToString();
            req_dic["centaur_server"] = dr["服务器"].ToString();
        }
        public static Dictionary<string, string> InitAutoUpDownList(DataRow dr)
        {
            Dictionary<string, string> KeyValueList = InitSystemList(dr);
            insertCentaurParam(KeyValueList, dr);

            return KeyValueList;
        }
    }
}
