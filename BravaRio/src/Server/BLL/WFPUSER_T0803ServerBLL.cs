using System.Data;

namespace BravaRio.Server.BLL
{
    /// <summary>
    /// 核销单
    /// </summary>
    class WFPUSER_T0803ServerBLL : ServerBLLBase
    {
        public DataSet SelectVerList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS, string strshop, string strOrderNum,
                                     string distributor, string strBuyid, string strDelivery, string strVerNum, string strVoucherNum, string strReceNum, string selectType)
        {
            BravaRio.Server.DAL.WFPUSER_T0803ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0803ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectVerList(strDateType, BeginD, BeginH, BeginM, BeginS, EndD, EndH, EndM, EndS, strshop, strOrderNum, distributor, strBuyid, strDelivery,
                                   strVerNum, strVoucherNum, strReceNum, selectType);
            err = dal.err;
            return ds;
        }
        public DataSet SelectDetail(string strVoucherNum, string strReceNum)
        {
            BravaRio.Server.DAL.WFPUSER_T0803ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0803ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectDetail(strVoucherNum, strReceNum);
            err = dal.err;
            return ds;
        }
        public DataSet DeleteVerList(DataSet dsVerList, string deleteType)
        {
            BravaRio.Server.DAL.WFPUSER_T0803ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0803ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.DeleteVerList(dsVerList, deleteType);
            err = dal.err;
            return ds;
        }
    }
}
