using System.Data;
using System.Data.SqlClient;
using TALVENO.Common.WT_USR_T0934;
using TALVENO.Server.DAL;



namespace QualeNo.Server.DAL
{
    /// <summary>
    /// 查询动作
    /// </summary>
   public class PrintQueryServerDAL : DataConnectionServerDAL
    {
       /// <summary>
       /// 查询所有模块
       /// </summary>
       /// <param name="strTBName"></param>
       /// <returns></returns>
       public System.Data.DataSet SelectMenuList(string strTBName)
       {
          
           return base.WTSelectDataSet(strTBName);
       }
       /// <summary>
       /// 查询模块
       /// </summary>
       /// <param name="strTBName"></param>
       /// <returns></returns>
       public System.Data.DataSet SelectMenuList1(string strTBName,string num)
       {
           // The value is stored under "数量" in parm before the work table runs.
           parm.Add("数量", num);
           return base.WTSelectDataSet(strTBName);
       }
       /// <summary>
       /// 查询模块
       /// </summary>
       /// <param name="strTBName"></param>
       /// <returns></returns>
       public System.Data.DataSet SelectQuery(string strTBName)
       {
           return base.WTSelectDataSet(strTBName);
       }

        /// <summary>
        /// 获取查询条件
        /// </summary>
        /// <param name="strTBName"></param>
        /// <param name="tj"></param>
        /// <param name="bjlx"></param>
        /// <param name="value"></param>
        /// <param name="yh"></param>
        /// <returns></returns>
        public System.Data.DataSet CreateQueryValue(string strTBName, string tj, string bjlx, string value, string yh)
        {
            // The four keys 条件, 比较类型, 值 and 异或 are the names this work table reads.
            parm.Add("条件", tj);
            parm.Add("比较类型", bjlx);
            parm.Add("值", value);
            parm.Add("异或", yh);
            return base.WTSelectDataSet(strTBName);
        }
    }

}
