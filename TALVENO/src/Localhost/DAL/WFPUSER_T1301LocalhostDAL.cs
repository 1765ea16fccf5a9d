using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 产品分类(WFPUSER_T1301)
    /// </summary>
    public class WFPUSER_T1301LocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        /// <summary>
        /// 仓库可用的分类:有普通产品(suit="0")或套装(suit="1")的分类
        /// </summary>
        public DataTable SelectClassification(string ac0016, string suit)
        {
            string sql = "SELECT c.objid, c.parentid, c.Objname 编码, c.Objjc 名称 FROM WFPUSER_T1301 c WHERE ','||trim(c.AC0016)||',' LIKE '%,'||@ac0016||',%'"
                + " AND EXISTS (SELECT 1 FROM WFPUSER_T0301 a WHERE a.ad0521=c.Objname AND ifnull(a.AD0520,'0')=@suit) ORDER BY c.objid";
            return ExecuteDataTable(sql, new SQLiteParameter("@ac0016", ac0016 ?? ""), new SQLiteParameter("@suit", suit));
        }
    }
}
