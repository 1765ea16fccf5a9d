using System.Data;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 公司信息(WFPUSER_T0101)
    /// </summary>
    public class WFPUSER_T0101LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataTable SelectCompanyInfo()
        {
            return ExecuteDataTable("SELECT * FROM WFPUSER_T0101 ORDER BY objid LIMIT 1");
        }
    }
}
