using System.Data;

namespace DortaRo.Interface
{
    /// <summary>
    /// Unlike ICreateTrade, the fetch here also takes an input DataSet.
    /// </summary>
    public interface IDetailedTrade
    {        //@功能：完成运单开始前的插入api列表等工作
        //@参数:  dr            主数据
        //        arg_out       输出参数，输出维护信息
        //@返回:  arg_out    失败：说明异常情况    成功：“”
        void DetailedTradeInit(DataRow dr, string runbatch, out string arg_out);
        /// <summary>
        /// 交易获取
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="arg_out"></param>
        /// <returns></returns>
        DataSet GetDetailedTrade(DataRow dr, DataSet ds, out DetailedTrade_Result arg_out, string runbatch, string status);

        //异常处理
        DataTable GetFailRequest(string filename, out int DelTradeCount);
    }
    /// <summary>
    /// Same layout as CreateTrade_Result, but a distinct type.
    /// </summary>
    public struct DetailedTrade_Result
    {
        public string errmsg;
        public string filepath;
        public string runmsg;
        public string filepath_base;
        public string IsStopRds;
    }
}
