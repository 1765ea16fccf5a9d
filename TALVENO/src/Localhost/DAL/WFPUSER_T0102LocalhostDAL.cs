using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 分销商(WFPUSER_T0102)及员工分销商权限(WFPUSER_T0114)
    /// </summary>
    public class WFPUSER_T0102LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        private const string Columns = "a.EC0139 分销商编码, a.EC0150 分销商姓名, a.AC0001 分销商名称, a.AD0552 分销商类别, a.AD0501 分销商级别, a.EC0514 手机, a.AM0001 积分, a.rowver";

        /// <summary>
        /// 员工有权限的分销商
        /// </summary>
        public DataTable SelectStaffDistributorRight(string user)
        {
            string sql = "SELECT DISTINCT " + Columns + " FROM WFPUSER_T0102 a JOIN WFPUSER_T0114 b ON a.EC0139=b.EC0139 WHERE LOWER(b.TC0011)=@user ORDER BY a.EC0139";
            return ExecuteDataTable(sql, new SQLiteParameter("@user", user.ToLower()));
        }

        /// <summary>
        /// 分销商本身
        /// </summary>
        public DataTable SelectDistributorRight(string user)
        {
            string sql = "SELECT " + Columns + " FROM WFPUSER_T0102 a WHERE LOWER(a.AC0001)=@user";
            return ExecuteDataTable(sql, new SQLiteParameter("@user", user.ToLower()));
        }
    }
}
