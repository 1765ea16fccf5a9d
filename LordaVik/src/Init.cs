/*
 * Builds the request parameter dictionaries for the JD calls and splits time ranges into query
 * windows. Each Init method starts from InitSystemList, which maps API parameter names to DataRow
 * column names, adds its own mappings, and lets EdbInit.Init read the values from the row. The
 * trade list then chooses its order_state filter from the seller type held in key4.
 */
using System;
using System.Collections.Generic;
using DortaRo;
using System.Data;

namespace LordaVik
{
    //初始化类
    class Init : EdbInit
    {
        #region 交易订单
        /// <summary>
        /// The order_state set below replaces any value EdbInit.Init produced, and the indexer adds
        /// the key when it is absent.
        /// </summary>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> dicSYS = new Dictionary<string, string>();
            Dictionary<string, string> dicIN = new Dictionary<string, string>();
            dicSYS = InitSystemList();
            dicSYS.Add("start_date", "开始时间");
            dicSYS.Add("end_date", "结束时间");
            //初始化lsIN
            dicIN = EdbInit.Init(dicSYS, dr);
            //赋值
            if (dr["key4"].ToString().ToUpper() == "SOP")
            {
                dicIN["order_state"] = "WAIT_SELLER_STOCK_OUT,FINISHED_L,WAIT_GOODS_RECEIVE_CONFIRM";
            }
            else if (dr["key4"].ToString().ToUpper() == "LBP")
            {
                dicIN["order_state"] = "WAIT_SELLER_STOCK_OUT ,SEND_TO_DISTRIBUTION_CENER,DISTRIBUTION_CENTER_RECEIVED,RECEIPTS_CONFIRM,FINISHED_L,WAIT_GOODS_RECEIVE_CONFIRM";
            }
            else if (dr["key4"].ToString().ToUpper() == "SOPL")
            {
                dicIN["order_state"] = "WAIT_SELLER_STOCK_OUT ,SEND_TO_DISTRIBUTION_CENER,DISTRIBUTION_CENTER_RECEIVED,RECEIPTS_CONFIRM,FINISHED_L,WAIT_GOODS_RECEIVE_CONFIRM";
            }
            else
            {
                dicIN["order_state"] = "WAIT_SELLER_STOCK_OUT";
            }
            return dicIN;
        }
        #endregion

