/*
 * Data-access methods built on DataConnectionServerDAL: each adds named values to the inherited
 * parm collection and then calls WTSelectDataSet with a fixed name, so the Add calls have to come
 * before that call. Results are read by position: InsertWT_USR_T1004_02, SelectWT_USR_T1004 and
 * selectWT_USR_T1004_06 take the second table, InsertWT_USR_T1004_08 takes the third, and
 * SelectAuthority returns the whole set. If the set is null or has too few tables, null is
 * returned.
 */
namespace MideNix.Server.DAL
{
    using System;
    using System.Data;
    using TALVENO.Helper;
    using TALVENO.Server.DAL;

    public class WT_USR_T1004_02ServerDAL : DataConnectionServerDAL
    {
        public DataSet SelectAuthority()
        {
            // The user comes from the static EdbPublic.loginuser, not from an argument.
            parm.Add("WFPUSER", EdbPublic.loginuser);

            return this.WTSelectDataSet("WT_USR_T1004_10");
        }

        public DataTable InsertWT_USR_T1004_02(string delivNum, string packer)
        {
            parm.Add("wfpuser", packer);
            parm.Add("WFPFilter", delivNum);

            DataSet ds = WTSelectDataSet("WT_USR_T1004_02");

            if (ds != null
                && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }

            return null;
        }

        public DataTable SelectWT_USR_T1004(string QueryNum, string Stardate, string endDate, string phName, string Qtype, string beizhu)
        {
            //开始时间转换
            Stardate = Convert.ToDateTime(Stardate).ToString();
            //结束时间转换  
            endDate = Convert.ToDateTime(endDate).ToString("yyyy-MM-dd ") + " 23:59:59";

            // The start date is parsed and rewritten in the current culture's default format. The
            // end date keeps only its day and gets 23:59:59 appended, so the whole last day is
            // covered. Text that cannot be parsed makes Convert.ToDateTime throw a
            // FormatException.
            parm.Add("开始时间", Stardate);
            parm.Add("结束时间", endDate);
            parm.Add("查询类型", Qtype);
            parm.Add("配货员", phName);
            parm.Add("备注", beizhu);
            parm.Add("快递单号", QueryNum);

            DataSet ds = WTSelectDataSet("WT_USR_T1004_04");

            if (ds != null
                && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }

            return null;
        }

        public DataTable InsertWT_USR_T1004_08(string delivNum, string packer)
        {
            parm.Add("wfpuser", packer);
            parm.Add("WFPFilter", delivNum);

            DataSet ds = WTSelectDataSet("WT_USR_T1004_08");
            // This needs at least three tables, so a set with only two yields null here.
            if (ds != null && ds.Tables.Count > 2)
            {
                return ds.Tables[2];
            }
            return null;
        }

        public DataTable selectWT_USR_T1004_06(string secNum)
        {
            parm.Add("二次分拣单号", secNum);
            DataSet ds = WTSelectDataSet("WT_USR_T1004_06");
            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }
            return null;
        }
    }
}
