using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 仓库(WFPUSER_T0401)及操作员仓库(WFPUSER_T1104)、分销商仓库(WFPUSER_T0110)对照
    /// </summary>
    public class WFPUSER_T0401LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        private const string Columns = "w.AC0016 仓库编号, w.AC0017 仓库名称, w.ED1000 仓库省市编号, w.objid";

        /// <summary>
        /// 操作员有权限的仓库
        /// </summary>
        public DataTable SelectStaffWarehouseRight(string user)
        {
            string sql = "SELECT " + Columns + " FROM WFPUSER_T0401 w JOIN WFPUSER_T1104 b ON w.AC0016=b.AC0016 WHERE LOWER(b.TC0011)=@user ORDER BY w.AC0016";
            return ExecuteDataTable(sql, new SQLiteParameter("@user", user.ToLower()));
        }

        /// <summary>
        /// 分销商(登录账号)对应的仓库
        /// </summary>
        public DataTable SelectWarehouseRight(string user)
        {
            string sql = "SELECT " + Columns + " FROM WFPUSER_T0401 w JOIN WFPUSER_T0110 c ON w.AC0016=c.AC0016 JOIN WFPUSER_T0102 d ON c.EC0139=d.EC0139 WHERE LOWER(d.AC0001)=@user ORDER BY w.AC0016";
            return ExecuteDataTable(sql, new SQLiteParameter("@user", user.ToLower()));
        }
    }
}
