/*
 * Reads the category codes in local WFPUSER_T1301 whose AI0520 is '0', returning objid and
 * parentid alongside the code and name columns.
 */
using System.Linq;
using TALVENO.Localhost.DAL;
using TALVENO.MODEL;
using System.Data;

namespace PelnoTix.Localhost.DAL
{
    /// <summary>
    /// Table:WFPUSER_T1301 品类    数据访问对象:WFPUSER_T1301LocalhostDAL
    /// </summary>
    public class WFPUSER_T1301LocalhostDAL : TALVENO.Localhost.DAL.WFPUSER_T1301LocalhostDAL
    {
        public DataTable T1301CpCode()
        {
            DataTable myDT;
            string sql = "select objid,parentid,Objname 编码,Objjc 名称 from WFPUSER_T1301 WHERE  AI0520='0'";
            myDT = ExecuteDataTable(sql);
            return myDT;
        } 
    }
}
