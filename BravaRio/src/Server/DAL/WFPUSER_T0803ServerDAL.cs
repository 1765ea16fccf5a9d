/*
 * Runs server-side lookups and one deletion for write-off documents, reconciliation details and
 * summary reconciliation through prepared query identifiers. Each method fills the inherited parm
 * collection with label-value pairs and then calls the inherited WTSelectDataSet with an
 * identifier, returning its DataSet. The login user is always added first under WFPUSER. That call
 * takes only the identifier, so every value must already be in parm, and for deletion in updata,
 * before it runs. Arguments are not checked or converted here, so empty or null strings pass
 * through as given.
 */
using System.Data;


namespace BravaRio.Server.DAL
{
    /// <summary>
    /// Relies entirely on parm, updata and WTSelectDataSet inherited from DataConnectionServerDAL,
    /// which every method here shares.
    /// </summary>
    class WFPUSER_T0803ServerDAL : DataConnectionServerDAL
    {
        #region DIY功能模块 调用WFP_SYS_ExeWTSelectSQL

        /// <summary>
        /// 查询核销单列表
        /// </summary>
        /// <param name="strDateType">日期类型</param>
        /// <param name="BeginD">开始日期</param>
        /// <param name="BeginH">开始时</param>
        /// <param name="BeginM">开始分</param>
        /// <param name="BeginS">开始秒</param>
        /// <param name="EndD">结束日期</param>
        /// <param name="EndH">结束时</param>
        /// <param name="EndM">结束分</param>
        /// <param name="EndS">结束秒</param>
        /// <param name="strshop">店铺</param>
        /// <param name="strOrderNum">订单编号</param>
        /// <param name="distributor">分销商</param>
        /// <param name="strBuyid">买家id</param>
        /// <param name="strDelivery">快递公司</param>
        /// <param name="strVerNum">核销单号</param>
        /// <param name="strVoucherNum">收款单号</param>
        /// <param name="strReceNum">应收单号</param>
        /// <param name="selectType">查询类型</param>
        /// <returns></returns>
        public DataSet SelectVerList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS,string strshop, string strOrderNum,
string distributor, string strBuyid, string strDelivery, string strVerNum, string strVoucherNum, string strReceNum, string selectType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            // Start and end points are sent as separate date, hour, minute and second strings
            // rather than one timestamp; for example 08:30:00 arrives as three strings for hour,
            // minute and second, which the caller must split beforehand.
            parm.Add("日期类型", strDateType);
            parm.Add("开始日期", BeginD);
            parm.Add("开始时", BeginH);
            parm.Add("开始分", BeginM);
            parm.Add("开始秒", BeginS);
            parm.Add("结束日期", EndD);
            parm.Add("结束时", EndH);
            parm.Add("结束分", EndM);
            parm.Add("结束秒", EndS);

            // Every filter is added whatever its content, so an unused filter is still sent with
            // its empty or null value.
            parm.Add("店铺", strshop);
            parm.Add("订单编号", strOrderNum);
            parm.Add("分销商", distributor);
            parm.Add("买家id", strBuyid);
            parm.Add("快递公司", strDelivery);
            parm.Add("核销单号", strVerNum);
            parm.Add("收款单号", strVoucherNum);
            parm.Add("应收单号", strReceNum);
            parm.Add("查询类型", selectType);
            // Nineteen entries in all, the user included, are in parm when this query runs.
            return WTSelectDataSet("WT_USR_T1594_22");
        }

        /// <summary>
        /// 查询对账明细列表
        /// </summary>
        /// <param name="strVoucherNum">收款单号</param>
        /// <param name="strReceNum">应收单号</param>
        /// <returns></returns>
        public DataSet SelectDetail(string strVoucherNum, string strReceNum)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("收款单号", strVoucherNum);
            parm.Add("应收单号", strReceNum);
            return WTSelectDataSet("WT_USR_T1594_24");
        }

        #region 删除核销单

        /// <summary>
        /// 删除核销单
        /// </summary>
        /// <param name="dsVerList">要删除的核销单列表</param>
        /// <param name="deleteType">删除方式</param>
        /// <returns></returns>
        public DataSet DeleteVerList(DataSet dsVerList, string deleteType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("删除类型", deleteType);
            // The rows to delete travel in updata rather than parm and must be set before the
            // call; the outcome comes back through the same DataSet call the lookups use.
            updata = dsVerList;
            return WTSelectDataSet("WT_USR_T1594_26");
        }

        #endregion
        #endregion

        #region 汇总对账
        /// <summary>
        /// 查询汇总列表
        /// </summary>
        /// <param name="dateType">日期类型</param>
        /// <param name="BeginTime">开始时间</param>
        /// <param name="EndTime">结束时间</param>
        /// <param name="Shop">店铺</param>
        /// <param name="Status">对账状态</param>
        /// <param name="selectType">查询类型</param>
        /// <returns></returns>
        public DataSet SelectTatal(string dateType, string BeginTime, string EndTime, string Shop, string Status, string selectType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("日期类型", dateType);
            // Unlike SelectVerList, begin and end times are passed here as single strings.
            parm.Add("开始时间", BeginTime);
            parm.Add("结束时间", EndTime);
            parm.Add("店铺", Shop);
            parm.Add("对账状态", Status);
            parm.Add("查询类型", selectType);
            return WTSelectDataSet("WT_USR_T1592_46");//日期类型、开始时间、结束时间、店铺、对账状态
        }


        #endregion



    }
}
