/*
 * Business layer that forwards each call to a data-access object and copies that object's err text
 * into Err. Callers read Err right after the call and treat non-empty text as a failure. The
 * weight update goes through WFPUSER_T0304ServerDAL, not the T0426 data-access class.
 */
using System.Data;
using PelnoTix.Server.DAL;

namespace PelnoTix.Server.BLL
{
    class WFPUSER_T0426ServerBLL
    {
        #region 错误输出
        string err = "";
        public string Err
        {
            get { return err; }
            set
            {
                if (err == value) return;
                err = value;
            }
        }
        #endregion

        #region  输入产品条形码更新重量
        /// <summary>
        /// Holds the DataSet from the most recent UpdateProductWeightInfo call and is replaced on
        /// every call.
        /// </summary>
        DataSet myst2 = new DataSet();
        /// <summary>
        /// 输入产品条形码更新重量
        /// </summary>
        /// <param name="ProductBarCode">产品条形码</param>
        /// <param name="WeightMark">称重员工标识</param>
        public DataSet UpdateProductWeightInfo(string ProductBarCode, string weight, string WeightMark)
        {
            WFPUSER_T0304ServerDAL dal = new WFPUSER_T0304ServerDAL();
            myst2 = dal.UpdateProductWeightInfo(ProductBarCode, weight, WeightMark);
            // Err is overwritten on each call, so an error from an earlier call is lost once
            // another call succeeds.
            err = dal.err;
            return myst2;
        }
        #endregion

        #region 
        public DataSet AddDeliveryOrderInfo(DataTable dt, string userName)
        {
            WFPUSER_T0426ServerDAL dal = new WFPUSER_T0426ServerDAL();
            DataSet ds = dal.AddDeliveryOrderInfo(dt, userName);
            err = dal.err;
            return ds;
        }
        #endregion
    }
}
