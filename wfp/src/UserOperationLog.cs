/*
 * Records one user operation on the server by running the WT_SYS_OperationLog work-table command.
 * It sends the menu, table, operation and cell details, plus the process id, host name, client
 * assembly version, database name and logged-in user. The call runs synchronously on the caller's
 * thread and does not throw: server errors and exceptions both end up in RunLog.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using WFPPublic.BytesQuery;
using wfp.classlibrary;
using WFPPublic;
using System.Reflection;

namespace wfp
{
    public static class UserOperationLog
    {
        private static Thread sthread;

        public static void WriteOperationLog(string menu, string workTableName, string operationType, int cellCount, string keysString, string cellsName)
        {
            int i = 0;
            try
            {
                    string ExceptionMessage;
                    // The parameter list is rebuilt on each pass. Only errors containing "网络问题"
                    // are retried, immediately and without delay; with trytimes = 2, i becomes 1,
                    // 2 and 3 after successive attempts, so at most three calls are made.
                    do
                    {
                        string pid = Process.GetCurrentProcess().Id.ToString();
                        string machineName = Dns.GetHostName();
                        var ass = Assembly.GetExecutingAssembly();
                        string clientvar = ass.GetName().Version.ToString();
                        ParaList paraArray = new ParaList();
                        paraArray.AddParameter("PID", pid);
                        paraArray.AddParameter("MachineName", machineName);
                        paraArray.AddParameter("ClientVar", "WFP_" + clientvar);
                        paraArray.AddParameter("menu", menu);
                        paraArray.AddParameter("workTableName", workTableName);
                        paraArray.AddParameter("operationType", operationType);
                        paraArray.AddParameter("cellCount", cellCount);
                        paraArray.AddParameter("keysString", keysString);
                        paraArray.AddParameter("cellsName", cellsName);
                        paraArray.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
                        paraArray.AddParameter("wfpuser", WFPConfig.Login_Usr);
                        WFPWSDataSource.WFP_SYS_ExeWTSQL(RunSqlType.RunSQLNoAffair, WorkType.None, null, "WT_SYS_OperationLog", 0, paraArray, WFPConfig.Login_Usr, out ExceptionMessage);
                        i++;
                    } while (i <= WFPConfig.trytimes && !String.IsNullOrEmpty(ExceptionMessage) && ExceptionMessage.Contains("网络问题"));
                    // Only the error from the final attempt is logged; an error from an earlier
                    // attempt that was followed by a success is not.
                    if (!String.IsNullOrEmpty(ExceptionMessage))
                        RunLog.WriteLog("操作日志：记录操作日志执行语句失败！错误内容：" + ExceptionMessage);
            }
            catch (Exception er)
            {
                RunLog.WriteLog("操作日志：记录操作日志执行失败！b" + er.ToString());
            }
        }

    }
}
