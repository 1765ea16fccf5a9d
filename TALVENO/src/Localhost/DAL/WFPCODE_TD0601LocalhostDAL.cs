using System.Data;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 发票类型(WFPCODE_TD0601)
    /// </summary>
    public class WFPCODE_TD0601LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataTable SelectInvoiceType()
        {
            return ExecuteDataTable("SELECT Objname, objjc FROM WFPCODE_TD0601 ORDER BY Objname");
        }
    }
}
