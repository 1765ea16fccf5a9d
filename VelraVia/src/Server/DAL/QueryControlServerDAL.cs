/*
 * Runs query-control work items through WFPWS_DataSource without locking: one overload sends only
 * the login user and address, the other adds the caller's pairs. Both return null when the service
 * reports an error.
 */
using System.Collections.Generic;
using System.Data;
using wfp.Server;

namespace VelraVia.Server.DAL
{
    public class QueryControlServerDAL : BaseServerDAL
    {
        /// <summary>
        /// With no caller pairs, the built string holds exactly two entries, in the form
        /// "[##]'WFPUSER','user'[##]'WFPIP','address'".
        /// </summary>
        public override DataSet BizAction(string workTableName)
        {
            param.Add("WFPUSER", loginuser);
            param.Add("WFPIP", wfpip);
            string build = BuildParam(param);
            string error = string.Empty;
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(workTableName, 0, build, loginuser, out error);
            if (string.IsNullOrEmpty(error))
                return ds;
            else
                return null;
        }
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
