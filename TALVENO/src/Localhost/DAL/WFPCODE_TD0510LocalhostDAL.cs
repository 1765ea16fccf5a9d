using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 支付方式(WFPCODE_tD0510)
    /// </summary>
    public class WFPCODE_TD0510LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataTable SelectPayInfoOne(string objname)
        {
            return ExecuteDataTable("SELECT EM0949, TN0030 FROM WFPCODE_tD0510 WHERE Objname=@objname", new SQLiteParameter("@objname", objname));
        }
    }
}
