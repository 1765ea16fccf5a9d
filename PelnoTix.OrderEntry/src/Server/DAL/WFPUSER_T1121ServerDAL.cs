using System.Data;
using TALVENO.Server.DAL;

namespace PelnoTix.Server.DAL
{
    /// <summary>
    /// Table:WFPUSER_T1121 省市区    数据访问对象:WFPUSER_T1121ServerDAL
    /// </summary>
    public class WFPUSER_T1121ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 下级行政区划(上级编号"0"为省)
        /// </summary>
        public DataSet SelectProvinceInfo(string parentId)
        {
            parm.Add("上级编号", parentId);
            return this.WTSelectDataSet("WT_USR_T1121_01");
        }
    }
}
