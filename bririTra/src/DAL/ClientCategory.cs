/*
 * Builds the parameter sets for three server calls about product categories (read, download, save)
 * and hands each to WFP_SYS_ExeWTSelectSQLOut with its own code. Each method works on the
 * inherited parm and updata fields, so it clears them first; otherwise values from an earlier call
 * on the same instance would be sent along.
 */
using System;
using System.Data;

namespace bririTra.DAL
{
    class ClientCategory : DataConnectionServerDAL
    {
        /// <summary>
        /// 读取商品类目
        /// </summary>
        public DataSet ReadCategory_ds(string ShopId)
        {
            parm.Clear();
            updata = null;
            // The login user and database name come from WFPConfig at call time rather than from
            // the caller.
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            string dbname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", dbname);
            parm.Add("shopid", ShopId);
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_21");
        }

        /// <summary>
        /// 下载商品类目
        /// </summary>
        public DataSet DownCategory_ds(DataSet ds, string PlatForm, string ShopId, out string err)
        {
            parm.Clear();
            updata = null;
            err = "123";
            string dbname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", dbname);
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            // Only the download call attaches a DataSet through updata; the other two leave it
            // null.
            updata = ds;
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_23");
        }

        /// <summary>
        /// 保存商品类目
        /// </summary>
        public DataSet SaveCategory_ds(string CategoryNum, string FathCategoryNum, string CategoryYesNo, string PlatForm, string ShopId)
        {
            parm.Clear();
            updata = null;
            string dbname = wfp.classlibrary.WFPConfig.getDBname();
            parm.Add("dbname", dbname);
            parm.Add("wfpuser", wfp.classlibrary.WFPConfig.LoginUsr);
            parm.Add("shopid", ShopId);
            parm.Add("platform", PlatForm);
            parm.Add("categoryNum", CategoryNum);
            parm.Add("fathCategoryNum", FathCategoryNum);
            parm.Add("categoryYesNo", CategoryYesNo);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_24");
        }

    }
}
