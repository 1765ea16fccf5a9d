using System.Data;
using PelnoTix.Localhost.DAL;

namespace PelnoTix.Localhost.BLL
{
    /// <summary>
    /// Both inherits the TALVENO DAL and holds a separate local DAL. The public methods delegate to
    /// that instance.
    /// </summary>
    public class WFPUSER_C1103LocalhostBLL : TALVENO.Localhost.DAL.WFPUSER_C1103LocalhostDAL
    {
        private WFPUSER_C1103LocalhostDAL Dal = new WFPUSER_C1103LocalhostDAL();

        /// <summary>
        /// 根据客户id返回客户基础资料
        /// </summary>
        /// <param name="_custmoerID">客户id（会员号）</param>
        /// <returns>客户信息</returns>
        public DataTable SelectCustomerInfoByCustmoerID(string _custmoerID)
        {
            return Dal.SelectListByMemberNum(_custmoerID);
        }

        /// <summary>
        /// 返回客户信息（条件）
        /// </summary>
        /// <param name="fielder">字段</param>
        /// <param name="number">条数</param>
        /// <param name="LoginUser">当前登录账户</param>
        /// <returns></returns>
        public DataTable SelectCustomerInfoTop(string fielder, int number, string LoginUser)
        {
            return Dal.SelectCustomerInfoTop(fielder, number, LoginUser);
        }

        /// <summary>
        /// 返回客户信息所创建的用户是自己的（条件）
        /// </summary>
        /// <param name="fielder">字段</param>
        /// <param name="number">条数</param>
        /// <param name="LoginUser">当前登录账户</param>
        /// <returns></returns>
        public DataTable SelectCustomerInfoTopByUser(string fielder, int number, string LoginUser)
        {
            return Dal.SelectCustomerInfoTopByUser(fielder, number, LoginUser);
        }
    }
}
