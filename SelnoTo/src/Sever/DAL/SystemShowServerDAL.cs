/*
 * Returns the DataSet that the inherited WTSelectDataSet gives for the name WT_USR_T3004_12; no
 * parm entries are added here.
 */
using System.Data;
using TALVENO.Server.DAL;

namespace SelnoTo.Sever.DAL
{
    /// <summary>
    /// 显示菜单种菜和编码表应用程序处理
    /// </summary>
    public class SystemShowServerDAL : DataConnectionServerDAL
    {
        public DataSet SelectMenuList()
        {
            return WTSelectDataSet("WT_USR_T3004_12");
        }
    }
}
