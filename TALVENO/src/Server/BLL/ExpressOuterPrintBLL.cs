/*
 * Forwards queries by object name, and combined select-or-update requests, to
 * ExpressOuterPrintDAL. Each call uses a new DAL, copies its err into Err and returns the DAL's
 * DataSet.
 */
using System.Collections.Generic;
using System.Data;
using TALVENO.Server.DAL;

namespace TALVENO.Server.BLL
{
    public class ExpressOuterPrintBLL
    {
        private string _err = "";
        /// <summary>
        /// Callers can read Err but not set it. Each method refreshes it from the DAL, so it
        /// reflects only the last call.
        /// </summary>
        public string Err
        {
            get { return _err; }
        }
        #region 外包快递单打印查询
        /// <summary>
        /// SQLite公共方法 
        /// 
        /// 查
        /// </summary>
        /// <param name="_objName">查询对象名</param>
        /// <returns>列表</returns>
        public DataSet SelectDataByObjName(string _objName)
        {
            DataSet ds = new DataSet();

            ExpressOuterPrintDAL dal = new ExpressOuterPrintDAL();
            ds = dal.SelectDataByObjName(_objName);
            this._err = dal.err;
            return ds;
        }

        /// <summary>
        /// SQLite更新方法 
        /// 
        /// 查
        /// </summary>
        /// <param name="_WorkTableName">主查询表名</param>
        /// <param name="_MyParma">条件集合</param>
        /// <param name="_dsUpList">专用于更新的DataTable数据集</param>
        /// <returns>列表</returns>
        public DataSet CommonMethodForSelectOrUpdate(string _WorkTableName, Dictionary<string, string> _MyParma, DataSet _dsUpList)
        {
            // _MyParma and _dsUpList pass through unchanged. Whether this call selects or updates
            // is decided by the DAL, not here.
            ExpressOuterPrintDAL dal = new ExpressOuterPrintDAL();
            DataSet ds = new DataSet();
            ds = dal.CommonMethodForSelectOrUpdate(_WorkTableName, _MyParma, _dsUpList);
            this._err = dal.err;
            return ds;
        }        
     
        #endregion

    }
}
