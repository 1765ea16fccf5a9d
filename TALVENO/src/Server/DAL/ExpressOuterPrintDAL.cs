using System.Collections.Generic;
using System.Data;
using TALVENO.Helper;

namespace TALVENO.Server.DAL
{
    /// <summary>
    /// 外包快递单打印的服务器查询
    /// </summary>
    public class ExpressOuterPrintDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 按对象名查询当前用户的数据
        /// </summary>
        public DataSet SelectDataByObjName(string _objName)
        {
            parm.Add("WFPUSER", ZendazoPublic.loginuser);
            return WTSelectDataSet(_objName);
        }

        /// <summary>
        /// 以调用方的参数集合和上传数据集执行查询或更新
        /// </summary>
        public DataSet CommonMethodForSelectOrUpdate(string _WorkTableName, Dictionary<string, string> _MyParma, DataSet _dsUpList)
        {
            parm = _MyParma;
            updata = _dsUpList;
            return WFP_SYS_ExeWTSelectSQLOut(_WorkTableName);
        }
    }
}
