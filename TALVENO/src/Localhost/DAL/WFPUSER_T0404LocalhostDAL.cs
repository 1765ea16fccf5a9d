using TALVENO.MODEL;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 本地订单主表(WFPUSER_T0404)数据访问基类,持有当前订单实体
    /// </summary>
    public class WFPUSER_T0404LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        protected WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();

        public WFPUSER_T0404LocalhostDAL()
        {
        }

        public WFPUSER_T0404LocalhostDAL(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
        }
    }
}
