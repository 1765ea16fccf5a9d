/*
 * Runs named server-side queries through the WFPWS_DataSource service and returns their DataSets.
 * Subclasses fill parm, then call WTSelectDataSet with a query name, and GetParam flattens parm,
 * the host IP and any session account into one argument string. In a web request a per-account
 * server address is looked up once, cached in session, and the service is pointed at it. Outside
 * one, the service's encryption fields are set and it is called directly, or through
 * WFP_SYS_ExeWTSelectSQLOut when updata holds tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Data;

namespace BravaRio.Server.DAL
{
    public class DataConnectionServerDAL
    {
        #region 传入参数的方法修改

        /// <summary>
        /// Query parameters, name to value, filled by subclasses; entries are never removed here,
        /// so adding an existing name again throws ArgumentException.
        /// </summary>
        protected Dictionary<string, string> parm = new Dictionary<string, string>();

        /// <summary>
        /// 返回所有的参数，把参数合起来
        /// </summary>
        /// <returns></returns>
        private string GetParam()
        {
            string str = "";
            foreach (string sparm in parm.Keys)
            {
                str = str + "[##]'" + sparm + "',";
                str = str + "'" + parm[sparm] + "'";
            }

            // The first local address is added as WFPIP unless parm already has that name; an
            // empty address list makes ips[0] throw, which WTSelectDataSet catches.
            IPAddress[] ips = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            if (!str.Contains("[##]'WFPIP'"))
                str = str + "[##]'WFPIP'," + "'" + ips[0].ToString() + "'";

            if (HttpContext.Current != null)
            {
                //多网站部署情况
                if (HttpContext.Current.Session["MainAccount"] != null && HttpContext.Current.Session["MainAccount"].ToString() != "")
                {
                    string sMainAccount = HttpContext.Current.Session["MainAccount"].ToString();
                    str += "[##]'agt_trad.',";
                    str = str + "'" + sMainAccount + ".'";
                    str += "[##]'dbname',";
                    str = str + "'" + sMainAccount + ".'";
                }
            }
            return str;
        }

        #endregion

        /// <summary>
        /// When this holds at least one table, the non-web path sends it through
        /// WFP_SYS_ExeWTSelectSQLOut instead of a plain select.
        /// </summary>
        public DataSet updata;


        /// <summary>
        /// Set by each service call through its out parameter, or by the lookup failure branches
        /// below.
        /// </summary>
        public string err = "";

        /// <summary>
        /// 网页类使用，自己封装的方法
        /// </summary>
        /// <param name="Objname"></param>
        /// <returns></returns>
        public DataSet WTSelectDataSet(string Objname)
        {
            // Returned as is when an exception is caught, so the caller may get this empty set or
            // the server-lookup result.
            DataSet ds = new DataSet();

            try
            {
                if (HttpContext.Current != null)
                {
                    //多网站部署情况
                    string userName = HttpContext.Current.Request.QueryString["username"];
                    // A username in the query string replaces the session account and clears
                    // ServerIP, so the lookup below runs again for that account.
                    if (HttpContext.Current.Session["MainAccount"] == null)
                    {
                        HttpContext.Current.Session["MainAccount"] = "agt_Trad";//暂时赋值
                    }

                    if (userName != null && userName != "")
                    {
                        if (userName != HttpContext.Current.Session["MainAccount"].ToString())
                        {
                            HttpContext.Current.Session["MainAccount"] = userName;
                            HttpContext.Current.Session["ServerIP"] = "";
                        }
                    }

                    if (HttpContext.Current.Session["MainAccount"] != null)
                    {
                        if (HttpContext.Current.Session["ServerIP"] == null || HttpContext.Current.Session["ServerIP"].ToString() == "")
                        {
                            // The account name goes to WT_SYS_UserServadd, and the first cell of
                            // the second result table becomes the cached server address; any
                            // shorter result returns null with err set.
                            wfp.Server.WFPWS_DataSource.setServerUrl("http://platform.example", 0);
                            string param2 = HttpContext.Current.Session["MainAccount"].ToString();
                            ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL("WT_SYS_UserServadd", 0, "", param2, out err);
                            if (string.IsNullOrEmpty(err) && ds != null && ds.Tables.Count >= 2
                                && ds.Tables[1].Rows.Count > 0 && !string.IsNullOrEmpty(ds.Tables[1].Rows[0][0].ToString()))
                            {
                                HttpContext.Current.Session["ServerIP"] = ds.Tables[1].Rows[0][0].ToString();
                            }
                            else
                            {
                                err = "edb服务器出现故障！";
                                return null;
                            }
                        }

                        if (HttpContext.Current.Session["ServerIP"] != null && HttpContext.Current.Session["ServerIP"].ToString() != "")
                        {
                            // The user argument is empty here, unlike the non-web path, which
                            // sends LoginUser.
                            wfp.Server.WFPWS_DataSource.setServerUrl(HttpContext.Current.Session["ServerIP"].ToString(), 0);
                            ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(Objname, 0, GetParam(), "", out err);
                        }
                        else
                        {
                            // Keeps an earlier error text from the service instead of overwriting
                            // it.
                            if (string.IsNullOrEmpty(err))
                            {
                                err = "无此主机！";
                            }
                        }
                    }
                    else
                    {
                        err = "无主机账号";
                    }
                }
                else
                {
                    //正常的部署情况
                    if (updata == null || updata.Tables.Count == 0)
                    {
                        // These are assigned on WFPWS_DataSource itself, not on an instance,
                        // before the query call.
                        wfp.Server.WFPWS_DataSource.encryptcode1 = WFPPublic.encryptMeg.Encrypt("ENCRYPT_CODE_1_PLACEHOLDER", "ENCRYPT_KEY_PLACEHOLDER");
                        wfp.Server.WFPWS_DataSource.encryptcode2 = WFPPublic.encryptMeg.Encrypt("ENCRYPT_CODE_2_PLACEHOLDER", "ENCRYPT_KEY_PLACEHOLDER");
                        wfp.Server.WFPWS_DataSource.EncKey1 = "ENC_KEY_1_PLACEHOLDER";
                        wfp.Server.WFPWS_DataSource.EncKey2 = "ENC_KEY_2_PLACEHOLDER";
                        wfp.Server.WFPWS_DataSource.EncKey3 = "ENC_KEY_3_PLACEHOLDER";
                        ds = wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQL(Objname, 0, GetParam(), WFPPublic.Utility.LoginUser, out err);
                    }
                    else
                    {
                        ds = WFP_SYS_ExeWTSelectSQLOut(Objname);
                    }
                    // Non-web errors go to netError, where the catch block also reports
                    // exceptions.
                    if (!string.IsNullOrEmpty(err))
                    {
                        wfp.Server.WFPWS_DataSource.netError = err;
                    }
                }
            }
            catch (Exception ex)
            {
                wfp.Server.WFPWS_DataSource.netError = ex.Message;
            }
            return ds;
        }

        /// <summary>
        /// 修改后的实时数据库的连接
        /// </summary>
        /// <param name="Objname"></param>
        /// <returns></returns>
        public DataSet WFP_SYS_ExeWTSelectSQLOut(string Objname)
        {
            wfp.Server.WFPWS_DataSource.encryptcode1 = WFPPublic.encryptMeg.Encrypt("ENCRYPT_CODE_1_PLACEHOLDER", "ENCRYPT_KEY_PLACEHOLDER");
            wfp.Server.WFPWS_DataSource.encryptcode2 = WFPPublic.encryptMeg.Encrypt("ENCRYPT_CODE_2_PLACEHOLDER", "ENCRYPT_KEY_PLACEHOLDER");
            wfp.Server.WFPWS_DataSource.EncKey1 = "ENC_KEY_1_PLACEHOLDER";
            wfp.Server.WFPWS_DataSource.EncKey2 = "ENC_KEY_2_PLACEHOLDER";
            wfp.Server.WFPWS_DataSource.EncKey3 = "ENC_KEY_3_PLACEHOLDER";
            // Same encryption setup as WTSelectDataSet, then updata is passed to the service's Out
            // variant.
            return wfp.Server.WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut(Objname, 0, GetParam(), WFPPublic.Utility.LoginUser, updata, out err);
        }
    }
}
