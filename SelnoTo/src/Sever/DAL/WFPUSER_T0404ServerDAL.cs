/*
 * Builds the parameters for the order query and runs it through the inherited WTSelectDataSet
 * under the name WT_USR_T3004_14. Each argument goes into the inherited parm collection under a
 * Chinese label, and all values are strings. Start and end times are split into separate date,
 * hour, minute and second entries.
 */
using System.Data;
using TALVENO.Server.DAL;

namespace SelnoTo.Sever.DAL
{
    public class WFPUSER_T0404ServerDAL:DataConnectionServerDAL
    {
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
        public DataSet SelectOrderListByParm(string Timestyle, string dtpBeginD, string dtpBeginH, string dtpBeginM, string dtpBeginS, string dtpEndD, string dtpEndH, string dtpEndM, string dtpEndS, string showNum, string Expnum, string Exp, string Dzstate, string Jzstate)
        {
            // The logged-in user from WFPPublic.Utility.LoginUser is added first, so the query
            // carries the current user without the caller passing it.
            this.parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            this.parm.Add("日期类型", Timestyle);
            this.parm.Add("开始日期", dtpBeginD);
            this.parm.Add("开始时", dtpBeginH);
            this.parm.Add("开始分", dtpBeginM);
            this.parm.Add("开始秒", dtpBeginS);
            this.parm.Add("结束日期", dtpEndD);
            this.parm.Add("结束时", dtpEndH);
            this.parm.Add("结束分", dtpEndM);
            this.parm.Add("结束秒", dtpEndS);
            this.parm.Add("显示条数", showNum);
            this.parm.Add("快递单号", Expnum);
            this.parm.Add("快递公司", Exp);
            this.parm.Add("对账状态", Dzstate);
            this.parm.Add("记账状态", Jzstate);
            // Every entry is added before this call, and WTSelectDataSet receives only the name,
            // with the values left in parm.
            return this.WTSelectDataSet("WT_USR_T3004_14");
        }
    }
}
