using System.Data;

namespace TALVENO.Server.DAL
{
    /// <summary>
    /// 客户(WFPUSER_C1103)服务器数据访问
    /// </summary>
    public class WFPUSER_C1103ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 从服务器查询客户
        /// </summary>
        public DataSet SelectCustomersInfo(string byUser, string keyWord, string top)
        {
            parm.Add("按用户", byUser);
            parm.Add("关键字", keyWord);
            parm.Add("条数", top);
            return this.WTSelectDataSet("WT_USR_C1103_01");
        }
    }
}
