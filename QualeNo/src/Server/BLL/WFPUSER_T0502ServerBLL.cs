/*
 * Fetches documents related to one order through WFPUSER_T0502ServerDAL with a fixed work-table
 * name, returning the DAL's DataSet and copying its error text into Err.
 */
using System.Data;
using System.Data.SqlClient;
using TALVENO.Common.WT_USR_T0934;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// 修改订单
    /// </summary>
    public class WFPUSER_T0502ServerBLL
    {

        private string err = "";

        /// <summary>
        /// 错误消息
        /// </summary>
        public string Err
        {
            get { return err; }
            set
            {
                // Equal values are skipped and leave Err unchanged; any new text replaces the old.
                if (this.err == value)
                    return;
                this.err = value;
            }
        }

        private string WorkTableName1= "WT_USR_T0934_51";//查询动作

        /// <summary>
        /// 根据订单号查询相关单据
        /// </summary>
        /// <param name="Order"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectListByOrder(string Order)
        {
            System.Data.DataSet retDs = null;
            WFPUSER_T0502ServerDAL WFPUSER_T0502DAL = new WFPUSER_T0502ServerDAL();
            // The order string goes through untrimmed; an empty Err after the call means the DAL
            // reported no error.
            retDs = WFPUSER_T0502DAL.SelectListByOrder(this.WorkTableName1, Order);

            this.Err = WFPUSER_T0502DAL.err;
            return retDs;
        }
    }

}
