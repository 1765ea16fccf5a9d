/*
 * Forwards reconciliation statement calls to WFPUSER_T0802ServerDAL. Each method creates a new DAL
 * object and passes its arguments through unchanged, with no checks or conversion. Every method
 * but ImportData then copies the DAL's err text into the inherited err field and returns the DAL's
 * DataSet. The only state kept across calls is err, and each forwarding call overwrites it, so a
 * caller has to read err right after the call it belongs to.
 */
using System.Data;
using System.Data.SqlClient;

namespace BravaRio.Server.BLL
{
    /// <summary>
    /// 对账单
    /// </summary>
	
    class WFPUSER_T0802ServerBLL : ServerBLLBase
    {
        /// <summary>
        /// Both ends of the range arrive as separate day, hour, minute and second strings; this
        /// method neither checks nor joins them, it only hands them on in the same order.
        /// </summary>
        public DataSet SelectRecon(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD, string EndH, string EndM, string EndS, string strDilivery, string strshop,
                                   string strclientid, string strclear, string strbank, string strver, string strstorage, string strOrderNum, string distributor, string selectType, string gatheringType)
        {
            // A new DAL instance per call, so nothing carries over between calls apart from the
            // err text copied back.
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectRecon(strDateType, BeginD, BeginH, BeginM, BeginS, EndD, EndH, EndM, EndS, strDilivery, strshop,
                                 strclientid, strclear, strbank, strver, strstorage, strOrderNum, distributor, selectType, gatheringType);
            // err takes whatever the DAL left, replacing the value from any earlier call on this
            // object.
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// Here each end of the range is one string instead of split parts; since every parameter
        /// is a string, swapping two arguments still compiles, so the order must match the DAL's
        /// signature exactly.
        /// </summary>
        public DataSet ReSelectRecon(string cmbDateType, string dtpBegin, string dtpEnd, string cmbBillType, string txtOutNum, string txtClientid,
                                     string cmbVerificationStatus, string txtScreenCount, string cmbShopList, string txtOrderNum, string cmbDistributor, string cmbCanal, string selectType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReSelectRecon(cmbDateType, dtpBegin, dtpEnd, cmbBillType, txtOutNum, txtClientid,
                                   cmbVerificationStatus, txtScreenCount, cmbShopList, txtOrderNum, cmbDistributor, cmbCanal, selectType);
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// The single key string goes to the DAL as given, with no trimming or empty check.
        /// </summary>
        public DataSet SelectReconDetail(string ReconNum)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectReconDetail(ReconNum);
            err = dal.err;
            return ds;
        }
        public DataSet ReSelectReconDetail(string OutNum, string OrderType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReSelectReconDetail(OutNum, OrderType);
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// strKeyType and strKey travel as a pair together with the split date range, in the same
        /// order as the DAL's SelectAccountList.
        /// </summary>
        public DataSet SelectAccountList(string strDateType, string BeginD, string BeginH, string BeginM, string BeginS, string EndD,
                                         string EndH, string EndM, string EndS, string strKeyType, string strKey, string selectType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectAccountList(strDateType, BeginD, BeginH, BeginM, BeginS, EndD, EndH, EndM, EndS, strKeyType,
                                       strKey, selectType);
            err = dal.err;
            return ds;
        }
        public DataSet ReSelectAccountList(string BillType, string ShopName, string OutNum, string selectType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReSelectAccountList(BillType, ShopName, OutNum, selectType);
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// Creation takes the reconciliation time as four separate strings, like the query methods,
        /// plus the memo and AddType, all passed unchanged.
        /// </summary>
        public DataSet AddRecon(string ReconD, string ReconH, string ReconM, string ReconS, string strDilivery, string strshop,
                                string strclientid, string strclear, string strbank, string strstorage, string distributor, string strReconM, string Memo, string AddType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.AddRecon(ReconD, ReconH, ReconM, ReconS, strDilivery, strshop, strclientid, strclear, strbank,
                              strstorage, distributor, strReconM, Memo, AddType);
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// This and the other methods that take a DataSet hand the caller's own DataSet object to
        /// the DAL, so any change the DAL makes to it is visible to the caller.
        /// </summary>
        public DataSet DeleteRecon(DataSet dsRecon, string deleteType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.DeleteRecon(dsRecon, deleteType);
            err = dal.err;
            return ds;
        }
        public DataSet ExcelPreview(DataSet dsTemp, string pretype, string formType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ExcelPreview(dsTemp, pretype, formType);
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// Seven strings follow the DataSet, and their order must line up with the DAL's
        /// ExcelImport, because a swap between them still compiles.
        /// </summary>
        public DataSet ExcelImport(DataSet dsTemp, string strclearform, string strImportType, string strStore, string strShop, string strBank, string strDelivery, string formType)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ExcelImport(dsTemp, strclearform, strImportType, strStore, strShop, strBank, strDelivery, formType);
            err = dal.err;
            return ds;
        }
        public DataSet ReExcelImport(DataSet dsTemp)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.ReExcelImport(dsTemp);
            err = dal.err;
            return ds;
        }
        public DataSet VerificateRecon(DataSet dsTemp, string vertype)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.VerificateRecon(dsTemp, vertype);
            err = dal.err;
            return ds;
        }
        /// <summary>
        /// Takes only the DataSet, with no type string, unlike VerificateRecon.
        /// </summary>
        public DataSet AutoVerificateRecon(DataSet dsRecon)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.AutoVerificateRecon(dsRecon);
            err = dal.err;
            return ds;
        }
        public DataSet CancleVerificate(DataSet dsRecon)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            DataSet ds = new DataSet();
            ds = dal.CancleVerificate(dsRecon);
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// Returns the DAL's DataSet directly and leaves err as it was, unlike the other methods
        /// here.
        /// </summary>
        public DataSet ImportData(DataSet ds, string shop, string billtype, string frmtype)
        {
            BravaRio.Server.DAL.WFPUSER_T0802ServerDAL dal = new BravaRio.Server.DAL.WFPUSER_T0802ServerDAL();
            return dal.ImportData(ds, shop, billtype, frmtype);
        }
    }
}
