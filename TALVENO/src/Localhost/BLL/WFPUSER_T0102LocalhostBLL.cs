/*
 * Picks a distributor-rights query from the login user name and maps the resulting rows into
 * WFPUSER_T0102Model objects.
 */
using System;
using System.Collections.Generic;
using TALVENO.Localhost.DAL;
using System.Data;
using TALVENO.MODEL;
using TALVENO.Helper;

namespace TALVENO.Localhost.BLL
{
    public class WFPUSER_T0102LocalhostBLL
    {
        //数据层
        private WFPUSER_T0102LocalhostDAL Dal = new WFPUSER_T0102LocalhostDAL();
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
        /// 返回经销商信息表权限表(操作员)
        /// </summary>
        /// <returns></returns>
        public DataTable SelectOperatorDistributorInfo()
        {
            DataTable dt = new DataTable();
            // The name test uses IndexOf, which is case-sensitive. The first group is checked
            // before edb_c/ecj_c, so a name containing both edb_a and edb_c takes this branch,
            // while "edb_c01" goes to SelectDistributorRight.
            if (EdbPublic.GetLoginUser().IndexOf("edb_a") >= 0 || EdbPublic.GetLoginUser().IndexOf("edb_b") >= 0
                || EdbPublic.GetLoginUser().IndexOf("ecj_a") >= 0 || EdbPublic.GetLoginUser().IndexOf("ecj_b") >= 0)//查询管理员权限
            {
                dt = Dal.SelectStaffDistributorRight(EdbPublic.GetLoginUser());
            }
            else if(EdbPublic.GetLoginUser().IndexOf("edb_c") >= 0||EdbPublic.GetLoginUser().IndexOf("ecj_c") >= 0)
            {
                dt = Dal.SelectDistributorRight(EdbPublic.GetLoginUser());
            }
            // A user that matches neither group gets an empty table with no columns.
            return dt;
        }
        public List<WFPUSER_T0102Model> SelectOperatorDistributorInfoModel()
        {
            List<WFPUSER_T0102Model> modlist = new List<WFPUSER_T0102Model>() ;
            DataTable dt=SelectOperatorDistributorInfo();
            // Rows are mapped only when the data layer reports no error, and each row must have
            // all eight named columns.
            if (string.IsNullOrEmpty(Dal.err))
            {
                foreach (DataRow row in dt.Rows)
                {
                    WFPUSER_T0102Model mod = new WFPUSER_T0102Model();                   
                    mod.EC0139 = row["分销商编码"].ToString();
                    mod.EC0150 = row["分销商姓名"].ToString();
                    mod.AC0001 = row["分销商名称"].ToString();
                    mod.AD0552 = row["分销商类别"].ToString();
                    mod.AD0501 = row["分销商级别"].ToString();
                    mod.EC0514 = row["手机"].ToString();
                    // DBNull in 积分 or rowver makes these conversions throw.
                    mod.AM0001 = Convert.ToDecimal(row["积分"]);
                    mod.rowver = Convert.ToInt64(row["rowver"]);
                    modlist.Add(mod);
                }
            }
            return modlist;
        }
    }
}