        #region 物流信息
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> dicSYS = new Dictionary<string, string>();
            Dictionary<string, string> dicIN = new Dictionary<string, string>();
            dicSYS = InitSystemList();
            //初始化lsIN
            dicIN = EdbInit.Init(dicSYS, dr);
            return dicIN;
        }
        #endregion

        #region 系统参数
        /// <summary>
        /// Keys are JD API parameter names and values are DataRow column names; key4 carries the
        /// seller type that InitTradeList branches on.
        /// </summary>
        public static Dictionary<string, string> InitSystemList()
        {
            Dictionary<string, string> dicSYS = new Dictionary<string, string>();
            dicSYS.Add("app_key", "key1");
            dicSYS.Add("app_secret", "key2");
            dicSYS.Add("access_token", "key3");
            dicSYS.Add("sellerType", "key4");
            return dicSYS;
        }
        public static Dictionary<string, string> InitSystemList(DataRow dr)
        {
            Dictionary<string, string> dicSYS = new Dictionary<string, string>();
            Dictionary<string, string> dicIN = new Dictionary<string, string>();
            dicSYS = InitSystemList();
            //初始化lsIN
            dicIN = EdbInit.Init(dicSYS, dr);
            return dicIN;
        }
        #endregion

        #region 商品列表
        public static Dictionary<string, string> InitItemList(DataRow dr)
        {
            Dictionary<string, string> dicSYS = new Dictionary<string, string>();
            Dictionary<string, string> dicIN = new Dictionary<string, string>();
            dicSYS = InitSystemList();
            dicSYS.Add("start_time", "开始时间");
            dicSYS.Add("end_time", "结束时间");
            //初始化lsIN
            dicIN = EdbInit.Init(dicSYS, dr);
            // Dictionary.Add throws ArgumentException if EdbInit.Init has already returned a "url"
            // or "v" key.
            dicIN.Add("url", "http://gw.api.360buy.com/routerjson?");
            dicIN.Add("v", "2.0");
            return dicIN;
        }
        public static Dictionary<string, string> InitUporDown(DataRow dr)
        {
            Dictionary<string, string> dicSYS = new Dictionary<string, string>();
            Dictionary<string, string> dicIN = new Dictionary<string, string>();
            dicSYS = InitSystemList();
            //初始化lsIN
            dicIN = EdbInit.Init(dicSYS, dr);
            return dicIN;
        }
        #endregion

        #region 时间相关
        /// <summary>
        /// 2018-04-19 按照分割份数切割时间段，按照日期来
        /// </summary>
        /// <param name="start_time"></param>
        /// <param name="end_time"></param>
        /// <param name="half">分割份数</param>
        /// <returns></returns>
        public static List<string> cuteHalfDate(string start_time, string end_time, int half)
        {
            bool isCute = true;
            List<string> list = new List<string>();
            string date = string.Empty;
            // Unparsable dates throw here, outside the try, so the exception reaches the caller.
            TimeSpan ts = Convert.ToDateTime(end_time) - Convert.ToDateTime(start_time);
            // Each window is 1/half of the total span. For example, 00:00 to 01:00 with half 3
            // gives 00:00–00:20, 00:20–00:40 and a final 00:40–01:00. A half of 0 makes the step
            // non-finite, AddMinutes throws, and the error is logged with an empty list returned.
            double tMinutes = ts.TotalMinutes / half;
            try
            {
                while (isCute)
                {
                    DateTime dt = Convert.ToDateTime(start_time);
                    dt = dt.AddMinutes(tMinutes);
                    date = dt.ToString("yyyy-MM-dd HH:mm:ss");
                    // The new point must lie strictly after the current start. A step that rounds
                    // to under a second produces the same formatted time, so it ends the loop
                    // instead of repeating forever.
                    if (Convert.ToDateTime(date) > Convert.ToDateTime(start_time) && Convert.ToDateTime(date) < Convert.ToDateTime(end_time))
                    {
                        list.Add(start_time + "," + date);
                        start_time = date;
                    }
                    else
                    {
                        list.Add(start_time + "," + end_time);
                        isCute = false;
                    }
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("获取当前时间段分割一半时间", "", "获取当前时间段分割一半时间", "异常信息：" + ex.ToString(),
                    System.Windows.Forms.Application.StartupPath + "\\分割一半时间间隔.log", false);
            }
            return list;
        }

        //时间间隔
        public static List<string> CutDateQuantum(string start_time, string end_time, int day, int hour)
        {
            bool isCut = true;
            List<string> list = new List<string>();
            string date = string.Empty;
            // An empty end becomes now, and an empty start becomes now minus `day` days; `day` has
            // no other use.
            if (string.IsNullOrEmpty(end_time))
            {
                end_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (string.IsNullOrEmpty(start_time))
            {
                System.DateTime datetime = System.DateTime.Now;
                datetime = datetime.AddDays(-day);
                start_time = datetime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            try
            {
                while (isCut)
                {
                    DateTime dt = Convert.ToDateTime(start_time);
                    dt = dt.AddHours(hour);
                    date = dt.ToString("yyyy-MM-dd HH:mm:ss");
                    // Windows of `hour` hours are produced until the next step reaches the end.
                    // For example, 00:00 to 05:00 with hour 2 gives 00:00–02:00, 02:00–04:00 and
                    // 04:00–05:00. A start at or after the end gives one "start,end" window.
                    if (Convert.ToDateTime(date) < Convert.ToDateTime(end_time))
                    {
                        list.Add(start_time + "," + date);
                        start_time = date.ToString();
                    }
                    else
                    {
                        list.Add(start_time + "," + end_time);
                        isCut = false;
                    }
                }
            }
            catch (Exception ex)
            {
                DortaRo.Common.Log.WriteLogs("获取时间段内时间间隔", "", "获取时间段内时间间隔", "异常信息：" + ex.ToString(),
                    System.Windows.Forms.Application.StartupPath + "\\时间间隔.log", false);
            }
            return list;
        }

        #endregion
    }
}
