using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace TALVENO.Localhost.DAL
{
    /// <summary>
    /// 本地表的建立和按键值同步
    /// </summary>
    public class OperationLocalDataLocalhostDAL : SQLiteDBHelpLocalhostDAL
    {
        /// <summary>
        /// 取服务器表的列结构(不含数据)
        /// </summary>
        public DataTable GetServerTableColumns(DataTable mytb1)
        {
            return mytb1.Clone();
        }

        private static string GetColumnType(Type type)
        {
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
                return "integer";
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                return "numeric";
            return "varchar(255)";
        }

        private List<string> GetLocalColumns(string tablename)
        {
            List<string> columns = new List<string>();
            DataTable dt = ExecuteDataTable("PRAGMA table_info([" + tablename + "])");
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    columns.Add(row["name"].ToString().ToLower());
                }
            }
            return columns;
        }

        /// <summary>
        /// 建立本地表;已存在时补上缺少的列
        /// </summary>
        public void SetTable(string tablename, DataTable mytb1)
        {
            if (!IsTableExist(tablename))
            {
                List<string> columns = new List<string>();
                foreach (DataColumn dc in mytb1.Columns)
                {
                    columns.Add("[" + dc.ColumnName + "] " + GetColumnType(dc.DataType));
                }
                ExecuteNonQuery("CREATE TABLE [" + tablename + "](" + string.Join(",", columns.ToArray()) + ")");
            }
            else
            {
                List<string> local = GetLocalColumns(tablename);
                foreach (DataColumn dc in mytb1.Columns)
                {
                    if (!local.Contains(dc.ColumnName.ToLower()))
                    {
                        ExecuteNonQuery("ALTER TABLE [" + tablename + "] ADD COLUMN [" + dc.ColumnName + "] " + GetColumnType(dc.DataType));
                    }
                }
            }
        }

        public void DropTable(string tablename)
        {
            ExecuteNonQuery("DROP TABLE IF EXISTS [" + tablename + "]");
        }

        public DataTable GetRowver(string tablename)
        {
            return ExecuteDataTable("SELECT rowver FROM [" + tablename + "]");
        }

        /// <summary>
        /// 本地表的最大rowver;表不存在或无数据时为空
        /// </summary>
        public string GetMaxRowver(string tablename)
        {
            if (!IsTableExist(tablename))
            {
                return "";
            }
            DataTable dt = ExecuteDataTable("SELECT MAX(CAST(rowver AS INTEGER)) FROM [" + tablename + "]");
            if (dt == null || dt.Rows.Count == 0)
            {
                return "";
            }
            return dt.Rows[0][0].ToString();
        }

        private static string ToLocalValue(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            return value.ToString();
        }

        /// <summary>
        /// 按键值删除本地已有的行
        /// </summary>
        public void DeleteRow(string tablename, DataTable mytb1, string key)
        {
            Sqls.Clear();
            foreach (DataRow row in mytb1.Rows)
            {
                Sqls.Add(new SqlInfo("DELETE FROM [" + tablename + "] WHERE [" + key + "]=@key",
                    new SQLiteParameter[] { new SQLiteParameter("@key", ToLocalValue(row[key])) }));
            }
            ExecuteNonQuery();
            Sqls.Clear();
        }

        /// <summary>
        /// 插入行(各列按名称对应)
        /// </summary>
        public void InsertRow(string tablename, DataTable mytb1, string key)
        {
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            for (int i = 0; i < mytb1.Columns.Count; i++)
            {
                names.Add("[" + mytb1.Columns[i].ColumnName + "]");
                values.Add("@p" + i);
            }
            string sql = "INSERT INTO [" + tablename + "](" + string.Join(",", names.ToArray()) + ") VALUES(" + string.Join(",", values.ToArray()) + ")";
            Sqls.Clear();
            foreach (DataRow row in mytb1.Rows)
            {
                SQLiteParameter[] parameters = new SQLiteParameter[mytb1.Columns.Count];
                for (int i = 0; i < mytb1.Columns.Count; i++)
                {
                    parameters[i] = new SQLiteParameter("@p" + i, row.IsNull(i) ? null : ToLocalValue(row[i]));
                }
                Sqls.Add(new SqlInfo(sql, parameters));
            }
            ExecuteNonQuery();
            Sqls.Clear();
        }

        public void DeleteAllLocalDataByTableName(string tablename)
        {
            ExecuteNonQuery("DELETE FROM [" + tablename + "]");
        }

        /// <summary>
        /// 删除服务器已删除的行:ds的第三个表列出其键值
        /// </summary>
        public void DeleteRowByObjid(string tablename, DataSet ds, string key)
        {
            if (ds.Tables.Count > 2)
            {
                DeleteRow(tablename, ds.Tables[2], key);
            }
        }

        /// <summary>
        /// 本地库的表数
        /// </summary>
        public DataTable DataIntegrity()
        {
            return ExecuteDataTable("SELECT COUNT(*) FROM sqlite_master WHERE type='table'");
        }

        /// <summary>
        /// 优化本地库:给各表的objid及商品查询用的列建索引,然后整理库文件
        /// </summary>
        public void OptimizationDb(bool IsKhqx)
        {
            DataTable tables = ExecuteDataTable("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'");
            if (tables == null)
            {
                return;
            }
            string[] indexColumns = new string[] { "objid", "TC0013", "AC2037", "TI0106", "AC0016" };
            foreach (DataRow row in tables.Rows)
            {
                string tablename = row[0].ToString();
                List<string> local = GetLocalColumns(tablename);
                foreach (string column in indexColumns)
                {
                    if (local.Contains(column.ToLower()))
                    {
                        ExecuteNonQuery("CREATE INDEX IF NOT EXISTS [IX_" + tablename + "_" + column + "] ON [" + tablename + "]([" + column + "])");
                    }
                }
            }
            ExecuteNonQuery("VACUUM");
        }
    }
}
