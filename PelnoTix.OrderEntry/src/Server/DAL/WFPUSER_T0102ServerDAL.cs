/*
 * Server-side requests for distributor, member and salesperson data. Each method adds named values
 * to the inherited parm collection and then calls WTSelectDataSet with a request key, returning
 * that DataSet as is. None of them clears parm before adding, unlike the order DAL.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using TALVENO.Server.DAL;


namespace PelnoTix.Server.DAL
{
    /// <summary>
    /// Table:WFPUSER_T0102  经销商     数据访问对象：WFPUSER_T0102ServerDAL
    /// </summary>
    public class WFPUSER_T0102ServerDAL : DataConnectionServerDAL
    {
        /// <summary>
        /// 通过jxsid或者登录账号获取账户余额
        /// </summary>
        public DataSet SelectBalacneByEc0139AndPwd(string _ec0139, string _pwd)
        {
            // ToString on a null argument throws NullReferenceException before any request is
            // sent; the same holds for the other ToString calls below.
            parm.Add("经销商编号", _ec0139.ToString());
            parm.Add("密码", _pwd.ToString());
            return this.WTSelectDataSet("WT_USR_T0904_99");//查账号余额
        }
        /// <summary>
        /// 获取会员余额
        /// </summary>
        /// <param name="ec0151">会员编号</param>
        /// <param name="pwd">密码</param>
        /// <returns>myst2</returns>
        public DataSet SelectCustomersBalance(string ec0151, string pwd)
        {
            parm.Add("客户编号", ec0151.ToString());
            parm.Add("密码", pwd.ToString());
            return this.WTSelectDataSet("WT_USR_T0904_102");//查询获取账户余额
           
        }

        /// <summary>
        /// 检测经销商是否存在
        /// </summary>
        /// <param name="ec0139">经销商编号</param>
        /// <returns>DataSet</returns>
        public DataSet CheckDistribution(string ec0139)
        {
            parm.Add("经销商编码", ec0139.ToString());
           return this.WTSelectDataSet("WT_USR_T0904_103");//查询是否存在
        }

        /// <summary>
        /// 测试数据
        /// </summary>
        /// <returns></returns>
        public DataSet TestData()
        {
            // Sends request WT_USR_T0904_104 without adding any parameter and rethrows whatever
            // exception it raises.
            try
            {
                return this.WTSelectDataSet("WT_USR_T0904_104");
            }
            catch (System.Exception ex)
            {
                
                throw ex;
            }
        }

        /// <summary>
        /// 加载列表
        /// </summary>
        /// <param name="loginuser">登录账号</param>
        /// <returns>DataSet</returns>
        public DataSet SelectDistributor(string loginuser)
        {
            // No ToString is called here, so a null loginuser does not throw at this line.
            parm.Add("登录账号", loginuser);
            return this.WTSelectDataSet("WT_USR_T0906_26");
        
           
        }

        /// <summary>
        /// 业务员列表(只查当前登录账号的)
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet BingYWYData()
        {
            // The value comes from WFPConfig.Login_Usr, the current login, not from a caller
            // argument.
            parm.Add("WFPUSER", wfp.classlibrary.WFPConfig.Login_Usr);
            return this.WTSelectDataSet("WT_USR_T0906_21");
        }
    }
}
