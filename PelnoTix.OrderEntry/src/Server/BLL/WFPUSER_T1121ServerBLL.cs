using System.Data;
using PelnoTix.Server.DAL;

namespace PelnoTix.Server.BLL
{
    /// <summary>
    /// Table:WFPUSER_T1121 省市区    数据访问对象:WFPUSER_T1121ServerDAL
    /// </summary>
    public class WFPUSER_T1121ServerBLL
    {
        private string err = "";
        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                    return;
                err = value;
            }
        }

        /// <summary>
        /// 下级行政区划(Tables[1]:objid,objjc);上级编号"0"为省
        /// </summary>
        public DataSet SelectProvinceInfo(string parentId)
        {
            WFPUSER_T1121ServerDAL dal = new WFPUSER_T1121ServerDAL();
            DataSet ds = dal.SelectProvinceInfo(parentId);
            Err = dal.err;
            return ds;
        }
    }
}
