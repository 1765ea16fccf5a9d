/*
 * Fetches the invoice-type table through a data-layer object created for each call and keeps that
 * object's error text.
 */
using TALVENO.Localhost.DAL;
using System.Data;

namespace TALVENO.Localhost.BLL
{
    public class WFPCODE_TD0601LocalhostBLL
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
        /// 返回结算单发票类型列表
        /// </summary>
        /// <returns></returns>
        public DataTable SelectInvoiceType()
        {
            DataTable dt = new DataTable();
            WFPCODE_TD0601LocalhostDAL Dal = new WFPCODE_TD0601LocalhostDAL();
            dt = Dal.SelectInvoiceType();
            // The data layer's err is copied after each call, so Err reflects only the latest
            // SelectInvoiceType.
            err = Dal.err;
            return dt;
        }
    }
}
