using System.Data;

namespace BravaRio.Server.DAL
{
    /// <summary>
    /// 应收单
    /// </summary>
    class WFPUSER_T0801ServerDAL : DataConnectionServerDAL
    {
        #region DIY功能模块 调用WFP_SYS_ExeWTSelectSQL

        /// <summary>
        /// 查询应收单列表
        /// </summary>
        public DataSet SelectAccountList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS,
                                         string strVerificationType, string strKeyType, string strKey, string strOutNum, string selectType)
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
            parm.Add("对账状态", strVerificationType);
            parm.Add("关键字类型", strKeyType);
            parm.Add("关键字", strKey);
            parm.Add("外部单号", strOutNum);
            parm.Add("查询类型", selectType);
            return WTSelectDataSet("WT_USR_T1592_54");
        }

        /// <summary>
        /// 应收单明细
        /// </summary>
        public DataSet SelectAccountDatail(string strAccountNum)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("应收单编号", strAccountNum);
            return WTSelectDataSet("WT_USR_T1592_56");
        }

        /// <summary>
        /// 取消记账(删除未对账的应收单)
        /// </summary>
        public DataSet DeleteAccount(DataSet dsAccount)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            updata = dsAccount;
            return WTSelectDataSet("WT_USR_T1592_58");
        }

        #endregion
    }
}
