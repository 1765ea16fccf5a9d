/*
 * Fetches authorization data by running the work item named by the resource string Resources.权限设置
 * with the caller's parameters, and returns the DataSet only when it holds at least one table,
 * otherwise null.
 */
using System.Collections.Generic;
using System.Data;
using VelraVia.Server.DAL;
using VelraVia.Properties;

namespace VelraVia.Server.BLL
{
    public class AuthorizationServerBLL
    {
        public static readonly AuthorizationServerBLL Instance = new AuthorizationServerBLL();

        public DataSet GetAuthorization(Dictionary<string, string> param)
        {
            AuthorizationServerDAL dal = new AuthorizationServerDAL();
            DataSet ds = dal.BizAction(Resources.权限设置, param);
            if (ds != null && ds.Tables.Count > 0)
                return ds;
            else
                return null;
        }
    }
}
