/*
 * Looks up a single parameter value through the data layer and returns it as a string, falling
 * back to an empty string.
 */
using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    public class WFPCODE_TD0504LocalhostBLL
    {
        //数据层
        private  WFPCODE_TD0504LocalhostDAL Dal = new  WFPCODE_TD0504LocalhostDAL();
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
        /// 查询单个价格参数的值
        /// </summary>
        /// <param name="fiter"></param>
        /// <returns></returns>
        public string SelectParameterValue(string fiter)
        {
            string ret = "";
            DataTable dt = Dal.SelectParameterValue(fiter);
            if (string.IsNullOrEmpty(Dal.err))
            {
                // The value is returned only when the data layer reports no error and exactly one
                // row matches; zero rows or several rows both give "".
                if (dt.Rows.Count == 1)
                {
                    ret = dt.Rows[0][0].ToString();
                }
            }
            return ret;
        }
    }
}
