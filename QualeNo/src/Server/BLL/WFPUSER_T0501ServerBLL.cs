/*
 * Looks up documents by keyword and time range through WFPUSER_T0501ServerDAL, using one fixed
 * work table. The DAL's DataSet is returned as is and its error text lands in Err.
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
    /// 查询单据
    /// </summary>
    public class WFPUSER_T0501ServerBLL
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
                if (this.err == value)
                    return;
                this.err = value;
            }
        }
        private string WorkTableName1= "WT_USR_T0934_48";//查询动作

        /// <summary>
        /// 根据时间和模糊查询查询相关单据
        /// </summary>
        /// <param name="Keyword"></param>
        /// <param name="begintime"></param>
        /// <param name="endtime"></param>
        /// <param name="timeType"></param>
        /// <returns></returns>
        public System.Data.DataSet SelectListByTimeAndText(string Keyword, string begintime, string endtime, string timeType)
        {
            System.Data.DataSet retDs = null;
            WFPUSER_T0501ServerDAL WFPUSER_T0501DAL = new WFPUSER_T0501ServerDAL();
            // All four strings are forwarded without trimming or parsing, so the times and
            // timeType must already be in the form the DAL expects.
            retDs = WFPUSER_T0501DAL.SelectListByTimeAndText(this.WorkTableName1, Keyword, begintime, endtime, timeType);

            // Err is replaced on each call, so read it right after this one.
            this.Err = WFPUSER_T0501DAL.err;
            return retDs;
        }


    }

}
