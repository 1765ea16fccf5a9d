/*
 * Returns the warehouse-rights table for a user, choosing the administrator or ordinary query from
 * the name.
 */
using System;
using TALVENO.Localhost.DAL;
using TALVENO.Helper;
using System.Data;

namespace TALVENO.Localhost.BLL
{
    public class WFPUSER_T0401LocalhostBLL
    {
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }
        /// <summary>
        /// 返回仓库信息表权限表(操作员)
        /// </summary>
        /// <returns></returns>
        public DataTable SelectOperatorWarehouseInfo(string user)
        {
            WFPUSER_T0401LocalhostDAL Dal = new WFPUSER_T0401LocalhostDAL();
            DataTable dt = new DataTable();
            // The name match is case-sensitive; any user outside the four administrator patterns
            // takes SelectWarehouseRight, with no empty-table fallback.
            if (user.IndexOf("edb_a") >= 0 || user.IndexOf("edb_b") >= 0 || user.IndexOf("ecj_a") >= 0 || user.IndexOf("ecj_b") >= 0)//查询管理员权限
            {
                dt = Dal.SelectStaffWarehouseRight(user);
            }
            else
            {
                dt = Dal.SelectWarehouseRight(user);
            }
            //去掉权限表中的重复的行
            MellariaHelper p = new MellariaHelper();
            // Whichever branch ran, the table then goes through SelectDistinctByField keyed on the
            // 仓库编号 column.
            dt = p.SelectDistinctByField(dt, "仓库编号");
            return dt;
        } 
    }

}
