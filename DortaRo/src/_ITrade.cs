#region
using System;
using System.Collections.Generic;
using System.Data;
using DortaRo.Common;
#endregion

namespace DortaRo {
    /// <summary>
    /// 下载订单接口
    /// </summary>
    public interface ITrade {
        //@功能：完成交易内容的获取，封装成Xml文件
        //@参数:  dr            主数据
        //        arg_out        输出参数，
        //@返回:  dataset       Xml文件数据组
        DataSet GetTrade(DataRow dr, out Trade_Result arg_out, string runbatch, string status, Boolean is_Guard);

        /// <summary>
        /// 拆分时间计数器
        /// </summary>
        /// <param name="dr">店铺信息</param>
        /// <param name="errmsg">输出参数-错误</param>
        /// <param name="status">发货状态</param>
        /// <param name="split_Time">输出参数-拆分开始/结束时间的间隔天数</param>
        /// <param name="split_TimeB">输出参数-拆分开始时间的间隔及拆分结束时间的间隔</param>
        /// <returns>key：拆分间隔天数，value：拆分个数</returns>
        Dictionary<int, int> GetPageSplit(DataRow dr, out string errmsg, string status, out int split_Time,
            out int split_TimeB);


        //获取异常订单内容
        DataTable GetFailRequest(string filename, out int DelTradeCount);

        //某个订单重新下载
        System.Data.DataSet GetTradeClient(DataRow dr, string runbatch, string status, string tid, string seller_nick);

    }

    /// <summary>
    /// Has the same five fields as CreateTrade_Result and DetailedTrade_Result, yet it is a
    /// separate type. A result therefore cannot be handed across these interfaces without copying
    /// the fields. IsStopRds is a string.
    /// </summary>
    public struct Trade_Result {
        public string errmsg;
        public string filepath;
        public string runmsg;
        public string filepath_base;
        public string IsStopRds;
    }
}
