/*
 * Reads the company row through the data layer and returns its AM0043 value as a decimal.
 */
using System;
using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    public class WFPUSER_T0101LocalhostBLL
    {
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }

        /// <summary>
        /// 查询经销单位短信账户余额
        /// </summary>
        /// <returns></returns>
        public decimal SelectSMSMoney()
        {
            decimal SMSMoney = new decimal(0);
            WFPUSER_T0101LocalhostDAL Dal = new WFPUSER_T0101LocalhostDAL();
            DataTable dtresult = Dal.SelectCompanyInfo();
            // No rows leaves the result at 0; a DBNull in AM0043 makes Convert.ToDecimal throw
            // InvalidCastException.
            if (dtresult.Rows.Count > 0)
            {
                DataRow reader = dtresult.Rows[0];
                SMSMoney = Convert.ToDecimal(reader["AM0043"]);
            
            }
            return SMSMoney;
        }
    }
}
