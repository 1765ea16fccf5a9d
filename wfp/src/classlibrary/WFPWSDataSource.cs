/*
 * Static helpers around WFPWS_DataSource.WFP_SYS_ExeWTSQL that retry a query while its error
 * mentions a network problem and route flow queries to the server listed for them. GetServerWF
 * loads that per-flow server list, cached under the user and service URL. WFP_SYS_ExeWTSQL picks
 * the matching server URL, runs the query there, restores the default URL, and for selects may
 * attach field rights from GetFieldRight. Other cases run on the default server, and a
 * session-expiry error can trigger a re-login and one repeat.
 */
using System;
using System.Data;
using wfp.Server;

namespace wfp.classlibrary
{
    public static class WFPWSDataSource
    {
        #region 获取工作流多服务器信息
        public static DataTable GetServerWF(string User_Name)
        {
            try
            {
                DataSet ds = null;
                // The cache key combines the user, the service URL passed through
                // DataCtrl.DelFileNameStr, and the query name, so different users or servers keep
                // separate entries.
                string fn = User_Name + "_" + WFPPublic.DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl) + "_WT_SYS_FlowServer";
                ds = wfp.classlibrary.Common.WFPPublic.GetCacheDataset(fn, 1);
                if (ds == null)
                {
                    string err;
                    int num = 0;
                    WFPPublic.BytesQuery.ParaList list1 = new WFPPublic.BytesQuery.ParaList();
                    list1.AddParameter("AGT_TRAD.", WFPConfig.getDBname());
                    // Repeats only while err mentions a network problem and num is at most
                    // WFPConfig.trytimes, so trytimes 2 allows up to 3 calls; success or any other
                    // error stops at once.
                    do
                    {
                        ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.Select, WFPPublic.WorkType.ListWorkID0, "WT_SYS_FlowServer", 0, list1, User_Name, out err);
                        num++;
                    } while (num <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                    // Only a result with a second table is cached; a failure is logged and not
                    // cached, so the next call queries again.
                    if (ds != null && ds.Tables.Count > 1)
                    {
                        wfp.classlibrary.Common.WFPPublic.SetCacheDataset(ds, fn);
                    }
                    else if (!string.IsNullOrEmpty(err))
                    {
                        WFPPublic.RunLog.WriteLog("获取工作流多服务器失败：" + err);
                    }

                }
                // Rows are read from table index 1. A null result also reaches this line and ends
                // in the catch, which logs and returns null.
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    return ds.Tables[1];
                }
                return null;
            }
            catch (Exception ex)
            {
                WFPPublic.RunLog.WriteLog("获取工作流多服务器失败：" + ex.Message.ToString());
                return null;
            }
        }  
        #endregion

        #region 获取工作表的 指标权限
        /// <summary>
        /// Not cached: each call queries WT_SYS_FieldRight for the table and user with the same
        /// retry rule, and returns table 1, or null when it is empty or the query failed.
        /// </summary>
        public static DataTable GetFieldRight(string workTableName, string User_Name)
        {
            try
            {
                DataSet ds;
                string err;
                int num = 0;
                WFPPublic.BytesQuery.ParaList list1 = new WFPPublic.BytesQuery.ParaList();
                list1.AddParameter("workTableName", workTableName);
                list1.AddParameter("wfpuser", User_Name);
                do
                {
                    ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType.Select, WFPPublic.WorkType.ListWorkID0, "WT_SYS_FieldRight", 0, list1, User_Name, out err);
                    num++;
                } while (num <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    return ds.Tables[1];
                }
                return null;
            }
            catch (Exception ex)
            {
                WFPPublic.RunLog.WriteLog("获取工作表指标信息失败：" + ex.Message.ToString());
                return null;
            }
        }
        #endregion

        #region 执行sql语句  根据工作流多服务器配置是否重新赋值url地址
        /// <summary>
        /// 重新装填执行sql语句  根据工作流多服务器配置是否重新赋值url地址
        /// </summary>
        public static DataSet WFP_SYS_ExeWTSQL(WFPPublic.RunSqlType type, WFPPublic.WorkType workType, string flowName, string Objname,
            int TaskID, WFPPublic.BytesQuery.ParaList list, string UserName, out string err)
        {
            DataSet ds = null;
            err = "";
            // Holding the lock for the whole call keeps the switch to the flow's server and the
            // switch back together among callers locking the same WebServiceUrl instance.
            lock (WFPConfig.WebServiceUrl)
            {
                if (!string.IsNullOrEmpty(flowName))
                {
                    // The server list is looked up for WFPConfig.LoginUsr, not for the UserName
                    // argument.
                    DataTable dt = GetServerWF(WFPConfig.LoginUsr);
                    if (dt != null)
                    {
                        // Single quotes are doubled for the DataTable.Select filter, e.g. a'b
                        // becomes a''b; a null Objname matches an empty worktablename.
                        DataRow[] drs = dt.Select("flowname='" + flowName.Replace("'", "''") + "' and worktablename='" + (Objname ?? "").Replace("'", "''") + "'");
                        if (drs != null && drs.Length > 0)
                        {
                            string url = drs[0]["serverurl"].ToString();
                            int i = 0;
                            WFPWS_DataSource.setServerUrl(url, WFPConfig.Login_LinkType);
                            do
                            {
                                ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(type, workType, Objname, TaskID, list, UserName, out err);
                                i++;
                            } while (i <= WFPConfig.trytimes && !string.IsNullOrEmpty(err) && err.Contains("网络问题"));
                            // The default URL is restored before err is checked, so later calls go
                            // to the default server even when this one failed.
                            WFPWS_DataSource.setServerUrl(WFPConfig.WebServiceUrl, WFPConfig.Login_LinkType);
                            if (!string.IsNullOrEmpty(err))
                            {
                                // A failed routed query returns null here and skips the re-login
                                // handling below.
                                return null;
                            }
                            else
                            {
                                #region 指标权限的读取
                                try
                                {
                                    DataSet ds1 = new DataSet();
                                    DataTable dt1 = new DataTable();
                                    // Field rights apply only to selects; GetFieldRight queries
                                    // the server again to get the copy.
                                    if (type == WFPPublic.RunSqlType.Select && GetFieldRight(Objname, UserName) != null)
                                    {
                                        dt1 = GetFieldRight(Objname, UserName).Copy();
                                        dt1.TableName = "Table1";//列表显示的指标权限
                                    }
                                    if (dt1 != null && dt1.Rows.Count > 0 && ds.Tables.Count > 1 && ds.Tables[1] != null)
                                    {
                                        // Tables are copied because a DataTable can belong to only
                                        // one DataSet. The merged set holds the rights as table 0
                                        // and the query rows as table 1, and any other tables in
                                        // ds are dropped.
                                        DataTable dt2 = ds.Tables[1].Copy();
                                        ds1.Tables.Add(dt1);
                                        ds1.Tables.Add(dt2);
                                        return ds1;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    WFPPublic.RunLog.WriteLog("多服务器执行失败：" + ex.Message.ToString());
                                    return ds;

                                }
                                #endregion
                            }
                        }
                    }
                   
                }
                // Reached when flowName is empty, no server row matched, or the routed result was
                // kept because no rights applied; only the first two cases leave ds null.
                if (ds == null)
                {
                    ds = WFPWS_DataSource.WFP_SYS_ExeWTSQL(type, workType, Objname, TaskID, list, UserName, out err);
                }
                // Session-expiry handling skips deletes, the logout query and the case where
                // MDIForm.CloseFormDirect is nonzero. If AgainLoginVerify accepts, the query is
                // rerun once on the default server; otherwise null is returned.
                if ((err != null) && (err.IndexOf(",请重新登录！") >= 0) && (type != WFPPublic.RunSqlType.Delete) && (Objname != "WT_SYS_UserLogout") && (MDIForm.CloseFormDirect == 0))
                {
                    if (MDIForm.AgainLoginVerify(err))
                    {
                        return WFPWS_DataSource.WFP_SYS_ExeWTSQL(type, workType, Objname, TaskID, list, UserName, out err);
                    }
                    return null;
                }
            }
            return ds;
            
        }
        #endregion

    }
}
