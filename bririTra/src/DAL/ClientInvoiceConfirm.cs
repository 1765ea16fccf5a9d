/*
 * Two server calls share the base-class fields err, parm and updata. Each method blanks err and
 * errmsg, clears parm, nulls updata, then fills parm and passes a key string to
 * WFP_SYS_ExeWTSelectSQLOut, returning the DataSet it gives back. Because those fields are shared
 * per instance, each call must finish before the next one starts refilling them.
 */
using System;
using System.Data;
using wfp.classlibrary;

namespace bririTra.DAL
{
    class ClientInvoiceConfirm : DataConnectionServerDAL
    {
        public DataSet GetWaitCofOrders(DataRow dr, string DateType, string StartTime, string EndTime, string DisChannel, out string errmsg)
        {
            // errmsg is always returned empty, since nothing later in either method writes to it.
            errmsg = string.Empty;
            err = string.Empty;
            parm.Clear();

            updata = null;

            //变量没有定义的时候需放在此处
            parm.Add("WFPUSER", WFPConfig.LoginUsr);
            parm.Add("Dbname", WFPConfig.getDBname());
            parm.Add("version", DortaRo.SysInfo.Version);

            parm.Add("DateType", DateType);
            // dr must contain the columns 店铺编号 and 平台类型, or the DataRow indexer throws before any
            // call is made.
            parm.Add("ShopId", dr["店铺编号"].ToString());
            parm.Add("Td0554", dr["平台类型"].ToString());
            parm.Add("StartTime", StartTime);
            parm.Add("EndTime", EndTime);
            parm.Add("DisChannel", DisChannel);

            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_25");
        }


        public DataSet InsertLog(DataSet ds, string ShopId, string Runbattch, string Remark, out string errmsg)
        {
            errmsg = string.Empty;
            err = string.Empty;
            parm.Clear();

            updata = null;

            //变量没有定义的时候需放在此处
            parm.Add("WFPUSER", WFPConfig.LoginUsr);
            parm.Add("Dbname", WFPConfig.getDBname());
            parm.Add("ShopId", ShopId);
            parm.Add("runbattch", Runbattch);
            parm.Add("Remark", Remark);
            // updata was nulled above, so this assignment alone decides which DataSet goes with
            // the call.
            updata = ds;

            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_22");
        }
    }
}
