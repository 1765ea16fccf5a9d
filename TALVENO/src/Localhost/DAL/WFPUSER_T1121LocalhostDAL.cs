using System.Data;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 省市(WFPUSER_T1121)
    /// </summary>
    public class WFPUSER_T1121LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        public DataTable SelectAdministrativeDivision()
        {
            return ExecuteDataTable("SELECT Objname, objjc FROM WFPUSER_T1121 ORDER BY Objname");
        }
    }
}
