using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using TALVENO.Helper;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 一条待执行的SQL及其参数
    /// </summary>
    public class SqlInfo
    {
        public string Sql;
        public SQLiteParameter[] Parameters;

        public SqlInfo(string sql, SQLiteParameter[] parameters)
        {
            Sql = sql;
            Parameters = parameters;
        }
    }

    /// <summary>
    /// 本地SQLite数据库(&lt;GetDataPath()&gt;&lt;DBName&gt;_order.db)访问基类
    /// </summary>
    public class SQLiteDBHelpLocalhostDAL
    {
        /// <summary>
        /// 本地库密码(appSettings LocalDBPassword,默认无密码)
        /// </summary>
        private static string DBPassword
        {
            get { return ConfigurationManager.AppSettings["LocalDBPassword"] ?? ""; }
        }

        /// <summary>
        /// 最近一次查询的错误信息
        /// </summary>
        public string err = "";

        /// <summary>
        /// 批量执行的SQL(ExecuteNonQuery()在一个事务中执行)
        /// </summary>
        public List<SqlInfo> Sqls = new List<SqlInfo>();

        /// <summary>
        /// 本地库文件
        /// </summary>
        public static string DBFile
        {
            get { return ZendazoPublic.GetDataPath() + ZendazoPublic.DBName + "_order.db"; }
        }

        private static string GetConnectionString(string file, bool withPassword = true)
        {
            string conn = "Data Source=" + file + ";Version=3;";
            if (withPassword && !string.IsNullOrEmpty(DBPassword))
            {
                conn += "Password=" + DBPassword + ";";
            }
            return conn;
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection conn, string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            return cmd;
        }

        /// <summary>
        /// 查询,出错时返回null并记录err
        /// </summary>
        public DataTable ExecuteDataTable(string sql, params SQLiteParameter[] parameters)
        {
            err = "";
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(GetConnectionString(DBFile)))
                {
                    conn.Open();
                    DataTable dt = new DataTable();
                    new SQLiteDataAdapter(CreateCommand(conn, sql, parameters)).Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 执行一条SQL,返回影响行数
        /// </summary>
        public int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            err = "";
            using (SQLiteConnection conn = new SQLiteConnection(GetConnectionString(DBFile)))
            {
                conn.Open();
                return CreateCommand(conn, sql, parameters).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在一个事务中执行Sqls中的全部SQL,出错时回滚
        /// </summary>
        public int ExecuteNonQuery()
        {
            err = "";
            int rows = 0;
            using (SQLiteConnection conn = new SQLiteConnection(GetConnectionString(DBFile)))
            {
                conn.Open();
                SQLiteTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (SqlInfo info in Sqls)
                    {
                        SQLiteCommand cmd = CreateCommand(conn, info.Sql, info.Parameters);
                        cmd.Transaction = tran;
                        rows += cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    err = ex.Message;
                    throw;
                }
            }
            return rows;
        }

        /// <summary>
        /// 本地表是否存在(表名不区分大小写)
        /// </summary>
        public bool IsTableExist(string tablename)
        {
            DataTable dt = ExecuteDataTable("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND lower(name)=lower(@name)",
                new SQLiteParameter("@name", tablename));
            return dt != null && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 给下载的本地库设置密码
        /// </summary>
        public void SetDBPassword(string file)
        {
            using (SQLiteConnection conn = new SQLiteConnection(GetConnectionString(file, false)))
            {
                conn.Open();
                conn.ChangePassword(DBPassword);
            }
        }
    }
}
