/*
 * Wraps a local T0401 DAL in a class that inherits the TALVENO T0401 BLL. The shop and logistics
 * methods pass the login user through and return the DAL's DataTable unchanged. The panel lookup
 * chooses its query from a marker in the login name.
 */
using System;
using System.Data;
using TALVENO.MODEL;

namespace PelnoTix.Localhost.BLL
{
    public class WFPUSER_T0401LocalhostBLL : TALVENO.Localhost.BLL.WFPUSER_T0401LocalhostBLL
    {
        /// <summary>
        /// Each instance gets its own DAL, used by every method except the panel lookup.
        /// </summary>
        private PelnoTix.Localhost.DAL.WFPUSER_T0401LocalhostDAL Dal = new PelnoTix.Localhost.DAL.WFPUSER_T0401LocalhostDAL();

        /// <summary>
        /// 获取该用户下的产品
        /// </summary>
        /// <param name="_loginUser"></param>
        /// <returns></returns>
        public DataTable GetZendazo_PanelInfoByLoginUser(string _loginUser)
        {
            // A fresh DAL is created here instead of the Dal field.
            PelnoTix.Localhost.DAL.WFPUSER_T0401LocalhostDAL dal = new PelnoTix.Localhost.DAL.WFPUSER_T0401LocalhostDAL();
            // Returned as is, an empty table with no columns, when the login has neither marker.
            DataTable dt = new DataTable();

            // Matching is case-sensitive, and "zendazo_a" is tested first, so a login containing
            // both markers uses the a query. A null login throws here.
            if (_loginUser.IndexOf("zendazo_a") >= 0)
            {
                dt = dal.GetEdb_aInfo(_loginUser);
            }
            else if (_loginUser.IndexOf("zendazo_b") >= 0)
            {
                dt = dal.GetEdb_bInfo(_loginUser);
            }

            return dt;
        }

        /// <summary>
        /// 查询出买家ID下拉列表
        /// </summary>
        /// <param name="loginuser">登录用户名</param>
        /// <returns></returns>
        public DataTable SelectShopInfo(string loginuser)
        {
            return Dal.SelectShopInfo(loginuser);
        }
        /// <summary>
        /// 查询物流信息
        /// </summary>
        /// <param name="loginuser"></param>
        /// <returns></returns>
        public DataTable SelectLogisticsList(string loginuser)
        {
            return Dal.SelectLogisticsList(loginuser);
        }

        public DataTable SelectLogisticsListByUserName(string loginuser)
        {
            return Dal.SelectLogisticsListByUserName(loginuser);
        }

        /// <summary>
        /// 分销商物流信息
        /// </summary>
        /// <param name="loginuser"></param>
        /// <returns></returns>
        public DataTable SelectDistributorsLogisticsList(string loginuser)
        {
            return Dal.SelectDistributorsLogisticsList(loginuser);
        }
    }
}
