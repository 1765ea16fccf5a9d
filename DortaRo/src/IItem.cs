using System;
using System.Data;

namespace DortaRo
{
    /// <summary>
    /// 下载商品接口
    /// </summary>
    public interface IItem
    {
        //@功能：完成交易内容的获取，封装成Xml文件
        //@参数:  dr            主数据
        //        arg_out        输出参数，
        //@返回:  DataSet    <InterfaceApi></InterfaceApi>        Xml文件数据组 
        System.Data.DataSet GetItems(DataRow dr, string runbatch, Boolean is_Guard, out string filepath1, out string errmsg);
    }
}
