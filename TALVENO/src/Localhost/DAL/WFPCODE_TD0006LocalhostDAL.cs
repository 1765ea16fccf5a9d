using System.Data;
using System.Data.SQLite;
using TALVENO.Helper;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 物流公司(WFPCODE_TD0006)及快递用户权限(WFPUSER_T1113)
    /// </summary>
    public class WFPCODE_TD0006LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataTable SelectLogisticsList()
        {
            return ExecuteDataTable("SELECT Objname, objjc FROM WFPCODE_TD0006 ORDER BY Objname");
        }

        /// <summary>
        /// 用户有权限的物流公司
        /// </summary>
        public DataTable SelectLogisticsListByUserName(string _userName)
        {
            string sql = "SELECT DISTINCT a.Objname, a.objjc FROM WFPCODE_TD0006 a JOIN WFPUSER_T1113 b ON a.Objname=b.AD0006 WHERE LOWER(b.TC0011)=@user ORDER BY a.Objname";
            return ExecuteDataTable(sql, new SQLiteParameter("@user", (_userName ?? "").ToLower()));
        }

        /// <summary>
        /// 登录用户有权限的物流公司
        /// </summary>
        public DataTable SelectDistributorsLogisticsList()
        {
            return SelectLogisticsListByUserName(ZendazoPublic.GetLoginUser());
        }
    }
}
