using System.Data;
using System.Data.SQLite;
using TALVENO.MODEL;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 本地订单明细(WFPUSER_T0408)数据访问基类,持有当前订单实体
    /// </summary>
    public class WFPUSER_T0408LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        protected WFPUSER_T0404Model modelt0404 = new WFPUSER_T0404Model();

        public WFPUSER_T0408LocalhostDAL()
        {
        }

        public WFPUSER_T0408LocalhostDAL(WFPUSER_T0404Model modelt0404)
        {
            this.modelt0404 = modelt0404;
        }

        /// <summary>
        /// 产品在仓库的库存:实物库存、台账库存、可销库存
        /// </summary>
        public DataTable SelectStock(string tc0013, string ac0016)
        {
            string sql = "SELECT ifnull(TN0014,0) 实物库存, ifnull(TN0010,0) 台账库存, ifnull(TN0010,0)-ifnull(AI0018,0)-ifnull(TI0085,0) 可销库存 FROM WFPUSER_T0310 WHERE TC0013=@tc0013 AND trim(AC0016)=@ac0016";
            return ExecuteDataTable(sql, new SQLiteParameter("@tc0013", tc0013 ?? ""), new SQLiteParameter("@ac0016", ac0016 ?? ""));
        }
    }
}
