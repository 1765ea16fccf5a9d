/*
 * Builds the request dictionaries for trade, item, up/down and delivery calls from a settings
 * DataRow. Each builder starts from the four system keys given by InitSystemList, may add keys of
 * its own, and returns what the inherited Init builds from that map and the row. Only the trade
 * builder adds time keys, and it may then move createStartTime six hours back through ModifyTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DortaRo;
using System.Security.Cryptography;
using System.Collections;
using DortaRo.Common;
using System.Web;

namespace TorroTor
{
    class Init : EdbInit
    {
        /// <summary>
        /// 订单列表请求:createStartTime,createEndTime
        /// </summary>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            // map pairs each request key with a second string; the two time keys are added after
            // the system keys, and Init(map, dr) supplies the dictionary that is returned.
            Dictionary<string, string> map = InitSystemList();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            map.Add("createStartTime", "开始时间");
            map.Add("createEndTime", "结束时间");
            req_dic = Init(map, dr);

            // The 同步方式 column is optional; when it is absent, empty or equal to 正常, the start time
            // stays as Init produced it.
            if (dr.Table.Columns.Contains("同步方式"))
            {
                if (!string.IsNullOrEmpty(dr["同步方式"].ToString()) && dr["同步方式"].ToString() != "正常")
                {
                    //不是正常的时候，默认前6小时开始查询
                    ModifyTime(req_dic, "createStartTime", -6);
                }
            }
            return req_dic;
        }

        /// <summary>  
        /// 修改时间为之前的几小时  
        /// </summary>  
        /// <param name="req_dic"></param>  
        /// <param name="timeKey"></param>  
        /// <param name="day">向前推几小时</param>  
        /// <returns></returns>  
        private static bool ModifyTime(IDictionary<string, string> req_dic, string timeKey, int day)
        {
            // Shifts the time stored under timeKey by the given number of hours (a negative number
            // moves it back) and rewrites it as yyyy-MM-dd HH:mm:ss. It returns false and leaves
            // the dictionary unchanged when the dictionary is null, the key is missing or the
            // value does not parse, and any exception also yields false.
            try
            {
                if (req_dic != null)
                {
                    string strOld = "";
                    req_dic.TryGetValue(timeKey, out strOld);
                    DateTime timeOld;
                    if (DateTime.TryParse(strOld, out timeOld))
                    {
                        // Example with -6: 08:30:00 becomes 02:30:00 on the same day, while
                        // 03:00:00 rolls back to 21:00:00 on the previous day.
                        req_dic[timeKey] = timeOld.AddHours(day).ToString("yyyy-MM-dd HH:mm:ss");
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 系统参数:appKey,secretKey,refreshToken,userId获取_单据中的form
        /// </summary>
        public static Dictionary<string, string> InitSystemList()
        {
            // A new dictionary is built on each call, so callers can Add to it without touching
            // any other caller's map.
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("appKey", "key1");
            map.Add("secretKey", "key2");
            map.Add("refreshToken", "key3");
            map.Add("userId", "key4");
            return map;
        }

        /// <summary>
        /// 产品下载请求
        /// </summary>
        public static Dictionary<string, string> InitItemList(DataRow dr)
        {
            // Uses only the system keys; the up/down and delivery builders below do the same.
            Dictionary<string, string> map = InitSystemList();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic = Init(map, dr);
            return req_dic;
        }

        /// <summary>
        /// 产品上下架
        /// </summary>
        public static Dictionary<string, string> InitUpDownList(DataRow dr)
        {
            Dictionary<string, string> map = InitSystemList();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic = Init(map, dr);
            return req_dic;
        }

        /// <summary>
        /// 发货单
        /// </summary>
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> map = InitSystemList();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic = Init(map, dr);
            return req_dic;
        }
    }
}
