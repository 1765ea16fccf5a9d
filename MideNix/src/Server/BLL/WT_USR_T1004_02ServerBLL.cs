/*
 * Business layer over WT_USR_T1004_02ServerDAL: each public method builds a fresh DAL, runs one
 * lookup through it and hands back the resulting set or table. The DAL's error text is copied into
 * err, which callers read through Err right after the call it belongs to. myst2 holds the last set
 * returned by SelectAuthority. The four table-returning methods share one rule: a null or row-less
 * table becomes null for the caller.
 */
namespace MideNix.Server.BLL
{
    using System;
    using System.Data;
    using MideNix.Server.DAL;

    public class WT_USR_T1004_02ServerBLL
    {
        private string err = "";
        private DataSet myst2 = new DataSet();

        public string Err
        {
            get
            {
                return this.err;
            }
            set
            {
                if (this.err != value)
                {
                    this.err = value;
                }
            }
        }

        public DataSet SelectAuthority()
        {
            WT_USR_T1004_02ServerDAL _dal = new WT_USR_T1004_02ServerDAL();
            this.myst2 = _dal.SelectAuthority();
            this.err = _dal.err;
            return this.myst2;
        }

        public DataTable InsertWT_USR_T1004_08(string delivNum, string packer)
        {
            WT_USR_T1004_02ServerDAL hDal = new WT_USR_T1004_02ServerDAL();
            DataTable dtPacker = hDal.InsertWT_USR_T1004_08(delivNum, packer);

            // This returns before err is copied, so on a null table or zero rows Err still holds
            // whatever text an earlier call left there.
            if (dtPacker == null || dtPacker.Rows.Count < 1)
                return null;

            this.err = hDal.err;
           return dtPacker;
        }

        public DataTable InsertWT_USR_T1004_02(string delivNum, string packer)
        {
            WT_USR_T1004_02ServerDAL hDal = new WT_USR_T1004_02ServerDAL();
            DataTable dtPacker = hDal.InsertWT_USR_T1004_02(delivNum, packer);

            if (dtPacker == null || dtPacker.Rows.Count < 1)
            {
                return null;
            }
            this.err = hDal.err;
            return dtPacker;
        }

        public DataTable SelectWT_USR_T1004(string QueryNum, string Stardate, string endDate, string phName, string Qtype, string beizhu)
        {
            WT_USR_T1004_02ServerDAL hDal = new WT_USR_T1004_02ServerDAL();
            DataTable dtPacker = hDal.SelectWT_USR_T1004(QueryNum, Stardate, endDate, phName, Qtype, beizhu);

            // A table with zero rows is treated like no result at all, so the caller gets null
            // rather than an empty table.
            if (dtPacker == null || dtPacker.Rows.Count < 1)
                return null;

            this.err = hDal.err;
            return dtPacker;
        }

        public DataTable selectWT_USR_T1004_06(string secNum)
        {
            WT_USR_T1004_02ServerDAL hDal = new WT_USR_T1004_02ServerDAL();
            DataTable dtPacker = hDal.selectWT_USR_T1004_06(secNum);

            if (dtPacker == null || dtPacker.Rows.Count < 1)
                return null;
            this.err = hDal.err;
            return dtPacker;
        }
    }
}
