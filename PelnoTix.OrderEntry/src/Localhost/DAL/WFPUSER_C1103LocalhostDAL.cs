/*
 * Reads customer rows from local SQLite tables for member lookup and customer pick lists. The
 * queries left-join the level table C0110 on 客户等级 to add the level name and code, and the two list
 * methods order by objid descending and stop after the caller's Number rows. In the list methods
 * the search text is wrapped in % and bound as @fielder for LIKE matching across card number,
 * receiver, category, phone, buyer ID and address. Which customers are visible depends on the
 * method: the login's dealer or the login account's categories.
 */
using System;
using System.Text;
using PelnoTix.MODEL;
using System.Data;
using System.Data.SQLite;

namespace PelnoTix.Localhost.DAL
{
    public class WFPUSER_C1103LocalhostDAL : TALVENO.Localhost.DAL.WFPUSER_C1103LocalhostDAL
    {
        /// <summary>
        /// 根据会员卡号会员信息
        /// </summary>
        /// <param name="_memberNum"></param>
        /// <returns></returns>
        public DataTable SelectListByMemberNum(string _memberNum)
        {
            // Stays null unless the table check passes, so callers get null when any of the three
            // tables is missing or the count query returns null.
            DataTable dt = null;
            // Counts how many of the three table names exist in sqlite_master; a count of 3 means
            // all of them are present.
            string strSql1 = string.Format("SELECT COUNT(*) FROM sqlite_master where type='table' and (name='{0}' or name='{1}' or name='{2}')", "WFPUSER_C1103", "WFPUSER_C0110", "WFPUSER_C0101");
            DataTable dt1 = this.ExecuteDataTable(strSql1, null);
            if (dt1!=null)//判断客户类别表,客户等级表以及客户等级表是否创建
            {
                if (dt1.Rows.Count > 0)
                {
                    int rowscount = 0;
                    int.TryParse(dt1.Rows[0][0].ToString(), out rowscount);
                    if (rowscount >= 3)//表都已经创建
                    {
                        // Matches the argument against 客户编码, not 会员卡号, and left-joins C0110 and
                        // C0101 so a customer with no matching level or category still appears,
                        // with empty names.
                        strSql1 = "select  会员卡号,密码,客户收货人,c.objjc 客户类别,b.objjc 客户等级,手机,联系电话,省,市,县区,收货地址, 客户编码,客户名称, 积分, 预付款余额, 邮编,买家ID,所属经销商,c.objname 客户类别编号,b.objname 客户等级编号 FROM WFPUSER_C1103 a left join WFPUSER_C0110 b   on a.客户等级=b.objname left join WFPUSER_C0101 c on a.客户类别=c.objname where 客户编码 = @memberNum";
                        dt = new DataTable();
                        // A null argument is bound as an empty string.
                        dt = this.ExecuteDataTable(strSql1, new SQLiteParameter[] { new SQLiteParameter("@memberNum", _memberNum ?? "") });
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// 查询客户信息表
        /// </summary>
        /// <returns></returns>
        public DataTable SelectCustomerInfoTop(string fielder, int Number, string LoginUser)
        {
            DataTable dt;
            string mystrSQL = "";
            SQLiteParameter[] parameters = null;

            System.Text.StringBuilder sb = new StringBuilder();
            // A login that contains any of the four markers, ignoring case, sees all customers;
            // for example "Shop_EDB_A1" lowers to "shop_edb_a1", which contains "edb_a". Other
            // logins see only rows whose 所属经销商 equals the login, ignoring case. LoginUser and
            // fielder must be non-null, because both are dereferenced.
            if (LoginUser.ToLower().Contains("edb_a") || LoginUser.ToLower().Contains("ecj_a")
                     || LoginUser.ToLower().Contains("edb_b") || LoginUser.ToLower().Contains("ecj_b"))
            {
                if (fielder.Equals(""))
                {
                    sb.AppendLine("select 客户编码,会员卡号,密码,客户收货人,b.objjc 客户等级,手机,");
                    sb.AppendLine(" 联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,");
                    sb.AppendLine(" b.objname 客户等级编号,积分,a.objid objid,预付款余额 FROM WFPUSER_C1103 a ");
                    sb.AppendLine(" left join WFPUSER_C0110 b  on a.客户等级=b.objname ");
                    sb.AppendLine("order by objid desc ");
                    // Number is formatted into the SQL text rather than bound, and with no search
                    // text no parameters are passed.
                    sb.AppendLine(string.Format(" Limit {0} offset 0", Number));
                }
                else
                {
                    sb.AppendLine("select distinct 客户编码,会员卡号,密码,客户收货人,b.objjc 客户等级,");
                    sb.AppendLine(" 手机,联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,");
                    sb.AppendLine(" b.objname 客户等级编号,积分,a.objid objid,预付款余额 FROM WFPUSER_C1103 a ");
                    sb.AppendLine(" left join WFPUSER_C0110 b  on a.客户等级=b.objname ");
                    sb.AppendLine(" where 会员卡号 like @fielder");
                    sb.AppendLine(" or 客户收货人 like @fielder or 客户类别 like @fielder");
                    sb.AppendLine(" or 手机 like @fielder or 买家ID like @fielder");
                    sb.AppendLine(string.Format(" or 收货地址 like @fielder order by objid desc Limit {0} offset 0", Number));
                    // The surrounding % makes each LIKE a substring match: "138" is bound as
                    // "%138%".
                    parameters = new SQLiteParameter[] { new SQLiteParameter("@fielder", "%" + fielder + "%") };
                }
            }
            else
            {
                if (fielder.Equals(""))
                {
                    sb.AppendLine("select  客户编码,会员卡号,密码,客户收货人,b.objjc 客户等级,手机,"); 
                    sb.AppendLine(" 联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,");
                    sb.AppendLine(" b.objname 客户等级编号,积分,a.objid objid,预付款余额 FROM WFPUSER_C1103 a ");
                    sb.AppendLine(" left join WFPUSER_C0110 b  on a.客户等级=b.objname ");
                    sb.AppendLine(string.Format(" where Lower(a.所属经销商)=@loginUser order by objid desc  Limit {0} offset 0", Number));
                    parameters = new SQLiteParameter[] { new SQLiteParameter("@loginUser", LoginUser.ToLower()) };
                }
                else
                {
                    sb.AppendLine("select distinct 客户编码,会员卡号,密码,客户收货人,b.objjc 客户等级,手机,");
                    sb.AppendLine(" 联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,");
                    sb.AppendLine(" b.objname 客户等级编号,积分,a.objid objid,预付款余额 FROM WFPUSER_C1103 a ");
                    sb.AppendLine(" left join WFPUSER_C0110 b  on a.客户等级=b.objname ");
                    sb.AppendLine(" where (Lower(a.所属经销商)=@loginUser) ");
                    // The OR group is closed in parentheses on the last line, so the dealer filter
                    // applies to every search column.
                    sb.AppendLine(" and (会员卡号 like @fielder or 客户收货人 like @fielder");
                    sb.AppendLine(" or 客户类别 like @fielder or 手机 like @fielder");
                    sb.AppendLine(" or 买家ID like @fielder or 收货地址 like @fielder");
                    sb.AppendLine(string.Format(") order by objid desc Limit {0} offset 0", Number));
                    parameters = new SQLiteParameter[] {
                        new SQLiteParameter("@loginUser", LoginUser.ToLower()),
                        new SQLiteParameter("@fielder", "%" + fielder + "%") };
                }
            }
            mystrSQL = sb.ToString();
            dt = this.ExecuteDataTable(mystrSQL, parameters);
            return dt;
        }

        /// <summary>
        /// 查询客户信息表(登录用户)
        /// </summary>
        /// <returns></returns>
        public DataTable SelectCustomerInfoTopByUser(string fielder, int Number, string LoginUser)
        {
            DataTable dt;
            string mystrSQL = "";
            SQLiteParameter[] parameters = null;

            System.Text.StringBuilder sb = new StringBuilder();
            if (fielder.Equals(""))
            {
                // distinct removes duplicates when several C0102 rows for the same account match
                // one customer.
                sb.AppendLine("select distinct 客户编码,会员卡号,密码,客户收货人,");
                sb.AppendLine(" b.objjc 客户等级,手机,联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,");
                sb.AppendLine(" b.objname 客户等级编号,积分,a.objid objid,预付款余额 FROM WFPUSER_C1103 a ");
                // Joins each customer to the login's account rows whose 分类编号 is a whole item of
                // the comma-separated 客户类别. For "A1,B2" and code "B2", ",A1,B2," with ",B2,"
                // replaced by "," becomes ",A1,", which differs, so the row matches. For code "B",
                // ",B," is not found, the text is unchanged and the row is dropped.
                sb.AppendLine(" join WFPUSER_C0102 d on LOWER(d.账号)=@loginUser and replace(','||a.客户类别||',',','||d.分类编号||',',',')<>','||a.客户类别||',' ");
                sb.AppendLine(" left join WFPUSER_C0110 b  on a.客户等级=b.objname ");
                sb.AppendLine(string.Format(" order by objid desc  Limit {0} offset 0", Number));
                parameters = new SQLiteParameter[] { new SQLiteParameter("@loginUser", LoginUser.ToLower()) };
            }
            else
            {
                sb.AppendLine("select distinct 客户编码,会员卡号,密码,客户收货人,b.objjc 客户等级,手机,");
                sb.AppendLine(" 联系电话,省,市,县区,收货地址,邮编,买家ID,所属经销商,");
                sb.AppendLine(" b.objname 客户等级编号,积分,a.objid objid,预付款余额 FROM WFPUSER_C1103 a ");
                // Unlike the empty-search branch, here the account is compared exactly as passed,
                // without lowering either side.
                sb.AppendLine(" join WFPUSER_C0102 d on d.账号=@loginUser and  replace(','||a.客户类别||',',','||d.分类编号||',',',')<>','||a.客户类别||',' ");
                sb.AppendLine(" left join WFPUSER_C0110 b  on a.客户等级=b.objname ");
                // These ORs filter rows that are already joined, so the account-category
                // restriction still applies to every result.
                sb.AppendLine(" where 会员卡号 like @fielder or 客户收货人 like @fielder or 客户类别 like @fielder or 手机 like @fielder");
                sb.AppendLine(" or 买家ID like @fielder or 收货地址 like @fielder");
                sb.AppendLine(string.Format(" order by objid desc Limit {0} offset 0", Number));
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@loginUser", LoginUser),
                    new SQLiteParameter("@fielder", "%" + fielder + "%") };
            }

            mystrSQL = sb.ToString();
            dt = this.ExecuteDataTable(mystrSQL, parameters);
            return dt;
        }
    }
}
