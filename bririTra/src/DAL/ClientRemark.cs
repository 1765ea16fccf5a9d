/*
 * Prepares two server calls, one that fetches order remarks for a shop and one that records a
 * logistics download log entry. Each resets the inherited parm and updata before adding its
 * entries and passing them to WFP_SYS_ExeWTSelectSQLOut.
 */
using System;
using System.Data;
using wfp.classlibrary;

namespace bririTra.DAL
{
    class ClientRemark : DataConnectionServerDAL
    {
        #region 获取订单备注

        /// <summary>
        /// 获取订单备注
        /// </summary>
        public DataSet GetOrderRemark(string PlatForm, string ShopId)
        {

            parm.Clear();
            updata = null;
            parm.Add("wfpuser", WFPConfig.LoginUsr);
            string dbname = WFPConfig.getDBname();
            // The database name comes from WFPConfig and is sent without the dot that
            // WriteDeliveryLog appends to its caller-supplied name.
            parm.Add("dbname", dbname);
            parm.Add("shopid", ShopId);
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_13");

        }


        /// <summary>
        /// 写入物流下载日志
        /// </summary>
        public DataSet WriteDeliveryLog(
            string operateName,
            string dbname,
            string platform,
            string shopid,
            string resultType,
            string operation,
            string yid,
            string tid,
            string requeststr,
            string responeStr)
        {
            err = null;
            parm.Clear();
            updata = null;
            // Null request or response text becomes an empty string so those two entries are never
            // null.
            if (requeststr == null)
            {
                requeststr = "";
            }
            if (responeStr == null)
            {
                responeStr = "";
            }
            parm.Add("操作员", operateName);
            parm.Add("dbname", dbname + ".");
            parm.Add("platform", platform);
            parm.Add("shopid", shopid);
            parm.Add("resultType", resultType);
            parm.Add("operation", operation);
            parm.Add("yid", yid);
            parm.Add("tid", tid);
            parm.Add("requeststr", requeststr);
            // The response text is sent under the lowercase key responestr.
            parm.Add("responestr", responeStr);
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_14");

        }

        #endregion
    }
}
