using System.Windows.Forms;
using System.Data;
using TALVENO.Server.DAL;

namespace QualeNo.Server.DAL
{
    /// <summary>  
    /// 为 打印设置 提供查询数据
    /// </summary>
    public class WFPCODE_TD0504ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 根据参数名 查询 对应参数
        /// </summary>
        /// <param name="WorkTableName">工作表名称</param>
        /// <param name="objname">参数名称lst_config_key</param>
        public DataSet SelectObjjcByObjname(string WorkTableName, string objname)
        {
            // The parameter name is the only filter, so all rows for that key come back.
            parm.Add("参数名", objname);

            return WTSelectDataSet(WorkTableName);
        }

        /// <summary>
        /// 打印设置，查询所有已设置模板参数
        /// </summary>
        /// <param name="_workTableName"></param>
        /// <returns></returns>
        public DataSet SelectPrintedParameters(string _workTableName)
        {
            // No parameters are added, so every parameter row comes back.
            return WTSelectDataSet(_workTableName);
        }
    }
}
