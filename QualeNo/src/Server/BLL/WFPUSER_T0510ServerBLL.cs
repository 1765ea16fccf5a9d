/*
 * Reads sender configuration through WFPUSER_T0510ServerDAL, using the dictionary constant the
 * caller passes as objname, then copies the DAL's error text into Err.
 */
using System.Data;
using System.Data.SqlClient;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    public class WFPUSER_T0510ServerBLL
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
        /// <summary>
        /// 查询配置项[寄件方]
        /// </summary>
        /// <param name="objname">字典常量</param>
        /// <returns></returns>
        public System.Data.DataSet SelectCompanyInfo(string objname)
        {
            WFPUSER_T0510ServerDAL WFPUSER_T0510DAL = new WFPUSER_T0510ServerDAL();
            // objname is passed as is, and no work-table name is added here.
            System.Data.DataSet ds =  WFPUSER_T0510DAL.SelectCompanyInfo(objname);

            this.Err = WFPUSER_T0510DAL.err;
            return ds;
        }
    }

}
