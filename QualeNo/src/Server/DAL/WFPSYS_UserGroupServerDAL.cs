/*
 * Queries whether the logged-in user's group may set default printers for templates.
 */
using TALVENO.Server.DAL;
using System.Data;

namespace QualeNo.Server.DAL
{
    /// <summary>
    /// 数据操作类
    /// </summary>
    public class WFPSYS_UserGroupServerDAL : DataConnectionServerDAL
    {        
        /// <summary>
        /// 查询当前登录用户为模板制定默认打印机功能权限
        /// </summary>
        /// <param name="WorkTableName"></param>
        /// <returns></returns>
        public DataSet SelectPrintGroup(string WorkTableName)
        {
            // Adds the current login user as "WFPUSER" before running the work table query.
            parm.Add("WFPUSER", TALVENO.Helper.EdbPublic.loginuser);
            return WTSelectDataSet(WorkTableName);
        }
    }
}
