/*
 * Passes customer-list queries straight through to one data-layer object and returns its tables
 * unchanged.
 */
using TALVENO.Localhost.DAL;
using System.Data;

namespace TALVENO.Localhost.BLL
{
    public class WFPUSER_C1103LocalhostBLL
    {
        //数据层
        private  WFPUSER_C1103LocalhostDAL Dal = new  WFPUSER_C1103LocalhostDAL();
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
        /// 返回客户资料列表
        /// </summary>
        /// <returns></returns>
        public DataTable SelectCustomerInfoTop(string fielder,int number)
        {
            // fielder and number go to the data layer untouched; the by-user variant takes the
            // same arguments.
            return Dal.SelectCustomerInfoTop(fielder,number);
        }
        public DataTable SelectCustomerInfoTopByUser(string fielder, int number)
        {
            return Dal.SelectCustomerInfoTopByUser(fielder,number);
        }
        public DataTable SelectIsDisplayCustomersByUser()
        {
            DataTable dt = new DataTable();
            dt = Dal.SelectIsDisplayCustomersByUser();
            return dt;
        }
    }
}
