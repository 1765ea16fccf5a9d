/*
 * Gets packers by sending userName as WFPUSER to WT_USR_T1008_03. A null userName throws at
 * ToString.
 */
using System.Data;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.DAL
{
    class WFPSYS_UserServerDAL:DataConnectionServerDAL
    { 
        
        #region 获取打包员
        /// <summary>
        /// 获取打包员
        /// </summary>
        public DataSet GetPackedParticipan(string userName)
        {
            parm.Add("WFPUSER", userName.ToString());
            return this.WTSelectDataSet("WT_USR_T1008_03");
        }
        #endregion
    }
}
