/*
 * Loads order data through OrderListServerDAL while a busy state titled by the caller is shown,
 * returning null unless the result has at least one table.
 */
using System.Collections.Generic;
using System.Data;
using VelraVia.Server.DAL;
using wfp.classlibrary;

namespace VelraVia.Server.BLL
{
    public class OrderListServerBLL
    {
        public static readonly OrderListServerBLL Instance = new OrderListServerBLL();

        static object locker = new object();
        public DataSet GetOrderSource(string title,string workName, Dictionary<string, string> param, DataSet ds)
        {
            // The static locker serializes every GetOrderSource call across threads, including the
            // busy-state show and close around the query.
            lock (locker)
            {
                WFPConfig.showBusyState("", title);
                OrderListServerDAL dal = new OrderListServerDAL();
                DataSet ret = dal.BizAction(workName, param, ds);
                WFPConfig.closeBusyState();
                if (ret != null && ret.Tables.Count > 0) return ret; else return null;
            }
        }
    }
}
