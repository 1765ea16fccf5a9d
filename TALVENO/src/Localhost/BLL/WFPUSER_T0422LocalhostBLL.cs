using System;
using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 运费计算(区运费表WFPUSER_T0422)
    /// </summary>
    public class WFPUSER_T0422LocalhostBLL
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
        /// 客户运费:按收货省份所在区域的首重(公斤)、首重运费、续重运费计算;
        /// 没有快递公司、收货省份或该区域没有运费设置时为0
        /// </summary>
        /// <param name="ad0005">运费口径</param>
        /// <param name="ed1000">收货省份</param>
        /// <param name="ad0006">快递公司</param>
        /// <param name="weight">总重量</param>
        public decimal CalculateCustomerFreight(string ad0005, string ed1000, string ad0006, decimal weight)
        {
            if (string.IsNullOrEmpty(ad0006) || string.IsNullOrEmpty(ed1000))
            {
                return 0;
            }
            WFPUSER_T0422LocalhostDAL dal = new WFPUSER_T0422LocalhostDAL();
            DataTable dt = dal.SelectRegionFreight(ed1000);
            Err = dal.err;
            if (dt == null || dt.Rows.Count == 0 || !dt.Columns.Contains("首重") || !dt.Columns.Contains("首重运费") || !dt.Columns.Contains("续重运费"))
            {
                return 0;
            }
            decimal first = Convert.ToDecimal(dt.Rows[0]["首重"]);
            decimal firstFee = Convert.ToDecimal(dt.Rows[0]["首重运费"]);
            decimal extraFee = Convert.ToDecimal(dt.Rows[0]["续重运费"]);
            if (weight <= first)
            {
                return firstFee;
            }
            return firstFee + Math.Ceiling(weight - first) * extraFee;
        }
    }
}
