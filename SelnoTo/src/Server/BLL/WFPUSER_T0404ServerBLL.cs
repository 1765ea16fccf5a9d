/*
 * Business layer for the order query: SelectOrderListBys passes its fourteen strings unchanged, in
 * the same order, to a new WFPUSER_T0404ServerDAL. It then copies the DAL's err text into Err, so
 * callers read Err after the call to learn whether the query failed.
 */
using System.Data;
using SelnoTo.Sever.DAL;

namespace SelnoTo.Server.BLL
{
    public class WFPUSER_T0404ServerBLL
    {
        private string err = "";
        public string Err
        {
            get
            {
                return this.err;
            }
            set
            {
                // An equal value leaves the field untouched, which has the same effect as a plain
                // assignment.
                if (this.err == value)
                {
                    return;
                }
                this.err = value;
            }
        }
        /// <summary>
        /// 按照条件查询订单
        /// </summary>
        /// <param name="Timestyle"></param>
        /// <param name="dtpBeginD"></param>
        /// <param name="dtpBeginH"></param>
        /// <param name="dtpBeginM"></param>
        /// <param name="dtpBeginS"></param>
        /// <param name="dtpEndD"></param>
        /// <param name="dtpEndH"></param>
        /// <param name="dtpEndM"></param>
        /// <param name="dtpEndS"></param>
        /// <param name="showNum"></param>
        /// <param name="Expnum"></param>
        /// <param name="Exp"></param>
        /// <param name="Dzstate"></param>
        /// <param name="Jzstate"></param>
        /// <returns></returns>
        public DataSet SelectOrderListBys(string Timestyle, string dtpBeginD, string dtpBeginH, string dtpBeginM, string dtpBeginS, string dtpEndD, string dtpEndH, string dtpEndM, string dtpEndS, string showNum, string Expnum, string Exp, string Dzstate, string       Jzstate)
        {
            WFPUSER_T0404ServerDAL dal = new WFPUSER_T0404ServerDAL();
            DataSet dt = dal.SelectOrderListByParm(Timestyle, dtpBeginD, dtpBeginH, dtpBeginM, dtpBeginS, dtpEndD, dtpEndH, dtpEndM, dtpEndS, showNum, Expnum, Exp, Dzstate, Jzstate);
            // Err is taken from the DAL even when the query succeeds, so the text from an earlier
            // query is replaced by the DAL's current text.
            this.Err = dal.err;
            return dt;
        }
    }
}
