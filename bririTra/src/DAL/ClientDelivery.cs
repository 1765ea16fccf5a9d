/*
 * Builds the parameter sets for shipping-related server calls: fetching orders waiting to ship,
 * updating shipping status, fetching guarded shipments and writing a shipping log entry. Every
 * method resets the inherited err, parm and updata fields before filling parm, so nothing from a
 * previous call leaks into the next, and then passes parm to WFP_SYS_ExeWTSelectSQLOut with a
 * call-specific code. Unlike the category calls, the database name is passed in by the caller and
 * sent with a dot appended.
 */
using System;
using System.Data;

namespace bririTra.DAL
{
    class ClientDelivery : DataConnectionServerDAL
    {
        /// <summary>
        /// 获取待发货订单
        /// </summary>
        public DataSet GetDeliveryTrade(string operateName, string dbname, string shopid)
        {
            err = null;
            parm.Clear();
            updata = null;
            parm.Add("操作员", operateName);
            // A dot is appended to the name, so "shop01" is sent as "shop01.".
            parm.Add("dbname", dbname + ".");
            // The shopid argument is sent under the key shoptype, and the row limit is fixed at
            // the text "1000".
            parm.Add("shoptype", shopid);
            parm.Add("top", "1000");
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_09");
        }

        /// <summary>
        /// 更新发货状态
        /// </summary>
        public DataSet UpdateDeliveryStatus(string operateName, string dbname)
        {
            err = null;
            parm.Clear();
            updata = null;
            parm.Add("操作员", operateName);
            parm.Add("dbname", dbname + ".");
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_12");
        }

        /// <summary>
        /// 获取守护发货订单
        /// </summary>
        public DataSet GetDeliveryGuardTrade(string operateName, string dbname, string platform, string shopid)
        {
            err = null;
            parm.Clear();
            updata = null;
            parm.Add("操作员", operateName);
            parm.Add("dbname", dbname + ".");
            parm.Add("platform", platform);
            parm.Add("shopid", shopid);
            // This call sends no version entry, unlike the other three.
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_10");
        }

        /// <summary>
        /// 写入发货日志
        /// </summary>
        public DataSet WriteDeliveryLog(
            string operateName,
            string dbname,
            string platform,
            string shopid,
            string isGuard,
            string resultType,
            string runbatch,
            string KeyStr,
            string operation,
            string step,
            string tid,
            string company_code,
            string company_name,
            string out_sid,
            string systid,
            string sub_tids,
            string isZiOrder,
            string warpCount,
            string canWarpCount,
            string meiLiShuoId,
            string jianHangId,
            string requeststr,
            string responeStr)
        {
            err = null;
            parm.Clear();
            updata = null;
            // Null request or response text is turned into an empty string so both entries are
            // always strings; the other arguments are added as given, nulls included.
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
            parm.Add("isGuard", isGuard);
            parm.Add("resultType", resultType);
            parm.Add("runbatch", runbatch);
            parm.Add("KeyStr", KeyStr);
            parm.Add("operation", operation);
            parm.Add("step", step);
            parm.Add("tid", tid);
            parm.Add("company_code", company_code);
            parm.Add("company_name", company_name);
            parm.Add("out_sid", out_sid);
            parm.Add("requeststr", requeststr);
            parm.Add("responeStr", responeStr);
            // The systid argument goes out under the key sysid, and sub_tids under sub_tid.
            parm.Add("sysid", systid);
            parm.Add("version", DortaRo.SysInfo.Version);
            parm.Add("sub_tid", sub_tids);
            parm.Add("isZiOrder", isZiOrder);
            parm.Add("warpCount", warpCount);
            parm.Add("canWarpCount", canWarpCount);
            parm.Add("meiLiShuoId", meiLiShuoId);
            parm.Add("jianHangId", jianHangId);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_11");
        }
    }
}
