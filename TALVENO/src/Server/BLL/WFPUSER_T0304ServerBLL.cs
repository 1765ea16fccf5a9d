using System.Data;
using TALVENO.Server.DAL;

namespace TALVENO.Server.BLL
{
    public class WFPUSER_T0304ServerBLL
    {
        private string err = "";

        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                {
                    return;
                }
                err = value;
            }
        }

        /// <summary>
        /// 查询产品自定义列(查询列)
        /// </summary>
        public DataSet SelectCustomColumn()
        {
            WFPUSER_T0304ServerDAL dal = new WFPUSER_T0304ServerDAL();
            DataSet ds = dal.SelectCustomColumn();
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// 查询产品自定义列(是否启用)
        /// </summary>
        public DataSet SelectCustomColumns()
        {
            WFPUSER_T0304ServerDAL dal = new WFPUSER_T0304ServerDAL();
            DataSet ds = dal.SelectCustomColumns();
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// 服务器已删除的产品明细
        /// </summary>
        public DataSet SelectProductDetailNumber(DataSet dsIn)
        {
            WFPUSER_T0304ServerDAL dal = new WFPUSER_T0304ServerDAL();
            DataSet ds = dal.SelectProductDetailNumber(dsIn);
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// 服务器已删除的产品
        /// </summary>
        public DataSet SelectProductNumber(DataSet dsIn)
        {
            WFPUSER_T0304ServerDAL dal = new WFPUSER_T0304ServerDAL();
            DataSet ds = dal.SelectProductNumber(dsIn);
            err = dal.err;
            return ds;
        }

        /// <summary>
        /// 服务器已删除的产品库存
        /// </summary>
        public DataSet SelectProductObjid(DataSet dsIn)
        {
            WFPUSER_T0304ServerDAL dal = new WFPUSER_T0304ServerDAL();
            DataSet ds = dal.SelectProductObjid(dsIn);
            err = dal.err;
            return ds;
        }
    }
}
