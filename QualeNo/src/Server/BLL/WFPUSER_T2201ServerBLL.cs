/*
 * Lists and saves program connection settings through WFPUSER_T2201ServerDAL. It can list the
 * saved entries, save a named entry, and save a key/value pair, each against its own fixed work
 * table. After each DAL call the error text is copied into Err or its backing field.
 */
using System.Data;
using System.Data.SqlClient;
using TALVENO.Common.WT_USR_T0934;
using TALVENO.Server.BLL;
using TALVENO.Server.DAL;
using TALVENO.Helper;
using QualeNo.Client.Common;
using TALVENO.DataTableDataBase;
using QualeNo.Server.DAL;



namespace QualeNo.Server.BLL
{
    public class WFPUSER_T2201ServerBLL
    {
        private string WorkTableName = "WT_USR_T0934_55";//版本记录
        private string WorkTableName1 = "WT_USR_T0934_58";//保存配置名称
        private string WorkTableName2 = "WT_USR_T0934_59";//保存配置敏感key
        
        private string err = "";

        /// <summary>
        /// 错误消息
        /// </summary>
        public string Err
        {
            get { return err; }
            set
            {
                if (this.err == value)
                    return;
                this.err = value;
            }
        }
        /// <summary>
        /// 本地缓存中的配置项列表，用于连接不同版本
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable SelectProgramList()
        {
            WFPUSER_T2201ServerDAL WFPUSER_T2201DAL = new WFPUSER_T2201ServerDAL();
            System.Data.DataSet ds = WFPUSER_T2201DAL.SelectProgramList(this.WorkTableName);
            System.Data.DataTable dt = null;
            // Only the second table is returned; a null reply, or one with fewer than two tables,
            // yields null.
            if (ds != null && ds.Tables.Count > 1)
                dt = ds.Tables[1];
            this.Err = WFPUSER_T2201DAL.err;
            return dt;
           
        }
        /// <summary>
        /// 保存连接
        /// </summary>
        public void SaveProgram(string type, string name, string id, string order)
        {
            WFPUSER_T2201ServerDAL WFPUSER_T2201DAL = new WFPUSER_T2201ServerDAL();
            // type, name, id and order are forwarded unchanged.
            WFPUSER_T2201DAL.SaveProgram(this.WorkTableName1, type, name, id, order);
            // Writes the field directly, which has the same result as going through the Err
            // setter.
            this.err = WFPUSER_T2201DAL.err;
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        public void SaveSql(string key, string value, string id)
        {
            WFPUSER_T2201ServerDAL WFPUSER_T2201DAL = new WFPUSER_T2201ServerDAL();
            // key, value and id go to the DAL unchanged; nothing is returned, so Err is the only
            // sign of failure.
            WFPUSER_T2201DAL.SaveSql(this.WorkTableName2, key, value, id);
            this.err = WFPUSER_T2201DAL.err;
        }
       
    }

}
