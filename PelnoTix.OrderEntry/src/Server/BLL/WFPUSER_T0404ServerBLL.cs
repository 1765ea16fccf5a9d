/*
 * Business-layer wrapper for order requests to the server: submitting an order data set and two
 * print-order lookups. Each method builds a new WFPUSER_T0404ServerDAL and passes its inputs
 * through unchanged. It then sets the inherited Err from the DAL's err and returns the DataSet it
 * got back, so Err shows only the latest call.
 */
using System.Data;
using TALVENO.MODEL;
using PelnoTix.Server.DAL;

namespace PelnoTix.Server.BLL
{
    /// <summary>
    /// Table:WFPUSER_T0404 订单主表     数据访问对象:WFPUSER_T0404ServerDAL
    /// </summary>
    public class WFPUSER_T0404ServerBLL : TALVENO.Server.BLL.WFPUSER_T0404ServerBLL
    {
        /// <summary>
        /// 提交订单
        /// </summary>
        /// <param name="myst1">要提交的数据集</param>
        /// <returns>返回是否有数据修改</returns>
        public DataSet GetPosUSR_T0906_13(DataSet myst1)
        {
            WFPUSER_T0404ServerDAL t0404dal = new WFPUSER_T0404ServerDAL();
            DataSet myst2 = new DataSet();
            myst2 = t0404dal.GetPosUSR_T0906_13(myst1);
            Err = t0404dal.err;
            return myst2;
        }

        /// <summary>
        /// The keyword, time range and paging values all stay strings and are forwarded exactly as
        /// given.
        /// </summary>
        public DataSet SelectPrintOrdersWT_USR_T0906_01(string _keyWord, string _fromTime, string _toTime, string _pagesize, string _pagenum)
        {
            WFPUSER_T0404ServerDAL t0404dal = new WFPUSER_T0404ServerDAL();
            DataSet myst2 = new DataSet();
            myst2 = t0404dal.GetPosPrintOrderWT_USR_T0906_01(_keyWord, _fromTime, _toTime, _pagesize, _pagenum);
            Err = t0404dal.err;
            return myst2;
        }

        /// <summary>
        /// 按订货描述查询订单编号
        /// </summary>
        /// <param name="myst1">要提交的数据集</param>
        /// <returns>返回是否有数据修改</returns>
        public DataSet GetPosPrintOrderWT_USR_T0906_15_02(DataSet myst1, string ac0018)
        {
            WFPUSER_T0404ServerDAL t0404dal = new WFPUSER_T0404ServerDAL();
            DataSet myst2 = new DataSet();
            // The data set and the order number are handed on together in one request.
            myst2 = t0404dal.GetPosPrintOrderWT_USR_T0906_15_02(myst1, ac0018);
            Err = t0404dal.err;
            return myst2;
        }
    }
}
