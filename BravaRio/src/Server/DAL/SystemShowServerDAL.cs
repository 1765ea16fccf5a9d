/*
 * Runs fixed named queries for menu lists and a total count, each by putting the current LoginUser
 * under WFPUSER in parm and calling WTSelectDataSet. Because parm keeps its entries, one instance
 * can serve only one of these methods; a second call adds WFPUSER again and throws
 * ArgumentException.
 */
using System.Data;

namespace BravaRio.Server.DAL
{
    class SystemShowServerDAL : DataConnectionServerDAL
    {
        #region DIY功能模块 调用WFP_SYS_ExeWTSelectSQL

        /// <summary>
        /// 查询菜单列表
        /// </summary>
        /// <returns></returns>
        public DataSet SelectMenuList()
        {
            // The methods differ only in the query name; the DataSet comes back unchanged, or null
            // when the web server lookup fails.
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1592_14");			//获取菜单定义
        }

        public DataSet SelectMenuListRecon()
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1592_50");			//获取菜单定义
        }

        /// <summary>
        /// 查询对账核销菜单列表(账单类型、对账状态、渠道,与收款单的列表不同)
        /// </summary>
        public DataSet SelectMenuListReRecon()
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1592_60");
        }


        /// <summary>
        /// 查询核销菜单列表
        /// </summary>
        /// <returns></returns>
        public DataSet SelectMenuListVer()
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1594_20");			//获取菜单定义
        }


        /// <summary>
        /// 查询导入菜单列表
        /// </summary>
        /// <returns></returns>
        public DataSet SelectMenuImport()
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1592_38");			//获取菜单定义
        }

        /// <summary>
        /// 查询收款导入菜单列表(导入类型、结算方式、库房、快递、店铺、银行账户)
        /// </summary>
        public DataSet SelectMenuImportCsv()
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1592_62");
        }
        /// <summary>
        /// 获取总共条数
        /// </summary>
        /// <returns></returns>
        public DataSet SelectTotal()
        {
            parm.Add("WFPUSER", WFPPublic.Utility.LoginUser);
            return WTSelectDataSet("WT_USR_T1592_48");
        }

        #endregion
    }
}
