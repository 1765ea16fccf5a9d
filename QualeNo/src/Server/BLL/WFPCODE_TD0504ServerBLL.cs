/*
 * Reads system parameters through WFPCODE_TD0504ServerDAL. One method returns the first cell of
 * table 1 for a named parameter as a string, and the other returns the whole DataSet for a work
 * table chosen by the caller. Both replace Err with the data layer's message.
 */
using System.Data;
using TALVENO;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// 参数设置---系统参数逻辑层
    /// </summary>
    public class WFPCODE_TD0504ServerBLL
    {
        /// <summary>
        /// 错误提示
        /// </summary>
        string err = "";
        /// <summary>
        /// 错误提示
        /// </summary>
        public string Err
        {
            get
            {
                return err;
            }
            set
            {
                if (err == value) return;
                err = value;
            }
        }

        private string WorkTableName1 = "WT_USR_T0934_26";//系统参数

        /// <summary>
        /// 获取有关该系统参数的多少个数据
        /// </summary>
        /// <param name="objname">系统参数名称</param>
        /// <returns>参数值</returns>
        public string SelectObjjcByObjname(string objname)
        {
            string _objValue = "";
            WFPCODE_TD0504ServerDAL dal = new WFPCODE_TD0504ServerDAL();
            DataSet tables = new DataSet();
            // The empty DataSet created above is discarded, and the data layer's result, possibly
            // null, is used.
            tables = dal.SelectObjjcByObjname(WorkTableName1, objname);
            Err = dal.err;
            if (null != tables && tables.Tables.Count > 0)
            {
                // The value is taken from table 1, row 0, column 0, and table 0 is not read.
                if (tables.Tables[1].Rows.Count > 0)
                {
                    if (tables.Tables[1].Rows[0][0] != null)
                        _objValue = tables.Tables[1].Rows[0][0].ToString();
                }
            }

            // Empty string when there is no result, no row, or a null cell.
            return _objValue;
        }

        /// <summary>
        /// 查询系统参数
        /// </summary>
        /// <returns>返回数据集</returns>
        public DataSet SelectParameters(string _workTableName)
        {
            WFPCODE_TD0504ServerDAL dal = new WFPCODE_TD0504ServerDAL();
            // The table name comes from the caller, not from WorkTableName1.
            DataSet tables =dal.SelectPrintedParameters(_workTableName);
            Err = dal.err;
            return tables;
        }
    }
}
