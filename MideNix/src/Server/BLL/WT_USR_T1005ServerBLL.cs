/*
 * Business wrapper over WT_USR_T1005ServerDal: each method creates a new DAL, runs one call, and
 * copies the DAL's err into this object so callers can read it through Err afterwards. Results
 * pass through unchanged, so an empty table stays empty and err is copied even when the DAL
 * returns null.
 */
using System;
using System.Data;
using MideNix.Server.DAL;

namespace MideNix.Server.BLL
{
    class WT_USR_T1005ServerBLL
    {
        public String Err
        {
            get { return err; }
            set
            {
                if (this.err != value)
                {
                    this.err = value;
                }
            }
        }
        String err = "";
        DataSet myst2 = new DataSet();

       /// <summary>
       /// objName selects what the DAL runs, and ds and currentUser are passed along with it; the
       /// returned set goes back to the caller as the DAL gives it.
       /// </summary>
       public  DataSet SelectWT_USR_T1007_02(string objName, DataSet ds ,string currentUser)
        {
            WT_USR_T1005ServerDal dal = new WT_USR_T1005ServerDal();
            DataSet dataset = dal.GET_WT_USER_USR_T1007_02( objName, ds, currentUser);
            this.err = dal.err;
            return dataset;
        }

        public DataTable AddScanResult(String packer, String delivNum)
        {
            WT_USR_T1005ServerDal hDal = new WT_USR_T1005ServerDal();
            DataTable dtPacker = hDal.AddScanResult(packer, delivNum);

            // This goes through the Err setter, which ends in the same state as assigning err
            // directly.
            this.Err = hDal.err;
            return dtPacker;
        }

        public DataSet SelectPaceker()
        {
            WT_USR_T1005ServerDal hDal = new WT_USR_T1005ServerDal();
            this.myst2 = hDal.SelectPackerList();
            this.err = hDal.err;
            return this.myst2;
        }

        //验证员工工号
        public DataSet SelectAuthority()
        {
            WT_USR_T1005ServerDal hDal = new WT_USR_T1005ServerDal();
            this.myst2 = hDal.SelectAuthority();
            this.err = hDal.err;
            return this.myst2;
        }

        public DataTable SelectkdNum(string QueryNum, string Stardate, string endDate, string phName, string Qtype, string beizhu)
        {
            WT_USR_T1005ServerDal kdDal = new WT_USR_T1005ServerDal();
            DataTable dtPacker = kdDal.SelectkdNum(QueryNum,Stardate,endDate,phName,Qtype,beizhu);

            this.err = kdDal.err;
            return dtPacker;
        }
    }
}
