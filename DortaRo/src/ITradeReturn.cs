using System.Data;

namespace DortaRo
{
    /// <summary>
    /// 下载订单接口
    /// </summary>
    public interface ITradeReturn
    {
        //@功能：完成交易内容的获取，封装成Xml文件
        //@参数:  dr            主数据
        //        arg_out        输出参数，
        //@返回:  filepath       <InterfaceApi></InterfaceApi>    说明异常情况    DataSet
        DataSet ReturnTrade(DataRow drShop, DataSet upData, string runbatch, out string filepath1, out string errMmsg);
    }
}
