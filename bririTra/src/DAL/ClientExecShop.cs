/*
 * Builds the parameter set for one stored query and returns its result as a DataSet, reusing
 * parameter and error state inherited from the base class.
 */
using System.Data;
using wfp.classlibrary;

namespace bririTra.DAL {
    class ClientExecShop : DataConnectionServerDAL {
        /// <summary>
        /// 取可执行的自动交易店铺信息
        /// </summary>
        /// <param name="type">取得类型(下载交易？下载评价？下载售后?自动发表追评)</param>
        /// <returns>店铺info</returns>
        public DataSet GetExecShopList(string type) {
            string isService = "1";
            err = null;
            // Clears the inherited parameters so values from an earlier call are not sent again.
            parm.Clear();
            updata = null;
            //取得当前的库名
            string dbname = wfp.classlibrary.WFPConfig.getDBname().Substring(0, wfp.classlibrary.WFPConfig.getDBname().Length - 1);
            parm.Add("dbname", dbname);
            parm.Add("type", type);
            parm.Add("isservice", isService);
            parm.Add("version", DortaRo.SysInfo.Version);
            return WFP_SYS_ExeWTSelectSQLOut("WT_USR_T2018_20");
        }
    }
}
