using System.Data;

namespace TALVENO.Server.DAL
{
    /// <summary>
    /// 产品的服务器查询:自定义列,以及本地有而服务器已删除的产品、明细和库存
    /// </summary>
    public class WFPUSER_T0304ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 产品自定义列拼成的查询列
        /// </summary>
        public DataSet SelectCustomColumn()
        {
            return WTSelectDataSet("WT_USR_T0304_01");
        }

        /// <summary>
        /// 产品自定义列及其是否启用
        /// </summary>
        public DataSet SelectCustomColumns()
        {
            return WTSelectDataSet("WT_USR_T0304_02");
        }

        /// <summary>
        /// 上传本地产品明细objid,返回服务器已没有的
        /// </summary>
        public DataSet SelectProductDetailNumber(DataSet dsIn)
        {
            updata = dsIn;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T0304_03");
        }

        /// <summary>
        /// 上传本地产品objid,返回服务器已没有的
        /// </summary>
        public DataSet SelectProductNumber(DataSet dsIn)
        {
            updata = dsIn;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T0304_04");
        }

        /// <summary>
        /// 上传本地库存objid,返回服务器已没有的
        /// </summary>
        public DataSet SelectProductObjid(DataSet dsIn)
        {
            updata = dsIn;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T0304_05");
        }
    }
}
