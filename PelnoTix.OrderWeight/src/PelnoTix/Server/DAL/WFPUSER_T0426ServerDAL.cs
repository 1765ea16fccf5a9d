/*
 * Sends a copied delivery-order table, the user and this machine's identity to WT_USR_T1008_24.
 */
using TALVENO.Server.DAL;
using System.Data;
using PelnoTix.Helper;

namespace PelnoTix.Server.DAL
{
    class WFPUSER_T0426ServerDAL:DataConnectionServerDAL
    {
        #region

        public DataSet AddDeliveryOrderInfo(DataTable dt, string userName)
        {
            DataSet ds = new DataSet();
            // The copy is needed because a DataTable that already belongs to a DataSet cannot be
            // added to another one.
            ds.Tables.Add(dt.Copy());
            this.updata = ds;
            IPHelper ip = new IPHelper();
            string strip = ip.SelectHostIP() + "，" + ip.SelectNetIP() + "，" + ip.SelectHostName();
            this.parm.Add("wfpuser", userName);
            this.parm.Add("wfpid", strip);
            return WTSelectDataSet("WT_USR_T1008_24");
        }
        #endregion
    }
}
