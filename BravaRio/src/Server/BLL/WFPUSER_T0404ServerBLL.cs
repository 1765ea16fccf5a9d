using System.Data;

namespace BravaRio.Server.BLL
{
    /// <summary>
    /// 订单记账、退款单记账
    /// </summary>
    class WFPUSER_T0404ServerBLL : ServerBLLBase
    {
        public DataSet SelectOrderList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS,
                                       string strEndExpress, string strBeginExpress, string strAccountType, string strVerificationType, string strBuyID, string strStorage,
                                       string strDistributor, string strDelivery, string strOrderNum, string strOutOrderNum, string strShop, string selectType, string strDisplayCount)
        {
            BravaRio.Server.DAL.WFPUSER_T0404ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0404ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectOrderList(strDateType, BeginD, BeginH, BeginM, BeginS, EndD, EndH, EndM, EndS, strEndExpress, strBeginExpress, strAccountType, strVerificationType,
                                     strBuyID, strStorage, strDistributor, strDelivery, strOrderNum, strOutOrderNum, strShop, selectType, strDisplayCount);
            err = dal.err;
            return ds;
        }
        public DataSet OrderAccount(string operation, DataSet dsOrder)
        {
            BravaRio.Server.DAL.WFPUSER_T0404ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0404ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.OrderAccount(operation, dsOrder);
            err = dal.err;
            return ds;
        }
        public DataSet SelectOrderDatail(string strOrderNum, string strAccountType, string strAccountDate, string strFrom)
        {
            BravaRio.Server.DAL.WFPUSER_T0404ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0404ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectOrderDatail(strOrderNum, strAccountType, strAccountDate, strFrom);
            err = dal.err;
            return ds;
        }
        public DataSet ReSelectOrderList(string strDateType, string strBegin, string strEnd, string strDisplayCount, string strOutNum, string strShop, string strStorage,
                                         string strReturnExpress, string strAccountType, string strVerificationType, string strDistributor, string selectType)
        {
            BravaRio.Server.DAL.WFPUSER_T0404ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0404ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReSelectOrderList(strDateType, strBegin, strEnd, strDisplayCount, strOutNum, strShop, strStorage, strReturnExpress, strAccountType,
                                       strVerificationType, strDistributor, selectType);
            err = dal.err;
            return ds;
        }
        public DataSet ReOrderAccount(string operation, DataSet dsOrder)
        {
            BravaRio.Server.DAL.WFPUSER_T0404ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0404ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReOrderAccount(operation, dsOrder);
            err = dal.err;
            return ds;
        }
        public DataSet ReSelectOrderDatail(string strBillType, string strBillNum, string strFrom, string strOrderNum)
        {
            BravaRio.Server.DAL.WFPUSER_T0404ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0404ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReSelectOrderDatail(strBillType, strBillNum, strFrom, strOrderNum);
            err = dal.err;
            return ds;
        }
    }
}
