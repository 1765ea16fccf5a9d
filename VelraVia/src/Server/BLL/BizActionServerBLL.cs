/*
 * Runs a caller-named database work item through BizActionServerDAL, optionally wrapped in a
 * busy-state display, and turns empty results into null. The two overloads differ only in the
 * upload DataSet: passing upSet routes the DAL to WFP_SYS_ExeWTSelectSQLOut instead of
 * WFP_SYS_ExeWTSelectSQL.
 */
using System.Collections.Generic;
using System.Data;
using VelraVia.Server.DAL;
using wfp.classlibrary;

namespace VelraVia.Server.BLL
{
    public class BizActionServerBLL
    {
        public static readonly BizActionServerBLL Instance = new BizActionServerBLL();

        public DataSet Interact2DataBase(string title,string workName, Dictionary<string, string> param)
        {
            // A null or empty title skips both showBusyState and closeBusyState, so the call runs
            // without any busy display.
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.showBusyState("", title);
            }
            BizActionServerDAL dal = new BizActionServerDAL();
            DataSet ds = dal.BizAction(workName, param);
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.closeBusyState();
            }
            // Null covers both a DAL error, which the DAL reports as a null DataSet, and a result
            // with zero tables.
            if (ds != null && ds.Tables.Count > 0)
                return ds;
            else
                return null;
        }

        public DataSet Interact2DataBase(string title, string workName, Dictionary<string, string> param, DataSet upSet)
        {
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.showBusyState("", title);
            }
            BizActionServerDAL dal = new BizActionServerDAL();
            DataSet ds = dal.BizAction(workName, param, upSet);
            if (!string.IsNullOrEmpty(title))
            {
                WFPConfig.closeBusyState();
            }
            if (ds != null && ds.Tables.Count > 0)
                return ds;
            else
                return null;
        }
    }
}
