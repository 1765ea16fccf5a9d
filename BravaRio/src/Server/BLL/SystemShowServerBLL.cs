/*
 * Business-layer wrappers for menu and permission queries: each public method creates a fresh
 * SystemShowServerDAL, runs the query of the same name, copies the DAL's err into the err field
 * from ServerBLLBase and returns the DataSet. err reflects only the latest call, since every
 * method overwrites it.
 */
using System.Data;
using BravaRio.Server.DAL;

namespace BravaRio.Server.BLL
{
    /// <summary> 
    /// 角色和菜单表TB_Sys_ROLE_MENU的服务层 
    /// </summary> 
    class SystemShowServerBLL : ServerBLLBase
    {
        public DataSet SelectMenuList()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectMenuList();
            // err is copied after the query so an error reported by the DAL reaches whoever holds
            // this BLL object; the DataSet is passed through as the DAL returned it.
            err = dal.err;

            return ds;

        }

        /// <summary>
        /// 查询报表菜单权限
        /// </summary>
        /// <returns></returns>
        public DataSet SelectMenuListRecon()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectMenuListRecon();
            err = dal.err;

            return ds;

        }
        /// <summary>
        /// 查询对账核销菜单
        /// </summary>
        public DataSet SelectMenuListReRecon()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectMenuListReRecon();
            err = dal.err;

            return ds;
        }
        /// <summary>
        /// 查询版本菜单权限
        /// </summary>
        /// <returns></returns>
        public DataSet SelectMenuListVer()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectMenuListVer();
            err = dal.err;

            return ds;

        }
        //导入excel表权限查询
        public DataSet SelectMenuImport()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectMenuImport();
            err = dal.err;

            return ds;
        }
        //收款导入菜单查询
        public DataSet SelectMenuImportCsv()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectMenuImportCsv();
            err = dal.err;
            return ds;
        }
        //导出excel权限查询
        public DataSet SelectTotal()
        {
            // As in every method here, a new DAL instance per call means no DAL state carries over
            // between queries.
            SystemShowServerDAL dal = new SystemShowServerDAL();
            DataSet ds = new DataSet();
            ds = dal.SelectTotal();
            err = dal.err;
            return ds;
        }
    }
}
