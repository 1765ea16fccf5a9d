using System.Data;

namespace BravaRio.Server.DAL
{
    /// <summary>
    /// 订单记账、退款单记账
    /// </summary>
    class WFPUSER_T0404ServerDAL : DataConnectionServerDAL
    {
        #region DIY功能模块 调用WFP_SYS_ExeWTSelectSQL

        /// <summary>
        /// 查询记账订单列表
        /// </summary>
        public DataSet SelectOrderList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS,
                                       string strEndExpress, string strBeginExpress, string strAccountType, string strVerificationType, string strBuyID, string strStorage,
                                       string strDistributor, string strDelivery, string strOrderNum, string strOutOrderNum, string strShop, string selectType, string strDisplayCount)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("日期类型", strDateType);
            parm.Add("开始日期", BeginD);
            parm.Add("开始时", BeginH);
            parm.Add("开始分", BeginM);
            parm.Add("开始秒", BeginS);
            parm.Add("结束日期", EndD);
            parm.Add("结束时", EndH);
            parm.Add("结束分", EndM);
            parm.Add("结束秒", EndS);
            parm.Add("快递结束单号", strEndExpress);
            parm.Add("快递开始单号", strBeginExpress);
            parm.Add("记账状态", strAccountType);
            parm.Add("对账状态", strVerificationType);
            parm.Add("买家id", strBuyID);
            parm.Add("仓库", strStorage);
            parm.Add("分销商", strDistributor);
            parm.Add("快递公司", strDelivery);
            parm.Add("订单编号", strOrderNum);
            parm.Add("外部订单编号", strOutOrderNum);
            parm.Add("店铺", strShop);
            parm.Add("查询类型", selectType);
            parm.Add("显示条数", strDisplayCount);
            return WTSelectDataSet("WT_USR_T1592_34");
        }

        /// <summary>
        /// 订单记账(生成应收单)
        /// </summary>
        public DataSet OrderAccount(string operation, DataSet dsOrder)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("查询类型", operation);
            updata = dsOrder;
            return WTSelectDataSet("WT_USR_T1592_36");
        }

        /// <summary>
        /// 记账订单明细
        /// </summary>
        public DataSet SelectOrderDatail(string strOrderNum, string strAccountType, string strAccountDate, string strFrom)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("单据编号", strOrderNum);
            parm.Add("记账状态", strAccountType);
            parm.Add("记账日期", strAccountDate);
            parm.Add("来源", strFrom);
            return WTSelectDataSet("WT_USR_T1592_40");
        }

        /// <summary>
        /// 查询记账退款单列表
        /// </summary>
        public DataSet ReSelectOrderList(string strDateType, string strBegin, string strEnd, string strDisplayCount, string strOutNum, string strShop, string strStorage,
                                         string strReturnExpress, string strAccountType, string strVerificationType, string strDistributor, string selectType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("日期类型", strDateType);
            parm.Add("开始时间", strBegin);
            parm.Add("结束时间", strEnd);
            parm.Add("显示条数", strDisplayCount);
            parm.Add("外部单号", strOutNum);
            parm.Add("店铺", strShop);
            parm.Add("仓库", strStorage);
            parm.Add("退回快递单号", strReturnExpress);
            parm.Add("记账状态", strAccountType);
            parm.Add("对账状态", strVerificationType);
            parm.Add("分销商", strDistributor);
            parm.Add("查询类型", selectType);
            return WTSelectDataSet("WT_USR_T1592_42");
        }

        /// <summary>
        /// 退款单记账(生成负数应收单)
        /// </summary>
        public DataSet ReOrderAccount(string operation, DataSet dsOrder)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("查询类型", operation);
            updata = dsOrder;
            return WTSelectDataSet("WT_USR_T1592_44");
        }

        /// <summary>
        /// 记账退款单明细
        /// </summary>
        public DataSet ReSelectOrderDatail(string strBillType, string strBillNum, string strFrom, string strOrderNum)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("单据类型", strBillType);
            parm.Add("单据编号", strBillNum);
            parm.Add("来源", strFrom);
            parm.Add("订单编号", strOrderNum);
            return WTSelectDataSet("WT_USR_T1592_52");
        }

        #endregion
    }
}
