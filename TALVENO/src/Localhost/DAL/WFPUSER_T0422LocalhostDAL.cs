using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 区运费表(WFPUSER_T0422)与区域划分表(WFPUSER_T0424)
    /// </summary>
    public class WFPUSER_T0422LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        /// <summary>
        /// 收货省份所在区域的运费设置
        /// </summary>
        public DataTable SelectRegionFreight(string province)
        {
            string sql = "SELECT b.* FROM WFPUSER_T0424 a JOIN WFPUSER_T0422 b ON a.Objjc=b.Objname WHERE a.Objname=@province";
            return ExecuteDataTable(sql, new SQLiteParameter("@province", province ?? ""));
        }
    }
}
