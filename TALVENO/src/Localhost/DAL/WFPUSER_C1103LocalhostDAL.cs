using System.Data;
using System.Data.SQLite;
using TALVENO.Helper;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 客户(WFPUSER_C1103),客户等级(WFPUSER_C0110),客户分类用户权限(WFPUSER_C0102)
    /// </summary>
    public class WFPUSER_C1103LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        private const string Columns = "客户编码,会员卡号,密码,客户收货人,b.objjc 客户等级,手机,联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,b.objname 客户等级编号,积分,a.objid objid,预付款余额";
        private const string Search = "(会员卡号 like @fielder or 客户收货人 like @fielder or 客户类别 like @fielder or 手机 like @fielder or 买家ID like @fielder or 收货地址 like @fielder)";

        /// <summary>
        /// 客户列表:管理员看全部,分销商看所属于自己的;fielder为空时取最新的number条
        /// </summary>
        public DataTable SelectCustomerInfoTop(string fielder, int number)
        {
            string user = ZendazoPublic.GetLoginUser().ToLower();
            bool admin = user.Contains("edb_a") || user.Contains("ecj_a") || user.Contains("edb_b") || user.Contains("ecj_b");
            string sql = "SELECT DISTINCT " + Columns + " FROM WFPUSER_C1103 a LEFT JOIN WFPUSER_C0110 b ON a.客户等级=b.objname WHERE 1=1";
            if (!admin)
            {
                sql += " AND LOWER(a.所属经销商)=@loginUser";
            }
            if (fielder != "")
            {
                sql += " AND " + Search;
            }
            sql += " ORDER BY objid DESC LIMIT " + number + " OFFSET 0";
            return ExecuteDataTable(sql, new SQLiteParameter("@loginUser", user), new SQLiteParameter("@fielder", "%" + fielder + "%"));
        }

        /// <summary>
        /// 登录用户有权限的客户分类中的客户
        /// </summary>
        public DataTable SelectCustomerInfoTopByUser(string fielder, int number)
        {
            string sql = "SELECT DISTINCT " + Columns + " FROM WFPUSER_C1103 a"
                + " JOIN WFPUSER_C0102 d ON LOWER(d.账号)=@loginUser AND replace(','||a.客户类别||',',','||d.分类编号||',',',')<>','||a.客户类别||','"
                + " LEFT JOIN WFPUSER_C0110 b ON a.客户等级=b.objname";
            if (fielder != "")
            {
                sql += " WHERE " + Search;
            }
            sql += " ORDER BY objid DESC LIMIT " + number + " OFFSET 0";
            return ExecuteDataTable(sql, new SQLiteParameter("@loginUser", ZendazoPublic.GetLoginUser().ToLower()), new SQLiteParameter("@fielder", "%" + fielder + "%"));
        }

        /// <summary>
        /// 登录用户的查看客户权限(objjc为"1"表示按客户分类权限查看)
        /// </summary>
        public DataTable SelectIsDisplayCustomersByUser()
        {
            return ExecuteDataTable("SELECT DISTINCT objjc FROM WFPUSER_C0102 WHERE LOWER(账号)=@loginUser",
                new SQLiteParameter("@loginUser", ZendazoPublic.GetLoginUser().ToLower()));
        }
    }
}
