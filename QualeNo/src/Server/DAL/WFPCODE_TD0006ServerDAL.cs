/*
 * Runs two work-table queries for the logged-in user through the inherited DataConnectionServerDAL
 * helpers.
 */
using TALVENO.Server.DAL;
using System.Data;

namespace  QualeNo.Server.DAL
{
    /// <summary>
    /// 表WFPCODE_TD0006数据操作类
    /// </summary>
    public class WFPCODE_TD0006ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 查询服务器模板列表
        /// </summary>
        /// <param name="WorkTableName">工作表名称</param>
        public DataSet SelectExpressListByTemplateSettings(string WorkTableName)
        {
            // Both queries add the login user as "WFPUSER" before running, so the server filters
            // by the current user.
            parm.Add("WFPUSER", TALVENO.Helper.EdbPublic.loginuser);
            return this.WTSelectDataSet(WorkTableName);
        }

        /// <summary>
        /// 生成单号一次分拣界面打印
        /// </summary>
        /// <param name="WorkTableName">工作表名称</param>
        public DataSet SelectGenerateNumberExpressList(string WorkTableName)
        {
            parm.Add("WFPUSER", TALVENO.Helper.EdbPublic.loginuser);
            return this.WTSelectDataSet(WorkTableName);
        }
    }
}
