using System.Data;
using TALVENO.Server.DAL;

namespace TALVENO.Server.BLL
{
    /// <summary>
    /// 客户(WFPUSER_C1103)服务器业务
    /// </summary>
    public class WFPUSER_C1103ServerBLL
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
        /// 从服务器查询客户(Tables[1]);byUser为"1"时只查当前用户建的客户
        /// </summary>
        public DataSet SelectCustomersInfo(string byUser, string keyWord, string top)
        {
            WFPUSER_C1103ServerDAL dal = new WFPUSER_C1103ServerDAL();
            DataSet ds = dal.SelectCustomersInfo(byUser, keyWord, top);
            Err = dal.err;
            return ds;
        }
    }
}
