/*
 * Business-layer wrapper around WFPUSER_T0102ServerDAL for distributor, member balance and
 * salesperson lookups. Each method creates a new DAL and forwards its arguments unchanged. It then
 * copies the DAL's err into Err and returns the DataSet it got, also keeping it in myst2. Err is
 * overwritten on every call, so it reflects only the most recent request.
 */
using System.Data;
using PelnoTix.Server.DAL;


namespace PelnoTix.Server.BLL
{
    /// <summary>
    /// Table:WFPUSER_T0102  经销商       数据访问对象：WFPUSER_T0102ServerDAL
    /// </summary>
    public class WFPUSER_T0102ServerBLL
    {
        private string err = "";
        public string Err
        {
            get { return err; }
            set
            {
                if (err == value)
                    return;
                err = value;
            }
        }
       
        /// <summary>
        /// Shared by all methods, so it holds the result of whichever call ran last.
        /// </summary>
        private DataSet myst2 = new DataSet();

        public DataSet SelectBalacneByEc0139AndPwd(string _ec0139, string _pwd)
        {
            WFPUSER_T0102ServerDAL t0102dal = new WFPUSER_T0102ServerDAL();
            myst2 = t0102dal.SelectBalacneByEc0139AndPwd(_ec0139, _pwd);
            // Copied right after the call, so the caller sees a DAL-side failure through Err
            // rather than an exception.
            Err = t0102dal.err;
            return myst2;
        }
        /// <summary>
        /// 获取会员余额
        /// </summary>
        /// <param name="ec0151">会员编号</param>
        /// <param name="pwd">密码</param>
        /// <returns>myst2</returns>
        public DataSet SelectCustomersBalance(string ec0151, string pwd)
        {
            WFPUSER_T0102ServerDAL t0102dal = new WFPUSER_T0102ServerDAL();
            // Both member number and password go through unchanged; the DAL calls ToString on
            // them.
            myst2 = t0102dal.SelectCustomersBalance(ec0151, pwd);
            Err = t0102dal.err;
            return myst2;
        }
        /// <summary>
        /// 检测经销商是否存在
        /// </summary>
        /// <param name="ec0139">经销商编号</param>
        /// <returns>DataSet</returns>
        public DataSet CheckDistribution(string ec0139)
        {
            WFPUSER_T0102ServerDAL t0102dal = new WFPUSER_T0102ServerDAL();
            myst2 = t0102dal.CheckDistribution(ec0139);
            Err = t0102dal.err;
            return myst2;
        }
        /// <summary>
        /// 加载列表
        /// </summary>
        /// <param name="loginuser">登录账号</param>
        /// <returns>DataSet</returns>
        public DataSet SelectDistributor(string loginuser)
        {
            WFPUSER_T0102ServerDAL t0102dal = new WFPUSER_T0102ServerDAL();
            myst2 = t0102dal.SelectDistributor(loginuser);
            Err = t0102dal.err;
            return myst2;
        }

        /// <summary>
        /// 当前登录账号的业务员列表(Tables[1]:objname)
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet BingYWYData()
        {
            // Takes no argument because the DAL supplies the current login user itself.
            WFPUSER_T0102ServerDAL t0102dal = new WFPUSER_T0102ServerDAL();
            myst2 = t0102dal.BingYWYData();
            Err = t0102dal.err;
            return myst2;
        }
    }
}
