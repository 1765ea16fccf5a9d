/*
 * Checks through WFPSYS_UserGroupServerDAL whether a specific user group exists in a fixed work
 * table. It returns true when table 1 of the result has any row.
 */
using System.Data;
using TALVENO;
using QualeNo.Server.DAL;

namespace QualeNo.Server.BLL
{
    /// <summary>
    /// 用户所属Group服务器逻辑
    /// </summary>
    public class WFPSYS_UserGroupServerBLL
    {
        /// <summary>
        /// 错误提示
        /// </summary>
        string err = "";
        /// <summary>
        /// 错误提示
        /// </summary>
        public string Err
        {
            get
            {
                return err;
            }
            set
            {
                if (err == value) return;
                err = value;
            }
        }
        /// <summary>
        /// 工作表名称
        /// </summary>
        string WorkTableName = "WT_USR_T0934_38";

        /// <summary>
        /// 是否有用户组"打印账号"
        /// </summary>
        public bool SelectPrintGroup()
        {
            WFPSYS_UserGroupServerDAL dal = new WFPSYS_UserGroupServerDAL();
            // Only the row count of table 1 is used, not its contents.
            DataSet tables = dal.SelectPrintGroup(WorkTableName);
            if (null != tables && tables.Tables.Count > 0)
            {
                if (tables.Tables[1].Rows.Count > 0)
                {
                    return true;
                }
            }
            // Err is updated only on the false path. After a true result it still holds the
            // message from any earlier call.
            Err = dal.err;
            return false;
        }
    }
}
