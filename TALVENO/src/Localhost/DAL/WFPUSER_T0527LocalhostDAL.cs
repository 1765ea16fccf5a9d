using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 店铺(WFPUSER_T0527)及店铺用户权限(WFPUSER_T1109)
    /// </summary>
    public class WFPUSER_T0527LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        /// <summary>
        /// 用户有权限的店铺
        /// </summary>
        public DataTable SelectShopInfoByUserName(string user)
        {
            string sql = "SELECT DISTINCT a.Objname, a.objjc FROM WFPUSER_T0527 a JOIN WFPUSER_T1109 b ON a.Objname=b.AD0527 WHERE LOWER(b.TC0011)=@user ORDER BY a.Objname";
            return ExecuteDataTable(sql, new SQLiteParameter("@user", (user ?? "").ToLower()));
        }
    }
}
