/*
 * Reads header data for the POS order screen and the lists of shops and logistics companies open
 * to a login. The order-header queries take the latest WFPUSER_T0401 row with AB0007 'False',
 * ordered by descending TI0025, and echo the operator name back as a column. For admin logins they
 * are unrestricted; for distributor logins they only consider warehouses tied to the user in
 * WFPUSER_T1104. The list queries join a master table to a per-user link table and keep enabled
 * entries.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;

namespace PelnoTix.Localhost.DAL
{
    public class WFPUSER_T0401LocalhostDAL:TALVENO.Localhost.DAL.WFPUSER_T0401LocalhostDAL
    {
        /// <summary>
        /// 获取Pos单据界面数据
        /// </summary>
        /// <param name="user">操作者</param>
        /// <returns>Pos单据界面数据</returns>
        public DataTable GetEdb_PosPanel(string user)
        {
            DataTable dt = new DataTable();
            String strTime = DateTime.Now.ToString();
            String strSQL = null;

            // The role comes from the login name: "edb_a" is tested first, so a name containing
            // both markers takes the admin branch. The customer and points columns are empty
            // placeholders, and 时间 is the current local time formatted by DateTime.ToString under
            // the current culture.
            if (user.IndexOf("edb_a") >= 0)//admin
            {
                strSQL = " SELECT  A.TI0025,A.AC0017 AS [下单库房],A.AC0016 AS [仓库编号], '' AS [客户编码],'' AS [客户名称],'' AS [客户级别],'' AS [历史积分],'' AS [本次积分], '' AS [消耗积分],'' AS [预付款余额], @user AS [操作人员],@time as [时间] FROM WFPUSER_T0401 A  WHERE A.AB0007='False' ORDER BY A.TI0025 DESC limit 1 ";
            }
            else if (user.IndexOf("edb_b") >= 0)//分销商
            {
                // Only orders whose warehouse is linked to this user through WFPUSER_T1104.TC0011
                // count, compared with the name exactly as passed.
                strSQL = " SELECT  A.TI0025,A.AC0017 AS [下单库房],A.AC0016 AS [仓库编号], '' AS [客户编码],'' AS [客户名称],'' AS [客户级别],'' AS [历史积分],'' AS [本次积分], '' AS [消耗积分],'' AS [预付款余额], @user AS [操作人员],@time as [时间] FROM WFPUSER_T0401 A  JOIN WFPUSER_T1104 B ON A.AC0016=B.AC0016 AND A.AB0007='False'  WHERE B.TC0011=@user ORDER BY A.TI0025 DESC limit 1 ";
            }
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@user", user),
                new SQLiteParameter("@time", strTime)
            };
                try
            {   
                dt= this.ExecuteDataTable(strSQL, parameters);
            }
            catch(Exception ex)
            {
                throw ex;
            }
                return dt;
        }
        /// <summary>
        /// 获取最后一行产品销售单据主表-状态为未审核Admin
        /// </summary>
        /// <param name="_loginUser">操作员</param>
        /// <returns>datatable对象</returns>
        public DataTable GetEdb_aInfo(string _loginUser)
        {
            // The user name is only echoed as 操作人员 and does not filter the rows; the warehouse
            // ED1000 value is also returned.
            string strsql = "SELECT a.ac0017 AS [下单库房],a.AC0016 AS [仓库编号],a.ED1000 [仓库省市编号],@loginUser AS [操作人员] FROM WFPUSER_T0401 A  WHERE A.AB0007='False'  ORDER BY TI0025 DESC limit 1 ";
            DataTable dt=new DataTable();
            dt=this.ExecuteDataTable(strsql, new SQLiteParameter[] { new SQLiteParameter("@loginUser", _loginUser) });
            return dt;
        }
        /// <summary>
        /// 获取最后一行产品销售单据主表-状态为未审核Distributor
        /// </summary>
        /// <param name="_loginUser">操作员</param>
        /// <returns>datatable对象</returns>
        public DataTable GetEdb_bInfo(string _loginUser)
        {
            string strsql = " SELECT  A.TI0025,A.AC0017 AS [下单库房],A.AC0016 AS [仓库编号],a.ED1000 AS [仓库省市编号], @loginUser AS [操作人员]  FROM WFPUSER_T0401 A  JOIN WFPUSER_T1104 B ON A.AC0016=B.AC0016 AND A.AB0007='False'  WHERE B.TC0011=@loginUser ORDER BY A.TI0025 DESC limit 1 ";
            DataTable dt = new DataTable();
            dt = this.ExecuteDataTable(strsql, new SQLiteParameter[] { new SQLiteParameter("@loginUser", _loginUser) });
            return dt;
        }

        /// <summary>
        /// 执行SQL语句，返回DataTable
        /// </summary>
        /// <param name="loginuser">登录用户</param>
        /// <returns>查询结果(DataTable)</returns>
        public DataTable SelectShopInfo(string loginuser)
        {
            DataTable dt;
            // Lists enabled shops linked to the user in WFPUSER_T1109. The stored TC0011 is
            // trimmed and lowercased, but the argument is only lowercased, so it must be non-null
            // and free of surrounding spaces to match. distinct drops repeats when one shop is
            // linked more than once.
            string sql = "select distinct 店铺编号 objname,店铺名称 objjc from WFPUSER_T0527 a "+
                         " join WFPUSER_T1109 b  on a.店铺编号=b.tc0027 "+
                         "  and trim(LOWER(b.TC0011))=@loginuser where a.是否启用='True'";
            dt = this.ExecuteDataTable(sql, new SQLiteParameter[] { new SQLiteParameter("@loginuser", loginuser.ToLower()) });
            return dt;
        }
        /// <summary>
        /// 执行SQL语句，返回DataTable
        /// </summary>
        /// <param name="loginuser">登录用户</param>
        /// <returns>查询结果(DataTable)</returns>
        public DataTable SelectLogisticsList(string loginuser)
        {
            DataTable dt;
            // Lists enabled logistics companies linked to the user through wfpuser_T1113.ad0006,
            // using the same pattern.
            string sql = "select distinct 物流公司编号 objname,物流公司名称 objjc from WFPCODE_TD0006 a " +
                         " join wfpuser_T1113 b  on a.物流公司编号=b.ad0006 "+
                         "  and trim(LOWER(b.TC0011))=@loginuser where 是否启用='True'";
            dt = this.ExecuteDataTable(sql, new SQLiteParameter[] { new SQLiteParameter("@loginuser", loginuser.ToLower()) });
            return dt;
        }
        public DataTable SelectLogisticsListByUserName(string loginuser)
        {
            DataTable dt;
            // Runs the same query as SelectLogisticsList and returns the same rows for the same
            // argument.
            string sql = "select distinct 物流公司编号 objname,物流公司名称 objjc from WFPCODE_TD0006 a " +
                         " join wfpuser_T1113 b  on a.物流公司编号=b.ad0006 " +
                         "  and trim(LOWER(b.TC0011))=@loginuser where 是否启用='True'";
            dt = this.ExecuteDataTable(sql, new SQLiteParameter[] { new SQLiteParameter("@loginuser", loginuser.ToLower()) });
            return dt;
        }
        public DataTable SelectDistributorsLogisticsList(string loginuser)
        {
            DataTable dt;
            // Runs the same query as SelectLogisticsList and returns the same rows for the same
            // argument.
            string sql = "select distinct 物流公司编号 objname,物流公司名称 objjc from WFPCODE_TD0006 a " +
                         " join wfpuser_T1113 b  on a.物流公司编号=b.ad0006 " +
                         "  and trim(LOWER(b.TC0011))=@loginuser where 是否启用='True'";
            dt = this.ExecuteDataTable(sql, new SQLiteParameter[] { new SQLiteParameter("@loginuser", loginuser.ToLower()) });
            return dt;
        }
    }
}
