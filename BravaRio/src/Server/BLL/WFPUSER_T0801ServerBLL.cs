using System.Data;

namespace BravaRio.Server.BLL
{
    /// <summary>
    /// 应收单
    /// </summary>
    class WFPUSER_T0801ServerBLL : ServerBLLBase
    {
        public DataSet SelectAccountList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS,
                                         string strVerificationType, string strKeyType, string strKey, string strOutNum, string selectType)
        {
            BravaRio.Server.DAL.WFPUSER_T0801ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0801ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectAccountList(strDateType, BeginD, BeginH, BeginM, BeginS, EndD, EndH, EndM, EndS, strVerificationType, strKeyType, strKey, strOutNum, selectType);
            err = dal.err;
            return ds;
        }
        public DataSet SelectAccountDatail(string strAccountNum)
        {
            BravaRio.Server.DAL.WFPUSER_T0801ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0801ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectAccountDatail(strAccountNum);
            err = dal.err;
            return ds;
        }
        public DataSet DeleteAccount(DataSet dsAccount)
        {
            BravaRio.Server.DAL.WFPUSER_T0801ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0801ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.DeleteAccount(dsAccount);
            err = dal.err;
            return ds;
        }
    }
}
