/*
 * Reads query-control data through QueryControlServerDAL. GetControlValues runs a caller-named
 * work item with only the user and address parameters, while GetControlDefaultValue runs the work
 * item named by Resources.查询条件缺省值 with the caller's parameters. Both return null for an error or a
 * result with no tables.
 */
using System.Collections.Generic;
using System.Data;
using VelraVia.Server.DAL;
using VelraVia.Properties;

namespace VelraVia.Server.BLL
{
    public class QueryControlServerBLL
    {
        public static readonly QueryControlServerBLL Instance = new QueryControlServerBLL();

        public DataSet GetControlValues(string workName)
        {
            QueryControlServerDAL dal = new QueryControlServerDAL();
            DataSet ds = dal.BizAction(workName);
            if (ds != null && ds.Tables.Count > 0)
                return ds;
            else
                return null;
        }
        public DataSet GetControlDefaultValue(Dictionary<string, string> param)
        {
            QueryControlServerDAL dal = new QueryControlServerDAL();
            DataSet ds = dal.BizAction(Resources.查询条件缺省值,param);
            if (ds != null && ds.Tables.Count > 0)
                return ds;
            else
                return null;
        }
    }
}
