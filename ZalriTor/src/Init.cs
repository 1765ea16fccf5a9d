/*
 * Builds the request parameter dictionaries for the order-list and shipping calls, always in the
 * same order. InitSystemList provides the default sid/source key map. ZendazoInit.Init combines
 * that map with the shop row, and InitSystemPara appends the format and call time. Finally DicAdd
 * sets the method name.
 */
using System;
using System.Collections.Generic;
using DortaRo;
using System.Data;

namespace ZalriTor
{
    public class Init: ZendazoInit
    {
        public static Dictionary<string, string> InitSystemList()
        {
            Dictionary<string, string> dic_default = new Dictionary<string, string>();
            dic_default.Add("sid", "key1");
            dic_default.Add("source", "key2");
            return dic_default;
        }
        public static Dictionary<string, string> InitSystemPara(Dictionary<string, string> req_dic)
        {
            DicAdd(req_dic, "o", "xml");
            DicAdd(req_dic, "call_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return req_dic;
        }
        /// <summary>
        /// 订单下载参数初始化
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> dic_default = InitSystemList();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            // Both branches add the same keys. Only the non-normal branch also overwrites the
            // caller's DataRow with a fixed 24-hour window: called at 15:00, it sets the start to
            // 15:00 the previous day and the end to 15:00 now.
            if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常")
            {
                dic_default.Add("st_add_time", "开始时间");
                dic_default.Add("et_add_time", "结束时间");
            }
            else
            {
                dic_default.Add("st_add_time", "开始时间");
                dic_default.Add("et_add_time", "结束时间");
                dr["开始时间"] = DateTime.Now.AddHours(-24).ToString("yyyy-MM-dd HH:mm:ss");
                dr["结束时间"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            req_dic = ZendazoInit.Init(dic_default, dr);
            // InitSystemPara adds to the dictionary it receives and returns that same instance.
            req_dic = InitSystemPara(req_dic);
            DicAdd(req_dic, "method", "pop/order_list");
            return req_dic;
        }
        public static Dictionary<string,string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> dic_default = InitSystemList();
            Dictionary<string, string> req_dic = new Dictionary<string, string>();
            req_dic = ZendazoInit.Init(dic_default, dr);
            req_dic = InitSystemPara(req_dic);
            DicAdd(req_dic, "method", "pop/ship");
            return req_dic;
        }
    }
}
