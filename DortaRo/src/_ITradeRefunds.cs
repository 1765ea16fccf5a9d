using System.Data;

namespace DortaRo
{
    /// <summary>
    /// 下载退款接口
    /// </summary>
    public interface ITradeRefunds
    {
        //@功能：完成交易内容的获取，封装成Xml文件
        //@参数:  dr            主数据
        //        arg_out        输出参数，
        //@返回:  DataSet    <InterfaceApi></InterfaceApi>        Xml文件数据组   
        DataSet GetTradeRefunds(DataRow dr, out Refund_Result refund_result, string runbatch, string status);
    }
    /// <summary>
    /// Unlike the other download result structs, this one has no IsStopRds field.
    /// </summary>
    public struct Refund_Result
    {
        public string errmsg;
        public string filepath;
        public string runmsg;
        public string filepath_base;
    }
}
