/*
 * Sends a product barcode, weight text and weigher mark as named parameters to WT_USR_T0616_01 and
 * returns its DataSet.
 */
using System.Data;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.DAL
{
    class WFPUSER_T0304ServerDAL : DataConnectionServerDAL
    {
        #region 输入产品条形码更新重量
        /// <summary>
        /// 输入产品条形码更新重量
        /// </summary>
        public DataSet UpdateProductWeightInfo(string ProductBarCode, string weight, string WeightMark)
        {
            parm.Add("条形码", ProductBarCode);
            // The weight stays a string, and nothing here parses or checks it.
            parm.Add("重量", weight);
            parm.Add("重量标记", WeightMark);
            return this.WTSelectDataSet("WT_USR_T0616_01");
        }
        #endregion
    }
}
