/*
 * Builds the schemas of three local tables, each column typed as string and no rows added, and
 * hands each table to OperationLocalDataLocalhostBLL.SetTable under its table name. CreateTable is
 * the single public entry and always registers WFPUSER_C1103, then WFPUSER_C0110, then
 * WFPUSER_C0102.
 */
using System.Collections.Generic;
using System.Data;
using System.Web.Services;
using System.Web.Configuration;
using System.Security.Cryptography;
using TALVENO.Helper;
namespace TALVENO.Localhost.BLL
{
    /// <summary>
    /// 创建本地临时表
    /// </summary>
    public static class CreateLocalTable
    {
        /// <summary>
        /// 创建本地临时表
        /// </summary>
        public static void CreateTable()
        {
            CreateTableWFPUSER_C1103();
            CreateTableWFPUSER_C0110();
            CreateTableWFPUSER_C0102();
        }

        /// <summary>
        /// 创建WFPUSER_C0102(客户分类)临时表
        /// </summary>
        private static void CreateTableWFPUSER_C0102()
        {
            // A new OperationLocalDataLocalhostBLL instance is made for each table rather than
            // shared between the three methods.
            OperationLocalDataLocalhostBLL operationLocalDataLocalhostBLL = new OperationLocalDataLocalhostBLL();
            DataTable dtData = new DataTable();
            // objid, rowver, Objname and objjc are the four columns WFPUSER_C0110 also has, in the
            // same order; the remaining four are specific to this table.
            dtData.Columns.AddRange(new DataColumn[] { new DataColumn("objid", typeof(string)),
            new DataColumn("rowver", typeof(string)),
            new DataColumn("Objname", typeof(string)),
            new DataColumn("objjc", typeof(string)),
            new DataColumn("分类编号", typeof(string)),
            new DataColumn("账号", typeof(string)),
            new DataColumn("添加人", typeof(string)),
            new DataColumn("添加时间", typeof(string))});
            operationLocalDataLocalhostBLL.SetTable("WFPUSER_C0102", dtData); 
        }
     
        /// <summary>
        /// 创建WFPUSER_C0110(组织机构编码)临时表
        /// </summary>
        private static void CreateTableWFPUSER_C0110()
        {
            OperationLocalDataLocalhostBLL operationLocalDataLocalhostBLL = new OperationLocalDataLocalhostBLL();
            DataTable dtData = new DataTable();
            // The smallest of the three schemas, holding only the four shared identity and name
            // columns.
            dtData.Columns.AddRange(new DataColumn[] { new DataColumn("objid", typeof(string)),
                new DataColumn("rowver",typeof(string)), 
                new DataColumn("Objname",typeof(string)),
                new DataColumn("objjc",typeof(string))
            });
            operationLocalDataLocalhostBLL.SetTable("WFPUSER_C0110", dtData);
        }
   
        /// <summary>
        /// 创建WFPUSER_C1103（总部客户）临时表
        /// </summary>
        private static void CreateTableWFPUSER_C1103()
        {
            OperationLocalDataLocalhostBLL operationLocalDataLocalhostBLL = new OperationLocalDataLocalhostBLL();
            DataTable dtData = new DataTable();
            // Unlike the other two tables, rowver comes before objid here, and there is no Objname
            // or objjc column; the table has twenty columns.
            dtData.Columns.AddRange(new DataColumn[] { new DataColumn("rowver",typeof(string)), 
            new DataColumn("objid", typeof(string)),
            new DataColumn("会员卡号", typeof(string)),
            new DataColumn("密码", typeof(string)),
            new DataColumn("客户收货人", typeof(string)),
            new DataColumn("客户编码", typeof(string)),
            new DataColumn("客户名称", typeof(string)),
            new DataColumn("积分", typeof(string)),
            new DataColumn("预付款余额", typeof(string)),
            new DataColumn("客户类别", typeof(string)),
            new DataColumn("客户等级", typeof(string)),
            new DataColumn("手机", typeof(string)),
            new DataColumn("联系电话", typeof(string)),
            new DataColumn("省", typeof(string)),
            new DataColumn("市", typeof(string)),
            new DataColumn("县区", typeof(string)),
            new DataColumn("收货地址", typeof(string)),
            new DataColumn("邮编", typeof(string)),
            new DataColumn("买家ID", typeof(string)),
            new DataColumn("所属经销商", typeof(string))});
            operationLocalDataLocalhostBLL.SetTable("WFPUSER_C1103", dtData);
        }
    }
}
