using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 系统参数(WFPCODE_TD0504:Objname参数编号,objjc参数值)
    /// </summary>
    public class WFPCODE_TD0504LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataTable SelectParameterValue(string fiter)
        {
            return ExecuteDataTable("SELECT objjc FROM WFPCODE_TD0504 WHERE Objname=@fiter", new SQLiteParameter("@fiter", fiter));
        }
    }
}
