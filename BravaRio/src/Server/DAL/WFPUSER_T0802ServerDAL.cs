using System.Data;

namespace BravaRio.Server.DAL
{
    /// <summary>
    /// 收款单、对账单(导入的支付宝/财付通等账单)、应收单的核销与对账
    /// </summary>
    class WFPUSER_T0802ServerDAL : DataConnectionServerDAL
    {
        #region DIY功能模块 调用WFP_SYS_ExeWTSelectSQL

        #region 收款单

        /// <summary>
        /// 查询收款单列表
        /// </summary>
        public DataSet SelectRecon(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS, string strDilivery, string strshop,
                                   string strclientid, string strclear, string strbank, string strver, string strstorage, string strOrderNum, string distributor, string selectType, string gatheringType)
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
            parm.Add("快递公司", strDilivery);
            parm.Add("店铺", strshop);
            parm.Add("买家id", strclientid);
            parm.Add("结算方式", strclear);
            parm.Add("银行账户", strbank);
            parm.Add("核销状态", strver);
            parm.Add("库房", strstorage);
            parm.Add("订单编号", strOrderNum);
            parm.Add("分销商", distributor);
            parm.Add("查询类型", selectType);
            parm.Add("收款类型", gatheringType);
            return WTSelectDataSet("WT_USR_T1592_02");
        }

        /// <summary>
        /// 查询收款单明细(表1:收款单明细,表2:核销记录)
        /// </summary>
        public DataSet SelectReconDetail(string ReconNum)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("收款单编号", ReconNum);
            return WTSelectDataSet("WT_USR_T1592_04");
        }

        /// <summary>
        /// 查询待核销的应收单
        /// </summary>
        public DataSet SelectAccountList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD,
                                         string EndH, string EndM, string EndS, string strKeyType, string strKey, string selectType)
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
            parm.Add("关键字类型", strKeyType);
            parm.Add("关键字", strKey);
            parm.Add("查询类型", selectType);
            return WTSelectDataSet("WT_USR_T1592_06");
        }

        /// <summary>
        /// 新增收款单
        /// </summary>
        public DataSet AddRecon(string ReconD, string ReconH, string ReconM, string ReconS, string strDilivery, string strshop,
                                string strclientid, string strclear, string strbank, string strstorage, string distributor, string strReconM, string Memo, string AddType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("收款日期", ReconD);
            parm.Add("收款时", ReconH);
            parm.Add("收款分", ReconM);
            parm.Add("收款秒", ReconS);
            parm.Add("快递公司", strDilivery);
            parm.Add("店铺", strshop);
            parm.Add("买家id", strclientid);
            parm.Add("结算方式", strclear);
            parm.Add("银行账户", strbank);
            parm.Add("库房", strstorage);
            parm.Add("分销商", distributor);
            parm.Add("收款金额", strReconM);
            parm.Add("备注", Memo);
            parm.Add("收款类型", AddType);
            return WTSelectDataSet("WT_USR_T1592_08");
        }

        /// <summary>
        /// 删除收款单
        /// </summary>
        /// <param name="dsRecon">要删除的收款单列表</param>
        /// <param name="deleteType">收款类型</param>
        public DataSet DeleteRecon(DataSet dsRecon, string deleteType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("删除类型", deleteType);
            updata = dsRecon;
            return WTSelectDataSet("WT_USR_T1592_10");
        }

        /// <summary>
        /// 手工核销(平账):表0为一张收款单或对账单,表1为勾选的应收单
        /// </summary>
        public DataSet VerificateRecon(DataSet dsTemp, string vertype)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("核销类型", vertype);
            updata = dsTemp;
            return WTSelectDataSet("WT_USR_T1592_12");
        }

        /// <summary>
        /// 自动核销:勾选的收款单或对账单
        /// </summary>
        public DataSet AutoVerificateRecon(DataSet dsRecon)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            updata = dsRecon;
            return WTSelectDataSet("WT_USR_T1592_16");
        }

        #endregion

        #region 导入

        /// <summary>
        /// 导入预览
        /// </summary>
        public DataSet ExcelPreview(DataSet dsTemp, string pretype, string formType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("导入类型", pretype);
            parm.Add("窗口类型", formType);
            updata = dsTemp;
            return WTSelectDataSet("WT_USR_T1592_18");
        }

        /// <summary>
        /// 导入收款单
        /// </summary>
        public DataSet ExcelImport(DataSet dsTemp, string strclearform, string strImportType, string strStore, string strShop, string strBank, string strDelivery, string formType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("结算方式", strclearform);
            parm.Add("导入类型", strImportType);
            parm.Add("库房", strStore);
            parm.Add("店铺", strShop);
            parm.Add("银行账户", strBank);
            parm.Add("快递公司", strDelivery);
            parm.Add("窗口类型", formType);
            updata = dsTemp;
            return WTSelectDataSet("WT_USR_T1592_20");
        }

        public DataSet ReExcelImport(DataSet dsTemp)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            updata = dsTemp;
            return WTSelectDataSet("WT_USR_T1592_22");
        }

        /// <summary>
        /// 导入对账单(支付宝、支付宝退款单、财付通等)
        /// </summary>
        public DataSet ImportData(DataSet ds, string shop, string billtype, string frmtype)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("店铺", shop);
            parm.Add("账单类型", billtype);
            parm.Add("窗口类型", frmtype);
            updata = ds;
            return WTSelectDataSet("WT_USR_T1592_32");
        }

        #endregion

        #region 对账单

        /// <summary>
        /// 查询对账单
        /// </summary>
        public DataSet ReSelectRecon(string cmbDateType, string dtpBegin, string dtpEnd, string cmbBillType, string txtOutNum, string txtClientid,
                                     string cmbVerificationStatus, string txtScreenCount, string cmbShopList, string txtOrderNum, string cmbDistributor, string cmbCanal, string selectType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("日期类型", cmbDateType);
            parm.Add("开始时间", dtpBegin);
            parm.Add("结束时间", dtpEnd);
            parm.Add("账单类型", cmbBillType);
            parm.Add("外部订单编号", txtOutNum);
            parm.Add("买家id", txtClientid);
            parm.Add("对账状态", cmbVerificationStatus);
            parm.Add("显示条数", txtScreenCount);
            parm.Add("店铺", cmbShopList);
            parm.Add("订单编号", txtOrderNum);
            parm.Add("分销商", cmbDistributor);
            parm.Add("订单渠道", cmbCanal);
            parm.Add("查询类型", selectType);
            return WTSelectDataSet("WT_USR_T1592_24");
        }

        /// <summary>
        /// 对账单明细(表1:订单明细,表2:账单明细)
        /// </summary>
        public DataSet ReSelectReconDetail(string OutNum, string OrderType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("财务对账号", OutNum);
            parm.Add("单据类型", OrderType);
            return WTSelectDataSet("WT_USR_T1592_26");
        }

        /// <summary>
        /// 未对应账单的应收单
        /// </summary>
        public DataSet ReSelectAccountList(string BillType, string ShopName, string OutNum, string selectType)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            parm.Add("账单类型", BillType);
            parm.Add("店铺", ShopName);
            parm.Add("外部订单编号", OutNum);
            parm.Add("查询类型", selectType);
            return WTSelectDataSet("WT_USR_T1592_28");
        }

        /// <summary>
        /// 取消对账
        /// </summary>
        public DataSet CancleVerificate(DataSet dsRecon)
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            updata = dsRecon;
            return WTSelectDataSet("WT_USR_T1592_30");
        }

        #endregion

        #endregion
    }
}
