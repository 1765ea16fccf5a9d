using System.Collections.Generic;
using System.Data;
using wfp.classlibrary;

namespace TALVENO.Server.DAL
{
    /// <summary>
    /// 客户端与WFP服务器数据交互的公共类:parm收集参数,updata为随请求上传的数据集
    /// </summary>
    public class DataConnectionServerDAL
    {
        protected Dictionary<string, string> parm = new Dictionary<string, string>();

        public DataSet updata;

        public string err = "";

        /// <summary>
        /// 参数拼成 [##]'名称','值' 的形式(值中的单引号成对)
        /// </summary>
        private string GetParam()
        {
            string str = "";
            foreach (string sparm in parm.Keys)
            {
                str = str + "[##]'" + sparm + "',";
                str = str + "'" + (parm[sparm] ?? "").Replace("'", "''") + "'";
            }
            return str;
        }

        /// <summary>
        /// 按对象名查询;有updata时一并上传
        /// </summary>
        public DataSet WTSelectDataSet(string Objname)
        {
            if (updata == null || updata.Tables.Count == 0)
            {
                return wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(Objname, 0, GetParam(), WFPConfig.Login_Usr, out err);
            }
            return WFP_SYS_ExeWTSelectSQLOut(Objname);
        }

        /// <summary>
        /// 含有客户端数据表(updata)的查询
        /// </summary>
        public DataSet WFP_SYS_ExeWTSelectSQLOut(string Objname)
        {
            return wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut(Objname, 0, GetParam(), WFPConfig.Login_Usr, updata, out err);
        }
    }
}
