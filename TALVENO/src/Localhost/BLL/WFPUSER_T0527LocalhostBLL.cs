using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 店铺(WFPUSER_T0527)
    /// </summary>
    public class WFPUSER_T0527LocalhostBLL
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
        /// 用户有权限的店铺(Objname,objjc)
        /// </summary>
        public DataTable SelectShopInfoByUserName(string user)
        {
            WFPUSER_T0527LocalhostDAL dal = new WFPUSER_T0527LocalhostDAL();
            DataTable dt = dal.SelectShopInfoByUserName(user);
            Err = dal.err;
            return dt;
        }
    }
}
