using System;
using System.Collections.Generic;
using System.Data;
using DortaRo;

namespace WellaVik
{
    /// <summary>
    /// Builds the request parameters every call starts from: the shop's app_id and secret (key1, key2), the system
    /// parameters of the open API and, for the order list, the time window of the task row.
    /// </summary>
    public class Init : EdbInit
    {
        /// <summary>
        /// 系统参数键值 (参数名 -> 店铺列)
        /// </summary>
        public static Dictionary<string, string> InitSystemList()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("app_id", "key1");
            dic.Add("secret", "key2");
            return dic;
        }

        /// <summary>
        /// 公共参数; a parameter already present keeps its value.
        /// </summary>
        public static Dictionary<string, string> InitSystemPara(Dictionary<string, string> req_dic)
        {
            DicAdd(req_dic, "format", "json");
            DicAdd(req_dic, "sign_method", "md5");
            DicAdd(req_dic, "v", "1.0");
            DicAdd(req_dic, "timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return req_dic;
        }

        /// <summary>
        /// 订单下载参数: 同步方式 正常 (or empty) asks by creation time, any other mode by modification time.
        /// </summary>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> dic = InitSystemList();
            if (string.IsNullOrEmpty(dr["同步方式"].ToString()) || dr["同步方式"].ToString() == "正常")
            {
                dic.Add("start_created", "开始时间");
                dic.Add("end_created", "结束时间");
            }
            else
            {
                dic.Add("start_update", "开始时间");
                dic.Add("end_update", "结束时间");
            }
            Dictionary<string, string> req_dic = Init(dic, dr);
            req_dic = InitSystemPara(req_dic);
            DicAdd(req_dic, "method", "kdt.trades.sold.get");
            return req_dic;
        }

        /// <summary>
        /// 发货参数: the status check (kdt.trade.get) runs first, so that is the method set here.
        /// </summary>
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> req_dic = Init(InitSystemList(), dr);
            req_dic = InitSystemPara(req_dic);
            DicAdd(req_dic, "method", "kdt.trade.get");
            return req_dic;
        }
    }
}
