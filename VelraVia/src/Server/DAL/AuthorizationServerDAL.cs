/*
 * Runs the named work table through WFP_SYS_ExeWTSelectSQL with the login user, address and caller
 * pairs, returning null when the service reports an error.
 */
using System.Collections.Generic;
using System.Data;
using wfp.Server;

namespace VelraVia.Server.DAL
{
    public class AuthorizationServerDAL : BaseServerDAL
    {
        public override DataSet BizAction(string workTableName, Dictionary<string, string> temp)
        {
            param.Add("WFPUSER", loginuser);
            param.Add("WFPIP", wfpip);
            // temp must be non-null, and a WFPUSER or WFPIP key in it makes Dictionary.Add throw
            // ArgumentException.
            foreach (KeyValuePair<string, string> keyValuePair in temp)
            {
                param.Add(keyValuePair.Key, keyValuePair.Value);
            }
            string build = BuildParam(param);
            string error = string.Empty;
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(workTableName, 0, build, loginuser, out error);
            if (string.IsNullOrEmpty(error))
                return ds;
            else
                return null;
        }
    }
}
