/*
 * Data access for the main pre-assignment stage. It uses the same query names as the pre-handle
 * class, but its sub-order lookup also sends orderSet to the server. Shared calls come from the
 * base class, and callers use Instance.
 */
using System.Data;
using WFPCSBase.Server;
using WFPCSBase.Client;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using wfp.Server;

namespace MeldeNix.Server.DAL
{
    //进行预分析
    public class PreassignedNumDAL : AbstarctPreassignedNumServerDAL
    {
        /// <summary>
        /// One shared, field-less instance that callers reach instead of constructing their own.
        /// </summary>
        public static readonly PreassignedNumDAL Instance = new PreassignedNumDAL();

        //副单信息查询
        public override DataSet GetWT_USR_T2014_04(string param, DataSet orderSet, out string err)
        {
            // Differs from PreHandlePreassignedNumDAL only here: the Out variant forwards orderSet
            // together with param to WT_USR_T2014_04.
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_04", 0,
                                                   param, AppConfiger.UserName, orderSet, out err);
            return ds;
        }

        //副单信息保存
        public override DataSet UpdateWT_USR_T2014_06(string param, DataSet updateSet, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_06", 0,
                                                   param, AppConfiger.UserName, updateSet, out err);
            return ds;
        }

        public override System.Data.DataSet GetWT_USR_T2014_38(string param, System.Data.DataSet orderSet, out string err)
        {
            DataSet ds = WFPWS_DataSource.WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2014_38", 0,
                                                   param, AppConfiger.UserName, orderSet, out err);
            return ds;
        }
    }
}
