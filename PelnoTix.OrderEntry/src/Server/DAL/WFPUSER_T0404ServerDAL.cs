/*
 * Server-side order requests. Each method loads its inputs into inherited state, the updata data
 * set and/or the parm collection. It then calls WTSelectDataSet with a request key and returns its
 * DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.DAL
{
    /// <summary>
    /// Table:WFPUSER_T0404 订单主表    数据访问对象:WFPUSER_T0404ServerDAL
    /// </summary>
    public class WFPUSER_T0404ServerDAL : TALVENO.Server.DAL.WFPUSER_T0404ServerDAL
    {
        /// <summary>
        /// 提交订单
        /// </summary>
        /// <param name="myst1">要提交的数据集</param>
        /// <returns>返回是否被修改</returns>
        public DataSet GetPosUSR_T0906_13(DataSet myst1)
        {
            // The order data set goes out as updata, and the caller's IP from
            // CommHelper.Get_UserIP is added as wfpip.
            updata = myst1;
            string wfpip = Helper.CommHelper.Get_UserIP();
            parm.Add("wfpip", wfpip);
            return this.WTSelectDataSet("WT_USR_T0906_13");
        }

        public DataSet GetPosPrintOrderWT_USR_T0906_01(string _keyWord, string _fromTime, string _toTime, string _pageSize, string _pageNum)
        {
            // Only this method clears parm before adding, so entries left on the instance by an
            // earlier call are dropped. The request key sent is WT_USR_T0906_15_01.
            parm.Clear();
          
            parm.Add("keyWord", _keyWord);
            parm.Add("fromTime", _fromTime);
            parm.Add("toTime", _toTime);
            parm.Add("pagesize", _pageSize);
            parm.Add("pagenum", _pageNum);
            return this.WTSelectDataSet("WT_USR_T0906_15_01");
        }

        /// <summary>
        /// 按订货描述查询订单编号
        /// </summary>
        /// <param name="myst1">要提交的数据集</param>
        /// <returns>返回是否被修改</returns>
        public DataSet GetPosPrintOrderWT_USR_T0906_15_02(DataSet myst1, string ac0018)
        {
            // Sends the given data set as updata, together with the order number under ac0018.
            updata = myst1;
            parm.Add("ac0018", ac0018);
            return this.WTSelectDataSet("WT_USR_T0906_15_02");
        }
    }
}
