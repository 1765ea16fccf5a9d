/*
 * Wraps WFPUSER_T0408ServerDAL to fetch one order's details by order number from a fixed work
 * table. The DataSet comes back unchanged, and the DAL's error text is copied into Err after each
 * call.
 */
using System.Data;
using System.Data.SqlClient;
using TALVENO.Common.WT_USR_T0934;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    public class WFPUSER_T0408ServerBLL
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
                // Assigns only when the text differs; the result is the same as a plain
                // assignment, so Err shows the latest call's message.
                if (this.err == value)
                    return;
                this.err = value;
            }
        }
        private string WorkTableName1 = "WT_USR_T0934_44";//查询订单详细

        /// <summary>
        /// 获取订单详细
        /// </summary>
        /// <param name="OrderNumber">订单号</param>
        /// <returns></returns>
        public System.Data.DataSet SelectOrderDetailsByOrderNumber(string OrderNumber)
        {
            WFPUSER_T0408ServerDAL WFPUSER_T0408DAL = new WFPUSER_T0408ServerDAL();
            System.Data.DataSet ds =  WFPUSER_T0408DAL.SelectOrderDetailsByOrderNumber(this.WorkTableName1, OrderNumber);

            this.Err = WFPUSER_T0408DAL.err;
            return ds;
        }
    }

}
