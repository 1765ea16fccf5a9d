using System.Data;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.DAL
{
    class WFPUSER_T1008ServerDAL : DataConnectionServerDAL
    {
        #region 获取称重参数
        /// <summary>
        /// 称重参数(表1:参数号Objname、值Objjc)与包材资料(表2)
        /// </summary>
        public DataSet SelectWeightParameter(string userName)
        {
            parm.Add("WFPUSER", userName);
            return this.WTSelectDataSet("WT_USR_T1008_02");
        }
        #endregion
    }
}
