/*
 * Builds the parameter dictionaries for the order and delivery interfaces from a configuration
 * DataRow. Both start by passing InitSystemList's fixed pair and the row to EdbInit.Init. The
 * order builder then adds a ctime_start and ctime_end window when the row's table has a 同步方式
 * column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DortaRo;

namespace BelraLio
{
    public class Init : DortaRo.EdbInit
    {
        #region 根据不同接口要求执行不同的还原规则
        /// <summary>
        /// 订单接口还原规则
        /// </summary>
        /// <param name="dr"></param>
        public static Dictionary<string, string> InitTradeList(DataRow dr)
        {
            Dictionary<string, string> SystemDic = InitSystemList();
            Dictionary<string, string> desDic = new Dictionary<string, string>();

            //固化接口参数
            desDic = EdbInit.Init(SystemDic, dr);
            // The indexer throws ArgumentException if the row's table has no key2 column.
            String key2 = dr["key2"].ToString();


            #region 加上时间字段
            // Without this column the returned dictionary carries no time window at all.
            if (dr.Table.Columns.Contains("同步方式"))
            {
                // Any non-empty mode other than 正常 or 普通 looks back 2 days from 开始时间, while empty,
                // 正常 or 普通 look back 4 days; for example, a start of day 10 at 10:00 gives day 8
                // at 10:00 in the first case and day 6 at 10:00 in the second, and 开始时间 must
                // convert to a DateTime.
                if (!String.IsNullOrEmpty(dr["同步方式"].ToString()) && dr["同步方式"].ToString() != "正常" && dr["同步方式"].ToString() != "普通")
                {
                    desDic.Add("ctime_start", Convert.ToDateTime(dr["开始时间"]).AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    desDic.Add("ctime_start", Convert.ToDateTime(dr["开始时间"]).AddDays(-4).ToString("yyyy-MM-dd HH:mm:ss"));

                }
                // The window ends at the local current time, in the same format as the start.
                desDic.Add("ctime_end", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            #endregion

          

            return desDic;
        }

        /// <summary>
        /// 发货接口
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static Dictionary<string, string> InitDeliveryList(DataRow dr)
        {
            Dictionary<string, string> SystemDic = InitSystemList();
            Dictionary<string, string> desDic = new Dictionary<string, string>();
            // Delivery adds nothing beyond the shared mapping, so its result is exactly what
            // EdbInit.Init returns.
            desDic = EdbInit.Init(SystemDic, dr);

            return desDic;
        }

        /// <summary>
        /// 系统参数键值
        /// sourceName desName
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> InitSystemList()
        {
            //固定参数，不可修改
            Dictionary<string, string> SystemDic = new Dictionary<string, string>();
            // vcode is the parameter name sent in requests, as in Check, and key2 names a row
            // column read in InitTradeList; EdbInit.Init decides how the pair is applied.
            SystemDic.Add("vcode", "key2");

            return SystemDic;
        }
        #endregion
    }
}
