using System.Data;

namespace DortaRo.Interface
{
    /// <summary>
    /// 接口定义
    /// </summary>
    public interface ICreateTrade
    {
        /// <summary>
        /// 初始化API
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="runbatch"></param>
        /// <param name="arg_out"></param>
        void CreateTradeInit(DataRow dr, string runbatch, out string arg_out);
        /// <summary>
        /// 创建运单获取
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="arg_out"></param>
        /// <returns></returns>
        DataSet GetCreateTrade(DataRow dr, out CreateTrade_Result arg_out, string runbatch, string status);          
       
        //异常处理
        DataTable GetFailRequest(string filename, out int DelTradeCount);
    }

    /// <summary>
    /// Has the same fields as Trade_Result and DetailedTrade_Result, but it is a separate type with
    /// no conversion between them.
    /// </summary>
    public struct CreateTrade_Result
    {
        public string errmsg;
        public string filepath;
        public string runmsg;
        public string filepath_base;
        /// <summary>
        /// A string, not a bool.
        /// </summary>
        public string IsStopRds;
    }
}
