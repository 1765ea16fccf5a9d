/*
 * Fetches the print log through WFPUSER_T1486ServerDAL and returns only the second table of the
 * reply.
 */
using System.Data;
using System.Data.SqlClient;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    public class WFPUSER_T1486ServerBLL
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

        private string WorkTableName = "WT_USR_T0934_30";

        /// <summary>
        /// 获取打印日志
        /// </summary>
        /// <param name="topcount"></param>
        /// <returns></returns>
        public System.Data.DataTable SelectPrintLog(string topcount)
        {
            WFPUSER_T1486ServerDAL WFPUSER_T1486DAL = new WFPUSER_T1486ServerDAL();
            // topcount stays a string and is forwarded unchanged.
            System.Data.DataSet ds = WFPUSER_T1486DAL.SelectPrintLog(this.WorkTableName, topcount);
            System.Data.DataTable dt = null;
            // Example: a reply with tables 0 and 1 returns table 1, while a null reply or one with
            // only table 0 returns null. Err is set either way.
            if (ds != null && ds.Tables.Count > 1)
                dt = ds.Tables[1];
            this.Err = WFPUSER_T1486DAL.err;
            return dt;

        }


    }

}
