/*
 * Query helpers that run a named work-table SQL command through WFPWS_DataSource for a given user
 * and return the second table of the result. Both methods share the same retry loop, which repeats
 * the call while the error text contains "网络问题". Both return null when the result is null or has
 * fewer than two tables.
 */
using System;
using System.Linq;
using System.Data;
using WFPPublic.BytesQuery;
using WFPPublic;
using wfp.Server;


namespace WFPCSWork
{
    /// <summary>
    /// 获取面板按钮信息
    /// </summary>
    public class WFPData_WorkInfo
    {
         /// <summary>
        /// 获取面板按钮信息
        /// </summary>
        /// <param name="WorkName">工作名称</param>
        /// <param name="UserName">登录用户名</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns>工作对象名称集表</returns>
        public static DataTable WT_SYS_ShowPanel(string WorkName, string UserName, out string errmsg)
        {
            errmsg = "";
            DataSet ds;
            int i = 0;
            do
            {
                // The parameter list is rebuilt on each pass, and i is incremented after the call,
                // so i goes from 1 to 4: at most four calls, and errmsg always holds the message
                // of the last one.
                ParaList paras = new ParaList();
                paras.AddParameter("Objname", WorkName);
                ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.Normal, WorkType.dynamicwork , "WT_SYS_ShowPanel", null, 0, paras, UserName, out errmsg);
                ++i;
            } while (i <= 3 && !string.IsNullOrEmpty(errmsg) && errmsg.Contains("网络问题"));

            // Index 1 is read, so the first table of the result is never returned, and a null or
            // one-table result yields null while errmsg may still be empty.
            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }
            return null;
        }

        /// <summary>
        /// 根据工作表名称查工作表信息
        /// </summary>
        /// <param name="WorkTable">工作表名称</param>
        /// <param name="UserName">当前用户</param>
        /// <param name="errmsg">错误信息</param>
        /// <returns>工作表信息表</returns>
        public static DataTable WT_SYS_WorkTable(string WorkTable, string UserName, out string errmsg)
        {
            errmsg = "";
            DataSet ds;
            int i = 0;
            do
            {
                ParaList paras = new ParaList();
                paras.AddParameter("WorkTableName", WorkTable);
                // This uses the same four-attempt retry as WT_SYS_ShowPanel, passing the table
                // name as WorkTableName to the WT_SYS_WorkTable command.
                ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(RunSqlType.Normal, WorkType.dynamicwork , "WT_SYS_WorkTable", null, 0, paras, UserName, out errmsg);
                ++i;
            } while (i <= 3 && !string.IsNullOrEmpty(errmsg) && errmsg.Contains("网络问题"));

            if (ds != null && ds.Tables.Count > 1)
            {
                return ds.Tables[1];
            }
            return null;
        }
    }
}
