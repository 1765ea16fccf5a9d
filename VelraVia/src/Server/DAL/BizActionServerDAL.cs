/*
 * Runs work items against WFPWS_DataSource under one static lock through four BizAction overloads:
 * with or without an upload DataSet, and with or without an out error message. Each adds the login
 * user and address, merges the caller's pairs, builds the parameter string, and calls
 * WFP_SYS_ExeWTSelectSQL, or WFP_SYS_ExeWTSelectSQLOut when upSet is given.
 */
using System.Collections.Generic;
using System.Data;
using wfp.Server;

namespace VelraVia.Server.DAL
{
    public class BizActionServerDAL : BaseServerDAL
    {
        /// <summary>
        /// Static, so calls on any instance of this class wait on each other, not only calls on the
        /// same object.
        /// </summary>
        static object locker = new object();
        /// <summary>
        /// Unlike the override, this overload passes the service's error text out to the caller,
        /// while still returning null when that text is non-empty.
        /// </summary>
        public DataSet BizAction(string workTableName, Dictionary<string, string> temp, out string errmsg)
        {
            lock (locker)
            {
                param.Add("WFPUSER", loginuser);
                param.Add("WFPIP", wfpip);
                // A null or empty temp is accepted here and sends only WFPUSER and WFPIP, whereas
                // the upSet overloads require a non-null temp.
                if (temp != null && temp.Count > 0)
                {
                    foreach (KeyValuePair<string, string> keyValuePair in temp)
                    {
                        param.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }
                string build = BuildParam(param);
                // errmsg must be assigned before the call by the out-parameter rule; the service
                // call then sets it to its own error text.
                errmsg = string.Empty;
                DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(workTableName, 0, build, loginuser, out errmsg);
                if (string.IsNullOrEmpty(errmsg))
                    return ds;
                else
                    return null;
            }
        }
        /// <summary>
        /// Same as the errmsg overload above, but sends upSet through WFP_SYS_ExeWTSelectSQLOut;
        /// temp must be non-null.
        /// </summary>
        public DataSet BizAction(string workTableName, Dictionary<string, string> temp,DataSet upSet, out string errmsg)
        {
            lock (locker)
            {
                param.Add("WFPUSER", loginuser);
                param.Add("WFPIP", wfpip);
                foreach (KeyValuePair<string, string> keyValuePair in temp)
                {
                    param.Add(keyValuePair.Key, keyValuePair.Value);
                }
                string build = BuildParam(param);
                errmsg = string.Empty;
                DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut(workTableName, 0, build, loginuser, upSet, out errmsg);
                if (string.IsNullOrEmpty(errmsg))
                    return ds;
                else
                    return null;
            }
        }
        /// <summary>
        /// Overrides the base version and behaves like the errmsg overload, but discards the error
        /// text, so callers only see null on failure.
        /// </summary>
        public override DataSet BizAction(string workTableName, Dictionary<string, string> temp)
        {
            lock (locker)
            {
                param.Add("WFPUSER", loginuser);
                param.Add("WFPIP", wfpip);
                if (temp != null && temp.Count > 0)
                {
                    foreach (KeyValuePair<string, string> keyValuePair in temp)
                    {
                        param.Add(keyValuePair.Key, keyValuePair.Value);
                    }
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
        /// <summary>
        /// Called by BizActionServerBLL for its upload path; the error text is dropped and null is
        /// returned when it is non-empty.
        /// </summary>
        public override DataSet BizAction(string workTableName, Dictionary<string, string> temp,DataSet upSet)
        {
            lock (locker)
            {
                param.Add("WFPUSER", loginuser);
                param.Add("WFPIP", wfpip);
                foreach (KeyValuePair<string, string> keyValuePair in temp)
                {
                    param.Add(keyValuePair.Key, keyValuePair.Value);
                }
                string build = BuildParam(param);
                string error = string.Empty;
                DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut(workTableName, 0, build, loginuser, upSet, out error);
                if (string.IsNullOrEmpty(error))
                    return ds;
                else
                    return null;
            }
        }
    }
}
