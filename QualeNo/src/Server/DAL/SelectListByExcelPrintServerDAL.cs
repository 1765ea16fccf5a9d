/*
 * Fetches the Excel template list through the inherited work-table query on
 * DataConnectionServerDAL.
 */
using TALVENO.Server.DAL;
using System.Data;

namespace QualeNo.Server.DAL
{
    /// <summary>
    /// 查询电子表格模板列表操作类
    /// </summary>
    public class SelectListByExcelPrintServerDAL : DataConnectionServerDAL
    {
        #region 查询电子表格模板列表

        /// <summary>
        /// 查询电子表格模板列表并返回DataSet
        /// </summary>
        /// <param name="WorkTableName">工作表名称</param>
        /// <returns>查询的结果集</returns>
        public DataSet SelectListTemplates(string WorkTableName)
        {
            // No parameters are added, so only the work table name selects the query.
            return WTSelectDataSet(WorkTableName);
        }

        #endregion

    }
}
