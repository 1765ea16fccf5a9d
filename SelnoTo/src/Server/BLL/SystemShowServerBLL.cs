/*
 * Business layer for the menu list: creates a SystemShowServerDAL for each call, returns its
 * DataSet and copies the DAL's err text into Err so callers can check it after the call.
 */
using SelnoTo.Sever.DAL;
using System.Data;

namespace SelnoTo.Server.BLL
{
    /// <summary>
    /// 系统查询服务器业务逻辑处理
    /// </summary>
    public class SystemShowServerBLL
    {
        private string WorkTableName = "";
        private string err = "";
        public string Err
        {
            get { return this.err; }
            set
            {
                if (this.err == value)
                {
                    return;
                }
                this.err = value;
            }
        }

        /// <summary>
        /// 查询菜单列表
        /// </summary>
        /// <returns></returns>
        public DataSet SelectMenuList()
        {
            SystemShowServerDAL dal = new SystemShowServerDAL(); 
            DataSet ds = new DataSet();
            ds = dal.SelectMenuList();
            this.err = dal.err;
            return ds;
        }
    }
}
