/*
 * Fetches order data for a work table under a class-wide lock, choosing between a plain select and
 * one that also sends an upload DataSet.
 */
using System.Collections.Generic;
using System.Data;
using wfp.Server;

namespace VelraVia.Server.DAL
{
    public class OrderListServerDAL : BaseServerDAL
    {
        static object locker = new object();
        public override DataSet BizAction(string workTableName, Dictionary<string, string> temp,DataSet upSet)
        {
            lock (locker)
            {
                // This empty DataSet is always replaced by the result of one of the two service
                // calls below.
                DataSet ds = new DataSet();
                param.Add("WFPUSER", loginuser);
                param.Add("WFPIP", wfpip);
                foreach (KeyValuePair<string, string> keyValuePair in temp)
                {
                    param.Add(keyValuePair.Key, keyValuePair.Value);
                }
                string build = BuildParam(param);
                string error = string.Empty;

                // A null upSet routes to WFP_SYS_ExeWTSelectSQL; any other value is sent along
                // through WFP_SYS_ExeWTSelectSQLOut.
                if (upSet == null)
                    ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(workTableName, 0, build, loginuser, out error);
                else
                    ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut(workTableName, 0, build, loginuser, upSet, out error);
                if (string.IsNullOrEmpty(error))
                    return ds;
                else
                    return null;
            }
        }
    }
}
