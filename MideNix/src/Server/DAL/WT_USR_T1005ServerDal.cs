/*
 * Data-access calls inheriting parm, updata and WTSelectDataSet from DataConnectionServerDAL: each
 * method fills its parameters and then makes one WTSelectDataSet call. AddScanResult and
 * SelectkdNum pick a single table by position and return null when the set is null or too short.
 * The other methods return the whole set.
 */
using System;
using System.Data;
using TALVENO.Server.DAL;
using TALVENO.Helper;

namespace MideNix.Server.DAL
{
    class WT_USR_T1005ServerDal : DataConnectionServerDAL 
    {
        public DataSet GET_WT_USER_USR_T1007_02(string objName, DataSet ds, string currentUser)
        {
            // The caller's DataSet is placed in the inherited updata member before the query, so
            // it is already set when WTSelectDataSet runs.
            updata = ds;
            parm.Add("CurrentUser", currentUser);

            return this.WTSelectDataSet(objName);
        }


        public DataTable AddScanResult(String packer, String delivNum)
        {
            parm.Add("wfpuser", packer);
            parm.Add("WFPFilter", delivNum);

            DataSet ds = WTSelectDataSet("WT_USR_T1007_02");

            if (ds != null
                && ds.Tables.Count > 2)
            {
                return ds.Tables[2];
            }

            return null;
        }

         public DataSet SelectPackerList()
        {
            return this.WTSelectDataSet("WT_USR_T1007_06");
        }


        //验证员工工号
        public DataSet SelectAuthority()
         {
             // This uses the same name as SelectPackerList; the only difference is the WFPUSER
             // value taken from EdbPublic.loginuser.
             parm.Add("WFPUSER", EdbPublic.loginuser);

             return this.WTSelectDataSet("WT_USR_T1007_06");
         }

        public DataTable SelectkdNum(string QueryNum, string Stardate, string endDate, string phName, string Qtype, string beizhu)
        {
            //开始时间转换
            Stardate = Convert.ToDateTime(Stardate).ToString();
            //结束时间转换  
            endDate = Convert.ToDateTime(endDate).ToString("yyyy-MM-dd ") + " 23:59:59";

            parm.Add("开始时间", Stardate);
            parm.Add("结束时间", endDate);
            parm.Add("查询类型", Qtype);
            parm.Add("配货员", phName);
            parm.Add("备注", beizhu);
            parm.Add("快递单号", QueryNum);

            DataSet ds = WTSelectDataSet("WT_USR_T1007_04");

            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }

            return null;
        }
    }


}
